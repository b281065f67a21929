using System;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The module blocks' own forms, run in the designer's process (see Designer.Run): a block is
    /// made from its definition as the library makes it, opened as a double click opens it
    /// (AbstractNode.Open), one of its form's controls is changed and the block's property shows
    /// the change.
    /// </summary>
    public class ModuleTests
    {
        /// <summary>The steps after the prelude: a Make(className) that puts a new block in the project view, and a Find(form, name) of a form's control.</summary>
        static string Run(string steps)
        {
            string home = Designer.NewHome();
            return Designer.Run(Designer.Prelude(home) + @"
Func<string, AbstractNode> Make = className => {
    var node = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes."" + className, 0), null);
    form.ProjectView.AddGoObject(node);
    return node;
};
Func<System.Windows.Forms.Control, string, System.Windows.Forms.Control> Find = (parent, name) => parent.Controls.Find(name, true)[0];
" + steps, home);
        }

        [Fact]
        public void DynamicsFormsSetThresholdAndBypass()
        {
            string output = Run(@"
var compressor = Make(""Compressor"");
compressor.Open();
((System.Windows.Forms.TrackBar)Find(compressor.NodeForm, ""trackBarThreshold"")).Value = -1500;
Console.WriteLine(""compressor threshold: "" + compressor[""threshold""]);
var gate = Make(""Gate"");
gate.Open();
((System.Windows.Forms.Button)Find(gate.NodeForm, ""buttonBypass"")).PerformClick();
Console.WriteLine(""gate bypass: "" + gate[""bypass""]);
");
            Assert.Contains("compressor threshold: -15", output);
            Assert.Contains("gate bypass: True", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
