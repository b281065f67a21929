using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The hardware manager's advanced address editor of one device: its IP address as four
    /// parts and its MAC address as six hexadecimal pairs. The MAC address must stay in one of
    /// the two ranges the caller gives (A and B, as 48-bit numbers; a range of 0 to 0 is
    /// unused). The caller fills <see cref="IpTriplet"/> and <see cref="MacPair"/>, calls
    /// <see cref="InitFormValues"/>, and after OK reads them back.
    /// </summary>
    public class UpdateNetworkAddressAdvanced : Form
    {
        private readonly TextBox[] ipBoxes = new TextBox[4];
        private readonly TextBox[] macBoxes = new TextBox[6];

        public UpdateNetworkAddressAdvanced()
        {
            Text = "Update Network Address";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 130);

            Controls.Add(new Label { Text = "IP address:", Location = new Point(12, 16), Size = new Size(80, 20) });
            for (int i = 0; i < ipBoxes.Length; i++)
            {
                ipBoxes[i] = new TextBox { Location = new Point(100 + i * 44, 13), Size = new Size(38, 20), MaxLength = 3, TextAlign = HorizontalAlignment.Center };
                Controls.Add(ipBoxes[i]);
            }

            Controls.Add(new Label { Text = "MAC address:", Location = new Point(12, 50), Size = new Size(80, 20) });
            for (int i = 0; i < macBoxes.Length; i++)
            {
                macBoxes[i] = new TextBox { Location = new Point(100 + i * 42, 47), Size = new Size(36, 20), MaxLength = 2, TextAlign = HorizontalAlignment.Center, CharacterCasing = CharacterCasing.Upper };
                Controls.Add(macBoxes[i]);
            }

            var okButton = new Button { Text = "OK", Location = new Point(180, 92), Size = new Size(80, 26) };
            okButton.Click += OnOK;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(266, 92), Size = new Size(80, 26) };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>The four parts of the IP address.</summary>
        public string[] IpTriplet { get; } = new string[4];

        /// <summary>The six hexadecimal pairs of the MAC address.</summary>
        public string[] MacPair { get; } = new string[6];

        /// <summary>The device's present IP address.</summary>
        public string IpAddress { get; set; }

        /// <summary>The device's present MAC address.</summary>
        public string MacAddress { get; set; }

        public long LowerBoundA { get; set; }
        public long UpperBoundA { get; set; }
        public long LowerBoundB { get; set; }
        public long UpperBoundB { get; set; }

        /// <summary>Shows the address parts the caller set.</summary>
        public void InitFormValues()
        {
            for (int i = 0; i < ipBoxes.Length; i++)
            {
                ipBoxes[i].Text = IpTriplet[i] ?? string.Empty;
            }
            for (int i = 0; i < macBoxes.Length; i++)
            {
                macBoxes[i].Text = MacPair[i] ?? string.Empty;
            }
        }

        private void OnOK(object sender, EventArgs e)
        {
            long mac = 0;
            for (int i = 0; i < macBoxes.Length; i++)
            {
                int pair;
                if (!int.TryParse(macBoxes[i].Text.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out pair) || pair < 0 || pair > 0xFF)
                {
                    MessageBox.Show(this, "Each part of the MAC address is two hexadecimal digits.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    macBoxes[i].Focus();
                    return;
                }
                mac = (mac << 8) | (long)pair;
            }
            if (!InRange(mac, LowerBoundA, UpperBoundA) && !InRange(mac, LowerBoundB, UpperBoundB))
            {
                MessageBox.Show(this, "The MAC address is outside the range allowed for this device.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            for (int i = 0; i < ipBoxes.Length; i++)
            {
                IpTriplet[i] = ipBoxes[i].Text.Trim();
            }
            for (int i = 0; i < macBoxes.Length; i++)
            {
                MacPair[i] = macBoxes[i].Text.Trim().PadLeft(2, '0');
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>Whether the value lies in the range; an unused range (0 to 0) holds nothing.</summary>
        private static bool InRange(long value, long lower, long upper)
        {
            return !(lower == 0 && upper == 0) && value >= lower && value <= upper;
        }
    }
}
