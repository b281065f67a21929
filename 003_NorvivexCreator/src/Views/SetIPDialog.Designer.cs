using System.ComponentModel;
using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
    /// <summary>
    ///     Summary description for SetIPDialog.
    /// </summary>
    public class SetIPDialog : Form
    {
        private void DHCPButton_CheckedChanged(object sender, System.EventArgs e)
        {
            SetIpWidgetVisibility(false);
        }

        private void OnClickOK(object sender, System.EventArgs args)
        {
            if (!VerifyIpAddress())
            {
                return;
            }
            NetworkGroupBox.Enabled = false;
            buttonOK.Enabled = false;
            buttonCancel.Enabled = false;
            progressBar.Visible = true;
            _worker.Do(IPAddress, IsDHCP, OnUpdate, OnClickOK_Finalize);
        }

        private void OnClickOK_Finalize()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new System.Action(OnClickOK_Finalize));
                return;
            }
            NetworkGroupBox.Enabled = true;
            buttonOK.Enabled = true;
            buttonCancel.Enabled = true;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnUpdate()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new System.Action(OnUpdate));
                return;
            }
            progressBar.Value = (progressBar.Maximum == progressBar.Value)
                ? progressBar.Minimum
                : progressBar.Value + 5;
        }

        private void PopulateIpAddress(string addr)
        {
            var octets = addr.Split('.');
            if (octets.Length >= 4)
            {
                octet1.Text = octets[0];
                octet2.Text = octets[1];
                octet3.Text = octets[2];
                octet4.Text = octets[3];
            }
        }

        private static string RemoveTrailingZeroes(string str)
        {
            if (!int.TryParse(str, out var ret))
            {
                return string.Empty;
            }
            return ret.ToString();
        }

        private void SetIpWidgetVisibility(bool isVisible)
        {
            octet1.Visible = isVisible;
            sep1.Visible = isVisible;

            octet2.Visible = isVisible;
            sep2.Visible = isVisible;

            octet3.Visible = isVisible;
            sep3.Visible = isVisible;

            octet4.Visible = isVisible;

            CurrentIPAddressField.Visible = isVisible;
            newIPAddressLabel.Visible = isVisible;
            currentIPAddressLabel.Visible = isVisible;
        }

        private void SetWidgetReadOnlyProperty(int projectMask)
        {
            octet1.Enabled = projectMask < 8;
            octet1.BackColor = octet1.Enabled ? System.Drawing.Color.White : System.Drawing.SystemColors.Control;
            octet2.Enabled = projectMask < 16;
            octet2.BackColor = octet2.Enabled ? System.Drawing.Color.White : System.Drawing.SystemColors.Control;
            octet3.Enabled = projectMask < 24;
            octet3.BackColor = octet3.Enabled ? System.Drawing.Color.White : System.Drawing.SystemColors.Control;
            octet4.Enabled = projectMask < 32;
            octet4.BackColor = octet4.Enabled ? System.Drawing.Color.White : System.Drawing.SystemColors.Control;

        }

        private void StaticIPButton_CheckedChanged(object sender, System.EventArgs e)
        {
            SetIpWidgetVisibility(true);
        }

        private static string ToString(TextBox octet)
        {
            if (!octet.Enabled)
            {
                return octet.Text;
            }
            return RemoveTrailingZeroes(octet.Text);
        }

        private bool VerifyIpAddress()
        {
            var newAddr = IPAddress;
            if (!General.Utility.IsValidIpAddressFormat(newAddr))
            {
                return false;
            }
            return Net.GatewayManager.Instance.InSubnetRange(General.IDEForm.Instance.ProjectGatewayMask,
                General.IDEForm.Instance.GetProjectNetworkAddressPrefix(),
                newAddr);

        }

        public string IPAddress
        {
            get
            {
                return ToString(octet1)
                       + "." + ToString(octet2)
                       + "." + ToString(octet3)
                       + "." + ToString(octet4);
            }
        }

        public void SetIPAddress(string value, int projectGatewayMask)
        {
            PopulateIpAddress(value);
            SetWidgetReadOnlyProperty(projectGatewayMask);
            CurrentIPAddressField.Text = IPAddress;
        }

        public bool IsDHCP
        {
            get => DHCPButton.Checked;
            set
            {
                DHCPButton.Checked = value;
                StaticIPButton.Checked = !value;
            }
        }

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private IAsyncIPUpdateTask _worker;
        private GroupBox NetworkGroupBox;
        private Label sep3;
        private Label sep2;
        private Label sep1;
        private TextBox octet4;
        private TextBox octet3;
        private TextBox octet2;
        private TextBox octet1;
        private RadioButton StaticIPButton;
        private RadioButton DHCPButton;
        private Label CurrentIPAddressField;
        private Label newIPAddressLabel;
        private Label currentIPAddressLabel;
        private Button buttonCancel;
        private Button buttonOK;
        private ProgressBar progressBar;

        public SetIPDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            progressBar.Visible = false;
        }

        public void ShowTaskDialog(IAsyncIPUpdateTask worker)
        {
            _worker = worker;
            ShowDialog();
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.NetworkGroupBox = new System.Windows.Forms.GroupBox();
            this.sep3 = new System.Windows.Forms.Label();
            this.sep2 = new System.Windows.Forms.Label();
            this.sep1 = new System.Windows.Forms.Label();
            this.octet4 = new System.Windows.Forms.TextBox();
            this.octet3 = new System.Windows.Forms.TextBox();
            this.octet2 = new System.Windows.Forms.TextBox();
            this.octet1 = new System.Windows.Forms.TextBox();
            this.StaticIPButton = new System.Windows.Forms.RadioButton();
            this.DHCPButton = new System.Windows.Forms.RadioButton();
            this.CurrentIPAddressField = new System.Windows.Forms.Label();
            this.newIPAddressLabel = new System.Windows.Forms.Label();
            this.currentIPAddressLabel = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.NetworkGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // NetworkGroupBox
            // 
            this.NetworkGroupBox.Controls.Add(this.sep3);
            this.NetworkGroupBox.Controls.Add(this.sep2);
            this.NetworkGroupBox.Controls.Add(this.sep1);
            this.NetworkGroupBox.Controls.Add(this.octet4);
            this.NetworkGroupBox.Controls.Add(this.octet3);
            this.NetworkGroupBox.Controls.Add(this.octet2);
            this.NetworkGroupBox.Controls.Add(this.octet1);
            this.NetworkGroupBox.Controls.Add(this.StaticIPButton);
            this.NetworkGroupBox.Controls.Add(this.DHCPButton);
            this.NetworkGroupBox.Controls.Add(this.CurrentIPAddressField);
            this.NetworkGroupBox.Controls.Add(this.newIPAddressLabel);
            this.NetworkGroupBox.Controls.Add(this.currentIPAddressLabel);
            this.NetworkGroupBox.Location = new System.Drawing.Point(2, 3);
            this.NetworkGroupBox.Name = "NetworkGroupBox";
            this.NetworkGroupBox.Size = new System.Drawing.Size(232, 141);
            this.NetworkGroupBox.TabIndex = 26;
            this.NetworkGroupBox.TabStop = false;
            this.NetworkGroupBox.Text = "Network Connection";
            // 
            // sep3
            // 
            this.sep3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sep3.Location = new System.Drawing.Point(174, 99);
            this.sep3.Name = "sep3";
            this.sep3.Size = new System.Drawing.Size(13, 17);
            this.sep3.TabIndex = 90;
            this.sep3.Text = ".";
            // 
            // sep2
            // 
            this.sep2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sep2.Location = new System.Drawing.Point(118, 99);
            this.sep2.Name = "sep2";
            this.sep2.Size = new System.Drawing.Size(13, 17);
            this.sep2.TabIndex = 89;
            this.sep2.Text = ".";
            // 
            // sep1
            // 
            this.sep1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sep1.Location = new System.Drawing.Point(62, 99);
            this.sep1.Name = "sep1";
            this.sep1.Size = new System.Drawing.Size(13, 17);
            this.sep1.TabIndex = 88;
            this.sep1.Text = ".";
            // 
            // octet4
            // 
            this.octet4.AllowDrop = true;
            this.octet4.BackColor = System.Drawing.Color.White;
            this.octet4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.octet4.Location = new System.Drawing.Point(192, 96);
            this.octet4.MaxLength = 3;
            this.octet4.Name = "octet4";
            this.octet4.Size = new System.Drawing.Size(32, 21);
            this.octet4.TabIndex = 6;
            this.octet4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // octet3
            // 
            this.octet3.AllowDrop = true;
            this.octet3.BackColor = System.Drawing.Color.White;
            this.octet3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.octet3.Location = new System.Drawing.Point(136, 96);
            this.octet3.MaxLength = 3;
            this.octet3.Name = "octet3";
            this.octet3.Size = new System.Drawing.Size(32, 21);
            this.octet3.TabIndex = 5;
            this.octet3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // octet2
            // 
            this.octet2.AllowDrop = true;
            this.octet2.BackColor = System.Drawing.Color.White;
            this.octet2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.octet2.Location = new System.Drawing.Point(80, 96);
            this.octet2.MaxLength = 3;
            this.octet2.Name = "octet2";
            this.octet2.Size = new System.Drawing.Size(32, 21);
            this.octet2.TabIndex = 4;
            this.octet2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // octet1
            // 
            this.octet1.AllowDrop = true;
            this.octet1.BackColor = System.Drawing.Color.White;
            this.octet1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.octet1.Location = new System.Drawing.Point(24, 96);
            this.octet1.MaxLength = 3;
            this.octet1.Name = "octet1";
            this.octet1.Size = new System.Drawing.Size(32, 21);
            this.octet1.TabIndex = 3;
            this.octet1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // StaticIPButton
            // 
            this.StaticIPButton.AutoSize = true;
            this.StaticIPButton.Location = new System.Drawing.Point(66, 22);
            this.StaticIPButton.Name = "StaticIPButton";
            this.StaticIPButton.Size = new System.Drawing.Size(65, 17);
            this.StaticIPButton.TabIndex = 2;
            this.StaticIPButton.TabStop = true;
            this.StaticIPButton.Text = "Static IP";
            this.StaticIPButton.UseVisualStyleBackColor = true;
            this.StaticIPButton.CheckedChanged += new System.EventHandler(this.StaticIPButton_CheckedChanged);
            // 
            // DHCPButton
            // 
            this.DHCPButton.AutoSize = true;
            this.DHCPButton.Location = new System.Drawing.Point(9, 22);
            this.DHCPButton.Name = "DHCPButton";
            this.DHCPButton.Size = new System.Drawing.Size(55, 17);
            this.DHCPButton.TabIndex = 1;
            this.DHCPButton.TabStop = true;
            this.DHCPButton.Text = "DHCP";
            this.DHCPButton.UseVisualStyleBackColor = true;
            this.DHCPButton.CheckedChanged += new System.EventHandler(this.DHCPButton_CheckedChanged);
            // 
            // CurrentIPAddressField
            // 
            this.CurrentIPAddressField.Location = new System.Drawing.Point(107, 48);
            this.CurrentIPAddressField.Name = "CurrentIPAddressField";
            this.CurrentIPAddressField.Size = new System.Drawing.Size(110, 23);
            this.CurrentIPAddressField.TabIndex = 2;
            this.CurrentIPAddressField.Text = "000 . 000 . 000 . 000";
            this.CurrentIPAddressField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // newIPAddressLabel
            // 
            this.newIPAddressLabel.AutoSize = true;
            this.newIPAddressLabel.Location = new System.Drawing.Point(6, 76);
            this.newIPAddressLabel.Name = "newIPAddressLabel";
            this.newIPAddressLabel.Size = new System.Drawing.Size(86, 13);
            this.newIPAddressLabel.TabIndex = 1;
            this.newIPAddressLabel.Text = "New IP Address:";
            // 
            // currentIPAddressLabel
            // 
            this.currentIPAddressLabel.AutoSize = true;
            this.currentIPAddressLabel.Location = new System.Drawing.Point(6, 53);
            this.currentIPAddressLabel.Name = "currentIPAddressLabel";
            this.currentIPAddressLabel.Size = new System.Drawing.Size(98, 13);
            this.currentIPAddressLabel.TabIndex = 0;
            this.currentIPAddressLabel.Text = "Current IP Address:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(150, 181);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 27;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(69, 181);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 28;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnClickOK);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 151);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(213, 23);
            this.progressBar.TabIndex = 29;
            // 
            // SetIPDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(237, 216);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.NetworkGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SetIPDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "SetIPDialog";
            this.NetworkGroupBox.ResumeLayout(false);
            this.NetworkGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
