// Stand-in for IDE.WinControls.NumericTextBox of the control library used by the designer (the
// VLAN box of the hardware manager): a WinForms TextBox that takes digits only and keeps its
// number inside the range set by SetRange (Width = lowest, Height = highest value).
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace IDE.WinControls
{
	public class NumericTextBox : TextBox
	{
		private Size _range = new Size(0, int.MaxValue);

		/// <summary>Allowed values: Width is the lowest, Height the highest.</summary>
		public Size SetRange
		{
			get { return _range; }
			set
			{
				_range = value;
				ClampText();
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);
			ClampText();
		}

		/// <summary>A number outside the range is set to the nearest limit; text that is no number is left for the form to judge.</summary>
		private void ClampText()
		{
			long value;
			if (!long.TryParse(Text, NumberStyles.None, CultureInfo.InvariantCulture, out value))
			{
				return;
			}
			long clamped = value < _range.Width ? _range.Width : value > _range.Height ? _range.Height : value;
			if (clamped != value)
			{
				Text = clamped.ToString(CultureInfo.InvariantCulture);
			}
		}
	}
}
