/*
 * Draws three label controls to bitmaps and checks colours in known pixel regions through the Ui
 * helpers. OrientedLabel must grow to its rotated text and use GrayText when disabled.
 * StretchImage must scale its background bitmap under a fill box. LocalLabel must draw box, string
 * and line items shifted by its offset, and nothing once hidden. Ink gives the bounding box of the
 * pixels near a colour, which tells vertical text from horizontal.
 */
using System.Collections;
using System.Drawing;
using style.net.lib;
using Xunit;

namespace style.Tests
{
    public class LabelTests
    {
        static Rectangle Ink(Bitmap b, Color c)
        {
            // l and t start past the far edges and r and bo at -1, so the first matching pixel
            // sets all four.
            int l = b.Width, t = b.Height, r = -1, bo = -1;
            for (int y = 0; y < b.Height; y++)
                for (int x = 0; x < b.Width; x++)
                    if (Ui.Near(b.GetPixel(x, y), c, 80))
                    {
                        l = System.Math.Min(l, x); r = System.Math.Max(r, x);
                        t = System.Math.Min(t, y); bo = System.Math.Max(bo, y);
                    }
            // If nothing matched, r stays -1 and the result is Rectangle.Empty. FromLTRB takes
            // exclusive right and bottom edges, hence the +1: a single match at (3,4) gives a 1x1
            // box at (3,4).
            return r < 0 ? Rectangle.Empty : Rectangle.FromLTRB(l, t, r + 1, bo + 1);
        }

        [Fact]
        public void OrientedLabelWritesItsTextUpwardsAndGrowsToIt()
        {
            // The label starts 15 wide and 0 high, so any height it has afterwards comes from
            // fitting the rotated text.
            var label = new OrientedLabel { Size = new Size(15, 0), RotationAngle = 270 };
            label.Text = "VOLUME";
            Assert.True(label.Height > 30, "height follows the text width");
            var ink = Ink(Ui.Draw(label), label.ForeColor);
            // Rotated text runs along y, so its ink must be more than twice as tall as it is wide.
            Assert.True(ink.Height > 2 * ink.Width, "text not vertical: " + ink);

            label.Enabled = false;
            Assert.Equal(SystemColors.GrayText, label.ForeColor);
        }

        [Fact]
        public void StretchImageStretchesItsBitmapUnderItsItems()
        {
            var back = new Bitmap(10, 10);
            using (var g = Graphics.FromImage(back))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 5, 10);
                g.FillRectangle(Brushes.Blue, 5, 0, 5, 10);
            }
            var s = new StretchImage();
            var b = Ui.Draw(s);
            // With no image, the control is 56x32 (1792 px); all but 60 of them must be BackColor.
            Ui.AtLeast(56 * 32 - 60, Ui.Count(b, s.BackColor, 5), "fill mode paints BackColor");

            s.Initialize(StretchImage.BackDrawMode.BackGround_Image, back);
            // a box shows once its back drawing is on
            s.InsertItemFillBox(20, 10, 16, 12, Brushes.Lime).SetBackDrawMode(true);
            b = Ui.Draw(s);
            // 10 px stretched over 56: red on the left half, blue on the right, the box on top
            Ui.AtLeast(500, Ui.Count(b, Color.Red, new Rectangle(0, 0, 20, 32), 20), "red");
            Ui.AtLeast(500, Ui.Count(b, Color.Blue, new Rectangle(36, 0, 20, 32), 20), "blue");
            Ui.AtLeast(150, Ui.Count(b, Color.Lime, new Rectangle(20, 10, 16, 12), 5), "box");
        }

        [Fact]
        public void LocalLabelDrawsItsItemsAtTheOffset()
        {
            var l = new LocalLabel();
            // string items take the font of the control the label is attached to
            l.Initialize(new System.Windows.Forms.Control { Font = new Font("Arial", 10) });
            l.InsertItem(5, 5, 10, 10, Brushes.Blue).SetBackDrawMode(true);
            l.InsertItem(30, 5, "dB");
            l.InsertItem(new ArrayList { new Point(0, 40), new Point(60, 40) }, new Pen(Color.Red, 3));
            var b = new Bitmap(80, 60);
            using (var g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                // The offset moves every item 2 px right, so the box at x 5 is drawn from x 7, and
                // columns 0..5 must hold no blue.
                l.SetOffset(2, 0);
                l.DrawAllItem(g);
            }
            Ui.AtLeast(90, Ui.Count(b, Color.Blue, new Rectangle(7, 5, 10, 10), 5), "box");
            Assert.True(Ui.Count(b, Color.Blue, new Rectangle(0, 5, 6, 10), 5) == 0);
            Ui.AtLeast(10, Ui.Count(b, Color.Black, new Rectangle(30, 3, 30, 20), 100), "string item");
            // The 3 px line at y 40 is checked 3 px either side of it, starting at the shifted x
            // 2.
            Ui.AtLeast(100, Ui.Count(b, Color.Red, new Rectangle(2, 37, 60, 6), 30), "line");

            l.SetShowMode(false);
            var hidden = new Bitmap(80, 60);
            using (var g = Graphics.FromImage(hidden))
            {
                g.Clear(Color.White);
                l.DrawAllItem(g);
            }
            // All 80*60 = 4800 pixels must stay exactly white (tolerance 0), so with show mode off
            // no item draws at all.
            Assert.Equal(80 * 60, Ui.Count(hidden, Color.White, 0));
        }
    }
}
