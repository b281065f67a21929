using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net.Firmware.Aec
{
    // **********************************************************************************************
    // AEC update information.
    // **********************************************************************************************
    public class AecUpdate : IDisposable
    {

        // AEC update statuses that mean an update is in progress.
        public static readonly IReadOnlyCollection<AecUpdateStatus> InProgressStatuses =
            new List<AecUpdateStatus>
            {
                AecUpdateStatus.Rebooting,
                AecUpdateStatus.Downloading,
                AecUpdateStatus.Copying,
                AecUpdateStatus.Installing,
            }.AsReadOnly();

        // Poll AEC firmware installation status at this rate.
        private const int CheckInstallStatusPollingRate = 5 * 1000;

        // Refresh update screen at this rate.
        private const int ScreenUpdateRate = 1 * 1000;

        // Transfer rate in Bytes per second.
        private const int TransferBPS = 94 * 1000;

        // Timeout in milliseconds for transfer and flashing into flashcard.
        private const int FlashTimeout = 30 * 1000;

        // Fields.
        private bool _actionRequired;
        private string _description;
        private string _deviceName;
        private string _ipAddress;
        private string _shortDescription;
        private AecUpdateStatus _status;
        private float _progPct;
        private float _progPctOver;
        private bool _dowloadCompleted;
        private bool _copyStarted;
        private bool _flashStarted;
        private int _fileSize;
        private int _transferLength;

        // Constructor: ESP not running, don't know process status.
        public AecUpdate(string ipAddress)
        {
            // Device stays null in this form, so DownloadCompleted starts no monitoring.
            // DownloadStarted and DownloadProgressUpdated read Device and must not be called on
            // it.
            Device = null;
            CurrentAecVersion = null;
            TargetAecVersion = null;

            IPAddress = ipAddress;
            ActionRequired = false;

            Status = AecUpdateStatus.Downloading;
            Description = "Sending AEC firmware (0 %)";
            ShortDescription = "In progress";

            _dowloadCompleted = false;
            _copyStarted = false;
            _flashStarted = false;
            _transferLength = FlashTimeout;
        }

        // Constructor: ESP running but process not started.
        public AecUpdate(ESP device, FileVersion currentAecVersion, FileVersion targetAecVersion)
        {
            Device = device;
            if (device != null)
            {
                DeviceName = device.LabelString;
                IPAddress = device.IPAddress;

                // The device's events hold a reference to this object until Dispose unsubscribes
                // them. The chained constructor subscribes the same way.
                device.LabelValueChanged += DeviceLabelChanged;
                device.IPAddressChanged += DeviceIPAddressChanged;
            }

            CurrentAecVersion = currentAecVersion;
            TargetAecVersion = targetAecVersion;

            Status = AecUpdateStatus.RebootRequired;
            ActionRequired = true;
            Description = "Restart required";
            ShortDescription = "Out of date";

            _dowloadCompleted = false;
            _copyStarted = false;
            _flashStarted = false;
            _transferLength = FlashTimeout;
        }

        // Constructor: ESP running and process started. Maybe install started or completed.
        public AecUpdate(AecFirmwareStatusInfo info, FileVersion targetAecVersion)
                : this(info.ESP, info.FirmwareVersion, targetAecVersion)
        {
            Update(info);
        }

        // Properties.
        public ESP Device { get; private set; }

        public string DeviceName
        {
            get { return _deviceName; }
            private set
            {
                if (_deviceName != value)
                {
                    _deviceName = value;
                    OnUpdated();
                }
            }
        }

        public string IPAddress
        {
            get { return _ipAddress; }
            private set
            {
                if (_ipAddress != value)
                {
                    _ipAddress = value;
                    OnUpdated();
                }
            }
        }

        public FileVersion CurrentAecVersion { get; private set; }

        public FileVersion TargetAecVersion { get; private set; }

        public AecUpdateStatus Status
        {
            get { return _status; }
            set
            {
                // Setters raise Updated only when the value differs, so repeating a state on every
                // tick queues no events.
                if (_status != value)
                {
                    _status = value;
                    OnUpdated();
                }
            }
        }

        public string ShortDescription
        {
            get { return _shortDescription; }
            set
            {
                if (!string.Equals(_shortDescription, value))
                {
                    _shortDescription = value;
                    OnUpdated();
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (!string.Equals(_description, value))
                {
                    _description = value;
                    OnUpdated();
                }
            }
        }

        public bool ActionRequired
        {
            get { return _actionRequired; }
            set
            {
                if (_actionRequired != value)
                {
                    _actionRequired = value;
                    OnUpdated();
                }
            }
        }

        public int FileSize
        {
            get { return _fileSize; }
            set
            {
                if (_fileSize != value)
                {
                    _fileSize = value;
                    // Only the copy step depends on the size. Setting it after copying has started
                    // changes the step from the next tick on.
                    CalcTransferLength();
                }
            }
        }

        public bool IsDownloadCompleted()
        {
            return this._dowloadCompleted == true;
        }

        // IDisposable.
        public void Dispose()
        {
            if (Device != null)
            {
                // Unregister for event notifications.
                Device.LabelValueChanged -= DeviceLabelChanged;
                Device.IPAddressChanged -= DeviceIPAddressChanged;
            }
        }

        public event EventHandler Updated;

        // Functions.
        public void StartUpdate()
        {
            if (Device == null)
            {
                // This shouldn't happen!
                return;
            }

            // Remember if we were connected to the ESP in case we need to restore the connection.
            bool reconnect = Device.IsConnected;

            // The finally disconnects only when the device was connected before this call. If
            // SendRebootMsg throws, DeviceRebooted is skipped and the exception reaches the caller
            // after the finally.
            try
            {
                // Connect indirectly.
                Device.ConnectIndirect();

                // Reboot. We don't use the restart function as it doesn't work for the digital AUX using the
                // direct connection, and we don't want to implement a different technique than what we use
                // for the digital AUX restart (i.e. S_SLEEP(TIMEOUT_NuD_REBOOT).
                Device.SendRebootMsg();

                // Indicate we've restarted.
                DeviceRebooted();
            }
            finally
            {
                if (reconnect) Device.Disconnect();
            }
        }

        // Indicate the device rebooted.
        public void DeviceRebooted()
        {
            ActionRequired = false;
            Status = AecUpdateStatus.Rebooting;
            Description = "Restarting";
            ShortDescription = "In progress";
        }

        // Indicate the download has started.
        public void DownloadStarted()
        {
            ActionRequired = false;
            Status = AecUpdateStatus.Downloading;
            Description =
                string.Format("Downloading AEC firmware to {0} (0 %)",
                              Device.GetDeviceTypeString());
            ShortDescription = "In progress";
        }

        // Indicate the download progress.
        public void DownloadProgressUpdated(int progressPercent)
        {
            ActionRequired = false;
            Status = AecUpdateStatus.Downloading;
            Description =
                string.Format("Downloading AEC firmware to {0} ({1} %)",
                              Device.GetDeviceTypeString(),
                              progressPercent);
            ShortDescription = "In progress";
        }

        // Indicate the download has completed.
        public void DownloadCompleted()
        {
            if (Device != null)
            {
                _dowloadCompleted = true;

                // Start  monitoring AEC firmware installation status.
                ThreadPool.QueueUserWorkItem(MonitorAecFirmwareInstallation);
            }
        }

        // Indicate the file copy progress.
        public void CopyProgressUpdated()
        {
            // The progress counters are shared by copy and install, and each phase zeroes them on
            // its first call only. _copyStarted and _flashStarted are never cleared, so a second
            // pass through a phase on this object continues from the earlier value.
            if (!_copyStarted)
            {
                _progPct = 0;
                _progPctOver = 0;
                _copyStarted = true;
            }

            ActionRequired = false;
            Status = AecUpdateStatus.Copying;
            // The text is formatted before the step is added, so it shows the previous tick's
            // value and starts at 0.0 %.
            Description =
                string.Format("Copying AEC firmware to card ({0:f1} %)", _progPct);
            ShortDescription = "In progress";

            // Each call stands for one ScreenUpdateRate tick, so the step is one second over the
            // estimated copy length in seconds. With _transferLength 10000 (a 940000-byte file)
            // each tick adds 10 %, reaching 100 % after ten ticks. When the size is unknown or
            // under one second of transfer, _transferLength falls back to FlashTimeout.
            float flashProgressDelta = (1 / (_transferLength / 1000.0f)) * 100;

            if (_progPct >= 100f)
            {
                _progPctOver += flashProgressDelta;
                // The overrun allowance is 25 points beyond 100 %, a quarter of the estimated
                // length; with a 10 % step the third tick past 100 % reports "Copy failed".
                if (_progPctOver >= 25f)
                {
                    // Abort, we failed
                    UpdateFailed("Copy failed");
                    return;
                }
            }
            else
            {
                _progPct += flashProgressDelta;
                _progPct = Math.Min(_progPct, 100f);
            }
        }

        // Indicate the installation progress.
        public void InstallationProgressUpdated()
        {
            if (!_flashStarted)
            {
                _progPct = 0;
                _progPctOver = 0;
                _flashStarted = true;
            }

            ActionRequired = false;
            Status = AecUpdateStatus.Installing;
            Description =
                string.Format("Installing AEC firmware ({0:f1} %)", _progPct);
            ShortDescription = "In progress";

            // percent complete = tick time / max time * 100
            float flashProgressDelta = (1 / (FlashTimeout / 1000.0f)) * 100;

            if (_progPct >= 100f)
            {
                _progPctOver += flashProgressDelta;
                // Installing may run one more FlashTimeout past 100 % (about 30 further ticks)
                // before "Install failed" is reported.
                if (_progPctOver >= 100f)
                {
                    // Abort, we failed
                    UpdateFailed("Install failed");
                    return;
                }
            }
            else
            {
                _progPct += flashProgressDelta;
                _progPct = Math.Min(_progPct, 100f);
            }
        }

        // Indicate the installation has completed.
        public void InstallationCompleted()
        {
            ActionRequired = false;
            Status = AecUpdateStatus.Completed;
            Description = "Update succeeded";
            ShortDescription = "Up to date";
        }

        // Indicate the file transfer has completed.
        public void TransferCompleted()
        {
            ActionRequired = false;
            // Status stays at Copying here, and at Installing in FlashSucceeded, so the monitor
            // keeps the one-second tick until Complete or UpToDate arrives.
            Status = AecUpdateStatus.Copying;
            Description = "Copy succeeded";
            ShortDescription = "In progress";
        }

        // Indicate the file copy has succeeded.
        public void FlashSucceeded()
        {
            ActionRequired = false;
            Status = AecUpdateStatus.Installing;
            Description = "AEC firmware installed successfully";
            ShortDescription = "In progress";
        }

        // Indicate the update has failed.
        public void UpdateFailed(string errorMessage)
        {
            ActionRequired = true;
            Status = AecUpdateStatus.Failed;
            Description = "AEC firmware update failed: " + errorMessage;
            ShortDescription = "Update failed";
        }

        // Device label changed.
        private void DeviceLabelChanged(object sender, CreatorPropertyEventArgs args)
        {
            DeviceName = args.NewValue.ToString();
        }

        // Device IP address changed.
        private void DeviceIPAddressChanged(object sender, EventArgs e)
        {
            ESP device = sender as ESP;
            if (device != null) IPAddress = device.IPAddress;
        }

        // Monitor AEC firmware installation process.
        private void MonitorAecFirmwareInstallation(object threadContext)
        {
            bool completed = false;
            int waited = 0;
            bool checkNow = true;
            // This read happens once before the loop so the first ticks have a status to reapply.
            // An exception here is logged and reported through UpdateFailed.
            AecFirmwareStatusInfo statusInfo;
            try
            {
                statusInfo = Device.GetAecFirmwareStatus();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                UpdateFailed("Unknown error");
                return;
            }

            // While copying or installing, the loop ticks every ScreenUpdateRate and polls the
            // device only on every fifth tick (5000 / 1000). In other states it sleeps and polls
            // every CheckInstallStatusPollingRate. Between polls Update is reapplied to the last
            // status read, and that reapplying is what advances the estimated progress.
            while (!completed)
            {
                // Should we update the UI right away or should we wait?
                if (Status == AecUpdateStatus.Copying || Status == AecUpdateStatus.Installing)
                {
                    // Sleep for the screen duration.
                    Thread.Sleep(ScreenUpdateRate);
                    waited += ScreenUpdateRate;

                    // Only check status if we've done the screen delay enough.
                    if (waited >= CheckInstallStatusPollingRate)
                    {
                        waited = 0;
                        checkNow = true;
                    }
                    else
                    {
                        checkNow = false;
                    }
                }
                else
                {
                    // Check status after the polling delay.
                    checkNow = true;
                    Thread.Sleep(CheckInstallStatusPollingRate);
                }

                // Only Completed, Failed or an exception ends the loop. A status that stays at
                // Tftp or Rebooting keeps polling every 5 s with no limit; only Transferring and
                // Flashing have overrun limits. A null read leaves the state as it was until the
                // next poll.
                try
                {
                    // Check to see if it's time to update status.
                    if (checkNow)
                    {
                        // Get AEC firmware update status.
                        statusInfo = Device.GetAecFirmwareStatus();
                    }

                    // Adjust installation progress.
                    Update(statusInfo);

                    // Check if the install has completed or failed.
                    completed = Status == AecUpdateStatus.Completed ||
                                Status == AecUpdateStatus.Failed;
                }
                catch (Exception ex)
                {
                    // The error shouldn't be caused by a failed transaction as the transaction function
                    // prevents this from happening.
                    ApplicationLog.Error(ex);

                    // Stop monitoring the installation.
                    UpdateFailed("Unknown error");
                    completed = true;
                }
            }
        }

        // Update the update status info.
        private void Update(AecFirmwareStatusInfo status)
        {
            // Check for failed or invalid data.
            if (status == null) return;

            // UpToDate and Complete both finish the update. Values not listed here leave every
            // field unchanged.
            switch (status.UpdateStatus)
            {
                case AecFirmwareStatusInfo.AecUpdateStatus.UpToDate:
                    InstallationCompleted();
                    break;
                case AecFirmwareStatusInfo.AecUpdateStatus.Tftp:
                    DownloadStarted();
                    break;
                case AecFirmwareStatusInfo.AecUpdateStatus.Rebooting:
                    DeviceRebooted();
                    break;
                case AecFirmwareStatusInfo.AecUpdateStatus.Transferring:
                    CopyProgressUpdated();
                    break;
                case AecFirmwareStatusInfo.AecUpdateStatus.Flashing:
                    InstallationProgressUpdated();
                    break;
                case AecFirmwareStatusInfo.AecUpdateStatus.Complete:
                    InstallationCompleted();
                    break;
                case AecFirmwareStatusInfo.AecUpdateStatus.TransferComplete:
                    TransferCompleted();
                    break;
                case AecFirmwareStatusInfo.AecUpdateStatus.FlashSuccess:
                    FlashSucceeded();
                    break;
                case AecFirmwareStatusInfo.AecUpdateStatus.FlashFailed:
                    UpdateFailed("Flash failed");
                    break;
                case AecFirmwareStatusInfo.AecUpdateStatus.ErrorGettingHostAddress:
                    UpdateFailed("Error determining host address");
                    break;
                case AecFirmwareStatusInfo.AecUpdateStatus.ErrorFindingFile:
                    UpdateFailed("Error retrieving field");
                    break;
            }
        }

        // Events.

        // Call the update events on the UI thread.
        private void OnUpdated()
        {
            // Setters run on the thread-pool monitor as well as the UI thread, so the event is
            // queued to the WPF dispatcher, and Application.Current must exist. Handlers run later
            // and may see newer values than the change that queued them. Each changed property
            // queues its own event.
            Application.Current.Dispatcher.InvokeAsync(() => { RaiseEvent(Updated, EventArgs.Empty); });
        }

        // Raise an event.
        private void RaiseEvent(EventHandler handlers, EventArgs e)
        {
            handlers?.Invoke(this, e);
        }

        // Calculate transfer length
        private void CalcTransferLength()
        {
            // Integer division truncates to whole seconds before scaling to milliseconds. 940000
            // bytes gives 10 * 1000 = 10000, while any file under 94000 bytes gives 0 and falls
            // back to FlashTimeout.
            _transferLength = (FileSize / TransferBPS) * ScreenUpdateRate;
            if (_transferLength <= 0) _transferLength = FlashTimeout;
        }
    }
}
