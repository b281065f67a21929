using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// Blocks placed as a user places them, with the helpers of GraphTests: an EX-1280 dropped from
    /// the Device List on the project view, modules dropped from the Signal Processing tree on its
    /// graph and opened with a double click; a change made in the block's form is read back from
    /// the block, and again after the project is saved and opened.
    /// </summary>
    public class PlacedBlockTests
    {
        /// <summary>
        /// The steps after GraphTests' helpers: ex is the EX-1280 and view its graph; Place(text)
        /// drops the tree's entry on it and gives the new block; DoubleClick opens a block;
        /// Bound(node, tag) is the control of its form bound to a property; Reopen() saves the
        /// project, opens it again and finds ex and view anew; Block&lt;T&gt;() is the EX-1280's block
        /// of that class.
        /// </summary>
        static string Run(string steps)
        {
            string home = Designer.NewHome();
            return GraphTests.Run(home, @"
Drop(form.ProjectView, FindTree(form.NodeListPanel.TreeViewDeviceList.Nodes, ""EX-1280""));
var ex = form.GetAbstractNodes<Norvivex.Creator.Nodes.Devices.Ex1280>().First();
var view = ex.CompositeView;
Action Show = () => { view.Size = new Size(900, 600); form.ChangeCurrentView(view); };
Show();
Func<string, AbstractNode> Place = text => {
  var before = view.Document.Cast<GoObject>().OfType<AbstractNode>().ToList();
  Drop(view, FindTree(form.NodeListPanel.TreeViewSpList.Nodes, text));
  return view.Document.Cast<GoObject>().OfType<AbstractNode>().Except(before).FirstOrDefault(); };
Action<GraphView, AbstractNode> DoubleClick = (v, node) => Mouse(v, ""Down"", node.Center, 2);
Func<Control, IEnumerable<Control>> FindAll = null;
FindAll = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(FindAll(x)));
Func<AbstractNode, string, Control> Bound = (node, tag) => FindAll(node.NodeForm).First(c => tag.Equals(c.Tag));
Action<Control> Leave = c => typeof(Control).GetMethod(""OnLostFocus"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
Action Reopen = () => {
  form.DoFileSave(""" + Path.Combine(home, "blocks.cdp") + @""", false);
  form.OnFileNew(null, EventArgs.Empty);
  form.DoFileOpen(""" + Path.Combine(home, "blocks.cdp") + @""");
  ex = form.GetAbstractNodes<Norvivex.Creator.Nodes.Devices.Ex1280>().First();
  view = ex.CompositeView;
  Show(); };
" + steps);
        }

        /// <summary>
        /// The Device List's Inferno processors are of the Inferno platform (type 3): each takes the
        /// mixer, dynamic EQ, feedback suppressor, SmartBass and room combiner blocks that an
        /// ESP-00 (the ESP entry, type 0) refuses; a dropped auto mixer lands on the EX-1280.
        /// </summary>
        [Fact]
        public void InfernoProcessorsOfTheDeviceListTakeTheModulesAnEsp00Refuses()
        {
            string output = Run(@"
foreach (string entry in new[] { ""EX-12AEC"", ""EX-440C"" })
  Drop(form.ProjectView, FindTree(form.NodeListPanel.TreeViewDeviceList.Nodes, entry));
var canAdd = typeof(Norvivex.Creator.Views.ESPView).GetMethod(""CanAdd"", BindingFlags.NonPublic | BindingFlags.Instance);
foreach (var processor in form.GetAbstractNodes<ESP>())
  Console.WriteLine(processor.GetType().Name + "" "" + processor.TypeNumber + "" takes: "" + string.Join("","", new[] { typeof(AMM), typeof(DynamicEQ), typeof(FeedbackSuppression), typeof(SmartBass), typeof(GPRC) }
    .Where(t => (bool)canAdd.Invoke(processor.CompositeView, new object[] { t })).Select(t => t.Name)));
Console.WriteLine(""placed: "" + Place(""AMM"")?.LabelString);
");
            Assert.Contains("ESP 0 takes: \n", output);
            Assert.Contains("Ex1280 3 takes: AMM,DynamicEQ,FeedbackSuppression,SmartBass,GPRC\n", output);
            Assert.Contains("Ex12AEC 3 takes: AMM,DynamicEQ,FeedbackSuppression,SmartBass,GPRC\n", output);
            Assert.Contains("Ex440c 3 takes: AMM,DynamicEQ,FeedbackSuppression,SmartBass,GPRC\n", output);
            Assert.Contains("placed: AMM 1", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The dynamic EQ's window is WPF, which is not shown here: calibration turned on and off
        /// before the window was ever built is taken, and a double click builds the window on what
        /// it shows (its speakers, the block's speaker chosen). A calibration gain set on the block
        /// is in its netlist and kept through save and open.
        /// </summary>
        [Fact]
        public void DynamicEqOpensOnItsSpeakerAndKeepsItsSettings()
        {
            string output = Run(@"
var eq = (DynamicEQ)Place(""DynamicEQ"");
eq[""calibrationEnable""] = true;
eq[""calibrationEnable""] = false;
Console.WriteLine(""calibration off before the window: "" + eq[""calibrationEnable""]);
DoubleClick(view, eq);
Console.WriteLine(""window: "" + eq.NodeGui.GetType().Name);
Console.WriteLine(""speakers: "" + string.Join("","", eq.NodeViewModel.SpeakerList.Select(s => s.Name)) + "" chosen: "" + eq[""speakerName""]);
eq[""calibrationGain""] = -6.0;
Reopen();
var reopened = view.Document.Cast<GoObject>().OfType<DynamicEQ>().First();
Console.WriteLine(""reopened: "" + reopened[""speakerName""] + "" "" + reopened.SerializeNetList(reopened.Properties).Split('=')[1]);
");
            Assert.Contains("calibration off before the window: False", output);
            Assert.Contains("window: DynamicEQNodeWindow", output);
            Assert.Contains("speakers: Generic Subwoofer chosen: Generic Subwoofer", output);
            Assert.Contains("reopened: Generic Subwoofer DYNAMICEQ{F,-20.0,F,0.0,-6.0,0.0,F}", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The tone control and speaker EQ forms have a row for each setting: a value typed or a
        /// box ticked there reaches the block and its netlist line, and is kept through save and open.
        /// </summary>
        [Fact]
        public void EqFormsSetTheSettingsTheirNetlistsCarry()
        {
            string output = Run(@"
var tone = Place(""ToneCEQ"");
DoubleClick(view, tone);
var low = Bound(tone, ""low"");
low.Text = ""-3"";
Leave(low);
((CheckBox)Bound(tone, ""bypassMid"")).Checked = true;
var speaker = Place(""SpeakerEQ"");
DoubleClick(view, speaker);
((CheckBox)Bound(speaker, ""bypassAll"")).Checked = true;
foreach (var block in new[] { tone, speaker }) Console.WriteLine(block.NodeForm.GetType().Name + "": "" + block.SerializeNetList(block.Properties).Split('=')[1]);
Reopen();
var reopened = view.Document.Cast<GoObject>().OfType<ToneCEQ>().First();
Console.WriteLine(""reopened: "" + reopened.SerializeNetList(reopened.Properties).Split('=')[1] + "" speaker bypass "" + view.Document.Cast<GoObject>().OfType<SpeakerEQ>().First()[""bypassAll""]);
");
            Assert.Contains("ToneCEQForm: TONECTLEQ{-3.0,F,0.0,O,0.0,F}", output);
            Assert.Contains("SpeakerEQForm: SPEAKEREQ{1,0}", output);
            Assert.Contains("reopened: TONECTLEQ{-3.0,F,0.0,O,0.0,F} speaker bypass True", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The controls of the forms that changed nothing reach their blocks: a source selector
        /// dropped with four channels (the count asked as it is dropped) chooses, renames and
        /// reorders its channels; the logic input and output blocks name their ports in the label
        /// boxes their forms show; the wall control (dropped on the project view) takes its ID and
        /// lock, and its netlist sends a selector label holding a comma as one label. The serial blocks have their 32 controls. All of it is kept through save and open.
        /// </summary>
        [Fact]
        public void SelectorLogicAndWallControlFormsChangeTheirBlocks()
        {
            string output = Run(@"
var timer = new Timer { Interval = 200 };
timer.Tick += (s, e) => { foreach (var f in Application.OpenForms.OfType<Norvivex.Creator.Forms.PortCountRequest>().ToList()) { f.InputCount = 4; f.DialogResult = DialogResult.OK; } };
timer.Start();
var selector = Place(""SSelector"");
timer.Stop();
DoubleClick(view, selector);
((ComboBox)FindAll(selector.NodeForm).First(c => c.Name == ""comboBox"")).SelectedIndex = 2;
var list = (ListView)FindAll(selector.NodeForm).First(c => c.Name == ""listView"");
typeof(ListView).GetMethod(""OnAfterLabelEdit"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new LabelEditEventArgs(1, ""Lectern"") });
list.Items[1].Selected = true;
((Button)FindAll(selector.NodeForm).First(c => c.Name == ""buttonUp"")).PerformClick();
Console.WriteLine(""selector: "" + selector.GetLeftPorts().Length + "" inputs, selected "" + selector[""selector""] + "", names "" + selector[""inLchName1""] + ""/"" + selector[""inLchName2""]);
var gpi = Place(""VirtualGPI"");
DoubleClick(view, gpi);
var trigger = FindAll(gpi.NodeForm).First(c => c.Name == ""triggerLabel1"");
trigger.Text = ""Fire"";
Leave(trigger);
Console.WriteLine(""gpi label shown: "" + trigger.Visible);
var gpo = Place(""VirtualGPO"");
DoubleClick(view, gpo);
var action = Bound(gpo, ""actionLabel1"");
action.Text = ""Horn"";
Leave(action);
form.ChangeCurrentView(form.ProjectView);
Drop(form.ProjectView, FindTree(form.NodeListPanel.TreeViewDeviceList.Nodes, ""Wall Control""));
var wall = form.GetAbstractNodes<Technic>().First();
DoubleClick(form.ProjectView, wall);
var id = Bound(wall, ""technicID"");
id.Text = ""5"";
Leave(id);
((CheckBox)Bound(wall, ""lock"")).Checked = true;
wall.SetSelectorLabel(1, ""Lobby, East"");
wall.SetSelectorLabel(2, ""Hall"");
Console.WriteLine(""wall netlist: "" + wall.SerializeNetList(wall.Properties));
Func<string, int> Controls = name => ((SerialNode)AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes."" + name, 0), ex)).ControlCount;
Console.WriteLine(""serial controls: "" + Controls(""Serialin"") + "" in, "" + Controls(""Serialout"") + "" out"");
Reopen();
selector = view.Document.Cast<GoObject>().OfType<SSelector>().First();
wall = form.GetAbstractNodes<Technic>().First();
Console.WriteLine(""reopened: selected "" + selector[""selector""] + "" of "" + selector[""channelCount""] + "", names "" + selector[""inLchName1""] + ""/"" + selector[""inLchName2""]
  + "", gpi "" + view.Document.Cast<GoObject>().OfType<Norvivex.Creator.Nodes.Logic.VirtualGPI>().First()[""label1""]
  + "", gpo "" + view.Document.Cast<GoObject>().OfType<Norvivex.Creator.Nodes.Logic.VirtualGPO>().First()[""actionLabel1""]
  + "", wall control "" + wall[""technicID""] + "" locked "" + wall[""lock""]);
");
            Assert.Contains("selector: 4 inputs, selected 3, names Lectern/\n", output);
            Assert.Contains("gpi label shown: True", output);
            Assert.Contains(":{\"Lobby, East\",\"Hall\",\"\",", output);
            Assert.Contains("serial controls: 32 in, 32 out", output);
            Assert.Contains("reopened: selected 3 of 4, names Lectern/, gpi Fire, gpo Horn, wall control 5 locked True", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A PowerShare-X amplifier (made as a scan makes it) has its alarm / fault panel: from the
        /// amplifier's menu, its form switches on a pilot tone generator, sets a voltage alarm's
        /// threshold and copies channel 1 to channel 3. The Device List's amplifier opens its Auto
        /// Standby form from its property dialog, and the signal present time set there is kept.
        /// </summary>
        [Fact]
        public void AmplifierAlarmPanelAndAutoStandbyFormsSetTheirAmplifiers()
        {
            string output = Run(@"
var psx = form.CreateGonzo(7);
form.ProjectView.AddGoObject(psx);
form.ProjectView.Selection.Select(psx);
psx.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == ""Alarm / Fault Panel"").PerformClick();
var alarms = psx.alarmSetupDetail;
((Button)Bound(alarms, ""pilotToneEnableGenerator1"")).PerformClick();
((NumericUpDown)Bound(alarms, ""ptVolHighThreshold1"")).Value = 40;
((CheckBox)Bound(alarms, ""ptVolAlarmActive1"")).Checked = true;
((CheckBox)Bound(alarms, ""settingsCopy3"")).Checked = true;
Console.WriteLine(""generator 1: "" + alarms[""pilotToneEnableGenerator1""] + "" "" + Bound(alarms, ""pilotToneEnableGenerator1"").Text + "", channel 3: "" + alarms[""ptVolHighThreshold3""] + "" "" + alarms[""ptVolAlarmActive3""] + "" "" + alarms[""pilotToneEnableGenerator3""]);
Console.WriteLine(""netlist: "" + alarms.SerializeNetList(alarms.Properties).Split('=')[1]);
form.ChangeCurrentView(form.ProjectView);
Drop(form.ProjectView, FindTree(form.NodeListPanel.TreeViewDeviceList.Nodes, ""Amplifier""));
var amp = form.GetAbstractNodes<Gonzo>().First(g => !g.IsPowerShareX);
var timer = new Timer { Interval = 300 };
timer.Tick += (s, e) => {
  var dialog = Application.OpenForms.OfType<Norvivex.Creator.Views.GonzoPropertyDialog>().FirstOrDefault(f => f.Visible);
  if (dialog == null) return;
  timer.Stop();
  ((Button)FindAll(dialog).First(c => c.Name == ""setupAutoStandby"")).PerformClick();
  var standby = Application.OpenForms.OfType<Norvivex.Creator.Forms.AutoStandbyForm>().First();
  ((NumericUpDown)FindAll(standby).First(c => ""autoStandbyDebounce"".Equals(c.Tag))).Value = 2.5m;
  Console.WriteLine(""signal present time: "" + amp[""autoStandbyDebounce""]);
  dialog.Close(); };
timer.Start();
amp.SetProperties();
Reopen();
alarms = form.GetAbstractNodes<Gonzo>().First(g => g.IsPowerShareX).CompositeView.Document.Cast<GoObject>().OfType<PSXAlarmSetupDetail>().First();
Console.WriteLine(""reopened: "" + alarms[""ptVolHighThreshold1""] + "" "" + alarms[""settingsCopy3""] + "", signal present time "" + form.GetAbstractNodes<Gonzo>().First(g => !g.IsPowerShareX)[""autoStandbyDebounce""]);
");
            Assert.Contains("generator 1: True On, channel 3: 40 True True", output);
            Assert.Contains("netlist: AlarmFault{F,O,F,O}:{O,20000.0,2.0,O,20000.0,40.0,0.0,0.0,O,", output);
            Assert.Contains("signal present time: 2.5", output);
            Assert.Contains("reopened: 40 True, signal present time 2.5", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The Device List's amplifier, its property dialog opened from its menu (Properties...):
        /// its lock digits are editable only once Panel Lock is ticked; the lock and a digit set
        /// there are kept through save and open.
        /// </summary>
        [Fact]
        public void AmplifierPanelLockIsSetInItsPropertyDialogAndKept()
        {
            string output = Run(@"
form.ChangeCurrentView(form.ProjectView);
Drop(form.ProjectView, FindTree(form.NodeListPanel.TreeViewDeviceList.Nodes, ""Amplifier""));
var amp = form.GetAbstractNodes<Gonzo>().First();
Func<Control, string, Control> Tagged = (parent, tag) => FindAll(parent).First(c => tag.Equals(c.Tag));
var timer = new Timer { Interval = 300 };
timer.Tick += (s, e) => {
  var dialog = Application.OpenForms.OfType<Norvivex.Creator.Views.GonzoPropertyDialog>().FirstOrDefault(f => f.Visible);
  if (dialog == null) return;
  timer.Stop();
  Console.WriteLine(""digits editable: "" + Tagged(dialog, ""lockDigit1"").Enabled);
  ((CheckBox)Tagged(dialog, ""panelLockEnabled"")).Checked = true;
  Console.WriteLine(""locked, digits editable: "" + Tagged(dialog, ""lockDigit1"").Enabled);
  ((NumericUpDown)Tagged(dialog, ""lockDigit1"")).Value = 7;
  dialog.Close(); };
timer.Start();
form.ProjectView.Selection.Select(amp);
amp.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == ""Properties..."").PerformClick();
Reopen();
amp = form.GetAbstractNodes<Gonzo>().First();
Console.WriteLine(""reopened: lock "" + amp[""panelLockEnabled""] + "", digit 1 "" + amp[""lockDigit1""] + "" read-only "" + amp.GetProperty(""lockDigit1"").ReadOnly);
");
            Assert.Contains("digits editable: False\nlocked, digits editable: True", output);
            Assert.Contains("reopened: lock True, digit 1 7 read-only False", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A logic block dropped on the EX-1280 has one input and one output port; its Control
        /// Count set to 3 in the property panel gives it three outputs, kept through save and open.
        /// </summary>
        [Fact]
        public void LogicBlockTakesItsControlCountFromThePropertyPanel()
        {
            string output = Run(@"
var logic = Place(""LogicNode"");
view.Selection.Select(logic);
Func<GridItem, IEnumerable<GridItem>> Rows = null;
Rows = r => r.GridItems.Cast<GridItem>().SelectMany(x => new[] { x }.Concat(Rows(x)));
GridItem root = form.PropertyPanel.Grid.SelectedGridItem;
while (root.Parent != null) root = root.Parent;
var row = Rows(root).First(r => r.Label == ""Control Count"");
string error = null;
row.GetType().GetMethod(""SetValue"", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(row, new object[] { ""3"", error });
Func<AbstractNode, string> Ports = n => n[""controlCount""] + "" controls, ports "" + n.GetTopPorts().Length + ""/"" + n.GetBottomPorts().Length;
Console.WriteLine(""logic: "" + Ports(logic));
Reopen();
Console.WriteLine(""reopened: "" + Ports(view.Document.Cast<GoObject>().OfType<Norvivex.Creator.Nodes.Logic.LogicNode>().First()));
");
            Assert.Contains("logic: 3 controls, ports 1/3", output);
            Assert.Contains("reopened: 3 controls, ports 1/3", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
