using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace LegoLib.Streams.Obfuscation
{
    /// <summary>
    /// Finds this machine's adapter address on a given network.
    /// </summary>
    public static class LocalNetwork
    {
        /// <summary>
        /// The first IPv4 address of an adapter that is not down and lies in network/mask, or whose
        /// own network holds it (the loopback adapter 127.0.0.1/8 serves a project on
        /// 127.0.5.0/24); null when the machine has none there.
        /// </summary>
        public static IPAddress GetLocalIpAddress(IPAddress network, IPAddress mask)
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.OperationalStatus != OperationalStatus.Down)
                .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
                .Where(unicast => unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                .Where(unicast => SameNetwork(unicast.Address, network, mask) || (unicast.IPv4Mask != null && SameNetwork(unicast.Address, network, unicast.IPv4Mask)))
                .Select(unicast => unicast.Address)
                .FirstOrDefault();
        }

        static bool SameNetwork(IPAddress address, IPAddress network, IPAddress mask)
        {
            byte[] maskBytes = mask.GetAddressBytes();
            byte[] netBytes = network.GetAddressBytes();
            return address.GetAddressBytes().Select((b, i) => (b & maskBytes[i]) == (netBytes[i] & maskBytes[i])).All(same => same);
        }
    }
}
