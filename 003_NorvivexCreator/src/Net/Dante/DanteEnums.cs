/*
 * Defines the enums for Dante device state and a catalogue of carrier cards, where each
 * CarrierCard member carries attributes that are read by reflection at run time. CarrierCardHelper
 * maps an integer type number to a card through TypeNumberAttribute, then reads that card's
 * PortLabelsAttribute entries to find which sides have ports and what each channel is labelled.
 * GetPortAligns and GetPortLabels both resolve the card through FindByTypeNumber, so a number that
 * no card carries falls back to Unknown, which has no port labels. Every helper call scans all
 * enum members with reflection; nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// Holds no state of its own and serves only as a container for the nested enums and the helper
    /// class.
    /// </summary>
    public class DanteEnums
    {
        /// <summary>
        /// The integer values are ordinal codes, not durations; the trailing comments give the
        /// latency each code stands for.
        /// </summary>
        public enum DeviceLatency
        {
            Undefined = 0,
            Quarter = 1, // 0.25ms
            Half = 2, // 0.5ms
            One = 3, // 1ms
            Two = 4, // 2ms
            Five = 5,
        }
        /// <summary>
        /// The underlying values are codes, so (int)SampleRate48000 is 2, not 48000.
        /// </summary>
        public enum SampleRate
        {
            Undefined = 0,
            SampleRate44100 = 1,
            SampleRate48000 = 2,
        }

        public enum ClockStatusType
        {
            Master = 0,
            Slave = 1,
            Disabled = 2,
        }

        public enum DanteStatusType
        {
            None = 0,
            Unresolved = 1,
            InProgress = 2,
            Connected = 3,
            Error = 4,
        }

        /// <summary>
        /// Unknown = 0 is the default value of a CarrierCard field and the result FindByTypeNumber
        /// gives when nothing matches. Type numbers come from TypeNumberAttribute and differ from
        /// the enum values: WP22B_D is 4 as an enum but has type number 0.
        /// </summary>
        public enum CarrierCard
        {
            Unknown = 0,

            /// <summary>
            /// DNC_E, DNC_P, DNC_R and DNC_I carry no TypeNumber. FindByTypeNumber therefore never
            /// returns them for a non-negative number, and GetAllTypeNumbers leaves them out.
            /// </summary>
            [Norvivex.Creator.Net.Dante.IsNorvivexDevice]
            [SerializationTag("DNC-E")]
            DNC_E = 1,

            [Norvivex.Creator.Net.Dante.IsNorvivexDevice]
            [SerializationTag("DNC-P")]
            DNC_P = 2,

            [Norvivex.Creator.Net.Dante.IsNorvivexDevice]
            [SerializationTag("DNC-R")]
            [SerializationTag("DNC-R32")]
            DNC_R = 3,


            /// <summary>
            /// Each label string is split on '|' with its spaces kept, so "1 |2 " yields the labels
            /// "1 " and "2 ", giving a channel count of 2 on each side.
            /// </summary>
            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "1 |2 ")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, "1 |2 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("WP22B-D")]
            [TypeNumber(0)]
            WP22B_D = 4,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "1 |2 ")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, "1 |2 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("WP22BU-D")]
            [TypeNumber(1)]
            WP22BU_D = 5,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "1 |2 ")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, "1 |2 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EP22-D")]
            [TypeNumber(2)]
            EP22_D = 6,

            /// <summary>
            /// Only a LEFT entry is present, so GetPortAligns yields just LEFT. A RIGHT lookup
            /// through GetPortLabels returns no labels and a channel count of 0.
            /// </summary>
            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "1 |2 |3 |4 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EP40-D")]
            [TypeNumber(3)]
            EP40_D = 7,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.DanteMic")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Mic ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("ATND971")]
            [TypeNumber(4)]
            ATND971 = 8,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.DanteMic")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Mic ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("ATND8677")]
            [TypeNumber(5)]
            ATND8677 = 9,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Mic 1 |Mic 2 |Mic 3 |Mic 4 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EP40G-D")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EX-4ML")]
            [TypeNumber(6)]
            EP40G_D = 10,

            /// <summary>
            /// RIGHT splits into four labels, "unused" and " USB R" among them. All four count
            /// toward channelCount, whatever their text.
            /// </summary>
            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Hset R |Hset L |USB L |USB R ")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, "Hset Mic |unused|USB L | USB R ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EPUH-D")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EX-UH")]
            [TypeNumber(7)]
            EPUH_D = 11,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Mic 1 |Mic 2 |Mic 3 |Mic 4 |Mic 5 |Mic 6 |Mic 7 |Mic 8 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EP80G-D")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EX-8ML")]
            [TypeNumber(8)]
            EP80G_D = 12,

            [Norvivex.Creator.Net.Dante.IsNorvivexDevice]
            [Norvivex.Creator.Net.Dante.SerializationTag("Inferno")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EX-1280C")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EX-1280")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EX-12AEC")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EX-440C")]
            DNC_I = 13,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.ShureMic")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Lobe 1 |Lobe 2 |Lobe 3 |Lobe 4 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("MXA310")]
            [TypeNumber(9)]
            MXA310 = 14,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.ShureMic")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Lobe 1 |Lobe 2 |Lobe 3 |Lobe 4 |Lobe 5 |Lobe 6 |Lobe 7 |Lobe 8 |Automix ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("MXA910")]
            [TypeNumber(10)]
            MXA910 = 15,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.DanteMic")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Mic ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("ATND8734")]
            [TypeNumber(11)]
            ATND8734 = 16,

            /// <summary>
            /// Only RIGHT labels are present, the mirror of EP40_D, so a LEFT lookup gives an empty
            /// array and a count of 0.
            /// </summary>
            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.BMW")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, "1 |2 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("BMW")]
            [Norvivex.Creator.Net.Dante.SerializationTag("MSA12X")]
            [TypeNumber(12)]
            MSA12X = 17,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.ShureMXWAPT")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Mic 1 |Mic 2 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("MXWAPT2")]
            [TypeNumber(13)]
            MXWAPT2 = 18,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.ShureMXWAPT")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Mic 1 |Mic 2 |Mic 3 |Mic 4 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("MXWAPT4")]
            [TypeNumber(14)]
            MXWAPT4 = 19,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.ShureMXWAPT")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Mic 1 |Mic 2 |Mic 3 |Mic 4 |Mic 5 |Mic 6 |Mic 7 |Mic 8 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("MXWAPT8")]
            [TypeNumber(15)]
            MXWAPT8 = 20,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.ShureULXD4")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Mic 1 |Mic 2 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("ULXD4D")]
            [TypeNumber(16)]
            ULXD4D = 21,

            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.ShureULXD4")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, "Mic 1 |Mic 2 |Mic 3 |Mic 4 ")]
            [Norvivex.Creator.Net.Dante.SerializationTag("ULXD4Q")]
            [TypeNumber(17)]
            ULXD4Q = 22,

            /// <summary>
            /// Here the spaces lead rather than trail, giving " USB L" and " USB R". Labels are
            /// returned exactly as split, with no trimming.
            /// </summary>
            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.AVTransceiver")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, " USB L| USB R")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, " USB L| USB R")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EXUC-D")]
            [Norvivex.Creator.Net.Dante.SerializationTag("EX-UC")]
            [Norvivex.Creator.Net.Dante.SerializationTag("Langdon_Encoder")]
            [TypeNumber(18)]
            EXUC_D = 23,

            /// <summary>
            /// Type number 20 follows 18 on EXUC_D. No member carries 19, so FindByTypeNumber(19,
            /// ...) returns false and sets the output to Unknown.
            /// </summary>
            [Norvivex.Creator.Net.Dante.IsNorvivexEndpoint]
            [Norvivex.Creator.Net.Dante.IsDanteEndpoint]
            [Norvivex.Creator.Net.Dante.EndpointBinding("Norvivex.Creator.Nodes.SennTCC2")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, " Mic")]
            [Norvivex.Creator.Net.Dante.PortLabels(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, " AEC Ref")]
            [Norvivex.Creator.Net.Dante.SerializationTag("Sennheiser TCC2")]
            [Norvivex.Creator.Net.Dante.SerializationTag("TCC2")]
            [TypeNumber(20)]
            SennTCC2 = 24,
       
        }

        /// <summary>
        /// Translates between the integer type numbers and CarrierCard members, and exposes each
        /// card's port metadata by type number.
        /// </summary>
        public static class CarrierCardHelper
        {
            /// <summary>
            /// Compares each member's TypeNumber against the argument, using -1 to stand for a
            /// member with no attribute. The output is the first match in Enum.GetValues order,
            /// which is ascending by underlying value, or Unknown when nothing matches. Because -1
            /// is the fallback, a typeNumber of -1 matches every untagged member and returns true
            /// with Unknown.
            /// </summary>
            public static bool FindByTypeNumber(int typeNumber, out CarrierCard output)
            {
                var items = System.Enum.GetValues(typeof(CarrierCard))
                    .OfType<CarrierCard>()
                    .Where(x => TypeNumberAttribute.Get(x, -1) == typeNumber);

                // The Where query is lazy, so each Count and First call re-runs the reflection
                // scan over all members.
                output = items.Count() > 0 ? items.First() : CarrierCard.Unknown;

                return items.Count() > 0;
            }

            /// <summary>
            /// Yields the type numbers of the tagged members in ascending enum-value order: 0
            /// through 18, then 20. Untagged members map to -1 and are filtered out. The sequence
            /// is re-evaluated on each enumeration.
            /// </summary>
            public static IEnumerable<int> GetAllTypeNumbers()
            {
                return System.Enum.GetValues(typeof(CarrierCard))
                    .OfType<CarrierCard>()
                    .Select(x => TypeNumberAttribute.Get(x, -1))
                    .Where(x => -1 != x);
            }

            /// <summary>
            /// Returns the sides that have a PortLabels entry for the card with this type number.
            /// For example, 3 resolves to EP40_D and yields LEFT only. A number that matches no
            /// card yields the shared empty array.
            /// </summary>
            public static IEnumerable<PortAlign> GetPortAligns(int typeNumber)
            {
                CarrierCard target;
                if (!CarrierCardHelper.FindByTypeNumber(typeNumber, out target))
                {
                    return PortLabelsAttribute.EmptyPortAligns;
                }

                return PortLabelsAttribute.GetPortAligns(target);
            }

            /// <summary>
            /// Unlike GetPortAligns, this method does not check whether FindByTypeNumber succeeded.
            /// On a miss, target stays Unknown, which has no PortLabels, so labels is the empty
            /// array and channelCount is 0. As a worked case, type number 10 resolves to MXA910,
            /// and LEFT gives nine labels with a channelCount of 9.
            /// </summary>
            public static void GetPortLabels(int typeNumber, PortAlign portAlign, out int channelCount, out string[] labels)
            {
                CarrierCard target;
                CarrierCardHelper.FindByTypeNumber(typeNumber, out target);

                labels = PortLabelsAttribute.Get(target, portAlign);
                channelCount = labels.Length;
            }
        }
    }
}
