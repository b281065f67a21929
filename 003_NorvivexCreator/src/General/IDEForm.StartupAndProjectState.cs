using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Northwoods.Go;
using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Net.USB;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Views;
using IDE.Menus;

using TabPage = Crownwood.DotNetMagic.Controls.TabPage;
using Splasher = Norvivex.Creator.View.Splasher;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects.ParameterSetLists;
using Norvivex.Creator.PanelObjects.RCGroups;
using Norvivex.Creator.PanelObjects.Timers;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// The main window's members that its callers reach and that the other pieces leave out:
    /// the single instance, its start-up, the project state, the events it raises and the
    /// project-wide node queries.
    /// </summary>
    public partial class IDEForm : Form
    {
        #region Instance and start-up

        /// <summary>
        /// Name of the configuration file (menus, tool bar, library trees, node definitions)
        /// beside the executable. Not the executable's own .config file, which the runtime reads.
        /// </summary>
        public const string ConfigFileName = "AppConfig.xml";

        /// <summary>
        /// The one main window, made on first use.
        /// </summary>
        public static IDEForm Instance
        {
            get
            {
                if (instance == null)
                {
                    new IDEForm();
                }
                return instance;
            }
        }

        /// <summary>
        /// The name the older callers use for the main window.
        /// </summary>
        public static IDEForm App
        {
            get { return Instance; }
        }

        /// <summary>
        /// Loads the configuration first: AppMain reads the product version from it before the
        /// menus are built.
        /// </summary>
        public IDEForm()
        {
            instance = this;
            CreatorPropertyInfo.ParseLinkableObjects();
            ProjectConfiguration = new Norvivex.Creator.Config.Configuration(Path.Combine(Application.StartupPath, ConfigFileName));
            InitializeComponent();
            Text = ProjectConfiguration.ApplicationInfo.Name;
        }

        public Norvivex.Creator.Config.Configuration ProjectConfiguration { get; private set; }

        /// <summary>
        /// Older name of ProjectConfiguration.
        /// </summary>
        public Norvivex.Creator.Config.Configuration Config
        {
            get { return ProjectConfiguration; }
        }

        /// <summary>
        /// Builds the menu bar, tool bar, status bar, docking panels and the project view (an
        /// empty project with the configuration's panel objects), then restores the window
        /// layout. The tab control is already in Controls, so the tool bar docks above it.
        /// </summary>
        public void InitMenusAndTools()
        {
            InitMenu();
            InitToolBar();
            InitStatusBar();
            InitDockingWindow();
            InitProjectView();
            ProjectParamSets.Initialize(ProjectConfiguration.ParameterSetInfo);
            ProjectGroups.Initialize(ProjectConfiguration.GroupInfo);
            RCProjectGroups.Initialize(ProjectConfiguration.RCGroupInfo);
            ProjectTimers.Initialize(ProjectConfiguration.TimerInfo);
            ProjectPanelLists.Initialize(ProjectConfiguration.PanelListInfo);
            InitializeLabelPropagationItemList();
            InitializeShowLabelsMenu();
            InitializeMassPropagation();
            RestoreWindowState();
            UpdateStatusBarOfConnect();
        }

        /// <summary>
        /// Opens the project named on the command line once the window is up.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!string.IsNullOrEmpty(ProjectFileFullName) && File.Exists(ProjectFileFullName))
            {
                DoFileOpen(ProjectFileFullName);
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (!e.Cancel && ShowSaveCheckDialog() == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
            if (!e.Cancel)
            {
                IsShuttingDown = true;
                StoreWindowState();
            }
        }

        #endregion

        #region Modes set by the command line and the menus

        public bool IsVerboseLogging { get; set; }
        public bool IsSystemMonitorMode { get; set; }
        public bool IsNetworkMonitorMode { get; set; }
        public bool IsAdvancedMode { get; set; }
        public bool IsMonitorMode { get; set; }
        public bool IsUpgradeESPMode { get; set; }
        public bool IsDowngradeESPMode { get; set; }
        public bool IsLoggingMode { get; set; }
        public bool IsPsxProxySetByCommandLine { get; set; }
        public bool UsePsxEmu { get; set; }
        public bool IsFIRMode { get; set; }
        public PSXProxyType PsxProxy { get; set; }
        public bool IsPSXProxyAutoRunMode { get; set; }
        public string PSXProxyAutoRunFile { get; set; }

        public bool IsDebugMode
        {
            get { return AppMain.DebugMode; }
        }

        public bool IsAdvancedNetworkingMode { get; set; }

        public bool IsNetworkIgnoreMode
        {
            get { return isNetworkIgnoreMode; }
            set { isNetworkIgnoreMode = value; }
        }

        public bool IsDynamicRoutingMode
        {
            get { return isDynamicRoutingMode; }
            set { isDynamicRoutingMode = value; }
        }

        /// <summary>Remote connection mode; System > Toggle Remote Mode shows a check mark while it is on.</summary>
        public bool IsRemoteConnectionMode
        {
            get { return isRemoteConnectionMode; }
            set
            {
                isRemoteConnectionMode = value;
                ChangeCommandCheckedState(CommandType.SYSTEM_TOGGLE_REMOTE_MODE, value);
            }
        }

        public bool IsSystemMute { get; set; }
        public bool IsOnline { get; set; }

        /// <summary>
        /// Older name of IsOnline.
        /// </summary>
        public bool m_OnlineMode
        {
            get { return IsOnline; }
        }

        public bool IsGoingOnline
        {
            get { return isGoingOnlineFlags.Count > 0; }
        }

        public bool IsGoingOffline { get; set; }
        public bool IsProjectDownload { get; set; }
        public bool ExtractFileOnly { get; set; }
        public bool ExtractToFileOnly { get; set; }
        public bool IsFileOpenActive { get; set; }
        public bool OpeningNewFile { get; set; }
        public bool IncludesESP { get; set; }
        public bool IsShowingGoOnlineProgressBarWindow { get; set; }
        public bool IsStartedPeriodicDiscoveryPSX { get; set; }
        public bool IsPsxNetworkChanged { get; set; }
        public bool IsPsxNetworkChanging { get; set; }
        public bool IsUpdatingFwForPsx { get; set; }
        public bool LockedSendChangePUI { get; set; }
        public bool AlwaysShowBeamConfigDestinationWindow { get; set; }
        public bool LogicVisibleGlobal { get; set; }
        public bool LogicVisibleSp { get; set; }
        public bool PresetsPresentInFile { get; set; }
        public bool VerifySummingMixerNodeIDs { get; set; }
        public FileVersion LoadingFileVersionObj { get; set; }
        public bool isCancellingSweep { get; set; }
        public bool overrideSendDuringObjectCreation { get; set; }

        public bool isWin7
        {
            get { return Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1; }
        }

        // USB connection state, kept by the scan and the USB listener.
        public bool m_bUSBMode;
        public bool m_bUSBConnectionPresent;
        public bool m_bUSBConnectionActionsTaken;
        public bool m_bUSBPanelLockChecked;
        public bool m_bUSB_TransferFromHW;
        public string m_bUSBConnectedDeviceID;
        public Norvivex.Creator.Net.Define.DeviceTypes m_bUSBConnectedDeviceType;
        public UsbInterface m_pInterface;

        public bool IsUSBConnectionPresent
        {
            get { return m_bUSBConnectionPresent; }
        }

        public bool IsOnlineUSB
        {
            get { return IsOnline && (m_bUSBMode || m_bUSBConnectionPresent); }
        }

        public Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        #endregion

        #region Project settings

        public string ProjectFileFullName { get; set; }
        public ProjectInformation ProjectInformation { get; set; } = new ProjectInformation();
        public WireStyleType WireStyle
        {
            get { return wireStyle; }
            set { DoViewWireStyle(value); }
        }
        public Color AudioWireColor { get; set; } = DefaultAudioWireColor;
        public Color NetworkWireColor { get; set; } = DefaultNetworkWireColor;
        public Color LogicWireColor { get; set; } = DefaultLogicWireColor;
        public string ProjectDNS1IPAddress { get; set; } = string.Empty;
        public string ProjectDNS2IPAddress { get; set; } = string.Empty;
        public string ProjectProxyServerIPAddress { get; set; } = string.Empty;
        public string ProjectProxyServerPort { get; set; } = string.Empty;
        public bool ProjectUseProxyServer { get; set; }
        public TemperatureValue Temperature { get; } = new TemperatureValue();
        public char SelectedTemperatureUnits { get; set; } = 'F';
        public string SelectedSpeedUnits { get; set; } = "ft/s";

        public Dictionary<string, string> PsxDeviceNames { get; set; }
        public Dictionary<string, string> PsxDanteFwVers { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string[]> PsxNetworkStatuses { get; set; }
        public Dictionary<string, NetworkNode> MacToDeviceTable { get; } = new Dictionary<string, NetworkNode>();
        public Dictionary<string, AudioRouteRx> audioMasterHash;
        public List<AbstractNode> limboList = new List<AbstractNode>();
        public Stopwatch ReconnectElapsedTime { get; } = new Stopwatch();
        public ScanResult[] DiscoveredPsxDevices { get; set; }
        public List<NetworkDevice> DeadDevices { get; } = new List<NetworkDevice>();
        public AutoReconnectForm AutoReconnectForm { get; set; }
        public HardwareManagerForm HardwareManagerForm { get; set; }
        public Dictionary<string, FIRArray> FIRArrayCluster { get; } = new Dictionary<string, FIRArray>();
        public Dictionary<string, FIROptimization> FIROptmzDataSet { get; } = new Dictionary<string, FIROptimization>();
        public NodeIDService nodeIDService { get; } = new NodeIDService();
        public Dictionary<string, AbstractNode> FileNodeSearchDictionary { get; set; }

        // The project's panel objects, numbered from 1 in the files and the remote controls.
        public ParameterSetCollection ProjectParamSets { get; } = new ParameterSetCollection();
        public GroupCollection ProjectGroups { get; } = new GroupCollection();
        public RCGroupCollection RCProjectGroups { get; } = new RCGroupCollection();
        public TimerCollection ProjectTimers { get; } = new TimerCollection();
        public PanelListCollection ProjectPanelLists { get; } = new PanelListCollection();

        /// <summary>
        /// Older name of ProjectGroups.
        /// </summary>
        public GroupCollection GROUPS
        {
            get { return ProjectGroups; }
        }

        public DanteNetworkManager DanteNetworkMngr
        {
            get { return DanteNetworkManager.Instance; }
        }

        public Image DanteImage
        {
            get { return Global.GetDanteIcon().ToBitmap(); }
        }

        public PropertyPanel PropertiesPanel
        {
            get { return _propertyPanel; }
        }

        public Crownwood.DotNetMagic.Controls.TabPageCollection TabPages
        {
            get { return tabControlMain.TabPages; }
        }

        #endregion

        #region Events

        public event GraphDocEventHandler NodeAdded;
        public event GraphDocEventHandler NodeRemoved;
        public event GraphDocEventHandler NodeEnabled;
        public event GraphDocEventHandler NodeDisabled;
        public event GraphDocEventHandler NetworkedNodeAdded;
        public event GraphDocEventHandler NetworkedNodeRemoved;
        public event GraphDocEventHandler ProjectContentChanged;
        public event GraphDocEventHandler BrowsableTreeChanged;
        public event GraphViewEventHandler CurrentViewChanged;
        public event GraphViewEventHandler NodeGotSelection;
        public event GraphViewEventHandler NodeLostSelection;
        public event GoSelectionEventHandler NodePortGotSelection;
        public event GoSelectionEventHandler NodePortLostSelection;
        public event EventHandler ProjectFileNew;
        public event EventHandler ProjectFileOpened;
        public event EventHandler ModelFileOpened;
        public event EventHandler ProjectNetworkChanged;
        public event EventHandler EndpointControlChanged;
        public event CheckForUnsavedChangesDelegate CheckForUnsavedChanges;
        public event TemperatureUnitsChangedDelegate TemperatureUnitsChanged;

        public void DeclareProjectContentChanged()
        {
            ProjectContentChanged?.Invoke(this, new GraphDocEventArgs(null));
        }

        public void DeclareBrowsableTreeChanged(AbstractNode node)
        {
            BrowsableTreeChanged?.Invoke(this, new GraphDocEventArgs(node));
        }

        /// <summary>
        /// A node that becomes enabled is listed again like an added one.
        /// </summary>
        public void DeclareNodeEnabled(AbstractNode node)
        {
            NodeEnabled?.Invoke(this, new GraphDocEventArgs(node));
        }

        public void DeclareNodeDisabled(AbstractNode node)
        {
            NodeDisabled?.Invoke(this, new GraphDocEventArgs(node));
        }

        /// <summary>
        /// A node that now follows another (or no longer does) leaves or rejoins the lists.
        /// </summary>
        public void DeclareNodeDependent(AbstractNode node)
        {
            DeclareNodeDisabled(node);
        }

        public void DeclareNodeIndependent(AbstractNode node)
        {
            DeclareNodeEnabled(node);
        }

        public void DeclareNodeLocked(AbstractNode node)
        {
            DeclareBrowsableTreeChanged(node);
        }

        public void DeclareNodeReordered(AbstractNode node)
        {
            DeclareNodeDisabled(node);
            DeclareNodeEnabled(node);
        }

        public void ProcessTemperatureUnitsChange(char units)
        {
            SelectedTemperatureUnits = units;
            TemperatureUnitsChanged?.Invoke(units);
        }

        private void OnLabelChanged(object sender, EventArgs args)
        {
            DeclareBrowsableTreeChanged(sender as AbstractNode);
        }

        private void OnNodeRemoved(object sender, GraphDocEventArgs args)
        {
            if (args == null || args.Node == null)
            {
                return;
            }

            AbstractNode node = args.Node;
            node.LabelValueChanged -= OnLabelChanged;

            if (node is NetworkNode networkNode)
            {
                // The node's own tab goes with it.
                RemoveGraphView(FindCompositeView(networkNode));
                if (IncludesESP && !GetAbstractNodes<ESP>().Any())
                {
                    IncludesESP = false;
                }
            }

            if (node is NetworkNode || node is SmartNode)
            {
                // The node is out of its document now, so the device status panel drops its row
                // (OnNodeAdded gave it one).
                DeviceStatusPanel?.UpdateRow(node as NetworkDevice);
                NetworkedNodeRemoved?.Invoke(this, new GraphDocEventArgs(node));
            }

            NodeRemoved?.Invoke(this, new GraphDocEventArgs(node));
        }

        /// <summary>
        /// An amplifier gets its own tab, as a processor does in AddESPNode.
        /// </summary>
        private void AddGonzoNode(ref Gonzo gonzo)
        {
            AddGonzoView(gonzo);

            // The amplifier's input and output blocks (on its ports: those made for its slot
            // cards, or those that the project file put there) go into its view, as a
            // processor's do in AddESPNode.
            GraphView view = FindCompositeView(gonzo);
            foreach (IONode node in gonzo.GetInputNodes().Concat(gonzo.GetOutputNodes()))
            {
                if (node != null && !view.Document.Contains(node))
                {
                    view.Document.Add(node);
                }
            }

            // A new PowerShare-X gets its alarm / fault panel block, which one read from a
            // file brings (or gets when the file is older than the block).
            if (!ProjectFileDeserializer.IsDeserializing && gonzo.IsPowerShareX)
            {
                gonzo.AddPSXAlarmSetupDetail();
                gonzo.ConstructSpKernel();
            }
        }

        private void GraphDoc_Changed(object sender, GoChangedEventArgs args)
        {
            if (!PreventDirtyFlagUpdating)
            {
                DirtyFlag = true;
            }
        }

        #endregion

        #region Dirty flag

        private bool dirtyFlag;
        private readonly HashSet<long> dirtyFlagLocks = new HashSet<long>();

        /// <summary>
        /// Marks the project as changed since it was opened or saved; the title shows a star.
        /// Ignored while locked.
        /// </summary>
        public bool DirtyFlag
        {
            get { return dirtyFlag; }
            set
            {
                if (dirtyFlagLocks.Count > 0 || dirtyFlag == value)
                {
                    return;
                }
                dirtyFlag = value;
                UpdateTitle();
            }
        }

        public bool PreventDirtyFlagUpdating { get; set; }

        public void LockDirtyFlag(long key)
        {
            dirtyFlagLocks.Add(key);
        }

        public void UnlockDirtyFlag(long key)
        {
            dirtyFlagLocks.Remove(key);
        }

        // The older property forms hold back their undo snapshots while they set values.
        private int pushDataLockCount;

        public void LockPushData()
        {
            pushDataLockCount++;
        }

        public void UnLockPushData()
        {
            if (pushDataLockCount > 0)
            {
                pushDataLockCount--;
            }
        }

        public bool IsLockedPushData()
        {
            return pushDataLockCount > 0;
        }

        /// <summary>
        /// The older temperature form marks the Set Temperature command while it is open.
        /// </summary>
        public void ChangeMenuItemTemperatureState(bool isChecked)
        {
            ChangeCommandCheckedState(CommandType.TOOLS_SET_TEMPERATURE, isChecked);
        }

        public static void SetChangeFlag(bool bChanged)
        {
            Instance.DirtyFlag = bChanged;
        }

        public static void SetPositionFlag(bool bChange)
        {
            Instance.DirtyFlag = bChange;
        }

        private void UpdateTitle()
        {
            string name = ProjectConfiguration.ApplicationInfo.Name;
            if (!string.IsNullOrEmpty(ProjectFileFullName))
            {
                name = Path.GetFileName(ProjectFileFullName) + " - " + name;
            }
            Text = dirtyFlag ? name + " *" : name;
        }

        #endregion

        #region Going online flags

        private readonly Dictionary<Guid, string> isGoingOnlineFlags = new Dictionary<Guid, string>();

        /// <summary>
        /// IsGoingOnline holds while any caller's flag is set; the key removes exactly that one.
        /// </summary>
        private Guid AddIsGoingOnlineFlagInstance(string owner)
        {
            var key = Guid.NewGuid();
            isGoingOnlineFlags[key] = owner;
            return key;
        }

        private void RemoveIsGoingOnlineFlagInstance(Guid key)
        {
            isGoingOnlineFlags.Remove(key);
        }

        #endregion

        #region Nodes of the project

        /// <summary>
        /// Every node of every open graph (the project view and the device views).
        /// </summary>
        public AbstractNode[] GetAbstractNodesUnsorted()
        {
            var nodes = new List<AbstractNode>();
            foreach (TabPage page in tabControlMain.TabPages)
            {
                if (page.Tag is Views.GraphView view && view.GraphDoc != null)
                {
                    nodes.AddRange(view.GraphDoc.GetNodes());
                }
            }
            return nodes.Distinct().ToArray();
        }

        /// <summary>
        /// The project's nodes in node-ID order.
        /// </summary>
        public AbstractNode[] GetAbstractNodes()
        {
            AbstractNode[] nodes = GetAbstractNodesUnsorted();
            Array.Sort(nodes, Comparators.NodeId);
            return nodes;
        }

        /// <summary>
        /// The project's nodes of type T; a type number of -1 takes every type number.
        /// </summary>
        public List<T> GetAbstractNodes<T>(int typeNumber = -1) where T : class
        {
            return GetAbstractNodes().OfType<T>().Where(node => typeNumber == -1 || (node as AbstractNode).TypeNumber == typeNumber).ToList();
        }

        public IEnumerable<GraphLink> GetGraphLinks()
        {
            return ProjectView.Document.OfType<GraphLink>().ToList();
        }

        public AbstractNode FindNodeFromID(string nodeID, AbstractNode[] nodes = null)
        {
            if (nodeID == null)
            {
                return null;
            }
            if (nodes != null && FileNodeSearchDictionary != null)
            {
                AbstractNode found;
                return FileNodeSearchDictionary.TryGetValue(nodeID, out found) ? found : null;
            }
            return (nodes ?? GetAbstractNodesUnsorted()).FirstOrDefault(node => nodeID.Equals(node.NodeID));
        }

        public AbstractNode MatchNodeFromID(string nodeID, AbstractNode[] nodes)
        {
            return FindNodeFromID(nodeID, nodes);
        }

        public SummingMixer FindSummingMixerFromID(string nodeID)
        {
            return GetAbstractNodes<SummingMixer>().FirstOrDefault(node => nodeID.Equals(node.NodeID));
        }

        /// <summary>
        /// Maps node IDs to nodes. A node whose ID is already taken gets a new one; the list
        /// returns (node, old ID, new ID) for each, so links read from the file can follow.
        /// </summary>
        public Dictionary<string, AbstractNode> GetNodeHashtable(AbstractNode[] nodes, out List<Tuple<AbstractNode, string, string>> collisions)
        {
            var table = new Dictionary<string, AbstractNode>();
            collisions = new List<Tuple<AbstractNode, string, string>>();
            foreach (AbstractNode node in nodes)
            {
                if (node.NodeID == null)
                {
                    continue;
                }
                if (table.ContainsKey(node.NodeID))
                {
                    string oldID = node.NodeID;
                    node.NodeID = GetUsableNodeIDString();
                    collisions.Add(Tuple.Create(node, oldID, node.NodeID));
                }
                table[node.NodeID] = node;
            }
            return table;
        }

        public ushort GetUsableNodeID()
        {
            return (ushort)nodeIDService.GetNextID();
        }

        public string GetUsableNodeIDString()
        {
            return GetUsableNodeID().ToString("000000");
        }

        /// <summary>
        /// Amplifiers can sit behind another device without a network address of their own;
        /// every other device is on the network.
        /// </summary>
        private static bool IsNetworkedNode(NetworkNode node)
        {
            return !(node is Gonzo gonzo) || gonzo.IsNetworked;
        }

        public NetworkNode[] GetMainESP()
        {
            return GetAbstractNodes<NetworkNode>().Where(node => node.IsMainESP).ToArray();
        }

        public List<NetworkNode> GetConnectedDSP()
        {
            return GetAbstractNodes<NetworkNode>().Where(node => node.IsConnected).ToList();
        }

        public List<ESP> GetConnectedESP()
        {
            return GetAbstractNodes<ESP>().Where(node => node.IsConnected).ToList();
        }

        public int GetNetworkedDeviceCount()
        {
            return GetAbstractNodes<NetworkNode>().Count(node => IsNetworkedNode(node));
        }

        public NetworkNode GetDeviceFromMacAddress(string macAddress)
        {
            NetworkNode device;
            if (macAddress != null && MacToDeviceTable.TryGetValue(macAddress, out device))
            {
                return device;
            }
            return GetAbstractNodes<NetworkNode>().FirstOrDefault(node => string.Equals(node.MacAddress, macAddress, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerable<Gonzo> GetPsxWithDuplicatePorts(int port)
        {
            return GetAbstractNodes<Gonzo>().Where(gnz => gnz.IsPowerShareX && gnz.GetProperty(Gonzo.PROP_IP_PORT)?.GetValueString() == port.ToString());
        }

        public IEnumerable<Gonzo> GetPsxWithDuplicateSerialPorts(int port)
        {
            return GetAbstractNodes<Gonzo>().Where(gnz => gnz.IsPowerShareX && gnz.GetProperty(Gonzo.PROP_SERIAL_PORT_NUMBER)?.GetValueString() == port.ToString());
        }

        public bool IsNodeInParameterSet(AbstractNode node)
        {
            return ProjectParamSets.Cast<Norvivex.Creator.PanelObjects.PanelObject>().Any(pset => pset.ContainsNode(node));
        }

        public bool IsNodeInGroup(AbstractNode node)
        {
            return ProjectGroups.Cast<Norvivex.Creator.PanelObjects.PanelObject>().Any(group => group.ContainsNode(node));
        }

        public bool IsNodeInRCGroup(AbstractNode node)
        {
            return RCProjectGroups.Cast<Norvivex.Creator.PanelObjects.PanelObject>().Any(group => group.ContainsNode(node));
        }

        public bool IsNodeInTimer(AbstractNode node)
        {
            return ProjectTimers.Cast<Norvivex.Creator.PanelObjects.PanelObject>().Any(timer => timer.ContainsNode(node));
        }

        public bool GetLogicForType(Type type)
        {
            return typeof(SPModuleNode).IsAssignableFrom(type) ? LogicVisibleSp : LogicVisibleGlobal;
        }

        #endregion

        #region Project network address

        public NetworkAddressData NetworkAddress { get; } = new NetworkAddressData();

        public int ProjectGatewayMask
        {
            get { return NetworkAddress.GatewayMask; }
            set { NetworkAddress.GatewayMask = value; }
        }

        public string ProjectGatewayAddress
        {
            get { return NetworkAddress.GatewayAddress; }
            set { NetworkAddress.GatewayAddress = value; }
        }

        public string ProjectNetworkAddress
        {
            get { return NetworkAddress.NetworkAddressPrefix; }
            set
            {
                NetworkAddress.NetworkAddressPrefix = value;
                // The project's devices keep their host part in the new network, as a project
                // file's devices do when it opens (ConvertAddress).
                foreach (NetworkNode device in GetAbstractNodes<NetworkNode>().Where(IsNetworkedNode))
                    device.IPAddress = ConvertAddress(device.IPAddress);
                ProjectNetworkChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string GetProjectNetworkAddressPrefix()
        {
            return NetworkAddress.NetworkAddressPrefix;
        }

        /// <summary>
        /// The address of a device: the index as the host part of the project network,
        /// e.g. network "192.168.0.0" (/24) and index 5 give "192.168.0.5".
        /// </summary>
        public string GetIPAddressFromAddressIndex(int addressIndex)
        {
            return Net.GatewayManager.Instance.GetIPAddressFromAddressIndex(ProjectGatewayMask, GetProjectNetworkAddressPrefix(), addressIndex);
        }

        /// <summary>
        /// The last part of an address, or -1 for an address that is not four numbers.
        /// </summary>
        public int GetAddressIndex(string ipAddress)
        {
            string[] parts = (ipAddress ?? string.Empty).Split('.');
            int index;
            return parts.Length == 4 && int.TryParse(parts[3], out index) ? index : -1;
        }

        public void SetIPAddressFromIndex(NetworkDevice device, int addressIndex)
        {
            string address = GetIPAddressFromAddressIndex(addressIndex);
            // A new device (address 0.0.0.0) takes the first address from the index on that no
            // project device has; one in the project network moves as its address property says.
            if (device is NetworkNode node && node.UsesIpAddress() && !OnTheNetwork(device.IPAddress))
                address = GetUsableAddress(ProjectGatewayMask, address, false, out addressIndex);
            device.IPAddress = address;
        }

        /// <summary>
        /// The first address from ip on (downwards when decrement is set, wrapping round the
        /// host addresses 1 to 254) that no project device has.
        /// </summary>
        public string GetUsableAddress(int gatewayMask, string ip, bool decrement, out int newIndex)
        {
            int start = Math.Max(1, Math.Min(254, GetAddressIndex(ip)));
            for (int step = 0; step < 254; step++)
            {
                newIndex = (start - 1 + (decrement ? -step : step) + 254) % 254 + 1;
                if (!ProjectDeviceHasAddressIndex(newIndex))
                {
                    return NetworkPart(ip) + "." + newIndex;
                }
            }
            throw new SubnetNoVacancyTypeException("No free address in the network of " + ip);
        }

        public bool ProjectDeviceHasAddressIndex(int addressIndex)
        {
            return GetProjectDeviceWithAddressIndex(addressIndex) != null;
        }

        public NetworkNode GetProjectDeviceWithAddressIndex(int addressIndex)
        {
            return GetAbstractNodes<NetworkNode>().FirstOrDefault(node => IsNetworkedNode(node) && GetAddressIndex(node.IPAddress) == addressIndex);
        }

        /// <summary>
        /// The network part of an address ("192.168.0.20" gives "192.168.0").
        /// </summary>
        private static string NetworkPart(string address)
        {
            int last = (address ?? string.Empty).LastIndexOf('.');
            return last < 0 ? address : address.Substring(0, last);
        }

        /// <summary>
        /// The address in the project's network: its host part in the project's network
        /// ("10.0.0.20" in the network 192.168.0.0/24 gives "192.168.0.20"); a project file's address
        /// that differs from this was written for another network. An address without a host
        /// part (an endpoint's 0.0.0.0 before it is associated) is kept as it is.
        /// </summary>
        public string ConvertAddress(string address)
        {
            int index = GetAddressIndex(address);
            return index <= 0 ? address : Net.GatewayManager.Instance.GetIPAddressFromAddressIndex(ProjectGatewayMask, GetProjectNetworkAddressPrefix(), index);
        }

        public string GetBroadcastAddress(string address)
        {
            return NetworkPart(address) + ".255";
        }

        public string GetProjectNetworkBroadcastAddress()
        {
            return NetworkAddress.BroadcastAddress;
        }

        public bool OnTheNetwork(string ipAddress)
        {
            return ipAddress != null && Net.GatewayManager.Instance.GetPrefixAddress(ProjectGatewayMask, ipAddress) == GetProjectNetworkAddressPrefix();
        }

        public bool OnTheNetwork(NetworkNode device)
        {
            return device != null && OnTheNetwork(device.IPAddress);
        }

        /// <summary>
        /// The addresses of the project's networked devices.
        /// </summary>
        public string[] getProjectAddresses()
        {
            return GetAbstractNodes<NetworkNode>().Where(node => IsNetworkedNode(node) && !string.IsNullOrEmpty(node.IPAddress)).Select(node => node.IPAddress).ToArray();
        }

        public string[] GetExternalAddresses()
        {
            return getProjectAddresses().Where(address => !OnTheNetwork(address)).ToArray();
        }

        #endregion

        #region Small helpers

        /// <summary>
        /// Pads text with spaces to the given width; longer text is kept whole.
        /// </summary>
        public string rightPadString(string text, int width)
        {
            return (text ?? string.Empty).PadRight(width);
        }

        /// <summary>
        /// Cuts a label to fit a width in pixels, ending it with "..." when cut.
        /// </summary>
        public string TrimLabelToPixels(string text, int width, Font font)
        {
            if (string.IsNullOrEmpty(text) || TextRenderer.MeasureText(text, font).Width <= width)
            {
                return text;
            }
            string trimmed = text;
            while (trimmed.Length > 0 && TextRenderer.MeasureText(trimmed + "...", font).Width > width)
            {
                trimmed = trimmed.Substring(0, trimmed.Length - 1);
            }
            return trimmed + "...";
        }

        /// <summary>
        /// Waits while the window keeps handling its messages.
        /// </summary>
        public void WaitMsecs(int msecs)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < msecs)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        public void KillSplashScreen()
        {
            Splasher.Close();
        }

        public void RefreshPropertyGrid()
        {
            _propertyPanel?.Refresh();
        }

        public void CloseProgressBarWindow()
        {
            if (ProgressBarWindow != null && !ProgressBarWindow.IsDisposed)
            {
                ProgressBarWindow.CanClose = true;
                ProgressBarWindow.DoClose();
            }
            ProgressBarWindow = null;
            IsShowingGoOnlineProgressBarWindow = false;
        }

        public ProgressBarWindow ProgressBarWindow { get; set; }
        public ProgressBarWindow ScanProgressBarWindow { get; set; }

        /// <summary>
        /// Moves the progress bar on by one step and returns the next value, which stays below 100.
        /// </summary>
        public int UpdateProgressBar(int increment, int nextIncrement, string label, bool fromGoOnline)
        {
            nextIncrement = Math.Min(nextIncrement + increment, 99);
            if (ProgressBarWindow != null && !ProgressBarWindow.IsDisposed)
            {
                ProgressBarWindow.SetLabel(label);
                ProgressBarWindow.SetValue(nextIncrement);
            }
            return nextIncrement;
        }

        #endregion

        #region Labels and texts

        private const string TEXT_LABEL_PROPAGATION = "Label Propagation";
        private const string TEXT_LABEL_PROPAGATION_OFF = "Off";
        private const string TEXT_ALL_DOWNSTREAM_SIGNALS = "All Downstream Signals";
        private const string TEXT_ALL_UPSTREAM_SIGNALS = "All Upstream Signals";
        private const string TEXT_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS = "All Upstream and Downstream Signals";
        private const string TEXT_FIRST_DOWNSTREAM_SIGNALS = "First Downstream Signals";
        private const string TEXT_FIRST_UPSTREAM_SIGNALS = "First Upstream Signals";
        private const string CONTEXT_ALL_DOWNSTREAM_SIGNALS = "Propagate to All Downstream Signals";
        private const string CONTEXT_ALL_UPSTREAM_SIGNALS = "Propagate to All Upstream Signals";
        private const string CONTEXT_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS = "Propagate to All Upstream and Downstream Signals";
        private const string CONTEXT_FIRST_DOWNSTREAM_SIGNALS = "Propagate to First Downstream Signals";
        private const string CONTEXT_FIRST_UPSTREAM_SIGNALS = "Propagate to First Upstream Signals";
        private const string COMBO_LABEL_PROPAGATION_OFF = "Labels: Off";
        private const string COMBO_ALL_DOWNSTREAM_SIGNALS = "Labels: All Downstream";
        private const string COMBO_ALL_UPSTREAM_SIGNALS = "Labels: All Upstream";
        private const string COMBO_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS = "Labels: All Up/Downstream";
        private const string COMBO_FIRST_DOWNSTREAM_SIGNALS = "Labels: First Downstream";
        private const string COMBO_FIRST_UPSTREAM_SIGNALS = "Labels: First Upstream";
        private const string TEXT_MASS_PROPAGATION_ENABLE = "Enable Mass Propagation";
        private const string TEXT_MASS_PROPAGATION_DISABLE = "Disable Mass Propagation";
        private const string TEXT_DDM_CONNECT = "Dante Domain Manager &Login";
        private const string TEXT_DDM_DISCONNECT = "Dante Domain Manager &Logout";
        private const string ShowAllDomainsText = "Show All";
        private const string ShowAdhocText = "Show Ad-hoc";
        private const string ShowNonDanteText = "Show Non-Dante";

        // The combo box entries in the order of SelectDirectionMenu's indexes.
        private readonly List<string> _directionValList = new List<string>
        {
            COMBO_LABEL_PROPAGATION_OFF,
            COMBO_ALL_DOWNSTREAM_SIGNALS,
            COMBO_ALL_UPSTREAM_SIGNALS,
            COMBO_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS,
            COMBO_FIRST_DOWNSTREAM_SIGNALS,
            COMBO_FIRST_UPSTREAM_SIGNALS
        };

        // The direction commands under the label propagation menu, in the same order.
        private static readonly CommandType[] LabelPropagationCommandTypes =
        {
            CommandType.TOOLS_LABEL_PROPAGATION_OFF,
            CommandType.TOOLS_ALL_DOWNSTREAM_SIGNALS,
            CommandType.TOOLS_ALL_UPSTREAM_SIGNALS,
            CommandType.TOOLS_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS,
            CommandType.TOOLS_FIRST_DOWNSTREAM_SIGNALS,
            CommandType.TOOLS_FIRST_UPSTREAM_SIGNALS
        };

        private readonly List<string> _zoomValList = new List<string>
        {
            "10%", "25%", "50%", "75%", "100%", "150%", "200%", "300%", "400%"
        };

        #endregion

        #region Fields of the pieces

        private Form _activeWindow;
        private bool projectTabOpen;
        private WireStyleType wireStyle = WireStyleType.Line;
        private bool isNetworkIgnoreMode;
        private bool isDynamicRoutingMode;
        private bool isRemoteConnectionMode;
        private bool isEnableEndpointControl;
        private bool isEndpointAssociationEnabled;
        private bool inRemoteTransition;
        private bool danteSubsystemEngaged;
        private bool sessionSaveProjectSettings;
        private bool _disableProjectFileUpload;
        private bool bypassArrayInit;
        private bool zoomInProgress;
        private bool _isDirectionChanging;
        private object _previousZoomSelection;
        private object _previousDirectionSelection;
        private AbstractNode prevDeserializeNode;
        private readonly LinkNodes linkNodes = new LinkNodes();
        private GoOverview _overView;
        private Form _overViewForm;
        private FIRManagerForm _FIRManagerForm;
        private TemperatureForm _temperatureForm;
        private SetPasswordDialog _setPasswdDialog;
        private ToolTip DirectionToolTip;
        private ToolTip DomainSelectionToolTip;
        private MenuItemEx LabelPropagationParentItem;
        private readonly List<MenuItemEx> LabelPropagationChildItems = new List<MenuItemEx>();
        private bool IsCheckedShowAll;
        private List<MenuItemEx> OldDanteDomainsList = new List<MenuItemEx>();
        public readonly ZoomLock ZoomBlocked = new ZoomLock();

        #endregion

        /// <summary>
        /// The project's network: the address prefix its devices share, the mask length and the
        /// gateway.
        /// </summary>
        public class NetworkAddressData
        {
            public string NetworkAddressPrefix { get; set; } = NetworkSettings.ProjectNetworkAddress;
            public int GatewayMask { get; set; } = 24;
            public string GatewayAddress { get; set; } = string.Empty;

            /// <summary>The broadcast address of the project network (prefix and mask).</summary>
            public string BroadcastAddress
            {
                get
                {
                    string address = NetworkAddressPrefix.Split('.').Length == 4 ? NetworkAddressPrefix : NetworkAddressPrefix + ".0";
                    return GatewayManager.Instance.GetBroadcastAddress(GatewayMask, address);
                }
            }
        }

        /// <summary>
        /// Holds the zoom box at its selection while locked.
        /// </summary>
        public class ZoomLock
        {
            private int lockCount;

            public bool IsLocked()
            {
                return lockCount > 0;
            }
        }
    }
}
