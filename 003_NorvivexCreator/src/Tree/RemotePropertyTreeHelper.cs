/*
 * Builds and tears down a tree of remote properties beneath this node. Each property is grouped
 * under a node for the element that owns it and, when that element has a DSP, under a further node
 * for that DSP. Panel objects and ordinary properties share one map from source object to tree
 * node, while snapshot properties get a separate map for each owner object. The add and remove
 * methods for properties choose the map and the parent node by the same rules, so a removal looks
 * exactly where the add placed the node. Map entries must be dropped together with their tree
 * nodes, which both remove methods do; otherwise a later add would find a stale entry and skip
 * rebuilding.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Tree
{
    /// <summary>
    /// Abstract base for tree nodes that show remote objects; subclasses call the protected add and
    /// remove methods and may override the three factory methods to change how nodes are built.
    /// </summary>
    public abstract class RemotePropertyTreeHelper : CreatorTreeNode
    {
        #region Field & Constants zone

        /// <summary>
        /// PanelObject 또는 Snapshot별 Node Tree를 관리하기 위한 Map
        /// Key: remotePanelObj.SrcPanelObject, Value: CreatorTreeNode
        /// Key: remotePanelObj.SrcSnapshot, Value: CreatorTreeNode
        /// </summary>
        private readonly System.Collections.Hashtable snapshotTreeNodeMap = new System.Collections.Hashtable();

        /// <summary>
        /// Tree와 Object를 연결하기 위한 Map
        /// Key: ICreatorObject, Value: TreeNode
        /// </summary>
        private readonly System.Collections.Hashtable treeNodeMap = new System.Collections.Hashtable();

        #endregion
        #region Construct & Destructor zone

        /// <summary>
        /// RemotePropertyTreeHelper를 생성한다.
        /// </summary>
        protected RemotePropertyTreeHelper(ICreatorObject ownerObject)
            : base(ownerObject) { }

        #endregion
        #region Public / Internal Method zone

        /// <summary>
        /// remotePanelObj를 Tree의 Node로 추가한다.
        /// </summary>
        protected void AddRemotePanelObjectTreeNode(PanelObjects.RemotePanelObject remotePanelObj)
        {
            // A null remote object or a missing source object is ignored without error, and
            // nothing is added.
            if (remotePanelObj != null && remotePanelObj.SrcPanelObject != null) {
                CreatorTreeNode parentTreeNode = this;

                PanelObjects.PanelObject srcObj = remotePanelObj.SrcPanelObject;

                // The map is keyed by the source panel object, so a second remote object with the
                // same source adds nothing and the first node stays.
                if ((this.treeNodeMap[srcObj] as CreatorTreeNode) == null) {
                    // A subclass factory may return null, in which case neither the tree nor the
                    // map changes.
                    CreatorTreeNode treeNode = this.CreateRemoteRemotePanelObjectTreeNode(remotePanelObj);
                    if (treeNode != null) {
                        treeNode.Deletable = false;  // Deletable is false.
                        parentTreeNode.Nodes.Add(treeNode);
                        // Recording the node is what lets RemoveRemotePanelObjectTreeNode find and
                        // detach it later.
                        this.treeNodeMap[srcObj] = treeNode;
                    }
                }
            }
        }

        /// <summary>
        /// remoteProperty를 Tree의 Node로 추가한다.
        /// </summary>
        protected void AddRemotePropertyTreeNode(RemoteProperty remoteProperty)
        {
            if (remoteProperty == null || remoteProperty.SrcProperty == null) {
                return;
            }

            Hashtable treeNodeMap = this.treeNodeMap;
            // Snapshot properties use a map created on first use for each owner object, so the
            // same element can appear once under each snapshot owner without colliding with the
            // shared map.
            if (remoteProperty is SnapshotRemoteProperty) {
                treeNodeMap = this.snapshotTreeNodeMap[remoteProperty.OwnerObject] as Hashtable;
                if (treeNodeMap == null) {
                    treeNodeMap = new Hashtable();
                }
                this.snapshotTreeNodeMap[remoteProperty.OwnerObject] = treeNodeMap;
            }

            if (treeNodeMap == null) { 
                return; 
            }

            var ownerNode = remoteProperty.SrcProperty.OwnerNode;
            CreatorTreeNode parentTreeNode = this;
            // Technic elements are never grouped under a DSP node; they sit directly under this
            // helper node.
            if (ownerNode.OwnerDSP != null && !(ownerNode is Technic)) {
                CreatorTreeNode dspTreeNode = treeNodeMap[ownerNode.OwnerDSP] as CreatorTreeNode;
                if (dspTreeNode == null) {
                    // If the factory yields no DSP node, the whole add is abandoned before
                    // anything is inserted.
                    dspTreeNode = CreateRemoteNodeTreeNode(remoteProperty.OwnerObject, ownerNode.OwnerDSP);
                    if (dspTreeNode == null) {
                        return;
                    }
                    parentTreeNode.Nodes.Add(dspTreeNode);
                    // The DSP node is stored in the same map as element nodes, keyed by the DSP,
                    // so every element of that DSP reuses it.
                    treeNodeMap[ownerNode.OwnerDSP] = dspTreeNode;
                }
                parentTreeNode = dspTreeNode;
            }
            CreatorTreeNode nodeTreeNode;

            nodeTreeNode = treeNodeMap[ownerNode] as CreatorTreeNode;
            if (nodeTreeNode == null) {
                nodeTreeNode = CreateRemoteNodeTreeNode(remoteProperty.OwnerObject, ownerNode);
                if (nodeTreeNode == null) {
                    return;
                }

                // A Duplo element in a parameter set gets a fixed skeleton: Standard, with Bank 1
                // to Bank 4 beneath it, then Custom, then Property. The code below and
                // RemoveRemotePropertyTreeNode address these children by position, so their order
                // must not change.
                if (remoteProperty.OwnerObject is PanelObjects.ParameterSets.ParameterSet) {
                    if (ownerNode is Duplo) {
                        CreatorTreeNode standard = new CreatorTreeNode("Standard");
                            standard.Nodes.Add(new CreatorTreeNode("Bank 1"));
                            standard.Nodes.Add(new CreatorTreeNode("Bank 2"));
                            standard.Nodes.Add(new CreatorTreeNode("Bank 3"));
                            standard.Nodes.Add(new CreatorTreeNode("Bank 4"));
                        CreatorTreeNode custom = new CreatorTreeNode("Custom");
                        CreatorTreeNode normal = new CreatorTreeNode("Property");
                        nodeTreeNode.Nodes.Add(standard);
                        nodeTreeNode.Nodes.Add(custom);
                        nodeTreeNode.Nodes.Add(normal);
                    } else if ( ownerNode is Technic) {
                        // A Technic element in a parameter set gets one Property child, which
                        // later code finds by its text.
                        CreatorTreeNode property = new CreatorTreeNode("Property");                        
                        nodeTreeNode.Nodes.Add(property);
                    }
                } else if (remoteProperty is SnapshotRemoteProperty) {
                    nodeTreeNode.Deletable = false;  // Deletable is false.
                }

                // The element node goes under the DSP node when one was chosen above, otherwise
                // directly under this helper node.
                parentTreeNode.Nodes.Add(nodeTreeNode);
                treeNodeMap[ownerNode] = nodeTreeNode;
            }

            if (remoteProperty.OwnerObject is PanelObjects.ParameterSets.ParameterSet) {
                if (ownerNode is Duplo) {
                    if (Duplo.IsMachBankControlPropName(remoteProperty.SrcProperty.Name, "control")) {
                        int bankIndex = Duplo.ParseBankIndex(remoteProperty.SrcProperty.Name, "control");
                        // A bank control property goes under its bank node; for example, a bank
                        // index of 2 selects Nodes[0].Nodes[1], which is Bank 2. The parsed index
                        // must lie between 1 and 4 to hit one of the four bank nodes.
                        parentTreeNode = nodeTreeNode.Nodes[0].Nodes[bankIndex - 1] as CreatorTreeNode;
                    }
                    else if (remoteProperty.SrcProperty.Name == "selectorControl") {
                        // selectorControl sits on Standard itself, custom goes to Custom, and
                        // every other Duplo property goes to the Property child at position 2.
                        parentTreeNode = nodeTreeNode.Nodes[0] as CreatorTreeNode;
                    } else if (remoteProperty.SrcProperty.Name == "custom") {
                        parentTreeNode = nodeTreeNode.Nodes[1] as CreatorTreeNode;
                    } else {
                        parentTreeNode = nodeTreeNode.Nodes[2] as CreatorTreeNode;
                    }
                }
                else if (ownerNode is Technic) {
                    // Volume and selector control hang directly on the Technic node. Other
                    // properties go under the child titled Property; the loop keeps the last such
                    // child it meets.
                    if (remoteProperty.SrcProperty.Name == Technic.PROP_VOLUME
                        || remoteProperty.SrcProperty.Name == Technic.PROP_SELECTOR_CONTROL) {
                        parentTreeNode = nodeTreeNode;
                    } else {
                        foreach (CreatorTreeNode node in nodeTreeNode.Nodes) {
                            if (node.Text == "Property") {
                                parentTreeNode = node;
                            }
                        }
                    }
                }
                else {
                    // For every other element, and for owners that are not parameter sets,
                    // properties hang directly on the element node.
                    parentTreeNode = nodeTreeNode;
                }
            }
            else {
                parentTreeNode = nodeTreeNode;
            }

            // For a Group owner that is not a snapshot, the element and DSP nodes are still
            // created, but no property node is added.
            if (remoteProperty.OwnerObject is PanelObjects.Groups.Group && !(remoteProperty is SnapshotRemoteProperty)) {
                return;
            }

            // Only direct children of the chosen parent are checked, by reference to the same
            // remote property, so adding the same property twice leaves one node.
            if (FindRemotePropertyTree(parentTreeNode, remoteProperty) != null) {
                return;
            }

            Properties.NodeProperty nodeProperty = remoteProperty.OwnerObject as Properties.NodeProperty;
            if (nodeProperty != null && nodeProperty.OwnerNode is Technic) {
                #region [Explanation]
                // MUTE는 Tree에서 숨기지만 data에는 남아있어야 한다.
                #endregion
                if (remoteProperty.Name.Equals(Technic.PROP_MUTE)) {
                    // MUTE on a Technic node property is hidden from the tree while its node is
                    // built, and the flag is restored at the end of this method.
                    remoteProperty.BrowsableTree = false;
                }
            }

            // When bAdded stays true, the default factory builds the child. The special cases
            // below set it to false and then either build a plain node themselves or leave the
            // child null, which hides the property.
            bool bAdded = true;
            CreatorTreeNode childTreeNode = null;

            #region MatrixMixer Left Port 문제 해결 - START
            // MatrixMixer PortMute 기능은 LinkDevice에서 Expert Mode일 때는 일반 property로 추가하고,
            // Advanced Mode일 때는 SM3 Port에 대하여만 Mute로 기능하기 때문에 Port 기능을
            // 하드웨어와 맞추어야 한다.
            if (ownerNode is MatrixMixer) 
            {
                // Port mute properties are shown only for ports that exist. For example,
                // leftPortMute3 strips to 3 and is shown only if the element has at least three
                // left ports; a name that does not parse as a number is not shown.
                if (remoteProperty.Name.Contains("PortMute")) 
                {
                    int inIndex;
                    if (remoteProperty.Name.StartsWith("leftPortMute")) 
                    {
                        if (int.TryParse(remoteProperty.Name.Replace("leftPortMute", ""), out inIndex)) 
                        {
                            if (inIndex <= ownerNode.GetLeftPorts().Length) {
                                childTreeNode = new RemotePropertyTreeNode(remoteProperty, ownerNode);
                            }
                        }   
                    } else if (remoteProperty.Name.StartsWith("rightPortMute")) {
                        if (int.TryParse(remoteProperty.Name.Replace("rightPortMute", ""), out inIndex)) {
                            if (inIndex <= ownerNode.GetRightPorts().Length) {
                                childTreeNode = new RemotePropertyTreeNode(remoteProperty, ownerNode);
                            }
                        }
                    }
                    // Port mute properties never reach the default factory, whatever their index.
                    bAdded = false;
                }
            } 

            #endregion MatrixMixer Left Port 문제 해결 - END

            #region 특정 소자에 대하여 Tree List에서 불필요한 Parameter를 비표시 처리 - START
            else if (ownerNode is Nodes.DriverProtection) {
                Nodes.Gonzo gonzo = ownerNode.OwnerDSP as Nodes.Gonzo;
                // A DriverProtection whose DSP is not a Gonzo counts as not PowerShareX.
                bool isPowershareX = (gonzo != null) && gonzo.IsPowerShareX;

                // The clip and peak properties are shown only on PowerShareX, and linkGroup only
                // when not on PowerShareX; other DriverProtection properties fall through to the
                // default factory.
                if (remoteProperty.Name.Equals("clipThreshold")
                    || remoteProperty.Name.Equals("clipEnabled")
                    || remoteProperty.Name.Equals("peakEnabled")) {
                    if (isPowershareX) {
                        childTreeNode = new RemotePropertyTreeNode(remoteProperty, ownerNode);;
                    }
                        
                    bAdded = false;
                } else if (remoteProperty.Name.Equals("linkGroup")) {
                    if (!isPowershareX) {
                        childTreeNode = new RemotePropertyTreeNode(remoteProperty, ownerNode);;
                    }

                    bAdded = false;
                }
            }
            #endregion 특정 소자에 대하여 Tree List에서 불필요한 Parameter를 비표시 처리 - END
            else if (ownerNode is Nodes.FIR)
            {
                // For FIR elements, the only effect here is a debug log of the tap values when
                // debug mode is on; the node is still built by the default factory.
                if (Norvivex.Creator.General.AppMain.DebugMode)
                {
                    if (remoteProperty.Name.Equals("tapValues"))
                        ApplicationLog.Debug("FIR", "Register TAP_VALUES:" + remoteProperty.Value);
                }
            }

            if (bAdded) {
                childTreeNode = this.CreateRemotePropertyTreeNode(remoteProperty, ownerNode);
            }

            if (childTreeNode != null) {
                // Parameter set children of Duplo, Technic and FIR elements are marked
                // non-deletable, and room combine properties of CRR and GPRC elements push their
                // value into the parameter set.
                if (remoteProperty.OwnerObject is PanelObjects.ParameterSets.ParameterSet) {
                    if (remoteProperty.SrcProperty.OwnerNode is Duplo || remoteProperty.SrcProperty.OwnerNode is Technic) {
                        childTreeNode.Deletable = false;  // Deletable is false.
                    }
                    if ((remoteProperty.SrcProperty.OwnerNode is CRR)) {
                        CRR _currCRR = ownerNode as CRR;
                        PanelObjects.ParameterSets.ParameterSet currentPSet = remoteProperty.OwnerObject as PanelObjects.ParameterSets.ParameterSet;
                    
                        if ((_currCRR != null) &&
                            (remoteProperty.Name.StartsWith("roomCombine"))) {
                            // If the parameter set dialog was already answered without room
                            // combine checked, the method returns here, so the room combine
                            // property gets no tree node and its value is not pushed.
                            if (currentPSet.HasAlreadyAskedPSetDlg == true) {
                                if (currentPSet.CheckedRoomCombine == false) {
                                    return;
                                }
                            }
                            // The combine value is set before the child node is inserted below.
                            currentPSet.SetCurrentCombineValue(_currCRR);
                        }
                    } else if ((remoteProperty.SrcProperty.OwnerNode is GPRC)) {
                        GPRC _currGPRC = ownerNode as GPRC;
                        PanelObjects.ParameterSets.ParameterSet currentPSet = remoteProperty.OwnerObject as PanelObjects.ParameterSets.ParameterSet;

                        if ((_currGPRC != null) &&
                            (remoteProperty.Name.StartsWith("roomCombine"))) {
                            if (currentPSet.HasAlreadyAskedPSetDlg == true) {
                                if (currentPSet.CheckedRoomCombine == false) {
                                    return;
                                }
                            }
                            currentPSet.SetCurrentCombineValue(_currGPRC);
                        }
                    } else if (remoteProperty.SrcProperty.OwnerNode is FIR) { 
                        childTreeNode.Deletable = false;
                    }
                } else if (remoteProperty is SnapshotRemoteProperty) {
                    // Snapshot property nodes, like snapshot element nodes, cannot be deleted from
                    // the tree.
                    childTreeNode.Deletable = false;  // Deletable is false.
                } else if ((remoteProperty.OwnerObject is Properties.NodeProperty) && 
                      ((remoteProperty.OwnerObject as Properties.NodeProperty).OwnerNode is Duplo)) {
                    Duplo.IsMachBankControlPropName((remoteProperty.OwnerObject as Properties.NodeProperty).Name, "control");
                }

                if (ownerNode is Technic) {
                    if (remoteProperty.Name == Technic.PROP_SELECTOR_CONTROL) {
                        // Selector control always takes the first position. Volume goes at
                        // position 1, after selector control, unless the first child is Property,
                        // where it goes first. For example, [selector, Property] becomes
                        // [selector, volume, Property], and [Property] becomes [volume, Property].
                        parentTreeNode.Nodes.Insert(0, childTreeNode);
                    }
                    else if (remoteProperty.Name == Technic.PROP_VOLUME) {
                        int index = 1;
                        if (parentTreeNode.Nodes.Count > 0 && parentTreeNode.Nodes[0].Text == "Property") {
                            index = 0;
                        }
                        parentTreeNode.Nodes.Insert(index, childTreeNode);
                    } else {
                        parentTreeNode.Nodes.Add(childTreeNode);
                    }
                } else {
                    // Any other element's child is appended at the end, in arrival order.
                    if (parentTreeNode != null) {
                        parentTreeNode.Nodes.Add(childTreeNode);
                    }
                }
            }

            if (nodeProperty != null && nodeProperty.OwnerNode is Technic)
            {
                #region [Explanation]
                // 다시 보이기
                #endregion
                if (remoteProperty.Name.Equals(Technic.PROP_MUTE)) {
                    // MUTE is shown again so that only the tree hides it; the early returns above
                    // for room combine leave the flag as it is.
                    remoteProperty.BrowsableTree = true;
                }
            }
        }
        #endregion
        #region Protected / Virtual Method zone

        /// <summary>
        /// srcNode에 대한 RemoteNodeTreeNode를 생성한다.
        /// </summary>
        protected virtual RemoteNodeTreeNode CreateRemoteNodeTreeNode(ICreatorObject remoteOwnerObject, Nodes.AbstractNode srcNode)
        {
            // Default element or DSP node; overriding it lets a subclass return another node type
            // or null to skip the add.
            return new RemoteNodeTreeNode(remoteOwnerObject, srcNode);
        }

        /// <summary>
        /// remoteProperty에 대한 RemotePropertyTreeNode를 생성한다.
        /// </summary>
        protected virtual CreatorTreeNode CreateRemotePropertyTreeNode(RemoteProperty remoteProperty, Nodes.AbstractNode srcNode = null)
        {
            // Delegates node creation to the remote property itself, passing the source element
            // when one is known.
            return remoteProperty.CreateTreeNode(srcNode);
        }

        /// <summary>
        /// remotePanelObj에 대한 RemotePanelObjectTreeNode를 생성한다.
        /// </summary>
        protected virtual CreatorTreeNode CreateRemoteRemotePanelObjectTreeNode(PanelObjects.RemotePanelObject remotePanelObj)
        {
            // Default panel object node, created with a null second argument.
            return new RemotePanelObjectTreeNode(remotePanelObj, null);
        }

        /// <summary>
        /// remotePanelObj를 Tree의 Node에서 제거한다.
        /// </summary>
        protected void RemoveRemotePanelObjectTreeNode(PanelObjects.RemotePanelObject remotePanelObj)
        {
            if (remotePanelObj != null && remotePanelObj.SrcPanelObject != null) {
                PanelObjects.PanelObject srcObj = remotePanelObj.SrcPanelObject;

                // Only the node recorded by AddRemotePanelObjectTreeNode is removed; other nodes
                // for the same source are not searched for.
                CreatorTreeNode treeNode = this.treeNodeMap[srcObj] as CreatorTreeNode;
                if (treeNode != null) {
                    // Removing a node whose tree view is already disposed is skipped. In either
                    // case the map entry is dropped, so a later add rebuilds the node.
                    if (treeNode.TreeView != null && !(treeNode.TreeView.IsDisposed)) {    //to avoid system resource leakage for using a TreeNode which belong to a disposed TreeView.
                        treeNode.Remove();
                    }
                    this.treeNodeMap.Remove(srcObj);
                }
            }
        }

        /// <summary>
        /// remoteProperty를 Tree의 Node에서 제거한다.
        /// </summary>
        protected void RemoveRemotePropertyTreeNode(RemoteProperty remoteProperty)
        {
            // Applies the same guards as the add, so a property that could not be added is ignored
            // here too.
            if (remoteProperty == null || remoteProperty.SrcProperty == null) {
                return;
            }

            Hashtable treeNodeMap = this.treeNodeMap;
            if (remoteProperty is SnapshotRemoteProperty) {
                // The snapshot map is only looked up, not created; with no map for this owner
                // there is nothing to remove.
                treeNodeMap = this.snapshotTreeNodeMap[remoteProperty.OwnerObject] as Hashtable;
            }
            if (treeNodeMap == null) {
                return;
            }

            Nodes.AbstractNode ownerNode = remoteProperty.SrcProperty.OwnerNode;

            // If the element has no node in the chosen map, nothing else is touched, including the
            // DSP node.
            CreatorTreeNode nodeTreeNode = treeNodeMap[ownerNode] as CreatorTreeNode;
            if (nodeTreeNode != null) {
                RemotePropertyTreeNode childNode;

                // The parent is found with the same rules the add used, so the search looks under
                // the bank, Standard, Custom, Property or element node where the child was
                // inserted.
                if (remoteProperty.OwnerObject is PanelObjects.ParameterSets.ParameterSet) {
                    if (ownerNode is Duplo) {
                        CreatorTreeNode parentTreeNode;
                        if (Duplo.IsMachBankControlPropName(remoteProperty.SrcProperty.Name, "control")) {
                            int bankIndex = Duplo.ParseBankIndex(remoteProperty.SrcProperty.Name, "control");
                            parentTreeNode = nodeTreeNode.Nodes[0].Nodes[bankIndex - 1] as CreatorTreeNode;
                        } else if (remoteProperty.SrcProperty.Name == "selectorControl") {
                            parentTreeNode = nodeTreeNode.Nodes[0] as CreatorTreeNode;
                        } else if (remoteProperty.SrcProperty.Name == "custom") {
                            parentTreeNode = nodeTreeNode.Nodes[1] as CreatorTreeNode;
                        } else {
                            parentTreeNode = nodeTreeNode.Nodes[2] as CreatorTreeNode;
                        }

                        childNode = this.FindRemotePropertyTree(parentTreeNode, remoteProperty);
                    } else if (ownerNode is Technic) {
                        CreatorTreeNode parentTreeNode = null;
                        if (remoteProperty.SrcProperty.Name == Technic.PROP_VOLUME
                            || remoteProperty.SrcProperty.Name == Technic.PROP_SELECTOR_CONTROL) {
                            parentTreeNode = nodeTreeNode;
                        } else {
                            foreach (CreatorTreeNode node in nodeTreeNode.Nodes) {
                                if (node.Text == "Property") {
                                    parentTreeNode = node;
                                }
                            }
                        }
                        childNode = this.FindRemotePropertyTree(parentTreeNode, remoteProperty);
                    } else {
                    childNode = this.FindRemotePropertyTree(nodeTreeNode, remoteProperty);
                }
                } else {
                    childNode = this.FindRemotePropertyTree(nodeTreeNode, remoteProperty);
                }
                if (childNode != null) {
                    // A child whose tree view has been disposed, or that is not in a tree view, is
                    // left attached.
                    if (childNode.TreeView != null) {
                        if (!(childNode.TreeView.IsDisposed)) {    //to avoid system resource leakage for using a TreeNode which belong to a disposed TreeView.
                            childNode.Remove();
                        }
                    }
                }

                // The second test matters for Duplo and Technic elements, whose skeleton children
                // keep Nodes.Count above zero. Once the owner object reports no remote properties
                // for the element, the element node is still dropped.
                if (nodeTreeNode.Nodes.Count == 0 || 
                    remoteProperty.OwnerObject.GetRemoteProperties(ownerNode).Length == 0) {
                    if (nodeTreeNode.TreeView != null) {
                        if (!(nodeTreeNode.TreeView.IsDisposed)) {    //to avoid system resource leakage for using a TreeNode which belong to a disposed TreeView.
                            nodeTreeNode.Remove();
                        }
                    }
                    // The map entry is dropped even when the tree view is disposed, so a later add
                    // rebuilds the element node.
                    treeNodeMap.Remove(ownerNode);
                }

                if (ownerNode.OwnerDSP != null) {
                    CreatorTreeNode dspTreeNode = treeNodeMap[ownerNode.OwnerDSP] as CreatorTreeNode;
                    // The DSP node is removed only once it has no children left, which usually
                    // happens after its last element node goes.
                    if (dspTreeNode != null && dspTreeNode.Nodes.Count == 0) {
                        if (dspTreeNode.TreeView != null && !(dspTreeNode.TreeView.IsDisposed)) {    //to avoid system resource leakage for using a TreeNode which belong to a disposed TreeView.
                            dspTreeNode.Remove();
                        }
                        treeNodeMap.Remove(ownerNode.OwnerDSP);
                    }
                }
            }
        }

        /// <summary>
        /// ownerTreeNode의 하위 노드들 중에서 
        /// ownerRemoteProperty를 RemoteProperty로 갖는 RemotePropertyTreeNode를 반환한다.
        /// </summary>
        private RemotePropertyTreeNode FindRemotePropertyTree(CreatorTreeNode ownerTreeNode, RemoteProperty ownerRemoteProperty)
        {
            if (ownerTreeNode != null && ownerRemoteProperty != null) {
                // Searches one level only and matches by reference to the remote property,
                // returning the first match or null when the parent or the property is null.
                foreach (System.Windows.Forms.TreeNode node in ownerTreeNode.Nodes) {
                    RemotePropertyTreeNode result = node as RemotePropertyTreeNode;
                    if (result != null && result.OwnerRemoteProperty == ownerRemoteProperty) {
                        return result;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
