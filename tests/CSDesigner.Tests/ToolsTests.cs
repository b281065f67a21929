using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's Tools and System commands that set how the designer meets the network
    /// and the devices (temperature, project network and host NIC, advanced networking, remote
    /// connection, dynamic routing, real-time EQ, PSXProxy modes), run in the
    /// designer's process (see Designer.Run), against the device stand-in
    /// (stubs/DeviceSimulator) on 127.0.13.x to 127.0.16.x where a device is needed.
    /// </summary>
    public class ToolsTests
    {
        /// <summary>
        /// Answers the dialogs that the steps open (they block in ShowDialog) from a timer of the
        /// window's message loop: each is reported with its text (a message box's text too) and
        /// given to Driver.OnDialog, which may change it and press a button as a user would;
        /// when it presses none the dialog is closed. Progress windows are left to the program. Also waits, pumping the messages, until a
        /// condition holds.
        /// </summary>
        const string Driver = @"
using System.Linq;
using System.Windows.Forms;
class Driver {
  public static Func<Form, bool> OnDialog;
  static Timer timer;
  public static void Start() { timer = new Timer { Interval = 300 }; timer.Tick += Tick; timer.Start(); }
  public static string Texts(Control c) {
    var message = c.GetType().GetField(""msgbox_text"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
    return message != null ? (string)message.GetValue(c) : c.Text + "" ["" + string.Join("" ; "", c.Controls.Cast<Control>().Select(Texts)) + ""]"";
  }
  public static T Find<T>(Control parent, Func<T, bool> match) where T : Control {
    foreach (Control c in parent.Controls) { var t = c as T; if (t != null && match(t)) return t; var f = Find(c, match); if (f != null) return f; }
    return null;
  }
  public static bool Press(Form f, string button) { var b = Find<Button>(f, x => x.Text == button); if (b == null) return false; b.PerformClick(); return true; }
  static void Tick(object s, EventArgs e) {
    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
      if (f.Visible && (f.Modal || f.GetType().Name.Contains(""MessageBox"")) && !(f is Norvivex.Creator.Views.ProgressBarWindow)) {
        Console.WriteLine(""dialog: "" + f.Text + "": "" + Texts(f).Replace(""\n"", "" ""));
        if (OnDialog == null || !OnDialog(f)) f.Close();
        return;
      }
    }
  }
}
Driver.Start();" + Designer.WaitFor;

        /// <summary>
        /// A scan from the main window on the given network, waited for until its changes are on
        /// the undo list.
        /// </summary>
        static string Scan(string network)
        {
            return @"
form.ProjectNetworkAddress = """ + network + @".0"";
form.OnToolsScan(null, EventArgs.Empty);
Console.WriteLine(""scanned: "" + waitFor(() => form.ProjectView.GraphDoc.UndoManager.AllEdits.Any(edit => edit.PresentationName == ""Scan Network""), 60) + "" "" + form.GetAbstractNodes<ESP>().Count);
";
        }

        [Fact]
        public void TheTemperatureSetInItsFormGivesTheSpeedOfSound()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
form.OnToolsSetTemperature(null, EventArgs.Empty);
var window = Application.OpenForms.OfType<Norvivex.Creator.Views.TemperatureForm>().First();
var temperature = Driver.Find<NumericUpDown>(window, n => true);
var units = Driver.Find<ComboBox>(window, c => c.Items.Contains(""°C""));
var speedUnits = Driver.Find<ComboBox>(window, c => c.Items.Contains(""m/s""));
var speed = Driver.Find<Label>(window, l => l.Text.Contains("".""));
Console.WriteLine(""shown: "" + temperature.Value + "" "" + units.Text + "" "" + speed.Text + "" "" + speedUnits.Text);
units.SelectedIndex = 0;
Console.WriteLine(""units: "" + form.SelectedTemperatureUnits + "" "" + temperature.Value);
temperature.Value = 30;
speedUnits.SelectedIndex = 0;
Console.WriteLine(""set: "" + form.Temperature.GetValueTo(Norvivex.Creator.General.TemperatureTypes.Celsius) + "" "" + speed.Text + "" "" + speedUnits.Text);
", home);

            // A new project is at 20 °C (68 °F), where sound travels 343.2 m/s (1126.0 ft/s).
            Assert.Contains("shown: 68 °F 1126.0 ft/s", output);
            Assert.Contains("units: C 20", output);
            Assert.Contains("set: 30 349.0 m/s", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The dialog ends with one button press; a value typed into a text box stands before it.
        /// </summary>
        [Fact]
        public void TheProjectNetworkHostNicAndAdvancedNetworkingAreSet()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
Driver.OnDialog = f => {
  if (f is Norvivex.Creator.Views.SetNetworkAddressDialog) {
    var boxes = new List<TextBox>(); foreach (Control c in f.Controls) if (c is TextBox) boxes.Add((TextBox)c);
    boxes[0].Text = ""127.0.13.0""; boxes[1].Text = ""127.0.13.1"";
    return Driver.Press(f, ""OK"");
  }
  if (f.Text == ""Host NIC Setup"") {
    var nics = Driver.Find<ComboBox>(f, c => true);
    Console.WriteLine(""nics: "" + string.Join("","", nics.Items.Cast<object>()));
    return Driver.Press(f, ""OK"");
  }
  return false;
};
form.OnToolsNetworkAddress(null, EventArgs.Empty);
Console.WriteLine(""network: "" + form.ProjectNetworkAddress + "" /"" + form.ProjectGatewayMask + "" gateway "" + form.ProjectGatewayAddress);
form.OnSystemHostNicSetup(null, EventArgs.Empty);
Console.WriteLine(""nic file: "" + File.Exists(Norvivex.Creator.Net.BroadcastAddressFileManager.Instance.FilePath));
form.OnSystemAdvancedNetworkingMode(null, EventArgs.Empty);
Console.WriteLine(""advanced: "" + form.IsAdvancedNetworkingMode + "" "" + File.ReadAllText(Norvivex.Creator.Net.BroadcastAddressFileManager.Instance.FilePath).Replace(""\n"", """").Replace("" "", """"));
form.OnSystemAdvancedNetworkingMode(null, EventArgs.Empty);
Console.WriteLine(""plain: "" + form.IsAdvancedNetworkingMode + "" "" + form.ProjectGatewayMask + "" "" + File.ReadAllText(Norvivex.Creator.Net.BroadcastAddressFileManager.Instance.FilePath).Replace(""\n"", """").Replace("" "", """"));
", home);

            Assert.Contains("network: 127.0.13.0 /24 gateway 127.0.13.1", output);
            Assert.Contains("nics: Automatic", output);
            Assert.Contains("nic file: True", output);
            // Advanced networking keeps no network of its own; back in plain mode the project's
            // network, a /24 mask and its gateway are the default again.
            Assert.Contains("advanced: True", output);
            Assert.Contains("<NetworkAddress/><PrefixLength/><Gateway/>", output.Substring(output.IndexOf("advanced: True")));
            Assert.Contains("plain: False 24", output);
            Assert.Contains("<PrefixLength>24</PrefixLength><Gateway>127.0.13.1</Gateway>", output.Substring(output.IndexOf("plain: False")));
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void DynamicRoutingAndRealtimeEqAreKeptInTheProjectFile()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "routing.cdp");
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
var realtimeEq = form.FindMenuItem(IDEForm.CommandType.TOOLS_TOGGLE_REALTIME_EQ);
form.OnSystemToggleDynamicRoutingEnable(null, EventArgs.Empty);
form.OnToggleRealtimeEQ(realtimeEq, EventArgs.Empty);
Console.WriteLine(""set: "" + form.IsDynamicRoutingMode + "" "" + form.AvailableRealtimeEQ + "" checked "" + realtimeEq.Checked + "" changed "" + form.DirtyFlag);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
Console.WriteLine(""new: "" + form.IsDynamicRoutingMode + "" "" + form.AvailableRealtimeEQ + "" checked "" + realtimeEq.Checked);
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""opened: "" + form.IsDynamicRoutingMode + "" "" + form.AvailableRealtimeEQ);
// Turning dynamic routing off is asked first.
Driver.OnDialog = f => Driver.Press(f, ""No"");
form.OnSystemToggleDynamicRoutingEnable(null, EventArgs.Empty);
Console.WriteLine(""kept: "" + form.IsDynamicRoutingMode);
Driver.OnDialog = f => Driver.Press(f, ""Yes"");
form.OnSystemToggleDynamicRoutingEnable(null, EventArgs.Empty);
Console.WriteLine(""off: "" + form.IsDynamicRoutingMode);
", home);

            Assert.Contains("set: True True checked True changed True", output);
            Assert.Contains("new: False False checked False", output);
            Assert.Contains("opened: True True", output);
            Assert.Contains("dialog: Toggle Dynamic Routing: Warning: Any subscriptions in parameter sets will be ignored", output);
            Assert.Contains("kept: True", output);
            Assert.Contains("off: False", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// In remote connection mode the designer reaches the design's devices at their addresses
        /// one by one: the processor here answers no broadcast scan once the design is made.
        /// </summary>
        [Fact]
        public void RemoteConnectionModeReachesTheDevicesAtTheirAddresses()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "remote.cdp");
            const string spec = "type=ESP,ip=127.0.14.2,mac=00-0C-8A-0E-00-02,fw=2.000,name=Far,main=yes,cards=IN4/OUT4";
            using (new Devices(home, "127.0.14.255", spec))
            {
                string scanned = Designer.Run(Designer.Prelude(home) + Driver + Scan("127.0.14") + @"
form.DoFileSave(""" + file + @""", false);
", home);
                Assert.Contains("scanned: True 1", scanned);
            }
            using (var devices = new Devices(home, null, spec))
            {
                string output = Designer.Run(Designer.Prelude(home) + Driver + @"
Func<Menu, IEnumerable<MenuItem>> items = null;
items = m => m.MenuItems.Cast<MenuItem>().SelectMany(i => new[] { i }.Concat(items(i)));
var toggle = items(form.Menu).Single(i => i.Text == ""Toggle &Remote Mode"");
Console.WriteLine(""local: "" + form.IsRemoteConnectionMode + "" "" + toggle.Checked);
toggle.PerformClick();
Console.WriteLine(""remote: "" + form.IsRemoteConnectionMode + "" "" + form.GetAbstractNodes<ESP>().Count + "" "" + toggle.Checked);
form.OnSystemRemoteNetworkConnection(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
Driver.OnDialog = f => Driver.Press(f, ""No"");
form.OnSystemRemoteNetworkConnection(null, EventArgs.Empty);
Console.WriteLine(""still remote: "" + form.IsRemoteConnectionMode);
Driver.OnDialog = null;
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""remote online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60) + "" "" + form.GetAbstractNodes<ESP>()[0].IsConnected);
form.OnToolsConnect(null, EventArgs.Empty);
", home);

                // System > Toggle Remote Mode empties the project and is checked while the mode is on.
                Assert.Contains("local: False False", output);
                Assert.Contains("remote: True 0 True", output);
                Assert.Contains("dialog: Remote Network Connection: The design holds no networked devices.", output);
                Assert.Contains("dialog: Remote Network Connection: The designer reaches the devices of the design at their addresses through a remote network.", output);
                Assert.Contains("still remote: True", output);
                Assert.Contains("remote online: True True", output);
                Assert.NotEqual("", devices.Text("127.0.14.2", "netlist.txt"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// Going online with a processor whose firmware needs a newer designer is refused, and
        /// the message gives the designer's version that the device checked.
        /// </summary>
        [Fact]
        public void GoOnlineTellsWhichVersionAProcessorRefused()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.54.255", "type=ESP,ip=127.0.54.7,mac=00-0C-8A-36-00-07,fw=2.000,name=Oldie,main=yes,cards=IN4/OUT4,mincreator=9.5"))
            {
                string output = Designer.Run(Designer.Prelude(home) + Driver + Scan("127.0.54") + @"
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""ended: "" + waitFor(() => !form.IsGoingOnline, 60) + "", online: "" + form.IsOnline);
", home);

                Assert.Contains("scanned: True 1", output);
                Assert.Contains("dialog: Go Online: The firmware of these devices does not match this version of the program:  " +
                    "Oldie (127.0.54.7): firmware 2.000 does not accept this designer's version 5.900", output);
                Assert.Contains("ended: True, online: False", output);
                Assert.Equal("", devices.Text("127.0.54.7", "netlist.txt"));
            }
        }

        /// <summary>
        /// The PowerShare-X amplifier's proxy runs on the main processor (a Redline processor
        /// can host it) until the proxy is set to run on the PC; the project file keeps the mode
        /// and the proxy host follows it when the project is read. Online, a processor lists the
        /// proxies it runs.
        /// </summary>
        [Fact]
        public void ThePsxProxyModeChoosesWhereTheAmplifiersProxyRuns()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "psx.cdp");
            using (new Devices(home, "127.0.16.255", "type=ESP88F,ip=127.0.16.2,mac=00-0C-8A-10-00-02,fw=2.000,name=Main,main=yes",
                "type=PSX1204D,ip=127.0.16.3,mac=00-0C-8A-10-00-03,fw=2.000,name=Amp"))
            using (var devices = new Devices(home, "127.0.15.255", "type=ESP,ip=127.0.15.2,mac=00-0C-8A-0F-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4"))
            {
                string output = Designer.Run(Designer.Prelude(home) + Driver + Scan("127.0.16") + @"
var run = form.FindMenuItem(IDEForm.CommandType.TOOLS_TOGGLE_RUN_PSXPROXY);
var without = form.FindMenuItem(IDEForm.CommandType.TOOLS_TOGGLE_RUN_WITHOUT_PSXPROXY);
form.UpdateToolsCommandState();
Console.WriteLine(""amplifier: "" + form.GetAbstractNodes<Gonzo>().Count(g => g.IsPowerShareX) + "" "" + form.GetAbstractNodes<Gonzo>()[0].LabelString);
Console.WriteLine(""menus: "" + run.Text + "" "" + run.Enabled + "" "" + run.Checked + "", "" + without.Text + "" "" + without.Enabled + "" "" + without.Checked);
form.OnToolsRunPSXProxy(null, EventArgs.Empty);
form.OnToolsRunWithoutPSXProxy(null, EventArgs.Empty);
Console.WriteLine(""on the PC: "" + form.PsxProxy + "" "" + run.Checked + "", "" + without.Enabled + "" "" + without.Checked);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""opened: "" + form.PsxProxy + "" "" + form.IsPSXProxyAutoRunMode + "" proxy at "" + form.GetAbstractNodes<Gonzo>()[0].ProxyHost);
form.OnToolsRunPSXProxy(null, EventArgs.Empty);
Console.WriteLine(""on the processor: "" + form.PsxProxy + "" "" + run.Checked + "", "" + without.Enabled + "" "" + without.Checked);
form.DoFileSave(""" + file + @""", false);
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""opened: "" + form.PsxProxy + "" "" + form.IsPSXProxyAutoRunMode + "" proxy at "" + form.GetAbstractNodes<Gonzo>()[0].ProxyHost);
form.OnFileNew(null, EventArgs.Empty);
" + Scan("127.0.15") + @"
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
var rack = form.GetAbstractNodes<ESP>()[0];
var menu = rack.CreateContextMenu(true);
rack.CreateShowPSXProxiesMenu(menu);
menu.MenuItems.Cast<MenuItem>().First(item => item.Text == ""Show PSXProxies..."" && item.Enabled).PerformClick();
waitFor(() => false, 1);
form.OnToolsConnect(null, EventArgs.Empty);
", home);

                Assert.Contains("scanned: True 1", output);
                // The scan names the amplifier as the device's own API gives its name.
                Assert.Contains("amplifier: 1 Amp", output);
                Assert.Contains("menus: Run PSX Proxy on PC True False, Run without PSX Proxy False False", output);
                Assert.Contains("on the PC: PCProxyOnly True, True True", output);
                Assert.Contains("opened: PCProxyOnly True proxy at localhost", output);
                Assert.Contains("on the processor: Both False, False False", output);
                Assert.Contains("opened: Both False proxy at 127.0.16.2", output);
                Assert.Contains("online: True", output);
                Assert.Contains("dialog: PSXProxy: No PSXProxy is running on this device.", output);
                Assert.Contains("5600", devices.Text("127.0.15.2", "log.txt"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// The device stand-in with the given devices (answering the project's broadcast scan when
        /// scanAddress is given), its state in home/devices/IP/.
        /// </summary>
        sealed class Devices : IDisposable
        {
            readonly Process process;
            readonly string state;

            public Devices(string home, string scanAddress, params string[] specs)
            {
                state = Path.Combine(home, "devices");
                string args = "\"" + Path.Combine(Designer.Here, "DeviceSimulator.exe") + "\" --state \"" + state + "\"" +
                    (scanAddress != null ? " --scan " + scanAddress : "") + string.Concat(specs.Select(spec => " --device " + spec));
                process = Process.Start(new ProcessStartInfo("mono", args)
                {
                    UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
                });
                string line = process.StandardOutput.ReadLine();
                if (line != "ready")
                {
                    Assert.Fail("the device stand-in did not start: " + line + process.StandardError.ReadToEnd());
                }
            }

            public string Text(string ip, string file)
            {
                string path = Path.Combine(state, ip, file);
                return File.Exists(path) ? File.ReadAllText(path) : "";
            }

            public void Dispose()
            {
                process.StandardInput.Close();
                if (!process.WaitForExit(5000))
                {
                    process.Kill();
                }
            }
        }
    }
}
