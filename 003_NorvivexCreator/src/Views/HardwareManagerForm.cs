/*
 * Builds a hardware manager window that lists devices in a grid and hosts tabs for network
 * settings, serial settings and firmware, AEC, EQ and Dante updates. The constructors choose
 * between two start-up paths. When IDEForm reports a USB connection, or a device is passed in,
 * DoUsb runs Init, picks the device and, for a non-networked one, removes three tabs and shifts
 * the layout up; it then opens the firmware or EQ tab. Otherwise Init alone builds the form. Init
 * creates the controls, NIC list and firmware lists and runs a first scan; only after that does it
 * subscribe the grid, combo box, tab and project-network handlers, which Dispose later removes.
 * UpdateRowStatus lets any thread write a row's status by marshalling the write to the UI thread,
 * and three native entry points from CC-xD_update.dll are declared beside it.
 */
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.LegoLib;
using Newtonsoft.Json;
using System;
using System.Runtime.InteropServices;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using IDE.WinControls;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Controls;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Views
{
    using System;

    /// <summary>
    /// Hardware Manager Class.
    /// This tool sets the network IP address settings and firmware version of devices.
    /// </summary>
    public partial class HardwareManagerForm : Form, IAsyncIPUpdateTask
    {

        private const int GONZO_REBOOT_STALL = 1000;
        // DHCP
        private const string DHCP = "DHCP";
        private const string STATIC = "Static";
        private const string UNKNOWN = "Unknown";
        /// <summary>
        /// Taken from IDEForm.Instance.IsAdvancedMode in Init, after the first Scan has run.
        /// </summary>
        private bool advancedMode;
        /// <summary>
        /// Captured in Init after InitializeComponent and the group box placement, as the form's
        /// size at that point; expandedFormHeight is derived from the height.
        /// </summary>
        private int baseFormHeight;
        private int baseFormWidth;
        private FileVersion[] cc16FwList;
        private FileVersion[] cc64FwList;
        private FileVersion currentEqVersionNumber;
        /// <summary>
        /// Index of the tab treated as current. Dispose compares it with 3 and 5, and DoUsb sets it
        /// on both sides of a tab-select call, so it must stay in step with the tab order, which
        /// differs between the USB and network layouts.
        /// </summary>
        private int currentTabSelection;
        private bool dupsFound;
        private FileVersion[] esp00FwList;
        private FileVersion[] esp88fFwList;
        private FileVersion[] esp88FwList;
        private FileVersion[] cspFwList;
        /// <summary>
        /// Set in Init to the base height plus 258 pixels; a base height of 600 gives 858.
        /// </summary>
        private int expandedFormHeight;
        private bool ignoreEvents;
        private FileVersion[] psx4FwList;
        private FileVersion[] psx1204FwList;
        private FileVersion[] psx2404FwList;
        private FileVersion[] psx4804FwList;
        private FileVersion[] aecFwList;
        private VersionManager[] _deviceVersions;
        private FileVersion latestCc16FwFileVersion;
        private FileVersion latestCc64FwFileVersion;
        private FileVersion latestEsp00FwFileVersion;
        private FileVersion latestEsp88fFwFileVersion;
        private FileVersion latestEsp88FwFileVersion;
        private FileVersion latestCspFwFileVersion;
        private FileVersion latestPSx4FwFileVersion;
        private FileVersion latestPSX1204FwFileVersion;
        private FileVersion latestPSX2404FwFileVersion;
        private FileVersion latestPSX4804FwFileVersion;
        private FileVersion[] loadedVersions;
        /// <summary>
        /// Filled by the scan that Init runs. DoUsb adopts nodeList[0] as the USB device only when
        /// the array holds exactly one node and that node is a Gonzo, and Init enumerates it to
        /// find ESP devices.
        /// </summary>
        private NetworkDevice[] nodeList;
        private bool oneSelectionConstraint;
        private ProgressBarWindow progressBarWindow;
        private int projectMask;
        /// <summary>
        /// Device used in USB mode. It must be set before UsbMode becomes true, because that setter
        /// reads its AddressIndex; DoUsb keeps this order.
        /// </summary>
        private Gonzo usbGonzo;
        /// <summary>
        /// Created anew in each Init call, so it starts empty for every form instance.
        /// </summary>
        private HashSet<string> BatchUpdateDuplicateAddresses;
        private FirmwareUpdateErrorsDialog firmwareUpdateErrorsDialog;
        /// <summary>
        /// Backing field for UsbMode; DoUsb reads the field directly after the property may have
        /// set it.
        /// </summary>
        private bool usbMode;
        /// <summary>
        /// Vertical shift in pixels that SetupForUsbConnection applies to move controls up; a
        /// control at Y = 500 ends up at Y = 380.
        /// </summary>
        private const int usbDelta = 120;
        private DataGridViewComboBoxEditingControl dataGridViewComboBox;

        public const string Gonzo = "PM8500";

        public const string Gobo = "PM8250";

        public const string Rizzo = "PM4500";

        public const string Brio = "PM4250";

        public const string PS604 = "PS604D";

        public const string PS404 = "PS404D";

        public const string PSX1204 = "PSX1204D";

        public const string PSX2404 = "PSX2404D";

        public const string PSX4804 = "PSX4804D";

        public const string NetworkedGonzo = "PM8500N";

        public const string NetworkedGobo = "PM8250N";

        public const string NetworkedRizzo = "PM4500N";

        public const string NetworkedBrio = "PM4250N";

        public const string Esp88 = "ESP-88";

        public const string Esp00 = "ESP-00 II";

        public const string Esp88F = "ESP-880";

        public const string Esp412 = "ESP-4120";

        public const string Esp124 = "ESP-1240";

        public const string Esp88A = "ESP-880A";

        public const string Esp88AD = "ESP-880AD";

        public const string Esp124A = "ESP-1240A";

        public const string Esp124AD = "ESP-1240AD";

        public const string Csp124 = "CSP-1248";

        public const string Csp428 = "CSP-0428";

        public const string ESP016 = "ESP 016";

        public const string Esp1600 = "ESP-1600";

        public const string Inf128 = "EX-1280C";

        public const string EX440C = "EX-440C";

        public const string EX12AEC = "EX-12AEC";

        public const string EX1280 = "EX-1280";

        public const string ESPEX = "ESP-EX";

        public const string ESPEXD = "ESP-EXD";

        public const string EX4ML = "EX-4ML";

        public const string EX8ML = "EX-8ML";

        public const string EXUH = "EX-UH";

        /// <summary>
        /// Column positions in dataGridView1. Several constants share a position: 4 is ColMacIndex,
        /// ColLoadedIndex and ColBaudrateIndex; 5 is ColMaskIndex, ColLatestIndex and
        /// ColBitlengthIndex; 7 is ColGatewayIndex and ColParityIndex. Moving one grid column
        /// therefore changes what every constant with that value points at.
        /// </summary>
        private const int ColSelectIndex = 0;
        private const int ColNameIndex = 1;
        private const int ColIpIndex = 2;
        private const int ColTypeIndex = 3;
        private const int ColMacIndex = 4;
        private const int ColMaskIndex = 5;
        private const int ColGatewayIndex = 7;
        private const int ColDhcpIndex = 8;
        private const int ColStatusIndex = 9;
        private const int ColRowIndex = 10;
        private const int ColLoadedIndex = 4;
        private const int ColLatestIndex = 5;
        private const int ColLatestComboIndex = 6;
        private const int ColBaudrateIndex = 4;
        private const int ColBitlengthIndex = 5;
        private const int ColParityIndex = 7;

        /// <summary>
        /// Positions 0 to 7 in batchGrid, so they must stay in step with that grid's column order.
        /// </summary>
        private const int BatchName = 0;
        private const int BatchType = 1;
        private const int BatchOldIp = 2;
        private const int BatchNewIp = 3;
        private const int BatchNewGw = 4;
        private const int BatchNewMask = 5;
        private const int BatchDhcp = 6;
        private const int BatchDeviceIndex = 7;

        /// <summary>
        /// Tab positions in the network layout, 0 to 5. The Usb constants are the positions left
        /// after SetupForUsbConnection removes the network settings, serial settings and AEC tabs:
        /// firmware moves from 2 to 0, EQ from 4 to 1 and Dante from 5 to 2.
        /// </summary>
        private const int NetworkSettingsIndex = 0;
        private const int SerialSettingsIndex = 1;
        private const int FwUpdateIndex = 2;
        private const int AecUpdateIndex = 3;
        private const int EqUpdateIndex = 4;
        private const int DanteUpdateIndex = 5;
        private const int UsbFwUpdateIndex = 0;
        private const int UsbEqUpdateIndex = 1;
        private const int UsbDanteUpdateIndex = 2;

        /// <summary>
        /// Most of these texts begin with a space, and MismatchedGateway holds two spaces between
        /// its words, so any comparison against a status has to use the constants rather than
        /// retyped text.
        /// </summary>
        public const string FailedStatus = " Update failed";
        public const string CngStatus = " Checksum: do not reboot";
        public const string UpToDate = " Up to date";
        public const string OutOfDate = " Out of date";
        public const string Unavailable = " Unavailable";
        public const string AecOutOfDate = "Requires AEC update";
        public const string Unsupported = " Unsupported";
        public const string OutOfNetwork = "Out of project";
        public const string MismatchedGateway = " Mismatched  gateway";
        public const string InProject = "";

        public const double CCXD_PORT_OR_MODE_ENABLE_VERSION = 0.8;
        public const double CCXD_CSP_ONLY_VERSION = 0.2;

        private const string FRANK = "CC-32";
        private const string DUPLO = "CC64";
        private const string CC1D = "CC1D";
        private const string CC2D = "CC2D";
        private const string CC3D = "CC3D";
        private const string MSA12X = "MSA12X";
        private const string TECHNIC = "CC-16";

        private List<string> ccxdFwListFullPath = new List<string>();
        private string currentEqVersion = string.Empty;
        private List<NetworkNode> eqAttemptList = new List<NetworkNode>();
        private List<NetworkNode> eqFailureList = new List<NetworkNode>();
        /// <summary>
        /// Points at the folder the executable started from, with a trailing backslash appended.
        /// </summary>
        private readonly System.IO.DirectoryInfo firmwareDirectory = new DirectoryInfo(Application.StartupPath + "\\");
        private List<NetworkDevice> fwAttemptList = new List<NetworkDevice>();
        private List<NetworkDevice> fwFailureList = new List<NetworkDevice>();
        private Dictionary<string, List<FileVersion>> firmwareVersions = new Dictionary<string, List<FileVersion>>();
        private string newIp = string.Empty;

        public ScanInfoController ScanIc = new ScanInfoController();
        private string projectGateway = string.Empty;
        private string projectMaskAddress = string.Empty;
        private string projectPrefix = string.Empty;
        private string seedAddress = string.Empty;
        /// <summary>
        /// A Windows Forms timer, so its Tick event runs on the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer scanEnableTimer = new System.Windows.Forms.Timer();
        private readonly BetaconScan _betaconScan = new BetaconScan();

        private List<AbstractNode> devicesToReboot = new List<AbstractNode>();
        private readonly object _processedDevicesLock = new object();
        private readonly object _successfulDevicesLock = new object();
        private List<int> removeList = new List<int>();

        /// <summary>
        /// readonly fixes only the list reference. Because the field is public, any caller can
        /// still change its four device types.
        /// </summary>
        public readonly List<DeviceTypes> exclusionList = new List<DeviceTypes> { DeviceTypes.EP22D, DeviceTypes.EP40D, DeviceTypes.WP22BD, DeviceTypes.WP22BUD };
        private readonly object _legacyMACsAndModesLock = new object();
        private readonly object _needs2ndRebootLock = new object();
        private Dictionary<string, uint> ccxdScanIdentification = new Dictionary<string, uint>();
        private Dictionary<string, string> ccxdActualFwFile = new Dictionary<string, string>();
        private Dictionary<uint, CCxD_Result> CCxD_UpdateResultLst = new Dictionary<uint, CCxD_Result>();
        private IProgress prog;
        private int numCallbacksPending;

        private List<AbstractNode> _processedDevices;
        private AbstractNode[] _selectedDevices;
        private List<AbstractNode> _successfulDevices;

        private bool _isExtraDanteShutdownActive;

        private Dictionary<string, RecoveryQueryMemo> _legacyMACsAndModes;

        private BusyWaitDialog _waitDialog;

        private List<string> _needs2ndReboot;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button ButtonScan;
        private System.Windows.Forms.Button ButtonUpdate;
        private System.Windows.Forms.Button ButtonIdentify;
        private System.Windows.Forms.Label deviceListLabel;
        private System.Windows.Forms.GroupBox currentProjectNetworkSettingsGroup;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage NetworkSettingsTab;
        private System.Windows.Forms.TabPage SerialSettingsTab;
        private System.Windows.Forms.TabPage FWUpdateTab;
        private System.Windows.Forms.TabPage EQUpdateTab;
        private System.Windows.Forms.Label GatewayLabel;
        private System.Windows.Forms.Label projectGatewayField;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label projectSubnetMaskField;
        private System.Windows.Forms.Button changeProjectNetworkAddressButton;
        private System.Windows.Forms.Label projectNetworkAddressField;
        private System.Windows.Forms.GroupBox hostNetworkInterfaceGroupBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label CSDSubnetMaskField;
        private System.Windows.Forms.Label HostNICAddressField;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button DeviceLogButton;
        private System.Windows.Forms.ComboBox CSDNetworkInterfaceComboBox;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeviceName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIPAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeviceType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMACAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSubnetMask;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnLatestCombo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDefaultGateway;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnNetworkType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceIndex;
        private System.Windows.Forms.GroupBox deviceUpdateGroupBox;
        private System.Windows.Forms.GroupBox currentSettingsGroup;
        private System.Windows.Forms.Label currentDeviceGatewayLabel;
        private System.Windows.Forms.Label newDeviceGateway;
        private System.Windows.Forms.Label currentDeviceMaskLabel;
        private System.Windows.Forms.Label newDeviceMask;
        private System.Windows.Forms.GroupBox NetworkGroupBox;
        private System.Windows.Forms.Label sep3;
        private System.Windows.Forms.Label sep2;
        private System.Windows.Forms.Label sep1;
        private System.Windows.Forms.TextBox octet4;
        private System.Windows.Forms.TextBox octet3;
        private System.Windows.Forms.TextBox octet2;
        private System.Windows.Forms.TextBox octet1;
        private System.Windows.Forms.RadioButton StaticIPButton;
        private System.Windows.Forms.RadioButton DHCPButton;
        private System.Windows.Forms.Label CurrentIPAddressField;
        private System.Windows.Forms.Label newIPAddressLabel;
        private System.Windows.Forms.Label currentIPAddressLabel;
        private System.Windows.Forms.GroupBox MacAddressGroupBox;
        private System.Windows.Forms.Label MACAddressField;
        private System.Windows.Forms.GroupBox DeviceNameGroupBox;
        private System.Windows.Forms.TextBox DeviceNameField;
        private System.Windows.Forms.CheckBox frontPanelEthernet;
        private System.Windows.Forms.GroupBox batchGroupBox;
        private System.Windows.Forms.DataGridView batchGrid;
        private System.Windows.Forms.TextBox seedOctet4;
        private System.Windows.Forms.TextBox seedOctet3;
        private System.Windows.Forms.TextBox seedOctet2;
        private System.Windows.Forms.TextBox seedOctet1;
        private System.Windows.Forms.Label seedSep1;
        private System.Windows.Forms.Label seedSep2;
        private System.Windows.Forms.Label seedSep3;
        private System.Windows.Forms.Label seedIPLabel;
        private System.Windows.Forms.NumericUpDown deviceIDUpDown;
        private System.Windows.Forms.Label deviceIDLabel;
        private System.Windows.Forms.CheckBox batchStaticbox;
        private System.Windows.Forms.CheckBox batchDHCPbox;
        private System.Windows.Forms.DataGridViewTextBoxColumn batchNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn batchTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn batchOldIPColumn;
        private DataGridViewEditableCellColumn batchNewIPColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn batchNewGatewayColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn batchNewMaskColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DHCPColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnBatchDeviceIndex;
        private System.Windows.Forms.GroupBox groupBoxVoip;
        private System.Windows.Forms.RadioButton radioStaticVoip;
        private System.Windows.Forms.RadioButton radioDhcpVoip;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox voipIpOctet4;
        private System.Windows.Forms.TextBox voipIpOctet3;
        private System.Windows.Forms.TextBox voipIpOctet2;
        private System.Windows.Forms.TextBox voipIpOctet1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox voipGatewayOctet4;
        private System.Windows.Forms.TextBox voipGatewayOctet3;
        private System.Windows.Forms.TextBox voipGatewayOctet2;
        private System.Windows.Forms.TextBox voipGatewayOctet1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox voipMaskOctet4;
        private System.Windows.Forms.TextBox voipMaskOctet3;
        private System.Windows.Forms.TextBox voipMaskOctet2;
        private System.Windows.Forms.TextBox voipMaskOctet1;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private IDE.WinControls.NumericTextBox textBoxVoipVlan;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button buttonUpdateVoip;
        private System.Windows.Forms.TabPage DanteUpdateTab;
        private System.Windows.Forms.Button buttonVoIPSetup;
        private System.Windows.Forms.TabPage AECUpdateTab;
        private System.Windows.Forms.ContextMenuStrip deviceListContextMenu;
        private System.Windows.Forms.ToolStripMenuItem bgcmChangeSelectedIps;
        private System.Windows.Forms.ToolStripMenuItem bgcmSelectAll;
        private PortOrModeSettings portOrMode;
        private System.Windows.Forms.Button buttonUpdateErrors;
        private System.Windows.Forms.Label labelDNS1;
        private System.Windows.Forms.Label labelDNSVaule1;
        private System.Windows.Forms.Label labelDNS2;
        private System.Windows.Forms.Label labelDNSVaule2;
        private System.Windows.Forms.CheckBox checkBoxProxy;
        private System.Windows.Forms.Label labelProxyIP;
        private System.Windows.Forms.Label labelProxyPort;
        private System.Windows.Forms.Label labelProxyIPVaule;
        private System.Windows.Forms.Label labelProxyPortVaule;

        /// <summary>
        /// Default entry point: it takes the USB path when IDEForm reports a USB connection and
        /// otherwise builds the network form directly.
        /// </summary>
        public HardwareManagerForm()
        {
            if (IDEForm.Instance.IsUSBConnectionPresent)
            {
                // No device is passed, so DoUsb looks for one among the scanned nodes and opens on
                // the firmware tab.
                DoUsb(null, "FW Update Tab");
            }
            else
            {
                // The network path parses the project's EQ version itself, because DoUsb, which
                // also does this, is skipped here.
                this.currentEqVersion = IDEForm.Instance.ProjectConfiguration.SpeakersInfo.Version;
                this.currentEqVersionNumber = FileVersion.Parse(this.currentEqVersion);
                Init();
            }
        }

        /// <summary>
        /// Opens the form for a given device and starting tab. seedTab must not be null, because
        /// DoUsb calls Equals on it; any value other than "FW Update Tab" opens the EQ tab.
        /// </summary>
        public HardwareManagerForm(Gonzo gnz, string seedTab)
        {
            DoUsb(gnz, seedTab);
        }

        /// <summary>
        /// Cleared at the end of Init.
        /// </summary>
        private bool UpdatingFirmware { get; set; }

        /// <summary>
        /// Switching on shows the device ID controls, loaded with the device's AddressIndex, and
        /// disables the project network address button; switching off hides those controls and
        /// re-enables the button. The controls must already exist, so this is set only after Init.
        /// Assigning deviceIDUpDown.Value throws ArgumentOutOfRangeException when AddressIndex lies
        /// outside the control's range.
        /// </summary>
        private bool UsbMode
        {
            get { return usbMode; }
            set
            {
                usbMode = value;
                if (usbMode)
                {
                    deviceIDUpDown.Value = usbGonzo.AddressIndex;
                    deviceIDUpDown.Visible = true;
                    changeProjectNetworkAddressButton.Enabled = false;
                    deviceIDLabel.Visible = true;
                }
                else
                {
                    deviceIDLabel.Visible = false;
                    deviceIDUpDown.Visible = false;
                    changeProjectNetworkAddressButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Callable from worker threads. Off the UI thread it posts itself back with BeginInvoke
        /// and returns at once without waiting, so the cell changes happen later, in posting order.
        /// A null backColor keeps the current cell colour, and a null successVersionString leaves
        /// column 4 (the ColLoadedIndex position) unchanged. rowIndex must name an existing row,
        /// because the Rows indexer throws otherwise.
        /// </summary>
        public void UpdateRowStatus(
            int rowIndex, string progress_txt, Color? backColor = null, string successVersionString = null)
        {
            if (InvokeRequired)
            {
                BeginInvoke(
                    new Action<int, string, Color?, string>(UpdateRowStatus),
                    rowIndex, progress_txt, backColor, successVersionString);
                return;
            }
            dataGridView1.Rows[rowIndex].Cells[ColStatusIndex].Value = progress_txt;
            if (backColor != null)
            {
                dataGridView1.Rows[rowIndex].Cells[ColStatusIndex].Style.BackColor = (Color) backColor;
            }
            if (successVersionString != null)
            {
                dataGridView1.Rows[rowIndex].Cells[4].Value = successVersionString;
            }
        }

        /// <summary>
        /// Maps an upgrade outcome to a status colour; Invalid and any outcome without its own case
        /// both give failedColor.
        /// </summary>
        public static Color GetColor(UpgradeOutcome outcome)
        {
            switch (outcome)
            {
                case UpgradeOutcome.Invalid:
                    return failedColor;
                case UpgradeOutcome.Old:
                    return outOfProjectColor;
                case UpgradeOutcome.Preview:
                    return unavailableColor;
                case UpgradeOutcome.UpToDate:
                    return upToDateColor;
            }
            return failedColor;
        }

        /// <summary>
        /// Shared USB start-up. Init must run first, because it creates the controls and runs the
        /// scan that fills nodeList. The form switches to the USB layout only for a device whose
        /// IsNetworked is false; a networked device, or none at all, keeps the network layout, and
        /// the tab indices chosen below follow whichever layout results.
        /// </summary>
        private void DoUsb(Gonzo gnz, string seedTab)
        {
            this.currentEqVersion = IDEForm.Instance.ProjectConfiguration.SpeakersInfo.Version;
            this.currentEqVersionNumber = FileVersion.Parse(this.currentEqVersion);
            usbGonzo = gnz;
            Init();
            // With no device passed, a scan that found exactly one node, and that node a Gonzo,
            // supplies it. Two nodes, or a single node of another type, leave usbGonzo null.
            if (usbGonzo == null && nodeList != null && nodeList.Length == 1 && nodeList[0] is Gonzo)
            {
                usbGonzo = (Gonzo) nodeList[0];
            }
            // SetupForUsbConnection runs before UsbMode is set, and usbGonzo is known to be
            // non-null here, which the UsbMode setter needs.
            if (usbGonzo != null && usbGonzo.IsNetworked == false)
            {
                SetupForUsbConnection();
                UsbMode = true;
            }

            // currentTabSelection is set to the other update tab's index before the Select call
            // and to the chosen tab's index after it. For USB with the firmware seed it goes 1
            // then 0 (UsbEqUpdateIndex, then UsbFwUpdateIndex); for the network layout with the EQ
            // seed it goes 2 then 4 (FwUpdateIndex, then EqUpdateIndex).
            if (usbMode == true)
            {
                if (seedTab.Equals("FW Update Tab"))
                {
                    currentTabSelection = 1;
                    SelectFwUpdateTab(false);
                    currentTabSelection = 0;
                    // Changing SelectedIndex raises SelectedIndexChanged when the index actually
                    // changes, and Init has already wired that event to
                    // tabControl1_SelectedIndexChanged.
                    tabControl1.SelectedIndex = 0;
                }
                else
                {
                    currentTabSelection = 0;
                    SelectEqUpdateTab(false);
                    currentTabSelection = 1;
                    tabControl1.SelectedIndex = 1;
                }
            }
            else
            {
                if (seedTab.Equals("FW Update Tab"))
                {
                    currentTabSelection = 4;
                    SelectFwUpdateTab(false);
                    currentTabSelection = 2;
                    tabControl1.SelectedIndex = 2;
                }
                else
                {
                    currentTabSelection = 2;
                    SelectEqUpdateTab(false);
                    currentTabSelection = 4;
                    tabControl1.SelectedIndex = 4;
                }
            }
            // Runs last, so the button state reflects the final mode and tab.
            UpdateButtonState();
        }

        /// <summary>
        /// Converts the layout for a directly connected device. It hides the host network and
        /// project network groups and the scan button, then moves the remaining controls up before
        /// resizing the form.
        /// </summary>
        private void SetupForUsbConnection()
        {
            // setup UI elements
            hostNetworkInterfaceGroupBox.Visible = false;
            // Removing these three tabs leaves firmware, EQ and Dante at positions 0, 1 and 2,
            // which the Usb index constants rely on.
            tabControl1.Controls.Remove(NetworkSettingsTab);
            tabControl1.Controls.Remove(SerialSettingsTab);
            tabControl1.Controls.Remove(AECUpdateTab);

            ButtonScan.Visible = false;

            currentProjectNetworkSettingsGroup.Visible = false;
            // Each moved control is shifted up by usbDelta to close the space left by the hidden
            // project settings group.
            deviceListLabel.Location =
                new Point(deviceListLabel.Location.X, deviceListLabel.Location.Y - usbDelta);

            tabControl1.Location = new Point(
                tabControl1.Location.X, tabControl1.Location.Y - usbDelta);

            DeviceLogButton.Location = new Point(
                DeviceLogButton.Location.X, DeviceLogButton.Location.Y - usbDelta);

            ButtonIdentify.Location = new Point(
                ButtonIdentify.Location.X, ButtonIdentify.Location.Y - usbDelta);

            ButtonUpdate.Location = new Point(
                ButtonUpdate.Location.X, ButtonUpdate.Location.Y - usbDelta);

            dataGridView1.Location = new Point(
                dataGridView1.Location.X, dataGridView1.Location.Y - usbDelta);

            deviceIDLabel.Location = new Point(
                deviceIDLabel.Location.X, deviceIDLabel.Location.Y - usbDelta);

            deviceIDUpDown.Location = new Point(
                deviceIDUpDown.Location.X, deviceIDUpDown.Location.Y - usbDelta);

            ResizeForm(false);
        }

        /// <summary>
        /// Detaches handlers that Init attached before disposing. The ProjectNetworkChanged removal
        /// matters most: an object raising an event keeps each subscriber reachable, so
        /// IDEForm.Instance would otherwise keep this closed form alive. Removal with a new
        /// delegate works because delegates compare equal by target and method.
        /// </summary>
        protected override void
        Dispose(bool disposing)
        {
            IDEForm.Instance.ProjectNetworkChanged -= Instance_ProjectNetworkChanged;
            dataGridView1.CellContentClick -= new DataGridViewCellEventHandler(CellContentClick);
            dataGridView1.CellContentDoubleClick -= new DataGridViewCellEventHandler(CellContentClick);
            dataGridView1.CellClick -= new DataGridViewCellEventHandler(CellClick);
            dataGridView1.CellDoubleClick -= new DataGridViewCellEventHandler(CellClick);
            dataGridView1.Sorted -= OnDataGridViewSorted;
            CSDNetworkInterfaceComboBox.DropDown -= OnComboBoxDropDown;
            CSDNetworkInterfaceComboBox.SelectedIndexChanged -= OnNicChanged;
            // 3 and 5 are AecUpdateIndex and DanteUpdateIndex, so closing the form while the AEC
            // or Dante tab is current still runs that tab's unselect step.
            if (currentTabSelection == 3)
            {
                UnselectAecUpdateTab();
            }
            if (currentTabSelection == 5)
            {
                UnselectDanteUpdateTab();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hidden hides the panel; Mode and Port both show it and differ only in ShowPortSettings.
        /// Any value outside these three leaves the panel as it was.
        /// </summary>
        private void SetPortOrModeVisibility(PortOrModeVisibility visibility)
        {
            switch (visibility)
            {
                case PortOrModeVisibility.Hidden:
                    {
                        portOrMode.Visible = false;
                        return;
                    }

                case PortOrModeVisibility.Mode:
                    {
                        portOrMode.Visible = true;
                        portOrMode.ShowPortSettings = false;
                        return;
                    }

                case PortOrModeVisibility.Port:
                    {
                        portOrMode.Visible = true;
                        portOrMode.ShowPortSettings = true;
                        return;
                    }
            }
        }

        // CCxD_Mngr functions
        [DllImport(@"CC-xD_update.dll", CharSet = CharSet.Unicode)]
        private static extern int CCxD_SetFirmwareFile(string filepath, StringBuilder ver_str, int ver_str_sz);

        /// <summary>
        /// These native functions are resolved from CC-xD_update.dll on first call, so a missing
        /// DLL surfaces as DllNotFoundException at that call rather than when the form loads.
        /// CharSet.Unicode passes strings as UTF-16, and each function returns an int from the
        /// native side.
        /// </summary>
        [DllImport("CC-xD_update.dll", CharSet = CharSet.Unicode)]
        private static extern int CCxD_SetNetworkCfg(uint dev, string desc, uint timeout);

        /// <summary>
        /// Takes the same kind of uint device value as CCxD_SetNetworkCfg.
        /// </summary>
        [DllImport("CC-xD_update.dll", CharSet = CharSet.Unicode)]
        private static extern int CCxD_RebootDevice(uint dev);

        /// <summary>
        /// Builds the form in a fixed order. Controls come first, because every later step uses
        /// them, and the NIC refresh runs before the NIC combo is filled. The firmware lists and
        /// tab set are prepared before the first scan. Event handlers are attached only after the
        /// scan and grid setup, so events raised during those steps reach none of them.
        /// </summary>
        private void Init()
        {
            Icon = Global.GetAppIcon();
            InitializeComponent();
            Scanner.Instance.UpdateAvailableNics();
            PopulateNics();
            BuildFwLists();
            // Network ignore mode drops the Dante tab. Otherwise the tab is re-added only if
            // missing, and Add appends it after the existing tabs, so it sits at DanteUpdateIndex
            // only while the other five tabs are present.
            if (IDEForm.Instance.IsNetworkIgnoreMode)
            {
                tabControl1.TabPages.Remove(DanteUpdateTab);
            }
            else
            {
                if (!tabControl1.TabPages.Contains(DanteUpdateTab))
                {
                    tabControl1.TabPages.Add(DanteUpdateTab);
                }
            }

            SetupForAdvancedNetworkingMode();

            BatchUpdateDuplicateAddresses = new HashSet<string>();
            batchGroupBox.Visible = false;
            batchGroupBox.Location = new Point(12, 405);
            deviceUpdateGroupBox.Visible = false;
            deviceUpdateGroupBox.Location = new Point(12, 405);
            deviceUpdateGroupBox.Size = new Size(696, 242);
            portOrMode.Location = new System.Drawing.Point(ColRowIndex, 122);
            HideDeviceAreaWidgets();
            baseFormHeight = Size.Height;
            baseFormWidth = Size.Width;
            expandedFormHeight = Size.Height + 258;
            DeviceNameField.Enabled = false;
            PopulateProjectFieldInfo();

            // nodeList must be non-null after the scan, because Enumerable.Where throws
            // ArgumentNullException on a null source.
            Scan(false);
            // Only ESP nodes for which IsRedline is true and whose MacAddress is in this list get
            // a hardware version file. A non-empty info message goes to the debug log as a warning
            // and does not stop the loop.
            var erBomMap = GetKernel12TIMacAddrList();
            foreach (ESP d in nodeList.Where(n => n is ESP))
            {
                if (d.IsRedline() && erBomMap.Contains(d.MacAddress))
                {
                    string infoMessage;
                    d.CreateHWVersionFile(out infoMessage);
                    if (!string.IsNullOrEmpty(infoMessage))
                    {
                        ApplicationLog.Debug("HWM.CreateHWVersionFile()", "[WARNING] : " + infoMessage);
                    }
                }
            }

            advancedMode = IDEForm.Instance.IsAdvancedMode;

            // Enabled here after the scan; when DoUsb later sets UsbMode to true, the button is
            // disabled again.
            changeProjectNetworkAddressButton.Enabled = true;
            dataGridView1.CellContentClick += new DataGridViewCellEventHandler(CellContentClick);
            // Click and double-click on cell content share CellContentClick, and clicks anywhere
            // in a cell share CellClick.
            dataGridView1.CellContentDoubleClick += new DataGridViewCellEventHandler(CellContentClick);
            dataGridView1.CellClick += new DataGridViewCellEventHandler(CellClick);
            dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(CellClick);
            dataGridView1.DataError += new DataGridViewDataErrorEventHandler(OnDataError);
            dataGridView1.Sorted += OnDataGridViewSorted;
            dataGridView1.EditingControlShowing += OnEditingControlShowing;
            deviceListContextMenu.Opening += OnShowDeviceListContextMenu;
            CSDNetworkInterfaceComboBox.SelectedIndexChanged += OnNicChanged;
            CSDNetworkInterfaceComboBox.DropDown += OnComboBoxDropDown;
            tabControl1.SelectedIndexChanged += tabControl1_SelectedIndexChanged;
            // Subscribing to IDEForm.Instance ties this form's lifetime to that object until
            // Dispose removes the handler.
            IDEForm.Instance.ProjectNetworkChanged += Instance_ProjectNetworkChanged;
            DeviceLogButton.Visible = true;
            SetupNetworkColumns();
            UpdateButtonState();
            UpdateNetworkInfoStatus();
            UpdatingFirmware = false;

            // Hooking this up if the Debug flag is on.
            if (AppMain.DebugMode)
            {
                // The update-errors button is shown and wired only when AppMain.DebugMode is set;
                // otherwise this code leaves it untouched.
                buttonUpdateErrors.Visible = true;
                buttonUpdateErrors.Click += ShowUpdateErrorsDialog;
            }
        }
    }
}
