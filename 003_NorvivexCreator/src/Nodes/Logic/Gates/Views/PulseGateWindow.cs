using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.Shared;
using System.Windows;
using System.Windows.Input;


namespace Norvivex.Creator.Nodes.Logic.Gates.Views
{
    /// <summary>
    /// Interaction logic for PulseGateWindow.xaml
    /// </summary>
    public partial class PulseGateWindow : StandardSPModuleNodeWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PulseGateWindow"/> class.
        /// </summary>
        /// <param name="vm"></param>
        public PulseGateWindow(SpViewModel vm)
        {
            // The view model is set before InitializeComponent so bindings resolve against it when
            // the XAML loads.
            DataContext = vm;
            InitializeComponent();
        }


        /// <summary>
        /// Event handler for a mouse left-up and down sequence, which moves the window when a valid drag is detected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => DragMove();
    }
}
