using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The devices that lost their connection while online and are being reconnected: a row per
    /// device (label, address, MAC address) with the port that it used before, which the TCP
    /// communicator sends again right after a reconnect. The form closes only when it may
    /// (CanClose: a reconnect ended or the user went offline); Cancel ends the reconnect.
    /// </summary>
    public class AutoReconnectForm : Form
    {
        /// <summary>A device being reconnected.</summary>
        public class DeviceInfo
        {
            public string Label { get; set; }
            public string IPAddress { get; set; }
            public string MacAddress { get; set; }
            /// <summary>The port that the device used before the connection was lost.</summary>
            public int BeforePort { get; set; }
        }

        private readonly ListView listDevices = new ListView { View = System.Windows.Forms.View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
        private readonly Button buttonCancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
        private readonly List<DeviceInfo> devices = new List<DeviceInfo>();

        public AutoReconnectForm()
        {
            Text = "Reconnecting";
            Size = new Size(460, 240);
            ShowInTaskbar = false;
            listDevices.Columns.Add("Device", 140);
            listDevices.Columns.Add("IP Address", 120);
            listDevices.Columns.Add("MAC Address", 150);
            Controls.Add(listDevices);
            Controls.Add(buttonCancel);
            buttonCancel.Click += (sender, args) => CancelAutoReconnect();
        }

        /// <summary>Whether the form may be closed; while false a close by the user is refused.</summary>
        public bool CanClose { get; set; }

        public int GetRowsCount()
        {
            return devices.Count;
        }

        /// <summary>Adds an empty row at the end; PopulateRow fills it.</summary>
        public void AddRow()
        {
            if (RunOnMainWindowThread(AddRow))
                return;
            devices.Add(new DeviceInfo());
            listDevices.Items.Add(new ListViewItem(new[] { string.Empty, string.Empty, string.Empty }));
            if (!Visible)
                Show();
        }

        /// <summary>Fills a row with the device that lost its connection.</summary>
        public void PopulateRow(int row, NetworkNode device)
        {
            if (RunOnMainWindowThread(() => PopulateRow(row, device)))
                return;
            DeviceInfo info = devices[row];
            info.Label = device.LabelString;
            info.IPAddress = device.IPAddress;
            info.MacAddress = device.MacAddress;
            info.BeforePort = device.IPPort;
            ListViewItem item = listDevices.Items[row];
            item.SubItems[0].Text = info.Label;
            item.SubItems[1].Text = info.IPAddress;
            item.SubItems[2].Text = info.MacAddress;
        }

        /// <summary>
        /// A connection is found lost on a communication thread: the rows are added and the form
        /// shown on the main window's thread. Returns whether the action was passed there.
        /// </summary>
        private static bool RunOnMainWindowThread(Action action)
        {
            if (IDEForm.Instance == null || !IDEForm.Instance.InvokeRequired)
                return false;
            IDEForm.Instance.Invoke(action);
            return true;
        }

        /// <summary>The device of a MAC address, or null when it is not being reconnected.</summary>
        public DeviceInfo GetDeviceInfo(string macAddress)
        {
            return devices.Find(info => string.Equals(info.MacAddress, macAddress, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Ends the reconnect: the form closes.</summary>
        public void CancelAutoReconnect()
        {
            CanClose = true;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!CanClose && e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
