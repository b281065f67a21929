/*
 * Shows an AbstractNode as a row in the creator tree, with text built from the node's title and
 * label. The constructor subscribes to both value-change events, so the row text is rebuilt
 * whenever either value changes. The handler drops those subscriptions once the tree view is gone.
 * The right-click menu comes from the owner node itself.
 */
namespace Norvivex.Creator.Tree
{
    using System.Drawing;
    using System.Windows.Forms;
    using Norvivex.Creator.Nodes;
    using Norvivex.Creator.Properties;

    public class NodeTreeNode : CreatorTreeNode
    {
        public NodeTreeNode(AbstractNode ownerNode) : base(ownerNode)
        {
            Text = CreateTreeText();
            AllowDrop = false;
            Cleanable = false;

            if (OwnerNode != null)
            {
                OwnerNode.TitleValueChanged += OnTextValueChanged;
                OwnerNode.LabelValueChanged += OnTextValueChanged;
            }
        }

        protected override string CreateTreeText()
        {
            const string retString = "";

            if (OwnerNode == null)
                return retString;

            // Each part is appended only when it is not null. For example, title Step and label Go
            // give Step: "Go", a null title gives "Go", and both null give an empty string.
            string retVal = retString;

            if (OwnerNode.TitleString != null)
                retVal = retVal + OwnerNode.TitleString + ": ";

            if (OwnerNode.LabelString != null)
                retVal = retVal + "\"" + OwnerNode.LabelString + "\"";

            return retVal;
        }

        public override void ShowContextMenu(Control sender, Point pos)
        {
            if (!AllowContextMenu)
                return;

            ContextMenu contextMenu = OwnerNode.CreateContextMenu(false);
            // When the owner supplies no menu, nothing is shown.
            if (contextMenu == null)
                return;

            contextMenu.Show(sender, pos);
        }

        private void OnTextValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || !(args.OwnerObject is AbstractNode))
                return;

            // Without a live tree view there is nothing to refresh, so the handler detaches itself
            // from the sending node.
            if (TreeView == null || TreeView.IsDisposed)
            {
                ((AbstractNode)args.OwnerObject).TitleValueChanged -= OnTextValueChanged;
                ((AbstractNode)args.OwnerObject).LabelValueChanged -= OnTextValueChanged;
            }
            else
            {
                UpdateTreeText();
            }
        }

        public AbstractNode OwnerNode
        {
            // This is null when the owner object is not an AbstractNode.
            get { return OwnerObject as AbstractNode; }
        }
    }
}
