using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// Follows a two-valued node property (TrueValue/FalseValue) onto a channel.
    /// </summary>
    public abstract class ShureMutableMicBoolDataAdapter
    {
        protected ShureMutableMicBoolDataAdapter(AbstractNode owner, string propertyName, object trueValue, object falseValue)
        {
            Owner = owner;
            PropertyName = propertyName;
            TrueValue = trueValue;
            FalseValue = falseValue;
        }

        public AbstractNode Owner { get; private set; }

        public string PropertyName { get; private set; }

        public object TrueValue { get; private set; }

        public object FalseValue { get; private set; }

        /// <summary>
        /// Applies a property change to the channel when it is this adapter's property.
        /// </summary>
        public void Update(ShureChannelViewModel channel, CreatorProperty property)
        {
            if (property != null && property.Name == PropertyName && property.Value != null)
            {
                SetProperty(channel, property);
            }
        }

        protected abstract void SetProperty(ShureChannelViewModel channel, CreatorProperty property);
    }
}
