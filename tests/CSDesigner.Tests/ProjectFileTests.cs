using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's project file commands (IDEForm.OnFileNew, DoFileSave, DoFileOpen), run in
    /// the designer's process (see Designer.Run).
    /// </summary>
    public class ProjectFileTests
    {
        [Fact]
        public void SavedProjectOpensWithItsBlockAndLabel()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "lobby.cdp");
            string output = Designer.Run(@"
" + Designer.Prelude(home) + @"
var block = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0), null);
block.LabelString = ""Lobby mic"";
form.ProjectView.AddGoObject(block);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
Console.WriteLine(""after new: "" + form.GetAbstractNodes<LineInput>().Count);
form.DoFileOpen(""" + file + @""");
foreach (var input in form.GetAbstractNodes<LineInput>()) Console.WriteLine(""opened: "" + input.LabelString);
Console.WriteLine(""title: "" + form.Text);
", home);

            Assert.True(File.Exists(file), output);
            Assert.Contains("after new: 0", output);
            Assert.Contains("opened: Lobby mic", output);
            Assert.Contains("title: lobby.cdp", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
