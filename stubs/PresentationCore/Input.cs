// Runtime stand-in for WPF's PresentationCore (Mono has no WPF): the routed events, input event types,
// focus, text and icon helpers that the block windows (meter, PSTN, USB, VoIP, logic gates, CRR, beam
// array, microphones), the logic count prompt and the issue report window load. Nothing raises the
// events: no WPF element is shown on this machine.

namespace System.Windows
{
    public interface IInputElement
    {
    }

    public class RoutedEventArgs : EventArgs
    {
        public object Source { get; set; }
        public object OriginalSource { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum SizeToContent
    {
        Manual,
        Width,
        Height,
        WidthAndHeight
    }

    public enum TextWrapping
    {
        WrapWithOverflow,
        NoWrap,
        Wrap
    }

    public sealed class TextDecorationCollection
    {
    }

    public static class TextDecorations
    {
        public static TextDecorationCollection Underline { get; } = new TextDecorationCollection();
    }
}

namespace System.Windows.Input
{
    public enum MouseButton
    {
        Left,
        Middle,
        Right,
        XButton1,
        XButton2
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        public Key Key { get; set; }
    }

    public class MouseEventArgs : RoutedEventArgs
    {
        /// <summary>Where the mouse is over the element; no element is shown here.</summary>
        public Point GetPosition(IInputElement relativeTo)
        {
            return new Point();
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public MouseButton ChangedButton { get; set; }
    }

    public class MouseWheelEventArgs : MouseEventArgs
    {
        public int Delta { get; set; }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
    public delegate void MouseWheelEventHandler(object sender, MouseWheelEventArgs e);

    // The element that takes the keyboard first when a window opens (the logic count prompt's box).
    public static class FocusManager
    {
        public static readonly DependencyProperty FocusedElementProperty = DependencyProperty.RegisterAttached("FocusedElement", typeof(IInputElement), typeof(FocusManager));

        public static void SetFocusedElement(DependencyObject element, IInputElement value)
        {
            element.SetValue(FocusedElementProperty, value);
        }
    }

    public static class Mouse
    {
        /// <summary>An element that is not shown cannot take the mouse.</summary>
        public static bool Capture(IInputElement element)
        {
            return false;
        }
    }
}

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
    }

    public sealed class BitmapSizeOptions
    {
        public static BitmapSizeOptions FromEmptyOptions()
        {
            return new BitmapSizeOptions();
        }
    }
}

namespace System.Windows.Interop
{
    public static class Imaging
    {
        /// <summary>The window icon made from the main window's icon: an image that no window shows here.</summary>
        public static System.Windows.Media.Imaging.BitmapSource CreateBitmapSourceFromHIcon(IntPtr icon, Int32Rect sourceRect, System.Windows.Media.Imaging.BitmapSizeOptions sizeOptions)
        {
            return new IconSource();
        }

        private sealed class IconSource : System.Windows.Media.Imaging.BitmapSource
        {
        }
    }
}
