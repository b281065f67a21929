using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;
using static CSDesigner.Tests.DanteDiscoveredDeviceTests;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's jobs with the smart endpoints that the designer asks over UDP (port 49494),
    /// run in the designer's process (see Designer.Run) against the device stand-in
    /// (stubs/DeviceSimulator, Endpoints.cs) and the Dante helper stand-in (stubs/norvivex_dante_lib),
    /// on loopback addresses 127.0.36.x. Every designer that asks the Dante helper finds the devices
    /// of all lists, so this class joins DanteDiscoveredDeviceTests's collection (as DiscoveryTests do) and takes its
    /// script and helpers.
    /// </summary>
    [Collection("Test collection for CSDesigner.Tests.DanteDiscoveredDeviceTests")]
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
        /// <summary>
        /// A beam array (MSA12X) found on the Dante network is updated as a user does it: System >
        /// Network Setup (the hardware manager), its Firmware Update tab, the array's row ticked
        /// and Update, with the image beside the program. The image goes after FWUPDATE in TFTP
        /// blocks to the array, which keeps and flashes it. The project network is the loopback
        /// adapter's (127.0.0.0/16), which holds the array's address: an array is tied to its Dante
        /// device only where a network adapter is in the project network. After the array's reboot
        /// its module count (ARRAY 1) is set through the UI thread's dispatcher (Dispatcher.Invoke),
        /// the main window being shown as AppMain shows it. The hardware manager lists the devices
        /// of other tests that answer its scan of the loopback network; only the array's row is ticked.
        /// </summary>
        [Fact]
        public void TheHardwareManagerUpdatesABeamArraysFirmwareOverTftp()
        {
            string home = Designer.NewHome();
            string image = Path.Combine(Designer.Here, "MSA12X_v1.300.bin");
            var bytes = new byte[1000];
            new Random(52).NextBytes(bytes);
            File.WriteAllBytes(image, bytes);
            try
            {
                using (new DanteHelper())
                using (var devices = new Devices(home, null, "type=MSA12X,ip=127.0.52.10,fw=1.200"))
                using (var network = new DanteDevices("name=Hall-Array,product=MSA12X,ip=127.0.52.10,mac=00-0C-8A-34-00-10,model=MSA12X,version=1.200"))
                {
                    // The script ends the designer itself (as PsxApiTests does): the array's replies go
                    // on setting its module count through the UI thread's dispatcher, which no longer
                    // runs once the steps are done; in one CI run the script host then did not end.
                    string output = Designer.Run(Script(home, network, NetSetupTests.Helpers + @"
form.Show();
form.ProjectGatewayMask = 16;
form.OnAddEndpoints(null, EventArgs.Empty);
Console.WriteLine(""array: "" + waitFor(() => form.GetAbstractNodes<BMW>().Any(n => n.DanteIpAddress == ""127.0.52.10"" && n.DanteConnected), 60));
form.OnSystemNetworkSetup(null, EventArgs.Empty);
var manager = Application.OpenForms.OfType<Norvivex.Creator.Views.HardwareManagerForm>().Single();
var grid = (DataGridView)manager.Controls.Find(""dataGridView1"", true)[0];
((TabControl)manager.Controls.Find(""tabControl1"", true)[0]).SelectedIndex = 2;
Func<DataGridViewRow> row = () => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[2].Value == ""127.0.52.10"");
waitFor(() => row() != null && (string)row().Cells[6].Value == ""v1.300"", 20);
var click = typeof(DataGridView).GetMethod(""OnCellContentClick"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
foreach (DataGridViewRow r in grid.Rows)
    if ((r == row()) != Equals(r.Cells[0].Value, ((DataGridViewCheckBoxCell)r.Cells[0]).TrueValue)) click.Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, r.Index) });
Func<string> status = () => string.Join("" | "", row().Cells.Cast<DataGridViewCell>().Select(c => c.Value).Take(7));
Console.WriteLine(""row: "" + status());
((Button)manager.Controls.Find(""ButtonUpdate"", true)[0]).PerformClick();
string log = """ + Path.Combine(home, "devices", "127.0.52.10", "log.txt") + @""";
Console.WriteLine(""flashed: "" + waitFor(() => File.Exists(log) && File.ReadAllText(log).Contains(""flashed""), 60) + "" "" + row().Cells[9].Value);
Console.WriteLine(""modules: "" + waitFor(() => form.GetAbstractNodes<BMW>().Single().ModuleCount == 1, 30));
Environment.Exit(0);
"), home);

                    Assert.Contains("array: True", output);
                    Assert.Contains("row: true | Hall-Array | 127.0.52.10 | MSA12X | Unknown | v1.300 | v1.300", output);
                    Assert.Contains("flashed: True", output);
                    Assert.Contains("modules: True", output);
                    Assert.Contains("endpoint FWUPDATE 1", devices.Log("127.0.52.10"));
                    // The image came whole in 256-byte blocks, the last one short, and was flashed.
                    Assert.Contains("image block 4 (232 bytes)", devices.Log("127.0.52.10"));
                    Assert.Equal(bytes, devices.Bytes("127.0.52.10", "firmware/MSA12X_v1.300.bin"));
                    Assert.Contains("firmwareUpdates=1", devices.Text("127.0.52.10", "endpoint.txt"));
                    Assert.DoesNotContain("Exception", output);
                }
            }
            finally
            {
                File.Delete(image);
            }
        }

    }
}
