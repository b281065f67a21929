/*
 * Tree node of a timer that forwards each menu command, key and double-click to the timer itself.
 * The context menu is rebuilt on each open, so every item's enabled state reflects the timer's Can
 * tests at that moment. Double-clicking and the Set DateTime item both open the same setting
 * dialog. The F2 and Delete keys reach the Rename and Clear handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IDE.Menus;
using Timer = Norvivex.Creator.PanelObjects.Timers.Timer;

namespace Norvivex.Creator.Tree {

	/// <summary>
	/// Tree node for a timer: its parameter sets below it, and a menu to rename, recall, clear or
	/// delete the timer and to set its date, time and repeat.
	/// </summary>
	public class TimerTreeNode : PanelObjectTreeNode {
		public TimerTreeNode( Timer ownerTimer )
			: base( ownerTimer ) {
			AllowDoubleClick = true;
		}

		public Timer OwnerTimer {
			get { return OwnerObject as Timer; }
		}

		#region overrides

		public override void ShowContextMenu( Control sender, Point pos ) {
			if( !AllowContextMenu ) {
				return;
			}
			ContextMenu menu = new ContextMenu();

			MenuItemEx menuRename = new MenuItemEx( "Rename", OnRename, Shortcut.F2 );
			MenuItemEx menuRecall = new MenuItemEx( "Recall", OnRecall, Shortcut.None );
			MenuItemEx menuClear = new MenuItemEx( "Clear", OnClear, Shortcut.Del );
			MenuItemEx menuDelete = new MenuItemEx( "Delete", OnDelete, Shortcut.None );
			// The caption "-" is the WinForms separator caption; the item has no handler.
			MenuItemEx menuSep1 = new MenuItemEx( "-", null, Shortcut.None );
			MenuItemEx menuDateTime = new MenuItemEx( "Set DateTime...", OnSetDateTime, Shortcut.None );

			menu.MenuItems.Add( menuRename );
			menu.MenuItems.Add( menuRecall );
			menu.MenuItems.Add( menuClear );
			menu.MenuItems.Add( menuDelete );
			menu.MenuItems.Add( menuSep1 );
			menu.MenuItems.Add( menuDateTime );

			menuRename.Enabled = OwnerTimer.CanRename();
			menuRecall.Enabled = OwnerTimer.CanRecall();
			menuClear.Enabled = OwnerTimer.CanClear();
			menuDelete.Enabled = OwnerTimer.CanDelete();
			menuDateTime.Enabled = OwnerTimer.CanRename();

			menu.Show( sender, pos );
		}

		/// <summary>
		/// KeyData includes modifier flags, so only unmodified keys match, and Shift+F2 does
		/// nothing here. Delete runs Clear, not Delete, and Recall has no key at all.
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

		/// <summary>Double-click opens the date and time setting.</summary>
		public override void DoubleClick() {
			OwnerTimer.ShowSettingDialog();
		}

		#endregion

		private void OnRename( object sender, EventArgs args ) {
			OwnerTimer.DoRename();
		}

		/// <summary>
		/// Recall is reachable only from the context menu.
		/// </summary>
		private void OnRecall( object sender, EventArgs args ) {
			OwnerTimer.DoRecall();
		}

		private void OnClear( object sender, EventArgs args ) {
			OwnerTimer.DoClear( true );
		}

		private void OnDelete( object sender, EventArgs args ) {
			OwnerTimer.DoDelete( true );
		}

		private void OnSetDateTime( object sender, EventArgs args ) {
			OwnerTimer.ShowSettingDialog();
		}
	}
}
