/*
 * Event data reporting that the trigger at Index changed to State, both fixed when the args are
 * created.
 */
using System;

namespace Norvivex.Creator.Nodes.Logic
{
    public class TriggerStateChangedEventArgs : EventArgs
    {
        public int Index { get; private set; }
        public bool State { get; private set; }

        public TriggerStateChangedEventArgs(int triggerIndex, bool newState)
        {
            Index = triggerIndex;
            State = newState;
        }
    }
}
