using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Northwoods.Go;

using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects.RCGroups;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// The commands of the main window and the blocks' menus on the selection of a view (cut,
	/// copy, paste, delete, rename, open, properties, parameters, z-order, align, RC groups),
	/// whether each can run, and the lookups of blocks in the view's document.
	/// </summary>
	public partial class GraphView
	{
		/// <summary>The size of a cell of the grid that blocks snap to.</summary>
		public static readonly SizeF GRID_CELL_SIZE = new SizeF(10, 10);

		/// <summary>The backgrounds of a view: offline, online, system mute, device not connected, connection lost.</summary>
		public static readonly Color SystemDefaultColor = Color.FromArgb(255, 255, 255);
		public static readonly Color SystemOnlineColor = Color.FromArgb(191, 223, 255);
		public static readonly Color SystemMuteColor = Color.FromArgb(220, 220, 220);
		public static readonly Color SystemNotConnectedColor = Color.FromArgb(255, 255, 191);
		public static readonly Color SystemLostConnectionColor = Color.FromArgb(255, 191, 191);

		/// <summary>The document of the view.</summary>
		public GraphDoc GraphDoc
		{
			get { return Document as GraphDoc; }
		}

		private bool isInIde;

		/// <summary>Whether the view is shown in the main window (a tab of it); the main window sets it when it adds the view.</summary>
		public bool IsInIde
		{
			get { return isInIde || FindForm() is IDEForm; }
			set { isInIde = value; }
		}

		/// <summary>The zoom as the zoom box shows it, e.g. "80%"; set from that text (e.g. "150%" gives a scale of 1.5, text that is no number is ignored).</summary>
		public string CurrentZoom
		{
			get { return ((int)Math.Round(DocScale * 100)).ToString() + "%"; }
			set
			{
				float percent;
				if (value != null && float.TryParse(value.Replace("%", "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out percent) && percent > 0)
					DocScale = percent / 100f;
			}
		}

		/// <summary>Whether the blocks of the view are fixed (cannot be moved or edited).</summary>
		public bool FixView
		{
			get { return Fix; }
			set { SetFixView(value); }
		}

		/// <summary>The document point at the top left of the view.</summary>
		public Point Origin
		{
			get { return Point.Round(ConvertViewToDoc(Point.Empty)); }
		}

		/// <summary>Whether the wires are drawn above the blocks.</summary>
		public bool IsLinkLayerFront { get; private set; }

		/// <summary>The text on the view's tab.</summary>
		public virtual string GetToolTip()
		{
			return Document != null ? Document.Name : string.Empty;
		}

		/// <summary>The icon on the view's tab.</summary>
		public virtual Icon GetIcon()
		{
			return Global.GetAppIcon();
		}

		/// <summary>Sets the background after the online, mute and connection state.</summary>
		public virtual void UpdateBackColor()
		{
			BackColor = IDEForm.Instance.IsOnline ? (IDEForm.Instance.IsSystemMute ? SystemMuteColor : SystemOnlineColor) : SystemDefaultColor;
		}

		/// <summary>Whether a block of the type may be put on this view; each kind of view names its own.</summary>
		protected virtual bool CanAdd(Type type)
		{
			return false;
		}

		/// <summary>A block made from its definition for this view.</summary>
		protected virtual AbstractNode CreateAbstractNode(NodeInfo info)
		{
			return AbstractNode.CreateInstance(info);
		}

		/// <summary>A new text note for this view.</summary>
		public virtual TextNote CreateTextBlock()
		{
			return new TextNote();
		}

		/// <summary>Adds an object (a pasted or created block, a link) to the view's document.</summary>
		public virtual void AddGoObject(GoObject obj)
		{
			if (obj == null || Document == null)
				return;
			Document.Add(obj);
		}

		#region Blocks of the document

		public List<T> GetAbstractNodes<T>(int typeNumber = -1) where T : AbstractNode
		{
			if (GraphDoc == null)
				return new List<T>();
			return GraphDoc.Nodes.OfType<T>().Where(n => typeNumber < 0 || n.TypeNumber == typeNumber).ToList();
		}

		public AbstractNode GetNodeWithLabel(string label)
		{
			return GraphDoc == null ? null : GraphDoc.Nodes.FirstOrDefault(n => n.LabelString == label);
		}

		public AbstractNode GetNodeWithId(string nodeId)
		{
			return GraphDoc == null ? null : GraphDoc.Nodes.FirstOrDefault(n => n.NodeID == nodeId);
		}

		/// <summary>The tree entries (module library) that a drag from the tree carries, or null.</summary>
		public static ICollection GetDragSourceObjectFrom(DragEventArgs evt)
		{
			if (evt == null || evt.Data == null)
				return null;
			foreach (string format in evt.Data.GetFormats())
			{
				object data = evt.Data.GetData(format);
				if (data is TreeNode)
					return new object[] { data };
				if (data is ICollection && ((ICollection)data).OfType<TreeNode>().Any())
					return (ICollection)data;
			}
			return null;
		}

		#endregion

		#region Selection

		private AbstractNode[] SelectedNodes
		{
			get { return Selection.OfType<AbstractNode>().ToArray(); }
		}

		private AbstractNode SingleSelectedNode
		{
			get
			{
				AbstractNode[] nodes = SelectedNodes;
				return nodes.Length == 1 ? nodes[0] : null;
			}
		}

		/// <summary>
		/// The selection as it was before the click that opened a block's menu (the click may
		/// have narrowed it to the block); null when nothing was kept.
		/// </summary>
		public ArrayList ActualSelection
		{
			get { return m_ArrayGoObject.Count > 0 ? m_ArrayGoObject : null; }
		}

		/// <summary>Selects again what the click that opened a block's menu left out of the selection.</summary>
		public void RestoreMultiSelect()
		{
			foreach (GoObject obj in m_ArrayGoObject)
			{
				if (!Selection.Contains(obj))
					Selection.Add(obj);
			}
		}

		#endregion

		#region Command states

		public bool CanCommandCut()
		{
			return CanCommandCopy() && CanCommandDelete();
		}

		public bool CanCommandCopy()
		{
			AbstractNode[] nodes = SelectedNodes;
			return nodes.Length > 0 && nodes.All(n => n.CanCopy());
		}

		public bool CanCommandPaste()
		{
			return AppProject.Instance.ClipBoard != null && !AppProject.Instance.ClipBoard.IsEmpty;
		}

		public bool CanCommandDelete()
		{
			AbstractNode[] nodes = SelectedNodes;
			return nodes.Length > 0 && nodes.All(n => n.CanDelete());
		}

		public bool CanCommandOpen()
		{
			AbstractNode node = SingleSelectedNode;
			return node != null && node.CanOpen();
		}

		public bool CanCommandRename()
		{
			AbstractNode node = SingleSelectedNode;
			return node != null && node.CanRename();
		}

		public bool CanCommandBulkRename()
		{
			AbstractNode[] nodes = SelectedNodes;
			return nodes.Length > 1 && nodes.All(n => n.CanRename());
		}

		public bool CanCommandSetProperties()
		{
			AbstractNode node = SingleSelectedNode;
			return node != null && node.CanSetProperties();
		}

		public bool CanCommandSetPropertiesForCobraNet()
		{
			return CanCommandSetProperties();
		}

		public bool CanCommandSetPropertiesForDante()
		{
			return CanCommandSetProperties();
		}

		public bool CanCommandCopyParameter()
		{
			AbstractNode node = SingleSelectedNode;
			return node != null && node.CanCopyParameter();
		}

		public bool CanCommandPasteParameter()
		{
			AbstractNode[] nodes = SelectedNodes;
			return nodes.Length > 0 && nodes.All(n => n.CanPasteParameter());
		}

		public bool CanCommandToggleZOrder()
		{
			return SelectedNodes.Any(n => n.CanToggleZOrder());
		}

		public bool CanCommandSelectAll()
		{
			return GraphDoc != null && GraphDoc.Nodes.Length > 0;
		}

		public bool CanCommandAlign()
		{
			return SelectedNodes.Length > 1 && !Fix;
		}

		public bool CanCommandUndo()
		{
			return Document?.UndoManager != null && Document.UndoManager.CanUndo();
		}

		public bool CanCommandRedo()
		{
			return Document?.UndoManager != null && Document.UndoManager.CanRedo();
		}

		/// <summary>Whether the selected room controllers may join the RC group (all of one type, none in it yet).</summary>
		public bool CanCommandAddToRCGroup(RCGroup rcGroup)
		{
			AbstractNode[] nodes = SelectedNodes;
			return rcGroup != null && nodes.Length > 0 && !IDEForm.Instance.IsOnline
				&& nodes.All(n => rcGroup.CanLink(n) && !rcGroup.GetRemoteOwners().Contains(n));
		}

		/// <summary>Whether the selected room controllers may move to the RC group.</summary>
		public bool CanCommandMoveToRCGroup(RCGroup rcGroup)
		{
			return CanCommandAddToRCGroup(rcGroup);
		}

		#endregion

		#region Commands

		public void CommandCut()
		{
			if (!CanCommandCut())
				return;
			EditCopy();
			EditDelete();
		}

		public void CommandCopy()
		{
			if (CanCommandCopy())
			{
				EditCopy();
				OnCopyCommand(this, EventArgs.Empty);
			}
		}

		public void CommandDelete()
		{
			if (CanCommandDelete())
				EditDelete();
		}

		/// <summary>A copy of the selection pasted into the view.</summary>
		public void CommandDuplicate()
		{
			if (!CanCommandCopy())
				return;
			EditCopy();
			OnCopyCommand(this, EventArgs.Empty);
			OnPasteCommand(this, EventArgs.Empty);
		}

		public void CommandAddToRCGroup(RCGroup rcGroup)
		{
			if (!CanCommandAddToRCGroup(rcGroup))
				return;
			foreach (AbstractNode node in SelectedNodes)
				rcGroup.AddRemoteObject(node);
		}

		/// <summary>Takes the selected room controllers out of their RC groups and puts them into this one.</summary>
		public void CommandMoveToRCGroup(RCGroup rcGroup)
		{
			if (rcGroup == null || IDEForm.Instance.IsOnline)
				return;
			AbstractNode[] nodes = SelectedNodes;
			foreach (RCGroup other in IDEForm.Instance.RCProjectGroups)
			{
				if (other == rcGroup)
					continue;
				foreach (AbstractNode node in nodes)
					other.RemoveRemoteObject(node);
			}
			foreach (AbstractNode node in nodes)
				rcGroup.AddRemoteObject(node);
		}

		/// <summary>Draws the wires above the blocks, or below them again.</summary>
		public void CommandChangeLinkLayer()
		{
			if (Document == null)
				return;
			if (IsLinkLayerFront)
				Document.Layers.MoveBefore(Document.DefaultLayer, Document.LinksLayer);
			else
				Document.Layers.MoveBefore(Document.LinksLayer, Document.DefaultLayer);
			IsLinkLayerFront = !IsLinkLayerFront;
		}

		#endregion
	}
}
