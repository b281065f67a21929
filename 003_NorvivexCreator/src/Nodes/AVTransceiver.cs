/*
 * AVTransceiver is a networked encoder node. It links Camera nodes through its cameras property
 * and registers itself with AVDecoder nodes. It builds a netlist text from its own properties, its
 * parent DSP and its endpoint's embedded stream ports, and sends that text to the device. During a
 * network scan, InternalDeviceScanNetwork_PostConnect runs a fixed series of request/response
 * exchanges: handshake, compatibility, gateway info and encoder name. These fill in the firmware
 * version, network type, gateway, mask and label, and any exchange can throw when a required reply
 * is missing or reports an error. AVTransceiverListItem wraps one transceiver for list display and
 * forwards its label changes through a delegate.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Forms;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Also implements the can-link override so that only the cameras property accepts links from
    /// other objects.
    /// </summary>
    public class AVTransceiver : SmartNode, IDanteEndpoint, CreatorProperty.ICreatorPropertyCanLinkOverride
    {
        /// <summary>
        /// Property keys used with TryGetProperty, FindProperty and the indexer. They must equal
        /// the node's property names, because a failed lookup makes the setters below do nothing
        /// and leaves the netlist without that value.
        /// </summary>
        public static readonly string PROP_USB_NAME = "usbName";
        public static readonly string PROP_EDID_RESOLUTION = "edidResolution";
        public static readonly string PROP_CAMERAS = "cameras";
        public static readonly string PROP_SELECTED_CAMERA_INDEX = "selectedCameraIndex";
        public static readonly string PROP_SIGNAL_ACTIVE = "isSignalActive";
        public static readonly string PROP_MULTICAST_CHANNEL = "multicastChannel";

        /// <summary>
        /// Starts as "unknown" and is replaced only when ReceiveNetworkType parses a NETWORK_TYPE
        /// reply; GetDhcpDisplayConfiguration reports whatever value it holds.
        /// </summary>
        string NetworkType = "unknown";

        #region Constructor

        /// <summary>
        /// IsOnNetwork starts false, so UpdateTitleColor shows light gray while online until the
        /// flag is set. IPPort 10001 is also the port that ConnectForNetListUpload forces
        /// temporarily.
        /// </summary>
        public AVTransceiver() : base()
        {
            this.IsOnNetwork = false;
            AllowSetProperties = true;
            this.IPPort = 10001;
            this.IndirectPort = 9009;
        }
        #endregion Constructor

        public override void Dispose()
        {
            base.Dispose();
        }

#region Device Type

        /// <summary>
        /// Fixed device type; the setter discards any assigned value.
        /// </summary>
        public override Net.Define.DeviceTypes DeviceType
        {
            get { return Net.Define.DeviceTypes.EXUC; }
            protected set { }
        }

#endregion

#region Override Methods

        public override string GetToolTip(GoView view) { return "AVTransceiver tooltip"; }

        /// <summary>
        /// Builds a fresh node of the same NodeInfo and matches properties by name. Values are
        /// copied only where the new property allows copying, but remote owners (such as linked
        /// cameras) are re-added in every case, so links survive the copy. Returns null when
        /// CreateInstance fails.
        /// </summary>
        public override AbstractNode CreateCopyNode()
        {
            var parent = OwnerDSP;

            AbstractNode node = AbstractNode.CreateInstance(NodeInfo);
            if (node == null)
                return null;

            foreach (CreatorProperty property in Properties)
            {
                CreatorProperty newProp = node.GetProperty(property.Name);
                if (newProp != null)
                {
                    if (newProp.AllowCopy)
                        newProp.CopyFrom(property);

                    Norvivex.Creator.General.ICreatorObject[] remoteOwners = property.GetRemoteOwnerObjects();
                    if (remoteOwners.Length > 0)
                        newProp.AddRemoteObject(remoteOwners);
                }
            }

            return node;
        }

        /// <summary>
        /// Only the cameras property gets the removal handler, so dropping a camera link is what
        /// triggers the parameter-set cleanup below.
        /// </summary>
        protected override Properties.NodeProperty MakeProperty(CreatorPropertyInfo info)
        {
            Properties.NodeProperty prop = base.MakeProperty(info);
            if (prop.Name == AVTransceiver.PROP_CAMERAS)
            {
                prop.RemotePropertyRemoved += OnRemotePropertyRemoved;
            }

            return prop;
        }

        /// <summary>
        /// Removing a camera can leave a stored selected-camera index pointing past the end of the
        /// camera list. The handler scans every project parameter set for a selectedCameraIndex
        /// entry whose endpoint maps back to this node through SmartNodeEquivalent. It removes that
        /// endpoint from the set and shows one warning box per removal.
        /// </summary>
        private void OnRemotePropertyRemoved(object sender, PanelObjects.RemotePropertyEventArgs args)
        {
            Properties.NodeProperty node = (sender as Properties.NodeProperty);
            if (node.Name == AVTransceiver.PROP_CAMERAS)
            {
                var parameterSets = General.IDEForm.Instance.ProjectParamSets;
                foreach (var set in parameterSets)
                {
                    Properties.RemoteProperty[] props = set.GetRemoteProperties();
                    foreach (Properties.RemoteProperty remote in props)
                    {
                        if (remote.Name == AVTransceiver.PROP_SELECTED_CAMERA_INDEX)
                        {
                            DeviceEndpoint endpoint = remote.SrcProperty.OwnerNode as DeviceEndpoint;
                            if (endpoint != null && endpoint.SmartNodeEquivalent == this)
                            {
                                set.RemoveRemoteObject(endpoint);
                                string caption = "Updating Parameter Set";
                                MessageBoxButton okBtn = MessageBoxButton.OK;
                                MessageBoxImage exclamation = MessageBoxImage.Exclamation;
                                string msg = $"Removing '{endpoint.LabelString}' from '{set.LabelString}'. The selected camera index may no longer be valid.";
                                System.Windows.MessageBox.Show(msg, caption, okBtn, exclamation);
                            }
                        }
                    }
                }
            }
        }

        // before user changes the property for the object
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            base.OnBeforePropertyValueChange(sender, args);
            if (args == null || args.Cancel)
                return;
        }

        // when a property value for any object is changed.
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if (args == null)
                return;
        }

        #endregion Override Methods

        #region IDanteObject

        /// <summary>
        /// Assumes the node has at least one bottom port; the first one serves as the ESP port.
        /// </summary>
        public NodePort ESPPort
        {
            get
            {
                return BottomPorts[0];
            }
        }

        /// <summary>
        /// The node's editing form is an AVTransceiverForm bound to this instance.
        /// </summary>
        protected override AbstractForm CreateNodeForm()
        {
            return new AVTransceiverForm(this);
        }
        #endregion IDanteObject

        #region Public Transceiver-Specific Methods

        // Only method needed, as transceiver will auto-assign to first same-NetworkNode network
        public void CreateAssociation(ExpansionCards.ExpansionCard device)
        {
            return;
        }

        public void DeserializeSignalQuery(string netlist)
        {
            return;
        }

        public void OnGpioTimerTick()
        {
            return;
        }

        public void OnQueryTimerTick()
        {
            return;
        }

        public EndpointSignalInfo QueryEndpointsSignalLevel()
        {
            return null;
        }
#endregion

        /// <summary>
        /// The online argument is not used; UpdateTitleColor reads the IDE's own online state
        /// instead.
        /// </summary>
        public override void OnOnlineStateChange(bool online)
        {
            UpdateTitleColor();
        }

        public bool IsOnNetwork { get; set; }

        /// <summary>
        /// Three cases: offline gives the first fixed ARGB color, online and on the network gives
        /// the second, and online but not on the network gives light gray.
        /// </summary>
        private void UpdateTitleColor()
        {
            if (General.IDEForm.Instance.IsOnline)
            {
                if (IsOnNetwork)
                {
                    SetTitleBackgroundColor(Color.FromArgb(255, 221, 210, 51));
                }
                else
                {
                    SetTitleBackgroundColor(Color.LightGray);
                }
            }
            else
            {
                SetTitleBackgroundColor(Color.FromArgb(255, 193, 75, 75));
            }
        }

        public override bool ForceDantePropertiesSelectionForTimer { get { return true; }  }

        /// <summary>
        /// srcObj is not consulted; the decision depends only on the property name.
        /// </summary>
        bool CreatorProperty.ICreatorPropertyCanLinkOverride.CanLink(CreatorProperty prop, ICreatorObject srcObj)
        {
            return prop.Name.Equals(PROP_CAMERAS);
        }

        /// <summary>
        /// Cameras are linked as SNAPSHOT remote nodes; nothing happens if this node has no cameras
        /// property.
        /// </summary>
        public void AddCamera(Camera camera)
        {
            if (this.TryGetProperty(PROP_CAMERAS, out var prop))
            {
                prop.AddRemoteNode(camera, LinkType.SNAPSHOT);
            }
        }

        /// <summary>
        /// Links every Camera node the IDE returns, then asks every AVDecoder to add this
        /// transceiver, so both directions of association come from one call.
        /// </summary>
        public override void CreateAutomaticAssociation()
        {
            var matchedCameras = General.IDEForm.Instance.GetAbstractNodes<Camera>(-1);
            foreach (var camera in matchedCameras)
            {
                this.AddCamera(camera);
            }

            var matchedDecoders = General.IDEForm.Instance.GetAbstractNodes<AVDecoder>(-1);
            foreach (var decoder in matchedDecoders)
            {
                decoder.AddTransceiver(this);
            }
        }

        public override bool CanMoveAsTreeLeafNode { get { return true; } }

        #region Context Menu
        /// <summary>
        /// When called from the graph view, the Properties item takes its enabled state from the
        /// view; otherwise it comes from the node. Debug mode adds a separator and a netlist viewer
        /// item.
        /// </summary>
        public override System.Windows.Forms.ContextMenu CreateContextMenu(bool fromGraphView)
        {
            //No data is mapped to the view, so right clicking shouldn't give any options.
            if (View == null) return null;

            System.Windows.Forms.ContextMenu contextMenu = base.CreateContextMenu(fromGraphView);

            IDE.Menus.MenuItemEx menuItemProperties = new IDE.Menus.MenuItemEx("Properties...",
                new EventHandler(OnSetProperties), System.Windows.Forms.Shortcut.None);
            contextMenu.MenuItems.Add(menuItemProperties);
            bool bEnabled = fromGraphView ? View.CanCommandSetProperties() : CanSetProperties();
            menuItemProperties.Enabled = bEnabled;
            if (General.AppMain.DebugMode)
            {
                IDE.Menus.MenuItemEx menuItemSplit = new IDE.Menus.MenuItemEx("-", null, System.Windows.Forms.Shortcut.None);
                IDE.Menus.MenuItemEx menuItemShowNetList = new IDE.Menus.MenuItemEx("For Test: ShowNetList",
                    new EventHandler(OnShowNetList), System.Windows.Forms.Shortcut.None);
                contextMenu.MenuItems.Add(menuItemSplit);
                contextMenu.MenuItems.Add(menuItemShowNetList);
            }
            return contextMenu;
        }

        /// <summary>
        /// Opens a non-modal debug window showing the current netlist text, with the node label
        /// appended to the window title.
        /// </summary>
        protected void OnShowNetList(object sender, System.EventArgs asrs)
        {
            Norvivex.Creator.Views.DebugWindow dlg = new Norvivex.Creator.Views.DebugWindow();
            dlg.Text += " [\"" + this.LabelString + "\"]";
            dlg.DebugString = SerializeNetList(this.Properties);
            dlg.Show();
        }

        #endregion

        /// <summary>
        /// Connects on port 10001 whatever IPPort holds, then restores the previous value. For
        /// example, IPPort 10002 connects on 10001 and reads back 10002 afterwards. Returns
        /// Connect's result.
        /// </summary>
        public bool ConnectForNetListUpload()
        {
            int old = this.IPPort;            
            this.IPPort = 10001;
            bool success = Connect();
            this.IPPort = old;

            return success;
        }

        /// <summary>
        /// Returns silently when not connected. The netlist goes to an EXUC-addressed target with
        /// NeedsResponse cleared, so no reply is awaited or checked.
        /// </summary>
        public void SendNetListReq()
        {
            if (!IsConnected)
            {
                return;
            }

            Address srcAddr = new Address(TargetType.CREATOR, 0);
            Address desAddr = new Address(TargetType.EXUC, 0);

            Command cmdSendNetListReq = Command.SendNetListReq;
            cmdSendNetListReq.Parameters = this.SerializeNetList(this.Properties);
            cmdSendNetListReq.NeedsResponse = false;
            ActionMessage msg = new ActionMessage(srcAddr, desAddr, cmdSendNetListReq);

            Communicator.SendMessage(msg);
        }

        /// <summary>
        /// The text is always read from this node's own Properties. It holds seven entries in a
        /// fixed order, each written as "[KEY=value];" followed by CRLF: encoder name, USB name,
        /// DSP control, multicast channel, camera list, active camera index and encoder status. For
        /// example, an inactive signal ends the text with "[ENCODER_STATUS=0];\r\n".
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            StringBuilder serPort = new StringBuilder();

            // Params of the endpoint
            serPort.Append($"[ENCODER_NAME={SerializePropertyValueToNetList(FindProperty(this.Properties, "label"))}];\r\n");
            serPort.Append($"[USB_NAME={SerializePropertyValueToNetList(FindProperty(this.Properties, PROP_USB_NAME))}];\r\n");
            serPort.Append($"[DSP_CONTROL={SerializeDspControl()}];\r\n");
            serPort.Append($"[MULTICAST_CHANNEL={SerializePropertyValueToNetList(FindProperty(this.Properties, PROP_MULTICAST_CHANNEL))}];\r\n");
            serPort.Append($"[CAMERA={SerializeCameraList()}];\r\n");
            serPort.Append($"[ACTIVE_CAMERA={SerializePropertyValueToNetList(FindProperty(this.Properties, PROP_SELECTED_CAMERA_INDEX))}];\r\n");
            serPort.Append($"[ENCODER_STATUS={SerializeEncoderStatus()}];\r\n");

            return serPort.ToString();
        }

        /// <summary> 
        /// !!Order is important!!
        /// </summary>
        private string SerializeCameraList()
        {
            StringBuilder s = new StringBuilder("https://nocamera.com");
            if (TryGetProperty(PROP_CAMERAS, out var property))
            {
                var remotes = property.GetRemoteProperties();
                foreach (var remote in remotes)
                {
                    Camera camera = remote.SrcProperty.OwnerObject as Camera;
                    if (camera != null)
                    {
                        s.AppendFormat(",https://{0}", camera.ControlIPAddress);
                    }
                }
            }

            return s.ToString();
        }

        /// <summary>
        /// Always yields four comma-separated fields: the two TX port labels, then the two RX port
        /// labels. TX labels come from the left ports of ImbeddedDanteTx and RX labels from the
        /// right ports of ImbeddedDanteRx. A missing endpoint, a missing stream, or a stream
        /// without exactly two ports leaves its fields empty. With no endpoint the result is ",,,";
        /// TX ports labeled L and R with no RX give "L,R,,".
        /// </summary>
        public string SerializeDanteInAndOutText()
        {
            StringBuilder s = new StringBuilder();
            DeviceEndpoint dEndpoint = DanteNetworkManager.Instance.GetDeviceEndpointFromSmartNode(this);
            if (dEndpoint == null)
            {
                s.Append(",,,");
            }
            else
            {
                string txDante = ",,";
                DigitalStream outStream = dEndpoint.ImbeddedDanteTx;
                if (outStream != null)
                {
                    NodePort[] outPorts = outStream.GetLeftPorts();
                    if (outPorts.Length == 2)
                    {
                        txDante = $"{outPorts[0].Label.Text},{outPorts[1].Label.Text},";
                    }
                }

                string rxDante = ",";
                DigitalStream inStream = dEndpoint.ImbeddedDanteRx;
                if (inStream != null)
                {
                    NodePort[] inPorts = inStream.GetRightPorts();
                    if (inPorts.Length == 2)
                    {
                        rxDante = $"{inPorts[0].Label.Text},{inPorts[1].Label.Text}";
                    }
                }
                s.Append(txDante + rxDante);
            }
            return s.ToString();
        }

        /// <summary>
        /// Produces six fields, which is the same count as the fallback: the parent DSP's IP
        /// address, the fixed value 10055, then the four stream-label fields. For a parent with TX
        /// labels L and R and no RX, the result is "&lt;ip&gt;,10055,L,R,,".
        /// </summary>
        private string SerializeDspControl()
        {
            StringBuilder s = new StringBuilder();
            NetworkNode parent = DanteNetworkManager.Instance.GetParentDspOfSmartnode(this);
            if (parent != null)
            {
                s.Append(parent.IPAddress);
                s.Append(",");
                s.Append(10055.ToString() + ",");
                s.Append(SerializeDanteInAndOutText());
            }
            else
            {
                s.Append("0.0.0.0,0,NONE,NONE,NONE,NONE");
            }

            return s.ToString();
        }

        /// <summary>
        /// Encoded as "1" when the signal-active property is true, otherwise "0".
        /// </summary>
        private string SerializeEncoderStatus()
        {
            StringBuilder s = new StringBuilder();
            s.Append(IsSignalActive ? "1" : "0");

            return s.ToString();
        }

        /// <summary>
        /// Convert.ToBoolean turns a null property value into false. The setter does nothing when
        /// the property is missing.
        /// </summary>
        public bool IsSignalActive
        {
            get
            {
                return System.Convert.ToBoolean(this[PROP_SIGNAL_ACTIVE]);
            }
            set
            {
                if (TryGetProperty(PROP_SIGNAL_ACTIVE, out var property))
                {
                    property.Value = value;
                }
            }
        }

        /// <summary>
        /// Convert.ToInt32 turns a null property value into 0. This index is emitted as
        /// ACTIVE_CAMERA next to the camera list in the netlist.
        /// </summary>
        public int SelectedCameraIndex
        {
            get
            {
                return System.Convert.ToInt32(this[PROP_SELECTED_CAMERA_INDEX]);
            }
            set
            {
                if (TryGetProperty(PROP_SELECTED_CAMERA_INDEX, out var property))
                {
                    property.Value = value;
                }
            }
        }

        /// <summary>
        /// Destination for the handshake, compatibility, gateway and name requests; SendNetListReq
        /// addresses EXUC instead.
        /// </summary>
        protected TargetType MyTargetType => TargetType.PS604D;

        // PS604D-specific functions
        public ESPHardwareInfo ReceiveHardwareInfo()
        {
            if (!IsConnected)
            {
                return null;
            }

            #region Build Command
            Address srcAddr = new Address(TargetType.CREATOR, 0);
            Address desAddr = new Address(MyTargetType, 0);
            Command cmdHandshake = Command.HandShakeReq;
            ActionMessage msgHandshake = new ActionMessage(srcAddr, desAddr, cmdHandshake);
            #endregion

            #region Send Command and Receive Response

            ActionMessage msgResponse = Communicator.SendMessage(msgHandshake);

            // Error Checking
            if (msgHandshake.Command.NeedsResponse)
            {
                if (msgResponse == null)
                {
                    throw new Exception();
                }
                else if (msgResponse.Command.IsError)
                {
                    throw new Exception(msgResponse.Command.ErrorMessage);
                }
            }
            #endregion

            return ESPHardwareInfo.Parse(msgResponse, this);
        }

        // Parent (NetworkDevices) requires AVEncoders to have public FirmVersion property
        public string FirmVersion
        {
            get
            {
                object o = this["firmwareViersion"];
                string s = (o as string);
                if (s != null)
                {
                    return s;
                }
                else
                {
                    return "unknown";
                }
            }
            set
            {
                if (value != null)
                {
                    this["firmwareViersion"] = value;
                }
            }
        }

        /// <summary>
        /// Built from FirmVersion: version 1.2 gives "exuc_v1.2.bin", and an unread version gives
        /// "exuc_vunknown.bin".
        /// </summary>
        public string FirmwareFileName
        {
            get
            {
                return ("exuc_v" + FirmVersion + ".bin");
            }
        }

        /// <summary>
        /// Runs after the scan connects, in this order: hardware info, network type, gateway info,
        /// then device name written to the label. An exception from any step propagates and skips
        /// the steps after it. If all steps finish, the method returns true whatever the exchanges
        /// returned.
        /// </summary>
        protected override bool InternalDeviceScanNetwork_PostConnect(ScanInfo scanInfo)
        {
            ESPHardwareInfo hwInfo = ReceiveHardwareInfo();
            if (hwInfo != null && hwInfo.FirmVersion != null)
            {
                FirmVersion = hwInfo.FirmVersion;
            }

            ReceiveNetworkType();
            ReceiveGatewayInfo();
            this["label"] = ReceiveDeviceName();

            return true;
        }

        /// <summary>
        /// Sends the text "Wink" over a new UDP communicator to port 9010 at the node's IP address
        /// without waiting for a reply.
        /// </summary>
        public void SendWink()
        {
            Norvivex.Creator.Net.UDP.UdpCommunicator udpCommunicator = new Net.UDP.UdpCommunicator();
            if (udpCommunicator != null)
            {
                udpCommunicator.SendMessageNoReply(this.IPAddress, "Wink", 9010);
            }
        }

        // his used to be type 0 in the Type-response, The.Net people changed interead they conform
        // both DCE and DCE2 to be type 1.
        // But our JSON file specifies that type 1 is our DSPs. So we need another type-to-int conversion.
        // Note that if need it, unfortunately we would have to include ".Net.Define.DeviceType" which
        // contain type [EXUC] for both DCE and DCE2.
        public static int GetTypeNumberFromDeviceType(Net.Define.DeviceTypes deviceType)
        {
            // The argument is not consulted; every device type maps to the same number.
            return 18; // for PS604D
        }


        public override string MacAddress { get; set; }

        #region Commands

        /// <summary>
        /// A new Command is built on each read, so changes made to one request never carry into the
        /// next.
        /// </summary>
        private static Command EncoderNameReq
        {
            get
            {
                return (new Command(31, 0, null, "EncoderNameReq", true));
            }
        }
        #endregion

        #region Send/Receive Commands

        /// <summary>
        /// Returns null when not connected, and throws under the same reply rules as the handshake.
        /// The reply must split on ';' into exactly three pieces, and the first piece must be
        /// "ENCODER_NAME=&lt;name&gt;". For example, "ENCODER_NAME=Cam1;X=2;" splits into
        /// "ENCODER_NAME=Cam1", "X=2" and an empty piece, giving "Cam1". Any other shape gives
        /// "Unknown".
        /// </summary>
        private string ReceiveDeviceName()
        {
            if (!IsConnected)
            {
                return null;
            }

            #region build command
            Address srcAddr = new Address(TargetType.CREATOR, 0);
            Address desAddr = new Address(MyTargetType, 0);
            Command cmdReceiveDeviceName = EncoderNameReq;
            ActionMessage msgReceiveDeviceName = new ActionMessage(srcAddr, desAddr, cmdReceiveDeviceName);
            #endregion

            #region send command and receive response

            ActionMessage msgResponse = Communicator.SendMessage(msgReceiveDeviceName);

            // error check
            if (msgReceiveDeviceName.Command.NeedsResponse)
            {
                if (msgResponse == null)
                {
                    throw new Exception();
                }
                else if (msgResponse.Command.IsError)
                {
                    throw new Exception(msgResponse.Command.ErrorMessage);
                }
            }
            #endregion

            string deviceName = "Unknown";
            string unparsed = msgResponse.Command.Parameters;
            if (unparsed.Length > 0)
            {
                string[] str = unparsed.Split(';');
                if (str.Length == 3)
                {
                    string[] nameParam = str[0].Split('=');
                    if ((nameParam.Length == 2) && (nameParam[0] == "ENCODER_NAME"))
                    {
                        deviceName = nameParam[1];
                    }
                }
            }

            return deviceName;
        }


        /// <summary>
        /// Reports the last received NetworkType together with the current IP address.
        /// </summary>
        public override Norvivex.Creator.Nodes.Devices.NetworkDevice.DhcpDisplayConfiguration GetDhcpDisplayConfiguration()
        {
            return new Norvivex.Creator.Nodes.Devices.NetworkDevice.DhcpDisplayConfiguration(NetworkType, IPAddress);
        }

        /// <summary>
        /// Sends the application version formatted to three decimals, so version 2.5 is sent as
        /// "CREATOR=2.500;". There is no IsConnected check here. The reply must split on ';' into
        /// exactly two pieces with "NETWORK_TYPE=" first: "NETWORK_TYPE=DHCP;" sets NetworkType to
        /// "DHCP", and any other shape leaves the field unchanged.
        /// </summary>
        public void ReceiveNetworkType()
        {
            double creator_version = General.IDEForm.Instance.ProjectConfiguration.ApplicationInfo.Version;

            Address srcAddr = new Address(TargetType.CREATOR, 0);
            Address desAddr = new Address(MyTargetType, 0);
            Command cmd = Command.CheckCompatibilityReq;
            cmd.Parameters = "CREATOR=" + creator_version.ToString("0.000") + ";";
            ActionMessage msgReceive = new ActionMessage(srcAddr, desAddr, cmd);

            ActionMessage msgResponse = Communicator.SendMessage(msgReceive);

            // error check
            if (msgReceive.Command.NeedsResponse)
            {
                if (msgResponse == null)
                {
                    throw new Exception();
                }
                else if (msgResponse.Command.IsError)
                {
                    throw new Exception(msgResponse.Command.ErrorMessage);
                }
            }

            string unparsed = msgResponse.Command.Parameters;

            if (unparsed.Length > 0)
            {
                string[] str = unparsed.Split(';');
                if (str.Length == 2)
                {
                    string[] networkParam = str[0].Split('=');
                    if ((networkParam.Length == 2) && (networkParam[0] == "NETWORK_TYPE"))
                    {
                        NetworkType = networkParam[1];
                    }
                }
            }
        }

        /// <summary>
        /// Reads as an empty string when the node has no gateway property. The setter calls
        /// SetValue only when the new text differs from the current value's string form.
        /// </summary>
        public override string Gateway
        {
            get
            {
                string s = "";
                CreatorProperty prop = GetProperty("gateway");
                if (prop != null)
                {
                    s = (string)prop.GetValue();
                }
                return s;
            }

            set
            {
                string gateway = value;

                CreatorProperty prop = GetProperty("gateway");
                if (prop != null)
                {
                    string oldValue = prop.GetValue().ToString();
                    if (!oldValue.Equals(gateway))
                    {
                        prop.SetValue(gateway);
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when the node does not use an IP address, and 24 when the gatewayMask
        /// property is missing. The setter ignores values in the no-IP case and skips SetValue when
        /// the stored mask already equals the new one.
        /// </summary>
        public override int GatewayMask
        {
            get
            {
                if (!UsesIpAddress())
                {
                    return -1;
                }

                int tempMask = 24;
                CreatorProperty prop = GetProperty("gatewayMask");
                if (prop != null)
                {
                    tempMask = (int)prop.GetValue();
                }

                return tempMask;
            }

            set
            {
                if (!UsesIpAddress())
                {
                    return;
                }

                int mask = value;

                CreatorProperty prop = GetProperty("gatewayMask");
                if (prop != null)
                {
                    if (((int)prop.GetValue()) == mask)
                        return;

                    prop.SetValue(mask);
                }
            }
        }

        /// <summary>
        /// Returns false when not connected, and throws under the same reply rules as the other
        /// requests.
        /// </summary>
        public bool ReceiveGatewayInfo()
        {
            bool success = false;

            if (!IsConnected)
            {
                return false;
            }

            #region Build Command
            Address srcAddr = new Address(TargetType.CREATOR, 0);
            Address desAddr = new Address(MyTargetType, 0);
            Command cmdReceiveGatewayInfo = Command.GatewayInfoReq;
            ActionMessage msgReceiveGatewayInfo = new ActionMessage(srcAddr, desAddr, cmdReceiveGatewayInfo);
            #endregion

            #region Handle Gateway Info Msg

            ActionMessage msgResponse = Communicator.SendMessage(msgReceiveGatewayInfo);

            // Error Checking
            if (msgReceiveGatewayInfo.Command.NeedsResponse)
            {
                if (msgResponse == null)
                {
                    throw new Exception();
                }
                else if (msgResponse.Command.IsError)
                {
                    throw new Exception(msgResponse.Command.ErrorMessage);
                }
            }

            // Parse Response String
            string unparsed = msgResponse.Command.Parameters;
            string unparsedMask = "";
            string unparsedGateway = "";
            // Line breaks are removed before splitting on ';' and then on '='. Pieces without
            // exactly one '=' are ignored, and a later MASK or GATEWAY entry overwrites an earlier
            // one.
            foreach (string s in unparsed.Replace("\r\n", "").Replace("\n", "").Split(';'))
            {
                string[] nameValue = s.Split('=');
                if (nameValue.Length == 2)
                {
                    if (nameValue[0] == "MASK")
                    {
                        unparsedMask = nameValue[1];
                    }

                    if (nameValue[0] == "GATEWAY")
                    {
                        unparsedGateway = nameValue[1];
                    }
                }
            }

            // Process response info
            if (Utility.IsValidIpAddressFormat(unparsedMask))
            {
                int mask = GatewayManager.Instance.GetMaskFromAddress(unparsedMask);
                GatewayMask = mask;
                success = (GatewayMask == mask);
            }

            // When both values are valid, the gateway check overwrites the mask result. success
            // therefore reports the last check applied, and stays false if neither value is valid.
            if (Utility.IsValidIpAddressFormat(unparsedGateway))
            {
                Gateway = unparsedGateway;
                success = (Gateway.Equals(unparsedGateway));
            }
            #endregion

            return success;
        }

        #endregion Send/Receive Commands


        #region Set Properties

        /// <summary>
        /// The firmware version is refreshed only when IPAddress is a valid address and Connect
        /// succeeds. Disconnect runs in finally, so the connection is closed even when the
        /// handshake throws. The dialog is shown in every case.
        /// </summary>
        public override void SetProperties()
        {
            // Read hardware info first
            if (Utility.IsValidIpAddressFormat(IPAddress))
            {
                if (Connect())
                {
                    try
                    {
                        ESPHardwareInfo hwInfo = ReceiveHardwareInfo();
                        if (hwInfo != null && hwInfo.FirmVersion != null)
                        {
                            FirmVersion = hwInfo.FirmVersion;
                        }
                    }
                    catch (Exception)
                    {
                        // The stored version is kept when the reply is missing or an error.
                    }
                    finally
                    {
                        Disconnect();
                    }
                }
            }

            #region Show dialog
            // The dialog is modal and is disposed once ShowDialog returns.
            AVEncoderPropertyDialog dlg = new AVEncoderPropertyDialog(this);
            dlg.ShowDialog();
            dlg.Dispose();
            #endregion
        }

        #endregion Set Properties
    }


    #region AVTransceiverListItem
    /// <summary>
    /// The parameterless constructor leaves AVTransceiver null, so ListLabel reads "None" and no
    /// label events are subscribed.
    /// </summary>
    public class AVTransceiverListItem
    {
        public AVTransceiverListItem(AVTransceiver transceiver)
        {
            this.AVTransceiver = transceiver;
            this.AVTransceiver.PropertyValueChanged += this.OnTransceiverPropertyValueChanged;
        }
        public AVTransceiverListItem() { }

        /// <summary>
        /// Only changes to the "label" property are forwarded, passed as the old and new values'
        /// string forms, and only when a handler is assigned.
        /// </summary>
        protected void OnTransceiverPropertyValueChanged(object sender, Norvivex.Creator.Properties.CreatorPropertyEventArgs args)
        {
            if (args == null || args.Property == null)
            {
                return;
            }

            if (args.Property.Name == "label")
            {
                this.OnLabelChanged?.Invoke(args.OldValue.ToString(), args.NewValue.ToString());
            }
        }

        /// <summary>
        /// Compares by reference, so a copy of the same transceiver does not match.
        /// </summary>
        public bool DoesTransceiverMatch(AVTransceiver transceiver)
        {
            return (AVTransceiver == transceiver) ? true : false;
        }


        public AVTransceiver AVTransceiver { get; private set; }


        /// <summary>
        /// Shows the transceiver's displayed label text rather than the stored label property
        /// value.
        /// </summary>
        public string ListLabel { get { return (AVTransceiver == null ? "None" : AVTransceiver.Label.Text); } }


        #region LabelChangeHandler

        public delegate void LabelChangeHandler(string oldName, string newName);

        private LabelChangeHandler onLabelChanged;
        /// <summary>
        /// Assigning this property replaces any earlier handler instead of adding another, so only
        /// the last one assigned receives label changes.
        /// </summary>
        public LabelChangeHandler OnLabelChanged { get => onLabelChanged; set => onLabelChanged = value; }

        #endregion LabelChangeHandler

    }
    #endregion AVTransceiverListItem
}
