using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Norvivex.LegoLib.Util;
using Norvivex.Creator.Nodes;


namespace Norvivex.Creator.Net
{
    /// <summary>
    /// interface for implementing device sets ("containers") in DeviceLists dictionary
    /// </summary>
    interface IDeviceSet
    {
        /// <summary>
        /// add device to hardware list
        /// </summary>
        /// <param name="device">device node to add</param>
        /// <returns>true if added, false otherwise</returns>
        bool AddNetworkDevice(VersionedNetworkDevice device, bool fromGoOnline, bool notNew);

        /// <summary>
        /// get/set types (each device set can hold multiple types)
        /// </summary>
        IEnumerable<Define.DeviceTypes> AssociatedTypes { get; }

        // Hardware with conditions that allow going online
        bool CanGoOnline { get; }

        /// <summary>
        /// create software device node for every new hardware device
        /// </summary>
        /// <param name="fromGoOnline">true if instigated from go online</param>
        /// <param name="scanInfo">optional -- scan info to limit scan to instigated network adapter</param>
        /// <param name="newHardware">optional -- scan results for instigated network adapter</param>
        /// <param name="projectMask">optional -- mask of dsp models to filter on (all)</param>
        /// <returns>true if Matched list contains any devices</returns>
        bool CreateConfigSwDevicesMatchingHWdevices(bool fromGoOnline, bool fullScan, ScanInfo scanInfo, ScanResult newHardware, int projectMask);
        /// <summary>
        /// Overload that also takes isreconnect, for a device reconnecting rather than being found
        /// new.
        /// </summary>
        bool CreateConfigSwDevicesMatchingHWdevices(bool fromGoOnline, bool fullScan, ScanInfo scanInfo, ScanResult newHardware, int projectMask, bool isreconnect);

        /// <summary>
        /// scan results may be stale. remove unmatched (too long?) keeping only configured devices.
        /// do NOT call this method until after scan result query attempts are complete.
        /// </summary>
        /// <param name="projectAddresses">IP address from each dsp project</param>
        void FilterUnmatched(IEnumerable<string> projectAddresses);

        // returns list of other devices that are "generic"(matched to this device set).
        IEnumerable<VersionedNetworkDevice> GenericMatched { get; }

        // returns list of other devices that are "generic"(new to this device set).
        IEnumerable<VersionedNetworkDevice> GenericNew { get; }

        // returns list of other devices that are "generic"(unmatched to this device set).
        IEnumerable<VersionedNetworkDevice> GenericUnmatched { get; }

        /// <summary>
        /// get count of errors associated with online parameters
        /// </summary>
        /// <returns>0 if all params and no unmatched, else count of params with errors + unmatched count</returns>
        int GetErrorCount(bool fromGoOnline);

        /// <summary>
        /// flag indicating there are matched devices
        /// </summary>
        bool HasMatched { get; }

        /// <summary>
        /// flag indicating there are new devices
        /// </summary>
        bool HasNew { get; }

        /// <summary>
        /// Make resolved device configSw, but without membership in (config) project, until later.
        /// </summary>
        /// <param name="newHardware">scan result for the new hardware device</param>
        /// <returns>the made device</returns>
        VersionedNetworkDevice MakeNew(ScanResult newHardware);

        /// <summary>
        /// perform some actions when overlay starts -- anything that involves creating overlay proxy
        /// </summary>
        void OnOverlayDownload();

        /// <summary>
        /// Display a list of error messages to the user.
        /// </summary>
        /// <remarks>
        /// OtherErrorMessages() will look at the count variable to see if there are messages to display.
        /// If the count is not zero, we will increase it by the number of messages added to the list of output.
        /// </remarks>
        void OtherErrorMessages(List<string> output, ref int warningCount);

        /// <summary>
        /// Remove the device from the matched list
        /// </summary>
        void RemoveMatched(VersionedNetworkDevice device);

        /// <summary>
        /// remove all unmatched devices
        /// </summary>
        void RemoveUnmatched();

        /// <summary>
        /// try to match unmatched to new
        /// </summary>
        /// <returns>true if anything matched</returns>
        bool ResolveUnmatched(ScanResult result);

        /// <summary>
        /// scan network device
        /// </summary>
        /// <param name="scanInfo">scan setup info</param>
        /// <param name="logMessage">log any info here (display)</param>
        /// <returns>true if actually ran, false otherwise</returns>
        bool ScanNetwork(ScanInfo scanInfo, Action<string> logMessage);

        /// <summary>
        /// copy device PANELS from existing hardware to device (non-generic) new or unmatched lists.
        /// call this if this device was in DeviceLists before calling CreateConfigSwDevicesMatchingHWdevices.
        /// </summary>
        void SetUnmatchedFromGlobalAbstract();

        /// <summary>
        /// Acts on the unmatched devices; it neither takes arguments nor returns a result, so
        /// callers learn nothing about what changed.
        /// </summary>
        void TryOrphanUnmatchedDevices();
    }
}
