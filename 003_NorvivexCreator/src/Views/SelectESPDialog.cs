/*
 * Shows a fixed-size dialog that lists network nodes with checkboxes so the user can pick upload
 * targets; callers read the picks with GetESPList. Each constructor sorts the node array in place,
 * builds one checked row per node through InitForm and, when select-all is in use, sizes the
 * itemCheck mirror array so row states can be counted. OnLoad then applies the default row and the
 * preselection. The ItemCheck handler enforces the rules from the setters and the optional
 * validator. The flags eventLocked, internalSetCheck and externalSetCheck stop the handlers from
 * re-entering while code changes checkboxes. CanSelectPSXDevices reads the rows, so set it after
 * construction and before the form loads.
 */
#region Using...
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
#endregion Using...

namespace Norvivex.Creator.Views
{
    public class SelectESPDialog : Form
    {
        /// <summary>
        /// Pairs a test for whether a node may be checked with a formatter that returns a composite
        /// format string for a given number of failing nodes; the string is later filled with
        /// device type strings, one for each {n} placeholder.
        /// </summary>
        public class ItemCheckedValidator
        {
            public ItemCheckedValidator(GetMessageFormatter messageFormatter, ItemValidator valid)
            {
                MessageFormatter = messageFormatter;
                Valid = valid;
            }

            /// <summary>
            /// Receives how many nodes failed, 1 for a single row or the full count for select-all,
            /// so the text can be worded for that number.
            /// </summary>
            public delegate string GetMessageFormatter(int itemCount);
            public delegate bool ItemValidator(NetworkNode node);

            public GetMessageFormatter MessageFormatter { get; private set; }
            public ItemValidator Valid { get; private set; }
        }
        /// <summary>
        /// Set while a check change is handled or reverted, so nested ItemCheck events raised by
        /// that code return at once.
        /// </summary>
        private bool eventLocked;
        /// <summary>
        /// True while select-all is changing rows, so ValidateCheck skips the validator and
        /// SetSelectAllCheck skips recounting until all rows are done.
        /// </summary>
        private bool externalSetCheck;
        private bool forceOneSelection;
        private bool forceRtcSelection;
        private bool hasOnlyPsxDevices;
        /// <summary>
        /// True while code sets selectAllCheckBox.Checked, so its CheckedChanged handler ignores
        /// that change.
        /// </summary>
        private bool internalSetCheck;
        /// <summary>
        /// Checked state of each row by list index; allocated only by InitItemSelect when
        /// select-all is in use and counted by GetNumChecked.
        /// </summary>
        private bool[] itemCheck;
        private int itemCount;
        /// <summary>
        /// Select-all state toggled by the checkbox handler and kept in step by SetSelectAllCheck,
        /// separate from the checkbox's own Checked value.
        /// </summary>
        private bool selectAllChecked;
        private bool usingSelectAll;

        /// <summary>
        /// When true, the second constructor unchecks IsSummitD rows, and the OK button is no
        /// longer enabled or disabled by the checked count.
        /// </summary>
        public bool HasOnlyPSSeries;

        /// <summary>
        /// Set at the end of OnLoad; ValidateCheck consults the validator only after this, so rows
        /// checked during setup are not validated.
        /// </summary>
        private bool _loaded;
        private ColumnHeader ColumnIPAddress;
        private ListView listView1;
        private ColumnHeader column1;
        private ColumnHeader ColumnDevicename;
        private Button buttonOK;
        private Button buttonCancel;
        private ColumnHeader CulumnDeviceType;
        private CheckBox selectAllCheckBox;
        /// <summary>
        /// -1 means no default row; any other value is the row OnLoad checks if it exists.
        /// </summary>
        private readonly int defaultIndex = -1;

        // A list of all the devices that are "complete" and could be uploaded to
        private NetworkNode[] dspArray = new NetworkNode[] { };
        // List of devices that are used for preselection of upload devices
        private NetworkNode[] dspPreselectionArray = new NetworkNode[] { };

        bool canSelectPSXDevices = true;
        public SelectESPDialog()
        {
            InitializeComponent();
            Icon = Global.GetAppIcon();
            KeyDown += OnKeyDown;
        }

        /// <summary>
        /// Select-all is shown only for multi-select lists with at least two nodes; for example,
        /// multiSelect true with one node gives usingSelectAll false.
        /// </summary>
        public SelectESPDialog(NetworkNode[] dspArray, bool multiSelect = true,
            int defaultIndex = -1)
            : this()
        {
            this.dspArray = dspArray;
            this.defaultIndex = defaultIndex;
            listView1.MultiSelect = multiSelect;
            usingSelectAll = multiSelect && dspArray != null && dspArray.Length > 1;
            selectAllCheckBox.Visible = usingSelectAll;

            // Sorts the caller's array in place before rows are built, so row i and dspArray[i]
            // are the same node, which the preselection loop in OnLoad depends on.
            Array.Sort(this.dspArray, Comparators.ESPAddress);

            InitForm();
            if (usingSelectAll)
            {
                // InitItemSelect must follow InitForm because it sizes itemCheck from the row
                // count; since every row starts checked, SetSelectAllCheck then checks the
                // select-all box.
                InitItemSelect();
                SetSelectAllCheck();
            }
        }

        /// <summary>
        /// Always multi-select; the preselection array is applied in OnLoad, after rows exist.
        /// </summary>
        public SelectESPDialog(NetworkNode[] dspArray, NetworkNode[] dspPreselectionArray)
            : this()
        {
            this.dspArray = dspArray;
            this.dspPreselectionArray = dspPreselectionArray;
            defaultIndex = -1;
            listView1.MultiSelect = true;
            usingSelectAll = dspArray != null && dspArray.Length > 1;

            Array.Sort(this.dspArray, Comparators.ESPAddress);

            InitForm();
            // A lone PowerShare X node still turns select-all on, even though the length test
            // above gave false for one node.
            if (dspArray.Any(x => x.IsPowerShareX) && dspArray.Length == 1)
            {
                usingSelectAll = true;
            }

            if (HasOnlyPSSeries)
            {
                for (var i = 0; i < listView1.Items.Count; i++)
                {
                    if (GetNode(listView1.Items[i]).IsSummitD)
                    {
                        listView1.Items[i].Checked = false;
                        // itemCheck is allocated by InitItemSelect further down, so here it may
                        // still be null.
                        if (itemCheck != null)
                        {
                            itemCheck[i] = false;
                        }
                    }
                }
            }

            selectAllCheckBox.Visible = usingSelectAll;
            if (usingSelectAll)
            {
                InitItemSelect();
                SetSelectAllCheck();
            }
        }

        /// <summary>
        /// When true, the last checked row can't be unchecked, and clearing select-all keeps the
        /// first eligible checked row.
        /// </summary>
        public bool ForceOneSelection
        {
            set { forceOneSelection = value; }
        }

        /// <summary>
        /// When true, the main node's row stays checked; Cancel is hidden and OK moves into its
        /// place, so OK is the only button left.
        /// </summary>
        public bool ForceRTCSelection
        {
            set
            {
                forceRtcSelection = value;
                if (forceRtcSelection)
                {
                    buttonCancel.Visible = false;
                    buttonOK.Location = new Point(buttonCancel.Location.X, buttonCancel.Location.Y);
                }
            }
        }

        /// <summary>
        /// Setting false excludes PowerShare X rows: they are unchecked and any later attempt to
        /// check them is reverted. If every node is PowerShare X, including an empty array because
        /// All is true on no elements, selection forcing and select-all are turned off and a
        /// warning is shown.
        /// </summary>
        public bool CanSelectPSXDevices
        {
            set
            {
                canSelectPSXDevices = value;
                if (!canSelectPSXDevices)
                {
                    hasOnlyPsxDevices = dspArray.All(x => x.IsPowerShareX);

                    // if there are no compatible devices, none of the devices may be selected
                    if (hasOnlyPsxDevices)
                    {
                        forceOneSelection = false;
                        forceRtcSelection = false;
                        usingSelectAll = false;
                        selectAllCheckBox.Visible = false;

                        SetLimitedUI();
                        InitItemSelectForPSX();
                    }
                    // Clear effects of forcing RTC selection if a PowerShare X device is the main device
                    // and uncheck all PowerShare X devices
                    else if (dspArray.Any(x => x.IsPowerShareX))
                    {
                        if (dspArray.Any(x => x.IsPowerShareX && x.IsMainESP))
                        {
                            forceOneSelection = false;
                            forceRtcSelection = false;
                        }

                        InitItemSelectForPSX();
                    }
                }
            }
        }

        public bool HasOnlyPSXDevices { get { return hasOnlyPsxDevices; } }

        private void InitItemSelectForPSX()
        {
            for (var i = 0; i < listView1.Items.Count; i++)
            {
                if (GetNode(listView1.Items[i]).IsPowerShareX)
                {
                    listView1.Items[i].Checked = false;
                    if (itemCheck != null)
                    {
                        itemCheck[i] = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the warning icon and text below the list. The form grows from 351 × 259 to 366 ×
        /// 338, the IP column gains the same 15 px as the width, and both buttons move down 80 px
        /// to clear the text.
        /// </summary>
        private void SetLimitedUI()
        {
            PictureBox pictureBoxWarning = new PictureBox();
            Label labelWarning = new Label();

            pictureBoxWarning.Location = new Point(12, 229);
            pictureBoxWarning.Name = "pictureBoxWarning";
            pictureBoxWarning.Size = new Size(55, 50);
            pictureBoxWarning.TabStop = false;
            pictureBoxWarning.Image = SystemIcons.Warning.ToBitmap();

            labelWarning.Location = new Point(52, 239);
            labelWarning.Name = "labelWarning";
            labelWarning.Size = new Size(297, 72);
            labelWarning.TabStop = false;
            labelWarning.Text = "There are no devices available to upload the project file.\r\n\r\nPlease save a copy of the project file locally for future use.";

            ColumnIPAddress.Width += 15;
            ClientSize = new Size(366, 338);
            buttonOK.Location = new Point(buttonOK.Location.X, buttonCancel.Location.Y + 80);
            buttonCancel.Location = new Point(buttonCancel.Location.X, buttonCancel.Location.Y + 80);
            Controls.Add(labelWarning);
            Controls.Add(pictureBoxWarning);
        }

        NetworkNode[] DSPArray
        {
            get
            {
                return dspArray;
            }
        }

        /// <summary>
        /// Returns the nodes of rows whose checked state equals itemChecked: checked rows for true,
        /// unchecked rows for false. Rows are returned in sorted order, and rows without a node tag
        /// are skipped.
        /// </summary>
        public NetworkNode[] GetESPList(bool itemChecked)
        {
            var espList = new List<NetworkNode>();
            foreach (ListViewItem item in listView1.Items)
            {
                var ns = GetNode(item);
                if (ns == null)
                {
                    continue;
                }
                if ((itemChecked && item.Checked) || (!itemChecked && !item.Checked))
                {
                    espList.Add(ns);
                }
            }
            return espList.ToArray();
        }

        /// <summary>
        /// Collects every PowerShare X row whether checked or not; SetSelectAllCheck counts these
        /// as checked because they can never be checked.
        /// </summary>
        private NetworkNode[] GetPSXList()
        {
            var psxList = new List<NetworkNode>();
            foreach (ListViewItem item in listView1.Items)
            {
                var ns = GetNode(item);
                if (ns == null)
                {
                    continue;
                }

                if (ns.IsPowerShareX)
                {
                    psxList.Add(ns);
                }
            }

            return psxList.ToArray();
        }

        /// <summary>
        /// Optional; when null, checking a row or selecting all shows no validation prompt.
        /// </summary>
        public ItemCheckedValidator CheckedItemValidator { get; set; }
        #region Protected Methods...

        /// <summary>
        /// OnLoad
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Applied before the preselection, so a non-empty preselection array overwrites this
            // row's state.
            if ((defaultIndex > -1) && (listView1.Items.Count > defaultIndex) && !hasOnlyPsxDevices)
            {
                listView1.Items[defaultIndex].Checked = true;
            }

            var i = 0;
            // Row i is checked only if its node is in the preselection array, compared with ==;
            // for example, nodes A, B and C with preselection [B] give unchecked, checked,
            // unchecked. A null or empty array leaves every row as InitForm checked it.
            if (dspPreselectionArray != null && dspPreselectionArray.Length != 0)
            {
                foreach (var ns in dspArray)
                {
                    bool found = false;
                    foreach (var ns2 in dspPreselectionArray)
                    {
                        // shouldn't be in the list of preselections anyway since it can't match
                        // but let's just make sure
                        if (!canSelectPSXDevices && ns2 != null && ns2.IsPowerShareX)
                        {
                            continue;
                        }

                        if (ns == ns2)
                        {
                            found = true;
                            break;
                        }
                    }

                    listView1.Items[i].Checked = found;
                    i++;
                }
            }

            // Preselection changed rows after the constructor filled itemCheck, so the mirror is
            // copied again before the select-all box is recomputed.
            if (usingSelectAll)
            {
                SetItemSelect();
                SetSelectAllCheck();
            }

            // In a mixed list with PowerShare X excluded, OK is enabled only while at least one
            // row is checked; the ItemCheck handler repeats this test.
            if(usingSelectAll && !canSelectPSXDevices && !HasOnlyPSXDevices && !HasOnlyPSSeries)
            {
                buttonOK.Enabled = GetNumChecked() > 0;
            }

            _loaded = true;
        }

        #endregion

        #region Button Methods...

        /// <summary>
        /// buttonCancel_Click
        /// </summary>

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// buttonOK_Click
        /// </summary>

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Each row's itemCheck entry is set by the row's own index.
        /// </summary>
        private void DoSelectAllAction(bool doSelectAll)
        {
            if (!listView1.MultiSelect)
            {
                return;
            }

            var i = 0;
            if (doSelectAll)
            {
                foreach (ListViewItem item in listView1.Items)
                {
                    var ns = GetNode(item);
                    if (canSelectPSXDevices || !ns.IsPowerShareX)
                    {
                        if (!item.Checked)
                        {
                            item.Checked = true;
                        }
                        itemCheck[item.Index] = true;
                    }
                }
            }
            else
            {
                // relaxed the multiselect requirement for being one unchecked item, because there could be 
                // incompatible devices using IsPowerShareX
                var checkedFlag = forceOneSelection && !forceRtcSelection;
                foreach (ListViewItem item in listView1.CheckedItems)
                {
                    var ns = GetNode(item);
                    if (canSelectPSXDevices || !ns.IsPowerShareX)
                    {
                        if (checkedFlag)
                        {
                            checkedFlag = false;
                            i++;
                        }
                        else if (ns != null && forceRtcSelection && ns.IsMainESP)
                        {
                            i++;
                        }
                        else
                        {
                            item.Checked = false;
                            itemCheck[item.Index] = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wired to the list's KeyUp, so Escape closes the dialog while the list has focus.
        /// </summary>
        private void Form_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// Counts the mirror array rather than the rows, so it relies on itemCheck being current
        /// and allocated.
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
            // The IP column takes the remaining width; with the designer sizes this is 351 − 22 −
            // 128 − 99 − 5 = 97.
            ColumnIPAddress.Width = listView1.Width - column1.Width - ColumnDevicename.Width - CulumnDeviceType.Width - 5;
            foreach (NetworkNode networkNode in DSPArray)
            {
                // Stays "ESP88" only for nodes that are neither ESP nor Gonzo.
                string type = "ESP88";
                if (networkNode is ESP)
                {
                    type = (networkNode as ESP).GetDeviceTypeString();
                }
                string[] arr = null;
                if (networkNode is Gonzo)
                {
                    type = (networkNode as Gonzo).GetDeviceTypeString();
                }
                // The main node's type gets " (RTC)" when it is an ESP and " (Main)" otherwise.
                if (networkNode.IsMainESP)
                {
                    if (networkNode is ESP)
                    {
                        arr = new string[] { "", type + " (RTC)", networkNode.Label.Text, networkNode.IPAddress };
                    }
                    else
                    {
                        arr = new string[] { "", type + " (Main)", networkNode.Label.Text, networkNode.IPAddress };
                    }
                }
                else
                {
                    arr = new string[] { "", type, networkNode.Label.Text, networkNode.IPAddress };
                }

                // Every row starts checked, and Tag holds the node that GetNode reads back.
                var listviewItem = new ListViewItem(arr) { Checked = true, Tag = networkNode };
                listView1.Items.Add(listviewItem);
            }
        }

        private void InitItemSelect()
        {
            itemCount = listView1.Items.Count;
            itemCheck = new bool[itemCount];
            SetItemSelect();
        }

        /// <summary>
        /// Runs inside ItemCheck before the new state is applied, so item.Checked is still the old
        /// value and !item.Checked means the row is being checked. A rejected row is unchecked
        /// through BeginInvoke, so the change runs after the current event has applied its value.
        /// eventLocked makes the handler ignore that later change.
        /// </summary>
        bool ValidateCheck(ListViewItem item, NetworkNode networkNode)
        {
            if (!canSelectPSXDevices && networkNode.IsPowerShareX)
            {
                BeginInvoke(new Action(() =>
                {
                    eventLocked = true;
                    item.Checked = false;
                    eventLocked = false;
                }));
                return false;
            }

            // The validator runs only for a row the user checks after load, not for rows changed
            // by select-all.
            if(!externalSetCheck && _loaded && !item.Checked && CheckedItemValidator != null)
            {
                var message = CheckedItemValidator.Valid(networkNode)
                    ? null
                    : string.Format(CheckedItemValidator.MessageFormatter(1), networkNode.GetDeviceTypeString());
                if(!string.IsNullOrWhiteSpace(message))
                {
                    MessageBox.Show(message);
                    BeginInvoke(new Action(() =>
                    {
                        eventLocked = true;
                        item.Checked = false;
                        eventLocked = false;
                    }));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Order matters: validation runs first, then the main node is forced checked,
        /// single-select checking clears the other rows, the last checked row is held when
        /// forceOneSelection is set, and finally the mirror and select-all box are updated.
        /// eventLocked is reset in finally, so an early return can't leave it set.
        /// </summary>
        private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (eventLocked) { return; }
            try
            {
                eventLocked = true;
                var item = listView1.Items[e.Index];
                if (item == null)
                {
                    return;
                }

                var isPreselectedRTC = false;
                var networkNode = GetNode(item);
                // A rejected row returns before the mirror is flipped, so itemCheck keeps the row
                // unchecked through the deferred revert.
                if (!ValidateCheck(item, networkNode))
                {
                    return;
                }

                if (networkNode != null && forceRtcSelection && networkNode.IsMainESP)
                {
                    e.NewValue = CheckState.Checked;
                    // The row's state doesn't change in this case, so the flag stops the mirror
                    // from being flipped below.
                    isPreselectedRTC = true;
                }

                // Single-select mode never uses itemCheck, because usingSelectAll requires
                // multi-select; the unchecks here raise nested events that eventLocked ignores.
                if (e.NewValue == CheckState.Checked && !listView1.MultiSelect)
                {
                    foreach (var itemChecked in listView1.CheckedItems)
                    {
                        ((ListViewItem)itemChecked).Checked = false;
                    }
                }

                // CheckedItems still includes this row, so a count of 1 or less means it is the
                // last checked row; for example, with one row checked, unchecking it is refused.
                if (forceOneSelection && (e.NewValue == CheckState.Unchecked)
                        && (listView1.CheckedItems.Count <= 1))
                {
                    e.NewValue = CheckState.Checked;
                    isPreselectedRTC = true;
                }

                if (usingSelectAll && !isPreselectedRTC)
                {
                    // Flips the mirror instead of reading NewValue, so each accepted event must
                    // change the row's state.
                    itemCheck[e.Index] = !itemCheck[e.Index];
                }

                SetSelectAllCheck();

                if (usingSelectAll && !canSelectPSXDevices && !HasOnlyPSXDevices && !HasOnlyPSSeries)
                {
                    buttonOK.Enabled = GetNumChecked() > 0;
                }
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

        /// <summary>
        /// GetNode
        /// </summary>

        private NetworkNode GetNode(ListViewItem item)
        {
            var obj = item.Tag;
            return obj as NetworkNode;
        }

        /// <summary>
        /// Turning select-all on first runs the validator over every node-backed row, checked or
        /// not. If any fail, for example two, MessageFormatter(2) is filled with their two device
        /// type strings as {0} and {1}. The box is then unchecked later, and selectAllChecked stays
        /// unchanged because the toggle below is skipped.
        /// </summary>
        private void selectAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (internalSetCheck)
            {
                return;
            }
            
            if (!selectAllChecked && CheckedItemValidator != null)
            {
                var invalidSelectedItems = 
                    from ListViewItem item in listView1.Items
                    let n = GetNode(item)
                    where n != null && !CheckedItemValidator.Valid(n)
                    select n;

                var invalidItemCount = invalidSelectedItems.Count();
                if(0 < invalidItemCount)
                {
                    var message = CheckedItemValidator.MessageFormatter(invalidItemCount);
                    // The deferred query runs again here to collect the names in row order.
                    var invalidDeviceNames = invalidSelectedItems.Select(x => x.GetDeviceTypeString()).ToArray();

                    MessageBox.Show(string.Format(message, invalidDeviceNames));
                    BeginInvoke(new Action(() =>
                    {
                        internalSetCheck = true;
                        selectAllCheckBox.Checked = false;
                        internalSetCheck = false;
                    }));
                    return;
                }
            }

            externalSetCheck = true;
            // Toggles the stored state instead of reading the checkbox, so a rejected turn-on that
            // was reverted leaves both false.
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
        /// Sets the select-all box to checked exactly when every row counts as checked. The flags
        /// skip this while the box is being set or select-all is changing rows.
        /// </summary>
        private void SetSelectAllCheck()
        {
            if (!listView1.MultiSelect)
            {
                return;
            }

            if (internalSetCheck)
            {
                return;
            }

            if (externalSetCheck)
            {
                return;
            }

            var numChecked = GetNumChecked();
            if (!canSelectPSXDevices)
            {
                // incompatible devices can never be checked,
                // so we need to account for them
                var itemList = GetPSXList();
                // For example, with 4 rows, one PowerShare X row and the other 3 checked, 3 + 1 =
                // 4 equals itemCount, so the box becomes checked.
                numChecked += itemList.Count();
            }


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

        #endregion

        #region Windows Form Designer generated code...

        /// <summary>
        /// Builds the controls: the select-all box at (6, 4) sits over the empty 22 px first column
        /// of the top-docked list, and ItemCheck and KeyUp are wired to the list.
        /// </summary>
        private void InitializeComponent()
        {
            ColumnIPAddress = new ColumnHeader();
            listView1 = new ListView();
            column1 = new ColumnHeader();
            CulumnDeviceType = new ColumnHeader();
            ColumnDevicename = new ColumnHeader();
            buttonOK = new Button();
            buttonCancel = new Button();
            selectAllCheckBox = new CheckBox();
            SuspendLayout();
            // 
            // ColumnIPAddress
            // 
            ColumnIPAddress.Text = "IP Address";
            ColumnIPAddress.Width = 104;
            // 
            // listView1
            // 
            listView1.CheckBoxes = true;
            listView1.Columns.AddRange(new ColumnHeader[] { column1, CulumnDeviceType, ColumnDevicename, ColumnIPAddress });
            listView1.Dock = DockStyle.Top;
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.Location = new Point(0, 0);
            listView1.Name = "listView1";
            listView1.Size = new Size(351, 210);
            listView1.TabIndex = 3;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = System.Windows.Forms.View.Details;
            listView1.ItemCheck += listView1_ItemCheck;
            listView1.KeyUp += Form_KeyUp;
            // 
            // column1
            // 
            column1.Text = "";
            column1.Width = 22;
            // 
            // CulumnDeviceType
            // 
            CulumnDeviceType.Text = "Device Type";
            CulumnDeviceType.Width = 99;
            // 
            // ColumnDevicename
            // 
            ColumnDevicename.Text = "Name";
            ColumnDevicename.Width = 128;
            // 
            // buttonOK
            // 
            buttonOK.Location = new Point(183, 225);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 25);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.Click += buttonOK_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new Point(264, 225);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 25);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            buttonCancel.Click += buttonCancel_Click;
            // 
            // selectAllCheckBox
            // 
            selectAllCheckBox.AutoSize = true;
            selectAllCheckBox.Location = new Point(6, 4);
            selectAllCheckBox.Name = "selectAllCheckBox";
            selectAllCheckBox.Size = new Size(15, 14);
            selectAllCheckBox.TabIndex = 4;
            selectAllCheckBox.UseVisualStyleBackColor = true;
            selectAllCheckBox.CheckedChanged += selectAllCheckBox_CheckedChanged;
            // 
            // SelectESPDialog
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(351, 259);
            Controls.Add(selectAllCheckBox);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(listView1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectESPDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Select Device for Upload";           
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
