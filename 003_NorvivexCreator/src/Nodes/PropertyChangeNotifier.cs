using System;
using System.Windows;
using System.Windows.Data;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Tells when a dependency property of an element changes (ValueChanged), for properties
    /// that have no change event of their own: it binds its own Value to the property.
    /// </summary>
    public sealed class PropertyChangeNotifier : DependencyObject, IDisposable
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(PropertyChangeNotifier),
            new FrameworkPropertyMetadata(null, OnValueChanged));

        public PropertyChangeNotifier(DependencyObject source, DependencyProperty property)
        {
            BindingOperations.SetBinding(this, ValueProperty, new Binding
            {
                Path = new PropertyPath(property),
                Source = source,
                Mode = BindingMode.OneWay,
            });
        }

        public event EventHandler ValueChanged;

        /// <summary>The watched property's value.</summary>
        public object Value
        {
            get { return GetValue(ValueProperty); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyChangeNotifier notifier = (PropertyChangeNotifier)d;
            notifier.ValueChanged?.Invoke(notifier, EventArgs.Empty);
        }

        public void Dispose()
        {
            BindingOperations.ClearBinding(this, ValueProperty);
        }
    }
}
