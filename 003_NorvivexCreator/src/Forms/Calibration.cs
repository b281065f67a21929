/*
 * Builds a fixed dialog that drives calibration of an AutoVolume block. The Play/Analyze,
 * Proofreading and Cancel buttons each call the block's matching method, and Close ends the dialog
 * with an OK result. Proofreading passes the Max and Min boxes as whole numbers, each limited to
 * -100..20 and starting at 0 and -40. Status text sent to updateCalibrationDialog appears in the
 * top label, whichever thread sends it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// The auto volume block's calibration dialog (online only): step 1 plays the test signal and
    /// analyses the room, step 2 proofreads within a maximum and minimum level; the device's
    /// progress text is shown as it comes, and Cancel stops a running step.
    /// </summary>
    public class Calibration : Form
    {
        private AutoVolume node;
        private readonly Label labelStatus = new Label();
        private readonly Label labelMax = new Label();
        private readonly Label labelMin = new Label();
        private readonly NumericUpDown numericMax = new NumericUpDown();
        private readonly NumericUpDown numericMin = new NumericUpDown();
        private readonly Button buttonPlayAnalyze = new Button();
        private readonly Button buttonProofreading = new Button();
        private readonly Button buttonCancel = new Button();
        private readonly Button buttonClose = new Button();

        public Calibration(AutoVolume node)
        {
            this.node = node;
            Text = "Auto Volume Calibration";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 170);

            labelStatus.Location = new Point(14, 12);
            labelStatus.Size = new Size(332, 34);

            labelMax.Text = "Max";
            labelMax.AutoSize = true;
            labelMax.Location = new Point(14, 60);
            numericMax.Location = new Point(60, 56);
            numericMax.Width = 70;
            numericMax.Minimum = -100;
            numericMax.Maximum = 20;
            numericMax.Value = 0;

            labelMin.Text = "Min";
            labelMin.AutoSize = true;
            labelMin.Location = new Point(150, 60);
            numericMin.Location = new Point(196, 56);
            numericMin.Width = 70;
            numericMin.Minimum = -100;
            numericMin.Maximum = 20;
            numericMin.Value = -40;

            buttonPlayAnalyze.Text = "Play/Analyze";
            buttonPlayAnalyze.Location = new Point(14, 96);
            buttonPlayAnalyze.Width = 100;
            buttonPlayAnalyze.Click += (sender, e) => node.CalibrationPlayAnalyze();

            buttonProofreading.Text = "Proofreading";
            buttonProofreading.Location = new Point(124, 96);
            buttonProofreading.Width = 100;
            // The decimal values are cast to int, so the defaults are sent as 0 and -40. Nothing
            // checks that Max is above Min; both are sent as set.
            buttonProofreading.Click += (sender, e) => node.CalibrationProofreading((int)numericMax.Value, (int)numericMin.Value);

            buttonCancel.Text = "Cancel";
            buttonCancel.Location = new Point(234, 96);
            buttonCancel.Width = 100;
            buttonCancel.Click += (sender, e) => node.CalibrationCancel();

            buttonClose.Text = "Close";
            buttonClose.DialogResult = DialogResult.OK;
            buttonClose.Location = new Point(259, 134);
            // Because Close is the CancelButton, pressing Escape clicks it, and a modally shown
            // dialog then closes with the button's OK result rather than Cancel.
            CancelButton = buttonClose;

            Controls.AddRange(new Control[] { labelStatus, labelMax, numericMax, labelMin, numericMin,
                buttonPlayAnalyze, buttonProofreading, buttonCancel, buttonClose });
        }

        /// <summary>The block whose calibration the dialog runs.</summary>
        public void setAgcNode(AutoVolume node)
        {
            this.node = node;
        }

        /// <summary>Shows the device's progress text; called from the calibration thread.</summary>
        public void updateCalibrationDialog(string text)
        {
            // A call that arrives after the form is disposed is dropped, because invoking on a
            // disposed form would throw.
            if (IsDisposed)
                return;
            // From another thread, the call re-posts itself to the UI thread with BeginInvoke and
            // returns at once without waiting. The second pass runs on the UI thread and sets the
            // label.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(updateCalibrationDialog), text);
                return;
            }
            labelStatus.Text = text;
        }
    }
}
