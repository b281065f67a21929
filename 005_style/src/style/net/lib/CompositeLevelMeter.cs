using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace style.net.lib
{
	/// <summary>
	/// Vertical level meter drawn over a background scale image.
	/// </summary>
	public class CompositeLevelMeter : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		// used to write level down
		Graphics gps = null;
		// background image of the meter
		Bitmap bmp = null;
		GraphicsUnit units;
		// properties of meter level.
		bool peakHold = false;
		bool isSlave = false;
		/// <summary>
		/// Eventhandler for LevelChanged event
		/// </summary>
		public event System.EventHandler LevelChanged;

		// initial Peak Color
		Color peakColor = Color.Red;

		RectangleF MeterBmpFullRect = new RectangleF(0, 0, 0, 0);

		Brush BlackBrush = new SolidBrush( Color.FromArgb(75, 75, 75) );
		Brush GrayBrush = new SolidBrush( Color.FromArgb(175, 175, 175) );
		Brush peakBrush = new SolidBrush(Color.Red);

		double level = -60;
		double peak = -60;


		public CompositeLevelMeter()
		{
			// With Opaque set, no background is painted first, so DrawLevel must fill the whole
			// area itself.
			this.SetStyle(ControlStyles.Opaque,true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor,true);			
			InitializeComponent();
			// This must come after InitializeComponent, which assigns BackgroundImage; the bounds
			// of that image set the meter's drawing area.
			bmp = (Bitmap)BackgroundImage;
			units = GraphicsUnit.Pixel;
			MeterBmpFullRect = bmp.GetBounds(ref units);	
			gps = CreateGraphics();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>				
		protected override void Dispose( bool disposing )
		{
			if (gps != null)
			{
				gps.Dispose();
			}

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompositeLevelMeter));
		this.SuspendLayout();
		// 
		// CompositeLevelMeter
		// 
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		this.Name = "CompositeLevelMeter";
		this.Size = new System.Drawing.Size(12, 190);
		this.Load += new System.EventHandler(this.LevelMeter_Load);
		this.Resize += new System.EventHandler(this.OnResize);
		this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		[Category("Level Meter"), Description("The color of the peak tick")]
		public Color ColorPeak 
		{
			get { return peakColor; }
			set { peakColor = value; }
		}

		[Category("Level Meter"),Description("Current Level")]
		public double Level 
		{
			get { return level; }
			set 
			{
				// An unchanged value neither redraws nor raises LevelChanged.
				if (level == value)
					return;
				level = value;

				// The peak only ever rises here. Only PeakLevel and turning PeakHold on can lower
				// it.
				if (value>peak)
					peak = value;
				// The redraw runs before LevelChanged, so handlers see the meter already drawn at
				// the new level.
				if (IsDisposed != true)
					DrawLevel();
				if (LevelChanged != null) 
				{
					LevelChanged(this, new EventArgs());
				}
			}
		}

		[Category("Level Meter"),Description("Peak Level")]
		public double PeakLevel 
		{
			get { return peak; }
			set { peak = value; }
		}

		[Category("Level Meter"),Description("Peak Hold")]
		public bool PeakHold 
		{
			get { return peakHold; }
			set 
			{ 
				if (value == peakHold)
					return;
				peakHold = value;
				if (value == true)
				{
					// Turning hold on starts the peak again from the bottom of the scale.
					peak = -60;
				}
				Refresh();
			}
		}

		[Category("Level Meter"),Description("Is Slave")]
		public bool IsSlave 
		{
			get { return isSlave; }
			set 
			{ 
				if (value == isSlave)
					return;
				isSlave = value;
				Refresh();
			}
		}
		#endregion

		protected void DrawLevel()
		{
			// we wrap this code in an exception handling block
			// because, this could conceivably be called after the form(fading out)
			// upon which this control resides is Dispose()ed.
			try
			{

				// The frame is composed off-screen and then drawn in a single call, so the window
				// never shows a half-drawn meter.
				using (Bitmap bmpBackBuf = new Bitmap(Width, Height, gps))
				using (Graphics g = System.Drawing.Graphics.FromImage(bmpBackBuf))
				{

				if (isSlave)
				{
					// not pretty, just do something else to let them
					// know that it is not hooked up.
					g.FillRectangle(GrayBrush, MeterBmpFullRect);
				}
				else
				{
					g.FillRectangle(BlackBrush, MeterBmpFullRect);
				}


	
				// create a copy for manipulating later
				RectangleF r = new RectangleF(MeterBmpFullRect.X, MeterBmpFullRect.Y, MeterBmpFullRect.Width, MeterBmpFullRect.Height);
				// Only the part of the scale image below the level is copied, so the level shows
				// as the image with the space above it filled.
				double drawHight = calcDrawHight(level);
				r.Y += (float)drawHight;
				r.Height -= (float)drawHight;
					
				g.DrawImage(bmp, r, r, units);

				if (peakHold)
				{
					drawHight = calcDrawHight(peak);
					drawPeak((int)drawHight, g);
				}

				gps.DrawImage(bmpBackBuf, 0, 0);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Calculate where the meter is.
		/// </summary>
		protected double calcDrawHight(double val)
		{
			double outputHight = MeterBmpFullRect.Height;
			double pixelsPerDb = outputHight / 48.0;
			// The scale has two slopes, both in distance up from the bottom: -60 to -42 dB fills
			// the lowest eighth of the height, and -42 to 0 dB fills the rest. With a height of
			// 190, -60 gives 0, -42 gives 23.75 and 0 gives 190.
			if (val > -42.0) // we are in the top region, so we need to scale things accordingly
			{
				// Values above 0 dB give more than the full height, so the returned offset goes
				// negative.
				outputHight = (val - -42.0) * pixelsPerDb + (pixelsPerDb * 6.0) ;
			}
			else if (val < -60.0)	// headroom
			{
				outputHight = (double)0.0;
			}
			else // then we are in lower region, scale accordingly
			{
				pixelsPerDb = pixelsPerDb / 3.0;
				outputHight = (val - -60.0) * pixelsPerDb;
			}

			// reverse my little cheat up there.
			outputHight = MeterBmpFullRect.Height - outputHight;
			return outputHight;
		}

		protected override void OnPaint(PaintEventArgs evt)
		{
			DrawLevel();
		}

		// peak level tick
		protected void drawPeak(int sy, Graphics g)
		{
			// At -60 dB or below the offset equals the full height, so no tick is drawn.
			if (MeterBmpFullRect.Height <= sy)
				return;
			using (Pen peakPen = new Pen(peakColor))
				g.DrawRectangle(peakPen, (float)MeterBmpFullRect.X, (float)(MeterBmpFullRect.Y + sy), (float)MeterBmpFullRect.Width, 1.0f);
		}

		private void OnResize(object sender, System.EventArgs e)
		{
			Refresh();
		}

		private void LevelMeter_Load(object sender, System.EventArgs e)
		{
		
		}

		public void dumpLevelConversion()
		{
			for (int i = -100; i < 100; i++)
			{
				double d = i;
				double h = calcDrawHight(d);
				Console.WriteLine("Val = " + d + ", draw height = " + h);
			}
		}
	} // end class
} // end Namespace
