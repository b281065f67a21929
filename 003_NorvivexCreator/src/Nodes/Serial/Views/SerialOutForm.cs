using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Serial.Views
{
    /// <summary>
    /// The form of a serial output block: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class SerialOutForm : NodePropertyForm
    {
        public SerialOutForm(Serialout ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Serialout Node
        {
            get { return OwnerNode as Serialout; }
        }
    }
}
