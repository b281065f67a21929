/*
 * Gives the tests ways to render, drive and inspect WinForms controls. Draw renders a control
 * offscreen, and Show, Pump and Screen capture controls that only look right on the real screen.
 * Call invokes protected event handlers through reflection. Count and Near turn either kind of
 * bitmap into pixel counts for assertions.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The controls share one X display and WinForms state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace style.Tests
{
    /// <summary>
    /// Drives controls the way WinForms does: paints them into a bitmap, calls their protected
    /// mouse handlers, and shows them on a form when they paint straight to the screen.
    /// </summary>
    internal static class Ui
    {
        public static Bitmap Draw(Control c)
        {
            var bmp = new Bitmap(c.Width, c.Height);
            using (var g = Graphics.FromImage(bmp))
                g.Clear(Color.Magenta);
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            return bmp;
        }

        public static void Call(Control c, string handler, EventArgs e)
        {
            // The lookup picks the overload whose parameter type matches e, so a MouseEventArgs
            // selects OnMouseDown(MouseEventArgs); Invoke dispatches virtually, so the control's
            // own override runs.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        public static void Load(UserControl c) => Call(c, "OnLoad", EventArgs.Empty);

        public static MouseEventArgs Mouse(int x, int y, MouseButtons b = MouseButtons.Left) =>
            new MouseEventArgs(b, 1, x, y, 0);

        public static Form Show(params Control[] controls)
        {
            // A manual position at the screen origin puts the control at a known on-screen spot
            // for CopyFromScreen.
            var f = new Form
            {
                StartPosition = FormStartPosition.Manual,
                Location = new Point(0, 0),
                ClientSize = new Size(400, 300),
            };
            f.Controls.AddRange(controls);
            f.Show();
            Pump();
            return f;
        }

        public static void Pump()
        {
            // Ten rounds of DoEvents with 20 ms sleeps give queued paint messages about 200 ms to
            // be handled before the screen is read.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// What a control shows on the screen right now.
        /// </summary>
        public static Bitmap Screen(Control c)
        {
            var bmp = new Bitmap(c.Width, c.Height);
            using (var g = Graphics.FromImage(bmp))
                g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, c.Size);
            return bmp;
        }

        /// <summary>
        /// Each channel is compared separately: (250,45,40) is near (255,40,40) at the default
        /// tolerance of 40.
        /// </summary>
        public static bool Near(Color a, Color b, int tolerance = 40) =>
            Math.Abs(a.R - b.R) <= tolerance && Math.Abs(a.G - b.G) <= tolerance && Math.Abs(a.B - b.B) <= tolerance;

        public static int Count(Bitmap bmp, Color color, Rectangle area, int tolerance = 40)
        {
            // Clipping to the bitmap means an area partly outside counts only its inside pixels,
            // and one wholly outside counts 0.
            area.Intersect(new Rectangle(0, 0, bmp.Width, bmp.Height));
            int n = 0;
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (Near(bmp.GetPixel(x, y), color, tolerance))
                        n++;
            return n;
        }

        public static void AtLeast(int min, int actual, string what) =>
            Assert.True(actual >= min, what + ": " + actual + " pixels, expected at least " + min);

        public static int Count(Bitmap bmp, Color color, int tolerance = 40) =>
            Count(bmp, color, new Rectangle(0, 0, bmp.Width, bmp.Height), tolerance);
    }
}
