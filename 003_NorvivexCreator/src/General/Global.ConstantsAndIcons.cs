using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// Application-wide constants and helpers: the data files beside the program, the default
    /// window bounds, common property names, the Dante library lock, the Dante domain UUIDs that
    /// stand for no managed domain, and the small icons the menus and windows use.
    /// </summary>
    public static partial class Global
    {
        // Speaker EQ data and the device list, read at start-up from the program folder.
        public static readonly string PROG_DATA_SPEAKERS_FILE = Path.Combine(Application.StartupPath, "Speakers.xml");
        public static readonly string PROG_DATA_DEVICE_INFO_FILE = Path.Combine(Application.StartupPath, "DeviceInfo.xml");

        // The log of the network settings given to devices; it must exist to be written.
        public static readonly string PROG_DATA_DEVICE_NETWORK_SETTINGS_LOG_FILE = Path.Combine(Application.StartupPath, "NetworkSettingsLog.xml");

        public static readonly Rectangle DEFAULT_WINDOW_BOUNDS = new Rectangle(0, 0, 1024, 768);

        // Property names that many node and panel-object classes share.
        public const string PROP_COMMON_LABEL = "label";
        public const string PROP_COMMON_LEVEL = "level";
        public const string PROP_COMMON_MUTE = "mute";
        public const string PROP_COMMON_SELECTOR = "selector";
        public const string PROP_COMMON_NODE_ID = "nodeID";
        public const string PROP_COMMON_ADDRESS = "address";
        public const string PROP_COMMON_IPADDRESS = "ipAddress";
        public const string PROP_COMMON_FIRMVERSION = "firmwareViersion";
        public const string PROP_COBRANET_LATENCY = "cobraNetLatency";

        /// <summary>
        /// Project files of this version and older are converted when read.
        /// </summary>
        public const double OLD_LAST_VERSION = 1.002;

        public static readonly string[] EMPTY_STRING_ARRAY = new string[0];

        public static readonly Font LedLabelFont = new Font(FontFamily.GenericSansSerif, 6.5f);

        /// <summary>
        /// Serializes the calls into the Dante library, which is not thread-safe; DanteDllInit
        /// tells whether the library is connected.
        /// </summary>
        public static readonly System.Threading.Mutex DanteDllMut = new System.Threading.Mutex();
        public static bool DanteDllInit;

        public static bool IsDiscrete(LinkType linkType)
        {
            return linkType.IsDiscrete();
        }

        public static bool IsSnapshot(LinkType linkType)
        {
            return linkType.IsSnapshot();
        }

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

        public static Icon GetAppIcon()
        {
            return DrawIcon(g => { g.FillEllipse(Brushes.SteelBlue, 1, 1, 14, 14); g.DrawString("C", new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold), Brushes.White, 3, 2); });
        }

        public static Icon GetDeleteIcon()
        {
            return DrawIcon(g => { var pen = new Pen(Color.Red, 2); g.DrawLine(pen, 3, 3, 12, 12); g.DrawLine(pen, 12, 3, 3, 12); });
        }

        public static Icon GetCopyIcon()
        {
            return DrawIcon(g => { g.DrawRectangle(Pens.Black, 2, 2, 8, 9); g.FillRectangle(Brushes.White, 6, 5, 8, 9); g.DrawRectangle(Pens.Black, 6, 5, 8, 9); });
        }

        public static Icon GetCutIcon()
        {
            return DrawIcon(g => { g.DrawEllipse(Pens.Black, 2, 10, 4, 4); g.DrawEllipse(Pens.Black, 9, 10, 4, 4); g.DrawLine(Pens.Black, 5, 10, 11, 2); g.DrawLine(Pens.Black, 10, 10, 4, 2); });
        }

        public static Icon GetProjectDirectoryIcon()
        {
            return DrawIcon(g => { g.FillRectangle(Brushes.Goldenrod, 1, 5, 14, 9); g.FillRectangle(Brushes.Goldenrod, 1, 3, 6, 3); });
        }

        public static Icon GetTimerIcon()
        {
            return DrawIcon(g => { g.DrawEllipse(Pens.Black, 1, 1, 13, 13); g.DrawLine(Pens.Black, 8, 8, 8, 3); g.DrawLine(Pens.Black, 8, 8, 12, 8); });
        }

        public static Icon GetESPIcon()
        {
            return DrawIcon(g => { g.FillRectangle(Brushes.DimGray, 1, 4, 14, 8); g.FillRectangle(Brushes.LimeGreen, 3, 7, 2, 2); });
        }

        public static Icon GetInfernoESPIcon()
        {
            return DrawIcon(g => { g.FillRectangle(Brushes.DimGray, 1, 4, 14, 8); g.FillRectangle(Brushes.OrangeRed, 3, 7, 2, 2); });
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
