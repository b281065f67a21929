using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The form of a panel device: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class FrankForm : NodePropertyForm
    {
        public FrankForm(Frank ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Frank Node
        {
            get { return OwnerNode as Frank; }
        }
    }
}
