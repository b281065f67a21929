/*
 * Edits a shared TemperatureValue through a numeric box and two unit lists: the box shows the
 * value in the chosen temperature unit, and a label shows the value read in the chosen speed unit.
 * ShowValues rewrites both displays from the stored value, and the updating flag stops the box's
 * own change event from writing that shown value back. A temperature unit change also goes to
 * IDEForm.Instance, while a speed unit change only redraws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The room temperature that delays in distance units use: the temperature in the chosen unit
    /// (°C or °F) and the speed of sound at it in the chosen speed unit. A change sets the
    /// program's temperature and tells the program the unit.
    /// </summary>
    public class TemperatureForm : CreatorObjectForm
    {
        /// <summary>
        /// The range is -40 to 140 in steps of 0.5 with one decimal; ShowValues clamps into it, so
        /// a stored value beyond it in the chosen unit is shown at the nearest end.
        /// </summary>
        private readonly NumericUpDown numericTemperature = new NumericUpDown { DecimalPlaces = 1, Minimum = -40, Maximum = 140, Increment = 0.5m, Location = new Point(8, 8), Width = 80 };
        private readonly ComboBox comboUnits = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(96, 8), Width = 60 };
        private readonly ComboBox comboSpeedUnits = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(96, 36), Width = 60 };
        private readonly Label labelSpeed = new Label { Location = new Point(8, 40), Width = 80 };
        private readonly TemperatureValue temperature;
        private bool updating;

        public TemperatureForm(TemperatureValue temperature, char temperatureUnits, string speedUnits)
            : base(null, true)
        {
            this.temperature = temperature;
            Text = "Temperature";
            labelTitle.Text = Text;
            comboUnits.Items.AddRange(new object[] { "°C", "°F" });
            comboSpeedUnits.Items.AddRange(new object[] { "m/s", "ft/s" });
            // Controls go into panelBody when the base form provides one, and onto the form itself
            // otherwise.
            Control body = panelBody != null ? panelBody : this;
            body.Controls.AddRange(new Control[] { numericTemperature, comboUnits, labelSpeed, comboSpeedUnits });
            ClientSize = new Size(Math.Max(ClientSize.Width, 200), Math.Max(ClientSize.Height, 130));

            // Any unit character other than C or c selects °F, and any speed string other than
            // "m/s" selects ft/s; the handlers are attached only after these selections.
            updating = true;
            comboUnits.SelectedIndex = char.ToUpperInvariant(temperatureUnits) == 'C' ? 0 : 1;
            comboSpeedUnits.SelectedIndex = speedUnits == "m/s" ? 0 : 1;
            updating = false;
            ShowValues();

            numericTemperature.ValueChanged += OnTemperatureChanged;
            comboUnits.SelectedIndexChanged += OnUnitsChanged;
            comboSpeedUnits.SelectedIndexChanged += (sender, args) => ShowValues();
        }

        private TemperatureTypes TemperatureType
        {
            get { return comboUnits.SelectedIndex == 0 ? TemperatureTypes.Celsius : TemperatureTypes.Fahrenheit; }
        }

        private void ShowValues()
        {
            updating = true;
            // Example: a stored value read as 21.26 in the chosen unit is rounded to 21.3; without
            // the updating flag this assignment would fire OnTemperatureChanged and write the
            // rounded value back.
            numericTemperature.Value = Math.Max(numericTemperature.Minimum, Math.Min(numericTemperature.Maximum, (decimal)Math.Round(temperature.GetValueTo(TemperatureType), 1)));
            TemperatureTypes speedType = comboSpeedUnits.SelectedIndex == 0 ? TemperatureTypes.MeterPerSecond : TemperatureTypes.FeetPerSecond;
            labelSpeed.Text = temperature.GetValueTo(speedType).ToString("0.0");
            updating = false;
        }

        private void OnTemperatureChanged(object sender, EventArgs args)
        {
            if (updating)
                return;
            temperature.SetValueFrom((double)numericTemperature.Value, TemperatureType);
            ShowValues();
        }

        private void OnUnitsChanged(object sender, EventArgs args)
        {
            if (updating)
                return;
            if (IDEForm.Instance != null)
                IDEForm.Instance.ProcessTemperatureUnitsChange(comboUnits.SelectedIndex == 0 ? 'C' : 'F');
            ShowValues();
        }
    }
}
