using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The form of an amplifier in short: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class GonzoShortForm : NodePropertyForm
    {
        public GonzoShortForm(Gonzo ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Gonzo Node
        {
            get { return OwnerNode as Gonzo; }
        }
    }
}
