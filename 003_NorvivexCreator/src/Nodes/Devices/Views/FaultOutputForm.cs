using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The fault output settings of an amplifier: a row per shown fault property of the amplifier
    /// (its name holds "fault"), bound to the node (NodePropertyForm).
    /// </summary>
    public class FaultOutputForm : NodePropertyForm
    {
        public FaultOutputForm(Gonzo ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows(prop => prop.Name.IndexOf("fault", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public Gonzo Node
        {
            get { return OwnerNode as Gonzo; }
        }
    }
}
