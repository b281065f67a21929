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
        /// modal dialog blocks the script), and gain(label, level, nodeID) adds a gain block with a
        /// level and a mute to the project (the gain definition in AppConfig.xml has neither yet;
        /// the node ID stands for the one a processor gives its blocks).
        /// </summary>
        const string Dialogs = @"
using System.Linq;
using System.Xml;
class Answer
{
    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
    string typeName;
    Action<Form> act;
    public Answer(string typeName, Action<Form> act) { this.typeName = typeName; this.act = act; timer.Tick += OnTick; timer.Start(); }
    void OnTick(object s, EventArgs e) { foreach (Form f in Application.OpenForms) if (f.GetType().Name == typeName) { timer.Stop(); Console.WriteLine(""answered: "" + f.Text); act(f); return; } }
}
var gainInfo = form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Gain).FullName, 0);
var gainXml = new XmlDocument();
gainXml.LoadXml(""<Properties><Property name='level' displayName='Level' valueType='System.Double' value='0' minValue='-100' maxValue='12' stepValue='0.5'/><Property name='mute' displayName='Mute' valueType='System.Boolean' value='False'/></Properties>"");
foreach (XmlNode p in gainXml.DocumentElement.ChildNodes) gainInfo.NodePropertyInfoList.Add(Norvivex.Creator.Config.CreatorPropertyInfo.Parse(p, 0, 0));
Func<string, double, string, AbstractNode> gain = (label, level, id) => { var g = AbstractNode.CreateInstance(gainInfo, null); g.LabelString = label; g.GetProperty(""nodeID"").SetValue(id); g.GetProperty(""level"").SetValue(level); form.ProjectView.AddGoObject(g); return g; };
Func<string, Form> openForm = typeName => Application.OpenForms.Cast<Form>().First(f => f.GetType().Name == typeName);
";

        [Fact]
        public void DockingPanelsShowTheProjectAndTheSelectedBlocksProperties()
        {
            string home = Designer.NewHome();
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
            Assert.Contains("dir:     Line Input: \"Stage mic\"", output);
            Assert.Contains("dir:     Group 16: \"Group\"", output);
            Assert.Contains("dir:     Parameter Set 1: \"Parameter Set\"", output);
            Assert.Contains("list:   ESP", output);
            Assert.DoesNotContain("Exception", output);
        }
    
        [Fact]
        public void GroupGetsMembersTypeLevelAndNameAndKeepsThemInTheFile()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "zones.cdp");
            string output = Designer.Run(Designer.Prelude(home) + Helpers + Dialogs + @"
var zoneA = gain(""Zone A"", 0, ""000101"");
var zoneB = gain(""Zone B"", -10, ""000102"");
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
", home);

            Assert.Contains("type: Fader", output);
            Assert.Contains("levels: -6 -16", output);
            Assert.Contains("reopened: Group 1: \"Zones\" Fader -6", output);
            Assert.Contains("member: Zone A -6", output);
            Assert.Contains("member: Zone B -16", output);
            Assert.Contains("members left: Zone B", output);
            Assert.Contains("cleared: 0 None", output);
            Assert.Contains("after delete: 15 first Group 2: \"Group\"", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
