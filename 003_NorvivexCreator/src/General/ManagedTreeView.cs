/*
 * Extends the WinForms TreeView so that ManagedTreeNode items pass user actions on to the
 * ManagedObject they hold. The constructor wires mouse, keyboard, drag and check events. Each
 * handler first checks a view-level Supports flag and then the node's own flag. It then either
 * calls back into the node's OwnerObject (select, double click, drop) or runs a local open, delete
 * or rename chosen by the owner's type. Delete and rename stop while IDEForm.App.m_OnlineMode is
 * set. Static helpers search node collections by owner, property name or text, and swap subtrees
 * while keeping their expansion state.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Groups;
using Norvivex.Creator.ParameterSets;
using Norvivex.Creator.Customs;
using Norvivex.Creator.Timers;
using Norvivex.Creator.View;

using Northwoods.Go;
using Norvivex.Creator.Presets;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// Summary description for ManagedTreeView.
    /// </summary>
    public class ManagedTreeView : TreeView, ManagedObjectContainer, IContextMenu
    {
        #region Constructors

        /// <summary>
        /// Clears the image list inside a try block that only traces any exception, so construction
        /// goes on either way. The settings after it turn on drop support, keep the selection
        /// highlighted when focus leaves the control, and attach every handler this class uses.
        /// </summary>
        public ManagedTreeView()
        {
            try
            {
                ImageList = null;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }

            ShowLines = true;
            AllowDrop = true;
            HotTracking = true;
            HideSelection = false;

            // MouseUp is routed to OnMouseDownEvent, so the node under the pointer is selected and
            // any context menu appears when the button is released.
            MouseUp += new MouseEventHandler(OnMouseDownEvent);
            DoubleClick += new EventHandler(OnDoubleClickEvent);
            ItemDrag += new ItemDragEventHandler(OnItemDragEvent);
            AfterSelect += new TreeViewEventHandler(OnAfterNodeSelectEvent);
            DragDrop += new DragEventHandler(OnDragDropEvent);
            DragEnter += new DragEventHandler(OnDragEnterEvent);
            AfterCheck += new TreeViewEventHandler(OnAfterCheckNodeEvent);
            BeforeCheck += new TreeViewCancelEventHandler(OnBeforeCheckNodeEvent);
            KeyDown += new KeyEventHandler(OnKeyEvent);
        }

        /// <summary>
        /// Runs the parameterless constructor first so all handlers are attached, then stores the
        /// owner that OnAfterCheckNodeEvent notifies.
        /// </summary>
        public ManagedTreeView(ManagedObject owner)
            : this()
        {
            ownerObject = owner;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// When this is null, user check changes are not forwarded anywhere; OnAfterCheckNodeEvent
        /// returns before calling the owner.
        /// </summary>
        public ManagedObject OwnerObject
        {
            get { return ownerObject; }
            set { ownerObject = value; }
        }

        /// <summary>
        /// View-wide switch read at the start of the right-click path; when false, no menu of any
        /// kind is shown.
        /// </summary>
        public bool SupportsContextMenu
        {
            get { return supportsContextMenu; }
            set { supportsContextMenu = value; }
        }

        /// <summary>
        /// When false, right clicks skip the node owner's menu and the Preset special case, and use
        /// this view's own CreateContextMenu.
        /// </summary>
        public bool SupportsNodeContextMenu
        {
            get { return supportsNodeContextMenu; }
            set { supportsNodeContextMenu = value; }
        }

        /// <summary>
        /// Gate for OnDoubleClickEvent; the node's own SupportsDoubleClick must also be true.
        /// </summary>
        public bool SupportsDoubleClick
        {
            get { return supportsDoubleClick; }
            set { supportsDoubleClick = value; }
        }

        /// <summary>
        /// Gate for OnItemDragEvent; a drag starts only if this flag, the node's flag and a
        /// non-null owner all hold.
        /// </summary>
        public bool SupportsDrag
        {
            get { return supportsDrag; }
            set 
            { 
                supportsDrag = value;

            }
        }

        /// <summary>
        /// Gate for OnDragDropEvent only; OnDragOver feedback goes through CanDropData, which tests
        /// the target node's SupportsDrop but not this flag.
        /// </summary>
        public bool SupportsDrop
        {
            get { return supportsDrop; }
            set
            {
                supportsDrop = value;
            }
        }

        /// <summary>
        /// Delete from the menu or the Delete key runs only when both this flag and the node's
        /// SupportsDelete are true; SupportOpen and SupportRename pair with the node's flags in the
        /// same way.
        /// </summary>
        public bool SupportDelete
        {
            get { return supportDelete; }
            set { supportDelete = value; }
        }

        public bool SupportOpen
        {
            get { return supportOpen; }
            set { supportOpen = value; }
        }

        public bool SupportRename
        {
            get { return supportRename; }
            set { supportRename = value; }
        }

        public ManagedObjectDropMode DropMode
        {
            get { return dropMode; }
            set { dropMode = value; }
        }

        /// <summary>
        /// Gate for OnAfterNodeSelectEvent, which forwards a new selection to the selected node's
        /// owner.
        /// </summary>
        public bool SupportsAfterNodeSelect
        {
            get { return supportsAfterNodeSelect; }
            set { supportsAfterNodeSelect = value; }
        }

        public bool ShowParentInPath
        {
            get { return showParentInPath; }
            set { showParentInPath = value; }
        }

        #endregion Properties

        #region Protected Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Protected Event Handlers

        /// <summary>
        /// Selects the node under the pointer for every button. On a right click it picks a menu in
        /// this order: a Preset-only rule inside Preset trees, then the clicked node owner's menu,
        /// then this view's fallback menu.
        /// </summary>
        protected virtual void OnMouseDownEvent(object sender, MouseEventArgs e)
        {
            // GetNodeAt returns null over empty space, so assigning it clears the selection; the
            // menu and key handlers later act on SelectedNode.
            TreeNode selectedNode = GetNodeAt(e.X, e.Y);

            SelectedNode = selectedNode;

            if (e.Button == MouseButtons.Right)
            {
                // right mouse down

                if (!SupportsContextMenu)
                    return;

                // A right click on empty space shows nothing.
                if (selectedNode == null)
                    return;

                ContextMenu contextMenu = null;

                if (SupportsNodeContextMenu && (selectedNode is ManagedTreeNode))
                {
                    ManagedTreeNode mnode = (ManagedTreeNode)selectedNode;

                    // A node that turns menus off gets none at all, not even the fallback menu.
                    if (!mnode.SupportsContextMenu)
                        return;

                    // The node returned by ManagedTreeNode.GetSuperParentNode decides whether the
                    // Preset rule below applies.
                    TreeNode parentNode = ManagedTreeNode.GetSuperParentNode(mnode);
                    ManagedTreeNode parentManod = null;

                    if (parentNode != null && parentNode is ManagedTreeNode)
                            parentManod = (ManagedTreeNode)parentNode;

                    // Inside a tree whose super parent owns a Preset, only nodes that themselves
                    // own a Preset get a menu, taken from the owner. Every other node there
                    // returns without reaching the fallback menu.
                    if (parentManod != null && parentManod.OwnerObject is Preset)
                    {
                        if (mnode.OwnerObject is Preset)
                        {
                            contextMenu = ((IContextMenu)mnode.OwnerObject).CreateContextMenu(mnode);
                            if (contextMenu != null)
                                contextMenu.Show(this, new Point(e.X, e.Y));
                        }

                        return;
                    }

                    // An owner that does not implement IContextMenu leaves contextMenu null, so
                    // the view's fallback below is used.
                    if ((mnode.OwnerObject != null) && (mnode.OwnerObject is IContextMenu))
                        contextMenu = ((IContextMenu)mnode.OwnerObject).CreateContextMenu(mnode);
                }

                // Used when the owner supplied no menu or the node is not a ManagedTreeNode.
                if (contextMenu == null)
                    contextMenu = ((IContextMenu)this).CreateContextMenu(selectedNode);

                if (contextMenu == null)
                    return;

                // e.X and e.Y from MouseUp are already client coordinates of this control, which
                // is what Show(control, point) expects.
                contextMenu.Show(this, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Returns the ContextMenu already assigned to the control, or a new empty one when none is
        /// set, so the result is never null.
        /// </summary>
        protected virtual ContextMenu CreateDefaultContextMenu()
        {
            if (ContextMenu == null)
                return new ContextMenu();

            return ContextMenu;
        }

        /// <summary>
        /// Builds the view's fallback menu. GPI property nodes whose names start with one of three
        /// input prefixes get only Rename. Nodes tied to an AbstractNode get Open plus Delete, and
        /// every other ManagedTreeNode gets Delete. Any other item yields an empty menu rather than
        /// null.
        /// </summary>
        public virtual ContextMenu CreateContextMenu(object item)
        {
            ContextMenu contextMenu = new ContextMenu();

            if (item is ManagedTreeNode)
            {
                ManagedTreeNode node = (ManagedTreeNode)item;
                ManagedObject mobject = node.OwnerObject;

                // The PropertyName null check guards the StartsWith calls below; models with no
                // name skip the Rename branch.
                if( mobject is PropertyModel && ((PropertyModel)mobject).Node is GPI &&
                    ((PropertyModel)mobject).PropertyName != null )
                {
                    if( ((PropertyModel) mobject).PropertyName.StartsWith("Digital Control Input") ||
                        ((PropertyModel) mobject).PropertyName.StartsWith("Digital Up/Down") ||
                        ((PropertyModel) mobject).PropertyName.StartsWith("Analog Control Input") )
                    {
                         // The F2 shortcut on this item matches the F2 case handled in OnKeyEvent,
                         // so both routes end in DoRenameTreeNode.
                         ManagedMenuItem menuItem = new ManagedMenuItem("Rename", mobject, new EventHandler(OnRename), Shortcut.F2);

                        contextMenu.MenuItems.Add(menuItem);
                        // In online mode the item stays visible but disabled.
                        if (IDEForm.App.m_OnlineMode)
                            menuItem.Enabled = false;

                        // Returns early, so these GPI input entries never get Open or Delete.
                        return contextMenu;
                    }
                }

                // Open is offered only for AbstractNode owners or models targeting one, although
                // DoOpenTreeNode also handles ParameterSet, Group and Timer owners reached through
                // Enter.
                if (mobject is AbstractNode ||
                    (mobject is PropertyModel && ((PropertyModel)mobject).Target is AbstractNode))
                {
                    ManagedMenuItem menuItem = new ManagedMenuItem(
                        "Open", mobject, new EventHandler(OnOpenTreeNode));

                    contextMenu.MenuItems.Add(menuItem);
                }

                // Added for every ManagedTreeNode that reaches here, even one with a null owner;
                // DoDeleteTreeNode later returns for that case.
                ManagedMenuItem menuItemDelete = new ManagedMenuItem(
                    "Delete", mobject, new EventHandler(OnDeleteTreeNode));

                contextMenu.MenuItems.Add(menuItemDelete);
                // Same online-mode rule as Rename: shown but disabled.
                if (IDEForm.App.m_OnlineMode)
                    menuItemDelete.Enabled = false;
            }

            return contextMenu;
        }

        /// <summary>
        /// Menu handler that acts on SelectedNode, not on the object stored in the menu item. This
        /// works because the right click that opened the menu already selected the node.
        /// </summary>
        public void OnRename(object sender, EventArgs e)
        {
            if (sender is ManagedMenuItem)
            {
                if (!(SelectedNode is ManagedTreeNode))
                    return;

                ManagedTreeNode mnode = (ManagedTreeNode)SelectedNode;

                if (!SupportRename || !mnode.SupportsRename)
                    return;

                DoRenameTreeNode(mnode);

                return;
            }
        }

        /// <summary>
        /// Menu handler for Open; it needs both SupportOpen and the node's SupportsOpen, like the
        /// Enter key path.
        /// </summary>
        private void OnOpenTreeNode(object sender, EventArgs args)
        {
            if (sender is ManagedMenuItem)
            {
                if (!(SelectedNode is ManagedTreeNode))
                    return;

                ManagedTreeNode mnode = (ManagedTreeNode)SelectedNode;

                if (!SupportOpen || !mnode.SupportsOpen)
                    return;

                DoOpenTreeNode(mnode);
            }
        }

        /// <summary>
        /// Menu handler for Delete; it needs both SupportDelete and the node's SupportsDelete, like
        /// the Delete key path.
        /// </summary>
        private void OnDeleteTreeNode(object sender, EventArgs args)
        {
            if (sender is ManagedMenuItem)
            {
                if (!(SelectedNode is ManagedTreeNode))
                    return;

                ManagedTreeNode mnode = (ManagedTreeNode)SelectedNode;

                if (!SupportDelete || !mnode.SupportsDelete)
                    return;

                DoDeleteTreeNode(mnode);
            }
        }

        /// <summary>
        /// If the selected node has an owner, that owner handles the double click. Otherwise the
        /// method climbs the parents, collecting the path, until it finds an ancestor with an
        /// owner. It then passes that ancestor and the top-down path, ending at the clicked node,
        /// to OnObjectChildDoublClick.
        /// </summary>
        protected virtual void OnDoubleClickEvent(object sender, EventArgs e)
        {
            if (!SupportsDoubleClick)
                return;

            TreeNode selectedNode = SelectedNode;

            if (selectedNode == null)
                return;

            if (!(selectedNode is ManagedTreeNode))
                return;

            ManagedTreeNode hitNode = (ManagedTreeNode)selectedNode;

            if (!hitNode.SupportsDoubleClick)
                return;

            if (hitNode.OwnerObject != null)
            {
                hitNode.OwnerObject.OnObjectDoubleClick(this, hitNode);
                return;
            }

            // Example: clicking C, whose parent B has no owner and whose grandparent A has one. C
            // is inserted, then B at the front, giving [B, C]; A is found and receives that array.
            ArrayList nodes = new ArrayList();
            TreeNode parentNode = hitNode;

            while (true)
            {
                nodes.Insert(0, parentNode);
                parentNode = parentNode.Parent;

                // Reaching the root without finding an owning ancestor drops the double click
                // silently.
                if (parentNode == null)
                    return;

                if (parentNode is ManagedTreeNode)
                {
                    ManagedTreeNode mParentNode = (ManagedTreeNode)parentNode;

                    if (mParentNode.OwnerObject != null)
                        break;
                }
            }

            // ArrayList.ToArray(typeof(ManagedTreeNode)) needs every collected node to be a
            // ManagedTreeNode; a plain TreeNode on the path would raise InvalidCastException here.
            ManagedTreeNode[] subNodes = (ManagedTreeNode[])nodes.ToArray(typeof(ManagedTreeNode));
            // The loop breaks only on a ManagedTreeNode with an owner, so this cast and the
            // OwnerObject call below have a valid target.
            ManagedTreeNode theNode = (ManagedTreeNode)parentNode;

            theNode.OwnerObject.OnObjectChildDoublClick(this, theNode, subNodes);
        }

        /// <summary>
        /// Starts a move drag that carries the ManagedTreeNode itself as data. OnDragEnterEvent,
        /// OnDragOver and OnDragDropEvent look that data up by the type ManagedTreeNode. Nodes
        /// without an owner cannot be dragged.
        /// </summary>
        protected virtual void OnItemDragEvent(object sender, ItemDragEventArgs e)
        {
            if (!SupportsDrag)
                return;

            ManagedTreeNode mnode = e.Item as ManagedTreeNode;

            if (mnode == null)
                return;

            if (!mnode.SupportsDrag)
                return;

            if (mnode.OwnerObject == null)
                return;

            DoDragDrop(mnode, DragDropEffects.Move);

            return;
        }

        /// <summary>
        /// Forwards a new selection to the selected node's owner. It also fires when
        /// OnMouseDownEvent or OnDragOver set SelectedNode, so dragging over nodes triggers it too.
        /// </summary>
        protected virtual void OnAfterNodeSelectEvent(object sender, TreeViewEventArgs e)
        {
            if (!SupportsAfterNodeSelect)
                return;

            TreeNode selectedNode = SelectedNode;

            if (selectedNode == null)
                return;

            if (!(selectedNode is ManagedTreeNode))
                return;

            ManagedTreeNode hitNode = (ManagedTreeNode)selectedNode;

            if (!hitNode.SupportsAfterNodeSelect)
                return;

            if (hitNode.OwnerObject == null)
                return;

            hitNode.OwnerObject.OnObjectSelect(this, hitNode);
        }

        /// <summary>
        /// Forwards user check changes to this view's OwnerObject, not to the node's owner.
        /// TreeViewAction.Unknown means Checked was set from code, so only mouse and keyboard
        /// changes are passed on.
        /// </summary>
        protected virtual void OnAfterCheckNodeEvent(object sender, TreeViewEventArgs e)
        {
            if (e.Action == TreeViewAction.Unknown)
                return;

            TreeNode tnode = e.Node;

            if (tnode == null)
                return;

            if (!(tnode is ManagedTreeNode))
                return;

            ManagedTreeNode mnode = (ManagedTreeNode)tnode;

            if (mnode.OwnerObject == null)
                return;

            // Both the node's owner and the view's owner must exist before anything is forwarded.
            if (OwnerObject == null)
                return;

            OwnerObject.OnObjectCheckInTreeView(this, mnode);
        }

        /// <summary>
        /// Cancels user attempts to check or uncheck a disabled ManagedTreeNode. Changes made from
        /// code carry Action Unknown and are let through.
        /// </summary>
        protected virtual void OnBeforeCheckNodeEvent(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Action == TreeViewAction.Unknown)
                return;

            TreeNode tnode = e.Node;

            if (tnode == null)
                return;

            if (!(tnode is ManagedTreeNode))
                return;

            ManagedTreeNode mnode = (ManagedTreeNode)tnode;

            if (!mnode.Enabled)
                e.Cancel = true;
        }

        /// <summary>
        /// Handles a drop onto a node whose owner accepts drops. A dragged ManagedTreeNode is
        /// handed over as one object, and a GoSelection is handed over one ManagedObject at a time,
        /// always to the target owner's OnDropObject.
        /// </summary>
        protected virtual void OnDragDropEvent(object sender, DragEventArgs e)
        {
            if (!SupportsDrop)
                return;

            // The handler is attached only to this instance in the constructor, so sender is this
            // view.
            ManagedTreeView treeView = (ManagedTreeView)sender;
            // DragEventArgs X and Y are screen coordinates; they are converted to client
            // coordinates before the hit test.
            Point mousePoint = treeView.PointToClient(new Point(e.X, e.Y));
            TreeNode dropTargetTreeNode = treeView.GetNodeAt(mousePoint.X, mousePoint.Y);

            if (dropTargetTreeNode == null)
                return;

            if (!(dropTargetTreeNode is ManagedTreeNode))
                return;

            ManagedTreeNode mnode = (ManagedTreeNode)dropTargetTreeNode;

            if (mnode == null)
                return;

            if (!mnode.SupportsDrop)
                return;

            if (mnode.OwnerObject == null)
                return;

            if (e.Data.GetDataPresent(typeof(ManagedTreeNode)))
            {
                ManagedTreeNode dragObject = (ManagedTreeNode)e.Data.GetData(typeof(ManagedTreeNode));

                if (dragObject == null)
                    return;

                try
                {
                    // Dropping a node onto itself does nothing.
                    if (mnode == dragObject)
                        return;

                        // The target node's owner decides what the drop means; it receives both
                        // the target node and the dragged node.
                        mnode.OwnerObject.OnDropObject(this, mnode, dragObject);
                }
                catch (Exception dropEx)
                {
                    // The exception is written to the console and then thrown again, so the
                    // failure still reaches the caller.
                    Console.WriteLine(dropEx.Message);
                    Console.WriteLine(dropEx.StackTrace);

                    throw dropEx;
                }
            }
            else if (e.Data.GetDataPresent(typeof(GoSelection)))
            {
                // Each ManagedObject in the selection is passed on its own; other items are
                // skipped. An exception on one item stops the items after it.
                GoSelection dragObject = (GoSelection)e.Data.GetData(typeof(GoSelection));

                foreach (Object theObject in dragObject)
                {
                    if (theObject is ManagedObject)
                    {
                        try
                        {
                            mnode.OwnerObject.OnDropObject(this, mnode, theObject);
                        }
                        catch (Exception dropEx)
                        {
                            Console.WriteLine(dropEx.Message);
                            Console.WriteLine(dropEx.StackTrace);

                            throw dropEx;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts only the two data formats the drop handler understands. Whether a particular
        /// node accepts them is decided later, in OnDragOver through CanDropData.
        /// </summary>
        protected virtual void OnDragEnterEvent(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ManagedTreeNode)) ||
                e.Data.GetDataPresent(typeof(GoSelection)))
            {

                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Overridden TreeView DragOver event. Implements node expanding on mouse hover.
        /// </summary>
        /// <param name="drgevent">Information about the drag.</param>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Sets the drop effect for the node under the pointer, then expands that node after
            // the pointer has rested on it for a while.
            base.OnDragOver(drgevent);

            Point hitPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
            TreeNode hitNode = GetNodeAt(hitPoint.X, hitPoint.Y);

            if (CanDropData(drgevent.Data, hitNode))
                drgevent.Effect = DragDropEffects.Move;
            else
                drgevent.Effect = DragDropEffects.None;

            // Moving onto a different node selects it and restarts the hover timer, so the time is
            // measured from entry into the current node.
            if (SelectedNode != hitNode)
            {
                SelectedNode = hitNode;
                hover = DateTime.Now.Ticks;
                return;
            }

            // DateTime ticks are 100 ns, so 10000000 is one second and 50000000 is five. From one
            // to five seconds after entry every DragOver expands the node. Past five seconds the
            // timer restarts, so expansion resumes one second later.
            long current = DateTime.Now.Ticks;
            if (current - hover > 10000000)
            {
                if (current - hover > 50000000)
                {
                    hover = current;
                    return;
                }

                // hitNode is null over empty space, where SelectedNode is also null, so this guard
                // stops a null Expand call.
                if (hitNode != null)
                    hitNode.Expand();
            }
        }

        #endregion Protected Event Handlers

        #region Non Virtual Protected Methods

        /// <summary>
        /// Decides drag-over feedback. The target must be a ManagedTreeNode with an owner and
        /// SupportsDrop, and in online mode only a ParameterSet owner passes. A GoSelection must
        /// hold a non-link item. The owner's CanDropData then has the final say.
        /// </summary>
        protected bool CanDropData(IDataObject dragObject, TreeNode targetTreeNode)
        {
            if (!(targetTreeNode is ManagedTreeNode))
                return false;

            ManagedTreeNode targetNode = (ManagedTreeNode)targetTreeNode;

            if (targetNode.OwnerObject == null || !targetNode.SupportsDrop)
                return false;

            if (IDEForm.App.m_OnlineMode &&
                !(targetNode.OwnerObject is ParameterSet))
                return false;

            // a selection made only of links cannot be dropped
            if (dragObject.GetDataPresent(typeof(GoSelection)))
            {
                // An empty selection also leaves draggedItem false and is rejected.
                GoSelection dragSelection = (GoSelection)dragObject.GetData(typeof(GoSelection));
                bool draggedItem = false;

                foreach (Object theObject in dragSelection)
                {
                    if (!(theObject is Norvivex.Creator.Views.GraphLink))
                    {
                        draggedItem = true;
                        break;
                    }
                }
                if (!draggedItem)
                    return false;
            }

            // The target owner receives the raw data object and the node, so it can apply its own
            // type rules.
            return targetNode.OwnerObject.CanDropData(dragObject, targetNode);
        }

        #endregion Non Virtual Protected Methods

        #region Public Static Methods

        /// <summary>
        /// Searches only the top-level Nodes, not descendants, and compares owners by reference.
        /// The foreach casts each node to ManagedTreeNode, so a plain TreeNode at the top level
        /// would throw InvalidCastException.
        /// </summary>
        public ManagedTreeNode FindSubNode(ManagedObject forObject)
        {
            if (forObject == null)
                return null;

            foreach (ManagedTreeNode targetNode in Nodes)
                if (targetNode.OwnerObject != null && targetNode.OwnerObject == forObject)
                    return (targetNode);

            return null;
        }

        /// <summary>
        /// Same top-level reference search as FindSubNode, but it skips non-managed nodes instead
        /// of casting them and returns the position. It returns -1 when forObject is null or no
        /// node matches.
        /// </summary>
        public int FindSubNodeIndex(ManagedObject forObject)
        {
            if (forObject == null)
                return (-1);

            for (int i = 0; i < Nodes.Count; i++)
            {
                TreeNode node = Nodes[i];

                if (node is ManagedTreeNode)
                {
                    ManagedTreeNode mnode = (ManagedTreeNode)node;

                    if (mnode.OwnerObject != null && mnode.OwnerObject == forObject)
                        return (i);
                }
            }

            return -1;
        }

        /// <summary>
        /// Matches a top-level node whose owner is an AbstractNode with PartID anodePartID and
        /// whose ParentESP, read as a GoNode, has PartID espPartID. The &amp;&amp; chain stops
        /// before the ParentESP cast when an earlier test fails.
        /// </summary>
        public ManagedTreeNode FindSubAbstractNode(int anodePartID, int espPartID)
        {
            foreach (ManagedTreeNode targetNode in Nodes)
                if ((targetNode.OwnerObject != null) && targetNode.OwnerObject is AbstractNode &&
                    (((AbstractNode)targetNode.OwnerObject).PartID == anodePartID) &&
                    (((GoNode)((AbstractNode)targetNode.OwnerObject).ParentESP).PartID == espPartID))
                    return (targetNode);

            return null;
        }

        public static ManagedTreeNode  FindTreeNodeWithPropertyName(
            TreeNodeCollection nodes, PropertyModel pmodel)
        {
            // Searches only the given collection, not children, and returns the first match or
            // null.
            if (nodes == null || pmodel == null)
                return null;

            foreach (TreeNode _node in nodes)
            {
                if (_node is ManagedTreeNode)
                {
                    ManagedTreeNode node = (ManagedTreeNode)_node;

                    if (node.OwnerObject is PropertyModel)
                    {
                        // For GPI models, the prefix "Digital Control Input Off " is rewritten to
                        // "Digital Control Input " on both names before comparing. Example:
                        // "Digital Control Input Off 3" and "Digital Control Input 3" both become
                        // "Digital Control Input 3" and match.
                        if(pmodel.Node is GPI)
                        {
                            string nodeName = ((PropertyModel) node.OwnerObject).PropertyName;
                            string pModelName = pmodel.PropertyName;

                            if (nodeName.StartsWith("Digital Control Input Off "))
                                nodeName = nodeName.Replace("Digital Control Input Off ",
                                    "Digital Control Input ");

                            if (pModelName.StartsWith("Digital Control Input Off "))
                                pModelName = pModelName.Replace("Digital Control Input Off ",
                                    "Digital Control Input ");

                            if( nodeName != pModelName)
                                continue;
                            else
                                return node;
                        }

                        // Non-GPI models need an exact, case-sensitive name match.
                        if (!((PropertyModel)node.OwnerObject).PropertyName.Equals(pmodel.PropertyName))
                            continue;

                        return node;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Find the ManagedTreeNode that belongs to the target object.
        /// </summary>
        public static ManagedTreeNode FindTreeNodeWithOwnerObject(
            TreeNodeCollection nodes, Object targetObject)
        {
            // Searches only the given collection, not children; nodes that own a PropertyModel are
            // skipped altogether.
            if (nodes == null || targetObject == null)
                return null;

            foreach (TreeNode _node in nodes)
            {
                if (_node is ManagedTreeNode)
                {
                    ManagedTreeNode node = (ManagedTreeNode)_node;

                    if (node.OwnerObject != null && 
                        !(node.OwnerObject is PropertyModel))
                    {
                        // PanelObject and Preset owners match by Index, not by identity, so a
                        // different instance with the same Index is found. When both sides share
                        // one of these types, a different Index skips the node without trying
                        // reference equality.
                        if(targetObject is PanelObject && node.OwnerObject is PanelObject)
                        {
                            if(((PanelObject)targetObject).Index != ((PanelObject)node.OwnerObject).Index)
                                continue;
                            else
                                return node;
                        }
                        else if(targetObject is Preset && node.OwnerObject is Preset)
                        {
                            if(((Preset)targetObject).Index != ((Preset)node.OwnerObject).Index)
                                continue;
                            else
                                return node;
                        }

                        // All other owner types match only by reference.
                        if (node.OwnerObject == targetObject)
                            return node;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike the other finders, this one recurses into the children of every ManagedTreeNode.
        /// It collects, in pre-order, each node whose PropertyModel has Target equal by reference
        /// to targetObject. A null collection yields an empty array; a null targetObject matches
        /// models whose Target is null.
        /// </summary>
        public static ManagedTreeNode[] FindTreeNodesWithTarget(TreeNodeCollection nodes, Object targetObject)
        {
            if (nodes == null)
                return (new ManagedTreeNode[0]);

            ArrayList findNodeList = new ArrayList();

            foreach (TreeNode _node in nodes)
            {
                if (_node is ManagedTreeNode)
                {
                    ManagedTreeNode node = (ManagedTreeNode)_node;

                    if (node.OwnerObject is PropertyModel && ((PropertyModel)node.OwnerObject).Target == targetObject)
                        findNodeList.Add(node);

                    findNodeList.AddRange(FindTreeNodesWithTarget(node.Nodes, targetObject));
                }
            }

            return (ManagedTreeNode[])findNodeList.ToArray(typeof(ManagedTreeNode));
        }

        /// <summary>
        /// Swaps a top-level node in place, keeping its slot and expansion state; with one side
        /// null it only removes or appends. Both sides null changes nothing. The finally block
        /// always ends BeginUpdate even if a change throws, so painting is never left suspended.
        /// </summary>
        public static void ReplaceTreeNode(
            ManagedTreeView targetTreeView, ManagedTreeNode oldTree, ManagedTreeNode newTree)
        {
            if (targetTreeView.IsDisposed)
                return;

            try
            {
                targetTreeView.BeginUpdate();

                if (newTree != null && oldTree != null)
                {
                    // Expansion state is copied onto the new subtree while the old node is still
                    // in place.
                    StateCopy(oldTree, newTree);

                    // The index is captured before Remove so the new node lands in the same slot;
                    // after removal the old node has no position in this collection.
                    int targetTreeIndex = oldTree.Index;

                    targetTreeView.Nodes.Remove(oldTree);
                    targetTreeView.Nodes.Insert(targetTreeIndex, newTree);
                }
                else if (oldTree != null)
                    targetTreeView.Nodes.Remove(oldTree);
                else if (newTree != null)
                    targetTreeView.Nodes.Add(newTree);
            }
            finally
            {
                targetTreeView.EndUpdate();
            }
        }

        /// <summary>
        /// Same as the overload above but for children of parent. targetTreeView is used only for
        /// the disposed check and for update batching. parent must be non-null whenever oldTree or
        /// newTree is given.
        /// </summary>
        public static void ReplaceTreeNode(
            ManagedTreeView targetTreeView, ManagedTreeNode parent,
            ManagedTreeNode oldTree, ManagedTreeNode newTree)
        {
            if (targetTreeView.IsDisposed)
                return;

            try
            {
                targetTreeView.BeginUpdate();

                if (newTree != null && oldTree != null)
                {
                    StateCopy(oldTree, newTree);

                    int targetTreeIndex = oldTree.Index;

                    parent.Nodes.Remove(oldTree);
                    parent.Nodes.Insert(targetTreeIndex, newTree);
                }
                else if (oldTree != null)
                    parent.Nodes.Remove(oldTree);
                else if (newTree != null)
                    parent.Nodes.Add(newTree);
            }
            finally
            {
                targetTreeView.EndUpdate();
            }
        }

        /// <summary>
        /// Tick count when the drag pointer entered the current node, or when the five-second
        /// window last restarted; read and written only by OnDragOver.
        /// </summary>
        protected long hover = 0;

        /// <summary>
        /// Expands the new tree wherever the old one was expanded, but only while
        /// oldTree.EqualsOwnerObject accepts the new owner. Children are paired through
        /// oldTree.FindSubNode and handled recursively. Only Expand is called, so a new node that
        /// is already expanded stays expanded even where the old one was collapsed.
        /// </summary>
        private static void StateCopy(ManagedTreeNode oldTree, ManagedTreeNode newTree)
        {
            if (oldTree == null || newTree == null)
                return;

            if (!oldTree.EqualsOwnerObject(newTree.OwnerObject))
                return;

            if (oldTree.IsExpanded)
                newTree.Expand();

            foreach (TreeNode childNode in newTree.Nodes)
            {
                if (childNode is ManagedTreeNode)
                {
                    ManagedTreeNode _newSubNode = (ManagedTreeNode)childNode;
                    ManagedTreeNode oldSubNode = oldTree.FindSubNode(_newSubNode.OwnerObject);

                    if (oldSubNode != null)
                        StateCopy(oldSubNode, _newSubNode);
                }
            }

            return;
        }

        /// <summary>
        /// Finds a node of specific text in the MultipleTreeNode.
        /// </summary>
        /// <param name="parentTree">The ParentTree.</param>
        /// <param name="subTreeText">The text to search for.</param>
        /// <returns>the first ManagedTreeNode that has the subTreeText.</returns>
        public static ManagedTreeNode FindSubTree(ManagedTreeNode parentTree, string subTreeText)
        {
            // Depth-first pre-order search below parentTree, not including parentTree itself, for
            // the first node whose Text contains subTreeText. Example: "Input" matches "Digital
            // Control Input 3". Non-managed nodes and everything under them are skipped.
            foreach (Object childNode in parentTree.Nodes)
            {
                if (childNode is ManagedTreeNode)
                {
                    ManagedTreeNode _newSubTree = (ManagedTreeNode) childNode;

                    if (_newSubTree.Text.IndexOf(subTreeText) != -1)
                        return (_newSubTree);

                    ManagedTreeNode _newTree = FindSubTree(_newSubTree, subTreeText);

                    if (_newTree != null)
                        return (_newTree);
                }
            }

            return null;
        }

        /// <summary>
        /// Finds a node of specific text in the MultipleTreeNode.
        /// </summary>
        /// <param name="parentTree">The ParentTree.</param>
        /// <param name="subTreeText">The text to search for.</param>
        /// <returns>the first ManagedTreeNode that has the subTreeText.</returns>
        public static ManagedTreeNode FindSubTree(ManagedTreeView parentTree, string subTreeText)
        {
            // The foreach casts each top-level node to ManagedTreeNode, unlike the node overload,
            // which skips other node types.
            foreach (ManagedTreeNode _newSubTree in parentTree.Nodes)
            {
                if (_newSubTree.Text.IndexOf(subTreeText) != -1)
                    return (_newSubTree);

                ManagedTreeNode _newTree = FindSubTree(_newSubTree, subTreeText);

                if (_newTree != null)
                    return (_newTree);
            }

            return null;
        }

        /// <summary>
        /// Finds a node whose text starts with the specific text in the MultipleTreeNode.
        /// </summary>
        /// <param name="parentTree">The ParentTree.</param>
        /// <param name="subTreeText">The text to search for.</param>
        /// <returns>the first ManagedTreeNode whose text starts with subTreeText.</returns>
        public static ManagedTreeNode FindSubTreeStrict(ManagedTreeNode parentTree, string subTreeText)
        {
            // Same traversal as FindSubTree, but Text must start with subTreeText. Example:
            // "Input" does not match "Digital Control Input 3" here, while "Digital" does.
            foreach (Object childNode in parentTree.Nodes)
            {
                if (childNode is ManagedTreeNode)
                {
                    ManagedTreeNode _newSubTree = (ManagedTreeNode)childNode;

                    if (_newSubTree.Text.StartsWith(subTreeText))
                        return (_newSubTree);

                    ManagedTreeNode _newTree = FindSubTreeStrict(_newSubTree, subTreeText);

                    if (_newTree != null)
                        return (_newTree);
                }
            }

            return null;
        }

        /// <summary>
        /// Finds a node whose text starts with the specific text in the MultipleTreeNode.
        /// </summary>
        /// <param name="parentTree">The ParentTree.</param>
        /// <param name="subTreeText">The text to search for.</param>
        /// <returns>the first ManagedTreeNode whose text starts with subTreeText.</returns>
        public static ManagedTreeNode FindSubTreeStrict(ManagedTreeView parentTree, string subTreeText)
        {
            // Top-level nodes are cast by the foreach, as in the view overload of FindSubTree.
            foreach (ManagedTreeNode _newSubTree in parentTree.Nodes)
            {
                if (_newSubTree.Text.StartsWith(subTreeText))
                    return (_newSubTree);

                ManagedTreeNode _newTree = FindSubTreeStrict(_newSubTree, subTreeText);

                if (_newTree != null)
                    return (_newTree);
            }

            return null;
        }


        #endregion Public Static Methods

        #region ManagedObjectContainer Members

        /// <summary>
        /// Empty ManagedObjectContainer callbacks; subclasses override them to update the tree when
        /// objects are added, removed or changed.
        /// </summary>
        public virtual void OnManagedObjectAdded(ManagedObject mobject, ManagedObjectEventArgs args)
        {
        }

        public virtual void OnManagedObjectRemoved(ManagedObject mobject, ManagedObjectEventArgs args)
        {
        }

        public virtual void OnManagedObjectChanged(ManagedObject mobject, ManagedObjectEventArgs args)
        {
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// KeyData includes modifier keys, so Shift+Delete or Ctrl+Enter match no case and are
        /// ignored; only the bare keys act.
        /// </summary>
        private void OnKeyEvent(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Delete:
                    {
                        OnKeyDownDelete(sender, e);
                        break;
                    }
                case Keys.Enter:
                    {
                        OnKeyDownEnter(sender, e);
                        break;
                    }
                case Keys.F2:
                    {
                        OnKeyDownF2(sender, e);
                        break;
                    }
            }
        }

        /// <summary>
        /// Enter opens the selected node under the same double gate as the Open menu item; unlike
        /// delete and rename, it is not blocked in online mode.
        /// </summary>
        private void OnKeyDownEnter(object sender, KeyEventArgs e)
        {
            if (e.KeyData != Keys.Enter)
                return;

            if (!(SelectedNode is ManagedTreeNode))
                return;

            ManagedTreeNode mnode = (ManagedTreeNode)SelectedNode;

            if (!SupportOpen || !mnode.SupportsOpen)
                return;

            DoOpenTreeNode(mnode);
        }

        /// <summary>
        /// The Delete key goes through the same gates as the Delete menu item, and DoDeleteTreeNode
        /// then applies the online-mode check.
        /// </summary>
        private void OnKeyDownDelete(object sender, KeyEventArgs e)
        {
            if (e.KeyData != Keys.Delete)
                return;

            if (!(SelectedNode is ManagedTreeNode))
                return;

            ManagedTreeNode mnode = (ManagedTreeNode)SelectedNode;

            if (!SupportDelete || !mnode.SupportsDelete)
                return;

            DoDeleteTreeNode(mnode);
        }

        /// <summary>
        /// F2 renames under the same gates as the Rename menu item.
        /// </summary>
        private void OnKeyDownF2(object sender, KeyEventArgs e)
        {
            if (e.KeyData != Keys.F2)
                return;

            if (!(SelectedNode is ManagedTreeNode))
                return;

            ManagedTreeNode mnode = (ManagedTreeNode)SelectedNode;

            if (!SupportRename || !mnode.SupportsRename)
                return;

            DoRenameTreeNode(mnode);
        }

        /// <summary>
        /// Opens the editor that fits the owner's type. A PropertyModel is unwrapped to its Target,
        /// which is dispatched in the same way. Owners and targets of other types do nothing. There
        /// is no online-mode check here.
        /// </summary>
        private void DoOpenTreeNode(ManagedTreeNode mnode)
        {
            if (mnode == null || mnode.OwnerObject == null || !mnode.SupportsOpen)
                return;

            if (mnode.OwnerObject is AbstractNode)
            {
                AbstractNode absnode = (AbstractNode)mnode.OwnerObject;

                AbstractNode.OpenAbstractNodeForm(absnode);
            }
            else if (mnode.OwnerObject is ParameterSet)
            {
                ParameterSet paramSet = (ParameterSet)mnode.OwnerObject;

                paramSet.ShowParameterSetSlectionForm();
            }
            else if (mnode.OwnerObject is Group)
            {
                Group group = (Group)mnode.OwnerObject;

                group.ShowMasterFaderDlg();
            }
            else if (mnode.OwnerObject is Timers.Timer)
            {
                Timers.Timer timer = (Timers.Timer)mnode.OwnerObject;

                timer.ShowDateForm();
            }
            else if (mnode.OwnerObject is PropertyModel)
            {
                PropertyModel pModel = (PropertyModel)mnode.OwnerObject;

                if (pModel.Target is AbstractNode)
                {
                    AbstractNode absnode = (AbstractNode)pModel.Target;

                    AbstractNode.OpenAbstractNodeForm(absnode);
                }
                else if (pModel.Target is ParameterSet)
                {
                    ParameterSet paramSet = (ParameterSet)pModel.Target;

                    paramSet.ShowParameterSetSlectionForm();
                }
                else if (pModel.Target is Group)
                {
                    Group group = (Group)pModel.Target;

                    group.ShowMasterFaderDlg();
                }
                else if (pModel.Target is Norvivex.Creator.Timers.Timer)
                {
                    Norvivex.Creator.Timers.Timer timer = (Norvivex.Creator.Timers.Timer)pModel.Target;

                    timer.ShowDateForm();
                }
            }
        }

        /// <summary>
        /// Deletes according to the owner's exact type. A Preset slot or a Timer is removed from
        /// AppProject. A linked ParameterSet or Group is cleared, and a PropertyModel has its link
        /// removed from whichever source its "srcNode" entry holds. Online mode blocks everything.
        /// </summary>
        private void DoDeleteTreeNode(ManagedTreeNode mnode)
        {
            if (mnode == null || mnode.OwnerObject == null || !mnode.SupportsDelete)
                return;

            if (IDEForm.App.m_OnlineMode)
                return;

                // GetType() == compares exact types, so subclasses of Preset, ParameterSet, Group
                // or Timer are not handled by these branches.
                if(mnode.OwnerObject.GetType() == typeof(Preset))
                {
                        // StorePreset receives Index - 1 and null; for example, a Preset with
                        // Index 3 clears slot 2.
                        AppProject.Instance.StorePreset(((Preset)mnode.OwnerObject).Index - 1, null);
                }
                else if (mnode.OwnerObject.GetType() == typeof(ParameterSet))
                {
                    ParameterSet paramSet = (ParameterSet) mnode.OwnerObject;

                    // Only a ParameterSet with at least one link owner is affected, and it is
                    // cleared in place through OnClear rather than removed.
                    if (paramSet.GetLinkOwners().Length > 0)
                    {
                        paramSet.OnClear(null, null);
                        return;
                    }
                }
                else if (mnode.OwnerObject.GetType() == typeof(Group))
                {
                    Group group = (Group)mnode.OwnerObject;

                    // Same rule as ParameterSet: a Group with link owners is cleared through
                    // OnClear.
                    if (group.GetLinkOwners().Length > 0)
                    {
                        group.OnClear(null, null);
                        return;
                    }
                }
                else if (mnode.OwnerObject.GetType() == typeof(Timers.Timer))
                {

                    // RemoveTimer receives Index - 1, so a Timer with Index 2 removes entry 1.
                    AppProject.Instance.RemoveTimer(((Timers.Timer)(mnode.OwnerObject)).Index - 1);
                }

                else if (mnode.OwnerObject is PropertyModel)
                {
                    // The model's "srcNode" entry picks the owner of the link: an AbstractNode
                    // source, a ParameterSet, a Group or a Timer, each tested by exact type except
                    // AbstractNode.
                    PropertyModel pModel = (PropertyModel)mnode.OwnerObject;

                    if (pModel["srcNode"] is AbstractNode)
                    {
                        AbstractNode srcNode = (AbstractNode)pModel["srcNode"];

                        // With no PropertyName, every handler on the srcBank/srcProp pair that
                        // targets this model's Target is disconnected, not just one.
                        if (pModel.PropertyName == null)
                        {
                            string srcBankName = (string)pModel["srcBank"];
                            string srcPropName = (string)pModel["srcProp"];
                            AbstractNode targetNode = (AbstractNode)pModel.Target;

                            DisconnectAll(srcNode, srcBankName, srcPropName, targetNode);
                        }
                        else
                        {
                            // A named model disconnects only itself first.
                            pModel.Disconnect();

                            if (pModel.Target is AbstractNode)
                            {
                                // Count <= 1 includes this node itself, so the check means mnode
                                // is its parent's only child. In that case the remaining handlers
                                // on the same bank and property toward the target are disconnected
                                // too.
                                if ((mnode.Parent != null) && (mnode.Parent.Nodes.Count <= 1))
                                {                                            

                                    // Any missing entry in "srcNode", "srcBank" or "srcProp" ends
                                    // the delete after the single disconnect above.
                                    if (pModel["srcNode"] == null || pModel["srcBank"] == null || pModel["srcProp"] == null)
                                        return;

                                    AbstractNode targetNode = (AbstractNode)pModel.Target;

                                    string srcBankName = (string)pModel["srcBank"];
                                    string srcPropName = (string)pModel["srcProp"];

                                    DisconnectAll(srcNode, srcBankName, srcPropName, targetNode);
                                }
                            }
                        }
                    }
                    else if (pModel["srcNode"] != null &&
                        pModel["srcNode"].GetType() == typeof(ParameterSet))
                    {
                        ParameterSet paramSet = (ParameterSet)pModel["srcNode"];

                        // The whole object leaves the set when the model is unnamed or is its
                        // parent's only child; otherwise only this one property is removed through
                        // the two-argument RemoveObject.
                        if ((pModel.PropertyName == null) ||
                            ((mnode.Parent != null) && (mnode.Parent.Nodes.Count <= 1)))
                        {

                            paramSet.RemoveObject((ManagedObject)pModel.Target);
                        }
                        else
                            paramSet.RemoveObject((ManagedObject)pModel.Target, pModel);
                    }
                    else if (pModel["srcNode"] != null &&
                        pModel["srcNode"].GetType() == typeof(Group))
                    {
                        Group group = (Group)pModel["srcNode"];

                        // A Group removes only whole nodes; a named model that has siblings leaves
                        // the group unchanged.
                        if ((pModel.PropertyName == null) ||
                            ((mnode.Parent != null) && (mnode.Parent.Nodes.Count <= 1)))
                        {

                            group.RemoveNode((AbstractNode)pModel.Target);
                        }
                    }
                    else if (pModel["srcNode"] != null &&
                        pModel["srcNode"].GetType() == typeof(Timers.Timer))
                    {
                        Timers.Timer timer = (Timers.Timer)pModel["srcNode"];

                        // Same rule as ParameterSet: the whole action goes when the model is
                        // unnamed or alone, otherwise only this property is removed.
                        if ((pModel.PropertyName == null) ||
                            ((mnode.Parent != null) && (mnode.Parent.Nodes.Count <= 1)))
                        {

                            timer.RemoveAction((ManagedObject)pModel.Target);
                        }
                        else
                            timer.RemoveAction((ManagedObject)pModel.Target, pModel);
                    }
                }
        }

        /// <summary>
        /// Blocked in online mode. Each owner type runs its own OnRename with this view as sender.
        /// GPI models whose names start with the three input prefixes open a SetNameForm instead.
        /// The is tests here also accept subclasses, unlike the exact-type tests in
        /// DoDeleteTreeNode.
        /// </summary>
        private void DoRenameTreeNode(ManagedTreeNode mnode)
        {
            if (mnode == null || mnode.OwnerObject == null || !mnode.SupportsRename)
                return;

            if (IDEForm.App.m_OnlineMode)
                return;

            if (mnode.OwnerObject is Preset)
            {
                ((Preset)mnode.OwnerObject).OnRename(this, new EventArgs());
            }
            else if (mnode.OwnerObject is ParameterSet)
            {
                ((ParameterSet)mnode.OwnerObject).OnRename(this, new EventArgs());
            }
            else if (mnode.OwnerObject is Group)
            {
                ((Group)mnode.OwnerObject).OnRename(this, new EventArgs());
            }
            else if (mnode.OwnerObject is Norvivex.Creator.Timers.Timer)
            {
                ((Norvivex.Creator.Timers.Timer)mnode.OwnerObject).OnRename(this, new EventArgs());
            }
            else if (mnode.OwnerObject is PropertyModel)
            {
                PropertyModel pModel = (PropertyModel)mnode.OwnerObject;

                if (pModel.Node is GPI && pModel.PropertyName != null)
                {
                    if(pModel.PropertyName.StartsWith("Digital Control Input") ||
                       pModel.PropertyName.StartsWith("Digital Up/Down") ||
                       pModel.PropertyName.StartsWith("Analog Control Input") )
                    {
                        SetNameForm setNameForm = new SetNameForm(pModel.Node, pModel.PropertyName);

                        // ShowDialog(this) makes the tree the dialog's owner and blocks until the
                        // dialog closes.
                        setNameForm.ShowDialog(this);
                    }
                }
            }
        }

        /// <summary>
        /// Disconnects the remote handlers that srcBank returns for srcPropName, keeping only those
        /// whose Target is targetNode when targetNode is non-null. A missing source node, bank
        /// name, property name or bank makes it return without doing anything.
        /// </summary>
        private void DisconnectAll(
            AbstractNode srcNode, string srcBankName, string srcPropName, AbstractNode targetNode)
        {
            if (srcNode == null || srcBankName == null || srcPropName == null)
                return;

            Bank srcBank = srcNode.GetBank(srcBankName);

            if (srcBank == null)
                return;

                PropertyModel[] matchPropList = srcBank.GetRemoteEventHandlers(srcPropName, targetNode);

                foreach (PropertyModel pModel in matchPropList)
                {
                    try
                    {
                        // LockedNodeLinkEvent is set for every element but the last, compared by
                        // reference, and finally clears it after each element. Example: with A, B
                        // and C, A and B disconnect while locked and only C disconnects unlocked.
                        // If C is skipped by the target filter, no disconnect runs unlocked.
                        if(matchPropList[matchPropList.Length-1] != pModel)
                            srcNode.LockedNodeLinkEvent = true;

                        if (targetNode != null && pModel.Target != targetNode)
                            continue;

                        pModel.Disconnect();
                    }
                    finally
                    {
                        srcNode.LockedNodeLinkEvent = false;
                    }
                }
        }

        #endregion Private Methods

        public static ImageList GetDefaultImageList()
        {
            // Every caller that wants the default icons goes through this helper, so the resource
            // name and colour key are set in one place.
            ImageList imglist =  ImageHelper.LoadImageList(IDEForm.GeneralResources, "allitems", 21);

            // Pixels of this colour are drawn as transparent in the list's images.
            imglist.TransparentColor = Color.FromArgb(255, 0, 255);
            return imglist;
        }

        /// <summary>
        /// Tests the listed types in a fixed order, each including subclasses, and returns the
        /// first hit. If one listed type derives from another, the earlier test wins. A type
        /// matching none falls back to index 5, the same index as ParameterSet.
        /// </summary>
        public static int GetImageIndex(Type forType)
        {
            if(forType == typeof(ParameterSet) || forType.IsSubclassOf(typeof(ParameterSet)))
                return 5;

            if(forType == typeof(Preset) || forType.IsSubclassOf(typeof(Preset)))
                return 4;

            if( forType == typeof(Custom) || forType.IsSubclassOf(typeof(Custom)) )
                return 8;

            if (forType == typeof(Group) || forType.IsSubclassOf(typeof(Group)))
                return 3;

            if (forType == typeof(Norvivex.Creator.Timers.Timer) ||
                forType.IsSubclassOf(typeof(Norvivex.Creator.Timers.Timer)))
                return 6;

            if (forType == typeof(AbstractNode) || forType.IsSubclassOf(typeof(AbstractNode)))
                return 2;

            if (forType == typeof(PropertyModel) || forType.IsSubclassOf(typeof(PropertyModel)))
                return 10;

            return 5;
        }

        /// <summary>
        /// AbstractNode instances get 9 for the SpToolKit_Node kind and 3 otherwise, not the 2 the
        /// Type overload gives AbstractNode; every other object goes through the Type overload. A
        /// null mobject throws on GetType.
        /// </summary>
        public static int GetImageIndex(ManagedObject mobject)
        {
            if (mobject is AbstractNode)
            {
                AbstractNode aNode = (AbstractNode)mobject;

                if (aNode.Kind == Norvivex.Creator.Nodes.NodeKind.SpToolKit_Node)
                    return 9;

                return 3;
            }
            else
                return GetImageIndex(mobject.GetType());
        }

        #region Members

        /// <summary>
        /// Values for the DropMode property; REFERENCE_OBJECT is the default set in the field
        /// below.
        /// </summary>
        public enum ManagedObjectDropMode
        {
            REFERENCE_OBJECT, // 0
            COPY_OBJECT, // 1
        }

        #endregion Members

        #region Data

        /// <summary>
        /// Receives user check changes from OnAfterCheckNodeEvent; it is set by the owner
        /// constructor or the OwnerObject property.
        /// </summary>
        private ManagedObject ownerObject = null;
        /// <summary>
        /// Every feature flag starts enabled except showParentInPath, so a new view allows menus,
        /// drag, drop, open, delete and rename until a caller turns them off.
        /// </summary>
        private bool supportsContextMenu = true;
        private bool supportsNodeContextMenu = true;
        private bool supportsDoubleClick = true;
        private bool supportsDrag = true;
        private bool supportsDrop = true;
        private bool supportDelete = true;
        private bool supportOpen = true;
        private bool supportRename = true;
        private ManagedObjectDropMode dropMode = ManagedObjectDropMode.REFERENCE_OBJECT;
        private bool supportsAfterNodeSelect = true;
        private bool showParentInPath = false;
        #endregion Data
    }
}
