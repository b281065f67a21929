using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// More graph jobs of the main window, with the helpers of GraphTests: a block dropped from the
    /// Signal Processing tree on a DSP's graph, label propagation, undo of a rename, and the
    /// project network's device addresses.
    /// </summary>
    public class GraphBlockDropAndLabelTests
    {
        static string Run(string home, string steps)
        {
            return GraphTests.Run(home, steps);
        }

        [Fact]
        public void BlockDroppedFromTheSignalProcessingTreeAppearsInTheDspGraph()
        {
            string output = Run(Designer.NewHome(), @"
form.ChangeCurrentView(dsp);
Drop(dsp, FindTree(form.NodeListPanel.TreeViewSpList.Nodes, ""Compressor""));
Console.WriteLine(""blocks: "" + string.Join("","", dsp.Document.Cast<GoObject>().OfType<AbstractNode>().Select(n => n.LabelString)));
");

            Assert.Contains("blocks: Serialin 1,Serialout 1,Compressor 1", output);
            Assert.DoesNotContain("Exception", output);
        }
        [Fact]
        public void DeviceGetsAnAddressInTheProjectNetworkThatSurvivesSaveAndOpen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "net.cdp");
            string output = Run(home, @"
Console.WriteLine(""network: "" + form.ProjectNetworkAddress);
Console.WriteLine(""devices: "" + string.Join("","", form.GetAbstractNodes<ESP>().Select(d => d.IPAddress + "" "" + form.OnTheNetwork(d))));
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""opened: "" + form.ProjectNetworkAddress + "" "" + string.Join("","", form.GetAbstractNodes<ESP>().Select(d => d.IPAddress)));
");

            // The designer's configuration puts new projects on the loopback network 127.0.0.0/24.
            Assert.Contains("network: 127.0.0.0", output);
            Assert.Contains("devices: 127.0.0.1 True", output);
            Assert.Contains("opened: 127.0.0.0 127.0.0.1", output);
            Assert.DoesNotContain("Exception", output);
        }
        /// <summary>
        /// With label propagation on (all downstream signals), a label set on the input of a block
        /// goes through it to the blocks linked after it. The notice the command shows is closed
        /// as a user does.
        /// </summary>
        [Fact]
        public void InputLabelPropagatesDownstreamThroughLinkedBlocks()
        {
            string output = Run(Designer.NewHome(), @"
var first = AddBlock(""VariablePEQ"", 100, 100);
var second = AddBlock(""VariablePEQ"", 300, 100);
var third = AddBlock(""VariablePEQ"", 500, 100);
form.ChangeCurrentView(dsp);
Drag(dsp, first.GetRightPort(0).Center, second.GetLeftPort(0).Center);
Drag(dsp, second.GetRightPort(0).Center, third.GetLeftPort(0).Center);
var closer = new Timer { Interval = 1000 };
closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f != form && f.Modal) { Console.WriteLine(""notice: "" + f.GetType().GetField(""msgbox_text"", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f)); f.Close(); } };
closer.Start();
form.onLabelPropagationDirection(form.FindMenuItem(IDEForm.CommandType.TOOLS_ALL_DOWNSTREAM_SIGNALS), EventArgs.Empty);
closer.Stop();
first[""label1""] = ""Podium"";
Console.WriteLine(""labels: "" + string.Join("","", new[] { first, second, third }.Select(n => n[""label1""] + ""/"" + n.GetRightPort(0).Label?.Text)));
");

            Assert.Contains("notice: Enabling label propagation", output);
            Assert.Contains("labels: Podium/Podium,Podium/Podium,Podium/Podium", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// On an Inferno processor of a new project the logic I/O is shown: a drag from a virtual
        /// GPI's output to a virtual GPO's input links them (one from a compressor's audio output
        /// to it does not), and in a logic block's wiring window (answered from a timer) drags wire
        /// its input through an AND and an OR gate to its output, which its Lua script follows.
        /// Both are kept through save and open.
        /// </summary>
        [Fact]
        public void LogicPortsDraggedOnAnInfernoProcessorAreLinkedAndKept()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "logic.cdp");
            string output = Run(home, @"
Drop(form.ProjectView, FindTree(form.NodeListPanel.TreeViewDeviceList.Nodes, ""EX-1280""));
var ex = form.GetAbstractNodes<ESP>().Last();
var exView = ex.CompositeView;
Func<string, float, AbstractNode> Logic = (cls, y) => {
  var block = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.Logic."" + cls, 0), ex);
  block.Position = new PointF(400, y);
  exView.Document.Add(block);
  return block; };
var gpi = Logic(""VirtualGPI"", 100);
var gpo = Logic(""VirtualGPO"", 250);
Drag(exView, gpi.GetBottomPorts()[0].Center, gpo.GetTopPorts()[0].Center);
Drop(exView, FindTree(form.NodeListPanel.TreeViewSpList.Nodes, ""Compressor""));
var comp = exView.Document.Cast<GoObject>().OfType<Compressor>().Single();
Drag(exView, comp.GetRightPort(0).Center, gpo.GetTopPorts()[0].Center);
var logic = (Norvivex.Creator.Nodes.Logic.LogicNode)Logic(""LogicNode"", 400);
Action wire = () => {
  var gates = logic.WiringView;
  var view = (GraphView)(object)gates;
  var and = gates.CreateGate(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.Logic.Gates.AndGate"", 0));
  and.Position = new PointF(150, 150);
  gates.AddGoObject(and);
  var or = gates.CreateGate(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.Logic.Gates.OrGate"", 0));
  or.Position = new PointF(150, 300);
  gates.AddGoObject(or);
  Drag(view, gates.GetInputGates()[0].GetBottomPorts()[0].Center, and.GetTopPorts()[0].Center);
  Drag(view, and.GetBottomPorts()[0].Center, or.GetTopPorts()[0].Center);
  Drag(view, or.GetBottomPorts()[0].Center, gates.GetOutputGates()[0].GetTopPorts()[0].Center);
};
var timer = new Timer { Interval = 300 };
timer.Tick += (s, e) => {
  foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
    if (!(f is Norvivex.Creator.Nodes.Logic.Views.WiringViewContainer) || !f.Visible) continue;
    timer.Stop();
    wire();
    f.Close();
  }
};
timer.Start();
logic.Open();
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
foreach (GoObject o in form.GetAbstractNodes<ESP>().Last().CompositeView.Document)
  if (o is IGoLink) Console.WriteLine(""opened link: "" + ((AbstractNode)((IGoLink)o).FromPort.GoObject.Parent).LabelString + "" -> "" + ((AbstractNode)((IGoLink)o).ToPort.GoObject.Parent).LabelString + "" shown "" + o.Visible);
logic = form.GetAbstractNodes<Norvivex.Creator.Nodes.Logic.LogicNode>().First();
logic.GenerateLuaScript();
Console.WriteLine(logic.MainScript);
");

            Assert.Contains("opened link: Virtual GPI 1 -> Virtual GPO 1 shown True", output);
            Assert.DoesNotContain("opened link: Compressor 1", output);
            Assert.Contains("and1:AddInput(1,input.Output[1])\n", output);
            Assert.Contains("or1:AddInput(1,and1.Output[1])\n", output);
            Assert.Contains("output:AddInput(1,or1.Output[1])\n", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A click on a block's output port selects the block; Add Port Gap of the block's menu in
        /// the property panel then puts a gap of one port before that port, which the saved
        /// project keeps.
        /// </summary>
        [Fact]
        public void AddPortGapSpacesTheClickedPortAndIsSaved()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "gap.cdp");
            string output = Run(home, @"
var comp = AddBlock(""Compressor"", 300, 100);
form.ChangeCurrentView(dsp);
Func<AbstractNode, string> Place = n => ""port at "" + (n.GetRightPort(0).Top - n.Top) + "" spacing "" + string.Join("","", n.RightPortSpacingArray ?? new int[0]);
Console.WriteLine(""before: "" + Place(comp));
Mouse(dsp, ""Down"", comp.GetRightPort(0).Center, 1);
Mouse(dsp, ""Up"", comp.GetRightPort(0).Center, 0);
Console.WriteLine(""selected: "" + ((AbstractNode)dsp.Selection.Primary).LabelString + "", links "" + dsp.Document.Cast<GoObject>().OfType<IGoLink>().Count());
var menu = comp.CreateContextMenu(true);
comp.CreatePortSpacingMenuOptions(menu);
menu.MenuItems.Cast<MenuItem>().First(m => m.Text == ""Add Port Gap"").PerformClick();
Console.WriteLine(""gap: "" + Place(comp));
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""opened: "" + Place(form.GetAbstractNodes<Compressor>()[0]));
");

            Assert.Contains("before: port at 22.5 spacing \n", output);
            Assert.Contains("selected: Compressor 1, links 0", output);
            Assert.Contains("gap: port at 38.5 spacing 1\n", output);
            Assert.Contains("opened: port at 38.5 spacing 1\n", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void UndoTakesBackAnInPlaceRename()
        {
            string output = Run(Designer.NewHome(), @"
var comp = AddBlock(""Compressor"", 300, 100);
form.ChangeCurrentView(dsp);
dsp.Selection.Select(comp);
comp.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == ""Re&name"").PerformClick();
dsp.Controls.OfType<TextBox>().Single().Text = ""Main comp"";
dsp.DoEndEdit();
Console.WriteLine(""renamed: "" + comp.LabelString + "" / "" + comp.Label.Text);
form.OnEditUndo(null, EventArgs.Empty);
Console.WriteLine(""undone: "" + comp.LabelString + "" / "" + comp.Label.Text);
form.OnEditRedo(null, EventArgs.Empty);
Console.WriteLine(""redone: "" + comp.LabelString + "" / "" + comp.Label.Text);
");

            Assert.Contains("renamed: Main comp / Main comp", output);
            Assert.Contains("undone: Compressor 1 / Compressor 1", output);
            Assert.Contains("redone: Main comp / Main comp", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
