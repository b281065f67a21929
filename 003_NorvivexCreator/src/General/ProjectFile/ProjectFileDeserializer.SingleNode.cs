using Norvivex.Creator.Converters;
using Norvivex.Creator.Nodes;
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.Shared;
using Northwoods.Go;

namespace Norvivex.Creator.General.ProjectFile
{
    // Deserializes file into node objects 
    internal static partial class ProjectFileDeserializer
    {
        public static AbstractNode DeserializeNodeFrom(XmlNode xmlNode)
        {
            //This is to catch a possible error condition with some nodes. An older project file seems to allow an xmlNode to be created with no attributes.
            if (xmlNode == null || xmlNode.Attributes == null)
            {
                // Returning null lets the caller skip records saved without attributes.
                return null;
            }

            //check if we need to convert from the old dll name being used in project (NorvivexCreator) to the new dll name used by NuGet (Norvivex.Creator)
            var className = xmlNode.Attributes["className"].Value;
            // Both old prefixes are rewritten to the current namespace so the class lookup by name
            // succeeds.
            if (className.StartsWith("NorvivexCreator") || className.StartsWith("Norvivex.CreatorNodes"))
            {
                //shift away the old dll
                className = className.Replace("NorvivexCreator", "Norvivex.Creator");
                //shift away the old CreatorNodes as it now snow is in 2 dlls. It is "CreatorNodes" instead of "Creator.Nodes" because when deserializing, we remove the "." for the moment
                className = className.Replace("CreatorNodes", "Creator.Nodes");
            }

            //parsing type
            int type;
            int leftPort;
            int rightPort;
            GetTypeAndPortCount(xmlNode, out type, out leftPort, out rightPort);
            //for Gonzo 3.0 and up, we no longer enforce the number of output. Modify nodes created by the project file.
            if (Project.CompareVersionTo(3.205) < 0 && className == "Norvivex.Creator.Nodes.Gonzo" && type < 2)
            {

                if (xmlNode["Properties"] != null)
                {
                    foreach (XmlNode node in xmlNode["Properties"])
                    {
                        if (node.Name == "Property" && node.Attributes["name"].Value == "networkedDevice")
                        {
                            // The search stops at the first networkedDevice property whether or
                            // not it is true, so the type is raised at most once.
                            if (!bool.Parse(node.Attributes["value"].Value))
                            {
                                break;
                            }

                            //this is set for a networked device, we will need at the minimum 2 links for Virtuoso connections
                            type += 2;
                            break;
                        }
                    }
                }
            }

            AbstractNode node_ = null;
            //handle special template node
            if (className == "Norvivex.Creator.Nodes.TemplateNode")
            {
                node_ = new TemplateNode
                {
                    Path = xmlNode.Attributes["path"].Value,
                    ObjName = xmlNode.Attributes["objName"].Value,
                    NodeId = xmlNode.Attributes["nodeID"].Value
                };
            }
            else
            {
                var isStreamNode = false;
                NodeInfo nodeInfo;

                //AMM uses number of inputs to define template, not outputs.  Set defaults.
                if (className.Equals("Norvivex.Creator.Nodes.AMM"))
                {
                    nodeInfo = Project.ProjectConfiguration.NodesInfo.GetNodeInfo(className, 0);
                    // AMM ignores the saved port counts and always uses 35 left and 34 right
                    // ports.
                    leftPort = 35; //500 template has 35 outputs,  5 inputs
                    rightPort = 34; //36 total outputs (34 b/c upper right outputs are not as a pair)
                    // Type 1 selects the variant without left outputs, which is recorded through
                    // the directOuts property.
                    if (type == 1) //AMM 500_NoLeft_35input
                    {
                        // This edits a copy of the NodeInfo returned by the configuration, so the
                        // template must contain a directOuts entry, or Find returns null and this
                        // throws.
                        nodeInfo = nodeInfo.Clone(nodeInfo.LeftPortInfo != null ? nodeInfo.LeftPortInfo.Count : 0,
                            nodeInfo.RightPortInfo != null ? nodeInfo.RightPortInfo.Count : 0,
                            nodeInfo.TopPortInfo != null ? nodeInfo.TopPortInfo.Count : 0,
                            nodeInfo.BottomPortInfo != null ? nodeInfo.BottomPortInfo.Count : 0);
                        nodeInfo.NodePropertyInfoList = nodeInfo.NodePropertyInfoList.Select(item => item.Clone()).ToList();
                        nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("directOuts")).Value = true;
                    }
                }
                //CRR properties shouldn't be moved into the node until we validate that this node wasn't derived from an earlier node
                else if (className.Equals("Norvivex.Creator.Nodes.CRR"))
                {
                    nodeInfo = Project.ProjectConfiguration.NodesInfo.GetNodeInfo(className, 0);
                    if (xmlNode["Properties"] != null)
                    {
                        // The saved CRR values are copied into a copy of the template before the
                        // node is created, so the node is built from them. Each listed name must
                        // exist in NodePropertyInfoList, or the assignment throws.
                        nodeInfo = nodeInfo.Clone(nodeInfo.LeftPortInfo != null ? nodeInfo.LeftPortInfo.Count : 0,
                            nodeInfo.RightPortInfo != null ? nodeInfo.RightPortInfo.Count : 0,
                            nodeInfo.TopPortInfo != null ? nodeInfo.TopPortInfo.Count : 0,
                            nodeInfo.BottomPortInfo != null ? nodeInfo.BottomPortInfo.Count : 0);
                        nodeInfo.NodePropertyInfoList = nodeInfo.NodePropertyInfoList.Select(item => item.Clone()).ToList();
                        foreach (XmlNode nodeChild in xmlNode["Properties"].Cast<XmlNode>().Where(subNode => subNode.Name == "Property"))
                        {
                            var key = nodeChild.Attributes["name"].Value;
                            var value = nodeChild.Attributes["value"].Value;

                            if (key.Equals("telSrcList"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("telSrcList")).Value = value;
                            }
                            if (key.Equals("rmNonMicSrc"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("rmNonMicSrc")).Value = bool.Parse(value);
                            }
                            if (key.Equals("auxSrcList"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("auxSrcList")).Value = value;
                            }
                            if (key.Equals("teleconInputs"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("teleconInputs")).Value = int.Parse(value);
                            }
                            if (key.Equals("micInputs"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("micInputs")).Value = int.Parse(value);
                            }
                            if (key.Equals("voiceLift"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("voiceLift")).Value = int.Parse(value);
                            }
                            if (key.Equals("rmCount"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("rmCount")).Value = int.Parse(value);
                            }
                            if (key.Equals("auxCount"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("auxCount")).Value = int.Parse(value);
                            }
                            if (key.Equals("leftLabelList"))
                            {
                                // Labels are stored comma-separated, so a label containing a comma
                                // will be split into two.
                                nodeInfo.LeftPortInfo.LabelList = value.Split(',');
                            }
                            if (key.Equals("rightLabelList"))
                            {
                                nodeInfo.RightPortInfo.LabelList = value.Split(',');
                            }
                            if (key.Equals("frontEnable"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("frontEnable")).Value = bool.Parse(value);
                            }
                            if (key.Equals("frontSrc"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("frontSrc")).Value = bool.Parse(value);
                            }
                            if (key.Equals("prgEnable"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("prgEnable")).Value = bool.Parse(value);
                            }
                            if (key.Equals("prgSrc"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("prgSrc")).Value = bool.Parse(value);
                            }
                            if (key.Equals("aecRefSpkrZone"))
                            {
                                nodeInfo.NodePropertyInfoList.Find((item) => item.Name.Equals("aecRefSpkrZone")).Value = bool.Parse(value);
                            }
                        }
                    }
                }
                else if (className.Equals("Norvivex.Creator.Nodes.GPRC"))
                {
                    nodeInfo = Project.ProjectConfiguration.NodesInfo.GetNodeInfo(className, 0);
                    if (xmlNode["Properties"] != null)
                    {
                        foreach (XmlNode nodeChild in xmlNode["Properties"].Cast<XmlNode>().Where(subNode => subNode.Name == "Property"))
                        {
                            var key = nodeChild.Attributes["name"].Value;
                            var value = nodeChild.Attributes["value"].Value;
                            
                            //these will exist in sample 501 and 502. Although no edit dialog exists, we want to migrate the old settings to a label
                            if (key.Equals("leftLabelList"))
                            {
                                nodeInfo.LeftPortInfo.LabelList = value.Split(',');
                            }
                            if (key.Equals("rightLabelList"))
                            {
                                nodeInfo.RightPortInfo.LabelList = value.Split(',');
                            }
                        }
                    }
                }
                else if (className.Equals("Norvivex.Creator.Nodes.ESP") && type == 3)
                {
                    //ESP with 3 Inputs is guarenteed to be an InfernoESP.  Set className accordingly
                    className = "Norvivex.Creator.Nodes.Devices.InfernoEsp";
                    nodeInfo = Project.ProjectConfiguration.NodesInfo.GetNodeInfo(className, type);
                }
                //these are 'special' nodes that have duplicate names ESPLinkTx and ESPLinkRx because the ports differ often
                else if (className.Equals("Norvivex.Creator.Nodes.ESPLinkTx") && type == 0)
                {
                    var espNodeID = xmlNode.Attributes["espNodeID"].Value;
                    // The referenced ESP must already have been deserialized and registered in
                    // nodeDictionary, or this lookup throws.
                    var node = (ESP)nodeDictionary[espNodeID];
                    if (ExpansionCardFactory.Instance.IsVariableAmpLink(node))
                    {
                        // Marking this as a stream node makes the node be built as a variable
                        // instance, using the channel count from outPorts or inPorts below.
                        isStreamNode = true;
                        //Variable channel amplifier ESPLinkTX has one input on primative.
                        nodeInfo = Project.ProjectConfiguration.NodesInfo.GetNodeInfo(className, 1);
                    }
                    else
                    {
                        //Infernoe ESPLinkTx with 0 Inputs
                        nodeInfo = Project.ProjectConfiguration.NodesInfo.GetNodeInfo(className, type);
                    }
                }
                //PSX and Qt nodes use the same class, but significant differences exist.  Change details based on source type.
                else if (className.Equals("Norvivex.Creator.Nodes.SGenerator") && type == 4 && IsPSXNode(xmlNode))
                {
                    //Druid PSX has 5 inputs, Qt only has 3
                    nodeInfo = Project.ProjectConfiguration.NodesInfo.GetNodeInfo(className, 5);
                }
                else if (className.Equals("Norvivex.Creator.Nodes.SummingMixer") && type == 1 && IsPSXNode(xmlNode))
                {
                    //Druid PSX has 3 inputs, Qt has 2 
                    nodeInfo = Project.ProjectConfiguration.NodesInfo.GetNodeInfo(className, 2);
                }
                else if (className.Equals("Norvivex.Creator.Nodes.DriverProtection") && type == 0 && IsPSXNode(xmlNode))
                {
                    //Druid PSX has 1 input, Qt has zero
                    nodeInfo = Project.ProjectConfiguration.NodesInfo.GetNodeInfo(className, 1);
                }
                else
                {
                    nodeInfo = Project.ProjectConfiguration.NodesInfo.GetNodeInfo(className, type);
                }

                if (nodeInfo == null)
                {
                    // The type-9999 entry acts as a fallback for unknown types. A node created
                    // from it is caught by the unknown-device check below.
                    nodeInfo = Project.ProjectConfiguration.NodesInfo.GetNodeInfo(className, 9999);
                }

                // The non-short-circuit | evaluates both sides, which has no effect here because
                // neither side has side effects.
                if ((xmlNode.Attributes["isVariableStream"] != null) | isStreamNode)
                {
                    // outPorts is preferred. inPorts is used only when outPorts is 0. For example,
                    // outPorts="0" and inPorts="8" gives 8 channels.
                    var numberOfChannels = short.Parse(xmlNode.Attributes["outPorts"].Value);
                    if (numberOfChannels == 0)
                        numberOfChannels = short.Parse(xmlNode.Attributes["inPorts"].Value);
                    if(numberOfChannels == 0)
                        Console.WriteLine("In ProjectFileDeserializer.DeserializeNodeFrom - channelCount is 0");

                    // Only sides that exist in the template get the channel count. Top and bottom
                    // keep their template counts.
                    nodeInfo = nodeInfo.Clone(nodeInfo.LeftPortInfo != null ? numberOfChannels : 0,
                        nodeInfo.RightPortInfo != null ? numberOfChannels : 0,
                        nodeInfo.TopPortInfo != null ? nodeInfo.TopPortInfo.Count : 0,
                        nodeInfo.BottomPortInfo != null ? nodeInfo.BottomPortInfo.Count : 0);

                    node_ = AbstractNode.CreateVariableInstance(nodeInfo, null, numberOfChannels);
                }
                else
                {
                    nodeInfo = nodeInfo.Clone(nodeInfo.LeftPortInfo != null ? nodeInfo.LeftPortInfo.Count : 0,
                        nodeInfo.RightPortInfo != null ? nodeInfo.RightPortInfo.Count : 0,
                        nodeInfo.TopPortInfo != null ? nodeInfo.TopPortInfo.Count : 0,
                        nodeInfo.BottomPortInfo != null ? nodeInfo.BottomPortInfo.Count : 0);

                    // A count of -1 from GetTypeAndPortCount means "keep the template's count".
                    // Any other value overrides it on the cloned info, so the shared template is
                    // not changed.
                    if (leftPort != -1 && nodeInfo.LeftPortInfo != null)
                        nodeInfo.LeftPortInfo.Count = leftPort;
                    if (rightPort != -1 && nodeInfo.RightPortInfo != null)
                        nodeInfo.RightPortInfo.Count = rightPort;

                    //Logic nodes may have variable ports not normally indicated by xmlNode.Attributes["isVariableStream"]
                    if (className.Contains("LogicRoute"))
                    {
                        // For LogicRoute, the left and right counts go to the top and bottom
                        // ports. If both apply, the second CreateVariableInstance replaces the
                        // first, built with the output count.
                        if(leftPort != -1 && nodeInfo.TopPortInfo != null)
                        {
                            var inputs = short.Parse(xmlNode.Attributes["inPorts"].Value);
                            nodeInfo.TopPortInfo.Count = leftPort;
                            node_ = AbstractNode.CreateVariableInstance(nodeInfo, null, inputs);
                        }
                        if (rightPort != -1 && nodeInfo.BottomPortInfo != null)
                        {
                            var outputs = short.Parse(xmlNode.Attributes["outPorts"].Value);
                            nodeInfo.BottomPortInfo.Count = rightPort;
                            node_ = AbstractNode.CreateVariableInstance(nodeInfo, null, outputs);
                        }
                    }
                    else
                    {
                        node_ = AbstractNode.CreateInstance(nodeInfo, null);
                    }
                }

                var logicNode = node_ as LogicModuleNode;
                if (logicNode != null)
                {
                    var logicVisible = xmlNode.Attributes["logicVisible"] != null;
                    logicNode.LogicVisible = logicVisible && Convert.ToBoolean(xmlNode.Attributes["logicVisible"].Value);
                }

                // AECProxy takes its channel count from the saved left port count, which may be -1
                // if the file gave none.
                if (node_ is AECProxy)
                {
                    (node_ as AECProxy).SetChannelCount(leftPort);
                }
                else if(node_ is EchoCancellation || node_ is EchoCancellationRef)
                {
                    node_.Visible = false;
                }

                if (node_ is HybridSpeakerEQ)
                {
                    ((HybridSpeakerEQ)node_).BeforeSettingsLoaded();
                }

                // ----Check for unknown devices in Project View----
                if ((node_ == null) || (node_.TypeNumber == 9999))
                {
                    if (!className.Equals("Norvivex.Creator.Nodes.DeviceNode"))
                        return null;
                    var dialogResult = MessageBox.Show("This file contains unknown devices in Project View, \nthese devices will be removed to allow the file to be opened.", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (dialogResult == DialogResult.OK)
                        return null;
                    if (dialogResult == DialogResult.Cancel)
                        throw new DeviceNotFoundException();

                }

                // ----Deserialize Logic components----
                if (node_ is LogicNode)
                {
                    var lNode = (LogicNode)node_;
                    foreach (XmlNode logicChild in xmlNode.ChildNodes)
                    {
                        if (logicChild.Name.Equals("LogicView"))
                        {
                            lNode.DeserializeLogicView(logicChild);
                            break;
                        }
                    }
                }
            }

            // This runs for template nodes too, since it sits outside the class-based branch.
            if (node_ is ESP)
            {
                (node_ as ESP).FileDeserialize(xmlNode);
            }

            var psxSpModuleReconnection = false;

            if (xmlNode.Attributes["gonzoNodeID"] != null)//we need to reconnect the SP Module in old PowerShare X.
            {
                var gonzoNodeId = xmlNode.Attributes["gonzoNodeID"].Value;
                // The gonzo node must already be in nodeDictionary, so it has to be deserialized
                // before any node that refers to it.
                var gonzoNode = nodeDictionary[gonzoNodeId];

                if (gonzoNode.IsPowerShareX && ((Gonzo)gonzoNode).IsOldVersionPsx)
                {
                    AbstractNode newNode = null;
                    if (node_ is Output)
                    {
                        var pinVal = xmlNode.Attributes["pinIndex"].Value;
                        newNode = gonzoNode.GetOutputNodes().FirstOrDefault(x => x.PinIndex == int.Parse(pinVal));
                    }
                    else if (node_ is Input)
                    {
                        var pinVal = xmlNode.Attributes["pinIndex"].Value;
                        newNode = gonzoNode.GetInputNodes().FirstOrDefault(x => x.PinIndex == int.Parse(pinVal));
                    }
                    else if (node_ is SPModuleNode)
                    {
                        // Matching is done by the label property. If the label is absent, no
                        // reconnection takes place and the new node is kept.
                        XmlNode labelProperty = xmlNode["Properties"].Cast<XmlNode>().Where(subNode => subNode.Name == "Property").Where(x => x.Attributes["name"].Value == "label").FirstOrDefault();
                        if (labelProperty != null)
                        {
                            var labelVal = labelProperty.Attributes["value"].Value;
                            newNode = gonzoNode.GetSpModuleNodes().FirstOrDefault(x => x.LabelString == labelVal);
                        }
                    }

                    if (newNode != null)
                    {
                        // The freshly built node is swapped for the node that already exists under
                        // the gonzo node, matched by pin index or label. Everything after this
                        // point, including property loading, then acts on that existing node. The
                        // location and spacing step is skipped for it.
                        node_ = newNode;
                        node_.NodeID = newNode.NodeID;
                        psxSpModuleReconnection = true;
                    }

                }
            }

            if (xmlNode["Properties"] != null)
            {
                var hashSet = UnserializablePropertyAttribute.Get(node_);
                var clipThresholdAdjusted = false;
                foreach (XmlNode subNode in xmlNode["Properties"].Cast<XmlNode>().Where(subNode => subNode.Name == "Property"))
                {
                    // Properties named in the node's unserializable set are skipped entirely,
                    // including the migrations and the zPreference handling below.
                    if (!hashSet.Contains(GetName(subNode)))
                    {
                        //In pre-3.20 projects, the controlCount is 2 bytes.  We need to set it at 3, the new minimum
                        if (node_ is UsbTx && subNode.Attributes["name"].Value == "controlCount")
                        {
                            if (int.Parse(subNode.Attributes["value"].Value) < 3)
                            {
                                // The XML attribute itself is rewritten before
                                // DeserializePropertyFrom reads it, so the node only ever receives
                                // a count of 3 or more.
                                subNode.Attributes["value"].Value = "3";
                            }

                        }
                        else if (node_ is ParametricEQ && !(node_ is HybridSpeakerEQ) && IsPSXNode(xmlNode))
                        {
                            //In pre-3.20 PSX projects, the high/low cut filters may be at -6db or -24db.  DIAM/PSX only uses -12 
                            if (subNode.Attributes["name"].Value.StartsWith("cut") && subNode.Attributes["value"].Value != "-12dB/oct")
                            {
                                // Any cut-filter slope other than -12dB/oct is forced to it,
                                // because this node type only supports that slope.
                                subNode.Attributes["value"].Value = "-12dB/oct";
                            }

                        }
                        else if (node_ is DriverProtection && IsPSXNode(xmlNode))
                        {
                            //In pre-3.20 PSX projects, DP threshold must go from dBv to dbFS based on Nominal(0dBFS) driver power 
                            //dbFs = dBv -10LOG10(NominalImepedance*AmpTransConst)
                            //The speaker nominal is always transformed for PSX as such: (10 * (Math.Log(Speaker/Amp <SourceImp*XFormConst> * subfreqgain /TransConstant <4>, 10)))

                            if (subNode.Attributes["name"].Value == "clipThreshold" && double.Parse(subNode.Attributes["value"].Value) < 10)
                            {
                                // A threshold below 10 is replaced with 70. The flag this sets
                                // lets a clipEnabled entry that comes after it in the file be
                                // forced to False. If clipEnabled comes before clipThreshold, it
                                // is left untouched.
                                clipThresholdAdjusted = true;
                                subNode.Attributes["value"].Value = 70d.ToString();
                            }
                            else if (subNode.Attributes["name"].Value == "clipEnabled" && clipThresholdAdjusted)
                            {
                                //If the clip threshold was disabled because it was too low, that needs to be preserved: new default is enabled=true
                                subNode.Attributes["value"].Value = "False";
                            }
                        }
                        else if (node_ is BackupStrategy && IsPSXNode(xmlNode))
                        {
                            BackupStrategy backupNode = (BackupStrategy)node_;
                            if (backupNode.IsNeedConvertProperty(subNode.Attributes["name"].Value))
                            {
                                // The value, max and min are all converted to dBFS, so the stored
                                // range stays consistent with the value. All three attributes must
                                // exist on a property that needs conversion.
                                subNode.Attributes["value"].Value = backupNode.ConvertToDBFS(subNode.Attributes["value"].Value);
                                subNode.Attributes["max"].Value = backupNode.ConvertToDBFS(subNode.Attributes["max"].Value);
                                subNode.Attributes["min"].Value = backupNode.ConvertToDBFS(subNode.Attributes["min"].Value);
                            }
                        }                        
                        else if (node_ is Gonzo && ((Gonzo)node_).IsPowerShareX)
                        {
                            //In old PSX file saves, updating some IO cards to INVALID revert them to empty slots when old file is re-opened
                            if (subNode.Attributes["name"].Value == $"slot{3}" && subNode.Attributes["value"].Value == EnumHelper<NetworkNode.IOCardType>.GetDescription(NetworkNode.IOCardType.NOCARD))
                            {
                                ((Gonzo)node_).IsOldVersionPsxNoBackupStrategy = true;
                                subNode.Attributes["value"].Value = EnumHelper<NetworkNode.IOCardType>.GetDescription(NetworkNode.IOCardType.IN4);
                            }
                            if (subNode.Attributes["name"].Value == "serialPortNumber")
                            {
                                // This searches every child of Properties by its name attribute,
                                // not only Property elements, so each child must carry a name
                                // attribute.
                                var monitorPort = xmlNode["Properties"].Cast<XmlNode>().Where(x => x.Attributes["name"].Value == "monitorPort").FirstOrDefault();
                                if (monitorPort != null && subNode.Attributes["value"].Value == "10055")
                                {
                                    subNode.Attributes["max"].Value = "29999";
                                    subNode.Attributes["min"].Value = "11000";
                                    int value = 0;
                                    if(int.TryParse(monitorPort.Attributes["value"].Value, out value) && value > 0)
                                        subNode.Attributes["value"].Value = (value + 2).ToString(); //The original code ensured 2 open ports after the max monitor port.  Since space is not limited now, we can push this up
                                }
                            }
                        }

                        DeserializePropertyFrom(subNode, node_.Properties);
                        //backwards compatibility
                        if (subNode.Attributes["name"].Value.Equals("zPreference"))
                        {
                            node_.BackPreferred = bool.Parse(subNode.Attributes["back"].Value);
                            node_.FrontPreferred = bool.Parse(subNode.Attributes["front"].Value);
                            if (subNode.Attributes["zIndex"] != null)
                            {
                                node_.ZIndex = int.Parse(subNode.Attributes["zIndex"].Value);
                            }
                        }
                    }
                }
            }
            // ---- Dynamic EQ Pro Deserialization ----
            // If we are deserializing a DynamicEQ, we need to finish initializing it for the Speaker Dropdown property to be correct and the UI updated. 
            // This is not done inside DeserializePropertyFrom because we don't want to force the filters to be zeroed out prematurely.
            if (node_ is DynamicEQ)
            {
                // Xml Properties must exist here, or Cast throws. Nodes whose file lacks
                // calibrationDone are treated as older saves: their speaker list is loaded, the
                // first supported speaker is picked if none was set, and they are marked
                // calibrated.
                var doesNodeHaveCalibrationProperty = xmlNode["Properties"].Cast<XmlNode>().Where(subNode => subNode.Name == "Property").Any(subNode => subNode.Attributes["name"].Value.Equals("calibrationDone"));
                if (!doesNodeHaveCalibrationProperty)
                {
                    var deqNode = node_ as DynamicEQ;
                    if (deqNode != null)
                    {
                        deqNode.GetDynamicEQSpeakers();
                        var speakerName = deqNode.GetProperty("speakerName");
                        if (speakerName != null)
                        {
                            //If this node doesn't have an assigned speaker, set it to all NONE until the user changes it.
                            if (speakerName.Value.ToString().Equals(string.Empty) && deqNode.SupportedSpeakers.Count() > 0)
                            {
                                // FirstOrDefault picks the first key in the supported-speaker
                                // collection's own order.
                                speakerName.SetValue(deqNode.SupportedSpeakers.Keys.FirstOrDefault());
                            }
                            deqNode.SetCalibrationDone(true);
                        }
                    }
                }
            }

            // ---- Smart Bass Pro Expansion Deserialization ----
            // If we are deserializing a SBP_X, we need to finish initializing it for the Speaker Dropdown property to be correct and the UI updated. 
            // This is not done inside DeserializePropertyFrom because we don't want to force the filters to be zeroed out prematurely.
            if (node_ is SmartBass)
            {
                // This mirrors the DynamicEQ step above, but the speaker list is loaded through a
                // static call.
                var doesNodeHaveCalibrationProperty = xmlNode["Properties"].Cast<XmlNode>().Where(subNode => subNode.Name == "Property").Any(subNode => subNode.Attributes["name"].Value.Equals("calibrationDone"));
                if (!doesNodeHaveCalibrationProperty)
                {
                    var sbNode = node_ as SmartBass;
                    if (sbNode != null)
                    {
                        SmartBass.GetSmartBassSpeakers();
                        var speakerName = sbNode.GetProperty("speakerName");
                        if (speakerName != null)
                        {
                            //If this node doesn't have an assigned speaker, set it to all NONE until the user changes it.
                            if (speakerName.Value.ToString().Equals(string.Empty) && sbNode.SupportedSpeakers.Count() > 0)
                            {
                                speakerName.SetValue(sbNode.SupportedSpeakers.Keys.FirstOrDefault());
                            }
                            sbNode.SetCalibrationDone(true);
                        }
                    }
                }
            }

            // ---- Inferno ESP telemetry ----
            // If an ESP node has telemetry ports, then we need to look at how it was configure in order to determine
            // the correct setting for hide cards.  For the Pro Port, Arm, or AmpLink, we want to hide the Inferno telemetry
            // For the remainder of expansions, we want to show it 
            if (node_ is ESP && (node_ as ESP).IsInferno() && (node_ as ESP).expansionCardManager != null)
            {
                (node_ as ESP).expansionCardManager.ClearNodeHidingCards();
            }

            // ---- Inferno ESP variable channel counts ----
            // Prior to v2.75, if an Inferno ESP was toggled between Transformer and Inferno, 
            // the number of channels would not be remembered. Make sure we account for it when deserializing project.
            if (node_ is ESP && (node_ as ESP).expansionCardManager != null)
            {
                (node_ as ESP).expansionCardManager.ClearVariableCards();
            }

            // ---- ESP/VVCESP telemetry state ----
            // Ensure telemetry operational state after add/delete of telemetry ports
            if (node_ is ESP)
            {
                // Only these ESP type numbers refresh their telemetry GUI state after loading.
                switch(node_.TypeNumber)
                {
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                            (node_ as ESP).UpdateTelemetryGUIState();
                        break;
                }
            }            

            // ---- Duplo Connector Deserialization ----
            // If we are deserializing a Duplo, we need to patch in minimum levels that were not stored in the file
            //      until PatchLevelLimitMins() is called, all SmartConnector proprties are shared with parent, which
            //      triggers an infinite loop as singular service helpers attempt to set versioned min/max as global min/max
            if (node_ is Duplo)
            {
                (node_ as Duplo).PatchLevelLimitMins();
            }

            // ---- Node location and the preferred ports ----
            // The preferred ports need to be set before the node location because AbstractNode.SetProperty updates the
            // location.
            if (!psxSpModuleReconnection)
            {
                // Location is required for every node except a reconnected PSX one. Without a
                // Location element, this throws.
                XmlNode locationNode = xmlNode["Location"];
                node_.BodyLocation = new PointF(float.Parse(locationNode.Attributes["left"].Value), float.Parse(locationNode.Attributes["top"].Value));

                #region Deserialize port spacing data
                // ---- Deserialize Port Spacing Data ----
                XmlNode spacingNode = xmlNode["PortSpacing"];
                if (spacingNode != null)
                {
                    if (spacingNode.Attributes["leftPortSpacingArray"] != null)
                        node_.DeserializePortSpacingArray(PortAlign.LEFT, spacingNode.Attributes["leftPortSpacingArray"].Value);
                    if (spacingNode.Attributes["rightPortSpacingArray"] != null)
                        node_.DeserializePortSpacingArray(PortAlign.RIGHT, spacingNode.Attributes["rightPortSpacingArray"].Value);
                    if (spacingNode.Attributes["topPortSpacingArray"] != null)
                        node_.DeserializePortSpacingArray(PortAlign.TOP, spacingNode.Attributes["topPortSpacingArray"].Value);
                    if (spacingNode.Attributes["bottomPortSpacingArray"] != null)
                        node_.DeserializePortSpacingArray(PortAlign.BOTTOM, spacingNode.Attributes["bottomPortSpacingArray"].Value);
                    //sync in addition to clearing the cache (required for updated behavioral derivatives) 
                    node_.UpdateAfterSpacingTransaction();
                }
                #endregion
            }

            // ---- Special Cases for particular node types ----
            if (node_ is ParametricEQ) //doesn't include Hybrid 'empty' snapshots
            {
                #region Deserialize Peq Snapshots
                var peqNode = node_ as ParametricEQ;
                if (xmlNode["Snapshots"] != null)
                {
                    //restore the pick lists before assigning hidden props
                    peqNode.DeserializeSnapshots(xmlNode["Snapshots"]);
                }
                #endregion Deserialize Peq Snapshots

                if (node_ is HybridSpeakerEQ)
                {
                    ((HybridSpeakerEQ)node_).AfterSettingsLoaded();
                }

            }
            else if (node_ is NetworkNode)
            {
                var gonzoNode = node_ as Gonzo;
                #region Deserialize Gonzo Dynamic IO Configuration
                if (gonzoNode != null)
                {
                    XmlNode configNode = xmlNode["OutputConfig"];
                    XmlNode sweepNode;
                    XmlNode sweepCompressedNode;
                    XmlNode compFormPSX;

                    if (configNode != null)
                    {
                        var c = new OutputConfigTypeConverter(typeof(NetworkNode.OutputConfigType));
                        for (var i = 0; i < gonzoNode.IO_SLOT_COUNT; i++)
                        {
                            var slot = "SLOT_" + (i + 1);
                            // Every slot from SLOT_1 to SLOT_{IO_SLOT_COUNT} must be present once
                            // OutputConfig exists, because the attribute is read without a null
                            // check.
                            var val = configNode.Attributes[slot].Value;

                            //TCP01382557: Descriptions were changed in Gonzo 3.05, but needs backward compatibility
                            //Due to how EnumHelper<NetworkNode.OutputConfigType> handles the enum members, 
                            //all descriptions for OutputConfigType must be unique so we need to alter those descriptions for backward compatibility.
                            // Here, the old description is removed so it can map to the new enum members following Gonzo 3.05, and the load of project file is successful.
                            if (val.Contains("V+I "))
                                val = val.Replace("V+I ", "");
                            if (val.Contains("V Br"))
                                val = val.Replace("V Br", "V-Br");
                            if (val.Contains("I Sh"))
                                val = val.Replace("I Sh", "I-Sh");

                            gonzoNode.SetOutputConfig((NetworkNode.OutputConfigType)c.ConvertFrom(val), i);
                        }
                    }

                    //non-compressed reference impedance curve data
                    sweepNode = xmlNode["ReferenceSweeps"];
                    if (sweepNode != null)
                    {
                        for (var i = 0; i < gonzoNode.IO_SLOT_COUNT; i++)
                        {
                            var sweep = "Sweep_" + (i + 1);
                            XmlNode sweepData = sweepNode[sweep];
                            if (sweepData != null)
                            {
                                var numElements = sweepData.Attributes["NumberOfElements"].Value;
                                var numSamples = int.Parse(numElements);

                                var curveData = new double[numSamples];
                                for (var j = 0; j < numSamples; j++)
                                {
                                    var sample = "sample_" + j;
                                    var strVal = sweepData[sample].Attributes["value"].Value;
                                    var val = double.Parse(strVal);
                                    curveData[j] = val;
                                }

                                gonzoNode.SetSweepData(i, curveData);
                            }
                        }
                    }

                    //compressed reference impedance curve data
                    sweepCompressedNode = xmlNode["ReferenceSweepsCompressed"];
                    if (sweepCompressedNode != null)
                    {
                        for (var i = 0; i < gonzoNode.IO_SLOT_COUNT; i++)
                        {
                            var sweep = "Sweep_" + (i + 1);
                            XmlNode sweepData = sweepCompressedNode[sweep];
                            if (sweepData != null)
                            {
                                var numElements = sweepData.Attributes["NumberOfElements"].Value;
                                var numSamples = int.Parse(numElements);

                                string strVal = sweepData.Attributes["Lines"].Value;
                                var lines = int.Parse(strVal);

                                strVal = sweepData.Attributes["ElementsPerLine"].Value;
                                var elementsPerLine = int.Parse(strVal);

                                var curveData = new double[numSamples];
                                var n = 0;

                                // Samples are filled in line order through the shared counter n,
                                // so line_0 supplies the first elementsPerLine samples, line_1 the
                                // next, and so on.
                                for (var j = 0; j < lines; j++)
                                {
                                    var line = "line_" + j;
                                    strVal = sweepData[line].Attributes["value"].Value;

                                    var k = 0;
                                    for (var l = 0; l < elementsPerLine; l++)
                                    {
                                        // Each sample is stored as two hex digits, high nibble
                                        // first, so it ranges from 0 to 255. For example, "A3"
                                        // gives 10 * 16 + 3 = 163. A line must hold at least 2 *
                                        // elementsPerLine characters, and numSamples must be at
                                        // least lines * elementsPerLine, or the indexing throws.
                                        curveData[n++] = (Utility.HexToInt(strVal[k]) * 16) + Utility.HexToInt(strVal[k + 1]);

                                        k += 2;
                                    }
                                }

                                gonzoNode.SetSweepData(i, curveData);
                            }
                        }
                    }

                    //PSX compressed reference impedance curve data
                    compFormPSX = xmlNode["ReferenceSweepsCompressedForPsx"];
                    if (compFormPSX != null)
                    {
                        for (var i = 0; i < gonzoNode.IO_SLOT_COUNT; i++)
                        {
                            var sweep = "Sweep_" + (i + 1);
                            XmlNode sweepData = compFormPSX[sweep];
                            if (sweepData != null)
                            {
                                string strVal = sweepData.Attributes["NumberOfElements"].Value;
                                int.Parse(strVal);

                                strVal = sweepData.Attributes["Lines"].Value;
                                var lines = int.Parse(strVal);

                                strVal = sweepData.Attributes["ElementsPerLine"].Value;
                                int.Parse(strVal);

                                var impedanceSweepPsx = new ImpedanceDataForPsx();

                                for (var j = 0; j < lines; j++)
                                {
                                    var line = "line_" + j;
                                    XmlNode lineNode = sweepData[line];

                                    strVal = lineNode.Attributes["frequency"].Value;
                                    // The PSX sweep is indexed by line number only. The
                                    // NumberOfElements and ElementsPerLine values above are parsed
                                    // but never used for sizing, so lines must fit the arrays
                                    // ImpedanceDataForPsx provides.
                                    impedanceSweepPsx.Frequency[j] = double.Parse(strVal);
                                    strVal = lineNode.Attributes["magnitude"].Value;
                                    impedanceSweepPsx.Magnitude[j] = double.Parse(strVal);
                                    // Files without a variance attribute leave Variance[j] at
                                    // whatever ImpedanceDataForPsx starts with.
                                    if (lineNode.Attributes["variance"] != null) // variance attribute has been added in 6.55
                                    {
                                        strVal = lineNode.Attributes["variance"].Value;
                                        impedanceSweepPsx.Variance[j] = double.Parse(strVal);
                                    }
                                }

                                gonzoNode.SetSweepData(i, impedanceSweepPsx);
                            }
                        }
                    }
                }
                #endregion Deserialize Gonzo Dynamic IO Configuration
            }

            if (node_ is NetworkNode)
            {
                (node_ as NetworkNode).UpdateBottomStatus();
            }

            if (node_ is SmartNode)
            {
                (node_ as SmartNode).UpdateBottomStatus();
            }

            if (node_ is AMM)
            {
                var ammNode = (AMM)node_;
                if (ammNode != null)
                {
                    // Port visibility depends on the loaded properties, so it is initialized only
                    // after they are applied.
                    ammNode.InitializePortVisibility();
                }
            }

            if (node_ is AMMGated)
            {
                var ammNode = (AMMGated)node_;
                if (ammNode != null)
                {
                    ammNode.InitializePortVisibility();
                }
            }

            if (node_ is AGCEnhanced)
            {
                var agcNode = (AGCEnhanced)node_;
                if (agcNode != null)
                {
                    agcNode.InitializePortVisibility();
                }
            }

            return node_;
        }
    }

}
