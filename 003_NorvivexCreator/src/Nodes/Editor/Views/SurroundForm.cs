using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Editor.Views
{
    /// <summary>
    /// The form of a surround decoder: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class SurroundForm : NodePropertyForm
    {
        public SurroundForm(Surround ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Surround Node
        {
            get { return OwnerNode as Surround; }
        }

        /// <summary>The block went on- or offline: the form shows the node's values again.</summary>
        public void ChangeOnLineState(bool online)
        {
            RefreshValues();
        }
    }
}
