using System;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using System.ComponentModel;
using System.Text;
using System.IO;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.UDP;
using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Net.Firmware
{
    /// <summary>
    /// Runs one firmware update on a BackgroundWorker. A System.Timers.Timer waits for the device
    /// to reboot and then drives the write request and block sending. The worker blocks on two
    /// events until success, failure or a ten-minute timeout.
    /// </summary>
    public class TftpFirmwareUpdater
    {
        private const string FirmwareUpdateWithIndexCommand = "FWUPDATE {0}\r";
        private const string FirmwareUpdateNoIndexCommand = "FWUPDATE\r";
        private const int NoIndex = -1;

        private const int BlockSize = 256;
        private const int HeaderSize = 4;
        private const int OneSecond = 1000;

        private const int FirmwareUpdateRetryLimit = 15;
        private const int MaxBlockSendRetries = 5;
        private const string TftpAck = "00-04";

        /// <summary>
        /// Ten minutes, in milliseconds: 600000.
        /// </summary>
        public const int    ResultWaitTimeOut     = (10 * OneSecond * 60);    // wait up to ten minutes for the result
        private readonly AutoResetEvent firmwareUpdateFailedEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent firmwareUpdateSucceededEvent = new AutoResetEvent(false);

        private readonly System.Timers.Timer firmwareUpdateTimer = new System.Timers.Timer();
        private readonly byte[] tftp_wrq = { 0x00, 0x02, 0x00, 0x00 };

        private byte[] fileImage;
        private int fileSize;

        private int firmwareUpdateRetryCounter;

        private BackgroundWorker firmwareUpdateWorker;
        private int progressPercent;
        private string currentProgressWindowLabel;
        private int activeModuleIndex = -1;
        private IProgress _progressBar;

        private int updateTimerElapsedSecondsCountdown;
        /// <summary>
        /// Sized for one full block plus its header; the final short block replaces it with a
        /// smaller array.
        /// </summary>
        private byte[] fileBlockBuffer = new byte[256 + 4];
        private string fileName = "";
        /// <summary>
        /// RunWorkerCompleted reports success only when this contains "succeeded", so an update
        /// that never set a message counts as failed.
        /// </summary>
        private string terminationMessage = "not set";

        private readonly UdpCommunicator udpComm = new UdpCommunicator();

        public TftpFirmwareUpdater(string updateIpAddress, string deviceName, IProgress progressBar)
        {
            IPAddress = updateIpAddress;
            DeviceName = deviceName;
            _progressBar = progressBar;
        }

        public string DeviceName { get; set; }
        public string DisplayVersion { get; set; }

        public event EventHandler<UpdateFinishedEventArgs> UpdateFinished;

        /// <summary>
        /// Target IP address for sending firmware file updates
        /// </summary>
        public string IPAddress { get; private set; }

        public string SelectFirmwareImageFile()
        {
            var fileDialog = new Microsoft.Win32.OpenFileDialog
            {
                DefaultExt = ".bin",
                Filter = "Binary Files (*.bin)|*.bin|All Files (*.*)|*.*"
            };

            var result = fileDialog.ShowDialog();
            if (result != true)
            {
                return string.Empty;
            }

            return fileDialog.FileName;
        }

        /// <summary>
        /// Asks the user for an image and updates the given module; cancelling the dialog does
        /// nothing.
        /// </summary>
        public void DoFirmwareUpdate(int index = NoIndex)
        {
            var fileDialog = new Microsoft.Win32.OpenFileDialog
            {
                DefaultExt = ".bin",
                Filter = "Binary Files (*.bin)|*.bin|All Files (*.*)|*.*"
            };

            var result = fileDialog.ShowDialog();
            if (result == true)
            {
                DoFirmwareUpdate(fileDialog.FileName, index, NoIndex);
            }
            // else cancelled, (result = false)
        }

        /// <summary>
        /// Reads the whole image into memory before the worker starts; a read error throws on the
        /// caller's thread.
        /// </summary>
        public void DoFirmwareUpdate(string pathFileName, int index = NoIndex, int displayIndex = NoIndex)
        {
            if (string.IsNullOrEmpty(pathFileName))
                return;

            // prime the data
            this.fileName = Path.GetFileName(pathFileName);
            this.fileImage = File.ReadAllBytes(pathFileName);
            this.fileSize = this.fileImage.Length;

            // fire off work thread
            StartFirmwareUpdate(index, displayIndex);
        }

        /// <summary>
        /// A new worker is created on every call. displayIndex only changes the module number shown
        /// in the title; the command uses index.
        /// </summary>
        private void StartFirmwareUpdate(int index, int displayIndex = -1)
        {
            this.firmwareUpdateWorker = new BackgroundWorker();

            this.firmwareUpdateWorker.DoWork += this.DoWork;

            this.firmwareUpdateWorker.WorkerReportsProgress = true;
            this.firmwareUpdateWorker.ProgressChanged += this.ProgressChanged;

            this.firmwareUpdateWorker.WorkerSupportsCancellation = true;
            this.firmwareUpdateWorker.RunWorkerCompleted += this.RunWorkerCompleted;

            if (index == NoIndex)
            {
                if (_progressBar != null)
                    _progressBar.SetTitle(string.Format("Updating firmware for {0} with file {1}", DeviceName, fileName));
            }
            else
            {
                if (displayIndex == NoIndex) // then set it for display to index
                {
                    displayIndex = index;
                }
                if (_progressBar != null)
                    _progressBar.SetTitle(string.Format("Updating firmware for {0} module {1} with file {2}", DeviceName, displayIndex, fileName));
            }

            if (_progressBar != null)
            {
                currentProgressWindowLabel = "Waiting for device reboot...";
                _progressBar.SetLabel(currentProgressWindowLabel);
                _progressBar.SetWidth(700);
            }

            // index comes back as the boxed argument in DoWork.
            this.firmwareUpdateWorker.RunWorkerAsync(index);
        }

        #region Background Worker Methods

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            var index = (int)e.Argument;
            e.Result = this.SendFirmwareUpdate(index);
        }

        private delegate void ProgressChangedDelegate(object sender, ProgressChangedEventArgs e);
        /// <summary>
        /// Progress comes from the worker and from timer threads.
        /// </summary>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // progress events arrive on a different thread than the
            // one that created the UI, so marshal them to the UI thread

            if (IDEForm.Instance.InvokeRequired)
            {
                IDEForm.Instance.Invoke(new ProgressChangedDelegate(this.ProgressChanged), sender, e);
                return;
            }
            
            if (_progressBar != null)
                _progressBar.Set(currentProgressWindowLabel, e.ProgressPercentage);
        }

        private delegate void RunWorkerCompletedInvoker(object sender, RunWorkerCompletedEventArgs e);
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A timeout and a failure both end the worker normally, so only the message text tells
            // them apart from success.
            bool success = !e.Cancelled && e.Error == null && terminationMessage.Contains("succeeded");

            // propagate events to parent windows
            if (UpdateFinished != null)
            {
                UpdateFinished(this, new UpdateFinishedEventArgs(success) { TargetVersion = this.DisplayVersion });
            }
        }

        #endregion Background Worker Methods
        public int FirmwareUpdateLocalPort { get; set; }

        #region Helper Messages

        /// <summary>
        /// Blocks the worker thread until a result event fires or ResultWaitTimeOut passes. A
        /// negative index sends the command without an index.
        /// </summary>
        private bool SendFirmwareUpdate(int index)
        {
            var success = false;
            this.activeModuleIndex = index;
            string firmwareUpdateCommand;
            if (index < 0)
            {
                firmwareUpdateCommand = FirmwareUpdateNoIndexCommand;
            }
            else
            {
                firmwareUpdateCommand = string.Format(FirmwareUpdateWithIndexCommand, index);
            }

            // send the firmware update command and return the the current remote port
            // so all responses can be sent to the new value

            if (!FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.NoRebootResponse))
            {
                // The returned local port is kept for later replies. Under the NoRebootResponse
                // test error nothing is sent and the port is left unchanged.
                this.FirmwareUpdateLocalPort = udpComm.SendMessageNoReply(this.IPAddress,firmwareUpdateCommand, 49494);
            }

            // The first write request is attempted after five one-second ticks, giving the device
            // time to reboot.
            this.updateTimerElapsedSecondsCountdown = 5;
            this.firmwareUpdateRetryCounter = 0;
            this.firmwareUpdateFailedEvent.Reset();
            this.firmwareUpdateSucceededEvent.Reset();
            this.firmwareUpdateTimer.Interval = OneSecond;
            this.firmwareUpdateTimer.AutoReset = false;
            // The handler is removed before it is added, so each tick runs it once per instance.
            this.firmwareUpdateTimer.Elapsed -= this.OnFirmwareUpdateTimerElapsed;
            this.firmwareUpdateTimer.Elapsed += this.OnFirmwareUpdateTimerElapsed;
            this.firmwareUpdateTimer.Start();

            var waitResult = WaitHandle.WaitAny(new WaitHandle[] { this.firmwareUpdateFailedEvent, this.firmwareUpdateSucceededEvent }, ResultWaitTimeOut, false);
            String updateType = "";
            if (this.activeModuleIndex != NoIndex)
            {
                updateType = string.Format("module {0} ", this.activeModuleIndex);
            }
            switch (waitResult)
            {
                // terminationMessage was already set by the code that signalled failure.
                case 0: // firmware update failed
                    success = false;
                    break;

                case 1: // firmware update succeeded
                    success = true;
                    terminationMessage = string.Format("Device '{0}' {1}firmware update succeeded.", DeviceName, updateType);
                    break;

                case WaitHandle.WaitTimeout: // firmware update timed out
                    this.firmwareUpdateTimer.Stop();
                    success = false;
                    terminationMessage = string.Format("Device '{0}' {1}firmware update timed out.", DeviceName, updateType);
                    break;
            }
            return success;
        }

        private static string GetTftpAckString(ushort block)
        {
            var sb = new StringBuilder();
            sb.Append(TftpAck);
            var low = (byte)block;
            var high = (byte)(block >> 8);
            sb.Append(string.Format("-{0:X2}-{1:X2}", high, low));
            return sb.ToString();
        }

        /// <summary>
        /// when the timer elapses try to see if we can do business with the endpoint
        /// presumably at this point we've had to 'wait' to give the endpoint a chance
        /// to reboot -- this really should not be a timing experience
        /// </summary>
        private void OnFirmwareUpdateTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Keeps the bar moving while waiting; the value can grow without limit across
            // write-request retries.
            this.progressPercent += 3;
            this.firmwareUpdateWorker.ReportProgress(this.progressPercent);

            // skip out if we're not interested in hearing from the device
            this.updateTimerElapsedSecondsCountdown--;
            if (this.updateTimerElapsedSecondsCountdown > 0)
            {
                // AutoReset is off, so each tick must restart the timer itself.
                this.firmwareUpdateTimer.Start();
                return;
            }

            if (_progressBar != null)
            {
                _progressBar.SetProgressBarStyle(ProgressBarStyle.Blocks);
            }
            
            this.currentProgressWindowLabel = "Writing firmware blocks...";

            // the endpoint is hopefully ready to write the firmware update, so we can start
            // sending the file.  first we send the write request, and then the fileblocks
            var messageSize = this.tftp_wrq.Length + this.fileName.Length + 2;
            var requestBuffer = new byte[messageSize];
            Buffer.BlockCopy(this.tftp_wrq, 0, requestBuffer, 0, this.tftp_wrq.Length);
            var filenameBuffer = Encoding.ASCII.GetBytes(this.fileName);
            Buffer.BlockCopy(filenameBuffer, 0, requestBuffer, HeaderSize, filenameBuffer.Length);
            requestBuffer[messageSize - 2] = 0x00; // termination
            requestBuffer[messageSize - 1] = 0x00;

            // clear out the stats
            var gotAckPacket = false;

            // the reply is an ACK, the 4-byte header alone: the receive ends with it (a wait for a
            // fifth byte ends only at the socket's timeout, and in the running designer it did not)
            var replyString = udpComm.SendMessage(this.IPAddress, requestBuffer, false, HeaderSize, string.Empty, true, 4000, 49494);

            // Simulate a failure to receive a response when requested.
            if(FirmwareUpdateForcedError.IsErrorActive( FirmwareUpdateForcedError.Error.NoUploadResponse))
            {
                replyString = null;
            }

            if (!string.IsNullOrEmpty(replyString))
            {
                var TftpExpectedAck = GetTftpAckString(0);
                if (replyString.StartsWith(TftpExpectedAck))  // if it starts with the right return, move on
                {
                    gotAckPacket = true;
                    // Runs the whole block transfer on the timer thread and signals a result event
                    // when it ends.
                    this.SendFirmwareBlocks();
                }
            }

            if (!gotAckPacket)
            {
                // The post-increment lets 17 write requests in all, counters 0 through 16, before
                // the update gives up. Retries come one second apart.
                if (this.firmwareUpdateRetryCounter++ <= FirmwareUpdateRetryLimit)
                {
                    this.progressPercent = 0;
                    if (_progressBar != null)
                        _progressBar.Set(this.currentProgressWindowLabel, this.progressPercent);
                    this.updateTimerElapsedSecondsCountdown = 1;
                    this.firmwareUpdateTimer.Start();
                }
                else
                {
                    var updateType = "";
                    if (this.activeModuleIndex != NoIndex)
                    {
                        updateType = string.Format("module {0}", this.activeModuleIndex);
                    }
                    terminationMessage = string.Format("Device '{0}' {1}:  No response to write request.", DeviceName, updateType);
                    this.firmwareUpdateFailedEvent.Set();
                }
            }
        }

        private void SendFirmwareBlocks()
        {
            var badResponse = false;
            UInt16 dataBlock;
            // As in TftpClient: always one extra block, empty when the file size is a multiple of
            // 256, and the count wraps past 65535.
            var totalBlocks = (UInt16)((this.fileSize / BlockSize) + 1);

            for (dataBlock = 1; dataBlock <= totalBlocks && !badResponse; dataBlock++)
            {
                this.BuildTftpDataMessage(dataBlock);

                badResponse = true;
                int retry = 0;

                // Determine if the next block will be skipped due to a forced test failure.
                var doSkipBlock = FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.WriteBlockFailed);

                // Up to six sends per block, each waiting for its 4-byte ACK.
                while (badResponse && retry <= MaxBlockSendRetries)
                {
                    // skip this block when doing the forced test error
                    string replyString = null;
                    if (!doSkipBlock)
                    {
                        replyString = udpComm.SendMessage(this.IPAddress, this.fileBlockBuffer, false, HeaderSize, string.Empty, true, 4000, 49494);
                    }

                    if (replyString != null)
                    {
                        var TftpExpectedAck = GetTftpAckString(dataBlock);
                        if (replyString.StartsWith(TftpExpectedAck))  // if it starts with the right return, move on
                        {
                            badResponse = false;
                            this.progressPercent = (int)Math.Round(((dataBlock + 1) / (double)totalBlocks * 100), 0);
                            this.firmwareUpdateWorker.ReportProgress(this.progressPercent);

                            // spurred by forgotten suspicion about how soon we were sending
                            // the next block and the reflash failing on block of size 400ish
                            // pause here just for safety sake
                            System.Threading.Thread.Sleep(5);
                        }
                        else // try again
                        {
                            retry++;
                        }
                    }
                    else // try again
                    {
                        retry++;
                    }
                }
            }

            // The loop stops early on a bad block, so dataBlock reaching totalBlocks+1 also needs
            // badResponse false to tell a failure on the last block apart from success.
            if ((dataBlock == totalBlocks + 1) && badResponse == false)
            {
                this.firmwareUpdateSucceededEvent.Set();
            }
            else
            {
                var updateType = "";
                if (this.activeModuleIndex != NoIndex)
                {
                    updateType = string.Format("module {0} ", this.activeModuleIndex);
                }
                // dataBlock was already incremented past the failed block, so the reported number
                // is one too high.
                terminationMessage = string.Format("Device '{0}' {1}firmware update failed at block {2}.", DeviceName, updateType, dataBlock);
                this.firmwareUpdateFailedEvent.Set();
            }
        }

        /// <summary>
        /// Fills the shared fileBlockBuffer in place, so the buffer must be sent before the next
        /// block is built.
        /// </summary>
        private void BuildTftpDataMessage(int blockNumber)
        {
            var dataSize = (blockNumber - 1) * BlockSize;
            var remainingBytes = this.fileSize - dataSize;
            if (remainingBytes >= BlockSize)
            {
                // do not reallocate the local buffer unless the size changes (it never should)
                if (this.fileBlockBuffer.Length != (HeaderSize + BlockSize))
                {
                    fileBlockBuffer = new byte[HeaderSize + BlockSize];
                }

                Buffer.BlockCopy(this.fileImage, dataSize, fileBlockBuffer, HeaderSize, BlockSize);
            }
            else
            {
                fileBlockBuffer = new byte[HeaderSize + remainingBytes];
                Buffer.BlockCopy(this.fileImage, dataSize, fileBlockBuffer, HeaderSize, remainingBytes);
            }

            this.fileBlockBuffer[0] = 0x00;  // pkt_type[0]
            this.fileBlockBuffer[1] = 0x03;  // pkt_type[1]
            this.fileBlockBuffer[2] = (byte)(blockNumber >> 8);  // block num [0]
            this.fileBlockBuffer[3] = (byte)blockNumber;        // block num [1]
        }

        #endregion Helper Messages
        public class UpdateFinishedEventArgs : EventArgs
        {
            public bool Succeeded { get; private set; }

            public string TargetVersion { get; set; }

            public UpdateFinishedEventArgs(bool succeeded)
            {
                this.Succeeded = succeeded;
            }
        }
    }
}
