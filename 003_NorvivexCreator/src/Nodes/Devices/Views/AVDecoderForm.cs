using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The form of an AV decoder: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class AVDecoderForm : NodePropertyForm
    {
        public AVDecoderForm(AVDecoder ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public AVDecoder Node
        {
            get { return OwnerNode as AVDecoder; }
        }
    }
}
