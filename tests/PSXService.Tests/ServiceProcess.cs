using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace PSXService.Tests
{
	// Port 10004 is fixed by the service, so every test that starts it runs in this one collection.
	[CollectionDefinition("PSXService", DisableParallelization = true)]
	public class PSXServiceCollection { }

	/// <summary>
	/// Installs the built service (bin/) into a temporary "Program Files" folder, so that its log and
	/// PSXMachines folder land under a temporary local application data folder (XDG_DATA_HOME), and
	/// runs it with mono. Dispose kills the service and every proxy it left, by process id.
	/// </summary>
	public sealed class ServiceProcess : IDisposable
	{
		public const int ControlPort = 10004;
		static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

		readonly string root;
		readonly List<Process> started = new List<Process>();
		public string InstallDir { get; }
		public string DataDir { get; }
		public string MachinesDir => Path.Combine(DataDir, "Norvivex Professional", "ControlSpace", "PSXMachines");
		public string LogFile => Path.Combine(DataDir, "Norvivex Professional", "ControlSpace", "Logs", "PSXService.log");
		public Process Service { get; private set; }
		public StringBuilder Output { get; } = new StringBuilder();

		public ServiceProcess()
		{
			root = Path.Combine(Path.GetTempPath(), "psxsvc-" + Guid.NewGuid().ToString("N"));
			InstallDir = Path.Combine(root, "Program Files", "Norvivex");
			DataDir = Path.Combine(root, "data");
			Directory.CreateDirectory(InstallDir);
			Directory.CreateDirectory(Path.Combine(root, "home"));
			var bin = FindBinDir();
			foreach (var file in Directory.GetFiles(bin))
			{
				var name = Path.GetFileName(file);
				if (name.StartsWith("PSXService.exe") || name.StartsWith("PSXProxy.exe") || name == "libkernel32.so"
					|| (name.EndsWith(".dll") && (name.StartsWith("Serilog") || name.StartsWith("System."))))
					File.Copy(file, Path.Combine(InstallDir, name));
			}
		}

		static string FindBinDir()
		{
			for (var dir = AppDomain.CurrentDomain.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
			{
				var bin = Path.Combine(dir, "bin");
				if (File.Exists(Path.Combine(bin, "PSXService.exe")) && File.Exists(Path.Combine(bin, "PSXProxy.exe"))) return bin;
			}
			throw new InvalidOperationException("bin/PSXService.exe not found; build 004_DalneDex/PSXService.csproj");
		}

		/// <summary>Starts "mono program args" with this install's environment.</summary>
		public Process StartMono(string program, string args)
		{
			var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(InstallDir, program) + "\" " + args)
			{
				UseShellExecute = false,
				WorkingDirectory = InstallDir,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			};
			psi.EnvironmentVariables["XDG_DATA_HOME"] = DataDir;
			psi.EnvironmentVariables["HOME"] = Path.Combine(root, "home");
			psi.EnvironmentVariables["MONO_IOMAP"] = "all";
			var p = new Process { StartInfo = psi };
			p.OutputDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
			p.ErrorDataReceived += (s, e) => { lock (Output) Output.AppendLine(e.Data); };
			p.Start();
			p.BeginOutputReadLine();
			p.BeginErrorReadLine();
			started.Add(p);
			return p;
		}

		/// <summary>Starts bin's PSXService.exe and waits until it answers on port 10004.</summary>
		public ServiceProcess Start(string args = "")
		{
			try
			{
				WaitForFreePort();
				Service = StartMono("PSXService.exe", args);
				Assert.True(WaitFor(() => Service.HasExited || IsListening(), 30), "service did not listen on 10004\n" + Output);
				Assert.False(Service.HasExited, "service exited at start\n" + Output);
				return this;
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		public static void WaitForFreePort()
		{
			// Another run of the service (e.g. another test project's) may still hold the port.
			Assert.True(WaitFor(() => !IsListening(), 60), "port 10004 is taken by another process");
		}

		public static bool IsListening()
		{
			try
			{
				using (var c = new TcpClient()) { c.Connect(IPAddress.Loopback, ControlPort); return true; }
			}
			catch (SocketException) { return false; }
		}

		public static bool WaitFor(Func<bool> condition, double seconds)
		{
			var until = DateTime.UtcNow.AddSeconds(seconds);
			while (true)
			{
				if (condition()) return true;
				if (DateTime.UtcNow > until) return false;
				Thread.Sleep(100);
			}
		}

		/// <summary>Sends the chunks on one connection and reads <paramref name="answers"/> NUL-ended answers.</summary>
		public static List<byte[]> Exchange(int answers, params byte[][] chunks)
		{
			var result = new List<byte[]>();
			using (var client = new TcpClient())
			{
				client.Connect(IPAddress.Loopback, ControlPort);
				client.ReceiveTimeout = 10000;
				var stream = client.GetStream();
				foreach (var chunk in chunks)
				{
					stream.Write(chunk, 0, chunk.Length);
					Thread.Sleep(50);
				}
				var current = new List<byte>();
				var buf = new byte[4096];
				while (result.Count < answers)
				{
					int n;
					try { n = stream.Read(buf, 0, buf.Length); }
					catch (IOException) { break; }
					if (n == 0) break;
					for (int i = 0; i < n; i++)
					{
						current.Add(buf[i]);
						if (buf[i] == 0) { result.Add(current.ToArray()); current.Clear(); }
					}
				}
			}
			return result;
		}

		/// <summary>Sends one NUL-ended command and returns its answer without the NUL ("" if none came).</summary>
		public static string Ask(string command)
		{
			var answers = Exchange(1, Latin1.GetBytes(command + "\0"));
			return answers.Count == 0 ? "" : Latin1.GetString(answers[0], 0, answers[0].Length - 1);
		}

		/// <summary>Sends NUL-ended commands that have no answer.</summary>
		public static void Tell(string command)
		{
			Exchange(0, Latin1.GetBytes(command + "\0"));
		}

		public static byte[] Bytes(string s) => Latin1.GetBytes(s);
		public static string Text(byte[] b) => Latin1.GetString(b);

		/// <summary>Proxies (pid, command line) that run from this install.</summary>
		public List<KeyValuePair<int, string>> Proxies() => Processes("PSXProxy.exe");

		public List<KeyValuePair<int, string>> Processes(string program)
		{
			var path = Path.Combine(InstallDir, program);
			var found = new List<KeyValuePair<int, string>>();
			foreach (var dir in Directory.GetDirectories("/proc"))
			{
				if (!int.TryParse(Path.GetFileName(dir), out var pid)) continue;
				string[] args;
				try { args = File.ReadAllText(Path.Combine(dir, "cmdline")).Split('\0'); }
				catch (Exception) { continue; }
				// The program that mono runs is the first .exe on its command line.
				if (args.Skip(1).FirstOrDefault(a => a.EndsWith(".exe")) == path)
					found.Add(new KeyValuePair<int, string>(pid, string.Join(" ", args)));
			}
			return found;
		}

		public static bool IsAlive(int pid) => Directory.Exists("/proc/" + pid) && !File.ReadAllText("/proc/" + pid + "/stat").Contains(") Z ");

		public void Dispose()
		{
			foreach (var p in started)
			{
				try { if (!p.HasExited) { p.Kill(); p.WaitForExit(5000); } }
				catch (Exception) { }
			}
			foreach (var program in new[] { "PSXService.exe", "PSXProxy.exe" })
				foreach (var left in Processes(program))
				{
					try { Process.GetProcessById(left.Key).Kill(); }
					catch (Exception) { }
				}
			WaitFor(() => !IsListening(), 10);
			try { Directory.Delete(root, true); }
			catch (Exception) { }
		}
	}
}
