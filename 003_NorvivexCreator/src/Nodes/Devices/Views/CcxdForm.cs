using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The form of a control panel device: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class CcxdForm : NodePropertyForm
    {
        public CcxdForm(Ccxd ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Ccxd Node
        {
            get { return OwnerNode as Ccxd; }
        }

        /// <summary>A parameter set was recalled: the form shows the node's values again.</summary>
        public void patchAfterPSetRecall()
        {
            RefreshValues();
        }
    }
}
