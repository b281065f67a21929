using System;

namespace Norvivex.Creator.Nodes
{

    /// <summary>
    ///  definitation of the node event.Creator use this event for the node operating.
    /// </summary>
    public enum NodeOperationType
    {
        /// <summary>
        /// NONE
        /// </summary>
        NONE,
        /// <summary>
        /// ATTACH.
        /// </summary>
        ATTACH,
        /// <summary>
        /// DETACH.
        /// </summary>
        DETACH,
        /// <summary>
        /// CHANGE.
        /// </summary>
        CHANGE,
        /// <summary>
        /// DELETE.
        /// </summary>
        DELETE,
        /// <summary>
        /// COPY.
        /// </summary>
        COPY
    }
    /// <summary>
    /// This class materilize the node event  arguments.The event is about operate the node.
    /// </summary>
    public class NodeEventArgs : EventArgs
    {
        /// <summary>
        /// Only the event type is fixed at construction; source, target and both values stay null
        /// until they are set.
        /// </summary>
        NodeEventType type;
        PropertyModel eventSource = null;
        PropertyModel eventTarget = null;
        object newValue = null;
        object oldValue = null;

        /// <summary>
        /// Kept private so that every event carries a type.
        /// </summary>
        private NodeEventArgs()
        {}


        /// <summary>
        /// Constructed with the type of the event.
        /// </summary>
        public NodeEventArgs(NodeEventType eventType)
        {
            type = eventType;
        }

        /// <summary>
        /// Get the event type.
        /// </summary>
        public NodeEventType Type
        {
            get { return this.type; }
 
        }

        /// <summary>
        /// Get the event source.
        /// </summary>
        public PropertyModel EventSource
        {
            get { return this.eventSource; }
            set { this.eventSource = value; }
 
        }

        /// <summary>
        /// Get the event target.
        /// </summary>
        public PropertyModel EventTarget
        {
            get { return this.eventTarget; }
            set { this.eventTarget = value; }
 
        }

        /// <summary>
        /// Get the new value.
        /// </summary>
        public object NewValue
        {
            get { return this.newValue; }
            set { this.newValue = value; }
 
        }

        /// <summary>
        /// Get the old value.
        /// </summary>
        public object OldValue
        {
            get { return this.oldValue; }
            set { this.oldValue = value; }
 
        }
    }
}
