/*
 * Represents a logic block whose wiring view holds input, output and other gates joined by links,
 * and keeps that view, the block's action and trigger properties and a colon-separated netlist
 * string in step. The view is built either from shared configuration in InitializeSubNode or from
 * project XML in DeserializeLogicView and DeserializeLogicLinks. Assigning it through WiringView
 * evaluates the gates and subscribes a handler that closes gate nodes when they leave the
 * document. SerializeNetList writes counts, states and one section per non-I/O gate, then feeds
 * that text straight back through DeserializeNetList. Incoming messages address the block's own
 * properties with index 1 or 2 and its non-I/O gates from index 3 upward.
 * SerializeNetListTriggerActionLink turns a digital property and the objects wired to it into
 * named trigger, action and link-table entries, running a second pass for the opposite state when
 * Global.IsDiscrete accepts the link type.
 */
using System;
using System.Linq;
using System.Xml;
using IDE.Menus;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using Northwoods.Go;

using static DalneDex.Logging.ApplicationLog;

using Norvivex.Creator.General;
using Norvivex.Creator.Config;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.Logic.Gates;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.General.ProjectFile;

namespace Norvivex.Creator.Nodes.Logic
{
    /// <summary>
    /// Logic block node that owns a LogicView of gates; the view, its editor window and the test
    /// window are each created on demand and released through Close and the form-closed handlers.
    /// </summary>
    public class LogicNode : LogicModuleNode
    {
        /// <summary>
        /// Property names looked up through TryGetProperty by MainScript and ScriptFile; if the
        /// node has no property of that name, the getters return an empty string and the setters do
        /// nothing.
        /// </summary>
        public const string PropMainScript = "mainScript";
        public const string PropScriptFile = "scriptFile";

        /// <summary>
        /// Test window, created on first use by OpenTestForm and cleared by logicForm_Closed so
        /// that the next request builds a fresh one.
        /// </summary>
        private LogicForm _logicForm;
        /// <summary>
        /// Editor window hosting WiringView; it is set only between CreateLogicViewWindow and
        /// wireViewForm_Closed, and while it is set CreateLogicViewWindow returns it unchanged.
        /// </summary>
        private WiringViewContainer _wireViewContainer;
        /// <summary>
        /// Backing field for WiringView; EvaluateGates, SerializeNetList and the Text branch of
        /// DeserializeLogicView read it directly, bypassing the setter.
        /// </summary>
        private LogicView _wiringView;
        public LogicView WiringView
        {
            get { return _wiringView; }
            // Every assignment re-evaluates the gates and subscribes doc_NodeRemoved to the new
            // view's document when that document is a GraphDoc, so the value must be non-null
            // because Document is read unconditionally; each assignment in this class passes a
            // newly constructed LogicView.
            set
            {
                _wiringView = value;
                EvaluateGates();

                if (_wiringView.Document is GraphDoc graphDoc)
                {
                    graphDoc.NodeRemoved += doc_NodeRemoved;
                }
            }
        }

        public string MainScript
        {
            get
            {
                // Convert.ToString also turns a null property value into an empty string, so
                // callers can compare against string.Empty without a null check.
                if (TryGetProperty(PropMainScript, out CreatorProperty property))
                {
                    return Convert.ToString(property.Value);
                }
                return string.Empty;
            }
            set
            {
                if (TryGetProperty(PropMainScript, out CreatorProperty property))
                {
                    property.Value = value;
                }
            }
        }

        public string ScriptFile
        {
            get
            {
                if (TryGetProperty(PropScriptFile, out CreatorProperty property))
                {
                    return Convert.ToString(property.Value);
                }
                return string.Empty;
            }
            set
            {
                if (TryGetProperty(PropScriptFile, out CreatorProperty property))
                {
                    property.Value = value;
                }
            }
        }

        /// <summary>
        /// Forwards every netlist update to HandleIncomingUapMessage and reports success
        /// unconditionally, even when that method ignores the message.
        /// </summary>
        public override bool UpdateModuleProperty(string netListVal, string netListIndex1, string netListIndex2, string netListIndex3)
        {
            HandleIncomingUapMessage(netListVal, netListIndex1, netListIndex2, netListIndex3);
            return true;
        }

        /// <summary>
        /// Restyles every link attached to the top or bottom ports of each node in the wiring view,
        /// and does nothing until a view exists.
        /// </summary>
        public void UpdateWireStyle(IDEForm.WireStyleType wireType)
        {
            if (WiringView == null)
            {
                return;
            }

            // Tracks links that have already been restyled; a link joining one node's bottom port
            // to another's top port can be reached from both nodes, and ReconfigureGraphLinkInfo
            // uses this list to skip the repeat for orthogonal styles.
            List<GraphLink> linksUpdated = new List<GraphLink>();

            List<AbstractNode> nodes = WiringView.GetAbstractNodes<AbstractNode>();
            // A null or empty node list leaves every link as it is.
            if (nodes != null && nodes.Count > 0)
            {
                foreach (AbstractNode node in nodes)
                {
                    foreach (GraphLink link in node.GetTopPorts().SelectMany(nodePort => nodePort.Links.Cast<GraphLink>()))
                    {
                        ReconfigureGraphLinkInfo(link, wireType, ref linksUpdated);
                    }

                    foreach (GraphLink link in node.GetBottomPorts().SelectMany(nodePort => nodePort.Links.Cast<GraphLink>()))
                    {
                        ReconfigureGraphLinkInfo(link, wireType, ref linksUpdated);
                    }
                }
            }
        }

        /// <summary>
        /// Applies one wire style to a link: the three orthogonal styles set Orthogonal and map to
        /// the matching stroke style, while every other value clears Orthogonal and becomes Bezier
        /// or a straight line. The list is passed by ref, but it is only added to and never
        /// replaced.
        /// </summary>
        private void ReconfigureGraphLinkInfo(GraphLink link, IDEForm.WireStyleType wireType, ref List<GraphLink> linksUpdated)
        {
            if (wireType == IDEForm.WireStyleType.OrthogonalRoundedLineWithJumpOvers || wireType == IDEForm.WireStyleType.OrthogonalRoundedLine || wireType == IDEForm.WireStyleType.OrthogonalLine)
            {
                // Only the orthogonal branch consults the list, so a link seen twice is restyled
                // once here but twice in the other branch.
                if (linksUpdated.Contains(link))
                {
                    return;
                }
                linksUpdated.Add(link);

                link.Orthogonal = true;
                switch (wireType)
                {
                    case IDEForm.WireStyleType.OrthogonalRoundedLineWithJumpOvers:
                        link.Style = GoStrokeStyle.RoundedLineWithJumpOvers;
                        break;

                    case IDEForm.WireStyleType.OrthogonalRoundedLine:
                        link.Style = GoStrokeStyle.RoundedLine;
                        break;

                    case IDEForm.WireStyleType.OrthogonalLine:
                        link.Style = GoStrokeStyle.Line;
                        break;
                }
            }
            else
            {
                link.Orthogonal = false;
                link.Style = wireType == IDEForm.WireStyleType.Bezier ? GoStrokeStyle.Bezier : GoStrokeStyle.Line;
                try
                {
                    // Rebuilds the route from only the four end and anchor points, which drops any
                    // bend points left over from an orthogonal route; an exception here is
                    // swallowed and UpdateRoute below still runs.
                    var points = new PointF[] { link.RealLink.FromArrowEndPoint, link.RealLink.FromArrowAnchorPoint, link.RealLink.ToArrowAnchorPoint, link.RealLink.ToArrowEndPoint };
                    link.RealLink.ClearPoints();
                    link.RealLink.SetPoints(points);
                }
                catch (Exception)
                {
                }
            }

            // Runs in both branches, except when the orthogonal branch returned early for a link
            // it had already handled.
            link.UpdateRoute();
        }

        /// <summary>
        /// Static handler attached in the WiringView setter; it closes a gate node once the node
        /// leaves the document and ignores every other node type.
        /// </summary>
        private static void doc_NodeRemoved(object sender, GraphDocEventArgs args)
        {
            if (args.Node is GateModuleNode gateNode)
            {
                gateNode.Close();
            }
        }

        /// <summary>
        /// Reads the node's parameter string, then, if a script file is named, fills the wiring
        /// view with the gates and connections from the shared LogicNodeInfo for that file.
        /// </summary>
        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();

            if (NodeInfo.Param != null)
            {
                // The expected form is script;actions;triggers, so "main;4;2" gives ScriptFile
                // "main", ActionCount 4 and TriggerCount 2; fewer than three fields leaves all
                // three untouched, and a non-numeric count leaves only that count unchanged.
                string[] parameters = NodeInfo.Param.Split(';');
                if (parameters.Length >= 3)
                {
                    ScriptFile = parameters[0];
                    if (int.TryParse(parameters[1], out int actionCount))
                    {
                        ActionCount = actionCount;
                    }
                    if (int.TryParse(parameters[2], out int triggerCount))
                    {
                        TriggerCount = triggerCount;
                    }
                }
            }

            //  Create the wiring view from the shared logic node info
            if (ScriptFile != string.Empty)
            {
                try
                {
                    // Skipped while ProjectFileDeserializer reports a load in progress, and also
                    // when the configuration has no entry for this script file name.
                    if (!ProjectFileDeserializer.IsDeserializing)
                    {
                        if (Norvivex.Creator.Config.Configuration.LogicNodeInfoList.ContainsKey(ScriptFile))
                        {
                            if (WiringView == null)
                            {
                                // Setting the property here also runs EvaluateGates and hooks node
                                // removal for the new view.
                                WiringView = new LogicView(this, true);
                            }
                            LogicNodeInfo logicNodeInfo = Norvivex.Creator.Config.Configuration.LogicNodeInfoList[ScriptFile];

                            // Seeds the lookup list with the view's existing input and output
                            // gates, so that connections can reference them by Id alongside the
                            // gates created below.
                            List<GateModuleNode> gates = WiringView.GetInputGates().Cast<GateModuleNode>().ToList();
                            gates.AddRange(WiringView.GetOutputGates());

                            foreach (GateNodeInfo gateInfo in logicNodeInfo.Gates)
                            {
                                // Each gate is created from the project's node info for its class
                                // name; a gate that doesn't come back as a GateModuleNode is
                                // skipped, and connections naming it will then find no match.
                                NodeInfo nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(gateInfo.GateClassName, 0);
                                if ((WiringView.CreateGate(nodeInfo) is GateModuleNode gateNode))
                                {
                                    // The definition's Id is copied onto the gate so the
                                    // connection loop below can find it.
                                    gateNode.Id = gateInfo.Id;
                                    // An input count of 0 keeps the gate's default port counts;
                                    // any other value sets that many inputs and one output.
                                    if (gateInfo.InputCount != 0)
                                    {
                                        gateNode.SetInOutCount(gateInfo.InputCount, 1);
                                    }
                                    // Gate positions come from the definition's X and Y and are
                                    // applied as the gate's center.
                                    gateNode.Center = new PointF(gateInfo.X, gateInfo.Y);
                                    WiringView.Document.Add(gateNode);
                                    gates.Add(gateNode);
                                }
                            }

                            foreach (LogicConnectionInfo connectionInfo in logicNodeInfo.Connections)
                            {
                                string srcId = connectionInfo.FromBlock;
                                string dstId = connectionInfo.ToBlock;
                                int srcPort = connectionInfo.FromPort;
                                int dstPort = connectionInfo.ToPort;

                                GateModuleNode sourceGate = null;
                                GateModuleNode destGate = null;
                                // Linear search over all gates; because of the else-if, a
                                // connection whose source and destination Ids are equal only finds
                                // the source, and no link is made for it.
                                foreach (GateModuleNode gate in gates)
                                {
                                    if (gate.Id.Equals(srcId))
                                    {
                                        sourceGate = gate;
                                    }
                                    else
                                    if (gate.Id.Equals(dstId))
                                    {
                                        destGate = gate;
                                    }
                                }

                                // Connections that name an unknown gate are dropped silently.
                                // FromPort indexes the source's bottom ports and ToPort the
                                // destination's top ports, so an out-of-range port number throws,
                                // and only FileNotFoundException is caught below.
                                if (sourceGate != null && destGate != null)
                                {
                                    // Links from the shared script definition are locked against
                                    // moving, deleting, reshaping and resizing, but they can still
                                    // be copied.
                                    var link = new GraphLink()
                                    {
                                        Orthogonal = true,
                                        Style = GoStrokeStyle.RoundedLineWithJumpOvers,
                                        FromPort = sourceGate.GetBottomPorts()[srcPort],
                                        ToPort = destGate.GetTopPorts()[dstPort],
                                        Movable = false,
                                        Deletable = false,
                                        Reshapable = false,
                                        Resizable = false,
                                        Copyable = true
                                    };
                                    // Added to the LinksLayer of the destination gate's document,
                                    // whereas links loaded from project XML go to LogicLayer
                                    // instead.
                                    destGate.View.GraphDoc.LinksLayer.Add(link);
                                }
                            }
                        }
                    }
                }
                catch (System.IO.FileNotFoundException)
                {
                }
            }
        }

        /// <summary>
        /// Returns null when the node isn't in a view; otherwise it extends the base menu with a
        /// separator and the I/O count item, plus test-window and Lua items in debug mode only.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            if (View == null)
            {
                return null;
            }

            ContextMenu contextMenu = base.CreateContextMenu(fromGraphView);

            // Mode Specific
            contextMenu.MenuItems.Add(new MenuItemEx("-"));

            IDEForm ide = IDEForm.Instance;
            // Built here but enabled only at the end, once the online state, selection size and
            // TypeNumber have been checked.
            MenuItemEx inputChannelCountMenu = new MenuItemEx("Change I/O count", AskForLogicChannelCount);

            contextMenu.MenuItems.Add(inputChannelCountMenu);

            //Debug Mode Specific
            if (AppMain.DebugMode == true)
            {
                MenuItemEx testWindowMenu = new MenuItemEx("Open Test Window", OpenTestForm);
                contextMenu.MenuItems.Add(testWindowMenu);

                MenuItemEx generateLuaMenu = new MenuItemEx("Generate Lua", OpenLua);
                contextMenu.MenuItems.Add(generateLuaMenu);
            }

            //Disable if online, if more than 1 object is selected, or if not in top-level window
            inputChannelCountMenu.Enabled = (!ide.IsOnline && View.Selection.Count == 1 && TypeNumber == 0);

            return contextMenu;
        }

        private void OpenLua(object sender, EventArgs e)
        {
            GenerateLuaScript();
        }

        /// <summary>
        /// Creates the wiring view if needed, generates a Lua script from it and stores the text in
        /// MainScript; the text is lost if the node has no mainScript property.
        /// </summary>
        public void GenerateLuaScript()
        {
            if (WiringView == null)
            {
                WiringView = new LogicView(this, true);
            }
            LogicScriptGenerator scriptGenerator = new LogicScriptGenerator(WiringView);
            string scriptText = scriptGenerator.GenerateLuaScript();
            MainScript = scriptText;
        }

        /// <summary>
        /// Reuses the open test window if there is one, and otherwise creates it and subscribes the
        /// handler that clears the reference; Activate brings the window to the front either way.
        /// </summary>
        private void OpenTestForm(object sender, EventArgs args)
        {
            if (_logicForm == null)
            {
                _logicForm = new LogicForm(this);
                _logicForm.Closed += logicForm_Closed;
            }
            _logicForm.Show();
            _logicForm.Activate();
        }

        /// <summary>
        /// Unsubscribes before dropping the reference, so the closed form's event no longer holds a
        /// delegate to this node.
        /// </summary>
        private void logicForm_Closed(object sender, EventArgs e)
        {
            _logicForm.Closed -= logicForm_Closed;
            _logicForm = null;
        }

        /// <summary>
        /// Reads the property named PropTriggerState followed by the index, so index 3 appends "3";
        /// a missing property yields false, and a value that isn't a bool makes the cast throw.
        /// </summary>
        protected override bool EvaluateTrigger(int triggerIndex)
        {
            return TryGetProperty($"{PropTriggerState}{triggerIndex}", out CreatorProperty property) && (bool)property.GetValue();
        }

        /// <summary>
        /// Base handling runs first. Count changes refresh the view's data bindings, and state
        /// changes are passed across: action state N drives the trigger state of the input gate
        /// with ChannelIndex N, and trigger state N drives the action state of output gate N.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            string propertyName = args.Property.Name;
            if (propertyName.Equals(PropActionCount) || propertyName.Equals(PropTriggerCount))
            {
                if (WiringView != null)
                {
                    WiringView.UpdateDataBindings();
                }
            }

            if (propertyName.StartsWith(PropActionState))
            {
                // Replace strips the prefix and leaves the channel number, so the prefix followed
                // by "12" gives 12; a non-numeric remainder or a missing gate ends handling
                // without a change.
                if (!int.TryParse(propertyName.Replace(PropActionState, string.Empty), out int actionIndex))
                {
                    return;
                }

                InputGate inputGate = GetInputGate(actionIndex);
                if (inputGate == null)
                {
                    return;
                }
                bool state = Convert.ToBoolean(args.Property.Value);
                // The gate receives the value at its index 1, and the original SendParameter flag
                // is passed through unchanged.
                inputGate.SetTriggerPropState(1, state, args.SendParameter);
            }
            else
            if (propertyName.StartsWith(PropTriggerState))
            {
                if (!int.TryParse(propertyName.Replace(PropTriggerState, string.Empty), out int triggerIndex))
                {
                    return;
                }

                OutputGate outputGate = GetOutputGate(triggerIndex);
                if (outputGate == null)
                {
                    return;
                }
                bool state = Convert.ToBoolean(args.Property.Value);
                outputGate.SetActionPropState(1, state, args.SendParameter);
            }
        }

        /// <summary>
        /// Builds a netlist line that sets one property: the text from SerializeNetList(), then
        /// &gt;index, an optional &gt;NetListIndex1 and &gt;NetListIndex2, then =value. A property
        /// owned by the third non-I/O gate gets index 5 (position 2 plus 3), the same offset
        /// HandleIncomingUapMessage removes; any other owner, or a gate that isn't found, leaves
        /// index 0.
        /// </summary>
        public string SerializeGateProperty(CreatorProperty property)
        {
            int index = 0;
            if (property.OwnerObject is GateModuleNode gateModuleNode)
            {
                // This call needs WiringView to be set whenever the owner is a gate, because
                // GetNonIoGates is called on it directly.
                List<GateModuleNode> gates = WiringView.GetNonIoGates();
                for (int i = 0; i < gates.Count; i++)
                {
                    if (gateModuleNode.Equals(gates[i]))
                    {
                        index = i + 3;
                        break;
                    }
                }
            }

            StringBuilder netlist = new StringBuilder(SerializeNetList());

            netlist.Append(">" + index);

            if (property.NetListIndex1 != null)
            {
                netlist.Append(">" + property.NetListIndex1);
            }
            if (property.NetListIndex2 != null)
            {
                netlist.Append(">" + property.NetListIndex2);
            }

            netlist.Append("=" + SerializePropertyValueToNetList(property, property.Value));

            return netlist.ToString();
        }

        /// <summary>
        /// Routes an incoming value by its first index: "1" and "2" address this node's own
        /// properties, and any other number addresses a non-I/O gate.
        /// </summary>
        public void HandleIncomingUapMessage(string netListVal, string netListIndex1, string netListIndex2, string netListIndex3)
        {
            if (netListIndex1 == "1" || netListIndex1 == "2")
            {
                CreatorProperty property = FindProperty(netListIndex1, netListIndex2, netListIndex3);
                if (property == null)
                {
                    return;
                }

                // A value that can't be decoded is ignored rather than written to the property.
                object decodedValue = DeserializePropertyValueFromNetList(property, netListVal);
                if (decodedValue == null)
                {
                    return;
                }

                property.SetValue(decodedValue, false, false, false, true);
            }
            else
            {
                if (WiringView == null)
                {
                    return;
                }

                List<GateModuleNode> gates = WiringView.GetNonIoGates();
                if (!int.TryParse(netListIndex1, out int gateIndex))
                {
                    return;
                }

                // Indices 0 to 2 are reserved for this node, so 3 selects gates[0] and 7 selects
                // gates[4]; an index past the end of the list is ignored.
                gateIndex -= 3;
                if (gates.Count <= gateIndex)
                {
                    return;
                }

                GateModuleNode gate = gates[gateIndex];
                // The gate receives only the remaining two indices, each shifted one place to the
                // left.
                gate?.HandleIncomingUapMessage(netListVal, netListIndex2, netListIndex3);
            }
        }

        /// <summary>
        /// Opening the node shows the wiring editor as a modal dialog.
        /// </summary>
        public override void Open()
        {
            OpenLogicWiringView();
        }

        /// <summary>
        /// Rebuilds the wiring view from a saved XML element whose children are Node, PortLinks and
        /// Text entries, processed in document order; children with any other name are ignored.
        /// </summary>
        public void DeserializeLogicView(XmlNode logicViewXml)
        {
            //  Content view nodes
            if (WiringView == null)
            {
                WiringView = new LogicView(this, false);
            }

            foreach (XmlNode node in logicViewXml)
            {
                if (node.Name.Equals("Node"))
                {
                    // Gates must appear before the links that reference them, because
                    // DeserializeLogicLinks looks nodes up by Id and skips any link whose ends are
                    // missing.
                    AbstractNode newNode = ProjectFileDeserializer.DeserializeNodeFrom(node);
                    WiringView.AddGoObject(newNode);
                }
                else
                if (node.Name.Equals("PortLinks"))
                {
                    if (node.Attributes != null && node.Attributes.Count > 0)
                    {
                        // Attributes are applied before the child links are read, so the WireStyle
                        // set here is the one DeserializeLogicLinks sees.
                        foreach (XmlAttribute attribute in node.Attributes)
                        {
                            if (attribute.Name.Equals("WireStyle"))
                            {
                                string wireStyleString = attribute.Value;

                                // Each known name maps to the enum member of the same name; an
                                // unrecognised string reaches Enum.Parse unchanged, which throws
                                // ArgumentException.
                                if (wireStyleString.Equals("Line"))
                                {
                                    wireStyleString = IDEForm.WireStyleType.Line.ToString();
                                }
                                else
                                if (wireStyleString.Equals("OrthogonalRoundedLineWithJumpOvers"))
                                {
                                    wireStyleString = IDEForm.WireStyleType.OrthogonalRoundedLineWithJumpOvers.ToString();
                                }
                                else
                                if (wireStyleString.Equals("OrthogonalRoundedLine"))
                                {
                                    wireStyleString = IDEForm.WireStyleType.OrthogonalRoundedLine.ToString();
                                }
                                else
                                if (wireStyleString.Equals("OrthogonalLine"))
                                {
                                    wireStyleString = IDEForm.WireStyleType.OrthogonalLine.ToString();
                                }
                                else
                                if (wireStyleString.Equals("Bezier"))
                                {
                                    wireStyleString = IDEForm.WireStyleType.Bezier.ToString();
                                }
                                // This sets the editor-wide style, which DeserializeLogicLinks
                                // then reads for every link restored after it.
                                IDEForm.Instance.WireStyle = (IDEForm.WireStyleType)Enum.Parse(typeof(IDEForm.WireStyleType), wireStyleString);
                            }
                            else
                            if (attribute.Name.Equals("NetworkWireColor"))
                            {
                                // A value that isn't an integer leaves the current network wire
                                // color unchanged; if the lookup holds only system colors, the
                                // color built by FromArgb is kept.
                                if (int.TryParse(attribute.Value, out int argb))
                                {
                                    Color color = Color.FromArgb(argb);

                                    // Don't Allow System Colors in the file. These are process wide.
                                    foreach (Color clr in Utility.ColorLookup[color.ToArgb()])
                                    {
                                        if (!clr.IsSystemColor)
                                        {
                                            color = clr;
                                            break;
                                        }
                                    }
                                    IDEForm.Instance.NetworkWireColor = color;
                                }
                            }
                            else
                            if (attribute.Name.Equals("LogicWireColor"))
                            {
                                // Same parsing and lookup as the network color, applied to logic
                                // wires.
                                if (int.TryParse(attribute.Value, out int argb))
                                {
                                    Color color = Color.FromArgb(argb);

                                    // Don't Allow System Colors in the file. These are process wide.
                                    foreach (Color clr in Utility.ColorLookup[color.ToArgb()])
                                    {
                                        if (!clr.IsSystemColor)
                                        {
                                            color = clr;
                                            break;
                                        }
                                    }
                                    IDEForm.Instance.LogicWireColor = color;
                                }
                            }
                            else
                            if (attribute.Name.Equals("AudioWireColor"))
                            {
                                // Same parsing and lookup again, applied to audio wires.
                                if (int.TryParse(attribute.Value, out int argb))
                                {
                                    Color color = Color.FromArgb(argb);

                                    // Don't Allow System Colors in the file. These are process wide.
                                    foreach (Color clr in Utility.ColorLookup[color.ToArgb()])
                                    {
                                        if (!clr.IsSystemColor)
                                        {
                                            color = clr;
                                            break;
                                        }
                                    }
                                    IDEForm.Instance.AudioWireColor = color;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A PortLinks element with no attributes resets the editor-wide style to
                        // plain lines.
                        IDEForm.Instance.WireStyle = IDEForm.WireStyleType.Line;
                    }

                    // Each child of PortLinks describes one link and is restored independently.
                    foreach (XmlNode portLink in node)
                    {
                        DeserializeLogicLinks(portLink);
                    }
                }
                else
                if (node.Name.Equals("Text"))
                {
                    // Annotate the logic editor surface with any saved text notes
                    ProjectFileDeserializer.DeserializeTextNotesFrom(node, _wiringView.Document as GraphDoc);
                }
            }
        }

        /// <summary>
        /// Returns every gate, I/O gates included, or an empty list when no view exists.
        /// </summary>
        public List<GateModuleNode> GetGateNodes()
        {
            return WiringView != null ? WiringView.GetAbstractNodes<GateModuleNode>() : new List<GateModuleNode>();
        }

        /// <summary>
        /// Returns the first input gate with that channel, or null when no view exists or no gate
        /// matches.
        /// </summary>
        public InputGate GetInputGate(int index)
        {
            return WiringView?.GetAbstractNodes<InputGate>().FirstOrDefault(gate => gate.ChannelIndex == index);
        }

        public OutputGate GetOutputGate(int index)
        {
            return WiringView?.GetAbstractNodes<OutputGate>().FirstOrDefault(gate => gate.ChannelIndex == index);
        }

        /// <summary>
        /// Returns null while online, so no editor opens. Otherwise it reuses an existing window,
        /// or recreates the view if it was disposed (Close disposes it) and wraps it in a new
        /// container owned by the main form.
        /// </summary>
        private WiringViewContainer CreateLogicViewWindow()
        {
            //  don't allow edit while online
            if (IDEForm.Instance.IsOnline)
            {
                return null;
            }

            if (_wireViewContainer != null)
            {
                return _wireViewContainer;
            }

            if (WiringView == null || WiringView.IsDisposed)
            {
                WiringView = new LogicView(this, true);
            }
            WiringViewContainer wireViewForm = new WiringViewContainer(this) { Owner = IDEForm.Instance };
            wireViewForm.SetLogicView(WiringView);
            // The close handler detaches the view, so the same LogicView can be hosted again the
            // next time the editor opens.
            wireViewForm.FormClosed += wireViewForm_Closed;

            return wireViewForm;
        }

        /// <summary>
        /// Restores one saved link from its To and From child elements, each carrying nodeID, align
        /// and index attributes, plus optional style attributes on the link element itself.
        /// </summary>
        private void DeserializeLogicLinks(XmlNode portLinkNode)
        {
            XmlNode fromNode, toNode;
            toNode = portLinkNode["To"];
            fromNode = portLinkNode["From"];
            if (toNode == null || fromNode == null || toNode.Attributes == null || fromNode.Attributes == null)
            {
                return;
            }

            // To
            string toNodeId = toNode.Attributes["nodeID"].Value;
            // The align text is converted through the PortAlign type converter; a missing nodeID,
            // align or index attribute, or a non-numeric index, throws rather than returning.
            object val = TypeDescriptor.GetConverter(typeof(PortAlign)).ConvertFromString(toNode.Attributes["align"].Value);
            if (val == null)
            {
                return;
            }

            PortAlign toNodePortAlign = (PortAlign)val;
            int toNodePortIndex = int.Parse(toNode.Attributes["index"].Value);
            // Ids are resolved against the current view, so this depends on the Node entries
            // having been loaded first.
            AbstractNode toNodeInstance = WiringView.GetNodeWithId(toNodeId);

            // From
            string fromNodeId = fromNode.Attributes["nodeID"].Value;
            val = TypeDescriptor.GetConverter(typeof(PortAlign)).ConvertFromString(fromNode.Attributes["align"].Value);
            if (val == null)
            {
                return;
            }

            PortAlign fromNodePortAlign = (PortAlign)val;
            int fromNodePortIndex = int.Parse(fromNode.Attributes["index"].Value);
            AbstractNode fromNodeInstance = WiringView.GetNodeWithId(fromNodeId);

            // Bind
            if (fromNodeInstance == null || toNodeInstance == null)
            {
                return;
            }

            // Create link
            GraphLink link = new GraphLink();

            // Link properties
            if (portLinkNode.Attributes != null && portLinkNode.Attributes.Count > 0)
            {
                // Bend points come from attributes whose names start with "point", in attribute
                // order, each holding "x,y"; a value without a comma throws on values[1], and a
                // pair that doesn't parse is skipped.
                List<PointF> pointList = new List<PointF>();
                foreach (XmlAttribute attribute in portLinkNode.Attributes)
                {
                    if (attribute.Name.Equals("orthogonal"))
                    {
                        // bool.Parse and Enum.Parse throw on unexpected text, which ends this
                        // link's restoration.
                        link.Orthogonal = bool.Parse(attribute.Value);
                    }
                    else
                    if (attribute.Name.Equals("style"))
                    {
                        link.Style = (GoStrokeStyle)Enum.Parse(typeof(GoStrokeStyle), attribute.Value);
                    }
                    else
                    if (attribute.Name.Equals("pencolor"))
                    {
                        // Wire Color
                        if (int.TryParse(attribute.Value, out int argb))
                        {
                            Color color = Color.FromArgb(argb);

                            // Don't Allow System Colors in the file. These are process wide.
                            foreach (Color clr in Utility.ColorLookup[color.ToArgb()])
                            {
                                if (!clr.IsSystemColor)
                                {
                                    color = clr;
                                    break;
                                }
                            }
                            link.WireColor = color;
                        }
                    }
                    else
                    if (attribute.Name.Equals("labelstart"))
                    {
                        link.LabelStart = attribute.Value;
                    }
                    else
                    if (attribute.Name.Equals("labelmiddle"))
                    {
                        link.LabelMiddle = attribute.Value;
                    }
                    else
                    if (attribute.Name.Equals("labelend"))
                    {
                        link.LabelEnd = attribute.Value;
                    }
                    else
                    if (attribute.Name.Equals("labelcolor"))
                    {
                        if (int.TryParse(attribute.Value, out int argb))
                        {
                            Color color = Color.FromArgb(argb);

                            // Don't Allow System Colors in the file. These are process wide.
                            foreach (Color clr in Utility.ColorLookup[color.ToArgb()])
                            {
                                if (!clr.IsSystemColor)
                                {
                                    color = clr;
                                    break;
                                }
                            }
                            link.LabelColor = color;
                        }
                    }
                    else
                    if (attribute.Name.Equals("labelbgcolor"))
                    {
                        if (int.TryParse(attribute.Value, out int argb))
                        {
                            Color color = Color.FromArgb(argb);

                            // Don't Allow System Colors in the file. These are process wide.
                            foreach (Color clr in Utility.ColorLookup[color.ToArgb()])
                            {
                                if (!clr.IsSystemColor)
                                {
                                    color = clr;
                                    break;
                                }
                            }
                            link.LabelBgColor = color;
                        }
                    }
                    else
                    if (attribute.Name.StartsWith("point"))
                    {
                        string[] values = attribute.Value.Split(',');
                        if (float.TryParse(values[0], out float x) && float.TryParse(values[1], out float y))
                        {
                            pointList.Add(new PointF(x, y));
                        }
                    }
                }

                // When bend points exist, the editor-wide WireStyle overrides any orthogonal and
                // style attributes read above; without points, those attributes stand.
                if (pointList.Count() > 0)
                {
                    try
                    {
                        // The jump-over setting maps to RoundedLineWithJumpGaps here, while
                        // UpdateWireStyle maps the same setting to RoundedLineWithJumpOvers.
                        if (IDEForm.Instance.WireStyle == IDEForm.WireStyleType.OrthogonalRoundedLineWithJumpOvers)
                        {
                            link.Orthogonal = true;
                            link.Style = GoStrokeStyle.RoundedLineWithJumpGaps;
                        }
                        else
                        if (IDEForm.Instance.WireStyle == IDEForm.WireStyleType.OrthogonalRoundedLine)
                        {
                            link.Orthogonal = true;
                            link.Style = GoStrokeStyle.RoundedLine;
                        }
                        else
                        if (IDEForm.Instance.WireStyle == IDEForm.WireStyleType.OrthogonalLine)
                        {
                            link.Orthogonal = true;
                            link.Style = GoStrokeStyle.Line;
                        }
                        else
                        if (IDEForm.Instance.WireStyle == IDEForm.WireStyleType.Bezier)
                        {
                            link.Orthogonal = false;
                            link.Style = GoStrokeStyle.Bezier;
                        }
                        else
                        {
                            link.Orthogonal = false;
                            link.Style = GoStrokeStyle.Line;
                        }

                        link.RealLink.ClearPoints();

                        // Two zero points are added at each end to fill the same four end and
                        // anchor slots that ReconfigureGraphLinkInfo reads, so bends
                        // (10,20),(30,20) become six points: two zeros, the two bends, then two
                        // zeros.
                        PointF pointF = new PointF(0F, 0F);
                        List<PointF> arr = new List<PointF>();
                        arr.AddRange(new PointF[] { pointF, pointF });
                        arr.AddRange(pointList);
                        arr.AddRange(new PointF[] { pointF, pointF });
                        link.RealLink.SetPoints(arr.ToArray());
                    }
                    //  Eat null ref exception that prevent locked logic wires to be restored on project file open.
                    catch (Exception ex)
                    {
                        Log.Error(ex, "Wire SetPoints error");
                    }
                }
            }
            else
            {
                // A link element with no attributes at all becomes a straight, non-orthogonal
                // line.
                link.Orthogonal = false;
                link.Style = GoStrokeStyle.Line;
            }

            // From port
            NodePort[] fromPorts;
            // Any alignment other than LEFT, RIGHT or TOP uses the bottom ports, and an index
            // beyond the chosen array throws.
            switch (fromNodePortAlign)
            {
                case PortAlign.LEFT:
                    fromPorts = fromNodeInstance.GetLeftPorts();
                    break;

                case PortAlign.RIGHT:
                    fromPorts = fromNodeInstance.GetRightPorts();
                    break;

                case PortAlign.TOP:
                    fromPorts = fromNodeInstance.GetTopPorts();
                    break;

                default:
                    fromPorts = fromNodeInstance.GetBottomPorts();
                    break;
            }

            // Save WireColor
            Color wireColor = link.WireColor;

            // The wire color was saved just above, before the ports are set and the link is added,
            // and it is assigned again afterwards, so the color parsed from pencolor is what the
            // link keeps even if those steps change it.
            link.FromPort = fromPorts[fromNodePortIndex];

            // To port
            switch (toNodePortAlign)
            {
                case PortAlign.LEFT:
                    link.ToPort = toNodeInstance.GetLeftPorts()[toNodePortIndex];
                    break;

                case PortAlign.RIGHT:
                    link.ToPort = toNodeInstance.GetRightPorts()[toNodePortIndex];
                    break;

                case PortAlign.TOP:
                    link.ToPort = toNodeInstance.GetTopPorts()[toNodePortIndex];
                    break;

                default:
                    link.ToPort = toNodeInstance.GetBottomPorts()[toNodePortIndex];
                    break;
            }

            // Add the wire
            toNodeInstance.View.GraphDoc.LogicLayer.Add(link);

            //  Restore color & Update link graphics after new links have been added to graph.
            link.WireColor = wireColor;
            link.RefreshLabelProperty();
        }

        /// <summary>
        /// Does nothing until a view has been assigned.
        /// </summary>
        public void EvaluateGates()
        {
            _wiringView?.EvaluateGates();
        }

        /// <summary>
        /// Stores the window before showing it, so that Close can reach it; EvaluateGates runs even
        /// when no window is created, such as while online.
        /// </summary>
        public void OpenLogicWiringView()
        {
            _wireViewContainer = CreateLogicViewWindow();
            EvaluateGates();
            _wireViewContainer?.ShowDialog();
        }

        /// <summary>
        /// Detaches the view from the container's panel and forgets the container, so the next open
        /// builds a new window around the same view.
        /// </summary>
        private void wireViewForm_Closed(object sender, EventArgs e)
        {
            if (_wireViewContainer == null)
            {
                return;
            }
            _wireViewContainer.viewContainer.Controls.Remove(WiringView);
            _wireViewContainer = null;
        }

        /// <summary>
        /// Closes the editor window first. Only while offline does it then remove every node from
        /// the view's GraphDoc and dispose the view; while online the view is left intact. The test
        /// window is closed before the base class runs.
        /// </summary>
        public override void Close()
        {
            _wireViewContainer?.Close();

            //  If not online, remove all nodes from the graphdoc. This is necessary to dispose of udp nodes.
            if (!IDEForm.Instance.IsOnline)
            {
                LogicView view = WiringView;
                if (view != null && view.GraphDoc != null)
                {
                    AbstractNode[] nodes = view.GraphDoc.GetNodes();
                    foreach (AbstractNode node in nodes)
                    {
                        // Each removal raises the document's NodeRemoved event, which closes gate
                        // nodes when this is the document subscribed in the WiringView setter.
                        view.GraphDoc.Remove(node);
                    }
                    view.Dispose();
                }
            }

            _logicForm?.Close();
            base.Close();
        }

        /// <summary>
        /// Parses the string that SerializeNetList builds. Anything before the first brace, such as
        /// the LOGIC prefix, is dropped; a string with no brace, too few parts or more gate
        /// sections than gates throws, and the exception is swallowed with the earlier steps
        /// already applied.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
            {
                return;
            }

            try
            {
                // Strip out anything in front of the first brace
                propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

                // Split feedback into parts
                // {Id}:{Command count}:{Action count,Trigger count,Gate counts...}:{Action states}:{Trigger states}:{Gate}...
                string[] parts = propValuesNetList.Split(':');

                // Strip brackets off front and back of each part
                for (int i = 0; i < parts.Length; i++)
                {
                    // Only one brace is removed from each end of a part, so braces nested inside a
                    // gate section survive.
                    if (parts[i].StartsWith("{"))
                    {
                        parts[i] = parts[i].Remove(0, 1);
                    }

                    if (parts[i].EndsWith("}"))
                    {
                        parts[i] = parts[i].Remove(parts[i].Length - 1, 1);
                    }
                }

                // For LOGIC{"L1"}:{3}:{2,1,4}:{O,F}:{F}:{g}, the parts are "L1" in quotes, 3,
                // "2,1,4", "O,F", "F" and g. Part 2 holds the action count and then the trigger
                // count; the gate counts after them aren't read here.
                string[] actionTriggerCounts = parts[2].Split(',');

                if (TryGetProperty(PropActionCount, out CreatorProperty property))
                {
                    property.SetValue(DeserializePropertyValueFromNetList(property, actionTriggerCounts[0]));
                }
                if (TryGetProperty(PropTriggerCount, out property))
                {
                    property.SetValue(DeserializePropertyValueFromNetList(property, actionTriggerCounts[1]));
                }

                string[] actionStates = parts[3].Split(',');
                for (int i = 0; i < actionStates.Length; ++i)
                {
                    // States are positional and 1-based: "O" means on and any other text means
                    // off, so "O,F" sets action 1 on and action 2 off.
                    SetActionPropState(i + 1, actionStates[i].Equals("O"), true);
                }

                string[] triggerStates = parts[4].Split(',');
                for (int i = 0; i < triggerStates.Length; ++i)
                {
                    SetTriggerPropState(i + 1, triggerStates[i].Equals("O"), true);
                }

                // Gate sections start at part 5 and map in order to the non-I/O gates, so part 5
                // goes to gates[0].
                if (parts.Length > 5 && WiringView != null)
                {
                    List<GateModuleNode> gates = WiringView.GetNonIoGates();
                    for (int i = 5; i < parts.Length; ++i)
                    {
                        int gateIndex = i - 5;

                        GateModuleNode gateNode = gates[gateIndex];
                        gateNode.DeserializeNetList(gateNode.Properties, parts[i]);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Prefix of the netlist text, which DeserializeNetList strips by cutting everything before
        /// the first brace.
        /// </summary>
        public override string GetNetListNodeName()
        {
            return "LOGIC";
        }

        /// <summary>
        /// Builds LOGIC{"id"}:{command count}:{counts}:{action states}:{trigger states}, followed
        /// by one {section} per non-I/O gate, applies it back through DeserializeNetList and
        /// returns it as key=text.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            StringBuilder sb = new StringBuilder(GetNetListNodeName());

            List<GateModuleNode> gates = _wiringView != null ? _wiringView.GetNonIoGates() : new List<GateModuleNode>();
            // An empty view still writes one gate section, using a new AndGate, so the gate part
            // of the string is never empty.
            if (gates.Count == 0)
            {
                gates.Add(new AndGate());
            }

            int strIndex = 0;

            // Two commands beyond the gates, so three gates give {5} and an empty view, with its
            // single AndGate, gives {3}.
            int totalCmdCount = gates.Count + 2;

            sb.Append("{\"" + GetNetListID() + "\"}");
            sb.Append(":{" + totalCmdCount + "}");
            sb.Append(":{");
            // Counts section: the action count, the trigger count, then each gate's TotalUapCount,
            // as in {2,1,4}.
            sb.Append(ActionCount + "," + TriggerCount);
            foreach (GateModuleNode gate in gates)
            {
                sb.Append("," + gate.TotalUapCount);
            }

            sb.Append("}");
            sb.Append(":{");

            for (int i = 0; i < ActionCount; ++i)
            {
                // An action defaults to "F" when its state property is missing; commas go between
                // entries but not after the last one.
                string actionState = "F";
                CreatorProperty property = GetActionStateProperty(i + 1);
                if (property != null)
                {
                    actionState = SerializePropertyValueToNetList(property);
                }

                strIndex = i;
                sb.Append(actionState);
                if (strIndex < ActionCount - 1)
                {
                    sb.Append(",");
                }
            }

            sb.Append("}");
            sb.Append(":{");

            for (int i = 0; i < TriggerCount; ++i)
            {
                // Trigger states come from the TriggerStates list rather than from properties, and
                // positions beyond its length are written as "F".
                string triggerState = "F";
                if (i < TriggerStates.Count)
                {
                    triggerState = TriggerStates[i] ? "O" : "F";
                }

                strIndex = i;
                sb.Append(triggerState);
                if (strIndex < TriggerCount - 1)
                {
                    sb.Append(",");
                }
            }

            sb.Append("}");

            foreach (GateModuleNode gate in gates)
            {
                // Each gate writes its own section through GetUapNetlist, in the same order
                // DeserializeNetList uses to map sections back to gates.
                sb.Append(":{" + gate.GetUapNetlist() + "}");
            }

            // Write the property values back...The properties will fire and handle/update the display where needed.
            DeserializeNetList(properties, sb.ToString());

            // The caller receives key=LOGIC{...}; the key itself is not part of the text that was
            // fed back above.
            return GetNetListKey() + "=" + sb;
        }

        /// <summary>
        /// Serializes one digital property of this node as a trigger plus the actions wired to it,
        /// reporting entries through the action, linktable and trigger callbacks. Each pass
        /// increments triggerNumber and each trigger parameter increments triggerCount, both by
        /// ref, so callers see the running totals.
        /// </summary>
        public override void SerializeNetListTriggerActionLink(NetworkNode ownerDsp, int linkNumber, CreatorProperty property, IEnumerable<ICreatorObject> srcOwnerObjects, PanelObjects.ParameterSets.ParameterSet parameterSet,
                                                               bool noMT, AddStringItemDelegate action, AddStringItemDelegate linktable, AddStringItemDelegate trigger, ref int triggerCount, ref int triggerNumber)
        {
            // Resolved from the first remote property or panel object of a plain digital property;
            // it decides the value sent and whether a second pass runs.
            LinkType linkType = LinkType.UNKNOWN;
            bool state = false;             //  Start with off, on or toggle wire

            do  //  After initial run, if the link type is discrete,
                //  handle and serialize the wire for both states.
            {
                // Reset on each pass, so the second pass builds its own trigger text.
                string newTrigger = "";
                string triggerValues = "";

                // digitalON and digitalOFF properties always send O or F on the channel numbered
                // after the name, at index 2; digitalON5 gives "ID>2>5=O" with the node's netlist
                // ID.
                if (Regex.IsMatch(property.Name, @"^digitalON[0-9]+$"))
                {
                    int channelNumber = int.Parse(property.Name.Replace(PropDigitalOn, ""));
                    string triggerVal = "\"" + GetNetListID() + ">2>" + channelNumber + "=O\"";
                    newTrigger += MakeTriggerParam(noMT, triggerVal, triggerCount, "E");
                    triggerCount++;
                }
                else
                if (Regex.IsMatch(property.Name, @"^digitalOFF[0-9]+$"))
                {
                    int channelNumber = int.Parse(property.Name.Replace(PropDigitalOff, ""));
                    string triggerVal = "\"" + GetNetListID() + ">2>" + channelNumber + "=F\"";
                    newTrigger += MakeTriggerParam(noMT, triggerVal, triggerCount, "E");
                    triggerCount++;
                }
                else
                if (Regex.IsMatch(property.Name, @"^digital[0-9]+$"))
                {
                    // The link type is looked up only on the first pass, first from remote
                    // properties and then from panel objects; with neither, the property produces
                    // nothing.
                    if (linkType == LinkType.UNKNOWN)
                    {
                        RemoteProperty[] remoteProperties = property.GetRemoteProperties();
                        if (remoteProperties.Length > 0)
                        {
                            linkType = remoteProperties[0].LinkType;
                        }
                    }

                    if (linkType == LinkType.UNKNOWN)
                    {
                        RemotePanelObject[] paneLRemoteObjects = property.GetRemotePanelObjects();
                        if (paneLRemoteObjects.Length > 0)
                        {
                            linkType = paneLRemoteObjects[0].LinkType;
                        }
                    }

                    if (linkType == LinkType.UNKNOWN)
                    {
                        return;
                    }

                    // A toggle link only ever produces one pass.
                    if (state && linkType == LinkType.DISCRETE_TOGGLE)
                    {
                        return;
                    }

                    int channelNumber = int.Parse(property.Name.Replace(PropDigital, ""));
                    string triggerVal = "\"" + GetNetListID() + ">2>" + channelNumber + "=";
                    // DISCRETE_HI sends O on the first pass and F on the second, DISCRETE_LO does
                    // the reverse, and any other type sends O.
                    if (linkType == LinkType.DISCRETE_HI)
                    {
                        triggerVal += (!state ? "O" : "F") + "\"";
                    }
                    else
                    if (linkType == LinkType.DISCRETE_LO)
                    {
                        triggerVal += (!state ? "F" : "O") + "\"";
                    }
                    else
                    {
                        triggerVal += "O\"";
                    }
                    newTrigger += MakeTriggerParam(noMT, triggerVal, triggerCount, "E");
                    triggerCount++;
                }
                else
                {
                    // Properties with any other name produce nothing.
                    return;
                }

                // "O" when this node belongs to the DSP being serialized and either some source
                // node lives on another DSP or, with noMT false, any source is a parameter set;
                // otherwise "F".
                string undef = OwnerDSP.Equals(ownerDsp) && (srcOwnerObjects.OfType<AbstractNode>().Any(block => !block.OwnerDSP.Equals(OwnerDSP)) || (!noMT && srcOwnerObjects.OfType<PanelObjects.ParameterSets.ParameterSet>().Any())) ? "O" : "F";
                bool sentTrigger = false;

                ++triggerNumber;
                // The name is the ID, an underscore, linkNumber as four digits and triggerNumber
                // as two, so ID L1 with link 7 and trigger 3 gives "L1_000703".
                string triggerName = GetNetListID() + "_" + linkNumber.ToString("0000") + triggerNumber.ToString("00");

                // MakeMTTriggerVal combines noMT, undef and the trigger parameter into the values
                // sent with the trigger; triggerName1 keeps the name for the link table.
                string triggerValues1 = MakeMTTriggerVal(noMT, undef, newTrigger, triggerValues);
                string triggerName1 = triggerName; //  keep this for multi-state wiring
                string links1 = "";

                int cnt = 0;
                // Every source can add actions, but the trigger itself is sent at most once per
                // pass, just before the first action that needs it.
                foreach (ICreatorObject source in srcOwnerObjects)
                {
                    if (source is AbstractNode)
                    {
                        RemoteProperty[] remoteProperties = property.GetRemoteProperties(source);
                        if (remoteProperties.Length > 0)
                        {
                            foreach (RemoteProperty remoteProperty in remoteProperties)
                            {
                                // Only wiring that touches the DSP being serialized counts here;
                                // the action itself is written only when the source property's
                                // owner is on that DSP or passes the type test beside that check.
                                if (remoteProperty.SrcProperty.OwnerNode.OwnerDSP == ownerDsp || OwnerDSP == ownerDsp)
                                {
                                    if (!sentTrigger)
                                    {
                                        trigger(triggerName, triggerValues1);
                                        sentTrigger = true;
                                    }

                                    if (remoteProperty.SrcProperty.OwnerNode.OwnerDSP == ownerDsp || remoteProperty.SrcProperty.OwnerNode is Duplo)
                                    {
                                        string actionVal = "";
                                        // Discrete bool links send the pass state (inverted for
                                        // DISCRETE_LO) or T for toggle, snapshot level links
                                        // append (A), and other values are serialized from the
                                        // remote property's current value.
                                        if (remoteProperty.LinkType == LinkType.DISCRETE_HI && remoteProperty.PropertyType == typeof(bool))
                                        {
                                            actionVal += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, state);
                                        }
                                        else
                                        if (remoteProperty.LinkType == LinkType.DISCRETE_LO && remoteProperty.PropertyType == typeof(bool))
                                        {
                                            actionVal += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, !state);
                                        }
                                        else
                                        if (remoteProperty.LinkType == LinkType.DISCRETE_TOGGLE && remoteProperty.PropertyType == typeof(bool))
                                        {
                                            actionVal += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, "T");
                                        }
                                        else
                                        if (Global.IsSnapshot(remoteProperty.LinkType) && remoteProperty.Name == "level")
                                        {
                                            actionVal += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, remoteProperty.GetValue()) + "(A)";
                                        }
                                        else
                                        {
                                            if (remoteProperty.SrcProperty.OwnerNode is Serialout)
                                            {
                                                // For this owner type, output and outputOff
                                                // properties use the value serializer instead of the
                                                // full netlist form.
                                                if (Regex.IsMatch(remoteProperty.SrcProperty.Name, @"^output[0-9]+$") || Regex.IsMatch(remoteProperty.SrcProperty.Name, @"^outputOff[0-9]+$"))
                                                {
                                                    actionVal += remoteProperty.SrcProperty.OwnerNode.SerializePropertyValueToNetList(remoteProperty, remoteProperty.GetValue());
                                                }
                                                else
                                                {
                                                    actionVal += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, remoteProperty.GetValue());
                                                }
                                            }
                                            else
                                            {
                                                actionVal += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, remoteProperty.GetValue());
                                            }
                                        }

                                        if (actionVal.Length > 0)
                                        {
                                            cnt++;
                                            // Actions are numbered within the pass, as in
                                            // L1_000703_1 and L1_000703_2, and each name is also
                                            // collected for the link table.
                                            string netListName = triggerName + "_" + cnt;

                                            string netListAction;
                                            // Two owner types supply their text unwrapped; every
                                            // other owner's text is wrapped as
                                            // ParamNodeName{value}.
                                            if (remoteProperty.SrcProperty.OwnerNode is Duplo || remoteProperty.SrcProperty.OwnerNode is Technic)
                                            {
                                                netListAction = actionVal;
                                            }
                                            else
                                            {
                                                netListAction = remoteProperty.SrcProperty.OwnerNode.GetNetListParamNodeName() + "{" + actionVal + "}";
                                            }

                                            action(netListName, netListAction);
                                            if (links1.Length > 0)
                                            {
                                                links1 += ",";
                                            }
                                            links1 += netListName;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (source is PanelObjects.PanelObject)
                        {
                            RemotePanelObject[] remotePanelObjects = property.GetRemotePanelObjects(source as PanelObjects.PanelObject);
                            if (remotePanelObjects.Length > 0)
                            {
                                foreach (RemotePanelObject remotePanelObject in remotePanelObjects)
                                {
                                    // With no parameter set given, parameter sets and groups that
                                    // aren't listed on the target DSP are skipped.
                                    if (parameterSet == null)
                                    {
                                        PanelObjects.PanelObject panelobject = remotePanelObject.SrcPanelObject;
                                        if (panelobject is PanelObjects.ParameterSets.ParameterSet)
                                        {
                                            if (!ownerDsp.PSetList.Contains(panelobject))
                                            {
                                                continue;
                                            }
                                        }
                                        else
                                        if (panelobject is PanelObjects.Groups.Group)
                                        {
                                            if (!ownerDsp.GroupList.Contains(panelobject))
                                            {
                                                continue;
                                            }
                                        }
                                    }

                                    string value = "";
                                    if (remotePanelObject.SrcPanelObject is PanelObjects.Groups.Group)
                                    {
    #pragma warning disable IDE0019 // Use pattern matching
                                        PanelObjects.Groups.Group groupNode = remotePanelObject.SrcPanelObject as PanelObjects.Groups.Group;
    #pragma warning restore IDE0019 // Use pattern matching
                                        // Discrete group links drive the group's mute property
                                        // with the pass state (inverted for DISCRETE_LO) or with T
                                        // for toggle.
                                        if (Global.IsDiscrete(remotePanelObject.LinkType))
                                        {
                                            value += "GROUP{";
                                            if (remotePanelObject.LinkType == LinkType.DISCRETE_HI)
                                            {
                                                value += groupNode.SerializeNetList(groupNode.GetProperty("mute"), state);
                                            }
                                            else
                                            if (remotePanelObject.LinkType == LinkType.DISCRETE_LO)
                                            {
                                                value += groupNode.SerializeNetList(groupNode.GetProperty("mute"), !state);
                                            }
                                            else
                                            if (remotePanelObject.LinkType == LinkType.DISCRETE_TOGGLE)
                                            {
                                                value += groupNode.SerializeNetList(groupNode.GetProperty("mute"), "T");
                                            }
                                            value += "}";
                                        }
                                        else
                                        if (groupNode.GroupingType == PanelObjects.Groups.Group.GroupType.Both || groupNode.GroupingType == PanelObjects.Groups.Group.GroupType.Fader)
                                        {
                                            // Fader-type groups send their level; for
                                            // digitalUpDown properties a delta follows, positive
                                            // on the first pass and negative on the second, so
                                            // step 1.5 gives "=1.5(D)" and then "=-1.5(D)".
                                            value += "GROUP{";
                                            value += groupNode.SerializeNetList(groupNode.GetProperty("level"), null);
                                            if (Regex.IsMatch(property.Name, @"^digitalUpDown[0-9]+$"))
                                            {
                                                if (!state)
                                                {
                                                    value += "=" + ((double)property.LimitProperty.Step).ToString("0.0");
                                                }
                                                else
                                                {
                                                    value += "=" + (((double)property.LimitProperty.Step) * -1).ToString("0.0");
                                                }
                                                value += "(D)"; // delta
                                            }
                                            value += "}";
                                        }
                                    }
                                    else
                                    {
                                        value += remotePanelObject.SerializeNetList();
                                    }

                                    // Unlike the node branch, this branch sends the trigger only
                                    // once a non-empty value exists.
                                    if (value.Length > 0)
                                    {
                                        if (!sentTrigger)
                                        {
                                            trigger(triggerName, triggerValues1);
                                            sentTrigger = true;
                                        }

                                        cnt++;
                                        string netListName = triggerName + "_" + cnt;
                                        string netListAction = value;
                                        action(netListName, netListAction);
                                        if (links1.Length > 0)
                                        {
                                            links1 += ",";
                                        }
                                        links1 += netListName;
                                    }
                                }
                            }
                        }
                    }
                }

                //  Send a trigger message with spoofed parameters for MT that have no associated wiring.
                if (noMT && !sentTrigger)
                {
                    trigger(triggerName, triggerValues1);
                }

                // The link table maps the trigger name to its action names, as in
                // {L1_000703_1,L1_000703_2}; nothing is written when no action was produced.
                if (links1.Length > 0)
                {
                    links1 = "{" + links1 + "}";
                    linktable(triggerName1, links1);
                }

                //  Run a second pass for the other state only if the link is discrete
                if (!((Global.IsDiscrete(linkType) && !state) ))
                {
                    break;
                }

                // The second pass repeats everything with the opposite state and the next trigger
                // number.
                state = true;

            } while (true);
        }
    }
}
