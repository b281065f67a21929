/*
 * Code-behind for a second Shure microphone node window that works the same way as the MXA310
 * window. It loads preset numbers 1 to 10 into its combo box and subscribes to the view model's
 * connection events, each of which pops up a message box. Initialize depends on the controls from
 * InitializeComponent, so the call order in the constructor matters.
 */
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using System.Windows;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for MXA910MicWindow.xaml
    /// </summary>
    public partial class MXA910MicWindow : StandardSPModuleNodeWindow
    {
        private const int NumberOfPresetOptions = 10;

        public MXA910MicWindow(ShureMicViewModel vm) : base(vm)
        {
            InitializeComponent();
            Initialize();
            // These lambdas keep no reference, and each one only shows a fixed text; nothing from
            // the event is read.
            vm.ConnectionFailed += (sender, e) =>
            {
                ConnectFailureDialog();
            };

            vm.ConnectionSuccessful += (sender, e) =>
            {
                ConnectSuccessDialog();
            };

            vm.ConnectionLost += (sender, e) =>
            {
                ConnectionLostDialog();
            };
        }

        private void ConnectSuccessDialog()
        {
            MessageBox.Show("Connection successful!");
        }

        private void ConnectFailureDialog()
        {
            MessageBox.Show("Connection failed! Could not find the device.");
        }

        private void ConnectionLostDialog()
        {
            MessageBox.Show("Connection lost with Shure device!");
        }

        private void Initialize()
        {
            // Initialize values since they cannot be read back from the Shure device
            ComboBoxPresets.Items.Clear();
            // Starts at 1 and includes the bound, giving ten entries, 1 through 10, when
            // NumberOfPresetOptions is 10.
            for (var i = 1; i <= NumberOfPresetOptions; i++)
            {
                ComboBoxPresets.Items.Add(i);
            }
        }
    }
}
