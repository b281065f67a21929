/*
 * Code-behind for a window bound to the given view model, which the user moves by dragging its
 * title bar.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.Shared;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Norvivex.Creator.Nodes.Logic.Gates.Views
{
    /// <summary>
    /// Main window for Debounce Gate node properties
    /// </summary>
    public partial class DebounceGateWindow : StandardSPModuleNodeWindow
    {
        public DebounceGateWindow(SpViewModel vm)
        {
            // Set before InitializeComponent so bindings built while the XAML loads resolve
            // against the view model at once.
            DataContext = vm;
            InitializeComponent();
        }
        
        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // WPF's DragMove needs the left button held down, which this handler guarantees.
            DragMove();
        }
    }
}
