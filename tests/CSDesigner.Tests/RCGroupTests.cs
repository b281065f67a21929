using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// RC groups and the CRR (room combining) blocks they hold, run in the designer's process
    /// (see Designer.Run).
    /// </summary>
    public class RCGroupTests
    {
        /// <summary>Script lines: an ESP whose view is open, and crr(label) making a CRR in it.</summary>
        const string Esp = @"
using System.Windows.Forms;
using System.Reflection;
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
form.SelectDSPTab(esp);
var espView = form.CurrentView;
Func<string, AbstractNode> crr = label => {
    var node = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.CRR"", 0), esp);
    node.LabelString = label;
    espView.AddGoObject(node);
    return node;
};
";

        /// <summary>
        /// 3.16: two CRRs dropped on the RC group's entry join it with their rooms numbered, a
        /// gain block may not; the entry renames the group (F2), which with its members survives
        /// save and reopen; a member taken out, Clear (Del) and Delete leave the CRRs without
        /// group and room numbers.
        /// </summary>
        [Fact]
        public void RCGroupTakesCrrsNumbersTheirRoomsAndKeepsThemInTheFile()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "rooms.cdp");
            string output = Designer.Run(Designer.Prelude(home) + Esp + @"
Func<string, object> field = name => typeof(IDEForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
Func<int, Norvivex.Creator.Tree.PanelObjectTreeNode> entry = i => (Norvivex.Creator.Tree.PanelObjectTreeNode)((TreeView)((Form)field(""_rcGroupPanel"")).Controls[0]).Nodes[i];
Func<Norvivex.Creator.Tree.PanelObjectTreeNode, string> members = e => string.Join("", "", e.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text));
Action<AbstractNode> rooms = n => Console.WriteLine(""room: "" + n.LabelString + "" group "" + n.GetProperty(""rcGroupNumber"").GetValue() + "" room "" + n.GetProperty(""roomNumber"").GetValue());
class Answer
{
    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
    string typeName;
    Action<Form> act;
    public Answer(string typeName, Action<Form> act) { this.typeName = typeName; this.act = act; timer.Tick += OnTick; timer.Start(); }
    void OnTick(object s, EventArgs e) { foreach (Form f in Application.OpenForms) if (f.GetType().Name == typeName) { timer.Stop(); act(f); return; } }
}
var a = crr(""Hall A"");
var b = crr(""Hall B"");
var blocks = new Norvivex.Creator.General.ICreatorObject[] { a, b };
if (entry(0).CanDrop(blocks)) entry(0).DropObject(blocks);
Console.WriteLine(""members: "" + members(entry(0)));
rooms(a); rooms(b);
Console.WriteLine(""gain joins: "" + entry(0).CanDrop(new Norvivex.Creator.General.ICreatorObject[] { AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Gain).FullName, 0), esp) }));
new Answer(""LabelSettingDialog"", f => { ((Norvivex.Creator.Views.LabelSettingDialog)f).Label = ""Ballroom""; f.AcceptButton.PerformClick(); });
entry(0).OnKeyDown(new KeyEventArgs(Keys.F2));
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""reopened: "" + entry(0).Text + "" members: "" + members(entry(0)));
foreach (var n in form.GetAbstractNodes<AbstractNode>().Where(n => n.GetType().Name == ""CRR"")) rooms(n);
var first = form.GetAbstractNodes<AbstractNode>().First(n => n.LabelString == ""Hall A"");
typeof(Norvivex.Creator.PanelObjects.PanelObject).GetMethod(""RemoveRemoteObject"").Invoke(entry(0).OwnerPanelObject, new object[] { first });
rooms(first);
new Answer(""MessageBoxForm"", f => f.DialogResult = DialogResult.OK);
entry(0).OnKeyDown(new KeyEventArgs(Keys.Delete));
Console.WriteLine(""cleared: "" + entry(0).Text + "" members: "" + members(entry(0)));
foreach (var n in form.GetAbstractNodes<AbstractNode>().Where(n => n.GetType().Name == ""CRR"")) rooms(n);
new Answer(""MessageBoxForm"", f => f.DialogResult = DialogResult.OK);
typeof(Norvivex.Creator.Tree.RCGroupTreeNode).GetMethod(""OnDelete"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(entry(0), new object[] { null, EventArgs.Empty });
Console.WriteLine(""after delete: "" + form.RCProjectGroups.Count + "" first "" + entry(0).Text);
", home);

            Assert.Contains("members: CRR: \"Hall A\", CRR: \"Hall B\"", output);
            Assert.Contains("room: Hall A group 1 room 1", output);
            Assert.Contains("room: Hall B group 1 room 2", output);
            Assert.Contains("gain joins: False", output);
            Assert.Contains("reopened: RC Group 1: \"Ballroom\" members: CRR: \"Hall A\", CRR: \"Hall B\"", output);
            Assert.Contains("room: Hall A group 0 room 0", output);
            Assert.Contains("cleared: RC Group 1: \"Ballroom\" members: \n", output);
            Assert.Contains("room: Hall B group 0 room 0", output);
            Assert.Contains("after delete: 15 first RC Group 2: \"RC Group\"", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The CRR block made in an ESP's view, as its control panel (a WPF window, which does
        /// not run here) reads it: the program input's port, a telecon's far end label (its
        /// port's label), the rooms of its RC group by "group,room"; its netlist carries its group
        /// and the master volume and mute set on it.
        /// </summary>
        [Fact]
        public void CrrBlockGivesItsControlPanelTheRoomsAndWritesItsGroupAndLevelsToTheNetlist()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Esp + @"
var a = crr(""Hall A"");
var b = crr(""Hall B"");
Func<object, string, object[], object> call = (o, n, args) => o.GetType().GetMethods().First(m => m.Name == n && m.GetParameters().Length == args.Length).Invoke(o, args);
Func<object, string, object> member = (o, n) => o.GetType().GetProperty(n).GetValue(o);
Func<string, object> field = name => typeof(IDEForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
var group = (Norvivex.Creator.Tree.PanelObjectTreeNode)((TreeView)((Form)field(""_rcGroupPanel"")).Controls[0]).Nodes[0];
group.DropObject(new Norvivex.Creator.General.ICreatorObject[] { a, b });
var programType = Enum.Parse(a.GetType().GetNestedType(""CrrPortType""), ""Program"");
Console.WriteLine(""program: "" + call(a, ""IsProgramSrcEnabled"", new object[0]) + "" port "" + call(a, ""FindFirstIndexByTypeFromLeftPorts"", new object[] { programType }));
Console.WriteLine(""labels: "" + string.Join("","", a.GetLeftPorts().Select(p => p.Label == null ? ""-"" : p.Label.Text)) + "" / "" + string.Join("","", a.GetRightPorts().Select(p => p.Label == null ? ""-"" : p.Label.Text)));
Console.WriteLine(""far end: "" + call(a, ""GetFarEndLabel"", new object[] { 1 }) + "" telSrc1 "" + a.GetProperty(""telSrc1"").GetValue());
call(a, ""RefreshRCGroupRemoteObjectDictionary"", new object[0]);
Console.WriteLine(""rooms: "" + string.Join("" "", ((System.Collections.IDictionary)member(a, ""RCGroupRemoteObjectDic"")).Keys.Cast<string>()));
a.GetProperty(""masterVolume"").SetValue(-6.0);
a.GetProperty(""masterMute"").SetValue(true);
Console.WriteLine(""netlist: "" + a.GetType().GetMethods().First(m => m.Name == ""SerializeNetList"" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.Name == ""CreatorPropertyCollection"").Invoke(a, new object[] { member(a, ""Properties"") }));
", home);

            Assert.Contains("program: True port 5", output);
            Assert.Contains("far end: Telecon 1 telSrc1 False", output);
            Assert.Contains("rooms: 1,1 1,2", output);
            Assert.Contains("netlist: 000004=CRR(1){4,{M},M,{1,\"RC Group\",1,", output);
            Assert.Contains("}:{-6.0,O,0.0,F,", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A room name with a comma and a colon in the group's netlist: writing the netlist (which
        /// reads it back) keeps the second room's non-mic source.
        /// </summary>
        [Fact]
        public void CrrNetlistKeepsTheRoomsFieldsWhenARoomNameHasACommaAndAColon()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Esp + @"
var a = crr(""Hall A"");
var b = crr(""Hall B"");
Func<string, object> field = name => typeof(IDEForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
((Norvivex.Creator.Tree.PanelObjectTreeNode)((TreeView)((Form)field(""_rcGroupPanel"")).Controls[0]).Nodes[0]).DropObject(new Norvivex.Creator.General.ICreatorObject[] { a, b });
a[""roomName""] = ""Hall A, West: 1"";
b[""rmNonMicSrc""] = true;
b.GetType().GetMethods().First(m => m.Name == ""SerializeNetList"" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.Name == ""CreatorPropertyCollection"").Invoke(b, new object[] { b.GetType().GetProperty(""Properties"").GetValue(b) });
Console.WriteLine(""room 2 non-mic source: "" + b[""rmNonMicSrc""] + "", rooms "" + b[""roomCount""]);
", home);

            Assert.Contains("room 2 non-mic source: True, rooms 2", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A CRR's advanced matrix (made from its ports, as reading a file does) takes its levels
        /// and cross points from text, one bracketed row for each output from 1 up: the reading
        /// ends with the last output's row, without an error.
        /// </summary>
        [Fact]
        public void CrrReadsItsAdvancedMatrixLevelsUpToTheLastOutput()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Esp + @"
var a = crr(""Hall A"");
Func<string, int> count = name => (int)a.GetType().GetProperty(name).GetValue(a);
a.GetType().GetMethod(""PostprocessCrrMatrix"").Invoke(a, null);
int outs = count(""CountOfCrrMatrixOutput""), ins = count(""CountOfCrrMatrixInput"");
a.GetType().GetMethod(""DeserializeCrrMatrixLevel"").Invoke(a, new object[] { string.Concat(Enumerable.Range(1, outs - 1).Select(o => ""["" + string.Join("","", Enumerable.Repeat((-o).ToString(), ins)) + ""]"")) });
Console.WriteLine(""levels: "" + a[""crrMatrixLevel1_1""] + "" "" + a[""crrMatrixLevel"" + ins + ""_"" + (outs - 1)] + "" of "" + (outs - 1));
a.GetType().GetMethod(""DeserializeCrrMatrixCrossPoint"").Invoke(a, new object[] { string.Concat(Enumerable.Repeat(""["" + string.Join("","", Enumerable.Repeat(""O"", ins)) + ""]"", outs - 1)) });
Console.WriteLine(""last cross point: "" + a[""crrMatrixCrossPoint"" + ins + ""_"" + (outs - 1)]);
", home);

            Assert.Matches(@"levels: -1 -(\d+) of \1\n", output);
            Assert.Contains("last cross point: True", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A new CRR's ports carry the labels of its label lists; a port renamed on it is in its
        /// list, and the lists, the port labels and its telecon level and mute are kept through
        /// save and open.
        /// </summary>
        [Fact]
        public void CrrKeepsItsPortLabelsAndTeleconThroughSaveAndOpen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "crr.cdp");
            string output = Designer.Run(Designer.Prelude(home) + Esp + @"
var a = crr(""Hall A"");
a[""leftPortLabel2""] = ""Lectern"";
a[""teleconLevel1""] = -4.0;
a[""teleconMute1""] = true;
Action<string> show = what => Console.WriteLine(what + "": "" + a[""leftLabelList""] + "" / "" + a[""rightLabelList""] + "", ports "" + string.Join("","", a.GetLeftPorts().Concat(a.GetRightPorts()).Select(p => p.Label.Text)) + "", telecon 1 "" + a[""teleconLevel1""] + "" "" + a[""teleconMute1""]);
show(""made"");
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
a = form.GetAbstractNodes<AbstractNode>().First(n => n.LabelString == ""Hall A"");
show(""reopened"");
", home);

            const string Kept = ": Mics Mix,Lectern,Mic 2,Mic 3,Mic 4,Program,Telecon 1,Aux 1 / Voice Lift 1,Telecon 1,AEC Ref,Record, ports Mics Mix,Lectern,Mic 2,Mic 3,Mic 4,Program,Telecon 1,Aux 1,Voice Lift 1,Telecon 1,AEC Ref,Record, telecon 1 -4 True";
            Assert.Contains("made" + Kept, output);
            Assert.Contains("reopened" + Kept, output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
