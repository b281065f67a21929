using System;

namespace Norvivex.Creator.Views
{
    using System.ComponentModel;
    using System.Windows.Forms;

    partial class PortOrModeSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SerialGroupBox = new System.Windows.Forms.GroupBox();
            this.ComboBoxParity = new System.Windows.Forms.ComboBox();
            this.ComboBoxBitLength = new System.Windows.Forms.ComboBox();
            this.ComboBoxBaudrate = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.modeGroupBox = new System.Windows.Forms.GroupBox();
            this.updateModeButton = new System.Windows.Forms.Button();
            this.csnRadioButton = new System.Windows.Forms.RadioButton();
            this.betaconRadioButton = new System.Windows.Forms.RadioButton();
            this.SerialGroupBox.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.modeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // SerialGroupBox
            // 
            this.SerialGroupBox.Controls.Add(this.ComboBoxParity);
            this.SerialGroupBox.Controls.Add(this.ComboBoxBitLength);
            this.SerialGroupBox.Controls.Add(this.ComboBoxBaudrate);
            this.SerialGroupBox.Controls.Add(this.label2);
            this.SerialGroupBox.Controls.Add(this.label6);
            this.SerialGroupBox.Controls.Add(this.label7);
            this.SerialGroupBox.Location = new System.Drawing.Point(0, 0);
            this.SerialGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.SerialGroupBox.Name = "SerialGroupBox";
            this.SerialGroupBox.Size = new System.Drawing.Size(192, 101);
            this.SerialGroupBox.TabIndex = 25;
            this.SerialGroupBox.TabStop = false;
            this.SerialGroupBox.Text = "Serial Port Settings";
            // 
            // ComboBoxParity
            // 
            this.ComboBoxParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxParity.FormattingEnabled = true;
            this.ComboBoxParity.Items.AddRange(new object[] {
            "None",
            "Even",
            "Odd"});
            this.ComboBoxParity.Location = new System.Drawing.Point(89, 72);
            this.ComboBoxParity.Name = "ComboBoxParity";
            this.ComboBoxParity.Size = new System.Drawing.Size(92, 20);
            this.ComboBoxParity.TabIndex = 5;
            // 
            // ComboBoxBitLength
            // 
            this.ComboBoxBitLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxBitLength.FormattingEnabled = true;
            this.ComboBoxBitLength.Items.AddRange(new object[] {
            "8",
            "7"});
            this.ComboBoxBitLength.Location = new System.Drawing.Point(89, 47);
            this.ComboBoxBitLength.Name = "ComboBoxBitLength";
            this.ComboBoxBitLength.Size = new System.Drawing.Size(92, 20);
            this.ComboBoxBitLength.TabIndex = 4;
            // 
            // ComboBoxBaudrate
            // 
            this.ComboBoxBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxBaudrate.FormattingEnabled = true;
            this.ComboBoxBaudrate.Items.AddRange(new object[] {
            "57600",
            "38400",
            "19200",
            "9600",
            "4800",
            "2400"});
            this.ComboBoxBaudrate.Location = new System.Drawing.Point(89, 23);
            this.ComboBoxBaudrate.Name = "ComboBoxBaudrate";
            this.ComboBoxBaudrate.Size = new System.Drawing.Size(92, 20);
            this.ComboBoxBaudrate.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "Parity:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "Bit Length:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(61, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "Baud Rate:";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.SerialGroupBox);
            this.flowLayoutPanel1.Controls.Add(this.modeGroupBox);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(192, 193);
            this.flowLayoutPanel1.TabIndex = 26;
            // 
            // modeGroupBox
            // 
            this.modeGroupBox.Controls.Add(this.updateModeButton);
            this.modeGroupBox.Controls.Add(this.csnRadioButton);
            this.modeGroupBox.Controls.Add(this.betaconRadioButton);
            this.modeGroupBox.Location = new System.Drawing.Point(0, 101);
            this.modeGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.modeGroupBox.Name = "modeGroupBox";
            this.modeGroupBox.Size = new System.Drawing.Size(192, 92);
            this.modeGroupBox.TabIndex = 26;
            this.modeGroupBox.TabStop = false;
            this.modeGroupBox.Text = "Mode";
            // 
            // updateModeButton
            // 
            this.updateModeButton.Location = new System.Drawing.Point(89, 66);
            this.updateModeButton.Name = "updateModeButton";
            this.updateModeButton.Size = new System.Drawing.Size(97, 21);
            this.updateModeButton.TabIndex = 2;
            this.updateModeButton.Text = "Update Mode";
            this.updateModeButton.UseVisualStyleBackColor = true;
            this.updateModeButton.Click += new System.EventHandler(this.OnUpdateModePressed);
            // 
            // csnRadioButton
            // 
            this.csnRadioButton.AutoSize = true;
            this.csnRadioButton.Checked = true;
            this.csnRadioButton.Location = new System.Drawing.Point(7, 41);
            this.csnRadioButton.Name = "csnRadioButton";
            this.csnRadioButton.Size = new System.Drawing.Size(46, 16);
            this.csnRadioButton.TabIndex = 1;
            this.csnRadioButton.TabStop = true;
            this.csnRadioButton.Text = "CSN";
            this.csnRadioButton.UseVisualStyleBackColor = true;
            // 
            // betaconRadioButton
            // 
            this.betaconRadioButton.AutoSize = true;
            this.betaconRadioButton.Location = new System.Drawing.Point(7, 18);
            this.betaconRadioButton.Name = "betaconRadioButton";
            this.betaconRadioButton.Size = new System.Drawing.Size(45, 16);
            this.betaconRadioButton.TabIndex = 0;
            this.betaconRadioButton.Text = "CSP";
            this.betaconRadioButton.UseVisualStyleBackColor = true;
            // 
            // PortOrModeSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PortOrModeSettings";
            this.Size = new System.Drawing.Size(192, 193);
            this.SerialGroupBox.ResumeLayout(false);
            this.SerialGroupBox.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.modeGroupBox.ResumeLayout(false);
            this.modeGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox SerialGroupBox;
        private ComboBox ComboBoxParity;
        private ComboBox ComboBoxBitLength;
        private ComboBox ComboBoxBaudrate;
        private Label label2;
        private Label label6;
        private Label label7;
        private FlowLayoutPanel flowLayoutPanel1;
        private GroupBox modeGroupBox;
        private Button updateModeButton;
        private RadioButton csnRadioButton;
        private RadioButton betaconRadioButton;
    }
}
