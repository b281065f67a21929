using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels
{
    /// <summary>The view model of an echo canceller proxy's window; its meters follow the node's levels.</summary>
    public class AecProxyViewModel : SpViewModel
    {
        public AecProxyViewModel(AECProxy node) : base(node)
        {
        }

        public new AECProxy Node
        {
            get { return base.Node as AECProxy; }
        }
    }
}
