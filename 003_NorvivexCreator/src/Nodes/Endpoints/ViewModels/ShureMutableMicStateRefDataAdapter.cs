/*
 * Follows the same flow as the non-nullable state adapter, but here states are nullable, null is
 * the base default, and a channel that is not available resolves to Off rather than Unavailable.
 */
using System.Collections.Generic;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    public class ShureMutableMicStateRefDataAdapter : ShureMutableMicStateDataAdapterBase<ShureChannelState?>
    {
        protected override bool ResolveChannelState(ShureMutableMicStateDataAdapterBase<ShureChannelState?> adapter, AbstractNode owner, int index, CreatorProperty property, out ShureChannelState? output)
        {
            // Null marks a property this adapter does not handle, and the false return tells the
            // caller to skip it.
            output = null;

            if (property.Name == PropertyName)
            {
                // With no availability check, or one that returns false for this index, the state
                // becomes Off; otherwise GetProperty decides.
                output = CheckAvailable != null && CheckAvailable(index) ? adapter.GetProperty() : ShureChannelState.Off;
                return true;
            }

            return false;
        }

        protected override void SetChannelState(ShureChannelViewModel channel, ShureChannelState? newState)
        {
            // The view model holds a non-nullable state, so a null state is shown as Unknown.
            channel.State = newState ?? ShureChannelState.Unknown;
        }

        public ShureMutableMicStateRefDataAdapter(AbstractNode owner, CheckAvailableDelegate checkAvailable, string propertyName, IDictionary<ShureChannelState?, object> remapTable) : base(owner, checkAvailable, propertyName, remapTable, null)
        {
        }
    }
}
