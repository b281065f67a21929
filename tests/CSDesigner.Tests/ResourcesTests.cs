using System;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// Tools > DSP Resources and Tools > CPU Resources on a processor, run in the designer's process
    /// (see Designer.Run): the designer writes the processor's netlist and runs the resource
    /// calculator (stubs/CalcEspResources, whose rule is: the [MODULE] lines against 32 modules),
    /// and its dialogs show the result.
    /// </summary>
    public class ResourcesTests
    {
        /// <summary>
        /// The project has an ESP with an input card in slot 1 and an output card in slot 2 (one
        /// netlist module line each, as its serial input and output blocks) whose view is open; PEQs(n) puts n parametric EQs in it. The
        /// dialogs that the steps open (they block in ShowDialog) are reported from a timer of the
        /// window's message loop with their controls' texts (red ones marked) and closed.
        /// </summary>
        static string Run(string steps)
        {
            string home = Designer.NewHome();
            return Designer.Run(Designer.Prelude(home) + @"
using System.Windows.Forms;
LoadAssembly(""System.Drawing"");
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
esp[""slot1""] = NetworkNode.IOCardType.IN4_STD;
esp[""slot2""] = NetworkNode.IOCardType.OUT4_STD;
form.SelectDSPTab(esp);
var espView = form.CurrentView;
Action<int> PEQs = n => {
    for (int i = 0; i < n; i++)
        espView.AddGoObject(AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.ParametricEQ"", 0), esp));
};
var timer = new Timer { Interval = 300 };
timer.Tick += (s, e) => {
    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        if (f.Visible && f.Modal) {
            Console.WriteLine(""dialog: "" + f.Text + "": "" + string.Join("" | "", f.Controls.Cast<Control>().Where(c => c.Visible && c.Text != """").Select(c => c.Text + (c.ForeColor == System.Drawing.Color.Red ? "" (red)"" : """"))));
            f.Close();
        }
};
timer.Start();
" + steps, home);
        }

        [Fact]
        public void DspResourcesShowTheCalculatorsDspAndDelayUseAndCpuResourcesThatTheDesignFits()
        {
            string output = Run(@"
PEQs(2);
form.OnToolsDSPResources(null, EventArgs.Empty);
form.OnToolsCPUResources(null, EventArgs.Empty);
");
            // Two cards, the two serial blocks and two EQs: 6 module lines of 32.
            Assert.Contains("dialog: [ESP 1] DSP Resources: DSP type: x1 | DSP: 18.8 % | Delay: 0 % | OK", output);
            Assert.Contains("dialog: [ESP 1] CPU Resources: The design fits the processor's resources. | Details... | OK", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// Over 100 % the calculation returns 2: DSP Resources shows the use in red and no error
        /// (only a failed calculation is reported), CPU Resources says that the DSP is exceeded.
        /// </summary>
        [Fact]
        public void ADesignOverTheDspIsShownRedWithoutAnErrorAndCpuResourcesSaysSo()
        {
            string output = Run(@"
PEQs(29);
form.OnToolsDSPResources(null, EventArgs.Empty);
form.OnToolsCPUResources(null, EventArgs.Empty);
");
            Assert.Contains("dialog: [ESP 1] DSP Resources: DSP type: x1 | DSP: 103.1 % (red) | Delay: 0 % | OK", output);
            Assert.DoesNotContain("could not be calculated", output);
            Assert.Contains("dialog: [ESP 1] CPU Resources: The design uses more than 100 % of the DSP. (red) | Details... | OK", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
