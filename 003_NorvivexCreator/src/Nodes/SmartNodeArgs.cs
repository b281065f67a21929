/*
 * Event data that carries one SmartNode, fixed when the arguments are constructed.
 */
using System;

namespace Norvivex.Creator.Nodes
{
    public class SmartNodeArgs : EventArgs
    {
        public SmartNodeArgs(SmartNode node)
        {
            Node = node;
        }

        public SmartNode Node { get; private set; }
    }
}
