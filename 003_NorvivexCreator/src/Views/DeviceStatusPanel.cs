using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The docking panel listing the project's network devices, a row each: name, type,
    /// IP address, MAC address and whether the device is connected.
    /// </summary>
    public class DeviceStatusPanel : Form
    {
        private readonly ListView list;

        public DeviceStatusPanel()
        {
            Text = "Device Status";
            Icon = Global.GetAppIcon();
            // Like the other docking panels, a form shown inside the docking content.
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;

            list = new ListView
            {
                Dock = DockStyle.Fill,
                View = System.Windows.Forms.View.Details,
                FullRowSelect = true,
                HideSelection = false,
                MultiSelect = false,
                Sorting = SortOrder.Ascending,
            };
            list.Columns.Add("Name", 140);
            list.Columns.Add("Type", 100);
            list.Columns.Add("IP Address", 100);
            list.Columns.Add("MAC Address", 120);
            list.Columns.Add("Status", 90);
            Controls.Add(list);
        }

        /// <summary>
        /// Adds or refreshes the device's row; a device no longer in a document loses its row.
        /// May be called from any thread.
        /// </summary>
        public void UpdateRow(NetworkDevice device)
        {
            if (device == null || IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<NetworkDevice>(UpdateRow), device);
                return;
            }

            ListViewItem row = FindRow(device);
            if (device.Document == null)
            {
                if (row != null)
                {
                    list.Items.Remove(row);
                }
                return;
            }

            if (row == null)
            {
                row = new ListViewItem(new string[5]) { Tag = device };
                list.Items.Add(row);
            }

            row.SubItems[0].Text = device.LabelString ?? string.Empty;
            row.SubItems[1].Text = device.GetDeviceTypeString();
            row.SubItems[2].Text = device.IPAddress ?? string.Empty;
            row.SubItems[3].Text = device.MacAddress ?? string.Empty;
            row.SubItems[4].Text = !IDEForm.Instance.IsOnline ? "Offline" : (device.IsConnected ? "Connected" : "Not connected");
            row.ForeColor = IDEForm.Instance.IsOnline && !device.IsConnected ? Color.Red : SystemColors.WindowText;
        }

        private ListViewItem FindRow(NetworkDevice device)
        {
            foreach (ListViewItem item in list.Items)
            {
                if (ReferenceEquals(item.Tag, device))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
