/*
 * Event data carrying the new on/off visibility of logic, fixed when the args are created.
 */
using System;

namespace Norvivex.Creator.Nodes.Logic
{
    public class LogicVisibilityChangedEventArgs : EventArgs
    {
        public bool LogicVisible { get; private set; }

        public LogicVisibilityChangedEventArgs(bool logicVisible)
        {
            LogicVisible = logicVisible;
        }
    }
}
