/*
 * Maps each numbered input channel of a logic node to a project parameter set through the
 * properties psetIndex1, psetIndex2 and so on, and keeps those mappings in step with the project's
 * parameter set collection. Collection events and each set's IndexChanging event move or reset
 * channel values when sets are renumbered or removed. When a logic port is linked, ConnectLink
 * registers the channel's parameter set as a remote object on the other block's trigger or serial
 * input property and subscribes that block to ParamsetIndexChanged. DisconnectLink undoes this,
 * and the undo/redo handlers replay either one. Changing an index property raises
 * ParamsetIndexChanged for the block linked on that port, and action and trigger state properties
 * are copied into each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.Logic.ViewModels;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Util;
using Norvivex.Creator.Views;
using IDE.Menus;
using Northwoods.Go;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms.Integration;
using Norvivex.Creator.Properties;
using Norvivex.Creator.PanelObjects;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Nodes.Logic
{
    /// <summary>
    /// Event data for ParamsetIndexChanged: the block linked on the channel's port, the index
    /// values before and after the change, and the port index.
    /// </summary>
    public class PsetRecallArgs : EventArgs
    {
        public PsetRecallArgs(AbstractNode target, int previousIndex, int newIndex, int portIndex)
        {
            Target = target;
            PreviousIndex = previousIndex;
            NewIndex = newIndex;
            PortIndex = portIndex;
        }

        public AbstractNode Target { get; private set; }
        public int PreviousIndex { get; private set; }
        public int NewIndex { get; private set; }
        /// <summary>
        /// Zero-based: OnPropertyValueChanged takes the number at the end of the property name and
        /// subtracts one.
        /// </summary>
        public int PortIndex { get; private set; }
    }

    public class PsetRecallNode : LogicModuleNode
    {
        public delegate void PsetRecallEventHandler(object sender, PsetRecallArgs args);

        /// <summary>
        /// Raised from OnPropertyValueChanged only when a block is linked on the changed channel's
        /// port. AddDelegate subscribes linked blocks to it without adding duplicates.
        /// </summary>
        public event PsetRecallEventHandler ParamsetIndexChanged;

        public PsetRecallNode()
        {
            SupportsTreeForm = false;
        }

        /// <summary>
        /// Raises the input-count property's limit maximum to at least actionCount before
        /// ActionCount is assigned, so the limit can hold the new count. The maximum is never
        /// lowered: a max of 8 with actionCount 12 becomes 12, while a max of 16 stays 16.
        /// </summary>
        public void InitializeActionCount(int actionCount)
        {
            CreatorProperty property;
            if (TryGetProperty(PropInputCount, out property) &&
                property.LimitProperty != null)
            {
                property.LimitProperty.SetMaxValue(Math.Max(ToInt(property.LimitProperty.Max), actionCount));
            }

            ActionCount = actionCount;
        }

        /// <summary>
        /// Channel n's index property is named PropIndex + n, with n counted from 1, so channel 3
        /// uses "psetIndex3".
        /// </summary>
        public const string PropIndex = "psetIndex";
        public const string PropInputCount = "actionCount";

        /// <summary>
        ///     Takes a property channel number and returns the parameter set attached to it
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public ParameterSet GetParameterSetAtIndex(int propertyIndex)
        {
            var index = GetParameterSetIndex(propertyIndex);
            var count = IDEForm.Instance.ProjectParamSets.Count;
            // Stored indices are one-based, so index 3 reads element 2. When the index is larger
            // than the collection, null is returned: index 5 with four sets gives null.
            return count > index - 1 ? IDEForm.Instance.ProjectParamSets[index - 1] : null;
        }

        /// <summary>
        ///     takes a channel number and returns the parameter set index attached to it
        /// </summary>
        /// <param name="propertyIndex"></param>
        /// <returns></returns>
        public int GetParameterSetIndex(int propertyIndex)
        {
            CreatorProperty property;
            // A channel with no index property falls back to parameter set 1.
            if (!TryGetProperty(PropIndex + propertyIndex, out property))
            {
                return 1;
            }

            int temp;
            // Values that do not parse as an integer also fall back to 1, so callers always get a
            // number.
            if (int.TryParse(property.Value.ToString(), out temp))
            {
                return Convert.ToInt32(property.Value);
            }

            return 1;
        }

        /// <summary>
        /// Writes only when the channel's property exists. A channel number with no property is
        /// ignored.
        /// </summary>
        public void SetParameterSetIndex(int propertyIndex, int psetIndex)
        {
            CreatorProperty property;
            if (TryGetProperty(PropIndex + propertyIndex, out property))
            {
                property.SetValue(psetIndex);
            }
        }

        /// <summary>
        /// After base initialisation, sets each index property's upper limit to follow the
        /// project's current parameter set count, then subscribes to the collection-level events.
        /// Per-set IndexChanging handlers are attached only later, as sets are added or the
        /// collection is reset.
        /// </summary>
        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();
            BindLimitPropertyMaxValueFunctors();

            IDEForm.Instance.ProjectParamSets.BeginIntialize += OnParamSetsBeginInitialize;
            IDEForm.Instance.ProjectParamSets.CollectionChanged += OnParamSetsChanged;
            IDEForm.Instance.ProjectParamSets.EndIntialize += OnParamSetsEndInitialize;
            IDEForm.Instance.ProjectParamSets.ParameterSetRemoved += OnParamSetRemoved;
        }

        /// <summary>
        /// True between the collection's BeginIntialize and EndIntialize events. While it is set,
        /// per-set index changes are ignored, so bulk rebuilding does not rewrite channel mappings.
        /// </summary>
        private bool parameterSetArrayInitializing;

        private void BindToEvents(IEnumerable<ParameterSet> sets)
        {
            foreach (var set in sets)
            {
                set.IndexChanging += OnParameterSetIndexChanged;
            }
        }

        /// <summary>
        /// Returns the one-based channel number of the first index property whose value equals
        /// index, or -1 when none does. For example, values [2, 5, 5] searched for 5 give channel
        /// 2.
        /// </summary>
        private int GetPropIndex(int index)
        {
            var output = -1;
            var at = 1;

            ForeachIndexedProperty(PropIndex, prop =>
            {
                if (output == -1 && ToInt(prop.Value) == index)
                {
                    output = at;
                }
                at++;
            });

            return output;
        }

        private void OnParamSetsBeginInitialize(object sender, EventArgs ignored)
        {
            parameterSetArrayInitializing = true;
        }

        private void OnParamSetsEndInitialize(object sender, EventArgs ignored)
        {
            parameterSetArrayInitializing = false;
        }

        private void OnParameterSetIndexChanged(object sender, PanelObject.IndexChangingEventArgs args)
        {
            if (parameterSetArrayInitializing)
            {
                return;
            }

            // Only the first channel that used the old index moves to the new index. Any other
            // channel on the same old index keeps it.
            var oldPropIndex = GetPropIndex(args.OldIndex);
            if (-1 != oldPropIndex)
            {
                SetParameterSetIndex(oldPropIndex, args.NewIndex);
            }
        }

        private void OnParamSetsChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // New sets get the IndexChanging handler, so later renumbering reaches the
                    // channels.
                    BindToEvents(args.NewItems.Cast<ParameterSet>());
                    break;

                case NotifyCollectionChangedAction.Move:
                    break;

                case NotifyCollectionChangedAction.Remove:
                    // Channels pointing at a removed set are reset to 1 before the handler is
                    // detached.
                    UnbindFromEvents(args.OldItems.Cast<ParameterSet>());
                    break;

                case NotifyCollectionChangedAction.Replace:
                    UnbindFromEvents(args.OldItems.Cast<ParameterSet>());
                    BindToEvents(args.NewItems.Cast<ParameterSet>());
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // Binds every set in the collection. Nothing is unbound first.
                    BindToEvents(IDEForm.Instance.ProjectParamSets);
                    break;
            }
        }

        private static int ToInt(object value)
        {
            // Takes a boxed int as it is and otherwise parses the value's text. Non-numeric text
            // throws here, whereas GetParameterSetIndex falls back to 1.
            return value is int ? (int) value : int.Parse(value.ToString());
        }

        /// <summary>
        /// For each set, the first channel that refers to the set's current index is reset to set 1
        /// before the handler is detached.
        /// </summary>
        private void UnbindFromEvents(IEnumerable<ParameterSet> sets)
        {
            foreach (var set in sets)
            {
                var propIndex = GetPropIndex(set.Index);
                if (-1 != propIndex)
                {
                    SetParameterSetIndex(propIndex, 1);
                }
                set.IndexChanging -= OnParameterSetIndexChanged;
            }
        }

        private void BindLimitPropertyMaxValueFunctors()
        {
            ForeachIndexedProperty(PropIndex, prop =>
            {
                // The maximum is a function of the collection's count at the time it is asked for,
                // not a fixed number. Index properties created later need this binding run again
                // (see UpdateActionProperties).
                prop.LimitProperty.SetMaxValueFunc(() => IDEForm.Instance.ProjectParamSets.Count);
            });
        }

        private int CountIndexProperties(string baseName)
        {
            var output = 0;
            // The result stops at the first missing number, as ForeachIndexedProperty does.
            ForeachIndexedProperty(baseName, prop => { output++; });
            return output;
        }

        /// <summary>
        /// Visits baseName1, baseName2 and so on in order and stops at the first missing number.
        /// With psetIndex1, psetIndex2 and psetIndex4, only the first two are visited.
        /// </summary>
        private void ForeachIndexedProperty(string baseName, Action<CreatorProperty> action)
        {
            CreatorProperty property;

            var at = 1;
            while (TryGetProperty(baseName + at, out property))
            {
                action(property);
                at++;
            }
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            // Index property changes redraw the views and notify subscribers.
            if (args.Property.Name.StartsWith(PropIndex))
            {
                InvalidateViews();
                if (ParamsetIndexChanged != null)
                {
                    // "psetIndex3" becomes "3", then 3, then port index 2.
                    var portIndex = int.Parse(args.Property.Name.Replace(PropIndex, "")) - 1;
                    var target = GetLinkedBlock(portIndex);
                    if (target != null)
                    {
                        ParamsetIndexChanged(this,
                            new PsetRecallArgs(target, Convert.ToInt32(args.OldValue), Convert.ToInt32(args.NewValue),
                                portIndex));
                    }
                }
            }
            else if (args.Property.Name.StartsWith(PropActionState))
            {
                // An action state change is copied onto the trigger state with the same number,
                // and the reverse happens in the next branch. Names without a parseable number are
                // ignored.
                int portIndex;
                if (!int.TryParse(args.Property.Name.Replace(PropActionState, string.Empty), out portIndex))
                {
                    return;
                }
                var state = Convert.ToBoolean(args.Property.Value);
                SetTriggerPropState(portIndex, state, args.SendParameter);
            }
            else if (args.Property.Name.StartsWith(PropTriggerState))
            {
                int portIndex;
                if (!int.TryParse(args.Property.Name.Replace(PropTriggerState, string.Empty), out portIndex))
                {
                    return;
                }
                var state = Convert.ToBoolean(args.Property.Value);
                SetActionPropState(portIndex, state, args.SendParameter);
            }
        }

        /// <summary>
        /// Looks at the top port with the zero-based portIndex and returns the node at the other
        /// end of its first GraphLink that has one. If the link starts at this node, the target is
        /// returned; otherwise the source is returned.
        /// </summary>
        private AbstractNode GetLinkedBlock(int portIndex)
        {
            var ports = GetTopPorts();
            if (portIndex >= ports.Length)
            {
                return null;
            }

            foreach (var link in ports[portIndex].Links)
            {
                var graphLink = link as GraphLink;
                if (graphLink == null)
                {
                    continue;
                }

                var fromBlock = graphLink.FromAbstractNode;
                var toBlock = graphLink.ToAbstractNode;
                var otherBlock = fromBlock != null
                    ? (fromBlock.Equals(this) ? toBlock : fromBlock)
                    : toBlock;

                if (otherBlock != null)
                {
                    return otherBlock;
                }
            }

            return null;
        }

        private class LinkPair<T> where T : AbstractNode
        {
            public LinkPair(T node, NodePort port)
            {
                Node = node;
                Port = port;
            }

            public T Node { get; private set; }
            public NodePort Port { get; private set; }

            public static LinkPair<T> TryCreate(IGoPort port, AbstractNode ignore)
            {
                var nPort = port as NodePort;
                if (nPort == null)
                {
                    return null;
                }

                var nNode = nPort.Parent as T;
                if (nNode != null && nNode != ignore)
                {
                    return new LinkPair<T>(nNode, nPort);
                }

                return null;
            }
        }

        private IEnumerable<LinkPair<T>> FindOthers<T>(NodePort port) where T : AbstractNode
        {
            foreach (var x in port.Links)
            {
                var r = LinkPair<T>.TryCreate(x.FromPort, this);
                if (r != null)
                {
                    yield return r;
                }

                r = LinkPair<T>.TryCreate(x.ToPort, this);
                if (r != null)
                {
                    yield return r;
                }
            }
        }

        /// <summary>
        /// Used by undo and redo. The change's NewValue must be a GraphLink, its Object a NodePort,
        /// and the link's destination a port on a LogicModuleNode. Otherwise nothing runs and false
        /// is returned. The action receives the changed port, the destination node and the
        /// destination port.
        /// </summary>
        private static bool DoLinkAction(GoChangedEventArgs args,
            Action<NodePort, LogicModuleNode, NodePort> action)
        {
            var link = args.NewValue as GraphLink;
            var port = args.Object as NodePort;
            if (link == null || port == null)
            {
                return false;
            }

            var otherNode = link.DestinationNode as LogicModuleNode;
            var otherPort = link.Destination as NodePort;
            if (otherNode == null || otherPort == null)
            {
                return false;
            }

            action(port, otherNode, otherPort);
            return true;
        }

        /// <summary>
        /// For each action channel, takes the first link on its top port. If the other end is a
        /// logic port on a LogicModuleNode, registers a parameter set as a SNAPSHOT_ON remote
        /// object on that block's digital property and copies the port indicator into the action
        /// state.
        /// </summary>
        public void ReConnectLink()
        {
            for (var odx = 0; odx < ActionCount; odx++)
            {
                var link = GetLink(odx);

                if (link != null)
                {
                    var fromBlock = link.FromAbstractNode;
                    var toBlock = link.ToAbstractNode;
                    var otherBlock = fromBlock != null
                        ? (fromBlock.Equals(this) ? toBlock : fromBlock)
                        : toBlock;

                    if (otherBlock != null)
                    {
                        var logicBlock = otherBlock as LogicModuleNode;
                        if (logicBlock != null)
                        {
                            var selfPort = fromBlock.Equals(this) ? link.ToNodePort : link.FromNodePort;
                            var otherPort = fromBlock.Equals(this) ? link.FromNodePort : link.ToNodePort;

                            if (otherPort.IsLogicPort)
                            {
                                // The property number comes from selfPort's index plus one, and
                                // the parameter set from otherPort's index plus one.
                                var idx = selfPort.Index + 1;
                                CreatorProperty controlProperty;
                                var onprop = logicBlock.TryGetProperty(PropDigitalOn + idx, out controlProperty);
                                if (onprop && controlProperty != null)
                                {
                                    var remoteobjects = controlProperty.GetRemoteOwnerObjects();
                                    var remoteolds = controlProperty.GetRemotePanelObjects();
                                    // When the digital-on property already has both remote owner
                                    // objects and remote panel objects, the channel is left as it
                                    // is and not registered again.
                                    if (remoteobjects.Count() != 0 && remoteolds.Count() != 0)
                                    {
                                        continue;
                                    }
                                }

                                var prop = logicBlock.TryGetProperty(PropDigital + idx, out controlProperty);
                                if (prop && controlProperty != null)
                                {
                                    var pset = GetParameterSetAtIndex(otherPort.Index + 1);
                                    var tcprop = controlProperty as TriggerControlProperty;
                                    if (tcprop != null && pset != null)
                                    {
                                        tcprop.AddRemoteObject(pset, LinkType.SNAPSHOT_ON);
                                    }
                                }

                                SetActionPropState(otherPort.Index + 1, selfPort.IndicatorActive);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first GraphLink on the zero-based top port. Returns null when the port index
        /// is out of range or the port has no GraphLink.
        /// </summary>
        private GraphLink GetLink(int portIndex)
        {
            var ports = GetTopPorts();
            if (portIndex >= ports.Length)
            {
                return null;
            }

            foreach (var link in ports[portIndex].Links)
            {
                var graphlink = link as GraphLink;
                if (graphlink != null)
                {
                    return graphlink;
                }
            }
            return null;
        }

        public override bool HandleRedo(GoChangedEventArgs args)
        {
            // Redo replays ConnectLink for the link recorded in the change.
            return DoLinkAction(args, ConnectLink);
        }

        public override bool HandleUndo(GoChangedEventArgs args)
        {
            // Undo applies DisconnectLink to the link recorded in the change.
            return DoLinkAction(args, DisconnectLink);
        }

        protected override void Port_OnLinkConnected(object sender, NodePortEventArgs args)
        {
            var fromBlock = args.Link.FromAbstractNode;
            var toBlock = args.Link.ToAbstractNode;
            if (fromBlock == null || toBlock == null)
            {
                return;
            }
            var logicBlock = (fromBlock.Equals(this) ? toBlock : fromBlock) as LogicModuleNode;
            // While a project file is being deserialized, only the ParamsetIndexChanged and
            // TriggerStateChanged subscriptions are restored. No remote objects are registered in
            // this branch.
            if (ProjectFileDeserializer.IsDeserializing)
            {
                if (logicBlock != null)
                {
                    AddDelegate(logicBlock);
                }
                TryBindTriggerStateChanged(logicBlock);
            }
            else if (args.OwnerPort.IsLogicPort)
            {
                var selfPort = fromBlock.Equals(this) ? args.ToPort : args.FromPort;
                var otherPort = fromBlock.Equals(this) ? args.FromPort : args.ToPort;

                ConnectLink(otherPort, logicBlock, selfPort);
                var otherblock = fromBlock.Equals(this) ? toBlock : fromBlock;

                // When the other end is a route transmitter, LogicRouteManager resolves which
                // source node and port feed it at this port's index.
                if (otherblock is LogicRouteTx)
                {
                    LogicRouteTx routeTX = otherblock as LogicRouteTx;
                    int selfIndex = selfPort.Index;

                    AbstractNode sourceNode;
                    int sourcePortIndex;

                    LogicRouteManager.Instance.GetSourceNodeAndPortIndex(routeTX, selfIndex, out sourceNode, out sourcePortIndex);

                    if (sourceNode is Serialin)
                    {
                        Serialin serialIn = sourceNode as Serialin;
                        NodePort SerialinOutPort = serialIn.GetBottomPort(sourcePortIndex);

                        if (SerialinOutPort == null)
                        {
                            return;
                        }

                        foreach (var link in SerialinOutPort.Links.OfType<GraphLink>())
                        {
                            var linkToNode = link.ToAbstractNode;
                            var linkFromNode = link.FromAbstractNode;

                            if (linkToNode != null && linkFromNode != null)
                            {
                                var routeRXBlock = linkFromNode.Equals(serialIn) ? linkToNode : linkFromNode;

                                // Only the Serialin output link to the route's master receiver is
                                // handled.
                                if (routeRXBlock is LogicRouteRx && (routeRXBlock as LogicRouteRx) == LogicRouteManager.Instance.GetMasterRx(routeTX))
                                {
                                    var linkfromport = link.ToNodePort;

                                    if (linkfromport != null && link.FromNodePort != null)
                                    {
                                        var fromVisible = link.FromNodePort.Visible;
                                        var toVisible = linkfromport.Visible;

                                        // The link is removed from its target port and added back
                                        // as a source link there if missing. Its visibility and
                                        // printability are then set to true only when both end
                                        // ports are visible.
                                        linkfromport.RemoveLink(link);

                                        if (!linkfromport.SourceLinks.Contains(link))
                                        {
                                            link.ToNodePort.AddSourceLink(link);
                                        }

                                        link.Visible = fromVisible && toVisible;
                                        link.Printable = fromVisible && toVisible;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The parameter set comes from selfPort's index plus one. The other block's property
        /// number comes from otherPort's index plus one.
        /// </summary>
        private void ConnectLink(NodePort selfPort, LogicModuleNode logicBlock, NodePort otherPort)
        {
            var paramSet = GetParameterSetAtIndex(selfPort.Index + 1);
            if (logicBlock == null) { return; }

            int idx = otherPort.Index  + 1;
            if (logicBlock is Serialin)
            {
                var serialin = logicBlock as Serialin;
                AddDelegate(serialin);

                CreatorProperty controlProperty;
                var prop = serialin.TryGetProperty("input" + idx, out controlProperty);

                if (prop && controlProperty != null)
                {
                    // A Serialin input is given this set as its only remote object, replacing any
                    // others, unless it already holds this set.
                    if (paramSet != null && !controlProperty.HasRemotePanelObject(paramSet))
                    {
                        controlProperty.ClearRemoteObject();
                        controlProperty.AddRemoteObject(paramSet);
                    }
                }
            }
            else
            {
                AddDelegate(logicBlock);

                CreatorProperty controlProperty;
                var prop = logicBlock.TryGetProperty(PropDigital + idx, out controlProperty);
                if (prop)
                {
                    var tcprop = controlProperty as TriggerControlProperty;
                    if (tcprop != null && paramSet != null)
                    {
                        // On other blocks, this set's SNAPSHOT_ON entry is cleared and then added
                        // again on the digital property.
                        tcprop.ClearTriggerObject(paramSet, LinkType.SNAPSHOT_ON);
                        tcprop.AddRemoteObject(paramSet, LinkType.SNAPSHOT_ON);
                    }
                }
            }

            // The action state takes the other port's indicator, then the trigger-state
            // subscription is tried.
            SetActionPropState(selfPort.Index + 1, otherPort.IndicatorActive);
            TryBindTriggerStateChanged(logicBlock);
        }

        public void AddDelegate(LogicModuleNode logicBlock)
        {
            // Skips subscribing when an invocation with the method name
            // PsetRecallNode_ParamsetIndexChanged already targets this block, so repeated connects
            // and loads do not add handlers more than once.
            var hasAlarmHandler = ParamsetIndexChanged != null &&
                                  ParamsetIndexChanged.GetInvocationList().Any(invocation => invocation.Method.Name == "PsetRecallNode_ParamsetIndexChanged"
                                                                                             && invocation.Target == logicBlock);
            if (!hasAlarmHandler)
            {
                ParamsetIndexChanged += logicBlock.PsetRecallNode_ParamsetIndexChanged;
            }
        }

        private void TryBindTriggerStateChanged(LogicModuleNode logicBlock)
        {
            if (logicBlock == null)
            {
                return;
            }

            // Subscribes only when exactly one link from that block reaches this node's top ports,
            // so later links from the same block add no extra handler. DisconnectLink uses the
            // same count-equals-one test to unsubscribe.
            if (CountLinksTo(logicBlock) == 1)
            {
                logicBlock.TriggerStateChanged += LogicBlockTriggerStateChanged;
            }
        }

        protected override void Port_OnLinkRemoved(object sender, NodePortEventArgs args)
        {
            // Only logic port links affect parameter set bindings.
            if (!args.OwnerPort.IsLogicPort)
            {
                return;
            }

            var toBlock = args.Link.ToAbstractNode;
            var fromBlock = args.Link.FromAbstractNode;
            if (toBlock == null || fromBlock == null)
            {
                return;
            }

            var otherBlock = fromBlock.Equals(this) ? toBlock : fromBlock;
            var selfPort = fromBlock.Equals(this) ? args.ToPort : args.FromPort;
            var otherPort = fromBlock.Equals(this) ? args.FromPort : args.ToPort;

            if (otherBlock is LogicModuleNode)
            {
                DisconnectLink(otherPort, (LogicModuleNode)otherBlock, selfPort);
            }
            else if (otherBlock is LogicRouteTx)
            {
                LogicRouteTx routeTX = otherBlock as LogicRouteTx;
                int selfIndex = selfPort.Index;

                AbstractNode sourceNode;
                int sourcePortIndex;

                LogicRouteManager.Instance.GetSourceNodeAndPortIndex(routeTX, selfIndex, out sourceNode, out sourcePortIndex);

                // For a transmitter fed by a Serialin, the set is removed from the Serialin input
                // that feeds it, and this port's indicator is switched off.
                if (sourceNode is Serialin)
                {
                    Serialin serialIn = sourceNode as Serialin;
                    NodePort serPort = serialIn.GetBottomPort(sourcePortIndex);

                    if (serPort != null)
                    {
                        DisconnectLink(otherPort, serialIn, serPort);
                    }
                    if (selfPort != null)
                    {
                        selfPort.IndicatorActive = false;
                    }
                }
            }
        }

        /// <summary>
        /// The set removed is the one on selfPort's channel. Serialin blocks lose it from "input"
        /// plus the port number; other blocks lose it from their digital-on property. The action
        /// state is always cleared, even when the set is missing.
        /// </summary>
        private void DisconnectLink(NodePort selfPort, LogicModuleNode otherBlock, NodePort otherPort)
        {
            var idx = otherPort.Index + 1;
            var pset = GetParameterSetAtIndex(selfPort.Index + 1);
            if (pset != null)
            {
                CreatorProperty controlProperty;
                if (otherBlock is Serialin)
                {
                    if (otherBlock.TryGetProperty("input" + idx, out controlProperty))
                    {
                        controlProperty.RemoveRemoteObject(pset);
                    }
                }
                else
                {
                    if (otherBlock.TryGetProperty(PropDigitalOn + idx, out controlProperty))
                    {
                        controlProperty.RemoveRemoteObject(pset);
                    }
                }
            }

            SetActionPropState(selfPort.Index + 1, false);
            if (CountLinksTo(otherBlock) == 1)
            {
                otherBlock.TriggerStateChanged -= LogicBlockTriggerStateChanged;
                ParamsetIndexChanged -= otherBlock.PsetRecallNode_ParamsetIndexChanged;
            }
        }

        /// <summary>
        /// args.Index is one-based. Finds the sender's bottom port at Index - 1, and for each
        /// GraphLink from that port ending at this node, sets the action state of the link's target
        /// port (index plus one).
        /// </summary>
        private void LogicBlockTriggerStateChanged(object sender, TriggerStateChangedEventArgs args)
        {
            var logicBlock = sender as LogicModuleNode;
            if (logicBlock == null)
            {
                return;
            }

            var port = logicBlock.GetBottomPort(args.Index - 1);
            if (port == null)
            {
                return;
            }

            foreach (var togoLink in port.Links)
            {
                var link = togoLink as GraphLink;
                if (link != null && link.ToAbstractNode == this)
                {
                    var toPort = link.ToPort as NodePort;
                    if (toPort != null)
                    {
                        SetActionPropState(toPort.Index + 1, args.State);
                    }
                }
            }
        }

        /// <summary>
        /// Every channel from 1 to ActionCount that pointed at the removed set's index is reset to
        /// 1, not only the first match.
        /// </summary>
        private void OnParamSetRemoved(object sender, EventArgs e)
        {
            var paramset = sender as ParameterSet;
            if (paramset == null)
            {
                return;
            }

            for (var idx = 1; idx <= ActionCount; idx++)
            {
                if (paramset.Index == GetParameterSetIndex(idx))
                {
                    SetParameterSetIndex(idx, 1);
                }
            }
        }

        /// <summary>
        /// Returns early when the count does not change. Shrinking removes the index properties
        /// above the new count: going from 6 to 4 removes psetIndex6 and psetIndex5.
        /// </summary>
        protected override void UpdateActionProperties(int oldActionCount, int newActionCount)
        {
            if (oldActionCount == newActionCount)
            {
                return;
            }

            base.UpdateActionProperties(oldActionCount, newActionCount);

            int i;
            CreatorProperty property;
            if (oldActionCount > newActionCount)
            {
                for (i = oldActionCount; i > newActionCount; i--)
                {
                    if (TryGetProperty(PropIndex + i, out property))
                    {
                        Properties.Remove(property);
                    }
                }
                return;
            }

            // Growing clones psetIndex1's info for each missing name, so nothing is created when
            // psetIndex1 does not exist.
            var firstName = PropIndex + 1;
            var firstProp = GetProperty(firstName);

            var indexCount = CountIndexProperties(PropIndex);

            for (var idx = 1; idx <= newActionCount; idx++)
            {
                if (firstProp != null)
                {
                    var name = PropIndex + idx;
                    if (GetProperty(name) == null)
                    {
                        var info = firstProp.Info.Clone(firstName, name);

                        // A new channel starts on the set with its own number, so channel 3
                        // defaults to set 3.
                        info.Value = idx;
                        info.DisplayName = "Parameter Set Index  " + idx;

                        var newProp = NodeProperty.CreateInstance(this, info);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);
                            RebindPropertyEvents(newProp);
                        }
                    }
                }
            }

            // Rebinds the max-value functions only when properties were actually added, so the new
            // ones are limited by the set count as well.
            if (CountIndexProperties(PropIndex) != indexCount)
            {
                BindLimitPropertyMaxValueFunctors();
            }
        }

        /// <summary>
        /// channelIndex is one-based. Nothing is recalled when no set exists at that position.
        /// </summary>
        public void RecallParameterSet(int channelIndex)
        {
            var ps = GetParameterSetAtIndex(channelIndex);
            if (ps != null) ps.DoRecall();
        }

        /// <summary>
        /// Returns null when there is no view. The menu gets a separator and "Change input count",
        /// which is enabled only while offline and with exactly one item selected.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            if (View == null)
            {
                return null;
            }

            var popup = base.CreateContextMenu(fromGraphView);
            popup.MenuItems.Add(new MenuItemEx("-", null));

            var change = new MenuItemEx("Change input count", AskForLogicChannelCount);
            popup.MenuItems.Add(change);

            change.Enabled = !IDEForm.Instance.IsOnline &&
                             View.Selection.Count == 1;

            return popup;
        }

        protected override void AskForLogicChannelCount(Object sender, EventArgs args)
        {
            var cnt = UserQuery.GetParameterSetRecallCount(ActionCount);
            // -1 from the dialog means no choice was made, and ActionCount stays unchanged.
            if (-1 != cnt)
            {
                ActionCount = cnt;
            }
        }

        /// <summary>
        /// Sums, over all top ports, the GraphLinks whose source node is node. Links where node is
        /// the target are not counted.
        /// </summary>
        private int CountLinksTo(AbstractNode node)
        {
            return GetTopPorts().Sum(port => port.Links.OfType<GraphLink>()
                .Count(graphLink => graphLink.FromAbstractNode == node));
        }

        public override string SerializeNetList(CreatorProperty property, object val)
        {
            // Action state properties are left out of the net list as empty strings.
            if (property.Name.StartsWith(PropActionState))
            {
                return string.Empty;
            }

            return base.SerializeNetList(property, val);
        }

        public PsetRecallViewModel NodeViewModel
        {
            // Returns null when the base view model is of another type.
            get { return nodeViewModel as PsetRecallViewModel; }
            set { nodeViewModel = value; }
        }

        /// <summary>
        /// Reuses an existing NodeGui. Otherwise builds a view model bound to the project's
        /// parameter sets and a WPF window owned by the main IDE form's handle. Modeless keyboard
        /// interop is enabled so the WPF window opened from Windows Forms receives keyboard input.
        /// </summary>
        protected override NodeWindow CreateNodeWindow()
        {
            if (NodeGui != null) return NodeGui;

            NodeViewModel = new PsetRecallViewModel(this);
            NodeViewModel.ParameterSets = IDEForm.Instance.ProjectParamSets;

            var window = new PsetRecallWindow(NodeViewModel);
            window.Closed += nodeGui_Closed;

            var helper = new WindowInteropHelper(window);
            helper.Owner = IDEForm.Instance.Handle;

            ElementHost.EnableModelessKeyboardInterop(window);

            return window;
        }
    }
}
