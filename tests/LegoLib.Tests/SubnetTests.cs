/*
 * Checks the subnet and address arithmetic behind adapter binding and network scanning, with
 * worked masks, broadcasts and address numbers.
 */
using System;
using System.Net;
using LegoLib.Streams.Obfuscation;
using Norvivex.Creator.General;
using Norvivex.LegoLib;
using Xunit;

namespace LegoLib.Tests
{
    // The TFTP server binds to the adapter that SubnetMask and LocalNetwork find for the project
    // network; the scanner and the gateway manager use the broadcast and number conversions.
    public class SubnetTests
    {
        [Theory]
        [InlineData(0, "0.0.0.0")]
        [InlineData(8, "255.0.0.0")]
        [InlineData(20, "255.255.240.0")]
        [InlineData(26, "255.255.255.192")]
        [InlineData(32, "255.255.255.255")]
        public void MaskHasTheFirstBitsSet(int bits, string mask)
        {
            // The prefix sets that many high bits: 20 is two full octets plus four bits, 11110000,
            // giving 255.255.240.0.
            Assert.Equal(IPAddress.Parse(mask), SubnetMask.CreateByNetworkBitCount(bits));
        }

        [Fact]
        public void PrefixLongerThanAnAddressIsRefused()
        {
            // An IPv4 address has only 32 bits, so 33 is out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => SubnetMask.CreateByNetworkBitCount(33));
        }

        [Fact]
        public void LocalAddressIsTheAdapterOnTheProjectNetwork()
        {
            Assert.Equal(IPAddress.Loopback, LocalNetwork.GetLocalIpAddress(IPAddress.Parse("127.0.0.0"), SubnetMask.CreateByNetworkBitCount(8)));
            // 198.51.100.0/24 is a documentation network, which no adapter here is on.
            Assert.Null(LocalNetwork.GetLocalIpAddress(IPAddress.Parse("198.51.100.0"), SubnetMask.CreateByNetworkBitCount(24)));
        }

        [Fact]
        public void BroadcastSetsTheHostBits()
        {
            Assert.Equal(IPAddress.Parse("192.168.1.255"), IPAddress.Parse("192.168.1.20").GetBroadcastAddress(IPAddress.Parse("255.255.255.0")));
            Assert.Equal(IPAddress.Parse("10.1.1.63"), IPAddress.Parse("10.1.1.20").GetBroadcastAddress(IPAddress.Parse("255.255.255.192")));
        }

        [Fact]
        public void AddressNumbersOrderLikeTheAddresses()
        {
            ulong low, high;
            Assert.True(Utility.ConvertIpToLong("192.168.1.2", out low));
            Assert.True(Utility.ConvertIpToLong("192.168.2.1", out high));
            // The octets are packed high first, C0 A8 01 02, so numeric order follows address
            // order.
            Assert.Equal(0xC0A80102UL, low);
            Assert.True(low < high);

            string address;
            Utility.ConvertLongToIp(0xC0A80102UL, out address);
            Assert.Equal("192.168.1.2", address);

            // Three octets are refused.
            Assert.False(Utility.ConvertIpToLong("192.168.1", out low));
        }
    }
}
