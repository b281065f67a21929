/*
 * Tracks AEC firmware updates for devices and drives them over TFTP. One lazily created instance
 * holds a list of AecUpdate entries guarded by a lock. Entries are added when a device needs new
 * AEC firmware, when a direct update command is sent, or when a TFTP download starts from an
 * unknown client. TFTP server events, hooked by Start and unhooked by Stop, rename the requested
 * file, advance each entry's progress, and stop the server once no download remains. Every change
 * to the list raises UpdatesChanged on the WPF dispatcher, and a single shared progress window is
 * shown, hidden or closed from the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms.Integration;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Net.Firmware.Aec
{
    public class AecUpdateManager
    {
        /// <summary>
        /// BatchUpdate counts every value other than OK as a failure, and BuildErrorMessage writes
        /// one line for each distinct non-OK value it finds.
        /// </summary>
        public enum UpdateResult
        {
            Failed = 0,
            BadFilePath = 1,
            MessageIgnored = 2,
            OK = 3,
        };

        /// <summary>
        /// A device requests the file by this generic name. FtpDownloadStarting matches it without
        /// regard to case and rewrites it to the versioned file for that client's update.
        /// </summary>
        private const string AecFwFile = "AEC.bin";
        // The name of the files that the hardware manager lists (aec_v*.bin): file names are case-sensitive under Mono.
        private const string AecVersionedFwFile = "aec_{0}.bin";

        /// <summary>
        /// Guards creation and teardown of the single instance, and is also taken by the static
        /// queries so that they do not race with Stop.
        /// </summary>
        private static object _lock = new object();
        private static AecUpdateManager _instance = null;
        private static AecUpdateWindow _progressWindow = null;

        /// <summary>
        /// Guards _updates. Every read or change of the list happens under this lock.
        /// </summary>
        private object _objectLock = new object();
        /// <summary>
        /// Prevents the TFTP events from being hooked twice, which would make every download event
        /// run twice.
        /// </summary>
        private bool isMonitoringTftpServer;
        private List<AecUpdate> _updates = new List<AecUpdate>();

        private AecUpdateManager() { }

        /// <summary>
        /// Takes the lock on every call and creates the manager on first use. After Stop clears it,
        /// the next access builds a fresh manager, which must be started again before it monitors
        /// TFTP.
        /// </summary>
        public static AecUpdateManager Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new AecUpdateManager();
                    }
                }

                return _instance;
            }
        }

        public IEnumerable<AecUpdate> Updates
        {
            // Returns a copy taken under the lock, so callers can enumerate it while other threads
            // add or remove entries.
            get { lock (_objectLock) { return _updates.ToList(); } }
        }

        public static void ShowWindow(bool activate = true) // May be called from any thread.
        {
            // The work is queued on the UI dispatcher because the WPF window may only be created
            // and used on that thread, so the window is not yet visible when this method returns.
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                if (null == _progressWindow)
                {
                    var window = new AecUpdateWindow();
                    // Owning the WPF window by the main WinForms form keeps it above that form,
                    // and the interop call lets keyboard input reach the modeless window.
                    var windowInteropHelper = new WindowInteropHelper(window) { Owner = IDEForm.Instance.Handle };
                    ElementHost.EnableModelessKeyboardInterop(window);
                    window.Closed += WindowClosed;
                    _progressWindow = window;
                }

                _progressWindow.Show();

                // FtpDownloadStarted passes false, so a download that begins in the background
                // shows progress without stealing focus.
                if (activate)
                {
                    if (_progressWindow.WindowState == WindowState.Minimized)
                    {
                        _progressWindow.WindowState = WindowState.Normal;
                    }

                    _progressWindow.Activate();
                }
            });
        }

        private static void WindowClosed(object sender, EventArgs e)
        {
            if (sender is AecUpdateWindow window)
            {
                window.Closed -= WindowClosed;
                // A window that is no longer the current one only has its handler detached, so an
                // old window closing does not clear a newer one.
                if (Equals(window, _progressWindow))
                {
                    _progressWindow = null;
                }
                // Removes finished entries once the user closes the window. Entries with no device
                // exist only for downloads started by unknown clients, so they are also dropped
                // once past Downloading.
                var completedUpdates = Instance.Updates
                    .Where(u => u.Status == AecUpdateStatus.Completed || (null == u.Device && u.Status > AecUpdateStatus.Downloading));
                Instance.RemoveUpdates(completedUpdates);
            }
        }

        /// <summary>
        /// Unlike ShowWindow, this is not sent to the dispatcher, so it touches the window on the
        /// calling thread.
        /// </summary>
        public static void HideProgressWindow()
        {
            if (_progressWindow != null)
            {
                if (_progressWindow.IsVisible)
                {
                    _progressWindow.Hide();
                }
            }
        }

        /// <summary>
        /// A null on either side means that firmware does not use AEC, so no update is needed.
        /// Otherwise any difference, older or newer, needs one.
        /// </summary>
        public static bool AecUpdateNeeded(Version currentAecVersion, Version expectedAecVersion)
        {
            return (expectedAecVersion != null /* target fw does not use AEC */
                   && currentAecVersion != null /* current fw do not use AEC */
                   && currentAecVersion != expectedAecVersion);
        }

        public static bool AecUpdateNeeded(FileVersion currentAecVersion, FileVersion expectedAecVersion)
        {
            // Same rule as the Version overload, but equality is decided by FileVersion.IsMatch.
            return expectedAecVersion != null && currentAecVersion != null && !expectedAecVersion.IsMatch(currentAecVersion);
        }

        public static bool HasActiveDownloads()
        {
            bool result = false;

            // These static queries return false when no manager exists and do not create one just
            // to answer.
            lock (_lock)
            {
                if (_instance != null)
                {
                    result = _instance.Updates.Any(u => u.Status == AecUpdateStatus.Downloading);
                }
            }

            return result;
        }

        public static bool RemainingOtherDownloads()
        {
            bool result = false;

            lock (_lock)
            {
                if (_instance != null)
                {
                    result = _instance.Updates.Any(u => !u.IsDownloadCompleted());
                }
            }

            return result;
        }

        public static bool UpdatesInProgress()
        {
            bool result = false;

            lock (_lock)
            {
                if (_instance != null)
                {
                    result = _instance.Updates.Any(u => AecUpdate.InProgressStatuses.Contains(u.Status));
                }
            }

            return result;
        }

        /// <summary>
        /// Only hooks TFTP events. Entries can still be added before this, but their downloads are
        /// not tracked until it is called.
        /// </summary>
        public void Start()
        {
            StartMonitoringTftpServer();
        }

        public void Stop()
        {
            // Unhooks the TFTP events before dropping the instance, so the discarded manager no
            // longer receives download events.
            StopMonitoringTftpServer();

            lock (_lock)
            {
                _progressWindow = null;
                if (_instance != null)
                {
                    _instance.Teardown();
                    _instance = null;
                }
            }
        }

        public event EventHandler<AecUpdatesChangedEventArgs> UpdatesChanged;

        public void CheckDeviceForPendingAecUpdate(ESP device, FileVersion deviceFirmwareVersion)
        {
            if (device == null) throw new ArgumentNullException(nameof(device));

           // Devices without AEC hardware, or that report no AEC status, are skipped without
           // adding an entry.
           if (!device.HasAec())
                return;

            AecFirmwareStatusInfo aecStatusInfo = device.GetAecFirmwareStatus();
            if (aecStatusInfo == null)
                return;

            FileVersion currentAecVersion = aecStatusInfo.FirmwareVersion;
            FileVersion expectedAecVersion = FirmwareCompatibility.Instance.GetCompatibleAecVersion(device.GetDeviceTypeString(), deviceFirmwareVersion);
            if (expectedAecVersion != null)
            {
                // An entry is added when the device already reports a pending update, even if its
                // current version matches the expected one.
                if (aecStatusInfo.UpdatePending || AecUpdateNeeded(currentAecVersion, expectedAecVersion))
                {
                    AddUpdate(new AecUpdate(device, currentAecVersion, expectedAecVersion));
                }
            }
        }

        /// <summary>
        /// For example, results {OK, BadFilePath, Failed} produce two lines: the bad-path line
        /// first, then the failed line. Lines that do not apply are null and are filtered out
        /// before joining.
        /// </summary>
        private static string BuildErrorMessage(UpdateResult[] results)
        {
            var lines = new[]
            {
                results.Any(x => UpdateResult.BadFilePath == x) ? "One or more update requests had bad AEC file paths.": null,
                results.Any(x => UpdateResult.MessageIgnored == x) ? "One or more update requests were ignored.": null,
                results.Any(x => UpdateResult.Failed == x) ? "One or more updates failed." : null
            };

            return string.Join(Environment.NewLine, lines.Where(x => x != null));
        }


        public async Task BatchUpdate(Dictionary<ESP, FileVersion> updates, IPAddress tftpAddress)
        {
            ShowWindow();

            // Entries with a null version are skipped, and all remaining updates run at once. When
            // none remain, the user gets a settings hint rather than a failure list.
            var attemptedUpdates = updates.Where(x => x.Value != null).Count();
            UpdateResult[] results = await Task.WhenAll(updates.Where(x => x.Value != null).Select(x => DoUpdate(x.Key, x.Value, tftpAddress)));
            int failures = results.Sum(x => UpdateResult.OK == x ? 0 : 1);
            if (attemptedUpdates == 0)
            {
                MessageBox.Show("Unable to start AEC firmware updates.  Verify your project network settings and try again.", "AEC Firmware Updates");    
            }
            else if (0 < failures)
            {
                MessageBox.Show(BuildErrorMessage(results), "AEC Firmware Updates");
            }
        }

        public async Task<UpdateResult> DoUpdate(ESP device, FileVersion update, IPAddress tftpAddress)
        {
            if (null == device || null == update || null == tftpAddress)
            {
                return UpdateResult.Failed;
            }

            // An empty path comes from GetAecFilePath when formatting throws, and is reported as
            // BadFilePath before any entry is tracked.
            string aecFilePath = GetAecFilePath(update);
            if (string.IsNullOrWhiteSpace(aecFilePath))
            {
                return UpdateResult.BadFilePath;
            }

            var upd = new AecUpdate(device, update, update);
            // Replaces any existing entry with the same device name, so a repeated update shows
            // only one row.
            AddUniqueUpdate(upd);

            var command = Command.MakeUpdateAecReq(tftpAddress.ToString(), aecFilePath);

            return await Task.Run(() =>
            {
                try
                {
                    // The command is sent off the calling thread. On success the device is told to
                    // reboot, which the AEC update appears to rely on.
                    if (device.SendDirectCommand(command))
                    {
                        IDEForm.Instance.SendRebootMsg(device);
                        return UpdateResult.OK;
                    }
                    else
                    {
                        return UpdateResult.Failed;
                    }
                }
                catch (Exception)
                {
                    // An exception removes the tracking entry and is reported as MessageIgnored. A
                    // false return keeps the entry and reports Failed.
                    this.RemoveUpdate(upd);
                    return UpdateResult.MessageIgnored;
                }
            });
        }

        public bool StartUpdates(IEnumerable<AecUpdate> updates)
        {
            // TFTP must already be running, because the device fetches the firmware from it.
            // Otherwise nothing starts and false is returned.
            if (!CanStartUpdates())
            {
                return false;
            }

            if (updates != null)
            {
                foreach (AecUpdate update in updates)
                {
                    update.StartUpdate();
                }

                ShowWindow();
            }

            return true;
        }

        public bool StartUpdate(AecUpdate update)
        {
            if (!CanStartUpdates())
            {
                return false;
            }

            if (update != null)
            {
                update.StartUpdate();

                ShowWindow();
            }

            return true;
        }

        public void DeviceFirmwareUpdated(ESP device,
                                          FileVersion priorVersion,
                                          FileVersion installedVersion)
        {
            if (device == null) throw new ArgumentNullException(nameof(device));

            if (!device.HasAec())
                return;

            if (installedVersion == null) throw new ArgumentNullException("updateVersion");

            var deviceType = "EX-1280C";
            // With no prior firmware version, priorAecVersion is null, so AecUpdateNeeded returns
            // false and no entry is created. A missing AEC version for the installed firmware
            // throws instead.
            FileVersion priorAecVersion = (priorVersion == null) ? null : FirmwareCompatibility.Instance.GetCompatibleAecVersion(deviceType, priorVersion.Version);
            FileVersion installedAecVersion = FirmwareCompatibility.Instance.GetCompatibleAecVersion(deviceType, installedVersion.Version);
            if (installedAecVersion == null)
                throw new Exception($"Unable to determine compatible AEC version for {deviceType} firmware version '{installedVersion}'");

            if (AecUpdateNeeded(priorAecVersion, installedAecVersion))
            {
                AecUpdate removedItem;
                AecUpdate addedItem;
                // Removing the device's old entry and adding the new one happen under one lock.
                // Listeners then get a single event that carries both, so they never see the
                // device with no entry.
                lock (_objectLock)
                {
                    // check for existing matching update in progress.
                    removedItem = _updates.FirstOrDefault(u => u.Device == device);
                    if (removedItem != null && !RemoveUpdateInternal(removedItem))
                    {
                        removedItem = null;
                    }

                    addedItem = new AecUpdate(device, priorAecVersion, installedAecVersion);
                    if (!AddUpdateInternal(addedItem))
                    {
                        // An entry the list rejects is disposed here, because nothing else holds
                        // it.
                        addedItem.Dispose();
                        addedItem = null;
                    }
                }

                if (addedItem != null || removedItem != null)
                {
                    var added = (addedItem != null) ? new List<AecUpdate> { addedItem } : null;
                    var removed = (removedItem != null) ? new List<AecUpdate> { removedItem } : null;
                    OnUpdatesUpdated(added, removed);
                }
            }
        }
        public void AddUniqueUpdate(AecUpdate update)
        {

            lock (_objectLock)
            {
                // The helper raises its own removal event. Because handlers are queued on the
                // dispatcher, they do not run while this lock is held.
                RemoveUpdatesLikeInternal(update);
                AddUpdateInternal(update);
            }

            OnUpdatesUpdated(new List<AecUpdate> { update }, null);
        }

        public void AddUpdate(AecUpdate update)
        {
            lock (_objectLock)
            {
                AddUpdateInternal(update);
            }

            OnUpdatesUpdated(new List<AecUpdate> { update }, null);
        }

        public void AddUpdates(IEnumerable<AecUpdate> updates)
        {
            List<AecUpdate> added = new List<AecUpdate>();

            lock (_objectLock)
            {
                // AddRange enumerates the lazy Where inside the lock, so each AddUpdateInternal
                // call runs under it. Only entries that were actually added are reported.
                added.AddRange(updates.Where(AddUpdateInternal));
            }

            OnUpdatesUpdated(added, null);
        }

        public void RemoveUpdate(AecUpdate update)
        {
            bool removed = false;

            lock (_objectLock)
            {
                removed = RemoveUpdateInternal(update);
            }

            if (removed)
            {
                OnUpdatesUpdated(null, new List<AecUpdate> { update });
            }
        }

        public void RemoveUpdates(IEnumerable<AecUpdate> updates)
        {
            List<AecUpdate> removed = new List<AecUpdate>();

            lock (_objectLock)
            {
                // As with AddUpdates, removal runs inside the lock during AddRange, and only
                // entries that were in the list are reported.
                removed.AddRange(updates.Where(RemoveUpdateInternal));
            }

            OnUpdatesUpdated(null, removed);
        }

        public void RemoveUpdates(AecUpdateStatus status)
        {
            List<AecUpdate> removed;
            lock (_objectLock)
            {
                removed = _updates.Where(a => a.Status == status).ToList();
                foreach (var update in removed)
                {
                    RemoveUpdateInternal(update);
                }
            }

            OnUpdatesUpdated(null, removed);
        }

        public void RemoveUpdates(IEnumerable<AecUpdateStatus> status)
        {
            List<AecUpdate> removed;
            lock (_objectLock)
            {
                removed = _updates.Where(a => status.Contains(a.Status)).ToList();
                foreach (var update in removed)
                {
                    RemoveUpdateInternal(update);
                }
            }

            OnUpdatesUpdated(null, removed);
        }


        private void RemoveUpdatesLikeInternal(AecUpdate update)
        {

            // Matches by DeviceName, not by object, so any older entry for the same device is
            // disposed and removed.
            var removedItems = _updates.Where(x => x.DeviceName == update.DeviceName).ToList();
            foreach (var removedItem in removedItems)
            {
                RemoveUpdateInternal(removedItem);
            }

            if (0 < removedItems.Count)
            {
                OnUpdatesUpdated(null, removedItems);
            }
        }

        public void Clear()
        {
            List<AecUpdate> removed = null;

            lock (_objectLock)
            {
                removed = _updates.ToList();
                foreach (AecUpdate a in removed)
                {
                    RemoveUpdateInternal(a);
                }
            }

            OnUpdatesUpdated(null, removed);
        }

        public AecUpdate GetAecUpdate(ESP device)
        {
            AecUpdate result = null;

            lock (_objectLock)
            {
                result = _updates.FirstOrDefault(u => u.Device == device);
            }

            return result;
        }

        public AecUpdate GetAecUpdate(string deviceIp)
        {
            AecUpdate result = null;

            lock (_objectLock)
            {
                result = _updates.FirstOrDefault(u => u.IPAddress == deviceIp);
            }

            return result;
        }

        private bool AddUpdateInternal(AecUpdate update)
        {
            // List.Contains uses Equals, so an entry equal to one already held is rejected and
            // false is returned.
            if (update == null || _updates.Contains(update))
            {
                return false;
            }

            _updates.Add(update);

            return true;
        }

        private bool RemoveUpdateInternal(AecUpdate update)
        {
            if (update == null)
            {
                return false;
            }

            // The entry is disposed before removal, whether or not the list held it. The return
            // value tells whether it was in the list.
            update.Dispose();
            return _updates.Remove(update);
        }

        protected void OnUpdatesUpdated(List<AecUpdate> addedItems, List<AecUpdate> removedItems)
        {
            // Nothing is raised for a change with no items. Handlers are queued on the UI thread,
            // and null lists become empty ones.
            if ((addedItems != null && addedItems.Any()) ||
                (removedItems != null && removedItems.Any()))
            {
                var handler = UpdatesChanged;
                if (handler != null)
                {
                    Application.Current.Dispatcher.InvokeAsync(() => handler(this, new AecUpdatesChangedEventArgs(addedItems ?? new List<AecUpdate>(), removedItems ?? new List<AecUpdate>())));
                }
            }
        }

        private bool CanStartUpdates()
        {
            return TftpManager.Instance.IsRunning();
        }

        private void StartMonitoringTftpServer()
        {
            if (isMonitoringTftpServer)
            {
                return;
            }

            TftpManager.Instance.DownloadStarting += FtpDownloadStarting;
            TftpManager.Instance.DownloadStarted += FtpDownloadStarted;
            TftpManager.Instance.DownloadProgressReported += FtpDownloadProgressReported;
            TftpManager.Instance.DownloadCompleted += FtpDownloadCompleted;

            isMonitoringTftpServer = true;
        }

        private void StopMonitoringTftpServer()
        {
            if (!isMonitoringTftpServer)
            {
                return;
            }

            TftpManager.Instance.DownloadStarting -= FtpDownloadStarting;
            TftpManager.Instance.DownloadStarted -= FtpDownloadStarted;
            TftpManager.Instance.DownloadProgressReported -= FtpDownloadProgressReported;
            TftpManager.Instance.DownloadCompleted -= FtpDownloadCompleted;

            isMonitoringTftpServer = false;
        }

        private void FtpDownloadStarting(object sender, DownloadStartingEventArgs e)
        {
            // Requests for other files pass through unchanged, as do requests from clients with no
            // tracked entry.
            if (!string.Equals(e.Filename, AecFwFile, StringComparison.OrdinalIgnoreCase))
            {
                // update is not an AEC firmware file.
                return;
            }

            var update = GetAecUpdate(e.ClientIpAddress);
            if (update == null)
            {
                return;
            }

            // Renames the requested file so the TFTP server sends the versioned image chosen for
            // that client's target version.
            e.Filename = GetAecFilePath(update.TargetAecVersion);
        }

        /// <summary>
        /// Helper function to ensure getting same result building the string.
        /// </summary>
        public static string GetAecFilePath(FileVersion targetVersion)
        {
            try
            {
               // Inserts the version's string form into the versioned file name. DoUpdate and
               // FtpDownloadStarting both build the name here, so the name sent to the device and
               // the name served match.
               return string.Format(AecVersionedFwFile, targetVersion);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        private void FtpDownloadStarted(object sender, DownloadStartedEventArgs e)
        {
            var update = GetAecUpdate(e.ClientIpAddress);
            if (update == null)
            {
                // A download from an unknown client gets a device-less entry keyed by its IP, so
                // its progress still appears in the window.
                update = new AecUpdate(e.ClientIpAddress);
                AddUpdate(update);
            }

            // Show progress window if not already visible.
            if (!Updates.Any(u => u != update && (update.Status == AecUpdateStatus.Completed || AecUpdate.InProgressStatuses.Contains(update.Status))))
            {
                ShowWindow(false);
            }

            update.DownloadStarted();
        }

        private void FtpDownloadProgressReported(object sender, DownloadProgressChangedEventArgs e)
        {
            var update = GetAecUpdate(e.ClientIpAddress);
            if (update == null)
            {
                return;
            }

            update.DownloadProgressUpdated(e.ProgressPercentage);
            // Progress and size are recorded only for clients with a tracked entry. Events from
            // other clients are ignored.
            update.FileSize = e.ProgressTotalBytes;
        }

        private void FtpDownloadCompleted(object sender, DownloadCompletedEventArgs e)
        {
            var update = GetAecUpdate(e.ClientIpAddress);
            if (update == null)
            {
                return;
            }

            if (e.HasError)
            {
                update.UpdateFailed("Download failed");
            }
            else
            {
                // DownloadCompleted runs before the check, so the current entry is judged in its
                // new state. The TFTP server is stopped only when no tracked entry still has an
                // unfinished download.
                update.DownloadCompleted();

                if (!RemainingOtherDownloads())
                {
                    TftpManager.Instance.Stop();
                }
            }
        }

        private void Teardown()
        {
            // The Closed handler is detached first, so closing here does not run WindowClosed,
            // which would go back through Instance and remove entries.
            if (_progressWindow != null)
            {
                _progressWindow.Closed -= WindowClosed;
                _progressWindow.Close();
                _progressWindow = null;
            }
        }
    }
}
