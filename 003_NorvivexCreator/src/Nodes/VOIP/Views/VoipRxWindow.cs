using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.Views;

namespace Norvivex.Creator.Nodes.VOIP.Views
{
    /// <summary>
    /// The window of a VoIP receive block: a row per shown property of the block (NodePropertyWindow).
    /// </summary>
    public class VoipRxWindow : NodePropertyWindow
    {
        public VoipRxWindow(SpViewModel vm)
            : base(vm)
        {
        }
    }
}
