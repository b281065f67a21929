/*
 * Implements a diagram node that splits one logic route into a chosen number of channels, each
 * with a bottom port, a vertical numeric port label and a "label"-numbered property cloned from
 * the first one. SetChannelCount is the central step: it switches port 0's label between single-
 * and multi-channel mode, then either clones properties and ports for added channels or drops the
 * extra properties. ReduceChannelCount also removes the extra ports and their labels. All of these
 * read and update the shared channelCount field, and bounds are recomputed after ports change.
 * Link events on the bottom ports are copied onto the port at the other end, and PSET-recall
 * connections re-register links from the source Serialin to the master LogicRouteRx. A small
 * helper at the end returns an object as ISoIPIOCommunication only when it needs IO.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.Shared;
using IDE.Menus;
using Northwoods.Go;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Nodes
{
    public class LogicRouteTx : RoutableLogicNode
    {
        const string PreString = "";
        /// <summary>
        /// Prefix of the per-channel properties; channel N uses the property named PropLabel
        /// followed by N, so channel 3 reads "label3".
        /// </summary>
        const string PropLabel = "label";
        /// <summary>
        /// Starts at 1, which is single-channel mode, where port 0 has no label.
        /// </summary>
        private int channelCount = 1;

        public override bool IsSoIPAddressable { get { return false; } }

        #region GoObject override methods

        public void UpdateLabel(int portIndex, string newLabel)
        {
            // The label's pixel budget is the node height less this padding, because the port
            // labels in this class are set vertical.
            int trimPadding = 16;
            // An out-of-range index or a port without a label is silently ignored, so no label is
            // created here.
            if (BottomPorts.Count <= portIndex)
            {
                return;
            }

            NodePort port = BottomPorts[portIndex];
            if (port.Label == null)
            {
                return;
            }

            int labelMaxWidth = (int)(this.Height);
            // Created only for its Font, so the trimming measures text in the same font a size-10
            // NodeText uses.
            NodeText nodeText = new NodeText(10);

            String trimmedText = IDEForm.Instance.TrimLabelToPixels(newLabel, labelMaxWidth - trimPadding, nodeText.Font);
            Norvivex.Creator.Nodes.Routes.LogicRouteManager.Instance.SetSuitableLabelBounds(port, trimmedText, this);
            port.Label.Text = trimmedText;
        }

        public void SetChannelCount(int value)
        {
            int newCt = value;
            int oldCt = channelCount;
            // Assumes at least one bottom port exists. Going to one channel removes port 0's label
            // from the node and from the port, so it shows no text.
            if ((newCt == 1) && (BottomPorts[0].Label != null))
            {
                //In single channel mode, don't need string labels
                Remove(BottomPorts[0].Label);
                BottomPorts[0].Label = null;
            }

            channelCount = newCt;
            // Bounds are recomputed before any ports are added below; callers that add ports
            // recompute them again afterwards.
            UpdateBoxObjectsBounds();

            // Only the move from one channel to several gives port 0 a label. Example: 1 to 3
            // makes port 0 read "1", then the clone steps add "2" and "3".
            if ((oldCt == 1) && (newCt != 1) && (BottomPorts[0].Label == null))
            {
                //If need a 1st port lable...
                NodePortLabel label = new NodePortLabel();
                label.Visible = true;
                label.TextColor = NodePort.LogicLabelColor;
                label.SetVertical();
                label.Text = "1";
                BottomPorts[0].Label = label;
                Norvivex.Creator.Nodes.Routes.LogicRouteManager.Instance.SetSuitableLabelBounds(BottomPorts[0], label.Text, this);
                Add(label);
            }
            else if ((oldCt == 1) && (newCt != 1) && (BottomPorts[0].Label != null))
            {
                // A label that already exists but is empty is given "1", so port 0 always shows
                // its channel number in multi-channel mode.
                if (BottomPorts[0].Label.Text.Equals(string.Empty))
                {
                    BottomPorts[0].Label.Text = "1";
                }
                BottomPorts[0].Label.SetVertical();
                Norvivex.Creator.Nodes.Routes.LogicRouteManager.Instance.SetSuitableLabelBounds(BottomPorts[0], BottomPorts[0].Label.Text, this);
            }

            // With an unchanged count, only the label changes above take effect.
            if (oldCt == newCt)
            {
                return;
            }

            if (newCt > oldCt)
            {
                CreateMatchingProperties(oldCt, newCt);
                CreateMatchingPortLabels(oldCt, newCt);
            }
            else
            {
                // Shrinking only drops the surplus properties here. Example: 4 to 2 removes
                // "label3" and "label4", while the ports stay until ReduceChannelCount removes
                // them.
                for (int i = newCt + 1; i <= oldCt; i++)
                {
                    CreatorProperty prop = GetProperty(PropLabel + i);
                    if (prop != null)
                    {
                        Properties.Remove(prop);
                    }
                }
            }
        }

        public void BumpChannelCount(int value)
        {
            int newCt = value;
            SetChannelCount(newCt);
            // Recomputes bounds a second time so that ports and labels created inside
            // SetChannelCount are included.
            UpdateBoxObjectsBounds();
        }

        public void ReduceChannelCount(int value)
        {
            int oldCt = channelCount;

            int newCt = value;
            SetChannelCount(newCt);
            // Keeps the port configuration count in step with the new channel count.
            NodeInfo.BottomPortInfo.Count = newCt;

            // The kept ports are copied out first because BottomPorts is cleared below. Example: 4
            // to 2 keeps ports 0 and 1, then removes ports 2 and 3 and their labels from the node.
            NodePortCollection keepOnlyNew = new NodePortCollection(PortAlign.BOTTOM);

            for (int i = 0; i < newCt; i++)
            {
                keepOnlyNew.Add(BottomPorts[i]);
            }

            // This runs before Clear, because it looks up the ports to drop by index in the old
            // collection.
            for (int i = newCt; i < oldCt; i++)
            {
                Remove(BottomPorts[i].Label);
                Remove(BottomPorts[i]);
            }

            BottomPorts.Clear();

            for (int i = 0; i < keepOnlyNew.Count; i++)
            {
                BottomPorts.Add(keepOnlyNew[i]);
            }

            UpdateBoxObjectsBounds();
        }

        public int GetChannelCount()
        {
            return channelCount;
        }

        public void SetLogicPortActivity(int index, bool active)
        {
            // Indexes past the last port are ignored.
            if (BottomPorts.Count > index)
            {
                BottomPorts[index].IndicatorActive = active;
            }
        }

        private void CreateMatchingPortLabels(int oldCt, int newCt)
        {
            int newItems = newCt - oldCt;
            Norvivex.Creator.Config.PortInfo portInfo = NodeInfo.BottomPortInfo;
            // The config count is updated before CreatePort so that new ports are built against
            // the enlarged port info.
            NodeInfo.BottomPortInfo.Count = newCt;

            for (int i = 0, position = oldCt; i < newItems; i++, position++)
            {
                NodePort newPort = null;

                // Reuses a port that already sits at this position and creates and attaches one
                // only when the collection is too short.
                if (BottomPorts.Count <= position)
                {
                    newPort = CreatePort(portInfo, position);
                    BottomPorts.Add(newPort);
                    Add(newPort);
                }
                else
                {
                    newPort = BottomPorts[position];
                }

                if (newPort.Label == null)
                {
                    NodePortLabel label = new NodePortLabel();
                    label.Visible = true;
                    label.TextColor = NodePort.LogicLabelColor;
                    BottomPorts[position].Label = label;
                }

                if (newPort.Label != null)
                {
                    //Change the text after creating the label to prevent scaling errors in hosting box.
                    newPort.Label.SetVertical();
                    // Labels are 1-based, so the port at position 2 shows "3".
                    newPort.Label.Text = (position + 1) + "";
                    newPort.Label.TextColor = NodePort.LogicLabelColor;
                    Norvivex.Creator.Nodes.Routes.LogicRouteManager.Instance.SetSuitableLabelBounds(BottomPorts[position], newPort.Label.Text, this);
                    Add(newPort.Label);
                }
            }
        }

        private void CreateMatchingProperties(int oldCt, int newCt)
        {
            string preString = PreString;
            string firstSrcInitLabel = PropLabel + 1;
            // Every new property is cloned from the channel-1 property. Without it nothing is
            // created and only a console message is written.
            CreatorProperty firstProp = GetProperty(PropLabel + 1);
            if (firstProp == null)
            {
                System.Console.Write("LogicRouteRx.CreateMatchingProperties: Premature call. No properties yet to clone." + System.Environment.NewLine);
                return;
            }

            for (int i = oldCt + 1; i <= newCt; i++)
            {
                string propName = PropLabel + i;
                string pass = i + "";
                // Existing properties are left untouched, so repeated growth does not create
                // duplicates.
                if (GetProperty(propName) == null)
                {
                    Norvivex.Creator.Config.CreatorPropertyInfo clonedInfo = firstProp.Info.Clone(firstSrcInitLabel, propName);
                    // Every "1" in the display name is replaced with the channel number, so "Label
                    // 1" becomes "Label 3" for channel 3.
                    clonedInfo.DisplayName = firstProp.DisplayName.Replace("1", pass);
                    CreatorProperty newProp = NodeProperty.CreateInstance(this, clonedInfo);
                    if (newProp != null)
                    {
                        // The initial value is PreString followed by the channel number, and the
                        // property's events are rebound after it is added to this node.
                        newProp.SetValue(preString + i);
                        AddClonedProperty(newProp);
                        RebindPropertyEvents((NodeProperty)newProp);
                    }
                    else
                    {
                        System.Console.Write("CreateMatchingProperties: Attempt to CreateInstance of " + propName + " failed." + System.Environment.NewLine);
                    }
                }
            }
        }

        protected override CreatorProperty FindSrcInitProp(int index)
        {
            // Maps a source-init index to its channel property, so index 2 finds "label2".
            return FindProperty(Properties, PropLabel + index);
        }

        protected override string MakeSrcInitPrefixMsgContents(CreatorProperty prop, int index, int linkNumber)
        {
            // The prefix comes from the master LogicRouteRx's first source-init input, not from
            // the prop or index passed in. With no master or no inputs it returns an empty string.
            LogicRouteRx owner = LogicRouteManager.Instance.GetMasterRx(this);
            if (owner == null)
            {
                return string.Empty;
            }

            IEnumerable<PropIndex> all = GetAllSrcInitInputs(owner);
            PropIndex propIndex = all.FirstOrDefault();
            if (propIndex == null)
            {
                return string.Empty;
            }

            return MakeSrcInitPrefix(propIndex.Node, propIndex.Prop, propIndex.Index, linkNumber);
        }

        protected override void Port_OnLinkConnected(object sender, NodePortEventArgs args)
        {
            // Ensure that only 1 signal goes from the RouteRx to the RouteTx.
            if (BottomPorts.Contains(args.OwnerPort) && args.FromPort != null && args.ToPort != null)
            {
                // OwnerPort is always the node the link is connected to. Link must be a source link. The node this is connected to can't have a destination/source link to us.
                if (args.OwnerPort == args.FromPort)
                {
                    // This node's side is the source, so the far port records the link as a source
                    // link. Otherwise the far port records it as a destination link.
                    args.ToPort.AddSourceLink(args.Link);
                }
                else
                {
                    args.FromPort.AddDestinationLink(args.Link);
                }
            }

            // Only directly-connected PSET-recall nodes are relevant in the case of RouteTx
            AbstractNode fromNode = args.Link.FromAbstractNode;
            AbstractNode toNode = args.Link.ToAbstractNode;

            if (fromNode == null || toNode == null)
            {
                // Not relevant
                return;
            }

            // Picks whichever end of the link is not this node.
            AbstractNode keepNode =
                fromNode.Equals(this) ? toNode : fromNode; // the other node involved

            if (keepNode is PsetRecallNode)
            {
                // Find the SerialIn that created the RouteRx which this is subscribing to.
                int portIx = args.FromPort.Index;
                int portIndex;
                AbstractNode owningNode;

                // Resolves this node's port to the node and port index that feed the master route,
                // so the check below runs only when that source is a Serialin.
                LogicRouteManager.Instance.GetSourceNodeAndPortIndex(this, portIx, out owningNode, out portIndex);
                if (owningNode is Serialin)
                {
                    //Test for cloned port...

                    Serialin serIn = owningNode as Serialin;

                    NodePort port = serIn.GetBottomPort(portIndex);
                    if (port == null)
                    {
                        return;
                    }

                    // Copied to a list because RemoveLink below changes the port's link collection
                    // during the loop.
                    ICollection<GraphLink> links = port.Links.OfType<GraphLink>().ToList();

                    foreach (GraphLink link in links)
                    {
                        AbstractNode toLinkNode = link.ToAbstractNode;
                        AbstractNode fromLinkNode = link.FromAbstractNode;

                        if (toLinkNode == null || fromLinkNode == null)
                        {
                            continue;
                        }

                        AbstractNode saveNode = fromLinkNode.Equals(serIn) ? toLinkNode : fromLinkNode;
                        LogicRouteRx rx = saveNode as LogicRouteRx;
                        // Only links between the Serialin and this node's master LogicRouteRx are
                        // processed.
                        if (rx == null || rx != LogicRouteManager.Instance.GetMasterRx(this))
                        {
                            continue;
                        }

                        NodePort fromNOdePort = link.ToNodePort;

                        if (fromNOdePort == null || link.FromNodePort == null)
                        {
                            continue;
                        }

                        bool testActive = link.FromNodePort.Visible;
                        bool testFlow = fromNOdePort.Visible;

                        // The link is removed from its To port and, if no longer present, added
                        // back as a source link.
                        fromNOdePort.RemoveLink(link);

                        if (!fromNOdePort.SourceLinks.Contains(link))
                        {
                            link.ToNodePort.AddSourceLink(link);
                        }

                        // The link is shown and printed only when the ports at both of its ends
                        // are visible.
                        link.Visible = testActive && testFlow;
                        link.Printable = testActive && testFlow;
                    }
                }
            }

            // The base handler runs last, after the port registrations above.
            base.Port_OnLinkConnected(sender, args);
        }

        protected override void Port_OnLinkRemoved(object sender, NodePortEventArgs args)
        {
            // Enforce direct route tx to serial in.
            if (BottomPorts.Contains(args.OwnerPort) && (args.FromPort != null) && (args.ToPort != null) && !(args.Link.ToAbstractNode is LogicRouteRx))
            {
                // OwnerPort is always the node the link is connected to. Link must be a source link. The node this is connected to can't have a destination/source link to us.
                if (args.OwnerPort == args.FromPort)
                {
                    args.ToPort.RemoveLink(args.Link);
                }
                else
                {
                    args.FromPort.RemoveLink(args.Link);
                }
            }
            base.Port_OnLinkRemoved(sender, args);
        }

        #endregion PortObject override methods

        public override void SerializeNetListTriggerActionLink(NetworkNode ownerDsp, int linkNumber, CreatorProperty property, IEnumerable<ICreatorObject> srcOwnerObjects, Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet parameterSet, bool noMT, AddStringItemDelegate action, AddStringItemDelegate linktable, AddStringItemDelegate trigger, ref int triggerCount, ref int triggerNumber)
        {
            // Because RouteTX is a channel multiplier, it can never be treated as a logic linkable
            throw new NotSupportedException("This function should never be called on a LogicRouteTx");
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // No menu is built for a node that is not in a view.
            if (View == null)
            {
                return null;
            }

            ContextMenu contextMenu = new ContextMenu();
            MenuItemEx renameMenuItem = new MenuItemEx("Rename", OnMenuRename, Shortcut.F2);
            MenuItemEx deleteMenuItem = new MenuItemEx("Delete", OnMenuDelete, Shortcut.Del);
            MenuItemEx divider = new MenuItemEx("-", null, Shortcut.None);
            MenuItemEx cutMenuItem = new MenuItemEx("Cut", OnMenuCut, Shortcut.CtrlX);
            MenuItemEx copyMenuItem = new MenuItemEx("Copy", OnMenuCopy, Shortcut.CtrlC);
            MenuItemEx duplicateMenuItem = new MenuItemEx("Duplicate", OnMenuDuplicate, Shortcut.CtrlD);
            MenuItemEx divider2 = new MenuItemEx("-", null, Shortcut.None);
            MenuItemEx bringToFront = new MenuItemEx("Bring To Front", OnMenuBringToFront, Shortcut.CtrlF);
            MenuItemEx sendToBack = new MenuItemEx("Send To Back", OnMenuSendToBack, Shortcut.CtrlB);

            contextMenu.MenuItems.Add(renameMenuItem);
            contextMenu.MenuItems.Add(deleteMenuItem);
            contextMenu.MenuItems.Add(divider);
            contextMenu.MenuItems.Add(cutMenuItem);
            contextMenu.MenuItems.Add(copyMenuItem);
            contextMenu.MenuItems.Add(duplicateMenuItem);
            contextMenu.MenuItems.Add(divider2);
            contextMenu.MenuItems.Add(bringToFront);
            contextMenu.MenuItems.Add(sendToBack);

            deleteMenuItem.Icon = Global.GetDeleteIcon().ToBitmap();

            // From the graph view, Delete and Copy follow the view's command state, which depends
            // on the selection; otherwise they follow this node's own checks.
            bool canDelete = fromGraphView ? View.CanCommandDelete() : CanDelete();
            bool canCopy = fromGraphView ? View.CanCommandCopy() : CanCopy();
            bool isOnline = Norvivex.Creator.General.IDEForm.Instance.IsOnline;

            // Rename, Cut and Copy depend only on the offline state, while Delete stays available
            // online whenever deletion is allowed.
            renameMenuItem.Enabled = !isOnline;
            cutMenuItem.Enabled = !isOnline;
            copyMenuItem.Enabled = !isOnline;
            duplicateMenuItem.Enabled = !isOnline;
            deleteMenuItem.Enabled = canDelete;
            // Duplicate depends on both the online check made earlier and whether copying is
            // allowed.
            duplicateMenuItem.Enabled = !isOnline && canCopy;

            return contextMenu;
        }

        public void CustomizeAppearance()
        {
            // Applies the same single-channel rule as SetChannelCount, so that a node left at one
            // channel shows no label on port 0.
            if ((channelCount == 1) && (BottomPorts[0].Label != null))
            {
                Remove(BottomPorts[0].Label);
                BottomPorts[0].Label = null;
            }

            UpdateBoxObjectsBounds();
        }

        public void UpdateBlockLabelText()
        {
            // The text is assigned only when it differs from LabelString.
            string desiredLabel = LabelString;
            if (Label.Text.Equals(desiredLabel))
            {
                return;
            }
            Label.Text = desiredLabel;
        }
    }

    public static class ISoIPIOCommunicationHelper
    {
        public static ISoIPIOCommunication Convert(object target)
        {
            // Returns null for a null target, a target that does not implement the interface, or
            // one whose NeedsIO() is false.
            ISoIPIOCommunication ioComm = target as ISoIPIOCommunication;
            if ((ioComm != null) && ioComm.NeedsIO())
            {
                return ioComm;
            }

            return null;
        }
    }
}
