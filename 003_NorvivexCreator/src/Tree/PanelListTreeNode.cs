/*
 * Shows a panel list as a tree node and builds its right-click menu, whose entries hand each
 * action to the owning PanelList. Two submenus list the project's parameter sets and timers as
 * targets the list can be added to. These submenus are filled only while the list has a remote and
 * the IDE is offline. F2 and Delete run the same rename and clear handlers as the menu. A
 * double-click opens the list's select dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using IDE.Menus;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.LegoLib;
using Timer = Norvivex.Creator.PanelObjects.Timers.Timer;

namespace Norvivex.Creator.Tree
{
    public class PanelListTreeNode : PanelObjectTreeNode {
        #region properties

        public PanelList OwnerPanelList {
            get { return OwnerObject as PanelList; }
        }

        #endregion
        /// <summary>
        /// Double-click is allowed so DoubleClick below runs; Openable is turned off.
        /// </summary>
        public PanelListTreeNode( PanelList ownerPanelList )
            : base( ownerPanelList ) {
            AllowDoubleClick = true;
            Openable = false;
        }

        #region overrides

        public override void ShowContextMenu( Control sender, Point pos ) {
            if( !AllowContextMenu ) {
                return;
            }
            // The menu is rebuilt on every call, so enabled states and submenu entries reflect the
            // project and online state at the moment it opens.
            ContextMenu menu = new ContextMenu();

            MenuItemEx menuOpen = new MenuItemEx( "Open", OnMenuOpen, Shortcut.None );
            MenuItemEx menuRename = new MenuItemEx( "Rename", OnRename, Shortcut.F2 );
            MenuItemEx menuClear = new MenuItemEx( "Clear", OnClear, Shortcut.Del );
            MenuItemEx menuDelete = new MenuItemEx( "Delete", OnDelete, Shortcut.None );
            MenuItemEx menuSep1 = new MenuItemEx( "-", null, Shortcut.None );
            MenuItemEx menuAddPsets = new MenuItemEx( "Add ParameterSets...", OnAddPsets, Shortcut.None );
            MenuItemEx menuSep2 = new MenuItemEx( "-", null, Shortcut.None );
            MenuItemEx menuAddToParamSet = new MenuItemEx( "Add To ParameterSet", null, Shortcut.None );
            MenuItemEx menuAddToTimer = new MenuItemEx("Add To Timer", null, Shortcut.None);
            menuDelete.Icon = Global.GetDeleteIcon().ToBitmap();

            menu.MenuItems.Add( menuOpen );
            menu.MenuItems.Add( menuRename );
            menu.MenuItems.Add( menuClear );
            menu.MenuItems.Add( menuDelete );
            menu.MenuItems.Add( menuSep1 );
            menu.MenuItems.Add(menuAddPsets);
            menu.MenuItems.Add( menuSep2 );
            menu.MenuItems.Add(menuAddToParamSet);
            menu.MenuItems.Add(menuAddToTimer);

            menuRename.Enabled = OwnerPanelList.CanRename();
            menuClear.Enabled = OwnerPanelList.CanClear();
            menuDelete.Enabled = OwnerPanelList.CanDelete();

            // Both add-to submenus share this gate: without a remote, or while online, they stay
            // empty and disabled.
            bool makeEnabled = OwnerPanelList.HasRemote() && !IDEForm.Instance.IsOnline;

            bool enableAddToPset = makeEnabled;
            bool enableAddToTimer = makeEnabled;

            // "Add ParameterSets..." is enabled only offline and when at least one project
            // parameter set can be linked; Any stops at the first match and gives false for an
            // empty collection.
            bool validPsets = !IDEForm.Instance.IsOnline;
            if (validPsets)
            {
                validPsets = IDEForm.Instance.ProjectParamSets.Cast<ParameterSet>().Any(pset => OwnerPanelList.CanLink( pset ));
            }
            menuAddPsets.Enabled = validPsets;

            if( enableAddToPset ) {
                ApplicationLog.Debug( "Test PList <" + OwnerObject.LabelString + "> CanAddToPset:" );
                // Every parameter set gets an item, such as "3: Ramp" for Index 3 and label Ramp,
                // disabled when the set excludes this list; the Tag carries the set so one shared
                // handler knows the target.
                foreach( ParameterSet pset in IDEForm.Instance.ProjectParamSets ) {
                    MenuItemEx psetItem = new MenuItemEx( pset.Index + ": " + pset.LabelString, OnMenuAddToParamSet );
                    bool psetEnabled = ( pset.ShouldExclude( OwnerPanelList ) == false );
                    psetItem.Enabled = psetEnabled;
                    psetItem.Tag = pset;
                    menuAddToParamSet.MenuItems.Add( psetItem );
                }
                // The count is zero only when the project has no parameter sets, so the submenu
                // stays enabled even if every item in it is disabled.
                if( menuAddToParamSet.MenuItems.Count == 0 ) {
                    enableAddToPset = false;
                }
            }
            menuAddToParamSet.Enabled = enableAddToPset;

            if( enableAddToTimer ) {
                foreach( Timer timer in IDEForm.Instance.ProjectTimers ) {
                    MenuItemEx timerItem = new MenuItemEx( timer.Index + ": " + timer.LabelString, OnMenuAddToTimer );
                    // Timer items are never filtered or disabled; any timer in the project is
                    // offered.
                    timerItem.Enabled = true;
                    timerItem.Tag = timer;
                    menuAddToTimer.MenuItems.Add( timerItem );
                }
                if( menuAddToTimer.MenuItems.Count == 0 ) {
                    enableAddToTimer = false;
                }
            }
            menuAddToTimer.Enabled = enableAddToTimer;

            menu.Show( sender, pos );
        }

        protected void OnAddPsets(object sender, EventArgs args)
        {
            OwnerPanelList.AddPsets();
        }

        /// <summary>
        /// Shared by all parameter set items; a sender that is not a MenuItemEx, or whose Tag is
        /// not a ParameterSet, is ignored.
        /// </summary>
        protected void OnMenuAddToParamSet(object sender, EventArgs args)
        {
            MenuItemEx item = sender as MenuItemEx;
            if (item == null || !(item.Tag is ParameterSet)) {
                return;
            }
            AddToParamSet(item.Tag as ParameterSet);
        }

        protected void OnMenuAddToTimer(object sender, EventArgs args) {
            MenuItemEx item = sender as MenuItemEx;
            if( item == null || !( item.Tag is Timer ) ) {
                return;
            }
            AddToTimer( item.Tag as Timer );
        }

        /// <summary>
        /// Public so the list can be linked to a parameter set without going through the menu.
        /// </summary>
        public void AddToParamSet(ParameterSet pset)
        {
            OwnerPanelList.AddToPset(pset);
        }

        /// <summary>
        /// The timer, not the list, receives the link.
        /// </summary>
        public void AddToTimer( Timer timer ) {
            timer.AddRemoteObject( OwnerPanelList );
        }

		/// <summary>
		/// KeyData includes modifiers, so only a bare F2 or Delete matches. Delete clears the list
		/// rather than deleting it, matching the Del shortcut on the Clear item.
		/// </summary>
		public override void OnKeyDown( KeyEventArgs e ) {
			Keys key = e.KeyData;
			switch( key ) {
				case Keys.F2:
					OnRename( this, EventArgs.Empty );
					break;
				case Keys.Delete:
					OnClear( this, EventArgs.Empty );
					break;
			}
		}

		/// <summary>
		/// A double-click shows the select dialog, not Open.
		/// </summary>
		public override void DoubleClick() {
            OwnerPanelList.ShowSelectDialog();
		}

		#endregion

        #region events

		protected void OnMenuOpen( object sender, EventArgs args ) {
            OwnerPanelList.Open();
		}

		private void OnRename( object sender, EventArgs args ) {
            OwnerPanelList.DoRename();
		}

		private void OnClear( object sender, EventArgs args ) {
            OwnerPanelList.DoClear( true );
		}

		private void OnDelete( object sender, EventArgs args ) {
            OwnerPanelList.DoDelete( true );
		}

        #endregion
    }
}
