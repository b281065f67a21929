/*
 * Shows a checkbox tree of the project's module nodes for one Group, checking those the group
 * holds and disabling those incompatible with the group's base node. The tree is filled once from
 * every ESP in the project and then kept current through events: node add and remove events from
 * the project document and from each ESP's inner graph, plus the group's own node add and remove
 * events. Handlers are attached in the constructor and detached in Dispose, so both must cover the
 * same sources. Escape closes the form.
 */
#region Using directives

using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.View;
using Northwoods.Go;

#endregion

namespace Norvivex.Creator.Groups
{
    /// <summary>
    /// This form shows all the possible objects
    /// </summary>
    public class GroupSelectionForm : SelectionTreeDlg
    {
        /// <summary>
        /// The group whose membership the tree shows; read by every handler below.
        /// </summary>
        private Group group = null;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Constructor for the form
        /// </summary>
        /// <param name="group">for which the form needs to be shown</param>
        public GroupSelectionForm (Group group)
        {
            // To support the components in the form designer
            this.group = group;
            // The designer setup must run before InitializeData, because InitializeData fills the
            // TreeView.
            this.InitializeComponent();
            // "initialize data so as to separate object intializations from GUI"
            this.InitializeData(group);
            // Listens to both the top-level document and each ESP's inner graph, since module
            // nodes live inside ESPs.
            if (IDEForm.App.ProjectPanel != null && IDEForm.App.ProjectPanel.Doc != null)
            {
				IDEForm.App.ProjectPanel.Doc.NodeAdded += new Views.GraphDocEventHandler(OnNodeAdded);
				IDEForm.App.ProjectPanel.Doc.NodeRemoved += new Views.GraphDocEventHandler(OnNodeRemoved);

		        // Only ESPs present now are hooked here; ESPs added later are hooked in
		        // OnNodeAdded.
		        foreach( AbstractNode node in IDEForm.App.ProjectPanel.Doc.Nodes)
		        {
		            if ( node is ESP )
		            {
		                ((ESP)node).CompositeView.GraphDoc.NodeAdded += new Views.GraphDocEventHandler(OnNodeAdded);
		                ((ESP)node).CompositeView.GraphDoc.NodeRemoved += new Views.GraphDocEventHandler(OnNodeRemoved);
		            }
		        }
            }
			this.group.GroupNodeAdded += new GroupEventHandler(OnGroupChanged);
			this.group.GroupNodeRemoved += new GroupEventHandler(OnGroupChanged);
			// Runs after the tree is filled, so the form and every child control present at this
			// point get the Escape handler.
			this.AddLocalEvents (this);
        }
        
        /// <summary>
        /// Walks the control tree depth first, so nested children also close the form on Escape;
        /// controls added after construction are not hooked.
        /// </summary>
        private void AddLocalEvents (Control control)
        {
            control.KeyDown += new KeyEventHandler (OnKeyDownEvent);
            foreach (Control child in control.Controls)
            {
                this.AddLocalEvents (child);
            }
        }

        private void OnKeyDownEvent (object sender, KeyEventArgs e)
        {
            if (this.IsDisposed)
            {
                return;
            }
            
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			this.group.GroupNodeAdded -= new GroupEventHandler(OnGroupChanged);
            // Creating a new delegate with the same target and method removes the handler that was
            // added earlier.
            if (IDEForm.App.ProjectPanel != null && IDEForm.App.ProjectPanel.Doc != null)
            {
				IDEForm.App.ProjectPanel.Doc.NodeAdded -= new Views.GraphDocEventHandler(OnNodeAdded);
				IDEForm.App.ProjectPanel.Doc.NodeRemoved -= new Views.GraphDocEventHandler(OnNodeRemoved);

		        // Only ESPs still in the document at disposal time are unhooked here.
		        foreach( AbstractNode node in IDEForm.App.ProjectPanel.Doc.Nodes)
		        {
		            if ( node is ESP )
		            {
		                ((ESP)node).CompositeView.GraphDoc.NodeAdded -= new Views.GraphDocEventHandler(OnNodeAdded);
		                ((ESP)node).CompositeView.GraphDoc.NodeRemoved -= new Views.GraphDocEventHandler(OnNodeRemoved);
		            }
		        }
            }
			this.group.GroupNodeAdded -= new GroupEventHandler(OnGroupChanged);
			this.group.GroupNodeRemoved -= new GroupEventHandler(OnGroupChanged);
			if( disposing )
			{   
			    if (components != null) 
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        
        private void InitializeData (Group group)
        {
            this.InitializeGUI();
            // A relative path, resolved against the process's current directory.
            Icon icon = new Icon ("../icons/groups.ico");
            this.SetGUIData(group, icon, "Group Nodes List", "Nodes for: [" + group.Name + "]");

			// Get all devices in the project
            AbstractNode[] devices = IDEForm.App.ProjectPanel.GetDevicesList (typeof(ESP));
            ESP esp = null;  
            foreach(AbstractNode node in devices)
            {
                esp = (ESP) node;
                this.AddNodeToTreeView (esp);
            }
        }
        
        /// <summary>
        /// Adds a Sub Tree for the esp object 
        /// The subtree contains all the Parent Child Checked Tree Entries for the Modules.
        /// </summary>
        /// <param name="esp"></param>
        private void AddNodeToTreeView (ESP esp)
        {
            // Each module gets its own flat entry; no parent entry is made for the ESP.
            AbstractNode[] modules = esp.GetAllModuleNodes().ToArray();
            
            foreach (AbstractNode node in modules)
            {
                this.AddNodeToTreeView(node);
            }
        }

		/// <summary>
		/// Adds one top-level entry for a connectable module, or expands an ESP into its modules.
		/// </summary>
		private void AddNodeToTreeView (AbstractNode anode)
		{
            if (anode is ESP)
            {
                this.AddNodeToTreeView((ESP)anode);
            }
            
			// A node without a ParentESP gets no entry of its own; for an ESP, the call above has
			// already listed its modules.
			if (anode.ParentESP == null)
			{
				return;
			}
			
			if (!this.group.IsConnectable(anode))
			{
			    return;
			}
			
			// For example, ESP label "ESP1" and module label "Mod" give the entry text "ESP1.Mod".
			string strLabel = anode.ParentESP.Label.Text + "." + anode.Label.Text;
			ManagedTreeNode node = new ManagedTreeNode(strLabel, null, anode);
			// Checked means the group already contains the node.
			if (group.ContainsNode(anode))
				node.Checked = true;
			else
				node.Checked = false;
			// Incompatible nodes stay visible but cannot be toggled.
			if (group.IsCompatible(group.GroupBaseNode, anode))
				node.Enabled = true;
			else
				node.Enabled = false;
			TreeView.Nodes.Add(node);
		}

		/// <summary>
		/// Removes the entry for a removed node, or every entry whose owner sits under a removed
		/// ESP.
		/// </summary>
		private void RemoveNodeToTreeView (AbstractNode anode)
		{
		    if (anode.ParentESP == null)
		    {
				// Matching entries are collected first, because removing them while enumerating
				// TreeView.Nodes would change the collection mid-loop.
				if (anode is ESP)
				{
					ArrayList entries = new ArrayList();
					foreach (ManagedTreeNode entry in TreeView.Nodes)
					{
						if (entry.OwnerObject is AbstractNode && ((AbstractNode)entry.OwnerObject).ParentESP == anode)
							entries.Add(entry);
					}
					foreach (ManagedTreeNode entry in entries)
						TreeView.Nodes.Remove(entry);
				}
				return;
		    }
				
			// Checked and Enabled are updated on the entry just before it is taken out of the
			// tree.
			ManagedTreeNode node = TreeView.FindSubNode(anode);
			if (this.group.ContainsNode (anode))
				node.Checked = true;
			else
				node.Checked = false;
			if (this.group.IsCompatible (this.group.GroupBaseNode, anode))
				node.Enabled = true;
			else
				node.Enabled = false;
			
			TreeView.Nodes.Remove (node);
		}

		/// <summary>
		/// Recomputes Checked and Enabled for every entry after the group gains or loses a node.
		/// </summary>
		private void OnGroupChanged (Group group, GroupEventArgs args)
		{
			foreach (ManagedTreeNode node in TreeView.Nodes)
			{
				if (node.OwnerObject != null && node.OwnerObject is AbstractNode)
			    {
				    AbstractNode anode = (AbstractNode)node.OwnerObject;
					if (this.group.ContainsNode(anode))
						node.Checked = true;
					else
						node.Checked = false;
					// Unlike the initial fill, any node is enabled while the event's group has no
					// link owners.
					if (group.GetLinkOwners().Length < 1 || this.group.IsCompatible(this.group.GroupBaseNode, anode))
						node.Enabled = true;
					else
						node.Enabled = false;
				}
			}
		}

		/// <summary>
		/// A new ESP is expanded into its modules and its inner graph is hooked, so later module
		/// changes inside it reach this form.
		/// </summary>
		private void OnNodeAdded (object sender, Views.GraphDocEventArgs args)
		{
			AbstractNode anode = args.Node;
            this.AddNodeToTreeView (anode);
            if (anode is ESP)
            {
                ((ESP)anode).CompositeView.GraphDoc.NodeAdded += new Views.GraphDocEventHandler(OnNodeAdded);
                ((ESP)anode).CompositeView.GraphDoc.NodeRemoved += new Views.GraphDocEventHandler(OnNodeRemoved);
            }
		}

		private void OnNodeRemoved(object sender, Views.GraphDocEventArgs args)
		{
			AbstractNode anode = args.Node;
		    // Any exception while updating the tree closes the form instead of leaving a stale
		    // list.
		    try
		    {
		        this.RemoveNodeToTreeView (anode);
		    }
		    catch
		    {
		        if (!this.IsDisposed)
		        {
		            this.Close ();
		        }
		    }
            
            // Runs even after a failed update, so a removed ESP's inner graph no longer calls back
            // into this form.
            if (anode is ESP)
            {
                ((ESP)anode).CompositeView.GraphDoc.NodeAdded -= new Views.GraphDocEventHandler(OnNodeAdded);
                ((ESP)anode).CompositeView.GraphDoc.NodeRemoved -= new Views.GraphDocEventHandler(OnNodeRemoved);
            }
		}
	}
}
