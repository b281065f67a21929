/*
 * A user control that paints its background either as a brush fill or as a bitmap stretched over
 * the whole control, then draws LocalLabel items on top. Drawing happens in an off-screen bitmap
 * that is copied to the screen in one call. The draw mode, brush, bitmap and source rectangle are
 * shared state; the constructor, Initialize and the setters write it, and OnPaintBackground reads
 * it. The Insert* methods only forward to the LocalLabel instance, which is created in the
 * constructor.
 */
namespace style.net.lib
{
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class StretchImage : System.Windows.Forms.UserControl
	{
		public enum BackDrawMode
		{
			BackGround_Fill,
			BackGround_Image,
		}

		private Container components = null;
		private Brush	m_BrushBack=null;
		private Bitmap  m_BitmapBack=null;
		private BackDrawMode	m_BackDrawMode;
		/// <summary>
		/// The source rectangle is reset to the full bitmap size every time a bitmap is assigned.
		/// </summary>
		private	Rectangle		m_rectBitmapUseArea;
		private	LocalLabel		m_LocalLabel;

		public StretchImage()
		{
			this.InitializeComponent();
			// Image mode is chosen only if BackgroundImage is set once InitializeComponent has
			// run; the brush is built from BackColor in both branches.
			if(this.BackgroundImage!=null)
			{
				this.m_BackDrawMode=BackDrawMode.BackGround_Image;
				this.m_BrushBack=new SolidBrush(this.BackColor);
				m_rectBitmapUseArea=new Rectangle(0,0,
					BackgroundImage.Width,BackgroundImage.Height);
				this.m_BitmapBack=(Bitmap)this.BackgroundImage;
			}
			else
			{
				this.m_BackDrawMode=BackDrawMode.BackGround_Fill;
				this.m_BrushBack=new SolidBrush(this.BackColor);
				m_rectBitmapUseArea=new Rectangle(0,0,0,0);
				this.m_BitmapBack=null;
			}
			this.m_LocalLabel=new LocalLabel();
			// LocalLabel is bound to this control here, before any Insert* call can reach it.
			this.m_LocalLabel.Initialize(this);
		}

		public void Initialize(BackDrawMode DrawMode, object Data)
		{
			switch(DrawMode)
			{
				case BackDrawMode.BackGround_Fill:
					// A null or non-Brush Data keeps the current brush but still switches to fill
					// mode.
					if(Data!=null&&Data is Brush)
						this.m_BrushBack=(Brush)Data;
					this.m_BackDrawMode=BackDrawMode.BackGround_Fill;
					break;
				case BackDrawMode.BackGround_Image:
					if(Data!=null)
					{
						// Data that is not a Bitmap changes nothing, including the mode.
						if(Data is Bitmap)
						{
							this.m_BitmapBack=(Bitmap)Data;
							m_rectBitmapUseArea=new Rectangle(0,0,
								m_BitmapBack.Width,m_BitmapBack.Height);
							this.m_BackDrawMode=BackDrawMode.BackGround_Image;
						}
					}
					else
					{
						// With null Data, this falls back to BackgroundImage; if that is also
						// null, the mode stays as it was.
						if(this.BackgroundImage!=null)
						{
							this.m_BitmapBack=(Bitmap)this.BackgroundImage;
							m_rectBitmapUseArea=new Rectangle(0,0,
								m_BitmapBack.Width,m_BitmapBack.Height);
							this.m_BackDrawMode=BackDrawMode.BackGround_Image;
						}
					}
					break;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public LocalLabel.LocalLabelItem InsertItemString(int iX,int iY,
			string strData)
		{
			return this.m_LocalLabel.InsertItem(iX,iY,strData);
		}
		public LocalLabel.LocalLabelItem InsertItemFillBox(int iX,int iY,
			int iWidth,int iHeight,Brush BrushData)
		{
			return this.m_LocalLabel.InsertItem(iX,iY,iWidth,iHeight,BrushData);
		}
		public LocalLabel.LocalLabelItem InsertItemBitmap(int iX,int iY,
			Bitmap BitmapData)
		{
			return this.m_LocalLabel.InsertItem(iX,iY,BitmapData);
		}
		public LocalLabel.LocalLabelItem InsertItemLine(ArrayList ArrayPoints,
			Pen PenData)
		{
			return this.m_LocalLabel.InsertItem(ArrayPoints,PenData);
		}

		/// <summary>
		/// Setting image mode without first setting a bitmap leaves OnPaintBackground drawing
		/// m_BitmapBack as it stands.
		/// </summary>
		public void SetDrawMode(BackDrawMode NewMode)
		{
			this.m_BackDrawMode=NewMode;
		}
		public BackDrawMode GetDrawMode()
		{
			return this.m_BackDrawMode;
		}
		public void SetBackBitmap(Bitmap NewBitmap)
		{
			// A null bitmap is ignored, and the previous bitmap and rectangle are kept.
			if(NewBitmap!=null)
			{
				this.m_BitmapBack=NewBitmap;
				m_rectBitmapUseArea=new Rectangle(0,0,
					NewBitmap.Width,NewBitmap.Height);
			}
		}
		public Bitmap GetBackBitmap()
		{
			return this.m_BitmapBack;
		}
		public void SetBackBrush(Brush NewBrush)
		{
			if(NewBrush!=null)
			{
				this.m_BrushBack=NewBrush;
			}
		}
		public Brush GetBackBrush()
		{
			return this.m_BrushBack;
		}

		protected override void OnPaintBackground(PaintEventArgs PaintEvent)
		{
			Rectangle	rectToDraw=new Rectangle(0,0,this.Width,this.Height);
			switch(this.m_BackDrawMode)
			{
				case BackDrawMode.BackGround_Fill:
					PaintEvent.Graphics.FillRectangle(this.m_BrushBack,rectToDraw);
					break;
				case BackDrawMode.BackGround_Image:
					// The source rectangle is stretched to the control's size; for example, a
					// 100x50 bitmap is scaled down into the default 56x32 control.
					PaintEvent.Graphics.DrawImage(this.m_BitmapBack,rectToDraw,m_rectBitmapUseArea.X,m_rectBitmapUseArea.Y,m_rectBitmapUseArea.Width,m_rectBitmapUseArea.Height,GraphicsUnit.Pixel);
					break;
			}
		}

		protected override void OnPaint(PaintEventArgs	Event)
		{
			Rectangle	rectToDraw=new Rectangle(0,0,this.Width,this.Height);
			Bitmap		TargetBitmap=new Bitmap(rectToDraw.Width,rectToDraw.Height,Event.Graphics);
			Graphics	GraBitmap=Graphics.FromImage(TargetBitmap);
			PaintEventArgs	NewEvent=new PaintEventArgs(
				GraBitmap, 
				rectToDraw);

			// The background is drawn into the bitmap first and the label items after it, so the
			// items appear on top.
			this.OnPaintBackground(NewEvent);
			this.m_LocalLabel.DrawAllItem(GraBitmap);
			// One copy to the screen, after which the temporary bitmap and its Graphics are
			// disposed.
			Event.Graphics.DrawImage(TargetBitmap,0,0);
			GraBitmap.Dispose();
			TargetBitmap.Dispose();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// StretchImage
			// 
			this.Name = "StretchImage";
			this.Size = new System.Drawing.Size(56, 32);

		}
		#endregion
	}
}
