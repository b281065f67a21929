/*
 * Builds a small fixed modal dialog with a name box, OK and Cancel. A caller can prefill the box
 * with SetOldName, show the dialog and read newName after an OK result. OK takes effect only when
 * the trimmed text is not empty, so a blank entry keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.CustomControlPanels
{
	/// <summary>
	/// Asks for a new name (of a control panel); OK leaves it in newName.
	/// </summary>
	internal class RenameDialog : Form
	{
		private readonly TextBox _nameBox = new TextBox();

		/// <summary>The name typed in, set when the dialog closes with OK.</summary>
		public string newName = "";

		public RenameDialog()
		{
			Text = "Rename";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(300, 90);

			Label caption = new Label();
			caption.Text = "Name:";
			caption.SetBounds(10, 14, 50, 20);
			_nameBox.SetBounds(65, 10, 225, 20);

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.SetBounds(130, 52, 75, 25);
			okButton.Click += OnOk;
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(215, 52, 75, 25);

			Controls.Add(caption);
			Controls.Add(_nameBox);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		public void SetOldName(string oldName)
		{
			// A null old name shows an empty box.
			_nameBox.Text = oldName ?? "";
		}

		private void OnOk(object sender, EventArgs e)
		{
			string name = _nameBox.Text.Trim();
			// A blank entry such as "   " trims to length 0. Returning here leaves DialogResult
			// unset, so the dialog stays open and newName keeps its earlier value.
			if (name.Length == 0)
				return;
			newName = name;
			// The OK button has no DialogResult of its own, so only this line gives the caller an
			// OK result, and only after newName is set.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
