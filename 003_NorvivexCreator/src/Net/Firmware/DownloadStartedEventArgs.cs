/*
 * Carries the client IP address and file name of a firmware download that has begun, both fixed
 * when the object is built.
 */
using System;

namespace Norvivex.Creator.Net.Firmware
{
    public class DownloadStartedEventArgs : EventArgs
    {
        public string ClientIpAddress { get; private set; }

        public string Filename { get; private set; }


        public DownloadStartedEventArgs(string clientIpAddress, string filename)
        {
            this.ClientIpAddress = clientIpAddress;
            this.Filename = filename;
        }
    }
}
