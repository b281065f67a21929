using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Northwoods.Go;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// The objects cut or copied from a drawing (the main window's edit clipboard, and the one
    /// that duplicating fills just before it pastes), and the block whose parameters Copy
    /// Parameters took. Pasting makes new copies each time, so one copy can be pasted often.
    /// </summary>
    public class EditClipboard
    {
        private GoObject[] objects = new GoObject[0];
        private AbstractNode copyParameterBase;

        public bool IsEmpty
        {
            get { return objects.Length == 0; }
        }

        /// <summary>
        /// The bounds of the objects held, as they were when they were set.
        /// </summary>
        public RectangleF ObjectsRect { get; private set; }

        public void SetGoObjects(GoObject[] goObjects)
        {
            objects = (goObjects ?? new GoObject[0]).Where(obj => obj != null).ToArray();
            ObjectsRect = objects.Length == 0 ? RectangleF.Empty : objects.Select(obj => obj.Bounds).Aggregate(RectangleF.Union);
        }

        public GoObject[] GetGoObjects()
        {
            return objects;
        }

        public void Clear()
        {
            SetGoObjects(null);
        }

        public void SetCopyParameterBase(AbstractNode node)
        {
            copyParameterBase = node;
        }

        public AbstractNode GetCopyParameterBase()
        {
            return copyParameterBase;
        }

        /// <summary>
        /// New blocks of the same definitions and parameters at the same places, text notes, and
        /// the links whose both ends are among the copied blocks (joined to the same ports of the
        /// copies). With copyLabels the copies keep the labels too. owner, when given, is the block
        /// or device the copies are made for; their DSP is the owner, or the owner's DSP.
        /// </summary>
        public GoObject[] CreateCopyObjects(GoObject[] source, bool copyLabels, AbstractNode owner = null)
        {
            NetworkNode ownerDSP = owner as NetworkNode ?? owner?.OwnerDSP;
            var copies = new List<GoObject>();
            var nodeCopies = new Dictionary<AbstractNode, AbstractNode>();
            foreach (GoObject obj in source ?? new GoObject[0])
            {
                if (obj is AbstractNode node)
                {
                    AbstractNode copy = AbstractNode.CreateInstance(node.NodeInfo, ownerDSP ?? node.OwnerDSP);
                    if (copy == null)
                    {
                        continue;
                    }
                    copy.CopyPropertiesFrom(node.Properties, copyLabels);
                    copy.Bounds = node.Bounds;
                    nodeCopies[node] = copy;
                    copies.Add(copy);
                }
                else if (obj is TextNote note)
                {
                    copies.Add(note.CreateCopy());
                }
            }
            foreach (GraphLink link in (source ?? new GoObject[0]).OfType<GraphLink>())
            {
                Nodes.Shared.NodePort fromPort = link.FromPort as Nodes.Shared.NodePort;
                Nodes.Shared.NodePort toPort = link.ToPort as Nodes.Shared.NodePort;
                AbstractNode fromCopy, toCopy;
                if (!(fromPort?.ParentNode is AbstractNode fromNode) || !(toPort?.ParentNode is AbstractNode toNode)
                    || !nodeCopies.TryGetValue(fromNode, out fromCopy) || !nodeCopies.TryGetValue(toNode, out toCopy))
                {
                    continue;
                }
                var linkCopy = new GraphLink
                {
                    Orthogonal = link.Orthogonal,
                    Style = link.Style,
                    FromPort = GraphView.AbstractNodePortfromIndex(fromCopy, GraphView.IndexofAbstractNodePorts(fromNode, fromPort)),
                    ToPort = GraphView.AbstractNodePortfromIndex(toCopy, GraphView.IndexofAbstractNodePorts(toNode, toPort)),
                    WireColor = link.WireColor
                };
                if (linkCopy.FromPort != null && linkCopy.ToPort != null)
                {
                    copies.Add(linkCopy);
                }
            }
            return copies.ToArray();
        }

        /// <summary>
        /// Copies of the gates and wires of a logic block's inner drawing, made for compositeNode
        /// with their labels.
        /// </summary>
        public GoObject[] CreateCopyLogicSubObjects(List<GoObject> source, LogicNode srcNode, LogicNode compositeNode)
        {
            return CreateCopyObjects(source.ToArray(), true, compositeNode ?? srcNode);
        }
    }
}
