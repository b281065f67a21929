using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;
using static CSDesigner.Tests.DanteTests2;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's jobs with the smart endpoints that the designer asks over UDP (port 49494),
    /// run in the designer's process (see Designer.Run) against the device stand-in
    /// (stubs/DeviceSimulator, Endpoints.cs) and the Dante helper stand-in (stubs/norvivex_dante_lib),
    /// on loopback addresses 127.0.36.x. Every designer that asks the Dante helper finds the devices
    /// of all lists, so this class joins DanteTests2's collection (as DiscoveryTests do) and takes its
    /// script and helpers.
    /// </summary>
    [Collection("Test collection for CSDesigner.Tests.DanteTests2")]
    public class EndpointTests
    {
        [Fact]
        public void AnEndpointAddedFromTheDanteNetworkIsAskedForItsSettingsAndFirmware()
        {
            string home = Designer.NewHome();
            using (new DanteHelper())
            using (var devices = new Devices(home, null, "type=EX-4ML,ip=127.0.36.5,fw=1.2.3"))
            using (var network = new DanteDevices("name=Lobby-Box,product=EX-4ML,ip=127.0.36.5,mac=00-0C-8A-24-00-05,model=EX-4ML,version=1.2.3"))
            {
                string output = Designer.Run(Script(home, network, @"
form.OnAddEndpoints(null, EventArgs.Empty);
Func<Norvivex.Creator.Net.NorvivexEndpoint> box = () => form.GetAbstractNodes<Norvivex.Creator.Net.NorvivexEndpoint>().FirstOrDefault(node => node.DanteIpAddress == ""127.0.36.5"");
Console.WriteLine(""asked: "" + waitFor(() => box() != null && box().FirmwareString != null, 30));
Console.WriteLine(""endpoint: "" + box().LabelString + "" "" + box().DanteIpAddress + "" "" + box().FirmwareString + "" "" + box().ChannelCount + "" "" + form.ProjectView.Document.Contains(box()));
"), home);

                Assert.Contains("dante on: True True", output);
                Assert.Contains("asked: True", output);
                // The endpoint is in the project, knowing its channels and firmware as it answered them.
                Assert.Contains("endpoint: Lobby-Box 127.0.36.5 1.2.3 4 True", output);
                Assert.Contains("endpoint QUERY", devices.Log("127.0.36.5"));
                Assert.Contains("endpoint VERSION", devices.Log("127.0.36.5"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// An endpoint with GPIs and GPOs (EP40G-D: one input a channel, two outputs a channel)
        /// added from the Dante network is asked for their states (RLI, RLO) once it is tied to
        /// its Dante device; its node holds them as trigger (input) and action (output) states.
        /// </summary>
        [Fact]
        public void AnEndpointAddedFromTheDanteNetworkReportsItsGpiAndGpoStates()
        {
            string home = Designer.NewHome();
            using (new DanteHelper())
            using (var devices = new Devices(home, null, "type=EP40G-D,ip=127.0.52.5,fw=1.2.3"))
            using (var network = new DanteDevices("name=Door-Box,product=EP40G-D,ip=127.0.52.5,mac=00-0C-8A-34-00-05,model=EP40G-D,version=1.2.3"))
            {
                devices.Write("127.0.52.5", "gpi.txt", "0101");
                devices.Write("127.0.52.5", "gpo.txt", "10000001");
                string output = Designer.Run(Script(home, network, @"
form.OnAddEndpoints(null, EventArgs.Empty);
Func<Norvivex.Creator.Net.NorvivexEndpoint> box = () => form.GetAbstractNodes<Norvivex.Creator.Net.NorvivexEndpoint>().FirstOrDefault(node => node.DanteIpAddress == ""127.0.52.5"");
Func<string, int, string> states = (name, count) => string.Concat(Enumerable.Range(1, count).Select(i => { Norvivex.Creator.Properties.CreatorProperty p; return box().TryGetProperty(name + i, out p) ? ((bool)p.Value ? ""1"" : ""0"") : ""-""; }));
Console.WriteLine(""asked: "" + waitFor(() => box() != null && states(""actionState"", 8) == ""10000001"", 30));
Console.WriteLine(""gpi: "" + states(""triggerState"", 4) + "" gpo: "" + states(""actionState"", 8) + "" "" + box().DanteConnected);
"), home);

                Assert.Contains("dante on: True True", output);
                Assert.Contains("asked: True", output);
                Assert.Contains("gpi: 0101 gpo: 10000001 True", output);
                Assert.Contains("endpoint RLI 0", devices.Log("127.0.52.5"));
                Assert.Contains("endpoint RLO 0", devices.Log("127.0.52.5"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void AnEndpointGetsItsFirmwareOverTftpAndReportsTheNewVersion()
        {
            string home = Designer.NewHome();
            string image = Path.Combine(home, "ex4ml_v1.300.bin");
            var bytes = new byte[1000];
            new Random(36).NextBytes(bytes);
            File.WriteAllBytes(image, bytes);
            using (new DanteHelper())
            using (var devices = new Devices(home, null, "type=EX-4ML,ip=127.0.36.6,fw=1.200"))
            using (var network = new DanteDevices("name=Stage-Box,product=EX-4ML,ip=127.0.36.6,mac=00-0C-8A-24-00-06,model=EX-4ML,version=1.200"))
            {
                // The update that the hardware manager's firmware tab starts for an endpoint's row
                // (NetworkDevice.DoThreadedUpdate), then the version its firmware column reads.
                string output = Designer.Run(Script(home, network, FirmwareTests.ProgressClass + @"
form.OnAddEndpoints(null, EventArgs.Empty);
Func<Norvivex.Creator.Net.NorvivexEndpoint> box = () => form.GetAbstractNodes<Norvivex.Creator.Net.NorvivexEndpoint>().FirstOrDefault(node => node.DanteIpAddress == ""127.0.36.6"");
Console.WriteLine(""placed: "" + waitFor(() => box() != null && box().FirmwareString != null, 30) + "" "" + form.GetFirmwareString(box().IPAddress));
bool? updated = null;
var progress = new Progress();
box().DoThreadedUpdate(Norvivex.Creator.Nodes.Devices.ThreadedUpdateSequencer.DefaultManager, """ + image + @""",
    Norvivex.Creator.General.FileVersion.Parse(""1.200""), ""1.300"", progress, ok => updated = ok);
Console.WriteLine(""update ended: "" + waitFor(() => updated != null, 90) + "" "" + updated + "" "" + progress.Value);
Console.WriteLine(""firmware now: "" + form.GetFirmwareString(box().IPAddress));
"), home);

                Assert.Contains("placed: True 1.200", output);
                Assert.Contains("update ended: True True 100", output);
                Assert.Contains("firmware now: 1.300", output);
                // The endpoint was told to await its file, took it whole and flashed it.
                Assert.Contains("endpoint FWUPDATE 1", devices.Log("127.0.36.6"));
                Assert.Equal(bytes, devices.Bytes("127.0.36.6", "firmware/ex4ml_v1.300.bin"));
                Assert.Contains("firmwareUpdates=1", devices.Text("127.0.36.6", "endpoint.txt"));
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
