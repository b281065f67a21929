using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// Asks for the project file password; closes with OK only when the password typed in is the
	/// project's or the file's (its digest equals the one given, else ProjectInformation.Password).
	/// </summary>
	public class LoginDialog : Form
	{
		private readonly TextBox _passwordBox = new TextBox();
		private readonly string _password;

		/// <summary>
		/// password: the digest to match (a file's, before it is opened); the project's when null.
		/// </summary>
		public LoginDialog(string title, string password = null)
		{
			_password = password;
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(300, 90);

			Label caption = new Label();
			caption.Text = "Password:";
			caption.SetBounds(10, 14, 70, 20);
			_passwordBox.UseSystemPasswordChar = true;
			_passwordBox.SetBounds(85, 10, 205, 20);

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.SetBounds(130, 52, 75, 25);
			okButton.Click += OnOk;
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(215, 52, 75, 25);

			Controls.Add(caption);
			Controls.Add(_passwordBox);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		private void OnOk(object sender, EventArgs e)
		{
			if (SecretKeysHelper.ConvertPasswordToSecretKeys(_passwordBox.Text) != (_password ?? IDEForm.Instance.ProjectInformation.Password))
			{
				MessageBox.Show(this, "The password is incorrect.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				_passwordBox.SelectAll();
				_passwordBox.Focus();
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
