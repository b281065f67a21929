using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's Dante jobs that rest on the devices the Dante helper discovers
    /// (IDEForm.OnAddEndpoints, the endpoint match of SmartNode.ResolveNameMatch), run in the
    /// designer's process (see Designer.Run) against the Dante helper stand-in
    /// (stubs/norvivex_dante_lib on 127.0.0.1:5555), which discovers the Dante devices listed in
    /// the files of its folder in the temporary folder. Each test lists devices of its own network
    /// (127.0.21.0/24 to 127.0.24.0/24).
    /// </summary>
    public class DanteDiscoveredDeviceTests
    {
        /// <summary>
        /// Both parts are constants, so this is one compile-time string; it supplies the
        /// waitFor(condition, seconds) the scripts use, which yields True once the condition holds.
        /// </summary>
        internal const string WaitHelper = @"
using System.Linq;" + Designer.WaitFor;

        /// <summary>
        /// The main window with its link to the helper made as the designer's start makes it
        /// (AppMain.Run, once the window is up), once its first discovery has answered; then the
        /// given Dante devices are put on the network and the steps run.
        /// </summary>
        internal static string Script(string home, DanteDevices network, string steps)
        {
            // The device list is written only after the first discovery has been counted, so its
            // devices can appear only in a later discovery. Lines holds backslash-n pairs, and
            // inside this quoted literal they become real line breaks in the written file.
            return Designer.Prelude(home) + WaitHelper + @"
// The helper's answers reach the window's thread as they do once the window is shown.
var handle = form.Handle;
var dante = Norvivex.Creator.Net.Dante.DanteNetworkController.Instance;
int discoveries = 0;
dante.DanteDeviceDiscovered += (sender, args) => discoveries++;
form.ReviveDanteSubsystem(false);
Console.WriteLine(""dante on: "" + dante.IsConnected + "" "" + waitFor(() => discoveries > 0, 30));
File.WriteAllText(""" + network.File + @""", """ + network.Lines + @""");
" + steps + @"
form.OnSystemToggleDanteEnable(null, EventArgs.Empty);
";
        }

        /// <summary>
        /// The project starts with no ShureMic; after OnAddEndpoints the MXA310 is placed as type 9
        /// with the device name as its label. The wait covers the placement arriving on a later
        /// turn of the window's thread.
        /// </summary>
        [Fact]
        public void AddDanteEndpointsPlacesTheEndpointFoundOnTheNetworkInTheProject()
        {
            string home = Designer.NewHome();
            // The helper is started before Designer.Run, so it is already bound to its port when
            // the script connects.
            using (new DanteHelper())
            using (var network = new DanteDevices("name=Ceiling-Mic,product=MXA310,ip=127.0.21.7,mac=00-0E-DD-21-00-07,model=MXA310,version=4.1.0"))
            {
                string output = Designer.Run(Script(home, network, @"
Console.WriteLine(""before: "" + form.GetAbstractNodes<ShureMic>().Count);
form.OnAddEndpoints(null, EventArgs.Empty);
Console.WriteLine(""placed: "" + waitFor(() => form.GetAbstractNodes<ShureMic>().Any(mic => mic.DanteIpAddress == ""127.0.21.7""), 30));
var mic = form.GetAbstractNodes<ShureMic>().First();
Console.WriteLine(""endpoint: "" + mic.LabelString + "" "" + mic.TypeNumber + "" "" + mic.DanteIpAddress + "" "" + form.ProjectView.Document.Contains(mic));
"), home);

                // The first True is the controller's IsConnected; the second is a discovery
                // arriving within 30 seconds.
                Assert.Contains("dante on: True True", output);
                Assert.Contains("before: 0", output);
                Assert.Contains("placed: True", output);
                Assert.Contains("endpoint: Ceiling-Mic 9 127.0.21.7 True", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// The Podium microphone of the same type is already in the project, so the found device is
        /// matched to it rather than added; the count of 1 shows no second microphone was made.
        /// </summary>
        [Fact]
        public void AnEndpointFoundOnTheNetworkIsMatchedToTheProjectsEndpointOfItsType()
        {
            string home = Designer.NewHome();
            using (new DanteHelper())
            using (var network = new DanteDevices("name=Stage-Mic,product=MXA310,ip=127.0.22.7,mac=00-0E-DD-22-00-07,model=MXA310,version=4.1.0"))
            {
                // The timer checks every 200 ms for MatchEndpointForm, stops at the first one,
                // records its offer and presses OK. "True 0" means association is selected and the
                // first device index is chosen.
                string output = Designer.Run(Script(home, network, @"
// The project holds a ceiling microphone of the same type, not yet tied to a Dante device.
var podium = (ShureMic)AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(ShureMic).FullName, 9), null);
podium.LabelString = ""Podium"";
form.ProjectView.Document.Add(podium);
form.OnSystemToggleEndpointAssociation(null, EventArgs.Empty);
// The user keeps the offered choice (associate with Podium) and presses OK.
string offered = null;
var timer = new System.Windows.Forms.Timer { Interval = 200 };
timer.Tick += (sender, args) => {
    var match = System.Windows.Forms.Application.OpenForms.OfType<Norvivex.Creator.Net.Dante.Views.MatchEndpointForm>().FirstOrDefault();
    if (match == null) return;
    timer.Stop();
    offered = match.AssociateSelected + "" "" + match.SelectedDeviceIndex;
    match.Controls.OfType<System.Windows.Forms.Button>().First(button => button.DialogResult == System.Windows.Forms.DialogResult.OK).PerformClick();
};
timer.Start();
form.OnAddEndpoints(null, EventArgs.Empty);
Console.WriteLine(""matched: "" + waitFor(() => podium.LabelString == ""Stage-Mic"", 30) + "" offered: "" + offered);
Console.WriteLine(""endpoint: "" + podium.LabelString + "" "" + podium.DanteIpAddress + "" "" + form.GetAbstractNodes<ShureMic>().Count);
"), home);

                Assert.Contains("dante on: True True", output);
                Assert.Contains("matched: True offered: True 0", output);
                Assert.Contains("endpoint: Stage-Mic 127.0.22.7 1", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void ScannedRedlineAndInfernoProcessorsComeInAndATxStreamIsSetAsAFlowToTheChosenProcessor()
        {
            string home = Designer.NewHome();
            using (new Devices(home, "127.0.23.255",
                "type=ESP,ip=127.0.23.2,mac=00-0C-8A-17-00-02,fw=2.000,name=Main,main=yes,cards=DANTE16_16",
                "type=ESP88F,ip=127.0.23.3,mac=00-0C-8A-17-00-03,fw=2.000,name=Stage,cards=DANTE16_16",
                "type=ESP88F,ip=127.0.23.4,mac=00-0C-8A-17-00-04,fw=2.000,name=Side,cards=DANTE16_16",
                "type=IN1280,ip=127.0.23.5,mac=00-0C-8A-17-00-05,fw=2.000,name=Lobby"))
            {
                // In the dialog the flow is offered to Stage and Side but not to Main, whose
                // stream it is. Only the Stage row stays checked, so only Stage's view should hold
                // a DAR stream, which is labelled the same as the tx.
                string output = Designer.Run(Designer.Prelude(home) + WaitHelper + @"
form.ProjectNetworkAddress = ""127.0.23.0"";
form.OnToolsScan(null, EventArgs.Empty);
Console.WriteLine(""scanned: "" + waitFor(() => form.ProjectView.GraphDoc.UndoManager.AllEdits.Any(edit => edit.PresentationName == ""Scan Network""), 60) + "" ""
    + string.Join("" "", form.GetAbstractNodes<ESP>().OrderBy(e => e.IPAddress).Select(e => e.LabelString + ""="" + e.GetType().Name)));
// Main's first Dante output stream is set as a flow; of the two processors offered, Stage is chosen.
var tx = form.GetAbstractNodes<DanteTx>().First(node => node.OwnerDSP.LabelString == ""Main"");
string offered = null;
Func<System.Windows.Forms.ListViewItem, string> row = item => string.Join(""/"", item.SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(sub => sub.Text));
var timer = new System.Windows.Forms.Timer { Interval = 200 };
timer.Tick += (sender, args) => {
    var dialog = System.Windows.Forms.Application.OpenForms.OfType<Norvivex.Creator.Views.SelectESPDialog>().FirstOrDefault();
    if (dialog == null) return;
    timer.Stop();
    var items = dialog.Controls.OfType<System.Windows.Forms.ListView>().First().Items.Cast<System.Windows.Forms.ListViewItem>().ToList();
    offered = string.Join("" "", items.Select(row));
    foreach (var item in items) item.Checked = row(item).Contains(""Stage"");
    dialog.Controls.OfType<System.Windows.Forms.Button>().First(button => button.Text == ""OK"").PerformClick();
};
timer.Start();
tx.CreateContextMenu(false).MenuItems.Cast<System.Windows.Forms.MenuItem>().First(item => item.Text == ""Set Flow..."").PerformClick();
Console.WriteLine(""offered: "" + offered);
Func<string, string> flows = dsp => string.Join("" "", form.GetAbstractNodes<ESP>().First(e => e.LabelString == dsp).CompositeView.Document.OfType<DigitalStream>()
    .Where(stream => stream.LabelString.Contains("" DAR "")).Select(stream => stream.LabelString));
Console.WriteLine(""Stage: "" + flows(""Stage"") + "" Side: "" + flows(""Side"") + "" tx: "" + tx.LabelString);
", home);

                Assert.Contains("scanned: True Main=ESP Stage=ESP Side=ESP Lobby=Ex1280", output);
                // Each row joins its subitems with "/"; the first subitem is empty, which gives
                // the leading slash.
                Assert.Contains("offered: /ESP88F/Stage/127.0.23.3 /ESP88F/Side/127.0.23.4", output);
                // The two spaces after "Side:" are the empty join for Side, which has no DAR
                // stream.
                Assert.Contains("Stage: Main DAR Dante Out 1 - 8 Side:  tx: Main DAR Dante Out 1 - 8", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// The Dante helper stand-in on 127.0.0.1:5555, as the designer starts it from its folder.
        /// When another copy already holds the port, this one ends at once and that one answers:
        /// every copy reads the same device lists.
        /// </summary>
        internal sealed class DanteHelper : IDisposable
        {
            readonly Process process;

            public DanteHelper()
            {
                process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Designer.Here, "norvivex_dante_lib.exe") + "\"")
                {
                    UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
                });
                process.StandardOutput.ReadLine();
            }

            public void Dispose()
            {
                // A copy that lost the port has already exited, so it is not killed.
                if (!process.HasExited)
                {
                    process.Kill();
                }
                // The wait is bounded at 5 seconds and does not throw if the process is still
                // running then.
                process.WaitForExit(5000);
            }
        }

        /// <summary>
        /// A device list of the Dante helper stand-in (one device a line), removed at the end.
        /// </summary>
        internal sealed class DanteDevices : IDisposable
        {
            public DanteDevices(params string[] devices)
            {
                // Directory.CreateDirectory does nothing when the folder already exists, so tests
                // can share it.
                string folder = Path.Combine(Path.GetTempPath(), "norvivex_dante_lib");
                Directory.CreateDirectory(folder);
                // A fresh GUID in "N" form (32 hex digits, no dashes) keeps each test's list apart
                // from the others in the shared folder.
                File = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".txt");
                // Joined with a backslash and n, not a line break, so the text can sit inside the
                // script's quoted literal in Script.
                Lines = string.Join("\\n", devices);
            }

            /// <summary>
            /// The constructor only picks the path; the file is written by the script.
            /// </summary>
            public string File { get; }

            public string Lines { get; }

            public void Dispose()
            {
                // Qualified because the File property hides the type here; File.Delete does not
                // throw when the script never wrote the file.
                System.IO.File.Delete(File);
            }
        }
    }
}
