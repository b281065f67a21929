/*
 * Drives the running PSX service through its local control port, one test per command or start-up
 * behaviour, with the ServiceProcess helper starting the service, sending commands and listing the
 * proxies it launched. Netlist builds the netlist text carried by LAUNCH and by files in
 * PSXMachines. Cobs encodes binary payloads, both for the PROJECTFILE request and to predict the
 * GETPROJECTFILE answer. Tests that seed PSXMachines or compile a launcher set up their files
 * first and start the service after, since the service reads that folder when it starts. The class
 * is in the PSXService collection, so xUnit runs it one test at a time with that collection, which
 * all of them need because they share one control port.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.CSharp;
using Xunit;

namespace PSXService.Tests
{
	/// <summary>One test per job of the running service (mono bin/PSXService.exe), talking to port 10004.</summary>
	[Collection("PSXService")]
	public class ServiceJobTests
	{
		internal static string Netlist(int selfId, params string[] tableEntries) =>
			"[CREATOR]\r\n[MISC]\r\nSELF_ID=" + selfId + ";\r\n[IP_ADDRESS_TABLE]\r\n" + string.Join("\r\n", tableEntries) + "\r\n\r\n";

		// COBS as the designer sends it: blocks of at most 254 bytes, each led by its length + 1, then 0.
		internal static byte[] Cobs(byte[] data)
		{
			// output collects code bytes and data; block holds the nonzero bytes since the last
			// code and never grows past 254.
			var output = new List<byte>();
			var block = new List<byte>();
			foreach (var b in data)
			{
				// A zero is never copied: the code byte in front of the block stands for it.
				if (b != 0) block.Add(b);
				// A full block is written out with code 255 even when no zero follows, so a run of
				// 300 nonzero bytes is split after its 254th byte.
				if (b == 0 || block.Count == 254)
				{
					output.Add((byte)(block.Count + 1));
					output.AddRange(block);
					block.Clear();
				}
			}
			// The last block is always written, even when empty: {1,2,0,3,0,0,255} gives 3,1,2
			// then 2,3 then 1 then 2,255 then 0, and an empty array gives 1,0.
			output.Add((byte)(block.Count + 1));
			output.AddRange(block);
			// The closing zero ends the frame, which lets the encoded payload follow the command
			// text with no separator.
			output.Add(0);
			return output.ToArray();
		}

		[Fact]
		public void Start_WritesLogCreatesPSXMachinesAndListensOn10004()
		{
			using (var svc = new ServiceProcess().Start("-v"))
			{
				Assert.True(Directory.Exists(svc.MachinesDir));
				// The log is still held open by the service, hence ReadShared rather than
				// File.ReadAllText.
				Assert.True(ServiceProcess.WaitFor(() => File.Exists(svc.LogFile) && ReadShared(svc.LogFile).Contains("Verbosity is \"-v\""), 10));
				Assert.Contains("Starting PSXService", ReadShared(svc.LogFile));
			}
		}

		[Fact]
		public void Start_TakesCommandsFromThisMachineOnly()
		{
			using (var svc = new ServiceProcess().Start())
			{
				// The designer and the launcher connect to localhost: the port listens on 127.0.0.1 alone, so any other
				// address of this machine (here 127.0.0.2, which needs no network card) is refused.
				using (var client = new TcpClient())
					Assert.Throws<SocketException>(() => client.Connect(IPAddress.Parse("127.0.0.2"), ServiceProcess.ControlPort));
			}
		}

		[Fact]
		public void Start_LaunchesAProxyForEachNetlistInPSXMachines()
		{
			using (var svc = new ServiceProcess())
			{
				Directory.CreateDirectory(svc.MachinesDir);
				// The file names differ only in case and in their number, and neither number needs
				// to match SELF_ID; other.txt is there to show that a name not starting with
				// netlist launches nothing.
				File.WriteAllText(Path.Combine(svc.MachinesDir, "netlist1"), Netlist(1, "{1,127.0.0.21,ME=50000};"));
				File.WriteAllText(Path.Combine(svc.MachinesDir, "Netlist7"), Netlist(2, "{1,127.0.0.22};", "{2,127.0.0.23};"));
				File.WriteAllText(Path.Combine(svc.MachinesDir, "other.txt"), Netlist(1, "{1,127.0.0.24};"));
				svc.Start();

				// Each proxy connects to the monitor socket and registers its table.
				Assert.True(ServiceProcess.WaitFor(() => ServiceProcess.Ask("GETIPADDRESSTABLE127.0.0.21") == "GETIPADDRESSTABLE{1,127.0.0.21,ME=50000};", 20), svc.Output.ToString());
				Assert.True(ServiceProcess.WaitFor(() => ServiceProcess.Ask("GETIPADDRESSTABLE127.0.0.23") == "GETIPADDRESSTABLE{2,127.0.0.23};", 20), svc.Output.ToString());
				// Two proxies, one per netlist file; other.txt started none.
				Assert.Equal(2, svc.Proxies().Count);
			}
		}

		[Fact]
		public void Start_SecondInstanceExitsAndLeavesTheFirstServing()
		{
			using (var svc = new ServiceProcess())
			{
				Directory.CreateDirectory(svc.MachinesDir);
				File.WriteAllText(Path.Combine(svc.MachinesDir, "netlist1"), Netlist(1, "{1,127.0.0.25};"));
				svc.Start();
				Assert.True(ServiceProcess.WaitFor(() => ServiceProcess.Ask("GETIPADDRESSTABLE127.0.0.25") != "GETIPADDRESSTABLE", 20));

				// Started from the same install folder while the first instance holds the port.
				var second = svc.StartMono("PSXService.exe", "");
				Assert.True(second.WaitForExit(30000), "second instance kept running");
				Assert.False(svc.Service.HasExited);
				Assert.Equal("GETIPADDRESSTABLE{1,127.0.0.25};", ServiceProcess.Ask("GETIPADDRESSTABLE127.0.0.25"));
				// Awaited rather than read once, since the count only has to settle back to the
				// first instance's single proxy.
				Assert.True(ServiceProcess.WaitFor(() => svc.Proxies().Count == 1, 20), "proxies: " + svc.Proxies().Count);
			}
		}

		[Fact]
		public void StartedByCSDesigner_ExitsWhenTheDesignerEnds()
		{
			using (var svc = new ServiceProcess())
			{
				// A program named CSDesigner.exe that starts the service the way the designer does.
				var source = @"using System.Diagnostics; using System.Threading;
					class CSDesigner { static void Main(string[] a) {
						Process.Start(new ProcessStartInfo { FileName = a[0], WorkingDirectory = a[1], UseShellExecute = true });
						Thread.Sleep(Timeout.Infinite); } }";
				// Compiled into InstallDir beside PSXService.exe; its Main takes the service's
				// path and working folder as its two arguments and then sleeps, so it lives until
				// killed.
				var designerExe = Path.Combine(svc.InstallDir, "CSDesigner.exe");
				var compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
					new CompilerParameters(new[] { "System.dll" }, designerExe) { GenerateExecutable = true }, source);
				Assert.False(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors.Cast<CompilerError>()));

				// With the port free first, the IsListening wait below can only be met by the
				// service this launcher starts.
				ServiceProcess.WaitForFreePort();
				var designer = svc.StartMono("CSDesigner.exe", "\"" + Path.Combine(svc.InstallDir, "PSXService.exe") + "\" \"" + svc.InstallDir + "\"");
				Assert.True(ServiceProcess.WaitFor(ServiceProcess.IsListening, 30), svc.Output.ToString());
				// The key of each entry is a process id, the one checked by IsAlive after the
				// launcher is killed.
				var service = svc.Processes("PSXService.exe").Single().Key;

				designer.Kill();
				Assert.True(ServiceProcess.WaitFor(() => !ServiceProcess.IsAlive(service), 15), "service outlived the designer");
			}
		}

		[Fact]
		public void KillAll_StopsEveryProxyAndDeletesTheNetlists()
		{
			using (var svc = new ServiceProcess().Start())
			{
				Assert.Equal("LAUNCH OK", ServiceProcess.Ask("LAUNCH " + Netlist(1, "{1,127.0.0.31};")));
				// A bare address table, with no netlist around it and no closing semicolon, is
				// also taken by LAUNCH.
				Assert.Equal("LAUNCH OK", ServiceProcess.Ask("LAUNCH {1,127.0.0.32,ME=50000}"));
				Assert.True(ServiceProcess.WaitFor(() => ServiceProcess.Ask("GETIPADDRESSTABLE127.0.0.31") != "GETIPADDRESSTABLE"
					&& ServiceProcess.Ask("GETIPADDRESSTABLE127.0.0.32") != "GETIPADDRESSTABLE", 20), svc.Output.ToString());

				// Tell sends without waiting for an answer.
				ServiceProcess.Tell("KILLALL");

				Assert.True(ServiceProcess.WaitFor(() => svc.Proxies().Count == 0, 20), "proxies left: " + svc.Proxies().Count);
				Assert.Empty(Directory.GetFiles(svc.MachinesDir, "netlist*"));
				Assert.Equal("GETIPADDRESSTABLE", ServiceProcess.Ask("GETIPADDRESSTABLE127.0.0.32"));

				// A proxy that has not registered yet is stopped too.
				ServiceProcess.Exchange(1, ServiceProcess.Bytes("LAUNCH {1,127.0.0.33}\0KILLALL\0"));
				// LAUNCH and KILLALL go out in one write, so KILLALL reaches the service before
				// that proxy can register; the pause gives a late proxy time to start before the
				// count is checked.
				System.Threading.Thread.Sleep(3000);
				Assert.True(ServiceProcess.WaitFor(() => svc.Proxies().Count == 0, 20), "unregistered proxy left: " + svc.Output);
			}
		}

		[Fact]
		public void Launch_Netlist_WritesNetlistFileAndStartsItsProxy()
		{
			using (var svc = new ServiceProcess().Start())
			{
				// An extra "@@@Array EQ@@@" line is put under [CREATOR], and the stored file must
				// come without it.
				var netlist = Netlist(1, "{1,127.0.0.41};").Replace("[CREATOR]\r\n", "[CREATOR]\r\n\"@@@Array EQ@@@\",1\r\n");

				Assert.Equal("LAUNCH OK", ServiceProcess.Ask("LAUNCH " + netlist));

				// For a netlist whose SELF_ID is 1 the stored file is netlist1.
				var file = Path.Combine(svc.MachinesDir, "netlist1");
				Assert.True(File.Exists(file));
				var stored = File.ReadAllText(file);
				Assert.Contains("{1,127.0.0.41};", stored);
				Assert.DoesNotContain("@@@Array EQ@@@", stored);
				// The proxy's entry names the stored file rather than carrying the netlist itself.
				Assert.True(ServiceProcess.WaitFor(() => svc.Proxies().Any(p => p.Value.Contains(file)), 20));
			}
		}

		[Fact]
		public void Launch_IPAddressTable_StartsAProxyWithoutNetlistFile()
		{
			using (var svc = new ServiceProcess().Start())
			{
				Assert.Equal("LAUNCH OK", ServiceProcess.Ask("LAUNCH {1,127.0.0.42,ME=50000,FW=50001};"));

				Assert.True(ServiceProcess.WaitFor(() => svc.Proxies().Any(p => p.Value.Contains("{1,127.0.0.42,ME=50000,FW=50001};")), 20));
				Assert.Empty(Directory.GetFiles(svc.MachinesDir, "netlist*"));
			}
		}

		[Fact]
		public void ProjectFile_StoresTheDecodedDataAsProjectBin()
		{
			using (var svc = new ServiceProcess().Start())
			{
				// Consecutive zeros and a 255 byte test both ends of the code range.
				var data = new byte[] { 1, 2, 0, 3, 0, 0, 255 };

				// The request is the command text followed at once by its COBS frame; the answer
				// is zero-terminated text.
				var answer = ServiceProcess.Exchange(1, ServiceProcess.Bytes("PROJECTFILE").Concat(Cobs(data)).ToArray());

				Assert.Equal("PROJECTFILE OK\0", ServiceProcess.Text(answer.Single()));
				Assert.Equal(data, File.ReadAllBytes(Path.Combine(svc.MachinesDir, "Project.bin")));

				// A failed write ends the connection, so the client does not wait for an answer.
				File.Delete(Path.Combine(svc.MachinesDir, "Project.bin"));
				// A folder named Project.bin makes the file write fail.
				Directory.CreateDirectory(Path.Combine(svc.MachinesDir, "Project.bin"));
				var watch = System.Diagnostics.Stopwatch.StartNew();
				Assert.Empty(ServiceProcess.Exchange(1, ServiceProcess.Bytes("PROJECTFILE").Concat(Cobs(data)).ToArray()));
				Assert.True(watch.Elapsed.TotalSeconds < 5, "connection kept open for " + watch.Elapsed);
			}
		}

		[Fact]
		public void GetProjectFile_AnswersTheStoredFileCobsEncoded()
		{
			using (var svc = new ServiceProcess())
			{
				// Zeros, and a run longer than one 254-byte COBS block.
				var data = new byte[] { 0, 5 }.Concat(Enumerable.Repeat((byte)7, 300)).Concat(new byte[] { 0, 9, 0 }).ToArray();
				Directory.CreateDirectory(svc.MachinesDir);
				File.WriteAllBytes(Path.Combine(svc.MachinesDir, "Project.bin"), data);
				svc.Start();

				var answer = ServiceProcess.Exchange(1, ServiceProcess.Bytes("GETPROJECTFILE\0")).Single();

				Assert.Equal(ServiceProcess.Bytes("GETPROJECTFILE").Concat(Cobs(data)).ToArray(), answer);
			}
		}

		[Fact]
		public void GetIPAddressTable_AnswersTheTableOfTheProxyServingTheAddress()
		{
			using (var svc = new ServiceProcess().Start())
			{
				ServiceProcess.Ask("LAUNCH " + Netlist(2, "{1,127.0.0.51,ME=50000};", "{2,127.0.0.52,ME=50000};"));

				Assert.True(ServiceProcess.WaitFor(() => ServiceProcess.Ask("GETIPADDRESSTABLE127.0.0.52") == "GETIPADDRESSTABLE{2,127.0.0.52,ME=50000};", 20), svc.Output.ToString());
				// An address no proxy serves is answered with the bare command.
				Assert.Equal("GETIPADDRESSTABLE", ServiceProcess.Ask("GETIPADDRESSTABLE127.0.0.53"));
			}
		}

		[Fact]
		public void Terminate_StopsTheService()
		{
			using (var svc = new ServiceProcess().Start())
			{
				ServiceProcess.Tell("TERMINATE");

				Assert.True(svc.Service.WaitForExit(20000), "service still running");
				Assert.False(ServiceProcess.IsListening());
			}
		}

		[Fact]
		public void Proxy_RegistersAndIsStartedAgainWhenItExits()
		{
			using (var svc = new ServiceProcess().Start())
			{
				ServiceProcess.Ask("LAUNCH {1,127.0.0.61,ME=50000}");
				// The table is echoed as it was launched, without a semicolon.
				Assert.True(ServiceProcess.WaitFor(() => ServiceProcess.Ask("GETIPADDRESSTABLE127.0.0.61") == "GETIPADDRESSTABLE{1,127.0.0.61,ME=50000}", 20), svc.Output.ToString());
				var first = svc.Proxies().Single();

				System.Diagnostics.Process.GetProcessById(first.Key).Kill();

				Assert.True(ServiceProcess.WaitFor(() => svc.Proxies().Any(p => p.Key != first.Key && ServiceProcess.IsAlive(p.Key)), 20), "proxy not started again");
				Assert.Equal(first.Value, svc.Proxies().Single(p => p.Key != first.Key).Value);
				// Each registration logs "Confirmed proxy 1 "; a split into three parts means two
				// of them, the first start and the restart.
				Assert.True(ServiceProcess.WaitFor(() => svc.Output.ToString().Split(new[] { "Confirmed proxy 1 " }, StringSplitOptions.None).Length == 3, 20), svc.Output.ToString());
			}
		}

		static string ReadShared(string path)
		{
			// FileShare.ReadWrite lets the log open while the service keeps it open for writing.
			using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var reader = new StreamReader(fs)) return reader.ReadToEnd();
		}
	}
}
