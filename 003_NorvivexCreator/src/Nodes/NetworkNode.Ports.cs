using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes
{
    public abstract partial class NetworkNode
    {
        /// <summary>A new port of a side's kind that has no place among the side's ports yet
        /// (index -1); the caller places it.</summary>
        public NodePort CreatePort(PortInfo info)
        {
            return CreatePort(info, -1);
        }

        /// <summary>
        /// A card stream's host port joins the device's ports of its side (once; a card's static
        /// port that is already there stays where it is). The caller reindexes the ports.
        /// </summary>
        public void AddVariablePort(PortAlign portAlign, NodePort port)
        {
            NodePortCollection ports = (portAlign == PortAlign.LEFT) ? LeftPorts : RightPorts;
            if (port == null || ports.Contains(port))
                return;
            AddPort(port, ports);
        }

        /// <summary>A card's input port leaves the device (with its label and links).</summary>
        public void RemoveLeftPort(NodePort port)
        {
            RemovePort(port, LeftPorts);
        }

        /// <summary>A card's output port leaves the device (with its label and links).</summary>
        public void RemoveRightPort(NodePort port)
        {
            RemovePort(port, RightPorts);
        }

        #region Netlist Generation
        /// <summary>The card name written into the netlist; a device whose firmware knows a card by
        /// another name changes it here.</summary>
        public virtual string AdjustCardNameForNetlist(string cardName)
        {
            return cardName;
        }

        /// <summary>The number of output pins written for a card; a device that reads a card wider
        /// than it is shown changes it here.</summary>
        public virtual int AdjustOutputPinCountForNetlist(IOCardType cardType, int outputPinCount)
        {
            return outputPinCount;
        }
        #endregion
    }
}
