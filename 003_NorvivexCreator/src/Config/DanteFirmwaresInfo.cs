/*
 * Reads the Dante firmware requirement element into two tables and answers lookups from them.
 * Module entries map a card model to a module type, and Firmware entries become requirement
 * records kept in file order. GetModuleType turns a model into a module type, which is then passed
 * with a device type to GetFirmwareInfo; the other overload matches by product id instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    /// <summary>
    /// The lowest Dante firmware a device type accepts for one Dante module (by module type, or
    /// by product id for the devices that report one).
    /// </summary>
    public class DanteFirmwareInfo
    {
        public string DeviceType { get; set; }
        public ModuleType ModuleType { get; set; }
        public string ProductId { get; set; }
        public Version MinRequireFwVersion { get; set; }
    }

    /// <summary>
    /// The DanteFirmwareRequirement element of the configuration file:
    /// &lt;Module model="..." type="UltimoX"/&gt; entries map card models to module types, and
    /// &lt;Firmware deviceType="..." moduleType="..." productId="..." minVersion="..."/&gt; entries
    /// give the requirements.
    /// </summary>
    public class DanteFirmwaresInfo
    {
        /// <summary>
        /// Keys ignore case, and a later Module entry for the same model replaces the earlier one.
        /// </summary>
        private readonly Dictionary<string, ModuleType> moduleTypes = new Dictionary<string, ModuleType>(StringComparer.OrdinalIgnoreCase);
        private readonly List<DanteFirmwareInfo> firmwares = new List<DanteFirmwareInfo>();

        public static DanteFirmwaresInfo Parse(XmlNode xmlNode)
        {
            DanteFirmwaresInfo info = new DanteFirmwaresInfo();
            foreach (XmlNode childNode in xmlNode)
            {
                // Text and comment nodes have no attributes and are skipped.
                if (childNode.Attributes == null)
                {
                    continue;
                }
                if (childNode.Name.EqualsIgnoreCase("Module"))
                {
                    // Enum.Parse is case-sensitive here, so type must name a ModuleType exactly;
                    // an unknown name throws.
                    info.moduleTypes[childNode.Attributes["model"].Value] = (ModuleType)Enum.Parse(typeof(ModuleType), childNode.Attributes["type"].Value);
                }
                else if (childNode.Name.EqualsIgnoreCase("Firmware"))
                {
                    // Without moduleType the record gets ModuleType.None and is found only by a
                    // None lookup; minVersion must parse as a Version, e.g. "4.1.2".
                    info.firmwares.Add(new DanteFirmwareInfo
                    {
                        DeviceType = childNode.Attributes["deviceType"]?.Value,
                        ModuleType = childNode.Attributes["moduleType"] == null ? ModuleType.None : (ModuleType)Enum.Parse(typeof(ModuleType), childNode.Attributes["moduleType"].Value),
                        ProductId = childNode.Attributes["productId"]?.Value,
                        MinRequireFwVersion = new Version(childNode.Attributes["minVersion"].Value)
                    });
                }
            }
            return info;
        }

        public ModuleType GetModuleType(string model)
        {
            ModuleType moduleType;
            // A null or unknown model gives ModuleType.None instead of throwing.
            return model != null && moduleTypes.TryGetValue(model, out moduleType) ? moduleType : ModuleType.None;
        }

        public DanteFirmwareInfo GetFirmwareInfo(string deviceType, ModuleType moduleType)
        {
            // Device types compare case-sensitively, and the first match in file order wins; null
            // when none matches.
            return firmwares.FirstOrDefault(fw => fw.DeviceType == deviceType && fw.ModuleType == moduleType);
        }

        public DanteFirmwareInfo GetFirmwareInfo(string deviceType, string productId)
        {
            // A record without productId holds null there, so it matches only a null productId.
            return firmwares.FirstOrDefault(fw => fw.DeviceType == deviceType && fw.ProductId == productId);
        }
    }
}
