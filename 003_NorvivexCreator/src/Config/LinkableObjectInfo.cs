/*
 * Describes which object class may be linked, parsed from one XML element. It holds a class name,
 * allowed and denied property names, a numbered-property limit, a selection limit, and an optional
 * list of required parent device types. Matches tests a class name and a parent type against this
 * description, and the getters expose the parsed lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Norvivex.Creator.Net.Define;

namespace Norvivex.Creator.Config
{
    public class LinkableObjectInfo
    {
        /// <summary>
        /// Used only when the numberedProplimit attribute is absent; a present but unparseable
        /// value becomes 0 instead.
        /// </summary>
        private const int DEFAULT_NUMBERED_PROP_LIMIT = 16;

        private readonly List<string> allowPropList = new List<string>();
        private readonly List<string> denyPropList = new List<string>();
        private readonly List<DeviceTypes> requiredParentTypes = new List<DeviceTypes>();

        private LinkableObjectInfo()
        {
            ClassName = null;
        }

        /// <summary>
        /// Entries are comma-separated and trimmed, then parsed case-sensitively into DeviceTypes.
        /// An unknown name, or an empty entry from a trailing comma, throws ArgumentException.
        /// </summary>
        private static void AddDeviceTypes(List<DeviceTypes> list, XmlAttribute attr)
        {
            var items = attr.Value.Split(new[] { ',' });
            list.AddRange(items.Select(x => (DeviceTypes) Enum.Parse(typeof(DeviceTypes), x.Trim())));
        }

        /// <summary>
        /// Entries are not trimmed, so "x, y" stores "x" and " y" with its leading space.
        /// </summary>
        private static void AddRange(List<string> list, XmlAttribute attr)
        {
            if (null != attr.Value)
            {
                list.AddRange(attr.Value.Split(new[] { ',' }));
            }
        }

        /// <summary>
        /// Returns defaultValue instead of throwing for empty or non-integer text.
        /// </summary>
        private static int ParseInt(XmlAttribute attr, int defaultValue)
        {
            int ret;
            if (!int.TryParse(attr.Value, out ret))
                return defaultValue;
            return ret;
        }

        public string ClassName { get; private set; }
        public int MaxSelections { get; private set; }
        public int NumberedPropLimit { get; private set; }


        public static LinkableObjectInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }
            var ret = new LinkableObjectInfo { NumberedPropLimit = DEFAULT_NUMBERED_PROP_LIMIT };
            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute xmlAttr in xmlNode.Attributes)
                {
                    // Lower-casing the attribute name makes matching case-insensitive. Attributes
                    // not listed here are ignored.
                    switch (xmlAttr.Name.ToLower())
                    {
                        case "classname":
                            ret.ClassName = xmlAttr.Value;
                            break;
                        case "allowpropnames":
                            AddRange(ret.allowPropList, xmlAttr);
                            break;
                        case "denypropnames":
                            AddRange(ret.denyPropList, xmlAttr);
                            break;
                        case "numberedproplimit":
                            ret.NumberedPropLimit = ParseInt(xmlAttr, 0);
                            break;
                        case "maxselections":
                            ret.MaxSelections = ParseInt(xmlAttr, 0);
                            break;
                        case "requiredparenttypes":
                            AddDeviceTypes(ret.requiredParentTypes, xmlAttr);
                            break;
                    }
                }
            }
            return ret;
        }

        public string[] GetAllowPropNames()
        {
            return allowPropList.ToArray();
        }

        public string[] GetDenyPropNames()
        {
            return denyPropList.ToArray();
        }

        /// <summary>
        /// The class name is compared exactly and case-sensitively. An empty required-parent list
        /// accepts any parent; otherwise the parent must be in it. For example, with the list [X],
        /// Matches(ClassName, Y) is false.
        /// </summary>
        public bool Matches(string className, DeviceTypes parentType)
        {
            return (this.ClassName == className)
                && ((0 >= this.requiredParentTypes.Count)
                    || this.requiredParentTypes.Contains(parentType));
        }

        /// <summary>
        /// Special type to express the name and type of a required parent that, when found, enables the link to the linkable object
        /// </summary>
        public class RequiredParentClass
        {
            public string TypeName { get; private set; }
            public int TypeNumber { get; private set; }
            public RequiredParentClass(string typeName, int typeNumber)
            {
                this.TypeName = typeName;
                this.TypeNumber = typeNumber;
            }
        }

        /// <summary>
        /// Returns the list of required parent types for this linkable type/class
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DeviceTypes> GetRequiredParentTypes()
        {
            // Returns the internal list itself, not a copy as the property-name getters do.
            return this.requiredParentTypes;
        }
    }
}
