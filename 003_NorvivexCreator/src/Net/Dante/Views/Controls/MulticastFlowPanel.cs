/*
 * Builds one editable row for a device's transmit flow: a name box, a delete icon and a
 * FlowChannelBox under it, all named after the one-based flow id. Before reading the flow's name,
 * the constructor makes sure the flow slot holds a real flow. Flow looks up the device's list
 * entry on every read rather than holding the flow itself, so the child controls and the Flow
 * property always see the same slot.
 */
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Net.Dante.Views.Controls
{
    internal class MulticastFlowPanel : Panel
    {
    #region Class Member Variables

        // These are initialized in the constructor
        public PictureBox DeleteFlowButton { get; set; }
        public ExpansionCard Device { get; private set; }
        public int FlowId { get; private set; }

        public DanteFlow Flow
        {
            // FlowId is one-based, so flow 1 maps to TransmitFlows[0]. This needs Device to be
            // set, which happens only when the constructor accepted the id.
            get { return Device.DanteInfo.TransmitFlows[FlowId - 1]; }
        }

        public FlowChannelBox FlowBox { get; set; }
        public TextBox FlowNameTextBox { get; set; }
        public const int BaseHeight = 26; // One for the name, one for the FlowChannelBox
        private const int BoxWidth = 216;
        private const string DeleteFlowIconPath = @".\Images\Forms\Dante\flow_delete_icon.png";
        private const int IconSize = 12;
    #endregion
    #region Constructors

        public MulticastFlowPanel(ExpansionCard device, int flowId)
        {
            // Ids outside 1..MaxFlows leave the panel with no children and Device null, so Flow
            // must not be read on such a panel.
            if (flowId <= 0 || flowId > device.DanteInfo.MaxFlows)
                return;

            // Set up the Flow
            Width = BoxWidth;
            Device = device;
            FlowId = flowId;
            Name = "mcastFlowPanel" + flowId;
            // This protects us from an empty Panel; there's some stuff down the line beyond the readily accessible setup area
            // that can lead us into trouble
            DanteFlow flow = device.DanteInfo.TransmitFlows[flowId - 1];
            // An Id of -1 marks an unused slot. It is replaced with a new DanteFlow built from the
            // flow id and 8 before Flow.Name is read below.
            if (flow.Id == -1)
                device.DanteInfo.TransmitFlows[flowId - 1] = new DanteFlow(true, flowId, 8);

            // Create the FlowNameTextBox
            FlowNameTextBox = new TextBox {
                Location = new Point(2, 0),
                Size = new Size(192, 23),
                Text = Flow.Name,
                BorderStyle = BorderStyle.None,
                ForeColor = Color.White,
                BackColor = Color.FromArgb(75,75,75),
                MaxLength = 31,
                Tag = device.DanteInfo.DeviceName + "." + flowId,
                Name = "flowName" + flowId
            };
            Controls.Add(FlowNameTextBox);

            // Create the DeleteFlowButton
            DeleteFlowButton = new PictureBox();
            Controls.Add(DeleteFlowButton);
            DeleteFlowButton.Image = ImageHelper.LoadImage(DeleteFlowIconPath);
            DeleteFlowButton.Size = new Size(IconSize, IconSize);
            // Places the 12-pixel icon at x = 216 - 12 - 6 = 198, just right of the 192-wide name
            // box that starts at x 2.
            DeleteFlowButton.Location = new Point(Width - IconSize - (IconSize/2), 0);
            DeleteFlowButton.Name = "deleteFlowButton" + flowId;

            // Create the FlowChannelBox
            FlowBox = new FlowChannelBox(device, flowId) {Name = "flowChannelBox" + flowId, Location = new Point(2, 24)};
            Controls.Add(FlowBox);
        }
    #endregion
    }
}
