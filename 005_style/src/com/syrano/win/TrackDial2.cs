/*
 * A round dial control that turns mouse drags into a clamped numeric value. Pressing the mouse
 * starts a drag and converts the cursor's angle around the centre into a local position between 0
 * and the tick total. Each move compares the new position with the previous one and accumulates
 * the difference, and for each whole tick gathered, Value moves by one StepValue. Value clamps to
 * Minimum and Maximum and raises ValueChanged only when it actually changes. The knob dot is
 * painted only while a drag is in progress, so releasing the button hides it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace com.syrano.win {
    public class TrackDial2 : System.Windows.Forms.UserControl {
        /// <summary>
        /// Event data sent with ValueChanged; the constructor stores only the previous value.
        /// </summary>
        public class ValueChangedEventArgs : System.EventArgs {
            private double _oldVal;

            public double OldValue {
                get {return _oldVal;}
                set {_oldVal = value;}
            }
            public ValueChangedEventArgs(double oldValue, double newVal) {
                OldValue = oldValue;
            }
        }
        public static RectangleF KNOB_RECTANGLE = new RectangleF(new Point(20, 20), new Size(42, 42));
        public static float KNOB_POINT_SIZE = 8f;
        private System.EventHandler valueChangedHandler;
        /// <summary>
        /// The accessors lock on the instance, so subscribers can be added or removed from several
        /// threads without losing an update to the handler list.
        /// </summary>
        public event System.EventHandler ValueChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                valueChangedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                valueChangedHandler -= value;
            }
        }
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Last mouse position seen during a drag, used to skip move events that report no motion;
        /// it is reset to Point.Empty on release.
        /// </summary>
        private Point _prePoint = Point.Empty;

        private double _maxValue = 12.0;
        private double _minValue = -60.5;
        private double _stepValue = 0.5;
        /// <summary>
        /// Number of ticks in one full turn; a drag position runs from 0 to this value, so 30 gives
        /// twelve degrees per tick.
        /// </summary>
        private double _tickTotal = 30;

        private bool _isDiff = false;
        /// <summary>
        /// Fractional ticks gathered from drag movement that have not yet been turned into
        /// StepValue changes of Value.
        /// </summary>
        private double _localValueDiff = 0;

        private bool _isDragging = false;
        private double _currentValue = 0;
        /// <summary>
        /// Dial angle in ticks where the cursor last was, as opposed to _currentValue, which is the
        /// value exposed to callers.
        /// </summary>
        private double _localValue = 0;



        public TrackDial2() {
            // This style must be set before a transparent BackColor is assigned, since Windows
            // Forms rejects a transparent back colour without it.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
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
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TrackDial2));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "TrackDial2";
            this.Size = new System.Drawing.Size(82, 82);
        }
        #endregion
        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            // Double buffering with all painting in WM_PAINT avoids flicker from the repaint
            // forced on every drag step.
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            base.OnPaint (e);
            int x = this.Width / 2;
            int y = this.Height / 2;

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            this.BackColor = Color.Transparent;
            e.Graphics.FillRectangle(new SolidBrush(this.BackColor), 0, 0, this.Width, this.Height);

            DrawKnob(e.Graphics);
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
            base.OnMouseDown (e);
            // The press sets the position at once from the press point, so the first move measures
            // its difference from there.
            if (this.Enabled) {
                _isDragging = true;
                Point p = new Point(e.X, e.Y);
                PositionKnob(p);
                _prePoint = p;
                _isDiff = true;
            }
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
            base.OnMouseUp (e);
            if (this.Enabled) {
                _isDragging = false;
                // Clearing _isDragging before repositioning makes this repaint draw without the
                // knob.
                PositionKnob(new Point(e.X, e.Y));
                _prePoint = Point.Empty;
                _isDiff = false;
            }
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
            base.OnMouseMove (e);
            // This is read before PositionKnob overwrites it, so diff is the movement of this one
            // event.
            double oldVal = LocalValue;
            Point currPoint = new Point(e.X, e.Y);
            if (this.Enabled && _isDragging && currPoint != _prePoint) {

                PositionKnob(new Point(e.X, e.Y));

                _prePoint = currPoint;

                if (!_isDiff) return;
                double diff = LocalValue - oldVal;
                // A jump of more than half a turn means the drag crossed the seam below the
                // centre, where positions wrap from the tick total to 0; for example, old 29 and
                // new 1 give -28, which is corrected to +2.
                if ( Math.Abs(diff) > (_tickTotal/2) ) {
                    if (diff > 0) 
                        diff -= _tickTotal;
                    else 
                        diff += _tickTotal;
                }
                double targetVal = Value + diff;
                // Movement is accumulated only while Value plus the raw tick difference lies
                // strictly inside the limits.
                if (targetVal > Minimum && targetVal < Maximum) {
                    _localValueDiff += diff;
                }
                // Only whole ticks change Value: with 1.7 gathered, flow is 1, Value grows by 0.5
                // with the default step, and 0.7 carries over. Truncation toward zero keeps the
                // sign for backward turns.
                if (Math.Abs(_localValueDiff) > 1) {
                    int flow = (int)_localValueDiff;
                    Value += (flow * StepValue);
                    _localValueDiff -= flow;
                }
            }
        }

        private bool ShowPoint {
            get { return _isDragging; }
        }

        /// <summary>
        /// Maps the local position back to an angle and places the dot 12 pixels from the centre.
        /// Position 0 lies straight below the centre, a quarter turn lies to the left and half a
        /// turn straight above, which matches PositionKnob.
        /// </summary>
        private void DrawKnob(Graphics graph) {
            if (!ShowPoint)  return;

            double factor = 12;
            double x = this.Width / 2.0;
            double y = this.Height / 2.0;
            double theta = LocalValue * Math.PI * 2 / _tickTotal;
            double knobX = x - factor * Math.Sin(theta);
            double knobY = y + factor * Math.Cos(theta);
            graph.FillEllipse(new SolidBrush(this.ForeColor), (float)knobX - KNOB_POINT_SIZE/2, (float)knobY - KNOB_POINT_SIZE/2, KNOB_POINT_SIZE, KNOB_POINT_SIZE);
        }
        private void PositionKnob(Point pos) {
            double x = this.Width / 2.0;
            double y = this.Height / 2.0;
            // Atan2 of the horizontal offset and the upward offset gives 0 above the centre and up
            // to ±π below it. Adding π shifts the range to 0..2π with 0 below the centre, which is
            // then scaled to 0.._tickTotal.
            double theta = Math.Atan2((pos.X-x), (y-pos.Y)) + Math.PI;
            LocalValue = theta * _tickTotal / (2 * Math.PI);
            this.Invalidate();
            // Update repaints at once instead of waiting for the message queue.
            this.Update();
        }

        public double Maximum {
            get {return _maxValue;}
            set {_maxValue = value;}
        }

        public double Minimum {
            get {return _minValue;}
            set {_minValue = value;}
        }

        public double StepValue {
            get {return _stepValue;}
            set {_stepValue = value;}
        }

        public double Value {
            get {return _currentValue;}
            set {
                double oldVal = _currentValue;
                if (value < Minimum)
                    value = Minimum;
                if (value > Maximum)
                    value = Maximum;
                // Clamping happens first, so setting a value past a limit that has already been
                // reached raises no event.
                if (oldVal == value) return;
                _currentValue = value;
                if (valueChangedHandler != null)
                    valueChangedHandler(this, new ValueChangedEventArgs(oldVal, _currentValue));
                this.Invalidate();
                this.Update();
            }
        }
        private double LocalValue {
            get {return _localValue; }
            set {
                // Skips the repaint when the position has not changed.
                if (_localValue == value) return;
                _localValue = value;
                this.Invalidate();
                this.Update();
            }
        }
    }
}
