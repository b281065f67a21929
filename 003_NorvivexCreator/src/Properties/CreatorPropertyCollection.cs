/*
 * Keeps a node's properties in a list that holds their order and a dictionary keyed by name, and
 * every add, insert, remove and clear updates both so that lookups by index and by name agree.
 * Adding a property whose name is already present replaces the old one in the same position, while
 * inserting moves it to the new position. Remove and Clear raise Removed with the properties taken
 * out, but a replacement made by Add raises nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Norvivex.Creator.Properties
{
    /// <summary>
    /// Properties taken out of a collection.
    /// </summary>
    public class PropertiesEventArgs : EventArgs
    {
        public PropertiesEventArgs(IList<CreatorProperty> properties)
        {
            Properties = properties;
        }

        public IList<CreatorProperty> Properties { get; private set; }
    }

    /// <summary>
    /// The properties of a node in their definition order, found by index or by name.
    /// </summary>
    public class CreatorPropertyCollection : IEnumerable<CreatorProperty>
    {
        private readonly List<CreatorProperty> list = new List<CreatorProperty>();
        /// <summary>
        /// Holds one entry per name, pointing to the same object that sits in list.
        /// </summary>
        private readonly Dictionary<string, CreatorProperty> byName = new Dictionary<string, CreatorProperty>();

        /// <summary>Raised with the properties that were taken out of the collection.</summary>
        public event EventHandler<PropertiesEventArgs> Removed;

        public CreatorPropertyCollection()
        {
        }

        public CreatorPropertyCollection(IEnumerable<CreatorProperty> properties)
        {
            foreach (CreatorProperty property in properties)
            {
                Add(property);
            }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public CreatorProperty this[int index]
        {
            get { return list[index]; }
        }

        /// <summary>The property with the name, or null.</summary>
        public CreatorProperty this[string name]
        {
            get
            {
                CreatorProperty property;
                // Checking for null first returns null instead of letting the dictionary throw on
                // a null key.
                return name != null && byName.TryGetValue(name, out property) ? property : null;
            }
        }

        public IEnumerable<CreatorProperty> Values
        {
            get { return list; }
        }

        /// <summary>A property whose name is already there replaces the old one in its place.</summary>
        public void Add(CreatorProperty property)
        {
            if (property == null)
                return;
            CreatorProperty old;
            if (byName.TryGetValue(property.Name, out old))
            {
                // Replacing keeps the position: adding a new b to [a, b, c] gives [a, new b, c],
                // and the old b is not reported through Removed.
                list[list.IndexOf(old)] = property;
            }
            else
            {
                list.Add(property);
            }
            byName[property.Name] = property;
        }

        public void AddRange(IEnumerable<CreatorProperty> properties)
        {
            foreach (CreatorProperty property in properties)
            {
                Add(property);
            }
        }

        public void Insert(int index, CreatorProperty property)
        {
            if (property == null)
                return;
            // Any property with the same name is removed first and reported through Removed; when
            // there is none, Remove(null) returns false and does nothing.
            Remove(this[property.Name]);
            // The index is applied after that removal, and an index past the end appends. For
            // example, inserting a new b at 5 into [a, b, c] gives [a, c, new b]. A negative index
            // throws from List.Insert.
            list.Insert(Math.Min(index, list.Count), property);
            byName[property.Name] = property;
        }

        public bool Remove(CreatorProperty property)
        {
            // A property that is not in the list returns false and leaves byName untouched.
            if (property == null || !list.Remove(property))
                return false;
            byName.Remove(property.Name);
            // The event is raised after both structures are updated, so handlers see the
            // collection without the property.
            Removed?.Invoke(this, new PropertiesEventArgs(new[] { property }));
            return true;
        }

        public bool Remove(string name)
        {
            return Remove(this[name]);
        }

        public void RemoveAt(int index)
        {
            // An index out of range throws from the list indexer before anything is removed.
            Remove(list[index]);
        }

        public void Clear()
        {
            // The snapshot keeps the removed properties in their original order for the handlers,
            // and an empty collection raises no event.
            CreatorProperty[] removed = list.ToArray();
            list.Clear();
            byName.Clear();
            if (removed.Length > 0)
                Removed?.Invoke(this, new PropertiesEventArgs(removed));
        }

        public bool Contains(string name)
        {
            return name != null && byName.ContainsKey(name);
        }

        public bool Contains(CreatorProperty property)
        {
            // Unlike the lookup by name, this compares against the list item by item.
            return property != null && list.Contains(property);
        }

        public int IndexOf(CreatorProperty property)
        {
            return list.IndexOf(property);
        }

        public bool TryGet(string name, out CreatorProperty property)
        {
            property = this[name];
            return property != null;
        }

        public string[] GetPropertyNames()
        {
            string[] names = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                names[i] = list[i].Name;
            }
            return names;
        }

        public CreatorProperty[] ToArray()
        {
            return list.ToArray();
        }

        public IEnumerator<CreatorProperty> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
