/*
 * Shows a read-only table of proxy entries (device name, IP address, type, status) read from a
 * JSON response. A caller constructs the dialog with its owner node, passes a response string to
 * ParsePSXProxyList, and hands the resulting list to InitializePSXProxyList to fill the rows. When
 * the owner is an ESP, the constructor shrinks the grid to fit a fixed row count. Sorting on the
 * IP column compares addresses numerically, and clearing the selection on every change keeps cells
 * from staying highlighted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Norvivex.LegoLib;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{
    public class PSXProxiesDialog : Form
    {
        /// <summary>
        /// Zero-based position of the IP column in the Columns.AddRange order, where it is second.
        /// </summary>
        const int COL_INDEX_IPADDRESS = 1;
        /// <summary>
        /// Pixel height used for the column header and as the per-row unit in the constructor's
        /// size calculation.
        /// </summary>
        const int ROW_HEIGHT = 21;
            
        private NetworkNode OwnerDSP { get; set; }

        private IContainer components;
        public DataGridView dataGridView;
        private DataGridViewTextBoxColumn columnDeviceName;
        private DataGridViewTextBoxColumn columnIPaddress;
        private DataGridViewTextBoxColumn columnType;
        private DataGridViewTextBoxColumn columnStatus;
        /// <summary>
        /// A second DataGridView used only as a container that hosts dataGridView.
        /// </summary>
        private DataGridView gridViewControl;

        public PSXProxiesDialog(NetworkNode ownerDSP)
        {
            Icon = General.Global.GetAppIcon();
            InitializeComponent();
            OwnerDSP = ownerDSP;

            var esp = OwnerDSP as ESP;

            // Any other owner keeps the designer size of 520x660.
            if (esp == null)
            {
                return;
            }

            // One extra row covers the header. For example, IsInferno true gives (12+1)*21 = 273,
            // otherwise 11*21 = 231; both are below the designer height of 660, so the shrink
            // branch runs.
            int height = ((esp.IsInferno() ? 12 : 10) + 1) * ROW_HEIGHT;

            if (height < gridViewControl.Size.Height)
            {
                gridViewControl.Size = new Size(445, height);
                // Adds 20 pixels to the grid height as margin around the grid, which sits at y=12.
                this.ClientSize = new System.Drawing.Size(465, height + 20);
                dataGridView.ScrollBars = ScrollBars.None;
            }

            gridViewControl.Controls.Add(dataGridView);
            dataGridView.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Null or empty input returns an empty list. A root that is not an object, or malformed
        /// JSON, is logged at debug level, and the entries added before the failure are returned.
        /// </summary>
        public List<PSXProxyStatus> ParsePSXProxyList(string response)
        {
            List<PSXProxyStatus> psxProxyList = new List<PSXProxyStatus>();
            if (!string.IsNullOrEmpty(response))
            {
                try
                {
                    var myObject = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(response);
                    if (myObject.ContainsKey("ProxyList"))
                    {
                        foreach (var token in myObject["ProxyList"])
                        {
                            PSXProxyStatus psxProxStatus = new PSXProxyStatus();
                            psxProxStatus.Parse(token);
                            psxProxyList.Add(psxProxStatus);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLog.Debug(ex.ToString());
                }
            }
            return psxProxyList;
        }

        /// <summary>
        /// A null or empty list returns early without clearing, so any rows already shown stay in
        /// place.
        /// </summary>
        internal void InitializePSXProxyList(List<PSXProxyStatus> psxProxyList)
        {
            if (psxProxyList == null || psxProxyList.Count == 0)
            {
                return;
            }
            dataGridView.Rows.Clear();
            foreach (var psxProxyObj in psxProxyList)
            {
                dataGridView.Rows.Add(new object[] { psxProxyObj.DeviceName, psxProxyObj.IPaddress, psxProxyObj.Type, psxProxyObj.Status });
            }
        }

        /// <summary>
        /// Runs on every selection change, so no cell ever stays selected.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs args)
        {
            dataGridView.ClearSelection();
        }

        /// <summary>
        /// Parse copies each of the four keys only when it is present, so missing keys keep their
        /// current values (null on a new instance).
        /// </summary>
        public class PSXProxyStatus
        {
            public string DeviceName { get; set; }
            public string IPaddress { get; set; }
            public string Type { get; set; }
            public string Status { get; set; }

            public void Parse(Newtonsoft.Json.Linq.JToken token)
            {
                if (token == null)
                {
                    return;
                }

                if (token["DeviceName"] != null)
                {
                    DeviceName = token.Value<string>("DeviceName");
                }

                if (token["IPaddress"] != null)
                {
                    IPaddress = token.Value<string>("IPaddress");
                }

                if (token["Type"] != null)
                {
                    Type = token.Value<string>("Type");
                }

                if (token["Status"] != null)
                {
                    Status = token.Value<string>("Status");
                }
            }
        }

        private void DataGridViewSortCompare(object sender, DataGridViewSortCompareEventArgs args)
        {
            if (args == null || args.Column.Index != COL_INDEX_IPADDRESS )
            {
                return;
            }

            IPAddress ipAddr1;
            IPAddress ipAddr2;
            if (IPAddress.TryParse(Convert.ToString(args.CellValue1), out ipAddr1) && IPAddress.TryParse(Convert.ToString(args.CellValue2), out ipAddr2))
            {
                byte[] bytes1 = ipAddr1.GetAddressBytes();
                byte[] bytes2 = ipAddr2.GetAddressBytes();

                for (int i = 0; i < bytes1.Length; i++)
                {
                    var result = bytes1[i].CompareTo(bytes2[i]);
                    if (result != 0)
                    {
                        args.SortResult = result;
                        args.Handled = true;
                        return;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Called by the constructor before the size adjustment. Sets the header height to
        /// ROW_HEIGHT, which the constructor's row math relies on, and wires up the sort and
        /// selection handlers.
        /// </summary>
        public void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.columnDeviceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnIPaddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridViewControl = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewControl)).BeginInit();
            this.gridViewControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeColumns = true;
            this.dataGridView.AllowUserToResizeRows = true;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnDeviceName,
            this.columnIPaddress,
            this.columnType,
            this.columnStatus});
            this.dataGridView.ColumnHeadersHeight = ROW_HEIGHT;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "GridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView.Size = new System.Drawing.Size(520, 660);
            this.dataGridView.SelectionChanged += new System.EventHandler(OnSelectionChanged);
            this.dataGridView.ScrollBars = ScrollBars.Vertical;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.SortCompare += DataGridViewSortCompare;
            // 
            // columnDeviceName
            // 
            this.columnDeviceName.HeaderText = "Device Name";
            this.columnDeviceName.Name = "DeviceNameColumn";
            this.columnDeviceName.ReadOnly = true;
            this.columnDeviceName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // 
            // columnIPaddress
            // 
            this.columnIPaddress.HeaderText = "IP Address";
            this.columnIPaddress.Name = "IPaddressColumn";
            this.columnIPaddress.ReadOnly = true;
            this.columnIPaddress.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // 
            // columnType
            // 
            this.columnType.HeaderText = "Type";
            this.columnType.Name = "TypeColumn";
            this.columnType.ReadOnly = true;
            this.columnType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // 
            // columnStatus
            // 
            this.columnStatus.HeaderText = "Status";
            this.columnStatus.Name = "StatusColumn";
            this.columnStatus.ReadOnly = true;
            this.columnStatus.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // 
            // gridViewControl
            // 
            this.gridViewControl.Controls.Add(this.dataGridView);
            this.gridViewControl.Location = new System.Drawing.Point(12, 12);
            this.gridViewControl.Name = "gridViewControl";
            this.gridViewControl.Size = new System.Drawing.Size(520, 660);
            // 
            // ShowPSXProxiesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(543, 690);
            this.Controls.Add(this.gridViewControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowPSXProxiesDialog";
            this.Text = "List of PSXProxies running on the device";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewControl)).EndInit();
            this.gridViewControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
