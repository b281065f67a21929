using System.Net;
using System.Text.RegularExpressions;

namespace Norvivex.LegoLib
{
    /// <summary>
    /// IPv4 address helpers called on strings and addresses.
    /// </summary>
    public static class NetworkExtensions
    {
        private static readonly Regex DottedQuad = new Regex(@"^(25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[1-9]?[0-9])(\.(25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[1-9]?[0-9])){3}$");

        /// <summary>
        /// True for exactly four dot-separated decimal numbers 0 to 255 ("192.168.0.1"); false
        /// for null, blanks, shorter forms that IPAddress.Parse would accept ("10.1") and anything
        /// around the address.
        /// </summary>
        public static bool IsValidIpAddressFormat(this string address)
        {
            return address != null && DottedQuad.IsMatch(address);
        }

        /// <summary>
        /// The directed broadcast address of the subnet that address lies in: its host bits (the
        /// bits clear in mask) all set, e.g. 192.168.1.20 / 255.255.255.0 gives 192.168.1.255.
        /// </summary>
        public static IPAddress GetBroadcastAddress(this IPAddress address, IPAddress mask)
        {
            byte[] bytes = address.GetAddressBytes();
            byte[] maskBytes = mask.GetAddressBytes();
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] |= (byte)~maskBytes[i];
            }
            return new IPAddress(bytes);
        }
    }
}
