/*
 * Mirrors one receive channel of a device as a row holding a name box, a signal icon, a
 * subscription label, a status icon and a flow-type icon. Each child is tagged "DeviceName.index"
 * with the zero-based index. The constructor reads the device's Dante info once, and UpdatePanel
 * later re-reads the label, subscription text and flow type from the same arrays using the stored
 * channel index. A shared tooltip shows the full subscription name and the flow type.
 * SetFlowModelIcon depends on the subscription label and the tooltip, so it runs only after both
 * exist, and Dispose releases the tooltip.
 */
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Net.Dante.Views.Controls
{
    /**
     * Each instance of this control mirrors a Rx channel for the device included in the Tag property of this control.
     * The Tag property is a string in the format "DeviceHostname.ChannelIndex", i.e. "DAN-XP88-RX.2"
     * 
     */
    internal class RxChannelPanel : Panel
    {
    #region Class Member Variables
        public ExpansionCard Device { get; private set; }
        public PictureBox FlowIcon { get; set; }
        public TextBox RxName { get; set; }
        public PictureBox SignalIcon { get; set; }
        public PictureBox Status { get; set; }
        public Label Subscription { get; set; }
    #endregion
    #region Constructors

        public RxChannelPanel(ExpansionCard device, int channelIndex)
        {
            // When the device is missing or its Dante info is not ready, the panel stays empty
            // with Device null. UpdatePanel and UpdateSignal then return without touching any
            // child.
            if (device == null || !device.DanteInfo.IsReady)
                return;

            Device = device;
            _channelIndex = channelIndex;

            // Names use one-based numbers while tags and array lookups use the zero-based index,
            // so channel index 2 gives "rxChannelPanel3" but the tag "DeviceName.2".
            int userFacingIndex = channelIndex + 1;
            Name = "rxChannelPanel" + userFacingIndex;

            // Even indexes (0, 2, ...) get the pale green and odd ones get white, which gives
            // alternating stripes.
            Color bgColor = (channelIndex % 2 == 1) ? Color.White : Color.FromArgb(185, 220, 200);

            RxName = new TextBox {
                Location = new Point(8, 2),
                Size = new Size(102, 16),
                Text = device.DanteInfo.RxLabels[channelIndex],
                BackColor = bgColor,
                BorderStyle = BorderStyle.None,
                MaxLength = 31,
                ForeColor = Color.FromArgb(75,75,75),
                Tag = device.DanteInfo.DeviceName + "." + channelIndex,
                Name = "rxChannelName" + userFacingIndex,
                ContextMenu = new ContextMenu()
            };

            SignalIcon = new PictureBox {
                Location = new Point(116, 1),
                Size = new Size(16, 16),
                Tag = device.DanteInfo.DeviceName + "." + channelIndex,
                Name = "rxSignalIcon" + userFacingIndex
            };
            // SignalIcon must exist before this call, since UpdateSignal may set its image.
            UpdateSignal();

            Subscription = new Label
            {
                Location = new Point(144, 2),
                Size = new Size(118, 16),
                AutoEllipsis = true,
                Text = device.DanteInfo.SubscriptionName[channelIndex],
                ForeColor = Color.FromArgb(75,75,75),
                Tag = device.DanteInfo.DeviceName + "." + channelIndex,
                Name = "rxSubscriptionLabel" + userFacingIndex
            };

            // Created here so that SetFlowModelIcon below can attach the flow tooltip. The
            // subscription tooltip carries the full text that AutoEllipsis may cut short.
            toolTip = new ToolTip();
            toolTip.SetToolTip(Subscription, Subscription.Text);

            Status = new PictureBox {
                Location = new Point(264, 0),
                Size = new Size(16, 16),
                Tag = device.DanteInfo.DeviceName + "." + channelIndex,
                Name = "rxStatusIcon" + userFacingIndex
            };

            FlowIcon = new PictureBox {
                Location = new Point(336,0),
                Size = new Size(FlowIconWidth, 16),
                Tag = device.DanteInfo.DeviceName + "." + channelIndex,
                Name = "rxFlowIcon" + userFacingIndex
            };
            SetFlowModelIcon(device, channelIndex);
            FlowIcon.BringToFront();

            // Set up this control
            Controls.Add(RxName);
            Controls.Add(SignalIcon);
            Controls.Add(Subscription);
            Controls.Add(Status);
            Controls.Add(FlowIcon);
        }
    #endregion
    #region Class Methods

        /**
         * Refreshes the label, subscription and flow icon from the device's current Dante info.
         */
        public void UpdatePanel()
        {
            if (Device == null || Device.DanteInfo == null || !Device.DanteInfo.IsReady)
                return;
            // The row is greyed out whenever the device is not currently a receiver, but its text
            // still refreshes.
            Enabled = Device.DanteInfo.IsReceiver;

            // Skips the label while the user is editing it, so device data does not overwrite what
            // is being typed.
            if (RxName != null && !RxName.Focused)
                RxName.Text = Device.DanteInfo.RxLabels[_channelIndex];

            if (Subscription == null)
                return;

            Subscription.Text = Device.DanteInfo.SubscriptionName[_channelIndex];
            toolTip.SetToolTip(Subscription, Subscription.Text);

            // Update the FlowIcon with the actual information from Device.DanteInfo.RxFlowInfo
            SetFlowModelIcon(Device, _channelIndex);
        }

        /**
         * Update the signal level.
         */
        public void UpdateSignal()
        {
            if (Device == null || Device.DanteInfo == null)
                return;

            // Maybe this will be useful (or the graphics content to make it useful) someday.
            if (Device.DanteInfo.MeterCapable && Device.DanteInfo.RxMeteringData == null)
                SignalIcon.Image = null;
        }
    #endregion
    #region Helper Methods

        protected override void Dispose(bool disposing) {
            if (toolTip != null) {
                toolTip.RemoveAll();
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SetFlowModelIcon(ExpansionCard device, int channelIndex) {
            // No icon is shown when the flow list has no entry for this channel or when the
            // channel has no subscription.
            if (device.DanteInfo.RxFlowInfo.Length > channelIndex && !Subscription.Text.Equals(string.Empty)) {
                if (Device.DanteInfo.RxFlowInfo[channelIndex].Equals("none")) {
                    FlowIcon.Image = null;
                    return;
                }

                // Any value other than "none" or "unicast" is shown as multicast. The image Tag
                // holds only the file name, e.g. "unicast_flow_icon.png", once the folder prefix
                // is removed.
                if (device.DanteInfo.RxFlowInfo[channelIndex].Equals("unicast")) {
                    toolTip.SetToolTip(FlowIcon, "unicast flow");
                    FlowIcon.Image = ImageHelper.LoadImage(UnicastFlowPath);
                    FlowIcon.Image.Tag = UnicastFlowPath.Replace(@".\Images\Forms\Dante\", string.Empty);
                } else {
                    toolTip.SetToolTip(FlowIcon, "multicast flow");
                    FlowIcon.Image = ImageHelper.LoadImage(MulticastFlowPath);
                    FlowIcon.Image.Tag = MulticastFlowPath.Replace(@".\Images\Forms\Dante\", string.Empty);
                }
            } else
                FlowIcon.Image = null;
        }
    #endregion
    #region Class Member Variables
        /// <summary>
        /// Zero-based index into the RxLabels, SubscriptionName and RxFlowInfo arrays.
        /// </summary>
        private readonly int _channelIndex;
        private const string MulticastFlowPath = @".\Images\Forms\Dante\multicast_flow_icon.png";
        private const string UnicastFlowPath = @".\Images\Forms\Dante\unicast_flow_icon.png";
        private const int FlowIconWidth = 24;
        private const int FlowIconHeight = 16;
        private const int RowHeight = 16;
        private readonly ToolTip toolTip;
    #endregion
    }
}
