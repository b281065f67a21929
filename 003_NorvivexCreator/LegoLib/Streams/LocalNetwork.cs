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
        /// The first IPv4 address of an adapter that is not down and lies in network/mask, or null
        /// when the machine has none there.
        /// </summary>
        public static IPAddress GetLocalIpAddress(IPAddress network, IPAddress mask)
        {
            byte[] maskBytes = mask.GetAddressBytes();
            byte[] netBytes = network.GetAddressBytes();

            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.OperationalStatus != OperationalStatus.Down)
                .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
                .Select(unicast => unicast.Address)
                .FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork
                    && address.GetAddressBytes().Select((b, i) => (b & maskBytes[i]) == (netBytes[i] & maskBytes[i])).All(same => same));
        }
    }
}
