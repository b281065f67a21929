/*
 * Turns the parameter text of a DSP's audio I/O reply into three fixed-size slot tables: card
 * types for the eight I/O slots, their firmware versions, and card types for the four GPIO slots.
 * The private constructor sizes the tables, so Parse is the only way to get an instance. Parse
 * fills only the entries that the reply names and leaves every other entry at its default value. A
 * null message, command or parameter string yields an instance whose slots all hold that default.
 */
using System;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// The expansion cards that a DSP reports in its slots (reply to AudioIOInfoReq or
    /// AudioIOFullInfoReq). The reply holds KEY=VALUE pairs separated by ';':
    /// SLOTn=card type (IOCardType number or name), VERSIONn=card firmware version,
    /// GPSLOTn=GPIO card type, n counting from 1. Slots that the reply does not name are empty.
    /// </summary>
    public class ESPAudioIOInfo
    {
        public const int IOSlotCount = 8;
        public const int GPIOSlotCount = 4;

        private ESPAudioIOInfo()
        {
            IOCardTypes = new NetworkNode.IOCardType[IOSlotCount];
            IOCardVersions = new double[IOSlotCount];
            GPIOCardTypes = new NetworkNode.GPIOCardType[GPIOSlotCount];
        }

        public static ESPAudioIOInfo Parse(ActionMessage recvMessage, NetworkNode ownerDSP)
        {
            var info = new ESPAudioIOInfo();
            info.OwnerDSP = ownerDSP;

            if (recvMessage == null || recvMessage.Command == null || recvMessage.Command.Parameters == null)
            {
                return info;
            }

            // Line breaks are removed before splitting, so a reply spread over several lines reads
            // as one list; for example "SLOT1=3;\nSLOT2=5" becomes "SLOT1=3;SLOT2=5".
            string line = recvMessage.Command.Parameters.Replace("\r\n", "").Replace("\n", "");
            foreach (string token in line.Split(';'))
            {
                // A token without exactly one '=' is skipped, such as the empty token after a
                // trailing ';' or a value that itself contains '='.
                string[] parts = token.Split('=');
                if (parts.Length != 2)
                {
                    continue;
                }
                string key = parts[0].Trim().ToUpperInvariant();
                string value = parts[1].Trim();
                int slot;

                // The text after the prefix must parse as a number from 1 to the slot count:
                // "GPSLOT2" writes index 1, while "GPSLOT5" or "SLOT9" is ignored. If a key
                // appears twice, the later value overwrites the earlier one.
                if (key.StartsWith("GPSLOT") && int.TryParse(key.Substring(6), out slot) && slot >= 1 && slot <= GPIOSlotCount)
                {
                    info.GPIOCardTypes[slot - 1] = ParseEnum<NetworkNode.GPIOCardType>(value);
                }
                else if (key.StartsWith("SLOT") && int.TryParse(key.Substring(4), out slot) && slot >= 1 && slot <= IOSlotCount)
                {
                    info.IOCardTypes[slot - 1] = ParseEnum<NetworkNode.IOCardType>(value);
                }
                else if (key.StartsWith("VERSION") && int.TryParse(key.Substring(7), out slot) && slot >= 1 && slot <= IOSlotCount)
                {
                    double version;
                    // Every lowercase 'v' is removed and the number is read with the invariant
                    // culture, so "v1.25" gives 1.25 whatever the machine's decimal separator. A
                    // value that still fails to parse leaves the slot at 0.
                    if (double.TryParse(value.Replace("v", ""), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out version))
                    {
                        info.IOCardVersions[slot - 1] = version;
                    }
                }
            }

            return info;
        }

        /// <summary>
        /// A number or a member name; anything else reads as no card.
        /// </summary>
        private static T ParseEnum<T>(string value) where T : struct
        {
            int number;
            if (int.TryParse(value, out number))
            {
                // Enum.ToObject accepts any number, so a card number that no member defines is
                // still stored as that raw value.
                return (T)Enum.ToObject(typeof(T), number);
            }
            T result;
            // Member names match without regard to case. A failed match returns default(T), the
            // enum value zero.
            return Enum.TryParse(value, true, out result) ? result : default(T);
        }

        public NetworkNode OwnerDSP { get; private set; }

        public NetworkNode.IOCardType[] IOCardTypes { get; private set; }

        public double[] IOCardVersions { get; private set; }

        public NetworkNode.GPIOCardType[] GPIOCardTypes { get; private set; }
    }
}
