using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// A small window that asks the user to wait while a device is busy (rebooting, changing
	/// mode); it has no buttons and is closed by its owner.
	/// </summary>
	public class BusyWaitDialog : Form
	{
		private readonly Label _message = new Label();

		public BusyWaitDialog()
			: this("Please wait...")
		{
		}

		public BusyWaitDialog(string message)
		{
			Text = "Please Wait";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			ClientSize = new Size(300, 70);
			_message.Dock = DockStyle.Fill;
			_message.TextAlign = ContentAlignment.MiddleCenter;
			_message.Text = message;
			Controls.Add(_message);
		}

		public string Message
		{
			get { return _message.Text; }
			set { _message.Text = value; }
		}
	}
}
