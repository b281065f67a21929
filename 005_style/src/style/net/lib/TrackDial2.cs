/*
 * Implements a rotary dial driven by dragging. Pressing the mouse shows a small dot and turns the
 * pointer's angle around the center into a position of 0 to 30 ticks. Each drag step converts the
 * change in ticks into whole StepValue increments of Value. The tick position is kept apart from
 * Value, so no fixed angle belongs to a given Value. Fractional tick changes collect in
 * _localValueDiff until a whole tick is reached. Value is clamped to Minimum..Maximum and raises
 * ValueChanged with the old and new values.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace style.net.lib
{
    public class TrackDial2 : UserControl
    {
        // Members
        private const float KnobPointSize = 8.0f;
        /// <summary>
        /// Ticks in one full turn; LocalValue runs from 0 to 30 around the dial.
        /// </summary>
        private const double TickTotal = 30;

        private double _currentValue;
        private bool _isDiff;
        private double _localValue;
        private double _localValueDiff;
        private double _maxValue = 12;
        private double _minValue = -60.5;
        /// <summary>
        /// Last pointer position seen, used to skip mouse moves that don't change position.
        /// </summary>
        private System.Drawing.Point _prePoint = System.Drawing.Point.Empty;
        private double _stepValue = 0.5;

        public TrackDial2()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
        }

        private bool ShowPoint { get; set; }

        public double Maximum
        {
            get => _maxValue;
            set => _maxValue = value;
        }

        public double Minimum
        {
            get => _minValue;
            set => _minValue = value;
        }

        public double StepValue
        {
            get => _stepValue;
            set => _stepValue = value;
        }

        public double Value
        {
            get => _currentValue;
            set
            {
                double oldValue = _currentValue;

                // Clamping happens before the equality test, so an out-of-range value does nothing
                // when Value already sits at that bound.
                if (value < Minimum)
                {
                    value = Minimum;
                }

                if (value > Maximum)
                {
                    value = Maximum;
                }

                if (oldValue == value)
                {
                    return;
                }

                _currentValue = value;

                // The arguments are a ValueChangedEventArgs, but the event is a plain
                // EventHandler, so handlers must cast to read OldValue and NewVal.
                ValueChanged?.Invoke(this, new ValueChangedEventArgs(oldValue, _currentValue));
                // Invalidate followed by Update repaints at once instead of waiting for the
                // message queue.
                Invalidate();
                Update();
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

        private void InitializeComponent()
        {
            var resources = new ResourceManager(typeof(TrackDial2));
            BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "TrackDial2";
            Size = new Size(82, 82);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            BackColor = Color.Transparent;
            e.Graphics.FillRectangle(new SolidBrush(BackColor), 0, 0, Width, Height);
            DrawKnob(e.Graphics);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Enabled)
            {
                return;
            }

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
                // oldLocalValue was read before this call moved LocalValue, so the difference
                // below is this move's tick change.
                PositionKnob(new System.Drawing.Point(e.X, e.Y));

                _prePoint = evtPoint;

                if (!_isDiff)
                {
                    return;
                }

                var diffValue = LocalValue - oldLocalValue;
                // A jump of more than half a turn is read as crossing the 0/30 seam: moving from
                // 29 to 1 gives -28, corrected to +2.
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

                var preValue = Value + diffValue;

                // The change is kept only while Value plus the raw tick change stays strictly
                // inside the range; otherwise it is dropped.
                if (preValue > Minimum && preValue < Maximum)
                {
                    _localValueDiff += diffValue;
                }

                // Only whole ticks are applied, truncated toward zero, and the fraction is kept.
                // With StepValue 0.5 and 2.4 accumulated, Value rises by 1.0 and 0.4 remains;
                // exactly 1.0 does not yet trigger a step.
                if (Math.Abs(_localValueDiff) > 1.0)
                {
                    var intValue = (int)_localValueDiff;

                    Value += intValue * StepValue;
                    _localValueDiff -= intValue;
                }
            }
        }

        private void DrawKnob(Graphics graph)
        {
            if (!ShowPoint)
            {
                return;
            }

            double dialCenterX = Width / 2.0;
            double dialCenterY = Height / 2.0;
            // Converts ticks back to radians; the dot is drawn 12 pixels from the center, with
            // LocalValue 0 straight below it and 7.5 to its left.
            double radians = LocalValue * Math.PI * 2 / TickTotal;
            double mouseX = dialCenterX - 12 * Math.Sin(radians);
            double mouseY = dialCenterY + 12 * Math.Cos(radians);

            graph.FillEllipse(
                new SolidBrush(ForeColor),
                (float)mouseX - KnobPointSize / 2,
                (float)mouseY - KnobPointSize / 2,
                KnobPointSize,
                KnobPointSize);
        }

        private void PositionKnob(System.Drawing.Point pos)
        {
            double dialCenterX = Width / 2.0;
            double dialCenterY = Height / 2.0;
            // Atan2 of (dx, cy - y) measures the angle clockwise from straight up, and adding π
            // starts the count at the bottom. Bottom gives 30 (near 0 just left of it), left 7.5,
            // top 15 and right 22.5, matching DrawKnob.
            double radians = Math.Atan2(pos.X - dialCenterX, dialCenterY - pos.Y) + Math.PI;
            LocalValue = (radians * TickTotal / (Math.PI * 2.0));

            Invalidate();
            Update();
        }

        public class ValueChangedEventArgs : EventArgs
        {
            public ValueChangedEventArgs(double oldValue, double newVal)
            {
                OldValue = oldValue;
                NewVal = newVal;
            }

            public double OldValue { get; set; }
            public double NewVal { get; set; }
        }

        public event EventHandler ValueChanged;
    }
}
