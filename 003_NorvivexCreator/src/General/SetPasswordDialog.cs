/*
 * Builds a small fixed-size dialog in code, with two masked text boxes and OK and Cancel buttons.
 * Enter presses OK and Esc presses Cancel. OK checks that both entries match and converts the
 * password, then writes the result to the main window's project information. It marks the project
 * dirty only when the stored value actually changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// Sets the project file password: the new password typed twice. OK keeps its digest in
	/// ProjectInformation.Password (an empty password clears it) and marks the project changed.
	/// </summary>
	public class SetPasswordDialog : Form
	{
		private readonly TextBox _newPasswordBox = new TextBox();
		private readonly TextBox _confirmPasswordBox = new TextBox();

		public SetPasswordDialog()
		{
			Text = "Set Password";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(320, 120);

			Label newCaption = new Label();
			newCaption.Text = "New password:";
			newCaption.SetBounds(10, 14, 100, 20);
			_newPasswordBox.UseSystemPasswordChar = true;
			_newPasswordBox.SetBounds(115, 10, 195, 20);
			Label confirmCaption = new Label();
			confirmCaption.Text = "Confirm:";
			confirmCaption.SetBounds(10, 44, 100, 20);
			_confirmPasswordBox.UseSystemPasswordChar = true;
			_confirmPasswordBox.SetBounds(115, 40, 195, 20);

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.SetBounds(150, 82, 75, 25);
			okButton.Click += OnOk;
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.SetBounds(235, 82, 75, 25);
			// Closing a dialog shown with ShowDialog without setting DialogResult leaves the
			// result at Cancel.
			cancelButton.Click += (sender, e) => Close();

			Controls.Add(newCaption);
			Controls.Add(_newPasswordBox);
			Controls.Add(confirmCaption);
			Controls.Add(_confirmPasswordBox);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		private void OnOk(object sender, EventArgs e)
		{
			// The comparison is ordinal, so case matters. On a mismatch the dialog stays open with
			// the confirmation text selected for retyping.
			if (_newPasswordBox.Text != _confirmPasswordBox.Text)
			{
				MessageBox.Show(this, "The passwords do not match.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				_confirmPasswordBox.SelectAll();
				_confirmPasswordBox.Focus();
				return;
			}

			// An empty entry is stored as "" without conversion, so clearing the password compares
			// against an empty string.
			string password = _newPasswordBox.Text.Length == 0 ? "" : SecretKeysHelper.ConvertPasswordToSecretKeys(_newPasswordBox.Text);
			// Comparing converted values means that re-entering the current password leaves
			// DirtyFlag untouched.
			if (password != IDEForm.Instance.ProjectInformation.Password)
			{
				IDEForm.Instance.ProjectInformation.Password = password;
				IDEForm.Instance.DirtyFlag = true;
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
