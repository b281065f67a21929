using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// Shows a block of text that a device or the designer reports (debug logs, tables) in a
	/// read-only box that can be copied from.
	/// </summary>
	public class DebugWindow : Form
	{
		private readonly TextBox _textBox = new TextBox();

		public DebugWindow()
		{
			Text = "Debug";
			ClientSize = new Size(640, 480);
			StartPosition = FormStartPosition.CenterParent;

			_textBox.Multiline = true;
			_textBox.ReadOnly = true;
			_textBox.ScrollBars = ScrollBars.Both;
			_textBox.WordWrap = false;
			_textBox.Dock = DockStyle.Fill;
			_textBox.Font = new Font(FontFamily.GenericMonospace, 9f);
			Controls.Add(_textBox);
		}

		/// <summary>The text shown; line ends of any kind show as lines.</summary>
		public string DebugString
		{
			get { return _textBox.Text; }
			set { _textBox.Text = (value ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n"); }
		}

		public void SetFont(Font font)
		{
			if (font != null)
				_textBox.Font = font;
		}
	}
}
