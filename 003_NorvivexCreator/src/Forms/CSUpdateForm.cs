/*
 * Builds a fixed dialog for one Gonzo block, where a firmware file path is chosen with Browse or
 * typed in, and Update sends it. UpdateFirmware checks that the file exists and opens a progress
 * window. It then hands the file and window to FirmwareUpdateManager.UploadFwFile, closes the
 * progress window whatever happens, and writes either success or the warning into the result
 * label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Net.Firmware;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// Updates the firmware of an amplifier connected over USB: a firmware file is chosen and
    /// sent by the firmware update manager while a progress window shows the transfer; the
    /// result is shown in the form.
    /// </summary>
    public class CSUpdateForm : Form
    {
        private readonly TextBox textFile = new TextBox { Location = new Point(12, 12), Width = 300 };
        private readonly Button buttonBrowse = new Button { Text = "Browse...", Location = new Point(318, 10) };
        private readonly Button buttonUpdate = new Button { Text = "Update", Location = new Point(318, 44) };
        private readonly Label labelResult = new Label { Location = new Point(12, 48), Size = new Size(300, 40) };

        public CSUpdateForm(Gonzo gonzo)
        {
            OwnerGonzo = gonzo;
            // gonzo must not be null, since its LabelString is read at once.
            Text = "Update Firmware - " + gonzo.LabelString;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(408, 96);
            Controls.AddRange(new Control[] { textFile, buttonBrowse, buttonUpdate, labelResult });
            buttonBrowse.Click += (sender, args) => ChooseFile();
            buttonUpdate.Click += (sender, args) => UpdateFirmware();
        }

        public Gonzo OwnerGonzo { get; private set; }

        private void ChooseFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Firmware files (*.bin;*.hex)|*.bin;*.hex|All files (*.*)|*.*", RestoreDirectory = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    textFile.Text = dialog.FileName;
            }
        }

        private void UpdateFirmware()
        {
            // This also catches an empty box, because File.Exists is false for an empty or invalid
            // path; nothing is sent then.
            if (!System.IO.File.Exists(textFile.Text))
            {
                labelResult.Text = "Choose a firmware file.";
                return;
            }
            ProgressBarWindow progress = new ProgressBarWindow();
            progress.SetTitle("Firmware Update for " + OwnerGonzo.LabelString);
            // The upload below starts only after this call returns, and it receives the same
            // window so it can report progress.
            progress.ShowDialog(this, true);
            bool updated;
            string warning;
            try
            {
                updated = FirmwareUpdateManager.Instance.UploadFwFile(OwnerGonzo, textFile.Text, progress, out warning);
            }
            catch (Exception ex)
            {
                updated = false;
                warning = ex.Message;
            }
            finally
            {
                progress.DoClose();
            }
            // The warning is appended only on failure; on success it is not shown even if the
            // upload set it.
            labelResult.Text = updated ? "The firmware was updated." : "The firmware was not updated. " + warning;
        }
    }
}
