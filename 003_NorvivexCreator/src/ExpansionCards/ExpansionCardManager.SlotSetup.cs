/*
 * Manages the expansion cards held in one owner DSP's slot array: it positions them, rebuilds
 * their outline drawings, maps GPIO and serial nodes into per-slot arrays, answers per-slot type
 * queries, and creates or replaces the card in a slot. The slot array `expansionCards` and
 * `ownerDSP` are the state shared by every method here, and `gpis`, `gpos`, `serialIns` and
 * `serialOuts` are rebuilt from the owner's nodes. The layout passes end by calling
 * DoDesignViewInitializations, which removes the old channel outlines before asking each card for
 * new bounding boxes. SetExpansionCard disposes any existing card in the slot before it builds the
 * new one. It then builds the new card's left-side streams and ports, then its right-side ones,
 * with the SetXxxStreamInfo helpers creating the stream nodes, hidden channel nodes and owner
 * ports.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using Northwoods.Go;
using Serilog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Web;

namespace Norvivex.Creator.ExpansionCards
{
    public partial class ExpansionCardManager
    {
        /// <summary>
        /// Forwards the alignment request to every non-null card except those of type DSP9624,
        /// which every pass in this file leaves alone. Does nothing when the slot array is null or
        /// empty.
        /// </summary>
        public void AlignChannelNodesToMaster()
        {
            if (expansionCards == null) { return; }
            if (expansionCards.Length == 0) { return; }

            foreach (ExpansionCard card in expansionCards)
            {
                if ((card != null) && (card.card_type != NetworkNode.IOCardType.DSP9624))
                {
                    card.AlignChannelNodesToMaster();
                }
            }
        }

        /// <summary>
        /// Runs two passes over all slots, first placing cards on the left side and then on the
        /// right, with each slot index's offset coming from GetExpectedLocation. Returns true if
        /// any card's SetExpectedLocation reported a move; the deltaY it hands back is not used.
        /// Once the array is non-empty, outlines are rebuilt whether or not anything moved.
        /// </summary>
        public bool SetExpectedCardLocations()
        {
            bool cardsShifted = false;
            if (expansionCards == null) { return false; }
            if (expansionCards.Length == 0) { return false; }

            int xOffset;
            int yShift;
            int deltaY;

            PortAlign portAlign = PortAlign.LEFT;
            for (int i = 0; i < expansionCards.Length; i++)
            {
                GetExpectedLocation(i, portAlign, out xOffset, out yShift);
                if ((expansionCards[i] != null) && (expansionCards[i].card_type != NetworkNode.IOCardType.DSP9624)
                    && expansionCards[i].SetExpectedLocation(PortAlign.LEFT, xOffset, yShift, out deltaY))
                {
                    cardsShifted = true;
                }
            }

            portAlign = PortAlign.RIGHT;
            ExpansionCardFactory.Instance.GetBaseLocation(PortAlign.RIGHT, ownerDSP, out xOffset, out yShift);
            for (int i = 0; i < expansionCards.Length; i++)
            {
                GetExpectedLocation(i, portAlign, out xOffset, out yShift);
                if ((expansionCards[i] != null) && (expansionCards[i].card_type != NetworkNode.IOCardType.DSP9624)
                    && expansionCards[i].SetExpectedLocation(PortAlign.RIGHT, xOffset, yShift, out deltaY))
                {
                    cardsShifted = true;
                }
            }

            DoDesignViewInitializations();
            return cardsShifted;
        }

        /// <summary>
        /// Same two-pass placement as SetExpectedCardLocations, except that on Redline or Inferno
        /// owners any card whose type is in VariableAnalogChannels is skipped on both sides and
        /// keeps its current position.
        /// </summary>
        public bool SetExpectedExpansionCardLocations()
        {
            bool cardsShifted = false;
            if (expansionCards == null) { return false; }
            if (expansionCards.Length == 0) { return false; }
            // True only when the owner is neither Redline nor Inferno. For example, on a Redline
            // owner a card whose type is listed in VariableAnalogChannels gives false here and
            // true from Contains, so that card is skipped.
            bool usingIPVariableAnalogCard = (!ownerDSP.IsRedline()) && !(ownerDSP.IsInferno());

            int xOffset;
            int yShift;
            PortAlign portAlign = PortAlign.LEFT;
            int deltaY;
            for (int i = 0; i < expansionCards.Length; i++)
            {
                if (expansionCards[i] != null)
                {
                    if (usingIPVariableAnalogCard || !VariableAnalogChannels.Contains(expansionCards[i].card_type))
                    {
                        GetExpectedLocation(i, portAlign, out xOffset, out yShift);
                        if ((expansionCards[i] != null) && (expansionCards[i].card_type != NetworkNode.IOCardType.DSP9624)
                            && expansionCards[i].SetExpectedLocation(PortAlign.LEFT, xOffset, yShift, out deltaY))
                        {
                            cardsShifted = true;
                        }
                    }
                }
            }

            portAlign = PortAlign.RIGHT;
            ExpansionCardFactory.Instance.GetBaseLocation(PortAlign.RIGHT, ownerDSP, out xOffset, out yShift);
            for (int i = 0; i < expansionCards.Length; i++)
            {
                if (expansionCards[i] != null)
                {
                    if (usingIPVariableAnalogCard || !VariableAnalogChannels.Contains(expansionCards[i].card_type))
                    {
                        GetExpectedLocation(i, portAlign, out xOffset, out yShift);
                        if ((expansionCards[i] != null) && (expansionCards[i].card_type != NetworkNode.IOCardType.DSP9624)
                            && expansionCards[i].SetExpectedLocation(PortAlign.RIGHT, xOffset, yShift, out deltaY))
                        {
                            cardsShifted = true;
                        }
                    }
                }
            }

            DoDesignViewInitializations();
            return cardsShifted;
        }


        /// <summary>
        /// Expects a non-null slot array; both layout methods only reach this call after checking
        /// it. Channel outlines are removed from the graph document first, so repeated layout calls
        /// do not leave the earlier outline drawings behind. Each card then appends its bounding
        /// boxes to the left and right lists.
        /// </summary>
        public void DoDesignViewInitializations()
        {
            List<GoDrawing> lefts = new List<GoDrawing>();
            List<GoDrawing> rights = new List<GoDrawing>();

            if (ownerDSP.CompositeView != null)
            {
                List<GoDrawing> channelOutlines = new List<GoDrawing>();
                foreach (ExpansionCard card in expansionCards)
                {
                    if ((card != null) && (card.card_type != NetworkNode.IOCardType.DSP9624))
                    {
                        ChannelAudioCard channelCard = card as ChannelAudioCard;
                        if (channelCard != null)
                        {
                            channelCard.GetOutlines(channelOutlines);
                            // The shared list is cleared after each card, so each card removes
                            // only the outlines it just reported.
                            foreach (GoDrawing boundingBox in channelOutlines)
                            {
                                ownerDSP.CompositeView.GraphDoc.Remove(boundingBox);
                            }
                            channelOutlines.Clear();
                        }
                    }
                }
            }

            foreach (ExpansionCard card in expansionCards)
            {
                if ((card != null) && (card.card_type != NetworkNode.IOCardType.DSP9624))
                {
                    card.SetBoundingBox(lefts, rights);
                }
            }

            // Only an ESP owner turns the collected boxes into fill outlines; for any other owner
            // the lists are built and then dropped.
            if (ownerDSP is ESP)
            {
                ((ESP)ownerDSP).FillOutlines(lefts, rights);
            }
        }

        /// <summary>
        /// Rebuilds the GPIO arrays first and then the serial arrays, both from the owner's current
        /// nodes.
        /// </summary>
        public void SetGPSerialKernel()
        {
            SetGPKernel();
            SetSerialKernel();
        }

        /// <summary>
        /// Allocates both arrays at the owner's GPIO_SLOT_COUNT and stores each node at its own
        /// SlotIndex. Slots with no node stay null, and if two nodes share a SlotIndex the later
        /// one wins. Every SlotIndex must lie within 0 to GPIO_SLOT_COUNT - 1 or the store throws.
        /// </summary>
        public void SetGPKernel()
        {
            gpioSlotCount = ownerDSP.GPIO_SLOT_COUNT;
            gpis = new GPI[gpioSlotCount];
            gpos = new GPO[gpioSlotCount];

            foreach (GPI gpi in ownerDSP.GetGPINodes())
            {
                if (gpi != null)
                {
                    int slot = gpi.SlotIndex;
                    gpis[slot] = gpi;
                }
            }
            foreach (GPO gpo in ownerDSP.GetGPONodes())
            {
                if (gpo != null)
                {
                    int slot = gpo.SlotIndex;
                    gpos[slot] = gpo;
                }
            }
        }

        /// <summary>
        /// Unlike the GPIO arrays, serial nodes are placed in enumeration order and nulls are
        /// skipped, so the arrays are packed. For example, nodes A, null, B give serialIns[0] = A
        /// and serialIns[1] = B. More non-null nodes than SERIAL_PORT_COUNT would run past the
        /// array end.
        /// </summary>
        public void SetSerialKernel()
        {
            serialPortCount = ownerDSP.SERIAL_PORT_COUNT;
            serialIns = new Serialin[serialPortCount];
            serialOuts = new Serialout[serialPortCount];

            int slot = 0;
            foreach (Serialin node in ownerDSP.GetSerialinNodes())
            {
                if (node != null)
                {
                    serialIns[slot++] = node;
                }
            }
            slot = 0;
            foreach( Serialout node in ownerDSP.GetSerialoutNodes())
            {
                if(node != null)
                {
                    serialOuts[slot++] = node;
                }
            }
        }

        /// <summary>
        /// Builds the GPIO and serial arrays on first use, then numbers each present node from 1 by
        /// its array position, so gpis[0] gets 1 and gpis[3] gets 4. Empty positions are skipped,
        /// but they still use up their number.
        /// </summary>
        public void SetGPAttributes()
        {
            if (gpis == null)
            {
                SetGPSerialKernel();
            }
            if (gpis != null)
            {
                for (int i = 0; i < gpis.Length; i++)
                {
                    if (gpis[i] != null)
                    {
                        ExpansionCardFactory.Instance.SetNodeAttributes(gpis[i], i + 1);
                    }
                }
            }

            if (gpos != null)
            {
                for (int i = 0; i < gpos.Length; i++)
                {
                    if (gpos[i] != null)
                    {

                        ExpansionCardFactory.Instance.SetNodeAttributes(gpos[i], (i + 1));
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when there is no array, when the index is at or past the end, or when the
        /// slot is empty.
        /// </summary>
        public ExpansionCard GetExpansionCard(int slotIndex)
        {
            if (expansionCards == null) { return null; }
            if (slotIndex >= expansionCards.Length) { return null; }
            return expansionCards[slotIndex];
        }

        /// <summary>
        /// The target card comes from the factory's master-card lookup for the slot, not from
        /// expansionCards directly. When there is no master card, the channel is dropped without
        /// any error.
        /// </summary>
        public void AddChannelToStream(IONode channel, int slotIndex, int pinIndex)
        {
            ExpansionCard targetCard = ExpansionCardFactory.Instance.GetMasterCard(slotIndex, ownerDSP);
            if (targetCard == null) { return; }
            targetCard.AddChannelToStream(channel, pinIndex);
        }

        /// <summary>
        /// Collects the channels of the card stream that wraps the given node. Returns null instead
        /// of an empty array when the slot's master card is not a CompositeAudioCard, when no
        /// stream wraps the node, or when the stream reports zero or fewer channels.
        /// </summary>
        public IONode[] GetHiddenChannels(IONode analogStream)
        {
            CompositeAudioCard targetCard = ExpansionCardFactory.Instance.GetMasterCard(analogStream.SlotIndex, ownerDSP) as CompositeAudioCard;
            if (targetCard == null) { return null; }

            CardStream cardStream = targetCard.GetStreamThatWrapsNode(analogStream);
            if (cardStream == null) { return null; }

            int nChannels = cardStream.GetNumChannels();
            if (nChannels <= 0) { return null; }

            IONode[] channels = new IONode[nChannels];
            for (int i = 0; i < nChannels; i++)
            {
                channels[i] = cardStream.GetChannel(i);
            }
            return channels;
        }

        public bool GetSlotOccupied(int slotIndex)
        {
            if (expansionCards == null) { return false; }
            if (slotIndex >= expansionCards.Length) { return false; }
            if (expansionCards[slotIndex] == null) { return false; }
            // A DSP9624 card is reported as an unoccupied slot, matching the way the layout passes
            // skip it.
            return (expansionCards[slotIndex].card_type != NetworkNode.IOCardType.DSP9624) ? true : false;
        }

        // takes into consideration double-size cards
        private int GetNumSlotsOccupied(int slotIndex)
        {
            // Any slot that cannot be looked up counts as one slot wide. Because the result is
            // always at least one in these cases, the slot-walking loop in SetExpansionCard always
            // advances.
            if (expansionCards == null) { return 1; }
            if (slotIndex < 0 || slotIndex >= expansionCards.Length) { return 1; }
            if (expansionCards[slotIndex] == null) { return 1; }
            return ExpansionCardFactory.Instance.GetNumSlotsOccupied(expansionCards[slotIndex].card_type);
        }

        /// <summary>
        /// For an Output node, an empty slot counts as a channel card when the slot just before it
        /// holds an IN4OUT4 or IN4OUT4_NEW card. In that case the empty slot is treated as
        /// belonging to that card.
        /// </summary>
        public bool IsChannelCard(int slotIndex, IONode node)
        {
            if (expansionCards == null) { return false; }
            if (slotIndex < 0 || slotIndex >= expansionCards.Length) { return false; }
            if (expansionCards[slotIndex] == null)
            {
                if( ((node as Output) != null && slotIndex > 0) && expansionCards[slotIndex-1] != null &&
                    (expansionCards[slotIndex-1].card_type == NetworkNode.IOCardType.IN4OUT4 ||
                    expansionCards[slotIndex-1].card_type == NetworkNode.IOCardType.IN4OUT4_NEW))
                {
                    return true;
                }
            }
            // Otherwise a slot is a channel card only if its card is a ChannelAudioCard.
            return ((expansionCards[slotIndex] != null) && (expansionCards[slotIndex] as ChannelAudioCard) != null) ? true : false;
        }

        /// <summary>
        /// Same test without the neighbouring-slot rule for outputs.
        /// </summary>
        public bool IsChannelCard(int slotIndex)
        {
            if (expansionCards == null) { return false; }
            if (slotIndex < 0 || slotIndex >= expansionCards.Length) { return false; }
            return ((expansionCards[slotIndex] != null) && (expansionCards[slotIndex] as ChannelAudioCard) != null) ? true : false;
        }

        /// <summary>
        /// Either of the IN8 or OUT8 types counts as an AES card, checked through CardTypeMatches.
        /// </summary>
        public bool IsAESCard(int slotIndex)
        {
            if (expansionCards == null) { return false; }
            if (slotIndex < 0 || slotIndex >= expansionCards.Length) { return false; }
            if (expansionCards[slotIndex] == null) { return false; }
            if(expansionCards[slotIndex].CardTypeMatches(NetworkNode.IOCardType.OUT8)) { return true; }
            if(expansionCards[slotIndex].CardTypeMatches(NetworkNode.IOCardType.IN8)) { return true; }
            return false;
        }

        /// <summary>
        /// Like the other slot queries, this returns false for a missing array, an out-of-range
        /// index or an empty slot before it tests the type.
        /// </summary>
        public bool IsPstnCard(int slotIndex)
        {
            if (expansionCards == null) { return false; }
            if (slotIndex < 0 || slotIndex >= expansionCards.Length) { return false; }
            if (expansionCards[slotIndex] == null) { return false; }
            return expansionCards[slotIndex].CardTypeMatches(NetworkNode.IOCardType.PSTN);
        }

        public bool IsUsbCard(int slotIndex)
        {
            if (expansionCards == null) { return false; }
            if (slotIndex < 0 || slotIndex >= expansionCards.Length) { return false; }
            if (expansionCards[slotIndex] == null) { return false; }
            return expansionCards[slotIndex].CardTypeMatches(NetworkNode.IOCardType.USB);
        }

        /// <summary>
        /// Both the multi-channel and the single-channel VoIP types count.
        /// </summary>
        public bool IsVoIPCard(int slotIndex)
        {
            if (expansionCards == null) { return false; }
            if (slotIndex < 0 || slotIndex >= expansionCards.Length) { return false; }
            if (expansionCards[slotIndex] == null) { return false; }
            return (expansionCards[slotIndex].CardTypeMatches(NetworkNode.IOCardType.VOIP)
                || expansionCards[slotIndex].CardTypeMatches(NetworkNode.IOCardType.VOIP1Channel));
        }

        /// <summary>
        /// The factory decides from both the card type and the owner DSP, so the same card type can
        /// answer differently on different owners.
        /// </summary>
        public bool IsVariableCard(int slotIndex)
        {
            if (expansionCards == null) { return false; }
            if (slotIndex < 0 || slotIndex >= expansionCards.Length) { return false; }
            if (expansionCards[slotIndex] == null) { return false; }
            return ExpansionCardFactory.Instance.UsesVariableStreams(expansionCards[slotIndex].card_type, ownerDSP);
        }

        public bool IsNodeHiding(int slotIndex)
        {
            if (expansionCards == null) { return false; }
            if (slotIndex < 0 || slotIndex >= expansionCards.Length) { return false; }
            if (expansionCards[slotIndex] == null) { return false; }
            return expansionCards[slotIndex].IsNodeHiding();
        }

        /// <summary>
        /// Also decided by the factory per card type and owner, not stored on the card.
        /// </summary>
        public bool UsesSinglePortPerStream(int slotIndex)
        {
            if (expansionCards == null) { return false; }
            if (slotIndex < 0 || slotIndex >= expansionCards.Length) { return false; }
            if (expansionCards[slotIndex] == null) { return false; }
            return ExpansionCardFactory.Instance.UsesSinglePortPerStream(expansionCards[slotIndex].card_type, ownerDSP);
        }

        /// <summary>
        /// Inputs are numbered from the left-side base of their own slot. Outputs are numbered from
        /// the right-side base of their master card's slot. For example, with channel cards in
        /// slots 0 and 1 having 4 left ports each, an input at slot 2 with pin 0 gets 1 + 4 + 4 + 0
        /// = 9.
        /// </summary>
        public int GetDisplayIndex(IONode node)
        {
            if((node as Input) != null)
            {
                return node.PinIndex + GetBaseIndex(node.SlotIndex, PortAlign.LEFT);
            }

            int masterCardSlot = ExpansionCardFactory.Instance.GetMasterSlotIndex(node.SlotIndex, node.OwnerDSP);
            return node.PinIndex + GetBaseIndex(masterCardSlot, PortAlign.RIGHT);
        }

        /// <summary>
        /// The numbering starts at 1 and adds the port count on the given side for each channel
        /// card before slotIndex. Empty slots and non-channel cards add nothing, so slot 0 always
        /// gives 1. Indexes past the array end are ignored because IsChannelCard returns false for
        /// them.
        /// </summary>
        public int GetBaseIndex(int slotIndex, PortAlign portAlign)
        {
            int index = 1;
            for(int i = 0; i < slotIndex; i++)
            {
                if (IsChannelCard(i))
                {
                    index += expansionCards[i].GetNumPorts(portAlign);
                }
            }
            return index;
        }

        /// <summary>
        /// Returns null without changing anything in these cases: on an empty slot when called with
        /// the enum's default type, when the slot already holds the target type, or when a
        /// multi-slot type would start inside an earlier multi-slot card. In all other cases it
        /// disposes the old card and creates the new one. It then builds the left and right streams
        /// and ports, and returns the new card or null if the factory failed.
        /// </summary>
        public ExpansionCard SetExpansionCard(int slotIndex, NetworkNode.IOCardType targetType)
        {
            // The slot array is created lazily on the first assignment.
            if (expansionCards == null)
            {
                InitExpansionCardArray();
            }

            if ((expansionCards != null) && (expansionCards[slotIndex] == null))
            {
                if (targetType == default(NetworkNode.IOCardType))
                {
                    // initialization scenario
                    return null;
                }
            }
            else if ((expansionCards != null) && expansionCards[slotIndex].CardTypeMatches(targetType))
            {
                // expansion card type doesn't change - return null so we don't disturb
                // the wire connections at the slot's node port/card boundary
                return null;
            }

            // The owner's position is saved here and written back just before returning, so the
            // owner ends where it started after ports are added.
            float ownerDSPLeft = ownerDSP.Left;
            float ownerDSPTop = ownerDSP.Top;

            // Despite its name, this holds the number of slots the target type occupies, not a
            // port count.
            int portsNeeded = ExpansionCardFactory.Instance.GetNumSlotsOccupied(targetType);
            if (portsNeeded > 1)
            {
                // make sure legacy double-wide slots are not overlapped
                int slotPointer = 0;
                // Walks from slot 0, jumping by each card's width, to see whether slotIndex is the
                // start of a card. For example, with a two-slot card at slot 0, a request for slot
                // 1 jumps from 0 to 2, which is past 1, and is refused. A request for slot 2 lands
                // exactly on 2 and goes ahead.
                while (slotPointer < slotIndex)
                {
                    slotPointer += GetNumSlotsOccupied(slotPointer);
                }
                if (slotPointer > slotIndex)
                {
                    return null;
                }
            }

            if ((expansionCards != null) && (expansionCards[slotIndex] != null))
            {
                // When the old card spans more than one slot, the following slot's entry is
                // disposed and cleared too, so that the next slot must exist in the array.
                if ((ExpansionCardFactory.Instance.GetNumSlotsOccupied(expansionCards[slotIndex].card_type) > 1)
                    && (expansionCards[slotIndex + 1] != null))
                {
                    expansionCards[slotIndex + 1].Dispose();
                    expansionCards[slotIndex + 1] = null;
                }
                // always delete existing expansion card when we're changing type
                expansionCards[slotIndex].Dispose();
                expansionCards[slotIndex] = null;
                // continue setting new expansion card type and instance in expCard, below
            }

            // These factory flags depend only on the target type and the owner, and they choose
            // the creation path and the stream kinds built below.
            var useCompositeStream = ExpansionCardFactory.Instance.UsesCompositeStreams(targetType, ownerDSP);
            var useAnalogu = ExpansionCardFactory.Instance.UsesAnalogStreams(targetType, ownerDSP);
            var usesSinglePortPerStream = ExpansionCardFactory.Instance.UsesSinglePortPerStream(targetType, ownerDSP);
            bool usesPreGainLed = ExpansionCardFactory.Instance.UsesPreGainLED(targetType, ownerDSP);

            ExpansionCard expCard;
            // Types with unpopulated streams get a bare card whose arrays and properties are set
            // by SetCardWithVariableStreams. Every other type is created with the stream flags,
            // and group move is enabled only for a ChannelAudioCard on an owner that supports it.
            if (ExpansionCardFactory.Instance.UsesUnpopulatedStreams(targetType, ownerDSP))
            {
                expCard = ExpansionCardFactory.Instance.CreateExpansionCard(targetType);
                if( expCard == null) return expCard;
                SetCardWithVariableStreams(targetType, expCard);
            }
            else
            {
                expCard = ExpansionCardFactory.Instance.CreateExpansionCard(targetType, useCompositeStream, usesPreGainLed, usesSinglePortPerStream);
                if(expCard != null)
                {
                    var channelGroupMoveOk = (expCard is ChannelAudioCard) && ExpansionCardFactory.Instance.SupportsChannelGroupMove( ownerDSP );
                    expCard.SetSupportsGroupMove(channelGroupMoveOk);
                }
            }

            if (ExpansionCardFactory.Instance.UsesNodeHiding(targetType, ownerDSP))
            {
                expCard.isNodeHidingCard = true;
            }

            SetExpansionCard(slotIndex, expCard);
            if (expCard == null) return expCard;

            // The slot count and owner must be set before the streams below are built, because the
            // stream helpers use the card and the owner.
            expCard.SetNumSlotsOccupied(portsNeeded);
            expCard.OwnerDsp = ownerDSP;

            // left side ports
            var numLeftCardStreams = expCard.ExpectedNumCardStreams(PortAlign.LEFT);
            // Carries the most recent port across the left and right loops and into the helper
            // calls, which replace it by ref.
            NodePort port = null;
            // When the card has no stream at index j, the inner loop creates streams for every
            // index k, not only for j. The analog or digital helpers are chosen by the factory's
            // analog flag.
            for (var j = 0; j < numLeftCardStreams; j++)
            {
                var portInfo = ownerDSP.NodeInfo.LeftPortInfo;
                var inStream = expCard.GetStream(PortAlign.LEFT, j);
                if (inStream == null)
                {
                    if (useAnalogu)
                    {
                        for (var k = 0; k < numLeftCardStreams; k++)
                        {
                            CardStream cardStream;
                            IONode node;
                            SetAnalogStreamInInfo(slotIndex, targetType, expCard, ref port, portInfo, ref inStream, k,
                                out cardStream, out node);
                            // Each analog input stream reduces the card's input capacity by its
                            // StreamCount; for example, a count of 8 lowers it by 8. It is also
                            // marked variable when it has that property.
                            if (node is InputStream inputStream)
                            {
                                SetAnalogInputStreamInfo(slotIndex, targetType, inStream, k, cardStream, node, inputStream);
                                expCard.ModifyInputCapacity(-inputStream.StreamCount);
                                var CreatorProperty = inputStream.GetProperty(DigitalStream.PROP_IS_VARIABLE);
                                CreatorProperty?.SetValue(true);
                            }

                            if (turnOnDebugging)
                            {
                                Console.WriteLine(cardStream.dump());
                            }

                            ((CompositeAudioStream)inStream)?.PopulatePinIndices();
                        }
                    } // useAnalogu
                    else
                    {
                        for (var k = 0; k < numLeftCardStreams; k++)
                        {
                            CardStream cardStream;
                            IONode node;
                            SetDigitalStreamInInfo(slotIndex, targetType, expCard, ref port, portInfo, ref inStream, k,
                                out cardStream, out node);
                            // Listener streams also get their hidden per-channel nodes created and
                            // labelled.
                            if (node is ListenerStream rxStream)
                            {
                                SetListenerStreamInfo(slotIndex, targetType, inStream, k, cardStream, node, rxStream);
                            }
                        }
                    }
                }
                else if (inStream is ChannelAudioStream) // input - plugin channels present
                {
                    // A prebuilt ChannelAudioStream gets one node and port per channel. The last
                    // port created is returned and kept in `port`.
                    port = SetInputStreamInfo(slotIndex, targetType, usesSinglePortPerStream, expCard, port, portInfo, inStream);
                }
            }

            // right side ports
            var numRightCardStreams = expCard.ExpectedNumCardStreams(PortAlign.RIGHT);
            // Is 1 for a multi-slot card and 0 otherwise, and it is passed to the output port
            // helper.
            var numSlotsOccupied = 0;
            if (portsNeeded > 1)
            {
                numSlotsOccupied++;
            }
            // Filled by ref from the output helpers. It is checked after both loops to apply a
            // default bundle.
            TalkerStream outStream = null;
            for (var j = 0; j < numRightCardStreams; j++)
            {
                var portInfo = ownerDSP.NodeInfo.RightPortInfo;
                var outStreamRight = expCard.GetStream(PortAlign.RIGHT, j);
                if (outStreamRight == null)
                {
                    if (useAnalogu)
                    {
                        for (var k = 0; k < numRightCardStreams; k++)
                        {
                            CardStream cardStream;
                            IONode node;
                            SetAnalogStreamOutInfo(slotIndex, targetType, expCard, ref port, ref outStream, portInfo,
                                ref outStreamRight, k, out cardStream, out node);
                            if (node is OutputStream outputStream)
                            {
                                SetAnalogOutputStreamInfo(slotIndex, targetType, outStreamRight, k, cardStream, node,
                                    outputStream);
                                expCard.ModifyOutputCapacity(-outputStream.StreamCount);
                                var CreatorProperty = outputStream.GetProperty(DigitalStream.PROP_IS_VARIABLE);
                                CreatorProperty?.SetValue(true);
                            }

                            ((CompositeAudioStream)outStreamRight)?.PopulatePinIndices();
                            if (turnOnDebugging)
                            {
                                Console.WriteLine(cardStream.dump());
                            }
                        }
                    }
                    else
                    {
                        for (var k = 0; k < numRightCardStreams; k++)
                        {
                            CardStream cardStream;
                            IONode node;
                            SetDigitalStreamOutInfo(slotIndex, targetType, expCard, ref port, ref outStream, portInfo,
                                ref outStreamRight, k, out cardStream, out node);
                            // When the factory reports true for this card and owner, the talker
                            // stream's StreamCount is taken off the output capacity, the stream is
                            // marked variable, and the pin indices of the stream are filled in
                            // with the true option.
                            var noVariableAmps = ExpansionCardFactory.Instance.IsVariableAmpLink(targetType, ownerDSP);
                            if (node is TalkerStream)
                            {
                                var txStream = (TalkerStream)node;
                                SetTalkerStreamInfo(slotIndex, targetType, outStreamRight, k, cardStream, port, txStream);
                                if (noVariableAmps)
                                {
                                    expCard.ModifyOutputCapacity(-txStream.StreamCount);
                                    var CreatorProperty = txStream.GetProperty(DigitalStream.PROP_IS_VARIABLE);
                                    CreatorProperty?.SetValue(true);
                                }
                            }

                            if (noVariableAmps)
                            {
                                ((CompositeAudioStream)cardStream)?.PopulatePinIndices(true);
                            }
                        }
                    }
                }
                else if (outStreamRight is ChannelAudioStream) // channel card
                {
                    // Channel cards get one output node and port per channel. The slot count is
                    // passed along so the helper can take multi-slot cards into account.
                    port = SetOutputStreamInfo(slotIndex, targetType, usesSinglePortPerStream, expCard, port,
                        numSlotsOccupied, portInfo, outStreamRight);
                }
            }

            // The default bundle comes from the main form for this talker stream. A result of zero
            // leaves the stream's bundle property unchanged.
            if (null != outStream)
            {
                int defaultConnBundle = IDEForm.Instance.GetCobraNetTxDefaultBundle(outStream);
                if (defaultConnBundle != 0)
                {
                    outStream[DigitalStream.PROP_BUNDLE] = defaultConnBundle;
                }
            }

            // Restores the position saved before any ports were created.
            ownerDSP.Left = ownerDSPLeft;
            ownerDSP.Top = ownerDSPTop;
            return expCard;
        }

        /// <summary>
        /// Sizes the card's arrays from the factory's left and right pin counts. For types with
        /// card properties, it builds a temporary CobranetRx node for type names starting with
        /// COBRANET, or a DanteRx node for those starting with DANTE. It copies each listed
        /// property that exists on that node into a new collection. Other type names, or a node
        /// that cannot be created, leave the card without properties.
        /// </summary>
        void SetCardWithVariableStreams(NetworkNode.IOCardType targetType, ExpansionCard card)
        {
            var portsNeeded = ExpansionCardFactory.Instance.GetPinCount(PortAlign.LEFT, targetType);
            var numPorts = ExpansionCardFactory.Instance.GetPinCount(PortAlign.RIGHT, targetType);
            card.OwnerDsp = ownerDSP;
            card.InitializeCardArrays(portsNeeded, numPorts);
            if (ExpansionCardFactory.Instance.HasCardProperties(targetType))
            {
                var cardProps = new CreatorPropertyCollection();
                NodeInfo nodeInfo = null;
                var cardTypeName = targetType.ToString();
                if (cardTypeName.StartsWith("COBRANET"))
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(CobranetRx).ToString(), 0);
                }
                else if (cardTypeName.StartsWith("DANTE"))
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(DanteRx).ToString(), 0);
                }

                IONode node = null;
                if (nodeInfo != null)
                {
                    node = AbstractNode.CreateInstance(nodeInfo, ownerDSP) as IONode;
                }

                if (node != null)
                {
                    // The same property names are tried for both node kinds. Any name the node
                    // lacks is skipped, and the collection is attached only if at least one
                    // property was copied.
                    foreach (var propName in new String[] { "cobraNetName", "cobraNetIpAddress", "cobraNetMacAddress", "cobraNetSysDescription", "cobraNetLatency", "cobraNetMasterSwitch" })
                    {
                        var prop = node.GetProperty(propName);
                        if (prop != null)
                        {
                            var creatorProp = NodeProperty.CreateInstance(node, prop.Info);
                            if (creatorProp != null)
                            {
                                cardProps.Add(creatorProp);
                            }
                        }
                    }
                    if (cardProps.Count > 0)
                    {
                        card.CardProperties = cardProps;
                    }
                }
            }
        }

        // returns the input stream created - left portion of the expansion card
        public void SetDigitalStreamInInfo(
            int slotIndex,
            NetworkNode.IOCardType targetType,
            ExpansionCard card, ref NodePort port, PortInfo portInfo, ref CardStream inStream, int j, out CardStream containerStream, out IONode dStream)
        {
            // The results come back through the ref and out parameters. inStream and
            // containerStream both point to a new CompositeAudioStream of capacity 1, added to the
            // card's left side at index j. dStream is the factory node that stream wraps, and port
            // is a new owner port bound to dStream.
            containerStream = new CompositeAudioStream(1);
            card.AddStream(PortAlign.LEFT, containerStream, j);
            inStream = containerStream;

            dStream = ExpansionCardFactory.Instance.CreateNode(PortAlign.LEFT, targetType, ownerDSP);
            // On a legacy ESP the title gets the slot number counted from 1; for example,
            // slotIndex 2 appends "  [S3]".
            if (Utils.IsLegacyEsp(ownerDSP as ESP))
            {
                string str = "  [S" + (slotIndex + 1) + "]";
                dStream.TitleString = dStream.TitleString + str;
            }

            // Labels are chosen by the type name, tested in this order. Dante starts at j*8 and
            // its upper bound comes from ReindexCardPins; for example, j = 1 gives "Dante In 9 - "
            // followed by that bound. CobraNet with j = 1 gives "CNet In 9 - 16". Surround counts
            // other slots holding the same type, so one other gives "Surround 2". AEC uses j as it
            // is, so j = 0 gives "AEC In 0".
            if (targetType.ToString().Contains("DANTE"))
            {
                int startChIx = j * 8;
                int endChEx = ReindexCardPins(dStream, startChIx);
                dStream.LabelString = "Dante In " + (startChIx + 1) + " - " + endChEx;
            }
            else if (targetType.ToString().Contains("COBRANET"))
            {
                dStream.LabelString = "CNet In " + ((j * 8) + 1) + " - " + ((j + 1) * 8);
            }
            else if (targetType.ToString().Contains("SURROUND"))
            {
                // Find out how many Surround cards are already placed
                int surrCnt = 0;
                for (int ix = 0; ix < expansionCards.Length; ++ix)
                {
                    if (ix != slotIndex && expansionCards[ix] != null && expansionCards[ix].CardTypeMatches(targetType))
                    {
                        ++surrCnt;
                    }
                }
                dStream.LabelString = "Surround " + (surrCnt + 1);
            }
            else if (targetType.ToString().Contains("AEC"))
            {
                dStream.LabelString = "AEC In "  + j;
            }

            containerStream.WrapStream(dStream);
            containerStream.SetOwnerCard(card);
            dStream.AudioStream = containerStream;
            dStream.SlotIndex = slotIndex;
            // Surround is tested first, so it takes j even if it is also a DigitalStream. A
            // DigitalStream's pin index skips over the channels of the streams before it; for
            // example, j = 2 with StreamCount 8 gives 16.
            if (dStream is Surround)
            {
                dStream.PinIndex = j;
            }
            else if (dStream is DigitalStream)
            {
                dStream.PinIndex = j * (dStream as DigitalStream).StreamCount;
            }
            else
            {
                dStream.PinIndex = j;
            }
            dStream.IoCardType = targetType;

            // The new owner port is bound to the node and attached at position 0 of the container.
            port = ownerDSP.CreatePort(portInfo);
            port.IONode = dStream;
            containerStream.SetPort(port, 0);

            // make Surround input nodes on pages > 0 non-visible in the project view
            if (port.IONode is Surround && j > 0)
            {
                port.IONode.Visible = false;
            }
        }

        /// <summary>
        /// Creates one hidden IN8 channel node for each of the listener's StreamCount inner
        /// channels. Each node is added to the container stream at its index and to the owner DSP.
        /// Its label is "Ch n" with n = i + 1 + 8*j, so j = 1 and i = 0 gives "Ch 9". The label is
        /// stored in the listener's numbered channel-label property and shown on the node's
        /// matching right port.
        /// </summary>
        public void SetListenerStreamInfo(
            int slotIndex,
            NetworkNode.IOCardType targetType,
            CardStream inStream, int j, CardStream containerStream, IONode dStream, ListenerStream rxStream)
        {
            var rightPorts = dStream.GetRightPorts();

            // inner streamCount must be determined statically because there
            // are no binary RX messages sent automatically on device attach
            for (var i = 0; i < rxStream.StreamCount; i++)
            {
                // channel
                IONode channel = ExpansionCardFactory.Instance.CreateNode(
                    PortAlign.LEFT,
                    NetworkNode.IOCardType.IN8,
                    ownerDSP);

                // cobranetRx nodes have "nodeID1" ... "node*"
                var nodeIdPropKey = "nodeID" + (i + 1);
                // If the listener's numbered nodeID property holds anything other than "000000",
                // the channel takes that id. Otherwise the channel's own id is written back into
                // the property.
                var nodeIdProp = rxStream.GetProperty(nodeIdPropKey);
                if (nodeIdProp != null)
                {
                    var nodeId = nodeIdProp.GetValueString();
                    if (!nodeId.Equals("000000"))
                    {
                        channel.NodeID = nodeId;
                    }
                    else
                    {
                        nodeIdProp.SetValue(channel.NodeID);
                    }
                }

                channel.PinIndex = i;
                channel.SlotIndex = slotIndex;
                channel.IoCardType = targetType;
                // A port index of -1, together with Visible and Printable set to false, keeps the
                // channel out of the view and printouts. It is placed at the owner's location.
                channel.PortIndex = -1; // not visible
                var channelLabel = "Ch " + ((i + 1) + (8 * j));
                rxStream.GetProperty(DigitalStream.PROP_CHANNEL_LABEL + (i + 1)).SetValue(channelLabel);
                channel.TitleString = rxStream.LabelString + " Input" + (i + 1);
                channel.LabelString = channelLabel;
                containerStream.AddChannel(channel, i);
                channel.Visible = false;
                channel.Printable = false;
                channel.Location = new System.Drawing.PointF(ownerDSP.Location.X, ownerDSP.Location.Y);
                ownerDSP.Add(channel);

                if (rightPorts != null && rightPorts[i] != null)
                {
                    // A port with no Label object is only logged at debug level, and the loop goes
                    // on.
                    if (rightPorts[i].Label == null)
                    {
                        ApplicationLog.Debug("WARNING::: In SetExpansionCard - ListenerStream port [" + (i + 1) + "] has no Label object");
                    }
                    else
                    {
                        rightPorts[i].Label.Text = channelLabel + " ";
                    }
                }
            }
            // Registration happens after all channels have been added to the stream.
            inStream.RegisterForMetaChanges();
        }

        /// <summary>
        /// Adds a node and an owner port for each channel of an existing stream. The node is placed
        /// through AddChannelToStream, so it goes to the slot's master card. A channel the factory
        /// cannot create is logged and skipped. Returns the last port created, or the port passed
        /// in if none was made.
        /// </summary>
        public NodePort SetInputStreamInfo(
            int slotIndex,
            NetworkNode.IOCardType targetType,
            bool usesSingleProjectViewPort,
            ExpansionCard card, NodePort port, PortInfo portInfo, CardStream inStream)
        {
            var containerStream = inStream;
            var streamSize = containerStream.GetNumChannels();
            for (var channelIndex = 0; channelIndex < streamSize; channelIndex++)
            {
                var channel = ExpansionCardFactory.Instance.CreateNode(PortAlign.LEFT, targetType, ownerDSP);
                if (null == channel)
                {
                    ApplicationLog.Debug("ExpansionCardFactory.Instance.CreateNode returned null for " + targetType);
                    continue;
                }
                AddChannelToStream(channel, slotIndex, channelIndex);
                channel.PinIndex = channelIndex;
                channel.SlotIndex = slotIndex;
                channel.IoCardType = targetType;
                port = ownerDSP.CreatePort(portInfo);

                // When a stream uses a single view port, only channel 0 keeps a visible port. The
                // others are hidden and given zero height.
                if (usesSingleProjectViewPort && channelIndex > 0)
                {
                    port.Visible = false;
                    port.Height = 0;
                }
                else if (card.card_type == NetworkNode.IOCardType.IN8 && !((((channelIndex / 2) * 2) == channelIndex)))
                {
                    port.Visible = false;
                    port.Height = 0;
                }

                port.IONode = channel;
                containerStream.SetPort(port, channelIndex);
            }
            // Registration happens once all channel ports are set on the stream.
            inStream.RegisterForMetaChanges();
            return port;
        }
    }
}
