using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's amplifier standby (IDEForm.OnToolsToggleStandby) and network setup
    /// (OnSystemNetworkSetup: the hardware manager's scan and address update), run in the
    /// designer's process (see Designer.Run) against the device stand-in (stubs/DeviceSimulator)
    /// on loopback addresses, and the project network rules that they rest on: the addresses of new
    /// devices and a changed project network. Each test has a network of its own (127.0.5-8.0/24,
    /// 127.0.54-57.0/24).
    /// </summary>
    public class NetSetupTests
    {
        /// <summary>
        /// The script lines that wait (pumping the window's messages) until a condition holds, and
        /// a timer that answers message boxes with OK (or Yes), printing their titles.
        /// </summary>
        internal const string Helpers = @"
using System.Linq;
using System.Windows.Forms;" + Designer.WaitFor + @"
var boxes = new System.Windows.Forms.Timer { Interval = 300 };
boxes.Tick += (s, e) => {
    foreach (Form f in Application.OpenForms.Cast<Form>().ToList().Where(f => f.GetType().Name.Contains(""MessageBox"")))
    {
        Console.WriteLine(""message box: "" + f.Text);
        var button = f.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).OfType<Button>().FirstOrDefault(b => b.Text == ""OK"" || b.Text == ""Yes"");
        if (button != null) button.PerformClick(); else f.Close();
    }
};
boxes.Start();
";

        /// <summary>
        /// Script lines that answer the message boxes as Helpers does, printing their text too
        /// ("message box: title: text", also kept in said; Mono's message box keeps it in msgbox_text).
        /// </summary>
        const string MessageTexts = @"
boxes.Stop();
var said = new System.Collections.Generic.List<string>();
var text = typeof(MessageBox).Assembly.GetType(""System.Windows.Forms.MessageBox+MessageBoxForm"").GetField(""msgbox_text"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
var read = new System.Windows.Forms.Timer { Interval = 300 };
read.Tick += (s, e) => {
    foreach (Form f in Application.OpenForms.Cast<Form>().ToList().Where(f => f.GetType().Name.Contains(""MessageBox"")))
    {
        said.Add(f.Text + "": "" + ((string)text.GetValue(f)).Replace(Environment.NewLine, "" ""));
        Console.WriteLine(""message box: "" + said.Last());
        f.Controls.OfType<Button>().First(b => b.Text == ""OK"" || b.Text == ""Yes"").PerformClick();
    }
};
read.Start();
";

        /// <summary>
        /// Script lines: tickOnly(grid, addresses) ticks the hardware manager's rows of those
        /// addresses, by clicking them as a user does, after unticking every other row (the scan
        /// of the loopback network lists other tests' devices too, and the network tab ticks
        /// those outside the project network itself).
        /// </summary>
        const string TickOnly = @"
var click = typeof(DataGridView).GetMethod(""OnCellContentClick"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
Action<DataGridView, string[]> tickOnly = (g, ips) => {
    Func<DataGridViewRow, bool> ticked = r => ((DataGridViewCheckBoxCell)r.Cells[0]).Value == ((DataGridViewCheckBoxCell)r.Cells[0]).TrueValue;
    foreach (var r in g.Rows.Cast<DataGridViewRow>().Where(r => ticked(r) != ips.Contains((string)r.Cells[2].Value)).OrderBy(r => ips.Contains((string)r.Cells[2].Value)).ToList())
        click.Invoke(g, new object[] { new DataGridViewCellEventArgs(0, r.Index) });
};
";

        internal static string Script(string home, string network, string steps)
        {
            return Designer.Prelude(home) + Helpers + @"
form.ProjectNetworkAddress = """ + network + @".0"";
" + steps;
        }

        [Fact]
        public void AmplifierStandbyIsToggledFromTheMainWindow()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.5.255",
                "type=ESP,ip=127.0.5.2,mac=00-0C-8A-05-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4",
                "type=PM8250N,ip=127.0.5.3,mac=00-0C-8A-05-00-03,fw=2.000,name=Amp"))
            {
                string output = Designer.Run(Script(home, "127.0.5", @"
form.OnToolsScan(null, EventArgs.Empty);
waitFor(() => form.ProjectView.GraphDoc.UndoManager.AllEdits.Any(edit => edit.PresentationName == ""Scan Network""), 60);
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
var amp = form.GetAbstractNodes<Gonzo>().Single();
form.ProjectView.Selection.Select(amp);
form.OnToolsToggleStandby(null, EventArgs.Empty);
Console.WriteLine(""standby: "" + amp.IsInStandby + "" "" + File.ReadAllText(""" + devices.StateFile("127.0.5.3") + @""").Contains(""standby=ON""));
form.OnToolsToggleStandby(null, EventArgs.Empty);
Console.WriteLine(""on: "" + amp.IsInStandby + "" "" + File.ReadAllText(""" + devices.StateFile("127.0.5.3") + @""").Contains(""standby=OFF""));
waitFor(() => false, 1);
form.OnToolsConnect(null, EventArgs.Empty);
"), home);

                Assert.Contains("online: True", output);
                Assert.Contains("standby: True True", output);
                Assert.Contains("on: False True", output);
                // The processor beside it was not put in standby.
                Assert.Contains("standby=OFF", devices.Text("127.0.5.2", "state.txt"));
                Assert.DoesNotContain("message box", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void NetworkSetupGivesAProcessorANewAddressWhereALaterScanFindsIt()
        {
            string home = Designer.NewHome();
            // The hardware manager scans the networks of the machine's adapters: here the
            // loopback adapter's (127.255.255.255).
            using (var devices = new Devices(home, "127.255.255.255", "type=ESP,ip=127.0.6.2,mac=00-0C-8A-06-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4"))
            {
                string output = Designer.Run(Script(home, "127.0.6", @"
Func<Norvivex.Creator.Views.HardwareManagerForm, string[]> rows = hm =>
    ((DataGridView)hm.Controls.Find(""dataGridView1"", true)[0]).Rows.Cast<DataGridViewRow>().Select(r => string.Join("" | "", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
form.OnSystemNetworkSetup(null, EventArgs.Empty);
var manager = Application.OpenForms.OfType<Norvivex.Creator.Views.HardwareManagerForm>().Single();
foreach (string row in rows(manager)) Console.WriteLine(""found: "" + row);
// The user ticks the processor's row, types the new last number and presses Update.
var grid = (DataGridView)manager.Controls.Find(""dataGridView1"", true)[0];
" + TickOnly + @"
tickOnly(grid, new[] { ""127.0.6.2"" });
Console.WriteLine(""shown: "" + string.Join(""."", new[] { ""octet1"", ""octet2"", ""octet3"", ""octet4"" }.Select(n => manager.Controls.Find(n, true)[0].Text)));
manager.Controls.Find(""octet4"", true)[0].Text = ""9"";
((Button)manager.Controls.Find(""ButtonUpdate"", true)[0]).PerformClick();
waitFor(() => false, 3);
((Button)manager.Controls.Find(""ButtonScan"", true)[0]).PerformClick();
foreach (string row in rows(manager)) Console.WriteLine(""later: "" + row);
manager.Close();
"), home);

                // The scan of the loopback network lists other tests' devices too.
                Assert.Contains(output.Split('\n'), line => line.StartsWith("found: ") && line.Contains("| 127.0.6.2 |"));
                Assert.Contains("shown: 127.0.6.2", output);
                Assert.Contains(output.Split('\n'), line => line.StartsWith("later: ") && line.Contains("| 127.0.6.9 |"));
                // The processor took the address and now keeps its state under it.
                Assert.Contains("indirect n7F000609", devices.Log("127.0.6.2"));
                Assert.Contains("ip=127.0.6.9", devices.Text("127.0.6.9", "state.txt"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// Network Setup's DHCP for a Redline processor's row: the network type goes over the
        /// device's command link, the processor reboots, keeps it, and a rescan shows it.
        /// </summary>
        [Fact]
        public void NetworkSetupTurnsAProcessorToDhcp()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.255.255.255", "type=ESP88F,ip=127.0.54.2,mac=00-0C-8A-36-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4"))
            {
                string output = Designer.Run(Script(home, "127.0.54", @"
form.OnSystemNetworkSetup(null, EventArgs.Empty);
var manager = Application.OpenForms.OfType<Norvivex.Creator.Views.HardwareManagerForm>().Single();
var grid = (DataGridView)manager.Controls.Find(""dataGridView1"", true)[0];
Func<string> row = () => grid.Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells[2].Value == ""127.0.54.2"").Select(r => string.Join("" | "", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).FirstOrDefault();
Console.WriteLine(""found: "" + row());
" + TickOnly + @"
tickOnly(grid, new[] { ""127.0.54.2"" });
((RadioButton)manager.Controls.Find(""DHCPButton"", true)[0]).Checked = true;
((Button)manager.Controls.Find(""ButtonUpdate"", true)[0]).PerformClick();
waitFor(() => false, 3);
((Button)manager.Controls.Find(""ButtonScan"", true)[0]).PerformClick();
Console.WriteLine(""later: "" + row());
manager.Close();
"), home);

                Assert.Contains("| Static |", output.Split('\n').First(line => line.StartsWith("found: ")));
                Assert.Contains("| DHCP |", output.Split('\n').First(line => line.StartsWith("later: ")));
                Assert.Contains("2500 DHCP", devices.Log("127.0.54.2"));
                Assert.Contains("networkType=DHCP", devices.Text("127.0.54.2", "state.txt"));
                Assert.Contains("reboots=1", devices.Text("127.0.54.2", "state.txt"));
                // No failed exchange was reported, only the reboot question.
                Assert.DoesNotContain("message box: ControlSpace Designer", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// Batch Set IPs from the device grid's menu for two ticked processors, Static from .40:
        /// the dialog's task pings the new addresses and closes, naming those in use (a loopback
        /// address answers, unless the machine is too busy to within the ping's half second), or,
        /// when none answered, the processors are sent .40 and .41.
        /// </summary>
        [Fact]
        public void BatchSetIpsGivesTheAddressesOrSaysWhichAreInUse()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.255.255.255",
                "type=ESP88F,ip=127.0.55.2,mac=00-0C-8A-37-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4",
                "type=ESP88F,ip=127.0.55.3,mac=00-0C-8A-37-00-03,fw=2.000,name=Stage,cards=IN4/OUT4"))
            {
                string output = Designer.Run(Script(home, "127.0.55", @"
" + MessageTexts + @"
form.OnSystemNetworkSetup(null, EventArgs.Empty);
var manager = Application.OpenForms.OfType<Norvivex.Creator.Views.HardwareManagerForm>().Single();
var grid = (DataGridView)manager.Controls.Find(""dataGridView1"", true)[0];
" + TickOnly + @"
tickOnly(grid, new[] { ""127.0.55.2"", ""127.0.55.3"" });
// The user answers the dialog: Static, from .40, OK.
var answer = new System.Windows.Forms.Timer { Interval = 300 };
answer.Tick += (s, e) => {
    var dialog = Application.OpenForms.OfType<Norvivex.Creator.Views.SetIPDialog>().FirstOrDefault();
    if (dialog == null) return;
    answer.Stop();
    ((RadioButton)dialog.Controls.Find(""StaticIPButton"", true)[0]).Checked = true;
    // The subnet's broadcast address is refused and the dialog stays open.
    dialog.Controls.Find(""octet4"", true)[0].Text = ""255"";
    ((Button)dialog.Controls.Find(""buttonOK"", true)[0]).PerformClick();
    Console.WriteLine(""broadcast refused: "" + dialog.Controls.Find(""buttonOK"", true)[0].Enabled);
    dialog.Controls.Find(""octet4"", true)[0].Text = ""40"";
    ((Button)dialog.Controls.Find(""buttonOK"", true)[0]).PerformClick();
};
answer.Start();
// The grid's menu, opened over it, offers the batch for two or more ticked rows.
grid.ContextMenuStrip.Show(grid, 20, 40);
var batch = grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == ""Batch Set IPs..."");
Console.WriteLine(""offered: "" + batch.Visible);
grid.ContextMenuStrip.Close();
batch.PerformClick();
Console.WriteLine(""dialog closed"");
manager.Close();
"), home);

                Assert.Contains("offered: True", output);
                Assert.Contains("broadcast refused: True", output);
                Assert.Contains("message box: Reboot Required", output);
                Assert.Contains("dialog closed", output);
                bool inUse = output.Contains("message box: : Unable to batch edit IPs:  These IPs currently in use:  127.0.55.4");
                string sent = devices.Log("127.0.55.2") + devices.Log("127.0.55.3");
                Assert.True(inUse ? !sent.Contains("indirect n") : sent.Contains("indirect n7F003728") && sent.Contains("indirect n7F003729"), output + sent);
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// After Update gives the first listed of three processors a new address and drops its
        /// row, the grid's menu still offers Batch Set IPs for the other two ticked rows, the
        /// last of which keeps its place in the device list past the grid's new row count.
        /// </summary>
        [Fact]
        public void BatchSetIpsIsOfferedForTheRowsLeftAfterAnUpdate()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.255.255.255",
                "type=ESP88F,ip=127.0.71.2,mac=00-0C-8A-47-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4",
                "type=ESP88F,ip=127.0.71.3,mac=00-0C-8A-47-00-03,fw=2.000,name=Stage,cards=IN4/OUT4",
                "type=ESP88F,ip=127.0.71.4,mac=00-0C-8A-47-00-04,fw=2.000,name=Foyer,cards=IN4/OUT4"))
            {
                string output = Designer.Run(Script(home, "127.0.71", @"
form.OnSystemNetworkSetup(null, EventArgs.Empty);
var manager = Application.OpenForms.OfType<Norvivex.Creator.Views.HardwareManagerForm>().Single();
var grid = (DataGridView)manager.Controls.Find(""dataGridView1"", true)[0];
" + TickOnly + @"
Func<string[]> ips = () => grid.Rows.Cast<DataGridViewRow>().OrderBy(r => (int)r.Cells[10].Value).Select(r => (string)r.Cells[2].Value).ToArray();
Console.WriteLine(""listed: "" + string.Join("" "", ips()));
tickOnly(grid, ips().Take(1).ToArray());
manager.Controls.Find(""octet4"", true)[0].Text = ""9"";
((Button)manager.Controls.Find(""ButtonUpdate"", true)[0]).PerformClick();
Console.WriteLine(""left: "" + string.Join("" "", ips()));
tickOnly(grid, ips());
grid.ContextMenuStrip.Show(grid, 20, 40);
Console.WriteLine(""offered: "" + grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == ""Batch Set IPs..."").Visible);
grid.ContextMenuStrip.Close();
manager.Close();
"), home);

                Assert.Contains("listed: 127.0.71.", output);
                Assert.Contains(output.Split('\n'), line => line.StartsWith("left: 127.0.71.") && line.Split(' ').Length == 3);
                Assert.Contains("offered: True", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// Script lines: Network Setup's firmware tab, its rows of the network given listed and
        /// ticked alone, Update pressed and its summary awaited.
        /// </summary>
        static string FirmwareTabUpdate(string network, string beforeUpdate) => MessageTexts + @"
form.OnSystemNetworkSetup(null, EventArgs.Empty);
var manager = Application.OpenForms.OfType<Norvivex.Creator.Views.HardwareManagerForm>().Single();
var grid = (DataGridView)manager.Controls.Find(""dataGridView1"", true)[0];
((TabControl)manager.Controls.Find(""tabControl1"", true)[0]).SelectedIndex = 2;
" + TickOnly + @"
var mine = grid.Rows.Cast<DataGridViewRow>().Where(r => ((string)r.Cells[2].Value).StartsWith(""" + network + @"."")).ToList();
foreach (var r in mine) Console.WriteLine(""listed: "" + r.Cells[0].Value + "" "" + string.Join("" | "", r.Cells.Cast<DataGridViewCell>().Skip(1).Take(9).Select(c => c.Value)));
tickOnly(grid, mine.Select(r => (string)r.Cells[2].Value).ToArray());
" + beforeUpdate + @"
((Button)manager.Controls.Find(""ButtonUpdate"", true)[0]).PerformClick();
waitFor(() => said.Any(t => t.StartsWith(""Firmware Update: "")), 120);
manager.Close();
";

        /// <summary>
        /// Network Setup's firmware tab lists a processor, an amplifier and a decoder as out of
        /// date by the files beside the program, and Update sends each its file: the processor's
        /// and the amplifier's images block by block over the indirect link, the decoder's over
        /// TFTP, flashed.
        /// </summary>
        [Fact]
        public void TheFirmwareTabUpdatesAProcessorAnAmplifierAndADecoder()
        {
            string home = Designer.NewHome();
            var rack = Image(56, 3000);
            var amp = Image(57, 2000);
            var display = new byte[2000];
            new Random(58).NextBytes(display);
            var files = new[] { Path.Combine(Designer.Here, "esp_v2.100.frm"), Path.Combine(Designer.Here, "pm8250_v1.200.frm"), Path.Combine(Designer.Here, "exuhdrx_v1.200.bin") };
            File.WriteAllBytes(files[0], ImageFile(0x10000, rack));
            File.WriteAllBytes(files[1], ImageFile(0x20000, amp));
            File.WriteAllBytes(files[2], display);
            try
            {
                using (var devices = new Devices(home, "127.255.255.255",
                    "type=ESP,ip=127.0.56.2,mac=00-0C-8A-38-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4",
                    "type=PM8250N,ip=127.0.56.3,mac=00-0C-8A-38-00-03,fw=1.000,name=Amp",
                    "type=EX-UHDRX,ip=127.0.56.4,mac=00-0C-8A-38-00-04,fw=1.000,name=Display,port=10001"))
                {
                    string output = Designer.Run(Script(home, "127.0.56", FirmwareTabUpdate("127.0.56", "")), home);

                    Assert.Contains("listed: true Rack | 127.0.56.2 | ESP | v2.000 | v2.100 | v2.100 |", output);
                    Assert.Contains("listed: true Amp | 127.0.56.3 | PM8250N | v1.000 | v1.200 | v1.200 |", output);
                    Assert.Contains(" | 127.0.56.4 | EXUHDRX | v1.000 | v1.200 | v1.200 |", output);
                    Assert.Contains("message box: Firmware Update: 3 of 3 device(s) updated.", output);
                    Assert.DoesNotContain("not found", output);
                    Assert.Equal(rack, devices.Bytes("127.0.56.2", "firmware/00010000.bin"));
                    Assert.Equal(amp, devices.Bytes("127.0.56.3", "firmware/00020000.bin"));
                    Assert.Contains("blocks=00020000:2000", devices.Text("127.0.56.3", "firmware.txt"));
                    Assert.Equal(display, devices.Bytes("127.0.56.4", "firmware/exuhdrx_v1.200.bin"));
                    Assert.Contains("flashed=exuhdrx_v1.200.bin", devices.Text("127.0.56.4", "firmware.txt"));
                    Assert.DoesNotContain("Exception", output);
                }
            }
            finally
            {
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// A firmware file that is gone when Update runs is reported, and the summary does not
        /// count its device as updated.
        /// </summary>
        [Fact]
        public void TheFirmwareTabDoesNotCountADeviceWhoseFileIsGone()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(Designer.Here, "esp_v2.200.frm");
            File.WriteAllBytes(file, ImageFile(0x10000, Image(59, 100)));
            try
            {
                using (var devices = new Devices(home, "127.255.255.255", "type=ESP,ip=127.0.57.2,mac=00-0C-8A-39-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4"))
                {
                    string output = Designer.Run(Script(home, "127.0.57", FirmwareTabUpdate("127.0.57", "File.Delete(\"" + file + "\");")), home);

                    Assert.Contains("listed: true Rack | 127.0.57.2 | ESP | v2.000 | v2.200 |", output);
                    Assert.Contains("message box: Firmware Upload: Firmware file was not found: <" + Designer.Here.TrimEnd('/') + "\\esp_v2.200.frm>", output);
                    Assert.Contains("message box: Firmware Update: 0 of 1 device(s) updated.", output);
                    Assert.DoesNotContain("indirect W", devices.Log("127.0.57.2"));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Network Setup's AEC tab lists a processor with AEC 1.0.0 as out of date by
        /// FirmwareCompatibility.xml and offers the AEC file beside the program; Update asks the
        /// processor to fetch it from this computer's TFTP server on the project network (the
        /// loopback adapter serves 127.0.57.0/24), the processor reads it, and the update manager
        /// follows the download and the card's state to the end: the row and the progress
        /// window's entry say so, and the processor reports the new version.
        /// </summary>
        [Fact]
        public void TheAecTabUpdateSendsTheProcessorTheAecFile()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(Designer.Here, "aec_v1.3.0.bin");
            var aec = Image(60, 1500);
            File.WriteAllBytes(file, aec);
            try
            {
                using (var devices = new Devices(home, "127.255.255.255", "type=INF128,ip=127.0.57.3,mac=00-0C-8A-39-00-03,fw=2.000,name=Conf,main=yes"))
                {
                    string output = Designer.Run(Script(home, "127.0.57", @"
form.OnSystemNetworkSetup(null, EventArgs.Empty);
var manager = Application.OpenForms.OfType<Norvivex.Creator.Views.HardwareManagerForm>().Single();
var grid = (DataGridView)manager.Controls.Find(""dataGridView1"", true)[0];
((TabControl)manager.Controls.Find(""tabControl1"", true)[0]).SelectedIndex = 3;
var row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[2].Value == ""127.0.57.3"");
Func<string> shown = () => string.Join("" | "", row.Cells.Cast<DataGridViewCell>().Skip(1).Take(6).Concat(new[] { row.Cells[9] }).Select(c => c.Value));
Console.WriteLine(""listed: "" + shown());
" + TickOnly + @"
tickOnly(grid, new[] { ""127.0.57.3"" });
((Button)manager.Controls.Find(""ButtonUpdate"", true)[0]).PerformClick();
var updates = Norvivex.Creator.Net.Firmware.Aec.AecUpdateManager.Instance;
waitFor(() => updates.GetAecUpdate(""127.0.57.3"")?.Status == Norvivex.Creator.Net.Firmware.Aec.AecUpdateStatus.Completed, 60);
waitFor(() => false, 1);
Console.WriteLine(""updated: "" + shown());
var window = typeof(Norvivex.Creator.Net.Firmware.Aec.AecUpdateManager).GetField(""_progressWindow"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
var model = (Norvivex.Creator.Views.AecUpdateWindowViewModel)window.GetType().GetProperty(""DataContext"").GetValue(window);
foreach (var u in model.Updates) Console.WriteLine(""window: "" + u.DeviceName + "" "" + u.Description);
manager.Close();
"), home);

                    Assert.Contains("listed: Conf | 127.0.57.3 | EX-1280C | v1.0.0 | v1.0.0 | v1.3.0 | Out of date", output);
                    Assert.Contains("5200 ;127.0.0.1;aec_v1.3.0.bin", devices.Log("127.0.57.3"));
                    Assert.Equal(aec, devices.Bytes("127.0.57.3", "firmware/AEC.bin"));
                    Assert.Contains("updated: Conf | 127.0.57.3 | EX-1280C | v1.3.0 | v1.3.0 | v1.3.0 | Up to date", output);
                    Assert.Contains("window: Conf Update succeeded", output);
                    Assert.DoesNotContain("message box", output);
                    Assert.DoesNotContain("Exception", output);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>Random bytes for a firmware image's block.</summary>
        static byte[] Image(int seed, int length)
        {
            var data = new byte[length];
            new Random(seed).NextBytes(data);
            return data;
        }

        /// <summary>A firmware image of one block: its length, address and data, ended by length 0.</summary>
        static byte[] ImageFile(int address, byte[] data)
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(data.Length); writer.Write(address); writer.Write(data);
                writer.Write(0); writer.Write(0);
            }
            return stream.ToArray();
        }

        [Fact]
        public void ProcessorsAddedToTheProjectGetAddressesOfTheirOwn()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Script(home, "127.0.7", @"
for (int i = 0; i < 3; i++)
    form.ProjectView.AddGoObject(AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(ESP).FullName, 0), null));
foreach (var esp in form.GetAbstractNodes<ESP>()) Console.WriteLine(""address: "" + esp.IPAddress);
"), home);

            string[] addresses = output.Split('\n').Where(line => line.StartsWith("address: ")).Select(line => line.Substring(9).Trim()).ToArray();
            Assert.Equal(3, addresses.Length);
            Assert.Equal(3, addresses.Distinct().Count());
            Assert.All(addresses, address => Assert.StartsWith("127.0.7.", address));
        }

        [Fact]
        public void AProjectSavedAfterItsNetworkChangedOpensWithoutANetworkMismatch()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "moved.cdp");
            // The project network is changed in its dialog, as a user does.
            string output = Designer.Run(Script(home, "127.0.8", @"
form.ProjectView.AddGoObject(AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(ESP).FullName, 0), null));
var answer = new System.Windows.Forms.Timer { Interval = 300 };
answer.Tick += (s, e) => {
    var dialog = Application.OpenForms.OfType<Norvivex.Creator.Views.SetNetworkAddressDialog>().FirstOrDefault();
    if (dialog == null) return;
    answer.Stop();
    var texts = dialog.Controls.OfType<TextBox>().ToList();
    texts.First(b => b.Text == ""127.0.8.0"").Text = ""127.0.7.0"";
    dialog.Controls.OfType<Button>().First(b => b.Text == ""OK"").PerformClick();
};
answer.Start();
form.OnToolsNetworkAddress(null, EventArgs.Empty);
Console.WriteLine(""network: "" + form.ProjectNetworkAddress + "" "" + form.GetAbstractNodes<ESP>()[0].IPAddress);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
waitFor(() => false, 1);
Console.WriteLine(""opened: "" + form.ProjectNetworkAddress + "" "" + form.GetAbstractNodes<ESP>()[0].IPAddress);
"), home);

            Assert.Contains("network: 127.0.7.0 127.0.7.1", output);
            Assert.Contains("opened: 127.0.7.0 127.0.7.1", output);
            Assert.DoesNotContain("Network Mismatch", output);
        }
    }
}
