/*
 * Draws a vertical level meter: a bar in BarColor, optionally banded red, orange and yellow from
 * the top, with a gray block over the top part in proportion to how far Level sits below
 * LevelMaximum. Level, LevelMinimum and LevelMaximum keep the level inside the range and repaint
 * at once. The gate threshold and ambient noise values take effect only at the next paint, where
 * they can appear as thin marker lines. Resizing repaints, so all geometry is recomputed from the
 * current Width and Height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
namespace style.net.lib
{
    public class CustomLevelMeter : UserControl
    {
        private readonly Container _components;
        /// <summary>
        /// Not initialized, so the default range runs from -60 (the minimum field below) up to 0.
        /// </summary>
        private double _levelMaximum;

        private readonly SolidBrush _grayBrush = new SolidBrush(Color.FromArgb(75, 75, 75));
        private readonly SolidBrush _orangeBrush = new SolidBrush(Color.FromArgb(255, 128, 0));
        private readonly SolidBrush _redBrush = new SolidBrush(Color.Red);
        private readonly SolidBrush _yellowBrush = new SolidBrush(Color.FromArgb(255, 247, 128));

        public CustomLevelMeter()
        {
            DoubleBuffered = true;
            // With Opaque set the base class paints no background; OnPaint fills the bar area and
            // draws the border itself.
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            InitializeComponent();
            BorderThickness = 2;
            BarColor = Color.FromArgb(0x21, 0xF3, 0x21);
            BorderColor = Color.Black;
        }

        [Category("Level Meter")]
        [Description("The color of the bar")]
        public Color BarColor { get; set; }

        [Category("Level Meter")]
        [Description("The color of the border surrounding the meter")]
        public Color BorderColor { get; set; }

        [Category("Level Meter")]
        [Description("The level meter will be split into green, yellow, orange, and red thresholds")]
        public bool ColoredBar { get; set; }

        [Category("Level Meter")]
        public bool UseDrawnLineOnBar { get; set; }

        [Category("Level Meter")]
        [Description("Current Level")]
        public double Level
        {
            get => _level;
            set
            {
                // Setting the current value again raises no event and causes no repaint.
                if (_level == value)
                {
                    return;
                }

                // Min then Max clamps into [LevelMinimum, LevelMaximum]; if the minimum exceeds
                // the maximum, the minimum wins because it is applied last.
                _level = Math.Min(LevelMaximum, value);
                _level = Math.Max(LevelMinimum, _level);
                // Listeners run before Refresh, which repaints synchronously, so a handler sees
                // the new Level while the old picture is still on screen.
                LevelChanged?.Invoke(this, new EventArgs());
                Refresh();
            }
        }

        [Category("Level Meter")]
        [Description("Minimum Value")]
        public double LevelMinimum
        {
            get => _levelMinimum;
            set
            {
                _levelMinimum = value;
                // Raising the minimum above the current level pulls Level up through its setter,
                // which also fires LevelChanged; lowering it leaves Level alone.
                if (Level < LevelMinimum)
                {
                    Level = LevelMinimum;
                }

                Refresh();
            }
        }

        [Category("Level Meter")]
        [Description("Maximum Value")]
        public double LevelMaximum
        {
            get => _levelMaximum;
            set
            {
                _levelMaximum = value;
                // Lowering the maximum below the current level pulls Level down through its
                // setter, which fires LevelChanged.
                if (Level > LevelMaximum)
                {
                    Level = LevelMaximum;
                }

                Refresh();
            }
        }

        /// <summary>
        /// This setter and the ambient noise setter below do not repaint; their marker lines move
        /// only at the next paint.
        /// </summary>
        [Description("Gate Threshold Level")]
        public double GateThresholdLevel
        {
            get => _gateThresholdLevel;
            set => _gateThresholdLevel = value;
        }

        [Description("Ambient Noise Level")]
        public double AmbientNoiseLevel
        {
            get => _ambientNoiseLevel;
            set => _ambientNoiseLevel = value;
        }

        private double _ambientNoiseLevel = -60;
        private double _gateThresholdLevel = -60;
        private double _level = -60;
        private double _levelMinimum = -60;

        [Category("Level Meter")]
        [Description("Thickness of the border, in pixels")]
        public int BorderThickness { get; set; }

        public event EventHandler LevelChanged;

        protected override void Dispose(bool disposing)
        {
            if (disposing && _components != null)
            {
                _components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            Name = "CustomLevelMeter";
            Size = new Size(12, 190);

            Resize += OnResize;

            ResumeLayout(false);
        }

        protected override void OnPaint(PaintEventArgs evt)
        {
            // barPercent is the covered fraction of the bar. With range -60..0 and Level -15:
            // (-15+60)/60 = 0.75, so 0.25 is covered; at Height 190 and border 2 the inner height
            // is 186 and the gray block is (int)(186*0.25) = 46 pixels tall.
            double barPercent = Math.Min(1,
                1 - (Level - LevelMinimum) / (LevelMaximum - LevelMinimum));
            double borderedHeight = Height - BorderThickness * 2;

            double gatePercent = Math.Min(1,
                1 - (GateThresholdLevel - LevelMinimum) / (LevelMaximum - LevelMinimum));
            double noisePercent = Math.Min(1,
                1 - (AmbientNoiseLevel - LevelMinimum) / (LevelMaximum - LevelMinimum));

            // When LevelMaximum equals LevelMinimum and a marker equals the minimum, the division
            // is 0/0, giving NaN, and painting stops before anything is drawn.
            if (double.IsNaN(gatePercent) || double.IsNaN(noisePercent))
            {
                return;
            }

            int borderedWidth = Width;
            var borderedArea = new Rectangle(0, 0, borderedWidth - 1, Height - 1);
            var totalBarArea = new RectangleF(
                BorderThickness,
                BorderThickness,
                borderedWidth - BorderThickness * 2,
                Height - BorderThickness * 2);
            // Despite its name this top band is filled red. The bands stack from the top at 4%,
            // 11% and 34% of the inner height, each truncated: at 186 pixels they are 7, 20 and 63
            // high, leaving 96 pixels of BarColor.
            var approximateGreenArea = new RectangleF(
                BorderThickness,
                BorderThickness,
                borderedWidth - BorderThickness * 2,
                (int)(borderedHeight * 0.04));
            var approximateOrangeArea = new RectangleF(
                BorderThickness,
                BorderThickness + approximateGreenArea.Height,
                borderedWidth - BorderThickness * 2,
                (int)(borderedHeight * 0.11));
            var approximateYellowArea = new RectangleF(
                BorderThickness,
                BorderThickness + approximateGreenArea.Height + approximateOrangeArea.Height,
                borderedWidth - BorderThickness * 2,
                (int)(borderedHeight * 0.34));
            var barArea = new RectangleF(
                BorderThickness,
                BorderThickness,
                borderedWidth - BorderThickness * 2,
                (int)(borderedHeight * barPercent));

            // Order matters: base fill, bands, gray cover, border, then the marker lines last so
            // they stay visible over the cover.
            evt.Graphics.FillRectangle(new SolidBrush(BarColor), totalBarArea);

            if (ColoredBar)
            {
                evt.Graphics.FillRectangle(_yellowBrush, approximateYellowArea);
                evt.Graphics.FillRectangle(_orangeBrush, approximateOrangeArea);
                evt.Graphics.FillRectangle(_redBrush, approximateGreenArea);
            }

            evt.Graphics.FillRectangle(_grayBrush, barArea);

            evt.Graphics.DrawRectangle(
                new Pen(BorderColor, BorderThickness),
                borderedArea);

            if (UseDrawnLineOnBar)
            {
                // Each marker is a one-pixel-high rectangle placed with the same offset formula as
                // the gray cover: violet for ambient noise, light blue for the gate threshold.
                evt.Graphics.DrawRectangle(
                    new Pen(Color.Violet),
                    BorderThickness,
                    BorderThickness + (int)(borderedHeight * noisePercent),
                    borderedWidth - BorderThickness * 2 - 1,
                    1);
                evt.Graphics.DrawRectangle(
                    new Pen(Color.LightBlue),
                    BorderThickness,
                    BorderThickness + (int)(borderedHeight * gatePercent),
                    borderedWidth - BorderThickness * 2 - 1,
                    1);
            }
        }

        private void OnResize(object sender, EventArgs e) => Refresh();
    }
}
