/*
 * Shows the project as a set of tabbed tree views, one ProjectDirectory per category: the whole
 * project, devices, presets, parameter sets, groups and timers. The constructor stores the panel
 * on IDEForm.App before the controls are built, so other code can reach it through that field.
 * InitializeAllTree throws away every tree and builds empty ones with the same root names.
 * UpdateProjectTree and UpdateGroupTree find one group's node through FindTree and rewrite its
 * label and its Max/Min property nodes in place.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Northwoods.Go;

using Norvivex.Creator;
using Norvivex.Creator.General;
using Norvivex.Creator.Tools;
using Norvivex.Creator.Groups;
using Norvivex.Creator.Blocks;
using Norvivex.Creator.Devices;
using Norvivex.Creator.Presets;
using Norvivex.Creator.ParameterSet.GUI;

namespace Norvivex.Creator.View
{
	/// <summary>
	/// Summary description for ProjectDirectoryPanel.
	/// </summary>
	public class ProjectDirectoryPanel : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.TabPage tabPage6;
		private System.Windows.Forms.TabPage tabPage7;
		private System.Windows.Forms.TabPage tabPage8;
	
		/// <summary>
		/// The tabs appear in the order their pages are added to tabControl1 (All, Devices,
		/// Presets, Parameter Sets, Groups, Timers), not in the order of the page numbers.
		/// </summary>
		private ProjectDirectory projectTreeView;
		private ProjectDirectory devicesTreeView;
		private ProjectDirectory groupsTreeView;
		private ProjectDirectory presetsTreeView;
		private ProjectDirectory parameterSetTreeView;
		private ProjectDirectory timerTreeView;
		private ProjectDirectory accessLevelTreeView;
		private ProjectDirectory customControlsTreeView;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ProjectDirectoryPanel()
		{
			// The panel is published on IDEForm.App before InitializeComponent runs, so during
			// construction the tree fields are still null.
			IDEForm.App.m_ProjectDirectory = this;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.projectTreeView = new Norvivex.Creator.View.ProjectDirectory("Project");
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.devicesTreeView = new Norvivex.Creator.View.ProjectDirectory("Devices");
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.presetsTreeView = new Norvivex.Creator.View.ProjectDirectory("Presets");
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.parameterSetTreeView = new Norvivex.Creator.View.ProjectDirectory("Parameter Sets");
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupsTreeView = new Norvivex.Creator.View.ProjectDirectory("Groups");
			this.tabPage6 = new System.Windows.Forms.TabPage();
			this.timerTreeView = new Norvivex.Creator.View.ProjectDirectory("Timers");
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.tabPage6.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage5);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage6);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(296, 566);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.projectTreeView);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(288, 540);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "All";
			this.projectTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.projectTreeView.ImageIndex = -1;
			this.projectTreeView.Location = new System.Drawing.Point(0, 0);
			this.projectTreeView.Name = "projectTreeView";
			this.projectTreeView.SelectedImageIndex = -1;
			this.projectTreeView.Size = new System.Drawing.Size(288, 540);
			this.projectTreeView.TabIndex = 0;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.devicesTreeView);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(288, 540);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Devices";
			this.devicesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.devicesTreeView.ImageIndex = -1;
			this.devicesTreeView.Location = new System.Drawing.Point(0, 0);
			this.devicesTreeView.Name = "devicesTreeView";
			this.devicesTreeView.SelectedImageIndex = -1;
			this.devicesTreeView.Size = new System.Drawing.Size(288, 540);
			this.devicesTreeView.TabIndex = 0;
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.presetsTreeView);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(288, 540);
			this.tabPage4.TabIndex = 2;
			this.tabPage4.Text = "Presets";
			this.presetsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.presetsTreeView.ImageIndex = -1;
			this.presetsTreeView.Location = new System.Drawing.Point(0, 0);
			this.presetsTreeView.Name = "presetsTreeView";
			this.presetsTreeView.SelectedImageIndex = -1;
			this.presetsTreeView.Size = new System.Drawing.Size(288, 540);
			this.presetsTreeView.TabIndex = 0;
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.parameterSetTreeView);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(288, 540);
			this.tabPage5.TabIndex = 3;
			this.tabPage5.Text = "Parameter Sets";
			this.parameterSetTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.parameterSetTreeView.ImageIndex = -1;
			this.parameterSetTreeView.Location = new System.Drawing.Point(0, 0);
			this.parameterSetTreeView.Name = "parameterSetTreeView";
			this.parameterSetTreeView.SelectedImageIndex = -1;
			this.parameterSetTreeView.Size = new System.Drawing.Size(288, 540);
			this.parameterSetTreeView.TabIndex = 0;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.groupsTreeView);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(288, 540);
			this.tabPage3.TabIndex = 4;
			this.tabPage3.Text = "Groups";
			this.groupsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupsTreeView.ImageIndex = -1;
			this.groupsTreeView.Location = new System.Drawing.Point(0, 0);
			this.groupsTreeView.Name = "groupsTreeView";
			this.groupsTreeView.SelectedImageIndex = -1;
			this.groupsTreeView.Size = new System.Drawing.Size(288, 540);
			this.groupsTreeView.TabIndex = 0;
			// 
			// tabPage6
			// 
			this.tabPage6.Controls.Add(this.timerTreeView);
			this.tabPage6.Location = new System.Drawing.Point(4, 22);
			this.tabPage6.Name = "tabPage6";
			this.tabPage6.Size = new System.Drawing.Size(288, 540);
			this.tabPage6.TabIndex = 5;
			this.tabPage6.Text = "Timers";
			this.timerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.timerTreeView.ImageIndex = -1;
			this.timerTreeView.Location = new System.Drawing.Point(0, 0);
			this.timerTreeView.Name = "timerTreeView";
			this.timerTreeView.SelectedImageIndex = -1;
			this.timerTreeView.Size = new System.Drawing.Size(288, 540);
			this.timerTreeView.TabIndex = 0;
			// 
			// ProjectDirectoryPanel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 566);
			this.Controls.Add(this.tabControl1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ProjectDirectoryPanel";
			this.Text = "ProjectDirectoryPanel";
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.tabPage6.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Public Method
		/// <summary>
		/// Only Group objects are handled; any other ManagedObject is ignored. The group is looked
		/// up under the "Groups" node of the All tree, and the method returns at once if that node
		/// has no children.
		/// </summary>
		public void UpdateProjectTree(ManagedObject obj)
		{
			if(obj is Norvivex.Creator.Groups.Group)
			{
				Group g = (Group)obj;
				ManagedTreeNode root = (ManagedTreeNode)this.projectTreeView.Nodes[0];

				ManagedTreeNode grpContainer = ManagedTreeView.FindSubTree(root, "Groups");
				if (grpContainer.Nodes.Count < 1)
					return;

				// For Index 3 and Name "Main" the label is Group 3 :"Main".
				string text = "Group " + g.Index + " :\"" + g.Name + "\"";
				ManagedTreeNode grpTree = this.FindTree(grpContainer, text);
				if (grpTree != null)
				{
					ManagedTreeNode grpProperty = ManagedTreeView.FindSubTree(grpTree, "Property");
					if (grpProperty != null)
					{
						// The Property node is expected to hold Max at child 0 and Min at child 1;
						// a Maximum of 10 gives Max:"10dB".
						grpProperty.Nodes[0].Text = "Max:\"" + g.Maximum + "dB\"";
						grpProperty.Nodes[1].Text = "Min:\"" + g.Minimum + "dB\"";
					}
					// The label is rewritten after the lookup, so a renamed group found by its
					// index prefix gets its new name.
					grpTree.Text = text;
				}
			}
		}

		/// <summary>
		/// Does the same as UpdateProjectTree, but works on the root of the Groups tab. The object
		/// is cast without a type check, so anything other than a Group throws
		/// InvalidCastException.
		/// </summary>
		public void UpdateGroupTree(ManagedObject obj)
		{
			Group g = (Group)obj;
			ManagedTreeNode root = (ManagedTreeNode)this.groupsTreeView.Nodes[0];

			if (root.Nodes.Count < 1)
				return;

			string text = "Group " + g.Index + " :\"" + g.Name + "\"";
			ManagedTreeNode grpTree = this.FindTree(root, text);
			if (grpTree != null)
			{
				ManagedTreeNode grpProperty = ManagedTreeView.FindSubTree(grpTree, "Property");
				if (grpProperty != null)
				{
					grpProperty.Nodes[0].Text = "Max:\"" + g.Maximum + "dB\"";
					grpProperty.Nodes[1].Text = "Min:\"" + g.Minimum + "dB\"";
				}
				grpTree.Text = text;
			}
		}

		/// <summary>
		/// Returns the root node of the All tree, so that tree must already have a root.
		/// </summary>
		public ManagedTreeNode GetProjectTree()
		{
			return (ManagedTreeNode)this.projectTreeView.Nodes[0];
		}
		#endregion

		/// <summary>
		/// Returns the first child whose text contains the full label. Otherwise it returns the
		/// first child whose text starts with the label cut before the space ahead of its colon:
		/// for Group 3 :"Main" the colon is at index 8, which leaves "Group 3". It returns null if
		/// nothing matches. treeText must contain a colon at index 1 or later, or Substring throws.
		/// </summary>
		private ManagedTreeNode FindTree(ManagedTreeNode parentTree, string treeText)
		{
			foreach(ManagedTreeNode tree in parentTree.Nodes)
			{
				if(tree.Text.IndexOf(treeText) != -1)
					return tree;
				else if(tree.Text.StartsWith(treeText.Substring(0, treeText.IndexOf(":") - 1)))
					return tree;
			}

			return null;
		}

		public void InitializeAllTree()
		{
			this.tabControl1.SuspendLayout();
			this.tabPage1.Controls.Clear();
			this.tabPage2.Controls.Clear();
			this.tabPage3.Controls.Clear();
			this.tabPage4.Controls.Clear();
			this.tabPage5.Controls.Clear();
			this.tabPage6.Controls.Clear();

			// ClearEvent is called on the old trees before the fields are reassigned, because
			// after that they can no longer be reached from here.
			if(projectTreeView != null) projectTreeView.ClearEvent();
			if(devicesTreeView != null) devicesTreeView.ClearEvent();
			if(groupsTreeView != null) groupsTreeView.ClearEvent();
			if(presetsTreeView != null) presetsTreeView.ClearEvent();
			if(parameterSetTreeView != null) parameterSetTreeView.ClearEvent();
			if(timerTreeView != null) timerTreeView.ClearEvent();

			// Only Dock is set on the new trees; their names, sizes and image indexes keep the
			// control defaults.
			projectTreeView = new ProjectDirectory("Project");
			this.projectTreeView.Dock		= System.Windows.Forms.DockStyle.Fill;

			devicesTreeView = new ProjectDirectory("Devices");
			this.devicesTreeView.Dock	    = System.Windows.Forms.DockStyle.Fill;

			groupsTreeView = new ProjectDirectory("Groups");
			this.groupsTreeView.Dock	    = System.Windows.Forms.DockStyle.Fill;

			presetsTreeView = new ProjectDirectory("Presets");
			this.presetsTreeView.Dock		= System.Windows.Forms.DockStyle.Fill;

			parameterSetTreeView = new ProjectDirectory("Parameter Sets");
			this.parameterSetTreeView.Dock	= System.Windows.Forms.DockStyle.Fill;

			timerTreeView = new ProjectDirectory("Timers");
			this.timerTreeView.Dock			= System.Windows.Forms.DockStyle.Fill;


			this.tabPage1.Controls.Add(this.projectTreeView);
			this.tabPage2.Controls.Add(this.devicesTreeView);
			this.tabPage3.Controls.Add(this.groupsTreeView);
			this.tabPage4.Controls.Add(this.presetsTreeView);
			this.tabPage5.Controls.Add(this.parameterSetTreeView);
			this.tabPage6.Controls.Add(this.timerTreeView);

			// Layout resumes without a forced layout pass, and each page is then repainted to show
			// its new tree.
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.Refresh();
			this.tabPage2.Refresh();
			this.tabPage3.Refresh();
			this.tabPage4.Refresh();
			this.tabPage5.Refresh();
			this.tabPage6.Refresh();
		}
	}
}
