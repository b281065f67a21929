/*
 * Builds a table of output configuration types for a DSP node, one entry per slot. The table comes
 * either from a device reply whose parameter text holds semicolon-separated "SLOTn=VALUE"
 * assignments, or from Initialize, which sets all eight entries to Independent. Parse removes line
 * breaks, splits on ';' and then '=', and turns each 1-based slot number into an array index. That
 * index must fit both the owner's IO_SLOT_COUNT and the eight-entry array. Callers read the table
 * through OutputConfigTypes and can overwrite single entries with SetOutputConfigType.
 */
using Norvivex.Creator.Nodes;
using System;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.Net
{
    public class DSPOutputConfigInfo : GonzoConfigInfo
    {
        /// <summary>
        /// A null message or null parameter text still returns an instance with OwnerDSP set. Slots
        /// that the message never names keep the zero default of a fresh enum array rather than the
        /// Independent value that Initialize writes.
        /// </summary>
        public static DSPOutputConfigInfo Parse(ActionMessage recvMessage, Nodes.NetworkNode ownerDSP)
        {
            DSPOutputConfigInfo info = new DSPOutputConfigInfo();
            info.OwnerDSP = ownerDSP;

            if (recvMessage == null)
            {
                return info;
            }

            if (recvMessage.Command == null || recvMessage.Command.Parameters == null)
            {
                return info;
            }

            var outputConfigTypeConverter = new Norvivex.Creator.Converters.OutputConfigTypeConverter(
                typeof(NetworkNode.OutputConfigType));

            string line = recvMessage.Command.Parameters;
            // "\r\n" is removed before "\n" so that both kinds of line ending disappear; a lone
            // "\r" is left in place.
            line = line.Replace("\r\n", "");
            line = line.Replace("\n", "");

            // A trailing ';' gives an empty token. That token, like any token with no '=' or more
            // than one, fails the length-2 check below and is skipped.
            var assignmentTokens = line.Split(';');

            foreach (string tok in assignmentTokens)
            {
                var paramTokens = tok.Split('=');

                if (paramTokens.Length == 2)
                {
                    // The key must be exactly uppercase "SLOT" followed by digits, with no
                    // surrounding spaces. For example, "SLOT3=BRIDGED" passes and gives slot
                    // number 3.
                    if (Regex.IsMatch(paramTokens[0], "^SLOT[0-9]+$"))
                    {
                        int slotNumber;
                        // Parsing fails when the digit run is too large for an int; that
                        // assignment is then skipped.
                        if (!int.TryParse(paramTokens[0].Replace("SLOT", ""), out slotNumber))
                        {
                            continue;
                        }

                        int slotIndex = slotNumber - 1;

                        // Tracing the bounds: SLOT0 gives index -1 and is rejected, SLOT3 gives
                        // index 2, and SLOT9 gives index 8, which the eight-entry array rejects
                        // even if IO_SLOT_COUNT is larger.
                        if (slotIndex >= 0 && slotIndex < ownerDSP.IO_SLOT_COUNT && slotIndex < info.outputConfigTypes.Length)
                        {
                            // Value matching is exact and case-sensitive. Any string not in the
                            // list below still writes Independent into the slot.
                            NetworkNode.OutputConfigType outConfType = NetworkNode.OutputConfigType.Independent;

                            switch (paramTokens[1])
                            {
                                case "INDEPENDENT":
                                    outConfType = NetworkNode.OutputConfigType.Independent;
                                    break;
                                case "BRIDGED":
                                    outConfType = NetworkNode.OutputConfigType.Bridged;
                                    break;
                                case "PARALLEL":
                                    outConfType = NetworkNode.OutputConfigType.Parallel;
                                    break;
                                case "BRIDGED_PARALLEL":
                                    outConfType = NetworkNode.OutputConfigType.Bridged_Parallel;
                                    break;
                                case "INDEPENDENT_70V":
                                    outConfType = NetworkNode.OutputConfigType.Independent_70V;
                                    break;
                                case "INDEPENDENT_100V":
                                    outConfType = NetworkNode.OutputConfigType.Independent_100V;
                                    break;
                                case "BRIDGED_70V":
                                    outConfType = NetworkNode.OutputConfigType.Bridged_70V;
                                    break;
                                case "BRIDGED_100V":
                                    outConfType = NetworkNode.OutputConfigType.Bridged_100V;
                                    break;
                                case "BRIDGED_PARALLEL_70V":
                                    outConfType = NetworkNode.OutputConfigType.Bridged_Parallel_70V;
                                    break;
                                case "BRIDGED_PARALLEL_100V":
                                    outConfType = NetworkNode.OutputConfigType.Bridged_Parallel_100V;
                                    break;
                            }

                            info.outputConfigTypes[slotIndex] = outConfType;
                        }
                    }
                }
            }

            return info;
        }

        /// <summary>
        /// Returns the stored array itself, so writes made through it change this instance.
        /// </summary>
        public NetworkNode.OutputConfigType[] OutputConfigTypes
        {
            get { return this.outputConfigTypes; }
        }

        /// <summary>
        /// There is no bounds check here; an index outside 0 to 7 throws IndexOutOfRangeException.
        /// </summary>
        public void SetOutputConfigType(int index, NetworkNode.OutputConfigType outConfType)
        {
            this.outputConfigTypes[index] = outConfType;
        }

        public static DSPOutputConfigInfo Initialize(NetworkNode ownerDSP)
        {
            DSPOutputConfigInfo info = new DSPOutputConfigInfo() { OwnerDSP = ownerDSP };

            // All eight entries are set, whatever the owner's IO_SLOT_COUNT is.
            for (int i = 0; i < 8; i++)
            {
                info.outputConfigTypes[i] = NetworkNode.OutputConfigType.Independent;
            }

            return info;
        }

        /// <summary>
        /// The array has a fixed length of eight and is created fresh for each instance.
        /// </summary>
        private NetworkNode.OutputConfigType[] outputConfigTypes = new NetworkNode.OutputConfigType[8];
    }
}
