/*
 * Turns a node property into the channel view model's LED flag by comparing the property's text
 * with the configured true value, ignoring letter case.
 */
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    public class LedChangeDataAdapter : ShureMutableMicBoolDataAdapter
    {
        public LedChangeDataAdapter(AbstractNode owner, string propertyName, object trueValue, object falseValue) : base(owner, propertyName, trueValue, falseValue)
        {

        }

        protected override void SetProperty(ShureChannelViewModel channel, CreatorProperty property)
        {
            // The false value passed to the constructor plays no part here, so any text that does
            // not match the true value switches the LED off.
            channel.Led = property.Value.ToString().ToLower() == TrueValue.ToString().ToLower();
        }
    }
}
