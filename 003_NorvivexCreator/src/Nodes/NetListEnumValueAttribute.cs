using System;
using System.Globalization;
using System.Linq;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Used to add an enumerated value to be serialized/deserialized into the NetList format.
    /// </summary>
    /// <example>
    /// enum SomeEnum
    /// {
    ///     -[NetListEnumValue(1)] 
    ///     First,            // will be shown in UI and use value 1 in NetList
    ///     -[NetListEnumValue(2)] 
    ///     Second,           // will be shown in UI and use value 2 in NetList
    /// }
    /// </example>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class NetListEnumValueAttribute : Attribute
    {
        /// <summary>
        /// Gets the NetListEnum attribute on an enum value
        /// </summary>
        /// <param name="value">The enum value with an attribute</param>
        /// <returns>The attribute on the enum value</returns>
        static NetListEnumValueAttribute GetNetListAttr(object value)
        {
            // This throws if the value is not a defined member of its enum, because GetEnumName
            // then returns null.
            var attrs = value.GetType().GetField(value.GetType().GetEnumName(value))
                             .GetCustomAttributes(typeof(NetListEnumValueAttribute), false)
                             .OfType<NetListEnumValueAttribute>();
            return attrs.FirstOrDefault();
        }

        /// <summary>
        /// Finds the enum value that corresponds to the provided NetList value.
        /// </summary>
        /// <param name="enumType">The type of the enum</param>
        /// <param name="netListValue">The NetList value</param>
        /// <param name="def">The default value if it can't be found.</param>
        /// <returns>The first enum value that is associated with the value</returns>
        public static object FindByNetListValue(Type enumType, string netListValue, object def)
        {
            foreach (var val in Enum.GetValues(enumType))
            {
                NetListEnumValueAttribute attr = GetNetListAttr(val);
                // The attribute's Value, string or numeric, is compared by its invariant
                // string form against netListValue.
                if (attr != null && Convert.ToString(attr.Value, CultureInfo.InvariantCulture) == netListValue)
                    return val;                           
            }
            return def;
        }
        
        /// <summary>
        /// Gets the value associated with the NetListEnum value
        /// </summary>
        /// <param name="value">The enum value with an attribute</param>
        /// <param name="def">The default value if it can't be found.</param>
        /// <returns>The associated value.</returns>
        public static object Get(Enum value, object def)
        {
            var attr = GetNetListAttr(value);
            // Returns the attribute's raw Value, which may be a number or a string.
            return (attr != null) ? attr.Value : def;
        }

        /// <summary>
        /// Used to create NetList enum value attribute
        /// </summary>
        /// <param name="value">The value to reference</param>
        public NetListEnumValueAttribute(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
