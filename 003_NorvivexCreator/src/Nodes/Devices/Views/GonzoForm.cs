using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The part that the amplifier's forms share: the rows of the amplifier's shown properties
    /// (NodePropertyForm), a line per output channel with its output configuration (hidden while
    /// the channel depends on its neighbour), and a status line (connection, alarms, priorities).
    /// </summary>
    public abstract class GonzoPanelForm : NodePropertyForm
    {
        private readonly Label labelStatus = new Label { AutoSize = true };
        private readonly Dictionary<int, Label> channelLabels = new Dictionary<int, Label>();

        protected GonzoPanelForm(Gonzo ownerNode)
            : base(ownerNode)
        {
            AddRow("Status", labelStatus);
            AddPropertyRows();
            SetDeviceIndicators();
        }

        public Gonzo Node
        {
            get { return OwnerNode as Gonzo; }
        }

        /// <summary>Shows the output configuration of a channel (1-based).</summary>
        public void SetConfig(NetworkNode.OutputConfigType config, int channel)
        {
            Label label;
            if (!channelLabels.TryGetValue(channel, out label))
            {
                label = new Label { Name = "labelConfig" + channel, AutoSize = true };
                AddRow("Output " + channel, label);
                channelLabels[channel] = label;
                FitToRows();
            }
            label.Text = config.ToString();
        }

        /// <summary>A channel that depends on its neighbour (bridged, parallel) is hidden.</summary>
        public void SetChannelVisibility(bool visible, int channel)
        {
            Label label;
            if (channelLabels.TryGetValue(channel, out label))
                label.Visible = visible;
        }

        /// <summary>The alarms were turned off: the status no longer shows any.</summary>
        public void ClearAlarmIndicators()
        {
            SetDeviceIndicators();
        }

        /// <summary>Shows whether the amplifier is connected.</summary>
        public void SetDeviceIndicators()
        {
            labelStatus.Text = Node != null && Node.IsConnected ? "Connected" : "Not connected";
        }

        public void GoOnline()
        {
            RefreshValues();
            SetDeviceIndicators();
        }

        public void GoOffline()
        {
            RefreshValues();
            SetDeviceIndicators();
        }
    }

    /// <summary>The full form of an amplifier.</summary>
    public class GonzoForm : GonzoPanelForm
    {
        private Label labelPriorities;

        public GonzoForm(Gonzo ownerNode)
            : base(ownerNode)
        {
        }

        /// <summary>The label or address of the amplifier changed: the title shows it again.</summary>
        public void UpdatePanelLabel(string newLabel)
        {
            UpdateTitleText();
            UpdateLabelText();
        }

        /// <summary>An input's source changed: its source and gain rows show their values again.</summary>
        public void SetSourceState(int input)
        {
            SyncFromNodeProperty(FindControl("inputSource" + input));
            SyncFromNodeProperty(FindControl("gain" + input));
        }

        /// <summary>
        /// The form of a model with fewer controls (SummitD, PowerShareX): its rows are the model's
        /// own shown properties (Gonzo hides or locks what such a model lacks), so none is left to drop.
        /// </summary>
        public void SetLimitedUI()
        {
        }

        /// <summary>Shows the source priorities of the backup strategy, highest first.</summary>
        public void SetPriorityType(BackupStrategy.PriorityType[] priorities)
        {
            if (labelPriorities == null)
            {
                labelPriorities = new Label { AutoSize = true };
                AddRow("Priorities", labelPriorities);
                FitToRows();
            }
            labelPriorities.Text = priorities == null ? string.Empty : string.Join(", ", Array.ConvertAll(priorities, p => p.ToString()));
        }
    }

    /// <summary>The short (mini) form of an amplifier.</summary>
    public class GonzoShortForm : GonzoPanelForm
    {
        public GonzoShortForm(Gonzo ownerNode)
            : base(ownerNode)
        {
        }

        /// <summary>The label of the amplifier changed: the title shows it again.</summary>
        public void updatePanelLabel(string newLabel)
        {
            UpdateTitleText();
            UpdateLabelText();
        }
    }
}
