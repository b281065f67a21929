/*
 * Paints up to four crossover curves (low, mid 1, mid 2 and high) into an offscreen bitmap on each
 * paint and copies that bitmap to the screen in one call. OnPaint first lets the base class paint
 * its background and content into the bitmap. It then checks which x/y array pairs are usable,
 * maps each pair to pixel points and hands them to DrawCurve. In mono crossover mode only the mid
 * 1 pair is drawn. If a required pair is missing or mismatched, the curves are skipped but the
 * base painting is still shown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace style.net.lib
{
	/// <summary>
	/// Create Dynamics
	/// </summary>
	public class CrossoverPlotter : DataPlotter
	{
		/// <summary>
		/// When true, only the mid 1 arrays are needed and drawn, and the low, mid 2 and high
		/// arrays are ignored.
		/// </summary>
		private bool isMonoCrossover = false;

		/// <summary>
		/// create instance
		/// </summary>
		public CrossoverPlotter()
		{
		}

		private void InitializeComponent()
		{
			this.Name = "CrossoverPlotter";
		}

		/// <summary>
		/// Left empty so the control surface is not erased before OnPaint. The background is
		/// instead painted into the offscreen bitmap.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		/// <summary>
		/// Copies the finished offscreen bitmap onto the control at its top-left corner. Every exit
		/// from OnPaint calls this, so the base painting is shown even when no curve can be drawn.
		/// </summary>
		protected void Flip( PaintEventArgs Event, Bitmap TargetBitmap )
		{
			Event.Graphics.DrawImage( TargetBitmap, 0, 0 );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			bool bL=false;
			bool bM1=false;
			bool bM2=false;
			bool bHigh=false;

			Pen pen = new Pen( colorDraw, penWidth );
			// The bitmap matches the control size, and every drawing step below targets it through
			// gp rather than e.Graphics.
			Bitmap js = new Bitmap( this.Width, this.Height, e.Graphics );
			Graphics gp = Graphics.FromImage( js );
			try
			{
			// Wraps the bitmap's Graphics in new paint arguments so the base class paints into the
			// bitmap. The original clip rectangle is kept.
			PaintEventArgs p2 = new PaintEventArgs( gp, e.ClipRectangle );
			base.OnPaintBackground( p2 );
			base.OnPaint( p2 );

			if( isMonoCrossover )
			{
				if( xM1Data== null || yM1Data == null )
				{
					Flip( e, js );
					return;
				}

				bM1 = true;
				bM2 = false;
				bHigh = false;
				bL = false;
			}
			else
			{
				// Outside mono mode the low and high pairs are required and must have equal
				// lengths. Mid 1 and mid 2 are optional, but mid 2 is only accepted together with
				// mid 1.
				if( xLData == null || yLData == null )
				{
					Flip( e, js );
					return;
				}

				if( xLData.Length != yLData.Length )
				{
					Flip( e, js );
					return;
				}
				bL = true;

				if( xM1Data == null || yM1Data == null )
					bM1 = false;	
				else
					bM1 = true;

				if( bM1 && xM1Data.Length != yM1Data.Length)
				{
					Flip( e, js );
					return;
				}

				if( xM2Data == null || yM2Data == null )
					bM2 = false;
				else
					bM2 = true;

				if( bM2 && xM2Data.Length != yM2Data.Length)
				{
					Flip( e, js );
					return;
				}

				if( !bM1 && bM2 )
				{
					Flip( e, js );
					return;
				}

				if( xHData == null || yHData == null )
				{
					Flip( e, js );
					return;
				}
				
				if( xHData.Length != yHData.Length  )
				{
					Flip( e, js );
					return;
				}

				bHigh = true;
			}

			Rectangle r = this.ClientRectangle;
			int left = r.Left + borderLeft;
			r = this.ClientRectangle;
			int top  = r.Top  + borderTop;
			r = this.ClientRectangle;
			// right and bottom are the plot area's width and height inside the borders, not edge
			// coordinates. ybottom is the pixel row for yRangeStart.
			int right = r.Width - borderLeft - borderRight;
			r = this.ClientRectangle;
			int bottom = r.Height - borderTop - borderBottom;
			r = this.ClientRectangle;
			int xleft = r.Right - borderRight;

			int ybottom = this.ClientRectangle.Bottom - borderBottom;

			// CrossL Draw//
			if( bL && xLData.Length > 1)
			{
#region // draw low points //
				Point[] points = new Point[xLData.Length];
				// Stands in for a point whose coordinates cannot be converted. It starts at the
				// bottom-left corner of the plot area and then follows the last good point.
				Point prevPoint = new Point( left, ybottom);

				for (int j=0; j<xLData.Length; j++)
				{
					// A sample whose x and y are both -1.0 marks a gap and becomes the point
					// (-1,-1). If only one of them is -1.0, the sample is drawn normally.
					if( xLData[j]!=-1.0 || yLData[j]!=-1.0 )
					{
						try
						{
							// x is scaled so that plotNumber steps span the plot width. For
							// example, with right 400, plotNumber 100 and left 10, x 25 gives 10 +
							// 25*4 = 110.
							points[j].X = Convert.ToInt32( ((double)left) + xLData[j]*((double)(right)/((double)plotNumber)) );
 
							// y is mapped linearly from the range yRangeStart..yRangeEnd onto the
							// plot height, counting upward from ybottom. For example, with range
							// -60..0, y -30, bottom 200 and ybottom 210, the result is 210 -
							// 0.5*200 = 110.
							points[j].Y = Convert.ToInt32( ybottom - (yLData[j] - yRangeStart)/(yRangeEnd - yRangeStart) * (bottom ));
							prevPoint = points[j];

						}
							
						catch(Exception ex)
						{
							// Convert.ToInt32 throws on NaN, infinity or values outside the int
							// range, for example when yRangeEnd equals yRangeStart. The whole
							// point then repeats the previous good point.
							points[j] = prevPoint;
						}
					}
					else
						points[j].X = points[j].Y = -1;
				}
#endregion

				// A curve needs at least two points, hence the Length > 1 guard above.
				DrawCurve( gp, pen, points );

			}


			// CrossM1 Draw//
			if( bM1 && xM1Data.Length > 1)
			{
#region // draw mid1 points //
				// Same mapping, gap marking and fallback as the low curve, applied to the mid 1
				// arrays.
				Point[] points = new Point[xM1Data.Length];
				Point prevPoint = new Point( left, ybottom);

				for (int j=0; j<xM1Data.Length; j++)
				{
					if( xM1Data[j]!=-1.0 || yM1Data[j]!=-1.0 )
					{
						try
						{
							points[j].X = Convert.ToInt32( ((double)left) + xM1Data[j]*((double)(right)/((double)plotNumber)) );
							points[j].Y = Convert.ToInt32( ybottom - (yM1Data[j] - yRangeStart)/(yRangeEnd - yRangeStart) * (bottom ));
							prevPoint = points[j];
						}
							
						catch(Exception ex)
						{
							points[j] = prevPoint;
						}
					}
					else
						points[j].X = points[j].Y = -1;
				}
#endregion

				DrawCurve( gp, pen, points );	
			}

			
			// CrossM2 Draw//
			if( bM2 && xM2Data.Length > 1)
			{
#region // draw mid2 points //
				// Same mapping as the low curve, applied to the mid 2 arrays.
				Point[] points = new Point[xM2Data.Length];
				Point prevPoint = new Point( left, ybottom);

				for (int j=0; j<xM2Data.Length; j++)
				{
					if( xM2Data[j]!=-1.0 || yM2Data[j]!=-1.0 )
					{
						try
						{
							points[j].X = Convert.ToInt32( ((double)left) + xM2Data[j]*((double)(right)/((double)plotNumber)) );
							points[j].Y = Convert.ToInt32( ybottom - (yM2Data[j] - yRangeStart)/(yRangeEnd - yRangeStart) * (bottom ));	

							prevPoint = points[j];
						}
							
						catch(Exception ex)
						{
							points[j] = prevPoint;
						}
					}
					else
						points[j].X = points[j].Y = -1;
				}
#endregion

				DrawCurve( gp, pen, points );				
			}

			// CrossH Draw//
			if( bHigh && xHData.Length > 1)
			{
#region // draw high points //
				// Same mapping as the low curve, applied to the high arrays.
				Point[] points = new Point[xHData.Length];
				Point prevPoint = new Point( left, ybottom);

				for (int j=0; j<xHData.Length; j++)
				{
					if( xHData[j]!=-1.0 || yHData[j]!=-1.0 )
					{
						try 
						{
							points[j].X = Convert.ToInt32( ((double)left) + xHData[j]*((double)(right)/((double)plotNumber)) );
							points[j].Y = Convert.ToInt32( ybottom - (yHData[j] - yRangeStart)/(yRangeEnd - yRangeStart) * (bottom ));
							prevPoint = points[j];
						}
							
						catch(Exception ex)
						{
							points[j] = prevPoint;
						}
					}
					else
						points[j].X = points[j].Y = -1;
				}
#endregion

				DrawCurve( gp, pen, points );					

			}

			// The bitmap is copied to the screen here, before the finally block disposes it.
			Flip( e, js );
			return;
			}
			finally
			{
				// Runs on every return path, including the early ones, so the Graphics, bitmap and
				// pen are released once per paint.
				gp.Dispose();
				js.Dispose();
				pen.Dispose();
			}
		}

		/// <summary>
		/// Mono crossover flag
		/// true	 : Mono crossover mode
		/// false : not use Mono crossover mode
		/// </summary>
		public bool IsMonoCrossover
		{
			get{ return isMonoCrossover; }
			set{ isMonoCrossover = value; }
		}

	}
}
