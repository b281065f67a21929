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
        /// <summary>
        /// The steps after the prelude: the project has an ESP whose view is open (espView);
        /// Make(className) puts a new block of the ESP in its view (as the ESP view makes a
        /// dropped one), Find(form, name) gives a form's control.
        /// </summary>
        static string Run(string steps)
        {
            string home = Designer.NewHome();
            return Designer.Run(Designer.Prelude(home) + @"
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
form.SelectDSPTab(esp);
var espView = form.CurrentView;
Func<string, AbstractNode> Make = className => {
    var node = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes."" + className, 0), esp);
    espView.AddGoObject(node);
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

        [Fact]
        public void GainFormSetsItsLevelAndItsChannelCountChanges()
        {
            string output = Run(@"
var gain = Make(""Gain"");
gain.Open();
((System.Windows.Forms.TrackBar)Find(gain.NodeForm, ""trackBarLevel"")).Value = -600;
Console.WriteLine(""level: "" + gain[""level""]);
espView.Selection.Select(gain);
var timer = new System.Windows.Forms.Timer { Interval = 100 };
timer.Tick += (s, e) => {
    foreach (System.Windows.Forms.Form open in System.Windows.Forms.Application.OpenForms)
        if (open is Norvivex.Creator.Forms.PortCountRequest request) { timer.Stop(); request.InputCount = 4; request.OutputCount = 4; request.DialogResult = System.Windows.Forms.DialogResult.OK; break; }
};
timer.Start();
foreach (System.Windows.Forms.MenuItem item in gain.CreateContextMenu(true).MenuItems)
    if (item.Text == ""Change Channel Count"") item.PerformClick();
Console.WriteLine(""ports: "" + gain.GetLeftPorts().Length + ""/"" + gain.GetRightPorts().Length + "" label4: "" + (gain.GetProperty(""label4"") != null));
");
            Assert.Contains("level: -6", output);
            Assert.Contains("ports: 4/4 label4: True", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
