using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.IO.Views
{
    /// <summary>
    /// The telemetry settings of a processor: a row per shown property whose name holds
    /// "telemetry", bound to the node (NodePropertyForm).
    /// </summary>
    public class TelemetrySetupForm : NodePropertyForm
    {
        public TelemetrySetupForm(ESP ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows(prop => prop.Name.IndexOf("telemetry", StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
