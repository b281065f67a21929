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
    }
}
