using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// One input channel strip of a module window: its label, a level meter, the gain as a
    /// slider and a text box (Return commits the typed value) and a mute button. The window binds
    /// GainValue, Muted and MeterValue to its view model.
    /// </summary>
    public partial class InputPanel : UserControl
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(InputPanel), new PropertyMetadata("Input"));

        public static readonly DependencyProperty GainValueProperty = DependencyProperty.Register("GainValue", typeof(double), typeof(InputPanel), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty MutedProperty = DependencyProperty.Register("Muted", typeof(bool), typeof(InputPanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty MeterValueProperty = DependencyProperty.Register("MeterValue", typeof(double), typeof(InputPanel), new PropertyMetadata(0.0));

        public InputPanel()
        {
            InitializeComponent();
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public double GainValue
        {
            get { return (double)GetValue(GainValueProperty); }
            set { SetValue(GainValueProperty, value); }
        }

        public bool Muted
        {
            get { return (bool)GetValue(MutedProperty); }
            set { SetValue(MutedProperty, value); }
        }

        public double MeterValue
        {
            get { return (double)GetValue(MeterValueProperty); }
            set { SetValue(MeterValueProperty, value); }
        }

        private void LevelTextBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;
            BindingExpression binding = BindingOperations.GetBindingExpression((TextBox)sender, TextBox.TextProperty);
            if (binding != null)
                binding.UpdateSource();
        }
    }
}
