using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// More panel object jobs of the main window (parameter sets holding groups and RC groups,
    /// presets, custom control panels), run in the designer's process (see Designer.Run).
    /// </summary>
    public class ParameterSetAndCopyTests
    {
        /// <summary>
        /// Script lines: entry(panel field) is the first entry of a docking panel's tree, and
        /// Answer(form type, action) acts on the dialog of that type when it opens.
        /// </summary>
        const string Helpers = @"
using System.Windows.Forms;
using System.Reflection;
Func<string, object> field = name => typeof(IDEForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
Func<string, Norvivex.Creator.Tree.PanelObjectTreeNode> entry = panel => (Norvivex.Creator.Tree.PanelObjectTreeNode)((TreeView)((Form)field(panel)).Controls[0]).Nodes[0];
class Answer
{
    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
    string typeName;
    Action<Form> act;
    public Answer(string typeName, Action<Form> act) { this.typeName = typeName; this.act = act; timer.Tick += OnTick; timer.Start(); }
    void OnTick(object s, EventArgs e) { foreach (Form f in Application.OpenForms) if (f.GetType().Name == typeName) { timer.Stop(); act(f); return; } }
}
";

        /// <summary>
        /// 3.16: a level group and an RC group of two CRRs (rooms 1 and 2 combined) dragged onto
        /// a parameter set are stored with their settings and their members' values; after the
        /// group level, mute, the rooms' combining and a CRR's volume change, Recall brings them
        /// back, also after save and reopen.
        /// </summary>
        [Fact]
        public void ParameterSetStoresGroupAndRCGroupAndRecallsThemAfterReopen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "rooms.cdp");
            string output = Designer.Run(Designer.Prelude(home) + Helpers + @"
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
form.SelectDSPTab(esp);
var espView = form.CurrentView;
Func<string, string, AbstractNode> block = (type, label) => { var n = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(type, 0), esp); n.LabelString = label; espView.AddGoObject(n); return n; };
Action recall = () => typeof(Norvivex.Creator.Tree.ParameterSetTreeNode).GetMethod(""OnRecall"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(entry(""_parameterSetPanel""), new object[] { null, EventArgs.Empty });
Action<string> show = when => {
    var g = form.ProjectGroups[0];
    Console.WriteLine(when + "": group "" + g.GetProperty(""level"").GetValue() + "" "" + g.GetProperty(""mute"").GetValue() + "" members "" + string.Join("" "", form.GetAbstractNodes<Gain>().Select(n => n.GetProperty(""level"").GetValue())));
    foreach (var n in form.GetAbstractNodes<AbstractNode>().Where(n => n.GetType().Name == ""CRR""))
        Console.WriteLine(when + "": "" + n.LabelString + "" "" + n.GetProperty(""roomCombine"").GetValue() + "" room "" + n.GetProperty(""rcGroupNumber"").GetValue() + "","" + n.GetProperty(""roomNumber"").GetValue() + "" volume "" + n.GetProperty(""masterVolume"").GetValue());
};
Action change = () => {
    form.ProjectGroups[0].GetProperty(""level"").SetValue(-20.0);
    form.ProjectGroups[0].GetProperty(""mute"").SetValue(true);
    form.GetAbstractNodes<AbstractNode>().First(n => n.LabelString == ""Hall A"").GetProperty(""roomCombine"").SetValue(""[1][2]"");
    form.GetAbstractNodes<AbstractNode>().First(n => n.LabelString == ""Hall A"").GetProperty(""masterVolume"").SetValue(-12.0);
};
var zones = new Norvivex.Creator.General.ICreatorObject[] { block(typeof(Gain).FullName, ""Zone A""), block(typeof(Gain).FullName, ""Zone B"") };
zones[1].GetProperty(""level"").SetValue(-10.0);
new Answer(""GroupPropertySettingDialog"", f => { f.Controls[0].Controls.OfType<RadioButton>().First(r => r.Text == ""Level"").Checked = true; f.AcceptButton.PerformClick(); });
entry(""_groupPanel"").DropObject(zones);
form.ProjectGroups[0].GetProperty(""level"").SetValue(-4.0);
var a = block(""Norvivex.Creator.Nodes.CRR"", ""Hall A"");
var b = block(""Norvivex.Creator.Nodes.CRR"", ""Hall B"");
entry(""_rcGroupPanel"").DropObject(new Norvivex.Creator.General.ICreatorObject[] { a, b });
a.GetProperty(""roomCombine"").SetValue(""[1,2]"");
a.GetProperty(""masterVolume"").SetValue(-3.0);
show(""stored"");
var groups = new Norvivex.Creator.General.ICreatorObject[] { entry(""_groupPanel"").OwnerPanelObject, entry(""_rcGroupPanel"").OwnerPanelObject };
if (entry(""_parameterSetPanel"").CanDrop(groups)) entry(""_parameterSetPanel"").DropObject(groups);
foreach (TreeNode n in entry(""_parameterSetPanel"").Nodes) Console.WriteLine(""set holds: "" + n.Text);
change();
show(""changed"");
recall();
show(""recalled"");
change();
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
show(""reopened"");
recall();
show(""recalled after reopen"");
", home);

            Assert.Contains("set holds: Group 1: \"Group\"\nset holds: RC Group 1: \"RC Group\"\n", output);
            Assert.Contains("changed: group -20 True members -20 -30\nchanged: Hall A [1][2] room 1,1 volume -12\nchanged: Hall B [1][2] room 1,2 volume 0", output);
            Assert.Contains("recalled: group -4 False members -4 -14\nrecalled: Hall A [1,2] room 1,1 volume -3\nrecalled: Hall B [1,2] room 1,2 volume 0", output);
            Assert.Contains("reopened: group -20 True members -20 -30\nreopened: Hall A [1][2] room 1,1 volume -12", output);
            Assert.Contains("recalled after reopen: group -4 False members -4 -14\nrecalled after reopen: Hall A [1,2] room 1,1 volume -3\nrecalled after reopen: Hall B [1,2] room 1,2 volume 0", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// 3.6: Edit > Copy Parameters on a gain block and Paste Parameters on another gain give it
        /// the values the first had when copied (not its label); the command is off for a block
        /// of another type.
        /// </summary>
        [Fact]
        public void PastedParametersAreThoseOfTheCopyOnABlockOfTheSameType()
        {
            string output = GraphTests.Run(Designer.NewHome(), @"
var lobby = AddBlock(""Gain"", 100, 100);
var stage = AddBlock(""Gain"", 300, 100);
var comp = AddBlock(""Compressor"", 500, 100);
form.ChangeCurrentView(dsp);
lobby.LabelString = ""Lobby"";
stage.LabelString = ""Stage"";
lobby.GetProperty(""level"").SetValue(-6.0);
lobby.GetProperty(""mute"").SetValue(true);
dsp.Selection.Select(lobby);
form.OnEditCopyParameters(null, EventArgs.Empty);
lobby.GetProperty(""level"").SetValue(-9.0);
dsp.Selection.Select(comp);
Console.WriteLine(""paste on compressor: "" + form.FindMenuItem(IDEForm.CommandType.EDIT_PASTE_PARAMETERS).Enabled);
dsp.Selection.Select(stage);
Console.WriteLine(""paste on gain: "" + form.FindMenuItem(IDEForm.CommandType.EDIT_PASTE_PARAMETERS).Enabled);
form.OnEditPasteParameters(null, EventArgs.Empty);
Console.WriteLine(""pasted: "" + stage.LabelString + "" "" + stage.GetProperty(""level"").GetValue() + "" "" + stage.GetProperty(""mute"").GetValue());
");

            Assert.Contains("paste on compressor: False", output);
            Assert.Contains("paste on gain: True", output);
            Assert.Contains("pasted: Stage -6 True", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// 3.13: a label set while label propagation is off goes along the links when mass
        /// propagation is enabled (Tools menu) and the direction box is set to all downstream
        /// signals; View > Show Labels on Single Channel Blocks shows and hides the port labels
        /// of a one-channel gain.
        /// </summary>
        [Fact]
        public void MassPropagationCarriesEarlierLabelsAndSingleChannelLabelsShowOnRequest()
        {
            string output = GraphTests.Run(Designer.NewHome(), @"
Func<string, string, MenuItem> item = (menu, text) => form.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text.Replace(""&"", """") == menu).MenuItems.Cast<MenuItem>().First(m => m.Text.Replace(""&"", """") == text);
Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
var closer = new Timer { Interval = 500 };
closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f != form && f.Modal) { Console.WriteLine(""dialog: "" + f.Text); f.Close(); } };
closer.Start();
var first = AddBlock(""VariablePEQ"", 100, 100);
var second = AddBlock(""VariablePEQ"", 300, 100);
var third = AddBlock(""VariablePEQ"", 500, 100);
var gain = AddBlock(""Gain"", 100, 300);
form.ChangeCurrentView(dsp);
Drag(dsp, first.GetRightPort(0).Center, second.GetLeftPort(0).Center);
Drag(dsp, second.GetRightPort(0).Center, third.GetLeftPort(0).Center);
Action<string> labels = when => Console.WriteLine(when + "": "" + string.Join("","", new[] { first, second, third }.Select(n => n[""label1""] + ""/"" + n.GetRightPort(0).Label?.Text)));
first[""label1""] = ""Podium"";
labels(""propagation off"");
item(""Tools"", ""Enable Mass Propagation"").PerformClick();
all(form).OfType<ComboBox>().First(c => c.Items.Contains(""Labels: Off"")).SelectedItem = ""Labels: All Downstream"";
labels(""mass propagation"");
Action<string> shown = when => Console.WriteLine(when + "": "" + gain.GetLeftPort(0).Label?.Visible + "" "" + gain.GetRightPort(0).Label?.Visible);
shown(""gain labels"");
item(""View"", ""Show Labels on Single Channel Blocks"").PerformClick();
shown(""shown"");
item(""View"", ""Show Labels on Single Channel Blocks"").PerformClick();
shown(""hidden"");
");

            Assert.Contains("propagation off: Podium/Podium,/,/", output);
            Assert.Contains("mass propagation: Podium/Podium,Podium/Podium,Podium/Podium", output);
            Assert.Contains("shown: True True", output);
            Assert.Contains("hidden: False False", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A parameter set of the older kind (AppProject.PSETS) holding a gain outside any
        /// processor, listed first, a gain inside one and a group: the saved set keeps the inner
        /// gain, and clearing the set removes all three.
        /// </summary>
        [Fact]
        public void OlderParameterSetSavesEveryBlockAndClearsWithItsGroup()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + @"
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
form.SelectDSPTab(esp);
var dsp = form.CurrentView;
Func<NetworkNode, AbstractNode> gain = parent => { var n = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Gain).FullName, 0), parent); (parent == null ? form.ProjectView : dsp).AddGoObject(n); return n; };
Norvivex.Creator.Groups.Group group;
AbstractNode zone, loose;
Norvivex.Creator.ParameterSets.ParameterSet pset;
int tries = 0;
do {
    group = AppProject.Instance.GROUPS.NewGroup(0);
    zone = gain(esp);
    loose = gain(null);
    group.GroupBaseNode = zone;
    pset = new Norvivex.Creator.ParameterSets.ParameterSet(1);
    pset.AddNode(zone);
    pset.AddNode(loose);
    pset.OnDropObject(null, null, group);
} while (pset.GetLinkOwners()[0] != loose && ++tries < 100);
AppProject.Instance.PSETS[0] = pset;
Console.WriteLine(""outside block first: "" + (pset.GetLinkOwners()[0] == loose));
var text = new StringWriter();
pset.Serialize(new CreatorSerializer(new System.Xml.XmlTextWriter(text)));
Console.WriteLine(""saved inner gain: "" + text.ToString().Contains(""<node TargetID=\"""" + zone.PartID + ""\""""));
AppProject.Instance.RemovePset(0);
Console.WriteLine(""after clear: "" + pset.Count);
", home);

            Assert.Contains("outside block first: True", output);
            Assert.Contains("saved inner gain: True", output);
            Assert.Contains("after clear: 0", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A stored preset whose first processor ID no longer resolves loads its name and the
        /// processor that does (its node and its PartID entry).
        /// </summary>
        [Fact]
        public void PresetWithAnUnknownProcessorLoadsTheOthers()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + @"
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
var serializer = new CreatorSerializer(""<preset name='Evening' index='1'><snap><ESPNode TargetID='9999' RecallAbleData=''><node TargetID='9998' SnapData=''/></ESPNode>"" +
    ""<ESPNode TargetID='"" + esp.PartID + ""' RecallAbleData=''></ESPNode></snap></preset>"", CreatorSerializer.Protocol.XML);
((System.Xml.XmlTextReader)serializer.Reader).MoveToContent();
var preset = new Norvivex.Creator.Presets.Preset();
preset.Serialize(serializer);
Console.WriteLine(""loaded: "" + preset.Name + "", "" + preset.Count + "" entries"");
var duplo = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Duplo).FullName, 0), null);
form.ProjectView.AddGoObject(duplo);
var older = new CreatorSerializer(""<r><o refid='7'/><snap><DUPLOnode refid='7'>wall</DUPLOnode></snap></r>"", CreatorSerializer.Protocol.XML);
var reader = (System.Xml.XmlTextReader)older.Reader;
reader.MoveToContent();
reader.Read();
older.DeserializeObject(duplo);
reader.Read();
var olderPreset = new Norvivex.Creator.Presets.Preset();
olderPreset.LoadSnap(older);
Console.WriteLine(""older wall controller: "" + olderPreset.GetSingleNodeXml(duplo));
", home);

            Assert.Contains("loaded: Evening, 2 entries", output);
            Assert.Contains("older wall controller: wall", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A preset stored with two processors holds a block of each; a block deleted from one
        /// processor is taken out of that processor's netlist in the preset, and the other
        /// processor's block stays.
        /// </summary>
        [Fact]
        public void PresetDropsADeletedBlockFromItsOwnProcessorOnly()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + @"
var first = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(first);
var second = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(second);
Func<ESP, AbstractNode> gain = parent => { form.SelectDSPTab(parent); var n = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Gain).FullName, 0), parent); form.CurrentView.AddGoObject(n); return n; };
var deleted = gain(first);
var kept = gain(second);
AppProject.Instance.StorePreset(0);
var preset = AppProject.Instance.GetPreset(0);
Func<ESP, AbstractNode, bool> stored = (esp, n) => preset.SerializeForNetList(SerializationProtocol.Device, esp).Contains("":{"" + n.NodeID + ""="");
Console.WriteLine(""stored: "" + stored(first, deleted) + "" "" + stored(second, kept));
form.SelectDSPTab(first);
form.CurrentView.Selection.Select(deleted);
form.CurrentView.EditDelete();
Console.WriteLine(""after delete: "" + stored(first, deleted) + "" "" + stored(second, kept));
", home);

            Assert.Contains("stored: True True", output);
            Assert.Contains("after delete: False True", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
