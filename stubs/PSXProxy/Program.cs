// Stand-in for PSXProxy.exe, the proxy that PSXService starts for each netlist (or IP address
// table) and that talks to the DSP devices. It takes the arguments that ProxyControl.Run gives
// (monitor port, proxy id, netlist file or IP address table, optional "v"), connects to the
// service's monitor port on this machine, sends "<proxy id>~<IP address table>" and stays
// connected until the service closes the socket, then exits. Meanwhile it is the device's proxy
// for the designer (General/IDEForm.GoOnline.cs ConnectThroughProxy): it listens on this machine at the
// port of the table entry's MA= key and passes each link on, both ways, to the same port at the
// entry's address (the device, or the device stand-in, which speaks the designer's own protocol).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PSXProxy
{
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length < 3 || !int.TryParse(args[0], out var port))
			{
				Console.Error.WriteLine("usage: PSXProxy <monitor port> <proxy id> <netlist file | IP address table> [v]");
				return 2;
			}
			var proxyId = args[1];
			var param = args[2].Trim().Trim('"');
			var verbose = args.Length > 3 && args[3] == "v";
			var table = param.StartsWith("{") ? param : ReadIPAddressTable(param);

			using (var client = new TcpClient())
			{
				client.Connect(IPAddress.Loopback, port);
				var stream = client.GetStream();
				var message = Encoding.ASCII.GetBytes(proxyId + "~" + table);
				stream.Write(message, 0, message.Length);
				if (verbose) Console.WriteLine("[PROXY " + proxyId + "] registered with table '" + table + "'");
				var proxy = StartProxy(table);
				var buf = new byte[1024];
				try { while (stream.Read(buf, 0, buf.Length) > 0) { } }
				catch (IOException) { }
				proxy?.Stop();
			}
			if (verbose) Console.WriteLine("[PROXY " + proxyId + "] service closed the connection");
			return 0;
		}

		// Listens at 127.0.0.1 on the entry's MA port when it has one; each link accepted there is
		// joined to a link to the entry's address at that port.
		static TcpListener StartProxy(string entry)
		{
			var fields = entry.Trim('{', '}', ';').Split(',');
			var ma = fields.FirstOrDefault(f => f.StartsWith("MA="));
			if (fields.Length < 2 || ma == null || !IPAddress.TryParse(fields[1], out var device)) return null;
			int port = int.Parse(ma.Substring(3));
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						var designer = listener.AcceptTcpClient();
						var target = new TcpClient();
						try { target.Connect(device, port); }
						catch (SocketException) { designer.Close(); continue; }
						Pump(designer, target);
						Pump(target, designer);
					}
				}
				catch (SocketException) { }
				catch (ObjectDisposedException) { }
			}) { IsBackground = true }.Start();
			return listener;
		}

		static void Pump(TcpClient from, TcpClient to)
		{
			new Thread(() =>
			{
				var buf = new byte[8192];
				try
				{
					for (int n; (n = from.GetStream().Read(buf, 0, buf.Length)) > 0; )
						to.GetStream().Write(buf, 0, n);
				}
				catch (IOException) { }
				catch (ObjectDisposedException) { }
				from.Close();
				to.Close();
			}) { IsBackground = true }.Start();
		}

		// The [IP_ADDRESS_TABLE] entry of a netlist: the last "{id,ip,...};" line whose id is the
		// netlist's SELF_ID (a PowerShare-X netlist repeats its own entry with its ports after the
		// shared table), else the first entry, else "".
		static string ReadIPAddressTable(string netlistFile)
		{
			var lines = File.ReadAllLines(netlistFile).Select(l => l.Trim()).ToList();
			var selfId = lines.Where(l => l.StartsWith("SELF_ID=")).Select(l => l.Substring(8).TrimEnd(';')).FirstOrDefault();
			var start = lines.IndexOf("[IP_ADDRESS_TABLE]");
			if (start < 0) return "";
			var entries = lines.Skip(start + 1).TakeWhile(l => !l.StartsWith("[")).Where(l => l.StartsWith("{")).ToList();
			return entries.LastOrDefault(e => e.Substring(1).Split(',')[0] == selfId) ?? entries.FirstOrDefault() ?? "";
		}
	}
}
