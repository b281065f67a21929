/*
 * Shows a surround property as a tree node whose children are the allowed values of "typeOfInput"
 * or the names of Surround.RoomType, and hangs linked remote nodes and panel objects under those
 * children. Dropping parameter sets on a child only asks the owner property to link them; the tree
 * changes only when the property raises its remote added or removed events, which each child node
 * handles. Each link is recorded as a colon-separated key string ("value:dspId:nodeId" for nodes,
 * "value:index" for panel objects) in lists kept on the Surround object, so the links can be found
 * again when nothing is selected. Each instance also maps those keys to the tree nodes it created,
 * and removal falls back to the maps of the first top-level nodes when its own map is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Tree
{
    /// <summary>
    /// Top-level instances come from the single-argument constructor and build value children;
    /// those children come from the two-argument constructor and are the only instances that
    /// subscribe to the owner property's events.
    /// </summary>
    public class SurroundPropertyTreeNode : CreatorTreeNode
    {
        /// <summary>
        /// Maps a node key such as "Input1:12:34" to the DSP tree node this instance added for it;
        /// Hashtable.Add throws if the same key is added twice.
        /// </summary>
        private readonly Hashtable nodeTreeMap = new Hashtable();
        /// <summary>
        /// Replaced by the Surround's "statusNodeList" whenever that list exists, so the empty list
        /// here is used only until the Surround holds one.
        /// </summary>
        private ArrayList nodeList = new ArrayList();
        /// <summary>
        /// Maps a panel-object key such as "Input1:5" to the RemotePanelObjectTreeNode this
        /// instance added for it.
        /// </summary>
        private readonly Hashtable rmtPnlObjTreeMap = new Hashtable();
        /// <summary>
        /// Replaced by the Surround's "statusPanelObjectList" whenever that list exists, like
        /// nodeList.
        /// </summary>
        private ArrayList pnlObjList = new ArrayList();

        public SurroundPropertyTreeNode(CreatorProperty ownerProperty)
            : base("", ownerProperty)
        {
            Text = CreateTreeText();

            // Only these two property names produce value children; any other property gets a bare
            // node with no children.
            if (ownerProperty.Name == "typeOfInput")
            {
                // Without a converter, or when it reports no standard values, the node stays
                // childless.
                if (ownerProperty.Converter != null)
                {
                    ICollection values = ownerProperty.Converter.GetStandardValues();

                    if (values != null)
                    {
                        foreach (string nodeType in values)
                        {
                            // Children get the owner property's events through the other
                            // constructor, so each child handles every remote add or remove of
                            // this property.
                            CreatorTreeNode node = new SurroundPropertyTreeNode(nodeType, ownerProperty)
                            {
                                ForeColor = Color.Orange,
                                NodeFont = new Font("Arial", 8.25f, FontStyle.Regular),
                                AllowDrop = true
                            };

                            Nodes.Add(node);
                        }
                    }
                }
            }
            else if (ownerProperty.Name == "roomType")
            {
                // One child per enum member name, in the order Enum.GetNames returns them.
                foreach (string name in Enum.GetNames(typeof(Surround.RoomType)))
                {
                    CreatorTreeNode node = new SurroundPropertyTreeNode(name, ownerProperty)
                    {
                        ForeColor = Color.Orange,
                        NodeFont = new Font("Arial", 8.25f, FontStyle.Regular),
                        AllowDrop = true
                    };

                    Nodes.Add(node);
                }
            }
        }

        /// <summary>
        /// Uses the given text instead of CreateTreeText, so the node shows a single value rather
        /// than the property name.
        /// </summary>
        public SurroundPropertyTreeNode(string text, CreatorProperty ownerProperty)
            : base("", ownerProperty)
        {
            Text = text;

            // The handlers detach themselves once this node's TreeView is gone, because nothing
            // else unsubscribes them.
            OwnerProperty.RemotePropertyAdded += OnRemotePropertyAdded;
            OwnerProperty.RemotePropertyRemoved += OnRemotePropertyRemoved;

            OwnerProperty.RemotePanelObjectAdded += OnRemotePanelObjectAdded;
            OwnerProperty.RemotePanelObjectRemoved += OnRemotePanelObjectRemoved;
        }

        public CreatorProperty OwnerProperty => OwnerObject as CreatorProperty;

        public override bool CanDrop(ICreatorObject[] objects)
        {
            // Linking is refused while the IDE is online, and on nodes whose AllowDrop flag is
            // off.
            if (!AllowDrop || OwnerObject == null || IDEForm.Instance.IsOnline)
            {
                return false;
            }

            return CanLink(objects);
        }

        /// <summary>
        /// Adds no tree nodes itself; nodes appear only when the owner property raises the remote
        /// added events handled below.
        /// </summary>
        public override void DropObject(ICreatorObject[] objects)
        {
            if (objects == null)
            {
                return;
            }

            // Set before AddRemoteObject so that the property accepts more than one linked object.
            OwnerProperty.AllowMultiObjectLink = true;
            OwnerProperty.AddRemoteObject(objects);
        }

        /// <summary>
        /// Prefers TreeText over Name and returns an empty string when the owner is not a
        /// CreatorProperty.
        /// </summary>
        protected override string CreateTreeText()
        {
            var text = "";

            if (OwnerProperty == null)
            {
                return text;
            }

            if (OwnerProperty.TreeText != null)
            {
                text += OwnerProperty.TreeText;
            }
            else
            {
                text += OwnerProperty.Name;
            }

            return text;
        }

        /// <summary>
        /// True when at least one dropped object is a ParameterSet that is neither a GPO nor a
        /// Serialout; a null or empty selection gives false.
        /// </summary>
        private static bool CanLink(IReadOnlyCollection<ICreatorObject> srcObjects)
        {
            if (srcObjects == null || srcObjects.Count == 0)
            {
                return false;
            }

            var candidateObjects = srcObjects.Where(srcObj => !(srcObj is GPO || srcObj is Serialout));

            return candidateObjects.OfType<ParameterSet>().Any();
        }

        /// <summary>
        /// Finds the value child named by a three-part key whose first part equals targetValueText
        /// and whose third part equals nodeID; any empty argument returns null.
        /// </summary>
        private CreatorTreeNode FindTreeForNode(string targetValueText, string nodeID, ArrayList keyList)
        {
            if (targetValueText.Length == 0 || nodeID.Length == 0 || keyList.Count == 0)
            {
                return null;
            }

            CreatorTreeNode treeForNode = null;

            foreach (var key in keyList)
            {
                var keyString = key as string;
                // A value text that itself contains ':' splits into more than three parts, so its
                // key never matches here.
                var array = keyString.Split(':');
                if (array.Length == 3 && array[0].Equals(targetValueText) && array[2].Equals(nodeID))
                {
                    foreach (var node in TreeView.Nodes)
                    {
                        // The break leaves only this inner loop, so a match under a later
                        // top-level node replaces an earlier one.
                        foreach (CreatorTreeNode nd in ((CreatorTreeNode) node).Nodes)
                        {
                            if (nd.Text.Equals(array[0]))
                            {
                                treeForNode = nd;
                                break;
                            }
                        }
                    }
                }
            }

            return treeForNode;
        }

        /// <summary>
        /// Finds the value child named by a two-part key matching both targetValueText and index;
        /// the last matching key wins.
        /// </summary>
        private CreatorTreeNode FindTreeForPanelObject(string targetValueText, string index, ArrayList keyList)
        {
            if (targetValueText.Length == 0 || index.Length == 0 || keyList.Count == 0)
            {
                return null;
            }

            CreatorTreeNode treeForPanelObject = null;
            var text = "";

            foreach (var key in keyList)
            {
                var keyString = key as string;
                var array = keyString.Split(':');
                if (array.Length == 2 && array[0].Equals(targetValueText) && array[1].Equals(index))
                {
                    text = array[0];
                }
            }

            // If no key matched, text stays empty and the scan looks for a child whose text is
            // empty.
            foreach (var node in TreeView.Nodes)
            {
                foreach (CreatorTreeNode nd in ((CreatorTreeNode) node).Nodes)
                {
                    if (nd.Text.Equals(text))
                    {
                        treeForPanelObject = nd;
                        break;
                    }
                }
            }

            return treeForPanelObject;
        }

        /// <summary>
        /// Collects, for every three-part key whose third part is nodeID, the first value child
        /// with the key's first part as text under each top-level node; used to restore links when
        /// nothing is selected.
        /// </summary>
        private ArrayList FindTreeListForNode(string nodeID, ArrayList keyList)
        {
            var list = new ArrayList();
            string text;

            foreach (var key in keyList)
            {
                var keyString = key as string;
                var array = keyString.Split(':');
                if (array.Length == 3 && array[2].Equals(nodeID))
                {
                    text = array[0];
                    
                    foreach (var node in TreeView.Nodes)
                    {
                        foreach (CreatorTreeNode nd in ((CreatorTreeNode) node).Nodes)
                        {
                            if (nd.Text.Equals(text))
                            {
                                list.Add(nd);
                                break;
                            }
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Same search as FindTreeListForNode for two-part panel-object keys, matching the second
        /// part against the panel object's index.
        /// </summary>
        private ArrayList FindTreeListForPanelObject(string index, ArrayList keyList)
        {
            var list = new ArrayList();
            string text;

            foreach (var key in keyList)
            {
                var keyString = key as string;
                var array = keyString.Split(':');
                if (array.Length == 2 && array[1].Equals(index))
                {
                    text = array[0];
                    
                    foreach (var node in TreeView.Nodes)
                    {
                        foreach (CreatorTreeNode nd in ((CreatorTreeNode) node).Nodes)
                        {
                            if (nd.Text.Equals(text))
                            {
                                list.Add(nd);
                                break;
                            }
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Adds a DSP node with the source node beneath it under each target value child, then
        /// records the link key in the Surround's shared list.
        /// </summary>
        public void AddRemotePropertyTreeNode(RemoteProperty rmtProp)
        {
            if (rmtProp == null || rmtProp.SrcProperty == null || rmtProp.SrcProperty.OwnerNode == null)
            {
                return;
            }
            
            var surround = OwnerProperty.OwnerObject as Surround;
            var list = surround?["statusNodeList"] as ArrayList;
            if (list != null)
            {
                nodeList = list;
            }
            
            var srcNode = rmtProp.SrcProperty.OwnerNode;
            // A source without a NetworkNode is not shown; the Contains check compares the node
            // object itself with the list entries.
            if (srcNode.NetworkNode == null || nodeList.Contains(srcNode))
            {
                return;
            }

            var arrayList = new ArrayList();
            CreatorTreeNode[] targetTreeNodes;
            
            // With no selection the targets come from stored keys, so every value child already
            // linked to this node id gets the entry again; otherwise only the selected node is the
            // target.
            if (TreeView.SelectedNode == null)
            {
                arrayList = FindTreeListForNode(srcNode.NodeID, nodeList);
            }
            else
            {
                var nowSelectedTreeNode = TreeView.SelectedNode as CreatorTreeNode;
                
                arrayList.Add(nowSelectedTreeNode);
            }

            if (arrayList.Count == 0)
            {
                return;
            }
            
            // ToArray with an element type gives a CreatorTreeNode[], so the as-cast succeeds
            // unless an element has another type.
            targetTreeNodes = arrayList.ToArray(typeof(CreatorTreeNode)) as CreatorTreeNode[];
            
            if (targetTreeNodes != null)
            {
                foreach (var targetTree in targetTreeNodes)
                {
                    var targetDSPTree = new RemoteNodeTreeNode(rmtProp.OwnerObject, srcNode.OwnerDSP)
                    {
                        AllowDrop = false,
                        AllowDrag = false
                    };
                    var srcTree = new RemoteNodeTreeNode(rmtProp.OwnerObject, srcNode)
                    {
                        AllowDrop = false, AllowDrag = false
                    };

                    // Compares the new source node's text with every grandchild of the target; on
                    // a match the whole method returns at once, so later targets and the
                    // write-back at the end are skipped.
                    if (targetTree.Nodes.Cast<System.Windows.Forms.TreeNode>().Any(esp => esp.Nodes.Cast<System.Windows.Forms.TreeNode>().Any(node => node.Text.Equals(srcTree.Text))))
                    {
                        return;
                    }

                    targetDSPTree.Nodes.Add(srcTree);
                    targetTree.Nodes.Add(targetDSPTree);
                    targetTree.ExpandAll();
                    
                    // For a target "Input1", DSP id 12 and node id 34 the key is "Input1:12:34",
                    // the format FindTreeForNode and FindTreeListForNode split on ':'.
                    var mapKeyString = targetTree.Text + ":" + srcNode.OwnerDSP.NodeID + ":" + srcNode.NodeID;
                    if (!nodeList.Contains(mapKeyString) && mapKeyString.Length > 0)
                    {
                        nodeList.Add(mapKeyString);
                    }
                    
                    nodeTreeMap.Add(mapKeyString, targetDSPTree);
                }
            }
            
            // Writes the list back so the Surround keeps the keys for later restores and removals.
            surround["statusNodeList"] = nodeList;
        }

        private void OnRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
            {
                return;
            }

            // A node whose tree has been disposed, or that is not in a tree when the event fires,
            // unsubscribes for good and ignores the event.
            if (TreeView == null || TreeView.IsDisposed)
            {
                OwnerProperty.RemotePropertyAdded -= OnRemotePropertyAdded;
                return;
            }

            AddRemotePropertyTreeNode(args.RemoteProperty);
        }
        
        private void OnRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
            {
                return;
            }

            if (TreeView == null || TreeView.IsDisposed)
            {
                OwnerProperty.RemotePropertyRemoved -= OnRemotePropertyRemoved;
                return;
            }

            RemoveRemotePropertyTreeNode(args.RemoteProperty);
        }
        
        /// <summary>
        /// Removes the DSP node for a source node once no remote property of that source remains on
        /// the owner, and unlinks the property when no mapped entries are left.
        /// </summary>
        private void RemoveRemotePropertyTreeNode(RemoteProperty rmtProp)
        {
            if (rmtProp == null || rmtProp.SrcProperty == null)
            {
                return;
            }

            // Other links from the same source property still exist, so the tree entry stays.
            if (OwnerProperty.GetRemoteProperties(rmtProp.SrcProperty).Length != 0)
            {
                return;
            }
            
            var surround = OwnerProperty.OwnerObject as Surround;
            if (surround?["statusNodeList"] is ArrayList list)
            {
                nodeList = list;
            }
            
            // This instance may not be the one that added the entry, so its empty map is filled
            // from the maps of the first two top-level nodes; a key present in both makes
            // Hashtable.Add throw.
            if (nodeTreeMap.Count == 0)
            {
                if (TreeView.Nodes[0] is SurroundPropertyTreeNode roomTypeTree)
                {
                    foreach (string key in roomTypeTree.nodeTreeMap.Keys)
                    {
                        nodeTreeMap.Add(key, roomTypeTree.nodeTreeMap[key]);
                    }
                }

                if (TreeView.Nodes[1] is SurroundPropertyTreeNode typeOfInputTree)
                {
                    foreach (string key in typeOfInputTree.nodeTreeMap.Keys)
                    {
                        nodeTreeMap.Add(key, typeOfInputTree.nodeTreeMap[key]);
                    }
                }
                
                if (nodeTreeMap.Count > 0)
                {
                    OwnerProperty.AllowMultiObjectLink = true;
                }
            }

            var srcNode = rmtProp.SrcProperty.OwnerNode;
            TreeNode targetTree = null;

            // With the source node selected, its grandparent is the value child (value child, DSP
            // node, source node).
            if (TreeView.SelectedNode != null && TreeView.SelectedNode.Parent != null)
            {
                targetTree = TreeView.SelectedNode.Parent.Parent;
            }

            // If the grandparent is missing, the selected node's text is used as the value, for
            // example when a value child itself is selected.
            if (targetTree == null)
            {
                var targetText = TreeView.SelectedNode != null ? TreeView.SelectedNode.Text : "";
                targetTree = FindTreeForNode(targetText, srcNode.NodeID, nodeList);
                
                if (targetTree == null)
                {
                    return;
                }
            }
            
            var mapKeyString = targetTree.Text + ":" + srcNode.OwnerDSP.NodeID + ":" + srcNode.NodeID;
            // Hashtable returns null for a missing key, which leads to the scan below.
            var targetDSPTree = nodeTreeMap[mapKeyString] as CreatorTreeNode;
            
            if (targetDSPTree == null)
            {
                foreach (CreatorTreeNode node in targetTree.Nodes)
                {
                    // The scan stops at the first child without children, so later DSP nodes are
                    // not checked.
                    if (node.Nodes.Count < 1)
                    {
                        break;
                    }

                    // A DSP node is identified by its first child being the RemoteNodeTreeNode of
                    // this source node.
                    if (node.Nodes[0] is RemoteNodeTreeNode rmtNodeTree && rmtNodeTree.OwnerObject.Equals(srcNode))
                    {
                        targetDSPTree = rmtNodeTree.Parent as CreatorTreeNode;
                        break;
                    }
                }
                
                if (targetDSPTree == null)
                {
                    return;
                }
            }
            
            targetDSPTree.Remove();

            if (nodeList.Contains(mapKeyString))
            {
                nodeList.Remove(mapKeyString);
            }
            
            if (nodeTreeMap.ContainsKey(mapKeyString))
            {
                nodeTreeMap.Remove(mapKeyString);
            }

            // With no mapped entries left the property goes back to single-object linking and
            // drops this remote property.
            if (nodeTreeMap.Count == 0)
            {
                OwnerProperty.AllowMultiObjectLink = false;
                OwnerProperty.RemoveRemoteProperty(rmtProp);
            }
            
            surround["statusNodeList"] = nodeList;
        }

        /// <summary>
        /// Adds a RemotePanelObjectTreeNode directly under each target value child and records a
        /// "value:index" key in the Surround's panel-object list.
        /// </summary>
        public void AddRemotePanelObjectTreeNode(RemotePanelObject rmtPnlObj)
        {
            if (rmtPnlObj == null)
            {
                return;
            }

            if (rmtPnlObj.SrcPanelObject == null)
            {
                return;
            }
            
            var surround = OwnerProperty.OwnerObject as Surround;
            var list = surround?["statusPanelObjectList"] as ArrayList;
            if (list != null)
            {
                pnlObjList = list;
            }

            var srcPnlObj = rmtPnlObj.SrcPanelObject;
            // The Contains check compares the panel object itself with the list entries.
            if (pnlObjList.Contains(srcPnlObj))
            {
                return;
            }

            var arrayList = new ArrayList();
            CreatorTreeNode[] targetTreeNodes;
            
            // As with nodes, no selection means restoring under every value child whose stored key
            // carries this panel object's index.
            if (TreeView.SelectedNode == null)
            {
                int targetIndex = srcPnlObj.Index;
                arrayList = FindTreeListForPanelObject(targetIndex.ToString(), pnlObjList);
            }
            else
            {
                var nowSelectedTreeNode = TreeView.SelectedNode as CreatorTreeNode;
                
                arrayList.Add(nowSelectedTreeNode);
            }
            
            if (arrayList.Count == 0)
            {
                return;
            }
            
            targetTreeNodes = arrayList.ToArray(typeof(CreatorTreeNode)) as CreatorTreeNode[];
            
            if (targetTreeNodes != null)
            {
                foreach (var targetTree in targetTreeNodes)
                {
                    var targetTreeNode = new RemotePanelObjectTreeNode(rmtPnlObj, null)
                    {
                        ForeColor = Color.Black,
                        AllowDrag = false,
                        AllowDrop = false
                    };
                    
                    // A child with the same text under the target makes the method return,
                    // skipping the remaining targets and the write-back.
                    if (targetTree.Nodes.Cast<TreeNode>().Any(node => node.Text.Equals(targetTreeNode.Text)))
                    {
                        return;
                    }
                    
                    targetTree.Nodes.Add(targetTreeNode);
                    targetTree.Expand();
                    
                    // For target "Input1" and index 5 the key is "Input1:5".
                    var mapKeyString = targetTree.Text + ":" + srcPnlObj.Index;
                    if (!pnlObjList.Contains(mapKeyString) && mapKeyString.Length > 0)
                    {
                        pnlObjList.Add(mapKeyString);
                    }
                    
                    // Throws if this instance already mapped the same key.
                    rmtPnlObjTreeMap.Add(mapKeyString, targetTreeNode);
                }
            }
            
            surround["statusPanelObjectList"] = pnlObjList;
        }

        private void OnRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            // Events whose owner is not a CreatorProperty are ignored, and unsubscribing is done
            // on that event owner rather than on OwnerProperty.
            if (!(args.OwnerObject is CreatorProperty surroundProp))
            {
                return;
            }
            
            if (TreeView == null || TreeView.IsDisposed)
            {
                surroundProp.RemotePanelObjectAdded -= OnRemotePanelObjectAdded;
                return;
            }

            AddRemotePanelObjectTreeNode(args.RemotePanelObject);
        }

        private void OnRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
        {
            if (args == null || args.RemotePanelObject == null)
            {
                return;
            }

            if (TreeView == null || TreeView.IsDisposed)
            {
                OwnerProperty.RemotePanelObjectRemoved -= OnRemotePanelObjectRemoved;
                return;
            }

            RemoveRemotePanelObjectTreeNode(args.RemotePanelObject);
        }
        /// <summary>
        /// Removes the panel-object node under the value child that is the parent of the selected
        /// node, then clears the key from the shared list and the map.
        /// </summary>
        private void RemoveRemotePanelObjectTreeNode(RemotePanelObject rmtPnlObj)
        {
            if (rmtPnlObj == null || rmtPnlObj.SrcPanelObject == null)
            {
                return;
            }
            
            var surround = OwnerProperty.OwnerObject as Surround;
            var list = surround?["statusPanelObjectList"] as ArrayList;
            if (list != null)
            {
                pnlObjList = list;
            }

            // An empty map is filled only from the first top-level node's map, unlike node
            // removal, which also reads the second.
            if (rmtPnlObjTreeMap.Count == 0)
            {
                if (TreeView.Nodes[0] is SurroundPropertyTreeNode roomTypeTree)
                {
                    foreach (string key in roomTypeTree.rmtPnlObjTreeMap.Keys)
                    {
                        rmtPnlObjTreeMap.Add(key, roomTypeTree.rmtPnlObjTreeMap[key]);
                    }
                }
                
                if (rmtPnlObjTreeMap.Count > 0)
                {
                    OwnerProperty.AllowMultiObjectLink = true;
                }
            }

            var srcPnlObj = rmtPnlObj.SrcPanelObject;
            if (pnlObjList.Contains(srcPnlObj))
            {
                return;
            }

            CreatorTreeNode targetTreeNode = null;
            
            // Removal depends on a selection, since the value is read from the selected node's
            // parent.
            if (TreeView.SelectedNode == null)
            {
                return;
            }

            var targetValue = TreeView.SelectedNode.Parent != null ? TreeView.SelectedNode.Parent.Text : "";
            
            targetTreeNode = FindTreeForPanelObject(targetValue, srcPnlObj.Index.ToString(), pnlObjList);

            if (targetTreeNode == null)
            {
                return;
            }

            var mapKeyString = targetTreeNode.Text + ":" + srcPnlObj.Index;
            // A missing key gives null, and the children of the target are then searched by source
            // panel object.
            var targetPnlObjTreeNode = rmtPnlObjTreeMap[mapKeyString] as RemotePanelObjectTreeNode;

            if (targetPnlObjTreeNode == null)
            {
                foreach (CreatorTreeNode node in targetTreeNode.Nodes)
                {
                    if (node is RemotePanelObjectTreeNode rmtPnlObjTreeNode 
                        && rmtPnlObjTreeNode.OwnerRemotePanelObject.SrcPanelObject.Equals(srcPnlObj))
                    {
                        targetPnlObjTreeNode = rmtPnlObjTreeNode;
                        break;
                    }
                }
                
                if (targetPnlObjTreeNode == null)
                {
                    return;
                }
            }
            
            targetPnlObjTreeNode.Remove();
            
            if (pnlObjList.Contains(mapKeyString))
            {
                pnlObjList.Remove(mapKeyString);
            }
            
            if (rmtPnlObjTreeMap.ContainsKey(mapKeyString))
            {
                rmtPnlObjTreeMap.Remove(mapKeyString);
            }
            
            // The list is written back before the final check, so the Surround holds the shortened
            // list even if the link stays.
            surround["statusPanelObjectList"] = pnlObjList;
            
            // When no panel-object entries remain, multi-object linking is turned off and the
            // remote panel object is removed from the property.
            if (rmtPnlObjTreeMap.Count == 0)
            {
                OwnerProperty.AllowMultiObjectLink = false;
                OwnerProperty.RemoveRemoteObject(rmtPnlObj);
            }
        }
    }
}
