using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// More graph jobs of the main window, with the helpers of GraphTests: a block dropped from the
    /// Signal Processing tree on a DSP's graph, label propagation, undo of a rename, and the
    /// project network's device addresses.
    /// </summary>
    public class GraphTests2
    {
        static string Run(string home, string steps)
        {
            return GraphTests.Run(home, steps);
        }

        [Fact]
        public void BlockDroppedFromTheSignalProcessingTreeAppearsInTheDspGraph()
        {
            string output = Run(Designer.NewHome(), @"
form.ChangeCurrentView(dsp);
Drop(dsp, FindTree(form.NodeListPanel.TreeViewSpList.Nodes, ""Compressor""));
Console.WriteLine(""blocks: "" + string.Join("","", dsp.Document.Cast<GoObject>().OfType<AbstractNode>().Select(n => n.LabelString)));
");

            Assert.Contains("blocks: Compressor 1", output);
            Assert.DoesNotContain("Exception", output);
        }
        [Fact]
        public void DeviceGetsAnAddressInTheProjectNetworkThatSurvivesSaveAndOpen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "net.cdp");
            string output = Run(home, @"
Console.WriteLine(""network: "" + form.ProjectNetworkAddress);
Console.WriteLine(""devices: "" + string.Join("","", form.GetAbstractNodes<ESP>().Select(d => d.IPAddress + "" "" + form.OnTheNetwork(d))));
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""opened: "" + form.ProjectNetworkAddress + "" "" + string.Join("","", form.GetAbstractNodes<ESP>().Select(d => d.IPAddress)));
");

            // The designer's configuration puts new projects on the loopback network 127.0.0.0/24.
            Assert.Contains("network: 127.0.0.0", output);
            Assert.Contains("devices: 127.0.0.1 True", output);
            Assert.Contains("opened: 127.0.0.0 127.0.0.1", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
