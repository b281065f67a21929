using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The window of a dynamic equalizer: a row per shown property of the module (NodePropertyWindow).
    /// </summary>
    public class DynamicEQNodeWindow : NodePropertyWindow
    {
        public DynamicEQNodeWindow(SpViewModel vm)
            : base(vm)
        {
        }
    }
}
