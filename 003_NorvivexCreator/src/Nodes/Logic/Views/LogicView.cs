/*
 * Hosts the editable wiring graph inside a composite logic node. It keeps INPUT and OUTPUT gates
 * matched to the owner's action and trigger counts, creates gates, and handles copy, paste and
 * Ctrl+D duplication. Each object added through AddGoObject is bound to CompositeNode and
 * re-evaluates all gates, so state propagates after every insertion. CreateAbstractNode attaches
 * each new gate to CompositeNode before its first evaluation. Copies of a whole view are rebuilt
 * through the edit clipboard and added after sorting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic.Gates;
using NodesInfo = Norvivex.Creator.Config.NodeInfo;
using Norvivex.Creator.Views;
using Northwoods.Go;
using GoObject = Northwoods.Go.GoObject;
using IDEForm = Norvivex.Creator.General.IDEForm;
using GraphDoc = Norvivex.Creator.Views.GraphDoc;
using GraphView = Norvivex.Creator.Views.GraphView;
using GraphLink = Norvivex.Creator.Views.GraphLink;
using ProjectFileDeserializer = Norvivex.Creator.General.ProjectFile.ProjectFileDeserializer;

namespace Norvivex.Creator.Nodes.Logic.Views
{
    public sealed class LogicView : GraphView
    {
        /// <summary>
        /// Layout for generated I/O gates: inputs sit on a row at Y 50 and outputs on a row at Y
        /// 500. Zero-based channel i is centered at X 80 + 80 * i.
        /// </summary>
        public const int DefaultInputY = 50;
        public const int DefaultOutputY = 500;
        public const int DefaultIoX = 80;
        public const int IoGateSpacingWidth = 80;

        /// <summary>
        /// Lists the default layer's objects first and then the objects of every other layer. A
        /// null document gives an empty sequence.
        /// </summary>
        private static IEnumerable<GoObject> AllObjects(GraphDoc graphDoc)
        {
            if (graphDoc == null)
            {
                return new GoObject[0];
            }
            var layers = graphDoc.Layers.Where(x => x != graphDoc.DefaultLayer).SelectMany(x => x.OfType<GoObject>());
            return graphDoc.DefaultLayer.Concat(layers);
        }

        public LogicNode CompositeNode { get; private set; }

        public LogicView(LogicNode compositeNode, bool addIo)
        {
            AllowDragOut = false;
            CompositeNode = compositeNode;
            // With addIo set, I/O gates matching the composite node's counts are created
            // immediately. The copy constructors pass false because their objects come from a
            // source view instead.
            if (addIo)
            {
                UpdateDataBindings();
            }
            Selection.Add(AllObjects(GraphDoc).FirstOrDefault());

            GotFocus += LogicView_GotFocus;
            LostFocus += LogicView_LostFocus;
        }

        public LogicView CreateCopy(LogicNode compositeNode)
        {
            // The new view starts without I/O gates and receives copies of this view's gate nodes
            // and links, made by the edit clipboard for compositeNode.
            var view = new LogicView(compositeNode, false);
            var objects = new List<GoObject>();
            objects.AddRange(GetAbstractNodes<GateModuleNode>());
            objects.AddRange(GraphDoc.GetGraphLinks());
            var copyObjects = IDEForm.Instance.EditClipboard.CreateCopyObjects(objects.ToArray(), true, compositeNode);
            Array.Sort(copyObjects, Comparators.ObjectBounds);

            foreach (var copyObject in copyObjects)
            {
                view.AddGoObject(copyObject);
            }

            return view;
        }

        /// <summary>
        /// Copies from compositeNode's own wiring view, first creating that view with I/O gates if
        /// it does not exist. srcNode is passed to the clipboard's copy routine.
        /// </summary>
        public LogicView CreateCopy(LogicNode srcNode, LogicNode compositeNode)
        {
            var view = new LogicView(compositeNode, false);
            var objects = new List<GoObject>();
            if (compositeNode.WiringView == null)
            {
                compositeNode.WiringView = new LogicView(compositeNode, true);
            }
            if (compositeNode.WiringView.Document is GraphDoc graphDoc)
            {
                objects.AddRange(graphDoc.GetNodes());
                objects.AddRange(graphDoc.GetGraphLinks());
            }
            var copyObjects = IDEForm.Instance.EditClipboard.CreateCopyLogicSubObjects(objects, srcNode, compositeNode);
            Array.Sort(copyObjects, Comparators.ObjectBounds);
            // SkipTriggerActionTest is set to true only while the copies are added, and each of
            // those adds re-evaluates all gates. It is set back to false afterwards.
            compositeNode.SkipTriggerActionTest = true;
            foreach (var copyObject in copyObjects)
            {
                view.AddGoObject(copyObject);
            }

            compositeNode.SkipTriggerActionTest = false;
            return view;
        }

        public override void EditCopy()
        {
            base.EditCopy();
            Copy(false);
        }

        public void Copy(bool isDuplicating)
        {
            // Only copyable objects from the selection reach a clipboard. Duplication uses its own
            // clipboard, so Ctrl+D leaves the edit clipboard's contents as they were.
            if (!CanCommandCopy()) return;
            var objects = Selection.CopyArray().Where(obj => obj.Copyable).ToList();
            if (isDuplicating)
            {
                IDEForm.Instance.DupClipboard.SetGoObjects(objects.ToArray());
            }
            else
            {
                IDEForm.Instance.EditClipboard.SetGoObjects(objects.ToArray());
            }
        }

        public override void EditPaste()
        {
            Paste(false);
        }

        public void Paste(bool isDuplicating)
        {
            var clipBoard = isDuplicating ? IDEForm.Instance.DupClipboard : IDEForm.Instance.EditClipboard;
            // Duplication bypasses the CanCommandPaste check.
            if (!CanCommandPaste() && !isDuplicating) return;

            try
            {
                // Tree updates are turned off and a transaction is opened. The finally block
                // restores both even if copying throws.
                IDEForm.Instance.SetTreeUpdateEnable(false);
                StartTransaction();

                SizeF sizeOffset;
                if (isDuplicating)
                {
                    // A keyboard duplicate moves down by the copied objects' height plus one grid
                    // cell, while a drag duplicate gets no offset. Example: objects 40 high with a
                    // 10-unit cell move down 50.
                    var dupOffset = DragDuplicating ? 0.0f : clipBoard.ObjectsRect.Height + GridCellSizeHeight;
                    sizeOffset = new SizeF(0.0f, dupOffset);
                }
                else
                {
                    // The default offset is two grid cells right and two down. If the cursor lies
                    // inside the view, the offset instead moves the center of the copied bounds
                    // onto the cursor. Example: bounds at (100,100) sized 40x20 have center
                    // (120,110); a cursor at (300,200) gives an offset of (180,90), which is then
                    // snapped to the grid.
                    sizeOffset = new SizeF(GridCellSize.Width * 2, GridCellSize.Height * 2);
                    var cursorLocation = ConvertViewToDoc(PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y)));
                    var viewBounds = new RectangleF(Location, DocExtentSize);
                    if (viewBounds.Contains((int)cursorLocation.X, (int)cursorLocation.Y))
                    {
                        var bounds = clipBoard.ObjectsRect;
                        var centerX = bounds.X + bounds.Width / 2.0f;
                        var centerY = bounds.Y + bounds.Height / 2.0f;
                        var centerPoint = new PointF(centerX, centerY);
                        sizeOffset = new SizeF(cursorLocation.X - centerPoint.X, cursorLocation.Y - centerPoint.Y);
                    }
                }
                sizeOffset = Utility.RoundToCellSize(sizeOffset);

                Selection.Clear();

                var objectArray = clipBoard.GetGoObjects();
            
                var copyObjects = clipBoard.CreateCopyObjects(objectArray, false);
                Array.Sort(copyObjects, Comparators.ObjectBounds);
            
                foreach (var copyObject in copyObjects)
                {
                    // Nodes are shifted before they are added. Text notes are shifted only when
                    // the offset is finite, and they go straight into the document without
                    // AddGoObject or selection.
                    if (copyObject is AbstractNode abstractNode)
                    {
                        copyObject.Bounds = new RectangleF(copyObject.Left + sizeOffset.Width,
                            copyObject.Top + sizeOffset.Height, copyObject.Width, copyObject.Height);
                    }

                    if (copyObject is TextNote)
                    {
                        if (!double.IsInfinity(sizeOffset.Width) && !double.IsInfinity(sizeOffset.Height))
                        {
                            copyObject.Bounds = new RectangleF(copyObject.Left + sizeOffset.Width,
                                copyObject.Top + sizeOffset.Height, copyObject.Width, copyObject.Height);
                        }

                        Document.Add(copyObject);
                    }
                    else if (copyObject is GraphLink graphLink)
                    {
                        // The copied wire color is saved before AddGoObject and written back
                        // afterwards, so the pasted link keeps it.
                        var color = (copyObject as GraphLink)?.WireColor;
                        AddGoObject(copyObject);
                        graphLink.WireColor = color ?? graphLink.WireColor;
                        Selection.Add(copyObject);
                    }
                    else
                    {
                        AddGoObject(copyObject);
                        Selection.Add(copyObject);
                    }

                    if (isDuplicating)
                    {
                        // Clearing the duplicate clipboard here does not affect the remaining
                        // copies, because the whole array was built before the loop.
                        copyObject.Layer.MoveAfter(null, copyObject);
                        IDEForm.Instance.DupClipboard.Clear();
                    }
                }
            }
            finally
            {
                FinishTransaction("Paste to view");
                IDEForm.Instance.SetTreeUpdateEnable(true);
            }
        }

        public override bool ShowSelectionOutline => true;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Ctrl+D copies the selection to the duplicate clipboard and pastes it straight back,
            // offset below the original.
            if (e.Control && e.KeyCode == Keys.D)
            {
                Copy(true);
                Paste(true);
            }
        }

        private void LogicView_LostFocus(object sender, EventArgs e)
        {
            IsActive = false;
        }

        private void LogicView_GotFocus(object sender, EventArgs e)
        {
            IsActive = true;
        }

        public AbstractNode CreateGate(NodesInfo info)
        {
            return CreateAbstractNode(info);
        }
        protected override AbstractNode CreateAbstractNode(NodesInfo info)
        {
            // Gates are created against the composite node's OwnerDSP and attached to
            // CompositeNode before their first evaluation. Nodes that are not gates are returned
            // without either step.
            var absNode = AbstractNode.CreateInstance(info, CompositeNode.OwnerDSP);
            if (!(absNode is GateModuleNode gate)) return absNode;
            gate.SetOwnerLogicNode(CompositeNode);
            gate.EvaluateGate();
            return absNode;
        }

        protected override bool CanAdd(Type type)
        {
            // Accepts any GateModuleNode subclass in addition to whatever the base view accepts.
            return type.IsSubclassOf(typeof(GateModuleNode)) || base.CanAdd(type);
        }

        public void EvaluateGates()
        {
            var gates = GetAbstractNodes<GateModuleNode>();
            foreach (var gate in gates)
            {
                gate.EvaluateGate();
            }
        }

        public override void AddGoObject(GoObject node)
        {
            base.AddGoObject(node);
            if (node is GateModuleNode gate)
            {
                gate.SetOwnerLogicNode(CompositeNode);
            }
            // Runs on every add, so adding n objects costs n full evaluation passes.
            EvaluateGates();
        }

        public void UpdateDataBindings()
        {
            if (ProjectFileDeserializer.IsDeserializing) return;

            // newValue is the action count that the INPUT gates must match, and oldValue is the
            // trigger count that the OUTPUT gates must match.
            int newValue = CompositeNode.ActionCount;
            int oldValue = CompositeNode.TriggerCount;

            var inputGates = GetInputGates();
            var outputGates = GetOutputGates();

            int currentInputs = inputGates.Count;
            int currentOutputs = outputGates.Count;


            if (currentInputs < newValue)
            {
                // Missing channels are added after the existing ones, numbered from currentInputs
                // + 1. Example: with 2 inputs present and an ActionCount of 4, INPUT 3 and INPUT 4
                // are created at X 240 and 320. Each new input's trigger is seeded from the
                // composite node's matching action state.
                for (int i = currentInputs; i < newValue; i++)
                {
                    var nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.Logic.Gates.InputGate", 0);
                    if (CreateAbstractNode(nodeInfo) is InputGate gate)
                    {
                        gate.ChannelIndex = i + 1;
                        gate.TitleString = "INPUT " + (i + 1);
                        gate.Center = new PointF(DefaultIoX + IoGateSpacingWidth * i, DefaultInputY);
                        gate.SetOwnerLogicNode(CompositeNode);
                        gate.SetTriggerPropState(1, CompositeNode.GetActionPropState(i + 1), true);
                        AddGoObject(gate);
                    }
                }
            }
            else if (currentInputs > newValue)
            {
                // Removal goes by ChannelIndex, so only gates numbered above the target count are
                // removed.
                foreach (var input in inputGates)
                {
                    if (input.ChannelIndex > newValue)
                    {
                        RemoveNode(input);
                    }
                }
            }

            if (currentOutputs < oldValue)
            {
                // Outputs follow the same pattern as inputs, but each new output's action port is
                // seeded from the composite node's matching trigger state.
                for (int i = currentOutputs; i < oldValue; i++)
                {
                    var outputInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.Logic.Gates.OutputGate", 0);
                    if (CreateAbstractNode(outputInfo) is OutputGate gate)
                    {
                        gate.ChannelIndex = i + 1;
                        gate.TitleString = "OUTPUT " + (i + 1);
                        gate.Center = new PointF(DefaultIoX + IoGateSpacingWidth * i, DefaultOutputY);
                        gate.SetOwnerLogicNode(CompositeNode);
                        gate.SetActionPropState(1, CompositeNode.GetTriggerPropState(i + 1), true);
                        AddGoObject(gate);
                    }
                }
            }
            else if (currentOutputs > oldValue)
            {
                foreach (var output in outputGates)
                {
                    if (output.ChannelIndex > oldValue)
                    {
                        RemoveNode(output);
                    }
                }
            }

            EvaluateGates();
        }

        public List<InputGate> GetInputGates()
        {
            // Passes -1 to the base lookup, whereas GetInputGate uses the default argument.
            return GetAbstractNodes<InputGate>(-1);
        }

        public List<OutputGate> GetOutputGates()
        {
            return GetAbstractNodes<OutputGate>(-1);
        }

        public List<GateModuleNode> GetNonIoGates()
        {
            var inputGates = GetInputGates();
            var outputGates = GetOutputGates();
            var nonIoGates = GetAbstractNodes<GateModuleNode>();

            foreach (var inputGate in inputGates)
            {
                nonIoGates.Remove(inputGate);
            }
            foreach (var outputGate in outputGates)
            {
                nonIoGates.Remove(outputGate);
            }

            return nonIoGates;
        }

        /// <summary>
        /// Returns null when no input gate has that channel index. Channel indices start at 1.
        /// </summary>
        public InputGate GetInputGate(int index)
        {
            return GetAbstractNodes<InputGate>().FirstOrDefault(gate => gate.ChannelIndex == index);
        }

        public OutputGate GetOutputGate(int index)
        {
            return GetAbstractNodes<OutputGate>().FirstOrDefault(gate => gate.ChannelIndex == index);
        }

        protected override IGoCollection DoExternalDrop(DragEventArgs evt)
        {
            Focus();
            // A file drop opens only the first file and adds nothing to the graph.
            if (evt.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])evt.Data.GetData(DataFormats.FileDrop);
                if (files.Length > 0 && files[0].Length > 0)
                {
                    IDEForm.Instance.DoFileOpen(files[0]);
                }
                return Selection;
            }
            var dragSourceObjects = GetDragSourceObjectFrom(evt);

            if (dragSourceObjects == null) return Selection;

            foreach (var item in dragSourceObjects)
            {
                // A dragged item that is not a tree node carrying TreeNodeInfo ends the drop, and
                // items handled before it stay added.
                if (!(item is TreeNode itemTreeNode) || !(itemTreeNode.Tag is TreeNodeInfo treeNodeInfo))
                {
                    return Selection;
                }

                var nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(treeNodeInfo.NodeClassName, treeNodeInfo.TypeNumber);

                if (nodeInfo == null || !CanAdd(Type.GetType(nodeInfo.ClassName))) return Selection;

                var location = ConvertViewToDoc(PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y)));
                Selection.Clear();
                Selection.HotSpot = new SizeF();

                // A NodeAddOrDelete transaction is started for each item before its gate is
                // created. The channel-count prompt must be accepted before the gate is placed at
                // the cursor; cancelling returns without adding it.
                IDEForm.Instance.nodeIDService.StartTransaction(UndoManager.TransactionType.NodeAddOrDelete);

                if (!(CreateAbstractNode(nodeInfo) is GateModuleNode gate)) return Selection;
                if (!gate.PromptForChannelCount()) return Selection;

                gate.Center = location;
                Document.Add(gate);

                if (Document.Contains(gate))
                {
                    Selection.Select(gate);
                }

                Focus();
            }
            return Selection;
        }
    }
}
