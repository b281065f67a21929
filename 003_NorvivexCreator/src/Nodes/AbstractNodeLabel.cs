using System;
using Northwoods.Go;

using Norvivex.Creator.View;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// This class materialize the node label.It inherits the GoText.
    /// </summary>
	[Serializable()]
    public class AbstractNodeLabel : GoText
	{
        /// <summary>
        /// Compute Edit
        /// </summary>
        /// <param name="oldtext">Old Node Label Text.</param>
        /// <param name="newtext">New Node Label Text.</param>
        /// <returns>Return The newtext.</returns>
		public override string ComputeEdit(string oldtext,string newtext)
		{
			// Renaming an ESP writes only its Name property; other nodes without Text get a unique
			// name derived from the new text instead.
			AbstractNode gm = this.Parent as AbstractNode;

			if (gm != null && gm.Document != null)
			{
				if (gm is ESP)
				{
					ESP esp = gm as ESP;
					esp["Name"] = newtext;
				}
				else
				{
					AbstractNode node = gm;

					if (node.Text == null)
					{
						// In this case the edited text is made unique.
						return node.MakeUniqueName(newtext);
					}
					else
					{
						node["Name"] = newtext;
					}
				}
			}
			return newtext;
		}
	}
}
