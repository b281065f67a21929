using System;
using System.Collections.Generic;
using System.Linq;

namespace Norvivex.Creator.General.ProjectFile
{
    /// <summary>
    /// Names a property of a node class that the project file neither writes nor reads, e.g.
    /// [UnserializableProperty("logicSrcInitType")]. A class inherits the names of its bases.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class UnserializablePropertyAttribute : Attribute
    {
        private static readonly Dictionary<Type, HashSet<string>> namesByType = new Dictionary<Type, HashSet<string>>();

        public UnserializablePropertyAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }

        /// <summary>
        /// The names of the properties of obj's class that are left out of the project file;
        /// empty for a class without the attribute or a null obj.
        /// </summary>
        public static HashSet<string> Get(object obj)
        {
            if (obj == null)
            {
                return new HashSet<string>();
            }

            Type type = obj.GetType();
            lock (namesByType)
            {
                HashSet<string> names;
                if (!namesByType.TryGetValue(type, out names))
                {
                    names = new HashSet<string>(type.GetCustomAttributes(typeof(UnserializablePropertyAttribute), true)
                        .Cast<UnserializablePropertyAttribute>()
                        .Select(attribute => attribute.PropertyName));
                    namesByType[type] = names;
                }
                return names;
            }
        }
    }
}
