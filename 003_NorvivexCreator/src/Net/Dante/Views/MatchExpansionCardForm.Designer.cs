using System;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Net.Dante.Views
{
    public class MatchExpansionCardForm : System.Windows.Forms.Form
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox matchingDeviceList;
        private System.Windows.Forms.Label associateLabel;
        private System.Windows.Forms.Label discoverLabel;
        private System.Windows.Forms.Label renameDisclaimer;
        private System.Windows.Forms.CheckBox disableEndpointAssociationCheckBox;

        public int SelectedDeviceIndex
        {
            get { return matchingDeviceList.SelectedIndex; }
        }

        public MatchExpansionCardForm(string endpointName)
        {
            InitializeComponent();
            Icon = Global.GetAppIcon();

            discoverLabel.Text = "A Dante device matching the type of " + endpointName + " is on the network.";
            associateLabel.Text = "Associate new " + endpointName + " with matching Dante device? ";
            renameDisclaimer.Text = "Note: Associating " + endpointName + " to a Dante device will cause it to take the name of the Dante device";
        }

        /// <summary>
        /// Sets up the combobox choice to match a list of device names
        /// </summary>
        /// <param name="choices">list of device names</param>
        public void SetChoices(string[] choices)
        {
            matchingDeviceList.Items.Clear();
            foreach (var c in choices)
            {
                if (c != null)
                {
                    matchingDeviceList.Items.Add(c);
                }
            }

            matchingDeviceList.SelectedIndex = 0;
        }

        /// <summary>
        /// When the disable endpoint association checkbox changes, disable endpoint association in the IDE form
        /// </summary>
        private void disableEndpointAssociationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            IDEForm.Instance.IsEndpointAssociationEnabled = false;
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.matchingDeviceList = new System.Windows.Forms.ComboBox();
            this.associateLabel = new System.Windows.Forms.Label();
            this.discoverLabel = new System.Windows.Forms.Label();
            this.renameDisclaimer = new System.Windows.Forms.Label();
            this.disableEndpointAssociationCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button2.Location = new System.Drawing.Point(191, 254);
            this.button2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 28);
            this.button2.TabIndex = 13;
            this.button2.Text = "Yes";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(299, 254);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.TabIndex = 12;
            this.button1.Text = "No";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // matchingDeviceList
            // 
            this.matchingDeviceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.matchingDeviceList.FormattingEnabled = true;
            this.matchingDeviceList.Location = new System.Drawing.Point(53, 95);
            this.matchingDeviceList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.matchingDeviceList.Name = "matchingDeviceList";
            this.matchingDeviceList.Size = new System.Drawing.Size(292, 24);
            this.matchingDeviceList.TabIndex = 11;
            // 
            // associateLabel
            // 
            this.associateLabel.AutoSize = true;
            this.associateLabel.Location = new System.Drawing.Point(31, 68);
            this.associateLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.associateLabel.Name = "associateLabel";
            this.associateLabel.Size = new System.Drawing.Size(188, 17);
            this.associateLabel.TabIndex = 16;
            this.associateLabel.Text = "Associate with Dante device:";
            // 
            // discoverLabel
            // 
            this.discoverLabel.Location = new System.Drawing.Point(13, 12);
            this.discoverLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.discoverLabel.Name = "discoverLabel";
            this.discoverLabel.Size = new System.Drawing.Size(384, 53);
            this.discoverLabel.TabIndex = 17;
            this.discoverLabel.Text = "A Dante device of matching the type of endpointType is on the network.";
            // 
            // renameDisclaimer
            // 
            this.renameDisclaimer.Location = new System.Drawing.Point(53, 126);
            this.renameDisclaimer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.renameDisclaimer.Name = "renameDisclaimer";
            this.renameDisclaimer.Size = new System.Drawing.Size(293, 62);
            this.renameDisclaimer.TabIndex = 18;
            this.renameDisclaimer.Text = "Note: Associating a EP22-D to a Dante device will cause it to take the name of t" +
    "he Dante device";
            // 
            // disableEndpointAssociationCheckBox
            // 
            this.disableEndpointAssociationCheckBox.AutoSize = true;
            this.disableEndpointAssociationCheckBox.Location = new System.Drawing.Point(80, 208);
            this.disableEndpointAssociationCheckBox.Name = "disableEndpointAssociationCheckBox";
            this.disableEndpointAssociationCheckBox.Size = new System.Drawing.Size(211, 21);
            this.disableEndpointAssociationCheckBox.TabIndex = 19;
            this.disableEndpointAssociationCheckBox.Text = "Disable endpoint association";
            this.disableEndpointAssociationCheckBox.UseVisualStyleBackColor = true;
            this.disableEndpointAssociationCheckBox.CheckedChanged += new System.EventHandler(this.disableEndpointAssociationCheckBox_CheckedChanged);
            // 
            // MatchExpansionCardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 298);
            this.Controls.Add(this.disableEndpointAssociationCheckBox);
            this.Controls.Add(this.renameDisclaimer);
            this.Controls.Add(this.discoverLabel);
            this.Controls.Add(this.associateLabel);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.matchingDeviceList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "MatchExpansionCardForm";
            this.Text = "Associate with Dante Device";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
