/*
 * Hosts the rename dialog. It creates the view model as its data context and closes when the view
 * model signals completion. It also handles input for the number box and keeps the two lists
 * scrolling together.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Norvivex.Creator.Views
{
    public partial class RenameSelectionWindow
    {
        private RenameSelectionViewModel viewModel;

        public RenameSelectionWindow()
        {
            InitializeComponent();

            viewModel = new RenameSelectionViewModel();
            viewModel.DoClose += (sender, e) => Close();

            DataContext = viewModel;
        }

        private void NumBoxFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            // Selecting all on focus lets typing replace the current number.
            tb?.SelectAll();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ValidateNumeric(object sender, TextCompositionEventArgs e)
        {
            // Marking the input handled rejects any typed text that is not all digits.
            e.Handled = !Regex.IsMatch(e.Text, "^[0-9]+$");
        }

        private void ListView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Scrolling either list moves the other to the same vertical offset, keeping the
            // original and preview rows aligned.
            if (sender is ScrollViewer sv)
            {
                if (sv.Equals(originalListScroll))
                {
                    previewListScroll.ScrollToVerticalOffset(originalListScroll.VerticalOffset);
                }
                else if (sv.Equals(previewListScroll))
                {
                    originalListScroll.ScrollToVerticalOffset(previewListScroll.VerticalOffset);
                }
            }
        }
    }
}
