using System;
using System.IO;
using Xunit;
using static CSDesigner.Tests.DanteDiscoveredDeviceTests;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's jobs with the Shure devices found on the Dante network (the wireless
    /// receivers' node classes, a microphone's control link), the Dante status form of network
    /// monitor mode and the Dante domain manager (login, the tool bar's domain box), run in the
    /// designer's process (see Designer.Run) against the Dante helper stand-in
    /// (stubs/norvivex_dante_lib) and the device stand-in (stubs/DeviceSimulator, Shure.cs), on
    /// 127.0.50.x and 127.0.51.x. In DanteDiscoveredDeviceTests's collection, as every designer sees every
    /// device list of the Dante helper stand-in; takes its script and helpers.
    /// </summary>
    [Collection("Test collection for CSDesigner.Tests.DanteDiscoveredDeviceTests")]
    public class ShureAndDomainManagerTests
    {
        [Fact]
        public void AddDanteEndpointsPlacesShureWirelessReceiversThatAreKeptThroughSaveAndReopen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "stage.cdp");
            using (new DanteHelper())
            using (var network = new DanteDevices(
                "name=Stage-Rx,product=MXWAPT4,ip=127.0.50.10,mac=00-0E-DD-50-00-10,model=MXWAPT4,version=1.0.0",
                "name=Lectern-Rx,product=ULXD4Q,ip=127.0.50.11,mac=00-0E-DD-50-00-11,model=ULXD4Q,version=1.0.0"))
            {
                string output = Designer.Run(Script(home, network, @"
// The project is on the receivers' network.
form.ProjectNetworkAddress = ""127.0.50.0"";
Func<List<ShureMicBase>> receivers = () => form.GetAbstractNodes<ShureMicBase>().Where(n => n.LabelString == ""Stage-Rx"" || n.LabelString == ""Lectern-Rx"").OrderBy(n => n.LabelString).ToList();
Func<string> shown = () => string.Join("" "", receivers().Select(n => n.LabelString + ""="" + n.GetType().Name + ""/"" + n.TypeNumber + ""/"" + n.TitleString
    + ""/"" + n.ChannelCount + ""/"" + n.DanteIpAddress + ""/"" + form.ProjectView.Document.Contains(n)));
form.OnAddEndpoints(null, EventArgs.Empty);
Console.WriteLine(""placed: "" + waitFor(() => receivers().Count == 2, 30) + "" "" + shown());
form.DoFileSave(""" + file + @""", false);
// Other lists' devices placed with them may give the saved project another network: the
// question at opening is answered OK.
var answers = new System.Windows.Forms.Timer { Interval = 200 };
answers.Tick += (sender, args) => {
    foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
        if (f.GetType().Name == ""MessageBoxForm"") f.DialogResult = System.Windows.Forms.DialogResult.OK;
};
answers.Start();
// Dante off, so that the reopened receivers come from the file alone.
form.OnSystemToggleDanteEnable(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""reopened: "" + shown());
"), home);

                Assert.Contains("dante on: True True", output);
                Assert.Contains("placed: True Lectern-Rx=ShureULXD4/17/ULXD4Q/4/127.0.50.11/True Stage-Rx=ShureMXWAPT/14/MXWAPT4/4/127.0.50.10/True", output);
                Assert.Contains("reopened: Lectern-Rx=ShureULXD4/17/ULXD4Q/4/127.0.50.11/True Stage-Rx=ShureMXWAPT/14/MXWAPT4/4/127.0.50.10/True", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void NetworkMonitorModeShowsTheDanteStatusFormWithTheDevicesFound()
        {
            string home = Designer.NewHome();
            using (new DanteHelper())
            using (var network = new DanteDevices("name=Monitor-Mic,product=MXA310,ip=127.0.50.20,mac=00-0E-DD-50-00-20,model=MXA310,version=4.1.0"))
            {
                // The designer started with -n (without PSXService): the Dante link starts once its
                // window is up.
                string output = Designer.Run(@"
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.General;
" + Designer.WaitFor + @"
File.WriteAllText(""" + network.File + @""", """ + network.Lines + @""");
Func<Norvivex.Creator.Net.Dante.Views.DanteMsgForm> status = () => Application.OpenForms.OfType<Norvivex.Creator.Net.Dante.Views.DanteMsgForm>().FirstOrDefault();
Func<string> row = () => status().Controls.OfType<DataGridView>().First().Rows.Cast<DataGridViewRow>().Where(r => Equals(r.Cells[0].Value, ""Monitor-Mic"")).Select(r => string.Join(""/"", r.Cells.Cast<DataGridViewCell>().Take(4).Select(c => c.Value))).FirstOrDefault();
Func<bool> listed = () => row() != null;
var t = new Timer { Interval = 2000 };
t.Tick += (s, e) => {
  t.Stop();
  Console.WriteLine(""status form: "" + waitFor(() => status() != null && status().Visible, 30));
  Console.WriteLine(""row: "" + waitFor(listed, 30) + "" "" + row());
  // The microphone is placed in the project as it is found, so closing would ask to save it.
  Environment.Exit(0);
};
t.Start();
AppMain.Run(new[] { ""-n"", ""-devproxyonly"" });
", home);

                Assert.Contains("status form: True", output);
                Assert.Contains("row: True Monitor-Mic/127.0.50.20/MXA310/Done", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void DomainManagerLoginIsSentAtOkAndItsRefusalShownAndDanteTurnsOffAfterTheLogout()
        {
            string home = Designer.NewHome();
            using (var helper = new DanteTests.DanteHelper())
            using (var network = new DanteDevices("name=Login-Mic,product=MXA310,ip=127.0.50.30,mac=00-0E-DD-50-00-30,model=MXA310,version=4.1.0"))
            {
                string output = Designer.Run(Script(home, network, @"
var login = form.FindMenuItem(IDEForm.CommandType.SYSTEM_DANTE_DOMAIN_CONFIGURATION);
// The menu item is enabled a few seconds after Dante is on; the window opens while connected.
Console.WriteLine(""menu: "" + waitFor(() => login.Enabled, 15) + "" "" + login.Text + "" window opens: "" + dante.IsConnected);
// The menu's handler makes the login window (a WPF dialog, not accepted here); its view model,
// as the handler builds it: a server entered by address, a user who logs in, then OK.
form.OnSystemDanteDomainConfiguration(null, EventArgs.Empty);
Console.WriteLine(""login window: "" + form.DanteDomainConfigurationWindow.Title);
var settings = new Norvivex.Creator.Net.Dante.Viewmodels.DanteDomainViewmodel();
settings.IsAutoDiscovery = false;
settings.ManualServerName = ""127.0.50.31"";
settings.UserName = ""operator"";
settings.Password = ""secret"";
settings.IsUserActive = true;
settings.SetDanteDomainInfo();
Console.WriteLine(""login error: "" + waitFor(() => dante.HasLoginError, 30) + "" logged in: "" + form.IsConnectedDDM + "" "" + login.Text);
// Dante control turned off with the user active: logged out first, then Dante is off.
form.OnSystemToggleDanteEnable(null, EventArgs.Empty);
Console.WriteLine(""dante off: "" + waitFor(() => !dante.IsConnected, 30) + "" "" + form.FindMenuItem(IDEForm.CommandType.SYSTEM_TOGGLE_DANTE_ENABLE).Text);
"), home);

                Assert.Contains("dante on: True True", output);
                Assert.Contains("menu: True Dante Domain Manager &Login window opens: True", output);
                Assert.Contains("login window: Dante Domain Manager", output);
                Assert.Contains("login error: True logged in: False Dante Domain Manager &Login", output);
                Assert.Contains("dante off: True Enable Dante &Control", output);
                if (helper.Serving)
                {
                    // The helper was asked to log the user in at the server, then to log out.
                    Assert.Contains("REQ\\n79\\n127.0.50.31\\n8443\\noperator\\nsecret  ->  REP\\n1079\\n-1", helper.Log);
                    Assert.Contains("REQ\\n80", helper.Log);
                }
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void TheDomainManagersDomainsFillTheToolBarsDomainBox()
        {
            string home = Designer.NewHome();
            using (new DanteHelper())
            using (var network = new DanteDevices("name=Domain-Mic,product=MXA310,ip=127.0.50.40,mac=00-0E-DD-50-00-40,model=MXA310,version=4.1.0"))
            {
                // A domain manager answers a logged-in user's domain requests; none runs here
                // (the helper stand-in refuses every login), so its answers are handed to the
                // main window as the Dante listener thread hands the helper's answers over.
                string output = Designer.Run(Script(home, network, @"
var box = (System.Windows.Forms.ComboBox)typeof(IDEForm).GetField(""ComboBoxDanteDomainSelectionList"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
Console.WriteLine(""box before: "" + box.Items.Count);
form.ReceiveNetworkMessage(""    62\u001f5c1d2e3f-0000-4000-8000-000000000001\u001eStudio"");
form.ReceiveNetworkMessage(""    62\u001f5c1d2e3f-0000-4000-8000-000000000002\u001eHall"");
waitFor(() => box.Items.Count == 2, 5);
Console.WriteLine(""box: "" + string.Join("", "", box.Items.Cast<object>().Select(x => x.GetType().Name + "" "" + x)));
box.SelectedIndex = 1;
Console.WriteLine(""chosen: "" + form.GetCurrentDanteDomainName() + "" "" + ((Norvivex.Creator.Net.Dante.SingleDomainInfo)box.SelectedItem).DomainUuid);
"), home);

                Assert.Contains("dante on: True True", output);
                Assert.Contains("box before: 0", output);
                Assert.Contains("box: SingleDomainInfo Studio, SingleDomainInfo Hall", output);
                Assert.Contains("chosen: Hall 5c1d2e3f-0000-4000-8000-000000000002", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void AShureMicrophoneFromTheDanteNetworkOpensItsControlLinkAtItsOwnAddress()
        {
            string home = Designer.NewHome();
            using (new DanteHelper())
            using (var devices = new Devices(home, null, "type=MXA310,ip=127.0.51.7"))
            using (var network = new DanteDevices("name=Table-Mic,product=MXA310,ip=127.0.51.7,mac=00-0E-DD-51-00-07,model=MXA310,version=4.1.0"))
            {
                // The microphone's own state: muted, preset 3, a gain of -10 dB on its first lobe.
                devices.Write("127.0.51.7", "shure.txt", "DEVICE_AUDIO_MUTE=ON\nPRESET=03\n1 AUDIO_GAIN_HI_RES=1000\n");
                string output = Designer.Run(Script(home, network, @"
form.OnAddEndpoints(null, EventArgs.Empty);
Func<ShureMic> mic = () => form.GetAbstractNodes<ShureMic>().FirstOrDefault(n => n.LabelString == ""Table-Mic"");
Console.WriteLine(""placed: "" + waitFor(() => mic() != null, 30) + "" control: "" + mic().IPAddress + "":"" + mic().IPPort);
// The microphone window's Connect (the WPF window does not run here; its view model does).
new Norvivex.Creator.Nodes.Endpoints.ViewModels.ShureMicViewModel(mic()).Connect();
Console.WriteLine(""connected: "" + mic().IsConnected);
Console.WriteLine(""read: "" + waitFor(() => mic().DeviceMute && mic().DevicePreset == 3, 30) + "" "" + mic().GetPropertyValue(""inputGain1""));
mic().InitializeDisconnection(true);
"), home);

                Assert.Contains("dante on: True True", output);
                Assert.Contains("placed: True control: 127.0.51.7:2202", output);
                Assert.Contains("connected: True", output);
                Assert.Contains("read: True -10", output);
                Assert.Contains("shure GET DEVICE_AUDIO_MUTE", devices.Log("127.0.51.7"));
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
