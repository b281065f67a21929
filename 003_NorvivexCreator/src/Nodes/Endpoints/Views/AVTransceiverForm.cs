using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// The form of an AV transceiver: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class AVTransceiverForm : NodePropertyForm
    {
        public AVTransceiverForm(AVTransceiver ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public AVTransceiver Node
        {
            get { return OwnerNode as AVTransceiver; }
        }
    }
}
