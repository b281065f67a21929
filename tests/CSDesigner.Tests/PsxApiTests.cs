using System;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// PowerShare-X amplifiers through their HTTP device API (Net/Scanner.cs: POST /am, the
    /// socket.io slow readings), from the main window's scan and its hardware manager, run in the
    /// designer's process (see Designer.Run) against the device stand-in (stubs/DeviceSimulator,
    /// PsxApi.cs) on 127.0.35.x. The stand-in's values are set in its psx.txt (id=data lines).
    /// The hardware manager tests answer its scan of the loopback adapter's network
    /// (127.255.255.255) as NetSetupTests does, so they share that class's test collection (the
    /// name xunit gives a class's own collection) and never run beside it.
    /// </summary>
    [Collection("Test collection for CSDesigner.Tests.NetSetupTests")]
    public class PsxApiTests
    {
        static string Value(string id, string type, string value)
        {
            return id + "={\"type\":\"" + type + "\",\"" + type.ToLowerInvariant() + "Value\":" + value + "}\n";
        }

        /// <summary>
        /// A scanned PowerShare-X amplifier is named as its device API gives the name, and each
        /// output channel takes the configuration the device's DIP switches (70V, 100V, low
        /// impedance) and bridge settings give (Gonzo.UpdateOutputConfig).
        /// </summary>
        [Fact]
        public void AScannedPsxTakesItsNameAndOutputConfigurationFromTheDevice()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.35.255", "type=PSX1204D,ip=127.0.35.3,mac=00-0C-8A-23-00-03,fw=2.000,name=Amp"))
            {
                devices.Write("127.0.35.3", "psx.txt",
                    Value("/Device/Config/Name", "STRING", "\"Stage Left\"") +
                    Value("/Meters/Slows/OutputProcess/Channel-0/DipSwitch", "INT", "0") +
                    Value("/Meters/Slows/OutputProcess/Channel-1/DipSwitch", "INT", "1") +
                    Value("/Device/Audio/Presets/Live/OutputProcess/Channels/Channel-2/Bridge/Value", "BOOL", "true"));
                string output = Designer.Run(AmplifierTests.Script(home, "127.0.35", @"
var amp = form.GetAbstractNodes<Gonzo>().Single();
Func<string> configs = () => string.Join("", "", Enumerable.Range(1, 4).Select(i => amp.GetProperty(Gonzo.PROP_OUTPUT_CONFIG + i).GetValueString()));
waitFor(() => configs().Contains(""Bridged""), 10);
Console.WriteLine(""amplifier: "" + amp.IsPowerShareX + "" "" + amp.LabelString);
Console.WriteLine(""outputs: "" + configs());
"), home);

                Assert.Contains("amplifier: True Stage Left", output);
                Assert.Contains("outputs: Independent 70V, Independent 100V, Bridged, Bridged", output);
                Assert.Contains("/socket.io: socket opened", devices.Log("127.0.35.3"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// System > Network Setup (the hardware manager) lists a PowerShare-X amplifier with the
        /// name and network settings its device API reports; Identify with its row ticked makes
        /// the device blink.
        /// </summary>
        [Fact]
        public void IdentifyInTheHardwareManagerBlinksThePsx()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.255.255.255", "type=PSX1204D,ip=127.0.35.4,mac=00-0C-8A-23-00-04,fw=2.000,name=Amp"))
            {
                devices.Write("127.0.35.4", "psx.txt",
                    Value("/Device/Config/Name", "STRING", "\"Stage Right\"") +
                    Value("/Network/Gateway", "STRING", "\"127.0.35.1\"") +
                    Value("/Network/Netmask", "STRING", "\"255.255.255.0\""));
                string output = Designer.Run(NetSetupTests.Script(home, "127.0.35", @"
form.OnSystemNetworkSetup(null, EventArgs.Empty);
var manager = Application.OpenForms.OfType<Norvivex.Creator.Views.HardwareManagerForm>().Single();
var grid = (DataGridView)manager.Controls.Find(""dataGridView1"", true)[0];
Func<DataGridViewRow> row = () => grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[2].Value == ""127.0.35.4"");
waitFor(() => row() != null && (string)row().Cells[1].Value == ""Stage Right"" && (string)row().Cells[7].Value == ""127.0.35.1"", 10);
Console.WriteLine(""row: "" + string.Join("" | "", row().Cells.Cast<DataGridViewCell>().Skip(1).Take(8).Select(c => c.Value)));
var click = typeof(DataGridView).GetMethod(""OnCellContentClick"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
click.Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, row().Index) });
var identify = (Button)manager.Controls.Find(""ButtonIdentify"", true)[0];
Console.WriteLine(""identify: "" + identify.Enabled);
identify.PerformClick();
waitFor(() => File.ReadAllText(""" + Path.Combine(home, "devices", "127.0.35.4", "psx.txt") + @""").Contains(""Blink={\""type\"":\""INT\"",\""intValue\"":1}""), 10);
manager.Close();
"), home);

                Assert.Contains("row: Stage Right | 127.0.35.4 | PSX1204D | 00-0C-8A-23-00-04 | 255.255.255.0 |  | 127.0.35.1 | Static", output);
                Assert.Contains("identify: True", output);
                Assert.Contains("PSX API BLINK", devices.Log("127.0.35.4"));
                Assert.Contains(Value("/SpecialActions/Blink", "INT", "1"), devices.Text("127.0.35.4", "psx.txt"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// The firmware tab's update of a PowerShare-X row (the threaded update the hardware
        /// manager starts, as FirmwareTests do for a processor) posts the image to the device's
        /// /upload/update; the row then shows it flashing. The designer next waits two minutes for
        /// the device to reboot, so the script stops there.
        /// </summary>
        [Fact]
        public void APsxFirmwareImageIsUploadedToTheDevice()
        {
            string home = Designer.NewHome();
            var image = new byte[70000];
            new Random(35).NextBytes(image);
            string file = Path.Combine(home, "psx1204d_v2.100_build.frm");
            File.WriteAllBytes(file, image);
            using (var devices = new Devices(home, "127.255.255.255", "type=PSX1204D,ip=127.0.35.5,mac=00-0C-8A-23-00-05,fw=2.000,name=Amp"))
            {
                string output = Designer.Run(NetSetupTests.Script(home, "127.0.35", @"
form.OnSystemNetworkSetup(null, EventArgs.Empty);
var manager = Application.OpenForms.OfType<Norvivex.Creator.Views.HardwareManagerForm>().Single();
var grid = (DataGridView)manager.Controls.Find(""dataGridView1"", true)[0];
waitFor(() => grid.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells[2].Value == ""127.0.35.5""), 10);
int row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[2].Value == ""127.0.35.5"").Index;
var amp = (Gonzo)manager.GetType().GetMethod(""GetNodeInRow"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(manager, new object[] { row });
var progress = new Norvivex.Creator.Views.HardwareManagerForm.MultiProgressBarWrapper(manager, row, amp.IPAddress);
amp.DoThreadedUpdate(Norvivex.Creator.Nodes.Devices.ThreadedUpdateSequencer.DefaultManager, """ + file + @""",
    Norvivex.Creator.General.FileVersion.Parse(""2.000""), ""v2.100"", progress, ok => Console.WriteLine(""update ended: "" + ok));
Func<string> status = () => string.Join("" | "", grid.Rows[row].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
waitFor(() => status().Contains(""(Flashing)""), 30);
Console.WriteLine(""row: "" + status());
Environment.Exit(0);
"), home);

                Assert.Contains("% completed (Flashing)", output);
                Assert.Equal(image, devices.Bytes("127.0.35.5", "psx-firmware.bin"));
                Assert.Contains("PSX firmware received: psx1204d-2404d-4804d_v2.100_build.frm, 70000 bytes, version 2.100", devices.Log("127.0.35.5"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// When the PowerShare-X image cannot be copied to the device's cache folder (here a file
        /// stands where that folder goes), the update reads the file it was given; when the update
        /// ends (here at once, as its progress is no hardware manager row), that file and its
        /// folder are kept.
        /// </summary>
        [Fact]
        public void APsxUpdateKeepsTheFirmwareFileItWasGiven()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "firmware", "psx1204d_v2.100_build.frm");
            string cache = Path.Combine(home, "data", "Norvivex Professional", "ControlSpace");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            Directory.CreateDirectory(cache);
            File.WriteAllBytes(file, new byte[1000]);
            File.WriteAllText(Path.Combine(cache, "127.0.35.6"), "");
            using (var devices = new Devices(home, "127.255.255.255", "type=PSX1204D,ip=127.0.35.6,mac=00-0C-8A-23-00-06,fw=2.000,name=Amp"))
            {
                string output = Designer.Run(NetSetupTests.Script(home, "127.0.35", FirmwareTests.ProgressClass + @"
form.OnSystemNetworkSetup(null, EventArgs.Empty);
var manager = Application.OpenForms.OfType<Norvivex.Creator.Views.HardwareManagerForm>().Single();
var grid = (DataGridView)manager.Controls.Find(""dataGridView1"", true)[0];
waitFor(() => grid.Rows.Cast<DataGridViewRow>().Any(r => (string)r.Cells[2].Value == ""127.0.35.6""), 10);
int row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[2].Value == ""127.0.35.6"").Index;
var amp = (Gonzo)manager.GetType().GetMethod(""GetNodeInRow"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(manager, new object[] { row });
bool? updated = null;
amp.DoThreadedUpdate(Norvivex.Creator.Nodes.Devices.ThreadedUpdateSequencer.DefaultManager, """ + file + @""",
    Norvivex.Creator.General.FileVersion.Parse(""2.000""), ""v2.100"", new Progress(), ok => updated = ok);
Console.WriteLine(""update ended: "" + waitFor(() => updated != null, 30) + "" "" + updated);
"), home);

                Assert.Contains("update ended: True False", output);
                Assert.True(File.Exists(file));
            }
        }
    }
}
