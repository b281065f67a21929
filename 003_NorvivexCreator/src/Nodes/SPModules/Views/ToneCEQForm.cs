using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of a tone control equalizer: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class ToneCEQForm : NodePropertyForm
    {
        public ToneCEQForm(ToneCEQ ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public ToneCEQ Node
        {
            get { return OwnerNode as ToneCEQ; }
        }
    }
}
