using System;
using System.Collections;
using Northwoods.Go;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// CopyObjectBoundsComparer is used when sorting gadget originals (any object type)
	/// for copy/paste opmization by their physical location on diagram.
	/// </summary>
	internal class CopyObjectBoundsComparer : IComparer
	{

		// Constructor //
		public CopyObjectBoundsComparer(){}


		// Methods //
		public int Compare(Object obj1, Object obj2)
		{
			GoObject item1 = obj1 as GoObject;
			GoObject item2 = obj2 as GoObject;
			// Null or non-GoObject items sort after real objects.
			if(item1 == null && item2 == null)return 0;
			else if(item1 == null)return 1;
			else if(item2 == null)return -1;
			else
			{
				// Orders by X first, then Y on ties, so items at equal X run top to bottom.
				int relation = item1.Bounds.X.CompareTo(item2.Bounds.X);
				if(relation != 0)return relation;
				else return item1.Bounds.Y.CompareTo(item2.Bounds.Y);
			}
		}

	}//end class CopyObjectBoundsComparer.

}//end namespace Norvivex.Creator.General.
