/*
 * Tests that drive the designer's main window through C# script text run in the designer's
 * process, against a DeviceSimulator process that keeps each device's files under home/devices/IP.
 * Each test starts a Devices instance, which launches the simulator and waits for it to report
 * ready. It then seeds device files and runs one script built from Designer.Prelude, the Driver
 * text, Scan and its own steps. Finally it checks the printed lines and the device files before
 * Dispose stops the simulator. Each test uses its own 127.0.x subnet.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's device commands of the tools group (reboot a device; an amplifier's
    /// alarms and monitoring), run in the designer's process (see Designer.Run) against the device
    /// stand-in (stubs/DeviceSimulator) on 127.0.29.x to 127.0.32.x.
    /// </summary>
    public class RebootAndAmplifierAlarmTests
    {
        /// <summary>
        /// Answers the dialogs that the steps open from a timer of the window's message loop (see
        /// ToolsTests) and waits, pumping the messages, until a condition holds.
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
      if (f.Visible && (f.Modal || f.GetType().Name.Contains(""MessageBox"")) && !(f is Norvivex.Creator.Views.ProgressBarWindow || f is Norvivex.Creator.Views.SweepProgressBarWindow)) {
        Console.WriteLine(""dialog: "" + f.Text + "": "" + Texts(f).Replace(""\n"", "" ""));
        if (OnDialog == null || !OnDialog(f)) f.Close();
        return;
      }
    }
  }
}
Driver.Start();" + Designer.WaitFor;

        static string Scan(string network)
        {
            return @"
form.ProjectNetworkAddress = """ + network + @".0"";
form.OnToolsScan(null, EventArgs.Empty);
Console.WriteLine(""scanned: "" + waitFor(() => form.ProjectView.GraphDoc.UndoManager.AllEdits.Any(edit => edit.PresentationName == ""Scan Network""), 60) + "" "" + form.GetAbstractNodes<NetworkNode>().Count);
";
        }

        [Fact]
        public void TheMainWindowRebootsADevice()
        {
            // A fresh home per test, so each run gets its own device state under home/devices.
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.29.255", "type=ESP,ip=127.0.29.2,mac=00-0C-8A-1D-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4"))
            {
                // The script ends by polling the device's state.txt, which keeps it running until
                // the simulator records the reboot or waitFor's limit of 10 runs out.
                string output = Designer.Run(Designer.Prelude(home) + Driver + Scan("127.0.29") + @"
var esp = form.GetAbstractNodes<ESP>().Single();
form.RebootDevice(esp);
Console.WriteLine(""after: "" + esp.IsConnected);
waitFor(() => File.ReadAllText(""" + devices.StateFile("127.0.29.2") + @""").Contains(""reboots=1""), 10);
", home);

                Assert.Contains("scanned: True 1", output);
                // RebootDevice leaves the node disconnected as soon as it returns.
                Assert.Contains("after: False", output);
                Assert.Contains("indirect reboot", devices.Text("127.0.29.2", "log.txt"));
                Assert.Contains("reboots=1", devices.Text("127.0.29.2", "state.txt"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// The amplifier's context menu on an amplifier of the stand-in that holds an active alarm
        /// and a logged fault: its alarm log is shown (read from the device with Refresh, as the
        /// log of a connected amplifier is only what it sent since it went online), cleared alarms are logged by the device,
        /// the log is erased; Setup Alarms opens the fault output settings.
        /// </summary>
        [Fact]
        public void AnAmplifiersAlarmsAreShownClearedAndErasedFromItsMenu()
        {
            // The ESP and the PM8250N share the subnet; after the scan the amplifier appears as
            // the single Gonzo node.
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.30.255",
                "type=ESP,ip=127.0.30.2,mac=00-0C-8A-1E-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4",
                "type=PM8250N,ip=127.0.30.3,mac=00-0C-8A-1E-00-03,fw=2.000,name=Amp"))
            {
                // One active alarm, which Clear Alarms must remove from this file.
                devices.Write("127.0.30.3", "alarms.txt", "FAULT:DC detected on ch 2\n");
                // One entry in the device's stored log, in the same form the log form's text is
                // expected to show after Refresh.
                devices.Write("127.0.30.3", "alarmlog.txt", "10:11:12,03/04/26R:FAULT:DC detected on ch 2\r\n");
                // waitFor(() => false, 1) only pumps messages until its limit expires, giving the
                // clear time to reach the device before the second Refresh. Driver.OnDialog is set
                // before Erase Log so that its confirmation is answered with Yes instead of being
                // closed. The last OnToolsConnect call takes the project offline again.
                string output = Designer.Run(Designer.Prelude(home) + Driver + Scan("127.0.30") + @"
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
var amp = form.GetAbstractNodes<Gonzo>().Single();
Func<string, MenuItem> item = text => amp.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == text);
item(""View Alarm Log..."").PerformClick();
var logForm = Application.OpenForms.OfType<Norvivex.Creator.Nodes.Devices.Views.AlarmLogForm>().Single();
var log = Driver.Find<TextBox>(logForm, b => true);
Driver.Find<Button>(logForm, b => b.Text == ""Refresh"").PerformClick();
Console.WriteLine(""log: "" + (logForm.Text == ""Alarm Log - "" + amp.LabelString) + "": "" + log.Text.Trim());
item(""Clear Alarms"").PerformClick();
waitFor(() => false, 1);
Driver.Find<Button>(logForm, b => b.Text == ""Refresh"").PerformClick();
Console.WriteLine(""cleared: "" + log.Text.Replace(Environment.NewLine, "" | "").Trim());
Driver.OnDialog = f => Driver.Press(f, ""Yes"");
Driver.Find<Button>(logForm, b => b.Text == ""Erase Log"").PerformClick();
waitFor(() => log.Text.Trim() == """", 5);
Console.WriteLine(""erased: ["" + log.Text.Trim() + ""]"");
item(""Setup Alarms"").PerformClick();
Console.WriteLine(""setup: "" + Application.OpenForms.OfType<Norvivex.Creator.Nodes.Devices.Views.FaultOutputForm>().Count());
form.OnToolsConnect(null, EventArgs.Empty);
", home);

                Assert.Contains("online: True", output);
                Assert.Contains("log: True: 10:11:12,03/04/26R:FAULT:DC detected on ch 2", output);
                // The search starts at "cleared: ", so the CLEAR entry must come from the second
                // Refresh and not from any earlier output.
                Assert.Contains("CLEAR:DC detected on ch 2", output.Substring(output.IndexOf("cleared: ")));
                // Driver prints each dialog's title and text, so this matches the erase
                // confirmation it answered.
                Assert.Contains("dialog: Erase Log: This will erase the alarm log stored in Gonzo 1.", output);
                Assert.Contains("erased: []", output);
                Assert.Contains("setup: 1", output);
                // The simulator empties alarms.txt once the clear reaches it.
                Assert.Equal("", devices.Text("127.0.30.3", "alarms.txt"));
                Assert.Contains("2800", devices.Text("127.0.30.3", "log.txt"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// An amplifier's load monitor (as an output's Measure Load opens it): its sweep has the
        /// stand-in measure the load on that output and shows what it measured.
        /// </summary>
        [Fact]
        public void TheLoadOnAnAmplifierOutputIsMeasured()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.31.255",
                "type=ESP,ip=127.0.31.2,mac=00-0C-8A-1F-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4",
                "type=PM8250N,ip=127.0.31.3,mac=00-0C-8A-1F-00-03,fw=2.000,name=Amp"))
            {
                // Two different loads are seeded, so the expected "4.2 ohm" shows which line the
                // monitor opened with ShowLoadMonitorForm(1) reports.
                devices.Write("127.0.31.3", "loads.txt", "7.9 ohm\n4.2 ohm\n");
                string output = Designer.Run(Designer.Prelude(home) + Driver + Scan("127.0.31") + @"
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
var amp = form.GetAbstractNodes<Gonzo>().Single();
// The output's Measure Load (Output.OnMenuLoadTest) opens the amplifier's load monitor on it.
amp.ShowLoadMonitorForm(1);
var monitor = Application.OpenForms.OfType<Norvivex.Creator.Nodes.Devices.Views.LoadMonitorForm>().Single();
var data = Driver.Find<TextBox>(monitor, b => true);
Driver.Find<Button>(monitor, b => b.Text == ""Sweep"").PerformClick();
waitFor(() => data.Text != """", 30);
Console.WriteLine(""measured: "" + monitor.Text + "": "" + data.Text);
form.OnToolsConnect(null, EventArgs.Empty);
", home);

                Assert.Contains("online: True", output);
                Assert.Contains("measured: Load Monitor - Gonzo 1: 4.2 ohm", output);
                // The logged command carries the output index 1 that was passed to
                // ShowLoadMonitorForm.
                Assert.Contains("3201 1", devices.Text("127.0.31.3", "log.txt"));
                Assert.Contains("3207", devices.Text("127.0.31.3", "log.txt"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// The device stand-in with the given devices (answering the project's broadcast scan when
        /// scanAddress is given), its state in home/devices/IP/.
        /// </summary>
        sealed class Devices : IDisposable
        {
            /// <summary>
            /// The simulator process; its redirected stdin is also the channel Dispose uses to stop
            /// it.
            /// </summary>
            readonly Process process;
            /// <summary>
            /// Root of the simulator's state; each device's files sit in a folder named after its
            /// IP.
            /// </summary>
            readonly string state;

            public Devices(string home, string scanAddress, params string[] specs)
            {
                state = Path.Combine(home, "devices");
                // Arguments: the quoted executable path, --state, --scan only when scanAddress is
                // not null, then one --device per spec. With no specs, no device is started.
                string args = "\"" + Path.Combine(Designer.Here, "DeviceSimulator.exe") + "\" --state \"" + state + "\"" +
                    (scanAddress != null ? " --scan " + scanAddress : "") + string.Concat(specs.Select(spec => " --device " + spec));
                // Runs under mono without the shell so that all three streams can be redirected.
                process = Process.Start(new ProcessStartInfo("mono", args)
                {
                    UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
                });
                // Blocks until the simulator writes its first line, or returns null if it exits
                // first.
                string line = process.StandardOutput.ReadLine();
                if (line != "ready")
                {
                    // stderr is appended to the failure message so that a start-up error shows in
                    // the test output.
                    Assert.Fail("the device stand-in did not start: " + line + process.StandardError.ReadToEnd());
                }
            }

            public void Write(string ip, string file, string text)
            {
                // The device's folder may not exist yet when files are seeded before the run, so
                // it is created first.
                Directory.CreateDirectory(Path.Combine(state, ip));
                File.WriteAllText(Path.Combine(state, ip, file), text);
            }

            /// <summary>
            /// Returns only the path, which is spliced into script text; the file may not exist
            /// until the simulator writes it.
            /// </summary>
            public string StateFile(string ip) => Path.Combine(state, ip, "state.txt");

            public string Text(string ip, string file)
            {
                string path = Path.Combine(state, ip, file);
                // A missing file reads as "", so Contains checks fail instead of throwing.
                return File.Exists(path) ? File.ReadAllText(path) : "";
            }

            public void Dispose()
            {
                // Closing stdin tells the simulator to end.
                process.StandardInput.Close();
                // Waits up to 5000 ms for a normal exit; after that the process is killed so the
                // test run cannot hang.
                if (!process.WaitForExit(5000))
                {
                    process.Kill();
                }
            }
        }
    }
}
