using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The tests that start PSXService, whose control port (10004) is fixed: they run one at a time.
    /// </summary>
    [CollectionDefinition("PSXService")]
    public class PSXServiceCollection { }

    /// <summary>
    /// PowerShare-X amplifiers going online from the main window (IDEForm.OnToolsScan, which finds
    /// them by their discovery, OnToolsRunPSXProxy, OnToolsConnect), run in the designer's process
    /// (see Designer.Run) against the device stand-in (stubs/DeviceSimulator) on 127.0.34.0/24; the
    /// designer's PowerShare-X discovery request goes to the amplifier's own address.
    /// </summary>
    [Collection("PSXService")]
    public class PsxTests
    {
        static string Script(string home, string network, string discovery, string steps)
        {
            return Designer.Prelude(home) + NetSetupTests.Helpers + @"
// The PsxDiscoveryAddress setting points at this test's amplifier (the configuration file beside
// the designer is shared by all tests, so the setting read from it is changed in this process).
Norvivex.Creator.Net.NetworkSettings.Get(""PsxDiscoveryAddress"", null);
var settings = (System.Xml.XmlDocument)typeof(Norvivex.Creator.Net.NetworkSettings).GetField(""document"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
((System.Xml.XmlElement)settings.SelectSingleNode(""//add[@key='PsxDiscoveryAddress']"")).SetAttribute(""value"", """ + discovery + @""");
form.ProjectNetworkAddress = """ + network + @".0"";
// The host NIC (System > Host NIC Setup) is this machine's loopback adapter.
Norvivex.Creator.Net.Scanner.Instance.UpdateAvailableNics();
Norvivex.Creator.Net.Scanner.Instance.SetNicByName(""lo"");
form.OnToolsScan(null, EventArgs.Empty);
waitFor(() => form.ProjectView.GraphDoc.UndoManager.AllEdits.Any(edit => edit.PresentationName == ""Scan Network""), 60);
" + steps;
        }

        /// <summary>
        /// PSXService (bin/PSXService.exe) installed in the test's home, as under Program Files, so
        /// that the netlists and the project file it keeps land in home/data/…/PSXMachines.
        /// </summary>
        sealed class Service : IDisposable
        {
            readonly Process process;
            public readonly string Machines;

            public Service(string home)
            {
                string bin = Path.GetFullPath(Path.Combine(Designer.Here, "..", "..", "..", "..", "bin"));
                string install = Path.Combine(home, "Program Files", "Norvivex");
                Directory.CreateDirectory(install);
                foreach (string file in Directory.GetFiles(bin).Where(f => Path.GetFileName(f).StartsWith("PSXService.exe") || Path.GetFileName(f).StartsWith("PSXProxy.exe") || f.EndsWith(".dll") || f.EndsWith(".so")))
                {
                    File.Copy(file, Path.Combine(install, Path.GetFileName(file)));
                }
                Machines = Path.Combine(home, "data", "Norvivex Professional", "ControlSpace", "PSXMachines");
                var info = new ProcessStartInfo("mono", "\"" + Path.Combine(install, "PSXService.exe") + "\"") { WorkingDirectory = install, UseShellExecute = false, RedirectStandardOutput = true };
                info.EnvironmentVariables["HOME"] = home;
                info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(home, "data");
                info.EnvironmentVariables["MONO_IOMAP"] = "all";
                process = Process.Start(info);
                process.OutputDataReceived += (s, e) => { };
                process.BeginOutputReadLine();
                for (int i = 0; i < 100 && !Listening(); i++) System.Threading.Thread.Sleep(100);
                Assert.False(process.HasExited, "PSXService ended at start (is port 10004 taken?)");
            }

            static bool Listening()
            {
                try { using (new System.Net.Sockets.TcpClient("127.0.0.1", 10004)) return true; }
                catch (System.Net.Sockets.SocketException) { return false; }
            }

            public void Dispose()
            {
                // Its proxies first (children of this service only), then the service.
                Process.Start("pkill", "-P " + process.Id).WaitForExit();
                if (!process.HasExited) process.Kill();
                process.WaitForExit(5000);
            }
        }

        /// <summary>
        /// The default proxy mode with a main processor: the code gives the amplifier's proxy to the
        /// processor only when it can take one (this processor type takes none), else to this PC.
        /// Going online sends the processor its netlist and the design, and the amplifier's netlist
        /// to PSXService, whose proxy leads to the amplifier; the processor lists no proxies of its
        /// own (ESP's "Show PSXProxies...").
        /// </summary>
        [Fact]
        public void InTheDefaultModeAPsxAmplifierBesideAProcessorGoesOnlineThroughTheProxyTheCodeChooses()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.34.255",
                "type=ESP,ip=127.0.34.2,mac=00-0C-8A-22-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4",
                // The stand-in's amplifier also answers the processors' scan broadcast; with its MAC
                // in the discovery's lower case both findings are one device.
                "type=PSX2404D,ip=127.0.34.4,mac=00-0c-8a-22-00-04,fw=1.4.0,name=Amp"))
            using (var service = new Service(home))
            {
                string output = Designer.Run(Script(home, "127.0.34", "127.0.34.4", @"
var amp = form.GetAbstractNodes<Gonzo>().Single();
var rack = form.GetAbstractNodes<ESP>().Single();
Console.WriteLine(""proxy: "" + form.PsxProxy + "" "" + rack.IsMainESP + "" "" + rack.CanAssignedPSXProxy());
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60) + "" "" + amp.ProxyHost + "" "" + amp.IsConnected + "" "" + rack.IsConnected);
var menu = new ContextMenu();
rack.CreateShowPSXProxiesMenu(menu);
menu.MenuItems[0].PerformClick();
waitFor(() => false, 1);
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""offline: "" + !form.IsOnline + "" "" + amp.IsConnected + "" "" + rack.IsConnected);
"), home);

                Assert.Contains("proxy: Both True False", output);
                Assert.Contains("online: True localhost True True", output);
                Assert.Contains("message box: PSXProxy", output);
                Assert.Contains("offline: True False False", output);
                Assert.NotEqual("", devices.Text("127.0.34.2", "netlist.txt"));
                Assert.NotEmpty(devices.Bytes("127.0.34.2", "project.bin"));
                Assert.Contains(" 5600", devices.Log("127.0.34.2"));
                Assert.Matches(@"\{\d+,127\.0\.34\.4,ME=10056,MA=10055,", File.ReadAllText(Path.Combine(service.Machines, "netlist1")));
                string log = devices.Log("127.0.34.4");
                Assert.Contains("PSX discovery from", log);
                Assert.Contains("level monitor link closed", log);
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// Tools > Run PSX Proxy on PC: going online gives PSXService the amplifier's netlist (it
        /// starts a PSXProxy for it) and the project file; the designer reaches the amplifier
        /// through that proxy until it goes offline.
        /// </summary>
        [Fact]
        public void APsxAmplifierGoesOnlineThroughPSXServiceOnThePC()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, null, "type=PSX2404D,ip=127.0.34.3,mac=00-0C-8A-22-00-03,fw=1.4.0,name=Amp"))
            using (var service = new Service(home))
            {
                string output = Designer.Run(Script(home, "127.0.34", "127.0.34.3", @"
var amp = form.GetAbstractNodes<Gonzo>().Single();
Console.WriteLine(""amplifier: "" + amp.DeviceType + "" "" + amp.IPAddress + "" "" + amp.MacAddress);
form.OnToolsRunPSXProxy(null, EventArgs.Empty);
Console.WriteLine(""proxy: "" + form.PsxProxy);
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60) + "" "" + amp.ProxyHost + "" "" + amp.IsConnected);
Console.WriteLine(""metered: "" + waitFor(() => amp.MostRecentMeterCommunication > 0, 10));
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""offline: "" + !form.IsOnline + "" "" + amp.IsConnected);
"), home);

                Assert.Contains("amplifier: PSX2404D 127.0.34.3 00-0c-8a-22-00-03", output);
                Assert.Contains("proxy: PCProxyOnly", output);
                Assert.Contains("online: True localhost True", output);
                Assert.Contains("metered: True", output);
                Assert.Contains("offline: True False", output);
                // PSXService keeps the amplifier's netlist, whose own address entry gives the proxy
                // its port, and the project file (GZip-compressed XML).
                Assert.Matches(@"\{\d+,127\.0\.34\.3,ME=10056,MA=10055,", File.ReadAllText(Path.Combine(service.Machines, "netlist1")));
                using (var gzip = new System.IO.Compression.GZipStream(File.OpenRead(Path.Combine(service.Machines, "Project.bin")), System.IO.Compression.CompressionMode.Decompress))
                {
                    Assert.Contains("<", new StreamReader(gzip).ReadToEnd());
                }
                // The device was found by its discovery and reached through the proxy (the system
                // mute query of going online), and metered until the project went offline.
                string log = devices.Log("127.0.34.3");
                Assert.Contains("PSX discovery from", log);
                Assert.Contains(" 1104", log);
                Assert.Contains("level monitor link closed", log);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
