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
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        // The beam microphone's status colours are told apart by value (BMW.HealthColor).
        public bool Equals(Color color)
        {
            return A == color.A && R == color.R && G == color.G && B == color.B;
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
        public static Color Black { get { return Color.FromArgb(255, 0, 0, 0); } }
        public static Color Blue { get { return Color.FromArgb(255, 0, 0, 255); } }
    }

    // The text colours that the block windows set.
    public static class Brushes
    {
        public static SolidColorBrush Black { get { return new SolidColorBrush(Colors.Black); } }
        public static SolidColorBrush Blue { get { return new SolidColorBrush(Colors.Blue); } }
        public static SolidColorBrush Red { get { return new SolidColorBrush(Colors.Red); } }
    }

    // The dash pattern of the beam array window's lines.
    public sealed class DoubleCollection : Collections.Generic.List<double>
    {
        public DoubleCollection(Collections.Generic.IEnumerable<double> collection)
            : base(collection)
        {
        }
    }

    // The window icons.
    public abstract class ImageSource
    {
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

    public class UIElement : System.Windows.Media.Visual, IInputElement
    {
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(UIElement));

        public Visibility Visibility { get; set; }
        public bool SnapsToDevicePixels { get; set; }

        // The block windows hook these up; nothing raises them, as no element is shown here.
        public event RoutedEventHandler GotFocus;
        public event RoutedEventHandler LostFocus;
        public event System.Windows.Input.KeyEventHandler KeyDown;
        public event System.Windows.Input.KeyEventHandler KeyUp;
        public event System.Windows.Input.MouseButtonEventHandler MouseDown;
        public event System.Windows.Input.MouseButtonEventHandler PreviewMouseDown;
        public event System.Windows.Input.MouseButtonEventHandler MouseUp;
        public event System.Windows.Input.MouseButtonEventHandler MouseLeftButtonDown;
        public event System.Windows.Input.MouseEventHandler MouseMove;
        public event System.Windows.Input.MouseWheelEventHandler MouseWheel;
        public event System.Windows.Input.MouseWheelEventHandler PreviewMouseWheel;
        public event DependencyPropertyChangedEventHandler IsVisibleChanged;

        /// <summary>No element is on screen here.</summary>
        public bool IsVisible
        {
            get { return false; }
        }

        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(UIElement));

        public bool IsEnabled { get; set; } = true;

        public bool IsKeyboardFocusWithin
        {
            get { return false; }
        }

        protected virtual void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        protected virtual void OnLostFocus(RoutedEventArgs e)
        {
        }

        protected virtual void OnMouseWheel(System.Windows.Input.MouseWheelEventArgs e)
        {
        }

        protected virtual void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
        }
    }
}
