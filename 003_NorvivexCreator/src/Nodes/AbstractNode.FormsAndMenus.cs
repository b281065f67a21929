using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// What the user does with a block: its context menu, its property form (WinForms) or window
    /// (WPF), its entry in the project tree, copies, and the older tree interface (ManagedObject).
    /// </summary>
    public partial class AbstractNode : ICustomTypeDescriptor
    {
        private AbstractForm nodeForm;
        private NodeWindow nodeGui;

        #region Forms and windows

        /// <summary>The open property form of the block, or null.</summary>
        public AbstractForm NodeForm
        {
            get { return nodeForm != null && nodeForm.IsDisposed ? null : nodeForm; }
            protected set { nodeForm = value; }
        }

        public AbstractForm absForm
        {
            get { return NodeForm; }
        }

        /// <summary>The open WPF window of the block, or null.</summary>
        public virtual NodeWindow NodeGui
        {
            get { return nodeGui; }
            set { nodeGui = value; }
        }

        /// <summary>The view model of the block's window; subclasses read it as their own type.</summary>
        protected object nodeViewModel;

        public General.ViewModels.BaseViewModel NodeViewModel
        {
            get { return nodeViewModel as General.ViewModels.BaseViewModel; }
            set { nodeViewModel = value; }
        }

        /// <summary>Whether the block's form or window is open.</summary>
        public bool IsFormOpen()
        {
            return NodeForm != null || NodeGui != null;
        }

        /// <summary>The property form of the block; null when it has none.</summary>
        protected virtual AbstractForm CreateNodeForm()
        {
            return null;
        }

        /// <summary>The WPF window of the block; null when it has none.</summary>
        protected virtual NodeWindow CreateNodeWindow()
        {
            return null;
        }

        /// <summary>Whether the block has a form or window to open (a block without one clears AllowOpen).</summary>
        public virtual bool CanOpen()
        {
            return AllowOpen;
        }

        /// <summary>Opens (or brings to front) the block's window or form.</summary>
        public virtual void Open()
        {
            if (!CanOpen())
                return;
            if (NodeGui != null)
            {
                NodeGui.Show();
                NodeGui.Activate();
                return;
            }
            if (NodeForm != null)
            {
                NodeForm.Show();
                NodeForm.Activate();
                return;
            }
            NodeWindow window = CreateNodeWindow();
            if (window != null)
            {
                NodeGui = window;
                window.Closed += nodeGui_Closed;
                window.Show();
                return;
            }
            AbstractForm form = CreateNodeForm();
            if (form != null)
            {
                NodeForm = form;
                form.FormClosed += (sender, args) => { if (nodeForm == form) nodeForm = null; };
                form.Show();
            }
        }

        protected virtual void nodeGui_Closed(object sender, EventArgs e)
        {
            NodeWindow window = sender as NodeWindow;
            if (window != null)
                window.Closed -= nodeGui_Closed;
            if (nodeGui == window || window == null)
                nodeGui = null;
        }

        /// <summary>Closes the block's form and window.</summary>
        public virtual void Close()
        {
            if (NodeGui != null)
                NodeGui.Close();
            if (NodeForm != null)
                NodeForm.Close();
            nodeForm = null;
        }

        public virtual void CloseAllForms()
        {
            Close();
        }

        public void DeleteAbsForm()
        {
            if (NodeForm != null)
                NodeForm.Dispose();
            nodeForm = null;
        }

        public void ShowNodeDialog()
        {
            Open();
        }

        public static void OpenAbstractNodeForm(AbstractNode node)
        {
            if (node != null)
                node.Open();
        }

        public void SetFormLocation(int x, int y)
        {
            if (NodeForm != null)
                NodeForm.Location = new Point(x, y);
        }

        #endregion

        #region Context menu

        public virtual ContextMenu CreateContextMenu(bool fromGraphView)
        {
            return CreateDefaultContextMenu(View);
        }

        public ContextMenu CreateContextMenu(object item)
        {
            return CreateContextMenu(false);
        }

        /// <summary>Open, Rename, Cut, Copy, Delete, the parameter copy and the z order.</summary>
        protected virtual ContextMenu CreateDefaultContextMenu()
        {
            ContextMenu menu = new ContextMenu();
            AddMenuItem(menu, "&Open", OnMenuOpen, CanOpen());
            AddMenuItem(menu, "Re&name", OnMenuRename, CanRename());
            menu.MenuItems.Add("-");
            AddEditMenuItems(menu);
            menu.MenuItems.Add("-");
            AddMenuItem(menu, "Bring to &Front", OnMenuBringToFront, CanToggleZOrder());
            AddMenuItem(menu, "Send to &Back", OnMenuSendToBack, CanToggleZOrder());
            return menu;
        }

        public virtual ContextMenu CreateDefaultContextMenu(GoView view)
        {
            return CreateDefaultContextMenu();
        }

        protected static MenuItem AddMenuItem(ContextMenu menu, string text, EventHandler handler, bool enabled)
        {
            MenuItem item = new MenuItem(text, handler);
            item.Enabled = enabled;
            menu.MenuItems.Add(item);
            return item;
        }

        /// <summary>The clipboard items of the default menu.</summary>
        protected virtual void AddEditMenuItems(ContextMenu menu)
        {
            AddClipboardMenuItems(true, menu);
        }

        /// <summary>Cut, Copy, Delete, Copy Parameter and Paste Parameter.</summary>
        protected virtual void AddClipboardMenuItems(bool fromGraphView, ContextMenu contextMenu)
        {
            AddMenuItem(contextMenu, "Cu&t", OnMenuCut, CanCut());
            AddMenuItem(contextMenu, "&Copy", OnMenuCopy, Copyable);
            AddMenuItem(contextMenu, "&Delete", OnMenuDelete, CanDelete());
            AddMenuItem(contextMenu, "Copy Parameter", CopyParameterMenuItem_Click, AllowCopyParameter);
            AddMenuItem(contextMenu, "Paste Parameter", PasteParameterMenuItem_Click, CanPasteParameter());
        }

        public virtual bool CanCut()
        {
            return CanDelete() && Copyable;
        }

        public virtual bool CanToggleZOrder()
        {
            return Layer != null;
        }

        private bool? allowCopyParameter;

        /// <summary>Whether Copy Parameter is offered: as set, else when a property may be copied.</summary>
        public virtual bool AllowCopyParameter
        {
            get { return allowCopyParameter ?? Properties.Any(p => p.AllowCopy); }
            set { allowCopyParameter = value; }
        }

        /// <summary>The parameters copied with Copy Parameter, and the type of node they came from.</summary>
        protected static CreatorPropertyCollection CopiedParameters { get; private set; }
        protected static Type CopiedParametersType { get; private set; }

        public virtual bool CanPasteParameter()
        {
            return CopiedParameters != null && CopiedParametersType == GetType() && !IsOnline;
        }

        public void CopyParameterMenuItem_Click(object sender, EventArgs args)
        {
            CopiedParametersType = GetType();
            // The values as they are now: a later change of this block does not reach the paste.
            CopiedParameters = new CreatorPropertyCollection(Properties.Where(p => p.AllowCopy).Select(p => { CreatorProperty copy = NodeProperty.CreateInstance(null, p.Info); copy.SetValue(null, p.GetValue(), false, false, false, true); return copy; }));
            General.IDEForm.Instance.EditClipboard.SetCopyParameterBase(this);
        }

        public void PasteParameterMenuItem_Click(object sender, EventArgs args)
        {
            OnMenuPasteParameter(sender, args);
        }

        protected virtual void OnMenuPasteParameter(object sender, EventArgs args)
        {
            if (CanPasteParameter())
                CopyPropertiesFrom(CopiedParameters, false);
        }

        protected virtual void OnMenuOpen(object sender, EventArgs args)
        {
            Open();
        }

        public void OnPropertyDialog(object sender, EventArgs args)
        {
            Open();
        }

        protected virtual void OnMenuRename(object sender, EventArgs args)
        {
            GoView view = View;
            if (view != null && Label != null)
                Label.DoBeginEdit(view);
        }

        protected virtual void OnMenuCut(object sender, EventArgs args)
        {
            OnMenuCopy(sender, args);
            OnMenuDelete(sender, args);
        }

        public void OnCutMenu(object sender, EventArgs args)
        {
            OnMenuCut(sender, args);
        }

        protected virtual void OnMenuCopy(object sender, EventArgs args)
        {
            GoView view = View;
            if (view != null)
                view.EditCopy();
        }

        protected virtual void OnMenuDelete(object sender, EventArgs args)
        {
            if (!CanDelete())
                return;
            Dispose();
            Remove();
        }

        protected virtual void OnMenuBringToFront(object sender, EventArgs args)
        {
            BringToFront();
        }

        protected virtual void OnMenuSendToBack(object sender, EventArgs args)
        {
            SendToBack();
        }

        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            ContextMenu menu = CreateContextMenu(true);
            if (menu == null || view == null)
                return false;
            menu.Show(view, evt.ViewPoint);
            return true;
        }

        public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
        {
            Open();
            return true;
        }

        public override string GetToolTip(GoView view)
        {
            string label = LabelString;
            return string.IsNullOrEmpty(label) ? TitleString : TitleString + ": " + label;
        }

        #endregion

        #region Tree

        public virtual CreatorTreeNode CreateTreeNode()
        {
            return new NodeTreeNode(this);
        }

        #endregion

        #region Copy

        /// <summary>A new node of the same definition with this node's parameters (not its label or ID).</summary>
        public virtual AbstractNode CreateCopyNode()
        {
            AbstractNode copy = CreateInstance(NodeInfo, OwnerDSP);
            if (copy != null)
                copy.CopyPropertiesFrom(Properties, false);
            return copy;
        }

        public AbstractNode GetCopy()
        {
            return CreateCopyNode();
        }

        /// <summary>Where the block belongs in the older views (node list, tool kit); NON for the drawing.</summary>
        public NodeKind Kind { get; set; }

        /// <summary>The place of the block before a move of the older view (arranging, undo).</summary>
        public PointF m_PreLocation;

        /// <summary>The PartID of the block that this one is a copy of during a paste; -1 when none.</summary>
        public int CopyPartID { get; set; } = -1;

        /// <summary>Whether a pasted copy keeps this node's ID.</summary>
        public virtual bool AllowCopyNodeId()
        {
            return false;
        }

        public virtual bool HandleUndo(GoChangedEventArgs args)
        {
            return false;
        }

        public virtual bool HandleRedo(GoChangedEventArgs args)
        {
            return false;
        }

        #endregion

        #region Property grid (ICustomTypeDescriptor)

        /// <summary>The property grid shows the block's browsable properties, not its drawing members.</summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return new PropertyDescriptorCollection(Properties.Where(p => p.IsBrowsable).ToArray<PropertyDescriptor>());
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return LabelString;
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return null;
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return null;
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return EventDescriptorCollection.Empty;
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return EventDescriptorCollection.Empty;
        }

        #endregion

        #region ManagedObject (older tree)

        public virtual ContextMenu GetObjectContextMenu(Control frame, object item)
        {
            return CreateContextMenu(false);
        }

        public virtual void OnObjectDoubleClick(Control frame, ManagedObjectContainer item)
        {
            Open();
        }

        public virtual void OnObjectChildDoublClick(Control frame, ManagedObjectContainer item, ManagedTreeNode[] children)
        {
        }

        public virtual void OnObjectSelect(Control frame, ManagedObjectContainer item)
        {
        }

        public virtual void OnObjectCheckInTreeView(ManagedTreeView tree, ManagedTreeNode mnode)
        {
        }

        public virtual ManagedTreeNode GetTreeList(PropertyModel property)
        {
            return null;
        }

        public virtual void OnDropObject(Control frame, ManagedObjectContainer item, object droppedObj)
        {
        }

        /// <summary>An object dropped on one property of the block (in a bank) is linked to that property.</summary>
        public virtual void OnDropObject(Control frame, ManagedObjectContainer item, string bankName, string propertyName, object droppedObj)
        {
            CreatorProperty property = GetProperty(propertyName);
            if (property != null && droppedObj != null)
                property.AddRemoteObject(droppedObj);
        }

        public virtual void UpdateDefaultTreeOnObjectChange(ManagedTreeNode targetTree, ManagedObjectEventArgs args)
        {
        }

        public virtual ManagedObject GetManagedObjectCopy()
        {
            return GetCopy();
        }

        public virtual void Serialize(CreatorSerializer serializer)
        {
            serializer.SerializeObject(this);
        }

        public virtual bool CanDropData(IDataObject dragObject, ManagedTreeNode targetTreeNode)
        {
            return false;
        }

        #endregion
    }
}
