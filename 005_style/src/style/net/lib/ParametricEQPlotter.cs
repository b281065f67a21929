//
// STYLE IIb parametric EQ plotter
//
using System;
using System.Drawing;
using System.Windows.Forms;

namespace style.net.lib
{
	/// <summary>
	/// Draws a data curve and an optional reference curve into an offscreen bitmap, and overlays up
	/// to nine small draggable handles, one per EQ band, whose positions map to frequency and gain.
	/// </summary>
	public class ParametricEQPlotter : style.net.lib.DataPlotter
	{
		/// <summary>
		/// Declare custom event delegate
		/// </summary>
		public delegate void BandPointChangeEventHandler(int id, ParamEQData data);   
		/// <summary>
		/// Backing delegate for BandPointChange; it is invoked only from bandPoint_MouseUp, with
		/// the band index and the recomputed band data.
		/// </summary>
		private	BandPointChangeEventHandler bandPointChange;          
		/// <summary>
		/// Index of the band whose handle is being dragged, or -1 when none is; OnPaint skips
		/// repositioning this band so the handle follows the cursor instead of snapping back to its
		/// data position.
		/// </summary>
		private int dragingBand;
		/// <summary>
		/// One 7x7 handle per band; each Tag holds the band index that the mouse handlers read
		/// back.
		/// </summary>
		System.Windows.Forms.PictureBox[] picBandPoints;		
		private ParamEQData[] bandData;

		/// <summary>
		/// Read only inside SetBandsData, so it must be set before that call; locked handles are
		/// drawn dark gray and get no mouse handlers.
		/// </summary>
		private bool handlesLocked;

		/// <summary>
		/// Location is the handle's top-left corner in client coordinates; bandtype values 3, 4 and
		/// 5 override the gain in CalcBandDataFromPos.
		/// </summary>
		public struct ParamEQData
		{
			public double freq;
			public double gain;
			public Point Location;
			public int bandtype;
		}
		
		/// <summary>
		/// Declare custom event
		/// </summary>
		public event BandPointChangeEventHandler BandPointChange
		{
			add
			{
				bandPointChange+=value;
			}
			remove
			{
				bandPointChange-=value;
			}						
		}
		public ParametricEQPlotter()
		{
			dragingBand=-1;
		}
		/// <summary>
		/// Gets/Sets the Band Data structure
		/// </summary>
		public ParamEQData[] BandData
		{
			get	{ return bandData; }
			// Only stores the reference; the handles are created by SetBandsData.
			set
			{
				bandData=value;				
			}		
		}
		public bool HandlesLocked
		{
			get { return handlesLocked; }
			set { handlesLocked = value; }
		}		
		/// <summary>
		/// Replaces all child controls with new handles; handles are created only for indices 0 to
		/// 8, and the loop returns when it reaches the tenth band.
		/// </summary>
		public void SetBandsData(ParamEQData[] data)
		{
			bandData=data;				
			picBandPoints=new PictureBox[data.Length];
			this.Controls.Clear();
			for (int i=0;i<data.Length;i++)
			{
				if(i>8) return;
				picBandPoints[i]=new PictureBox();
				picBandPoints[i].Width=7;
				picBandPoints[i].Height=7;
				if(handlesLocked)
				{
					picBandPoints[i].BackColor=Color.DarkGray;					
				}
				else
				{
					picBandPoints[i].BackColor=Color.RoyalBlue;
				}
				picBandPoints[i].Tag=i;
				this.Controls.Add(picBandPoints[i] );
				if(!handlesLocked)
				{
					picBandPoints[i].MouseMove+=new MouseEventHandler(bandPoint_MouseMove);
					picBandPoints[i].MouseDown+=new MouseEventHandler(bandPoint_MouseDown);
					picBandPoints[i].MouseUp+=new MouseEventHandler(bandPoint_MouseUp);
				}
				// The handle position depends on the current ClientRectangle; OnPaint recomputes
				// it on every paint, so a resize moves the handles too.
				Point pt=CalcBandPoint(bandData[i]);
				bandData[i].Location=pt;				
				picBandPoints[i].Location=pt;

			}			
		}
        /// <summary>
        /// X is logarithmic over three decades starting at 20: 20 maps to the left border, 200 to
        /// one third of the width, 2000 to two thirds and 20000 to the right edge. Y is linear,
        /// with yRangeEnd at the top border; for example, with a range of -18..18, yHeight 360 and
        /// borderTop 10, a gain of 0 gives (0-18)*360/36*-1+10 = 190.
        /// </summary>
        private Point CalcBandPoint(ParamEQData data)
		{
			int xStart,xLength,yHeight;
			xStart		= ClientRectangle.Left+this.borderLeft;	
			xLength		= ClientRectangle.Width-this.borderLeft-this.borderRight;
			yHeight		= ClientRectangle.Height-this.borderTop-this.borderBottom;
			int pt_x,pt_y;			
			pt_x=xStart + (int)(xLength*(Math.Log10(data.freq) - Math.Log10(20)) /3 );			
			pt_y=(int)((data.gain - this.yRangeEnd) * yHeight / (this.yRangeEnd - this.yRangeStart)*-1 + this.borderTop);
			
			// Shifts the point by 3 so that the 7-pixel handle is centred on it.
			pt_x-=3;pt_y-=3;

			Point ret=new Point(pt_x,pt_y);
			return ret;

		}
        /// <summary>
        /// Inverse of CalcBandPoint, applied to the cursor point, so there is no 3-pixel offset.
        /// For example, x = xStart + xLength/3 gives 10^(1+log10 20) = 200; the frequency is
        /// truncated to a whole number. Gain is clamped to -18..18 whatever the y range is, then
        /// overridden for band types 3, 4 and 5.
        /// </summary>
        private void CalcBandDataFromPos(Point pt,ref ParamEQData data)
		{
			int xStart,xLength,yHeight;
			xStart		= ClientRectangle.Left+this.borderLeft;	
			xLength		= ClientRectangle.Width-this.borderLeft-this.borderRight;
			yHeight		= ClientRectangle.Height-this.borderTop-this.borderBottom;		
			data.freq =(int)Math.Pow(10,(((pt.X - xStart))*3 / (double)(xLength)+Math.Log10(20)));
			data.gain=(this.yRangeEnd - this.yRangeStart) /yHeight* (pt.Y-borderTop)*-1 +this.yRangeEnd;
			if(data.gain<-18) data.gain=-18;
			if(data.gain>18) data.gain=18;

			if(data.bandtype==3) //hi pass - ignore gain
			{
				data.gain=0;
			}			
			if(data.bandtype==4 || data.bandtype==5) //low/hi shelf - ignore gain
			{
				data.gain=-3;
			}			
		}
		/// <summary>
		/// Left empty so that the control is not erased before the offscreen bitmap is drawn over
		/// it; the background is painted into that bitmap in OnPaint instead.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}
		protected void Flip(PaintEventArgs Event, Bitmap TargetBitmap)
		{
			// Flip the memory bitmap to the screen
			Event.Graphics.DrawImage(TargetBitmap,0,0);
		}
		/// <summary>
		/// Paints everything into a bitmap the size of the control, then copies it to the screen
		/// with Flip. Every early return also calls Flip, so the background and the handles still
		/// appear when the data is missing.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			int xStart, yStart, xLength, yHeight;

			Bitmap AgnOffscreenBmp = new Bitmap(this.Width,this.Height,e.Graphics);
			// Create a temporary graphics helper object for the memory bitmap
			Graphics AgnOffscreenGfx = Graphics.FromImage(AgnOffscreenBmp);
			// Tell the helper object where to draw into 
			PaintEventArgs m_Event=new PaintEventArgs(AgnOffscreenGfx,e.ClipRectangle);
			Pen pen=null,penRef=null;
			try
			{
			
			try 
			{
				// Paint the Background plus Refresh Graphics 
				base.OnPaintBackground(m_Event);  
				// Exceptions from the base painting are swallowed so that the curves are still
				// drawn.
				base.OnPaint(m_Event);
			}
			catch(Exception)
			{
				// Simply Ignore
			}

			if(bandData!=null)
			{
				for (int i=0;i<bandData.Length;i++)
				{
					if(i>8) break;
					// Leaves the dragged handle where bandPoint_MouseMove put it.
					if(i==dragingBand) continue;
					Point pt=CalcBandPoint(bandData[i]);
					bandData[i].Location=pt;				
					picBandPoints[i].Location=pt;
				}
			}

			// Curve data that is missing or has mismatched lengths draws nothing more than the
			// background.
			if(xData==null || yData==null) 
			{
				Flip(e,AgnOffscreenBmp	);
				return;
			}
			if(xData.Length!=yData.Length)
			{
				Flip(e,AgnOffscreenBmp	);
				return;
			}

			xStart		= ClientRectangle.Left+this.borderLeft;	
			yStart		= ClientRectangle.Top +this.borderTop;
			xLength		= ClientRectangle.Width-this.borderLeft-this.borderRight;
			yHeight		= ClientRectangle.Height-this.borderTop-this.borderBottom;
			int yBottom	= ClientRectangle.Bottom - this.borderBottom;            
			// Clipping keeps out-of-range points from drawing over the borders.
			AgnOffscreenGfx.SetClip(new Rectangle(xStart,yStart,xLength,yHeight));
			pen=new Pen(this.colorDraw,this.penWidth);
			Point[] pts=new Point[xData.Length];
			// A point whose conversion throws (for example on NaN or overflow) reuses the last
			// good point, starting from the bottom-left of the plot area.
			Point oldPt=new Point(xStart,yBottom);
			for(int i=0;i<pts.Length;i++)
			{
				// A point with both coordinates equal to -1 marks a gap.
				if(xData[i]==-1 && yData[i]==-1)
				{
					pts[i].X=pts[i].Y=-1;
				}
				else
				{
					try
					{
						pts[i].X=Convert.ToInt32(xStart + xData[i]*(xLength/(double)this.plotNumber));
						// With the range -18..18, yHeight 360 and yBottom 370, a value of 0 maps
						// to 370 - 18/36*360 = 190, the same row that CalcBandPoint gives for a
						// gain of 0.
						pts[i].Y=Convert.ToInt32(yBottom - (yData[i]-this.yRangeStart)/(this.yRangeEnd-this.yRangeStart)*yHeight);
						oldPt=pts[i];
					}
					catch(Exception)
					{
						pts[i]=oldPt;
					}
				}
	
			}
			// Draw Depenting on Type
			if(this.drawMode==DrawModeType.LINE)
			{
				try
				{
					// In LINE mode, gap points are passed to DrawLines as ordinary (-1,-1)
					// coordinates; an exception, such as one raised for fewer than two points, is
					// ignored.
					AgnOffscreenGfx.DrawLines(pen,pts);
				}
				catch(Exception)
				{
				}
			}
			else
			{
				for(int i=0;i<pts.Length;i++)
				{
					// Skips a point only when both of its coordinates are -1.
					if(pts[i].X!=-1 || pts[i].Y!=-1)
					{
						switch(this.drawMode)
						{
							case DrawModeType.PLOT:
								AgnOffscreenGfx.DrawEllipse(pen,pts[i].X-penWidth/2,pts[i].Y-penWidth/2,penWidth,penWidth);
							break;
							case DrawModeType.BAR:
								AgnOffscreenGfx.DrawLine(pen,new Point(pts[i].X,yBottom),(pts[i]));
							break;
							case DrawModeType.SEGMENT:
								// A segment is drawn only when the previous point is not a gap.
								if(i>0)
								{
									if(pts[i-1].X!=-1 || pts[i-1].Y!=-1)
										AgnOffscreenGfx.DrawLine(pen,pts[i-1],pts[i]);
								}
							break;
						}
					}
				}
			
			}

			/////////////////////// PLOT REFERENCE CURVE
			if(!this.visibleRef) 
			{
				Flip(e,AgnOffscreenBmp	);
				return;
			}
			// The reference curve uses the same mapping and draw mode as the main curve, but with
			// colorDrawRef.
			if(xDataRef==null || yDataRef==null) 
			{
				Flip(e,AgnOffscreenBmp	);
				return;
			}
			if(xDataRef.Length!=yDataRef.Length)
			{
				Flip(e,AgnOffscreenBmp	);
				return;
			}

			pts=new Point[xDataRef.Length];
			 oldPt=new Point(xStart,yBottom);
			for(int i=0;i<pts.Length;i++)
			{
				if(xDataRef[i]==-1 && yDataRef[i]==-1)
				{
					pts[i].X=pts[i].Y=-1;
				}
				else
				{
					try
					{
						pts[i].X=Convert.ToInt32(xStart + xDataRef[i]*(xLength/(double)this.plotNumber));
						pts[i].Y=Convert.ToInt32(yBottom - (yDataRef[i]-this.yRangeStart)/(this.yRangeEnd-this.yRangeStart)*yHeight);
						oldPt=pts[i];
					}
					catch(Exception)
					{
						pts[i]=oldPt;
					}

				}
	
			}
			penRef=new Pen(this.colorDrawRef,this.penWidth);
			// Draw Depenting on Type
			if(this.drawMode==DrawModeType.LINE)
			{
				try
				{
					AgnOffscreenGfx.DrawLines(penRef,pts);
				}
				catch(Exception)
				{
				}
			}
			else
			{
				for(int i=0;i<pts.Length;i++)
				{
					if(pts[i].X!=-1 || pts[i].Y!=-1)
					{
						switch(this.drawMode)
						{
							case DrawModeType.PLOT:
								AgnOffscreenGfx.DrawEllipse(penRef,pts[i].X-penWidth/2,pts[i].Y-penWidth/2,penWidth,penWidth);
							break;
							case DrawModeType.BAR:
								AgnOffscreenGfx.DrawLine(penRef,new Point(pts[i].X,yBottom),(pts[i]));
							break;
							case DrawModeType.SEGMENT:
								if(i>0)
								{
									if(pts[i-1].X!=-1 || pts[i-1].Y!=-1)
										AgnOffscreenGfx.DrawLine(penRef,pts[i-1],pts[i]);
								}
							break;
						}
					}
				}
			
			}
			
			////////////////////// END DRAW REFERENCE CURVE
			// Time to flip!!!
			Flip(e,AgnOffscreenBmp	);
			}
			finally
			{
				// Runs on every return path; penRef is null when the reference curve was not
				// reached.
				if(pen!=null) pen.Dispose();
				if(penRef!=null) penRef.Dispose();
				AgnOffscreenGfx.Dispose();
				AgnOffscreenBmp.Dispose();
			}

		}
		private void bandPoint_MouseDown(object sender, MouseEventArgs e)
		{
			try
             {
				if(sender is PictureBox)
				{
					PictureBox pb = sender as PictureBox;
					if(pb==null) return;
					// The Tag set in SetBandsData gives the band index; storing it starts the
					// drag.
					int bandIndex=(int)pb.Tag;					
					dragingBand=bandIndex;		
				}
			}
			catch(Exception)
			{
			}
		}
		private void bandPoint_MouseUp(object sender, MouseEventArgs e)
		{
            try
			{
                if(sender is PictureBox)
				{					
					// The drag is cleared first, so that later paints place this handle from its
					// recomputed data.
					dragingBand=-1;
					PictureBox pb = sender as PictureBox;
					if(pb==null) return;
					int bandIndex=(int)pb.Tag;					
					// The band value is taken from the release position of the cursor, not from
					// the handle. The array element is updated in place through ref, and
					// subscribers then receive a copy of it.
					Point clientPt=this.PointToClient(Cursor.Position);	
					CalcBandDataFromPos(clientPt,ref bandData[bandIndex]);
					if(bandPointChange!=null)
					{
						bandPointChange(bandIndex,bandData[bandIndex]);
					}
				}
			}
			catch(Exception)
			{
			}
				
		}
		private void bandPoint_MouseMove(object sender, MouseEventArgs e)
		{
             try
			{
                if(sender is PictureBox)
				{
					// The handle moves only while a drag started by MouseDown is active.
					if(dragingBand<0) return;
					PictureBox pb = sender as PictureBox;
					if(pb==null) return;
					int bandIndex=(int)pb.Tag;					
					Point screenPt=Cursor.Position	;					
					Point clientPt=this.PointToClient(screenPt);						
					// The handle's top-left corner is placed at the cursor. Refresh repaints at
					// once, and OnPaint leaves this handle untouched.
					pb.Location=clientPt;
					bandData[bandIndex].Location=clientPt;
					this.Refresh();
				}			
			}
			catch(Exception)
			{
			}
		}
	}
}//end namespace
