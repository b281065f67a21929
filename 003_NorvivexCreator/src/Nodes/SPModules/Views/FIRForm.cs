using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of an FIR filter: its coefficients file and the other shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class FIRForm : NodePropertyForm
    {
        public FIRForm(FIR ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public FIR Node
        {
            get { return OwnerNode as FIR; }
        }
    }
}
