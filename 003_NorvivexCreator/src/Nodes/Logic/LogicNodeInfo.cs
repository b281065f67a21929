/*
 * Turns a logic XML element into a LogicNodeInfo. ParseNode reads the element's name attribute,
 * then walks its direct children. Each Node child goes to ParseGate and each Connection child goes
 * to ParseConnection, and the results are appended to Gates and Connections in document order.
 * Children with any other name, including text and comment nodes, are skipped. The parse methods
 * are static and build a fresh object on every call, so ParseGate and ParseConnection can also be
 * used on single elements.
 */
using System.Collections.Generic;
using System.Xml;

namespace Norvivex.Creator.Nodes.Logic
{
    public class LogicNodeInfo
    {
        public string BlockName { get; set; }

        public List<LogicConnectionInfo> Connections = new List<LogicConnectionInfo>();

        public List<GateNodeInfo> Gates = new List<GateNodeInfo>();

        public static LogicNodeInfo ParseNode(XmlNode logicNode)
        {
            var nodeInfo = new LogicNodeInfo();
            if (logicNode.Attributes != null)
            {
                // The indexer returns null for a missing attribute, so a logic element without
                // name throws NullReferenceException on Value. The same holds for id,
                // nodeClassName and all four connection attributes below.
                var nameAttribute = logicNode.Attributes["name"];
                nodeInfo.BlockName = nameAttribute.Value;
            }

            foreach (XmlNode node in logicNode.ChildNodes)
            {
                // Only direct children are scanned, so elements nested inside a Node or Connection
                // are never visited.
                if (node.Name == "Node")
                {
                    nodeInfo.Gates.Add(ParseGate(node));
                }

                if (node.Name == "Connection")
                {
                    nodeInfo.Connections.Add(ParseConnection(node));
                }
            }

            return nodeInfo;
        }

        public static GateNodeInfo ParseGate(XmlNode node)
        {
            var nodeInfo = new GateNodeInfo();
            // For a node whose Attributes is null, an empty GateNodeInfo is returned, with null
            // strings and zero counts and position.
            if (node.Attributes != null)
            {
                nodeInfo.Id = node.Attributes["id"].Value;
                nodeInfo.GateClassName = node.Attributes["nodeClassName"].Value;
                // in, out, x and y are optional and leave the field at 0 when absent. When present
                // but not an integer, int.Parse throws FormatException.
                var inCountAttribute = node.Attributes["in"];
                if (inCountAttribute != null)
                {
                    nodeInfo.InputCount = int.Parse(inCountAttribute.Value);
                }

                var outCountAttribute = node.Attributes["out"];
                if (outCountAttribute != null)
                {
                    nodeInfo.OutputCount = int.Parse(outCountAttribute.Value);
                }

                var xAttribute = node.Attributes["x"];
                if (xAttribute != null)
                {
                    nodeInfo.X = int.Parse(xAttribute.Value);
                }

                var yAttribute = node.Attributes["y"];
                if (yAttribute != null)
                {
                    nodeInfo.Y = int.Parse(yAttribute.Value);
                }
            }

            return nodeInfo;
        }

        public static LogicConnectionInfo ParseConnection(XmlNode node)
        {
            var logicConnectionInfo = new LogicConnectionInfo();
            if (node.Attributes != null)
            {
                logicConnectionInfo.FromBlock = node.Attributes["fromBlock"].Value;
                logicConnectionInfo.ToBlock = node.Attributes["toBlock"].Value;
                // Both ports are required integers, and int.Parse throws FormatException on
                // anything else.
                logicConnectionInfo.FromPort = int.Parse(node.Attributes["fromPort"].Value);
                logicConnectionInfo.ToPort = int.Parse(node.Attributes["toPort"].Value);
            }
            return logicConnectionInfo;
        }
    }
}
