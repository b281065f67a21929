/*
 * Shows a dialog for one graph link: a view model wrapping the link becomes the data context and
 * can close the window through its DoClose event, while Cancel closes it directly.
 */
using Norvivex.Creator.General.ViewModels;
using System.Windows;

namespace Norvivex.Creator.Views
{
    public partial class LinkPropertiesWindow : Window
    {
        LinkPropertiesViewModel viewModel;
        public LinkPropertiesWindow(GraphLink link)
        {
            InitializeComponent();
            viewModel = new LinkPropertiesViewModel(link);
            // The view model only gets a link, so raising DoClose is how it asks this window to
            // close.
            viewModel.DoClose += (sender, e) => { Close(); };
            this.DataContext = viewModel;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
