/*
 * Represents a panel node that opens no form of its own and builds its context menu from either
 * the node's own command checks or the view's. Construction hooks the form-wide node-removal
 * event, and the handler unhooks itself once the removed node is this one. The menu is rebuilt on
 * every call. Bulk rename replaces rename when two or more nodes are selected, and copy, duplicate
 * and z-order commands are disabled when the owner is a Gonzo.
 */
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Views;
using IDE.Menus;
using Northwoods.Go;
using System;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
    public class GroupPanelNode : AbstractNode
    {
        public GroupPanelNode() : base()
        {
            // Every instance subscribes to the form-wide NodeRemoved event and unsubscribes when
            // it is removed itself, so the form no longer keeps the node reachable.
            IDEForm.Instance.NodeRemoved += new GraphDocEventHandler(OnNodeRemoved);
        }

        /// <summary>
        /// Runs for every node removal; the reference check stops other nodes' removals from
        /// detaching this handler. Removing a newly created delegate works because delegates
        /// compare equal by target and method.
        /// </summary>
        void OnNodeRemoved(object sender, GraphDocEventArgs args)
        {
            if (args != null && args.Node == this)
                IDEForm.Instance.NodeRemoved -= new GraphDocEventHandler(OnNodeRemoved);
        }

        protected override AbstractForm CreateNodeForm()
        {
            return null;
        }

        public void DisposeCCP()
        {
        }
        public override void Open()
        {
            if (!CanOpen())
            {
                return;
            }

            // The returned form is not kept, and in this class the factory yields null, so opening
            // creates no window.
            CreateNodeForm();
        }

        public override void Close()
        {
        }

        /// <summary>
        /// Returns null when the node has no view, so callers must handle a missing menu;
        /// fromGraphView decides whether enablement comes from the view's command checks or from
        /// this node's own checks.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            if (View == null)
            {
                return null;
            }

            View.RestoreMultiSelect();

            ContextMenu mnuNode = new ContextMenu();

            // Every item is built before deciding which to add; only one of the two rename items
            // is placed in the menu.
            MenuItemEx item1Open = new MenuItemEx("Open", OnMenuOpen, Shortcut.None);
            MenuItemEx item4Rename = new MenuItemEx("Rename", OnMenuRename, Shortcut.F2);
            MenuItemEx item4BulkRename = new MenuItemEx("Rename Selection...", OnMenuBulkRename, Shortcut.F2);
            MenuItemEx item6Delete = new MenuItemEx("Delete", OnMenuDelete, Shortcut.Del);
            MenuItemEx item7Sep = new MenuItemEx("-", null, Shortcut.None);
            MenuItemEx item8Cut = new MenuItemEx("Cut", OnMenuCut, Shortcut.CtrlX);
            MenuItemEx item9Copy = new MenuItemEx("Copy", OnMenuCopy, Shortcut.CtrlC);
            MenuItemEx item10Duplicate = new MenuItemEx("Duplicate", OnMenuDuplicate, Shortcut.CtrlD);
            MenuItemEx item11Sep = new MenuItemEx("-", null, Shortcut.None);
            MenuItemEx itemCopyParameter = new MenuItemEx("Copy Parameters", OnMenuCopyParameter, Shortcut.CtrlG);
            MenuItemEx itemPasteParameter = new MenuItemEx("Paste Parameters", OnMenuPasteParameter, Shortcut.CtrlR);
            MenuItemEx item12Sep = new MenuItemEx("-", null, Shortcut.None);
            MenuItemEx item13BringToFront = new MenuItemEx("Bring To Front", OnMenuBringToFront, Shortcut.CtrlF);
            MenuItemEx item14SendToBack = new MenuItemEx("Send To Back", OnMenuSendToBack, Shortcut.CtrlB);
            MenuItemEx item15Sep = new MenuItemEx("-", null, Shortcut.None);

            // Only delete, cut and copy get icons.
            item6Delete.Icon = Global.GetDeleteIcon().ToBitmap();
            item8Cut.Icon = Global.GetCutIcon().ToBitmap();
            item9Copy.Icon = Global.GetCopyIcon().ToBitmap();

            mnuNode.MenuItems.Add(item1Open);
            if (View != null)
            {
                // With zero or one selected node the single Rename item appears; with two or more,
                // Rename Selection... takes its place.
                if (View.Selection.Count < 2)
                {
                    mnuNode.MenuItems.Add(item4Rename);
                }
                else
                {
                    mnuNode.MenuItems.Add(item4BulkRename);
                }
            }
            mnuNode.MenuItems.Add(item6Delete);
            mnuNode.MenuItems.Add(item7Sep);
            mnuNode.MenuItems.Add(item8Cut);
            mnuNode.MenuItems.Add(item9Copy);
            mnuNode.MenuItems.Add(item10Duplicate);
            mnuNode.MenuItems.Add(item11Sep);
            mnuNode.MenuItems.Add(itemCopyParameter);
            mnuNode.MenuItems.Add(itemPasteParameter);
            mnuNode.MenuItems.Add(item12Sep);
            mnuNode.MenuItems.Add(item13BringToFront);
            mnuNode.MenuItems.Add(item14SendToBack);
            mnuNode.MenuItems.Add(item15Sep);

            // When fromGraphView is false, bulk rename has no separate check and falls back to
            // CanRename.
            bool bCanOpen = fromGraphView ? View.CanCommandOpen() : CanOpen();
            bool bCanRename = fromGraphView ? View.CanCommandRename() : CanRename();
            bool bCanBulkRename = fromGraphView ? View.CanCommandBulkRename() : CanRename();
            bool bCanCut = fromGraphView ? View.CanCommandCut() : CanCut();
            bool bCanCopy = fromGraphView ? View.CanCommandCopy() : CanCopy();
            // Copy is also refused under a Gonzo owner, and this combined flag drives Duplicate as
            // well.
            bCanCopy = bCanCopy && !(OwnerDSP is Gonzo);

            bool bCanCopyParameter = fromGraphView ? View.CanCommandCopyParameter() : CanCopyParameter();
            bool bCanPasteParameter = fromGraphView ? View.CanCommandPasteParameter() : CanPasteParameter();
            bool bCanToggleZOrder = fromGraphView ? View.CanCommandToggleZOrder() : CanToggleZOrder();
            // The same Gonzo rule applies to z-order, so Bring To Front and Send To Back are
            // enabled or disabled together.
            bCanToggleZOrder = bCanToggleZOrder && !(OwnerDSP is Gonzo);
            bool bCanDelete = fromGraphView ? View.CanCommandDelete() : CanDelete();

            item1Open.Enabled = bCanOpen;
            item4Rename.Enabled = bCanRename;
            item4BulkRename.Enabled = bCanBulkRename;
            item8Cut.Enabled = bCanCut;
            item9Copy.Enabled = bCanCopy;
            // Duplicate has no check of its own and follows copy.
            item10Duplicate.Enabled = bCanCopy;
            itemCopyParameter.Enabled = bCanCopyParameter;
            itemPasteParameter.Enabled = bCanPasteParameter;
            item13BringToFront.Enabled = bCanToggleZOrder;
            item14SendToBack.Enabled = bCanToggleZOrder;
            item6Delete.Enabled = bCanDelete;

            return mnuNode;
        }

        /// <summary>
        /// No item in the menu built above points to this handler; any behavior comes from
        /// overrides.
        /// </summary>
        protected virtual void OnMenuDumpHashTables(Object sender, EventArgs args)
        {
            // Default implementation does nothing
        }
    }
}
