/*
 * Answers slot queries about the installed expansion cards, rebuilds a node's left and right port
 * lists from those cards, and renumbers and labels each slot's channels. It also converts saved
 * port indices, puts GPIO and serial nodes back at their default positions, and spreads incoming
 * meter bytes over the card streams. All of it works on the shared per-slot expansionCards array,
 * bounded by slotCount in most loops. Other shared state is ownerDSP, the GPIO and serial node
 * arrays, and EchoCancellationBlock. RelabelSlotChannels needs GetPorts to fill the slot's port
 * arrays before it hands them to the two static relabel helpers, which carry the running channel
 * numbers by ref. The two meter methods walk slots in array order and read the byte arrays at
 * cursors that advance card by card, so the order of cards sets which bytes each stream gets.
 */
using System;
using System.Drawing;
using System.Linq;
using Northwoods.Go;
using Newtonsoft.Json;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.General;
using Norvivex.LegoLib;

namespace Norvivex.Creator.ExpansionCards
{
    public partial class ExpansionCardManager
    {
        /// <summary>
        /// Scans slots 0 to slotCount-1 and returns true at the first card whose type is one of the
        /// CobraNet variants, AEC12 or a Dante variant. Empty (null) slots and NONE cards are
        /// skipped, and with no such card the result is false. It indexes expansionCards directly,
        /// so the array must exist and hold at least slotCount entries.
        /// </summary>
        public bool HasDigitalCard()
        {
            for (int i = 0; i < this.slotCount; i++)
            {
                if (this.expansionCards[i] != null && this.expansionCards[i].card_type != NetworkNode.IOCardType.NONE)
                {
                    if (this.expansionCards[i].card_type == NetworkNode.IOCardType.COBRANET0_16 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.COBRANET0_8 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.COBRANET16_0 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.COBRANET16_16 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.COBRANET16_8 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.COBRANET8_0 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.COBRANET8_16 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.COBRANET8_8 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.AEC12 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE0_16 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE0_8 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE16_0 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE16_16 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE32_32 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE64_64 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE8_0 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE8_8)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same slot scan as HasDigitalCard, restricted to the eight Dante card types; CobraNet and
        /// AEC12 cards do not count here.
        /// </summary>
        public bool HasDanteDigitalCard()
        {
            for (int i = 0; i < this.slotCount; i++)
            {
                if (this.expansionCards[i] != null && this.expansionCards[i].card_type != NetworkNode.IOCardType.NONE)
                {
                    if (this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE0_16 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE0_8 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE16_0 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE16_16 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE32_32 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE64_64 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE8_0 ||
                        this.expansionCards[i].card_type == NetworkNode.IOCardType.DANTE8_8)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tests one card against the same eight Dante types used by HasDanteDigitalCard and
        /// GetDanteCard, and reads no slot state. The card is dereferenced at once, so it must not
        /// be null.
        /// </summary>
        public bool IsDanteDigitalCard(ExpansionCard card)
        {
            if (card.card_type == NetworkNode.IOCardType.DANTE0_16 ||
                card.card_type == NetworkNode.IOCardType.DANTE0_8 ||
                card.card_type == NetworkNode.IOCardType.DANTE16_0 ||
                card.card_type == NetworkNode.IOCardType.DANTE16_16 ||
                card.card_type == NetworkNode.IOCardType.DANTE32_32 ||
                card.card_type == NetworkNode.IOCardType.DANTE64_64 ||
                card.card_type == NetworkNode.IOCardType.DANTE8_0 ||
                card.card_type == NetworkNode.IOCardType.DANTE8_8)
                return true;
            return false;
        }

        /// <summary>
        /// Unlike the slot loops, Any walks every entry of the array, not just the first slotCount,
        /// and skips null slots; which types count as network cards is decided by the card's own
        /// IsNetworkCard.
        /// </summary>
        public bool DeviceHasNetworkCard()
        {
            return expansionCards.Any(card => card != null && card.IsNetworkCard());
        }

        /// <summary>
        /// A missing array or an empty slot gives false rather than an exception. slotIndex itself
        /// is not range-checked, so it must lie inside the array.
        /// </summary>
        public bool SlotIsNetworkCard(int slotIndex)
        {
            return expansionCards != null && expansionCards[slotIndex] != null && expansionCards[slotIndex].IsNetworkCard();
        }

        /// <summary>
        /// Whether a card uses analog streams is decided by the factory from the card type together
        /// with ownerDSP, so the same card type can answer differently for different DSP owners.
        /// </summary>
        public bool SlotIsAnalogStreamCard(int slotIndex)
        {
            return expansionCards != null && expansionCards[slotIndex] != null && ExpansionCardFactory.Instance.UsesAnalogStreams(expansionCards[slotIndex].card_type, ownerDSP);
        }

        /// <summary>
        /// Returns the first Dante card in slot order, or null when no slot holds one; if two Dante
        /// cards were present, only the lower slot is ever returned.
        /// </summary>
        public ExpansionCard GetDanteCard()
        {
            for (int i = 0; i < this.slotCount; i++)
            {
                if (this.expansionCards[i] != null)
                {
                    switch (this.expansionCards[i].card_type)
                    {
                        case NetworkNode.IOCardType.DANTE16_0:
                        case NetworkNode.IOCardType.DANTE8_8:
                        case NetworkNode.IOCardType.DANTE8_0:
                        case NetworkNode.IOCardType.DANTE0_16:
                        case NetworkNode.IOCardType.DANTE0_8:
                        case NetworkNode.IOCardType.DANTE16_16:
                        case NetworkNode.IOCardType.DANTE64_64:
                        case NetworkNode.IOCardType.DANTE32_32:
                            return this.expansionCards[i];
                        default:
                            break;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Companion to GetDanteCard with the same Dante type list and slot order, returning the
        /// slot number instead of the card, or -1 when there is none.
        /// </summary>
        public int GetDanteSlotIndex()
        {
            for (int i = 0; i < this.slotCount; i++)
            {
                if (this.expansionCards[i] != null)
                {
                    switch (this.expansionCards[i].card_type)
                    {
                        case NetworkNode.IOCardType.DANTE16_0:
                        case NetworkNode.IOCardType.DANTE8_8:
                        case NetworkNode.IOCardType.DANTE8_0:
                        case NetworkNode.IOCardType.DANTE0_16:
                        case NetworkNode.IOCardType.DANTE0_8:
                        case NetworkNode.IOCardType.DANTE16_16:
                        case NetworkNode.IOCardType.DANTE64_64:
                        case NetworkNode.IOCardType.DANTE32_32:
                            return i;
                        default:
                            break;
                    }
                }
            }
            return -1;
        }

        public void TransferDanteCardSubscriptions()
        {
            // Only a Dante card that is a CompositeAudioCard has streams to walk; any other card
            // type, or no Dante card, makes the method a no-op.
            CompositeAudioCard card = this.GetDanteCard() as CompositeAudioCard;
            if (card == null) return;
            // Only the left-side streams are visited; right-side streams of the card are not
            // touched here.
            for (int streamIndex = 0; streamIndex < card.NumCardStreams(PortAlign.LEFT); streamIndex++)
            {
                CardStream stream = card.GetStream(PortAlign.LEFT, streamIndex);
                if (stream != null)
                {
                    stream.TransferDanteCardSubscriptions();
                }
            }
        }

        public void RebuildNodePortCollections(NodePortCollection leftPorts, NodePortCollection rightPorts)
        {
            // Both collections are cleared before the null check, so a manager with no card array
            // leaves the node with empty port lists rather than stale ones.
            leftPorts.Clear();
            rightPorts.Clear();

            if (this.expansionCards == null) return;

            for (int slotIndex = 0; slotIndex < this.slotCount; slotIndex++)
            {
                ExpansionCard expansionCard = this.expansionCards[slotIndex];
                // Empty slots, NONE placeholders and CNC_MODULE cards contribute no ports. Ports
                // from the remaining cards are appended in slot order, so a port's position in the
                // collection follows its slot.
                if (expansionCard != null &&
                    expansionCard.card_type != NetworkNode.IOCardType.NONE &&
                    expansionCard.card_type != NetworkNode.IOCardType.CNC_MODULE)
                {
                    NodePort[] leftCardPorts = expansionCard.GetPorts(PortAlign.LEFT);
                    NodePort[] rightCardPorts = expansionCard.GetPorts(PortAlign.RIGHT);

                    if (leftCardPorts != null)
                    {
                        foreach (NodePort port in leftCardPorts)
                        {
                            leftPorts.Add(port);
                        }
                    }

                    if (rightCardPorts != null)
                    {
                            foreach (NodePort port in rightCardPorts)
                            {
                            rightPorts.Add(port);
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Numbers the slot's input and output channels on from inChannelIndex and outChannelIndex.
        /// It returns, through the out parameters, the last number used so the caller can pass it
        /// to the next slot and keep a running count across slots.
        /// </summary>
        public void RelabelSlotChannels(int slotIndex, int inChannelIndex, int outChannelIndex, out int newInChannelIndex, out int newOutChannelIndex)
        {
            // The outs start as copies of the inputs, so an early return below hands back the
            // caller's counters unchanged.
            newInChannelIndex = inChannelIndex;
            newOutChannelIndex = outChannelIndex;

            // VoIP, single-channel VoIP, USB and PSTN slots return here: their ports are neither
            // renumbered nor relabelled, and they consume no channel numbers.
            if (this.expansionCards[slotIndex].card_type == NetworkNode.IOCardType.VOIP ||
                this.expansionCards[slotIndex].card_type == NetworkNode.IOCardType.VOIP1Channel)
            {
                return;
            }
            else if (this.expansionCards[slotIndex].card_type == NetworkNode.IOCardType.USB)
            {
                return;
            }
            else if (this.expansionCards[slotIndex].card_type == NetworkNode.IOCardType.PSTN)
            {
                return;
            }

            NodePort port = null;
            NodePort[] inputPorts = null;
            NodePort[] outputPorts = null;
            // isAES switches the port labels to the paired " AES n-n+1 " form; the decision comes
            // from PortHelper's ADAT-out test on the card type.
            bool isAES = ((Norvivex.Creator.Nodes.Shared.PortHelper.IsAmplinkADATCardOut(this.expansionCards[slotIndex].card_type)));
            // OUT8 and IN8 cards are marked as ESP-link slots, which changes how the helpers write
            // port labels.
            bool isESPLink = this.expansionCards[slotIndex].card_type == NetworkNode.IOCardType.OUT8;
            isESPLink = isESPLink || this.expansionCards[slotIndex].card_type == NetworkNode.IOCardType.IN8;
            // GetPorts fills the slot's input and output port arrays; either may come back null,
            // which the helpers treat as having no ports.
            GetPorts(slotIndex, out inputPorts, out outputPorts);
            string inSlotLabel = "";
            string outSlotLabel = "";
            // Only legacy ESP units get a slot tag after the node title; on others both tags stay
            // empty. The tag is the 1-based slot number, and the output tag moves to the next slot
            // number when this slot also has inputs. For example, slotIndex 2 with inputs gives "
            // [S3]" for inputs and "  [S4]" for outputs, but "  [S3]" for outputs when there are
            // no inputs.
            if (Utils.IsLegacyEsp((this.ownerDSP as ESP)))
            {
                inSlotLabel = "  [S" + (slotIndex + 1) + "]";
                if (inputPorts != null && inputPorts.Length > 0)
                {
                    outSlotLabel = "  [S" + (slotIndex + 2) + "]";
                }
                else
                {         
                    outSlotLabel = "  [S" + (slotIndex + 1) + "]";
                }
            }
            string defaultStr;
            if (this.expansionCards[slotIndex].card_type == NetworkNode.IOCardType.VOIP ||
                NetworkNode.IOCardType.VOIP1Channel == this.expansionCards[slotIndex].card_type)
            {
                defaultStr = "VoIP Input ";
                // The ESP-link flag is passed in the inputs helper's isAES position, so IN8 and
                // OUT8 inputs receive the paired AES-style port label.
                RelabelSlotChannelsForInputs(ref newInChannelIndex, ref port, inputPorts, isESPLink, inSlotLabel, defaultStr);
                defaultStr = "VoIP Output ";
                RelabelSlotChannelsForOutputs(ref newOutChannelIndex, ref port, outputPorts, isESPLink, isAES, outSlotLabel, defaultStr);
            }
            else if (this.expansionCards[slotIndex].card_type == NetworkNode.IOCardType.USB)
            {
                defaultStr = "USB Input ";
                RelabelSlotChannelsForInputs(ref newInChannelIndex, ref port, inputPorts, isESPLink, inSlotLabel, defaultStr);
                defaultStr = "USB Output ";
                RelabelSlotChannelsForOutputs(ref newOutChannelIndex, ref port, outputPorts, isESPLink, isAES, outSlotLabel, defaultStr);
            }
            else if (this.expansionCards[slotIndex].card_type == NetworkNode.IOCardType.PSTN)
            {
                defaultStr = "PSTN Input ";
                RelabelSlotChannelsForInputs(ref newInChannelIndex, ref port, inputPorts, isESPLink, inSlotLabel, defaultStr);
                defaultStr = "PSTN Output ";
                RelabelSlotChannelsForOutputs(ref newOutChannelIndex, ref port, outputPorts, isESPLink, isAES, outSlotLabel, defaultStr);
            }
            else
            {
                // The prefix also works as a marker in the helpers: a node label that still
                // contains it is treated as a default label and overwritten, while a label the
                // user has changed is left as it is.
                defaultStr = "Input ";
                RelabelSlotChannelsForInputs(ref newInChannelIndex, ref port, inputPorts, isESPLink, inSlotLabel, defaultStr);
                defaultStr = "Output ";
                RelabelSlotChannelsForOutputs(ref newOutChannelIndex, ref port, outputPorts, isESPLink, isAES, outSlotLabel, defaultStr);
            }
        }

        /// <summary>
        /// Pre-increments the running index for each port, so numbering carries on from the
        /// caller's value. For example, index 4 with prefix "Output " and two ports gives "Output
        /// 5" then "Output 6", and the index ends at 6. The index advances even for a port with no
        /// IONode. The method returns the last label built, or an empty string when there are no
        /// ports, and leaves port pointing at the last port visited.
        /// </summary>
        public static string RelabelSlotChannelsForOutputs(ref int newOutChannelIndex, ref NodePort port, NodePort[] outputPorts, bool isESPLink, bool isAES, string outSlotLabel, string defaultStr)
        {
            IONode ioNode;
            string labelString = string.Empty;
            if (outputPorts != null)
            {
                foreach (NodePort outPort in outputPorts)
                {
                    labelString = defaultStr + ++newOutChannelIndex;
                    port = outPort;
                    ioNode = port.IONode;
                    if (ioNode != null)
                    {
                        // The title is always rewritten with the slot tag. The node label is
                        // replaced only while it still holds the default prefix, which keeps
                        // labels the user has typed in.
                        ioNode.TitleString = labelString + outSlotLabel;
                        if (ioNode.LabelString.Contains(defaultStr))
                        {
                            ioNode.LabelString = labelString;
                        }
                        // AES ports get a pair label, e.g. index 5 gives " AES 5-6 ". Other
                        // non-ESP-link ports get "5 ". ESP-link ports keep whatever port label
                        // they had.
                        if (isAES)
                        {
                            port.Label.Text = " AES " + newOutChannelIndex + "-" + (newOutChannelIndex + 1) + " ";
                        }
                        else if (!isESPLink)
                        {
                            port.Label.Text = newOutChannelIndex + " ";
                        }
                    }
                }
            }

            return labelString;
        }

        /// <summary>
        /// Mirrors the outputs helper but with input-side formatting: the same pre-increment
        /// numbering, a " 5" style port label, and the title always suffixed with the slot tag.
        /// </summary>
        public static string RelabelSlotChannelsForInputs(ref int newInChannelIndex, ref NodePort port, NodePort[] inputPorts, bool isAES, string inSlotLabel, string defaultStr)
        {
            IONode ioNode;
            string labelString = string.Empty;

            if (inputPorts != null)
            {
                foreach (NodePort inPort in inputPorts)
                {
                    labelString = defaultStr + ++newInChannelIndex;
                    port = inPort;
                    ioNode = port.IONode;
                    if (ioNode != null)
                    {
                        ioNode.TitleString = labelString + inSlotLabel;
                        // In the AES branch the node label is not touched, even when it still
                        // holds the default prefix; only the port label changes, e.g. index 3
                        // gives " AES 3-4 ".
                        if (isAES)
                        {
                            port.Label.Text = " AES " + newInChannelIndex + "-" + (newInChannelIndex + 1) + " ";
                        }
                        else
                        {
                            if (ioNode.LabelString.Contains(defaultStr))
                            {
                                ioNode.LabelString = labelString;
                            }
                            port.Label.Text = " " + newInChannelIndex;
                        }
                    }
                }
            }

            return labelString;
        }

        /// <summary>
        /// The node's slot must hold a card, since the card is dereferenced without a check. Only
        /// nodes that are Outputs and not Inputs are handled; any other node passes through
        /// unchanged.
        /// </summary>
        public void ImbedHiddenBlock(IONode ioNode)
        {
            ExpansionCard card = this.expansionCards[ioNode.SlotIndex];
            int pinIndex = ioNode.PinIndex;
            if (!(ioNode is Input) && ioNode is Output)
            {
                int numStreams = card.NumCardStreams(PortAlign.RIGHT);
                // The node is added at its pin index to every right-side stream of the card, then
                // hidden and kept out of printing. Each stream then takes over the node's channel
                // properties onto its composite, so the separate node is no longer shown.
                for (int streemIndex = 0; streemIndex < numStreams; streemIndex++)
                {
                    CardStream stream = card.GetStream(PortAlign.RIGHT, streemIndex);
                    stream.AddChannel(ioNode, pinIndex);
                    ioNode.Visible = false;
                    ioNode.Printable = false;
                    stream.TransferChannelPropertiesToComposite(ioNode);
                }
            }
        }

        /// <summary>
        /// Turns a node's pin index within its slot into a device-wide PortIndex, counted from the
        /// start ports that GetStartPortIndices gives for that slot: the amp start for inputs and
        /// surround nodes, the ESP start for outputs.
        /// </summary>
        public void RemapPortIndexOnFileConversion(IONode ioNode)
        {
            int ampStartPort;
            int espStartPort;
            GetStartPortIndices(ioNode.SlotIndex, out ampStartPort, out espStartPort);
            int index = ioNode.PinIndex;
            int espOffset = 0;
            // For non-channel cards the pin index is not added in full. Pin 8 gives an offset of 1
            // and any other pin 0, so the node lands at the start port or the one after it.
            if (!IsChannelCard(ioNode.SlotIndex, ioNode))
            {
                if (index == 8)
                {
                    espOffset = 1;
                }
                // Input and ListenerStream nodes go to the amp start; e.g. amp start 12 with pin 8
                // gives PortIndex 13.
                if (ioNode is Input || ioNode is ListenerStream)
                {
                    ioNode.PortIndex = ampStartPort + espOffset;
                    return;
                }
                else if (ioNode is Output || ioNode is TalkerStream)
                {
                    // An Output or TalkerStream in an empty slot gets no assignment and keeps its
                    // current PortIndex, with nothing logged.
                    if (this.expansionCards[ioNode.SlotIndex] != null)
                    {
                        // IN4OUT4 cards place their outputs four ports before the ESP start. For
                        // example, ESP start 20 and pin 8 give 20 + 1 - 4 = 17.
                        if ((this.expansionCards[ioNode.SlotIndex].card_type == NetworkNode.IOCardType.IN4OUT4) ||
                            (this.expansionCards[ioNode.SlotIndex].card_type == NetworkNode.IOCardType.IN4OUT4_NEW))
                        {
                            ioNode.PortIndex = espStartPort + espOffset - 4;
                            return;
                        }
                        else
                        {
                            ioNode.PortIndex = espStartPort + espOffset;
                            return;
                        }
                    }
                }
                else if(ioNode is Surround)
                {
                    // Surround nodes are the one non-channel case that adds the full pin index,
                    // e.g. amp start 8 and pin 3 give 11.
                    ioNode.PortIndex = ampStartPort + index;
                    return;
                }
                else
                {
                    ApplicationLog.Debug("Unhandled IONode in RemapPortIndexOnFileConversion");
                }
            }
            else
            {
                // Channel cards offset the start port by the full pin index.
                if (ioNode is Input)
                {
                    ioNode.PortIndex = ampStartPort + index;
                    return;
                }
                else if (ioNode is Output)
                {
                    // An output in an empty slot right after an IN4OUT4 card is shifted back by
                    // four, as for IN4OUT4 outputs above. For example, ESP start 16 and pin 2 give
                    // 14. Slot 0 skips this check, so it never reads slot -1.
                    if (ioNode.SlotIndex > 0 && this.expansionCards[ioNode.SlotIndex] == null)
                    {
                        if ((this.expansionCards[ioNode.SlotIndex - 1].card_type == NetworkNode.IOCardType.IN4OUT4) ||
                            (this.expansionCards[ioNode.SlotIndex - 1].card_type == NetworkNode.IOCardType.IN4OUT4_NEW))
                        {
                            ioNode.PortIndex = espStartPort + index - 4;
                            return;
                        }
                    }
                    ioNode.PortIndex = espStartPort + index;
                    return;
                }
                // Channel-card nodes that are neither Input nor Output keep their PortIndex and
                // are only logged.
                ApplicationLog.Debug("Unhandled IONode in RemapPortIndexOnFileConversion");
            }
        }

        /// <summary>
        /// Calls SetExpectedCardLocations at most twice and stops as soon as it returns false. A
        /// true result is treated as a failed pass, so a second true logs the abort message and
        /// gives up.
        /// </summary>
        public void ResetStreamNodeLocationsToDefault()
        {
            bool passed = false;
            int attempts = 1;

            while (passed == false)
            {
                // attempts starts at 1 and rises after each call, so it exceeds 2 only after two
                // calls have been made.
                if (attempts > 2)
                {
                    ApplicationLog.Debug("Failed to set IONode locations to default after 2 passes. Abort");
                    break;
                }
                passed = !this.SetExpectedCardLocations();
                attempts++;
            }
        }

        /// <summary>
        /// Puts the GPI, GPO and first serial input and output nodes back at their default
        /// positions, then repeats once more if any node did not read back at the location just
        /// set. There are never more than two passes.
        /// </summary>
        public void ResetGPSerialToDefault()
        {
            bool passed = false;
            int attempts = 1;
            // moved is set outside the loop and is not reset between passes, so once a pass
            // reports a moved node the loop runs its second pass and then stops at the attempt
            // limit.
            bool moved = false;

            while (passed == false)
            {
                if (attempts > 2)
                {
                    break;
                }
                for (int gpio = 0; gpio < this.gpioSlotCount; gpio++)
                {
                    if (gpis[gpio] != null)
                    {
                        //set GPI location
                        PointF pt = NetworkNode.BaseLocationRedlineGpio;

                        // GPI nodes stack down from the GPIO base point, one node height below it
                        // and spaced by height plus 5. For example, base Y 100, height 20 and gpio
                        // 2 give 100 + 20 + 50 = 170.
                        float newy = pt.Y + gpis[gpio].Height + (gpio * (gpis[gpio].Height + 5));

                        gpis[gpio].Location = new PointF(pt.X, newy);
                        // This marks the node as moved only if the Location just set does not read
                        // back equal to the requested point.
                        if (gpis[gpio].Location.X != pt.X || gpis[gpio].Location.Y != newy) { moved = true; }
                        
                        // The current label is saved before SetNodeAttributes, which is given the
                        // 1-based GPI number. Afterwards the saved label is put back unless it was
                        // the default "GPI n" text, so a custom name outlives the attribute reset.
                        string json = gpis[gpio].LabelString;
                        ExpansionCardFactory.Instance.SetNodeAttributes(gpis[gpio], gpio + 1);
                        string s = "GPI " + (gpio + 1);
                        if (json != s)
                        {
                            gpis[gpio].LabelString = json;
                        }
                    }
                    if (gpos[gpio] != null)
                    {
                        //set GPO location
                        PointF pt = NetworkNode.BaseLocationRedlineSerialio;
                        
                        // GPOs use the same stacking formula as GPIs but hang from the serial I/O
                        // base point, so the two columns sit apart.
                        float newy = pt.Y + gpos[gpio].Height + (gpio * (gpos[gpio].Height + 5));

                        gpos[gpio].Location = new PointF(pt.X, newy);
                        if (gpos[gpio].Location.X != pt.X || gpos[gpio].Location.Y != newy) { moved = true; }

                        string json = gpos[gpio].LabelString;
                        ExpansionCardFactory.Instance.SetNodeAttributes(gpos[gpio], gpio + 1);
                        string s = "GPO " + (gpio + 1);
                        if (json != s)
                        {
                            gpos[gpio].LabelString = json;
                        }
                    }
                }
                // Only the first serial input and output are reset. Each goes exactly on its base
                // point, above the first GPI or GPO, which starts one node height lower.
                if (serialIns[0] != null)
                {
                    PointF pt = NetworkNode.BaseLocationRedlineGpio;                    
                    serialIns[0].Location = new PointF(pt.X, pt.Y);
                    if (serialIns[0].Location.X != pt.X || serialIns[0].Location.Y != pt.Y) { moved = true; }

                    string json = serialIns[0].LabelString;
                    // The same save-and-restore as for GPIs, with "SerialInput 1" as the default
                    // label that is not put back.
                    ExpansionCardFactory.Instance.SetNodeAttributes(serialIns[0]);
                    string s = "SerialInput 1";
                    if (json != s)
                    {
                        serialIns[0].LabelString = json;
                    }
                }
                if (serialOuts[0] != null)
                {
                    PointF pt = NetworkNode.BaseLocationRedlineSerialio;
                    serialOuts[0].Location = new PointF(pt.X, pt.Y);
                    if (serialOuts[0].Location.X != pt.X || serialOuts[0].Location.Y != pt.Y) { moved = true; }

                    string json = serialOuts[0].LabelString;
                    ExpansionCardFactory.Instance.SetNodeAttributes(serialOuts[0]);
                    string s = "SerialOutput 1";
                    if (json != s)
                    {
                        serialOuts[0].LabelString = json;
                    }
                }
                passed = !moved;
                attempts++;
            }
        }

        /// <summary>
        /// Hands the meter bytes out to each card's streams in array order. Input bytes are read
        /// one after another across all left-side streams, and output bytes across all right-side
        /// streams. For example, a first card with two 4-channel left streams uses input bytes 0 to
        /// 7, and the next card starts at 8.
        /// </summary>
        public void ProcessMeterBundle(byte[] inputPinInfo, byte[] outputPinInfo)
        {
            int inputPosition = 0;
            int outputPosition = 0;
            int InputMax = -80;//Look directly at the VU Meter ranges to find appropriate limits
            int OutputMax = -80;//Shouldn't go below -80
            // A single eight-entry buffer is reused for every stream; each stream reads its
            // channels from the front of it.
            float[] meterArray = new float[8];

            // This loop runs over the whole card array, not just slotCount, and skips empty slots.
            for (int card_index = 0; card_index < this.expansionCards.Length; card_index++)
            {
                ExpansionCard card = this.expansionCards[card_index];

                if (card != null)
                {
                    int numStreams = card.NumCardStreams(PortAlign.LEFT);
                    // Surround cards meter only their first left stream, so their other left
                    // streams use no input bytes.
                    if (card.CardTypeMatches(NetworkNode.IOCardType.SURROUND))
                    {
                        numStreams = 1;
                    }
                    for (int streamIndex = 0; streamIndex < numStreams; streamIndex++)
                    {
                        CardStream stream = card.GetStream(PortAlign.LEFT, streamIndex);
                        int numStreamChannels = stream.GetNumChannels();
                        for (int channel = 0; channel < numStreamChannels; channel++)
                        {
                            // Each raw byte is turned into a level by Utility.ByteToInt, and the
                            // highest input level seen is kept for the project-view LED.
                            int convertedByte = Utility.ByteToInt(inputPinInfo[inputPosition++]);
                            if (convertedByte > InputMax)
                            {
                                InputMax = convertedByte;
                            }
                            meterArray[channel] = convertedByte;
                        }
                        stream.ProcessMeterBundle(meterArray);
                    }
                    numStreams = card.NumCardStreams(PortAlign.RIGHT);
                    for (int streamIndex = 0; streamIndex < numStreams; streamIndex++)
                    {
                        CardStream stream = card.GetStream(PortAlign.RIGHT, streamIndex);
                        int numStreamChannels = stream.GetNumChannels();
                        for (int channel = 0; channel < numStreamChannels; channel++)
                        {
                            int convertedByte = Utility.ByteToInt(outputPinInfo[outputPosition++]);
                            if (convertedByte > OutputMax)
                            {
                                OutputMax = convertedByte;
                            }
                            meterArray[channel] = convertedByte;
                        }
                        stream.ProcessMeterBundle(meterArray);
                    }
                }
            }
            // Longer output arrays carry status bytes after the meters at indices 64 to 68: GPI
            // bank 0, GPI bank 1, GPO bank 0, GPO bank 1, then network status. They are processed
            // bank 0 first, then bank 1, then network. The array must reach index 68 once it is
            // longer than 64.
            if (outputPinInfo.Length > 64)
            {
                byte GPIvalue = outputPinInfo[64];
                byte GPI2value = outputPinInfo[65];
                byte GPOvalue = outputPinInfo[66];
                byte GPO2Value = outputPinInfo[67];
                byte network = outputPinInfo[68];
                this.ProcessGPIByte(GPIvalue, 0);
                this.ProcessGPOByte(GPOvalue, 0);
                this.ProcessGPIByte(GPI2value, 1);
                this.ProcessGPOByte(GPO2Value, 1);
                this.ProcessNetworkByte(network);
            }
            (this.ownerDSP as ESP).SetProjectViewLEDs(InputMax, OutputMax);
        }

        /// <summary>
        /// Redline variant: the meter bytes are not read in one sequential pass but at fixed
        /// offsets per slot. inputPosition walks inputPinInfo, outputPosition starts at 40 in
        /// outputPinInfo for the DAC levels of the first four slots, and outputPositionDAC is the
        /// output-meter cursor, which reads from either array depending on the slot.
        /// </summary>
        public void ProcessRedlineMeterBundle(byte[] inputPinInfo, byte[] outputPinInfo)
        {
            int inputPosition = 0;
            int outputPosition = 40;
            int outputPositionDAC = 16;
            int InputMax = -80;//Look directly at the VU Meter ranges to find appropriate limits
            int OutputMax = -80;//Shouldn't go below -80
            float[] meterArray = new float[8];

            for (int card_index = 0; card_index < this.expansionCards.Length; card_index++)
            {
                // When an echo-cancellation block exists, the AEC slot is skipped entirely, so its
                // card neither reads bytes nor moves any cursor.
                if (card_index == ExpansionCardFactory.AECSlot && EchoCancellationBlock != null) continue;
                ExpansionCard card = this.expansionCards[card_index];

                if (card != null)
                {
                    // The cursors jump to fixed offsets at slots 4 and 5, but only when those
                    // slots hold a card. Slot 4 output meters start at 32, and slot 5 reads its
                    // inputs from 40 and its outputs from 0.
                    if (card_index == 4) outputPositionDAC = 32; //Set to slot4 DAC
                    if (card_index == 5)
                    {
                        inputPosition = 40; //Set to slot5 ADAT in
                        outputPositionDAC = 0; //reset out to start
                    }

                    // Variable Dante streams are read by each channel's pin index, added to a base
                    // offset, instead of in sequence. inputPosition and outputPositionDAC are not
                    // advanced, so a later card starts from the same base.
                    if (ExpansionCardFactory.Instance.IsVariableDante(card.card_type))
                    {
                        int numStreams = card.NumCardStreams(PortAlign.LEFT);
                        for (int streamIndex = 0; streamIndex < numStreams; streamIndex++)
                        {
                            CardStream stream = card.GetStream(PortAlign.LEFT, streamIndex);
                            CompositeAudioStream compStream = stream as CompositeAudioStream;
                            if (compStream != null)
                            {
                                IONode node = compStream.GetCompositeNode();
                                int numStreamChannels = stream.GetNumChannels();
                                float[] meterValues = new float[numStreamChannels * 2];
                                int startPort = node.PinIndex;
                                for (int channel = 0; channel < numStreamChannels; channel++)
                                {
                                    int port = compStream.GetPinIndex(channel);
                                    // For example, inputPosition 40 and a channel mapped to pin 3
                                    // read inputPinInfo[43].
                                    int convertedByte = Utility.ByteToInt(inputPinInfo[inputPosition + port]);
                                    meterValues[channel] = convertedByte;
                                    if (convertedByte > InputMax)
                                    {
                                        InputMax = convertedByte;
                                    }
                                }
                                stream.ProcessMeterBundle(meterValues);
                            }
                        }
                        numStreams = card.NumCardStreams(PortAlign.RIGHT);
                        for (int streamIndex = 0; streamIndex < numStreams; streamIndex++)
                        {
                            CardStream stream = card.GetStream(PortAlign.RIGHT, streamIndex);
                            CompositeAudioStream compStream = stream as CompositeAudioStream;
                            if (compStream != null)
                            {
                                IONode node = compStream.GetCompositeNode();
                                int numStreamChannels = stream.GetNumChannels();
                                float[] meterValues = new float[numStreamChannels];
                                int startPort = node.PinIndex;
                                for (int channel = 0; channel < numStreamChannels; channel++)
                                {
                                    int port = compStream.GetPinIndex(channel);
                                    // Right-side Dante levels come from outputPinInfo at the DAC
                                    // cursor plus the channel's pin index.
                                    int convertedByte = Utility.ByteToInt(outputPinInfo[outputPositionDAC + port]);
                                    if (convertedByte > OutputMax)
                                    {
                                        OutputMax = convertedByte;
                                    }
                                    meterValues[channel] = convertedByte;
                                }
                                stream.ProcessMeterBundle(meterValues);
                            }
                        }

                    }
                    else if (ExpansionCardFactory.Instance.IsVariableAmpLink(card.card_type, this.ownerDSP))
                    {
                        // Variable AmpLink cards meter only their right-side streams. They read
                        // from inputPinInfo at the DAC cursor plus each pin index, and count
                        // toward the output LED maximum.
                        int numStreams = card.NumCardStreams(PortAlign.RIGHT);
                        for (int streamIndex = 0; streamIndex < numStreams; streamIndex++)
                        {
                            CardStream stream = card.GetStream(PortAlign.RIGHT, streamIndex);
                            CompositeAudioStream compStream = stream as CompositeAudioStream;
                            if (compStream != null)
                            {
                                IONode node = compStream.GetCompositeNode();
                                int numStreamChannels = stream.GetNumChannels();
                                float[] meterValues = new float[numStreamChannels];
                                int startPort = node.PinIndex;
                                for (int channel = 0; channel < numStreamChannels; channel++)
                                {
                                    int port = compStream.GetPinIndex(channel);
                                    int convertedByte = Utility.ByteToInt(inputPinInfo[outputPositionDAC + port]);
                                    if (convertedByte > OutputMax)
                                    {
                                        OutputMax = convertedByte;
                                    }
                                    meterValues[channel] = convertedByte;
                                }
                                stream.ProcessMeterBundle(meterValues);
                            }
                        }
                    }
                    else
                    {
                        int numStreams = card.NumCardStreams(PortAlign.LEFT);
                        for (int streamIndex = 0; streamIndex < numStreams; streamIndex++)
                        {
                            
                            CardStream stream = card.GetStream(PortAlign.LEFT, streamIndex);
                            int numStreamChannels = stream.GetNumChannels();
                            for (int channel = 0; channel < numStreamChannels; channel++)
                            {
                                // Fixed-layout cards read input levels one after another from
                                // inputPosition.
                                int convertedByte = Utility.ByteToInt(inputPinInfo[inputPosition++]);
                                // Slots 0 to 3 also read a DAC level from outputPinInfo, starting
                                // at 40, into buffer entries channel+4. That DAC level, not the
                                // input byte, is what feeds the input LED maximum for these slots.
                                if (card_index < 4)//Check VOIP DAC
                                {
                                    int DACconvertedByte = Utility.ByteToInt(outputPinInfo[outputPosition++]);

                                    meterArray[channel + 4] = DACconvertedByte;
                                    if (DACconvertedByte > InputMax)
                                    {
                                        InputMax = DACconvertedByte;
                                    }
                                }
                                else
                                {
                                    if (convertedByte > InputMax)
                                    {
                                        InputMax = convertedByte;
                                    }
                                }
                                meterArray[channel] = convertedByte;
                            }
                            stream.ProcessMeterBundle(meterArray);
                        }
                        numStreams = card.NumCardStreams(PortAlign.RIGHT);
                        for (int streamIndex = 0; streamIndex < numStreams; streamIndex++)
                        {
                            CardStream stream = card.GetStream(PortAlign.RIGHT, streamIndex);
                            int numStreamChannels = stream.GetNumChannels();
                            for (int channel = 0; channel < numStreamChannels; channel++)
                            {
                                int convertedByte;
                                // Output meters for slots below 5 come from inputPinInfo, and
                                // those for slot 5 and above from outputPinInfo, in both cases at
                                // the advancing DAC cursor. For example, a 2-channel stream in
                                // slot 4 reads inputPinInfo[32] and [33].
                                if (card_index < 5)
                                {
                                    convertedByte = Utility.ByteToInt(inputPinInfo[outputPositionDAC++]);
                                }
                                else
                                {
                                    convertedByte = Utility.ByteToInt(outputPinInfo[outputPositionDAC++]);
                                }
                                if (convertedByte > OutputMax)
                                {
                                    OutputMax = convertedByte;
                                }
                                meterArray[channel] = convertedByte;
                            }
                            stream.ProcessMeterBundle(meterArray);
                        }
                    }
                }
            }
            //GPIO and network status
            byte GPIvalue = outputPinInfo[32];
            // The status bytes sit at fixed places in the output array: GPI at 32 (read just
            // above), GPO at 37 and network at 38. Only bank 0 of the GPIO is processed in this
            // layout.
            byte GPOvalue = outputPinInfo[37];
            byte network = outputPinInfo[38];
            this.ProcessGPIByte(GPIvalue, 0);
            this.ProcessGPOByte(GPOvalue, 0);
            this.ProcessNetworkByte(network);
            // The LEDs are updated only when the owner DSP really is an ESP; any other owner
            // leaves them alone.
            ESP esp = this.ownerDSP as ESP;
            if (esp != null)
            {
                esp.SetProjectViewLEDs(InputMax, OutputMax);
            }
        }
    }
}
