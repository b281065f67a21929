using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The window of a smart bass module: a row per shown property of the module (NodePropertyWindow).
    /// </summary>
    public class SmartBassNodeWindow : NodePropertyWindow
    {
        public SmartBassNodeWindow(SpViewModel vm)
            : base(vm)
        {
        }
    }
}
