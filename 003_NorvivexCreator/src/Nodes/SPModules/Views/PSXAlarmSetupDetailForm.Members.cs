using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The making of the alarm setup form: the designer's per-output labels gathered into arrays
    /// (index 0 is output 1) and the colours of the alarm states.
    /// </summary>
    public partial class PSXAlarmSetupDetailForm
    {
        private readonly Color offColor = Color.LightGray;
        private readonly Color offTextColor = Color.DimGray;
        private readonly Color onTextColor = Color.White;
        private readonly Color faultColor = Color.Red;
        private readonly Color normalColor = Color.Green;

        private Label[] shortCircuits;
        private Label[] gpoStatus;
        private Label[] ptVolAlarms;
        private Label[] ptLoadAlarms;
        private Label[] nomImpAlarms;
        private PSXAlarmLabel[] ptVolDetectedVaules;
        private PSXAlarmLabel[] ptVolDetectedVaulesUnit;
        private PSXAlarmLabel[] ptLoadDetectedVaules;
        private PSXAlarmLabel[] ptLoadDetectedVaulesUnit;
        private PSXAlarmLabel[] nomImpDetectedVaules;
        private PSXAlarmLabel[] nomImpDetectedVaulesUnit;
        private Button[] pilotToneGenerators;
        private bool[] anyAlarms = new bool[4];

        public PSXAlarmSetupDetailForm(PSXAlarmSetupDetail ownerNode)
            : base(ownerNode, true)
        {
            InitializeComponent();

            shortCircuits = new[] { labelShortCircuit1, labelShortCircuit2, labelShortCircuit3, labelShortCircuit4 };
            gpoStatus = new[] { labelGPOStaus1, labelGPOStaus2, labelGPOStaus3, labelGPOStaus4 };
            ptVolAlarms = new[] { labelPTVolAlarm1, labelPTVolAlarm2, labelPTVolAlarm3, labelPTVolAlarm4 };
            ptLoadAlarms = new[] { labelPTLoadAlarm1, labelPTLoadAlarm2, labelPTLoadAlarm3, labelPTLoadAlarm4 };
            nomImpAlarms = new[] { labelNomImpAlarm1, labelNomImpAlarm2, labelNomImpAlarm3, labelNomImpAlarm4 };
            ptVolDetectedVaules = new[] { labelPTVolDetectedValue1, labelPTVolDetectedValue2, labelPTVolDetectedValue3, labelPTVolDetectedValue4 };
            ptVolDetectedVaulesUnit = new[] { labelPTVolUnitDetectedValue1, labelPTVolUnitDetectedValue2, labelPTVolUnitDetectedValue3, labelPTVolUnitDetectedValue4 };
            ptLoadDetectedVaules = new[] { labelPTLoadDetectedValue1, labelPTLoadDetectedValue2, labelPTLoadDetectedValue3, labelPTLoadDetectedValue4 };
            ptLoadDetectedVaulesUnit = new[] { labelPTLoadUnitDetectedValue1, labelPTLoadUnitDetectedValue2, labelPTLoadUnitDetectedValue3, labelPTLoadUnitDetectedValue4 };
            nomImpDetectedVaules = new[] { labelNomImpDetectedValue1, labelNomImpDetectedValue2, labelNomImpDetectedValue3, labelNomImpDetectedValue4 };
            nomImpDetectedVaulesUnit = new[] { labelNomImpUnitDetectedValue1, labelNomImpUnitDetectedValue2, labelNomImpUnitDetectedValue3, labelNomImpUnitDetectedValue4 };
            pilotToneGenerators = new[] { buttonPilotToneEnableGenerator1, buttonPilotToneEnableGenerator2, buttonPilotToneEnableGenerator3, buttonPilotToneEnableGenerator4 };

            InitializeGUIComponents();
            UpdateTabControl();

            // The form shows the amplifier, the alarms as not yet reported, each generator's state
            // and the folded panels; the layout below the panels follows the shown output.
            UpdateDeviceInfo();
            InitializeAlarmIndicators();
            for (int index = 1; index <= pilotToneGenerators.Length; index++)
            {
                UpdateGeneratorButton(index);
            }
            UpdateExpandStatus();
            InitializeGPOStatusControls(GetOutputIndexFromTabPage(tabControl.SelectedIndex));
            tabControl.SelectedIndexChanged += (sender, args) => InitializeGPOStatusControls(GetOutputIndexFromTabPage(tabControl.SelectedIndex));
        }

        /// <summary>
        /// A generator switched on or off shows its state, a panel folded or unfolded moves the
        /// controls below it, and a GPO status shows in its indicator.
        /// </summary>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyChanged(sender, args);
            if (args == null || args.OwnerObject != OwnerNode || args.Property == null)
            {
                return;
            }

            Match match = Regex.Match(args.Property.Name, "^(pilotToneEnableGenerator|isExpandPTVol|isExpandPTLoad|isExpandNomImp|gpoStatus)([1-4])$");
            if (!match.Success)
            {
                return;
            }

            int index = int.Parse(match.Groups[2].Value);
            bool value = (bool)args.Property.GetValue();
            switch (match.Groups[1].Value)
            {
                case "pilotToneEnableGenerator":
                    UpdateGeneratorButton(index);
                    break;
                case "isExpandPTVol":
                    UpdatePTVolPanel(index, value);
                    break;
                case "isExpandPTLoad":
                    UpdatePTLoadPanel(index, value);
                    break;
                case "isExpandNomImp":
                    UpdateNomImpPanel(index, value);
                    break;
                default:
                    UpdateGPOStatus(index);
                    break;
            }
        }

        /// <summary>The alarm setup module the form edits.</summary>
        public PSXAlarmSetupDetail Node
        {
            get { return OwnerNode as PSXAlarmSetupDetail; }
        }
    }
}
