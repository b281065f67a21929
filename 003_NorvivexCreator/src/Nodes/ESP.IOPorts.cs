/*
 * Rebuilds and lays out the slot-based I/O ports of an ESP network node, and assigns row indices,
 * labels and titles to the ports of a single expansion slot. UpdateIOPorts reads the card type
 * stored in each IO slot property. It reuses each existing port whose card family still matches,
 * creates a port for each new or changed one, removes the ports left unmatched, then re-adds the
 * rest in slot order and stacks their IONodes vertically in the graph document. IndexSlotPorts
 * takes the input and output ports the expansion card manager reports for one slot, numbers them
 * from given start indices, splices them contiguously into LeftPorts and RightPorts and positions
 * their labels. Both methods temporarily change node-wide state (the document's
 * BypassLinkedIOBlocks flag, Left and Top) and reset it on the way out.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.LegoLib;
using Northwoods.Go;

#endregion

namespace Norvivex.Creator.Nodes
{
    public partial class ESP : NetworkNode, ISoIPIOCommunication
    {
        /// <summary>
        /// Rebuilds the ports on one side, LEFT or RIGHT per portInfo.Align. On entry targetPorts
        /// holds the current ports. Each reused port is taken out of it, so whatever remains after
        /// the slot loop is stale and gets removed. The collection is then refilled with the new
        /// ordered set.
        /// </summary>
        protected override void UpdateIOPorts(NodePortCollection targetPorts, PortInfo portInfo)
        {
            bool isLeft = portInfo.Align == PortAlign.LEFT;
            int ioSlots = IO_SLOT_COUNT;
            bool isOutput = TypeNumber == Nodes.TypeNumber.OUTPUT;
            bool isInOutput = TypeNumber == Nodes.TypeNumber.INOUTPUT;
            IoSlotsPortInfo info = new IoSlotsPortInfo();

            // When the expansion card factory supports channel group moves for this node, linked
            // IO blocks are bypassed in the graph document while nodes are moved and added. The
            // same check at the end of the method clears the flag.
            if (CompositeView is not null && CompositeView.GraphDoc is not null && ExpansionCardFactory.Instance.SupportsChannelGroupMove(this))
            {
                CompositeView.GraphDoc.BypassLinkedIOBlocks = true;
            }

            for (int i = 0; i < ioSlots; i++)
            {
                // Slot properties are numbered from one, so slot 0 reads PROP_IOSLOT followed by
                // 1.
                string propId = NetworkNode.PROP_IOSLOT + (i + 1);
                var type = (IOCardType)this[propId];
                info.AddPortCountInfo(type, portInfo.Align);
                // On OUTPUT or INOUTPUT nodes a Dante module always gets 16 ports. This overrides
                // the entry AddPortCountInfo just appended for this slot.
                if (type == IOCardType.DANTE_MODULE && (isOutput | isInOutput))
                {
                    info.PortCountInfoList[info.PortCountInfoList.Length - 1].PortCount = 16;
                }
            }

            // basePos is the right-side start point, and height is the per-node vertical step used
            // in all placement below.
            PointF basePos = GetBaseLocationOutput();
            float height = GetBaseHeightIonode();
            var slotPorts = new NodePortCollection(portInfo.Align);
            // The flag is cleared on every pass and set again only when a reused talker stream
            // matches the check below.
            newCnTxAddedThisPass = false;
            for (int slot = 0; slot < info.PortCountInfoList.Length; ++slot)
            {
                PortCountInfo pcInfo = info.PortCountInfoList[slot];
                for (int index = 0; index < pcInfo.PortCount; ++index)
                {
                    // An existing port is matched by side, slot and pin index. When none exists, a
                    // fresh port and an IONode of the slot's card type are built.
                    NodePort port = FindIOPort(portInfo.Align, slot, index);
                    if (port is null)
                    {
                        port = CreatePort(portInfo);
                        port.IONode = CreateIONode(portInfo, pcInfo.Type);
                    }
                    else
                    {
                        // Marks the pass when a reused talker stream includes card properties in
                        // the net list and its bundle property holds 100.
                        if (port.IONode is TalkerStream stream)
                        {
                            if (stream.IncludeCardPropertiesInNetList && 100 == (Int32)stream.GetProperty(DigitalStream.PROP_BUNDLE).GetValue())
                            {
                                newCnTxAddedThisPass = true;
                            }
                        }
                        // Each branch compares the card family of the existing IONode with the
                        // slot's requested type. On a match the port is removed from targetPorts,
                        // so the prune step keeps it. On a change a new port is created and the
                        // old one stays in targetPorts to be pruned.
                        if(port.IONode.IoCardType == IOCardType.SURROUND)
                        {
                            if (pcInfo.Type != IOCardType.SURROUND)
                            {//Card type has changed so create a new port; the existing one is pruned below
                                port = CreatePort(portInfo); //create new port to reflect type change
                                port.IONode = CreateIONode(portInfo, pcInfo.Type);
                            }
                            else
                            {// no changes required, keep the existing port.
                                targetPorts.Remove(port);
                            }
                        }
                        else if (port.IONode.IoCardType.ToString().StartsWith("COBRANET"))
                        {
                            if(pcInfo.Type.ToString().StartsWith("COBRANET"))
                            {//no changes required, keep the existing port.
                                targetPorts.Remove(port);
                            }
                            else
                            {//Card type has changed so create a new port; the existing one is pruned below
                                port = CreatePort(portInfo); //create new port to reflect type change
                                port.IONode = CreateIONode(portInfo, pcInfo.Type);
                            }
                        }
                        else if (PortHelper.IsAmplinkADATCardOut(port.IONode.IoCardType))
                        {
                            if (PortHelper.GetAmplinkCardTypesOut().Contains(pcInfo.Type))
                            {//no changes required, keep the existing port.
                                targetPorts.Remove(port);
                            }
                            else
                            {
                                port = CreatePort(portInfo); //create new port to reflect type change
                                port.IONode = CreateIONode(portInfo, pcInfo.Type);
                            }
                        }
                        else if (port.IONode.IoCardType == IOCardType.DANTE_MODULE)
                        {
                            if (pcInfo.Type == IOCardType.DANTE_MODULE)
                            {//no changes required, keep the existing port.
                                targetPorts.Remove(port);
                            }
                            else
                            {
                                port = CreatePort(portInfo); //create new port to reflect type change
                                port.IONode = CreateIONode(portInfo, pcInfo.Type);
                            }
                        }
                        else if (port.IONode.IoCardType.ToString().StartsWith("DANTE"))
                        {
                            if (pcInfo.Type.ToString().StartsWith("DANTE"))
                            {//no changes required, keep the existing port.
                                targetPorts.Remove(port);
                            }
                            else
                            {
                                port = CreatePort(portInfo); //create new port to reflect type change
                                port.IONode = CreateIONode(portInfo, pcInfo.Type);
                            }
                        }
                        else
                        {
                            // A port of any other family is reused for every new type except
                            // surround, COBRANET or DANTE. Such a type change keeps the same port
                            // and IONode, and only the card type is rewritten below.
                            if (pcInfo.Type == IOCardType.SURROUND || pcInfo.Type.ToString().StartsWith("COBRANET"))
                            {   //switching to Surround or COBRANET from something else.
                                port = CreatePort(portInfo);
                                port.IONode = CreateIONode(portInfo, pcInfo.Type);
                            }
                            else if(pcInfo.Type.ToString().StartsWith("DANTE"))
                            {//something else to DANTE
                                port = CreatePort(portInfo);
                                port.IONode = CreateIONode(portInfo, pcInfo.Type);
                            }
                            else
                            {//no change to the node either because the node is not SURROUND or does not equal desired result.
                                targetPorts.Remove(port);
                            }
                        }
                    }
                    // back from info.PortCountInfoList
                    if (port != null)
                    {
                        if (port.IONode is not null)
                        {
                            // The IONode is stamped with its card type, slot and pin, and its
                            // location is reset to the empty point so the layout pass below places
                            // it afresh.
                            port.IONode.IoCardType = pcInfo.Type;
                            port.IONode.SlotIndex = slot;
                            port.IONode.PinIndex = index;
                            port.IONode.Location = new PointF(0f, 0f);
                        }

                        if (port.Label is not null)
                        {
                            // For surround cards, pin 0 reads "Coax", pin 1 reads "Optical" and
                            // later pins are blank.
                            if (port.IONode.IoCardType == IOCardType.SURROUND)
                            {
                                switch (index)
                                {
                                    case 0:
                                        port.Label.Text = "Coax";
                                        break;
                                    case 1:
                                        port.Label.Text = "Optical";
                                        break;
                                    default:
                                        port.Label.Text = string.Empty;
                                        break;
                                }
                            }
                            else if (port.IONode.IoCardType.ToString().StartsWith("COBRANET"))
                            {
                                var labelText = string.Empty;
                                // Only pin 0 of an 8-port card, or pins 0 and 1 of a 16-port card,
                                // get text. For example, slot 1 pin 0 reads "S2-CnR1" on the left
                                // and "S2-CnT1" on the right; other pins get empty text.
                                if ((pcInfo.PortCount == 16 && ((index == 0) || (index == 1))) ||
                                    (((pcInfo.PortCount == 8) && (index == 0)) || (pcInfo.PortCount == 0)))
                                {
                                    labelText = "S" + (slot + 1) + "-" + (isLeft ? "CnR" : "CnT") + (index + 1);
                                }
                                port.Label.Text = labelText;
                            }
                            else if (PortHelper.IsAmplinkADATCardOut(port.IONode.IoCardType))
                            {
                                var labelText = string.Empty;
                                if (((pcInfo.PortCount == 8) && (index == 0)) || (pcInfo.PortCount == 0))
                                {
                                    // On OUTPUT and INOUTPUT nodes the AmpLink label is the fixed
                                    // "ESPLink ". Otherwise it carries slot and pin, e.g. slot 0
                                    // pin 0 gives "S1-ELK1".
                                    if (isOutput | isInOutput)
                                    {
                                        labelText = "ESPLink ";
                                    }
                                    else
                                    {
                                        labelText = "S" + (slot + 1) + "-" + "ELK" + (index + 1);
                                    }
                                }
                                port.Label.Text = labelText;
                            }
                            else if (port.IONode.IoCardType.ToString().StartsWith("DANTE"))
                            {
                                string labelText = "";
                                if ((pcInfo.PortCount == 16 && ((index == 0) || (index == 1))) ||
                                    (((pcInfo.PortCount == 8) && (index == 0)) || (pcInfo.PortCount == 0)))
                                {
                                    if (isOutput | isInOutput)
                                    {
                                        // The padding space sits on the side away from the port: "
                                        // Dante" on the left and "Dante " on the right.
                                        labelText = portInfo.Align == PortAlign.LEFT ? " Dante" : "Dante ";
                                    }
                                    else
                                    {
                                        labelText = "S" + (slot + 1) + "-" + "DNT" + (index + 1);
                                    }
                                }
                                port.Label.Text = labelText;
                            }
                            else
                            {
                                // Cards of other families label every pin, e.g. slot 0 pin 3 reads
                                // "S1-4".
                                port.Label.Text = $"S{slot + 1}-{index + 1}";
                            }
                        }

                        // Visibility follows the same pin rules as the labels, and a hidden port
                        // gets height 0 so it takes no room in the column. Surround only hides
                        // pins after the second; the first two keep their previous visibility and
                        // height.
                        if (port.IONode.IoCardType == IOCardType.SURROUND)
                        {
                            if ((index > 1) || (pcInfo.PortCount == 0))
                            {
                                port.Visible = false;
                                port.Height = 0.0F;
                            }
                        }
                        else if (port.IONode.IoCardType.ToString().StartsWith("COBRANET"))
                        {
                            // An 8-port card shows only pin 0 and a 16-port card pins 0 and 1. Any
                            // other count hides every pin. Shown ports are 10 high.
                            switch (pcInfo.PortCount)
                            {
                                case 8:
                                    port.Visible = index == 0;
                                    break;
                                case 16:
                                    port.Visible = (index == 0) || (index == 1);
                                    break;
                                default:
                                    port.Visible = false;
                                    break;
                            }
                            {
                                port.Height = port.Visible ? 10 : 0;
                            }
                        }
                        else if (PortHelper.IsAmplinkADATCardOut(port.IONode.IoCardType))
                        {
                            // AmpLink out cards show a single port, pin 0.
                            port.Visible = index == 0;
                            {
                                port.Height = port.Visible ? 10 : 0;
                            }
                        }
                        else if (port.IONode.IoCardType is IOCardType.DANTE_MODULE || port.IONode.IoCardType.ToString().StartsWith("DANTE"))
                        {
                            switch (pcInfo.PortCount)
                            {
                                case 8:
                                    port.Visible = index == 0;
                                    break;
                                case 16:
                                    port.Visible = (index == 0) || (index == 1);
                                    break;
                                default:
                                    port.Visible = false;
                                    break;
                            }
                            {
                                port.Height = port.Visible ? 10 : 0;
                            }
                        }
                        else
                        {
                            // Ports of any other card family are always shown at full height.
                            port.Visible = true;
                            port.Height = 10;
                        }
                    }
                    // slotPorts collects ports in slot-then-pin order, and this order becomes the
                    // final port order and PortIndex.
                    slotPorts.Add(port);
                }
            }

            // prune getting smaller...
            for (int i = targetPorts.Count - 1; -1 < i; --i)
            {
                // Each port still here was neither reused nor recreated. It is removed from the
                // node together with its label, and its IONode is removed from the graph document.
                // Walking backwards keeps RemoveAt from shifting entries not yet visited.
                NodePort port = targetPorts[i];
                targetPorts.RemoveAt(i);
                if (port.Label is not null)
                {
                    Remove(port.Label);
                }
                Remove(port);
                if (CompositeView is not null && CompositeView.GraphDoc is not null && port.IONode is not null)
                {
                    CompositeView.GraphDoc.Remove(port.IONode);

                }
            }


            var xPos = 0f;
            var yPos = 0f;
            // On the left, INPUT nodes start at BaseLocationInput and every other type starts at
            // BaseLocationRedlineInput. The right side starts at the output base location.
            if (isLeft)
            {
                if (TypeNumber == Nodes.TypeNumber.INPUT)
                {
                    xPos = BaseLocationInput.X;
                    yPos = BaseLocationInput.Y;
                }
                else
                {
                    xPos = BaseLocationRedlineInput.X;
                    yPos = BaseLocationRedlineInput.Y;
                }
            }
            else
            {
                xPos = basePos.X;
                yPos = basePos.Y;
            }
            // lastY starts one node height above yPos, so a node placed at yPos counts as directly
            // following it.
            var lastY = (yPos - GetBaseHeightIonode());
            // nodesHeight records each placed node with its Y position for the final shift pass.
            Dictionary<IONode, float> nodesHeight = new Dictionary<IONode, float>(slotPorts.Count);
            // currentChanCardChannelCount counts surround and DigitalStream nodes in a cycle of 1
            // to 8, with the ninth resetting to 1. A value of 1 marks the first node of each group
            // of eight. One counter is shared by both kinds.
            int currentChanCardChannelCount = 0;
            int directionalPorts = 0;
            int heightAdjusted = 0;
            for(int xc = 0; xc < slotPorts.Count; xc++)
            {
                var port = slotPorts[xc];
                // The prune step emptied targetPorts, so it is refilled here in slotPorts order.
                targetPorts.Add(port);
                if(port.IONode is not null)
                {
                    port.IONode.PortIndex = xc;
                    if (port.IONode.IoCardType == IOCardType.SURROUND)
                    {
                        currentChanCardChannelCount++;
                        if (currentChanCardChannelCount > 8)
                        {
                            currentChanCardChannelCount = 1;
                        }
                    }
                    else if (port.IONode is DigitalStream)
                    {
                        currentChanCardChannelCount++;
                        if (currentChanCardChannelCount > 8)
                        {
                            currentChanCardChannelCount = 1;
                        }
                    }
                }
                Add(port);
                if (port.Label is not null)
                {
                    Add(port.Label);
                }

                // Ports without an IONode are attached to the node but take no part in node
                // layout.
                if (port.IONode is not { } node)
                {
                    continue;
                }
                if (node.Location.IsEmpty)
                {
                    // Surround, COBRANET and DANTE nodes, and DigitalStream nodes on OUTPUT nodes,
                    // are placed only where the counter reads 1. The others stay unplaced, are not
                    // recorded for the height pass and skip the title banner step.
                    if ((port.IONode.IoCardType == IOCardType.SURROUND) && (currentChanCardChannelCount != 1))
                    {
                        continue;
                    }
                    if (port.IONode.IoCardType.ToString().StartsWith("COBRANET") && (currentChanCardChannelCount != 1))
                    {
                        continue;
                    }
                    if ((port.IONode.IoCardType.ToString().StartsWith("DANTE") && (currentChanCardChannelCount != 1)) ||
                        (TypeNumber == Nodes.TypeNumber.OUTPUT && port.IONode is DigitalStream && (currentChanCardChannelCount != 1)))
                    {
                        continue;
                    }
                    if (isOutput | isInOutput)
                    {
                        // Before the 4th, 8th and 12th placed node, 20 extra units are added to
                        // the offset. With node height h, the fifth placed node (directionalPorts
                        // 4) lands at yPos + 20 + 4h; no further gap follows after twelve.
                        switch (directionalPorts)
                        {   // every 4 ports make a new column.
                            case 4:
                            case 8:
                            case 12:
                                heightAdjusted = heightAdjusted + 20;
                                break;
                            default:
                                break;
                        }
                    }
                    // directionalPorts is post-incremented, so it counts only nodes that were
                    // placed.
                    node.Location = new PointF(xPos, heightAdjusted + yPos + (height * directionalPorts++));
                    nodesHeight.Add(node, node.Location.Y);
                    if (CompositeView is not null && CompositeView.GraphDoc is not null && node.Label is not null)
                    {
                        var baseLabelText = node.CreateLabelText();
                        if (node is DigitalStream dis)
                        {
                            // unique counts nodes of exactly this type, among the input nodes for
                            // listener streams or the output nodes otherwise, whose PinIndex is 0
                            // or less. Counting stops at this node, which gives its position from
                            // one: the third such stream is labelled with the base label text
                            // followed by " 3".
                            int unique = 0;
                            Type type;
                            var nodes = node is ListenerStream ? GetInputNodes() : GetOutputNodes();
                            foreach (AbstractNode n in nodes)
                            {
                                type = n.GetType();
                                if (type == node.GetType())
                                {
                                    if(((IONode)n).PinIndex <= 0)
                                    {
                                        unique++;
                                        if (node.Equals(n))
                                        {
                                            break;
                                        }
                                    }                                    
                                }
                            }
                            node.Label.Text = $"{baseLabelText} {unique}";
                            CompositeView.GraphDoc.Add(node, false);
                        }
                        else if (node.Label.Text.StartsWith(baseLabelText))
                        {
                            var nodes = CompositeView.GraphDoc.GetNodes(node.GetType());
                            var guess = baseLabelText + " " + (nodes.Length + 1);
                            node.MakeUniqueLabelText(CompositeView.GraphDoc, guess, nodes.Length + 1);
                            CompositeView.GraphDoc.Add(node);
                        }
                        else
                        {
                            // A label that no longer starts with the default text is kept as it
                            // is.
                            CompositeView.GraphDoc.Add(node, false);
                        }
                    }
                    lastY = node.Location.Y;
                }
                else
                {
                    // A node that already has a location is moved only when it is not one height
                    // below the previous node. It then goes to yPos plus its index in slotPorts
                    // times the height.
                    if ((lastY + height) != node.Location.Y)
                    {
                        node.Location = new PointF(xPos, yPos + (height * slotPorts.IndexOf(port)));
                    }
                    lastY = node.Location.Y;
                    nodesHeight.Add(node, node.Location.Y);
                }
                // On Redline and Inferno nodes, every IONode that reaches this point has its
                // banner color refreshed.
                if(IsRedline() || IsInferno())
                {
                    node.SetTitleBannerColor();
                }
            }
            // Port indices are renumbered to match the new order in targetPorts.
            NodePort.ReindexPorts(targetPorts);
            var sortedNodes = new List<KeyValuePair<IONode, float>>(nodesHeight);
            // Recorded nodes are sorted by NodeHeightComparer and then shifted down: each surround
            // or DigitalStream node adds 110 to the offset for the nodes after it. For example,
            // with nodes at yPos and yPos+40 and the first a DigitalStream, the second moves to
            // yPos+150. A node exactly at yPos is never shifted.
            sortedNodes.Sort(new NodeHeightComparer());
            float heightAdjustor = 0;
            foreach (KeyValuePair<IONode, float> item in sortedNodes)
            {
                IONode node = item.Key;
                float current = item.Value;
                node.Location = new PointF(xPos, current == yPos ? yPos : current + heightAdjustor);
                if (node.IoCardType == IOCardType.SURROUND)
                {
                    heightAdjustor += 110;
                }
                if (node is DigitalStream)
                {
                    heightAdjustor += 110;
                }
            }
            // Port shapes are updated once every port is in place. The bypass flag set at the
            // start is then cleared under the same check.
            UpdatePortShape();
            if (CompositeView is not null && CompositeView.GraphDoc is not null && ExpansionCardFactory.Instance.SupportsChannelGroupMove(this))
            {
                CompositeView.GraphDoc.BypassLinkedIOBlocks = false;
            }
        }

        /// <summary>
        /// Assigns row indices, labels and node titles to the ports of one expansion slot and
        /// splices them into LeftPorts and RightPorts. startInIndex and startOutIndex are where
        /// numbering begins. inPortIndex and outPortIndex receive what ReindexPorts returns for
        /// each side, or keep the start values when that side has no ports.
        /// </summary>
        protected void IndexSlotPorts(int slotIndex,
                                                int startInIndex,
                                      int startOutIndex,
                                      out int inPortIndex,
                                      out int outPortIndex)
        {
            NodePort port;
            bool isChannelCard = expansionCardManager.IsChannelCard(slotIndex);
            bool isAESCard = expansionCardManager.IsAESCard(slotIndex);
            bool isUsbCard = expansionCardManager.IsUsbCard(slotIndex);
            bool isVoIPCard = expansionCardManager.IsVoIPCard(slotIndex);
            bool isPstnCard = expansionCardManager.IsPstnCard(slotIndex);
            bool isVoIP = expansionCardManager.IsVoIPCard(slotIndex);
            bool isHiding = expansionCardManager.IsNodeHiding(slotIndex);
            bool singlePortPerStream = expansionCardManager.UsesSinglePortPerStream(slotIndex);
            inPortIndex = startInIndex;
            outPortIndex = startOutIndex;

            // Either array may be null. Each side is handled only when its array is non-null and
            // non-empty.
            expansionCardManager.GetPorts(slotIndex,out var inputPorts, out var outputPorts);

            // interesting scenarios;

            // 1) node is input only card - e.g. zone mix (only outputs used)
            // 2) node has no ports

            if ((inputPorts == null) && (outputPorts == null))
            {
                // With no ports on either side, the out values keep their start indices and
                // nothing else changes.
                return;
            }

            NodePort prevInPort = null;
            NodePort prevOutPort = null;
            // inPortLimit and outPortLimit are the ports that follow this slot on each side. The
            // slot's first port is inserted before them, so this slot stays in order among the
            // others.
            NodePort inPortLimit = expansionCardManager.GetNextPort(slotIndex, PortAlign.LEFT);
            NodePort outPortLimit = expansionCardManager.GetNextPort(slotIndex, PortAlign.RIGHT);

            // Left and Top are set to 0 while labels are laid out, so bounds are computed from the
            // node origin. Both are restored before returning.
            var savePosition = (left: Left, top: Top);
            Left = 0;
            Top = 0;
            string inPortLabelText;
            // bypassProjectViewUpdates is saved here and written back at the end.
            bool saveJumpNotifyFlag = bypassProjectViewUpdates;
            string titleAppendInput = string.Empty; 
            string titleAppendOutput = string.Empty;
            // Title suffixes give the slot number counted from one, e.g. slotIndex 0 gives "
            // [S1]". When the card has inputs, the output suffix uses the next number, "  [S2]".
            // Redline and Inferno nodes get no suffix.
            if (!IsRedline() && !IsInferno())
            {
                titleAppendInput = "  [S" + (slotIndex + 1) + "]";
                if (inputPorts != null && inputPorts.Length > 0)
                {
                    titleAppendOutput = "  [S" + (slotIndex + 2) + "]";
                }
                else
                {
                    titleAppendOutput = "  [S" + (slotIndex + 1) + "]";
                }
            }
            if (inputPorts != null && inputPorts.Length > 0)
            {
                int channelIndex = 0;
                IONode node = inputPorts[0].IONode;
                if (node != null)
                {
                    // channelIndex is the display index of the first input's IONode, and each
                    // port's channel adds its pin index to it.
                    channelIndex = expansionCardManager.GetDisplayIndex(node);
                }
                // Inputs are numbered from startInIndex, and the result becomes inPortIndex.
                inPortIndex = NodePort.ReindexPorts(inputPorts, inPortIndex);

                int channelCardPort = 1;
                inPortLabelText = "Input ";
                foreach (NodePort portIn in inputPorts)
                {
                    port = portIn;
                    if (port.Visible)
                    {
                        int pin = 0;
                        if (port.IONode != null)
                        {
                            pin = port.IONode.PinIndex;
                        }

                        // For example, channelIndex 1 and pin 2 give channel 3, which an AES card
                        // shows as " AES 3-4 ".
                        int channel = channelIndex + pin;
                        if (isAESCard)
                        {
                            inPortLabelText = " AES " + channel +"-" + (channel + 1) + " ";
                        }
                        else if (isUsbCard)
                        {
                            inPortLabelText = " USB";
                        }
                        else if (isPstnCard)
                        {
                            inPortLabelText = " PSTN";
                        }
                        else if (isVoIPCard)
                        {
                            inPortLabelText = " VoIP " + (pin+1);
                        }
                        else if (port.IONode is Input)
                        {
                            inPortLabelText = " " + channel;
                        }
                        else
                        {
                            // Other cards take their label from the factory. channelCardPort
                            // counts up from 1, but only for visible ports that reach this branch.
                            inPortLabelText = ExpansionCardFactory.Instance.GetNodePortLabel(channelCardPort++, port.IONode);
                        }

                        // The label width is measured on a throwaway NodePortLabel holding the new
                        // text. The label box is then placed 2 units right of the port.
                        float width = new NodePortLabel { Text = inPortLabelText }.Bounds.Width;
                        port.Label.Position = new PointF(5, port.Label.Position.Y);
                        port.Label.Bounds = new RectangleF
                        (
                            Left + port.Right + 2,
                            Top + port.Top - 2,
                            width,
                            port.Label.Height
                        );
                        port.Label.Position = new PointF(Left, Top);
                        port.Label.Text = inPortLabelText;
                        Add(port.Label);
                    }

                    // Each port is inserted after the previous one, and the first before
                    // inPortLimit. This keeps the slot's ports together in LeftPorts and in the
                    // node's child order. prevInPort advances only when an insert succeeds; when
                    // the anchor is missing, the port is appended and the next port tries the same
                    // anchor again.
                    if (prevInPort != null)
                    {
                        int index = LeftPorts.IndexOf(prevInPort);
                        if (index > -1)
                        {
                            LeftPorts.Insert(index + 1, port);
                            InsertAfter(prevInPort, port);
                            prevInPort = port;
                        }
                        else
                        {
                            LeftPorts.Add(port);
                            Add(port);
                        }
                    }
                    else if (inPortLimit != null)
                    {
                        int index = LeftPorts.IndexOf(inPortLimit);
                        if (index > -1)
                        {
                            LeftPorts.Insert(index, port);
                            InsertBefore(inPortLimit, port);
                            prevInPort = port;
                        }
                        else
                        {
                            LeftPorts.Add(port);
                            Add(port);
                        }
                    }
                    else
                    {
                        LeftPorts.Add(port);
                        Add(port);
                    }

                    if (port.Visible)
                    {
                        // After insertion the label is placed again, this time 2 units below the
                        // port top, and re-added.
                        port.Label.Bounds = new RectangleF
                                                (
                                                   Left + port.Right + 2,
                                        Top + port.Top + 2,
                                                   port.Label.Width,
                                                   port.Label.Height
                                                );
                        Add(port.Label);
                    }

                    // set the port index (row) and the channel (zero indexed);
                    var nodeIn = port.IONode;
                    if (nodeIn != null) // being defensive
                    {
                        // PortIndex mirrors the row that ReindexPorts gave the port.
                        nodeIn.PortIndex = port.Index;

                        // only the channel boss cards get this
                        if (isChannelCard && !(isVoIP || isHiding))
                        {
                            // For example, channelIndex 1, pin 0 and slot 0 give the title "Input
                            // 1  [S1]". The label string is reset to "Input" plus the channel only
                            // while it still contains the port label text just built.
                            nodeIn.TitleString = "Input "
                                              + (channelIndex + port.IONode.PinIndex)
                                              + titleAppendInput;
                            nodeIn.SetTitleTextColor(Color.Black);
                            if (nodeIn.LabelString.Contains(inPortLabelText))
                            {
                                nodeIn.LabelString = "Input " + (channelIndex + port.IONode.PinIndex);
                            }
                        }
                    }
                }
            }

            if (outputPorts != null && outputPorts.Length > 0)
            {
                int channelIndex = 0;
                IONode node = outputPorts[0].IONode;
                if (node != null)
                {
                    channelIndex = expansionCardManager.GetDisplayIndex(node);
                }
                // Outputs are numbered from startOutIndex, and the result becomes outPortIndex.
                outPortIndex = NodePort.ReindexPorts(outputPorts, outPortIndex);

                int channelCardPort = 1;
                IONode nodeOut;
                inPortLabelText = "Output ";
                foreach (NodePort portOut in outputPorts)
                {
                    port = portOut;
                    if (port.Visible)
                    {
                        // Cards with one port per stream get a fixed label: "AmpLink " on Inferno,
                        // new Redline or CSP devices, and "ESPLink " elsewhere. In that case
                        // inPortLabelText stays "Output ".
                        if (singlePortPerStream)
                        {
                            port.Label.Text = IsInferno() || IsNewRedline() || IsCspDevice() ? "AmpLink " : "ESPLink ";
                        }
                        else
                        {
                            int pin = 0;
                            if (port.IONode != null)
                            {
                                pin = port.IONode.PinIndex;
                            }

                            int channel = channelIndex + pin;

                            if (isAESCard)
                            {
                                // Output texts end with a space instead of starting with one,
                                // since these labels sit to the left of the port.
                                inPortLabelText = " AES " + channel + "-" + (channel + 1) + " ";
                            }
                            else if (isUsbCard)
                            {
                                inPortLabelText = "USB ";
                            }
                            else if (isPstnCard)
                            {
                                inPortLabelText = "PSTN ";
                            }
                            else if (isVoIPCard)
                            {
                                inPortLabelText = "VoIP " + (pin + 1) + " ";
                            }
                            else if (port.IONode is Output)
                            {
                                inPortLabelText = channel + " ";
                            }
                            else
                            {
                                inPortLabelText = ExpansionCardFactory.Instance.GetNodePortLabel(channelCardPort++, port.IONode);
                            }

                            float width = new NodePortLabel { Text = inPortLabelText }.Bounds.Width;
                            port.Label.Position = new PointF(5, port.Label.Position.Y);
                            port.Label.Bounds = new RectangleF
                            (
                                Left + port.Right + 2,
                                Top + port.Top - 2,
                                width,
                                port.Label.Height
                            );
                            port.Label.Position = new PointF(Left, Top);
                            port.Label.Text = inPortLabelText;
                        }
                        Add(port.Label);
                    }

                    if (prevOutPort != null)
                    {
                        int index = RightPorts.IndexOf(prevOutPort);
                        if (index > -1)
                        {
                            RightPorts.Insert(index + 1, port);
                            InsertAfter(prevOutPort, port);

                            prevOutPort = port;
                        }
                        else
                        {
                            RightPorts.Add(port);
                            Add(port);
                        }
                    }
                    else if (outPortLimit != null)
                    {
                        int index = RightPorts.IndexOf(outPortLimit);
                        if (index > -1)
                        {
                            RightPorts.Insert(index, port);
                            InsertBefore(outPortLimit, port);

                            prevOutPort = port;
                        }
                        else
                        {
                            RightPorts.Add(port);
                            Add(port);
                        }
                    }
                    else
                    {
                        RightPorts.Add(port);
                        Add(port);
                    }

                    if (port.Visible)
                    {
                        // A port still at the origin gets bounds just right of the main base
                        // bounds, with rows 4 units apart. For example, Index 2 and Height 10 give
                        // y = 4 + 20 + 8 = 32.
                        if (port.Location.X == 0 && port.Location.Y == 0)
                        {
                            RectangleF mainBounds = GetPortBaseBounds();
                            const int portSpacing = 4;
                            float y = portSpacing + port.Index * port.Height + (port.Index * portSpacing);
                            port.Bounds = new RectangleF(mainBounds.Width + 1, y, port.Width, port.Height);
                        }

                        // The label's right edge is set 2 units left of the port.
                        float labelLeft = port.Left - 2 - port.Label.Width;
                        float labelTop = port.Top - 2;
                        port.Label.Bounds = new RectangleF(labelLeft, labelTop, port.Label.Width, port.Label.Height);

                        Add(port.Label);
                    }

                    // set the port index (row) and the channel (zero indexed);
                    nodeOut = port.IONode;
                    if (nodeOut != null)  // being defensive
                    {
                        nodeOut.PortIndex = port.Index;

                        // only the channel boss cards get this
                        if (isChannelCard && !(isVoIP || isHiding))
                        {

                            nodeOut.TitleString = "Output "
                                              + (channelIndex + port.IONode.PinIndex)
                                              + titleAppendOutput;
                            nodeOut.SetTitleTextColor(Color.Black);
                            // inPortLabelText holds the last output label text here, or "Output "
                            // for single-port-per-stream cards.
                            if (nodeOut.LabelString.Contains(inPortLabelText))
                            {
                                nodeOut.LabelString = "Output " + (channelIndex + port.IONode.PinIndex);
                            }
                        }
                    }
                }
            }

            bool jumpNotify = false;
            // The jump is measured before Left and Top are restored. A debug message is logged
            // only when either ended at a nonzero value that differs from the saved one; both are
            // restored either way.
            float jumpX = Left - savePosition.left;
            float jumpY = Top - savePosition.top;
            if (Left != savePosition.left)
            {
                // don't notify on overly common setting of x to zero
                if (Left != 0)
                {
                    jumpNotify = true;
                }
                Left = savePosition.left;
            }
            if (Top != savePosition.top)
            {
                // don't notify on overly common setting of y to zero
                if (Top != 0)
                {
                    jumpNotify = true;
                }
                Top = savePosition.top;
            }
            if (jumpNotify)
            {
                ApplicationLog.Debug("Node Jumped (" + jumpX + ", " + jumpY + ") in NetworkNode.IndexSlotPorts");
            }
            bypassProjectViewUpdates = saveJumpNotifyFlag;
        }
    }
}
