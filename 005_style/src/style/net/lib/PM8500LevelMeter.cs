/*
 * A vertical level meter. A background image shows the fully lit meter, and only its lower part is
 * drawn, up to the current level. DrawLevel fills the image area with dark gray, or light gray in
 * slave mode. It then draws the part of the image below the height that CalcDrawHeight gives for
 * the level and, with peak hold on, a one-pixel peak line. It renders into a bitmap and copies it
 * through a Graphics object that the constructor takes from the control, not through the paint
 * event's Graphics. Setting Level, painting and, through Refresh, resizing or toggling PeakHold or
 * IsSlave all redraw the meter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace style.net.lib
{
	/// <summary>
	/// Summary description for PM8500LevelMeter.
	/// </summary>
	public class PM8500LevelMeter : System.Windows.Forms.UserControl
	{

		private System.ComponentModel.Container components;
		private Color peakColor = Color.Red;
        
		/// <summary>
		/// Bounds of the background image in pixels. Every fill, crop and marker position is
		/// measured against this rectangle.
		/// </summary>
		RectangleF MeterBmpFullRect = new RectangleF(0f, 0f, 0f, 0f);
		private Brush BlackBrush = new SolidBrush(Color.FromArgb(75,75,75));		//背景色（濃い灰色）
		private Brush GrayBrush = new SolidBrush(Color.FromArgb(175,175,175));		//スレーブモード時の背景色（薄い灰色）
		private Brush peakBrush = new SolidBrush(Color.Red);						//マークの色
		private double level = -60.0;												//デフォルト
		/// <summary>
		/// Highest level seen since it was last reset. The Level setter raises it even when peak
		/// hold is off; only the marker depends on peakHold.
		/// </summary>
		private double peak = -60.0;
		private EventHandler levelChanged;
		private Graphics gps;
		private Bitmap bmp;
		private GraphicsUnit units;
		private bool peakHold;
		private bool isSlave;

		public PM8500LevelMeter()
		{
			// This call is required by the Windows.Forms Designer.
			SetStyle(ControlStyles.Opaque,true);
			SetStyle(ControlStyles.SupportsTransparentBackColor,true);
			// InitializeComponent must run first, because it loads the BackgroundImage that the
			// next line reads as the meter graphic.
			InitializeComponent();

			bmp = (Bitmap)this.BackgroundImage;
			units = GraphicsUnit.Pixel; //pixelで返すためのunit
			MeterBmpFullRect = bmp.GetBounds(ref units);		//背景図のサイズを取得
			// All later drawing in DrawLevel goes through this control Graphics. Dispose releases
			// it.
			gps = this.CreateGraphics();
		}

		protected override void Dispose( bool disposing )
		{
			if(gps !=null)
			{
				gps.Dispose();
			}
			if( disposing )
			{
				if (components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PM8500LevelMeter));
			this.SuspendLayout();
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Name = "PM8500LevelMeter";
			this.Size = new System.Drawing.Size(12, 190);
			this.Resize+=new EventHandler(OnResize);
			this.ResumeLayout(false);
		}
		#endregion

		[Category("Level Meter")]
		[Description("The color of the peak tick")]
		public Color ColorPeak 
		{
			get { return peakColor; }
			set { peakColor = value; }
		}
		
		[Category("Level Meter")]
		[Description("Current Level")]
		public double Level 
		{
			get { return level; }
			set 
			{
				// Setting the same value does nothing: no redraw and no event. A new value raises
				// the peak if it is higher, redraws at once unless the control is disposed, and
				// then raises LevelChanged.
				if (level != value) 
				{
					level = value;
					if (value>peak)
						peak = value;

					if(!this.IsDisposed)
					{
						DrawLevel();
					}
					
					if (levelChanged != null) levelChanged(this,new EventArgs());
				}
			}

		}

		[Category("Level Meter")]
		[Description("Peak Level")]
		public double PeakLevel 
		{
			get { return peak; }
			set { peak = value; }
		}

		[Category("Level Meter")]
		[Description("Peak Hold")]
		public bool PeakHold
		{
			get{ return peakHold; }
			set
			{
				// Turning peak hold on resets the peak to the -60 floor, so the marker starts
				// fresh. Turning it off keeps the peak value.
				if ( value == peakHold ) return;
				peakHold = value;
				if(value) peak=-60.0;	//Peak Hold　化になったら値を初期値に戻す
				
				this.Refresh();
			}
		}

		[Description("Is Slave")]
		[Category("Level Meter")]
		public bool IsSlave
		{
			get{ return isSlave; }
			set
			{
				if ( value == isSlave ) return;
				isSlave = value;
				this.Refresh();
			}
		}
		
		public event EventHandler LevelChanged 
		{
			add { levelChanged+= value; }
			remove { levelChanged-= value; }
		}

		protected void DrawLevel()
		{
			try
			{
				// Any exception while drawing is swallowed, so a failed draw leaves the previous
				// picture on screen.
				using (Bitmap drawBmp = new Bitmap( this.Width, this.Height, gps))
				using (Graphics g = Graphics.FromImage(drawBmp))
				{

				//BackColorのかわり
				//　黒を表示してからのImageの描写を行う
				if( isSlave )
					g.FillRectangle(GrayBrush,MeterBmpFullRect);
				else
					g.FillRectangle(BlackBrush,MeterBmpFullRect);

				//Levelに従ってImageをクリッピング
				RectangleF destRect = MeterBmpFullRect;
				// The offset from the image top is where the lit part begins. Moving Y down and
				// shrinking Height by the same amount keeps the bottom edge fixed.
				double ly = CalcDrawHeight(level);
				destRect.Y = destRect.Y + (float)ly;
				destRect.Height = destRect.Height - (float)ly;
				
				DrawMeter(g,destRect);

				//ピーク時はマーカーを描く
				if (peakHold)
				{
					ly = CalcDrawHeight(peak);
					drawPeak((int)ly,g);
				}
				gps.DrawImage(drawBmp,0,0);
				}
			}
			catch(Exception)
			{
			}
			
		}

		// 点灯部分（レベル以下）を描く。派生クラスは画像の代わりに独自の描画ができる
		protected virtual void DrawMeter(Graphics g, RectangleF rect)
		{
			// Uses the same rectangle as source and destination, so the visible slice stays at its
			// own place in the image.
			g.DrawImage(bmp,rect,rect,units);
		}

        // Level値に応じてバッファに描く開始位置を計算
		protected double CalcDrawHeight(double val)
		{
			double height = MeterBmpFullRect.Height;
			// The image height is split into 48 units. From -60 to -42 dB each unit covers 3 dB,
			// which fills 6 units. Above -42 dB each unit is 1 dB, so 0 dB reaches the top and
			// positive values give a negative offset. For example, with a height of 192 (rate 4),
			// -18 dB gives 24*4 + 24 = 120 lit, so the offset is 72, and -51 dB gives 9*4/3 = 12,
			// so the offset is 180.
			double rate = height / 48;    // -60dB ~ +6dBを48dBの範囲で表示
			if ( val > -42.0)				// [-42 ~ +6]
			{
				height = (val - (-42.0))*rate + rate*6;		
			}
			else if( val < -60.0)			// [-Inf. ~ -60]
			{
				// Below -60 dB nothing is lit, so the offset equals the full height.
				height = 0;
			}
			else			// [-60 ~ -42]
			{
				rate /= 3;
				height = (val - (-60.0))*rate;
			}
			height = MeterBmpFullRect.Height - height;
			return height;
		}

		protected override void OnPaint(PaintEventArgs evt)
		{
				DrawLevel();
		}

		// Peak Hold時にレベルマーカーをマーキング
		protected void drawPeak(int sy,Graphics g)
		{
			// An offset at or past the image height means a peak at or below -60, and no marker is
			// drawn.
			if( MeterBmpFullRect.Height <= sy)
				return;
			using (Pen peakPen = new Pen(peakColor))
				g.DrawRectangle( peakPen
							,MeterBmpFullRect.X
							,MeterBmpFullRect.Y+sy
							,MeterBmpFullRect.Width
							, 1);
		}

		private void OnResize(object sender, EventArgs e)
		{
			// Refresh triggers OnPaint, which redraws the meter at the new size.
			this.Refresh();
		}

	}

}
