/*
 * Shows a processor's DSP and delay memory use as a label and a progress bar each, plus a DSP type
 * line. Callers set DspType, DspVal and DelayVal after construction. Each setter stores its value
 * and redraws its own controls at once, so the calls can come in any order. HideDspTypeLabel
 * removes the type line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The DSP resources that a processor's design uses: the DSP and delay memory use in percent
    /// (a bar each, red above 100) and the processor's DSP type (hidden for the models that have
    /// one kind only).
    /// </summary>
    public class DSPMeterDialog : Form
    {
        private readonly Label labelDspType = new Label { AutoSize = true, Location = new Point(12, 12) };
        private readonly Label labelDsp = new Label { AutoSize = true, Location = new Point(12, 40) };
        private readonly ProgressBar barDsp = new ProgressBar { Location = new Point(120, 38), Size = new Size(200, 18) };
        private readonly Label labelDelay = new Label { AutoSize = true, Location = new Point(12, 68) };
        private readonly ProgressBar barDelay = new ProgressBar { Location = new Point(120, 66), Size = new Size(200, 18) };
        private readonly Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(245, 100) };
        /// <summary>
        /// These hold the values unclamped, so the getters return what was set even when the bar
        /// shows less.
        /// </summary>
        private double dspVal;
        private double delayVal;

        public DSPMeterDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(336, 134);
            Controls.AddRange(new Control[] { labelDspType, labelDsp, barDsp, labelDelay, barDelay, buttonOK });
            AcceptButton = buttonOK;
            // Going through the properties shows "0 %" in both labels before real values arrive.
            // The type label stays empty until DspType is set.
            DspVal = 0;
            DelayVal = 0;
        }

        public NetworkNode.DSPType DspType
        {
            get { return dspType; }
            set
            {
                dspType = value;
                // Any value other than DSPx4 reads as x1.
                labelDspType.Text = "DSP type: " + (value == NetworkNode.DSPType.DSPx4 ? "x4" : "x1");
            }
        }
        private NetworkNode.DSPType dspType;

        /// <summary>DSP use in percent.</summary>
        public double DspVal
        {
            get { return dspVal; }
            set { dspVal = value; ShowValue(labelDsp, barDsp, "DSP", value); }
        }

        /// <summary>Delay memory use in percent.</summary>
        public double DelayVal
        {
            get { return delayVal; }
            set { delayVal = value; ShowValue(labelDelay, barDelay, "Delay", value); }
        }

        public void HideDspTypeLabel()
        {
            labelDspType.Visible = false;
        }

        private static void ShowValue(Label label, ProgressBar bar, string name, double percent)
        {
            // The label shows the exact use to one decimal in the current culture, e.g. 137.25
            // gives "DSP: 137.3 %" in red. The bar's default range is 0 to 100, so the value is
            // clamped and truncated first: 137.25 gives 100, 87.9 gives 87 and -5 gives 0. A value
            // outside that range would throw.
            label.Text = name + ": " + percent.ToString("0.#") + " %";
            label.ForeColor = percent > 100 ? Color.Red : SystemColors.ControlText;
            bar.Value = (int)Math.Max(0, Math.Min(100, percent));
        }
    }
}
