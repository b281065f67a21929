using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels.GPRC
{
    /// <summary>The view model of the room layout window of a group of room combiners.</summary>
    public class GprcLayoutControlPanelViewModel : SpViewModel
    {
        public GprcLayoutControlPanelViewModel(Norvivex.Creator.Nodes.GPRC node) : base(node)
        {
        }

        public new Norvivex.Creator.Nodes.GPRC Node
        {
            get { return base.Node as Norvivex.Creator.Nodes.GPRC; }
        }
    }
}
