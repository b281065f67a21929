using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Net.Dante.Views.Controls
{
    /**
     * Each instance of this control mirrors a Tx channel for the device included in the Tag property of this control.
     * The Tag property is a string in the format "DeviceHostname.ChannelIndex", i.e. "DAN-XP88-TX.2"
     */
    internal class TxChannelPanel : Panel
    {
    #region Class Member Variables
        public TextBox ChannelName { get; set; }
        public ExpansionCard Device { get; private set; }
        public PictureBox FlowIcon { get; set; }
        public Label FlowInfo { get; set; }
        public bool IsMulticast { get { return FlowInfo != null && !FlowInfo.Text.Equals(UnicastString); } }
        public PictureBox SignalIcon { get; set; }
    #endregion
    #region Constructors

        /**
         * Constructor: Initializes a (really really short) panel with space for
         * 1) a textbox for the Tx channel label, 2) an icon that shows whether or
         * not metering is faked (or a real signal), and 3) a label with info about
         * the channel's flow.
         * @param device - The Device that contains this TxChannel
         * @param channelIndex - the index of this channel (starts at 0)
         */
        public TxChannelPanel(ExpansionCard device, int channelIndex)
        {
            // Builds one transmit-channel row. Names use the 1-based index, while Tags and data
            // lookups use the 0-based one.
            int userFacingIndex = channelIndex + 1;

            Device = device;
            _channelIndex = channelIndex;

            Color bgColor = (channelIndex % 2 == 1) ? Color.White : Color.FromArgb(185, 220, 200);
            Name = "txChannelPanel" + userFacingIndex;
            ChannelName = new TextBox {
                Location = new Point(8, 2),
                Size = new Size(145, 16),
                BackColor = bgColor,
                BorderStyle = BorderStyle.None,
                MaxLength = 31,
                ForeColor = Color.FromArgb(75, 75, 75),
                Tag = device.DanteInfo.DeviceName + "." + channelIndex,
                ContextMenu = new ContextMenu(),
                Name = "txChannelName" + userFacingIndex
            };
            // A null label leaves the box empty rather than writing null.
            string labelAtIndex = device.DanteInfo.GetTxLabelAt(channelIndex);
            if (labelAtIndex != null)
                ChannelName.Text = labelAtIndex;

            SignalIcon = new PictureBox
            {
                Size = new Size(SignalImageWidth, SignalImageHeight),
                Location = new Point(162, 1),
                Tag = device.DanteInfo.DeviceName + "." + channelIndex,
                Name = "txSignalIcon" + userFacingIndex
            };
            UpdateSignal();
            SignalIcon.BringToFront();

            FlowIcon = new PictureBox {
                Size = new Size(FlowIconWidth, 16),
                Location = new Point(242, 0),
                Tag = device.DanteInfo.DeviceName + "." + channelIndex,
                Name = "txFlowIcon" + userFacingIndex
            };
            FlowIcon.BringToFront();

            FlowInfo = new Label {
                Location = new Point(270, 2),
                Size = new Size(100, 16),
                ForeColor = Color.FromArgb(75, 75, 75),
                Tag = device.DanteInfo.DeviceName + "." + channelIndex,
                Name = "txFlowLabel" + userFacingIndex,
                AutoEllipsis = true
            };

            // Must be created before UpdateFlowInfo, which sets tooltips.
            toolTip = new ToolTip();

            UpdateFlowInfo();

            Controls.Add(ChannelName);
            Controls.Add(FlowIcon);
            Controls.Add(SignalIcon);
            Controls.Add(FlowInfo);
        }
    #endregion
    #region Class Methods

        // Public interface - managed by the device container
        public void UpdateFlowInfo()
        {
            if (Device.DanteInfo.TransmitFlows != null)
            {
                // Unicast is the fallback: only multicast, non-empty, non-null flows are searched
                // for this channel.
                foreach (DanteFlow flow in Device.DanteInfo.TransmitFlows.Where(flow => flow != null && flow.IsMulticast && !flow.FlowIsEmpty()))
                {
                    // Get the number of slots for this flow
                    for (int i = 0; i < flow.NumberOfSlots; i++) {
                        // Flow slots store 1-based channel numbers, so channel index 2 matches a
                        // slot value of 3.
                        if (flow.ChannelAtIndex(i) == (_channelIndex + 1)) {
                            // Short names of two characters or fewer get a prefix, so "3" reads
                            // "multicast flow 3".
                            FlowInfo.Text = flow.Name.Length <= 2 ?
                                "multicast flow " + flow.Name : flow.Name;
                            toolTip.SetToolTip(FlowIcon, MulticastString);
                            FlowIcon.Image = ImageHelper.LoadImage(MulticastFlowPath);
                            FlowIcon.Image.Tag = MulticastFlowPath.Replace(@".\Images\Forms\Dante\", string.Empty);
                            // The first matching flow wins, and this path returns without calling
                            // Refresh.
                            return;
                        }
                    }
                }
            }
            toolTip.SetToolTip(FlowIcon, "unicast flow");
            FlowIcon.Image = ImageHelper.LoadImage(UnicastFlowPath);
            FlowIcon.Image.Tag = UnicastFlowPath.Replace(@".\Images\Forms\Dante\", string.Empty);
            FlowInfo.Text = UnicastString;
            // This point is reached when no multicast flow carries the channel or TransmitFlows is
            // null.
            Refresh();
        }

        public void UpdateLabel()
        {
            // Skipped while the user edits the name, so typing is not overwritten.
            if (Device.DanteInfo.TxLabels == null || Device.DanteInfo.TxCanonicalNames == null || ChannelName.Focused)
                return;

            string labelAtIndex = Device.DanteInfo.GetTxLabelAt(_channelIndex);
            if (labelAtIndex != null)
                ChannelName.Text = labelAtIndex;
        }

        /**
         * Update the signal level.
         */
        public void UpdateSignal()
        {
            if (Device == null || Device.DanteInfo == null)
                return;

            // Maybe this will be useful (or the graphics content to make it useful) someday.
            if (Device.DanteInfo.MeterCapable && Device.DanteInfo.TxMeteringData == null)
                SignalIcon.Image = null;
            Refresh();
        }
        protected override void Dispose(bool disposing) {
            if (toolTip != null) {
                toolTip.RemoveAll();
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    #endregion
    #region Class Member Variables

        // Class constants
        private const string MulticastFlowPath = @".\Images\Forms\Dante\multicast_flow_icon.png";
        private const string UnicastFlowPath = @".\Images\Forms\Dante\unicast_flow_icon.png";
        private const string UnicastString = "unicast";
        private const string MulticastString = "multicast flow";
        private const int FlowIconWidth = 24;
        private const int FlowIconHeight = 16;
        private const int RowHeight = 16;
        private const int SignalImageHeight = 14;
        private const int SignalImageWidth = 19;
        private readonly int _channelIndex;
        private readonly ToolTip toolTip;
    #endregion
    }
}
