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

    public sealed class ColorConverter
    {
        /// <summary>A colour written "#AARRGGBB" or "#RRGGBB" (GPRC's room colours are brushes of such a colour).</summary>
        public static object ConvertFromString(string value)
        {
            string hex = value.Trim().TrimStart('#');
            if (hex.Length == 6)
                hex = "FF" + hex;
            uint argb = uint.Parse(hex, System.Globalization.NumberStyles.HexNumber);
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }

    public abstract class Geometry
    {
    }

    public sealed class RectangleGeometry : Geometry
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
