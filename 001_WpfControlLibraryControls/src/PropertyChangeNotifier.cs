/*
 * Lets code be told when a dependency property or property path on another object changes. All
 * three constructors end in the PropertyPath one, which binds this object's own Value one-way to
 * that path on the source. Each new value pushed by the binding runs OnPropertyChanged, which
 * raises ValueChanged. The source is held weakly here, but the binding keeps it alive until
 * Dispose clears it.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace WpfControlLibrary.Controls
{
    public class PropertyChangeNotifier : DependencyObject, IDisposable
    {
        // Using a DependencyProperty as the backing store for Value.This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                "Value",
                typeof(object),
                typeof(PropertyChangeNotifier),
                new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// Read only by PropertySource. The link that keeps the source alive is the binding, not
        /// this field.
        /// </summary>
        private WeakReference<DependencyObject> propertySource;

        public PropertyChangeNotifier(DependencyObject propertySource, string path)
            : this(propertySource, new PropertyPath(path))
        {
        }

        public PropertyChangeNotifier(DependencyObject propertySource, DependencyProperty property)
            : this(propertySource, new PropertyPath(property))
        {
        }

        public PropertyChangeNotifier(DependencyObject propertySource, PropertyPath propertyPath)
        {
            if (propertySource == null)
            {
                throw new ArgumentNullException("propertySource");
            }
            if (propertyPath == null)
            {
                throw new ArgumentNullException("propertyPath");
            }
            this.propertySource = new WeakReference<DependencyObject>(propertySource);
            Binding binding = new Binding();
            binding.Path = propertyPath;
            binding.Mode = BindingMode.OneWay;
            binding.Source = propertySource;
            // From here on, each change at the path writes Value and so runs OnPropertyChanged.
            BindingOperations.SetBinding(this, ValueProperty, binding);
        }

        public DependencyObject PropertySource
        {
            get
            {
                DependencyObject result;
                // TryGetTarget leaves result null once the source has been collected, so callers
                // must handle a null return.
                this.propertySource.TryGetTarget(out result);
                return result;
            }
        }

        public event EventHandler ValueChanged;

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        // Make sure the event is raised each time the DependencyProperty value changes.
        private static void OnPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // WPF runs this callback only when the new value differs from the old, so assigning
            // the same object again raises no event.
            PropertyChangeNotifier notifier = (PropertyChangeNotifier)source;
            if (notifier.ValueChanged != null)
            {
                notifier.ValueChanged(notifier, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            // Clear the binding, so the source object is no longer referenced.
            BindingOperations.ClearBinding(this, ValueProperty);
        }
    }
}
