/*
 * Orders AbstractNode objects by ascending PartID for non-generic sorts; a pair where either
 * object is not an AbstractNode compares as equal.
 */
using System;
using System.Collections;
using Northwoods.Go;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Compares nodes by their part ID.
    /// </summary>
    internal class SortArrayUsePartsID : IComparer
    {
        public int Compare(Object DataA, Object DataB)
        {
            if (!(DataA is AbstractNode) || !(DataB is AbstractNode))
            { return 0; }
            AbstractNode a = (AbstractNode)DataA;
            AbstractNode b = (AbstractNode)DataB;
            // The sign gives the order: PartIDs 3 and 7 give -4.
            return a.PartID - b.PartID;
        }
    }
}
