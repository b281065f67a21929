using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace style.Tests
{
    /// <summary>
    /// Dragging a dial: press, then move around the centre. On the 82 px track dials a move from
    /// the bottom to the left is a quarter turn clockwise.
    /// </summary>
    public class DialTests
    {
        static void Drag(Control c, params System.Drawing.Point[] path)
        {
            Ui.Call(c, "OnMouseDown", Ui.Mouse(path[0].X, path[0].Y));
            for (int i = 1; i < path.Length; i++)
                Ui.Call(c, "OnMouseMove", Ui.Mouse(path[i].X, path[i].Y));
            var last = path[path.Length - 1];
            Ui.Call(c, "OnMouseUp", Ui.Mouse(last.X, last.Y));
        }

        /// <summary>
        /// Points every 3 degrees on a 29 px circle round the centre of an 82 px dial, clockwise
        /// from the bottom: 90 is the left, 180 the top.
        /// </summary>
        static System.Drawing.Point[] Turn(int fromDegrees, int toDegrees)
        {
            var points = new List<System.Drawing.Point>();
            int step = toDegrees > fromDegrees ? 3 : -3;
            for (int a = fromDegrees; step > 0 ? a <= toDegrees : a >= toDegrees; a += step)
            {
                double r = a * System.Math.PI / 180;
                points.Add(new System.Drawing.Point((int)System.Math.Round(41 - 29 * System.Math.Sin(r)), (int)System.Math.Round(41 + 29 * System.Math.Cos(r))));
            }
            return points.ToArray();
        }

        static readonly System.Drawing.Point Bottom = new System.Drawing.Point(41, 70);
        static readonly System.Drawing.Point Left = new System.Drawing.Point(12, 41);
        static readonly System.Drawing.Point Top = new System.Drawing.Point(41, 12);

        [Fact]
        public void TrackDialFollowsThePointerAndRaisesScroll()
        {
            var d = new com.syrano.win.TrackDial { Minimum = 0, Maximum = 100 };
            var events = new List<com.syrano.win.ScrollEventArgs>();
            d.TrackDialScroll += (s, e) => events.Add((com.syrano.win.ScrollEventArgs)e);

            // Jog: one turn spans the range, the left is a quarter of it. The press alone sets nothing.
            Drag(d, new System.Drawing.Point(34, 60), new System.Drawing.Point(5, 34));
            Assert.Equal(25, d.Value, 6);
            Assert.Equal(0, events[0].OldValue);
            Assert.Equal(25, events[0].Difference, 6);

            // Track: a 270 degree sweep from lower left, so straight up is the middle
            d.DialStyle = com.syrano.win.DialStyle.Track;
            Drag(d, new System.Drawing.Point(34, 60), new System.Drawing.Point(34, 5));
            Assert.Equal(50, d.Value, 6);
            // the gap at the bottom clamps to the ends
            Drag(d, new System.Drawing.Point(34, 5), new System.Drawing.Point(30, 60));
            Assert.Equal(0, d.Value, 6);
        }

        [Fact]
        public void TrackDial2TurnsTicksIntoStepsAndRaisesValueChanged()
        {
            var d = new style.net.lib.TrackDial2();
            var events = new List<style.net.lib.TrackDial2.ValueChangedEventArgs>();
            d.ValueChanged += (s, e) => events.Add((style.net.lib.TrackDial2.ValueChangedEventArgs)e);

            // a quarter turn is 7.5 of 30 ticks: 7 whole steps of 0.5, 0.5 tick carried
            Drag(d, Bottom, Left);
            Assert.Equal(3.5, d.Value);
            Assert.Equal(0, events[0].OldValue);
            Assert.Equal(3.5, events[0].NewVal);

            // turning back anticlockwise by the same quarter lowers it again
            Drag(d, Turn(90, 0));
            Assert.InRange(d.Value, 0, 0.5);

            // turning on clockwise stops at Maximum
            for (int i = 0; i < 4; i++)
                Drag(d, Turn(0, 357));
            Assert.Equal(12, d.Value);
        }

        [Fact]
        public void SyranoTrackDial2TurnsTicksIntoSteps()
        {
            var d = new com.syrano.win.TrackDial2();
            var old = new List<double>();
            d.ValueChanged += (s, e) => old.Add(((com.syrano.win.TrackDial2.ValueChangedEventArgs)e).OldValue);

            Drag(d, Bottom, Left, Top);
            // 7 steps of 0.5 for the first quarter turn, 8 for the second with the carried half tick
            Assert.Equal(7.5, d.Value);
            Assert.Equal(new[] { 0.0, 3.5 }, old);
        }

        [Fact]
        public void TrackDial3StepsAndSnapsToItsLimitsAndLightsTheValue()
        {
            var d = new style.net.lib.TrackDial3 { Width = 82, Height = 82, Minimum = -60, Maximum = 0, StepValue = 1, Value = -30, ShowLights = true };
            int changed = 0;
            d.ValueChanged += (s, e) => changed++;

            // 60 ticks a turn: a quarter turn is 15 steps of 1
            Drag(d, Bottom, Left);
            Assert.Equal(-15, d.Value);
            Assert.Equal(1, changed);

            // a further half turn overshoots 0 and snaps to it
            Drag(d, Left, new System.Drawing.Point(70, 41));
            Assert.Equal(2, changed);
            Assert.Equal(0, d.Value);

            // at Maximum the last light, lower right, is lit
            var b = Ui.Draw(d);
            Assert.True(Ui.Count(b, System.Drawing.Color.FromArgb(6, 51, 255), new System.Drawing.Rectangle(56, 56, 16, 16), 30) > 10);
            Assert.Equal(0, Ui.Count(b, System.Drawing.Color.FromArgb(6, 51, 255), new System.Drawing.Rectangle(0, 0, 82, 50), 30));

            // with steps of 0.5 the limit is checked on the stepped value: 15 ticks from -10 give -2.5
            d.StepValue = 0.5;
            d.Value = -10;
            Drag(d, Bottom, Left);
            Assert.Equal(-2.5, d.Value);
        }
    }
}
