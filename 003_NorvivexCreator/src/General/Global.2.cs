using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// Application-wide constants: the data files beside the program, the default window
    /// bounds, the Dante domain UUIDs that stand for no managed domain, and the small icons
    /// the menus use.
    /// </summary>
    public static partial class Global
    {
        // Speaker EQ data and the device list, read at start-up from the program folder.
        public static readonly string PROG_DATA_SPEAKERS_FILE = Path.Combine(Application.StartupPath, "Speakers.xml");
        public static readonly string PROG_DATA_DEVICE_INFO_FILE = Path.Combine(Application.StartupPath, "DeviceInfo.xml");

        public static readonly Rectangle DEFAULT_WINDOW_BOUNDS = new Rectangle(0, 0, 1024, 768);

        /// <summary>
        /// A device in one of these domains is ad-hoc (in no managed domain); the first is the
        /// one a domain starts in.
        /// </summary>
        public static readonly string[] UnmanagedUuids = { "{00000000-0000-0000-0000-000000000000}" };

        public static Icon GetCheckIcon()
        {
            return DrawIcon(g => g.DrawLines(new Pen(Color.Black, 2), new[] { new Point(3, 8), new Point(6, 12), new Point(13, 3) }));
        }

        public static Icon GetDanteIcon()
        {
            return DrawIcon(g => g.DrawString("D", new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold), Brushes.DarkRed, 1, 0));
        }

        private static Icon DrawIcon(System.Action<Graphics> draw)
        {
            using (var bitmap = new Bitmap(16, 16))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    draw(g);
                }
                return Icon.FromHandle(bitmap.GetHicon());
            }
        }
    }
}
