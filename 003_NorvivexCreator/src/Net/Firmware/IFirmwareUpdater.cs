using Norvivex.Creator.Net;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Net.Firmware
{
  /// <summary>
  /// ProgressChangeHandler EventHandler
  /// </summary>
  internal delegate void FirmwareUpdateProgressChangedEventHandler(object sender, FirmwareUpdateProgressChangedEventArgs e);

  /// <summary>
  /// Firmware updater that does updating of the firmware
  /// </summary>
  interface IFirmwareUpdater
  {
    /// <summary>
    /// Occurs when [progress changed].
    /// </summary>
    event FirmwareUpdateProgressChangedEventHandler ProgressChanged;

    /// <summary>
    /// Updates the firmware.
    /// </summary>
    /// <param name="currentVersion">A version number. This is the current firmware version of the target device</param>
    /// <param name="firmwarePath">The path to the updated firmware</param>
    /// <param name="skipStartFirmwareUpdate">if set to <c>true</c> [skip start firmware update]. When true, START M<n> is not sent to the device (i.e. beamer)</param>
    /// <param name="device">The device to be updated</param>
    /// <param name="isWaitAfterRequired">if set to <c>true</c>, wait for the device to reboot after flashing.</param>
    /// <param name="progressDisplay">Progress display</param>
    /// <param name="message">Error message on failure, blank on success</param>
    /// <returns>
    ///   <c>true</c> if success, otherwise <c>false</c>.
    /// </returns>
    bool UpdateFirmware(FileVersion currentVersion, string firmwarePath, bool skipStartFirmwareUpdate, Nodes.Devices.INetworkDevice device, bool isWaitAfterRequired, Nodes.Devices.IProgress progressDisplay, ref string message);
  }
}
