/*
 * Builds the source-init text that a logic node contributes to a netlist. GetAllSrcInits walks
 * this node's bottom ports and keeps the first link whose far node this node may drive under the
 * LogicType rules in IsLogicConnection. For that link it finds the 1-based trigger property,
 * redirects boolean values to the matching digitalON/digitalOFF property, and passes the result to
 * MakeSrcInitPrefix. MakeSrcInitPrefix runs the subclass's SerializeNetListTriggerActionLink with
 * noMT set and keeps only the trigger strings it reports. The remaining helpers format port
 * entries and trigger parameters. Static wrappers let subclasses call these protected members on
 * other nodes.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Nodes.Logic
{
    [UnserializableProperty("logicSrcInitType")]
    [UnserializableProperty("logicSrcInitDisabled")]
    public abstract class RoutableLogicNode : SPModuleNode
    {
        /// <summary>
        /// Callback used by SerializeNetListTriggerActionLink to emit one item. MakeSrcInitPrefix
        /// ignores the key in all three callbacks it supplies.
        /// </summary>
        public delegate void AddStringItemDelegate(string key, string value);

        /// <summary>
        /// Pairs a property with the node that owns it and the zero-based port index it was found
        /// through.
        /// </summary>
        protected class PropIndex
        {
            public int Index { get; private set; }

            public RoutableLogicNode Node { get; private set; }

            public CreatorProperty Prop { get; private set; }

            public PropIndex(RoutableLogicNode node, CreatorProperty prop, int index)
            {
                Index = index;
                Node = node;
                Prop = prop;
            }
        }

        /// <summary>
        /// These are name prefixes, completed by a 1-based port number: port index 1 reads
        /// "digitalON2", "triggerProperty2" and so on.
        /// </summary>
        public const string PropDigitalOff = "digitalOFF";
        public const string PropDigitalOn = "digitalON";
        public const string PropTriggerProperty = "triggerProperty";
        public const string PropTriggerState = "triggerState";

        /// <summary>
        /// All three flags fall back to a default when the property is absent (false, false and
        /// None).
        /// </summary>
        public bool IsLogicDisabled
        {
            get { return GetBoolProperty("logicSrcInitDisabled", false); }
        }

        public bool IsTLogicExternal
        {
            get { return GetBoolProperty("logicSrcInitExternal", false); }
        }

        public RoutableLogicType LogicType
        {
            get { return GetLogicTypeProperty("logicSrcInitType", RoutableLogicType.None); }
        }

        protected virtual AbstractNode PropertySerializer
        {
            get { return this; }
        }

        /// <summary>
        /// Returns one line per bottom port that has a drivable link and a trigger property, or an
        /// empty string when no port qualifies.
        /// </summary>
        public string GetAllSrcInits(int linkNumber)
        {
            var appendedMsgContents = new StringBuilder();
            foreach (var port in GetBottomPorts())
            {
                // The link filter accepts every link. Only the far node's type decides, and only
                // the first qualifying link per port is used.
                var link = GetLinks(port, l => true, p => TestLogicConnection(this, p.ParentNode as RoutableLogicNode)).FirstOrDefault();
                if (link != null)
                {
                    // Ports are zero-based but property names are 1-based, so port 0 looks up
                    // "triggerProperty1" or "triggerState1".
                    var indexIgnoringPropName = port.Index + 1;
                    var prop = FindSrcInitProp(indexIgnoringPropName);
                    if (prop != null)
                    {
                        var msgContents = $"{MakeSrcInitPrefixMsgContents(prop, port.Index, linkNumber)}";
                        // Whitespace results are dropped so the output holds no blank lines.
                        if (!string.IsNullOrWhiteSpace(msgContents))
                        {
                            appendedMsgContents.AppendLine(msgContents);
                        }
                    }
                }
            }

            return appendedMsgContents.ToString();
        }

        /// <summary>
        /// Serializes an action and linktable netlist string.
        /// </summary>
        public abstract void SerializeNetListTriggerActionLink(NetworkNode ownerDsp, int linkNumber,
                                                                CreatorProperty property,
                                                                IEnumerable<ICreatorObject> srcOwnerObjects,
                                                                ParameterSet parameterSet,
                                                                bool noMT,
                                                                AddStringItemDelegate action,
                                                                AddStringItemDelegate linktable,
                                                                AddStringItemDelegate trigger,
                                                                ref int triggerCount, ref int triggerNumber);

        /// <summary>
        /// Receives the zero-based index and adds 1 again for the digitalON/OFF lookup, then
        /// formats the possibly redirected property.
        /// </summary>
        protected virtual string MakeSrcInitPrefixMsgContents(CreatorProperty prop, int index, int linkNumber)
        {
            var altProp = GetValuePropFromLinkProp(prop, index + 1);
            return MakeSrcInitPrefix(altProp, index, linkNumber);
        }

        /// <summary>
        /// Connection table: GPI drives LB or SP, LB drives LB or SP only when the target is
        /// external, SP drives only LB, and None drives nothing. A value outside the enum, such as
        /// a cast integer, throws InvalidOperationException.
        /// </summary>
        public bool IsLogicConnection(RoutableLogicNode toNode)
        {
            if (toNode == null)
            {
                return false;
            }

            switch (LogicType)
            {
                case RoutableLogicType.GPI:
                    return IsGPIConnection(toNode);
                case RoutableLogicType.LB:
                    return IsLBConnection(toNode);
                case RoutableLogicType.None:
                    return false;
                case RoutableLogicType.SP:
                    return IsSPConnection(toNode);

                default:
                    throw new InvalidOperationException($"Unknown LogicType:  {LogicType}");
            }
        }

        /// <summary>
        /// The stored value is cast straight to the enum, so a property holding another type throws
        /// InvalidCastException.
        /// </summary>
        RoutableLogicType GetLogicTypeProperty(string propertyName, RoutableLogicType defaultValue)
        {
            var prop = GetProperty(propertyName);
            if (prop != null)
            {
                return (RoutableLogicType) prop.Value;
            }

            return defaultValue;
        }

        bool IsGPIConnection(RoutableLogicNode toNode)
        {
            return IsLBType(toNode.LogicType);
        }

        static bool IsLBType(RoutableLogicType type)
        {
            return type == RoutableLogicType.LB || type == RoutableLogicType.SP;
        }

        bool IsLBConnection(RoutableLogicNode toNode)
        {
            return IsLBType(toNode.LogicType) && toNode.IsTLogicExternal;
        }

        bool IsSPConnection(RoutableLogicNode toNode)
        {
            return toNode.LogicType == RoutableLogicType.LB;
        }

        /// <summary>
        /// A null source gives false here, and a null destination gives false inside
        /// IsLogicConnection.
        /// </summary>
        protected static bool TestLogicConnection(RoutableLogicNode source, RoutableLogicNode destination)
        {
            return source != null && source.IsLogicConnection(destination);
        }

        /// <summary>
        /// Lazily yields at most one entry per top port whose peer may drive this node. The entry
        /// comes from the peer, which scans its own bottom ports for any link to this node. Several
        /// top ports fed by the same node therefore each yield the entry for that node's first
        /// linked bottom port.
        /// </summary>
        protected IEnumerable<PropIndex> GetAllSrcInitInputs()
        {
            foreach (var port in GetTopPorts())
            {
                var link = GetLinks(port, y => y.FromPort == port || y.ToPort == port,
                    x => TestLogicConnection(x.ParentNode as RoutableLogicNode, this)).FirstOrDefault();
                if (link != null)
                {
                    var ret = FindSrcInitProp(link.ParentNode as RoutableLogicNode, this);
                    if (ret != null)
                    {
                        yield return ret;
                    }
                }
            }
        }

        /// <summary>
        /// The value is unboxed directly, so a property present with a non-bool value throws
        /// InvalidCastException.
        /// </summary>
        protected bool GetBoolProperty(string propertyName, bool defaultValue)
        {
            var prop = GetProperty(propertyName);
            if (prop != null)
            {
                return (bool) prop.Value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Redirects a boolean link property to its value property. A true value at index 2 looks
        /// up "digitalON2", and false looks up "digitalOFF2". When that property is missing, or the
        /// value is not a bool, the original property is returned. Null input gives null.
        /// </summary>
        protected virtual CreatorProperty GetValuePropFromLinkProp(CreatorProperty prop, int propIndex)
        {
            if (prop == null)
            {
                return null;
            }

            CreatorProperty altPropToCheck = null;
            var val = prop.GetValue();
            if (val is bool)
            {
                altPropToCheck = GetProperty($"{((bool) val ? PropDigitalOn : PropDigitalOff)}{propIndex}");
            }

            if (altPropToCheck == null)
            {
                altPropToCheck = prop;
            }

            return altPropToCheck;
        }

        /// <summary>
        /// C# lets a derived class use a protected member only through a reference of its own type.
        /// This static wrapper lets subclasses reach the virtual lookup on any RoutableLogicNode.
        /// </summary>
        protected static CreatorProperty StaticFindSrcInitProp(RoutableLogicNode node, int index)
        {
            return node.FindSrcInitProp(index);
        }

        /// <summary>
        /// Tries the indirect triggerProperty{n} first and falls back to the direct
        /// triggerState{n}. Null means neither exists.
        /// </summary>
        protected virtual CreatorProperty FindSrcInitProp(int index)
        {
            var prop = GetTriggerProperty(index);
            if (prop == null)
            {
                prop = GetTriggerProp(index);
            }
            return prop;
        }

        protected PropIndex FindSrcInitProp(RoutableLogicNode toNode)
        {
            foreach (var port in GetBottomPorts())
            {
                // No logic-type test here; any link whose far node is toNode counts, and the first
                // matching bottom port wins.
                var link =
                    GetLinks(port, y => true, p => p.ParentNode == toNode).FirstOrDefault();
                if (link != null)
                {
                    var indexIgnoringPropName = port.Index + 1;
                    var prop = FindSrcInitProp(indexIgnoringPropName);
                    // A port whose lookup yields null is skipped and the scan continues with the
                    // next bottom port.
                    var altValueProp = GetValuePropFromLinkProp(prop, indexIgnoringPropName);
                    if (altValueProp != null)
                    {
                        return new PropIndex(this, altValueProp, port.Index);
                    }
                }
            }

            return null;
        }

        protected static PropIndex FindSrcInitProp(RoutableLogicNode fromNode, RoutableLogicNode toNode)
        {
            return fromNode.FindSrcInitProp(toNode);
        }

        protected static IEnumerable<PropIndex> GetAllSrcInitInputs(RoutableLogicNode node)
        {
            return node.GetAllSrcInitInputs();
        }

        /// <summary>
        /// For each link on the port that passes linkSelector, takes the opposite end: FromPort
        /// when the link ends here, otherwise ToPort. It keeps only NodePort ends that pass
        /// portSelector. The sequence is deferred, so the filters run when enumerated.
        /// </summary>
        protected IEnumerable<NodePort> GetLinks(NodePort port, Func<IGoLink, bool> linkSelector, Func<NodePort, bool> portSelector)
        {
            return port.Links.Where(linkSelector)
                .Select(x => x.ToPort == port ? x.FromPort : x.ToPort)
                .OfType<NodePort>()
                .Where(portSelector);
        }

        /// <summary>
        /// Produces prefix + ":" + "{entry,entry}" + ";", or prefix + ";" when there are no
        /// entries. For example, one entry {"A"&gt;1&gt;2} gives prefix:{{"A"&gt;1&gt;2}};. A null
        /// property gives an empty string.
        /// </summary>
        public string GetLogicSrcInitForProperty(CreatorProperty prop, IEnumerable<string> portEntries, int linkNumber)
        {
            if (prop == null)
            {
                return string.Empty;
            }

            var connections = MakeSrcInitConnections(portEntries);
            return
                $"{MakeSrcInitPrefix(prop, 0, linkNumber)}{(string.IsNullOrWhiteSpace(connections) ? string.Empty : ":")}{connections};";
        }

        /// <summary>
        /// Two-step lookup: the value of triggerProperty{n} is itself a property name, and that
        /// named property is returned. It returns null if either step is missing.
        /// </summary>
        public CreatorProperty GetTriggerProperty(int index)
        {
            if (!TryGetProperty($"{PropTriggerProperty}{index}", out var prop))
            {
                return null;
            }
            var val = prop.GetValue().ToString();
            if (!TryGetProperty(val, out var propref))
            {
                return null;
            }
            return propref; 
        }
 
        protected CreatorProperty GetTriggerProp(int index)
        {
            if (!TryGetProperty($"{PropTriggerState}{index}", out var prop))
            {
                return null;
            }

            return prop;
        }

        /// <summary>
        /// Formats {"Label"&gt;1&gt;n} with n the 1-based port number. The parent node must be a
        /// RoutableLogicNode, or LabelString throws NullReferenceException.
        /// </summary>
        static string MakePortEntry(NodePort toPort)
        {
            var node = toPort.ParentNode as RoutableLogicNode;
            return $"{{\"{node.LabelString}\">1>{toPort.Index + 1}}}";
        }

        /// <summary>
        /// Emits one {"Label"&gt;1&gt;i} per node reached through the port's links, joined by
        /// commas. Here port.Index is written unchanged, whereas the single-argument overload adds
        /// 1.
        /// </summary>
        static string MakePortEntry(NodePort port, Func<IGoLink, NodePort> resolveLinkAction)
        {
            var pnodes = port.Links.Select(resolveLinkAction)
                .Where(x => x != null && x.ParentNode != null)
                .Select(x => x.ParentNode)
                .OfType<AbstractNode>()
                .ToArray();

            // Null tells MakePortEntries to skip a port with no resolvable peers.
            if (pnodes.Length == 0)
            {
                return null;
            }

            var x1 = pnodes.Select(x => x.LabelString).Select(x => $"{{\"{x}\">1>{port.Index}}}");
            return string.Join(",", x1);
        }

        /// <summary>
        /// portEntries is enumerated twice, by FirstOrDefault and by Join, so a lazy sequence such
        /// as MakePortEntries output is evaluated twice. The result is null when the sequence is
        /// empty.
        /// </summary>
        string MakeSrcInitConnections(IEnumerable<string> portEntries)
        {
            if (portEntries.FirstOrDefault() != null)
            {
                return "{" + string.Join(",", portEntries) + "}";
            }

            return null;
        }

        /// <summary>
        /// The default is no parameter set; subclasses tied to a link number supply one.
        /// </summary>
        protected virtual ParameterSet GetParameterSet(int linkNumber) => null;

        /// <summary>
        /// Copies the property's remote owner objects into a new list for the serializer.
        /// </summary>
        protected virtual IEnumerable<ICreatorObject> GetSrcOwnerObjects(CreatorProperty property, ParameterSet parameterSet)
        {
            return new List<ICreatorObject>(property.GetRemoteOwnerObjects());
        }

        /// <summary>
        /// The value is converted with AsciiToNetlist, escaped for double quotes, then quoted after
        /// the network's netlist ID.
        /// </summary>
        protected string MakeTriggerParam(bool noMT, string value)
        {
            return $"{NetworkNode.NetlistID},\"{StringUtil.EscapeDoubleQuote(StringUtil.AsciiToNetlist(value), true)}\"";
        }

        /// <summary>
        /// With noMT only spParams is returned. Otherwise the result is "id,spParams,count,value".
        /// </summary>
        protected string MakeTriggerParam(bool noMT, string spParams, int triggerCount, string value)
        {
            return noMT ? spParams : $"{NetworkNode.NetlistID},{spParams},{triggerCount},{value}";
        }

        /// <summary>
        /// Quotes "netListID&gt;spParams" as the local part. Without noMT, the network ID, trigger
        /// count and value are added around it.
        /// </summary>
        protected string MakeTriggerParam(bool noMT, string netListID, string spParams, int triggerCount, char value)
        {
            var local = $"\"{netListID}>{spParams}\"";
            return noMT ? local : $"{NetworkNode.NetlistID},{local},{triggerCount},{value}";
        }

        static string InQuotes(string s)
        {
            return $"\"{s}\"";
        }

        /// <summary>
        /// Wraps the params in braces after the node's netlist name. noMT quotes the whole string.
        /// </summary>
        protected string MakeTriggerVal(bool noMT, string spParams)
        {
            var var = $"{GetNetListNodeName()}{{{spParams}}}";
            return noMT ? InQuotes(var) : var;
        }

        /// <summary>
        /// limitVal is appended only when noMT is false. With noMT the quoted form carries no
        /// limit.
        /// </summary>
        protected string MakeTriggerVal(bool noMT, string spParams, string limitVal)
        {
            var var = $"{GetNetListNodeName()}{{{spParams}}}";
            return noMT ? InQuotes(var) : var + limitVal;
        }

        /// <summary>
        /// Without noMT the parameter is wrapped as MT{param} followed by the limit; the broadcast
        /// overload inserts an extra {broadcast} group first.
        /// </summary>
        protected string MakeMTTriggerVal(bool noMT, string triggerParam, string limitVal)
        {
            return noMT ? triggerParam : $"MT{{{triggerParam}}}{limitVal}";
        }

        protected string MakeMTTriggerVal(bool noMT, string broadcastStr, string triggerParam, string limitVal)
        {
            return noMT ? triggerParam : $"MT{{{broadcastStr}}}{{{triggerParam}}}{limitVal}";
        }

        /// <summary>
        /// Runs the subclass serializer with noMT true. Action and link-table lines are built but
        /// discarded, and only trigger values are returned, each as "{v};" on its own line.
        /// </summary>
        protected string MakeSrcInitPrefix(CreatorProperty prop, int portIndex, int linkNumber)
        {
             var action = new StringBuilder();
            var linktable = new StringBuilder();
            var parameterSet = GetParameterSet(linkNumber);
            var ownerObjects = GetSrcOwnerObjects(prop, parameterSet);
            var trigger = new List<string>();

            var triggerNumber = 1;
            var triggerCount = 0;
          
           SerializeNetListTriggerActionLink(OwnerDSP, linkNumber, prop, ownerObjects, parameterSet, true,
                (k, v) => action.AppendLine($"{v};"), (k, v) => linktable.AppendLine($"{v};"), (k, v) => trigger.Add(v), ref triggerNumber, ref triggerCount);

            return string.Join(Environment.NewLine, trigger.Select(x => "{" + x + "};"));
        }

        protected static string MakeSrcInitPrefix(RoutableLogicNode node, CreatorProperty prop, int portIndex, int linkNumber)
        {
            return node.MakeSrcInitPrefix(prop, portIndex, linkNumber);
        }

        /// <summary>
        /// The default spParams is "n&gt;1" with n 1-based, so port index 0 gives "1&gt;1".
        /// </summary>
        protected virtual string GetAlternateSrcInitSpParams(CreatorProperty prop, int portIndex)
        {
            return $"{portIndex + 1}>1";
        }
    
        /// <summary>
        /// Lazily yields one entry per port of the requested kind that has at least one resolvable
        /// peer, in port order.
        /// </summary>
        protected static IEnumerable<string> MakePortEntries(NodePortCollection ports, PortKind portKind, Func<IGoLink, NodePort> resolveLinkAction)
        {
            for (int i = 0; i < ports.Count; i++)
            {
                var port = ports[i];
                if (portKind != port.PortKind)
                {
                    continue;
                }

                var portEntry = MakePortEntry(port, resolveLinkAction);
                if (portEntry != null)
                {
                    yield return portEntry;
                }
            }
        }
    }
}
