using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Netlist of a block: the line "ID=NAME:{v1,v2,...}" that the device reads, with the values
    /// of the properties that have netlist indexes, in their index order. Booleans are written
    /// O (on) and F (off), numbers in the invariant culture, enumerations as their number and
    /// text in quotes. Subclasses that the device reads another way override the pieces.
    /// </summary>
    public partial class AbstractNode
    {
        /// <summary>The ID of the block in the netlist: its node ID.</summary>
        public virtual string GetNetListID()
        {
            return NodeID ?? string.Empty;
        }

        public string GetNodeNetListID()
        {
            return GetNetListID();
        }

        /// <summary>The key in front of "=" of the block's netlist line.</summary>
        protected string GetNetListKey()
        {
            return GetNetListID();
        }

        /// <summary>The name of the block type in its netlist line.</summary>
        public virtual string GetNetListNodeName()
        {
            return GetNetListTitle();
        }

        protected virtual string GetNetListTitle()
        {
            string name = NodeInfo != null && NodeInfo.ClassName != null ? NodeInfo.ClassName : GetType().Name;
            return name.Substring(name.LastIndexOf('.') + 1).ToUpperInvariant();
        }

        public virtual string SerializeNetList()
        {
            return SerializeNetList(Properties);
        }

        /// <summary>The block's netlist line from the properties that have netlist indexes.</summary>
        public virtual string SerializeNetList(CreatorPropertyCollection properties)
        {
            StringBuilder values = new StringBuilder();
            foreach (CreatorProperty property in GetNetListProperties(properties))
            {
                if (values.Length > 0)
                    values.Append(',');
                values.Append(SerializeNetList(property, property.GetValue()));
            }
            return GetNetListKey() + "=" + GetNetListNodeName() + ":{" + values + "}";
        }

        /// <summary>The value of one property as its place in the netlist line holds it.</summary>
        public virtual string SerializeNetList(CreatorProperty property, object val)
        {
            return SerializePropertyValueToNetList(property, val);
        }

        /// <summary>The properties that go into the netlist, in the order of their indexes.</summary>
        protected static IEnumerable<CreatorProperty> GetNetListProperties(CreatorPropertyCollection properties)
        {
            if (properties == null)
                return new CreatorProperty[0];
            return properties.Where(p => !string.IsNullOrEmpty(p.NetListIndex1))
                .OrderBy(p => IndexKey(p.NetListIndex1))
                .ThenBy(p => IndexKey(p.NetListIndex2))
                .ThenBy(p => IndexKey(p.NetListIndex3));
        }

        private static long IndexKey(string index)
        {
            long value;
            return long.TryParse(index, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : long.MaxValue;
        }

        protected virtual string SerializePropertyValueToNetList(CreatorProperty property)
        {
            if (property == null)
                return string.Empty;
            return SerializePropertyValueToNetList(property, property.GetValue());
        }

        public virtual string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null || val == null)
                return string.Empty;
            if (val is bool)
                return (bool)val ? "O" : "F";
            if (val is Enum)
                return Convert.ToInt64(val, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            if (val is double || val is float || val is decimal)
                return Convert.ToDouble(val, CultureInfo.InvariantCulture).ToString("0.0##", CultureInfo.InvariantCulture);
            IFormattable formattable = val as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : val.ToString();
        }

        /// <summary>The value that a netlist text stands for, in the property's type; null when it does not parse.</summary>
        public virtual object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            if (property == null || netListVal == null)
                return null;
            string text = netListVal.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
                text = text.Substring(1, text.Length - 2);
            Type type = property.PropertyType;
            try
            {
                if (type == typeof(bool))
                    return text == "O" || text == "T" || text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
                if (type.IsEnum)
                {
                    long number;
                    if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                        return Enum.ToObject(type, number);
                    return Enum.Parse(type, text, true);
                }
                if (type == typeof(int))
                    return (int)double.Parse(text, CultureInfo.InvariantCulture);
                if (type == typeof(double))
                    return double.Parse(text, CultureInfo.InvariantCulture);
                if (type == typeof(float))
                    return float.Parse(text, CultureInfo.InvariantCulture);
                if (type == typeof(string))
                    return text;
                return System.ComponentModel.TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Reads a netlist line that SerializeNetList wrote (the device's copy of the block) back
        /// into the properties.
        /// </summary>
        public virtual void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (properties == null || propValuesNetList == null)
                return;
            int start = propValuesNetList.IndexOf(":{", StringComparison.Ordinal);
            int end = propValuesNetList.LastIndexOf('}');
            if (start < 0 || end < start)
                return;
            string[] values = SplitNetListValues(propValuesNetList.Substring(start + 2, end - start - 2));
            int i = 0;
            foreach (CreatorProperty property in GetNetListProperties(properties).ToArray())
            {
                if (i >= values.Length)
                    break;
                object value = DeserializePropertyValueFromNetList(property, values[i++]);
                if (value != null)
                    property.SetValue(null, value, false, true, true, false);
            }
        }

        /// <summary>Splits at commas that are not inside quotes.</summary>
        protected static string[] SplitNetListValues(string text)
        {
            List<string> values = new List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == '"')
                    quoted = !quoted;
                if (c == ',' && !quoted)
                {
                    values.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            values.Add(current.ToString());
            return values.ToArray();
        }

        /// <summary>
        /// A value that the device reports for the property with the given netlist indexes; false
        /// when the block has no such property or the value does not parse.
        /// </summary>
        public virtual bool UpdateModuleProperty(string netListVal, string netListIndex1, string netListIndex2, string netListIndex3)
        {
            CreatorProperty property = FindProperty(netListIndex1, netListIndex2, netListIndex3);
            if (property == null)
                return false;
            object value = DeserializePropertyValueFromNetList(property, netListVal);
            if (value == null)
                return false;
            property.SetValue(null, value, false, true, true, false);
            return true;
        }

        /// <summary>
        /// Whether the block lets the Summit D user parameter set be added to its links; a block
        /// that already holds the set on a control (a panel's selector) says no.
        /// </summary>
        public virtual bool CanAddSummitDParameter(Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet pset)
        {
            return true;
        }
    }
}
