using System;
using System.Drawing;
using System.Linq;
using style.net.lib;
using Xunit;

namespace style.Tests
{
    /// <summary>
    /// Each plotter paints the base grid and then its curves from the data arrays. The plot area
    /// is 180x110 at (40,20); x 0..100 and y -12..0 put grid lines at x = 40, 76, ... 220 and
    /// y = 20, 75, 130, and a value of -3 dB on row 47/48, -9 dB on row 102/103.
    /// </summary>
    public class PlotterTests
    {
        static readonly Color Grid = Color.FromArgb(0, 160, 0);
        static readonly Color Curve = Color.FromArgb(220, 0, 0);
        static readonly Color Ref = Color.FromArgb(0, 0, 220);
        const int GridColumn = 76;

        static T Make<T>() where T : DataPlotter, new()
        {
            var p = new T
            {
                Size = new Size(240, 160),
                BackColor = Color.Gainsboro,
                BorderLeft = 40, BorderRight = 20, BorderTop = 20, BorderBottom = 30,
                XRangeStart = 0, XRangeEnd = 100, XGrid = 20, XLogBase = 0,
                YRangeStart = -12, YRangeEnd = 0, YGrid = 6, YLogBase = 0,
                ColorBg = Color.White, ColorGrid = Grid, ColorAxis = Color.Black,
                ColorDraw = Curve, ColorDrawRef = Ref, PenWidth = 2, PlotNumber = 100,
            };
            return p;
        }

        static double[] Xs() => Enumerable.Range(0, 101).Select(i => (double)i).ToArray();
        static double[] Flat(double y) => Enumerable.Repeat(y, 101).ToArray();

        static int CurvePixels(Bitmap b, Color c, int row) => Ui.Count(b, c, new Rectangle(50, row - 3, 160, 7));

        /// <summary>
        /// The grid is there below and beside the curve, and where a curve crosses a grid line the
        /// curve wins.
        /// </summary>
        static void AssertCurveOverGrid(Bitmap b, Color c, int row)
        {
            Assert.True(CurvePixels(b, c, row) > 150, "curve missing on row " + row);
            Assert.True(Ui.Count(b, Grid, new Rectangle(GridColumn - 1, 55, 3, 15)) >= 10, "vertical grid line missing");
            Assert.True(Ui.Count(b, Grid, new Rectangle(120, 74, 20, 3)) >= 15, "horizontal grid line missing");
            Assert.True(Ui.Count(b, c, new Rectangle(GridColumn - 1, row - 3, 3, 7)) > 0, "grid drawn over the curve");
        }

        [Fact]
        public void EmptyPlotterShowsOnlyGridAxisAndLabels()
        {
            var p = Make<DynamicsPlotter>();
            p.DisplayUnit = true;
            var b = Ui.Draw(p);
            Assert.Equal(0, Ui.Count(b, Curve));
            Assert.True(Ui.Count(b, Grid, new Rectangle(GridColumn - 1, 21, 3, 108)) >= 100);
            Assert.True(Ui.Count(b, Color.White, new Rectangle(45, 25, 25, 25), 5) > 500, "plot area not filled with ColorBg");
            // axis numbers and units are written in the borders
            Assert.True(Ui.Count(b, Color.Black, new Rectangle(0, 0, 38, 160), 60) > 20, "no y labels");
            Assert.True(Ui.Count(b, Color.Black, new Rectangle(40, 132, 200, 28), 60) > 20, "no x labels");
        }

        [Fact]
        public void LogAxisPutsLinesAtEachMultipleAndLabelsAtTheGridStep()
        {
            var p = Make<ParametricEQPlotter>();
            p.XRangeStart = 20; p.XRangeEnd = 20000; p.XLogBase = 10; p.XGrid = 200;
            var b = Ui.Draw(p);
            // 20..20000 over 180 px: 100 Hz sits at 40 + 180*log10(5)/3 = 81.9, 1 kHz at 142
            foreach (var x in new[] { 82, 142 })
                Assert.True(Ui.Count(b, Grid, new Rectangle(x - 1, 30, 3, 40)) >= 30, "no grid at x=" + x);
            Assert.Equal(0, Ui.Count(b, Grid, new Rectangle(150, 30, 5, 40)));
            // labels at 20 (the left edge) and 200 (a third across)
            Assert.True(Ui.Count(b, Color.Black, new Rectangle(30, 132, 20, 14), 60) > 5, "no label at 20");
            Assert.True(Ui.Count(b, Color.Black, new Rectangle(88, 132, 24, 14), 60) > 5, "no label at 200");
        }

        [Fact]
        public void CrossoverDrawsEachBandAndNeedsLowAndHigh()
        {
            var p = Make<CrossoverPlotter>();
            p.XLData = Xs(); p.YLData = Flat(-3);
            var onlyLow = Ui.Draw(p);
            Assert.Equal(0, CurvePixels(onlyLow, Curve, 48));

            p.XHData = Xs(); p.YHData = Flat(-9);
            var b = Ui.Draw(p);
            AssertCurveOverGrid(b, Curve, 48);
            Assert.True(CurvePixels(b, Curve, 103) > 150);

            // a (-1,-1) pair is a gap: the low curve breaks there and runs to no corner
            p.XLData = Xs().Select(x => x == 50 ? -1 : x).ToArray();
            p.YLData = Flat(-3).Select((y, i) => i == 50 ? -1 : y).ToArray();
            var gap = Ui.Draw(p);
            Assert.Equal(0, Ui.Count(gap, Curve, new Rectangle(0, 0, 40, 40)));
            Assert.True(CurvePixels(gap, Curve, 48) > 150);

            var mono = Make<CrossoverPlotter>();
            mono.IsMonoCrossover = true;
            mono.XM1Data = Xs(); mono.YM1Data = Flat(-3);
            AssertCurveOverGrid(Ui.Draw(mono), Curve, 48);
        }

        [Fact]
        public void DynamicsDrawsLinePlotAndBarAndTheReferenceCurve()
        {
            var p = Make<DynamicsPlotter>();
            p.XData = Xs(); p.YData = Flat(-3);
            p.XDataRef = Xs(); p.YDataRef = Flat(-9);
            var line = Ui.Draw(p);
            AssertCurveOverGrid(line, Curve, 48);
            Assert.Equal(0, CurvePixels(line, Ref, 103));

            p.VisibleRef = true;
            Assert.True(CurvePixels(Ui.Draw(p), Ref, 103) > 150);

            // BAR fills from the bottom of the plot up to each value
            p.VisibleRef = false;
            p.DrawMode = DataPlotter.DrawModeType.BAR;
            var bar = Ui.Draw(p);
            Assert.True(Ui.Count(bar, Curve, new Rectangle(50, 90, 160, 10)) > 500);
        }

        [Fact]
        public void DuckerDrawsBothSegmentsAndTheReferenceWhenVisible()
        {
            var p = Make<DuckerPlotter>();
            // unity at -3 up to x 50 (pixel 130), a drop to -9, then the ducked segment
            p.XData1 = new double[] { 0, 50, 50 }; p.YData1 = new double[] { -3, -3, -9 };
            p.XData2 = new double[] { 50, 100 }; p.YData2 = new double[] { -9, -9 };
            p.XDataRef = new double[] { 50, 100 }; p.YDataRef = new double[] { -3, -3 };
            var b = Ui.Draw(p);
            Ui.AtLeast(80, Ui.Count(b, Curve, new Rectangle(45, 45, 80, 6)), "unity segment");
            Ui.AtLeast(50, Ui.Count(b, Curve, new Rectangle(128, 52, 5, 48)), "drop at the threshold");
            Ui.AtLeast(80, Ui.Count(b, Curve, new Rectangle(135, 100, 80, 6)), "ducked segment");
            Assert.Equal(0, Ui.Count(b, Ref));
            Assert.True(Ui.Count(b, Grid, new Rectangle(GridColumn - 1, 55, 3, 15)) >= 10);

            p.VisibleRef = true;
            Ui.AtLeast(80, Ui.Count(Ui.Draw(p), Ref, new Rectangle(135, 45, 80, 6)), "reference line");
        }

        [Fact]
        public void LoadTestDrawsTheVisibleSweepClippedToTheRange()
        {
            var p = Make<LoadTestPlotter>();
            // rises from -20 to +5 dB: the part inside -12..0 is drawn, the rest is cut at the edges
            p.XData = Xs();
            p.YData = Xs().Select(x => -20 + x / 4).ToArray();
            p.GenerateSweepSegments(1);
            Assert.Equal(0, Ui.Count(Ui.Draw(p), Curve));

            p.setVisibilityFlag(1, true);
            var b = Ui.Draw(p);
            // -6 dB is reached at x = 56 (pixel 141) on grid row 75
            Assert.True(Ui.Count(b, Curve, new Rectangle(136, 72, 11, 7)) > 0);
            // below -12 dB (x < 32, pixel < 97) and above 0 dB (x > 80, pixel > 184) nothing is drawn
            Assert.Equal(0, Ui.Count(b, Curve, new Rectangle(40, 0, 54, 160)));
            Assert.Equal(0, Ui.Count(b, Curve, new Rectangle(188, 0, 52, 160)));
            Assert.True(Ui.Count(b, Grid, new Rectangle(GridColumn - 1, 55, 3, 15)) >= 10);
        }

        [Fact]
        public void ParametricEqDrawsTheResponseAndPlacesBandHandles()
        {
            var p = Make<ParametricEQPlotter>();
            p.XData = Xs(); p.YData = Flat(-3);
            p.SetBandsData(new[] { new ParametricEQPlotter.ParamEQData { freq = 200, gain = -6 } });
            AssertCurveOverGrid(Ui.Draw(p), Curve, 48);
            // 200 Hz is a third across the 20..20000 decades, -6 dB mid-height; the 7 px handle is centred there
            var handle = p.Controls[0];
            Assert.Equal(new Point(40 + 60 - 3, 75 - 3), handle.Location);
        }

        [Fact]
        public void VelrinixDrawsTheResponseAndOnlyActiveFilters()
        {
            var p = Make<VELRINIXParametricEQPlotter>();
            p.XData = Xs(); p.YData = Flat(-3);
            p.UpdateFilterData();
            var noFilter = Ui.Draw(p);
            AssertCurveOverGrid(noFilter, Curve, 48);
            var circle = new Rectangle(137, 70, 10, 10);
            Assert.Equal(0, Ui.Count(noFilter, Color.LightGray, circle, 8));

            p.SetFilterFrequency(0, 1000);
            p.SetFilterGain(0, -6);
            var b = Ui.Draw(p);
            Assert.True(Ui.Count(b, Color.LightGray, circle, 8) > 20, "active filter not drawn");
        }

        [Fact]
        public void ArrayEqDrawsMainAndDashedHighCurve()
        {
            var p = Make<ArrayEQPlotter>();
            p.XLData = Xs(); p.YLData = Flat(-3);
            p.XHData = Xs(); p.YHData = Flat(-9);
            var b = Ui.Draw(p);
            AssertCurveOverGrid(b, Curve, 48);
            int high = Ui.Count(b, Color.CadetBlue, new Rectangle(50, 100, 160, 6), 30);
            Assert.True(high > 40 && high < 320, "dashed high curve expected, got " + high);

            // a (-1,-1) pair is a gap here too: no line runs to the corner
            p.XLData = Xs().Select(x => x == 50 ? -1 : x).ToArray();
            p.YLData = Flat(-3).Select((y, i) => i == 50 ? -1 : y).ToArray();
            Assert.Equal(0, Ui.Count(Ui.Draw(p), Curve, new Rectangle(0, 0, 40, 40)));
        }
    }
}
