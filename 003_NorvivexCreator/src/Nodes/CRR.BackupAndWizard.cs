/*
 * Lets a CRR node be reconfigured through its configuration wizard while keeping its connections
 * and settings. When the wizard is accepted with changes, OpenWizard snapshots named properties,
 * links, matrices, port spacing, RC-group membership and parameter-set values into member maps.
 * UpdatePortsAndProps then rebuilds the ports and properties, and the matching Restore methods
 * write the snapshots back. Ports are matched by label text and matrix values by a logical
 * input/output key, not by position, so values follow their port when ports move. Each Backup
 * method clears its maps before filling them, and each Restore method must run after the rebuild
 * that replaces what it refers to.
 */
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.Views.CRR;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;
using Norvivex.Creator.Views;
using Northwoods.Go;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.General;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using Norvivex.Creator.PanelObjects.ParameterSets;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable
    {
        /// <summary>
        /// Reconnects the saved logic links to this node's rebuilt top and bottom ports. Each saved
        /// record names the two parent nodes and the two port labels, and ports are looked up by
        /// label text. A link is re-added only when the other node still exists in the IDE
        /// (FindNodeFromID) and both labelled ports are found; any other record is dropped when the
        /// maps are cleared at the end.
        /// </summary>
        public void RestoreLogicLinks()
        {
            // Only labels of ports that exist after the rebuild are visited, so records saved
            // under a label that is now gone are never restored.
            foreach (var nodePort in this.TopPorts)
            {
                if (this.TopPortInfo.ContainsKey(nodePort.Label.Text))
                {
                    foreach (var linkInfo in this.TopPortInfo[nodePort.Label.Text])
                    {
                        // source node port is the bottom port of the destination node
                        if (linkInfo.FromParentNode == this)
                        {
                            // This node was the source, so the far end is the destination node and
                            // its port is searched for by ToPortLabel.
                            var abstractNode = linkInfo.ToParentNode;
                            if (abstractNode != null && IDEForm.Instance.FindNodeFromID(abstractNode.NodeID) != null)
                            {
                                // The label?.Text ?? "" guard lets unlabelled ports be skipped
                                // during the search instead of throwing.
                                var removeNodeTopPort = this.TopPorts.FirstOrDefault(topPort => (topPort.Label?.Text ?? "").Equals(linkInfo.FromPortLabel));
                                var removeNodeBottomPort = abstractNode.GetBottomPorts().FirstOrDefault(bottomPort => (bottomPort.Label?.Text ?? "").Equals(linkInfo.ToPortLabel));
                                if (removeNodeTopPort != null && removeNodeBottomPort != null)
                                {
                                    // The existing link object is reused: only its two ports are
                                    // rebound before it goes back onto the logic layer.
                                    linkInfo.Link.FromNodePort = removeNodeTopPort;
                                    linkInfo.Link.ToNodePort = removeNodeBottomPort;
                                    View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                        else
                        {
                            // This node was the destination, so this node's port is found by
                            // ToPortLabel and the far node's port by FromPortLabel.
                            var abstractNode = linkInfo.FromParentNode;
                            if (abstractNode != null && IDEForm.Instance.FindNodeFromID(abstractNode.NodeID) != null)
                            {
                                var removeNodeBottomPort = this.TopPorts.FirstOrDefault(topPort => (topPort.Label?.Text ?? "").Equals(linkInfo.ToPortLabel));
                                var removeNodeTopPort = abstractNode.GetBottomPorts().FirstOrDefault(bottomPort => (bottomPort.Label?.Text ?? "").Equals(linkInfo.FromPortLabel));
                                if (removeNodeTopPort != null && removeNodeBottomPort != null)
                                {
                                    // In both branches the link ends up running from this node's
                                    // top port to the far node's bottom port; the branches differ
                                    // only in which label finds each port.
                                    linkInfo.Link.FromNodePort = removeNodeBottomPort;
                                    linkInfo.Link.ToNodePort = removeNodeTopPort;
                                    View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                    }
                }
            }
            // Same pass for bottom ports, where the far end is always one of the other node's top
            // ports.
            foreach (var nodePort in this.BottomPorts)
            {
                if (this.BottomPortInfo.ContainsKey(nodePort.Label.Text))
                {
                    foreach (var linkInfo in this.BottomPortInfo[nodePort.Label.Text])
                    {
                        // source node port is the top port of the destination node
                        if (linkInfo.FromParentNode == this)
                        {
                            var abstractNode = linkInfo.ToParentNode;
                            if (abstractNode != null && IDEForm.Instance.FindNodeFromID(abstractNode.NodeID) != null)
                            {
                                var removeNodeBottomPort = this.BottomPorts.FirstOrDefault(bottomPort => (bottomPort.Label?.Text ?? "").Equals(linkInfo.FromPortLabel));
                                var removeNodeTopPort = abstractNode.GetTopPorts().FirstOrDefault(topPort => (topPort.Label?.Text ?? "").Equals(linkInfo.ToPortLabel));
                                if (removeNodeBottomPort != null && removeNodeTopPort != null)
                                {
                                    // In both branches of this pass the link runs from this node's
                                    // bottom port to the far node's top port.
                                    linkInfo.Link.FromNodePort = removeNodeBottomPort;
                                    linkInfo.Link.ToNodePort = removeNodeTopPort;
                                    View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                        else
                        {
                            var abstractNode = linkInfo.FromParentNode;
                            if (abstractNode != null && IDEForm.Instance.FindNodeFromID(abstractNode.NodeID) != null)
                            {
                                var removeNodeBottomPort = this.BottomPorts.FirstOrDefault(bottomPort => (bottomPort.Label?.Text ?? "").Equals(linkInfo.ToPortLabel));
                                var removeNodeTopPort = abstractNode.GetTopPorts().FirstOrDefault(topPort => (topPort.Label?.Text ?? "").Equals(linkInfo.FromPortLabel));
                                if (removeNodeBottomPort != null && removeNodeTopPort != null)
                                {
                                    linkInfo.Link.FromNodePort = removeNodeBottomPort;
                                    linkInfo.Link.ToNodePort = removeNodeTopPort;
                                    View.GraphDoc.LogicLayer.Add(linkInfo.Link);
                                }
                            }
                        }
                    }
                }
            }
            // Clearing both maps means a second call re-adds nothing.
            this.TopPortInfo.Clear();
            this.BottomPortInfo.Clear();
        }

        /// <summary>
        /// Saves the values of seven named properties (title, trigger label, nodeID, RC group
        /// number, attenuation, advanced mode and the matrix-edited flag) into propertyMap, keyed
        /// by property name. A name that matches no property is simply not stored.
        /// </summary>
        private void BackupProperties()
        {
            propertyMap.Clear();
            // ToList materialises the filtered properties before any value is read.
            foreach (CreatorProperty prop in Properties.Where(prop => prop.Name.Equals("title") ||
                                                                      prop.Name.Equals(PropTriggerLabel) ||
                                                                      prop.Name.Equals("nodeID") ||
                                                                      prop.Name.Equals(PROP_RC_GROUP_NUMBER) ||
                                                                      prop.Name.Equals(PROP_ATTENUATION) ||
                                                                      prop.Name.Equals(PROP_ADVANCED_MODE) ||
                                                                      prop.Name.Equals(PROP_CRR_MATRIX_EDITED)
                                                                ).ToList())
            {
                propertyMap[prop.Name] = prop.GetValue();
            }
        }

        /// <summary>
        /// Writes every saved value back by name through GetProperty. In OpenWizard this runs after
        /// UpdatePortsAndProps, so the seven saved values replace whatever the rebuild set.
        /// </summary>
        private void RestoreProperties()
        {
            foreach (var prop in propertyMap)
            {
                GetProperty(prop.Key).SetValue(prop.Value);
            }
        }

        /// <summary>
        /// Snapshots the room settings and audio-route module positions of every CRR in this node's
        /// RC group, then takes this node out of the group. backupGroupNumber is a 1-based group
        /// number. All three maps are cleared first, so a node outside any group leaves them empty.
        /// </summary>
        private void BackupRcGroupProperties(int backupGroupNumber)
        {
            RcPropertyMap.Clear();
            leftAudioRouteMap.Clear();
            rightAudioRouteMap.Clear();
            if (IDEForm.Instance.IsNodeInRCGroup(this))
            {
                var crrs = GetCrrsInSameRcGroup(this);
                foreach (var crr in crrs)
                {
                    // Keys combine a setting name with the node ID, e.g. CRR 42 yields
                    // "roomNumber_42", so one map holds the settings of every CRR in the group;
                    // values are stored as strings.
                    RcPropertyMap["roomLayoutState_" + crr.NodeID] = crr.GetProperty(PROP_ROOM_LAYOUT_STATE).GetValue().ToString();
                    RcPropertyMap["roomPath_" + crr.NodeID] = crr.GetProperty(PROP_ROOM_PATH).GetValue().ToString();
                    RcPropertyMap["roomNumberControl_" + crr.NodeID] = crr.GetProperty(PROP_ROOM_NUMBER_CTRL).GetValue().ToString();
                    RcPropertyMap["roomCombine_" + crr.NodeID] = crr.GetProperty(PROP_ROOM_COMBINE).GetValue().ToString();
                    RcPropertyMap["roomNumber_" + crr.NodeID] = crr.GetProperty(PROP_ROOM_NUMBER).GetValue().ToString();
                    RcPropertyMap["rcGroupNumber_" + crr.NodeID] = crr.GetProperty(PROP_RC_GROUP_NUMBER).GetValue().ToString();

                    // Scans from the first RC mic input port to the last left port, recording the
                    // bounds of each SPModuleNode feeding those ports.
                    int left = crr.FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCMicsIn);
                    int counter = 1;
                    for (int i = left; i < crr.LeftPorts.Count; i++)
                    {
                        foreach (GraphLink link in crr.LeftPorts[i].Links)
                        {
                            if (link.FromAbstractNode is SPModuleNode node)
                            {
                                // ContainsValue checks bounds recorded for every CRR, so a module
                                // linked to several ports is recorded once and does not use up a
                                // counter number.
                                if (!leftAudioRouteMap.ContainsValue(node.Bounds))
                                {
                                    // Keys are numbered per CRR in scan order: two distinct mic
                                    // modules on CRR 7 give "7_1" and "7_2". RestoreRcGroupBounds
                                    // replays this same order to find each position.
                                    leftAudioRouteMap[crr.NodeID + "_" + counter] = node.Bounds;
                                    counter += 1;
                                }
                            }
                        }
                    }
                    // Same scan on the right side, from the first RC mic output port, recording
                    // the modules these ports feed.
                    int right = crr.FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut);
                    counter = 1;
                    for (int i = right; i < crr.RightPorts.Count; i++)
                    {
                        foreach (GraphLink link in crr.RightPorts[i].Links)
                        {
                            if (link.ToAbstractNode is SPModuleNode node)
                            {
                                if (!rightAudioRouteMap.ContainsValue(node.Bounds))
                                {
                                    rightAudioRouteMap[crr.NodeID + "_" + counter] = node.Bounds;
                                    counter += 1;
                                }
                            }
                        }
                    }
                }

                // Reset CRR Properties
                var originalRCGroup = IDEForm.Instance.RCProjectGroups[backupGroupNumber - 1];
                // Leaving the group only after the scan keeps the group's CRRs visible to
                // GetCrrsInSameRcGroup while the snapshot is taken.
                originalRCGroup.RemoveRemoteObject(this);
            }
        }
        /// <summary>
        /// Re-adds this node to its saved RC group and writes back each group member's room
        /// settings from RcPropertyMap. A group number of 0 means the node was in no group, so only
        /// the non-mic-source flag is set.
        /// </summary>
        private void RestoreRcGroupProperties(int backupGroupNumber)
        {
            // The flag is recomputed from the current telecon and program inputs, because the
            // wizard may have added or removed stereo inputs.
            GetProperty(PROP_RM_NONMIC_SRC).SetValue(ContainsStereoInTelecons() || ContainsStereoInPrograms());

            if (0 < backupGroupNumber)
            {
                // The node must rejoin the group before GetCrrsInSameRcGroup is asked for the
                // members.
                var originalRCGroup = IDEForm.Instance.RCProjectGroups[backupGroupNumber - 1];
                originalRCGroup.AddRemoteObject(this);

                var crrs = GetCrrsInSameRcGroup(this);
                foreach (var crr in crrs)
                {
                    crr.GetProperty(PROP_ROOM_LAYOUT_STATE).SetValue(RcPropertyMap["roomLayoutState_" + crr.NodeID]);
                    crr.GetProperty(PROP_ROOM_PATH).SetValue(RcPropertyMap["roomPath_" + crr.NodeID]);
                    crr.GetProperty(PROP_ROOM_NUMBER_CTRL).SetValue(RcPropertyMap["roomNumberControl_" + crr.NodeID]);
                    // The room number was saved as a string, so it is parsed back to an int;
                    // Int32.Parse throws FormatException on a non-numeric string.
                    crr.GetProperty(PROP_ROOM_NUMBER).SetValue(Int32.Parse(RcPropertyMap["roomNumber_" + crr.NodeID]));
                    crr.GetProperty(PROP_RC_GROUP_NUMBER).GetValue(Int32.Parse(RcPropertyMap["rcGroupNumber_" + crr.NodeID]));
                    crr.GetProperty(PROP_ROOM_COMBINE).SetValue(RcPropertyMap["roomCombine_" + crr.NodeID]);
                }
            }
        }

        /// <summary>
        /// Moves each audio-route module of the group's CRRs back to the X,Y saved by
        /// BackupRcGroupProperties, keeping the module's current width and height. Does nothing
        /// when backupGroupNumber is 0.
        /// </summary>
        private void RestoreRcGroupBounds(int backupGroupNumber)
        {
            // Shared by all CRRs in the group, so a module linked to ports of several CRRs is
            // positioned only once.
            List<AbstractNode> processedNodes = new List<AbstractNode>();

            if (0 < backupGroupNumber)
            {
                var crrs = GetCrrsInSameRcGroup(this);
                foreach (var crr in crrs)
                {
                    //Mic Routes
                    int left = crr.FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCMicsIn);
                    int counter = 1;
                    for (int i = left; i < crr.LeftPorts.Count; i++)
                    {
                        foreach (GraphLink link in crr.LeftPorts[i].Links)
                        {
                            AbstractNode source = link.FromAbstractNode;
                            if (source != null)
                            {
                                // The counter advances only when a node is moved, so the nth
                                // distinct module found now receives the nth saved position,
                                // mirroring the backup scan.
                                if (!processedNodes.Contains(source))
                                {
                                    // When more modules are linked now than were saved, the extra
                                    // ones have no key and stay where they are.
                                    if (leftAudioRouteMap.ContainsKey(crr.NodeID + "_" + counter))
                                    {
                                        // A new rectangle is built because only the location is
                                        // restored; e.g. saved (100,40) and current size 80x30
                                        // give bounds (100,40,80,30).
                                        RectangleF updatedLocation = new RectangleF
                                                                    (
                                                                        leftAudioRouteMap[crr.NodeID + "_" + counter].X,
                                                                        leftAudioRouteMap[crr.NodeID + "_" + counter].Y,
                                                                        source.Bounds.Width,
                                                                        source.Bounds.Height
                                                                    );
                                        source.Bounds = updatedLocation;

                                        processedNodes.Add(source);
                                        counter += 1;
                                    }
                                }
                            }
                        }
                    }

                    //Mic Routes, Program Routes, or Stereo Routes
                    int right = crr.FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut);
                    counter = 1;
                    // Right-side pass with its own counter, matching the separately numbered right
                    // keys.
                    for (int i = right; i < crr.RightPorts.Count; i++)
                    {
                        foreach (GraphLink link in crr.RightPorts[i].Links)
                        {
                            AbstractNode destination = link.ToAbstractNode;
                            if (destination != null)
                            {
                                if (!processedNodes.Contains(destination))
                                {
                                    if (rightAudioRouteMap.ContainsKey(crr.NodeID + "_" + counter))
                                    {
                                        RectangleF updatedLocation = new RectangleF
                                                                    (
                                                                        rightAudioRouteMap[crr.NodeID + "_" + counter].X,
                                                                        rightAudioRouteMap[crr.NodeID + "_" + counter].Y,
                                                                        destination.Bounds.Width,
                                                                        destination.Bounds.Height
                                                                    );
                                        destination.Bounds = updatedLocation;

                                        processedNodes.Add(destination);
                                        counter += 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Snapshots the parameter-set values that belong to this node, then removes the node from
        /// every set that owns it. Matrix cross-point and level values are stored under a logical
        /// key built from each input's and output's port type, type index, source type, channel and
        /// room number, so they can be matched again after the matrix has been rebuilt with
        /// different row or column numbers. All other remote properties are kept as objects in
        /// pSetsMapList.
        /// </summary>
        private void BackupParameterSets()
        {
            pSetsMapList.Clear();
            pSetsIndexMap.Clear();
            pSetSpkrMtrxCrossPointMap.Clear();
            pSetSpkrMtrxLevelMap.Clear();
            pSetCrrMtrxCrossPointMap.Clear();
            pSetCrrMtrxLevelMap.Clear();
            // When the node is in no parameter set, all six collections stay empty and
            // RestoreParameterSets later returns early.
            if (IDEForm.Instance.IsNodeInParameterSet(this))
            {
                IEnumerable<ParameterSet> sets = IDEForm.Instance.ProjectParamSets.Cast<ParameterSet>().Where(pset => pset.GetRemoteOwners().Contains(this));
                foreach (ParameterSet pset in sets)
                {
                    // Set indexes are recorded without duplicates and are later used as 1-based
                    // positions in ProjectParamSets.
                    if (!pSetsIndexMap.Contains(pset.Index))
                    {
                        pSetsIndexMap.Add(pset.Index);
                    }
                    foreach (RemoteProperty p in pset.GetRemoteProperties())
                    {
                        string propertyName = p.SrcProperty.Name;
                        if(propertyName.StartsWith(PropCrossPointActive) || propertyName.StartsWith(PropCrossPointLevel))
                        {
                            string prop = propertyName.StartsWith(PropCrossPointActive) ? PropCrossPointActive : PropCrossPointLevel;
                            // Speaker-matrix names end in "<input>_<output>", both 1-based: the
                            // suffix "3_5" gives zero-based indices 2 and 4.
                            string[] indices = propertyName.Replace(prop, string.Empty).Split('_');
                            int[] index = new int[] { Int32.Parse(indices[0]) - 1, Int32.Parse(indices[1]) - 1 };
                            CrrIOInfo inputInfo = GetSpeakerMatrixInputInfo(index[0]);
                            CrrIOInfo outputInfo = GetSpeakerMatrixOutputInfo(index[1]);
                            if(inputInfo != null)
                            {
                                // Key layout is
                                // "type-index-source-channel-room:type-index-source-channel-room",
                                // input before the colon and output after it.
                                string originalKey = inputInfo.PortType.ToString() + "-" + inputInfo.TypeIndex + "-" + inputInfo.SourceType + "-" + inputInfo.Channel + "-" + inputInfo.RoomNumber
                                    + ":"
                                    + outputInfo.PortType.ToString() + "-" + outputInfo.TypeIndex + "-" + outputInfo.SourceType + "-" + outputInfo.Channel + "-" + outputInfo.RoomNumber;
                                if(propertyName.StartsWith(PropCrossPointActive))
                                {
                                    // The cast throws InvalidCastException if the stored value is
                                    // not a boxed bool; the level cast below expects a boxed
                                    // double.
                                    pSetSpkrMtrxCrossPointMap[originalKey] = (bool)p.GetValue();
                                }
                                else
                                {
                                    pSetSpkrMtrxLevelMap[originalKey] = (double)p.GetValue();
                                }
                            }
                        }
                        else if (propertyName.StartsWith(PROP_CRR_MATRIX_CROSS_POINT) || propertyName.StartsWith(PROP_CRR_MATRIX_LEVEL))
                        {
                            string prop = propertyName.StartsWith(PROP_CRR_MATRIX_CROSS_POINT) ? PROP_CRR_MATRIX_CROSS_POINT : PROP_CRR_MATRIX_LEVEL;
                            string[] indices = propertyName.Replace(prop, string.Empty).Split('_');
                            // Only the CRR-matrix input number is made zero-based; the output
                            // number is passed on unchanged.
                            int[] index = new int[] { Int32.Parse(indices[0]) - 1, Int32.Parse(indices[1]) };
                            // Cross-points are always processed, while level entries whose output
                            // number is negative are skipped.
                            if (!propertyName.StartsWith(PROP_CRR_MATRIX_LEVEL) || 0 <= index[1])
                            {
                                CrrIOInfo inputInfo = GetCrrMatrixInputInfo(index[0]);
                                CrrIOInfo outputInfo = GetCrrMatrixOutputInfo(index[1]);
                                if (inputInfo != null && outputInfo != null)
                                {
                                    string originalKey = inputInfo.PortType.ToString() + "-" + inputInfo.TypeIndex + "-" + inputInfo.SourceType + "-" + inputInfo.Channel + "-" + inputInfo.RoomNumber
                                        + ":"
                                        + outputInfo.PortType.ToString() + "-" + outputInfo.TypeIndex + "-" + outputInfo.SourceType + "-" + outputInfo.Channel + "-" + outputInfo.RoomNumber;
                                    if (propertyName.StartsWith(PROP_CRR_MATRIX_CROSS_POINT))
                                    {
                                        pSetCrrMtrxCrossPointMap[originalKey] = (bool)p.GetValue();
                                    }
                                    else
                                    {
                                        pSetCrrMtrxLevelMap[originalKey] = (double)p.GetValue();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Non-matrix properties are kept as RemoteProperty objects; their
                            // values are read back later in RestoreParameterSets.
                            pSetsMapList.Add(p);
                        }
                    }
                    // Removal comes after every property of the set has been read, while this node
                    // is still registered with it.
                    pset.RemoveRemoteObject(this);
                }
            }
        }

        /// <summary>
        /// Rejoins every saved parameter set and copies the saved values onto the set's remote
        /// properties for this node. Matrix properties are looked up by the same logical key as in
        /// BackupParameterSets, so a value reaches the property that now stands for the same input
        /// and output; properties with no saved key keep the values they were given.
        /// </summary>
        private void RestoreParameterSets()
        {
            // When the node was in no parameter set at backup time, nothing is restored.
            if (pSetsIndexMap.Count < 1) return;
            foreach (int index in pSetsIndexMap)
            {
                // pset.Index was saved as a 1-based number, so it is shifted to a list position
                // here.
                ParameterSet pset = IDEForm.Instance.ProjectParamSets[index - 1];
                // Adding the node first lets GetRemoteProperties return the properties of the
                // rebuilt node.
                pset.AddRemoteObject(this);
                RemoteProperty[] rProps = pset.GetRemoteProperties();
                for (int i = 0; i < rProps.Length; i++)
                {
                    RemoteProperty remoteProperty = rProps[i];
                    string propName = remoteProperty.Name;
                    // Names are parsed exactly as in the backup, so both sides produce identical
                    // keys for the same logical cross-point.
                    if (remoteProperty.Name.StartsWith(PropCrossPointActive) || remoteProperty.Name.StartsWith(PropCrossPointLevel))
                    {
                        string prop = propName.StartsWith(PropCrossPointActive) ? PropCrossPointActive : PropCrossPointLevel;
                        string[] indices = remoteProperty.Name.Replace(prop, string.Empty).Split('_');
                        int[] propIndices = new int[] { Int32.Parse(indices[0]) - 1, Int32.Parse(indices[1]) - 1 };
                        CrrIOInfo inputInfo = GetSpeakerMatrixInputInfo(propIndices[0]);
                        CrrIOInfo outputInfo = GetSpeakerMatrixOutputInfo(propIndices[1]);
                        if (inputInfo != null)
                        {
                            string originalKey = inputInfo.PortType.ToString() + "-" + inputInfo.TypeIndex + "-" + inputInfo.SourceType + "-" + inputInfo.Channel + "-" + inputInfo.RoomNumber
                                + ":"
                                + outputInfo.PortType.ToString() + "-" + outputInfo.TypeIndex + "-" + outputInfo.SourceType + "-" + outputInfo.Channel + "-" + outputInfo.RoomNumber;
                            if (remoteProperty.Name.StartsWith(PropCrossPointActive))
                            {
                                if (pSetSpkrMtrxCrossPointMap.ContainsKey(originalKey))
                                {
                                    remoteProperty.SetValue(pSetSpkrMtrxCrossPointMap[originalKey]);
                                }
                            }
                            else
                            {
                                if (pSetSpkrMtrxLevelMap.ContainsKey(originalKey))
                                {
                                    remoteProperty.SetValue(pSetSpkrMtrxLevelMap[originalKey]);
                                }
                            }
                        }
                    }
                    else if (remoteProperty.Name.StartsWith(PROP_CRR_MATRIX_CROSS_POINT) || remoteProperty.Name.StartsWith(PROP_CRR_MATRIX_LEVEL))
                    {
                        string prop = propName.StartsWith(PROP_CRR_MATRIX_CROSS_POINT) ? PROP_CRR_MATRIX_CROSS_POINT : PROP_CRR_MATRIX_LEVEL;
                        string[] indices = remoteProperty.Name.Replace(prop, string.Empty).Split('_');
                        // As in the backup, only the input number becomes zero-based and negative
                        // level outputs are skipped.
                        int[] propIndices = new int[] { Int32.Parse(indices[0]) - 1, Int32.Parse(indices[1]) };
                        if (!propName.StartsWith(PROP_CRR_MATRIX_LEVEL) || 0 <= propIndices[1])
                        {
                            CrrIOInfo inputInfo = GetCrrMatrixInputInfo(propIndices[0]);
                            CrrIOInfo outputInfo = GetCrrMatrixOutputInfo(propIndices[1]);
                            if (inputInfo != null && outputInfo != null)
                            {
                                string originalKey = inputInfo.PortType.ToString() + "-" + inputInfo.TypeIndex + "-" + inputInfo.SourceType + "-" + inputInfo.Channel + "-" + inputInfo.RoomNumber
                                    + ":"
                                    + outputInfo.PortType.ToString() + "-" + outputInfo.TypeIndex + "-" + outputInfo.SourceType + "-" + outputInfo.Channel + "-" + outputInfo.RoomNumber;
                                if (remoteProperty.Name.StartsWith(PROP_CRR_MATRIX_CROSS_POINT))
                                {
                                    if (pSetCrrMtrxCrossPointMap.ContainsKey(originalKey))
                                    {
                                        remoteProperty.SetValue(pSetCrrMtrxCrossPointMap[originalKey]);
                                    }
                                }
                                else
                                {
                                    if (pSetCrrMtrxLevelMap.ContainsKey(originalKey))
                                    {
                                        remoteProperty.SetValue(pSetCrrMtrxLevelMap[originalKey]);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other properties are matched by the same parent node and the same name;
                        // if several saved entries match, the last one applied wins.
                        foreach (RemoteProperty map in pSetsMapList.Where(prop => prop.SrcProperty.ParentNode == remoteProperty.SrcProperty.ParentNode &&
                                                                       prop.Name.Equals(remoteProperty.Name)).ToList())
                        {
                            remoteProperty.SetValue(map.GetValue());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the configuration wizard and, when it is accepted with changes, rebuilds this CRR
        /// while carrying over its properties, links, matrices, RC-group state and parameter-set
        /// values. Backups must run before UpdatePortsAndProps replaces the ports, and the restores
        /// after it in the order shown. An accepted wizard with no changes only updates port labels
        /// and returns at once, so the label-propagation step at the end and the flag reset are
        /// skipped.
        /// </summary>
        private void OpenWizard(object sender, EventArgs eventArgs)
        {
            CrrConfigWiz wiz = new CrrConfigWiz(this);
            // The IDE window handle becomes the owner of the WPF wizard window, and keyboard
            // interop is enabled so the window receives keyboard input inside the Windows Forms
            // host.
            var handle = IDEForm.Instance.Handle;
            WindowInteropHelper wih = new WindowInteropHelper(wiz);
            wih.Owner = handle;
            ElementHost.EnableModelessKeyboardInterop(wiz);
            // Read before any backup, because BackupRcGroupProperties takes the node out of its
            // group.
            var backupRCGroup = (int)GetProperty(PROP_RC_GROUP_NUMBER).GetValue();

            // ShowDialog returns a nullable bool; null is treated like acceptance here.
            if (wiz.ShowDialog() ?? true)
            {
                Wizard = wiz;
                if (IsDirty(wiz))
                {
                    // Set before the restores, which pass this flag to RestoreLinks.
                    IsWizardShowing = true;

                    if (NodeGui != null)
                    {
                        NodeGui.Close();
                    }

                    // Child windows are closed before backup so none of them is left showing the
                    // old ports.
                    CloseAllChildWindow();

                    #region Backup current properties and links
                    BackupProperties();
                    BackupSpeakerMatrix();

                    // This node is added when missing, so the per-CRR backup and restore loops
                    // also cover a node that is in no RC group.
                    var crrsInSameRCGroup = GetCrrsInSameRcGroup(this);
                    if (!crrsInSameRCGroup.Contains(this))
                    {
                        crrsInSameRCGroup.Add(this);
                    }

                    // These lists are filled in the same order as crrsInSameRCGroup, and the
                    // restore loop pairs them by index, so the member list must not change between
                    // the two loops.
                    List<List<CrrIOInfo>> oldLeftPortInfos = new List<List<CrrIOInfo>>();
                    List<List<CrrIOInfo>> oldRightPortInfos = new List<List<CrrIOInfo>>();
                    foreach (var crr in crrsInSameRCGroup)
                    {
                        CreatePortSpacingArrayAndSet(crr, PortAlign.LEFT);
                        CreatePortSpacingArrayAndSet(crr, PortAlign.RIGHT);
                        crr.BackupCrrMatrix();
                        crr.BackupCurrentLinks();
                        oldLeftPortInfos.Add(CreatePortInfo(crr, PortAlign.LEFT));
                        oldRightPortInfos.Add(CreatePortInfo(crr, PortAlign.RIGHT));
                    }

                    // Links are backed up before the RC-group and parameter-set backups, which
                    // take the node out of the group and its sets.
                    BackupLogicLinks();
                    BackupParameterSets();
                    BackupRcGroupProperties(backupRCGroup);
                    List<Dictionary<PortAlign, int[]>> oldPortSpacingMaps = new List<Dictionary<PortAlign, int[]>>();

                    foreach (var crr in crrsInSameRCGroup)
                    {
                        BackupPortSpacing(crr, ref oldPortSpacingMaps);
                    }

                    FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain);
                    FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSum);

                    #endregion

                    #region Update ports and properties
                    // Ports and properties are rebuilt here, which is why the restores that find
                    // ports by label or key have to follow.
                    UpdatePortsAndProps(wiz);
                    // Saved property values override those set by UpdatePortsAndProps.
                    RestoreProperties();
                    SetPropertiesForWizard();

                    IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
                    #endregion

                    CloseAllChildWindow();

                    wiz.Close();

                    #region Update port spacing
                    // Spacing arrays are fitted to the new port counts before port bounds are
                    // recalculated from them.
                    LeftPortSpacingArray = UpdatePortSpacing(LeftPorts, LeftPortSpacingArray);
                    RightPortSpacingArray = UpdatePortSpacing(RightPorts, RightPortSpacingArray);
                    TopPortSpacingArray = UpdatePortSpacing(TopPorts, TopPortSpacingArray);
                    BottomPortSpacingArray = UpdatePortSpacing(BottomPorts, BottomPortSpacingArray);

                    SetBodyWidth();

                    base.UpdatePortObjectsBounds();
                    #endregion
                    // Rejoining the RC group comes before link restoration, so the group's CRRs
                    // are found together again.
                    RestoreRcGroupProperties(backupRCGroup);
                    RestoreLinks(IsWizardShowing);
                    // The logic port links must be restored after the audio port links.
                    RestoreLogicLinks();
                    RestoreSpeakerMatrix();
                    // Each group member restores its own links with its own IsWizardShowing flag.
                    foreach (var crr in crrsInSameRCGroup)
                    {
                        crr.RestoreLinks(crr.IsWizardShowing);
                    }
                    // Module positions are restored after the links, because the saved positions
                    // are found by following the restored links.
                    RestoreRcGroupBounds(backupRCGroup);
                    // Index i pairs each CRR with the port infos and spacing maps saved for it
                    // before the rebuild.
                    for (int i = 0; i < crrsInSameRCGroup.Count; i++)
                    {
                        var crr = crrsInSameRCGroup[i];
                        RestorePortSpacing(crr, oldLeftPortInfos[i], oldRightPortInfos[i], oldPortSpacingMaps[i]);
                    }

                    // The list is fetched again because group membership was removed and re-added
                    // during the rebuild.
                    crrsInSameRCGroup = GetCrrsInSameRcGroup(this);
                    if (!crrsInSameRCGroup.Contains(this))
                    {
                        crrsInSameRCGroup.Add(this);
                    }
                    foreach (var crr in crrsInSameRCGroup)
                    {
                        // Matrix values saved by BackupCrrMatrix are reapplied after all ports and
                        // links are back.
                        crr.RestoreCrrMatrix();
                        crr.UpdateMuteSelection();
                    }

                    #region Restore parameter sets
                    // Parameter sets are restored last among the data, after the matrices they
                    // refer to are rebuilt.
                    RestoreParameterSets();
                    #endregion

                    // Restore port bounds in every crr in the same RCGroup
                    foreach (var crr in crrsInSameRCGroup)
                    {
                        // Port bounds are recalculated for every member, since spacing restores
                        // may have changed them.
                        crr.UpdatePortObjectsBounds();
                    }

                    #region Invalidate views
                    base.InvalidateViews();
                    #endregion
                }
                else
                {
                    // No changes were made, so only the port labels are refreshed and the wizard's
                    // view model is released.
                    UpdatePortLabels(wiz);
                    wiz.ViewModel = null;
                    return;
                }
            }
            else
            {
                wiz.Close();
            }

            // Runs for accepted and cancelled dialogs alike, updating the ESP's default label map
            // only when it is not already propagating labels.
            var esp = OwnerDSP as ESP;
            if (esp != null && esp.LabelPropagationManager != null && !esp.LabelPropagationManager.IsPropagating)
            {
                esp.LabelPropagationManager.UpdateDefaultLabelMap(this);
            }
            // Cleared only on the paths that reach this point.
            IsWizardShowing = false;
        }

        /// <summary>
        /// Returns the zero-based position of the first parameter set whose owners include the
        /// given node.
        /// </summary>
        public int GetParameterSetIndex(SPModuleNode node)
        {
            for (int t = 0; t < IDEForm.Instance.ProjectParamSets.Count; t++)
                if (IDEForm.Instance.ProjectParamSets[t].GetRemoteOwners().Cast<AbstractNode>().Any(obj => obj == node))
                    return t;
            // 0 is returned both when the node is in the first set and when it is in none.
            return 0;
        }
    }
}
