using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// Networked amplifiers from the main window's network commands (IDEForm.OnToolsScan,
    /// OnToolsConnect) and the amplifier's own context menu, run in the designer's process (see
    /// Designer.Run) against the device stand-in (stubs/DeviceSimulator) on loopback addresses.
    /// Each test has a network of its own (127.0.25-28.0/24).
    /// </summary>
    public class AmplifierTests
    {
        internal static string Script(string home, string network, string steps)
        {
            return Designer.Prelude(home) + NetSetupTests.Helpers + @"
form.ProjectNetworkAddress = """ + network + @".0"";
form.OnToolsScan(null, EventArgs.Empty);
waitFor(() => form.ProjectView.GraphDoc.UndoManager.AllEdits.Any(edit => edit.PresentationName == ""Scan Network""), 60);
" + steps;
        }

        /// <summary>
        /// A networked PowerMatch amplifier found by a scan comes into the project with its
        /// outputs, each output block labelled by its channel; going online meters it through its
        /// level monitor, and its form opens.
        /// </summary>
        [Fact]
        public void AScannedAmplifierHasItsOutputsIsMeteredOnlineAndItsFormOpens()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.25.255", "type=PM8250N,ip=127.0.25.3,mac=00-0C-8A-19-00-03,fw=2.000,name=Amp"))
            {
                string output = Designer.Run(Script(home, "127.0.25", @"
var amp = form.GetAbstractNodes<Gonzo>().Single();
Console.WriteLine(""amplifier: "" + amp.DeviceType + "" "" + amp.IPAddress + "", "" + amp.GetLeftPorts().Length + "" in, "" + amp.GetRightPorts().Length + "" out, blocks "" + amp.CompositeView.GetAbstractNodes<Output>().Count);
Console.WriteLine(""output blocks: "" + string.Join("", "", amp.gonzoOutput.Select(o => o.LabelString)));
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
Console.WriteLine(""metered: "" + waitFor(() => amp.MostRecentMeterCommunication > 0, 10));
amp.Open();
Console.WriteLine(""form: "" + (amp.NodeForm == null ? ""none"" : amp.NodeForm.GetType().Name));
form.OnToolsConnect(null, EventArgs.Empty);
"), home);

                Assert.Contains("amplifier: PM8250N 127.0.25.3, 8 in, 8 out, blocks 8", output);
                Assert.Contains("output blocks: Out 1, Out 2, Out 3, Out 4, Out 5, Out 6, Out 7, Out 8", output);
                Assert.Contains("online: True", output);
                Assert.Contains("metered: True", output);
                Assert.Contains("form: GonzoForm", output);
                Assert.Contains("level monitor start", devices.Log("127.0.25.3"));
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// The amplifier's context menu offers Wink in monitor mode (the designer started with -m)
        /// while it is online; the device receives the wink request. The project goes online in
        /// design mode first (monitor mode's own connect retrieves the design from the devices).
        /// </summary>
        [Fact]
        public void WinkFromTheAmplifiersContextMenuReachesTheDevice()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.26.255", "type=PM8250N,ip=127.0.26.3,mac=00-0C-8A-1A-00-03,fw=2.000,name=Amp"))
            {
                string output = Designer.Run(Script(home, "127.0.26", @"
var amp = form.GetAbstractNodes<Gonzo>().Single();
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
form.IsMonitorMode = true;
form.ProjectView.Selection.Select(amp);
var wink = amp.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == ""Wink"");
Console.WriteLine(""wink enabled: "" + wink.Enabled);
wink.PerformClick();
form.IsMonitorMode = false;
form.OnToolsConnect(null, EventArgs.Empty);
"), home);

                Assert.Contains("online: True", output);
                Assert.Contains("wink enabled: True", output);
                // WinkReq: main command 0x16 (22), sub 0.
                Assert.Contains(" 2200 ", devices.Log("127.0.26.3"));
                Assert.DoesNotContain("message box", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// Going online scans again and matches the project's amplifiers to the devices found; a
        /// four-channel Summit-D amplifier (PS404D) is matched, not reported as a second device at
        /// its address, and goes online.
        /// </summary>
        [Fact]
        public void AScannedSummitDAmplifierIsMatchedWhenGoingOnline()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.27.255", "type=PS404D,ip=127.0.27.3,mac=00-0C-8A-1B-00-03,fw=2.000,name=Amp"))
            {
                string output = Designer.Run(Script(home, "127.0.27", @"
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60) + "" "" + form.GetAbstractNodes<Gonzo>().Count + "" "" + form.GetAbstractNodes<Gonzo>()[0].IsConnected);
form.OnToolsConnect(null, EventArgs.Empty);
"), home);

                Assert.Contains("online: True 1 True", output);
                Assert.DoesNotContain("message box", output);
            }
        }
    }
}
