/*
 * Wraps TreeNodes built from a TreeNodeInfo hierarchy so that nodes can be hidden and later shown
 * again in their original place among their siblings. BuildTreeFromInfo creates one wrapper per
 * top-level info node. Each wrapper recursively wraps its info children and attaches its node to
 * the parent collection, and the resulting top-level order is snapshotted. SetVisible keeps a set
 * of hide reasons per node: the node is detached while any reason is held and reinserted through
 * ShowChild once the set is empty, using the parent's Children order or the snapshot.
 */
#region Using Directives

using Norvivex.Creator.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

#endregion Using Directives

namespace Norvivex.Creator.Views
{
    public class HideableTreeNodeWrapper
    {
        private TreeNode _node;
        private TreeNodeCollection _parent;
        /// <summary>
        /// Sibling order used when reinserting a top-level node. It stays null for child wrappers,
        /// which use their parent's Children instead.
        /// </summary>
        private TreeNode[] _parentIdealState;
        private HideableTreeNodeWrapper _wrapperParent;

        public bool AlwaysHidden { get; private set; }
        public IEnumerable<HideableTreeNodeWrapper> Children { get { return _children; } }

        public void AddChild(HideableTreeNodeWrapper child)
        {
            _children.Add(child);
        }

        public void ClearChild()
        {
            _children.Clear();
        }

        public TreeNodeCollection GetParents()
        {
            return _parent;
        }

        public static HideableTreeNodeWrapper[] BuildTreeFromInfo(TreeView tree, TreeNodeInfo info, Func<TreeNodeInfo, bool> nodeFilter)
        {
            var result = info.Nodes.Select(x => new HideableTreeNodeWrapper(tree.Nodes, x, tree.ImageList)).ToArray();
            // Taken after every wrapper has added its node, so the snapshot holds the full
            // top-level order used later to reposition hidden roots.
            var idealState = tree.Nodes.OfType<TreeNode>().ToArray();

            foreach (var node in result)
            {
                node.FixupIdealState(idealState);
            }

            return result;
        }
        
        public HideableTreeNodeWrapper(HideableTreeNodeWrapper parent, TreeNodeInfo info, ImageList imageList)
        {
            this._parent = parent == null || parent.Node == null ? null : parent.Node.Nodes;
            _parentIdealState = null;

            _wrapperParent = parent;
            _node = NodeTreePanel.CreateTreeNode(_parent, imageList, info, false);
            var nodes = parent == null || parent.Node == null ? null : parent.Node.Nodes;
            this.Initialize(nodes, info, imageList);
        }

        public TreeNode Node { get { return _node; } }

        public string NodeText
        {
            get
            {
                if (_node != null)
                    return _node.Text;
                else
                    return null;
            }
        }


        public bool RemoveChild(HideableTreeNodeWrapper child)
        {
            return _children.Remove(child);
        }

        /// <summary>
        /// Each caller can hide with its own reason object, and the node reappears only after every
        /// reason has been cleared with isVisible true. Without a reason, the shared
        /// _generalHideReason key is used, so two reason-less hides are undone by a single
        /// reason-less show.
        /// </summary>
        public void SetVisible(bool isVisible, object reason = null)
        {
            if (reason == null)
                reason = _generalHideReason;

            if (_node != null)
            {
                UpdateReason(isVisible, reason);

                if (!AlwaysHidden && _hideReasons.Count <= 0)
                {
                    if (_wrapperParent == null)
                        ShowChild(_parent, _parentIdealState, _node);
                    else
                        _wrapperParent.ShowChild(this);
                }
                else
                {
                    // This detaches only this node. Its own child nodes stay attached to it and
                    // come back when it is shown again.
                    if (_parent != null)
                        _parent.Remove(_node);
                }
            }
        }

        private void FixupIdealState(TreeNode[] idealState)
        {
            if (_wrapperParent == null)
            {
                _parentIdealState = idealState;
            }
        }

        private readonly List<HideableTreeNodeWrapper> _children = new List<HideableTreeNodeWrapper>();
        private readonly HashSet<object> _hideReasons = new HashSet<object>();

        private HideableTreeNodeWrapper(TreeNodeCollection nodes, TreeNodeInfo info, ImageList imageList)
        {
            _parent = nodes;
            _wrapperParent = null;
            _node = NodeTreePanel.CreateTreeNode(nodes, imageList, info, false);
            this.Initialize(nodes, info, imageList);
        }

        private void Initialize(TreeNodeCollection nodes, TreeNodeInfo info, ImageList imageList)
        {
            // Children are wrapped, and their nodes attached under this node, before this node
            // itself is added to the parent collection.
            foreach (var child in info.Nodes)
            {
                AddChild(new HideableTreeNodeWrapper(this, child, imageList));
            }

            AlwaysHidden = false;

            if (nodes != null)
                nodes.Add(_node);
        }


        /// <summary>
        /// Finds the insert position by walking the visible nodes and, for each one, scanning the
        /// ideal list forward. Meeting cn before reaching that visible node means cn belongs in
        /// front of it. Example: with ideal order A, B, C and visible A, C, showing B first matches
        /// A (idealIndex becomes 1). At C the scan then meets B and inserts it at index 1, giving
        /// A, B, C.
        /// </summary>
        private static void ShowChild(TreeNodeCollection nodes, TreeNode[] idealList, TreeNode cn)
        {
            if (cn == null || nodes == null)
                return;

            int idealIndex = 0;
            for (int i = 0; i < nodes.Count; i++)
            {
                var node = nodes[i];
                // Nothing to do, it's already visible
                if (node == cn)
                    return;

                int j;
                for (j = idealIndex; j < idealList.Length; j++)
                {
                    var candidate = idealList[j];
                    // Child was found before the next node, insert before that node
                    if (candidate == cn)
                    {
                        // Hasn't been inserted yet
                        if (!nodes.Contains(cn))
                            nodes.Insert(i, cn);
                        return;
                    }

                    // Last known node found, stop searching
                    if (candidate == node)
                    {
                        idealIndex = i + 1;
                        break;
                    }
                }

                if (j >= idealList.Length)
                {
                    j = i + 1;
                }
            }

            // Just put it at the end if we coundn't find anything
            nodes.Add(cn);
        }

        private void ShowChild(HideableTreeNodeWrapper child)
        {
            if (child == null || _node == null)
                return;

            // A child's ideal position is its position in this wrapper's Children list.
            var idealList = Children.Select(x => x._node).ToArray();
            ShowChild(_node.Nodes, idealList, child._node);
        }

        private void UpdateReason(bool visible, object reason)
        {
            if (visible)
            {
                // The HashSet makes repeated hides with the same reason count once, and removing a
                // reason that is absent does nothing.
                _hideReasons.Remove(reason);
            }
            else
            {
                _hideReasons.Add(reason);
            }
        }

        private static readonly object _generalHideReason = new object();
    }
}
