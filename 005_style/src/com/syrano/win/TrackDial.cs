/*
 * Draws a round dial control whose value, kept between Minimum and Maximum, is set by dragging the
 * mouse around the control's centre and shown as a small knob on a circle. Mouse handlers pass the
 * pointer position to PositionKnob, which turns its angle into a Value. The Value setter rejects
 * out-of-range numbers, raises TrackDialScroll and repaints, and OnPaint then draws the knob and,
 * for the Track style, tick marks. Angles are measured clockwise from straight down: Jog uses a
 * full turn, and Track uses a three-quarter turn starting 45 degrees past the bottom.
 */
namespace com.syrano.win
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	
	public class TrackDial: System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Per-style distances in pixels, indexed by the numeric value of DialStyle; DrawTickLine
		/// uses the entry to set how far ticks reach inward from the edge.
		/// </summary>
		public static int[] OFFSET = new int[] {18, 2};
		
		private double max = 100, min, smallChange = 1, largeChange = 2, val, tickFrequency = 5;
		
		private DialStyle dialStyle = DialStyle.Jog;
		private TickStyle tickStyle = TickStyle.Normal;
		
		public static int[] KNOB_OFF = new int[] {1, 2};
		
		/// <summary>
		/// Knob width and height, indexed by the numeric value of DialStyle; DrawKnob centres the
		/// ellipse by subtracting half of each, using integer division.
		/// </summary>
		public static int[] KNOB_SIZE = new int[] {8, 8};
		
		/// <summary>
		/// drag is true only between a mouse press and its release, and PositionKnob ignores the
		/// pointer otherwise.
		/// </summary>
		private bool drag = false, showKnob;
		
		private EventHandler scrollHandler;
		
		/// <summary>
		/// The transparent-background style is enabled first because WinForms rejects a transparent
		/// BackColor, which OnPaint assigns, on controls that lack it.
		/// </summary>
		public TrackDial()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			
			InitializeComponent();
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			//
			// TrackDial
			//
			Name = "TrackDial";
			Size = new System.Drawing.Size(68, 68);
			Load += new EventHandler(OnLoad);
			
			MouseUp += new MouseEventHandler(OnMouseUp);
			Paint += new PaintEventHandler(OnPaint);
			MouseMove += new MouseEventHandler(OnMouseMove);
			MouseDown += new MouseEventHandler(OnMouseDown);
			
		}

		/// 
		/// <summary>
		/// The <c>TrackDialScroll</c> event handler receives notifications from the
		/// <c>TrackDial</c> instance. Register to this event using the += operator
		///
		/// Typically, these notifications are generated once for any
		/// physically meaningful change to the control, such as a
		/// user action or change in state.
		/// </summary>
		/// 
		/// 
		public event EventHandler TrackDialScroll
		{
			// The accessors are synchronized so that concurrent subscribe and unsubscribe calls
			// cannot lose handlers from the combined delegate.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				scrollHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				scrollHandler -= value;
			}
		}
		
		/// <summary>
		/// Method to set some window styles. Basically tuning Window Painting
		/// performance.
		/// </summary>
		/// <remarks>
		/// <para>Incorporates the following Windows Styles,
		/// <see cref="ControlStyles.DoubleBuffer"/>,
		/// <see cref="ControlStyles.AllPaintingInWmPaint"/>, and
		/// <see cref="ControlStyles.UserPaint"/>.
		/// </para>
		/// </remarks>
		private void OnLoad(object sender, EventArgs e)
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
		}
		
		private void  OnPaint(object sender, PaintEventArgs evt)
		{
			evt.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			
			// The background is reset to transparent and filled on every paint; the knob is drawn
			// before the ticks, so ticks paint over it where they overlap.
			BackColor = Color.Transparent;
			evt.Graphics.FillRectangle(new SolidBrush(BackColor), 0, 0, Width, Height);
			
			if (ShowKnob == true)
				DrawKnob(evt.Graphics);
			
			DrawTick(evt.Graphics);
		}
		
		/// <summary>
		/// The knob sits on a fixed 12-pixel circle whatever the control size; the point (midX - r
		/// sin a, midY + r cos a) puts angle 0 straight below the centre and turns clockwise on
		/// screen, and styles other than Jog and Track draw no knob.
		/// </summary>
		private void  DrawKnob(Graphics graph)
		{
			double midX = Width / 2.0;
			double midY = Height / 2.0;
			double radius = 12;
			if (DialStyle == DialStyle.Jog)
			{
				// Example: with min 0, max 100 and Value 25, the angle is π/2, which places the
				// knob 12 pixels left of centre.
				double angle = ((Value - min) * 2 * System.Math.PI) / (max - min);
				double x = midX - (radius * System.Math.Sin(angle));
				double y = midY + (radius * System.Math.Cos(angle));
				
				graph.FillEllipse(new SolidBrush(ForeColor), (float) x - (KNOB_SIZE[(int) DialStyle] / 2), (float) y - (KNOB_SIZE[(int) DialStyle] / 2), KNOB_SIZE[(int) DialStyle], KNOB_SIZE[(int) DialStyle]);
			}
			else
			{
				if (DialStyle == DialStyle.Track)
				{
					// min maps to 45 degrees and max to 315 degrees, leaving the gap at the
					// bottom.
					double angle = ((Value - min) * 4.71238898038469) / (max - min);
					angle += 0.7853981633974483;
					double x = midX - (radius * System.Math.Sin(angle));
					double y = midY + (radius * System.Math.Cos(angle));
					graph.FillEllipse(Brushes.Red, (float) x - (KNOB_SIZE[(int) DialStyle] / 2), (float) y - (KNOB_SIZE[(int) DialStyle] / 2), KNOB_SIZE[(int) DialStyle], KNOB_SIZE[(int) DialStyle]);
				}
			}
		}
		
		private void  DrawTickLine(Graphics graph, double val)
		{
			double radius = (Width > Height)?(Height / 2):(Width / 2);
			
			double midX = Width / 2.0;
			double midY = Height / 2.0;
			double angle = ((val - min) * 4.71238898038469) / (max - min);
			angle += 0.7853981633974483;
			double offset;
			// Each tick runs from radius inward to offset, and ticks whose value truncated to an
			// integer is not a multiple of 10 start OFFSET/3 further in; a 68 by 68 control with
			// an entry of 18 gives major ticks from 34 to 20 and minor ticks from 28 to 20.
			offset = radius - OFFSET[(int) DialStyle] + 4;
			if (((int) val % 10) != 0)
				radius = radius - (OFFSET[(int) DialStyle] / 3);
			graph.DrawLine(Pens.DarkSlateGray, new PointF((float) (midX - (radius * System.Math.Sin(angle))), (float) (midY + (radius * System.Math.Cos(angle)))), new PointF((float) (midX - (offset * System.Math.Sin(angle))), (float) (midY + (offset * System.Math.Cos(angle)))));
		}
		
		public void  PositionKnob(Point pos)
		{
			// Hovering without a pressed button leaves Value unchanged.
			if (drag == false)
				return ;
			
			//
			// Translate to center of control
			//
			
			double midX = Width / 2.0;
			double midY = Height / 2.0;
			
			//
			// Find angle in relation to the virtual clock face.
			//
			
			double angle = System.Math.Atan2(pos.X - midX, midY - pos.Y) + System.Math.PI;
			
			// Atan2 of the horizontal offset and the upward distance gives the clockwise angle
			// from straight up in (-π, π]; adding π moves zero to straight down to match DrawKnob,
			// giving (0, 2π].
			if (DialStyle == DialStyle.Jog)
			{
				// Example: with min 0 and max 100, a point directly right of centre gives Atan2
				// π/2, angle 3π/2 and Value 75.
				Value = min + (angle * (max - min) / (2 * System.Math.PI));
			}
			else
			{
				if (DialStyle == DialStyle.Track)
				{
					
					//
					// Clamp between 45 and 315 degrees
					//
					if (angle < 0.7853981633974483)
						angle = 0.7853981633974483;
					else if (angle > 5.497787143782138)
						angle = 5.497787143782138;
					
					// A point straight above the centre has angle π and gives min plus half the
					// range.
					Value = min + (angle - 0.7853981633974483) * (max - min) / 4.71238898038469;
				}
			}
		}
		
		private void  DrawTick(Graphics graph)
		{
			if (DialStyle == DialStyle.Track && TickStyle == TickStyle.Normal)
			{
				// TickFrequency must be positive for the loop to end, and max gets a tick only if
				// the steps land on it exactly.
				for (double val = min; val <= max; val = val + TickFrequency)
				{
					
					DrawTickLine(graph, val);
					
				}
			}
		}
		
		private void  OnMouseDown(object sender, MouseEventArgs evt)
		{
			if (!Enabled)
				return ;
			
			// drag is set after this call, so the press point itself is ignored and the value
			// first follows the pointer on the next move or on release.
			PositionKnob(new Point(evt.X, evt.Y));
			
			drag = true;
		}
		
		private void  OnMouseUp(object sender, MouseEventArgs evt)
		{
			if (!Enabled)
				return ;
			
			// The release point is applied before drag is cleared, so the final value matches
			// where the button was let go.
			PositionKnob(new Point(evt.X, evt.Y));
			drag = false;
		}
		
		private void  OnMouseMove(object sender, MouseEventArgs evt)
		{
			if (!Enabled)
				return ;
			
			PositionKnob(new Point(evt.X, evt.Y));
		}
		
		public double Maximum
		{
			get
			{
				return max;
			}
			
			set
			{
				// Changing a bound does not re-check the current Value; Invalidate followed by
				// Update repaints synchronously.
				max = value;
				Invalidate();
				Update();
			}
		}
		
		public double Minimum
		{
			get
			{
				return min;
			}
			
			set
			{
				min = value;
				Invalidate();
				Update();
			}
		}
		
		public double SmallChange
		{
			get
			{
				return smallChange;
			}
			
			set
			{
				smallChange = value;
			}
		}
		
		public double LargeChange
		{
			get
			{
				return largeChange;
			}
			
			set
			{
				largeChange = value;
			}
		}
		
		public double Value
		{
			get
			{
				return val;
			}
			
			set
			{
				// Out-of-range values are dropped silently with no event or repaint, while an
				// in-range value raises TrackDialScroll with the old and new values even when it
				// equals the current one.
				if (value > max)
					return ;
				if (value < min)
					return ;
				
				double old = val;
				val = value;
				
				if (scrollHandler != null)
					scrollHandler(this, new ScrollEventArgs(old, value));
				
				Invalidate();
				Update();
			}
		}
		
		public DialStyle DialStyle
		{
			get
			{
				return dialStyle;
			}
			
			set
			{
				// Changes to DialStyle, TickStyle and TickFrequency cause no repaint and only show
				// at the next paint.
				dialStyle = value;
			}
		}
		
		public TickStyle TickStyle
		{
			get
			{
				return tickStyle;
			}
			
			set
			{
				tickStyle = value;
			}
		}
		
		public double TickFrequency
		{
			get
			{
				return tickFrequency;
			}
			
			set
			{
				tickFrequency = value;
			}
		}
		
		public bool ShowKnob
		{
			get
			{
				return showKnob;
			}
			
			set
			{
				showKnob = value;
				Refresh();
			}
		}
		
	}
}
