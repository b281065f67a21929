/*
 * Lets a user pick a forced firmware update error condition and a one-shot flag, and writes each
 * choice straight into the static FirmwareUpdateForcedError settings. The combo box lists the
 * description of every Error enum value. Any change of selection, a change of the checkbox, or a
 * Reset One Shot click reapplies the current description to ActiveError. A user close only hides
 * the dialog, so the same instance and its selection persist.
 */
#region Using Directives

using Norvivex.Creator.General;
using System;
using System.Windows.Forms;

#endregion Using Directives

namespace Norvivex.Creator.Views
{
    public class FirmwareUpdateErrorsDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox comboBoxErrors;

        public FirmwareUpdateErrorsDialog()
        {
            InitializeComponent();

            foreach (FirmwareUpdateForcedError.Error e in Enum.GetValues(typeof(FirmwareUpdateForcedError.Error)))
                comboBoxErrors.Items.Add(FirmwareUpdateForcedError.GetDescriptionFromError(e));

            // The handler is attached before SelectedIndex is set, so selecting the first entry
            // already pushes that error into ActiveError.
            comboBoxErrors.SelectedValueChanged += ComboBoxErrors_SelectedValueChanged;
            comboBoxErrors.SelectedIndex = 0;
            buttonResetOneShot.Click += ButtonResetOneShot_Click;
            checkBoxOneShot.CheckedChanged += CheckBoxOneShot_CheckedChanged;
        }

        private void CheckBoxOneShot_CheckedChanged(object sender, EventArgs e)
        {
            FirmwareUpdateForcedError.OneShot = checkBoxOneShot.Checked;
            // OneShot is stored first, then the selected error is written again.
            SetError();
        }

        private void SetError()
        {
            // Empty text means no item is selected in the drop-down list, and ActiveError is then
            // left unchanged.
            if (!String.IsNullOrEmpty(comboBoxErrors.Text))
                FirmwareUpdateForcedError.ActiveError = FirmwareUpdateForcedError.GetErrorFromDescription(comboBoxErrors.Text);
        }

        private void ButtonResetOneShot_Click(object sender, EventArgs e)
        {
            SetError();
        }

        private void ComboBoxErrors_SelectedValueChanged(object sender, EventArgs e)
        {
            SetError();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A user close becomes Hide with Cancel set, so the form is not disposed. Closes for
            // other reasons go through the base handler.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                Hide();
                e.Cancel = true;
                return;
            }

            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.comboBoxErrors = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxOneShot = new System.Windows.Forms.CheckBox();
            this.buttonResetOneShot = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBoxErrors
            // 
            this.comboBoxErrors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxErrors.FormattingEnabled = true;
            this.comboBoxErrors.Location = new System.Drawing.Point(16, 30);
            this.comboBoxErrors.Name = "comboBoxErrors";
            this.comboBoxErrors.Size = new System.Drawing.Size(328, 21);
            this.comboBoxErrors.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(188, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select firmware update error condition:";
            // 
            // checkBoxOneShot
            // 
            this.checkBoxOneShot.AutoSize = true;
            this.checkBoxOneShot.Location = new System.Drawing.Point(16, 61);
            this.checkBoxOneShot.Name = "checkBoxOneShot";
            this.checkBoxOneShot.Size = new System.Drawing.Size(71, 17);
            this.checkBoxOneShot.TabIndex = 2;
            this.checkBoxOneShot.Text = "One Shot";
            this.checkBoxOneShot.UseVisualStyleBackColor = true;
            // 
            // buttonResetOneShot
            // 
            this.buttonResetOneShot.Location = new System.Drawing.Point(93, 57);
            this.buttonResetOneShot.Name = "buttonResetOneShot";
            this.buttonResetOneShot.Size = new System.Drawing.Size(94, 23);
            this.buttonResetOneShot.TabIndex = 3;
            this.buttonResetOneShot.Text = "Reset One Shot";
            this.buttonResetOneShot.UseVisualStyleBackColor = true;
            // 
            // FirmwareUpdateErrorsDialog
            // 
            this.ClientSize = new System.Drawing.Size(356, 93);
            this.Controls.Add(this.buttonResetOneShot);
            this.Controls.Add(this.checkBoxOneShot);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxErrors);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FirmwareUpdateErrorsDialog";
            this.Text = "Forced Firmware Update Errors";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxOneShot;
        private System.Windows.Forms.Button buttonResetOneShot;
    }
}
