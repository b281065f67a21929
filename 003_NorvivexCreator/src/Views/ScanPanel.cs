using System.Collections.Generic;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The docking panel of the last network scan: a row for each project device the scan
    /// matched, with its name, type, addresses and firmware version.
    /// </summary>
    public class ScanPanel : Form
    {
        private readonly DataGridView grid;

        public ScanPanel()
        {
            Text = "Scan Results";
            Icon = Global.GetAppIcon();
            // Like the other docking panels, a form shown inside the docking content.
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;

            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            };
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("Type", "Type");
            grid.Columns.Add("IPAddress", "IP Address");
            grid.Columns.Add("MacAddress", "MAC Address");
            grid.Columns.Add("Firmware", "Firmware");
            Controls.Add(grid);
        }

        /// <summary>Shows the devices the scan matched (lists by kind of device), in place of the rows before.</summary>
        public void UpdateDataGrid(IEnumerable<IEnumerable<VersionedNetworkDevice>> matched)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new System.Action<IEnumerable<IEnumerable<VersionedNetworkDevice>>>(UpdateDataGrid), matched);
                return;
            }

            grid.Rows.Clear();
            if (matched == null)
            {
                return;
            }
            foreach (IEnumerable<VersionedNetworkDevice> devices in matched)
            {
                if (devices == null)
                {
                    continue;
                }
                foreach (VersionedNetworkDevice device in devices)
                {
                    if (device == null)
                    {
                        continue;
                    }
                    grid.Rows.Add(device.LabelString, device.GetDeviceTypeString(), device.IPAddress, device.MacAddress, device.FirmVersion);
                }
            }
        }
    }
}
