/*
 * Event data that carries the GraphView an event concerns; View is set only by the constructor.
 */
using System;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.General
{
    public class GraphViewEventArgs : EventArgs
    {
        public GraphViewEventArgs (GraphView view)
        {
            View = view;
        }

        public GraphView View { get; private set; }
    }
}
