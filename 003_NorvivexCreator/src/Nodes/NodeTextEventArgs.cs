using System;

namespace Norvivex.Creator.Nodes
{
	/// <summary>
	/// Event Args carrying a node
	/// </summary>
	public class NodeTextEventArgs : System.EventArgs
	{
		public NodeTextEventArgs( AbstractNode node )
		{
			_node = node;
		}

		public AbstractNode Node
		{
			get { return _node; }
		}

		private AbstractNode _node;
	}
}
