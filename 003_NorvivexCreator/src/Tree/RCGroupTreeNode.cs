/*
 * Tree node of an RC group whose actions all pass straight to the group. The context menu is built
 * anew on each open, and each item is enabled by the group's matching Can test at that moment. The
 * F2 and Delete keys reach the same handlers as the Rename and Clear items. No state is kept
 * besides the owner object held by the base class.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IDE.Menus;
using Norvivex.Creator.PanelObjects.RCGroups;

namespace Norvivex.Creator.Tree {

	/// <summary>
	/// Tree node for an RC group: its room controllers, and a menu to rename, clear or delete
	/// the group.
	/// </summary>
	public class RCGroupTreeNode : PanelObjectTreeNode {
		public RCGroupTreeNode( RCGroup ownerGroup )
			: base( ownerGroup ) {
		}

		public RCGroup OwnerGroup {
			get { return OwnerObject as RCGroup; }
		}

		#region overrides

		public override void ShowContextMenu( Control sender, Point pos ) {
			if( !AllowContextMenu ) {
				return;
			}
			ContextMenu menu = new ContextMenu();

			MenuItemEx menuRename = new MenuItemEx( "Rename", OnRename, Shortcut.F2 );
			MenuItemEx menuClear = new MenuItemEx( "Clear", OnClear, Shortcut.Del );
			MenuItemEx menuDelete = new MenuItemEx( "Delete", OnDelete, Shortcut.None );

			menu.MenuItems.Add( menuRename );
			menu.MenuItems.Add( menuClear );
			menu.MenuItems.Add( menuDelete );

			menuRename.Enabled = OwnerGroup.CanRename();
			menuClear.Enabled = OwnerGroup.CanClear();
			menuDelete.Enabled = OwnerGroup.CanDelete();

			menu.Show( sender, pos );
		}

		/// <summary>
		/// KeyData carries the modifier flags, so only an unmodified F2 or Delete matches. Delete
		/// clears the group rather than deleting it, matching the Del shortcut shown on Clear.
		/// </summary>
		public override void OnKeyDown( KeyEventArgs e ) {
			switch( e.KeyData ) {
				case Keys.F2:
					OnRename( this, EventArgs.Empty );
					break;
				case Keys.Delete:
					OnClear( this, EventArgs.Empty );
					break;
			}
		}

		#endregion

		private void OnRename( object sender, EventArgs args ) {
			OwnerGroup.DoRename();
		}

		private void OnClear( object sender, EventArgs args ) {
			OwnerGroup.DoClear( true );
		}

		private void OnDelete( object sender, EventArgs args ) {
			OwnerGroup.DoDelete( true );
		}
	}
}
