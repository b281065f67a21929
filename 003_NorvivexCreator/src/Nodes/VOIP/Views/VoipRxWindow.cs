using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Nodes.VOIP.ViewModels;

namespace Norvivex.Creator.Nodes.VOIP.Views
{
    /// <summary>
    /// The window of a VoIP receive block: a row per shown property of the block (NodePropertyWindow).
    /// </summary>
    public class VoipRxWindow : NodePropertyWindow
    {
        public VoipRxWindow(VoipRxViewModel vm)
            : base(vm)
        {
        }
    }
}
