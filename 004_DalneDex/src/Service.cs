/*
 * Runs the service side: it starts a proxy monitor, launches one proxy per netlist file already on
 * disk, then serves a loopback TCP control port until a TERMINATE command arrives. Proxies report
 * back through the monitor with an "id~table" message, which attaches their socket and IP address
 * table. Control connections send NUL-terminated ASCII commands. These are buffered across
 * receives, split at each NUL and dispatched by keyword to launch or kill proxies, store or fetch
 * a COBS-encoded project file, or look up the table for an address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using DalneDex.Logging;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace DalneDex
{
	class Service
	{
		[DllImport("kernel32.dll")]
		private static extern IntPtr GetConsoleWindow();

		[DllImport("user32.dll")]
		public static extern bool IsWindowVisible(IntPtr hWnd);

		const int ControlPort = 10004;
		string binDir;
		string netlistDir;
		string verbosity;
		List<ProxyControl> proxies = new List<ProxyControl>();
		int serverPort;
		int proxyId;
		Socket TcpServer;
		ManualResetEvent allDone = new ManualResetEvent(false);
		ManualResetEvent terminateService = new ManualResetEvent(false);
		byte[] cmdbuf = new byte[0];
		int tickLastCmd = Environment.TickCount;
		int nextNetlistIndex;

		public Service(string binDir, string netlistDir, string verbosity)
		{
			this.binDir = binDir;
			this.netlistDir = netlistDir;
			this.verbosity = verbosity;
		}

		public void Start()
		{
			var monitor = StartMonitor();
			serverPort = monitor.GetServerPort();

			LaunchIto4Proxies(serverPort);

			// Blocks until StartService returns, which happens once terminateService is set or
			// binding fails; only then is the monitor stopped.
			var result = StartService().Result;
			monitor.Stop();
		}
		private void LaunchIto4Proxies(int server_port)
		{
			nextNetlistIndex = 0;
			var fileinfos = EnumNetlistFiles();

			if ( fileinfos != null)
			{
				// PrepareProxy hands out ids from 1 upward, one per file, in the order the
				// directory listing returns them.
				foreach ( var filename in fileinfos )
				{
					var proxy = PrepareProxy(filename.FullName, server_port, verbosity);
					proxies.Add(proxy);
					StartProxy(proxy);
					nextNetlistIndex++;
				}
			}
		}
		private static bool IsConsoleVisible()
		{
			var hWnd = GetConsoleWindow();
			return IsWindowVisible(hWnd);
		}
		private ProxyControl PrepareProxy(string netlist_fn, int server_port, string verbosity)
		{
			proxyId++;
			var proxy = new ProxyControl(proxyId, netlist_fn, server_port, verbosity);
			return proxy;
		}
		private void StartProxy(ProxyControl pc)
		{
			Console.WriteLine("[SVC] Starting Proxy: netlist = " + pc.ToString());
			ApplicationLog.Log.Information("[SVC] Starting Proxy: netlist = " + pc.ToString());
			var fname = Path.Combine(binDir, GetExecutableNameOfProxy());
			pc.Run(fname, IsConsoleVisible());
		}
		static string GetExecutableNameOfProxy()
		{
			var path = Process.GetCurrentProcess().MainModule.FileName;
			path = Path.GetFileName(path); 
			// For an executable named XService.exe this gives XProxy.exe; a name without "Service"
			// falls back to a fixed file name.
			var fn = path.Replace("Service", "Proxy");
			if (fn == path) fn = "PSXProxy.exe";
			return fn;
		}
		ProxyMonitor StartMonitor()
		{
			var monitor = new ProxyMonitor(OnMessageFromProxy);
			monitor.Start();
			return monitor;
		}
		void OnMessageFromProxy(byte[] b, Socket from)
		{
			var str = Encoding.ASCII.GetString(b);
			Console.WriteLine("[SVC] ...." + str);
			ApplicationLog.Log.Information("[SVC] ...." + str);
			var v = str.Split(new char[] { '~' });
			// The message must be "id~table"; it is ignored if it has fewer than two fields, a
			// non-integer id, or a table that IPAddressTable.Decode rejects.
			if (v.Length < 2) return;
			if (!int.TryParse(v[0], out var proxy_id)) return;

			var ipaddrtable = v[1];
			if (IPAddressTable.Decode(ipaddrtable) == null) return;

			var pc = proxies.Find(s => s.Match(proxy_id));
			pc.Attach(from, ipaddrtable);
		}

		void CmdKillAll()
		{
			Console.WriteLine("[SVC] Command 'KILLALL");
			ApplicationLog.Log.Information("[SVC] Command 'KILLALL");
			// Each proxy leaves the list before its Kill call, so the loop ends with an empty
			// list.
			while ( proxies.Count > 0)
			{
				var p = proxies.ElementAt(0);
				proxies.RemoveAt(0);
				p.Kill();
			}
			nextNetlistIndex = 0;
			RemoveAllNetlistFiles(netlistDir);
		}
		private void RemoveAllNetlistFiles(string dir)
		{
			var fileinfos = EnumNetlistFiles();
			if (fileinfos != null)
			{
				foreach (var filename in fileinfos)
				{
					File.Delete(filename.FullName);
				}
			}
		}

		void CmdTerminate()
		{
			Console.WriteLine("[SVC] CmdTerminate called.");
			ApplicationLog.Log.Information("[SVC] CmdTerminate called.");
			terminateService.Set();
		}

		private async Task<bool> StartService()
		{
			IPEndPoint serverEndpoint = new IPEndPoint(IPAddress.Loopback, ControlPort);
			TcpServer = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			// WaitAny returns 0 for terminateService and 1 for allDone, so the loop posts a new
			// accept after each connection and stops only on terminate.
			var event_array = new WaitHandle[] { terminateService, allDone };
			try
			{
				TcpServer.Bind(serverEndpoint);
				TcpServer.Listen(10);
				await Task.Run(() =>
				{
					do
					{
						allDone.Reset();
						TcpServer.BeginAccept(new AsyncCallback(AcceptCallback), TcpServer);
					} while (WaitHandle.WaitAny(event_array) != 0);
				});
			}
			catch (Exception)
			{
			}
			// Errors from Bind, Listen or the loop are swallowed, and the result is always false.
			return false;
		}
		private void AcceptCallback(IAsyncResult ar)
		{
			// Set first so the accept loop can post the next BeginAccept while this connection is
			// being set up.
			allDone.Set();
			var listener = (Socket)ar.AsyncState;
			Socket sock = listener.EndAccept(ar);
			Console.WriteLine("[SVC] Connected to CSD: port=" + sock.RemoteEndPoint.ToString());
			ApplicationLog.Log.Information("[SVC] Connected to CSD: port=" + sock.RemoteEndPoint.ToString());
			StateObject state = new StateObject();
			state.workSocket = sock;
			sock.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
		}
		private void ReceiveCallback(IAsyncResult ar)
		{
			try
			{
				StateObject state = (StateObject)ar.AsyncState;
				Socket sock = state.workSocket;
				int bytesRead = sock.EndReceive(ar);
				// Zero bytes means the peer closed its side, so the socket is closed and no
				// further receive is posted.
				if (bytesRead == 0)
				{
					sock.Shutdown(SocketShutdown.Both);
					sock.Close();
				}
				else if (bytesRead > 0)
				{
					// The first data on each connection discards whatever the shared command
					// buffer still holds from earlier connections.
					if (state.first)
					{
						state.first = false;
						OnFirstMsg();
					}
					ProcessCmd(state.buffer, bytesRead, sock);
					sock.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
				}
			}
			catch (Exception ex)
			{
				ApplicationLog.Error(ex);
				((StateObject)ar.AsyncState).workSocket.Close();
			}
		}

		private static void SendCallback(IAsyncResult ar)
		{
			try { ((Socket)ar.AsyncState).EndSend(ar); }
			catch (Exception) { }
		}

		void QueueCmdChunk(byte[] b, int len)
		{
			var tick = Environment.TickCount;
			var newbuf = new byte[cmdbuf.Length + len];
			// When more than 5000 ms have passed since the last chunk, the old bytes are not
			// copied. That many 0x00 bytes then precede the new chunk, and each one splits off as
			// a command matching no keyword.
			if (tick-tickLastCmd < 5000) Buffer.BlockCopy(cmdbuf, 0, newbuf, 0, cmdbuf.Length);
			Buffer.BlockCopy(b, 0, newbuf, cmdbuf.Length, len);
			cmdbuf = newbuf;
			tickLastCmd = tick;
		}
		byte[] GetCurrentCmd()
		{
			// The returned command includes its terminating NUL; e.g. buffer "KILLALL\0LAU"
			// returns "KILLALL\0" and keeps "LAU" for the next chunk.
			var n = Array.IndexOf(cmdbuf, (byte)0x00);
			if (n < 0) return null;
			n++;
			var p = slice(cmdbuf, 0, n);
			cmdbuf = slice(cmdbuf, n, cmdbuf.Length - n);
			return p;
		}
		void ClearCmdChunk() { cmdbuf = new byte[0]; }
		void OnFirstMsg()
		{
			ClearCmdChunk();
		}

		void ProcessCmd(byte[] b, int len, Socket sock)
		{
			QueueCmdChunk(b, len);

			// Drains every complete command while a trailing partial one stays buffered; unknown
			// commands are dropped, and KILLALL and TERMINATE send no reply.
			while (true)
			{
				var cmd = GetCurrentCmd();
				if (cmd == null) break;
				byte[] param;

				if (TestCommand(cmd, "KILLALL", out param))
				{
					CmdKillAll();
				}
				else if (TestCommand(cmd, "LAUNCH", out param))
				{
					var resultStr = CmdLaunchNewProxy(param) ? "LAUNCH OK\0" : "LAUNCH NG\0";
					sock.Send(Encoding.UTF8.GetBytes(resultStr));
				}
				else if (TestCommand(cmd, "PROJECTFILE", out param))
				{
					var resultStr = CmdProjectFile(param) ? "PROJECTFILE OK\0" : "PROJECTFILE NG\0";
					sock.Send(Encoding.UTF8.GetBytes(resultStr));
				}
				else if (TestCommand(cmd, "GETPROJECTFILE", out param))
				{
					var resultStr = CmdGetProjectFile();
					// The reply is the keyword followed directly by the COBS data, whose own final
					// 0x00 ends the message.
					sock.Send((Encoding.UTF8.GetBytes("GETPROJECTFILE")).Concat(resultStr).ToArray());
				}
				else if (TestCommand(cmd, "GETIPADDRESSTABLE", out param))
				{
					var ipaddrtable = CmdGetIPAddressTable(param);
					ipaddrtable = ipaddrtable + '\0';
					sock.Send((Encoding.UTF8.GetBytes("GETIPADDRESSTABLE" + ipaddrtable)).ToArray());
				}
				else if (TestCommand(cmd, "TERMINATE", out param))
				{
					CmdTerminate();
				}
			}
		}
		static bool TestCommand(byte[] b, string cmd, out byte[] param)
		{
			param = null;
			int pos = 0;
			// Leading spaces are skipped and the keyword must match exactly at that point; param
			// is everything after it, including the NUL terminator.
			for (/**/; (pos < b.Length) && (b[pos] == 0x20); pos++) ;
			int cmdlen = cmd.Length;
			if ((pos + cmdlen) > b.Length) return false;
			var s = Encoding.ASCII.GetString(b, pos, cmdlen);
			if (s != cmd) return false;
			var paramlen = b.Length - (pos + cmdlen);
			param = slice(b, pos + cmdlen, paramlen);
			return true;
		}
		bool CmdLaunchNewProxy(byte[] b)
		{
			var s = Encoding.ASCII.GetString(b);
			s = s.Trim().TrimEnd(new char[] { (char)0 });
			// A payload that decodes as an IP address table starts a proxy with that table as its
			// parameter. Otherwise the text is treated as netlist content and written to a fresh
			// file.
			var proxy = LaunchProxyWithoutNetlist(s);
			if (proxy == null)
			{
				var netlist_fn = PrepareNetlistFile();
				s = DbgTrimNetlist(s);
				try { File.WriteAllText(netlist_fn, s.TrimStart()); }
				catch { ApplicationLog.Log.Information("[SVC] netlist file write error."); return false; }
				proxy = PrepareProxy(netlist_fn, serverPort, verbosity);
			}
			if (proxy == null) return false;
			proxies.Add(proxy);
			StartProxy(proxy);
			nextNetlistIndex++;
			return true;
		}
		ProxyControl LaunchProxyWithoutNetlist(string ipaddrtbl)
		{
			var table = IPAddressTable.Decode(ipaddrtbl);
			if (table == null) return null;
			return PrepareProxy("\"" + ipaddrtbl + "\"", serverPort, verbosity);
		}

		bool CmdProjectFile(byte[] b)
		{
			var data = CobsDecode(b);
			if (data == null) return false;
			using (BinaryWriter writer = new BinaryWriter(new FileStream(Path.Combine(netlistDir, "Project.bin"), FileMode.Create)))
			{
				writer.Write(data);
			}
			return true;
		}
		byte[] CmdGetProjectFile()
		{
			byte[] data = null;
			try
			{
				// A missing Project.bin yields empty data, which encodes to the single byte 00.
				var fs = new FileStream(Path.Combine(netlistDir, "Project.bin"), FileMode.Open);
				using (BinaryReader reader = new BinaryReader(fs)) { data = reader.ReadBytes((int)fs.Length); }
			}
			catch (FileNotFoundException) { data = new byte[0]; }
			return CobsEncode(data);
		}
		string CmdGetIPAddressTable(byte[] b)
		{
			// Proxies whose socket has disconnected are dropped first. The payload must parse as
			// one IP address, and the first proxy whose table lists it supplies the reply;
			// otherwise the reply is empty.
			RemoveDeadProxies();
			var ipaddrtable = Encoding.ASCII.GetString(b).Trim().Trim(new char[] { (char)0 });
			if (!IPAddress.TryParse(ipaddrtable, out var ip)) return "";
			var proxy = proxies.Find(s => s.Match(ip));
			if (proxy == null) return "";
			return proxy.GetIPAddressTable();
		}
		private void RemoveDeadProxies()
		{
			proxies.RemoveAll(x => !x.IsCommunicating());
		}
		byte[] CobsEncode(byte[] raw_data)
		{
			var overhead = raw_data.Length / 254 + 2;
			var encoded_data = new byte[raw_data.Length + overhead];
			var encoded_length = 0;
			var raw_length = raw_data.Length;

			if (raw_length > 0)
			{
				// Encodes 11 00 22 as 02 11 02 22 00: each code byte counts itself plus the
				// non-zero bytes after it, and the zero it stands for is dropped. A run of 254
				// non-zero bytes emits code 255 and starts a new block with no implied zero. Empty
				// input encodes to just 00.
				for (int i = 0; i <= raw_length; i++)
				{
					var p = (byte)1;
					int codepos = encoded_length++;

					while (i < raw_length && raw_data[i] != 0)
					{
						encoded_data[encoded_length++] = raw_data[i++];
						p++;
						if (p == 255)
						{
							i--;
							break;
						}
					}
					encoded_data[codepos] = p;
				}
			}
			encoded_data[encoded_length++] = 0;
			return slice(encoded_data, 0, encoded_length);
		}
		static byte[] CobsDecode(byte[] data)
		{
			// Returns null on empty input, on a block running past the end, or when bytes follow
			// the terminating 0x00; the command parser keeps that terminator on param.
			if (data.Length == 0) return null;
			var decoded_data = new byte[data.Length];
			var decoded_length = 0;
			var code = (byte)0xFF;
			int pos = 0;
			for (; ; )
			{
				var cur = data[pos++];
				if (cur == 0) break;
				// A zero is restored between blocks except before the first one or after a 255
				// block, so 02 11 02 22 00 decodes to 11 00 22.
				if (code < 0xFF)
				{
					decoded_data[decoded_length++] = 0;
				}
				code = cur;
				if (pos + code > data.Length) return null;
				var i = (byte)1;
				while (i < code)
				{
					decoded_data[decoded_length++] = data[pos++];
					i++;
				}
			}
			if (pos != data.Length) return null;

			return slice(decoded_data, 0, decoded_length);
		}

		private string DbgTrimNetlist(string s)
		{
			StringReader rd = new StringReader(s);
			StringWriter wr = new StringWriter();
			while (rd.Peek() > -1)
			{
				string line = rd.ReadLine();
				// Drops every line containing the marker text; the remaining lines are rewritten
				// with the platform line ending.
				if (!line.Contains("\"@@@Array EQ@@@")) wr.WriteLine(line);
			}
			rd.Close();
			var newlist = wr.ToString();
			wr.Close();
			return newlist;
		}
		private string PrepareNetlistFile()
		{
			string file;
			// Picks the first unused name, e.g. netlist3 when netlist1 and netlist2 exist.
			for (int i = 1; ; i++)
			{
				file = "netlist" + i;
				file = Path.Combine(netlistDir, file);
				if (!File.Exists(file)) break;
			}
			return file;
		}

		private FileInfo[] EnumNetlistFiles()
		{
			var dir = new DirectoryInfo(netlistDir);
			if (!dir.Exists) return null;
			var fileinfos = dir.GetFiles();
			// Returns null when the directory is missing; otherwise returns only files whose names
			// start with "Netlist" or "netlist", so Project.bin is never included.
			return fileinfos.Where(e => e.Name.StartsWith("Netlist") || e.Name.StartsWith("netlist")).ToArray();
		}

		static T[] slice<T>(T[] source, int start, int count)
		{
			T[] result = new T[count];
			Array.Copy(source, start, result, 0, count);
			return result;
		}
	}
}
