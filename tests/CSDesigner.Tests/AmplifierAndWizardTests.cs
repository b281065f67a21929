using System;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The amplifier's form, the USB stream's channel count and what the WPF wizards rest on, run
    /// in the designer's process (see Designer.Run).
    /// </summary>
    public class AmplifierAndWizardTests
    {
        /// <summary>The script lines that drop the Amplifier of the Device List on the project view (gonzo).</summary>
        const string DropAmplifier = @"
using System.Windows.Forms;
TreeNode amp = null;
var pending = new Queue<TreeNode>();
foreach (TreeNode n in form.NodeListPanel.TreeViewDeviceList.Nodes) pending.Enqueue(n);
while (pending.Count > 0) { var n = pending.Dequeue(); if (n.Text == ""Amplifier"") amp = n; foreach (TreeNode k in n.Nodes) pending.Enqueue(k); }
typeof(Control).GetMethod(""OnDragDrop"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form.ProjectView, new object[] { new DragEventArgs(new DataObject(amp), 0, 300, 200, DragDropEffects.Copy, DragDropEffects.Copy) });
var gonzo = form.GetAbstractNodes<Gonzo>()[0];
";

        /// <summary>
        /// The Amplifier of the Device List dropped on the project view is brought up with its
        /// input and output blocks; Open shows its form, whose output mute reaches the output block.
        /// </summary>
        [Fact]
        public void AmplifierFormMutesAnOutputBlock()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + DropAmplifier + @"
Console.WriteLine(""amplifier blocks: "" + gonzo.CompositeView.GetAbstractNodes<Input>().Count + "" in, "" + gonzo.CompositeView.GetAbstractNodes<Output>().Count + "" out"");
gonzo.Open();
Console.WriteLine(""form: "" + gonzo.NodeForm.GetType().Name);
((CheckBox)gonzo.NodeForm.Controls.Find(""out3Mute"", true)[0]).Checked = true;
Console.WriteLine(""output 3 muted: "" + gonzo[""out3Mute""] + "", its block: "" + gonzo.gonzoOutput[2][""mute""]);
", home);

            Assert.Contains("amplifier blocks: 8 in, 8 out", output);
            Assert.Contains("form: GonzoForm", output);
            Assert.Contains("output 3 muted: True, its block: True", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The dropped Amplifier and a PowerShare-X (made as a scan makes it) saved and opened
        /// again: each has its input and output blocks, the file's own on their ports (labelled
        /// by channel, a renamed output keeps its name); bridging outputs 1 and 2 makes output 2 dependent; the
        /// PowerShare-X's Alarm / Fault Panel opens its form.
        /// </summary>
        [Fact]
        public void AmplifiersKeepTheirBlocksThroughSaveAndOpen()
        {
            string home = Designer.NewHome();
            string file = System.IO.Path.Combine(home, "amplifiers.cdp");
            string output = Designer.Run(Designer.Prelude(home) + DropAmplifier + @"
var psx = form.CreateGonzo(7);
form.ProjectView.AddGoObject(psx);
gonzo.gonzoOutput[2].LabelString = ""Lobby"";
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
foreach (var g in form.GetAbstractNodes<Gonzo>())
  Console.WriteLine(""reopened type "" + g.TypeNumber + "": "" + g.CompositeView.GetAbstractNodes<Input>().Count + "" in, "" + g.CompositeView.GetAbstractNodes<Output>().Count + "" out, outputs 2 and 3 "" + g.GetOutputNodes()[1].LabelString + "" "" + g.GetOutputNodes()[2].LabelString);
gonzo = form.GetAbstractNodes<Gonzo>().First(g => !g.IsPowerShareX);
gonzo[""outputConfig1""] = NetworkNode.OutputConfigType.Bridged;
Console.WriteLine(""bridged: output 2 dependent "" + gonzo.gonzoOutput[1].Dependent + "", mute read-only "" + gonzo.GetProperty(""out2Mute"").ReadOnly);
psx = form.GetAbstractNodes<Gonzo>().First(g => g.IsPowerShareX);
form.ProjectView.Selection.Select(psx);
psx.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == ""Alarm / Fault Panel"").PerformClick();
Console.WriteLine(""alarm panel: "" + psx.PSXAlarmSetupDetailForm?.GetType().Name + "" "" + psx.PSXAlarmSetupDetailForm?.Visible);
", home);

            Assert.Contains("reopened type 0: 8 in, 8 out, outputs 2 and 3 Out 2 Lobby", output);
            Assert.Contains("reopened type 7: 4 in, 4 out", output);
            Assert.Contains("bridged: output 2 dependent True, mute read-only True", output);
            Assert.Contains("alarm panel: PSXAlarmSetupDetailForm True", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A signal generator in an amplifier's graph (put there as the project file's reader puts
        /// the amplifier's blocks) follows the amplifier's output configuration: outputs 1 and 2
        /// bridged in the amplifier's properties make output 2 dependent, and the generator's
        /// select-out of output 2 read-only; made independent again, it is free again.
        /// </summary>
        [Fact]
        public void AmplifierGeneratorFollowsTheOutputConfiguration()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + DropAmplifier + @"
var generator = AbstractNode.CreateInstance(""Norvivex.Creator.Nodes.SGenerator"", 5, gonzo);
gonzo.CompositeView.GraphDoc.Add(generator);
Func<string> readOnly = () => string.Join("" "", Enumerable.Range(1, 4).Select(i => generator.GetProperty(""selectOut"" + i).ReadOnly));
gonzo[""outputConfig1""] = NetworkNode.OutputConfigType.Bridged;
Console.WriteLine(""bridged: "" + readOnly());
gonzo[""outputConfig1""] = NetworkNode.OutputConfigType.Independent;
Console.WriteLine(""independent: "" + readOnly());
", home);

            Assert.Contains("bridged: False True False False", output);
            Assert.Contains("independent: False False False False", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A USB card in a slot of an ESP of type 3 brings its USB Tx stream, whose menu offers
        /// Change Channel Count (disabled while the card's USB Rx stream is there). Its handler
        /// asks the count in the channel count dialog; four channels give the stream four ports,
        /// the labels Ch 1 to Ch 4 and four groups in its netlist.
        /// </summary>
        [Fact]
        public void UsbTxChangesItsChannelCount()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + @"
using System.Windows.Forms;
var timer = new Timer { Interval = 300 };
timer.Tick += (s, e) => {
  foreach (var f in Application.OpenForms.OfType<Norvivex.Creator.Forms.PortCountRequest>().ToList()) {
    Console.WriteLine(""dialog: "" + f.Text + "" "" + f.InputCount);
    f.InputCount = 4;
    f.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
  }
};
timer.Start();
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 3);
form.ProjectView.AddGoObject(esp);
form.SelectDSPTab(esp);
esp[""slot3""] = NetworkNode.IOCardType.USB;
var usb = form.CurrentView.GetAbstractNodes<UsbTx>()[0];
form.CurrentView.Selection.Select(usb);
var item = usb.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == ""Change Channel Count"");
Console.WriteLine(""menu enabled: "" + item.Enabled);
item.PerformClick();
Console.WriteLine(""usb channels: "" + usb.ChannelCount + "", ports "" + usb.GetLeftPorts().Length + "", labels "" + usb[""label1""] + "" "" + usb[""label4""] + "", netlist "" + usb.SerializeNetList(usb.Properties));
", home);

            Assert.Contains("menu enabled: False", output);
            Assert.Contains("dialog: Channel Count 2", output);
            Assert.Contains("usb channels: 4, ports 4, labels Ch 1 Ch 4, netlist {0.0,F}:{0.0,F}:{0.0,F}:{0.0,F}", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The SmartBass wizard's window is WPF: what the ESP view's drop does with its answers,
        /// through the view's own code. The wizard's model (made as the drop makes it) lists the
        /// Dante card's free outputs; with the distributed amplifier at 100 V and output 2 chosen,
        /// the new block takes that amplifier and impedance and is linked to output 2.
        /// </summary>
        [Fact]
        public void SmartBassWizardAnswersSetTheBlockAndItsOutputLink()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + @"
using System.Reflection;
using Norvivex.Creator.Nodes.SPModules.ViewModels;
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
form.SelectDSPTab(esp);
var espView = (Norvivex.Creator.Views.ESPView)form.CurrentView;
esp[""slot3""] = NetworkNode.IOCardType.DANTE8_8;
var info = form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.SmartBass"", 0);
var vm = new SmartBassWizardViewModel(esp, info);
Console.WriteLine(""free outputs: "" + vm.AvailableOutputCount);
vm.OutputCollection[0].Children[1].IsChecked = true;
vm.CurrentAmplifier = vm.AmplifierList.Last();
vm.CurrentImpedance = vm.ImpedanceList.Last();
Func<System.Windows.Forms.TreeNodeCollection, string, System.Windows.Forms.TreeNode> FindTree = null;
FindTree = (nodes, text) => { foreach (System.Windows.Forms.TreeNode n in nodes) { if (n.Text == text) return n; var f = FindTree(n.Nodes, text); if (f != null) return f; } return null; };
var item = FindTree(form.NodeListPanel.TreeViewSpList.Nodes, ""SmartBass"");
var bass = (SmartBass)AbstractNode.CreateInstance(info, esp);
espView.Document.Add(bass);
var flags = BindingFlags.NonPublic | BindingFlags.Instance;
var peq = typeof(Norvivex.Creator.Views.ESPView).GetMethod(""ApplySmartBassWizardConfig"", flags).Invoke(espView, new object[] { bass, vm, item.Tag, bass.Center });
typeof(Norvivex.Creator.Views.ESPView).GetMethod(""AddSmartBassLinks"", flags).Invoke(espView, new object[] { peq, bass, vm.OutputCollection });
var dante = espView.GetAbstractNodes<DanteTx>()[0];
Console.WriteLine(""smartbass: "" + bass[""amplifierName""] + "" "" + bass[""amplifierImpedance""] + "", linked outputs "" + string.Join("","", dante.GetLeftPorts().Select((p, i) => p.LinksCount > 0 ? (i + 1).ToString() : null).Where(s => s != null)));
", home);

            Assert.Contains("free outputs: 8", output);
            Assert.Contains("smartbass: Generic Distributed Amplifier High Z (100V), linked outputs 2", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The room combiner wizard's window is WPF: what its OK does when the room count grows,
        /// through the block's own step (AddNewGprcNode). A GPRC in RC group 1 whose wizard asks
        /// for three rooms gets two more GPRC blocks in the ESP, each in the group with the
        /// wizard's input.
        /// </summary>
        [Fact]
        public void GprcWizardRoomCountAddsRoomBlocksToTheGroup()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + @"
using System.Reflection;
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
form.SelectDSPTab(esp);
var espView = form.CurrentView;
var gprc = (GPRC)AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.GPRC"", 0), esp);
espView.AddGoObject(gprc);
var group = form.RCProjectGroups[0];
group.AddRemoteObject(gprc);
var vm = new Norvivex.Creator.Nodes.SPModules.ViewModels.GPRC.GprcConfigWizardViewmodel(gprc);
vm.RcGroupNumber = ""1"";
vm.RoomCount = 3;
typeof(GPRC).GetMethod(""AddNewGprcNode"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gprc, new object[] { vm, new List<GPRC> { gprc }, group });
var added = espView.GetAbstractNodes<GPRC>().Where(g => g != gprc).ToList();
Console.WriteLine(""room blocks: "" + espView.GetAbstractNodes<GPRC>().Count + "", in group: "" + group.GetRemoteOwnerObjects().OfType<GPRC>().Count() + "", new inputs: "" + string.Join("" | "", added.Select(g => g[""leftLabelList""])));
", home);

            Assert.Contains("room blocks: 3, in group: 3, new inputs: Input 1 | Input 1", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
