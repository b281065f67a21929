/*
 * Shows the project's contents as trees in a tabbed panel with six tabs: All, Devices, Parameter
 * Sets, PSet Lists, Groups and Timers. One node per category is built once, and those nodes are
 * moved between the tab trees as the selected tab changes. Project events from IDEForm.Instance
 * add, remove or rebuild tree nodes. treeNodeDictionary maps each shown project object to its tree
 * node, so later events can find that node again. The constructor subscribes to the project events
 * and Dispose unsubscribes from the same set.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Tree;
using System.Collections.Generic;

using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects.Timers;

using Timer = Norvivex.Creator.PanelObjects.Timers.Timer;

#endregion

namespace Norvivex.Creator.Views
{
	public class ProjectDirectoryPanel : Form
	{
		#region Attributes

		/// <summary>
		/// Each tab page holds exactly one tree view, filled in by InitializeViews. The category
		/// nodes below are not tied to one tree; OnSelectedTabPageChanged moves them to whichever
		/// tree is visible.
		/// </summary>
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage    _tabPageAll;
		private System.Windows.Forms.TabPage    _tabPageDevices;
		private System.Windows.Forms.TabPage    _tabPageParameterSets;
		private System.Windows.Forms.TabPage    _tabPagePanelLists;
		private System.Windows.Forms.TabPage    _tabPageGroups;
		private TabPage _tabPageTimers;
		private CreatorTreeView _treeViewAll;
		private CreatorTreeView _treeViewDevices;
		private CreatorTreeView _treeViewParameterSets;
		private CreatorTreeView _treeViewPanelLists;
		private CreatorTreeView _treeViewGroups;
		private CreatorTreeView _treeViewTimers;
		/// <summary>
		/// These category nodes are created once and reused for the panel's lifetime. On the All
		/// tab they are children of _nodeAll; on the other tabs each one is the root of its own
		/// tab's tree.
		/// </summary>
		private CreatorTreeNode _nodeAll;
		private CreatorTreeNode _nodeDevices;
		private CreatorTreeNode _nodeParameterSets;
		private CreatorTreeNode _nodePanelLists;
		private CreatorTreeNode _nodeGroups;
		/// <summary>
		/// Keys are project objects: DSPs, network nodes, graph nodes, groups, parameter sets,
		/// lists and timers. Handlers treat a missing key and a null value the same way, so a null
		/// entry is simply replaced on the next add.
		/// </summary>
		private readonly Dictionary <ICreatorObject, CreatorTreeNode> treeNodeDictionary =
			new Dictionary <ICreatorObject, CreatorTreeNode>();
		private CreatorTreeNode _nodeTimers;

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Only the tab control and the form's own properties are set here. The icon loaded from
		/// resources is replaced in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProjectDirectoryPanel));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(536, 477);
			this.tabControl.TabIndex = 0;
			// 
			// ProjectDirectoryPanel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(536, 477);
			this.Controls.Add(this.tabControl);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ProjectDirectoryPanel";
			this.Text = "Project Directory";
			this.ResumeLayout(false);
		}

		#endregion

		#region Methods

		public ProjectDirectoryPanel()
		{
			InitializeComponent();
			// Overrides the icon InitializeComponent just loaded from the resource file.
			Icon = Global.GetProjectDirectoryIcon();
			// Views and category nodes must exist before any handler is wired, because every
			// handler below dereferences them.
			InitializeViews();

			tabControl.SelectedIndexChanged += OnSelectedTabPageChanged;

			IDEForm.Instance.NodeAdded              += OnNodeAdded;
			IDEForm.Instance.NodeRemoved            += OnNodeRemoved;
			// Enabling a node is handled exactly like adding it, and disabling like removing it,
			// so the tree only ever shows enabled nodes.
			IDEForm.Instance.NodeEnabled            += OnNodeAdded;
			IDEForm.Instance.NodeDisabled           += OnNodeRemoved;
			IDEForm.Instance.ProjectContentChanged  += OnProjectContentChanged;
			IDEForm.Instance.BrowsableTreeChanged   += OnBrowsableTreeChanged;
			IDEForm.Instance.ProjectParamSets.ParameterSetAdded += OnParameterSetAdded;
			IDEForm.Instance.ProjectParamSets.ParameterSetRemoved += OnParameterSetRemoved;
			IDEForm.Instance.ProjectGroups.GroupAdded += OnGroupAdded;
			IDEForm.Instance.ProjectGroups.GroupRemoved += OnGroupRemoved;
			IDEForm.Instance.ProjectTimers.TimerAdded += OnTimerAdded;
			IDEForm.Instance.ProjectTimers.TimerRemoved += OnTimerRemoved;
			IDEForm.Instance.ProjectPanelLists.PanelListAdded += OnPanelListAdded;
			IDEForm.Instance.ProjectPanelLists.PanelListRemoved += OnPanelListRemoved;
		}

		/// <summary>
		/// The returned root holds the category nodes only while the All tab is selected. On any
		/// other tab those nodes have been detached from it.
		/// </summary>
		public CreatorTreeNode GetProjectDirectory()
		{
			return _nodeAll;
		}

		/// <summary>
		/// Pass false before a bulk change to suspend drawing on all six trees, then pass true
		/// afterwards to expand the categories and resume drawing. The BeginUpdate and EndUpdate
		/// calls have to be paired this way.
		/// </summary>
		public void SetTreeUpdateEnable(bool enable)
		{
			if (enable)
			{
				_nodeDevices.Expand();
				_nodeGroups.Expand();
				_nodeParameterSets.Expand();
				_nodePanelLists.Expand();
				_nodeTimers.Expand();
				_nodeAll.Expand();

				_treeViewDevices.EndUpdate();
				_treeViewGroups.EndUpdate();
				_treeViewTimers.EndUpdate();
				_treeViewParameterSets.EndUpdate();
				_treeViewPanelLists.EndUpdate();
				_treeViewAll.EndUpdate();
			}
			else
			{
				_treeViewAll.BeginUpdate();
				_treeViewDevices.BeginUpdate();
				_treeViewGroups.BeginUpdate();
				_treeViewTimers.BeginUpdate();
				_treeViewParameterSets.BeginUpdate();
				_treeViewPanelLists.BeginUpdate();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Every subscription made in the constructor is undone here. Otherwise the long-lived
			// IDEForm.Instance events would keep calling into a disposed panel.
			IDEForm.Instance.NodeAdded              -= OnNodeAdded;
			IDEForm.Instance.NodeRemoved            -= OnNodeRemoved;
			IDEForm.Instance.NodeEnabled            -= OnNodeAdded;
			IDEForm.Instance.NodeDisabled           -= OnNodeRemoved;
			IDEForm.Instance.ProjectContentChanged  -= OnProjectContentChanged;
			IDEForm.Instance.BrowsableTreeChanged   -= OnBrowsableTreeChanged;
			IDEForm.Instance.ProjectParamSets.ParameterSetAdded -= OnParameterSetAdded;
			IDEForm.Instance.ProjectParamSets.ParameterSetRemoved -= OnParameterSetRemoved;
			IDEForm.Instance.ProjectGroups.GroupAdded -= OnGroupAdded;
			IDEForm.Instance.ProjectGroups.GroupRemoved -= OnGroupRemoved;
			IDEForm.Instance.ProjectTimers.TimerAdded -= OnTimerAdded;
			IDEForm.Instance.ProjectTimers.TimerRemoved -= OnTimerRemoved;
			IDEForm.Instance.ProjectPanelLists.PanelListAdded -= OnPanelListAdded;
			IDEForm.Instance.ProjectPanelLists.PanelListRemoved -= OnPanelListRemoved;

			base.Dispose(disposing);
		}

		#region Helper Methods

		private static TabPage CreateTabPage(string text)
		{
			return new TabPage(text);
		}

		private static CreatorTreeNode CreateTreeNode(string text)
		{
			return new CreatorTreeNode(text);
		}

		/// <summary>
		/// AllowDrop is enabled on every tree, and Fill docking makes each tree occupy its whole
		/// tab page.
		/// </summary>
		private static CreatorTreeView CreateTreeView()
		{
			return new CreatorTreeView {
				AllowDrop = true,
				Dock = DockStyle.Fill
			};
		}

		/// <summary>
		/// Builds the Groups category from the current project groups and registers each group's
		/// node in treeNodeDictionary. A group whose CreateTreeNode returns null is left out and
		/// stays unmapped, so a later GroupAdded event can still create it. The three builders that
		/// follow work the same way for their own collections.
		/// </summary>
		private CreatorTreeNode CreateGroupTreeNode(string text)
		{
			CreatorTreeNode nodeGroup = new CreatorTreeNode(text);

			foreach (Group group in IDEForm.Instance.ProjectGroups)
			{
				var newNode = group.CreateTreeNode();
				if (newNode != null)
				{
					nodeGroup.Nodes.Add(newNode);
					treeNodeDictionary[group] = newNode;
				}
			}

			return nodeGroup;
		}

		private CreatorTreeNode CreatePanelListTreeNode(string text)
		{
			CreatorTreeNode nodePanelList = new CreatorTreeNode(text);

			foreach (PanelList panelList in IDEForm.Instance.ProjectPanelLists)
			{
				var newNode = panelList.CreateTreeNode();
				if (newNode != null)
				{
					nodePanelList.Nodes.Add(newNode);
					treeNodeDictionary[panelList] = newNode;
				}
			}

			return nodePanelList;
		}

		private CreatorTreeNode CreateParameterSetTreeNode(string text)
		{
			CreatorTreeNode nodeParameterSet = new CreatorTreeNode(text);

			foreach (ParameterSet paramSet in IDEForm.Instance.ProjectParamSets)
			{
				var newNode = paramSet.CreateTreeNode();
				if (newNode != null)
				{
					nodeParameterSet.Nodes.Add(newNode);
					treeNodeDictionary[paramSet] = newNode;
				}
			}
			return nodeParameterSet;
		}

		private CreatorTreeNode CreateTimerTreeNode(string text)
		{
			CreatorTreeNode nodeTimer = new CreatorTreeNode(text);

			foreach (Timer timer in IDEForm.Instance.ProjectTimers)
			{
				var newNode = timer.CreateTreeNode();
				if (newNode != null)
				{
					nodeTimer.Nodes.Add(newNode);
					treeNodeDictionary[timer] = newNode;
				}
			}
			return nodeTimer;
		}

		private void InitializeViews()
		{
			// Establish the tab pages
			//
			_tabPageAll           = CreateTabPage("All");
			// Tab order here sets the order the user sees; the All tab is added first.
			_tabPageDevices       = CreateTabPage("Devices");
			_tabPageParameterSets = CreateTabPage("Parameter Sets");
			_tabPagePanelLists    = CreateTabPage("PSet Lists");
			_tabPageGroups        = CreateTabPage("Groups");
			_tabPageTimers               = CreateTabPage("Timers");

			tabControl.TabPages.Add(_tabPageAll);
			tabControl.TabPages.Add(_tabPageDevices);
			tabControl.TabPages.Add(_tabPageParameterSets);
			tabControl.TabPages.Add(_tabPagePanelLists);
			tabControl.TabPages.Add(_tabPageGroups);
			tabControl.TabPages.Add(_tabPageTimers);

			// Establish the trees
			//
			_treeViewAll           = CreateTreeView();
			_treeViewDevices       = CreateTreeView();
			_treeViewParameterSets = CreateTreeView();
			_treeViewPanelLists    = CreateTreeView();
			_treeViewGroups        = CreateTreeView();
			_treeViewTimers        = CreateTreeView();

			_tabPageAll.Controls.Add(_treeViewAll);
			_tabPageDevices.Controls.Add(_treeViewDevices);
			_tabPageParameterSets.Controls.Add(_treeViewParameterSets);
			_tabPagePanelLists.Controls.Add(_treeViewPanelLists);
			_tabPageGroups.Controls.Add(_treeViewGroups);
			_tabPageTimers.Controls.Add(_treeViewTimers);

			// Add the nodes (including sub-nodes) to the trees
			//
			_nodeAll           = CreateTreeNode("Project");
			// Devices starts empty. Device nodes are added later, one at a time, by OnNodeAdded as
			// NodeAdded and NodeEnabled events arrive.
			_nodeDevices       = CreateTreeNode("Devices");
			_nodeParameterSets = CreateParameterSetTreeNode("Parameter Sets");
			_nodePanelLists    = CreatePanelListTreeNode("PSet Lists");
			_nodeGroups        = CreateGroupTreeNode("Groups");
			_nodeTimers        = CreateTimerTreeNode("Timers");

			_nodeAll.Nodes.Add(_nodeDevices);
			_nodeAll.Nodes.Add(_nodeParameterSets);
			_nodeAll.Nodes.Add(_nodePanelLists);
			_nodeAll.Nodes.Add(_nodeGroups);

			// The Timers category joins the All tree only for projects that include an ESP.
			// OnProjectContentChanged and OnSelectedTabPageChanged apply the same test later.
			if(IDEForm.Instance.IncludesESP)
				_nodeAll.Nodes.Add(_nodeTimers);

			_nodeAll.Expand();

			// The whole hierarchy starts in the All tree, which matches the tab control's initial
			// selected index of 0.
			_treeViewAll.Nodes.Add(_nodeAll);
		}
		#endregion /Helper Methods

		#region Event Receivers
		/// <summary>
		/// DriverProtection and BackupStrategy nodes owned by a Gonzo DSP, and already shown, are
		/// rebuilt in place through OnNodeUpdated. A Technic node with a live tree node is removed
		/// and re-added instead, which moves it to the end of its parent's children.
		/// </summary>
		private void OnBrowsableTreeChanged(object sender, GraphDocEventArgs args)
		{
			if (args == null || args.Node == null)
				return;

			if (args.Node is DriverProtection || args.Node is BackupStrategy)
			{
				if (treeNodeDictionary.ContainsKey(args.Node) && args.Node.OwnerDSP is Gonzo)
				{
					OnNodeUpdated(sender, args);
				}
			}
			if(args.Node is Technic)
			{
				if (treeNodeDictionary.ContainsKey(args.Node) && args.Node is Technic)
				{
					if (treeNodeDictionary[args.Node] == null)
						return;
					OnNodeRemoved(sender, args);
					OnNodeAdded(sender, args);
				}
			}
		}

		/// <summary>
		/// Adding a group that already has a tree node does nothing, so a repeated event does not
		/// create a duplicate entry.
		/// </summary>
		private void OnGroupAdded(object sender, EventArgs args)
		{
			Group group = sender as Group;
			if (group == null)
				return;

			CreatorTreeNode groupNode = _nodeGroups;

			CreatorTreeNode treeNode = null;
			if (treeNodeDictionary.ContainsKey(group))
				treeNode = treeNodeDictionary[group];
			if(treeNode == null)
			{
				treeNode = group.CreateTreeNode();
				if (treeNode == null)
					return;
				groupNode.Nodes.Add(treeNode);
				treeNodeDictionary[group] = treeNode;
			}
		}

		private void OnPanelListRemoved(object sender, EventArgs args)
		{
			PanelList panelList = sender as PanelList;
			if (panelList == null)
				return;

			if (!treeNodeDictionary.ContainsKey(panelList))
				return;

			// The dictionary entry is dropped even when its value was null, so a later add starts
			// fresh.
			CreatorTreeNode groupNode = treeNodeDictionary[panelList];
			if (groupNode != null)
				groupNode.Remove();

			treeNodeDictionary.Remove(panelList);
		}

		private void OnGroupRemoved(object sender, EventArgs args)
		{
			Group group = sender as Group;
			if (group == null)
				return;

			if (treeNodeDictionary.ContainsKey(group))
			{
				CreatorTreeNode node = treeNodeDictionary[group];

				if (node != null)
					node.Remove();

				treeNodeDictionary.Remove(group);
			}
		}

		/// <summary>
		/// Chooses the parent node and creates the object's tree node if it has none yet. Invisible
		/// nodes owned by a Gonzo DSP, invisible echo-cancellation nodes and disabled SPModuleNodes
		/// are skipped.
		/// </summary>
		private void OnNodeAdded(object sender, GraphDocEventArgs args)
		{
			if (args == null || args.Node == null)
				return;

			if(!args.Node.Visible)
			{
				if (args.Node.OwnerDSP is Gonzo)
					return;
				if (args.Node is EchoCancellation || args.Node is EchoCancellationRef)
					return;
			}

			// Don't add the node if it isn't enabled
			//
			if (args.Node is SPModuleNode spNode && !spNode.Enable)
				return;
			// The parent defaults to the Devices category. It is replaced below by a per-DSP node
			// when the owner is an ESP or a Gonzo.
			CreatorTreeNode deviceNode = _nodeDevices;
			if(args.Node.OwnerDSP != null)
			{
				// Add DSP to project tree if DSP is not already in project
				//
				if (args.Node.OwnerDSP is ESP)
				{
					// An ESP-owned node is grouped under its NetworkNode. The NetworkNode's own
					// tree node is created under Devices the first time one of its children
					// arrives.
					CreatorTreeNode dspNode = null;
					if (treeNodeDictionary.ContainsKey(args.Node.NetworkNode))
						dspNode = treeNodeDictionary[args.Node.NetworkNode];
					if(dspNode == null)
					{
						dspNode = args.Node.NetworkNode.CreateTreeNode();
						if (dspNode == null)
							return;
						deviceNode.Nodes.Add(dspNode);
						treeNodeDictionary[args.Node.NetworkNode] = dspNode;
					}
					deviceNode = dspNode;
				}
				else if (args.Node.OwnerDSP is Gonzo)
				{
					// A Gonzo-owned node is grouped under the owning DSP object itself, not under
					// a network node.
					CreatorTreeNode dspNode = null;
					if (treeNodeDictionary.ContainsKey(args.Node.OwnerDSP))
						dspNode = treeNodeDictionary[args.Node.OwnerDSP];
					if(dspNode == null)
					{
						dspNode = args.Node.OwnerDSP.CreateTreeNode();
						if (dspNode == null)
							return;
						deviceNode.Nodes.Add(dspNode);
						treeNodeDictionary[args.Node.OwnerDSP] = dspNode;
					}
					deviceNode = dspNode;
				}
			}

			// Add the node to its owner
			//
			CreatorTreeNode treeNode = null;
			if (treeNodeDictionary.ContainsKey(args.Node))
				treeNode = treeNodeDictionary[args.Node];
			if(treeNode == null)
			{
				treeNode = args.Node.CreateTreeNode();
				if (treeNode == null)
					return;
                // Variable nodes are watched for resizing so varNode_NodeResized can rebuild their
                // tree entry.
                if(args.Node is VariableNode)
                {
                    (args.Node as VariableNode).NodeResized += varNode_NodeResized;
                }
				deviceNode.Nodes.Add(treeNode);
				treeNodeDictionary[args.Node] = treeNode;
			}
		}

		/// <summary>
		/// Only the object's own node is removed. A DSP or network parent node stays in the Devices
		/// tree even when it has no children left.
		/// </summary>
		private void OnNodeRemoved(object sender, GraphDocEventArgs args)
		{
			if (args == null || args.Node == null)
				return;

			if (treeNodeDictionary.ContainsKey(args.Node))
			{
				CreatorTreeNode node = treeNodeDictionary[args.Node];

				if (node != null)
					node.Remove();

				treeNodeDictionary.Remove(args.Node);
				// The owner DSP node remains, even if there are no
				// children, because the DSP has to remain part of
				// the project.
			}
		}

		/// <summary>
		/// Rebuilds an already shown node at the same position it held in its parent. For example,
		/// a node that was child 2 of its Gonzo DSP node is removed, recreated, and inserted back
		/// at index 2. If the object had no entry, nodeIndex stays at -1 and nothing is added.
		/// </summary>
		private void OnNodeUpdated(object sender, GraphDocEventArgs args)
		{
			if (args == null || args.Node == null)
				return;

			CreatorTreeNode node = null; 
			int nodeIndex = -1;

			if (treeNodeDictionary.ContainsKey(args.Node))
			{
				node = treeNodeDictionary[args.Node];
				nodeIndex = node.Parent.Nodes.IndexOf(node);

				if (node != null)
					node.Remove();

				treeNodeDictionary.Remove(args.Node);
				// The owner DSP node remains, even if there are no
				// children, because the DSP has to remain part of
				// the project.
			}

			// Don't add the node as removing it from doc was not successful
			//
			if (treeNodeDictionary.ContainsKey(args.Node) || nodeIndex == -1)
				return;

			// Don't add the node if it isn't enabled
			//
			SPModuleNode spNode = args.Node as SPModuleNode;
			if (spNode != null && !spNode.Enable)
				return;

			// Unlike OnNodeAdded, only Gonzo ownership gets its own parent here; every other node
			// is reinserted directly under Devices.
			CreatorTreeNode deviceNode = _nodeDevices;
			// Add DSP to project tree if DSP is not already in project
			//
			if (args.Node.OwnerDSP is Gonzo)
			{
				CreatorTreeNode dspNode = null;
				if (treeNodeDictionary.ContainsKey(args.Node.OwnerDSP))
					dspNode = treeNodeDictionary[args.Node.OwnerDSP];
				if(dspNode == null)
				{
					dspNode = args.Node.OwnerDSP.CreateTreeNode();
					if (dspNode == null)
						return;
					deviceNode.Nodes.Add(dspNode);
					treeNodeDictionary[args.Node.OwnerDSP] = dspNode;
				}
				deviceNode = dspNode;
			}

			// Add the node to its owner
			//
			node = args.Node.CreateTreeNode();

			if (node == null)
				return;

			if (args.Node is VariableNode)
			{
				(args.Node as VariableNode).NodeResized += varNode_NodeResized;
			}

			deviceNode.Nodes.Insert(nodeIndex, node);
			treeNodeDictionary[args.Node] = node;
		}

		/// <summary>
		/// Same pattern as OnGroupAdded: an existing mapping is kept and only a missing or null one
		/// creates a new node.
		/// </summary>
		private void OnParameterSetAdded(object sender, EventArgs args)
		{
			ParameterSet parameterSet = sender as ParameterSet;
			if (parameterSet == null)
				return;

			CreatorTreeNode paramSetNode = _nodeParameterSets;

			CreatorTreeNode treeNode = null;
			if (treeNodeDictionary.ContainsKey(parameterSet))
				treeNode = treeNodeDictionary[parameterSet];
			if(treeNode == null)
			{
				treeNode = parameterSet.CreateTreeNode();
				if (treeNode == null)
					return;
				paramSetNode.Nodes.Add(treeNode);
				treeNodeDictionary[parameterSet] = treeNode;
			}
		}

		private void OnParameterSetRemoved(object sender, EventArgs args)
		{
			ParameterSet parameterSet = sender as ParameterSet;
			if (parameterSet == null)
				return;

			if (treeNodeDictionary.ContainsKey(parameterSet))
			{
				CreatorTreeNode node = treeNodeDictionary[parameterSet];

				if (node != null)
					node.Remove();

				treeNodeDictionary.Remove(parameterSet);
			}
		}
		/// <summary>
		/// Shows or hides the Timers tab and the Timers category when the project gains or loses an
		/// ESP. The Timers node is added to All only while the All tab is selected. On other tabs
		/// the categories are detached from _nodeAll, and OnSelectedTabPageChanged re-adds Timers
		/// when the user returns to All.
		/// </summary>
		private void OnProjectContentChanged(object sender, GraphDocEventArgs args)
		{
			if (IDEForm.Instance.IncludesESP)
			{
				if (!tabControl.TabPages.Contains(_tabPageTimers))
					tabControl.TabPages.Add(_tabPageTimers);
				if (tabControl.SelectedTab == _tabPageAll && !_nodeAll.Nodes.Contains(_nodeTimers))
				{
					_nodeAll.Nodes.Add(_nodeTimers);
				}
			}
			else
			{
				tabControl.TabPages.Remove(_tabPageTimers);
				_nodeAll.Nodes.Remove(_nodeTimers);
			}
		}


		/// <summary>
		/// Each category node is detached from whatever tree currently holds it, so every node sits
		/// in exactly one tree at a time. The children are removed before _nodeAll, so _nodeAll's
		/// own removal comes last.
		/// </summary>
		private void OnSelectedTabPageChanged(object sender, EventArgs args)
		{
			// Remove the nodes from all of the trees
			// 
			if (_nodeDevices.TreeView != null)
				_nodeDevices.Remove();

			if (_nodeParameterSets.TreeView != null)
				_nodeParameterSets.Remove();
			
			if (_nodePanelLists.TreeView != null)
				_nodePanelLists.Remove();

			if (_nodeGroups.TreeView != null)
				_nodeGroups.Remove();

			if (_nodeTimers.TreeView != null)
				_nodeTimers.Remove();

			if (_nodeAll.TreeView != null)
				_nodeAll.Remove();

			// Add the nodes to the (newly) visible tab's tree
			//
			TabPage newTabPage = tabControl.SelectedTab;

			if (newTabPage == _tabPageDevices)
			{
				_treeViewDevices.Nodes.Add(_nodeDevices);
			}
			else if (newTabPage == _tabPageParameterSets)
			{
				_treeViewParameterSets.Nodes.Add(_nodeParameterSets);
			}
			else if (newTabPage == _tabPagePanelLists)
			{
				_treeViewPanelLists.Nodes.Add(_nodePanelLists);
			}
			else if (newTabPage == _tabPageGroups)
			{
				_treeViewGroups.Nodes.Add(_nodeGroups);
			}
			else if (newTabPage == _tabPageTimers)
			{
				_treeViewTimers.Nodes.Add(_nodeTimers);
			}
			else if (newTabPage == _tabPageAll)
			{
				// The categories are re-added in the same fixed order InitializeViews uses, with
				// Timers again only for ESP projects.
				_nodeAll.Nodes.Add(_nodeDevices);
				_nodeAll.Nodes.Add(_nodeParameterSets);
				_nodeAll.Nodes.Add(_nodePanelLists);
				_nodeAll.Nodes.Add(_nodeGroups);
				if (IDEForm.Instance.IncludesESP)
					_nodeAll.Nodes.Add(_nodeTimers);
				_treeViewAll.Nodes.Add(_nodeAll);
			}
		}

		/// <summary>
		/// Repeated TimerAdded events for a timer that is already shown leave the tree unchanged.
		/// </summary>
		private void OnTimerAdded(object sender, EventArgs args)
		{
			Timer timer = sender as Timer;
			if (timer == null)
				return;

			CreatorTreeNode timerNode = _nodeTimers;

			CreatorTreeNode treeNode = null;
			if (treeNodeDictionary.ContainsKey(timer))
				treeNode = treeNodeDictionary[timer];
			if(treeNode == null)
			{
				treeNode = timer.CreateTreeNode();
				if (treeNode == null)
					return;
				timerNode.Nodes.Add(treeNode);
				treeNodeDictionary[timer] = treeNode;
			}
		}

		private void OnTimerRemoved(object sender, EventArgs args)
		{
			Timer timer = sender as Timer;
			if (timer == null)
				return;

			if (treeNodeDictionary.ContainsKey(timer))
			{
				CreatorTreeNode node = treeNodeDictionary[timer];

				if (node != null)
					node.Remove();

				treeNodeDictionary.Remove(timer);
			}
		}

        /// <summary>
        /// Replaces a resized variable's tree node with a freshly created one. The parent is
        /// Devices by default. For an ESP-owned variable whose NetworkNode is mapped, the parent is
        /// that network node's entry instead. The new node is appended, so the variable ends up
        /// last among its siblings.
        /// </summary>
        void varNode_NodeResized(object sender, EventArgs e)
        {
            VariableNode varNode = sender as VariableNode;
            CreatorTreeNode deviceNode = _nodeDevices;

            if (varNode is not null)
            {
                treeNodeDictionary.TryGetValue(varNode, out CreatorTreeNode treeNode);
                if (treeNode is not null)
                {
                    if (varNode.OwnerDSP is ESP && treeNodeDictionary.ContainsKey(varNode.NetworkNode))
                    {
                        CreatorTreeNode ESPNode = treeNodeDictionary[varNode.NetworkNode];
                        if (ESPNode is not null)
                        {
                            deviceNode = ESPNode;
                        }
                    }

                    deviceNode.Nodes.Remove(treeNode);
                    treeNode = varNode.CreateTreeNode();
                    if (treeNode is null)
                        return;
                    deviceNode.Nodes.Add(treeNode);
                    treeNodeDictionary[varNode] = treeNode;
                }
            }
        }


		/// <summary>
		/// Unlike the other add handlers, an existing node is always removed and replaced. A
		/// repeated PanelListAdded event therefore refreshes the list's node and moves it to the
		/// end of PSet Lists.
		/// </summary>
		private void OnPanelListAdded(object sender, EventArgs args)
		{
			PanelList panelList = sender as PanelList;
			if (panelList == null)
				return;

			CreatorTreeNode panelListNode = this._nodePanelLists;

			if (treeNodeDictionary.TryGetValue(panelList, out CreatorTreeNode treeNode) && treeNode != null)
				panelListNode.Nodes.Remove(treeNode);

			treeNode = panelList.CreateTreeNode();
			if (treeNode == null)
				return;
			panelListNode.Nodes.Add(treeNode);
			treeNodeDictionary[panelList] = treeNode;
		}

		#endregion /Event Receivers

		#endregion /Methods
	}
}
