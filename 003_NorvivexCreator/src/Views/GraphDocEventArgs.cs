using System;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// Carries the node a document event concerns (added, removed, enabled ...); null when the
    /// event is about the project as a whole.
    /// </summary>
    public class GraphDocEventArgs : EventArgs
    {
        public GraphDocEventArgs(AbstractNode node)
        {
            Node = node;
        }

        public AbstractNode Node { get; private set; }
    }

    #region Delegates

    /// <summary>
    /// This follows the standard (sender, args) event pattern for document events.
    /// </summary>
    public delegate void GraphDocEventHandler(object sender, GraphDocEventArgs args);
    public delegate void GraphViewEventHandler(object sender, GraphViewEventArgs args);

    #endregion
}
