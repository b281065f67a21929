/*
 * Builds port labels for a CRR node's links and its Dante peers, saves and rebuilds the node's
 * graph links around a change in its port layout, and writes the node's properties out as a
 * netlist string. BackupCurrentLinks_v5_03 stores copies of each port's links in
 * deserializeLeftPortInfo and deserializeRightPortInfo, keyed by port index, with a descriptor
 * from GetLeftPortInfo_v5_03 or GetRightPortInfo_v5_03. RestoreLinks_v5_03 later computes each
 * current port's descriptor with GetLeftPortInfo or GetRightPortInfo and reattaches the saved
 * links of the matching entry, so a backup must come before the ports change and the restore
 * after. The two _v5_03 lookups walk the port layout in drawing order, counting positions until
 * they reach the requested index. SerializeNetList joins property values into brace-delimited
 * sections and then reads its own output back into the properties.
 */
#region Headers
using System;
using System.Collections.Generic;
using System.Linq;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Newtonsoft.Json.Linq;
#endregion Headers

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable { 
        #region Public Methods
        /// <summary>
        /// Takes the group and room numbers from crrNode, not from this instance, and appends the
        /// port label with every "RC" and " Out" removed. For example, group 0, room 5 and port "RC
        /// Mics Out" give "0.5" plus " Mics", which is "0.5 Mics". The space before "Mics" is left
        /// over from the "RC " prefix.
        /// </summary>
        public string CreateRxPortLabel(CRR crrNode, NodePort port)
        {
            string aes67OutTriggerLabel = crrNode.GetProperty(PROP_RC_GROUP_NUMBER).GetValue() + "." +
            crrNode.GetProperty(PROP_ROOM_NUMBER).GetValue();
            // Only the letters "RC" are removed here, so the space after them stays and becomes
            // the separator. A label such as "RC1 Out" becomes "1", which joins straight onto the
            // room number as "0.51".
            string portLabel = port.Label.Text.Replace("RC", string.Empty);
            portLabel = portLabel.Replace(" Out", string.Empty);
            aes67OutTriggerLabel += portLabel;

            return aes67OutTriggerLabel;
        }

		/// <summary>
		/// Used to generate a PORT name label for the crr node in a LINKED audio route (not a coupler connection - separated by a '.' rather than a ':').
		/// Such link looks like 012.5 RC1 C where 12.5 relates to the specific RC group and room and RC1 is the label of the crr node port being linked to.
		/// </summary>
		/// <param name="port"></param>
		/// <returns></returns>
		public override string GetPortLabelForLinkedAudioRoute(NodePort port)
		{
            // If the port's parent is not a CRR node, the port's own label is returned unchanged.
            CRR crrNode = port.ParentNode as CRR;
            if (crrNode == null)
			{
                return port.Label.Text;
			}
            String label = crrNode.GetProperty(PROP_RC_GROUP_NUMBER).GetValue() + "." + crrNode.GetProperty(PROP_ROOM_NUMBER).GetValue();
            string portLabel = port.Label.Text;
            // This removes "RC " together with its space, and a single space is added back below.
            // For "RC Mics Out" this gives the same "0.5 Mics" as CreateRxPortLabel. For "RC1
            // Out", however, the result is "0.5 RC1" rather than "0.51".
            portLabel = portLabel.Replace("RC ", string.Empty);
            portLabel = portLabel.Replace(" Out", string.Empty);
            label += " " + portLabel;
            return label;
        }

		/// <summary>
		/// Follows the same rules as CreateRxPortLabel, but reads the group and room numbers from
		/// this node instead of from the port's parent. UpdateDanteLabels uses it to build the
		/// label for each Dante channel.
		/// </summary>
		public string CreateDanteTxPortLabel(NodePort crrPort)
        {
            string portLabel;
            string groupNumber = GetProperty(PROP_RC_GROUP_NUMBER).GetValue() + "." + GetProperty(PROP_ROOM_NUMBER).GetValue();
            portLabel = crrPort.Label.Text.Replace("RC", string.Empty);
            portLabel = portLabel.Replace(" Out", string.Empty);
            return groupNumber + portLabel;
        }

        /// <summary>
        /// Update the Dante labels if the room number has changed
        /// </summary>
        /// <param name="renumberPeers">Renumbered rooms</param>
        public void UpdateDanteLabels(Dictionary<int, int> renumberPeers)
        {
            // The property value is cast directly to int, so it must hold a boxed int. The method
            // returns early unless this room's number appears among the new numbers, which are the
            // values of renumberPeers. The old numbers, which are the keys, are not checked.
            int roomNumber = (int)GetPropertyValue(PROP_ROOM_NUMBER);

            if (!renumberPeers.Values.Any(newNumber => newNumber == roomNumber))
                return;

            // Dante channels map onto consecutive right ports, starting at the first RCMicsOut
            // port. Channel i takes the label of the right port at danteStartIndex + i, so a peer
            // with more channels than there are ports after that point would index past the end of
            // the right-port list.
            int danteStartIndex = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut);
            foreach (SPModuleNode peerNode in FindDanteTxAndPeerRx())
            {
                if (peerNode is DanteTx)
                {
                    DanteTx danteTx = peerNode as DanteTx;
                    if (danteTx != null)
                        for (int portIndex = 0; portIndex < danteTx.InputCount; portIndex++)
                        { 
                            string groupLabel = CreateDanteTxPortLabel(GetRightPort(danteStartIndex + portIndex));
                            // The trigger property name is PropTriggerLabel followed by the
                            // 1-based channel number. For example, portIndex 0 gives
                            // PropTriggerLabel + "1".
                            string danteTriggerLabel = PropTriggerLabel + (portIndex + 1).ToString();
                            CreatorProperty danteTriggerProp = danteTx.GetProperty(danteTriggerLabel);
                            // A peer that has no property with this name is skipped without an
                            // error.
                            if (danteTriggerProp != null)
                                danteTriggerProp.SetValue(groupLabel);
                        }
                }
                else if (peerNode is DanteRx)
                {
                    // Receivers are labelled by their output count, while transmitters are
                    // labelled by their input count. Both use the same port-to-channel mapping.
                    DanteRx danteRx = peerNode as DanteRx;
                    if (danteRx != null)
                        for (int portIndex = 0; portIndex < danteRx.OutputCount; portIndex++)
                        { 
                            string groupLabel = CreateDanteTxPortLabel(GetRightPort(danteStartIndex + portIndex));
                            string danteTriggerLabel = PropTriggerLabel + (portIndex + 1).ToString();
                            CreatorProperty danteTriggerProp = danteRx.GetProperty(danteTriggerLabel);
                            if (danteTriggerProp != null)
                                danteTriggerProp.SetValue(groupLabel);
                        }
                }
            }
        }

        /// <summary>
        /// Starts from empty backup dictionaries, so only the links present at this call are saved.
        /// A port is saved only when a v5_03 descriptor exists for its index, no entry is stored
        /// yet for that index, and it has at least one qualifying link. Ports that are not saved
        /// keep their links even when clearLinks is true.
        /// </summary>
        public void BackupCurrentLinks_v5_03(bool clearLinks)
        {
            deserializeLeftPortInfo.Clear();
            deserializeRightPortInfo.Clear();
            
            foreach (NodePort port in LeftPorts)
            {
                List<GraphLink> links = new List<GraphLink>();
                // Only links with a target port are copied for input ports. Each saved link is a
                // shallow copy, so removing the port's links later leaves the saved copies in
                // place.
                foreach (var link in port.Links)
                {
                    if (link.ToPort != null)
                    {
                        GraphLink oldLink = (GraphLink)link;
                        GraphLink newLink = oldLink.CreateShallowCopy(); 
						// The copy keeps the original's source port, which is the far end. The
						// near end, ToNodePort, is assigned again by RestoreLinks_v5_03 when it
						// reattaches the link to the matching new port.
						newLink.FromNodePort = oldLink.FromNodePort;
                        links.Add(newLink);
                    }
                }

                CrrIOInfo info = new CrrIOInfo();
                // The descriptor is computed with the v5_03 layout, so it describes the port as it
                // is laid out at this moment. RestoreLinks_v5_03 matches it by type, type index,
                // room and channel rather than by index.
                info = GetLeftPortInfo_v5_03(port.Index);
                if ((info != null) && (!deserializeLeftPortInfo.ContainsKey(port.Index)) && (0 < links.Count))
                {
                    info.Links = links;

                    deserializeLeftPortInfo.Add(port.Index, info);
                    // Links are cleared only after a copy has been stored, so clearing never drops
                    // links that were not saved.
                    if (clearLinks)
                        port.ClearLinks();
                }
            }

            // Output ports are handled the same way, but with the roles reversed. Links are kept
            // when they have a source port, and the copy keeps ToNodePort, the far end, while
            // FromNodePort is assigned during restore.
            foreach (NodePort port in RightPorts)
            {
                List<GraphLink> links = new List<GraphLink>();
                foreach (var link in port.Links)
                {
                    if (link.FromPort != null)
                    {
                        GraphLink oldLink = (GraphLink)link;
                        GraphLink newLink = oldLink.CreateShallowCopy();
                        newLink.ToNodePort = oldLink.ToNodePort;
                        links.Add(newLink);
                    }
                }

                CrrIOInfo info = new CrrIOInfo();
                info = GetRightPortInfo_v5_03(port.Index);
                if ((info != null) && (!deserializeRightPortInfo.ContainsKey(port.Index)) && (0 < links.Count))
                {
                    info.Links = links;

                    deserializeRightPortInfo.Add(port.Index, info);
                    if (clearLinks)
                        port.ClearLinks();
                }
            }
        }

        /// <summary>
        /// Re-created all CRR links that was saved in dictionaries.
        /// </summary>
		public void RestoreLinks_v5_03(bool isWizardShowing)
        {
            int portLimit;

            // Rebuild 'to' links
            if (isWizardShowing && (0 < (int)GetProperty(PROP_ROOM_NUMBER).GetValue()))
            {
                portLimit = FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChainPreAec);
            }
            else
            {
                portLimit = LeftPorts.Count-1;
            }

            for (int index = 0; index <= portLimit; index++)
            {
                NodePort port = LeftPorts[index];
                CrrIOInfo newInfo = new CrrIOInfo();
                // The current descriptor comes from GetLeftPortInfo, the layout after the change,
                // while the saved ones came from GetLeftPortInfo_v5_03.
                newInfo = GetLeftPortInfo(port.Index);
                if (newInfo != null)
                {
                    // Index, label name and SourceType are not compared, so links follow a port
                    // whose position changed. For example, if a mic is added, Program L moves from
                    // index 3 to 4 but still matches (Program, 1, room 0, "L"). Mono and
                    // stereo-left ports also match each other. When nothing matches,
                    // FirstOrDefault returns a default pair whose Value is null.
                    KeyValuePair<int, CrrIOInfo> savedInfo = deserializeLeftPortInfo.FirstOrDefault(info => 
                        info.Value.PortType         == newInfo.PortType &&
                        info.Value.TypeIndex        == newInfo.TypeIndex &&
                        info.Value.RoomNumber       == newInfo.RoomNumber &&
                        info.Value.Channel          == newInfo.Channel);
                    if (savedInfo.Value != null)
                    {
                        foreach (GraphLink link in savedInfo.Value.Links)
                        {
                            // A saved link is re-added only when its far-end node can still be
                            // found by ID. Links to nodes that no longer exist are dropped without
                            // an error.
                            if (IDEForm.Instance.FindNodeFromID(link.FromAbstractNode.NodeID) != null)
                            {
                                // The saved copy is attached to the new port and added to the
                                // links layer of its graph document. The same link object is
                                // reused rather than copied again, so calling restore a second
                                // time with the same backup would re-add those same objects.
                                link.ToNodePort = port;
                                link.ToAbstractNode.View.GraphDoc.LinksLayer.Add(link);
                            }
                        }
                    }
                }
            }

            // Rebuild 'from' links
            if (isWizardShowing && (0 < (int)GetProperty(PROP_ROOM_NUMBER).GetValue()))
            {
                // The right side uses the same wizard rule as the left, but stops at the first
                // RCAMMSumPreAec port.
                portLimit = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSumPreAec);
            }
            else
            {
                portLimit = RightPorts.Count - 1;
            }

            for (int index = 0; index <= portLimit; index++)
            {
                NodePort port = RightPorts[index];
                CrrIOInfo newInfo = new CrrIOInfo();
                newInfo = GetRightPortInfo(port.Index);
                if (newInfo != null)
                {
                    KeyValuePair<int, CrrIOInfo> savedInfo = deserializeRightPortInfo.FirstOrDefault(info =>
                        info.Value.PortType         == newInfo.PortType &&
                        info.Value.TypeIndex        == newInfo.TypeIndex &&
                        info.Value.RoomNumber       == newInfo.RoomNumber &&
                        info.Value.Channel          == newInfo.Channel);
                    if (savedInfo.Value != null)
                    {
                        foreach (GraphLink link in savedInfo.Value.Links)
                        {
                            if (IDEForm.Instance.FindNodeFromID(link.ToAbstractNode.NodeID) != null)
                            {
                                link.FromNodePort = port;
                                link.FromAbstractNode.View.GraphDoc.LinksLayer.Add(link);
                            }
                        }
                    }
                }
            }
            // This clears LeftPortInfo and RightPortInfo. The backup dictionaries filled by
            // BackupCurrentLinks_v5_03 are left as they are until the next backup clears them.
            LeftPortInfo.Clear();
            RightPortInfo.Clear();
        }

        /// <summary>
        /// Walks the input layout in drawing order, using actualNumberOfPorts as the position being
        /// described, and returns as soon as it equals inIndex. The order is Mics Mix at 0, one Mic
        /// per ActualCountOfMic, Program (one port, or two if stereo) when enabled, Far End inputs,
        /// AMM Chain, and then groups for each room. Example: 2 mics, stereo program and one mono
        /// telecon give 0 Mics Mix, 1–2 Mic, 3–4 Program L/R, 5 Far End, 6 AMM Chain and 7 the
        /// first RC Mics.
        /// </summary>
        public CrrIOInfo GetLeftPortInfo_v5_03(int inIndex)
        {
            int actualNumberOfPorts = 0;

            if (inIndex == actualNumberOfPorts)
                return new CrrIOInfo { PortType = CrrPortType.MicsMix, LabelName = "Mics Mix", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = inIndex };

            if (0 < ActualCountOfMic)
            {
                for (int count = 0; count < ActualCountOfMic; count++)
                {
                    actualNumberOfPorts++;

                    if (inIndex == actualNumberOfPorts)
                        return new CrrIOInfo { PortType = CrrPortType.Mic, LabelName = "Mic", TypeIndex = count + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = inIndex };
                }
            }

            // The value is converted to a string and parsed, so the property must render as "True"
            // or "False", or bool.Parse throws.
            if (bool.Parse(GetProperty(PROP_PRG_ENABLE).GetValue().ToString()))
            {
                if (!bool.Parse(GetProperty(PROP_PRG_SRC).GetValue().ToString()))
                {
                    actualNumberOfPorts++;

                    if (inIndex == actualNumberOfPorts)
                        return new CrrIOInfo { PortType = CrrPortType.Program, LabelName = LBL_PRG, TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = inIndex };
                }
                else
                {
                    actualNumberOfPorts++;

                    if (inIndex == actualNumberOfPorts)
                        return new CrrIOInfo { PortType = CrrPortType.Program, LabelName = LBL_PRG, TypeIndex = 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = inIndex };

                    actualNumberOfPorts++;

                    if (inIndex == actualNumberOfPorts)
                        return new CrrIOInfo { PortType = CrrPortType.Program, LabelName = LBL_PRG, TypeIndex = 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = inIndex };
                }
            }

            // The list is split on commas and indexed by telecon number, so it needs at least
            // CountOfTelecon entries. Each entry that IsStereo accepts takes two ports (L then R)
            // instead of one.
            string[] telSrcList = GetProperty(PROP_TEL_SRC_LIST).GetValue().ToString().Split(',');

            if (0 < CountOfTelecon)
            {
                for (int count = 0; count < CountOfTelecon; count++)
                {
                    if (!IsStereo(telSrcList[count]))
                    {
                        actualNumberOfPorts++;

                        if (inIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.FarEndIn, LabelName = LBL_FAR_END, TypeIndex = count + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = inIndex };
                    }
                    else
                    {
                        actualNumberOfPorts++;

                        if (inIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.FarEndIn, LabelName = LBL_FAR_END, TypeIndex = count + 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = inIndex };

                        actualNumberOfPorts++;

                        if (inIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.FarEndIn, LabelName = LBL_FAR_END, TypeIndex = count + 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = inIndex };
                    }
                }
            }

            {
                // draw AMM Chain port
                actualNumberOfPorts++;

                if (inIndex == actualNumberOfPorts)
                    return new CrrIOInfo { PortType = CrrPortType.RCAMMChain, LabelName = "AMM Chain", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = inIndex };

                {
                    // Room groups are not derived from properties. They are read from the existing
                    // left-port labels. The room number is parsed from the label at the current
                    // position, and the label after it decides whether a PreMics port is present
                    // and whether NonMics is stereo. A group can therefore take from 3 ports
                    // (Mics, NonMics, Chain) up to 5 (Mics, PreMics, NonMics L, NonMics R, Chain).
                    do
                    {
                        actualNumberOfPorts++;

                        int roomNum = GetRoomNumberFromPortLabel(LeftPorts[actualNumberOfPorts].Label.Text);
                        if (inIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.RCMicsIn, LabelName = AddRoomNumberToRcPortsLabel("RC Mics", roomNum), TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNum, Index = inIndex };

                        // This reads the port one past the current position, so the labels must
                        // keep the full room-group shape through the end of the list, or the
                        // lookup indexes past LeftPorts.
                        if (LeftPorts[actualNumberOfPorts + 1].Label.Text.EndsWith("PreMics"))
                        {
                            actualNumberOfPorts++;
                            if (inIndex == actualNumberOfPorts)
                                return new CrrIOInfo { PortType = CrrPortType.RCPreMicsIn, LabelName = AddRoomNumberToRcPortsLabel("RC PreMics", roomNum), TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNum, Index = inIndex };
                        }

                        // A following label that ends in "L" marks stereo NonMics, which takes two
                        // ports. Any other label means a single mono port.
                        if (!LeftPorts[actualNumberOfPorts + 1].Label.Text.EndsWith("L"))
						{
                            actualNumberOfPorts++;
                            if (inIndex == actualNumberOfPorts)
                                return new CrrIOInfo { PortType = CrrPortType.RCNonMicsIn, LabelName = AddRoomNumberToRcPortsLabel("RC NonMics", roomNum), TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNum, Index = inIndex };
						}
                        else
                        {
                            actualNumberOfPorts++;
                            if (inIndex == actualNumberOfPorts)
                                return new CrrIOInfo { PortType = CrrPortType.RCNonMicsIn, LabelName = AddRoomNumberToRcPortsLabel("RC NonMics L", roomNum), TypeIndex = 0, SourceType = "S", Channel = "L", RoomNumber = roomNum, Index = inIndex };

                            actualNumberOfPorts++;
                            if (inIndex == actualNumberOfPorts)
                                return new CrrIOInfo { PortType = CrrPortType.RCNonMicsIn, LabelName = AddRoomNumberToRcPortsLabel("RC NonMics R", roomNum), TypeIndex = 0, SourceType = "S", Channel = "R", RoomNumber = roomNum, Index = inIndex };
                        }

                        actualNumberOfPorts++;

                        if (inIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.RCChainIn, LabelName = AddRoomNumberToRcPortsLabel("RC Chain", roomNum), TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNum, Index = inIndex };
                    }
                    while (actualNumberOfPorts < LeftPorts.Count);
                }
            }
            // Reached when inIndex is past every position counted, including a negative index. In
            // that case BackupCurrentLinks_v5_03 does not save the port.
            return null;
        }

        /// <summary>
        /// Walks the output layout in drawing order, like the left-side lookup. The first block
        /// depends on PROP_AECREF_SPEAKER_ZONE. When it is false, the order is AEC Ref at 0, Front
        /// (one port, or two if stereo) when enabled, and one Overhead per Voicelift. When it is
        /// true, Front starts at 0 and is followed by AEC Ref F, then an Overhead and AEC Ref pair
        /// per Voicelift. After that come Aux, Far End outputs, AMM Sum, and this room's RC ports.
        /// </summary>
        public CrrIOInfo GetRightPortInfo_v5_03(int outIndex)
        {
            int actualNumberOfPorts = 0;

            // Draws in order of AEC Ref, Front Spkr, Overhead Spkr A, AEC Ref A, AMM Sum

            if (!bool.Parse(GetProperty(PROP_AECREF_SPEAKER_ZONE).GetValue().ToString()))
            {
                if (outIndex == actualNumberOfPorts)
                    return new CrrIOInfo { PortType = CrrPortType.AECRef, LabelName = "AEC Ref", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };

                if (bool.Parse(GetProperty(PROP_FRONT_ENABLE).GetValue().ToString()))
                {
                    if (!bool.Parse(GetProperty(PROP_FRONT_SRC).GetValue().ToString()))
                    {
                        actualNumberOfPorts++;

                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                    }
                    else
                    {
                        actualNumberOfPorts++;

                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = outIndex };

                        actualNumberOfPorts++;

                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = outIndex };
                    }
                }
				// Maintaining a check on the CountofVoicelift
				if (0 < CountOfVoicelift)
				{
					for (int phoneCount = 0; phoneCount < CountOfVoicelift; phoneCount++)
					{
						actualNumberOfPorts++;

						if (outIndex == actualNumberOfPorts)
							return new CrrIOInfo { PortType = CrrPortType.Spkr, LabelName = "Overhead", TypeIndex = phoneCount + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
					}
				}
			}
            else
            {
                if (bool.Parse(GetProperty(PROP_FRONT_ENABLE).GetValue().ToString()))
                {
                    if (!bool.Parse(GetProperty(PROP_FRONT_SRC).GetValue().ToString()))
                    {
                        // In the speaker-zone branch, Front takes index 0 directly, with no
                        // increment before it, because there is no leading AEC Ref port.
                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                    }
                    else
                    {
                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = outIndex };

                        actualNumberOfPorts++;

                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = outIndex };
                    }
                    actualNumberOfPorts++;

                    if (outIndex == actualNumberOfPorts)
                        return new CrrIOInfo { PortType = CrrPortType.AECRef_F, LabelName = "AEC Ref F", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };

                    // Maintaining a check on the CountofVoicelift
                    if (0 < CountOfVoicelift)
					{
						for (int phoneCount = 0; phoneCount < CountOfVoicelift; phoneCount++)
						{
							actualNumberOfPorts++;

							if (outIndex == actualNumberOfPorts)
								return new CrrIOInfo { PortType = CrrPortType.Spkr, LabelName = "Overhead", TypeIndex = phoneCount + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };

							actualNumberOfPorts++;

							if (outIndex == actualNumberOfPorts)
								return new CrrIOInfo { PortType = CrrPortType.AECRef_Spkr, LabelName = "AEC Ref", TypeIndex = phoneCount + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
						}
					}
				}
                else
                {
					// Maintaining a check on the CountofVoicelift
					if (0 < CountOfVoicelift)
					{
						for (int phoneCount = 0; phoneCount < CountOfVoicelift; phoneCount++)
						{
							// With Front disabled, the first pair starts at position 0. The
							// counter is not advanced after the last pair, so it ends on the last
							// used index, as in the other branches. Example: with 2 Voicelifts, 0
							// Overhead 1, 1 AEC Ref 1, 2 Overhead 2, 3 AEC Ref 2, and the first
							// Aux lands on 4.
							if (outIndex == actualNumberOfPorts)
								return new CrrIOInfo { PortType = CrrPortType.Spkr, LabelName = "Overhead", TypeIndex = phoneCount + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };

							actualNumberOfPorts++;

							if (outIndex == actualNumberOfPorts)
								return new CrrIOInfo { PortType = CrrPortType.AECRef_Spkr, LabelName = "AEC Ref", TypeIndex = phoneCount + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };

							if (phoneCount < CountOfVoicelift - 1)
								actualNumberOfPorts++;
						}
					}
				}
            }

            // Draws in order of Aux, Coupler X, AMM Sum, ...
            // (Aux) -> (Translation) -> (Coupler)
            string[] auxSrcList = GetProperty(PROP_AUX_SRC_LIST).GetValue().ToString().Split(',');

            if (0 < CountOfAux)
            {
                for (int count = 0; count < CountOfAux; count++)
                {
                    if (!IsStereo(auxSrcList[count]))
                    {
                        actualNumberOfPorts++;

                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.Aux, LabelName = "Aux", TypeIndex = count + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                    }
                    else
                    {
                        actualNumberOfPorts++;

                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.Aux, LabelName = "Aux", TypeIndex = count + 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = outIndex };

                        actualNumberOfPorts++;

                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.Aux, LabelName = "Aux", TypeIndex = count + 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = outIndex };
                    }
                }
            }
            // (Telecon) -> (Translation) -> (Coupler)
            string[] telSrcList = GetProperty(PROP_TEL_SRC_LIST).GetValue().ToString().Split(',');
            if (0 < CountOfTelecon)
            {
                for (int count = 0; count < CountOfTelecon; count++)
                {
                    if (!IsStereo(telSrcList[count]))
                    {
                        actualNumberOfPorts++;

                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.FarEndOut, LabelName = LBL_FAR_END, TypeIndex = count + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                    }
                    else
                    {
                        actualNumberOfPorts++;
                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.FarEndOut, LabelName = LBL_FAR_END, TypeIndex = count + 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = outIndex };

                        actualNumberOfPorts++;
                        if (outIndex == actualNumberOfPorts)
                            return new CrrIOInfo { PortType = CrrPortType.FarEndOut, LabelName = LBL_FAR_END, TypeIndex = count + 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = outIndex };
                    }
                }
            }
            {
                // draw AMM Sum port
                actualNumberOfPorts++;

                if (outIndex == actualNumberOfPorts)
                    return new CrrIOInfo { PortType = CrrPortType.RCAMMSum, LabelName = "AMM Sum", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };

                // Unlike the left side, the RC output ports all carry this node's own room number,
                // read from its property rather than parsed from port labels.
                int roomNumber = (int)GetProperty(PROP_ROOM_NUMBER).GetValue();
                actualNumberOfPorts++;
                if (outIndex == actualNumberOfPorts)
                    return new CrrIOInfo { PortType = CrrPortType.RCMicsOut, LabelName = "RC Mics", TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNumber, Index = outIndex };
                // The PreMics output exists only when the room has at least one mic.
                if (0 < ActualCountOfMic)
                {
                    actualNumberOfPorts++;
                    if (outIndex == actualNumberOfPorts)
                        return new CrrIOInfo { PortType = CrrPortType.RCPreMicsOut, LabelName = "RC PreMics", TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNumber, Index = outIndex };
                }
                // Unlike the bool.Parse reads above, this value is cast directly, so
                // PROP_RM_NONMIC_SRC must hold a boxed bool. True means NonMics takes two stereo
                // ports.
                if (!(bool)GetProperty(PROP_RM_NONMIC_SRC).GetValue())
                {
                    actualNumberOfPorts++;
                    if (outIndex == actualNumberOfPorts)
                        return new CrrIOInfo { PortType = CrrPortType.RCNonMicsOut, LabelName = "RC NonMics", TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNumber, Index = outIndex };
                }
                else
                {
                    actualNumberOfPorts++;
                    if (outIndex == actualNumberOfPorts)
                        return new CrrIOInfo { PortType = CrrPortType.RCNonMicsOut, LabelName = "RC NonMics L", TypeIndex = 0, SourceType = "S", Channel = "L", RoomNumber = roomNumber, Index = outIndex };
                    actualNumberOfPorts++;
                    if (outIndex == actualNumberOfPorts)
                        return new CrrIOInfo { PortType = CrrPortType.RCNonMicsOut, LabelName = "RC NonMics R", TypeIndex = 0, SourceType = "S", Channel = "R", RoomNumber = roomNumber, Index = outIndex };
                }
                actualNumberOfPorts++;
                if (outIndex == actualNumberOfPorts)
                    return new CrrIOInfo { PortType = CrrPortType.RCChainOut, LabelName = "RC Chain", TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNumber, Index = outIndex };
            }
            // Reached when outIndex is past the last RC Chain position, or when no branch covered
            // that position.
            return null;
        }

        /// <summary>
        /// A positive RC group number gives "CRR(1)". Zero or a negative number gives the plain
        /// "CRR".
        /// </summary>
        public override string GetNetListNodeName()
        {
            if ((int)GetPropertyValue(PROP_RC_GROUP_NUMBER) > 0)
                return "CRR(1)";
            else
                return "CRR";
        }

        /// <summary>
        /// A null title is returned as null. Otherwise spaces, hyphens and plus signs are removed,
        /// so "Room A-1+" becomes "RoomA1".
        /// </summary>
        protected override string GetNetListTitle()
        {
            String title = this.TitleString;
            if (title != null)
            {
                // replace any unsupported characters by netlist
                title = title.Replace(" ", String.Empty);
                title = title.Replace("-", String.Empty);
                title = title.Replace("+", String.Empty);
            }
            return title;
        }

		/// <summary>
		/// Builds the node name, then "{controls}", ":{settings}" and ":{program and telecon
		/// levels}", then the Voicelift and matrix sections, and prefixes the result with the key
		/// and '='. Values are looked up in the properties collection passed in, not on the node,
		/// except for the room-combine fallback below.
		/// </summary>
		public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            String key = GetNetListKey();
            String serializedNetList = GetNetListNodeName();

            // controls portion of node
            serializedNetList += "{";
            // The telecon source list is wrapped in its own braces so that its commas stay inside
            // one field. The aux list below is wrapped the same way.
            serializedNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_MIC_INPUTS)) + ",{";
            serializedNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_TEL_SRC_LIST))
                              + "}," + SerializePropertyValueToNetList(FindProperty(properties, PROP_PRG_SRC)) + ",";

            serializedNetList += SerializeRCGroupsToNetList(properties);

            serializedNetList += "{";
                // If the collection has no room-combine property, the node's own current value is
                // written instead, so this field is always present in the controls block.
                if (FindProperty(properties, PROP_ROOM_COMBINE) != null)
                {
                    serializedNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_ROOM_COMBINE)) + "}," + SerializePropertyValueToNetList(FindProperty(properties, PROP_FRONT_SRC)) + ",";
                }
                else
                {
                    serializedNetList += SerializePropertyValueToNetList(GetProperty(PROP_ROOM_COMBINE)) + "}," + SerializePropertyValueToNetList(FindProperty(properties, PROP_FRONT_SRC)) + ",";
                }

            serializedNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_VOICE_LIFT)) +
                ",{" + SerializePropertyValueToNetList(FindProperty(properties, PROP_AUX_SRC_LIST)) + "},"
                + SerializePropertyValueToNetList(FindProperty(properties, PROP_AECREF_SPEAKER_ZONE)) + ","
                + SerializePropertyValueToNetList(FindProperty(properties, PROP_ADVANCED_MODE)) + ","
                + SerializePropertyValueToNetList(FindProperty(properties, PROP_ATTENUATION));
            serializedNetList += "}";

            // settings
            serializedNetList += ":{";
            serializedNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_MASTER_VOLUME)) + ","
                              + SerializePropertyValueToNetList(FindProperty(properties, PROP_MASTER_MUTE)) + ","
                              + SerializePropertyValueToNetList(FindProperty(properties, PROP_MIC_MIX_LEVEL)) + ","
                              + SerializePropertyValueToNetList(FindProperty(properties, PROP_MIC_MIX_MUTE)) + ","
                              + SerializePropertyValueToNetList(FindProperty(properties, PROP_PROGRAM_MIX_LEVEL)) + ","
                              + SerializePropertyValueToNetList(FindProperty(properties, PROP_PROGRAM_MIX_MUTE)) + ","
                              + SerializePropertyValueToNetList(FindProperty(properties, PROP_PREAEC_MICS_LEVEL)) + ","
                              + SerializePropertyValueToNetList(FindProperty(properties, PROP_PREAEC_MICS_MUTE));
            serializedNetList += "}";
            serializedNetList += ":{";
            serializedNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_PROGRAM_LEVEL)) + ","
                              + SerializePropertyValueToNetList(FindProperty(properties, PROP_PROGRAM_MUTE));
            // Writes one level and mute pair per telecon, with property names given a 1-based
            // suffix. For example, 2 telecons write LEVEL+"1", MUTE+"1", LEVEL+"2" and MUTE+"2",
            // each after a leading comma that follows the program mute.
            for (int teleconPortIdx = 1; teleconPortIdx <= this.CountOfTelecon; ++teleconPortIdx)
            {
                serializedNetList += ",";
                serializedNetList += SerializePropertyValueToNetList(FindProperty(properties, (PROP_TELECON_LEVEL + teleconPortIdx))) + ","
                                  + SerializePropertyValueToNetList(FindProperty(properties, (PROP_TELECON_MUTE + teleconPortIdx)));
            }
            serializedNetList += "}";

            // Voicelift levels and mutes:
            serializedNetList += SerializeVoiceLiftsToNetList(properties);

            // matrix view for crr
            serializedNetList += SerializeCrrMatrixViewToNetList(properties, false);

            // deserialize to restore settings values on creator tree and so we
            // are ready for the next SerializeNetlist call (since object is
            // shared).
            DeserializeNetList(properties, serializedNetList);

            // The key comes before the node name, joined by '='. The string is read back into
            // properties just before this line, so callers receive the same text that was applied.
            return key + '=' + serializedNetList;
        }

        #endregion Public Methods

    }
}
