/*
 * Watches networked devices from one background thread and, when a device stops answering,
 * confirms the loss with a network scan, reports it and stops tracking it. Devices enter and leave
 * a shared list through RegisterDevice and UnregisterDevice under a lock on that list, and the
 * checking code iterates locked snapshots of it rather than the list itself. Start launches a
 * thread that sleeps CheckConnectInterval, runs the connection observers and then
 * HandShakeEachDevice. A failed handshake triggers DeathScan, and a device whose MAC address is
 * missing from the scan result is reported through PrematureDeath and unregistered. When the list
 * empties and LastDeviceLost returns true, End stops the thread.
 */
namespace Norvivex.Creator.Net
{
    #region Namespaces
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using Norvivex.Creator.General;
    using Norvivex.Creator.Nodes;
    using Norvivex.LegoLib;
    #endregion

    internal class PrematureDeathService
    {
        /// <summary>
        /// Ping interval is in milliseconds.
        /// </summary>
        private const int PingInterval = 5000;

        private const int CheckConnectInterval = 1000;

        /// <summary>
        /// Default number of grace periods a device gets. It is read when SetPingGracePeriods runs,
        /// so a change reaches a device only the next time that method is called for it.
        /// </summary>
        public static int GracePeriods = 2;

        /// <summary>
        /// Null until Start creates it and again after End, so the next Start builds a fresh
        /// thread.
        /// </summary>
        protected System.Threading.Thread DeathThread;

        /// <summary>
        /// Used to synchronize operations on the devices list.
        /// </summary>
        protected List<NetworkNode> ActiveDevices = new List<NetworkNode>();

        /// <summary>
        /// Toggles whether to show premature death warning messages.
        /// </summary>
        private volatile bool showPrematureDeathWarnings = true;

        /// <summary>
        /// The single instance of this type.
        /// </summary>
        private static PrematureDeathService instance;

        /// <summary>
        /// Created lazily on first access and reused by every later caller.
        /// </summary>
        public static PrematureDeathService Instance => instance ?? (instance = new PrematureDeathService());

        /// <summary>
        /// Set true by HandShakeEachDevice once it passes its DDM-status check, and cleared on its
        /// normal exits and by Start, so other code can tell that a handshake pass is running.
        /// </summary>
        public bool IsHandShakeInProgress;

        public void End()
        {
            if (this.DeathThread != null && this.DeathThread.IsAlive)
            {
                try
                {
                    // Join waits until the aborted thread has finished. End is also reached from
                    // the checking thread itself when the last device is lost, in which case the
                    // abort targets the current thread.
                    this.DeathThread.Abort();
                    this.DeathThread.Join();
                }
                catch (ThreadStateException tseE)
                {
                    tseE.Data.Add("Exception Filter", "ThreadStateException");
                    ApplicationLog.Error(tseE);
                    ApplicationLog.Debug("PrematureDeathThread Suspended");
                }
                catch (Exception exception)
                {
                    ApplicationLog.Error(exception);
                }
            }

            // A started Thread object cannot be started again, so the reference is dropped for
            // Start to replace.
            this.DeathThread = null;
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can loop over it while other threads
        /// register or unregister devices.
        /// </summary>
        private IList<NetworkNode> ActiveDevicesCopy()
        {
            lock (this.ActiveDevices)
            {
                return ActiveDevices.ToArray();
            }
        }

        public void RegisterDevice(NetworkNode device)
        {
            lock (this.ActiveDevices)
            {
                // Dying devices and devices already listed are ignored, so the list holds each
                // node at most once.
                if (device.Dying)
                {
                    return;
                }

                if (this.ActiveDevices.Contains(device))
                {
                    return;
                }

                this.ActiveDevices.Add(device);
            }

            // Runs outside the lock and only for newly added devices, so re-registering a listed
            // device does not reset its grace periods.
            this.SetPingGracePeriods(device);
        }

        public void SetPingGracePeriods(NetworkNode device)
        {
            if (device is ESP &&
                device.TypeNumber == TypeNumber.WPS_STOREHOUSE)
            {
                // WPS_STOREHOUSE ESP nodes get extra periods for their netlist load. For example,
                // with GracePeriods at 2 and a load wait of 30000, the result is 2 + 3 = 5.
                var insipidWaitTime = device.CalcNetlistLoadWait() / 10000;
                device.PingGracePeriods = GracePeriods + insipidWaitTime;
            }
            else
            {
                device.PingGracePeriods = GracePeriods;
            }
        }

        /// <summary>
        /// Begins death checking.
        /// </summary>
        public void Start()
        {
            // Clears the handshake flag before the thread begins, so a pass that ended early is
            // not still reported as in progress.
            this.IsHandShakeInProgress = false;
            if (DeathThread == null)
            {
                // Runs CheckDeviceConnectMethod. As a background thread it does not keep the
                // process alive on exit.
                DeathThread = new Thread(new ThreadStart(this.CheckDeviceConnectMethod))
                {
                    Name = "PrematureDeathThread",
                    CurrentCulture = Thread.CurrentThread.CurrentCulture,
                    IsBackground = true
                };
            }

            DeathThread.Start();
        }

        /// <summary>
        /// Unregisters a device so that it is no longer periodically pinged.
        /// </summary>
        /// <param name="device">The device.</param>
        public void UnregisterDevice(NetworkNode device)
        {
            lock (this.ActiveDevices)
            {
                // if the device is dying, there's no point in tracking it.
                if (device.Dying)
                {
                    return;
                }

                if (!this.ActiveDevices.Contains(device))
                {
                    return;
                }

                this.ActiveDevices.Remove(device);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether premature death warning dialogs should
        /// be shown if there are devices that don't respond to ping.
        /// </summary>
        public bool ShowPrematureDeathWarnings 
        { 
            get 
            { 
                return this.showPrematureDeathWarnings; 
            } 
            set
            {
                this.showPrematureDeathWarnings = value;
            }
        }

        /// <summary>
        /// This thread method waits for PingInterval and then tries pinging
        /// each registered device to see if it has died.
        /// </summary>
        private void ListenerThreadMethod()
        {
            // Sleeps before each pass, so the first ping happens PingInterval after the thread
            // starts.
            while (true)
            {
                Thread.Sleep(PingInterval);

                try
                {
                    PingEachDevice();
                }
                catch (Exception e)
                {
                    // Other exceptions are swallowed so one failing pass does not end the loop.
                    // Abort and interrupt are rethrown so the thread can end.
                    if (e is ThreadAbortException || e is ThreadInterruptedException)
                    {
                        throw;
                    }
                }
            }
        }

        private void PingEachDevice()
        {
            DateTime now = DateTime.Now;

            #region ピンチェック
            // DeviceAlive receives the tick count of the moment PingInterval (5 s) ago.
            DateTime threshold = now.AddMilliseconds(-PingInterval);
            long thresholdTicks = threshold.Ticks;

            // compile a list of dead devices
            List<NetworkNode> dead = null;
            bool allDevicesAlive = true;
            // The first failing device is enough to trigger a full network scan, so the remaining
            // devices are not checked here.
            foreach (NetworkNode device in this.ActiveDevicesCopy())
            {
                if (!device.DeviceAlive(thresholdTicks))
                {
                    allDevicesAlive = false;
                    break;
                }
            }

            #endregion ピンチェック

            // If one or more devices were lost...
            if (!allDevicesAlive)
            {
                #region proc ping result                

                // Outside remote connection mode, DeathScan is called with null addresses.
                var externalAddresses = null as string[];
                if (IDEForm.Instance.IsRemoteConnectionMode)
                {
                    externalAddresses = IDEForm.Instance.GetExternalAddresses();
                }

                ScanResult[] results = IDEForm.Instance.DeathScan(externalAddresses);

                // check for any dead devices
                foreach (NetworkNode device in this.ActiveDevicesCopy())
                {
                    bool foundOnNetwork = false;

                    // With null results, foundOnNetwork stays false, so every listed device is
                    // reported and marked dead.
                    if (results != null)
                    {
                        foreach (ScanResult srResult in results)
                        {
                            if (srResult.MacAddress == device.MacAddress)
                            {
                                foundOnNetwork = true;

                                break;
                            }
                        }
                    }

                    // If not found on the network...
                    if (!foundOnNetwork)
                    {
                        if (dead == null)
                        {
                            dead = new List<NetworkNode>();
                        }

                        if (!dead.Contains(device))
                        {
                            dead.Add(device);
                        }

                        IDEForm.Instance.PrematureDeath(device, this.ShowPrematureDeathWarnings);
                    }
                }
                #endregion proc ping result
            }

            if (dead == null) { return; }


            // Devices are removed only after all of them have been reported.
            foreach (var node in dead)
            {
                this.UnregisterDevice(node);
            }

            // The && means LastDeviceLost is called only when no devices remain, and End runs only
            // if it also returns true.
            if (this.ActiveDevicesCopy().Count == 0 &&
                IDEForm.Instance.LastDeviceLost())
            {
                this.End();
            }
        }

        /// <summary>
        /// サーバへの接続関連をチェック.
        /// </summary>
        private void CheckDeviceConnectMethod()
        {
            while (true)
            {
                Thread.Sleep(CheckConnectInterval);

                try
                {
                    // DalneDex is observed unless the proxy type is DeviceProxyOnly. Telemetry is
                    // observed on every pass.
                    if (IDEForm.Instance.PsxProxy != IDEForm.PSXProxyType.DeviceProxyOnly)
                    {
                        IDEForm.Instance.ObserveDalneDex();
                    }

                    IDEForm.Instance.ObserveTelemetryConnect();

                    // While PSetInRecall returns true, the handshake is skipped for this tick and
                    // retried after the next sleep.
                    if (IDEForm.Instance.PSetInRecall()) { continue; }

                    #region セレモニー
                    HandShakeEachDevice();
                    #endregion セレモニー

                }
                catch (Exception e)
                {
                    // Abort and interrupt are logged and rethrown to end the thread. Any other
                    // exception is dropped so checking continues.
                    if (e is ThreadAbortException || e is ThreadInterruptedException)
                    {
                        ApplicationLog.Error(e);

                        throw;
                    }
                }
            }
        }

        private void HandShakeEachDevice()
        {
            // The whole pass is skipped while any device is fetching DDM status, before the
            // in-progress flag is set.
            if (this.ActiveDevices.Any(nn => nn.IsGettingDdmStatus))
            {
                ApplicationLog.Debug("PrematureDeathService", "Now running DDM status acquisition process. HandShakeEachDevice() -> skip");
                return;
            }

            this.IsHandShakeInProgress = true;

            DateTime now = DateTime.Now;

            #region 死亡検出
            // The handshake threshold is one CheckConnectInterval (1 s) back.
            DateTime threshold = now.AddMilliseconds(-CheckConnectInterval);
            long thresholdTicks = threshold.Ticks;

            // compile a list of dead devices
            List<NetworkNode> dead = null;
            bool allDevicesAlive = true;

            foreach (var device in this.ActiveDevicesCopy())
            {
                // PowerShareX nodes are judged only by their Ito4Proxy check. A failure marks them
                // dead at once without a scan, and they never trigger a scan themselves.
                if (device.IsPowerShareX)
                {
                    if (!((TCP.TcpLocalCommunicator)device.Communicator).ObserveIto4Proxy(device, thresholdTicks))
                    {
                        ApplicationLog.Debug("Ito4Proxy is not Connetcted");
                        IDEForm.Instance.PrematureDeath(device, this.ShowPrematureDeathWarnings);

                        if (dead == null) { dead = new List<NetworkNode>(); }
                        if (!dead.Contains(device)) { dead.Add(device); }
                    }

                    continue;
                }

                TCP.TcpCommunicator tcpComm = device.Communicator as TCP.TcpCommunicator;
                // A handshake is not sent while the TCP communicator is still waiting for a reply
                // to another message, and the device is simply skipped this pass.
                if (tcpComm != null && tcpComm.IsSendingNeedResponseMessage)
                {
                    ApplicationLog.Debug("PrematureDeathService", device.LabelString + " Communicator is waiting for response to another message. HandShakeEachDevice() -> skip");
                    continue;
                }

                // The first failed handshake stops the loop and leads to one network scan for all
                // devices.
                if (!device.DeviceHandShake(thresholdTicks))
                {
                    allDevicesAlive = false;
                    break;
                }
            }

            #endregion

            if (!allDevicesAlive)
            {
                #region sctatter

                var externalAddresses = null as string[];
                if (IDEForm.Instance.IsRemoteConnectionMode)
                {
                    externalAddresses = IDEForm.Instance.GetExternalAddresses();
                }

                ScanResult[] results = IDEForm.Instance.DeathScan(externalAddresses);
                // A null scan result ends the pass here, before any collected device is
                // unregistered.
                if (results == null) { return; }

                // If one or more devices were lost...
                // check for any dead devices
                foreach (NetworkNode device in this.ActiveDevicesCopy())
                {
                    bool foundOnNetwork = false;

                    if (results != null)
                    {
                        foreach (ScanResult result in results)
                        {
                            if (result.MacAddress == device.MacAddress)
                            {
                                foundOnNetwork = true;

                                break;
                            }
                        }
                    }

                    if (!foundOnNetwork)
                    {
                        if (dead == null) { dead = new List<NetworkNode>(); }
                        // A PowerShareX node already added by the first loop can be missing from
                        // the scan too. The Contains check keeps it in the list once.
                        if (!dead.Contains(device)) { dead.Add(device); }
                        // When an ESP-00 node is missing, the whole pass is dropped: nothing
                        // collected so far is reported further or unregistered.
                        if (device is ESP &&
                            ((ESP)device).IsESP00())
                        {
                            ApplicationLog.Debug("PrematureDeathService", "Probably because ESP-00II is congested, PrematureDeath will not run.");
                            this.IsHandShakeInProgress = false;
                            return;
                        }
                        else
                        {
                            IDEForm.Instance.PrematureDeath(device, this.ShowPrematureDeathWarnings);
                        }

                    }
                }
            #endregion sctatter
            }

            if (dead == null) 
            {
                this.IsHandShakeInProgress = false;
                return; 
            }

            ApplicationLog.Debug("PrematureDeathService", "Dead device detected!");
            foreach (var node in dead)
            {
                ApplicationLog.Debug("PrematureDeathService", "    + " + node.LabelString);
            }

            // Each dead node is removed from tracking before its rectangle colour is updated.
            foreach (var node in dead)
            {
                UnregisterDevice(node);
                node.UpdateRectangleColor(true);
                if (node.IsMainESP && node is ESP)
                {
                    // The snapshot is taken after the unregister above, so it covers only the
                    // PowerShareX nodes still registered; they are disconnected when the main ESP
                    // dies.
                    var networkNodes = this.ActiveDevicesCopy().Where(x => x.IsPowerShareX).ToArray();
                    IDEForm.Instance.DisconnectPsxDevices(networkNodes);
                }
            }

            if (this.ActiveDevicesCopy().Count == 0)
            {
                // Once no devices remain, every node in DeadDevices has its rectangle colour
                // updated with false.
                foreach (var node in IDEForm.Instance.DeadDevices)
                {
                    node.UpdateRectangleColor(false);
                }

                if (IDEForm.Instance.LastDeviceLost())
                {
                    this.End();
                }
            }

            // Reached only when dead devices were processed. The early returns above clear the
            // flag themselves, except for the DDM skip and the null scan result.
            this.IsHandShakeInProgress = false;
        }

    }
}
