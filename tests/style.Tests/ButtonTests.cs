/*
 * Tests style.net.lib's ArrayButton, DimensionButton, ToggleButton and DIPSwitch by calling their
 * mouse and click handlers directly, then checking the events they raise and the colours they
 * draw. ArrayButton and DimensionButton tests place presses by pixel, so each expected position
 * follows from cell size, offset and spacing. The toggle tests compare dark pixels in the upper
 * and lower halves of the control to tell where its bar sits.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using style.net.lib;
using Xunit;

namespace style.Tests
{
    public class ButtonTests
    {
        /// <summary>
        /// Expected colour of an ArrayButton cell that is off; On is the colour of a cell that is
        /// on.
        /// </summary>
        static readonly Color Off = Color.FromArgb(90, 90, 90);
        static readonly Color On = Color.FromArgb(120, 20, 20);

        [Fact]
        public void ArrayButtonClickTogglesCellAndReportsRowAndColumn()
        {
            // With two rows and three columns, each cell is 20 px square, so cell (1,2) starts at
            // x = 2*20 = 40, y = 1*20 = 20.
            var a = new ArrayButton { RowsCount = 2, ColumnsCount = 3, Location = new Point(20, 20) };
            var states = new List<ButtonStateEventArgs>();
            var rights = new List<MouseDownRightEventArgs>();
            a.ButtonStateChanged += (s, e) => states.Add(e);
            a.MouseDownRight += (s, e) => rights.Add(e);
            using (var form = Ui.Show(a))
            {
                // the cell at row 1, column 2 spans (40,20)-(60,40); the press is read at the cursor
                void Click(MouseButtons b)
                {
                    Cursor.Position = a.PointToScreen(new Point(50, 30));
                    // OnMouseDown and OnMouseUp are protected Control members, so the test cannot
                    // call them as ordinary methods.
                    Ui.Call(a, "OnMouseDown", Ui.Mouse(50, 30, b));
                    Ui.Call(a, "OnMouseUp", Ui.Mouse(50, 30, b));
                }

                Click(MouseButtons.Left);
                Assert.True(a[1, 2]);
                Assert.Equal(1, a.SelectedRow);
                Assert.Equal(2, a.SelectedColumn);
                var e = Assert.Single(states);
                Assert.Equal((1, 2, true), (e.ButtonRow, e.ButtonColumn, e.ButtonStatus));

                Ui.Pump();
                var b1 = Ui.Screen(a);
                // The 16x16 area starts 2 px inside cell (1,2) at (40,20), so cell edges are left
                // out; more than 200 of its 256 pixels must match On. Cell (0,0) must still show
                // Off.
                Assert.True(Ui.Count(b1, On, new Rectangle(42, 22, 16, 16), 5) > 200);
                Assert.True(Ui.Count(b1, Off, new Rectangle(2, 2, 16, 16), 5) > 200);

                // A second left click on the same cell toggles it back and raises a second state
                // event with status false.
                Click(MouseButtons.Left);
                Assert.False(a[1, 2]);
                Assert.False(states[1].ButtonStatus);

                // a right click reports the level only when the level bar is on
                a[1, 2, "level"] = "-∞";
                Click(MouseButtons.Right);
                Assert.Empty(rights);
                a.DisplayLevelTBar = true;
                Click(MouseButtons.Right);
                var r = Assert.Single(rights);
                // The "-∞" level text is reported as -999.0, and Location is the cell's top-left
                // corner (40,20), not the press point (50,30).
                Assert.Equal((1, 2, -999.0), (r.ButtonRow, r.ButtonColumn, r.ButtonLevel));
                Assert.Equal(new Point(40, 20), r.Location);
            }
        }

        [Fact]
        public void ArrayButtonCellSetInCodeIsRepaintedWithoutAStateHandler()
        {
            var a = new ArrayButton { RowsCount = 2, ColumnsCount = 3, Location = new Point(20, 20) };
            using (var form = Ui.Show(a))
            {
                // row 1, column 2 spans (40,20)-(60,40); row 0, column 0 spans (0,0)-(20,20)
                a[1, 2] = true;
                // Setting the "active" key also paints the cell On, like the plain indexer, with
                // no state handler attached.
                a[0, 0, "active"] = true;
                Ui.Pump();
                var b = Ui.Screen(a);
                Assert.True(Ui.Count(b, On, new Rectangle(42, 22, 16, 16), 5) > 200);
                Assert.True(Ui.Count(b, On, new Rectangle(2, 2, 16, 16), 5) > 200);
            }
        }

        /// <summary>
        /// Records each callback as text in arrival order, so a test can compare the whole sequence
        /// at once.
        /// </summary>
        class Receiver : IDimensionButtonIO
        {
            public List<string> Calls = new List<string>();
            public void OnClickRightButton(string name) => Calls.Add("right " + name);
            public void OnChangeButtonState(string name, bool state) => Calls.Add(name + "=" + state);
            public void OnChangeButtonLevel(string name, double level) => Calls.Add(name + ":" + level);
        }

        /// <summary>
        /// A strip of three 20x16 frames: blue for off, red for on, green while pressed.
        /// </summary>
        static Bitmap Frames()
        {
            // Three 20x16 frames side by side make 60 px in all.
            var b = new Bitmap(60, 16);
            using (var g = Graphics.FromImage(b))
            {
                g.FillRectangle(Brushes.Blue, 0, 0, 20, 16);
                g.FillRectangle(Brushes.Red, 20, 0, 20, 16);
                g.FillRectangle(Brushes.Lime, 40, 0, 20, 16);
            }
            return b;
        }

        [Fact]
        public void DimensionButtonSendsClicksAndShowsTheStateItIsGiven()
        {
            var d = new DimensionButton { BackgroundImage = Frames() };
            var io = new Receiver();
            d.Initialize(io, 3, 2);
            d.AttachFlagToButton(4, "mute");
            // 8 px offset, 2 px interval: button 4 (row 1, column 1) is at (30,26)
            Assert.Equal(new Size(80, 50), d.Size);
            // A 3-column, 2-row grid gives width 8+3*20+2*2+8 = 80 and height 8+2*16+2+8 = 50.
            // Button 4 is 1*3+1, so row 1, column 1, at x = 8+1*(20+2) = 30 and y = 8+1*(16+2) =
            // 26.
            var button = new Rectangle(30, 26, 20, 16);
            Assert.True(Ui.Count(Ui.Draw(d), Color.Blue, button, 5) > 300);

            Ui.Call(d, "OnMouseDown", Ui.Mouse(35, 30));
            Assert.True(Ui.Count(Ui.Draw(d), Color.Lime, button, 5) > 300);
            // The release at (36,31) is still inside button 4, so it counts as a click and sends
            // the state the button would switch to.
            Ui.Call(d, "OnMouseUp", Ui.Mouse(36, 31));
            Assert.Equal(new[] { "mute=True" }, io.Calls);
            // the owner decides: the flag shows only once it is set back
            Assert.True(Ui.Count(Ui.Draw(d), Color.Blue, button, 5) > 300);
            d.SetFlagValue("mute", true);
            Assert.True(Ui.Count(Ui.Draw(d), Color.Red, button, 5) > 300);

            // released over another button: nothing is sent
            Ui.Call(d, "OnMouseDown", Ui.Mouse(35, 30));
            // (12,12) lies in button 0, so this press and release send nothing; the right click
            // that follows sends only "right mute".
            Ui.Call(d, "OnMouseUp", Ui.Mouse(12, 12));
            Ui.Call(d, "OnMouseDown", Ui.Mouse(35, 30, MouseButtons.Right));
            Ui.Call(d, "OnMouseUp", Ui.Mouse(35, 30, MouseButtons.Right));
            Assert.Equal(new[] { "mute=True", "right mute" }, io.Calls);
        }

        /// <summary>
        /// For a 15x30 toggle this compares the rectangle (3,3,9,10) with (3,17,9,10), both inset 3
        /// px from the sides.
        /// </summary>
        static bool BarInUpperHalf(Bitmap b, Control t) =>
            Ui.Count(b, Color.Black, new Rectangle(3, 3, t.Width - 6, t.Height / 2 - 5), 30) >
            Ui.Count(b, Color.Black, new Rectangle(3, t.Height / 2 + 2, t.Width - 6, t.Height / 2 - 5), 30);

        [Fact]
        public void ToggleButtonMovesItsBarWhenChecked()
        {
            var t = new ToggleButton { Size = new Size(15, 30) };
            var panel = new Panel();
            panel.Controls.Add(t);
            int changed = 0;
            t.CheckedChanged += (s, e) => changed++;

            // Unchecked, the bar sits in the lower half.
            Assert.False(BarInUpperHalf(Ui.Draw(t), t));
            t.Checked = true;
            Assert.Equal(1, changed);
            Assert.True(BarInUpperHalf(Ui.Draw(t), t));

            // a click does not check it by itself
            Ui.Call(t, "OnClick", System.EventArgs.Empty);
            Assert.True(t.Checked);
        }

        [Fact]
        public void DipSwitchStateDrivesItsToggle()
        {
            var d = new DIPSwitch { OnLabel = "ON", OffLabel = "OFF" };
            // Single throws unless the switch holds exactly one ToggleButton child.
            var toggle = d.Controls.OfType<ToggleButton>().Single();
            int changed = 0;
            toggle.CheckedChanged += (s, e) => changed++;

            d.State = DIPSwitch.ToggleState.On;
            Assert.True(toggle.Checked);
            Assert.Equal(1, changed);
            Assert.True(BarInUpperHalf(Ui.Draw(toggle), toggle));

            d.State = DIPSwitch.ToggleState.Off;
            Assert.Equal(2, changed);
            Assert.False(BarInUpperHalf(Ui.Draw(toggle), toggle));

            // a fixed switch hides the bar; a disabled one greys it
            d.IsSwitched = false;
            // This area is the whole toggle inset 3 px on each side, so a switch that is not
            // switchable must draw no black bar anywhere.
            Assert.Equal(0, Ui.Count(Ui.Draw(toggle), Color.Black, new Rectangle(3, 3, 9, 24), 30));
            d.IsSwitched = true;
            d.SwitchEnabled = false;
            // When disabled, the toggle's on colour becomes the system button-shadow grey.
            Assert.Equal(SystemColors.ButtonShadow, toggle.OnToggleColor);
        }
    }
}
