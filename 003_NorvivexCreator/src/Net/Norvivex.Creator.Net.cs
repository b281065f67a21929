/*
 * Builds a system-mute state from a DSP reply and keeps the owning node. Mute is on only when the
 * reply's parameter text is exactly "ON". A null message, command or parameter leaves it off.
 */
namespace Norvivex.Creator.Net
{
    using Nodes;

    public class SystemMuteInfo
    {
        private SystemMuteInfo()
        {
            SystemMute = false;
        }

        public NetworkNode OwnerDSP { get; private set; }

        public bool SystemMute { get; private set; }

        public static SystemMuteInfo Parse(ActionMessage recvMessage, NetworkNode ownerDSP)
        {
            SystemMuteInfo retObj = new SystemMuteInfo();
            retObj.OwnerDSP = ownerDSP;

            if (recvMessage == null)
            {
                return retObj;
            }

            if (recvMessage.Command == null || recvMessage.Command.Parameters == null)
            {
                return retObj;
            }

            retObj.SystemMute = recvMessage.Command.Parameters == "ON";

            return retObj;
        }
    }
}
