/*
 * Draws up to three data sweeps over what the base DataPlotter paints, each clipped to the range
 * yRangeStart..yRangeEnd. GenerateSweepSegments turns one sweep's x/y samples into pixel polylines
 * and stores them in lineSegmentArrays. OnPaint later draws the stored polylines of each sweep
 * whose flag has been set with setVisibilityFlag. Because the points are stored in pixels, a sweep
 * must be regenerated after the plot area or the range changes. Painting goes to an offscreen
 * bitmap, which is then copied to the screen in one draw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace style.net.lib
{
	public class LoadTestPlotter : style.net.lib.DataPlotter
	{
		protected int numberOfSweeps = 3;
		private int paint_count = 0;
        private bool[] visibilityFlags;
        /// <summary>
        /// For each sweep, a list of Point[] polylines in client pixels.
        /// </summary>
        private System.Collections.ArrayList[] lineSegmentArrays;
        
        public LoadTestPlotter()
		{
            this.visibilityFlags=new bool[numberOfSweeps];

            SetVerticalLabel("-Ω");

            lineSegmentArrays = new ArrayList[this.numberOfSweeps];

            for(int k=0;k<this.numberOfSweeps;k++)
            {
                this.visibilityFlags[k]=false;
                ArrayList array=new ArrayList();
                lineSegmentArrays[k]=array;

            }
		}


		private void InitializeComponent()
		{
			// 
			// LoadTestPlotter
			// 
			this.Name = "LoadTestPlotter";

		}
		#region redraw methods
		/// <summary>
		/// Left empty because OnPaint paints the background into its offscreen bitmap instead.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{

		}

		protected void Flip(PaintEventArgs Event, Bitmap TargetBitmap)
		{
			Event.Graphics.DrawImage(TargetBitmap, 0, 0);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
           Pen pen=new Pen(this.colorDraw,this.penWidth);
			Bitmap bMap    = new Bitmap(this.Width, this.Height, e.Graphics);
	
			Graphics gActive = Graphics.FromImage(bMap);
			PaintEventArgs evActive = new PaintEventArgs(gActive, e.ClipRectangle);
			base.OnPaintBackground(evActive);
			base.OnPaint(evActive);

        for(int k=0;k<this.numberOfSweeps;k++)
        {
            if(visibilityFlags[k])
            {
                // Sweep 0 is drawn 2 pixels wide in colorDrawRef, sweep 2 in colorDrawTemp, and
                // any other sweep 1 pixel wide in colorDraw.
                if(k==0)
                    pen=new Pen(this.colorDrawRef,2);
			    else if(k==2)   
				    pen=new Pen(this.colorDrawTemp,1);
                else
                    pen=new Pen(this.colorDraw,1);

                ArrayList pointArray= lineSegmentArrays[k]; 

                foreach(Point[] points in pointArray)
                {
                    gActive.DrawLines(pen, points);
                }
            }
        }
       
			Flip(e,bMap);
			gActive.Dispose();
			bMap.Dispose();
		}

		#endregion

		#region properties

        /// <summary>
        /// An index outside 0..numberOfSweeps-1 throws IndexOutOfRangeException.
        /// </summary>
        public void setVisibilityFlag(int sweep_index,bool value)
        {
            visibilityFlags[sweep_index]=value;
        }
        /// <summary>
        /// Clears the stored polylines but leaves the visibility flag unchanged.
        /// </summary>
        public void deleteSweep(int sweep_index)
        {
            ArrayList pointArray=lineSegmentArrays[sweep_index];
            if(pointArray!=null)
            {
                pointArray.Clear();
            }
        }

        /// <summary>
        /// Description: This function recieves an index and generates the line segments representing
        /// the sweep at that index, clipped to the range between yRangeStart and yRangeEnd.
        /// </summary>
        /// <param name="sweep_id"></param>
        public void GenerateSweepSegments(int sweep_id)
        {
            
            // This array is indexed first, so sweep_id must be below numberOfSweeps, and only the
            // first three x/y pairs below can be chosen.
            lineSegmentArrays[sweep_id].Clear();

            int xLeft= ClientRectangle.Left+borderLeft;
			int yTop= ClientRectangle.Top+borderTop;
			int plotWidth=ClientRectangle.Width-borderLeft-borderRight;
			int plotHeight=ClientRectangle.Height-borderTop-borderBottom;
			int xRight=ClientRectangle.Right-borderRight;
			int yBottom=ClientRectangle.Bottom-borderBottom;
			Point p1 = new Point(xLeft,yBottom);
        
            object[] yDatasets=new object[6];
            yDatasets[0]=yM1Data;
            yDatasets[1]=yData;
            yDatasets[2]=yData1;
            yDatasets[3]=yM2Data;
            yDatasets[4]=yHData;
            yDatasets[5]=yLData;

            object[] xDatasets=new object[6];
            xDatasets[0]=xM1Data;
            xDatasets[1]=xData;
            xDatasets[2]=xData1;
            xDatasets[3]=xM2Data;
            xDatasets[4]=xHData;
            xDatasets[5]=xLData;

			double[] yDataSet=(double[]) yDatasets[sweep_id];
            double[] xDataSet=(double[] ) xDatasets[sweep_id];

			// A missing y series yields no segments. The loop runs over the x series, so that
			// series must exist and be no longer than the y series.
			if(yDataSet==null) 
				return;

			int numberSamples=yDataSet.Length;

			// variables for constructing the line segments
			bool anteriorIsVisible=false;
			bool visibility=false;
			ArrayList arrayList=null;
			Point anteriorVisiblePoint=new Point();
			Point currentVisiblePoint=new Point();

            // Keeps an open run in arrayList while samples stay in range, and closes it with an
            // interpolated boundary point when they leave the range.
            for(int i=0;i<xDataSet.Length;i++)
			{
				visibility=(yDataSet[i]>=yRangeStart) && (yDataSet[i]<=yRangeEnd);

				
				
				if(visibility)
				{
					currentVisiblePoint=new Point();
					// Example: with range 0..100, plotHeight 200 and yBottom 250, a value of 25
					// gives Y = 250 - 0.25*200 = 200. If the two range ends are equal, the scale
					// becomes NaN and Convert.ToInt32 then throws OverflowException.
					currentVisiblePoint.X=System.Convert.ToInt32(xLeft + xDataSet[i]* (plotWidth/(double) plotNumber ) );
					currentVisiblePoint.Y=System.Convert.ToInt32( yBottom-((double)((yDataSet[i]-yRangeStart)/(this.yRangeEnd-this.yRangeStart)))*plotHeight );


				}

				// construction of the segments
				if(visibility && anteriorIsVisible)
				{
					
					
					if(arrayList!=null)
					{
						arrayList.Add(currentVisiblePoint);
					}
					else
					{
						arrayList=new ArrayList();

						arrayList.Add(anteriorVisiblePoint);
						arrayList.Add(currentVisiblePoint);
					}
                    
					// A run still open at the final sample is stored here, because no exit step
					// follows it.
					if(i==(xDataSet.Length-1)) // save last points for last segment
					{
						lineSegmentArrays[sweep_id].Add(arrayList.ToArray(typeof(Point)));
						arrayList=null;
					}		
				}
				else if(anteriorIsVisible)
				{
					// A lone visible sample with no open run gets no segment.
					if(arrayList!=null)
					{
						double xPreviousPoint=xLeft + xDataSet[i-1]* (plotWidth/(double) plotNumber );
						double yPreviousPoint=yBottom-(((yDataSet[i-1]-yRangeStart)/(this.yRangeEnd-this.yRangeStart)))*plotHeight;
						double xCurrentPoint=xLeft + xDataSet[i]* (plotWidth/(double) plotNumber );
						double yCurrentPoint=yBottom-(((yDataSet[i]-yRangeStart)/(this.yRangeEnd-this.yRangeStart)))*plotHeight;
						double k=0;

						// k is the fraction of the way from the previous sample to the current one
						// where the line meets the bound it crossed. With range 0..100, previous
						// 80 and current 120, k = 20/40 = 0.5, which is the midpoint. One sample
						// is inside the range and one is outside, so the denominator is non-zero.
						if(yDataSet[i]>yRangeEnd)
						{
							k=(yRangeEnd-yDataSet[i-1])/(yDataSet[i]-yDataSet[i-1]);
						}
						else
						{
							k=(yRangeStart-yDataSet[i-1])/(yDataSet[i]-yDataSet[i-1]);
						}

						Point newPoint=new Point();

						newPoint.X= Convert.ToInt32(xPreviousPoint+k*(xCurrentPoint-xPreviousPoint));
						newPoint.Y= Convert.ToInt32(yPreviousPoint+k*(yCurrentPoint-yPreviousPoint));
						
						arrayList.Add(newPoint);

						lineSegmentArrays[sweep_id].Add(arrayList.ToArray(typeof(Point)));

						arrayList=null;
					}
					anteriorIsVisible=false;
				}
				else if(visibility)
				{
					// At index 0 no sample comes before, so the run starts from the sample itself.
					if(i>0)
					{
						double xCurrentPoint=xLeft + xDataSet[i]* (plotWidth/(double) plotNumber );
						double yCurrentPoint=yBottom-(((yDataSet[i]-yRangeStart)/(yRangeEnd-yRangeStart)))*plotHeight;
						double xPreviousPoint=xLeft + xDataSet[i-1]* (plotWidth/(double) plotNumber );
						double yPreviousPoint=yBottom-(((yDataSet[i-1]-yRangeStart)/(yRangeEnd-yRangeStart)))*plotHeight;
						double k=0;

						// Here k is measured from the outside sample: previous 120, current 80 and
						// bound 100 give k = (100-120)/(80-120) = 0.5.
						if(yDataSet[i-1]>yRangeEnd)
						{
							k=(yRangeEnd-yDataSet[i-1])/(yDataSet[i]-yDataSet[i-1]);
						}
						else
						{
							k=(yRangeStart-yDataSet[i-1])/(yDataSet[i]-yDataSet[i-1]);
						}

						anteriorVisiblePoint=new Point();
						anteriorVisiblePoint.X= Convert.ToInt32(xPreviousPoint+k*(xCurrentPoint-xPreviousPoint));
						anteriorVisiblePoint.Y= Convert.ToInt32(yPreviousPoint+k*(yCurrentPoint-yPreviousPoint));


						arrayList=new ArrayList();
						arrayList.Add(anteriorVisiblePoint);
						arrayList.Add(currentVisiblePoint);

					}
					
					anteriorIsVisible=true;

					anteriorVisiblePoint=currentVisiblePoint;

				}

			}
        }

		#endregion
       
	}
}
