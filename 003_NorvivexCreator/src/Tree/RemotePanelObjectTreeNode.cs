/*
 * Builds the tree node for a remote panel object, with children that depend on the kind of the
 * source panel object. For a Group it adds a grouping property subtree and the remote properties,
 * and keeps them in step with add and remove events. These come from the parameter set's group
 * snapshot when the owner is a ParameterSet, and from the group itself otherwise. For a PanelList
 * it shows the selected parameter set as a first child, can instead list parameter-set labels, and
 * refreshes the selection line on IDE file and parameter-set events. Label or index changes redraw
 * the text, and Delete removes the remote object from its owner.
 */
using Norvivex.Creator.Properties;
using IDE.Menus;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using MessageBox = System.Windows.MessageBox;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Tree
{
    public class RemotePanelObjectTreeNode : RemotePropertyTreeHelper
    {
        /// <summary>
        /// Stays -1 unless the constructor copies a limit from the create props.
        /// RebuildPsetsSubNodes passes it to CreateTreeProps.ComputeMax.
        /// </summary>
        private readonly int _limitPanelListSubValCount = -1;

        public RemotePanelObjectTreeNode(RemotePanelObject remotePanelObject, CreateTreeProps createProps = null)
            : base(remotePanelObject.OwnerObject)
        {
            // This must be set before CreateTreeText on the next line, which reads SrcPanelObject
            // through it.
            OwnerRemotePanelObject = remotePanelObject;
            Text = CreateTreeText();
            AllowDrag = false;
            AllowDrop = false;
            Cleanable = false;
            Openable = false;
            AllowDoubleClick = true;
            if (remotePanelObject.SrcPanelObject is Group)
            {
                var group = remotePanelObject.SrcPanelObject as Group;
                // With a parameter-set owner, the group's values come from that set's snapshot.
                // The node then listens to the set's snapshot events instead of the group's own
                // property events.
                if (remotePanelObject.OwnerObject is ParameterSet)
                {
                    var pset = remotePanelObject.OwnerObject as ParameterSet;
                    var groupSnapshotObject = pset.GetGroupSnapshotObject(group);
                    if (groupSnapshotObject != null)
                    {
                        // Returns null when the snapshot's grouping type is None, and then no
                        // Property child is added.
                        var prop = CreateSnapshotGroupPropertyTreeNode(groupSnapshotObject);
                        if (prop != null)
                        {
                            Nodes.Add(prop);
                        }

                        foreach (var rem in groupSnapshotObject.GetSnapshotRemoteProperties())
                        {
                            AddRemotePropertyTreeNode(rem);
                        }
                    }

                    pset.SnapshotRemoteObjectAdded += OnSnapshotRemoteObjectAdded;
                    pset.SnapshotRemoteObjectRemoved += OnSnapshotRemoteObjectRemoved;
                }
                else
                {

                    var gptn = group.CreateGroupPropertyTreeNode();
                    if (gptn != null)
                    {
                        Nodes.Add(gptn);
                    }

                    foreach (var rem in group.GetRemoteProperties())
                    {
                        AddRemotePropertyTreeNode(rem);
                    }

                    group.RemotePropertyAdded += OnRemotePropertyAdded;
                    group.RemotePropertyRemoved += OnRemotePropertyRemoved;
                }
            }
            else if (remotePanelObject.SrcPanelObject is PanelList)
            {
                var panel = remotePanelObject.SrcPanelObject as PanelList;
                // -1 means no selection. It changes only when the owner is a ParameterSet that has
                // a "selection" property.
                var index = -1;
                if (remotePanelObject.OwnerObject is ParameterSet)
                {
                    foreach (var prop in remotePanelObject.OwnerObject.GetRemoteProperties(panel))
                    {
                        if (prop.Name.Equals("selection"))
                        {
                            // The value is unboxed as int, so it must be stored as a boxed int.
                            index = (int)prop.GetValue();
                            break;
                        }
                    }
                }

                // The selection is 1-based: index 3 reads ProjectParamSets[2] and shows Selection:
                // Param. Set 3: "label". A value of 0 or -1 shows no selection line.
                if (index > 0)
                {
                    var set = IDEForm.Instance.ProjectParamSets[index - 1];
                    var text = "Selection: Param. Set " + index + ": \"" + set.LabelString + "\"";
                    // This logic matches UpdateSelectorTree, which rewrites or removes the first
                    // child later on.
                    if (Nodes.Count == 0)
                    {
                        Nodes.Add(text);
                    }
                    else
                    {
                        Nodes[0].Text = text;
                    }
                }
                else if (Nodes.Count > 0)
                {
                    Nodes.RemoveAt(0);
                }

                // RebuildPsetsSubNodes clears every child, including the selection line just
                // added, and then lists the parameter-set labels.
                if (createProps != null && createProps.ShowPanelListSubVals)
                {
                    _limitPanelListSubValCount = createProps.LimitPanelListSubValCount;
                    RebuildPsetsSubNodes();
                    panel.PsetsChanged += OnPanelListPsetsChanged;
                }

                // Unsubscribing first means this node is attached to each IDE event at most once.
                IDEForm.Instance.ProjectFileOpened -= UpdateSelectorTrees;
                IDEForm.Instance.ProjectFileOpened += UpdateSelectorTrees;
                IDEForm.Instance.ModelFileOpened -= UpdateSelectorTrees;
                IDEForm.Instance.ModelFileOpened += UpdateSelectorTrees;
                IDEForm.Instance.ProjectParamSets.ParameterSetRemoved -= UpdateSelectorTrees;
                IDEForm.Instance.ProjectParamSets.ParameterSetRemoved += UpdateSelectorTrees;
            }

            if(OwnerRemotePanelObject != null)
            {
                OwnerRemotePanelObject.SrcPanelObject.LabelValueChanged += LabelValueChanged;
                // Index changes reuse the label handler because the tree text includes both the
                // index and the label.
                OwnerRemotePanelObject.SrcPanelObject.IndexValueChanged += LabelValueChanged;
            }
        }

        public RemotePanelObject OwnerRemotePanelObject
        {
            get;
            private set;
        }

        public override bool CanMove()
        {
            // Moving is allowed only under a CreatorPropertyTreeNode parent that permits movable
            // child trees.
            return Parent is CreatorPropertyTreeNode && ((CreatorPropertyTreeNode)Parent).CanMovableChildTree();
        }

        public override void DoubleClick()
        {
            // A double-click is forwarded to the parent, but only when the parent accepts
            // double-clicks.
            if (Parent is CreatorTreeNode)
            {
                var node = (CreatorTreeNode)Parent;
                if (node.AllowDoubleClick)
                {
                    node.DoubleClick();
                }
            }
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // The Delete key goes through OnDelete, the same path as the context menu, so
            // CanDelete governs both.
            var key = e.KeyData;
            if (key == Keys.Delete)
            {
                OnDelete(this, EventArgs.Empty);
            }
        }

        public override void ShowContextMenu(Control sender, Point pos)
        {
            if (!AllowContextMenu)
            {
                return;
            }

            var contextMenu = new System.Windows.Forms.ContextMenu();

            var deleteMenu = new MenuItemEx("Delete", OnDelete, Shortcut.Del);
            deleteMenu.Icon = Global.GetDeleteIcon().ToBitmap();
            contextMenu.MenuItems.Add(deleteMenu);
            // When deletion is not allowed, the item is still shown but disabled.
            deleteMenu.Enabled = CanDelete();
            contextMenu.Show(sender, pos);
        }

        protected override RemoteNodeTreeNode CreateRemoteNodeTreeNode(ICreatorObject remoteOwnerObject, AbstractNode srcNode)
        {
            // Children are made non-deletable, so deletion from this part of the tree acts only on
            // the remote panel object as a whole.
            var node = base.CreateRemoteNodeTreeNode(remoteOwnerObject, srcNode);
            if (node != null)
            {
                node.Deletable = false;
            }

            return node;
        }

        protected override CreatorTreeNode CreateRemotePropertyTreeNode(RemoteProperty remoteProperty, AbstractNode srcNode = null)
        {
            // Same as for node children: remote property children cannot be deleted on their own.
            var node = base.CreateRemotePropertyTreeNode(remoteProperty);
            if (node != null)
            {
                node.Deletable = false;
            }

            return node;
        }

        protected override string CreateTreeText()
        {
            var panelObject = OwnerRemotePanelObject.SrcPanelObject;
            // Example: title "Fader", index 4 and label "Main" give Fader 4: "Main".
            return panelObject.TitleString + " " + panelObject.Index + ": \"" + panelObject.LabelString + "\"";
        }

        private bool CanDelete()
        {
            // Deletion is refused while the IDE is online, and also when Deletable is off.
            if (!Deletable || IDEForm.Instance.IsOnline)
            {
                return false;
            }

            return true;
        }

        private CreatorTreeNode CreateSnapshotGroupPropertyTreeNode(GroupSnapshotObject groupSnapshotObject)
        {
            // The grouping value is unboxed as Group.GroupType. A type of None produces no
            // Property subtree.
            if (groupSnapshotObject == null || (Group.GroupType)groupSnapshotObject.GroupingType.GetValue() == Group.GroupType.None)
            {
                return null;
            }

            var node = new CreatorTreeNode("Property");
            if ((Group.GroupType)groupSnapshotObject.GroupingType.GetValue() != Group.GroupType.None)
            {
                var typeNode = new RemotePanelObjectPropertyTreeNode(groupSnapshotObject.GroupingType);
                node.Nodes.Add(typeNode);
            }

            if (groupSnapshotObject.Level != null)
            {
                // Level appears for Both or Fader, Mute for Both or Mute, and Selector only for
                // Selector. Example: type Fader with a Level gives the children GroupingType and
                // Level.
                if ((Group.GroupType)groupSnapshotObject.GroupingType.GetValue() == Group.GroupType.Both ||
                    (Group.GroupType)groupSnapshotObject.GroupingType.GetValue() == Group.GroupType.Fader)
                {
                    var levelNode = new RemotePanelObjectPropertyTreeNode(groupSnapshotObject.Level);
                    node.Nodes.Add(levelNode);
                }
            }

            if (groupSnapshotObject.Mute != null)
            {
                if ((Group.GroupType)groupSnapshotObject.GroupingType.GetValue() == Group.GroupType.Both ||
                    (Group.GroupType)groupSnapshotObject.GroupingType.GetValue() == Group.GroupType.Mute)
                {
                    var muteNode = new RemotePanelObjectPropertyTreeNode(groupSnapshotObject.Mute);
                    node.Nodes.Add(muteNode);
                }
            }

            if (groupSnapshotObject.Selector != null)
            {
                if ((Group.GroupType)groupSnapshotObject.GroupingType.GetValue() == Group.GroupType.Selector)
                {
                    var selNode = new RemotePanelObjectPropertyTreeNode(groupSnapshotObject.Selector);
                    node.Nodes.Add(selNode);
                }
            }

            return node;
        }

        private void LabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // Changes raised for any other object than this node's source panel object are
            // ignored.
            if (args == null || args.OwnerObject != OwnerRemotePanelObject.SrcPanelObject)
            {
                return;
            }

            // Once the tree view is gone, the handler detaches itself from the label event instead
            // of redrawing.
            if(TreeView == null || TreeView.IsDisposed)
            {
                OwnerRemotePanelObject.SrcPanelObject.LabelValueChanged -= LabelValueChanged;
            }
            else
            {
                UpdateTreeText();
            }
        }

        private void OnDelete(object sender, EventArgs args)
        {
            if (!CanDelete())
            {
                return;
            }

            // This acts on the owner's model. Any change to the tree follows from the owner's own
            // handling.
            OwnerRemotePanelObject.OwnerObject.RemoveRemoteObject(OwnerRemotePanelObject);
        }

        private void OnPanelListPsetsChanged(object sender, EventArgs args)
        {
            RebuildPsetsSubNodes();
        }

        private void OnRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
            {
                return;
            }

            // The cast assumes the event's owner object is a PanelObject. Both group events are
            // detached from it once the tree view is gone.
            if (TreeView == null || TreeView.IsDisposed)
            {
                ((PanelObject)args.OwnerObject).RemotePropertyAdded -= OnRemotePropertyAdded;
                ((PanelObject)args.OwnerObject).RemotePropertyRemoved -= OnRemotePropertyRemoved;
            }
            else
            {
                AddRemotePropertyTreeNode(args.RemoteProperty);
            }
        }

        private void OnRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
            {
                return;
            }

            if (TreeView == null || TreeView.IsDisposed)
            {
                ((PanelObject)args.OwnerObject).RemotePropertyRemoved -= OnRemotePropertyRemoved;
            }
            else
            {
                RemoveRemotePropertyTreeNode(args.RemoteProperty);
            }
        }

        private void OnSnapshotRemoteObjectAdded(object sender, SnapshotRemoteObjectEventArgs args)
        {
            if (args == null || args.SnapshotRemoteObject == null)
            {
                return;
            }

            // With no live tree view, both snapshot subscriptions on the sending parameter set are
            // dropped and nothing is added.
            if (TreeView == null || TreeView.IsDisposed)
            {
                if (args.OwnerObject is ParameterSet)
                {
                    ((ParameterSet)args.OwnerObject).SnapshotRemoteObjectAdded -= OnSnapshotRemoteObjectAdded;
                    ((ParameterSet)args.OwnerObject).SnapshotRemoteObjectRemoved -= OnSnapshotRemoteObjectRemoved;
                }

                return;
            }

            if (args.SnapshotRemoteObject is SnapshotRemoteProperty)
            {
                var property = args.SnapshotRemoteObject as SnapshotRemoteProperty;
                // The filter keeps snapshot properties of other panel objects in the same
                // parameter set out of this node.
                if (OwnerRemotePanelObject.SrcPanelObject == property.OwnerObject)
                {
                    AddRemotePropertyTreeNode(property);
                }
            }
        }

        private void OnSnapshotRemoteObjectRemoved(object sender, SnapshotRemoteObjectEventArgs args)
        {
            if (args == null || args.SnapshotRemoteObject == null)
            {
                return;
            }

            if (TreeView == null || TreeView.IsDisposed)
            {
                if (args.OwnerObject is ParameterSet)
                {
                    ((ParameterSet)args.OwnerObject).SnapshotRemoteObjectRemoved -= OnSnapshotRemoteObjectRemoved;
                }

                return;
            }

            if (args.SnapshotRemoteObject is SnapshotRemoteProperty)
            {
                var property = args.SnapshotRemoteObject as SnapshotRemoteProperty;
                // Only snapshot properties of this node's source panel object are removed,
                // mirroring the add handler.
                if (OwnerRemotePanelObject.SrcPanelObject == property.OwnerObject)
                {
                    RemoveRemotePropertyTreeNode(property);
                }
            }
        }

        private void RebuildPsetsSubNodes()
        {
            // Clearing removes every child, including any selection line. Each remaining entry
            // becomes a plain node carrying a parameter-set label.
            Nodes.Clear();

            var psets = ((PanelList)OwnerRemotePanelObject.SrcPanelObject).Psets;
            // The count comes from CreateTreeProps.ComputeMax, given the stored limit and the
            // number of psets. Take also stops at the array's length.
            var maxPsetsCount = CreateTreeProps.ComputeMax(_limitPanelListSubValCount, psets.Length);

            var psetsCount = psets.Take(maxPsetsCount);
            Nodes.AddRange(psetsCount.Select(x => new CreatorTreeNode(x.LabelString)).ToArray());
        }

        private void UpdateSelectorTree()
        {
            // OwnerObject is the owner passed to the base constructor, so the selection is
            // refreshed only for parameter-set owners.
            var set = OwnerObject as ParameterSet;
            if (set == null)
            {
                return;
            }

            var list = (PanelList)OwnerRemotePanelObject.SrcPanelObject;
            var index = -1;
            foreach (var prop in set.GetRemoteProperties(list))
            {
                if (prop.Name.Equals("selection"))
                {
                    index = (int)prop.GetValue();
                    break;
                }
            }

            // Same 1-based mapping as in the constructor: index 2 reads ProjectParamSets[1], and
            // values of 0 or below remove the first child.
            if (index > 0)
            {
                var newSet = IDEForm.Instance.ProjectParamSets[index - 1];
                var newText = "Selection: Param. Set " + index + ": \"" + newSet.LabelString + "\"";
                if (Nodes.Count == 0)
                {
                    Nodes.Add(newText);
                }
                else if (!Nodes[0].Text.Equals(newText))
                {
                    Nodes[0].Text = newText;
                }
            }
            else if (Nodes.Count > 0)
            {
                Nodes.RemoveAt(0);
            }
        }

        /// <summary>
        /// Adapts the parameterless refresh to the (sender, EventArgs) handler form shared by the
        /// three IDE events subscribed in the constructor.
        /// </summary>
        private void UpdateSelectorTrees(object sender, EventArgs e)
        {
            UpdateSelectorTree();
        }
    }
}
