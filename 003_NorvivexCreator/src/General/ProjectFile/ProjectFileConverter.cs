/*
 * Converts a project file in the older XML layout into the current layout, or copies it unchanged
 * when its version number is already above 1.002. Convert reads each top-level section into lists
 * of info objects. It then renames or drops node assignments, maps stored reference ids onto node
 * ids, and fills the indexed panel-object lists so they have no gaps. Next it turns grouped
 * snapshot entries into level and mute assignments and writes everything to the new file. The
 * helper finders do linear lookups over the node and panel-object arrays built during reading.
 * TemperatureInfo is the one section type whose reading and writing are both shown here.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Norvivex.Creator.General.ProjectFile
{
    /// <summary>
    /// All members are static, so a conversion's results live in shared static properties that hold
    /// only the most recent run.
    /// </summary>
    public class ProjectFileConverter
    {
        #region Constructor
        /// <summary>
        /// The private constructor blocks instances; callers use the static Convert directly.
        /// </summary>
        private ProjectFileConverter()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Holds the version parsed from the root element of the file most recently passed to
        /// Convert, and 0 before any parse succeeds; Convert resets it to 0 first, so a failed run
        /// never leaves an earlier file's version here.
        /// </summary>
        public static double LoadingOldVersion
        {
            get;
            private set;
        }

        /// <summary>
        /// Counts Input nodes inside an ESP node; it is zeroed for each ESP node found, so after
        /// Convert it reflects only the last ESP node read.
        /// </summary>
        public static int InputPortCount
        {
            get;
            private set;
        }

        /// <summary>
        /// Counts Output nodes inside an ESP node, reset and filled in step with InputPortCount.
        /// </summary>
        public static int OutputPortCount
        {
            get;
            private set;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets the shared counters to zero once, before any member of the type is first used.
        /// </summary>
        static ProjectFileConverter()
        {
            OutputPortCount = 0;
            InputPortCount = 0;
            LoadingOldVersion = 0;
        }

        /// <summary>
        /// Public flag that Convert clears at the start of each run; nothing in this file sets it
        /// to true.
        /// </summary>
        public static bool FormatExceptionAlreadyOccered
        {
            get; set;
        }

        /// <summary>
        /// Throws on identical paths, a missing root or a missing version attribute; parse and I/O
        /// errors from the XML calls pass through to the caller.
        /// </summary>
        public static void Convert(string oldFileName, string newFileName)
        {
            // Both shared values are reset before loading, so they cannot carry over from an
            // earlier call if this one fails early.
            LoadingOldVersion = 0;
            FormatExceptionAlreadyOccered = false;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(oldFileName);

            // Root elements named either "project" or "Project" are accepted, with the lowercase
            // name tried first.
            XmlNode xmlMainNode = xmlDocument["project"];
            if (xmlMainNode == null)
                xmlMainNode = xmlDocument["Project"];
            // Rejecting identical paths means the source is never copied onto itself or deleted by
            // the write step further down.
            if (oldFileName == newFileName || xmlMainNode == null || xmlMainNode.Attributes["version"] == null)
                throw new Exception("Error: ProjectFileConvert");

            // The version is parsed with the invariant culture, so "1.002" reads the same whatever
            // the machine's locale is.
            LoadingOldVersion = double.Parse(xmlMainNode.Attributes["version"].Value, CultureInfo.InvariantCulture);
            // Files above 1.002 are copied over the target as they are; for example "1.003" is
            // copied, while "1.002" and "1.000" go through the full conversion.
            if (LoadingOldVersion > 1.002)
            {
                File.Copy(oldFileName, newFileName, true);
                return;
            }

            // Sections absent from the source leave these null or empty, and the writer below
            // skips empty or null sections.
            TemperatureInfo temperatureInfo = null;
            ProjectInfo projectInfo = null;
            ArrayList nodeInfoList = new ArrayList();
            ArrayList parameterSetInfoList = new ArrayList();
            ArrayList groupInfoList = new ArrayList();
            ArrayList rcGroupInfoList = new ArrayList();
            ArrayList timerInfoList = new ArrayList();
            ArrayList portLinkInfoList = new ArrayList();

            // Only direct children of the root are inspected; elements with unknown names are
            // ignored.
            foreach (XmlNode node in xmlMainNode)
            {
                if (node.Name == "Environment")
                {
                    // In the old layout the temperature sits inside an Environment element; the
                    // writer below puts it directly under the root.
                    if (node["Temperature"] != null)
                        temperatureInfo = TemperatureInfo.DeserializeFrom(node["Temperature"]);

                }
                else if (node.Name == "projectInfo")
                {
                    projectInfo = ProjectInfo.DeserializeFrom(node);
                }
                else if (node.Name == "nodes")
                {
                    // Node and link elements share one container, so both are handled in the same
                    // pass.
                    foreach (XmlNode childNode in node)
                    {
                        if (childNode.Name == "node")
                        {
                            NodeInfo nodeInfo = NodeInfo.DeserializeFrom(childNode);
                            if (nodeInfo != null)
                            {
                                nodeInfoList.Add(nodeInfo);

                                // Type.GetType returns null for an unknown class name, and
                                // IsAssignableFrom(null) is false, so unknown classes are kept as
                                // plain nodes.
                                if (typeof(Norvivex.Creator.Nodes.ESP).IsAssignableFrom(Type.GetType(nodeInfo.ClassName)))
                                {
                                    // The counters restart for every ESP node, so their values are
                                    // not totals across the file.
                                    InputPortCount = 0;
                                    OutputPortCount = 0;
                                    // An ESP element is expected to have its own nodes child
                                    // holding its inner nodes and links.
                                    foreach (XmlNode childNode2 in childNode["nodes"])
                                    {
                                        if (childNode2.Name == "node")
                                        {
                                            // Inner nodes are read with the ESP node's id passed
                                            // in and are also tagged with ESPNodeID; they are then
                                            // added to the same flat list as top-level nodes, so
                                            // later id lookups find them too.
                                            NodeInfo espNodeInfo = NodeInfo.DeserializeFrom(childNode2, nodeInfo.NodeID);
                                            if (espNodeInfo != null)
                                            {
                                                espNodeInfo.ESPNodeID = nodeInfo.NodeID;
                                                nodeInfoList.Add(espNodeInfo);
                                                // For example, an ESP node holding two Input nodes
                                                // and one Output node leaves InputPortCount at 2 and
                                                // OutputPortCount at 1.
                                                if (Type.GetType(espNodeInfo.ClassName) == typeof(Norvivex.Creator.Nodes.Input))
                                                    InputPortCount++;
                                                else if (Type.GetType(espNodeInfo.ClassName) == typeof(Norvivex.Creator.Nodes.Output))
                                                    OutputPortCount++;
                                            }
                                        }
                                        else if (childNode2.Name == "link")
                                        {
                                            // Links inside an ESP node go into the same list as
                                            // top-level links and are resolved by reference id
                                            // later in the same way.
                                            PortLinkInfo portLinkInfo = PortLinkInfo.DeserializeFrom(childNode2);
                                            if (portLinkInfo != null)
                                                portLinkInfoList.Add(portLinkInfo);
                                        }
                                    }
                                }
                            }
                        }
                        else if (childNode.Name == "link")
                        {
                            PortLinkInfo portLinkInfo = PortLinkInfo.DeserializeFrom(childNode);
                            if (portLinkInfo != null)
                                portLinkInfoList.Add(portLinkInfo);
                        }
                    }
                }
                else if (node.Name == "parametersets")
                {
                    foreach (XmlNode childNode in node)
                    {
                        if (childNode.Name == "pset")
                        {
                            // Each entry keeps the Index it was stored with; the lists may have
                            // gaps that are filled next.
                            PanelObjectInfo parameterSetInfo = PanelObjectInfo.DeserializeFrom(childNode);
                            if (parameterSetInfo != null)
                                parameterSetInfoList.Add(parameterSetInfo);
                        }
                    }
                    // The filler pass walks a snapshot of the parsed entries and inserts
                    // placeholder sets at position i-1 for each missing index. It expects entries
                    // in ascending Index order. With parsed indices 2 and 5, it inserts 1 before
                    // 2, and 3 and 4 before 5, giving 1 to 5 in order.
                    int i = 1;
                    foreach (PanelObjectInfo parameterSetInfo in parameterSetInfoList.ToArray())
                    {
                        // Inserting at i-1 works because after the earlier fills, list position
                        // i-1 is exactly where index i belongs.
                        for (; i < parameterSetInfo.Index; i++)
                            parameterSetInfoList.Insert(i - 1, new ParameterSetInfo(typeof(Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet).Name, i));
                        // This step moves past the existing entry's own index; if two entries
                        // share an index, the second only bumps i and ends up next to the first.
                        i++;
                    }
                    // Trailing placeholders are added up to index 16; with the example above,
                    // indices 6 to 16 are appended, making 16 parameter sets.
                    for (; i <= 16; i++)
                        parameterSetInfoList.Add(new ParameterSetInfo(typeof(Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet).Name, i));
                }
                else if (node.Name == "groups")
                {
                    foreach (XmlNode childNode in node)
                    {
                        if (childNode.Name == "group")
                        {
                            PanelObjectInfo groupInfo = PanelObjectInfo.DeserializeFrom(childNode);
                            if (groupInfo != null)
                                groupInfoList.Add(groupInfo);
                        }
                    }
                    // Groups get the same gap filling as parameter sets, using Group placeholders
                    // up to index 16.
                    int i = 1;
                    foreach (PanelObjectInfo groupInfo in groupInfoList.ToArray())
                    {
                        for (; i < groupInfo.Index; i++)
                            groupInfoList.Insert(i - 1, new GroupInfo(typeof(Norvivex.Creator.PanelObjects.Groups.Group).Name, i));
                        i++;
                    }
                    for (; i <= 16; i++)
                        groupInfoList.Add(new GroupInfo(typeof(Norvivex.Creator.PanelObjects.Groups.Group).Name, i));
                }
                else if (node.Name == "rcGroups")
                {
                    foreach (XmlNode childNode in node)
                    {
                        if (childNode.Name == "rcGroup")
                        {
                            PanelObjectInfo rcGroupInfo = PanelObjectInfo.DeserializeFrom(childNode);
                            if (rcGroupInfo != null)
                                rcGroupInfoList.Add(rcGroupInfo);
                        }
                    }
                    // Remote-control groups are filled in the same way, up to index 16.
                    int i = 1;
                    foreach (PanelObjectInfo rcGroupInfo in rcGroupInfoList.ToArray())
                    {
                        for (; i < rcGroupInfo.Index; i++)
                            rcGroupInfoList.Insert(i - 1, new RCGroupInfo(typeof(Norvivex.Creator.PanelObjects.RCGroups.RCGroup).Name, i));
                        i++;
                    }
                    for (; i <= 16; i++)
                        rcGroupInfoList.Add(new RCGroupInfo(typeof(Norvivex.Creator.PanelObjects.RCGroups.RCGroup).Name, i));
                }
                else if (node.Name == "timers")
                {
                    foreach (XmlNode childNode in node)
                    {
                        if (childNode.Name == "timer")
                        {
                            PanelObjectInfo timerInfo = PanelObjectInfo.DeserializeFrom(childNode);
                            if (timerInfo != null)
                                timerInfoList.Add(timerInfo);
                        }
                    }
                    // Timers are filled in the same way, but the upper bound comes from the
                    // application's timer configuration instead of a fixed 16.
                    int i = 1;
                    foreach (PanelObjectInfo timerInfo in timerInfoList.ToArray())
                    {
                        for (; i < timerInfo.Index; i++)
                            timerInfoList.Insert(i - 1, new TimerInfo(typeof(Norvivex.Creator.PanelObjects.Timers.Timer).Name, i));
                        i++;
                    }
                    // The configured maximum is read from the IDE form's project configuration, so
                    // a conversion needs that form instance to exist.
                    for (; i <= IDEForm.Instance!.ProjectConfiguration.TimerInfo.MaxCount; i++)
                        timerInfoList.Add(new TimerInfo(typeof(Norvivex.Creator.PanelObjects.Timers.Timer).Name, i));
                }
            }

            // The array built here is the lookup table for every node-id and reference-id search
            // below; nodes added to the list later would not be in it.
            NodeInfo[] nodeInfoArray = (nodeInfoList.ToArray(typeof(NodeInfo)) as NodeInfo[])!;
            // Each node's own assignments are renamed from the old display names to the new
            // property names; any entry whose name cannot be mapped is removed.
            foreach (NodeInfo nodeInfo in new ArrayList(nodeInfoArray))
            {
                nodeInfo.GetPropertyInfoList();
                foreach (AssignNodeInfo assignNodeInfo in nodeInfo.GetAssignNodeInfoList())
                {
                    foreach (AssignPropertyInfo assignPropertyInfo in assignNodeInfo.GetAssignPropertyInfoList())
                    {
                        // The name stays null unless one of the patterns below matches, and a null
                        // name removes the assignment further down.
                        string? name = null;
                        if (Type.GetType(nodeInfo.ClassName) == typeof(Norvivex.Creator.Nodes.Duplo))
                        {
                            // Duplo names arrive as a bank and a control label; for example "Bank
                            // 2" with "Control 7" gives CreateBankPropName("control", 2, 7).
                            if (Regex.IsMatch(assignPropertyInfo.OrgBankName, "^Bank [0-9]+$"))
                            {
                                // The regex allows digits only, so the parse cannot fail on
                                // format, but a digit run too long for int makes int.Parse throw.
                                int bank = int.Parse(assignPropertyInfo.OrgBankName.Replace("Bank ", ""));
                                if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Control [0-9]+$"))
                                {
                                    int index = int.Parse(assignPropertyInfo.OrgName.Replace("Control ", ""));
                                    name = Norvivex.Creator.Nodes.Duplo.CreateBankPropName("control", bank, index);
                                }
                            }
                            else if (Regex.IsMatch(assignPropertyInfo.OrgBankName, "^Selector$"))
                            {
                                // The selector needs both its bank name and its own name to read
                                // "Selector" before it maps to selectorControl.
                                if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Selector$"))
                                    name = "selectorControl";
                            }
                            else if (Regex.IsMatch(assignPropertyInfo.OrgBankName, "^Custom$") && Regex.IsMatch(assignPropertyInfo.OrgName, "^Custom$"))
                            {
                                // A custom entry maps only when both the bank name and the name
                                // are "Custom"; any other bank name leaves the name null.
                                name = "custom";
                            }
                        }
                        else if (Type.GetType(nodeInfo.ClassName) == typeof(Norvivex.Creator.Nodes.Technic))
                        {
                            // Technic assignments are matched by name alone, and the bank name is
                            // ignored.
                            if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Select$"))
                                name = Norvivex.Creator.Nodes.Technic.PROP_SELECTOR_CONTROL;
                            else if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Volume$"))
                                name = Norvivex.Creator.Nodes.Technic.PROP_VOLUME;
                        }
                        else if (Type.GetType(nodeInfo.ClassName) == typeof(Norvivex.Creator.Nodes.GPI))
                        {
                            // "Digital Control Input Off 3" does not match this pattern because
                            // "Off 3" is not all digits, so its branch below is reached.
                            if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Digital Control Input [0-9]+$"))
                            {
                                int index = int.Parse(assignPropertyInfo.OrgName.Replace("Digital Control Input ", ""));
                                // A snapshot link on a digital input becomes a snapshot-on link
                                // with an ON name; for example "Digital Control Input 4" with
                                // SNAPSHOT becomes digitalON4 with SNAPSHOT_ON, and otherwise it
                                // becomes digital4 with the link type unchanged.
                                if (assignPropertyInfo.TargetLinkType == LinkType.SNAPSHOT.ToString())
                                {
                                    name = "digitalON" + index;
                                    assignPropertyInfo.TargetLinkType = LinkType.SNAPSHOT_ON.ToString();
                                }
                                else
                                {
                                    name = "digital" + index;
                                }
                            }

                            else if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Digital Control Input Off [0-9]+$"))
                            {
                                // Off inputs always get the snapshot-off link type, whatever link
                                // type they had.
                                int index = int.Parse(assignPropertyInfo.OrgName.Replace("Digital Control Input Off ", ""));
                                name = "digitalOFF" + index;
                                assignPropertyInfo.TargetLinkType = LinkType.SNAPSHOT_OFF.ToString();
                            }
                            else if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Digital Up/Down [0-9]+$"))
                            {
                                // For example "Digital Up/Down 2" becomes digitalUpDown2.
                                int index = int.Parse(assignPropertyInfo.OrgName.Replace("Digital Up/Down ", ""));
                                name = "digitalUpDown" + index;
                            }
                            else if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Analog Control Input [0-9]+$"))
                            {
                                // For example "Analog Control Input 1" becomes analog1.
                                int index = int.Parse(assignPropertyInfo.OrgName.Replace("Analog Control Input ", ""));
                                name = "analog" + index;
                            }
                        }
                        else if (Type.GetType(nodeInfo.ClassName) == typeof(Norvivex.Creator.Nodes.Serialin))
                        {
                            // For example "SerialInput 3" becomes input3; node classes not listed
                            // above never get a name, so all of their assignments are removed.
                            if (Regex.IsMatch(assignPropertyInfo.OrgName, "^SerialInput [0-9]+$"))
                            {
                                int index = int.Parse(assignPropertyInfo.OrgName.Replace("SerialInput ", ""));
                                name = "input" + index;
                            }
                        }

                        if (name != null)
                        {
                            assignPropertyInfo.Name = name;
                            // Only property targets need their target name and value converted;
                            // other target types keep what was read.
                            if (assignPropertyInfo.TargetType == AssignTargetType.Property.ToString())
                            {
                                // The target is looked up by TargetID among all nodes read,
                                // including nodes inside ESP nodes.
                                NodeInfo? targetNodeInfo = FindNodeInfoOfNodeID(assignPropertyInfo.TargetID, nodeInfoArray);
                                if (targetNodeInfo != null)
                                {
                                    PropertyInfo? propertyInfo = PropertyInfo.ConvertPropertyInfo(targetNodeInfo.ClassName, targetNodeInfo.TypeNumber, assignPropertyInfo.OrgTargetBankName, assignPropertyInfo.OrgTargetName, assignPropertyInfo.OrgTargetValue);
                                    if(propertyInfo != null)
                                    {
                                        assignPropertyInfo.TargetName = propertyInfo.Name;
                                        assignPropertyInfo.TargetValue = propertyInfo.Value;
                                    }
                                }
                                // This also covers a target node that was not found and a failed
                                // conversion, so no property assignment without a target name and
                                // value is kept.
                                if (assignPropertyInfo.TargetName == null || assignPropertyInfo.TargetValue == null)
                                    assignNodeInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                            }
                        }
                        else
                        {
                            assignNodeInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                        }
                    }
                }
            }

            // The combined list puts parameter sets first, then groups, remote-control groups and
            // timers, and this is the order their assignments are processed in.
            ArrayList panelObjectInfoList = new ArrayList(parameterSetInfoList);
            panelObjectInfoList.AddRange(groupInfoList);
            panelObjectInfoList.AddRange(rcGroupInfoList);
            panelObjectInfoList.AddRange(timerInfoList);
            // The typed array is a snapshot of the combined list; removals below act on each
            // object's own assignment list.
            foreach (PanelObjectInfo lPanelObjectInfo in (panelObjectInfoList.ToArray(typeof(PanelObjectInfo)) as PanelObjectInfo[])!)
            {
                foreach (AssignPropertyInfo assignPropertyInfo in lPanelObjectInfo.GetAssignPropertyInfoList())
                {
                    // Node targets are stored by old reference id and are rewritten to the node id
                    // used in the new file.
                    if (assignPropertyInfo.TargetType == AssignTargetType.Node.ToString())
                    {
                        NodeInfo? targetNodeInfo = FindNodeInfoOfRefID(assignPropertyInfo.OrgRefID, nodeInfoArray);
                        if (targetNodeInfo != null)
                        {
                            assignPropertyInfo.TargetID = targetNodeInfo.NodeID;
                        }
                        else
                        {
                            // If no node has that reference id, the assignment is dropped.
                            lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                        }
                    }
                    else if (assignPropertyInfo.TargetType == AssignTargetType.Property.ToString())
                    {
                        // If no node has the stored TargetID, the entry is left as it is.
                        NodeInfo? targetNodeInfo = FindNodeInfoOfNodeID(assignPropertyInfo.TargetID, nodeInfoArray);
                        if (targetNodeInfo != null)
                        {
                            // Conversion runs only when the entry does not already have both a
                            // target name and a value.
                            if (assignPropertyInfo.TargetName == null || assignPropertyInfo.TargetValue == null)
                            {
                                PropertyInfo? propertyInfo = PropertyInfo.ConvertPropertyInfo(targetNodeInfo.ClassName, targetNodeInfo.TypeNumber, assignPropertyInfo.OrgTargetBankName, assignPropertyInfo.OrgTargetName, assignPropertyInfo.OrgTargetValue);
                                if (propertyInfo != null)
                                {
                                    assignPropertyInfo.TargetName = propertyInfo.Name;
                                    assignPropertyInfo.TargetValue = propertyInfo.Value;
                                }
                            }

                            // With a converted name and value, Duplo and Technic targets keep only
                            // the properties listed here; targets of other classes keep all of
                            // their properties.
                            if (assignPropertyInfo.TargetName != null && assignPropertyInfo.TargetValue != null)
                            {
                                // Duplo targets keep the label, the bank control, selector, level,
                                // mute and label properties, the selector control, the plain
                                // selector and labels, the lock and custom; anything else is
                                // removed.
                                if (Type.GetType(targetNodeInfo.ClassName) == typeof(Norvivex.Creator.Nodes.Duplo))
                                {
                                    if (assignPropertyInfo.TargetName != "label" &&
                                        !Norvivex.Creator.Nodes.Duplo.IsMachBankControlPropName(assignPropertyInfo.TargetName, "control") &&
                                        !Norvivex.Creator.Nodes.Duplo.IsMachBankControlPropName(assignPropertyInfo.TargetName, "selector") &&
                                        !Norvivex.Creator.Nodes.Duplo.IsMachBankControlPropName(assignPropertyInfo.TargetName, "level") &&
                                        !Norvivex.Creator.Nodes.Duplo.IsMachBankControlPropName(assignPropertyInfo.TargetName, "mute") &&
                                        !Norvivex.Creator.Nodes.Duplo.IsMachBankControlPropName(assignPropertyInfo.TargetName, "labels") &&
                                        assignPropertyInfo.TargetName != "selectorControl" &&
                                        assignPropertyInfo.TargetName != "selector" &&
                                        assignPropertyInfo.TargetName != "labels" &&
                                        assignPropertyInfo.TargetName != Norvivex.Creator.Nodes.Duplo.PROP_LOCK &&
                                        assignPropertyInfo.TargetName != "custom")
                                    {
                                        lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                                    }
                                }
                                else if (Type.GetType(targetNodeInfo.ClassName) == typeof(Norvivex.Creator.Nodes.Technic))
                                {
                                    // Technic targets keep the label, labels, lock, volume and
                                    // selector properties; anything else is removed.
                                    if (assignPropertyInfo.TargetName != "label" &&
                                        assignPropertyInfo.TargetName != Norvivex.Creator.Nodes.Technic.PROP_LABELS &&
                                        assignPropertyInfo.TargetName != Norvivex.Creator.Nodes.Technic.PROP_LOCK &&
                                        assignPropertyInfo.TargetName != Norvivex.Creator.Nodes.Technic.PROP_VOLUME &&
                                        assignPropertyInfo.TargetName != Norvivex.Creator.Nodes.Technic.PROP_SELECTOR)
                                    {
                                        lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                                    }
                                }
                            }
                            else if (Type.GetType(targetNodeInfo.ClassName) == typeof(Norvivex.Creator.Nodes.Duplo))
                            {
                                // When conversion fails, Duplo fader limits are folded into the
                                // matching level assignment instead of being kept as separate
                                // entries.
                                if (Regex.IsMatch(assignPropertyInfo.OrgTargetName, "^Fader [0-9]+ Max$"))
                                {
                                    // MAIN banks have no numbered bank name, so their limit
                                    // entries skip the fold and are removed by the final null
                                    // check.
                                    if (!assignPropertyInfo.OrgTargetBankName.StartsWith("MAIN"))
                                    {
                                        // For example "Bank 3" with "Fader 5 Max" gives bank 3 and
                                        // index 5, and the matching name is
                                        // CreateBankPropName("level", 3, 5).
                                        int bank = int.Parse(assignPropertyInfo.OrgTargetBankName.Replace("Bank ", ""));
                                        int index = int.Parse(assignPropertyInfo.OrgTargetName.Replace("Fader ", "").Replace(" Max", ""));
                                        string name = Norvivex.Creator.Nodes.Duplo.CreateBankPropName("level", bank, index);
                                        // A sibling matches only if its TargetName is already set
                                        // when this runs. A sibling converted in this same loop
                                        // therefore has to come earlier in the list.
                                        foreach (AssignPropertyInfo temp in lPanelObjectInfo.GetAssignPropertyInfoList())
                                        {
                                            // The sibling must have the same original target id
                                            // and bank name, so limits from another node or bank
                                            // are never merged.
                                            if (temp.OrgTargetID == assignPropertyInfo.OrgTargetID && temp.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName && temp.TargetName == name)
                                            {
                                                // The limit's original value becomes the sibling's
                                                // maximum, and the limit entry itself is removed.
                                                temp.TargetMax = assignPropertyInfo.OrgTargetValue;
                                                lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (Regex.IsMatch(assignPropertyInfo.OrgTargetName, "^Fader [0-9]+ Step$"))
                                {
                                    if (!assignPropertyInfo.OrgTargetBankName.StartsWith("MAIN"))
                                    {
                                        // Step entries use the same bank and index parsing as the
                                        // Max case, for example "Fader 5 Step".
                                        int bank = int.Parse(assignPropertyInfo.OrgTargetBankName.Replace("Bank ", ""));
                                        int index = int.Parse(assignPropertyInfo.OrgTargetName.Replace("Fader ", "").Replace(" Step", ""));
                                        string name = Norvivex.Creator.Nodes.Duplo.CreateBankPropName("level", bank, index);
                                        foreach (AssignPropertyInfo temp in lPanelObjectInfo.GetAssignPropertyInfoList())
                                        {
                                            if (temp.OrgTargetID == assignPropertyInfo.OrgTargetID && temp.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName && temp.TargetName == name)
                                            {
                                                temp.TargetStep = assignPropertyInfo.OrgTargetValue;
                                                lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (Regex.IsMatch(assignPropertyInfo.OrgTargetName, "^Fader [0-9]+ Min$"))
                                {
                                    if (!assignPropertyInfo.OrgTargetBankName.StartsWith("MAIN"))
                                    {
                                        // Min entries follow the same pattern and fill the
                                        // sibling's minimum.
                                        int bank = int.Parse(assignPropertyInfo.OrgTargetBankName.Replace("Bank ", ""));
                                        int index = int.Parse(assignPropertyInfo.OrgTargetName.Replace("Fader ", "").Replace(" Min", ""));
                                        string name = Norvivex.Creator.Nodes.Duplo.CreateBankPropName("level", bank, index);
                                        foreach (AssignPropertyInfo temp in lPanelObjectInfo.GetAssignPropertyInfoList())
                                        {
                                            if (temp.OrgTargetID == assignPropertyInfo.OrgTargetID && temp.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName && temp.TargetName == name)
                                            {
                                                temp.TargetMin = assignPropertyInfo.OrgTargetValue;
                                                lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Other Duplo entries whose conversion failed are removed.
                                    lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                                }
                            }
                            else if (Type.GetType(targetNodeInfo.ClassName) == typeof(Norvivex.Creator.Nodes.Technic))
                            {
                                // Technic has a single level property, so its Max, "Step Size" and
                                // Min entries are folded into the sibling named PROP_LEVEL with a
                                // matching original target id and bank.
                                if (assignPropertyInfo.OrgTargetName == "Max")
                                {
                                    string name = Norvivex.Creator.Nodes.Technic.PROP_LEVEL;
                                    foreach (AssignPropertyInfo temp in lPanelObjectInfo.GetAssignPropertyInfoList())
                                    {
                                        if (temp.OrgTargetID == assignPropertyInfo.OrgTargetID && temp.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName && temp.TargetName == name)
                                        {
                                            temp.TargetMax = assignPropertyInfo.OrgTargetValue;
                                            lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                                            break;
                                        }
                                    }
                                }
                                else if (assignPropertyInfo.OrgTargetName == "Step Size")
                                {
                                    // A "Step Size" entry fills the level sibling's TargetStep.
                                    string name = Norvivex.Creator.Nodes.Technic.PROP_LEVEL;
                                    foreach (AssignPropertyInfo temp in lPanelObjectInfo.GetAssignPropertyInfoList())
                                    {
                                        if (temp.OrgTargetID == assignPropertyInfo.OrgTargetID && temp.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName && temp.TargetName == name)
                                        {
                                            temp.TargetStep = assignPropertyInfo.OrgTargetValue;
                                            lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                                            break;
                                        }
                                    }
                                }
                                else if (assignPropertyInfo.OrgTargetName == "Min")
                                {
                                    // A Min entry fills the level sibling's TargetMin.
                                    string name = Norvivex.Creator.Nodes.Technic.PROP_LEVEL;
                                    foreach (AssignPropertyInfo temp in lPanelObjectInfo.GetAssignPropertyInfoList())
                                    {
                                        if (temp.OrgTargetID == assignPropertyInfo.OrgTargetID && temp.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName && temp.TargetName == name)
                                        {
                                            temp.TargetMin = assignPropertyInfo.OrgTargetValue;
                                            lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Other Technic entries whose conversion failed are removed.
                                    lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                                }
                            }
                            // This final check covers every branch above. Limit entries with no
                            // sibling, MAIN-bank limits and failed conversions on other node
                            // classes are all removed here.
                            if (assignPropertyInfo.TargetName == null || assignPropertyInfo.TargetValue == null)
                                lPanelObjectInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
                        }
                    }
                }
            }

            // Snapshot group entries inside each parameter set are tied to the group with the same
            // index and turned into level and mute assignments.
            foreach (ParameterSetInfo parameterSetInfo in parameterSetInfoList)
            {
                foreach (SnapGroupInfo lSnapGroupInfo in parameterSetInfo.GetSnapGroupInfoList())
                {
                    // The lookup searches the gap-filled groups by index, so indices 1 to 16
                    // always find a group; the cast gives null if the object found is not a
                    // GroupInfo.
                    GroupInfo? groupInfo = FindPanelObjectInfoOfIndex(lSnapGroupInfo.Index, (groupInfoList.ToArray(typeof(PanelObjectInfo)) as PanelObjectInfo[])!) as GroupInfo;
                    // A missing group, or one set to NotGrouping, removes the snapshot group
                    // entry.
                    if (groupInfo != null && groupInfo.GroupingType != Norvivex.Creator.PanelObjects.Groups.Group.GroupType.NotGrouping)
                    {
                        // The group's grouping type is copied first because the branches below
                        // depend on it.
                        lSnapGroupInfo.GroupingType = groupInfo.GroupingType;
                        foreach (SnapGroupNodeInfo lSnapGroupNodeInfo in lSnapGroupInfo.GetSnapGroupNodeInfoList())
                        {
                            // Each member node gets a snapshot assignment for its stored level and
                            // another for its stored mute state. Both use the old TargetID
                            // directly, without lookup.
                            AssignPropertyInfo apInfo1 = new AssignPropertyInfo();
                            apInfo1.TargetID = lSnapGroupNodeInfo.TargetID;
                            apInfo1.TargetType = AssignTargetType.Property.ToString();
                            apInfo1.TargetLinkType = LinkType.SNAPSHOT.ToString();
                            apInfo1.TargetName = "level";
                            apInfo1.TargetValue = lSnapGroupNodeInfo.Level.ToString();

                            AssignPropertyInfo apInfo2 = new AssignPropertyInfo();
                            apInfo2.TargetID = lSnapGroupNodeInfo.TargetID;
                            apInfo2.TargetType = AssignTargetType.Property.ToString();
                            apInfo2.TargetLinkType = LinkType.SNAPSHOT.ToString();
                            apInfo2.TargetName = "mute";
                            apInfo2.TargetValue = lSnapGroupNodeInfo.Mute.ToString();

                            // Both types add both entries; Fader adds only the level entry and
                            // Mute adds only the mute entry.
                            if (lSnapGroupInfo.GroupingType == Norvivex.Creator.PanelObjects.Groups.Group.GroupType.Both || lSnapGroupInfo.GroupingType == Norvivex.Creator.PanelObjects.Groups.Group.GroupType.Fader)
                                lSnapGroupInfo.AddAssignPropertyInfoList(apInfo1);
                            if (lSnapGroupInfo.GroupingType == Norvivex.Creator.PanelObjects.Groups.Group.GroupType.Both || lSnapGroupInfo.GroupingType == Norvivex.Creator.PanelObjects.Groups.Group.GroupType.Mute)
                                lSnapGroupInfo.AddAssignPropertyInfoList(apInfo2);
                        }
                    }
                    else
                    {
                        // Entries removed here are not written into the SnapshotAssignment
                        // section.
                        parameterSetInfo.RemoveSnapGroupInfoList(lSnapGroupInfo);
                    }
                }
            }

            // The loop runs over a copy because removing from an ArrayList while enumerating it
            // directly throws InvalidOperationException.
            foreach (PortLinkInfo lPortLinkInfo in portLinkInfoList.ToArray())
            {
                NodeInfo? toNodeInfo = FindNodeInfoOfRefID(lPortLinkInfo.ToRefID, nodeInfoArray);
                NodeInfo? fromNodeInfo = FindNodeInfoOfRefID(lPortLinkInfo.FromRefID, nodeInfoArray);
                // Both ends must resolve, otherwise the link is dropped.
                if (toNodeInfo != null && fromNodeInfo != null)
                {
                    lPortLinkInfo.ToNodeID = toNodeInfo.NodeID;
                    lPortLinkInfo.FromNodeID = fromNodeInfo.NodeID;
                }
                else
                {
                    portLinkInfoList.Remove(lPortLinkInfo);
                }
            }

            // The writer is declared outside the try so that the finally block can close it if
            // writing fails partway.
            XmlTextWriter? xmlTextWriter = null;
            try
            {
                // Any existing target file is deleted first, so a failure during writing can leave
                // the target missing or cut short.
                if (File.Exists(newFileName))
                    File.Delete(newFileName);
                // The encoding comes from the IDE form instance, so that instance must exist
                // before Convert writes.
                xmlTextWriter = new XmlTextWriter(newFileName, IDEForm.Instance.Encoding);
                xmlTextWriter.WriteStartDocument();

                xmlTextWriter.WriteStartElement("Project");
                // The new file is stamped with the running application's version in three-decimal
                // form, for example 1.5 becomes "1.500".
                xmlTextWriter.WriteAttributeString("version", IDEForm.Instance.ProjectConfiguration.ApplicationInfo.Version.ToString("0.000"));

                // Elements are written in a fixed order: temperature, project info, nodes,
                // parameter sets, groups, remote-control groups, timers, port links, assignments,
                // snapshot assignments.
                if (temperatureInfo != null)
                {
                    xmlTextWriter.WriteStartElement("Temperature");
                    temperatureInfo.SerializeTo(xmlTextWriter);
                    xmlTextWriter.WriteEndElement();
                }
                if (projectInfo != null)
                {
                    xmlTextWriter.WriteStartElement("ProjectInfo");
                    projectInfo.SerializeTo(xmlTextWriter);
                    xmlTextWriter.WriteEndElement();
                }

                // Empty lists write no element at all, while the Assignment and SnapshotAssignment
                // elements below are always written, even when they are empty.
                if (nodeInfoList.Count > 0)
                {
                    xmlTextWriter.WriteStartElement("Nodes");
                    foreach (NodeInfo info in nodeInfoList)
                        info.SerializeTo(xmlTextWriter);
                    xmlTextWriter.WriteEndElement();
                }

                if (parameterSetInfoList.Count > 0)
                {
                    xmlTextWriter.WriteStartElement("ParameterSets");
                    foreach (PanelObjectInfo info in parameterSetInfoList)
                        info.SerializeTo(xmlTextWriter);
                    xmlTextWriter.WriteEndElement();
                }

                if (groupInfoList.Count > 0)
                {
                    xmlTextWriter.WriteStartElement("Groups");
                    foreach (PanelObjectInfo info in groupInfoList)
                        info.SerializeTo(xmlTextWriter);
                    xmlTextWriter.WriteEndElement();
                }

                if (rcGroupInfoList.Count > 0)
                {
                    xmlTextWriter.WriteStartElement("RCGroups");
                    foreach (PanelObjectInfo info in rcGroupInfoList)
                        info.SerializeTo(xmlTextWriter);
                    xmlTextWriter.WriteEndElement();
                }

                if (timerInfoList.Count > 0)
                {
                    xmlTextWriter.WriteStartElement("Timers");
                    foreach (PanelObjectInfo info in timerInfoList)
                        info.SerializeTo(xmlTextWriter);
                    xmlTextWriter.WriteEndElement();
                }

                if (portLinkInfoList.Count > 0)
                {
                    xmlTextWriter.WriteStartElement("PortLinks");
                    foreach (PortLinkInfo info in portLinkInfoList)
                        info.SerializeTo(xmlTextWriter);
                    xmlTextWriter.WriteEndElement();
                }

                // Node assignments come first, one block per node assignment entry, followed by
                // one element per panel object named by its class short name and carrying its
                // index as id.
                xmlTextWriter.WriteStartElement("Assignment");
                if (nodeInfoList.Count > 0)
                {
                    foreach (NodeInfo nodeInfo in nodeInfoList)
                    {
                        foreach (AssignNodeInfo assignNodeInfo in nodeInfo.GetAssignNodeInfoList())
                            assignNodeInfo.SerializeTo(xmlTextWriter, false);
                    }
                }
                if (parameterSetInfoList.Count > 0)
                {
                    foreach (ParameterSetInfo parameterSetInfo in parameterSetInfoList)
                    {
                        // Every gap-filled parameter set gets an element, even when it has no
                        // assignments.
                        xmlTextWriter.WriteStartElement(parameterSetInfo.ClassShortName);
                        xmlTextWriter.WriteAttributeString("id", parameterSetInfo.Index.ToString());
                        foreach (AssignPropertyInfo assignPropertyInfo in parameterSetInfo.GetAssignPropertyInfoList())
                            assignPropertyInfo.SerializeTo(xmlTextWriter);
                        xmlTextWriter.WriteEndElement();
                    }
                }
                if (groupInfoList.Count > 0)
                {
                    foreach (GroupInfo groupInfo in groupInfoList)
                    {
                        xmlTextWriter.WriteStartElement(groupInfo.ClassShortName);
                        xmlTextWriter.WriteAttributeString("id", groupInfo.Index.ToString());
                        foreach (AssignPropertyInfo assignPropertyInfo in groupInfo.GetAssignPropertyInfoList())
                            assignPropertyInfo.SerializeTo(xmlTextWriter);
                        xmlTextWriter.WriteEndElement();
                    }
                }
                if (rcGroupInfoList.Count > 0)
                {
                    foreach (RCGroupInfo rcGroupInfo in rcGroupInfoList)
                    {
                        xmlTextWriter.WriteStartElement(rcGroupInfo.ClassShortName);
                        xmlTextWriter.WriteAttributeString("id", rcGroupInfo.Index.ToString());
                        foreach (AssignPropertyInfo assignPropertyInfo in rcGroupInfo.GetAssignPropertyInfoList())
                            assignPropertyInfo.SerializeTo(xmlTextWriter);
                        xmlTextWriter.WriteEndElement();
                    }
                }
                if (timerInfoList.Count > 0)
                {
                    foreach (TimerInfo timerInfo in timerInfoList)
                    {
                        xmlTextWriter.WriteStartElement(timerInfo.ClassShortName);
                        xmlTextWriter.WriteAttributeString("id", timerInfo.Index.ToString());
                        foreach (AssignPropertyInfo assignPropertyInfo in timerInfo.GetAssignPropertyInfoList())
                            assignPropertyInfo.SerializeTo(xmlTextWriter);
                        // The repeat element is written only when a repeat type exists, and it
                        // carries the timer's date-time and day-of-week flags as read.
                        if (timerInfo.RepeatType != null)
                        {
                            xmlTextWriter.WriteStartElement("TimerRepeat");
                            xmlTextWriter.WriteAttributeString("dateTime", timerInfo.DateTime);
                            xmlTextWriter.WriteAttributeString("repeatType", timerInfo.RepeatType);
                            xmlTextWriter.WriteAttributeString("dayOfWeekFlags", timerInfo.DayOfWeekFlags);
                            xmlTextWriter.WriteEndElement();
                        }
                        xmlTextWriter.WriteEndElement();
                    }
                }
                xmlTextWriter.WriteEndElement();

                // Snapshot groups are written per parameter set, using only the entries left after
                // the grouping pass above.
                xmlTextWriter.WriteStartElement("SnapshotAssignment");
                if (parameterSetInfoList.Count > 0)
                {
                    foreach (ParameterSetInfo parameterSetInfo in parameterSetInfoList)
                    {
                        xmlTextWriter.WriteStartElement(parameterSetInfo.ClassShortName);
                        xmlTextWriter.WriteAttributeString("id", parameterSetInfo.Index.ToString());
                        foreach (SnapGroupInfo snapGroupInfo in parameterSetInfo.GetSnapGroupInfoList())
                            snapGroupInfo.SerializeTo(xmlTextWriter);
                        xmlTextWriter.WriteEndElement();
                    }
                }
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndDocument();
                // Closing here flushes the finished file; the finally block closes the writer
                // again on every path, including when an exception is thrown.
                xmlTextWriter.Close();
            }
            finally
            {
                if (xmlTextWriter != null)
                    xmlTextWriter.Close();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Linear search for the first node whose reference id matches; a negative id or a null
        /// array returns null without searching.
        /// </summary>
        private static NodeInfo? FindNodeInfoOfRefID(int refID, NodeInfo[] nodeInfoList)
        {
            if (refID < 0 || nodeInfoList == null)
                return null;
            foreach (NodeInfo nodeInfo in nodeInfoList)
            {
                if (nodeInfo.RefID == refID)
                    return nodeInfo;
            }
            return null;
        }

        /// <summary>
        /// Returns the first node whose node id matches; a negative id returns null, so negative
        /// ids can never match a node.
        /// </summary>
        private static NodeInfo? FindNodeInfoOfNodeID(int nodeID, NodeInfo[] nodeInfoList)
        {
            if (nodeID < 0 || nodeInfoList == null)
                return null;
            return nodeInfoList.FirstOrDefault(info => { return info.NodeID == nodeID; });
        }

        /// <summary>
        /// Returns the first panel object with the given index, or null for a negative index, a
        /// null array or no match.
        /// </summary>
        private static PanelObjectInfo? FindPanelObjectInfoOfIndex(int index, PanelObjectInfo[] panelObjectInfoList)
        {
            if (index < 0 || panelObjectInfoList == null)
                return null;
            return panelObjectInfoList.FirstOrDefault(info => { return info.Index == index; });
        }
        #endregion
    }

    /// <summary>
    /// Holds the ambient temperature read from the old Environment section and writes it in the new
    /// attribute form.
    /// </summary>
    class TemperatureInfo
    {
        #region Fields
        /// <summary>
        /// A temperature element without a DataValue attribute keeps this default of 68.
        /// </summary>
        private double _value = 68;
        #endregion

        #region Constructor
        /// <summary>
        /// The private constructor means instances only come from DeserializeFrom.
        /// </summary>
        private TemperatureInfo()
        {
        }
        #endregion

        #region Properties
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns null for a null node; otherwise it always returns an instance, with the default
        /// value if the attribute is absent.
        /// </summary>
        public static TemperatureInfo? DeserializeFrom(XmlNode xmlNode)
        {
            if (xmlNode == null)
                return null;

            TemperatureInfo info = new TemperatureInfo();
            // DataValue is parsed with the current culture, unlike the version number, which uses
            // the invariant culture.
            if (xmlNode.Attributes!["DataValue"] != null)
                info.Value = double.Parse(xmlNode.Attributes["DataValue"]!.Value);
            return info;
        }

        /// <summary>
        /// The old DataValue attribute is written under the new name "value".
        /// </summary>
        public void SerializeTo(XmlTextWriter writer)
        {
            // The value is formatted to three decimals, for example 68 becomes "68.000", and the
            // text is then passed through the output sanitizer before it is written.
            writer.WriteAttributeString("value", Value.ToString("0.000").SanitizeOutputString());
        }

        #endregion
    }
}
