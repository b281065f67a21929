/*
 * Keeps a log of device network settings in one XML file on disk through a lazily created
 * singleton. Each append reads the whole file into a list, adds the entry and rewrites the file.
 * When the log grows past 200 entries, it is first cut to the newest entry for each MAC address;
 * if more than 200 remain, only the last 100 are kept. Read and write failures are logged, not
 * thrown. A failed read yields an empty list, so the next append writes a file that holds only the
 * new entry.
 */
namespace Norvivex.Creator.General
{
    using System;
    using System.Collections;
    using System.Xml;
    using Norvivex.Creator.Net;
    using Norvivex.LegoLib;
    using Norvivex.LegoLib.Util;

    class NetworkDevicePropertyLogModel
    {
        private static NetworkDevicePropertyLogModel _instance;

        /// <summary>
        /// Created on first use, with no locking.
        /// </summary>
        public static NetworkDevicePropertyLogModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NetworkDevicePropertyLogModel();
                }

                return _instance;
            }
        }

        private NetworkDevicePropertyLogModel()
        {
        }

        /// <summary>
        /// Appends repeat copies of one fixed entry with the same timestamp and MAC, and each copy
        /// reads and rewrites the file. With repeat 250, the 201st append collapses the log to a
        /// single entry.
        /// </summary>
        public void bootstrapTest(int repeat)
        {
            DateTime t = DateTime.Now;

            for (int i = 0; i < repeat; i++)
            {
                var timeString = t.ToString();
                var devName = "PM 1";
                var devRes = "PM8500";
                var macAddr = "00-00-0C-AA-BB-CC";
                var devIPAddr = "192.168.0.80";
                var subnetMask = "255.255.255.0";
                var gwAddr = "192.168.0.1";
                var connection = "Local Area Network";
                var dns = new DeviceNetworkSettings(timeString, devName, devRes, macAddr, devIPAddr, subnetMask, gwAddr, connection);
                this.AppendItem(dns);
            }
        }

        public void AppendItem(DeviceNetworkSettings item)
        {
            var x = this.readListFromFile();
            x.Add(item);

            // Counts entries after the new item is added, so trimming starts at 201.
            var len = x.Count;

            var y = (DeviceNetworkSettings[])x.ToArray(typeof(DeviceNetworkSettings));

            this.writeListToFile(y);

            if (len > 200)
            {
                len = this.PreserveLatest();
            }

            // Reached only when more than 200 distinct MAC addresses remain after deduplication.
            if (len > 200)
            {
                this.TrimList(100);
            }
        }

        /// <summary>
        /// The first pass maps each MAC to its last entry in file order, because later entries
        /// overwrite earlier ones. The second pass keeps the entries found among those values,
        /// using their Equals, in the original order. It returns the number of entries written.
        /// </summary>
        private int PreserveLatest()
        {
            var x = this.readListFromFile();
            var arr = (DeviceNetworkSettings[])x.ToArray(typeof(DeviceNetworkSettings));
            var latestLog = new Hashtable();
            var newLogList = new ArrayList();
            for (int i = 0; i < arr.Length; i++)
            {
                string key = arr[i].macAddress;
                if (latestLog.ContainsKey(key))
                {
                    latestLog[key] = arr[i];
                }
                else
                {
                    latestLog.Add(key, arr[i]);
                }
            }

            for (int i = 0; i < arr.Length; i++)
            {
                if (latestLog.ContainsValue(arr[i]))
                {
                    newLogList.Add(arr[i]);
                }
            }

            var newArray = (DeviceNetworkSettings[])newLogList.ToArray(typeof(DeviceNetworkSettings));

            this.writeListToFile(newArray);
            return newArray.Length;
        }

        private void TrimList(int latestNumberToPreserve)
        {
            var x = this.readListFromFile();
            var arr = (DeviceNetworkSettings[])x.ToArray(typeof(DeviceNetworkSettings));
            var len = arr.Length;
            if (len <= latestNumberToPreserve)
            {
                return;
            }

            // Keeps the tail of the file: with 250 entries and 100 to keep, idx is 150 and entries
            // 150 to 249 are copied.
            var idx = len - latestNumberToPreserve;
            var newLogList = new ArrayList();
            for (int i = 0; i < latestNumberToPreserve; i++)
            {
                newLogList.Add(arr[idx + i]);
            }

            var newArray = (DeviceNetworkSettings[])newLogList.ToArray(typeof(DeviceNetworkSettings));

            this.writeListToFile(newArray);
        }

        /// <summary>
        /// Takes child nodes of the NetworkSettingsLog root whose name matches
        /// DeviceNetworkSettings, ignoring case. Parse results that are null are skipped. On an
        /// exception, the entries collected so far are returned.
        /// </summary>
        public ArrayList readListFromFile()
        {
            var aList = new ArrayList();

            try
            {
                var doc = new XmlDocument();
                doc.Load(Global.PROG_DATA_DEVICE_NETWORK_SETTINGS_LOG_FILE);
                var eHead = doc["NetworkSettingsLog"];

                if (eHead != null)
                {
                    foreach (XmlNode node in eHead)
                    {
                        if (node.Name != null 
                            && StringUtil.EqualsIgnoreCase(node.Name, "DeviceNetworkSettings"))
                        {
                            var dns = DeviceNetworkSettings.Parse(node);
                            if (dns != null)
                            {
                                aList.Add(dns);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }

            return aList;
        }

        public void writeListToFile(DeviceNetworkSettings[] deviceSettings)
        {
            XmlTextWriter w = null;
            try
            {
                // use old file as template
                var doc = new XmlDocument();
                // The old file is loaded only to reuse its encoding. If it cannot be loaded,
                // UTF-8 is used.
                System.Text.Encoding locale = System.Text.Encoding.UTF8;
                // The template must be read before the writer below opens the same path for
                // writing.
                try
                {
                    doc.Load(Global.PROG_DATA_DEVICE_NETWORK_SETTINGS_LOG_FILE);
                    locale = Utility.GetEncoding(doc);
                }
                catch (Exception loadEx)
                {
                    ApplicationLog.Error(loadEx);
                }

                // The loaded document is emptied, so only the writer's own output reaches the
                // file.
                doc.RemoveAll();
                w = new XmlTextWriter(Global.PROG_DATA_DEVICE_NETWORK_SETTINGS_LOG_FILE, locale);
                w.WriteStartDocument();
                w.WriteWhitespace("\r\n");
                w.WriteStartElement("NetworkSettingsLog");
                w.WriteString("\r\n");
                // Each entry goes on its own line, indented by four spaces, between CRLF breaks.
                foreach (var device in deviceSettings)
                {
                    w.WriteString("    ");
                    device.writeToFile(w);
                    w.WriteString("\r\n");
                }

                w.WriteEndElement();
                w.WriteWhitespace("\r\n");
                w.WriteEndDocument();
                doc.WriteTo(w);
                w.Close();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                if (w != null)
                {
                    w.Close();
                }
            }
        }
    }
}
