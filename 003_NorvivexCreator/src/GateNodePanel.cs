/*
 * Shows the project's logic gates as a tree that fills this node panel, with an image list for
 * node icons. The constructor sets the panel title, builds the tree from the gate-list tree info
 * in the current project configuration, and only then routes the tree's item drags to OnItemDrag.
 * If the configuration has no gate list, the tree stays empty.
 */
using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;

namespace Norvivex.Creator
{
    internal class GateNodePanel : NodeTreePanel
    {
        private ImageList gateImageList;
        private CreatorTreeView gateTree;

        #region Constructor

        public GateNodePanel()
        {
            Title = "Logic Gates";

            InitSpListTreeView();

            // The subscription has to come after InitSpListTreeView, because gateTree is only
            // created there and is null before it.
            gateTree.ItemDrag += OnItemDrag;
        }

        #endregion

        #region Private methods

        private void InitSpListTreeView()
        {
            // Passing the inherited components container ties the image list's lifetime to that
            // container.
            gateImageList = new ImageList(components);
            gateImageList.ImageSize = new System.Drawing.Size(16, 16);
            gateTree = new CreatorTreeView
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                ImageList = gateImageList,
                Name = "treeViewSpList",
                AllowDrop = false,
                HotTracking = false,
            };
            Controls.Add(gateTree);

            TreeNodeInfo gateListTreeInfo = IDEForm.Instance.ProjectConfiguration.GateListTreeInfo;
            // A project configuration without a gate list leaves the panel with an empty tree
            // rather than failing.
            if (gateListTreeInfo != null)
            {
                foreach (TreeNodeInfo nodeInfo in gateListTreeInfo.Nodes)
                {
                    // Each top-level entry goes to the inherited AddTreeNode together with the
                    // tree's image list, so nested entries are added there.
                    AddTreeNode(gateTree.Nodes, gateTree.ImageList, nodeInfo);
                }
            }
        }
        #endregion
    }
}
