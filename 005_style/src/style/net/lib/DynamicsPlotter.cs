/*
 * Draws one x/y data series, plus an optional reference series, into an offscreen bitmap and then
 * shows that bitmap. Either axis can use a linear or a logarithmic scale. The constructor attaches
 * a LocalLabel to the control. Flip draws every label item onto the bitmap just before copying it
 * to the screen, so the labels sit on top on every exit path. Each series is drawn as dots,
 * vertical bars or a connected line, depending on drawMode.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace style.net.lib
{
	/// <summary>
	/// Create Dynamics
	/// </summary>
	public class DynamicsPlotter : DataPlotter
	{
		/// <summary>
		/// Create Label
		/// </summary>
		public DynamicsPlotter()
		{
			// The label object is created and bound to this control here. Flip relies on it
			// existing whenever a paint happens.
			m_LocalLabel = new LocalLabel();
			m_LocalLabel.Initialize(this);
		}

		/// <summary>
		/// Left empty so the control is not erased before OnPaint. The background goes into the
		/// bitmap instead.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected void Flip( PaintEventArgs Event, Bitmap TargetBitmap )
		{
			Graphics gp = Graphics.FromImage( TargetBitmap );
			// The labels are drawn last on the bitmap, so they cover the curves.
			m_LocalLabel.DrawAllItem( gp );
			gp.Dispose();
			Event.Graphics.DrawImage( TargetBitmap, 0, 0 );
		}

		protected override void OnPaint( PaintEventArgs e )
		{

			Bitmap js = new Bitmap( this.Width, this.Height, e.Graphics );
			Graphics gp = Graphics.FromImage( js );
			try
			{
			PaintEventArgs p2 = new PaintEventArgs( gp, e.ClipRectangle );
			base.OnPaintBackground( p2 );
			base.OnPaint( p2 );




			// If the main data is missing or its arrays differ in length, only the base painting
			// and the labels are shown. The reference series is then skipped as well.
			if( xData == null || yData == null )
			{
				Flip( e, js );
				return;
			}

			if( xData.Length != yData.Length )
			{
				Flip( e, js );
				return;
			}


			Rectangle r = this.ClientRectangle;
			int left = r.Left + borderLeft;
			r = this.ClientRectangle;
			int top  = r.Top  + borderTop;
			r = this.ClientRectangle;
			// right and bottom are the plot width and height inside the borders. ybottom is the
			// pixel row for the lower end of the y range.
			int right = r.Width - borderLeft - borderRight;
			r = this.ClientRectangle;
			int bottom = r.Height - borderTop - borderBottom;
			r = this.ClientRectangle;
			int xleft = r.Right - borderRight;
	
			int ybottom = this.ClientRectangle.Bottom - borderBottom;

#region // draw line or point //
			Pen pen = new Pen( colorDraw, penWidth );
			Point[] points = new Point[xData.Length];
			Point prevPoint = new Point( left, ybottom);

			// A log base below 2 selects a linear axis; otherwise positions are taken in log
			// space. For example, with base 10 and range 10..1000, x 100 gives (2-1)/(3-1) = 0.5,
			// which is half the plot width from left. A zero or negative value gives an infinite
			// or NaN log, Convert.ToInt32 throws, and the previous good point is reused.
			for (int j=0; j<points.Length; j++)
			{
				try
				{
					//point X
					if( xLogBase<2 )
						points[j].X = Convert.ToInt32(left + (xData[j]-xRangeStart)/(xRangeEnd - xRangeStart) * right );
					else
						points[j].X = Convert.ToInt32(left + (Math.Log(xData[j],xLogBase)-Math.Log(xRangeStart,xLogBase))/(Math.Log(xRangeEnd,xLogBase)-Math.Log(xRangeStart,xLogBase)) * right );

					//point Y
					if( yLogBase<2 )
						points[j].Y = Convert.ToInt32( ybottom - (yData[j] - yRangeStart)/(yRangeEnd - yRangeStart) * (bottom ));
					else
						points[j].Y = Convert.ToInt32( ybottom - (Math.Log(yData[j],yLogBase)-Math.Log(yRangeStart,yLogBase))/(Math.Log(yRangeEnd,yLogBase)-Math.Log(yRangeStart,yLogBase)) * (bottom ));

					prevPoint = points[j];
				}
					
				catch(Exception ex)
				{
					points[j] = prevPoint;
				}
			}

#endregion

			for( int j=0; j<points.Length; j++)
			{
				// PLOT draws a circle of diameter penWidth around each point. BAR draws a vertical
				// line from the baseline up to the point. Any other mode joins consecutive points,
				// except that a segment starting at exactly (-1,-1) is left out.
				switch( drawMode )
				{
				case DrawModeType.PLOT:
					gp.DrawEllipse( pen, points[j].X-penWidth/2
										,points[j].Y-penWidth/2
										,penWidth
										,penWidth );
					break;
				case DrawModeType.BAR:
					gp.DrawLine( pen
								,new Point( points[j].X, ybottom) 
								,points[j] );
					break;
				default:
					if(j>0)
					{
						if( points[j-1].X != -1 || points[j-1].Y !=-1 )
						{
							gp.DrawLine( pen, points[j-1], points[j] );
						}
					}
					break; 
				}
			}

#region // draw ReferenceCurv(PassThrough) //
			// The reference series is drawn only when it is enabled and both of its arrays exist
			// with equal lengths. It uses the same axes and draw mode but its own colour.
			if(! visibleRef )
			{
				Flip( e, js );
				return;
			}

			if( xDataRef == null || yDataRef == null )
			{
				Flip( e, js );
				return;
			}

			if( xDataRef.Length != yDataRef.Length )
			{
				Flip( e, js );
				return;
			}

#region // draw line or point //
			points = new Point[xDataRef.Length];
			prevPoint = new Point( left, ybottom);

			for (int j=0; j<points.Length; j++)
			{
				try
				{
					//point X
					if( xLogBase<2 )
						points[j].X = Convert.ToInt32(left + (xDataRef[j]-xRangeStart)/(xRangeEnd - xRangeStart) * right );
					else
						points[j].X = Convert.ToInt32(left + (Math.Log(xDataRef[j],xLogBase)-Math.Log(xRangeStart,xLogBase))/(Math.Log(xRangeEnd,xLogBase)-Math.Log(xRangeStart,xLogBase)) * right );

					//point Y
					if( yLogBase<2 )
						points[j].Y = Convert.ToInt32( ybottom - (yDataRef[j] - yRangeStart)/(yRangeEnd - yRangeStart) * (bottom ));
					else
						points[j].Y = Convert.ToInt32( ybottom - (Math.Log(yDataRef[j],yLogBase)-Math.Log(yRangeStart,yLogBase))/(Math.Log(yRangeEnd,yLogBase)-Math.Log(yRangeStart,yLogBase)) * (bottom ));

					prevPoint = points[j];
				}
					
				catch(Exception ex)
				{
					points[j] = prevPoint;
				}
			}

#endregion

			pen = new Pen( colorDrawRef, penWidth );

			for( int j=0; j<points.Length; j++)
			{
				switch( drawMode )
				{
				case DrawModeType.PLOT:
					gp.DrawEllipse( pen, points[j].X-penWidth/2
						,points[j].Y-penWidth/2
						,penWidth
						,penWidth );
					break;
				case DrawModeType.BAR:
					gp.DrawLine( pen
						,new Point( points[j].X, ybottom) 
						,points[j] );
					break;
				default:
					if(j>0)
					{
						if( points[j-1].X != -1 || points[j-1].Y !=-1 )
						{
							gp.DrawLine( pen, points[j-1], points[j] );
						}
					}
					break; 
				}
			}
#endregion

			Flip( e, js );
			return;
			}
			finally
			{
				gp.Dispose();
				js.Dispose();
			}
		}
	}
}
