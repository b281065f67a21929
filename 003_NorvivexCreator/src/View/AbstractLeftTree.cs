/*
 * A TreeView base class. Mouse-down is routed to an overridable context-menu hook. A double click
 * finds the diagram node tied to the selected tree node's Tag and passes the click to it.
 * Subclasses use the drag and hit-test helpers.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.View;

namespace Norvivex.Creator.View {
	public class AbstractLeftTree : System.Windows.Forms.TreeView
	{ 
	    /// <summary>
	    /// Public menu field left for subclasses to fill and show.
	    /// </summary>
	    public ContextMenu cm;

	    public AbstractLeftTree() : base()
		{
		  this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnShowContextMenu);
		  this.DoubleClick += new EventHandler(this.OnDoubleClick);
		}
 
	    //  evt handler
		protected void OnTreeViewItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e) {

			SubTreeNode node = e.Item as SubTreeNode;
			
			if (node.ItemContain == false)  // this is a Folder 
				return;

			// Only Copy is offered, so a drop target receives the node without moving it.
			this.DoDragDrop(e.Item, DragDropEffects.Copy);
		}
		 
	    //  virtual
	    protected virtual  void OnShowContextMenu(object sender, System.Windows.Forms.MouseEventArgs e) {
		}
		
		private void TreeTest(object sender, System.EventArgs e) {
	    
			MessageBox.Show(null, "test message", "TreeMenu");
		}

		//This method return a tree that is under cordinate
		protected TreeNode GetCurrentTree(object sender, MouseEventArgs e) {
			// MouseEventArgs already gives client coordinates; GetNodeAt returns null when no node
			// is under the point.
			return ((TreeView)sender).GetNodeAt(e.X, e.Y);
		}

		

		private void OnDoubleClick(object sender, System.EventArgs e) {
			Trace.WriteLine(sender.ToString());
			object tmpNode = this.SelectedNode.Tag;
			if (tmpNode == null) {
				return;
			}
			Trace.WriteLine(tmpNode.ToString());
			AbstractNode nd = null; 
			// Finds the project node that matches the selected tree node's Tag.
			nd = Creator.General.IDEForm.App.ProjectPanel.View.Doc.SearchAbstractNode(tmpNode);
			if (nd == null) { 
				if (this.SelectedNode.Parent == null) {
					return;
				}
				General.IDEForm.App.ProjectPanel.View.Doc.SearchAbstractNode(this.SelectedNode.Parent.Tag);
				return;
			}
			Northwoods.Go.GoObject nwNode = nd;
			// The node is treated as a GoObject and given the double click with its own view, as
			// if it had been clicked in the diagram.
			nwNode.OnDoubleClick(null, nwNode.View);
		}
	}   //  end class
}
