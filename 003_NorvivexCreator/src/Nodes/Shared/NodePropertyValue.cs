using System.ComponentModel;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// A node property as a window binds it ("PropertyDictionary[name].Value"): reading gives the
    /// property's value, writing sets it; Value is announced again when the property changes.
    /// </summary>
    public class NodePropertyValue : INotifyPropertyChanged
    {
        public NodePropertyValue(CreatorProperty property)
        {
            Property = property;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public CreatorProperty Property { get; private set; }

        public object Value
        {
            get { return Property.GetValue(); }
            set
            {
                if (!Equals(Property.GetValue(), value))
                    Property.SetValue(value);
            }
        }

        /// <summary>Tells the bindings that the property's value changed.</summary>
        public void Refresh()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
        }
    }
}
