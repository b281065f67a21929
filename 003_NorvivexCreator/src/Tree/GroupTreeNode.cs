using System;
using System.Drawing;
using System.Windows.Forms;
using IDE.Menus;
using Norvivex.Creator.PanelObjects.Groups;

namespace Norvivex.Creator.Tree {

	/// <summary>
	/// Tree node for a group: its settings under "Property" and its members, and a menu to
	/// rename, clear or delete the group, open its master fader and choose its members.
	/// </summary>
	public class GroupTreeNode : PanelObjectTreeNode {
		public GroupTreeNode( Group ownerGroup )
			: base( ownerGroup ) {
			AllowDoubleClick = true;
			CreatorTreeNode propertyNode = ownerGroup.CreateGroupPropertyTreeNode();
			if( propertyNode != null ) {
				Nodes.Insert( 0, propertyNode );
			}
		}

		public Group OwnerGroup {
			get { return OwnerObject as Group; }
		}

		#region overrides

		/// <summary>
		/// The menu is rebuilt on every open, so its enabled states match the current project.
		/// </summary>
		public override void ShowContextMenu( Control sender, Point pos ) {
			if( !AllowContextMenu ) {
				return;
			}
			ContextMenu menu = new ContextMenu();

			MenuItemEx menuRename = new MenuItemEx( "Rename", OnRename, Shortcut.F2 );
			MenuItemEx menuClear = new MenuItemEx( "Clear", OnClear, Shortcut.Del );
			MenuItemEx menuDelete = new MenuItemEx( "Delete", OnDelete, Shortcut.None );
			MenuItemEx menuSep1 = new MenuItemEx( "-", null, Shortcut.None );
			MenuItemEx menuMasterFader = new MenuItemEx( "Master Fader...", OnMasterFader, Shortcut.None );
			MenuItemEx menuSelect = new MenuItemEx( "Group Node List...", OnShowNodeList, Shortcut.None );

			menu.MenuItems.Add( menuRename );
			menu.MenuItems.Add( menuClear );
			menu.MenuItems.Add( menuDelete );
			menu.MenuItems.Add( menuSep1 );
			menu.MenuItems.Add( menuMasterFader );
			menu.MenuItems.Add( menuSelect );

			menuRename.Enabled = OwnerGroup.CanRename();
			menuClear.Enabled = OwnerGroup.CanClear();
			menuDelete.Enabled = OwnerGroup.CanDelete();
			menuMasterFader.Enabled = OwnerGroup.CanShowMasterFader();
			menuSelect.Enabled = OwnerGroup.CanShowSelectDialog();

			menu.Show( sender, pos );
		}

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

		/// <summary>Double-click opens the master fader.</summary>
		public override void DoubleClick() {
			OwnerGroup.ShowMasterFader();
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

		private void OnMasterFader( object sender, EventArgs args ) {
			OwnerGroup.ShowMasterFader();
		}

		private void OnShowNodeList( object sender, EventArgs args ) {
			OwnerGroup.ShowSelectDialog();
		}
	}
}
