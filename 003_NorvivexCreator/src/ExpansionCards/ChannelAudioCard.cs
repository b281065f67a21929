using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;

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
