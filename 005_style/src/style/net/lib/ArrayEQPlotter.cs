/*
 * Draws up to two curves from paired coordinate arrays onto the control. The xLData/yLData pair
 * uses the configured colour and width, and the xHData/yHData pair uses a dashed CadetBlue pen.
 * Everything is drawn into an off-screen bitmap, including the base background and base paint, and
 * then copied to the screen in one DrawImage call. Each x value is scaled by plot width over
 * plotNumber, and each y value is mapped from the yRangeStart..yRangeEnd range to the plot area's
 * bottom..top.
 */
namespace style.net.lib
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class ArrayEQPlotter : DataPlotter
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ArrayEQPlotter
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Name = "ArrayEQPlotter";
			this.ResumeLayout(false);

		}
		#endregion

		public ArrayEQPlotter()
		{
			this.Name = "ArrayEQPlotter";
		}

		
		/// <summary>
		/// Left empty so the screen is not painted separately; OnPaint paints the background into
		/// the bitmap instead.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs	pevent)
		{
		}

		protected void Flip(PaintEventArgs Event,Bitmap TargetBitmap)
		{
			Event.Graphics.DrawImage(TargetBitmap,0,0);
		}
		
		protected override void OnPaint(PaintEventArgs	e)
		{
			int			iL, iR, iW, iB;
			Pen			DrawPen=new Pen(colorDraw,penWidth);
			Bitmap		TargetBitmap=new Bitmap(this.Width,this.Height,e.Graphics);
			Graphics	GraBitmap=Graphics.FromImage(TargetBitmap);
			PaintEventArgs	NewEvent=new PaintEventArgs(
				GraBitmap, 
				e.ClipRectangle);

			// The base background and paint go into the bitmap first, so the curves drawn
			// afterwards sit on top of them.
			base.OnPaintBackground(NewEvent);
			base.OnPaint(NewEvent);
			iL=this.ClientRectangle.Left+this.borderLeft;
			iW=this.ClientRectangle.Width-this.borderLeft-this.borderRight;
			// iR holds the plot area's height and is used as the vertical scale.
			iR=this.ClientRectangle.Height-this.borderTop-this.borderBottom;
			iB=this.ClientRectangle.Bottom-this.borderBottom;

			/* 画线 */
			if(this.xLData!=null && this.xLData.Length>1)
			{
				Point[]	PtAry=new Point[this.xLData.Length];
				Point	PreviousPoint=new Point(iL,iB);
				for(int i=0;i<this.xLData.Length;i++)
				{
					// When both coordinates are -1, the point is stored as pixel (-1,-1), a gap in
					// the curve, and PreviousPoint is left unchanged.
					if(this.xLData[i]==-1 && this.yLData[i]==-1)
					{
						PtAry[i].X=PtAry[i].Y=-1;
					}
					else
					{
						try
						{
							// The cast to double keeps iW/plotNumber from being integer division.
							// For example, iL=10, iW=200, plotNumber=100 and x=50 give
							// 10+50*2=110.
							PtAry[i].X=Convert.ToInt32(iL+this.xLData[i]*(iW/(double)this.plotNumber));
							// For example, with range 0..10, iR=100, iB=110 and y=5, this gives
							// 110-50=60. yLData must be at least as long as xLData.
							PtAry[i].Y=Convert.ToInt32(iB-(this.yLData[i]-this.yRangeStart)/(this.yRangeEnd-this.yRangeStart)*iR);
							PreviousPoint=PtAry[i];
						}
						catch(System.Exception)
						{
							// If conversion throws, for instance on NaN or infinity when yRangeEnd
							// equals yRangeStart, the last good point is reused. Before any good
							// point exists, that is the bottom-left corner.
							PtAry[i]=PreviousPoint;
						}
					}
				}
				// A curve needs at least two points, which is why Length>1 is checked above.
				DrawCurve(GraBitmap,DrawPen,PtAry);
			}

			if(this.xHData!=null && this.xHData.Length>1)
			{
				Pen HighPen=new Pen(Color.CadetBlue,2);
				HighPen.DashStyle=System.Drawing.Drawing2D.DashStyle.Dash;
				Point[]	PtAry=new Point[this.xHData.Length];
				Point	PreviousPoint=new Point(iL,iB);
				for(int i=0;i<this.xHData.Length;i++)
				{
					if(this.xHData[i]==-1 && this.yHData[i]==-1)
					{
						PtAry[i].X=PtAry[i].Y=-1;
					}
					else
					{
						try
						{
							PtAry[i].X=Convert.ToInt32(iL+this.xHData[i]*(iW/(double)this.plotNumber));
							PtAry[i].Y=Convert.ToInt32(iB-(this.yHData[i]-this.yRangeStart)/(this.yRangeEnd-this.yRangeStart)*iR);
							PreviousPoint=PtAry[i];
						}
						catch(System.Exception)
						{
							PtAry[i]=PreviousPoint;
						}
					}
				}
				DrawCurve(GraBitmap,HighPen,PtAry);
				HighPen.Dispose();
			}
			// The copy happens only after both curves are drawn; the bitmap, its Graphics and the
			// pen are then disposed.
			this.Flip(e,TargetBitmap);
			GraBitmap.Dispose();
			TargetBitmap.Dispose();
			DrawPen.Dispose();
		}
	}
}
