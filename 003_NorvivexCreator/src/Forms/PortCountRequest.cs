/*
 * A modal dialog asks how many input and output ports a block should have, and keeps each count
 * between 1 and MaxPortCount. The constructor reads the block's left and right port info to decide
 * which spinners appear and what values they start at. Callers show the dialog, then read
 * InputCount and OutputCount after OK. With no info or no right-hand ports, only the first spinner
 * appears, labelled as a channel count, and OutputCount then reports that spinner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Config;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// Asks for the number of inputs and outputs of a block with a variable port count, when it
    /// is put on a drawing or when its channel count changes. Only the sides that the block's
    /// definition has ports on are asked; they start at the definition's counts.
    /// </summary>
    public class PortCountRequest : Form
    {
        public const int MaxPortCount = 64;

        private readonly Label labelInput = new Label();
        private readonly Label labelOutput = new Label();
        private readonly NumericUpDown numericInput = new NumericUpDown();
        private readonly NumericUpDown numericOutput = new NumericUpDown();
        private readonly Button buttonOK = new Button();
        private readonly Button buttonCancel = new Button();

        /// <summary>
        /// Kept for OutputCount's getter, which reads the input spinner instead when this is false.
        /// </summary>
        private readonly bool hasOutputs;

        public PortCountRequest(NodeInfo nodeInfo, bool changeExisting)
        {
            // A null nodeInfo still shows the input spinner but never the output one.
            bool hasInputs = nodeInfo == null || nodeInfo.LeftPortInfo != null;
            hasOutputs = nodeInfo != null && nodeInfo.RightPortInfo != null;

            Text = changeExisting ? "Change Channel Count" : "Channel Count";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 130);

            labelInput.Text = hasOutputs ? "Number of inputs" : "Number of channels";
            labelInput.Location = new Point(14, 18);
            labelInput.AutoSize = true;
            numericInput.Location = new Point(150, 14);
            numericInput.Width = 90;
            numericInput.Minimum = 1;
            numericInput.Maximum = MaxPortCount;
            numericInput.Value = StartCount(nodeInfo != null ? nodeInfo.LeftPortInfo : null);

            labelOutput.Text = "Number of outputs";
            labelOutput.Location = new Point(14, 52);
            labelOutput.AutoSize = true;
            numericOutput.Location = new Point(150, 48);
            numericOutput.Width = 90;
            numericOutput.Minimum = 1;
            numericOutput.Maximum = MaxPortCount;
            numericOutput.Value = StartCount(nodeInfo != null ? nodeInfo.RightPortInfo : null);

            // Hidden spinners keep their start values, and the OutputCount setter still writes the
            // hidden output spinner.
            labelInput.Visible = numericInput.Visible = hasInputs;
            labelOutput.Visible = numericOutput.Visible = hasOutputs;

            buttonOK.Text = "OK";
            // Once DialogResult is set, clicking a button closes the modal dialog with that
            // result; Enter and Escape press the buttons through AcceptButton and CancelButton.
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(84, 92);
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(168, 92);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;

            Controls.AddRange(new Control[] { labelInput, numericInput, labelOutput, numericOutput, buttonOK, buttonCancel });
        }

        private static decimal StartCount(PortInfo info)
        {
            // Clamps the definition's count into the spinners' range so that setting Value cannot
            // throw. A count of 80 gives 64, 0 gives 1, and a side without port info starts at 1.
            return info != null ? Math.Min(MaxPortCount, Math.Max(1, info.Count)) : 1;
        }

        public int InputCount
        {
            get { return (int)numericInput.Value; }
            // Clamped for the same reason, so a value of 100 is stored as 64.
            set { numericInput.Value = Math.Min(MaxPortCount, Math.Max(1, value)); }
        }

        /// <summary>The number of outputs; of a block with ports on one side only (a USB Tx stream), the one count asked.</summary>
        public int OutputCount
        {
            // With no outputs, the one visible spinner answers both counts, so a block given 4
            // channels reports 4 here as well.
            get { return (int)(hasOutputs ? numericOutput.Value : numericInput.Value); }
            set { numericOutput.Value = Math.Min(MaxPortCount, Math.Max(1, value)); }
        }

        /// <summary>
        /// Only the input row can be moved; the output row and the buttons stay where the
        /// constructor placed them.
        /// </summary>
        public void SetLabelInputLocation(int x, int y)
        {
            labelInput.Location = new Point(x, y);
        }

        public void SetSpinnerInputLocation(int x, int y)
        {
            numericInput.Location = new Point(x, y);
        }
    }
}
