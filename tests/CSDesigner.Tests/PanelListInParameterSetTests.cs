/*
 * Tests, in one script run in the designer's process, that a parameter set can hold a panel list's
 * selection. Two parameter sets store different levels of one gain block and go into a panel list,
 * and the list is then added to a third set. The script changes the selection, recalls the third
 * set, saves, reopens and recalls again, printing the selection and the level after each step.
 * Helpers supplies reflection access to the main window's private panel fields, a recursive tree
 * dump and gain-block creation.
 */
using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// More panel object jobs of the main window (a panel list stored in a parameter set), run in
    /// the designer's process (see Designer.Run).
    /// </summary>
    public class PanelListInParameterSetTests
    {
        /// <summary>
        /// Script lines: tree(panel field) is the tree of a docking panel, and gain(label, level)
        /// adds a gain block to the project.
        /// </summary>
        const string Helpers = @"
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
LoadAssembly(""IDE"");
Func<string, object> field = name => typeof(IDEForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
Func<string, TreeView> tree = panel => (TreeView)((Form)field(panel)).Controls[0];
Action<TreeNode, string> dump = null;
dump = (n, indent) => { Console.WriteLine(indent + n.Text); foreach (TreeNode c in n.Nodes) dump(c, indent + ""  ""); };
var gainInfo = form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Gain).FullName, 0);
Func<string, double, AbstractNode> gain = (label, level) => { var g = AbstractNode.CreateInstance(gainInfo, null); g.LabelString = label; g.GetProperty(""level"").SetValue(level); form.ProjectView.AddGoObject(g); return g; };
";

        /// <summary>
        /// 3.16: "Add To ParameterSet" on a panel list stores the list's selection in the set; after
        /// the list selects another entry, Recall brings the stored selection back, also after
        /// save and reopen (the file keeps it as the PSL Assign).
        /// </summary>
        [Fact]
        public void ParameterSetStoresPanelListSelectionAndRecallsItAfterReopen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "scenes.cdp");
            // The handlers OnAddPsets, OnMenuAddToParamSet and OnRecall are private, so they are
            // called through reflection with a null sender. The menu item passed to
            // OnMenuAddToParamSet carries the third set's panel object in its Tag. Selecting index
            // 1 just before saving means the reopened project shows selection 2, so the recall
            // after reopen can only reach selection 1 through the stored assign.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + @"
var zoneA = gain(""Zone A"", -3);
Func<int, Norvivex.Creator.Tree.ParameterSetTreeNode> pset = i => (Norvivex.Creator.Tree.ParameterSetTreeNode)tree(""_parameterSetPanel"").Nodes[i];
Func<Norvivex.Creator.Tree.PanelListTreeNode> list = () => (Norvivex.Creator.Tree.PanelListTreeNode)tree(""_panelListPanel"").Nodes[0];
Action recall = () => typeof(Norvivex.Creator.Tree.ParameterSetTreeNode).GetMethod(""OnRecall"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pset(2), new object[] { null, EventArgs.Empty });
Action<string> show = when => Console.WriteLine(when + "": selection "" + list().OwnerPanelList.SelectedPsetId + "" level "" + zoneA.GetProperty(""level"").GetValue());
pset(0).DropObject(new Norvivex.Creator.General.ICreatorObject[] { zoneA });
zoneA.GetProperty(""level"").SetValue(-20.0);
pset(1).DropObject(new Norvivex.Creator.General.ICreatorObject[] { zoneA });
typeof(Norvivex.Creator.Tree.PanelListTreeNode).GetMethod(""OnAddPsets"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list(), new object[] { null, EventArgs.Empty });
list().OwnerPanelList.SetSelectedListIndex(0, false);
show(""stored"");
var item = new IDE.Menus.MenuItemEx(""3: Parameter Set"") { Tag = pset(2).OwnerPanelObject };
typeof(Norvivex.Creator.Tree.PanelListTreeNode).GetMethod(""OnMenuAddToParamSet"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list(), new object[] { item, EventArgs.Empty });
foreach (var r in pset(2).OwnerPanelObject.GetRemotePanelObjects()) Console.WriteLine(""link: "" + r.SrcPanelObject.LabelString + "" "" + r.LinkType);
dump(pset(2), ""set: "");
list().OwnerPanelList.SetSelectedListIndex(1, false);
show(""changed"");
recall();
show(""recalled"");
list().OwnerPanelList.SetSelectedListIndex(1, false);
form.DoFileSave(""" + file + @""", false);
foreach (var line in File.ReadAllLines(""" + file + @""").Where(l => l.Contains(""PSL""))) Console.WriteLine(""file: "" + line.Trim());
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
zoneA = form.GetAbstractNodes<Gain>().First();
show(""reopened"");
dump(pset(2), ""reopened set: "");
recall();
show(""recalled after reopen"");
", home);

            // Set 1 stored level -3 and set 2 stored -20. Index 0 of the list therefore gives
            // selection 1 with level -3, and index 1 gives selection 2 with level -20.
            Assert.Contains("stored: selection 1 level -3", output);
            Assert.Contains("link: Panel List SNAPSHOT", output);
            Assert.Contains("set:   Parameter Set List 1: \"Panel List\"\nset:     Selection: Param. Set 1: \"Parameter Set\"", output);
            Assert.Contains("changed: selection 2 level -20", output);
            // Recalling the third set brings back selection 1 but leaves the level at -20, so the
            // stored snapshot restores the selection only.
            Assert.Contains("recalled: selection 1 level -20", output);
            // The saved file must hold this exact SNAPSHOT assign, targeting the selection
            // property of PSL1 with value 1.
            Assert.Contains("file: <Assign linkType=\"SNAPSHOT\" targetType=\"Property\" targetID=\"PSL1\" targetProp=\"selection\" targetValue=\"1\" />", output);
            Assert.Contains("reopened: selection 2 level -20", output);
            Assert.Contains("reopened set:     Selection: Param. Set 1: \"Parameter Set\"", output);
            Assert.Contains("recalled after reopen: selection 1 level -20", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
