/*
 * Shows a list of strings as checkable items with three numeric spinners, and after the dialog
 * closes with OK the caller reads back the checked items and the spinner values. The constructor
 * fills the list with every item checked. When there are at least two items, it also builds a bool
 * array that mirrors each item's check state by position. The ItemCheck handler, the select-all
 * box handler and DoSelectAllAction keep that array, the list and the select-all box in step,
 * using flags so their events do not re-enter each other. AllowOnlyOneSelection, ForceOneSelection
 * and UseForPanelList change how later checks are handled, so they are applied after construction
 * and before the dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Views
{
    /// <summary>
    ///     Multi-select dialog that allows user to select items for link destinations
    /// </summary>
    public class SelectLinkDestinationsDialog : Form
    {
        //Parameter List Support
        private bool allowOnlyOneSelection;
        /// <summary>
        /// Set while listView1_ItemCheck runs, so Checked changes it makes to other items return
        /// early instead of re-running its logic.
        /// </summary>
        private bool eventLocked;
        /// <summary>
        /// True while the select-all box handler applies its change, so SetSelectAllCheck does not
        /// re-tick or untick the box partway through.
        /// </summary>
        private bool externalSetCheck;
        /// <summary>
        /// When true, the last checked item cannot be unchecked, and clearing all keeps the first
        /// checked item.
        /// </summary>
        private bool forceOneSelection;
        /// <summary>
        /// True while SetSelectAllCheck changes the box itself, so selectAllCheckBox_CheckedChanged
        /// ignores that change.
        /// </summary>
        private bool internalSetCheck;
        /// <summary>
        /// Mirrors each list item's check state by position; only InitItemSelect creates it, so it
        /// stays null when select-all is not in use.
        /// </summary>
        private bool[] itemCheck;
        /// <summary>
        /// Item count captured when itemCheck was built; loops over itemCheck use it as their
        /// bound.
        /// </summary>
        private int itemCount;
        /// <summary>
        /// Tracked state of the select-all box; the box handler flips this value rather than
        /// reading the box.
        /// </summary>
        private bool selectAllChecked;
        /// <summary>
        /// Turned on by UseForPanelList when there are more items than maxLimit; checks beyond the
        /// cap are then refused.
        /// </summary>
        private bool useMaxLimit;
        private bool usingSelectAll;
        private ListView listView1;
        private ColumnHeader ColumnSelection;
        private Button buttonOK;
        private CheckBox selectAllCheckBox;
        private readonly string[] itemArray = { };
        private Container components;
        private NumericUpDown spinnerSrcStartIndex;
        private Label label1;
        private Label label2;
        private NumericUpDown spinnerDestStartIndex;
        private NumericUpDown spinnerNumLinks;
        private Label label3;
        /// <summary>
        /// Cap on checked items, enforced only while useMaxLimit is on.
        /// </summary>
        private int maxLimit = 32;

        public SelectLinkDestinationsDialog()
        {
            InitializeComponent();
            Icon = Global.GetAppIcon();
            KeyDown += OnKeyDown;
        }

        public SelectLinkDestinationsDialog(string[] itemArray)
            : this()
        {
            this.itemArray = itemArray;
            if (allowOnlyOneSelection)
            {
                listView1.MultiSelect = false;
                usingSelectAll = false;
                selectAllCheckBox.Visible = false;
            }
            else
            {
                listView1.MultiSelect = true;
                // Select-all is offered only with at least two items; a null array gives false.
                usingSelectAll = itemArray != null && itemArray.Length > 1;
                selectAllCheckBox.Visible = true;
            }
            // The list must be filled before InitItemSelect sizes itemCheck from it. Every item
            // starts checked, so SetSelectAllCheck ticks the box: with 3 items, 3 checked equals
            // itemCount 3.
            InitForm();
            if (usingSelectAll)
            {
                InitItemSelect();
                SetSelectAllCheck();
            }
        }

        /// <summary>
        /// Switches to single choice and hides select-all, then unchecks the checked items, keeping
        /// the first one if ForceOneSelection was set earlier.
        /// </summary>
        public bool AllowOnlyOneSelection
        {
            set
            {
                allowOnlyOneSelection = value;
                ColumnSelection.Text = "Select Channel";
                listView1.MultiSelect = false;
                usingSelectAll = false;
                selectAllCheckBox.Visible = false;
                DoSelectAllAction(false);
            }
        }

        /// <summary>
        /// The spinner getters truncate the decimal Value to int; read them once the dialog has
        /// closed.
        /// </summary>
        public int GetSourceIndex()
        {
            return (int) spinnerSrcStartIndex.Value;
        }

        public int GetDestinationIndex()
        {
            return (int) spinnerDestStartIndex.Value;

        }

        public int GetLinksCount()
        {
            return (int) spinnerNumLinks.Value;
        }


        /// <summary>
        /// NumericUpDown rejects a value outside Minimum..Maximum with ArgumentOutOfRangeException;
        /// the designer sets no bounds, so the default 0..100 range applies.
        /// </summary>
        public void SetLinksCount(int value)
        {
            spinnerNumLinks.Value = value;
        }

        public bool ForceOneSelection
        {
            set { forceOneSelection = value; }
        }

        /// <summary>
        /// Setting the box to a new value raises CheckedChanged, which flips selectAllChecked and
        /// checks or clears the items. The next line then pins the field to the requested value.
        /// </summary>
        public bool SelectAllChecked
        {
            get { return selectAllChecked; }
            set
            {
                selectAllCheckBox.Checked = value;
                selectAllChecked = value;
            }
        }

        private string[] ItemArray
        {
            get { return itemArray; }
        }

        /// <summary>
        /// Returns 1-based positions of the items whose check state equals itemChecked. For
        /// example, with items 0 and 2 checked, true gives [1, 3].
        /// </summary>
        public int[] GetPSetItemsIndexList(bool itemChecked)
        {
            var itemIndexes = new List<int>();
            foreach (ListViewItem item in listView1.Items)
            {
                if ((itemChecked && item.Checked) || (!itemChecked && !item.Checked))
                {
                    itemIndexes.Add(item.Index + 1);
                }
            }

            return itemIndexes.ToArray();
        }

        /// <summary>
        /// Returns the Tag strings set by InitForm, in list order, using the same filter.
        /// </summary>
        public string[] GetPSetItemsList(bool itemChecked)
        {
            var items = new List<string>();
            foreach (ListViewItem item in listView1.Items)
            {
                if ((itemChecked && item.Checked) || (!itemChecked && !item.Checked))
                {
                    items.Add((string) item.Tag);
                }
            }

            return items.ToArray();
        }

        /// <summary>
        /// Relabels the dialog for adding. With more than maxLimit items, the cap is turned on; 40
        /// items means at most 32 can be checked. It then clears the checks, sparing the first when
        /// forced.
        /// </summary>
        public void UseForPanelList()
        {
            Text = "Add Parameter Sets to List";
            buttonOK.Text = "Add";
            if (itemArray.Length > maxLimit)
            {
                maxLimit = 32;
                useMaxLimit = true;
            }
            DoSelectAllAction(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilds itemCheck from the list's real check states just before display, because
        /// setters run after construction may have changed checks through the list.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (usingSelectAll)
            {
                SetItemSelect();
                SetSelectAllCheck();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// True checks every item; false unchecks each checked item, keeping the first when
        /// forceOneSelection is set. Each change to Checked also raises ItemCheck, which updates
        /// the mirror and the select-all box.
        /// </summary>
        private void DoSelectAllAction(bool doSelectAll)
        {
            var index = 0;
            if (doSelectAll)
            {
                foreach (ListViewItem item in listView1.Items)
                {
                    if (!item.Checked)
                    {
                        item.Checked = true;
                    }
                    if (itemCheck != null)
                    {
                        itemCheck[index++] = true;
                    }
                }
            }
            else
            {
                var forceFirst = forceOneSelection;
                foreach (ListViewItem item in listView1.CheckedItems)
                {
                    if (forceFirst)
                    {
                        forceFirst = false;
                        index++;
                    }
                    else
                    {
                        item.Checked = false;
                        if (itemCheck != null && itemCheck.Length >= (index + 1))
                        {
                            itemCheck[index++] = false;
                        }
                    }
                }
            }
        }

        private void Form_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// Counts true entries of itemCheck up to itemCount.
        /// </summary>
        private int GetNumChecked()
        {
            var numChecked = 0;
            for (var i = 0; i < itemCount; i++)
            {
                numChecked += itemCheck[i] ? 1 : 0;
            }
            return numChecked;
        }

        private void InitForm()
        {
            listView1.Items.Clear();
            foreach (var item in ItemArray)
            {
                var newItem = new ListViewItem(item);
                newItem.Checked = true;
                // The Tag keeps the original string, which GetPSetItemsList returns.
                newItem.Tag = item;
                listView1.Items.Add(newItem);
            }
        }

        private void InitItemSelect()
        {
            itemCount = listView1.Items.Count;
            itemCheck = new bool[itemCount];
            SetItemSelect();
        }

        /// <summary>
        /// ItemCheck fires before the state changes, so assigning e.NewValue vetoes or forces the
        /// outcome. The mirror entry is toggled rather than set, so it must match the list before
        /// each click.
        /// </summary>
        private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (eventLocked)
            {
                return;
            }
            try
            {
                eventLocked = true;
                if (listView1.Items[e.Index] == null)
                {
                    return;
                }
                // In single-choice mode, checking one item clears every other checked item and its
                // mirror entry.
                if (allowOnlyOneSelection)
                {
                    if (e.NewValue == CheckState.Checked)
                    {
                        for (var i = 0; i < itemCount; i++)
                        {
                            if ((i != e.Index) && itemCheck[i])
                            {
                                listView1.Items[i].Checked = false;
                                itemCheck[i] = false;
                            }
                        }
                    }
                    if ((itemCheck != null) && (itemCheck.Length >= e.Index))
                    {
                        itemCheck[e.Index] = !itemCheck[e.Index];
                    }
                    return;
                }

                var skipCheckEvent = false;
                // Unchecking the last checked item is reversed. skipCheckEvent then leaves the
                // mirror alone, since the state does not actually change.
                if (forceOneSelection && (e.NewValue == CheckState.Unchecked) && (listView1.CheckedItems.Count <= 1))
                {
                    e.NewValue = CheckState.Checked;
                    skipCheckEvent = true;
                }

                // With maxLimit 32 and 32 entries already true, a 33rd check is turned back to
                // Unchecked. This branch does not update the select-all box.
                if (useMaxLimit && e.NewValue == CheckState.Checked)
                {
                    var numChecked = itemCheck.Count(t => t);
                    if (numChecked < maxLimit)
                    {
                        itemCheck[e.Index] = !itemCheck[e.Index];
                    }
                    else
                    {
                        e.NewValue = CheckState.Unchecked;
                    }
                }
                else
                {
                    if (usingSelectAll && !skipCheckEvent)
                    {
                        itemCheck[e.Index] = !itemCheck[e.Index];
                    }
                    // Re-evaluates the select-all box after each ordinary check change.
                    SetSelectAllCheck();
                }
            }
            finally
            {
                eventLocked = false;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs args)
        {
            var key = args.KeyData;
            if (key == Keys.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// externalSetCheck makes the SetSelectAllCheck calls triggered by each item change return
        /// early, so the box keeps the user's choice during the bulk operation.
        /// </summary>
        private void selectAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (internalSetCheck)
            {
                return;
            }
            externalSetCheck = true;

            selectAllChecked = !selectAllChecked;
            if (useMaxLimit && selectAllChecked)
            {
                if (MessageBox.Show("Only the first " + maxLimit + " items will be selected. Continue?",
                    "Select subset of items ", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                    == DialogResult.Yes)
                {
                    DoSelectAllAction(false);

                    //Do Select-All here for first 32 items
                    var index = 0;
                    // Checks items from the top and stops once index reaches maxLimit. For
                    // example, 40 items with a cap of 32 leaves items 0 to 31 checked.
                    foreach (ListViewItem item in listView1.Items)
                    {
                        if (!item.Checked)
                        {
                            item.Checked = true;
                        }
                        itemCheck[index++] = true;

                        if (index >= maxLimit)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                DoSelectAllAction(selectAllChecked);
            }
            externalSetCheck = false;
        }

        /// <summary>
        /// Copies the list's check states into itemCheck for the first itemCount items.
        /// </summary>
        private void SetItemSelect()
        {
            for (var i = 0; i < itemCount; i++)
            {
                itemCheck[i] = listView1.Items[i].Checked;
            }
        }

        /// <summary>
        /// Ticks the box exactly when every item is checked. For example, 5 items with 4 checked
        /// and the box ticked gives an unticked box. internalSetCheck brackets the change so the
        /// box's own handler returns early.
        /// </summary>
        private void SetSelectAllCheck()
        {
            if (internalSetCheck)
            {
                return;
            }
            if (externalSetCheck)
            {
                return;
            }
            var numChecked = GetNumChecked();
            internalSetCheck = true;
            if (selectAllCheckBox.Checked)
            {
                if (numChecked != itemCount)
                {
                    selectAllCheckBox.Checked = false;
                    selectAllChecked = false;
                }
            }
            else
            {
                if (numChecked == itemCount)
                {
                    selectAllCheckBox.Checked = true;
                    selectAllChecked = true;
                }
            }
            internalSetCheck = false;
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.ColumnSelection = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new System.Windows.Forms.Button();
            this.selectAllCheckBox = new System.Windows.Forms.CheckBox();
            this.spinnerSrcStartIndex = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.spinnerDestStartIndex = new System.Windows.Forms.NumericUpDown();
            this.spinnerNumLinks = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerSrcStartIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerDestStartIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerNumLinks)).BeginInit();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnSelection});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(12, 12);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(311, 222);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
            this.listView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form_KeyUp);
            // 
            // ColumnSelection
            // 
            this.ColumnSelection.Text = "    Select/Deselect ALL";
            this.ColumnSelection.Width = 306;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(248, 240);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "Assign";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // selectAllCheckBox
            // 
            this.selectAllCheckBox.AutoSize = true;
            this.selectAllCheckBox.Location = new System.Drawing.Point(17, 18);
            this.selectAllCheckBox.Name = "selectAllCheckBox";
            this.selectAllCheckBox.Size = new System.Drawing.Size(15, 14);
            this.selectAllCheckBox.TabIndex = 4;
            this.selectAllCheckBox.UseVisualStyleBackColor = true;
            this.selectAllCheckBox.CheckedChanged += new System.EventHandler(this.selectAllCheckBox_CheckedChanged);
            // 
            // spinnerSrcStartIndex
            // 
            this.spinnerSrcStartIndex.Location = new System.Drawing.Point(105, 240);
            this.spinnerSrcStartIndex.Name = "spinnerSrcStartIndex";
            this.spinnerSrcStartIndex.Size = new System.Drawing.Size(45, 20);
            this.spinnerSrcStartIndex.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 242);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "src start index";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 271);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "dest. start index";
            // 
            // spinnerDestStartIndex
            // 
            this.spinnerDestStartIndex.Location = new System.Drawing.Point(105, 269);
            this.spinnerDestStartIndex.Name = "spinnerDestStartIndex";
            this.spinnerDestStartIndex.Size = new System.Drawing.Size(45, 20);
            this.spinnerDestStartIndex.TabIndex = 8;
            // 
            // spinnerNumLinks
            // 
            this.spinnerNumLinks.Location = new System.Drawing.Point(105, 295);
            this.spinnerNumLinks.Name = "spinnerNumLinks";
            this.spinnerNumLinks.Size = new System.Drawing.Size(45, 20);
            this.spinnerNumLinks.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 295);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "num links";
            // 
            // SelectLinkDestinationsDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(339, 327);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.spinnerNumLinks);
            this.Controls.Add(this.spinnerDestStartIndex);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.spinnerSrcStartIndex);
            this.Controls.Add(this.selectAllCheckBox);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectLinkDestinationsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select nodes to link to";
            ((System.ComponentModel.ISupportInitialize)(this.spinnerSrcStartIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerDestStartIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerNumLinks)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
