/*
 * Models a decoder device as a project node whose settings live in named properties, and pairs it
 * with its device-view endpoint and GPI nodes by matching labels through the IDE's node added and
 * removed events. The properties are turned into a bracketed netlist text and into API commands
 * such as SET SERIAL_PORT and DISPLAY. These go over TCP after IPPort is switched to the port for
 * that kind of call and then restored. Scanning, address updates and firmware flashing override
 * the base node's flow: they read the device name and version, send mask, gateway and IP in a
 * fixed order, and run the flash request on a pool thread while the caller polls. Device requests
 * need an open connection, since ReceiveDeviceName and SendNetListReq return early without one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using Northwoods.Go;

using IDE;
using IDE.Menus;


using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Net.UDP;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Net.Firmware;

namespace Norvivex.Creator.Nodes
{
	[CanAddToProject()]
	public class AVDecoder : FlexibleNetworkTypeNode
	{
		/// <summary>
		/// Keys into the node's property collection; the serializers, wrapper properties and
		/// OnPropertyValueChanged all look values up by these strings, so changing one detaches it
		/// from stored values.
		/// </summary>
		public static readonly string PROP_VIDEO_RESOLUTION       = "videoResolution";
		public static readonly string PROP_AUTO_OFF_MINUTES       = "autoOffMinutes";
		public static readonly string PROP_VIDEO_INPUTS           = "videoInputs";
		public static readonly string PROP_SERIAL_COMMAND_FORMAT  = "serialCommandFormat";
		public static readonly string PROP_SERIAL_ON_COMMAND      = "serialOnCommand";
		public static readonly string PROP_SERIAL_OFF_COMMAND     = "serialOffCommand";
		public static readonly string PROP_SERIAL_BAUD_RATE       = "serialBaudRate";
		public static readonly string PROP_SERIAL_BIT_LENGTH      = "serialBitLength";
		public static readonly string PROP_SERIAL_PARITY          = "serialParity";
		public static readonly string PROP_SERIAL_STOP_BITS       = "serialStopBits";
		public static readonly string PROP_ACTIVE_ENCODER_INDEX   = "activeEncoderIndex";
		public static readonly string PROP_SIGNAL_ACTIVE          = "isSignalActive";
		public static readonly string PROP_AUTOSWITCHING_ENABLE   = "isAutoSwitchingEnabled";

		/// <summary>
		/// Paired view nodes, set in OnNodeAdded when a label matches and cleared in OnNodeRemoved;
		/// both stay null until such a node is added.
		/// </summary>
		private AVDecoderEndpoint deviceViewDecoder      = null;
		private AVDecoderGpi      deviceViewDecoderGpi   = null;


		/// <summary>
		/// RequestFlash polls once per OneSecond milliseconds for up to this many seconds: 6 * 60 =
		/// 360 polls. The worker's send timeout is 360 * 1000 = 360000 ms.
		/// </summary>
		private const int MaxRequestFlashSeconds = 6 * 60;   //  6 min
		private const int OneSecond              = 1000;


		/// <summary>
		/// Starts off-network with fixed port values and subscribes to the IDE node events, so view
		/// nodes added later are paired and removal of this node itself can be seen.
		/// </summary>
		public AVDecoder() : base()
		{
			IsOnNetwork = false;
			AllowSetProperties = true;
			this.IPPort = 10001;
			this.IndirectPort = 9009;		
			IDEForm.Instance.NodeAdded   += new GraphDocEventHandler(this.OnNodeAdded);
			IDEForm.Instance.NodeRemoved += new GraphDocEventHandler(this.OnNodeRemoved);
		}

		~AVDecoder()
		{
			// A new delegate over the same target and method compares equal, so -= removes the
			// handler added in the constructor.
			IDEForm.Instance.NodeAdded   -= new GraphDocEventHandler(this.OnNodeAdded);
			IDEForm.Instance.NodeRemoved -= new GraphDocEventHandler(this.OnNodeRemoved);
		}

		public override DeviceCommunicator CreateCommunicator()
		{
			return new TcpCommunicator(this);
		}

		/// <summary>
		/// Setting this refreshes the status text, because UpdateBottomStatus shows the endpoint's
		/// owner DSP label when there is one.
		/// </summary>
		public AVDecoderEndpoint DeviceViewDecoder
		{
			get
			{
				return deviceViewDecoder;
			}
			set
			{
				deviceViewDecoder = value;
				this.UpdateBottomStatus();
			}
		}


		public AVDecoderGpi DeviceViewDecoderGpi
		{
			get {return this.deviceViewDecoderGpi;}
			set {this.deviceViewDecoderGpi = value;}
		}


		public bool HasDeviceViewRepresentation
		{
			get { return DeviceViewDecoder != null; }
		}

		/// <summary>
		/// Pairing is by label: an endpoint whose label equals this node's label, or a GPI node
		/// whose label is this label plus " GPI". For example, "Lobby" pairs with endpoint "Lobby"
		/// and GPI "Lobby GPI". The endpoint also gets a back reference to this node.
		/// </summary>
		private void OnNodeAdded(object sender, GraphDocEventArgs args)			// IDEForm.NodeAdded event
		{
			AVDecoderEndpoint decoderEndpoint = args.Node as AVDecoderEndpoint;
			if (decoderEndpoint != null && decoderEndpoint.LabelString == this.LabelString)
			{
				this.DeviceViewDecoder = decoderEndpoint;
				decoderEndpoint.projectViewDecoder = this;
			}

			AVDecoderGpi decoderGpi = args.Node as AVDecoderGpi;
			if (decoderGpi != null && decoderGpi.LabelString == this.LabelString + " GPI")
			{
				this.DeviceViewDecoderGpi = decoderGpi;
			}

		}

		/// <summary>
		/// A pairing is cleared only when the removed node is the paired one. When this decoder
		/// itself is removed, its endpoint is deleted too if it still has a view.
		/// </summary>
		private void OnNodeRemoved(object sender, GraphDocEventArgs args)			// IDEForm.NodeRemoved event
		{
			AVDecoderEndpoint decoderEndpoint = args.Node as AVDecoderEndpoint;
			if (decoderEndpoint != null && this.DeviceViewDecoder == decoderEndpoint)
			{
				this.DeviceViewDecoder = null;
			}

			AVDecoderGpi decoderGpi = args.Node as AVDecoderGpi;
			if (decoderGpi != null && this.DeviceViewDecoderGpi == decoderGpi)
			{
				this.DeviceViewDecoderGpi = null;
			}

			if (args.Node as AVDecoder == this)
			{
				if (this.DeviceViewDecoder != null && DeviceViewDecoder.View != null)
				{
					DeviceViewDecoder.Delete();
				}
			}
		}


		public override DeviceTypes DeviceType
		{
			// The setter is empty, so assignments made through the base class leave the type
			// unchanged.
			get { return DeviceTypes.EXUHDRX; }
			protected set { }
		}

		public override void OnOnlineStateChange(bool online)
		{
			UpdateTitleColor();
		}

		public bool IsOnNetwork { get; set; }

		/// <summary>
		/// With the IDE offline one colour is used whatever IsOnNetwork says; only when online does
		/// IsOnNetwork pick between the other two.
		/// </summary>
		private void UpdateTitleColor()
		{
			if (IDEForm.Instance.IsOnline)
			{
				if (IsOnNetwork)
					SetTitleBackgroundColor(Color.FromArgb(255, 221, 210, 51));
				else
					SetTitleBackgroundColor(Color.LightGray);
			}
			else
				SetTitleBackgroundColor(Color.FromArgb(255, 193, 75, 75));
		}

		protected override AbstractForm CreateNodeForm()
		{
			return new AVDecoderForm(this);
		}

		protected override TargetType GetMyTargetType()
		{
			return TargetType.EXUHDRX;
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// Appends a Properties item to the base menu. From the graph view, the view decides
		/// whether it is enabled; otherwise CanSetProperties decides. In debug mode a separator and
		/// a netlist viewer item follow.
		/// </summary>
		public override System.Windows.Forms.ContextMenu CreateContextMenu(bool fromGraphView)
		{
			ContextMenu ctxMenu = base.CreateContextMenu(fromGraphView);


			MenuItemEx miSetProp = new MenuItemEx("Properties...",
							new EventHandler(this.OnSetProperties),
							Shortcut.None);
			ctxMenu.MenuItems.Add(miSetProp);

			bool hasProperty = fromGraphView ? View.CanCommandSetProperties() : CanSetProperties();
			miSetProp.Enabled = hasProperty;


			if (AppMain.DebugMode)
			{
			MenuItemEx mnuItem2 = new MenuItemEx("-", null, Shortcut.None);
			MenuItemEx mnuItem1 = new MenuItemEx("For Test: ShowNetList", new EventHandler(this.OnShowNetList), Shortcut.None);
			ctxMenu.MenuItems.Add(mnuItem2);
			ctxMenu.MenuItems.Add(mnuItem1);
			}

			return ctxMenu;
		}


		protected void OnShowNetList(Object sender, EventArgs asrs)
		{
			// Shows the exact text SerializeNetList produces, titled with the node label.
			DebugWindow dbgDialog = new DebugWindow();
			dbgDialog.Text += (" [\"" + this.LabelString + "\"]");
			dbgDialog.DebugString = SerializeNetList(Properties);
			dbgDialog.Show();
		}

		public override void SetProperties()
		{
			// The && short-circuits, so a malformed address never reaches Connect. If the address
			// is bad, the connect fails or the read throws, the dialog still opens with the stored
			// FirmVersion, and the finally block closes any connection that was made.
			if (Utility.IsValidIpAddressFormat(IPAddress) && Connect())
			{
				try
				{
					ESPHardwareInfo hardwareInfo = ReceiveHardwareInfo();
					if (hardwareInfo != null && hardwareInfo.FirmVersion != null)
						FirmVersion = hardwareInfo.FirmVersion;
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

			AVDecoderPropertyDialog dlg = new AVDecoderPropertyDialog(this);

			dlg.ShowDialog();
			 dlg.Dispose();

		}

		public override string GetNetListNodeName()
		{
			return "EXUHDRX";
		}

		/// <summary>
		/// Built fresh on each access, so each request starts from the same values.
		/// </summary>
		private static Command DecoderNameReq { get { return new Command(Command.SendDeviceNameReq.Main, 0, null, "DecoderNameReq", true); } }

		/// <summary>
		/// Returns null when not connected. Otherwise it asks for the name from CREATOR address 0
		/// to this device's type and hardware ID, and throws on a missing or error reply when one
		/// is needed. A reply parameter "DECODER_NAME=Lobby;" splits on '=' into two parts and
		/// gives "Lobby" once ';' is trimmed from both ends; any other shape returns
		/// UnkownFirmVersion.
		/// </summary>
		private string ReceiveDeviceName()
		{
			if (!IsConnected)
			{
				return null;
			}

			Address src = new Address(TargetType.CREATOR, 0);
			Address dest = new Address(this.GetMyTargetType(), this.HardwareID);
			Command cmd = DecoderNameReq;

			ActionMessage msg = new ActionMessage(src, dest, cmd);
			ActionMessage ack = Communicator.SendMessage(msg);
			if (msg.Command.NeedsResponse)
			{
				if (ack == null)
					throw new Exception();
				if (ack.Command.IsError)
					throw new Exception(ack.Command.ErrorMessage);
			}

			string[] items = ack.Command.Parameters.Split('=');
			if (items.Length == 2 && items[0] == "DECODER_NAME")
			{
				return items[1].Trim(';');
			}

			return UnkownFirmVersion;
		}

		/// <summary>
		/// Beacon scans accept the device at once. Outside go-online, the device name is read into
		/// the label before compatibility is checked. If Connect fails, ReceiveDeviceName sees no
		/// connection and returns null, so the label is kept. The result is always
		/// ValidateCompatibility's.
		/// </summary>
		public override bool ResolveFailedDevice(ScanInfo scanInfo, bool fromGoOnline, bool fromBetaconScan, int increment)
		{
			if (fromBetaconScan)
				return true;

			if (!fromGoOnline)
			{
				Connect();
				string deviceName = ReceiveDeviceName();
				if (deviceName != null)
					this["label"] = deviceName;
				Disconnect();
			}
			return ValidateCompatibility(scanInfo);
		}

		/// <summary>
		/// The helpers below set this to a specific port just for their Connect call and then put
		/// the saved value back.
		/// </summary>
		public override int IPPort
		{
			get;
			set;
		}

		/// <summary>
		/// Swaps in 10001 only for the Connect call. The constructor also sets 10001, so the swap
		/// matters only after IPPort has been changed elsewhere.
		/// </summary>
		public bool ConnectForNetListUpload()
		{
			// The port used to communicate configurations is different than the generic communicator.

			int savedPort = IPPort;
			IPPort = 10001;
			bool retVal = Connect();
			IPPort = savedPort;
			return retVal;
		}

		/// <summary>
		/// Same swap with 9100, plus a 300 ms pause after connecting before the port is restored
		/// and the caller sends.
		/// </summary>
		private bool ConnectForApiCall()
		{
			// The port used to communicate configurations is different than the generic communicator.

			int savedPort = IPPort;
			IPPort = 9100;
			bool retVal = Connect();
			Thread.Sleep(300);
			IPPort = savedPort;
			return retVal;
		}

		/// <summary>
		/// Returns an error text that is empty on success, and passes the reply back through
		/// response. A failed connect gives "Connection failed."; an exception whose message
		/// contains TIMEOUT in any letter case gives a fixed timeout text; any other exception
		/// gives its own message.
		/// </summary>
		private string SendApiMessage(string message, out string response)
		{
			string timeout = ""; // no timeout
			response = "";

			try
			{
				if (!ConnectForApiCall())
				{
					timeout = "Connection failed.";
				}
				else
				{

					// Emptying the queue first keeps an older queued reply from being read as the
					// answer to this message.
					Communicator.ResponseQueue.Clear();
					response = Communicator.SendDelimitedMessage(message, false, false, true);
					Disconnect();
				}
			}
			catch (Exception e)
			{
				if (e.Message.ToUpper().Contains("TIMEOUT"))
				{
					timeout = "Timeout waiting for response.";
				}
				else
				{
					timeout = e.Message; // some other exception, try to show it
				}
			}

			return timeout;
		}


		/// <summary>
		/// Sends the same baud,bits,parity,stops text the netlist uses and checks the echo. For
		/// example, 9600, 8, none, 1 sends "SET SERIAL_PORT 9600,8,NONE,1", and only "&lt;
		/// 9600,8,NONE,1 &gt;" passes: "&lt; " and " &gt;" are stripped and all four comma fields
		/// must match. Any other reply turns an empty result into "Settings change failed."
		/// </summary>
		public string SendSerialPortSettings()
		{
			string response;

			// Send serial port settings
			StringBuilder sb = new StringBuilder("SET SERIAL_PORT ");
			sb.Append(this.SerializeSerialPortInfo());

			string timeout = SendApiMessage(sb.ToString(), out response);
			// No timeout, check response
			if (timeout.Length == 0)
			{
				bool setting_change_failed = true;

				// Check if the SET worked
				if (response.StartsWith("< "))
				{
					response = response.Substring(2);

					if (response.EndsWith(" >"))
					{
						response = response.Substring(0, response.Length - 2);

						string[] items = response.Split(',');
						if ((items.Length == 4) &&
							(items[0] == this.SerialBaudRate) &&
							(items[1] == this.SerialBitLength) &&
							(items[2] == this.SerialParity.ToUpper()) &&
							(items[3] == this.SerialStopBits))
						{
							setting_change_failed = false;
						}
					}
				}

				if (setting_change_failed)
				{
					timeout = "Settings change failed.";
				}
			}

			return timeout;
		}

		/// <summary>
		/// Sends "DISPLAY &lt;format&gt; &lt;content&gt;". Only an exact "&lt; OK &gt;" leaves the
		/// result empty; "&lt; NOK &gt;" and any other reply get their own texts, and connect or
		/// timeout errors pass through unchanged.
		/// </summary>
		public string SendTestOnOrOff(string asciiOrHex, string content)
		{
			string response;

			string message = String.Format("DISPLAY {0} {1}", asciiOrHex, content);

			string timeout = SendApiMessage(message, out response);
			// No timeout, check response
			if (timeout.Length == 0)
			{
				// Check if the display command worked
				if (response == "< NOK >")
				{
					timeout = "Command not sent to display.";
				}
				else if (response != "< OK >")
				{
					timeout = "Unexpected response: '" + response + "'.";
				}
			}

			return timeout;
		}

		#region NetList Property Management

		/// <summary>
		/// Sends the serialized netlist as a one-way message. Without an open connection it
		/// silently does nothing, so callers must connect first.
		/// </summary>
		public void SendNetListReq()
		{
			if (!IsConnected)
				return;

			Address src = new Address(TargetType.CREATOR, 0);
			Address dest = new Address(this.GetMyTargetType(), this.HardwareID);

			Command cmd = Command.SendNetListReq;
			cmd.Parameters = SerializeNetList(Properties);
			cmd.NeedsResponse = false;

			ActionMessage msg = new ActionMessage(src, dest, cmd);
	
			Communicator.SendMessage(msg);
		}


		public override string SerializeNetList(CreatorPropertyCollection properties)
		{
			StringBuilder deviceNetlistSubset = new StringBuilder();

			deviceNetlistSubset.Append("[DECODER_NAME=" + SerializePropertyValueToNetList(AbstractNode.FindProperty(Properties, "label")) + "];\r\n");
			deviceNetlistSubset.Append("[ENCODER=" + SerializeTransceiverList() + "];\r\n");
			deviceNetlistSubset.Append("[ACTIVE_ENCODER=" + SerializePropertyValueToNetList(AbstractNode.FindProperty(Properties, PROP_ACTIVE_ENCODER_INDEX)) + "];\r\n");
			deviceNetlistSubset.Append("[DISPLAY_CONTROL=" + SerializeDisplayControl() + "];\r\n");
			deviceNetlistSubset.Append("[SERIAL_PORT=" + SerializeSerialPortInfo() + "];\r\n");
			deviceNetlistSubset.Append("[DECODER_STATUS=" + SerializeDecoderStatus() + "];\r\n");
			deviceNetlistSubset.Append("[AUTOSWITCHING=" + SerializeAutoswitching() + "];\r\n");
			deviceNetlistSubset.Append("[RESOLUTION=" + SerializeResolution() + "];\r\n");


			return deviceNetlistSubset.ToString();
		}

		/// <summary>
		/// The getter casts, so the property must hold a boxed int. The setter does nothing when
		/// the property is missing.
		/// </summary>
		public int ActiveEncoderIndex
		{
			get {
				return (int) this[PROP_ACTIVE_ENCODER_INDEX]; }

			set {
				CreatorProperty	prop;
				if (this.TryGetProperty(PROP_ACTIVE_ENCODER_INDEX, out prop))
				{
					prop.Value = value;
				}
			}
		}

		/// <summary>
		/// Convert.ToBoolean accepts bool, numeric and "True"/"False" string values, unlike the
		/// direct cast in SerializeAutoswitching.
		/// </summary>
		public bool AutoSwitchingEnable
		{
			get {
				return System.Convert.ToBoolean(this[PROP_AUTOSWITCHING_ENABLE]); }

			set {
				CreatorProperty	prop;
				if (this.TryGetProperty(PROP_AUTOSWITCHING_ENABLE, out prop))
				{
					prop.Value = value;
				}
			}
		}

		public bool IsSignalActive
		{
			get {
				return System.Convert.ToBoolean(this[PROP_SIGNAL_ACTIVE]); }

			set {
				CreatorProperty	prop;
				if (this.TryGetProperty(PROP_SIGNAL_ACTIVE, out prop))
				{
					prop.Value = value;
				}
			}
		}

		/// <summary>
		/// Writes "1" or "0". The cast needs a bool value, and a missing property gives an empty
		/// field.
		/// </summary>
		private string SerializeAutoswitching()
		{
			StringBuilder netlistSubString = new StringBuilder();

			CreatorProperty prop;
			if (this.TryGetProperty(PROP_AUTOSWITCHING_ENABLE, out prop))
			{
				netlistSubString.Append((bool) prop.Value ? "1" : "0");
			}

			return netlistSubString.ToString();
		}

		private string SerializeResolution()
		{
			StringBuilder netlistSubString = new StringBuilder();

			CreatorProperty prop;
			if (this.TryGetProperty(PROP_VIDEO_RESOLUTION, out prop))
			{
				netlistSubString.Append(prop.Value.ToString());
			}

			return netlistSubString.ToString();
		}


		private string SerializeDecoderStatus()
		{
			StringBuilder netlistSubString = new StringBuilder();

			netlistSubString.Append((IsSignalActive ? "1" : "0"));

			return netlistSubString.ToString();
		}


		/// <summary>
		/// Writes four comma fields: baud, bits, parity, stops. The commas are written even when a
		/// property is missing, so fields never shift; with no parity property the text reads
		/// "9600,8,,1".
		/// </summary>
		private string SerializeSerialPortInfo()
		{
			StringBuilder netlistSubString = new StringBuilder();

			CreatorProperty prop;

			if (this.TryGetProperty(PROP_SERIAL_BAUD_RATE, out prop))
			{
				netlistSubString.Append(prop.Value.ToString());
			}
			netlistSubString.Append(",");
			if (this.TryGetProperty(PROP_SERIAL_BIT_LENGTH, out prop))
			{
				netlistSubString.Append(prop.Value.ToString());
			}
			netlistSubString.Append(",");
			if (this.TryGetProperty(PROP_SERIAL_PARITY, out prop))
			{
				netlistSubString.Append(prop.Value.ToString().ToUpper());
			}

			netlistSubString.Append(",");
			if (this.TryGetProperty(PROP_SERIAL_STOP_BITS, out prop))
			{
				netlistSubString.Append(prop.Value.ToString());
			}

			return netlistSubString.ToString();
		}

		/// <summary>
		/// The field order is auto-off minutes, command format, OFF command, then ON command, so
		/// OFF comes before ON here. A missing value leaves an empty field between the fixed
		/// commas.
		/// </summary>
		private string SerializeDisplayControl()
		{
			StringBuilder netlistSubString = new StringBuilder();

			CreatorProperty prop;

			if (this.TryGetProperty(PROP_AUTO_OFF_MINUTES, out prop))
			{
				netlistSubString.Append(prop.Value.ToString());
			}
			netlistSubString.Append(",");
			if (this.TryGetProperty(PROP_SERIAL_COMMAND_FORMAT, out prop))
			{
				netlistSubString.Append(prop.Value.ToString());
			}
			netlistSubString.Append(",");
			if (this.TryGetProperty(PROP_SERIAL_OFF_COMMAND, out prop))
			{
				netlistSubString.Append(prop.Value.ToString());
			}
			netlistSubString.Append(",");
			if (this.TryGetProperty(PROP_SERIAL_ON_COMMAND, out prop))
			{
				netlistSubString.Append(prop.Value.ToString());
			}

			return netlistSubString.ToString();
		}

		private string SerializeTransceiverList()
		{
			StringBuilder netlistSubString = new StringBuilder();

			netlistSubString.Append("0.0.0.0");   // Extender
			CreatorProperty prop;

			if (this.TryGetProperty(PROP_VIDEO_INPUTS, out prop))
			{
				ICreatorObject[] remoteObjects = prop.GetRemoteOwnerObjects();
				foreach (ICreatorObject obj in remoteObjects)
				{
					AVTransceiver remoteXcvr = obj as AVTransceiver;
					if (remoteXcvr != null)
					{
						string remoteIp = remoteXcvr.IPAddress;
						if (!string.IsNullOrEmpty(remoteIp))
						{
							netlistSubString.Append(",");
							netlistSubString.Append(remoteIp);
						}
					}
				}
			}

			return netlistSubString.ToString();
		}


		#endregion // NetList Property Management


		#region FirmwareCheckingandUpgrading

		public override bool UsesIpAddress()
		{
			// Override to avoid RequestIpAddress call.
			return true;
		}


		public override void UpdateBottomStatus()
		{
			if (BottomStatus != null)
			{
				bool showDspLabel = false;

				StringBuilder sb = new StringBuilder();
				if (DeviceViewDecoder != null && DeviceViewDecoder.OwnerDSP != null)
				{
					sb.Append(DeviceViewDecoder.OwnerDSP.LabelString);
					sb.Append("\n");
					showDspLabel = true;
				}

				string[] ipAddrParts = IPAddress.Split(new char[] {'.'});
				int gatewayMask = IDEForm.Instance.ProjectGatewayMask;

				if (gatewayMask >= 24)
					sb.Append("Address: " + ipAddrParts[3]);
				else if (gatewayMask >= 16)
					sb.Append("Address: " + ipAddrParts[2] + " . " + ipAddrParts[3]);
				else
					sb.Append("Address: " + this.VisibleID);

				BottomStatus.Text = sb.ToString();
				// Two lines need the doubled height of 32 and multiline mode; one line uses 16.
				BottomStatus.Height = showDspLabel ? 32 : 16;
				if (showDspLabel)
					BottomStatus.Multiline = true;
				else
					BottomStatus.Multiline = false;
			}
		}

		public override FileVersion ReceiveFirmVersion(bool usbMode)
		{
			// Parses the cached FirmVersion string; usbMode is not used and the device is not
			// queried.
			return FileVersion.Parse(FirmVersion);
		}


		/// <summary>
		/// Returns true when an IP send was issued that resets the device. A network-type change is
		/// applied outside batch mode, or in batch mode when the type was selected. In silent
		/// reboot mode the address is sent without a reboot and this node is queued in
		/// devicesToReboot.
		/// </summary>
		public override bool UploadNetworkInfo(VersionedNetworkDevice.UploadNetworkInfoParams parms, IList<AbstractNode> devicesToReboot, ref bool abort)
		{
			bool bKickReset = false;
			bool bIpNeedsUpdate = !parms.newDeviceIp.Equals(IPAddress);
			// Going from DHCP to fixed IP counts as a mask and gateway change, so both are sent
			// even when neither was modified.
			bool going_static_ip = NetworkType == NetworkTypeType.DHCP && parms.newNetworkType == NetworkTypeType.Fixed_IP;
			bool bMaskOrGateway = bIpNeedsUpdate || parms.maskModified || parms.gatewayModified || going_static_ip;

			if (!parms.batchProcessing)
			{
				if (NetworkType != parms.newNetworkType)
				{
					NetworkType = parms.newNetworkType;
					if (parms.newNetworkType == NetworkTypeType.DHCP)
						IpInLimbo = true;
					IDEForm.Instance.SendNetworkType(this, false);
					// When an address change is pending, the IP send is left to the block below,
					// so it happens once and after the mask and gateway.
					if (!bMaskOrGateway)
					{
						if (parms.silentRebootMode)
						{
							IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, MacAddress);
							devicesToReboot.Add(this);
						}
						else
							IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, MacAddress, parms.silentRebootMode);

						bKickReset = true;
					}
				}
			}
			else if (parms.netTypeSelected && NetworkType != parms.newNetworkType)
			{
				NetworkType = parms.newNetworkType;
				if (parms.newNetworkType == NetworkTypeType.DHCP)
					IpInLimbo = true;
				IDEForm.Instance.SendNetworkType(this, false);
				if (!bMaskOrGateway)
				{
					if (parms.silentRebootMode)
					{
						IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, MacAddress);
						devicesToReboot.Add(this);
					}
					else
						IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, MacAddress, parms.silentRebootMode);

					bKickReset = true;
				}
			}

			if (bMaskOrGateway)				// Taking it back over to the edit dialog.
			{
				FileVersion fwver = Utility.GetFwVersionFromString(this.FirmVersion);

				bool maskAccepted = false;
				bool gatewayAccepted = false;
				// Mask and gateway go over the indirect connection. Whether either was accepted
				// decides, with the IP and static flags, whether the address is resent.
				if ((parms.maskModified || parms.gatewayModified) || going_static_ip)
				{
					ConnectIndirect();

					if (parms.maskModified || going_static_ip)
						maskAccepted = SendGatewayMask(parms.projectMaskAddress);
					if (parms.gatewayModified || going_static_ip)
						gatewayAccepted = SendGatewayAddress(parms.projectGateway);

					Disconnect();
				}


				// The address is resent only if the mask or gateway was accepted, the IP itself
				// changed, or the device is going to a fixed IP, and the caller has not aborted.
				if (!abort && (maskAccepted || gatewayAccepted || bIpNeedsUpdate || going_static_ip))
				{
					if (parms.silentRebootMode)
					{
						IDEForm.Instance.SendIPAddressNoReboot(this, parms.newDeviceIp, MacAddress);
						devicesToReboot.Add(this);
					}
					else
						IDEForm.Instance.SendIPAddress(this, parms.newDeviceIp, MacAddress, parms.silentRebootMode);

					bKickReset = true;
				}
			}
			return bKickReset;
		}

		#endregion	// FirmwareCheckingandUpgrading

		/// <summary>
		/// Creates a fresh instance from the same NodeInfo and copies properties by name; names
		/// missing on the new node are skipped. AllowCopy gates only the value copy, while remote
		/// links are carried over either way. Returns null when creation fails.
		/// </summary>
		public override AbstractNode CreateCopyNode()
		{
			// Required for generic invocation.
			NetworkNode discardDsp = this.OwnerDSP;

			// Instance the new node.
			AbstractNode newNode = CreateInstance(this.NodeInfo, null);
			if (newNode == null)
			{
				return null;
			}

			// Next iterate through each new property and set it with the old node's properties.
			foreach (CreatorProperty thisProp in this.Properties)
			{
				CreatorProperty 			newProp;

				newProp = newNode.GetProperty(thisProp.Name);
				if (newProp != null)
				{
					// Copy any value properties. (Some properties are virual, that is, they are exposed
					// expressions. They have their own copy mechansim.)
					if (newProp.AllowCopy)
					{
						newProp.CopyFrom(thisProp);
					}

					// Some dialogs have created copies of the property into the project to edit in the dialog.
					// The node's property actually retains the original owner. The copy in the dialog needs
					// to be copied to the node property.
					ICreatorObject[] remoteObjects = thisProp.GetRemoteOwnerObjects();
					if (remoteObjects.Length > 0)
					{
						newProp.AddRemoteObject(remoteObjects);
					}
				}
			}

			return newNode;
		}

		/// <summary>
		/// Adds a snapshot link on the video inputs property. SerializeTransceiverList walks these
		/// links; nothing happens when the property is missing.
		/// </summary>
		public void AddTransceiver(AVTransceiver transceiver)
		{
			CreatorProperty	prop;

			if (this.TryGetProperty(PROP_VIDEO_INPUTS, out prop))
			{
				prop.AddRemoteNode(transceiver, LinkType.SNAPSHOT);
			}
		}

		/// <summary>
		/// Links every transceiver the IDE reports to this decoder's video inputs.
		/// </summary>
		public override void CreateAutomaticAssociation()
		{
			// Get all the transceivers.
			IList<AVTransceiver> all = IDEForm.Instance.GetAbstractNodes<AVTransceiver>();

			// Associate the decoders video inputs to each transceiver.
			foreach (AVTransceiver node in all)
			{
				AddTransceiver(node);
			}
		}

		/// <summary>
		/// Gives this node the address index derived from the scanned IP under projectMask. If that
		/// mask differs from the project's, it returns true and sets bContinue. If the index
		/// changed on assignment or a project device already holds it, the scanned device is moved
		/// out of range when connected, the conflict is reported, and it returns false with
		/// bContinue set. A clean assignment returns true with bContinue false.
		/// </summary>
		public bool CreateConfigSWDevice(ScanResult newHardware, int projectMask, out bool bContinue)
		{
			this.GatewayMask = projectMask;
			int oldAddressIndex = this.AddressIndex;


			int tempIndex = IDEForm.Instance.GetAddressIndex(newHardware.IPAddress);
			IDEForm.Instance.SetIPAddressFromIndex(this, tempIndex);
			int deviceIndex = this.AddressIndex;		// the updated address index.

			//Update the alert window
			UpdateBottomStatus();

			if (this.GatewayMask != IDEForm.Instance.ProjectGatewayMask)
			{
				bContinue = true;
				return true;
			}

			// If the scanned device already exists in the project.
			bool checkDeviceExists = IDEForm.Instance.ProjectDeviceHasAddressIndex(tempIndex);
			if (deviceIndex != tempIndex || checkDeviceExists)
			{
				// Send a set address to the newly scanned device to move it out of the project's address range.
				if (this.IsConnected)
				{
					this.SetOutOfNetworkIP(newHardware.IPAddress);
					this.Disconnect();
				}

				NetworkNode matchedDevice = IDEForm.Instance.GetProjectDeviceWithAddressIndex(tempIndex);
				ScanInfoController.ReportDeviceIPorTypeConflict(newHardware, matchedDevice, this);

				bContinue = true;
				return false;
			}

			bContinue = false;
			return true;
		}


		public override NetworkDevice.DhcpDisplayConfiguration GetDhcpDisplayConfiguration()
		{
			return new NetworkDevice.DhcpDisplayConfiguration(
				FlexibleNetworkTypeNode.ToDisplayString(NetworkType), IPAddress);
		}


		/// <summary>
		/// Reads and writes the "gateway" property. A missing property reads as empty and ignores
		/// writes, and SetValue is skipped when the text is unchanged.
		/// </summary>
		public override string Gateway
		{
			get
			{
				string gateway = "";
				CreatorProperty prop = GetProperty("gateway");
				if (prop != null)
					gateway = (string)prop.GetValue();
				return gateway;
			}
			set
			{
				string gateway = value;
				CreatorProperty prop = GetProperty("gateway");
				if (prop != null)
				{
					if (!prop.GetValue().ToString().Equals(gateway))
					{
						prop.SetValue(gateway);
					}
				}
			}
		}


		/// <summary>
		/// Base handling runs first. A label change renames the endpoint only if it still had the
		/// old label, which keeps label pairing intact and leaves a custom endpoint label alone. An
		/// IP change refreshes the status text. Encoder index, autoswitching and signal changes
		/// reach the paired view nodes only while the IDE is online.
		/// </summary>
		protected override void OnPropertyValueChanged(Object sender, CreatorPropertyEventArgs args)
		{
			// Time to raise the event & update the view.
			base.OnPropertyValueChanged(sender, args);

			if (args == null || args.Property == null)
			{
				return;
			}

			if (args.Property.Name == "label")
			{
				if (this.DeviceViewDecoder != null)
				{
					if (this.DeviceViewDecoder.LabelString == args.OldValue.ToString())
						this.DeviceViewDecoder.LabelString = this.LabelString;
				}
				return;
			}
			else if (args.Property.Name == "ipAddress")
			{
				this.UpdateBottomStatus();
				return;
			}
			else if (args.Property.Name == PROP_ACTIVE_ENCODER_INDEX)
			{
				if (this.DeviceViewDecoder != null  &&  IDEForm.Instance.IsOnline)
					this.DeviceViewDecoder.ActiveEncoderIndex = (int) args.NewValue;
				return;
			}
			else if (args.Property.Name == PROP_AUTOSWITCHING_ENABLE)
			{
				if (this.DeviceViewDecoder != null  &&  IDEForm.Instance.IsOnline)
					this.DeviceViewDecoder.AutoSwitchingEnable = System.Convert.ToBoolean(args.NewValue);
				return;
			}
			else if (args.Property.Name == PROP_SIGNAL_ACTIVE)
			{
				if (this.DeviceViewDecoderGpi != null  &&  IDEForm.Instance.IsOnline)
					this.DeviceViewDecoderGpi.SetPortState(System.Convert.ToBoolean(args.Property.Value));
				return;
			}
		}

		protected override bool DoRebootAfterSend()
		{
			// Firmware upload tied to zip/scp file transfers. Need to reboot separately.
			return true;
		}

		public override bool UploadFwFile(string fwPath, ProgressBarWindow progressBar, out string warning)
		{
			warning = "Not implemented yet.";
			return false;
		}

		/// <summary>
		/// Once scanning has connected, this reads firmware version, network type and gateway info,
		/// then the device name into the label, in that order. A null version or compatibility
		/// reply leaves the old value.
		/// </summary>
		protected override bool InternalDeviceScanNetwork_PostConnect(ScanInfo scanInfo)
		{
			// Receive hardware info.
			ESPHardwareInfo newHardwareInfo = ReceiveHardwareInfo();
			if (newHardwareInfo != null && newHardwareInfo.FirmVersion != null)
				this.FirmVersion = newHardwareInfo.FirmVersion;

			// Receive compatibility info
			ESPCompatibilityInfo compatInfo = this.ReceiveESPCompatibilityInfo();
			if (compatInfo != null)
				this.NetworkType = compatInfo.NetworkType;

			// Receive Gateway Info
			ReceiveGatewayInfo();

			this["label"] = ReceiveDeviceName();
			return true;
		}

		/// <summary>
		/// Sends a one-way UDP "Wink" text to port 9010 at the device IP, with no connection and no
		/// reply.
		/// </summary>
		public void SendWink()
		{
			UdpCommunicator c = new UdpCommunicator();
			if (c != null)
			{
				c.SendMessageNoReply(IPAddress, "Wink", 9010);
			}
		}

		/// <summary>
		/// These text forms are compared field by field with the device's echo in
		/// SendSerialPortSettings.
		/// </summary>
		public string SerialBaudRate
		{
			get { return this[PROP_SERIAL_BAUD_RATE].ToString(); }
		}

		public string SerialBitLength
		{
			get { return this[PROP_SERIAL_BIT_LENGTH].ToString(); }
		}

		public string SerialParity
		{
			get { return this[PROP_SERIAL_PARITY].ToString(); }
		}

		public string SerialStopBits
		{
			get { return this[PROP_SERIAL_STOP_BITS].ToString(); }
		}

		/// <summary>
		/// Matches on type, label and IP; == on strings is ordinal and case-sensitive.
		/// </summary>
		public bool IsMatch(AVDecoder decoder)
		{
			return
				this.DeviceType == decoder.DeviceType &&
				this.LabelString == decoder.LabelString &&
				this.IPAddress == decoder.IPAddress;
		}


		public override bool EnableDHCP
		{
			get { return true; }
		}

		public override bool ThreadedUpdateEnabled
		{
			get { return true; }
		}

		/// <summary>
		/// The whole upload is done by FirmwareUpdateManager; its error text is dropped and only
		/// the bool result is returned.
		/// </summary>
		protected override bool DoThreadedUpdateBody(string path, IProgress progress, FileVersion currentVersion, string targetVersion)
		{
			// Don't care about err msg from worker methods, so 
			// just make something to avoid compiler errors.
			string ignoreMe = "";

			return FirmwareUpdateManager.Instance.UploadDecoderFwFile(this, currentVersion, path, progress, ref ignoreMe);
		}


		// This method is called in a separate thread. It is safe to block in here while awaiting firmware update done.
		public override string RequestFlash(string fileName, IProgress progressDisplay)
		{
			string result = "Connection failure";
			int savedPort = IPPort;
			IPPort = 9009;

			TcpCommunicator flashCommunicator = new TcpCommunicator(this);
			progressDisplay.SetLabel("Flashing firmware. Do not disconnect!");
			progressDisplay.SetValue(0);

			if (flashCommunicator.Connect())
			{
				AutoResetEvent doneEvent = new AutoResetEvent(false);
				RequestFlashThreadStateInfo stateInfo = new RequestFlashThreadStateInfo("FWUPDATE " + fileName, doneEvent, flashCommunicator, MaxRequestFlashSeconds * OneSecond);
				ThreadPool.QueueUserWorkItem(new WaitCallback(SendDelimitedMessageWorker), stateInfo);

				string response = "";
				bool gotResponse = false;
				// At 180 of 360 seconds the bar shows 100 * 180 / 360 = 50. The worker's timeout
				// equals this loop's length, so both give up at about the same time.
				for (int seconds = 0; seconds < MaxRequestFlashSeconds; seconds++)
				{
					if (doneEvent.WaitOne(OneSecond))
					{
						response = stateInfo.Response;
						gotResponse = true;
						break;
					}
					progressDisplay.SetValue(100 * seconds / MaxRequestFlashSeconds);
				}

				if (!gotResponse)
					result = "Timeout waiting for response";
				else if (!response.StartsWith("FWUPDATE "))
					result = "Invalid Response";
				else if (response.ToUpper().Contains("SUCCESS"))
					result = "success";
				else
					result = response;
			}

			// The port is restored on every normal return, including after a failed connect.
			Disconnect();
			IPPort = savedPort;
			return result;
		}

		/// <summary>
		/// Runs on the pool thread. Response is written before Set, so the waiting thread reads the
		/// full reply once WaitOne returns. If the send throws, Set is never reached and
		/// RequestFlash ends with its timeout text.
		/// </summary>
		private void SendDelimitedMessageWorker(object stateInfo)
		{
			RequestFlashThreadStateInfo info = stateInfo as RequestFlashThreadStateInfo;
			if (info != null)
			{
				info.Response = info.Communicator.SendDelimitedMessage(info.Message, true, true, true, info.Timeout);
				info.Event.Set();
			}
		}

		/// <summary>
		/// Carries the message, event, communicator and timeout to the worker and the reply back;
		/// only Response can be written after construction.
		/// </summary>
		private class RequestFlashThreadStateInfo
		{
			public string Message { get; private set; }
			public AutoResetEvent Event { get; private set; }
			public TcpCommunicator Communicator { get; private set; }
			public int Timeout { get; private set; }
			public string Response { get; set; }

			public RequestFlashThreadStateInfo(string message, AutoResetEvent autoResetEvent, TcpCommunicator communicator, int timeout)
			{
				Message = message;
				Event = autoResetEvent;
				Communicator = communicator;
				Timeout = timeout;
			}
		}

	}

}
