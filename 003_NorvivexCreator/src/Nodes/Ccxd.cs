/*
 * Represents one CC-xD controller in a project: a network node whose gain-control and
 * selector-control properties are linked to remote DSP properties, groups or parameter sets, and
 * which passes the linked level, mute and selection on to forms, tree views and the netlist. A
 * link arriving on the gain-control property builds one gain adapter, and Level and Mute read and
 * write through it. The selector control resolves to a linked SSelector or else to a parameter-set
 * bag, and value watchers follow it, rebuilding themselves when links change. Network settings
 * reach the device as indirect command messages over a short-lived communicator. Firmware updates
 * run through a native library whose static progress callback finds the right instance in a shared
 * handle dictionary. The DUT fields support a per-DSP programming walk, and InitDUT must run
 * before that walk so the member lists exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Northwoods.Go;

using Norvivex.Creator.General;
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Util;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Timers;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects.Groups;
using IDE.Menus;
using Norvivex.Creator.Views;
using Newtonsoft.Json;
using Tftp.Net;

using Serilog;

using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// ControlCount, derived from TypeNumber, is the cap used throughout the interface
    /// implementations below. It limits how many parameter sets the selector accepts and how many
    /// controls the netlist selector entry describes.
    /// </summary>
    [CanAddToProject]
    public sealed class Ccxd
        : VersionedNetworkDevice
        , Net.ScanInfoController.IIsnOnNetwork
        , Norvivex.Creator.Net.GatewayManager.INetListCitizen
        , Norvivex.Creator.Properties.CreatorProperty.ISelectorPropHostSplitsPSLs
        , Norvivex.Creator.Nodes.Devices.Views.IAdjustableSelector
        , Norvivex.Creator.Tree.CreatorPropertyTreeNode.IAddLimitPropertyTree
        , Norvivex.Creator.Tree.CreatorPropertyTreeNode.IDoubleClickSubnodes
        , Norvivex.Creator.Tree.IVolumeLimit
        , Norvivex.Creator.Properties.CreatorProperty.ICreatorPropertyCanLinkOverride
    {
        /// <summary>
        /// Predicate that GetGain and SetGain apply to the current adapter. Level passes HasLevel
        /// and Mute passes HasMute, so a value is read or written only while the adapter still
        /// supports that part.
        /// </summary>
        private delegate bool AdapterConstraint(GainPropertyAdapterBase adapter);
        /// <summary>
        /// Signature of the static Create methods of the adapter types. AddGainAdapter calls it
        /// with this node and the first remote owner object linked to the gain control.
        /// </summary>
        private delegate GainPropertyAdapterBase GainAdapterFactory(Ccxd owner, ICreatorObject obj);

        /// <summary>
        /// Cdecl callback that the native update library calls with the device handle, a stage
        /// number and a percentage or result code. The static Progress method receives it and
        /// routes it to the matching instance.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int ProgressDelegate(uint dev, int stage, int percent);

        /// <summary>
        /// Outcome of AsyncQueryBetaconModeSwitchPossible. The native return code is turned into
        /// text and matched against the Description attributes, so 0 maps to OK and -100 to Failed,
        /// with Failed passed in as the fallback.
        /// </summary>
        public enum AsyncQueryBetaconModeSwitchResult
        {
            [Description("-100")]
            Failed = 0,
            [Description("0")]
            OK = 1,
            No = 2,
        }

        /// <summary>
        /// Property names shared with remote nodes. When links are added or removed, a linked
        /// source property whose name equals level is treated as a level source.
        /// </summary>
        public const string PROP_LEVEL = "level";
        public const string PROP_MUTE = "mute";
        public const string PROP_SELECTION = "selection";

        /// <summary>
        /// Names of the volume limit properties. PropertyMaximum, PropertyMinimum and PropertyStep
        /// look them up again on each access rather than caching the property objects.
        /// </summary>
        private const string PROP_MAXIMUM = "maximum";
        private const string PROP_MINIMUM = "minimum";
        private const string PROP_STEP = "stepSize";

        private static readonly string[] CONTEXT_EDIT_PROP_NAMES = { PROP_MAXIMUM, PROP_MINIMUM, PROP_STEP };

        /// <summary>
        /// There is at most one adapter at a time. It is null whenever the gain control has no
        /// supported link, and Level, Mute, HasGain and the LCD text then fall back to their
        /// defaults.
        /// </summary>
        private GainPropertyAdapterBase _gainAdapter;

        /// <summary>
        /// Kind of source the current adapter came from. A change of kind is what makes
        /// UpdateGroupOrDevice resync the level limits.
        /// </summary>
        private GroupOrDevice _groupOrDevice;

        public event EventHandler LevelChanged;
        public event EventHandler MuteChanged;
        public event EventHandler SelectionChanged;
        public event EventHandler SelectionsChanged;
        public event EventHandler<SelectionReorderedEventArgs> SelectionsReordered;

        /// <summary>
        /// Adds the ordinary property nodes to this node's tree. CreateTreeNode filters the gain
        /// and selector controls out of it because they get their own subtrees.
        /// </summary>
        private readonly PropertyNodeEditor _propEditor;
        public const string SELECTOR = "Selector";

        public const string PROP_GAIN_CONTROL = "gainControl";
        public const string PROP_SELECTOR_CONTROL = "selectorControl";
        public const string PROP_SELECTOR = "selector";

        /// <summary>
        /// Held in a static field so the delegate instance stays reachable while native code may
        /// call it. If a delegate handed to unmanaged code were collected, the library would be
        /// left holding a dangling function pointer.
        /// </summary>
        private static ProgressDelegate progress_keeper = Progress;

        /// <summary>
        /// Maps native device handles to the instance being updated so the static Progress callback
        /// can find it. Every access locks the dictionary itself, and an entry is removed once its
        /// update has an outcome.
        /// </summary>
        private static readonly Dictionary<uint, Ccxd> _lookup = new Dictionary<uint, Ccxd>();

        public const string PROP_NETWORK_DHCP = "networkDhcp";

        public const int CONTROL_MAX_ASSIGN = 4;

        private bool[][] fromGonzo;

        /// <summary>
        /// Created anew by Connect or ConnectIndirect and set to null by every Disconnect. A
        /// non-null value therefore means a connection was opened since the last disconnect.
        /// </summary>
        private Norvivex.Creator.Net.DeviceCommunicator _communicator;
        /// <summary>
        /// When set, OnBeforePropertyValueChange accepts an address typed within the same subnet
        /// exactly as given. Otherwise the address is moved to the nearest usable one.
        /// </summary>
        public bool ForceIP = false;

        /// <summary>
        /// DUTResultSet records whether DUTResult holds an outcome for the DSP named in
        /// DeviceUnderTest. SetDUTResult sets both fields and InitDUT clears both.
        /// </summary>
        public bool DUTResultSet = false;
        public bool DUTResult = false;

        private bool _DUTInSnapshotProgramming = false;
        private bool _DUTInSnapshotProgrammingFlagSet = false;
        /// <summary>
        /// Both lists are created by InitDUT and filled during SerializeProgrammingForOwnerDSP, and
        /// OverrideDutValue walks them to cascade an override.
        /// </summary>
        private ArrayList memberPanelObjs; // ParameterSet, Group
        private ArrayList memberControlObjs; // Ccxd, Technic

        /// <summary>
        /// Outcome of the running firmware update. It is null while the update is in progress and
        /// is set by ResolveProgress at the verify stage; DoUpdate polls it to know when to stop
        /// waiting.
        /// </summary>
        private bool? _result = null;

        /// <summary>
        /// Progress sink of the current update. DoThreadedUpdateBody assigns it before the native
        /// update starts, because ResolveProgress writes to it from inside the callback.
        /// </summary>
        private IProgress _progress;

        /// <summary>
        /// Native entry points of the CC-xD update library, all marshalling strings as Unicode and
        /// returning an int status. DoUpdate treats a nonzero return from CCxD_UpdateFirmware as an
        /// immediate failure.
        /// </summary>
        [DllImport("CC-xD_update.dll", CharSet = CharSet.Unicode, EntryPoint = "CCxD_ReadOperationMode")]
        private static extern int CCxD_ReadOperationMode(uint hdev, ref byte mode);

        [DllImport("CC-xD_update.dll", CharSet = CharSet.Unicode, EntryPoint = "CCxD_SetFirmwareFile")]
        private static extern int CCxD_SetFirmwareFile(string filepath, StringBuilder ver_str, int ver_str_sz);

        [DllImport("CC-xD_update.dll", CharSet = CharSet.Unicode, EntryPoint = "CCxD_SetNetworkCfg")]
        private static extern int CCxD_SetNetworkCfg(uint dev, string desc, uint timeout);

        [DllImport("CC-xD_update.dll", CharSet = CharSet.Unicode, EntryPoint = "CCxD_RebootDevice")]
        private static extern int CCxD_RebootDevice(uint dev);

        [DllImport("CC-xD_update.dll", CharSet = CharSet.Unicode, EntryPoint = "CCxD_UpdateFirmware")]
        private static extern
           int CCxD_UpdateFirmware(
              uint hdev,
              [MarshalAs(UnmanagedType.FunctionPtr)] ProgressDelegate callback);


        /// <summary>
        /// Adds the property's tree node to the root and returns it. A null property adds nothing
        /// and returns null, so callers can pass a lookup result straight in.
        /// </summary>
        private CreatorTreeNode AppendPropertyTreeNode(CreatorTreeView root, NodeProperty prop)
        {
            CreatorTreeNode node = null;

            if( prop != null )
            {
                node = prop.CreateTreeNode(MyCreatorTreeProps);
                root.Nodes.Add(node);
            }

            return node;
        }

        /// <summary>
        /// Address of the CREATOR target, index 0. Every command built in this class pairs it with
        /// MyAddress, CREATOR address first.
        /// </summary>
        private Address CreatorAddress
        {
            get
            {
                return new Address(TargetType.CREATOR, 0);
            }
        }

        /// <summary>
        /// Built anew on each access so the ControlCount it carries follows the current TypeNumber.
        /// </summary>
        private Norvivex.Creator.Tree.CreateTreeProps MyCreatorTreeProps => new CreateTreeProps(true, ControlCount);

        /// <summary>
        /// Opens a fresh connection for one indirect command, waits one second, disconnects and
        /// returns the reply. A connection left open from earlier is closed first, so a false
        /// return from Connect here means a real failure rather than "already connected". A failed
        /// connect always shows a message box and returns null. On an exception the reply is null,
        /// a popup appears only if showExceptionPopups is set, and the connection stays open until
        /// the dangling-connection check of the next call closes it.
        /// </summary>
        private string DoSendDirectIndirectMessage(string label, Norvivex.Creator.Net.Command command, bool showExceptionPopups)
        {
            if( IsConnected )
            {
                ApplicationLog.Debug(String.Format("ERROR, {0}:  CC-xD closed dangling Connection", label));
                Disconnect();
            }

            try
            {
                if( !Connect() )
                {
                    MessageBox.Show(String.Format("{0} failed.  Unable to connect to device", label));
                    return null;
                }
                ActionMessage message = new ActionMessage(this.CreatorAddress, this.MyAddress, command);
                var response = _communicator.SendIndirectMessage(message);
                Thread.Sleep(1000);
                Disconnect();
                ApplicationLog.Debug(String.Format("{0} result:  {1}", label, response));
                return response;
            }
            catch( Exception ex )
            {
                if( showExceptionPopups )
                {
                    MessageBox.Show(String.Format("{0} failed.  Reason:  {1}", label, ex.ToString()));
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a netlist selector attribute through whichever selector GetSSelector resolves. It
        /// falls back to defaultValue when there is no selector or the attribute is missing. The
        /// value is unboxed by direct cast, so T must match the stored type exactly; a stored int
        /// cannot be read as long, for example.
        /// </summary>
        private T GetSSelectorProp<T>(string attrName, T defaultValue)
        {
            var selector = GetSSelector();
            var prop = selector == null ? null : selector.GetNetListSelectorProp(GetSelectorControlProperty(), attrName);
            return prop != null ? (T)prop.Value : defaultValue;
        }

        /// <summary>
        /// Address of this device, built from the target type that TypeNumber selects plus the
        /// hardware ID.
        /// </summary>
        private Address MyAddress
        {
            get
            {
                return new Address(GetMyTargetType(), HardwareID);
            }
        }

        /// <summary>
        /// OnMaximumChanged, OnMinimumChanged and OnStepChanged are attached in InitializeSubNode
        /// and detached in Dispose. Each one reports which of the three limit properties changed.
        /// </summary>
        private void OnMaximumChanged(object sender, EventArgs args)
        {
            RaiseLimitsChanged(PropertyMaximum);
        }

        private void OnMinimumChanged(object sender, EventArgs args)
        {
            RaiseLimitsChanged(PropertyMinimum);
        }

        private void OnStepChanged(object sender, EventArgs args)
        {
            RaiseLimitsChanged(PropertyStep);
        }

        /// <summary>
        /// Raises LimitsChanged with the changed property. IVolumeLimit.UpdatedValues subscribes
        /// listeners to this same event.
        /// </summary>
        private void RaiseLimitsChanged(CreatorProperty prop)
        {
            if( LimitsChanged != null )
            {
                LimitsChanged(this, new VolumeLimitPropertyEventArgs(prop));
            }
        }

        public event VolumeLimitPropertyEventHandler LimitsChanged;

        /// <summary>
        /// Synchronous wrapper around the single-command send. The optional callback receives the
        /// reply, or null after any failure.
        /// </summary>
        private void SendDirectIndirectMessage(string label, Command command, bool showExceptionPopups, Action<string> recvCallback)
        {
            string response = DoSendDirectIndirectMessage(label, command, showExceptionPopups);

            if( recvCallback != null )
                recvCallback(response);
        }

        /// <summary>
        /// Runs the blocking send on a thread-pool thread, so the caller is free during the
        /// connect, the one-second wait and the disconnect.
        /// </summary>
        private async Task<string> SendDirectIndirectMessageAsync(string label, Command command, bool showExceptionPopups)
        {
            return await Task.Run(() =>
            {
                return DoSendDirectIndirectMessage(label, command, showExceptionPopups);
            });
        }

        /// <summary>
        /// Writes a selector attribute through the resolved selector and does nothing when
        /// GetSSelector finds none.
        /// </summary>
        private void SetSSelectorProp(string attrName, object value)
        {
            var selector = GetSSelector();
            if( selector == null ) { return; }
            selector.SetSSelectorValue(GetSelectorControlProperty(), attrName, value);
        }

        /// <summary>
        /// Always allows the link and only warns. The warning appears when the parameter-set bag
        /// already holds more channels than ControlCount, for example three channels when
        /// ControlCount is 2.
        /// </summary>
        bool Properties.CreatorProperty.ISelectorPropHostSplitsPSLs.CanAddRemotePanelObject(Properties.CreatorProperty prop, ParameterSet[] psets)
        {
            if (PSetBagGetBag().ChannelCount > ControlCount)
            {
                MessageBox.Show(String.Format("Warning:  only the first {0} Parameter Sets can be selected.", ControlCount));
            }
            return true;
        }

        NodeProperty Properties.CreatorProperty.ISelectorPropHostSplitsPSLs.GetSelectorProp(Properties.CreatorProperty prop)
        {
            return this.GetSelectorProperty();
        }

        bool Properties.CreatorProperty.ISelectorPropHostSplitsPSLs.HasValidRemoteObjectCount(Properties.CreatorProperty prop)
        {
            return true;
        }

        /// <summary>
        /// Reads the device's operation mode through the native library on a pool thread and stores
        /// the derived BetaconMode on ccxd, whatever the native call returned. It then maps the
        /// native status code to the enum. mode starts preset, so if the native call leaves it
        /// unwritten, GetCcxdMode sees neither 0 nor 1 and yields Invalid unless the
        /// firmware-prefix check matches first.
        /// </summary>
        public static async Task<AsyncQueryBetaconModeSwitchResult> AsyncQueryBetaconModeSwitchPossible(uint hdev, Ccxd ccxd)
        {
            return await Task<string>.Run(() =>
            {
                byte mode = 0xFB;
                var result = CCxD_ReadOperationMode(hdev, ref mode);

                ccxd.SetBetaconMode(GetCcxdMode(ccxd, mode));

                return result.ToString();
            }).ContinueWith(x => { return EnumHelper<AsyncQueryBetaconModeSwitchResult>.FromDescription(x.Result, AsyncQueryBetaconModeSwitchResult.Failed); });
        }

        /// <summary>
        /// A null node gives Invalid. Firmware text beginning with the current culture's text for
        /// 0.2 counts as Betacon whatever the mode byte says, so 0.2 and 0.25 both match. Otherwise
        /// mode 0 gives Betacon, 1 gives ControlSpace and any other value Invalid. Under a culture
        /// with a comma decimal separator the prefix compared is 0,2.
        /// </summary>
        private static BetaconMode GetCcxdMode(Ccxd ccxd, byte mode)
        {
            if( null == ccxd )
            {
                return BetaconMode.Invalid;
            }
            if( ccxd.FirmVersion.StartsWith(0.2.ToString()) )
            {
                return BetaconMode.Betacon;
            }
            if( mode == 0 )
            {
                return BetaconMode.Betacon;
            }
            if( mode == 1 )
            {
                return BetaconMode.ControlSpace;
            }
            return BetaconMode.Invalid;
        }

        /// <summary>
        /// Assigned only in the constructor, InitializeCcxd and SetBetaconMode. ReadyToGoOnline and
        /// ResolveDevice branch on it.
        /// </summary>
        public BetaconMode BetaconMode { get; private set; }

        /// <summary>
        /// Sends the mode-change command and returns null on success or an error text otherwise. A
        /// mode whose Description is blank is refused before anything is sent. The reply mOK means
        /// success. A null reply, which DoSendDirectIndirectMessage gives after a connect failure
        /// or exception, becomes an internal-error text, and any other reply is returned as the
        /// error itself.
        /// </summary>
        public async Task<string> ChangeDeviceBetaconMode(BetaconMode mode)
        {
            if( String.IsNullOrWhiteSpace(EnumHelper<BetaconMode>.GetDescription(mode)) )
            {
                return "Mode change failed.  Unexpected Betacon mode:  " + mode.ToString();
            }
            return await this.SendDirectIndirectMessageAsync("Mode change", Command.MakeUpdateMode(mode), true)
                .ContinueWith((x) =>
                {
                    if( "mOK" == x.Result )
                        return null;
                    return x.Result == null ? "Mode change failed.  Internal error" : x.Result;
                });
        }

        /// <summary>
        /// Number of physical controls by model: TypeNumber 0 gives 1, 1 gives 2, 2 gives 4, and
        /// anything else -1. CanLink and CanAddRemotePanelObject compare parameter-set counts
        /// against it, and it is also passed into the tree props and the selector netlist entry.
        /// </summary>
        public int ControlCount
        {
            get
            {
                switch ( TypeNumber )
                {
                    case 0: return 1;
                    case 1: return 2;
                    case 2: return 4;
                    default: return -1;
                }
            }
        }

        /// <summary>
        /// Raised when a link on a control property is added or removed. Dispose clears all four
        /// control events so subscribers are released together with the node.
        /// </summary>
        public event ControlPropertyEventHandler ControlRemoteObjectAdded;
        public event ControlPropertyEventHandler ControlRemoteObjectRemoved;

        public event ControlPropertyEventHandler ControlBankRemoteLevelChanged;
        public event ControlPropertyEventHandler ControlBankRemoteMuteChanged;

        /// <summary>
        /// Supplies the parameter-set bag that stands in for a selector when no SSelector is
        /// linked. GetBag receives this node, the selector control and the selection property on
        /// every call.
        /// </summary>
        private readonly PSetBagHandle _psetBag = new PSetBagHandle();

        /// <summary>
        /// Watchers on the selector control and on the current selector. They are always released
        /// before being assigned again, so handlers are never doubled.
        /// </summary>
        private readonly List<IValueWatcher> _watchers = new List<IValueWatcher>();

        /// <summary>
        /// Stays -1 until assigned through NetlistID. It is embedded in netlist node IDs and
        /// LOCKPUI entries.
        /// </summary>
        private int _netlistID = -1;

        /// <summary>
        /// NodeID of the DSP the current programming walk is for, empty after InitDUT. A repeated
        /// query for the same DSP returns the recorded result instead of walking again.
        /// </summary>
        public string DeviceUnderTest = "";

        private Dictionary<uint, CCxD_Result> CCxD_UpdateResultLst = new Dictionary<uint, CCxD_Result>();

        //-------------------------------------------------------------

        public Ccxd()
        {
            // A new node starts with no known mode, no MAC and off the network. It cannot be added
            // to parameter sets, groups or timers, but its properties can be set. IPPort starts at
            // 9009 and IndirectPort at 9802; SetCcxdTcpIpPort later switches IPPort to 10001.
            BetaconMode = BetaconMode.Invalid;
            this._propEditor = new PropertyNodeEditor(this, Ccxd.PROP_GAIN_CONTROL);
            this.MacAddress = null;
            IsOnNetwork = false;
            AllowAddToParameterSet = false;
            AllowAddToGroup = false;
            AllowAddToTimer = false;
            AllowSetProperties = true;
            this.IPPort = 9009;
            this.IndirectPort = 9802;
        }

        /// <summary>
        /// Installs the gain adapter for a new link on the gain control. An existing adapter of the
        /// requested type T is kept as is, which also skips the level resync. An adapter of any
        /// other type is released first. The new adapter is created from the first remote owner
        /// object, so the gain control must already hold at least one link when this runs.
        /// </summary>
        private void AddGainAdapter<T>(GainAdapterFactory factory, RemoteProperty remoteProperty, GroupOrDevice groupOrDevice)
        {
            if( null != this._gainAdapter )
            {
                if( this._gainAdapter is T )
                    return;
                ReleaseGainAdapter();
            }
            var adapterOwner = GetGainControlProperty().GetRemoteOwnerObjects()[0];
            var ownerOwnable = adapterOwner as IOwnable;
            // A source that is not IOwnable binds with a null remote owner.
            var remoteOwner = ownerOwnable == null ? null : ownerOwnable.OwnerDSP;
            // The adapter must be assigned before UpdateGroupOrDevice, because the resync it may
            // trigger reads the adapter's LevelMinimum and LevelMaximum.
            this._gainAdapter = factory(this, adapterOwner);
            UpdateGroupOrDevice(groupOrDevice);
            BindGainAdapter(remoteProperty, remoteOwner);
        }

        /// <summary>
        /// Stores the new source kind and resyncs the limits only when it differs from the stored
        /// kind. exist tells SyncLevelSetting whether a kind was known before. With no previous
        /// kind the limit values are always overwritten; otherwise only values outside the
        /// adapter's range are replaced. Two groups whose base objects sit on the same device type
        /// compare equal, so switching between them does not resync.
        /// </summary>
        private void UpdateGroupOrDevice(GroupOrDevice groupOrDevice)
        {
            if( this._groupOrDevice == null || false == this._groupOrDevice.Equals(groupOrDevice) )
            {
                var exist = this._groupOrDevice != null;
                this._groupOrDevice = groupOrDevice;
                SyncLevelSettings(exist);
            }
        }

        /// <summary>
        /// Handles a group linked to the gain control. It installs a group adapter, copies the
        /// group's level into this node's level property and, for a Gonzo group, lowers a positive
        /// maximum limit to 0.
        /// </summary>
        private void AddGroupGainPropertyAdapter(object sender, RemotePanelObjectEventArgs args)
        {
            if( args == null || args.RemotePanelObject == null )
            {
                return;
            }
            // Setup Level/Mute Property adapter for Group object.
            // So GroupGainPropertyAdapter will be created only for GainControl.
            AddGainAdapter<GroupGainPropertyAdapter>(GroupGainPropertyAdapter.Create, null, new GroupOrDevice(args.RemotePanelObject.SrcPanelObject as Group));

            PanelObject panelObject = args.RemotePanelObject.SrcPanelObject;
            if( panelObject is Group )
            {
                NodeProperty level = this.GetProperty(PROP_LEVEL) as NodeProperty;
                if( level == null )
                {
                    return;
                }
                Group group = panelObject as Group;
                level.SetValue(group[PROP_LEVEL]);

                // Only a maximum above 0 is lowered: a maximum of 12 becomes 0, while one already
                // at or below 0 is left alone.
                if( group.IsGonzoGroup() && (double)level.LimitProperty.Max > 0 ) {
                    level.LimitProperty.SetMaxValue(0d);
                }
            }
            // The event carries the gain-control property that received the link, taken from
            // OwnerObject. It is skipped when the owner is not a NodeProperty.
            NodeProperty nodeProperty = args.OwnerObject as NodeProperty;
            if( nodeProperty != null && ControlRemoteObjectAdded != null )
            {
                ControlRemoteObjectAdded(this, new ControlPropertyEventArgs(nodeProperty));
            }
        }

        
        /// <summary>
        /// Handles a device property linked to the gain control. It installs a level adapter keyed
        /// to the remote node's owning DSP and arranges for release when that node disappears. When
        /// the source is a level property, it mirrors the source value and listens for later
        /// changes.
        /// </summary>
        private void AddLevelGainPropertyAdapter(object sender, RemotePropertyEventArgs args)
        {
            if( args == null || args.RemoteProperty == null )
            {
                return;
            }

            // Setup Level/Mute Property adapter for StreamNode object.
            // So GroupGainPropertyAdapter will be created only for GainControl.
            AddGainAdapter<LevelGainPropertyAdapter>(
                LevelGainPropertyAdapter.Create,
                 args.RemoteProperty,
                 new GroupOrDevice(args.RemoteNode.OwnerDSP));

            // clear gain adapter on remote node removed.
            IONode ionode = args.RemoteNode as IONode;
            // Only IONode sources announce their removal. For them, OnGainAdapterRemoteNodeRemoved
            // releases the adapter and drops the link.
            if ( ionode != null )
            {
                ionode.StreamNodeRemoved += OnGainAdapterRemoteNodeRemoved;
            }
            
            // Control.Level -> Remote.Gain Level
            // set receive on linked property value changed.
            NodeProperty remoteProperty = args.RemoteProperty.SrcProperty;
            if( remoteProperty == null )
            {
                return;
            }
            if( remoteProperty.Name == Ccxd.PROP_LEVEL )
            {
                NodeProperty level = this.GetProperty(PROP_LEVEL) as NodeProperty;
                if( level == null )
                {
                    return;
                }
                level.SetValue(remoteProperty.GetValue());
                // A level coming from a node owned by a Gonzo DSP caps this level's maximum at 0
                // when it was above 0, the same rule applied to Gonzo groups.
                if( remoteProperty.OwnerNode != null && remoteProperty.OwnerNode.OwnerDSP is Gonzo && (double)level.LimitProperty.Max > 0 ) {
                    level.LimitProperty.SetMaxValue(0d);
                }
                if( args.RemoteProperty.LinkType == LinkType.SNAPSHOT ) {
                    args.RemoteProperty.LinkType = LinkType.CONTROL;
                }
                // From here on, OnRemotePropertyLevelChanged keeps the local level in step,
                // clamped to the link's limits. RemoveLevelGainPropertyAdapter detaches it again.
                args.RemoteProperty.RemoteValueChanged += OnRemotePropertyLevelChanged;
            }
            NodeProperty nodeProperty = args.OwnerObject as NodeProperty;
            if( nodeProperty != null && ControlRemoteObjectAdded != null )
            {
                ControlRemoteObjectAdded(this, new ControlPropertyEventArgs(nodeProperty));
            }
        }

        private NodeProperty GetGainControlProperty()
        {
            return this.GetProperty(PROP_GAIN_CONTROL) as NodeProperty;
        }

        /// <summary>
        /// Detaches itself first so the node's removal is handled once. It then releases the
        /// adapter before removing the node's link from the gain control.
        /// </summary>
        private void OnGainAdapterRemoteNodeRemoved(object sender, EventArgs args)
        {
            IONode ionode = sender as IONode;
            if ( ionode == null )
            {
                return;
            }
            ionode.StreamNodeRemoved -= OnGainAdapterRemoteNodeRemoved;

            ReleaseGainAdapter();
            GetGainControlProperty().RemoveRemoteNode(ionode);
        }

        /// <summary>
        /// Unlinking any panel object from the gain control releases the adapter unconditionally.
        /// For a group source it also resets the level to 0 before raising
        /// ControlRemoteObjectRemoved. Unlike the add handler, args and its RemotePanelObject are
        /// used without null checks.
        /// </summary>
        private void RemoveGroupGainPropertyAdapter(object sender, RemotePanelObjectEventArgs args)
        {
            ReleaseGainAdapter();

            PanelObject panelObject = args.RemotePanelObject.SrcPanelObject;
            if( panelObject is Group )
            {
                NodeProperty level = this.GetProperty(PROP_LEVEL) as NodeProperty;
                if( level == null )
                {
                    return;
                }
                level.SetValue(0d);
            }

            NodeProperty nodeProperty = args.OwnerObject as NodeProperty;
            if( nodeProperty != null && ControlRemoteObjectRemoved != null )
            {
                ControlRemoteObjectRemoved(this, new ControlPropertyEventArgs(nodeProperty));
            }
        }

        /// <summary>
        /// Reacts to a link removed from the gain control. With no remote owners left, the whole
        /// adapter is released. Otherwise a removed level link drops only the adapter's level part,
        /// zeroes the local level and detaches its change handler, while a removed mute link drops
        /// only the mute part.
        /// </summary>
        private void RemoveLevelGainPropertyAdapter(object sender, RemotePropertyEventArgs args)
        {
            ICreatorObject[] remoteOwners = GetGainControlProperty().GetRemoteOwnerObjects();
            {
                // get all dependencies was released. release adapter.
                if( remoteOwners.Length == 0 )
                {
                    ReleaseGainAdapter();
                }
                // Control.Level = Remote.Gain Level was removed. release control setter.
                else if( args.RemoteProperty != null )
                {
                    if( args.RemoteProperty.Name.Equals(Ccxd.PROP_LEVEL) )
                    {
                        ReleaseLevel();
                        NodeProperty remoteProperty = args.RemoteProperty.SrcProperty;
                        if( remoteProperty == null )
                        {
                            return;
                        }
                        if( remoteProperty.Name == Ccxd.PROP_LEVEL )
                        {
                            NodeProperty level = this.GetProperty(PROP_LEVEL) as NodeProperty;
                            if( level == null )
                            {
                                return;
                            }
                            level.SetValue(0d);
                            args.RemoteProperty.RemoteValueChanged -= OnRemotePropertyLevelChanged;
                        }
                    }
                    else if( args.RemoteProperty.Name.Equals(Ccxd.PROP_MUTE) )
                    {
                        ReleaseMute();
                        return;
                    }
                }
            }

            IONode ionode = args.RemoteNode as IONode;
            if ( ionode != null )
            {
                ionode.StreamNodeRemoved -= OnGainAdapterRemoteNodeRemoved;
            }

            NodeProperty nodeProperty = args.OwnerObject as NodeProperty;
            if( nodeProperty != null && ControlRemoteObjectRemoved != null )
            {
                ControlRemoteObjectRemoved(this, new ControlPropertyEventArgs(nodeProperty));
            }
        }

        /// <summary>
        /// Adopts a scanned device's address and tells the scan, through the return value and
        /// bContinue, how to treat it. A device on a different gateway mask from the project
        /// returns true with bContinue set. A changed address index, or one already used in the
        /// project, reports a conflict and returns false with bContinue set. An unchanged, unique
        /// index returns true with bContinue cleared.
        /// </summary>
        public bool CreateConfigSWDevice(ScanResult newHardware, int projectMask, out bool bContinue)
        {
            this.GatewayMask = projectMask;
            int newDevAddrIdx = IDEForm.Instance.GetAddressIndex(newHardware.IPAddress);
            IDEForm.Instance.SetIPAddressFromIndex(this, newDevAddrIdx);
            int ipAddrIdx = this.AddressIndex;
            UpdateBottomStatus();
            double currDevFw = Creator.General.Utility.GetFwVersionFromString(newHardware.BuildVersion);
            // Only firmware parsed as 1.119 or newer is asked for its mask and gateway. Any error
            // is logged and not rethrown, and the connection is closed afterwards in every case.
            if( currDevFw >= 1.119 )
            {
                try
                {
                    ConnectIndirect();
                    ReceiveGatewayInfo();
                }
                catch( Exception exception )
                {
                    ApplicationLog.Error(exception);
                }
                finally
                {
                    Disconnect();
                }
            }
            if( this.GatewayMask != IDEForm.Instance.ProjectGatewayMask )
            {
                // ProjectView 上のデバイス網と異なるネットワークにある機器。
                bContinue = true;
                return true;
            }
            bool bDupAddr = IDEForm.Instance.ProjectDeviceHasAddressIndex(newDevAddrIdx); // 自身も含んで判定しているので、後でチェック。
            if( (ipAddrIdx != newDevAddrIdx) || bDupAddr )
            {
                // IP アドレスが変更となった機器か、重複アドレスがある機器。
                if( IsConnected )
                {
                    // Records the scanned address as out-of-network while the connection is still
                    // open, then closes the connection before the conflict is reported.
                    SetOutOfNetworkIP(newHardware.IPAddress);
                    Disconnect();
                }
                NetworkNode dupNodeWithSameNewIp = IDEForm.Instance.GetProjectDeviceWithAddressIndex(newDevAddrIdx);

                ScanInfoController.ReportDeviceIPorTypeConflict(
                    newHardware,
                    dupNodeWithSameNewIp,
                    this
                );
                bContinue = true;
                return false;
            }
            else
            {
                // IP アドレスの変更はない。
                bContinue = false;
                return true;
            }
        }

        /// <summary>
        /// Derived from TypeNumber on every read: 0 gives CC1D, 1 gives CC2D, 2 gives CC3D, and
        /// anything else UNKNOWN. The empty setter discards assignments, so the type cannot drift
        /// away from TypeNumber.
        /// </summary>
        public override Norvivex.Creator.Net.Define.DeviceTypes DeviceType
        {
            get
            {
                switch ( TypeNumber )
                {
                    case 0: return Norvivex.Creator.Net.Define.DeviceTypes.CC1D;
                    case 1: return Norvivex.Creator.Net.Define.DeviceTypes.CC2D;
                    case 2: return Norvivex.Creator.Net.Define.DeviceTypes.CC3D;
                    default: return Norvivex.Creator.Net.Define.DeviceTypes.UNKNOWN;
                }
            }
            protected set
            {
            }
        }

        /// <summary>
        /// Runs the action only when the property exists and its limit is a VolumeLimitProperty;
        /// otherwise nothing happens.
        /// </summary>
        private void IfPropLimit(CreatorProperty prop, Action<VolumeLimitProperty> action)
        {
            var limitProp = prop == null ? null : prop.LimitProperty as VolumeLimitProperty;
            if( limitProp == null ) { return; }
            action.Invoke(limitProp);
        }

        private CreatorProperty PropertyMaximum
        {
            get { return GetProperty(PROP_MAXIMUM); }
        }

        private CreatorProperty PropertyMinimum
        {
            get { return GetProperty(PROP_MINIMUM); }
        }

        private CreatorProperty PropertyStep
        {
            get { return GetProperty(PROP_STEP); }
        }

        /// <summary>
        /// Configures a NumericUpDown for editing the maximum from the limit's allowed range and
        /// step, then shows the current maximum. Each bound goes through ToString and double.Parse,
        /// so it round-trips through current-culture text. Maximum is set before Minimum, and a
        /// current value outside the resulting range makes the Value assignment throw, as
        /// NumericUpDown does.
        /// </summary>
        public void GetLevelMax(NumericUpDown upDown)
        {
            IfPropLimit(PropertyMaximum, (x) => 
            {
                upDown.Maximum = new decimal(double.Parse(x.GetMaxValueMax().ToString()));
                upDown.Increment = new decimal(double.Parse(x.GetMaxValueStep().ToString()));
                upDown.Minimum = new decimal(double.Parse(x.GetMaxValueMin().ToString()));
                upDown.Value = new decimal((double)PropertyMaximum.Value);
            });
        }

        /// <summary>
        /// Works like GetLevelMax for the minimum, except that a stored minimum below the control's
        /// Minimum is raised to it: -100 with a Minimum of -80 shows -80. A value above Maximum is
        /// not clamped.
        /// </summary>
        public void GetLevelMin(NumericUpDown upDown)
        {
            IfPropLimit(PropertyMinimum, (x) =>
            {
                upDown.Maximum = new decimal(double.Parse(x.GetMinValueMax().ToString()));
                upDown.Increment = new decimal(double.Parse(x.GetMinValueStep().ToString()));
                upDown.Minimum = new decimal(double.Parse(x.GetMinValueMin().ToString()));
                var value = new decimal((double)PropertyMinimum.Value);
                upDown.Value = value < upDown.Minimum ? upDown.Minimum : value;
            });
        }

        /// <summary>
        /// Works the same way for the step, then caps the control's Maximum at the step property's
        /// own limit maximum; a range up to 10 with a limit maximum of 6 ends at 6. The cap runs
        /// after Value is set and also when IfPropLimit skipped the action, so PropertyStep and its
        /// LimitProperty must exist.
        /// </summary>
        public void GetLevelStep(NumericUpDown upDown)
        {
            IfPropLimit(PropertyStep, (x) => 
            {
                upDown.Maximum = new decimal(double.Parse(x.GetStepValueMax().ToString()));
                upDown.Increment = new decimal(double.Parse(x.GetStepValueStep().ToString()));
                upDown.Minimum = new decimal(double.Parse(x.GetStepValueMin().ToString()));
                upDown.Value = new decimal((double)PropertyStep.Value);
            });
            var max = Convert.ToDecimal(PropertyStep.LimitProperty.Max);
            if( upDown.Maximum > max )
            {
                upDown.Maximum = max;
            }
        }

        /// <summary>
        /// The getter reads through the gain adapter only while it has a level part, and returns 0
        /// otherwise. The setter writes through the adapter under the same condition and then
        /// stores the value in the local level property in every case.
        /// </summary>
        public double Level
        {
            get
            {
                return GetGain<double>(PROP_LEVEL, 0d, (x) => { return x.HasLevel; });
            }
            set
            {
                SetGain<double>(PROP_LEVEL, value, (x) => { return x.HasLevel; });
                // 見栄えのため。
                this.SetPropertyValue(PROP_LEVEL, value);
            }
        }

        /// <summary>
        /// Returns defaultValue when there is no adapter or the constraint rejects it. A null
        /// constraint accepts any adapter.
        /// </summary>
        private T GetGain<T>(string propertyName, T defaultValue, AdapterConstraint constraint)
        {
            if( this._gainAdapter == null || (constraint != null && constraint(this._gainAdapter) == false) )
            {
                return defaultValue;
            }
            return this._gainAdapter.GetGainProp<T>(propertyName, defaultValue);
        }

        /// <summary>
        /// Does nothing, silently, when there is no adapter or the constraint rejects it.
        /// </summary>
        private void SetGain<T>(string propertyName, T value, AdapterConstraint constraint)
        {
            if( this._gainAdapter != null )
            {
                if( constraint == null || true == constraint(this._gainAdapter) )
                {
                    this._gainAdapter.SetGainProp(propertyName, value);
                }
            }
        }

        /// <summary>
        /// Reads false and ignores writes unless the adapter exists and still has a mute part.
        /// </summary>
        public bool Mute
        {
            get
            {
                return GetGain<bool>(PROP_MUTE, false, (x) => { return x.HasMute; });
            }
            set
            {
                SetGain<bool>(PROP_MUTE, value, (x) => { return x.HasMute; });
            }
        }

        /// <summary>
        /// Current selection taken from the resolved selector, or -1 when there is none.
        /// </summary>
        public int Selection
        {
            get
            {
                return this.GetSSelectorProp<int>(PROP_SELECTION, -1);
            }
            set
            {
                SetSSelectorProp(PROP_SELECTION, value);
                // 見栄えのため。
                this.SetPropertyValue(PROP_SELECTION, value);
            }
        }

        /// <summary>
        /// Returns an empty array, never null, when there is no selector.
        /// </summary>
        public int[] SelectionIndicies
        {
            get
            {
                var selector = GetSSelector();
                return selector != null ? selector.SelectionIndicies : new int[0];
            }
        }

        public void SetBetaconMode(BetaconMode mode)
        {
            BetaconMode = mode;
        }

        /// <summary>
        /// upDownButtonPushed plays no part in these three setters. The value goes straight to the
        /// matching limit property through PropertyHelper.
        /// </summary>
        public void SetLevelMax(object value, bool upDownButtonPushed)
        {
            PropertyHelper.SetProp(PropertyMaximum, value);
        }

        public void SetLevelMin(object value, bool upDownButtonPushed)
        {
            PropertyHelper.SetProp(PropertyMinimum, value);
        }

        public void SetLevelStep(object value, bool upDownButtonPushed)
        {
            PropertyHelper.SetProp(PropertyStep, value);
        }

        /// <summary>
        /// Text of the selector's DisplaySelection, or an empty string when there is no selector or
        /// no display selection.
        /// </summary>
        public string GetSelectorLCDValue()
        {
            var selector = GetSSelector();
            var currentSelector = selector == null ? null : selector.DisplaySelection;
            return currentSelector == null ? String.Empty : currentSelector.ToString();
        }

        /// <summary>
        /// Forgets the firmware version and MAC. With MacAddress null, ReadyToGoOnline becomes true
        /// even in Betacon mode.
        /// </summary>
        public override void TryOrphanDevice()
        {
            FirmVersion = UnkownFirmVersion;
            MacAddress = null;
        }

        /// <summary>
        /// Delegates to the adapter. Without an adapter both texts are empty and false is returned.
        /// </summary>
        public bool UpdateVolumeLCD(Util.TreeUpdater.UpdateVolumeLCDDelegate updater, bool displayMute, bool useOff, bool volumeValueChanges, out string volumeText, out string volumeValueText)
        {
            if( _gainAdapter == null )
            {
                volumeText = String.Empty;
                volumeValueText = String.Empty;
                return false;
            }
            return _gainAdapter.UpdateVolumeLCD(updater, displayMute, useOff, volumeValueChanges, out volumeText, out volumeValueText);
        }

        /// <summary>
        /// Pushes a changed address, mask or gateway to the device and returns whether anything was
        /// sent. Firmware 1.119 or newer receives all three; in silent mode nothing reboots here
        /// and the node is queued in devicesToReboot instead. Older firmware can take only the
        /// address. A mask or gateway change first goes through warnAlertCallback, which may set
        /// abort, and the address is then sent only if it changed and abort is still clear.
        /// </summary>
        public override bool UploadNetworkInfo(UploadNetworkInfoParams parms, IList<AbstractNode> devicesToReboot, ref bool abort)
        {
            bool uploaded = false;

            bool addrHasChanged = !parms.newDeviceIp.Equals(this.IPAddress);
            bool networkInfoHasChanged = addrHasChanged || parms.maskModified || parms.gatewayModified;

            var hasCreatorSetIpSupport = Creator.General.Utility.GetFwVersionFromString(this.FirmVersion) >= 1.119;
            // Concatenating the double uses the current culture, giving v1.119, or v1,119 where
            // the decimal separator is a comma.
            var allowCreatorSetIpVersionString = "v" + 1.119;

            if (networkInfoHasChanged)
            {
                if (hasCreatorSetIpSupport)
                {
                    if (parms.silentRebootMode)
                    {
                        IDEForm.Instance.SendNetworkParametersNoReboot(this,
                                                                       parms.newDeviceIp,
                                                                       this.MacAddress,
                                                                       parms.projectMaskAddress,
                                                                       parms.projectGateway);

                        devicesToReboot.Add(this);
                    }
                    else
                    {
                        // This branch runs only when silentRebootMode is false, so the flag passed
                        // on here is false.
                        IDEForm.Instance.SendNetworkParameters(this,
                                                               parms.newDeviceIp,
                                                               this.MacAddress,
                                                               parms.projectMaskAddress,
                                                               parms.projectGateway,
                                                               parms.silentRebootMode);
                    }
                    uploaded = true;
                }
                else
                {
                    if (parms.maskModified || parms.gatewayModified)
                    {
                        parms.warnAlertCallback.Invoke(addrHasChanged, allowCreatorSetIpVersionString, this.FirmVersion, ref abort);
                    }

                    if (addrHasChanged && !abort)
                    {
                        if (parms.silentRebootMode)
                        {
                            IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, this.MacAddress);

                            devicesToReboot.Add(this);
                        }
                        else
                        {
                            IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, this.MacAddress, parms.silentRebootMode);
                        }
                        uploaded = true;
                    }
                }
            }
            return uploaded;
        }

        /// <summary>
        /// True only when the DHCP property's text is exactly DHCP; a missing property counts as
        /// false. EnableDHCP below applies the same test.
        /// </summary>
        public override bool UsesDHCP
        {
            get
            {
                CreatorProperty dhcpProperty = GetProperty(PROP_NETWORK_DHCP);
                if( dhcpProperty == null )
                {
                    return false;
                }
                return dhcpProperty.GetValue().ToString().Equals("DHCP");
            }
        }

        public override bool EnableDHCP
        {
            get
            {
                CreatorProperty dhcpProperty = GetProperty(PROP_NETWORK_DHCP);
                if( dhcpProperty == null )
                {
                    return false;
                }
                return dhcpProperty.GetValue().ToString().Equals("DHCP");
            }
        }

        /// <summary>
        /// Assumes the DHCP property exists, and hands over its text and the current address as
        /// they are.
        /// </summary>
        public override DhcpDisplayConfiguration GetDhcpDisplayConfiguration()
        {
            return new DhcpDisplayConfiguration(GetProperty(PROP_NETWORK_DHCP).GetValue().ToString(), this.IPAddress);
        }

        /// <summary>
        /// Refreshes the title colour after the base class has applied the new state.
        /// </summary>
        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);
            UpdateTitleColor();
        }

        /// <summary>
        /// Online, the title is green (153, 200, 102) when the device is on the network and light
        /// grey when it is not. Offline, the title is always that same green.
        /// </summary>
        private void UpdateTitleColor()
        {
            if( IDEForm.Instance.IsOnline == true )
            {
                if( IsOnNetwork == true )
                {
                    SetTitleBackgroundColor(Color.FromArgb(255, 153, 200, 102));
                }
                else
                {
                    SetTitleBackgroundColor(Color.LightGray);
                }
            }
            else
            {
                SetTitleBackgroundColor(Color.FromArgb(255, 153, 200, 102));
            }
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new CcxdForm(this);
        }

        /// <summary>
        /// Undoes the limit subscriptions made in InitializeSubNode and disposes the watchers
        /// before clearing the control events and disposing the base. The three limit properties
        /// must still exist at this point.
        /// </summary>
        public override void Dispose()
        {
            PropertyMaximum.ValueChanged -= OnMaximumChanged;
            PropertyMinimum.ValueChanged -= OnMinimumChanged;
            PropertyStep.ValueChanged -= OnStepChanged;
            ReleaseWatchers();
            ControlRemoteObjectAdded = null;
            ControlRemoteObjectRemoved = null;
            ControlBankRemoteLevelChanged = null;
            ControlBankRemoteMuteChanged = null;
            base.Dispose();
        }

        public override void UpdateBottomStatus()
        {
            if( null != this.BottomStatus )
            {
                var addies = this.IPAddress.Split(new char[] { '.' });
                int mask = IDEForm.Instance.ProjectGatewayMask;
                if( mask >= 24 )
                {
                    this.BottomStatus.Text = "Address: " + addies[3];
                }
                else if( mask >= 16 )
                {
                    this.BottomStatus.Text = "Address: " + addies[2] + " . " + addies[3];
                }
                else
                {
                    this.BottomStatus.Text = "Address: " + VisibleID;
                }
            }
        }

        /// <summary>
        /// The Gonzo table is set up before the base initialisation, and the limit handlers attach
        /// after it. The three limit properties must exist by then, since they are dereferenced
        /// without checks.
        /// </summary>
        protected override void InitializeSubNode()
        {
          this.InitializeGonzoArray();
          base.InitializeSubNode();
          PropertyMaximum.ValueChanged += OnMaximumChanged;
          PropertyMinimum.ValueChanged += OnMinimumChanged;
          PropertyStep.ValueChanged += OnStepChanged;
        }

        public void ResetControl(string propName)
        {
        }

        /// <summary>
        /// Clears the selector control's links only when that property belongs to this node.
        /// </summary>
        public void ResetSelector()
        {
            var selectorControl = GetSelectorControlProperty();
            if( selectorControl != null && object.Equals(selectorControl.OwnerObject, this) )
            {
                selectorControl.ClearRemoteObject();
            }
        }

        public CcxdForm NodeForm
        {
            get { return base.NodeForm as CcxdForm; }
            set { base.NodeForm = value; }
        }

        /// <summary>
        /// Forwards only to a form that is open and not disposed; without one nothing happens.
        /// </summary>
        public void PatchAfterPSetRecall()
        {
            if( NodeForm != null && NodeForm.IsDisposed == false )
            {
                NodeForm.patchAfterPSetRecall();
            }
        }

        /// <summary>
        /// Builds the node-level properties and then each bank's, adding each bank's properties
        /// both to the flat list and to BankPropertyList. The gain control's four link events are
        /// then routed to the adapter handlers, and the watchers are rebuilt for the new property
        /// set.
        /// </summary>
        protected override void CreatePropertyList()
        {
            PropertiesList = MakeProperties(NodeInfo.CreatorPropertyInfoList);
            for ( int bank = 0; bank < NodeInfo.BankCount; ++bank )
            {
                var bankPropertyInfoList = NodeInfo.GetBankPropertyInfoList(bank);
                var props = MakeProperties(bankPropertyInfoList);
                this.PropertiesList.AddRange(props);
                this.BankPropertyList.Add(props);
            }
            var levelProperty = this.GetGainControlProperty();
            if( levelProperty != null )
            {
                levelProperty.RemotePropertyAdded += this.AddLevelGainPropertyAdapter;
                levelProperty.RemotePropertyRemoved += this.RemoveLevelGainPropertyAdapter;
                levelProperty.RemotePanelObjectAdded += this.AddGroupGainPropertyAdapter;
                levelProperty.RemotePanelObjectRemoved += this.RemoveGroupGainPropertyAdapter;
            }

            ReleaseWatchers();
            AssignWatchers();
        }

        /// <summary>
        /// Points the adapter's watchers at the given remote property and forwards its level and
        /// mute changes as this node's events. It then raises both events once so listeners read
        /// the new values straight away.
        /// </summary>
        private void BindGainAdapter(RemoteProperty remoteProperty, NetworkNode remoteOwner)
        {
            if( null == this._gainAdapter )
            {
                return;
            }
            this._gainAdapter.ReleaseWatchers();
            this._gainAdapter.AssignWatchers(remoteProperty);
            this._gainAdapter.LevelChanged += OnLevelPropertyChanged;
            this._gainAdapter.MuteChanged += OnMutePropertyChanged;
            RaiseLevelChanged();
            RaiseMuteChanged();
        }

        /// <summary>
        /// Fits one limit property to the adapter's range. For the maximum, the limit's own maximum
        /// is lowered to the adapter's LevelMaximum when it is higher; for the minimum, that
        /// maximum is set to LevelMaximum outright. The value is then replaced when no source kind
        /// was known before, or when it lies outside the adapter's range: with a range of -80 to
        /// 10, an existing maximum of 12 becomes 10. The limit must be a VolumeLimitProperty and
        /// the adapter non-null.
        /// </summary>
        private void SyncLevelSetting(string propName, double value, bool exist)
        {
            CreatorProperty prop = this.Properties[propName];
            VolumeLimitProperty limit = prop.LimitProperty as VolumeLimitProperty;
            {
                if( propName.Equals(PROP_MAXIMUM) )
                {
                    if( (double)limit.Max > this._gainAdapter.LevelMaximum )
                    {
                        limit.SetMaxValue(this._gainAdapter.LevelMaximum);
                    }
                }
                else if( propName.Equals(PROP_MINIMUM) )
                {
                    limit.SetMaxValue(this._gainAdapter.LevelMaximum);
                }
            }
            if( false == exist || (double)prop.GetValue() > this._gainAdapter.LevelMaximum || (double)prop.GetValue() < this._gainAdapter.LevelMinimum )
            {
                prop.Value = value;
            }
        }

        /// <summary>
        /// Skipped during project deserialization, so loaded limits are kept. The minimum is synced
        /// before the maximum. If they end up equal, they are separated by one step, moving
        /// whichever side sits on the adapter's bound: both at 10 with an adapter maximum of 10 and
        /// a step of 1 leaves the minimum at 9.
        /// </summary>
        private void SyncLevelSettings(bool exist)
        {
            if( ProjectFileDeserializer.IsDeserializing )
            {
                return;
            }
            SyncLevelSetting(PROP_MINIMUM, this._gainAdapter.LevelMinimum, exist);
            SyncLevelSetting(PROP_MAXIMUM, this._gainAdapter.LevelMaximum, exist);
            if( this.LevelMaximum == this.LevelMinimum )
            {
                if( LevelMaximum == this._gainAdapter.LevelMaximum )
                {
                    LevelMinimum -= LevelStepSize;
                }
                else if( LevelMinimum == this._gainAdapter.LevelMinimum )
                {
                    LevelMaximum += LevelStepSize;
                }
            }
        }
        /// <summary>
        /// Unhooks and drops the adapter, then raises level and mute changes so listeners fall back
        /// to the defaults GetGain returns when there is no adapter.
        /// </summary>
        private void ReleaseGainAdapter()
        {
            if( _gainAdapter == null ) { return; }
            _gainAdapter.LevelChanged -= OnLevelPropertyChanged;
            _gainAdapter.MuteChanged -= OnMutePropertyChanged;
            _gainAdapter.ReleaseWatchers();
            this._gainAdapter = null;
            RaiseLevelChanged();
            RaiseMuteChanged();
        }

        /// <summary>
        /// Keeps the adapter but stops forwarding level changes and marks it as having no level.
        /// Level, HasLevel and SerializeNetList then treat level as absent while mute keeps
        /// working. ReleaseMute below does the same for mute.
        /// </summary>
        private void ReleaseLevel()
        {
            if( null == this._gainAdapter )
            {
                return;
            }
            _gainAdapter.LevelChanged -= OnLevelPropertyChanged;
            this._gainAdapter.HasLevel = false;
            RaiseLevelChanged();
        }

        private void ReleaseMute()
        {
            if( null == this._gainAdapter )
            {
                return;
            }
            this._gainAdapter.MuteChanged -= OnMutePropertyChanged;
            this._gainAdapter.HasMute = false;
            RaiseMuteChanged();
        }

        private IValueWatcher MakeSelectorWatcher(NodeProperty sselectorProp)
        {
            return new RemoteObjectWatcher(sselectorProp);
        }

        /// <summary>
        /// Watches the selector control for any link change, and watches the current selector for
        /// changes of the selection value. A missing selector control installs nothing; a missing
        /// selector installs only the first watcher.
        /// </summary>
        public void AssignWatchers()
        {
            var selectorProp = GetSelectorControlProperty();
            if( selectorProp == null ) { return; }
            var selectorCtrlWatcher = MakeSelectorWatcher(selectorProp);
            if( selectorCtrlWatcher != null )
            {
                selectorCtrlWatcher.ValueChanged += OnWatcherUpdated;
                this._watchers.Add(selectorCtrlWatcher);
            }

            var selector = GetSSelector();
            if( selector == null ) { return; }
            var selectorWatcher = selector.MakeValueWatcher(PropertiesList, selectorProp, Ccxd.PROP_SELECTION);
            if( selectorWatcher != null )
            {
                selectorWatcher.ValueChanged += OnSelectionPropertyChanged;
                this._watchers.Add(selectorWatcher);
            }
        }

        /// <summary>
        /// Disposes every watcher, which detaches its event subscriptions, then empties the list.
        /// </summary>
        private void ReleaseWatchers()
        {
            GetSSelector();
            foreach( var watcher in this._watchers )
            {
                watcher.Dispose();
            }
            this._watchers.Clear();
        }

        /// <summary>
        /// Creates a node of the same kind under the same DSP and copies each property that also
        /// exists on the new node. The value is copied only when the property allows copying, while
        /// its remote links are copied in every case. Returns null when creation fails.
        /// </summary>
        public override AbstractNode CreateCopyNode()
        {
            NetworkNode dsp = this.OwnerDSP;
            AbstractNode node = AbstractNode.CreateInstance(this.NodeInfo, dsp);
            if( node == null )
            {
                return null;
            }
            foreach( CreatorProperty property in this.Properties )
            {
                CreatorProperty prop = node.GetProperty(property.Name);
                if( prop != null )
                {
                    if( prop.AllowCopy == true )
                    {
                        prop.CopyFrom(property);
                    }
                    ICreatorObject[] objects = property.GetRemoteOwnerObjects();
                    if( objects.Length > 0 )
                    {
                        prop.AddRemoteObject(objects);
                    }
                    RemotePanelObject[] panelObjects = property.GetRemotePanelObjects();
                    if( panelObjects.Length > 0 )
                    {
                        prop.AddRemoteObject(panelObjects);
                    }
                }
            }
            return node;
        }

        /// <summary>
        /// Integers above 0 become two-digit text and 0 or below becomes Off: 5 gives 05, 12 gives
        /// 12 and -3 gives Off. Anything that does not parse as an integer is stored as given.
        /// </summary>
        public void SetVolumePropString(string val)
        {
            var prop = GetGainControlProperty();
            if( prop == null ) { return; }
            int intResult = 0;
            if( int.TryParse(val, out intResult) )
            {
                prop.SetValue((intResult > 0) ? intResult.ToString("00") : "Off");
            }
            else
            {
                prop.SetValue(val);
            }
        }

        public void SetSelectorPropString(string val)
        {
            var prop = GetSelectorControlProperty();
            if( prop == null ) { return; }
            prop.SetValue(val);
        }

        //-----------------------------------
        public NodeProperty GetSelectorControlProperty()
        {
            return this.GetProperty(Ccxd.PROP_SELECTOR_CONTROL) as NodeProperty;
        }

        public NodeProperty GetSelectorProperty()
        {
            return this.GetProperty(Ccxd.PROP_SELECTION) as NodeProperty;
        }

        public NodeProperty GetDhcpProperty()
        {
            return this.GetProperty(PROP_NETWORK_DHCP) as NodeProperty;
        }

        /// <summary>
        /// Allocates a fresh 4 by 4 table with every entry false.
        /// </summary>
        private void InitializeGonzoArray()
        {
            this.fromGonzo = new bool[4][];
            for( int bank = 0; bank < 4; bank++ )
            {
                this.fromGonzo[bank] = new bool[4];
                for( int level = 0; level < 4; level++ )
                {
                    this.fromGonzo[bank][level] = false;
                }
            }
        }

        private void OnLevelPropertyChanged(object sender, EventArgs args)
        {
            this.RaiseLevelChanged();
        }

        private void OnMutePropertyChanged(object sender, EventArgs args)
        {
            this.RaiseMuteChanged();
        }

        /// <summary>
        /// Listeners are notified first, and the current Selection is then mirrored into the local
        /// property.
        /// </summary>
        private void OnSelectionPropertyChanged(object sender, EventArgs args)
        {
            this.RaiseSelectionChanged();
            // 見栄えのため。
            this.SetPropertyValue(PROP_SELECTION, this.Selection);
        }

        /// <summary>
        /// A link change on the selector control can change which selector GetSSelector resolves
        /// to. All watchers are therefore rebuilt against the new selector before SelectionsChanged
        /// is raised.
        /// </summary>
        private void OnWatcherUpdated(object sender, EventArgs args)
        {
            this.ReleaseWatchers();
            this.AssignWatchers();
            this.RaiseSelectionsChanged();
        }

        private void RaiseLevelChanged()
        {
            if( this.LevelChanged != null )
            {
                this.LevelChanged(this, EventArgs.Empty);
            }
        }

        private void RaiseMuteChanged()
        {
            if( this.MuteChanged != null )
            {
                this.MuteChanged(this, EventArgs.Empty);
            }
        }

        private void RaiseSelectionChanged()
        {
            if( this.SelectionChanged != null )
            {
                this.SelectionChanged(this, EventArgs.Empty);
            }
        }

        private void RaiseSelectionsChanged()
        {
            if( this.SelectionsChanged != null )
            {
                this.SelectionsChanged(this, EventArgs.Empty);
            }
        }

        private void RaiseSelectionsReordered(int index, int movedTo)
        {
            if( this.SelectionsReordered != null )
            {
                this.SelectionsReordered(this, new SelectionReorderedEventArgs(index, movedTo));
            }
        }

        private void OnControlRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            if ( args == null || args.RemoteProperty == null )
            {
                return;
            }

            NodeProperty owner = args.OwnerObject as NodeProperty;
            if ( owner == null )
            {
                return;
            }

            NodeProperty createLevel = null;
            NodeProperty createMute = null;
            NodeProperty createSelector = null;

            NodeProperty remoteProperty = args.RemoteProperty.SrcProperty;

            //-----------------------------------------
            if( remoteProperty != null && remoteProperty.OwnerNode is SSelector )
            {
                SSelector ssel = remoteProperty.OwnerNode as SSelector;
                int selectorInputCount = 0;

                if( remoteProperty.Name == PROP_SELECTOR )
                {
                    if( createLevel != null )
                    {
                        createLevel.ReadOnly = true;
                    }
                    if( createMute != null )
                    {
                        createMute.ReadOnly = true;
                    }
                    if( createSelector != null )
                    {
                        createSelector.ReadOnly = false;
                        selectorInputCount = this.TypeNumber == 1 ? 2 : 4;
                        createSelector.LimitProperty.SetMaxValue(selectorInputCount);
                    }
                    int j = 0;
                    for( int i = 0;i < selectorInputCount;i++ )
                    {
                        var dummy = ssel["inLchName" + (i + 1)];
                        if( (this.TypeNumber == 2 && ssel.ChannelCount == 2 && i >= ssel.ChannelCount)
                         || (this.TypeNumber == 2 && ssel.ChannelCount == 3 && i >= ssel.ChannelCount) )
                        {
                            dummy = ssel["inLchName" + (j + 1)];
                            j++;
                        }

                        var prop = ssel.GetProperty("inLchName" + (i + 1));
                        if( prop != null )
                        {
                            // The label handler is removed before being added so repeated links
                            // never stack it.
                            prop.ValueChanged -= this.OnRemoteSelectorLabelChanged;
                            prop.ValueChanged += this.OnRemoteSelectorLabelChanged;
                        }
                    }
                    if( createSelector != null )
                    {
                        createSelector.SetValue(ssel.SelectedIndex);
                    }
                    args.RemoteProperty.RemoteValueChanged += this.OnRemoteSSelectorChannelChanged;
                }
            }
            else
            {
                //-----------------------------------------
                if ( createLevel != null )
                {
                    {
                        createLevel.ReadOnly = false;
                        if (remoteProperty != null && remoteProperty.Name == Ccxd.PROP_LEVEL )
                        {
                            createLevel.SetValue(remoteProperty.GetValue());
                            if (remoteProperty.OwnerNode != null && remoteProperty.OwnerNode.OwnerDSP is Gonzo && (double)createLevel.LimitProperty.Max > 0 )
                            {
                                createLevel.LimitProperty.SetMaxValue( 0d );
                            }
                            if (args.RemoteProperty.OwnerObject is CcxdControlProperty && args.RemoteProperty.LinkType == LinkType.SNAPSHOT)
                            {
                                // Do not create SNAPSHOT link between Ccxd properties.
                                args.RemoteProperty.LinkType = LinkType.CONTROL;
                            }
                            args.RemoteProperty.RemoteValueChanged += this.OnRemotePropertyLevelChanged;
                        }
                    }
                }
                if ( createMute != null )
                {
                    {
                        createMute.ReadOnly = false;
                        if (remoteProperty != null && Regex.IsMatch(remoteProperty.Name, @"^mute[0-9]*$") )
                        {
                            createMute.SetValue( remoteProperty.GetValue() );
                            if( args.RemoteProperty.OwnerObject is CcxdControlProperty && args.RemoteProperty.LinkType == LinkType.SNAPSHOT )
                            {
                                // Do not create SNAPSHOT link between Ccxd properties.
                                args.RemoteProperty.LinkType = LinkType.CONTROL;
                            }
                            args.RemoteProperty.RemoteValueChanged += this.OnRemotePropertyMuteChanged;
                        }
                    }
                }
                if ( createSelector != null )
                {
                    createSelector.ReadOnly = true;
                }
                // The control property takes the linked node's label as its value. The
                // label-change handler is again removed before being re-added.
                if (remoteProperty != null && remoteProperty.OwnerNode != null)
                {
                    string label = remoteProperty.OwnerNode.LabelString;
                    owner.SetValue(label);
                }
                if (args.RemoteProperty.SrcProperty != null && args.RemoteProperty.SrcProperty.OwnerNode != null)
                {
                    args.RemoteProperty.SrcProperty.OwnerNode.LabelValueChanged -= this.OnRemoteNodeLabelChanged;
                    args.RemoteProperty.SrcProperty.OwnerNode.LabelValueChanged += this.OnRemoteNodeLabelChanged;
                }
            }
            //-----------------------------------------
            if ( this.ControlRemoteObjectAdded != null )
            {
                this.ControlRemoteObjectAdded(this, new ControlPropertyEventArgs(owner));
            }
        }

        /// <summary>
        /// Detaches whichever change handler was attached on adding, chosen by the source property:
        /// the SSelector selector, a level, or a mute name. For an SSelector selector it also
        /// detaches the label handler from each input-name property, inLchName1 up to the
        /// selector's channel count. SrcProperty must be non-null here.
        /// </summary>
        private void OnControlRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
            {
                return;
            }

            NodeProperty owner = args.OwnerObject as NodeProperty;
            if (owner == null)
            {
                return;
            }

            if ( owner.GetRemoteProperties().Length < 1 )
            {
                NodeProperty createLevel = null;
                NodeProperty createMute = null;

                if ( createLevel != null )
                {
                    createLevel.ReadOnly = false;
                    createLevel.SetValue(0.0);
                }
                if ( createMute != null )
                {
                    createMute.ReadOnly = false;
                    createMute.SetValue(false);
                }
            }

            if( args.RemoteProperty.SrcProperty.OwnerNode is SSelector && args.RemoteProperty.SrcProperty.Name == PROP_SELECTOR )
            {
                args.RemoteProperty.RemoteValueChanged -= this.OnRemoteSSelectorChannelChanged;
            }
            else if( args.RemoteProperty.SrcProperty.Name == PROP_LEVEL )
            {
                args.RemoteProperty.RemoteValueChanged -= this.OnRemotePropertyLevelChanged;
            }
            else if( Regex.IsMatch(args.RemoteProperty.SrcProperty.Name, @"^mute[0-9]*$") )
            {
                // Reached for source names such as mute or mute2. The pattern accepts mute
                // followed only by digits, so muteA does not match.
                args.RemoteProperty.RemoteValueChanged -= this.OnRemotePropertyMuteChanged;
            }
            if( args.RemoteProperty.SrcProperty.OwnerNode is SSelector )
            {
                SSelector select = args.RemoteProperty.SrcProperty.OwnerNode as SSelector;
                if( args.RemoteProperty.SrcProperty.Name == PROP_SELECTOR )
                {
                    for( int i = 0;i < select.ChannelCount;i++ )
                    {
                        select.GetProperty("inLchName" + (i + 1)).ValueChanged -= this.OnRemoteSelectorLabelChanged;
                    }
                }
            }
            if (this.ControlRemoteObjectRemoved != null)
            {
                this.ControlRemoteObjectRemoved(this, new ControlPropertyEventArgs(owner));
            }
        }

        /// <summary>
        /// Works only when the owner holds at least one linked panel object. A selector group whose
        /// base is not an SSelector returns early, before any subscription or event. Groups
        /// otherwise get the group-change handler and parameter sets route their Recalled event to
        /// RemoteRecalled. Every panel object gets the label handler, detached first so it is never
        /// attached twice.
        /// </summary>
        private void OnControlRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
        {
            if( args == null || args.RemotePanelObject == null )
            {
                return;
            }

            NodeProperty owner = args.RemotePanelObject.OwnerObject as NodeProperty;
            if (owner == null)
            {
                return;
            }

            if ( owner.GetRemotePanelObjects().Length >= 1 )
            {
                NodeProperty createLevel = null;
                NodeProperty createMute = null;

                var panelObject = args.RemotePanelObject.SrcPanelObject;
                if (panelObject is Group)
                {
                    Group tempGroup = panelObject as Group;
                    if (tempGroup.GroupingType == Group.GroupType.Selector)
                    {
                        if (!(tempGroup.GetGroupBaseObject() is SSelector))
                        {
                            return;
                        }
                        if (createLevel != null)
                        {
                            createLevel.ReadOnly = true;
                        }
                        if (createMute != null)
                        {
                            createMute.ReadOnly = true;
                        }
                    }
                    else
                    {
                        if (createLevel != null)
                        {
                            createLevel.ReadOnly = false;
                            if ( tempGroup.IsGonzoGroup() )
                            {
                                createLevel.LimitProperty.SetMaxValue(0d);
                            }
                            createLevel.SetValue(tempGroup[Ccxd.PROP_LEVEL]);
                        }
                        if (createMute != null)
                        {
                            createMute.ReadOnly = false;
                            createMute.SetValue(tempGroup[Ccxd.PROP_MUTE]);
                        }
                    }
                    args.RemotePanelObject.RemoteValueChanged += this.OnRemotGroupPropChanged;
                }
                else
                {
                    if (createLevel != null)
                    {
                        createLevel.ReadOnly = true;
                    }
                    if (createMute != null)
                    {
                        createMute.ReadOnly = true;
                    }
                }
                if (panelObject is ParameterSet)
                {
                    (panelObject as ParameterSet).Recalled += this.RemoteRecalled;
                }

                if ( this.ControlRemoteObjectAdded != null )
                {
                    this.ControlRemoteObjectAdded(this, new ControlPropertyEventArgs(owner));
                }

                if( args.RemotePanelObject != null )
                {
                    args.RemotePanelObject.RemoteValueChanged -= this.OnRemotePanelObjLabelChanged;
                    args.RemotePanelObject.RemoteValueChanged += this.OnRemotePanelObjLabelChanged;
                }
            }
        }

        /// <summary>
        /// When a linked parameter set is recalled, the selection becomes its 1-based position
        /// among the selector control's panel objects: the third linked set gives 3. A set linked
        /// more than once ends at its last position. The selector control must exist.
        /// </summary>
        private void RemoteRecalled(object sender, EventArgs args)
        {
            PanelObject changedPanelObject = sender as PanelObject;
            if (changedPanelObject == null)
            {
                return;
            }
            var remotes = this.GetSelectorControlProperty().GetRemotePanelObjects();
            for (int i = 1; i <= remotes.Length; i++)
            {
                if (remotes[i-1].SrcPanelObject == changedPanelObject)
                {
                    this.GetSelectorProperty().SetValue(i);
                }
            }
        }

        /// <summary>
        /// Detaches the group, recall and label handlers attached for the removed panel object, and
        /// raises ControlRemoteObjectRemoved.
        /// </summary>
        private void OnControlRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
        {
            if ( args == null || args.RemotePanelObject == null )
            {
                return;
            }

            NodeProperty owner = args.RemotePanelObject.OwnerObject as NodeProperty;
            if (owner == null)
            {
                return;
            }

            int length = owner.GetRemotePanelObjects().Length;
            NodeProperty createLevel = null;
            NodeProperty createMute = null;

            if (length <= 0)
            {
                if (createLevel != null)
                {
                    createLevel.ReadOnly = false;
                    createLevel.SetValue(0d);
                    if( (double)createLevel.LimitProperty.Max != 12 )
                    {
                        createLevel.LimitProperty.SetMaxValue(12d);
                    }
                }
                if (createMute != null)
                {
                    createMute.ReadOnly = false;
                    createMute.SetValue(false);
                }
            }

            if( args.RemotePanelObject.SrcPanelObject is Group )
            {
                args.RemotePanelObject.RemoteValueChanged -= this.OnRemotGroupPropChanged;
            }
            if (args.RemotePanelObject.SrcPanelObject is ParameterSet)
            {
                (args.RemotePanelObject.SrcPanelObject as ParameterSet).Recalled -= this.RemoteRecalled;
            }
            if (this.ControlRemoteObjectRemoved != null)
            {
                this.ControlRemoteObjectRemoved(this, new ControlPropertyEventArgs(owner));
            }

            if( args.RemotePanelObject != null )
            {
                args.RemotePanelObject.RemoteValueChanged -= this.OnRemotePanelObjLabelChanged;
            }
        }

        /// <summary>
        /// Clamps the source's new value into the link's limit range before writing the local
        /// level: with a range of -80 to 0, a source value of 6 is stored as 0 and -90 as -80. The
        /// source value must be a boxed double, because it is cast before the name is checked.
        /// ControlBankRemoteLevelChanged is raised for any source.
        /// </summary>
        private void OnRemotePropertyLevelChanged(object sender, RemotePropertyEventArgs args)
        {
            if( args == null || args.RemoteProperty == null )
            {
                return;
            }

            NodeProperty owner = args.OwnerObject as NodeProperty;
            if (owner == null)
            {
                return;
            }

            double doubleValue = (double)args.RemoteProperty.SrcProperty.GetValue();
            if (args.RemoteProperty.SrcProperty.Name == PROP_LEVEL)
            {
                double doubleValue2 = (double)args.RemoteProperty.LimitProperty.Min;
                double doubleValue3 = (double)args.RemoteProperty.LimitProperty.Max;
                if (doubleValue < doubleValue2)
                {
                    doubleValue = doubleValue2;
                }
                if (doubleValue > doubleValue3)
                {
                    doubleValue = doubleValue3;
                }
                var level = this.GetProperty(Ccxd.PROP_LEVEL) as NodeProperty;
                if( level != null )
                {
                    level.SetValue(doubleValue);
                }
            }

            if ( this.ControlBankRemoteLevelChanged != null )
            {
                this.ControlBankRemoteLevelChanged(this, new ControlPropertyEventArgs(owner));
            }
        }

        /// <summary>
        /// Only raises ControlBankRemoteMuteChanged. The mute value itself is read through the
        /// adapter by the Mute getter.
        /// </summary>
        private void OnRemotePropertyMuteChanged(object sender, RemotePropertyEventArgs args)
        {
            if( args == null || args.RemoteProperty == null )
            {
                return;
            }

            NodeProperty owner = args.OwnerObject as NodeProperty;
            if (owner == null)
            {
                return;
            }

            if ( this.ControlBankRemoteMuteChanged != null )
            {
                this.ControlBankRemoteMuteChanged(this, new ControlPropertyEventArgs(owner));
            }
        }

        private void OnRemoteNodeLabelChanged(object sender, CreatorPropertyEventArgs args)
        {
            if( args == null || args.Property == null )
            {
                return;
            }
        }

        private void OnRemoteSelectorLabelChanged(object sender, CreatorPropertyEventArgs args)
        {
            if( args == null || args.Property == null )
            {
                return;
            }
        }

        /// <summary>
        /// Handles property changes of a linked group. A level change raises
        /// ControlBankRemoteLevelChanged and stops. A selector change copies the group's Selector
        /// into the selection property, but only when the link sits on the selector control.
        /// </summary>
        private void OnRemotGroupPropChanged(object sender, RemotePanelObjPropEventArgs args)
        {
            if ( args == null || args.RemotePanelObject == null )
            {
                return;
            }

            NodeProperty owner = args.OwnerObject as NodeProperty;
            if (owner == null)
            {
                return;
            }

            if ( args.PropertyEventArgs.Property.Name == PROP_LEVEL )
            {
                var        property = args.PropertyEventArgs.Property;
                double     value    = (double)property.GetValue();
                double     min      = (double)property.LimitProperty.Min;
                double     max      = (double)property.LimitProperty.Max ;
                if (value < min)
                {
                    value = min;
                }
                if (value > max)
                {
                    value = max;
                }
                if (this.ControlBankRemoteLevelChanged != null)
                {
                    this.ControlBankRemoteLevelChanged(this, new ControlPropertyEventArgs(owner));
                }
                return;
            }
            //----------------------
            if ( args.PropertyEventArgs.Property.Name == PROP_SELECTOR )
            {
                Group group = args.RemotePanelObject.SrcPanelObject as Group;
                if( group == null ) { return; }
                NodeProperty createSelector = null;
                if( owner.Name == PROP_SELECTOR_CONTROL )
                {
                    createSelector = GetSelectorProperty();
                }

                if( createSelector != null )
                {
                    createSelector.SetValue(group.Selector);
                }
            }
        }

        private void OnRemotePanelObjLabelChanged(object sender, RemotePanelObjPropEventArgs args)
        {
            if( args == null || args.RemotePanelObject == null )
            {
                return;
            }
            if( args.PropertyEventArgs.Property.Name != "label" )
            {
                return;
            }

            NodeProperty owner = args.OwnerObject as NodeProperty;
            if (owner == null)
            {
                return;
            }

            RemotePanelObject[] remoteList = owner.GetRemotePanelObjects();
            int index = -1;
            for( int i = 0; i < remoteList.Length; i++ )
            {
                if( remoteList[i].SrcPanelObject == args.RemotePanelObject.SrcPanelObject )
                {
                    index = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the SSelector's index into the selection property for links on the selector
        /// control. The exception is TypeNumber 2, where the four controls wrap onto a smaller
        /// selector. With 2 channels, selection 3 stands for channel 1 and 4 for channel 2; with 3
        /// channels, 4 stands for channel 1. So when the selection is 3 and the SSelector reports
        /// 1, the selection stays 3 instead of jumping back to 1. args.RemoteProperty must be
        /// non-null.
        /// </summary>
        private void OnRemoteSSelectorChannelChanged(object sender, RemotePropertyEventArgs args)
        {
            if( args == null ) { return; }

            SSelector ssel = args.RemoteProperty.SrcProperty.OwnerNode as SSelector;
            NodeProperty ownerProp = args.OwnerObject as NodeProperty;
            if( ssel == null || ownerProp == null ) { return; }
            NodeProperty createSelector = null;
            if( ownerProp.Name == PROP_SELECTOR_CONTROL )
            {
                createSelector = GetSelectorProperty();
            }
            if( createSelector == null ) { return; }
            
            int currentSelection = (int)createSelector.GetValue();
            if( (this.TypeNumber == 2 && ssel.ChannelCount == 2 && ssel.SelectedIndex == 1 && currentSelection == 3)
             || (this.TypeNumber == 2 && ssel.ChannelCount == 2 && ssel.SelectedIndex == 2 && currentSelection == 4)
             || (this.TypeNumber == 2 && ssel.ChannelCount == 3 && ssel.SelectedIndex == 1 && currentSelection == 4) )
            {
                return;
            }
            else
            {
                createSelector.SetValue(ssel.SelectedIndex);
            }
        }
    
        private void OnCustomRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            if ( args == null || args.RemoteProperty == null || args.RemoteProperty.SrcProperty == null )
            {
                return;
            }
        }

        private void OnCustomRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
        }

        /// <summary>
        /// Vets a new IP address before it is stored. The out-of-network address passes untouched
        /// and a malformed address cancels the change. Otherwise the address index is clamped into
        /// the range 1 to the subnet's address count. Within the old subnet the address is accepted
        /// as is when ForceIP is set, and is otherwise moved to the nearest usable one in the
        /// direction of change. An address in another subnet is replaced by the project address
        /// with the same index.
        /// </summary>
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            base.OnBeforePropertyValueChange(sender, args);
            if( args == null || args.Property == null )
            {
                return;
            }
            if( args.Property.Name == "ipAddress" )
            {
                if( this.OutOfNetworkAddress == args.NewValue.ToString() )
                {
                    return;
                }
                string newAddress = (string)args.NewValue;
                if( !Creator.General.Utility.IsValidIpAddressFormat(newAddress) )
                {
                    args.Cancel = true;
                    return;
                }
                string newBroadcast = GatewayManager.Instance.GetBroadcastAddress(this.GatewayMask, newAddress);
                int newIndex = GatewayManager.Instance.GetAddressIndex(this.GatewayMask, newAddress);
                string oldAddress = (string)args.OldValue;
                string oldBroadcast = GatewayManager.Instance.GetBroadcastAddress(this.GatewayMask, oldAddress);
                int oldIndex = GatewayManager.Instance.GetAddressIndex(this.GatewayMask, oldAddress);
                // Direction of the edit: moving from index 10 to 11 searches upward for a free
                // address, and 11 to 10 searches downward. Clamping at either end turns the search
                // back into the range.
                bool increasing = newIndex > oldIndex;
                int maxIndex = (int)GatewayManager.Instance.GetNumUniqueAddressesPerSubnet(this.GatewayMask);
                if( newIndex > maxIndex )
                {
                    newIndex = maxIndex;
                    newAddress = IDEForm.Instance.GetIPAddressFromAddressIndex(newIndex);
                    increasing = false;
                }
                else if( newIndex < 1 )
                {
                    newIndex = 1;
                    newAddress = IDEForm.Instance.GetIPAddressFromAddressIndex(newIndex);
                    increasing = true;
                }
                if( oldBroadcast.Equals(newBroadcast) )
                {
                    if( this.ForceIP )
                    {
                        args.NewValue = newAddress;
                        return;
                    }
                    try
                    {
                        newAddress = IDEForm.Instance.GetUsableAddress(this.GatewayMask, newAddress, increasing, out newIndex);
                    }
                    catch( SubnetNoVacancyTypeException ex )
                    {
                        ex.Data.Add("Exception Filter", "SubnetNoVacancyTypeException");
                        ApplicationLog.Error(ex);
                        Console.WriteLine("In Ccxd.OnBeforePropertyValueChange, no subnet addresses available");
                    }
                    args.NewValue = newAddress;
                    return;
                }
                args.NewValue = IDEForm.Instance.GetIPAddressFromAddressIndex(newIndex);
            }
        }

        /// <summary>
        /// After an address change, stores the derived address index and refreshes the status text.
        /// Level and selection edits are pushed through the Level and Selection setters, which
        /// reach the adapter or the selector.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if( args == null || args.Property == null )
            {
                return;
            }
            if( args.Property.Name == "ipAddress" )
            {
                string address = args.Property.GetValue() as string;
                if( Creator.General.Utility.IsValidIpAddressFormat(address) )
                {
                    int addressIndex = GatewayManager.Instance.GetAddressIndex(this.GatewayMask, address);
                    this["address"] = addressIndex;
                }
                UpdateBottomStatus();
                return;
            }
            if( args.Property.Name == PROP_LEVEL )
            {
                this.Level = (double)args.Property.Value;
                return;
            }
            if( args.Property.Name == PROP_SELECTION )
            {
                this.Selection = (int)args.Property.Value;
            }
        }

        /// <summary>
        /// Shows the menu at the click point, and reports the click as handled only when a
        /// non-empty menu was built.
        /// </summary>
        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            ContextMenu menu = CreateContextMenu(true);
            if( menu != null && menu.MenuItems.Count > 0 )
            {
                menu.Show(view, evt.ViewPoint);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the node's context menu, or returns null when the node has no view. From the
        /// graph view, item states come from the view's command checks; otherwise they come from
        /// the node's own. Rename becomes bulk rename when two or more items are selected, z-order
        /// is disabled under a Gonzo DSP, and debug mode appends the netlist and programming dumps.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            if( this.View == null )
            {
                return null;
            }
            this.View.RestoreMultiSelect();
            ContextMenu menu = new ContextMenu();
            MenuItemEx openItem = new MenuItemEx("Open", OnMenuOpen, Shortcut.None);
            MenuItemEx renameItem = new MenuItemEx("Rename", OnMenuRename, Shortcut.F2);
            MenuItemEx bulkRenameItem = new MenuItemEx("Rename Selection...", OnMenuBulkRename, Shortcut.F2);
            MenuItemEx deleteItem = new MenuItemEx("Delete", OnMenuDelete, Shortcut.Del);
            MenuItemEx separator1 = new MenuItemEx("-", null, Shortcut.None);
            MenuItemEx cutItem = new MenuItemEx("Cut", OnMenuCut, Shortcut.CtrlX);
            MenuItemEx copyItem = new MenuItemEx("Copy", OnMenuCopy, Shortcut.CtrlC);
            MenuItemEx duplicateItem = new MenuItemEx("Duplicate", OnMenuDuplicate, Shortcut.CtrlD);
            MenuItemEx separator2 = new MenuItemEx("-", null, Shortcut.None);
            MenuItemEx bringToFrontItem = new MenuItemEx("Bring To Front", OnMenuBringToFront, Shortcut.CtrlF);
            MenuItemEx sendToBackItem = new MenuItemEx("Send To Back", OnMenuSendToBack, Shortcut.CtrlB);
            MenuItemEx separator3 = new MenuItemEx("-", null, Shortcut.None);
            MenuItemEx propertiesItem = new MenuItemEx("Properties...", OnSetProperties, Shortcut.None);
            deleteItem.Icon = Global.GetDeleteIcon().ToBitmap();
            cutItem.Icon = Global.GetCutIcon().ToBitmap();
            copyItem.Icon = Global.GetCopyIcon().ToBitmap();
            menu.MenuItems.Add(openItem);
            if( this.View != null )
            {
                if( this.View.Selection.Count < 2 )
                {
                    menu.MenuItems.Add(renameItem);
                }
                else
                {
                    menu.MenuItems.Add(bulkRenameItem);
                }
            }
            menu.MenuItems.Add(deleteItem);
            menu.MenuItems.Add(separator1);
            menu.MenuItems.Add(cutItem);
            menu.MenuItems.Add(copyItem);
            menu.MenuItems.Add(duplicateItem);
            menu.MenuItems.Add(separator2);
            menu.MenuItems.Add(bringToFrontItem);
            menu.MenuItems.Add(sendToBackItem);
            menu.MenuItems.Add(separator3);
            menu.MenuItems.Add(propertiesItem);
            bool canOpen = fromGraphView ? this.View.CanCommandOpen() : CanOpen();
            bool canRename = fromGraphView ? this.View.CanCommandRename() : CanRename();
            bool canBulkRename = fromGraphView ? this.View.CanCommandBulkRename() : CanRename();
            bool canCut = fromGraphView ? this.View.CanCommandCut() : CanCut();
            bool canCopy = fromGraphView ? this.View.CanCommandCopy() : this.CanCopy();
            bool canDelete = fromGraphView ? this.View.CanCommandDelete() : CanDelete();
            bool canSetProperties = fromGraphView ? this.View.CanCommandSetProperties() : CanSetProperties();
            bool canToggleZOrder = fromGraphView ? this.View.CanCommandToggleZOrder() : CanToggleZOrder();
            canToggleZOrder &= !(this.OwnerDSP is Gonzo);
            openItem.Enabled = canOpen;
            renameItem.Enabled = canRename;
            bulkRenameItem.Enabled = canBulkRename;
            cutItem.Enabled = canCut;
            copyItem.Enabled = canCopy;
            duplicateItem.Enabled = canCopy;
            deleteItem.Enabled = canDelete;
            propertiesItem.Enabled = canSetProperties;
            bringToFrontItem.Enabled = canToggleZOrder;
            sendToBackItem.Enabled = canToggleZOrder;
            if( AppMain.DebugMode )
            {
                MenuItemEx debugSeparator = new MenuItemEx("-", null, Shortcut.None);
                MenuItemEx showNetListItem = new MenuItemEx("For Test: ShowNetList", OnShowNetList, Shortcut.None);
                MenuItemEx showProgrammingItem = new MenuItemEx("For Test: ShowProgramming", OnShowProgramming, Shortcut.None);
                menu.MenuItems.Add(debugSeparator);
                menu.MenuItems.Add(showNetListItem);
                menu.MenuItems.Add(showProgrammingItem);
            }
            return menu;
        }

        private void OnShowNetList(object sender, EventArgs args)
        {
            GatewayManager.Instance.PushNetlistIDs();
            DebugWindow window = new DebugWindow();
            window.Text = window.Text + " [\"" + this.LabelString + "\"]";
            window.DebugString = this.SerializeNetList(this.Properties);
            window.Show();
        }

        private void OnShowProgramming(object sender, EventArgs args)
        {
            DebugWindow window = new DebugWindow();
            window.Text = window.Text + " [\"" + this.LabelString + "\"]";
            window.DebugString = this.SerializeProgramming();
            window.Show();
        }

        /// <summary>
        /// Produces a debug report of which DSPs this node's programming touches. Each DSP's DUT
        /// state is reset before its walk so results do not carry over, and DSPs with a true
        /// outcome are listed again in a summary. Any exception is logged and yields an empty
        /// string.
        /// </summary>
        public string SerializeProgramming()
        {
            List<NetworkNode> programmedDsps = new List<NetworkNode>();
            StringWriter writer = null;
            try
            {
                writer = new StringWriter(new StringBuilder());
                writer.WriteLine("Programming for " + this.LabelString + ": " + this.IPAddress);
                writer.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                foreach( NetworkNode dsp in IDEForm.Instance.GetAbstractNodes<NetworkNode>(-1) )
                {
                    IDEForm.Instance.ResetDeviceUnderTest(dsp);
                    string resultStr;
                    if( this.SerializeProgrammingForOwnerDSP(dsp, "  ", out resultStr) )
                    {
                        writer.WriteLine("  >>> " + dsp.LabelString + " <<<");
                        writer.WriteLine(resultStr);
                        programmedDsps.Add(dsp);
                    }
                }
                if( programmedDsps.Count > 0 )
                {
                    writer.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                    writer.WriteLine("Executive Summary - DSPs in programming:");
                    foreach( NetworkNode dsp in programmedDsps )
                    {
                        writer.WriteLine("  " + dsp.LabelString + " IP: " + dsp.IPAddress);
                    }
                }
                return writer.ToString();
            }
            catch( Exception e )
            {
                ApplicationLog.Error(e);
                return "";
            }
            finally
            {
                if( writer != null )
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Shows the dialog modally and disposes it once it closes.
        /// </summary>
        public override void SetProperties()
        {
            CcxdPropertyDialog dialog = new CcxdPropertyDialog(this);
            dialog.ShowDialog();
            dialog.Dispose();
        }

        /// <summary>
        /// Takes over the mask and gateway; actualTitle plays no part.
        /// </summary>
        public override void AdoptGatewaySettings(string address, int mask, string actualTitle)
        {
            this.GatewayMask = mask;
            this.Gateway = address;
        }

        /// <summary>
        /// Returns a tree holding only the selector-control and gain-control nodes, in that order;
        /// missing properties are skipped.
        /// </summary>
        public CreatorTreeView CreateTreeView()
        {
            CreatorTreeView treeView = new CreatorTreeView();
            treeView.Dock = DockStyle.Fill;
            treeView.BeginUpdate();
            AppendPropertyTreeNode(treeView, GetSelectorControlProperty());
            AppendPropertyTreeNode(treeView, GetGainControlProperty());
            treeView.EndUpdate();
            return treeView;
        }

        /// <summary>
        /// Puts the selector and volume subtrees first, then every other property except those two,
        /// so neither control appears twice.
        /// </summary>
        public override CreatorTreeNode CreateTreeNode()
        {
            NodeTreeNode node = new NodeTreeNode(this);
            CreatorTreeNode selectorNode = CreateSelectorPropTreeNode();
            if( selectorNode != null )
            {
                node.Nodes.Add(selectorNode);
            }
            CreatorTreeNode volumeNode = CreateVolumePropTreeNode();
            if( volumeNode != null )
            {
                node.Nodes.Add(volumeNode);
            }
            this._propEditor.AddTreeNode(node, GetProperties(), (x) =>
            {
                return x.Name != PROP_GAIN_CONTROL && x.Name != PROP_SELECTOR_CONTROL;
            });
            return node;
        }

        public CreatorTreeNode CreateStandardTreeNode()
        {
            CreatorTreeNode node = new CreatorTreeNode("Standard");
            CreatorTreeNode selectorNode = CreateSelectorPropTreeNode();
            if( selectorNode != null )
            {
                node.Nodes.Add(selectorNode);
            }
            return node;
        }

        public CreatorTreeNode CreatePropertyTreeNode()
        {
            return new CreatorTreeNode("Property");
        }

        public CreatorTreeNode CreateSelectorPropTreeNode()
        {
            NodeProperty prop = GetSelectorControlProperty();
            if( prop == null )
            {
                return null;
            }
            return prop.CreateTreeNode((AbstractNode)null);
        }

        public CreatorTreeNode CreateVolumePropTreeNode()
        {
            NodeProperty prop = GetGainControlProperty();
            if( prop == null )
            {
                return null;
            }
            return prop.CreateTreeNode((AbstractNode)null);
        }

        //-------------------------------------------------------------

        public override string MacAddress { get; set; }

        /// <summary>
        /// Sets up a node from a scan. BetaconMode comes from the firmware text, then the network
        /// settings, DHCP property and gateway are applied. Only firmware text that parses as 0.823
        /// or higher goes on to ResolveDevice, as a new, non-duplicate device; text that fails to
        /// parse skips that step.
        /// </summary>
        public void InitializeCcxd(ScanResult result, string firmVersion, string gateway, string networkDhcp, bool fromGoOnline)
        {
            BetaconMode = ComputeBetaconMode(firmVersion);
            this.FirmVersion = firmVersion;
            this.InitializeNetworkDevice(IDEForm.Instance.ProjectGatewayMask, result);
            this.GetProperty(Ccxd.PROP_NETWORK_DHCP).SetValue(networkDhcp);
            this.Gateway = gateway;
            double version;
            if( double.TryParse(firmVersion, out version) && 0.823 <= version )
            {
                this.ResolveDevice(fromGoOnline, isNew: true, isDuplicate: false, fromBetaconScan: false);
            }
        }

        public override void InitializeNetworkDevice(int projectMask, ScanResult newHardware)
        {
            base.InitializeNetworkDevice(projectMask, newHardware);
        }

        /// <summary>
        /// True for values below 8. ComputeBetaconMode multiplies the parsed version by 10 first,
        /// so 0.7 counts as Betacon while 0.8 or 1.1 counts as ControlSpace.
        /// </summary>
        private static bool IsBetaconVersion(double version)
        {
            return version < 8;
        }

        /// <summary>
        /// Unparsable text gives Invalid. Parsing uses the current culture.
        /// </summary>
        private static BetaconMode ComputeBetaconMode(string version)
        {
            double value;
            if( double.TryParse(version, out value) == false ) { return BetaconMode.Invalid; }
            bool isBetaconMode = Ccxd.IsBetaconVersion(value * 10);
            return isBetaconMode ? BetaconMode.Betacon : BetaconMode.ControlSpace;
        }

        /// <summary>
        /// Compares only TypeNumber and IP address; networkDhcp takes no part.
        /// </summary>
        public bool IsSameNetworkDevice(int typeNumber, string networkDhcp, ScanResult result)
        {
            return this.TypeNumber == typeNumber && this.IPAddress == result.IPAddress;
        }

        /// <summary>
        /// Returns a warning when the device version is below 8 and the minimum version is not, for
        /// example device 7.5 against a minimum of 8.2. Otherwise it returns an empty string.
        /// </summary>
        public override string ESPCompatibilityInfo_VersionCheck(double deviceVersion, double minVersion)
        {
            if (IsBetaconVersion(deviceVersion) && !IsBetaconVersion(minVersion))
            {
                return string.Format("Device in CSP Mode.{0}{0}{1} will not participate when you go online unless you update its firmware to version {2} or higher.", Environment.NewLine, LabelString, minVersion);
            }
            return string.Empty;
        }

        // ----------------- DeviceCommunicator overrides

        public override Net.DeviceCommunicator Communicator { get { return this._communicator; } set { this._communicator = value; } }

        /// <summary>
        /// Returns false when a connection is already open, so false means either "already
        /// connected" or a failed connect. Otherwise a new communicator replaces the old one and
        /// opens.
        /// </summary>
        public override bool Connect()
        {
            if( this.Communicator != null && this.Communicator.IsConnected )
            {
                return false;
            }
            this._communicator = NetFactory.Instance.CreateCommunicator(this);
            return this._communicator.Connect();
        }

        /// <summary>
        /// Reuses an open connection. Otherwise it creates a new communicator and opens its
        /// indirect channel; errors propagate to the caller.
        /// </summary>
        public override void ConnectIndirect()
        {
            if( this._communicator != null && this._communicator.IsConnected )
            {
                return;
            }
            this._communicator = NetFactory.Instance.CreateCommunicator(this);
            this._communicator.ConnectIndirect();
        }

        public override Net.DeviceCommunicator CreateCommunicator()
        {
            return new Net.TCP.TcpCommunicator(this);
        }

        /// <summary>
        /// Closes only an open connection but always drops the communicator, so IsConnected is
        /// false afterwards.
        /// </summary>
        public override void Disconnect()
        {
            if( this._communicator != null && this._communicator.IsConnected )
            {
                this._communicator.Disconnect();
            }

            this._communicator = null;
        }

        public override bool IsConnected
        {
            get { return (this._communicator != null && this._communicator.IsConnected); }
        }

        public bool IsOnNetwork { get; set; }

        /// <summary>
        /// TypeNumber 0 gives CC1D, 1 gives CC2D, and any other value CC3D. DeviceType, by
        /// contrast, reports UNKNOWN for values past 2.
        /// </summary>
        protected override Net.TargetType GetMyTargetType()
        {
            if ( this.TypeNumber == 0 )
            {
                return TargetType.CC1D;
            }
            else if ( this.TypeNumber == 1 )
            {
                return TargetType.CC2D;
            }
            else
            {
                return TargetType.CC3D;
            }
        }

        /// <summary>
        /// Reads creator info while connected, using scan mode 2 in USB mode and 0 otherwise, and
        /// returns false when that fails. The label is replaced by the reported name only when not
        /// going online, when a name came back, and either outside USB mode or in USB mode with
        /// transfer from hardware.
        /// </summary>
        private bool ResolveCreatorInfo(bool fromGoOnline)
        {
            var scanMode = IDEForm.Instance.m_bUSBMode ? 2 : 0;
            ESPCreatorInfo creatorInfo = null;
            if (false == VersionedNetworkDevice.TryWhileConnected<Ccxd>(this, (x) => { creatorInfo = x.ReceiveCreatorInfo(); }, scanMode, "RETRY ScanNetwork with"))
            {
                return false;
            }
            if (null != creatorInfo && false == fromGoOnline && null != creatorInfo.ESPName &&
                    ( (IDEForm.Instance.m_bUSBMode && IDEForm.Instance.m_bUSB_TransferFromHW) || IDEForm.Instance.m_bUSBMode == false) )
            {
                this.LabelString = creatorInfo.ESPName;
            }
            return true;
        }

        /// <summary>
        /// A duplicate address returns true only for a device that is not new, and does nothing
        /// else. Otherwise a device not in Betacon mode must pass ResolveCreatorInfo, unless it was
        /// found by a Betacon scan. New devices then get the factory configuration.
        /// </summary>
        private bool ResolveDevice(bool fromGoOnline, bool isNew, bool isDuplicate, bool fromBetaconScan)
        {
            if (isDuplicate)
            {
                return !isNew;
            }
            if (this.BetaconMode != BetaconMode.Betacon && !fromBetaconScan && !ResolveCreatorInfo(fromGoOnline))
            {
                return false;
            }
            if (isNew)
            {
                IDEForm.Instance.LoadFactoryConfig(this);
            }
            return true;
        }

        /// <summary>
        /// A device that is not ready adds one numbered error. warningCount is incremented before
        /// formatting, so a count starting at 0 numbers the first error 1.
        /// </summary>
        public override void GetGoOnlineError(ErrorMessageBuilderDelegate errorBuilder, List<string> output, ref int warningCount)
        {
            if ( this.ReadyToGoOnline )
            {
                base.GetGoOnlineError(errorBuilder, output, ref warningCount);
            }
            else
            {
                output.Add(string.Format("[Error {0}] {1} firmware is not in ControlSpace Network mode. Try updating the device firmware through 'System > Hardware Manager > Firmware Update'.", ++warningCount, this.ErrorMessageTag));
            }
        }

        /// <summary>
        /// Blocks going online only for a Betacon-mode device with a known MAC. Any other mode, or
        /// a node without a MAC, is ready.
        /// </summary>
        public override bool ReadyToGoOnline
        {
            get
            {
                return this.BetaconMode != BetaconMode.Betacon || this.MacAddress == null;
            }
        }

        /// <summary>
        /// Betacon scans succeed at once. Otherwise the progress bar is set to increment out of
        /// twice that, which is half way. Compatibility is checked only when the scan did not match
        /// this node, and ResolveDevice decides the result from the scan's new and duplicate flags.
        /// </summary>
        public override bool ResolveFailedDevice(ScanInfo scanInfo, bool fromGoOnline, bool fromBetaconScan, int increment)
        {
            if (fromBetaconScan)
            {
                return true;
            }
            String updateLabel = "Scan CC-xD device";
            int updateMax = increment * 2;
            IDEForm.Instance.UpdateProgressBar(increment, updateMax, updateLabel, fromGoOnline);
            if (!scanInfo.Devices.Get<Ccxd>().Matched.Contains(this))
            {
                this.ValidateCompatibility(scanInfo);
            }
            return this.ResolveDevice(fromGoOnline, scanInfo.IsNew(this), scanInfo.IsDuplicatedAddress(this.IPAddress), fromBetaconScan);
        }

        /// <summary>
        /// After a successful address change, silent mode reboots at once. Otherwise the user is
        /// asked, and the reboot runs only on OK.
        /// </summary>
        public void SendIPAddress(bool advancedMode, string newIPAddress, string newMacAddress, bool silentMode)
        {
            if (!this.SendIPAddressCore(advancedMode, newIPAddress, newMacAddress))
            {
                return;
            }

            if (silentMode)
            {
                SendRebootMsg();

                return;
            }

            var message = "Successful!\n\nChanges will take effect after rebooting.\nIs it OK to reboot device?";
            var result = MessageBox.Show(IDEForm.Instance, message, "Hardware Manager Reboot", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            Console.WriteLine("* In Ccxd.SendIPAddress(); Rebooting");
            if (result == DialogResult.OK)
            {
                SendRebootMsg();
            }
        }

        /// <summary>
        /// Sends a new address over a connection that is already open. It returns false when not
        /// connected or when the final reply lacks SUCCESSFUL. The exchange runs AC with a reply
        /// expected, P with none, a reconnect after one second, AC again, and then the N command. A
        /// single Command object is reused, with Parameters and NeedsResponse rewritten before each
        /// message.
        /// </summary>
        protected override bool SendIPAddressCore (bool advancedMode, string newIPAddress, string newMacAddress )
        {
            if ( !this.IsConnected )
            {
                return false;
            }

            Address dstAddr = this.CreatorAddress;
            Address srcAddr = this.MyAddress;
            Command cmd = Command.SendIPAddressReq;

            Console.WriteLine("* In Ccxd.SendIPAddress(); Sending <AC>, expect a response");
            cmd.Parameters = "AC";
            cmd.NeedsResponse = true;
            ActionMessage message = new ActionMessage(dstAddr, srcAddr, cmd);
            string response = _communicator.SendIndirectMessage(message);

            Console.WriteLine("* In Ccxd.SendIPAddress(); Sending <P>;");
            cmd.NeedsResponse = false;
            cmd.Parameters = "P";
            message = new ActionMessage(dstAddr, srcAddr, cmd);
            response = _communicator.SendIndirectMessage(message);

            Console.WriteLine("* In Ccxd.SendIPAddress(); Disconnecting;");
            Disconnect();
            Thread.Sleep(1000);
            Console.WriteLine("* In Ccxd.SendIPAddress(); Connecting;");
            ConnectIndirect();

            Console.WriteLine("* In Ccxd.SendIPAddress(); Sending <AC> again, expect a response;");
            cmd.Parameters = "AC";
            cmd.NeedsResponse = true;
            message = new ActionMessage(dstAddr, srcAddr, cmd);
            response = _communicator.SendIndirectMessage(message);

            string parsMsg = "N";

            parsMsg += newMacAddress;
            parsMsg = parsMsg.Replace("-", "");

            string ipAddressHEX = "";
            string[] addresses = newIPAddress.Split(new char[] { '.' });
            for (int i = 0; i < addresses.Length; i++)
            {
                ipAddressHEX += string.Format("{0:X2}", int.Parse(addresses[i]));
            }
            parsMsg += ipAddressHEX;

            Console.WriteLine("* In Ccxd.SendIPAddress(); Sending IPaddress " + parsMsg);

            cmd.Parameters = parsMsg;
            cmd.NeedsResponse = true;
            message = new ActionMessage(dstAddr, srcAddr, cmd);

            response = _communicator.SendIndirectMessage(message);
            if (advancedMode)
            {
                if (!response.Contains("SUCCESSFUL"))
                {
                    return false;
                }
            }
            else
            {
                if (!response.Contains("SUCCESSFUL"))
                {
                    return false;
                }
            }
            Thread.Sleep(1000);

            return true;
        }

        /// <summary>
        /// Sends the network parameters without any reboot and discards the result.
        /// </summary>
        public void SendNetworkParametersNoReboot(bool advancedMode, string newIPAddress, string newMacAddress, string gatewayMask, string gatewayAddress)
        {
            SendNetworkParametersCore(advancedMode,
                                      newIPAddress,
                                      newMacAddress,
                                      gatewayMask,
                                      gatewayAddress);
        }

        /// <summary>
        /// Uses the same reboot handling as SendIPAddress, after SendNetworkParametersCore
        /// succeeds.
        /// </summary>
        public void SendNetworkParameters(bool advancedMode, string newIPAddress, string newMacAddress, string gatewayMask, string gatewayAddress, bool silentMode)
        {
            if (!SendNetworkParametersCore(advancedMode, newIPAddress, newMacAddress, gatewayMask, gatewayAddress))
            {
                return;
            }

            if (silentMode)
            {
                SendRebootMsg();

                return;
            }

            var message = "Successful!\n\nChanges will take effect after rebooting.\nIs it OK to reboot device?";
            var result = MessageBox.Show(IDEForm.Instance, message, "Hardware Manager Reboot", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            Console.WriteLine("* In Ccxd.SendIPAddress(); Rebooting");
            if (result == DialogResult.OK)
            {
                SendRebootMsg();
            }
        }

        /// <summary>
        /// Runs the same handshake as SendIPAddressCore, with the mask and gateway appended to the
        /// final payload. It returns false when not connected or when the reply lacks SUCCESSFUL.
        /// </summary>
        public bool SendNetworkParametersCore(bool advancedMode,string newIPAddress, string newMacAddress, string gatewayMask, string gatewayAddress )
        {
            if ( !this.IsConnected )
            {
                return false;
            }

            Address dstAddr = new Address(TargetType.CREATOR, 0);
            Address srcAddr = new Address(this.GetMyTargetType(), this.HardwareID);
            Command cmd = Command.SendIPAddressReq;

            Console.WriteLine("* In Ccxd.SendNetworkParameters(); Sending <AC>, expect a response");
            cmd.Parameters = "AC"; cmd.NeedsResponse = true;
            ActionMessage message = new ActionMessage(dstAddr, srcAddr, cmd);
            string response = this._communicator.SendIndirectMessage(message);

            Console.WriteLine("* In Ccxd.SendNetworkParameters(); Sending <P>;");
            cmd.NeedsResponse = false; cmd.Parameters = "P";
            message = new ActionMessage(dstAddr, srcAddr, cmd);
            response = this._communicator.SendIndirectMessage(message);

            Console.WriteLine("* In Ccxd.SendNetworkParameters(); Disconnecting;");
            this.Disconnect();
            Thread.Sleep(1000);

            Console.WriteLine("* In Ccxd.SendNetworkParameters(); Connecting;");
            this.ConnectIndirect();

            Console.WriteLine("* In Ccxd.SendNetworkParameters(); Sending <AC> again, expect a response;");
            cmd.Parameters = "AC"; cmd.NeedsResponse = true;
            message = new ActionMessage(dstAddr, srcAddr, cmd);
            response = this._communicator.SendIndirectMessage(message);

            string parsMsg = "N";
            parsMsg += newMacAddress;
            parsMsg = parsMsg.Replace("-", "");
            string ipAddrStr = "";
            var ipOctets = newIPAddress.Split(new char[] { '.' });
            foreach( var octet in ipOctets )
                ipAddrStr += string.Format("{0:X2}", int.Parse(octet));
            parsMsg += ipAddrStr;

            // append subnet/mask
            parsMsg += "N";
            string maskAddrStr = "";
            var maskOctets = gatewayMask.Split(new char[] { '.' });
            foreach( var octet in maskOctets )
                maskAddrStr += string.Format("{0:X2}", int.Parse(octet));
            parsMsg += maskAddrStr;

            // append Gateway
            string gatewayAddrStr = "";
            var gatewayOctets = gatewayAddress.Split(new char[] { '.' });
            foreach( var octet in gatewayOctets )
                gatewayAddrStr += string.Format("{0:X2}", int.Parse(octet));
            parsMsg += gatewayAddrStr;

            Console.WriteLine("* In Ccxd.SendNetworkParameters(); Sending " + parsMsg);

            cmd.Parameters = parsMsg;
            cmd.NeedsResponse = true;
            message = new ActionMessage(dstAddr, srcAddr, cmd);

            response = this._communicator.SendIndirectMessage(message);
            if( advancedMode && !response.Contains("SUCCESSFUL") || !advancedMode && !response.Contains("SUCCESSFUL") )
            {
                return false;
            }

            Thread.Sleep(1000);

            return true;
        }

        /// <summary>
        /// Sends the ID as C plus at least two hex digits, so 26 gives C1A and 5 gives C05. No
        /// reply is awaited and the call then blocks for two seconds. When not connected, nothing
        /// is sent.
        /// </summary>
        public void SendSelfIDMsg(int self_id)
        {
            if (!this.IsConnected)
            {
                return;
            }

            Address dstAddr = new Address(TargetType.CREATOR, 0);
            Address srcAddr = new Address(this.GetMyTargetType(), this.HardwareID);
            Command cmd = Command.SendSelfIDReq;
            cmd.NeedsResponse = false;
            string ints = String.Format("{0:X2}", self_id);
            cmd.Parameters = "C" + ints;

            ActionMessage message = new ActionMessage(dstAddr, srcAddr, cmd);
            this._communicator.SendIndirectMessage(message);

            Thread.Sleep(2000);
        }

        /// <summary>
        /// Fires one UDP datagram holding the UTF-8 text Wink at port 9010 of the node's address,
        /// with no connection and no reply. An address that IPAddress.Parse rejects throws.
        /// </summary>
        public void SendWinkReq()
        {
            IPEndPoint     sendEP    = new IPEndPoint(System.Net.IPAddress.Parse(this.IPAddress), 9010);
            var            sendData  = System.Text.Encoding.UTF8.GetBytes("Wink");
            var            udpClient = new Socket(SocketType.Dgram, ProtocolType.Udp);
            udpClient.SendTo(sendData, sendEP);
            udpClient.Shutdown(SocketShutdown.Both);
            udpClient.Close();
        }

        /// <summary>
        /// Both reboot waits are 2000 for this device.
        /// </summary>
        protected override int Reboot_WaitAfterConnect()
        {
            return 2000;
        }

        protected override int Reboot_WaitAfterReboot()
        {
            return 2000;
        }

        /// <summary>
        /// Sends the reboot command without awaiting a reply, then blocks for two seconds. It does
        /// nothing when not connected, and rebootDelay plays no part here.
        /// </summary>
        public override void SendRebootMsg(int rebootDelay = -1)
        {
            if (!this.IsConnected)
            {
                return;
            }

            Address dstAddr = new Address(TargetType.CREATOR, 0);
            Address srcAddr = new Address(this.GetMyTargetType(), this.HardwareID);
            Command cmd = Command.SendRebootReq;

            cmd.NeedsResponse = false;
            cmd.Parameters = "B00000000";
            var message = new ActionMessage(dstAddr, srcAddr, cmd);
            this._communicator.SendIndirectMessage(message);

            Thread.Sleep(2000);
        }

        public override bool ReceiveGatewayInfo()
        {
            bool ret = false;
            if( !this.IsConnected )
            {
                return ret;
            }
            IDEForm.Instance.WaitMsecs(200);
            Address dstAddr = new Address(TargetType.CREATOR, 0);
            Address srcAddr = new Address(this.GetMyTargetType(), this.HardwareID);
            Command cmd = Command.GatewayInfoReq;

            Console.WriteLine("* In Ccxd.ReceiveGatewayInfo(); Sending <AC>, expect a response");
            cmd.Parameters = "AC";
            cmd.NeedsResponse = true;
            ActionMessage message = new ActionMessage(dstAddr, srcAddr, cmd);
            string response = this._communicator.SendIndirectMessage(message);

            Console.WriteLine("* In Ccxd.ReceiveGatewayInfo(); Sending <NMG>, expect a response");
            IDEForm.Instance.WaitMsecs(200);
            cmd.Parameters = "NMG";
            cmd.NeedsResponse = true;
            message = new ActionMessage(dstAddr, srcAddr, cmd);
            response = this._communicator.SendIndirectMessage(message);

            string[] ipMsgInfos = response.Split(new char[] { ';' });

            string mask = ipMsgInfos[0].Replace("MASK=", "");
            if( Creator.General.Utility.IsValidIpAddressFormat(mask) )
            {
                // The mask text is converted to the integer form GatewayMask holds, and assigned
                // only when it differs.
                int maskByte = GatewayManager.Instance.GetMaskFromAddress(mask);
                if( this.GatewayMask != maskByte )
                {
                    this.GatewayMask = maskByte;
                }
                ret = true;
            }
            string gate = ipMsgInfos[1].Replace("GATEWAY=", "");
            if( Creator.General.Utility.IsValidIpAddressFormat(gate) )
            {
                if( false == this.Gateway.Equals(gate) )
                {
                    this.Gateway = gate;
                }
                ret = true;
            }
            return ret;
        }

        public bool ReceiveGatewayAddress()
        {
            bool ret = false;
            if( !this.IsConnected )
            {
                return ret;
            }

            Address dstAddr = new Address(TargetType.CREATOR, 0);
            Address srcAddr = new Address(this.GetMyTargetType(), this.HardwareID);
            Command cmd = Command.GatewayInfoReq;

            Console.WriteLine("* In Ccxd.ReceiveGatewayAddress(); Sending <AC>, expect a response");
            cmd.Parameters = "AC";
            cmd.NeedsResponse = true;
            ActionMessage message = new ActionMessage(dstAddr, srcAddr, cmd);
            string response = this._communicator.SendIndirectMessage(message);

            Console.WriteLine("* In Ccxd.ReceiveGatewayAddress(); Sending <NG>, expect a response");
            cmd.Parameters = "NG";
            cmd.NeedsResponse = true;
            message = new ActionMessage(dstAddr, srcAddr, cmd);
            response = this._communicator.SendIndirectMessage(message);

            var gateWay = response.Replace("GATEWAY=", "");
            gateWay = gateWay.Replace(";", "");

            if( Creator.General.Utility.IsValidIpAddressFormat(gateWay) )
            {
                if( false == this.Gateway.Equals(gateWay) )
                {
                    this.Gateway = gateWay;
                }
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// The same for the mask, using NM and stripping MASK=, and updating GatewayMask.
        /// </summary>
        public bool ReceiveGatewayMask()
        {
            bool ret = false;
            if( !this.IsConnected )
            {
                return ret;
            }

            Address dstAddr = new Address(TargetType.CREATOR, 0);
            Address srcAddr = new Address(this.GetMyTargetType(), this.HardwareID);
            Command cmd = Command.GatewayInfoReq;

            Console.WriteLine("* In Ccxd.ReceiveGatewayInfo(); Sending <AC>, expect a response");
            cmd.Parameters = "AC";
            cmd.NeedsResponse = true;
            ActionMessage message = new ActionMessage(dstAddr, srcAddr, cmd);
            string response = this._communicator.SendIndirectMessage(message);

            Console.WriteLine("* In Ccxd.ReceiveGatewayInfo(); Sending <NM>, expect a response");
            cmd.Parameters = "NM";
            cmd.NeedsResponse = true;
            message = new ActionMessage(dstAddr, srcAddr, cmd);
            response = this._communicator.SendIndirectMessage(message);

            var maskAddress = response.Replace("MASK=", "");
            maskAddress = maskAddress.Replace(";", "");

            if( Creator.General.Utility.IsValidIpAddressFormat(maskAddress) )
            {
                int addrByte = GatewayManager.Instance.GetMaskFromAddress(maskAddress);
                if( this.GatewayMask != addrByte )
                {
                    this.GatewayMask = addrByte;
                }
                ret = true;
            }
            return ret;
        }

        public int NetlistID { get { return _netlistID; } set { _netlistID = value; } }

        public override int IndirectPort { get; set; }

        public override bool UsesIpAddress()
        {
            return true;
        }

        public override int IPPort { get; set; }

        /// <summary>
        /// Backed by the gateway property. It reads as an empty string when the property is
        /// missing, and writes only when the text differs; with no property, writes are ignored.
        /// </summary>
        public override string Gateway
        {
            get
            {
                string addr = "";
                var gatewayProp = this.GetProperty("gateway");
                if( gatewayProp != null )
                {
                    addr = (string)gatewayProp.GetValue();
                }

                return addr;
            }

            set
            {
                string address = value;
                var gatewayProp = this.GetProperty("gateway");
                if( gatewayProp != null )
                {
                    if( !gatewayProp.GetValue().ToString().Equals(address) )
                    {
                        gatewayProp.SetValue(address);
                    }
                }
            }
        }

        private static T FindByNodeID<T>(string nodeid) where T : AbstractNode
        {
            var abstractNodes = IDEForm.Instance.ProjectView.GetAbstractNodes<T>(-1);
            return abstractNodes.Where(x => nodeid == x.NodeID).FirstOrDefault();
        }

        public override string GetNetListNodeName()
        {
            return "Ccxd";
        }

        private int GetSerialPortNumber()
        {
            var ownerDSP = GetRemoteOwnerDsp();
            return ownerDSP != null ? ownerDSP.SerialPortNumber : -1;
        }

        private IOwnable GetGain()
        {
            return _gainAdapter == null ? null : _gainAdapter.Gain;
        }

        /// <summary>
        /// The DSP that owns this node's programming: the resolved selector's owner first, else the
        /// gain source's owner, else the first main ESP, or null when there is none. A null result
        /// makes SerializeNetList emit nothing.
        /// </summary>
        public NetworkNode GetRemoteOwnerDsp()
        {
            IOwnable owner = GetSSelector();
            owner = owner == null ? GetGain() : owner;
            if( owner == null ||  owner.OwnerDSP == null )
            {
                var esplist = IDEForm.Instance.GetMainESP();
                return esplist.Length > 0 ? esplist[0] : null;
            }
            return owner.OwnerDSP;
        }

        /// <summary>
        /// An SSelector linked to the selector control takes priority; otherwise the parameter-set
        /// bag from PSetBagGetBag stands in.
        /// </summary>
        private ISoIPSelector GetSSelector()
        {
            ISoIPSelector selector = PropertyHelper.GetRemoteOwner<SSelector>(GetSelectorControlProperty());
            return selector != null ? selector : PSetBagGetBag();
        }

        private PSetBag PSetBagGetBag()
        {
            return _psetBag.GetBag(this, GetSelectorControlProperty(), GetProperty(PROP_SELECTION));
        }

        public bool HasGain
        {
            get { return this._gainAdapter != null; }
        }

        public bool HasLevel
        {
            get { return this.HasGain && this._gainAdapter.HasLevel; }
        }
        
        public bool HasMute
        {
            get { return this.HasGain && this._gainAdapter.HasMute; }
        }

        private CreatorProperty GetNetListSelectorProp(ISoIPSelector selector)
        {
            return (selector != null) ? selector.GetNetListSelectorProp(GetSelectorControlProperty(), PROP_SELECTION) : null;
        }

        /// <summary>
        /// Without a selector, the fixed empty-selector entry is used. Otherwise the selector
        /// builds the entry sized by this node's ControlCount.
        /// </summary>
        private string MakeNetListSelector(ISoIPSelector selector)
        {
            var selectProperty = GetNetListSelectorProp(selector);
            return (selector != null) ? selector.MakeCcxdNetListEntry(selectProperty, this.ControlCount) : SerializeNetListHelper.EmptySelector;
        }

        /// <summary>
        /// Builds this node's netlist block: a [title] line, then NAME, GAIN and MUTE entries and,
        /// on models other than CC1D, the selector entry. Entries are joined by a semicolon and
        /// newline, with a final semicolon. When level or mute support is missing, GAIN or MUTE
        /// becomes an empty placeholder, and blank entries are dropped. Nothing is produced when
        /// GetRemoteOwnerDsp finds no DSP.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            if( null == GetRemoteOwnerDsp() )
            {
                return string.Empty;
            }
            var strList = new List<string>
                {
                    string.Format(@"NAME=""{0}""", this.LabelString),
                    _gainAdapter != null && _gainAdapter.HasLevel ? _gainAdapter.MakeNetListLevel(PropertyMaximum, PropertyMinimum, PropertyStep) : "GAIN={\"\"}",
                    _gainAdapter != null && _gainAdapter.HasMute ? _gainAdapter.MakeNetListMute() : "MUTE={\"\"}"
                };


            if( TargetType.CC1D != this.GetMyTargetType() )
            {
                ISoIPSelector selector = GetSSelector();
                strList.Add(MakeNetListSelector(selector));
            }

            return "[" + TitleString + "]" + "\n" + string.Join(";\n", strList.Where(x => !string.IsNullOrWhiteSpace(x))) + ";";
        }
        
        /// <summary>
        /// A lock property becomes LOCKPUI{Ccxd,,&lt;NetlistID&gt;,&lt;value&gt;}, for example
        /// LOCKPUI{Ccxd,,7,...} for NetlistID 7. Every other property uses the base format, and a
        /// null property gives an empty string.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (property == null)
            {
                return "";
            }
            string ret = "";
            if ( property.Name == "lock" )
            {
                ret = "LOCKPUI" + "{" + this.GetNetListNodeName() + "," + "," + this.NetlistID + ",";
                ret += this.SerializePropertyValueToNetList(property, val);
                ret += "}";
            }
            else
            {
                ret = base.SerializeNetList(property, val);
            }
            return ret;
        }

        /// <summary>
        /// Builds the segment, parameter and link lists that tie this node's selector choices to a
        /// trigger. A linkNumber from 2001 to 2999 selects the project parameter set at linkNumber
        /// minus 2001 (2005 gives index 4), and that set's snapshot links replace the live selector
        /// links. Each segment gets node ID NetlistID,S,0,0,S,n and a link ID ending in the link
        /// number padded to four digits and the sequence padded to two: link 2005, sequence 3 gives
        /// _200503.
        /// </summary>
        public string[] SerializeNetListTriggerActionLinktable(NetworkNode ownerDSP, int linkNumber)
        {
            StringBuilder seglist   = new StringBuilder();
            StringBuilder paramlist = new StringBuilder();
            StringBuilder linklist  = new StringBuilder();
            int serial_num = 0;
            int seq_num = 0;
            ParameterSet parameterSet = null;
            if ( linkNumber > 2000 && linkNumber < 3000 )
            {
                parameterSet = IDEForm.Instance.ProjectParamSets[linkNumber - 2001];
            }
            //------------------------------------
            var selectorCtrlProptery = GetSelectorControlProperty();
            ArrayList objects;
            if (parameterSet != null)
            {
                objects = new ArrayList(parameterSet.GetSnapshotSrcRemoteOwnerObjects(selectorCtrlProptery));
            }
            else
            {
                objects = new ArrayList(selectorCtrlProptery.GetRemoteOwnerObjects());
            }
            ICreatorObject[] remoteOwnerObjects = objects.ToArray(typeof(ICreatorObject)) as ICreatorObject[];
            //--------
            serial_num = 0;
            if( remoteOwnerObjects.Length > 0 )
            {
                foreach (ICreatorObject cobject in remoteOwnerObjects)
                {
                    // A linked parameter set yields one segment, but only when the DSP holds that
                    // set and the set has panel links here. Its parameter is the netlist text of
                    // the first panel link.
                    if( cobject is ParameterSet )
                    {
                        var pset = cobject as ParameterSet;
                        if (pset == null || ownerDSP.PSetList.Contains(pset))
                        {
                            RemotePanelObject[] remotePanelObjects;
                            if (parameterSet != null)
                            {
                                remotePanelObjects = parameterSet.GetSnapshotRemotePanelObjects(cobject as PanelObject, selectorCtrlProptery);
                            }
                            else
                            {
                                remotePanelObjects = selectorCtrlProptery.GetRemotePanelObjects(cobject as PanelObject);
                            }
                            if( remotePanelObjects.Length > 0 )
                            {
                                ++seq_num;
                                ++serial_num;
                                string nodeid = this.NetlistID + ",S,0,0,S," + serial_num;
                                string linkid = this.GetNetListID() + "_" + linkNumber.ToString("0000") + seq_num.ToString("00");
                                string nodestr = GetNetListNodeName() + "{" + nodeid + "}";
                                seglist.Append(linkid + "=" + nodestr + ";" + Environment.NewLine);
                                // link to PSetID
                                string psetstr = remotePanelObjects[0].SerializeNetList();
                                var pnum = 1;
                                var targetstr = linkid + "_" + pnum;
                                var sourcestr = psetstr;
                                paramlist.Append(targetstr + "=" + sourcestr + ";" + Environment.NewLine);
                                // tie
                                var segstr = linkid;
                                var pidstr = "{" + targetstr + "}";
                                linklist.Append(segstr + "=" + pidstr + ";" + Environment.NewLine);
                            }
                        }
                    }
                    else if( cobject is SSelector )
                    {
                        // An SSelector yields one segment per channel, numbered 1 to ChannelCount.
                        // Segments appear when either the selector or this node sits on the target
                        // DSP. Parameter and link lines appear only when the selector does, since
                        // the parameter names the selector's channel value, ending in =2 for the
                        // second channel.
                        for( int i = 1;i <= (cobject as SSelector).ChannelCount;i++ )
                        {
                            ++seq_num;
                            ++serial_num;
                            string nodeid = this.NetlistID + ",S,0,0,S," + serial_num;
                            string linkid = this.GetNetListID() + "_" + linkNumber.ToString("0000") + seq_num.ToString("00");
                            string nodestr = GetNetListNodeName() + "{" + nodeid + "}";
                            if( (cobject as SSelector).OwnerDSP == ownerDSP || this.OwnerDSP == ownerDSP )
                            {
                                seglist.Append(linkid + "=" + nodestr + ";" + Environment.NewLine);
                                if( (cobject as SSelector).OwnerDSP == ownerDSP )
                                {
                                    var prop = (cobject as SSelector).GetProperty(PROP_SELECTOR);
                                    string channelstr = (cobject as SSelector).SerializeNetList(prop, null);
                                    var pnum = 1;
                                    var targetstr = linkid + "_" + pnum;
                                    var sourcestr = (cobject as SSelector).GetNetListParamNodeName() + "{" + channelstr + "=" + i + "}";
                                    paramlist.Append(targetstr + "=" + sourcestr + ";" + Environment.NewLine);
                                    // tie
                                    var segstr = linkid;
                                    var pidstr = "{" + targetstr + "}";
                                    linklist.Append(segstr + "=" + pidstr + ";" + Environment.NewLine);
                                }
                            }
                        }
                    }
                    else if( cobject is Group )
                    {
                        RemotePanelObject[] remotePanelObjects;
                        if (parameterSet != null)
                        {
                            remotePanelObjects = parameterSet.GetSnapshotRemotePanelObjects(cobject as PanelObject, selectorCtrlProptery);
                        }
                        else
                        {
                            remotePanelObjects = selectorCtrlProptery.GetRemotePanelObjects(cobject as PanelObject);
                        }
                        // A selector-type group yields one segment per channel of its base
                        // SSelector, each with a GROUP{...=i} parameter; other group types add
                        // nothing.
                        if( remotePanelObjects.Length > 0 )
                        {
                            Group group = remotePanelObjects[0].SrcPanelObject as Group;
                            if( group.GroupingType == Group.GroupType.Selector )
                            {
                                SSelector sSelector = group.GetGroupBaseObject() as SSelector;
                                for( int i = 1;i <= sSelector.ChannelCount;i++ )
                                {
                                    ++seq_num;
                                    ++serial_num;
                                    string nodeid = this.NetlistID + ",S,0,0,S," + serial_num;
                                    string linkid = this.GetNetListID() + "_" + linkNumber.ToString("0000") + seq_num.ToString("00");
                                    string nodestr = GetNetListNodeName() + "{" + nodeid + "}";
                                    seglist.Append(linkid + "=" + nodestr + ";" + Environment.NewLine);
                                    string sourcestr = "GROUP{";
                                    sourcestr += group.SerializeNetList(group.GetProperty(PROP_SELECTOR), null) + "=" + i;
                                    sourcestr += "}";
                                    var pnum = 1;
                                    var targetstr = linkid + "_" + pnum;
                                    paramlist.Append(targetstr + "=" + sourcestr + ";" + Environment.NewLine);
                                    // tie
                                    var segstr = linkid;
                                    var pidstr = "{" + targetstr + "}";
                                    linklist.Append(segstr + "=" + pidstr + ";" + Environment.NewLine);
                                }
                            }
                        }
                    }
                }
            }
            // A parameter set that links properties of this node but produced no segment above
            // still gets one segment. Its link line is empty, or the literal PLACEHOLDER when the
            // only linked property is lock and the target DSP is an ESP or Gonzo.
            if( parameterSet != null && parameterSet.GetRemoteProperties(this).Length > 0 && serial_num == 0 )
            {
                RemoteProperty[] props = parameterSet.GetRemoteProperties(this);
                bool isForPanel = props.Length == 1 && props[0].Name.Equals("lock");
                ++seq_num;
                ++serial_num;
                string nodeid = this.NetlistID + ",S,0,0,S," + serial_num;
                string linkid = this.GetNetListID() + "_" + linkNumber.ToString("0000") + seq_num.ToString("00");
                string nodestr = GetNetListNodeName() + "{" + nodeid + "}";
                seglist.Append(linkid + "=" + nodestr + ";" + Environment.NewLine);
                // link to Snapshot and NodeID, no parameter
                // tie
                var segstr = linkid;
                if (isForPanel && (ownerDSP is ESP || ownerDSP is Gonzo))
                {
                    linklist.Append("PLACEHOLDER");
                }
                else
                {
                    linklist.Append(segstr + "=" + ";" + Environment.NewLine);
                }
            }
            return new string[] {
                seglist.ToString(),
                paramlist.ToString(),
                linklist.ToString()
            };
        }

        /// <summary>
        /// Writing the value also marks it as set, which DUTInSnapshotProgrammingFlagSet reports.
        /// Only InitDUT clears both.
        /// </summary>
        public bool DUTInSnapshotProgramming
        {
            get
            {
                return _DUTInSnapshotProgramming;
            }
            set
            {
                _DUTInSnapshotProgramming = value;
                _DUTInSnapshotProgrammingFlagSet = true;
            }
        }

        public bool DUTInSnapshotProgrammingFlagSet
        {
            get
            {
                return _DUTInSnapshotProgrammingFlagSet;
            }           
        }

        /// <summary>
        /// Views of the limit properties through the indexer; the stored values must be doubles.
        /// The step has no setter.
        /// </summary>
        public double LevelMaximum
        {
            get { return (double)this[PROP_MAXIMUM]; }
            set { this[PROP_MAXIMUM] = value; }
        }

        public double LevelMinimum
        {
            get { return (double)this[PROP_MINIMUM]; }
            set { this[PROP_MINIMUM] = value; }
        }

        public double LevelStepSize
        {
            get { return (double)this[PROP_STEP]; }
        }

        /// <summary>
        /// Reports whether this node's selector links put any programming on dsp, and writes the
        /// details to resultStr. A repeat call for the DSP already in DeviceUnderTest returns the
        /// recorded outcome: true with a revisit line, false, or false with a no-value-yet line
        /// while the walk is still in progress. Parameter sets and groups are asked recursively,
        /// and a linked SSelector owned by dsp counts directly. InitDUT must have run first,
        /// because the member lists are used here without being created.
        /// </summary>
        public bool SerializeProgrammingForOwnerDSP(NetworkNode dsp, string prefix, out string resultStr)
        {
            resultStr = "";
            if (dsp.NodeID == DeviceUnderTest) 
            {
                if (DUTResultSet)
                {
                    if (true == DUTResult)
                    {
                        resultStr = prefix + "Revisit CC64 " + LabelString + " with value " + DUTResult.ToString();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    resultStr = prefix + "Revisit CC64 " + LabelString + " but no value set yet";
                    return false;
                }
            }
            // DeviceUnderTest is set before the members are walked. A walk that reaches this node
            // again for the same DSP therefore takes the early-return path instead of recursing.
            DeviceUnderTest = dsp.NodeID;
            string newprefix = "  " + prefix;
            bool result = false;
            StringWriter writer = null;
            try
            {
                writer = new StringWriter(new StringBuilder());

                ArrayList objects = new ArrayList(this.GetSelectorControlProperty().GetRemoteOwnerObjects());
                ICreatorObject[] remoteOwnerObjects = objects.ToArray(typeof(ICreatorObject)) as ICreatorObject[];
                ArrayList candidatesPsetOfWSOSels = new ArrayList();
                candidatesPsetOfWSOSels.Clear();

                bool somethingIsProgrammed = false;

                if (remoteOwnerObjects != null && remoteOwnerObjects.Length > 0)
                {
                    foreach (var cobject in remoteOwnerObjects)
                    {
                        if (cobject is ParameterSet)
                        {
                            string resstr = "";
                            if ((cobject as ParameterSet).SerializeProgrammingForOwnerDSP(dsp, newprefix, out resstr))
                            {
                                writer.WriteLine(prefix + " PSet [" + (cobject as ParameterSet).Index + "] Included in Ccxd Selector:");
                                writer.WriteLine(resstr);
                                somethingIsProgrammed = true;
                                result = true;
                            }
                            else
                            {
                                // A parameter set that programs nothing by itself is noted once as
                                // a candidate. Candidates join memberPanelObjs only if something
                                // else in the selector was programmed.
                                if (candidatesPsetOfWSOSels.Contains(cobject) == false)
                                {
                                    candidatesPsetOfWSOSels.Add(cobject);
                                    writer.WriteLine(prefix + " PSet [" + (cobject as ParameterSet).Index + "] Potential Override, but not unless CC64 [" + this.IPAddress + "] is TRUE");
                                }
                                if (resstr.Length > 0)
                                {
                                    writer.WriteLine(resstr);
                                }
                            }
                        }
                        else if (cobject is SSelector)
                        {
                            if ((cobject as SSelector).OwnerDSP == dsp)
                            {
                                writer.WriteLine(prefix + "CC64 \"" + this.LabelString + "\" Main Selector property is owned by " + dsp.LabelString);
                                result = true;
                            }
                        }
                        else if (cobject is Norvivex.Creator.PanelObjects.Groups.Group)
                        {
                            string resstr = "";
                            if ((cobject as Norvivex.Creator.PanelObjects.Groups.Group).SerializeProgrammingForOwnerDSP(dsp, newprefix, out resstr))
                            {
                                writer.WriteLine(prefix + " Group [" + (cobject as Norvivex.Creator.PanelObjects.Groups.Group).Index + "] Included in Ccxd Selector:");
                                writer.WriteLine(resstr);
                                somethingIsProgrammed = true;
                                result = true;
                            }
                            else
                            {
                                if (candidatesPsetOfWSOSels.Contains(cobject) == false)
                                {
                                    this.memberPanelObjs.Add(cobject);
                                    writer.WriteLine(prefix + " Group [" + (cobject as Norvivex.Creator.PanelObjects.Groups.Group).Index + "] Potential Override, but not unless CC64 [" + this.IPAddress + "] is TRUE");
                                }
                                if (resstr.Length > 0)
                                {
                                    writer.WriteLine(resstr);
                                }
                            }
                        }
                        else
                        {
                            ApplicationLog.Debug("#### WARNING #### Ccxd.Selector: " + cobject.LabelString);
                        }
                    }
                }

                if (somethingIsProgrammed == true)
                {
                    foreach (var obj in candidatesPsetOfWSOSels)
                    {
                        this.memberPanelObjs.Add(obj);
                    }
                }
                resultStr = writer.ToString();
                SetDUTResult(result);
                // With a true outcome, members are overridden so they count as programmed as well.
                // A group or timer whose own result is false is passed over, while a parameter set
                // with a false result is logged and then overridden. Member controls with a false
                // result are logged and overridden.
                if (result == true)
                {
                    if (this.memberPanelObjs != null && this.memberPanelObjs.Count > 0)
                    {
                        foreach (Norvivex.Creator.PanelObjects.PanelObject pobj in this.memberPanelObjs)
                        {
                            if (false == pobj.DUTResult)
                            {
                                if (pobj is Norvivex.Creator.PanelObjects.Groups.Group || pobj is Norvivex.Creator.PanelObjects.Timers.Timer)
                                {
                                    continue;
                                }
                                if (pobj is Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet)
                                {
                                    writer.WriteLine("## Ccxd [" + this.IPAddress + "] Overriding PSet [" + pobj.Index + "]");
                                }
                            }
                            pobj.OverrideDutValue();
                        }
                    }
                    if (this.memberControlObjs != null && this.memberControlObjs.Count > 0)
                    {
                        foreach (AbstractNode anode in this.memberControlObjs)
                        {
                            if (anode is Ccxd)
                            {
                                Ccxd ccxd = anode as Ccxd;
                                if (false == ccxd.DUTResult)
                                {
                                    writer.WriteLine("## Ccxd [" + this.IPAddress + "] Overriding CC64 [" + ccxd.IPAddress + "]");
                                    ccxd.OverrideDutValue();
                                }
                            }
                            else if (anode is Technic)
                            {
                                Technic tech = anode as Technic;
                                if (false == tech.DUTResult)
                                {
                                    writer.WriteLine("## Ccxd [" + this.IPAddress + "] Overriding CC16 [" + tech.LabelString + "]");
                                    tech.OverrideDutValue();
                                }
                            }
                        }
                    }
                }
                // resultStr is refreshed so it includes the override lines written above.
                if (result == true)
                {
                    resultStr = writer.ToString();
                }
                return result;
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
                return false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Resets all DUT state and creates fresh member lists. It must run before a programming
        /// walk.
        /// </summary>
        public void InitDUT()
        {
            DeviceUnderTest = "";
            DUTResultSet = false;
            DUTResult = false;
            _DUTInSnapshotProgramming = false;
            _DUTInSnapshotProgrammingFlagSet = false;
            this.memberPanelObjs   = new ArrayList();
            this.memberControlObjs = new ArrayList();
        }

        /// <summary>
        /// A second call logs that the earlier result is being overwritten, then sets the new one.
        /// </summary>
        public void SetDUTResult(bool result)
        {
            if (DUTResultSet == true) {
                ApplicationLog.Debug(">> Overwriting DUT result for CC64: " + this.LabelString);
            }
            DUTResultSet = true;
            DUTResult    = result;
        }

        /// <summary>
        /// Marks this node as programmed, cascades the override to its member panel objects and
        /// controls, and returns the log text. The early return for an already-true result,
        /// together with setting true before cascading, stops a cycle of members from recursing
        /// forever; a repeated call returns an empty string.
        /// </summary>
        public string OverrideDutValue()
        {
            string ret = "";
            if (DUTResult == true)
            {
                return ret;
            }
            SetDUTResult(true);
            if (this.memberPanelObjs != null && this.memberPanelObjs.Count > 0)
            {
                foreach (Norvivex.Creator.PanelObjects.PanelObject pobj in memberPanelObjs) {
                    if (pobj is Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet) {
                        ret += "## Ccxd [" + this.IPAddress + "] Overriding ParameterSet [" + pobj.Index + "]\r\n";
                    }
                    else if (pobj is Norvivex.Creator.PanelObjects.Groups.Group) {
                        ret += "## Ccxd [" + this.IPAddress + "] Overriding Group [" + pobj.Index + "]\r\n";
                    }
                    else if( pobj is Norvivex.Creator.PanelObjects.Timers.Timer )
                    {
                        ret += "## Ccxd [" + this.IPAddress + "] Overriding Timer [" + pobj.Index + "]\r\n";
                    }
                    pobj.OverrideDutValue();
                }
            }
            if (this.memberControlObjs != null && this.memberControlObjs.Count > 0)
            {
                foreach (AbstractNode anode in this.memberControlObjs)
                {
                    if( anode is Ccxd )
                    {
                        ret += "## Ccxd [" + this.IPAddress + "] Overriding CC64 [" + (anode as Ccxd).IPAddress + "]\r\n";
                        ret += (anode as Ccxd).OverrideDutValue();
                    }
                    else if( anode is Technic )
                    {
                        ret += "## Ccxd [" + this.IPAddress + "] Overriding CC16 [" + (anode as Technic).LabelString + "]\r\n";
                        ret += (anode as Technic).OverrideDutValue();
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Shortcut version of the programming walk. It returns true as soon as one linked
        /// parameter set or group includes dsp, or a linked SSelector is owned by it, and records
        /// that result. A repeat query for the same DSP returns DUTResultSet and DUTResult as they
        /// stand, since DeviceUnderTest is set before the walk.
        /// </summary>
        public bool ProgrammingIncludesDSP(NetworkNode dsp)
        {
            if (dsp.NodeID == DeviceUnderTest) {
                return DUTResultSet && DUTResult;
            }
            DeviceUnderTest = dsp.NodeID;

            var selectorCtrlProptery = GetSelectorControlProperty();
            if( selectorCtrlProptery != null )
            {
                ArrayList objects = new ArrayList(selectorCtrlProptery.GetRemoteOwnerObjects());
                ICreatorObject[] remoteOwnerObjects = objects.ToArray(typeof(ICreatorObject)) as ICreatorObject[];
                if (remoteOwnerObjects != null && remoteOwnerObjects.Length > 0)
                {
                    foreach (var cobject in remoteOwnerObjects)
                    {
                        if (cobject is ParameterSet)
                        {
                            if ((cobject as ParameterSet).ProgrammingIncludesDSP(dsp))
                            {
                                SetDUTResult(true);
                                return true;
                            }
                        }
                        else if (cobject is SSelector)
                        {
                            if ((cobject as SSelector).OwnerDSP == dsp)
                            {
                                SetDUTResult(true);
                                return true;
                            }
                        }
                        else if (cobject is Norvivex.Creator.PanelObjects.Groups.Group)
                        {
                            if ((cobject as Norvivex.Creator.PanelObjects.Groups.Group).ProgrammingIncludesDSP(dsp))
                            {
                                SetDUTResult(true);
                                return true;
                            }
                        }
                    }
                }
            }
            SetDUTResult(false);
            return false;
        }

        /// <summary>
        /// Moves a remote link from one position to another; equal indices do nothing. For the
        /// selector control, SelectionsReordered carries the old and new positions and is raised
        /// before SelectionsChanged.
        /// </summary>
        public override void ChangeRemoteIndex(string propName, int oldIndex, int newIndex)
        {
            if (oldIndex != newIndex)
            {
                var prop = this.GetProperty(propName);
                prop.ChangeRemoteIndex(oldIndex, newIndex);
                var selectorProp = this.GetSelectorControlProperty();
                if( prop == selectorProp )
                {
                    this.RaiseSelectionsReordered(oldIndex, newIndex);
                    this.RaiseSelectionsChanged();
                }
            }
        }

        /// <summary>
        /// Sends delimited raw data, opening an indirect connection when needed. Only a
        /// TcpCommunicator can send it; with any other communicator nothing is sent, response stays
        /// empty and true is still returned. False means an exception, which is logged.
        /// </summary>
        public bool SendMessageResponse(string data, bool useLeft, bool useRight, out string response)
        {
            response = "";
            try
            {
                if ( !this.IsConnected )
                {
                    this.ConnectIndirect();
                }

                TcpCommunicator tcpComm = this._communicator as TcpCommunicator;

                if ( tcpComm != null )
                {
                    response = tcpComm.SendDelimitedMessage(data, useLeft, useRight, true);
                }

                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Same as SendMessageResponse, but no reply is awaited.
        /// </summary>
        public bool SendMessageNoResponse(string data, bool useLeft, bool useRight)
        {
            try
            {
                if ( !this.IsConnected )
                {
                    this.ConnectIndirect();
                }

                TcpCommunicator tcpComm = this._communicator as TcpCommunicator;

                if ( tcpComm != null )
                {
                    tcpComm.SendDelimitedMessage(data, useLeft, useRight, false);
                }

                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Sends the local clock, minus any daylight-saving offset in effect, as
        /// yyyy-MM-dd-HH-mm-ss text. With a one-hour offset, 14:05:09 on a summer day goes out
        /// ending 13-05-09. It uses SendMessage rather than the indirect path, expects no reply,
        /// and does nothing when not connected.
        /// </summary>
        public void SendCurrentTime()
        {
            if( !this.IsConnected ) { return; }
            Address dstAddr = new Address(TargetType.CREATOR, 0);
            Address srcAddr = new Address(this.GetMyTargetType(), this.HardwareID);
            Command cmd = Command.CurrentTimeSendReq;

            cmd.NeedsResponse = false;

            cmd.Parameters = String.Format("{0:yyyy-MM-dd-HH-mm-ss}", NowToUTCLocalTime());

            ActionMessage message = new ActionMessage(dstAddr, srcAddr, cmd);
            this.Communicator.SendMessage(message);
        }

        /// <summary>
        /// Returns local time with the daylight delta removed while daylight saving is in effect.
        /// With a one-hour delta, 14:00 inside the period returns 13:00. Outside the period, or in
        /// a zone whose daylight Start is DateTime.MinValue or that does not support daylight
        /// saving, the time is returned unchanged.
        /// </summary>
        private DateTime NowToUTCLocalTime()
        {
            // DateTimeの書式カスタマイズは、日本独自カスタマイズを予め設定して使っていると、内容がすり替わって期待通りに動作しないことがある。
            CultureInfo.CurrentCulture.ClearCachedData();
            DateTime localtime = DateTime.Now;

            // サーバは、UTCを+ここのローカルDaylightオフセットの値 して使ってる。
            DateTime ret = localtime;
            var daylightChanges = TimeZone.CurrentTimeZone.GetDaylightChanges(localtime.Year);
            if( daylightChanges.Start > DateTime.MinValue )
            {
                DateTime daylightSavingsStart = daylightChanges.Start;
                DateTime daylightSavingsEnd = daylightChanges.End;

                if( daylightSavingsStart > daylightSavingsEnd )
                {
                    // 南半球
                    if( daylightSavingsEnd < localtime )
                    {
                        // 終わっていたやつ、年を足して→来年のを見てみる。
                        daylightSavingsEnd = TimeZone.CurrentTimeZone.GetDaylightChanges(localtime.Year + 1).End;
                    }
                    else
                    {
                        // 始まってないやつ、年を引いて→去年のを見てみる。
                        daylightSavingsStart = TimeZone.CurrentTimeZone.GetDaylightChanges(localtime.Year - 1).Start;
                    }
                }

                if( daylightSavingsStart < localtime && localtime < daylightSavingsEnd && TimeZoneInfo.Local.SupportsDaylightSavingTime )
                {
                    ret = new DateTime(ret.Ticks - daylightChanges.Delta.Ticks);
                }
            }
            return ret;
        }

        /// <summary>
        /// Sends the whole netlist block from SerializeNetList as the command parameters, with no
        /// reply expected. Nothing happens when not connected.
        /// </summary>
        public void SendNetListReq()
        {
            if (!this.IsConnected)
            {
                return;
            }

            Address dstAddr = new Address(TargetType.CREATOR, 0);
            Address srcAddr = new Address(this.GetMyTargetType(), this.HardwareID);
            Command cmd = Command.SendNetListReq;
            cmd.Parameters = this.SerializeNetList(this.Properties);
            cmd.NeedsResponse = false;

            ActionMessage message = new ActionMessage(dstAddr, srcAddr, cmd);
            this.Communicator.SendMessage(message);
        }

        public void SetCcxdTcpIpPort()
        {
            IPPort = 10001;
        }

        #region IAdjustableSelector implementation
        Properties.NodeProperty IAdjustableSelector.GetLevelProperty()
        {
            return this.GetProperty(Ccxd.PROP_LEVEL) as NodeProperty;
        }

        Properties.NodeProperty IAdjustableSelector.GetSelectorControlProperty()
        {
            return this.GetProperty(Ccxd.PROP_SELECTOR_CONTROL) as NodeProperty;
        }

        /// <summary>
        /// The selector has no labels of its own: GetSelectorLabel returns an empty string and
        /// SetSelectorLabel ignores its input.
        /// </summary>
        string IAdjustableSelector.GetSelectorLabel(int index)
        {
            return string.Empty;
        }

        void IAdjustableSelector.SetSelectorLabel(int index, string label)
        {
            // do nothing.
        }
        #endregion
        // ------- ------- ------- ------- ------- ------- ------- -------

        #region IAddLimitPropertyTree implementation
        VolumePropertyTreeNode CreatorPropertyTreeNode.IAddLimitPropertyTree.MakeVolumePropertyTreeNode(CreatorProperty ownerProperty, object remoteObject)
        {
            // Only the gain control gets a volume tree node. Before building it, the maximum limit
            // is flagged as Gonzo-sourced when the gain source's DSP is a Gonzo.
            if( ownerProperty == null || ownerProperty.Name != PROP_GAIN_CONTROL )
            {
                return null;
            }
			var linkedOwner = GetGain();
			var ownerDSP = linkedOwner != null ? linkedOwner.OwnerDSP : null;
			this.VolumeLimitPropertyMax.IsFromGonzo = ownerDSP is Gonzo;
			return new VolumePropertyTreeNode(ownerProperty, this);
        }

        /// <summary>
        /// Returns defaultValue, 0 unless given, when the property is missing or its limit is not a
        /// VolumeLimitProperty.
        /// </summary>
        private double GetLimitVal(CreatorProperty prop, Func<VolumeLimitProperty, double> action, double defaultValue = 0)
        {
            var limitProp = prop == null ? null : prop.LimitProperty as VolumeLimitProperty;
            return limitProp != null ? action(limitProp) : defaultValue;
        }

        bool IVolumeLimit.ComputeIsFromGonzo()
        {
            return false;
        }

        bool IVolumeLimit.IsFromGonzo { get; set; }

        double IVolumeLimit.GetMaxValueMax()  { return GetLimitVal(PropertyMaximum, (x) => x.GetMaxValueMax()); }
        double IVolumeLimit.GetMaxValueMin()  { return GetLimitVal(PropertyMaximum, (x) => x.GetMaxValueMin()); }
        double IVolumeLimit.GetMaxValueStep() { return GetLimitVal(PropertyMaximum, (x) => x.GetMaxValueStep()); }

        double IVolumeLimit.GetMinValueMax()  { return GetLimitVal(PropertyMinimum, (x) => x.GetMinValueMax()); }
        double IVolumeLimit.GetMinValueMin()  { return GetLimitVal(PropertyMinimum, (x) => x.GetMinValueMin()); }
        double IVolumeLimit.GetMinValueStep() { return GetLimitVal(PropertyMinimum, (x) => x.GetMinValueStep()); }

        /// <summary>
        /// Caps the step range's maximum at the step property's limit maximum: a range up to 10
        /// with a limit maximum of 6 returns 6. PropertyStep must exist.
        /// </summary>
        double IVolumeLimit.GetStepValueMax()
        {
            var max = GetLimitVal(PropertyStep, (x) => x.GetStepValueMax());
            var csvmax = Convert.ToDouble(PropertyStep.LimitProperty.Max);
            if( max > csvmax )
            {
                max = csvmax;
            }
            return max;
        }
        double IVolumeLimit.GetStepValueMin()  { return GetLimitVal(PropertyStep, (x) => x.GetStepValueMin()); }
        double IVolumeLimit.GetStepValueStep() { return GetLimitVal(PropertyStep, (x) => x.GetStepValueStep()); }

        double IVolumeLimit.GetVolumeStepValue()
        {
            return GetLimitVal(PropertyStep, (x) => x.GetStepValueStep());
        }

        object IVolumeLimit.Max { get { return PropertyMaximum.Value; } }
        object IVolumeLimit.Min { get { return PropertyMinimum.Value; } }

        /// <summary>
        /// Limit of the maximum property. The IVolumeLimit setters use it for maximum, minimum and
        /// step alike, then copy its Max, Min or Step back into the matching property.
        /// </summary>
        public VolumeLimitProperty VolumeLimitPropertyMax { get { return PropertyMaximum.LimitProperty as VolumeLimitProperty; } }

        void IVolumeLimit.SetMaxValue(object value, bool upDownButtonPushed)
        {
            this.VolumeLimitPropertyMax.SetMaxValue(value, upDownButtonPushed);
            PropertyMaximum.Value = VolumeLimitPropertyMax.Max;
        }

        void IVolumeLimit.SetMinValue(object value, bool upDownButtonPushed)
        {
            this.VolumeLimitPropertyMax.SetMinValue(value, upDownButtonPushed);
            PropertyMinimum.Value = VolumeLimitPropertyMax.Min;
        }

        /// <summary>
        /// After the step is applied, the minimum and maximum are also rewritten from the limit,
        /// read back after the step change.
        /// </summary>
        void IVolumeLimit.SetStepValue(object value, bool upDownButtonPushed)
        {
            var limit = this.VolumeLimitPropertyMax;
            limit.SetStepValue(value, upDownButtonPushed);
            PropertyStep.Value = limit.Step;
            if( PropertyStep.Value != limit.Step )
            {
                value = PropertyStep.Value;
                limit.SetStepValue(value, upDownButtonPushed);
            }
            PropertyMinimum.Value = limit.Min;
            PropertyMaximum.Value = limit.Max;
        }

        object IVolumeLimit.Step { get { return PropertyStep.Value; } }

        event VolumeLimitPropertyEventHandler IVolumeLimit.UpdatedValues
        {
            add { this.LimitsChanged += value; }
            remove { this.LimitsChanged -= value; }
        }

        /// <summary>
        /// Only the selector control's subnodes react to double-click and can be moved.
        /// </summary>
        private bool IsDoubleClickProperty(Properties.CreatorProperty ownerProperty)
        {
            return Ccxd.PROP_SELECTOR_CONTROL == ownerProperty.Name;
        }

        bool Tree.CreatorPropertyTreeNode.IDoubleClickSubnodes.IsDoubleClick(CreatorProperty ownerProperty)
        {
            return IsDoubleClickProperty(ownerProperty);
        }

        bool Tree.CreatorPropertyTreeNode.IDoubleClickSubnodes.MovableChildTree(CreatorProperty ownerProperty)
        {
            return IsDoubleClickProperty(ownerProperty);
        }
        #endregion
        // ------- ------- ------- ------- ------- ------- ------- -------

        bool Properties.CreatorProperty.ICreatorPropertyCanLinkOverride.CanLink(CreatorProperty prop, ICreatorObject srcObj)
        {
            // Refuses links from secondary-bridged outputs. On the selector control it also
            // refuses a panel list carrying more parameter sets than ControlCount, and any new
            // link once ControlCount parameter sets are already linked; with ControlCount 2, a
            // third is refused. Links on other properties pass.
            Output output = srcObj as Output;
            if( output != null && output.IsSecondaryBridged() )
            {
                return false;
            }
            bool selectorProp = prop.Name.Equals(PROP_SELECTOR_CONTROL);
            PanelList panellist = srcObj as PanelList;
            if( selectorProp && panellist != null && panellist.Psets.Count() > this.ControlCount )
            {
				return false;
			}
			int panelObjCnt = prop.GetRemotePanelObjects().Where(x => x.SrcPanelObject is Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet).Count();
			if (selectorProp && panelObjCnt >= this.ControlCount)
			{
				return false;
			}
			return true;
		}

        /// <summary>
        /// For TypeNumber 1 and above, warns and returns true when more parameter sets are linked
        /// to the selector than ControlCount allows, for example three when ControlCount is 2.
        /// TypeNumber 0 is never checked.
        /// </summary>
        public bool ShowSelectorCountWarningDialog()
        {
            bool isTooMany = false;
            if( this.TypeNumber >= 1 )
            {
                var selectorCtrlProptery = GetProperty(Ccxd.PROP_SELECTOR_CONTROL);
                if( selectorCtrlProptery != null )
                {
                    isTooMany = selectorCtrlProptery.GetRemotePanelObjects().Where(x => x.SrcPanelObject is Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet).Count() > this.ControlCount;
                    if( isTooMany )
                    {
                        MessageBox.Show("Too many Parameter Sets are assigned to the selector of \"" + this.LabelString + "\". The upper limit is two for CC-2D and four for CC-3D.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    }
                }
            }
			return isTooMany;
		}

        public override double MinRequiredESPVersion
        {
            get
            {
                return IDEForm.Instance.ProjectConfiguration.ApplicationInfo.Compatible<Ccxd>();
            }
        }

        /// <summary>
        /// Pairs the highest compatible version from the project configuration with the firmware
        /// version the device reports, using 0 when it reports none.
        /// </summary>
        public ESPCompatibilityInfo ReceiveESPCompatibilityInfo()
        {
            var currentFirmwareVersion = ReceiveFirmVersion(false);
            var highestCompatibleVersion = IDEForm.Instance.ProjectConfiguration.ApplicationInfo.Compatible<Ccxd>();
            return new ESPCompatibilityInfo(0, this, highestCompatibleVersion, currentFirmwareVersion == null ? 0 : currentFirmwareVersion.ToDouble());
        }

        /// <summary>
        /// Records a mismatch in scanInfo but returns true in every case, so an incompatibility
        /// never fails the scan here.
        /// </summary>
        public override bool ValidateCompatibility(ScanInfo scanInfo)
        {
            var compatibilityInfo = this.ReceiveESPCompatibilityInfo();
            if( compatibilityInfo != null && !this.IsMatchedCompatibilityInfo(compatibilityInfo) )
            {
                scanInfo.AddUnmatchedCompatibilityInfo(compatibilityInfo);
            }
            return true;
        }

        public override bool ThreadedUpdateEnabled => true;

        /// <summary>
        /// Native callback entry point. It looks up the instance by handle under the lock and hands
        /// the call over; callbacks for unknown handles, including ones whose update already
        /// finished, return 0 without effect. The instance's work runs outside the lock.
        /// </summary>
        static private int Progress(uint dev, int stage, int percent_or_result)
        {
            Ccxd ccxd;
            lock (_lookup)
            {
                if (!_lookup.TryGetValue(dev, out ccxd))
                {
                    return 0;
                }
            }
            return ccxd.ResolveProgress(dev, stage, percent_or_result);
        }

        /// <summary>
        /// Turns one callback into progress text and a bar value. Stage 1 reports rebooting, with
        /// the seconds left when positive; stages 2 and 3 show a percentage; stage 4 decides the
        /// outcome. At stage 4, 0 or 1 is success unless a forced verify error is active, and
        /// anything else is an error with its code. The bar follows the percentage only in stages 2
        /// and 3 and is reset to 0 otherwise, and any other stage sets a null label.
        /// </summary>
        private int ResolveProgress(uint dev, int stage, int percent_or_result)
        {
            string label = null;
            if (stage == 1) // reboot
            {
                label = " Rebooting...";
                if (percent_or_result > 0)
                {
                    label = " Rebooting(" + percent_or_result + " sec left)...";
                }
            }
            else if (stage == 2) // erase
            {
                label = " In progress(" + percent_or_result + "%)";
            }
            else if (stage == 3) // write
            {
                label = " In progress(" + percent_or_result + "%)";
            }
            else if (stage == 4) // verify
            {
                if( (percent_or_result == 1 || percent_or_result == 0)
                 && false == FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.VerifyFailed) )
                {
                    label = " " + ConvertOutcome(this.UpgradeOutcome);
                    this._result = true;
                }
                else
                {
                    label = " Error " + percent_or_result;
                    this._result = false;
                }
            }

            this._progress.SetLabel(label);
            if ((2 == stage) || (3 == stage))
            {
                this._progress.SetValue(percent_or_result);
            }
            else
            {
                this._progress.SetValue(0);
            }

            // Update () から抜けるには _result をセットしていることが必須。
            if (this._result.HasValue)
            {
                // The handle entry is removed once the outcome is known, so Progress ignores later
                // callbacks for it.
                lock (_lookup)
                {
                    _lookup.Remove(dev);
                }
            }

            return 0;
        }

        /// <summary>
        /// Label shown after a successful verify. Outcomes not listed read Unknown state.
        /// </summary>
        private static string ConvertOutcome(UpgradeOutcome outcome)
        {
            switch (outcome)
            {
                case UpgradeOutcome.Invalid: return "Failed";
                case UpgradeOutcome.Old: return "Out of date";
                case UpgradeOutcome.Preview: return "Beta version";
                case UpgradeOutcome.UpToDate: return "Up to date";
                default: return "Unknown state";
            }
        }

        public uint DeviceID { get; set; }
        public UpgradeOutcome UpgradeOutcome { get; set; }

        /// <summary>
        /// Starts the native update and blocks, polling every half second, until the verify stage
        /// sets _result. A nonzero start code fails at once without waiting. _result is cleared
        /// first so an earlier outcome cannot end the wait early.
        /// </summary>
        private bool DoUpdate()
        {
            this._result = null;
            int ret = CCxD_UpdateFirmware(this.DeviceID, Ccxd.progress_keeper);
            if (ret != 0)
            {
                return false;
            }
            while (this._result == null)
            {
                Thread.Sleep(500);
            }
            return (bool)this._result;
        }

        /// <summary>
        /// Loads the firmware file, registers this instance under DeviceID and assigns _progress
        /// before DoUpdate starts, because the native callback needs both. The return value is
        /// DoUpdate's result.
        /// </summary>
        protected override bool DoThreadedUpdateBody(string path, IProgress progress, FileVersion currentVersion, string targetVersion)
        {
            StringBuilder ver_info = new StringBuilder(256);
            CCxD_SetFirmwareFile(path, ver_info, ver_info.Capacity);

            lock (_lookup)
            {
                _lookup[this.DeviceID] = this;
            }

            this._progress = progress;
            progress.SetTitle("Firmware Update for " + this.LabelString);
            progress.SetLabel(" Starting firmware update...");

            bool ret = DoUpdate();
            int time_out = Environment.TickCount + 45 * 1000; // 45sec
            while (CCxD_UpdateResultLst.Count != 0 && Environment.TickCount - time_out < 0)
            {
                Thread.Sleep(10);
                var dellist = new List<uint>();
                foreach (var entry in CCxD_UpdateResultLst)
                {
                    uint hdev = entry.Key;
                    var result = entry.Value;
                    if (result.Finished)
                    {
                        dellist.Add(hdev);
                    }
                }
                foreach (uint hdev in dellist)
                {
                    CCxD_UpdateResultLst.Remove(hdev);
                }
            }
            if (0 < CCxD_UpdateResultLst.Count)
            {
                progress.SetLabel("Timout");
            }
            return ret;
        }

        /// <summary>
        /// Reports any link added to or removed from the target property, whether property or panel
        /// object, as one ValueChanged. Dispose detaches all four handlers and forgets the target,
        /// and a null target watches nothing.
        /// </summary>
        private class RemoteObjectWatcher : IValueWatcher, IDisposable
        {
            public event EventHandler ValueChanged;
            private NodeProperty _target;

            private void OnRemoteChanged(object sender, EventArgs args)
            {
                if( this.ValueChanged != null )
                {
                    this.ValueChanged(this, EventArgs.Empty);
                }
            }

            protected virtual void Dispose(bool isManaged)
            {
                if( this._target != null )
                {
                    this._target.RemotePanelObjectAdded -= OnRemoteChanged;
                    this._target.RemotePanelObjectRemoved -= OnRemoteChanged;
                    this._target.RemotePropertyAdded -= OnRemoteChanged;
                    this._target.RemotePropertyRemoved -= OnRemoteChanged;
                }
                this._target = null;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            public RemoteObjectWatcher(NodeProperty target)
            {
                this._target = target;
                if( target != null )
                {
                    this._target.RemotePanelObjectAdded += OnRemoteChanged;
                    this._target.RemotePanelObjectRemoved += OnRemoteChanged;
                    this._target.RemotePropertyAdded += OnRemoteChanged;
                    this._target.RemotePropertyRemoved += OnRemoteChanged;
                }
            }
        }

        /// <summary>
        /// Per-device update record. Finished and Succeeded change only through SetResult, which
        /// sets both.
        /// </summary>
        private class CCxD_Result
        {
            public CCxD_Result(int row_idx)
            {
                RowIndex    = row_idx;
                Finished    = false;
                Succeeded   = false;
            }
            public uint Hdev { get; set; }
            public int RowIndex { get; private set; }
            public bool Finished { get; private set; }
            public bool Succeeded { get; private set; }
            public string IPAddress { get; set; }
            public string MacAddress { get; set; }
            public string Status { get; set; }
            public void SetResult ( bool suc )
            {
                Succeeded = suc;
                Finished  = true;
            }
        }

        /// <summary>
        /// Carries the old and new positions of a moved selector entry, as passed to
        /// ChangeRemoteIndex.
        /// </summary>
        public class SelectionReorderedEventArgs : EventArgs
        {
            public int Index { get; private set; }
            public int MovedTo { get; private set; }

            public SelectionReorderedEventArgs(int index, int movedTo)
            {
                this.Index = index;
                this.MovedTo = movedTo;
            }
        }

        /// <summary>
        /// Identifies the kind of source behind the gain adapter: whether it is a group, and the
        /// device type of the DSP that owns it or the group's base object. Two instances are equal
        /// when both parts match, which is all UpdateGroupOrDevice compares.
        /// </summary>
        private class GroupOrDevice
        {
            private Norvivex.Creator.Net.Define.DeviceTypes _device;
            private bool _isGroup;

            private static Norvivex.Creator.Net.Define.DeviceTypes GetType(NetworkNode remoteOwner)
            {
                return remoteOwner == null ? Norvivex.Creator.Net.Define.DeviceTypes.UNKNOWN : remoteOwner.DeviceType;
            }

            public override bool Equals(object obj)
            {
                var other = obj as GroupOrDevice;
                if( other == null )
                {
                    return false;
                }
                return this._device == other._device && this._isGroup == other._isGroup;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// A null group, or one without a base object, leaves _device at its default value. A
            /// base object without a DSP gives UNKNOWN through GetType.
            /// </summary>
            public GroupOrDevice(Group group)
            {
                this._isGroup = true;
                var groupBase = group == null ? null : group.GetGroupBaseObject();
                if( groupBase != null )
                {
                    this._device = GroupOrDevice.GetType(groupBase.OwnerDSP);
                }
            }

            public GroupOrDevice(NetworkNode remoteOwner)
            {
                this._isGroup = false;
                this._device = GroupOrDevice.GetType(remoteOwner);
            }
        }
    }
}
