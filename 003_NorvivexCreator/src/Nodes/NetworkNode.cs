/*
 * Models a network-attached DSP device node. Subclasses supply the hardware-specific parts through
 * abstract members: cards, IO nodes and netlists. The concrete members handle Dante card state:
 * switch-mode changes that end in a reboot, digital card info fetched over a temporary connection,
 * and checking and pushing Dante subscriptions between routed devices. They also track whether the
 * device is alive, using ping timestamps, grace periods and an on-demand handshake. Edits to the
 * IP address are validated before they are committed, and slot changes are vetted in the same
 * step.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using IDE;
using IDE.Menus;
using Northwoods.Go;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Xml;

namespace Norvivex.Creator.Nodes
{
    public abstract partial class NetworkNode : FlexibleNetworkTypeNode, GatewayManager.INetListCitizen
    {
        /// <summary>
        /// Most Dante features below reach the card only through GetDanteCard, by way of
        /// TryGetDanteCard, so a subclass that returns null here turns those features into no-ops.
        /// </summary>
        public abstract bool HasCobranetCard();
        public abstract DigitalStream GetCobranetCard();
        public abstract bool HasDigitalCard();
        public abstract bool HasDanteDigitalCard();
        public abstract bool HasDanteSubscriptions();
        public abstract ExpansionCard GetDanteCard();
        public abstract void UpdateUsedDanteChannels();
        /// <summary>
        /// Takes the zero-based position of a receive channel and returns the zero-based transmit
        /// channel it should pair with; CompareDanteSubsEsps compares this against the peer's
        /// channel index.
        /// </summary>
        protected abstract int GetDanteTransmitIndex(int arrayIndex);
        public abstract SubscriptionSetUpResult TestSubscriptionsSetUp();
        public abstract void TransferDanteCardSubscriptions();
        public abstract void DisplayDanteCardSubscriptions();
        public abstract int CalcNetlistLoadWait();
        public abstract bool HasNetListError();
        public abstract void SendWinkReq();
        public abstract void SendDeviceName();
        public abstract void SetCompositeFormState();
        public abstract void dumpCompositeFormState();
        protected abstract bool OverrideIPTable();
        protected abstract bool UsesOutputConfig();
        protected abstract bool HasTriggers();
        protected abstract void OnShowDebugLog(object sender, EventArgs args);
        protected abstract void OnDownloadSystemLog(object sender, EventArgs args);
        protected abstract void OnShowSerialLog(object sender, EventArgs args);
        protected abstract string SerializeNetListForIOSlots();
        protected abstract string SerializeNetListForMisc();
        protected abstract bool CreateNetListFileForDSP(string fileName);
        protected abstract void UpdateIOSlots();
        protected abstract void UpdateIOPorts(NodePortCollection targetPorts, PortInfo portInfo);
        protected abstract IONode CreateIONode(PortInfo portInfo, IOCardType cardType);
        public abstract void SetESPModulesInfo(NetInfoIterator info, int analogSlots, bool usesVariableAnalog);
        public abstract string GetDanteFwDeviceType();
        public abstract void OnInitializeESPModulesInfoResolver(ESPModulesInfo info, out int analogSlots, out bool useVariableAnalog);
        public abstract bool IsMatchAudioInfo(ESPAudioIOInfo info);
        public abstract IONode[] GetIONodes();
        public abstract IONode[] GetIONodes(int slotIndex);
        public abstract bool HasInputNodes();
        public abstract IONode[] GetInputNodes();
        public abstract bool HasOutputNodes();
        public abstract IONode[] GetOutputNodes();
        public abstract Surround[] GetSurroundNodes();
        protected abstract PointF GetBaseLocationOutput();
        protected abstract float GetBaseHeightIonode();
        public abstract IOCardType DefaultADATCardTypeIn { get; }
        public abstract IOCardType DefaultAmpLinkCardType { get; }
        public abstract IOCardType DefaultEspLinkCardType { get; }

        /// <summary>
        /// Returns an empty string when there is no Dante card, or the card has no DanteInfo yet.
        /// </summary>
        public string GetDanteSwitchMode()
        {
            DanteDevice dev;
            if (TryGetDanteCard(out dev))
                return dev.GetCurrentSwitchModeString();
            return "";
        }

        /// <summary>
        /// True only when the version is non-null, the version is older than the cutoff, and a
        /// Dante card with DanteInfo is present. The console lines evaluate the same checks again
        /// purely for output.
        /// </summary>
        public bool HasLegacyDanteHardware(FileVersion currentVersion)
        {
            Console.WriteLine($"-- CSUPDATES-6014 HasLegacyDanteHardware currentVersion -> {currentVersion}");
            Console.WriteLine($"-- CSUPDATES-6014 HasLegacyDanteHardware IsLegacyDanteVersion(currentVersion) -> {IsLegacyDanteVersion(currentVersion)}");

            DanteDevice dev;
            Console.WriteLine($"-- CSUPDATES-6014 HasLegacyDanteHardware TryGetDanteCard(out dev) -> {TryGetDanteCard(out dev)}");

            // Legacy hardware needs both a legacy version and a Dante card.
            return IsLegacyDanteVersion(currentVersion) && TryGetDanteCard(out dev);
        }

        private static bool IsLegacyDanteVersion(FileVersion version)
        {
            // A version counts as legacy when the cutoff is newer than it; a null version is never
            // legacy.
            return version != null && _legacyDanteVersionCutoff.IsNewerThan(version);
        }

        /// <summary>
        /// The handler is attached before SwitchMode is assigned, so a completion raised in
        /// response to the assignment is not missed. The mode name is turned into the device's
        /// index form before it is assigned. With no card, nothing is attached or changed.
        /// </summary>
        public void SetDanteSwitchMode(string mode)
        {
            DanteDevice dev;
            if (!TryGetDanteCard(out dev))
                return;
            DanteListenerThread.ProcessRequestSetSwitchConfigDone += ResolveSetDanteSwitchMode;
            dev.SwitchMode = dev.GetSwitchModeIndex(mode);
        }

        /// <summary>
        /// The base check ignores the bytes and only requires a positive length, so a 0-byte file
        /// fails. Subclasses can override it to inspect the content.
        /// </summary>
        public virtual bool ValidateCabData(byte[] cabData, long fileLength)
        {
            ApplicationLog.Debug("ValidateCabData", $"fileLength = [{fileLength}]");

            return fileLength > 0;
        }

        /// <summary>
        /// Completion events for other devices are ignored. On a match, the handler detaches itself
        /// so that later switch-config events do not reboot again, and then reboots the device from
        /// the main form.
        /// </summary>
        private void ResolveSetDanteSwitchMode(object nullSender, DanteListenerThread.ProcessRequestSetSwitchConfigDoneArgs args)
        {
            DanteDevice dev;
            if (!TryGetDanteCard(out dev))
                return;
            if (args.DeviceName != dev.DeviceName)
                return;
            DanteListenerThread.ProcessRequestSetSwitchConfigDone -= ResolveSetDanteSwitchMode;

            Reboot(IDEForm.Instance);
        }

        public bool SupportsLogic
        {
            get
            {
                return IsInferno();
            }
        }

        /// <summary>
        /// NTP is offered only for these device families; every other node reports false.
        /// </summary>
        public bool IsNtpEnabled
        {
            get
            {
                return IsRedline()
                    || IsInferno()
                    || IsPowerMatch
                    || IsSummitD
                    || IsPowerShareX
                    || IsESP00();
            }
        }

        /// <summary>
        /// Dispose sets this to null, which drops every subscriber at once.
        /// </summary>
        public event EventHandler CloseForms;
        /// <summary>
        /// Writes nothing once the card manager is gone, for example after Dispose.
        /// </summary>
        public void SerializeCardsTo(XmlTextWriter writer)
        {
            if (expansionCardManager != null)
                expansionCardManager.SerializeCardsTo(writer);
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            // Project-view updates are bypassed while the card manager is torn down and re-enabled
            // afterwards. The manager is set to null so that SerializeCardsTo skips it from then
            // on. The base dispose runs last.
            SetProjectViewUpdateBypassState(true);
            if (expansionCardManager != null)
            {
                expansionCardManager.Dispose();
                expansionCardManager = null;
            }

            CloseForms = null;
            SetProjectViewUpdateBypassState(false);
            base.Dispose();
        }

        /// <summary>
        /// Lists four node collections in turn: left ports, right ports, input nodes and output
        /// nodes. Numbering restarts at 1 for each collection, and each line holds tab-separated
        /// label, title and NodeID.
        /// </summary>
        public void dump_IONode_NodeIDs()
        {
            var debugWindow = new DebugWindow();
            debugWindow.Text += " [\"IONode NodeIDs\"]";
            debugWindow.DebugString = "";

            var ioNodeLists = new[]
            {
                GetLeftPorts().Select(port => port.IONode).ToArray(),
                GetRightPorts().Select(port => port.IONode).ToArray(),
                GetInputNodes(),
                GetOutputNodes()
            };

            foreach (var ioNodes in ioNodeLists)
            {
                for (var i = 0; i < ioNodes.Length; i++)
                {
                    var ioNode = ioNodes[i];
                    debugWindow.DebugString += "\t[" + (i + 1) + "]\t" + ioNode.LabelString + "\t" + ioNode.TitleString + "\t\t" + ioNode.NodeID + "\r\n";
                }
            }

            debugWindow.Show();
        }

        /// <summary>
        /// Base offset is 0; subclasses with shifted digital channel numbering override it.
        /// </summary>
        public virtual int DigitalOffset()
        {
            return 0;
        }

        /// <summary>
        /// Returns true only when DigitalCardInfo ends up holding a non-blank MAC address.
        /// PowerShareX devices and devices without a Dante digital card always return false.
        /// </summary>
        public bool EnsureDigitalCardInfo(IEnumerable<NetworkNode> devicesOnTheNetwork)
        {
            if (IsPowerShareX)
                return false;
            if (!HasDanteDigitalCard()) 
                return false;
            // A cached MAC address short-circuits the query; this branch always yields true.
            if (DigitalCardInfo != null && !string.IsNullOrWhiteSpace(DigitalCardInfo.MacAddress))
                return !string.IsNullOrWhiteSpace(DigitalCardInfo.MacAddress);

            // The device may not have been discovered yet, so we're not going to continue.
            var wasConnected = IsConnected;
            // When offline, the query runs only if the device is in the supplied network list. A
            // null list does not block the query.
            if (!wasConnected && devicesOnTheNetwork != null && !devicesOnTheNetwork.Contains(this))
                return false;

            DigitalCardInfo dci;
            try
            {
                // A connection is opened only if one was not already open. Both the success path
                // and the failure path disconnect again when wasConnected is false, so the
                // caller's connection state is kept.
                if (!IsConnected)
                    Connect();
                dci = ReceiveDigitalCardInfo();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                if (!wasConnected)
                    Disconnect();
                return false;
            }

            if (!wasConnected)
                Disconnect();

            // A null reply keeps whatever DigitalCardInfo held before.
            if (dci == null)
                return false;

            DigitalCardInfo = dci;
            return true;
        }

        /// <summary>
        /// Like EnsureDigitalCardInfo but without the cached-MAC shortcut or the discovery check:
        /// it always re-queries when a Dante digital card exists, and it reports nothing back.
        /// </summary>
        public void UpdateDigitalCardInfo()
        {
            if (!HasDanteDigitalCard())
                return;

            var wasConnected = IsConnected;
            DigitalCardInfo dci;
            try
            {
                if (!IsConnected)
                    Connect();
                dci = ReceiveDigitalCardInfo();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                if (!wasConnected)
                    Disconnect();
                return;
            }

            if (!wasConnected)
                Disconnect();

            if (dci == null)
                return;

            DigitalCardInfo = dci;
        }

        /// <summary>
        /// Gets a <see cref="DanteDevice"/> info from a transmitting device.
        /// </summary>
        /// <param name="deviceInfo">The <see cref="DanteDevice"/> of the transmitting device.</param>
        /// <returns>True if successful, else false.</returns>
        public bool TryGetDanteCard(out DanteDevice deviceInfo)
        {
            // The out value stays null on every failure path.
            deviceInfo = null;
            var danteCard = GetDanteCard();
            if ((danteCard == null) || (danteCard.DanteInfo == null))
                return false;
            deviceInfo = danteCard.DanteInfo;
            return true;
        }

        /// <summary>
        /// Returns true when the device's current Dante subscriptions already match the routes, or
        /// when nothing can be checked yet. Returns false on the first mismatch. isReady is false
        /// when a peer does not yet know a transmit channel name. Example: rx channel 3 reads
        /// subscription index 2, "ch@dev" splits into "ch" and "dev", and a peer index of 5 must
        /// equal GetDanteTransmitIndex(2)+1.
        /// </summary>
        public virtual bool CompareDanteSubsEsps(out bool isReady)
        {
            isReady = true;
            UpdateUsedDanteChannels();
            DanteDevice dev;
            if (!TryGetDanteCard(out dev))
                return true;
            var myNewSubs = dev.SubscriptionName;
            // Until receive data has arrived there is nothing to compare, so the subscriptions are
            // treated as matching.
            if (!dev.DataRxPopulated)
                    return true;

            var darrxNodes = GetAbstractNodes<DanteRx>();
            foreach (var darrx in darrxNodes)
            {
                // Only DanteRx nodes the route manager recognises are checked, and only when their
                // transmit peer is owned by an ESP that has a Dante card.
                if (DanteRouteManager.Instance.IsDarRx(darrx))
                {
                    var txNodeStr = darrx.GetPeerNodeId();
                    var txNode = DanteRouteManager.Instance.GetTxFromNodeId(txNodeStr);
                    // found it
                    ESP peerDsp = txNode?.OwnerDSP as ESP;
                    if (peerDsp != null)
                    {
                        DanteDevice peerDev;
                        if (peerDsp.TryGetDanteCard(out peerDev))
                        {
                            var rxChannelList = darrx.GetChannels();
                            foreach (var curRxChannel in rxChannelList)
                            {
                                var ind = curRxChannel - 1;
                                var curStreamSub = myNewSubs[ind];
                                // A subscription without '@' has no device part, so it counts as a
                                // mismatch.
                                if (curStreamSub.IndexOf('@') == -1)
                                    return false;

                                var strs = curStreamSub.Split('@');
                                // check that the subscription has been updated; index -1 is an indicator that the new name hasn't shown up, yet
                                var txChannelName = peerDev.GetIndexFromTxChannelName(strs[0]);
                                // The peer's lookup returns 0 for a name it treats as absent; that
                                // is a mismatch.
                                if (txChannelName == 0)
                                    return false;
                                // A return of -1 stops the whole check with isReady false.
                                // Channels after this one are not examined.
                                if (txChannelName == -1)
                                {
                                    isReady = false;
                                    return true;
                                }
                                var txDeviceName = strs[1];
                                // we need to compare it against what we are preparing to send down in case Dante is busy
                                // changing something else.
                                var transmitChannelStartIndex = GetDanteTransmitIndex(ind); // this starts at 0
                                // The device name is compared case-sensitively, and the peer's
                                // 1-based channel index is shifted to zero-based before comparing.
                                if (!peerDev.DeviceName.Equals(txDeviceName) || (txChannelName - 1) != transmitChannelStartIndex)
                                    return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
                
        /// <summary>
        /// Dante menu items appear only when all of these hold: the app is not in monitor mode, a
        /// Dante digital card is present, properties may be set, dynamic routing is on, and the
        /// network is not ignored. The display item is added only in debug mode.
        /// </summary>
        protected virtual void CreateDanteContextMenuOptions(ContextMenu contextMenu, bool fromGraphView)
        {
            var canDante = fromGraphView ? View.CanCommandSetPropertiesForDante()
                : CanSetPropertiesForDante();
            if (!IDEForm.Instance.IsMonitorMode && HasDanteDigitalCard() &&
                canDante && IDEForm.Instance.IsDynamicRoutingMode && !IDEForm.Instance.IsNetworkIgnoreMode)
            {

                MenuItemEx mnuLine = new MenuItemEx("-", null, Shortcut.None);
                contextMenu.MenuItems.Add(mnuLine);

                MenuItemEx mnuUpdateNetworkPortRef = new MenuItemEx(TEXT_TRANSFER_DANTESUBSCRIPTION, OnTransferDanteSubscriptions, Shortcut.None);
                contextMenu.MenuItems.Add(mnuUpdateNetworkPortRef);

                if (AppMain.DebugMode)
                {
                    MenuItemEx mnuDisplayDanteSubscriptions = new MenuItemEx("Display Subscriptions", OnDisplayDanteSubscriptions, Shortcut.None);
                    contextMenu.MenuItems.Add(mnuDisplayDanteSubscriptions);
                }
            }
        }

        /// <summary>
        /// Builds a bulk command of "rx,tx" pairs joined by ';' for each routed receive node. For
        /// example, rx channels [1,2] with tx [5,6] give "1,5;2,6". A count mismatch, a missing
        /// owner DSP or a peer that is not ready returns from the whole method, so later receive
        /// nodes wait for the next call.
        /// </summary>
        protected virtual void DoSubscribeNodeToNode(DanteNetworkManager manager)
        {
            var darrxNodes = GetAbstractNodes<DanteRx>();
            foreach (var drxNode in darrxNodes)
            {
                if (DanteRouteManager.Instance.IsDarRx(drxNode))
                {
                    var peerNodeId = drxNode.GetPeerNodeId();
                    var dtxNode = DanteRouteManager.Instance.GetTxFromNodeId(peerNodeId);
                    // found it
                    if (dtxNode != null)
                    {
                        var txChannels = dtxNode.GetChannels();
                        var rxChannels = drxNode.GetChannels();

                        // if some of each stream (tx/rx) has channels (odd, but maybe they are unairing?) but not all,
                        // then just wait
                        if (txChannels.Count != rxChannels.Count)
                            return;

                        var peerDsp = dtxNode.OwnerDSP;
                        if (peerDsp == null)
                            return;

                        if (!manager.ReadyToSubscribe(peerDsp))
                            return;

                        // Note that both names must be valid.
                        var peerDeviceInfo = peerDsp.GetDanteCard().DanteInfo;
                        var myDevInfo = GetDanteCard().DanteInfo;
                        var rxChannelIndexes = rxChannels.ToArray();

                        var sendBulkCommandStringToDante = "";
                        for (var i = 0; i < rxChannelIndexes.Length; i++)
                        {
                            var tx = txChannels[i];
                            sendBulkCommandStringToDante = sendBulkCommandStringToDante + rxChannelIndexes[i] + "," + tx;
                            // separation criteria
                            if (i < (rxChannelIndexes.Length - 1))
                                sendBulkCommandStringToDante = sendBulkCommandStringToDante + ";";
                        }

                        // An empty string means the receive node had no channels, so nothing is
                        // sent.
                        if (string.IsNullOrEmpty(sendBulkCommandStringToDante))
                            return;

                        // Connects by MAC address, then re-queries this device's receive routing
                        // by name so its subscription state refreshes.
                        if (DanteNetworkController.Instance.Model != null)
                        {
                            DanteNetworkController.Instance.Model.ConnectTalkerToListenerBulk(peerDeviceInfo.MacAddress, myDevInfo.MacAddress, sendBulkCommandStringToDante);
                            DanteNetworkController.Instance.Model.QueryRxRouting(myDevInfo.DeviceName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subscriptions are pushed only when this device is ready, the comparison finds a
        /// mismatch, and the peers already know the new channel names. If isReady is false, nothing
        /// is sent and a later call retries.
        /// </summary>
        public virtual void SubscribeNodeToNode(DanteNetworkManager manager)
        {
            var ready = manager.ReadyToSubscribe(this);
            if (!ready)
                return;

            bool isReady;
            if (!CompareDanteSubsEsps(out isReady) && isReady)
                DoSubscribeNodeToNode(manager);
        }

        public virtual bool ReadyToSetUpSubscriptions(DanteNetworkManager manager)
        {
            return true;
        }

        public virtual void StreamSubscriptionUpdated(int listenerStreamIndex, string subscrVal, bool sendMessage)
        {
        }

        /// <summary>
        /// Slots and network ports are built and the DDM defaults set before base initialization
        /// runs.
        /// </summary>
        protected override void InitializeSubNode()
        {
            UpdateESPSlots();
            UpdateNetworkPorts();
            InitializeDdmProperty();
            base.InitializeSubNode();
        }
                
        /// <summary>
        /// Starts in the first unmanaged domain. The "Ad-hoc" name is set only when a Dante digital
        /// card exists; otherwise the domain name is left as it was. Connection status and the
        /// current name and IP are reset.
        /// </summary>
        public void InitializeDdmProperty()
        {
            CurrentDanteDomainUuid = Global.UnmanagedUuids[0];
            if (HasDanteDigitalCard())
                CurrentDanteDomainName = "Ad-hoc";
            DdmConnectionStatus = false;
            CurrentDanteName = string.Empty;
            CurrentDanteIp = string.Empty;
        }

        /// <summary>
        /// Base nodes are never the main ESP, and assignments are ignored; subclasses override both
        /// accessors.
        /// </summary>
        public virtual bool IsMainESP
        {
            set { }
            get { return false; }
        }

        /// <summary>
        /// Assigning a non-null view runs DoPostDragDrop; assigning null just clears the field.
        /// </summary>
        private CompositeView compositeView;        
        public CompositeView CompositeView
        {
            get { return compositeView; }
            set
            {
                compositeView = value;
                if (compositeView != null)
                {   
                    DoPostDragDrop();
                }
            }
        }

        /// <summary>
        /// Does nothing if the view, its document or the undo manager is missing.
        /// </summary>
        public void ClearUndoStack()
        {
            if (CompositeView != null && CompositeView.Document != null && CompositeView.Document.UndoManager != null)
                CompositeView.Document.UndoManager.Clear();
           
        }
        /// <summary>
        /// The label is not used here. This only restores the document's SkipsUndoManager flag to
        /// the value the caller saved.
        /// </summary>
        public void FinishTransaction(string transactionLabel, bool initialSkipValue)
        {
            if (CompositeView == null)
                return;

            if (CompositeView.Document != null)
                CompositeView.Document.SkipsUndoManager = initialSkipValue;
        }

        /// <summary>
        /// True when the EQ node belongs to any parameter set or group.
        /// </summary>
        public bool PeqInProgramming(HybridSpeakerEQ peq)
        {
            return IDEForm.Instance.IsNodeInParameterSet(peq) || IDEForm.Instance.IsNodeInGroup(peq);
        }

        /// <summary>
        /// Property-name keys used when reading and writing node properties;
        /// OnBeforePropertyValueChange matches "ipAddress" and the slotN names by literal text.
        /// </summary>
        public const string PROP_IP_PORT = "ipPort";
        public const string PROP_MONITOR_PORT = "monitorPort";
        public const string PROP_CONNECT_TIMEOUT = "connectionTimeout";
        public const string PROP_IOSLOT_COUNT = "ioSlotCount";
        public const string PROP_SERIAL_COUNT = "serialPortCount";
        public const string PROP_IOSLOT = "slot";
        public const string PROP_IS_MAINESP = "isMainESP";
        public const string PROP_CLOUD_ID = "cloudID";
        public const string PROP_TELEMETRY_ENABLED = "telemetryEnabled";
        public const string PROP_TELEMETRY_REGISTRATION = "telemetryRegistration";

        public const string CAPTION_BLANK_CLOUD_ID = "(Not available)";

        public const string URL_TELEMETRY_SERVER = "https://cloud.telemetry.example/";

        public const string TELEMETRY_INFO_CLOUDID = "cloud-id";
        public const string TELEMETRY_INFO_ENABLED = "enabled";
        public const string TELEMETRY_INFO_REGISTRATION = "registered";
        public const string TELEMETRY_INFO_ERROR = "error";
        public const string TELEMETRY_INFO_CLAIMED = "claimed";
        public const string TELEMETRY_INFO_SERIALID = "serial-id";

        public const string TELEMETRY_ERROR_ALREADY_REGISTERED = "already-registered";
        public const string TELEMETRY_ERROR_NO_CONNECTION = "no-connection";

        public const string PROP_DSPTYPE = "dspType";
        public const string PROP_TECHNICID = "technicID";
        public const string PROP_GONZOID = "gonzoID";
        public const string PROP_ROUTING_SLOTS_USED = "routingSlotsUsed";
        public const string PROP_GPSLOT_COUNT = "gpSlotCount";
        public const string PROP_GPSLOT = "gpSlot";
        public const string PROP_EQ_OPTIMIZATION = "eqOptimization";
        public const string PROP_SERIAL_LOGGING_ENABLED = "serialLoggingEnabled";
        public const string PROP_EXPANSION_CARD = "expansionCard";
        public const string PROP_AECSLOT = "aecSlot";
        public const string PROP_VOIPSLOT = "voipSlot";
        public const string PROP_USBSLOT = "usbSlot";
        public const string PROP_PSTNSLOT = "pstnSlot";
        public const string PropVoipDhcp = "dhcpVoip";
        public const string PropVoipVlan = "vlanVoip";
        public const string PROP_SERIAL_COMMUNICATION_ENABLED = "serialCommunicationEnabled";
        public const string PROP_SERIAL_PORT_NUMBER = "serialPortNumber";
        public const string PROP_FRONT_PANEL_ETHERNET_ENABLED = "frontPanelEthernetEnabled";
        public const string PROP_OUTPUT_CONFIG = "outputConfig";
        public const string PROP_DEVICE_TYPE = "deviceType";
        public const string PROP_DIGITAL_CARD = "digitalCard";

        protected const float DiffHeight8PortNode = 110;
        /// <summary>
        /// Each STD4IN slot gives four inputs and each 4OUT slot four outputs, which matches the
        /// names' in/out counts. For example, 12_8 is three STD4IN plus two 4OUT. "SLOTn=;" leaves
        /// a slot empty.
        /// </summary>
        public const string ANALOG12_8_NETLIST_FRAGMENT = "SLOT1=4OUT;\r\nSLOT2=4OUT;\r\nSLOT3=STD4IN;\r\nSLOT4=STD4IN;\r\nSLOT5=STD4IN;";
        public const string ANALOG4_4_NETLIST_FRAGMENT = "SLOT1=4OUT;\r\nSLOT2=;\r\nSLOT3=STD4IN;\r\nSLOT4=;";
        public const string ANALOG8_8_NETLIST_FRAGMENT = "SLOT1=STD4IN;\r\nSLOT2=4OUT;\r\nSLOT3=STD4IN;\r\nSLOT4=4OUT;";
        public const string ANALOG12_4_NETLIST_FRAGMENT = "SLOT1=STD4IN;\r\nSLOT2=4OUT;\r\nSLOT3=STD4IN;\r\nSLOT4=STD4IN;";
        public const string ANALOG4_12_NETLIST_FRAGMENT = "SLOT1=STD4IN;\r\nSLOT2=4OUT;\r\nSLOT3=4OUT;\r\nSLOT4=4OUT;";
        public const string ANALOG16_0_NETLIST_FRAGMENT = "SLOT1=STD4IN;\r\nSLOT2=STD4IN;\r\nSLOT3=STD4IN;\r\nSLOT4=STD4IN;";
        protected const string TEXT_TRANSFER_DANTESUBSCRIPTION = "Update Power-On Subscriptions";
        /// <summary>
        /// Set to null by Dispose; callers in this file test for null before use.
        /// </summary>
        public ExpansionCardManager expansionCardManager;

        private string updatingBaseSlot;
        protected LevelMonitor _levelMonitor;
        public bool ForceIP;
        protected bool useMinimumRate;
        protected bool anyLimiterFormsOpen;
        protected bool alarmSetupDetailFormOpen;
        protected bool backupStrategyFormOpen;
        protected bool summingMixerFormOpen;
        private bool anyCompositeFormsOpen;
        public const string SlotKey = "SLOT";
        public const string GpSlotKey = "GPSLOT";
        public const string TechnicKey = "TECHNIC";
        public const string EX440C_PATCH_TYPE = "EX440C";
        public const string INFERNO_PATCH_TYPE = "INFERNO";
        public const string REDLINE_PATCH_TYPE = "REDLINE";
        public List<PanelObjects.ParameterSets.ParameterSet> PSetList;
        public List<PanelObjects.Groups.Group> GroupList;
        public List<PanelObjects.Timers.Timer> TimerList;
        protected bool _lockedUpdateESPSlots;
        protected bool duringConstruction;
        /// <summary>
        /// Sentinel meaning no node index.
        /// </summary>
        protected const int NO_NODE = -1;
        private GPI[] _gpiList;
        private GPO[] _gpoList;
        private Serialin[] _serialinList;
        private Serialout[] _serialoutList;
        private bool tabOpen;

        #region cit - citizen code

        /// <summary>
        /// Meter and parameter traffic times; DeviceHandShake treats either one at or after its
        /// comparison time as proof of life.
        /// </summary>
        public long MostRecentMeterCommunication { get; set; }
        public long MostRecentParameterCommunication { get; set; }
        private long mostRecentCommunication = 0;
        private int pingGracePeriods = 0;
        /// <summary>
        /// Reading this property consumes a grace period. A stored 2 returns 1 on the first read
        /// and 0 on the second. Each DeviceAlive call therefore uses one period, and setting 2
        /// grants exactly one free pass.
        /// </summary>
        public int PingGracePeriods {
            get{
                if (pingGracePeriods > 0) {
                    pingGracePeriods--;
                    if (dump_death) ApplicationLog.Debug("Reducing Ping Grace Periods for " + LabelString + " to [" + pingGracePeriods + "]");
                }
                return pingGracePeriods;
            }
            set {
                pingGracePeriods = value;
                if (dump_death) ApplicationLog.Debug("Set Ping Grace Periods for " + LabelString + " to [" + pingGracePeriods + "]");
            }
        }

        public bool Dying = false;
        /// <summary>
        /// Enables the debug logging around ping and grace periods when set to true.
        /// </summary>
        private bool dump_death = false;

        /// <summary>
        /// Alive while a grace period remains, or when the last ResetPingTime tick is at or after
        /// the comparison time.
        /// </summary>
        public bool DeviceAlive(long timeOfComparison) {
            // We have to ignore Ping responses if we've recently used the serial port.

            if (PingGracePeriods != 0) 
                return true;

            if (mostRecentCommunication >= timeOfComparison) {
                return true;
            }
            ApplicationLog.Debug(LabelString + " has no recent activity. No response from ping.");

            return false;
        }
        /// <summary>
        /// Passive evidence is checked first. Only when neither timestamp qualifies is a handshake
        /// sent; any exception counts as version 0, and only a reply of 1 counts as alive.
        /// </summary>
        public bool DeviceHandShake(long timeOfComparison)
        {
            if (MostRecentMeterCommunication >= timeOfComparison)
            {
                return true;
            }
            if (MostRecentParameterCommunication >= timeOfComparison)
            {
                return true;
            }
            int versionOfCom = 0;
            try
            {
                versionOfCom = ReceiveHandShake();
            }
            catch (Exception e)
            {
                versionOfCom = 0;
            }

            if (versionOfCom == 1)
            {
                return true;
            }
            
            ApplicationLog.Debug(LabelString + " has no recent activity. No response from ping.");
                         
            
            return false;
        }

        /// <summary>
        /// Returns 0 without sending when disconnected. Otherwise it sends HandShakeReq from the
        /// creator address to this device with a receive timeout of 100. It throws on a missing or
        /// error reply when a reply is required, and returns the reply's Sub value.
        /// </summary>
        public int ReceiveHandShake()
        {
            if (!IsConnected) return 0;

            var from = new Net.Address(TargetType.CREATOR, 0);
            var to = new Net.Address(GetMyTargetType(), HardwareID);

            var command = Net.Command.HandShakeReq;
            command.ReceiveTimeout = 100;

            var request = new Net.ActionMessage(from, to, command);

            var response = Communicator.SendMessage(request);

            if (request.Command.NeedsResponse)
            {
                if (response == null)
                    throw new Exception();
                else if (response.Command.IsError)
                    throw new Exception(response.Command.ErrorMessage);
            }
            return response.Command.Sub;
        }

        public bool IsCommunicationLost { get; set; }

        /// <summary>
        /// The order matters: the device is disconnected and marked offline first, which can take
        /// the whole app offline if no DSPs remain, and only then are the status row and node
        /// colour refreshed.
        /// </summary>
        public void PrematureDeath(bool showWarning)
        {
            if (showWarning)
                ShowAutoReconnectWindow();

            Disconnect();
            OnOnlineStateChange(false);
            IDEForm.Instance.DeviceStatusPanel.UpdateRow(this);
            compositeView.UpdateBackColor();
        }

        /// <summary>
        /// The reconnect form is created lazily. The row count is read before AddRow so that it
        /// indexes the newly added row.
        /// </summary>
        private void ShowAutoReconnectWindow()
        {
            IsCommunicationLost = true;
            if (IDEForm.Instance.AutoReconnectForm == null ) 
                IDEForm.Instance.AutoReconnectForm = new AutoReconnectForm();
            int row = IDEForm.Instance.AutoReconnectForm.GetRowsCount();
            IDEForm.Instance.AutoReconnectForm.AddRow();
            IDEForm.Instance.AutoReconnectForm.PopulateRow(row, this);
        }

        /// <summary>
        /// When the last connected DSP goes offline and a reconnect form exists, the form is
        /// allowed to close, auto-reconnect is cancelled, and the app goes offline for all devices.
        /// </summary>
        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);
            if (!online && IDEForm.Instance.GetConnectedDSP().Count < 1 && IDEForm.Instance.AutoReconnectForm != null) {
                IDEForm.Instance.AutoReconnectForm.CanClose = true;
                IDEForm.Instance.AutoReconnectForm.CancelAutoReconnect();
                IDEForm.Instance.GoOfflineForAllDevicesDisconnected();
            }
        }

        /// <summary>
        /// Stores the current local time in ticks for DeviceAlive, then lets the death service
        /// grant fresh grace periods.
        /// </summary>
        public void ResetPingTime()
        {
            DateTime rightNow = DateTime.Now;
            mostRecentCommunication = rightNow.Ticks;
            if (dump_death) ApplicationLog.Debug("\nReset Ping for " + LabelString + ": " + rightNow.ToString() + "; Ticks: " + mostRecentCommunication);

            Net.PrematureDeathService.Instance.SetPingGracePeriods(this);
        }

        #endregion


        #region IPAddress management

        /// <summary>
        /// Runs base validation first. Property names of exactly "slot" followed by digits, such as
        /// "slot3", go through CanSetSlotType and are cancelled if rejected; "slot" alone or
        /// "gpSlot1" do not match.
        /// </summary>
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            base.OnBeforePropertyValueChange(sender, args);

            if (args == null)
                return;
            if (args.Property == null)
                return;

            if (Regex.IsMatch(args.Property.Name, @"^slot[0-9]+$"))
            {
                if (!CanSetSlotType(args.Property.Name, args.NewValue))
                {
                    args.Cancel = true;
                    return;
                }
            }
            // validate IP Address
            else if (args.Property.Name.Equals("ipAddress"))
            {
                if (!UsesIpAddress()) // no IP address
                    return;

                // We're skipping address validation if this unit is physically isolated from
                // our subnet. This is a method of storing the Address for later recall.
                if (OutOfNetworkAddress == args.NewValue.ToString())
                    return;

                // The new value is rewritten below, so the committed address may differ from the
                // one the user typed.
                var ip = ((string)args.NewValue);

                // A badly formatted address cancels the change outright.
                if (!Utility.IsValidIpAddressFormat(ip))
                {
                    args.Cancel = true;
                    return;
                }


                // Broadcast addresses and host indices are computed under the current mask for
                // both the new and the old address.
                int tempGatewayMask = GatewayMask;
                string gwOld = GatewayManager.Instance.GetBroadcastAddress(tempGatewayMask, ip);
                int idxNew = GatewayManager.Instance.GetAddressIndex(tempGatewayMask, ip);

                var oldAddress = (string)args.OldValue;

                string gwNew = GatewayManager.Instance.GetBroadcastAddress(tempGatewayMask, oldAddress);
                int idxOld = GatewayManager.Instance.GetAddressIndex(tempGatewayMask, oldAddress);

                //determine end points index handling
                bool DSP_IP_Address_Decrimented = (idxNew > idxOld);

                //Don't allow index to go outside of the Key Limits.
                int maxIdx = (int)GatewayManager.Instance.GetNumUniqueAddressesPerSubnet(tempGatewayMask);
                // Clamps the host index into 1..maxIdx and rebuilds the address from it. If 254
                // unique addresses were allowed, an index of 300 would become 254 with the flag
                // false, and 0 would become 1 with the flag true.
                if (idxNew > maxIdx)
                {
                    idxNew = maxIdx;
                    ip = IDEForm.Instance.GetIPAddressFromAddressIndex(idxNew);
                    DSP_IP_Address_Decrimented = false;
                }
                else if (idxNew < 1)
                {
                    idxNew = 1;
                    ip = IDEForm.Instance.GetIPAddressFromAddressIndex(idxNew);
                    DSP_IP_Address_Decrimented = true;
                }

                if (gwNew.Equals(gwOld))
                {
                    //Backwards compatibility with old unique-ness rules... just take the new address
                    if (!ForceIP)
                    {
                        //Ensure new address doesn't conflict with an existing one
                        try
                        {
                            // Replaces ip with a non-conflicting address and updates idxNew. If
                            // the subnet has no vacancy, the error is logged and the clamped ip is
                            // kept.
                            ip = IDEForm.Instance.GetUsableAddress(tempGatewayMask, ip, DSP_IP_Address_Decrimented, out idxNew);
                        }
                        catch (SubnetNoVacancyTypeException NoVacCryExc)
                        {
                            NoVacCryExc.Data.Add("Exception Filter", "SubnetNoVacancyTypeException");
                            ApplicationLog.Error(NoVacCryExc);
                            Console.WriteLine("In NetworkNode.OnBeforePropertyValueChange, no subnet addresses available");
                        }
                    }
                    // Within the same broadcast domain the checked (or, with ForceIP, unchecked)
                    // address is committed.
                    args.NewValue = ip;
                }
                else
                {
                    //Just take the address at that location, even if it's already taken
                    string replacementIP = IDEForm.Instance.GetIPAddressFromAddressIndex(idxNew);
                    args.NewValue = replacementIP;
                }


                //force form to update now... because IP update doesn't happen soon enough
                var gonzoform = NodeForm as GonzoForm;
                // Only a GonzoForm gets its label refreshed immediately, using the final committed
                // address.
                if (gonzoform != null)
                    gonzoform.UpdatePanelLabel((string)args.NewValue);
            }
        }

        #endregion
    }
}
