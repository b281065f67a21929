/*
 * Rebuilds the wires of a loaded project from a PortLinks XML element. Root attributes set the
 * project-wide wire style and the network, logic and audio wire colors. Each PortLink child
 * becomes a GraphLink joined between ports of two nodes found by ID, and each FrontLinks child can
 * switch a tab's GraphView link layer. On the way, IDs listed in CollisionNodes are swapped for
 * renamed values, an optional complement pass rewrites the XML, an optional removal pass reroutes
 * links through a pool of removed nodes, and checks on Project.CompareVersionTo shift port indexes
 * from older files. After all links exist, CRR nodes from some older file versions get their ports
 * rebuilt around a backup of their links.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Norvivex.Creator;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Northwoods.Go;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Formatting = Newtonsoft.Json.Formatting;

namespace Norvivex.Creator.General.ProjectFile
{
    internal static partial class ProjectFileDeserializer
    {
        /// <summary>
        /// Reads the PortLinks element in one pass over its children, so all nodes must already
        /// exist in the project or in fileNodeSearchList. Each endpoint is resolved by ID through
        /// Project.FindNodeFromID. The method also reads and writes static state of the partial
        /// class: CollisionNodes, the two FIR mode flags and printDanteMsg.
        /// </summary>
        private static void DeserializePortLinksFrom(XmlNode xmlNode)
        {
            // Only an element with no attributes at all resets the style to Line. If attributes
            // exist but none is named WireStyle, Project.WireStyle keeps its previous value.
            if (xmlNode.Attributes != null && xmlNode.Attributes.Count > 0)
            {
                foreach (XmlAttribute attr in xmlNode.Attributes)
                {
                    if (attr.Name.Equals("WireStyle"))
                    {
                        // Each branch below maps a known name to the same text, taken from the
                        // enum's own ToString. Any other text goes straight to Enum.Parse, which
                        // throws ArgumentException when it matches no member name.
                        string value = attr.Value;

                        if (value.Equals("Line"))
                        {
                            value = IDEForm.WireStyleType.Line.ToString();
                        }
                        else if (value.Equals("OrthogonalRoundedLineWithJumpOvers"))
                        {
                            value = IDEForm.WireStyleType.OrthogonalRoundedLineWithJumpOvers.ToString();
                        }
                        else if (value.Equals("OrthogonalRoundedLine"))
                        {
                            value = IDEForm.WireStyleType.OrthogonalRoundedLine.ToString();
                        }
                        else if (value.Equals("OrthogonalLine"))
                        {
                            value = IDEForm.WireStyleType.OrthogonalLine.ToString();
                        }
                        else if (value.Equals("Bezier"))
                        {
                            value = IDEForm.WireStyleType.Bezier.ToString();
                        }

                        Project.WireStyle = (IDEForm.WireStyleType)Enum.Parse(typeof(IDEForm.WireStyleType), value);
                    }
                    else if (attr.Name.Equals("NetworkWireColor"))
                    {
                        int argb;
                        // The color is stored as a signed ARGB integer. If it does not parse, the
                        // attribute is ignored and Project.NetworkWireColor keeps its value.
                        if (Int32.TryParse(attr.Value, out argb))
                        {
                            Color colorWire = Color.FromArgb(argb);

                            // Replaces the color built from the raw ARGB value with the first
                            // entry of Utility.ColorLookup under that same ARGB value that is not
                            // a system color. If every entry is a system color, the FromArgb color
                            // is kept. The same lookup is repeated for every color attribute in
                            // this method.
                            foreach (Color color in Utility.ColorLookup[colorWire.ToArgb()])
                            {
                                if (!(color.IsSystemColor))
                                {
                                    colorWire = color;
                                    break;
                                }
                            }

                            Project.NetworkWireColor = colorWire;
                        }
                    }
                    else if (attr.Name.Equals("LogicWireColor"))
                    {
                        // Follows the same parse-and-lookup steps as the network color. An
                        // unparsable value leaves Project.LogicWireColor unchanged.
                        int argb;
                        if (Int32.TryParse(attr.Value, out argb))
                        {
                            Color colorWire = Color.FromArgb(argb);

                            foreach (Color color in Utility.ColorLookup[colorWire.ToArgb()])
                            {
                                if (!(color.IsSystemColor))
                                {
                                    colorWire = color;
                                    break;
                                }
                            }

                            Project.LogicWireColor = colorWire;
                        }
                    }
                    else if (attr.Name.Equals("AudioWireColor"))
                    {
                        // Follows the same parse-and-lookup steps. An unparsable value leaves
                        // Project.AudioWireColor unchanged.
                        int argb;
                        if (Int32.TryParse(attr.Value, out argb))
                        {
                            Color colorWire = Color.FromArgb(argb);

                            foreach (Color color in Utility.ColorLookup[colorWire.ToArgb()])
                            {
                                if (!(color.IsSystemColor))
                                {
                                    colorWire = color;
                                    break;
                                }
                            }

                            Project.AudioWireColor = colorWire;
                        }
                    }
                }
            }
            else
            {
                Project.WireStyle = IDEForm.WireStyleType.Line;
            }

            // 230927
            // Initialize disposed node list from node id service
            Project.nodeIDService.ClearThePool();

            // Collects each Gonzo that has already taken one out-of-range link under the pre-4.1
            // channel patch further down. Any later link of that kind to the same Gonzo is
            // skipped.
            List<Gonzo> gonzos = new List<Gonzo>();
            // Holds the last collision message text. An identical message produced by the next
            // link is not shown a second time.
            string msg = string.Empty;

            if (IsComplementMode_FIR)
            {
                // Once this call runs, the loop below walks the children of the returned element
                // instead of the one read from the file.
                xmlNode = ComplementPortLinks_FIR(xmlNode); // 250721
            }

            // Survives across loop iterations, so nodes pooled by an earlier PortLink can be used
            // as the From end of a later one. The order of PortLink elements therefore matters.
            List<AbstractNode> removedNodesPool = new List<AbstractNode>(); //250918

            foreach (XmlNode node in xmlNode)
            {
                if (node.Name == "PortLink")
                {
                    // Set when either end's ID appears in CollisionNodes. It controls the second
                    // To lookup below and whether the collision message is shown.
                    bool isCollision = false;

                    XmlNode toNode = node["To"];
                    string toNodeId = toNode.Attributes["nodeID"].Value;

                    if (CollisionNodes != null)
                    {
                        // Each CollisionNodes entry is used as a tuple: Item1 is a node with
                        // OwnerDSP and LabelString, Item2 is the ID as written in the file, and
                        // Item3 is the ID to use instead. The first entry whose Item2 matches
                        // renames the To ID, whatever its owner.
                        if (CollisionNodes.Select(n => n.Item2).Contains(toNodeId))
                        {
                            var toRenamedNode = CollisionNodes.Where(n => n.Item2.Equals(toNodeId)).FirstOrDefault();
                            if (toRenamedNode != null)
                            {
                                isCollision = true;
                                toNodeId = toRenamedNode.Item3;
                            }
                        }
                    }

                    TypeConverter alignConverter = TypeDescriptor.GetConverter(typeof(PortAlign));
                    // The align attribute holds a PortAlign member name, which the type converter
                    // parses. The index attribute is parsed with int.Parse, so text that is not a
                    // number throws FormatException.
                    PortAlign toAlign = (PortAlign)alignConverter.ConvertFromString(toNode.Attributes["align"].Value);
                    int toIndex = int.Parse(toNode.Attributes["index"].Value);

                    // The To node is resolved here, before the From ID is handled, because the
                    // owner-matched From lookup below compares against this node's OwnerDSP.
                    AbstractNode toDSPNode = Project.FindNodeFromID(toNodeId, fileNodeSearchList);

                    XmlNode fromNode = node["From"];
                    string fromNodeId = fromNode.Attributes["nodeID"].Value;
                    if(CollisionNodes != null)
                    {
                        if (CollisionNodes.Select(n => n.Item2).Contains(fromNodeId))
                        {
                            isCollision = true;
                            // The From ID is renamed only by an entry whose owner matches the To
                            // node's owner, so a link inside one owner keeps both ends together.
                            // isCollision is set even if no such entry exists, and that leaves the
                            // ID unchanged. A To node that is not found matches no entry; nodes
                            // without an owner match each other.
                            var revToRenamedNode = CollisionNodes.Where(n => n.Item2.Equals(fromNodeId)).Where(tgt => toDSPNode != null && string.Equals(tgt.Item1.OwnerDSP?.NodeID, toDSPNode.OwnerDSP?.NodeID)).FirstOrDefault(); 
                            if (revToRenamedNode != null)
                            {
                                fromNodeId = revToRenamedNode.Item3;
                            }
                        }
                    }
                        
                    TypeConverter fromAlignConverter = TypeDescriptor.GetConverter(typeof(PortAlign));
                    PortAlign fromAlign = (PortAlign)fromAlignConverter.ConvertFromString(fromNode.Attributes["align"].Value);
                    int fromIndex = int.Parse(fromNode.Attributes["index"].Value);

                    // The From node is looked up with the ID after any collision rename.
                    AbstractNode fromDSPNode = Project.FindNodeFromID(fromNodeId, fileNodeSearchList);

                    // Keeps the To ID after the first rename but before the owner-matched lookup
                    // below. It is the last fallback when searching CollisionNodes for the
                    // message.
                    string tempOrgToNodeID = toNodeId;

                    // Runs when the two ends landed under different owners after the first rename.
                    // It repeats the To rename, this time requiring the entry's owner to match the
                    // From node's owner, and then looks the To node up again. Note that the search
                    // key is the current toNodeId, which may already hold a renamed value.
                    if (isCollision && fromDSPNode != null && toDSPNode != null &&
                        toDSPNode.OwnerDSP != fromDSPNode.OwnerDSP) //250917
                    {
                        if (CollisionNodes != null)
                        {
                            if (CollisionNodes.Select(n => n.Item2).Contains(toNodeId))
                            {
                                var toRenamedNode = CollisionNodes.Where(n => n.Item2.Equals(toNodeId)).Where(tgt => string.Equals(tgt.Item1.OwnerDSP?.NodeID, fromDSPNode.OwnerDSP?.NodeID)).FirstOrDefault();
                                if (toRenamedNode != null)
                                {
                                    isCollision = true;
                                    toNodeId = toRenamedNode.Item3;
                                }
                            }
                        }
                        toDSPNode = Project.FindNodeFromID(toNodeId, fileNodeSearchList);
                    }

                    // Skips the whole link when either end's owner is a Gonzo with IsOldVersionPsx
                    // set. Such links get no message and no GraphLink.
                    if ((fromDSPNode != null && fromDSPNode.OwnerDSP != null && fromDSPNode.OwnerDSP is Gonzo && ((Gonzo)fromDSPNode.OwnerDSP).IsOldVersionPsx) || (toDSPNode != null && toDSPNode.OwnerDSP != null && toDSPNode.OwnerDSP is Gonzo && ((Gonzo)toDSPNode.OwnerDSP).IsOldVersionPsx))
                        continue;

                    if (IsRemovalMode_FIR)
                    {
                        // The From node is pooled when its To end is missing or when it is an
                        // ArrayEQ. A pooled null comes from neither case, because the first test
                        // needs a found From node.
                        if ((toDSPNode == null && fromDSPNode != null) || (fromDSPNode is ArrayEQ))
                        {
                            removedNodesPool.Add(fromDSPNode);
                        }
                        if ((fromDSPNode == null && toDSPNode != null) || (toDSPNode is Crossover))
                        {
                            // Picks the first pooled node whose NodeID shares its first five
                            // characters with the To node's NodeID. For example, To "12345678"
                            // matches a pooled "12345099". If no pooled node matches, fromDSPNode
                            // becomes null and the check below drops the link.
                            string devAndChIdx = toDSPNode.NodeID.Substring(0, 5);
                            fromDSPNode = removedNodesPool.FirstOrDefault(n => n.NodeID.Substring(0, 5).Equals(devAndChIdx));
                        }
                    }

                    // A link with a missing end is only written to the console, never added. For
                    // example: "From node [A] not found in design", followed by "Cannot link
                    // [A](2) to [B](0)".
                    if (fromDSPNode == null || toDSPNode == null) //250917
                    {
                        string msgFromToNodes;
                        if (fromDSPNode == null)
                        {
                            msgFromToNodes = "\tFrom node [" + fromNodeId + "] not found in design.\n";
                        }
                        else
                        {
                            msgFromToNodes = "\tTo node [" + toNodeId + "] not found in design.\n";
                        }
                        
                        msgFromToNodes += "\t\tCannot link [" + fromNodeId + "](" + fromIndex + ") to [" + toNodeId + "](" + toIndex + ")";
                        Console.WriteLine("In DeserializePortLinksFrom\n" + msgFromToNodes);
                        continue;
                    }

                    // For files older than 4.1 whose To end is an Output on an owner with an
                    // expansionCardManager, and where the card-type check on PortHelper passes,
                    // the link is moved. Its index becomes the Output's PinIndex and its To node
                    // becomes the IONode of the first bottom port of that Output's slot.
                    if (Project.CompareVersionTo(4.1) < 0 && toDSPNode.OwnerDSP != null 
                        && toDSPNode.OwnerDSP.expansionCardManager != null && (toDSPNode is Output) 
                        && PortHelper.IsAmplinkADATCardOut(((Output)toDSPNode).IoCardType))
                    {
                        int toNodeSlotIdx = ((Output)toDSPNode).SlotIndex;
                        toIndex = ((IONode)toDSPNode).PinIndex;
                        toDSPNode.OwnerDSP.expansionCardManager.GetPorts(toNodeSlotIdx, out NodePort[] toTopPorts, out NodePort[] toBotPorts);
                        toDSPNode = toBotPorts[0].IONode;
                    }

                    // The link is created before its attributes are read, so style, color, labels
                    // and points are set on it before any port is attached.
                    GraphLink link = new GraphLink();
                    // Applies only when either ID ends in "12" and the To node's owner is a Gonzo
                    // with patchSummingMixerWiring set. In each matching pair, one end is replaced
                    // by the summing mixer found by a derived ID.
                    if (toNodeId.EndsWith("12") || fromNodeId.EndsWith("12"))
                    {
                        if (toDSPNode.OwnerDSP is Gonzo && (toDSPNode.OwnerDSP as Gonzo).patchSummingMixerWiring)
                        {
                            string patchNodeId;
                            int key;

                            if (fromDSPNode is SGenerator && toDSPNode is ArrayEQ)
                            {
                                // Drops the last two characters of the From NodeID, multiplies by
                                // 100 and adds 13, then pads to six digits. For example, "123412"
                                // gives 1234, then 123413, then "123413".
                                key = Int32.Parse(fromDSPNode.NodeID.Remove(fromDSPNode.NodeID.Length - 2, 2)) * 100 + 13;
                                patchNodeId = key.ToString("000000");
                                toDSPNode = Project.FindSummingMixerFromID(patchNodeId);
                            }
                            else if (fromDSPNode is ArrayEQ && toDSPNode is Crossover)
                            {
                                key = Int32.Parse(fromDSPNode.NodeID.Remove(fromDSPNode.NodeID.Length - 2, 2)) * 100 + 13;
                                patchNodeId = key.ToString("000000");
                                fromDSPNode = Project.FindSummingMixerFromID(patchNodeId);
                            }
                            else if (fromDSPNode is ArrayEQ && toDSPNode is ArrayEQ)
                            {
                                key = Int32.Parse(fromDSPNode.NodeID.Remove(fromDSPNode.NodeID.Length - 2, 2)) * 100 + 13;
                                patchNodeId = key.ToString("000000");
                                toDSPNode = Project.FindSummingMixerFromID(patchNodeId);
                            }
                        }
                    }

                    // Attributes are read in document order. Only the names listed here have an
                    // effect, and any other name is ignored.
                    if (node.Attributes.Count > 0)
                    {
                        List<PointF> points = new List<PointF>();

                        foreach (XmlAttribute attr in node.Attributes)
                        {
                            if (attr.Name.Equals("orthogonal"))
                            {
                                link.Orthogonal = bool.Parse(attr.Value);
                            }
                            else if (attr.Name.Equals("style"))
                            {
                                // The style text must name a GoStrokeStyle member, or Enum.Parse
                                // throws ArgumentException.
                                link.Style = (GoStrokeStyle)Enum.Parse(typeof(GoStrokeStyle), attr.Value);
                            }
                            else if (attr.Name.Equals("pencolor"))
                            {
                                int argb;
                                // Uses the same ARGB parse and non-system-color lookup as the root
                                // wire colors. An unparsable value leaves the link's default
                                // WireColor in place.
                                if (Int32.TryParse(attr.Value, out argb))
                                {
                                    Color colorWire = Color.FromArgb(argb);

                                    foreach (Color color in Utility.ColorLookup[colorWire.ToArgb()])
                                    {
                                        if (!(color.IsSystemColor))
                                        {
                                            colorWire = color;
                                            break;
                                        }
                                    }

                                    link.WireColor = colorWire;
                                }
                            }
                            else if (attr.Name.Equals("labelstart"))
                            {
                                link.LabelStart = attr.Value;
                            }
                            else if (attr.Name.Equals("labelmiddle"))
                            {
                                link.LabelMiddle = attr.Value;
                            }
                            else if (attr.Name.Equals("labelend"))
                            {
                                link.LabelEnd = attr.Value;
                            }
                            else if (attr.Name.Equals("labelcolor"))
                            {
                                int argb;
                                // Uses the same parse and lookup for the label text color.
                                if (Int32.TryParse(attr.Value, out argb))
                                {
                                    Color colorLabel = Color.FromArgb(argb);

                                    foreach (Color color in Utility.ColorLookup[colorLabel.ToArgb()])
                                    {
                                        if (!(color.IsSystemColor))
                                        {
                                            colorLabel = color;
                                            break;
                                        }
                                    }

                                    link.LabelColor = colorLabel;
                                }
                            }
                            else if (attr.Name.Equals("labelbgcolor"))
                            {
                                int argb;
                                // Uses the same parse and lookup for the label background color.
                                if (Int32.TryParse(attr.Value, out argb))
                                {
                                    Color colorLabelBg = Color.FromArgb(argb);

                                    foreach (Color color in Utility.ColorLookup[colorLabelBg.ToArgb()])
                                    {
                                        if (!(color.IsSystemColor))
                                        {
                                            colorLabelBg = color;
                                            break;
                                        }
                                    }

                                    link.LabelBgColor = colorLabelBg;
                                }
                            }
                            else if (attr.Name.StartsWith("point"))
                            {
                                // Each attribute whose name starts with "point" holds "x,y". A
                                // pair where either part fails float.TryParse is dropped and adds
                                // no point.
                                string[] tokenPoint = attr.Value.Split(',');

                                float x, y;
                                if (float.TryParse(tokenPoint[0], out x) && float.TryParse(tokenPoint[1], out y))
                                {
                                    points.Add(new PointF(x, y));
                                }
                            }
                        }

                        if (points.Count() > 0)
                        {
                            try
                            {
                                // The stored points are wrapped in two zero points at each end
                                // before SetPoints. So two stored points give a six-entry array,
                                // from (0,0),(0,0) through the stored pair to (0,0),(0,0). Any
                                // exception here is logged and the link goes on without custom
                                // points.
                                link.RealLink.ClearPoints();
                                PointF px0 = new PointF(0.0f, 0.0f);

                                List<PointF> arrPointsTemp = new List<PointF>();
                                arrPointsTemp.AddRange(new PointF[] { px0, px0 });
                                arrPointsTemp.AddRange(points);
                                arrPointsTemp.AddRange(new PointF[] { px0, px0 });

                                link.RealLink.SetPoints(arrPointsTemp.ToArray());
                            }
                            catch (Exception ex)
                            {
                                ApplicationLog.Log.Error(ex, "Wire SetPoints error");
                            }
                        }
                    }
                    else
                    {
                        // With no attributes at all, the link is set to non-orthogonal and to the
                        // GoStrokeStyle value zero.
                        link.Orthogonal = false;
                        link.Style = 0;
                    }

                    // Set when the chosen From or To port is hidden and the wire is not a Logic
                    // wire. The link is then not added to any layer.
                    bool isDanteHidden = false; // this flag have meaning only for Dante external
                    // A negative index on either end skips port hookup entirely, so the link is
                    // never added to a layer.
                    if (fromIndex >= 0 && toIndex >= 0)
                    {
                        NodePort[] nodePorts = null;
                        try
                        {
                            // The From port list is picked by the From align. BOTTOM and any other
                            // value share the default branch.
                            switch (fromAlign)
                            {
                                case PortAlign.LEFT:
                                    nodePorts = fromDSPNode.GetLeftPorts();
                                    break;
                                case PortAlign.RIGHT:
                                    //1906. FromPort fix patch for PSX
                                    if (fromDSPNode is Gonzo)
                                    {
                                        // A Gonzo with too few right ports refreshes them through
                                        // UpdatePortsForCard before the list is read, so the
                                        // stored index can fit.
                                        if (fromDSPNode.GetRightPorts().Length <= fromIndex)
                                        {
                                            (fromDSPNode as Gonzo).UpdatePortsForCard();
                                        }
                                    }
                                    // S patch aboout old version channel matrix output index like 0MX, 1MX
                                    if (Project.CompareVersionTo(4.10005) < 0)
                                    {
                                        if (fromDSPNode is NetworkNode && ((NetworkNode)(fromDSPNode)).expansionCardManager != null)
                                        {
                                            // For files older than 4.10005, the stored index is
                                            // passed to the card manager to map it to its current
                                            // position, using the loading file's version.
                                            fromIndex = ((NetworkNode)(fromDSPNode)).expansionCardManager.MapHistoricalPortIndex(fromIndex, PortAlign.RIGHT, Project.LoadingFileVersionObj);
                                        }
                                    }
                                    // E

                                    // S patch for versions before 4.5
                                    if (Project.CompareVersionTo(4.5) < 0)
                                    {
                                        // For files older than 4.5, a nonzero output index on an
                                        // AMM moves up by one. Index 0 stays 0 and index 2 becomes
                                        // 3.
                                        if (fromDSPNode is AMM && fromIndex != 0)
                                        {
                                            fromIndex++;
                                        }
                                    }
                                    // E

                                    if (!fromDSPNode.Visible)
                                    {
                                        //1906. It seems this log is impossible, just debug code for investigation
                                        ApplicationLog.Debug("Link from hidden channel");
                                    }
                                    nodePorts = fromDSPNode.GetRightPorts();
                                    break;
                                case PortAlign.TOP:
                                    nodePorts = fromDSPNode.GetTopPorts();
                                    break;
                                default:
                                    //1906. FromPort fix patch for PSX
                                    if (fromDSPNode is Gonzo)
                                    {
                                        if (fromDSPNode.GetBottomPorts().Length <= fromIndex)
                                        {
                                            (fromDSPNode as Gonzo).UpdatePortsForCard();
                                        }
                                    }
                                    nodePorts = fromDSPNode.GetBottomPorts();
                                    break;
                            }

                            Color oldColor = link.WireColor;
                            // When the index is past the list, no FromPort is set, but the To side
                            // below still runs.
                            if (nodePorts.Length > fromIndex)
                            {
                                NodePort fromPort = nodePorts[fromIndex];
                                // A hidden port is made visible only while FromPort is assigned,
                                // then hidden again, so its visibility ends up as before.
                                if (!fromPort.Visible)
                                {
                                    fromPort.Visible = true;
                                    link.FromPort = fromPort;
                                    fromPort.Visible = false;
                                }
                                else
                                {
                                    link.FromPort = fromPort;
                                }

                                link.WireColor = oldColor; // If I don't restore it, it mistakes. Can't find reason.
                                if (!nodePorts[fromIndex].Visible && link.WireType != WireInfoType.Logic)
                                {
                                    isDanteHidden = true;
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures are sorted by comparing against the right-port count,
                            // whatever the align was. If the index is at or past it, the link is
                            // logged and skipped. Any other failure is wrapped in
                            // FileReadException, with a marker added to the original exception's
                            // Data.
                            if (fromIndex >= fromDSPNode.GetRightPorts().Length) //2105. Please refer to History 
                            {
                                ApplicationLog.Debug($"\n\n#####  Port index ({fromIndex + 1}) exceeds number of output ports for " +
                                  $"{fromDSPNode.LabelString}");
                                continue;
                            }
                            else
                            {
                                ex.Data.Add("Exception type re-thrown", "FileReadException");
                                throw new FileReadException("FileReadException occurred", ex);
                            }

                        }

                        // from -> to
                        bool bToPortAbnormal = false;
                        // Stays 0 when the To align matches no case. In that case toIndex 0 counts
                        // as equal and any higher index counts as greater.
                        int numPorts = 0;
                        if (toDSPNode == null)
                        {
                            bToPortAbnormal = true;
                        }
                        else
                        {
                            switch (toAlign)
                            {
                                case PortAlign.LEFT:
                                    nodePorts = toDSPNode.GetLeftPorts();
                                    numPorts = nodePorts.Length;
                                    break;
                                case PortAlign.RIGHT:
                                    nodePorts = toDSPNode.GetRightPorts();
                                    numPorts = nodePorts.Length;
                                    break;
                                case PortAlign.TOP:
                                    nodePorts = toDSPNode.GetTopPorts();
                                    numPorts = nodePorts.Length;
                                    break;
                                case PortAlign.BOTTOM:
                                    //1906. ToPort fix patch for PSX
                                    if (toDSPNode is Gonzo)
                                    {
                                        if (toDSPNode.GetBottomPorts().Length <= toIndex)
                                        {
                                            (toDSPNode as Gonzo).UpdatePortsForCard();
                                        }
                                    }
                                    nodePorts = toDSPNode.GetBottomPorts();
                                    numPorts = nodePorts.Length;
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Marks the To port as abnormal for the debug log only, and the link is
                        // still attached below. For example, with 8 ports, toIndex 9 is abnormal,
                        // and toIndex 8 is abnormal unless the node is a Gonzo with
                        // SetCardAfterBringUp set.
                        if (toIndex > numPorts)
                        {
                            bToPortAbnormal = true;
                        }
                        if (toIndex == numPorts) // this condition improving the problem that error when DSP init is not successful
                        {
                            if (!(toDSPNode is Gonzo) || !(toDSPNode as Gonzo).SetCardAfterBringUp)
                            {
                                bToPortAbnormal = true;
                            }
                        }

                        if (bToPortAbnormal)
                        {
                            ApplicationLog.Debug("DeserializePortLinksFrom: Either toNode is null or it cannot handle link");
                        }

                        if (toDSPNode != null)
                        {
                            try
                            {
                                Color oldColor = link.WireColor;
                                NodePort[] toPorts;
                                switch (toAlign)
                                {
                                    case PortAlign.LEFT:
                                        //1906. ToPort fix patch for PSX
                                        if (toDSPNode is Gonzo)
                                        {
                                            if (toDSPNode.GetLeftPorts().Length <= toIndex)
                                            {
                                                (toDSPNode as Gonzo).UpdatePortsForCard();
                                            }
                                        }

                                        // S patch about the empty number of channel with pre version PSX of 4.1
                                        if (Project.CompareVersionTo(4.1) < 0)
                                        {
                                            // For files older than 4.1, the first link to a Gonzo
                                            // whose index is at or past NumChannels is moved to
                                            // index NumChannels. Any later such link to that Gonzo
                                            // is skipped, because continue inside the switch goes
                                            // on to the next PortLink. For example, with 16
                                            // channels, index 20 becomes 16 and a second one at 18
                                            // is dropped.
                                            if (toDSPNode is Gonzo && toIndex >= ((Gonzo)toDSPNode).NumChannels)
                                            {
                                                if (gonzos.Contains<AbstractNode>(toDSPNode))
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    gonzos.Add((Gonzo)toDSPNode);
                                                    toIndex = ((Gonzo)toDSPNode).NumChannels;
                                                }
                                            } 
                                        }

                                        // E

                                        if (!toDSPNode.Visible)
                                        {
                                            ApplicationLog.Debug("Link to hidden channel");
                                        }

                                        if (Project.CompareVersionTo(4.10005) < 0)
                                        {
                                            if (toDSPNode is NetworkNode && ((NetworkNode)(toDSPNode)).expansionCardManager != null)
                                            {
                                                // For files older than 4.10005, this applies the
                                                // same historical index mapping as the From side,
                                                // now for LEFT ports.
                                                toIndex = ((NetworkNode)(toDSPNode)).expansionCardManager.MapHistoricalPortIndex(toIndex, PortAlign.LEFT, Project.LoadingFileVersionObj);
                                            }
                                        }

                                        // S patch for 4.5 amm
                                        if (Project.CompareVersionTo(4.5) < 0)
                                        {
                                            // For files older than 4.5, an input index on an AMM
                                            // moves up by three, so 1 becomes 4. This is applied
                                            // after the channel and card-mapping steps.
                                            if (toDSPNode is AMM)
                                            {
                                                toIndex += 3;
                                            }
                                        }

                                        toPorts = toDSPNode.GetLeftPorts();
                                        break;
                                    case PortAlign.RIGHT:
                                        toPorts = toDSPNode.GetRightPorts();
                                        break;
                                    case PortAlign.TOP:
                                        toPorts = toDSPNode.GetTopPorts();
                                        break;
                                    default:
                                        toPorts = toDSPNode.GetBottomPorts();
                                        break;
                                }

                                // When toIndex is past the list, ToPort stays unset and the link
                                // still goes on to the layer step.
                                if (toPorts.Length > toIndex)
                                {
                                    NodePort nodeToPort = toPorts[toIndex];
                                    if (!nodeToPort.Visible)
                                    {
                                        nodeToPort.Visible = true;
                                        link.ToPort = toPorts[toIndex];
                                        nodeToPort.Visible = false;
                                    }
                                    else
                                    {
                                        link.ToPort = toPorts[toIndex];
                                    }

                                    //25-03-29 Resolve removing last workspace to remaining two workspaces
                                    if(link.WireType != WireInfoType.Logic && link.ToPort != null && link.ToPort.LinksCount > 1)
                                    {
                                        if(toAlign == PortAlign.LEFT || toAlign == PortAlign.BOTTOM)
                                        {
                                            continue;
                                        }
                                    }
                                }

                                // WireColor is restored after setting ToPort, as it was after
                                // setting FromPort.
                                link.WireColor = oldColor;
                            }
                            catch (Exception ex)
                            {
                                // Failures are sorted by comparing against the left-port count. If
                                // the index is at or past it, the link is logged and skipped.
                                // Anything else is rethrown as FileReadException.
                                if (toIndex >= toDSPNode.GetLeftPorts().Length) //2105. Please refer to History 
                                {
                                    ApplicationLog.Debug($"\n\n#####  Port index ({toIndex + 1}) exceeds number of input ports for " +
                                          $"{toDSPNode.LabelString}");
                                    continue;
                                }
                                else
                                {
                                    ex.Data.Add("Exception type re-thrown", "FileReadException");
                                    throw new FileReadException("FileReadException occurred", ex);
                                }

                            }

                            // nodePorts still holds the list filled by the earlier To-side check,
                            // which is indexed here with the possibly patched toIndex.
                            if (nodePorts != null && nodePorts.Length > toIndex && !nodePorts[toIndex].Visible && link.WireType != WireInfoType.Logic)
                            {
                                isDanteHidden = true;
                            }

                            if (isDanteHidden)
                            {
                                // printDanteMsg is left set for code outside this method. Both
                                // node-port references are cleared so the hidden link stays
                                // detached.
                                printDanteMsg = true; // See if valid dante is really properly connected again.
                                link.ToNodePort = null;
                                link.FromNodePort = null;
                            }
                            else
                            {
                                Color oldColor = link.WireColor;
                                // The layer is chosen by the From port's kind. A LogicIn or
                                // LogicOut port puts the link in the To node's document's
                                // LogicLayer, and all other links go to its LinksLayer.
                                if (link.FromNodePort != null &&
                                    (link.FromNodePort.PortKind == PortKind.LogicIn ||
                                     link.FromNodePort.PortKind == PortKind.LogicOut))
                                {
                                    toDSPNode.View.GraphDoc.LogicLayer.Add(link);
                                }
                                else
                                {
                                    toDSPNode.View.GraphDoc.LinksLayer.Add(link);
                                }
                                if(isCollision && CollisionNodes != null)
                                {
                                    // Looks for collision entries under the final To ID, then the
                                    // final From ID, then the To ID before the owner-matched
                                    // lookup. The message is built only when the first non-empty
                                    // search finds exactly two entries.
                                    var cvtPorts = CollisionNodes.Where(n => n.Item2.Equals(toNodeId));

                                    if(cvtPorts.Count() == 0)
                                    {
                                        cvtPorts = CollisionNodes.Where(n => n.Item2.Equals(fromNodeId));
                                    }
                                    
                                    if (cvtPorts.Count() == 0)
                                    {
                                        cvtPorts = CollisionNodes.Where(n => n.Item2.Equals(tempOrgToNodeID));
                                    }

                                    if (cvtPorts != null && cvtPorts.Count() == 2)
                                    {
                                        //250704 
                                        string cts0 = cvtPorts.ElementAt(0).Item1.OwnerDSP.LabelString;
                                        string cn0 = cvtPorts.ElementAt(0).Item1.LabelString;
                                        string cts1 = cvtPorts.ElementAt(1).Item1.OwnerDSP.LabelString;
                                        string cn1 = cvtPorts.ElementAt(1).Item1.LabelString;

                                        StringBuilder sb = new StringBuilder();
                                        sb.Append($"There was a NodeID collision between \"{cts0}: {cn0}\" and \"{cts1}: {cn1}\".\n");                                        sb.Append($"The NodeID of \"{cts1}: {cn1}\" was changed.\n");
                                        sb.Append($"Please validate whether the configuration around these blocks is appropriate."); //250704

                                        string thisMsg = sb.ToString();
                                        // Shows the message box only when the text differs from
                                        // the one kept from the last message built. It is then
                                        // stored for that comparison.
                                        if (!msg.Equals(thisMsg))
                                        {
                                            MessageBox.Show(thisMsg, "ControlSpace Designer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        
                                        msg = thisMsg;
                                    }
                                }
                                
                                // The color is restored after the link joins a layer. Then its
                                // route and labels are refreshed so the drawing reflects the ports
                                // just set.
                                link.WireColor = oldColor;                                
                                link.UpdateRoute();
                                link.RefreshLabelProperty();
                            }
                        }
                    }
                }
                else if (node.Name == "FrontLinks")
                {
                    foreach (XmlNode linkNode in node)
                    {
                        // Each FrontLinks child carries a tab index and a boolean. An index at or
                        // past Project.TabPages.Count is ignored.
                        int index = int.Parse(linkNode.Attributes["index"].Value);

                        if (index < Project.TabPages.Count)
                        {
                            bool value = Boolean.Parse(linkNode.Attributes["value"].Value);
                            // Only a true value on a tab whose Tag is a GraphView calls
                            // CommandChangeLinkLayer. A false value changes nothing.
                            if (value)
                            {
                                if (Project.TabPages[index].Tag is GraphView)
                                {
                                    (Project.TabPages[index].Tag as GraphView).CommandChangeLinkLayer();
                                }
                            }
                        }
                    }
                }
            }

            // This pass runs after every link is built, so each CRR's link backup includes the
            // links just added. It applies to files below the first version or exactly equal to
            // the second version.
            Version verRefUprSftCh = new Version(5, 0, 2, 984);
            Version verRefErr = new Version(5, 0, 2, 989); // This max version is of Proj_ver_5.0.2.989.lgc file protected by DRM key
            if ((Project.LoadingFileVersionObj.CompareTo(verRefUprSftCh) < 0)
                || Project.LoadingFileVersionObj.CompareTo(verRefErr) == 0)
            {
                // GetAbstractNodes is called with -1. For each CRR, links are backed up before its
                // ports are removed and rebuilt, and restored afterwards.
                foreach (var v in Project.GetAbstractNodes<CRR>(-1))
                {
                    v.BackupCurrentLinks_v5_03(true);
                    // The rebuild position is one past the first left port of type RCAMMChain. For
                    // example, if that port is at index 3, inputs are removed and re-added from 4.
                    int amm = v.FindFirstIndexByTypeFromLeftPorts(CRR.CrrPortType.RCAMMChain) + 1;
                    v.RemoveRmInputs(amm);
                    v.AddRmInputs(amm);
                    v.RemoveRmOutputs();
                    v.AddRmOutputs();
                    v.RestoreLinks_v5_03(false); // Links should be restored because of maintaining Rev State
                    v.UpdatePortLabelProperty();
                }
            }
        }
    }
}
