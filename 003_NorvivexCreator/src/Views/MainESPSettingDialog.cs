/*
 * Lets the user pick the main processor. Labels are added in array order, so a list index equals
 * an array index, and the current main one is preselected. OK sets IsMainESP true on the chosen
 * processor and false on every other.
 */
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// Chooses the main processor of the project among the processors offered: OK makes the
    /// chosen one the main one and the others not.
    /// </summary>
    public class MainESPSettingDialog : Form
    {
        private readonly ListBox listDsps = new ListBox { Dock = DockStyle.Fill };
        private readonly NetworkNode[] dsps;

        public MainESPSettingDialog(NetworkNode[] dspArray)
        {
            // A null array becomes empty, giving an empty list and making OK change nothing.
            dsps = dspArray ?? new NetworkNode[0];
            Text = "Set Main Processor";
            Size = new Size(320, 300);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            foreach (NetworkNode dsp in dsps)
            {
                listDsps.Items.Add(dsp.LabelString);
                // If several are flagged, the last of them stays selected.
                if (dsp.IsMainESP)
                    listDsps.SelectedIndex = listDsps.Items.Count - 1;
            }
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);
            Controls.Add(listDsps);
            Controls.Add(buttons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            // Click runs before the DialogResult closes the form, so the flags are set from the
            // selection still shown.
            buttonOK.Click += (sender, args) => SetMainESP(listDsps.SelectedIndex);
        }

        private void SetMainESP(int index)
        {
            if (index < 0)
                return;
            // For three processors and index 1, the flags become false, true, false.
            for (int i = 0; i < dsps.Length; i++)
                dsps[i].IsMainESP = i == index;
        }
    }
}
