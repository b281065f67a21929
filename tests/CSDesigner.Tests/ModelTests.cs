using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The node model in-process: nodes made from their definitions in data/AppConfig.xml (the
    /// Nodes element, parsed as Configuration.Load parses it), their property events, port links
    /// and netlist lines.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// Makes the node of the class from its definition in AppConfig.xml; extra Property
        /// elements (the definitions there have only title, label and node ID) are added to its
        /// Properties first.
        /// </summary>
        static AbstractNode Make(string className, params string[] extraProperties)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppConfig.xml"));
            XmlNode props = doc.SelectSingleNode("/Configuration/Nodes/Node[@className='Norvivex.Creator.Nodes." + className + "' and @typeNumber='0']/Properties");
            foreach (string xml in extraProperties)
            {
                XmlDocumentFragment fragment = doc.CreateDocumentFragment();
                fragment.InnerXml = xml;
                props.AppendChild(fragment);
            }
            NodesInfo nodesInfo = NodesInfo.Parse(doc.SelectSingleNode("/Configuration/Nodes"));
            AbstractNode node = AbstractNode.CreateInstance(nodesInfo.GetNodeInfo("Norvivex.Creator.Nodes." + className, 0), null);
            Assert.NotNull(node);
            return node;
        }

        [Fact]
        public void SettingAPropertyRaisesItsEventsAndACancelledChangeKeepsTheValue()
        {
            AbstractNode node = Make("AGC");
            CreatorProperty label = AbstractNode.FindProperty(node.Properties, "label");
            var seen = new List<string>();
            label.ValueChanging += (s, e) => seen.Add("changing " + e.OldValue + ">" + e.NewValue);
            label.ValueChanged += (s, e) => seen.Add("changed " + e.NewValue);
            node.PropertyValueChanged += (s, e) => seen.Add("node " + e.Property.Name);

            label.SetValue("Main AGC");
            Assert.Equal(new[] { "changed Main AGC", "changing AGC 1>Main AGC", "node label" }, seen.OrderBy(x => x));
            Assert.Equal("Main AGC", label.GetValue());

            seen.Clear();
            label.ValueChanging += (s, e) => e.Cancel = true;
            label.SetValue("Other");
            Assert.Equal("Main AGC", label.GetValue());
            Assert.DoesNotContain(seen, x => x.StartsWith("changed") || x.StartsWith("node"));
        }

        [Fact]
        public void AnOutputLinksToAnotherNodesInputOnly()
        {
            AbstractNode a = Make("AGC"), b = Make("PeakRMSLimiter");
            NodePort aOut = a.GetRightPorts()[0], aIn = a.GetLeftPorts()[0];
            NodePort bOut = b.GetRightPorts()[0], bIn = b.GetLeftPorts()[0];

            Assert.True(aOut.IsValidLink(bIn));
            Assert.False(bIn.IsValidLink(aOut));   // links run from outputs to inputs
            Assert.False(aIn.IsValidLink(bIn));    // input to input
            Assert.False(aOut.IsValidLink(bOut));  // output to output
            Assert.False(aOut.IsValidLink(aIn));   // a node to itself
        }

        [Fact]
        public void ABlockCanRefuseANewLinkToItsPort()
        {
            AbstractNode a = Make("AGC"), b = Make("PeakRMSLimiter");
            NodePort aOut = a.GetRightPorts()[0], bIn = b.GetLeftPorts()[0];
            bIn.BeforeAddLink += (s, e) => e.Cancel = true;
            Assert.False(aOut.IsValidLink(bIn));
        }

        [Fact]
        public void ANodeWritesItsNetListLineAsIdNameAndValuesInIndexOrder()
        {
            AbstractNode input = Make("LineInput",
                "<Property name=\"trim\" valueType=\"System.Double\" value=\"-6\"><NetList index1=\"2\"/></Property>",
                "<Property name=\"mute\" valueType=\"System.Boolean\" value=\"true\"><NetList index1=\"1\"/></Property>",
                "<Property name=\"name\" valueType=\"System.String\" value=\"Mic\"><NetList index1=\"3\"/></Property>",
                "<Property name=\"note\" valueType=\"System.String\" value=\"not in the netlist\"/>");
            AbstractNode.FindProperty(input.Properties, "nodeID").SetValue("000123");
            Assert.Equal("000123=LINEINPUT:{O,-6.0,Mic}", input.SerializeNetList());
        }

        [Fact]
        public void AnAgcWritesItsChannelTagAndValuesInItsOwnOrder()
        {
            AbstractNode agc = Make("AGC");
            AbstractNode.FindProperty(agc.Properties, "nodeID").SetValue("000007");
            AbstractNode.FindProperty(agc.Properties, "threshold").SetValue(-12.5);
            AbstractNode.FindProperty(agc.Properties, "gateAttack").SetValue(2.5);
            Assert.Equal("000007=AGC{M}:{L,-12.5,-60.0,2.5,100.0,F,O}", agc.SerializeNetList());
        }
    }
}
