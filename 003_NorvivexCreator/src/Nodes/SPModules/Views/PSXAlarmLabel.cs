using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// A label of the alarm setup form that shows what the amplifier detected on an output: the
    /// value itself (IsDetectedValue), or the unit beside it, volts for the pilot tone voltage
    /// (IsPtVoltage) and ohms else. While no value came (offline) both show the text given.
    /// </summary>
    public class PSXAlarmLabel : Label
    {
        private string detectedValue = string.Empty;

        public bool IsDetectedValue { get; set; }

        public bool IsPtVoltage { get; set; }

        public string DetectedValue
        {
            get { return detectedValue; }
            set
            {
                detectedValue = value ?? string.Empty;
                double number;
                bool isNumber = double.TryParse(detectedValue, out number);
                if (IsDetectedValue || !isNumber)
                    Text = detectedValue;
                else
                    Text = IsPtVoltage ? "V" : "\u03A9";
            }
        }
    }
}
