/*
 * Represents a networked ceiling microphone as a graph node, whose settings are sent to the device
 * as nested JSON messages over UDP. Each message is built by CreateSimpleSSCMessage from a path of
 * member names and sent through SendOSCMessage. Property changes reach OnPropertyValueChanged, and
 * Respond then either sends the matching message or drops it, depending on the IDE's online state
 * and on Connected. An offline connection attempt pings the control IP and checks that the device
 * reports that IP. It then sets Connected, starts a loop that polls the input peak level into
 * SignalLevel1, and optionally rejects a control IP already used by another node of this type.
 * Sends, the poll loop and the connection attempt share one lazily created UdpClient, which is
 * closed after each send while the node is not connected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Interop;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Net.UDP;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;
using Norvivex.Creator.Views;
using DateTime = System.DateTime;
using Enumerable = System.Linq.Enumerable;
using Environment = System.Environment;
using Extensions = Newtonsoft.Json.Linq.Extensions;
using IDEForm = Norvivex.Creator.General.IDEForm;
using JArray = Newtonsoft.Json.Linq.JArray;
using JObject = Newtonsoft.Json.Linq.JObject;
using JToken = Newtonsoft.Json.Linq.JToken;
using JValue = Newtonsoft.Json.Linq.JValue;
using MenuItem = System.Windows.Forms.MenuItem;
using MessageBox = System.Windows.Forms.MessageBox;
using StreamReader = System.IO.StreamReader;
using Task = System.Threading.Tasks.Task;
using WindowInteropHelper = System.Windows.Interop.WindowInteropHelper;

namespace Norvivex.Creator.Nodes
{
    [CanAddToProject]
    public sealed class SennTCC2 : SmartNode, DeviceEndpoint.ISerializeForDeviceEndpoint, IFiltersNodeText, DeviceEndpointGpo.IGPOWatcher
    {
        /// <summary>
        /// Names of the node's stored properties. OnPropertyValueChanged switches on these names to
        /// decide which device message to send.
        /// </summary>
        public const string PROP_CONNECTED = "offlineConnected";
        public const string PROP_DEVICE_MUTE = "deviceMute";
        public const string PROP_INPUT_GAIN1 = "inputGain1";
        public const string PROP_LED_BRIGHTNESS = "ledBrightness";
        public const string PROP_LED_MUTE_COLOR = "ledMuteColor";
        public const string PROP_LED_ON = "ledOn";
        public const string PROP_LED_UNMUTE_COLOR = "ledUnmuteColor";
        public const string PROP_ORIENTATION = "orientation";
        public const string PROP_SIGNAL_LEVEL1 = "signalLevel1";

        private const int IDENTIFICATION_DURATION = 5000;
        /// <summary>
        /// Port indices on the owning GPO endpoint. A link on index 0 drives MConnected and a link
        /// on index 1 drives SConnected, and both feed the LEDOn getter.
        /// </summary>
        private const int M_INDEX = 0;
        private const int S_INDEX = 1;
        /// <summary>
        /// Written as the value of a path when a reply is wanted. The reply is then read back at
        /// the same path, as in GetDanteIP, QueryForInterfaceIP and QueryForPeakInputLevel.
        /// </summary>
        private const string SSC_NULL = "null";
        private const string PROP_CONTROL_IP_PORT = "controlIpPort";

        /// <summary>
        /// Path of the input peak value. The poll loop uses it both to build the request and to
        /// find the value in the reply.
        /// </summary>
        private static readonly string[] SIGNAL_GAIN_SSC_PATH = new[] { "m", "in1", "peak" };

        /// <summary>
        /// Copy of the current source's token, taken before the poll task starts.
        /// QueryForPeakInputLevel reads it once at entry, so a later restart does not change the
        /// token of a loop already running.
        /// </summary>
        private CancellationToken _cancelPeakInputQueryToken;
        private CancellationTokenSource _cancelPeakInputQueryTokenSource = null;
        /// <summary>
        /// Set by ValidateControlIpIsUnique and cleared by the first successful connection check.
        /// Each IP change is therefore checked for duplicates at most once.
        /// </summary>
        private bool _doValidateControlIpIsUnique = false;
        private string _doValidateControlIpIsUnique_fallbackIP = null;
        private bool _noIdentifyResponse;
        private NodeWindow _myNodeWindow = null;
        /// <summary>
        /// Most recent connection attempt. New attempts are chained after it so that attempts never
        /// overlap.
        /// </summary>
        private Task _offlineConnectionAttempt;
        /// <summary>
        /// One socket shared by every send and by the poll loop. It is created on demand and kept
        /// open only while Connected is true.
        /// </summary>
        private UdpClient _udpListener;
        private bool isIdentifyActive = false;

        /// <summary>
        /// If an earlier attempt is still running, the new one is queued as its continuation;
        /// otherwise it starts on the thread pool. Two quick IP edits are thus probed in order
        /// rather than racing each other.
        /// </summary>
        private void AttemptOfflineConnect()
        {
            _offlineConnectionAttempt = _offlineConnectionAttempt != null && !_offlineConnectionAttempt.IsCompleted
                ? _offlineConnectionAttempt.ContinueWith(task => DoOfflineConnection())
                : Task.Run(() => DoOfflineConnection());
        }

        private string CreateBrightnessMessage(int value)
        {
            return CreateSimpleSSCMessage(new[] { "device", "led", "brightness" }, value);
        }

        private string CreateGainMessage(int value)
        {
            return CreateSimpleSSCMessage(new[] { "audio", "out2", "gain" }, value);
        }

        private string CreateGetDanteAddressMessage()
        {
            return CreateSimpleSSCMessage(new[] { "audio", "out2", "network", "ipv4", "ipaddr" }, SSC_NULL);
        }

        private string CreateIdentifyMessage(string on)
        {
            return CreateSimpleSSCMessage(new[] { "device", "identification", "visual" }, on);
        }

        private string CreateMuteColorMessage(string color)
        {
            return CreateSimpleSSCMessage(new[] { "device", "led", "mic_mute", "color" }, SSCString(ToSscColor(color)));
        }

        private string CreateMuteMessage(string on)
        {
            return CreateSimpleSSCMessage(new[] { "audio", "mute" }, on);
        }

        private string CreateOrientationMessage(int value)
        {
            return CreateSimpleSSCMessage(new[] { "beam", PROP_ORIENTATION, "offset" }, value);
        }

        /// <summary>
        /// Builds nested JSON by opening one object per token, writing the value, and then closing
        /// one brace per token. For example, ["audio","mute"] with "true" gives { "audio" : {
        /// "mute" : true}}. When paramCancel is set, the first object also carries "#" : { "cancel"
        /// : true } ahead of the first name. The value is written with ToString, so string values
        /// must already be quoted (see SSCString).
        /// </summary>
        private string CreateSimpleSSCMessage(IEnumerable<string> tokens, object value, bool paramCancel = false)
        {
            var parameters = CreateSSCMessageParams(paramCancel);
            var fragments = Enumerable.Concat(
                Enumerable.Select(Enumerable.Take(tokens, 1), x => CreateSSCTokenFragment(x, parameters)),
                Enumerable.Select(Enumerable.Skip(tokens, 1), x => CreateSSCTokenFragment(x, string.Empty)));

            // One closing brace per token, so the count of closing braces always matches the
            // number of objects opened above.
            var closeTags = Enumerable.Repeat("}", Enumerable.Count(tokens));
            var all = Enumerable.Concat(Enumerable.Concat(fragments, new[] { value.ToString() }), closeTags);
            var message = string.Join(string.Empty, all);
            return message;
        }

        private string CreateSSCMessageParams(bool cancel)
        {
            if (!cancel)
                return string.Empty;
            // Reached only when cancel is true. The SSCBool call therefore always yields "true"
            // here.
            return string.Format("\"#\" : {{ \"cancel\" : {0} }}", SSCBool(cancel));
        }

        private string CreateSSCTokenFragment(string x, string parameters)
        {
            // Adds a comma after the parameters only when there are any. Without parameters the
            // fragment is just { "name" : .
            return string.Format("{{ {0}{1}\"{2}\" : ", parameters, string.IsNullOrWhiteSpace(parameters) ? string.Empty : ", ", x);
        }

        private string CreateUnmuteColorMessage(string color)
        {
            return CreateSimpleSSCMessage(new[] { "device", "led", "mic_on", "color" }, SSCString(ToSscColor(color)));
        }

        private void DoNothing()
        {
        }

        /// <summary>
        /// Because of the short-circuit &amp;&amp;, the IP query is sent only when the ping
        /// succeeds. The uniqueness check runs with the same result, even when
        /// ResolveOfflineConnection has been deferred to the window thread and has not yet set
        /// Connected.
        /// </summary>
        private void DoOfflineConnection()
        {
            var pingSuccess = PingIP(IPAddress) && QueryForInterfaceIP(IPAddress);
            ResolveOfflineConnection(pingSuccess);
            DoValidateControlIpIsUnique(pingSuccess);
        }

        /// <summary>
        /// Looks for other nodes of this type with the same IPAddress, comparing the strings
        /// exactly. On any match it lists their labels in a message and restores the IP held before
        /// the edit. Nothing is checked when the device could not be reached.
        /// </summary>
        private void DoValidateControlIpIsUnique(bool controlIpIsValid)
        {
            if (controlIpIsValid && _doValidateControlIpIsUnique)
            {
                // Cleared before the search, so a conflict found here is not checked again by
                // later attempts.
                _doValidateControlIpIsUnique = false;

                var other = Enumerable.Where(IDEForm.Instance.GetAbstractNodes<SennTCC2>(), x => x != this && x.IPAddress == IPAddress);
                var conflicts = Enumerable.ToArray(other);

                if (conflicts.Length > 0)
                {
                    var msg = string.Format("Control IP already assigned to these devices:{0}{1}{0}{0}The IP change failed.", Environment.NewLine, string.Join(Environment.NewLine, Enumerable.Select(conflicts, x => x.LabelString)));
                    ShowMessage(msg);
                    IPAddress = _doValidateControlIpIsUnique_fallbackIP;
                }
            }
        }

        // Get an IP that we can reach, as opposed to one that's only available from within the device's DSP network.
        private bool GetDanteIP()
        {
            // Get device Dante address.
            var danteIpRaw = SendOSCMessage(IPAddress, IPPort, CreateGetDanteAddressMessage());

            try
            {
                // Any failure counts as unreachable: an unparsable or empty reply, or a missing
                // member on the path, lands in the catch. The address member is read as a list of
                // strings, and the first one that answers a ping ends the search.
                var danteIP = JObject.Parse(danteIpRaw);
                var addresses = Enumerable.Select(Extensions.Values(danteIP["audio"]["out2"]["network"]["ipv4"]["ipaddr"]), x => Extensions.Value<string>(x));
                foreach (var danteAddress in addresses)
                {
                    // See if we can access device via Dante.
                    if (PingIP(danteAddress))
                        return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // Find path to the application in the Program Files (x86) directory of each ready drive.
        private static string GetProgramFilesPath(string appPath)
        {
            // For each ready drive this forms <root>\Program Files (x86)\<appPath>, so C:\ gives
            // C:\Program Files (x86)\<appPath>. The first candidate that exists as a file is
            // returned, and null is returned when none exists.
            var candidates = Enumerable.Select(Enumerable.Where(DriveInfo.GetDrives(), x => x.IsReady), x => System.IO.Path.Combine(x.RootDirectory.FullName, "Program Files (x86)", appPath));

            var appFolder = Enumerable.FirstOrDefault(Enumerable.Where(candidates, x => File.Exists(x)));

            return appFolder;
        }

        /// <summary>
        /// Sends the current IsIdentifyActive state as true or false, which switches the device's
        /// visual identification on or off.
        /// </summary>
        private void IdentifyResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateIdentifyMessage(SSCBool(IsIdentifyActive)));
        }

        /// <summary>
        /// True only when the port belongs to this GPO endpoint and sits at the M index. A null
        /// port never matches.
        /// </summary>
        private static bool IsMPort(NodePort port, DeviceEndpointGpo gpo)
        {
            return port != null && port.ParentNode == gpo && port.Index == M_INDEX;
        }

        private bool IsOnline
        {
            // The IDE-wide online state, which differs from Connected (this node's own
            // reachability). Respond checks this first.
            get { return IDEForm.Instance.IsOnline; }
        }

        private static bool IsSPort(NodePort port, DeviceEndpointGpo gpo)
        {
            return port != null && port.ParentNode == gpo && port.Index == S_INDEX;
        }

        /// <summary>
        /// Connect fixes the remote address and port for the socket, and the 100 ms receive timeout
        /// bounds each read. System.Net.IPAddress.Parse throws on a malformed address, so callers
        /// need IPAddress to hold a valid IP.
        /// </summary>
        private void LazilyCreateUdpListener()
        {
            if (_udpListener == null)
            {
                _udpListener = new UdpClient();
                _udpListener.Connect(System.Net.IPAddress.Parse(IPAddress), IPPort);
                _udpListener.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 100);
            }
        }

        /// <summary>
        /// Always stops any running poll loop first, so at most one loop is active. A new loop
        /// starts only if the node is Connected and startListening is true; passing false just
        /// stops polling.
        /// </summary>
        private void ListenForPeakInputChanges(bool startListening)
        {
            // Cancel any in progress listens.
            if (_cancelPeakInputQueryTokenSource != null)
            {
                _cancelPeakInputQueryTokenSource.Cancel();
                _cancelPeakInputQueryTokenSource.Dispose();
                _cancelPeakInputQueryTokenSource = null;
            }

            // Checked after the cancel, so a node that is no longer connected still has its old
            // loop stopped.
            if (!Connected)
                return;

            if (startListening)
            {
                _cancelPeakInputQueryTokenSource = new CancellationTokenSource();
                _cancelPeakInputQueryToken = _cancelPeakInputQueryTokenSource.Token;
                LazilyCreateUdpListener();
                Task.Run(new Action(QueryForPeakInputLevel), _cancelPeakInputQueryToken);
            }
        }

        /// <summary>
        /// The Offline and Online variants of each setting send the same message to the control IP.
        /// Respond chooses between them according to the IDE's online state.
        /// </summary>
        private void OfflineBrightnessResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateBrightnessMessage(LEDBrightness));
        }

        private void OnlineBrightnessResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateBrightnessMessage(LEDBrightness));
        }

        private void OfflineGainResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateGainMessage((int)InputGain1));
        }

        private void OnlineGainResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateGainMessage((int)InputGain1));
        }

        private void OfflineMuteColorResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateMuteColorMessage(LEDMuteColor.ToString()));
        }

        private void OnlineMuteColorResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateMuteColorMessage(LEDMuteColor.ToString()));
        }

        private void OfflineMuteResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateMuteMessage(SSCBool(Mute)));
        }

        private void OnlineMuteResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateMuteMessage(SSCBool(Mute)));
        }

        private void OfflineOrientationResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateOrientationMessage(Orientation));
        }

        private void OnlineOrientationResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateOrientationMessage(Orientation));
        }

        private void OfflineUnmuteColorResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateUnmuteColorMessage(LEDUnmuteColor.ToString()));
        }

        private void OnlineUnmuteColorResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateUnmuteColorMessage(LEDUnmuteColor.ToString()));
        }

        private void OnBrightnessChanged()
        {
            Respond(OnlineBrightnessResponse, OfflineBrightnessResponse);
        }

        private void OnGainChanged()
        {
            Respond(OnlineGainResponse, OfflineGainResponse);
        }

        private void OnIdentifyClicked()
        {
            Respond(IdentifyResponse, IdentifyResponse);
        }

        private void OnLEDOnChanged()
        {
            Respond(OnlineLedOnResponse, OfflineLedOnResponse);
        }

        /// <summary>
        /// With LED off, brightness 0 is sent instead of a separate on/off value, so LEDBrightness
        /// is kept for the next time the LED turns on. LEDOn includes the GPO link state.
        /// </summary>
        private void OfflineLedOnResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateBrightnessMessage(LEDOn ? LEDBrightness : 0));
        }

        private void OnlineLedOnResponse()
        {
            SendOSCMessage(IPAddress, IPPort, CreateBrightnessMessage(LEDOn ? LEDBrightness : 0));
        }

        private void OnMuteClicked()
        {
            Respond(OnlineMuteResponse, OfflineMuteResponse);
        }

        private void OnMuteColorChanged()
        {
            Respond(OnlineMuteColorResponse, OfflineMuteColorResponse);
        }

        /// <summary>
        /// Clears the cached window so that the next CreateNodeWindow call builds a fresh one.
        /// </summary>
        private void OnNodeWindowClosed(object sender, EventArgs args)
        {
            _myNodeWindow.Closed -= OnNodeWindowClosed;
            _myNodeWindow = null;
        }

        private void OnOrientationChanged()
        {
            Respond(OnlineOrientationResponse, OfflineOrientationResponse);
        }

        /// <summary>
        /// Looks for the control application's tray executable under Program Files (x86) on each
        /// ready drive and starts it from its own folder. It then opens a local web page with the
        /// shell. A failure to start either one is reported in a message box.
        /// </summary>
        private void OnRunWebTool(object sender, EventArgs args)
        {
            // Find Sennheiser control center.
            try
            {
                var scc = GetProgramFilesPath("Sennheiser/Sennheiser Control Cockpit/ControlCockpit.Application.SystemTray.exe");
                if (scc == null)
                {
                    MessageBox.Show("Unable to find Sennheiser Control Cockpit.");
                    return;
                }

                var p = new Process()
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = scc,
                        WorkingDirectory = System.IO.Path.GetDirectoryName(scc),
                    }
                };
                p.Start();
                // Blocks the calling thread for one second, giving the started application time to
                // begin before the web page is opened.
                System.Threading.Thread.Sleep(1000);

                // Launch web view.
                Process.Start("http://localhost:8181");
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to launch Sennheiser Control Cockpit.");
            }
        }

        private void OnUnmuteColorChanged()
        {
            Respond(OnlineUnmuteColorResponse, OfflineUnmuteColorResponse);
        }

        /// <summary>
        /// The list given to subscribe is the peak path message wrapped in brackets, [{ "m" : {
        /// "in1" : { "peak" : null}}}]. With cancel true, the outer message also carries the cancel
        /// parameter on its first object.
        /// </summary>
        private void PeakInputSubscription(bool cancel)
        {
            var signalGainPath = "[" + CreateSimpleSSCMessage(SIGNAL_GAIN_SSC_PATH, SSC_NULL) + "]";
            var jsubscribe = CreateSimpleSSCMessage(new[] { "osc", "state", "subscribe" }, signalGainPath, cancel);
            SendOSCMessage(IPAddress, IPPort, jsubscribe);
        }

        // Ping target IP.
        private static bool PingIP(string ip)
        {
            // Invalid IP text returns false without sending a ping. Otherwise a reply is accepted
            // only with status Success.
            if(!Utility.IsValidIpAddressFormat(ip))
                return false;

            var pingSender = new Ping();
            var reply = pingSender.Send(ip);
            return reply != null && reply.Status == IPStatus.Success;
        }

        // Validate device is accessible at SSC control IP address, not just Dante network IP.
        private bool QueryForInterfaceIP(string ip)
        {
            // Asks the device for its own interface addresses and succeeds only if ip is among the
            // string values in that list. An empty or whitespace reply, or a reply without the
            // list, gives false.
            var tokens = new[] { "device", "network", "ipv4", "ipaddr" };
            var jaddr = SendOSCMessage(IPAddress, IPPort, CreateSimpleSSCMessage(tokens, SSC_NULL));
            if (string.IsNullOrWhiteSpace(jaddr))
                return false;

            var json = JObject.Parse(jaddr);
            var ipArray = GetSubobject<JArray>(json, tokens);
            return ipArray != null && ipArray.Values<JValue>().FirstOrDefault(x => x.Value as string == ip) != null;
        }

        /// <summary>
        /// Polls the peak value about every 100 ms until cancelled or until the socket field is
        /// cleared. The loop ends after 100 failures in a row, and any successful pass resets that
        /// count to zero.
        /// </summary>
        private void QueryForPeakInputLevel()
        {
            var token = _cancelPeakInputQueryToken;
            // Returns at once if listening was stopped between the task being queued and it
            // starting.
            if (_cancelPeakInputQueryTokenSource == null || _udpListener == null)
                return;

            var errorCount = 0u;

            while (_udpListener != null && !token.IsCancellationRequested)
            {
                try
                {
                    var ep = _udpListener.Client.LocalEndPoint;

                    var result = GetSubobject<JValue>(JObject.Parse(SignalGainQuery()), SIGNAL_GAIN_SSC_PATH);
                    if (result != null)
                    {
                        // Normalized as (dB + 90) / 90. So -90 gives 0.0, -45 gives 0.5 and 0
                        // gives 1.0; values outside -90..0 fall outside 0..1.
                        double density_db = (long)result.Value;
                        // Naively assume a -90 to 0 level gain density, store normalized to 0.0 to 1.0.
                        SafeSetSignalLevel1((density_db - -90d) / 90d);
                    }

                    Task.Delay(100).Wait();
                    errorCount = 0;
                }
                catch (Exception)
                {
                    if (100u <= ++errorCount)
                        break;
                }
            }
        }

        /// <summary>
        /// Closes and forgets the shared socket. The next send or poll start creates a new one
        /// through LazilyCreateUdpListener.
        /// </summary>
        private void ReleaseUdpListener()
        {
            if (_udpListener != null)
            {
                _udpListener.Close();
                _udpListener = null;
            }
        }

        /// <summary>
        /// When a node window exists, Connected is set on that window's dispatcher thread.
        /// Otherwise it is set on whichever thread calls this. Peak polling starts only on success.
        /// </summary>
        private void ResolveOfflineConnection(bool isValid)
        {
            // Window events are done on window dispatch thread. Do this secondary async dispatch to keep window event state safe and controlled.
            if (_myNodeWindow != null && !_myNodeWindow.Dispatcher.CheckAccess())
            {
                _myNodeWindow.Dispatcher.BeginInvoke(new Action<bool>(ResolveOfflineConnection), isValid);
                return;
            }

            Connected = isValid;
            if (Connected)
                ListenForPeakInputChanges(Connected);
        }

        /// <summary>
        /// Sends nothing while _noIdentifyResponse is set. When the IDE is online the online action
        /// runs. When offline, the offline action runs only if this node is Connected, and
        /// otherwise the change stays local.
        /// </summary>
        private void Respond(Action ifOnline, Action ifOffline)
        {
            if (_noIdentifyResponse)
                return;

            if (IsOnline)
                ifOnline();
            else if (Connected)
                ifOffline();
        }

        /// <summary>
        /// Marshals to the IDE form's thread when needed, so the property change and its events are
        /// raised there.
        /// </summary>
        private void SafeSetSignalLevel1(double newValue)
        {
            // SetPropertyValue fires CreatorPropertyChange events on main IDE thread, so make sure we're doing that.
            if (IDEForm.Instance.InvokeRequired)
            {
                IDEForm.Instance.BeginInvoke(new Action<double>(SafeSetSignalLevel1), newValue);
                return;
            }

            SignalLevel1 = newValue;
        }

        /// <summary>
        /// Acts only when the value actually changes and the link has the M port of its owner at
        /// either end. It then re-sends the LED state, because LEDOn depends on MConnected.
        /// </summary>
        private void SetMIfChanged(DeviceEndpointGpo.PortLinkArgs args, bool newValue)
        {
            if (newValue != MConnected)
            {
                // Check events on M-port.
                if (IsMPort(args.FromPort, args.Owner) || IsMPort(args.ToPort, args.Owner))
                {
                    MConnected = newValue;
                    OnLEDOnChanged();
                }
            }
        }

        private void SetSIfChanged(DeviceEndpointGpo.PortLinkArgs args, bool newValue)
        {
            if (newValue != SConnected)
            {
                // Check events on S-port.
                if (IsSPort(args.FromPort, args.Owner) || IsSPort(args.ToPort, args.Owner))
                {
                    SConnected = newValue;
                    OnLEDOnChanged();
                }
            }
        }

        /// <summary>
        /// Encodes the message, sends it on the shared socket and returns the reply as a string.
        /// The finally block closes the socket whenever the node is not Connected, so offline
        /// probes never keep a socket open. The send still runs when a call throws. portIndex is
        /// passed through as the destination port, which callers fill with IPPort.
        /// </summary>
        private string SendOSCMessage(string projNetAddress, int portIndex, string message)
        {
            try
            {
                var messageBytes = CreatorUdpClient.Encode.GetBytes(message);

                LazilyCreateUdpListener();

                var response = UdpCommunicator.SendMessage(_udpListener, projNetAddress, messageBytes, true, -1, string.Empty, false, 100, portIndex, 0);

                return response;
            }
            finally
            {
                if (!Connected)
                    ReleaseUdpListener();
            }
        }

        /// <summary>
        /// Marshals to the IDE form's thread, because this is called from the background connection
        /// task.
        /// </summary>
        private void ShowMessage(string message)
        {
            if (IDEForm.Instance.InvokeRequired)
            {
                IDEForm.Instance.BeginInvoke(new Action<string>(ShowMessage), message);
                return;
            }

            MessageBox.Show(IDEForm.Instance, message);
        }

        private string SignalGainQuery()
        {
            var request = CreateSimpleSSCMessage(SIGNAL_GAIN_SSC_PATH, SSC_NULL);
            return SendOSCMessage(IPAddress, IPPort, request);
        }

        private static string SSCBool(bool value)
        {
            return value ? "true" : "false";
        }

        /// <summary>
        /// Wraps the text in double quotes so that it is written into the message as a JSON string.
        /// </summary>
        private static string SSCString(string value)
        {
            return string.Format("\"{0}\"", value);
        }

        /// <summary>
        /// Booleans use the helper's on/off text form, and every other value uses ToString.
        /// </summary>
        private string ToNetListValue(object val)
        {
            return val is bool ? Util.FileSerializableHelper.ToOF((bool)val) : val.ToString();
        }

        /// <summary>
        /// Underscores in enum names become spaces, so a member named A_B is written as "A B".
        /// DeserializePropertyValueFromNetList does the reverse.
        /// </summary>
        private static string ToSscColor(object val)
        {
            return val.ToString().Replace('_', ' ');
        }

        /// <summary>
        /// Succeeds only when some GetDanteIP address answers a ping and the control IP property
        /// also answers a ping.
        /// </summary>
        private bool TryDanteConnection()
        {
            if (!GetDanteIP())
                return false;
            return PingIP(GetPropertyValue(Prop_ControlIpAddress) as string);
        }

        /// <summary>
        /// Records the IP in use before the edit as the fallback. The actual duplicate check waits
        /// until the connection attempt has reached the device.
        /// </summary>
        private void ValidateControlIpIsUnique(string oldIPAddress)
        {
            _doValidateControlIpIsUnique = true;
            _doValidateControlIpIsUnique_fallbackIP = oldIPAddress;

            AttemptOfflineConnect();
        }

        #region Base class overrides

        /// <summary>
        /// Only one window exists per node: it is reused until closed. Its owner is set to the IDE
        /// form's handle, and modeless keyboard interop lets this WPF window receive key input
        /// inside the Windows Forms application.
        /// </summary>
        protected override NodeWindow CreateNodeWindow()
        {
            if (_myNodeWindow != null)
                return _myNodeWindow;

            var model = new SennTCC2ViewModel(this);
            NodeViewModel = model;
            _myNodeWindow = new SennTCC2Window(model);
            _myNodeWindow.Closed += OnNodeWindowClosed;
            var helper = new WindowInteropHelper(_myNodeWindow);
            helper.Owner = IDEForm.Instance.Handle;
            ElementHost.EnableModelessKeyboardInterop(_myNodeWindow);
            return _myNodeWindow;
        }

        protected override string GetNetListTitle()
        {
            return "TCC2";
        }

        /// <summary>
        /// A connection attempt starts as soon as the node is initialized, so Connected and peak
        /// polling follow without user action.
        /// </summary>
        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();
            AttemptOfflineConnect();
        }

        /// <summary>
        /// The base handler runs first. Known setting names then send their device message through
        /// Respond, and every change, including ones not matched here, is passed to the view model
        /// so the window refreshes.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            var prop = args.Property;

            switch (prop.Name)
            {
                case SennTCC2.Prop_ControlIpAddress:
                    // OldValue is the address before the edit and becomes the fallback if the new
                    // address is a duplicate.
                    ValidateControlIpIsUnique((string)args.OldValue);
                    break;

                case PROP_INPUT_GAIN1:
                    OnGainChanged();
                    break;

                case PROP_DEVICE_MUTE:
                    OnMuteClicked();
                    break;

                case PROP_LED_BRIGHTNESS:
                    OnBrightnessChanged();
                    break;

                case PROP_LED_MUTE_COLOR:
                    OnMuteColorChanged();
                    break;

                case PROP_LED_ON:
                    OnLEDOnChanged();
                    break;

                case PROP_LED_UNMUTE_COLOR:
                    OnUnmuteColorChanged();
                    break;

                case PROP_ORIENTATION:
                    OnOrientationChanged();
                    break;
            }

            if (this.NodeViewModel != null)
                this.NodeViewModel.NotifyPropertyChanged(prop.Name);
        }

        #endregion

        #region Virtual member overrides

        public override bool AutoAssociateToDevice
        {
            get { return false; }
        }

        /// <summary>
        /// This node has no DeviceCommunicator; it talks to the device through its own UDP socket.
        /// The setter discards any value.
        /// </summary>
        public override Norvivex.Creator.Net.DeviceCommunicator Communicator
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Kept as a stored property rather than a field, so changes raise the usual property
        /// events and reach the view model.
        /// </summary>
        public bool Connected
        {
            get { return (bool)GetPropertyValue(PROP_CONNECTED); }
            private set { SetPropertyValue(PROP_CONNECTED, value); }
        }

        public override Norvivex.Creator.Net.DeviceCommunicator CreateCommunicator()
        {
            return null;
        }

        /// <summary>
        /// If the base class returns no menu, none is built. Otherwise a separator and the web tool
        /// entry are appended.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            var menu = base.CreateContextMenu(fromGraphView);

            if (menu != null)
            {
                menu.MenuItems.Add(MakeSeparator());

                var item = new IDE.Menus.MenuItemEx("Run web tool...", OnRunWebTool, Shortcut.None);
                menu.MenuItems.Add(item);
            }

            return menu;
        }

        /// <summary>
        /// Color values are parsed with spaces turned back into underscores. Null text becomes an
        /// empty string, and any text that does not parse returns null rather than a color.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            if (typeof(SennCustomColor) == property.PropertyType)
            {
                SennCustomColor color;
                if (!Enum.TryParse<SennCustomColor>((netListVal ?? string.Empty).Replace(' ', '_'), out color))
                    return null;
                return color;
            }

            return base.DeserializePropertyValueFromNetList(property, netListVal);
        }

        /// <summary>
        /// Each link event is offered to both checks. Each check ignores links that do not touch
        /// its own port, and ignores events that do not change its flag.
        /// </summary>
        void DeviceEndpointGpo.IGPOWatcher.OnPortLinkConnected(DeviceEndpointGpo.PortLinkArgs args)
        {

            SetMIfChanged(args, true);
            SetSIfChanged(args, true);
        }

        void DeviceEndpointGpo.IGPOWatcher.OnPortLinkRemoved(DeviceEndpointGpo.PortLinkArgs args)
        {
            SetMIfChanged(args, false);
            SetSIfChanged(args, false);
        }

        public override DeviceTypes DeviceType
        {
            get { return DeviceTypes.SenTCC2;  }
            protected set { }
        }

        public override void Dispose()
        {
            ReleaseUdpListener();
            base.Dispose();
        }

        /// <summary>
        /// The endpoint's stored transmit subscriptions are passed to
        /// DanteNetworkManager.BuildSubscribeList.
        /// </summary>
        public override string GetTxSubscribeList(DeviceEndpoint endpoint)
        {
            return DanteNetworkManager.BuildSubscribeList(endpoint.StoredTxSubsList);
        }

        public override IEnumerable<string> GetDeviceEndpointPropertyNames()
        {
            return new[] { PROP_DEVICE_MUTE, PROP_INPUT_GAIN1, PROP_LED_ON, PROP_LED_BRIGHTNESS, PROP_LED_MUTE_COLOR, PROP_LED_UNMUTE_COLOR };
        }

        public override IEnumerable<string> GetErrors(bool fromGoOnline)
        {
            return MakeErrors(fromGoOnline, this, this.Connected);
        }

        #endregion

        /// <summary>
        /// Each set sends the identify message, even when the value is unchanged.
        /// </summary>
        public bool IsIdentifyActive
        {
            get { return this.isIdentifyActive; }
            set
            {
                this.isIdentifyActive = value;
                this.OnIdentifyClicked();
            }
        }

        string IFiltersNodeText.IndexDelimiterChar
        {
            get { return "-"; }
        }

        /// <summary>
        /// If the name standardizes to empty or whitespace, a unique label built from the title
        /// plus "-1" is used instead.
        /// </summary>
        string IFiltersNodeText.Standardize(string text)
        {
            string str = DanteStandards.Standardize(text);
            if (string.IsNullOrWhiteSpace(str))
                str = GetUniqueLabelText(IDEForm.Instance.ProjectView.GraphDoc, this.TitleString + "-1", 1);
            return str;
        }

        /// <summary>
        /// An empty string means the name is valid; any other return is the error text to show.
        /// </summary>
        string IFiltersNodeText.Validate(string newText)
        {
            if (!DanteStandards.IsValidDeviceName(newText))
                return string.Format("'{0}' is not a valid Dante device name.", newText);
            else
                return string.Empty;
        }

        public double InputGain1
        {
            get { return (double)GetPropertyValue(PROP_INPUT_GAIN1); }
            set { SetPropertyValue(PROP_INPUT_GAIN1, value); }
        }

        /// <summary>
        /// Read from the stored control port property. Assignments are ignored.
        /// </summary>
        public override int IPPort
        {
            get { return (int)GetPropertyValue(PROP_CONTROL_IP_PORT); }
            set { }
        }

        public int LEDBrightness
        {
            get { return (int)GetPropertyValue(PROP_LED_BRIGHTNESS); }
            set { SetPropertyValue(PROP_LED_BRIGHTNESS, value); }
        }

        public SennCustomColor LEDMuteColor
        {
            get { return (SennCustomColor)GetPropertyValue(PROP_LED_MUTE_COLOR); }
            set { SetPropertyValue(PROP_LED_MUTE_COLOR, value); }
        }

        /// <summary>
        /// By operator precedence this is (MConnected &amp;&amp; !SConnected) || stored value. A
        /// link on M without S forces the LED on; otherwise the stored LEDOn setting decides.
        /// </summary>
        public bool LEDOn
        {
            get { return MConnected && !SConnected || (bool)GetPropertyValue(PROP_LED_ON); }
            set { SetPropertyValue(PROP_LED_ON, value); }
        }

        public SennCustomColor LEDUnmuteColor
        {
            get { return (SennCustomColor)GetPropertyValue(PROP_LED_UNMUTE_COLOR); }
            set { SetPropertyValue(PROP_LED_UNMUTE_COLOR, value); }
        }

        /// <summary>
        /// Returns a warning only when the check comes from going online and the device is not
        /// connected, and an empty array in every other case.
        /// </summary>
        public static IEnumerable<string> MakeErrors(bool fromGoOnline, AbstractNode host, bool connected)
        {
            return fromGoOnline && !connected ? new[] { string.Format("Warning:  ({0}) {1} - Control IP not set.  Device will not function correctly while online.", host.TitleString, host.LabelString) } : Global.EMPTY_STRING_ARRAY;
        }

        public bool MConnected { get; set; }

        public bool Mute
        {
            get { return (bool)GetPropertyValue(PROP_DEVICE_MUTE); }
            set { SetPropertyValue(PROP_DEVICE_MUTE, value); }
        }

        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);
        }

        public int Orientation
        {
            get { return (int)GetPropertyValue(PROP_ORIENTATION); }
            set { SetPropertyValue(PROP_ORIENTATION, value); }
        }

        public bool SConnected { get; set; }

        /// <summary>
        /// Sends nothing while the IDE is offline, and never sends the signal level, which is only
        /// read from the device. Other properties go as a module parameter request to the first
        /// main ESP.
        /// </summary>
        public override void SendPropertyParameterToDevice(CreatorProperty property)
        {
            if (!IsOnline)
                return;

            if (property.Name != PROP_SIGNAL_LEVEL1)
            {
                var esp = IDEForm.Instance.GetMainESP().FirstOrDefault();
                IDEForm.Instance.SendModuleParameterReq(esp, property);
            }
        }

        /// <summary>
        /// Produces "&lt;net list ID&gt;&gt;&lt;NetListIndex1&gt;=&lt;value&gt;". A null property
        /// yields an empty string.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (property == null)
                return string.Empty;

            return string.Format("{0}>{1}={2}",
                GetNetListID(),
                property.NetListIndex1,
                SerializePropertyValueToNetList(property, val));
        }

        /// <summary>
        /// For a DeviceEndpoint context this writes one definition holding the node ID, label,
        /// control IP and seven values in a fixed order: mute, gain, mute color, unmute color,
        /// brightness, orientation and LED on. The LED value uses the LEDOn getter, so GPO links
        /// are included. Other contexts use the base format.
        /// </summary>
        public override string SerializeNetListFor(LogicModuleNode context, CreatorPropertyCollection properties)
        {
            if (!(context is DeviceEndpoint))
                return base.SerializeNetListFor(context, properties);

            return string.Format("TCC2{0}{{\"{1}\"}}({0})=SENNHEISERMIC{{TCC2{0}}}:{{\"{2}\",{3},{4},{5},{6},{7},{8},{9}}}",
                NodeID,
                LabelString,
                IPAddress,
                SerializePropertyValueToNetList(GetProperty(PROP_DEVICE_MUTE)),
                SerializePropertyValueToNetList(GetProperty(PROP_INPUT_GAIN1)),
                SerializePropertyValueToNetList(GetProperty(PROP_LED_MUTE_COLOR)),
                SerializePropertyValueToNetList(GetProperty(PROP_LED_UNMUTE_COLOR)),
                SerializePropertyValueToNetList(GetProperty(PROP_LED_BRIGHTNESS)),
                SerializePropertyValueToNetList(GetProperty(PROP_ORIENTATION)),
                SerializePropertyValueToNetList(GetProperty(PROP_LED_ON), LEDOn)
                );
        }

        /// <summary>
        /// Color enums are written through ToSscColor, and all other values use the base
        /// serialization.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (val is SennCustomColor)
                return ToSscColor(val);

            return base.SerializePropertyValueToNetList(property, val);
        }

        /// <summary>
        /// Holds the normalized peak level in the range 0.0 to 1.0 that QueryForPeakInputLevel
        /// writes through SafeSetSignalLevel1.
        /// </summary>
        public double SignalLevel1
        {
            get { return (double)GetPropertyValue(PROP_SIGNAL_LEVEL1); }
            set { SetPropertyValue(PROP_SIGNAL_LEVEL1, value); }
        }

        /// <summary>
        /// The value at the path of member names in an SSC reply (its nesting), or null when a
        /// member is missing or the value is of another kind.
        /// </summary>
        private static T GetSubobject<T>(JToken json, IEnumerable<string> path) where T : JToken
        {
            JToken token = json;
            foreach (string name in path)
            {
                // For example, the path m, in1, peak applied to {"m":{"in1":{"peak":-40}}} ends on
                // the value -40. If a level on the path is an array or a plain value instead of an
                // object, the walk stops with null.
                token = (token as JObject)?[name];
                if (token == null)
                    return null;
            }
            return token as T;
        }
    }
}
