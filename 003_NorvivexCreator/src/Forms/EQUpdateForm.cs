/*
 * A dialog that lists devices, lets the user tick which ones should receive the EQ preset file,
 * and uploads it to each ticked device. A scan fills the device array and builds one grid row per
 * entry, and each row keeps its array index in a hidden column. An upload walks the rows, sends
 * the file to each selected device through the IDE form, and records failures in a list that
 * survives rescans so the grid can show them. With a USB device given, the dialog works on that
 * single device and never uses the network scan results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Views;
using DataGridView = System.Windows.Forms.DataGridView;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Norvivex.Creator.Forms
{
    public class EQUpdateForm : Form
    {
        /// <summary>
        /// Parsed form of the version shown in the label. Each device's parsed version is compared
        /// with it to decide whether the device needs an update.
        /// </summary>
        private double currentVersionNumber;
        /// <summary>
        /// Devices behind the grid rows, in row order. It is null until a scan returns results and
        /// again when a network scan returns null, and Upload does nothing while it is null.
        /// </summary>
        private Gonzo[] dspList = null;
        /// <summary>
        /// Devices sent the file in the most recent Upload only. It is cleared at the start of each
        /// upload.
        /// </summary>
        private readonly List<Gonzo> attemptList = new List<Gonzo>();
        /// <summary>
        /// Devices whose last upload failed, matched by MAC address and kept without duplicates. A
        /// device is removed once a later upload to it succeeds.
        /// </summary>
        private readonly List<Gonzo> failureList = new List<Gonzo>();
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button ButtonScan;
        private System.Windows.Forms.Button ButtonUpload;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label CurrentVersion;
        private Label label2;
        private DataGridViewCheckBoxColumn ColumnSelect;
        private DataGridViewTextBoxColumn ColumnIPAddress;
        private DataGridViewTextBoxColumn ColumnDeviceType;
        private DataGridViewTextBoxColumn ColumnEQVersion;
        private DataGridViewTextBoxColumn ColumnStatus;
        private DataGridViewTextBoxColumn DeviceIndex;
        public Norvivex.Creator.Net.ScanInfoController ScanIc = new Norvivex.Creator.Net.ScanInfoController();
        /// <summary>
        /// Created for each Upload and set back to null in its finally block.
        /// </summary>
        private ProgressBarWindow progressBarWindow;
        /// <summary>
        /// Set only by the two-argument constructor. When it is set, every scan shows just this
        /// device.
        /// </summary>
        private readonly Gonzo usbGonzo;

        /// <summary>
        /// Single-device mode. The field must be assigned before Init, because Init runs the first
        /// Scan, which checks it.
        /// </summary>
        public EQUpdateForm(string currentVersion, Gonzo gnz)
        {
            this.usbGonzo = gnz;
            Init(currentVersion);
        }

        /// <summary>
        /// Network mode: usbGonzo stays null, so scans list the devices the scan controller finds.
        /// </summary>
        public EQUpdateForm(string currentVersion)
        {
            Init(currentVersion);
        }

        private void Init(string currentVersion)
        {
            Icon = Global.GetAppIcon();

            InitializeComponent();

            // InitializeComponent must run first, because the label and grid controls do not exist
            // before it.
            CurrentVersion.Text = currentVersion;

            // For example, "v3.000" becomes 3.0.
            currentVersionNumber = ConvertVersionStringToDouble(currentVersion);

            Scan();

            // Hooked after the first Scan, so filling the rows does not go through this handler.
            dataGridView1.CellContentClick += dataGridView1_CellContentClick;
        }

        void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            int colIndex = e.ColumnIndex;

            if (colIndex != 0)
            {
                return;
            }

            // A click on the column header arrives with row index -1.
            if (colIndex == 0 && rowIndex < 0)
            {
                return;
            }

            DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)dataGridView1.Rows[rowIndex].Cells[0];
            // Flips the checkbox: any value other than the TrueValue object becomes TrueValue, and
            // TrueValue becomes FalseValue. The Upload button is then enabled only while some row
            // is ticked.
            bool val = cell.Value != cell.TrueValue; 
            cell.Value = val ? cell.TrueValue : cell.FalseValue;

            ButtonUpload.Enabled = itemSelected();
        }

        private static double ConvertVersionStringToDouble(string versionString)
        {
            // An unknown version counts as 0, so such a device always needs an update when the
            // current version is above 0.
            if (versionString.Equals("unknown") || versionString.Equals("Unknown"))
            {
                return 0;
            }
            // Strips "v", "V" and spaces before parsing, so "v 2.5" becomes 2.5. Any other
            // non-numeric text makes double.Parse throw.
            return double.Parse(versionString.Replace("v", "").Replace("V", "").Replace(" ", ""));
        }

        /// <summary>
        /// Returns the position of the first entry whose MAC address matches the device, or -1 when
        /// there is no match or the list is empty. Each entry is cast to Gonzo as the loop reads
        /// it.
        /// </summary>
        private static int DeviceIndexInList(INetworkDevice device, IEnumerable list)
        {
            int retIdx = -1; 
            foreach (Gonzo listDev in list)
            {
                retIdx++;
                if (listDev.MacAddress == device.MacAddress)
                {
                    return retIdx; 
                }
            }

            return -1;
        }

        private void PopulateRow(int rowIndex, Gonzo dsp)
        {
            // For example, a device at "v2.5" against a current 3.0 needs an update, so its row
            // starts ticked with a blank status.
            bool needsUpdate = ConvertVersionStringToDouble(dsp.EQPresetVersion) < currentVersionNumber;
            string status = "up-to-date";

            var attemptedIndex = DeviceIndexInList(dsp, attemptList);
            var failureIndex = DeviceIndexInList(dsp, failureList);
            // "Failed" shows only for a device that was attempted in the last upload and is still
            // in the failure list. A device that failed in an earlier run but was not attempted
            // this time shows its version status instead.
            if (attemptedIndex >= 0 && failureIndex >= 0)
            {
                status = "Failed"; 
            }
            else if (needsUpdate)
            {
                status = "";
            }

            DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)dataGridView1.Rows[rowIndex].Cells[0];
            dataGridView1.Rows[rowIndex].Cells[0].Value = needsUpdate ? cell.TrueValue : cell.FalseValue;

            dataGridView1.Rows[rowIndex].Cells[1].Value = dsp.IPAddress;
            dataGridView1.Rows[rowIndex].Cells[2].Value = dsp.GetDeviceTypeString();
            dataGridView1.Rows[rowIndex].Cells[3].Value = dsp.EQPresetVersion;
            dataGridView1.Rows[rowIndex].Cells[4].Value = status;
            // Upload reads this value back to find the device in dspList. The row index and the
            // array index are the same here, because rows are added in array order.
            dataGridView1.Rows[rowIndex].Cells[5].Value = rowIndex; // hidden device index for dspList maping
        }

        private void ButtonScan_Click(object sender, EventArgs e)
        {
            Scan();
        }

        private void ButtonUpload_Click(object sender, EventArgs e)
        {
            Upload();
        }
        
        private void Upload()
        {
            if (dspList == null)
            {
                return;
            }

            int total = 0; 
            int success = 0; 

            try
            {
                // The progress window is created once per upload. It cannot be closed until the
                // finally block allows it.
                if (progressBarWindow == null)
                {
                    progressBarWindow = new ProgressBarWindow();
                    progressBarWindow.CanClose = false;
                    progressBarWindow.SetTitle("EQ Preset File Upload");
                    progressBarWindow.ShowDialog(this, true );
                    System.Threading.Thread.Sleep(100);
                }

                if (progressBarWindow != null)
                {
                    progressBarWindow.SetValue(0);
                    progressBarWindow.SetLabel("Sending EQ Preset File");
                }

                // Clearing here means the "Failed" status reflects only this run.
                attemptList.Clear(); 

                for (int rowIndex = 0; rowIndex < dspList.Length; rowIndex++)
                {
                    DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)dataGridView1.Rows[rowIndex].Cells[0];
                    // Counts ticked rows to get the divisor for the progress percentage.
                    if (cell.Value == cell.TrueValue)
                    {
                        total++;
                    }
                }

                for (int rowIndex = 0; rowIndex < dspList.Length; rowIndex++)
                {
                    DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)dataGridView1.Rows[rowIndex].Cells[0];
                    // A row is selected when its value is anything other than the FalseValue
                    // object.
                    bool isSelected = (cell.Value != cell.FalseValue);
                    if (isSelected)
                    {
                        int devIdx = (int) dataGridView1.Rows[rowIndex].Cells[5].Value; 
                        var targetDsp = dspList[devIdx];
                        attemptList.Add( targetDsp ); 
                        bool update = IDEForm.Instance.UploadEQPresetFile(dspList[devIdx], progressBarWindow);
                        // Looks up the device before the result is handled. A success removes any
                        // old failure entry, and a failure adds an entry only when none exists
                        // yet, so the list holds no duplicates.
                        int failureIndex = DeviceIndexInList(targetDsp, failureList); 
                        if (update)
                        {
                            success++;
                            if (failureIndex >= 0)
                            {
                                failureList.RemoveAt(failureIndex); 
                            }
                        }
                        else
                        {
                            // maintain a list of failed updates so we do not clear that current status
                            if (failureIndex < 0)
                            {
                                failureList.Add(targetDsp); 
                            }
                        }
                        // Only successes move the bar. For example, 2 successes out of 4 ticked
                        // rows gives 50, and failed rows leave it where it was.
                        double ticks = (success / (double)total) * 100.0;
                        if (progressBarWindow != null)
                        {
                            progressBarWindow.SetValue((int)ticks);
                        }
                    }
                }
            }
            finally
            {
                if ((progressBarWindow != null) && !progressBarWindow.IsDisposed)
                {
                    progressBarWindow.CanClose = true;
                    progressBarWindow.DoClose();
                }
                progressBarWindow = null;

                // Setting TopMost on and then off brings the IDE form to the front without leaving
                // it pinned there.
                IDEForm.Instance.TopMost = true;
                IDEForm.Instance.TopMost = false;

                if (this.usbGonzo != null)
                {
                    // Runs a new scan and ignores its result. The check below then compares the
                    // USB device's reported version with the current one to pick the failure or
                    // success message.
                    this.ScanIc.InternalAppScan(false, false);
                    if (ConvertVersionStringToDouble(this.usbGonzo.EQPresetVersion) != currentVersionNumber)
                    {
                        ErrorMessageFactory.Instance.ShowMessage(this, "UpdateFailure", "EQ Update Failed"
                                                             , MessageBoxButtons.OK
                                                             , MessageBoxIcon.Error
                                                             , false);
                    }
                    else
                    {
                        ErrorMessageFactory.Instance.ShowMessage(this, "UpdateSuccess", "EQ Update Succeeded"
                                                             , MessageBoxButtons.OK
                                                             , MessageBoxIcon.Warning
                                                             , false);
                    }
                    Scan(this.usbGonzo);
                }
                else
                {
                    // No message appears when nothing succeeded. The rescan below still shows the
                    // "Failed" statuses.
                    if (success > 0)
                    {
                        // A partial result across several devices reports the count, for example
                        // "succeeded for 2 of 3". A full success, or a single device, gets the
                        // standard success message.
                        if ((total > 1) && (total != success))
                        {
                            MessageBox.Show(this, "EQ Update succeeded for " + success + " of " + total + " devices."
                                            , "Update Succeeded", MessageBoxButtons.OK);
                        }
                        else
                        {
                            ErrorMessageFactory.Instance.ShowMessage(this, "UpdateSuccess", "EQ Update Succeeded"
                                                                , MessageBoxButtons.OK
                                                                , MessageBoxIcon.Warning
                                                                , false);
                        }
                    }
                    Scan();
                }
            }
        }

        /// <summary>
        /// True as soon as any row holds the TrueValue object. It returns false when dspList is
        /// null or the grid is empty.
        /// </summary>
        private bool itemSelected()
        {
            if (dspList != null)
            {
                for (int rowIndex = 0; rowIndex < dspList.Length; rowIndex++)
                {
                    DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell) dataGridView1.Rows[rowIndex].Cells[0];
                    if (cell.Value == cell.TrueValue)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the device array with just the given device and rebuilds the grid, so there is
        /// one row with index 0.
        /// </summary>
        private void Scan(Gonzo gnz)
        {
            dataGridView1.Rows.Clear();
            this.dspList = new Gonzo[] { gnz };
            
            for (int rowIndex = 0; rowIndex < dspList.Length; rowIndex++)
            {
                dataGridView1.Rows.Add();
                PopulateRow(rowIndex, dspList[rowIndex]);
            }

            ButtonUpload.Enabled = itemSelected();
        }

        private void Scan()
        {
            // In USB mode the network scan is skipped entirely.
            if (this.usbGonzo != null)
            {
                this.Scan(this.usbGonzo);
                return;
            }

            dataGridView1.Rows.Clear();

            Net.ScanInfo si = ScanIc.InternalAppScan(false, false);

            // When the scan returns nothing, the grid stays empty, the device list is dropped and
            // the Upload button is disabled.
            if (si == null)
            {
                dspList = null;
                ButtonUpload.Enabled = false;
                return;
            }

            var tabList = new List<Gonzo>();
            // Matched devices come before new ones, and this order sets each device's row index.
            tabList.AddRange(si.MatchedGonzoList);
            tabList.AddRange(si.NewGonzoList);
            dspList = tabList.ToArray();

            for (int rowIndex = 0; rowIndex < dspList.Length; rowIndex++)
            {
                dataGridView1.Rows.Add();
                PopulateRow(rowIndex, dspList[rowIndex]);
            }

            ButtonUpload.Enabled = itemSelected();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer-managed components before the base Form cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid with six columns in the order that the cell indexes 0 to 5 above rely
        /// on. The checkbox column uses the strings "True" and "False" as its values, and the index
        /// column is hidden. Adding rows by the user is turned off, so the number of rows always
        /// equals the length of dspList.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnIPAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeviceType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEQVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeviceIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ButtonScan = new System.Windows.Forms.Button();
            this.ButtonUpload = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.CurrentVersion = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSelect,
            this.ColumnIPAddress,
            this.ColumnDeviceType,
            this.ColumnEQVersion,
            this.ColumnStatus,
            this.DeviceIndex});
            this.dataGridView1.Location = new System.Drawing.Point(12, 48);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.Size = new System.Drawing.Size(389, 200);
            this.dataGridView1.TabIndex = 0;
            // 
            // ColumnSelect
            // 
            this.ColumnSelect.FalseValue = "False";
            this.ColumnSelect.Frozen = true;
            this.ColumnSelect.HeaderText = "Update";
            this.ColumnSelect.IndeterminateValue = "False";
            this.ColumnSelect.Name = "ColumnSelect";
            this.ColumnSelect.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnSelect.ToolTipText = "Select Devices for EQ File Upload";
            this.ColumnSelect.TrueValue = "True";
            this.ColumnSelect.Width = 45;
            // 
            // ColumnIPAddress
            // 
            this.ColumnIPAddress.HeaderText = "IP Address";
            this.ColumnIPAddress.Name = "ColumnIPAddress";
            this.ColumnIPAddress.ReadOnly = true;
            this.ColumnIPAddress.Width = 130;
            // 
            // ColumnDeviceType
            // 
            this.ColumnDeviceType.HeaderText = "Device Type";
            this.ColumnDeviceType.Name = "ColumnDeviceType";
            this.ColumnDeviceType.ReadOnly = true;
            this.ColumnDeviceType.Width = 70;
            // 
            // ColumnEQVersion
            // 
            this.ColumnEQVersion.HeaderText = "Loaded Version";
            this.ColumnEQVersion.Name = "ColumnEQVersion";
            this.ColumnEQVersion.ReadOnly = true;
            this.ColumnEQVersion.Width = 70;
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.HeaderText = "Status";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Width = 70;
            // 
            // DeviceIndex
            // 
            this.DeviceIndex.HeaderText = "Column1";
            this.DeviceIndex.Name = "DeviceIndex";
            this.DeviceIndex.ReadOnly = true;
            this.DeviceIndex.Visible = false;
            // 
            // ButtonScan
            // 
            this.ButtonScan.Location = new System.Drawing.Point(326, 12);
            this.ButtonScan.Name = "ButtonScan";
            this.ButtonScan.Size = new System.Drawing.Size(75, 30);
            this.ButtonScan.TabIndex = 1;
            this.ButtonScan.Text = "Scan";
            this.ButtonScan.UseVisualStyleBackColor = true;
            this.ButtonScan.Click += new System.EventHandler(this.ButtonScan_Click);
            // 
            // ButtonUpload
            // 
            this.ButtonUpload.Location = new System.Drawing.Point(326, 254);
            this.ButtonUpload.Name = "ButtonUpload";
            this.ButtonUpload.Size = new System.Drawing.Size(75, 30);
            this.ButtonUpload.TabIndex = 2;
            this.ButtonUpload.Text = "Update";
            this.ButtonUpload.UseVisualStyleBackColor = true;
            this.ButtonUpload.Click += new System.EventHandler(this.ButtonUpload_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 263);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Current EQ File Version:";
            // 
            // CurrentVersion
            // 
            this.CurrentVersion.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CurrentVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CurrentVersion.Location = new System.Drawing.Point(137, 258);
            this.CurrentVersion.Name = "CurrentVersion";
            this.CurrentVersion.Size = new System.Drawing.Size(59, 23);
            this.CurrentVersion.TabIndex = 4;
            this.CurrentVersion.Text = "v3.000";
            this.CurrentVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(12, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "Device List";
            // 
            // EQUpdateForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(415, 295);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CurrentVersion);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ButtonUpload);
            this.Controls.Add(this.ButtonScan);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EQUpdateForm";
            this.Text = "ControlSpace EQ Update";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
