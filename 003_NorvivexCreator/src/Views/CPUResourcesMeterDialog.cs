/*
 * Runs the ESP's resource calculation and reports the outcome in one label. The calculation runs
 * with false when the dialog loads, and again with true when Details is clicked; both results
 * replace the same label text. A node that is not an ESP yields -1, which falls to the default
 * message.
 */
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// Whether the design of a processor fits its DSP resources: the resource calculation is run
    /// and its result shown; Details shows the DSP and delay use.
    /// </summary>
    public class CPUResourcesMeterDialog : Form
    {
        private readonly Label labelResult = new Label { AutoSize = true, Location = new Point(12, 12) };
        private readonly ESP esp;

        public CPUResourcesMeterDialog(NetworkNode dsp)
        {
            esp = dsp as ESP;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 90);
            Button buttonDetails = new Button { Text = "Details...", Location = new Point(150, 52) };
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(235, 52) };
            Controls.AddRange(new Control[] { labelResult, buttonDetails, buttonOK });
            AcceptButton = buttonOK;
            buttonDetails.Click += (sender, args) => ShowResult(esp != null ? esp.ExcecuteCalcEspResources(true) : -1);
            Load += (sender, args) => ShowResult(esp != null ? esp.ExcecuteCalcEspResources(false) : -1);
        }

        private void ShowResult(int result)
        {
            // Only 0, 2 and 3 have their own messages. Any other code, including the -1 for a
            // non-ESP node, reads as a calculation that could not be done.
            switch (result)
            {
                case 0:
                    labelResult.Text = "The design fits the processor's resources.";
                    break;
                case 2:
                    labelResult.Text = "The design uses more than 100 % of the DSP.";
                    break;
                case 3:
                    labelResult.Text = "The design uses more than 100 % of the delay memory.";
                    break;
                default:
                    labelResult.Text = "The resources could not be calculated.";
                    break;
            }
            // Red marks only the two overuse results; every other outcome uses the normal text
            // colour.
            labelResult.ForeColor = result == 2 || result == 3 ? Color.Red : SystemColors.ControlText;
        }
    }
}
