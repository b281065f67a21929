/*
 * Stores a single integer type number on an enum member; AllowMultiple = false permits at most one
 * per member.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Norvivex.Creator.Net.Dante
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class TypeNumberAttribute : Attribute
    {
        public TypeNumberAttribute(int value) 
        {
            this.Value = value;
        }

        public int Value { get; private set; }

        /// <summary>
        /// Returns defaultValue when the member has no attribute. The target must be a named
        /// member, as in PortLabelsAttribute.Get.
        /// </summary>
        public static int Get(Enum target, int defaultValue)
        {
            var targetType = target.GetType();
            var memInfo = targetType.GetField(Enum.GetName(targetType, target));
            var attributes = memInfo.GetCustomAttributes<TypeNumberAttribute>();

            if (null != attributes && 0 < attributes.Count())
            {
                return attributes.First().Value;
            }

            return defaultValue;
        }
    }
}
