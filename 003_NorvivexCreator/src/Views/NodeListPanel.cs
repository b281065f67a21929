using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The docking panel of the blocks that can be dragged onto the current view: the device
    /// list on the project view, the signal processing list of the processor family (ESP,
    /// Redline, Inferno) on a processor's view, nothing on an amplifier's view. The lists come
    /// from the project configuration.
    /// </summary>
    public class NodeListPanel : NodeTreePanel
    {
        /// <summary>Whether a category put in by <see cref="UpdateInfSpListTreeView"/> is shown open or closed.</summary>
        public enum TreeExpand
        {
            Collapse,
            Expand,
        }

        private const string DeviceListTitle = "Device List";
        private const string SpListTitle = "Signal Processing";

        private readonly CreatorTreeView treeViewDeviceList;
        private readonly CreatorTreeView treeViewSpList;
        private readonly CreatorTreeView treeViewRlSpList;
        private readonly CreatorTreeView treeViewInfSpList;

        public NodeListPanel()
        {
            Text = DeviceListTitle;
            Title = DeviceListTitle;

            Config.Configuration config = IDEForm.Instance.ProjectConfiguration;
            treeViewDeviceList = CreateTree("treeViewDeviceList", config != null ? config.DeviceListTreeInfo : null);
            treeViewSpList = CreateTree("treeViewSpList", config != null ? config.SpListTreeInfo : null);
            treeViewRlSpList = CreateTree("treeViewRlSpList", config != null ? config.RlSpListTreeInfo : null);
            treeViewInfSpList = CreateTree("treeViewInfSpList", config != null ? config.InfSpListTreeInfo : null);

            ShowOnly(treeViewDeviceList);
        }

        /// <summary>The signal processing list of an ESP.</summary>
        public CreatorTreeView TreeViewSpList
        {
            get { return treeViewSpList; }
        }

        /// <summary>The signal processing list of a Redline processor.</summary>
        public CreatorTreeView TreeViewRlSpList
        {
            get { return treeViewRlSpList; }
        }

        /// <summary>The signal processing list of an Inferno processor.</summary>
        public CreatorTreeView TreeViewInfSpList
        {
            get { return treeViewInfSpList; }
        }

        /// <summary>The device list (project view).</summary>
        public CreatorTreeView TreeViewDeviceList
        {
            get { return treeViewDeviceList; }
        }

        /// <summary>Shows the device list, as for the project view.</summary>
        public void ChangeDeviceListTree(bool changeCurrView)
        {
            ShowOnly(treeViewDeviceList);
            Title = DeviceListTitle;
        }

        /// <summary>Shows the signal processing list of an ESP.</summary>
        public void SetEspTree()
        {
            ShowOnly(treeViewSpList);
            Title = SpListTitle;
        }

        /// <summary>Shows the signal processing list of a Redline processor.</summary>
        public void SetRedlineTree(bool changeCurrView)
        {
            ShowOnly(treeViewRlSpList);
            Title = SpListTitle;
        }

        /// <summary>Shows the signal processing list of an Inferno processor.</summary>
        public void SetInfernoTree(bool changeCurrView)
        {
            ShowOnly(treeViewInfSpList);
            Title = SpListTitle;
        }

        /// <summary>
        /// Shows no list (an amplifier's view takes no blocks). With showDeviceList the device
        /// list stays shown instead; with clearTitle the panel's title is emptied.
        /// </summary>
        public void ClearSpListTree(bool showDeviceList, bool clearTitle)
        {
            ShowOnly(showDeviceList ? treeViewDeviceList : null);
            if (clearTitle)
            {
                Title = string.Empty;
            }
            else if (showDeviceList)
            {
                Title = DeviceListTitle;
            }
        }

        /// <summary>
        /// Puts a category (by its text) into the Inferno and Redline lists, in place of the
        /// category of that name already there; a category without entries is taken out.
        /// </summary>
        public void UpdateInfSpListTreeView(TreeNodeInfo category, TreeExpand expand)
        {
            if (category == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new System.Action<TreeNodeInfo, TreeExpand>(UpdateInfSpListTreeView), category, expand);
                return;
            }
            ReplaceCategory(treeViewInfSpList, category, expand);
            ReplaceCategory(treeViewRlSpList, category, expand);
        }

        /// <summary>Puts an entry (and its children) first in a category of the ESP list.</summary>
        public void PrependSpListTreeSubView(TreeNodeCollection category, TreeNodeInfo info, bool expand)
        {
            PrependSubView(treeViewSpList, category, info, expand);
        }

        /// <summary>Puts an entry (and its children) first in a category of the Redline list.</summary>
        public void PrependRlSpListTreeSubView(TreeNodeCollection category, TreeNodeInfo info, bool expand)
        {
            PrependSubView(treeViewRlSpList, category, info, expand);
        }

        /// <summary>Puts an entry (and its children) first in a category of the Inferno list.</summary>
        public void PrependInfSpListTreeSubView(TreeNodeCollection category, TreeNodeInfo info, bool expand)
        {
            PrependSubView(treeViewInfSpList, category, info, expand);
        }

        private static void PrependSubView(CreatorTreeView tree, TreeNodeCollection category, TreeNodeInfo info, bool expand)
        {
            if (category == null || info == null)
            {
                return;
            }
            PrependTreeNode(category, tree != null ? tree.ImageList : null, info, expand);
        }

        private static void ReplaceCategory(CreatorTreeView tree, TreeNodeInfo category, TreeExpand expand)
        {
            int index = -1;
            foreach (TreeNode node in tree.Nodes)
            {
                if (node.Text == category.Text)
                {
                    index = node.Index;
                    break;
                }
            }

            tree.BeginUpdate();
            try
            {
                if (index >= 0)
                {
                    tree.Nodes.RemoveAt(index);
                }
                if (!category.HasChildren)
                {
                    return;
                }
                CreatorTreeNode newNode = CreateTreeNode(tree.Nodes, tree.ImageList, category);
                if (index >= 0 && index <= tree.Nodes.Count)
                {
                    tree.Nodes.Insert(index, newNode);
                }
                else
                {
                    tree.Nodes.Add(newNode);
                }
                if (expand == TreeExpand.Expand)
                {
                    newNode.Expand();
                }
                else
                {
                    newNode.Collapse();
                }
            }
            finally
            {
                tree.EndUpdate();
            }
        }

        private CreatorTreeView CreateTree(string name, TreeNodeInfo listInfo)
        {
            var imageList = new ImageList(components) { ImageSize = new System.Drawing.Size(16, 16) };
            var tree = new CreatorTreeView
            {
                Dock = DockStyle.Fill,
                ImageList = imageList,
                Name = name,
                AllowDrop = false,
                HotTracking = false,
                Visible = false,
            };
            tree.ItemDrag += OnItemDrag;
            Controls.Add(tree);

            // A configuration without the list leaves it empty.
            if (listInfo != null)
            {
                foreach (TreeNodeInfo nodeInfo in listInfo.Nodes)
                {
                    AddTreeNode(tree.Nodes, tree.ImageList, nodeInfo);
                }
            }
            return tree;
        }

        /// <summary>Shows the one list (or none).</summary>
        private void ShowOnly(CreatorTreeView shown)
        {
            foreach (CreatorTreeView tree in new[] { treeViewDeviceList, treeViewSpList, treeViewRlSpList, treeViewInfSpList })
            {
                if (tree != null)
                {
                    tree.Visible = ReferenceEquals(tree, shown);
                }
            }
        }
    }
}
