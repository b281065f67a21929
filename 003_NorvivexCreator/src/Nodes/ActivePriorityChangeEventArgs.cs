using System;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A PowerShare-X role (channel, from 1) took another active priority in its backup strategy.
    /// </summary>
    public class ActivePriorityChangeEventArgs : EventArgs
    {
        public ActivePriorityChangeEventArgs(int role, BackupStrategy.PriorityType priority)
        {
            Role = role;
            Priority = priority;
        }

        public int Role { get; private set; }

        public BackupStrategy.PriorityType Priority { get; private set; }
    }
}
