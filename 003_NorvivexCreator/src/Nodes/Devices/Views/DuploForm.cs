using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The form of a Duplo: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class DuploForm : NodePropertyForm
    {
        public DuploForm(Duplo ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Duplo Node
        {
            get { return OwnerNode as Duplo; }
        }
    }
}
