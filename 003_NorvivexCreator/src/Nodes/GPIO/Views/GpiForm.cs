using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.GPIO.Views
{
    /// <summary>
    /// The form of a GPI block: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class GpiForm : NodePropertyForm
    {
        public GpiForm(GPI ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public GPI Node
        {
            get { return OwnerNode as GPI; }
        }
    }
}
