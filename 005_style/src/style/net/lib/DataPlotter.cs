using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace style.net.lib
{
	/// <summary>
	/// Base of the plotters: holds the ranges, borders, colours and data arrays, and paints the
	/// plot area with its grid, axis labels and units. The subclasses paint both into their
	/// off-screen bitmap first and draw their curves on top.
	/// </summary>
	public class DataPlotter : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// PLOT draws a dot per point, BAR a vertical line from the bottom, LINE one polyline and
		/// SEGMENT a line per pair of points, skipping the (-1,-1) gap markers.
		/// </summary>
		public enum DrawModeType
		{
			PLOT,
			BAR,
			LINE,
			SEGMENT
		}

		#region data
		protected double[] xData;
		protected double[] yData;
		protected double[] xData1;
		protected double[] yData1;
		protected double[] xData2;
		protected double[] yData2;
		protected double[] xDataRef;
		protected double[] yDataRef;
		protected double[] xLData;
		protected double[] yLData;
		protected double[] xM1Data;
		protected double[] yM1Data;
		protected double[] xM2Data;
		protected double[] yM2Data;
		protected double[] xHData;
		protected double[] yHData;
		#endregion

		#region settings
		protected double xRangeStart = 0.0;
		protected double xRangeEnd = 100.0;
		protected double yRangeStart = 0.0;
		protected double yRangeEnd = 100.0;
		protected double xGrid = 10.0;
		protected double yGrid = 10.0;
		// A base below 2 means a linear axis.
		protected int xLogBase = 0;
		protected int yLogBase = 0;
		protected int borderLeft = 40;
		protected int borderRight = 20;
		protected int borderTop = 20;
		protected int borderBottom = 30;
		protected Color colorAxis = Color.Black;
		protected Color colorBg = Color.White;
		protected Color colorDraw = Color.DarkBlue;
		protected Color colorDrawRef = Color.RosyBrown;
		protected Color colorDrawTemp = Color.Green;
		protected Color colorGrid = Color.Silver;
		protected int penWidth = 1;
		// x values of the band data are sample indexes from 0 to plotNumber.
		protected int plotNumber = 100;
		protected DrawModeType drawMode = DrawModeType.LINE;
		protected bool visibleRef = false;
		protected bool displayUnit = false;
		protected bool invertGraph = false;
		protected bool refLineLoad = false;
		protected Font fontAxis = new Font("Arial", 8F);
		protected LocalLabel m_LocalLabel;
		private string verticalLabel = "dB";
		#endregion

		public DataPlotter()
		{
		}

		#region properties
		public double[] XData { get { return xData; } set { xData = value; } }
		public double[] YData { get { return yData; } set { yData = value; } }
		public double[] XData1 { get { return xData1; } set { xData1 = value; } }
		public double[] YData1 { get { return yData1; } set { yData1 = value; } }
		public double[] XData2 { get { return xData2; } set { xData2 = value; } }
		public double[] YData2 { get { return yData2; } set { yData2 = value; } }
		public double[] XDataRef { get { return xDataRef; } set { xDataRef = value; } }
		public double[] YDataRef { get { return yDataRef; } set { yDataRef = value; } }
		public double[] XLData { get { return xLData; } set { xLData = value; } }
		public double[] YLData { get { return yLData; } set { yLData = value; } }
		public double[] XM1Data { get { return xM1Data; } set { xM1Data = value; } }
		public double[] YM1Data { get { return yM1Data; } set { yM1Data = value; } }
		public double[] XM2Data { get { return xM2Data; } set { xM2Data = value; } }
		public double[] YM2Data { get { return yM2Data; } set { yM2Data = value; } }
		public double[] XHData { get { return xHData; } set { xHData = value; } }
		public double[] YHData { get { return yHData; } set { yHData = value; } }

		[Category("Plot")]
		public double XRangeStart { get { return xRangeStart; } set { xRangeStart = value; } }
		[Category("Plot")]
		public double XRangeEnd { get { return xRangeEnd; } set { xRangeEnd = value; } }
		[Category("Plot")]
		public double YRangeStart { get { return yRangeStart; } set { yRangeStart = value; } }
		[Category("Plot")]
		public double YRangeEnd { get { return yRangeEnd; } set { yRangeEnd = value; } }
		[Category("Plot"), Description("Grid step; on a log axis the labelled lines are this value times powers of the base")]
		public double XGrid { get { return xGrid; } set { xGrid = value; } }
		[Category("Plot"), Description("Grid step; on a log axis the labelled lines are this value times powers of the base")]
		public double YGrid { get { return yGrid; } set { yGrid = value; } }
		[Category("Plot"), Description("Log base of the x axis; below 2 the axis is linear")]
		public int XLogBase { get { return xLogBase; } set { xLogBase = value; } }
		[Category("Plot"), Description("Log base of the y axis; below 2 the axis is linear")]
		public int YLogBase { get { return yLogBase; } set { yLogBase = value; } }
		[Category("Plot")]
		public int BorderLeft { get { return borderLeft; } set { borderLeft = value; } }
		[Category("Plot")]
		public int BorderRight { get { return borderRight; } set { borderRight = value; } }
		[Category("Plot")]
		public int BorderTop { get { return borderTop; } set { borderTop = value; } }
		[Category("Plot")]
		public int BorderBottom { get { return borderBottom; } set { borderBottom = value; } }
		[Category("Plot")]
		public Color ColorAxis { get { return colorAxis; } set { colorAxis = value; } }
		[Category("Plot")]
		public Color ColorBg { get { return colorBg; } set { colorBg = value; } }
		[Category("Plot")]
		public Color ColorDraw { get { return colorDraw; } set { colorDraw = value; } }
		[Category("Plot")]
		public Color ColorDrawRef { get { return colorDrawRef; } set { colorDrawRef = value; } }
		[Category("Plot")]
		public Color ColorDrawTemp { get { return colorDrawTemp; } set { colorDrawTemp = value; } }
		[Category("Plot")]
		public Color ColorGrid { get { return colorGrid; } set { colorGrid = value; } }
		[Category("Plot")]
		public int PenWidth { get { return penWidth; } set { penWidth = value; } }
		[Category("Plot")]
		public int PlotNumber { get { return plotNumber; } set { plotNumber = value; } }
		[Category("Plot")]
		public DrawModeType DrawMode { get { return drawMode; } set { drawMode = value; } }
		[Category("Plot"), Description("Draw the reference curve XDataRef/YDataRef")]
		public bool VisibleRef { get { return visibleRef; } set { visibleRef = value; } }
		[Category("Plot"), Description("Write the units beside the axes")]
		public bool DisplayUnit { get { return displayUnit; } set { displayUnit = value; } }
		[Category("Plot"), Description("Fill the plot area with the grid colour and draw the grid in the background colour")]
		public bool InvertGraph { get { return invertGraph; } set { invertGraph = value; } }
		[Category("Plot"), Description("Draw the pass-through line where output equals input")]
		public bool RefLineLoad { get { return refLineLoad; } set { refLineLoad = value; } }
		[Category("Plot")]
		public Font FontAxis { get { return fontAxis; } set { fontAxis = value; } }
		#endregion

		/// <summary>
		/// Unit written at the top of the vertical axis when DisplayUnit is on.
		/// </summary>
		public void SetVerticalLabel(string label)
		{
			verticalLabel = label;
		}

		#region paint
		/// <summary>
		/// Fills the control with BackColor and the plot area inside the borders with ColorBg.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			Graphics g = pevent.Graphics;
			using (SolidBrush back = new SolidBrush(BackColor))
				g.FillRectangle(back, ClientRectangle);
			using (SolidBrush plot = new SolidBrush(invertGraph ? colorGrid : colorBg))
				g.FillRectangle(plot, PlotRectangle());
		}

		/// <summary>
		/// Draws the grid lines, the axis frame, the axis numbers and, with DisplayUnit, the units.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = PlotRectangle();
			if (r.Width > 0 && r.Height > 0)
			{
				using (Pen gridPen = new Pen(invertGraph ? colorBg : colorGrid, 1))
				using (Pen axisPen = new Pen(colorAxis, 1))
				using (SolidBrush textBrush = new SolidBrush(colorAxis))
				{
					StringFormat xFormat = new StringFormat();
					xFormat.Alignment = StringAlignment.Center;
					StringFormat yFormat = new StringFormat();
					yFormat.Alignment = StringAlignment.Far;
					yFormat.LineAlignment = StringAlignment.Center;

					// x axis
					foreach (double v in GridLines(xRangeStart, xRangeEnd, xGrid, xLogBase, false))
					{
						int x = XPixel(v, r);
						g.DrawLine(gridPen, x, r.Top, x, r.Bottom);
					}
					foreach (double v in GridLines(xRangeStart, xRangeEnd, xGrid, xLogBase, true))
					{
						int x = XPixel(v, r);
						g.DrawLine(gridPen, x, r.Top, x, r.Bottom);
						g.DrawString(AxisText(v), fontAxis, textBrush, x, r.Bottom + 2, xFormat);
					}

					// y axis
					foreach (double v in GridLines(yRangeStart, yRangeEnd, yGrid, yLogBase, false))
					{
						int y = YPixel(v, r);
						g.DrawLine(gridPen, r.Left, y, r.Right, y);
					}
					foreach (double v in GridLines(yRangeStart, yRangeEnd, yGrid, yLogBase, true))
					{
						int y = YPixel(v, r);
						g.DrawLine(gridPen, r.Left, y, r.Right, y);
						g.DrawString(AxisText(v), fontAxis, textBrush, r.Left - 2, y, yFormat);
					}

					// Pass-through line, drawn where both axes share values.
					if (refLineLoad && xLogBase < 2 && yLogBase < 2)
					{
						double from = Math.Max(Math.Min(xRangeStart, xRangeEnd), Math.Min(yRangeStart, yRangeEnd));
						double to = Math.Min(Math.Max(xRangeStart, xRangeEnd), Math.Max(yRangeStart, yRangeEnd));
						if (from < to)
						{
							using (Pen refPen = new Pen(colorAxis, 1))
							{
								refPen.DashStyle = DashStyle.Dash;
								g.DrawLine(refPen, XPixel(from, r), YPixel(from, r), XPixel(to, r), YPixel(to, r));
							}
						}
					}

					g.DrawRectangle(axisPen, r);

					if (displayUnit)
					{
						string xUnit = xLogBase >= 2 ? "Hz" : "dB";
						SizeF size = g.MeasureString(xUnit, fontAxis);
						g.DrawString(xUnit, fontAxis, textBrush, r.Right - size.Width, r.Bottom + 2 + size.Height);
						// at the far left, one line below the top number
						g.DrawString(verticalLabel, fontAxis, textBrush, ClientRectangle.Left + 1, r.Top + size.Height / 2);
					}
				}
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// The area inside the borders, where the subclasses map their data.
		/// </summary>
		private Rectangle PlotRectangle()
		{
			Rectangle c = ClientRectangle;
			return new Rectangle(c.Left + borderLeft, c.Top + borderTop,
				c.Width - borderLeft - borderRight, c.Height - borderTop - borderBottom);
		}

		private static double Fraction(double v, double start, double end, int logBase)
		{
			if (logBase >= 2)
				return (Math.Log(v, logBase) - Math.Log(start, logBase)) / (Math.Log(end, logBase) - Math.Log(start, logBase));
			return (v - start) / (end - start);
		}

		private int XPixel(double v, Rectangle r)
		{
			return r.Left + (int)Math.Round(Fraction(v, xRangeStart, xRangeEnd, xLogBase) * r.Width);
		}

		private int YPixel(double v, Rectangle r)
		{
			return r.Bottom - (int)Math.Round(Fraction(v, yRangeStart, yRangeEnd, yLogBase) * r.Height);
		}

		/// <summary>
		/// Values of the grid lines inside the range. A linear axis has labelled lines at each
		/// multiple of step and no others. A log axis has a line at each multiple m*base^n and
		/// labels at step*base^k: 20..20000 with step 200 labels 20, 200, 2k and 20k.
		/// </summary>
		private static ArrayList GridLines(double start, double end, double step, int logBase, bool labelled)
		{
			ArrayList list = new ArrayList();
			double lo = Math.Min(start, end);
			double hi = Math.Max(start, end);
			if (step <= 0 || lo == hi)
				return list;
			double eps = (hi - lo) * 1e-9;
			if (logBase < 2)
			{
				if (!labelled)
					return list;
				double first = Math.Ceiling((lo - eps) / step) * step;
				for (int i = 0; i < 1000; i++)
				{
					double v = first + i * step;
					if (v > hi + eps)
						break;
					list.Add(Math.Abs(v) < eps ? 0.0 : v);
				}
				return list;
			}
			if (lo <= 0)
				return list;
			double unit = labelled ? step : 1.0;
			int nFrom = (int)Math.Floor(Math.Log(lo / unit, logBase)) - 1;
			int nTo = (int)Math.Ceiling(Math.Log(hi / unit, logBase)) + 1;
			for (int n = nFrom; n <= nTo; n++)
			{
				double p = Math.Pow(logBase, n);
				if (labelled)
				{
					double v = unit * p;
					if (v >= lo - eps && v <= hi + eps)
						list.Add(v);
				}
				else
				{
					for (int m = 1; m < logBase; m++)
					{
						double v = m * p;
						if (v > lo + eps && v < hi - eps)
							list.Add(v);
					}
				}
			}
			return list;
		}

		private static string AxisText(double v)
		{
			if (Math.Abs(v) >= 1000)
				return (v / 1000).ToString("0.##") + "k";
			return v.ToString("0.##");
		}

		/// <summary>
		/// Draws lines through the points. A gap marker (-1,-1) breaks the curve, so each run of
		/// two or more points between markers is drawn on its own.
		/// </summary>
		protected void DrawCurve( Graphics g, Pen pen, Point[] points )
		{
			int start = 0;
			for (int j=0; j<=points.Length; j++)
			{
				if( j == points.Length || ( points[j].X == -1 && points[j].Y == -1 ) )
				{
					if( j - start > 1 )
					{
						Point[] run = new Point[j - start];
						Array.Copy( points, start, run, 0, run.Length );
						g.DrawLines( pen, run );
					}
					start = j + 1;
				}
			}
		}
		#endregion
	}
}
