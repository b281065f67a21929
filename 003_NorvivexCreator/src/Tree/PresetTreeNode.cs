/*
 * Tree node for a Preset panel object that offers Rename, Store, Recall and Clear through a
 * context menu and the F2 and Delete keys. Each action goes through OwnerPreset, which is the
 * owner object cast to Preset. Menu entries are enabled by the preset's CanRename, CanStore,
 * CanRecall and CanClear checks. The key handler calls Rename and Clear directly without
 * consulting those checks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;
using IDE.Menus;

namespace Norvivex.Creator.Tree
{
	public class PresetTreeNode : PanelObjectTreeNode
	{
		/// <summary>
		/// Double-click is allowed, while drop, delete and open are switched off. When ForPreset is
		/// set, dragging and cleaning are also switched off.
		/// </summary>
		public PresetTreeNode(Preset ownerPreset, bool forPreset) : base(ownerPreset, forPreset)
		{
			this.AllowDoubleClick = true;
			this.AllowDrop = false;
			this.Deletable = false;
			this.Openable = false;
			if (this.ForPreset)
			{
				this.AllowDrag = false;
				this.Deletable = false;
				this.Cleanable = false;
			}
		}

		/// <summary>
		/// Builds a new menu on every call, so each entry's enabled state reflects the preset at
		/// that moment; nothing is shown when AllowContextMenu is false.
		/// </summary>
		public override void ShowContextMenu(Control sender, Point pos)
		{
			if (!this.AllowContextMenu)
			{
				return;
			}
			ContextMenu contextMenu = new ContextMenu();
			MenuItemEx menuItemEx = new MenuItemEx("Rename", new EventHandler(this.OnRename), Shortcut.F2);
			MenuItemEx menuItemEx2 = new MenuItemEx("Store", new EventHandler(this.OnStore), Shortcut.None);
			MenuItemEx menuItemEx3 = new MenuItemEx("Recall", new EventHandler(this.OnRecall), Shortcut.None);
			MenuItemEx menuItemEx4 = new MenuItemEx("Clear", new EventHandler(this.OnClear), Shortcut.Del);
			contextMenu.MenuItems.Add(menuItemEx);
			contextMenu.MenuItems.Add(menuItemEx2);
			contextMenu.MenuItems.Add(menuItemEx3);
			contextMenu.MenuItems.Add(menuItemEx4);
			menuItemEx.Enabled = this.OwnerPreset.CanRename();
			menuItemEx2.Enabled = this.OwnerPreset.CanStore();
			menuItemEx3.Enabled = this.OwnerPreset.CanRecall();
			menuItemEx4.Enabled = this.OwnerPreset.CanClear();
			contextMenu.Show(sender, pos);
		}

		/// <summary>
		/// Matches the exact KeyData, so a combination such as Shift+Delete falls through and does
		/// nothing.
		/// </summary>
		public override void OnKeyDown(KeyEventArgs e)
		{
			Keys keyData = e.KeyData;
			switch (keyData)
			{
			case Keys.F2:
				this.OnRename(this, EventArgs.Empty);
				return;
			case Keys.Delete:
				this.OnClear(this, EventArgs.Empty);
				return;
			}
		}

		private void OnRename(object sender, EventArgs args)
		{
			this.OwnerPreset.DoRename();
		}

		private void OnStore(object sender, EventArgs args)
		{
			// Passes true to DoStore, as OnClear does to DoClear.
			this.OwnerPreset.DoStore(true);
		}

		private void OnRecall(object sender, EventArgs args)
		{
			this.OwnerPreset.DoRecall();
		}

		private void OnClear(object sender, EventArgs args)
		{
			this.OwnerPreset.DoClear(true);
		}

		/// <summary>
		/// Null when the owner object is not a Preset.
		/// </summary>
		public Preset OwnerPreset
		{
			get
			{
				return this.OwnerObject as Preset;
			}
		}
	}
}
