using System.Collections.Generic;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.ExpansionCards
{
    /// <summary>Orders I/O blocks with their heights (top positions) from the top down.</summary>
    public class NodeHeightComparer : IComparer<KeyValuePair<IONode, float>>
    {
        public int Compare(KeyValuePair<IONode, float> x, KeyValuePair<IONode, float> y)
        {
            return x.Value.CompareTo(y.Value);
        }
    }
}
