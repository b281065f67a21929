using System;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The form of a camera: its shown properties, a row per property bound to the node (NodePropertyForm).
    /// </summary>
    public class CameraForm : NodePropertyForm
    {
        public CameraForm(Camera ownerNode)
            : base(ownerNode)
        {
            AddPropertyRows();
        }

        public Camera Node
        {
            get { return OwnerNode as Camera; }
        }
    }
}
