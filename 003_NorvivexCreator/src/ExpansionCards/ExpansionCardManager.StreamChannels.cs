using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static Norvivex.Creator.Nodes.ESPLinkTx;
using static Norvivex.Creator.Nodes.NetworkNode;

namespace Norvivex.Creator.ExpansionCards
{
    public partial class ExpansionCardManager
    {
        /// <summary>
        /// Shrinks the stream that wraps this receiver on its card by numToRemove channels. Returns
        /// false, with nothing changed, when the slot is empty, the card is not an initially
        /// unpopulated variable card, the card is not a CompositeAudioCard, or no stream wraps the
        /// receiver.
        /// </summary>
        public bool RemoveChannelsFromCardStream(DanteRx rx, int numToRemove)
        {
            var card = expansionCards[rx.SlotIndex];
            if (card == null || !card.IsInitiallyUnpopulatedVariableCard()) {
                return false;
            }

            var audioCard = card as CompositeAudioCard;
            if (audioCard == null) {
                return false;
            }
            // Receivers sit on the input side of the DSP, so the channels are always removed from
            // the left ports.
            PortAlign port_align = PortAlign.LEFT;
            var audioStream = (CompositeAudioStream)audioCard.GetStreamThatWrapsNode(rx);
            if (audioStream == null) {
                return false;
            }

            RemoveChannelsFromCardStream(rx.SlotIndex, numToRemove, port_align, audioStream);
            return true;
        }

        /// <summary>
        /// Falls back to "Unknown Type" only when the slot holds no card. The cast throws if the
        /// slot holds a card that is not a CompositeAudioCard.
        /// </summary>
        public string GetDefaultLabel(DigitalStream block)
        {
            var audioCard = (CompositeAudioCard)expansionCards[block.SlotIndex];
            if (audioCard == null) {
                return "Unknown Type";
            }

            return audioCard.GetDefaultLabel(block);
        }

        /// <summary>
        /// Appends channelIndexList.Length channels to the end of an existing stream. Each entry is
        /// a card pin for one new channel, in order. Example: a stream with 4 channels given pins
        /// {6,7} grows to 6 channels, with cardPin5=6 and cardPin6=7.
        /// </summary>
        public void AddChannelsToCardStream(int slotIndex, int[] channelIndexList, PortAlign portAlign, CardStream containerStream)
        {
            var card = containerStream.ownerCard;
            int oldCount = containerStream.GetNumChannels();
            var newChannels = channelIndexList.Length;
            // The new channels take 1-based positions oldCount+1 through newCount.
            int newCount = oldCount + newChannels;
            DigitalStream dStream = (DigitalStream)containerStream.GetCompositeNode();

            if (dStream == null) {
                Console.WriteLine("In ExpansionCardManager.AddChannelsToCardStream - stream node is null, abort");
                return;
            }
            // StreamCount is set before the cardPin loop, so the cardPinN properties for the new
            // positions can be found there.
            dStream.StreamCount = newCount;

            for (int r = oldCount + 1; r <= newCount; r++) {
                //set the pins of the added units in dStream
                CreatorProperty property = dStream.GetProperty("cardPin" + r);
                if (property != null) {
                    // r - oldCount - 1 maps 1-based position r to the 0-based index in
                    // channelIndexList. With oldCount=4, r=5 reads index 0.
                    property.SetValue(channelIndexList[r - oldCount - 1]);
                }
            }

            //we'll close the card and reopen it so we need to remember where it was first.
            Point compositeFormLocation = GetCompositeFormLocation(dStream);
            var audioStream = containerStream as CompositeAudioStream;
            if (audioStream != null) {
                if (compositeFormLocation != Point.Empty) {
                    audioStream.CloseForm();
                }
                // The channel and port lists of the composite are grown before static ports are
                // assigned to slots oldCount..newCount-1. SetPort below writes into those slots.
                audioStream.AugmentChannels(newChannels);
                audioStream.AugmentPorts(oldCount, newCount, portAlign);
            }

            // Only InputStream and OutputStream bind the card's fixed pin ports. Other stream
            // types get no static port here.
            if (dStream is InputStream || dStream is OutputStream) {
                for (int s = oldCount; s < newCount; s++) {
                    int pinValue = channelIndexList[s - oldCount];

                    NodePort port = card.GetStaticPort(portAlign, pinValue);
                    if (port != null) {
                        port.IONode = dStream;
                        containerStream.SetPort(port, s);
                    }
                }

            }

            //Build the new nodes and stream etc.
            dStream.AddVariablePorts(oldCount, newCount);
            // endIndex is inclusive, hence newCount - 1. BuildHiddenChannels creates exactly
            // channelIndexList.Length nodes.
            IEnumerable<IONode> hiddenChannels = BuildHiddenChannels(dStream, containerStream, portAlign, oldCount, newCount - 1, channelIndexList);
            // Meta-change listeners are registered again after the channel list changes, so the
            // new channels are covered.
            containerStream.RegisterForMetaChanges();

            //refresh property panel
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();

            // The window is reopened at its old spot only after every port and hidden node exists,
            // so it shows the new layout.
            if (compositeFormLocation != Point.Empty) {
                dStream.Open();
                SetCompositeFormLocation(dStream, compositeFormLocation.X, compositeFormLocation.Y);
            }

            //now that the port list has been completely rebuilt we can make the calls to the port change widgets.
            dStream.AnnounceChannelCountChanged(hiddenChannels, null);
        }

        /// <summary>
        /// Drops the last numToRemove channels of the stream. numToRemove is not checked against
        /// the current count, so a value above it gives a negative StreamCount.
        /// </summary>
        public void RemoveChannelsFromCardStream(int slotIndex, int numToRemove, PortAlign portAlign, CardStream containerStream)
        {
            int oldCount = containerStream.GetNumChannels();
            int newCount = oldCount - numToRemove;
            DigitalStream dStream = (DigitalStream)containerStream.GetCompositeNode();
            dStream.StreamCount = newCount;

            //we'll close the card and reopen it so we need to remember where it was first.
            Point compositeFormLocation = GetCompositeFormLocation(dStream);
            if (compositeFormLocation != Point.Empty) {
                var audioStream = containerStream as CompositeAudioStream;
                if (audioStream != null) {
                    audioStream.CloseForm();
                }
            }

            // Ports are removed before the hidden nodes. Both use oldCount and newCount.
            dStream.RemoveVariablePorts(oldCount, newCount);
            //Remove the extra channels from the model.
            IEnumerable<IONode> removedChannels = RemoveHiddenChannels(dStream, containerStream, portAlign, numToRemove);

            //refresh property panel
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();

            if (compositeFormLocation != Point.Empty) {
                dStream.Open();
                SetCompositeFormLocation(dStream, compositeFormLocation.X, compositeFormLocation.Y);
            }

            // The removed nodes are reported after the window is rebuilt, then the widget gets its
            // own follow-up call.
            dStream.AnnounceChannelCountChanged(null, removedChannels);
            dStream.UpdateWidgetAfterRemoveChannels();
        }

        /// <summary>
        /// Removes the trailing numToRemove hidden nodes from the DSP, walking from the last
        /// channel back, and returns them in that reverse order. Example: with 6 channels and
        /// numToRemove=2, indices 5 and then 4 are removed.
        /// </summary>
        private IEnumerable<IONode> RemoveHiddenChannels(DigitalStream dStream, CardStream containerStream, PortAlign portAlign, int numToRemove)
        {
            List<IONode> nodesToRemove = new List<IONode>();
            IList<IONode> currentChannels = containerStream.GetChannels();
            int oldCount = currentChannels.Count;
            int newCount = oldCount - numToRemove;
            for (int index = oldCount - 1; index >= newCount; index--) {
                IONode channel = currentChannels[index];
                ownerDSP.Remove(channel);
                nodesToRemove.Add(channel);
            }

            // An ESP host is resized explicitly after its children change.
            if (ownerDSP is ESP) {
                ((ESP)ownerDSP).SyncSizeForcibly();
            }

            var audioStream = containerStream as CompositeAudioStream;
            if (audioStream != null) {
                // The composite drops its own entries after the nodes leave the DSP.
                audioStream.RemoveChannels(numToRemove);
            }
            return nodesToRemove;
        }
        /// <summary>
        /// Creates one hidden channel node for each position from startIndex to endIndex,
        /// inclusive. These positions are 0-based and must match channelIndexList one-to-one
        /// through the counter j. Each node is added to the composite and to the DSP. The created
        /// nodes are returned.
        /// </summary>
        private IEnumerable<IONode> BuildHiddenChannels(DigitalStream dStream, CardStream containerStream, PortAlign portAlign, int startIndex, int endIndex, int[] channelIndexList)
        {
            List<IONode> ret = new List<IONode>();
            // The hidden node type comes from the side only: DANTECARD for the right side and
            // DANTECARD_X2 for the left.
            IOCardType card_type = (portAlign == PortAlign.RIGHT) ? IOCardType.DANTECARD : IOCardType.DANTECARD_X2;
            int slot_index = dStream.SlotIndex;
            // Labels are "Ch " plus the 1-based pin by default. Variable analog and Dante cards
            // use "Input " or "Output ". AmpLink ADAT output cards use the AmpLink label of the
            // DSP.
            string default_label_prefix = "Ch ";
            string direction = (portAlign == PortAlign.LEFT) ? "Input" : "Output";
            var stream_type = dStream.IoCardType;

            bool is_analog_var = ExpansionCardFactory.Instance.IsVariableAnalog(stream_type);
            bool is_dante_var = ExpansionCardFactory.Instance.IsVariableDante(stream_type);
            bool is_amplink = PortHelper.IsAmplinkADATCardOut(stream_type);
            string apLabelAc = "";
            if (is_amplink){
                apLabelAc = ExpansionCardFactory.Instance.AmpLinkPortLabel(ownerDSP);
            }

            if (is_analog_var | is_dante_var) {
                //override this for analog/Dante variable cards
                default_label_prefix = direction + " ";

            } else if (is_amplink) {
                default_label_prefix = apLabelAc;
            }

            for (int i = startIndex, j = 0; i <= endIndex; i++) {
                IONode newNode = ExpansionCardFactory.Instance.CreateNode(portAlign, card_type, ownerDSP);

                // replicate existing "nodeIDxx" properties to the new channels
                string nodeID_propName = "nodeID" + (i + 1);
                CreatorProperty nodeID_prop = dStream.GetProperty(nodeID_propName);
                if (nodeID_prop != null) {
                    string node_id = nodeID_prop.GetValueString();
                    // A stored ID other than "000000" is kept on the new node. Otherwise the
                    // stored ID is replaced with the new node's ID.
                    if (!node_id.Equals("000000")) {
                        // Keep the ID
                        newNode.NodeID = node_id;
                    } else {
                        nodeID_prop.SetValue(newNode.NodeID); // Set the ID to the new node's ID
                    }
                }

                newNode.PinIndex = channelIndexList[j];
                newNode.SlotIndex = slot_index;
                newNode.IoCardType = dStream.IoCardType;
                // PortIndex -1 is the default. Only InputStream and OutputStream channels get the
                // card pin as their port index.
                newNode.PortIndex = -1;
                if (dStream is InputStream || dStream is OutputStream) {
                    newNode.PinIndex = channelIndexList[j];
                    newNode.PortIndex = channelIndexList[j];
                }

                //Build the new label and assign it properly
                string newLabel = default_label_prefix + (channelIndexList[j] + 1);
                j = j + 1;

                string newLabelPropName = DigitalStream.PROP_CHANNEL_LABEL + (i + 1);
                var newLabelProp = dStream.GetProperty(newLabelPropName);
                // When the property already holds the new label, it is first set to another value.
                // This makes the next SetValue a real change that updates the property grid.
                if (newLabelProp.GetValue().ToString().Equals(newLabel)) {
                    // "Ch 0" is invalid because it doesn't start with an uppercase letter
                    // https://stackoverflow.com/questions/33810472/why-is-propertygrid-not-updating-linked-control-from-onlyuppercase-typeconverter
                    newLabelProp.SetValue("Ch 0");
                }
                newLabelProp.SetValue(newLabel);

                if (portAlign == PortAlign.LEFT) {
                    // The title numbers by position in the stream and not by pin, so position 4
                    // gives "Input5".
                    newNode.TitleString = dStream.LabelString + " Input" + (i + 1);
                } else {
                    newNode.TitleString = dStream.LabelString + " Output" + (i + 1);
                }
                newNode.LabelString = newLabel;


                // The channel is registered with the composite before it is added to the DSP. It
                // is hidden and left out of printing, and is placed at the DSP's location.
                containerStream.AddChannel(newNode, i);
                newNode.Visible = false;
                newNode.Printable = false;
                newNode.Location = new PointF(ownerDSP.Location.X, ownerDSP.Location.Y);
                ownerDSP.Add(newNode);
                ret.Add(newNode);
            }

            if (ownerDSP is ESP) {
                // special consideration for ESP
                ((ESP)ownerDSP).SyncSizeForcibly();
            }


            return ret;
        }

        /// <summary>
        /// Build a new stream with the requested number of channels.
        /// Returns the DigitalStream of the new stream.
        /// </summary>
        public DigitalStream BuildDefaultStream(int slotIndex, PortAlign portAlign, int defaultChannelCount, bool changeChannelsToCapacity)
        {
            // Returns null, and creates nothing, when any of these hold: the slot is empty, the
            // card is not a Dante digital card or not composite, the capacity on that side is 0 or
            // less, there are not enough channels without clamping, or there are fewer free pins
            // than requested.
            var expansionCard = expansionCards[slotIndex];
            if (expansionCard == null) {
                return null;
            }
            if (!IsDanteDigitalCard(expansionCard)) {
                return null;
            }
            var audioCard = expansionCard as CompositeAudioCard;
            if (audioCard == null) {
                return null;
            }

            var capacity = audioCard.GetCapacity(portAlign);
            if (capacity <= 0) {
                return null;
            }
            bool canbuild = true;
            // With changeChannelsToCapacity the request is cut down to the capacity. For example,
            // 8 asked with capacity 6 builds 6. Without it the build fails.
            if (capacity < defaultChannelCount) {
                if (changeChannelsToCapacity) {
                    defaultChannelCount = capacity;
                } else {
                    canbuild = false;
                }
            }
            if (!canbuild) {
                return null;
            }
            int[] nextAvailableChannels = audioCard.GetNextAvailableChannels(portAlign, defaultChannelCount);
            if (nextAvailableChannels == null) {
                return null;
            }
            // A partial set of free channels is refused, not built short.
            if (nextAvailableChannels.Length != defaultChannelCount) {
                return null;
            }

            var nextStream = BuildCardStream(slotIndex, nextAvailableChannels, portAlign) as CompositeAudioStream;
            if (nextStream == null) {
                return null;
            }
            var dStream = (DigitalStream)nextStream.GetCompositeNode();
            if (dStream == null) {
                return null;
            }

            // Capacity is charged only after the stream exists, using its real StreamCount.
            if (portAlign == PortAlign.RIGHT) {
                //decrement output capacity from card
                audioCard.ModifyOutputCapacity(-(dStream.StreamCount));
            } else if (portAlign == PortAlign.LEFT) {
                //decrement input capacity from card
                audioCard.ModifyInputCapacity(-(dStream.StreamCount));
            }

            // Streams made here are always left deletable and marked variable.
            if (!dStream.Deletable) {
                dStream.Deletable = true;
            }

            //make sure the is variable property is true...
            var isVarProp = dStream.GetProperty(DigitalStream.PROP_IS_VARIABLE);
            if (isVarProp != null) {
                isVarProp.SetValue(true);
            }

            return dStream;
        }

        /// <summary>
        /// Build the pins and all for a recently de-serialized variable card stream
        /// </summary>
        public void ReAddVariableNode(DigitalStream dStream) {

            // bail out fast
            if (dStream == null) {
                return;
            }

            // Listener vs Speaker
            var portAlign =
                dStream is ListenerStream ? PortAlign.LEFT : PortAlign.RIGHT;

            // channel count
            var channelNum = dStream.StreamCount;

            // Slot
            var slot = dStream.SlotIndex;

            // get card
            var card = GetExpansionCard(slot);

            // how many streams?
            var streamCount = 1;
            // Variable analog cards use one composite stream for each channel. Other cards use one
            // for the whole stream.
            if (ExpansionCardFactory.Instance.IsVariableAnalog(card.card_type)) {
                streamCount = channelNum;
            }

            //setup the composite stream
            var containerStream = new CompositeAudioStream(streamCount);
            card.AddStream(portAlign, containerStream);
            containerStream.WrapStream(dStream);
            containerStream.SetOwnerCard(card);

            //setup ports
            NodePort hostIfaceSubPort = null;
            PortInfo hostPorts = null;

            // fetch host ports
            switch (portAlign) {
                case PortAlign.LEFT:
                    hostPorts = ownerDSP.NodeInfo.LeftPortInfo;
                    break;
                case PortAlign.RIGHT:
                default:
                    hostPorts = ownerDSP.NodeInfo.RightPortInfo;
                    break;
            }

            var cardPins = new int[channelNum];
            for (int r = 0; r < channelNum; r++) {
                //set the pins of the  stream
                CreatorProperty property = dStream.GetProperty("cardPin" + (r + 1));
                // Each cardPinN property must exist and hold an integer, otherwise parsing fails.
                cardPins[r] = int.Parse(property.GetValue().ToString());
            }


            if ((dStream is InputStream || dStream is OutputStream)) {
                //InputStream and OutputStream have predetermined pins.
                int pinnyIndex = dStream.PinIndex;
                NodePort staticPort = card.GetStaticPort(portAlign, pinnyIndex);
                if (staticPort != null) {
                    hostIfaceSubPort = staticPort;
                }

                for (int s = 0; s < dStream.StreamCount; s++) {
                    staticPort = card.GetStaticPort(portAlign, cardPins[s]);
                    // GetStaticPort must return a port for every stored pin here, because there is
                    // no null check.
                    staticPort.IONode = dStream;
                    containerStream.SetPort(staticPort, s);
                }
            }

            if (dStream is ESPLinkTx) {
                //we use the static audio input port for esplink streams...
                NodePort staticPort = card.GetStaticPort(portAlign, 0);
                if (staticPort == null) {
                    //populate static ports
                    card.PopulateStaticPorts();
                    staticPort = card.GetStaticPort(portAlign, 0);
                }

                if (staticPort != null) {
                    hostIfaceSubPort = staticPort;
                } else {
                    Console.WriteLine("In ReAddVariableNode - staticPort is null");
                }
                
            }

            // When no static port applies, a fresh host port on the matching side takes slot 0.
            if (hostIfaceSubPort == null) {
                hostIfaceSubPort = ownerDSP.CreatePort(hostPorts, -1);
            }

            hostIfaceSubPort.IONode = dStream;
            containerStream.SetPort(hostIfaceSubPort, 0);


            IOCardType card_type = (portAlign == PortAlign.RIGHT) ? IOCardType.DANTECARD : IOCardType.DANTECARD_X2;

            for (int i = 0; i < channelNum; i++) {

                var newNode = ExpansionCardFactory.Instance.CreateNode(portAlign, card_type, ownerDSP);
                // replicate existing "nodeIDxx" properties to the new channels
                string nodeID_propName = "nodeID" + (i + 1);
                CreatorProperty nodeID_prop = dStream.GetProperty(nodeID_propName);
                if (nodeID_prop != null) {
                    string node_id = nodeID_prop.GetValueString();
                    if (!node_id.Equals("000000")) {
                        // Keep the ID
                        newNode.NodeID = node_id;
                    } else {
                        nodeID_prop.SetValue(newNode.NodeID); // Set the ID to the new node's ID
                    }
                }

                // PinIndex is the stream position by default. InputStream and OutputStream use the
                // stored card pin.
                newNode.PinIndex = i;
                newNode.SlotIndex = slot;
                newNode.IoCardType = card.card_type;
                newNode.PortIndex = -1;
                // Dante and analog need to not reorder their pin indices
                if (dStream is InputStream || dStream is OutputStream) {
                    newNode.PinIndex = cardPins[i];
                    newNode.PortIndex = cardPins[i];
                }
                string default_label = "";
                if (portAlign == PortAlign.LEFT) {
                    newNode.TitleString = dStream.LabelString + " Input" + (i + 1);
                    // Labels use the 1-based card pin, for example pin 0 gives "Input 1".
                    default_label = "Input " + (cardPins[i] + 1);
                } else {
                    newNode.TitleString = dStream.LabelString + " Output" + (i + 1);
                    default_label = "Output " + (cardPins[i] + 1);
                }

                //IMPORTANT Lets set the default label for the ruler so we don't just end up with "Ch x for our analogs"
                CreatorProperty newLabelProp = dStream.GetProperty(DigitalStream.PROP_CHANNEL_LABEL + (i + 1));
                newLabelProp.SetValue(default_label);

                newNode.LabelString = default_label;

                containerStream.AddChannel(newNode, i);
                newNode.Visible = false;
                newNode.Printable = false;
                newNode.Location = new PointF(ownerDSP.Location.X, ownerDSP.Location.Y);
                ownerDSP.Add(newNode);
            }

            containerStream.RegisterForMetaChanges();

            hostIfaceSubPort.Visible = false;
            containerStream.PopulatePinIndices(false);

            //if we are dealing with a streettalker card the port will not move, but we need to be visible
            if (ExpansionCardFactory.Instance.IsVariableAnalog(card.card_type)) {
                hostIfaceSubPort.Visible = true;
            } else if (ExpansionCardFactory.Instance.IsVariableAmpLink(card.card_type, ownerDSP)) {
                hostIfaceSubPort.Visible = true;
            } else {
                hostIfaceSubPort.Height = hostIfaceSubPort.Visible ? 10f : 0f;
                ownerDSP.AddVariablePort(portAlign, hostIfaceSubPort);
                ownerDSP.ReindexAllPorts();
            }
        }



        /// <summary>
        /// provide a stream with "CardStreams" with several nodes, each node wrapping a channel from a card.  Returns a new stream.
        /// </summary>
        /// <param name="slotIndex">Slot number</param>
        /// <param name="channelIndexList">static port id array(pin integers)</param>
        /// <param name="portAlign">ownerDSP side, input or output?</param>
        /// <returns>Stream with nodes wrapping card channels</returns>
        public CardStream BuildCardStream(int slotIndex, int[] channelIndexList, PortAlign portAlign)
        {
            int channelNum = channelIndexList.Length;
            ExpansionCard expansionCard = GetExpansionCard(slotIndex);

            //build the track/List/composite Object here
            int streamCount = 1;//analogdante
            // Variable analog cards use one composite stream for each channel. Other cards use one
            // for the whole stream.
            if (ExpansionCardFactory.Instance.IsVariableAnalog(expansionCard.card_type)) {
                streamCount = channelNum;
            }
            var containerStream = new CompositeAudioStream(streamCount);

            IONode containerNode = ExpansionCardFactory.Instance.CreateVariableNode(portAlign, expansionCard.card_type, ownerDSP, channelNum);
            DigitalStream dStream = containerNode as DigitalStream;
            if (dStream == null) {
                return null;
            }
            dStream.SlotIndex = slotIndex;
            int firstChannelIndex = channelIndexList[0];
            int lastChannelIndex = channelIndexList[channelIndexList.Length - 1];
            dStream.PinIndex = firstChannelIndex;
            dStream.IoCardType = expansionCard.card_type;

            dStream.StreamCount = channelNum;

            for (int r = 1; r <= channelNum; r++) {
                //set the pins of the  stream
                string propName = "cardPin" + r;
                CreatorProperty property = containerNode.GetProperty(propName);
                if (property == null) {
                    // When the cardPin property is missing, the properties are fetched again, but
                    // that pin is not written.
                    containerNode.GetProperties();
                }else {
                    int pin = channelIndexList[r - 1];
                    property.SetValue(pin);
                }
            }

            //The interface should have a label related to the number of channels
            string channelsString = (channelIndexList.Length) + " ch";

            string apLabelAc = "";
            if (containerNode is ESPLinkTx) {
                apLabelAc = ExpansionCardFactory.Instance.AmpLinkPortLabel(ownerDSP);
            }
            bool variable_amp_link = (containerNode is ESPLinkTx) && ExpansionCardFactory.Instance.IsVariableAmpLink(expansionCard.card_type, ownerDSP);

            if (ExpansionCardFactory.Instance.IsVariableDante(expansionCard.card_type)) {
                string inOutStr = portAlign == PortAlign.LEFT ? "In" : "Out";
                // Dante labels include the channel count only when the first and last pins are
                // equal. For example, a single pin 3 gives "Dante In 1 ch 1".
                string channelCountStr = firstChannelIndex == lastChannelIndex ? " " + channelsString : string.Empty;
                dStream.LabelString = $"Dante {inOutStr}{channelCountStr} 1";
            } else if (ExpansionCardFactory.Instance.IsVariableAnalog(expansionCard.card_type)) {

                if (portAlign == PortAlign.LEFT) {
                    dStream.LabelString = $"Analog In 1";
                } else {
                    dStream.LabelString = $"Analog Out 1";
                }
            } else if (variable_amp_link) {
                dStream.LabelString = "AmpLink 1";
            }

            PortInfo hostPorts = null;

            switch (portAlign) {
                case PortAlign.LEFT:
                    hostPorts = ownerDSP.NodeInfo.LeftPortInfo;
                    break;
                case PortAlign.RIGHT:
                default:
                    hostPorts = ownerDSP.NodeInfo.RightPortInfo;
                    break;
            }


            //note that nothing from this point on depends on the labeling system.
            expansionCard.AddStream(portAlign, containerStream);
            containerStream.WrapStream(dStream);
            containerStream.SetOwnerCard(expansionCard);

            var cscard = expansionCard as CompositeAudioCard;
            if (cscard != null) {
                int streamindex = cscard.GetStreamIndex(portAlign, containerStream);
                var devnum = 0;

                //the difficulty with this is that output streams need to start at one, but Amplink needs to start at zero...
                int slotnumber = slotIndex - 1;  //output streams need to start at the slot number hence -1 here.
                int devportct = GetDevicePortCount(portAlign, devnum, slotnumber);


                //amplink transmit needs to have a separte port for each input module...
                if (containerNode is ESPLinkTx) {
                    // ESPLinkTx always uses stream index 0, so PortIndex is devportct.
                    streamindex = 0;
                }

                // Other streams are offset by their index in the card's stream list.
                dStream.PortIndex = devportct + streamindex;
            }


            NodePort hostIfaceSubPort = null;
            if ((dStream is InputStream || dStream is OutputStream)) {
                //InputStream and OutputStream ahve predetermined pins.
                int pinnyIndex = dStream.PinIndex;
                NodePort audioPort = expansionCard.GetStaticPort(portAlign, pinnyIndex);
                if (audioPort != null) {
                    hostIfaceSubPort = audioPort;
                }

                for (int s = 0; s < dStream.StreamCount; s++) {
                    int pinValue = channelIndexList[s];
                    audioPort = expansionCard.GetStaticPort(portAlign, pinValue);
                    // Every pin must have a static port on the card, because there is no null
                    // check.
                    audioPort.IONode = dStream;
                    containerStream.SetPort(audioPort, s);
                }
            }


            if (containerNode is ESPLinkTx) {
                //we use the static audio input port for esplink streams...
                NodePort staticPort = expansionCard.GetStaticPort(portAlign, 0);
                if (staticPort == null) {
                    //populate static ports
                    expansionCard.PopulateStaticPorts();
                    staticPort = expansionCard.GetStaticPort(portAlign, 0);
                }

                if (staticPort != null) {
                    hostIfaceSubPort = staticPort;
                } else {
                    Console.WriteLine("In BuildCardStream - staticPort is null");
                }
            }

            if (hostIfaceSubPort == null) {
                hostIfaceSubPort = ownerDSP.CreatePort(hostPorts, -1);
            }
            hostIfaceSubPort.IONode = dStream;
            containerStream.SetPort(hostIfaceSubPort, 0);

            IOCardType card_type = (portAlign == PortAlign.RIGHT) ? IOCardType.DANTECARD : IOCardType.DANTECARD_X2;
            for (int i = 0; i < channelNum; i++) {
                IONode newNode = ExpansionCardFactory.Instance.CreateNode(portAlign, card_type, ownerDSP);

                // replicate existing "nodeIDxx" properties to the new channels
                string nodeID_propName = "nodeID" + (i + 1);
                CreatorProperty nodeID_prop = dStream.GetProperty(nodeID_propName);
                if (nodeID_prop != null) {
                    string node_id = nodeID_prop.GetValueString();
                    if (!node_id.Equals("000000")) {
                        // Keep the ID
                        newNode.NodeID = node_id;
                    } else {
                        nodeID_prop.SetValue(newNode.NodeID); // Set the ID to the new node's ID
                    }
                }

                newNode.PinIndex = i;
                newNode.SlotIndex = slotIndex;
                newNode.IoCardType = expansionCard.card_type;
                newNode.PortIndex = -1;
                // Dante and analog need to not reorder their pin indices
                if (containerNode is InputStream || containerNode is OutputStream) {
                    newNode.PinIndex = channelIndexList[i];
                    newNode.PortIndex = channelIndexList[i];
                } else if (containerNode is ESPLinkTx) {
                    // ESP port gets "corrected" pin index), not the static one, which is also added
                    newNode.PinIndex = channelIndexList[i];
                    // pin field of ESPLink_m object is "corrected" like in analogRx, not the 'card pin index'
                } else if ((containerNode is DanteRx) || (containerNode is DanteTx)) {
                    newNode.PinIndex = channelIndexList[i];
                } else {
                    Console.WriteLine($"In BuildCardStream - card type not variable");
                }

                string default_label = "";
                if (portAlign == PortAlign.LEFT) {
                    newNode.TitleString = dStream.LabelString + " Input" + (i + 1);
                    default_label = "Input " + (channelIndexList[i] + 1);  //ch here starts at zero for all input streams
                } else {
                    newNode.TitleString = dStream.LabelString + " Output" + (i + 1);
                    if (containerNode is ESPLinkTx) { //OUTPUT for amplink should be 1,33 etc.
                        // AmpLink outputs use the AmpLink label of the DSP followed by the 1-based
                        // pin.
                        default_label = apLabelAc + (channelIndexList[i] + 1);
                    } else {
                        default_label = "Output " + (channelIndexList[i] + 1);
                    }

                }

                //IMPORTANT Lets set the default label for the ruler so we don't just end up with "Ch x for our analogs"
                CreatorProperty newLabelProp = dStream.GetProperty(DigitalStream.PROP_CHANNEL_LABEL + (i + 1));
                newLabelProp.SetValue(default_label);
                newNode.LabelString = default_label;


                containerStream.AddChannel(newNode, i);
                newNode.Visible = false;
                newNode.Printable = false;
                newNode.Location = new PointF(ownerDSP.Location.X, ownerDSP.Location.Y);

                ownerDSP.Add(newNode);
            }

            containerStream.RegisterForMetaChanges();
            hostIfaceSubPort.Visible = false;
            containerStream.PopulatePinIndices(false);

            // Pin indices are computed by PopulatePinIndices first and then pushed to the stream.
            if (containerStream is CompositeAudioStream) {
                var pushable = containerStream.GetPushPinIndices();
                dStream.Push(pushable);
            }


            //if we are dealing with a streettalker card the port will not move, but we need to be visible
            if (ExpansionCardFactory.Instance.IsVariableAnalog(expansionCard.card_type)) {
                hostIfaceSubPort.Visible = true;
                return containerStream;
            } else if (PortHelper.IsAmplinkADATCardOut(expansionCard.card_type)) {
                hostIfaceSubPort.Visible = true;
                return containerStream;
            }

            // Visible was set to false above, so the height here is always 0.
            hostIfaceSubPort.Height = hostIfaceSubPort.Visible ? 10f : 0f;
            ownerDSP.AddVariablePort(portAlign, hostIfaceSubPort);
            ownerDSP.ReindexAllPorts();


            return containerStream;
        }
    }
}
