using System;
using System.Windows.Forms;
using System.Drawing;

namespace style.net.lib
{
	/// <summary>
	/// Ducker transfer curve: XData1/YData1 (unity up to the threshold and the drop by range) and
	/// XData2/YData2 (the ducked segment) in the draw colour, and the reference line
	/// XDataRef/YDataRef in the reference colour when VisibleRef is on. All use the x and y ranges.
	/// </summary>
	public class DuckerPlotter : DataPlotter
	{
		public DuckerPlotter()
		{
		}

		protected override void OnPaintBackground( PaintEventArgs pevent )
		{
		}

		protected void Flip( PaintEventArgs Event, Bitmap TargetBitmap )
		{
			Event.Graphics.DrawImage( TargetBitmap, 0, 0 );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			Bitmap js = new Bitmap( this.Width, this.Height, e.Graphics );
			Graphics gp = Graphics.FromImage( js );
			PaintEventArgs p2 = new PaintEventArgs( gp, e.ClipRectangle );
			base.OnPaintBackground( p2 );
			base.OnPaint( p2 );

			DrawPolyline( gp, new Pen( colorDraw, penWidth ), xData1, yData1 );
			DrawPolyline( gp, new Pen( colorDraw, penWidth ), xData2, yData2 );
			if( visibleRef )
				DrawPolyline( gp, new Pen( colorDrawRef, penWidth ), xDataRef, yDataRef );

			Flip( e, js );
			gp.Dispose();
			js.Dispose();
		}

		/// <summary>
		/// Missing, mismatched or single-point arrays draw nothing.
		/// </summary>
		private void DrawPolyline( Graphics gp, Pen pen, double[] xs, double[] ys )
		{
			if( xs == null || ys == null || xs.Length != ys.Length || xs.Length < 2 )
				return;

			int left = this.ClientRectangle.Left + borderLeft;
			int width = this.ClientRectangle.Width - borderLeft - borderRight;
			int height = this.ClientRectangle.Height - borderTop - borderBottom;
			int ybottom = this.ClientRectangle.Bottom - borderBottom;

			Point[] points = new Point[xs.Length];
			for( int j=0; j<xs.Length; j++ )
			{
				points[j].X = Convert.ToInt32( left + (xs[j] - xRangeStart)/(xRangeEnd - xRangeStart) * width );
				points[j].Y = Convert.ToInt32( ybottom - (ys[j] - yRangeStart)/(yRangeEnd - yRangeStart) * height );
			}
			gp.DrawLines( pen, points );
		}
	}
}
