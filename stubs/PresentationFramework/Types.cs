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
}
