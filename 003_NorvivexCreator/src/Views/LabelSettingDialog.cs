/*
 * Edits a panel object's label in a modal form. The box starts with the object's current label. OK
 * trims the typed text and, when any is left, writes it to the object and closes with
 * DialogResult.OK, while Cancel closes without touching the object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.PanelObjects;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// Renames a panel object (group, parameter set, panel list ...): OK gives the object the
	/// label typed in.
	/// </summary>
	public class LabelSettingDialog : Form
	{
		private readonly PanelObject _panelObject;
		private readonly TextBox _labelBox = new TextBox();

		public LabelSettingDialog(PanelObject panelObject)
		{
			_panelObject = panelObject;

			Text = "Rename " + panelObject.TitleString + " " + panelObject.Index;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(300, 90);

			Label caption = new Label();
			caption.Text = "Label:";
			caption.SetBounds(10, 14, 50, 20);
			_labelBox.SetBounds(65, 10, 225, 20);
			_labelBox.Text = panelObject.LabelString;

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.SetBounds(130, 52, 75, 25);
			// OK has no DialogResult of its own, so the form stays open when OnOk refuses an empty
			// label.
			okButton.Click += OnOk;
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(215, 52, 75, 25);

			Controls.Add(caption);
			Controls.Add(_labelBox);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		/// <summary>The label typed in.</summary>
		public string Label
		{
			// Returns the box text as typed, untrimmed; only OnOk trims before storing.
			get { return _labelBox.Text; }
			set { _labelBox.Text = value; }
		}

		private void OnOk(object sender, EventArgs e)
		{
			string label = _labelBox.Text.Trim();
			// Whitespace-only input trims to empty and is refused the same as blank input.
			if (label.Length == 0)
			{
				MessageBox.Show(this, "Enter a label.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			_panelObject.LabelString = label;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
