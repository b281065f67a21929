/*
 * Runs a window that shows project groups as numbered tabs, each holding a tree view, with a row
 * of per-group buttons and counter labels in the top panel. OnAddGUICompornents builds each
 * group's controls and stores the zero-based tab index in each control's Tag. The Group objects in
 * AppProject.Instance.GROUPS carry a one-based Index, so the code converts between them with
 * group.Index - 1. Group events arrive through OnGroupChanged, which refreshes the matching tree
 * and tab title and then recolours the buttons through ChangeButtonState. Deleting a group shifts
 * each later group and tree down one slot and then drops the last tab.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Groups {
    public class GroupsPanelForm : System.Windows.Forms.Form {
        /// <summary>
        /// Number of groups that InitializeLists builds when the controls are rebuilt.
        /// </summary>
        private static int DEFAULT_SIZE = 16;

        public delegate void GroupPanelEventHandler(object sender, EventArgs args);

        /// <summary>
        /// Maps a zero-based group index (boxed int) to that group's ManagedTreeView; add, remove
        /// and Delete keep it in step with the tab pages.
        /// </summary>
        private Hashtable treeViews;
        private Label label1;
        private Label labelDelete;
        private Label labelClear;
        private Label labelControl;
        private Panel panel1;
        private TabControl tabControl1;
        private ContextMenu contextMenu1;
        private MenuItem menuItem1;
        private System.ComponentModel.Container components=null;
        /// <summary>
        /// Last drag position in tabControl1 client coordinates; a drag-over at the same point
        /// returns early and does not touch the timer again.
        /// </summary>
        private Point dragMousePos;
        /// <summary>
        /// Stops itself on its first tick, so each tick selects at most one tab, the one under the
        /// last recorded drag position.
        /// </summary>
        private System.Windows.Forms.Timer dragTimer;
        /// <summary>
        /// Size of each group's clear button and counter label; the height also sets the hint
        /// label's vertical offset.
        /// </summary>
        private readonly int BUTTON_WIDTH;
        private readonly int BUTTON_HEIGHT;
        /// <summary>
        /// Kept so the previous rename dialog can be disposed before a new one is built.
        /// </summary>
        private Norvivex.Creator.View.SetNameForm setNameForm;

        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// The base handler runs first so any cancel it sets is respected; only a user close is
        /// turned into a hide, and other close reasons proceed.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e) {
            base.OnFormClosing(e);
            if (!e.Cancel && e.CloseReason == CloseReason.UserClosing) {
                e.Cancel = true;
                this.Hide();
            }
        }

        protected override void OnClosed(EventArgs e) {
            this.Hide();
            base.OnClosed(e);
        }

        #region " Windows Form Designer generated code "

        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(90)), ((System.Byte)(115)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.panel1.Size = new System.Drawing.Size(584, 88);
            this.panel1.TabIndex = 11;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // tabControl1
            // 
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 88);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(584, 261);
            this.tabControl1.TabIndex = 12;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "Add Group";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // GroupsPanelForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(584, 349);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "GroupsPanelForm";
            this.Text = "GroupsPanelForm";
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The timer is stopped before the search, so a single tick switches tabs once; exceptions
        /// during the search are ignored.
        /// </summary>
        private void OnDragOverTick(Object sender, EventArgs e) {
            try {
                dragTimer.Stop();
                for( int i = 0; i < tabControl1.TabPages.Count; i++ ) {
                    // GetTabRect gives the header rectangle of tab i, so only hovering over a
                    // tab's header selects it.
                    if( tabControl1.GetTabRect(i).Contains(dragMousePos) ) {
                        if( tabControl1.SelectedIndex != i ) {
                            tabControl1.SelectedIndex = i;
                        }
                        break;
                    }
                }
            } catch {}
        }

        private void OnTabControlDragLeave(Object sender, EventArgs e) {
            try {
                dragTimer.Stop();
            } catch {}
        }

        private void OnTabControlDragOver(Object sender, DragEventArgs e) {
            // DragEventArgs reports screen coordinates, but GetTabRect works in the tab control's
            // client coordinates, so the point is converted first.
            Point pos = tabControl1.PointToClient(new Point(e.X, e.Y));
            if( dragMousePos == pos ) {
                return;
            }
            dragMousePos = pos;
            try {
                dragTimer.Start();
            } catch {}
        }

        /// <summary>
        /// Each call returns early for an index that already has a tab, so after ClearCompornents
        /// this builds groups 0 to 15; otherwise it only adds the ones missing.
        /// </summary>
        private void InitializeLists() {
            for( int ix = 0; ix < DEFAULT_SIZE; ix++ ) {
                OnAddGUICompornents(ix);
            }
        }

        /// <summary>
        /// Returns the panel controls whose Tag is the boxed int index; the Clear and hint labels
        /// have no Tag and are never returned.
        /// </summary>
        private Control[] GetControls(int index) {
            ArrayList lists = new ArrayList();
            foreach( Control gui in panel1.Controls ) {
                if (gui.Tag is int && ((int)gui.Tag) == index) { 
                    lists.Add( gui );
                }
            }
            return (Control[])lists.ToArray(typeof(Control));
        }

        /// <summary>
        /// Returns the first control with this exact name, or null when none matches.
        /// </summary>
        private Control GetControlFrom(Control[] controls, String name) {
            foreach( Control list in controls ) {
                if( list.Name == name ) {
                    return list;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds one group's clear button, counter label, tree view and tab page, registers the
        /// tree, makes sure a Group object exists, and marks the project changed.
        /// </summary>
        private void OnAddGUICompornents(int groupIndex) {
            // An index that already has a tab is skipped, which makes repeated calls for the same
            // group harmless.
            if (groupIndex < tabControl1.TabPages.Count) {
                return;
            }
            // The shared Clear caption and the right-click hint are created only with the first
            // group, because they belong to the panel rather than to any one group.
            if( tabControl1.TabPages.Count == 0 ) {
                labelClear = new Label();
                this.labelClear.BackColor = System.Drawing.Color.Transparent;
                this.labelClear.ForeColor = System.Drawing.Color.White;
                this.labelClear.Location = new System.Drawing.Point(8, 4);
                this.labelClear.Name = "labelClear";
                this.labelClear.Size = new System.Drawing.Size(42, BUTTON_HEIGHT);
                this.labelClear.TabIndex = 1;
                this.labelClear.Text = "Clear";
                this.labelClear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                panel1.Controls.Add(labelClear);
                
                label1 = new Label();
                this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.label1.BackColor = System.Drawing.Color.Transparent;
                this.label1.ForeColor = System.Drawing.SystemColors.Window;
                this.label1.Location = new System.Drawing.Point(8, BUTTON_HEIGHT*3+8);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(188, 16);
                this.label1.TabIndex = 0;
                this.label1.Text = "Right click here to add an entry.";
                this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
                panel1.Controls.Add(label1);
            }
            
            //Clear
            Button btn = new Button();
            btn.BackColor = System.Drawing.SystemColors.ScrollBar;
            btn.ForeColor = System.Drawing.SystemColors.ControlText;
            btn.Name = "clearBtn"+(groupIndex+1);
            btn.Size = new System.Drawing.Size(BUTTON_WIDTH, BUTTON_HEIGHT);
            // Each later button sits 32 pixels right of the previous group's button, found through
            // its Tag and name; for example, groups 0, 1 and 2 land at x = 48, 80 and 112. If the
            // previous button is not found, the location is left unset.
            if( groupIndex > 0 ) {
                Control lb = GetControlFrom(GetControls(groupIndex-1), "clearBtn"+(groupIndex));
                if( lb != null ) {
                    btn.Location = new System.Drawing.Point(32+lb.Location.X, lb.Location.Y);
                }
            }
            else {
                // The first button lines up vertically with the Clear caption and starts at x =
                // 48, just past its 42-pixel width.
                btn.Location = new System.Drawing.Point(48, labelClear.Location.Y);
            }
            btn.TabIndex = groupIndex;
            btn.Tag = groupIndex;
            btn.Click += new System.EventHandler(OnClearClick);
            panel1.Controls.Add(btn); 

            System.Windows.Forms.Label lebel = new Label();
            lebel.ForeColor = System.Drawing.SystemColors.Window;
            if( groupIndex > 0 ) {
                // The previous label is named with the one-based number, so for groupIndex 2 the
                // search is for "counterLabel2".
                Control lb = GetControlFrom(GetControls(groupIndex-1), "counterLabel"+groupIndex);
                if( lb != null ) {
                    lebel.Location = new System.Drawing.Point(32+lb.Location.X, lb.Location.Y);
                }
            }
            else {
                // The first counter label sits 2 pixels below the first clear button; later labels
                // follow the same 32-pixel step as the buttons.
                lebel.Location = new System.Drawing.Point(48, btn.Location.Y + btn.Size.Height + 2);
            }
            lebel.Name = "counterLabel"+(groupIndex+1);
            lebel.Size = new System.Drawing.Size(BUTTON_WIDTH, BUTTON_HEIGHT);
            lebel.TabIndex = groupIndex;
            lebel.Tag = groupIndex;
            // The label shows the one-based group number, so groupIndex 0 shows "1".
            lebel.Text = ""+(groupIndex+1);
            lebel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lebel.MouseEnter += new System.EventHandler(this.OnCounterLabelMouseEnter);
            lebel.MouseLeave += new System.EventHandler(this.OnCounterLabelMouseLeave);
            lebel.Click += new System.EventHandler(this.OnCounterLabeClick);
            // The first group's tab is the selected one at this point, so its label starts
            // highlighted.
            if( tabControl1.TabPages.Count == 0 ) {
                lebel.ForeColor = System.Drawing.Color.Orange;
            }
            panel1.Controls.Add(lebel); 

            ManagedTreeView tree = new ManagedTreeView();
            tree.BackColor = System.Drawing.SystemColors.Info;
            tree.Dock = System.Windows.Forms.DockStyle.Fill;
            tree.ImageIndex = -1;
            tree.Location = new System.Drawing.Point(0, 0);
            tree.Name = "groupTree"+(groupIndex+1);
            tree.SelectedImageIndex = -1;
            tree.Size = new System.Drawing.Size(570, 235);
            tree.TabIndex = 8;
            tree.Tag = groupIndex;
            // 
            // groupTabPages
            // 
            System.Windows.Forms.TabPage groupTabPages = new TabPage();
            groupTabPages.Controls.Add(tree);
            groupTabPages.Location = new System.Drawing.Point(4, 25);
            groupTabPages.Name = "groupTabPage"+(groupIndex+1);
            groupTabPages.Size = new System.Drawing.Size(744, 489);
            groupTabPages.TabIndex = 7;
            groupTabPages.Tag = groupIndex;
            groupTabPages.Text = "Group"+(groupIndex+1);
            tabControl1.Controls.Add(groupTabPages);
            groupTabPages.ResumeLayout(true);
            
            // The tree is registered only after its tab page exists, so Delete and OnGroupChanged
            // can find it by index.
            treeViews[groupIndex] = tree;

            // Deletion is allowed only while at least two tabs exist; OnRemoveGUICompornents
            // clears the flag again below two.
            if (tabControl1.TabPages.Count > 1) {
                AppProject.Instance.GROUPS.CanDeleteGroups = true;
            }

            // Group numbers are one-based, so the group at slot groupIndex gets Index groupIndex +
            // 1.
            if (AppProject.Instance.GROUPS[groupIndex] == null) {
                AppProject.Instance.GROUPS[groupIndex] = new Group(groupIndex+1);
            }

            ChangeButtonState(AppProject.Instance.GROUPS[groupIndex]);
            General.IDEForm.SetChangeFlag(true);
        }

        /// <summary>
        /// Removes every panel control and tab page tagged with this index, drops its tree from
        /// treeViews, and clears the delete flag once fewer than two tabs remain.
        /// </summary>
        private void OnRemoveGUICompornents(int groupIndex) {
            ArrayList removeList = new ArrayList();
            foreach( Control gui in panel1.Controls ) {
                if( gui.Tag != null && ((int)gui.Tag) == groupIndex ) {
                    removeList.Add(gui);
                }
            }
            // Matches are collected first and removed afterwards, because removing from a Controls
            // collection while enumerating it would break the enumeration.
            for( int ix = 0; ix < removeList.Count; ix++ ) {
                panel1.Controls.Remove((Control)removeList[ix]);
            }
            removeList.Clear();
            foreach( Control gui in tabControl1.Controls ) {
                if( gui.Tag != null && ((int)gui.Tag) == groupIndex ) {
                    removeList.Add(gui);
                }
            }
            for( int ix = 0; ix < removeList.Count; ix++ ) {
                tabControl1.TabPages.Remove((TabPage)removeList[ix]);
            }
            // The loop breaks right after Remove, because the Hashtable's key enumeration cannot
            // continue after the table changes.
            foreach( int index in treeViews.Keys ) {
                if( index == groupIndex ) {
                    treeViews.Remove(index);
                    break;
                }
            }
            panel1.Refresh();
            tabControl1.Refresh();
            if (tabControl1.TabPages.Count < 2) {
                AppProject.Instance.GROUPS.CanDeleteGroups = false;
            }
            General.IDEForm.SetChangeFlag(true);
        }

        /// <summary>
        /// The button's Tag holds the tab index of the group to clear; with a single tab, a warning
        /// is shown instead.
        /// </summary>
        private void OnClearClick(Object sender, EventArgs e) {
            if( tabControl1.TabPages.Count > 1 ) {
                Button button = sender as Button;                
                if( button.Tag is int ) {
                    int groupIndex = (int)button.Tag;
                    Group group = AppProject.Instance.GROUPS[groupIndex];
                    DoClearGroup(group);
                }
            }
            else {
                MessageBox.Show("The last entry cannot be cleared.", "Clear Group", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// With a single tab this does nothing, with no message.
        /// </summary>
        private void OnControlClick(Object sender, EventArgs aegs) {
            if( tabControl1.TabPages.Count > 1 ) {
                Button button = sender as Button;                
                if( button.Tag is int ) {
                    int groupIndex = (int)button.Tag;
                    Group group = AppProject.Instance.GROUPS[groupIndex];
                    DoShowControl(group);
                }
            }
        }

        /// <summary>
        /// Opens the editing dialog for what the group links to: the master fader dialog when the
        /// first link is a level node, otherwise each linked node's own dialog.
        /// </summary>
        private void DoShowControl(Group group) {
            if (group == null) {
                return;
            }
            
            int prevSelectedIndex = group.Index -1;

            tabControl1.SelectedIndex = prevSelectedIndex;
            
            ManagedObject[] links = group.GetLinkOwners();
            // Returns when there are no links or the first link is not a node, because IsLevelNode
            // needs an AbstractNode.
            if (links.Length < 1 || !(links[0] is AbstractNode)) {
                return;
            }
            
            bool isLevel = group.IsLevelNode((AbstractNode)links[0]);
            if (isLevel) {
                group.ShowMasterFaderDlg();
            }
            else {
                foreach( ManagedObject node in links ) {
                    if( (node as AbstractNode) != null ) {
                        ((AbstractNode)node).ShowNodeDialog();
                    }               
                }
            }

            // Selects the group's tab again once the dialogs have been opened, so the view ends on
            // this group.
            tabControl1.SelectedIndex = prevSelectedIndex;
        }

        /// <summary>
        /// Asks for confirmation before emptying the group and closing its master fader dialog;
        /// answering No leaves everything as it was.
        /// </summary>
        private void DoClearGroup(Group group) {
            if (group == null) {
                return;
            }
            
            int prevSelectedIndex = group.Index -1;

            tabControl1.SelectedIndex = prevSelectedIndex;

            String message = "Would you like to clear the Group "+group.Index+": "+group.Name+"?";

            DialogResult result = MessageBox.Show(message, "Clear Group", 
                                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                                                  MessageBoxDefaultButton.Button1);
            if( result != DialogResult.Yes ) {
                return;
            }

            group.ClearAll();
            group.CloseMasterFaderDlg();

            tabControl1.SelectedIndex = prevSelectedIndex;
        }

        /// <summary>
        /// Despite its name, this deletes the group; the one-tab case is refused with a warning.
        /// </summary>
        private void OnResetClick(Object sender, EventArgs e) {
            if( tabControl1.TabPages.Count > 1 ) {
                Button button = sender as Button;
                if( button.Tag is int ) {
                    int groupIndex = (int)button.Tag;
                    Group group = AppProject.Instance.GROUPS[groupIndex];
                    DoResetGroup(group);
                }
            }
            else {
                MessageBox.Show("The last entry cannot be deleted.", "Delete Group", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Removes the group from the project, closes its open windows, sends the deleted notice,
        /// and only then shifts the tabs with Delete.
        /// </summary>
        private void DoResetGroup(Group group) {
            if (group == null) {
                return;
            }
            
            int prevSelectedIndex = group.Index -1;

            tabControl1.SelectedIndex = prevSelectedIndex;

            String message = "Would you like to delete the Group "+group.Index+": "+group.Name+"?";

            DialogResult result = MessageBox.Show(message, "Delete Group", 
                                                  MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
                                                  MessageBoxDefaultButton.Button1);
            if( result != DialogResult.Yes ) {
                return;
            }

            // The project entry is removed before Delete runs, and Delete compares groupIndex
            // against the GROUPS count.
            AppProject.Instance.RemoveGroup(prevSelectedIndex);
            group.CloseGruopSlectionForm();
            group.CloseMasterFaderDlg();
            group.NotifyDeleted();

            Delete(prevSelectedIndex);

            // After the shift, this index holds the group that followed the deleted one.
            tabControl1.SelectedIndex = prevSelectedIndex;
        }

        /// <summary>
        /// Closes the gap at groupIndex by moving each later group and tree down one slot, then
        /// removes the now-surplus last tab. For example, with three tabs and groupIndex 0, group 2
        /// becomes Index 1 in tab 0, group 3 becomes Index 2 in tab 1, and tab 2 is removed.
        /// </summary>
        public void Delete(int groupIndex) {
            if( groupIndex < AppProject.Instance.GROUPS.Count ) {
                // The deleted group's tree is taken out of its tab first, so the next group's tree
                // can take its place.
                tabControl1.TabPages[groupIndex].Controls.Remove((ManagedTreeView)treeViews[groupIndex]);                
                for( int ix = groupIndex; ix < tabControl1.TabPages.Count-1; ix++ ) {
                    Group group = AppProject.Instance.GROUPS[ix+1];
                    // The group's one-based Index drops by one so that Index - 1 still names its
                    // new tab.
                    group.Index--;
                    treeViews[ix] = treeViews[ix+1];
                    tabControl1.TabPages[ix].Controls.Add((ManagedTreeView)treeViews[ix+1]);
                    AppProject.Instance.GROUPS[ix] = group;
                    tabControl1.TabPages[ix+1].Controls.Remove((ManagedTreeView)treeViews[ix+1]);
                }                
            }
            int lastIndex = tabControl1.TabPages.Count-1;
            // The last tab is removed only when more than one exists, so a single remaining tab is
            // never dropped here.
            if (lastIndex > 0) {
                OnRemoveGUICompornents(lastIndex);
                treeViews.Remove(lastIndex);
                AppProject.Instance.GROUPS[lastIndex] = null;
            }
            // Each remaining group is sent an updated notice once its Index has been shifted.
            for( int ix = 0; ix < tabControl1.TabPages.Count; ix++ ) {
                Group group = AppProject.Instance.GROUPS[ix];
                if (group != null) {
                    group.NotifyUpdated();
                }
            }
            panel1.Refresh();
            tabControl1.Refresh();
        }

        /// <summary>
        /// Selects the group's tab and opens a modal rename dialog for it, owned by the main IDE
        /// window.
        /// </summary>
        private void DoRenameGroup(Group group) {
            if (group == null) {
                return;
            }
            int prevSelectedIndex = group.Index -1;
            tabControl1.SelectedIndex = prevSelectedIndex;
            // The name dialog is created anew for each rename, bound to the group being renamed.
            if (setNameForm != null) {
                setNameForm.Dispose();
            }
            setNameForm = new View.SetNameForm(group);
            setNameForm.ShowDialog(General.IDEForm.App);
        }

        /// <summary>
        /// Empties the panel, tabs and tree map but leaves the Group objects in
        /// AppProject.Instance.GROUPS alone.
        /// </summary>
        private void ClearCompornents() {
            panel1.Controls.Clear();
            tabControl1.TabPages.Clear();
            treeViews.Clear();
        }

        /// <summary>
        /// Clearing first makes the tab count zero, so InitializeLists rebuilds all groups,
        /// including the shared Clear caption and hint label.
        /// </summary>
        private void OnInitControls(Object sender, EventArgs args) {
            ClearCompornents();
            InitializeLists();
        }

        private void OnClearControls(Object sender, EventArgs args) {
            ClearCompornents();
        }

        /// <summary>
        /// Repaints the tab control and the newly selected page.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
            if( tabControl1 != null ) {
                tabControl1.Invalidate();
                if( tabControl1.SelectedTab != null ) {
                    tabControl1.SelectedTab.Invalidate();
                }
            }
        }

        /// <summary>
        /// Routes a group event to the tree on that group's tab, then refreshes the button colours.
        /// </summary>
        public void OnGroupChanged(Group group, GroupEventArgs args) {
            int index = group.Index-1;
            if( args.Type == GroupEventType.GROUP_UPDATED ) {
                // An updated group may not have a tab yet, so its controls are created first.
                OnAddGUICompornents(index);
            }
            // The Hashtable gives null for a missing key, so events for a group without a tab stop
            // here.
            ManagedTreeView tree = ((ManagedTreeView)treeViews[index]);
            if( tree == null ) {
                return;
            }
            switch( args.Type ) {
            case GroupEventType.GROUP_CREATED:
            case GroupEventType.GROUP_UPDATED:
            case GroupEventType.GROUP_RENAMED:
                group.UpdateTreeView( tree );
                // Tab titles become "Index: Name", replacing the initial "GroupN" text.
                if( tabControl1.TabPages.Count > index ) {
                    tabControl1.TabPages[index].Text = group.Index+": "+group.Name;
                }
                break;
            case GroupEventType.GROUP_DELETED:
                tree.Nodes.Clear();
                break;
            case GroupEventType.ADD_NODE:
            case GroupEventType.REMOVE_NODE:
            case GroupEventType.GROUP_CHANGED:
            case GroupEventType.GROUP_LEVEL_CHANGED:
            case GroupEventType.GROUP_MUTE_CHANGED:
                group.UpdateTreeView( tree );
                break;
            // Only a rename of a linked node changes what the tree shows, so other property
            // changes are ignored.
            case GroupEventType.CHANGE_NODE:
                if( args.TargetLink is PropertyModel ) {
                    PropertyModel prop = (PropertyModel)args.TargetLink;
                    if( prop.Target is AbstractNode ) {
                        if( prop.PropertyName == "Name" ) {
                            group.UpdateTreeView( tree );
                        }
                    }
                }
                break;
            }
            ChangeButtonState(group);
        }

        /// <summary>
        /// A right click on the panel or on the hint label opens the Add Group menu at the click
        /// point, relative to the clicked control.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e) {
            if( e.Button == MouseButtons.Right && sender is Control ) {
                contextMenu1.Show((Control)sender, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// The new group takes the next index after the last tab.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e) {
            OnAddGUICompornents(tabControl1.TabPages.Count);
        }

        /// <summary>
        /// The connection state can switch online mode, which changes which buttons are enabled, so
        /// every group is recoloured.
        /// </summary>
        private void ConnenctChanged(Object sender, View.ConnectChangedEventArgs args) {
            ChangeButtonState(args.Type);
        }

        private void OnCounterLabelMouseEnter(Object sender, EventArgs e) {
            Label lb = sender as Label;
            lb.ForeColor = System.Drawing.Color.Orange;
        }

        /// <summary>
        /// The label keeps its orange highlight when it belongs to the selected tab.
        /// </summary>
        private void OnCounterLabelMouseLeave(Object sender, EventArgs e) {
            Label lb = sender as Label;
            if (tabControl1.SelectedIndex != ((int)lb.Tag)) {
                lb.ForeColor = System.Drawing.SystemColors.Window;
            }
        }

        /// <summary>
        /// Selects the label's tab only if that tab still exists.
        /// </summary>
        private void OnCounterLabeClick(Object sender, EventArgs e) {
            Label label = sender as Label;                
            if( label.Tag is int ) {
                int groupIndex = (int)label.Tag;
                if (tabControl1.TabPages.Count > groupIndex) {
                    tabControl1.SelectedIndex = groupIndex;
                }
            }
        }

        /// <summary>
        /// Highlights the counter label whose Tag equals the selected tab's Tag and resets all
        /// others.
        /// </summary>
        private void OnCounterLabelSelectedIndexChanged(Object sender, EventArgs e) {
            if (tabControl1.SelectedTab == null) {
                return;
            }
            foreach( Control gui in panel1.Controls ) {
                if( gui is Label && gui.Name.StartsWith("counterLabel") ) {
                    if( (int)gui.Tag == (int)tabControl1.SelectedTab.Tag ) {
                            gui.ForeColor = System.Drawing.Color.Orange;
                    }
                    else {
                        gui.ForeColor = System.Drawing.SystemColors.Window;
                    }
                }
            }
        }

        /// <summary>
        /// Recolours buttons for one group: enabled and orange when the group has links, disabled
        /// and grey when it has none. In online mode, every clear and delete button is disabled
        /// whatever group it belongs to.
        /// </summary>
        private void ChangeButtonState(Group group) {
            if (group == null) {
                return;
            }
            int tabIndex = group.Index-1;
            Button btn;
            foreach( Control gui in panel1.Controls ) {
                btn = null;
                if( gui is Button ) {
                    btn = (Button)gui;
                    if( btn.Name.StartsWith("controlBtn") ) {
                        if( btn.Tag != null && ((int)btn.Tag) == tabIndex ) {
                            if (group.GetLinkOwners().Length > 0) {
                                btn.Enabled = true;
                                btn.BackColor = System.Drawing.Color.Orange;
                            }
                            else {
                                btn.Enabled = false;
                                btn.BackColor = System.Drawing.Color.DarkGray;
                            }
                        }                    
                    }
                    else if( btn.Name.StartsWith("clearBtn") ) {
                        // Offline, only the button for this group changes; buttons of other groups
                        // keep their state.
                        if (General.IDEForm.App.m_OnlineMode == false) {
                            if( btn.Tag != null && ((int)btn.Tag) == tabIndex ) {
                                if (group.GetLinkOwners().Length > 0) {
                                    btn.Enabled = true;
                                    btn.BackColor = System.Drawing.Color.Orange;
                                }
                                else {
                                    btn.Enabled = false;
                                    btn.BackColor = System.Drawing.Color.DarkGray;
                                }
                            }  
                        }
                        else {
                            btn.Enabled = false;
                            btn.BackColor = System.Drawing.Color.DarkGray;
                        }
                    }
                    else if( btn.Name.StartsWith("deleteBtn") ) {
                        // Offline, every delete button is enabled, and only the colour of this
                        // group's button depends on its links.
                        if (General.IDEForm.App.m_OnlineMode == false) {
                            btn.Enabled = true;
                            if( btn.Tag != null && ((int)btn.Tag) == tabIndex ) {
                                if (group.GetLinkOwners().Length > 0) {
                                    btn.BackColor = System.Drawing.Color.Orange;
                                }
                                else {
                                    btn.BackColor = System.Drawing.SystemColors.Control;
                                }
                            }                    
                        }
                        else {
                            btn.Enabled = false;
                            btn.BackColor = System.Drawing.Color.DarkGray;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The event type is not examined; each non-null group in the project is recoloured.
        /// </summary>
        private void ChangeButtonState(View.ConnectEventType type) {
            for (int i = 0; i < AppProject.Instance.GROUPS.Count; i++) {
                Group group = AppProject.Instance.GROUPS[i];
                if (group != null) {
                    ChangeButtonState(group);
                }
            }
        }
    }
}
