using System;

namespace Norvivex.Creator.Net.Firmware
{
    /// <summary>
    /// Percentage and byte count are given separately; nothing here checks that they agree.
    /// </summary>
    public class DownloadProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The progress as a percentage of the total to download, between 0 - 100.
        /// </summary>
        public int ProgressPercentage { get; private set; }

        /// <summary>
        /// The IP address of the unit downloading the firmware.
        /// </summary>
        public string ClientIpAddress { get; private set; }

        /// <summary>
        /// Total bytes received by the DownloadHandler.
        /// </summary>
        public int ProgressTotalBytes { get; private set; }


        /// <summary>
        /// Values are stored as given; the 0-100 range is not enforced.
        /// </summary>
        public DownloadProgressChangedEventArgs(string clientIpAddress, int progressPercentage, int progressTotalBytes)
        {
            this.ClientIpAddress = clientIpAddress;
            this.ProgressPercentage = progressPercentage;
            this.ProgressTotalBytes = progressTotalBytes;
        }
    }
}
