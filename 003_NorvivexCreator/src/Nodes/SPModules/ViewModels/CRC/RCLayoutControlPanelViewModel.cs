using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels.CRC
{
    /// <summary>The view model of the room layout window of a group of room routers.</summary>
    public class RCLayoutControlPanelViewModel : SpViewModel
    {
        public RCLayoutControlPanelViewModel(Norvivex.Creator.Nodes.CRR node) : base(node)
        {
        }

        public new Norvivex.Creator.Nodes.CRR Node
        {
            get { return base.Node as Norvivex.Creator.Nodes.CRR; }
        }
    }
}
