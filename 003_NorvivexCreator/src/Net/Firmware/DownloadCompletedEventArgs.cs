using System;

namespace Norvivex.Creator.Net.Firmware
{
    /// <summary>
    /// Carries the result of one client's download; a null or blank message means success.
    /// </summary>
    public class DownloadCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// The IP address of the client to download the Firmware
        /// </summary>
        public string ClientIpAddress { get; private set; }

        /// <summary>
        /// The error string that describes what went wrong.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Check's if an error occured.
        /// </summary>
        /// <remarks>Useful for checking to see if an error occured, since controlling code tends to not want to know what the error is. It doesn't care.</remarks>
        public bool HasError { get { return !String.IsNullOrWhiteSpace(this.ErrorMessage); } }

        /// <summary>
        /// Leave errorMessage out to report success, since HasError treats only non-blank text as
        /// an error.
        /// </summary>
        public DownloadCompletedEventArgs(string clientIpAddress, string errorMessage = null)
        {
            this.ClientIpAddress = clientIpAddress;
            this.ErrorMessage = errorMessage;
        }
    }
}
