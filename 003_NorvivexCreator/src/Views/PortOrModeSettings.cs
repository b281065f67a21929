/*
 * Lets the user edit a device's serial-port settings (baud rate, bit length, parity) or choose a
 * mode, showing one of the two group boxes at a time. InitializePort fills the combo boxes from
 * the settings that IDEForm.Instance holds for a node, falling back to defaults, and
 * UploadSerialInfo reads the selections back and stores them there. The Update Mode button is
 * forwarded as the UpdateModePressed event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Net;

namespace Norvivex.Creator.Views
{
    public partial class PortOrModeSettings : UserControl
    {
        #region Properties
        /// <summary>
        /// Returns the baud rates, fastest first; with bGet115 set, 115200 goes in front, giving
        /// seven entries instead of six.
        /// </summary>
        private static IEnumerable<string> GetBaudRates(bool bGet115 = false)
        {
            var bauds = new List<string>{ "57600", "38400", "19200", "9600", "4800", "2400" };

            if (bGet115)
            {
                bauds.Insert(0, "115200");
            }
            return bauds;
        }

        /// <summary>
        /// Reading any of these selection properties needs an item selected, because SelectedItem
        /// is dereferenced directly.
        /// </summary>
        public string BaudRate
        {
            get
            {
                return ComboBoxBaudrate.SelectedItem.ToString();
            }
            set
            {
                ComboBoxBaudrate.SelectedItem = value;
            }
        }
        public string BitLength
        {
            get
            {
                return ComboBoxBitLength.SelectedItem.ToString();
            }
            set
            {
                ComboBoxBitLength.SelectedItem = value;
            }
        }
        
        /// <summary>
        /// Fills the combo boxes for this node: parity "None", 8 bits and 38400 baud are used
        /// unless IDEForm returns stored settings.
        /// </summary>
        public void InitializePort(Nodes.FlexibleNetworkTypeNode dsp)
        {
            string spData = "None";
            string spDatabitsData = "8";
            string spRateData = "38400";

            var portSettings = IDEForm.Instance.GetSerialPortSettings(dsp);
            if (portSettings != null)
            {
                spData = portSettings.ParityString;
                spDatabitsData = portSettings.BitLength.ToString();
                spRateData = portSettings.BaudRate.ToString();
            }

            // Can Frank or ESP devices use 115200 baud rate?
            var bGet115 = dsp is Frank ||
                          (dsp is ESP && ((dsp as ESP).IsRedline() || (dsp as ESP).IsInferno()));

            // The item list is rebuilt before the texts are assigned, so a stored 115200 can only
            // be selected when this node qualifies for the longer list.
            SetupBaudRate(spRateData, bGet115);

            ComboBoxBaudrate.Text = spRateData;
            ComboBoxBitLength.Text = spDatabitsData;
            ComboBoxParity.Text = spData;
        }

        /// <summary>
        /// Returns Invalid when neither radio button is checked; setting any other value clears
        /// both.
        /// </summary>
        public BetaconMode Mode
        {
            get
            {
                if (betaconRadioButton.Checked)
                {
                    return BetaconMode.Betacon;
                }
                else if (csnRadioButton.Checked)
                {
                    return BetaconMode.ControlSpace;
                }
                return BetaconMode.Invalid;
            }
            set
            {
                switch (value)
                {
                    case BetaconMode.Betacon:
                        betaconRadioButton.Checked = true;
                        break;
                    case BetaconMode.ControlSpace:
                        csnRadioButton.Checked = true;
                        break;
                    default:
                        betaconRadioButton.Checked = false;
                        csnRadioButton.Checked = false;
                        break;
                }
            }
        }

        public string Parity
        {
            get
            {
                return ComboBoxParity.SelectedItem.ToString();
            }
            set
            {
                ComboBoxParity.SelectedItem = value;
            }
        }
        #endregion
        public event System.EventHandler UpdateModePressed;

        #region Functions
        public PortOrModeSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the item list on every call, so the 115200 choice can be added or dropped each
        /// time a different node is loaded.
        /// </summary>
        public void SetupBaudRate(string baudRate, bool bGet115)
        {
            ComboBoxBaudrate.Items.Clear();
            ComboBoxBaudrate.Items.AddRange(GetBaudRates(bGet115).ToArray());
            ComboBoxBaudrate.SelectedItem = baudRate;
        }

        /// <summary>
        /// true puts the serial box in the panel and takes the mode box out; false does the
        /// reverse. The getter checks only the serial box, so it also reads true in the initial
        /// layout, where both boxes are present.
        /// </summary>
        public bool ShowPortSettings
        {
            get
            {
                return flowLayoutPanel1.Controls.Contains(SerialGroupBox);
            }
            set
            {
                UpdateVisible(modeGroupBox, !value);
                UpdateVisible(SerialGroupBox, value);
            }
        }

        /// <summary>
        /// Requires all three combo boxes to have a selection; the baud and bit-length items are
        /// numeric strings, so int.Parse accepts them.
        /// </summary>
        public void UploadSerialInfo(Nodes.FlexibleNetworkTypeNode dsp)
        {
            var spRateData = ComboBoxBaudrate.SelectedItem.ToString();
            var spDatabitsData = ComboBoxBitLength.SelectedItem.ToString();
            var spData = ComboBoxParity.SelectedItem.ToString();

            // Parity is passed as a number: "None" maps to 0, "Even" to 1 and "Odd" to 2.
            var parity = 0;
            if (spData.Equals("Even"))
            {
                parity = 1;
            }
            else if (spData.Equals("Odd"))
            {
                parity = 2;
            }
            var portSettings = new SerialPortSettingsInfo(dsp, int.Parse(spRateData), int.Parse(spDatabitsData), parity);
            IDEForm.Instance.SetSerialPortSettings(dsp, portSettings);
        }

        private void OnUpdateModePressed(object sender, System.EventArgs args)
        {
            if (this.UpdateModePressed != null)
            {
                this.UpdateModePressed(this, System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Adds or removes the control only when its membership actually changes, so repeated calls
        /// with the same flag do nothing.
        /// </summary>
        private void UpdateVisible(Control control, bool visible)
        {
            bool isInList = flowLayoutPanel1.Controls.Contains(control);
            if (visible && !isInList)
            {
                flowLayoutPanel1.Controls.Add(control);
            }
            else if (!visible && isInList)
            {
                flowLayoutPanel1.Controls.Remove(control);
            }
        }
        #endregion //Functions
    }
}
