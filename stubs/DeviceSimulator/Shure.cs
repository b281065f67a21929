// Stands in for the Shure devices that the designer controls over their text link (microphones
// type=MXA310/MXA910, wireless receivers type=MXWAPT2/4/8 and ULXD4D/ULXD4Q), which this machine
// lacks; written from the designer's client code: Nodes/ShureMicBase.cs (the link to port 2202 of
// the device's address, SetIdentify/GetIdentify, ParseShureResponse) and the GET and SET messages of
// Nodes/ShureMic.cs, Nodes/ShureMXWAPT.cs and Nodes/ShureULXD4.cs.
// - TCP port 2202 on the device's address: "< GET [index] NAME >" is answered
//   "< REP [index] NAME value >" with the value kept for that name (and index), when one is kept;
//   "< SET [index] NAME value >" keeps the value and is answered the same way.
// The values are kept in DIR/<ip>/shure.txt ("[index ]NAME=value" lines), read before each request,
// so a test may give the device its state there; log.txt holds a line per request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceSimulator
{
	partial class Device
	{
		const int ShurePort = 2202;
		static readonly string[] ShureTypes = { "MXA310", "MXA910", "MXWAPT2", "MXWAPT4", "MXWAPT8", "ULXD4D", "ULXD4Q" };

		void StartShure(System.Net.IPAddress address)
		{
			if (!ShureTypes.Contains(Type))
			{
				return;
			}
			var listener = new TcpListener(address, ShurePort);
			listener.Start();
			new Thread(() => AcceptLoop(listener, ServeShure)) { IsBackground = true }.Start();
		}

		void ServeShure(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			var request = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				if (b != '>')
				{
					request.Append((char)b);
					continue;
				}
				string reply = ShureRequest(request.ToString().Trim().TrimStart('<').Trim());
				request.Clear();
				if (reply != null)
				{
					byte[] bytes = Wire.GetBytes("< REP " + reply + " >");
					stream.Write(bytes, 0, bytes.Length);
				}
			}
		}

		/// <summary>The "[index] NAME value" that answers a GET or SET, or null when nothing is kept for it.</summary>
		string ShureRequest(string request)
		{
			Log("shure " + request);
			string[] words = request.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2 || (words[0] != "GET" && words[0] != "SET"))
			{
				return null;
			}
			int valueAt = int.TryParse(words[1], out _) ? 3 : 2;
			if (words.Length < valueAt)
			{
				return null;
			}
			string key = string.Join(" ", words, 1, valueAt - 1);
			lock (sync)
			{
				string file = Path.Combine(StateDir, "shure.txt");
				var values = new Dictionary<string, string>();
				if (File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file).Where(x => x.Contains('=')))
					{
						values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
					}
				}
				if (words[0] == "SET" && words.Length > valueAt)
				{
					values[key] = string.Join(" ", words, valueAt, words.Length - valueAt);
					File.WriteAllLines(file, values.Select(x => x.Key + "=" + x.Value));
				}
				return values.TryGetValue(key, out string value) ? key + " " + value : null;
			}
		}
	}
}
