using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Serial.Views
{
    /// <summary>
    /// The form of a serial input block: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class SerialInForm : NodePropertyForm
    {
        public SerialInForm(Serialin ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Serialin Node
        {
            get { return OwnerNode as Serialin; }
        }
    }
}
