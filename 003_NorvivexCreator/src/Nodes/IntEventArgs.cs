/*
 * Event data that carries one integer index, which the raiser sets before firing.
 */
using System;

using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    public class IntEventArgs : EventArgs
    {
        public int Index { get; set; }
    }
}
