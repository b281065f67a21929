using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects;

namespace Norvivex.Creator.General.ProjectFile
{
    // The project settings read ahead of the nodes, and the opening of a model into the project.
    internal static partial class ProjectFileDeserializer
    {
        /// <summary>
        /// The address of the PC's project network interface when the file was saved (empty when
        /// the PC had none); the PSX proxy on the PC answered there.
        /// </summary>
        public static string PSXProxyIpOnPC { get; private set; } = string.Empty;

        #region Project settings

        // <ProjectNetwork>192.168.1</ProjectNetwork> of the older files: the network prefix of the
        // project. A ProjectNetworkAddress element, read after it, takes precedence.
        private static void DeserializeProjectNetworkFrom(XmlNode xmlNode)
        {
            string prefix = xmlNode.InnerText.Trim();
            if (prefix.Length > 0)
            {
                Project.ProjectNetworkAddress = prefix;
            }
        }

        // <Temperature value="68.000"/>, in Fahrenheit.
        private static void DeserializeTemperatureFrom(XmlNode xmlNode)
        {
            if (xmlNode.Attributes["value"] != null)
            {
                Project.Temperature.SetValueFrom(double.Parse(xmlNode.Attributes["value"].Value), TemperatureTypes.Fahrenheit);
            }
        }

        // <RealtimeEQ value="True|False"/>. The settings below are optional: a file without the
        // element leaves the current setting.
        private static void DeserializeRealtimeEQFrom(XmlNode xmlNode)
        {
            if (xmlNode != null && xmlNode.Attributes["value"] != null)
            {
                Project.AvailableRealtimeEQ = bool.Parse(xmlNode.Attributes["value"].Value);
            }
        }

        // <RunPSXProxyOnPC value="Both|PCProxyOnly|DeviceProxyOnly"/>
        private static void DeserializeRunPSXProxyOnPCFrom(XmlNode xmlNode)
        {
            if (xmlNode != null && xmlNode.Attributes["value"] != null)
            {
                Project.PsxProxy = (IDEForm.PSXProxyType)Enum.Parse(typeof(IDEForm.PSXProxyType), xmlNode.Attributes["value"].Value);
            }
        }

        // <PSXProxyIpOnPC value="ipAddress"/>
        private static void DeserializePSXProxyIpOnPCFrom(XmlNode xmlNode)
        {
            PSXProxyIpOnPC = xmlNode != null && xmlNode.Attributes["value"] != null ? xmlNode.Attributes["value"].Value : string.Empty;
        }

        // <RunPSXProxyWithoutCSD value="True|False"/>
        private static void DeserializeRunPSXProxyWithoutCSD(XmlNode xmlNode)
        {
            if (xmlNode != null && xmlNode.Attributes["value"] != null)
            {
                Project.IsPSXProxyAutoRunMode = bool.Parse(xmlNode.Attributes["value"].Value);
            }
        }

        #endregion

        #region Model

        /// <summary>
        /// Adds the devices of a model (a saved project) to the open project. Node IDs that the
        /// project already uses are renumbered. When the project has programming of its own, the
        /// model's programmed parameter sets, groups, RC groups, timers and panel lists move into
        /// the project's free slots (in order: the first programmed one into the first free slot)
        /// and every reference to them follows; otherwise they replace the project's. The new
        /// devices are added to modelDeviceList.
        /// </summary>
        private static void DeserializeModelFrom(XmlNode xmlNode, ICollection<AbstractNode> modelDeviceList)
        {
            missingLinkNodeIds = new List<string>();
            IsRemovalMode_FIR = false;
            IsComplementMode_FIR = false;
            RenumberIDs_FIR = new Dictionary<string, string>();
            ContainsFIR = xmlNode.OuterXml.Contains("Norvivex.Creator.Nodes.FIR");

            AbstractNode[] existingNodes = Project.GetAbstractNodesUnsorted();
            CollisionNodeIds = xmlNode["Nodes"] != null ? GetCollisionNodeIds(xmlNode, existingNodes).ToList() : new List<string>();
            inMergeProgramming = false;

            try
            {
                if (xmlNode["Nodes"] != null)
                    DeserializeNodesFrom(xmlNode["Nodes"]);
                if (xmlNode["ExpansionCards"] != null)
                    DeserializeCardsFrom(xmlNode["ExpansionCards"]);
                if (xmlNode["Text"] != null)
                    DeserializeTextNotesFrom(xmlNode["Text"], null);

                fileNodeSearchList = Project.GetAbstractNodesUnsorted();
                foreach (NetworkNode device in fileNodeSearchList.Except(existingNodes).OfType<NetworkNode>())
                {
                    modelDeviceList.Add(device);
                }

                // As in a project load: a node that took the ID of one already in the project gets
                // the new ID the node table gave it.
                Project.FileNodeSearchDictionary = Project.GetNodeHashtable(fileNodeSearchList, out CollisionNodes);
                foreach (Tuple<AbstractNode, string, string> collisionNode in CollisionNodes.Where(n => !n.Item2.Equals(n.Item3)))
                {
                    AbstractNode origin = fileNodeSearchList.Except(existingNodes).FirstOrDefault(n => n.NodeID.Equals(collisionNode.Item2) && n.LabelString.Equals(collisionNode.Item1.LabelString));
                    if (origin != null)
                    {
                        origin.NodeID = collisionNode.Item3;
                    }
                }

                bool loadProgramming = true;
                if (ProjectHasProgramming())
                {
                    loadProgramming = PrepareMergeProgramming(xmlNode);
                    if (!loadProgramming)
                    {
                        MessageBox.Show(Project,
                            "The project has too few free parameter sets, groups, RC groups, timers or panel lists for the programming of the model. The devices of the model are added without it.",
                            "Open Model", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                if (loadProgramming)
                {
                    if (inMergeProgramming)
                    {
                        if (xmlNode["ParameterSets"] != null && viablePArray.Length > 0)
                            DeserializeParameterSetsFrom(xmlNode["ParameterSets"], viablePArray, remapPaSets);
                        if (xmlNode["ParameterSetLists"] != null && viablePLArray.Length > 0)
                            DeserializePanelListsFrom(xmlNode["ParameterSetLists"], viablePLArray, remapPanels);
                        if (xmlNode["Groups"] != null && viableGArray.Length > 0)
                            DeserializeGroupsFrom(xmlNode["Groups"], viableGArray, remapGroups);
                        if (xmlNode["RCGroups"] != null && viableRCGArray.Length > 0)
                            DeserializeRCGroupsFrom(xmlNode["RCGroups"], viableRCGArray, remapRCGroups);
                        if (xmlNode["Timers"] != null && viableTArray.Length > 0)
                            DeserializeTimersFrom(xmlNode["Timers"], viableTArray, remapTimers);
                    }
                    else
                    {
                        if (xmlNode["ParameterSets"] != null)
                            DeserializeParameterSetsFrom(xmlNode["ParameterSets"]);
                        if (xmlNode["ParameterSetLists"] != null)
                            DeserializePanelListsFrom(xmlNode["ParameterSetLists"]);
                        if (xmlNode["Groups"] != null)
                            DeserializeGroupsFrom(xmlNode["Groups"]);
                        if (xmlNode["RCGroups"] != null)
                            DeserializeRCGroupsFrom(xmlNode["RCGroups"]);
                        if (xmlNode["Timers"] != null)
                            DeserializeTimersFrom(xmlNode["Timers"]);
                    }
                }

                if (xmlNode["PortLinks"] != null)
                    DeserializePortLinksFrom(xmlNode["PortLinks"]);

                if (loadProgramming)
                {
                    if (xmlNode["Assignment"] != null)
                        DeserializeAssignmentFrom(xmlNode["Assignment"], Project.ProgressBarWindow);
                    if (xmlNode["SnapshotAssignment"] != null)
                        DeserializeSnapshotAssignmentFrom(xmlNode["SnapshotAssignment"]);
                }

                if (xmlNode["ProhibitLabelPropagationPorts"] != null)
                    DeserializeProhibitLabelPropagation(xmlNode["ProhibitLabelPropagationPorts"]);

                Project.UpdateSystemCommandState();
            }
            finally
            {
                inMergeProgramming = false;
                CollisionNodeIds = null;
                fileNodeSearchList = null;
                Project.FileNodeSearchDictionary = null;
            }
        }

        /// <summary>
        /// Pairs the model's programmed panel objects (those named in its Assignment and
        /// SnapshotAssignment elements), in ascending order, with the project's free slots and
        /// turns on the remapping. False, with nothing turned on, when a kind has more programmed
        /// objects than free slots.
        /// </summary>
        private static bool PrepareMergeProgramming(XmlNode xmlNode)
        {
            var availablePaSets = new List<int>();
            var availableGroups = new List<int>();
            var availableRCGroups = new List<int>();
            var availableTimers = new List<int>();
            var availablePanels = new List<int>();
            PopulateAvailablePanelArrays(availablePaSets, availableGroups, availableRCGroups, availableTimers, availablePanels);

            var psets = new List<int>();
            var groups = new List<int>();
            var rcGroups = new List<int>();
            var timers = new List<int>();
            var panels = new List<int>();
            foreach (string name in new[] { "Assignment", "SnapshotAssignment" })
            {
                if (xmlNode[name] != null)
                {
                    PopulateViablePanelArrays(xmlNode[name], psets, groups, rcGroups, timers, panels);
                }
            }

            int[] viableP = psets.Distinct().OrderBy(i => i).ToArray();
            int[] viableG = groups.Distinct().OrderBy(i => i).ToArray();
            int[] viableRCG = rcGroups.Distinct().OrderBy(i => i).ToArray();
            int[] viableT = timers.Distinct().OrderBy(i => i).ToArray();
            int[] viablePL = panels.Distinct().OrderBy(i => i).ToArray();

            if (viableP.Length > availablePaSets.Count || viableG.Length > availableGroups.Count || viableRCG.Length > availableRCGroups.Count
                || viableT.Length > availableTimers.Count || viablePL.Length > availablePanels.Count)
            {
                return false;
            }

            viablePArray = viableP;
            viableGArray = viableG;
            viableRCGArray = viableRCG;
            viableTArray = viableT;
            viablePLArray = viablePL;
            remapPaSets = availablePaSets.Take(viableP.Length).ToArray();
            remapGroups = availableGroups.Take(viableG.Length).ToArray();
            remapRCGroups = availableRCGroups.Take(viableRCG.Length).ToArray();
            remapTimers = availableTimers.Take(viableT.Length).ToArray();
            remapPanels = availablePanels.Take(viablePL.Length).ToArray();
            inMergeProgramming = true;
            return true;
        }

        /// <summary>
        /// The project slot (1-based) that the model's panel object of the given kind and 1-based
        /// index moved into; an index that did not move is returned as it is.
        /// </summary>
        private static int RemapIndex(AssignTargetType targetType, int index)
        {
            return RemapIndex(targetType.ToString(), index);
        }

        /// <summary>
        /// As above, with the kind named as in the file: ParameterSet, Group, RCGroup, Timer or
        /// PanelList.
        /// </summary>
        private static int RemapIndex(string targetType, int index)
        {
            int[] viable;
            int[] remap;
            switch (targetType)
            {
                case "ParameterSet":
                    viable = viablePArray;
                    remap = remapPaSets;
                    break;
                case "Group":
                    viable = viableGArray;
                    remap = remapGroups;
                    break;
                case "RCGroup":
                    viable = viableRCGArray;
                    remap = remapRCGroups;
                    break;
                case "Timer":
                    viable = viableTArray;
                    remap = remapTimers;
                    break;
                case "PanelList":
                    viable = viablePLArray;
                    remap = remapPanels;
                    break;
                default:
                    return index;
            }

            int position = viable == null ? -1 : Array.IndexOf(viable, index);
            return position < 0 ? index : remap[position];
        }

        #endregion
    }
}
