// Runtime stand-in for WPF's PresentationFramework (Mono has no WPF): the element, control and
// window base types that the designer's WPF windows derive from, so that the main window, which
// holds such windows in its fields, loads under Mono. Nothing here draws: WPF windows do not run
// on this machine.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
        /// <summary>The object a window's bindings read (a wizard's view model).</summary>
        public object DataContext { get; set; }
    }

    /// <summary>The application object: one per process, on the thread that first asks for it (the
    /// designer's UI thread), whose dispatcher the property panel posts its refreshes to.</summary>
    public class Application : System.Windows.Threading.DispatcherObject
    {
        static Application current;

        Application()
        {
            // Mono's DispatcherObject leaves its thread unset (its Dispatcher is then null); the
            // object belongs to the thread that makes it, as in WPF.
            System.Windows.Threading.Dispatcher dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            System.Reflection.FieldInfo thread = typeof(System.Windows.Threading.DispatcherObject).GetField("base_thread",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (thread != null && Dispatcher == null)
                thread.SetValue(this, System.Threading.Thread.CurrentThread);
        }

        public static Application Current
        {
            get { return current ?? (current = new Application()); }
        }

        /// <summary>The program's open WPF windows: none, since WPF windows do not open here.</summary>
        public WindowCollection Windows
        {
            get { return new WindowCollection(); }
        }
    }

    public sealed class WindowCollection : System.Collections.IEnumerable
    {
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new Window[0].GetEnumerator();
        }
    }

    public class Window : System.Windows.Controls.ContentControl
    {
        /// <summary>A window that never opens has nothing to close.</summary>
        public void Close()
        {
        }

        /// <summary>Showing a window does nothing: there is no WPF here (a block's Open calls it).</summary>
        public void Show()
        {
        }

        public bool Activate()
        {
            return false;
        }

        /// <summary>A dialog that cannot be displayed is not accepted: false, as when the user cancels it.</summary>
        public bool? ShowDialog()
        {
            return false;
        }

        public event EventHandler Closed;
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
    }

    public class UserControl : ContentControl
    {
    }

    // The room layouts a CRR's saved room state is read back into (the project file reader names it).
    public class Canvas : FrameworkElement
    {
    }

    // The named elements of GPRC's room windows (their fields): the block touches those windows
    // when its properties change, so their types load.
    public class Panel : FrameworkElement
    {
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class Border : FrameworkElement
    {
    }

    public class Image : FrameworkElement
    {
    }

    public class TextBlock : FrameworkElement
    {
    }

    public class TextBox : Control
    {
        public string Text { get; set; }
    }

    public class Button : ContentControl
    {
    }

    public class Label : ContentControl
    {
    }

    public class ComboBox : Control
    {
    }

    public class Slider : Control
    {
    }

    public sealed class RowDefinition : FrameworkContentElement
    {
    }
}

namespace System.Windows
{
    public class FrameworkContentElement : DependencyObject
    {
    }
}

namespace System.Windows.Shapes
{
    // The type of node fields (CRR's room outlines): nodes load, and files that hold them are read and written.
    public sealed class Path : FrameworkElement
    {
    }
}
