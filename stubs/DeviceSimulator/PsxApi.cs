// Stands in for the device API of a PowerShare-X amplifier (device types PSX1204D, PSX2404D and
// PSX4804D, the ones Net/Scanner.cs DiscoverPSX keeps), written from the designer's client code:
// - HTTP POST /am on port 80 of the device's address with the JSON bodies of Net/Scanner.cs:
//   ACTION READ / WRITE of values by id (GetPsxDeviceName, SetPsxDeviceName, GetPsxBridges), whose
//   replies the designer reads as payload.action.values[i].data.<type>Value (stringValue,
//   boolValue), and a WRITE as done when the reply holds the text "result": 10;
//   SPECIALACTION requests: DEVICE_MANAGEMENT BLINK (BlinkPsxDevice), NETWORK_STATUS
//   (GetPsxNetworkStatuses: payload.specialAction.networkStatusResponse gateway and ips, the
//   interface named "eth0:static" or "eth0:dynamic" as HardwareManagerForm.DanteInfoAndColumns.cs reads the mode),
//   READ_AUDINATE_INFO (GetDanteFirmwareInfo: readdanteinfoResponse.data key/s_value) and
//   GET_LIVE_IMPEDANCE (GetPsxLiveImpedance: getLiveImpedanceResponse channel, frequency,
//   magnitude, variance).
// - the web socket ws://<address>:80/socket.io that GetPsxDipSwitches reads: one Socket.IO event
//   ("42" and a JSON array of name and data) whose data holds payload.readings.slows with the
//   output_process dip_switch of each channel and conf_slow dipsw_2ohm / dip_switch_energy_save.
// - HTTP POST /upload/update, the firmware file of Nodes/Gonzo.PowerShareX.cs UploadFwFileForPowerShareX
//   (multipart form data): kept as DIR/<ip>/psx-firmware.bin; the device then reports the version
//   in the file's name ("<fw string>_v<version>[_build].frm").
// - UDP port 12345 on the device's address: the DISCOVERYREQ of Scanner.DiscoverPSX and
//   Gonzo.DiscoverPSX, answered with DISCOVERYRESP lines as NetworkUtility.cs ScanResult.ParsePSX
//   reads them (MAC, the request's first line echoed, type, model id, OEM model code, firmware).
// All values live in one store by id: the device API's own ids, and for the special actions and
// the socket's readings the ids listed in PsxInitialValues. The store is kept in DIR/<ip>/psx.txt
// (one "id=data" line each, data as JSON, e.g. /Device/Config/Name={"type":"STRING","stringValue":"Amp"}),
// written on every change and read again before every request, so a test may change the file.
// Blinks are counted under /SpecialActions/Blink; every request is a line in log.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace DeviceSimulator
{
	partial class Device
	{
		const int PsxApiPort = 80;
		const int PsxDiscoveryPort = 12345;
		static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

		// The value store: id -> the "data" object of a READ reply ({"type":"STRING","stringValue":...}).
		readonly Dictionary<string, Dictionary<string, object>> psxValues = new Dictionary<string, Dictionary<string, object>>();

		bool IsPsx
		{
			get { return Type == "PSX1204D" || Type == "PSX2404D" || Type == "PSX4804D"; }
		}

		string PsxValuesFile
		{
			get { return Path.Combine(StateDir, "psx.txt"); }
		}

		/// <summary>
		/// The first value of every id the stand-in answers. To add ids, add SetPsxValue lines here
		/// (or call SetPsxValue from another part's start, after StartPsxApi). Types: STRING, BOOL,
		/// INT, FLOAT; the value is kept as data.<type in lower case>Value.
		/// </summary>
		void PsxInitialValues()
		{
			SetPsxValue("/Device/Config/Name", "STRING", Name);
			for (int channel = 0; channel < 4; channel++)
			{
				SetPsxValue("/Device/Audio/Presets/Live/OutputProcess/Channels/Channel-" + channel + "/Bridge/Value", "BOOL", false);
				// The socket's slow readings: 0 = 70V, 1 = 100V, 2 = low impedance (Gonzo.UpdateOutputConfig).
				SetPsxValue("/Meters/Slows/OutputProcess/Channel-" + channel + "/DipSwitch", "INT", 2);
				// GET_LIVE_IMPEDANCE of the channel.
				SetPsxValue("/LiveImpedance/Channel-" + channel + "/Frequency", "FLOAT", new[] { 100.0, 1000.0, 10000.0 });
				SetPsxValue("/LiveImpedance/Channel-" + channel + "/Magnitude", "FLOAT", new[] { 8.0, 8.0, 8.0 });
				SetPsxValue("/LiveImpedance/Channel-" + channel + "/Variance", "FLOAT", new[] { 0.0, 0.0, 0.0 });
			}
			SetPsxValue("/Meters/Slows/ConfSlow/DipSw2Ohm", "BOOL", false);
			SetPsxValue("/Meters/Slows/ConfSlow/DipSwitchEnergySave", "BOOL", false);
			// NETWORK_STATUS: the device's own address and MAC come from its spec.
			SetPsxValue("/Network/Gateway", "STRING", "127.0.0.1");
			SetPsxValue("/Network/Netmask", "STRING", "255.0.0.0");
			SetPsxValue("/Network/DanteMacAddress", "STRING", MacAddress.Replace('-', ':').ToLowerInvariant());
			// READ_AUDINATE_INFO keys.
			SetPsxValue("/Dante/Info/AUDINATE_POWERSOFT_VER", "STRING", "1.0.0");
			SetPsxValue("/SpecialActions/Blink", "INT", 0);
		}

		/// <summary>Sets one value of the store (and the device name the scan reports).</summary>
		public void SetPsxValue(string id, string type, object value)
		{
			lock (psxValues)
			{
				psxValues[id] = new Dictionary<string, object> { { "type", type }, { type.ToLowerInvariant() + "Value", value } };
			}
		}

		object PsxValue(string id)
		{
			Dictionary<string, object> data;
			return psxValues.TryGetValue(id, out data) ? data.Where(pair => pair.Key != "type").Select(pair => pair.Value).FirstOrDefault() : null;
		}

		void StartPsxApi(IPAddress address)
		{
			if (!IsPsx)
			{
				return;
			}
			PsxInitialValues();
			lock (psxValues)
			{
				LoadPsxValues();   // a file the test wrote before the start overrides the first values
				SavePsxValues();
			}
			var listener = new TcpListener(address, PsxApiPort);
			listener.Start();
			new Thread(() => AcceptLoop(listener, ServePsxHttp)) { IsBackground = true }.Start();
			var discovery = new UdpClient(new IPEndPoint(address, PsxDiscoveryPort));
			new Thread(() => ServePsxDiscovery(discovery)) { IsBackground = true }.Start();
		}

		void LoadPsxValues()
		{
			if (!File.Exists(PsxValuesFile))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(PsxValuesFile))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
				{
					psxValues[line.Substring(0, eq)] = Json.Deserialize<Dictionary<string, object>>(line.Substring(eq + 1));
				}
			}
		}

		void SavePsxValues()
		{
			WriteAtomically(PsxValuesFile, Encoding.UTF8.GetBytes(string.Concat(psxValues.Select(pair => pair.Key + "=" + Json.Serialize(pair.Value) + "\n"))));
		}

		#region HTTP

		void ServePsxHttp(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				client.ReceiveTimeout = 30000;
				// Request line and headers.
				var head = new StringBuilder();
				while (!head.ToString().EndsWith("\r\n\r\n"))
				{
					int b = stream.ReadByte();
					if (b < 0)
					{
						return;
					}
					head.Append((char)b);
				}
				string[] lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				string[] requestLine = lines[0].Split(' ');
				var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				foreach (string line in lines.Skip(1))
				{
					int colon = line.IndexOf(':');
					if (colon > 0)
					{
						headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
					}
				}
				string path = requestLine.Length > 1 ? requestLine[1].Split('?')[0] : "";
				string value;
				if (headers.TryGetValue("Upgrade", out value) && value.Equals("websocket", StringComparison.OrdinalIgnoreCase))
				{
					ServePsxSocket(stream, path, headers);
					return;
				}
				if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
				{
					WriteText(stream, "HTTP/1.1 100 Continue\r\n\r\n");
				}
				byte[] body = ReadHttpBody(stream, headers);
				string status = "200 OK";
				string reply = "";
				if (requestLine[0] == "POST" && path == "/am")
				{
					string request = Encoding.UTF8.GetString(body);
					Log("PSX API /am " + string.Concat(request.Where(c => !char.IsWhiteSpace(c))));
					reply = AnswerPsxApi(request);
					if (reply == null)
					{
						status = "400 Bad Request";
						reply = "";
					}
				}
				else if (requestLine[0] == "POST" && path == "/upload/update")
				{
					if (!ReceivePsxFirmware(headers, body))
					{
						status = "400 Bad Request";
					}
				}
				else
				{
					Log("PSX API " + lines[0] + ": not served");
					status = "404 Not Found";
				}
				byte[] replyBytes = Encoding.UTF8.GetBytes(reply);
				WriteText(stream, "HTTP/1.1 " + status + "\r\nContent-Type: application/json\r\nContent-Length: " + replyBytes.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(replyBytes, 0, replyBytes.Length);
				stream.Flush();
			}
		}

		static byte[] ReadHttpBody(Stream stream, Dictionary<string, string> headers)
		{
			string value;
			var body = new MemoryStream();
			if (headers.TryGetValue("Content-Length", out value))
			{
				CopyBytes(stream, body, long.Parse(value));
			}
			else if (headers.TryGetValue("Transfer-Encoding", out value) && value.Contains("chunked"))
			{
				while (true)
				{
					long size = Convert.ToInt64(ReadLine(stream).Split(';')[0].Trim(), 16);
					if (size == 0)
					{
						ReadLine(stream);
						break;
					}
					CopyBytes(stream, body, size);
					ReadLine(stream);
				}
			}
			return body.ToArray();
		}

		static void CopyBytes(Stream from, Stream to, long count)
		{
			var buffer = new byte[8192];
			while (count > 0)
			{
				int read = from.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
				if (read <= 0)
				{
					throw new IOException("the request ended early");
				}
				to.Write(buffer, 0, read);
				count -= read;
			}
		}

		static string ReadLine(Stream stream)
		{
			var line = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0 && b != '\n')
			{
				if (b != '\r')
				{
					line.Append((char)b);
				}
			}
			return line.ToString();
		}

		static void WriteText(Stream stream, string text)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}

		#endregion

		#region /am

		/// <summary>The reply to one /am request, or null when it is not understood.</summary>
		string AnswerPsxApi(string request)
		{
			Dictionary<string, object> body, payload;
			try
			{
				body = Json.Deserialize<Dictionary<string, object>>(request);
				payload = (Dictionary<string, object>)body["payload"];
			}
			catch (Exception)
			{
				return null;
			}
			object reply;
			lock (psxValues)
			{
				LoadPsxValues();
				switch (payload.ContainsKey("type") ? payload["type"] as string : null)
				{
					case "ACTION":
						reply = AnswerPsxAction(payload["action"] as Dictionary<string, object>);
						break;
					case "SPECIALACTION":
						reply = AnswerPsxSpecialAction(payload["specialAction"] as Dictionary<string, object>);
						break;
					default:
						reply = null;
						break;
				}
			}
			if (reply == null)
			{
				return null;
			}
			object clientId;
			body.TryGetValue("clientId", out clientId);
			// The designer takes a write as done on the text "result": 10 with one space.
			return Json.Serialize(new Dictionary<string, object> { { "clientId", clientId }, { "payload", reply } }).Replace("\"result\":", "\"result\": ");
		}

		object AnswerPsxAction(Dictionary<string, object> action)
		{
			string type = action == null ? null : action["type"] as string;
			if (type != "READ" && type != "WRITE")
			{
				return null;
			}
			var values = new List<object>();
			bool written = false;
			foreach (Dictionary<string, object> item in ((System.Collections.IEnumerable)action["values"]).Cast<Dictionary<string, object>>())
			{
				string id = (string)item["id"];
				var value = new Dictionary<string, object> { { "id", id } };
				if (type == "WRITE" && item.ContainsKey("data"))
				{
					psxValues[id] = (Dictionary<string, object>)item["data"];
					written = true;
					Log("PSX API WRITE " + id + " = " + Json.Serialize(item["data"]));
				}
				Dictionary<string, object> data;
				if (psxValues.TryGetValue(id, out data))
				{
					value["data"] = data;
					value["result"] = 10;
				}
				else
				{
					value["result"] = 0;
				}
				values.Add(value);
			}
			if (written)
			{
				SavePsxValues();
				string name = PsxValue("/Device/Config/Name") as string;
				if (name != null && name != Name)
				{
					lock (sync)
					{
						Name = name;
						SaveState();
					}
				}
			}
			return new Dictionary<string, object> { { "type", "ACTION" }, { "action", new Dictionary<string, object> { { "type", type }, { "values", values } } } };
		}

		object AnswerPsxSpecialAction(Dictionary<string, object> specialAction)
		{
			string type = specialAction == null ? null : specialAction["type"] as string;
			var answer = new Dictionary<string, object> { { "type", type } };
			switch (type)
			{
				case "DEVICE_MANAGEMENT":
					object management;
					string what = specialAction.TryGetValue("deviceManagement", out management) ? ((Dictionary<string, object>)management)["type"] as string : null;
					if (what != "BLINK")
					{
						return null;
					}
					SetPsxValue("/SpecialActions/Blink", "INT", Convert.ToInt32(PsxValue("/SpecialActions/Blink") ?? 0) + 1);
					SavePsxValues();
					Log("PSX API BLINK");
					answer["deviceManagementResponse"] = new Dictionary<string, object> { { "type", what }, { "result", 10 } };
					break;
				case "NETWORK_STATUS":
					answer["networkStatusResponse"] = new Dictionary<string, object>
					{
						{ "gateway", PsxValue("/Network/Gateway") },
						{ "ips", new object[]
							{
								new Dictionary<string, object> { { "interface", "eth0:" + (networkType == "DHCP" ? "dynamic" : "static") }, { "ip", IPAddress }, { "netmask", PsxValue("/Network/Netmask") }, { "macaddress", MacAddress.Replace('-', ':').ToLowerInvariant() } },
								new Dictionary<string, object> { { "interface", "dante-p" }, { "macaddress", PsxValue("/Network/DanteMacAddress") } },
							}
						},
					};
					break;
				case "READ_AUDINATE_INFO":
					const string prefix = "/Dante/Info/";
					answer["readdanteinfoResponse"] = new Dictionary<string, object>
					{
						{ "data", psxValues.Keys.Where(id => id.StartsWith(prefix)).Select(id => new Dictionary<string, object> { { "key", id.Substring(prefix.Length) }, { "s_value", PsxValue(id) } }).ToArray() },
					};
					break;
				case "GET_LIVE_IMPEDANCE":
					object request;
					int channel = specialAction.TryGetValue("getLiveImpedance", out request) ? Convert.ToInt32(((Dictionary<string, object>)request)["channel"]) : -1;
					string id = "/LiveImpedance/Channel-" + channel + "/";
					if (!psxValues.ContainsKey(id + "Frequency"))
					{
						return null;
					}
					answer["getLiveImpedanceResponse"] = new Dictionary<string, object>
					{
						{ "channel", channel },
						{ "frequency", PsxValue(id + "Frequency") },
						{ "magnitude", PsxValue(id + "Magnitude") },
						{ "variance", PsxValue(id + "Variance") },
					};
					break;
				default:
					Log("PSX API SPECIALACTION " + type + ": not served");
					return null;
			}
			return new Dictionary<string, object> { { "type", "SPECIALACTION" }, { "specialAction", answer } };
		}

		#endregion

		#region Socket.IO slow readings

		/// <summary>
		/// The web socket handshake, then one event with the slow readings; the link stays open
		/// until the designer closes it.
		/// </summary>
		void ServePsxSocket(NetworkStream stream, string path, Dictionary<string, string> headers)
		{
			string key;
			if (!path.StartsWith("/socket.io") || !headers.TryGetValue("Sec-WebSocket-Key", out key))
			{
				WriteText(stream, "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
				return;
			}
			string accept;
			using (var sha1 = SHA1.Create())
			{
				accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
			}
			WriteText(stream, "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
			Log("PSX API " + path + ": socket opened");
			string message;
			lock (psxValues)
			{
				LoadPsxValues();
				var outputs = Enumerable.Range(0, 4)
					.Select(channel => new Dictionary<string, object> { { "dip_switch", PsxValue("/Meters/Slows/OutputProcess/Channel-" + channel + "/DipSwitch") } })
					.ToArray();
				var slows = new Dictionary<string, object>
				{
					{ "output_process", outputs },
					{ "conf_slow", new Dictionary<string, object>
						{
							{ "dipsw_2ohm", PsxValue("/Meters/Slows/ConfSlow/DipSw2Ohm") },
							{ "dip_switch_energy_save", PsxValue("/Meters/Slows/ConfSlow/DipSwitchEnergySave") },
						}
					},
				};
				var data = new Dictionary<string, object> { { "payload", new Dictionary<string, object> { { "readings", new Dictionary<string, object> { { "slows", slows } } } } } };
				message = "42" + Json.Serialize(new object[] { "slow_meters", data });
			}
			// One unmasked text frame.
			byte[] text = Encoding.UTF8.GetBytes(message);
			var frame = new MemoryStream();
			frame.WriteByte(0x81);
			if (text.Length < 126)
			{
				frame.WriteByte((byte)text.Length);
			}
			else
			{
				frame.WriteByte(126);
				frame.WriteByte((byte)(text.Length >> 8));
				frame.WriteByte((byte)text.Length);
			}
			frame.Write(text, 0, text.Length);
			stream.Write(frame.ToArray(), 0, (int)frame.Length);
			stream.Flush();
			var rest = new byte[1024];
			while (stream.Read(rest, 0, rest.Length) > 0)
			{
			}
		}

		#endregion

		#region Firmware and discovery

		/// <summary>Keeps the uploaded file; its name gives the version the device reports.</summary>
		bool ReceivePsxFirmware(Dictionary<string, string> headers, byte[] body)
		{
			string contentType;
			headers.TryGetValue("Content-Type", out contentType);
			int at = contentType == null ? -1 : contentType.IndexOf("boundary=");
			if (at < 0)
			{
				Log("PSX firmware refused: no multipart body");
				return false;
			}
			string boundary = "--" + contentType.Substring(at + 9).Trim('"');
			string text = Wire.GetString(body);
			int part = text.IndexOf(boundary);
			int start = part < 0 ? -1 : text.IndexOf("\r\n\r\n", part);
			int end = start < 0 ? -1 : text.IndexOf("\r\n" + boundary, start);
			if (end < 0)
			{
				Log("PSX firmware refused: no file part");
				return false;
			}
			string partHead = text.Substring(part, start - part);
			int nameAt = partHead.IndexOf("filename=");
			string fileName = nameAt < 0 ? "" : partHead.Substring(nameAt + 9).Split(';', '\r')[0].Trim().Trim('"');
			byte[] file = Wire.GetBytes(text.Substring(start + 4, end - start - 4));
			WriteAtomically(Path.Combine(StateDir, "psx-firmware.bin"), file);
			int version = fileName.IndexOf("_v");
			if (version >= 0)
			{
				lock (sync)
				{
					Firmware = Path.GetFileNameWithoutExtension(fileName.Substring(version + 2)).Replace("_build", "");
					SaveState();
				}
			}
			Log("PSX firmware received: " + fileName + ", " + file.Length + " bytes, version " + Firmware);
			return true;
		}

		/// <summary>DISCOVERYREQ: "first\nsecond\nDISCOVERYREQ\n0\0", answered to its sender.</summary>
		void ServePsxDiscovery(UdpClient socket)
		{
			while (true)
			{
				byte[] data = ReceiveDatagram(socket, out IPEndPoint from);
				string[] request = Encoding.ASCII.GetString(data).TrimEnd('\0').Split('\n');
				if (request.Length < 3 || request[2] != "DISCOVERYREQ")
				{
					continue;
				}
				string modelId, oem;
				switch (Type)
				{
					case "PSX1204D": modelId = "DQ1204-2404"; oem = "343_7E0E4384"; break;
					case "PSX2404D": modelId = "DQ2404-2404"; oem = "343_5F49437E"; break;
					default: modelId = "DQ4804-4804"; oem = "343_7CE7437A"; break;
				}
				string reply;
				lock (sync)
				{
					reply = string.Join("\n", MacAddress.Replace('-', ':').ToLowerInvariant(), request[0], "DISCOVERYRESP", "0", Name, IPAddress, modelId, "", oem, Firmware) + "\0";
				}
				Log("PSX discovery from " + from);
				byte[] bytes = Encoding.ASCII.GetBytes(reply);
				socket.Send(bytes, bytes.Length, from);
			}
		}

		#endregion
	}
}
