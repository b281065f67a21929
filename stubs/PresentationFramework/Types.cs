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

        public string Name { get; set; }
        public object Tag { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public double MinWidth { get; set; }
        public double MaxHeight { get; set; } = double.PositiveInfinity;
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>An element that is not laid out has no size.</summary>
        public double ActualWidth
        {
            get { return 0; }
        }

        public double ActualHeight
        {
            get { return 0; }
        }

        public event SizeChangedEventHandler SizeChanged;
        public event RoutedEventHandler Loaded;

        /// <summary>The named element of the window's markup: its field of that name (see Application.LoadComponent).</summary>
        public object FindName(string name)
        {
            Reflection.FieldInfo field = GetType().GetField(name, Reflection.BindingFlags.Instance | Reflection.BindingFlags.Public | Reflection.BindingFlags.NonPublic);
            return field != null ? field.GetValue(this) : null;
        }

        /// <summary>Bindings are kept but not evaluated: nothing reads the element here.</summary>
        public System.Windows.Data.BindingExpressionBase SetBinding(DependencyProperty dp, System.Windows.Data.BindingBase binding)
        {
            return System.Windows.Data.BindingOperations.SetBinding(this, dp, binding);
        }
    }

    /// <summary>The application object: one per process, on the designer's UI thread, whose dispatcher
    /// the property panel posts its refreshes to and the beam array its module count.</summary>
    public class Application : System.Windows.Threading.DispatcherObject
    {
        static Application current;

        Application()
        {
            // Queued work that fails on the application's dispatcher is the application's unhandled exception.
            Dispatcher.UnhandledException += (sender, e) => DispatcherUnhandledException?.Invoke(this, e);
        }

        /// <summary>Made on the thread that first asks for it; when a thread without WinForms windows
        /// asks while such windows are open, on their thread (the UI thread).</summary>
        public static Application Current
        {
            get
            {
                System.Windows.Forms.FormCollection windows = System.Windows.Forms.Application.OpenForms;
                if (current == null && !(System.Threading.SynchronizationContext.Current is System.Windows.Forms.WindowsFormsSynchronizationContext)
                    && windows.Count > 0 && windows[0].InvokeRequired)
                {
                    windows[0].Invoke(new Action(() => current = current ?? new Application()));
                }
                return current ?? (current = new Application());
            }
        }

        public event System.Windows.Threading.DispatcherUnhandledExceptionEventHandler DispatcherUnhandledException;

        /// <summary>
        /// Loads a window's markup. The markup is not laid out here (there is no WPF to show it); the
        /// window's named elements, the fields of element types that its markup declares (WPF
        /// elements and the Windows Forms controls it hosts), are made as plain empty elements, so
        /// that the window's own code finds them. A named root element is the window itself. The
        /// object that the markup makes the root's DataContext (a wizard's view model) is made too.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            foreach (Reflection.FieldInfo field in component.GetType().GetFields(Reflection.BindingFlags.Instance | Reflection.BindingFlags.NonPublic | Reflection.BindingFlags.DeclaredOnly))
            {
                if (!field.IsAssembly || field.GetValue(component) != null
                    || !typeof(DependencyObject).IsAssignableFrom(field.FieldType) && !typeof(System.Windows.Forms.Control).IsAssignableFrom(field.FieldType))
                {
                    continue;
                }
                if (field.FieldType == component.GetType())
                {
                    field.SetValue(component, component);
                }
                else if (!field.FieldType.IsAbstract && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            object dataContext = MarkupDataContext(component.GetType().Assembly, resourceLocator);
            if (dataContext != null)
            {
                ((FrameworkElement)component).DataContext = dataContext;
            }
        }

        /// <summary>
        /// The object of the program's own type that the compiled markup (the .baml resource of the
        /// assembly's .g.resources) puts in the root's DataContext property element, or null. The
        /// records are stepped over by their lengths: most give theirs (7-bit encoded, counting
        /// itself) after their type byte; the record types listed here have fixed lengths.
        /// </summary>
        private static object MarkupDataContext(Reflection.Assembly assembly, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            IO.Stream resources = assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources");
            IO.Stream baml = resources == null ? null
                : new System.Resources.ResourceSet(resources).GetObject(IO.Path.ChangeExtension(path.Substring(path.IndexOf(";component/", StringComparison.Ordinal) + 11), ".baml")) as IO.Stream;
            if (baml == null)
            {
                return null;
            }
            var fixedLengths = new Collections.Generic.Dictionary<byte, int> { { 1, 6 }, { 2, 0 }, { 3, 3 }, { 4, 0 }, { 7, 2 }, { 8, 0 }, { 11, 2 }, { 12, 0 }, { 13, 2 }, { 14, 0 }, { 34, 4 }, { 35, 6 }, { 37, 4 }, { 42, 0 }, { 43, 0 }, { 45, 4 }, { 46, 2 }, { 53, 8 }, { 54, 4 } };
            var assemblies = new Collections.Generic.Dictionary<short, string>();
            var types = new Collections.Generic.Dictionary<short, string>();
            var properties = new Collections.Generic.Dictionary<short, string>();
            IO.BinaryReader reader = new IO.BinaryReader(baml);
            baml.Position = 4 + reader.ReadInt32() + 12; // the signature's length and text, then three versions
            int depth = 0;
            bool inDataContext = false;
            while (baml.Position < baml.Length)
            {
                byte record = reader.ReadByte();
                long end = baml.Position;
                int length;
                if (!fixedLengths.TryGetValue(record, out length))
                {
                    for (int shift = 0, b = 0x80; b >= 0x80; shift += 7)
                    {
                        b = reader.ReadByte();
                        length |= (b & 0x7F) << shift;
                    }
                }
                switch (record)
                {
                    case 28: // an assembly: id, name
                        assemblies[reader.ReadInt16()] = reader.ReadString();
                        break;
                    case 29: // a type: id, assembly id, name
                        short type = reader.ReadInt16();
                        short typeAssembly = (short)(reader.ReadInt16() & 0xFFF);
                        types[type] = reader.ReadString() + (assemblies.ContainsKey(typeAssembly) ? ", " + assemblies[typeAssembly] : "");
                        break;
                    case 31: // a property: id, owner type, usage, name
                        short property = reader.ReadInt16();
                        reader.ReadBytes(3);
                        properties[property] = reader.ReadString();
                        break;
                    case 7: // a property element starts
                        string name;
                        inDataContext = depth == 1 && properties.TryGetValue(reader.ReadInt16(), out name) && name == "DataContext";
                        break;
                    case 3: // an element starts
                        short elementType = reader.ReadInt16();
                        if (inDataContext && depth == 1)
                        {
                            return Activator.CreateInstance(Type.GetType(types[elementType], true));
                        }
                        depth++;
                        break;
                    case 4: // an element ends
                        depth--;
                        break;
                }
                baml.Position = end + length;
            }
            return null;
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
        public string Title { get; set; }
        public bool ShowInTaskbar { get; set; } = true;
        public WindowStartupLocation WindowStartupLocation { get; set; }
        public WindowState WindowState { get; set; }
        public WindowStyle WindowStyle { get; set; } = WindowStyle.SingleBorderWindow;
        public SizeToContent SizeToContent { get; set; }
        public double Left { get; set; } = double.NaN;
        public double Top { get; set; } = double.NaN;
        public System.Windows.Media.ImageSource Icon { get; set; }
        public Window Owner { get; set; }
        public ResizeMode ResizeMode { get; set; } = ResizeMode.CanResize;

        /// <summary>A window that is not shown is not the active one.</summary>
        public bool IsActive
        {
            get { return false; }
        }

        /// <summary>The bounds of a window that was never shown.</summary>
        public Rect RestoreBounds
        {
            get { return Rect.Empty; }
        }

        public event System.ComponentModel.CancelEventHandler Closing;

        /// <summary>A window that never opens has nothing to close.</summary>
        public void Close()
        {
        }

        public void Hide()
        {
        }

        /// <summary>A window that is not shown is not dragged.</summary>
        public void DragMove()
        {
        }

        protected virtual void OnActivated(EventArgs e)
        {
        }

        protected virtual void OnClosed(EventArgs e)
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
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register("Background", typeof(System.Windows.Media.Brush), typeof(Control));

        public Thickness Padding { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : ContentControl
    {
    }

    // The room layouts a CRR's saved room state is read back into (the project file reader names it).
    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas));
        public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas));

        public static void SetLeft(UIElement element, double length)
        {
            element.SetValue(LeftProperty, length);
        }

        public static void SetTop(UIElement element, double length)
        {
            element.SetValue(TopProperty, length);
        }
    }

    // The named elements of GPRC's room windows (their fields): the block touches those windows
    // when its properties change, so their types load.
    public class Panel : FrameworkElement
    {
        public UIElementCollection Children { get; } = new UIElementCollection();
        public System.Windows.Media.Brush Background { get; set; }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.RegisterAttached("Column", typeof(int), typeof(Grid));
        public static readonly DependencyProperty RowProperty = DependencyProperty.RegisterAttached("Row", typeof(int), typeof(Grid));

        public ColumnDefinitionCollection ColumnDefinitions { get; } = new ColumnDefinitionCollection();
        public RowDefinitionCollection RowDefinitions { get; } = new RowDefinitionCollection();

        public static void SetColumn(UIElement element, int value)
        {
            element.SetValue(ColumnProperty, value);
        }

        public static void SetRow(UIElement element, int value)
        {
            element.SetValue(RowProperty, value);
        }
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class Border : Decorator
    {
    }

    public class Image : FrameworkElement
    {
    }

    public class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBlock));

        public string Text { get; set; }
        public System.Windows.Media.Brush Foreground { get; set; }
    }

    public class TextBox : System.Windows.Controls.Primitives.TextBoxBase
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBox));

        public string Text { get; set; }
        public TextWrapping TextWrapping { get; set; }
    }

    public class Button : System.Windows.Controls.Primitives.ButtonBase
    {
        public bool IsDefault { get; set; }
        public bool IsCancel { get; set; }
    }

    public class Label : ContentControl
    {
    }

    public class ComboBox : System.Windows.Controls.Primitives.Selector
    {
    }

    public class Slider : System.Windows.Controls.Primitives.RangeBase
    {
    }

    public sealed class RowDefinition : FrameworkContentElement
    {
        public GridLength Height { get; set; }
    }
}

namespace System.Windows
{
    public class FrameworkContentElement : DependencyObject
    {
        public event RoutedEventHandler Loaded;
    }
}

namespace System.Windows.Shapes
{
    // The type of node fields (CRR's room outlines): nodes load, and files that hold them are read and written.
    public sealed class Path : Shape
    {
    }
}
