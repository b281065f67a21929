using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of a pilot tone generator: its frequency, level and the other shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class PilotToneForm : NodePropertyForm
    {
        public PilotToneForm(PilotTone ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public PilotTone Node
        {
            get { return OwnerNode as PilotTone; }
        }
    }
}
