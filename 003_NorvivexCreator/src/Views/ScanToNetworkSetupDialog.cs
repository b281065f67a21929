using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// Told after a scan that found no new device: the computer may be on another network
    /// than the project's. "Network Setup..." closes it with DialogResult.Retry, which opens the
    /// network setup; "OK" closes it with DialogResult.OK.
    /// </summary>
    public class ScanToNetworkSetupDialog : Form
    {
        public ScanToNetworkSetupDialog()
        {
            Text = "No Devices Found";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 130);

            var message = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(356, 60),
                Text = "No devices were found on the network." + System.Environment.NewLine + System.Environment.NewLine
                    + "Check that the devices are connected and that this computer's network interface is set for the project's network.",
            };
            var setupButton = new Button
            {
                Text = "Network Setup...",
                DialogResult = DialogResult.Retry,
                Location = new Point(156, 90),
                Size = new Size(120, 26),
            };
            var okButton = new Button
            {
                Text = "OK",
                DialogResult = DialogResult.OK,
                Location = new Point(284, 90),
                Size = new Size(84, 26),
            };
            Controls.Add(message);
            Controls.Add(setupButton);
            Controls.Add(okButton);
            AcceptButton = okButton;
            CancelButton = okButton;
        }
    }
}
