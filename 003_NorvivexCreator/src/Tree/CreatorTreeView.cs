/*
 * Routes the mouse, key, check-box and drag events of a Windows Forms tree view to the
 * CreatorTreeNode entries under them. A right click first selects the clicked entry and then opens
 * its menu, and a double click reaches only entries with AllowDoubleClick, and only for the left
 * button. Check changes made by code (Action Unknown) are neither cancelled for disabled entries
 * nor passed on to the entry. A drag puts the entry's object in the data as an ICreatorObject
 * array. Drag-over and drop both reduce the data through GetDraggedObjects and require the
 * target's AllowDrop and CanDrop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Tree
{
    /// <summary>
    /// The tree of design objects (project directory, link trees of forms). It hands the user's
    /// actions to its entries: the context menu, double click, keys and selection, the check
    /// boxes (AfterChecked), and the objects dragged onto an entry (CanDrop and DropObject).
    /// </summary>
    public class CreatorTreeView : TreeView
    {
        public CreatorTreeView()
        {
            // Keeps the selected entry highlighted while the tree does not have the focus.
            HideSelection = false;
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Button != MouseButtons.Right)
                return;
            // The clicked entry becomes the selection before its menu opens, even when it was not
            // selected before.
            SelectedNode = e.Node;
            CreatorTreeNode node = e.Node as CreatorTreeNode;
            if (node != null)
                node.ShowContextMenu(this, e.Location);
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            CreatorTreeNode node = e.Node as CreatorTreeNode;
            if (node != null && node.AllowDoubleClick && e.Button == MouseButtons.Left)
                node.DoubleClick();
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            CreatorTreeNode node = e.Node as CreatorTreeNode;
            if (node != null)
                node.AfterSelect();
        }

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);
            CreatorTreeNode node = e.Node as CreatorTreeNode;
            // Only the user's clicks on disabled entries are cancelled; code can still set Checked
            // on them.
            if (node != null && !node.Enabled && e.Action != TreeViewAction.Unknown)
                e.Cancel = true;
        }

        /// <summary>Only the user's clicks on a check box reach the entry.</summary>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            CreatorTreeNode node = e.Node as CreatorTreeNode;
            // RaiseAfterChecked also holds the event back while the entry's AllowAfterCheck is
            // false.
            if (node != null && e.Action != TreeViewAction.Unknown)
                node.RaiseAfterChecked();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The selected entry sees the key first, and when it sets Handled the default tree
            // handling is skipped.
            CreatorTreeNode node = SelectedNode as CreatorTreeNode;
            if (node != null)
                node.OnKeyDown(e);
            if (!e.Handled)
                base.OnKeyDown(e);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            CreatorTreeNode node = e.Item as CreatorTreeNode;
            // Entries without an object, or with AllowDrag false, start no drag.
            if (node == null || !node.AllowDrag || node.OwnerObject == null)
                return;
            DataObject data = new DataObject();
            // Stored under the array type so that the first lookup in GetDraggedObjects finds it;
            // the entry itself goes along under its own type.
            data.SetData(typeof(ICreatorObject[]), new[] { node.OwnerObject });
            data.SetData(typeof(CreatorTreeNode), node);
            // All three effects are offered here, but OnDragOver only ever answers Link or None.
            DoDragDrop(data, DragDropEffects.Link | DragDropEffects.Move | DragDropEffects.Copy);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // e.X and e.Y are screen coordinates, so PointToClient comes before the hit test.
            CreatorTreeNode target = GetNodeAt(PointToClient(new System.Drawing.Point(e.X, e.Y))) as CreatorTreeNode;
            ICreatorObject[] objects = GetDraggedObjects(e.Data);
            // A drag outside any entry, or one with no design objects, shows no effect.
            e.Effect = target != null && target.AllowDrop && objects.Length > 0 && target.CanDrop(objects)
                ? DragDropEffects.Link
                : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            CreatorTreeNode target = GetNodeAt(PointToClient(new System.Drawing.Point(e.X, e.Y))) as CreatorTreeNode;
            ICreatorObject[] objects = GetDraggedObjects(e.Data);
            // The same checks as in OnDragOver, so DropObject only reaches an entry that accepts
            // these objects.
            if (target != null && target.AllowDrop && objects.Length > 0 && target.CanDrop(objects))
                target.DropObject(objects);
        }

        /// <summary>
        /// The design objects of a drag: objects from another tree entry, or the objects selected
        /// in a drawing.
        /// </summary>
        public static ICreatorObject[] GetDraggedObjects(IDataObject data)
        {
            // Never returns null: missing data gives an empty array.
            if (data == null)
                return new ICreatorObject[0];
            ICreatorObject[] objects = data.GetData(typeof(ICreatorObject[])) as ICreatorObject[];
            if (objects != null)
                return objects;
            // Otherwise each format is tried in order, and the first that yields one design object
            // or a non-empty set of them is returned.
            foreach (string format in data.GetFormats())
            {
                object value;
                try
                {
                    value = data.GetData(format);
                }
                catch (Exception)
                {
                    // A format whose data cannot be read is skipped, and the search goes on with
                    // the next one.
                    continue;
                }
                if (value is ICreatorObject)
                    return new[] { (ICreatorObject)value };
                IEnumerable items = value as IEnumerable;
                // Strings are enumerable as chars, so they are left out.
                if (items != null && !(value is string))
                {
                    ICreatorObject[] found = items.OfType<ICreatorObject>().ToArray();
                    if (found.Length > 0)
                        return found;
                }
            }
            return new ICreatorObject[0];
        }
    }
}
