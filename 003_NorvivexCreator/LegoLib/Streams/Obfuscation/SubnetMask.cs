using System;
using System.Net;

namespace LegoLib.Streams.Obfuscation
{
    /// <summary>
    /// IPv4 subnet masks from their prefix length.
    /// </summary>
    public static class SubnetMask
    {
        /// <summary>
        /// The mask whose first networkBitCount bits are set, e.g. 24 gives 255.255.255.0.
        /// </summary>
        public static IPAddress CreateByNetworkBitCount(int networkBitCount)
        {
            if (networkBitCount < 0 || networkBitCount > 32)
            {
                throw new ArgumentOutOfRangeException("networkBitCount", networkBitCount, "An IPv4 prefix length is 0 to 32.");
            }

            uint mask = networkBitCount == 0 ? 0u : uint.MaxValue << (32 - networkBitCount);
            return new IPAddress(new[] { (byte)(mask >> 24), (byte)(mask >> 16), (byte)(mask >> 8), (byte)mask });
        }
    }
}
