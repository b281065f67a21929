using System;

namespace Norvivex.Creator.Nodes
{
    public abstract partial class NetworkNode
    {
        /// <summary>
        /// The device's own drawing: the document of its composite view, null while the device has
        /// no view.
        /// </summary>
        public Views.GraphDoc Doc
        {
            get { return CompositeView?.GraphDoc; }
        }

        /// <summary>
        /// True while the device numbers its ports again; label changes made meanwhile are not
        /// checked one by one (the view checks them all once PortReindexingCompleted is raised).
        /// </summary>
        public bool ReindexingPorts { get; private set; }

        /// <summary>Raised after the device has numbered its ports again.</summary>
        public event EventHandler PortReindexingCompleted;

        /// <summary>
        /// Numbers the ports of each side again from 0 and then raises PortReindexingCompleted.
        /// </summary>
        public new void ReindexAllPorts()
        {
            ReindexingPorts = true;
            try
            {
                base.ReindexAllPorts();
            }
            finally
            {
                ReindexingPorts = false;
            }
            PortReindexingCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
