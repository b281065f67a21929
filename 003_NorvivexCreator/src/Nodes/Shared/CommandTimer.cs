using System.Timers;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// A timer that carries the command to send when it elapses. A node restarts it on every
    /// change and replaces the command, so only the latest command goes out when it fires.
    /// </summary>
    public class CommandTimer : Timer
    {
        public ShureCommand Command { get; set; }
    }
}
