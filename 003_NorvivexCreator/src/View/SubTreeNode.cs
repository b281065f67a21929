using System;
using System.Windows.Forms;

namespace Norvivex.Creator.View {
	/// <summary>
	/// An entry of the module library tree: a folder, or an item that names the block class and
	/// type number that a drop onto a view creates (AbstractNode.CreateInstance).
	/// </summary>
	[Serializable]
	public class SubTreeNode : TreeNode {
		/// <summary>A folder.</summary>
		public SubTreeNode( string text, int imageIndex )
			: base( text, imageIndex, imageIndex ) {
			ItemContain = false;
		}

		/// <summary>An item for the block class and type number.</summary>
		public SubTreeNode( string implClass, int typeNumber, string text, int imageIndex )
			: base( text, imageIndex, imageIndex ) {
			ImplClass = implClass;
			TypeNumber = typeNumber;
			ItemContain = true;
		}

		/// <summary>Whether the entry is an item that can be dragged (false for a folder).</summary>
		public bool ItemContain { get; set; }

		/// <summary>The full name of the block class.</summary>
		public string ImplClass { get; private set; }

		public int TypeNumber { get; private set; }
	}
}
