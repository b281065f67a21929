/*
 * Resolves a channel's state from a node property and writes it to the channel view model, using
 * the shared state-adapter base with a non-nullable state and Unknown as its default.
 */
using System.Collections.Generic;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    public class ShureMutableMicStateDataAdapter : ShureMutableMicStateDataAdapterBase<ShureChannelState>
    {
        /// <summary>
        /// Returns false and leaves Unknown when the property is not the watched one, so the caller
        /// can ignore it.
        /// </summary>
        protected override bool ResolveChannelState(ShureMutableMicStateDataAdapterBase<ShureChannelState> adapter, AbstractNode owner, int index, CreatorProperty property, out ShureChannelState output)
        {
            output = ShureChannelState.Unknown;
            
            if (property.Name == PropertyName)
            {
                // A missing availability check counts as unavailable, as does one returning false
                // for this channel index; otherwise the adapter's GetProperty result is used.
                output = CheckAvailable != null && CheckAvailable(index) ? adapter.GetProperty() : ShureChannelState.Unavailable;
                return true;
            }

            return false;
        }

        protected override void SetChannelState(ShureChannelViewModel channel, ShureChannelState newState)
        {
            channel.State = newState;
        }

        public ShureMutableMicStateDataAdapter(AbstractNode owner, CheckAvailableDelegate checkAvailable, string propertyName, IDictionary<ShureChannelState, object> remapTable) : base(owner, checkAvailable, propertyName, remapTable, ShureChannelState.Unknown)
        {
        }
    }
}
