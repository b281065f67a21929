/*
 * Models a serial input node with one trigger per control, each trigger having an on property
 * (inputN) and an off property (inputOffN). The remote links of these properties point at other
 * nodes' properties, parameter sets and groups. Links are added and removed by the self-trigger
 * methods and by parameter set recall changes. InitializeSubNode subscribes both properties of
 * each trigger to remote add and remove events. SerializeNetListTriggerActionLink turns each
 * trigger's links, live or taken from a parameter set snapshot, into trigger, action and link
 * table entries. Both trigger properties are read-only while online.
 */
using Norvivex.Creator.Config;
using System;
using System.Collections.Generic;
using Northwoods.Go;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Views;
using Norvivex.Creator.Properties;
using System.Text.RegularExpressions;
using Norvivex.Creator.PanelObjects.ParameterSets;
using System.Drawing;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.Routes;
using System.Collections;
using System.Linq;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Nodes
{
    public class Serialin : SerialNode
    {
        /// <summary>
        /// Trigger property prefixes take a 1-based trigger suffix, e.g. input2 and inputOff2.
        /// </summary>
        public const string PropInputOn = "input";
        public const string PropInputOff = "inputOff";
        public const string PropItemLabel = "label";
        // The names the older Redline serial input form uses.
        public const string PROP_INPUT = PropInputOn;
        public const string PROP_ITEM_LABEL = PropItemLabel;

        /// <summary>
        /// Offset of the LED from the body's top left corner, measured below the top port labels.
        /// </summary>
        private static readonly SizeF LedMargin = new SizeF(8, 6);

        /// <summary>
        /// The control count is based on the on-trigger property prefix.
        /// </summary>
        protected override string ControlCountBasisProperty
        {
            get
            {
                return PropInputOn;
            }
        }

        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();

            // Both properties of each trigger get the same four handlers. A trigger that lacks one
            // of the properties is skipped for that property only.
            for (int i = 0; i < TriggerCount; i++)
            {
                int portNumber = i + 1;

                CreatorProperty property;
                if(TryGetProperty(PropInputOn + portNumber, out property))
                {
                    property.RemotePropertyAdded += onProperty_RemotePropertyAdded;
                    property.RemotePanelObjectAdded += onProperty_RemotePanelObjectAdded;
                    property.RemotePanelObjectRemoved += onProperty_RemotePanelObjectRemoved;
                    property.RemotePropertyRemoved += onProperty_RemotePropertyRemoved;
                }
                if(TryGetProperty(PropInputOff + portNumber, out property))
                {
                    property.RemotePanelObjectAdded += onProperty_RemotePanelObjectAdded;
                    property.RemotePropertyAdded += onProperty_RemotePropertyAdded;
                    property.RemotePropertyRemoved += onProperty_RemotePropertyRemoved;
                    property.RemotePanelObjectRemoved += onProperty_RemotePanelObjectRemoved;
                }
            }
        }

        public override int TriggerCount
        {
            // One trigger per control.
            get { return ControlCount; }
        }

        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            // Online, the on and off properties of every control are read-only; going offline
            // makes them editable again.
            for (int i = 1; i <= ControlCount; i++)
            {
                CreatorProperty prop;
                if (TryGetProperty(PropInputOn + i, out prop))
                {
                    prop.ReadOnly = online;
                }
                if (TryGetProperty(PropInputOff + i, out prop))
                {
                    prop.ReadOnly = online;
                }
            }
        }

        protected override PointF GetLedLocation()
        {
            return new PointF(Body.Left + LedMargin.Width, Body.Top + TopPortLabelHeight + LedMargin.Height);
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new RedlineSerialInForm(this);
        }

        protected override string GetPropOnName()
        {
            return PropInputOn;
        }

        protected override string GetPropOffName()
        {
            return PropInputOff;
        }

        public override String GetNetListNodeName()
        {
            return "SERIALIN";
        }

        public bool ParamSetIsInProgramming(ParameterSet parameterSet)
        {
            // Returns true as soon as any on or off trigger property lists the given parameter set
            // among its remote owners. Two patterns are needed because input[0-9]+ does not match
            // inputOff names.
            foreach (CreatorProperty property in Properties)
            {
                if (Regex.IsMatch(property.Name, "^input[0-9]+$")
                    || Regex.IsMatch(property.Name, "^inputOff[0-9]+$"))
                {
                    if (property.GetRemoteOwnerObjects().OfType<ParameterSet>().Any(set => set == parameterSet))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected override bool LinkNumberOutOfRange(int linkNumber)
        {
            // Every link number is accepted, including those handled by the parameter set range
            // below.
            return false;
        }

        protected override ParameterSet GetParameterSet(int linkNumber)
        {
            // Link numbers 2001 to 2999 index the project's parameter sets from 0, e.g. 2001 gives
            // the first and 2005 the fifth. 2000, 3000 and all other numbers go to the base
            // lookup.
            if (linkNumber > 2000 && linkNumber < 3000)
            {
                return IDEForm.Instance.ProjectParamSets[linkNumber - 2001];
            }
            else
            {
                return base.GetParameterSet(linkNumber);
            }
        }

        protected override IEnumerable<ICreatorObject> GetSrcOwnerObjects(CreatorProperty property, ParameterSet parameterSet)
        {
            // With a parameter set, the owners come from that set's snapshot of this property's
            // links instead of the live links.
            if (parameterSet != null)
            {
                var info = parameterSet.GetSnapshotSrcRemoteOwnerObjects(property);
                return info;
            }
            else
            {
                return base.GetSrcOwnerObjects(property, parameterSet);
            }
        }

        protected override CreatorProperty GetValuePropFromLinkProp(CreatorProperty prop, int propIndex)
        {
            // The on property for the index is returned; the link property passed in is not used.
            return this.GetProperty(PropInputOn + propIndex);
        }

        public override void SerializeNetListTriggerActionLink(NetworkNode ownerDSP, int linkNumber, CreatorProperty property, IEnumerable<ICreatorObject> srcOwnerObjects, ParameterSet parameterSet, bool noMT, AddStringItemDelegate action, AddStringItemDelegate linktable, AddStringItemDelegate trigger, ref int triggerCount, ref int triggerNumber)
        {
            // Only on and off trigger properties are serialized. Each such call increments
            // triggerNumber even when nothing is emitted, so every visited property uses up a
            // number.
            if (Regex.IsMatch(property.Name, "^input[0-9]+$")
                || Regex.IsMatch(property.Name, "^inputOff[0-9]+$"))
            {
                bool hasAnyLink = false;
                triggerNumber++;
                string triggerParam = MakeTriggerParam(noMT, property.GetValue().ToString());
                // The tag joins the node's netlist ID, the link number padded to four digits and
                // the trigger number padded to two; link 12 with trigger 3 ends the tag in
                // _001203. Actions are numbered tag_1, tag_2 and so on, and the tag itself keys
                // the link table entry.
                string triggerTag = this.GetNetListID() + "_" + linkNumber.ToString("0000") + triggerNumber.ToString("00");
                string triggerVal = MakeTriggerVal(noMT, triggerParam);

                string lnkPrefix = triggerTag;
                string actPrefix = "";
                int actCount = 0;

                foreach (ICreatorObject creator in srcOwnerObjects)
                {
                    if (creator is AbstractNode)
                    {
                        RemoteProperty[] rPropList;
                        // Remote node properties come from the parameter set snapshot when one is
                        // given, otherwise from the property's live links.
                        if (parameterSet != null)
                        {
                            rPropList = parameterSet.GetSnapshotRemoteProperties((AbstractNode)creator, property);
                        }
                        else
                        {
                            rPropList = property.GetRemoteProperties(creator);
                        }
                        if (rPropList.Length > 0)
                        {
                            foreach (RemoteProperty remote in rPropList)
                            {
                                // A remote counts when either its source node or this node sits on
                                // the DSP being serialized. The trigger entry is emitted once,
                                // before any action, at the first remote that counts.
                                if (remote.SrcProperty.OwnerNode.OwnerDSP == ownerDSP
                                    || this.OwnerDSP == ownerDSP)
                                {
                                    if(!hasAnyLink)
                                    {
                                        trigger(triggerTag, triggerVal);
                                        hasAnyLink = true;
                                    }
                                    // Actions are written only for remotes whose source node is on
                                    // that DSP or is a Duplo node, and only when their serialized
                                    // value is non-empty.
                                    if (remote.SrcProperty.OwnerNode.OwnerDSP == ownerDSP
                                        || remote.SrcProperty.OwnerNode is Duplo)
                                    {
                                        string actionValue = remote.SrcProperty.OwnerNode.SerializeNetList(remote, remote.GetValue());
                                        if (actionValue.Length > 0)
                                        {
                                            actCount++;
                                            string actNum = triggerTag + "_" + actCount;
                                            string actTag = remote.SrcProperty.OwnerNode.GetNetListParamNodeName();
                                            // A value that begins with the node's parameter name
                                            // has every name= occurrence removed, so only the
                                            // value remains.
                                            if (actionValue.StartsWith(actTag))
                                            {
                                                actionValue = actionValue.Replace(actTag + "=", "");
                                            }
                                            string actVal;
                                            // Duplo and Technic values are written unchanged;
                                            // values from other nodes are wrapped as name{value}.
                                            if (remote.SrcProperty.OwnerNode is Duplo || remote.SrcProperty.OwnerNode is Technic)
                                            {
                                                actVal = actionValue;
                                            }
                                            else
                                            {
                                                actVal = actTag + "{" + actionValue + "}";
                                            }
                                            action(actNum, actVal);
                                            if (actPrefix.Length > 0)
                                            {
                                                actPrefix += ",";
                                            }
                                            // Action numbers are gathered into a comma list for
                                            // the link table.
                                            actPrefix += actNum;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (creator is PanelObject)
                    {
                        RemotePanelObject[] rPanelList;
                        if (parameterSet != null)
                        {
                            rPanelList = parameterSet.GetSnapshotRemotePanelObjects((PanelObject)creator, property);
                        }
                        else
                        {
                            rPanelList = property.GetRemotePanelObjects((PanelObject)creator);
                        }
                        if (rPanelList.Length > 0)
                        {
                            foreach (RemotePanelObject remote in rPanelList)
                            {
                                // For live links only, parameter sets and groups not listed on the
                                // DSP are skipped; snapshot links are not filtered.
                                if (parameterSet == null)
                                {
                                    if (remote.SrcPanelObject is ParameterSet)
                                    {
                                        if (!ownerDSP.PSetList.Contains(remote.SrcPanelObject))
                                        {
                                            continue;
                                        }
                                    }
                                    else if (remote.SrcPanelObject is Group)
                                    {
                                        if (!ownerDSP.GroupList.Contains(remote.SrcPanelObject))
                                        {
                                            continue;
                                        }
                                    }
                                }

                                string actionValue = remote.SerializeNetList();
                                // Panel object actions are not gated on this node's DSP. Any
                                // non-empty value emits the trigger if it is still missing, then
                                // one action.
                                if (actionValue.Length > 0)
                                {
                                    if(!hasAnyLink)
                                    {
                                        trigger(triggerTag, triggerVal);
                                        hasAnyLink = true;
                                    }

                                    actCount++;
                                    string actNum = triggerTag + "_" + actCount;
                                    string actVal = actionValue;
                                    action(actNum, actVal);
                                    if (actPrefix.Length > 0)
                                    {
                                        actPrefix += ",";
                                    }
                                    actPrefix += actNum;
                                }
                            }
                        }
                    }
                }
                // With noMT set, the trigger is written even when no link produced an action.
                if (noMT && !hasAnyLink)
                {
                    trigger(triggerTag, triggerVal);
                }
                // The link table entry is written only when at least one action exists, as
                // {tag_1,tag_2} under the trigger tag.
                if (actPrefix.Length > 0)
                {
                    actPrefix = "{" + actPrefix + "}";
                    linktable(lnkPrefix, actPrefix);
                }
            }
        }

        protected override string GetNetListTitle()
        {
            return "SERIAL";
        }

        public void SetLogicPortActivity(int index, bool active)
        {
            // Indexes at or past the bottom port count are ignored.
            if (this.BottomPorts.Count > index)
            {
                this.BottomPorts[index].IndicatorActive = active;
            }
        }

        public void SetGpiStates(bool[] states)
        {
            // State i sets trigger i+1, since triggers are numbered from 1.
            for (int i = 0; i < states.Length; i++)
            {
                this.SetTriggerPropState(i + 1, states[i], true);
            }
        }

        protected override void RemoveParamSetFromSelfTrigger(ParameterSet paramSet, int indexSelf)
        {
            CreatorProperty property;
            // Only the on property holds parameter set links here. A null set or a missing
            // property does nothing.
            if(paramSet != null && this.TryGetProperty(PropInputOn + indexSelf, out property))
            {
                property.RemoveRemoteObject(paramSet);
            }
        }

        protected override void AddParamSetToSelfTrigger(ParameterSet paramSet, int indexSelf)
        {
            CreatorProperty property;
            // Skips the add when the set is already linked, so no duplicate link forms.
            if(this.TryGetProperty(PropInputOn + indexSelf, out property)
                && !property.HasRemotePanelObject(paramSet))
            {
                property.AddRemoteObject(paramSet);
            }
        }

        protected override void RemoveOtherActionFromSelfTrigger(LogicModuleNode otherRx, int indexRxOther, int indexTxSelf)
        {
            CreatorProperty property = this.GetProperty(PropInputOn + indexTxSelf);
            CreatorProperty property2 = this.GetProperty(PropInputOff + indexTxSelf);
            
            // Removes the other node's action state property and the node itself from both on and
            // off properties. For a Serialout, its off string property is also removed from both,
            // even when no action state property was found.
            var remoteProperty = otherRx.GetActionStateProperty(indexRxOther);
            if(remoteProperty != null)
            {
                property.RemoveRemoteObject(remoteProperty);
                property2.RemoveRemoteObject(remoteProperty);
                
                property.RemoveRemoteNode(otherRx);
                property2.RemoveRemoteNode(otherRx);
            }

            if (otherRx is Serialout)
            {
                remoteProperty = ((Serialout)otherRx).GetOffStringProperty(indexRxOther);
                if(remoteProperty != null)
                {
                    property.RemoveRemoteObject(remoteProperty);
                    property2.RemoveRemoteObject(remoteProperty);
                }
            }
        }

        protected override void AddOtherActionToSelfTrigger(LogicModuleNode otherRx, int indexRxOther, int indexTxSelf)
        {
            // Links the other node's action state into this trigger, with three cases by node and
            // property type. Nothing is linked unless the action state, the on property and the
            // off property all exist.
            NodeProperty remoteProperty = otherRx.GetActionStateProperty(indexRxOther);

            CreatorProperty property;
            CreatorProperty property2;

            TryGetProperty(PropInputOn    + indexTxSelf, out property );
            TryGetProperty(PropInputOff   + indexTxSelf, out property2);

            if (remoteProperty != null && property != null && property2 != null)
            {
                // A Serialout's action state and off string are each linked to both the on and off
                // properties, each link only if it is not yet present.
                if (otherRx is Serialout)
                {
                    NodeProperty remoteProperty2 = ((Serialout)otherRx).GetOffStringProperty(indexRxOther);
                    if (!property.HasRemoteProperty(remoteProperty.OwnerObject, remoteProperty.Name))
                    {
                        property.AddRemoteObject(remoteProperty);
                    }
                    if (!property.HasRemoteProperty(remoteProperty2.OwnerObject, remoteProperty2.Name))
                    {
                        property.AddRemoteObject(remoteProperty2);
                    }
                    if (!property2.HasRemoteProperty(remoteProperty.OwnerObject, remoteProperty.Name))
                    {
                        property2.AddRemoteObject(remoteProperty);
                    }
                    if (!property2.HasRemoteProperty(remoteProperty2.OwnerObject, remoteProperty2.Name))
                    {
                        property2.AddRemoteObject(remoteProperty2);
                    }
                }

                else if (remoteProperty.PropertyType == typeof(bool))
                {
                    // For a bool action state, the remote is set true just before being linked as
                    // the on snapshot, and false just before being linked as the off snapshot.
                    // Each step runs only when that link is missing.
                    if (!property.HasRemoteProperty(remoteProperty.OwnerObject, remoteProperty.Name))
                    {
                        remoteProperty.SetValue(true);
                        property.AddRemoteObject(remoteProperty, LinkType.SNAPSHOT_ON);
                    }
                    if (!property2.HasRemoteProperty(remoteProperty.OwnerObject, remoteProperty.Name))
                    {
                        remoteProperty.SetValue(false);
                        property2.AddRemoteObject(remoteProperty, LinkType.SNAPSHOT_OFF);
                    }
                }
                else if (remoteProperty.PropertyType == typeof(int))
                {
                    // For an int action state, the on property's value becomes the other node's
                    // index. If this trigger is currently off (TriggerStates is 0-based), the
                    // remote gets the on property's old value. Only the on property is linked,
                    // with no duplicate check.
                    object savedValue = property.Value;
                    property.Value = indexRxOther;
                    if (!TriggerStates[indexTxSelf - 1])
                    {
                        remoteProperty.SetValue(savedValue);
                    }
                    property.AddRemoteObject(remoteProperty, LinkType.SNAPSHOT_ON);
                }
            }
        }

        public override void PsetRecallNode_ParamsetIndexChanged(object sender, PsetRecallArgs args)
        {
            // For each trigger whose on property links the previous parameter set, swaps that link
            // for the new set when the sender is wired to that trigger. Indexes in args are
            // 1-based: PreviousIndex 3 and NewIndex 5 swap project set 2 for set 4 in 0-based
            // terms.
            for (int i = 0; i < TriggerCount; i++)
            {
                int triggerIndex = i + 1;
                CreatorProperty property;
                if(TryGetProperty(PropInputOn + triggerIndex, out property))
                {
                    ParameterSet psetToRemove = IDEForm.Instance.ProjectParamSets[args.PreviousIndex - 1];
                    if (property.HasRemotePanelObject(psetToRemove))
                    {
                        // When the sender is a recall node, its link at the changed top port
                        // decides which trigger the change belongs to. A missing link or port
                        // skips this trigger.
                        if(sender is PsetRecallNode)
                        {
                            int triggerIndexByRecall = -1;
                            NodePort topPort = (sender as PsetRecallNode).GetTopPort(args.PortIndex);
                            GraphLink link = topPort?.Links.FirstOrDefault() as GraphLink;

                            if(link == null)
                            {
                                continue;
                            }

                            // If the recall node is the link's from end, the triggering side is
                            // the to end, and the other way round.
                            bool learningLinkIsAssigned = (link.FromAbstractNode == sender);
                            
                            AbstractNode triggeringNode = (learningLinkIsAssigned) ? link.ToAbstractNode : link.FromAbstractNode;
                            NodePort triggeringPort = ((learningLinkIsAssigned) ? link.ToPort : link.FromPort) as NodePort;
                            
                            if(triggeringPort == null)
                            {
                                continue;
                            }

                            // A serial input at the other end gives its port index plus one. A
                            // route transmitter is traced back through the route manager, and its
                            // source port counts only if that source is a serial input. Any other
                            // node leaves -1, which matches no trigger.
                            if(triggeringNode is Serialin)
                            {
                                triggerIndexByRecall = triggeringPort.Index + 1;
                            }
                            else if(triggeringNode is LogicRouteTx)
                            {
                                var routeNode = triggeringNode as LogicRouteTx;
                                int linkedPortIndex = triggeringPort.Index;
                                int sourcePortIndex;
                                AbstractNode sourceNode;
                                LogicRouteManager.Instance.GetSourceNodeAndPortIndex(routeNode, linkedPortIndex, out sourceNode, out sourcePortIndex);
                                if(sourceNode is Serialin)
                                {
                                    triggerIndexByRecall = sourcePortIndex + 1;
                                }
                            }

                            if(triggerIndexByRecall != triggerIndex)
                            {
                                continue;
                            }
                        }

                        // The trigger's bottom port links are then scanned for a connection to the
                        // sender. A route receiver at the other end counts as the sender when the
                        // sender is among its route sources.
                        NodePort port = this.BottomPorts[i];
                        if(port != null)
                        {
                            GoPortLinkEnumerator links = port.Links;

                            foreach (IGoLink link in links)
                            {
                                GraphLink glink = link as GraphLink;
                                if(glink != null)
                                {
                                    AbstractNode linkFrom = glink.FromAbstractNode;
                                    AbstractNode linkTo = glink.ToAbstractNode;
                                    if(linkFrom != null && linkTo != null)
                                    {
                                        bool isFrom = linkFrom.Equals(this);
                                        AbstractNode otherEnd = isFrom ? linkTo : linkFrom;

                                        if(otherEnd is LogicRouteRx)
                                        {
                                            var routeNode = otherEnd as LogicRouteRx;
                                            NodePort otherPort = (isFrom) ? glink.ToPort as NodePort : glink.FromPort as NodePort;

                                            if(otherPort == null)
                                            {
                                                continue;
                                            }

                                            int portIndex = otherPort.Index;
                                            List<AbstractNode> sourceNodeList;
                                            List<int> sourcePortIndexList;
                                            LogicRouteManager.Instance.GetSourceNodesAndPortIndices(routeNode, portIndex, out sourceNodeList, out sourcePortIndexList);
                                            if(sourceNodeList != null)
                                            {
                                                foreach (AbstractNode node in sourceNodeList)
                                                {
                                                    if(node.Equals(sender))
                                                    {
                                                        otherEnd = node;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        if (otherEnd.Equals(sender))
                                        {
                                            // The new set replaces the old one as an on snapshot
                                            // link; this runs once for each matching link.
                                            ParameterSet psetToAdd = IDEForm.Instance.ProjectParamSets[args.NewIndex - 1];
                                            property.RemoveRemoteObject(psetToRemove);
                                            property.AddRemotePanelObject(psetToAdd, LinkType.SNAPSHOT_ON);
                                        }
                                    }
                                }
                            }
                        }
                    }                   
                }
            }
        }
    }
}
