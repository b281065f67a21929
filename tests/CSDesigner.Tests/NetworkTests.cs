/*
 * Runs the designer's network commands in scripts inside its own process and checks what they
 * print, along with the files and logs of the simulated devices started by Devices on a loopback
 * broadcast address. Script puts the prelude and the waitFor helper in front of every script and
 * sets the project network before the test's steps. ScanSteps runs first in each device test, so
 * later steps find the scanned ESP nodes already in the project. Assertions match the exact
 * prefixes the scripts write with Console.WriteLine. The level monitor test instead parses a
 * message in the test process, and Decompress turns a stored project file back into text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's network commands (IDEForm.OnToolsScan, OnToolsConnect, OnToolsMute,
    /// OnToolsSetMainESP, OnSystemRetrieveSavedDesign), run in the designer's process (see
    /// Designer.Run) against the device stand-in (stubs/DeviceSimulator) on loopback addresses.
    /// Each test has a network of its own (127.0.N.0/24), so the scan broadcast reaches its devices
    /// only.
    /// </summary>
    public class NetworkTests
    {
        static string Script(string home, string network, string steps)
        {
            return Designer.Prelude(home) + Designer.WaitFor + @"
form.ProjectNetworkAddress = """ + network + @".0"";
" + steps;
        }

        /// <summary>
        /// A scan from the main window, waited for until its changes are on the undo list (the scan
        /// clears the list first and records its changes as one edit when it ends).
        /// </summary>
        const string ScanSteps = @"
using System.Linq;
form.OnToolsScan(null, EventArgs.Empty);
Console.WriteLine(""scanned: "" + waitFor(() => form.ProjectView.GraphDoc.UndoManager.AllEdits.Any(edit => edit.PresentationName == ""Scan Network""), 60) + "" "" + form.GetAbstractNodes<ESP>().Count);
";

        /// <summary>
        /// Both devices must be added with the MAC, firmware and main flag from their description
        /// strings. A second scan must leave the count at 2, so devices already in the project are
        /// matched rather than added again.
        /// </summary>
        [Fact]
        public void ScanBringsTheDevicesFoundIntoTheProjectAndMatchesThemLater()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.1.255",
                "type=ESP,ip=127.0.1.2,mac=00-0C-8A-01-00-02,fw=2.000,name=Stage,main=yes,cards=IN4/OUT4",
                "type=ESP,ip=127.0.1.3,mac=00-0C-8A-01-00-03,fw=2.000,name=Lobby,cards=IN4/OUT4"))
            {
                // The second scan is waited out through Scanner.Instance.Busy. After that comes a
                // fixed sleep and a waitFor whose condition never holds, which only uses up its
                // 2-second limit. Late replies therefore have time to be applied before the count
                // is printed.
                string output = Designer.Run(Script(home, "127.0.1", ScanSteps + @"
foreach (var esp in form.GetAbstractNodes<ESP>().OrderBy(e => e.IPAddress)) Console.WriteLine(""found: "" + esp.IPAddress + "" "" + esp.MacAddress + "" "" + esp.FirmVersion + "" main="" + esp.IsMainESP);
form.OnToolsScan(null, EventArgs.Empty);
waitFor(() => !Norvivex.Creator.Net.Scanner.Instance.Busy, 30);
System.Threading.Thread.Sleep(2000);
waitFor(() => false, 2);
Console.WriteLine(""after second scan: "" + form.GetAbstractNodes<ESP>().Count);
"), home);

                // "True 2" means the "Scan Network" edit appeared within 60 seconds and two ESP
                // nodes were then in the project.
                Assert.Contains("scanned: True 2", output);
                Assert.Contains("found: 127.0.1.2 00-0C-8A-01-00-02 2.000 main=True", output);
                Assert.Contains("found: 127.0.1.3 00-0C-8A-01-00-03 2.000 main=False", output);
                Assert.Contains("after second scan: 2", output);
                // The Stage device's own log must show the scan request arriving there.
                Assert.Contains("Scan from", devices.Log("127.0.1.2"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// OnToolsConnect toggles: its first call takes the project online and its second takes it
        /// offline. Between the two calls the test waits for meter data and mutes, then unmutes,
        /// the system.
        /// </summary>
        [Fact]
        public void GoingOnlineSendsTheDesignMetersMutesAndGoingOfflineEndsIt()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.2.255", "type=ESP,ip=127.0.2.2,mac=00-0C-8A-02-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4"))
            {
                // The state file is read right after each OnToolsMute call with no wait, so these
                // lines require the device to have written mute=ON or mute=OFF by the time the
                // call returns.
                string output = Designer.Run(Script(home, "127.0.2", ScanSteps + @"
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
var rack = form.GetAbstractNodes<ESP>()[0];
Console.WriteLine(""metered: "" + waitFor(() => rack.MostRecentMeterCommunication > 0, 10));
form.OnToolsMute(null, EventArgs.Empty);
Console.WriteLine(""mute: "" + form.IsSystemMute + "" "" + File.ReadAllText(""" + devices.StateFile("127.0.2.2") + @""").Contains(""mute=ON""));
form.OnToolsMute(null, EventArgs.Empty);
Console.WriteLine(""unmute: "" + form.IsSystemMute + "" "" + File.ReadAllText(""" + devices.StateFile("127.0.2.2") + @""").Contains(""mute=OFF""));
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""offline: "" + !form.IsOnline + "" "" + form.GetAbstractNodes<ESP>()[0].IsConnected);
"), home);

                Assert.Contains("online: True", output);
                Assert.Contains("metered: True", output);
                Assert.Contains("mute: True True", output);
                Assert.Contains("unmute: False True", output);
                // "True False" means IsOnline is false and the ESP no longer reports IsConnected.
                Assert.Contains("offline: True False", output);
                // The processor holds the netlist and the project file (GZip-compressed XML) it was sent,
                // and it was metered until the project went offline.
                Assert.NotEqual("", devices.Text("127.0.2.2", "netlist.txt"));
                // project.bin must decompress with GZip into text containing "<", meaning the
                // project file was sent as compressed XML.
                Assert.Contains("<", Decompress(devices.Bytes("127.0.2.2", "project.bin")));
                string log = devices.Log("127.0.2.2");
                Assert.Contains("level monitor start", log);
                Assert.Contains("level monitor link closed", log);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void TheMainProcessorChosenInItsDialogGetsTheDesignFile()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.4.255",
                "type=ESP,ip=127.0.4.2,mac=00-0C-8A-04-00-02,fw=2.000,name=Stage,main=yes,cards=IN4/OUT4",
                "type=ESP,ip=127.0.4.3,mac=00-0C-8A-04-00-03,fw=2.000,name=Lobby,cards=IN4/OUT4"))
            {
                // The WinForms timer starts before OnToolsSetMainESP because that dialog is modal
                // and blocks the script. Every 200 ms the timer looks for the dialog; once found,
                // it stops itself, selects "Lobby" in the first ListBox and clicks OK in the
                // button panel.
                string output = Designer.Run(Script(home, "127.0.4", ScanSteps + @"
// The dialog is answered as a user would: pick ""Lobby"" and press OK.
var timer = new System.Windows.Forms.Timer { Interval = 200 };
timer.Tick += (s, e) => {
    var dialog = System.Windows.Forms.Application.OpenForms.OfType<Norvivex.Creator.Views.MainESPSettingDialog>().FirstOrDefault();
    if (dialog == null) return;
    timer.Stop();
    var list = dialog.Controls.OfType<System.Windows.Forms.ListBox>().First();
    list.SelectedIndex = list.Items.IndexOf(""Lobby"");
    dialog.Controls.OfType<System.Windows.Forms.FlowLayoutPanel>().First().Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == ""OK"").PerformClick();
};
timer.Start();
form.OnToolsSetMainESP(null, EventArgs.Empty);
foreach (var esp in form.GetAbstractNodes<ESP>().OrderBy(e => e.IPAddress)) Console.WriteLine(""main: "" + esp.LabelString + "" "" + esp.IsMainESP);
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
form.OnToolsConnect(null, EventArgs.Empty);
"), home);

                Assert.Contains("main: Stage False", output);
                Assert.Contains("main: Lobby True", output);
                Assert.Contains("online: True", output);
                Assert.NotEmpty(devices.Bytes("127.0.4.3", "project.bin"));
                Assert.Empty(devices.Bytes("127.0.4.2", "project.bin"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// The design holds one LineInput labelled "Lobby mic" and is sent by going online and then
        /// offline. ProjectFileTests.Driver is set to answer "No" before OnFileNew. The new project
        /// then gets the network address again before OnSystemRetrieveSavedDesign, and the script
        /// waits until a LineInput is back and the project is no longer going online.
        /// </summary>
        [Fact]
        public void TheDesignStoredInAProcessorIsRetrievedIntoANewProject()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.3.255", "type=ESP,ip=127.0.3.2,mac=00-0C-8A-03-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4"))
            {
                // The design goes to the processor when the project goes online; a new project then
                // takes it back from the processor.
                string output = Designer.Run(Script(home, "127.0.3", ScanSteps + @"
var block = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0), null);
block.LabelString = ""Lobby mic"";
form.ProjectView.AddGoObject(block);
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
form.OnToolsConnect(null, EventArgs.Empty);
" + ProjectFileTests.Driver + @"
Driver.Button = ""No"";
form.OnFileNew(null, EventArgs.Empty);
form.ProjectNetworkAddress = ""127.0.3.0"";
Console.WriteLine(""after new: "" + form.GetAbstractNodes<LineInput>().Count);
form.OnSystemRetrieveSavedDesign(null, EventArgs.Empty);
waitFor(() => form.GetAbstractNodes<LineInput>().Count > 0 && !form.IsGoingOnline, 60);
foreach (var input in form.GetAbstractNodes<LineInput>()) Console.WriteLine(""retrieved: "" + input.LabelString);
foreach (var esp in form.GetAbstractNodes<ESP>()) Console.WriteLine(""processor: "" + esp.IPAddress);
"), home);

                Assert.Contains("online: True", output);
                Assert.Contains("after new: 0", output);
                Assert.Contains("retrieved: Lobby mic", output);
                Assert.Contains("processor: 127.0.3.2", output);
                Assert.Contains("0803", devices.Log("127.0.3.2"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// A level monitor message made empty and given its data later (the Data setter) reads the
        /// module block after the 128 level bytes; with no index tables its levels stay 0.
        /// </summary>
        [Fact]
        public void ALevelMonitorMessageGivenItsDataLaterReadsItsModules()
        {
            // The buffer is 128 level bytes followed by a 12-byte module block. It holds a 4-byte
            // count at 128, a 2-byte level field at 132, a 2-byte module ID at 134 and one 4-byte
            // float level at 136: 128 + 4 + 2 + 2 + 4 = 140.
            var data = new byte[128 + 12];
            BitConverter.GetBytes(1).CopyTo(data, 128);               // one module
            BitConverter.GetBytes((short)0x0102).CopyTo(data, 132);   // 1 level of type 2
            BitConverter.GetBytes((ushort)7).CopyTo(data, 134);       // module ID 7
            BitConverter.GetBytes(-6.5f).CopyTo(data, 136);
            // The object initializer assigns Data after construction, so the parsing under test is
            // the Data setter's.
            var message = new Norvivex.Creator.Net.TCP.LevelMonitorMessage { Data = data };

            Assert.Equal(new[] { -6.5f }, message.GetModuleLevels(7));
            Assert.Equal(2, message.GetModulesLevelType(7));
            // With no index tables in the data, InData must be 64 zeros.
            Assert.Equal(new int[64], message.InData);
        }

        /// <summary>
        /// Reads the bytes through a GZip decompression stream and decodes them as UTF-8 up to the
        /// end. Both streams are disposed when the using blocks end.
        /// </summary>
        static string Decompress(byte[] data)
        {
            using (var gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
