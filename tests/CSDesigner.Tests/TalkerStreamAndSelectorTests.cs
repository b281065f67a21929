using System;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// More blocks of a processor's graph, run in the designer's process as StreamAndLogicBlockTests runs
    /// them: the project has a processor whose view is open; a block is made from its definition
    /// as the view makes a dropped one, or comes with a card put in a slot. Dialogs the commands
    /// open are answered from a timer.
    /// </summary>
    public class TalkerStreamAndSelectorTests
    {
        static string Run(string steps, string processor = "Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0")
        {
            string home = Designer.NewHome();
            return Designer.Run(Designer.Prelude(home) + @"
using System.Windows.Forms;
var esp = form.CreateESP(" + processor + @");
form.ProjectView.AddGoObject(esp);
form.SelectDSPTab(esp);
var espView = form.CurrentView;
Func<string, AbstractNode> Make = className => {
    var node = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes."" + className, 0), esp);
    espView.AddGoObject(node);
    return node;
};
Func<Control, string, Control> Find = (parent, name) => parent.Controls.Find(name, true)[0];
Func<Control, IEnumerable<Control>> FindAll = null;
FindAll = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(FindAll(x)));
Action<AbstractNode, string> Menu = (node, text) => { espView.Selection.Select(node); foreach (MenuItem item in node.CreateContextMenu(true).MenuItems) if (item.Text == text) item.PerformClick(); };
Func<DigitalStream, string> Pins = s => string.Join("","", Enumerable.Range(1, s.StreamCount).Select(i => s[""cardPin"" + i]));
Action<int[]> PickChannels = picks => {
  var timer = new Timer { Interval = 200 };
  timer.Tick += (s, e) => {
    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible).ToList()) {
      if (f is Norvivex.Creator.Ports.CompositeChannelEditor) {
        var list = FindAll(f).OfType<CheckedListBox>().First();
        for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, picks.Contains(i));
        f.DialogResult = DialogResult.OK;
        timer.Stop();
      } else if (f is Norvivex.Creator.Forms.VariableCountRequest) {
        FindAll(f).OfType<NumericUpDown>().First().Value = picks.Length;
        FindAll(f).OfType<Button>().First(b => b.Text == ""OK"").PerformClick();
        timer.Stop();
      }
    }
  };
  timer.Start();
};
" + steps, home);
        }

        /// <summary>
        /// A new CRR block has a label property for each of its ports (made after its ports, as
        /// its property list reads them); a port label set on it shows on the block's port. The
        /// room combiner (GPRC) block builds its port label properties the same way.
        /// </summary>
        [Fact]
        public void CrrAndGprcBlocksHaveALabelPropertyForEachPort()
        {
            string output = Run(@"
var crr = Make(""CRR"");
Func<AbstractNode, string, int> Count = (node, prefix) => node.Properties.Cast<Norvivex.Creator.Properties.CreatorProperty>().Count(p => System.Text.RegularExpressions.Regex.IsMatch(p.Name, ""^"" + prefix + ""[0-9]+$""));
Console.WriteLine(""ports: "" + crr.GetLeftPorts().Length + ""/"" + crr.GetRightPorts().Length + "" label properties: "" + Count(crr, ""leftPortLabel"") + ""/"" + Count(crr, ""rightPortLabel""));
crr[""leftPortLabel2""] = ""Lectern"";
crr[""rightPortLabel1""] = ""Ceiling"";
Console.WriteLine(""port labels: "" + crr.GetLeftPorts()[1].Label.Text + "" / "" + crr.GetRightPorts()[0].Label.Text);
var gprc = Make(""GPRC"");
Console.WriteLine(""gprc ports: "" + gprc.GetLeftPorts().Length + ""/"" + gprc.GetRightPorts().Length + "" label properties: "" + Count(gprc, ""leftPortLabel"") + ""/"" + Count(gprc, ""rightPortLabel""));
");
            Assert.Contains("ports: 8/4 label properties: 8/4", output);
            Assert.Contains("port labels: Lectern / Ceiling", output);
            Assert.Contains("gprc ports: 2/2 label properties: 2/2", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A four-channel source selector whose switch watches its own selector: the channel
        /// chosen in its form reaches the selector, turns the switch on and is in the netlist.
        /// </summary>
        [Fact]
        public void SourceSelectorFormChoosesAChannelAndItsSwitchFollows()
        {
            string output = Run(@"
var sel = (Norvivex.Creator.Nodes.Logic.LogicModuleNode)AbstractNode.CreateVariableInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.SSelector"", 0), esp, 4);
espView.AddGoObject(sel);
sel[""triggerProperty1""] = ""selector"";
sel[""triggerThresholdInteger1""] = 3;
sel.Open();
((ComboBox)Find(sel.NodeForm, ""comboBox"")).SelectedIndex = 2;
Console.WriteLine(""selector: "" + sel[""selector""] + "" switch: "" + sel.TriggerStates[0]);
Console.WriteLine(""netlist: "" + sel.SerializeNetList(sel.Properties));
");
            Assert.Contains("selector: 3 switch: True", output);
            Assert.Contains("=SSELECTOR{M,4}:{3}", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A Redline processor takes a Dante card in its sixth slot; a talker stream made with
        /// the channels picked in the channel dialog opens its form, whose mute reaches the netlist.
        /// </summary>
        [Fact]
        public void RedlineDanteCardGivesAVariableTalkerStreamWithItsForm()
        {
            string output = Run(@"
esp[""slot6""] = NetworkNode.IOCardType.DANTE32_32;
PickChannels(new[] { 0, 1, 2, 3 });
var tx = (DigitalStream)esp.EditCompositeChannels(""Norvivex.Creator.Nodes.DanteTx"");
Console.WriteLine(""redline "" + esp.IsRedline() + "" card "" + esp[""slot6""] + "" stream pins "" + Pins(tx));
tx.Open();
((Button)Find(tx.NodeForm, ""btnMute2"")).PerformClick();
Console.WriteLine(""netlist: "" + tx.SerializeNetList(tx.Properties));
", "Norvivex.Creator.Net.Define.DeviceTypes.ESP88F, 1");
            Assert.Contains("redline True card DANTE32_32 stream pins 0,1,2,3", output);
            Assert.Contains("netlist: :{0.0,F,F}:{0.0,O,F}:{0.0,F,F}:{0.0,F,F}", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A talker stream of 12 channels shows them eight to a page: on the second page, a row
        /// whose channel has no label still acts on that channel.
        /// </summary>
        [Fact]
        public void VariableTalkerStreamFormActsOnTheChannelsOfItsSecondPage()
        {
            string output = Run(@"
esp[""slot6""] = NetworkNode.IOCardType.DANTE32_32;
PickChannels(Enumerable.Range(0, 12).ToArray());
var tx = (DigitalStream)esp.EditCompositeChannels(""Norvivex.Creator.Nodes.DanteTx"");
tx[""label9""] = """";
tx.Open();
((Button)Find(tx.NodeForm, ""pageDownButton"")).PerformClick();
((Button)Find(tx.NodeForm, ""btnMute1"")).PerformClick();
Console.WriteLine(""page 2 mute: "" + tx[""mute1""] + "" "" + tx[""mute9""]);
", "Norvivex.Creator.Net.Define.DeviceTypes.ESP88F, 1");
            Assert.Contains("page 2 mute: False True", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// An Inferno processor's 12x8 analog card brings three input streams of four channels;
        /// the third, cut to two channels by Change Channel Count, gets the free input 11 back
        /// from Add Channels; the first stream's form mutes its second input.
        /// </summary>
        [Fact]
        public void AnalogInputStreamsChangeAndAddChannelsAndMuteInTheirForm()
        {
            string output = Run(@"
esp[""slot1""] = NetworkNode.IOCardType.ANALOG12_8;
var inputs = espView.GetAbstractNodes<InputStream>();
Console.WriteLine(""streams: "" + inputs.Count + "" in, "" + espView.GetAbstractNodes<OutputStream>().Count + "" out; pins "" + string.Join("" / "", inputs.Select(Pins)));
PickChannels(new[] { 0, 1 });
Menu(inputs[2], ""Change Channel Count..."");
Console.WriteLine(""changed: "" + Pins(inputs[2]));
PickChannels(new[] { 10 });
esp.expansionCardManager.AddChannelsToCardStream(inputs[2]);
Console.WriteLine(""added: "" + Pins(inputs[2]) + "" label "" + inputs[2][""label3""]);
inputs[0].Open();
var panel = Application.OpenForms.Cast<Form>().First(f => f.Visible && f.GetType().Name == ""ScrollableInputForm"");
((Button)Find(panel, ""mute2"")).PerformClick();
Console.WriteLine(""mute2: "" + inputs[0][""mute2""] + "" netlist "" + inputs[0].SerializeNetList(inputs[0].Properties));
", "Norvivex.Creator.Net.Define.DeviceTypes.INF128, 3");
            Assert.Contains("streams: 3 in, 2 out; pins 0,1,2,3 / 4,5,6,7 / 8,9,10,11", output);
            Assert.Contains("changed: 8,9", output);
            Assert.Contains("added: 8,9,10 label Input 11", output);
            Assert.Contains("mute2: True netlist :{0.0,F,0,:{0.0,O,0,", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A Dante wall plate endpoint dropped on an Inferno processor with a Dante card gets its
        /// talker and listener streams; the talker's Reselect Channels moves it to outputs 5 and 6,
        /// which the endpoint keeps as its stored subscriptions.
        /// </summary>
        [Fact]
        public void EndpointTalkerStreamReselectsItsChannels()
        {
            string output = Run(@"
esp[""slot7""] = NetworkNode.IOCardType.DANTE64_64;
var item = new TreeNode(""WP22B-D"") { Tag = new Norvivex.Creator.Config.TreeNodeInfo { NodeClassName = ""Norvivex.Creator.Nodes.DeviceEndpoint"", TypeNumber = 0, Text = ""WP22B-D"" } };
typeof(Control).GetMethod(""OnDragDrop"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(espView, new object[] { new DragEventArgs(new DataObject(item), 0, 300, 200, DragDropEffects.Copy, DragDropEffects.Copy) });
var tx = espView.GetAbstractNodes<DanteTx>()[0];
Console.WriteLine(""blocks: "" + string.Join("","", espView.GetAbstractNodes<DigitalStream>().Select(n => n.LabelString)) + "" tx pins "" + Pins(tx));
PickChannels(new[] { 4, 5 });
Menu(tx, ""Reselect Channels..."");
Console.WriteLine(""reselected: "" + Pins(tx) + "" stored "" + tx.ParentEndpoint.StoredRxSubscriptions);
", "Norvivex.Creator.Net.Define.DeviceTypes.INF128, 3");
            Assert.Contains("blocks: WP22B-D Rx,WP22B-D Tx tx pins 0,1", output);
            Assert.Contains("reselected: 4,5 stored 5,6", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
