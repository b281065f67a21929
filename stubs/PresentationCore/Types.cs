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
    }

    public sealed class RectangleGeometry
    {
    }
}

namespace System.Windows
{
    public class UIElement : System.Windows.Media.Visual
    {
    }
}
