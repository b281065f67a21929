/*
 * Loads the project's network prefix, prefix-length mask and gateway from IDEForm.Instance into
 * three fields when built, checks them when OK is pressed and writes them back to that same
 * instance. The OK button has no DialogResult of its own, so the form stays open after a failed
 * check, and only OnOK sets DialogResult.OK and closes. The checkbox is only held for the caller,
 * set through SetUseAsDefault before showing and read through GetUseAsDefault after; nothing here
 * stores it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// Edits the project's network: its address prefix (e.g. "192.168.0"), subnet mask (prefix
    /// length) and gateway. OK writes them to the project (which tells the project network
    /// changed); "use as default" is the caller's session choice to keep them for new projects.
    /// </summary>
    public class SetNetworkAddressDialog : Form
    {
        private readonly TextBox prefixBox;
        private readonly NumericUpDown maskBox;
        private readonly TextBox gatewayBox;
        private readonly CheckBox useAsDefaultBox;

        public SetNetworkAddressDialog()
        {
            Text = "Project Network Address";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 190);

            Controls.Add(new Label { Text = "Network address:", Location = new Point(12, 16), Size = new Size(120, 20) });
            prefixBox = new TextBox { Location = new Point(140, 13), Size = new Size(186, 20) };
            Controls.Add(prefixBox);

            Controls.Add(new Label { Text = "Subnet mask (bits):", Location = new Point(12, 48), Size = new Size(120, 20) });
            // Allowed prefix lengths run from 8 to 30 bits; the constructor clamps the project's
            // stored mask into this range, because setting Value outside Minimum..Maximum throws.
            maskBox = new NumericUpDown { Location = new Point(140, 45), Size = new Size(60, 20), Minimum = 8, Maximum = 30 };
            Controls.Add(maskBox);

            Controls.Add(new Label { Text = "Gateway:", Location = new Point(12, 80), Size = new Size(120, 20) });
            gatewayBox = new TextBox { Location = new Point(140, 77), Size = new Size(186, 20) };
            Controls.Add(gatewayBox);

            useAsDefaultBox = new CheckBox { Text = "Use as default for new projects", Location = new Point(12, 112), Size = new Size(314, 22) };
            Controls.Add(useAsDefaultBox);

            // No DialogResult here: a button with one would close the dialog even when OnOK
            // rejects the input; as AcceptButton, Enter also runs OnOK.
            var okButton = new Button { Text = "OK", Location = new Point(160, 150), Size = new Size(80, 26) };
            okButton.Click += OnOK;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(246, 150), Size = new Size(80, 26) };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            IDEForm project = IDEForm.Instance;
            prefixBox.Text = project.ProjectNetworkAddress;
            // Clamp example: a stored mask of 32 shows as 30, one of 4 shows as 8, and 24 stays
            // 24.
            maskBox.Value = Math.Max(maskBox.Minimum, Math.Min(maskBox.Maximum, project.ProjectGatewayMask));
            // A null gateway shows as an empty box, which OnOK accepts as no gateway.
            gatewayBox.Text = project.ProjectGatewayAddress ?? string.Empty;
        }

        public void SetUseAsDefault(bool useAsDefault)
        {
            useAsDefaultBox.Checked = useAsDefault;
        }

        public bool GetUseAsDefault()
        {
            return useAsDefaultBox.Checked;
        }

        private void OnOK(object sender, EventArgs e)
        {
            // Outer spaces and trailing dots are cut before the check, so " 192.168.0.0. " is
            // checked as 192.168.0.0.
            string prefix = prefixBox.Text.Trim().TrimEnd('.');
            if (!IsValidPrefix(prefix))
            {
                MessageBox.Show(this, "Enter the network address as four numbers from 0 to 255, e.g. 192.168.0.0.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                prefixBox.Focus();
                return;
            }
            string gateway = gatewayBox.Text.Trim();
            // An empty gateway skips the format check and is written as an empty string.
            if (gateway.Length > 0 && !Utility.IsValidIpAddressFormat(gateway))
            {
                MessageBox.Show(this, "Enter the gateway as an IP address, or leave it empty.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                gatewayBox.Focus();
                return;
            }

            IDEForm project = IDEForm.Instance;
            // Nothing is written until both checks pass, so a rejected OK leaves the project
            // unchanged.
            project.ProjectGatewayMask = (int)maskBox.Value;
            project.ProjectGatewayAddress = gateway;
            // Set last: this raises the project network change.
            project.ProjectNetworkAddress = prefix;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>Four dot-separated numbers from 0 to 255.</summary>
        private static bool IsValidPrefix(string prefix)
        {
            string[] parts = prefix.Split('.');
            if (parts.Length != 4)
            {
                return false;
            }
            foreach (string part in parts)
            {
                int value;
                if (!int.TryParse(part, out value) || value < 0 || value > 255)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
