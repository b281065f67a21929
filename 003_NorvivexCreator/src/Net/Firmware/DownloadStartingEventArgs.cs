using System;

namespace Norvivex.Creator.Net.Firmware
{
    /// <summary>
    /// Filename has a public setter, so a handler can change the file that will be downloaded.
    /// </summary>
    public class DownloadStartingEventArgs : EventArgs
    {
        /// <summary>
        /// The IP address of the client to download the Firmware
        /// </summary>
        public string ClientIpAddress { get; private set; }

        /// <summary>
        /// The Filename to be downloaded
        /// </summary>
        public string Filename { get; set; }


        /// <summary>
        /// Only Filename can change after construction; ClientIpAddress stays fixed.
        /// </summary>
        public DownloadStartingEventArgs(string clientIpAddress, string filename)
        {
            this.ClientIpAddress = clientIpAddress;
            this.Filename = filename;
        }
    }
}
