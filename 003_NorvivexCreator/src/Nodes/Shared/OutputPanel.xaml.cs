/*
 * Backs the control's Label and MeterValue with WPF dependency properties, so they can be bound
 * and styled; the CLR properties only wrap GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// The output strip of a module window: its label and the level meter of the output.
    /// </summary>
    public partial class OutputPanel : UserControl
    {
        /// <summary>
        /// Until it is set, Label reads "Output".
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(OutputPanel), new PropertyMetadata("Output"));

        /// <summary>
        /// The meter starts at 0.0, and no range check or coercion is registered, so any double is
        /// stored as given.
        /// </summary>
        public static readonly DependencyProperty MeterValueProperty = DependencyProperty.Register("MeterValue", typeof(double), typeof(OutputPanel), new PropertyMetadata(0.0));

        public OutputPanel()
        {
            InitializeComponent();
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public double MeterValue
        {
            get { return (double)GetValue(MeterValueProperty); }
            set { SetValue(MeterValueProperty, value); }
        }
    }
}
