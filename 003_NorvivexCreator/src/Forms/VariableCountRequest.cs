using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// Asks for one count: the channels of a card stream, an echo canceller, a logic or audio
    /// route, with a message and a spinner that the caller places and limits; or, after
    /// ConfigurePresets, one of a few named choices (the bands of a speaker EQ) whose value is
    /// the count.
    /// </summary>
    public class VariableCountRequest : Form
    {
        /// <summary>A named choice and the count it stands for.</summary>
        public class Preset
        {
            public string Label { get; set; }
            public int Value { get; set; }

            public override string ToString()
            {
                return Label;
            }
        }

        private readonly Label labelMessage = new Label();
        private readonly NumericUpDown numericCount = new NumericUpDown();
        private readonly ComboBox comboPresets = new ComboBox();
        private readonly Button buttonOK = new Button();
        private readonly Button buttonCancel = new Button();

        public VariableCountRequest()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 110);

            labelMessage.AutoSize = true;
            labelMessage.Location = new Point(14, 32);
            numericCount.Location = new Point(135, 28);
            numericCount.Width = 90;
            numericCount.Minimum = 1;

            comboPresets.DropDownStyle = ComboBoxStyle.DropDownList;
            comboPresets.Location = new Point(14, 28);
            comboPresets.Width = 211;
            comboPresets.Visible = false;

            buttonOK.Text = "OK";
            buttonOK.DialogResult = DialogResult.OK;
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            PlaceButtons();

            Controls.AddRange(new Control[] { labelMessage, numericCount, comboPresets, buttonOK, buttonCancel });
        }

        /// <summary>The chosen count: the spinner's value, or the chosen preset's value.</summary>
        public int GetCount
        {
            get
            {
                if (comboPresets.Visible && comboPresets.SelectedItem is Preset preset)
                    return preset.Value;
                return (int)numericCount.Value;
            }
        }

        public void SetMessage(string message)
        {
            labelMessage.Text = message;
        }

        public void SetLabelLocation(int x, int y)
        {
            labelMessage.Location = new Point(x, y);
        }

        public void SetSpinnerLocation(int x, int y)
        {
            numericCount.Location = new Point(x, y);
        }

        /// <summary>The spinner's range and its starting value (kept inside the range).</summary>
        public void SetSpinnerNumeric(decimal minimum, decimal maximum, decimal value)
        {
            numericCount.Minimum = minimum;
            numericCount.Maximum = Math.Max(minimum, maximum);
            numericCount.Value = Math.Min(numericCount.Maximum, Math.Max(numericCount.Minimum, value));
        }

        public void SetDialogWidth(int width)
        {
            ClientSize = new Size(width, ClientSize.Height);
            PlaceButtons();
        }

        /// <summary>Offers the presets instead of the spinner; the first is chosen.</summary>
        public void ConfigurePresets(Preset[] presets)
        {
            comboPresets.Items.Clear();
            if (presets == null || presets.Length == 0)
            {
                comboPresets.Visible = false;
                numericCount.Visible = true;
                return;
            }
            comboPresets.Items.AddRange(presets);
            comboPresets.SelectedIndex = 0;
            comboPresets.Visible = true;
            numericCount.Visible = false;
            labelMessage.Visible = false;
        }

        private void PlaceButtons()
        {
            buttonCancel.Location = new Point(ClientSize.Width - buttonCancel.Width - 12, ClientSize.Height - buttonCancel.Height - 12);
            buttonOK.Location = new Point(buttonCancel.Left - buttonOK.Width - 8, buttonCancel.Top);
        }
    }
}
