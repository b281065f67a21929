using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Net.Dante
{
    // **********************************************************************************************
    // EventsArgs.
    // **********************************************************************************************
    // Event handler
    public class DanteDiscoverEventArgs : EventArgs
    {
        public DanteDiscoverEventArgs(ExpansionCard device)
        {
            this.DanteDevice = device;
        }

        public ExpansionCard DanteDevice { get; private set; }
    }
}

namespace Norvivex.Creator.Net.Dante
{
    // **********************************************************************************************
    // Data annotation helpers.
    // **********************************************************************************************
    // Annotation used with a flags enum to indicate what bit generates XML, and what string is used to serialize into XML
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class SerializationTagAttribute : Attribute
    {
        public SerializationTagAttribute(string tag)
        {
            Tag = tag;
        }

        public string Tag { get; private set; }

        public static Enum DeserializeEnum(string tag, Enum defaultValue)
        {
            // defaultValue must not be null, because its type picks the enum to search.
            Type enumType = defaultValue.GetType();
            IEnumerable<Enum> items;
            Enum item;

            // The first value in Enum.GetValues order (ascending by unsigned value) whose field
            // carries the tag is returned, and tags compare case-sensitively. Fields sharing a
            // value are searched only under the name ToString returns. With no match, defaultValue
            // is returned.
            items =
                from Enum candidate in Enum.GetValues(enumType)
                where GetTags(enumType.GetField(candidate.ToString())).Contains(tag)
                select candidate;
            item = items.FirstOrDefault();

            if (item != null)
                return item;

            return defaultValue;
        }

        private static string[] GetTags(FieldInfo info)
        {
            // A missing field yields an empty tag list rather than an exception. Several tags may
            // sit on one field.
            IEnumerable<SerializationTagAttribute> attrs =
                info != null ? info.GetCustomAttributes(typeof(SerializationTagAttribute)).OfType<SerializationTagAttribute>() : null;

            return
                attrs != null ? attrs.Select(x => x.Tag).ToArray() : EmptyAttrs;
        }

        static readonly string[] EmptyAttrs = new string[0];
    }
}

namespace Norvivex.Creator.Net.Dante
{
    // **********************************************************************************************
    // Bindings obtained from the CreatorUI.
    // **********************************************************************************************
    /// <summary>
    /// Annotation to assist with binding CreatorUI SystemAction to DeviceHandler class.  
    /// </summary>
    public class EndpointBindingAttribute : Attribute
    {
        public EndpointBindingAttribute(string typeName)
        {
            TypeName = typeName;
        }

        /// <summary>
        /// This function grabs the enum type and finds the field that holds the value "value".
        /// It then finds the first attribute it contains.
        /// </summary>
        /// <param name="value">The field value to search for attributes</param>
        /// <param name="typeName">The type name held by the attribute, null if none found.</param>
        /// <returns>Returns true if the attribute was found on the field.  False, otherwise.</returns>
        public static bool Get(Enum value, out string typeName)
        {
            var type = value.GetType();
            // value must be a named member: Enum.GetName returns null for an undefined or combined
            // value, and GetField then throws. Only one attribute per field is read, since
            // AllowMultiple defaults to false.
            var att = type.GetField(Enum.GetName(type, value)).GetCustomAttribute<EndpointBindingAttribute>(true);

            if (att == null)
            {
                typeName = null;
                return false;
            }
            else
            {
                typeName = att.TypeName;
                return true;
            }
        }

        public string TypeName { get; private set; }
    }

    /// <summary>
    /// Annotation to assist with binding CreatorUI SystemAction to DeviceHandler class.  
    /// </summary>
    public class IsNorvivexEndpointAttribute : Attribute
    {
        public IsNorvivexEndpointAttribute()
        {

        }

        /// <summary>
        /// This function grabs the enum type and finds the field that holds the value "value".
        /// It then checks whether the attribute is defined on that field.
        /// </summary>
        /// <param name="value">The field value to search for attribute</param>
        /// <returns>Returns true if the attribute exists.  False, otherwise.</returns>
        public static bool IsDefined(Enum value)
        {
            var type = value.GetType();
            // Only named members work here; an undefined or combined value throws.
            return type.GetField(Enum.GetName(type, value)).IsDefined(typeof(IsNorvivexEndpointAttribute));
        }
    }

    /// <summary>
    /// Annotation to assist with binding CreatorUI SystemAction to DeviceHandler class.  
    /// </summary>
    public class IsNorvivexDeviceAttribute : Attribute
    {
        public IsNorvivexDeviceAttribute()
        {

        }

        /// <summary>
        /// This function grabs the enum type and finds the field that holds the value "value".
        /// It then checks whether the attribute is defined on that field.
        /// </summary>
        /// <param name="value">The field value to search for attribute</param>
        /// <returns>Returns true if the attribute exists.  False, otherwise.</returns>
        public static bool IsDefined(Enum value)
        {
            var type = value.GetType();
            // Only named members work here; an undefined or combined value throws.
            return type.GetField(Enum.GetName(type, value)).IsDefined(typeof(IsNorvivexDeviceAttribute));
        }
    }

    /// <summary>
    /// Annotation to assist with binding CreatorUI SystemAction to DeviceHandler class.  
    /// </summary>
    public class IsDanteEndpointAttribute : Attribute
    {
        public IsDanteEndpointAttribute()
        {

        }

        /// <summary>
        /// This function grabs the enum type and finds the field that holds the value "value".
        /// It then checks whether the attribute is defined on that field.
        /// </summary>
        /// <param name="value">The field value to search for attribute</param>
        /// <returns>Returns true if the attribute exists.  False, otherwise.</returns>
        public static bool IsDefined(Enum value)
        {
            var type = value.GetType();
            // Only named members work here; an undefined or combined value throws.
            return type.GetField(Enum.GetName(type, value)).IsDefined(typeof(IsDanteEndpointAttribute));
        }
    }
}
