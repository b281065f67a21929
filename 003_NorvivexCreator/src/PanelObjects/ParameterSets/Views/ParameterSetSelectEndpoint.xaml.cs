/*
 * Modal choice between Dante and endpoint properties, read through UseDanteProperties after the
 * dialog closes; the OK handler or a double-click on either radio closes it as accepted, and the
 * Cancel handler closes it as rejected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Norvivex.Creator.General;


namespace Norvivex.Creator.PanelObjects.ParameterSets.Views
{
    /// <summary>
    /// Interaction logic for ParameterSetSelectEndpoint.xaml
    /// </summary>
    public partial class ParameterSetSelectEndpointDialog : Window
    {
        public ParameterSetSelectEndpointDialog(AssignTargetType targetType) {

            this.InitializeComponent();
            
            // Other targets keep the prompt text set in the XAML.
            if (targetType == AssignTargetType.Timer) {
                this.TextSelectPrompt.Text = "Select the properties for the timer:";
            }
            // Preselected, so accepting without a change yields Dante properties.
            this.RadioDante.IsChecked = true;
            this.RadioDante.MouseDoubleClick += Radio_MouseDoubleClick;
            this.RadioEndpoint.MouseDoubleClick += Radio_MouseDoubleClick;
        }

        private void Radio_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // Setting DialogResult closes the dialog and accepts the clicked choice.
            this.DialogResult = true;
        }

        public bool UseDanteProperties {
            get {
                // IsChecked is nullable, so null counts as not Dante.
                return (this.RadioDante.IsChecked == true);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
