using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The window of a echo canceller (and of its reference proxy): a row per shown property of the module (NodePropertyWindow).
    /// </summary>
    public class EchoCancellationWindow : NodePropertyWindow
    {
        public EchoCancellationWindow(SpViewModel vm)
            : base(vm)
        {
        }
    }
}
