using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.Logic;

namespace Norvivex.Creator.Nodes.Logic.Views
{
    /// <summary>
    /// The form of a virtual GPO: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class VirtualGPOForm : NodePropertyForm
    {
        public VirtualGPOForm(VirtualGPO ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public VirtualGPO Node
        {
            get { return OwnerNode as VirtualGPO; }
        }
    }
}
