using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The window of a meter block: a row per shown property of the module (NodePropertyWindow).
    /// </summary>
    public class MeterNodeWindow : NodePropertyWindow
    {
        public MeterNodeWindow(SpViewModel vm)
            : base(vm)
        {
        }
    }
}
