// Stands in for the GoDiagram library's GoLayoutLayeredDigraph (namespace Northwoods.Go.Layout):
// arranges the nodes of a document in columns along their links, written from the designer's
// calls.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Northwoods.Go.Layout
{
    /// <summary>
    /// Puts every node in a column by the longest chain of links leading to it (nodes without
    /// incoming links in the first column), columns left to right, nodes stacked in each column.
    /// </summary>
    public class GoLayoutLayeredDigraph
    {
        public GoDocument Document { get; set; }
        private const float ColumnSpacing = 60;
        private const float LayerSpacing = 30;

        public void PerformLayout()
        {
            if (Document == null) return;
            List<GoObject> nodes = new List<GoObject>();
            List<IGoLink> links = new List<IGoLink>();
            foreach (GoObject o in Document)
            {
                IGoLink l = o as IGoLink;
                if (l != null) { if (l.FromNode != null && l.ToNode != null) links.Add(l); }
                else if (o is GoNode) nodes.Add(o);
            }
            if (nodes.Count == 0) return;

            Dictionary<GoObject, int> rank = new Dictionary<GoObject, int>();
            foreach (GoObject n in nodes) rank[n] = 0;
            // Longest path by relaxing the links; a cycle stops growing after nodes.Count rounds.
            for (int round = 0; round < nodes.Count; round++)
            {
                bool changed = false;
                foreach (IGoLink l in links)
                {
                    GoObject a = l.FromNode.TopLevelObject, b = l.ToNode.TopLevelObject;
                    if (a == b || !rank.ContainsKey(a) || !rank.ContainsKey(b)) continue;
                    if (rank[b] < rank[a] + 1) { rank[b] = rank[a] + 1; changed = true; }
                }
                if (!changed) break;
            }

            SortedDictionary<int, List<GoObject>> columns = new SortedDictionary<int, List<GoObject>>();
            foreach (GoObject n in nodes)
            {
                if (!columns.ContainsKey(rank[n])) columns[rank[n]] = new List<GoObject>();
                columns[rank[n]].Add(n);
            }

            float x = 0;
            foreach (List<GoObject> col in columns.Values)
            {
                col.Sort((a, b) => a.Top.CompareTo(b.Top));
                float y = 0, width = 0;
                foreach (GoObject n in col)
                {
                    n.Position = new PointF(x, y);
                    y += n.Height + LayerSpacing;
                    width = Math.Max(width, n.Width);
                }
                x += width + ColumnSpacing;
            }
        }
    }
}
