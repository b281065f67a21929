// Runtime stand-in for WPF's PresentationFramework (Mono has no WPF): the window settings, layout, control,
// binding and text types that the block windows (meter, echo canceller, USB, VoIP, PSTN, logic gates,
// parameter set recall, CRR, room combiner, enhanced AGC, beam array, microphones), the windows of their
// menus (wizards, dialers, Dante transmit flows, logic count prompt) and the AEC update, wire colour, issue
// report and Dante domain login windows load, so that a double click on such a block, or the menu, makes
// its window as WPF would, without showing it. Nothing here draws or lays out: WPF windows do not run on
// this machine.

namespace System.Windows
{
    public enum WindowStartupLocation
    {
        Manual,
        CenterScreen,
        CenterOwner
    }

    public enum WindowState
    {
        Normal,
        Minimized,
        Maximized
    }

    public enum ResizeMode
    {
        NoResize,
        CanMinimize,
        CanResize,
        CanResizeWithGrip
    }

    public enum WindowStyle
    {
        None,
        SingleBorderWindow,
        ThreeDBorderWindow,
        ToolWindow
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch
    }

    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom,
        Stretch
    }

    public struct Thickness
    {
        public Thickness(double uniformLength)
            : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public enum GridUnitType
    {
        Auto,
        Pixel,
        Star
    }

    public struct GridLength
    {
        public GridLength(double pixels)
            : this(pixels, GridUnitType.Pixel)
        {
        }

        /// <summary>
        /// Unlike WPF, which throws an ArgumentException for a NaN, infinite or negative value,
        /// this stub keeps any value and unit unchecked.
        /// </summary>
        public GridLength(double value, GridUnitType type)
        {
            Value = value;
            GridUnitType = type;
        }

        public static GridLength Auto
        {
            get { return new GridLength(1, GridUnitType.Auto); }
        }

        public double Value { get; }
        public GridUnitType GridUnitType { get; }
    }

    public static class SystemParameters
    {
        /// <summary>The screen's area outside the task bar.</summary>
        public static Rect WorkArea
        {
            get
            {
                // WPF gives the work area in device-independent units; this stub gives the primary
                // screen's Windows Forms working area in pixels, so the two differ when the
                // display is scaled.
                System.Drawing.Rectangle area = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                return new Rect(area.X, area.Y, area.Width, area.Height);
            }
        }
    }

    public class SizeChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);

    [Flags]
    public enum FrameworkPropertyMetadataOptions
    {
        None = 0,
        AffectsMeasure = 1,
        AffectsArrange = 2,
        AffectsParentMeasure = 4,
        AffectsParentArrange = 8,
        AffectsRender = 16,
        Inherits = 32,
        BindsTwoWayByDefault = 256
    }

    public class FrameworkPropertyMetadata : PropertyMetadata
    {
        /// <summary>
        /// The options flags are dropped in this stub, unlike WPF, which keeps them in the
        /// metadata. Only the default value and the callbacks reach the base.
        /// </summary>
        public FrameworkPropertyMetadata(object defaultValue, FrameworkPropertyMetadataOptions flags)
            : base(defaultValue)
        {
        }

        public FrameworkPropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
            : base(defaultValue, propertyChangedCallback)
        {
        }

        public FrameworkPropertyMetadata(object defaultValue, FrameworkPropertyMetadataOptions flags, PropertyChangedCallback propertyChangedCallback)
            : base(defaultValue, propertyChangedCallback)
        {
        }

        public FrameworkPropertyMetadata(object defaultValue, FrameworkPropertyMetadataOptions flags, PropertyChangedCallback propertyChangedCallback, CoerceValueCallback coerceValueCallback)
            : base(defaultValue, propertyChangedCallback, coerceValueCallback)
        {
        }
    }

    // The row style of the Dante transmit routing window: its setters are kept, not applied.
    public abstract class SetterBase
    {
    }

    public sealed class Setter : SetterBase
    {
        public Setter(DependencyProperty property, object value)
        {
            Property = property;
            Value = value;
        }

        public DependencyProperty Property { get; set; }
        public object Value { get; set; }
    }

    public sealed class SetterBaseCollection : Collections.ObjectModel.Collection<SetterBase>
    {
    }

    public class Style
    {
        public Style(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; set; }
        public SetterBaseCollection Setters { get; } = new SetterBaseCollection();
    }

    public sealed class PropertyPath
    {
        /// <summary>
        /// WPF treats this argument as the single path parameter of the path "(0)". This stub keeps
        /// the argument's text as the path instead, so a DependencyProperty gives its name.
        /// </summary>
        public PropertyPath(object parameter)
        {
            Path = Convert.ToString(parameter);
        }

        /// <summary>
        /// The path parameters are ignored here. WPF keeps them to resolve "(0)"-style references
        /// in the path.
        /// </summary>
        public PropertyPath(string path, params object[] pathParameters)
        {
            Path = path;
        }

        public string Path { get; set; }
    }
}

namespace System.Windows.Markup
{
    // The style event setters of the windows' markup; the markup is not read here.
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}

namespace System.Windows.Controls
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    public enum Dock
    {
        Left,
        Top,
        Right,
        Bottom
    }

    public enum ScrollBarVisibility
    {
        Disabled,
        Auto,
        Hidden,
        Visible
    }

    public class UIElementCollection : Collections.IEnumerable
    {
        private readonly Collections.Generic.List<UIElement> items = new Collections.Generic.List<UIElement>();

        /// <summary>
        /// A null element is added here, unlike WPF, which throws an ArgumentNullException. The
        /// element also gets no parent.
        /// </summary>
        public int Add(UIElement element)
        {
            items.Add(element);
            return items.Count - 1;
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public UIElement this[int index]
        {
            get { return items[index]; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public void Clear()
        {
            items.Clear();
        }

        public Collections.IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public sealed class ColumnDefinitionCollection : Collections.ObjectModel.Collection<ColumnDefinition>
    {
    }

    public sealed class RowDefinitionCollection : Collections.ObjectModel.Collection<RowDefinition>
    {
    }

    public class Decorator : FrameworkElement
    {
        public UIElement Child { get; set; }
    }

    public class Viewbox : Decorator
    {
    }

    public class DockPanel : Panel
    {
        public static readonly DependencyProperty DockProperty = DependencyProperty.RegisterAttached("Dock", typeof(Dock), typeof(DockPanel));

        public static void SetDock(UIElement element, Dock dock)
        {
            element.SetValue(DockProperty, dock);
        }
    }

    public class ScrollViewer : ContentControl
    {
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        public double HorizontalOffset { get; private set; }

        /// <summary>
        /// In WPF the offset is clamped to the scrollable width and takes effect after layout. This
        /// stub sets HorizontalOffset at once, unclamped.
        /// </summary>
        public void ScrollToHorizontalOffset(double offset)
        {
            HorizontalOffset = offset;
        }
    }

    public class HeaderedContentControl : ContentControl
    {
        public object Header { get; set; }
    }

    public class GroupBox : HeaderedContentControl
    {
    }

    public class ItemCollection : Collections.IEnumerable
    {
        private readonly Collections.ArrayList items = new Collections.ArrayList();

        /// <summary>
        /// Unlike WPF, which throws an InvalidOperationException once ItemsSource is set, this stub
        /// adds the item anyway. Items here never reflects ItemsSource.
        /// </summary>
        public int Add(object item)
        {
            return items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public int Count
        {
            get { return items.Count; }
        }

        public Collections.IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ItemsControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(Collections.IEnumerable), typeof(ItemsControl));

        public ItemCollection Items { get; } = new ItemCollection();
        public Collections.IEnumerable ItemsSource { get; set; }
        public string DisplayMemberPath { get; set; }

        /// <summary>
        /// Adding to or clearing Items does not call this here, unlike WPF, which calls it on each
        /// change.
        /// </summary>
        protected virtual void OnItemsChanged(Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
        }
    }

    public class ListBox : System.Windows.Controls.Primitives.Selector
    {
    }

    public class TabControl : System.Windows.Controls.Primitives.Selector
    {
    }

    public class DataGrid : System.Windows.Controls.Primitives.Selector
    {
        public bool AutoGenerateColumns { get; set; } = true;
        public bool IsReadOnly { get; set; }
        public bool CanUserAddRows { get; set; } = true;
        public Style RowStyle { get; set; }
        public Collections.ObjectModel.ObservableCollection<DataGridColumn> Columns { get; } = new Collections.ObjectModel.ObservableCollection<DataGridColumn>();
    }

    public abstract class DataGridColumn : DependencyObject
    {
        public object Header { get; set; }
    }

    public abstract class DataGridBoundColumn : DataGridColumn
    {
        public System.Windows.Data.BindingBase Binding { get; set; }
    }

    public class DataGridTextColumn : DataGridBoundColumn
    {
    }

    public class DataGridRow : Control
    {
    }

    // The domain manager login's password: kept as set; PasswordChanged is heard when it is set.
    public sealed class PasswordBox : Control
    {
        private string password = string.Empty;

        public string Password
        {
            get { return password; }
            set
            {
                password = value;
                PasswordChanged?.Invoke(this, new RoutedEventArgs { Source = this, OriginalSource = this });
            }
        }

        public event RoutedEventHandler PasswordChanged;
    }

    public class TabItem : ContentControl
    {
    }

    public class TreeView : ItemsControl
    {
    }

    public class ProgressBar : System.Windows.Controls.Primitives.RangeBase
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;
    }

    public class ToggleButton : ButtonBase
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ToggleButton));

        public bool? IsChecked { get; set; } = false;
    }

    public class RangeBase : Control
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 1;
        /// <summary>
        /// In WPF, Value is coerced into the range from Minimum to Maximum. Here, any value is kept
        /// as set.
        /// </summary>
        public double Value { get; set; }
        public double SmallChange { get; set; } = 0.1;
    }

    public class Selector : ItemsControl
    {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(Selector));

        public int SelectedIndex { get; set; } = -1;
    }

    public class TextBoxBase : Control
    {
        public bool IsReadOnly { get; set; }
        public bool AcceptsReturn { get; set; }
        public System.Windows.Controls.ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
    }

    public enum TickPlacement
    {
        None,
        TopLeft,
        BottomRight,
        Both
    }

    public class TickBar : FrameworkElement
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100;
    }
}

namespace System.Windows.Data
{
    public enum BindingMode
    {
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource,
        Default
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
    }

    public interface IMultiValueConverter
    {
        object Convert(object[] values, Type targetType, object parameter, Globalization.CultureInfo culture);
        object[] ConvertBack(object value, Type[] targetTypes, object parameter, Globalization.CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public string StringFormat { get; set; }
    }

    public enum UpdateSourceTrigger
    {
        Default,
        PropertyChanged,
        LostFocus,
        Explicit
    }

    public class Binding : BindingBase
    {
        public Binding()
        {
        }

        public Binding(string path)
        {
            Path = new PropertyPath(path);
        }

        public PropertyPath Path { get; set; }
        public object Source { get; set; }
        public BindingMode Mode { get; set; } = BindingMode.Default;
        public IValueConverter Converter { get; set; }
        public UpdateSourceTrigger UpdateSourceTrigger { get; set; }
    }

    // The CRR wizard's row visibility, from the row's number and the count.
    public class MultiBinding : BindingBase
    {
        public Collections.ObjectModel.Collection<BindingBase> Bindings { get; } = new Collections.ObjectModel.Collection<BindingBase>();
        public IMultiValueConverter Converter { get; set; }
        public bool NotifyOnSourceUpdated { get; set; }
    }

    public class BindingExpressionBase
    {
        /// <summary>Nothing is edited in a window that is not shown, so there is no value to send back.</summary>
        public void UpdateSource()
        {
        }
    }

    public sealed class BindingExpression : BindingExpressionBase
    {
        internal BindingExpression(BindingBase binding)
        {
            ParentBindingBase = binding;
        }

        public BindingBase ParentBindingBase { get; }
    }

    /// <summary>Keeps each element's bindings by property; they are not evaluated here.</summary>
    public static class BindingOperations
    {
        private static readonly Runtime.CompilerServices.ConditionalWeakTable<DependencyObject, Collections.Generic.Dictionary<DependencyProperty, BindingExpression>> bindings =
            new Runtime.CompilerServices.ConditionalWeakTable<DependencyObject, Collections.Generic.Dictionary<DependencyProperty, BindingExpression>>();

        public static BindingExpressionBase SetBinding(DependencyObject target, DependencyProperty dp, BindingBase binding)
        {
            BindingExpression expression = new BindingExpression(binding);
            bindings.GetOrCreateValue(target)[dp] = expression;
            return expression;
        }

        public static void ClearBinding(DependencyObject target, DependencyProperty dp)
        {
            Collections.Generic.Dictionary<DependencyProperty, BindingExpression> byProperty;
            if (bindings.TryGetValue(target, out byProperty))
            {
                byProperty.Remove(dp);
            }
        }

        /// <summary>
        /// WPF returns null when the property's binding is not a plain Binding, such as a
        /// MultiBinding. This stub returns the stored expression for any kind of binding.
        /// </summary>
        public static BindingExpression GetBindingExpression(DependencyObject target, DependencyProperty dp)
        {
            Collections.Generic.Dictionary<DependencyProperty, BindingExpression> byProperty;
            BindingExpression expression;
            return bindings.TryGetValue(target, out byProperty) && byProperty.TryGetValue(dp, out expression) ? expression : null;
        }
    }
}

namespace System.Windows.Documents
{
    public abstract class TextElement : FrameworkContentElement
    {
        public System.Windows.Media.Brush Foreground { get; set; }
    }

    public abstract class Inline : TextElement
    {
        public TextDecorationCollection TextDecorations { get; set; }
    }

    public sealed class Run : Inline
    {
        public Run(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }

    public sealed class LineBreak : Inline
    {
    }

    public class TextElementCollection<TextElementType> : Collections.IEnumerable where TextElementType : TextElement
    {
        private readonly Collections.Generic.List<TextElementType> items = new Collections.Generic.List<TextElementType>();

        public void Add(TextElementType item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        public Collections.IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public sealed class InlineCollection : TextElementCollection<Inline>
    {
    }

    public class Span : Inline
    {
        public InlineCollection Inlines { get; } = new InlineCollection();
    }

    public class Hyperlink : Span
    {
        public Uri NavigateUri { get; set; }

        public event System.Windows.Navigation.RequestNavigateEventHandler RequestNavigate;
    }
}

namespace System.Windows.Navigation
{
    public class RequestNavigateEventArgs : RoutedEventArgs
    {
        public Uri Uri { get; set; }
    }

    public delegate void RequestNavigateEventHandler(object sender, RequestNavigateEventArgs e);
}

namespace System.Windows.Shapes
{
    public abstract class Shape : FrameworkElement
    {
        public System.Windows.Media.Brush Stroke { get; set; }
        public System.Windows.Media.Brush Fill { get; set; }
    }

    public sealed class Rectangle : Shape
    {
    }
}
