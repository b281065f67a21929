/*
 * Holds one device's network settings as eight strings and converts them to and from XML. Parse
 * reads named child elements of a node and passes their text to the constructor, and writeToFile
 * writes the same element names inside a DeviceNetworkSettings element. Output from writeToFile
 * can therefore be read back by Parse with the same values.
 */
using System.Xml;

namespace Norvivex.Creator.Net
{
    class DeviceNetworkSettings {
        public string timeStamp;
        public string deviceLabel;
        public string deviceType;
        public string macAddress;
        public string ipAddress;
        public string gatewayAddress;
        public string subnetMask;
        public string nicName;

        /// <summary>
        /// The parameter order puts subnetMask before gatewayAddress, which differs from the field
        /// order, so callers must pass the mask as the sixth argument.
        /// </summary>
        public DeviceNetworkSettings(string timeStamp, string deviceLabel, string deviceType, string macAddress, string ipAddress, string subnetMask, string gatewayAddress, string nicName) {
            this.timeStamp = timeStamp;
            this.deviceLabel = deviceLabel;
            this.deviceType = deviceType;
            this.macAddress = macAddress;
            this.ipAddress = ipAddress;
            this.subnetMask = subnetMask;
            this.gatewayAddress = gatewayAddress;
            this.nicName = nicName;
        }

        public static DeviceNetworkSettings Parse(XmlNode deviceNetworkSettingsNode) {
            // The XmlNode string indexer returns the first child element with that name, or null
            // when there is none. Element names are matched case-sensitively, so "MacAddress"
            // would not match "MACAddress".
            XmlNode timeStampNode = deviceNetworkSettingsNode["TimeStamp"];
            XmlNode deviceLabelNode = deviceNetworkSettingsNode["DeviceLabel"];
            XmlNode deviceTypeNode = deviceNetworkSettingsNode["DeviceType"];
            XmlNode macAddressNode = deviceNetworkSettingsNode["MACAddress"];
            XmlNode ipAddressNode = deviceNetworkSettingsNode["IPAddress"];
            XmlNode gatewayAddressNode = deviceNetworkSettingsNode["GatewayAddress"];
            XmlNode subnetMaskNode = deviceNetworkSettingsNode["SubnetMask"];
            XmlNode nicNameNode = deviceNetworkSettingsNode["NICName"];
            // Defaults of string.Empty mean a missing element yields an empty field rather than
            // null. Objects built by Parse therefore never hold null fields.
            string timeStampText = string.Empty;
            string deviceLabelText = string.Empty;
            string deviceTypeText = string.Empty;
            string macAddressText = string.Empty;
            string ipAddressText = string.Empty;
            string gatewayAddressText = string.Empty;
            string subnetMaskText = string.Empty;
            string nicNameText = string.Empty;

            if (timeStampNode != null)
                timeStampText = timeStampNode.InnerText;
            if (deviceLabelNode != null)
                deviceLabelText = deviceLabelNode.InnerText;
            if (deviceTypeNode != null)
                deviceTypeText = deviceTypeNode.InnerText;
            if (macAddressNode != null)
                macAddressText = macAddressNode.InnerText;
            if (ipAddressNode != null)
                ipAddressText = ipAddressNode.InnerText;
            if (gatewayAddressNode != null)
                gatewayAddressText = gatewayAddressNode.InnerText;
            if (subnetMaskNode != null)
                subnetMaskText = subnetMaskNode.InnerText;
            if (nicNameNode != null)
                nicNameText = nicNameNode.InnerText;

            // Arguments follow the constructor's order, with subnet before gateway, not the order
            // the nodes were read in.
            return new DeviceNetworkSettings(timeStampText, deviceLabelText, deviceTypeText, macAddressText, ipAddressText, subnetMaskText, gatewayAddressText, nicNameText);
        }

        /// <summary>
        /// Assumes the writer is already positioned where this element belongs. The element is
        /// written open and closed within this call.
        /// </summary>
        public void writeToFile(XmlTextWriter writer) {
            writer.WriteStartElement("DeviceNetworkSettings");
            // Manual whitespace places each child on its own line, indented eight spaces.
            writer.WriteString("\r\n        ");
            writer.WriteElementString("TimeStamp", timeStamp.ToString());
            writer.WriteString("\r\n        ");
            writer.WriteElementString("DeviceLabel", deviceLabel);
            writer.WriteString("\r\n        ");
            writer.WriteElementString("DeviceType", deviceType);
            writer.WriteString("\r\n        ");
            writer.WriteElementString("MACAddress", macAddress);
            writer.WriteString("\r\n        ");
            writer.WriteElementString("IPAddress", ipAddress);
            writer.WriteString("\r\n        ");
            writer.WriteElementString("GatewayAddress", gatewayAddress);
            writer.WriteString("\r\n        ");
            writer.WriteElementString("SubnetMask", subnetMask);
            writer.WriteString("\r\n        ");
            writer.WriteElementString("NICName", nicName);
            // Indents the closing tag four spaces, so the block reads as nested one level below
            // its parent.
            writer.WriteString("\r\n    ");
            writer.WriteEndElement();
        }
    }
}
