using System;
using System.IO;
using System.Xml;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// The network settings of the designer kept between runs in Settings.xml (the user's
    /// ControlSpace folder): the project network address and its prefix length, the gateway and
    /// the description of the network adapter (NIC) chosen for the project.
    /// </summary>
    public class BroadcastAddressFileManager
    {
        private static BroadcastAddressFileManager instance;

        public static BroadcastAddressFileManager Instance
        {
            get { return instance ?? (instance = new BroadcastAddressFileManager()); }
        }

        /// <summary>The file the settings are kept in.</summary>
        public string FilePath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Norvivex Professional", "ControlSpace", "Settings.xml");

        /// <summary>
        /// Reads the settings; a value the file does not hold (or no file) reads "". False when
        /// the file is there but cannot be read.
        /// </summary>
        public bool Read(out string networkAddress, out string gateway, out string nicDescription, out string prefixLength)
        {
            networkAddress = gateway = nicDescription = prefixLength = string.Empty;
            if (!File.Exists(FilePath))
                return true;
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(FilePath);
                networkAddress = ReadValue(document, "NetworkAddress");
                prefixLength = ReadValue(document, "PrefixLength");
                gateway = ReadValue(document, "Gateway");
                nicDescription = ReadValue(document, "NicDescription");
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return false;
            }
        }

        /// <summary>Stores the project NIC (as the scanner holds it now) with the stored network values.</summary>
        public bool Save()
        {
            string networkAddress, gateway, nicDescription, prefixLength;
            Read(out networkAddress, out gateway, out nicDescription, out prefixLength);
            return Save(networkAddress, prefixLength, null, gateway);
        }

        /// <summary>
        /// Stores the settings. A null network address, prefix length or gateway is stored empty
        /// (advanced networking keeps none); a null NIC description stores the scanner's project
        /// NIC. False when the file cannot be written.
        /// </summary>
        public bool Save(string networkAddress, string prefixLength, string nicDescription, string gateway)
        {
            if (nicDescription == null)
                nicDescription = Scanner.Instance.GetProjectNicDescription();
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
                using (XmlWriter writer = XmlWriter.Create(FilePath, settings))
                {
                    writer.WriteStartElement("Settings");
                    writer.WriteElementString("NetworkAddress", networkAddress ?? string.Empty);
                    writer.WriteElementString("PrefixLength", prefixLength ?? string.Empty);
                    writer.WriteElementString("Gateway", gateway ?? string.Empty);
                    writer.WriteElementString("NicDescription", nicDescription);
                    writer.WriteEndElement();
                }
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return false;
            }
        }

        private static string ReadValue(XmlDocument document, string name)
        {
            XmlNode node = document.DocumentElement == null ? null : document.DocumentElement.SelectSingleNode(name);
            return node == null ? string.Empty : node.InnerText;
        }
    }
}
