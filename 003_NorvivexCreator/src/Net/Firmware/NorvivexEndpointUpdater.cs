/*
 * Updates a networked device's firmware in up to six attempts. Each attempt may first send a UDP
 * FWUPDATE command and wait ten seconds for the device to enter TFTP mode, then uploads the image
 * with the Tftp.Net library. The upload runs asynchronously: TransferFirmware starts it and blocks
 * on an AutoResetEvent that the OnFinished or OnError callbacks set. The transfer field, checked
 * under transferLock, lets callbacks from an abandoned transfer be ignored. After a completed
 * upload the device is asked to flash the file, and success also needs its reply to contain
 * SUCCESS. Each phase reports progress through ProgressChanged as a whole percentage tagged with a
 * FirmwareUpdateState.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Norvivex.Creator.Net.Firmware
{
    internal class NorvivexEndpointUpdater : IFirmwareUpdater
    {
        #region Constants and Fields

        /// <summary>
        /// Milliseconds; in this class the constructor replaces it straight away with the caller's
        /// timeout.
        /// </summary>
        public static readonly int DefaultTimeout = 60000; // 60 second timeout

        // synchronization data
        private System.Threading.AutoResetEvent transferEventHandle = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// Guards transfer, transferSuccessful and the event reset, because the Tftp.Net callbacks
        /// arrive while TransferFirmware is blocked waiting.
        /// </summary>
        private object transferLock = new object();

        // For control of transfer process
        private Tftp.Net.ITftpTransfer transfer;
        /// <summary>
        /// Stored by the OnFinished and OnError callbacks and returned by TransferFirmware as its
        /// result.
        /// </summary>
        private bool transferSuccessful;
        private long firmwareSize;
        /// <summary>
        /// Counts non-fatal errors that OnError has tolerated, compared against the transfer's
        /// RetryCount.
        /// </summary>
        private int retryAttempt;
        /// <summary>
        /// Keeps OnError to a single cancel per transfer; cleared at the start of each
        /// TransferFirmware call.
        /// </summary>
        private bool transferCancelled;

        #endregion

        #region Properties

        public System.Net.IPAddress IPAddress { get; private set; }

        public int Timeout { get; set; }


        #endregion

        public event FirmwareUpdateProgressChangedEventHandler ProgressChanged;
        
        /// <summary>
        /// device.IPAddress must parse as an IP address, or IPAddress.Parse throws. The timeout
        /// argument is in milliseconds, replaces the default, and sets how long each upload wait
        /// lasts.
        /// </summary>
        public NorvivexEndpointUpdater(Norvivex.Creator.Nodes.Devices.INetworkDevice device, int port,
            int blockSize, Tftp.Net.TftpTransferMode transferMode, int timeout)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            IPAddress = System.Net.IPAddress.Parse(device.IPAddress);
            Timeout = DefaultTimeout; // set some non-zero default value
            Port = port;
            BlockSize = blockSize;
            TransferMode = transferMode;
            Timeout = timeout;
        }

        /// <summary>
        /// Tries up to six times, attempts 0 through 5. The first upload that completes is flashed
        /// and ends the loop, and the flash reply becomes the caller's message.
        /// </summary>
        public bool UpdateFirmware(Norvivex.Creator.General.FileVersion currentVersion, string firmwarePath, 
            bool skipStartFirmwareUpdate, Norvivex.Creator.Nodes.Devices.INetworkDevice device, bool isWaitAfterRequired, 
            Norvivex.Creator.Nodes.Devices.IProgress progressDisplay, ref string message)
        {
            var attempts = 0;
            var success = false;

            message = "success";
            for (attempts = 0; attempts <= 5; attempts++)
            {
                if (skipStartFirmwareUpdate)
                {
                    // Skipping the command reports 10 percent (0.1 × 100) at once instead of the
                    // ten-second reboot wait.
                    this.UpdateProgress(FirmwareUpdateState.Starting, 0.1);
                }
                else
                {
                    this.StartFirmwareUpdate(currentVersion);
                }

                success = this.TransferFirmware(firmwarePath);
                if (success)
                {
                    message = this.FlashFirmware(device, isWaitAfterRequired, firmwarePath, progressDisplay);
                    break;
                }
            }

            // Success also needs the flash reply to contain SUCCESS in any letter case, and a
            // forced VerifyFailed test error turns any result into failure.
            if (!message.ToUpper().Contains("SUCCESS") || Norvivex.Creator.General.FirmwareUpdateForcedError.IsErrorActive(Norvivex.Creator.General.FirmwareUpdateForcedError.Error.VerifyFailed))
            {
                success = false;
            }

            return success;
        }

        #region Private Methods

        private void StartFirmwareUpdate(Norvivex.Creator.General.FileVersion currentVersion)
        {
            // The default command carries the argument 1, and engineering builds get the bare
            // command.
            var message = "FWUPDATE 1\r";
            // Engineering versions appear to support legacy FW Update.
            if (IsEngineeringVersion(currentVersion))
            {
                message = "FWUPDATE\r";
            }
            if (!Norvivex.Creator.General.FirmwareUpdateForcedError.IsErrorActive(Norvivex.Creator.General.FirmwareUpdateForcedError.Error.NoUploadResponse))
            {
                // Sent to UDP port 49494 with no reply awaited; the forced NoUploadResponse test
                // error suppresses it.
                Norvivex.Creator.Net.UDP.UdpCommunicator.Instance.SendMessageNoReply(this.IPAddress.ToString(), message, 49494);
            }

            // Give the device time to reboot into TFTP mode.
            for (int i = 0; i < 10; i++)
            {
                // Reports 0, 10, … 90 percent over about ten one-second blocking waits.
                UpdateProgress(FirmwareUpdateState.Starting, i / 10.0d);
                System.Threading.Tasks.Task.Delay(1000).Wait();
            }
        }

        private static bool IsEngineeringVersion(Norvivex.Creator.General.FileVersion version)
        {
            // Major 0 with minor 90 to 99 counts as engineering: 0.95 does, but 0.100 and 1.95 do
            // not.
            return ((version.Version.Major == 0) && (version.Version.Minor >= 90) && (version.Version.Minor < 100));
        }

        #endregion
        public int Port
        {
            get; set;
        }
        public int BlockSize
        {
            get; set;
        }
        public Tftp.Net.TftpTransferMode TransferMode
        {
            get; set;
        }


        /// <summary>
        /// Runs one upload and blocks until a callback signals or Timeout elapses, then returns the
        /// flag the callbacks stored.
        /// </summary>
        private bool TransferFirmware(string firmwarePath)
        {
            var client = new Tftp.Net.TftpClient(this.IPAddress, this.Port);
            // The firmware path is given as the remote file name, and the bytes come from the
            // stream passed to Start.
            this.transfer = client.Upload(firmwarePath);
            this.transfer.BlockSize = this.BlockSize;
            this.transfer.ForceProposedOptions = true; // norvivex product doesn't support tftp options
            // Handlers are attached before Start so that no early event is missed.
            this.transfer.OnError += new Tftp.Net.TftpErrorHandler(this.TftpTransfer_OnError);
            this.transfer.OnProgress += new Tftp.Net.TftpProgressHandler(this.TftpTransfer_OnProgress);
            this.transfer.OnFinished += new Tftp.Net.TftpEventHandler(this.TftpTransfer_OnFinished);
            this.transfer.TransferMode = this.TransferMode;
            this.transferCancelled = false;
            bool signalled;
            // The stream must stay open through the wait, because the transfer reads from it after
            // Start returns.
            using (var source = System.IO.File.OpenRead(firmwarePath))
            {
                // Stored before Start so that OnProgress can turn transferred bytes into a
                // fraction.
                this.firmwareSize = source.Length;
                this.transfer.Start(source);

                if (Norvivex.Creator.General.FirmwareUpdateForcedError.IsErrorActive(Norvivex.Creator.General.FirmwareUpdateForcedError.Error.TftpTransferFailed))
                {
                    // The forced TftpTransferFailed test error cancels the upload right after it
                    // starts.
                    this.transfer.Cancel(new Tftp.Net.TftpErrorPacket(1, "Forced failure"));
                }

                // Waits up to Timeout milliseconds, and the AutoResetEvent clears itself when it
                // releases this wait.
                signalled = this.transferEventHandle.WaitOne(this.Timeout);
                // On timeout the handlers are detached and the transfer is disposed, so it stops
                // raising events into this instance.
                if (!signalled)
                {
                    this.transfer.OnError -= new Tftp.Net.TftpErrorHandler(this.TftpTransfer_OnError);
                    this.transfer.OnProgress -= new Tftp.Net.TftpProgressHandler(this.TftpTransfer_OnProgress);
                    this.transfer.OnFinished -= new Tftp.Net.TftpEventHandler(this.TftpTransfer_OnFinished);
                    this.transfer.Dispose();
                }
            }

            lock (this.transferLock)
            {
                if (!signalled)
                {
                    // Clearing the field makes any late callback from the abandoned transfer fail
                    // the identity check and return.
                    this.transfer = null;
                }
                // Drops a signal that may have been set after the wait ended, so the next
                // attempt's WaitOne does not return at once.
                this.transferEventHandle.Reset();
                return this.transferSuccessful;
            }
        }



        private void TftpTransfer_OnError(Tftp.Net.ITftpTransfer transfer, Tftp.Net.TftpTransferError error)
        {
            // E_FAIL in the error text marks the error as fatal: it skips the retry allowance and
            // cancels the transfer.
            bool cancelTransfer = error.ToString().Contains("0x80004005"); // E_FAIL

            lock (this.transferLock)
            {
                // Callbacks from any transfer other than the current one are ignored.
                if (transfer != this.transfer)
                {
                    return;
                }
                // Non-fatal errors pass without a signal while retryAttempt is at most RetryCount.
                // Counting from zero with RetryCount 3, the first four errors are swallowed and
                // the fifth fails the upload.
                if ((this.retryAttempt <= transfer.RetryCount) && (!cancelTransfer))
                {
                    this.retryAttempt++;
                    return;
                }

                if (cancelTransfer && (!this.transferCancelled))
                {
                    this.transferCancelled = true;
                    // The cancel sends error code 2, and transferCancelled keeps it to one cancel.
                    this.transfer.Cancel(new Tftp.Net.TftpErrorPacket(2, "Forced failure"));
                }

                this.transferSuccessful = false;
                this.transferEventHandle.Set();
            }
        }

        private void TftpTransfer_OnProgress(Tftp.Net.ITftpTransfer transfer, Tftp.Net.TftpTransferProgress progress)
        {
            // firmwareSize is the file length, so 512 of 2048 bytes gives 0.25, which is reported
            // as 25 percent.
            UpdateProgress(FirmwareUpdateState.Sending, (double)progress.TransferredBytes / this.firmwareSize);
        }

        private void TftpTransfer_OnFinished(Tftp.Net.ITftpTransfer transfer)
        {
            lock (this.transferLock)
            {
                if (transfer != this.transfer)
                {
                    return;
                }
                // Completion marks success and releases the wait in TransferFirmware.
                this.transferSuccessful = true;
                this.transferEventHandle.Set();
            }
        }

        private string FlashFirmware(Norvivex.Creator.Nodes.Devices.INetworkDevice device, bool isWaitRequired, string fileName, Norvivex.Creator.Nodes.Devices.IProgress progressDisplay)
        {
            // The device carries out the flash, and its reply string becomes UpdateFirmware's
            // message.
            var message = device.RequestFlash(fileName, progressDisplay);

            // Give the device time to reboot after flashing
            if (isWaitRequired)
            {
                for (int i = 0; i < 10; i++)
                {
                    // The same ten one-second waits as the start phase, reported as Rebooting.
                    UpdateProgress(FirmwareUpdateState.Rebooting, i / 10.0d);
                    System.Threading.Tasks.Task.Delay(1000).Wait();
                }
            }
            return message;
        }

        /// <summary>
        /// Raises the ProgressChanged event.
        /// </summary>
        private void UpdateProgress(FirmwareUpdateState state, double progressPercentage)
        {
            if (this.ProgressChanged != null)
            {
                // Fractions are scaled by 100 and truncated, so 0.999 reports 99; with no
                // subscribers nothing is raised.
                this.ProgressChanged(this, new FirmwareUpdateProgressChangedEventArgs(state, (int)(progressPercentage * 100.0d), null));
            }
        }
    }
}
