/*
 * Draws a volume knob made of two gradient rings, an arc of fifteen indicator lamps and a VOLUME
 * caption, and turns mouse drags around its center into changes of Value. The pointer angle
 * becomes a position of 0 to 60 ticks. Changes are unwrapped across the seam, collected in
 * _localValueDiff and applied in whole StepValue steps. Value is snapped to Minimum or Maximum
 * when a step would leave the range. Painting derives the dial radius from the control size, the
 * largest padding side and whether lights are shown, then lights the lamp matching the clamped
 * Value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace style.net.lib
{
    public class TrackDial3 : UserControl
    {
        // Constants
        private const float KnobPointSize = 8.0f;
        private const string LABEL = "VOLUME";
        private const int LightRadius = 3;
        private const int LightsNumber = 15;
        private const double LightsStartRadians = 3 * Math.PI / 4;
        private const double LightsStopRadians = Math.PI / 4;
        private const double TwoPi = Math.PI * 2;
        private const int LIGHT_HEIGHT = 12;
        private const double TickTotal = 60;

        // Colors
        private static readonly Brush FontBrush = new SolidBrush(Color.FromArgb(0x5B, 0x5B, 0x5B));
        private static readonly Color InnerRingColor = Color.FromArgb(0xDC, 0xDC, 0xDC);
        private static readonly Color InnerRingColorLight = Color.FromArgb(0xF8, 0xF8, 0xF8);
        private static readonly Color KnobColor = Color.FromArgb(0xA6, 0xA6, 0xA6);
        private static readonly Color OuterRingColor = Color.FromArgb(0x7A, 0x7A, 0x7A);
        private static readonly Color OuterRingColorLight = Color.FromArgb(0xF1, 0xF1, 0xF1);

        /// <summary>
        /// Public, so callers can swap the lit and unlit lamp brushes; both are read at each paint.
        /// </summary>
        public Brush LightBrushLit = new SolidBrush(Color.FromArgb(6, 51, 255));
        public Brush LightBrushUnlit = new SolidBrush(OuterRingColor);

        // Brushes
        private static readonly Brush KnobBrush = new SolidBrush(KnobColor);

        private bool _isDiff;
        private bool _lightsOff;
        private double _localValue;
        private double _localValueDiff;
        private System.Drawing.Point _prePoint = System.Drawing.Point.Empty;
        private double _value;
        /// <summary>
        /// Built in the constructor after InitializeComponent, from the control's font family at 6
        /// points bold.
        /// </summary>
        private readonly Font DialFont;
        private System.ComponentModel.IContainer components;

        public TrackDial3()
        {
            InitializeComponent();

            DialFont = new Font(Font.FontFamily, 6f, FontStyle.Bold);

            // The gradient brushes are built only here, from the size at construction, and are not
            // rebuilt on resize.
            RebuildLinearGradients(Width, Height);
        }

        /// <summary>
        /// Value is stored unclamped, so painting and drag steps work from this clamped copy
        /// instead.
        /// </summary>
        private double CcxdValue => Math.Max(Minimum, Math.Min(Maximum, Value));

        public double Value
        {
            get => _value;
            set
            {
                // Stores any value without clamping; the repaint comes later through Invalidate.
                if (value != _value)
                {
                    _value = value;
                    if (ValueChanged != null)
                    {
                        ValueChanged(this, EventArgs.Empty);
                    }

                    Invalidate();
                }
            }
        }
        private int ComputeDialRadius(int pad)
        {
            // Leaves room for padding and, when shown, the lamp band on every side: a 100x80
            // control with padding 3 and lights shown gives (80 - 2*(3+12)) / 2 = 25.
            int min = Math.Min(Width, Height) - 2 * (pad + LightHeight);
            return min / 2;
        }

        private int ComputePad()
        {
            // The largest single side of Padding serves as a uniform margin.
            return
                Math.Max(Padding.Bottom,
                    Math.Max(Padding.Left, Math.Max(Padding.Right, Padding.Top)));
        }

        private void DrawCenteredCircle(Graphics g, Brush color, int r)
        {
            int d = r * 2;
            g.FillEllipse(color, Width / 2 - r, Height / 2 - r, d, d);
        }

        private void DrawDial(Graphics g, int r)
        {
            // The inner ring is 70% of the outer radius, rounded; the dot is drawn last so it sits
            // on top.
            int innerR = (int)Math.Round(r * 0.7);
            DrawCenteredCircle(g, OuterRingBrush, r);
            DrawCenteredCircle(g, InnerRingBrush, innerR);
            DrawKnob(g);
        }
        private void DrawKnob(Graphics graph)
        {
            if (!ShowPoint)
            {
                return;
            }

            double dialCenterX = Width / 2.0;
            double dialCenterY = Height / 2.0;
            double radians = LocalValue * Math.PI * 2 / TickTotal;
            double mouseX = dialCenterX - 12 * Math.Sin(radians);
            double mouseY = dialCenterY + 12 * Math.Cos(radians);
            graph.FillEllipse(
                KnobBrush,
                (float)mouseX - KnobPointSize / 2,
                (float)mouseY - KnobPointSize / 2,
                KnobPointSize,
                KnobPointSize);
        }

        private void DrawLabel(Graphics g, int dialRadius, int pad)
        {
            SizeF size = g.MeasureString(LABEL, DialFont);
            float left = (Width - size.Width) / 2f;
            // Places the caption 2 pixels below the dial, but Math.Min lifts it when that would
            // push it past the bottom padding.
            float top = Math.Min(Height / 2 + dialRadius + 2, Height - size.Height - pad);

            g.DrawString(LABEL, DialFont, FontBrush, left, top);
        }

        private void DrawLight(Graphics g, double radians, double r, bool lit)
        {
            Brush brush = lit ? LightBrushLit : LightBrushUnlit;
            const int size = 2 * LightRadius;

            // LightHeight / 2 is integer division, so with lights shown each lamp is centered 6
            // pixels outside the dial edge.
            double actualRadius = r + LightHeight / 2;
            // Cosine gives x and sine gives y with y growing downward, so angles increase
            // clockwise on screen; subtracting LightRadius turns the lamp center into its top-left
            // corner.
            int x = (int)Math.Round(Width / 2 + Math.Cos(radians) * actualRadius - LightRadius);
            int y = (int)Math.Round(Height / 2 + Math.Sin(radians) * actualRadius - LightRadius);

            g.FillEllipse(brush, x, y, size, size);
        }

        private void DrawLights(Graphics g, int r, int pad)
        {
            if (!ShowLights)
            {
                return;
            }

            // Both ends are normalized, then stop moves forward a turn until it follows start:
            // 3π/4..π/4 becomes 3π/4..9π/4. That arc of 3π/2 starts lower left, passes the top and
            // ends lower right, leaving the gap at the bottom.
            double stop = StandardizeRadians(LightsStopRadians);
            double start = StandardizeRadians(LightsStartRadians);

            while (stop < start) stop += TwoPi;

            double length = stop - start;
            // Fifteen lamps span 14 gaps, so the first and last sit exactly on the arc ends.
            double increment = length / (LightsNumber - 1);

            double value = CcxdValue;
            // A zero-width range gives 0/0 = NaN here, every comparison below fails, and no lamp
            // lights.
            double percent = (value - Minimum) / (Maximum - Minimum);

            for (int i = 0; i < LightsNumber; i++)
            {
                double angle = start + i * increment;
                double startAngleCompare = (double)i / (LightsNumber - 1);
                double endAngleCompare = (double)(i + 1) / (LightsNumber - 1);

                // Each lamp owns the slice [i/14, (i+1)/14), so at most one lamp is lit and acts
                // as a pointer: percent 0.5 lights lamp 7, percent 1 lights lamp 14.
                bool lit = !LightsOff && startAngleCompare <= percent && percent < endAngleCompare;

                DrawLight(g, angle, r, lit);
            }
        }

        private Brush InnerRingBrush { get; set; }

        private int LightHeight
        {
            get
            {
                // Returning 0 when lights are hidden lets the dial grow into the space the lamps
                // would use.
                if (!ShowLights)
                {
                    return 0;
                }

                return LIGHT_HEIGHT;
            }
        }

        private double LocalValue
        {
            get => _localValue;
            set
            {
                if (_localValue == value)
                {
                    return;
                }

                _localValue = value;
                Invalidate();
                Update();
            }
        }

        public bool LightsOff
        {
            get => _lightsOff;
            set
            {
                if (value != _lightsOff)
                {
                    _lightsOff = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Neither bound is checked against the other or against Value, and both default to 0.
        /// </summary>
        public double Maximum { get; set; }
        public double Minimum { get; set; }

        private Brush OuterRingBrush { get; set; }
        public bool ShowLights { get; set; }
        private void PositionKnob(System.Drawing.Point pos)
        {
            double dialCenterX = Width / 2.0;
            double dialCenterY = Height / 2.0;
            double radians = Math.Atan2(pos.X - dialCenterX, dialCenterY - pos.Y) + Math.PI;

            // Ticks run 0 to 60 per turn, starting at the bottom and increasing clockwise;
            // DrawKnob reverses this same mapping.
            LocalValue = radians * TickTotal / TwoPi;

            Invalidate();
        }

        private void RebuildLinearGradients(int width, int height)
        {
            var rect = new Rectangle(0, 0, width, height);

            InnerRingBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                rect,
                InnerRingColor,
                InnerRingColorLight,
                System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);

            OuterRingBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                rect,
                OuterRingColorLight,
                OuterRingColor,
                System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
        }

        private bool ShowPoint { get; set; }

        /// <summary>
        /// With the default of 0, drags inside the range leave Value unchanged.
        /// </summary>
        public double StepValue { get; set; }

        private static double StandardizeRadians(double value)
        {
            // Maps an angle into (0, 2π] by adding a turn and removing turns while above 2π: 0
            // becomes 2π, and π/4 stays π/4.
            double sv = value + TwoPi;
            while (sv > TwoPi) sv -= TwoPi;
            return sv;
        }

        public event EventHandler ValueChanged;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Enabled)
            {
                return;
            }

            // The dot shows only between mouse down and mouse up, and OnMouseMove acts only while
            // it shows.
            ShowPoint = true;
            System.Drawing.Point currentPoint = new System.Drawing.Point(e.X, e.Y);
            PositionKnob(currentPoint);
            _prePoint = currentPoint;

            _isDiff = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!Enabled)
            {
                return;
            }

            ShowPoint = false;
            PositionKnob(new System.Drawing.Point(e.X, e.Y));
            _prePoint = System.Drawing.Point.Empty;
            _isDiff = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            double oldLocalValue = LocalValue;

            System.Drawing.Point evtPoint = new System.Drawing.Point(e.X, e.Y);

            if (Enabled && ShowPoint && evtPoint != _prePoint)
            {
                PositionKnob(new System.Drawing.Point(e.X, e.Y));

                _prePoint = evtPoint;

                if (!_isDiff)
                {
                    return;
                }

                var diffValue = LocalValue - oldLocalValue;
                // Jumps of more than half a turn (30 ticks) count as crossing the seam: moving
                // from 58 to 2 turns the raw -56 into +4.
                if (Math.Abs(diffValue) > TickTotal / 2.0)
                {
                    if (diffValue > 0)
                    {
                        diffValue -= TickTotal;
                    }
                    else
                    {
                        diffValue += TickTotal;
                    }
                }

                var newValue = CcxdValue;
                // Tests the value that the accumulated fraction plus this move would give. With
                // clamped Value 0.5, range 0..1, StepValue 0.1, 0.8 accumulated and a move of 0.5
                // ticks: 0.5 + 1.3*0.1 = 0.63, inside the range. Since 1.3 exceeds 1, Value
                // becomes 0.6 and 0.3 stays accumulated.
                var preValue = newValue + (_localValueDiff + diffValue) * StepValue;

                if (preValue > Minimum && preValue < Maximum)
                {
                    _localValueDiff += diffValue;

                    if (Math.Abs(_localValueDiff) > 1.0)
                    {
                        var intValue = (int)_localValueDiff;
                        Value = newValue + intValue * StepValue;
                        _localValueDiff -= intValue;
                    }
                }
                else if (preValue < Minimum)
                {
                    // A step past either bound clears the fraction and snaps Value to that bound.
                    // A preValue exactly equal to a bound matches no branch, so that move changes
                    // nothing.
                    _localValueDiff = 0.0;
                    Value = Minimum;
                }
                else if (preValue > Maximum)
                {
                    _localValueDiff = 0.0;
                    Value = Maximum;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            BackColor = Color.Transparent;
            e.Graphics.FillRectangle(new SolidBrush(BackColor), 0, 0, Width, Height);
            // Pad and radius are recomputed at each paint from the current size and Padding, and
            // the lamps and caption use the same radius so they line up with the rings.
            int pad = ComputePad();

            int dialRadius = ComputeDialRadius(pad);

            DrawDial(e.Graphics, dialRadius);
            DrawLights(e.Graphics, dialRadius, pad);
            DrawLabel(e.Graphics, dialRadius, pad);
        }
    }
}
