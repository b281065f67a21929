/*
 * Controls one external proxy process, plus the socket and IP address table the proxy reports. Run
 * starts the executable, and the Exited handler relaunches it while runFlag stays set. Attach
 * stores the socket and table so Match can find the proxy by id or by a listed address. Kill
 * clears runFlag before closing the socket or killing the process.
 */
using DalneDex.Logging;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace DalneDex
{
	class ProxyControl
	{
		int port;
		int proxyId;
		string proxyParam;
		string proxyVerbosity;
		Process proc;
		bool runFlag;
		Socket sock;
		string ipaddrtable;
		public ProxyControl(int proxy_id, string param, int port, string verbosity)
		{
			proxyId = proxy_id;
			proxyParam = param;
			this.port = port;
			proxyVerbosity = verbosity;
		}

		public void Run(string executable, bool consolVisible)
		{
			proc = new Process();
			proc.StartInfo.FileName = executable;
			// With port 5000, id 2, param netlist1 and verbosity "-v" this yields: 5000 2
			// "netlist1" v; any other verbosity adds nothing.
			proc.StartInfo.Arguments = port.ToString() + " " + proxyId.ToString()+" \"" + proxyParam +"\""+ (proxyVerbosity== "-v"?" v":"");
			proc.StartInfo.WindowStyle = consolVisible ? ProcessWindowStyle.Normal : ProcessWindowStyle.Hidden;
			// Without this the Exited event never fires and the proxy is not relaunched.
			proc.EnableRaisingEvents = true;
			proc.Exited += Exited;
			runFlag = true;
			ApplicationLog.Debug("Starting Proxy with Arguments "+ proc.StartInfo.Arguments);
			proc.Start();
		}
		public bool Match(int proxy_id)
		{
			return proxy_id == proxyId;
		}
		public bool Match(IPAddress ip)
		{
			// A null table, before Attach, splits into one empty piece that parses as no address,
			// so nothing matches.
			var iplist = (ipaddrtable ?? "").Split(new char[] { ',', '{', '}', ';' });
			foreach(var ips in iplist)
			{
				if (IPAddress.TryParse(ips, out var dev_ip) && dev_ip.Equals(ip)) return true;
			}
			return false;
		}
		public void Attach(Socket sock, string ipaddrtable)
		{
			this.sock = sock;
			this.ipaddrtable = ipaddrtable;
			Console.WriteLine("[SVC] Confirmed proxy " + proxyId + " started with '" + proxyParam + "'");
			ApplicationLog.Debug("[SVC] Confirmed proxy " + proxyId + " started with '" + proxyParam + "'" +"ipaddrtable "+this.ipaddrtable);
		}
		public string GetIPAddressTable()
		{
			return ipaddrtable;
		}

		/// <summary>
		/// A proxy with no socket yet counts as communicating, so removal of dead proxies keeps it.
		/// </summary>
		public bool IsCommunicating() { return sock == null || sock.Connected; }
		public void Kill()
		{
			Console.WriteLine("[SVC] Killing proxy " + proxyId + " : param= '" + proxyParam + "'");
			ApplicationLog.Debug("[SVC] Killing proxy " + proxyId + " : param= '" + proxyParam + "'");
			runFlag = false;
			if (sock != null)
			{
				Console.WriteLine("[SVC] Shutting down socket to proxy: port="+port);
				ApplicationLog.Debug("[SVC] Shutting down socket to proxy: port=" + port);
				sock.Shutdown(SocketShutdown.Both);
				sock.Close();
				sock = null;
			}
			else if (!proc.HasExited)
			{
				proc.Kill();
			}
		}

		void Exited(object sender, EventArgs e)
		{
			if (runFlag)
			{
				var vproc = (Process)sender;
				var vconsolVisible = vproc.StartInfo.WindowStyle == ProcessWindowStyle.Hidden?false:true;
				Run(vproc.StartInfo.FileName, vconsolVisible);
			}
		}
	}
}
