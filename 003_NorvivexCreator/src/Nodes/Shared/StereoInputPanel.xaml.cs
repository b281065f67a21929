/*
 * A WPF input strip that shows a label, a gain value, a mute switch and a level meter for each
 * stereo side, all as dependency properties a parent view binds to. Gain and mute write user
 * changes back to their bound source without needing an explicit mode. The two meter values are
 * plain inputs the control only displays. A key handler commits a text box's typed value to its
 * binding source when Return is pressed, without waiting for the binding's own update trigger.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// A stereo input strip: as StereoInputPanel, with a level meter for each side (MeterValueLeft,
    /// MeterValueRight).
    /// </summary>
    public partial class StereoInputPanel : UserControl
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(StereoInputPanel), new PropertyMetadata("Input"));

        /// <summary>
        /// BindsTwoWayByDefault means a binding on GainValue written without a Mode still writes
        /// edits back to its source. Mute below behaves the same way.
        /// </summary>
        public static readonly DependencyProperty GainValueProperty = DependencyProperty.Register("GainValue", typeof(double), typeof(StereoInputPanel), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty MutedProperty = DependencyProperty.Register("Muted", typeof(bool), typeof(StereoInputPanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Plain PropertyMetadata keeps bindings on both meter values one-way by default, since the
        /// control never changes them itself.
        /// </summary>
        public static readonly DependencyProperty MeterValueLeftProperty = DependencyProperty.Register("MeterValueLeft", typeof(double), typeof(StereoInputPanel), new PropertyMetadata(0.0));

        public static readonly DependencyProperty MeterValueRightProperty = DependencyProperty.Register("MeterValueRight", typeof(double), typeof(StereoInputPanel), new PropertyMetadata(0.0));

        public StereoInputPanel()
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

        public double MeterValueLeft
        {
            get { return (double)GetValue(MeterValueLeftProperty); }
            set { SetValue(MeterValueLeftProperty, value); }
        }

        public double MeterValueRight
        {
            get { return (double)GetValue(MeterValueRightProperty); }
            set { SetValue(MeterValueRightProperty, value); }
        }

        /// <summary>
        /// Sender is cast to TextBox, so this handler must only be attached to text boxes.
        /// </summary>
        private void LevelTextBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;
            // The result is null when the text box has no binding on Text, and then nothing is
            // committed.
            BindingExpression binding = BindingOperations.GetBindingExpression((TextBox)sender, TextBox.TextProperty);
            if (binding != null)
                binding.UpdateSource();
        }
    }
}
