/*
 * Declares an exception type whose only data is the message passed to the base Exception.
 */
using System;

namespace Norvivex.Creator.Nodes.Logic
{
    public class LogicModuleNodeException : Exception
    {
        public LogicModuleNodeException(string msg) : base(msg)
        {
        }
    }
}
