/*
 * Rebuilds an open project from its XML document in a fixed order: network settings, project info,
 * nodes and cards, notes, then panels, port links, assignments and FIR data, and finally
 * room-number and room-combine clean-up. The steps share static state that lasts for one load
 * only. fileNodeSearchList and Project.FileNodeSearchDictionary are filled partway through and
 * cleared in a finally block, so helpers that read them, such as CheckMissingRemoteProperty, work
 * only while a load is running. Node IDs are reissued in several passes before the panels are
 * read. The IDs recorded before the later passes are then used to rewrite assignment targets in
 * the XML. Both public entry points set IsDeserializing, show any pending update warnings once at
 * the end and then raise FinishedDeserializing.
 */
namespace Norvivex.Creator.General.ProjectFile {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Windows.Forms;
    using Norvivex.Creator.ExpansionCards;
    using Norvivex.Creator.Nodes;
    using Norvivex.Creator.PanelObjects;
    using Norvivex.Creator.PanelObjects.ParameterSets;
    using Norvivex.Creator.Properties;
    using Norvivex.LegoLib.Util;
    using Norvivex.Creator.PanelObjects.RCGroups;

    internal static partial class ProjectFileDeserializer {
        /// <summary>
        /// Flags whether the network of the loaded project file differs from that of the active connection to DSP.
        /// Used after object repainting to inform the user of the difference.
        /// </summary>
        static bool networkDiffersOnOpenFile = false;

        static int[] remapPaSets;
        static int[] remapGroups;
        static int[] remapRCGroups;
        static int[] remapTimers;
        static int[] remapPanels;

        static int[] viablePArray;
        static int[] viableGArray;
        static int[] viableRCGArray;
        static int[] viableTArray;
        static int[] viablePLArray;

        /// <summary>
        /// Array of IDE nodes that pertain to a project file load.
        /// </summary>
        static AbstractNode[] fileNodeSearchList;

        /// <summary>
        /// Dictionary of node NodeID strings versus associated relevant NetworkNode instance.
        /// </summary>
        static Dictionary<string, NetworkNode> nodeDictionary = null;

        /// <summary>
        /// Boolean flag indicating the Project Store is MegaFile Merge Programming
        /// and the Network Block has been deserialized.
        /// </summary>
        static bool inMergeProgramming = false;

        /// <summary>
        /// Cleared at the start of each entry point and checked once after reading, so each message
        /// appears at most once per load, however often the flag is raised.
        /// </summary>
        static bool printDanteMsg = false;
        static bool printEspAmmMsg = false;

        /// <summary>
        /// Access convenience function that returns the project.
        /// </summary>
        static private IDEForm Project {
            get { return IDEForm.Instance; }
        }

        public static bool IsDeserializing { get; set; } // True when Project deserializing in progress.
        public static bool IsRemovalMode_FIR { get; set; }
        /// <summary>
        /// A public delegate field rather than an event, so any caller may also replace or clear
        /// it; both entry points invoke it with a null sender after IsDeserializing is reset.
        /// </summary>
        public static EventHandler FinishedDeserializing;

        /// <summary>
        /// Recreated empty at the start of every project load (not by DeserializeModel), so entries
        /// from an earlier load never carry over.
        /// </summary>
        public static IDictionary<string, string> RenumberIDs_FIR;
        public static bool IsComplementMode_FIR { get; set; }
        public static bool ContainsFIR { get; set; }

        // This is the entry function into the deserialization of the file.
        public static void DeserializeProject(XmlNode xmlNode) {
            // The flag is raised before any reading, and the two message flags and the
            // missing-link ID list are reset so state from a previous load does not leak in.
            IsDeserializing = true;
            printDanteMsg = false;
            printEspAmmMsg = false;

            missingLinkNodeIds = new List<string>();

            // FIR initializations
            IsRemovalMode_FIR = false;
            RenumberIDs_FIR = new Dictionary<string, string>();
            IsComplementMode_FIR = false;

            // FIR content is detected by a plain substring search of the whole serialized document
            // for the type name, so a match anywhere counts. FIR mode starts from the startup
            // setting and is only ever switched on here, never off: a file with FIR content forces
            // it on.
            ContainsFIR = xmlNode.OuterXml.Contains("Norvivex.Creator.Nodes.FIR");
            Project.IsFIRMode = AppMain.FIRModeAtStartup;
            if (!Project.IsFIRMode && ContainsFIR)
                Project.IsFIRMode = true;

            // Wiring errors are rewrapped so callers get a PmSeriesWiringException whose inner
            // exception is the one thrown while reading; other exceptions pass through unchanged,
            // and in either case the closing steps below do not run.
            try {
                DeserializeProjectFrom(xmlNode);
            } catch (PmSeriesWiringException exception) {
                throw new PmSeriesWiringException(exception.Message, exception);
            }

            // Warnings are shown only after the whole file has been read, with the main form as
            // owner.
            if (printDanteMsg) {
                ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "DanteWarningMsg", "Project file update",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (printEspAmmMsg) {
                ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "EspAmmMsg", "Project file warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            IsDeserializing = false;
            if (FinishedDeserializing != null) {
                FinishedDeserializing(null, new EventArgs());
            }
        }

        /// <summary>
        /// Runs the load steps in the order the later steps depend on; when a progress window
        /// exists it moves through 0, 10, 60, 70, 80 and 100 between them. Any exception is wrapped
        /// once more here, and the shared node list and dictionary are dropped in the finally
        /// block.
        /// </summary>
        static void DeserializeProjectFrom(XmlNode xmlNode) {
            try {

                if (Project.ProgressBarWindow != null) {
                    Project.ProgressBarWindow.SetLabel("Loading... Project");
                    Project.ProgressBarWindow.SetValue(0);
                }

                // Network settings come first so they are in place before the nodes and cards are
                // read. Absent elements are skipped, except for the four calls below, which are
                // made even when their element is null.
                if (xmlNode["ProjectNetwork"] != null)
                    DeserializeProjectNetworkFrom(xmlNode["ProjectNetwork"]);
                if (xmlNode["ProjectNetworkAddress"] != null)
                    DeserializeProjectNetworkAddressFrom(xmlNode["ProjectNetworkAddress"]);
                if (xmlNode["Temperature"] != null)
                    DeserializeTemperatureFrom(xmlNode["Temperature"]);
                DeserializeRealtimeEQFrom(xmlNode["RealtimeEQ"]);
                DeserializeRunPSXProxyOnPCFrom(xmlNode["RunPSXProxyOnPC"]);
                DeserializePSXProxyIpOnPCFrom(xmlNode["PSXProxyIpOnPC"]);
                DeserializeRunPSXProxyWithoutCSD(xmlNode["RunPSXProxyWithoutCSD"]);

                if (Project.ProgressBarWindow != null) {
                    Project.ProgressBarWindow.SetValue(10);
                }

                // isNetworkIgnore is read from the project info but applied to the project only at
                // the very end, after renumbering and room-combine formatting.
                XmlNode projectInfoNode = xmlNode["ProjectInfo"];
                bool isNetworkIgnore = false;
                if (projectInfoNode != null)
                {
                    DeserializeProjectInfoFrom(projectInfoNode, out isNetworkIgnore);
                }

                if (Project.ProgressBarWindow != null) {
                    Project.ProgressBarWindow.SetValue(60);
                }

                // Attempting to load a file that differs from the network
                // triggers a warning about the influence of the network on wiring.
                networkDiffersOnOpenFile = false;

                // Process Nodes and Cards -- deserializing the node loads the card
                if (xmlNode["Nodes"] != null) 
                    DeserializeNodesFrom(xmlNode["Nodes"]);
                if (xmlNode["ExpansionCards"] != null)
                    DeserializeCardsFrom(xmlNode["ExpansionCards"]);

                if (Project.ProgressBarWindow != null) {
                    Project.ProgressBarWindow.SetValue(70);
                }

                if (xmlNode["Text"] != null)
                    DeserializeTextNotesFrom(xmlNode["Text"], null);

                // Transition to ExCarSt 2.0, heal the divided card
                List<CardStream> passThroughChannelCardStreamList = new List<CardStream>();
                // HealCompositeIOBlocks fills the list; only when it adds at least one stream is
                // the ID pool cleared and each stream moved to hidden channels.
                Project.HealCompositeIOBlocks(passThroughChannelCardStreamList);
                if (passThroughChannelCardStreamList.Count > 0) {
                    Project.nodeIDService.ClearThePool(); // clear the NodeID pool
                    foreach (CardStream cardStream in passThroughChannelCardStreamList) {
                        cardStream.TransitionToHiddenChannels();
                    }
                }

                // Makes an array to reduce the number of .Where calls.
                fileNodeSearchList = Project.GetAbstractNodesUnsorted();

                // The snapshot taken just above reflects the nodes after healing. Every later pass
                // and the collision fix reuse this array, so the node list is fetched only once;
                // here each non-networked Gonzo refreshes its status from it.
                var gNodes = from node in fileNodeSearchList.OfType<Gonzo>()
                             select node into gnz
                             where !gnz.IsNetworked
                             select gnz;
                foreach (Gonzo gNode in gNodes) {
                    gNode.UpdateBottomStatus();
                }

                {
                    // Renumber Networked Nodes; at this point clear the node ID pool
                    Project.nodeIDService.ClearThePool(); // clear the NodeID pool

                    // Possibly relevant nodes...
                    var ioNodes = from node in fileNodeSearchList.OfType<IONode>()
                                                   where (node.OwnerDSP is Gonzo)
                                                   select node;

                    // The pool was cleared just above, so GetUsableNodeIDString hands out IDs
                    // afresh. Each IO node owned by an old-version PSX (IsPowerShareX and
                    // IsOldVersionPsx), or whose card type is one of the five listed, gets a new
                    // ID; all other IO nodes keep theirs.
                    foreach (IONode node in ioNodes) {
                        Gonzo DSP = (Gonzo)(node.OwnerDSP);
                        // Reassignment of PSX node IDs to prevent node ID collisions between PSX and messages from the DSP being misinterpreted.

                        if ((DSP.IsPowerShareX && DSP.IsOldVersionPsx) // this is a 3.0 or earlier version of PSX
                                || node.IoCardType == NetworkNode.IOCardType.PMCOBRANET
                                || node.IoCardType == NetworkNode.IOCardType.DANTE_MODULE
                                || node.IoCardType == NetworkNode.IOCardType.AES3
                                || node.IoCardType == NetworkNode.IOCardType.PMAMPLINK
								|| node.IoCardType == NetworkNode.IOCardType.PMESPLINK
							)
                        {
                            node.NodeID = Project.GetUsableNodeIDString();
                        }
                    }
                }

                // Make a pre-sync list to check the sync and reassign nodeIDs on PSX V3.0 SP Modules
                string[] presyncIDs = new string[fileNodeSearchList.Length];
                // presyncIDs is index-aligned with fileNodeSearchList. It records IDs after the IO
                // renumbering but before the SP-module reassignment and the collision fix, and the
                // assignment block later maps each saved targetID through it.
                for (int i = 0; i < fileNodeSearchList.Length; i++) {
                    presyncIDs[i] = fileNodeSearchList[i].NodeID;
                }

                // Reassignment of PSX V3.0 module nodeIDs old format.
                var spNodes = from node in fileNodeSearchList
                              where node is SPModuleNode
                              select (SPModuleNode)node;

                // Only SP modules whose owner is an old-version PSX are reassigned; a module with
                // no Gonzo owner is left as is.
                foreach (var spNode in spNodes) {
                    Gonzo DSP = spNode.OwnerDSP as Gonzo;
                    if (DSP != null && DSP.IsPowerShareX && DSP.IsOldVersionPsx) {
                        DSP.ReassignNodeID(spNode);
                    }
                }

                IDEForm.Instance.ReAssignMainDevice();
                #region Collision Fix
                // GetNodeHashtable builds the lookup dictionary used by later steps and returns
                // the collisions through CollisionNodes; a FileReadException is logged to the
                // console and turned into a wiring error, which ends the load.
                try {
                    Project.FileNodeSearchDictionary = Project.GetNodeHashtable(fileNodeSearchList, out CollisionNodes);
                } catch (FileReadException ex) {
                    Console.WriteLine(ex.Message);
                    throw new PmSeriesWiringException(ex.Message, ex);
                }
                // Tuples whose second and third items match need nothing. For the rest, the first
                // node whose ID equals the second item and whose label equals the first item's
                // label takes the third item as its ID. For example, a tuple (node labelled Mixer,
                // "12", "40") moves the node with ID 12 and label Mixer to ID 40; if no node
                // matches, nothing changes.
                foreach (Tuple<AbstractNode, string, string> collisionNode in CollisionNodes.Where((n) => {
                    return !n.Item2.Equals(n.Item3);
                })) {
                    AbstractNode origin = fileNodeSearchList.Where((n) => {
                        return n.NodeID.Equals(collisionNode.Item2) && n.LabelString.Equals(collisionNode.Item1.LabelString);
                    }).FirstOrDefault();
                    if (origin != null) { origin.NodeID = collisionNode.Item3; }
                }
                #endregion Collision Fix

                // Deserialize the Panels
                if (xmlNode["ParameterSets"] != null)
                    DeserializeParameterSetsFrom(xmlNode["ParameterSets"]);
                // Parameter sets are read before their lists, groups, RC groups and timers, and
                // all of them come after the node IDs have been settled above.
                if (xmlNode["ParameterSetLists"] != null)
                    DeserializePanelListsFrom(xmlNode["ParameterSetLists"]);
                if (xmlNode["Groups"] != null)
                    DeserializeGroupsFrom(xmlNode["Groups"]);
                if (xmlNode["RCGroups"] != null)
                    DeserializeRCGroupsFrom(xmlNode["RCGroups"]);
                if (xmlNode["Timers"] != null)
                    DeserializeTimersFrom(xmlNode["Timers"]);

                if (Project.ProgressBarWindow != null) {
                    Project.ProgressBarWindow.SetValue(80);
                }

                // Need to assign the PortLink.PortLinkManagerInternal by this point.
                if (xmlNode["PortLinks"] != null)
                    DeserializePortLinksFrom(xmlNode["PortLinks"]);

                // With its blocks and links read, each amplifier is set up as read (its signal
                // chain, the SP kernel, is built); an older PowerShare-X was set up in the first pass.
                foreach (Gonzo gonzo in fileNodeSearchList.OfType<Gonzo>().Where(g => !g.IsOldVersionPsx)) {
                    gonzo.DoPostReadInitialization(false);
                }

                if (Project.ProgressBarWindow != null) {
                    Project.ProgressBarWindow.SetValue(100);
                }

                // Set the each target ID in the assignment object.
                if (xmlNode["Assignment"] != null) {
                    // Before the assignments are read, every attribute named targetID (case
                    // ignored) two levels below the Assignment element is rewritten in place
                    // through GetReassignNodeIDFromAssignment using the pre-sync IDs; this changes
                    // the caller's XML document itself.
                    foreach (XmlNode findNode in xmlNode["Assignment"].ChildNodes) {
                        foreach (XmlNode childNode in findNode.ChildNodes) {
                            foreach (XmlAttribute atr in childNode.Attributes) {
                                if (atr.Name.EqualsIgnoreCase("targetID")) {
                                    atr.Value = GetReassignNodeIDFromAssignment(atr.Value, presyncIDs);
                                }
                            }
                        }
                    }
                    DeserializeAssignmentFrom(xmlNode["Assignment"], Project.ProgressBarWindow);
                }

                if (xmlNode["SnapshotAssignment"] != null)
                    DeserializeSnapshotAssignmentFrom(xmlNode["SnapshotAssignment"]);

                if (xmlNode["ProhibitLabelPropagationPorts"] != null)
                    DeserializeProhibitLabelPropagation(xmlNode["ProhibitLabelPropagationPorts"]);

                // FIR data is read only when FIR mode is on, which a file containing FIR content
                // has already forced in DeserializeProject.
                if (Project.IsFIRMode && xmlNode["FIR"] != null) {
                    DeserializeFIR(xmlNode["FIR"]);
                }

                // Room renumbering and room-combine formatting run last because they read the RC
                // groups, parameter sets and nodes built above; the network-ignore mode from the
                // project info is applied only after them.
                DoRenumbering();
                FormattingRoomCombineValue();
                Project.IsNetworkIgnoreMode = isNetworkIgnore;

                Project.UpdateSystemCommandState();
                Project.DdoPanel.UpdateLinkState(true);									// Need to update the link highlight in the PortList

                if (networkDiffersOnOpenFile) {
                    string csdNetwork = Project.GetProjectNetworkAddressPrefix();

                    // The string "BAD" in fileNetworkAddress selects the message for a badly
                    // formed address.
                    if (fileNetworkAddress == "BAD") {
                        MessageBox.Show(Project
                            , "The CSD network: [" + csdNetwork + "] differs from the project file network which has a badly formed IP Address"
                            , "Network Mismatch", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    } else {
                        List<string> fileNetworkList = new List<string>(fileNetworkAddress.Split('.'));
                        if (4 == fileNetworkList.Count && "0" != fileNetworkList[3]) { fileNetworkList.RemoveAt(3); }
                        if (3 == fileNetworkList.Count) { fileNetworkList.Add("0"); }

                        MessageBox.Show(Project
                            , "The CSD network: [" + csdNetwork + "] differs from the project file network: [" +
                                       string.Join(".", fileNetworkList) + "]"
                            , "Network Mismatch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // Cleared after the warning so it is shown once per load.
                    networkDiffersOnOpenFile = false;
                }
            } catch (PmSeriesWiringException exception) {
                // Each catch tags the caught exception's Data and wraps it, keeping wiring errors
                // apart from all others. DeserializeProject then wraps a wiring error once more,
                // so the exception caught here sits two inner levels down.
                exception.Data.Add("Exception type re-thrown", "Exception");
                throw new PmSeriesWiringException("PmSeriesWiringException occurred", exception);
            } catch (Exception exception) {
                exception.Data.Add("Exception type re-thrown", "Exception");
                throw new Exception("Exception occurred", exception);
            } finally {
                // Both shared lookups are dropped on success or failure, so code that reads
                // fileNodeSearchList outside a load finds null.
                fileNodeSearchList = null;
                Project.FileNodeSearchDictionary = null;
            }
        }

        #region Missing RemoteProperty Processing
        /// <summary>
        /// Handles only Group-type panel objects. Child elements with targetType "Property" and
        /// both targetID and targetProp present are grouped into a map from target ID to property
        /// names. Then, for each target found among the loaded nodes whose owner is a PSX Gonzo,
        /// every expected property name not already listed is added as a remote property. Relies on
        /// fileNodeSearchList, so it works only during a load.
        /// </summary>
        static void CheckMissingRemoteProperty(PanelObject panelObj, XmlNode xmlNode) {
            // if TargetType is typed "Gruop", and Assign Type is "Property",
            // if all "inputMuteX" "outputMuteX" "inputGainX" "outputGainX" haven't assigned, add them to GroupRemoteProperty.
            // if all "clipThreshold" "clipEnabled" "peakEnabled" haven't assigned, add them to GroupRemoteProperty.
            if (panelObj.TargetType != AssignTargetType.Group) return;

            List<string> srcPropertyNames = new List<string>();
            Dictionary<string, List<string>> srcMap = new Dictionary<string, List<string>>();
            // Children missing any of the three attributes, or with another targetType, are
            // ignored; a property named twice for one target is kept as a repeated list entry.
            foreach (XmlNode assignNode in xmlNode.ChildNodes) {
                XmlAttribute atype = assignNode.Attributes["targetType"];
                XmlAttribute aid = assignNode.Attributes["targetID"];
                XmlAttribute aProp = assignNode.Attributes["targetProp"];

                if (aid != null && aProp != null && atype != null && atype.Value.Equals("Property")) {
                    if (!srcMap.ContainsKey(aid.Value)) {
                        srcPropertyNames = new List<string>();
                        srcPropertyNames.Add(aProp.Value);
                        srcMap.Add(aid.Value, srcPropertyNames);
                    } else if (srcMap.TryGetValue(aid.Value, out srcPropertyNames)) {
                        srcPropertyNames.Add(aProp.Value);
                        srcMap[aid.Value] = srcPropertyNames;
                    }
                }
            }

            // check property keys.
            if (srcMap.Keys == null || srcMap.Count < 1) { return; }
            foreach (string targetId in srcMap.Keys) {
                // A target ID that matches no loaded node, or a node whose owner is not a PSX
                // Gonzo, is skipped; only the first node with that ID is considered.
                AbstractNode tagNode = fileNodeSearchList.FirstOrDefault((AbstractNode node) => { return node.NodeID == targetId; });
                if (tagNode != null && tagNode.OwnerDSP != null) {
                    Gonzo dsp = tagNode.OwnerDSP as Gonzo;
                    if (dsp != null && dsp.IsPowerShareX) {

                        List<string> targetProps;
                        targetProps = srcMap[targetId];
                        if (targetProps != null && targetProps.Count >= 1) {
                            // A SummingMixer is checked for 16 names, the four kinds for channels
                            // 1 to 4, so if only inputMute1 was assigned the other 15 are added. A
                            // DriverProtection is checked for three names, and any other node type
                            // gets nothing.
                            if (tagNode is SummingMixer) {
                                for (int i = 1; i <= 4; i++) {
                                    if (!targetProps.Contains("inputMute" + i)) {
                                        AddGroupRemoteProperty(panelObj, tagNode, "inputMute" + i);
                                    }

                                    if (!targetProps.Contains("outputMute" + i)) {
                                        AddGroupRemoteProperty(panelObj, tagNode, "outputMute" + i);
                                    }

                                    if (!targetProps.Contains("inputGain" + i)) {
                                        AddGroupRemoteProperty(panelObj, tagNode, "inputGain" + i);
                                    }

                                    if (!targetProps.Contains("outputGain" + i)) {
                                        AddGroupRemoteProperty(panelObj, tagNode, "outputGain" + i);
                                    }
                                }
                            } else if (tagNode is DriverProtection) {
                                if (!targetProps.Contains("clipThreshold")) {
                                    AddGroupRemoteProperty(panelObj, tagNode, "clipThreshold");
                                }
                                if (!targetProps.Contains("clipEnabled")) {
                                    AddGroupRemoteProperty(panelObj, tagNode, "clipEnabled");
                                }
                                if (!targetProps.Contains("peakEnabled")) {
                                    AddGroupRemoteProperty(panelObj, tagNode, "peakEnabled");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always uses a CONTROL link. Nothing happens when the node has no property by that name,
        /// when the property is not a NodeProperty, or when it has no owner; otherwise the new
        /// remote property is attached to the panel object and DirtyFlag is set on the main form.
        /// </summary>
        static void AddGroupRemoteProperty(PanelObject panelObj, AbstractNode targetNode, string srcPropName) {
            LinkType dstLink = LinkType.CONTROL;
            NodeProperty srcProperty = targetNode.GetProperty(srcPropName) as NodeProperty;
            if (srcProperty != null && srcProperty.OwnerNode != null && dstLink != LinkType.NONE) {
                RemoteProperty realProperty = RemoteProperty.CreateInstance(panelObj, srcProperty, dstLink);
                panelObj.AddRemoteProperty(realProperty);
                IDEForm.Instance.DirtyFlag = true;
            }
        }
        #endregion Missing RemoteProperty Processing

        /// <summary>
        /// Collects, from every RC group whose base object is a CRR or GPRC, the pairs that node's
        /// GetRoomList returns for the group; groups with any other base object, or none,
        /// contribute nothing. If any pairs are found, one note is shown before the first is
        /// renumbered, and each pair is then passed to its group's RenumberRoomsForDeserializer.
        /// </summary>
        static void DoRenumbering()
        {
            List<Tuple<RCGroup, AbstractNode>> comb = new List<Tuple<RCGroup, AbstractNode>>();

            foreach (RCGroup grp in IDEForm.Instance.RCProjectGroups)
            {
                AbstractNode cRef = grp.GetGroupBaseObject();

                CheckRooms deligate = null;
                if (cRef is Norvivex.Creator.Nodes.CRR)
                    deligate = (cRef as Norvivex.Creator.Nodes.CRR).GetRoomList;

                if (cRef is Norvivex.Creator.Nodes.GPRC)
                    deligate = (cRef as Norvivex.Creator.Nodes.GPRC).GetRoomList;

                if (deligate != null)
                {
                    comb.AddRange(deligate(grp));
                }
            }

            bool first = true;
            // cStr lists the group Index once per pair, not once per group, so pairs from groups
            // 2, 2 and 5 give "2 / 2 / 5"; with no pairs the loop is skipped and no note appears.
            string cStr = String.Join(" / ", comb.Select(value => value.Item1.Index));
            foreach (Tuple<RCGroup, AbstractNode> item in comb)
            {
                if (first)
                {
                    MessageBox.Show("There are some missing room numbers in RC Group " +  cStr + ".\n" +
                                    "Room numbers in RC Group " +  cStr + " will be renumbered.", "Note", MessageBoxButtons.OK, MessageBoxIcon.None);
                    first = false;
                }
                item.Item1.RenumberRoomsForDeserializer(item);
            }
        }

        /// <summary>
        /// Brings every room-combine value to the current format in two phases. First, only when
        /// some CRR or GPRC is in a parameter set, each parameter set's remote roomCombine values
        /// are converted, with a note shown at most once. Then every CRR and GPRC node's own
        /// roomCombine is converted. Because the first phase runs before that, RequireDialog
        /// compares parameter-set values with node values as read, or as rebuilt from the layout
        /// state.
        /// </summary>
        static public void FormattingRoomCombineValue()
        {
            List<CRR> crrList = IDEForm.Instance.GetAbstractNodes<CRR>(-1);
            List<GPRC> rcList = IDEForm.Instance.GetAbstractNodes<GPRC>(-1);


            if (crrList.Any(crr => IDEForm.Instance.IsNodeInParameterSet(crr)) ||
                rcList.Any(gprc => IDEForm.Instance.IsNodeInParameterSet(gprc)))
            {
                bool displayed = false;
                foreach (ParameterSet set in IDEForm.Instance.ProjectParamSets)
                {
                    RemoteProperty[] list = set.GetRemoteProperties().Where(
                        x => x.SrcProperty != null && x.SrcProperty.Name == "roomCombine").ToList().ToArray();

                    foreach (RemoteProperty rp in list)
                    {
                        NodeProperty np = rp.SrcProperty;
                        string oldValue = np.GetValue().ToString();
                        string value = rp.GetValue().ToString();

                        if (np.OwnerNode is CRR)
                        {
                            // For a CRR, an empty or "N" node value is rebuilt from its
                            // roomLayoutState, when that is not empty, before RequireDialog reads
                            // it, so the comparison uses the rebuilt value.
                            if (oldValue.Equals(string.Empty) || oldValue.Equals("N"))
                            {
                                CRR crr = np.OwnerNode as CRR;
                                string state = crr.GetProperty("roomLayoutState").GetValue().ToString();
                                if (!state.Equals(string.Empty))
                                {
                                    System.Windows.Controls.Canvas canvas = (System.Windows.Controls.Canvas)crr.DeserializeRoomState(state);
                                    crr.RoomNumberToDictionaryForRounded();
                                    string combine = crr.MakeCombineValueForRounded(canvas);
                                    np.SetValue(combine);
                                }
                            }
                        }

                        // displayed carries over across all parameter sets, so the note appears at
                        // most once per call.
                        if (RequireDialog(rp, displayed))
                        {
                            MessageBox.Show("Some Parameter Sets cannot be converted accurately. It is recommended to re-register the CRR settings to Parameter Sets.", "Note", MessageBoxButtons.OK, MessageBoxIcon.None);
                            displayed = true;
                        }

                        // The remote value captured before any change is converted with
                        // ParseParameterSetFormat only when the owning node reports that it is not
                        // in the latest form; values already current are left alone.
                        if (np.OwnerNode is CRR)
                        {
                            CRR crr = np.OwnerNode as CRR;
                            if (crr != null && !crr.IsValueOfCombineLatest(value))
                            {
                                string result = crr.ParseParameterSetFormat(value);
                                rp.SetValue(result);
                            }
                        }
                        else if (np.OwnerNode is GPRC)
                        {
                            GPRC gprc = np.OwnerNode as GPRC;
                            if (gprc != null && !gprc.IsValueOfCombineLatest(value))
                            {
                                string result = gprc.ParseParameterSetFormat(value);
                                rp.SetValue(result);
                            }
                        }
                    }

                }
            }

            // An empty or "N" value becomes the node's all-split value; any other value not in the
            // latest form goes through ParseNewFormat, and current values are untouched. The GPRC
            // loop below follows the same rule.
            foreach (CRR crr in crrList)
            {
                CreatorProperty cp = crr.GetProperty("roomCombine");
                string value = cp.GetValue().ToString();

                if (value.Equals(string.Empty) || value.Equals("N"))
                {
                    cp.SetValue(crr.GetAllSplitValue());
                }
                else if(!crr.IsValueOfCombineLatest(value))
                {
                    cp.SetValue(crr.ParseNewFormat(value));
                }
            }

            foreach (GPRC gprc in rcList)
            {
                CreatorProperty cp = gprc.GetProperty("roomCombine");
                string value = cp.GetValue().ToString();

                if (value.Equals(String.Empty) || value.Equals("N"))
                {
                    cp.SetValue(gprc.GetAllSplitValue());
                }
                else if (!gprc.IsValueOfCombineLatest(value))
                {
                    cp.SetValue(gprc.ParseNewFormat(value));
                }
            }
        }

        /// <summary>
        /// Returns true only when no note has been shown yet, the remote value is neither empty nor
        /// "N" and contains '+' or '|', and the two values split on '}' give different numbers of
        /// non-empty pieces. For example, a node value "{1}{2}" gives 2 pieces and a remote value
        /// "{1+2}" gives 1, so the note is needed.
        /// </summary>
        static private bool RequireDialog(RemoteProperty remoteProperty, bool displayedDialog)
        {
            if (displayedDialog) return false;
            NodeProperty nodeProperty = remoteProperty.SrcProperty;
            if (nodeProperty == null) return false;
            string oldValue = nodeProperty.GetValue().ToString();
            string value = remoteProperty.GetValue().ToString();
            if (value.Equals(string.Empty) || value.Equals("N")) return false;
            if (!value.Contains("+") && !value.Contains("|")) return false;

            int oldCount = oldValue.Split(new char[] { '}' }, StringSplitOptions.RemoveEmptyEntries).ToArray().Length;
            int count = value.Split(new char[] { '}' }, StringSplitOptions.RemoveEmptyEntries).ToArray().Length;

            if (oldCount == count) return false;

            return true;
        }

        /// <summary>
        /// Uses the same flag handling, message display and completion event as DeserializeProject,
        /// but reads through DeserializeModelFrom with the given device list. It does no FIR setup,
        /// ID-list reset or exception wrapping.
        /// </summary>
        public static void DeserializeModel(XmlNode xmlNode, ICollection<AbstractNode> modelDeviceList)
        {
            IsDeserializing = true;
            printDanteMsg = false;
            printEspAmmMsg = false;

            DeserializeModelFrom(xmlNode, modelDeviceList);

            if (printDanteMsg)
            {
                ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "DanteWarningMsg", "Project file update",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (printEspAmmMsg)
            {
                ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "EspAmmMsg", "Project file warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            IsDeserializing = false;
            if (FinishedDeserializing != null)
            {
                FinishedDeserializing(null, new EventArgs());
            }
        }
    }
}
