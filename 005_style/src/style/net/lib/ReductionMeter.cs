using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace style.net.lib
{
	/// <summary>
	/// Gain reduction meter of the dynamics forms. Level is the gain in dB, 0 for no reduction;
	/// the lit part grows from the top down as the gain falls, over a linear scale from 0 dB at
	/// the top to -30 dB at the bottom. The lit part is the form's BackgroundImage (scaled to the
	/// control), or the bar colour when there is none; the rest is dark.
	/// </summary>
	public class ReductionMeter : System.Windows.Forms.UserControl
	{
		private const double ScaleBottom = -30.0;
		private Brush BlackBrush = new SolidBrush(Color.FromArgb(75,75,75));
		private Brush BarBrush = new SolidBrush(Color.FromArgb(255,128,0));
		private double level = 0.0;

		public ReductionMeter()
		{
			SetStyle(ControlStyles.Opaque,true);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint,true);
			this.Name = "ReductionMeter";
			this.Size = new Size(10, 164);
		}

		[Category("Level Meter")]
		[Description("Gain in dB, 0 for no reduction")]
		public double Level
		{
			get { return level; }
			set
			{
				if (level == value) return;
				level = value;
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle all = this.ClientRectangle;
			g.FillRectangle(BlackBrush, all);

			// -Infinity (a silent input) and anything below the scale fill the whole meter.
			double fraction = Math.Max(0.0, Math.Min(1.0, level / ScaleBottom));
			if (double.IsNaN(fraction)) return;
			int lit = (int)Math.Round(all.Height * fraction);
			if (lit <= 0) return;

			Rectangle litRect = new Rectangle(all.X, all.Y, all.Width, lit);
			if (this.BackgroundImage == null)
			{
				g.FillRectangle(BarBrush, litRect);
				return;
			}
			Image img = this.BackgroundImage;
			RectangleF src = new RectangleF(0, 0, img.Width, (float)img.Height * lit / all.Height);
			g.DrawImage(img, litRect, src, GraphicsUnit.Pixel);
		}
	}
}
