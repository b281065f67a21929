using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.IO.Views
{
    /// <summary>
    /// The form of an output block: its level, mute and the other shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class OutputForm : NodePropertyForm
    {
        public OutputForm(Output ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Output Node
        {
            get { return OwnerNode as Output; }
        }
    }
}
