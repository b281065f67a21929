using System.Linq;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using Northwoods.Go;

namespace Norvivex.Creator.ExpansionCards {
    /// <summary>
    /// A stream of an analog or ADAT card whose channels are blocks of their own: one Input or
    /// Output block per channel, stacked below each other. An ADAT output may use a single port
    /// for all its channels. The channels of a card that supports it move together.
    /// </summary>
    public class ChannelAudioStream : CardStream {
        /// <summary>Whether the channels show a pre-gain LED (input cards that have one).</summary>
        public bool uses_preGainLED = false;

        /// <summary>The outline drawn around the channel blocks while they move as a group, or null.</summary>
        public GoDrawing streamOutlines;

        public ChannelAudioStream(int numChannels) : this(numChannels, false) { }

        public ChannelAudioStream(int numChannels, bool usesSinglePort) : base(numChannels) {
            channels = new IONode[numChannels];
            if (usesSinglePort) {
                num_ports = 1;
            }
        }

        public bool Contains(IONode node) {
            return node != null && channels != null && channels.Contains(node);
        }

        public override int GetNumHiddenChannels() {
            return channels == null ? 0 : channels.Count(node => node != null && !node.Visible);
        }

        public override void AddChannel(IONode node, int channelIndex) {
            if (channels == null || channelIndex < 0 || channelIndex >= channels.Length) {
                ApplicationLog.Debug("In ChannelAudioStream.AddChannel() index: " + channelIndex + " is out of expected range");
                return;
            }
            channels[channelIndex] = node;
            node.AudioStream = this;
        }

        /// <summary>
        /// Takes the block of channel index (from 1) off the drawing and out of the stream; a
        /// variable ADAT card hides its unused channels this way.
        /// </summary>
        public void RemoveVariableNode(int index) {
            IONode node = GetChannel(index - 1);
            if (node == null) {
                return;
            }
            channels[index - 1] = null;
            if (node.Document != null) {
                node.Document.Remove(node);
            }
        }

        /// <summary>Analog channels have no network subscriptions.</summary>
        public override void SetSubscription(int listenerStreamIndex, string subscrVal, bool sendMessage) {
            ApplicationLog.Debug("In ChannelAudioStream.SetSubscription() a channel card has no subscriptions");
        }

        /// <summary>Sets the label of channel channelIndex (from 1); "N/A" never overwrites a label.</summary>
        public override void SetChannelLabel(int channelIndex, string label, bool sendMessage) {
            if (label == null || label.Equals("N/A")) {
                return;
            }
            IONode node = GetChannel(channelIndex - 1);
            CreatorProperty pLabel = node != null ? node.GetProperty(DigitalStream.PROP_CHANNEL_LABEL) : null;
            if (pLabel == null) {
                ApplicationLog.Debug("In ChannelAudioStream.SetChannelLabel() index: " + channelIndex + " is out of expected range");
                return;
            }
            if (label.Equals(pLabel.GetValue() as string)) {
                return;
            }
            pLabel.SetValue(label, false, false, false, true);
        }

        /// <summary>
        /// Moves the other channel blocks by the delta when one of them was moved, if the card
        /// moves its channels as a group; the old outline is handed back for removal.
        /// </summary>
        public override bool ChannelGroupMove(IONode excludedNode, int deltaX, int deltaY, out GoDrawing oldOutline) {
            oldOutline = streamOutlines;
            if (channels == null || ownerCard == null || !ownerCard.SupportsGroupMove()) {
                return false;
            }
            foreach (IONode node in channels) {
                if (node != null && node != excludedNode) {
                    node.Location = new System.Drawing.PointF(node.Location.X + deltaX, node.Location.Y + deltaY);
                }
            }
            streamOutlines = CreateCardGroupOutline();
            return true;
        }

        /// <summary>Channel names for the card's netlist line: each channel's label, quoted.</summary>
        public override string ChannelNames(PortAlign portAlign) {
            if (channels == null) {
                return string.Empty;
            }
            return string.Join(",", channels.Where(node => node != null).Select(node => "\"" + node.LabelString + "\""));
        }

        /// <summary>Each channel's settings as ":{...}".</summary>
        public override string ChannelData(PortAlign portAlign) {
            if (channels == null) {
                return string.Empty;
            }
            string ret = string.Empty;
            foreach (IONode node in channels.Where(node => node != null)) {
                string data = node.SerializeNetList(node.Properties);
                if (data.Length == 0) {
                    continue;
                }
                if (!data.StartsWith("{") && !data.StartsWith(":")) {
                    data = "{" + data;
                }
                if (!data.EndsWith("}")) {
                    data += "}";
                }
                if (data.StartsWith("{")) {
                    data = ":" + data;
                }
                ret += data;
            }
            return ret;
        }
    }
}
