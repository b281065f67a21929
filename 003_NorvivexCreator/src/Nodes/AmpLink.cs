/*
 * Describes a link node of the AmpLink kind and which ports it may be wired to; its SoIP channel
 * prefix is AmpLink and its labels match only other AmpLink nodes.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
    public class AmpLink : ESPLinkTx, IRestrictsPortLinks
    {
        /// <summary>
        /// An amp-link target port is allowed whatever the direction. Past the SPModuleNode case,
        /// only sending to another AmpLink or to a device node that owns the target port passes, so
        /// any other receive is refused.
        /// </summary>
        public bool AllowsConnection(IGoPort fromPort, IRestrictsPortLinks to, IGoPort toPort, PortCommunicationDirection direction)
        {
            // Inputs.
            if (toPort.IsAmpLinkPort())
            {
                return true;
            }

            // Receiving from a port whose parent is an SPModuleNode is always allowed.
           if (direction == PortCommunicationDirection.Receiving && toPort.GetParentNode() is SPModuleNode)
                {
                    return true;
                }

            // Outputs.
            return PortCommunicationDirection.Sending == direction &&
                   (to is AmpLink || DeviceNode.DeviceOwnsAmpLinkPort(to as DeviceNode, toPort));
        }

        protected override string GetSoIPChannelPrefix()
        {
            return "AmpLink";
        }

        public override bool IsLabelCompatibleTypeTo(ICreatorObject other)
        {
            return other is AmpLink;
        }
    }
}
