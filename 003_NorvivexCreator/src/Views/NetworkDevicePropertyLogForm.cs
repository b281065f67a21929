using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The log of the network settings given to devices (read from the log file): a row per
    /// entry with its time, device, type, MAC address, address, mask, gateway and network card.
    /// </summary>
    public class NetworkDevicePropertyLogForm : Form
    {
        public NetworkDevicePropertyLogForm()
        {
            Text = "Device Network Settings Log";
            Size = new Size(820, 360);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ListView list = new ListView { View = System.Windows.Forms.View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            foreach (string column in new[] { "Time", "Device", "Type", "MAC Address", "IP Address", "Subnet Mask", "Gateway", "Network" })
                list.Columns.Add(column, 100);
            foreach (DeviceNetworkSettings entry in NetworkDevicePropertyLogModel.Instance.readListFromFile())
            {
                list.Items.Add(new ListViewItem(new[] { entry.timeStamp, entry.deviceLabel, entry.deviceType, entry.macAddress,
                    entry.ipAddress, entry.subnetMask, entry.gatewayAddress, entry.nicName }));
            }
            Controls.Add(list);
        }
    }
}
