using System.Collections.Generic;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Northwoods.Go;

namespace Norvivex.Creator.ExpansionCards {
    /// <summary>
    /// An analog or ADAT card whose streams have a block per channel (ChannelAudioStream). Its
    /// streams are stacked in its slot; the card may let its channels move as a group.
    /// </summary>
    public class ChannelAudioCard : ExpansionCard {
        private const int StreamGap = 16;

        public ChannelAudioCard(NetworkNode.IOCardType cardType, int numInputStreams, int numOutputStreams)
            : base(cardType, numInputStreams, numOutputStreams) { }

        public override bool SetLocation(PortAlign portAlign, int top, int left, out int bottom) {
            bool found = false;
            int thisTop = top;
            foreach (CardStream stream in Streams(portAlign)) {
                if (stream == null) {
                    continue;
                }
                stream.Locate(thisTop, left, out bottom);
                thisTop = bottom + StreamGap;
                found = true;
            }
            bottom = found ? thisTop - StreamGap : thisTop;
            return true;
        }

        /// <summary>Like SetLocation; true when a channel block was not where it is expected.</summary>
        public override bool SetExpectedLocation(PortAlign portAlign, int top, int left, out int bottom) {
            bool found = false;
            bool moved = false;
            int thisTop = top;
            foreach (CardStream stream in Streams(portAlign)) {
                if (stream == null) {
                    continue;
                }
                if (stream.SetExpectedLocation(thisTop, left, out bottom)) {
                    moved = true;
                }
                thisTop = bottom + StreamGap;
                found = true;
            }
            bottom = found ? thisTop - StreamGap : thisTop;
            return moved;
        }

        /// <summary>Whether a side still has a pin without a channel block.</summary>
        public override bool HasCapacity(PortAlign portAlign) {
            int pinCount = ExpansionCardFactory.Instance.GetPinCount(portAlign, card_type);
            int used = 0;
            foreach (CardStream stream in Streams(portAlign)) {
                if (stream != null) {
                    used += stream.GetIONodes().Length;
                }
            }
            return used < pinCount;
        }

        public override void SetSupportsGroupMove(bool val) {
            supportsGroupMove = val;
        }

        public override bool SupportsGroupMove() {
            return supportsGroupMove;
        }

        public override void DoBackwardCompatibilityForInferno() {
        }

        /// <summary>
        /// The card's netlist line: the channel names in braces, "(slot)=card name", a header with
        /// the slot and the channel counts the card type includes, then each channel's data.
        /// </summary>
        public override string SerializeNetList(int slotIndex) {
            if (input_streams.Length + output_streams.Length == 0) {
                return string.Empty;
            }
            bool includesInCount, includesOutCount;
            ExpansionCardFactory.Instance.IncludesChannelCount(card_type, out includesInCount, out includesOutCount);
            int inChannels = 0;
            int outChannels = 0;
            string names = string.Empty;
            string data = string.Empty;
            foreach (CardStream stream in input_streams) {
                if (stream == null) {
                    continue;
                }
                names += (names.Length > 0 ? "," : string.Empty) + stream.ChannelNames(PortAlign.LEFT);
                data += stream.ChannelData(PortAlign.LEFT);
                inChannels += stream.GetNumChannels();
            }
            foreach (CardStream stream in output_streams) {
                if (stream == null) {
                    continue;
                }
                names += (names.Length > 0 ? "," : string.Empty) + stream.ChannelNames(PortAlign.RIGHT);
                data += stream.ChannelData(PortAlign.RIGHT);
                outChannels += stream.GetNumChannels();
            }
            string header = "{" + slotIndex + (includesInCount ? "," + inChannels : string.Empty) + (includesOutCount ? "," + outChannels : string.Empty) + "}";
            return "{" + names + "}(" + slotIndex.ToString("0000") + ")=" + ExpansionCardFactory.SerializeIOCardTypeForModule(card_type) + header + data + ";";
        }

        /// <summary>Adds the outlines drawn around the card's channel groups to the list.</summary>
        public void GetOutlines(List<GoDrawing> outlines) {
            foreach (CardStream stream in Streams(PortAlign.LEFT)) {
                AddOutline(stream, outlines);
            }
            foreach (CardStream stream in Streams(PortAlign.RIGHT)) {
                AddOutline(stream, outlines);
            }
        }

        private static void AddOutline(CardStream stream, List<GoDrawing> outlines) {
            ChannelAudioStream channelStream = stream as ChannelAudioStream;
            if (channelStream != null && channelStream.streamOutlines != null) {
                outlines.Add(channelStream.streamOutlines);
            }
        }

        /// <summary>After a design is read: each stream finishes its channels, and a group-moving card draws its outlines again.</summary>
        public void DoPostReadInitialization() {
            foreach (CardStream stream in Streams(PortAlign.LEFT)) {
                InitializeStreamAfterRead(stream);
            }
            foreach (CardStream stream in Streams(PortAlign.RIGHT)) {
                InitializeStreamAfterRead(stream);
            }
        }

        private void InitializeStreamAfterRead(CardStream stream) {
            if (stream == null) {
                return;
            }
            stream.DoPostReadInitialization();
            ChannelAudioStream channelStream = stream as ChannelAudioStream;
            if (channelStream != null && SupportsGroupMove()) {
                channelStream.streamOutlines = channelStream.CreateCardGroupOutline();
            }
        }

        /// <summary>
        /// Makes a block for the first free channel of a side (a variable card shows one more
        /// channel) and puts it into its stream; null when the side is full.
        /// </summary>
        public IONode AddHideableNode(PortAlign portAlign) {
            int pin = 0;
            foreach (CardStream stream in Streams(portAlign)) {
                if (stream == null) {
                    continue;
                }
                for (int i = 0; i < stream.GetNumChannels(); i++, pin++) {
                    if (stream.GetChannel(i) != null) {
                        continue;
                    }
                    IONode node = ExpansionCardFactory.Instance.CreateHideableNode(portAlign, card_type, OwnerDsp);
                    if (node == null) {
                        return null;
                    }
                    node.PinIndex = pin;
                    stream.AddChannel(node, i);
                    return node;
                }
            }
            return null;
        }

        /// <summary>Puts a block (from a saved design) into its stream at its pin; false when the pin is taken or off the card.</summary>
        public bool AddHideableNode(IONode node) {
            CardStream stream;
            int channelIndex;
            if (!FindChannelSlot(node, out stream, out channelIndex) || stream.GetChannel(channelIndex) != null) {
                return false;
            }
            stream.AddChannel(node, channelIndex);
            return true;
        }

        /// <summary>Puts a new channel block of the card into its stream at the pin (counted over the streams of its side).</summary>
        public override void AddChannelToStream(IONode channel, int index) {
            if (channel == null) {
                return;
            }
            int pin = channel.PinIndex;
            channel.PinIndex = index;
            CardStream stream;
            int channelIndex;
            if (FindChannelSlot(channel, out stream, out channelIndex)) {
                stream.AddChannel(channel, channelIndex);
            }
            else {
                channel.PinIndex = pin;
            }
        }

        /// <summary>Puts a pasted block into its stream at its pin, in place of any block there.</summary>
        public void AddIONodeForPaste(IONode node) {
            CardStream stream;
            int channelIndex;
            if (FindChannelSlot(node, out stream, out channelIndex)) {
                stream.AddChannel(node, channelIndex);
            }
        }

        /// <summary>The stream and channel of a block's pin (inputs on the left side, outputs on the right).</summary>
        private bool FindChannelSlot(IONode node, out CardStream found, out int channelIndex) {
            found = null;
            channelIndex = -1;
            if (node == null) {
                return false;
            }
            PortAlign side = node is Output || node is TalkerStream ? PortAlign.RIGHT : PortAlign.LEFT;
            int pin = node.PinIndex;
            foreach (CardStream stream in Streams(side)) {
                if (stream == null) {
                    continue;
                }
                if (pin < stream.GetNumChannels()) {
                    found = stream;
                    channelIndex = pin;
                    return true;
                }
                pin -= stream.GetNumChannels();
            }
            return false;
        }

        private CardStream[] Streams(PortAlign portAlign) {
            if (portAlign == PortAlign.LEFT) {
                return input_streams ?? new CardStream[0];
            }
            if (portAlign == PortAlign.RIGHT) {
                return output_streams ?? new CardStream[0];
            }
            return new CardStream[0];
        }
    }
}
