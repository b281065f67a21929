using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// A docking panel that lists panel objects of one kind (groups, parameter sets, timers ...)
	/// as their tree entries, which carry the objects' menus, renaming and drag and drop.
	/// </summary>
	public class PanelObjectPanel : Form
	{
		private readonly Dictionary<PanelObject, TreeNode> _nodes = new Dictionary<PanelObject, TreeNode>();

		public PanelObjectPanel()
		{
			TopLevel = false;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			TreeView = new CreatorTreeView { Dock = DockStyle.Fill };
			Controls.Add(TreeView);
		}

		/// <summary>The tree of the objects.</summary>
		protected CreatorTreeView TreeView { get; private set; }

		/// <summary>Shows the objects (in the order of their numbers) instead of those shown.</summary>
		public void Fill(IEnumerable<PanelObject> objects)
		{
			TreeView.BeginUpdate();
			try
			{
				TreeView.Nodes.Clear();
				_nodes.Clear();
				foreach (PanelObject obj in objects.OrderBy(o => o.Index))
					AddObject(obj);
			}
			finally
			{
				TreeView.EndUpdate();
			}
		}

		/// <summary>Adds the entry of an object added to the project (sender: the object).</summary>
		protected void OnObjectAdded(object sender, EventArgs args)
		{
			AddObject(sender as PanelObject);
		}

		/// <summary>Removes the entry of an object removed from the project (sender: the object).</summary>
		protected void OnObjectRemoved(object sender, EventArgs args)
		{
			PanelObject obj = sender as PanelObject;
			TreeNode node;
			if (obj == null || !_nodes.TryGetValue(obj, out node))
				return;
			_nodes.Remove(obj);
			node.Remove();
		}

		private void AddObject(PanelObject obj)
		{
			if (obj == null || IsDisposed || _nodes.ContainsKey(obj))
				return;
			TreeNode node = obj.CreateTreeNode();
			if (node == null)
				return;
			_nodes[obj] = node;
			int position = TreeView.Nodes.Cast<TreeNode>().Count(n => _nodes.FirstOrDefault(p => p.Value == n).Key is PanelObject other && other.Index < obj.Index);
			TreeView.Nodes.Insert(position, node);
		}
	}
}
