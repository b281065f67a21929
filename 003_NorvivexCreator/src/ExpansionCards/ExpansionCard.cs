/*
 * Holds the input and output CardStream arrays of one expansion card installed on an owner
 * NetworkNode, and answers port, node, height and stream queries by walking those arrays in slot
 * order and skipping null slots. Card-wide 1-based channel numbers are turned into a stream plus a
 * stream-local index, either by MapIndexToStream through composite pin ranges or by
 * GetStreamAndIndex through hidden-channel counts. Label and subscription setters, bulk subscribe
 * and unsubscribe, and variable-node removal all rely on that mapping. Removal also shrinks the
 * stream arrays, clears port ownership and lowers the used-channel counters. Once
 * PopulateStaticPorts has run, GetPorts returns the frozen port arrays instead of rebuilding them,
 * and most methods need OwnerDsp to be set first.
 */
using Norvivex.Creator.Converters;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Norvivex.LegoLib;
using Norvivex.Creator.Net.Dante;
using System.Windows.Forms;
using Norvivex.Creator.Net.Define;
using System.Reflection;
using static Norvivex.Creator.Nodes.Input;

namespace Norvivex.Creator.ExpansionCards
{
    /// <summary>
    /// Abstract base for every card type; subclasses supply layout, capacity, netlist serialization
    /// and per-card property handling, while this class owns the stream arrays, subscription
    /// routing and XML property round-trip. Instances order by their ToString text through
    /// CompareTo.
    /// </summary>
    public abstract class ExpansionCard : IComparable
    {
        /// <summary>
        /// Spacing constant available to subclasses; GetHeight in this class adds its own fixed gap
        /// of 16 between streams instead of this value.
        /// </summary>
        protected const int STREAM_SPACING = 8;
        /// <summary>
        /// Port snapshots taken by PopulateStaticPorts; while non-null, GetPorts returns these
        /// arrays unchanged, so streams added or removed later are not reflected in them.
        /// </summary>
        private NodePort[] staticLeftPorts = null;
        private NodePort[] staticRightPorts = null;

        //package private fields - sub-classes will access these directly
        public NetworkNode.IOCardType card_type;
        /// <summary>
        /// Number of slots the card fills, written through SetNumSlotsOccupied by variable-card
        /// initialization and read back with GetNumSlotsOccupied.
        /// </summary>
        protected int num_slots_occupied = 0;
        /// <summary>
        /// Declared stream counts from the constructor; ExpectedNumCardStreams returns them and the
        /// subscription loops use them as bounds even after the arrays are resized, which is why
        /// those loops fetch streams through the bounds-checked GetStream.
        /// </summary>
        protected int num_input_streams = 0;   // Can be used in Expansion Card Factory to keep track of Y position when adding node ports.
        protected int num_output_streams = 0;   // Ditto
        /// <summary>
        /// Owning node, assigned through OwnerDsp; Dispose, SetAnalogPortCorrection,
        /// UsesStaticPorts and variable-node removal dereference it.
        /// </summary>
        NetworkNode ownerDSP = null;
        public bool isInitiallyUnpopulatedVariableCard = false; // is used to check if VariableCard is set as Unpopulated
        public bool isNodeHidingCard = false;
        protected bool supportsGroupMove = false;
        bool isNorvivexDevice = false;
        public bool isNorvivexEndpoint = false;
        public bool isAssociating = false;
        /// <summary>
        /// Stream slots may be null; the constructor allocates the declared size, while
        /// AddStream(portAlign, cardStream), InsertStream and VariableNodeRemoved replace the whole
        /// array with a compacted one.
        /// </summary>
        protected CardStream[] input_streams;
        protected CardStream[] output_streams;
        /// <summary>
        /// Used-channel counters; ModifyInputCapacity and ModifyOutputCapacity subtract the hidden
        /// channels of a removed stream, and ClearVariableBlocks resets both to zero.
        /// </summary>
        protected int usedInChannels;
        protected int usedOutChannels;

        /// <summary>
        /// Per-pin input settings, filled from comma-separated XML values in DeserializeCardFrom;
        /// each stays null until a matching non-empty property is read.
        /// </summary>
        protected float[] inputLevelArray = null;   // Input Level
        protected string[] inputLabelArray = null;  // Input names
        protected bool[] inputMuteArray = null;
        protected string[] subscriptionArray = null;
        protected string[] powerOnSubscriptionArray = null;
        protected bool[] phantomPwrArray = null;
        protected RedlineGainType[] redlineGainTypeArray = null; // for inferno and earlier
        protected GainType[] gainTypeArray = null; // for inferno onwards
        protected InputType[] inputTypeArray = null;

        /// <summary>
        /// Per-pin output settings; InitializeCardOutputArrays sizes and defaults them, and
        /// DeserializeCardFrom can replace them from the file.
        /// </summary>
        protected float[] outputLevelArray = null;   // Output Level
        protected string[] outputLabelArray = null;  // Output names
        protected bool[] outputMuteArray = null;
        protected bool[] polarityArray = null;

        /// <summary>
        /// Named card properties; SerializeCardPropertiesTo writes each one and GetCardProperty
        /// looks one up by name, with null meaning the card has none.
        /// </summary>
        protected CreatorPropertyCollection cardProperties;

        /// <summary>
        /// Raised with the owner's original sender and arguments each time the owner node reports a
        /// label value change.
        /// </summary>
        public event EventHandler HostNameChanged;

        // Property definitions;
        public bool IsNorvivexDevice
        {
            get { return isNorvivexDevice; }
            set { isNorvivexDevice = value; }
        }

        public CreatorPropertyCollection CardProperties
        {
            get { return cardProperties; }
            set { cardProperties = value; }
        }

        /// <summary>
        /// Network device description; null for cards without one, in which case ToString falls
        /// back to the card type and the subscribe methods that read a talker's DanteInfo return
        /// early.
        /// </summary>
        public DanteDevice DanteInfo { get; set; } = null;

        /// <summary>
        /// Places this card's ports for one side starting at the given top and left, and reports
        /// through bottom where the next card may start.
        /// </summary>
        public abstract bool SetLocation(PortAlign portAlign, int top, int left, out int bottom);

        /// <summary>
        /// Same contract as SetLocation, but for the position the card is expected to take rather
        /// than its current one.
        /// </summary>
        public abstract bool SetExpectedLocation(PortAlign portAlign, int top, int left, out int bottom);

        /// <summary>
        /// Tells whether one side of the card can take another stream.
        /// </summary>
        public abstract bool HasCapacity(PortAlign portAlign);

        public abstract void SetSupportsGroupMove(bool val);

        public abstract bool SupportsGroupMove();

        /// <summary>
        /// Allocates both stream arrays at the declared sizes; every slot starts null and is filled
        /// later through AddStream with an index.
        /// </summary>
        protected ExpansionCard(NetworkNode.IOCardType cardType, int numInputStreams, int numOutputStreams)
        {
            card_type = cardType;
            num_input_streams = numInputStreams;
            num_output_streams = numOutputStreams;

            input_streams = new CardStream[num_input_streams];
            output_streams = new CardStream[num_output_streams];
        }

        /// <summary>
        /// Leaves both stream arrays null, so HasLeftPorts and HasRightPorts report false and
        /// GetPorts returns null until AddStream(portAlign, cardStream) creates the arrays.
        /// </summary>
        protected ExpansionCard(NetworkNode.IOCardType cardType)
        {
            card_type = cardType;
        }

        // Called from IDEForm when addender+OG card is added
        // putting it in a variable will help with highlighting cards on ESPView
        public NetworkNode OwnerDsp
        {
            // Assigning also subscribes this card to the new owner's LabelValueChanged, which is
            // how HostNameChanged gets raised; the value must not be null because the subscription
            // dereferences it.
            set
            {
                ownerDSP = value;
                ownerDSP.LabelValueChanged += ownerDSP_LabelValueChanged;
            }
            get
            {
                return ownerDSP;
            }
        }

        /// <summary>
        /// Relays the owner's label change to HostNameChanged listeners, passing sender and args
        /// through unchanged; nothing happens when no listener is attached.
        /// </summary>
        private void ownerDSP_LabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (HostNameChanged != null)
            {
                HostNameChanged(sender, args);
            }
        }

        // guard against the usual circular references to ExpansionCard instances
        // (e.g. via TalkerStream & CHILD_STREAM -> ExpansionCard -> IONode, etc.)
        public virtual void Dispose()
        {
            // Ports come from GetPorts, so after PopulateStaticPorts these are the cached arrays.
            // Each port is detached from the owner's left-port list, its label and the port itself
            // are removed from the owner, and its IONode is removed from the composite view's
            // document when a view exists. OwnerDsp must be set before this runs.
            var leftPorts = GetPorts(PortAlign.LEFT);
            if (leftPorts != null)
            {
                foreach (var port in leftPorts)
                {
                    OwnerDsp.RemoveLeftPort(port);
                    OwnerDsp.Remove(port.Label);
                    OwnerDsp.Remove(port);

                    if (OwnerDsp.CompositeView != null)
                        OwnerDsp.CompositeView.GraphDoc.Remove(port.IONode);
                }
            }

            // Mirror of the left-side teardown using the owner's right-port list.
            var rightPorts = GetPorts(PortAlign.RIGHT);
            if (rightPorts != null)
            {
                foreach (var port in rightPorts)
                {
                    OwnerDsp.RemoveRightPort(port);
                    OwnerDsp.Remove(port.Label);
                    OwnerDsp.Remove(port);

                    if (OwnerDsp.CompositeView != null)
                        OwnerDsp.CompositeView.GraphDoc.Remove(port.IONode);
                }
            }
        }

        /// <summary>
        /// True as soon as the input array exists, even when it has length zero or only null slots.
        /// </summary>
        public bool HasLeftPorts()
        {
            return (input_streams != null);
        }

        public bool HasRightPorts()
        {
            return (output_streams != null);
        }

        /// <summary>
        /// Owners that report IsRedline or IsInferno get no correction at all; for others every
        /// input stream receives leftOffset and every output stream rightOffset, so each slot must
        /// hold a stream.
        /// </summary>
        public void SetAnalogPortCorrection(int leftOffset, int rightOffset)
        {
            if (ownerDSP.IsRedline() || ownerDSP.IsInferno())
            {
                return;
            }
            if (input_streams != null)
            {
                foreach (var stream in input_streams)
                {
                    stream.SetAnalogPortCorrection(leftOffset);
                }
            }
            if (output_streams != null)
            {
                foreach (var stream in output_streams)
                {
                    stream.SetAnalogPortCorrection(rightOffset);
                }
            }
        }

        /// <summary>
        /// Default does nothing; subclasses that draw outlines around their streams override it.
        /// </summary>
        public virtual void SetBoundingBox(List<GoDrawing> inOutlines, List<GoDrawing> outOutlines)
        {
        }

        /// <summary>
        /// Both arrays are iterated without a null-array check, so the card must have been built
        /// with stream arrays on both sides; null slots are skipped.
        /// </summary>
        public void SetIONodeTitles()
        {
            foreach (var stream in input_streams)
            {
                if (stream != null)
                {
                    stream.SetIONodeTitles();
                }
            }
            foreach (var stream in output_streams)
            {
                if (stream != null)
                {
                    stream.SetIONodeTitles();
                }
            }
        }

        public void AlignChannelNodesToMaster()
        {
            // The enum name is used for prefix tests, so any card type whose name begins with
            // DANTE or COBRANET is excluded from alignment on both sides.
            string cardName = card_type.ToString();
            for (int streamIndex = 0; streamIndex < input_streams.Length; streamIndex++)
            {
                if (input_streams[streamIndex] != null)
                {
                    // for surround only the first stream is aligned here
                    if (card_type == NetworkNode.IOCardType.SURROUND && streamIndex > 0)
                        continue;

                    // Dante and Cobranet shouldn't be aligned, as they can have subscribed memberships that differ from their container 
                    if (!cardName.StartsWith("DANTE") && !cardName.StartsWith("COBRANET"))
                    {
                        // Input stream alignment for every non-null slot except later surround
                        // streams and the excluded network card types.
                        input_streams[streamIndex].AlignChannelNodesToMaster();
                    }
                }
            }
            foreach (var stream in output_streams)
            {
                // Dante and Cobranet shouldn't be aligned, as they can have subscribed memberships that differ from their container 
                if (stream != null && !cardName.StartsWith("DANTE") && !cardName.StartsWith("COBRANET"))
                {
                    // This return leaves the whole method, so no output stream after this point on
                    // an OUT8_ADAT card of such an owner gets aligned.
                    if (cardName.Equals("OUT8_ADAT") && Utils.IsRedlineOrInferno(OwnerDsp as ESP))
                    {
                        // When we insert an ADAT (8in 8out, output stream number 2 is a child to 8input Y block) 
                        // and via open project if we have the respective connection, it creates Y block with connection. 
                        // This y block has output stream as a child of composite and we don't want to unalign the stream.
                        // Input stream has a child as a connection but that is skipped in openproject flow so won't be in this situation.
                        return;
                    }
                    stream.AlignChannelNodesToMaster();
                }
            }
        }

        /// <summary>
        /// Stores a stream at a fixed slot. A negative index warns and returns; an index at or past
        /// the declared count warns but still reaches the owner assignment below; an alignment
        /// other than LEFT or RIGHT returns without touching the stream.
        /// </summary>
        public void AddStream(PortAlign portAlign, CardStream stream, int index)
        {
            if (index < 0)
            {
                outOfRangeWarning();
                return;
            }

            if (portAlign == PortAlign.LEFT)
            {
                if (index >= num_input_streams)
                {
                    outOfRangeWarning();
                }
                else
                {
                    input_streams[index] = stream;
                }
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                if (index >= num_output_streams)
                {
                    outOfRangeWarning();
                }
                else
                {
                    output_streams[index] = stream;
                }
            }
            else
            {
                return;
            }
            // Gives the stream its back-reference to this card.
            stream.SetOwnerCard(this);
        }

        /// <summary>
        /// Collects input nodes first and then output nodes, in slot order, dropping null slots and
        /// null nodes; each stream's GetIONodes result is assumed non-null.
        /// </summary>
        public IONode[] GetIONodes()
        {
            var result = new List<IONode>();
            if (input_streams != null)
            {
                foreach (var ip in input_streams)
                {
                    if (ip != null)
                    {
                        var inNodes = ip.GetIONodes();
                        result.AddRange(inNodes.Where(inNode => inNode != null));
                    }
                }
            }
            if (output_streams != null)
            {
                foreach (var op in output_streams)
                {
                    if (op != null)
                    {
                        var outNodes = op.GetIONodes();
                        result.AddRange(outNodes.Where(outNode => outNode != null));
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Input-side subset of GetIONodes, with the same slot order and null filtering.
        /// </summary>
        public IONode[] GetInputNodes()
        {
            var result = new List<IONode>();
            if (input_streams != null)
            {

                foreach (var ip in input_streams)
                {
                    if (ip != null)
                    {
                        var inNodes = ip.GetIONodes();
                        result.AddRange(inNodes.Where(inNode => inNode != null));
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Output-side subset of GetIONodes, with the same slot order and null filtering.
        /// </summary>
        public IONode[] GetOutputNodes()
        {
            var result = new List<IONode>();
            if (output_streams != null)
            {
                foreach (var op in output_streams)
                {
                    if (op != null)
                    {
                        var outNodes = op.GetIONodes();
                        result.AddRange(outNodes.Where(outNode => outNode != null));
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Sums the channel counts of the streams before the matching one. With streams of 8, 4 and
        /// 2 channels, the offset of the third is 12. When the stream is not found the total of all
        /// channels is returned, and every slot visited must be non-null. Any alignment other than
        /// LEFT is treated as the output side.
        /// </summary>
        public int GetChannelOffset(PortAlign portAlign, CardStream stream)
        {
            int count = 0;
            if (portAlign == PortAlign.LEFT)
            {
                foreach (var ip in input_streams)
                {
                    if (ip == stream)
                    {
                        return count;
                    }
                    count += ip.GetNumChannels();
                }
            }
            else
            {
                foreach (var op in output_streams)
                {
                    if (op == stream)
                    {
                        return count;
                    }
                    count += op.GetNumChannels();
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the cached static array when one exists for that side; otherwise builds a fresh
        /// array by letting each non-null stream append its ports. Null is returned when that
        /// side's stream array is null or the alignment is neither LEFT nor RIGHT.
        /// </summary>
        public NodePort[] GetPorts(PortAlign portAlign)
        {
            if (portAlign == PortAlign.LEFT && staticLeftPorts != null)
            {
                return staticLeftPorts;
            }
            else if (portAlign == PortAlign.RIGHT && staticRightPorts != null)
            {
                return staticRightPorts;
            }

            // Use List<> to build the array dynamically since we don't know the target size
            List<NodePort> built_ports;
            if (portAlign == PortAlign.LEFT)
            {
                if (input_streams == null)
                {
                    return null;
                }
                built_ports = new List<NodePort>();
                foreach (var ip in input_streams)
                {
                    if (ip != null)
                    {
                        // Each stream appends its own ports to the shared list, so port order
                        // follows slot order.
                        ip.GetPorts(built_ports);
                    }
                }
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                if (output_streams == null)
                {
                    return null;
                }
                built_ports = new List<NodePort>();
                foreach (var op in output_streams)
                {
                    if (op != null)
                    {
                        op.GetPorts(built_ports);
                    }
                }
            }
            else
            {
                return null;
            }

            return built_ports.ToArray();
        }

        /// <summary>
        /// Returns the count of all the ports for the given port alignment
        /// </summary>
        /// <param name="portAlign"></param>
        /// <returns></returns>
        public int GetNumPorts(PortAlign portAlign)
        {
            // Counts through the streams themselves and never through the static cache, so after
            // PopulateStaticPorts this can differ from the length of GetPorts; other alignments
            // count 0.
            int count = 0;
            if (portAlign == PortAlign.LEFT)
            {
                if (input_streams != null)
                {
                    foreach (var ip in input_streams)
                    {
                        if (ip != null)
                        {
                            count += ip.GetNumPorts();
                        }
                    }
                }
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                if (output_streams != null)
                {
                    foreach (var op in output_streams)
                    {
                        if (op != null)
                        {
                            count += op.GetNumPorts();
                        }
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Called from BlockAlignment
        /// </summary>
        /// <returns></returns>
        public NodePort GetLastPort(PortAlign portAlign)
        {
            // Uses the last slot of the array, so that side must have at least one stream and its
            // last slot must not be null; other alignments give null.
            NodePort port = null;

            switch (portAlign)
            {
                case PortAlign.LEFT:
                    port = input_streams[input_streams.Length - 1].GetLastPort();
                    break;
                case PortAlign.RIGHT:
                    port = output_streams[output_streams.Length - 1].GetLastPort();
                    break;
                default:
                    break;
            }

            return port;

        }

        /// <summary>
        /// Called from BlockAlignment
        /// </summary>
        /// <returns></returns>
        public NodePort GetFirstPort(PortAlign portAlign)
        {
            // Uses slot 0, so that side must have at least one stream there; other alignments give
            // null.
            NodePort port = null;

            switch (portAlign)
            {
                case PortAlign.LEFT:
                    port = input_streams[0].GetFirstPort();
                    break;
                case PortAlign.RIGHT:
                    port = output_streams[0].GetFirstPort();
                    break;
                default:
                    break;
            }

            return port;

        }

        /// <summary>
        /// Stacks stream heights plus a 16-unit gap between slots. Three input streams of heights
        /// 40, 40 and 24 give 104 + 16 × 2 = 136. The gap is counted from the array length, null
        /// slots included. SURROUND inputs use only the first stream's height, with no gap, and a
        /// missing array gives 0.
        /// </summary>
        public int GetHeight(PortAlign portAlign)
        {
            int height = 0;
            if (portAlign == PortAlign.LEFT)
            {
                if (input_streams == null)
                {
                    return height;
                }
                // skip surround for now
                if (card_type == NetworkNode.IOCardType.SURROUND)
                {
                    height = height + input_streams[0].StreamHeight();
                }
                else
                {
                    foreach (var ip in input_streams)
                    {
                        if (ip != null)
                        {
                            height = height + ip.StreamHeight();
                        }
                    }
                    // add inter-stream spacing 
                    if(input_streams.Length > 1)
                        height = height + (16 * (input_streams.Length - 1));
                }
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                if (output_streams == null)
                {
                    return height;
                }
                for (var i=0; i < output_streams.Length; i++)
                {
                    if (output_streams[i] != null)
                    {
                        height = height + output_streams[i].StreamHeight();
                    }
                }
                // add inter-stream spacing 
                if(output_streams.Length > 1)
                    height = height + (16 * (output_streams.Length - 1));
            }
            return height;
        }

        /// <summary>
        /// Shows a modal message box, so it blocks the calling UI thread until dismissed.
        /// </summary>
        public void outOfRangeWarning()
        {
            MessageBox.Show("Index out of range");
        }

        // used by InitializeNodes for Variable EC cards
        // we don't allow upsizing of Variable Expansion Blocks
        public void SetNumSlotsOccupied(int numSlots)
        {
            // Stored as given with no range check; only the read-back in GetNumSlotsOccupied uses
            // it here.
            num_slots_occupied = numSlots;
        }

        // used by InitializeNodes for Variable Expansion Cards
        public int GetNumSlotsOccupied()
        {
            return num_slots_occupied;
        }

        // only AES distribution card uses this API
        public virtual void AddChannelToStream(IONode channel, int index)
        {
            // Default ignores the channel; only subclasses that support adding single channels
            // override it.
            return;
        }

        public bool IsInitiallyUnpopulatedVariableCard()
        {
            return isInitiallyUnpopulatedVariableCard;
        }

        public bool IsNodeHiding()
        {
            return isNodeHidingCard;
        }

        // provided access to pager through ExpansionCardFactory
        public void AddStreamWrapper(PortAlign portAlign, CardStream stream, int index)
        {
            // Unlike AddStream with an index, this silently ignores out-of-range indices, checks
            // the current array length instead of the declared count, does not set the stream's
            // owner card, and sends every alignment other than LEFT to the outputs.
            if (index < 0)
            {
                return;
            }

            if (portAlign == PortAlign.LEFT)
            {
                if (input_streams != null && index < input_streams.Length)
                    input_streams[index] = stream;
            }
            else
            {
                if (output_streams != null && index < output_streams.Length)
                    output_streams[index] = stream;
            }
        }

        // provided access to Pager through ExpansionCardFactory
        public bool CardTypeMatches(NetworkNode.IOCardType targetType)
        {
            // Exact enum equality; no family grouping is applied.
            return (card_type == targetType);
        }

        // defined so Pager can re-populate cards after de-serialization
        // they come in not populated as they may be variable cards
        public int ExpectedNumCardStreams(PortAlign portAlign)
        {
            // Returns the declared counts from the constructor, not the current array lengths that
            // NumCardStreams reports.
            switch (portAlign)
            {
                case PortAlign.LEFT: return num_input_streams;
                case PortAlign.RIGHT: return num_output_streams;
                default: return 0;
            }
        }

        // NOTE: this API is only used for getting the number of input_streams/output_streams
        // provided for CardStream to add a stream to card streams
        // when obtaining port alignment for those, we need to know how many streams to allocate
        public int NumCardStreams(PortAlign portAlign)
        {
            // Current array length, null slots included, or 0 when the array was never created;
            // other alignments give 0.
            switch (portAlign)
            {
                case PortAlign.LEFT: return (input_streams==null) ? 0 : input_streams.Length;
                case PortAlign.RIGHT: return (output_streams==null) ? 0 : output_streams.Length;
                default: return 0;
            }
        }

        /// <summary>
        /// Finds which stream owns a 1-based card pin index and converts it to a stream-relative
        /// index. Composite audio streams, unless amp-link handling applies, are asked directly.
        /// Other streams match when the index falls inside their composite node's pin range. When
        /// nothing matches, the last non-null stream visited is returned, or null if that was a
        /// non-matching composite, with adjustedIndex as last written.
        /// </summary>
        public CardStream MapIndexToStream(int index, PortAlign portAlign, out int adjustedIndex)
        {
            CardStream returnStream = null;
            adjustedIndex = index;
            CardStream[] streams=null;

            if (portAlign == PortAlign.LEFT)
            {
                streams = input_streams;
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                streams = output_streams;
            }
            if (streams == null)
            {
                return null;
            }

            // True for an amp-link output card type that the factory does not treat as variable
            // for this owner; such cards skip the composite lookup and use the pin-range test for
            // every stream.
            bool handleAsDanteAmpLink = PortHelper.IsAmplinkADATCardOut(card_type) && 
                                        !ExpansionCardFactory.Instance.IsVariableAmpLink(card_type, OwnerDsp);

            foreach (var stream in streams)
            {
                if (stream != null)
                {
                    returnStream = stream;

                    // handle composite getting downcast to normal streaming
                    // un-schedule code has to do this
                    // OR 
                    // if card is of type DanteAmpLink* then we need to map iput pin to output pin and not composite
                    // also need to handle adjusting index
                    if ((returnStream is CompositeAudioStream) && !handleAsDanteAmpLink)
                    {
                        // The composite lookup takes a zero-based pin, hence index - 1; a negative
                        // result means this stream does not own the pin, and the search continues.
                        adjustedIndex = (returnStream as CompositeAudioStream).GetStreamChannelIndexFromPinIndex(index - 1);
                        if (adjustedIndex >= 0)
                        {
                            // see comments in GetStreamChannelIndexFromPinIndex
                            // we must increment adjustedIndex by 1 for stream channel index to work
                            // this was a bug that was fixed because of TNB III analog stream
                            // there is no KWDebugView where these are used
                            adjustedIndex = adjustedIndex + 1;
                            return returnStream;
                        }
                        // there's a chance we want to still look at the child
                        returnStream = null;
                    }
                    else
                    {
                        var compositeNode = returnStream.GetCompositeNode();
                        var hiddenChannels = 0;
                        if (compositeNode == null)
                        {
                            // we now assume that composite node is not scheduled
                            hiddenChannels = returnStream.GetNumHiddenChannels();

                        }
                        else if (compositeNode is DigitalStream)
                        {
                            // For a DigitalStream composite node the range width is its
                            // StreamCount rather than the stream's hidden-channel count.
                            hiddenChannels = (compositeNode as DigitalStream).StreamCount;

                        }

                        // Pins PinIndex+1 through PinIndex+width belong to this stream. With
                        // PinIndex 8, width 4 and index 10, the check 9 ≤ 10 ≤ 12 holds and
                        // adjustedIndex becomes 2. A stream with no composite node never matches
                        // here.
                        if ((compositeNode != null) && (compositeNode.PinIndex + 1 <= index)
                            && ((compositeNode.PinIndex + hiddenChannels) >= index))
                        {
                            // for composite: the index of schedule is HW pin + 1
                            adjustedIndex = index - compositeNode.PinIndex;
                            return returnStream;
                        }


                    }
                }
            }
            return returnStream;
        }

        public void SetRxLabel(int channelIndex, string label, bool sendMessage)
        {
            int streamChannelIndex;
            // The channel index is resolved on the input side; when no stream owns it the label is
            // dropped without notice.
            CardStream cardStream = MapIndexToStream(channelIndex, PortAlign.LEFT, out streamChannelIndex);
            if (cardStream != null)
            {
                cardStream.SetChannelLabel(streamChannelIndex, label, sendMessage);
            }
        }

        public void SetTxLabel(int channelIndex, string label, bool sendMessage)
        {
            int streamChannelIndex;
            // Output-side twin of SetRxLabel, using the same pin-to-stream mapping.
            CardStream cardStream = MapIndexToStream(channelIndex, PortAlign.RIGHT, out streamChannelIndex);
            if (cardStream != null)
            {
                cardStream.SetChannelLabel(streamChannelIndex, label, sendMessage);
            }
        }

        // used to track subscriptions in ESP/Cards for IPX bridging
        // may come in as an override from ESP, if so, don't send output label change back to driver
        public void SetSubscription(int listenerStreamIndex, string subscrVal, bool sendMessage)
        {
            int streamChannelIndex;
            CardStream cardStream = MapIndexToStream(listenerStreamIndex, PortAlign.LEFT, out streamChannelIndex);
            if (cardStream != null)
            {
                // The stream gets the subscription first; the owner is then told using the
                // stream-local index, not the card-wide channelIndex passed in.
                cardStream.SetSubscription(streamChannelIndex, subscrVal, sendMessage);
                if (OwnerDsp != null)
                {
                    OwnerDsp.StreamSubscriptionUpdated(streamChannelIndex, subscrVal, sendMessage);
                }
            }
        }

        /// <summary>
        /// Applies pairs of the form listener,talker separated by semicolons, both 1-based. For
        /// "3,5;" the value becomes the talker's fifth canonical name plus ";" plus its device
        /// name, set on card-wide listener channel 3. Empty entries and empty halves are skipped,
        /// as are unparsable numbers and talker numbers above the talker's channel count.
        /// </summary>
        public void SubscribeBulk(ExpansionCard talkerDevice, string indices)
        {
            if (talkerDevice == null || talkerDevice.DanteInfo == null || talkerDevice.DanteInfo.TxCanonicalNames == null)
                return;
            
            string deviceNameSubs = talkerDevice.DanteInfo.DeviceName; // for suffix of subscription
            
            // 1,1;2,2; or listener stream index, then talker stream channel (1 based) 
            string[] subParams = indices.Split(';');
            int streamChannelIndex = 0;
            // Upper bound for talker channel numbers, taken from how many canonical names the
            // talker publishes.
            int talkerTotalChannelCount = talkerDevice.DanteInfo.TxCanonicalNames.Length;

            foreach (var sub in subParams)
            {
                if (sub.Equals(""))
                    continue; // expected to happen for many subscriptions

                var subParamPair = sub.Split(',');
                if (subParamPair[0].Equals(""))
                    continue;
                if (subParamPair[1].Equals(""))
                    continue;

                int listenerChannelIndex, talkerChannelIndex;

                if (Int32.TryParse(subParamPair[0], out listenerChannelIndex) &&
                    Int32.TryParse(subParamPair[1], out talkerChannelIndex) &&
                    talkerChannelIndex <= talkerTotalChannelCount)
                {
                    var subscription = talkerDevice.DanteInfo.TxCanonicalNames[talkerChannelIndex - 1] +
                        ";" + deviceNameSubs;
                    CardStream cardStream;
                    // Splits the card-wide listener number into a stream and its 1-based channel
                    // by subtracting hidden-channel counts stream by stream.
                    GetStreamAndIndex(listenerChannelIndex, out cardStream, out streamChannelIndex);
                    if (cardStream != null)
                    {
                        // need to use 1 based streamChannelIndex
                        cardStream.SetSubscription(streamChannelIndex, subscription, true);
                    }
                }
            }
        }

        /// <summary>
        /// Every hidden channel of every declared input stream, numbered from 1 within each stream,
        /// gets the same subscription value with a message sent; streams reporting zero hidden
        /// channels are passed over.
        /// </summary>
        public void SubscribeAllToOne(string subscrVal)
        {
            // set the menu to add numCompositePins
            for (var inputIndex = 0; inputIndex < num_input_streams; inputIndex++)
            {
                CardStream cardStream = GetStream(PortAlign.LEFT, inputIndex);
                if (cardStream != null)
                {
                    int numStreams = cardStream.GetNumHiddenChannels();
                    // numStreams can be zero
                    for (int i = 1; i <= numStreams; i++)
                    {
                        cardStream.SetSubscription(i, subscrVal, true);
                    }
                }
            }
        }

        /// <summary>
        /// Hands out the talker's channels in order across all listener streams. Two listener
        /// streams of 16 hidden channels each and a talker with 24 names give stream 1 channels
        /// 1–16 the talker's 1–16 and stream 2 channels 1–8 the talker's 17–24. Listener channels
        /// after the talker runs out are left as they were.
        /// </summary>
        public void SubscribeOneToOne(ExpansionCard talkerDevice)
        {
            if (talkerDevice == null || talkerDevice.DanteInfo == null || talkerDevice.DanteInfo.TxCanonicalNames == null)
                return;

            // 32x32 to 32x32
            string deviceNameSubs = talkerDevice.DanteInfo.DeviceName; // for suffix of subscription
            // Shared 1-based cursor into the talker's names that keeps advancing across streams,
            // so it is not reset per listener stream.
            int talkerStreamChannelIndex = 1;
           
            for (var inputIndex = 0; inputIndex < num_input_streams; inputIndex++)
            {
                CardStream cardStream = GetStream(PortAlign.LEFT, inputIndex);
                if (cardStream != null)
                {
                    int numStreams = cardStream.GetNumHiddenChannels();
                    // numStreams can be zero
                    for (int i = 1; i <= numStreams; i++)
                    {
                        // range check for non AmpLink subscriptions
                        if (talkerDevice.DanteInfo.TxCanonicalNames.Length >= talkerStreamChannelIndex)
                        {
                            var subscription = talkerDevice.DanteInfo.TxCanonicalNames[talkerStreamChannelIndex++ - 1] +
                            ";" + deviceNameSubs;
                            cardStream.SetSubscription(i, subscription, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes semicolon-separated card-wide 1-based listener channels, such as "2;5", and clears
        /// each one's subscription to an empty string with a message sent; empty entries are
        /// skipped.
        /// </summary>
        public void UnsubscribeBulk(string subscrVal)
        {
            string[] subParams = subscrVal.Split(';');
            int streamChannelIndex = 0;
            foreach (var sub in subParams)
            {
                if (sub.Equals(""))
                    continue;

                int channelIndex;
                Int32.TryParse(sub, out channelIndex);
                CardStream cardStream;
                GetStreamAndIndex(channelIndex, out cardStream, out streamChannelIndex);
                if (cardStream != null)
                {
                    cardStream.SetSubscription(streamChannelIndex, "", true);
                }
            }
        }

        // for a single device, apply "" to all channels
        public void UnsubscribeAll()
        {
            // Clears every hidden channel of every declared input stream, numbered from 1 within
            // each stream, to an empty subscription.
            for (var inputIndex = 0; inputIndex < num_input_streams; inputIndex++)
            {
                CardStream cardStream = GetStream(PortAlign.LEFT, inputIndex);
                if (cardStream != null)
                {
                    int numStreams = cardStream.GetNumHiddenChannels();
                    // numStreams can be zero
                    for (int i = 1; i <= numStreams; i++)
                    {
                        cardStream.SetSubscription(i, "", true);
                    }
                }
            }
        }

        // used to set subscriptions by ExpansionCard
        // this is the same logic as MapIndexToCardStream, but doesn't do reference cost passing which caused a few clients problems
        // switch to using MapIndexToCardStream in the future (handle variable EC with composite stream)
        public void GetStreamAndIndex(int channelIndex, out CardStream cardStream, out int streamChannelIndex)
        {
            // Walks declared input streams and subtracts each one's hidden-channel count until the
            // remainder fits. With two streams of 8, channel 11 becomes 3 after the first stream,
            // so the second stream and index 3 are returned. If the index exceeds every stream,
            // cardStream keeps whatever the last declared slot held and streamChannelIndex stays
            // 0.
            int index = channelIndex;
            streamChannelIndex = 0;
            cardStream = null;

            for (var streamIndex = 0; streamIndex < num_input_streams; streamIndex++)
            {
                // Null slots leave the remaining index unchanged and are simply passed over.
                cardStream = GetStream(PortAlign.LEFT, streamIndex);
                if (cardStream != null)
                {
                    int numHiddenChannels = cardStream.GetNumHiddenChannels();
                    // numHiddenChannels can be zero
                    if (index > numHiddenChannels)
                    {
                        index = index - numHiddenChannels;
                    }
                    else
                    {
                        streamChannelIndex = index;
                        return;
                    }
                }
            }
        }

        // returns stream, may be undefined
        public CardStream GetStream(PortAlign portAlign, int index)
        {

            // Returns null for a negative index, a missing array, an index past the current
            // length, an alignment other than LEFT or RIGHT, or an empty slot.
            if (index < 0)
            {
                return null;
            }

            if (portAlign == PortAlign.LEFT)
            {
                if (input_streams == null)
                {
                    return null;
                }
                if (input_streams.Length <= index)
                {
                    return null;
                }
                return input_streams[index];
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                if (output_streams == null)
                {
                    return null;
                }
                if (output_streams.Length <= index)
                {
                    return null;
                }
                return output_streams[index];
            }
            return null;
        }

        // used by label setter and associating endpoint
        // this API currently only works for cases where the node has no children
        public virtual CardStream GetNodeStream(IONode node)
        {
            // Default finds no stream; subclasses that can map a node to its stream override it.
            return null;
        }

        /// <summary>
        /// Default makes no change; subclasses override when older Redline projects need adjusting.
        /// </summary>
        public virtual void DoBackwardCompatibilityForRedline()
        {

        }

        /// <summary>
        /// Each card type must provide its own adjustment for older Inferno projects.
        /// </summary>
        public abstract void DoBackwardCompatibilityForInferno();

        // used in BlockAlignment
        public void AddStream(PortAlign portAlign, CardStream cardStream)
        {
            // Rebuilds the array with the new stream placed before the first existing stream whose
            // pin index is larger, so pins 0 and 16 plus a new 8 become 0, 8, 16. Equal pin
            // indices go after existing ones. Null slots are dropped, and a missing array becomes
            // a one-element array.
            int pinIndex = PinIndex(cardStream);
            bool havePlacedCardStream = false;
            IONode compositeNode = cardStream.GetCompositeNode();

            if (portAlign == PortAlign.LEFT)
            {
                List<CardStream> newStreams = new List<CardStream>();
                // Add neww with respect to master order (by pin index)
                if (input_streams != null)
                {
                    foreach (CardStream ip in input_streams)
                    {
                        if (ip != null)
                        {
                            if (!havePlacedCardStream && (pinIndex < PinIndex(ip)))
                            {
                                newStreams.Add(cardStream);
                                havePlacedCardStream = true;
                            }
                            newStreams.Add(ip);
                        }
                    }
                }
                if (!havePlacedCardStream)
                {
                    newStreams.Add(cardStream);
                }
                input_streams = newStreams.ToArray();
                if (input_streams.Length > 64)
                {
                    System.Console.WriteLine("Number of output streams = " + output_streams.Length);
                }
            }
            else
            {
                List<CardStream> newStreams = new List<CardStream>();
                // Add neww with respect to master order (by pin index)
                if (output_streams != null)
                {
                    foreach (CardStream op in output_streams)
                    {
                        if (op != null)
                        {
                            if (!havePlacedCardStream && (pinIndex < PinIndex(op)))
                            {
                                newStreams.Add(cardStream);
                                havePlacedCardStream = true;
                            }
                            newStreams.Add(op);
                        }
                    }
                }
                if (!havePlacedCardStream)
                {
                    newStreams.Add(cardStream);
                }
                output_streams = newStreams.ToArray();

                // Check for too many streams for an ADAT card
                if (PortHelper.IsAmplinkADATCardOut(card_type))
                {
                    if (output_streams.Length > 8)
                    {
                        System.Console.WriteLine("Number of output streams = " + output_streams.Length);
                    }
                }
            }
        }

        // allows variable cards to align against fixed port streams
        public virtual void SyncStreamPropertiesWithMaster(CardStream containerStream, int startIndex, PortAlign portAlign)
        {
        }

        // used in BlockAlignment
        public void InsertStream(PortAlign portAlign, int pinIndex, CardStream cardStream)
        {
            // Inserts by a pin index supplied by the caller. On the input side only existing
            // streams that are CompositeAudioStream are copied into the new array; other entries
            // and null slots are not kept. Streams without an actual composite node count as -1,
            // so the new stream is never placed ahead of them.
            bool havePlacedCardStream = false;

            if (portAlign == PortAlign.LEFT)
            {
                List<CardStream> newIpStreams = new List<CardStream>();
                // Add new with respect to original stream order (not new node's pin index order which changes
                // behavior when switching between orders for by and display settings)
                if (input_streams != null)
                {
                    foreach (CardStream ip in input_streams)
                    {
                        var stream = ip as CompositeAudioStream;
                        if (stream != null)
                        {
                            IONode compositeNode = stream.ActualCompositeNode();
                            int ipIndex = -1;
                            if (compositeNode != null)
                            {
                                ipIndex = compositeNode.PinIndex;
                            }
                            if (!havePlacedCardStream && (pinIndex < ipIndex))
                            {
                                newIpStreams.Add(cardStream);
                                havePlacedCardStream = true;
                            }
                            newIpStreams.Add(ip);
                        }
                    }
                }

                if (!havePlacedCardStream)
                {
                    newIpStreams.Add(cardStream);
                }
                input_streams = newIpStreams.ToArray();
            }
            else
            {
                List<CardStream> newOpStreams = new List<CardStream>();
                if (output_streams != null)
                {
                    foreach (CardStream op in output_streams)
                    {
                        if (op != null)
                        {
                            // The output side orders by PinIndex, the same helper AddStream uses,
                            // and keeps every non-null stream.
                            if (!havePlacedCardStream && (pinIndex < PinIndex(op)))
                            {
                                newOpStreams.Add(cardStream);
                                havePlacedCardStream = true;
                            }
                            newOpStreams.Add(op);
                        }
                    }
                }
                if (!havePlacedCardStream)
                {
                    newOpStreams.Add(cardStream);
                }
                output_streams = newOpStreams.ToArray();
            }
        }

        /// <summary>
        /// A stream with no composite node sorts as pin 0, so it stays at the front when streams
        /// are ordered by this value.
        /// </summary>
        private static int PinIndex(CardStream cardStream)
        {
            int pinIndex = 0;
            IONode compositeNode = cardStream.GetCompositeNode();
            if (compositeNode != null)
            {
                pinIndex = compositeNode.PinIndex;
            }
            return pinIndex;
        }

        // populates static ports when the first ref design node is added to the canvas graph
        public void PopulateStaticPorts()
        {
            // Freezes the ports built from the current streams; call it after the streams are
            // populated, because GetPorts will keep returning these arrays from then on. A side
            // with no stream array caches null.
            staticLeftPorts = GetPorts(PortAlign.LEFT);
            staticRightPorts = GetPorts(PortAlign.RIGHT);
        }

        // provide access to ports
        public NodePort GetStaticPort(PortAlign portAlign, int portIndex)
        {
            // Returns null when that side's cache is missing, the index is past its end, or the
            // alignment is neither LEFT nor RIGHT.
            if (portAlign == PortAlign.LEFT)
            {
                if (staticLeftPorts != null && staticLeftPorts.Length > portIndex)
                {
                    return staticLeftPorts[portIndex];
                }
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                if (staticRightPorts != null && staticRightPorts.Length > portIndex)
                {
                    return staticRightPorts[portIndex];
                }
            }
            return null;
        }

        /************ functions to support removal of variable nodes ***********/

        /// <summary>
        /// The entry point for the variable node removal enrties are the two functions: VariableNodeRemoved and HideableNodeRemoved.
        /// To remove a variable node: user gets the node removed from the CompositeForm directly by clicking on the close widget
        /// both these functions are to handle that exit path, and ask the EC to perform clean up: physical removal of the node from
        /// the EC, or more specifically, relocating it into the 'scheduled' stream.
        /// </summary>
        /// <param name="node"></param>
        public void VariableNodeRemoved(IONode node)
        {
            // forcing static ports creation so all calls to GetStaticPort function after this call shall return non-null.
            // The caller must check for non-null value and take action correctly before performing any action with the object.
            if (node is InputStream || node is OutputStream)
            {
                // The left cache being null is the only trigger, so an existing left cache also
                // suppresses refreshing the right one.
                if (staticLeftPorts == null)
                {
                    PopulateStaticPorts();
                }
            }
            // Variable ESPLinkTx nodes need the right-side cache, so it is built when still
            // missing.
            if (node is ESPLinkTx && (node as ESPLinkTx).IsVariable() && staticRightPorts == null)
            {
                PopulateStaticPorts();
            }

            int matchedIndex = -1;
            // Listener nodes are matched against composite input streams whose composite node is
            // this exact instance; without a match nothing changes.
            if (node is ListenerStream)
            {
                if (input_streams == null)
                {
                    return;
                }
                for (int index = 0; index < input_streams.Length; index++)
                {
                    if (input_streams[index] != null)
                    {
                        var stream = input_streams[index] as CompositeAudioStream;
                        if (stream != null)
                        {
                            if (stream.GetCompositeNode() == node)
                            {
                                matchedIndex = index;
                                break;
                            }
                        }
                    }
                }
                if (matchedIndex >= 0)
                {
                    // reset the channel count to the ListenerStream because of user driven change
                    var compositeAudioStream = input_streams[matchedIndex] as CompositeAudioStream;
                    // Any open composite form for the stream is closed before the stream leaves
                    // the array.
                    if (compositeAudioStream != null)
                        compositeAudioStream.CloseForm();
                    // The removed stream's hidden channels are given back to the input capacity
                    // counter.
                    int hidenChannels = input_streams[matchedIndex].GetNumHiddenChannels();
                    if (hidenChannels > 0)
                    {
                        ModifyInputCapacity(hidenChannels);
                    }

                    // fixup the datastructures
                    // resize the array
                    input_streams = input_streams.Where((t, i) => i != matchedIndex).ToArray();

                    // varaible CARD or the static node.
                    // update the static port node with null. so that when the same node is 
                    // placed again, it uses that stale port index from the netlist for finding possible in-line placement position
                    if (node is InputStream)
                    {
                        // Each cardPinN property, numbered from 1, holds a zero-based card port.
                        // With StreamCount 2 and pins 4 and 5, ports 4 and 5 lose their IONode in
                        // both the static cache and the owner's port list, so a re-placed node can
                        // find them free.
                        for (int index = 0; index < (node as InputStream).StreamCount; index++)
                        {
                            int value = Int16.Parse(node.GetProperty("cardPin" + (index + 1)).GetValue().ToString());
                            if (staticLeftPorts != null)
                                staticLeftPorts[value].IONode = null;

                            // update the ReferenceDesign node ownership
                            NodePort port = OwnerDsp.GetLeftPort(value);
                            if (port != null)
                            {
                                port.IONode = null;
                            }
                        }
                    }
                    // unsubscribe, etc..
                    if (node is DanteRx)
                    {
                        // used by ESP/Cards to track subscriptions
                        if (DanteInfo != null && !IDEForm.Instance.OpeningNewFile)
                        {
                            // Builds the disconnect list as 1-based channels joined by semicolons;
                            // pins 4 and 5 give "5;6" once the trailing separator is cut. Skipped
                            // while a file is being opened or when the card has no device info.
                            String channels = "";
                            // update the ReferenceDesign node ownership
                            for (int index = 0; index < (node as DanteRx).StreamCount; index++)
                            {
                                int value = Int16.Parse(node.GetProperty("cardPin" + (index + 1)).GetValue().ToString());

                                // add 1 because 1 based channel values
                                channels = channels + (value + 1) + ";";
                            }
                            if (!String.IsNullOrWhiteSpace(channels))
                            {
                                channels = channels.Remove(channels.Length - 1);
                                // The disconnect goes to this card's own device address.
                                DanteNetworkController.Instance.Model.DisconnectListenerBulk(DanteInfo.MacAddress, channels);
                            }
                        }
                    }
                }
            }
            else if (node is TalkerStream)
            {
                // Talker nodes follow the same match, close, capacity and array-shrink steps as
                // the listener path, but on the output side.
                if (output_streams == null)
                {
                    return;
                }
                for (int index = 0; index < output_streams.Length; index++)
                {
                    if (output_streams[index] != null)
                    {
                        var stream = output_streams[index] as CompositeAudioStream;
                        if (stream != null)
                        {
                            if (stream.GetCompositeNode() == node)
                            {
                                matchedIndex = index;
                                break;
                            }
                        }
                    }
                }
                if (matchedIndex >= 0)
                {
                    var compositeAudioStream = output_streams[matchedIndex] as CompositeAudioStream;
                    if (compositeAudioStream != null)
                        compositeAudioStream.CloseForm();
                    int hidenChannels = output_streams[matchedIndex].GetNumHiddenChannels();
                    if (hidenChannels > 0)
                    {
                        ModifyOutputCapacity(hidenChannels);
                    }
                    // fixup the datastructures
                    output_streams = output_streams.Where((t, i) => i != matchedIndex).ToArray();

                    if (node is OutputStream)
                    {
                        for (int index = 0; index < (node as OutputStream).StreamCount; index++)
                        {
                            int value = Int16.Parse(node.GetProperty("cardPin" + (index + 1)).GetValue().ToString());
                            // Output pins are read the same way as input pins and cleared in the
                            // right-side cache and in the owner's right ports.
                            staticRightPorts[value].IONode = null;

                            // update the ReferenceDesign node ownership                        
                            NodePort port = OwnerDsp.GetRightPort(value);
                            if (port != null)
                            {
                                port.IONode = null;
                            }
                        }
                    }
                    // handle variable AmpLink
                    if (PortHelper.IsVariableAmpLink(node))
                    {
                        // Variable amp-link nodes occupy cache slot 0 and one owner right port
                        // whose index depends on the owner's device type; each is cleared only if
                        // it still points at this node.
                        if (staticRightPorts != null && staticRightPorts[0].IONode == node)
                        {
                            staticRightPorts[0].IONode = null;
                        }
                        // The owner must be an ESP here, since its device type selects the port
                        // index.
                        var esp = node.OwnerDSP as ESP;
                        int index = 0;
                        switch (esp.DeviceType)
                        {
                            case DeviceTypes.ESP124:
                                index = 4;
                                break;
                            case DeviceTypes.ESP160:
                                index = 0;
                                break;
                            case DeviceTypes.ESP412:
                                index = 12;
                                break;
                            case DeviceTypes.ESP88F:
                            case DeviceTypes.INF128:
                            case DeviceTypes.IN1280:
                                index = 8;
                                break;
                            default:
                                break;
                        }
                        if (OwnerDsp.GetRightPort(index).IONode == node)
                        {
                            OwnerDsp.GetRightPort(index).IONode = null;
                        }
                    }

                    // subscriptions
                    var dante = node as DanteTx;
                    if (dante != null)
                    {
                        // if we are opening a project, don't do anything as driver subscriptions will be deleted 
                        if (DanteInfo != null && !IDEForm.Instance.OpeningNewFile)
                        {
                            String channels = "";
                            // update the ReferenceDesign node ownership
                            for (int index = 0; index < dante.StreamCount; index++)
                            {
                                int value = Int16.Parse(dante.GetProperty("cardPin" + (index + 1)).GetValue().ToString());

                                // signal processing starts their numbering with 1, because of this do a +1. but here we know
                                // the actual pin values of all the channels of the node. For example, node with TX front end
                                // gets added before RX, which means all RX pin value is greater than the total TX channels.
                                // so on drag and drop a new RX node, it uses the new offset to find 'value' increments by
                                // that number instead of deriving from 0. Here the same method was used for adding channels into
                                // the driver subscription list.
                                // adding 1 to every 'value' makes this list to 1 based channel index.
                                if (value >= node.PinIndex)
                                    value = value - node.PinIndex;
                                // Pins at or above the node's own PinIndex are made relative to it
                                // before the 1-based shift. With PinIndex 16, pin 17 becomes 1 and
                                // is written as "2".
                                channels = channels + (value + 1) + ";";
                            }
                            if (!String.IsNullOrWhiteSpace(channels))
                            {
                                channels = channels.Remove(channels.Length - 1);
                                // The disconnect is sent to the card found through the talker's
                                // parent endpoint rather than to this card; a missing endpoint or
                                // matching node ends the method early.
                                var device = dante.ParentEndpoint;
                                if (device == null) { return; }
                                var matchingNode = DanteNetworkManager.Instance.GetMatchingSmartNode(device);
                                if (matchingNode == null) { return; }
                                var expCard = DanteNetworkManager.Instance.GetDeviceFromNode(matchingNode);
                                if (expCard != null)
                                    DanteNetworkController.Instance.Model.DisconnectListenerBulk(expCard.DanteInfo.MacAddress, channels);
                            }
                        }
                    }
                }
            }

        }

        public void ModifyInputCapacity(int numChannels)
        {
            // Plain subtraction with no lower bound, called with the hidden-channel count of a
            // removed stream.
            usedInChannels -= numChannels;
        }

        public void ModifyOutputCapacity(int numChannels)
        {
            usedOutChannels -= numChannels;
        }

        /// <summary>
        /// Default allocates nothing; subclasses size their own per-pin arrays here.
        /// </summary>
        public virtual void InitializeCardArrays(int inPins, int outPins)
        {
        }

        // default output label prefix, AmpLink cards use their own netlist label
        public string GetDefaultLabelName()
        {
            // Non-amp-link cards label outputs "Output " followed by a number; amp-link output
            // cards take their prefix from the factory for the current owner.
            string labelName = "Output ";
            if (PortHelper.IsAmplinkADATCardOut(card_type))
            {
                labelName = ExpansionCardFactory.Instance.AmpLinkNetlistLabel(ownerDSP);
            }
            return labelName;
        }

        /// <summary>
        /// Allocates all four output arrays at outPins and defaults them. With 3 pins the labels
        /// become "Output 1", "Output 2" and "Output 3", levels 0, unmuted and normal polarity. A
        /// count of zero gives empty arrays.
        /// </summary>
        protected void InitializeCardOutputArrays(int outPins)
        {
            outputLabelArray = new string[outPins];
            outputLevelArray = new float[outPins];
            outputMuteArray = new bool[outPins];
            polarityArray = new bool[outPins];
            string labelName = GetDefaultLabelName();
            for (int i = 0; i < outPins; i++)
            {
                outputLabelArray[i] = labelName + (i + 1);
                outputLevelArray[i] = 0f;
                outputMuteArray[i] = false;
                polarityArray[i] = false;
            }
        }

        // used to clear surround center and right channels
        public void ClearVariableBlocks()
        {
            // Only variable analog and variable amp-link cards are cleared; for them the static
            // cache is built first so port positions survive the removal. Both stream arrays must
            // exist.
            if (!UsesStaticPorts())
            {
                return;
            }
            if (staticLeftPorts == null)
            {
                PopulateStaticPorts();
            }
            // remove node from input streams and resize arrays
            for (var index = 0; index < input_streams.Length; index++)
            {
                if (input_streams[index] != null)
                {
                    var stream = input_streams[index] as CompositeAudioStream;
                    if (stream != null)
                    {
                        // Composite streams give up their variable node and their slot is emptied,
                        // while the array keeps its length.
                        stream.RemoveVariableNode();
                        input_streams[index] = null;
                    }
                }
            }
            for (var index = 0; index < output_streams.Length; index++)
            {
                if (output_streams[index] != null)
                {
                    var stream = output_streams[index] as CompositeAudioStream;
                    if (stream != null)
                    {
                        stream.RemoveVariableNode();
                        output_streams[index] = null;
                    }
                }
            }

            // reset used channel counts
            usedInChannels = 0;
            // Used channel counts return to zero because every variable stream is now gone.
            usedOutChannels = 0;
        }

        /// <summary>
        /// callback from Input/OutputStream Composite Form
        /// it performs the necessary cleanups from the EC for the node that's being removed by the user.
        /// </summary>
        /// <Note>
        /// Anything that wants to remove the input and the output stream node from the canvas uses this API as an entry point to
        /// perform any additional changes on the node. However, if there is a subscription associated with the node that sits on a
        /// particular card, and removing that from driver is essential, then call the common function 'VariableNodeRemoved' which handles
        /// the removal of the node (input/output) and unsubscribes that are associated with the node.
        /// 
        /// Note: input stream node could have multiple subscriptions and hence we will walk through each one by one.
        ///       output stream node will have multiple talkers and hence we will un-subscribe one by one too.
        /// </Note>
        public virtual void HideableNodeRemoved(IONode node)
        {
            // For an input node the first channel stream that contains it and reports a channel
            // index above 0 drops that channel, and the search stops there. Output nodes are
            // removed from every matching stream with no early stop; an index of 0 or below is
            // skipped.
            if (node is Input)
            {
                foreach (var stream in input_streams)
                {
                    var current = stream as ChannelAudioStream;
                    if (current != null)
                    {
                        if (current.Contains(node))
                        {
                            var index = current.GetChannelIndex(node);
                            if (index > 0)
                            {
                                current.RemoveVariableNode(index);
                                break;
                            }
                        }
                    }
                }
            }
            else if (node is Output)
            {
                foreach (var stream in output_streams)
                {
                    var current = stream as ChannelAudioStream;
                    if (current != null)
                    {
                        if (current.Contains(node))
                        {
                            var index = current.GetChannelIndex(node);
                            if (index > 0)
                            {
                                current.RemoveVariableNode(index);
                            }
                        }
                    }
                }
            }
        }

        // used to clear node hiding blocks (variable ADAT in/out blocks)
        public void ClearNodeHidingBlocks()
        {
            foreach (var stream in input_streams)
            {
                var current = stream as ChannelAudioStream;
                if (current != null)
                {
                    // The factory gives the node count per side and card type; channels are
                    // removed from 1 up to that count in every channel stream.
                    int numNodes = ExpansionCardFactory.Instance.GetNodeCount(PortAlign.LEFT, card_type);
                    // clear all nodes -- (index starts at 1)
                    for (var i = 1; i <= numNodes; i++)
                    {
                        current.RemoveVariableNode(i);
                    }
                }
            }
            foreach (var stream in output_streams)
            {
                var current = stream as ChannelAudioStream;
                if (current != null)
                {
                    int numNodes = ExpansionCardFactory.Instance.GetNodeCount(PortAlign.RIGHT, card_type);
                    // clear all nodes -- (index starts at 1)
                    for (var i = 1; i <= numNodes; i++)
                    {
                        current.RemoveVariableNode(i);
                    }
                }
            }
        }

        /// <summary>
        /// True only for the variable analog and variable amp-link card types; these are the cards
        /// whose ports are frozen before clearing.
        /// </summary>
        private bool UsesStaticPorts()
        {
            if (ExpansionCardFactory.Instance.IsVariableAnalog(card_type))
            {
                return true;
            }
            if (ExpansionCardFactory.Instance.IsVariableAmpLink(card_type, ownerDSP))
            {
                return true;
            }
            return false;
        }

        // used in IONode to determine whether a composite form is open
        public bool AnyCompositeFormsOpen()
        {
            // True if any non-null stream on either side reports an open composite form; inputs
            // are checked first.
            if (input_streams != null)
            {
                if (input_streams.Where(t => t != null).Any(t => t.AnyCompositeFormsOpen()))
                {
                    return true;
                }
            }
            if (output_streams != null)
            {
                return output_streams.Where(t => t != null).Any(t => t.AnyCompositeFormsOpen());
            }
            return false;
        }

        // used in Mode Manager
        public void DumpCompositeFormState(int slotIndex)
        {
            // Logs only streams with open forms, labelling them by slot and 1-based stream number;
            // input and output streams use the same label format.
            if (input_streams != null)
            {
                for (var i = 0; i < input_streams.Length; i++)
                {
                    if (input_streams[i] != null)
                    {
                        if (input_streams[i].AnyCompositeFormsOpen())
                        {
                            ApplicationLog.Debug("Slot [" + slotIndex + "] stream [" + (i + 1) + "] ");
                            input_streams[i].dumpCompositeFormState();
                        }
                    }
                }
            }
            if (output_streams != null)
            {
                for (var i = 0; i < output_streams.Length; i++)
                {
                    if (output_streams[i] != null)
                    {
                        if (output_streams[i].AnyCompositeFormsOpen())
                        {
                            ApplicationLog.Debug("Slot [" + slotIndex + "] stream [" + (i + 1) + "] ");
                            output_streams[i].dumpCompositeFormState();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Called from Mode Manager calls the same function in Card Stream
        /// </summary>
        public void GoOffline()
        {
            // Forwards the offline call to every non-null stream, inputs first.
            if (input_streams != null)
            {
                foreach (var stream in input_streams)
                {
                    if (stream != null)
                    {
                        stream.GoOffline();
                    }
                }
            }
            if (output_streams != null)
            {
                foreach (var stream in output_streams)
                {
                    if (stream != null)
                    {
                        stream.GoOffline();
                    }
                }
            }
        }

        /// <summary>
        /// Asks every non-null stream to close its forms, inputs first.
        /// </summary>
        public void CloseAllForms()
        {
            if (input_streams != null)
            {
                foreach (var stream in input_streams)
                {
                    if (stream != null)
                    {
                        stream.CloseAllForms();
                    }
                }
            }
            if (output_streams != null)
            {
                foreach (var stream in output_streams)
                {
                    if (stream != null)
                    {
                        stream.CloseAllForms();
                    }
                }
            }
        }

        /// <summary>
        /// Lists only composite forms currently open, inputs before outputs; an empty list means
        /// none are open.
        /// </summary>
        public IEnumerable<Form> GetAllForms()
        {
            List<Form> forms = new List<Form>();

            if (input_streams != null)
            {
                foreach (var stream in input_streams)
                {
                    if (stream != null && stream.CompositeFormIsOpen())
                    {
                        forms.Add(stream.GetCompositeForm());
                    }
                }
            }
            if (output_streams != null)
            {
                foreach (var stream in output_streams)
                {
                    if (stream != null && stream.CompositeFormIsOpen())
                    {
                        forms.Add(stream.GetCompositeForm());
                    }
                }
            }
            return forms;
        }

        // used in NodeConfigurationDialog
        public void Reboot()
        {
            // Does nothing when the card has no owner, since the reboot request needs the owning
            // node.
            if (OwnerDsp != null)
            {
                IDEForm.Instance.RebootDevice(OwnerDsp);
            }
        }

        /// <summary>
        /// used in ErrorMessageForm to clean up forms or blocks that do not have a valid backing network node.
        /// </summary>
        /// <param name="streamsInTransition"></param>
        public void HealCompositeIOBlocks(List<CardStream> streamsInTransition)
        {
            // The same transition list is handed to each non-null stream in turn, inputs first.
            if (input_streams != null)
            {
                foreach (var stream in input_streams)
                {
                    if (stream != null)
                    {
                        stream.HealCompositeIOBlocks(streamsInTransition);
                    }
                }
            }
            if (output_streams != null)
            {
                foreach (var stream in output_streams)
                {
                    if (stream != null)
                    {
                        stream.HealCompositeIOBlocks(streamsInTransition);
                    }
                }
            }
        }

        // Methods for serializing to file go here

        public abstract string SerializeNetList(int slotIndex);

        /// <summary>
        /// Default writes nothing; subclasses emit their own elements.
        /// </summary>
        public virtual void SerializeCardTo(XmlTextWriter writer)
        {

        }

        // Common method for serializing properties to XML
        protected void SerializeCardPropertiesTo(XmlTextWriter writer, DigitalStream ioStream)
        {
            // Writes one Property element per card property; a card with no property collection
            // writes nothing.
            if (cardProperties == null)
                return;
            foreach (var prop in cardProperties)
            {
                SerializeProperty(writer, prop);
            }
        }

        public virtual void SetVariableProperty(int pinIndex, string propertyName, string val)
        {
            return;
        }

        protected CreatorProperty GetCardProperty(string name)
        {
            // Returns null when the card has no property collection.
            if (cardProperties == null)
                return null;

            return cardProperties[name];
        }

        protected void SerializeProperty(XmlTextWriter writer, CreatorProperty property)
        {
            // Writes an element of the form Property name="..." value="...", with the value taken
            // from ToString of the property's current value.
            string value = property.GetValue().ToString();
            writer.WriteStartElement("Property");
            writer.WriteAttributeString("name", property.Name);
            writer.WriteAttributeString("value", value);
            writer.WriteEndElement();
        }

        protected void SerializeArrayProperty(XmlTextWriter writer, string name, string value)
        {
            writer.WriteStartElement("Property");
            writer.WriteAttributeString("name", name);
            writer.WriteAttributeString("value", value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Joins values with commas, keeping empty entries as empty positions. ["a", "", "b"] gives
        /// "a,,b" and ["a", ""] gives "a,". An empty list gives an empty string, which
        /// DeserializeCardFrom skips. Values must not contain commas, since reading splits on them.
        /// </summary>
        protected string SerializeArray(List<string> list)
        {
            string result = string.Empty;
            foreach (string value in list.ToArray())
            {
                if (value.Length > 0)
                {
                    result = result + value + ",";
                }
                else
                {
                    result += ",";
                }
            }
            if (result.EndsWith(","))
            {
                result = result.Remove(result.Length - 1, 1);
            }
            return result;
        }

        /// <summary>
        /// Returns the first composite node that is a DigitalStream, searching inputs before
        /// outputs, or null when none exists.
        /// </summary>
        protected DigitalStream GetAnyIOStream()
        {
            IONode node;
            if (input_streams != null)
            {
                foreach (var ip in input_streams)
                {
                    if (ip != null)
                    {
                        node = ip.GetCompositeNode();
                        if (node is DigitalStream)
                        {
                            return node as DigitalStream;
                        }
                    }
                }
            }
            if (output_streams != null)
            {
                foreach (var op in output_streams)
                {
                    if (op != null)
                    {
                        node = op.GetCompositeNode();
                        if (node is DigitalStream)
                        {
                            return node as DigitalStream;
                        }
                    }
                }
            }
            return null;
        }

        // Methods for loading from file go here
        public void DeserializeCardFrom(XmlNode xmlNode)
        {
            // Reads the Properties child element. Named array properties are split on commas and
            // stored. An empty name or empty value leaves the current data in place, and any other
            // name is handed to DeserializeCardProperty. A missing Properties element loads
            // nothing.
            var propertiesNode = xmlNode["Properties"];
            if (propertiesNode == null)
            {
                return;
            }
            foreach (XmlNode node in propertiesNode)
            {
                if (node.Attributes != null)
                {
                    string name = node.Attributes["name"].Value;
                    if (!name.Equals(string.Empty))
                    {
                        string value = node.Attributes["value"].Value;
                        if (!value.Equals(string.Empty))
                        {
                            List<string> list = new List<string>();
                            if (name.Equals("inputLabelArray"))
                            {
                                list.AddRange(value.Split(','));
                                inputLabelArray = list.ToArray();
                            }
                            else if (name.Equals("inputLevelArray"))
                            {
                                list.AddRange(value.Split(','));
                                inputLevelArray = ConvertListToFloat(list);
                            }
                            else if (name.Equals("inputMuteArray"))
                            {
                                list.AddRange(value.Split(','));
                                inputMuteArray = ConvertListToBool(list);
                            }
                            else if (name.Equals("phantomPwrArray"))
                            {
                                list.AddRange(value.Split(','));
                                phantomPwrArray = ConvertListToBool(list);
                            }
                            else if (name.Equals("subscriptionArray"))
                            {
                                list.AddRange(value.Split(','));
                                // A saved subscription list is accepted only when the array
                                // already exists with the same length; a mismatch just logs a
                                // warning and keeps the current array.
                                if (subscriptionArray != null)
                                {
                                    // This value applied to the card thru the config dialog
                                    if (list.Count != subscriptionArray.Length)
                                    {
                                        Console.WriteLine("WARNING: in DeserializeCardFrom on subscriptionArray, count mismatch");
                                    }
                                    else
                                        subscriptionArray = list.ToArray();
                                }
                            }
                            else if (name.Equals("powerOnSubscriptionArray"))
                            {
                                list.AddRange(value.Split(','));
                                // The power-on list is measured against subscriptionArray's
                                // length, so it loads only when that array already exists and
                                // matches.
                                if (subscriptionArray != null)
                                {
                                    // This value applied to the card thru the config dialog
                                    if (list.Count != subscriptionArray.Length)
                                    {
                                        Console.WriteLine("WARNING: in DeserializeCardFrom on subscriptionArray, count mismatch");
                                    }
                                    else
                                        powerOnSubscriptionArray = list.ToArray();
                                }
                            }
                            else if (name.Equals("gainTypeArray"))
                            {
                                list.AddRange(value.Split(','));
                                gainTypeArray = ConvertListToGainType(list);
                            }
                            else if (name.Equals("redlineGainTypeArray"))
                            {
                                list.AddRange(value.Split(','));
                                redlineGainTypeArray = ConvertListToRedlineGainType(list);
                            }
                            else if (name.Equals("inputTypeArray"))
                            {
                                list.AddRange(value.Split(','));
                                inputTypeArray = ConvertListToInputType(list);
                            }
                            else if (name.Equals("outputLabelArray"))
                            {
                                list.AddRange(value.Split(','));
                                outputLabelArray = list.ToArray();
                            }
                            else if (name.Equals("outputLevelArray"))
                            {
                                list.AddRange(value.Split(','));
                                outputLevelArray = ConvertListToFloat(list);
                            }
                            else if (name.Equals("outputMuteArray"))
                            {
                                list.AddRange(value.Split(','));
                                outputMuteArray = ConvertListToBool(list);
                            }
                            else if (name.Equals("polarityArray"))
                            {
                                list.AddRange(value.Split(','));
                                polarityArray = ConvertListToBool(list);
                            }
                            else
                            {
                                DeserializeCardProperty(name, value);
                            }
                        }
                    }
                }
            }
        }

        // return empty array, or array of values indicated type
        protected bool[] ConvertListToBool(List<string> list)
        {
            // Only entries starting with "T" become true, so "True" maps to true while "False",
            // "true" and empty entries map to false.
            bool[] result = new bool[list.Count];
            int i = 0;
            foreach (var v in list)
            {
                result[i++] = v.StartsWith("T");       // will assign true for True, anything else is false
            }
            return result;
        }

        protected float[] ConvertListToFloat(List<string> list)
        {
            // Entries that fail to parse, under the current culture's number format, stay at 0.
            float[] result = new float[list.Count];
            int i = 0;
            foreach (var v in list)
            {
                float f;
                if (float.TryParse(v, out f))
                {
                    result[i] = f;
                }
                i++;
            }
            return result;
        }

        protected GainType[] ConvertListToGainType(List<string> list)
        {
            GainType[] result = new GainType[list.Count];
            // Each entry goes through the gain-type converter; a null result leaves that position
            // at the enum's default value.
            var converter = new GainTypeConverter(null);
            int i = 0;
            foreach (var v in list)
            {
                var value = converter.ConvertFrom(v);
                if (value != null)
                {
                    result[i] = (GainType)value;
                }
                i++;
            }
            return result;
        }

        protected RedlineGainType[] ConvertListToRedlineGainType(List<string> list)
        {
            RedlineGainType[] result = new RedlineGainType[list.Count];
            // Same conversion as ConvertListToGainType, using the Redline gain-type converter.
            var converter = new RedlineGainTypeConverter(null);
            int i = 0;
            foreach (var v in list)
            {
                var value = converter.ConvertFrom(v);
                if (value != null)
                {
                    result[i] = (RedlineGainType)value;
                }
                i++;
            }
            return result;
        }

        protected InputType[] ConvertListToInputType(List<string> list)
        {
            InputType[] result = new InputType[list.Count];
            int i = 0;
            foreach (string v in list)
            {
                // "Line" maps to the value 0; every other string maps to 1.
                result[i++] = (InputType)((v.Equals("Line")) ? 0 : 1);
            }
            return result;
        }

        /// <summary>
        /// Default ignores properties this class does not know; subclasses override to read their
        /// own.
        /// </summary>
        protected virtual void DeserializeCardProperty(string name, string val)
        {

        }

        public override string ToString()
        {
            // Without device info the card shows its type name. Otherwise it shows the device
            // text, with the owner's label added in parentheses when they differ, for example
            // "Dev1 (Stage)".
            if (DanteInfo == null)
                return card_type.ToString();

            string nodeName = DanteInfo.ToString();
            
            // give the option to rename an ADAT and IPX card
            if (OwnerDsp != null && DanteInfo.ToString() != OwnerDsp.LabelString)
                nodeName += " (" + OwnerDsp.LabelString + ")";

            return nodeName;
        }

        public int CompareTo(object obj)
        {
            // Ordinal comparison of the ToString text. Any object that is not an ExpansionCard,
            // null included, makes this card compare as smaller.
            ExpansionCard expCrd = obj as ExpansionCard;
            if (expCrd != null)
            {
                return string.Compare(this.ToString(), expCrd.ToString(), StringComparison.Ordinal);
            }
            return -1; // reversed comparison to account for null comparison
        }

        public bool IsNetworkCard()
        {
            // True only for the COBRANET and DANTE card types listed; every other type, ADAT and
            // IPX included, is not a network card here.
            switch (card_type)
            {
                case NetworkNode.IOCardType.COBRANET16_16:
                case NetworkNode.IOCardType.COBRANET16_8:
                case NetworkNode.IOCardType.COBRANET8_16:
                case NetworkNode.IOCardType.COBRANET8_8:
                case NetworkNode.IOCardType.COBRANET16_0:
                case NetworkNode.IOCardType.COBRANET0_16:
                case NetworkNode.IOCardType.COBRANET8_0:
                case NetworkNode.IOCardType.COBRANET0_8:
                case NetworkNode.IOCardType.DANTE16_16:
                case NetworkNode.IOCardType.DANTE8_8:
                case NetworkNode.IOCardType.DANTE16_0:
                case NetworkNode.IOCardType.DANTE0_16:
                case NetworkNode.IOCardType.DANTE8_0:
                case NetworkNode.IOCardType.DANTE0_8:
                case NetworkNode.IOCardType.DANTE32_32:
                case NetworkNode.IOCardType.DANTE64_64:
                    return true;
                default:
                    return false;
            }
        }
    }
}
