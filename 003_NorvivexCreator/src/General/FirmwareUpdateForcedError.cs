using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// Firmware update errors a tester forces (FirmwareUpdateErrorsDialog): the update code asks
    /// IsErrorActive at each step and fails there when the step's error is the active one. In
    /// one-shot mode an error fires once and then clears.
    /// </summary>
    public static class FirmwareUpdateForcedError
    {
        public enum Error
        {
            None,
            IsOnline,
            FileMissing,
            FileMissing2,
            FileMissingUsb,
            UsbDisconnected,
            ZeroLengthFile,
            DeviceTypeMismatch,
            TftpTransferFailed,
            NoUploadResponse,
            WriteBlockFailed,
            NoChecksumResponse,
            ChecksumFailed,
            NoUnpackResponse,
            UnpackingFailed,
            NoVerifyResponse,
            VerifyFailed,
            NoCopyResponse,
            CopyFailed,
            NoDoneResponse,
            DoneFailed,
            NoRebootResponse
        }

        public static Error ActiveError { get; set; }

        public static bool OneShot { get; set; }

        public static bool IsErrorActive(Error error)
        {
            if (error == Error.None || ActiveError != error)
            {
                return false;
            }
            if (OneShot)
            {
                ActiveError = Error.None;
            }
            return true;
        }

        /// <summary>
        /// The error's name in words: NoUploadResponse gives "No Upload Response".
        /// </summary>
        public static string GetDescriptionFromError(Error error)
        {
            return Regex.Replace(error.ToString(), "(?<=[a-z0-9])(?=[A-Z])", " ");
        }

        public static Error GetErrorFromDescription(string description)
        {
            return Enum.GetValues(typeof(Error)).Cast<Error>().FirstOrDefault(error => GetDescriptionFromError(error) == description);
        }
    }
}
