// Stands in for the networked devices of a design (DSP processors and amplifiers) that this machine
// lacks; written from the designer's client code: the UDP scan of Net/Scanner.cs (OldScan,
// ScanIPRange, UdpScan, ProcessScanResults, ScanResult.Parse), the TCP device link of
// Net/TCP/TcpCommunicator.cs and Net/DeviceCommunicationListenerThread.cs (ActionMessage framing in
// Net/NetworkUtility.cs), the requests of Nodes/NetworkNode*.cs, Nodes/VersionedNetworkDevice.cs and
// Nodes/FlexibleNetworkTypeNode.cs with the reply parsers of Net/ESPInfo.cs,
// Net/ESPCompatibilityInfo.cs and Net/Norvivex.Creator.Net.cs, and the meter link of
// Net/LevelMonitor*.cs.
//
// Each device is given on the command line and lives on its own loopback address:
//   DeviceSimulator.exe --state DIR [--scan ADDRESS] --device type=ESP,ip=127.0.0.2,mac=00-0C-8A-00-00-02,
//       fw=2.000,name=Rack,main=yes,port=10055,monitor=10056,mincreator=0,cards=STD4INS2/STD4OUTS2 [--device ...]
//   (cards: the expansion card in each slot from slot 1, IOCardType names or numbers, optionally
//   with the card's firmware version: STD4INS2@1.2)
// - UDP port 9010 on the device's address (and on --scan ADDRESS, the project's broadcast address,
//   for every device): "Scan" is answered with STX "<type> <ip>:<mac>:<firmware>" ETX.
// - TCP port (port=) on the device's address: STX sender(8) receiver(8) main(2) sub(2) parameters ETX
//   requests, each answered with the same main and sub + 1 (the designer matches on main only).
//   The device keeps what it is sent: netlist, project file, system mute, standby, name, network
//   type and address; DIR/<ip>/ holds netlist.txt, project.bin and state.txt (key=value lines),
//   rewritten on every change, and log.txt with one line per request.
// - TCP port (monitor=) on the device's address: the level monitor. A start request
//   (length, 0, count, interval, module ids) makes the device send level packets for those
//   modules every interval until an end request (length, 1) or the link closes.
// - Firmware updates (TFTP and the flash request): see Firmware.cs; the speaker EQ file: EQ.cs;
//   the Shure devices' text link: Shure.cs.
// The program runs until it is killed or its standard input closes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceSimulator
{
	static class Program
	{
		const int ScanPort = 9010;

		static int Main(string[] args)
		{
			string stateDir = Path.Combine(Directory.GetCurrentDirectory(), "devices");
			string scanAddress = null;
			var devices = new List<Device>();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--state" && i + 1 < args.Length)
				{
					stateDir = args[++i];
				}
				else if (args[i] == "--scan" && i + 1 < args.Length)
				{
					scanAddress = args[++i];
				}
				else if (args[i] == "--device" && i + 1 < args.Length)
				{
					devices.Add(Device.FromSpec(args[++i]));
				}
			}
			if (devices.Count == 0)
			{
				Console.Error.WriteLine("usage: DeviceSimulator --state DIR [--scan ADDRESS] --device type=ESP,ip=127.0.0.2,mac=00-0C-8A-00-00-02,fw=2.000,name=Rack,main=yes,port=10055,monitor=10056 [--device ...]");
				return 2;
			}
			foreach (Device device in devices)
			{
				if (!IPAddress.IsLoopback(IPAddress.Parse(device.IPAddress)))
				{
					Console.Error.WriteLine("device address " + device.IPAddress + " is not a loopback address");
					return 2;
				}
				device.StateDir = Path.Combine(stateDir, device.IPAddress);
				device.Start();
			}
			if (scanAddress != null)
			{
				var all = new UdpClient(new IPEndPoint(IPAddress.Parse(scanAddress), ScanPort));
				new Thread(() => AnswerScans(all, devices)) { IsBackground = true }.Start();
			}
			Console.WriteLine("ready");
			Console.Out.Flush();
			// Runs until killed or until the starting process closes standard input.
			while (Console.In.Read() >= 0)
			{
			}
			return 0;
		}

		/// <summary>
		/// The scan socket of the project's broadcast address: each device answers from its own socket.
		/// </summary>
		static void AnswerScans(UdpClient udp, List<Device> devices)
		{
			while (true)
			{
				byte[] data = Device.ReceiveDatagram(udp, out IPEndPoint from);
				if (Encoding.ASCII.GetString(data) == "Scan")
				{
					foreach (Device device in devices)
					{
						device.AnswerScan(from);
					}
				}
			}
		}
	}

	/// <summary>
	/// One device: its identity, what it was sent, and its sockets.
	/// </summary>
	partial class Device
	{
		const char STX = '\x02';
		const char ETX = '\x03';
		static readonly Encoding Wire = Encoding.GetEncoding(28591);   // one byte per character

		public string Type = "ESP";
		public string IPAddress;
		public string MacAddress;
		public string Firmware = "2.000";
		public string Name = "";
		public bool IsMain;
		public int Port = 10055;
		public int MonitorPort = 10056;
		public double MinCreatorVersion;
		public string[] Cards = new string[0];
		public string StateDir;

		// What the designer has set.
		readonly object sync = new object();
		bool systemMute;
		bool standby;
		string networkType = "Fixed_IP";
		string pendingAddress;
		string netlist;
		byte[] projectFile;
		string clock;
		int reboots;
		UdpClient scanSocket;

		public static Device FromSpec(string spec)
		{
			var device = new Device();
			foreach (string pair in spec.Split(','))
			{
				int eq = pair.IndexOf('=');
				if (eq < 0) continue;
				string key = pair.Substring(0, eq).Trim().ToLowerInvariant();
				string value = pair.Substring(eq + 1).Trim();
				switch (key)
				{
					case "type": device.Type = value; break;
					case "ip": device.IPAddress = value; break;
					case "mac": device.MacAddress = value; break;
					case "fw": device.Firmware = value; break;
					case "name": device.Name = value; break;
					case "main": device.IsMain = value.Equals("yes", StringComparison.OrdinalIgnoreCase) || value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase); break;
					case "port": device.Port = int.Parse(value); break;
					case "monitor": device.MonitorPort = int.Parse(value); break;
					case "mincreator": device.MinCreatorVersion = double.Parse(value, CultureInfo.InvariantCulture); break;
					case "cards": device.Cards = value.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries); break;
				}
			}
			if (device.MacAddress == null)
			{
				byte[] octets = System.Net.IPAddress.Parse(device.IPAddress).GetAddressBytes();
				device.MacAddress = "00-0C-8A-" + string.Join("-", octets.Skip(1).Select(b => b.ToString("X2")));
			}
			return device;
		}

		public void Start()
		{
			Directory.CreateDirectory(StateDir);
			SaveState();
			var address = System.Net.IPAddress.Parse(IPAddress);
			scanSocket = new UdpClient(new IPEndPoint(address, 9010));
			new Thread(ScanLoop) { IsBackground = true }.Start();
			var listener = new TcpListener(address, Port);
			listener.Start();
			new Thread(() => AcceptLoop(listener, ServeCommands)) { IsBackground = true }.Start();
			var monitor = new TcpListener(address, MonitorPort);
			monitor.Start();
			new Thread(() => AcceptLoop(monitor, ServeLevelMonitor)) { IsBackground = true }.Start();
			StartIndirect(address, listener, monitor);
			StartFirmware();
			StartTcpScan(address);
			StartPsxApi(address);
			StartEndpoint(address);
			StartShure(address);
		}

		#region Scan

		void ScanLoop()
		{
			UdpClient socket = scanSocket;
			while (true)
			{
				IPEndPoint from = null;
				byte[] data;
				try
				{
					data = socket.Receive(ref from);
				}
				catch (SocketException)
				{
					continue;
				}
				catch (ObjectDisposedException)
				{
					return;   // the device moved to another address
				}
				string aec = AecState(Wire.GetString(data));
				if (Wire.GetString(data) == "Scan")
				{
					AnswerScan(from);
				}
				else if (aec != null)
				{
					byte[] reply = Wire.GetBytes(STX + aec + ETX);
					lock (scanSocket)
					{
						scanSocket.Send(reply, reply.Length, from);
					}
				}
			}
		}

		string ScanText()
		{
			return Type + " " + IPAddress + ":" + MacAddress + ":" + Firmware;
		}

		public void AnswerScan(IPEndPoint to)
		{
			byte[] reply = Wire.GetBytes(STX + ScanText() + ETX);
			lock (scanSocket)
			{
				scanSocket.Send(reply, reply.Length, to);
			}
			Log("Scan from " + to);
		}

		#endregion

		/// <summary>The next datagram on the socket; a failed receive (a port-unreachable report) is passed over.</summary>
		internal static byte[] ReceiveDatagram(UdpClient udp, out IPEndPoint from)
		{
			while (true)
			{
				from = null;
				try
				{
					return udp.Receive(ref from);
				}
				catch (SocketException)
				{
				}
			}
		}

		static void AcceptLoop(TcpListener listener, Action<TcpClient> serve)
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;   // stopped: the device moved to another address
				}
				new Thread(() =>
				{
					try
					{
						serve(client);
					}
					catch (IOException)
					{
					}
					catch (SocketException)
					{
					}
					catch (ObjectDisposedException)
					{
					}
					finally
					{
						client.Close();
					}
				}) { IsBackground = true }.Start();
			}
		}

		#region Device commands

		/// <summary>
		/// The next request framed by STX and ETX (bytes outside a frame are skipped), or null when
		/// the link closes.
		/// </summary>
		static string ReadFrame(NetworkStream stream)
		{
			var frame = new StringBuilder();
			bool inFrame = false;
			while (true)
			{
				int b = stream.ReadByte();
				if (b < 0)
				{
					return null;
				}
				if (b == STX)
				{
					frame.Clear();
					inFrame = true;
					continue;
				}
				if (!inFrame)
				{
					continue;
				}
				if (b != ETX)
				{
					frame.Append((char)b);
					continue;
				}
				return frame.ToString();
			}
		}

		void ServeCommands(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			while (true)
			{
				string text = ReadFrame(stream);
				if (text == null)
				{
					return;
				}
				if (text.Length < 20)
				{
					continue;
				}
				string sender = text.Substring(0, 8);
				string receiver = text.Substring(8, 8);
				int main, sub;
				if (!int.TryParse(text.Substring(16, 2), out main) || !int.TryParse(text.Substring(18, 2), out sub))
				{
					continue;
				}
				string parameters = text.Substring(20);
				// Files follow their request as raw bytes; the request gives their length.
				byte[] extension = null;
				if ((main == 8 && sub == 0) || (main == 0x17 && sub == 0) || (main == 0x1E && sub == 0))
				{
					int length;
					if (int.TryParse(parameters, out length) && length > 0)
					{
						extension = ReadExactly(stream, length);
					}
				}

				Log(string.Format("{0:00}{1:00} {2}", main, sub, parameters.Length > 60 ? parameters.Substring(0, 60) + "..." : parameters));
				Action<string> send = text =>
				{
					byte[] frame = Wire.GetBytes(STX + receiver + sender + main.ToString("00") + (sub + 1).ToString("00") + text + ETX);
					lock (stream)
					{
						stream.Write(frame, 0, frame.Length);
					}
				};
				if (main * 100 + sub == 5702)   // AutoVolumeExecReq: the step runs beside the link and replies as it goes (AutoVolume.cs)
				{
					RunAutoVolumeStep(parameters, send);
					continue;
				}
				byte[] fileReply;
				string reply = Handle(main, sub, parameters, extension, out fileReply);
				if (reply == null)
				{
					continue;
				}
				lock (stream)
				{
					send(reply);
					if (fileReply != null)
					{
						stream.Write(fileReply, 0, fileReply.Length);
					}
				}
			}
		}

		static byte[] ReadExactly(Stream stream, int count)
		{
			var buffer = new byte[count];
			int offset = 0;
			while (offset < count)
			{
				int n = stream.Read(buffer, offset, count - offset);
				if (n <= 0)
				{
					throw new IOException("link closed");
				}
				offset += n;
			}
			return buffer;
		}

		/// <summary>
		/// The device's answer to one request: the reply's parameters, or null for requests that get
		/// none. fileReply: raw bytes sent after the reply.
		/// </summary>
		string Handle(int main, int sub, string parameters, byte[] extension, out byte[] fileReply)
		{
			fileReply = null;
			lock (sync)
			{
				switch (main * 100 + sub)
				{
					case 0000:   // HandShakeReq: the firmware version
						return Firmware;
					case 0100:   // AudioIOInfoReq
					case 0102:   // AudioIOFullInfoReq: the card in each slot and its version
						return AudioIO();
					case 0600:   // TechnicInfoReq: no control panels are attached
						return "";
					case 0302:   // SendNetListReq
						netlist = parameters;
						SaveState();
						return "NORMAL";
					case 0800:   // XMLFileSendReq: the project file
						projectFile = extension ?? new byte[0];
						SaveState();
						return "NORMAL";
					case 0803:   // XMLFileReceiveReq: the stored project file follows the reply
						fileReply = projectFile ?? new byte[0];
						return fileReply.Length.ToString(CultureInfo.InvariantCulture);
					case 0900:   // CurrentTimeSendReq: no reply
						clock = parameters;
						SaveState();
						return null;
					case 1100:   // SystemMuteOnReq
						systemMute = true;
						SaveState();
						return "NORMAL";
					case 1102:   // SystemMuteOffReq
						systemMute = false;
						SaveState();
						return "NORMAL";
					case 1104:   // SystemMuteQuiryReq
						return systemMute ? "ON" : "OFF";
					case 1300:   // CreatorInfoReq
						return "LED_LIMIT=0;" + (Name.Length > 0 ? "ESPNAME=\"" + Name + "\";" : "") + "MAIN=" + (IsMain ? "YES" : "NO") + ";";
					case 1700:   // CheckCompatibilityReq: "CREATOR=x.xxx;"
						return Compatibility(parameters);
					case 2300:   // SendEQPresetFileReq (EQ.cs)
						return ReceiveEQFile(extension);
					case 2100:   // StandbyStartReq
						standby = true;
						SaveState();
						return "STANDBY";
					case 2102:   // StandbyEndReq
						standby = false;
						SaveState();
						return "ON";
					case 2104:   // StandbyStateReq
						return standby ? "STANDBY" : "ON";
					case 2500:   // SendNetworkTypeReq
						networkType = parameters == "DHCP" ? "DHCP" : "Fixed_IP";
						SaveState();
						return "NORMAL";
					case 2600:   // SendDeviceNameReq
						Name = parameters.Trim('"');
						SaveState();
						return "NORMAL";
					case 2900:   // SendRebootReq: a new address takes effect
						reboots++;
						if (pendingAddress != null)
						{
							IPAddress = pendingAddress;
							pendingAddress = null;
						}
						SaveState();
						return "NORMAL";
					case 3300:   // MiscInfoReq
						return "NETWORK_TYPE=" + networkType + ";";
					case 3900:   // NetListErrorReq: an error when no netlist is held
						return string.IsNullOrEmpty(netlist) ? "TRUE" : "FALSE";
					case 5001:   // EndPointSetReq: may the designer control the device's endpoints (Dante.cs)
						return SetEndpointControl(parameters);
					case 5100:   // ScanReq
						return ScanText();
					case 5600:   // PSXProxiesStatus (Tools.cs)
						return PSXProxiesStatus();
					case 5700:   // AutoVolumeInfoReq, AutoVolumeGetCalibrationReq, AutoVolumeSuspendReq (AutoVolume.cs)
					case 5704:
					case 5706:
						return AutoVolumeRequest(main * 100 + sub, parameters);
					case 5200:   // UpdateAecReq (main 0x34): the AEC file is fetched from the computer (Aec.cs)
						return UpdateAec(parameters);
					case 2800:   // ClearAlarmReq, ClearAlarmLogReq, AlarmLogReceiveReq (Alarms.cs)
					case 2802:
					case 2803:
					case 3201:   // the load test (Alarms.cs)
					case 3203:
					case 3205:
					case 3207:
					case 3209:
						return AlarmRequest(main * 100 + sub, parameters);
					default:
						return "NORMAL";
				}
			}
		}

		string AudioIO()
		{
			var text = new StringBuilder();
			for (int i = 0; i < Cards.Length; i++)
			{
				string[] card = Cards[i].Split('@');
				text.Append("SLOT" + (i + 1) + "=" + card[0] + ";VERSION" + (i + 1) + "=" + (card.Length > 1 ? card[1] : "1.000") + ";");
			}
			return text.ToString();
		}

		string Compatibility(string parameters)
		{
			double creator = 0;
			foreach (string token in parameters.Split(';'))
			{
				string[] parts = token.Split('=');
				if (parts.Length == 2 && parts[0].Trim() == "CREATOR")
				{
					double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out creator);
				}
			}
			bool matched = creator >= MinCreatorVersion;
			return "RESULT=" + (matched ? "MATCHED" : "UNMATCHED") + ";ESP_VERSION=" + Firmware + ";MIN_ESP_VERSION=" + Firmware + ";NETWORK_TYPE=" + networkType + ";" + EQPresetVersionField();
		}

		#endregion

		#region Level monitor

		void ServeLevelMonitor(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			Timer timer = null;
			var start = DateTime.Now;
			try
			{
				while (true)
				{
					byte[] head = ReadExactly(stream, 4);
					int length = BitConverter.ToInt32(head, 0);
					if (length < 8)
					{
						continue;
					}
					byte[] body = ReadExactly(stream, length - 4);
					int type = BitConverter.ToInt32(body, 0);
					timer?.Dispose();
					timer = null;
					if (type != 0 || body.Length < 12)
					{
						Log("level monitor end");
						continue;
					}
					int count = BitConverter.ToInt32(body, 4);
					int interval = Math.Max(20, BitConverter.ToInt32(body, 8));
					var ids = new List<int>();
					for (int i = 0; i < count && 12 + 4 * i + 4 <= body.Length; i++)
					{
						ids.Add(BitConverter.ToInt32(body, 12 + 4 * i));
					}
					Log("level monitor start " + string.Join(" ", ids) + " every " + interval + " ms");
					timer = new Timer(_ =>
					{
						byte[] packet = LevelPacket(ids, (DateTime.Now - start).TotalSeconds);
						lock (stream)
						{
							try
							{
								stream.Write(packet, 0, packet.Length);
							}
							catch (Exception)
							{
							}
						}
					}, null, 0, interval);
				}
			}
			finally
			{
				timer?.Dispose();
				Log("level monitor link closed");
			}
		}

		/// <summary>
		/// A level packet: length, type 100, 64 input and 64 output pin bytes, module count, and for
		/// each module its level type, level count, id (16 bits) and levels (dB). Muted, every level
		/// is at the floor; otherwise the device meters a slow test signal that sweeps -40..0 dB.
		/// </summary>
		byte[] LevelPacket(List<int> ids, double seconds)
		{
			var body = new MemoryStream();
			var writer = new BinaryWriter(body);
			writer.Write(100);
			writer.Write(new byte[64]);
			writer.Write(new byte[64]);
			writer.Write(ids.Count);
			bool muted;
			lock (sync)
			{
				muted = systemMute || standby;
			}
			float level = muted ? -100f : (float)(-20 + 20 * Math.Sin(seconds));
			foreach (int id in ids)
			{
				writer.Write((byte)0);
				writer.Write((byte)2);
				writer.Write((ushort)id);
				writer.Write(level);
				writer.Write(level);
			}
			writer.Flush();
			byte[] data = body.ToArray();
			var packet = new byte[data.Length + 4];
			BitConverter.GetBytes(packet.Length).CopyTo(packet, 0);
			data.CopyTo(packet, 4);
			return packet;
		}

		#endregion

		#region State files

		void SaveState()
		{
			var lines = new List<string>
			{
				"type=" + Type,
				"ip=" + IPAddress,
				"mac=" + MacAddress,
				"cards=" + string.Join("/", Cards),
				"name=" + Name,
				"mute=" + (systemMute ? "ON" : "OFF"),
				"standby=" + (standby ? "ON" : "OFF"),
				"networkType=" + networkType,
				"pendingAddress=" + (pendingAddress ?? ""),
				"reboots=" + reboots,
				"aec=" + aecVersion,
				"endpointControl=" + endpointControl,
				"clock=" + (clock ?? ""),
				"netlistLength=" + (netlist ?? "").Length,
				"projectFileLength=" + (projectFile == null ? 0 : projectFile.Length),
			};
			WriteAtomically(Path.Combine(StateDir, "state.txt"), Encoding.UTF8.GetBytes(string.Join("\n", lines) + "\n"));
			if (netlist != null)
			{
				WriteAtomically(Path.Combine(StateDir, "netlist.txt"), Wire.GetBytes(netlist));
			}
			if (projectFile != null)
			{
				WriteAtomically(Path.Combine(StateDir, "project.bin"), projectFile);
			}
		}

		static void WriteAtomically(string path, byte[] data)
		{
			string temp = path + ".tmp";
			File.WriteAllBytes(temp, data);
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			File.Move(temp, path);
		}

		void Log(string line)
		{
			lock (StateDir)
			{
				File.AppendAllText(Path.Combine(StateDir, "log.txt"), DateTime.Now.ToString("HH:mm:ss.fff ") + line + "\n");
			}
		}

		#endregion
	}
}
