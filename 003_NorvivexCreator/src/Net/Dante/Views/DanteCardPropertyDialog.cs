/*
 * Read-only dialog that shows a host device's name and IP address next to an expansion card's
 * name, model, software and firmware versions, mode, IP address and MAC address.
 * InitializeComponent lays out labelled value fields that start as "Unknown". PopulateData then
 * replaces that text from the given card info and host node, writing "error" for any group whose
 * source is null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Net.Dante.Views
{
    public class DanteCardPropertyDialog : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private Label NameField;
        private Label label1;
        private GroupBox groupBox2;
        private Label SoftwareVersionField;
        private Label label6;
        private Label ModelField;
        private Label label4;
        private Label FirmwareVersionField;
        private Label label8;
        private GroupBox groupBox3;
        private Label MACAddressField;
        private Label label10;
        private Label IPAddressField;
        private Label label12;
        private Label ModeField;
        private Label label14;
        private GroupBox groupBox4;
        private Label HostIPAddress;
        private Label HostName;
        private Label label3;
        private Label label2;

        public DanteCardPropertyDialog()
        {
            InitializeComponent();
            // Replaces the icon from the layout code with the application icon, and the title set
            // there with "Dante Properties".
            Icon = Global.GetAppIcon();
            this.Text = "Dante Properties";
        }

        /// <summary>
        /// The host group and the card group are filled separately. A null host sets only the two
        /// host fields to "error", and a null card sets all seven card fields to "error" and
        /// returns, while the host fields still keep their values. The online flag is not read.
        /// </summary>
        public void PopulateData(DigitalCardInfo digitalCardInfo, bool online, NetworkNode ownerDSP)
        {
            // Set any parent info
            if (ownerDSP != null)
            {
                // The host name comes from the node's LabelString.
                var hostName = ownerDSP.LabelString;
                var hostIpAddress = ownerDSP.IPAddress;

                HostName.Text = hostName;
                HostIPAddress.Text = hostIpAddress;
            } else
            {
                HostName.Text = "error";
                HostIPAddress.Text = "error";
            }
             
            // Handle any error
            if (digitalCardInfo == null)
            {
                // A single shared text is used so that every card field shows the same marker.
                var errorText = "error";

                NameField.Text = errorText;
                ModelField.Text = errorText;
                SoftwareVersionField.Text = errorText;
                FirmwareVersionField.Text = errorText;
                ModeField.Text = errorText;
                IPAddressField.Text = errorText;
                MACAddressField.Text = errorText;

                return;
            }

            // Set settings
            NameField.Text = digitalCardInfo.Name;
            // Each value is copied as-is, so a null string from the card info clears that field
            // instead of showing "error".
            ModelField.Text = digitalCardInfo.Model;
            SoftwareVersionField.Text = digitalCardInfo.SoftwareVersion;
            FirmwareVersionField.Text = digitalCardInfo.FirmwareVersion;
            ModeField.Text = digitalCardInfo.Mode;
            IPAddressField.Text = digitalCardInfo.IpAddress;
            MACAddressField.Text = digitalCardInfo.MacAddress;
        }

        
        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, and only if it has been created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.NameField = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.FirmwareVersionField = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.SoftwareVersionField = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ModelField = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.MACAddressField = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.IPAddressField = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.ModeField = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.HostName = new System.Windows.Forms.Label();
            this.HostIPAddress = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.NameField);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 103);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(284, 54);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Card Information";
            // 
            // NameField
            // 
            this.NameField.BackColor = System.Drawing.SystemColors.Control;
            this.NameField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.NameField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.NameField.Location = new System.Drawing.Point(116, 21);
            this.NameField.Name = "NameField";
            this.NameField.Size = new System.Drawing.Size(157, 20);
            this.NameField.TabIndex = 1;
            this.NameField.Text = "Unknown";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(61, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.FirmwareVersionField);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.SoftwareVersionField);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.ModelField);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(12, 163);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(284, 107);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Dante Information";
            // 
            // FirmwareVersionField
            // 
            this.FirmwareVersionField.BackColor = System.Drawing.SystemColors.Control;
            this.FirmwareVersionField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FirmwareVersionField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FirmwareVersionField.Location = new System.Drawing.Point(116, 70);
            this.FirmwareVersionField.Name = "FirmwareVersionField";
            this.FirmwareVersionField.Size = new System.Drawing.Size(157, 20);
            this.FirmwareVersionField.TabIndex = 7;
            this.FirmwareVersionField.Text = "Unknown";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 71);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "Firmware Version:";
            // 
            // SoftwareVersionField
            // 
            this.SoftwareVersionField.BackColor = System.Drawing.SystemColors.Control;
            this.SoftwareVersionField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SoftwareVersionField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SoftwareVersionField.Location = new System.Drawing.Point(116, 45);
            this.SoftwareVersionField.Name = "SoftwareVersionField";
            this.SoftwareVersionField.Size = new System.Drawing.Size(157, 20);
            this.SoftwareVersionField.TabIndex = 5;
            this.SoftwareVersionField.Text = "Unknown";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 46);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Software Version:";
            // 
            // ModelField
            // 
            this.ModelField.BackColor = System.Drawing.SystemColors.Control;
            this.ModelField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ModelField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ModelField.Location = new System.Drawing.Point(116, 20);
            this.ModelField.Name = "ModelField";
            this.ModelField.Size = new System.Drawing.Size(157, 20);
            this.ModelField.TabIndex = 3;
            this.ModelField.Text = "Unknown";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(61, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Model:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.MACAddressField);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.IPAddressField);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.ModeField);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Location = new System.Drawing.Point(12, 276);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(284, 107);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Primary Interface";
            // 
            // MACAddressField
            // 
            this.MACAddressField.BackColor = System.Drawing.SystemColors.Control;
            this.MACAddressField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MACAddressField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MACAddressField.Location = new System.Drawing.Point(116, 70);
            this.MACAddressField.Name = "MACAddressField";
            this.MACAddressField.Size = new System.Drawing.Size(157, 20);
            this.MACAddressField.TabIndex = 13;
            this.MACAddressField.Text = "Unknown";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(29, 71);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(74, 13);
            this.label10.TabIndex = 12;
            this.label10.Text = "MAC Address:";
            // 
            // IPAddressField
            // 
            this.IPAddressField.BackColor = System.Drawing.SystemColors.Control;
            this.IPAddressField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.IPAddressField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.IPAddressField.Location = new System.Drawing.Point(116, 45);
            this.IPAddressField.Name = "IPAddressField";
            this.IPAddressField.Size = new System.Drawing.Size(157, 20);
            this.IPAddressField.TabIndex = 11;
            this.IPAddressField.Text = "Unknown";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(42, 46);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(61, 13);
            this.label12.TabIndex = 10;
            this.label12.Text = "IP Address:";
            // 
            // ModeField
            // 
            this.ModeField.BackColor = System.Drawing.SystemColors.Control;
            this.ModeField.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ModeField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ModeField.Location = new System.Drawing.Point(116, 20);
            this.ModeField.Name = "ModeField";
            this.ModeField.Size = new System.Drawing.Size(157, 20);
            this.ModeField.TabIndex = 9;
            this.ModeField.Text = "Unknown";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(65, 21);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(38, 13);
            this.label14.TabIndex = 8;
            this.label14.Text = "Mode:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.HostIPAddress);
            this.groupBox4.Controls.Add(this.HostName);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Location = new System.Drawing.Point(12, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(283, 85);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Host Device";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(60, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Name:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(37, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "IP Address:";
            // 
            // HostName
            // 
            this.HostName.BackColor = System.Drawing.SystemColors.Control;
            this.HostName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.HostName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HostName.Location = new System.Drawing.Point(115, 23);
            this.HostName.Name = "HostName";
            this.HostName.Size = new System.Drawing.Size(157, 20);
            this.HostName.TabIndex = 2;
            this.HostName.Text = "Unknown";
            // 
            // HostIPAddress
            // 
            this.HostIPAddress.BackColor = System.Drawing.SystemColors.Control;
            this.HostIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.HostIPAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.HostIPAddress.Location = new System.Drawing.Point(115, 49);
            this.HostIPAddress.Name = "HostIPAddress";
            this.HostIPAddress.Size = new System.Drawing.Size(157, 20);
            this.HostIPAddress.TabIndex = 3;
            this.HostIPAddress.Text = "Unknown";
            // 
            // DanteCardPropertyDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(309, 393);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DanteCardPropertyDialog";
            this.Text = "DanteCardPropertyDialog";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
