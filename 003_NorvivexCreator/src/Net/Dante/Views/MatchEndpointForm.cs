/*
 * Shows a modal dialog asking whether a discovered Dante device, or received beam configuration
 * data, goes to a new project item or to one picked from a list. One constructor words the dialog
 * for device association and the other for beam configuration. The caller fills the list with
 * SetChoices and shows the dialog, where Yes returns OK and No returns Cancel. The caller then
 * reads AssociateSelected and SelectedDeviceIndex.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Net.Dante.Views
{
    public class MatchEndpointForm : Form
    {
        private IContainer components;
        private Label discoverLabel;
        private Button button2;
        private Button button1;
        private ComboBox matchingDeviceList;
        private RadioButton associateWithNode;
        private RadioButton addNewNode;
        private Label renameDisclaimer;
        private CheckBox disableEndpointAssociationCheckBox;

        /// <summary>
        /// Neither radio button starts checked. Selecting a list entry, including the initial
        /// selection made by SetChoices, checks the associate option.
        /// </summary>
        public bool AssociateSelected
        {
            get { return associateWithNode.Checked; }
        }

        /// <summary>
        /// The index refers to the filtered list, so null entries skipped by SetChoices shift
        /// positions relative to the caller's array.
        /// </summary>
        public int SelectedDeviceIndex
        {
            get { return matchingDeviceList.SelectedIndex; }
        }

        public MatchEndpointForm(string danteName, string danteType)
        {
            InitializeComponent();
            Icon = General.Global.GetAppIcon();

            discoverLabel.Text = "Dante device \"" + danteName +
                                 "\" of type " + danteType + " has been discovered.";
            addNewNode.Text = "Associate with a new " + danteType + " and add it to the project?";
            associateWithNode.Text = "Associate with existing " + danteType + "?";
            renameDisclaimer.Text = "Note: Associating a " + danteType +
                                    " to a Dante device will cause it to take the name of the Dante device";
        }

        /// <summary>
        /// Beam configuration variant: widens the form and blanks the rename note.
        /// </summary>
        public MatchEndpointForm(string danteType)
        {
            InitializeComponent();
            Icon = General.Global.GetAppIcon();
            Width = 400;
            Text = "Choose Beam Configuration Destination";

            discoverLabel.Text = string.Format("{0} Beam configuration data has been received.", danteType);
            addNewNode.Text = "Add a new " + danteType + " and send it the configuration data.";
            associateWithNode.Text = "Send the configuration data to an existing " + danteType + ":";
            renameDisclaimer.Text = "";
        }

        /// <summary>
        /// At least one non-null choice is required, because setting SelectedIndex to 0 on an empty
        /// ComboBox throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetChoices(string[] choices)
        {
            matchingDeviceList.Items.Clear();
            foreach (var n in choices)
                if (n != null)
                    matchingDeviceList.Items.Add(n);
            matchingDeviceList.SelectedIndex = 0;
        }

        private void matchingDeviceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            associateWithNode.Checked = true;
        }

        /// <summary>
        /// Any change of the box sets the global flag to false; nothing in this form sets it back
        /// to true.
        /// </summary>
        private void disableEndpointAssociationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            IDEForm.Instance.IsEndpointAssociationEnabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The DialogResult values on button2 (OK) and button1 (Cancel) close the modal dialog
        /// without any click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            discoverLabel = new Label();
            button2 = new Button();
            button1 = new Button();
            matchingDeviceList = new ComboBox();
            associateWithNode = new RadioButton();
            addNewNode = new RadioButton();
            renameDisclaimer = new Label();
            disableEndpointAssociationCheckBox = new CheckBox();
            SuspendLayout();
            //
            // discoverLabel
            //
            discoverLabel.Location = new Point(13, 12);
            discoverLabel.Margin = new Padding(4, 0, 4, 0);
            discoverLabel.Name = "discoverLabel";
            discoverLabel.Size = new Size(384, 53);
            discoverLabel.TabIndex = 14;
            discoverLabel.Text = "New Device Found: ";
            //
            // button2
            //
            button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button2.DialogResult = DialogResult.OK;
            button2.Location = new Point(199, 276);
            button2.Margin = new Padding(4, 4, 4, 4);
            button2.Name = "button2";
            button2.Size = new Size(100, 28);
            button2.TabIndex = 13;
            button2.Text = "Yes";
            button2.UseVisualStyleBackColor = true;
            //
            // button1
            //
            button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button1.DialogResult = DialogResult.Cancel;
            button1.Location = new Point(307, 276);
            button1.Margin = new Padding(4, 4, 4, 4);
            button1.Name = "button1";
            button1.Size = new Size(100, 28);
            button1.TabIndex = 12;
            button1.Text = "No";
            button1.UseVisualStyleBackColor = true;
            //
            // matchingDeviceList
            //
            matchingDeviceList.DropDownStyle = ComboBoxStyle.DropDownList;
            matchingDeviceList.FormattingEnabled = true;
            matchingDeviceList.Location = new Point(53, 123);
            matchingDeviceList.Margin = new Padding(4, 4, 4, 4);
            matchingDeviceList.Name = "matchingDeviceList";
            matchingDeviceList.Size = new Size(292, 24);
            matchingDeviceList.TabIndex = 11;
            matchingDeviceList.SelectedIndexChanged += matchingDeviceList_SelectedIndexChanged;
            //
            // associateWithNode
            //
            associateWithNode.AutoSize = true;
            associateWithNode.Location = new Point(31, 96);
            associateWithNode.Margin = new Padding(4, 4, 4, 4);
            associateWithNode.Name = "associateWithNode";
            associateWithNode.Size = new Size(221, 21);
            associateWithNode.TabIndex = 10;
            associateWithNode.TabStop = true;
            associateWithNode.Text = "Associate with Project Device?";
            associateWithNode.UseVisualStyleBackColor = true;
            //
            // addNewNode
            //
            addNewNode.AutoSize = true;
            addNewNode.Location = new Point(31, 68);
            addNewNode.Margin = new Padding(4, 4, 4, 4);
            addNewNode.Name = "addNewNode";
            addNewNode.Size = new Size(204, 21);
            addNewNode.TabIndex = 9;
            addNewNode.TabStop = true;
            addNewNode.Text = "Add New Device to Project?";
            addNewNode.UseVisualStyleBackColor = true;
            //
            // renameDisclaimer
            //
            renameDisclaimer.Location = new Point(53, 154);
            renameDisclaimer.Margin = new Padding(4, 0, 4, 0);
            renameDisclaimer.Name = "renameDisclaimer";
            renameDisclaimer.Size = new Size(293, 62);
            renameDisclaimer.TabIndex = 15;
            renameDisclaimer.Text = "Note: Associating a EP22-D to a Dante device will cause it to take the name of the Dante device";
            //
            // disableEndpointAssociationCheckBox
            //
            disableEndpointAssociationCheckBox.AutoSize = true;
            disableEndpointAssociationCheckBox.Location = new Point(88, 230);
            disableEndpointAssociationCheckBox.Name = "disableEndpointAssociationCheckBox";
            disableEndpointAssociationCheckBox.Size = new Size(211, 21);
            disableEndpointAssociationCheckBox.TabIndex = 20;
            disableEndpointAssociationCheckBox.Text = "Disable endpoint association";
            disableEndpointAssociationCheckBox.UseVisualStyleBackColor = true;
            disableEndpointAssociationCheckBox.CheckedChanged += disableEndpointAssociationCheckBox_CheckedChanged;
            //
            // MatchEndpointForm
            //
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(423, 319);
            Controls.Add(disableEndpointAssociationCheckBox);
            Controls.Add(renameDisclaimer);
            Controls.Add(discoverLabel);
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(matchingDeviceList);
            Controls.Add(associateWithNode);
            Controls.Add(addNewNode);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new Padding(4, 4, 4, 4);
            Name = "MatchEndpointForm";
            Text = "Matching Dante Device Found";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
