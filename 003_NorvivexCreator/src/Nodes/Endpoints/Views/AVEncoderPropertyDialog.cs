using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices.Views;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>The properties dialog of an AV transceiver (encoder) (NodePropertiesDialog).</summary>
    public class AVEncoderPropertyDialog : NodePropertiesDialog
    {
        public AVEncoderPropertyDialog(AVTransceiver owner)
            : base(owner)
        {
        }
    }
}
