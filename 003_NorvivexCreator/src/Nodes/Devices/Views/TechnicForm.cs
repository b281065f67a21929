using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The form of an amplifier: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class TechnicForm : NodePropertyForm
    {
        public TechnicForm(Technic ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Technic Node
        {
            get { return OwnerNode as Technic; }
        }

        /// <summary>A parameter set was recalled: the form shows the node's values again.</summary>
        public void PatchAfterPSetRecall()
        {
            RefreshValues();
        }
    }
}
