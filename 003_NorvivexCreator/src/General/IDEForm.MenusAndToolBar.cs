/*
 * Builds the form's main menu and toolbar from configuration, sends their clicks to form methods
 * by name through reflection, and runs the File menu, the View menu and the Dante domain
 * visibility filter. InitMenu and InitToolBar walk MenuInfo and ToolBarInfo trees, taking the
 * monitor-mode variant when IsMonitorMode is set. They register commands in menuItemMap and
 * toolBarItemMap, which FindMenuItem and FindToolBarItem read. Each item stores a method name in
 * Target, and OnSelectItem resolves and invokes that method on this form. The Dante Domains
 * submenu is rebuilt on each View popup; its entries in OldDanteDomainsList and the
 * IsCheckedShowAll flag are the shared state that UpdateDomainFilter and the single-node checks
 * use to set device and link visibility.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Northwoods.Go;

using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;

using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using IDE.Menus;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Util;
using Norvivex.Creator.Views;

using Norvivex.LegoLib;
using Norvivex.LegoLib.Util;

using Newtonsoft.Json.Linq;

namespace Norvivex.Creator.General
{
    public partial class IDEForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Must run before any FindMenuItem call, because menuItemMap is filled only here and in
        /// CreateMenuItem; the popup hooks and enable states set below depend on that map.
        /// </summary>
        private void InitMenu()
        {
            // Create the menu
            Menu = new MainMenu();

            // Add items from the app config file
            MenuInfo menuInfo;
            // Monitor mode loads a separate menu tree from the project configuration, so command
            // lookups later may return null for commands that tree lacks.
            if (IsMonitorMode)
            {
                menuInfo = ProjectConfiguration.MainMenuCSMInfo;
            }
            else
            {
                menuInfo = ProjectConfiguration.MainMenuInfo;
            }
            foreach (MenuInfo itemInfo in menuInfo.MenuItems)
            {
                System.Windows.Forms.MenuItem item = CreateMenuItem(itemInfo);
                if (item != null)
                {
                    Menu.MenuItems.Add(item);
                    // DUMMY and SEPARETOR entries are added to the menu but kept out of the map,
                    // since several of them can share one CommandType. For any other type, a later
                    // entry with the same CommandType replaces the earlier one in the map.
                    if (itemInfo.CommandType != IDEForm.CommandType.DUMMY && itemInfo.CommandType != IDEForm.CommandType.SEPARETOR)
                    {
                        menuItemMap[itemInfo.CommandType] = item;
                    }
                }
            }
            // Both popup handlers rebuild their submenus every time the menu opens, so recent
            // files and Dante domains reflect the current state rather than the state at startup.
            var menuItem = this.FindMenuItem(IDEForm.CommandType.FILE);
            if (menuItem != null)
            {
                menuItem.Popup += FileMenuPopup;
            }

            var viewMenu = FindMenuItem(IDEForm.CommandType.VIEW);
            if (viewMenu != null)
            {
                viewMenu.Popup += ViewMenuPopup;
            }

            // The domain filter starts with "Show All" selected, so UpdateDomainFilter only resets
            // visibility until the user picks specific entries.
            IsCheckedShowAll = true;

            ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_TOGGLE_REMOTE_MODE, true);
            ChangeCommandEnableState(IDEForm.CommandType.SYSTEM_REMOTE_NETWORK_CONNECTION, isRemoteConnectionMode);
            // The firmware update command stays in the menu tree but is shown only when the
            // application runs in debug mode.
            var firmwareMenu = this.FindMenuItem(CommandType.SYSTEM_UPDATE_FIRMWARE);
            if(firmwareMenu != null)
            {
                firmwareMenu.Visible = AppMain.DebugMode;
            }
        }

        /// <summary>
        /// Rebuilds the Recent Files submenu from the registry list each time the File menu opens,
        /// and stores each full path in the item's Tag for SelectRecentFileSubMenu.
        /// </summary>
        private void FileMenuPopup(System.Object sender, System.EventArgs args)
        {
            var subMenu = FindMenuItem(CommandType.FILE_RECENT_FILES);

            if (subMenu != null)
            {
                subMenu.MenuItems.Clear();
                // Paths that no longer exist on disk are skipped, and the numbering counts only
                // added items. For example, for a, a missing b, and c, the entries are "a (&1)"
                // and "c (&2)".
                foreach (string file in Registry.GetRecentFileList())
                {
                    FileInfo fileInfo = new FileInfo(file);
                    if (fileInfo.Exists)
                    {
                        string menuName = fileInfo.Name;
                        // The "&" makes the number the keyboard mnemonic for the entry.
                        menuName += " (&" + (subMenu.MenuItems.Count + 1) + ")";
                        MenuItemEx item = new MenuItemEx(menuName, new System.EventHandler(this.SelectRecentFileSubMenu));
                        item.Tag = file;
                        subMenu.MenuItems.Add(item);
                    }
                }

                // The submenu is disabled while online, and also when no listed file still exists.
                if (IsOnline || subMenu.MenuItems.Count == 0) {
                    subMenu.Enabled = false;
                }
                else {
                    subMenu.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The path comes from the Tag set in FileMenuPopup; an empty or missing Tag does nothing,
        /// otherwise the same open path as File &gt; Open is used with the dialog skipped.
        /// </summary>
        private void SelectRecentFileSubMenu(System.Object sender, System.EventArgs args)
        {
            var item = (MenuItemEx)sender;
            if (item == null)
            {
                return;
            }

            // "as string" yields null for a non-string Tag, which the next check treats like an
            // empty path.
            var menuPath = item.Tag as string;
            if (string.IsNullOrEmpty(menuPath))
            {
                return;
            }

            OpenProjectFile(menuPath);
        }

        /// <summary>
        /// Recreates the Dante Domains submenu as "Show All", one entry per managed domain, then
        /// Ad-hoc and Non-Dante. Only the entries after "Show All" go into OldDanteDomainsList,
        /// which the filter methods read.
        /// </summary>
        private void ViewMenuPopup(System.Object sender, System.EventArgs args)
        {
            var viewDanteDomainMenu = FindMenuItem(CommandType.VIEW_DANTE_DOMAINS);
            if(viewDanteDomainMenu != null){
                var danteDomainTable = DanteNetworkController.Instance.DanteDomainSelectionDic;
                var newDomainList = new List<MenuItemEx>();
                var allMenu = new MenuItemEx(ShowAllDomainsText, new EventHandler(SelectDanteDomains));
                allMenu.Tag = ShowAllDomainsText;
                allMenu.Checked = IsCheckedShowAll;

                // Domain entries exist only while connected to DDM and the domain table is
                // available; UUIDs in Global.UnmanagedUuids are left out, because those devices
                // are covered by the Ad-hoc entry.
                if (IsConnectedDDM && danteDomainTable != null) {
                    foreach (var domainUuid in danteDomainTable.Values) {
                        if (!Global.UnmanagedUuids.Contains(domainUuid.DomainUuid)) {
                            // The caption uses the table value's string form, while the Tag holds
                            // its DomainUuid. Matching in the filter uses the Tag.
                            var singleDomainMenu = new MenuItemEx($"Show {domainUuid}", new EventHandler(SelectDanteDomains));
                            singleDomainMenu.Tag = domainUuid.DomainUuid;
                            newDomainList.Add(singleDomainMenu);
                        }
                    }
                }
                // Ad-hoc and Non-Dante entries use their display text as Tag, which is how the
                // filter tells them apart from domain UUID tags.
                var adhocMenu = new MenuItemEx(ShowAdhocText, new EventHandler(SelectDanteDomains));
                adhocMenu.Tag = ShowAdhocText;
                var nonDanteMenu = new MenuItemEx(ShowNonDanteText, new EventHandler(SelectDanteDomains));
                nonDanteMenu.Tag = ShowNonDanteText;
                newDomainList.Add(adhocMenu);
                newDomainList.Add(nonDanteMenu);

                // Check marks survive a rebuild only while a partial filter is active. A new entry
                // is checked when a previously checked entry had an equal Tag. For example, if
                // Ad-hoc and domain X were checked and X has left the table, only Ad-hoc stays
                // checked.
                if(!IsCheckedShowAll && OldDanteDomainsList.Count() != 0)
                {
                    var oldCheckedDomainList = OldDanteDomainsList.Where(menu => menu.Checked);
                    foreach(var newMenu in newDomainList)
                    {
                        newMenu.Checked = oldCheckedDomainList.Any(list => list.Tag.Equals(newMenu.Tag));
                    }
                }

                // The old submenu items are dropped here, and OldDanteDomainsList is replaced, so
                // later clicks act on the entries now on screen.
                viewDanteDomainMenu.MenuItems.Clear();
                viewDanteDomainMenu.MenuItems.Add(allMenu);
                viewDanteDomainMenu.MenuItems.AddRange(newDomainList.ToArray());
                OldDanteDomainsList = newDomainList;
           }
        }

        /// <summary>
        /// Toggles the clicked entry and then reapplies the filter. Checking a specific entry
        /// clears "Show All"; unchecking one leaves "Show All" as it was.
        /// </summary>
        private void SelectDanteDomains(System.Object sender, System.EventArgs args)
        {
            var item = (MenuItemEx)sender;
            if (item == null)
            {
                return;
            }

            string selecctedItem = item.Tag.ToString();
            if (string.IsNullOrEmpty(selecctedItem))
            {
                return;
            }

            // "Show All" is never in OldDanteDomainsList, so for it this lookup finds nothing and
            // only the flip below runs.
            var oldselectedDomain = OldDanteDomainsList.FirstOrDefault(menu => menu.Tag.Equals(selecctedItem));
            if(oldselectedDomain != null)
            {
                oldselectedDomain.Checked = ! oldselectedDomain.Checked;
                IsCheckedShowAll = (!oldselectedDomain.Checked) && IsCheckedShowAll;
            }

            // Clicking "Show All" flips the flag. When it becomes true, UpdateDomainFilter makes
            // every device visible, but the individual check marks are kept.
            if (selecctedItem.Equals(ShowAllDomainsText))
            {
                IsCheckedShowAll = !IsCheckedShowAll;
            }

            UpdateDomainFilter();
        }

        /// <summary>
        /// With "Show All" set this only resets visibility. Otherwise every NetworkNode and
        /// SmartNode is hidden first, and each checked entry shows the devices it selects, so a
        /// device shows when any checked entry selects it.
        /// </summary>
        public void UpdateDomainFilter()
        {
            if (IsCheckedShowAll)
            {
                ResetDomainFilter();
                return;
            }

            // Start from all devices hidden so that unchecked entries need no handling; only the
            // checked entries below turn devices back on.
            GetAbstractNodes<NetworkDevice>().Where(nd => nd is NetworkNode || nd is SmartNode).ToList().ForEach(targetNode => {
                        SetVisible(targetNode, false);
                    });

            // Ad-hoc selects NetworkNodes that have a Dante card and SmartNodes whose current
            // domain is unmanaged. A NetworkNode without a Dante card never matches this entry.
            foreach (var checkedInfo in OldDanteDomainsList.Where(menu => menu.Checked))
            {
                if (checkedInfo.Tag.Equals(ShowAdhocText))
                {
                    GetAbstractNodes<NetworkDevice>().Where(nd => nd is NetworkNode || nd is SmartNode).ToList().ForEach(targetNode => {
                        var netNode = targetNode as NetworkNode;
                        if (netNode != null && (netNode.HasDanteDigitalCard() &&
                                Global.UnmanagedUuids.Contains(netNode.CurrentDanteDomainUuid)))
                        {
                            SetVisible(targetNode, checkedInfo.Checked);
                        }

                        var smartNode = targetNode as SmartNode;
                        if (smartNode != null && Global.UnmanagedUuids.Contains(smartNode.CurrentDanteDomainUuid))
                        {
                            SetVisible(targetNode, checkedInfo.Checked);
                        }
                    });
                }
                else if (checkedInfo.Tag.Equals(ShowNonDanteText))
                {
                    // Non-Dante selects only NetworkNodes without a Dante digital card; SmartNodes
                    // are not included in this entry.
                    GetAbstractNodes<NetworkNode>().Where(node => !node.HasDanteDigitalCard()).ToList().ForEach(nwNode =>
                    {
                        SetVisible(nwNode, checkedInfo.Checked);
                    });
                }
                else
                {
                    // Any other entry's Tag is a domain UUID, which is compared with the device's
                    // current domain. A node whose CurrentDanteDomainUuid is null does not match
                    // any domain entry.
                    GetAbstractNodes<NetworkDevice>().Where(nd => nd is NetworkNode || nd is SmartNode).ToList().ForEach(targetNode => {
                        var netNode = targetNode as NetworkNode;
                        var smartNode = targetNode as SmartNode;
                        if ((netNode != null && netNode.CurrentDanteDomainUuid != null && netNode.CurrentDanteDomainUuid.Equals(checkedInfo.Tag))
                            || (smartNode != null && smartNode.CurrentDanteDomainUuid != null && smartNode.CurrentDanteDomainUuid.Equals(checkedInfo.Tag)))
                        {
                            SetVisible(targetNode, checkedInfo.Checked);
                        }
                    });
                }
            }

            // Links are set after all nodes. Those with both endpoints visible get false, those
            // with either endpoint hidden get true, and links that lack an endpoint are left
            // alone.
            GetGraphLinks().Where(link => link.ToAbstractNode != null
                                          && link.FromAbstractNode != null
                                          && link.ToAbstractNode.Visible
                                          && link.FromAbstractNode.Visible
                                          ).ToList().ForEach(link =>
                                          {
                                              link.UpdateLinkVisibleState(false);
                                          });

            // Runs after the previous pass, so a link is handled by exactly one of the two passes.
            GetGraphLinks().Where(link => link.ToAbstractNode != null
                                          && link.FromAbstractNode != null
                                          && ( !link.ToAbstractNode.Visible
                                              || !link.FromAbstractNode.Visible )
                                          ).ToList().ForEach(link =>
                                          {
                link.UpdateLinkVisibleState(true);
            });
        }

        /// <summary>
        /// Makes every NetworkNode and SmartNode visible and calls UpdateLinkVisibleState(false) on
        /// every link with both endpoints, matching the state of a link between two visible nodes.
        /// </summary>
        private void ResetDomainFilter()
        {
            GetAbstractNodes<NetworkDevice>().Where(nd => nd is NetworkNode || nd is SmartNode).ToList().ForEach(targetNode => {
                SetVisible(targetNode, true);
            });

            GetGraphLinks().Where(link => link.ToAbstractNode != null
                                          && link.FromAbstractNode != null
                                          ).ToList().ForEach(link =>
                                          {
                link.UpdateLinkVisibleState(false);
            });
        }

        /// <summary>
        /// All filter paths go through this helper to change a device's visibility.
        /// </summary>
        private void SetVisible(NetworkDevice nwDevice, bool visible)
        {
            nwDevice.Visible = visible;
        }

        /// <summary>
        /// Applies the active filter to one SmartNode. Unmanaged domains follow the Ad-hoc entry
        /// and others follow their domain entry. Visibility is left unchanged when "Show All" is
        /// set, no entries exist, the node has no domain, or no matching entry is found.
        /// </summary>
        private void VerifyEndpointVisibleStatus(SmartNode node)
        {
            if (!IsCheckedShowAll && OldDanteDomainsList.Count() != 0 && node.CurrentDanteDomainUuid != null)
            {
                if (Global.UnmanagedUuids.Contains(node.CurrentDanteDomainUuid))
                {
                    var adhoc = OldDanteDomainsList.FirstOrDefault(menu => menu.Tag.Equals(ShowAdhocText));
                    if (adhoc != null)
                    {
                        node.Visible = adhoc.Checked;
                    }
                }
                else
                {
                    var targetDomain = OldDanteDomainsList.FirstOrDefault(menu => menu.Tag.Equals(node.CurrentDanteDomainUuid));
                    if (targetDomain != null)
                    {
                        node.Visible = targetDomain.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Hides a device and warns the user when the active filter would exclude it. A NetworkNode
        /// without a Dante card depends on the Non-Dante entry, while a SmartNode or a Dante
        /// NetworkNode depends only on the Ad-hoc entry, whatever its domain.
        /// </summary>
        public void VerifyNeedShowDomainFilterDialog(AbstractNode node)
        {
            if (!IsCheckedShowAll && OldDanteDomainsList.Count() != 0)
            {
                var nonDante = OldDanteDomainsList.FirstOrDefault(menu => menu.Tag.Equals(ShowNonDanteText));
                var adhoc = OldDanteDomainsList.FirstOrDefault(menu => menu.Tag.Equals(ShowAdhocText));
                var nwNode = node as NetworkNode;
                // A card-less NetworkNode whose Non-Dante entry is checked falls through both
                // branches, because the next condition needs a SmartNode or a Dante card.
                if (nwNode != null && !nwNode.HasDanteDigitalCard() && nonDante != null && !nonDante.Checked)
                {
                    node.Visible = false;
                    System.Windows.Forms.MessageBox.Show("The filter will hide this device on the Project View. In order to show this device, select \"Show Non-Dante\" or \"Show All\" of \"Dante Domains\" of the View menu.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
                else if (node is SmartNode || (nwNode != null && nwNode.HasDanteDigitalCard()))
                {
                    // Nothing happens when the Ad-hoc entry is missing or checked.
                    if (adhoc != null && !adhoc.Checked)
                    {
                        node.Visible = false;
                        System.Windows.Forms.MessageBox.Show("The filter will hide this device on the Project View. In order to show this device, select \"Show Ad-hoc\" or \"Show All\" of \"Dante Domains\" of the View menu.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Recursively builds a menu item and its children. It registers each child in menuItemMap,
        /// while the caller registers the top-level item. A null info gives null, which callers
        /// skip.
        /// </summary>
        private System.Windows.Forms.MenuItem CreateMenuItem(MenuInfo info)
        {
            if (info == null)
            {
                return null;
            }

            // Every item, parent or leaf, routes clicks to OnSelectItem, which uses Target to find
            // the method to run.
            MenuItemEx item = new MenuItemEx(info.Text, new System.EventHandler(this.OnSelectItem), info.Shortcut);
            if (info.Image != null)
            {
                object obj = ResourceUtil.GetImageObject(info.Image);
                // Menu images may be an Icon, which is converted to a bitmap, or a Bitmap. Any
                // other resource type leaves the item without an icon.
                if (obj is Icon)
                {
                    item.Icon = (obj as Icon).ToBitmap();
                }
                else if (obj is Bitmap)
                {
                    item.Icon = obj as Bitmap;
                }
            }

            item.Target = info.Method;
            item.Enabled = info.Enabled;
            item.Visible = info.Visible;
            // Child entries are built depth-first, so a whole subtree is created and mapped before
            // its parent is returned.
            foreach (MenuInfo subInfo in info.MenuItems)
            {
                System.Windows.Forms.MenuItem subItem = CreateMenuItem(subInfo);
                if (subItem != null)
                {
                    item.MenuItems.Add(subItem);
                    if (subInfo.CommandType != IDEForm.CommandType.DUMMY && subInfo.CommandType != IDEForm.CommandType.SEPARETOR)
                    {
                        menuItemMap[subInfo.CommandType] = subItem;
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// Creates the rebar and toolbar, adds them to the form, then fills the toolbar from
        /// configuration, using the monitor-mode variant when IsMonitorMode is set.
        /// </summary>
        private void InitToolBar()
        {
            _commandReBar = new IDE.CommandBars.ReBar();
            _toolBar = new IDE.CommandBars.ToolBarEx();
            _commandReBar.Bands.Add(_toolBar);
            Controls.Add(_commandReBar);

            ToolBarInfo toolBarInfo;
            if (IsMonitorMode)
            {
                toolBarInfo = ProjectConfiguration.ToolBarCSMInfo;
            }
            else
            {
                toolBarInfo = ProjectConfiguration.ToolBarInfo;
            }
            foreach (ToolBarInfo itemInfo in toolBarInfo.Items)
            {
                // The crash-test command is left out entirely unless in debug mode, so it is
                // neither added nor mapped.
                if (itemInfo.CommandType != CommandType.DEBUG_CRASH || AppMain.DebugMode)
                {
                    IDE.CommandBars.ToolBarItem item = CreateToolBarItem(itemInfo);

                    if (item != null)
                    {
                        _toolBar.Items.Add(item);
                    }
                    if (itemInfo.CommandType != IDEForm.CommandType.DUMMY && itemInfo.CommandType != IDEForm.CommandType.SEPARETOR)
                    {
                        toolBarItemMap[itemInfo.CommandType] = item;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a toolbar item for one config entry. Zoom, direction and domain combo boxes, and
        /// the domain label, are created only once and reused if the same entry appears again.
        /// </summary>
        private IDE.CommandBars.ToolBarItem CreateToolBarItem(ToolBarInfo info)
        {
            if (info == null)
            {
                return null;
            }

            IDE.CommandBars.ToolBarItem item;

            // The zoom selection at creation is stored in _previousZoomSelection, so later code
            // can compare against the prior selection.
            if (info.CommandType == IDEForm.CommandType.ZOOM_BOX)
            {
                if (_comboBoxZoom == null)
                {
                    _comboBoxZoom = CreateZoomBox();
                    _comboBoxZoom.ItemHeight = 12;
                    _comboBoxZoom.Width = 80;
                    _comboBoxZoom.BringToFront();
                    _previousZoomSelection = _comboBoxZoom.SelectedItem;
                }
                item = new IDE.CommandBars.ToolBarItem(IDE.CommandBars.ToolBarItemStyle.ComboBox, _comboBoxZoom);
            }
            else if (info.CommandType == IDEForm.CommandType.LABEL_PROPAGATION_DIRECTION_BOX)
            {
                if (_comboBoxDirection == null)
                {
                    _comboBoxDirection = CreateDirectionBox();
                    _comboBoxDirection.ItemHeight = 12;
                    _comboBoxDirection.Width = 120;
                    _comboBoxDirection.BringToFront();
                    _previousDirectionSelection = _comboBoxDirection.SelectedItem;
                }
                item = new IDE.CommandBars.ToolBarItem(IDE.CommandBars.ToolBarItemStyle.ComboBox, _comboBoxDirection);
            }
            else if (info.CommandType == IDEForm.CommandType.DANTE_DOMAIN_SELECTION_LABEL)
            {
                // The label is returned as the same instance each time, not wrapped in a new item.
                if (_labelDanteDomainSelection == null)
                {
                    _labelDanteDomainSelection = new IDE.CommandBars.ToolBarItem("Dante Domain");
                }
                item = _labelDanteDomainSelection;
            }
            else if (info.CommandType == IDEForm.CommandType.DANTE_DOMAIN_SELECTION_BOX)
            {
                if (ComboBoxDanteDomainSelectionList == null)
                {
                    ComboBoxDanteDomainSelectionList = CreateDanteDomainSelectionBox();
                    ComboBoxDanteDomainSelectionList.ItemHeight = 12;
                    ComboBoxDanteDomainSelectionList.Width = 120;
                    ComboBoxDanteDomainSelectionList.BringToFront();
                }
                item = new IDE.CommandBars.ToolBarItem(IDE.CommandBars.ToolBarItemStyle.ComboBox, ComboBoxDanteDomainSelectionList);
            }
            else if (info.CommandType == IDEForm.CommandType.SEPARETOR)
            {
                item = new IDE.CommandBars.ToolBarItem();
                item.Style = IDE.CommandBars.ToolBarItemStyle.Separator;
            }
            else
            {
                item = new IDE.CommandBars.ToolBarItem(info.Text, new System.EventHandler(this.OnSelectItem));
                if (info.Image != null)
                {
                    // Unlike menu items, toolbar buttons accept only Icon resources; a Bitmap
                    // resource leaves the button without an image.
                    Icon icon = ResourceUtil.GetImageObject(info.Image) as Icon;
                    if (icon != null)
                    {
                        item.Image = icon.ToBitmap();
                    }
                }
                item.Target = info.Method;
                item.ToolTip = info.ToolTip;
            }
            // Enabled and Visible from configuration are applied to every kind of item, including
            // combo boxes and separators.
            item.Enabled = info.Enabled;
            item.Visible = info.Visible;
            return item;
        }

        // Dynamically call the method with the method name described in the App.config file
        public void OnSelectItem(System.Object sender, System.EventArgs e)
        {
            // Target holds only a method name; the method must be found on this form with the
            // signature (object, EventArgs), like the OnFile* handlers below.
            string method = null;
            if (sender is IDE.CommandBars.ToolBarItem)
            {
                method = (sender as IDE.CommandBars.ToolBarItem).Target;
            }
            else if (sender is MenuItemEx)
            {
                method = (sender as MenuItemEx).Target;
            }
            else
            {
                return;
            }

            // Type.GetMethod with a name and parameter types searches public methods only, so a
            // non-public handler is not found and the click is ignored.
            MethodInfo mi = this.GetType().GetMethod(method, new System.Type[2] { typeof(System.Object), typeof(System.EventArgs) });
            try
            {
                if (mi == null)
                {
                    return;
                }

                mi.Invoke(this, new System.Object[2] { sender, e });
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the invoked method arrive wrapped by reflection. They
                // are logged and swallowed, except in debug mode, where they are rethrown wrapped
                // again.
                ApplicationLog.Error(ex);
                if (AppMain.DebugMode)
                {
                    throw new Exception("OnSelectItem(): Rethrowing exception for Debug Mode", ex);
                }
            }
        }

        /// <summary>
        /// Returns null when the command was never registered, for example a DUMMY, a separator, or
        /// an entry missing from the monitor-mode menu, and also when the stored item is not a
        /// MenuItemEx.
        /// </summary>
        public IDE.Menus.MenuItemEx FindMenuItem(CommandType type)
        {
            if (menuItemMap.ContainsKey(type))
            {
                return menuItemMap[type] as IDE.Menus.MenuItemEx;
            }

            return null;
        }

        /// <summary>
        /// Returns null for unregistered commands; the mapped value itself may also be null.
        /// </summary>
        public IDE.CommandBars.ToolBarItem FindToolBarItem(CommandType type)
        {
            if (!toolBarItemMap.ContainsKey(type))
            {
                return null;
            }

            return toolBarItemMap[type];
        }

        public void OnFileNew(System.Object sender, System.EventArgs args)
        {
            // During a remote-mode transition the save prompt is skipped; otherwise choosing
            // Cancel leaves the current project untouched.
            if (!inRemoteTransition && ShowSaveCheckDialog() == DialogResult.Cancel)
            {
                return;
            }
	    // Clear the map contents before deserializing
	    // current design (if any).
            if (MacToDeviceTable != null)
            {
                MacToDeviceTable.Clear();
            }

            IsDynamicRoutingMode = false;
            DoFileNew();
            DeclareProjectContentChanged();
            UpdateSystemCommandState();

            // Called after the new empty design is in place, as in OpenProjectFile.
            DanteNetworkMngr.RefillDanteQueue();
        }

        public void OnFileOpen(System.Object sender, System.EventArgs args)
        {
            OpenProjectFile(null);
        }

        /// <summary>
        /// Opens the project file at path, or the one chosen in the open dialog when path is null.
        /// </summary>
        private void OpenProjectFile(string path)
        {
	    // Clear the map contents before deserializing
	    // current design (if any).
            if (MacToDeviceTable != null)
            {
                MacToDeviceTable.Clear();
            }

            // Clearing the last deserialized node keeps the new load from referring to a node of
            // the previous project.
            this.prevDeserializeNode = null;
            // reinitialize all project params/values;
            // host could have arrays in opened file.
            bypassArrayInit = true;
            // With a null path DoFileOpen shows the open dialog; with a path it opens that file
            // directly.
            DoFileOpen(path);

            // Only initialize project parameters/values if they're empty
            if (ProjectParamSets.Count == 0)
            {
                // Each collection gets its configured defaults only when the loaded file supplied
                // none, so saved values win over configuration.
                ProjectParamSets.Initialize(ProjectConfiguration.ParameterSetInfo);
            }

            if (ProjectGroups.Count == 0)
            {
                ProjectGroups.Initialize(ProjectConfiguration.GroupInfo);
            }

            if (RCProjectGroups.Count == 0)
            {
                RCProjectGroups.Initialize(ProjectConfiguration.RCGroupInfo);
            }

            if (ProjectTimers.Count == 0)
            {
                ProjectTimers.Initialize(ProjectConfiguration.TimerInfo);
            }

	    if(0 >= ProjectPanelLists.Count)
	    {
	      ProjectPanelLists.Initialize(ProjectConfiguration.PanelListInfo);
	    }

            // Cleared only after the defaults step, so defaults set above do not also reinitialize
            // arrays.
            bypassArrayInit = false;

	    // In the case that the deserialized project doesn't contain any nodes and
	    // the canvas tab's BackColor has once been updated by the Findarea process,
	    // the BackColor should be returned back to the initial state here.
            this.tabControlMain.BackColor = SystemColors.ControlDarkDark;
            this.tabControlMain.Invalidate();

            // Called after the project is loaded, as in OnFileNew.
            DanteNetworkMngr.RefillDanteQueue();

            // Reapplies the current domain filter so that the newly loaded devices and links
            // follow the selections already made in the View menu.
            UpdateDomainFilter();
        }

        /// <summary>
        /// Opens a model with bypassArrayInit set; the flag is cleared only in the completion
        /// callback, so it stays set until DoModelOpen calls back.
        /// </summary>
        public void OnModelOpen(System.Object sender, System.EventArgs args)
        {
            this.prevDeserializeNode = null;

            // The timer panel's visibility is read before loading so the callback can reopen the
            // Timers window if it was showing.
            bool timersOpen = _timerPanelContent.Visible;

            bypassArrayInit = true;
            this.DoModelOpen(null, ( bool result ) =>
            {
                bypassArrayInit = false;

		if (timersOpen)
		{
		    OnWindowTimers( null, null );
		}
            } );
        }

        /// <summary>
        /// Save uses the current project path, while Save As passes true, which DoFileSave takes as
        /// its second argument.
        /// </summary>
        public void OnFileSave(System.Object sender, System.EventArgs args)
        {
            DoFileSave(ProjectFileFullName, false);
        }

        public void OnFileSaveAs(System.Object sender, System.EventArgs args)
        {
            DoFileSave(ProjectFileFullName, true);
        }

        /// <summary>
        /// Raises CheckForUnsavedChanges, and a handler cancels by throwing
        /// OperationCanceledException. The method then returns true, and any handlers after it do
        /// not run. It returns false when nobody is subscribed, and other exceptions pass through
        /// to the caller.
        /// </summary>
        public bool CheckForCancellation(AbstractNode node = null)
        {
            bool didCancel = false;

            if (null != CheckForUnsavedChanges)
            {
                try
                {
                    CheckForUnsavedChanges(node, null);
                }
                catch (OperationCanceledException)
                {
                    didCancel = true;
                }
            }

            return didCancel;
        }
    }
}
