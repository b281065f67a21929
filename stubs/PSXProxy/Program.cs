// Stand-in for PSXProxy.exe, the proxy that PSXService starts for each netlist (or IP address
// table) and that talks to the DSP devices. This one talks to no device: it takes the arguments
// that ProxyControl.Run gives (monitor port, proxy id, netlist file or IP address table, optional
// "v"), connects to the service's monitor port on this machine, sends "<proxy id>~<IP address
// table>" and stays connected until the service closes the socket, then exits.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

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
				var buf = new byte[1024];
				try { while (stream.Read(buf, 0, buf.Length) > 0) { } }
				catch (IOException) { }
			}
			if (verbose) Console.WriteLine("[PROXY " + proxyId + "] service closed the connection");
			return 0;
		}

		// The [IP_ADDRESS_TABLE] entry of a netlist: the "{id,ip,...};" line whose id is the
		// netlist's SELF_ID, else the first entry, else "".
		static string ReadIPAddressTable(string netlistFile)
		{
			var lines = File.ReadAllLines(netlistFile).Select(l => l.Trim()).ToList();
			var selfId = lines.Where(l => l.StartsWith("SELF_ID=")).Select(l => l.Substring(8).TrimEnd(';')).FirstOrDefault();
			var start = lines.IndexOf("[IP_ADDRESS_TABLE]");
			if (start < 0) return "";
			var entries = lines.Skip(start + 1).TakeWhile(l => !l.StartsWith("[")).Where(l => l.StartsWith("{")).ToList();
			return entries.FirstOrDefault(e => e.Substring(1).Split(',')[0] == selfId) ?? entries.FirstOrDefault() ?? "";
		}
	}
}
