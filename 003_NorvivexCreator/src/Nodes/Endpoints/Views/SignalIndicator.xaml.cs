/*
 * Holds a signal level with its minimum and maximum as dependency properties, so XAML can bind all
 * three.
 */
using System.Windows;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for SignalIndicator.xaml
    /// </summary>
    public partial class SignalIndicator : System.Windows.Controls.DockPanel
    {
        /// <summary>
        /// Registered without metadata, so each defaults to 0.0, and Minimum and Maximum stay
        /// equal, a zero-width range, until they are set.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(SignalIndicator));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(SignalIndicator));
        public static readonly DependencyProperty SignalProperty = DependencyProperty.Register("Signal", typeof(double), typeof(SignalIndicator));

        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Signal { get => (double)GetValue(SignalProperty); set => SetValue(SignalProperty, value); }

        public SignalIndicator()
        {
            InitializeComponent();
        }
    }
}
