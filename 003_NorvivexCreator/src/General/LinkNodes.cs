/*
 * Builds diagram content from XML template files and joins node ports with locked links.
 * LoadTemplateFile runs in three passes. It loads nested templates recursively, then places the
 * template's own nodes in the owner's composite view, then resolves each port link through a table
 * keyed by the ids written in the file. That table, together with the caller's unlinkedInputs and
 * unlinkedOutputs lists, is the state the passes share. Nodes and sub-templates must be registered
 * before links are read, and a nested load fills its template's unlinked lists before the parent
 * sizes its binding flags from them.
 */
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Northwoods.Go;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// Has no fields, so every call works only on the nodes, lists and documents passed to it.
    /// </summary>
    public class LinkNodes
    {
        /// <summary>
        /// Links a right port of one node to a left port of another node
        /// </summary>
        public void GenericNodeLink(AbstractNode fromNode, AbstractNode toNode, int fromPortIndex, int toPortIndex)
        {
            // The link is locked against moving, deleting, reshaping and resizing but can be
            // copied. Port indexes are not checked before indexing.
            GraphLink _link = new GraphLink()
            {
                Orthogonal = true,
                Style = GoStrokeStyle.RoundedLineWithJumpOvers,
                FromPort = fromNode.GetRightPorts()[fromPortIndex],
                ToPort = toNode.GetLeftPorts()[toPortIndex],
                Movable = false,
                Deletable = false,
                Reshapable = false,
                Resizable = false,
                Copyable = true
            };

            (toNode.View ?? fromNode.View).GraphDoc.LinksLayer.Add(_link);
        }
        /// <summary>
        /// Every position stored in the file is shifted by viewOffset. The node pass reads
        /// ownerNode as a Gonzo. The two lists are appended to and pruned so that they end up
        /// holding nodes whose ports the file leaves free.
        /// </summary>
        public void LoadTemplateFile(string fileFullName, AbstractNode ownerNode,
            Point viewOffset, List<AbstractNode> unlinkedInputs, List<AbstractNode> unlinkedOutputs)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // A missing file or malformed XML throws here, before anything is added.
            xmlDoc.Load(fileFullName);

            // Without a Template root the method returns and leaves both lists untouched.
            XmlNode templateRoot = xmlDoc["Template"];
            // Maps each node id as written in the file to the node object, so PortLink entries can
            // find their ends after the ids are rewritten.
            Hashtable nodeCollection = new Hashtable();

            if (templateRoot == null)
                return;

            XmlNode xmlNodes = templateRoot["Nodes"];
            XmlNode portLinks = templateRoot["PortLinks"];
            XmlNode subTemplates = templateRoot["Templates"];
            // Collects the sub-template nodes so their still-free ports can be passed up after all
            // links are read.
            List<TemplateNode> _recursiveList = new List<TemplateNode>();
            Gonzo gonzoNode = ownerNode as Gonzo;

            if(subTemplates != null)
            {
                foreach (XmlNode item in subTemplates)
                {
                    if(item.Name == "Template")
                    {
                        AbstractNode _node = ProjectFileDeserializer.DeserializeNodeFrom(item);
                        if (_node != null)
                        {
                            TemplateNode _tn = _node as TemplateNode;
                            _recursiveList.Add(_tn);

                            // Nested positions are relative to the sub-template, so its stored
                            // location plus this file's offset becomes the nested offset. For
                            // example, a body at (100,50) with an offset of (10,20) gives
                            // (110,70).
                            Point _subOffset = new Point(0, 0);
                            _subOffset.X = (int)_node.BodyLocation.X + viewOffset.X;
                            _subOffset.Y = (int)_node.BodyLocation.Y + viewOffset.Y;

                            // This fills _tn's own unlinked lists from the nested file, and it has
                            // to finish before the binding arrays below are sized from them.
                            LoadTemplateFile(_tn.Path, ownerNode, _subOffset, _tn.UnlinkedInputs, _tn.UnlinkedOutputs);

                            string _oldNodeId = _tn.NodeId;
                            int _newNodeId = IDEForm.Instance.GetUsableNodeID();
                            // Registered under the old id because links in this file still use it.
                            // The node then receives a fresh id from the form.
                            nodeCollection[_oldNodeId] = _node;
                            string _formKey = _newNodeId.ToString();

                            _tn.NodeId = _formKey;

                            // There is one flag per exposed inner node. A link in this file that
                            // lands on that slot sets its flag to true, and slots still false at
                            // the end are passed up.
                            _tn.InputBindings = new bool[_tn.UnlinkedInputs.Count];
                            _tn.OutputBindings = new bool[_tn.UnlinkedOutputs.Count];

                            for (int index = 0; index < _tn.UnlinkedInputs.Count; index++)
                            {
                                _tn.InputBindings.SetValue(false, index);
                            }

                            for (int index = 0; index < _tn.UnlinkedOutputs.Count; index++)
                            {
                                _tn.OutputBindings.SetValue(false, index);
                            }
                        }
                    }
                }
            }

            if (xmlNodes != null)
            {
                foreach (XmlNode nodeItem in xmlNodes)
                {
                    if (nodeItem.Name == "Node")
                    {
                        AbstractNode node = ProjectFileDeserializer.DeserializeNodeFrom(nodeItem);

                        // These two node types are listed once per left port, so each input port
                        // counts as a separate free entry. Each link that reaches the node removes
                        // only one of them. Every node is listed once as a free output.
                        if ((node is SummingMixer) || (node is BackupStrategy))
                        {
                            int portCount = node.GetLeftPorts().Length;
                            for (int i = 0; i < portCount; ++i)
                            {
                                unlinkedInputs.Add(node);
                            }
                        }
                        unlinkedOutputs.Add(node);

                        string _oldNodeId = node.NodeID;
                        int ioColumn = gonzoNode.DeviceIndex;
                        // The id is built from position as device, row and column digits. For
                        // example, with DeviceIndex 2, a total Y of 190 and a total X of 416:
                        // (190-70)/60+1 = 3 and (416-128)/144+1 = 3, so the key is 2*100+3*10+3 =
                        // 233, formatted as "000233".
                        int paramsColumn = (viewOffset.Y + (int)node.BodyLocation.Y - 70) / 60 + 1;
                        int modColumn = (viewOffset.X + (int)node.BodyLocation.X - 128) / 144 + 1;

                        int _formKeyNumber = ioColumn * 100 + paramsColumn * 10 + modColumn;

                        // On PowerShareX owners, SP module nodes take their id from the owner's
                        // own lookup instead of the position formula.
                        if (gonzoNode.IsPowerShareX)
                        {
                            if (node as SPModuleNode != null)
                            {
                                _formKeyNumber = gonzoNode.GetNodeIdFromPSXSPModule(node as SPModuleNode, ioColumn, paramsColumn);
                            }
                        }
                        // Stored under the file's id before NodeID is replaced a few lines below.
                        nodeCollection[_oldNodeId] = node;

                        node.OwnerDSP = gonzoNode;
                        node.LayoutChildren(null);

                        // Moves the node from template coordinates into the owner's view.
                        node.BodyLocation = new PointF(node.BodyLocation.X + viewOffset.X, node.BodyLocation.Y + viewOffset.Y);
                        // PowerShareX summing mixers recompute their block bounds after the move.
                        if (gonzoNode.IsPowerShareX && node as SummingMixer != null)
                        {
                            (node as SummingMixer).UpdateBlockBoundsForPSX();
                        }

                        string _formKey = _formKeyNumber.ToString("000000");
                        node.NodeID = _formKey;
                        node.AllowCopyNodeId();

                        // Nodes are locked in the same way as links, so the template layout can't
                        // be edited by hand.
                        node.Movable = false;
                        node.Deletable = false;
                        node.Reshapable = false;
                        node.Resizable = false;
                        node.Copyable = true; //allow copy only

                        // Any node other than an IONode hides its label when its title is shown.
                        if ( !(node is IONode)
                            && node.Title.Visible)
                        {
                            node.Label.Visible = false;
                        }

                        // An old-version PowerShareX owner without a composite view gets one
                        // created first. Otherwise the view must already exist.
                        if (gonzoNode.CompositeView == null && gonzoNode.IsOldVersionPsx)
                        {
                            IDEForm.Instance.AddGonzoView(gonzoNode);
                        }

                        gonzoNode.CompositeView.GraphDoc.Add(node);
                        // Port shapes are refreshed only after the node is in the document.
                        node.UpdatePortShape();
                    }
                }
            }

            if (portLinks != null)
            {
                foreach (XmlNode linkItem in portLinks)
                {
                    if (linkItem.Name == "PortLink")
                    {
                        // Alignment text goes through the enum's type converter. Both ends are
                        // resolved through the id table, and removing a node from the free lists
                        // uses up one of its listed entries.
                        XmlNode toNode = linkItem["To"];
                        PortAlign toPortAlign = (PortAlign)TypeDescriptor.GetConverter(typeof(PortAlign)).ConvertFromString(toNode.Attributes["align"].Value);
                        string toNodeId = toNode.Attributes["nodeID"].Value;
                        AbstractNode realToNode = (AbstractNode)nodeCollection[toNodeId];
                        unlinkedInputs.Remove(realToNode);
                        int toPortIndex = int.Parse(toNode.Attributes["index"].Value);

                        XmlNode fromNode = linkItem["From"];
                        PortAlign fromPortAlign = (PortAlign)TypeDescriptor.GetConverter(typeof(PortAlign)).ConvertFromString(fromNode.Attributes["align"].Value);
                        string fromNodeId = fromNode.Attributes["nodeID"].Value;
                        AbstractNode realFromNode = (AbstractNode)nodeCollection[fromNodeId];
                        unlinkedOutputs.Remove(realFromNode);
                        int fromPortIndex = int.Parse(fromNode.Attributes["index"].Value);

                        GraphLink _link = new GraphLink();
                        // Only the orthogonal and style attributes shape the link. A PortLink with
                        // no attributes at all becomes a plain straight line.
                        if (linkItem.Attributes.Count > 0)
                        {
                            foreach (XmlAttribute attrItem in linkItem.Attributes)
                            {
                                // orthogonal
                                if (attrItem.Name.Equals("orthogonal"))
                                {
                                    _link.Orthogonal = bool.Parse(attrItem.Value);
                                }

                                // LinkStyle
                                if (attrItem.Name.Equals("style"))
                                {
                                    _link.Style = (GoStrokeStyle)Enum.Parse(typeof(GoStrokeStyle), attrItem.Value);
                                }
                            }
                        }
                        else
                        {
                            _link.Orthogonal = false;
                            _link.Style = GoStrokeStyle.Line;
                        }

                        TemplateNode fromTemplateNode = null;
                        AbstractNode linkToNode = null;
                        try
                        {
                            // binding connection to input port of template node.
                            if (realFromNode is TemplateNode)
                            {
                                fromTemplateNode = realFromNode as TemplateNode;

                                if (fromPortAlign == PortAlign.LEFT)
                                {
                                    linkToNode = fromTemplateNode.UnlinkedInputs[fromPortIndex];
                                    fromTemplateNode.InputBindings.SetValue(true, fromPortIndex);

                                    _link.FromPort = linkToNode.GetLeftPorts()[0];

                                    linkToNode.GetLeftPorts()[0].IsValidSingleLink = true;
                                }
                                else if (fromPortAlign == PortAlign.RIGHT)
                                {
                                    // With no exposed outputs the source port stays unset and the
                                    // link is still added.
                                    if (fromTemplateNode.UnlinkedOutputs.Count > 0)
                                    {
                                        linkToNode = fromTemplateNode.UnlinkedOutputs[fromPortIndex];
                                        fromTemplateNode.OutputBindings.SetValue(true, fromPortIndex);

                                        _link.FromPort = linkToNode.GetRightPorts()[0];

                                        linkToNode.GetRightPorts()[0].IsValidSingleLink = true;
                                    }
                                }
                            }
                            else
                            {
                                // generic connection
                                if (fromPortAlign == PortAlign.LEFT)
                                {
                                    _link.FromPort = realFromNode.GetLeftPorts()[fromPortIndex];
                                }
                                else if (fromPortAlign == PortAlign.RIGHT)
                                {
                                    _link.FromPort = realFromNode.GetRightPorts()[fromPortIndex];
                                }
                                else if (fromPortAlign == PortAlign.TOP)
                                {
                                    _link.FromPort = realFromNode.GetTopPorts()[fromPortIndex];
                                }
                                else
                                {
                                    _link.FromPort = realFromNode.GetBottomPorts()[fromPortIndex];
                                }

                                // The right port at this index is flagged whatever the alignment
                                // was.
                                realFromNode.GetRightPorts()[fromPortIndex].IsValidSingleLink = true;
                            }
                        }
                        catch (Exception e)
                        {
                            ApplicationLog.Error(e);
                            ApplicationLog.Debug("Invalid Link (Node = " + realFromNode.LabelString + ", Port = " + fromPortIndex + ")\n" + e);
                            continue;
                        }

                        try
                        {
                            // binding connection to output port of template node.
                            if (realToNode is TemplateNode)
                            {
                                TemplateNode toTemplateNode = realToNode as TemplateNode;

                                if (toPortAlign == PortAlign.LEFT)
                                {
                                    linkToNode = toTemplateNode.UnlinkedInputs[toPortIndex];
                                    toTemplateNode.InputBindings.SetValue(true, toPortIndex);

                                    _link.ToPort = linkToNode.GetLeftPorts()[0];
                                }
                                else if (toPortAlign == PortAlign.RIGHT)
                                {
                                    linkToNode = toTemplateNode.UnlinkedOutputs[toPortIndex];
                                    toTemplateNode.OutputBindings.SetValue(true, toPortIndex);

                                    _link.ToPort = linkToNode.GetRightPorts()[0];
                                }
                            }
                            else
                            {
                                // generic connection
                                if (toPortAlign == PortAlign.LEFT)
                                {
                                    _link.ToPort = realToNode.GetLeftPorts()[toPortIndex];
                                }
                                else if (toPortAlign == PortAlign.RIGHT)
                                {
                                    _link.ToPort = realToNode.GetRightPorts()[toPortIndex];
                                }
                                else if (toPortAlign == PortAlign.TOP)
                                {
                                    _link.ToPort = realToNode.GetTopPorts()[toPortIndex];
                                }
                                else
                                {
                                    _link.ToPort = realToNode.GetBottomPorts()[toPortIndex];
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            ApplicationLog.Error(e);
                            ApplicationLog.Debug("Invalid Link (Node = " + realToNode.LabelString + ", Port = " + toPortIndex + ")\n" + e);
                            continue;
                        }

                        // Bend points are applied only to orthogonal links. "point1" sets link
                        // point 2 and "point2" sets point 3, each shifted by the view offset, and
                        // any other point attribute is ignored.
                        if (linkItem.Attributes.Count > 0)
                        {
                            foreach (XmlAttribute attributeItem in linkItem.Attributes)
                            {
                                if (_link.RealLink.Orthogonal && attributeItem.Name.StartsWith("point"))
                                {
                                    string id = attributeItem.Name.Replace("point", "");

                                    if (id.Equals("1"))
                                    {
                                        string[] point = attributeItem.Value.Split(',');
                                        _link.RealLink.SetPoint(2, new PointF(float.Parse(point[0]) + viewOffset.X,
                                                                              float.Parse(point[1]) + viewOffset.Y));
                                    }

                                    if (id.Equals("2"))
                                    {
                                        string[] point = attributeItem.Value.Split(',');
                                        _link.RealLink.SetPoint(3, new PointF(float.Parse(point[0]) + viewOffset.X,
                                                                              float.Parse(point[1]) + viewOffset.Y));
                                    }
                                }
                            }
                        }

                        // Gets the same lock as links made by GenericNodeLink.
                        _link.Movable = false;
                        _link.Deletable = false;
                        _link.Reshapable = false;
                        _link.Resizable = false;
                        _link.Copyable = true; //allow copy only

                        // Links always go to the owner's composite view, not to the nodes' own
                        // views.
                        gonzoNode.CompositeView.GraphDoc.LinksLayer.Add(_link);
                    }
                }
            }

            // find out free port of sub templates, and add to unlinked port list of this node.
            foreach (TemplateNode _stn in _recursiveList)
            {
                // Flags were set by links whose source or target was the sub-template. The free
                // entries are appended after this file's own nodes, so a parent template sees them
                // as its own free ports.
                for (int index = 0; index < _stn.UnlinkedInputs.Count; index++)
                {
                    if ((bool)_stn.InputBindings.GetValue(index) == false)
                    {
                        AbstractNode _un = _stn.UnlinkedInputs[index];
                        unlinkedInputs.Add(_un);
                    }
                }

                // Outputs follow the same rule, using OutputBindings.
                for (int index = 0; index < _stn.UnlinkedOutputs.Count; index++)
                {
                    if ((bool)_stn.OutputBindings.GetValue(index) == false)
                    {
                        AbstractNode _un = _stn.UnlinkedOutputs[index];
                        unlinkedOutputs.Add(_un);
                    }
                }
            }
        }
    }
}
