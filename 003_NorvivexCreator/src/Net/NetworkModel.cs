/*
 * Keeps a registry of discovered Dante network cards keyed by identifier objects, and connects
 * that registry, the project canvas and the DanteNetworkController singleton. Cards enter and
 * leave the registry through AddDevice and RemoveDevice. PairCSDandDanteDevices links each
 * discovered card to the project node with the same MAC address and copies its network info and
 * saved subscriptions to that node. Routing, label, metering and flow requests go to the
 * controller, and the model keeps its local label and subscription caches in step. In monitor
 * mode, a DanteMsgForm opened by the constructor receives add, remove and status notifications
 * until Clear disposes it.
 */
#region

using Norvivex.Creator.General;
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Net.Dante.Views;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace Norvivex.Creator.Net
{
    public class NetworkModel
    {
        /// <summary>
        /// Lookup used by PairCSDandDanteDevices, so a caller can supply a different way of mapping
        /// two MAC addresses to a project card.
        /// </summary>
        public interface IFindCsnDeviceSearch
        {
            ExpansionCard Find(string macAddress1, string macAddress2);
        }

        public class FindCsnDeviceDefault : IFindCsnDeviceSearch
        {
            public ExpansionCard Find(string macAddress1, string macAddress2)
            {
                // Tries the first MAC address and falls back to the second when the first finds no
                // device or that device has no Dante card.
                return IDEForm.Instance.GetDeviceFromMacAddress(macAddress1)?.GetDanteCard() ?? IDEForm.Instance.GetDeviceFromMacAddress(macAddress2)?.GetDanteCard();
            }
        }

        private const string PropNetworkConnection = "networkConnection";
        /// <summary>
        /// Keys are whatever AddDevice is given, plus MAC address strings written during pairing,
        /// so keys of different kinds can sit side by side.
        /// </summary>
        private readonly Dictionary<object, ExpansionCard> devices = new Dictionary<object, ExpansionCard>();
        private bool suppressProcessing;
        public int suppressProcessingCounter;
        /// <summary>
        /// Cleared by AddDevice and set by RequestMissingData after a pass finds nothing left to
        /// query.
        /// </summary>
        private bool allDataRequested;
        /// <summary>
        /// Used as an interlocked flag: 1 while SetCurrentDdmDomainToDevices is running, 0
        /// otherwise.
        /// </summary>
        private int lockSetCurrentDomain;
        private DanteMsgForm danteMsgForm;
        private string messageArchive = "";
        private bool debugDeviceList;

        private DigitalCardNetworkType networkType = DigitalCardNetworkType.UNKNOWN;

        /// <summary>
        /// Only in network monitor mode does the model open and show its message form; in every
        /// other mode the form stays null and every notification method below does nothing.
        /// </summary>
        public NetworkModel()
        {
            if (IDEForm.Instance.IsNetworkMonitorMode)
            {
                if (danteMsgForm != null && !danteMsgForm.IsDisposed)
                {
                    danteMsgForm.Dispose();
                    danteMsgForm = null;
                }

                danteMsgForm = new DanteMsgForm(this);
                danteMsgForm.Show();
            }
        }

        public void Dispose()
        {
            Clear();
        }

        /// <summary>
        /// Disposes the message form before emptying the registry, so later form notifications
        /// become no-ops instead of reaching a disposed window.
        /// </summary>
        public void Clear()
        {
            if (danteMsgForm != null && !danteMsgForm.IsDisposed)
            {
                danteMsgForm.Dispose();
                danteMsgForm = null;
            }

            devices.Clear();
        }

        public bool SuppressProcessing
        {
            get
            {
                // legacy bool property access counter mechanism to pre-emptively reset that property after 100 reads
                // added to fix problems with PropertyChangeEvents that are not properly re-enabled
                suppressProcessingCounter++;
                // Example: after setting true from false, reads 1 to 100 return true, and read 101
                // pushes the counter past 100, forces false and returns false.
                if (suppressProcessingCounter > 100)
                {
                    SuppressProcessing = false;
                }

                return suppressProcessing;
            }
            set
            {
                // The counter is reset only on a false-to-true change; setting true again while
                // already true keeps the running count.
                if (value)
                {
                    if (!suppressProcessing)
                    {
                        suppressProcessingCounter = 0;
                    }
                }

                suppressProcessing = value;
            }
        }

        public void WriteToFormLog(string message)
        {
            // The check is a substring test on the whole archive, so a message is also skipped
            // when it appears inside an earlier, longer message.
            if (!messageArchive.Contains(message))
            {
                messageArchive = messageArchive + "- " + message + "\n";
            }
        }

        // This function is used to set the device found flag for DanteNodes.  
        // The deviceFindMethod takes the two Mac addresses as inputs, and returns the node that is on the project canvas and corresponds to that physical device
        public void PairCSDandDanteDevices(IFindCsnDeviceSearch findMethod = null)
        {

            if (findMethod == null)
            {
                findMethod = new FindCsnDeviceDefault();
            }

            // GetNetworkDeviceList returns a new list, so writing into devices inside this loop
            // does not disturb the enumeration.
            foreach (var danteCard in GetNetworkDeviceList())
            {
                // An endpoint's card is tied to its node by association, not by a project device.
                if (danteCard.isNorvivexEndpoint)
                {
                    continue;
                }

                // look for the project node that corresponds to this device
                var deviceNodeOnCanvas = findMethod.Find(
                            danteCard.DanteInfo.MacAddress,
                            danteCard.DanteInfo.MacAddress2);
                danteCard.DanteInfo.DeviceInProject = deviceNodeOnCanvas != null;
                if (deviceNodeOnCanvas == null)
                {
                    // device on network is not in designer, just show it as is.
                    danteCard.OwnerDsp.LabelString = danteCard.DanteInfo.DeviceName;

                    continue;
                }

                // The card found may be this same registered card, and then there is nothing to
                // copy.
                if (danteCard == deviceNodeOnCanvas)
                {
                    continue;
                }

                deviceNodeOnCanvas.DanteInfo = danteCard.DanteInfo;

                deviceNodeOnCanvas.IsNorvivexDevice = IsNorvivexDeviceAttribute.IsDefined(danteCard.DanteInfo.DeviceProductType);
                DanteNetworkController.Instance.DanteDeviceFound(deviceNodeOnCanvas);
                // associate the new card with the old visual node
                devices[danteCard.DanteInfo.MacAddress] = deviceNodeOnCanvas;

                // transfer the saved subscriptions to the card
                this.TransferSubscriptions(deviceNodeOnCanvas);
            }

            foreach (var danteCard in GetNetworkDeviceList())
            {
                var deviceNodeOnCanvas = danteCard.OwnerDsp;
                // The second pass runs only after every card has been paired, so subscriptions are
                // made against the final node associations; cards without an owner node are
                // skipped.
                deviceNodeOnCanvas?.SubscribeNodeToNode(DanteNetworkManager.Instance);
            }
        }

        /// <summary>
        /// Pushes the saved subscription strings onto the card. Array slot i goes to subscription
        /// number i + 1, and any '@' is turned into ';', for example "Ch1@Stage" becomes
        /// "Ch1;Stage".
        /// </summary>
        private void TransferSubscriptions(ExpansionCard card)
        {
            if (card.DanteInfo == null)
            {
                return;
            }

            if (card.DanteInfo.SubscriptionName == null)
            {
                return;
            }

            if (card.DanteInfo.SubscriptionName.Length == 0)
            {
                return;
            }
            for (int i = 0; i < card.DanteInfo.SubscriptionName.Length; ++i)
            {
                string s = card.DanteInfo.SubscriptionName[i];
                if (s.Contains('@'))
                {
                    s = s.Replace('@', ';');
                }
                card.SetSubscription(i + 1, s, false);
            }
        }

        /// <summary>
        /// Copies saved transmit labels to the card, numbering channels from 1 and leaving empty
        /// labels untouched.
        /// </summary>
        private void TransferTxLabels(ExpansionCard card)
        {
            if (card.DanteInfo == null)
            {
                return;
            }

            if (card.DanteInfo.TxLabels == null)
            {
                return;
            }

            if (card.DanteInfo.TxLabels.Length == 0)
            {
                return;
            }

            for (int i = 0; i < card.DanteInfo.TxLabels.Length; ++i)
            {
                if (!card.DanteInfo.TxLabels[i].Equals(""))
                {
                    card.SetTxLabel(i + 1, card.DanteInfo.TxLabels[i], false);
                }
            }
        }

        /// <summary>
        /// Copies saved receive labels to the card, numbering channels from 1 and leaving empty
        /// labels untouched.
        /// </summary>
        private void TransferRxLabels(ExpansionCard card)
        {
            if (card.DanteInfo == null)
            {
                return;
            }

            if (card.DanteInfo.RxLabels == null)
            {
                return;
            }

            if (card.DanteInfo.RxLabels.Length == 0)
            {
                return;
            }
            for (int i = 0; i < card.DanteInfo.RxLabels.Length; ++i)
            {
                if (!card.DanteInfo.RxLabels[i].Equals(""))
                {
                    card.SetRxLabel(i + 1, card.DanteInfo.RxLabels[i], false);
                }
            }
        }

        public DigitalCardNetworkType NetworkType
        {
            set { networkType = value; }
            get { return networkType; }
        }

        /// <summary>
        /// Returns 1 when the card is registered and 0 when the key's text is empty or the key is
        /// already present, and then nothing changes.
        /// </summary>
        public int AddDevice(object guid, ExpansionCard device)
        {
            if (guid.ToString().Equals(""))
            {
                return 0;
            }

            if (devices.ContainsKey(guid))
            {
                return 0;
            }

            devices.Add(guid, device);
            // A new card may still have routing data to fetch, so RequestMissingData must scan
            // again.
            allDataRequested = false;

            if (danteMsgForm != null && !danteMsgForm.IsDisposed)
            {
                danteMsgForm.DeviceAdded(device);
            }

            return 1;
        }

        public void RemoveDevice(ExpansionCard device)
        {
            object objToRemove = null;
            bool objFound = false;
            // Finds the first key whose value is this card; the break leaves the enumeration
            // before anything is removed from the dictionary.
            foreach (object id in devices.Keys.Where(id => devices[id] == device))
            {
                objFound = true;
                objToRemove = id;
                break;
            }

            // remove the device from discovery
            if (!objFound)
            {
                return;
            }

            if (device.isNorvivexEndpoint)
            {
                DanteNetworkManager.Instance.DanteNodeRemoved(device);
            }

            // The form is told before the entry is dropped and uses the card's own DanteInfo name.
            if (danteMsgForm != null && !danteMsgForm.IsDisposed)
            {
                danteMsgForm.DeviceRemoved(device.DanteInfo.DeviceName);
            }

            if (devices != null && devices.ContainsKey(objToRemove))
            {
                devices.Remove(objToRemove);
            }
        }

        public void SetDiscoveredStatus(int discoveredDeviceCount, string discoverMsg)
        {
            // refresh the devices count display on the UI
            if (danteMsgForm != null && !danteMsgForm.IsDisposed)
            {
                danteMsgForm.SetDiscoveredStatus(discoveredDeviceCount, discoverMsg);
            }
        }

        public void ReloadFromNetwork(ExpansionCard device)
        {
            device.DanteInfo.NetworkController.RepopulateDeviceInfo(device);
        }

        public int DiscoverNetwork()
        {
            bool silentMode = false;
            return DiscoverNetwork(silentMode);
        }

        public int DiscoverNetwork(bool silentMode)
        {
            return DanteNetworkController.Instance.Discover(silentMode);
        }

        public void SetRxDeviceNameOnUI(string name)
        {
            DanteNetworkController.Instance.SetRxDeviceNameOnUI(name);
        }

        public void SetTxDeviceNameOnUI(string name)
        {
            DanteNetworkController.Instance.SetTxDeviceNameOnUI(name);
        }

        public void SetGPIOValue(string name, int mask, int value)
        {
            DanteNetworkController.DanteSetGpioValue(name, mask, value);
        }

        /// <summary>
        /// The query is always sent, even for an unknown name. The request flag and the form update
        /// happen only the first time for a known card. QueryRxRouting and QueryTxRouting below
        /// follow the same pattern.
        /// </summary>
        public void QueryConMon(string deviceName)
        {
            ExpansionCard device = GetCardFromName(deviceName);

            DanteNetworkController.Instance.QueryConmon(deviceName);
            if ((device != null) && (device.DanteInfo != null) && device.DanteInfo.DataConMonRequested == false)
            {
                device.DanteInfo.DataConMonRequested = true;
                StatusChanged(device);
            }
        }

        public void QueryRxRouting(string deviceName)
        {
            ExpansionCard device = GetCardFromName(deviceName);
            DanteNetworkController.Instance.QueryRxRouting(deviceName);
            if ((device != null) && (device.DanteInfo != null) && device.DanteInfo.DataRxRequested == false)
            {
                device.DanteInfo.DataRxRequested = true;
                StatusChanged(device);
            }
        }

        public void QueryTxRouting(string deviceName)
        {
            ExpansionCard device = GetCardFromName(deviceName);
            DanteNetworkController.Instance.QueryTxRouting(deviceName);
            if ((device != null) && (device.DanteInfo != null) && (device.DanteInfo.DataTxRequested == false))
            {
                device.DanteInfo.DataTxRequested = true;
                StatusChanged(device);
            }
        }

        /// <summary>
        /// Sends at most one query per call, in the order receive routing, transmit routing, then
        /// connection monitoring for each card in sorted order, and returns right after sending it.
        /// Example: two cards with nothing requested need six calls to send their queries, and a
        /// seventh finds nothing and sets allDataRequested.
        /// </summary>
        public void RequestMissingData()
        {
            if (devices.Count < 1)
            {
                return;
            }

            if (allDataRequested)
            {
                return;
            }
            foreach (ExpansionCard device in GetNetworkDeviceList())
            {
                if (!device.DanteInfo.DataRxRequested)
                {
                    DanteNetworkController.Instance.QueryRxRouting(device.DanteInfo.DeviceName);
                    device.DanteInfo.DataRxRequested = true;
                    return;
                }

                if (!device.DanteInfo.DataTxRequested)
                {
                    DanteNetworkController.Instance.QueryTxRouting(device.DanteInfo.DeviceName);
                    device.DanteInfo.DataTxRequested = true;
                    return;
                }

                if (!device.DanteInfo.DataConMonRequested)
                {
                    DanteNetworkController.Instance.QueryConmon(device.DanteInfo.DeviceName);
                    device.DanteInfo.DataConMonRequested = true;
                    return;
                }
            }

            allDataRequested = true;
        }

        public int GetNumDevices()
        {

            return devices.Count;
        }

        public ExpansionCard GetDevice(object guid)
        {
            if (devices.ContainsKey(guid))
            {
                return devices[guid];
            }

            return null;
        }

        public ExpansionCard GetCardFromName(string name)
        {
            // Returns the first match in sorted order, or null when no card has that device name.
            return GetNetworkDeviceList().FirstOrDefault(device => device.DanteInfo.DeviceName == name);
        }

        public ExpansionCard GetCardFromDspName(string dspName)
        {
            return GetNetworkDeviceList().FirstOrDefault(device => device.OwnerDsp != null && device.OwnerDsp.LabelString == dspName);
        }

        public ExpansionCard GetCardFromMacAddress(string macAddress)
        {
            // Only the argument is lower-cased, so a stored MAC address matches only if it is
            // already lower-case.
            return GetNetworkDeviceList().FirstOrDefault(device => device.DanteInfo.MacAddress.Equals(macAddress.ToLower()));
        }

        public List<ExpansionCard> GetNetworkDeviceList()
        {
            var list = devices.Values.ToList();
            // Sorted by ExpansionCard's own default ordering, so every lookup and scan that uses
            // this list sees cards in that order.
            list.Sort();
            return list;

        }


        /// <summary>
        /// Skipped while the domain cannot be changed or a preset recall is in progress, and the
        /// interlocked flag makes a second call return at once while one is still running. Network
        /// nodes with a Dante card are updated one at a time, each on the thread pool and awaited.
        /// Smart nodes are then updated in order on the calling thread. Exceptions are logged, not
        /// rethrown, and the flag is released in finally.
        /// </summary>
        public async void SetCurrentDdmDomainToDevices()
        {
            if (!CanSetDanteDomain() || IDEForm.Instance.PSetInRecall())
            {
                return;
            }

            if (System.Threading.Interlocked.CompareExchange(ref lockSetCurrentDomain, 1, 0) != 0)
            {
                return;
            }

            try
            {
                var danteNodes = IDEForm.Instance.GetAbstractNodes<NetworkNode>().Where(networkNode => networkNode.HasDanteDigitalCard());
                foreach (NetworkNode danteNode in danteNodes)
                {
                    var tcpCommunicator = danteNode.Communicator as TcpCommunicator;
                    // A node whose TCP communicator is waiting for a reply to another message is
                    // skipped this round instead of queueing a domain request behind it.
                    if (tcpCommunicator != null && tcpCommunicator.IsSendingNeedResponseMessage)
                    {
                        ApplicationLog.Debug(danteNode.LabelString + " Skip acquisition of DDM status, Communicator is waiting for response to another message.");
                        continue;
                    }
                    // When started on the UI thread, the code after this await resumes there, so
                    // the status and DDO updates touch the node from that thread.
                    await Task.Run(() => { danteNode.SetCurrentDdmDomain(); });
                    danteNode.UpdateBottomStatus();
                    danteNode.UpdateDdoInfo();
                }

                var danteNodeSmartNodes = IDEForm.Instance.GetAbstractNodes<SmartNode>();


                {
                    foreach (SmartNode danteNodeSmartNode in danteNodeSmartNodes)
                    {
                        danteNodeSmartNode.SetCurrentDdmDomain();
                        danteNodeSmartNode.UpdateBottomStatus();
                        var card = DanteNetworkManager.Instance.GetDeviceFromNode(danteNodeSmartNode);
                        danteNodeSmartNode.UpdateDdoInfo(card);
                    }
                }
                IDEForm.Instance.DdoPanel.UpdateRow();
                IDEForm.Instance.UpdateDomainFilter();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            finally
            {
                // Resets the flag only if it is still 1, which makes the next call possible.
                System.Threading.Interlocked.CompareExchange(ref lockSetCurrentDomain, 0, 1);
            }
        }

        /// <summary>
        /// Returns false while the editor is going online or offline, while the auto-reconnect or
        /// hardware manager form exists, while a project file is being read, or while the scanner
        /// is busy; otherwise returns true.
        /// </summary>
        public bool CanSetDanteDomain()
        {
            if (IDEForm.Instance.IsGoingOnline)

            {
                return false;
            }

            if (IDEForm.Instance.IsGoingOffline)

            {
                return false;
            }

            if (IDEForm.Instance.AutoReconnectForm != null)
            {
                return false;

            }

            if (IDEForm.Instance.HardwareManagerForm != null)
            {
                return false;

            }

            if (ProjectFileDeserializer.IsDeserializing)
            {
                return false;
            }

            if (Scanner.Instance.Busy)
            {
                return false;
            }


            return true;
        }

        public void UpdateBottomStatus()
        {

            // Selects nodes with any digital card, where SetCurrentDdmDomainToDevices selects only
            // those with a Dante digital card.
            var danteNodes = from networkNode in IDEForm.Instance.GetAbstractNodes<NetworkNode>() where networkNode.HasDigitalCard() select networkNode;
            var danteNodeSmartNodes = IDEForm.Instance.GetAbstractNodes<SmartNode>();

            foreach (NetworkNode danteNode in danteNodes)
            {
                danteNode.UpdateBottomStatus();
            }

            {
                foreach (SmartNode danteNodeSmartNode in danteNodeSmartNodes)
                {
                    danteNodeSmartNode.UpdateBottomStatus();
                    var card = DanteNetworkManager.Instance.GetDeviceFromNode(danteNodeSmartNode);
                    danteNodeSmartNode.UpdateDdoInfo(card);
                }
            }
        }

        public void VerifyDanteChannelLabelMismatch()
        {
        }

        /// <summary>
        /// Refreshes node status, then sets the controller's current domain to the first unmanaged
        /// UUID with the name "Ad-hoc".
        /// </summary>
        public void ClearCurrentDdmDomainToDevices()
        {
            UpdateBottomStatus();
            DanteNetworkController.Instance.DanteDomainInfo.CurrentDomainUuid = Global.UnmanagedUuids[0];
            DanteNetworkController.Instance.DanteDomainInfo.CurrentDomainName = "Ad-hoc";
        }

        public void ClearNetworkDeviceList()
        {
            devices.Clear();
        }

        /// <summary>
        /// RIGHT holds talker streams and LEFT listener streams, here and in the name and label
        /// setters below. The guid must already be registered, because the dictionary indexer
        /// throws for a missing key.
        /// </summary>
        public void SetDeviceTalkerStream(object guid, int index, int numChannels)
        {
            ExpansionCard midCard = devices[guid];
            CardStream talkerStream = new CompositeAudioStream(numChannels);
            midCard.AddStream(PortAlign.RIGHT, talkerStream, index);
        }

        public void SetDeviceListenerStream(object guid, int index, int numChannels)
        {
            ExpansionCard midCard = devices[guid];
            CardStream listenerStream = new CompositeAudioStream(numChannels);
            midCard.AddStream(PortAlign.LEFT, listenerStream, index);
        }

        public void SetDeviceTalkerStreamName(object guid, int index, string name)
        {
            CardStream talkerStream = (devices[guid]).GetStream(PortAlign.RIGHT, index);

            if (talkerStream != null)
            {
                talkerStream.name = name;
            }
        }

        public void SetDeviceListenerStreamName(object guid, int index, string name)
        {
            CardStream listenerStream = (devices[guid]).GetStream(PortAlign.LEFT, index);
            if (listenerStream != null)
            {
                listenerStream.name = name;
            }
        }

        public void SetDeviceTalkerStreamNumChannels(object guid, int index, int numChannels)
        {
        }

        public void SetDeviceListenerStreamNumChannels(object guid, int index, int numChannels)
        {
        }

        /// <summary>
        /// Both guids must be registered. The connect command is sent only when the listener is
        /// ready, the stream index fits its subscription array, and the cached subscription differs
        /// from "txlabel@devicename", for example "Ch1@Stage". Otherwise repeated calls send
        /// nothing.
        /// </summary>
        public void ConnectTalkerToListener(object talkerGuid, int talkerStreamIndex, object listenerGuid, int listenerStreamIndex)
        {
            ExpansionCard talkerCard = devices[talkerGuid];
            ExpansionCard listenerCard = devices[listenerGuid];

            if (!listenerCard.DanteInfo.IsReady)
            {
                return;
            }

            if (listenerStreamIndex >= listenerCard.DanteInfo.SubscriptionName.Length)
            {
                return;
            }

            string talkerLabel = talkerCard.DanteInfo.GetTxLabelAt(talkerStreamIndex) + "@" + talkerCard.DanteInfo.DeviceName;

            if (!listenerCard.DanteInfo.SubscriptionName[listenerStreamIndex].Equals(talkerLabel))
            {
                ushort numSuccess;
                DanteNetworkController.Instance.ConnectTalkerToListener(talkerGuid, talkerStreamIndex, listenerGuid, listenerStreamIndex, out numSuccess);
            }
        }

        public void DisconnectListener(object listenerGuid, int listenerStreamIndex)
        {
            ExpansionCard listenerCard = devices[listenerGuid];

            if (!listenerCard.DanteInfo.IsReady)
            {
                return;
            }

            if (listenerStreamIndex >= listenerCard.DanteInfo.SubscriptionName.Length)
            {
                return;
            }

            // The local subscription is cleared before the disconnect is sent, so the cache shows
            // the channel as free whatever the controller reports.
            listenerCard.DanteInfo.SubscriptionName[listenerStreamIndex] = "";

            ushort numSuccess;
            DanteNetworkController.Instance.DisconnectListener(listenerGuid, listenerStreamIndex, out numSuccess);
        }

        /// <summary>
        /// The success count from the controller is not passed back to the caller here or in the
        /// other bulk routing wrappers below.
        /// </summary>
        public void ConnectTalkerToListenerBulk(object talkerGuid, object listenerGuid, string subscriptionList)
        {
            ushort numSuccess;
            DanteNetworkController.Instance.ConnectTalkerToListenerBulk(talkerGuid, listenerGuid, subscriptionList, out numSuccess);
        }

        public void ConnectTalkerToListenerDiagonal(object talkerGuid, object listenerGuid)
        {
            ushort numSuccess;
            DanteNetworkController.Instance.ConnectTalkerToListenerDiagonal(talkerGuid, listenerGuid, out numSuccess);
        }

        public void ConnectTalkerToListenerRow(object talkerGuid, object listenerGuid, int talkerStreamIndex)
        {
            ushort numSuccess;
            DanteNetworkController.Instance.ConnectTalkerToListenerRow(talkerGuid, listenerGuid, talkerStreamIndex, out numSuccess);
        }
        public void DisconnectListenerBulk(object listenerGuid, string subscriptionList)
        {
            ushort numSuccess;
            DanteNetworkController.Instance.DisconnectListenerBulk(listenerGuid, subscriptionList, out numSuccess);
        }

        public void DisconnectListenerAll(object listenerGuid)
        {
            ushort numSuccess;
            DanteNetworkController.Instance.DisconnectListenerAll(listenerGuid, out numSuccess);
        }
        public void SetDeviceListenerStreamChannelName(object guid, int streamIndex, int channelIndex, string channelName)
        {
            CardStream stream = (devices[guid]).GetStream(PortAlign.LEFT, streamIndex);
            if (stream != null)
            {
                IONode node = stream.GetChannel(channelIndex);
                if (node != null)
                {
                    node.LabelString = channelName;
                }
            }
        }

        /// <summary>
        /// Does nothing when the cached label already equals the new one. Otherwise it sends the
        /// label to the controller and then updates the cache, but only for an index inside the
        /// cached array. The guid must be registered, because GetDevice returns null for an unknown
        /// one. SetListenerName works the same way for receive names.
        /// </summary>
        public void SetTalkerLabel(object guid, int channelIndex, string label)
        {
            if (GetTalkerLabel(guid, channelIndex).Equals(label))
            {
                return;
            }

            ExpansionCard device = GetDevice(guid);

            DanteNetworkController.Instance.SetTalkerLabel(guid, channelIndex, label);

            if (device.DanteInfo.TxLabels.Length > channelIndex)
            {
                device.DanteInfo.TxLabels[channelIndex] = label;
            }
        }

        public void SetListenerName(object guid, int channelIndex, string name)
        {
            if (GetListenerName(guid, channelIndex).Equals(name))
            {
                return;
            }

            ExpansionCard device = GetDevice(guid);

            DanteNetworkController.Instance.SetListenerName(guid, channelIndex, name);

            if (device.DanteInfo.RxLabels.Length > channelIndex)
            {
                device.DanteInfo.RxLabels[channelIndex] = name;
            }
        }

        /// <summary>
        /// An index past the cached array gives an empty string, so SetTalkerLabel with an empty
        /// label is skipped for such an index.
        /// </summary>
        public string GetTalkerLabel(object guid, int channelIndex)
        {
            ExpansionCard device = GetDevice(guid);

            if (device.DanteInfo.TxLabels.Length > channelIndex)
            {
                return device.DanteInfo.TxLabels[channelIndex];
            }

            return string.Empty;
        }

        public string GetListenerName(object guid, int channelIndex)
        {
            ExpansionCard device = GetDevice(guid);

            if (device.DanteInfo.RxLabels.Length > channelIndex)
            {
                return device.DanteInfo.RxLabels[channelIndex];
            }

            return string.Empty;
        }

        public void SetDeviceTalkerStreamChannelLabel(object guid, int streamIndex, int channelIndex, string channelLabel)
        {
            CardStream stream = (devices[guid]).GetStream(PortAlign.RIGHT, streamIndex);
            if (stream != null)
            {
                IONode node = stream.GetChannel(channelIndex);
                if (node != null)
                {
                    node.LabelString = channelLabel;
                }
            }
        }

        public bool SubscribeToMetering(object guid)
        {
            return DanteNetworkController.Instance.SubscribeToMetering(guid);
        }

        public bool UnsubscribeFromMetering(object guid)
        {
            return DanteNetworkController.Instance.UnsubscribeFromMetering(guid);
        }

        /// <summary>
        /// Flow calls pass through to the controller and return its result unchanged.
        /// </summary>
        public bool CreateMulticastFlow(object deviceGuid, string flowName, int flowID, int numSlots)
        {
            return DanteNetworkController.Instance.CreateMulticastFlow(deviceGuid, flowName, flowID, numSlots);
        }

        public bool AddChannelToFlow(object deviceGuid, int flowID, int channelIndex, int slotIndex)
        {
            return DanteNetworkController.Instance.AddChannelToFlow(deviceGuid, flowID, channelIndex, slotIndex);
        }

        public bool SetFlowName(object deviceGuid, int flowID, string flowName)
        {
            return DanteNetworkController.Instance.SetFlowName(deviceGuid, flowID, flowName);
        }

        public bool DeleteMulticastFlow(object deviceGuid, int flowID)
        {
            return DanteNetworkController.Instance.DeleteMulticastFlow(deviceGuid, flowID);
        }

        public bool RemoveChannelFromFlow(object deviceGuid, int flowID, int channelIndex)
        {
            return DanteNetworkController.Instance.RemoveChannelFromFlow(deviceGuid, flowID, channelIndex);
        }

        /// <summary>
        /// Reads field 0 of the underscore-separated value; an empty value gives -1. A non-numeric
        /// field makes int.Parse throw, and too few fields make the array index throw. The three
        /// parsers below read fields 1, 2 and 3 in the same way.
        /// </summary>
        public static int ParseTalkerDeviceGUID(string propName, string propValueString)
        {
            if (propValueString.Length < 1)
            {
                return -1;
            }

            string[] components = propValueString.Split('_');

            return int.Parse(components[0]);
        }

        public static int ParseTalkerStreamIndex(string propName, string propValueString)
        {
            if (propValueString.Length < 1)
            {
                return -1;
            }

            string[] components = propValueString.Split('_');

            return int.Parse(components[1]);
        }

        public static int ParseListenerDeviceGUID(string propName, string propValueString)
        {
            if (propValueString.Length < 1)
            {
                return -1;
            }

            string[] components = propValueString.Split('_');

            return int.Parse(components[2]);
        }

        public static int ParseListenerStreamIndex(string propName, string propValueString)
        {
            if (propValueString.Length < 1)
            {
                return -1;
            }

            string[] components = propValueString.Split('_');

            return int.Parse(components[3]);
        }

        /// <summary>
        /// The guid must be a boxed int; any other type makes the unboxing cast throw.
        /// </summary>
        public int GetDeviceIndexFromGuid(object guid)
        {
            return (int)guid;
        }

        public string GetDeviceNameFromGuid(object guid)
        {
            ExpansionCard device = GetDevice(guid);

            return device == null ? string.Empty : device.DanteInfo.DeviceName;
        }

        public bool isValidNetworkAddress(string address)
        {
            string[] fields = address.Split('.');
            if (fields.Length != 4)
            {
                return false;
            }

            for (int i = 0; i < 4; ++i)
            {
                if (!isValidAddressContent(fields[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public bool isValidMaskNetworkAddress(string address)
        {
            if (!isValidNetworkAddress(address))
            {
                return false;
            }

            bool containsNonZeroes = false;
            string[] fields = address.Split('.');

            int firstNonDigitFieldIndex = 0;
            int content = 0;
            // This loop always stops on a field below 255, because an all-255 address is rejected
            // further down.
            for (int i = 0; i < fields.Length; ++i)
            {
                content = int.Parse(fields[i]);
                if (content < 255)
                {
                    firstNonDigitFieldIndex = i;
                    break;
                }
            }

            for (int i = firstNonDigitFieldIndex + 1; i < fields.Length; ++i)
            {
                if (int.Parse(fields[i]) != 0)
                {
                    containsNonZeroes = true;
                    break;
                }
            }

            Int32 zeroedFields = 0;
            Int32 fullFields = 0;
            for (int i = 0; i < fields.Length; ++i)
            {
                int fieldValue = int.Parse(fields[i]);
                if (fieldValue == 0)
                {
                    zeroedFields++;
                }

                if (fieldValue == 255)
                {
                    fullFields++;
                }
            }

            if (zeroedFields == 4 || fullFields == 4)
            {
                return false;
            }

            if (!containsNonZeroes)
            {
                if (content == 0)
                {
                    return true;
                }

                // Each step adds the next lower bit, so sum runs 128, 192, 224, 240, 248, 252,
                // 254, 255, which are the valid values for a partial mask field.
                Int32 multipler = 128;
                Int32 sum = 128;
                for (int i = 0; i < 8; ++i)
                {
                    if (content == sum)
                    {
                        return true;
                    }

                    multipler /= 2;
                    sum += multipler;
                }
            }

            return false;
        }

        /// <summary>
        /// Text that int.Parse cannot read is logged and treated as invalid; a parsed number is
        /// valid only from 0 to 255.
        /// </summary>
        public bool isValidAddressContent(string fieldStr)
        {
            int fieldNum = -1;
            try
            {
                fieldNum = int.Parse(fieldStr);
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return false;
            }

            if (fieldNum >= 0)
            {
                return fieldNum < 256;
            }

            return false;
        }

        /// <summary>
        /// Forwards to the message form only while it is open; in every other case the call does
        /// nothing, as in ClockStatusChanged below.
        /// </summary>
        public void StatusChanged(ExpansionCard card)
        {
            if (danteMsgForm != null && !danteMsgForm.IsDisposed)
            {
                danteMsgForm.StatusChanged(card);
            }
        }

        public void ClockStatusChanged(ExpansionCard card)
        {
            if (danteMsgForm != null && !danteMsgForm.IsDisposed)
            {
                danteMsgForm.ClockStatusChanged(card);
            }
        }
    }
}
