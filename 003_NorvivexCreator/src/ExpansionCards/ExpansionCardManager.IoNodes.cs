using System;
using System.Collections.Generic;
using System.Linq;

using Northwoods.Go;

using Norvivex.Creator.Config;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.ExpansionCards
{
    /// <summary>
    /// Manages expansion cards and the streams assigned to them.
    /// </summary>
    public partial class ExpansionCardManager
    {
        public void AddStream(IONode node)
        {
            DigitalStream stream = node as DigitalStream;
            if (stream == null)
                return;

            int cardIndex, pinIndex;
            cardIndex = node.SlotIndex;
            pinIndex = node.PinIndex;

            ExpansionCard card = GetExpansionCard(cardIndex);
            NetworkNode.IOCardType cardType = card.card_type;

            bool isAmpLink = ExpansionCardFactory.Instance.IsVariableAmpLink(cardType, ownerDSP);
            bool isAnalog = ExpansionCardFactory.Instance.IsVariableAnalog(cardType);

            int portCount = 1;

            if (isAnalog)
            {
                portCount = stream.StreamCount;
            }

            CardStream cardStream = new CompositeAudioStream(portCount);

            if (isAnalog)
            {
                cardStream.UsesDBu = node is OutputStream;
            }

            PortAlign portAlign = PortAlign.UNKNOWN;
            if (cardType == NetworkNode.IOCardType.DANTE64_64 ||
                            cardType == NetworkNode.IOCardType.DANTE16_16 ||
                            cardType == NetworkNode.IOCardType.DANTE32_32)
            {
                // On Dante cards, receive streams feed the left (input) side and all others the
                // right. Analog cards split by InputStream instead.
                if (node is DanteRx)
                    portAlign = PortAlign.LEFT;
                else
                    portAlign = PortAlign.RIGHT;
            }
            else if (isAnalog)
            {
                if (node is InputStream)
                    portAlign = PortAlign.LEFT;
                else
                    portAlign = PortAlign.RIGHT;
            }
            else if (PortHelper.IsAmplinkADATCardOut(cardType))
            {
                portAlign = PortAlign.RIGHT;
            }

            // Only Dante, variable analog and AmpLink/ADAT output cards get streams. Any other
            // card type returns before the card or the DSP is changed.
            if (portAlign == PortAlign.UNKNOWN)
                return;

            PortInfo portInfo = portAlign == PortAlign.LEFT ? ownerDSP.NodeInfo.LeftPortInfo : ownerDSP.NodeInfo.RightPortInfo;
            if (portInfo == null)
            {
                Console.WriteLine("In EXP.AddStream - Using null portInfo!!!");
            }

            // Input streams are inserted at their pin position so order on the card follows pin
            // order. Every other stream is appended to the end.
            if (node is InputStream)
            {
                int pinStartIndex = node.PinIndex;
                card.InsertStream(portAlign, pinStartIndex, cardStream);
            }
            else
            {
                card.AddStream(portAlign, cardStream);
            }

            cardStream.WrapStream(stream);
            cardStream.SetOwnerCard(card);

            // For AmpLink the stream reuses static port 0 on its side of the card. For analog
            // streams the port at PinIndex, if present, takes priority over it. Any other card
            // gets a new port further down.
            NodePort outputPort = null;
            if (isAmpLink)
            {
                int portIndex = 0;
                NodePort existingPort = card.GetStaticPort(portAlign, portIndex);
                if (existingPort != null)
                {
                    outputPort = existingPort;
                }
            }

            if (node is InputStream || node is OutputStream)
            {
                int pinIndex1 = node.PinIndex;
                NodePort tempPort = card.GetStaticPort(portAlign, pinIndex1);
                if (tempPort != null)
                {
                    outputPort = tempPort;
                }
                // The pin from PinIndex is only a starting value; the first iteration overwrites
                // it from cardPin1.
                int n = 0;
                int pin = node.PinIndex;
                // One port is wired per channel. This loop runs only for analog input and output
                // streams, whose port count was sized from StreamCount when the composite stream
                // was built.
                while (n < ((DigitalStream)node).StreamCount)
                {
                    // Each cardPinN property holds the physical pin for channel N-1 and replaces
                    // the running pin value; a missing or non-numeric property throws here.
                    // Int16.Parse also caps pins at 32767.
                    pin = Int16.Parse(node.GetProperty("cardPin" + (n + 1)).GetValue().ToString());
                    tempPort = card.GetStaticPort(portAlign, pin);
                    // Both the card's static port and the DSP's own left or right port at the same
                    // pin are tagged with this node, so later lookups from either side find the
                    // same IONode.
                    tempPort.IONode = node;
                    cardStream.SetPort(tempPort, n); // sets n'th port of the stream
                    if (portAlign == PortAlign.LEFT)
                    {
                        ownerDSP.GetLeftPort(pin).IONode = node;
                    }
                    else
                    {
                        ownerDSP.GetRightPort(pin).IONode = node;
                    }
                    n++;
                    pin++;
                }

                // changes to the tcl.  Since we've implemented variable streams, this is now variable.
                // In the TCL and saved project, only piano forte will be using this property now.
                CreatorProperty var = (node as DigitalStream).GetProperty(DigitalStream.PROP_IS_VARIABLE);
                // Any stream carrying the variable flag is forced to true once it is wired to an
                // analog card.
                if (var != null)
                {
                    if (!(Boolean)var.GetValue())
                        var.SetValue(true);
                }
            }

            // No static port was found, so a fresh DSP port is created from the side's PortInfo.
            // If PortInfo was null, as logged above, this still runs with null.
            if (outputPort == null)
            {
                outputPort = ownerDSP.CreatePort(portInfo, -1);
            }

            // An existing IONode on a shared static port is kept, so reusing a port never
            // retargets it to this stream.
            if (outputPort.IONode == null)
            {
                outputPort.IONode = stream;
            }

            // Slot 0 of the composite stream always ends up as outputPort. For analog streams this
            // replaces what the loop above set for channel 0.
            cardStream.SetPort(outputPort, 0); //sets 0'th port of the stream

            NetworkNode.IOCardType channelCardType = (portAlign == PortAlign.RIGHT) ? NetworkNode.IOCardType.DEVICE_RIGHT : NetworkNode.IOCardType.DEVICE_LEFT;

            if (node is InputStream)
            {
                channelCardType = NetworkNode.IOCardType.IN4_STD;
            }
            else if (node is OutputStream)
            {
                channelCardType = NetworkNode.IOCardType.OUT4;
            }

            string portString = (portAlign == PortAlign.LEFT) ? "Input " : "Output ";
            if (PortHelper.IsAmplinkADATCardOut(cardType))
            {
                portString = ExpansionCardFactory.Instance.AmpLinkPortLabel(node.OwnerDSP);
            }
            for (int i = 0; i < stream.StreamCount; i++)
            {
                // each stream gets a new node
                IONode n = ExpansionCardFactory.Instance.CreateNode(portAlign, channelCardType, ownerDSP);

                n.SetSoIPPrefix(outputPort);

                List<string> propNames = new List<string>(stream.GetPropertyNames());

                string nodeIDPropString = "nodeID" + (i + 1);
                CreatorProperty dialogPropNodeID = stream.GetProperty(nodeIDPropString);
                if (dialogPropNodeID != null)
                {
                    String nodeIDVal = dialogPropNodeID.GetValueString();

                    // All-zero node IDs are the unassigned value, so the node keeps the ID it was
                    // created with.
                    if (!nodeIDVal.Equals("000000"))
                    {
                        n.NodeID = nodeIDVal;
                    }
                }

                String cardPinPropString = "cardPin" + (i + 1);
                CreatorProperty cardPinProp = node.GetProperty(cardPinPropString);

                // If a cardPin property is missing, the method returns partway through. Channels
                // created so far stay on the DSP, but capacity, push and port visibility are never
                // updated.
                if (cardPinProp == null)
                {
                    Console.WriteLine("In ExpansionCardManager.AddStream - cardPinProp is null");
                    return;
                }

                int streamPin = Int32.Parse(cardPinProp.GetValueString());

                // Variable streams use the stored card pin. Fixed streams number channels 0..n-1
                // in order, so channel 2 gets PinIndex 2 whatever cardPin3 holds.
                n.PinIndex = stream.IsVariable() ? streamPin : i;
                n.SlotIndex = cardIndex;
                n.IoCardType = cardType;
                n.PortIndex = -1;

                // label isn't in nodeinfo any longer
                string labelPropString = "label" + (i + 1);
                CreatorProperty labelProp = node.GetProperty(labelPropString);
                // Every channel needs a labelN property; GetValue on a missing one is not guarded
                // here.
                String label = labelProp.GetValue().ToString();

                if (node is InputStream || node is OutputStream)
                {
                    n.PortIndex = n.PinIndex;
                    // This title is only interim; the stream-based title set below always replaces
                    // it.
                    n.TitleString = "" + portString + (n.PinIndex + 1);
                }


                //Update with Market Maker pin assignments, but only if label hasn't been changed from default of "InX" or "OutX" or "Chan X" or "Ch X"
                //i.e. - Don't override user changes if already different from default value
                string portStringNum = "" + portString + (i + 1);
                string chanString = "" + "Ch " + (i + 1);
                string chanInterfaceDefaultString = "" + "Ch 1"; // Interface nodes have special default label
                // A label is renumbered to the card pin only while it still holds a default form.
                // For example, "Input 3" on channel 3 with streamPin 6 becomes "Input 7". Any
                // label the user edited is kept as is.
                if (label.Equals(portStringNum) || label.Equals(chanString) || label.Equals(chanInterfaceDefaultString))
                {
                    // Use Pin Index instead of label number if available
                    string newLabel = "" + portString + (streamPin + 1);
                    labelProp.SetValue(newLabel);
                    n.LabelString = newLabel;
                }
                else
                {
                    // Preserve user label change after initial instantiation
                    n.LabelString = label;
                }

                // The title numbers from the channel index, not the pin. For example, stream "A"
                // channel 0 on a right-side card reads "A Output 1".
                n.TitleString = "" + stream.LabelString + " " + portString + (i + 1); // Dante labels are stream- not card-centric

                // Add channels to a stream only after PinIndex, SlotIndex, IoCardType are set.
                cardStream.AddChannel(n, i);

                // Channel nodes start hidden and unprintable at the DSP origin; card layout shows
                // and moves them later.
                n.Visible = false;
                n.Printable = false;
                n.Location = new System.Drawing.PointF(ownerDSP.Location.X, ownerDSP.Location.Y);
                ownerDSP.Add(n);
            }

            cardStream.RegisterForMetaChanges();
            outputPort.Visible = false;

            // artifact of not being able to lay out a Dante NetworkNode at instantiation (yet)
            if (portAlign == PortAlign.LEFT)
            {
                // Free capacity drops by the channel count on the stream's side. Removing the
                // stream must give the same amount back.
                card.ModifyInputCapacity(-stream.StreamCount);
            }
            else
            {
                card.ModifyOutputCapacity(-stream.StreamCount);
            }

            // Variable streams get the pin list from the composite stream so their cardPin
            // properties match what was wired.
            if (stream.IsVariable())
            {
                List<int> pinIndices = (cardStream as CompositeAudioStream).GetPushPinIndices();
                stream.Push(pinIndices);
            }

            // the analog cards may slide ports up and down based on their mode
            // but we always show the port in Dante cards
            // HACK: special case - if the port shouldn't be shown, just squish it down to zero height
            //       otherwise, ports 0 to 'n' are created for digital to lay below the card outline
            //       but if we have slid the ports up, they overlap the card outline
            if (isAnalog)
            {
                // analog cards (which theoretically can be empty!)
                outputPort.Visible = true;
            }
            else if (isAmpLink)
            {
                // TEMP - can't get move to work properly, so we'll resize it right now
                outputPort.Visible = true;
            }
            else
            {
                // digital cards because we always show the port
                // and relocate them as necessary
                outputPort.Height = outputPort.Visible ? 10 : 0;

                // add this digital port to the list of A-Link ports that
                // will be moved when the card order is reported
                ownerDSP.AddVariablePort(portAlign, outputPort);
            }
        }

        // MM and others to determine if streams can be added without doing it
        public Boolean HasAecCapacity()
        {
            // With no AEC stream manager there is never AEC capacity.
            return aecStreamManager != null && aecStreamManager.HasStreamCapacity();
        }

        /// <summary>
        /// Maps a stream class to a fixed slot and side for the device family. Unknown classes,
        /// other device types, and empty slots all report no capacity. Throws if a mapped slot is
        /// beyond the card array.
        /// </summary>
        public Boolean HasCapacity(System.Type cardType)
        {
            int slot = -1;
            PortAlign portAlign = PortAlign.UNKNOWN;


            // this is *so* much easier in SCALA!
            if (ownerDSP.IsInferno())
            {
                if (cardType == typeof(DanteTx))
                {
                    slot = 6;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardType == typeof(DanteRx))
                {
                    slot = 6;
                    portAlign = PortAlign.LEFT;
                }
                else if (cardType == typeof(ESPLinkTx))
                {
                    slot = 5;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardType == typeof(VoipTx))
                {
                    slot = 8;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardType == typeof(VoipRx))
                {
                    slot = 8;
                    portAlign = PortAlign.LEFT;
                }
                else if (cardType == typeof(UsbTx))
                {
                    slot = 9;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardType == typeof(UsbRx))
                {
                    slot = 9;
                    portAlign = PortAlign.LEFT;
                }
                else if (cardType == typeof(PstnTx))
                {
                    slot = 10;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardType == typeof(PstnRx))
                {
                    slot = 10;
                    portAlign = PortAlign.LEFT;
                }
                else if (cardType == typeof(OutputStream))
                {
                    slot = 0;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardType == typeof(InputStream))
                {
                    slot = 0;
                    portAlign = PortAlign.LEFT;
                }

            }

            if (ownerDSP.IsRedline())
            {
                if (cardType == typeof(DanteTx))
                {
                    slot = 5; // Dante is first variable card in output cards
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardType == typeof(DanteRx))
                {
                    slot = 5; // Dante is the first full width card in the input cards
                    portAlign = PortAlign.LEFT;
                }

                // This is a separate if, so a DanteTx or DanteRx match above is not undone; only
                // the later branches test other types.
                if (cardType == typeof(ESPLinkTx))
                {
                    slot = 4; // AmpLink is second variable card in output cards
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardType == typeof(OutputStream))
                {
                    slot = 0;// Analog fixed out card on Redline
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardType == typeof(InputStream))
                {
                    slot = 0;// Analog fixed in card on Redline
                    portAlign = PortAlign.LEFT;
                }
            }

            // A slot of -1 or an unknown side means this type has no place on this device.
            if ((slot < 0) || (portAlign == PortAlign.UNKNOWN))
                return false;

            if (expansionCards[slot] == null)
                return false;

            return expansionCards[slot].HasCapacity(portAlign);
        }

        /// <summary>
        /// Open a dialog to edit the composite input configuration.
        /// We are using showDialog here as well.
        /// </summary>
        /// <param name="slotIndex"></param>
        /// <param name="portAlign"></param>
        /// <returns></returns>
        public DigitalStream EditCompositeChannels(int slotIndex, PortAlign portAlign)
        {
            if (expansionCards[slotIndex] == null)
                return null;
            CompositeAudioCard ccard = expansionCards[slotIndex] as CompositeAudioCard;
            if (ccard == null)
                return null;

            return ccard.EditCompositeChannels(portAlign);
        }

        /// <summary>
        /// Find the expansion card index corresponding to the cardType
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns>integer index, or -1 if not found</returns>
        public int GetVariableSlotIndex(NetworkNode.IOCardType cardType)
        {
            // Redline checks run even on an Inferno device, after the Inferno switch has found no
            // match; -1 means no variable slot.
            int index = -1;
            if (ownerDSP.IsInferno())
            {
                switch (cardType)
                {
                    case NetworkNode.IOCardType.DANTE16_16:
                    case NetworkNode.IOCardType.DANTE64_64:
                        return 6;
                    case NetworkNode.IOCardType.ANALOG12_8:
                    case NetworkNode.IOCardType.ANALOG4_4:
                        return 0;
                    default:
                        if (PortHelper.IsAmplinkADATCardOut(cardType))
                        {
                            return 5;
                        }
                        break;
                }
            }

            if (ownerDSP.IsRedline())
            {
                // Variable analog is checked before the switch, so it sends every Redline analog
                // variant to slot 0.
                if (ExpansionCardFactory.Instance.IsRedlineVariableAnalog(cardType))
                {
                    return 0; // Analog moves to composit card in slot 0 on Redline
                }
                switch (cardType)
                {
                    case NetworkNode.IOCardType.DANTE16_16:
                        return 5;
                    case NetworkNode.IOCardType.DANTE32_32:
                        return 5;
                    case NetworkNode.IOCardType.OUT8_ADAT:
                        return 4; //AmpLink is second variable card in output cards
                }
            }

            return index;
        }

        /// <summary>
        /// Get the label that describes the card type.  If it is variable it has a predictable         option.
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public string GetVariableCardLabel(NetworkNode.IOCardType cardType)
        {
            // The checks run in order, so a type matching more than one family gets the first
            // label. An empty string means it is not a variable card.
            if (ExpansionCardFactory.Instance.IsVariableAnalog(cardType))
            {
                return "Analog";
            }
            if (ExpansionCardFactory.Instance.IsVariableDante(cardType))
            {
                return "Dante";
            }
            if (ExpansionCardFactory.Instance.IsVariableAmpLink(cardType, ownerDSP))
            {
                return "AmpLink";
            }
            return "";
        }

        public void ClearVariableCards()
        {
            // kill all non-static blocks (most will have been killed by the kill composite
            // but if we try to kill them there, we get an exception because of the loop)
            foreach (ExpansionCard card in expansionCards)
            {
                // first delete a variable card.  It will be empty if we don't have any composite streams
                if (card != null)
                {
                    card.ClearVariableBlocks();
                }
            }
        }

        /// <summary>
        /// Adds a node with a 'hide show' option on input ports for composite cards
        /// </summary>
        /// <param name="node"></param>
        public void ReAddHideableNode(IONode node)
        {
            AddHideableNode(node);
        }
        /// <summary>
        /// Adds a node with a 'hide show' option on input and ports for composite cards from the GUI
        /// </summary>
        /// <param name="slotIndex"></param>
        /// <param name="portAlign"></param>
        /// <returns></returns>
        public IONode AddHideableNode(int slotIndex, PortAlign portAlign)
        {
            if (expansionCards[slotIndex] == null)
                return null;
            ChannelAudioCard ccard = expansionCards[slotIndex] as ChannelAudioCard;
            if (ccard == null)
                return null;

            IONode streamNode = ccard.AddHideableNode(portAlign);
            if (streamNode != null)
            {
                // PortIndex 0 means no index was assigned yet. It is derived from fixed bases: RX
                // from 12, TX from 9. For example, VoipRx pin 1 gives 13, and PstnTx gives 12.
                if (streamNode.PortIndex == 0)  // port assigned by Empire
                {
                    int VOIP_NORMAL_RX = 12;
                    int VOIP_NORMAL_TX = 9;
                    ESP esp = streamNode.OwnerDSP as ESP;
                    bool isESP20 = (esp != null && esp.TypeNumber == 6);

                    if (streamNode is VoipRx)
                        streamNode.PortIndex = VOIP_NORMAL_RX + streamNode.PinIndex; // 4 pins each for RX and TX
                    else if (streamNode is UsbRx)
                        streamNode.PortIndex = VOIP_NORMAL_RX + ((isESP20) ? 0 : 2); // 1 pin for USB station vs. 2 pins for older
                    else if (streamNode is PstnRx)
                        streamNode.PortIndex = VOIP_NORMAL_RX + 3; // pin 0 index, last port for this msg type
                    else if (streamNode is VoipTx)
                        streamNode.PortIndex = VOIP_NORMAL_TX + streamNode.PinIndex; // 4 pins each for RX and TX
                    else if (streamNode is UsbTx)
                        streamNode.PortIndex = VOIP_NORMAL_TX + ((isESP20) ? 0 : 2); // 1 pin for USB station vs. 2 pins for older
                    else if (streamNode is PstnTx)
                        streamNode.PortIndex = VOIP_NORMAL_TX + 3; // pin 0 index, last port for this msg type
                }
                streamNode.SlotIndex = slotIndex;
                streamNode.IoCardType = ccard.card_type;
            }

            return streamNode;
        }

        /// <summary>
        /// Programmatically adds a node with a 'hide show' option on input and ports for composite cards from saved templates
        /// </summary>
        /// <param name="node"></param>
        public bool AddHideableNode(IONode node)
        {
            int slotIndex = node.SlotIndex;
            if (expansionCards[slotIndex] == null)
                return false;
            ChannelAudioCard ccard = expansionCards[slotIndex] as ChannelAudioCard;
            if (ccard == null)
                return false;

            return ccard.AddHideableNode(node);
        }
        /// <summary>
        /// Typically only called directly when pasting from clipboard
        /// </summary>
        /// <param name="node"></param>
        public void AddIONodeForPaste(IONode node)
        {
            int slotIndex = node.SlotIndex;
            if (expansionCards[slotIndex] == null)
                return;
            ChannelAudioCard ccard = expansionCards[slotIndex] as ChannelAudioCard;
            if (ccard == null)
                return;

            ccard.AddIONodeForPaste(node);

            // we need to finish inserting node meta info that is
            // not set when programmatically creating the streamNode and adding to streams dynamically
            if (node != null)
            {
                // Unlike the GUI path, paste always overwrites PortIndex and always uses the +2
                // USB offset, whatever the device type.
                int VOIP_NORMAL_RX = 12;
                int VOIP_NORMAL_TX = 9;
                if (node is VoipRx)
                    node.PortIndex = VOIP_NORMAL_RX + node.PinIndex; // 4 pins each for RX and TX
                else if (node is UsbRx)
                    node.PortIndex = VOIP_NORMAL_RX + 2; // pin 0 only used last port for this msg type
                else if (node is PstnRx)
                    node.PortIndex = VOIP_NORMAL_RX + 3; // pin 0 only used last port for this msg type
                else if (node is VoipTx)
                    node.PortIndex = VOIP_NORMAL_TX + node.PinIndex; // 4 pins each for RX and TX
                else if (node is UsbTx)
                    node.PortIndex = VOIP_NORMAL_TX + 2; // pin 0 only used last port for this msg type
                else if (node is PstnTx)
                    node.PortIndex = VOIP_NORMAL_TX + 3; // pin 0 only used last port for this msg type
                node.SlotIndex = slotIndex;
                node.IoCardType = ccard.card_type;
            }
        }

        public void ClearNodeHidingCards()
        {
            foreach (ExpansionCard card in expansionCards)
            {
                if (card != null && card.isNodeHidingCard)
                    card.ClearNodeHidingBlocks();
            }
        }

        public IONode GetPreviousIoNode(IONode node)
        {
            IONode[] ioNodes = null;

            // get card direction from node type as well
            if (node is Input || node is ListenerStream)
                ioNodes = GetInputNodes();
            else if (node is Output || node is TalkerStream)
                ioNodes = GetOutputNodes();

            if (ioNodes == null)
                return null;

            IONode prev = null;
            // Returns null for the first node in the list or for a node not in it.
            foreach (var ioNode in ioNodes)
            {
                if (ioNode == node)
                {
                    return prev;
                }
                prev = ioNode;
            }
            return null;
        }

        public IONode GetNextIoNode(IONode node)
        {
            IONode[] ioNodes = null;

            // get card direction from node type as well
            if (node is Input || node is ListenerStream)
                ioNodes = GetInputNodes();
            else if (node is Output || node is TalkerStream)
                ioNodes = GetOutputNodes();

            if (ioNodes == null)
                return null;

            IONode next = null;
            // Walks backward so that `next` holds the node after the match. Returns null for the
            // last node or for a node not found.
            for (int i = ioNodes.Length; i > 0; i--)
            {
                if (ioNodes[i - 1] == node)
                {
                    return next;
                }
                next = ioNodes[i - 1];
            }
            return null;
        }

        /// <summary>
        /// Returns IO nodes of the first card of the specified type found scanning from slot 0.
        /// Originally used primarily for analog or digital types: ALSO_OUT8, MADI64_64
        /// ADT Rx/Tx demand selection by card type and direction, since both support both card types.
        /// </summary>
        /// <param name="cardType"></param> 
        /// <returns></returns>
        public IONode[] GetIoNodesByCardType(NetworkNode.IOCardType cardType)
        {
            if (expansionCards == null)
                return null;

            IONode[] ioNodes = null;

            foreach (ExpansionCard card in expansionCards)
            {
                // first non-null type match is the one we want
                if (card != null && card.card_type.Equals(cardType))
                {
                    // Only the first card of the type found from slot 0 is used. If that card has
                    // no nodes, the result is null even when a later card of the same type has
                    // some.
                    IONode[] nodes = card.GetIONodes();
                    if (nodes == null)
                        return null;
                    ioNodes = nodes;
                    break;
                }
            }
            return ioNodes;
        }

        /// <summary>
        /// Returns Input IO nodes of the first card of the specified type found scanning from slot 0.
        /// Originally used primarily for analog or digital types: ALSO_OUT8, MADI64_64
        /// ADT Rx/Tx demand selection by card type and direction, since both support both card types.
        /// </summary>
        /// <param name="cardType"></param> 
        /// <returns></returns>
        public IONode[] GetInputNodesByCardType(NetworkNode.IOCardType cardType)
        {
            if (expansionCards == null)
                return null;

            IONode[] ioNodes = null;

            foreach (ExpansionCard card in expansionCards)
            {
                // first non-null type match is the one we want
                if (card != null && card.card_type.Equals(cardType))
                {
                    IONode[] nodes = card.GetInputNodes();
                    if (nodes == null)
                        return null;
                    ioNodes = nodes;
                    break;
                }
            }
            return ioNodes;
        }

        /// <summary>
        /// Returns Output IO nodes of the first card of the specified type found scanning from slot 0,
        /// provided the card type has output pins.
        /// Originally used primarily for analog or digital types: ALSO_OUT8, MADI64_64
        /// ADT Rx/Tx demand selection by card type and direction, since both support both card types.
        /// </summary>
        /// <param name="cardType"></param> 
        /// <returns></returns>
        public IONode[] GetOutputNodesByCardType(NetworkNode.IOCardType cardType)
        {
            if (expansionCards == null)
                return null;

            // Card types with no right-side pins return null before any card is scanned.
            if (ExpansionCardFactory.Instance.GetPinCount(PortAlign.RIGHT, cardType) == 0)
                return null;

            IONode[] ioNodes = null;

            foreach (ExpansionCard card in expansionCards)
            {
                // first non-null type match is the one we want
                if (card != null && card.card_type.Equals(cardType))
                {
                    IONode[] nodes = card.GetOutputNodes();
                    if (nodes == null)
                        return null;
                    ioNodes = nodes;
                    break;
                }
            }
            return ioNodes;
        }
        
        /// <summary>
        /// Returns first IONodes found with specified filter and selector functions
        /// </summary>
        /// <param name="filter">A function to test whether to filter a card on an expansion bay.</param>
        /// <param name="selector">A function to turn an expansion card to a list of nodes. </param>
        /// <returns></returns>
        private IONode[] GetNodes(System.Func<ExpansionCard, bool> filter, System.Func<ExpansionCard, IONode[]> selector)
        {
            if (expansionCards != null)
            {
                // returns the first card in the bays that returns true with the filter function, or null if none exists.
                return expansionCards
                    .Where(filter) // find match for filter expression
                    .Select(selector)   // select nodes to return
                    .Where(x => x.Length > 0)
                    .FirstOrDefault(); // select first match in list
            }
            return null;
        }

        /// <summary>
        /// Handle visibility flag for found by filter / selector nodes
        /// </summary>
        /// <param name="bVisible"></param>
        /// <param name="filter">A function to test whether to filter a card on an expansion bay.</param>
        /// <param name="selector">A function to turn an expansion card to a list of nodes.</param>
        /// <returns></returns>
        public IONode[] SetIoNodesVisibility(System.Func<ExpansionCard, bool> filter, bool bVisible, System.Func<ExpansionCard, IONode[]> selector)
        {
            IONode[] ioNodes = GetNodes(filter, selector);

            if (ioNodes != null)
            {
                // set custom status for display and hit detection
                foreach (IONode node in ioNodes)
                    node.Visible = bVisible;
            }
            return ioNodes;
        }

        /// <summary>
        /// Returns the first node of the first type matching set of ioNodes.
        /// Sets their visibility flag appropriately.
        /// </summary>
        /// <param name="cardType"></param>
        /// <param name="bVisible"></param>
        /// <returns></returns>
        public IONode SetIoNodeVisibilityByCardType(NetworkNode.IOCardType cardType, bool bVisible, CardIONodeVisiblity nodeSelection)
        {
            IONode[] ioNodes = null;
            switch (nodeSelection)
            {
                case CardIONodeVisiblity.Inputs:
                    ioNodes = GetInputNodesByCardType(cardType);
                    break;
                case CardIONodeVisiblity.Outputs:
                    ioNodes = GetOutputNodesByCardType(cardType);
                    break;
                case CardIONodeVisiblity.Both:
                    ioNodes = GetIoNodesByCardType(cardType);
                    break;
                case CardIONodeVisiblity.None: // do nothing
                    break;
            }

            if (ioNodes != null)
            {
                // set custom status for display and hit detection
                foreach (IONode node in ioNodes)
                    node.Visible = bVisible;
            }

            // All matched nodes get the new visibility, but only the first is returned. None, or
            // no match, returns null.
            return (ioNodes != null) ? ioNodes.FirstOrDefault() : null;
        }

        // calculate the number of device (ie analog) ports between the given slots
        private int GetDevicePortCount(PortAlign portAlign, int startSlotIndex, int endSlotIndex)
        {
            int ports = 0;
            for (int i = startSlotIndex; i <= endSlotIndex; i++)
            {
                // Slot range is inclusive at both ends; unoccupied slots add nothing.
                if (GetSlotOccupied(i))
                {
                    ports += expansionCards[i].GetNumPorts(portAlign);
                }
            }
            return ports;
        }

        public void HealCompositeIoBlocks(List<CardStream> streamsInTransition)
        {
            for (int i = 0; i < slotCount; i++)
            {
                if (expansionCards[i] != null)
                {
                    expansionCards[i].HealCompositeIOBlocks(streamsInTransition);
                }
            }
        }

        public void IoNodeMoved(IONode node, int deltaX, int deltaY)
        {
            GoDrawing backgroundShape;
            var stream = node.AudioStream;
            // The old group outline is removed before the updated one is added, so the composite
            // view never shows both.
            if (stream != null && stream.ChannelGroupMove(node, deltaX, deltaY, out backgroundShape))
            {
                var composite = stream as ChannelAudioStream;
                // Won't show for AmpLink
                if (backgroundShape != null)
                {
                    ownerDSP.CompositeView.GraphDoc.Remove(backgroundShape);
                }
                if (composite != null && composite.streamOutlines != null)
                {
                    ownerDSP.CompositeView.GraphDoc.Add(composite.streamOutlines);
                }
            }
        }

        //zero index passed in
        public void GetExpectedLocation(int slotIndex, PortAlign portAlign, out int top, out int left)
        {
            ExpansionCardFactory.Instance.GetBaseLocation(portAlign, ownerDSP, out top, out left);

            // Each earlier slot with a real card and nonzero height on this side pushes the top
            // down by its height plus CARD_SPACING. For example, heights 40 and 0 with spacing s
            // give base top + 40 + s.
            for (int i = 0; i < slotIndex; i++)
            {
                if (expansionCards[i] != null && !(expansionCards[i].CardTypeMatches(NetworkNode.IOCardType.NOCARD)))
                {
                    int height = expansionCards[i].GetHeight(portAlign);
                    if (height != 0)
                    {
                        top += height + CARD_SPACING;
                    }
                }
            }
        }

        // zero index passed in - used for pasting streams
        public void GetStartPortIndices(int slotIndex, out int leftStartIndex, out int rightStareIndex)
        {
            leftStartIndex = 0;
            rightStareIndex = 0;

            // Port start indices count every non-null card before the slot, each side counted
            // separately. Unlike layout, NOCARD slots are not skipped here.
            for (int i = 0; i < slotIndex; i++)
            {
                if (expansionCards[i] != null)
                {
                    leftStartIndex += expansionCards[i].GetNumPorts(PortAlign.LEFT);
                    rightStareIndex += expansionCards[i].GetNumPorts(PortAlign.RIGHT);
                }
            }
        }

        private ExpansionCard GetAnalogInputCard(DeviceTypes deviceType)
        {
            //check for 440c
            if (deviceType == DeviceTypes.IN440C)
            {
                // This device type keeps its analog input card in slot 2; all others use slot 0.
                return expansionCards[2];
            }
            return expansionCards[0];
        }

        private ExpansionCard GetAnalogOutputCard(DeviceTypes deviceType) { return expansionCards[0]; }
    }
}
