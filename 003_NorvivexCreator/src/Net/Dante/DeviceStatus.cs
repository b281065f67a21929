namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// The status of the remote devices
    /// </summary>
    public enum DeviceStatus
    {
        /// <summary>
        /// The device status is connected
        /// </summary>
        CONNECTED,                      // Connected
        /// <summary>
        /// The device status is not connected
        /// </summary>
        NOTCONNECTED,                   // Not connected
        /// <summary>
        /// The device status is not authorized
        /// </summary>
        NOTAUTHORIZED,                  // Connected, but not authorized
    }
}
