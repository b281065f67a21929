// Runtime stand-in for WPF's PresentationFramework (Mono has no WPF): the element, control and
// window base types that the designer's WPF windows derive from, so that the main window, which
// holds such windows in its fields, loads under Mono. Nothing here draws: WPF windows do not run
// on this machine.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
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
}

namespace System.Windows.Shapes
{
    // The type of node fields (CRR's room outlines): nodes load, and files that hold them are read and written.
    public sealed class Path : FrameworkElement
    {
    }
}
