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
            if (Body.Controls.Count == 0)
                Body.Controls.Add(new Label { AutoSize = true, Location = new System.Drawing.Point(8, 12), Text = "This amplifier has no fault output settings." });
        }

        public Gonzo Node
        {
            get { return OwnerNode as Gonzo; }
        }
    }
}
