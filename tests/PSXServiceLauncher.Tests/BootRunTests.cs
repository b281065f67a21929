using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace PSXServiceLauncher.Tests
{
    /// <summary>Tests that use the service's fixed control port 10004 run one after another.</summary>
    [CollectionDefinition("Port 10004", DisableParallelization = true)]
    public class Port10004Collection { }

    /// <summary>
    /// The boot run: the launcher reads the autorun file, starts the real PSXService.exe from bin/ and
    /// sends it KILLALL and one LAUNCH per netlist.
    /// </summary>
    [Collection("Port 10004")]
    public class BootRunTests : IDisposable
    {
        // Global.PROGRAMDATA_PATH: Mono gives /usr/share for the common application data folder and
        // reads no variable to move it, so the test puts its autorun file there and restores what was there.
        static readonly string ProgramData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Norvivex Professional", "ControlSpace");
        static readonly string[] SavedFiles = { "autorun", "log" };
        readonly List<int> started = new List<int>();
        readonly string home = LauncherProcess.NewHome();

        public BootRunTests()
        {
            // Another run of the service (e.g. from the PSXService tests) would take the launcher's commands.
            for (var deadline = DateTime.Now.AddMinutes(2); PortInUse(); Thread.Sleep(500))
                Assert.True(DateTime.Now < deadline, "port 10004 stays in use by another program");
            Directory.CreateDirectory(ProgramData);
            foreach (var name in SavedFiles)
            {
                string path = Path.Combine(ProgramData, name);
                if (File.Exists(path)) File.Move(path, path + ".testbak");
            }
        }

        public void Dispose()
        {
            // The service the launcher started stops its proxies and itself on its own KILLALL and TERMINATE
            // commands; whatever it started that is still alive is then ended by id.
            if (started.Any(pid => File.Exists($"/proc/{pid}/stat")))
            {
                foreach (var cmd in new[] { "KILLALL\0", "TERMINATE\0" })
                {
                    try
                    {
                        using (var client = new TcpClient("127.0.0.1", 10004))
                            client.GetStream().Write(Encoding.ASCII.GetBytes(cmd), 0, cmd.Length);
                    }
                    catch (SocketException) { }
                    Thread.Sleep(1000);
                }
            }
            foreach (int pid in started.Concat(started.SelectMany(LauncherProcess.ChildrenOf)).ToList())
            {
                try { Process.GetProcessById(pid).Kill(); } catch (ArgumentException) { } catch (InvalidOperationException) { }
            }
            foreach (var name in SavedFiles)
            {
                string path = Path.Combine(ProgramData, name);
                File.Delete(path);
                if (File.Exists(path + ".testbak")) File.Move(path + ".testbak", path);
            }
            Directory.Delete(home, true);
        }

        static bool PortInUse()
        {
            try { using (new TcpClient("127.0.0.1", 10004)) return true; }
            catch (SocketException) { return false; }
        }

        [Fact]
        public void BootRun_StartsService_SendsKillallThenEachRepairedNetlist_AndLogsEachStepAndAnswer()
        {
            File.WriteAllText(Path.Combine(ProgramData, "autorun"),
                "CSPFILENAME=\"Boot.csp\"\r\n[MISC]\r\nSELF_ID=1;;\r\n[IP_ADDRESS_TABLE]\r\n{1,127.0.0.1};\r\n{2,127.0.0};\r\n\r\n[XML]\r\n" +
                "### NETLIST SEPARATOR ###\r\n" +
                "[MISC]\r\nSELF_ID=2;\r\n[IP_ADDRESS_TABLE]\r\n{1,127.0.0.2,ME=5000};\r\n\r\n[XML]\r\n");
            string machines = Path.Combine(LauncherProcess.InstallDir, "PSXMachines");

            int code = LauncherProcess.Run("-d", home, startedChildren: started, captureOutput: false).ExitCode;

            Assert.Equal(0, code);
            string log = File.ReadAllText(Path.Combine(ProgramData, "log"));
            Assert.Contains("WARNING: Doubled semicolon found in netlist.", log);
            Assert.Contains("WARNING: Invalid IP Table addresses found.", log);
            Assert.Contains("Netlist 2:", log);
            Assert.Contains("process name: ", log);
            Assert.DoesNotContain("ERROR", log);
            Assert.Equal(2, log.Split('\n').Count(l => l.StartsWith("Response for netlist launch: LAUNCH OK")));

            // The service's own log shows KILLALL before the launches; the netlists it stored arrived repaired.
            string serviceLog = File.ReadAllText(Path.Combine(home, ".local", "share", "Norvivex Professional", "ControlSpace", "Logs", "PSXService.log"));
            int killall = serviceLog.IndexOf("Command 'KILLALL");
            Assert.True(killall >= 0, serviceLog);
            Assert.Equal(2, serviceLog.Substring(killall).Split('\n').Count(l => l.Contains("Starting Proxy: netlist")));
            string first = File.ReadAllText(Path.Combine(machines, "netlist1"));
            Assert.Contains("SELF_ID=1;" + Environment.NewLine, first);
            Assert.Contains("{1,127.0.0.1};", first);
            Assert.DoesNotContain("{2,127.0.0};", first);
            Assert.Contains("{1,127.0.0.2,ME=5000};", File.ReadAllText(Path.Combine(machines, "netlist2")));
        }

        [Fact]
        public void ManagementFlagThatCannotRunSchtasks_ReportsItAndDoesNotBootRun()
        {
            File.WriteAllText(Path.Combine(ProgramData, "autorun"), "[MISC]\r\nSELF_ID=1;\r\n");
            var (code, output) = LauncherProcess.Run("-del", home, stdin: "\n", startedChildren: started, workingDir: home);

            Assert.Contains("Exception: ", output);
            Assert.Empty(started);
            Assert.Equal(0, code);
        }
    }
}
