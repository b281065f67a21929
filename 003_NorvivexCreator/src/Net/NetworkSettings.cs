using System.IO;
using System.Xml;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// The network addresses that the code would otherwise name itself, read from the appSettings
    /// of the designer's own configuration file (CSDesigner.exe.config beside the program, whichever
    /// process hosts it). A missing key keeps the code's own value.
    /// </summary>
    public static class NetworkSettings
    {
        private static XmlDocument document;

        /// <summary>
        /// The value of an appSettings key, or fallback when the file or the key is missing.
        /// </summary>
        public static string Get(string key, string fallback)
        {
            if (document == null)
            {
                document = new XmlDocument();
                string file = typeof(NetworkSettings).Assembly.Location + ".config";
                if (File.Exists(file))
                {
                    document.Load(file);
                }
            }
            var node = document.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']") as XmlElement;
            return node == null ? fallback : node.GetAttribute("value");
        }

        /// <summary>
        /// Where the PowerShare-X discovery request is sent (the limited broadcast by default).
        /// </summary>
        public static string PsxDiscoveryAddress
        {
            get { return Get("PsxDiscoveryAddress", "255.255.255.255"); }
        }

        /// <summary>
        /// The network prefix of a new project ("192.168.0.0" by default).
        /// </summary>
        public static string ProjectNetworkAddress
        {
            get { return Get("ProjectNetworkAddress", "192.168.0.0"); }
        }

        /// <summary>
        /// The start of the adapter addresses whose networks a full scan visits; empty: every
        /// adapter that is up.
        /// </summary>
        public static string ScanAdapterPrefix
        {
            get { return Get("ScanAdapterPrefix", string.Empty); }
        }
    }
}
