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

    /// <summary>
    /// The application object: the designer asks it for the dispatcher of the window thread
    /// (the property panel refreshes through it) and for its open WPF windows. The designer's
    /// start makes none, so the first use (on the window thread) makes it.
    /// </summary>
    public class Application : System.Windows.Threading.DispatcherObject
    {
        private static Application current;

        public static Application Current
        {
            get { return current ?? (current = new Application()); }
        }

        public Application()
        {
            // Makes the dispatcher of this thread, which the Dispatcher property then finds.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.VerifyAccess();
            Windows = new WindowCollection();
            if (current == null)
                current = this;
        }

        /// <summary>The open WPF windows: none open here.</summary>
        public WindowCollection Windows { get; private set; }
    }

    public sealed class WindowCollection : System.Collections.ICollection
    {
        private readonly System.Collections.ArrayList windows = new System.Collections.ArrayList();

        public int Count { get { return windows.Count; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return windows; } }

        public void CopyTo(Array array, int index)
        {
            windows.CopyTo(array, index);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return windows.GetEnumerator();
        }
    }

    public class Window : System.Windows.Controls.ContentControl
    {
        /// <summary>A window that never opens has nothing to close.</summary>
        public void Close()
        {
        }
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
