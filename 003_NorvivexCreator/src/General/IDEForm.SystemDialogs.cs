using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Norvivex.Creator.Forms;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// The main window's System menu dialogs: the USB firmware update of an amplifier, the host
    /// network adapter of the project, the remote network connection, and the address sent to a
    /// Duplo panel.
    /// </summary>
    public partial class IDEForm : Form
    {
        /// <summary>
        /// The firmware update form of the amplifier connected over USB: the design's amplifier
        /// with the USB device's address, else the design's first amplifier.
        /// </summary>
        public void ShowCSUpdateForm()
        {
            Gonzo[] gonzos = GetAbstractNodes<Gonzo>().ToArray();
            Gonzo gonzo = gonzos.FirstOrDefault(g => g.IPAddress == m_bUSBConnectedDeviceID) ?? gonzos.FirstOrDefault();
            if (gonzo == null)
            {
                MessageBox.Show(this, "The design holds no amplifier to update.", "Update Firmware", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (CSUpdateForm form = new CSUpdateForm(gonzo))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Chooses the network adapter the designer scans and talks through ("Automatic" lets the
        /// scanner pick); the choice is stored for the next run.
        /// </summary>
        public void ShowHostNicInterfaceForm()
        {
            const string automatic = "Automatic";
            using (Form dialog = new Form())
            {
                ComboBox nics = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 360 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(216, 44) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(297, 44) };
                nics.Items.Add(automatic);
                nics.Items.AddRange(Scanner.Instance.GetNicDescriptionArray().ToArray());
                string current = Scanner.Instance.GetProjectNicDescription();
                nics.SelectedItem = string.IsNullOrEmpty(current) || !nics.Items.Contains(current) ? automatic : current;
                dialog.Text = "Host NIC Setup";
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.MaximizeBox = false;
                dialog.MinimizeBox = false;
                dialog.ShowInTaskbar = false;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.ClientSize = new Size(384, 80);
                dialog.Controls.AddRange(new Control[] { nics, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                string chosen = (string)nics.SelectedItem;
                Scanner.Instance.SetNicByDescription(chosen == automatic ? string.Empty : chosen);
                Scanner.Instance.StoreNIC();
            }
        }

        /// <summary>
        /// The design has networked devices: remote connection reaches them at their design
        /// addresses through routers instead of scanning the local network. Asks to turn it on
        /// (or off when it is on).
        /// </summary>
        public void ShowRemoteNetworkConnectionPopulatedForm()
        {
            string message = IsRemoteConnectionMode
                ? "The designer reaches the devices of the design at their addresses through a remote network.\n\nConnect through the local network again?"
                : "Reach the " + GetNetworkedDeviceCount() + " networked devices of the design at their addresses through a remote network (routed), instead of scanning the local network?";
            if (MessageBox.Show(this, message, "Remote Network Connection", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            IsRemoteConnectionMode = !IsRemoteConnectionMode;
            UpdateToolsCommandState();
            UpdateSystemCommandState();
        }

        /// <summary>
        /// The design has no networked device: a remote connection reaches only the devices of
        /// the design at their addresses, so there is nothing to connect to yet.
        /// </summary>
        public void ShowRemoteNetworkConnectionUnpopulatedForm()
        {
            MessageBox.Show(this, "The design holds no networked devices.\n\nA remote network connection reaches the devices of the design at their addresses: add the devices and set their addresses first.", "Remote Network Connection", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Sends a Duplo panel its new address; the panel takes it after the reboot that follows
        /// (asked for unless silent).
        /// </summary>
        public void SendIPAddress(Duplo device, string newIPAddress, string newMacAddress, bool silentMode)
        {
            SendConnected(device, () =>
            {
                device.SendIPAddressNoReboot(IsAdvancedNetworkingMode, newIPAddress, newMacAddress);
                if (silentMode || MessageBox.Show(this, "Changes will take effect after rebooting.\nIs it OK to reboot device?", "Hardware Manager Reboot", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                {
                    device.SendRebootMsg();
                }
            }, silentMode);
        }
    }
}
