/*
 * Shows each parameter set as a tab page holding a ManagedTreeView, above which a strip in panel1
 * holds one recall button and one numbered counter label per set. Every per-set control, tab page
 * and tree view carries the set's zero-based index in its Tag, and the treeViews table uses the
 * same index as its key. Lookups, removals and recoloring all depend on that index. Adding GUI
 * components also makes sure AppProject.Instance.PSETS holds a ParameterSet in that slot. Delete
 * shifts the later sets and tree views down one slot and renumbers them. Change events from
 * parameter sets come in through OnPSetChanged, which redraws the tree and the tab title and then
 * refreshes the button states. While something is dragged over the tabs, a timer switches to the
 * tab under the pointer once the pointer stops moving.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Norvivex.Creator.View;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;



namespace Norvivex.Creator.ParameterSets {
		/// <summary>
		/// Tool window for parameter sets. A user close only hides it, so the tabs and tree views
		/// built here stay alive while the window is hidden.
		/// </summary>
		public class ParameterSetPanel : System.Windows.Forms.Form
		{
                /// <summary>
                /// Has the same shape as EventHandler, taking a sender and plain EventArgs.
                /// </summary>
                public delegate void PSetPanelEventHandler( object sender, EventArgs args );

                /// <summary>
                /// Number of sets InitializeLists asks for. Because OnAddGUICompornents skips
                /// indices that already have a tab, starting from an empty panel this builds
                /// exactly sixteen tabs.
                /// </summary>
                private static int DEFAULT_SIZE = 16;
                /// <summary>
                /// Width and height of every recall button and counter label; BUTTON_HEIGHT also
                /// sets the height of the Recall caption and the vertical position of the hint
                /// label.
                /// </summary>
                readonly int BUTTON_WIDTH;
                readonly int BUTTON_HEIGHT;

                /// <summary>
                /// Maps a zero-based set index to the ManagedTreeView shown on that tab; Delete
                /// moves the entries down so each key keeps matching its tab position.
                /// </summary>
                private Hashtable treeViews;
                private System.Windows.Forms.Label label1;
                private System.Windows.Forms.Panel panel1;
                private System.Windows.Forms.TabControl tabControl1;
                private System.Windows.Forms.Label labelDelete;
                private System.Windows.Forms.Label labelRecall;
                private System.Windows.Forms.Label labelClear;
                private System.Windows.Forms.ContextMenu contextMenu1;
                private System.Windows.Forms.MenuItem menuItem1;
                /// <summary>
                /// Required designer variable.
                /// </summary>
                private System.ComponentModel.Container components = null;
                /// <summary>
                /// Last drag position, in tabControl1 client coordinates. DragOver compares against
                /// it to ignore events that did not move the pointer, and the tick handler uses it
                /// to find the tab under the pointer.
                /// </summary>
                private Point dragMousePos;
                /// <summary>
                /// Starts out null; every Start and Stop on it is wrapped in an empty catch, so any
                /// exception from these calls is swallowed.
                /// </summary>
                private Timer dragTimer = null;

                #region Windows Form Designer generated code
                /// <summary>
                /// Clean up any resources being used.
                /// </summary>
                protected override void Dispose( bool disposing )
                {
                    if( disposing )
                    {
                        if (components != null) 
                        {
                            components.Dispose();
                        }
                    }
                    // Runs even when disposing is false, so the base form always releases its own
                    // resources.
                    base.Dispose( disposing );
                }

                /// <summary>
                /// Required method for Designer support - do not modify
                /// the contents of this method with the code editor.
                /// </summary>
                private void InitializeComponent()
                {
                    this.panel1 = new System.Windows.Forms.Panel();
                    this.tabControl1 = new System.Windows.Forms.TabControl();
                    this.contextMenu1 = new System.Windows.Forms.ContextMenu();
                    this.menuItem1 = new System.Windows.Forms.MenuItem();
                    this.SuspendLayout();

                    // panel1
                    this.panel1.AutoScroll = true;
                    this.panel1.BackColor = Color.FromArgb(54, 78, 146);
                    this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
                    this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                    this.panel1.Location = new System.Drawing.Point(0, 0);
                    this.panel1.Name = "panel1";
                    this.panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
                    this.panel1.Size = new System.Drawing.Size(584, 88);
                    this.panel1.TabIndex = 10;
                    this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);

                    // tabControl1
                    this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
                    this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.tabControl1.Location = new System.Drawing.Point(0, 88);
                    this.tabControl1.Name = "tabControl1";
                    this.tabControl1.SelectedIndex = 0;
                    this.tabControl1.Size = new System.Drawing.Size(584, 261);
                    this.tabControl1.TabIndex = 11;
                    this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);

                    // contextMenu1
                    this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                              this.menuItem1});

                    // menuItem1
                    this.menuItem1.Index = 0;
                    this.menuItem1.Text = "Add Parameter Set";
                    this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);

                    // ParameterSetPanel
                    this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                    this.ClientSize = new System.Drawing.Size(584, 349);
                    this.Controls.Add(this.tabControl1);
                    this.Controls.Add(this.panel1);
                    this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                    this.Name = "ParameterSetPanel";
                    this.Text = "ParameterSetPanel";
                    this.ResumeLayout(false);

                }
                #endregion

                /// <summary>
                /// Stops the timer first, so one pause of the pointer switches tabs at most once.
                /// It then checks each tab header rectangle for dragMousePos and selects the first
                /// tab that contains it. For example, holding a drag still over the third header
                /// sets SelectedIndex to 2. A point outside every header leaves the selection
                /// unchanged.
                /// </summary>
                private void OnDragOverTick(object sender, EventArgs e)
                {
                    try{
                        this.dragTimer.Stop();
                        for( int i = 0; i < this.tabControl1.TabPages.Count; i++ ){
                            if( this.tabControl1.GetTabRect( i).Contains( this.dragMousePos ) ){
                                if( this.tabControl1.SelectedIndex != i ){
                                    this.tabControl1.SelectedIndex = i;
                                }
                                return;
                            }
                        }
                    } catch{}
                }

                /// <summary>
                /// Stopping here keeps a pending tick from switching tabs after the drag has
                /// already left the control.
                /// </summary>
                private void OnTabControlDragLeave(object sender, EventArgs e)
                {
                    try{
                        this.dragTimer.Stop();
                    } catch{}
                }

                /// <summary>
                /// DragEventArgs gives screen coordinates, so they are converted into tabControl1
                /// client space to match GetTabRect. Only a pointer that has moved updates the
                /// stored position and starts the timer.
                /// </summary>
                private void OnTabControlDragOver(object sender, DragEventArgs e)
                {
                    Point mousePos = this.tabControl1.PointToClient( new Point( e.X, e.Y ) );
                    if( this.dragMousePos == mousePos ) { return; }
                    this.dragMousePos = mousePos;
                    try{
                        this.dragTimer.Start();
                    } catch{}
                }

                /// <summary>
                /// Closing by the user is cancelled and only hides the window, so the panel
                /// and its controls stay alive to be shown again.
                /// </summary>
                protected override void OnFormClosing(FormClosingEventArgs e)
                {
                    if (e.CloseReason == CloseReason.UserClosing) {
                        e.Cancel = true;
                        this.Hide();
                    }
                    // The base handler still runs after a user close has been cancelled, so
                    // FormClosing subscribers see Cancel already set to true.
                    base.OnFormClosing(e);
                }

                /// <summary>
                /// Hides the window and does not call the base method.
                /// </summary>
                protected override void OnClosed(EventArgs e)
                {
                    this.Hide();
                }

                /// <summary>
                /// Each pass asks for index i while the tab count is also i, so after
                /// ClearCompornents this appends sets 0 through 15 in order.
                /// </summary>
                private void InitializeLists()
                {
                    int i;
                    for ( i = 0; i < DEFAULT_SIZE; ++i)
                        OnAddGUICompornents(i);
                }

                /// <summary>
                /// Collects the panel1 controls whose Tag is a boxed int equal to index. The
                /// untagged Recall caption and hint label are never included, and the result is an
                /// empty array when nothing matches.
                /// </summary>
                private Control[] GetControls( int index )
                {
                    ArrayList index_controls = new ArrayList();
                    foreach (Control c in this.panel1.Controls) {
                        if (c.Tag is int && (int)c.Tag == index) {
                            index_controls.Add(c);
                        }
                    }
                    return (Control[])index_controls.ToArray(typeof(Control));
                }

                /// <summary>
                /// Exact match on Name, returning the first hit or null when none is found.
                /// </summary>
                private Control GetControlFrom( Control[] controls, string name )
                {
                    foreach (Control c in controls) {
                        if (c.Name == name) {
                            return c;
                        }
                    }
                    return null;
                }

                /// <summary>
                /// Appends the strip controls, the tree view and the tab page for one set. An index
                /// that already has a tab returns at once, which makes repeated PSET_UPDATED events
                /// harmless. The visible names and captions are one-based, while the Tags are
                /// zero-based.
                /// </summary>
                private void OnAddGUICompornents(int psetIndex)
                {
                    if ( psetIndex < tabControl1.TabPages.Count ) {
                        return;
                    }
                    // With no tabs yet, the shared Recall caption and the right-click hint are
                    // created first, because the first recall button is positioned from the Recall
                    // caption.
                    if ( tabControl1.TabPages.Count == 0 ) {
                        // first one
                        labelRecall = new System.Windows.Forms.Label();
                        labelRecall.BackColor = System.Drawing.Color.Transparent;
                        labelRecall.ForeColor = System.Drawing.Color.White;
                        labelRecall.Location = new System.Drawing.Point(8, 4);
                        labelRecall.Name = "labelRecall";
                        labelRecall.Size = new System.Drawing.Size(40, BUTTON_HEIGHT);
                        labelRecall.TabIndex = 0;
                        labelRecall.Text = "Recall";
                        labelRecall.TextAlign = ContentAlignment.MiddleLeft;
                        this.panel1.Controls.Add(labelRecall);

                        label1 = new System.Windows.Forms.Label();
                        label1.TextAlign = ContentAlignment.MiddleLeft;
                        label1.BackColor = System.Drawing.Color.Transparent;
                        label1.ForeColor = System.Drawing.SystemColors.Window;
                        // Places the hint below the strip at y = 3*BUTTON_HEIGHT + 8.
                        label1.Location = new System.Drawing.Point(8, BUTTON_HEIGHT*3 + 4+4);
                        label1.Name = "label1";
                        label1.Size = new System.Drawing.Size(188, 16);
                        label1.TabIndex = 0;
                        label1.Text = "Right click here to add an entry.";
                        // Right clicks on the hint label open the same context menu as right
                        // clicks on the panel itself.
                        label1.MouseDown += new MouseEventHandler(panel1_MouseDown);
                        this.panel1.Controls.Add(label1);
                    }
                    // create Recall button
                    Button recallButton = new System.Windows.Forms.Button();
                    recallButton.BackColor = SystemColors.ScrollBar;
                    recallButton.ForeColor = SystemColors.ControlText;
                    recallButton.Name = "recallBtn" + (psetIndex+1);
                    recallButton.Size = new Size( BUTTON_WIDTH, BUTTON_HEIGHT );
                    if ( psetIndex > 0 ) {
                        // The previous set's button is named with that set's one-based number,
                        // which equals psetIndex. For example, psetIndex 2 looks up "recallBtn2"
                        // on set 1 and places this button 32 px to its right on the same row.
                        Control c = GetControlFrom( GetControls( psetIndex-1 ), "recallBtn"+ psetIndex );
                        if ( c != null ) {
                            recallButton.Location = new Point( 32 + c.Location.X, c.Location.Y );
                        }
                    } else {
                        recallButton.Location = new Point( 48, this.labelRecall.Location.Y );
                    }
                    recallButton.TabIndex = psetIndex;
                    // The zero-based index in Tag is what OnRecallButton, GetControls,
                    // OnRemoveGUICompornents and ChangeButtonState read back.
                    recallButton.Tag = psetIndex;
                    recallButton.Click += new EventHandler(OnRecallButton);
                    this.panel1.Controls.Add(recallButton);

                    // create Counter
                    Label counterLabel = new Label();

                    counterLabel.ForeColor = System.Drawing.SystemColors.Window;
                    if ( psetIndex > 0 ) {
                        Control c = GetControlFrom( GetControls( psetIndex-1 ), "counterLabel"+ psetIndex );
                        if ( c != null ) {
                            counterLabel.Location = new Point( 32 + c.Location.X, c.Location.Y );
                        }
                    } else {
                        // The first counter sits 2 px below the first recall button; later
                        // counters follow the previous counter 32 px to the right.
                        counterLabel.Location = new Point( 48, recallButton.Location.Y + recallButton.Size.Height + 2 );
                    }
                    counterLabel.Name = "counterLabel" + (psetIndex+1);
                    counterLabel.Size = new Size( BUTTON_WIDTH, BUTTON_HEIGHT );
                    counterLabel.TabIndex = psetIndex;
                    counterLabel.Tag = psetIndex;
                    counterLabel.Text = "" + (psetIndex+1);
                    counterLabel.TextAlign = ContentAlignment.MiddleCenter;
                    counterLabel.MouseEnter += new EventHandler(OnCounterLabelMouseEnter);
                    counterLabel.MouseLeave += new EventHandler(OnCounterLabelMouseLeave);
                    counterLabel.Click += new EventHandler(OnCounterLabeClick);
                    // The tab page is not added yet, so a count of zero means this is the first
                    // set; its counter starts orange because its tab will be the selected one.
                    if ( tabControl1.TabPages.Count == 0 ) {
                        counterLabel.ForeColor = System.Drawing.Color.Orange;
                    }
                    this.panel1.Controls.Add(counterLabel);

                    // create TreeView of the ParameterSetForm
                    ManagedTreeView treeView = new ManagedTreeView();
                    treeView.BackColor = System.Drawing.SystemColors.Info;
                    treeView.Dock = System.Windows.Forms.DockStyle.Fill;
                    treeView.ImageIndex = -1;
                    treeView.Location = new System.Drawing.Point(0, 0);
                    treeView.Name = "psetTree" + (psetIndex+1);
                    treeView.SelectedImageIndex = -1;
                    treeView.Size = new System.Drawing.Size(570, 235);
                    treeView.TabIndex = 8;
                    // Tag on the tree view and on the tab page lets OnRemoveGUICompornents find
                    // them by set index.
                    treeView.Tag = psetIndex;
                    
                    // create TabPage of the treeView
                    System.Windows.Forms.TabPage tabPage1 = new System.Windows.Forms.TabPage();
                    tabPage1.Controls.Add(treeView);
                    tabPage1.Location = new System.Drawing.Point(4, 25);
                    tabPage1.Name = "psetTabPage" + (psetIndex+1);
                    tabPage1.Size = new System.Drawing.Size(744, 489);
                    tabPage1.TabIndex = 7;
                    tabPage1.Tag = psetIndex;
                    tabPage1.Text = "Param. Set " + (psetIndex+1);
                    tabControl1.Controls.Add(tabPage1);
                    tabPage1.ResumeLayout(true);
                    
                    // Registered under the same zero-based index that OnPSetChanged and Delete use
                    // to look it up.
                    this.treeViews[psetIndex] = treeView;

                    // after inited all
                    if (this.tabControl1.TabPages.Count > 1 ){
                        // Once a second tab exists, the project allows sets to be deleted;
                        // OnRemoveGUICompornents turns this off again below two.
                        AppProject.Instance.PSETS.CanDeletePSets = true;
                    }
                    // Fills an empty PSETS slot with a new set whose one-based Index is psetIndex
                    // + 1, matching the Index-1 conversion used everywhere else.
                    if (AppProject.Instance.PSETS[psetIndex] == null) {
                        AppProject.Instance.PSETS[psetIndex] = new ParameterSet( psetIndex + 1 );
                    }
                    // chenge the buttons state
                    ChangeButtonState(AppProject.Instance.PSETS[psetIndex]);
                    // Every added set marks the project as changed, including each of the sixteen
                    // built by InitializeLists.
                    IDEForm.SetChangeFlag( true );
                }

                /// <summary>
                /// Removes everything tagged with one index: strip controls, then tab pages, then
                /// the tree view entry. Matching controls are gathered first and removed
                /// afterwards, so no collection is changed while it is being enumerated.
                /// </summary>
                private void OnRemoveGUICompornents(int psetIndex)
                {
                    ArrayList removeList = new ArrayList();
                    foreach (Control c in this.panel1.Controls) {
                        if (c.Tag != null && (int)c.Tag == psetIndex) {
                            removeList.Add(c);
                        }
                    }
                    foreach (Control c in removeList) {
                        this.panel1.Controls.Remove(c);
                    }

                    // remove TreeView and TabPage
                    removeList.Clear();
                    foreach (Control c in tabControl1.Controls) {
                        if (c.Tag != null && (int)c.Tag == psetIndex) {
                            removeList.Add(c);
                        }
                    }
                    foreach (TabPage tp in removeList) {
                        this.tabControl1.TabPages.Remove(tp);
                    }

                    // remova a TreeView 
                    foreach (int key in treeViews.Keys) {
                        if (key == psetIndex) {
                            treeViews.Remove(key);
                            break;
                        }
                    }
                    this.panel1.Refresh();
                    this.tabControl1.Refresh();
                    
                    // after removed all
                    if (this.tabControl1.TabPages.Count < 2 ){
                        AppProject.Instance.PSETS.CanDeletePSets = false;
                    }

                    IDEForm.SetChangeFlag( true );

                }

                /// <summary>
                /// The button's Tag gives the zero-based slot in PSETS.
                /// </summary>
                private void OnRecallButton(object sender, EventArgs e)
                {
                    Button button = sender as Button;
                    if (button.Tag is int) {
                        int index = (int)button.Tag;
                        ParameterSet pset = AppProject.Instance.PSETS[index];
                        this.DoRecallPset(pset);
                    }
                }

                /// <summary>
                /// Brings the set's tab to the front, then asks the project to recall it. The
                /// recall only happens when the set holds at least one entry.
                /// </summary>
                private void DoRecallPset(ParameterSet pset)
                {
                    if (pset == null) { return; }
                    int index = pset.Index-1;
                    // bring PSET to front
                    tabControl1.SelectedIndex = index;
                    if ( pset != null && pset.Count > 0) {
                        AppProject.Instance.RecallPset( index );
                    }
                }

                /// <summary>
                /// Does nothing but warn while only one tab exists. Otherwise it clears the set
                /// whose slot is in the button's Tag.
                /// </summary>
                private void OnClearButton(object sender, EventArgs e)
                {
                    if (this.tabControl1.TabPages.Count > 1 ) {
                        Button button = sender as Button;
                        if (button.Tag is int) {
                            int index = (int)button.Tag;
                            ParameterSet pset = AppProject.Instance.PSETS[index];
                            this.DoClearPset(pset);
                        }
                    } else {
                        MessageBox.Show( "The last entry cannot be cleared.", "Clear ParameterSet", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                    }
                }

                /// <summary>
                /// The tab is selected before the confirmation appears, so the user sees which set
                /// the prompt is about. Cancelling leaves the set untouched.
                /// </summary>
                private void DoClearPset(ParameterSet pset)
                {
                    if (pset == null) { return; }
                    int index = pset.Index-1;
                    // bring PSET to front
                    tabControl1.SelectedIndex = index;
					// confirm to clear
					string mes = "Would you like to clear the Param. Set " + pset.Index + ": " + pset.Name + "?";
					if ( MessageBox.Show(mes, "Clear ParameterSet", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK ) {
						return;
					}
					// clear
                    pset.ClearAll();
					tabControl1.SelectedIndex = index;
                }

                /// <summary>
                /// As with clearing, a single remaining tab is protected with a warning instead of
                /// a delete.
                /// </summary>
                private void OnResetButton(object sender, EventArgs e)
                {
                    if (this.tabControl1.TabPages.Count > 1 ) {
                        Button button = sender as Button;
                        if (button.Tag is int) {
                            int index = (int)button.Tag;
                            ParameterSet pset = AppProject.Instance.PSETS[index];
                            this.DoResetPset(pset);
                        }
                    } else {
                        MessageBox.Show( "The last entry cannot be deleted.", "Delete ParameterSet", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                    }
                }

                /// <summary>
                /// After confirmation, the order is: remove the set from the project, close its
                /// selection form, notify listeners, then shift the GUI with Delete. The final
                /// selection then shows the set that moved into the deleted slot.
                /// </summary>
                private void DoResetPset(ParameterSet pset)
                {
                    if (pset == null) { return; }
                    int index = pset.Index-1;
                    // bring PSET to front
                    tabControl1.SelectedIndex = index;
					// confirm to delete
					string mes = "Would you like to delete the Param. Set " + pset.Index + ": " + pset.Name + "?";
					if ( MessageBox.Show(mes, "Delete ParameterSet", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK ) {
						return;
					}
					// delete
                    AppProject.Instance.RemovePset( index );
					// update pset
                    pset.CloseParameterSetSlectionForm();
                    pset.NotifyDeleted();
                    Delete( index );
                    tabControl1.SelectedIndex = index;
                }

                /// <summary>
                /// Closes the gap left at psetIndex. Every later set and tree view moves down one
                /// slot and its Index drops by one, and then the GUI for the last tab is removed.
                /// For example, with four tabs and psetIndex 1, set 3 becomes set 2 in slot 1, set
                /// 4 becomes set 3 in slot 2, and tab 3 is removed. The tab pages themselves stay
                /// put, so their Tags still match their positions.
                /// </summary>
                public void Delete(int psetIndex )
                {
	                // update panel1
					if (psetIndex < AppProject.Instance.PSETS.Count) {
						// The deleted set's tree view is taken off its page first, so the page is
						// empty before the next view moves in.
						this.tabControl1.TabPages[psetIndex].Controls.Remove((ManagedTreeView)this.treeViews[psetIndex]);
						for (int i = psetIndex; i < this.tabControl1.TabPages.Count - 1; i++) {
							ParameterSet pset = AppProject.Instance.PSETS[i + 1];
							// Index is one-based. The set from slot i+1 had Index i+2 and now gets
							// i+1, which matches its new slot i.
							pset.Index -= 1;
							// swapt PSet and TreeVieth
							this.treeViews[i] = this.treeViews[i + 1];
							this.tabControl1.TabPages[i].Controls.Add((ManagedTreeView)this.treeViews[i + 1]);
							AppProject.Instance.PSETS[i] = pset;
							this.tabControl1.TabPages[i + 1].Controls.Remove((ManagedTreeView)this.treeViews[i + 1]);
						}
					}
					//remove last
					int psetCount = tabControl1.TabPages.Count - 1;
					// Requiring a count above zero means the only remaining tab is never removed
					// here.
					if (psetCount > 0) {
						this.OnRemoveGUICompornents(psetCount) ;
						this.treeViews.Remove(psetCount);
						AppProject.Instance.PSETS[psetCount] = null;
					}

// update
					for (int i = 0; i < this.tabControl1.TabPages.Count; i++) {
						ParameterSet pset = AppProject.Instance.PSETS[i];
						if (pset != null) {
							pset.NotifyUpdated();
						}
					}
					this.panel1.Refresh() ;
                    this.tabControl1.Refresh();
                }


                /// <summary>
                /// Empties the strip, the tabs and the tree view table. Because the tab count is
                /// then zero, the next add recreates the Recall caption and the hint label.
                /// </summary>
                private void ClearCompornents()
                {
                    this.panel1.Controls.Clear() ;
                    this.tabControl1.TabPages.Clear();
                    this.treeViews.Clear();
                }

                /// <summary>
                /// Rebuilds from nothing: clearing first makes InitializeLists add all sixteen sets
                /// instead of skipping existing ones.
                /// </summary>
                private void OnInitControls(object sender, EventArgs args)
                {
                    this.ClearCompornents();
                    this.InitializeLists();
                }

                /// <summary>
                /// Leaves the panel with no tabs and no strip controls until something adds a set
                /// again.
                /// </summary>
                private void OnClearControls(object sender, EventArgs args)
                {
                    this.ClearCompornents();
                }

                /// <summary>
                /// A PSET_UPDATED event first makes sure the set has its GUI, which does nothing if
                /// it already exists. Without a tree view for the index, the method returns before
                /// redrawing or refreshing button states. PSET_CREATED, PSET_UPDATED and
                /// PSET_RENAMED also retitle the tab, for example "2: name".
                /// </summary>
                public void OnPSetChanged( ParameterSet pset, PSetEventArgs args )
                {
                    int psetIndex = pset.Index-1;
                    switch(args.Type) {
                        case PSetEventType.PSET_UPDATED:
                            OnAddGUICompornents( psetIndex );
                            break;
                    }

                    ManagedTreeView treeView = (ManagedTreeView)treeViews[psetIndex];
                    if(treeView == null) { return; }

                    switch(args.Type) {
                        case PSetEventType.PSET_CREATED:
                        case PSetEventType.PSET_UPDATED:
                        case PSetEventType.PSET_RENAMED:
                            pset.UpdateTreeView( treeView );
                            // Guards the title update against an index that has no tab page.
                            if ( this.tabControl1.TabPages.Count > psetIndex ) {
                                this.tabControl1.TabPages[psetIndex].Text = pset.Index + ": " + pset.Name;
                            }
                            break;
                        case PSetEventType.ADD_NODE:
                        case PSetEventType.REMOVE_NODE:
                            pset.UpdateTreeView( treeView );
                            break;
                        case PSetEventType.PSET_DELETED:
                            treeView.Nodes.Clear();
                            break;
                        case PSetEventType.CHANGE_NODE:
								// A node change redraws the tree only when the Name property of an
								// AbstractNode changed, or when any property of a PanelObject
								// changed.
								if (args.TargetLink is PropertyModel) {
									PropertyModel property = (PropertyModel)args.TargetLink;
									if (property.Target is AbstractNode &&
                                        ((PropertyModel)args.TargetLink).PropertyName == "Name") {
										pset.UpdateTreeView(treeView);
									} else if (property.Target is PanelObject) {
										pset.UpdateTreeView(treeView);
									}
								}
                            break;
                    }
                    // Runs for every event type that reaches this point, including PSET_DELETED.
                    this.ChangeButtonState(pset);
                }

                /// <summary>
                /// Highlights a counter while the pointer is over it.
                /// </summary>
                private void OnCounterLabelMouseEnter(object sender, EventArgs e)
                {
                    Label labelCounter = sender as Label;
                    labelCounter.ForeColor = System.Drawing.Color.Orange;
                }

                private void OnCounterLabelMouseLeave(object sender, EventArgs e)
                {
                    Label labelCounter = sender as Label;
                    // On leave, the counter goes back to the window color unless it belongs to the
                    // selected tab, which keeps its orange.
                    if ( tabControl1.SelectedIndex != (int)labelCounter.Tag ) {
                        labelCounter.ForeColor = System.Drawing.SystemColors.Window;
                    }
                }

                /// <summary>
                /// Clicking a counter selects its tab, provided that index still has a tab page.
                /// </summary>
                private void OnCounterLabeClick(object sender, EventArgs e)
                {
                    Label labelCounter = sender as Label;
                    if (labelCounter.Tag is int) {
                        int index = (int)labelCounter.Tag;
                        if( tabControl1.TabPages.Count > index ){
                            this.tabControl1.SelectedIndex = index;
                        }
                    }
                }
            
                /// <summary>
                /// Recolors the counters so that only the one whose Tag matches the selected tab's
                /// Tag is orange. Counters are found by their name prefix.
                /// </summary>
                private void OnCounterLabelSelectedIndexChanged(object sender, EventArgs e)
                {
                    if ( tabControl1.SelectedTab == null )
                        return;
                    foreach ( Control c in this.panel1.Controls ) {
                        if ( c is Label && c.Name.StartsWith( "counterLabel" ) ) {
                            if ( (int)c.Tag == (int)this.tabControl1.SelectedTab.Tag) {
                                c.ForeColor = System.Drawing.Color.Orange;
                            } else {
                                c.ForeColor = System.Drawing.SystemColors.Window;
                            }
                        }
                    }

                }

                /// <summary>
                /// Invalidates the tab control and the newly selected page so both are repainted
                /// after a switch.
                /// </summary>
                private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
                {
                    if ( this.tabControl1 != null ) {
                        this.tabControl1.Invalidate();
                        if ( this.tabControl1.SelectedTab != null ) {
                            this.tabControl1.SelectedTab.Invalidate();
                        }
                    }
                }

                /// <summary>
                /// Right clicks on the panel or on the hint label show the menu at the click point,
                /// relative to whichever control raised the event.
                /// </summary>
                private void panel1_MouseDown(object sender, MouseEventArgs e)
                {
                    if( (e.Button == MouseButtons.Right) && sender is Control ){
                        this.contextMenu1.Show( (Control)sender, new Point( e.X, e.Y ) );
                    }
                }

                /// <summary>
                /// The new set's index equals the current tab count, so it is appended after the
                /// last tab.
                /// </summary>
                private void menuItem1_Click(object sender, System.EventArgs e)
                {
                    this.OnAddGUICompornents( this.tabControl1.TabPages.Count );
                }

                /// <summary>
                /// Hands the event type to the overload that refreshes the buttons of every set.
                /// </summary>
                private void ConnenctChanged(object sender, ConnectChangedEventArgs args)
                {
                    this.ChangeButtonState(args.Type);
                }

                /// <summary>
                /// Sets the enabled state and color of the strip buttons for one set, matching
                /// buttons by name prefix. A recall button is enabled and orange only when the set
                /// has link owners; otherwise it is disabled and dark gray.
                /// </summary>
                private void ChangeButtonState(ParameterSet pset)
                {
                    if ( pset == null )
                        return;
                    int psetIndex = pset.Index-1;

                    //enable to change or not.
                    Button btn;
                    foreach ( Control c in this.panel1.Controls ) {
                        btn = null;
                        if ( c is Button ) {
                            btn = (Button)c;
                            if ( btn.Name.StartsWith("recallBtn")) {
                                if (btn.Tag != null && (int)btn.Tag == psetIndex ) {
                                    if ( pset.GetLinkOwners().Length > 0 ) {
                                        btn.Enabled = true;
                                        btn.BackColor = System.Drawing.Color.Orange;
                                    } else {
                                        btn.Enabled = false;
                                        btn.BackColor = System.Drawing.Color.DarkGray;
                                    }
                                }
                            } else if ( btn.Name.StartsWith("clearBtn")) {
                                // In online mode every clear button is disabled, whatever its Tag;
                                // offline, only this set's button follows the link-owner rule.
                                if( !IDEForm.App.m_OnlineMode ){
                                    if (btn.Tag != null && (int)btn.Tag == psetIndex ) {
                                        if ( pset.GetLinkOwners().Length > 0 ) {
                                            btn.Enabled = true;
                                            btn.BackColor = System.Drawing.Color.Orange;
                                        } else {
                                            btn.Enabled = false;
                                            btn.BackColor = System.Drawing.Color.DarkGray;
                                        }
                                    }
                                } else{
                                    btn.Enabled = false;
                                    btn.BackColor = System.Drawing.Color.DarkGray;
                                }
                            } else if ( btn.Name.StartsWith("deleteBtn")) {
                                // Offline, every delete button is enabled, but only this set's
                                // button is recolored. Online, all of them are disabled and
                                // grayed.
                                if( !IDEForm.App.m_OnlineMode ){
                                    btn.Enabled = true;
                                    if (btn.Tag != null && (int)btn.Tag == psetIndex ) {
                                        if ( pset.GetLinkOwners().Length > 0 ) {
                                            btn.BackColor = System.Drawing.Color.Orange;
                                        } else {
                                            btn.BackColor = System.Drawing.SystemColors.Control;
                                        }
                                    }
                                } else {
                                    btn.Enabled = false;
                                    btn.BackColor = System.Drawing.Color.DarkGray;
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Visits every non-null slot in PSETS. The type argument only selects this
                /// overload and does not change which sets are refreshed.
                /// </summary>
                private void ChangeButtonState(ConnectEventType type)
                {
                    for( int i = 0; i < AppProject.Instance.PSETS.Count ; i++ ) {
                        ParameterSet pset = AppProject.Instance.PSETS[i];
                        if ( pset != null ) {
                            this.ChangeButtonState(pset);
                        }
                    }
                }


        }
}
