/*
 * Holds shared comparer instances and the comparer classes used to sort nodes, devices, speaker
 * entries and diagram objects. Each comparer orders by a numeric key: parsed node IDs, address
 * indexes, speaker type then index, or diagram position. The address, speaker and bounds comparers
 * put null entries after all non-null ones. A single instance of each is kept in the static class
 * so callers pass the same object to every sort instead of making new ones.
 */
using System;
using System.Collections.Generic;
using Norvivex.Creator.Config;
using Norvivex.Creator.Nodes;
using Northwoods.Go;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// Comparators which are used in sorting node list(Nodes.All).
    /// Declared as static, so we can re-use the same instance of the Comparator where needed.
    /// </summary>
    public static class Comparators
    {
        public static AbstractNodeComparator NodeNumber = new AbstractNodeComparator(AbstractNodeComparator.ComparerTypes.Number);
        public static AbstractNodeComparator NodeName = new AbstractNodeComparator(AbstractNodeComparator.ComparerTypes.Name);
        public static TreeNodeInfoComparator NodeText = new TreeNodeInfoComparator(TreeNodeInfoComparator.ComparerTypes.Text);
        public static ESPComparator ESPAddress = new ESPComparator(ESPComparator.ComparerTypes.ADDRESS);
        public static ESPComparator ESPMainESP = new ESPComparator(ESPComparator.ComparerTypes.MAIN_ESP);
        public static DuploComparator DuploAddress = new DuploComparator();
        public static CcxdComparator CcxdAddress = new CcxdComparator();
        public static IONodeComparator IONodeSlotIndex = new IONodeComparator(IONodeComparator.ComparerTypes.SLOT_INDEX);
        public static IONodeComparator IONodePinIndex = new IONodeComparator(IONodeComparator.ComparerTypes.PIN_INDEX);
        public static IONodeComparator IONodePortIndex = new IONodeComparator(IONodeComparator.ComparerTypes.PORT_INDEX);
        public static SpeakerInfoComparator SpeakerInfoComp = new SpeakerInfoComparator();
        public static NodeIdComparator NodeId = new NodeIdComparator();
        public static GoObjectBoundsComparer ObjectBounds = new GoObjectBoundsComparer();
    }

    public class NodeIdComparator : IComparer<AbstractNode>
    {
        public int Compare(AbstractNode x, AbstractNode y)
        {
            int intValue1;
            int intValue2;
            // Both IDs must parse as integers to be ordered numerically, so "12" sorts after "7"
            // (12 - 7 = 5), unlike a string compare; if either fails to parse, 0 is returned and
            // the pair is treated as equal.
            if (int.TryParse(x.NodeID, out intValue1) && int.TryParse(y.NodeID, out intValue2))
                return intValue1 - (intValue2);
            return 0;
        }
    }

    /// <summary>
    /// Compares two DUPLO nodes by their address index.
    /// </summary>
    public class DuploComparator : IComparer<Duplo>
    {
        /// <summary>
        /// This overload is not part of IComparer&lt;Duplo&gt;; an argument that is not a Duplo
        /// becomes null through the cast and so sorts last.
        /// </summary>
        public int Compare(object obj1, object obj2)
        {
            return Compare(obj1 as Duplo, obj2 as Duplo);
        }

        public static int CompareAddress(Duplo duplo1, Duplo duplo2)
        {
            // The difference of the two indexes gives the sign: indexes 3 and 5 give -2, so the
            // first node sorts earlier.
            return duplo1.AddressIndex - (duplo2.AddressIndex);
        }

        public int Compare(Duplo duplo1, Duplo duplo2)
        {
            if (duplo1 == null && duplo2 == null) return 0;
            // A null node sorts after any non-null node, so nulls collect at the end of a sorted
            // list.
            if (duplo1 == null) return 1;
            if (duplo2 == null) return -1;
            return CompareAddress(duplo1, duplo2);
        }
    }

    /// <summary>
    /// Compares two CCXD nodes by their address index.
    /// </summary>
    public class CcxdComparator : IComparer<Ccxd>
    {
        public int Compare(object obj1, object obj2)
        {
            // As with Duplo, a non-Ccxd argument becomes null and sorts after the real nodes.
            return Compare(obj1 as Ccxd, obj2 as Ccxd);
        }

        public static int CompareAddress(Ccxd ccxd1, Ccxd ccxd2)
        {
            return ccxd1.AddressIndex - (ccxd2.AddressIndex);
        }

        public int Compare(Ccxd ccxd1, Ccxd ccxd2)
        {
            if (ccxd1 == null && ccxd2 == null) return 0;
            if (ccxd1 == null) return 1;
            if (ccxd2 == null) return -1;
            return CompareAddress(ccxd1, ccxd2);
        }
    }

    public class SpeakerInfoComparator : IComparer<SpeakerInfo>
    {
        public int Compare(SpeakerInfo info1, SpeakerInfo info2)
        {
            if (info1 == null && info2 == null) return 0;
            if (info1 == null) return 1;
            if (info2 == null) return -1;

            // Entries of the same Type are ordered by Index; otherwise the Type alone decides, so
            // all entries of one type stay together.
            if (info1.Type == info2.Type)
            {
                return info1.Index - (info2.Index);
            }

            return info1.Type - (info2.Type);
        }
    }

    public class GoObjectBoundsComparer : IComparer<GoObject>
    {
        public int Compare(GoObject goObj1, GoObject goObj2)
        {
            if (goObj1 == null && goObj2 == null) return 0;
            if (goObj1 == null) return 1;
            if (goObj2 == null) return -1;

            // Objects are ordered left to right by bounds X, and only for equal X top to bottom by
            // Y.
            int val = goObj1.Bounds.X.CompareTo(goObj2.Bounds.X);
            return (val != 0) ? val : goObj1.Bounds.Y.CompareTo(goObj2.Bounds.Y);
        }
    }
}
