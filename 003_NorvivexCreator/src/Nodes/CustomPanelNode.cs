/*
 * Represents a custom control panel in the node graph. The constructor subscribes to the IDE
 * form's NodeRemoved event. CreateContextMenu builds a right-click menu whose items are enabled
 * either by the graph view's command checks or by the node's own Can... checks. The channel,
 * indicator and field counts are backed by named properties, and each getter caches the value it
 * reads in a field that the Next...Index properties add one to. Open creates no form, because
 * CreateNodeForm returns null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.General;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Views;

using IDE.Menus;

namespace Norvivex.Creator.Nodes
{
    /// <summary>  Custom Control Panel Node object</summary>
    public class CustomPanelNode : AbstractNode 
    {
        /// <summary>
        /// The subscription goes through IDEForm.Instance, so that instance must exist before any
        /// node is constructed.
        /// </summary>
        public CustomPanelNode() {
			IDEForm.Instance.NodeRemoved += new GraphDocEventHandler(this.OnNodeRemoved);
        }
        
        /// <summary>
        /// Runs for every removal the form reports, not only for this node, and takes no action.
        /// </summary>
        private void OnNodeRemoved(object sender, GraphDocEventArgs args) 
        {
        }

        /// <summary>
        /// Open calls this but discards the result, so a null return leaves the node without an
        /// editing form.
        /// </summary>
        protected override AbstractForm CreateNodeForm()
        {
            //It is ok to return null
            return null;
        }

        public void DisposeCCP()
        {
        }

        public override void Open()
        {
            if (!CanOpen())
                return;
            
            CreateNodeForm();
        }

        public override void Close()
        {
        }
        
        //////////////////////////////////////////
        // ContextMenu Support
        //////////////////////////////////////////
        /// <summary>Constructs and returns the ContextMenu for this PanelNode</summary>
        /// <param name="fromGraphView">True if get called from GraphView(can be from GraphView or TreeView) 
        /// False if called fromm TreeView</param>
        /// <returns>A complete ContextMenu for this NodeNode</returns>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // Without a view there is nothing to query for command state, so callers get null
            // instead of a menu.
            if (View == null)
                return null;

            // The view's multi-selection is restored before the View.CanCommand... checks below
            // are made.
            View.RestoreMultiSelect();
			ContextMenu menu = new ContextMenu();
            MenuItemEx openItem = new MenuItemEx("Open", new EventHandler(this.OnMenuOpen), Shortcut.None);
            MenuItemEx renameItem = new MenuItemEx("Rename", new EventHandler(this.OnMenuRename), Shortcut.F2);
            MenuItemEx deleteItem = new MenuItemEx("Delete", new EventHandler(this.OnMenuDelete), Shortcut.Del);
            // In WinForms a "-" caption with no handler is drawn as a separator line.
            MenuItemEx sep1Item = new MenuItemEx("-", null, Shortcut.None);
            MenuItemEx cutItem = new MenuItemEx("Cut", new EventHandler(this.OnMenuCut), Shortcut.CtrlX);
            MenuItemEx copyItem = new MenuItemEx("Copy", new EventHandler(this.OnMenuCopy), Shortcut.CtrlC);
            MenuItemEx sep2Item = new MenuItemEx("-", null, Shortcut.None);
            // Parameters
            MenuItemEx copyParameterItem = new MenuItemEx("Copy Parameters", new EventHandler(this.OnMenuCopyParameter), Shortcut.CtrlG);
            MenuItemEx pasteParameterItem = new MenuItemEx("Paste Parameters", new EventHandler(this.OnMenuPasteParameter), Shortcut.CtrlR);
            MenuItemEx sep4Item = new MenuItemEx("-", null, Shortcut.None);
            // Toggle Design Mode and Import Layout are never disabled, since no code below sets
            // their Enabled, and both handlers are empty.
            MenuItemEx toggleDesignModeItem = new MenuItemEx("Toggle Design Mode", 
                new EventHandler(this.OnMenuToggleDesignMode), Shortcut.CtrlT);
            MenuItemEx importLayoutItem = new MenuItemEx("Import Layout",
                new EventHandler(this.OnMenuImportLayout), Shortcut.CtrlI);

			// Only Delete, Cut and Copy get icons, each converted from an Icon to a Bitmap.
			deleteItem.Icon = Global.GetDeleteIcon().ToBitmap();
            cutItem.Icon = Global.GetCutIcon().ToBitmap();
            copyItem.Icon = Global.GetCopyIcon().ToBitmap();

			menu.MenuItems.Add(openItem);
			menu.MenuItems.Add(renameItem);
			menu.MenuItems.Add(deleteItem);
			menu.MenuItems.Add(sep1Item);
			menu.MenuItems.Add(cutItem);
			menu.MenuItems.Add(copyItem);
			menu.MenuItems.Add(sep2Item);

			menu.MenuItems.Add(copyParameterItem);
			menu.MenuItems.Add(pasteParameterItem);
            menu.MenuItems.Add(sep4Item);

            //ToggleDesign Mode
            menu.MenuItems.Add(toggleDesignModeItem);
            menu.MenuItems.Add(importLayoutItem);

            NetworkNode[] esNodes = IDEForm.Instance.GetMainESP();
            NetworkNode esp = esNodes.Length > 0 ? esNodes[0] : null;

            // Each flag comes from the view when the menu is opened in the graph view; for
            // example, fromGraphView false uses CanOpen().
            bool open = fromGraphView ? View.CanCommandOpen() : CanOpen();
            bool rename = fromGraphView ? View.CanCommandRename() : CanRename();
            bool cut = fromGraphView ? View.CanCommandCut() : CanCut();
            bool copy = fromGraphView ? View.CanCommandCopy() : CanCopy();
            // Copy is turned off whenever the owning DSP is a Gonzo, whatever the check above
            // returned.
            copy = copy && !(this.OwnerDSP is Gonzo);
            bool coparam = fromGraphView ? View.CanCommandCopyParameter() : CanCopyParameter();
            bool paparam = fromGraphView ? View.CanCommandPasteParameter() : CanPasteParameter();
            bool delete = fromGraphView ? View.CanCommandDelete() : CanDelete();

			openItem.Enabled = open;
			renameItem.Enabled = rename;
			cutItem.Enabled = cut;
			copyItem.Enabled = copy;
            copyParameterItem.Enabled = coparam;
            pasteParameterItem.Enabled = paparam;
			deleteItem.Enabled = delete;

			return menu;
        }

        /// <summary>Undocumented Menu item handler.</summary>
        protected virtual void OnMenuDumpHashTables(object sender, System.EventArgs args)
        {
        }

        protected virtual void OnMenuToggleDesignMode(object sender, System.EventArgs args)
        {
        }

        protected virtual void OnMenuImportLayout(object sender, System.EventArgs args)
        {
        }

        /// <summary>
        /// Adds one to the cached count. From the starting value of -1 this gives 0 until
        /// NumChannelProperties is read or set; after a read that returns 3, it gives 4.
        /// </summary>
        public int NextChannelPropertyIndex
        {
            get
            {
                return _numChannelProperties + 1;
            }
        }

        /// <summary>
        /// Works the same way as NextChannelPropertyIndex, using the cached indicator count.
        /// </summary>
        public int NextIndicatorPropertyIndex
        {
            get
            {
                return _numIndicatorProperties + 1;
            }
        }

        /// <summary>
        /// Works the same way as NextChannelPropertyIndex, using the cached field count.
        /// </summary>
        public int NextFieldPropertyIndex
        {
            get
            {
                return _numFieldProperties + 1;
            }
        }

        //
        // PROPERTY: numChannelProperties
        // 
        private int _numChannelProperties = -1;
        public int NumChannelProperties
        {
            get
            {
                // Every read refreshes the cache from the "numChannels" property. The unboxing
                // cast throws InvalidCastException if the stored value is not an int.
                _numChannelProperties = (int)GetProperty("numChannels").GetValue();
                return _numChannelProperties;
            }

            set
            {
                _numChannelProperties = value;
                // The cache field is written first and then the property, so both hold the same
                // value afterwards.
                GetProperty("numChannels").SetValue(_numChannelProperties);
            }
        }

        private int _numIndicatorProperties = -1;
        public int NumIndicatorProperties
        {
            get
            {
                // The property is re-read and cached on every get, so the Next...Index value stays
                // in step with it.
                _numIndicatorProperties = (int)GetProperty("numIndicators").GetValue();
                return _numIndicatorProperties;
            }

            set
            {
                _numIndicatorProperties = value;
                GetProperty("numIndicators").SetValue(_numIndicatorProperties);
            }
        }

        private int _numFieldProperties = -1;
        public int NumFieldProperties
        {
            get
            {
                // This follows the same refresh-on-read rule, here for the "numFields" property.
                _numFieldProperties = (int)GetProperty("numFields").GetValue();
                return _numFieldProperties;
            }

            set
            {
                _numFieldProperties = value;
                GetProperty("numFields").SetValue(_numFieldProperties);
            }
        }

        private string _panelFilePath = "";
        public string PanelFilePath
        {
            get
            {
                // The property is read only while the cache is empty. Once a non-empty path is
                // cached, later changes made directly to the property are not seen through this
                // getter.
                if (_panelFilePath.Length < 1)
                {
                    _panelFilePath = (string)GetProperty("panelFilePath").GetValue();
                }

                return _panelFilePath;
            }

            set
            {
                // Setting an empty string clears the cache, so the next get reads the property
                // again.
                _panelFilePath = value;
                GetProperty("panelFilePath").SetValue(value);
            }
        }
    }
}
