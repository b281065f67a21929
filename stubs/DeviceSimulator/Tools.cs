// Stands in for what the devices of a design answer to the designer's Tools commands, read from the
// designer's client code:
// - the PSXProxiesStatus request of Nodes/ESP.5.cs (SendPSXProxyListReq, command 0x38 0x00 in
//   Net/NetworkUtility.cs, framed as "5600"), whose JSON reply Views/PSXProxiesDialog.cs
//   (ParsePSXProxyList, PSXProxyStatus.Parse) reads as a ProxyList of DeviceName, IPaddress, Type
//   and Status entries;
// - TCP port 10001 on the device's address: the scan request of Net/Scanner.cs TcpScan, which
//   remote connection mode (ExternalScan) sends to a design address whose UDP scan got no answer
//   in time; served as the command port is;
// - for a PowerShare-X amplifier (type PSX...), HTTP port 80 on its address: the device API that
//   Net/Scanner.cs GetPsxDeviceName posts to /am (a READ action of /Device/Config/Name), answered
//   with the device's name in payload.action.values[0].data.stringValue, as the scan reads it.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DeviceSimulator
{
	partial class Device
	{
		const int TcpScanPort = 10001;

		void StartTcpScan(IPAddress address)
		{
			// A device whose command port is this one (a decoder) serves the scan there already.
			if (Port != TcpScanPort)
			{
				var listener = new TcpListener(address, TcpScanPort);
				listener.Start();
				new Thread(() => AcceptLoop(listener, ServeCommands)) { IsBackground = true }.Start();
			}
			if (Type.StartsWith("PSX"))
			{
				var api = new HttpListener();
				api.Prefixes.Add("http://" + IPAddress + ":80/");
				api.Start();
				new Thread(() => ServePsxApi(api)) { IsBackground = true }.Start();
			}
		}

		void ServePsxApi(HttpListener api)
		{
			while (true)
			{
				HttpListenerContext context = api.GetContext();
				string request;
				using (var reader = new StreamReader(context.Request.InputStream))
				{
					request = reader.ReadToEnd();
				}
				string compact = string.Concat(request.Split(' ', '\t', '\r', '\n'));
				Log("PSX API " + context.Request.Url.AbsolutePath + " " + compact);
				string reply = null;
				if (context.Request.Url.AbsolutePath == "/am" && compact.Contains("\"type\":\"READ\"") && compact.Contains("\"id\":\"/Device/Config/Name\""))
				{
					lock (sync)
					{
						reply = "{\"payload\":{\"type\":\"ACTION\",\"action\":{\"type\":\"READ\",\"values\":[{\"id\":\"/Device/Config/Name\",\"data\":{\"stringValue\":\"" + Name + "\"}}]}}}";
					}
				}
				context.Response.StatusCode = reply != null ? 200 : 400;
				byte[] body = System.Text.Encoding.UTF8.GetBytes(reply ?? "");
				context.Response.ContentType = "application/json";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		/// <summary>
		/// The PowerShare-X proxies this processor runs: the designer starts none on a processor
		/// (it only connects to one there), so the list is empty.
		/// </summary>
		string PSXProxiesStatus()
		{
			return "{\"ProxyList\":[]}";
		}
	}
}
