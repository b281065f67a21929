// Runtime stand-in for WPF's PresentationFramework (Mono has no WPF): the element types of the
// CRR's windows' fields that Types.cs lacks (room layout and combine windows, control panel, configuration wizard
// and its channel strips), so that the CRR, whose methods touch those windows, loads under Mono.
// Nothing here draws: WPF windows do not run on this machine.

namespace System.Windows.Controls
{
    public class CheckBox : System.Windows.Controls.Primitives.ToggleButton
    {
    }

    public class RadioButton : System.Windows.Controls.Primitives.ToggleButton
    {
    }

    public class ColumnDefinition : DependencyObject
    {
        public GridLength Width { get; set; }
    }
}

namespace System.Windows.Shapes
{
    public sealed class Polygon : Shape
    {
    }
}
