/*
 * Four comparers that sort tree nodes, network devices, IO blocks and library entries for display.
 * Each implements both the generic and the non-generic IComparer, and the non-generic Compare only
 * casts its arguments and calls the typed one. The sort mode is fixed at construction, and every
 * typed Compare picks its key from that mode. The comparers hold no other state, so one instance
 * can serve any number of sorts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Config
{
    /// <summary>
    /// Orders nodes by number (the node ID read as a number, so "10" follows "9") or by label.
    /// </summary>
    public class AbstractNodeComparator : IComparer<AbstractNode>, IComparer
    {
        public enum ComparerTypes
        {
            Number,
            Name
        }

        private readonly ComparerTypes type;

        public AbstractNodeComparator(ComparerTypes type)
        {
            this.type = type;
        }

        public int Compare(AbstractNode x, AbstractNode y)
        {
            if (type == ComparerTypes.Name)
            {
                return string.Compare(x.LabelString, y.LabelString, StringComparison.OrdinalIgnoreCase);
            }
            // Number mode: an ID that is not a whole number maps to long.MaxValue, so "A1" sorts
            // after "12", and two such nodes compare as equal.
            return NumberOf(x).CompareTo(NumberOf(y));
        }

        int IComparer.Compare(object x, object y)
        {
            // A cast like this throws InvalidCastException when an argument is not an
            // AbstractNode; the other non-generic overloads below behave the same way.
            return Compare((AbstractNode)x, (AbstractNode)y);
        }

        private static long NumberOf(AbstractNode node)
        {
            long number;
            return long.TryParse(node.NodeID, out number) ? number : long.MaxValue;
        }
    }

    /// <summary>
    /// Orders devices by IP address, compared part by part ("192.168.0.9" before
    /// "192.168.0.10"); MAIN_ESP puts the main device first.
    /// </summary>
    public class ESPComparator : IComparer<NetworkNode>, IComparer
    {
        public enum ComparerTypes
        {
            ADDRESS,
            MAIN_ESP
        }

        private readonly ComparerTypes type;

        public ESPComparator(ComparerTypes type)
        {
            this.type = type;
        }

        public int Compare(NetworkNode x, NetworkNode y)
        {
            // The main device goes first only when exactly one of the two is main; when both or
            // neither are, the address decides.
            if (type == ComparerTypes.MAIN_ESP && x.IsMainESP != y.IsMainESP)
            {
                return x.IsMainESP ? -1 : 1;
            }
            long[] a = AddressParts(x.IPAddress), b = AddressParts(y.IPAddress);
            for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }
            // When all shared parts are equal, the shorter address comes first: "10.0" sorts
            // before "10.0.1".
            return a.Length.CompareTo(b.Length);
        }

        int IComparer.Compare(object x, object y)
        {
            return Compare((NetworkNode)x, (NetworkNode)y);
        }

        private static long[] AddressParts(string address)
        {
            // A part that does not parse becomes -1, and a null address is handled the same way,
            // so such parts sort before any numeric part.
            return (address ?? string.Empty).Split('.').Select(part => { long value; return long.TryParse(part, out value) ? value : -1; }).ToArray();
        }
    }

    /// <summary>
    /// Orders the IO blocks of a device by card slot, by pin within the card, or by port.
    /// </summary>
    public class IONodeComparator : IComparer<IONode>, IComparer
    {
        public enum ComparerTypes
        {
            SLOT_INDEX,
            PIN_INDEX,
            PORT_INDEX
        }

        private readonly ComparerTypes type;

        public IONodeComparator(ComparerTypes type)
        {
            this.type = type;
        }

        public int Compare(IONode x, IONode y)
        {
            switch (type)
            {
                case ComparerTypes.SLOT_INDEX:
                    return x.SlotIndex.CompareTo(y.SlotIndex);
                case ComparerTypes.PIN_INDEX:
                    return x.PinIndex.CompareTo(y.PinIndex);
                // PORT_INDEX falls to this default branch.
                default:
                    return x.PortIndex.CompareTo(y.PortIndex);
            }
        }

        int IComparer.Compare(object x, object y)
        {
            return Compare((IONode)x, (IONode)y);
        }
    }

    /// <summary>
    /// Orders library tree entries by their text.
    /// </summary>
    public class TreeNodeInfoComparator : IComparer<TreeNodeInfo>, IComparer
    {
        public enum ComparerTypes
        {
            Text
        }

        public TreeNodeInfoComparator(ComparerTypes type)
        {
        }

        public int Compare(TreeNodeInfo x, TreeNodeInfo y)
        {
            // The comparison uses the current culture and ignores case, so the order can differ
            // from one UI language to another.
            return string.Compare(x.Text, y.Text, StringComparison.CurrentCultureIgnoreCase);
        }

        int IComparer.Compare(object x, object y)
        {
            return Compare((TreeNodeInfo)x, (TreeNodeInfo)y);
        }
    }
}
