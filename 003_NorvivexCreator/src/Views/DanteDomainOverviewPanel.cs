using System;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.Dante;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The docking panel of the Dante domains: a row for each project device with Dante (its
    /// name, type, Dante name and address, domain and status, as the Dante network controller
    /// holds them), and a link to the Dante domain configuration.
    /// </summary>
    public class DanteDomainOverviewPanel : Form
    {
        private readonly DataGridView grid;
        private readonly LinkLabel configurationLink;

        public DanteDomainOverviewPanel()
        {
            Text = "Dante Domain Overview";
            Icon = Global.GetDanteIcon();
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
            grid.Columns.Add("DeviceName", "Device");
            grid.Columns.Add("DeviceType", "Type");
            grid.Columns.Add("DanteName", "Dante Name");
            grid.Columns.Add("DanteIp", "Dante IP");
            grid.Columns.Add("Domain", "Domain");
            grid.Columns.Add("Status", "Status");

            configurationLink = new LinkLabel
            {
                Dock = DockStyle.Top,
                Text = "Dante Domain Configuration...",
                Height = 20,
            };
            configurationLink.LinkClicked += (sender, args) => IDEForm.Instance.OnSystemDanteDomainConfiguration(this, EventArgs.Empty);

            Controls.Add(grid);
            Controls.Add(configurationLink);
        }

        /// <summary>Enables or disables the link to the Dante domain configuration.</summary>
        public void UpdateLinkState(bool enable)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool>(UpdateLinkState), enable);
                return;
            }
            configurationLink.Enabled = enable;
        }

        /// <summary>Fills the rows again from the Dante network controller's overview of the devices.</summary>
        public void UpdateRow()
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action(UpdateRow));
                return;
            }

            grid.Rows.Clear();
            if (DanteNetworkController.IsInstanceNull || DanteNetworkController.Instance.DdoInfoDict == null)
            {
                return;
            }
            foreach (DanteDomainOverviewInfo info in DanteNetworkController.Instance.DdoInfoDict.Values.OrderBy(x => x.DeviceName))
            {
                grid.Rows.Add(info.DeviceName, info.DeviceType, info.DanteName, info.DanteIp, info.DomainName, info.DeviceStatus.ToString());
            }
        }
    }
}
