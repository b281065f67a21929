/*
 * Tags enum fields with a one-byte code and reads it back through reflection. GetCode finds the
 * field named by the enum value and returns its code, for example 0x10 for a member marked
 * AubitCode(0x10), or BAD_CODE (0xFF) when that field has no such attribute.
 */
using System;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Only fields may carry this attribute, at most once each, and it is not inherited.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public class AubitCodeAttribute : Attribute
    {
        /// <summary>
        /// Indicates a bad aubit code.
        /// </summary>
        public const byte BAD_CODE = 0xFF;

        public AubitCodeAttribute(byte code)
        {
            Code = code;
        }

        /// <summary>
        /// Aubit Code.
        /// </summary>
        public byte Code { get; private set; }

        public static byte GetCode(Enum value)
        {
            Type type = value.GetType();
            System.Reflection.FieldInfo fieldInfo = type.GetField(Enum.GetName(type, value));
            object[] attribs = fieldInfo.GetCustomAttributes(typeof(AubitCodeAttribute), false);
            if ((attribs != null) && ((attribs.Length > 0)))
            {
                return ((AubitCodeAttribute)attribs[0]).Code;
            }

            return AubitCodeAttribute.BAD_CODE;
        }
    }
}
