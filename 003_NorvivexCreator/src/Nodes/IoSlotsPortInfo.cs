/*
 * Works out how many ports each I/O card slot shows on its LEFT and RIGHT sides, one side per
 * entry. PortCountInfo maps a card type and side to a port count. IoSlotsPortInfo collects those
 * entries in the order they are added. It also zeroes one of each pair of back-to-back
 * IN4OUT4-style cards. Because of that pairing rule, the order of AddPortCountInfo calls changes
 * the result.
 */
using System.Collections.Generic;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes
{
    public class IoSlotsPortInfo
    {
        /// <summary>
        /// Entries are kept in call order, since the pairing rule changes the count of the most
        /// recently added entry.
        /// </summary>
        private readonly List<PortCountInfo> portCountInfoList = new List<PortCountInfo>();

        /// <summary>
        /// Counts IN4OUT4 or IN4OUT4_NEW cards added one after another. Any other card type resets
        /// it, and so does completing a pair.
        /// </summary>
        private int fourByfourCounter;

        /// <summary>
        /// Builds the entry from the type table, then applies the pairing rule before storing it.
        /// For example, adding IN4OUT4 LEFT twice stores 4 and then 0. Adding IN4OUT4 RIGHT twice
        /// zeroes the first stored entry, and the second keeps 4. A third consecutive 4x4 card
        /// starts a new pair with the counter at 1, so it keeps its count.
        /// </summary>
        public void AddPortCountInfo(NetworkNode.IOCardType type, PortAlign align)
        {
            var portCountInfo = new PortCountInfo(type, align);

            if (type == NetworkNode.IOCardType.IN4OUT4 || type == NetworkNode.IOCardType.IN4OUT4_NEW)
            {
                fourByfourCounter++;

                // The second card of a pair triggers the rule. On LEFT the new entry loses its
                // ports; otherwise the previous list entry loses them. The counter is reset to 0
                // in both cases.
                if (fourByfourCounter > 1)
                {
                    if (align == PortAlign.LEFT)
                    {
                        portCountInfo.PortCount = 0;
                    }
                    else
                    {
                        // Safe to index because the first card of the pair was already added, so
                        // the list has at least one entry.
                        portCountInfoList[portCountInfoList.Count - 1].PortCount = 0;
                    }
                    fourByfourCounter = 0;
                }
            }
            else
            {
                fourByfourCounter = 0;
            }

            portCountInfoList.Add(portCountInfo);
        }


        /// <summary>
        /// Each call returns a new array. The elements are the same PortCountInfo objects, so a
        /// change to PortCount through the array changes the stored entry.
        /// </summary>
        public PortCountInfo[] PortCountInfoList { get { return portCountInfoList.ToArray(); } }
    }

    /// <summary>
    /// One slot side's port count. PortCount stays 0 for any card type the switch does not list,
    /// and for any align value other than LEFT or RIGHT.
    /// </summary>
    public class PortCountInfo
    {
        public PortCountInfo(NetworkNode.IOCardType type, PortAlign align)
        {
            PortCount = 0;
            Type = type;
            Align = align;

            // For the networked cards, the first number in the type name is the LEFT count and the
            // second is the RIGHT count. For example, COBRANET16_8 gives 16 on LEFT, and DANTE0_16
            // gives 0 on LEFT.
            if (align == PortAlign.LEFT)
            {
                switch (type)
                {
                    case NetworkNode.IOCardType.STD4INS2:
                    case NetworkNode.IOCardType.IN4:
                    case NetworkNode.IOCardType.IN4_STD:
                    case NetworkNode.IOCardType.IN4_ADAT:
                        PortCount = 4;
                        break;

                    // Output-only cards have no LEFT ports, so they leave the default 0.
                    case NetworkNode.IOCardType.STD4OUTS2:
                    case NetworkNode.IOCardType.OUT4:
                    case NetworkNode.IOCardType.OUT4_STD:
                    case NetworkNode.IOCardType.OUT4_ADAT:
                        break;


                    case NetworkNode.IOCardType.IN4OUT4:
                    case NetworkNode.IOCardType.IN4OUT4_NEW:
                        PortCount = 4;
                        break;

                    case NetworkNode.IOCardType.IN8:
                    case NetworkNode.IOCardType.SURROUND:
                    case NetworkNode.IOCardType.IN8_ADAT:
                        PortCount = 8;
                        break;

                    case NetworkNode.IOCardType.OUT8:
                    case NetworkNode.IOCardType.OUT8_ADAT:
                        break;

                    case NetworkNode.IOCardType.DANTE_MODULE:
                        PortCount = 16;
                        break;

                    case NetworkNode.IOCardType.PMESPLINK:
                    case NetworkNode.IOCardType.PMCOBRANET:
                    case NetworkNode.IOCardType.AES3:
                        PortCount = 8;
                        break;

                    case NetworkNode.IOCardType.PMAMPLINK:
                        PortCount = 8;
                        break;

                    case NetworkNode.IOCardType.COBRANET16_16:
                    case NetworkNode.IOCardType.COBRANET16_8:
                    case NetworkNode.IOCardType.COBRANET16_0:
                        PortCount = 16;
                        break;

                    case NetworkNode.IOCardType.COBRANET8_16:
                    case NetworkNode.IOCardType.COBRANET8_8:
                    case NetworkNode.IOCardType.COBRANET8_0:
                        PortCount = 8;
                        break;

                    // Written out explicitly even though 0 is already the default, so the
                    // zero-left variants sit beside their siblings.
                    case NetworkNode.IOCardType.COBRANET0_16:
                    case NetworkNode.IOCardType.COBRANET0_8:
                        PortCount = 0;
                        break;

                    case NetworkNode.IOCardType.DANTE16_16:
                    case NetworkNode.IOCardType.DANTE16_0:
                        PortCount = 16;
                        break;

                    case NetworkNode.IOCardType.DANTE64_64:
                        PortCount = 64;
                        break;

                    case NetworkNode.IOCardType.DANTE32_32:
                        PortCount = 32;
                        break;

                    case NetworkNode.IOCardType.DANTE8_8:
                    case NetworkNode.IOCardType.DANTE8_0:
                        PortCount = 8;
                        break;

                    case NetworkNode.IOCardType.DANTE0_16:
                    case NetworkNode.IOCardType.DANTE0_8:
                        PortCount = 0;
                        break;

                    default:
                        // For now, ignore other cards.
                        break;
                }
            }
            else if (align == PortAlign.RIGHT)
            {
                // This switch mirrors the LEFT table. Input-only cards get 0, output cards get
                // their size, and the second number in a networked type name gives the count. For
                // example, COBRANET16_8 gives 8 here.
                switch (type)
                {
                    case NetworkNode.IOCardType.STD4INS2:
                    case NetworkNode.IOCardType.IN4:
                    case NetworkNode.IOCardType.IN4_STD:
                    case NetworkNode.IOCardType.IN4_ADAT:
                        break;


                    case NetworkNode.IOCardType.STD4OUTS2:
                    case NetworkNode.IOCardType.OUT4:
                    case NetworkNode.IOCardType.OUT4_STD:
                    case NetworkNode.IOCardType.OUT4_ADAT:
                        PortCount = 4;
                        break;

                    case NetworkNode.IOCardType.IN4OUT4:
                    case NetworkNode.IOCardType.IN4OUT4_NEW:
                        PortCount = 4;
                        break;


                    case NetworkNode.IOCardType.IN8:
                    case NetworkNode.IOCardType.SURROUND:
                    case NetworkNode.IOCardType.IN8_ADAT:
                        break;

                    case NetworkNode.IOCardType.OUT8:
                    case NetworkNode.IOCardType.OUT8_ADAT:
                        PortCount = 8;
                        break;

                    case NetworkNode.IOCardType.COBRANET16_16:
                    case NetworkNode.IOCardType.COBRANET8_16:
                    case NetworkNode.IOCardType.COBRANET0_16:
                        PortCount = 16;
                        break;

                    case NetworkNode.IOCardType.COBRANET16_8:
                    case NetworkNode.IOCardType.COBRANET8_8:
                    case NetworkNode.IOCardType.COBRANET0_8:
                        PortCount = 8;
                        break;

                    case NetworkNode.IOCardType.COBRANET16_0:
                    case NetworkNode.IOCardType.COBRANET8_0:
                        PortCount = 0;
                        break;

                    case NetworkNode.IOCardType.DANTE16_16:
                    case NetworkNode.IOCardType.DANTE0_16:
                        PortCount = 16;
                        break;

                    case NetworkNode.IOCardType.DANTE64_64:
                        PortCount = 64;
                        break;

                    case NetworkNode.IOCardType.DANTE32_32:
                        PortCount = 32;
                        break;

                    case NetworkNode.IOCardType.DANTE8_8:
                    case NetworkNode.IOCardType.DANTE0_8:
                        PortCount = 8;
                        break;

                    case NetworkNode.IOCardType.DANTE16_0:
                    case NetworkNode.IOCardType.DANTE8_0:
                        PortCount = 0;
                        break;

                    case NetworkNode.IOCardType.PMESPLINK:
                        PortCount = 0;
                        break;

                    case NetworkNode.IOCardType.PMAMPLINK:
                        PortCount = 0;
                        break;

                    case NetworkNode.IOCardType.AES3:
                        PortCount = 0;
                        break;

                    // PMCOBRANET and DANTE_MODULE show a single RIGHT port, even though they have
                    // 8 and 16 on the LEFT.
                    case NetworkNode.IOCardType.PMCOBRANET:
                        PortCount = 1;
                        break;

                    case NetworkNode.IOCardType.DANTE_MODULE:
                        PortCount = 1;
                        break;

                    default:
                        // For now, ignore other cards.
                        break;
                }
            }

        }

        public NetworkNode.IOCardType Type { get; private set; }

        public PortAlign Align { get; private set; }

        /// <summary>
        /// Publicly settable so that IoSlotsPortInfo can zero a count after the entry is built.
        /// </summary>
        public int PortCount { get; set; }
    }
}
