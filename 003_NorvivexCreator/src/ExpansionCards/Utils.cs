namespace Norvivex.Creator.ExpansionCards
{
    public class Utils
    {
        /// <summary>
        /// Returns the number of expansion slots based on the platform/model type.
        /// </summary>
        /// <param name="ownerDSP">The hardware platform.</param>
        /// <returns></returns>
        public static int GetNumberOfSlots(Nodes.NetworkNode ownerDSP)
        {
            // Any node that is neither Inferno nor Redline, including non-ESP nodes, gets 8 slots.
            if(ownerDSP.IsInferno())
            {
                return 12;
            }
            else if(ownerDSP.IsRedline())
            {
                return 9;
            }
            else
            {
                return 8;
            }
        }

        /// <summary>
        /// The limits here must stay equal to the counts in GetNumberOfSlots, since each platform's
        /// threshold is repeated as a literal rather than read from there.
        /// </summary>
        public static bool IsUsedSlotsNumberAboveLimit(Nodes.NetworkNode esp)
        {
            if(esp.IsInferno())
            {
                // Reaching exactly the slot count is allowed; only a count greater than it is over
                // the limit.
                return esp.RoutingSlotsUsed > 12;
            }
            else if(esp.IsRedline())
            {
                return esp.RoutingSlotsUsed > 9;
            }
            else
            {
                return esp.RoutingSlotsUsed > 8;
            }
        }

        public static bool IsLegacyEsp(Nodes.NetworkNode ownerDSP)
        {
            // A node that is not an ESP returns false, so it never counts as legacy.
            Nodes.ESP esp = ownerDSP as Nodes.ESP;
            return esp != null && !esp.IsRedline() && !esp.IsInferno();
        }

        public static bool IsRedlineOrInferno(Nodes.NetworkNode ownerDSP)
        {
            Nodes.ESP dsp = ownerDSP as Nodes.ESP;
            return dsp != null && (dsp.IsRedline() || dsp.IsInferno());
        }
    }

    /// <summary>
    /// From the diagram. The Meter is listed per slot, the offsets for one direction don't have
    /// to match the offsets for the other direction, but in this case they do because the Add Card
    /// processing always uses the same numbers.
    /// </summary>
    public class MeterOffsetInfo
    {
        public int SlotIndex { get; set; }

        public int InOffset { get; set; }
        public int InBytes { get; set; }

        public int OutOffset { get; set; }
        public int OutBytes { get; set; }

        public int InChannels { get; set; }
        public int InStreams { get; set; }
        public int OutChannels { get; set; }
        public int OutStreams { get; set; }

        /// <summary>
        /// Values are read by position, so callers must pass them in property order starting with
        /// SlotIndex; fewer than eight values throws IndexOutOfRangeException.
        /// </summary>
        public MeterOffsetInfo(params int[] parms)
        {
            SlotIndex  = parms[0];

            InOffset   = parms[1];
            InBytes    = parms[2];
            OutOffset  = parms[3];
            OutBytes   = parms[4];
            InChannels = parms[5];
            InStreams  = parms[6];
            OutChannels= parms[7];
            OutStreams = parms.Length > 8 ? parms[8] : parms[6];
        }
    }
}
