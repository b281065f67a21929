using System.Collections;

namespace Norvivex.Creator.Nodes
{
	/// <summary>
	/// A node that holds a list of nodes.
	/// </summary>
	public class ListNode : AbstractNode
	{
		/// <summary>
		/// The list is untyped, so every entry must be cast when it is read back.
		/// </summary>
		public ArrayList nodeList = new ArrayList();
	
		public ListNode()
		{
		}
	}
}
