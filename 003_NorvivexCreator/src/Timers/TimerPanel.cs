/*
 * A form that shows one row per timer in a scrolling top panel and one tab per timer below it.
 * Each row holds a recall button and a counter label, and each tab holds a tree view. All of a
 * timer's controls carry its zero-based index in Tag, while Timer.Index is one-based, so handlers
 * subtract one and read AppProject.Instance.TIMERS. Construction builds DEFAULT_SIZE rows,
 * creating any missing Timer objects. Handlers then recall, clear, toggle or rename a timer and
 * recolor its buttons through ChangeButtonState. Drag-over events store the pointer position and
 * start dragTimer, whose tick selects the tab under the pointer.
 */
using System;

namespace Norvivex.Creator.Timers {
	/// <summary>
	/// Summary description for TimerPanel.
	/// </summary>
	public class TimerPanel : System.Windows.Forms.Form
	{
		#region Controls 

	    public delegate void TimerPanelEventHandler(object sender, EventArgs args);
		
		/// <summary>
		/// Maps a zero-based timer index, stored as a boxed int key, to that timer's tree view.
		/// OnAddGUICompornents fills it, OnRemoveGUICompornents and ClearCompornents empty it, and
		/// OnTimerChanged reads it.
		/// </summary>
		private System.Collections.Hashtable treeViews = new System.Collections.Hashtable();
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TabControl tabControl1;

		private System.Windows.Forms.Label labelClear;
		private System.Windows.Forms.Label labelActive;
		private System.Windows.Forms.Label labelRecall;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors 

		/// <summary>
		/// Last drag position in tabControl1 client coordinates; OnTabControlDragOver writes it and
		/// OnDragOverTick reads it.
		/// </summary>
		private System.Drawing.Point dragMousePos;
		private System.Windows.Forms.Timer dragTimer = null;

		/// <summary>
		/// Pixel size shared by every recall button and counter label, and the step used to place
		/// each row next to the one before.
		/// </summary>
		private readonly int BUTTON_WIDTH = 64;
		private readonly int BUTTON_HEIGHT = 24;
		/// <summary>
		/// Number of timer rows built by the constructor and again by OnInitControls.
		/// </summary>
		private static int DEFAULT_SIZE = 8;

		public TimerPanel() {

			InitializeComponent();

			// Must follow InitializeComponent, because it adds controls to panel1 and tabControl1,
			// which are created there.
			InitializeLists();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		

		#region Genelal Methods

		/// <summary>
		/// tabControl1 is added before panel1, so docking lays out the Top panel first and lets the
		/// Fill tab control take the space left below its 88-pixel strip.
		/// </summary>
		private void InitializeComponent() {
			this.panel1 = new System.Windows.Forms.Panel();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(43)), ((System.Byte)(70)), ((System.Byte)(79)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(496, 88);
			this.panel1.TabIndex = 0;
			// 
			// tabControl1
			// 
			this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tabControl1.Location = new System.Drawing.Point(0, 88);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(496, 205);
			this.tabControl1.TabIndex = 1;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// TimerPanel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 293);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "TimerPanel";
			this.Text = "Timers";
			this.ResumeLayout(false);

		}

		#region Events

		/// <summary>
		/// Stops the timer first so one pause over a tab yields one tick. It then selects the first
		/// tab whose header rectangle holds dragMousePos; if none does, the selection stays. The
		/// empty catch swallows any failure, including an unset timer.
		/// </summary>
		private void OnDragOverTick(object sender, EventArgs e) {
			try {
				dragTimer.Stop();
				for (int i = 0; i < this.tabControl1.TabPages.Count; i++) {
					if (this.tabControl1.GetTabRect(i).Contains(dragMousePos)) {
						if(this.tabControl1.SelectedIndex != i) {
							this.tabControl1.SelectedIndex = i;
						}
						return;
					}
				}
			}
			catch {}
		}

		/// <summary>
		/// Stops a pending tick so the tab does not switch after the pointer has left.
		/// </summary>
		private void OnTabControlDragLeave(object sender, EventArgs e) {
			try {
				dragTimer.Stop();
			}
			catch {}
		}

		private void OnTabControlDragOver(object sender, System.Windows.Forms.DragEventArgs e) {
			// DragEventArgs gives screen coordinates; GetTabRect works in the tab control's client
			// coordinates, so the point is converted first.
			System.Drawing.Point pnt = this.tabControl1.PointToClient(new System.Drawing.Point(e.X, e.Y));
			// DragOver keeps firing while the pointer rests, so an unchanged position returns
			// early and only a real move restarts the timer.
			if (dragMousePos == pnt) {
				return;
			}
			dragMousePos = pnt;
			try {
				dragTimer.Start();
			}
			catch {}
		}

		#endregion

		#endregion

		#region Private Methods

		/// <summary>
		/// Each call skips an index that already has a tab, so running this after a partial build
		/// adds only the missing rows.
		/// </summary>
		private void InitializeLists() {
			for (int i = 0; i < DEFAULT_SIZE; i++) {
				OnAddGUICompornents(i);
			}
		}

		/// <summary>
		/// Get the array of controls which have the tag with given timerIndex.
		/// </summary>
		/// <param name="index">
		/// Timer index.
		/// Index is number - 1, in other words this index is an index for collection.
		/// </param>
		/// <returns>
		/// Return the array of controls which have the tag with given timerIndex.
		/// </returns>
		private System.Windows.Forms.Control[] GetControls(int index) {
			// Keeps panel1 controls whose Tag is a boxed int equal to index. A control with no
			// Tag, such as the shared Recall label, never matches. No match gives an empty array.
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			foreach (System.Windows.Forms.Control control in this.panel1.Controls) {
				if (control.Tag is int && (int)control.Tag == index) {
					list.Add(control);
				}
			}
			return (System.Windows.Forms.Control[])list.ToArray(typeof(System.Windows.Forms.Control));
		}

		/// <summary>
		/// Linear search by Name; returns the first match, or null when nothing matches or the
		/// array is empty.
		/// </summary>
		private System.Windows.Forms.Control GetControlFrom(System.Windows.Forms.Control[] controls, string name) {
			foreach (System.Windows.Forms.Control control in controls) {
				if (control.Name == name) {
					return control;
				}
			}
			return null;
		}

		/// <summary>
		/// The guard below treats the tab count as the number of rows built, so rows are expected
		/// to be added in index order.
		/// </summary>
		private void OnAddGUICompornents(int timerIndex) {
			// it shows that controls are created already.
			if (timerIndex < this.tabControl1.TabPages.Count) {
				return;
			}

			// Only the first row creates the shared Recall label, and the first button is aligned
			// with its Y position.
			if (this.tabControl1.TabPages.Count == 0) {

				this.labelRecall = new System.Windows.Forms.Label();
				this.labelRecall.BackColor = System.Drawing.Color.Transparent;
				this.labelRecall.ForeColor = System.Drawing.SystemColors.Window;
				this.labelRecall.Location = new System.Drawing.Point(8, 4);
				this.labelRecall.Name = "labelRecall";
				this.labelRecall.Size = new System.Drawing.Size(40, BUTTON_HEIGHT);
				this.labelRecall.TabIndex = 0;
				this.labelRecall.Text = "Recall";
				this.labelRecall.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.panel1.Controls.Add(this.labelRecall);
			}


			System.Windows.Forms.Button button = new System.Windows.Forms.Button();
			button.BackColor = System.Drawing.SystemColors.ScrollBar;
			button.ForeColor = System.Drawing.SystemColors.ControlText;
			// Names are one-based: index 0 gives recallBtn1. The next row finds this button by
			// that name.
			button.Name = "recallBtn" + (timerIndex + 1);
			button.Size = new System.Drawing.Size(BUTTON_WIDTH, BUTTON_HEIGHT);
			if (timerIndex > 0) {
				// Places the button 8 px right of the previous row's button. Index 1 finds
				// recallBtn1 at X=48 and gets 48+64+8=120; index 2 gets 192. If the previous
				// button is missing, Location keeps its default.
				System.Windows.Forms.Control before = GetControlFrom(GetControls(timerIndex - 1), "recallBtn" + timerIndex);
				if (before != null) {
					button.Location = new System.Drawing.Point(before.Location.X + before.Size.Width + 8, before.Location.Y);
				}
			}
			else {
				// X=48 puts the first button just right of the 40-px Recall label at X=8.
				button.Location = new System.Drawing.Point(48, labelRecall.Location.Y);
			}
			button.TabIndex = 0;
			// The handlers read this Tag to find the timer in TIMERS.
			button.Tag = timerIndex;
			button.Click += new System.EventHandler(this.OnRecallTimer);
			this.panel1.Controls.Add(button);


			System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			label.ForeColor = System.Drawing.SystemColors.Window;
			if (timerIndex > 0) {
				System.Windows.Forms.Control before = GetControlFrom(GetControls(timerIndex - 1), "counterLabel" + timerIndex);
				if (before != null) {
					label.Location = new System.Drawing.Point(before.Location.X + before.Size.Width + 8, before.Location.Y);
				}
			}
			else {
				// The first counter label sits under the first button: Y = 4 + 24 + 2 = 30. Later
				// labels step right the same way the buttons do.
				label.Location = new System.Drawing.Point(48, button.Location.Y + button.Size.Height + 2);
			}
			label.Name = "counterLabel" + (timerIndex + 1);
			label.Size = new System.Drawing.Size(BUTTON_WIDTH, BUTTON_HEIGHT);
			label.TabIndex = 0;
			// With rows added in order this equals timerIndex + 1, so the third row shows 3.
			label.Text = (tabControl1.TabPages.Count + 1).ToString();
			label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			label.Tag = timerIndex;
			label.MouseEnter +=new EventHandler(OnCounterLabelMouseEnter);
			label.MouseLeave +=new EventHandler(OnCounterLabelMouseLeave);
			label.Click +=new EventHandler(OnCounterLabeClick);
			// The first label starts highlighted, matching tab 0, which is selected first.
			if (this.tabControl1.TabPages.Count == 0) {
				label.ForeColor = System.Drawing.Color.Orange;
			}

			this.panel1.Controls.Add(label);
			
			
			Creator.General.ManagedTreeView treeView = new Creator.General.ManagedTreeView();
			treeView.BackColor = System.Drawing.SystemColors.Info;
			treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			treeView.ImageIndex = -1;
			treeView.Location = new System.Drawing.Point(0, 0);
			treeView.Name = "timerTree" + (timerIndex + 1);
			treeView.SelectedImageIndex = -1;
			treeView.Size = new System.Drawing.Size(570, 235);
			treeView.TabIndex = 0;
			treeView.Tag = timerIndex;


			System.Windows.Forms.TabPage tabPage = new System.Windows.Forms.TabPage();
			tabPage.Controls.Add(treeView);
			tabPage.Location = new System.Drawing.Point(4, 25);
			tabPage.Name = "psetTabPage" + (timerIndex + 1);
			tabPage.Size = new System.Drawing.Size(744, 489);
			tabPage.TabIndex = 0;
			tabPage.Tag = timerIndex;
			tabPage.Text = "Timer " + (timerIndex + 1);

			this.tabControl1.Controls.Add(tabPage);

			tabPage.ResumeLayout(true);

			// If the project slot is empty, a Timer with one-based number timerIndex + 1 is
			// created, so every built row has a Timer. The recall button is then colored from it.
			treeViews[timerIndex] = treeView;
			if (Creator.General.AppProject.Instance.TIMERS[timerIndex] == null) {
				Creator.General.AppProject.Instance.TIMERS[timerIndex] = new Timer(timerIndex + 1);
			}
			ChangeButtonState(Creator.General.AppProject.Instance.TIMERS[timerIndex]);
		}

		private void OnRemoveGUICompornents(int timerIndex) {

			// Matches are gathered first and removed afterwards, because removing controls while
			// enumerating the same collection would break the enumeration.
			System.Collections.ArrayList candidates = new System.Collections.ArrayList();

			foreach (System.Windows.Forms.Control control in this.panel1.Controls) {
				if (control.Tag != null && (int)control.Tag == timerIndex) {
					candidates.Add(control);
				}
			}

			for (int i = 0; i < candidates.Count; i++) {
				this.panel1.Controls.Remove((System.Windows.Forms.Control)candidates[i]);
			}

			candidates.Clear();

			foreach (System.Windows.Forms.Control control in this.tabControl1.Controls) {
				if (control.Tag != null && (int)control.Tag == timerIndex) {
					candidates.Add(control);
				}
			}

			for (int i = 0; i < candidates.Count; i++) {
				this.tabControl1.TabPages.Remove((System.Windows.Forms.TabPage)candidates[i]);
			}

			// The loop breaks right after Remove, since enumerating a Hashtable after changing it
			// throws.
			foreach (int key in treeViews.Keys) {
				if (key == timerIndex) {
					treeViews.Remove(key);
					break;
				}
			}

			this.panel1.Refresh();
			this.tabControl1.Refresh();
		}

		private void OnRecallTimer(object sender, System.EventArgs e) {
			System.Windows.Forms.Button button = sender as System.Windows.Forms.Button;
			if (button.Tag is int) {
				int index = (int)button.Tag;
				Timer timer = Creator.General.AppProject.Instance.TIMERS[index];
				DoRecallTimer(timer);
			}
		}

		/// <summary>
		/// Selects the timer's tab, then recalls each link owner by kind. An exact Preset or
		/// ParameterSet type calls the project recall with its zero-based index. Any AbstractNode,
		/// subclasses included, replays its linked property models between BeginFlashback and
		/// EndFlashback; finally ensures EndFlashback runs even when a replay throws.
		/// </summary>
		private void DoRecallTimer(Timer timer) {
			if (timer == null) {
				return;
			}
			int index = timer.Index - 1;
			this.tabControl1.SelectedIndex = index;
			foreach (Creator.General.ManagedObject owner in timer.GetLinkOwners()) {
				if (owner.GetType() == typeof(Creator.Presets.Preset)) {
					Creator.General.AppProject.Instance.RecallPreset(((Creator.Presets.Preset)owner).Index - 1);
				}
				else if (owner.GetType() == typeof(Creator.ParameterSets.ParameterSet)) {
					Creator.General.AppProject.Instance.RecallPset(((Creator.ParameterSets.ParameterSet)owner).Index - 1);
				}
                else if (owner is Nodes.AbstractNode)
                {
                    try
                    {
                        ((Nodes.AbstractNode)owner).BeginFlashback();
                        foreach (Nodes.PropertyModel pm in timer.GetLinksOf(owner))
                        {
                            pm.Flashback();
                        }
                    }
                    finally
                    {
                        ((Nodes.AbstractNode)owner).EndFlashback();
                    }
                }
			}
		}

		private void OnResetButton(object sender, System.EventArgs e) {
			System.Windows.Forms.Button button = sender as System.Windows.Forms.Button;
			if (button.Tag is int) {
				int index = (int)button.Tag;
				Timer timer = Creator.General.AppProject.Instance.TIMERS[index];
				DoResetTimer(timer);
			}
		}

		/// <summary>
		/// Asks for confirmation; for timer 3 named Lights the text reads "Would you like to clear
		/// the Timer 3: Lights?". Only OK goes on. The project removes the timer by zero-based
		/// index, then the date form is closed, the repeat is cleared and the timer is deactivated.
		/// </summary>
		private void DoResetTimer(Timer timer) {
			if (timer == null) {
				return;
			}
			int index = timer.Index - 1;
			this.tabControl1.SelectedIndex = index;
			string message = "Would you like to clear the Timer " + timer.Index + ": " + timer.Name + "?";

			System.Windows.Forms.DialogResult result =
				System.Windows.Forms.MessageBox.Show(message,
				"Clear Timer",
				System.Windows.Forms.MessageBoxButtons.OKCancel,
				System.Windows.Forms.MessageBoxIcon.Information,
				System.Windows.Forms.MessageBoxDefaultButton.Button1);

			if (result != System.Windows.Forms.DialogResult.OK) {
				return;
			}
			Creator.General.AppProject.Instance.RemoveTimer(index);
			timer.CloseDateForm();
            timer.TimeRepeat = null;
            timer.Active = false;
		}

		private void OnActiveTimer(object sender, System.EventArgs e) {
			System.Windows.Forms.Button button = sender as System.Windows.Forms.Button;
			if (button.Tag is int) {
				int index = (int)button.Tag;
				Timer timer = Creator.General.AppProject.Instance.TIMERS[index];
				DoActiveTimer(timer);
			}
		}

		private void DoActiveTimer(Timer timer) {
			if (timer == null) {
				return;
			}
			// Brings the timer's tab forward (one-based Index minus one) before the toggle below.
			int index = timer.Index - 1;
			this.tabControl1.SelectedIndex = index;

			if (timer == null) {
				return;
			}
			// Toggles the timer, refreshes its buttons, then sends its state to the first main
			// ESP only, as "TIMERn=O;" (on) or "TIMERn=F;" (off).
			timer.Active = !timer.Active;
			ChangeButtonState(timer);

			foreach (Nodes.AbstractNode nd in General.IDEForm.App.ProjectPanel.Doc.Nodes)
			{
				if (nd is Nodes.ESP && ((Nodes.ESP)nd).IsMainESP)
				{
					((Nodes.ESP)nd).SendModuleParameterReq(Timer.PREFIX + timer.Index + "=" + (timer.Active ? "O" : "F") + ";");
                    break;
				}
			}
		}

		/// <summary>
		/// Built on the first rename of a timer and reused while that same timer is renamed.
		/// </summary>
		private View.SetNameForm setNameForm = null;
		/// <summary>
		/// Records the timer the cached setNameForm was built for; DoRenameTimer compares it to
		/// decide whether the form can be reused.
		/// </summary>
		private Timer setNameTimer = null;

		private void DoRenameTimer(Timer timer) {
			if (timer == null) {
				return;
			}
			int index = timer.Index - 1;
			this.tabControl1.SelectedIndex = index;
			
			// A form built for a different timer is disposed before a new one replaces it.
			if (this.setNameForm == null || this.setNameTimer != timer) {
				if (this.setNameForm != null) {
					this.setNameForm.Dispose();
				}
				this.setNameForm = new Norvivex.Creator.View.SetNameForm(timer);
				this.setNameTimer = timer;
			}
			// Shown modally with the main IDE form as owner, so this call returns only when the
			// dialog closes.
			this.setNameForm.ShowDialog(General.IDEForm.App);
		}

				#region Event handlers

		/// <summary>
		/// Removes every panel control, including the Recall label, plus all tabs and the tree map.
		/// The Timer objects in TIMERS stay. With zero tabs left, the next add recreates the label.
		/// </summary>
		private void ClearCompornents() {
			this.panel1.Controls.Clear();
			this.tabControl1.TabPages.Clear();
			this.treeViews.Clear();
		}

		/// <summary>
		/// Rebuilds the default rows; OnAddGUICompornents reuses the Timer objects already in
		/// TIMERS.
		/// </summary>
		private void OnInitControls(object sender, EventArgs args) {
			ClearCompornents();

			InitializeLists();
		}

		private void OnClearControls(object sender, EventArgs args) {
			
			ClearCompornents();
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (this.tabControl1 != null) {
				// Repaints the flat-button tabs and the newly selected page after the selection
				// changes.
				this.tabControl1.Invalidate();
				if (this.tabControl1.SelectedTab != null) {
					this.tabControl1.SelectedTab.Invalidate();
				}
			}
		}

		private void OnTimerChanged(Timer timer, TimerEventArgs args) {

			int index = timer.Index - 1;
			if (args.Type == TimerEventType.TIMER_UPDATED) {
				// Makes sure the row exists before the tree lookup, adding it when the index is at
				// or past the tab count.
				OnAddGUICompornents(index);
			}

			Creator.General.ManagedTreeView tree = ((Creator.General.ManagedTreeView)treeViews[index]);
			// With no tree for this index the method returns before the buttons are recolored.
			if (tree == null) {
				return;
			}
			switch (args.Type) {
				case TimerEventType.ACTION_ADDED:
				case TimerEventType.ACTION_REMOVED:
					timer.UpdateTreeView(tree);
					break;

				case TimerEventType.TIMER_CREATED:
				case TimerEventType.TIMER_CHANGED:
				case TimerEventType.TIMER_RENAMED:
				case TimerEventType.TIMER_UPDATED:
					timer.UpdateTreeView(tree);
					if (this.tabControl1.TabPages.Count > index) {
						// Replaces the initial tab text, for example "Timer 3", with "3: Lights".
						// The count check skips a tab that does not exist.
						this.tabControl1.TabPages[index].Text = timer.Index + ": " + timer.Name;
					}
					break;

				case TimerEventType.TIMER_DELETED:
					// Only the tree is emptied; the tab and its buttons stay.
					tree.Nodes.Clear();
					break;

				case TimerEventType.ACTION_CHANGED:
					// Rebuilds the tree only when an AbstractNode's Name changes or when the
					// target is a PanelObject or Preset; other property edits leave the tree as it
					// is.
					if (args.TargetAction is Norvivex.Creator.Nodes.PropertyModel) {
						Nodes.PropertyModel pm = (Nodes.PropertyModel)args.TargetAction;
						if (pm.Target is Nodes.AbstractNode && pm.PropertyName == "Name") {
							timer.UpdateTreeView(tree);
						}
						else if (pm.Target is Norvivex.Creator.General.PanelObject || pm.Target is Norvivex.Creator.Presets.Preset) {
							timer.UpdateTreeView(tree);
						}
					}
					break;

				default:
					break;
			}

			ChangeButtonState(timer);
		}

		private void ConnenctChanged(object sender, Norvivex.Creator.View.ConnectChangedEventArgs args) {
			// Refreshes every non-null timer slot, whatever the connect event type.
			ChangeButtonState(args.Type);
		}

		private void OnCounterLabelMouseEnter(object sender, System.EventArgs e) {
			System.Windows.Forms.Label label = sender as System.Windows.Forms.Label;
			label.ForeColor = System.Drawing.Color.Orange;
		}

		private void OnCounterLabelMouseLeave(object sender, System.EventArgs e) {
			System.Windows.Forms.Label label = sender as System.Windows.Forms.Label;
			// Keeps the highlight on the label whose timer tab is selected; other labels return to
			// the window color.
			if (tabControl1.SelectedIndex != (int)label.Tag) {
				label.ForeColor = System.Drawing.SystemColors.Window;
			}
		}

		private void OnCounterLabeClick(object sender, System.EventArgs e) {
			System.Windows.Forms.Label label = sender as System.Windows.Forms.Label;
			if (label.Tag is int) {
				int index = (int)label.Tag;
				// A label whose tab does not exist yet is ignored.
				if (tabControl1.TabPages.Count > index) {
					tabControl1.SelectedIndex = index;
				}
			}
		}
		
		private void OnCounterLabelSelectedIndexChanged(object sender, System.EventArgs e) {
			if (tabControl1.SelectedTab == null) {
				return;
			}
			foreach (System.Windows.Forms.Control control in this.panel1.Controls) {
				// The name prefix limits this to counter labels. Only the label whose Tag equals
				// the selected tab's Tag turns orange.
				if (control is System.Windows.Forms.Label && control.Name.StartsWith("counterLabel")) {
					if ((int)control.Tag == (int)tabControl1.SelectedTab.Tag ) {
						control.ForeColor = System.Drawing.Color.Orange;
					}
					else {
						control.ForeColor = System.Drawing.SystemColors.Window;
					}
				}
			}
		}	
	
		#endregion

		/// <summary>
		/// Scans every button in panel1. This timer's recall button is enabled and orange only when
		/// the timer has link owners, and disabled and gray otherwise.
		/// </summary>
		public void ChangeButtonState(Timer timer) {
			if (timer == null) {
				return;
			}
			int index = timer.Index - 1;

			foreach (System.Windows.Forms.Control control in this.panel1.Controls) {
				System.Windows.Forms.Button button = null;
				if (control is System.Windows.Forms.Button) {
					button = (System.Windows.Forms.Button)control;
					if (button.Name.StartsWith("recallBtn")) {
						if (button.Tag != null && (int)button.Tag == index) {
							if (timer.GetLinkOwners().Length > 0) {
								button.Enabled = true;
								button.BackColor = System.Drawing.Color.Orange;
							}
							else {
								button.Enabled = false;
								button.BackColor = System.Drawing.Color.DarkGray;
							}
						}
					}
                    else if (button.Name.StartsWith("clearBtn"))
					{
                        // Offline, this timer's clear button is enabled when it has a repeat
                        // setting or any link owner. In online mode every clear button is
                        // disabled, whatever its Tag.
                        if (!General.IDEForm.App.m_OnlineMode)
                        {
                            if (button.Tag != null && (int)button.Tag == index)
                            {
                                if (timer.TimeRepeat != null || timer.GetLinkOwners().Length > 0)
                                {
                                    button.Enabled = true;
                                    button.BackColor = System.Drawing.Color.Orange;
                                }
                                else
                                {
                                    button.Enabled = false;
                                    button.BackColor = System.Drawing.Color.DarkGray;
                                }
                            }
                        }
                        else
                        {
                            button.Enabled = false;
                            button.BackColor = System.Drawing.Color.DarkGray;
                        }
                    }
				}
			}
		}

		private void ChangeButtonState(Creator.View.ConnectEventType type) {
			for (int i = 0; i < Creator.General.AppProject.Instance.TIMERS.Count; i++) {
				Timer timer = Creator.General.AppProject.Instance.TIMERS[i];
				if (timer != null) {
					ChangeButtonState(timer);
				}
			}
		}

		#endregion 

	}

}
