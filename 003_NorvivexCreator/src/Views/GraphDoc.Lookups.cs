using System;
using System.Collections.Generic;
using System.Linq;

using Northwoods.Go;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Net;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// The lookups of the document that the blocks and the project file use: blocks of a type,
	/// links, text notes and their layer, the z-order of notes, and the view and device of the
	/// document.
	/// </summary>
	public partial class GraphDoc
	{
		private GoLayer notesLayer;
		private GoLayer logicLayer;

		/// <summary>While set, the device's I/O blocks are being rebuilt and their links are left alone.</summary>
		public bool BypassLinkedIOBlocks { get; set; }

		/// <summary>The layer of the logic wires (made on first use, with the other links below the blocks).</summary>
		public GoLayer LogicLayer
		{
			get
			{
				if (logicLayer == null)
					logicLayer = Layers.CreateNewLayerBefore(Layers.Default);
				return logicLayer;
			}
		}

		/// <summary>The view that shows the document.</summary>
		public GraphView GraphView
		{
			get { return m_MyView; }
		}

		/// <summary>The connection to the device whose inner graph the document is (null while it has no link).</summary>
		public CreatorTcpClient SOCKET
		{
			get
			{
				CompositeView view = m_MyView as CompositeView;
				DeviceCommunicator link = view != null && view.CompositeNode != null ? view.CompositeNode.Communicator : null;
				return link != null ? link.CreatorNetClient as CreatorTcpClient : null;
			}
		}

		/// <summary>Whether the device whose inner graph the document is, is connected.</summary>
		public bool IsConnectedToDevice
		{
			get
			{
				CompositeView view = m_MyView as CompositeView;
				return view != null && view.CompositeNode != null && view.CompositeNode.IsConnected;
			}
		}

		/// <summary>The layer of the text notes (made on first use, below the blocks).</summary>
		public GoLayer NotesLayer
		{
			get
			{
				if (notesLayer == null)
					notesLayer = Layers.CreateNewLayerBefore(Layers.Default);
				return notesLayer;
			}
		}

		/// <summary>The blocks of the type (or of a type derived from it).</summary>
		public AbstractNode[] GetNodes(Type type)
		{
			return Nodes.Where(n => type == null || type.IsInstanceOfType(n)).ToArray();
		}

		public AbstractNode[] GetNodes()
		{
			return Nodes;
		}

		public GraphLink[] GetGraphLinks()
		{
			return this.OfType<GraphLink>().ToArray();
		}

		public TextNote[] GetTextNotes()
		{
			return this.OfType<TextNote>().ToArray();
		}

		public void BringToFront(TextNote note)
		{
			if (note != null && note.Layer != null)
				note.Layer.MoveToFront(note, true);
		}

		public void BringToFront(IEnumerable<TextNote> notes)
		{
			foreach (TextNote note in notes.ToArray())
				BringToFront(note);
		}

		public void SendToBack(TextNote note)
		{
			if (note != null && note.Layer != null)
				note.Layer.MoveToFront(note, false);
		}

		public void SendToBack(IEnumerable<TextNote> notes)
		{
			foreach (TextNote note in Enumerable.Reverse(notes.ToArray()))
				SendToBack(note);
		}
	}
}
