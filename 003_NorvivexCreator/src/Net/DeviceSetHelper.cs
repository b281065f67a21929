/*
 * Compares a project device with a scan result: TestForMatch needs equal type, IP and MAC, while
 * TestForMatchPsxDevices ignores the MAC.
 */
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Net
{
    public static class DeviceSetHelper
    {
        /// <summary>
        /// DeviceSet.ResolveUnmatched uses this to check whether the hardware is already matched.
        /// </summary>
        public static bool TestForMatch( VersionedNetworkDevice device, ScanResult result )
        {
            return device.DeviceType == result.DeviceType &&
                   device.IPAddress == result.IPAddress &&
                   device.MacAddress == result.MacAddress;
        }

        public static bool TestForMatchPsxDevices( VersionedNetworkDevice device, ScanResult result )
        {
            return device.DeviceType == result.DeviceType && device.IPAddress == result.IPAddress;
        }
    }
}
