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
    public sealed class SolidColorBrush
    {
        public SolidColorBrush()
        {
        }

        // GPRC's room colours are brushes of a colour given as text.
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public sealed class ColorConverter
    {
        /// <summary>A colour written "#AARRGGBB" or "#RRGGBB" (the form that the designer's code uses).</summary>
        public static object ConvertFromString(string value)
        {
            string hex = value.Trim().TrimStart('#');
            if (hex.Length == 6)
                hex = "FF" + hex;
            uint argb = uint.Parse(hex, System.Globalization.NumberStyles.HexNumber);
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }

    public sealed class RectangleGeometry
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
