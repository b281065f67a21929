/*
 * Keeps the designer's view of the Dante network and turns its operations into requests for the
 * Dante helper. Calls from the rest of the program name a device by a project card key or a device
 * name; that is resolved to the device name the helper knows, packed into separator-joined text
 * and passed to static DanteListenerThread request methods, so their return values only say
 * whether the names were found. Answers come back through ReceiveMessage, which fills the
 * per-device DanteDevice records, the domain manager state and the domain lists, and hands devices
 * whose interface is known on to the network model and the project. StartDante connects before any
 * request is sent, and ShutDownSubsystem removes the link, the devices and the model together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.Dante.Viewmodels;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// The designer's end of the Dante network. Requests go to the Dante helper through the
    /// listener thread's queue (DanteListenerThread, which talks to the helper over the local IPC
    /// socket); the helper's answers come back as text messages ("code" in six characters, then
    /// the data) through the main window to ReceiveMessage, which keeps one DanteDevice per device
    /// on the network and the domain manager (DDM) state.
    /// </summary>
    public class DanteNetworkController : INetworkController
    {
        /// <summary>
        /// Width of the numeric command code at the start of every message from the helper; the
        /// data starts right after it.
        /// </summary>
        private const int CmdCodeLength = 6;

        /// <summary>
        /// Created on first use by Instance, under _instanceLock so that two threads asking at once
        /// still get one controller.
        /// </summary>
        private static DanteNetworkController _instance;
        private static readonly object _instanceLock = new object();

        /// <summary>
        /// The devices last reported by the helper, keyed by device name. Every access locks this
        /// dictionary itself, and GetEndpointsOutOfProjNw hands out copies rather than the
        /// dictionary.
        /// </summary>
        private readonly Dictionary<string, DanteDevice> _networkDevices = new Dictionary<string, DanteDevice>();
        private DanteListenerThread _listener;
        /// <summary>
        /// Polls the domain manager state while connected; null while suspended or disconnected,
        /// which DDMTimersResume uses to avoid starting a second timer.
        /// </summary>
        private Timer _ddmTimer;
        /// <summary>
        /// Number of names in the last discovery report, shown in the model's status line.
        /// </summary>
        private int _discoveredCount;

        private DanteNetworkController()
        {
            // The collections are made once here and only cleared or refilled later, so code
            // holding a reference to them (such as bindings to DdmList) stays valid across
            // reconnects.
            DanteDomainSelectionDic = new Dictionary<string, SingleDomainInfo>();
            UuidToDeviceNameDic = new Dictionary<string, List<string>>();
            DdoInfoDict = new Dictionary<string, DanteDomainOverviewInfo>();
            DdmList = new ObservableCollection<DdmServerInfo>();
            DdmState = DDM_States.NotRunning;
        }

        public static DanteNetworkController Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    // Builds the controller on the first call; every later call returns the same
                    // one.
                    return _instance ?? (_instance = new DanteNetworkController());
                }
            }
        }

        public static bool IsInstanceNull
        {
            // Read without the lock and without creating the instance, so callers can check
            // whether Dante was ever used without starting it.
            get { return _instance == null; }
        }

        /// <summary>
        /// Raised (on the main window's thread) when discovery reports the devices on the network.
        /// </summary>
        public event EventHandler DanteDeviceDiscovered;

        #region State

        /// <summary>
        /// Backing field of Model; ShutDownSubsystem sets it to null directly so the getter builds
        /// a fresh model on the next access.
        /// </summary>
        NetworkModel model;

        /// <summary>The Dante devices and routes; made when first asked for (a retrieved design checks its labels against it before Dante is started).</summary>
        public NetworkModel Model { get { return model ?? (model = new NetworkModel()); } private set { model = value; } }

        /// <summary>
        /// True between a successful Connect and Disconnect; Discover and DDMTimersResume do
        /// nothing while it is false.
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Set when the last domain manager login failed.
        /// </summary>
        public bool HasLoginError { get; set; }

        /// <summary>
        /// Follows IsConnected: set when the listener starts and cleared on Disconnect.
        /// </summary>
        public bool IsConMonMonitoring { get; private set; }

        /// <summary>
        /// The Dante link is the helper's IPC socket, not a TCP client.
        /// </summary>
        public CreatorNetClient CreatorNetClient { get { return null; } }

        /// <summary>
        /// The domain manager user settings; IsDdmUserActive reads them to decide whether
        /// StartDante logs in.
        /// </summary>
        public DanteDomainInfo DanteDomainInfo { get; set; }

        /// <summary>
        /// The domains of the domain manager, by UUID.
        /// </summary>
        public Dictionary<string, SingleDomainInfo> DanteDomainSelectionDic { get; private set; }

        /// <summary>
        /// The device names found in each domain, by domain UUID.
        /// </summary>
        public Dictionary<string, List<string>> UuidToDeviceNameDic { get; private set; }

        /// <summary>
        /// Domain overview entries by key; filled outside the shown methods.
        /// </summary>
        public Dictionary<string, DanteDomainOverviewInfo> DdoInfoDict { get; private set; }

        /// <summary>
        /// Rebuilt from each domain manager list answer by ReceiveDdmList; an ObservableCollection
        /// so bound views follow the changes.
        /// </summary>
        public ObservableCollection<DdmServerInfo> DdmList { get; private set; }

        /// <summary>
        /// Set only by the DDM_GetState answer, which the timer asks for every 10 seconds while
        /// connected.
        /// </summary>
        public DDM_States DdmState { get; private set; }

        /// <summary>
        /// The open domain settings window, if any.
        /// </summary>
        public DanteDomainViewmodel danteDomainViewmodel;

        /// <summary>
        /// Adds a device name under a domain UUID, creating the list on first use; a name already
        /// listed for that UUID (compared case-sensitively) is not added again.
        /// </summary>
        public void AddUuidToDeviceNameDic(string uuid, string deviceName)
        {
            List<string> names;
            if (!UuidToDeviceNameDic.TryGetValue(uuid, out names))
            {
                names = new List<string>();
                UuidToDeviceNameDic[uuid] = names;
            }
            if (!names.Contains(deviceName))
            {
                names.Add(deviceName);
            }
        }

        /// <summary>
        /// True when the UUID is one of the unmanaged (ad-hoc) domain UUIDs.
        /// </summary>
        public bool IsDdmUnmanaged(string uuid)
        {
            // An empty or null UUID counts as unmanaged. Braces are trimmed on both sides and the
            // comparison ignores case, so "{ABC}" matches "abc".
            return string.IsNullOrEmpty(uuid) || Global.UnmanagedUuids.Any(x => string.Equals(x.Trim('{', '}'), uuid.Trim('{', '}'), StringComparison.OrdinalIgnoreCase));
        }

        public bool IsDdmUserActive()
        {
            // False while no user settings have been set.
            return DanteDomainInfo != null && DanteDomainInfo.IsUserActive;
        }

        /// <summary>
        /// A device of an unmanaged domain is always reachable; a managed domain needs a running
        /// domain manager login that lists the domain.
        /// </summary>
        public bool IsUserAuthorized(string uuid)
        {
            // Unmanaged domains need no login, so the domain manager state is not consulted for
            // them.
            if (IsDdmUnmanaged(uuid))
            {
                return true;
            }
            // All three must hold: the manager reports running, the last login did not fail, and
            // the domain name answer has put this UUID into DanteDomainSelectionDic.
            return DdmState == DDM_States.IsRunning && !HasLoginError && DanteDomainSelectionDic.ContainsKey(uuid);
        }

        #endregion

        #region Start and stop

        public void Initialize(bool showErrors)
        {
            // Reading Model already creates the model when its field is null.
            if (Model == null)
            {
                Model = new NetworkModel();
            }
        }

        public void StartDante(bool showErrors)
        {
            // The model exists before any answer arrives, since discovery and interface answers
            // write into it.
            Initialize(showErrors);
            // Nothing is requested when the helper cannot be reached; the warning appears only
            // when the caller asked for errors to be shown.
            if (Connect() != 0)
            {
                if (showErrors)
                {
                    System.Windows.Forms.MessageBox.Show("The Dante service could not be reached.", "Dante", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                return;
            }
            // Order of the start requests: status subscription, domain manager list and state, a
            // login only for an active domain user, then discovery of devices, and last the
            // polling timer, which Connect has already made possible by setting IsConnected.
            DanteListenerThread.RequestSubscribeGlobalStatus();
            DanteListenerThread.GetDDMList();
            DanteListenerThread.GetDDMState();
            if (IsDdmUserActive())
            {
                DanteListenerThread.RequestDDMLogin();
            }
            Discover(true);
            DDMTimersResume();
        }

        /// <summary>
        /// Connects to the helper and starts the listener; 0 on success.
        /// </summary>
        public int Connect()
        {
            // Calling Connect again while connected does not start a second listener.
            if (IsConnected)
            {
                return 0;
            }

            // Global.DanteDllInit mirrors the link state for other parts of the program; it is set
            // on failure too, back to false.
            Global.DanteDllInit = DanteListenerThread.DanteClient.Connect();
            IsConnected = Global.DanteDllInit;
            if (!IsConnected)
            {
                return -1;
            }

            // The listener is only created after the client is connected, so it always starts with
            // a live socket.
            _listener = new DanteListenerThread(this);
            _listener.Start();
            IsConMonMonitoring = true;
            return 0;
        }

        /// <summary>
        /// Always returns 0; safe to call when not connected, since every step checks for or
        /// tolerates a missing listener and timer.
        /// </summary>
        public int Disconnect()
        {
            // The timer is stopped first so that no state poll is queued while the listener and
            // client are being taken down.
            DDMTimersSuspend();
            if (_listener != null)
            {
                // The listener ends before the client closes, so it does not keep reading from the
                // socket during the close.
                _listener.End();
                _listener = null;
            }
            DanteListenerThread.DanteClient.Close();
            Global.DanteDllInit = false;
            IsConnected = false;
            IsConMonMonitoring = false;
            return 0;
        }

        public void ShutDownSubsystem()
        {
            Disconnect();
            // Device records are dropped with the link; the next discovery builds them again from
            // the helper's reports.
            lock (_networkDevices)
            {
                _networkDevices.Clear();
            }
            // The model goes with the link (Clear closes its status form): the next start makes a
            // new one, which opens the status form again in network monitor mode.
            if (model != null)
            {
                model.Clear();
                model = null;
            }
        }

        /// <summary>
        /// The domain manager state is polled while the link is up; suspended while a long job
        /// (firmware update) runs.
        /// </summary>
        public void DDMTimersSuspend()
        {
            // Disposing the timer stops future polls; the field is cleared so DDMTimersResume can
            // start a new one.
            if (_ddmTimer != null)
            {
                _ddmTimer.Dispose();
                _ddmTimer = null;
            }
        }

        public void DDMTimersResume()
        {
            // Starts a timer only when none runs and the link is up. It first fires after 10000 ms
            // and then every 10000 ms, on a thread-pool thread, each time asking the helper for
            // the domain manager state.
            if (_ddmTimer == null && IsConnected)
            {
                _ddmTimer = new Timer(_ => DanteListenerThread.GetDDMState(), null, 10000, 10000);
            }
        }

        #endregion

        #region Discovery and queries

        public int Discover()
        {
            // The parameterless form used by the common network interface behaves like silent
            // discovery.
            return Discover(false);
        }

        public int Discover(bool silentMode)
        {
            // Returns -1 without sending anything while disconnected; 0 means the request was
            // handed over, not that devices were found. The answer arrives later as
            // PKG_GetDiscoverDevices and is handled by ReceiveDiscovery.
            if (!IsConnected)
            {
                return -1;
            }
            DanteListenerThread.MsgPkgGetDiscoverDevices();
            return 0;
        }

        public int GetDeviceCount(out int deviceCount)
        {
            // Always returns 0; the count is taken under the dictionary lock.
            lock (_networkDevices)
            {
                deviceCount = _networkDevices.Count;
            }
            return 0;
        }

        public int GetDeviceName(object guid, out string name)
        {
            // -1 when the key matches neither a project card with Dante information nor a device
            // name on the network.
            name = DeviceName(guid);
            return name == null ? -1 : 0;
        }

        public int GetListenerStreamCount(object guid, out int streamCount)
        {
            var device = DanteInfo(guid);
            // Listener streams are the device's receive channels; an unknown device gives a count
            // of 0 and a result of -1.
            streamCount = device == null ? 0 : device.NumberOfRxChannels;
            return device == null ? -1 : 0;
        }

        public int GetListenerStreamName(object guid, int streamIndex, out string name)
        {
            var device = DanteInfo(guid);
            // streamIndex counts from 0 into RxLabels; an index outside it, or an unknown device,
            // gives a null name and -1.
            name = device != null && streamIndex >= 0 && streamIndex < device.RxLabels.Length ? device.RxLabels[streamIndex] : null;
            return name == null ? -1 : 0;
        }

        public int GetTalkerStreamCount(object guid, out int streamCount)
        {
            var device = DanteInfo(guid);
            // Talker streams are the transmit channels, counted from the canonical names the
            // device reported.
            streamCount = device == null ? 0 : device.NumberOfTxChannels;
            return device == null ? -1 : 0;
        }

        public int GetTalkerStreamName(object guid, int streamIndex, out string name)
        {
            var device = DanteInfo(guid);
            // GetTxLabelAt falls back to the canonical name when the user label is empty, and
            // gives null past the end, which turns into -1 here.
            name = device == null ? null : device.GetTxLabelAt(streamIndex);
            return name == null ? -1 : 0;
        }

        public int SelectNetworkDevice(object guid)
        {
            // The same device name is shown in both the receive and the transmit views.
            string name = DeviceName(guid);
            if (name == null)
            {
                return -1;
            }
            SetRxDeviceNameOnUI(name);
            SetTxDeviceNameOnUI(name);
            return 0;
        }

        public void QueryConmon(string deviceName)
        {
            // The answer arrives as RequestConMonData and is parsed by ReceiveConMon.
            DanteListenerThread.RequestConMonData(deviceName);
        }

        public void QueryRxRouting(string deviceName)
        {
            // Three separate requests: labels, subscriptions and flow kinds of the receive
            // channels. Only the subscriptions answer sets DataRxPopulated, so IsReady stays false
            // until that one arrives.
            DanteListenerThread.MsgPkgGetRxChannelNames(deviceName);
            DanteListenerThread.MsgPkgGetRxChannelSubscriptionsAll(deviceName);
            DanteListenerThread.MsgPkgGetRxFlowInfoAll(deviceName);
        }

        public void QueryTxRouting(string deviceName)
        {
            // The transmit names answer sets DataTxPopulated; the flow information request runs
            // alongside it.
            DanteListenerThread.MsgPkgGetTxChannelNames(deviceName);
            DanteListenerThread.GetTxFlowInfo(deviceName);
        }

        public void RepopulateDeviceInfo(ExpansionCard card)
        {
            // Cards without Dante information are skipped, since there is no device name to ask
            // about.
            if (card == null || card.DanteInfo == null)
            {
                return;
            }
            string name = card.DanteInfo.DeviceName;
            // The requested flags are set before the queries so that a discovery arriving
            // meanwhile sees ConMon as already requested and does not ask again.
            card.DanteInfo.DataConMonRequested = true;
            card.DanteInfo.DataRxRequested = true;
            card.DanteInfo.DataTxRequested = true;
            QueryConmon(name);
            QueryRxRouting(name);
            QueryTxRouting(name);
        }

        public void SetRxDeviceNameOnUI(string name)
        {
            DanteListenerThread.SetRxDeviceNameOnUi(name);
        }

        public void SetTxDeviceNameOnUI(string name)
        {
            DanteListenerThread.SetTxDeviceNameOnUi(name);
        }

        /// <summary>
        /// The devices on the network that no project node stands for, by name.
        /// </summary>
        public Dictionary<string, DanteDevice> GetEndpointsOutOfProjNw()
        {
            lock (_networkDevices)
            {
                // The copy is made under the lock, so the caller can walk it while answers keep
                // changing the original dictionary.
                return _networkDevices.Where(x => !x.Value.DeviceInProject).ToDictionary(x => x.Key, x => x.Value);
            }
        }

        /// <summary>
        /// A project card was paired with its device: its labels and subscriptions are read anew.
        /// </summary>
        public void DanteDeviceFound(ExpansionCard card)
        {
            if (card == null || card.DanteInfo == null)
            {
                return;
            }
            // Marked as in the project before the queries go out, so the device drops out of
            // GetEndpointsOutOfProjNw at once.
            card.DanteInfo.DeviceInProject = true;
            RepopulateDeviceInfo(card);
        }

        /// <summary>
        /// Copies the transmit labels that the device reports onto the card.
        /// </summary>
        public void TransferTxLabels(ExpansionCard card, bool sendMessage)
        {
            if (card == null || card.DanteInfo == null)
            {
                return;
            }
            // The device's labels are indexed from 0 and the card's channels from 1: labels ["",
            // "Kick"] set only channel 2 to "Kick", and channel 1 keeps its label on the card.
            string[] labels = card.DanteInfo.TxLabels;
            for (int i = 0; i < labels.Length; ++i)
            {
                if (!string.IsNullOrEmpty(labels[i]))
                {
                    card.SetTxLabel(i + 1, labels[i], sendMessage);
                }
            }
        }

        public void TransferRxLabels(ExpansionCard card, bool sendMessage)
        {
            if (card == null || card.DanteInfo == null)
            {
                return;
            }
            // Same rule as TransferTxLabels: empty receive labels leave the card's own label in
            // place, and channel i+1 takes label i.
            string[] labels = card.DanteInfo.RxLabels;
            for (int i = 0; i < labels.Length; ++i)
            {
                if (!string.IsNullOrEmpty(labels[i]))
                {
                    card.SetRxLabel(i + 1, labels[i], sendMessage);
                }
            }
        }

        #endregion

        #region Routing

        /// <summary>
        /// Resolves a key to device information: first a project card found by the model under that
        /// key, then a network device whose name is the key's text, so a plain device name string
        /// also works.
        /// </summary>
        private DanteDevice DanteInfo(object guid)
        {
            if (guid == null)
            {
                return null;
            }
            // Model never returns null here because its getter creates the model on demand.
            var card = Model == null ? null : Model.GetDevice(guid);
            if (card != null && card.DanteInfo != null)
            {
                return card.DanteInfo;
            }
            DanteDevice device;
            lock (_networkDevices)
            {
                return _networkDevices.TryGetValue(guid.ToString(), out device) ? device : null;
            }
        }

        private string DeviceName(object guid)
        {
            var device = DanteInfo(guid);
            return device == null ? null : device.DeviceName;
        }

        /// <summary>
        /// Joins the fields with the unit separator: Join("Amp1", 3, "Vox") gives "Amp1", 3 and
        /// "Vox" separated by US. Numbers are written as decimal text.
        /// </summary>
        private static string Join(params object[] fields)
        {
            return string.Join(DanteListenerThread.UnitSeparator.ToString(), fields);
        }

        /// <summary>
        /// Subscribes listener channel listenerStreamIndex (from 0) to talker channel
        /// talkerStreamIndex (from 0).
        /// </summary>
        public int ConnectTalkerToListener(object talkerGuid, int talkerStreamIndex, object listenerGuid, int listenerStreamIndex, out ushort seqid)
        {
            // seqid stays 0 when either name is unknown and becomes 1 once the request is handed
            // over; the routing methods below follow the same pattern.
            seqid = 0;
            string tx = DeviceName(talkerGuid), rx = DeviceName(listenerGuid);
            if (tx == null || rx == null)
            {
                return -1;
            }
            // Channels are sent counted from 1 and receiver first: listener channel 0 of "Rx" fed
            // by talker channel 2 of "Tx" becomes "Rx<US>1" then RS then "Tx<US>3".
            DanteListenerThread.RequestSubscribeChannel(Join(rx, listenerStreamIndex + 1) + DanteListenerThread.RecordSeparator + Join(tx, talkerStreamIndex + 1));
            seqid = 1;
            return 0;
        }

        public int ConnectTalkerToListenerBulk(object talkerGuid, object listenerGuid, string subscriptionList, out ushort seqid)
        {
            seqid = 0;
            string tx = DeviceName(talkerGuid), rx = DeviceName(listenerGuid);
            if (tx == null || rx == null)
            {
                return -1;
            }
            // The subscription list is passed through unchanged after the receiver and transmitter
            // names.
            DanteListenerThread.RequestSubscribeBulk(Join(rx, tx, subscriptionList));
            seqid = 1;
            return 0;
        }

        /// <summary>
        /// Each listener channel n takes talker channel n.
        /// </summary>
        public int ConnectTalkerToListenerDiagonal(object talkerGuid, object listenerGuid, out ushort seqid)
        {
            seqid = 0;
            string tx = DeviceName(talkerGuid), rx = DeviceName(listenerGuid);
            if (tx == null || rx == null)
            {
                return -1;
            }
            // Only the two device names are sent; pairing channel n with channel n is left to the
            // helper.
            DanteListenerThread.RequestSubscribeOneToOne(Join(rx, tx));
            seqid = 1;
            return 0;
        }

        /// <summary>
        /// Every listener channel takes the one talker channel.
        /// </summary>
        public int ConnectTalkerToListenerRow(object talkerGuid, object listenerGuid, int talkerStreamIndex, out ushort seqid)
        {
            seqid = 0;
            string tx = DeviceName(talkerGuid), rx = DeviceName(listenerGuid);
            if (tx == null || rx == null)
            {
                return -1;
            }
            // talkerStreamIndex is sent as given here, without the shift by one that
            // ConnectTalkerToListener applies.
            DanteListenerThread.RequestSubscribeAllToOne(Join(rx, tx, talkerStreamIndex));
            seqid = 1;
            return 0;
        }

        public int DisconnectListener(object listenerGuid, int listenerStreamIndex, out ushort seqid)
        {
            seqid = 0;
            string rx = DeviceName(listenerGuid);
            if (rx == null)
            {
                return -1;
            }
            // Removes the subscription of one receive channel, sent counted from 1 like
            // ConnectTalkerToListener.
            DanteListenerThread.RequestRemoveSubscription(Join(rx, listenerStreamIndex + 1));
            seqid = 1;
            return 0;
        }

        public int DisconnectListenerAll(object listenerGuid, out ushort seqid)
        {
            seqid = 0;
            string rx = DeviceName(listenerGuid);
            if (rx == null)
            {
                return -1;
            }
            // Only the receiver name is sent; all of its subscriptions are cleared by that one
            // request.
            DanteListenerThread.RequestRemoveSubscriptions(rx);
            seqid = 1;
            return 0;
        }

        public int DisconnectListenerBulk(object listenerGuid, string subscriptionList, out ushort seqid)
        {
            seqid = 0;
            string rx = DeviceName(listenerGuid);
            if (rx == null)
            {
                return -1;
            }
            // The list is appended as one field after the receiver name, unchanged.
            DanteListenerThread.RequestUnsubscribeBulk(Join(rx, subscriptionList));
            seqid = 1;
            return 0;
        }

        /// <summary>
        /// channelIndex counts from 0.
        /// </summary>
        public void SetTalkerLabel(object guid, int channelIndex, string label)
        {
            // Nothing is sent for an unknown device; the caller gets no result to check.
            string name = DeviceName(guid);
            if (name != null)
            {
                DanteListenerThread.RequestSetTxChannelLabel(Join(name, channelIndex + 1, label));
            }
        }

        public void SetListenerName(object guid, int channelIndex, string channelName)
        {
            string name = DeviceName(guid);
            if (name != null)
            {
                // Same shift as SetTalkerLabel: channelIndex 0 is sent as channel 1.
                DanteListenerThread.RequestSetRxChannelName(Join(name, channelIndex + 1, channelName));
            }
        }

        public bool CreateMulticastFlow(object deviceGuid, string flowName, int flowID, int numSlots)
        {
            string name = DeviceName(deviceGuid);
            if (name != null)
            {
                // flowID and numSlots are sent unchanged. True means the request was handed over,
                // not that the device accepted the flow.
                DanteListenerThread.RequestAddTxFlow(Join(name, flowName, flowID, numSlots));
                return true;
            }
            return false;
        }

        public bool SetFlowName(object deviceGuid, int flowID, string flowName)
        {
            string name = DeviceName(deviceGuid);
            if (name != null)
            {
                // The flow is named by its ID on the device; the ID is sent unchanged.
                DanteListenerThread.RequestSetTxFlowName(Join(name, flowID, flowName));
                return true;
            }
            return false;
        }

        public bool AddChannelToFlow(object deviceGuid, int flowID, int channelIndex, int slotIndex)
        {
            string name = DeviceName(deviceGuid);
            if (name != null)
            {
                // Unlike the label methods, channelIndex and slotIndex are sent without any shift,
                // so callers pass them in the numbering the helper expects.
                DanteListenerThread.RequestAddChannelToTxFlow(Join(name, flowID, channelIndex, slotIndex));
                return true;
            }
            return false;
        }

        public bool RemoveChannelFromFlow(object deviceGuid, int flowID, int channelIndex)
        {
            string name = DeviceName(deviceGuid);
            if (name != null)
            {
                // channelIndex is sent unchanged, as in AddChannelToFlow.
                DanteListenerThread.RequestRemoveChannelFromTxFlow(Join(name, flowID, channelIndex));
                return true;
            }
            return false;
        }

        public bool DeleteMulticastFlow(object deviceGuid, int flowID)
        {
            string name = DeviceName(deviceGuid);
            if (name != null)
            {
                // Returns true once the request is queued; the device's flow list is read again
                // only by a later query.
                DanteListenerThread.RequestDeleteTxFlow(Join(name, flowID));
                return true;
            }
            return false;
        }

        public bool SubscribeToMetering(object guid)
        {
            string name = DeviceName(guid);
            if (name == null)
            {
                return false;
            }
            // Metering data for the device is then expected in its metering arrays; false only
            // when the key resolves to no device.
            DanteListenerThread.RequestSubscribeToMetering(name);
            return true;
        }

        public bool UnsubscribeFromMetering(object guid)
        {
            string name = DeviceName(guid);
            if (name == null)
            {
                return false;
            }
            // Mirror of SubscribeToMetering, with the same false result for an unknown key.
            DanteListenerThread.RequestUnsubscribeFromMetering(name);
            return true;
        }

        /// <summary>
        /// Sets GPIO outputs of an endpoint: the bits of mask take the bits of value.
        /// </summary>
        public static void DanteSetGpioValue(string deviceName, int mask, int value)
        {
            // Static, and takes the device name directly rather than a key; mask and value are
            // sent as decimal numbers.
            DanteListenerThread.RequestSetGpioValue(Join(deviceName, mask, value));
        }

        public void SendNetworkPropertyParameter(string deviceName, string deviceProperty, string propertyValue)
        {
            // Property keys are matched exactly and case-sensitively; any other key is only
            // written to the debug log and nothing is sent.
            switch (deviceProperty)
            {
                case "name":
                    DanteListenerThread.RequestRenameDevice(Join(deviceName, propertyValue));
                    break;
                case "latency":
                    DanteListenerThread.RequestSetDeviceLatency(Join(deviceName, propertyValue));
                    break;
                case "preferredMaster":
                    DanteListenerThread.RequestSetPreferredMaster(Join(deviceName, propertyValue));
                    break;
                default:
                    ApplicationLog.Debug("Dante: unknown device property " + deviceProperty);
                    break;
            }
        }

        public void SendNetworkTransaction(string deviceName, string deviceTransaction)
        {
            // Only the two transactions below are sent; other names are logged and dropped.
            switch (deviceTransaction)
            {
                case "reconfirm":
                    DanteListenerThread.RequestReconfirmDevice(deviceName);
                    break;
                case "remove":
                    DanteListenerThread.RequestRemoveDevice(deviceName);
                    break;
                default:
                    ApplicationLog.Debug("Dante: unknown device transaction " + deviceTransaction);
                    break;
            }
        }

        #endregion

        #region Messages from the helper

        private DanteDevice GetOrAddDevice(string name)
        {
            // Answers may name devices discovery has not reported yet, so they create the record
            // instead of being dropped.
            lock (_networkDevices)
            {
                DanteDevice device;
                if (!_networkDevices.TryGetValue(name, out device))
                {
                    device = new DanteDevice(this, name);
                    _networkDevices[name] = device;
                }
                return device;
            }
        }

        private DanteDevice FindDevice(string name)
        {
            lock (_networkDevices)
            {
                DanteDevice device;
                return _networkDevices.TryGetValue(name, out device) ? device : null;
            }
        }

        private static string[] SplitList(string list)
        {
            // An empty list gives no entries; splitting "" directly would give one empty entry
            // instead.
            return string.IsNullOrEmpty(list) ? new string[0] : list.Split(DanteListenerThread.RecordSeparator);
        }

        /// <summary>
        /// A message of the listener thread: the command code in six characters, then the data.
        /// </summary>
        public void ReceiveMessage(string message)
        {
            // Messages shorter than the code, or with a code that is not a number, are dropped
            // without a log entry.
            if (string.IsNullOrEmpty(message) || message.Length < CmdCodeLength)
            {
                return;
            }

            int code;
            // The code field is trimmed before parsing, so a right-aligned code padded with spaces
            // parses; codes not handled in the switch below fall through and do nothing.
            if (!int.TryParse(message.Substring(0, CmdCodeLength).Trim(), out code))
            {
                return;
            }
            string data = message.Substring(CmdCodeLength);

            // Any exception inside a handler is logged and swallowed, so one malformed answer does
            // not stop the messages after it.
            try
            {
                switch ((DanteListenerThread.CMD_CODE)code)
                {
                    case DanteListenerThread.CMD_CODE.PKG_GetDiscoverDevices:
                        ReceiveDiscovery(data);
                        break;
                    case DanteListenerThread.CMD_CODE.PKG_GetRxChannelNames:
                        ReceiveDeviceList(data, (device, list) =>
                        {
                            device.RxLabels = list;
                            // The subscription array is padded with empty strings only when the
                            // channel count changed, so known subscriptions survive a relabel and
                            // IsReady sees matching lengths.
                            if (device.SubscriptionName.Length != list.Length)
                            {
                                device.SubscriptionName = Enumerable.Repeat(string.Empty, list.Length).ToArray();
                            }
                        });
                        break;
                    case DanteListenerThread.CMD_CODE.PKG_GetRxChannelSubscriptionsAll:
                        ReceiveDeviceList(data, (device, list) =>
                        {
                            device.SubscriptionName = list;
                            // Only this answer marks the receive side as populated.
                            device.DataRxPopulated = true;
                        });
                        break;
                    case DanteListenerThread.CMD_CODE.PKG_GetRxFlowInfoAll:
                        ReceiveDeviceList(data, (device, list) => device.RxFlowInfo = list);
                        break;
                    case DanteListenerThread.CMD_CODE.PKG_GetTxChannelNames:
                    case DanteListenerThread.CMD_CODE.PKG_GetTxChannelAll:
                        ReceiveDeviceList(data, (device, list) =>
                        {
                            device.TxCanonicalNames = list;
                            // User labels are replaced by a copy of the canonical names only when
                            // the count changed; with an unchanged count the existing labels are
                            // kept. A copy is used so the two arrays never share entries.
                            if (device.TxLabels.Length != list.Length)
                            {
                                device.TxLabels = (string[])list.Clone();
                            }
                            device.DataTxPopulated = true;
                        });
                        break;
                    case DanteListenerThread.CMD_CODE.GetMaxFlows:
                        ReceiveDeviceValue(data, (device, value) =>
                        {
                            int flows;
                            // A value that is not a number is ignored. The flow array is replaced
                            // by empty slots only when its size differs, so flows already read are
                            // kept when the count is unchanged.
                            if (int.TryParse(value, out flows))
                            {
                                device.MaxFlows = flows;
                                if (device.TransmitFlows.Length != flows)
                                {
                                    device.TransmitFlows = new DanteFlow[flows];
                                }
                            }
                        });
                        break;
                    case DanteListenerThread.CMD_CODE.RequestConMonData:
                        // Several ConMon reports can arrive in one message, separated by the group
                        // separator.
                        foreach (string report in data.Split(DanteListenerThread.GroupSeparator))
                        {
                            ReceiveConMon(report);
                        }
                        break;
                    case DanteListenerThread.CMD_CODE.DDM_GetDDMList:
                        // Leading unit separators are trimmed so the first server record is not
                        // read as empty.
                        ReceiveDdmList(data.TrimStart(DanteListenerThread.UnitSeparator));
                        break;
                    case DanteListenerThread.CMD_CODE.DDM_DDMLogin:
                        // A result of 0 is success; anything else, including a non-numeric answer
                        // (read as -1), counts as a login error.
                        HasLoginError = ResultOf(data) != 0;
                        if (!HasLoginError)
                        {
                            IDEForm.Instance.ChangeDanteDomainStatus(true);
                            // Starts a chain: the domain count answer asks for each domain name,
                            // and each name answer adds one entry to DanteDomainSelectionDic.
                            DanteListenerThread.GetDDMNumDomains();
                        }
                        break;
                    case DanteListenerThread.CMD_CODE.DDM_DDMLogout:
                        // The domain list is emptied so IsUserAuthorized refuses managed domains
                        // after logout.
                        DanteDomainSelectionDic.Clear();
                        IDEForm.Instance.UpdateDanteDomainSelectionList();
                        // Dante control turned off while a domain user was active waited for this.
                        if (IDEForm.Instance.IsShuttingDown)
                        {
                            IDEForm.Instance.OnSystemToggleDanteEnable(this, EventArgs.Empty);
                        }
                        break;
                    case DanteListenerThread.CMD_CODE.DDM_GetState:
                        // Any answer other than 1, including one that does not parse, is treated
                        // as not running.
                        DdmState = ResultOf(data) == (int)DDM_States.IsRunning ? DDM_States.IsRunning : DDM_States.NotRunning;
                        break;
                    case DanteListenerThread.CMD_CODE.DDM_GetNumDomains:
                        // A count of 0, a negative count or an unparsable answer (-1) requests no
                        // names.
                        int count = ResultOf(data);
                        for (int i = 0; i < count; i++)
                        {
                            DanteListenerThread.GetDDMDomainName(i);
                        }
                        break;
                    case DanteListenerThread.CMD_CODE.DDM_GetDomainName:
                        // "uuid<RS>name"
                        string[] domain = data.TrimStart(DanteListenerThread.UnitSeparator).Split(DanteListenerThread.RecordSeparator);
                        // Answers with fewer than two fields or an empty UUID are skipped; a UUID
                        // seen again replaces its earlier entry.
                        if (domain.Length >= 2 && domain[0].Length > 0)
                        {
                            DanteDomainSelectionDic[domain[0]] = new SingleDomainInfo(domain[0], domain[1]);
                            IDEForm.Instance.UpdateDanteDomainSelectionList();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
        }

        private static int ResultOf(string data)
        {
            int result;
            // Leading unit separators and surrounding spaces are removed first: " 1" gives 1,
            // "abc" gives -1.
            return int.TryParse(data.TrimStart(DanteListenerThread.UnitSeparator).Trim(), out result) ? result : -1;
        }

        /// <summary>
        /// "name<US>list", the list separated by RS.
        /// </summary>
        private void ReceiveDeviceList(string data, Action<DanteDevice, string[]> apply)
        {
            // Everything before the first unit separator is the device name: "Amp1<US>Ch1<RS>Ch2"
            // gives Amp1 with [Ch1, Ch2]. Without a separator the whole data is the name and the
            // list is empty.
            int separator = data.IndexOf(DanteListenerThread.UnitSeparator);
            string name = separator < 0 ? data : data.Substring(0, separator);
            string list = separator < 0 ? string.Empty : data.Substring(separator + 1);
            if (name.Length == 0)
            {
                return;
            }
            apply(GetOrAddDevice(name), SplitList(list));
        }

        private void ReceiveDeviceValue(string data, Action<DanteDevice, string> apply)
        {
            // Only the first two fields are used; a missing value or empty name drops the answer.
            string[] parts = data.Split(DanteListenerThread.UnitSeparator);
            if (parts.Length >= 2 && parts[0].Length > 0)
            {
                apply(GetOrAddDevice(parts[0]), parts[1]);
            }
        }

        /// <summary>
        /// Records "name<US>channelCount" separated by RS; domains separated by ':'.
        /// </summary>
        private void ReceiveDiscovery(string data)
        {
            // Example: "A<US>2<RS>B<US>4:C<US>8" gives found = A, B, C. Only the name before the
            // first unit separator is kept.
            var found = new List<string>();
            foreach (string domain in data.Split(DanteListenerThread.DomainDelimiter))
            {
                foreach (string record in SplitList(domain))
                {
                    string name = record.Split(DanteListenerThread.UnitSeparator)[0];
                    if (name.Length > 0)
                    {
                        found.Add(name);
                    }
                }
            }

            lock (_networkDevices)
            {
                // Devices missing from this report are removed, so _networkDevices follows the
                // latest discovery; the key list is copied first because the dictionary is changed
                // in the loop.
                foreach (string gone in _networkDevices.Keys.Where(x => !found.Contains(x)).ToList())
                {
                    _networkDevices.Remove(gone);
                }
            }

            foreach (string name in found)
            {
                var device = GetOrAddDevice(name);
                // ConMon is asked for once per device record; a device already requested is not
                // asked again by later discoveries.
                if (!device.DataConMonRequested)
                {
                    device.DataConMonRequested = true;
                    QueryConmon(name);
                }
            }

            // Counts names as listed, so a name reported in two domains is counted twice though it
            // has one record.
            _discoveredCount = found.Count;
            if (Model != null)
            {
                Model.SetDiscoveredStatus(_discoveredCount, _discoveredCount + " Dante device(s) found");
            }
            // Raised after the dictionary and the status line are updated, so handlers see the new
            // device set.
            DanteDeviceDiscovered?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// One report: "type=..." then key=value fields separated by RS. Interface reports carry
        /// name, mac, mac2, ip, netmask, gateway, dhcp; clock reports name, status
        /// (master/slave/disabled), preferred; auxiliary reports name, product (carrier card tag
        /// or product name), product_version, model, firmware_version, software_version, meter;
        /// alive reports name and status=off for a device that went away.
        /// </summary>
        private void ReceiveConMon(string report)
        {
            if (string.IsNullOrEmpty(report))
            {
                return;
            }

            // Fields are split at the first '=' only, so a value may itself contain '='. Fields
            // without '=', or starting with it, are skipped, and a repeated key keeps its last
            // value.
            var fields = new Dictionary<string, string>();
            foreach (string field in report.Split(DanteListenerThread.RecordSeparator))
            {
                int eq = field.IndexOf('=');
                if (eq > 0)
                {
                    fields[field.Substring(0, eq).Trim()] = field.Substring(eq + 1).Trim();
                }
            }

            string type, name;
            // Reports without a type or a usable name are dropped; "(null)" counts as no name.
            if (!fields.TryGetValue("type", out type) || !fields.TryGetValue("name", out name) || name.Length == 0 || name == "(null)")
            {
                return;
            }

            // Alive reports never create a device: status=off removes it, any other status is
            // ignored.
            if (type == "alive")
            {
                string status;
                if (fields.TryGetValue("status", out status) && status == "off")
                {
                    lock (_networkDevices)
                    {
                        _networkDevices.Remove(name);
                    }
                }
                return;
            }

            // Any other type creates the record even when the switch below has no case for it.
            var device = GetOrAddDevice(name);
            string value;
            switch (type)
            {
                case "if":
                    // MAC addresses are stored in lower case so lookups by MAC do not depend on
                    // the case the helper used.
                    if (fields.TryGetValue("mac", out value)) device.MacAddress = value.ToLower();
                    if (fields.TryGetValue("mac2", out value)) device.MacAddress2 = value.ToLower();
                    if (fields.TryGetValue("ip", out value)) device.PrimaryIPAddress = value;
                    if (fields.TryGetValue("netmask", out value)) device.PrimarySubnetmask = value;
                    if (fields.TryGetValue("gateway", out value)) device.PrimaryGateway = value;
                    // "1" or "true" in any case means DHCP; any other value means a static
                    // address.
                    if (fields.TryGetValue("dhcp", out value)) device.PrimaryUsesDHCP = value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
                    device.DataConMonPopulated = true;
                    if (device.MacAddress != null)
                    {
                        // The device counts as in the project when either of its MAC addresses
                        // belongs to a project device.
                        device.DeviceInProject = IDEForm.Instance.GetDeviceFromMacAddress(device.MacAddress) != null
                            || (device.MacAddress2 != null && IDEForm.Instance.GetDeviceFromMacAddress(device.MacAddress2) != null);
                    }
                    break;
                case "clock":
                    if (fields.TryGetValue("status", out value))
                    {
                        DanteDevice.DanteClockStatus status;
                        // Parsed ignoring case, so "master" gives Master; an unparsable status
                        // leaves the previous one in place.
                        if (Enum.TryParse(value, true, out status)) device.ClockStatusPrimary = status;
                    }
                    if (fields.TryGetValue("preferred", out value)) device.IsPreferredClockMaster = value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
                    break;
                case "if_aux":
                    if (fields.TryGetValue("product", out value))
                    {
                        // The raw product text is kept so devices of unknown type can still be
                        // shown by name, while the type falls back to Unknown.
                        device.ProductTypeStringNonNorvivex = value;
                        device.DeviceProductType = (DanteEnums.CarrierCard)SerializationTagAttribute.DeserializeEnum(value, DanteEnums.CarrierCard.Unknown);
                    }
                    if (fields.TryGetValue("product_version", out value)) device.DeviceProductVersion = value;
                    if (fields.TryGetValue("model", out value)) device.ModuleModel = value;
                    if (fields.TryGetValue("firmware_version", out value)) device.ModuleFirmwareVersion = value;
                    if (fields.TryGetValue("software_version", out value)) device.ModuleSoftwareVersion = value;
                    if (fields.TryGetValue("meter", out value)) device.MeterCapable = value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
                    break;
            }
            // Handing on is retried after every interface or auxiliary report, so it takes effect
            // once both the MAC and IP have arrived, and uses the product type once the auxiliary
            // report is in.
            if (type == "if" || type == "if_aux")
            {
                HandOn(device);
            }
        }

        /// <summary>
        /// A device whose interface is known is handed on: the Dante card of the project device
        /// with its MAC address takes its information into the model, and a Norvivex endpoint
        /// joins the model as a card of its own, is matched to an endpoint node of the project or
        /// placed in it as a new one, and that node is associated with the card unless it
        /// associates only by the user's choice.
        /// </summary>
        private void HandOn(DanteDevice device)
        {
            // Without a MAC and an IP the device can be neither matched nor placed, so it waits
            // for the interface report.
            if (device.MacAddress == null || device.PrimaryIPAddress == null)
            {
                return;
            }
            // A project card matching either MAC address takes this device's information and is
            // stored in the model under the primary MAC.
            var card = new NetworkModel.FindCsnDeviceDefault().Find(device.MacAddress, device.MacAddress2);
            if (card != null)
            {
                card.DanteInfo = device;
                Model.AddDevice(device.MacAddress, card);
            }
            else if (IsNorvivexEndpointAttribute.IsDefined(device.DeviceProductType))
            {
                // The model is checked first so that repeated reports reuse one card per MAC
                // instead of adding another.
                card = Model.GetDevice(device.MacAddress);
                if (card == null)
                {
                    card = ExpansionCardFactory.Instance.CreateExpansionCard(Nodes.NetworkNode.IOCardType.DANTE_MODULE);
                    card.isNorvivexEndpoint = true;
                    card.DanteInfo = device;
                    Model.AddDevice(device.MacAddress, card);
                }
                // The product type's number is passed, with -1 when it has none, together with the
                // device and its IP, to find or place the endpoint node.
                var node = IDEForm.Instance.GetEndpointDevice(device, TypeNumberAttribute.Get(device.DeviceProductType, -1), device.PrimaryIPAddress);
                // Nodes that do not associate automatically, and nodes already associated, are
                // left alone, so repeated reports make no second association.
                if (node != null && node.AutoAssociateToDevice && !DanteNetworkManager.Instance.IsAssociated(node))
                {
                    DanteNetworkManager.Instance.CreateAssociation(node, card);
                }
            }
        }

        /// <summary>
        /// Servers separated by RS, each "name<US>ip<US>port".
        /// </summary>
        private void ReceiveDdmList(string data)
        {
            // The list is rebuilt from scratch on every answer; servers with fewer than three
            // fields are skipped.
            DdmList.Clear();
            foreach (string server in SplitList(data))
            {
                string[] parts = server.Split(DanteListenerThread.UnitSeparator);
                if (parts.Length >= 3)
                {
                    DdmList.Add(new DdmServerInfo(parts[0], parts[1], parts[2]));
                }
            }
        }

        #endregion
    }
}
