/*
 * Builds one demo form with meters, dials, buttons and plotters from the control library, places
 * each at a fixed position, and gives the plotters fixed sample curves. A 50 ms timer then calls
 * Feed, which moves the meter levels and dials along sines and recomputes the dynamics curve on
 * each tick. The form also implements IDimensionButtonIO and hands itself to the DimensionButton,
 * and its handlers for that interface write to the status label.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using style.net.lib;

namespace StyleExample
{
    /// <summary>
    /// Puts the style.net.lib controls on one form and feeds them moving values from a timer.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new ExampleForm());
        }
    }

    /// <summary>
    /// The form is passed to dimension.Initialize as its IDimensionButtonIO, so the three interface
    /// methods at the end receive that button's reports.
    /// </summary>
    internal class ExampleForm : Form, IDimensionButtonIO
    {
        private readonly PM8500LevelMeter pm8500 = new PM8500LevelMeter { PeakHold = true };
        private readonly PSLevelMeter ps = new PSLevelMeter();
        private readonly CompositeLevelMeter composite = new CompositeLevelMeter { PeakHold = true };
        private readonly CustomLevelMeter custom = new CustomLevelMeter { ColoredBar = true, UseDrawnLineOnBar = true, GateThresholdLevel = -40 };
        private readonly ReductionMeter reduction = new ReductionMeter();
        private readonly com.syrano.win.TrackDial jog = new com.syrano.win.TrackDial { DialStyle = com.syrano.win.DialStyle.Track, ShowKnob = true, Maximum = 100 };
        private readonly TrackDial3 volume = new TrackDial3 { Size = new Size(82, 82), Minimum = -60, Maximum = 0, StepValue = 1, ShowLights = true };
        private readonly DimensionButton dimension = new DimensionButton();
        private readonly Label status = new Label { AutoSize = true };
        private readonly VELRINIXParametricEQPlotter velrinix = new VELRINIXParametricEQPlotter();
        private readonly DynamicsPlotter dynamics = new DynamicsPlotter();
        /// <summary>
        /// A WinForms Timer ticks on the UI thread, so Feed can set control values directly; 50 ms
        /// gives about 20 updates a second.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 50 };
        /// <summary>
        /// Phase in radians, advanced by 0.05 on each tick, which is about one radian per second at
        /// 20 ticks.
        /// </summary>
        private double t;

        public ExampleForm()
        {
            Text = "style.net.lib example";
            StartPosition = FormStartPosition.Manual;
            Location = Point.Empty;
            ClientSize = new Size(1000, 570);

            Place(pm8500, 10, 10);
            Place(ps, 30, 10);
            Place(composite, 50, 10);
            Place(custom, 70, 10);
            Place(reduction, 86, 10);
            Place(jog, 100, 10);
            Place(new style.net.lib.TrackDial2 { ForeColor = Color.Red }, 180, 10);
            Place(new com.syrano.win.TrackDial2(), 270, 10);
            Place(volume, 360, 10);

            var array = new ArrayButton { RowsCount = 2, ColumnsCount = 4, CellMarginX = 2, CellMarginY = 2 };
            array.ButtonStateChanged += (s, e) => status.Text = "ArrayButton " + e.ButtonRow + "," + e.ButtonColumn + " = " + e.ButtonStatus;
            array[0, 1] = true;
            Place(array, 100, 100);

            dimension.BackgroundImage = Frames();
            Place(dimension, 100, 150);
            dimension.Initialize(this, 3, 1);
            dimension.AttachFlagToButton(0, "mute");
            dimension.AttachFlagToButton(1, "solo");
            // Solo starts set; OnChangeButtonState below keeps each flag in step with later state
            // reports.
            dimension.SetFlagValue("solo", true);

            Place(new ToggleButton { Size = new Size(15, 30), Checked = true }, 510, 10);
            var dip = new DIPSwitch { OnLabel = "ON", OffLabel = "OFF", State = DIPSwitch.ToggleState.On };
            Place(dip, 480, 10);
            Place(new OrientedLabel { Size = new Size(15, 0), Text = "VOLUME" }, 450, 10);

            var stretch = new StretchImage { Size = new Size(120, 40) };
            stretch.Initialize(StretchImage.BackDrawMode.BackGround_Fill, Brushes.LightSteelBlue);
            stretch.InsertItemString(6, 4, "StretchImage");
            stretch.InsertItemFillBox(90, 20, 20, 12, Brushes.OrangeRed).SetBackDrawMode(true);
            Place(stretch, 280, 110);
            Place(status, 10, 210);

            // 101 sample x values from 0 to 100, shared by the fixed curves below; they are index
            // positions, not the 20 to 20000 axis range the plotters get.
            var xs = Enumerable.Range(0, 101).Select(i => (double)i).ToArray();
            var cross = Plotter(new CrossoverPlotter(), 10, 240);
            // Example: the low curve is (40 - x) * 0.4 clamped to -12..0, so x = 10 gives 12,
            // shown as 0, and x = 80 gives -16, shown as -12; the high curve mirrors it around 60.
            cross.XLData = xs; cross.YLData = xs.Select(x => Math.Max(-12, Math.Min(0, (40 - x) * 0.4))).ToArray();
            cross.XHData = xs; cross.YHData = xs.Select(x => Math.Max(-12, Math.Min(0, (x - 60) * 0.4))).ToArray();

            var peq = Plotter(new ParametricEQPlotter(), 255, 240);
            // A bump on a -6 floor: about -6 at the edges, rising to -2 at x = 50, with its width
            // set by the 10.
            peq.XData = xs; peq.YData = xs.Select(x => -6 + 4 * Math.Exp(-Math.Pow((x - 50) / 10, 2))).ToArray();
            peq.SetBandsData(new[] { new ParametricEQPlotter.ParamEQData { freq = 632, gain = -2 } });

            var array1 = Plotter(new ArrayEQPlotter(), 500, 240);
            array1.XLData = xs; array1.YLData = xs.Select(x => -6 + 3 * Math.Sin(x / 8)).ToArray();
            array1.XHData = xs; array1.YHData = xs.Select(x => -8 + 2 * Math.Cos(x / 8)).ToArray();

            Plotter(velrinix, 745, 240);
            // Here the bump goes down instead: -3 far from x = 60 and -9 at it.
            velrinix.XData = xs; velrinix.YData = xs.Select(x => -3 - 6 * Math.Exp(-Math.Pow((x - 60) / 6, 2))).ToArray();
            velrinix.SetFilterFrequency(0, 1260);
            velrinix.SetFilterGain(0, -9);
            velrinix.UpdateFilterData();

            Plotter(dynamics, 10, 400);
            dynamics.XRangeStart = -12; dynamics.XRangeEnd = 0; dynamics.XLogBase = 0; dynamics.XGrid = 3; dynamics.RefLineLoad = true;

            var load = Plotter(new LoadTestPlotter(), 255, 400);
            load.XData = xs; load.YData = xs.Select(x => -14 + x / 6).ToArray();
            load.GenerateSweepSegments(1);
            load.setVisibilityFlag(1, true);

            var ducker = Plotter(new DuckerPlotter(), 500, 400);
            ducker.XRangeStart = ducker.YRangeStart = -80; ducker.XRangeEnd = ducker.YRangeEnd = 0;
            ducker.XLogBase = 0; ducker.XGrid = ducker.YGrid = 20; ducker.VisibleRef = true; ducker.ColorDrawRef = Color.RosyBrown;
            ducker.XData1 = new double[] { -80, -20, -20 }; ducker.YData1 = new double[] { -80, -20, -30 };
            ducker.XData2 = new double[] { -20, 0 }; ducker.YData2 = new double[] { -30, -10 };
            ducker.XDataRef = new double[] { -20, 0 }; ducker.YDataRef = new double[] { -20, 0 };

            timer.Tick += (s, e) => Feed();
            timer.Start();
        }

        private void Place(Control c, int x, int y)
        {
            c.Location = new Point(x, y);
            Controls.Add(c);
        }

        /// <summary>
        /// Shared plotter setup: 240 by 150 pixels, x from 20 to 20000 with XLogBase 10, and y from
        /// -12 to 0 in steps of 3; callers change single fields after it returns, and the generic
        /// type returns the concrete plotter so its own members stay usable.
        /// </summary>
        private T Plotter<T>(T p, int x, int y) where T : DataPlotter
        {
            p.Size = new Size(240, 150);
            p.BorderLeft = 35; p.BorderRight = 10; p.BorderTop = 10; p.BorderBottom = 30;
            p.XRangeStart = 20; p.XRangeEnd = 20000; p.XLogBase = 10; p.XGrid = 200;
            p.YRangeStart = -12; p.YRangeEnd = 0; p.YGrid = 3;
            p.ColorBg = Color.Gainsboro; p.ColorGrid = Color.Silver; p.ColorAxis = Color.DimGray;
            p.ColorDraw = Color.DarkSlateBlue; p.PenWidth = 2; p.PlotNumber = 100; p.DisplayUnit = true;
            Place(p, x, y);
            return p;
        }

        /// <summary>
        /// The three state frames DimensionButton reads from its BackgroundImage: off, on, pressed.
        /// </summary>
        private static Bitmap Frames()
        {
            // 90 by 20 pixels, holding three 30-pixel-wide frames side by side at x 0, 30 and 60.
            var b = new Bitmap(90, 20);
            using (var g = Graphics.FromImage(b))
            {
                g.FillRectangle(Brushes.DimGray, 0, 0, 30, 20);
                g.FillRectangle(Brushes.LimeGreen, 30, 0, 30, 20);
                g.FillRectangle(Brushes.Gold, 60, 0, 30, 20);
            }
            return b;
        }

        /// <summary>
        /// One step of the moving values: the meters follow a sine, the dials turn slowly and the
        /// dynamics curve bends with the level.
        /// </summary>
        private void Feed()
        {
            t += 0.05;
            // Level swings between -58 and -2 around -30; for example, at t = π/2 it is -2.
            double level = -30 + 28 * Math.Sin(t);
            pm8500.Level = level;
            ps.Level = level;
            composite.Level = level - 6;
            custom.Level = level;
            // Example: level -2 gives min(0, 9) = 0, level -30 gives -5 and level -58 gives -19,
            // so reduction goes below 0 only when level is under -20.
            reduction.Level = Math.Min(0, (level + 20) / 2);
            jog.Value = 50 + 50 * Math.Sin(t / 3);
            // Rounded to whole steps to match StepValue 1, and moving from -60 to 0, inside the
            // dial's range.
            volume.Value = Math.Round(-30 + 30 * Math.Sin(t / 2));

            double threshold = -6 + 3 * Math.Sin(t);
            // 49 inputs from -12 to 0 in quarter steps; below the threshold the output equals the
            // input, and above it the output rises at one quarter of the rate. Example: threshold
            // -6 and x = -2 give -6 + 4/4 = -5.
            var xs = Enumerable.Range(0, 49).Select(i => -12 + i * 0.25).ToArray();
            dynamics.XData = xs;
            dynamics.YData = xs.Select(x => x < threshold ? x : threshold + (x - threshold) / 4).ToArray();
            dynamics.Refresh();
        }

        public void OnClickRightButton(string name) => status.Text = "DimensionButton right click on " + name;

        public void OnChangeButtonState(string name, bool state)
        {
            status.Text = "DimensionButton " + name + " = " + state;
            dimension.SetFlagValue(name, state);
        }

        public void OnChangeButtonLevel(string name, double level) => status.Text = name + " = " + level;
    }
}
