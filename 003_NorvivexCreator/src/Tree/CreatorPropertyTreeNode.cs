/*
 * Builds the tree entries for a property and for the links that hang below it. A
 * CreatorPropertyTreeNode built with withRemote fills itself with entries for the property's
 * present remote properties and remote panel objects. It then subscribes to the property's add and
 * remove events so that later links appear or vanish under it, and these handlers do nothing once
 * the tree view is disposed. A drop onto it asks the property whether it can link the objects and
 * hands them to AddRemoteObject. RemoteNodeTreeNode shows the node that a link points into, and
 * RemotePropertyTreeNode shows one link, with Delete removing that link from its holder.
 */
using System;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Tree
{
    /// <summary>
    /// Tree entry of a property; with its links it shows the linked nodes, properties and panel
    /// objects below it and follows the property's link events.
    /// </summary>
    public class CreatorPropertyTreeNode : RemotePropertyTreeHelper
    {
        /// <summary>A node that shows the volume limits of a linked object below the property.</summary>
        public interface IAddLimitPropertyTree
        {
            VolumePropertyTreeNode MakeVolumePropertyTreeNode(CreatorProperty ownerProperty, object remoteObject);
        }

        /// <summary>A node whose property entries open on double click and may reorder their children.</summary>
        public interface IDoubleClickSubnodes
        {
            /// <summary>
            /// The constructor asks this once to set AllowDoubleClick; the property's owner object
            /// implements it, not the property itself.
            /// </summary>
            bool IsDoubleClick(CreatorProperty ownerProperty);
            /// <summary>
            /// CanMovableChildTree asks this on every call, so the answer is not fixed when the
            /// entry is built.
            /// </summary>
            bool MovableChildTree(CreatorProperty ownerProperty);
        }

        /// <summary>
        /// Null when the caller gave none, and CreateInstance never gives one; subclasses read it
        /// through CreateProps.
        /// </summary>
        private readonly CreateTreeProps createProps;

        public CreatorPropertyTreeNode(CreatorProperty ownerProperty, bool withRemote, CreateTreeProps createProps = null)
            : base(ownerProperty)
        {
            this.createProps = createProps;
            // The base constructor has already set OwnerObject, so CreateTreeText can read
            // OwnerProperty here.
            Text = CreateTreeText();
            AllowDrag = false;
            // A null property, or an owner without IDoubleClickSubnodes, leaves double click off.
            IDoubleClickSubnodes doubleClick = OwnerNodeOf(ownerProperty) as IDoubleClickSubnodes;
            AllowDoubleClick = doubleClick != null && doubleClick.IsDoubleClick(ownerProperty);
            // Without withRemote the entry stays a leaf and hooks no events.
            if (!withRemote || ownerProperty == null)
                return;

            // Entries for the links present now; links added later arrive through the events
            // hooked below.
            foreach (RemoteProperty remote in ownerProperty.GetRemoteProperties())
            {
                AddRemotePropertyTreeNode(remote);
            }
            foreach (RemotePanelObject remote in ownerProperty.GetRemotePanelObjects())
            {
                AddRemotePanelObjectTreeNode(remote);
            }
            // The property's events keep a reference to this entry, which is why each handler
            // checks TreeIsGone.
            ownerProperty.RemotePropertyAdded += OnRemotePropertyAdded;
            ownerProperty.RemotePropertyRemoved += OnRemotePropertyRemoved;
            ownerProperty.RemotePanelObjectAdded += OnRemotePanelObjectAdded;
            ownerProperty.RemotePanelObjectRemoved += OnRemotePanelObjectRemoved;
        }

        public static CreatorTreeNode CreateInstance(CreatorProperty ownerProperty)
        {
            // A property hidden from the tree (BrowsableTree false) gets no entry at all, and the
            // caller receives null.
            if (ownerProperty == null || !ownerProperty.BrowsableTree)
                return null;
            return new CreatorPropertyTreeNode(ownerProperty, true);
        }

        public CreatorProperty OwnerProperty
        {
            get { return OwnerObject as CreatorProperty; }
        }

        /// <summary>The number at the end of the property's name (the control it belongs to), or -1.</summary>
        public int ControlIndex
        {
            get
            {
                string name = OwnerProperty != null ? OwnerProperty.Name : null;
                if (string.IsNullOrEmpty(name))
                    return -1;
                int start = name.Length;
                // Example: for the name "Gain12" start walks back over '2' and '1' to 4,
                // Substring(4) is "12" and the result is 12. For "Gain" start stays at 4, the
                // length, so the result is -1.
                while (start > 0 && char.IsDigit(name[start - 1]))
                    start--;
                int index;
                // A digit run too long for an int fails TryParse and also gives -1.
                return start < name.Length && int.TryParse(name.Substring(start), out index) ? index : -1;
            }
        }

        protected CreateTreeProps CreateProps
        {
            get { return createProps; }
        }

        private static ICreatorObject OwnerNodeOf(CreatorProperty property)
        {
            return property != null ? property.OwnerObject : null;
        }

        protected override string CreateTreeText()
        {
            if (OwnerProperty == null)
                return string.Empty;
            // TreeText wins over Name, and when both are null the text is empty, never null.
            return OwnerProperty.TreeText ?? OwnerProperty.Name ?? string.Empty;
        }

        /// <summary>Whether the links below this entry may be reordered by dragging.</summary>
        public bool CanMovableChildTree()
        {
            IDoubleClickSubnodes doubleClick = OwnerNodeOf(OwnerProperty) as IDoubleClickSubnodes;
            return doubleClick != null && doubleClick.MovableChildTree(OwnerProperty);
        }

        public override bool CanDrop(ICreatorObject[] objects)
        {
            // A read-only property refuses every drop, whatever CanLink would answer.
            return OwnerProperty != null && !OwnerProperty.ReadOnly && OwnerProperty.CanLink(objects);
        }

        public override void DropObject(ICreatorObject[] objects)
        {
            // CanDrop is not checked again here; CreatorTreeView calls this only after CanDrop
            // returned true.
            if (OwnerProperty != null)
                OwnerProperty.AddRemoteObject(objects);
        }

        private bool TreeIsGone
        {
            // An entry not yet in a tree (TreeView null) counts as alive, so its handlers still
            // change its children.
            get { return TreeView != null && TreeView.IsDisposed; }
        }

        protected virtual void OnRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            // Events without args or without a link are ignored, as is every event once the view
            // is disposed.
            if (args != null && args.RemoteProperty != null && !TreeIsGone)
                AddRemotePropertyTreeNode(args.RemoteProperty);
        }

        protected virtual void OnRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            if (args != null && args.RemoteProperty != null && !TreeIsGone)
                RemoveRemotePropertyTreeNode(args.RemoteProperty);
        }

        protected virtual void OnRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
        {
            if (args != null && args.RemotePanelObject != null && !TreeIsGone)
                AddRemotePanelObjectTreeNode(args.RemotePanelObject);
        }

        protected virtual void OnRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
        {
            if (args != null && args.RemotePanelObject != null && !TreeIsGone)
                RemoveRemotePanelObjectTreeNode(args.RemotePanelObject);
        }
    }

    /// <summary>
    /// Tree entry of a node (or its device) below a property or panel object that a property of
    /// the node is linked to.
    /// </summary>
    public class RemoteNodeTreeNode : CreatorTreeNode
    {
        public RemoteNodeTreeNode(ICreatorObject remoteOwnerObject, Nodes.AbstractNode srcNode)
            : base(srcNode)
        {
            // Kept apart from OwnerObject: the entry shows the node, while the link belongs to
            // this holder.
            RemoteOwnerObject = remoteOwnerObject;
            Text = CreateTreeText();
            AllowDrop = false;
            AllowDrag = false;
            // Neither Delete nor a rebuild of the tree removes this entry.
            Cleanable = false;
            Deletable = false;
        }

        /// <summary>The object that holds the link (a property, group or parameter set).</summary>
        public ICreatorObject RemoteOwnerObject { get; private set; }

        public Nodes.AbstractNode SrcNode
        {
            get { return OwnerObject as Nodes.AbstractNode; }
        }

        protected override string CreateTreeText()
        {
            if (SrcNode == null)
                return string.Empty;
            // Example: the title Mixer and the label Main give Mixer: "Main"; a null title leaves
            // just "Main" in quotes, and a null label leaves the title alone.
            string text = SrcNode.TitleString;
            if (SrcNode.LabelString != null)
                text = (text != null ? text + ": " : string.Empty) + "\"" + SrcNode.LabelString + "\"";
            return text ?? string.Empty;
        }
    }

    /// <summary>
    /// Tree entry of one linked node property, with its stored value.
    /// </summary>
    public class RemotePropertyTreeNode : CreatorTreeNode
    {
        public RemotePropertyTreeNode(RemoteProperty remoteProperty, Nodes.AbstractNode srcNode)
            : base(remoteProperty != null ? remoteProperty.SrcProperty : null)
        {
            OwnerRemoteProperty = remoteProperty;
            SrcNode = srcNode;
            Text = CreateTreeText();
            AllowDrop = false;
            AllowDrag = false;
        }

        public RemoteProperty OwnerRemoteProperty { get; private set; }
        public Nodes.AbstractNode SrcNode { get; private set; }

        protected override string CreateTreeText()
        {
            if (OwnerRemoteProperty == null)
                return string.Empty;
            // The node property's TreeText comes first, and the link's own Name is used when it is
            // null.
            string text = OwnerRemoteProperty.SrcProperty.TreeText ?? OwnerRemoteProperty.Name;
            // Snapshot links also show the value stored in the link, not the node property's
            // current value.
            if (OwnerRemoteProperty.LinkType.IsSnapshot())
                text += ": \"" + OwnerRemoteProperty.GetValueString() + "\"";
            return text;
        }

        /// <summary>Delete removes this link from the object that holds it.</summary>
        public override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // Deletable is true from the base constructor unless cleared; setting Handled stops
            // CreatorTreeView from passing the key on to the default handling.
            if (e.KeyCode == System.Windows.Forms.Keys.Delete && Deletable && OwnerRemoteProperty != null
                && OwnerRemoteProperty.OwnerObject != null)
            {
                OwnerRemoteProperty.OwnerObject.RemoveRemoteObject(OwnerRemoteProperty);
                e.Handled = true;
            }
        }
    }
}
