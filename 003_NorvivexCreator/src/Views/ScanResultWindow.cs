using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Net;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// Shows the problems a network scan found (addresses used by more than one device). As a
    /// prompt it asks whether to go on: "Continue" closes with DialogResult.OK (the devices at
    /// those addresses are left out), "Cancel" with DialogResult.Cancel; otherwise it only
    /// reports, with an "OK" button.
    /// </summary>
    public class ScanResultWindow : Form
    {
        private readonly TextBox messages;

        public ScanResultWindow(ScanInfo scanInfo, bool isPrompt)
        {
            ScanInfo = scanInfo;
            IsPrompt = isPrompt;

            Text = "Scan Result";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 260);

            var heading = new Label
            {
                Location = new Point(12, 10),
                Size = new Size(436, 20),
                Text = "The scan found these problems:",
            };
            messages = new TextBox
            {
                Location = new Point(12, 34),
                Size = new Size(436, 170),
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
            };
            Controls.Add(heading);
            Controls.Add(messages);

            if (isPrompt)
            {
                var question = new Label
                {
                    Location = new Point(12, 210),
                    Size = new Size(250, 40),
                    Text = "Continue without the devices at these addresses?",
                };
                var continueButton = new Button { Text = "Continue", DialogResult = DialogResult.OK, Location = new Point(272, 222), Size = new Size(84, 26) };
                var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(364, 222), Size = new Size(84, 26) };
                Controls.Add(question);
                Controls.Add(continueButton);
                Controls.Add(cancelButton);
                AcceptButton = continueButton;
                CancelButton = cancelButton;
            }
            else
            {
                var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(364, 222), Size = new Size(84, 26) };
                Controls.Add(okButton);
                AcceptButton = okButton;
                CancelButton = okButton;
            }
        }

        /// <summary>The scan reported.</summary>
        public ScanInfo ScanInfo { get; private set; }

        /// <summary>Whether the window asks to go on (Continue/Cancel) rather than only reporting.</summary>
        public bool IsPrompt { get; private set; }

        /// <summary>Shows the messages, one a line.</summary>
        public void InitializeMessageBox(IEnumerable<string> lines)
        {
            messages.Lines = lines == null ? new string[0] : new List<string>(lines).ToArray();
        }
    }
}
