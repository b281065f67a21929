using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// Blocks and devices that the libraries offer and that had no way in or no form: a processor's
    /// serial and GPIO blocks, the CC-64 and the passive devices of the Device List, the SmartBass
    /// wizard's loudspeaker processor, the auto volume block (online against the device stand-in,
    /// 127.0.44.x), run in the designer's process (see Designer.Run).
    /// </summary>
    public class SerialGpioAndDeviceListTests
    {
        /// <summary>
        /// A processor dropped from the Device List has its serial input and output blocks; a
        /// double click opens their forms, whose label boxes show. A string typed in Serial Out's
        /// form reaches the block, Save writes it to a preset file, and Serial In's Load takes it
        /// from that file. The strings are kept through save and reopen.
        /// </summary>
        [Fact]
        public void SerialFormsSaveAndLoadPresetFiles()
        {
            string home = Designer.NewHome();
            string preset = Path.Combine(home, "projector.serialout_presets");
            string file = Path.Combine(home, "serial.cdp");
            string output = GraphTests.Run(home, ModuleTests.Driver + @"
Driver.FileName = """ + preset + @""";
var serialout = dsp.Document.Cast<GoObject>().OfType<Serialout>().Single();
var serialin = dsp.Document.Cast<GoObject>().OfType<Serialin>().Single();
form.ChangeCurrentView(dsp);
Mouse(dsp, ""Down"", serialout.Center, 2);
Mouse(dsp, ""Up"", serialout.Center, 0);
var box = serialout.NodeForm.Controls.Find(""textBoxOutput1"", true)[0];
box.Text = ""PWR ON"";
typeof(Control).GetMethod(""OnLostFocus"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
Console.WriteLine(serialout.NodeForm.GetType().Name + "": "" + serialout[""output1""] + "", label shown "" + serialout.NodeForm.Controls.Find(""labelLabel1"", true)[0].Visible);
((Button)serialout.NodeForm.Controls.Find(""SaveSerialPreset"", true)[0]).PerformClick();
Mouse(dsp, ""Down"", serialin.Center, 2);
Mouse(dsp, ""Up"", serialin.Center, 0);
((Button)serialin.NodeForm.Controls.Find(""LoadSerialPreset"", true)[0]).PerformClick();
Console.WriteLine(serialin.NodeForm.GetType().Name + "": "" + serialin[""input1""] + "" shown "" + serialin.NodeForm.Controls.Find(""textBoxInput1"", true)[0].Text);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
var opened = form.GetAbstractNodes<ESP>().Single();
Console.WriteLine(""reopened: "" + opened.GetSerialoutNodes()[0][""output1""] + "", "" + opened.GetSerialinNodes()[0][""input1""]);
");

            Assert.Contains("RedlineSerialOutForm: PWR ON, label shown True", output);
            Assert.Contains("RedlineSerialInForm: PWR ON shown PWR ON", output);
            Assert.Contains("<Property name=\"output1\" value=\"PWR ON\" />", File.ReadAllText(preset));
            Assert.Contains("reopened: PWR ON, PWR ON", output);
            Assert.DoesNotContain("message box", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The CC-64 of the Device List opens its property dialog on a double click (and from its
        /// menu's Properties...); a control programmed with a processor's gain (dropped on its entry
        /// of the property tree) is enabled there and a change reaches it; the two-channel amplifier and the
        /// loudspeaker have no form (Open is not offered) and keep their labels. All is kept through
        /// save and reopen.
        /// </summary>
        [Fact]
        public void DeviceListDevicesOpenTheirDialogOrOfferNoOpen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "devices.cdp");
            string output = Designer.Run(Designer.Prelude(home) + DeviceTests.Driver + @"
var entries = new Dictionary<string, TreeNode>();
var pending = new Queue<TreeNode>();
foreach (TreeNode n in form.NodeListPanel.TreeViewDeviceList.Nodes) pending.Enqueue(n);
while (pending.Count > 0) { var n = pending.Dequeue(); entries[n.Text] = n; foreach (TreeNode k in n.Nodes) pending.Enqueue(k); }
Console.WriteLine(""real time clock offered: "" + entries.ContainsKey(""Real Time Clock""));
foreach (var text in new[] { ""CC-64"", ""Two-Channel Amplifier"", ""Loudspeaker"" })
  typeof(Control).GetMethod(""OnDragDrop"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form.ProjectView, new object[] { new DragEventArgs(new DataObject(entries[text]), 0, 300, 200, DragDropEffects.Copy, DragDropEffects.Copy) });
var cc64 = form.GetAbstractNodes<Duplo>().Single();
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
var gain = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.Gain"", 0), esp);
esp.CompositeView.AddGoObject(gain);
Norvivex.Creator.Tree.CreatorPropertyTreeNode.CreateInstance(cc64.GetProperty(""Bank1control1"")).DropObject(new Norvivex.Creator.General.ICreatorObject[] { gain.GetProperty(""level"") });
cc64.OnDoubleClick(null, form.ProjectView);
var dialog = Application.OpenForms.OfType<Norvivex.Creator.Views.DuploPropertyDialog>().Single();
var off = (CheckBox)Driver.Find(dialog, ""Bank1useOff1"");
Console.WriteLine(""dialog: "" + dialog.GetType().Name + "", off at minimum enabled: "" + off.Enabled);
off.Checked = true;
dialog.Close();
Console.WriteLine(""CC-64 off at minimum: "" + cc64[""Bank1useOff1""] + "", Properties... offered: "" + cc64.CreateContextMenu(false).MenuItems.Cast<MenuItem>().Single(m => m.Text == ""Properties..."").Enabled);
foreach (var device in form.GetAbstractNodes<DeviceNode>())
{
  device.OnDoubleClick(null, form.ProjectView);
  device.LabelString = device.TitleString + "" on stage"";
  Console.WriteLine(device.TitleString + "" open offered: "" + device.CreateContextMenu(false).MenuItems.Cast<MenuItem>().First(m => m.Text == ""&Open"").Enabled + "", form "" + (device.NodeForm != null));
}
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
var reopened = form.GetAbstractNodes<Duplo>().Single();
Console.WriteLine(""reopened: "" + reopened[""Bank1useOff1""] + "" "" + string.Join("","", reopened.GetProperty(""Bank1control1"").GetRemoteProperties().Select(r => r.Name)) + "", "" + string.Join("","", form.GetAbstractNodes<DeviceNode>().Select(d => d.LabelString).OrderBy(l => l)));
", home);

            Assert.Contains("real time clock offered: False", output);
            Assert.Contains("dialog: DuploPropertyDialog, off at minimum enabled: True", output);
            Assert.Contains("CC-64 off at minimum: True, Properties... offered: True", output);
            Assert.Contains("Two-Channel Amplifier open offered: False, form False", output);
            Assert.Contains("Loudspeaker open offered: False, form False", output);
            Assert.Contains("reopened: True level, Loudspeaker on stage,Two-Channel Amplifier on stage", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// GP Slot 1 of a processor set to a GPIO card brings its GPI and GPO blocks; a double
        /// click opens the GPI's form, where an input's mode and label reach the block. A CobraNet
        /// card in slot 1 brings its streams, and the receiver's form sets a channel's level. The
        /// SmartBass wizard (WPF; its answers applied through the view's own step) asked to add a
        /// PEQ places a loudspeaker processor, whose form opens and sets its gain. All are kept
        /// through save and reopen.
        /// </summary>
        [Fact]
        public void GpioAndCobraNetCardsBringTheirBlocksAndTheSmartBassWizardItsLoudspeakerProcessor()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "gpio.cdp");
            string output = GraphTests.Run(home, @"
using Norvivex.Creator.Nodes.SPModules.ViewModels;
form.ChangeCurrentView(dsp);
esp[""gpSlot1""] = NetworkNode.GPIOCardType.GPIO;
var gpi = dsp.Document.Cast<GoObject>().OfType<GPI>().Single();
Console.WriteLine(""gpio blocks: "" + string.Join("","", dsp.Document.Cast<GoObject>().OfType<GPIONode>().Select(n => n.LabelString)));
Mouse(dsp, ""Down"", gpi.Center, 2);
Mouse(dsp, ""Up"", gpi.Center, 0);
((ComboBox)gpi.NodeForm.Controls.Find(""inputMode1"", true)[0]).SelectedItem = ""Analog"";
var label = gpi.NodeForm.Controls.Find(""label1"", true)[0];
label.Text = ""Fire alarm"";
typeof(Control).GetMethod(""OnLostFocus"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(label, new object[] { EventArgs.Empty });
Console.WriteLine(gpi.NodeForm.GetType().Name + "": "" + gpi.GetInputMode(1) + "" "" + gpi[""label1""]);
esp[""slot1""] = NetworkNode.IOCardType.COBRANET8_8;
var cobranet = dsp.Document.Cast<GoObject>().OfType<CobranetRx>().Single();
Console.WriteLine(""cobranet: "" + string.Join("","", dsp.Document.Cast<GoObject>().OfType<DigitalStream>().Select(n => n.GetType().Name)));
Mouse(dsp, ""Down"", cobranet.Center, 2);
Mouse(dsp, ""Up"", cobranet.Center, 0);
var level = cobranet.NodeForm.Controls.Find(""txtLevel1"", true)[0];
level.Text = ""-12"";
typeof(Control).GetMethod(""OnLostFocus"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(level, new object[] { EventArgs.Empty });
Console.WriteLine(cobranet.NodeForm.GetType().Name + "": "" + cobranet[""level1""]);
var info = form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.SmartBass"", 0);
var vm = new SmartBassWizardViewModel(esp, info);
vm.IsAddPeqChecked = true;
var bass = (SmartBass)AbstractNode.CreateInstance(info, esp);
dsp.Document.Add(bass);
var peq = (LoudspeakerProcessor)typeof(ESPView).GetMethod(""ApplySmartBassWizardConfig"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dsp, new object[] { bass, vm, FindTree(form.NodeListPanel.TreeViewSpList.Nodes, ""SmartBass"").Tag, bass.Center });
Mouse(dsp, ""Down"", peq.Center, 2);
Mouse(dsp, ""Up"", peq.Center, 0);
var gain = peq.NodeForm.Controls.Find(""eqGain"", true)[0];
gain.Text = ""-4.5"";
typeof(Control).GetMethod(""OnLostFocus"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gain, new object[] { EventArgs.Empty });
Console.WriteLine(peq.NodeForm.GetType().Name + "": "" + peq[""initialPresetName""] + "" "" + peq[""eqGain""]);
// A preset name with a comma keeps the fields after it in their places in the netlist.
peq[""initialPresetName""] = ""Hall, left"";
peq.SerializeNetList(peq.Properties);
Console.WriteLine(""comma preset: "" + peq[""initialPresetName""] + "" "" + peq[""eqGain""]);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
var opened = form.GetAbstractNodes<ESP>().Single().CompositeView;
var reopened = opened.GetAbstractNodes<GPI>().Single();
Console.WriteLine(""reopened: "" + reopened.GetInputMode(1) + "" "" + reopened[""label1""] + "", "" + opened.GetAbstractNodes<CobranetRx>().Single()[""level1""] + "", "" + opened.GetAbstractNodes<LoudspeakerProcessor>().Single()[""eqGain""]);
");

            Assert.Contains("gpio blocks: GP In 1,GP Out 1", output);
            Assert.Contains("GpiForm: Analog Fire alarm", output);
            Assert.Contains("LoudspeakerProcessorForm: ", output);
            Assert.Contains(" -4.5", output);
            Assert.Contains("comma preset: Hall, left -4.5", output);
            Assert.Contains("cobranet: CobranetRx,CobranetTx", output);
            Assert.Contains("CobranetRxForm: -12", output);
            Assert.Contains("reopened: Analog Fire alarm, -12, -4.5", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The auto volume block dropped from the Signal Processing tree on a scanned processor's
        /// graph opens its form, whose tracking reaches the block; online, its context menu's Auto
        /// Volume Setup runs the calibration steps on the processor (their progress shows in the
        /// dialog, their results are kept in the block) and Cancel stops a running step. The
        /// tracking and the results are kept through save and reopen.
        /// </summary>
        [Fact]
        public void AutoVolumeFormSetsItsTrackingAndItsCalibrationRunsOnTheProcessor()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "autovolume.cdp");
            using (var devices = new Devices(home, "127.0.44.255", "type=ESP,ip=127.0.44.2,mac=00-0C-8A-2C-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4"))
            {
                string output = Designer.Run(AmplifierTests.Script(home, "127.0.44", @"
var esp = form.GetAbstractNodes<ESP>().Single();
form.SelectDSPTab(esp);
Func<TreeNodeCollection, TreeNode> find = null;
find = nodes => nodes.Cast<TreeNode>().Select(n => n.Text == ""AutoVolume"" ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
typeof(Control).GetMethod(""OnDragDrop"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(esp.CompositeView, new object[] { new DragEventArgs(new DataObject(find(form.NodeListPanel.TreeViewSpList.Nodes)), 0, 300, 200, DragDropEffects.Copy, DragDropEffects.Copy) });
var av = esp.CompositeView.GetAbstractNodes<AutoVolume>().Single();
av.Open();
var program = (ComboBox)av.NodeForm.Controls.Find(""pgType"", true)[0];
program.SelectedIndex = 2;
typeof(ComboBox).GetMethod(""OnSelectionChangeCommitted"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(program, new object[] { EventArgs.Empty });
((ComboBox)av.NodeForm.Controls.Find(""NoiseValue"", true)[0]).SelectedItem = ""3"";
Console.WriteLine(""tracking: "" + av[""Tracking""]);
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
var steps = new Timer { Interval = 200 };
int stage = 0;
steps.Tick += (s, e) => {
  var dialog = Application.OpenForms.OfType<Norvivex.Creator.Forms.Calibration>().FirstOrDefault();
  if (dialog == null) return;
  var buttons = dialog.Controls.OfType<Button>().ToDictionary(b => b.Text);
  string status = dialog.Controls.OfType<Label>().First().Text;
  if (stage == 0) { stage = 1; buttons[""Play/Analyze""].PerformClick(); }
  else if (stage == 1 && (string)av[""Calibration1""] != """") { Console.WriteLine(""analyzed: "" + av[""Calibration1""] + "" "" + status.StartsWith(""ERROR=WORKING%"")); stage = 2; buttons[""Proofreading""].PerformClick(); }
  else if (stage == 2 && (string)av[""Calibration2""] != """") { Console.WriteLine(""proofread: "" + av[""Calibration2""]); stage = 3; buttons[""Play/Analyze""].PerformClick(); }
  else if (stage == 3 && status != ""ERROR=WORKING%90"") { stage = 4; buttons[""Cancel""].PerformClick(); Console.WriteLine(""canceled""); dialog.Close(); }
};
steps.Start();
av.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == ""Auto Volume Setup"").PerformClick();
steps.Stop();
form.OnToolsConnect(null, EventArgs.Empty);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
foreach (var opened in form.GetAbstractNodes<AutoVolume>(-1)) Console.WriteLine(""opened: "" + opened[""Tracking""] + "" "" + opened[""Calibration1""] + "" "" + opened[""Calibration2""]);
"), home);

                Assert.Contains("tracking: -3", output);
                Assert.Contains("online: True", output);
                Assert.Contains("analyzed: TIME=10; True", output);
                Assert.Contains("proofread: MAX=0;MIN=-40;", output);
                Assert.Contains("canceled", output);
                Assert.Contains("opened: -3 TIME=10; MAX=0;MIN=-40;", output);
                string log = devices.Log("127.0.44.2");
                Assert.Contains("5702 MODULE=Auto Volume 1;STEP=2;MAX=0;MIN=-40;", log);
                Assert.Contains("5706 MODULE=Auto Volume 1;", log);
                Assert.Contains("step 1 stopped", log);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
