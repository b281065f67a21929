/*
 * Event data carrying the node an event concerns, set once at construction.
 */
using System;

namespace Norvivex.Creator.Nodes.Shared
{
    public class NodeTextEventArgs : EventArgs
    {
        public NodeTextEventArgs(AbstractNode node)
        {
            Node = node;
        }

        public AbstractNode Node { get; private set; }
    }
}
