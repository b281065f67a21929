/*
 * Rebuilds the links stored in a project XML file and attaches them to the loaded Project. The
 * links run between node properties and panel objects: parameter sets, groups, RC groups, timers
 * and panel lists. The file also restores snapshot assignments, port label-propagation flags and
 * FIR JSON data. DeserializeAssignmentFrom makes two passes over one element, handling
 * panel-object children through DeserializePanelObjectAssignFrom before any Node child goes
 * through DeserializeNodeAssignFrom, and it drives one progress bar across both passes. Panel
 * objects are referenced by 1-based slot numbers, which pass through RemapIndex when
 * inMergeProgramming is set before they index the project lists. Node references are ID strings
 * resolved through Project.MatchNodeFromID against fileNodeSearchList, and missingLinkNodeIds
 * remembers each unresolved ID so the user is asked about it only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects.RCGroups;
using Norvivex.Creator.PanelObjects.Timers;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Northwoods.Go;
using Newtonsoft.Json;

namespace Norvivex.Creator.General.ProjectFile
{
    // General.PanelObject is the older base; the project file names the newer one.
    using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

    internal static partial class ProjectFileDeserializer
    {
        /// <summary>
        /// IP address of the project on which the operation is being done.
        /// This is set prior to each operation.
        /// </summary>
        static string fileNetworkAddress = "";
        /// <summary>
        /// Node IDs already reported as missing during node assignment. It starts as null, so a
        /// list must be assigned before DeserializeNodeAssignFrom runs, because that method calls
        /// Count, Contains and Add on it without a null check.
        /// </summary>
        private static List<string> missingLinkNodeIds = null;

        private static List<Tuple<AbstractNode, string, string>> CollisionNodes = null;
        private static List<string> CollisionNodeIds = null;

        /// <summary>
        /// Flag that stays set once raised: DeserializePanelObjectAssignFrom ORs into it once for
        /// each parameter-set assignment. The finally block of DeserializeAssignmentFrom reads it
        /// and resets it to false, so the range warning shows at most once per call and does not
        /// carry over into the next load.
        /// </summary>
        static bool exceedsPsxPsetLimit = false;

        /// <summary>
        /// Restores every assignment under one element. It runs all non-Node children first and all
        /// Node children second, in that order whatever their order in the document. A null
        /// progress window is allowed, and each progress call is guarded.
        /// </summary>
        private static void DeserializeAssignmentFrom(XmlNode xmlNode, ProgressBarWindow progress)
        {
            // One denominator counts both passes, Node children included. For example, with 3
            // panel-object children and 2 Node children the bar reads 33, 66 and 100 in the first
            // pass, because its finally forces 100 there. In the second pass itemCount continues
            // from 3, so the bar shows 80 and then 100.
            int numValues = xmlNode.ChildNodes.Count;
            double itemCount = 0.0;

            try
            {
                if (progress != null)
                {
                    progress.SetValue(0);
                }

                // Node elements are filtered out here and picked up by the second loop, so each
                // child is counted exactly once across the two passes.
                foreach (XmlNode subNode in xmlNode.Cast<XmlNode>().Where(subNode => subNode.Name != "Node"))
                {
                    if (progress != null)
                    {
                        progress.SetLabel("Loading... " + subNode.Name + "s");
                    }

                    // Any exception from a panel-object child, such as a bad id or an out-of-range
                    // slot, leaves this loop. The finally block still runs, and the exception then
                    // skips the whole Node pass.
                    DeserializePanelObjectAssignFrom(subNode);

                    itemCount++;
                    if (progress != null)
                    {
                        // The double division is cast to int and truncates, so 2 of 3 items gives
                        // 66, not 67.
                        progress.SetValue((int)((itemCount / numValues) * 100));
                    }
                }
            }
            finally
            {
                // This check sits in finally so the parameter-set range warning also appears when
                // the first pass ends with an exception.
                if (exceedsPsxPsetLimit)
                {
                    // The message box is owned by the Project window, and the upper bound 64 is
                    // formatted into the text rather than computed.
                    System.Windows.Forms.MessageBox.Show(Project,
                        string.Format("PSX1204D/PSX2404D/PSX4804D parameters allowed in Parameter Sets 1-{0} only.", 64),
                        "Detected Parameter Sets exceeding the range limits.", System.Windows.Forms.MessageBoxButtons.OK);
                    // The flag is reset here because it is static and would otherwise trigger the
                    // warning again on the next load.
                    exceedsPsxPsetLimit = false;
                }

                if (progress != null)
                {
                    progress.SetValue(100);
                }
            }

            // This second block is reached only when the first pass completed. Its finally pins
            // the bar at 100 even if a Node child throws, for example after the user cancels a
            // missing-node prompt.
            try
            {
                foreach (XmlNode subNode in xmlNode)
                {
                    if (subNode.Name == "Node")
                    {
                        if (progress != null)
                        {
                            progress.SetLabel("Loading... Modules");
                        }

                        // Each Node child goes through its own assignment restore, and itemCount
                        // keeps rising from where the first pass stopped.
                        DeserializeNodeAssignFrom(subNode);

                        itemCount++;
                        if (progress != null)
                        {
                            progress.SetValue((int)((itemCount / numValues) * 100));
                        }
                    }
                }
            }
            finally
            {
                if (progress != null)
                {
                    progress.SetValue(100);
                }
            }
        }

        /// <summary>
        /// Restores the Assign children of one Node element, linking a property of that node to
        /// another node's property or to a panel-object slot. A source node that can't be found
        /// skips the whole element. A target node that can't be found skips only that Assign.
        /// </summary>
        private static void DeserializeNodeAssignFrom(XmlNode xmlNode)
        {
            if (xmlNode.Attributes != null)
            {
                // The id attribute is required. If it is absent, indexing returns null and reading
                // Value throws.
                String id = xmlNode.Attributes["id"].Value;
                AbstractNode nodeObj = Project.MatchNodeFromID(id, fileNodeSearchList);

                if (nodeObj == null)
                {
                    // The user sees this prompt only the first time a given ID is missing. OK
                    // continues the load without this node's assignments, and Cancel throws a
                    // plain Exception that ends the whole assignment pass.
                    if (missingLinkNodeIds.Count() == 0 || !missingLinkNodeIds.Contains(id)) // Show Node ID Error Msg once per missing NodeId
                    {
                        if (System.Windows.Forms.MessageBox.Show(String.Format("Error : The wire linked to nodeID={0} has been found, but the block of this node does not exist.\n\nYou can continue the process of opening the file with ignoring this wire.\nIf you would like to continue, click \"OK\", otherwise click \"Cancel\".", id), "Node ID Error", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
                        {
                            throw new Exception("Node ID Error");
                        }
                    }

                    // Recording the ID here is what suppresses the prompt for later references to
                    // the same node, whether they come as a source or as a target.
                    if (!missingLinkNodeIds.Contains(id)) // Show Node ID Error Msg once per missing NodeId
                        missingLinkNodeIds.Add(id);

                    // Returning here drops every Assign under this node, since none of them has a
                    // source node to attach to.
                    return;
                }

                foreach (XmlNode subNode in xmlNode)
                {
                    if (subNode.Name == "Assign")
                    {
                        if (subNode.Attributes != null)
                        {
                            // lProp is the source property the remote link is attached to. The
                            // prop attribute must exist, or reading Value throws.
                            String prop = subNode.Attributes["prop"].Value;
                            CreatorProperty lProp = nodeObj.GetProperty(prop);

                            // The enum converter throws on an unrecognised name. The type test
                            // below only guards against a null result, so an unknown linkType
                            // stops the load rather than skipping the Assign.
                            object? linkType = TypeDescriptor.GetConverter(typeof(LinkType)).ConvertFromString(subNode.Attributes["linkType"].Value);
                            if (linkType is LinkType)
                            {
                                LinkType sLinkType = (LinkType)linkType;

                                object? targetType = TypeDescriptor.GetConverter(typeof(AssignTargetType)).ConvertFromString(subNode.Attributes["targetType"].Value);
                                // targetType decides how targetID is read. For Property it is a
                                // node ID string, and for every other target type it is a 1-based
                                // slot number.
                                if (targetType is AssignTargetType targetEnumType)
                                {
                                    String targetId = subNode.Attributes["targetID"].Value;
                                    if (targetEnumType == AssignTargetType.Property)
                                    {
                                        String targetProp = subNode.Attributes["targetProp"].Value;
                                        String targetValue = subNode.Attributes["targetValue"].Value;

                                        AbstractNode objTarget = Project.MatchNodeFromID(targetId, fileNodeSearchList);
                                        // Unlike a missing source node, a missing target node
                                        // skips only this Assign. The loop continues with the next
                                        // one, after the same once-per-ID prompt.
                                        if (objTarget == null)
                                        {
                                            if (missingLinkNodeIds.Count() == 0 || !missingLinkNodeIds.Contains(targetId)) // Show Node ID Error Msg once per missing NodeId
                                            {
                                                if (System.Windows.Forms.MessageBox.Show(String.Format("Error : The wire linked to nodeID={0} has been found, but the block of this node does not exist.\n\nYou can continue the process of opening the file with ignoring this wire.\nIf you would like to continue, click \"OK\", otherwise click \"Cancel\".", targetId), "Node ID Error", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
                                                {
                                                    throw new Exception("Node ID Error");
                                                }
                                            }
                                            if (!missingLinkNodeIds.Contains(targetId)) // Show Node ID Error Msg once per missing NodeId
                                                missingLinkNodeIds.Add(targetId);
                                        }
                                        else
                                        {
                                            CreatorProperty rProp = objTarget.GetProperty(targetProp);

                                            // rProp is passed as a NodeProperty, so a target
                                            // property of any other CreatorProperty type arrives
                                            // as null. The null test on the next line then skips
                                            // the link.
                                            RemoteProperty remoteProp = RemoteProperty.CreateInstance(lProp, rProp as NodeProperty, sLinkType);
                                            // The link is added only when both the target property
                                            // and the created remote exist. DStream tracking below
                                            // is still attempted in either case.
                                            if (rProp != null && remoteProp != null)
                                            {
                                                // this is a workaround for 3.3.
                                                if (targetProp.Equals("level") && targetValue == "-?")
                                                {
                                                    // The literal "-?" is not a number the converter can
                                                    // parse, so it is swapped for -60.5 before
                                                    // conversion.
                                                    targetValue = "-60.5";
                                                }

                                                // Without a converter the remote keeps whatever
                                                // value CreateInstance gave it, and targetValue is
                                                // ignored.
                                                if (rProp.Converter != null)
                                                {
                                                    remoteProp.SetValue(rProp.Converter.ConvertFromString(targetValue));
                                                }

                                                // Limits are restored only when the target property
                                                // has a LimitProperty. Each of targetMax, targetStep
                                                // and targetMin is applied only if its attribute is
                                                // present, converted with the converter for the
                                                // limit's value type.
                                                if (rProp.LimitProperty != null)
                                                {
                                                    TypeConverter tc = TypeDescriptor.GetConverter(rProp.LimitProperty.ValueType);
                                                    if (subNode.Attributes["targetMax"] != null)
                                                    {
                                                        remoteProp.LimitProperty.SetMaxValue(tc.ConvertFromString(subNode.Attributes["targetMax"].Value));
                                                    }
                                                    if (subNode.Attributes["targetStep"] != null)
                                                    {
                                                        remoteProp.LimitProperty.SetStepValue(tc.ConvertFromString(subNode.Attributes["targetStep"].Value));
                                                    }
                                                    if (subNode.Attributes["targetMin"] != null)
                                                    {
                                                        remoteProp.LimitProperty.SetMinValue(tc.ConvertFromString(subNode.Attributes["targetMin"].Value));
                                                    }
                                                }
                                                // The remote is attached only after its value and
                                                // limits are set, so it is complete when added to
                                                // the source property.
                                                lProp.AddRemoteProperty(remoteProp);
                                            }
                                            //Deserialize DStream tracking
                                            lProp.TryBindDStreamTracking(objTarget, sLinkType);
                                        }
                                    }
                                    else
                                    {
                                        // int.Parse throws on a non-numeric ID. The value is a
                                        // 1-based slot number in the file's own numbering.
                                        int targetIndex = int.Parse(targetId);
                                        if (inMergeProgramming)
                                        {
                                            // Remapping happens before the 1-based to 0-based
                                            // conversion. The merged project's slot number is what
                                            // gets decremented.
                                            targetIndex = RemapIndex(targetEnumType, targetIndex);
                                        }

                                        // Only the four target types tested below are mapped to a
                                        // list, so any other type leaves targetPanelObj null when
                                        // it is passed on.
                                        PanelObject targetPanelObj = null;
                                        if (targetEnumType == AssignTargetType.ParameterSet)
                                        {
                                            // For example, targetID "3" with no remapping selects
                                            // ProjectParamSets[2]. A slot beyond the list's count
                                            // throws ArgumentOutOfRangeException.
                                            targetPanelObj = Project.ProjectParamSets[targetIndex - 1];
                                        }
                                        else if (targetEnumType == AssignTargetType.Group)
                                        {
                                            targetPanelObj = Project.ProjectGroups[targetIndex - 1];
                                        }
                                        else if (targetEnumType == AssignTargetType.RCGroup)
                                        {
                                            targetPanelObj = Project.RCProjectGroups[targetIndex - 1];
                                        }
                                        else if (targetEnumType == AssignTargetType.PanelList)
                                        {
                                            targetPanelObj = Project.ProjectPanelLists[targetIndex - 1];
                                        }

                                        // NorvivexOne, GC2, and GC1 software versions used to serialize the wrong values for
                                        // PsetRemoteRoomCombining, PsetRemoteAutoBgMusic, and PsetRemoteGroupingMatrixColumn when
                                        // used in a ParameterSet. However, since PresetRemote was supported and PsetRemote
                                        // was not, the usage of these remotes on ParameterSets was undefined for recall.
                                        // The active implementation doesn't do anything if RCP2 was born before version 1.002.
                                        if (targetPanelObj is not ParameterSet ||
                                            Project.CompareVersionTo(1.002) >= 0 ||
                                            targetPanelObj.HasRemote())
                                        {
                                            // The link is skipped only in one case: the target is
                                            // a ParameterSet, the project version compares below
                                            // 1.002, and that parameter set has no remote.
                                            lProp.AddRemotePanelObject(targetPanelObj, sLinkType);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores one panel-object element: its optional timer repeat data and its Assign
        /// children. Group elements then also get a missing-remote check. Preset elements only mark
        /// that presets are present in the file and carry nothing else that is read here.
        /// </summary>
        private static void DeserializePanelObjectAssignFrom(XmlNode xmlNode)
        {
            if (xmlNode.Name == "Preset")
            {
                Project.PresetsPresentInFile = true;
            }
            else if (xmlNode.Attributes != null)
            {
                // The id is a 1-based slot number. With merge programming it is remapped using the
                // element name as the key before indexing.
                int panelObjId = int.Parse(xmlNode.Attributes["id"].Value);
                if (inMergeProgramming)
                {
                    panelObjId = RemapIndex(xmlNode.Name, panelObjId);
                }

                PanelObject target = null;

                // Element names are compared with the class names, so renaming ParameterSet,
                // Group, RCGroup, Timer or PanelList would stop matching existing files. An
                // unmatched name leaves target null.
                if (xmlNode.Name == typeof(ParameterSet).Name)
                {
                    target = Project.ProjectParamSets[panelObjId - 1];
                }
                else if (xmlNode.Name == typeof(Group).Name)
                {
                    target = Project.ProjectGroups[panelObjId - 1];
                }
                else if (xmlNode.Name == typeof(RCGroup).Name)
                {
                    target = Project.RCProjectGroups[panelObjId - 1];
                }
                else if (xmlNode.Name == typeof(Timer).Name)
                {
                    target = Project.ProjectTimers[panelObjId - 1];
                }
                else if (xmlNode.Name == typeof(PanelList).Name)
                {
                    target = Project.ProjectPanelLists[panelObjId - 1];
                }

                // Timers may carry one TimerRepeat child. Its dateTime, repeatType and
                // dayOfWeekFlags attributes are all required once the child is present.
                if (target is Timer)
                {
                    if (xmlNode["TimerRepeat"] != null)
                    {
                        Timer timer = target as Timer;
                        XmlNode tRNode = xmlNode["TimerRepeat"];
                        TimerRepeat tR = new TimerRepeat();

                        tR.DateTime = (DateTime)TypeDescriptor.GetConverter(typeof(DateTime)).ConvertFromString(tRNode.Attributes["dateTime"].Value);
                        tR.RepeatType = (TimerRepeat.TimerRepeatType)TypeDescriptor.GetConverter(typeof(TimerRepeat.TimerRepeatType)).
                                                                        ConvertFromString(tRNode.Attributes["repeatType"].Value);

                        // dayOfWeekFlags is a comma-separated list of booleans. Entry i sets
                        // DayOfWeekFlags[i], so "true,false" sets only the first two flags and
                        // leaves the rest at their defaults. More entries than the array holds
                        // throw.
                        String[] dowValues = tRNode.Attributes["dayOfWeekFlags"].Value.Split(',');

                        for (int i = 0; i < dowValues.Length; ++i)
                        {
                            tR.DayOfWeekFlags[i] = bool.Parse(dowValues[i]);
                        }

                        // The repeat object is assigned only after it is fully populated.
                        timer.TimerRepeat = tR;
                    }
                }

                foreach (XmlNode subNode in xmlNode)
                {
                    if (subNode.Name == "Assign")
                    {
                        bool isSkip = false;
                        // In FIR complement mode an Assign with no targetID is skipped. Otherwise
                        // the ID is advanced by Utility.IncrementNodeID with step 5 and looked up
                        // by nodeID in fileNodeSearchList. The shifted ID is used only when it
                        // names a Crossover, HybridSpeakerEQ, DriverProtection or Delay node on a
                        // PowerShareX Gonzo DSP.
                        if (IsComplementMode_FIR)
                        {
                            XmlAttribute targetIDAtt = subNode.Attributes["targetID"];
                            if (targetIDAtt == null)
                            {
                                isSkip = true;
                            }
                            else
                            {
                                string targetID = targetIDAtt.Value;
                                targetID = Utility.IncrementNodeID(targetID, 5);

                                var targetNode = fileNodeSearchList.FirstOrDefault(node =>
                                {
                                    var p = node.Properties["nodeID"];
                                    return p != null && p.Value != null && p.Value.ToString() == targetID;
                                });
                                if (targetNode != null && targetNode.OwnerDSP != null && targetNode.OwnerDSP is Gonzo && ((Gonzo)targetNode.OwnerDSP).IsPowerShareX)
                                {
                                    if (targetNode is Crossover || targetNode is HybridSpeakerEQ || targetNode is DriverProtection || targetNode is Delay)
                                    {
                                        // This writes the new ID back into the loaded XML
                                        // attribute, which is how DeserializeRemoteProperty below
                                        // sees it. The document in memory is changed.
                                        targetIDAtt.Value = targetID;
                                    }
                                }
                            }
                        }

                        if (!isSkip)
                        {
                            // The callback lets the panel object remap indexes itself. An
                            // AssignTargetType key goes to the enum overload, and any other key
                            // goes to the string overload through ToString.
                            target.DeserializeRemoteProperty(Project, subNode, inMergeProgramming, fileNodeSearchList, delegate (object x, int indx)
                            {
                                return (x is AssignTargetType) ? RemapIndex((AssignTargetType)x, indx) : RemapIndex(x.ToString(), indx);
                            }, out var exceedsPsxPsetLimit);

                            // Only parameter sets feed the range warning. The out variable shadows
                            // the static field, so the field is named through the class on the
                            // next line.
                            if (target is ParameterSet)
                            {
                                ProjectFileDeserializer.exceedsPsxPsetLimit |= exceedsPsxPsetLimit;
                            }
                        }
                    }
                }

                if (xmlNode.Name == typeof(Group).Name)
                {
                    // Groups get this check only after all their Assign children have been
                    // processed.
                    CheckMissingRemoteProperty(target, xmlNode);
                }
            }
        }

        /// <summary>
        /// Restores snapshot data for each ParameterSet child that has attributes; other children
        /// are ignored. For each one, property, group and RC group snapshots are read from the same
        /// element, in that order.
        /// </summary>
        private static void DeserializeSnapshotAssignmentFrom(XmlNode xmlNode)
        {
            foreach (XmlNode snapshotNode in xmlNode)
            {
                if (snapshotNode.Name == typeof(ParameterSet).Name && snapshotNode.Attributes != null)
                {
                    int pSetID = int.Parse(snapshotNode.Attributes["id"].Value);
                    if (inMergeProgramming)
                    {
                        pSetID = RemapIndex(AssignTargetType.ParameterSet, pSetID);
                    }

                    // The id is 1-based and is remapped as a parameter-set index during a merge.
                    // An out-of-range slot throws.
                    ParameterSet target = Project.ProjectParamSets[pSetID - 1];

                    DeserializeSnapshotPropertyAssignmentFrom(snapshotNode, target);
                    DeserializeSnapshotGroupAssignmentFrom(snapshotNode, target);
                    DeserializeSnapshotRCGroupAssignmentFrom(snapshotNode, target);
                }
            }
        }

        /// <summary>
        /// Reads each SnapshotPropertyAssign child and stores a snapshot copy of each link on the
        /// parameter set. Unlike live assignments, an unresolved source or target node is skipped
        /// silently, with no prompt and no entry in missingLinkNodeIds.
        /// </summary>
        private static void DeserializeSnapshotPropertyAssignmentFrom(XmlNode xmlNode, PanelObject srcPanelObj)
        {
            foreach (XmlNode snapshotPropNode in xmlNode) //node level
            {
                if (snapshotPropNode.Name == "SnapshotPropertyAssign" && snapshotPropNode.Attributes != null)
                {
                    String id = snapshotPropNode.Attributes["id"].Value;
                    String prop = snapshotPropNode.Attributes["prop"].Value;
                    AbstractNode target = Project.MatchNodeFromID(id, fileNodeSearchList);
                    if (target != null)
                    {
                        CreatorProperty lProp = target.GetProperty(prop);
                        foreach (XmlNode subNode in snapshotPropNode) // assignment level
                        {
                            if (subNode.Name == "Assign")
                            {
                                // These are direct casts from the enum converters, so an unknown
                                // linkType or targetType name throws instead of being skipped.
                                LinkType sLinkType = (LinkType)TypeDescriptor.GetConverter(typeof(LinkType)).ConvertFromString(subNode.Attributes["linkType"].Value);
                                AssignTargetType targetType = (AssignTargetType)TypeDescriptor.GetConverter(typeof(AssignTargetType)).ConvertFromString(subNode.Attributes["targetType"].Value);
                                String targetId = subNode.Attributes["targetID"].Value;
                                if (targetType == AssignTargetType.Property)
                                {
                                    String targetProp = subNode.Attributes["targetProp"].Value;
                                    String targetValue = subNode.Attributes["targetValue"].Value;

                                    AbstractNode objTarget = Project.MatchNodeFromID(targetId, fileNodeSearchList);
                                    if (objTarget != null)
                                    {
                                        CreatorProperty rProp = objTarget.GetProperty(targetProp);

                                        RemoteProperty remoteProp = RemoteProperty.CreateInstance(lProp, rProp as NodeProperty, sLinkType);
                                        if (rProp != null && remoteProp != null)
                                        {
                                            //set value
                                            if (rProp.Converter != null)
                                            {
                                                remoteProp.SetValue(rProp.Converter.ConvertFromString(targetValue));
                                            }

                                            //create snapshot remote
                                            SnapshotRemoteProperty snapshotRemoteProp = SnapshotRemoteProperty.CreateInstance(remoteProp);
                                            if (srcPanelObj is ParameterSet)
                                            {
                                                (srcPanelObj as ParameterSet).AddSnapshotRemoteObject(lProp, snapshotRemoteProp);
                                            }

                                            //bind dstreams
                                            lProp.TryBindDStreamTracking(objTarget, sLinkType);
                                        }
                                    }
                                }
                                else
                                {
                                    // Slot targets are parsed, remapped during a merge, and then
                                    // converted from 1-based. As in the live path, only the four
                                    // listed types select a panel object.
                                    int targetIndex = int.Parse(targetId);
                                    PanelObject targetPanelObj = null;
                                    if (inMergeProgramming)
                                    {
                                        targetIndex = RemapIndex(targetType, targetIndex);
                                    }

                                    if (targetType == AssignTargetType.ParameterSet)
                                    {
                                        targetPanelObj = Project.ProjectParamSets[targetIndex - 1];
                                    }
                                    else if (targetType == AssignTargetType.Group)
                                    {
                                        targetPanelObj = Project.ProjectGroups[targetIndex - 1];
                                    }
                                    else if (targetType == AssignTargetType.RCGroup)
                                    {
                                        targetPanelObj = Project.RCProjectGroups[targetIndex - 1];
                                    }
                                    else if (targetType == AssignTargetType.PanelList)
                                    {
                                        targetPanelObj = Project.ProjectPanelLists[targetIndex - 1];
                                    }

                                    // A RemotePanelObject is built for every slot Assign, but it
                                    // is kept only when the source is a ParameterSet.
                                    RemotePanelObject snapshotRemoteGroup = new RemotePanelObject(lProp, targetPanelObj, sLinkType);
                                    if (srcPanelObj is ParameterSet)
                                    {
                                        (srcPanelObj as ParameterSet).AddSnapshotRemoteObject(lProp, snapshotRemoteGroup);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores group snapshots for one parameter set. Each SnapshotGroupAssign names a 1-based
        /// groupID, remapped during a merge. A null snapshot object for that group, or a source
        /// that is not a ParameterSet, skips the element and all its Assign children.
        /// </summary>
        private static void DeserializeSnapshotGroupAssignmentFrom(XmlNode xmlNode, PanelObject srcPanelObj)
        {
            foreach (XmlNode snapshotGrpNode in xmlNode) //group level
            {
                if (snapshotGrpNode.Name == "SnapshotGroupAssign" && snapshotGrpNode.Attributes != null)
                {
                    int grpIndex = int.Parse(snapshotGrpNode.Attributes["groupID"].Value);
                    if (inMergeProgramming)
                    {
                        grpIndex = RemapIndex(AssignTargetType.Group, grpIndex);
                    }

                    Group target = Project.ProjectGroups[grpIndex - 1];

                    GroupSnapshotObject groupSnapshotObj = null;
                    if (srcPanelObj is ParameterSet)
                    {
                        groupSnapshotObj = (srcPanelObj as ParameterSet).GetGroupSnapshotObject(target);
                    }

                    if (groupSnapshotObj != null)
                    {
                        // groupingType, level and mute are set from their raw attribute strings,
                        // and all three attributes are required.
                        groupSnapshotObj.GroupingType.SetValue(snapshotGrpNode.Attributes["groupingType"].Value);
                        groupSnapshotObj.Level.SetValue(snapshotGrpNode.Attributes["level"].Value);
                        groupSnapshotObj.Mute.SetValue(snapshotGrpNode.Attributes["mute"].Value);

                        foreach (XmlNode subNode in snapshotGrpNode) // assignment level
                        {
                            if (subNode.Name == "Assign")
                            {
                                LinkType sLinkType = (LinkType)TypeDescriptor.GetConverter(typeof(LinkType)).ConvertFromString(subNode.Attributes["linkType"].Value);
                                String targetId = subNode.Attributes["targetID"].Value;
                                String targetProp = subNode.Attributes["targetProp"].Value;
                                String targetValue = subNode.Attributes["targetValue"].Value;

                                AbstractNode objTarget = Project.MatchNodeFromID(targetId, fileNodeSearchList);
                                if (objTarget != null)
                                {
                                    CreatorProperty rProp = objTarget.GetProperty(targetProp);

                                    // The group itself, not a node property, is the source of each
                                    // remote. Every Assign here targets a node property, so no
                                    // targetType attribute is read.
                                    RemoteProperty remoteProp = RemoteProperty.CreateInstance(target, rProp as NodeProperty, sLinkType);
                                    if (rProp != null && remoteProp != null)
                                    {
                                        // Each link is stored on the parameter set under the
                                        // group, as a snapshot wrapping the remote.
                                        remoteProp.SetValue(rProp.Converter.ConvertFromString(targetValue));

                                        //create db snapshot remote
                                        SnapshotRemoteProperty dbSnapshotRemoteProp = SnapshotRemoteProperty.CreateInstance(remoteProp);
                                        (srcPanelObj as ParameterSet).AddSnapshotRemoteGroup(target, dbSnapshotRemoteProp);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores RC group snapshots the same way as the group case, keyed by a 1-based
        /// rcGroupID. Only the grouping type is stored on the RC group snapshot object, and there
        /// is no level or mute.
        /// </summary>
        private static void DeserializeSnapshotRCGroupAssignmentFrom(XmlNode xmlNode, PanelObject srcPanelObj)
        {
            foreach (XmlNode snapshotRCGrpNode in xmlNode) //group level
            {
                if (snapshotRCGrpNode.Name == "SnapshotRCGroupAssign" && snapshotRCGrpNode.Attributes != null)
                {
                    int rcGrpID = int.Parse(snapshotRCGrpNode.Attributes["rcGroupID"].Value);
                    if (inMergeProgramming)
                    {
                        rcGrpID = RemapIndex(AssignTargetType.RCGroup, rcGrpID);
                    }

                    // An ID outside RCProjectGroups throws before any snapshot lookup.
                    RCGroup target = Project.RCProjectGroups[rcGrpID - 1];

                    RCGroupSnapshotObject rcGroupSnapshotObj = null;
                    if (srcPanelObj is ParameterSet)
                    {
                        rcGroupSnapshotObj = (srcPanelObj as ParameterSet).GetRCGroupSnapshotObject(target);
                    }

                    if (rcGroupSnapshotObj != null)
                    {
                        rcGroupSnapshotObj.GroupingType.SetValue(snapshotRCGrpNode.Attributes["rcGroupingType"].Value);

                        foreach (XmlNode subNode in snapshotRCGrpNode) // assignment level
                        {
                            if (subNode.Name == "Assign")
                            {
                                LinkType sLinkType = (LinkType)TypeDescriptor.GetConverter(typeof(LinkType)).ConvertFromString(subNode.Attributes["linkType"].Value);
                                String targetId = subNode.Attributes["targetID"].Value;
                                String targetProp = subNode.Attributes["targetProp"].Value;
                                String targetValue = subNode.Attributes["targetValue"].Value;

                                AbstractNode objTarget = Project.MatchNodeFromID(targetId, fileNodeSearchList);
                                if (objTarget != null)
                                {
                                    CreatorProperty rProp = objTarget.GetProperty(targetProp);

                                    RemoteProperty remoteProp = RemoteProperty.CreateInstance(target, rProp as NodeProperty, sLinkType);

                                    // The value is converted with the target property's converter
                                    // and then wrapped as a snapshot linked to the RC group.
                                    remoteProp.SetValue(rProp.Converter.ConvertFromString(targetValue));

                                    //create db snapshot remote
                                    SnapshotRemoteProperty dbSnapshotRemoteProp = SnapshotRemoteProperty.CreateInstance(remoteProp);
                                    (srcPanelObj as ParameterSet).AddSnapshotRemoteRCGroup(target, dbSnapshotRemoteProp);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether the project already holds any programming. It returns true as soon as it
        /// finds one of these: a parameter set or timer that can recall, or a group or RC group
        /// with a remote. Panel lists are not examined.
        /// </summary>
        private static Boolean ProjectHasProgramming()
        {
            for (int i = 0; i < Project.ProjectParamSets.Count; ++i)
            {
                if (Project.ProjectParamSets[i].CanRecall())
                {
                    return true;
                }
            }
            for (int i = 0; i < Project.ProjectGroups.Count; ++i)
            {
                if (Project.ProjectGroups[i].HasRemote())
                {
                    return true;
                }
            }
            for (int i = 0; i < Project.RCProjectGroups.Count; ++i)
            {
                if (Project.RCProjectGroups[i].HasRemote())
                {
                    return true;
                }
            }
            // to avoid missing recall timer
            for (int i = 0; i < Project.ProjectTimers.Count; ++i)
            {
                if (Project.ProjectTimers[i].CanRecall())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Appends the 1-based slot numbers of unused slots to each list. Unused means a parameter
        /// set or timer that cannot recall, or a group, RC group or panel list with no remote. For
        /// example, if parameter sets 0 and 2 cannot recall, availablePaSets receives 1 and 3.
        /// </summary>
        private static void PopulateAvailablePanelArrays(IList availablePaSets, IList availableGroups, IList availableRCGroups, IList availableTimers, IList availablePanels)
        {
            for (int i = 0; i < Project.ProjectParamSets.Count; ++i)
            {
                if (!Project.ProjectParamSets[i].CanRecall())
                {
                    availablePaSets.Add(i + 1);
                }
            }
            for (int i = 0; i < Project.ProjectGroups.Count; ++i)
            {
                if (!Project.ProjectGroups[i].HasRemote())
                {
                    availableGroups.Add(i + 1);
                }
            }
            for (int i = 0; i < Project.RCProjectGroups.Count; ++i)
            {
                if (!Project.RCProjectGroups[i].HasRemote())
                {
                    availableRCGroups.Add(i + 1);
                }
            }
            // to avoid missing recall timer
            for (int i = 0; i < Project.ProjectTimers.Count; ++i)
            {
                if (!Project.ProjectTimers[i].CanRecall())
                {
                    availableTimers.Add(i + 1);
                }
            }
            for (int i = 0; i < Project.ProjectPanelLists.Count; ++i)
            {
                if (!Project.ProjectPanelLists[i].HasRemote())
                {
                    availablePanels.Add(i + 1);
                }
            }
        }

        /// <summary>
        /// Collects the slot IDs of the panel-object elements in the file, exactly as written and
        /// without remapping. Element names other than the five listed are ignored. A listed
        /// element with no id attribute throws.
        /// </summary>
        private static void PopulateViablePanelArrays(XmlNode xmlNode, IList psetArray, IList groupArray, IList rcGroupArray, IList timerArray, IList panelArray)
        {
            foreach (XmlNode subNode in xmlNode.Cast<XmlNode>().Where(subNode => subNode.Name != "Node"))
            {
                switch (subNode.Name)
                {
                    case "ParameterSet":
                        int psetID = int.Parse(subNode.Attributes["id"].Value);
                        psetArray.Add(psetID);
                        break;
                    case "Group":
                        int groupID = int.Parse(subNode.Attributes["id"].Value);
                        groupArray.Add(groupID);
                        break;
                    case "RCGroup":
                        int rcGroupID = int.Parse(subNode.Attributes["id"].Value);
                        rcGroupArray.Add(rcGroupID);
                        break;
                    case "Timer":
                        int timerID = int.Parse(subNode.Attributes["id"].Value);
                        timerArray.Add(timerID);
                        break;
                    case "PanelList":
                        int panelID = int.Parse(subNode.Attributes["id"].Value);
                        panelArray.Add(panelID);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the node IDs present both in the open project and among the incoming file's
        /// nodes. IDs starting with "00" are excluded on both sides. The result is a deferred
        /// Intersect, so it is evaluated when enumerated, and each ID appears once. For example,
        /// existing {"0101","0102"} and incoming {"0102","0103"} yield {"0102"}.
        /// </summary>
        private static IEnumerable<String> GetCollisionNodeIds(XmlNode xmlNode, AbstractNode[] existingNodeList)
        {
            //everything but this fake node that we attach to channel stereo stuff (users shouldn't be able to add this type of node, so it can't come into existingNodeList)
            IEnumerable<String> existingIds = existingNodeList.Select(n => n.NodeID).Where(id => !id.StartsWith("00"));
            List<String> incomingIds = new List<String>();
            // The file element must contain a Nodes child, and each qualifying node must have a
            // Properties child, or the foreach throws.
            foreach (XmlNode node in xmlNode["Nodes"])
            {
                //only care about the legit ESP nodes (skip the fake ones in the compute engine data)
                if (node.Attributes["espNodeID"] != null || node.Attributes["gonzoNodeID"] != null)
                {
                    foreach (XmlNode prop in node["Properties"])
                    {
                        //shouldn't need to check for multiple nodeIDs...duplicating this method just for removing 3500 specific props
                        if (prop.Name == "Property" && prop.Attributes["name"] != null && (prop.Attributes["name"].Value.StartsWith("nodeID")))
                        {
                            // Every property whose name starts with "nodeID" contributes its
                            // value, so one node can add several IDs.
                            string value = prop.Attributes["value"].Value;
                            if (!value.StartsWith("00"))
                            {
                                incomingIds.Add(value);
                            }
                        }
                    }
                }
            }
            return existingIds.Intersect(incomingIds);
        }

        /// <summary>
        /// Marks specific node ports as prohibited from label propagation and redraws them. Each
        /// child element supplies nodeID, portAlign (LEFT or RIGHT) and index. Any portAlign value
        /// other than RIGHT leaves the default LEFT in place.
        /// </summary>
        private static void DeserializeProhibitLabelPropagation(XmlNode xmlNode)
        {
            foreach (XmlNode prohibitPropNode in xmlNode)
            {
                if (prohibitPropNode.Attributes != null && prohibitPropNode.Attributes.Count > 0)
                {
                    string nodeID = string.Empty;
                    PortAlign portAlign = PortAlign.LEFT;
                    // -1 stands for "no index attribute". Such entries fall through without
                    // changing any port.
                    int index = -1;

                    foreach (XmlAttribute attr in prohibitPropNode.Attributes)
                    {
                        if (attr.Name.Equals("nodeID"))
                        {
                            nodeID = attr.Value;
                        }
                        else if (attr.Name.Equals("portAlign"))
                        {
                            if (attr.Value.Equals(PortAlign.LEFT.ToString()))
                            {
                                portAlign = PortAlign.LEFT;
                            }
                            else if (attr.Value.Equals(PortAlign.RIGHT.ToString()))
                            {
                                portAlign = PortAlign.RIGHT;
                            }
                        }
                        else if (attr.Name.Equals("index"))
                        {
                            index = int.Parse(attr.Value);
                        }
                    }

                    if (!nodeID.Equals(string.Empty))
                    {
                        if (portAlign == PortAlign.LEFT || portAlign == PortAlign.RIGHT)
                        {
                            if (index != -1)
                            {
                                // The node is looked up through IDEForm.Instance, not through
                                // fileNodeSearchList, so this only affects nodes already present
                                // in the IDE.
                                AbstractNode node = IDEForm.Instance.FindNodeFromID(nodeID);

                                if (node != null)
                                {
                                    NodePort port = null;
                                    if (portAlign == PortAlign.LEFT)
                                    {
                                        port = node.GetLeftPort(index);
                                    }
                                    else if (portAlign == PortAlign.RIGHT)
                                    {
                                        port = node.GetRightPort(index);
                                    }

                                    if (port != null)
                                    {
                                        // Setting the flag alone doesn't change how the port
                                        // looks. UpdatePortShape is called so the port's shape
                                        // reflects it.
                                        port.IsProhibitPropagation = true;
                                        port.UpdatePortShape();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Restores FIR data only when the project is in FIR mode. The Arrays and Optimizations
        /// children are each optional.
        /// </summary>
        static void DeserializeFIR(System.Xml.XmlNode xmlNode)
        {
            if (!Project.IsFIRMode) return;
            if (xmlNode["Arrays"] != null)
            {
                DeserializeFIRArrayCluster(xmlNode["Arrays"]);
            }
            if (xmlNode["Optimizations"] != null)
            {
                DeserializeFIROptmzDataSet(xmlNode["Optimizations"]);
            }
        }

        /// <summary>
        /// Parses each child's Data attribute as FIRArray JSON and stores it under its Name
        /// attribute. A repeated name overwrites the earlier entry. A child missing either
        /// attribute, or with an empty one, is skipped.
        /// </summary>
        static void DeserializeFIRArrayCluster(XmlNode xmlNode)
        {
            if (!Project.IsFIRMode) return;

            foreach (XmlNode array in xmlNode)
            {
                if (array != null && array.Attributes != null)
                {
                    String key = string.Empty;
                    String jsonString = string.Empty;

                    foreach (XmlAttribute att in array.Attributes)
                    {
                        if (att.Name.Equals("Name"))
                        {
                            key = att.Value;
                        }
                        else if (att.Name.Equals("Data"))
                        {
                            jsonString = att.Value;
                        }
                    }

                    if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(jsonString))
                    {
                        try
                        {
                            FIRArray fira = JsonConvert.DeserializeObject<FIRArray>(jsonString);
                            Project.FIRArrayCluster[key] = fira;
                        }
                        catch (JsonException ex)
                        {
                            ApplicationLog.Debug($"JSON deserialization failed (Key: {key}): {ex.Message}");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the array loader, storing FIROptimization JSON under each Name in
        /// FIROptmzDataSet with the same skipping and logging rules.
        /// </summary>
        private static void DeserializeFIROptmzDataSet(XmlNode xmlNode)
        {
            if (!Project.IsFIRMode) return;

            foreach (XmlNode optz in xmlNode)
            {
                if (optz != null && optz.Attributes != null)
                {
                    String key = string.Empty;
                    String jsonString = string.Empty;

                    foreach (XmlAttribute att in optz.Attributes)
                    {
                        if (att.Name.Equals("Name"))
                        {
                            key = att.Value;
                        }
                        else if (att.Name.Equals("Data"))
                        {
                            jsonString = att.Value;
                        }
                    }

                    if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(jsonString))
                    {
                        try
                        {
                            FIROptimization firop = JsonConvert.DeserializeObject<FIROptimization>(jsonString);
                            // The indexer assignment adds or replaces the entry, so a later
                            // element with the same key wins.
                            Project.FIROptmzDataSet[key] = firop;
                        }
                        catch (JsonException ex)
                        {
                            ApplicationLog.Debug($"JSON deserialization failed (Key: {key}): {ex.Message}");
                        }
                    }
                }
            }
        }

        private delegate List<Tuple<RCGroup, AbstractNode>> CheckRooms(RCGroup rcGroup);
    }
}
