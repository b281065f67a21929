/*
 * Marks node-info classes with a binding name and builds a name-to-constructor map for them.
 * MakeConstructorLookup scans the types of the executing assembly that are assignable to T. For
 * each ClassBinding name on such a type, it stores that type's public parameterless constructor,
 * so a caller can create a class from a name read from data.
 */
namespace Norvivex.Creator.General.ProjectFile
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=false)]
    internal class ClassBindingAttribute : Attribute
    {
        public ClassBindingAttribute(string className)
        {
            this.ClassName = className;
        }

        public string ClassName { get; private set; }

        public static IDictionary<string, ConstructorInfo> MakeConstructorLookup<T>()
        {
            Dictionary<string, ConstructorInfo> dictionary = new Dictionary<string, ConstructorInfo>();
            foreach (Module module in Assembly.GetExecutingAssembly().GetModules())
            {
                foreach (Type type in module.Assembly.GetTypes())
                {
                    if (typeof(T).IsAssignableFrom(type))
                    {
                        foreach (ClassBindingAttribute attribute in type.GetCustomAttributes(typeof(ClassBindingAttribute), false).OfType<ClassBindingAttribute>())
                        {
                            // When two classes use the same name, the type enumerated last wins; a
                            // type with no public parameterless constructor maps to null.
                            dictionary[attribute.ClassName] = type.GetConstructor(new Type[0]);
                        }
                    }
                }
            }
            return dictionary;
        }
    }
}
