/*
 * Handles I/O slot changes, I/O block layout and port decoration for an ESP device. When a slot
 * property changes, UpdateSlotsType first registers the card with the expansion card manager. It
 * then refreshes and reindexes the slot's ports, keeps the two-slot four in/out pairing consistent
 * across the neighbouring slot properties, and finally runs block alignment. Alignment either
 * pushes horizontally overlapping input and output blocks apart in grid steps, or restacks
 * overlapping blocks under the topmost block of their column. UpdatePortShape copies mute, link
 * and polarity state from the I/O blocks onto the device's left and right ports, and the
 * online-state handler locks editable properties and refreshes status, title and the property
 * grid.
 */
using System;
using System.Collections.Generic;
using Northwoods.Go;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Forms;
using Norvivex.LegoLib;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Net.Define;
using System.Drawing;

namespace Norvivex.Creator.Nodes
{
	public partial class ESP : NetworkNode, ISoIPIOCommunication
	{
        /// <summary>
        /// Property slots are 1-based while expansion card manager indices are 0-based, which is
        /// why slotNumber - 1 appears throughout. The card is registered with the manager before
        /// the neighbouring slot properties are adjusted, and alignment runs last unless a warning
        /// returns early.
        /// </summary>
        protected override void UpdateSlotsType(string baseSlotName)
        {
            NodeProperty targetProperty = this.Properties[baseSlotName] as NodeProperty;

            // Unknown slot names, and properties that are not a NodeProperty, leave everything
            // unchanged.
            if (targetProperty == null)
                return;

            // The slot number is the numeric suffix after PROP_IOSLOT, so PROP_IOSLOT followed by
            // "3" gives 3. int.Parse throws if the suffix is not a number.
            int slotNumber = int.Parse(baseSlotName.Substring(PROP_IOSLOT.Length));
            NetworkNode.IOCardType cardType = (NetworkNode.IOCardType)targetProperty.GetValue();
            int numSlotsOccupied;

            // Without an expansion card manager, only the property pairing and the alignment below
            // run; no card or port changes happen.
            if (expansionCardManager != null)
            {
                numSlotsOccupied = ExpansionCardFactory.Instance.GetNumSlotsOccupied(cardType);

                // A card that occupies more than one slot also needs the following slot, so it
                // cannot start in the last slot.
                if (numSlotsOccupied > 1)
                {
                    // Special case with four in/out card.  It cannot be selected on the last AES slot
                    if (slotNumber == IO_SLOT_COUNT)
                    {
                        ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "CannotSelect", IDEForm.Instance.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, false, cardType.ToString());
                        return;
                    }

                    // Also, make sure that second card is set to dummy card
                    string nextSlotName = string.Concat(PROP_IOSLOT, slotNumber + 1);
                    NodeProperty nextTargetProperty = this.Properties[nextSlotName] as NodeProperty;
                    // Manager index slotNumber is the next property slot: property slot 2 clears
                    // manager index 2, which is property slot 3. A read-only next slot is left
                    // alone.
                    if (null != nextTargetProperty && !nextTargetProperty.IsReadOnly)
                    {
                        expansionCardManager.SetExpansionCard(slotNumber, NetworkNode.IOCardType.NOCARD);
                    }
                }
                // The card goes into the 0-based manager position. When this returns null, only
                // the network ports are refreshed.
                ExpansionCard expansionCard = expansionCardManager.SetExpansionCard(slotNumber - 1, cardType);

                if (expansionCard != null)
                {
                    UpdateNetworkPorts();
                    string strType = cardType.ToString();
                    // Card types are matched by their enum name prefix, so any DANTE or COBRANET
                    // value takes this branch, and any ports returned for this slot are hidden.
                    if (strType.StartsWith("DANTE") || strType.StartsWith("COBRANET"))
                    {
                        //Turn off unwanted ports
                        NodePort[] leftPorts;
                        NodePort[] rightPorts;
                        expansionCardManager.GetPorts(slotNumber - 1, out leftPorts, out rightPorts);
                        if (leftPorts != null)
                        {
                            foreach (var unusedPort in leftPorts)
                            {
                                if (unusedPort.Visible)
                                {
                                    unusedPort.Visible = false;
                                }
                            }
                        }
                        if (rightPorts != null)
                        {
                            foreach (var unusedPort in rightPorts)
                            {
                                if (unusedPort.Visible)
                                {
                                    unusedPort.Visible = false;
                                }
                            }
                        }
                    }

                    if (expansionCard.SupportsGroupMove())
                    {
                        // build expansion card rectangle(s)
                        List<GoDrawing> list = new List<GoDrawing>();
                        List<GoDrawing> imageList = new List<GoDrawing>();
                        // Both lists start empty and are handed to SetBoundingBox; they are not
                        // kept after this call.
                        expansionCard.SetBoundingBox(list, imageList);
                    }

                    // reindex port names
                    int leftIndex, rightIndex;
                    // Port names are renumbered from the slot's start indices, so numbering stays
                    // continuous after the card type changes the slot's port count. The resulting
                    // counts are not used here.
                    expansionCardManager.GetStartPortIndices(slotNumber - 1, out leftIndex, out rightIndex);
                    int numLeft;
                    int numRight;
                    IndexSlotPorts(slotNumber - 1, leftIndex, rightIndex, out numLeft, out numRight);

                    // update ports
                    UpdatePortShape();

                    // Port shapes are refreshed before the slot's model components are added to
                    // the view.
                    AddSlotModelComponentsToView(slotNumber - 1);

                }
                else
                {
                    UpdateNetworkPorts();
                }

                // Inside a transaction, the expected card locations are not recomputed here.
                // Outside one, alreadyOnTheMove is set only for the duration of the call and is
                // cleared afterwards.
                if (!WithinTransaction)
                {
                    alreadyOnTheMove = true;
                    expansionCardManager.SetExpectedExpansionCardLocations();
                    alreadyOnTheMove = false;
                }
            }

            int maxSlots = IO_SLOT_COUNT;

            // The last slot cannot start a pair, so it is only checked against its predecessor.
            // Every other slot updates the slot that follows it instead.
            if (slotNumber == maxSlots)
            {
                // last row
                NetworkNode.IOCardType currentCard = (IOCardType)targetProperty.GetValue();

                // Both four in/out variants are folded into IN4OUT4, here and for the previous
                // card below, so the old and new variants compare as one type.
                if (currentCard == NetworkNode.IOCardType.IN4OUT4_NEW)
                    currentCard = NetworkNode.IOCardType.IN4OUT4;                   

                string prevSlotName = string.Concat(PROP_IOSLOT, slotNumber - 1);
                NodeProperty prevTargetProperty = Properties[prevSlotName] as NodeProperty;
                
                if (prevTargetProperty != null)
                {
                    NetworkNode.IOCardType prevCard = (NetworkNode.IOCardType)prevTargetProperty.GetValue();

                    if (prevCard == NetworkNode.IOCardType.IN4OUT4_NEW)
                        prevCard = NetworkNode.IOCardType.IN4OUT4;

                    // The last slot may hold a four in/out card only as the second half of a pair,
                    // which needs the previous slot to hold the same card and be editable.
                    // Example: slot IO_SLOT_COUNT - 1 holds an editable IN4OUT4, so setting the
                    // last slot to IN4OUT4_NEW passes. If that previous slot were read-only, the
                    // warning shows and the method returns before alignment.
                    if ((currentCard == NetworkNode.IOCardType.IN4OUT4) &&
                        ((prevCard != NetworkNode.IOCardType.IN4OUT4) || 
                        (prevTargetProperty.IsReadOnly == true)))
                    {
                        ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "CannotSelect", IDEForm.Instance.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, false, currentCard.ToString());
                        return;
                    }

                    if ((currentCard == NetworkNode.IOCardType.IN4OUT4_NEW) &&
                        ((prevCard != NetworkNode.IOCardType.IN4OUT4_NEW) || 
                        (prevTargetProperty.IsReadOnly == true)))
                    {
                        ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "CannotSelect", IDEForm.Instance.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, false, currentCard.ToString());
                        return;
                    }
                }
            }
            else
            {
                // nextSlotName is where the pair partner goes. lastSlotName is the slot after it,
                // which may hold the locked partner of a pair that started in the next slot.
                string nextSlotName = string.Concat(PROP_IOSLOT, slotNumber + 1);
                string lastSlotName = string.Concat(PROP_IOSLOT, slotNumber + 2);
                NodeProperty nextTargetProperty = Properties[nextSlotName] as NodeProperty;
                NodeProperty lastTargetProperty = Properties[lastSlotName] as NodeProperty;
                
                if (nextTargetProperty != null)
                {
                    // Selecting IN4OUT4 turns the next slot into its locked partner. If the next
                    // slot was itself the editable head of an IN4OUT4 pair, its old locked partner
                    // is cleared. Example: slots 3 and 4 form a pair with slot 4 read-only;
                    // choosing IN4OUT4 in slot 2 sets slot 4 to NOCARD, unlocks it, and locks slot
                    // 3 as the partner of slot 2.
                    if ((IOCardType)targetProperty.GetValue() == NetworkNode.IOCardType.IN4OUT4)
                    {
                        // This runs only while slotNumber + 2 is still a valid slot, and whenever
                        // it runs the slot after next is unlocked.
                        if (slotNumber < maxSlots - 1)
                        {
                            if (lastTargetProperty != null &&
                                ((IOCardType)nextTargetProperty.GetValue() == NetworkNode.IOCardType.IN4OUT4) &&
                                nextTargetProperty.IsReadOnly == false &&
                                ((IOCardType)lastTargetProperty.GetValue() == NetworkNode.IOCardType.IN4OUT4) &&
                                lastTargetProperty.IsReadOnly == true)
                            {
                                lastTargetProperty.SetValue(NetworkNode.IOCardType.NOCARD);
                            }
                            SetPropertyReadOnly(lastSlotName, false);
                        }
                        nextTargetProperty.SetValue(NetworkNode.IOCardType.IN4OUT4);
                        SetPropertyReadOnly(nextSlotName, true);

                    }
                    else if ((IOCardType)targetProperty.GetValue() == NetworkNode.IOCardType.IN4OUT4_NEW)
                    {
                        if (slotNumber < maxSlots - 1)
                        {
                            if (lastTargetProperty != null &&
                                ((IOCardType)nextTargetProperty.GetValue() == NetworkNode.IOCardType.IN4OUT4_NEW) &&
                                nextTargetProperty.IsReadOnly == false &&
                                ((IOCardType)lastTargetProperty.GetValue() == NetworkNode.IOCardType.IN4OUT4_NEW) &&
                                lastTargetProperty.IsReadOnly == true)
                            {
                                lastTargetProperty.SetValue(NetworkNode.IOCardType.NOCARD);
                            }
                            SetPropertyReadOnly(lastSlotName, false);
                        }
                        nextTargetProperty.SetValue(NetworkNode.IOCardType.IN4OUT4_NEW);

                        SetPropertyReadOnly(nextSlotName, true);
                    }
                    else if ((IOCardType)nextTargetProperty.GetValue() == NetworkNode.IOCardType.IN4OUT4 ||
                        (IOCardType)nextTargetProperty.GetValue() == NetworkNode.IOCardType.IN4OUT4_NEW)
                    {
                        if (nextTargetProperty.IsReadOnly == true)
                        {
                            nextTargetProperty.SetValue(NetworkNode.IOCardType.NOCARD);
                            SetPropertyReadOnly(nextSlotName, false);
                        }
                    }
                }
            }


            // Passing true runs the overlap-pushing initialization rather than the column
            // restacking.
            AlignIOBlocks(true);

            if (IsRedline() && slotNumber == 6 && ExpansionCardFactory.Instance.IsVariableDante(NetworkNode.IOCardType.DANTE32_32))
            {
                // this needs to refresh tree to remove the extra surround
                IDEForm.Instance.RefreshTreeView(false, false);
            }
        }

        /// <summary>
        /// With needsInitialization true, only InitializeIOBlockAlignment runs. Otherwise, inputs
        /// and outputs (each merged with their serial and GP counterparts and sorted by Top) are
        /// restacked separately. Overlaps are checked against every node this device owns in an ESP
        /// view plus the blocks themselves.
        /// </summary>
        public void AlignIOBlocks(bool needsInitialization)
        {
            if (needsInitialization)
            {
                InitializeIOBlockAlignment();
                return;
            }

            // The grid cell height of the current view sets the spacing; 16 is used when no view
            // is open.
            float gridSize = IDEForm.Instance.CurrentView != null ? IDEForm.Instance.CurrentView.GridCellSizeHeight : 16f;

            var inputs = GetInputNodes();
            var outputs = GetOutputNodes();
            var serialInputs = GetSerialinNodes();
            var serialOutputs = GetSerialoutNodes();
            var gpInputs = GetGPINodes();
            var gpOutputs = GetGPONodes();

            var allInputs = MergeArrays(inputs, serialInputs, gpInputs);
            var allOutputs = MergeArrays(outputs, serialOutputs, gpOutputs);
            // Nodes from GetAbstractNodes(-1) are filtered to those owned by this device and shown
            // in an ESPView. The merged blocks are concatenated and Distinct is applied, so each
            // block is in the collision set exactly once.
            var espViewNodes = IDEForm.Instance.GetAbstractNodes<AbstractNode>(-1).Where(
                x => x.OwnerDSP == this && x.View is ESPView).Concat(allInputs).Concat(allOutputs).Distinct().ToArray();

            // Inputs are restacked before outputs, so output placement sees the inputs' new
            // positions.
            VerticallyAlignNodes(espViewNodes, gridSize, allInputs);
            VerticallyAlignNodes(espViewNodes, gridSize, allOutputs);
        }

        /// <summary>
        /// Blocks are pushed apart in list order, not by position. Each block is compared only with
        /// the one before it in the list, and only when their horizontal spans overlap.
        /// </summary>
        private void InitializeIOBlockAlignment()
        {
            List<AbstractNode> inNodes=new List<AbstractNode>();
            List<AbstractNode> outNodes = new List<AbstractNode>();
            float ioNodeGridHeight = IDEForm.Instance.CurrentView != null ? IDEForm.Instance.CurrentView.GridCellSizeHeight : 16f;
            // The order of these calls, regular then serial then GP, is the order in which pairs
            // are compared.
            inNodes.AddRange(GetInputNodes());
            inNodes.AddRange(GetSerialinNodes());
            inNodes.AddRange(GetGPINodes());
            
            // in mono mode we ocasionally get null entries in nodes collections, not sure why, remove null elements    
            inNodes.RemoveAll(o => o == null);

            outNodes.AddRange(GetOutputNodes());
            outNodes.AddRange(GetSerialoutNodes());
            outNodes.AddRange(GetGPONodes());

            // in mono mode we ocasionally get null entries in nodes collections, not sure why, remove null elements    
            outNodes.RemoveAll(o => o == null);

            // A block moved in one step becomes the reference for the next pair, so pushes cascade
            // down the list. Example with grid 16: block i has Bottom 100 and block i+1 has Top
            // 90. The gap of -10 grows to 6 and then 22, so Top ends at 122 after two steps.
            for (int i=0;i<inNodes.Count() - 1;i++)
            {
                // Two spans count as overlapping unless one starts right of the other's right edge
                // or ends left of its left edge. Blocks standing side by side are not moved.
                if (inNodes[i] != null &&
                    inNodes[i + 1] != null &&
                    !(inNodes[i + 1].Left > inNodes[i].Right) &&
                    !(inNodes[i + 1].Right < inNodes[i].Left))
                {
                    // Blocks move only downward, in whole grid steps, until the gap is at least
                    // one grid cell. A block lying above the previous one is pushed all the way
                    // below it.
                    while ((float)(inNodes[i + 1].Top - inNodes[i].Bottom) < ioNodeGridHeight)
                    {
                        inNodes[i + 1].Top += ioNodeGridHeight;
                    }
                }
            }
            // Outputs get the same treatment, independently of the inputs.
            for (int i = 0; i < outNodes.Count() - 1; i++)
            {
                if (outNodes[i] != null &&
                    outNodes[i + 1] != null &&
                    !(outNodes[i + 1].Left > outNodes[i].Right) &&
                    !(outNodes[i + 1].Right < outNodes[i].Left))
                {
                    while ((float)(outNodes[i + 1].Top - outNodes[i].Bottom) < ioNodeGridHeight)
                    {
                        outNodes[i + 1].Top += ioNodeGridHeight;
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the lists into one array ordered by Top. OfType drops null entries and Distinct
        /// removes repeats. OrderBy is stable, so blocks with equal Top keep their list order.
        /// </summary>
        private AbstractNode[] MergeArrays(params IEnumerable<AbstractNode>[] nodesLists)
        {
            var list = nodesLists.SelectMany(x => x).OfType<AbstractNode>()
                .Distinct().OrderBy(x => x.Top);
            return list.ToArray();
        }

        /// <summary>
        /// Only blocks that overlap something are restacked; the rest keep their position. The
        /// topmost block's Left and Top become the column anchor. Overlapping blocks are first
        /// parked above the anchor, then placed one by one downward from it, each pushed clear of
        /// overlaps and followed by a one-grid gap.
        /// </summary>
        private void VerticallyAlignNodes(IEnumerable<AbstractNode> allDeviceNodes, float gridSize, AbstractNode[] nodes)
        {
            if (nodes.Length == 0)
            {
                return;
            }
            // nodes is sorted by Top, so the first element is the topmost block.
            var first = (GoObject)nodes.First();
            var expectedLeft = first.Left;
            var expectedTop = first.Top;

            // The overlapping set is collected before anything moves, so later moves do not change
            // which blocks get restacked.
            var overlappedNodes = nodes.Where(x =>
            {
                AbstractNode dummy;
                return GetOverlap(x, allDeviceNodes, out dummy);
            }).ToArray();
            // Parking sets Bottom one unit above the anchor. Example: anchor Top 40 and block
            // height 30 give Top 9 and Bottom 39. This keeps parked blocks out of the column while
            // the others are placed.
            foreach (var overlap in overlappedNodes)
            {
                overlap.Left = expectedLeft;
                overlap.Top = expectedTop - 1 - overlap.Height;
            }
            // Example with grid 16: with the anchor at Top 40, a first block of height 30 lands at
            // 40 to 70 if clear, so the next block starts at 86.
            foreach (var node in overlappedNodes)
            {
                node.Left = expectedLeft;
                node.Top = expectedTop;
                FreeFromOverlap(node, allDeviceNodes, gridSize);
                expectedTop = node.Bottom + gridSize;
            }
        }

        /// <summary>
        /// Repeatedly moves the block to one grid cell below the Bottom of whatever it intersects,
        /// until it intersects nothing.
        /// </summary>
        private static void FreeFromOverlap(AbstractNode next, IEnumerable<AbstractNode> allDeviceNodes, float gridSize)
        {
            AbstractNode overlap;
            while (GetOverlap(next, allDeviceNodes, out overlap))
            {
                next.Top = overlap.Bottom + gridSize;
            }
        }

        /// <summary>
        /// Linear scan that returns the first node other than test whose body intersects it, so a
        /// block is never reported as overlapping itself. overlap is null when nothing intersects.
        /// </summary>
        private static bool GetOverlap(AbstractNode test, IEnumerable<AbstractNode> allNodes, out AbstractNode overlap)
        {
            foreach (var inputNode in allNodes)
            {
                if (test != inputNode && test.BodiesIntersect(inputNode))
                {
                    overlap = inputNode;
                    return true;
                }
            }
            overlap = null;
            return false;
        }

        /// <summary>
        /// Inflate grows each side, by 10 left and right and 8 top and bottom, so a 100 by 50 frame
        /// at (0,0) becomes 120 by 66 at (-10,-8).
        /// </summary>
        public void SyncSizeForcibly()
        {
            RectangleF rectangle = GetFrameBounds();
            rectangle.Inflate(10, 8);
            ChangeBoundsForcibly(rectangle);
        }

        /// <summary>
        /// Syncs device's ports shape with the expansion cards.
        /// </summary>
        public override void UpdatePortShape()
        {
            // While project view updates are bypassed, the ports keep their current decoration.
            if (bypassProjectViewUpdates)
                return;

            // Only the card in manager slot 0 decides whether port 0 starts an analog block.
            // Without such a card, the type stays UNUSED.
            NetworkNode.IOCardType ntype = NetworkNode.IOCardType.UNUSED;
            if (expansionCardManager != null && expansionCardManager.expansionCards != null && expansionCardManager.expansionCards[0] != null)
            {
                ntype = expansionCardManager.expansionCards[0].card_type;
            }
            bool foundAnalog = ExpansionCardFactory.Instance.IsVariableAnalog(ntype);

            for (int i = 0; i < LeftPorts.Count; i++)
            {
                if (LeftPorts[i] != null)
                {
                    // For a variable analog card in slot 0, port 0 stands for the card's whole pin
                    // range. Its state comes from that card type's InputStream blocks rather than
                    // from each port's own node.
                    if (i == 0 && foundAnalog == true)
                    {
                        if (expansionCardManager != null)
                        {
                            int numPins = ExpansionCardFactory.Instance.GetPinCount(PortAlign.LEFT, ntype);
                            IONode[] inputBlocks = expansionCardManager.GetInputNodesByCardType(ntype);
                            // Example: with 8 pins, i becomes 7 and the loop resumes at port 8. If
                            // inputBlocks is null or numPins is 0, nothing is skipped and the loop
                            // continues at port 1.
                            if (inputBlocks != null && numPins > 0)
                            {
                                bool[] pinConnection = new bool[numPins];
                                foreach (IONode inputBlock in inputBlocks)
                                {
                                    if (inputBlock is InputStream)
                                    {
                                        // Stream positions are 0-based in the cardPin property
                                        // names but 1-based for Muted: index 0 reads cardPin1 and
                                        // Muted(1). The parsed pin must lie in 0 to numPins - 1 to
                                        // index pinConnection.
                                        int n = ((InputStream)inputBlock).StreamCount;
                                        int index = 0, count = 1;
                                        while (index < n)
                                        {
                                            int pin = short.Parse(((InputStream)inputBlock).GetProperty("cardPin" + (index + 1).ToString()).GetValue().ToString());
                                            ChangePortMute(PortAlign.LEFT, pin, ((InputStream)inputBlock).Muted(count));
                                            pinConnection[pin] = true;
                                            index++;
                                            count++;
                                        }
                                    }
                                }
                                // if there is no block using some pins
                                // then manually set them to not muted
                                for (int i1 = 0; i1 < numPins; i1++)
                                {
                                    if (pinConnection[i1] == false)
                                    {
                                        ChangePortMute(PortAlign.LEFT, i1, false);
                                    }
                                }
                                // since other ports are processed in the expansion card,
                                // skip all existing ports with the same type of expansion card
                                i = numPins - 1;
                            }
                        }
                    }
                    else
                    {
                        // Ports without a node are only logged, and nothing is logged on Inferno
                        // devices.
                        if (LeftPorts[i].IONode == null)
                        {
                            if (IsInferno() == false)
                            {
                                ApplicationLog.Debug("In NetworkNode.UpdatePortShape: LeftPort[" + i + "] is null");
                            }
                        }
                        else if (!(LeftPorts[i].IONode.GetType() == typeof(Surround)))
                        {
                            // GetType equality matches Input exactly, not subclasses. Nodes of
                            // exact type Surround are skipped before this point.
                            if (LeftPorts[i].IONode.GetType() == typeof(Input))     // input
                            {
                                ChangePortMute(PortAlign.LEFT, i, ((Input)LeftPorts[i].IONode).Mute);
                            }
                            else if (LeftPorts[i].IONode is ListenerStream)  // dante
                            {
                                ListenerStream str = LeftPorts[i].IONode as ListenerStream;
                                int numPins = ExpansionCardFactory.Instance.GetPinCount(PortAlign.LEFT, ntype);
                                // Mute is applied at the stream's PortIndex, not at i. A DanteRx
                                // is skipped when its PortIndex lies past the last left pin of the
                                // slot 0 card type; other listener streams are always applied.
                                if (!(str is DanteRx) || !(str.PortIndex > numPins - 1))
                                {
                                    ChangePortMute(PortAlign.LEFT, str.PortIndex, str.AllMute());
                                }
                            }
                        }
                    }
                }
            }

            // Same pass for outputs, which also carry link and polarity state.
            for (int i = 0; i < RightPorts.Count; i++)
            {
                if (RightPorts[i] != null)
                {
                    if (i == 0 && foundAnalog == true)
                    {
                        if (expansionCardManager != null)
                        {
                            int numPins = ExpansionCardFactory.Instance.GetPinCount(PortAlign.RIGHT, ntype);
                            IONode[] outputBlocks = null;
                            // Output blocks are fetched only when the card has right-side pins.
                            // Otherwise outputBlocks stays null and no ports are skipped.
                            if (numPins > 0)
                            {
                                outputBlocks = expansionCardManager.GetOutputNodesByCardType(ntype);
                            }
                            if (outputBlocks != null)
                            {
                                bool[] pinConnection = new bool[numPins];
                                foreach (IONode outputBlock in outputBlocks)
                                {
                                    if (outputBlock is OutputStream)
                                    {
                                        OutputStream ostr = outputBlock as OutputStream;
                                        // Linked takes the 0-based index while Muted and
                                        // PolarityNegative take the 1-based count. For example,
                                        // index 2 uses Linked(2), Muted(3) and PolarityNegative(3)
                                        // at the pin read from cardPin3.
                                        int n = ostr.StreamCount;
                                        int index = 0, count = 1;
                                        while (index < n)
                                        {
                                            int pin = short.Parse(((OutputStream)outputBlock).GetProperty("cardPin" + (index + 1).ToString()).GetValue().ToString());
                                            ChangePortLinked(PortAlign.RIGHT, pin, ostr.Linked(index));
                                            ChangePortMute(PortAlign.RIGHT, pin, ostr.Muted(count));
                                            ChangePortPolarity(PortAlign.RIGHT, pin, ostr.PolarityNegative(count));
                                            pinConnection[pin] = true;
                                            index++;
                                            count++;
                                        }
                                    }
                                }
                                // if there is no block using some pins
                                // then manually set them to open
                                for (int i1 = 0; i1 < numPins; i1++)
                                {
                                    // Pins that no output stream uses are reset to unlinked,
                                    // unmuted and non-negative polarity.
                                    if (pinConnection[i1] == false)
                                    {
                                        ChangePortLinked(PortAlign.RIGHT, i1, false);
                                        ChangePortMute(PortAlign.RIGHT, i1, false);
                                        ChangePortPolarity(PortAlign.RIGHT, i1, false);
                                    }
                                }
                                // since other ports are processed in the expansion card,
                                // skip all existing ports with the same type of expansion card
                                i = numPins - 1;
                            }
                        }
                    }
                    else
                    {
                        if (RightPorts[i].IONode == null)
                        {
                            // Missing nodes are not logged on Inferno or Redline devices.
                            if (!IsInferno() && !IsRedline())
                            {
                                ApplicationLog.Debug("In NetworkNode.UpdatePortShape: RightPort[" + i + "] is null");
                            }
                        }
                        else
                        {
                            // Tests run in order, so a node that matches an earlier branch never
                            // reaches a later one. ESPLinkTx ports keep their current decoration.
                            if (RightPorts[i].IONode is ESPLinkTx)
                            {
                                // do nothing
                            }
                            else if (PortHelper.IsAmplinkADATCardOut(RightPorts[i].IONode.IoCardType))
                            {
                                // The whole Amplink ADAT slot is drawn through its pin 0 port, so
                                // only the node on pin 0 triggers the composite update.
                                if (RightPorts[i].IONode.PinIndex == 0)
                                {
                                    UpdateCompositePortGraphic((Output)RightPorts[i].IONode);
                                }
                            }
                            else if (RightPorts[i].IONode.GetType() == typeof(Output))     // output
                            {
                                // Applies to nodes of exact type Output only, at port i.
                                ChangePortLinked(PortAlign.RIGHT, i, ((Output)RightPorts[i].IONode).Linked);
                                ChangePortMute(PortAlign.RIGHT, i, ((Output)RightPorts[i].IONode).Mute);
                                ChangePortPolarity(PortAlign.RIGHT, i, ((Output)RightPorts[i].IONode).Polarity);
                            }
                            else if (RightPorts[i].IONode is TalkerStream)  // dante
                            {
                                TalkerStream str = RightPorts[i].IONode as TalkerStream;
                                int numPins = ExpansionCardFactory.Instance.GetPinCount(PortAlign.RIGHT, ntype);
                                // State is applied at the stream's PortIndex. A DanteTx is skipped
                                // only when its PortIndex is greater than numPins.
                                if (!(str is DanteTx) || !(str.PortIndex > numPins))
                                {
                                    ChangePortLinked(PortAlign.RIGHT, str.PortIndex, str.Linked());
                                    ChangePortMute(PortAlign.RIGHT, str.PortIndex, str.AllMute());
                                    ChangePortPolarity(PortAlign.RIGHT, str.PortIndex, str.AllPolartityNegative());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates device title color.
        /// </summary>
        public override void UpdateTitleColor()
        {
            // Light grey marks a device that is not connected while the application is online.
            // Every other case uses opaque RGB 102, 204, 204.
            if (IDEForm.Instance.IsOnline && !IsConnected)
            {
                SetTitleBackgroundColor(System.Drawing.Color.LightGray);
            }
            else
            {
                SetTitleBackgroundColor(System.Drawing.Color.FromArgb(255, 102, 204, 204));
            }
        }

        /// <summary>
        /// Updates amplink composite output port graphic.
        /// </summary>
        /// <param name="outputBlock">The output that is associated with the port.</param>
        public void UpdateCompositePortGraphic(Output outputBlock)
        {
            // The composite graphic lives on the right port for pin 0 of the output's slot,
            // whatever pin the output itself uses.
            int slotId = outputBlock.SlotIndex;
            int pinId = outputBlock.PinIndex;

            NodePort myPort = FindIOPort(PortAlign.RIGHT, slotId, 0);
            bool linked = outputBlock.Linked;

            // Pin 0 shows linked if this output is linked or any other output on pins 0 to 7 of
            // the same slot is. Example: pin 3 unlinked and pin 5 linked means the pin 0 port
            // shows linked. Missing ports are skipped.
            if (!linked)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (pinId != i)
                    {
                        NodePort otherPort = FindIOPort(PortAlign.RIGHT, slotId, i);
                        if (otherPort != null && ((Output)otherPort.IONode).Linked)
                        {
                            linked = true;
                            break;
                        }
                    }
                }
            }
            myPort.Linked = linked;
        }

        /// <summary>
        /// Redline returns 16 only when its Dante card is DANTE16_16, and 32 otherwise, including
        /// when no Dante card is found. Inferno returns INFERNO_DIGITAL_OFFSET, and all other
        /// devices return 16.
        /// </summary>
        public override int DigitalOffset()
        {
            if (IsRedline())
            {
                ExpansionCard card = expansionCardManager.GetDanteCard();
                if (card != null && card.card_type == NetworkNode.IOCardType.DANTE16_16)
                    return 16;
                else
                    return 32;
            }
            else if (IsInferno())
            {
                return INFERNO_DIGITAL_OFFSET;
            }
            return 16;
        }

        /// <summary>
        /// Updates bottom status text of device.
        /// </summary>
        public override void UpdateBottomStatus()
        {
            // CobraNet is the only text set here; without that card the status is cleared to an
            // empty string.
            string strStatus = string.Empty;

            if (HasCobranetCard())
            {
                strStatus = "CobraNet";
            }

            SetBottomStatus(strStatus);

            // The Dante domain status is applied after the base status text has been set.
            if (HasDanteDigitalCard())
            {
                SetDanteDomainStatus();
            }

            // Bounds, bottom ports and title colour are refreshed after the status text, in this
            // order.
            UpdateBoxObjectsBounds();
            UpdateBottomPorts();
            UpdateTitleColor();
        }

        /// <summary>
        /// Updates nodes when online/offline state changes.
        /// </summary>
        /// <param name="online">A boolean value indicates online/offline state.</param>
        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            UpdateBottomStatus();
            UpdateTitleColor();

            // Going online keeps the rectangle colour; only going offline calls
            // UpdateRectangleColor with false.
            if (!online)
            {
                UpdateRectangleColor(false);
            }

            CreatorProperty prop;

            // DSP Type
            if (DeviceType != DeviceTypes.ESP00)
            {
                // DSP type and EQ optimization are locked while online only on devices other than
                // ESP00. Properties the device lacks are skipped.
                prop = GetProperty(PROP_DSPTYPE);
                if (prop != null)
                {
                    prop.ReadOnly = online;
                }

                // EQ Optimization
                prop = GetProperty(PROP_EQ_OPTIMIZATION);
                if (prop != null)
                {
                    prop.ReadOnly = online;
                }
            }

            // Serial Item
            prop = GetProperty(PROP_SERIAL_COMMUNICATION_ENABLED);
            if (prop != null)
            {
                prop.ReadOnly = online;
            }

            // Serial Port Number
            prop = GetProperty(PROP_SERIAL_PORT_NUMBER);
            if (prop != null)
            {
                prop.ReadOnly = online;
            }

            // ExpansionCard
            prop = GetProperty(PROP_EXPANSION_CARD);
            if (prop != null)
            {
                prop.ReadOnly = online;
            }

            // I/O slots
            int maxSlots = IO_SLOT_COUNT;

            bool BypassIoCard = false;
            // Each slot is read-only while online. A slot that follows a four in/out card is that
            // card's partner and stays read-only even offline. The flag is cleared after that one
            // slot, so the slot after the partner is handled normally. Example offline: slot 2
            // holds IN4OUT4, so slot 3 is locked and slot 4 is editable.
            for (int i = 0; i < maxSlots; i++)
            {
                string propName = string.Concat(PROP_IOSLOT, i + 1);
                prop = GetProperty(propName);
                
                if (BypassIoCard == true)
                {
                    prop.ReadOnly = true;
                    BypassIoCard = false;
                }
                else
                {
                    prop.ReadOnly = online;

                    if ((IOCardType)prop.GetValue() == NetworkNode.IOCardType.IN4OUT4 ||
                        (IOCardType)prop.GetValue() == NetworkNode.IOCardType.IN4OUT4_NEW)
                        BypassIoCard = true;
                }
            }
 
            // GPIO slots
            maxSlots = GPIO_SLOT_COUNT;
            // GPIO slot properties follow the online state directly, with no pairing.
            for (int i = 0; i < maxSlots; i++)
            {
                string propName = string.Concat(PROP_GPSLOT, i + 1);
                prop = GetProperty(propName);
                prop.ReadOnly = online;
            }

            // clear up expansion cards when current device goes offline  
            if (!online && expansionCardManager != null)
            {
                expansionCardManager.GoOffline();
                DeviceFaultState = false;
            }

            // Runs on both online and offline changes, after the expansion cards have been
            // handled.
            SetNewRedlineExpansionCard();

            UpdateTelemetryGUIState();

            // The proxies list form is closed only on going offline and is left open on going
            // online.
            if (!online && _psxProxiesListForm != null)
            {
                _psxProxiesListForm.Close();
            }

            // The property grid is refreshed last, so it shows the read-only flags set above.
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
        }
	}
}
