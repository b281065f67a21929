using System;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// The form of an input block: its gain, level, mute and the other shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class InputForm : NodePropertyForm
    {
        public InputForm(Input ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Input Node
        {
            get { return OwnerNode as Input; }
        }
    }
}
