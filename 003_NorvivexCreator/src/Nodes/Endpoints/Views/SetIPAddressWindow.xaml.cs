/*
 * Dialog that binds to a SetIPAddressViewModel and reports OK or Cancel through DialogResult.
 */
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using System.Windows;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for SetIPAddressWindow.xaml
    /// </summary>
    public partial class SetIPAddressWindow : Window
    {
        public SetIPAddressWindow(SetIPAddressViewModel vm)
        {
            InitializeComponent();
            // DataContext is set after InitializeComponent, so the XAML bindings resolve against
            // the given view model.
            DataContext = vm;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it and returns this
            // value to the caller.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
