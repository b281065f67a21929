using System.Linq;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Shared {
    /// <summary>
    /// Which card types carry AmpLink and ESPLink audio: the ADAT (ESPLink) outputs and the
    /// AmpLink output of a processor, the ADAT inputs and the AmpLink input of an amplifier.
    /// </summary>
    public static class PortHelper {
        private static readonly NetworkNode.IOCardType[] AmplinkCardTypesOut = {
            NetworkNode.IOCardType.OUT8_ADAT,
            NetworkNode.IOCardType.OUT4_ADAT,
            NetworkNode.IOCardType.AMPLINK_64,
        };

        private static readonly NetworkNode.IOCardType[] AmplinkCardTypesIn = {
            NetworkNode.IOCardType.IN8_ADAT,
            NetworkNode.IOCardType.IN4_ADAT,
            NetworkNode.IOCardType.PMAMPLINK,
        };

        public static NetworkNode.IOCardType[] GetAmplinkCardTypesOut() {
            return (NetworkNode.IOCardType[])AmplinkCardTypesOut.Clone();
        }

        public static bool IsAmplinkADATCardOut(this NetworkNode.IOCardType cardType) {
            return AmplinkCardTypesOut.Contains(cardType);
        }

        public static bool IsAmplinkADATCardIn(this NetworkNode.IOCardType cardType) {
            return AmplinkCardTypesIn.Contains(cardType);
        }

        /// <summary>Whether the card type is one of the ESPLink family (its IsESPLink attribute).</summary>
        public static bool IsESPLinkCard(NetworkNode.IOCardType cardType) {
            return System.Enum.IsDefined(typeof(NetworkNode.IOCardType), cardType) && EnumHelper.HasAttr<IsESPLinkAttribute>(cardType);
        }

        /// <summary>Whether the block is on an AmpLink output whose channels its processor sets (variable streams).</summary>
        public static bool IsVariableAmpLink(IONode node) {
            return node != null && node.OwnerDSP != null
                && ExpansionCardFactory.Instance.IsVariableAmpLink(node.IoCardType, node.OwnerDSP);
        }
    }
}
