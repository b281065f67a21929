/*
 * Shows a parameter set as a tree node and builds its right-click menu for rename, recall, clear,
 * delete, copy and paste. The menu also has submenus to add the set to project panel lists or
 * timers, and an entry for the set's node list dialog. Every action is handed to the owning
 * ParameterSet. F2, Delete, Ctrl+C and Ctrl+V run the same handlers as the menu, and a
 * double-click opens the same select dialog as the node list entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IDE.Menus;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Timers;
using Timer = Norvivex.Creator.PanelObjects.Timers.Timer;

namespace Norvivex.Creator.Tree {

	public class ParameterSetTreeNode : PanelObjectTreeNode {
		/// <summary>
		/// Double-click is allowed so DoubleClick below runs; Openable is turned off.
		/// </summary>
		public ParameterSetTreeNode( ParameterSet ownerParameterSet )
			: base( ownerParameterSet ) {
			AllowDoubleClick = true;
            Openable = false;
		}

		public ParameterSet OwnerParameterSet {
			get { return OwnerObject as ParameterSet; }
		}

		#region overrides
		public override void ShowContextMenu( Control sender, Point pos ) {
			if( !AllowContextMenu ) {
				return;
			}
			// The menu is rebuilt on each call, so its state matches the project and online state
			// when it opens.
			ContextMenu menu = new ContextMenu();

			MenuItemEx menuRename = new MenuItemEx( "Rename", OnRename, Shortcut.F2 );
			MenuItemEx menuRecall = new MenuItemEx( "Recall", OnRecall, Shortcut.None );
			MenuItemEx menuClear = new MenuItemEx( "Clear", OnClear, Shortcut.Del );
			MenuItemEx menuDelete = new MenuItemEx( "Delete", OnDelete, Shortcut.None );
			MenuItemEx menuSep1 = new MenuItemEx( "-", null, Shortcut.None );
			MenuItemEx menuCopy = new MenuItemEx( "Copy", OnCopy, Shortcut.CtrlC );
			MenuItemEx menuPaste = new MenuItemEx( "Paste", OnPaste, Shortcut.CtrlV );
			MenuItemEx menuPasteDefaultParams = new MenuItemEx( "Paste as Default Parameters", OnPasteDefaultParams, Shortcut.None );
			MenuItemEx menuSep2 = new MenuItemEx( "-", null, Shortcut.None );
            MenuItemEx menuAddToList = new MenuItemEx( "Add To ParameterSet List", null, Shortcut.None );
            MenuItemEx menuAddToTimer = new MenuItemEx( "Add To Timer", null, Shortcut.None );
            MenuItemEx menuSep3 = new MenuItemEx( "-", null, Shortcut.None );
            MenuItemEx menuShow = new MenuItemEx( "ParameterSet Node List...", OnShowNodeList, Shortcut.None );
			menuDelete.Icon = Global.GetDeleteIcon().ToBitmap();
			menuCopy.Icon = Global.GetCopyIcon().ToBitmap();

			menu.MenuItems.Add( menuRename );
			menu.MenuItems.Add( menuRecall );
            menu.MenuItems.Add( menuClear );
			menu.MenuItems.Add( menuDelete );
			menu.MenuItems.Add( menuSep1 );
			menu.MenuItems.Add( menuCopy );
			menu.MenuItems.Add( menuPaste );
            menu.MenuItems.Add( menuPasteDefaultParams );
            menu.MenuItems.Add( menuSep2 );
            menu.MenuItems.Add( menuAddToList );
            menu.MenuItems.Add( menuAddToTimer );
            
	
			// The panel list submenu is enabled only if at least one list accepts this set, unlike
			// the timer submenu, which needs only one timer to exist.
			bool foundTarget = false;
			bool makeEnabled = OwnerParameterSet.HasRemote() && !IDEForm.Instance.IsOnline;
			bool enableAddToList = makeEnabled;
            bool enableAddToTimer = makeEnabled;


			if( enableAddToList ) {
				foreach( PanelList panelList in IDEForm.Instance.ProjectPanelLists ) {
					MenuItemEx listItem = new MenuItemEx( panelList.Index + ": " + panelList.LabelString, OnMenuAddToPanelList );
					// Exclusion is asked of each panel list about this parameter set.
					bool enableListItem = ( panelList.ShouldExclude( OwnerParameterSet ) == false );
					listItem.Enabled = enableListItem;
					// Accumulates across lists; for example, with three lists where one does not
					// exclude the set, the result is true.
					foundTarget |= enableListItem;
					listItem.Tag = panelList;
					menuAddToList.MenuItems.Add( listItem );
				}
			}
			// When the gate is off, no list is checked, foundTarget stays false and the submenu is
			// disabled.
			menuAddToList.Enabled = foundTarget;

            if (enableAddToTimer)
            {
                foreach (Timer timer in IDEForm.Instance.ProjectTimers) {
                    MenuItemEx timerItem = new MenuItemEx(timer.Index + ": " + timer.LabelString, OnMenuAddToTimer);
                    timerItem.Enabled = true;
                    timerItem.Tag = timer;
                    menuAddToTimer.MenuItems.Add(timerItem);
                }
                // Empty only when the project has no timers; the items themselves are never
                // disabled.
                if (menuAddToTimer.MenuItems.Count == 0)
                {
                    enableAddToTimer = false;
                }
            }
            menuAddToTimer.Enabled = enableAddToTimer;

            // The separator and the node list entry go last, below the two submenus.
            menu.MenuItems.Add(menuSep3);
            menu.MenuItems.Add( menuShow );

			// Each enabled state is read from the owner at the moment the menu opens.
			menuRename.Enabled = OwnerParameterSet.CanRename();
			menuRecall.Enabled = OwnerParameterSet.CanRecall();
			menuClear.Enabled = OwnerParameterSet.CanClear();
            menuDelete.Enabled = OwnerParameterSet.CanDelete();
			menuCopy.Enabled = OwnerParameterSet.CanCopy();
			menuPaste.Enabled = OwnerParameterSet.CanPaste();
			// Both paste entries share the same CanPaste check.
			menuPasteDefaultParams.Enabled = OwnerParameterSet.CanPaste();
            menuShow.Enabled = OwnerParameterSet.CanShowSelectDialog();

			menu.Show( sender, pos );
		}

        /// <summary>
        /// A sender whose Tag is not a PanelList is ignored.
        /// </summary>
        protected void OnMenuAddToPanelList(object sender, EventArgs args) {
            MenuItemEx item = sender as MenuItemEx;
            if( item == null || !( item.Tag is PanelList ) ) {
                return;
            }
            AddToPanelList( item.Tag as PanelList );
        }

        /// <summary>
        /// The panel list, not the set, receives the link.
        /// </summary>
        public void AddToPanelList( PanelList panelList ) {
            panelList.AddRemoteObject(OwnerParameterSet);
        }

        protected void OnMenuAddToTimer(object sender, EventArgs args) {
            MenuItemEx item = sender as MenuItemEx;
            if (item == null || !(item.Tag is Timer))
            {
                return;
            }
            AddToTimer(item.Tag as Timer);
        }

        /// <summary>
        /// The timer receives the link.
        /// </summary>
        public void AddToTimer(Timer timer) {
            timer.AddRemoteObject(OwnerParameterSet);
        }

		/// <summary>
		/// KeyData includes modifiers, so Control|C matches Ctrl+C exactly and Ctrl+Shift+C does
		/// not.
		/// </summary>
		public override void OnKeyDown( KeyEventArgs e )
		{
			Keys key = e.KeyData;
			switch( key )
			{
				case Keys.F2:
					OnRename( this, EventArgs.Empty );
					break;
				case Keys.Delete:
					OnClear( this, EventArgs.Empty );
					break;
				case Keys.Control | Keys.C:
					OnCopy( this, EventArgs.Empty );
					break;
				case Keys.Control | Keys.V:
					OnPaste( this, EventArgs.Empty );
					break;
			}
        }

        public override void DoubleClick() {
            OwnerParameterSet.ShowSelectDialog();
		}

		#endregion

		private void OnRename( object sender, EventArgs args ) {
            OwnerParameterSet.DoRename();
		}

		private void OnRecall( object sender, EventArgs args ) {
            OwnerParameterSet.DoRecall();
		}

		private void OnClear( object sender, EventArgs args ) {
            OwnerParameterSet.DoClear( true );
		}

		private void OnDelete( object sender, EventArgs args ) {
            OwnerParameterSet.DoDelete( true );
		}

		private void OnCopy( object sender, EventArgs args ) {
            OwnerParameterSet.DoCopy();
        }

		private void OnPaste( object sender, EventArgs args ) {
            // Plain paste passes false; the "Paste as Default Parameters" entry passes true.
            OwnerParameterSet.DoPaste( false );
        }

		private void OnPasteDefaultParams( object sender, EventArgs args ) {
			OwnerParameterSet.DoPaste( true );
		}

		/// <summary>
		/// Opens the same dialog as a double-click.
		/// </summary>
		private void OnShowNodeList( object sender, EventArgs args ) {
            OwnerParameterSet.ShowSelectDialog();
        }

	}
}
