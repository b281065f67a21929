/*
 * Shows a dialog that lists strings with checkboxes and an Assign button; GetSelectedIndex reports
 * the position of the first checked string. The constructor adds one checked row for each string.
 * When select-all is used, it builds a mirror array of row states that the ItemCheck handler flips
 * and SetSelectAllCheck counts to keep the select-all box in step. Without select-all, every row
 * is unchecked at the start. The flags eventLocked, internalSetCheck and externalSetCheck stop the
 * handlers from re-entering while code changes checkboxes.
 */
#region Using...
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Norvivex.Creator.General;
#endregion Using...

namespace Norvivex.Creator.Views
{
    public class SelectItemsDialog : Form
    {
        private bool eventLocked;
        private bool externalSetCheck;
        private bool internalSetCheck;
        private bool[] itemCheck;
        private int itemCount;
        private string[] itemArray = new string[] { };
        private bool selectAllChecked;
        private bool usingSelectAll = true;
        private ListView listView1;
        private ColumnHeader ColumnSelection;
        private Button buttonOK;
        private CheckBox selectAllCheckBox;

        public SelectItemsDialog()
        {
            InitializeComponent();
            Icon = Global.GetAppIcon();
            KeyDown += OnKeyDown;
        }

        public SelectItemsDialog(string[] itemArray, bool multiSelect = true)
            : this()
        {
            this.itemArray = itemArray;
            listView1.MultiSelect = multiSelect;
            // Select-all needs multi-select and at least two strings; for example, one string
            // gives false and takes the else branch.
            usingSelectAll = multiSelect && itemArray != null && itemArray.Length > 1;
            InitForm();
            if (usingSelectAll)
            {
                InitItemSelect();
                SetSelectAllCheck();
            }
            else
            {
                // Without select-all the header text is cleared, the box is hidden and every row
                // is unchecked, so nothing is chosen at the start; itemCheck stays null here.
                ColumnSelection.Text = "";
                selectAllCheckBox.Visible = false;
                DoSelectAllAction(false);
            }
        }

        /// <summary>
        /// Returns the position of the first checked row, or -1 when none is checked; in
        /// multi-select mode later checked rows are not reported.
        /// </summary>
        public int GetSelectedIndex()
        {
            var i = 0;
            foreach (ListViewItem item in listView1.Items)
            {
                if (item.Checked)
                {
                    return i;
                }
                i++;
            }

            return -1;
        }

        string[] ItemArray
        {
            get
            {
                return itemArray;
            }
        }
        #region Protected Methods...

        /// <summary>
        /// OnLoad
        /// </summary>

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (usingSelectAll)
            {
                // Copies the row states into itemCheck again before recomputing the select-all
                // box.
                SetItemSelect();
                SetSelectAllCheck();
            }
        }

        #endregion


        #region Button Methods...

        /// <summary>
        /// buttonOK_Click
        /// </summary>

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Checking marks every row and every mirror entry. Clearing unchecks each checked row and
        /// writes the mirror only while it exists and has room, which covers the null array in the
        /// no-select-all path.
        /// </summary>
        private void DoSelectAllAction(bool doSelectAll)
        {
            var i = 0;
            if (doSelectAll)
            {
                foreach (ListViewItem item in listView1.Items)
                {
                    if (!item.Checked)
                    {
                        item.Checked = true;
                    }
                    itemCheck[i++] = true;
                }
            }
            else
            {
                foreach (ListViewItem item in listView1.CheckedItems)
                {
                    item.Checked = false;
                    if (itemCheck != null && itemCheck.Length >= (i + 1))
                    {
                        itemCheck[i++] = false;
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
                // Every row starts checked, and Tag holds the string itself.
                var listItem = new ListViewItem(item) { Checked = true, Tag = item };
                listView1.Items.Add(listItem);
            }
        }

        private void InitItemSelect()
        {
            itemCount = listView1.Items.Count;
            itemCheck = new bool[itemCount];
            SetItemSelect();
        }

        /// <summary>
        /// Unlike the device dialog, this handler does no validation: it clears other rows in
        /// single-select mode, flips the mirror and recomputes the select-all box.
        /// </summary>
        private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (eventLocked) { return; }
            try
            {
                eventLocked = true;
                if (listView1.Items[e.Index] == null)
                {
                    return;
                }
                if (e.NewValue == CheckState.Checked && !listView1.MultiSelect)
                {
                    foreach (var itemChecked in listView1.CheckedItems)
                    {
                        ((ListViewItem)itemChecked).Checked = false;
                    }
                }

                if (usingSelectAll)
                {
                    itemCheck[e.Index] = !itemCheck[e.Index];
                }

                SetSelectAllCheck();
            }
            finally
            {
                eventLocked = false;
            }
        }

        /// <summary>
        /// OnKeyDown
        /// </summary>

        private void OnKeyDown(object sender, KeyEventArgs args)
        {
            var keyData = args.KeyData;
            if (keyData == Keys.Escape)
            {
                Close();
            }
        }
        private void selectAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (internalSetCheck)
            {
                return;
            }

            externalSetCheck = true;
            selectAllChecked = !selectAllChecked;
            DoSelectAllAction(selectAllChecked);
            externalSetCheck = false;
        }

        private void SetItemSelect()
        {
            for (var i = 0; i < itemCount; i++)
            {
                itemCheck[i] = listView1.Items[i].Checked;
            }
        }

        /// <summary>
        /// For example, with 3 rows and the box checked, unchecking one gives 2 ≠ 3, so the box is
        /// cleared under internalSetCheck and its handler ignores the change.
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

        /// <summary>
        /// The select-all box at (25, 24) sits inside the list's top-left corner at (20, 20), and
        /// the header text is indented with spaces to leave room for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.ColumnSelection = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new System.Windows.Forms.Button();
            this.selectAllCheckBox = new System.Windows.Forms.CheckBox();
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
            this.listView1.Location = new System.Drawing.Point(20, 20);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(311, 190);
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
            this.buttonOK.Location = new System.Drawing.Point(256, 222);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "Assign";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // selectAllCheckBox
            // 
            this.selectAllCheckBox.AutoSize = true;
            this.selectAllCheckBox.Location = new System.Drawing.Point(25, 24);
            this.selectAllCheckBox.Name = "selectAllCheckBox";
            this.selectAllCheckBox.Size = new System.Drawing.Size(15, 14);
            this.selectAllCheckBox.TabIndex = 4;
            this.selectAllCheckBox.UseVisualStyleBackColor = true;
            this.selectAllCheckBox.CheckedChanged += new System.EventHandler(this.selectAllCheckBox_CheckedChanged);
            // 
            // SelectItemsDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(351, 259);
            this.Controls.Add(this.selectAllCheckBox);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectItemsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Device for Upload";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
