using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.VOIP.ViewModels
{
    /// <summary>
    /// The view model of a VoIP receive block's window (its properties through SpViewModel).
    /// </summary>
    public class VoipRxViewModel : SpViewModel
    {
        public VoipRxViewModel(VoipRx node) : base(node)
        {
        }
    }
}
