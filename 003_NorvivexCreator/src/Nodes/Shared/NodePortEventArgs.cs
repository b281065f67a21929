using System;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// Arguments for diagram port events. A handler can set Cancel to true; it starts false.
    /// </summary>
    public class NodePortEventArgs : EventArgs
    {
        public NodePortEventArgs(NodePort ownerPort)
            : this(ownerPort, null)
        { }

        /// <summary>
        /// From and To ports are copied from the link only when a link is given. With a null link
        /// both stay null, so handlers must check them before use.
        /// </summary>
        public NodePortEventArgs(NodePort ownerPort, GraphLink link)
        {
            this.Cancel = false;
            this.OwnerPort = ownerPort;
            this.Link = link;

            if (link != null)
            {
                this.FromPort = link.FromNodePort;
                this.ToPort = link.ToNodePort;
            }
        }


        // From Output port of this GraphLink and most likely owner of this event
        public NodePort FromPort { get; private set; }

        // To Input port of this GraphLink
        public NodePort ToPort { get; private set; }

        // Owner of the events
        public NodePort OwnerPort { get; private set; }

        // Link associated with this event
        public GraphLink Link { get; private set; }

        // Cancels the event
        public bool Cancel { get; set; }
    } 



}
