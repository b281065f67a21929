/*
 * Extends the GoDiagram undo manager so that undo and redo first let node-level handlers and
 * name-based hooks update the expansion card and label state of the app, then hand off to the base
 * manager. Undo reads the edit at UndoEditIndex and Redo reads the one at UndoEditIndex + 1. Each
 * first offers the compound edit's sub-edits to the owning AbstractNode. If no node reports
 * handling any of them, it matches the edit's PresentationName against fixed prefixes and calls
 * the matching expansion card manager operation. It then copies port label values to peer
 * properties and finally calls the base method. CanUndo and CanRedo widen the base checks using
 * the same index, and EndTransaction refreshes the IDE's undo/redo command state for selected
 * transaction names.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using System;
using System.Linq;
using Northwoods.Go;

namespace Norvivex.Creator.Views
{
    public class GraphUndoManager : GoUndoManager
    {
        /// <summary>
        /// SubHint value that marks a sub-edit as a port label change;
        /// UpdatePropertyFromPortLabelChange only processes sub-edits carrying it.
        /// </summary>
        private const int HintPortLabelEdit = 1501;

        public bool IsLabelUndoing = false;
        /// <summary>
        /// Lets the base close the transaction first and returns its result unchanged. Only the
        /// four listed presentation names trigger a refresh of the IDE's edit command state, and a
        /// null pname skips the refresh.
        /// </summary>
        public override bool EndTransaction(bool commit, string tname, string pname)
        {
            var retVal = base.EndTransaction(commit, tname, pname);
            if (pname != null)
            {
                if (pname.Equals("Move Selection") || pname.Equals("New Link") ||
                    pname.Equals("Lpg Context") || pname.Equals("Port Label Changed"))
                {
                    IDEForm.Instance.UpdateEditUndoRedoCommandState();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reports undo as possible even when the base says no, provided UndoEditIndex points at an
        /// existing entry. For example, with 3 entries and index 0, the result is true; with index
        /// -1, only the base answer counts.
        /// </summary>
        public override bool CanUndo()
        {
            var canUndo = base.CanUndo();
            if (!canUndo &&
                AllEdits.Count > 0 &&
                UndoEditIndex > -1 &&
                UndoEditIndex < AllEdits.Count)
            {
                canUndo = true;
            }

            return canUndo;
        }
        /// <summary>
        /// Reports redo as possible when an entry exists after UndoEditIndex. With 3 entries, index
        /// -1 or 1 gives true, while index 2 leaves only the base answer, because 2 &lt; 2 fails.
        /// </summary>
        public override bool CanRedo()
        {
            var canRedo = base.CanRedo();
            if (!canRedo &&
                AllEdits.Count > 0 &&
                UndoEditIndex >= -1 &&
                UndoEditIndex < (AllEdits.Count - 1))
            {
                canRedo = true;
            }

            return canRedo;
        }

        /// <summary>
        /// Routes one sub-edit to the HandleUndo of the AbstractNode that owns the changed object.
        /// </summary>
        private bool Undo_HandleEdit(IGoUndoableEdit edit)
        {
            return ResolveChangedEventArgs(edit, (target, cedit) => target.HandleUndo(cedit));
        }

        /// <summary>
        /// Returns false when the edit is not a GoChangedEventArgs or its object has no
        /// AbstractNode parent node. Otherwise it returns whatever the action reports.
        /// </summary>
        private static bool ResolveChangedEventArgs(IGoUndoableEdit edit, Func<AbstractNode, GoChangedEventArgs, bool> action)
        {
            var cedit = edit as GoChangedEventArgs;
            if (cedit == null)
                return false;
            var target = cedit.GoObject?.ParentNode as AbstractNode;
            if (target != null)
            {
                return action(target, cedit);
            }

            return false;
        }

        /// <summary>
        /// Runs the action on every sub-edit with no short-circuit, because the non-short-circuit
        /// `|=` still calls the action after a true result. It returns true if any call returned
        /// true, and false for a non-compound or empty edit.
        /// </summary>
        private static bool ResolveCompoundEdit(IGoUndoableEdit edit, Func<IGoUndoableEdit, bool> action)
        {
            var cedit = edit as GoUndoManagerCompoundEdit;
            if (cedit == null)
                return false;
            var retVal = false;
            foreach (var subedit in cedit.AllEdits)
            {
                retVal |= action(subedit);
            }

            return retVal;
        }

        private bool Undo_HandleGroupUndo(IGoUndoableEdit edit)
        {
            return ResolveCompoundEdit(edit, Undo_HandleEdit);
        }

        /// <summary>
        /// The edit being undone is the entry at UndoEditIndex. The name checks below are
        /// independent ifs, so a presentation name containing several prefixes runs several
        /// branches.
        /// </summary>
        public override void Undo()
        {
            var edit = AllEdits[UndoEditIndex];
            var handled = Undo_HandleGroupUndo(edit);
            if (!handled)
            {
                // The presentation name carries the node ID after the prefix, for example "Reorder
                // Channels S1" looks up node "S1". The stream's ESP card manager then pops its
                // last reorder.
                if (edit.PresentationName.Contains("Reorder Channels"))
                {
                    var name = edit.PresentationName.Replace("Reorder Channels ", "");
                    var stream = (DigitalStream)IDEForm.Instance.FindNodeFromID(name);
                    if(stream != null)
                    {
                        var dsp = stream.OwnerDSP as ESP;
                        if (dsp != null)
                        {
                            dsp.expansionCardManager.PopReorder(stream);
                        }
                    }
                    
                }
                
                // The ID lookup can yield either an AECProxy or a DigitalStream, and each type
                // goes to its own channel-count undo. Either branch is skipped when the owner is
                // not an ESP or a manager is null.
                if (edit.PresentationName.Contains("Change Channel Count "))
                {
                    var name = edit.PresentationName.Replace("Change Channel Count ", "");
                    var node = IDEForm.Instance.FindNodeFromID(name);
                    var aec = node as AECProxy;
                    if (aec != null)
                    {
                        var dsp = aec.OwnerDSP as ESP;
                        if (dsp != null)
                        {
                            if(dsp.expansionCardManager != null&&dsp.expansionCardManager.aecStreamManager != null)
                            dsp.expansionCardManager.aecStreamManager.UndoChangeChannelCount(aec);
                        }
                    }
                    
                    var stream = node as DigitalStream;
                    if (stream != null)
                    {
                        var dsp = stream.OwnerDSP as ESP;
                        if (dsp != null)
                        {
                            if (dsp.expansionCardManager != null)
                            {
                                dsp.expansionCardManager.UndoChangeStreamChannelCount(stream);
                            }
                        }
                    }
                }
                // The edit here is treated as a compound edit whose sub-edits are all
                // GoChangedEventArgs. The scan looks for sub-edits whose OldValue is a GoLayer,
                // meaning an object was taken out of a layer, and prunes related sub-edits before
                // the base undo replays them.
                if (edit.PresentationName.Contains("Delete from view"))
                {
                    var compundEdit = (GoUndoManagerCompoundEdit)edit;
                    if (compundEdit.AllEdits.Count > 0)
                    {
                        for (int i = 0; i < compundEdit.AllEdits.Count; i++)
                        {
                            var sEdit = (GoChangedEventArgs)compundEdit.AllEdits[i];
                            //Is found layer?
                            if (sEdit.OldValue is GoLayer)
                            {
                                //object from layer
                                object temp = sEdit.Object;
                                // For a CRR, every sub-edit other than a CRR layer removal is
                                // cleared and the scan ends.
                                if (temp is CRR)
                                {
                                    //Clean all crr undo edit
                                    foreach (var item in compundEdit.AllEdits)
                                    {
                                        var cedit = (GoChangedEventArgs)item;
                                        if (!(cedit.Object is CRR && cedit.OldValue is GoLayer))
                                        {
                                            // This clears only this sub-edit when it is not a
                                            // CRR removed from a layer.
                                            cedit.Clear();
                                        }
                                    }
                                    break;
                                }
                                else if (temp is AudioRouteRx)
                                {
                                    //get target node ID
                                    string nodeID = (temp as AudioRouteRx).NodeID;
                                    // Only later sub-edits are examined, so the first AudioRouteRx
                                    // entry for a NodeID is kept. For example, with a route "A" at
                                    // index 2, later AudioRouteRx entries with NodeID "A" at 4 and
                                    // 6 are cleared whatever their OldValue. The outer scan then
                                    // continues.
                                    for (int j = i + 1; j < compundEdit.AllEdits.Count; j++)
                                    {
                                        //find the same target delete from view edit, and then clean.
                                        var item = (GoChangedEventArgs)compundEdit.AllEdits[j];
                                        if (item.Object is AudioRouteRx && (item.Object as AudioRouteRx).NodeID.Equals(nodeID))
                                        {
                                            compundEdit.AllEdits[j].Clear();
                                        }

                                    }
                                }
                                else if (temp is LogicRouteRx)
                                {
                                    //get target node ID
                                    string nodeID = (temp as LogicRouteRx).NodeID;
                                    // Same pruning as the audio case, keyed on LogicRouteRx
                                    // objects with a matching NodeID.
                                    for (int j = i + 1; j < compundEdit.AllEdits.Count; j++)
                                    {
                                        //find the delete from view edit, and then clean.
                                        var item = (GoChangedEventArgs)compundEdit.AllEdits[j];
                                        if (item.Object is LogicRouteRx && (item.Object as LogicRouteRx).NodeID.Equals(nodeID))
                                        {
                                            compundEdit.AllEdits[j].Clear();
                                        }

                                    }
                                }
                                else
                                {
                                    // A layer removal of any other object type ends the scan at
                                    // that point.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Runs before base.Undo while UndoEditIndex still points at the edit being undone, so
            // the port label values match that edit.
            UpdatePropertyFromPortLabelChange(true);
            // Any exception thrown by the base undo is caught and discarded, so Undo returns
            // normally even if replaying the edit fails.
            try
            {
                base.Undo();
            }
            catch
            {

            }

        }

        private bool Redo_HandleEdit(IGoUndoableEdit edit)
        {
            return ResolveChangedEventArgs(edit, (target, cedit) => target.HandleRedo(cedit));
        }

        private bool Redo_HandleGroupRedo(IGoUndoableEdit edit)
        {
            return ResolveCompoundEdit(edit, Redo_HandleEdit);
        }

        /// <summary>
        /// The edit being redone is the entry just after UndoEditIndex. As in Undo, the name-based
        /// branches only run when no node handler reported handling a sub-edit.
        /// </summary>
        public override void Redo()
        {
            var UndoManager = IDEForm.Instance.CurrentView.Document.UndoManager;

            // Declared outside the branches so the reorder lookup below can feed the separate Redo
            // call that follows it; only the reorder branch assigns it.
            DigitalStream stream = null;
            
            var edit = AllEdits[UndoEditIndex + 1];
            var handled = Redo_HandleGroupRedo(edit);
            if (!handled)
            {
                // Each sub-edit whose object is an IONode owned by an ESP with a card manager is
                // re-registered. A variable DigitalStream goes through ReAddVariableNode, and any
                // other IONode that is hiding goes through ReAddHideableNode. A DigitalStream that
                // is not variable gets neither.
                if (edit.PresentationName.Contains("Add to Document"))
                {
                    var compundEdit = (GoUndoManagerCompoundEdit)AllEdits[UndoEditIndex + 1];
                    if (compundEdit.AllEdits.Count > 0)
                    {
                        for (int i = 0; i < compundEdit.AllEdits.Count; i++)
                        {
                            var temp = ((GoChangedEventArgs)compundEdit.AllEdits[i]).Object;
                            
                            if(temp is IONode)
                            {
                                var node = temp as IONode;
                                var dsp = node.OwnerDSP as ESP;
                                if(dsp != null)
                                {
                                    if ( dsp.expansionCardManager != null)
                                    {
                                        //Check if its a DigitalStream to Re-Add Variable Streams or not.
                                        if (node is DigitalStream)
                                        {
                                            var digiStreamNode = temp as DigitalStream;
                                            if (digiStreamNode != null && digiStreamNode.IsVariable())
                                            {
                                                dsp.expansionCardManager.ReAddVariableNode(digiStreamNode);
                                                System.Console.WriteLine("In GraphUndoManager.Redo - Variable Stream Re-added");
                                                if (node is ESPLinkTx && compundEdit.AllEdits.Count > 1)
                                                {
                                                    break;//We are breaking here as for ESPLinkTx, 2 Streams are added, we setup undo for 1 stream
                                                          //readding 2nd stream would causing clash as user can redo only his action not inbuilt code action
                                                }
                                            }
                                        }
                                        else if (node.IsNodeHiding())
                                        {
                                            dsp.expansionCardManager.ReAddHideableNode(node);
                                            System.Console.WriteLine("In GraphUndoManager.Redo - Hideable Node Re-added");
                                        }
                                        
                                        
                                    }
                                }
                            }
                        }
                    }
                    
                }
                // The stream ID is parsed from the name as in Undo, and the stream found is handed
                // to the card manager's Redo just below.
                if (edit.PresentationName.Contains("Reorder Channels"))
                {
                    var name = edit.PresentationName.Replace("Reorder Channels ", "");
                    stream = (DigitalStream)IDEForm.Instance.FindNodeFromID(name);
                }
                if (stream != null)
                {
                    var dsp = stream.OwnerDSP as ESP;
                    if (dsp != null)
                    {
                        dsp.expansionCardManager.Redo(stream);
                    }
                }
                
                // Mirrors the undo channel-count branch, calling the redo methods for an AECProxy
                // or a DigitalStream.
                if (edit.PresentationName.Contains("Change Channel Count "))
                {
                    var name = edit.PresentationName.Replace("Change Channel Count ", "");
                    var node = IDEForm.Instance.FindNodeFromID(name);
                    var aec = node as AECProxy;
                    if (aec != null)
                    {
                        var dsp = aec.OwnerDSP as ESP;
                        if (dsp != null)
                        {
                            if (dsp.expansionCardManager != null && dsp.expansionCardManager.aecStreamManager != null)
                                dsp.expansionCardManager.aecStreamManager.RedoChangeChannelCount(aec);
                        }
                    }
                    
                    var stream1 = node as DigitalStream;
                    if (stream1 != null)
                    {
                        var dsp = stream1.OwnerDSP as ESP;
                        if (dsp != null)
                        {
                            if (dsp.expansionCardManager != null)
                            {
                                dsp.expansionCardManager.RedoChangeStreamChannelCount(stream1);
                            }
                        }
                    }
                }
            }
            // Called before base.Redo so that UndoEditIndex + 1 still identifies the edit being
            // redone.
            UpdatePropertyFromPortLabelChange(false);
            base.Redo();
        }

        /// <summary>
        /// Applies the port label values of the edit being undone or redone to the peer property of the owning node.
        /// </summary>
        private void UpdatePropertyFromPortLabelChange(bool IsUndo)
        {
            // Picks the same entry the caller is about to replay. With UndoEditIndex 4, undo reads
            // entry 4 and redo reads entry 5.
            var index = IsUndo ? UndoEditIndex : UndoEditIndex + 1;
            var edit = (GoUndoManagerCompoundEdit)AllEdits[index];
            if (edit != null)
            {
                // Sub-edits are visited last to first, keeping only port label changes. If one
                // port has several label sub-edits, an undo therefore writes the OldValue of the
                // earliest change last, restoring the label from before the transaction.
                foreach (var item in edit.AllEdits.Reverse().Where(val => val is GoChangedEventArgs && (val as GoChangedEventArgs).SubHint == HintPortLabelEdit))
                {
                    GoChangedEventArgs changedEventArgs = item as GoChangedEventArgs;
                    if (changedEventArgs != null)
                    {
                        var portLabel = changedEventArgs.GoObject as NodePortLabel;
                        if (portLabel != null)
                        {
                            var node = portLabel.Parent as AbstractNode;
                            if (node != null)
                            {
                                // Collects both the right-side and left-side ports so the port
                                // that owns this label can be found by reference.
                                var allPorts = new System.Collections.Generic.List<NodePort>();
                                allPorts.AddRange(node.GetRightPorts());
                                allPorts.AddRange(node.GetLeftPorts());
                                var port = allPorts.FirstOrDefault(p => p.Label == portLabel);
                                if (port != null)
                                {
                                    var dsp = node.OwnerDSP as ESP;
                                    if (dsp != null
                                        && dsp.CompositeView != null
                                        && dsp.CompositeView.GraphDoc != null
                                        && dsp.CompositeView.GraphDoc.UndoManager != null)
                                    {
                                        LabelPropagationManager.PortPropertyInfo portPropertyInfo = null;
                                        Norvivex.Creator.Properties.CreatorProperty peerProperty = null;
                                        // The port's alignment decides which property info and
                                        // peer property name apply. A port with any other
                                        // alignment leaves peerProperty null and is skipped, and
                                        // missing property info moves on to the next sub-edit.
                                        if (port.PortAlign == PortAlign.LEFT)
                                        {
                                            portPropertyInfo = dsp.LabelPropagationManager.GetLeftPortPropertyInfo(port);
                                            if (portPropertyInfo == null)
                                                continue;
                                            peerProperty = node.GetProperty(portPropertyInfo.PeerLeftPropertyName);
                                        }
                                        else if (port.PortAlign == PortAlign.RIGHT)
                                        {
                                            portPropertyInfo = dsp.LabelPropagationManager.GetRightPortPropertyInfo(port);
                                            if (portPropertyInfo == null)
                                                continue;
                                            peerProperty = node.GetProperty(portPropertyInfo.PeerRightPropertyName);
                                        }
                                        if (peerProperty != null)
                                        {
                                            // Undo applies the recorded old label and redo the new
                                            // one, trimmed, so " Mic 1 " becomes "Mic 1".
                                            var newPortLabel = string.Empty;
                                            //Since this is an undo/redo operation (i.e port label change), we don't generate a new id
                                            //for label, but will use the same one user intended.
                                            if (IsUndo)
                                                newPortLabel = changedEventArgs.OldValue.ToString().Trim();
                                            else
                                                newPortLabel = changedEventArgs.NewValue.ToString().Trim();
                                            // Undo recording is switched off and the propagation
                                            // flag raised around SetValue, so writing the peer
                                            // property does not add a new undo entry while an undo
                                            // or redo is in progress. Both flags are reset before
                                            // the default label map is refreshed for the port.
                                            dsp.CompositeView.GraphDoc.SkipsUndoManager = true;
                                            dsp.LabelPropagationManager.IsPropagating = true;
                                            peerProperty.SetValue(newPortLabel);
                                            dsp.CompositeView.GraphDoc.SkipsUndoManager = false;
                                            dsp.LabelPropagationManager.IsPropagating = false;
                                            dsp.LabelPropagationManager.UpdateDefaultLabelMap(port);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
