// Runtime stand-in for WPF's PresentationCore (Mono has no WPF): the visual base types that the
// designer's WPF windows derive from, so that the main window, which holds such windows in its
// fields, loads under Mono. Nothing here draws: WPF windows do not run on this machine.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows.Media
{
    public abstract class Visual : System.Windows.DependencyObject
    {
    }

    // The types of node fields (CRR's combine line colours and room shapes): nodes load, and files that hold them are read and written.
    // The base of the brush fields of the CRR's room windows.
    public abstract class Brush
    {
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    // The status colours of the endpoint view models (a beam microphone's node reads them when its values change).
    public struct Color
    {
        public byte A, R, G, B;

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    // Parses the "#AARRGGBB" / "#RRGGBB" texts of the CRR's adjacent room colours.
    public static class ColorConverter
    {
        public static object ConvertFromString(string value)
        {
            string hex = value.Trim().TrimStart('#');
            uint argb = Convert.ToUInt32(hex, 16);
            if (hex.Length == 6)
                argb |= 0xFF000000;
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }

    public static class Colors
    {
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
        public static Color Gold { get { return Color.FromArgb(255, 255, 215, 0); } }
        public static Color LimeGreen { get { return Color.FromArgb(255, 50, 205, 50); } }
        public static Color Gray { get { return Color.FromArgb(255, 128, 128, 128); } }
        public static Color Lime { get { return Color.FromArgb(255, 0, 255, 0); } }
        public static Color DarkGray { get { return Color.FromArgb(255, 169, 169, 169); } }
        public static Color White { get { return Color.FromArgb(255, 255, 255, 255); } }
    }

    // The outline types of the room windows' fields.
    public abstract class Geometry
    {
    }

    public sealed class RectangleGeometry : Geometry
    {
    }

    public sealed class LineGeometry : Geometry
    {
    }
}

namespace System.Windows
{
    // Read by the blocks that close or raise their WPF windows when shown (PSTN dialer, GPRC rooms).
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }

    public class UIElement : System.Windows.Media.Visual
    {
        public Visibility Visibility { get; set; }
    }
}
