/*
 * Scripts run in the designer's process to exercise its docking panels and panel objects, each
 * from a fresh home folder and a new project that already contains default groups and a parameter
 * set. Helpers gives reflection access to the main window's private fields and a recursive tree
 * dump. Dialogs adds Answer, which polls the open forms every 200 ms and acts once on the first
 * form whose type name matches, along with gain-block creation and a lookup of an open form. An
 * Answer must be created before the call that opens a modal dialog, because that call blocks the
 * script until the dialog closes. Most tests change an object, save, start a new file, reopen and
 * print the state again. Every test also requires that no "Exception" text was printed.
 */
using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's docking panels and panel objects (groups, parameter sets, timers, RC
    /// groups, panel lists, custom control panels), run in the designer's process (see Designer.Run).
    /// </summary>
    public class PanelTests
    {
        /// <summary>Script lines: a private field of the main window, and a dump of a tree.</summary>
        const string Helpers = @"
using System.Windows.Forms;
using System.Reflection;
Func<string, object> field = name => typeof(IDEForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
Action<TreeNode, string> dump = null;
dump = (n, indent) => { Console.WriteLine(indent + n.Text); foreach (TreeNode c in n.Nodes) dump(c, indent + ""  ""); };
";

        /// <summary>
        /// Script lines: Answer(form type, action) acts on the dialog of that type when it opens (a
        /// modal dialog blocks the script), and gain(label, level) adds a gain block to the project.
        /// </summary>
        const string Dialogs = @"
using System.Linq;
class Answer
{
    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
    string typeName;
    Action<Form> act;
    public Answer(string typeName, Action<Form> act) { this.typeName = typeName; this.act = act; timer.Tick += OnTick; timer.Start(); }
    void OnTick(object s, EventArgs e) { foreach (Form f in Application.OpenForms) if (f.GetType().Name == typeName) { timer.Stop(); Console.WriteLine(""answered: "" + f.Text); act(f); return; } }
}
var gainInfo = form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Gain).FullName, 0);
Func<string, double, AbstractNode> gain = (label, level) => { var g = AbstractNode.CreateInstance(gainInfo, null); g.LabelString = label; g.GetProperty(""level"").SetValue(level); form.ProjectView.AddGoObject(g); return g; };
Func<string, Form> openForm = typeName => Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == typeName);
";

        [Fact]
        public void DockingPanelsShowTheProjectAndTheSelectedBlocksProperties()
        {
            string home = Designer.NewHome();
            // The walk climbs from the selected grid row up to its root, then follows each first
            // child until it reaches a Property row. Here that row is Label. Its non-public
            // SetValue is invoked through reflection, as if the user had typed "Stage mic", and
            // the block's label must follow.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + @"
var block = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0), null);
block.LabelString = ""Lobby mic"";
form.ProjectView.AddGoObject(block);
form.ProjectView.Selection.Select(block);
var grid = form.PropertyPanel.Grid;
Console.WriteLine(""grid shows: "" + grid.SelectedObject);
GridItem item = grid.SelectedGridItem;
while (item.Parent != null) item = item.Parent;
while (item.GridItemType != GridItemType.Property) item = item.GridItems[0];
Console.WriteLine(""grid row: "" + item.Label + "" = "" + item.Value);
string error = null;
item.GetType().GetMethod(""SetValue"", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(item, new object[] { ""Stage mic"", error });
Console.WriteLine(""block label: "" + block.LabelString);
dump(((Norvivex.Creator.Views.ProjectDirectoryPanel)field(""_projectDirectoryPanel"")).GetProjectDirectory(), ""dir: "");
foreach (TreeNode n in ((Norvivex.Creator.Views.NodeListPanel)field(""_nodeListPanel"")).TreeViewDeviceList.Nodes) dump(n, ""list: "");
", home);

            Assert.Contains("grid shows: Lobby mic", output);
            Assert.Contains("grid row: Label = Lobby mic", output);
            Assert.Contains("block label: Stage mic", output);
            // Beside the renamed block, the directory must show the project's default Group 16 and
            // Parameter Set 1, and the node list must show an ESP section.
            Assert.Contains("dir:     Line Input: \"Stage mic\"", output);
            Assert.Contains("dir:     Group 16: \"Group\"", output);
            Assert.Contains("dir:     Parameter Set 1: \"Parameter Set\"", output);
            Assert.Contains("list:   ESP", output);
            Assert.DoesNotContain("Exception", output);
        }
    
        /// <summary>A processor added while the Devices tab shows puts Timers once under All.</summary>
        [Fact]
        public void ProcessorAddedOnTheDevicesTabShowsTimersOnceUnderAll()
        {
            // Setting SelectedTab through the private tabControl field is followed by a direct
            // call to OnSelectedTabPageChanged, so the panel rebuilds its tree for each tab. An
            // ESP added while Devices shows must leave exactly one Timers section once All is
            // shown.
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Helpers + @"
var dir = (Norvivex.Creator.Views.ProjectDirectoryPanel)field(""_projectDirectoryPanel"");
Func<string, object> member = name => typeof(Norvivex.Creator.Views.ProjectDirectoryPanel).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dir);
Action<string> show = name => {
    ((TabControl)member(""tabControl"")).SelectedTab = (TabPage)member(name);
    typeof(Norvivex.Creator.Views.ProjectDirectoryPanel).GetMethod(""OnSelectedTabPageChanged"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dir, new object[] { null, EventArgs.Empty }); };
show(""_tabPageDevices"");
form.ProjectView.AddGoObject(form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0));
show(""_tabPageAll"");
Console.WriteLine(""sections: "" + string.Join("","", dir.GetProjectDirectory().Nodes.Cast<TreeNode>().Select(n => n.Text)));
", home);

            Assert.Contains("sections: Devices,Parameter Sets,PSet Lists,Groups,Timers", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void GroupGetsMembersTypeLevelAndNameAndKeepsThemInTheFile()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "zones.cdp");
            // Choosing "Level" in the group dialog gives GroupingType Fader. A fader value of -600
            // lowers both members by 6, so 0 and -10 become -6 and -16. Setting the group's Level
            // row to -8 then gives -8 and -18, keeping the members 10 apart.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + Dialogs + @"
var zoneA = gain(""Zone A"", 0);
var zoneB = gain(""Zone B"", -10);
Func<Norvivex.Creator.Tree.GroupTreeNode> entry = () => (Norvivex.Creator.Tree.GroupTreeNode)((TreeView)((Form)field(""_groupPanel"")).Controls[0]).Nodes[0];
var blocks = new Norvivex.Creator.General.ICreatorObject[] { zoneA, zoneB };
new Answer(""GroupPropertySettingDialog"", f => { f.Controls[0].Controls.OfType<RadioButton>().First(r => r.Text == ""Level"").Checked = true; f.AcceptButton.PerformClick(); });
if (entry().CanDrop(blocks)) entry().DropObject(blocks);
Console.WriteLine(""type: "" + entry().OwnerGroup.GroupingType);
new Answer(""LabelSettingDialog"", f => { ((Norvivex.Creator.Views.LabelSettingDialog)f).Label = ""Zones""; f.AcceptButton.PerformClick(); });
entry().OnKeyDown(new KeyEventArgs(Keys.F2));
entry().DoubleClick();
var fader = openForm(""GroupMasterFader"");
((TrackBar)fader.GetType().GetField(""trackBarLevel"", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fader)).Value = -600;
fader.Close();
Console.WriteLine(""levels: "" + zoneA.GetProperty(""level"").GetValue() + "" "" + zoneB.GetProperty(""level"").GetValue());
var groupTree = entry().TreeView;
typeof(TreeView).GetMethod(""OnAfterSelect"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(groupTree, new object[] { new TreeViewEventArgs(entry(), TreeViewAction.ByMouse) });
var grid = form.PropertyPanel.Grid;
GridItem row = grid.SelectedGridItem;
while (row.Parent != null) row = row.Parent;
foreach (GridItem r in row.GridItems[0].GridItems) Console.WriteLine(""grid row: "" + r.Label + "" = "" + r.Value);
row = row.GridItems[0].GridItems.Cast<GridItem>().First(r => r.Label == ""Level"");
string error = null;
row.GetType().GetMethod(""SetValue"", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(row, new object[] { ""-8"", error });
Console.WriteLine(""levels from grid: "" + zoneA.GetProperty(""level"").GetValue() + "" "" + zoneB.GetProperty(""level"").GetValue());
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""reopened: "" + entry().Text + "" "" + entry().OwnerGroup.GroupingType + "" "" + entry().OwnerGroup.GetProperty(""level"").GetValue());
foreach (AbstractNode m in entry().OwnerGroup.GetRemoteOwners()) Console.WriteLine(""member: "" + m.LabelString + "" "" + m.GetProperty(""level"").GetValue());
entry().OwnerGroup.ShowSelectDialog();
var members = openForm(""GroupSelectDialog"");
members.Controls.OfType<CheckedListBox>().First().SetItemChecked(0, false);
members.Controls.OfType<Button>().First(b => b.Text == ""Apply"").PerformClick();
members.Close();
Console.WriteLine(""members left: "" + string.Join("","", entry().OwnerGroup.GetRemoteOwners().Select(m => m.LabelString)));
new Answer(""MessageBoxForm"", f => f.DialogResult = DialogResult.OK);
entry().OnKeyDown(new KeyEventArgs(Keys.Delete));
Console.WriteLine(""cleared: "" + entry().OwnerGroup.GetRemoteOwners().Length + "" "" + entry().OwnerGroup.GroupingType);
new Answer(""MessageBoxForm"", f => f.DialogResult = DialogResult.OK);
typeof(Norvivex.Creator.Tree.GroupTreeNode).GetMethod(""OnDelete"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(entry(), new object[] { null, EventArgs.Empty });
Console.WriteLine(""after delete: "" + form.ProjectGroups.Count + "" first "" + entry().Text);
var gains = form.GetAbstractNodes<Gain>().ToArray();
foreach (var g in gains) { new Answer(""GroupPropertySettingDialog"", f => f.CancelButton.PerformClick()); entry().DropObject(new Norvivex.Creator.General.ICreatorObject[] { g }); }
Console.WriteLine(""untyped group: "" + entry().OwnerGroup.GroupingType + "" "" + string.Join("" "", gains.Select(g => g.LabelString + "" "" + g.NodeID)));
", home);

            Assert.Contains("type: Fader", output);
            Assert.Contains("levels: -6 -16", output);
            Assert.Contains("grid row: Group Type = Fader", output);
            Assert.Contains("grid row: Level = -6", output);
            Assert.Contains("levels from grid: -8 -18", output);
            Assert.Contains("reopened: Group 1: \"Zones\" Fader -8", output);
            Assert.Contains("member: Zone A -8", output);
            Assert.Contains("member: Zone B -18", output);
            Assert.Contains("members left: Zone B", output);
            Assert.Contains("cleared: 0 None", output);
            Assert.Contains("after delete: 15 first Group 2: \"Group\"", output);
            // A member of a group without a type keeps its own label and node ID.
            Assert.Contains("untyped group: None Zone A 000001 Zone B 000002", output);
            Assert.DoesNotContain("Exception", output);
        }
    
        [Fact]
        public void ParameterSetStoresBlockValuesAndRecallsThemAfterReopen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "scenes.cdp");
            // Recall after changing the levels to -20 and -30 must restore 0 and -10. Ctrl+C and
            // Ctrl+V copy the set into the second entry, and recalling that entry must also
            // restore Zone A to 0.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + Dialogs + @"
var zoneA = gain(""Zone A"", 0);
var zoneB = gain(""Zone B"", -10);
Func<Norvivex.Creator.Tree.ParameterSetTreeNode> entry = () => (Norvivex.Creator.Tree.ParameterSetTreeNode)((TreeView)((Form)field(""_parameterSetPanel"")).Controls[0]).Nodes[0];
Action recall = () => typeof(Norvivex.Creator.Tree.ParameterSetTreeNode).GetMethod(""OnRecall"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(entry(), new object[] { null, EventArgs.Empty });
var blocks = new Norvivex.Creator.General.ICreatorObject[] { zoneA, zoneB };
if (entry().CanDrop(blocks)) entry().DropObject(blocks);
zoneA.GetProperty(""level"").SetValue(-20.0);
zoneB.GetProperty(""level"").SetValue(-30.0);
recall();
Console.WriteLine(""recalled: "" + zoneA.GetProperty(""level"").GetValue() + "" "" + zoneB.GetProperty(""level"").GetValue());
var second = (Norvivex.Creator.Tree.ParameterSetTreeNode)entry().TreeView.Nodes[1];
entry().OnKeyDown(new KeyEventArgs(Keys.Control | Keys.C));
second.OnKeyDown(new KeyEventArgs(Keys.Control | Keys.V));
zoneA.GetProperty(""level"").SetValue(-20.0);
typeof(Norvivex.Creator.Tree.ParameterSetTreeNode).GetMethod(""OnRecall"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(second, new object[] { null, EventArgs.Empty });
Console.WriteLine(""pasted set recalled: "" + zoneA.GetProperty(""level"").GetValue());
new Answer(""LabelSettingDialog"", f => { ((Norvivex.Creator.Views.LabelSettingDialog)f).Label = ""Evening""; f.AcceptButton.PerformClick(); });
entry().OnKeyDown(new KeyEventArgs(Keys.F2));
new Answer(""SelectPSetItemsDialog"", f => { var list = f.Controls.OfType<CheckedListBox>().First(); list.SetItemChecked(list.Items.IndexOf(""Zone A: Mute""), false); f.AcceptButton.PerformClick(); });
entry().DoubleClick();
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
dump(entry(), ""reopened: "");
foreach (var g in form.GetAbstractNodes<Gain>()) { g.GetProperty(""level"").SetValue(-40.0); g.GetProperty(""mute"").SetValue(true); }
recall();
foreach (var g in form.GetAbstractNodes<Gain>()) Console.WriteLine(""recalled after reopen: "" + g.LabelString + "" "" + g.GetProperty(""level"").GetValue() + "" "" + g.GetProperty(""mute"").GetValue());
new Answer(""MessageBoxForm"", f => f.DialogResult = DialogResult.OK);
entry().OnKeyDown(new KeyEventArgs(Keys.Delete));
Console.WriteLine(""cleared: "" + entry().OwnerParameterSet.GetRemoteProperties().Length + "" "" + entry().Nodes.Count);
", home);

            Assert.Contains("recalled: 0 -10", output);
            Assert.Contains("pasted set recalled: 0", output);
            Assert.Contains("reopened: Parameter Set 1: \"Evening\"", output);
            Assert.Contains("reopened:   Gain: \"Zone A\"\nreopened:     Level: \"0\"\n", output);
            Assert.Contains("reopened:   Gain: \"Zone B\"\nreopened:     Level: \"-10\"\nreopened:     Mute: \"False\"", output);
            Assert.Contains("recalled after reopen: Zone A 0 True", output);
            Assert.Contains("recalled after reopen: Zone B -10 False", output);
            Assert.Contains("cleared: 0 0", output);
            Assert.DoesNotContain("Exception", output);
        }
    
        [Fact]
        public void TimerGetsAParameterSetDateAndRepeatAndKeepsThemInTheFile()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "closing.cdp");
            // The set holds Zone A at -3 and is added to the timer. The dialog is closed with
            // Close rather than OK, and its weekly choices must still be kept. Hour "7" with "PM"
            // and minute index 30 give 19:30. DayOfWeekFlags starts at Sunday, so Monday and
            // Friday are positions 1 and 5.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + Dialogs + @"
var zoneA = gain(""Zone A"", -3);
var psEntry = (Norvivex.Creator.Tree.ParameterSetTreeNode)((TreeView)((Form)field(""_parameterSetPanel"")).Controls[0]).Nodes[0];
psEntry.DropObject(new Norvivex.Creator.General.ICreatorObject[] { zoneA });
Func<Norvivex.Creator.Tree.TimerTreeNode> entry = () => (Norvivex.Creator.Tree.TimerTreeNode)((TreeView)((Form)field(""_timerPanel"")).Controls[0]).Nodes[0];
psEntry.AddToTimer(entry().OwnerTimer);
dump(entry(), ""timer: "");
Func<Form, string, Control> ctl = (f, n) => (Control)f.GetType().GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
new Answer(""TimerSettingDialog"", f => { ((RadioButton)ctl(f, ""radioWeekly"")).Checked = true; ((CheckBox)ctl(f, ""checkBoxMon"")).Checked = true; ((CheckBox)ctl(f, ""checkBoxFri"")).Checked = true; ((ComboBox)ctl(f, ""comboBoxHour"")).SelectedItem = ""7""; ((ComboBox)ctl(f, ""comboBoxMin"")).SelectedIndex = 30; ((ComboBox)ctl(f, ""comboBoxAMPM"")).SelectedItem = ""PM""; f.Close(); });
entry().DoubleClick();
var rep = entry().OwnerTimer.TimerRepeat;
Console.WriteLine(""repeat: "" + rep.RepeatType + "" "" + rep.DateTime.ToString(""HH:mm"") + "" "" + string.Join("","", rep.DayOfWeekFlags));
new Answer(""LabelSettingDialog"", f => { ((Norvivex.Creator.Views.LabelSettingDialog)f).Label = ""Closing""; f.AcceptButton.PerformClick(); });
entry().OnKeyDown(new KeyEventArgs(Keys.F2));
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
dump(entry(), ""reopened: "");
rep = entry().OwnerTimer.TimerRepeat;
Console.WriteLine(""repeat: "" + rep.RepeatType + "" "" + rep.DateTime.ToString(""HH:mm"") + "" "" + string.Join("","", rep.DayOfWeekFlags));
foreach (var g in form.GetAbstractNodes<Gain>()) g.GetProperty(""level"").SetValue(-40.0);
typeof(Norvivex.Creator.Tree.TimerTreeNode).GetMethod(""OnRecall"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(entry(), new object[] { null, EventArgs.Empty });
foreach (var g in form.GetAbstractNodes<Gain>()) Console.WriteLine(""timer recalled: "" + g.GetProperty(""level"").GetValue());
new Answer(""MessageBoxForm"", f => f.DialogResult = DialogResult.OK);
entry().OnKeyDown(new KeyEventArgs(Keys.Delete));
dump(entry(), ""cleared: "");
", home);

            // Recall through the timer must bring the level from -40 back to -3. Delete must
            // remove the timer's parameter set entry but keep the renamed timer itself.
            Assert.Contains("timer:   Parameter Set 1: \"Parameter Set\"", output);
            Assert.Contains("reopened: Timer 1: \"Closing\"\nreopened:   Parameter Set 1: \"Parameter Set\"\nrepeat: Weekly 19:30 False,True,False,False,False,True,False", output);
            Assert.Contains("timer recalled: -3", output);
            Assert.Contains("cleared: Timer 1: \"Closing\"\n", output);
            Assert.DoesNotContain("cleared:   Parameter Set", output);
            Assert.DoesNotContain("Exception", output);
        }
    
        /// <summary>
        /// The timer date dialog (Timers.DateForm) opens on a schedule that holds no dates, and a
        /// weekly schedule with every day ticked dates each day at most a week ahead. Ticking every
        /// day shows a later weekday only when today is not Saturday, so the designer's clock is
        /// put in a zone where today is Friday or Sunday when it is Saturday here.
        /// </summary>
        [Fact]
        public void TimerDateDialogOpensAnEmptyScheduleAndDatesWeeklyDaysWithinAWeek()
        {
            string home = Designer.NewHome();
            // Etc/GMT+12 is twelve hours behind UTC and Etc/GMT-14 is fourteen hours ahead, since
            // the Etc names invert the sign. The first zone is used unless it is also Saturday
            // there. ClearCachedData drops the cached local zone so that later reads of the local
            // time can use the new TZ.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + Dialogs + @"
if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday) Environment.SetEnvironmentVariable(""TZ"", DateTime.UtcNow.AddHours(-12).DayOfWeek != DayOfWeek.Saturday ? ""Etc/GMT+12"" : ""Etc/GMT-14"");
TimeZoneInfo.ClearCachedData();
Func<Form, string, object> ctl = (f, n) => f.GetType().GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
var empty = new Norvivex.Creator.Timers.Timer(1);
empty.TimeRepeat = new Norvivex.Creator.Timers.TimeRepeat { Pattern = Norvivex.Creator.Timers.TRP.DAILY };
new Answer(""DateForm"", f => { Console.WriteLine(""daily shown: "" + ((RadioButton)ctl(f, ""dailyType"")).Checked); f.Close(); });
empty.ShowDateForm();
Console.WriteLine(""empty saved: "" + empty.TimeRepeat.Pattern + "" "" + empty.TimeRepeat.Count);
var weekly = new Norvivex.Creator.Timers.Timer(2);
new Answer(""DateForm"", f => { ((RadioButton)ctl(f, ""weeklyType"")).Checked = true; foreach (var day in new[] { ""sunday"", ""monday"", ""tuesday"", ""wednesday"", ""thursday"", ""friday"", ""saturday"" }) ((CheckBox)ctl(f, day)).Checked = true; f.Close(); });
weekly.ShowDateForm();
var dates = Enumerable.Range(0, weekly.TimeRepeat.Count).Select(i => weekly.TimeRepeat[i]).ToList();
Console.WriteLine(""weekdays: "" + string.Join("","", dates.Select(d => (int)d.DayOfWeek)));
Console.WriteLine(""days ahead: "" + string.Join("","", dates.Select(d => (d.Date - DateTime.Today).Days).OrderBy(n => n)));
", home);

            Assert.Contains("daily shown: True", output);
            Assert.Contains("empty saved: DAILY 1", output);
            Assert.Contains("weekdays: 0,1,2,3,4,5,6", output);
            Assert.Contains("days ahead: 1,2,3,4,5,6,7", output);
            Assert.DoesNotContain("Exception", output);
        }
    
        [Fact]
        public void PanelListTakesParameterSetsAndRecallsTheSelectedOneAfterReopen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "scenes.cdp");
            // OnAddPsets puts parameter sets 1 and 2 into the list. The items dialog then unchecks
            // entry 0 and checks entry 2, so the list holds sets 2 and 3. Selecting index 0 after
            // reopen picks set 2, whose stored level is -20.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + Dialogs + @"
var zoneA = gain(""Zone A"", -3);
Func<int, Norvivex.Creator.Tree.ParameterSetTreeNode> pset = i => (Norvivex.Creator.Tree.ParameterSetTreeNode)((TreeView)((Form)field(""_parameterSetPanel"")).Controls[0]).Nodes[i];
pset(0).DropObject(new Norvivex.Creator.General.ICreatorObject[] { zoneA });
zoneA.GetProperty(""level"").SetValue(-20.0);
pset(1).DropObject(new Norvivex.Creator.General.ICreatorObject[] { zoneA });
Func<Norvivex.Creator.Tree.PanelListTreeNode> entry = () => (Norvivex.Creator.Tree.PanelListTreeNode)((TreeView)((Form)field(""_panelListPanel"")).Controls[0]).Nodes[0];
typeof(Norvivex.Creator.Tree.PanelListTreeNode).GetMethod(""OnAddPsets"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(entry(), new object[] { null, EventArgs.Empty });
dump(entry(), ""list: "");
new Answer(""LabelSettingDialog"", f => { ((Norvivex.Creator.Views.LabelSettingDialog)f).Label = ""Scenes""; f.AcceptButton.PerformClick(); });
entry().OnKeyDown(new KeyEventArgs(Keys.F2));
new Answer(""SelectPSetItemsDialog"", f => { var list = f.Controls.OfType<CheckedListBox>().First(); list.SetItemChecked(0, false); list.SetItemChecked(2, true); f.AcceptButton.PerformClick(); });
entry().DoubleClick();
dump(entry(), ""chosen: "");
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
dump(entry(), ""reopened: "");
entry().OwnerPanelList.SetSelectedListIndex(0, false);
foreach (var g in form.GetAbstractNodes<Gain>()) Console.WriteLine(""selected: level "" + g.GetProperty(""level"").GetValue());
dump(entry(), ""selected: "");
", home);

            // The text after each dump, "Answer" and "selected", proves that no more child lines
            // follow the last listed set.
            Assert.Contains("list: Parameter Set List 1: \"Panel List\"\nlist:   Parameter Set 1: \"Parameter Set\"\nlist:   Parameter Set 2: \"Parameter Set\"\nAnswer", output);
            Assert.Contains("reopened: Parameter Set List 1: \"Scenes\"\nreopened:   Parameter Set 2: \"Parameter Set\"\nreopened:   Parameter Set 3: \"Parameter Set\"\nselected", output);
            Assert.Contains("selected: level -20", output);
            Assert.Contains("selected:   Selection: Param. Set 2: \"Parameter Set\"", output);
            Assert.DoesNotContain("Exception", output);
        }
    
        /// <summary>
        /// A CC-64 selecting among three parameter sets keeps the selected set when an earlier set
        /// is taken off its selector.
        /// </summary>
        [Fact]
        public void ControlCenterKeepsItsSelectedParameterSetWhenAnEarlierOneIsRemoved()
        {
            string home = Designer.NewHome();
            // Three parameter sets go on the CC-64's selector, and selection 3 names the third.
            // After the first set is removed, that same set is second, so the selection must
            // become 2 while the display still reads "3: Parameter Set".
            string output = Designer.Run(Designer.Prelude(home) + Helpers + @"
var cc = (Ccxd)AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Ccxd).FullName, 0), null);
form.ProjectView.AddGoObject(cc);
Func<int, Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet> pset = i => ((Norvivex.Creator.Tree.ParameterSetTreeNode)((TreeView)((Form)field(""_parameterSetPanel"")).Controls[0]).Nodes[i]).OwnerParameterSet;
for (int i = 0; i < 3; i++) cc.GetSelectorControlProperty().AddRemoteObject(pset(i));
Console.WriteLine(""choices: "" + cc.SelectionIndicies.Length);
cc[""selection""] = 3;
cc.GetSelectorControlProperty().RemoveRemoteObject(pset(0));
Console.WriteLine(""after removal: "" + cc[""selection""] + "" "" + cc.GetSelectorLCDValue());
", home);

            Assert.Contains("choices: 3", output);
            Assert.Contains("after removal: 2 3: Parameter Set", output);
            Assert.DoesNotContain("Exception", output);
        }
    
        /// <summary>A property's tree entry shows a parameter set that was unlinked and then linked again.</summary>
        [Fact]
        public void PropertyEntryShowsAParameterSetLinkedAgain()
        {
            string home = Designer.NewHome();
            // The entry is put in a TreeView before linking starts. After unlinking and linking
            // the same set again with CONTROL, the entry must again show Parameter Set 1 as a
            // child.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + Dialogs + @"
var level = (Norvivex.Creator.Properties.CreatorProperty)gain(""Zone A"", -3).GetProperty(""level"");
var entry = level.CreateTreeNode();
new TreeView().Nodes.Add(entry);
var pset = form.ProjectParamSets[0];
level.AddRemotePanelObject(pset, LinkType.CONTROL);
level.RemoveRemoteObject(pset);
dump(entry, ""unlinked: "");
level.AddRemotePanelObject(pset, LinkType.CONTROL);
dump(entry, ""linked again: "");
", home);

            Assert.Contains("linked again:   Parameter Set 1", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void ControlPanelIsNamedGetsAWidgetAndIsSavedToItsLayoutFile()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "lobby.xml");
            // Registering a group opens a CP_Form titled "Group Device View". DesignMode is set
            // before an 80 by 30 Button widget is added at (20, 40). The context menu is shown so
            // that its items exist, and ToolStrip.OnItemClicked is then invoked through reflection
            // to pick "Name Panel" and "Save". Each pick's dialog is answered by an Answer created
            // just before it.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + Dialogs + @"
LoadAssembly(""System.Drawing"");
using Norvivex.Creator.CustomControlPanels;
using Norvivex.Creator.CustomControlPanels.Widgets;
var group = form.ProjectGroups[0];
Model_Facade.Instance.RegisterAppObject(group);
var cp = openForm(""CP_Form"");
Console.WriteLine(""panel window: "" + cp.Text);
var panelObj = (CP_Object)cp.GetType().GetField(""panelObject"", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cp);
Model_Facade.Instance.DesignMode = true;
var w = WidgetFactory.CreateWidget(""Button"", new System.Drawing.Size(80, 30), new System.Drawing.Point(20, 40));
panelObj.AddWidget(w);
w.AddToForm(cp, new System.Drawing.Point(0,0));
var strip = cp.ContextMenuStrip;
strip.Show(cp, new System.Drawing.Point(5, 5));
new Answer(""RenameDialog"", f => { f.Controls.OfType<TextBox>().First().Text = ""Lobby Panel""; f.AcceptButton.PerformClick(); });
Action<string> click = text => typeof(ToolStrip).GetMethod(""OnItemClicked"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(strip, new object[] { new ToolStripItemClickedEventArgs(strip.Items.Cast<ToolStripItem>().First(i => i.Text == text)) });
click(""Name Panel"");
Console.WriteLine(""named: "" + cp.Text + "" / "" + panelObj.Name);
strip.Show(cp, new System.Drawing.Point(5, 5));
new Answer(""DialogForm"", f => { f.Controls.OfType<ComboBox>().First(c => c.Text == """").Text = """ + file + @"""; f.Controls.OfType<Button>().First(b => b.Text == ""Save"").PerformClick(); });
click(""Save"");
var back = CP_Controller.Instance.ReadCPFile(""" + file + @""", new System.Drawing.Point(0, 0));
Console.WriteLine(""read back: "" + back.Name + "" "" + back.Widgets.Count + "" "" + back.Widgets[0].GetType().Name);
cp.Close();
Model_Facade.Instance.RegisterAppObject(group);
var cp2 = openForm(""CP_Form"");
var panelObj2 = (CP_Object)cp2.GetType().GetField(""panelObject"", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cp2);
Console.WriteLine(""opened again: "" + (cp2 != cp) + "", group panel "" + Model_Facade.Instance.IsGroupPanel(panelObj2) + "", old one "" + Model_Facade.Instance.IsGroupPanel(panelObj));
", home);

            Assert.Contains("panel window: Group Device View", output);
            Assert.Contains("named: Lobby Panel / Lobby Panel", output);
            Assert.Contains("read back: Lobby Panel 1 ButtonWidget", output);
            Assert.Contains("<Location left=\"20\" top=\"40\" />", File.ReadAllText(file));
            Assert.Contains("opened again: True, group panel True, old one False", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
