using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels.GPRC
{
    /// <summary>The view model of a general purpose room combiner's control panel.</summary>
    public class GprcViewModel : SpViewModel
    {
        public GprcViewModel(Norvivex.Creator.Nodes.GPRC node) : base(node)
        {
        }

        public new Norvivex.Creator.Nodes.GPRC Node
        {
            get { return base.Node as Norvivex.Creator.Nodes.GPRC; }
        }
    }
}
