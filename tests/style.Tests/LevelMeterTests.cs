using System.Drawing;
using System.Windows.Forms;
using style.net.lib;
using Xunit;

namespace style.Tests
{
    /// <summary>
    /// The image meters paint straight to their window, so they are read back from the screen.
    /// On the 190 px scale -50 dB lights the bottom 13 rows and 0 dB reaches the top.
    /// </summary>
    public class LevelMeterTests
    {
        static readonly Color Dark = Color.FromArgb(75, 75, 75);
        static readonly Color Lit = Color.FromArgb(0x21, 0xF3, 0x21);

        static void ShowsLevelAndHoldsPeak(Control meter, System.Action<double> setLevel, System.Func<double> peak, System.Action<bool> hold)
        {
            int changed = 0;
            meter.GetType().GetEvent("LevelChanged").AddEventHandler(meter, new System.EventHandler((s, e) => changed++));
            using (var form = Ui.Show(meter))
            {
                hold(true);
                setLevel(0);
                setLevel(-50);
                Ui.Pump();
                var b = Ui.Screen(meter);

                Assert.Equal(2, changed);
                Assert.Equal(0, peak());
                // lit only at the bottom
                Assert.True(Ui.Count(b, Lit, new Rectangle(0, 180, 12, 10)) > 80);
                Assert.Equal(0, Ui.Count(b, Lit, new Rectangle(0, 2, 12, 170)));
                Assert.True(Ui.Count(b, Dark, new Rectangle(0, 20, 12, 150), 10) > 1500);
                // the held peak is the red tick at 0 dB, on top
                Assert.True(Ui.Count(b, Color.Red, new Rectangle(0, 0, 12, 2)) >= 10);

                // without hold no tick is drawn
                hold(false);
                Ui.Pump();
                Assert.Equal(0, Ui.Count(Ui.Screen(meter), Color.Red, new Rectangle(0, 0, 12, 190)));
            }
        }

        [Fact]
        public void PM8500MeterShowsLevelAndHoldsPeak()
        {
            var m = new PM8500LevelMeter();
            ShowsLevelAndHoldsPeak(m, v => m.Level = v, () => m.PeakLevel, h => m.PeakHold = h);
        }

        [Fact]
        public void CompositeMeterShowsLevelAndHoldsPeak()
        {
            var m = new CompositeLevelMeter();
            ShowsLevelAndHoldsPeak(m, v => m.Level = v, () => m.PeakLevel, h => m.PeakHold = h);
        }

        [Fact]
        public void PSMeterColoursTheLitBarRedYellowGreen()
        {
            var m = new PSLevelMeter();
            using (var form = Ui.Show(m))
            {
                m.Level = 0;
                Ui.Pump();
                var b = Ui.Screen(m);
                // -2 dB is at row 7.9 and -20 dB at row 79
                Assert.True(Ui.Count(b, Color.FromArgb(255, 40, 40), new Rectangle(0, 0, 12, 7)) > 70);
                Assert.True(Ui.Count(b, Color.FromArgb(255, 247, 128), new Rectangle(0, 10, 12, 68)) > 780);
                Assert.True(Ui.Count(b, Lit, new Rectangle(0, 81, 12, 108)) > 1280);

                // at -30 dB the lit bar starts below the -20 line, so it is all green
                m.Level = -30;
                Ui.Pump();
                b = Ui.Screen(m);
                Assert.Equal(0, Ui.Count(b, Color.FromArgb(255, 247, 128), new Rectangle(0, 0, 12, 190)));
                Assert.True(Ui.Count(b, Lit, new Rectangle(0, 130, 12, 59)) > 690);
            }
        }

        [Fact]
        public void ReductionMeterGrowsDownFromTheTop()
        {
            var m = new ReductionMeter();
            Assert.Equal(0, Ui.Count(Ui.Draw(m), Color.FromArgb(255, 128, 0), 5));

            // -15 of the 30 dB scale lights the upper half
            m.Level = -15;
            var b = Ui.Draw(m);
            Ui.AtLeast(800, Ui.Count(b, Color.FromArgb(255, 128, 0), new Rectangle(0, 0, 10, 82), 5), "lit part");
            Ui.AtLeast(800, Ui.Count(b, Dark, new Rectangle(0, 82, 10, 82), 5), "unlit part");

            // the form's scale image is shown in the lit part; silence (-Infinity) lights it all
            var art = new Bitmap(10, 164);
            using (var g = Graphics.FromImage(art))
                g.Clear(Color.Blue);
            m.BackgroundImage = art;
            m.Level = double.NegativeInfinity;
            Ui.AtLeast(1600, Ui.Count(Ui.Draw(m), Color.Blue, 5), "scale image");
        }

        [Fact]
        public void CustomMeterFillsToTheClampedLevel()
        {
            var m = new CustomLevelMeter { LevelMinimum = -60, LevelMaximum = 0 };
            int changed = 0;
            m.LevelChanged += (s, e) => changed++;
            m.Level = -30;
            var b = Ui.Draw(m);
            Assert.Equal(1, changed);
            // upper half unlit, lower half in BarColor, inside the 2 px border
            Assert.True(Ui.Count(b, Color.FromArgb(75, 75, 75), new Rectangle(2, 4, 8, 85), 5) > 650);
            Assert.True(Ui.Count(b, m.BarColor, new Rectangle(2, 100, 8, 85), 5) > 650);

            m.Level = 20;
            Assert.Equal(0, m.Level);
            Assert.Equal(0, Ui.Count(Ui.Draw(m), Color.FromArgb(75, 75, 75), new Rectangle(2, 4, 8, 180), 5));
        }
    }
}
