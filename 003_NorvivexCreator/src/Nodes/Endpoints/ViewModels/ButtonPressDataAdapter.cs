/*
 * Turns a node property into the channel view model's button-pressed flag by comparing the
 * property's text with the configured true value, ignoring letter case.
 */
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    public class ButtonPressDataAdapter : ShureMutableMicBoolDataAdapter
    {
        public ButtonPressDataAdapter(AbstractNode owner, string propertyName, object trueValue, object falseValue) : base(owner, propertyName, trueValue, falseValue)
        {

        }

        protected override void SetProperty(ShureChannelViewModel channel, CreatorProperty property)
        {
            // A value of "TRUE" against a TrueValue of true compares "true" with "true" and sets
            // the flag; any other text clears it.
            channel.ButtonPressed = (property.Value.ToString().ToLower() == TrueValue.ToString().ToLower());
        }
    }
}
