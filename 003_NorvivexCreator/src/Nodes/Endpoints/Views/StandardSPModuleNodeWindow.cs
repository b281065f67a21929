/*
 * Node window for SP modules that takes its DataContext and Subtitle from an IWindowedViewModel.
 * It keeps the Subtitle, and the Doppel's subtitle, in step with the model's device label.
 */
using System.Windows;

using Norvivex.Creator.Forms;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    public class StandardSPModuleNodeWindow : StandardNodeWindow
    {
        #region Constructor ------------------------------------------------[]

        public StandardSPModuleNodeWindow()
        {
        }

        public StandardSPModuleNodeWindow(IWindowedViewModel vm)
        {
            this.DataContext = vm;

            // A null view model still becomes the DataContext, but Subtitle stays unset and no
            // label-change handler is attached.
            if (vm == null)
                return;

            Subtitle = vm.DeviceLabelString;
            vm.DeviceLabelStringChanged += OnDeviceLabelStringChanged;
        }

        #endregion

        protected IWindowedViewModel ViewModel { get => DataContext as IWindowedViewModel; }

        private void OnDeviceLabelStringChanged(object sender, System.EventArgs args)
        {
            // Reads the label through DataContext rather than through the sender.
            Subtitle = ViewModel.DeviceLabelString;

            if (Doppel != null)
                Doppel.Subtitle = Subtitle;
        }

        private void PART_HELP_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ShowHelp();
        }
    }
}
