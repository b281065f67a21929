using System;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Nodes.Devices
{
    /// <summary>
    /// Follows the remote debug logging status of one processor at one address. ESP makes a new
    /// one whenever its address changes and disposes the old one; a processor without a valid
    /// address gets none.
    /// </summary>
    public sealed class RemoteDebugLoggingStatusManager : IDisposable
    {
        private RemoteDebugLoggingStatusManager(ESP device, string ipAddress)
        {
            Device = device;
            IPAddress = ipAddress;
        }

        public ESP Device { get; private set; }

        public string IPAddress { get; private set; }

        /// <summary>A manager for the processor's current address, or null when it has none.</summary>
        public static RemoteDebugLoggingStatusManager TryCreate(ESP device)
        {
            if (device == null || string.IsNullOrEmpty(device.IPAddress) || !Utility.IsValidIpAddressFormat(device.IPAddress))
                return null;
            return new RemoteDebugLoggingStatusManager(device, device.IPAddress);
        }

        public void Dispose()
        {
            Device = null;
            IPAddress = null;
        }
    }
}
