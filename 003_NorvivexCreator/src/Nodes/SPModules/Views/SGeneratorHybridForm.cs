using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of a signal generator of the hybrid kind: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class SGeneratorHybridForm : NodePropertyForm
    {
        public SGeneratorHybridForm(SGenerator ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public SGenerator Node
        {
            get { return OwnerNode as SGenerator; }
        }
    }
}
