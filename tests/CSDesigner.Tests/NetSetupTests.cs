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
var click = typeof(DataGridView).GetMethod(""OnCellContentClick"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
click.Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
Console.WriteLine(""shown: "" + string.Join(""."", new[] { ""octet1"", ""octet2"", ""octet3"", ""octet4"" }.Select(n => manager.Controls.Find(n, true)[0].Text)));
manager.Controls.Find(""octet4"", true)[0].Text = ""9"";
((Button)manager.Controls.Find(""ButtonUpdate"", true)[0]).PerformClick();
waitFor(() => false, 3);
((Button)manager.Controls.Find(""ButtonScan"", true)[0]).PerformClick();
foreach (string row in rows(manager)) Console.WriteLine(""later: "" + row);
manager.Close();
"), home);

                Assert.Contains("found: ", output);
                Assert.Contains("127.0.6.2", output.Split('\n').First(line => line.StartsWith("found: ")));
                Assert.Contains("shown: 127.0.6.2", output);
                Assert.Contains("127.0.6.9", output.Split('\n').First(line => line.StartsWith("later: ")));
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
var click = typeof(DataGridView).GetMethod(""OnCellContentClick"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
click.Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[2].Value == ""127.0.54.2"").Index) });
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
        /// the dialog's task pings the new addresses and, as every loopback address answers, the
        /// dialog closes with the addresses in use and no device is changed.
        /// </summary>
        [Fact]
        public void BatchSetIpsTellsWhichAddressesAreInUse()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.255.255.255",
                "type=ESP88F,ip=127.0.55.2,mac=00-0C-8A-37-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4",
                "type=ESP88F,ip=127.0.55.3,mac=00-0C-8A-37-00-03,fw=2.000,name=Stage,cards=IN4/OUT4"))
            {
                string output = Designer.Run(Script(home, "127.0.55", @"
// The message boxes are answered as Helpers does, their text printed too (Mono's message box keeps it in msgbox_text).
boxes.Stop();
var text = typeof(MessageBox).Assembly.GetType(""System.Windows.Forms.MessageBox+MessageBoxForm"").GetField(""msgbox_text"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
var read = new System.Windows.Forms.Timer { Interval = 300 };
read.Tick += (s, e) => {
    foreach (Form f in Application.OpenForms.Cast<Form>().ToList().Where(f => f.GetType().Name.Contains(""MessageBox"")))
    {
        Console.WriteLine(""message box: "" + f.Text + "": "" + ((string)text.GetValue(f)).Replace(Environment.NewLine, "" ""));
        f.Controls.OfType<Button>().First(b => b.Text == ""OK"" || b.Text == ""Yes"").PerformClick();
    }
};
read.Start();
form.OnSystemNetworkSetup(null, EventArgs.Empty);
var manager = Application.OpenForms.OfType<Norvivex.Creator.Views.HardwareManagerForm>().Single();
var grid = (DataGridView)manager.Controls.Find(""dataGridView1"", true)[0];
var click = typeof(DataGridView).GetMethod(""OnCellContentClick"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
foreach (var ip in new[] { ""127.0.55.2"", ""127.0.55.3"" })
    click.Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[2].Value == ip).Index) });
// The user answers the dialog: Static, from .40, OK.
var answer = new System.Windows.Forms.Timer { Interval = 300 };
answer.Tick += (s, e) => {
    var dialog = Application.OpenForms.OfType<Norvivex.Creator.Views.SetIPDialog>().FirstOrDefault();
    if (dialog == null) return;
    answer.Stop();
    ((RadioButton)dialog.Controls.Find(""StaticIPButton"", true)[0]).Checked = true;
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
                Assert.Contains("message box: Reboot Required", output);
                Assert.Contains("message box: : Unable to batch edit IPs:  These IPs currently in use:  127.0.55.40 127.0.55.41", output);
                Assert.Contains("dialog closed", output);
                Assert.Contains("ip=127.0.55.2", devices.Text("127.0.55.2", "state.txt"));
                Assert.DoesNotContain("indirect n", devices.Log("127.0.55.2") + devices.Log("127.0.55.3"));
                Assert.DoesNotContain("Exception", output);
            }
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
