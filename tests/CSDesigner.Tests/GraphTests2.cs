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
    }
}
