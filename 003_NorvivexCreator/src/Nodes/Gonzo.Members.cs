using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Northwoods.Go;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Views;
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The fields, property names, layout constants and small helpers of the amplifier node that
    /// its other pieces use: the signal chain blocks found by ConstructSpKernel, the open forms,
    /// the alarm and fault state, and the output outlines.
    /// </summary>
    public partial class Gonzo : NetworkNode
    {
        #region Property names
        public const string PROP_STANDBY_INTENT = "standbyIntent";
        public const string PROP_OUTPUT_MUTE_ALL = "outputMuteAll";
        public const string PROP_LOZ_SPEAKER_MODE = "lozSpeakerMode";
        public const string PROP_GLOBAL_OUT = "globalOut";
        public const string PROP_DIGITAL_RANGE = "digitalRange";
        public const string PROP_DIGITAL_SENSITIVITY = "digitalSensitivity";
        public const string PROP_DIGITAL_TRIM = "digitalTrim";
        public const string PROP_ANALOG_SENSITIVITY = "analogSensitivity";
        public const string PROP_ANALOG_TRIM = "analogTrim";
        public const string PROP_SUBSCRIPTION = "subscription";
        public const string PROP_DEVICE_INDEX = "deviceIndex";
        public const string PROP_2OHM_OPTIMIZED = "twoOhmOptimized";
        public const string PROP_MUTE_POLARITY = "mutePolarity";
        public const string PROP_PANEL_LOCK_ENABLED = "panelLockEnabled";
        public const string PROP_LOCK_DIGIT = "lockDigit";
        public const string PROP_AUTO_STANDBY_ENABLED = "autoStandbyEnabled";
        public const string PROP_AUTO_STANDBY_DEBOUNCE = "autoStandbyDebounce";
        public const string PROP_AUTO_STANDBY_THRESHOLD = "autoStandbyThreshold";
        public const string PROP_AUTO_STANDBY_TIMEOUT = "autoStandbyTimeout";
        public const string PROP_AUTO_STANDBY_MASK = "autoStandbyMask";
        // Summit-D names its output configs "output{n}Config" (see GetOutputConfigPropName).
        public const string PROP_OUTPUT1_CONFIG = "output1Config";
        public const string PROP_OUTPUT2_CONFIG = "output2Config";
        public const string PROP_OUTPUT3_CONFIG = "output3Config";
        public const string PROP_OUTPUT4_CONFIG = "output4Config";
        #endregion

        #region Constants
        // PowerShare-X discovery over UDP, as the scanner does it.
        private const int PSX_UDP_PORT = 12345;
        private const string MSG_TYPE_DISCOVERY_REQ = "DISCOVERYREQ";
        private const string MSG_TYPE_DISCOVERY_RES = "DISCOVERYRESP";

        // Lowest serial (control) port number a PowerShare-X accepts offline: the first port
        // outside the well-known range.
        private const int PSX_SERIALPORT = 1024;

        // Alarm log entries asked of a PowerShare-X after its log is erased.
        private const int RECEIVE_LOG_NUM = 100;

        // Largest project file a Summit-D or PowerShare-X takes (other models take 640 KiB).
        private const long SummitDMaxUploadSize = 512 * 1024;

        // Blocks a PowerShare-X row holds after its input (see GetMaxBlockIndex).
        private const int MAX_BLOCK_INDEX_PSX = 8;

        // A PowerShare-X firmware file is uploaded under the device family's own file prefix.
        private const string ACTUAL_FIRMWARE_PREFIX = "psx1204d-2404d-4804d_";

        // The composite view lays blocks on a 144 x 64 grid from the first input at (16, 64), so
        // outputs sit in the column after the last block of a full row: column 9 on PowerMatch,
        // 8 on Summit-D and in PowerShare-X FIR mode, 7 on PowerShare-X otherwise.
        private static readonly PointF BASE_LOCATION_OUTPUT = new PointF(16 + 144 * 9, 64);
        private static readonly PointF SUMMITD_BASE_LOCATION_OUTPUT = new PointF(16 + 144 * 8, 64);
        private static readonly PointF PSX_BASE_LOCATION_OUTPUT_FIR = new PointF(16 + 144 * 8, 64);
        private static readonly PointF PSX_BASE_LOCATION_OUTPUT = new PointF(16 + 144 * 7, 64);
        private const float BASE_HEIGHT_IONODE = 64;

        private static readonly Color PowerOnColor = Color.LimeGreen;
        private static readonly Color PowerOffColor = Color.DarkGray;
        // Chain colours as the expansion cards use them (inputs green, outputs gold); shared blocks
        // use the enabled block colour of the signal processing modules.
        private static readonly Color InChainColor = Color.LawnGreen;
        private static readonly Color OutChainColor = Color.Gold;
        private static readonly Color EnabledBlockColor = Color.LightSteelBlue;

        private static readonly Pen solidPen = new Pen(Color.Black, 1);
        #endregion

        /// <summary>The product line of the amplifier.</summary>
        private enum ProductTypes
        {
            PM,
            PSD,
            PSX,
        }

        #region Signal chain blocks (set by ConstructSpKernel)
        public Input[] gonzoInput = new Input[0];
        public Output[] gonzoOutput = new Output[0];
        public DriverProtection[] gonzoDriverProtect = new DriverProtection[0];
        public HybridSpeakerEQ[] gonzoSpeakerPEQ = new HybridSpeakerEQ[0];
        public Crossover[] gonzoCrossover = new Crossover[0];
        public Delay[] gonzoDelay = new Delay[0];
        public ParametricEQ[] gonzoPEQ = new ParametricEQ[0];
        public ArrayEQ[] gonzoArrayEQ = new ArrayEQ[0];
        public FIR[] gonzoFIR = new FIR[0];
        public BackupStrategy backupStrategy;
        public SGenerator signalGenerator;
        public SummingMixer summingMixer;
        public PSXAlarmSetupDetail alarmSetupDetail;
        public MatrixMixer matrixMixer;
        public GlobalSettings globalSettings;
        private NetworkNode.OutputConfigType[] _outputConfigList;
        #endregion

        #region Forms
        private LoadMonitorForm _loadMonitorForm;
        private AlarmLogForm _alarmLogForm;
        private AutoStandbyForm _autoStandbyForm;
        private FaultOutputForm _faultOutputForm;
        private PSXAlarmSetupDetailForm _psxAlarmSetupDetailForm;
        private Form _inputCompositeForm;
        private GonzoOutputForm _outputCompositeForm;
        private Point miniFormLocation;

        public Form InputCompositeForm
        {
            get { return _inputCompositeForm; }
            set { _inputCompositeForm = value; }
        }

        public GonzoOutputForm OutputCompositeForm
        {
            get { return _outputCompositeForm; }
            set { _outputCompositeForm = value; }
        }

        private GonzoSystemStatusForm _systemStatusForm;

        /// <summary>The system status form while it is open, else null.</summary>
        public GonzoSystemStatusForm GonzoSystemStatusForm
        {
            get { return _systemStatusForm != null && !_systemStatusForm.IsDisposed ? _systemStatusForm : null; }
        }

        /// <summary>
        /// In system monitor mode (where the fault bundles fill it) the amplifier's system status
        /// form is shown, made again once it was closed.
        /// </summary>
        private void ShowSystemStatusForm()
        {
            if (!IDEForm.Instance.IsSystemMonitorMode)
                return;
            if (GonzoSystemStatusForm == null)
                _systemStatusForm = new GonzoSystemStatusForm(this);
            _systemStatusForm.Show(IDEForm.Instance);
        }

        /// <summary>A closed form is disposed and forgotten, so the next open builds a new one.</summary>
        private void OnCompositeFormClosed(object sender, EventArgs args)
        {
            var form = sender as Form;
            if (form == null)
                return;

            if (!form.IsDisposed)
                form.Dispose();

            if (form == _loadMonitorForm)
                _loadMonitorForm = null;
            else if (form == _alarmLogForm)
                _alarmLogForm = null;
            else if (form == _autoStandbyForm)
                _autoStandbyForm = null;
            else if (form == _faultOutputForm)
                _faultOutputForm = null;
            else if (form == _inputCompositeForm)
                _inputCompositeForm = null;
            else if (form == _outputCompositeForm)
                _outputCompositeForm = null;
        }
        #endregion

        #region Alarm, fault and status state
        private bool _deviceAlarmState;
        private bool[] _advancedAlarmState = new bool[0];
        private string _alarmLogString = string.Empty;
        private bool _alarmsModified;
        // Per amplifier channel (up to eight): thermal stress and the three advanced alarms.
        private bool[] _thermalStressArray = new bool[8];
        private bool[] _ptVoltageArray = new bool[8];
        private bool[] _ptLoadArray = new bool[8];
        private bool[] _nomImpArray = new bool[8];
        private bool[] faultArray = new bool[200];
        private byte[] faultByteArray = new byte[25];
        private bool[] limitArray = new bool[8];
        private bool[] clipArray = new bool[8];
        private int bundleCountReceived;

        private Color _faultColor = Color.DarkGray;
        private Color _clipColor = Color.DarkGray;
        private Color _limitColor = Color.DarkGray;
        private Color _standbyColor = Color.DarkGray;
        private Color _signalColor = Color.DarkGray;
        private bool isInAutoStandby;

        public event EventHandler DeviceAlarmStateChanged;
        public event EventHandler OutputConfigChanged;
        public event EventHandler GoOnlineUSB;
        public event EventHandler<ActivePriorityChangeEventArgs> ActivePriorityChanged;

        /// <summary>
        /// Clears the amplifier's alarm state: with sendToDevice the device is told to clear its
        /// alarms too; with clearIndicators the alarm indicators of the open forms go dark.
        /// </summary>
        public void ClearAlarms(bool sendToDevice, bool clearIndicators)
        {
            if (sendToDevice)
            {
                SendClearAlarms();
            }

            clearFaultArray();
            Array.Clear(_thermalStressArray, 0, _thermalStressArray.Length);
            Array.Clear(_ptVoltageArray, 0, _ptVoltageArray.Length);
            Array.Clear(_ptLoadArray, 0, _ptLoadArray.Length);
            Array.Clear(_nomImpArray, 0, _nomImpArray.Length);
            DeviceAlarmState = false;
            AdvancedAlarmState = new bool[_advancedAlarmState.Length];

            if (!clearIndicators)
                return;

            (NodeForm as GonzoForm)?.ClearAlarmIndicators();
            (NodeForm as GonzoShortForm)?.ClearAlarmIndicators();
            OutputCompositeForm?.ClearAlarmIndicators();
            AlarmLogForm?.ClearAlarmIndicators();
        }

        /// <summary>A log line's time stamp, in the 17 characters the device writes: "HH:mm:ss,MM/dd/yy".</summary>
        private static string getTimeStamp(DateTime time)
        {
            return time.ToString("HH:mm:ss,MM/dd/yy", System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion

        #region Device and connection state
        private ProductTypes _product
        {
            get
            {
                switch (DeviceType)
                {
                    case DeviceTypes.PS404D:
                    case DeviceTypes.PS604D:
                        return ProductTypes.PSD;
                    case DeviceTypes.PSX1204D:
                    case DeviceTypes.PSX2404D:
                    case DeviceTypes.PSX4804D:
                        return ProductTypes.PSX;
                    default:
                        return ProductTypes.PM;
                }
            }
        }

        // The IP (networked) mode byte of the device: 0x05 for the Summit-D and PowerShare-X
        // lines, which are reached over IP only.
        private int _ipMode
        {
            get { return _product == ProductTypes.PM ? 0x00 : 0x05; }
        }

        private DeviceTypes deviceType;
        private bool _isDeviceTypeSet;

        /// <summary>
        /// The device type set from a scan or a copy; until then the type that the node's type
        /// number stands for (see GetTypeNumberFromDeviceType).
        /// </summary>
        public override DeviceTypes DeviceType
        {
            get
            {
                if (_isDeviceTypeSet)
                    return deviceType;

                switch (TypeNumber)
                {
                    case 0: return DeviceTypes.PM8500;
                    case 1: return DeviceTypes.PM4500;
                    case 2: return DeviceTypes.GONZO8x8;
                    case 3: return DeviceTypes.GONZO4x4;
                    case 4: return DeviceTypes.PS604D;
                    case 5: return DeviceTypes.PS404D;
                    case 6: return DeviceTypes.PSX1204D;
                    case 7: return DeviceTypes.PSX2404D;
                    case 8: return DeviceTypes.PSX4804D;
                }
                return DeviceTypes.GONZO8x8;
            }
            protected set
            {
                deviceType = value;
                _isDeviceTypeSet = true;
            }
        }

        /// <summary>Whether the amplifier has the 2-ohm optimised output mode (its definition holds the property).</summary>
        public bool Supports2Ohm
        {
            get { return TryGetProperty(PROP_2OHM_OPTIMIZED, out _); }
        }

        public NetworkNode.GlobalOutType GlobalOut
        {
            get { return (NetworkNode.GlobalOutType)this[PROP_GLOBAL_OUT]; }
        }

        /// <summary>The host of the PowerShare-X proxy that relays this device ("localhost" when it runs here).</summary>
        public string ProxyHost { get; set; } = string.Empty;

        private string LocalApplicationDataPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Norvivex Professional\ControlSpace\"; }
        }

        public bool SetCardAfterBringUp { get; set; }
        public NetworkNode.DigitalCardType CardTypeAfterBringUp { get; set; }
        public bool ContainsAnomalyBlock { get; set; }

        private ExpansionCard dummyExpansionCard;
        private bool awaitingSubscriptionsSetUp;
        private bool restoreAfterUSBDisconnect;
        private int restorationDeviceIndex;
        private bool reconfigureBusy;
        private bool _loadDefaultConfig;
        private Ping ping;
        private bool isPingValid;
        #endregion

        #region IO ports and port numbers
        /// <summary>
        /// Keeps an IO port that is found again in its slot: with keepBinding its IO node stays,
        /// otherwise the card in the slot changed and the port gets a new IO node of the slot's
        /// card type. Either way the port is taken out of targetPorts, so the prune that follows
        /// leaves it alone.
        /// </summary>
        private void UpdatePortBindings(bool keepBinding, NodePortCollection targetPorts, NodePort port, PortInfo portInfo, PortCountInfo portCountInfo)
        {
            if (!keepBinding)
            {
                if (CompositeView != null && CompositeView.GraphDoc != null && port.IONode != null)
                {
                    CompositeView.GraphDoc.Remove(port.IONode);
                }
                port.IONode = CreateIONode(portInfo, portCountInfo.Type);
            }
            targetPorts.Remove(port);
        }

        /// <summary>Takes a port off the node with its label and its IO node in the composite view.</summary>
        private void RemovePort(NodePortCollection targetPorts, NodePort port)
        {
            targetPorts.Remove(port);
            if (port.Label != null)
            {
                Remove(port.Label);
            }
            Remove(port);
            if (CompositeView != null && CompositeView.GraphDoc != null && port.IONode != null)
            {
                CompositeView.GraphDoc.Remove(port.IONode);
            }
        }

        /// <summary>
        /// Gives this PowerShare-X the first IP port and serial port numbers, from its own
        /// upward, that no other PowerShare-X of the project uses.
        /// </summary>
        public void InitializePortNumber()
        {
            int ipPort = Convert.ToInt32(GetPropertyValue(PROP_IP_PORT));
            while (IDEForm.Instance.GetPsxWithDuplicatePorts(ipPort).Any(psx => psx != this))
            {
                ipPort++;
            }
            SetPropertyValue(PROP_IP_PORT, ipPort);

            int serialPort = Math.Max(Convert.ToInt32(GetPropertyValue(PROP_SERIAL_PORT_NUMBER)), PSX_SERIALPORT);
            while (IDEForm.Instance.GetPsxWithDuplicateSerialPorts(serialPort).Any(psx => psx != this))
            {
                serialPort++;
            }
            SetPropertyValue(PROP_SERIAL_PORT_NUMBER, serialPort);
        }
        #endregion

        /// <summary>
        /// Makes each channel's first-ranked source its active one again (as an offline change of
        /// the first rank does) and tells the listeners.
        /// </summary>
        public void ResetBackupStrategyPriorityTypes()
        {
            if (backupStrategy == null)
                return;

            for (int role = 1; role <= NumChannels; role++)
            {
                if (!backupStrategy.TryGetProperty($"priority{role}_1", out Properties.CreatorProperty activeProp))
                    continue;

                var priority = (BackupStrategy.PriorityType)activeProp.Value;
                backupStrategy.SetActivePriority(role, priority);
                ActivePriorityChanged?.Invoke(this, new ActivePriorityChangeEventArgs(role, priority));
            }
        }

        /// <summary>
        /// The PowerShare-X entry of [IP_ADDRESS_TABLE], after the shared table: its netlist ID and
        /// address with the monitor (ME), IP (MA) and serial (IP) ports, the keys that
        /// DeserializeNetListForIpAddressTable reads back.
        /// </summary>
        public string SerializeNetListForIpAddressTable()
        {
            return "{" + NetlistID + "," + IPAddress +
                   ",ME=" + LevelMonitorPort +
                   ",MA=" + IPPort +
                   ",IP=" + SerialPortNumber + "};";
        }

        /// <summary>Whether the amplifier has been disposed (removed from the project).</summary>
        public bool IsDisposed { get; private set; }

        public override void Dispose()
        {
            base.Dispose();
            IsDisposed = true;
        }

        #region Composite forms and state kept for the project file
        /// <summary>Shows the amplifier's input form (all inputs in one window), building it when needed.</summary>
        public void ShowCompositeInputForm()
        {
            if (!CanOpen())
                return;

            if (_inputCompositeForm == null || _inputCompositeForm.IsDisposed)
            {
                _inputCompositeForm = new GonzoInputForm(this) { Owner = IDEForm.Instance };
                _inputCompositeForm.Closed += OnCompositeFormClosed;
            }
            AnyCompositeFormsOpen = true;
            _inputCompositeForm.Show();
            _inputCompositeForm.Activate();
        }

        /// <summary>Shows the amplifier's output form (all outputs in one window), building it when needed.</summary>
        public void ShowCompositeOutputForm()
        {
            if (!CanOpen())
                return;

            if (_outputCompositeForm == null || _outputCompositeForm.IsDisposed)
            {
                _outputCompositeForm = new GonzoOutputForm(this) { Owner = IDEForm.Instance };
                _outputCompositeForm.Closed += OnCompositeFormClosed;
            }
            AnyCompositeFormsOpen = true;
            _outputCompositeForm.Show();
            _outputCompositeForm.Activate();
        }

        /// <summary>Set while the backup strategy block's form is open.</summary>
        public bool BackupStrategyFormOpen { get; set; }

        /// <summary>Set when the speaker EQ file on the device is to be updated with the firmware.</summary>
        public bool NeedsEQUpdate { get; set; }

        /// <summary>Set while a project file is read whose summing mixer links are to be rewired.</summary>
        public bool patchSummingMixerWiring { get; set; }

        // Reference load sweeps by IO slot: double[] curves, or ImpedanceDataForPsx on PowerShare-X.
        private object[] sweepData;

        public bool hasSweepData()
        {
            return sweepData != null && sweepData.Any(data => data != null);
        }

        public bool hasSweepData(int slotIndex)
        {
            return GetSweepData(slotIndex) != null;
        }

        public object GetSweepData(int slotIndex)
        {
            if (sweepData == null || slotIndex < 0 || slotIndex >= sweepData.Length)
                return null;
            return sweepData[slotIndex];
        }

        public void SetSweepData(int slotIndex, object data)
        {
            if (sweepData == null)
                sweepData = new object[IO_SLOT_COUNT];
            if (slotIndex < 0 || slotIndex >= sweepData.Length)
                return;
            sweepData[slotIndex] = data;
        }
        #endregion

        #region NetworkNode members of the amplifier
        // The amplifier's digital card slots take the PowerMatch ESPLink and AmpLink cards.
        public override IOCardType DefaultADATCardTypeIn
        {
            get { return IOCardType.PMESPLINK; }
        }

        public override IOCardType DefaultAmpLinkCardType
        {
            get { return IOCardType.PMAMPLINK; }
        }

        public override IOCardType DefaultEspLinkCardType
        {
            get { return IOCardType.PMESPLINK; }
        }

        /// <summary>Amplifiers are matched and checked by the scan itself, so a matched one is always kept.</summary>
        public override bool ResolveFailedDevice(ScanInfo scanInfo, bool fromGoOnline, bool fromBetaconScan, int increment)
        {
            return true;
        }

        /// <summary>Amplifier outputs can be bridged or paralleled, so the netlist carries [OUTPUT_CONFIGURATION].</summary>
        protected override bool UsesOutputConfig()
        {
            return true;
        }

        /// <summary>The amplifier holds no message terminals, so it has no trigger links of its own.</summary>
        protected override bool HasTriggers()
        {
            return false;
        }

        /// <summary>The amplifier takes the project's address table.</summary>
        protected override bool OverrideIPTable()
        {
            return false;
        }

        /// <summary>The amplifier adds nothing to [MISC] beyond the SELF_ID and PASSWORD lines.</summary>
        protected override string SerializeNetListForMisc()
        {
            return string.Empty;
        }

        /// <summary>An amplifier loads its netlist without extra settling time.</summary>
        public override int CalcNetlistLoadWait()
        {
            return 0;
        }

        /// <summary>Amplifiers are not asked for netlist errors; they report none.</summary>
        public override bool HasNetListError()
        {
            return false;
        }

        /// <summary>Writes this amplifier's netlist to a file. False when it cannot be written.</summary>
        protected override bool CreateNetListFileForDSP(string fileName)
        {
            try
            {
                System.IO.File.WriteAllText(fileName, SerializeNetList(Properties));
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return false;
            }
        }

        public override bool UploadFwFile(string fwPath, ProgressBarWindow progressBar, out string warning)
        {
            return UploadStandardFwFile(fwPath, progressBar, out warning);
        }

        /// <summary>
        /// The hardware manager shows the amplifier's address (the unknown-version text while the
        /// address is in limbo) and whether it is DHCP or static.
        /// </summary>
        public override NetworkDevice.DhcpDisplayConfiguration GetDhcpDisplayConfiguration()
        {
            return new NetworkDevice.DhcpDisplayConfiguration(ToDisplayString(NetworkType), IpInLimbo ? UnkownFirmVersion : IPAddress);
        }

        /// <summary>Blinks the device: a PowerShare-X through its API, others with a wink request.</summary>
        public override void SendWinkReq()
        {
            if (IsPowerShareX)
            {
                BlinkPsxDevice();
                return;
            }

            if (!IsConnected)
                return;

            Address from = new Address(TargetType.CREATOR, 0);
            Address to = new Address(GetMyTargetType(), this.HardwareID);
            ActionMessage message = new ActionMessage(from, to, Command.WinkReq);
            ActionMessage resp = this.Communicator.SendMessage(message);

            if (message.Command.NeedsResponse)
            {
                if (resp == null)
                    throw new Exception();
                if (resp.Command.IsError)
                    throw new Exception(resp.Command.ErrorMessage);
            }
        }

        protected override void OnShowDebugLog(object sender, EventArgs args)
        {
            ShowLogWindow(GetDebugLog(), false);
        }

        protected override void OnDownloadSystemLog(object sender, EventArgs args)
        {
            ShowLogWindow(GetSystemLog(), false);
        }

        protected override void OnShowSerialLog(object sender, EventArgs args)
        {
            ShowLogWindow(GetSerialLog(), true);
        }

        /// <summary>Shows a device log with the device label in the title; an empty log only when showEmpty.</summary>
        private void ShowLogWindow(string log, bool showEmpty)
        {
            DebugWindow debugWindow = new DebugWindow();
            debugWindow.Text = debugWindow.Text + " [\"" + LabelString + "\"]";
            debugWindow.DebugString = log;
            if (showEmpty || debugWindow.DebugString.Length > 0)
                debugWindow.Show();
        }

        /// <summary>The amplifier counts as having composite forms open while any of its composite windows is alive.</summary>
        public override void SetCompositeFormState()
        {
            AnyCompositeFormsOpen = IsFormAlive(_inputCompositeForm) || IsFormAlive(_outputCompositeForm) ||
                                    IsFormAlive(_loadMonitorForm) || IsFormAlive(_faultOutputForm) ||
                                    IsFormAlive(_autoStandbyForm) || IsFormAlive(_alarmLogForm);
        }

        private static bool IsFormAlive(Form form)
        {
            return form != null && !form.IsDisposed;
        }

        public override void dumpCompositeFormState()
        {
            ApplicationLog.Debug("\n" + this.LabelString + " Composite Form State");
            ApplicationLog.Debug("Input: " + formStatus(_inputCompositeForm));
            ApplicationLog.Debug("Output: " + formStatus(_outputCompositeForm));
            ApplicationLog.Debug("Load Monitor: " + formStatus(_loadMonitorForm));
            ApplicationLog.Debug("Fault Output: " + formStatus(_faultOutputForm));
            ApplicationLog.Debug("Auto Standby: " + formStatus(_autoStandbyForm));
            ApplicationLog.Debug("Alarm Log: " + formStatus(_alarmLogForm));
        }

        /// <summary>Amplifiers have no variable analog cards.</summary>
        public override void OnInitializeESPModulesInfoResolver(ESPModulesInfo info, out int analogSlots, out bool usesVariableAnalog)
        {
            analogSlots = 0;
            usesVariableAnalog = false;
        }

        /// <summary>
        /// Reads one entry of a design read back from the device. A slot entry is the one that
        /// SerializeNetListForIOSlots writes: the labels of the IO nodes of two slots, sorted by
        /// pin, and after the card type one "{...}" value per node. Any other entry goes to the
        /// node with its ID.
        /// </summary>
        public override void SetESPModulesInfo(NetInfoIterator info, int analogSlots, bool usesVariableAnalog)
        {
            if (info.NodeName.StartsWith(SlotKey))
            {
                int slot = int.Parse(info.NodeName.Replace(SlotKey, ""));
                List<IONode> nodes = new List<IONode>(GetIONodes(slot - 1));
                nodes.Sort(Comparators.IONodePinIndex);
                List<IONode> nextSlotNodes = new List<IONode>(GetIONodes(slot));
                nextSlotNodes.Sort(Comparators.IONodePinIndex);
                nodes.AddRange(nextSlotNodes);

                string[] labels = info.Label.Split(',');
                string[] values = info.Value.Split(':');
                for (int i = 0; i < nodes.Count && i + 1 < values.Length; i++)
                {
                    string value = values[i + 1];
                    if (value.StartsWith("{"))
                        value = value.Remove(0, 1);
                    if (value.EndsWith("}"))
                        value = value.Remove(value.Length - 1, 1);
                    nodes[i].DeserializeNetList(nodes[i].Properties, value);

                    if (i < labels.Length)
                        nodes[i].LabelString = labels[i].Trim('"');
                }
            }
            else
            {
                AbstractNode node = IDEForm.Instance.FindNodeFromID(info.NodeID);
                if (node != null)
                {
                    node.DeserializeNetList(node.Properties, info.Value);
                }
            }
        }
        #endregion

        #region Output outlines
        // Lines beside the right-hand ports of bridged or paralleled output pairs 1-2, 3-4, 5-6, 7-8.
        private GoDrawing outLine1;
        private GoDrawing outLine3;
        private GoDrawing outLine5;
        private GoDrawing outLine7;
        #endregion

        #region Panel and alarm property names
        public const string PROP_PANEL_BRIGHTNESS = "panelBrightness";
        public const string PROP_USE_POWER_ON_STATE = "usePowerOnState";
        /// <summary>Followed by the alarm number (alarmMask3 to alarmMask8).</summary>
        public const string PROP_ALARM_MASK = "alarmMask";
        #endregion

        #region Scan, network setup, firmware
        /// <summary>
        /// Sets a Gonzo made for a scan result up from it: type, MAC and the address of the
        /// scanned index. True with bContinue set when a networked one's mask differs from the
        /// project's (the caller skips it); false with bContinue set when the address index could not be given
        /// to it or another project device has it (the conflict is reported). reconnect stays
        /// false: a device coming back is found by the caller through its MAC address.
        /// </summary>
        public bool InitializeGonzo(ScanResult newHardware, int projectMask, out bool bContinue, out bool reconnect)
        {
            bContinue = false;
            reconnect = false;
            InitializeNetworkDevice(projectMask, newHardware);
            int addressIndex = IDEForm.Instance.GetAddressIndex(newHardware.IPAddress);
            IDEForm.Instance.SetIPAddressFromIndex(this, addressIndex);
            UpdateBottomStatus();

            if (IsNetworked && GatewayMask != IDEForm.Instance.ProjectGatewayMask)
            {
                bContinue = true;
                return true;
            }

            if (AddressIndex != addressIndex || IDEForm.Instance.ProjectDeviceHasAddressIndex(addressIndex))
            {
                if (IsConnected)
                {
                    SetOutOfNetworkIP(newHardware.IPAddress);
                    Disconnect();
                }
                ScanInfoController.ReportDeviceIPorTypeConflict(newHardware, IDEForm.Instance.GetProjectDeviceWithAddressIndex(addressIndex), this);
                bContinue = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a PowerShare-X its network settings: the network type (DHCP or Fixed_IP), then
        /// for a fixed address the address frame "N" MAC, address, "N", mask, gateway (each
        /// address as hex octets, as the Ito4 devices take it). True when the device answers
        /// "SUCCESSFUL"; false when not connected or refused.
        /// </summary>
        private bool SendNetworkParametersCore(NetworkTypeType newNetworkType, string newIPAddress, string gatewayMask, string gatewayAddress)
        {
            if (!IsConnected)
                return false;

            var srcAddress = new Address(TargetType.CREATOR, 0);
            var destAddress = new Address(GetMyTargetType(), HardwareID);
            Command typeCommand = Command.SendNetworkTypeReq;
            typeCommand.Parameters = newNetworkType == NetworkTypeType.DHCP ? "DHCP" : "Fixed_IP";
            ActionMessage typeResponse = Communicator.SendMessage(new ActionMessage(srcAddress, destAddress, typeCommand));
            if (typeCommand.NeedsResponse && (typeResponse == null || typeResponse.Command.IsError))
                return false;
            if (newNetworkType == NetworkTypeType.DHCP)
                return true;

            Command addressCommand = Command.SendIPAddressReq;
            addressCommand.Parameters = "N" + MacAddress.Replace("-", "") + HexOctets(newIPAddress) + "N" + HexOctets(gatewayMask) + HexOctets(gatewayAddress);
            addressCommand.NeedsResponse = true;
            string response = Communicator.SendIndirectMessage(new ActionMessage(srcAddress, destAddress, addressCommand));
            return response != null && response.Contains("SUCCESSFUL");
        }

        /// <summary>A dotted address as two hex digits per octet: "192.168.1.10" gives "C0A8010A".</summary>
        private static string HexOctets(string address)
        {
            return string.Concat(address.Split('.').Select(octet => string.Format("{0:X2}", int.Parse(octet))));
        }

        /// <summary>
        /// The address the firmware's 'W' frames are written from (each frame at this address
        /// plus its offset) and that the 'P' program command names. The designer holds no device
        /// memory map, so the image is staged from the start of the device's buffer, address 0,
        /// whatever the model and versions.
        /// </summary>
        public static long GetFirmwareStartAddress(bool isGonzo, double fileVersion, double deviceVersion)
        {
            return 0;
        }

        /// <summary>Sends the program's speaker EQ file ahead of the firmware when the device needs it (NeedsEQUpdate, cleared once sent).</summary>
        private void UpdateEQFile(IProgress progressBar)
        {
            if (NeedsEQUpdate)
                IDEForm.Instance.UploadEQPresetFile(this, progressBar as ProgressBarWindow);
        }
        #endregion

        #region Fault and protection texts
        /// <summary>
        /// The texts of the fault bits by array slot (see getFaultString): slots 35 to 40 name an
        /// input fault and are followed by the input number, the others name the fault bit. The
        /// device's own fault names are not in the designer's sources, so the bits are named by
        /// number.
        /// </summary>
        private static readonly string[] faultStrings = Enumerable.Range(0, 49)
            .Select(slot => slot >= 35 && slot <= 40 ? "Input fault " + (slot - 34) + " on input " : "Fault " + slot)
            .ToArray();

        /// <summary>The texts of the protection bits 1 to 7, followed by the channel number (named by number, like faultStrings).</summary>
        private static readonly string[] protectStrings = Enumerable.Range(0, 8)
            .Select(bit => "Protection " + bit + " on channel ")
            .ToArray();
        #endregion

        #region PowerShare settings
        /// <summary>The digital input range (channels 1-4 or 5-8 of the digital card).</summary>
        public DigitalRangeType DigitalRange
        {
            get { return (DigitalRangeType)this[PROP_DIGITAL_RANGE]; }
        }

        /// <summary>
        /// The expected output voltages ("vpeak", "vrms") of a PowerShare setting, by model title,
        /// output configuration and global output mode. The designer ships no table of them, so
        /// none is known and the callers take their fallbacks (GetPowerShareSettingVPeak false).
        /// </summary>
        private sealed class PowerShareSettingsTable
        {
            private readonly Dictionary<string, double> values = new Dictionary<string, double>();

            public bool Get(string title, object outputConfig, object globalOut, string propName, out double value)
            {
                return values.TryGetValue(title + "|" + outputConfig + "|" + globalOut + "|" + propName, out value);
            }
        }

        private readonly PowerShareSettingsTable localPowerShareSettings = new PowerShareSettingsTable();
        #endregion
    }
}
