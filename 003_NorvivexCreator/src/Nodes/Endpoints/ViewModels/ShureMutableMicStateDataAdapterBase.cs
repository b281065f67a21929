using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// Turns a node property into a channel state: the property's value is looked up in the remap
    /// table (state to device value); a value that is not in the table gives the default state.
    /// Subclasses decide which property a channel follows and how the state is applied.
    /// </summary>
    public abstract class ShureMutableMicStateDataAdapterBase<T>
    {
        protected ShureMutableMicStateDataAdapterBase(AbstractNode owner, CheckAvailableDelegate checkAvailable, string propertyName, IDictionary<T, object> remapTable, T defaultValue)
        {
            Owner = owner;
            CheckAvailable = checkAvailable;
            PropertyName = propertyName;
            RemapTable = remapTable ?? new Dictionary<T, object>();
            DefaultValue = defaultValue;
        }

        public AbstractNode Owner { get; private set; }

        public CheckAvailableDelegate CheckAvailable { get; private set; }

        public string PropertyName { get; private set; }

        public IDictionary<T, object> RemapTable { get; private set; }

        public T DefaultValue { get; private set; }

        /// <summary>
        /// The state that the property's current value stands for.
        /// </summary>
        public T GetProperty()
        {
            CreatorProperty property;
            if (!Owner.TryGetProperty(PropertyName, out property) || property.Value == null)
            {
                return DefaultValue;
            }
            string value = property.Value.ToString();
            var match = RemapTable.Where(x => x.Value != null && string.Equals(x.Value.ToString(), value, System.StringComparison.OrdinalIgnoreCase)).ToList();
            return match.Count > 0 ? match[0].Key : DefaultValue;
        }

        /// <summary>
        /// Applies a property change to the channel (index from 0) when it concerns this adapter.
        /// </summary>
        public void Update(ShureChannelViewModel channel, int index, CreatorProperty property)
        {
            T state;
            if (ResolveChannelState(this, Owner, index, property, out state))
            {
                SetChannelState(channel, state);
            }
        }

        protected abstract bool ResolveChannelState(ShureMutableMicStateDataAdapterBase<T> adapter, AbstractNode owner, int index, CreatorProperty property, out T output);

        protected abstract void SetChannelState(ShureChannelViewModel channel, T newState);
    }
}
