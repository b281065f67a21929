using System.Globalization;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// A device's answer to CheckCompatibilityReq ("CREATOR=x.xxx;"). The reply holds KEY=VALUE
    /// pairs separated by ';': RESULT (MATCHED or UNMATCHED, or 0/1), ESP_VERSION (the device's
    /// version), MIN_ESP_VERSION (overrides the device node's minimum), NETWORK_TYPE (DHCP or
    /// Fixed_IP), EQ_PRESET_VERSION and FRONT_PANEL_ETHERNET (TRUE/FALSE).
    /// </summary>
    public class ESPCompatibilityInfo
    {
        public enum ResultValues
        {
            MATCHED = 0,
            UNMATCHED = 1,
        }

        /// <summary>
        /// Info made locally, for devices that are not asked: result (0 = matched), the device,
        /// the designer's (or highest compatible) version and the device's version.
        /// </summary>
        public ESPCompatibilityInfo(int result, VersionedNetworkDevice ownerDSP, double creatorVersion, double espVersion)
        {
            Result = (ResultValues)result;
            OwnerDSP = ownerDSP;
            CreatorVersion = creatorVersion;
            ESPVersion = espVersion;
            MinRequiredESPVersion = ownerDSP == null ? 0 : ownerDSP.MinRequiredESPVersion;
            NetworkType = NetworkTypeType.Fixed_IP;
        }

        public static ESPCompatibilityInfo Parse(ActionMessage recvMessage, VersionedNetworkDevice ownerDSP)
        {
            var info = new ESPCompatibilityInfo((int)ResultValues.UNMATCHED, ownerDSP,
                General.IDEForm.Instance.ProjectConfiguration.ApplicationInfo.Version, 0);

            if (recvMessage == null || recvMessage.Command == null || recvMessage.Command.Parameters == null)
            {
                return info;
            }

            foreach (string token in recvMessage.Command.Parameters.Replace("\r\n", "").Replace("\n", "").Split(';'))
            {
                string[] parts = token.Split('=');
                if (parts.Length != 2)
                {
                    continue;
                }
                string value = parts[1].Trim();
                switch (parts[0].Trim().ToUpperInvariant())
                {
                    case "RESULT":
                        info.Result = (value == "0" || value.ToUpperInvariant() == "MATCHED") ? ResultValues.MATCHED : ResultValues.UNMATCHED;
                        break;
                    case "ESP_VERSION":
                        info.ESPVersion = ParseVersion(value, info.ESPVersion);
                        break;
                    case "MIN_ESP_VERSION":
                        info.MinRequiredESPVersion = ParseVersion(value, info.MinRequiredESPVersion);
                        break;
                    case "NETWORK_TYPE":
                        if (value == "DHCP") info.NetworkType = NetworkTypeType.DHCP;
                        else if (value == "Fixed_IP") info.NetworkType = NetworkTypeType.Fixed_IP;
                        break;
                    case "EQ_PRESET_VERSION":
                        info.EqPresetVersion = ParseVersion(value, info.EqPresetVersion);
                        break;
                    case "FRONT_PANEL_ETHERNET":
                        info.FrontPanelEthernetEnabled = value.ToUpperInvariant() == "TRUE";
                        break;
                }
            }

            return info;
        }

        private static double ParseVersion(string value, double fallback)
        {
            double version;
            return double.TryParse(value.Replace("v", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out version) ? version : fallback;
        }

        public VersionedNetworkDevice OwnerDSP { get; private set; }

        public ResultValues Result { get; private set; }

        public double CreatorVersion { get; private set; }

        public double ESPVersion { get; private set; }

        public double MinRequiredESPVersion { get; private set; }

        public NetworkTypeType NetworkType { get; private set; }

        public double EqPresetVersion { get; private set; }

        public bool FrontPanelEthernetEnabled { get; private set; }
    }
}
