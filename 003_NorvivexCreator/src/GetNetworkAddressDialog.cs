/*
 * Dialog for editing an external device IPv4 address in four octet text boxes. The constructor
 * loads the address stored at address index 1 and splits it into the boxes. Every later edit
 * checks its octet: the first must be 1–223 and the others 0–255. On success the dialog rebuilds
 * NewExternalDeviceIpAddress from all four boxes. On failure it shows an error and resets all
 * boxes to the loaded address. Keystrokes other than digits and backspace are dropped. '.' or
 * Enter moves focus to the next box, wrapping from the fourth to the first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.LegoLib;

namespace Norvivex.Creator
{
    public class GetNetworkAddressDialog : Form
    {
        private System.ComponentModel.Container components;
        private Button buttonOK;
        private TextBox txtNewAddr4;
        private TextBox txtNewAddr3;
        private TextBox txtNewAddr2;
        private TextBox txtNewAddr1;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label1;
        /// <summary>
        /// Readonly, so it can only be true during the constructor; every TextChanged after
        /// construction is validated.
        /// </summary>
        private readonly bool ignoreEvents;
        private readonly string oldAddressPrefix;
        private Button buttonCancel;

        /// <summary>
        /// Starts as the loaded address, is rewritten after each valid edit, and holds the literal
        /// "Cancel" once the Cancel button has been clicked.
        /// </summary>
        public string NewExternalDeviceIpAddress { get; set; }

        #region Constructor

        public GetNetworkAddressDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Suppresses validation while PopulateNewPrefix fills the boxes, since
            // InitializeComponent has already wired OctetTextChanged.
            ignoreEvents = true;

            oldAddressPrefix = IDEForm.Instance.GetIPAddressFromAddressIndex(1);
            // If the user clicks OK without editing, the result is the loaded address unchanged.
            NewExternalDeviceIpAddress = oldAddressPrefix;

            PopulateNewPrefix(oldAddressPrefix);

            ignoreEvents = false;
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            buttonOK = new Button();
            txtNewAddr4 = new TextBox();
            txtNewAddr3 = new TextBox();
            txtNewAddr2 = new TextBox();
            txtNewAddr1 = new TextBox();
            label6 = new Label();
            label7 = new Label();
            label8 = new Label();
            label1 = new Label();
            buttonCancel = new Button();
            SuspendLayout();
            // 
            // buttonOK
            // 
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            buttonOK.Location = new Point(124, 88);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(72, 25);
            buttonOK.TabIndex = 5;
            buttonOK.Text = "OK";
            buttonOK.Click += new EventHandler(btnOK_Click);
            // 
            // txtNewAddr4
            // 
            txtNewAddr4.AllowDrop = true;
            txtNewAddr4.BackColor = Color.White;
            txtNewAddr4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtNewAddr4.Location = new Point(220, 41);
            txtNewAddr4.MaxLength = 3;
            txtNewAddr4.Name = "txtNewAddr4";
            txtNewAddr4.Size = new Size(32, 21);
            txtNewAddr4.TabIndex = 4;
            txtNewAddr4.TextAlign = HorizontalAlignment.Right;
            txtNewAddr4.TextChanged += new EventHandler(OctetTextChanged);
            txtNewAddr4.KeyPress += new KeyPressEventHandler(OctetKeyPress);
            // 
            // txtNewAddr3
            // 
            txtNewAddr3.AllowDrop = true;
            txtNewAddr3.BackColor = Color.White;
            txtNewAddr3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtNewAddr3.Location = new Point(164, 41);
            txtNewAddr3.MaxLength = 3;
            txtNewAddr3.Name = "txtNewAddr3";
            txtNewAddr3.Size = new Size(32, 21);
            txtNewAddr3.TabIndex = 3;
            txtNewAddr3.TextAlign = HorizontalAlignment.Right;
            txtNewAddr3.TextChanged += new EventHandler(OctetTextChanged);
            txtNewAddr3.KeyPress += new KeyPressEventHandler(OctetKeyPress);
            // 
            // txtNewAddr2
            // 
            txtNewAddr2.AllowDrop = true;
            txtNewAddr2.BackColor = Color.White;
            txtNewAddr2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtNewAddr2.Location = new Point(108, 41);
            txtNewAddr2.MaxLength = 3;
            txtNewAddr2.Name = "txtNewAddr2";
            txtNewAddr2.Size = new Size(32, 21);
            txtNewAddr2.TabIndex = 2;
            txtNewAddr2.TextAlign = HorizontalAlignment.Right;
            txtNewAddr2.TextChanged += new EventHandler(OctetTextChanged);
            txtNewAddr2.KeyPress += new KeyPressEventHandler(OctetKeyPress);
            // 
            // txtNewAddr1
            // 
            txtNewAddr1.AllowDrop = true;
            txtNewAddr1.BackColor = Color.White;
            txtNewAddr1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtNewAddr1.Location = new Point(52, 41);
            txtNewAddr1.MaxLength = 3;
            txtNewAddr1.Name = "txtNewAddr1";
            txtNewAddr1.Size = new Size(32, 21);
            txtNewAddr1.TabIndex = 1;
            txtNewAddr1.TextAlign = HorizontalAlignment.Right;
            txtNewAddr1.TextChanged += new EventHandler(OctetTextChanged);
            txtNewAddr1.KeyPress += new KeyPressEventHandler(OctetKeyPress);
            // 
            // label6
            // 
            label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label6.Location = new Point(204, 46);
            label6.Name = "label6";
            label6.Size = new Size(13, 17);
            label6.TabIndex = 71;
            label6.Text = ".";
            // 
            // label7
            // 
            label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label7.Location = new Point(148, 46);
            label7.Name = "label7";
            label7.Size = new Size(13, 17);
            label7.TabIndex = 70;
            label7.Text = ".";
            // 
            // label8
            // 
            label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label8.Location = new Point(92, 46);
            label8.Name = "label8";
            label8.Size = new Size(13, 17);
            label8.TabIndex = 69;
            label8.Text = ".";
            // 
            // label1
            // 
            label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new Point(12, 20);
            label1.Name = "label1";
            label1.Size = new Size(184, 18);
            label1.TabIndex = 68;
            label1.Text = "External Device IP Address:";
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(207, 88);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(72, 25);
            buttonCancel.TabIndex = 72;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // GetNetworkAddressDialog
            // 
            AutoScaleBaseSize = new Size(6, 14);
            CancelButton = buttonCancel;
            CausesValidation = false;
            ClientSize = new Size(294, 123);
            ControlBox = false;
            Controls.Add(buttonCancel);
            Controls.Add(txtNewAddr4);
            Controls.Add(txtNewAddr3);
            Controls.Add(txtNewAddr2);
            Controls.Add(txtNewAddr1);
            Controls.Add(label6);
            Controls.Add(label7);
            Controls.Add(label8);
            Controls.Add(label1);
            Controls.Add(buttonOK);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GetNetworkAddressDialog";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Get External Device IP Address";
            Enter += new EventHandler(btnOK_Click);
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        /// <summary>
        /// Makes sure the first byte of an ip address is within the valid range.
        /// </summary>
        /// <param name="firstTuple">Ip address tuple.</param>
        /// <returns>True if valid.</returns>
        private static bool VerifyFirstIp(string firstTuple)
        {
            // For example, "0" and "224" are rejected as a first octet, while "1" and "223" are
            // accepted.
            return VerifyIp(firstTuple, 1, 223);
        }

        /// <summary>
        /// Determines if a string tuple from an ip address is within
        /// the range defined by the first and second parameters
        /// </summary>
        /// <param name="firstTuple">Ip address tuple</param>
        /// <param name="lowerBound">Range lower bound</param>
        /// <param name="upperBound">Range upper bound</param>
        /// <returns>True if within range</returns>
        private static bool VerifyIp(string firstTuple, int lowerBound, int upperBound)
        {
            bool parseError = false;
            int result = 0;

            try
            {
                // short.Parse throws on empty, non-numeric or out-of-short-range text. An empty
                // box, as after deleting its last digit, therefore logs an error and counts as
                // invalid.
                result = short.Parse(firstTuple);
            }
            catch (Exception x)
            {
                ApplicationLog.Error(x);
                parseError = true;
            }

            // Example: "300" checked against 0–255 parses, but fails the upper bound, so the
            // result is false.
            return !parseError && result >= lowerBound && result <= upperBound;
        }

        private void PopulateNewPrefix(string prefix)
        {
            // Expects at least four dot-separated parts; a shorter string throws
            // IndexOutOfRangeException at the missing index.
            string[] tmp = prefix.Split('.');
            txtNewAddr1.Text = tmp[0];
            txtNewAddr2.Text = tmp[1];
            txtNewAddr3.Text = tmp[2];
            txtNewAddr4.Text = tmp[3];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            NewExternalDeviceIpAddress = "Cancel";
            Close();
        }

        private void OctetTextChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
                return;

            TextBox textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            string octet = textBox.Text;
            string widgetName = @"txtNewAddr";
            int widgetIndex;

            try
            {
                // The box position comes from the name suffix, so "txtNewAddr3" gives 3. A renamed
                // box logs the parse error and skips validation entirely.
                widgetIndex = int.Parse(textBox.Name.Replace(widgetName, ""));
            }
            catch (Exception x)
            {
                ApplicationLog.Error(x);
                return;
            }

            if (widgetIndex == 1)
            {
                if (!VerifyFirstIp(octet))
                {
                    ErrorMessageFactory.Instance.ShowMessage(this, @"InvalidIPChar", @"Network Address Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand, false);
                    // The reset reassigns all four boxes, and each assignment fires this handler
                    // again, because ignoreEvents is false by now.
                    PopulateNewPrefix(oldAddressPrefix);
                    return;
                }
            }
            else if (!VerifyIp(octet, 0, 255))
            {
                ErrorMessageFactory.Instance.ShowMessage(this, @"InvalildIPChar", @"Network Address Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, false);
                PopulateNewPrefix(oldAddressPrefix);
                return;
            }

            // Automatically advance to the next octet when the current one fills up.
            if (octet.Length == 3)
            {
                // The boxes' TabIndex values 1–4 match their name suffixes. A full third box
                // therefore focuses txtNewAddr4, and a full fourth box wraps to txtNewAddr1.
                if (textBox.TabIndex < 4)
                {
                    widgetName += (textBox.TabIndex + 1);
                }
                else
                {
                    widgetName += 1;
                }

                // Find with true searches nested controls as well; every match found is focused in
                // turn.
                Control[] controls = Controls.Find(widgetName, true);
                foreach (Control control in controls)
                {
                    control.Focus();
                }
            }

            // Reaching here means everything is okay, so update with it.
            NewExternalDeviceIpAddress = txtNewAddr1.Text + "." + txtNewAddr2.Text + "." + txtNewAddr3.Text + "." + txtNewAddr4.Text;
        }

        private void OctetKeyPress(object sender, KeyPressEventArgs e)
        {
            // Key character 8 is backspace; any other non-digit is swallowed before it reaches the
            // box.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != 8)
                e.Handled = true;

            // '.' and Enter are already swallowed above; here they also move focus, so typing
            // "192." jumps to the next octet.
            if (e.KeyChar.Equals('.') || e.KeyChar.Equals('\r'))
            {
                TextBox srcTextBox = sender as TextBox;
                if (srcTextBox != null)
                {
                    AdvanceToNextOctetColumn(srcTextBox.Name);
                }
                e.Handled = true;
            }
        }

        private void AdvanceToNextOctetColumn(string widgetName)
        {
            string widgetNameToFocus = widgetName;
            string varName = @"txtNewAddr";
            int widgetIndex;

            try
            {
                widgetIndex = int.Parse(widgetName.Replace(varName, ""));
            }
            catch (Exception x)
            {
                ApplicationLog.Error(x);
                return;
            }

            // Wraps focus from the fourth box back to the first, so repeated '.' presses cycle
            // through the octets.
            if (widgetIndex == 4)
            {
                widgetIndex = 1;
            }
            else
            {
                widgetIndex++;
            }

            widgetNameToFocus = @"txtNewAddr" + widgetIndex;
            Control[] controls = Controls.Find(widgetNameToFocus, true);
            foreach (Control control in controls)
            {
                control.Focus();
            }

            return;
        }
    }
}
