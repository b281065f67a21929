// Stand-in for Xceed.Wpf.Toolkit.Primitives.UpDownBase<T> of the Xceed WPF Toolkit: a plain WPF
// TextBox holding a bindable Value kept within Minimum..Maximum. Up/Down keys and the mouse wheel
// step it by Increment; typed text is taken on Enter or when the box loses focus.
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit.Primitives
{
    public abstract class UpDownBase<T> : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(T), typeof(UpDownBase<T>),
                new FrameworkPropertyMetadata(default(T), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(T), typeof(UpDownBase<T>),
                new PropertyMetadata(default(T), OnLimitChanged));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(T), typeof(UpDownBase<T>),
                new PropertyMetadata(default(T), OnLimitChanged));

        public static readonly DependencyProperty IncrementProperty =
            DependencyProperty.Register("Increment", typeof(T), typeof(UpDownBase<T>), new PropertyMetadata(default(T)));

        public static readonly DependencyProperty FormatStringProperty =
            DependencyProperty.Register("FormatString", typeof(string), typeof(UpDownBase<T>),
                new PropertyMetadata(string.Empty, OnLimitChanged));

        // The text last written from Value; unchanged text is not parsed back, so a rounded
        // display (FormatString "F1") does not round the Value.
        private string shownText;

        public T Value
        {
            get => (T)this.GetValue(ValueProperty);
            set => this.SetValue(ValueProperty, value);
        }

        /// <summary>Lowest allowed Value; null means no lower bound.</summary>
        public T Minimum
        {
            get => (T)this.GetValue(MinimumProperty);
            set => this.SetValue(MinimumProperty, value);
        }

        /// <summary>Highest allowed Value; null means no upper bound.</summary>
        public T Maximum
        {
            get => (T)this.GetValue(MaximumProperty);
            set => this.SetValue(MaximumProperty, value);
        }

        /// <summary>Step of one key press or wheel notch; null steps by 1.</summary>
        public T Increment
        {
            get => (T)this.GetValue(IncrementProperty);
            set => this.SetValue(IncrementProperty, value);
        }

        /// <summary>Standard .NET format string for the shown Value, e.g. "F1".</summary>
        public string FormatString
        {
            get => (string)this.GetValue(FormatStringProperty);
            set => this.SetValue(FormatStringProperty, value);
        }

        /// <summary>Value plus (up) or minus (down) Increment; a null Value counts as 0.</summary>
        protected abstract T Step(T value, T increment, bool up);

        protected abstract bool TryParse(string text, out T value);

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            UpDownBase<T> box = (UpDownBase<T>)d;
            T value = (T)baseValue;
            if (value == null)
            {
                return baseValue;
            }
            Comparer<T> comparer = Comparer<T>.Default;
            if (box.Minimum != null && comparer.Compare(value, box.Minimum) < 0)
            {
                return box.Minimum;
            }
            if (box.Maximum != null && comparer.Compare(value, box.Maximum) > 0)
            {
                return box.Maximum;
            }
            return baseValue;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((UpDownBase<T>)d).ShowValue();
        }

        private static void OnLimitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpDownBase<T> box = (UpDownBase<T>)d;
            box.CoerceValue(ValueProperty);
            box.ShowValue();
        }

        private void ShowValue()
        {
            T value = this.Value;
            this.Text = value == null ? string.Empty
                : ((System.IFormattable)value).ToString(this.FormatString, CultureInfo.CurrentCulture);
            this.shownText = this.Text;
        }

        /// <summary>Takes the typed text as Value; text that is not a number is replaced by the current Value.</summary>
        private void CommitText()
        {
            T value;
            if (this.Text == this.shownText)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(this.Text))
            {
                this.Value = default(T);
            }
            else if (this.TryParse(this.Text.Trim(), out value))
            {
                this.Value = value;
            }
            this.ShowValue();
        }

        private void StepValue(bool up)
        {
            if (this.IsReadOnly)
            {
                return;
            }
            this.CommitText();
            this.Value = this.Step(this.Value, this.Increment, up);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            switch (e.Key)
            {
                case Key.Up:
                    this.StepValue(true);
                    e.Handled = true;
                    break;
                case Key.Down:
                    this.StepValue(false);
                    e.Handled = true;
                    break;
                case Key.Enter:
                    this.CommitText();
                    break;
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (this.IsKeyboardFocusWithin && e.Delta != 0)
            {
                this.StepValue(e.Delta > 0);
                e.Handled = true;
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            this.CommitText();
            base.OnLostFocus(e);
        }
    }
}
