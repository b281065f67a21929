/*
 * Shows a checkable tree of project nodes and their properties for one ParameterSet, so the user
 * can see which nodes and properties the set links to. Rows are built from the project's device
 * list, including modules inside ESP containers, and are kept in step with three sources: graph
 * documents adding or removing nodes, the set adding or removing links, and nodes changing
 * property values. The form subscribes to these events in its constructor and unsubscribes in
 * Dispose. Pressing Escape on the form or any child control closes it.
 */
namespace Norvivex.Creator.ParameterSets
{
	using System;
	using System.Collections;
	using System.Xml.Serialization;
	using System.Drawing;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Northwoods.Go;
	using Norvivex.Creator.Nodes;
	using Norvivex.Creator.View;
	using Norvivex.Creator.General;



	public class ParameterSetSelectionForm: SelectionTreeDlg
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	
		/// <summary>
		/// The set being shown; each handler reads it, not a parameter, to decide what is
		/// connectable and checked.
		/// </summary>
		private ParameterSet pset=null;

		public ParameterSetSelectionForm(ParameterSet pset)
		{
			// Must be set before InitializeData, because AddNodeToTreeView reads this field rather
			// than the argument it is given.
			this.pset = pset;
			InitializeComponent();
			InitializeData(pset);

			if (IDEForm.App.ProjectPanel != null && 
				IDEForm.App.ProjectPanel.Doc != null)
			{
				IDEForm.App.ProjectPanel.Doc.NodeAdded += new Views.GraphDocEventHandler(OnNodeAdded);
				IDEForm.App.ProjectPanel.Doc.NodeRemoved += new Views.GraphDocEventHandler(OnNodeRemoved);
				// ESP nodes hold their own composite graph, so nodes added inside an ESP raise
				// events there and not on the project document.
				foreach (AbstractNode anode in IDEForm.App.ProjectPanel.Doc.Nodes)
				{
					if (anode is ESP)
					{
						((ESP)anode).CompositeView.GraphDoc.NodeAdded += new Views.GraphDocEventHandler(OnNodeAdded);
						((ESP)anode).CompositeView.GraphDoc.NodeRemoved += new Views.GraphDocEventHandler(OnNodeRemoved);
					}
				}
			}
			
			pset.PSetNodeAdded += new PSetEventHandler(OnPSetChanged);
			pset.PSetNodeRemoved += new PSetEventHandler(OnPSetChanged);
			this.TreeView.BeforeCheck += new TreeViewCancelEventHandler(TreeViewBeforeCheck);
			AddLocalEvents(this);
        }

		#region Local Events
		/// <summary>
		/// Recurses through the control tree so Escape closes the form wherever focus is, but only
		/// for controls that exist when this runs.
		/// </summary>
		private void AddLocalEvents(Control control)
		{
			control.KeyDown += new KeyEventHandler(OnKeyDownEvent);

			foreach (Control child in control.Controls)
			{
				AddLocalEvents(child);
			}
		}

		private void OnKeyDownEvent(object sender, KeyEventArgs e)
		{
			if (this.IsDisposed)
				return;

			switch (e.KeyCode)
			{
				case Keys.Escape:
					Close();
					break;
			}
		}
		#endregion
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (IDEForm.App.ProjectPanel != null && 
				IDEForm.App.ProjectPanel.Doc != null)
			{
				IDEForm.App.ProjectPanel.Doc.NodeAdded -= new Views.GraphDocEventHandler(OnNodeAdded) ;
				IDEForm.App.ProjectPanel.Doc.NodeRemoved -= new Views.GraphDocEventHandler(OnNodeRemoved) ;
				foreach (AbstractNode anode in IDEForm.App.ProjectPanel.Doc.Nodes)
				{
					if (anode is ESP)
					{
						((ESP)anode).CompositeView.GraphDoc.NodeAdded -= new Views.GraphDocEventHandler(OnNodeAdded) ;
						((ESP)anode).CompositeView.GraphDoc.NodeRemoved -= new Views.GraphDocEventHandler(OnNodeRemoved) ;
					}
				}
			}

			this.TreeView.BeforeCheck -= new TreeViewCancelEventHandler(TreeViewBeforeCheck);
			pset.PSetNodeAdded -= new PSetEventHandler(OnPSetChanged);
			pset.PSetNodeRemoved -= new PSetEventHandler(OnPSetChanged);

			// Row handlers were attached per node in AddNodeToTreeView, so only rows still in the
			// tree are detached here.
			foreach (ManagedTreeNode rootNode in this.TreeView.Nodes)
			{
				if (rootNode.OwnerObject is AbstractNode)
				{
					((AbstractNode)(rootNode.OwnerObject)).NodePropertyValueChanged -= new NodeEventHandler(OnNodePropertyChanged); 
				}
			}
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region Data
		protected virtual void InitializeData(ParameterSet ownerSet)
		{
			InitializeGUI();
			// A relative path, resolved against the process's current directory rather than the
			// executable's location.
			Icon icon = new Icon("../icons/parametersets.ico");
			SetGUIData(ownerSet, icon, 
				"Parameter Set Nodes List", "Nodes for: [" + ownerSet.Name + "]");

			foreach (AbstractNode anode in IDEForm.App.ProjectPanel.GetDevicesList())
			{
				AddNodeToTreeView(anode);
			}
		}

		/// <summary>
		/// Every module of the ESP is added one by one. A nested ESP is typed AbstractNode here, so
		/// it goes through the general overload, which recurses into it.
		/// </summary>
		private void AddNodeToTreeView(ESP esp)
		{
			AbstractNode[] spModules = esp.GetAllModuleNodes().ToArray();
			foreach (AbstractNode spModule in spModules)
			{
				AddNodeToTreeView(spModule);
			}
		}

		private void AddNodeToTreeView(AbstractNode anode)
		{
			// The cast makes the ESP overload run, which adds the modules. The check below then
			// keeps the ESP itself from getting a row.
			if (anode is ESP)
			{
				AddNodeToTreeView((ESP)anode);
			}

			if ((anode is DeviceNode) || (anode is ESP))
				return;

			if (!pset.IsConnectable(anode))
			{
				return;
			}
			
			ManagedTreeNode nodeToAdd = anode.GetTreeList(new PropertyModel());			
			// Technic and Duplo rows show only the "Lock" property from the default bank, in place
			// of their full property list.
			if (anode is Technic || anode is Duplo)
			{
				nodeToAdd.Nodes.Clear();
				nodeToAdd.Nodes.Add(anode.GetPropertyTree(AbstractNode.DefaultBankName, "Lock", new PropertyModel()));
			}
			// For example, a module labelled M2 inside an ESP labelled E1 is shown as "E1.M2".
			if (anode.ParentESP != null)
				nodeToAdd.Text = anode.ParentESP.Label.Text + "." + anode.Label.Text;
			else
				nodeToAdd.Text = anode.Label.Text;

			if (pset.ContainsNode(anode))
				nodeToAdd.Checked = true;

			//remove the nodes the ParameterSet doesn't work with
			ArrayList notOkNodes = new ArrayList();
			// These are the names of the properties that the set already links for this node. They
			// decide which property rows start checked.
			ArrayList okNodes = new ArrayList(pset.GetLinkPropertyNames(anode));

			// Rows to drop are gathered first and removed after the loop, because the collection
			// cannot change while it is enumerated.
			foreach (ManagedTreeNode propertyTree in nodeToAdd.Nodes)
			{
				if (!ParameterSet.CanShowEditPanel(anode.GetType(), propertyTree.Property))
				{
					notOkNodes.Add(propertyTree);
				}
				else if(okNodes.Contains(propertyTree.Property))
				{
					PropertyModel link = pset.GetLinkOf(anode, propertyTree.Property);
					// Linked rows show the preset value stored in the set, not the node's live
					// value, for example Speed: "10".
					propertyTree.Text = link.PropertyName + ": \"" + link.PresetValue + "\"";
					propertyTree.Checked = true;
				}
			}
			foreach (ManagedTreeNode notOkNode in notOkNodes)
			{
				nodeToAdd.Nodes.Remove(notOkNode);
			}

			TreeView.Nodes.Add(nodeToAdd);
			anode.NodePropertyValueChanged += new NodeEventHandler(OnNodePropertyChanged); 
		}

		private void RemoveNodeFromTreeView(AbstractNode anode)
		{
			// Returns early for a node with no parent ESP unless it is Technic or Duplo, so
			// top-level Technic and Duplo rows are removed from the tree.
			if (anode.ParentESP == null && !(anode is Technic) && !(anode is Duplo))
				return;
			
			ManagedTreeNode treeListNode = this.TreeView.FindSubNode(anode);			
			if (treeListNode == null)
				return;
			if (pset.ContainsNode(anode))
				treeListNode.Checked = true;
			else
				treeListNode.Checked = false;

			TreeView.Nodes.Remove(treeListNode);
			anode.NodePropertyValueChanged -= new NodeEventHandler(OnNodePropertyChanged); 
		}

		/// <summary>
		/// Handles a live property change. It rebuilds just the changed property's row and passes
		/// the resulting model on, so linked rows keep their preset text.
		/// </summary>
		public void OnNodePropertyChanged(AbstractNode node, NodeEventArgs args)
		{
			if (node == null || args.EventTarget == null)
				return;

			ManagedTreeNode targetNode = TreeView.FindSubNode(node);
			if (targetNode == null)
				return;

			PropertyModel targetProp = args.EventTarget;
			ManagedTreeNode newNode = node.GetPropertyTree(targetProp.Bank, targetProp.PropertyName, targetProp);

			if (newNode == null)
				return;

			PropertyModel newPmodel = (PropertyModel)newNode.OwnerObject;

			UpdatePropertyTreeNode(targetNode, newPmodel);
		}

		/// <summary>
		/// Clears the nodes of targetNode and sets them with the properties of the nodes.
		/// </summary>
		private void UpdatePropertyTreeNodes(ManagedTreeNode targetNode)
		{
			if (targetNode == null)
				return;

			if (targetNode.OwnerObject == null || !(targetNode.OwnerObject is AbstractNode))
				return;

			AbstractNode anode = (AbstractNode)targetNode.OwnerObject;
			if (anode == null)
				return;

			try
			{
				// Stops redrawing while the rows are rebuilt. EndUpdate in finally makes sure
				// painting resumes even if building the rows throws.
				targetNode.TreeView.BeginUpdate();

				ManagedTreeNode newNode = anode.GetTreeList(new PropertyModel());
				if (anode is Technic || anode is Duplo)
				{
					newNode.Nodes.Clear();
					newNode.Nodes.Add(anode.GetPropertyTree(AbstractNode.DefaultBankName, "Lock", new PropertyModel()));
				}
				
				// The fresh child rows go under the existing row, so the node keeps its place and
				// check state in the tree.
				targetNode.Nodes.Clear();
				targetNode.Nodes.AddRange((TreeNode[])(new ArrayList(newNode.Nodes).ToArray(typeof(TreeNode))));
			}
			finally
			{
				targetNode.TreeView.EndUpdate();
			}
		}

		/// <summary>
		/// Sets the value and text if targetNode (if targetNode is not checked).
		/// </summary>
		private void UpdatePropertyTreeNode(ManagedTreeNode targetNode, PropertyModel newPmodel)
		{
			if (targetNode == null || newPmodel == null || newPmodel.Node == null)
				return;
			
			ManagedTreeNode targetPmodelNodes = ManagedTreeView.FindTreeNodeWithPropertyName(targetNode.Nodes, newPmodel);
			// Checked rows belong to the set and show its preset text, so only unlinked rows pick
			// up the node's new value.
			if (targetPmodelNodes == null || targetPmodelNodes.Checked)
				return;

			ManagedTreeNode newNode = newPmodel.Node.GetTreeList(new PropertyModel());
			if (newNode == null)
				return;
			if (newPmodel.Node is Technic || newPmodel.Node is Duplo)
			{
				newNode.Nodes.Clear();
				newNode.Nodes.Add(newPmodel.Node.GetPropertyTree(AbstractNode.DefaultBankName, "Lock", new PropertyModel()));
			}
			ManagedTreeNode newPmodelNodes = ManagedTreeView.FindTreeNodeWithPropertyName(newNode.Nodes, newPmodel);
			if (newPmodelNodes == null)
				return;

			//if owner is a not a property model
			if (targetPmodelNodes.OwnerObject == null || !(targetPmodelNodes.OwnerObject is PropertyModel))
				return;
			PropertyModel targetPmodel = (PropertyModel)targetPmodelNodes.OwnerObject;
			
			// Copies both the text and the value, so the row's own model stays in step with what
			// it displays.
			targetPmodelNodes.Text = newPmodelNodes.Text;
			targetPmodel.Value = newPmodel.Value;
		}

		private void TreeViewBeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			// In online mode, unchecking a checked row is cancelled, so rows can still be checked
			// but not unchecked.
			if (IDEForm.App.m_OnlineMode && e.Node.Checked)
				e.Cancel = true;  
		}

		private void OnPSetChanged(ParameterSet pset, PSetEventArgs args)
		{
			if (!(args.TargetObject is AbstractNode))
				return;

			AbstractNode anode = (AbstractNode)args.TargetObject;
			PropertyModel prop = null;
			if (args.TargetLink is PropertyModel)
				prop = (PropertyModel)args.TargetLink;

			// With no property in the event, the whole node was linked, so every property row is
			// checked. Otherwise only the matching row is checked.
			if (args.Type == PSetEventType.ADD_NODE)
			{
				ManagedTreeNode parInTree = TreeView.FindSubNode(anode);
				if (parInTree == null)
					return;
				if (prop == null)
				{
					foreach (ManagedTreeNode child in parInTree.Nodes)
						child.Checked = true;
				}
				else
				{
					ManagedTreeNode child = ManagedTreeView.FindTreeNodeWithPropertyName(parInTree.Nodes, prop);
					if (child != null)
						child.Checked = true;
				}
				parInTree.Checked = true;
			}
			else if (args.Type == PSetEventType.REMOVE_NODE)
			{
				ManagedTreeNode parInTree = TreeView.FindSubNode(anode);
				if (parInTree == null)
					return;
				// The whole node left the set, so its rows are cleared and rebuilt from current
				// values, which drops the preset text.
				if (prop == null)
				{
					foreach (ManagedTreeNode child in parInTree.Nodes)
					{
						child.Checked = false;
					}
					parInTree.Checked = false;	
					
					UpdatePropertyTreeNodes(parInTree);

					return;
				}

				ManagedTreeNode child2 = ManagedTreeView.FindTreeNodeWithPropertyName(parInTree.Nodes, prop);
				if (child2 == null)
					return;

				child2.Checked = false;
				parInTree.Checked = false;	
			
				// The parent row stays checked while any sibling is still linked. For example, if
				// properties A and B were linked and B is removed, the parent stays checked
				// because of A.
				foreach (ManagedTreeNode child in parInTree.Nodes)
				{
					if (child.Checked)
					{
						parInTree.Checked = true;
						break;
					}
				}
				// Refreshes the unlinked row from the property model the set reported.
				UpdatePropertyTreeNode(parInTree, prop);
			}        
		}

		#region Events
		public void OnNodeAdded(object sender, Views.GraphDocEventArgs args)
		{
			AbstractNode anode = args.Node;
			AddNodeToTreeView(anode);
		}

		/// <summary>
		/// Any failure while removing the row closes the form, unless it is already disposed,
		/// rather than leaving a stale tree.
		/// </summary>
		public void OnNodeRemoved(object sender, Views.GraphDocEventArgs args)
		{
			AbstractNode anode = args.Node;
			try
			{
				RemoveNodeFromTreeView(anode);
			}
			catch
			{
				if (!this.IsDisposed)
					Close();
			}
		}
		#endregion
		#endregion
	}
}
