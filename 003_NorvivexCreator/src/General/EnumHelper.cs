/*
 * Maps enum members to and from their DescriptionAttribute text or field names through reflection
 * on the enum's fields. Lookups by member return the first description found or a fallback, and
 * reverse lookups scan fields until a name or description matches. ValueFrom generalises the
 * forward lookup to any attribute type through a selector.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// 用于枚举型操作的工具类
    /// </summary>
    public class EnumHelper<T>
    {
        /// <summary>
        /// 返回枚举项的DescriptionAttribute特性所对应的字符串,如果没有则返回defDesc
        /// </summary>
        /// <param name="enumValue">枚举项</param>
        public static String GetDescription(T enumValue, string defDesc)
        {
            // Uses the runtime type and ToString name, so combined flag values or undefined
            // numbers find no field and yield defDesc; a null enumValue throws.
            FieldInfo fi = enumValue.GetType().GetField(enumValue.ToString());

            if (null != fi)
            {
                object[] attrs = fi.GetCustomAttributes(typeof(DescriptionAttribute), true);
                if (attrs.Length > 0)
                {
                    // Only the first DescriptionAttribute is used.
                    return ((DescriptionAttribute)attrs[0]).Description;
                }
            }

            return defDesc;
        }

        public static String GetDescription(T enumValue)
        {
            return GetDescription(enumValue, string.Empty);
        }

        /// <summary>
        /// 返回名称或DescriptionAttribute与description值相匹配的枚举项
        /// </summary>
        public static bool FromDescription(string description, out T result)
        {
            Type t = typeof(T);
            var fs = t.GetFields();
            foreach (FieldInfo fi in fs)
            {
                object[] objs = fi.GetCustomAttributes(typeof(DescriptionAttribute), true);

                // Per field, the name is checked before descriptions, and the first field matching
                // either wins; comparisons are case-sensitive, so with Red described as "红", both
                // "Red" and "红" return Red.
                if (description == fi.Name)
                {
                    result = (T)fi.GetValue(null);
                    return true;
                }

                if (objs.Length > 0)
                {
                    foreach (object obj in objs)
                    {
                        if (((DescriptionAttribute)obj).Description.Equals(description))
                        {
                            result = (T)fi.GetValue(null);
                            return true;
                        }
                    }
                }
            }
            result = default(T);
            return false;
        }

        public static T FromDescription(string description, T defaultValue)
        {
            T ret;
            // A null description skips the scan and returns defaultValue.
            if (description != null && FromDescription(description, out ret))
                return ret;
            return defaultValue;
        }

        /// <summary>
        /// 将一个Object转化为枚举，如果值错误会引发异常
        /// </summary>
        public static T ConvertObjectToEnum(object o)
        {
            // Enum.Parse accepts names, numeric strings and comma-joined names, case-sensitively;
            // unknown names throw.
            return (T)Enum.Parse(typeof(T), o.ToString());
        }

        public static bool ValueFrom<T2, T3>(Enum value, Func<T2, T3> success, T3 failResult, out T3 output) where T2 : Attribute
        {
            Type type = value.GetType();
            // value must be a defined member, since an undefined one has no name to look up; only
            // the first T2 attribute reaches success.
            object[] attribs = type.GetField(Enum.GetName(type, value)).GetCustomAttributes(typeof(T2), false);
            bool result = attribs != null && attribs.Length > 0;
            output = result ? success((T2)attribs[0]) : failResult;
            return result;
        }
    }
}
