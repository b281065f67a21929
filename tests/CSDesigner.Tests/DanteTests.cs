using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's Dante and endpoint commands (IDEForm.OnSystemToggleDanteEnable, the View
    /// menu's Dante domain filter, OnSystemStoreDanteSubscriptions, OnSystemToggleEnableEndpointControl,
    /// OnSystemToggleEndpointAssociation), run in the designer's process (see Designer.Run) against
    /// the device stand-in (stubs/DeviceSimulator) and the Dante helper stand-in
    /// (stubs/norvivex_dante_lib) on loopback. Each test has a network of its own (127.0.17.0/24 to
    /// 127.0.20.0/24). The classes that use the Dante helper run one after another (its copies
    /// serve every designer, and this class ends its own copy).
    /// </summary>
    [Collection("Test collection for CSDesigner.Tests.DanteDiscoveredDeviceTests")]
    public class DanteTests
    {
        /// <summary>
        /// Adds the waitFor lambda and a menu lambda that reads a command's menu text. The toggles
        /// rename their items between Enable and Disable, so the printed text shows each toggle's
        /// state.
        /// </summary>
        const string WaitHelper = @"
using System.Linq;" + Designer.WaitFor + @"
Func<IDEForm.CommandType, string> menu = type => form.FindMenuItem(type).Text;
";

        /// <summary>The main window on the given network, with the devices found by its scan.</summary>
        static string Script(string home, string network, string steps)
        {
            return Designer.Prelude(home) + WaitHelper + @"
form.ProjectNetworkAddress = """ + network + @".0"";
form.OnToolsScan(null, EventArgs.Empty);
Console.WriteLine(""scanned: "" + waitFor(() => form.ProjectView.GraphDoc.UndoManager.AllEdits.Any(edit => edit.PresentationName == ""Scan Network""), 60) + "" "" + form.GetAbstractNodes<ESP>().Count);
" + steps;
        }

        [Fact]
        public void DanteControlTurnsOffAndOnAndTheDomainFilterShowsDanteAndOtherDevices()
        {
            string home = Designer.NewHome();
            // The helper is started before Designer.Run. The using block ends it only after the
            // asserts have read its Log.
            using (var helper = new DanteHelper())
            using (var devices = new Devices(home, "127.0.19.255",
                "type=ESP,ip=127.0.19.2,mac=00-0C-8A-13-00-02,fw=2.000,name=Stage,main=yes,cards=DANTE16_16",
                "type=ESP,ip=127.0.19.3,mac=00-0C-8A-13-00-03,fw=2.000,name=Lobby,cards=IN4/OUT4"))
            {
                // OnPopup is non-public, so reflection calls it on the View menu, which fills the
                // domain submenu. pick calls it again before each click so the entries are
                // rebuilt. Dante control is toggled three times, so it ends off, as it was after
                // the first toggle.
                string output = Designer.Run(Script(home, "127.0.19", @"
// View > Dante Domains: the menu is filled when the View menu opens; one entry is clicked.
var domains = form.FindMenuItem(IDEForm.CommandType.VIEW_DANTE_DOMAINS);
var popup = typeof(System.Windows.Forms.MenuItem).GetMethod(""OnPopup"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
Action<string> pick = text => {
    popup.Invoke(domains.Parent, new object[] { EventArgs.Empty });
    domains.MenuItems.Cast<System.Windows.Forms.MenuItem>().First(item => item.Text == text).PerformClick();
    Console.WriteLine(text + "": "" + string.Join("" "", form.GetAbstractNodes<ESP>().OrderBy(e => e.IPAddress).Select(e => e.LabelString + ""="" + e.Visible)));
};
pick(""Show Ad-hoc"");
pick(""Show Non-Dante"");
var dante = Norvivex.Creator.Net.Dante.DanteNetworkController.Instance;
bool discovered = false;
dante.DanteDeviceDiscovered += (sender, args) => discovered = true;
form.OnSystemToggleDanteEnable(null, EventArgs.Empty);
Console.WriteLine(""off: "" + menu(IDEForm.CommandType.SYSTEM_TOGGLE_DANTE_ENABLE) + "" "" + dante.IsConnected);
form.OnSystemToggleDanteEnable(null, EventArgs.Empty);
Console.WriteLine(""on: "" + menu(IDEForm.CommandType.SYSTEM_TOGGLE_DANTE_ENABLE) + "" "" + dante.IsConnected);
// Turned on, the designer asks the helper for the Dante devices on the network.
Console.WriteLine(""discovered: "" + waitFor(() => discovered, 30));
form.OnSystemToggleDanteEnable(null, EventArgs.Empty);
"), home);

                Assert.Contains("scanned: True 2", output);
                // Under the ad-hoc filter only Stage, the processor with a Dante card, stays
                // visible, while Lobby with its IN4/OUT4 card is hidden.
                Assert.Contains("Show Ad-hoc: Stage=True Lobby=False", output);
                Assert.Contains("Show Non-Dante: Stage=True Lobby=True", output);
                // The menu text names the next action. After the first toggle it reads Enable and
                // IsConnected is False, which shows that Dante control started on.
                Assert.Contains("off: Enable Dante &Control False", output);
                Assert.Contains("on: Disable Dante &Control True", output);
                Assert.Contains("discovered: True", output);
                if (helper.Serving)
                {
                    // Its discovery asked the helper how many devices the ad-hoc domain holds.
                    Assert.Contains("REQ\\n15\\n00000000-0000-0000-0000-000000000000", helper.Log);
                }
                // The match is on the text Designer.Run returns, which has Mono's X server and
                // thread-abort reports removed.
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void StoredDanteSubscriptionsReachTheProcessorAsItsPowerOnSubscriptions()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.18.255",
                "type=ESP,ip=127.0.18.2,mac=00-0C-8A-12-00-02,fw=2.000,name=Stage,main=yes,cards=DANTE16_16",
                "type=ESP,ip=127.0.18.3,mac=00-0C-8A-12-00-03,fw=2.000,name=Lobby,cards=DANTE16_16"))
            {
                // Dynamic routing is turned on before the Store item is checked, and the printed
                // Enabled value records that state. Channel 1 is stored through the window
                // command, channel 2 through the stream's own menu, and channel 3 through the
                // processor's menu. DebugMode is set because the Display Subscriptions window
                // depends on it. The second OnToolsConnect takes the designer offline again.
                string output = Designer.Run(Script(home, "127.0.18", @"
var stage = form.GetAbstractNodes<DanteRx>().First(rx => rx.OwnerDSP.LabelString == ""Stage"");
stage.GetProperty(""subscription1"").SetValue(""01@Lobby"");
form.OnSystemToggleDynamicRoutingEnable(null, EventArgs.Empty);
Console.WriteLine(""store enabled: "" + form.FindMenuItem(IDEForm.CommandType.SYSTEM_STORE_DANTE_SUBSCRIPTIONS).Enabled);
form.OnSystemStoreDanteSubscriptions(null, EventArgs.Empty);
Console.WriteLine(""power-on: "" + stage.GetProperty(""powerOnSubscription1"").GetValueString());
// One stream's own menu stores its subscriptions and shows them (the latter in debug mode).
AppMain.DebugMode = true;
stage.GetProperty(""subscription2"").SetValue(""02@Lobby"");
var streamMenu = stage.CreateContextMenu(false).MenuItems.Cast<System.Windows.Forms.MenuItem>();
streamMenu.First(item => item.Text == ""Update Power-On Subscriptions"").PerformClick();
streamMenu.First(item => item.Text == ""Display Subscriptions"").PerformClick();
Func<string, string> shown = text => string.Join(""|"", System.Windows.Forms.Application.OpenForms.OfType<Norvivex.Creator.Views.DebugWindow>().Last().DebugString.Split('\n').Where(line => line.Contains(""Power-On"") || line.Contains(text)).Select(line => line.Trim()));
Console.WriteLine(""shown: "" + shown(""Channel 2""));
// The processor's menu stores the subscriptions of all its Dante streams and shows them.
stage.GetProperty(""subscription3"").SetValue(""03@Lobby"");
form.ProjectView.Selection.Select(stage.OwnerDSP);
var processorMenu = stage.OwnerDSP.CreateContextMenu(true).MenuItems.Cast<System.Windows.Forms.MenuItem>();
processorMenu.First(item => item.Text == ""Update Power-On Subscriptions"").PerformClick();
processorMenu.First(item => item.Text == ""Display Subscriptions"").PerformClick();
Console.WriteLine(""processor shows: "" + shown(""Channel 3""));
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
form.OnToolsConnect(null, EventArgs.Empty);
"), home);

                Assert.Contains("scanned: True 2", output);
                Assert.Contains("store enabled: True", output);
                Assert.Contains("power-on: 01@Lobby", output);
                // The \n right after the Channel 2 row shows that the stream's window has no
                // further Power-On or Channel 2 line. Both columns hold 02@Lobby, so the stored
                // power-on value equals the live one.
                Assert.Matches(@"shown: Power-On\s+Live Subscription\|Channel 2\s+02@Lobby\s+02@Lobby\n", output);
                // The Stream [2] header after the Channel 3 row shows that the processor's window
                // lists more than its first stream.
                Assert.Matches(@"processor shows: Stream \[1\]\s+Power-On\s+Live Subscription\|Channel 3\s+03@Lobby\s+03@Lobby\|Stream \[2\]", output);
                Assert.Contains("online: True", output);
                string netlist = devices.Text("127.0.18.2", "netlist.txt");
                Assert.Contains("01@Lobby", netlist);
                Assert.Contains("02@Lobby", netlist);
                Assert.Contains("03@Lobby", netlist);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void EndpointControlIsSentToEveryProcessorAndAssociationTurnsOnAndOff()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.20.255",
                "type=ESP,ip=127.0.20.2,mac=00-0C-8A-14-00-02,fw=2.000,name=Stage,main=yes,cards=DANTE16_16",
                "type=ESP,ip=127.0.20.3,mac=00-0C-8A-14-00-03,fw=2.000,name=Lobby,cards=IN4/OUT4"))
            {
                // holds returns false on an IOException so waitFor tries again on its next pass,
                // as the file may be mid-write. Each wait needs both processors' state files,
                // Lobby included, which has no Dante card.
                string output = Designer.Run(Script(home, "127.0.20", @"
// The flag needs no reply, so the processor may store it after the command returns.
Func<string, string, bool> holds = (file, text) => { try { return File.ReadAllText(file).Contains(text); } catch (IOException) { return false; } };
form.OnSystemToggleEnableEndpointControl(null, EventArgs.Empty);
Console.WriteLine(""control: "" + menu(IDEForm.CommandType.SYSTEM_TOGGLE_ENABLE_ENDPOINT_CONTROL) + "" "" + form.GetIsEndpointControl());
Console.WriteLine(""sent on: "" + waitFor(() => holds(""" + devices.StateFile("127.0.20.2") + @""", ""endpointControl=O"") && holds(""" + devices.StateFile("127.0.20.3") + @""", ""endpointControl=O""), 10));
form.OnSystemToggleEnableEndpointControl(null, EventArgs.Empty);
Console.WriteLine(""control: "" + menu(IDEForm.CommandType.SYSTEM_TOGGLE_ENABLE_ENDPOINT_CONTROL) + "" "" + form.GetIsEndpointControl());
Console.WriteLine(""sent off: "" + waitFor(() => holds(""" + devices.StateFile("127.0.20.2") + @""", ""endpointControl=F"") && holds(""" + devices.StateFile("127.0.20.3") + @""", ""endpointControl=F""), 10));
form.OnSystemToggleEndpointAssociation(null, EventArgs.Empty);
Console.WriteLine(""association: "" + menu(IDEForm.CommandType.SYSTEM_TOGGLE_ENDPOINT_ASSOCIATION) + "" "" + form.IsEndpointAssociationEnabled);
form.OnSystemToggleEndpointAssociation(null, EventArgs.Empty);
Console.WriteLine(""association: "" + menu(IDEForm.CommandType.SYSTEM_TOGGLE_ENDPOINT_ASSOCIATION) + "" "" + form.IsEndpointAssociationEnabled);
"), home);

                Assert.Contains("scanned: True 2", output);
                // As in the Dante test, the menu text names the next action, so Disable goes with
                // GetIsEndpointControl() being True.
                Assert.Contains("control: Disable E&ndpoint Control True", output);
                Assert.Contains("sent on: True", output);
                Assert.Contains("control: Enable E&ndpoint Control False", output);
                Assert.Contains("sent off: True", output);
                Assert.Contains("association: Disable Endpoint &Association True", output);
                Assert.Contains("association: Enable Endpoint &Association False", output);
                // The processor logged both flags as it received them.
                Assert.Contains("5001 O", devices.Log("127.0.20.3"));
                Assert.Contains("5001 F", devices.Log("127.0.20.3"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// The Dante helper stand-in on 127.0.0.1:5555, as the designer starts it from its folder,
        /// logging each request and its reply. Any copy serves the designer alike: when one
        /// already holds the port (the start test's designer starts its own), this copy ends at
        /// once, that one answers, and this one's log stays empty.
        /// </summary>
        internal sealed class DanteHelper : IDisposable
        {
            /// <summary>
            /// This is the helper's own process, which Dispose ends even when another copy was the
            /// one serving.
            /// </summary>
            readonly Process process;
            /// <summary>
            /// Designer.Read appends to this builder on its own thread while the test reads it
            /// through Log. Both take its lock.
            /// </summary>
            readonly System.Text.StringBuilder log = new System.Text.StringBuilder();

            public DanteHelper()
            {
                // Standard output is redirected so the constructor can read the first line. That
                // ReadLine blocks until the helper writes a line or ends.
                process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Designer.Here, "norvivex_dante_lib.exe") + "\" v")
                {
                    UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
                });
                // The first line, written once the port is held, tells whether this copy serves.
                string first = process.StandardOutput.ReadLine();
                // first is null when the process ended without writing anything. Only a
                // "listening" line counts as holding the port.
                Serving = first != null && first.Contains("listening");
                // A copy that does not serve ends at once, so its output is not read and Log stays
                // empty.
                if (Serving)
                {
                    // By a thread of its own: a busy thread pool read the log too late.
                    Designer.Read(process.StandardOutput, log);
                }
            }

            public bool Serving { get; }

            public string Log
            {
                // Taking the lock gives a snapshot that never contains half of an appended line.
                get { lock (log) return log.ToString(); }
            }

            public void Dispose()
            {
                // A copy that did not serve has usually exited already, so only a running copy is
                // killed. The wait after Kill is capped at five seconds.
                if (!process.HasExited)
                {
                    process.Kill();
                }
                process.WaitForExit(5000);
            }
        }
    }
}
