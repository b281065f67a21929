// Runtime stand-in for WPF's PresentationFramework (Mono has no WPF): the element types of the
// CRR's windows' fields (room layout and combine windows, control panel, configuration wizard
// and its channel strips), so that the CRR, whose methods touch those windows, loads under Mono.
// Nothing here draws: WPF windows do not run on this machine.

namespace System.Windows.Controls
{
    public class Border : FrameworkElement
    {
    }

    public class Button : ContentControl
    {
    }

    public class CheckBox : ContentControl
    {
    }

    public class RadioButton : ContentControl
    {
    }

    public class Label : ContentControl
    {
    }

    public class ComboBox : Control
    {
    }

    public class TextBox : Control
    {
    }

    public class TextBlock : FrameworkElement
    {
    }

    public class Grid : FrameworkElement
    {
    }

    public class StackPanel : FrameworkElement
    {
    }

    public class RowDefinition : DependencyObject
    {
    }

    public class ColumnDefinition : DependencyObject
    {
    }
}

namespace System.Windows.Shapes
{
    public sealed class Polygon : FrameworkElement
    {
    }
}
