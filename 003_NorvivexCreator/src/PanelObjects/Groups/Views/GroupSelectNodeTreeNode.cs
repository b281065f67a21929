/*
 * A tree node with a check box that controls whether a source node belongs to a group. Checking it
 * adds the source node to the owning group as a remote object, and unchecking removes it. The node
 * listens to the group's remote-property added and removed events to keep its own check and
 * enabled state in step. It also listens to label changes so its "DSP.label" text stays current.
 * Three of its handlers detach themselves once the node's tree view is null or disposed.
 */
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using System;
using System.Windows.Forms;

namespace Norvivex.Creator.PanelObjects.Groups.Views
{
    class GroupSelectNodeTreeNode : CreatorTreeNode
    {
        public Group OwnerGroup { get { return OwnerObject as Group; } }
        public AbstractNode SrcNode { get; private set; }

        public GroupSelectNodeTreeNode( Group ownerGroup, AbstractNode srcNode ) : base( ownerGroup )
        {
            SrcNode = srcNode;

            Text = CreateTreeText();

            // The starting check state is set before AfterChecked is attached below, so it does
            // not add to or remove from the group.
            bool newChecked = OwnerGroup.ContainsRemoteProperties( SrcNode );
            if ( Checked != newChecked )
            {
                Checked = newChecked;
            }

            AfterChecked += OnNodeTreeChecked;
            SrcNode.LabelValueChanged += OnTextValueChanged;
            if ( SrcNode.OwnerDSP != null )
            {
                SrcNode.OwnerDSP.LabelValueChanged += OnTextValueChanged;
            }

            OwnerGroup.RemotePropertyAdded   += OnRemotePropertyAdded;
            OwnerGroup.RemotePropertyRemoved += OnRemotePropertyRemoved;
        }

        private void OnNodeTreeChecked( object sender, EventArgs args )
        {
            // The node is no longer shown, so the handler detaches itself and leaves the group
            // unchanged.
            if ( TreeView == null || TreeView.IsDisposed )
            {
                AfterChecked -= OnNodeTreeChecked;
                return;
            }

            if ( Checked )
            {
                OwnerGroup.AddRemoteObject( SrcNode );
            }
            else
            {
                OwnerGroup.RemoveRemoteObject( SrcNode );
            }

            // A hidden source node refreshes its parent's check from the parent's children. A
            // visible node with children recomputes its own check.
            if ( !SrcNode.Visible )
            {
                GroupSelectNodeTreeNode parentTreeNode = Parent as GroupSelectNodeTreeNode;
                if ( parentTreeNode != null )
                {
                    parentTreeNode.SilentSetCompositeCheck();
                }
            }
            else if ( Nodes.Count > 0 )
            {
                SilentSetCompositeCheck();
            }
        }

        public void SilentSetCompositeCheck()
        {
            bool newChecked = false;

            // The check is the OR of the children's checks: children unchecked and checked give
            // true, and a node with no children gives false.
            foreach ( CreatorTreeNode childTreeNode in Nodes )
            {
                newChecked = newChecked || childTreeNode.Checked;
            }

            // Clearing AllowAfterCheck around the assignment keeps this update silent. It is then
            // set back to true, not to whatever it was before.
            AllowAfterCheck = false;
            Checked = newChecked;
            AllowAfterCheck = true;
        }

        private void OnRemotePropertyAdded( object sender, RemotePropertyEventArgs args )
        {
            if ( TreeView == null || TreeView.IsDisposed )
            {
                OwnerGroup.RemotePropertyAdded -= OnRemotePropertyAdded;
                return;
            }

            // For this node's own properties, only a change from unchecked to checked is applied.
            // Properties of other nodes can change compatibility, so Enabled is recomputed.
            if ( SrcNode == args.RemoteProperty.SrcProperty.OwnerNode )
            {
                bool newChecked = OwnerGroup.ContainsRemoteProperties( SrcNode );
                if ( !Checked && newChecked )
                {
                    Checked = true; // triggers the OnNodeTreeChecked handler, which handles the change
                }
            }
            else
            {
                Enabled = OwnerGroup.IsCompatible( SrcNode );
            }
        }

        private void OnRemotePropertyRemoved( object sender, RemotePropertyEventArgs args )
        {
            // Unlike the added handler, this one does not check the tree view, so it never
            // detaches itself.
            if ( SrcNode == args.RemoteProperty.SrcProperty.OwnerNode )
            {
                bool newChecked = OwnerGroup.ContainsRemoteProperties( SrcNode );
                if ( Checked && !newChecked )
                {
                    Checked = false; // triggers the OnNodeTreeChecked handler, which handles the change
                }
            }
            else
            {
                Enabled = OwnerGroup.IsCompatible( SrcNode );
            }
        }

        protected override string CreateTreeText()
        {
            string treeText = "";

            // With a DSP labelled "A" and a node labelled "B", the text is "A.B". Without a DSP it
            // is just "B".
            if ( SrcNode.OwnerDSP != null )
            {
                treeText += SrcNode.OwnerDSP.LabelString + ".";
            }
            treeText += SrcNode.LabelString;

            return treeText;
        }

        private void OnTextValueChanged( object sender, CreatorPropertyEventArgs args )
        {
            if ( args == null || !( args.OwnerObject is AbstractNode ) )
            {
                return;
            }

            // The handler detaches from both the node that raised the event and that node's DSP,
            // matching the two subscriptions made in the constructor.
            if ( TreeView == null || TreeView.IsDisposed )
            {
                ( args.OwnerObject as AbstractNode ).LabelValueChanged -= OnTextValueChanged;
                if ( ( args.OwnerObject as AbstractNode ).OwnerDSP != null )
                {
                    ( args.OwnerObject as AbstractNode ).OwnerDSP.LabelValueChanged -= OnTextValueChanged;
                }
                return;
            }

            UpdateTreeText();
        }
    }
}
