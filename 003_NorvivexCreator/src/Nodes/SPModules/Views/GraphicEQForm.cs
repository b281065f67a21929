using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of a graphic equalizer: the gain of each band, bypass and the other shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class GraphicEQForm : NodePropertyForm
    {
        public GraphicEQForm(GraphicEQ ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public GraphicEQ Node
        {
            get { return OwnerNode as GraphicEQ; }
        }
    }
}
