using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;

using Newtonsoft.Json.Linq;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// What the devices send on their own (block value changes, standby and fault notices,
    /// telemetry, meter bundles) and the premature death service's questions; the device logs,
    /// firmware chunks and EQ presets sent through the main window; the PowerShare-X proxy hosts;
    /// and the project-wide helpers that the netlist and programming code asks for (devices under
    /// test, FIR coefficients and locks, CobraNet defaults).
    /// </summary>
    public partial class IDEForm : Form
    {
        #region Messages from the devices

        /// <summary>
        /// Block value changes made on the device come as lines "ID&gt;index1&gt;index2&gt;index3=value"
        /// (the form of the single-value changes this program sends), separated by ';' or line
        /// breaks; standby and output fault notices concern the whole unit.
        /// </summary>
        public void ReceiveMessage(ActionMessage message, INetworkDevice device)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<ActionMessage, INetworkDevice>(ReceiveMessage), message, device);
                return;
            }

            NetworkNode dsp = device as NetworkNode;
            if (dsp == null || message == null || message.Command == null)
            {
                return;
            }
            dsp.MostRecentParameterCommunication = DateTime.Now.Ticks;

            Command command = message.Command;
            if (command.Main == Command.SPModuleChangeNotifyReq.Main && command.Sub == Command.SPModuleChangeNotifyReq.Sub)
            {
                ApplyModuleChanges(dsp, command.Parameters ?? string.Empty);
            }
            else if (command.Main == Command.StandbyStateResp.Main && command.Sub == Command.StandbyStateResp.Sub)
            {
                if (dsp is Gonzo gonzo)
                {
                    gonzo.IsInStandby = "STANDBY".Equals(command.Parameters);
                }
            }
            else if (command.Main == Command.LoadTestTriggerResp.Main && command.Sub == Command.LoadTestTriggerResp.Sub)
            {
                (dsp as Gonzo)?.LoadSweepFinished();
            }
            DeviceStatusPanel?.UpdateRow(dsp);
        }

        private void ApplyModuleChanges(NetworkNode dsp, string parameters)
        {
            List<AbstractNode> modules = dsp.GetAllModuleNodes();
            foreach (string line in parameters.Split(new[] { ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = line.IndexOf('=');
                if (equals < 0)
                {
                    continue;
                }
                string[] key = line.Substring(0, equals).Trim().Split('>');
                AbstractNode module = modules.FirstOrDefault(node => node.GetNetListID() == key[0]);
                if (module == null)
                {
                    ApplicationLog.Debug("ReceiveMessage", "No block " + key[0] + " in " + dsp.LabelString);
                    continue;
                }
                module.UpdateModuleProperty(line.Substring(equals + 1).Trim(), key.ElementAtOrDefault(1), key.ElementAtOrDefault(2), key.ElementAtOrDefault(3));
            }
            RefreshPropertyGrid();
        }

        /// <summary>
        /// The telemetry service's JSON answer sets the device's cloud ID, telemetry and
        /// registration properties from the keys it holds.
        /// </summary>
        public void ReceiveTelemetryMessage(string message, INetworkDevice device)
        {
            NetworkNode dsp = device as NetworkNode;
            JObject reply;
            try
            {
                reply = JObject.Parse(message);
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
                return;
            }
            if (dsp == null)
            {
                return;
            }
            SetFromTelemetry(dsp, NetworkNode.PROP_CLOUD_ID, reply[NetworkNode.TELEMETRY_INFO_CLOUDID]);
            SetFromTelemetry(dsp, NetworkNode.PROP_TELEMETRY_ENABLED, reply[NetworkNode.TELEMETRY_INFO_ENABLED]);
            SetFromTelemetry(dsp, NetworkNode.PROP_TELEMETRY_REGISTRATION, reply[NetworkNode.TELEMETRY_INFO_REGISTRATION]);
            if (reply[NetworkNode.TELEMETRY_INFO_ERROR] != null)
            {
                ApplicationLog.Debug("Telemetry", dsp.LabelString + ": " + reply[NetworkNode.TELEMETRY_INFO_ERROR]);
            }
        }

        private static void SetFromTelemetry(NetworkNode dsp, string propertyName, JToken value)
        {
            CreatorProperty property;
            if (value == null || !dsp.TryGetProperty(propertyName, out property))
            {
                return;
            }
            property.SetValue(TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value.ToString()));
        }

        /// <summary>
        /// A meter bundle kept by the device's level monitor at the given index.
        /// </summary>
        public void ReceiveLevelInfo(NetworkNode dsp, DateTime timeStamp, int interval, int index)
        {
            ReceiveLevelInfo(dsp.GetResponseBundle(index), dsp);
        }

        /// <summary>
        /// The blocks' meter levels go to the blocks; an amplifier reads its output faults from the
        /// output pin bytes.
        /// </summary>
        public void ReceiveLevelInfo(LevelMonitorResponse response, NetworkNode dsp)
        {
            if (response == null || dsp == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<LevelMonitorResponse, NetworkNode>(ReceiveLevelInfo), response, dsp);
                return;
            }
            dsp.MostRecentMeterCommunication = DateTime.Now.Ticks;
            if (response.Modules != null)
            {
                dsp.UpdateChildMeterLevels(response.Modules);
            }
            if (dsp is Gonzo gonzo && response.OutputPinInfo != null)
            {
                gonzo.handle_fault_array(response.OutputPinInfo);
            }
        }

        #endregion

        #region Device logs

        public string ReceiveAlarmLog(NetworkNode device, int receiveLogNum)
        {
            string log = string.Empty;
            SendConnected(device, () => log = device.ReceiveAlarmLog(receiveLogNum), true);
            return log;
        }

        public string ReceiveDebugLog(NetworkNode device)
        {
            string log = string.Empty;
            SendConnected(device, () => log = device.ReceiveDebugLog(), true);
            return log;
        }

        public string ReceiveSystemLog(NetworkNode device)
        {
            string log = string.Empty;
            SendConnected(device, () => log = device.ReceiveSystemLog(), true);
            return log;
        }

        public string ReceiveSerialLog(NetworkNode device)
        {
            string log = string.Empty;
            SendConnected(device, () => log = device.ReceiveSerialLog(), true);
            return log;
        }

        #endregion

        #region Premature death service

        /// <summary>
        /// The devices that answer on the network now (and at the given addresses outside it).
        /// </summary>
        public ScanResult[] DeathScan(string[] externalAddresses)
        {
            IEnumerable<ScanResult> results = Scanner.Instance.Scan(false) ?? new ScanResult[0];
            if (externalAddresses != null && externalAddresses.Length > 0)
            {
                results = results.Concat(Scanner.Instance.ExternalScan(externalAddresses) ?? new ScanResult[0]);
            }
            return Scanner.RemoveScanDuplicates(results);
        }

        /// <summary>
        /// A device stopped answering: its metering stops, it goes offline and is listed as dead.
        /// </summary>
        public void PrematureDeath(NetworkNode device, bool showWarning)
        {
            if (InvokeRequired)
            {
                // Not Invoke: going offline on the window's thread waits for the death thread to end.
                BeginInvoke(new Action<NetworkNode, bool>(PrematureDeath), device, showWarning);
                return;
            }
            if (!IsOnline || !device.IsConnected)
            {
                return;
            }
            if (!DeadDevices.Contains(device))
            {
                DeadDevices.Add(device);
            }
            device.LevelMonitorAbort();
            device.PrematureDeath(showWarning);
        }

        /// <summary>
        /// No device is left: the service may stop. Without an auto-reconnect window waiting for
        /// the devices, the project goes offline.
        /// </summary>
        public bool LastDeviceLost()
        {
            if (AutoReconnectForm == null || AutoReconnectForm.IsDisposed)
            {
                BeginInvoke(new Action(GoOfflineForAllDevicesDisconnected));
            }
            return true;
        }

        /// <summary>
        /// The processor that hosts the proxies of these PowerShare-X devices was lost, so they
        /// are lost with it (those proxied by this PC stay).
        /// </summary>
        public void DisconnectPsxDevices(NetworkNode[] devices)
        {
            foreach (Gonzo gonzo in devices.OfType<Gonzo>().Where(gonzo => !LocalProxyHost.Equals(gonzo.ProxyHost)))
            {
                PrematureDeathService.Instance.UnregisterDevice(gonzo);
                PrematureDeath(gonzo, PrematureDeathService.Instance.ShowPrematureDeathWarnings);
            }
        }

        /// <summary>
        /// PSXService closed its link: the PowerShare-X devices proxied by this PC are lost.
        /// </summary>
        public void ObserveDalneDex()
        {
            if (!IsOnline || psxServiceLink == null || IsOpen(psxServiceLink.CreatorNetClient))
            {
                return;
            }
            psxServiceLink.Disconnect();
            psxServiceLink = null;
            foreach (Gonzo gonzo in GetLocallyProxiedPsx().Where(gonzo => gonzo.IsConnected))
            {
                PrematureDeathService.Instance.UnregisterDevice(gonzo);
                PrematureDeath(gonzo, PrematureDeathService.Instance.ShowPrematureDeathWarnings);
            }
        }

        /// <summary>
        /// A telemetry link that dropped is closed, and the processor shows its telemetry state
        /// again.
        /// </summary>
        public void ObserveTelemetryConnect()
        {
            foreach (ESP esp in GetConnectedESP())
            {
                var telemetry = esp.TelemetryCommunicator;
                if (telemetry != null && telemetry.IsConnected && !telemetry.ObserveConnect())
                {
                    telemetry.Disconnect();
                    BeginInvoke(new Action(esp.UpdateTelemetryGUIState));
                }
            }
        }

        /// <summary>
        /// A TCP connection is closed when a read would return at once with nothing to read.
        /// </summary>
        private static bool IsOpen(TcpClient client)
        {
            return client != null && client.Client != null && !(client.Client.Poll(0, SelectMode.SelectRead) && client.Client.Available == 0);
        }

        #endregion

        #region Parameter set recall

        private ParameterSet pSetInRecall;

        /// <summary>
        /// Whether a parameter set is being recalled (its values are being written back).
        /// </summary>
        public bool PSetInRecall()
        {
            return pSetInRecall != null;
        }

        public ParameterSet GetPSetInRecall()
        {
            return pSetInRecall;
        }

        #endregion

        #region USB and firmware

        /// <summary>
        /// A device whose panel lock is on refuses work over USB.
        /// </summary>
        public void CheckUSBLockout(Gonzo gonzo)
        {
            if (!gonzo.IsConnected)
            {
                gonzo.Connect();
            }
            ESPMiscInfo info = gonzo.ReceiveMiscInfo();
            if (info != null && info.PanelLockEnabled)
            {
                throw new UsbLockoutException(gonzo.LabelString + ": the front panel is locked.");
            }
        }

        /// <summary>
        /// Whether the device reports that it runs its recovery firmware.
        /// </summary>
        public bool CorruptedFW(NetworkNode device)
        {
            if (!device.IsConnected)
            {
                device.ConnectIndirect();
            }
            return device.CorruptedFW();
        }

        public void SendFWChunk(NetworkNode device, string data)
        {
            device.SendFWChunk(data);
        }

        public string SendFWChecksum(NetworkNode device, string checksum)
        {
            return device.SendFWChecksum(checksum);
        }

        public string SendFWProcess(NetworkNode device, string command, ProgressBarWindow progressBar, double startingValue, double increment)
        {
            return device.SendFWProcess(command, progressBar as IProgress, startingValue, increment);
        }

        /// <summary>
        /// Sends this program's speaker EQ file to the device; false when it failed.
        /// </summary>
        public bool UploadEQPresetFile(NetworkNode device, ProgressBarWindow progressBar)
        {
            progressBar?.SetLabel("Sending EQ Preset File to " + device.LabelString);
            bool succeeded = false;
            // The file goes over the device's command link (as the hardware manager sends it), not the indirect one.
            bool openedHere = !device.IsConnected && device.Connect();
            SendConnected(device, () =>
            {
                device.SendEQPresetFileReq(Global.PROG_DATA_SPEAKERS_FILE);
                device.EQPresetVersion = ProjectConfiguration.SpeakersInfo.Version;
                if (device is Gonzo gonzo)
                {
                    gonzo.NeedsEQUpdate = false;
                }
                succeeded = true;
            }, true);
            if (openedHere && device.IsConnected)
            {
                device.Disconnect();
            }
            return succeeded;
        }

        /// <summary>
        /// The network interface changed: the PowerShare-X devices are found again on it.
        /// </summary>
        public void ResetPsxDiscoveryDevices()
        {
            PsxDeviceNames = null;
            PsxDanteFwVers.Clear();
            PsxNetworkStatuses = null;
            DiscoveredPsxDevices = Scanner.Instance.DiscoverPSX();
        }

        #endregion

        #region PowerShare-X proxy hosts

        /// <summary>
        /// Each PowerShare-X device gets the host of its proxy: the given processor (the main one
        /// when none is given) while it can take another, else this PC unless the proxies run on
        /// devices only; in PC-only mode always this PC. False when a device is left without a
        /// host.
        /// </summary>
        public bool AssignPSXProxyHost(ESP proxyEsp, bool showMessage)
        {
            proxyEsp = proxyEsp ?? GetAbstractNodes<ESP>().FirstOrDefault(esp => esp.IsMainESP);
            proxyEsp?.AssignedPSXProxyLists.Clear();
            var unassigned = new List<Gonzo>();
            foreach (Gonzo gonzo in GetAbstractNodes<Gonzo>().Where(gonzo => gonzo.IsPowerShareX))
            {
                if (PsxProxy != PSXProxyType.PCProxyOnly && proxyEsp != null && proxyEsp.CanAssignedPSXProxy())
                {
                    gonzo.ProxyHost = proxyEsp.IPAddress;
                    proxyEsp.AssignedPSXProxyLists.Add(gonzo);
                }
                else if (PsxProxy != PSXProxyType.DeviceProxyOnly)
                {
                    gonzo.ProxyHost = LocalProxyHost;
                }
                else
                {
                    gonzo.ProxyHost = string.Empty;
                    unassigned.Add(gonzo);
                }
            }
            if (showMessage && unassigned.Count > 0)
            {
                MessageBox.Show(this, "No processor can run the PSXProxy of:\n\n" + string.Join("\n", unassigned.Select(gonzo => gonzo.LabelString + " (" + gonzo.IPAddress + ")")),
                    "PSXProxy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return unassigned.Count == 0;
        }

        /// <summary>
        /// After a project is read: every PowerShare-X device has a valid proxy host (the main
        /// processor or this PC).
        /// </summary>
        public bool CheckRTCDevicePSXProxyValidESP(bool showMessage)
        {
            return AssignPSXProxyHost(null, showMessage);
        }

        #endregion

        #region Netlist and programming helpers

        /// <summary>
        /// Forgets the programming checks of the control panels and panel objects, so the next
        /// serialization asks them again for dsp.
        /// </summary>
        public void ResetDeviceUnderTest(NetworkNode dsp)
        {
            foreach (Technic technic in GetAbstractNodes<Technic>())
            {
                technic.InitDUT();
            }
            foreach (Ccxd ccxd in GetAbstractNodes<Ccxd>())
            {
                ccxd.InitDUT();
            }
            foreach (Duplo duplo in GetAbstractNodes<Duplo>())
            {
                duplo.InitDUT();
            }
            foreach (PanelObjects.PanelObject panelObject in ProjectParamSets.Cast<PanelObjects.PanelObject>().Concat(ProjectGroups.Cast<PanelObjects.PanelObject>()).Concat(ProjectTimers.Cast<PanelObjects.PanelObject>()))
            {
                panelObject.ResetDUT();
            }
        }

        /// <summary>
        /// The parameter sets read their control panels from their links when asked
        /// (ParameterSet.CcList), so nothing needs gathering before a device's programming is
        /// written.
        /// </summary>
        public void PopulatePsetCcLists()
        {
        }

        /// <summary>
        /// The control panels of the parameter sets whose programming reaches dsp are marked as in
        /// its snapshot programming.
        /// </summary>
        public void PopulatePsetCcListDutInSnapshotProgramming(NetworkNode dsp)
        {
            foreach (ParameterSet pset in ProjectParamSets.Where(pset => pset.HasRemote() && pset.ProgrammingIncludesDSP(dsp)))
            {
                foreach (AbstractNode cc in pset.CcList)
                {
                    if (cc is Technic technic)
                    {
                        technic.DUTInSnapshotProgramming = true;
                    }
                    else if (cc is Ccxd ccxd)
                    {
                        ccxd.DUTInSnapshotProgramming = true;
                    }
                }
            }
        }

        /// <summary>
        /// Each device lists the CC-16 panels attached to it, and among them those that no
        /// parameter set carries programming for (the device then holds what they recall).
        /// </summary>
        public void PopulateDeviceCc16Lists()
        {
            List<Technic> technics = GetAbstractNodes<Technic>();
            HashSet<AbstractNode> programmed = new HashSet<AbstractNode>(ProjectParamSets.SelectMany(pset => pset.CcsWithDspProgramming));
            foreach (NetworkNode device in GetAbstractNodes<NetworkNode>())
            {
                device.attachedCC16s = technics.Where(technic => technic.OwnerDSP == device).ToList();
                device.attachedOrphanedCC16s = device.attachedCC16s.Where(technic => !programmed.Contains(technic)).ToList();
            }
        }

        /// <summary>
        /// Sends a group's changed value to each connected device whose programming holds the
        /// group, as "GROUPn=value;".
        /// </summary>
        public void SendGroupParameter(CreatorProperty property)
        {
            Group group = property?.OwnerObject as Group;
            if (!IsOnline || group == null)
            {
                return;
            }
            string line = group.SerializeNetList() + "=" + group.SerializePropertyValueToNetList(property, property.GetValue()) + ";";
            foreach (NetworkNode dsp in GetConnectedDSP().Where(dsp => dsp.IsMainESP || group.ProgrammingIncludesDSP(dsp)))
            {
                try
                {
                    dsp.SendModuleParameterReq(line);
                }
                catch (Exception e)
                {
                    DeviceConnectExceptionReport(e, true);
                }
            }
        }

        /// <summary>
        /// The unmatched devices in the order they are offered for a scanned one: by node number.
        /// </summary>
        public static AbstractNode[] GetOrderedDsPs(AbstractNode[] devices)
        {
            AbstractNode[] ordered = (AbstractNode[])devices.Clone();
            Array.Sort(ordered, Comparators.NodeNumber);
            return ordered;
        }

        /// <summary>
        /// Puts a device's blocks back to the values of their definitions (the state the device
        /// leaves the factory with).
        /// </summary>
        public void LoadFactoryConfig(VersionedNetworkDevice device)
        {
            if (device is NetworkNode dsp)
            {
                foreach (AbstractNode module in dsp.GetAllModuleNodes())
                {
                    module.ClearPropertyUseToDefault();
                }
            }
        }

        /// <summary>
        /// A digital card chosen before the amplifier was brought up is put in now.
        /// </summary>
        public void doDigitalCardMods(Gonzo gonzo)
        {
            gonzo.GetProperty(NetworkNode.PROP_DIGITAL_CARD).SetValue(gonzo.CardTypeAfterBringUp);
        }

        #endregion

        #region FIR coefficients and locks

        /// <summary>
        /// The coefficients as the tap values property keeps them: each one a 32-bit float in eight
        /// hexadecimal digits (big-endian), one after another, e.g. 1.0 gives "3F800000".
        /// </summary>
        public string ConvertAllCoeffData(double[] coefficients)
        {
            var text = new System.Text.StringBuilder(coefficients.Length * 8);
            foreach (double coefficient in coefficients)
            {
                byte[] bytes = BitConverter.GetBytes((float)coefficient);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(bytes);
                }
                text.Append(BitConverter.ToString(bytes).Replace("-", string.Empty));
            }
            return text.ToString();
        }

        /// <summary>
        /// The coefficients of ConvertAllCoeffData's text as decimal numbers; null when the text
        /// is not such a text.
        /// </summary>
        public string[] DecodeAllCoeffData(string data)
        {
            if (string.IsNullOrEmpty(data) || data.Length % 8 != 0)
            {
                return null;
            }
            var coefficients = new string[data.Length / 8];
            for (int i = 0; i < coefficients.Length; i++)
            {
                uint bits;
                if (!uint.TryParse(data.Substring(i * 8, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bits))
                {
                    return null;
                }
                coefficients[i] = BitConverter.ToSingle(BitConverter.GetBytes(bits), 0).ToString("R", CultureInfo.InvariantCulture);
            }
            return coefficients;
        }

        /// <summary>
        /// Locks or unlocks the FIR block of the device's channel. Only an amplifier numbers its
        /// FIR blocks by channel (the chain digit of their node IDs, Gonzo.RemapNodeIDsForPSX); a
        /// processor's FIR blocks take the project's next IDs, whose digit names no channel, so
        /// each keeps its own lock.
        /// </summary>
        public void SetFIRLocks(NetworkNode dsp, int channel, bool isLocked)
        {
            if (!(dsp is Gonzo))
            {
                return;
            }
            foreach (FIR fir in dsp.GetAllModuleNodes().OfType<FIR>().Where(fir => fir.ChannelNo == channel))
            {
                if (!Equals(fir.GetPropertyValue(FIR.PROP_LOCK), isLocked))
                {
                    fir.SetPropertyValue(FIR.PROP_LOCK, isLocked);
                }
            }
        }

        #endregion

        #region CobraNet defaults

        /// <summary>
        /// The highest address of the device's subnet that no project device or CobraNet card has.
        /// </summary>
        public string GetCobraNetDefaultIpAddress(string deviceIpAddress, int gatewayMask)
        {
            var used = new HashSet<string>(getProjectAddresses());
            foreach (DigitalStream stream in GetAbstractNodes<DigitalStream>())
            {
                object address = stream.GetProperty("cobraNetIpAddress")?.GetValue();
                if (address != null)
                {
                    used.Add(address.ToString());
                }
            }
            for (long index = GatewayManager.Instance.GetNumUniqueAddressesPerSubnet(gatewayMask); index >= 1; index--)
            {
                string address = GatewayManager.Instance.GetIPAddressFromAddressIndex(gatewayMask, deviceIpAddress, (int)index);
                if (!used.Contains(address))
                {
                    return address;
                }
            }
            throw new SubnetNoVacancyTypeException("No free CobraNet address in the network of " + deviceIpAddress);
        }

        /// <summary>
        /// The lowest CobraNet bundle number that no other transmitter uses; 0 when all are taken.
        /// </summary>
        public int GetCobraNetTxDefaultBundle(TalkerStream tx)
        {
            var used = new HashSet<int>(GetAbstractNodes<TalkerStream>().Where(other => other != tx && other.GetProperty(DigitalStream.PROP_BUNDLE) != null)
                .Select(other => Convert.ToInt32(other[DigitalStream.PROP_BUNDLE], CultureInfo.InvariantCulture)));
            for (int bundle = 1; bundle <= 65279; bundle++)
            {
                if (!used.Contains(bundle))
                {
                    return bundle;
                }
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Closes the context menus open in the program's WPF windows, so a dialog can take the
        /// input. Runs on the WPF dispatcher.
        /// </summary>
        public static void ClearAnyOpenContextMenu()
        {
            foreach (System.Windows.Window window in System.Windows.Application.Current.Windows)
            {
                CloseContextMenus(window);
            }
        }

        private static void CloseContextMenus(System.Windows.DependencyObject element)
        {
            if (element is System.Windows.FrameworkElement frameworkElement && frameworkElement.ContextMenu != null && frameworkElement.ContextMenu.IsOpen)
            {
                frameworkElement.ContextMenu.IsOpen = false;
            }
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(element); i++)
            {
                CloseContextMenus(System.Windows.Media.VisualTreeHelper.GetChild(element, i));
            }
        }
    }
}
