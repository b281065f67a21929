using System.Collections.Generic;
using System.Windows.Controls;
using Norvivex.Creator.Nodes.SPModules.ViewModels.GPRC;

namespace Norvivex.Creator.Nodes.SPModules.Views.GPRC
{
    /// <summary>
    /// The control panel of the room combiners of one RC group: a box per room (each combiner's
    /// shown properties, NodePropertyWindow rows). The combiner that opened it is MyViewModel.
    /// </summary>
    public class GPRCControlPanel : NodePropertyWindow
    {
        public GPRCControlPanel(List<GprcViewModel> viewModels, GprcViewModel myViewModel)
            : base(myViewModel)
        {
            MyViewModel = myViewModel;
            StackPanel rooms = new StackPanel();
            foreach (GprcViewModel vm in viewModels)
            {
                string header = vm.Node != null ? vm.Node.LabelString : string.Empty;
                rooms.Children.Add(new GroupBox { Header = header, Content = BuildRows(vm) });
            }
            Content = new ScrollViewer { Content = rooms, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        /// <summary>The view model of the combiner that opened the panel.</summary>
        public GprcViewModel MyViewModel { get; private set; }

        /// <summary>Set while the panel is being shown by Open.</summary>
        public bool IsShowing { get; set; }
    }
}
