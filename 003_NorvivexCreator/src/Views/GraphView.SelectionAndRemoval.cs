using System;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// The members of the canvas view that the logic view and the main window use: whether a drop
	/// is duplicating the selection, whether selected blocks get the selection outline, and
	/// removing one block.
	/// </summary>
	public partial class GraphView
	{
		private bool isActive = false;

		/// <summary>
		/// True while a drag with Ctrl held duplicates the selection; a paste made then is not
		/// shifted. DoInternalDrop refuses Ctrl-drops in this view, so it stays false here.
		/// </summary>
		public bool DragDuplicating { get; protected set; }

		/// <summary>
		/// Whether selected objects get the outline handles of the diagram besides their own
		/// highlight (a block shows its selection by its frame colour).
		/// </summary>
		public virtual bool ShowSelectionOutline
		{
			get { return false; }
		}

		/// <summary>Takes the block out of the view's document (its links go with it).</summary>
		public void RemoveNode(AbstractNode node)
		{
			if (node == null || Document == null || node.Document != Document)
				return;
			Document.Remove(node);
		}
	}
}
