/*
 * Shows a debug window that lists Dante network devices in a grid, one row per device, with each
 * row found again by the device name in column 0. On construction the form reads the model's
 * device list once and adds a row for each device. After that, outside callers push changes in:
 * devices added or removed, request and populate progress, and clock state. Each update finds the
 * row by a linear name search and repaints only the cells concerned. A separate area shows the
 * discovered count and the time of the last discovery, and a change log gets a line only when the
 * discovery message differs from the last one logged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.ExpansionCards;

namespace Norvivex.Creator.Net.Dante.Views
{
    public class DanteMsgForm : Form
    {
        /// <summary>
        /// Source of the device list, read only by Scan during construction.
        /// </summary>
        private readonly NetworkModel model;

        private IContainer components;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn ColumnCardName;
        private DataGridViewTextBoxColumn ColumnIPAddress;
        private DataGridViewTextBoxColumn ColumnDeviceType;
        private DataGridViewTextBoxColumn ColumnConMonStatus;
        private DataGridViewTextBoxColumn ColumnTxStatus;
        private DataGridViewTextBoxColumn ColumnRxStatus;
        private DataGridViewTextBoxColumn ColumnClockStatus;
        private Label Discover;
        private TextBox discoveredCount;
        private Label label3;
        private TextBox discoveredTime;
        private Label label4;
        private TextBox populatedCount;
        private TextBox discoverLog;
        private Label label1;

        private readonly Color askColor = Color.YellowGreen;
        private readonly Color doneColor = Color.Black;
        private readonly Color doneTextColor = Color.White;
        private readonly Color initColor = Color.LightGray;
        private readonly Color initTextColor = Color.Black;
        /// <summary>
        /// Last message written to the change log, so that repeated identical messages refresh only
        /// the count and time boxes.
        /// </summary>
        private string prevDiscoverMsg = "";

        public DanteMsgForm(NetworkModel model)
        {
            this.model = model;
            Init();
        }

        /// <summary>
        /// InitializeComponent must run before Scan, because Scan and DeviceAdded write to
        /// dataGridView1 and populatedCount, which it creates.
        /// </summary>
        private void Init()
        {
            Icon = General.Global.GetAppIcon();
            InitializeComponent();
            Scan();
        }

        /// <summary>
        /// Fills columns 0 to 2 and the three status columns; the clock column (6) stays empty
        /// until ClockStatusChanged is called for this device.
        /// </summary>
        private void PopulateRow(int rowIndex, ExpansionCard device)
        {
            dataGridView1.Rows[rowIndex].Cells[0].Value = device.DanteInfo.DeviceName;
            dataGridView1.Rows[rowIndex].Cells[1].Value = device.DanteInfo.PrimaryIPAddress;
            dataGridView1.Rows[rowIndex].Cells[2].Value = device.DanteInfo.DeviceProductType;
            SetStatusColors(rowIndex, device);
        }

        /// <summary>
        /// Columns 3, 4 and 5 (ConMon, Tx, Rx) follow the same rule: Populated beats Requested. For
        /// example, Requested true and Populated true gives "Done" in white on black, Requested
        /// only gives "Ask" on yellow-green, and neither gives an empty light-gray cell.
        /// </summary>
        private void SetStatusColors(int rowIndex, ExpansionCard device)
        {
            var cell = (DataGridViewTextBoxCell) dataGridView1.Rows[rowIndex].Cells[3];

            if (device.DanteInfo.DataConMonPopulated)
            {
                cell.Value = "Done";
                cell.Style.BackColor = doneColor;
                cell.Style.ForeColor = doneTextColor;
            }
            else if (device.DanteInfo.DataConMonRequested)
            {
                cell.Value = "Ask";
                cell.Style.BackColor = askColor;
                cell.Style.ForeColor = initTextColor;
            }
            else
            {
                cell.Value = "";
                cell.Style.BackColor = initColor;
                cell.Style.ForeColor = initTextColor;
            }

            cell = (DataGridViewTextBoxCell) dataGridView1.Rows[rowIndex].Cells[4];

            if (device.DanteInfo.DataTxPopulated)
            {
                cell.Value = "Done";
                cell.Style.BackColor = doneColor;
                cell.Style.ForeColor = doneTextColor;
            }
            else if (device.DanteInfo.DataTxRequested)
            {
                cell.Value = "Ask";
                cell.Style.BackColor = askColor;
                cell.Style.ForeColor = initTextColor;
            }
            else
            {
                cell.Value = "";
                cell.Style.BackColor = initColor;
                cell.Style.ForeColor = initTextColor;
            }

            cell = (DataGridViewTextBoxCell) dataGridView1.Rows[rowIndex].Cells[5];

            if (device.DanteInfo.DataRxPopulated)
            {
                cell.Value = "Done";
                cell.Style.BackColor = doneColor;
                cell.Style.ForeColor = doneTextColor;
            }
            else if (device.DanteInfo.DataRxRequested)
            {
                cell.Value = "Ask";
                cell.Style.BackColor = askColor;
                cell.Style.ForeColor = initTextColor;
            }
            else
            {
                cell.Value = "";
                cell.Style.BackColor = initColor;
                cell.Style.ForeColor = initTextColor;
            }
        }

        /// <summary>
        /// The Master check runs first, so a device that is both preferred and current master shows
        /// "Master". A preferred non-master shows "Pref", and everything else shows "Slave".
        /// </summary>
        private void SetClockStatus(int rowIndex, ExpansionCard device)
        {
            var cell = (DataGridViewTextBoxCell) dataGridView1.Rows[rowIndex].Cells[6];

            var clockText = "Slave";
            if (device.DanteInfo.ClockStatusPrimary == DanteDevice.DanteClockStatus.Master)
                clockText = "Master";
            else if (device.DanteInfo.IsPreferredClockMaster)
                clockText = "Pref";

            cell.Value = clockText;
            cell.Style.BackColor = doneColor;
            cell.Style.ForeColor = doneTextColor;
        }

        /// <summary>
        /// Unknown names are ignored. With duplicate names only the first matching row is removed.
        /// </summary>
        public void DeviceRemoved(string cardName)
        {
            var ind = RowIndexOfCardName(cardName);
            if (ind < 0)
                return;
            dataGridView1.Rows.RemoveAt(ind);
            populatedCount.Text = dataGridView1.Rows.Count.ToString();
        }

        /// <summary>
        /// Rows.Count - 1 is the new row because AllowUserToAddRows is false, so the grid has no
        /// trailing placeholder row.
        /// </summary>
        public void DeviceAdded(ExpansionCard device)
        {
            dataGridView1.Rows.Add();
            PopulateRow(dataGridView1.Rows.Count - 1, device);
            populatedCount.Text = dataGridView1.Rows.Count.ToString();
        }

        /// <summary>
        /// Count and time are updated on every call, but the log is not; discoverMsg must not be
        /// null because Equals is called on it.
        /// </summary>
        public void SetDiscoveredStatus(int count, string discoverMsg)
        {
            discoveredCount.Text = count.ToString();
            discoveredTime.Text = DateTime.Now.ToString();
            if (discoverMsg.Equals(prevDiscoverMsg))
                return;

            prevDiscoverMsg = discoverMsg;
            // Appends a CRLF, the timestamp, a tab and the message, then moves the caret to the
            // end so the newest entry scrolls into view.
            discoverLog.Text += "\r\n" + discoveredTime.Text + "\t" + discoverMsg;
            discoverLog.SelectionStart = discoverLog.Text.Length;
            discoverLog.ScrollToCaret();
        }

        /// <summary>
        /// Once ConMon data is populated, the device type cell is replaced by the carrier card
        /// string.
        /// </summary>
        public void StatusChanged(ExpansionCard device)
        {
            var rowind = RowIndexOfCardName(device.DanteInfo.DeviceName);
            if (rowind < 0)
                return;

            SetStatusColors(rowind, device);
            if (device.DanteInfo.DataConMonPopulated)
                dataGridView1.Rows[rowind].Cells[2].Value = device.DanteInfo.GetCarrierCardString();
        }

        public void ClockStatusChanged(ExpansionCard device)
        {
            var rowind = RowIndexOfCardName(device.DanteInfo.DeviceName);
            if (rowind < 0)
                return;

            SetClockStatus(rowind, device);
        }

        /// <summary>
        /// Compares column 0 values by exact string equality and returns the first match, or -1 if
        /// there is none.
        /// </summary>
        private int RowIndexOfCardName(string cardName)
        {
            for (var ii = 0; ii < dataGridView1.Rows.Count; ++ii)
                if ((string) dataGridView1.Rows[ii].Cells[0].Value == cardName)
                    return ii;
            return -1;
        }

        private void Scan()
        {
            // Clearing first means a repeated scan does not duplicate rows. DeviceAdded refreshes
            // the populated count for each device.
            dataGridView1.Rows.Clear();

            var networkDeviceModels = model.GetNetworkDeviceList();
            foreach (var device in networkDeviceModels)
                DeviceAdded(device);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The columns are added in the order that the hard-coded cell indexes 0 to 6 above depend
        /// on, so reordering them here breaks those indexes.
        /// </summary>
        private void InitializeComponent()
        {
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            var dataGridViewCellStyle2 = new DataGridViewCellStyle();
            var dataGridViewCellStyle3 = new DataGridViewCellStyle();
            var dataGridViewCellStyle4 = new DataGridViewCellStyle();
            var dataGridViewCellStyle5 = new DataGridViewCellStyle();
            dataGridView1 = new DataGridView();
            ColumnCardName = new DataGridViewTextBoxColumn();
            ColumnIPAddress = new DataGridViewTextBoxColumn();
            ColumnDeviceType = new DataGridViewTextBoxColumn();
            ColumnConMonStatus = new DataGridViewTextBoxColumn();
            ColumnTxStatus = new DataGridViewTextBoxColumn();
            ColumnRxStatus = new DataGridViewTextBoxColumn();
            ColumnClockStatus = new DataGridViewTextBoxColumn();
            Discover = new Label();
            discoveredCount = new TextBox();
            label3 = new Label();
            discoveredTime = new TextBox();
            label4 = new Label();
            populatedCount = new TextBox();
            discoverLog = new TextBox();
            label1 = new Label();
            ((ISupportInitialize) dataGridView1).BeginInit();
            SuspendLayout();
            //
            // dataGridView1
            //
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeColumns = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(255, 255, 192);
            dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridView1.BackgroundColor = SystemColors.Window;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[]
            {
                ColumnCardName,
                ColumnIPAddress,
                ColumnDeviceType,
                ColumnConMonStatus,
                ColumnTxStatus,
                ColumnRxStatus,
                ColumnClockStatus
            });
            dataGridView1.Location = new Point(12, 12);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.ScrollBars = ScrollBars.Vertical;
            dataGridView1.Size = new Size(584, 301);
            dataGridView1.TabIndex = 0;
            //
            // ColumnCardName
            //
            ColumnCardName.Frozen = true;
            ColumnCardName.HeaderText = "Card Name";
            ColumnCardName.Name = "ColumnCardName";
            ColumnCardName.Resizable = DataGridViewTriState.False;
            ColumnCardName.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnCardName.ToolTipText = "Dante Card Name";
            //
            // ColumnIPAddress
            //
            ColumnIPAddress.Frozen = true;
            ColumnIPAddress.HeaderText = "IP Address";
            ColumnIPAddress.Name = "ColumnIPAddress";
            ColumnIPAddress.ReadOnly = true;
            ColumnIPAddress.Resizable = DataGridViewTriState.False;
            ColumnIPAddress.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnIPAddress.Width = 130;
            //
            // ColumnDeviceType
            //
            ColumnDeviceType.Frozen = true;
            ColumnDeviceType.HeaderText = "Device Type";
            ColumnDeviceType.Name = "ColumnDeviceType";
            ColumnDeviceType.ReadOnly = true;
            ColumnDeviceType.Resizable = DataGridViewTriState.False;
            ColumnDeviceType.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnDeviceType.Width = 70;
            //
            // ColumnConMonStatus
            //
            dataGridViewCellStyle2.BackColor = Color.FromArgb(224, 224, 224);
            ColumnConMonStatus.DefaultCellStyle = dataGridViewCellStyle2;
            ColumnConMonStatus.Frozen = true;
            ColumnConMonStatus.HeaderText = "ConMon Status";
            ColumnConMonStatus.Name = "ColumnConMonStatus";
            ColumnConMonStatus.ReadOnly = true;
            ColumnConMonStatus.Resizable = DataGridViewTriState.False;
            ColumnConMonStatus.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnConMonStatus.Width = 70;
            //
            // ColumnTxStatus
            //
            dataGridViewCellStyle3.BackColor = Color.FromArgb(224, 224, 224);
            ColumnTxStatus.DefaultCellStyle = dataGridViewCellStyle3;
            ColumnTxStatus.Frozen = true;
            ColumnTxStatus.HeaderText = "Tx Status";
            ColumnTxStatus.Name = "ColumnTxStatus";
            ColumnTxStatus.Resizable = DataGridViewTriState.False;
            ColumnTxStatus.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnTxStatus.Width = 70;
            //
            // ColumnRxStatus
            //
            dataGridViewCellStyle4.BackColor = Color.FromArgb(224, 224, 224);
            ColumnRxStatus.DefaultCellStyle = dataGridViewCellStyle4;
            ColumnRxStatus.Frozen = true;
            ColumnRxStatus.HeaderText = "Rx Status";
            ColumnRxStatus.Name = "ColumnRxStatus";
            ColumnRxStatus.ReadOnly = true;
            ColumnRxStatus.Resizable = DataGridViewTriState.False;
            ColumnRxStatus.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColumnRxStatus.Width = 70;
            //
            // ColumnClockStatus
            //
            dataGridViewCellStyle5.BackColor = Color.FromArgb(224, 224, 224);
            ColumnClockStatus.DefaultCellStyle = dataGridViewCellStyle5;
            ColumnClockStatus.Frozen = true;
            ColumnClockStatus.HeaderText = "Clock Status";
            ColumnClockStatus.Name = "ColumnClockStatus";
            ColumnClockStatus.Width = 70;
            //
            // Discover
            //
            Discover.AutoSize = true;
            Discover.Location = new Point(17, 329);
            Discover.Name = "Discover";
            Discover.Size = new Size(103, 13);
            Discover.TabIndex = 1;
            Discover.Text = "Discovered Devices";
            //
            // discoveredCount
            //
            discoveredCount.Location = new Point(133, 322);
            discoveredCount.Name = "discoveredCount";
            discoveredCount.Size = new Size(27, 20);
            discoveredCount.TabIndex = 2;
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Location = new Point(166, 327);
            label3.Name = "label3";
            label3.Size = new Size(0, 13);
            label3.TabIndex = 6;
            //
            // discoveredTime
            //
            discoveredTime.Location = new Point(169, 322);
            discoveredTime.Name = "discoveredTime";
            discoveredTime.Size = new Size(124, 20);
            discoveredTime.TabIndex = 7;
            //
            // label4
            //
            label4.AutoSize = true;
            label4.Location = new Point(451, 329);
            label4.Name = "label4";
            label4.Size = new Size(97, 13);
            label4.TabIndex = 9;
            label4.Text = "Populated Devices";
            //
            // populatedCount
            //
            populatedCount.Location = new Point(567, 323);
            populatedCount.Name = "populatedCount";
            populatedCount.Size = new Size(27, 20);
            populatedCount.TabIndex = 10;
            //
            // discoverLog
            //
            discoverLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            discoverLog.BackColor = Color.White;
            discoverLog.Location = new Point(12, 369);
            discoverLog.Multiline = true;
            discoverLog.Name = "discoverLog";
            discoverLog.ScrollBars = ScrollBars.Both;
            discoverLog.Size = new Size(584, 106);
            discoverLog.TabIndex = 11;
            discoverLog.TabStop = false;
            discoverLog.WordWrap = false;
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(17, 352);
            label1.Name = "label1";
            label1.Size = new Size(115, 13);
            label1.TabIndex = 12;
            label1.Text = "Discovery Change Log";
            //
            // DanteMsgForm
            //
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(609, 487);
            Controls.Add(label1);
            Controls.Add(discoverLog);
            Controls.Add(populatedCount);
            Controls.Add(label4);
            Controls.Add(discoveredTime);
            Controls.Add(label3);
            Controls.Add(discoveredCount);
            Controls.Add(Discover);
            Controls.Add(dataGridView1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DanteMsgForm";
            Text = "Dante Device Status Debug Panel";
            ((ISupportInitialize) dataGridView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
