/*
 * Answers which Dante and AEC versions go with a device type and firmware version, using a table
 * read from "FirmwareCompatibility.xml". Instance creates the single object and calls Load on
 * first access, so Load always runs before any query. Load groups Firmware rows by device type.
 * Each query method checks the device type, takes that type's rows, and picks a version by
 * filtering and Max, or for AEC by a single match with a fallback to the last row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Net.Dante;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    class FirmwareCompatibility
    {
        /// <summary>
        /// One row per Firmware element. Each property stays null when its attribute is absent, and
        /// Max skips those nulls.
        /// </summary>
        private class Firmware
        {
            public string DeviceType
            {
                get;
                set;
            }

            public General.FileVersion Version
            {
                get;
                set;
            }

            public General.FileVersion DanteVersion
            {
                get;
                set;
            }

            public General.FileVersion AecVersion
            {
                get;
                set;
            }

            public string ProductId
            {
                get;
                set;
            }

            public string ModuleModel
            {
                get;
                set;
            }
        }

        static private FirmwareCompatibility _instance;

        /// <summary>
        /// The file name is relative, so it resolves against the current working directory at the
        /// moment of first access.
        /// </summary>
        static public FirmwareCompatibility Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FirmwareCompatibility();
                    _instance.Load("FirmwareCompatibility.xml");
                }
                return _instance;
            }
        }

        /// <summary>
        /// Keyed by the Device attribute with a case-insensitive comparer, so "ABC" and "abc" share
        /// one list. Each list keeps the document order of its rows, and GetCompatibleAecVersion's
        /// fallback depends on that order.
        /// </summary>
        private Dictionary<string, List<Firmware>> firmwareList = new Dictionary<string, List<Firmware>>(StringComparer.InvariantCultureIgnoreCase);

        private FirmwareCompatibility()
        {
        }

        /// <summary>
        /// An empty device type throws, and an unknown one returns null. A node can narrow the
        /// search; without one, or when narrowing finds nothing, the highest DanteVersion of all
        /// rows for the type is returned.
        /// </summary>
        public General.FileVersion GetLatestDanteVersion(string deviceType, AbstractNode node = null)
        {
            if (String.IsNullOrEmpty(deviceType))
                throw new ArgumentNullException("deviceType");
            List<Firmware> firmware;
            if (firmwareList.TryGetValue(deviceType, out firmware))
            {
                General.FileVersion maxVer = null;

                if (node != null)
                {
                    SmartNode smartNode;
                    NetworkNode networkNode;
                    networkNode = node as NetworkNode;
                    if (networkNode != null && networkNode.IsSupportedBK3())//NetworkNodes
                    {
                        // LINQ Max over a reference type returns null for an empty sequence. So
                        // when no row carries the card's ProductId, the next line falls back to
                        // rows that had no ManfId attribute.
                        maxVer = firmware.Where(n => n.ProductId == networkNode.DigitalCardInfo.ProductId).Max(n => n.DanteVersion);
                        if (maxVer == null)//If no match, then use default Dante version
                            maxVer = firmware.Where(n => n.ProductId == null).Max(n => n.DanteVersion);
                    }

                    smartNode = node as SmartNode;
                    // This check runs even after the NetworkNode branch. When it applies and a
                    // Dante device is found, its result replaces maxVer.
                    if (smartNode != null && smartNode.IsSupportedBK3())//SmartNodes
                    {
                        //Get Dante device attached to node
                        var device = DanteNetworkManager.Instance.GetDeviceFromNode(smartNode);
                        if (device != null && device.DanteInfo != null)
                        {
                            // The same two-step choice as above, keyed on the attached Dante
                            // device's ModuleModel instead of ProductId. It is skipped when no
                            // device or DanteInfo is found.
                            maxVer = firmware.Where(n => n.ModuleModel == device.DanteInfo.ModuleModel).Max(n => n.DanteVersion);
                            if (maxVer == null)
                                maxVer = firmware.Where(n => n.ModuleModel == null).Max(n => n.DanteVersion);
                        }
                    }
                }
                if (maxVer == null)
                    maxVer = firmware.Max(n => n.DanteVersion);
                return maxVer;
            }
            return null;
        }

        /// <summary>
        /// Gets the Compatible Dante Version
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public General.FileVersion GetDanteVersion(string deviceType, General.FileVersion version)
        {
            // All three argument checks throw before any lookup. The result is the highest
            // DanteVersion among rows whose Version.IsMatch accepts the given version, or null if
            // none match.
            if (String.IsNullOrEmpty(deviceType))
                throw new ArgumentNullException("deviceType");
            if (!firmwareList.ContainsKey(deviceType))
                throw new ArgumentException(String.Format("Invalid/unsupported device type '{0}'", deviceType), "deviceType");
            if (version == null)
                throw new ArgumentNullException("version");

            // If product type/wild card matches, pick the max version
            return firmwareList[deviceType]
                                .Where(n => n.Version.IsMatch(version))
                                .Max(n => n.DanteVersion);
        }

        public General.FileVersion GetCompatibleAecVersion(string deviceType, General.FileVersion fwVersion)
        {
            if (String.IsNullOrEmpty(deviceType))
                throw new ArgumentNullException("deviceType");
            if (!firmwareList.ContainsKey(deviceType))
                throw new ArgumentException(String.Format("Invalid/unsupported device type '{0}'", deviceType), "deviceType");
            if (fwVersion == null)
                throw new ArgumentNullException("fwVersion");

            // SingleOrDefault throws InvalidOperationException when two or more rows match. Zero
            // matches, or a match with no AecVersion, gives null.
            var result = firmwareList[deviceType].Where(f => f.Version.IsMatch(fwVersion))
                                              .Select(f => f.AecVersion)
                                              .SingleOrDefault();
            // The fallback is the last row in file order. For example, with rows 1.0→A then 2.0→B,
            // an unmatched 3.0 returns B.
            return result ?? firmwareList[deviceType].Last().AecVersion;
        }

        public General.FileVersion GetCompatibleAecVersion(string deviceType, Version fwVersion)
        {
            // Wraps a System.Version so both overloads share one lookup.
            return GetCompatibleAecVersion(deviceType, new General.FileVersion(fwVersion));
        }

        private void Load(string path)
        {
            if (String.IsNullOrEmpty(path))
                throw new ArgumentNullException("path");
            var doc = new XmlDocument();
            // Throws if the file is missing or is not well-formed XML. Version.Parse below also
            // throws on malformed version text.
            doc.Load(path);
            // Only top-level FirmwareCompatibility nodes are read, and only their Firmware
            // children. Other elements and unknown attributes are ignored.
            foreach (XmlNode node in doc)
            {
                if (node.Name.EqualsIgnoreCase("FirmwareCompatibility"))
                {
                    foreach (XmlNode childNode in node)
                    {
                        if (childNode.Name.EqualsIgnoreCase("Firmware"))
                        {
                            Firmware firmware = new Firmware();
                            foreach (XmlAttribute attr in childNode.Attributes)
                            {
                                if (attr.Name.EqualsIgnoreCase("Device"))
                                {
                                    firmware.DeviceType = attr.Value;
                                }
                                else if (attr.Name.EqualsIgnoreCase("Version"))
                                {
                                    firmware.Version = General.FileVersion.Parse(attr.Value);
                                }
                                else if (attr.Name.EqualsIgnoreCase("DanteVersion"))
                                {
                                    firmware.DanteVersion = new General.FileVersion(Version.Parse(attr.Value));
                                }
                                else if (attr.Name.EqualsIgnoreCase("AecVersion"))
                                {
                                    firmware.AecVersion = new General.FileVersion(Version.Parse(attr.Value));
                                }
                                else if (attr.Name.EqualsIgnoreCase("ManfId"))
                                {
                                    firmware.ProductId = attr.Value;
                                }
                                else if (attr.Name.EqualsIgnoreCase("ModuleModel"))
                                {
                                    firmware.ModuleModel = attr.Value;
                                }
                            }
                            // Each Firmware element needs a Device attribute, because a null key
                            // makes the dictionary throw ArgumentNullException.
                            if (!firmwareList.ContainsKey(firmware.DeviceType))
                                firmwareList[firmware.DeviceType] = new List<Firmware>();
                            firmwareList[firmware.DeviceType].Add(firmware);
                        }
                    }
                }
            }
        }
    }
}
