using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The firmware jobs of the main window, run in the designer's process (see Designer.Run):
    /// System > Update Firmware starting the external update tool (stubs/CSupdate), and the device
    /// updates that the designer sends to the device stand-in (stubs/DeviceSimulator) on loopback
    /// addresses 127.0.9.x to 127.0.12.x: a decoder's file over TFTP, a processor's image over its
    /// indirect link.
    /// </summary>
    public class FirmwareTests
    {
        [Fact]
        public void UpdateFirmwareRunsTheUpdateToolAndWaitsForIt()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + @"
form.OnSystemUpdateFirmware(null, EventArgs.Empty);
string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ""CSupdate"", ""CSupdate.log"");
Console.WriteLine(""tool log after return: "" + (File.Exists(log) ? File.ReadAllText(log).Trim() : ""none""));
", home);

            // The tool ran from the designer's folder, with no arguments, before the command returned.
            Assert.Contains("tool log after return: ", output);
            Assert.Contains(" run in " + Designer.Here.TrimEnd('/') + " with 0 argument(s)", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The script lines that wait (pumping the window's messages) until a condition holds, and a
        /// progress display for the updates (the hardware manager gives each row one).
        /// </summary>
        const string Helpers = Designer.WaitFor + ProgressClass;

        /// <summary>A progress display for the updates (the hardware manager gives each row one).</summary>
        internal const string ProgressClass = @"
class Progress : Norvivex.Creator.Nodes.Devices.IProgress {
    public int Value; public string Label = """";
    public void Set(string label, int progress) { Label = label; Value = progress; }
    public void SetLabel(string label) { Label = label; }
    public void SetProgressBarStyle(System.Windows.Forms.ProgressBarStyle style) {}
    public void SetValue(int progress) { Value = progress; }
    public void SetProgressBarMarqueeAnimationSpeed(int speed) {}
    public void Reset() {}
    public void SetWidth(int width) {}
    public void SetTitle(string text) {}
    public void Refresh() {}
}
";

        /// <summary>A scan from the main window into the project on the given network (see NetworkTests).</summary>
        static string ScanSteps(string network) => @"
using System.Linq;
form.ProjectNetworkAddress = """ + network + @".0"";
form.OnToolsScan(null, EventArgs.Empty);
Console.WriteLine(""scanned: "" + waitFor(() => form.ProjectView.GraphDoc.UndoManager.AllEdits.Any(edit => edit.PresentationName == ""Scan Network""), 60));
";

        [Fact]
        public void AScannedDecoderGetsItsFirmwareOverTftpAndFlashesIt()
        {
            string home = Designer.NewHome();
            string image = Path.Combine(Designer.Here, "exuhdrx_v1.100.bin");
            var bytes = new byte[3000];
            new Random(10).NextBytes(bytes);
            File.WriteAllBytes(image, bytes);
            try
            {
                using (var devices = new Devices(home, "127.0.10.255", "type=EX-UHDRX,ip=127.0.10.2,fw=1.000,name=Display,port=10001"))
                {
                    // The update that the hardware manager's firmware tab starts for a decoder's row
                    // (NetworkDevice.DoThreadedUpdate with the firmware file beside the program).
                    string output = Designer.Run(Designer.Prelude(home) + Helpers + ScanSteps("127.0.10") + @"
var decoder = form.GetAbstractNodes<AVDecoder>().Single();
Console.WriteLine(""decoder: "" + decoder.IPAddress);
bool? updated = null;
var progress = new Progress();
decoder.DoThreadedUpdate(Norvivex.Creator.Nodes.Devices.ThreadedUpdateSequencer.DefaultManager, """ + image + @""",
    Norvivex.Creator.General.FileVersion.Parse(""1.000""), ""1.100"", progress, ok => updated = ok);
Console.WriteLine(""update ended: "" + waitFor(() => updated != null, 60) + "" "" + updated);
", home);

                    Assert.Contains("scanned: True", output);
                    Assert.Contains("decoder: 127.0.10.2", output);
                    Assert.Contains("update ended: True True", output);
                    // The decoder holds the file it was sent and runs the version it was flashed with.
                    Assert.Equal(bytes, devices.Bytes("127.0.10.2", "firmware/exuhdrx_v1.100.bin"));
                    Assert.Contains("fw=1.100", devices.Text("127.0.10.2", "firmware.txt"));
                    Assert.Contains("flash request: FWUPDATE exuhdrx_v1.100.bin", devices.Log("127.0.10.2"));
                    Assert.DoesNotContain("Exception", output);
                }
            }
            finally
            {
                File.Delete(image);
            }
        }

        [Fact]
        public void AScannedProcessorGetsItsFirmwareImageBlockByBlock()
        {
            string home = Designer.NewHome();
            // A processor's firmware image: records of length, address and data, ended by length 0.
            var first = new byte[5000];
            var second = new byte[300];
            new Random(12).NextBytes(first);
            new Random(13).NextBytes(second);
            string image = Path.Combine(home, "esp_v2.100.frm");
            using (var writer = new BinaryWriter(File.Create(image)))
            {
                writer.Write(first.Length); writer.Write(0x10000); writer.Write(first);
                writer.Write(second.Length); writer.Write(0x40000); writer.Write(second);
                writer.Write(0); writer.Write(0);
            }
            using (var devices = new Devices(home, "127.0.12.255", "type=ESP,ip=127.0.12.2,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4"))
            {
                // The update that the hardware manager's firmware tab starts for a processor's row.
                string output = Designer.Run(Designer.Prelude(home) + Helpers + ScanSteps("127.0.12") + @"
var rack = form.GetAbstractNodes<ESP>().Single();
bool? updated = null;
var progress = new Progress();
rack.DoThreadedUpdate(Norvivex.Creator.Nodes.Devices.ThreadedUpdateSequencer.DefaultManager, """ + image + @""",
    Norvivex.Creator.General.FileVersion.Parse(""2.000""), ""2.100"", progress, ok => updated = ok);
Console.WriteLine(""update ended: "" + waitFor(() => updated != null, 60) + "" "" + updated + "" "" + progress.Value);
", home);

                Assert.Contains("scanned: True", output);
                Assert.Contains("update ended: True True 100", output);
                // Each record reached the processor whole, at its address, and the image was finished.
                Assert.Equal(first, devices.Bytes("127.0.12.2", "firmware/00010000.bin"));
                Assert.Equal(second, devices.Bytes("127.0.12.2", "firmware/00040000.bin"));
                Assert.Contains("blocks=00010000:5000,00040000:300", devices.Text("127.0.12.2", "firmware.txt"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// An amplifier's image whose records stop without the length-0 record (a file cut short):
        /// the update ends and reports failure before it sends anything.
        /// </summary>
        [Fact]
        public void AnAmplifierImageCutShortFailsTheUpdate()
        {
            string home = Designer.NewHome();
            string image = Path.Combine(Designer.Here, "pm8500_v1.20.frm");
            using (var writer = new BinaryWriter(File.Create(image)))
            {
                writer.Write(16); writer.Write(0x10000); writer.Write(new byte[16]);
            }
            try
            {
                string output = Designer.Run(Designer.Prelude(home) + ProgressClass + @"
var amp = form.CreateGonzo(0);
bool? updated = null;
var body = typeof(Gonzo).GetMethod(""DoThreadedUpdateBody"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
var update = new System.Threading.Thread(() => updated = (bool)body.Invoke(amp, new object[] { System.Windows.Forms.Application.StartupPath + ""\\pm8500_v1.20.frm"", new Progress(), null, ""1.20"" })) { IsBackground = true };
update.Start();
Console.WriteLine(""update ended: "" + update.Join(20000) + "" "" + updated);
", home);

                Assert.Contains("update ended: True False", output);
            }
            finally
            {
                File.Delete(image);
            }
        }

        /// <summary>
        /// A CC-64's firmware file (Motorola S-records) whose data starts off a 128-byte boundary:
        /// the update's setup (DuploUpdater.DoFirmwareSetup) moves the line down to the boundary,
        /// fills the gap with 0xCD and keeps every data byte at its address.
        /// </summary>
        [Fact]
        public void ADuploFirmwareLineOffA128ByteBoundaryIsMovedToIt()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "cc64.mot");
            // S3 record: count 0x15 (address, 16 data bytes, checksum) at address 0x1010.
            var record = new byte[] { 0x15, 0x00, 0x00, 0x10, 0x10 }.Concat(Enumerable.Range(0, 16).Select(i => (byte)i)).ToArray();
            byte checksum = (byte)~record.Sum(b => b);
            File.WriteAllText(file, "S3" + BitConverter.ToString(record).Replace("-", "") + checksum.ToString("X2") + "\nS70500000000FA\n");
            string output = Designer.Run(Designer.Prelude(home) + @"
using System.Linq;
var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
var type = typeof(Duplo).Assembly.GetType(""Norvivex.Creator.Net.Firmware.DuploUpdater"");
var updater = Activator.CreateInstance(type, new object[] { null, null });
Console.WriteLine(""setup: "" + type.GetMethod(""DoFirmwareSetup"").Invoke(updater, new object[] { """ + file + @""" }));
var firmware = type.GetField(""firmwareFile"", flags).GetValue(updater);
var chunk = firmware.GetType().GetField(""OverflowChunk"").GetValue(firmware);
foreach (var line in (System.Collections.IEnumerable)chunk.GetType().GetField(""Lines"").GetValue(chunk)) {
    var hex = (char[])line.GetType().GetField(""HexStr"").GetValue(line);
    Console.WriteLine(""line: "" + line.GetType().GetField(""Address"").GetValue(line) + "" "" + line.GetType().GetField(""Length"").GetValue(line) + "" ""
        + string.Concat(hex.Take(36).Select(c => ((int)c).ToString(""X2""))));
}
", home);

            Assert.Contains("setup: True", output);
            Assert.Contains("line: 4096 128 " + string.Concat(Enumerable.Repeat("CD", 16)) + "000102030405060708090A0B0C0D0E0F" + "CDCDCDCD", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
