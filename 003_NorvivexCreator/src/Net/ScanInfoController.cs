/*
 * Matches the devices a scan finds against the devices already in the open project, and builds a
 * ScanInfo that records which devices are matched, unmatched, new or sharing an address.
 * ScanNetwork runs a quick USB, remote or local scan, seeds every project node as unmatched and
 * filters results to the project subnet. It then starts a BetaconScan whose completion is moved
 * onto the UI thread and finished by ResolveScanNetwork, which creates nodes for new hardware,
 * reads firmware and compatibility, drops failed devices and runs post-read setup. InternalAppScan
 * is a separate synchronous path that builds a ScanInfo and gathers device details without placing
 * nodes itself. The static NextLocation points are layout cursors shared by every placement and
 * advanced by each new node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Comparators = Norvivex.Creator.General.Comparators;
using Cursors = System.Windows.Input.Cursors;
using DialogResult = System.Windows.Forms.DialogResult;
using Math = System.Math;
using Thread = System.Threading.Thread;
using Timer = System.Windows.Forms.Timer;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Holds no instance fields, so the instance methods share state only through the static layout
    /// points below and the singleton form and scanner they call.
    /// </summary>
    public class ScanInfoController
    {
        /// <summary>
        /// Layout cursors for new nodes on the diagram. Each placement copies the current point to
        /// the node and then moves X right, so successive new devices of one kind form a row. Being
        /// static, they are shared by every controller instance and keep advancing across scans
        /// until reset.
        /// </summary>
        public static PointF DspNextLocation = new PointF(50, 240);
        /// <summary>
        /// Advanced through a ref argument by AddNetworkDeviceToScanInfo when a new Duplo is
        /// placed.
        /// </summary>
        public static PointF DuploNextLocation = new PointF(60, 40);
        /// <summary>
        /// Not touched by SetPointsForScanNetwork, so its row keeps growing across scans.
        /// </summary>
        public static PointF FrankNextLocation = new PointF(70, 40);
        public static PointF TechnicNextLocation = new PointF(60, 140);
        /// <summary>
        /// Reset only through ResetEndpointLocation, not by SetPointsForScanNetwork.
        /// </summary>
        public static PointF EndpointNextLocation = new PointF(60, 600);


        /// <summary>
        /// Puts the DSP, Duplo and Technic cursors back at their start points before
        /// ResolveScanNetwork creates nodes. A new scan therefore starts its rows at the same place
        /// instead of continuing after the previous scan's devices. The Frank and endpoint cursors
        /// keep their current values.
        /// </summary>
        public void SetPointsForScanNetwork()
        {
            DspNextLocation = new PointF(50, 240);
            DuploNextLocation = new PointF(60, 40);
            TechnicNextLocation = new PointF(60, 140);
        }

        /// <summary>
        /// Static, unlike SetPointsForScanNetwork, so the endpoint row can be restarted without a
        /// controller instance.
        /// </summary>
        public static void ResetEndpointLocation()
        {
            EndpointNextLocation = new PointF(60, 600);
        }

        /// <summary>
        /// Joins the matched and new Gonzo lists with the new and matched NetworkNode entries of
        /// the device sets into one list. Distinct removes a node that appears in more than one of
        /// these sources. A null scanInfo gives an empty list, not null.
        /// </summary>
        public static List<NetworkNode> GetDevicesOnTheNetwork(ScanInfo scanInfo)
        {
            if (scanInfo != null)
            {
                return scanInfo.MatchedGonzoList.Concat(scanInfo.NewGonzoList)
                    .Concat<NetworkNode>(scanInfo.Devices.GetNew<NetworkNode>())
                    .Concat(scanInfo.Devices.GetMatched<NetworkNode>())
                    .Distinct()
                    .ToList();
            }

            return new List<NetworkNode>();
        }

        /// <summary>
        /// Chooses which scanned list decides the main device: the matched ESPs when there are any,
        /// otherwise the matched Gonzos. The chosen array is sorted by ESP address, so element 0 is
        /// the lowest address, which the overload makes main when none is flagged yet. Devices
        /// already flagged main are appended to mainESPList. With both lists empty, mainList stays
        /// null and the overload returns without changes.
        /// </summary>
        public static void SetMainDevice(List<NetworkNode> mainESPList, ScanInfo scanInfo)
        {
            NetworkNode[] mainList = null;
            if (scanInfo.MatchedESPList.Length > 0)
            {
                NetworkNode[] matchedESPList = scanInfo.MatchedESPList;
                mainList = matchedESPList;
                Array.Sort(mainList, Comparators.ESPAddress);
                mainESPList.AddRange(mainList.Where(dsp => dsp.IsMainESP));
            }
            else if (scanInfo.MatchedGonzoList.Length > 0)
            {
                NetworkNode[] matchedESPList = scanInfo.MatchedGonzoList;
                mainList = matchedESPList;
                Array.Sort(mainList, Comparators.ESPAddress);
                mainESPList.AddRange(mainList.Where(dsp => dsp.IsMainESP));
            }

            SetMainDevice(mainESPList, mainList);
        }

        /// <summary>
        /// Reconciles the main flag across the whole project, using the scanned candidates in
        /// dspList and the devices already flagged main in mainESPList. With no flagged device, the
        /// first candidate becomes main. With one flagged device, that device and any node sharing
        /// its IP become main, unless a Gonzo main conflicts with the project's other devices. With
        /// several flagged, the candidates' flags are either cleared or the user picks one in the
        /// set-main dialog.
        /// </summary>
        public static void SetMainDevice(List<NetworkNode> mainESPList, NetworkNode[] dspList)
        {
            // A single candidate is handled only when it is an ESP or a Gonzo; with two or more
            // candidates, any types pass this guard.
            if ((dspList != null) && ((dspList.Length > 1) || dspList.All(x => (x is ESP) || (x is Gonzo))))
            {
                // Flags are changed on this project-wide list, not just on the scanned candidates,
                // so devices outside the scan lose a stale main flag too.
                var allDevicesInGlobalList = IDEForm.Instance.GetAbstractNodes<NetworkNode>(-1);

                if (mainESPList.Count == 0)
                {
                    if (dspList != null)
                    {
                        // When called from the first overload, the candidates are sorted by
                        // address, so this is the lowest-addressed device. Every other node in the
                        // project then has its flag cleared, leaving this one as the only main.
                        dspList[0].IsMainESP = true;

                        //--- make all the others false
                        foreach (var device in allDevicesInGlobalList)
                        {
                            if (device != dspList[0])
                            {
                                if (device.IsMainESP)
                                {
                                    device.IsMainESP = false;
                                }
                            }
                        }
                    }
                }
                else if (mainESPList.Count == 1)
                {
                    bool mainMatch = true;

                    //--- check that the list contains the correct devices
                    //---   If a Gonzo, make sure that the list doesn't contain the other type of Gonzo.
                    if (mainESPList[0] is Gonzo mainGonzo)
                    {
                        // Three conflicts leave the choice open. An IsPowerShareX main conflicts
                        // with any IsPowerMatch node in the project. An IsSummitD main conflicts
                        // with any IsPowerShareX node. Any main that is not IsPowerShareX
                        // conflicts with any ESP. In each case only the main flag is removed.
                        if (mainGonzo.IsPowerShareX && allDevicesInGlobalList.Any(x => x.IsPowerMatch) ||
                            mainGonzo.IsSummitD && allDevicesInGlobalList.Any(x => x.IsPowerShareX) ||
                            !mainGonzo.IsPowerShareX && allDevicesInGlobalList.Any(x => x is ESP))
                        {
                            //--- Needs user intervention.
                            mainGonzo.IsMainESP = false;
                            mainMatch = false;
                        }
                    }

                    if (mainMatch)
                    {

                        foreach (var device in allDevicesInGlobalList)
                        {
                            // Comparing by IPAddress as well as by reference also flags any other
                            // node object that carries the same address as the flagged main.
                            if (device == mainESPList[0] || (device.IPAddress == mainESPList[0].IPAddress))
                            {
                                device.IsMainESP = true;
                            }
                            else
                            {
                                if (device.IsMainESP)
                                {
                                    device.IsMainESP = false;
                                }
                            }
                        }
                    }
                }
                else if (mainESPList.Count > 1)
                {
                    // In these type combinations the candidates are not made main next to the
                    // devices of the other kind already in the project. The flags on all
                    // candidates are cleared and the method stops without asking the user. For
                    // example: every candidate is IsPowerShareX and the project also holds an
                    // IsPowerMatch node.
                    if (dspList.All(x => x.IsPowerShareX) && allDevicesInGlobalList.Any(x => x.IsPowerMatch) ||
                        (dspList.All(x => x.IsSummitD) && allDevicesInGlobalList.Any(x => x.IsPowerShareX)) ||
                        (dspList.All(x => x.IsPowerShareX || x.IsSummitD) && allDevicesInGlobalList.Any(x => x.IsPowerMatch) && allDevicesInGlobalList.Any(x => x.IsPowerShareX)) ||
                        (dspList.Any(x => !(x is ESP)) && allDevicesInGlobalList.Any(x => x is ESP)))
                    {
                        //--- I believe we have filled up the container (e.g. Primary - SL/DSP, Product - PM or PSX)...

                        foreach (var device in dspList)
                        {
                            device.IsMainESP = false;
                        }
                        return;
                    }

                    // Only one candidate, yet several devices are flagged main. The dialog is
                    // shown only when the project holds more than one device of the candidate's
                    // kind: ESP, IsPowerShareX, or IsPowerMatch/IsSummitD. Otherwise the flags
                    // stay as they are.
                    if (dspList.Length == 1)
                    {
                        // There is more than one main in Project, but Scan returned only one device...
                        if (dspList.All(x => x is ESP))
                        {
                            var projectESPs = IDEForm.Instance.GetAbstractNodes<ESP>();
                            if ( projectESPs?.Count > 1)
                            {
                                IDEForm.Instance.ShowSetMainESPDialog(dspList);
                                return;
                            }
                        }
                        else if (dspList.All(x => x.IsPowerShareX))
                        {
                            var projectPsxs = allDevicesInGlobalList.Where(x => x.IsPowerShareX);
                            if (projectPsxs != null && projectPsxs.Count() > 1)
                            {
                                IDEForm.Instance.ShowSetMainESPDialog(dspList);
                                return;
                            }
                        }
                        else if (dspList.All(x => x.IsPowerMatch || x.IsSummitD))
                        {
                            var projectPmCtrl = allDevicesInGlobalList.Where(x => x.IsPowerMatch || x.IsSummitD);
                            if (projectPmCtrl != null && projectPmCtrl.Count() > 1)
                            {
                                IDEForm.Instance.ShowSetMainESPDialog(dspList);
                                return;
                            }
                        }
                    }
                    else
                    {
                        //--- Let the user choose which one
                        IDEForm.Instance.ShowSetMainESPDialog(dspList);
                    }
                }
            }
        }

        /// <summary>
        /// Creates project nodes for scanned hardware that no project node has taken. Each result
        /// goes first to the device sets' own matcher. Only when that returns false are
        /// Gonzo-family and Duplo results handled here. The progress bar is stepped once per
        /// result, and the updated threshold is returned so the caller can continue the bar from
        /// it.
        /// </summary>
        public static int CreateConfigSwDevicesMatchingHWdevices(bool fromGoOnline, bool fullScan, IEnumerable<ScanResult> newHardwareList, ScanInfo scanInfo,
            int increment,
            int nextIncrement, bool isReconnect)
        {
            string projPrefix = IDEForm.Instance.GetProjectNetworkAddressPrefix();
            int projMask = IDEForm.Instance.ProjectGatewayMask;

            foreach (ScanResult result in newHardwareList)
            {
                // UpdateProgressBar returns the next threshold, which is threaded through every
                // iteration and finally returned.
                nextIncrement = IDEForm.Instance.UpdateProgressBar(increment, nextIncrement, "Scan Network", fromGoOnline);

                bool bUSBConnectionPresent = IDEForm.Instance.m_bUSBConnectionPresent;
                // A present USB connection bypasses both the INVALID-type check and the subnet
                // check. Without one, a result must have a valid type and an IP inside the project
                // prefix and mask.
                if (bUSBConnectionPresent || (result.DeviceType != Define.DeviceTypes.INVALID
                                              && GatewayManager.Instance.InSubnetRange(projMask, projPrefix,
                                                  result.IPAddress)))
                {
                    if (!scanInfo.Devices.CreateConfigSwDevicesMatchingHWdevices(
                            fromGoOnline, fullScan, scanInfo, result, projMask, isReconnect))
                    {
                        // Result types not listed here, including the ESP types, get no node from
                        // this switch.
                        switch (result.DeviceType)
                        {
                            case Define.DeviceTypes.GONZO8x8:
                            case Define.DeviceTypes.GONZO4x4:
                            case Define.DeviceTypes.PM8500:
                            case Define.DeviceTypes.PM4500:
                            case Define.DeviceTypes.PM8250N:
                            case Define.DeviceTypes.PM4250N:
                            case Define.DeviceTypes.PM8250:
                            case Define.DeviceTypes.PM4250:
                            case Define.DeviceTypes.PS604D:
                            case Define.DeviceTypes.PS404D:
                            case Define.DeviceTypes.PSX1204D:
                            case Define.DeviceTypes.PSX2404D:
                            case Define.DeviceTypes.PSX4804D:
                                {
                                    bool bContinue = true;
                                    bool bReconnect = false;
                                    Gonzo gnz;
                                    // On reconnect no node is created. A project node with the
                                    // same MAC address is reused, and bContinue turns false only
                                    // when such a node is found, so a result with an unknown MAC
                                    // is skipped.
                                    if (isReconnect)
                                    {
                                        gnz =
                                            IDEForm.Instance.GetAbstractNodes<NetworkNode>(-1)
                                                .FirstOrDefault(device => device.MacAddress?.Equals(result.MacAddress) == true) as
                                                Gonzo;
                                        if (gnz != null)
                                        {
                                            bContinue = false;
                                        }
                                    }
                                    else
                                    {
                                        // InitializeGonzo, called inside CreateGonzo, decides
                                        // whether this result is skipped and whether it counts as
                                        // a reconnect.
                                        gnz = CreateGonzo(result, projMask, out bContinue, out bReconnect);
                                    }

                                    // This continue sits inside the switch but applies to the
                                    // enclosing foreach. It moves straight to the next scan result
                                    // without adding anything to the ScanInfo.
                                    if (bContinue)
                                    {
                                        continue;
                                    }

                                    // Treated as a reconnect when the caller asked for one or when
                                    // InitializeGonzo reported one. AddGonzoToScanInfo then leaves
                                    // the node's position alone and keeps a reconnected
                                    // IsPowerShareX node out of the new list.
                                    bReconnect = isReconnect | bReconnect;
                                    AddGonzoToScanInfo(fromGoOnline, fullScan, scanInfo, result, gnz, bReconnect);
                                    break;
                                }

                            case Define.DeviceTypes.DUPLO:
                                {
                                    bool bContinue;
                                    // CreateDuplo sets bContinue when the unit's gateway mask
                                    // differs from the project's, or when its address index cannot
                                    // be used. In both cases the Duplo is not added.
                                    Duplo duplo = CreateDuplo(result, projMask, out bContinue);
                                    if (!bContinue)
                                    {
                                        AddDuploToScanInfo(fromGoOnline, fullScan, scanInfo, result, duplo);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }

            return nextIncrement;
        }


        /// <summary>
        /// Called by BetaconScan for each device it reports. The DeviceScannedData built in
        /// StartScan carries the ScanInfo and flags, so every found device is added to that same
        /// ScanInfo.
        /// </summary>
        private void Callback(DeviceScannedData args)
        {
            args.ScanInfo.AddNetworkDevice(args.Ccxd, args.FromOnline, args.FromList);
        }

        /// <summary>
        /// Runs the BetaconScan over every Ccxd device in the scan's device set, matched devices
        /// first and then unmatched ones. fromList is passed as the opposite of fromGoOnline. When
        /// the scan ends, its results go to allDone. The callback that ScanNetwork passes checks
        /// InvokeRequired before it touches the form.
        /// </summary>
        public void StartScan(ScanInfo scanInfo, bool fromGoOnline, System.Action<IEnumerable<ScanResult>> allDone)
        {
            var ccxds = scanInfo.Devices.Get<Ccxd>();
            IEnumerable<VersionedNetworkDevice> devices = ccxds.Matched.BaseValues.Concat<VersionedNetworkDevice>(ccxds.Unmatched.BaseValues);

            new BetaconScan().Start(devices, fromList: !fromGoOnline, fromOnline: fromGoOnline, Callback,
                new DeviceScannedData(scanInfo, fromOnline: fromGoOnline), (results) => { allDone(results); });
        }

        /// <summary>
        /// Runs one synchronous scan and returns its raw results, or null when the scanner is
        /// already busy or a USB probe found nothing. USB mode, or a present USB connection, reads
        /// the single connected device. Remote mode asks the scanner about the given project
        /// addresses. Otherwise the local network is scanned. The wait cursor is restored in
        /// finally even when a scan throws, and the exception still propagates.
        /// </summary>
        public ScanResult[] PartialQuickScan(bool fromGoOnline, string[] projectAddresses)
        {
            if (Scanner.Instance.Busy)
            {
                return null;
            }

            if (fromGoOnline)
            {
                //--- The on-network state is not cleared by a scan, so reset it here.
                var allNodes = IDEForm.Instance.GetAbstractNodes<AbstractNode>(-1);
                var allISNdevices = allNodes.OfType<IIsnOnNetwork>();
                foreach (var node in allISNdevices)
                {
                    node.IsOnNetwork = false;
                }
            }

            ScanResult[] scanResults;

            try
            {
                IDEForm.SetWaitCursor();

                if (IDEForm.Instance.m_bUSBMode || IDEForm.Instance.m_bUSBConnectionPresent)
                {
                    // At most one result comes back here, because only the device on the USB
                    // connection is probed.
                    scanResults = GetScanUSBResults();      // Scan by USB
                }
                else if (IDEForm.Instance.IsRemoteConnectionMode)
                {
                    scanResults = Scanner.Instance.ExternalScan(projectAddresses);
                }
                else
                {
                    // Passes true as a fixed value, while InternalAppScanNetwork passes !fullScan
                    // to the same call.
                    scanResults = Scanner.Instance.Scan(true);  // Scan by network
                }
            }
            finally
            {
                IDEForm.SetDefaultCursor();
            }

            return scanResults;
        }

        /// <summary>
        /// Entry point of the asynchronous scan. It takes the quick-scan results, marks every
        /// project device as unmatched and drops results outside the project subnet. While going
        /// online it disables the online controls, then starts the BetaconScan. The Betacon results
        /// are appended and resolved in ResolveScanNetwork, which calls onComplete. When the quick
        /// scan returns null, onComplete gets null at once and no BetaconScan is started.
        /// </summary>
        public void ScanNetwork(bool fromGoOnline, string[] projectAddresses, ScanCompleteDelegate onComplete,
                        bool fullScan = false)
        {
            IEnumerable<ScanResult> newHardwareList;

            ScanResult[] scanResults = PartialQuickScan(fromGoOnline, projectAddresses);

            if (scanResults != null)
            {
                newHardwareList = new List<ScanResult>(scanResults);
            }
            else
            {
                newHardwareList = new List<ScanResult>();
            }

            // One ScanInfo is shared by every later step, including the BetaconScan callback and
            // ResolveScanNetwork.
            ScanInfo scanInfo = new ScanInfo();
            if (scanResults == null)
            {
                // A null quick scan must also close the go-online progress window, because no
                // later step will run to close it.
                if (IDEForm.Instance.IsShowingGoOnlineProgressBarWindow)
                {
                    IDEForm.Instance.CloseProgressBarWindow();
                }
                onComplete(null);
                return;
            }

            // Must run before the subnet filter. It fills the unmatched lists from the project,
            // and it records duplicate IPs among all results, including results the filter then
            // removes.
            PopulateListsOfSoftwareDevicesAsUnmatched(scanResults, scanInfo);


            //--- begin filtering possible "foreign" devices brought into Scan. Only valid devices per Project.
            string projectPrefix = IDEForm.Instance.GetProjectNetworkAddressPrefix();
            int projectMask = IDEForm.Instance.ProjectGatewayMask;

            // With a USB connection every result is kept. Otherwise each IP must fall inside the
            // project's prefix and mask, and each dropped result is logged.
            if (!IDEForm.Instance.m_bUSBConnectionPresent)
            {
                // ToArray evaluates the filter once, here, so the log lines appear now and later
                // enumerations do not repeat the subnet check.
                newHardwareList = newHardwareList.Where(result => {
                    bool keep = GatewayManager.Instance.InSubnetRange(projectMask, projectPrefix, result.IPAddress);

                    if (!keep)
                        ApplicationLog.Debug("Skip Scan result: " + result.IPAddress + "; Not in project");

                    return keep;
                }).ToArray();
            }
            //--- end filtering possible "foreign" devices brought into Scan. Only valid devices per Project.


            if (IDEForm.Instance.IsGoingOnline && !IDEForm.Instance.ExtractFileOnly)
            {
                // Disables the online controls while the asynchronous part runs.
                // ResolveScanNetwork enables them again as its first step.
                ProgressBarWindow.UpdateActiveStatusAllForms(IDEForm.Instance, false);
                IDEForm.Instance.UpdateOnlineButtonEnabledState(false);
            }


            //--- hook into the progress window for scanning as well
            if (IDEForm.Instance.IsShowingGoOnlineProgressBarWindow && IDEForm.Instance.ProgressBarWindow != null)
            {
                // The progress window advances in tens through the scan: 10 here, then 20 to 70 in
                // ResolveScanNetwork.
                IDEForm.Instance.ProgressBarWindow.SetValue(10);
            }

            // 
            // Start the Betacon Search for additional devices
            //
            StartScan(scanInfo, fromGoOnline, (IEnumerable<ScanResult> betaconScanResults) =>
            {
                // BetaconScan results are placed after the filtered quick-scan results and are not
                // passed through the subnet filter.
                ResolveBetaconScanAndNetworkScan(scanInfo, newHardwareList.Concat(betaconScanResults).ToArray(),
                             fullScan, fromGoOnline, onComplete);
            });
        }

        /// <summary>
        /// Moves the scan completion onto the form's thread by queuing a call to itself with
        /// BeginInvoke, because ResolveScanNetwork updates form controls and the diagram.
        /// BeginInvoke returns at once, so the thread that delivered the results does not wait for
        /// the resolution.
        /// </summary>
        private void ResolveBetaconScanAndNetworkScan(ScanInfo scanInfo, IEnumerable<ScanResult> newHardwareList,
            bool fullScan, bool fromGoOnline, ScanCompleteDelegate onComplete)
        {
            if (IDEForm.Instance.InvokeRequired)
            {
                IDEForm.Instance.BeginInvoke(new Action<ScanInfo, IEnumerable<ScanResult>, bool, bool, ScanCompleteDelegate>(ResolveBetaconScanAndNetworkScan), scanInfo, newHardwareList, fullScan, fromGoOnline, onComplete);
            }
            else
            {
                ResolveScanNetwork(scanInfo, newHardwareList, fullScan, fromGoOnline, true, onComplete);
            }
        }

        /// <summary>
        /// Finishes a scan on the UI thread. Results that an unmatched project node claims are
        /// moved to matched; the rest become new nodes. When going online it reads firmware and
        /// compatibility from new ESPs and matches IsPowerShareX nodes. It then drops failed
        /// devices, runs post-read setup on every Gonzo, ESP and route manager, and fills the scan
        /// panel grid. It returns null when the user aborts or compatibility fails; onComplete and
        /// the undo transaction's end still run in finally.
        /// </summary>
        private ScanInfo ResolveScanNetwork(ScanInfo scanInfo, IEnumerable<ScanResult> newHardwareList, bool fullScan,
            bool fromGoOnline, bool fromBetaconScan, ScanCompleteDelegate onComplete)
        {
            // increment is the progress step per item and nextIncrement the threshold that
            // UpdateProgressBar hands back. Both are set again before each later phase.
            int increment = 10, nextIncrement = 0;

            ProgressBarWindow.UpdateActiveStatusAllForms(IDEForm.Instance, true);
            IDEForm.Instance.UpdateOnlineButtonEnabledState(true);

            // Progress milestones are sent only when the go-online progress window is open.
            bool progressBarUsed = IDEForm.Instance.IsShowingGoOnlineProgressBarWindow && IDEForm.Instance.ProgressBarWindow != null;
            if (progressBarUsed)
            {
                IDEForm.Instance.ProgressBarWindow.SetValue(20);
            }

            // The predicate has side effects, progress updates and matching, so ToArray runs it
            // exactly once per result. A result survives only when its type is valid and
            // TransferUnmatchedToMatched did not claim it for an existing node.
            newHardwareList = newHardwareList.Where(result =>
            {
                nextIncrement = IDEForm.Instance.UpdateProgressBar(increment, nextIncrement, "Scan Network", fromGoOnline);

                if (result.DeviceType != Define.DeviceTypes.INVALID)
                {
                    ApplicationLog.Debug("Scan result: " + result);
                    return !TransferUnmatchedToMatched(scanInfo, result);
                }

                return false;
            }).ToArray();

            int resultCount = newHardwareList.Count();
            increment /= 0 >= resultCount ? 1 : newHardwareList.Count();

            // Runs after the transfer, so only project devices that no result matched are left for
            // orphaning.
            scanInfo.Devices.TryOrphanUnmatchedDevices();

            //--- reset the Dsp location
            SetPointsForScanNetwork();

            // The firmware strings below are parsed with double.Parse, which uses the current
            // thread culture. Setting the culture here fixes the decimal separator for those
            // parses.
            Thread.CurrentThread.CurrentCulture = IDEForm.AppCultureInfo;
            if (progressBarUsed)
            {
                IDEForm.Instance.ProgressBarWindow.SetValue(30);
            }

            long ticks = 0;
            try
            {
                // Ccxd-type results are excluded from node creation. The query is lazy, so Count
                // and the later enumeration each rerun the predicate, which has no side effects.
                var nonCcxdHardwareList =
                        newHardwareList.Where(x => !DeviceSetCcxd.IsCcxdType(x.DeviceType));

                // Node creation gets 100 / 10 = 10 points of the bar, divided among the results
                // with integer division. For example, 3 results give 10 / 3 = 3 points each. With
                // none, the step stays 10.
                increment = 100 / 10;
                nextIncrement = 10;

                if (nonCcxdHardwareList.Count() > 0)
                    increment /= nonCcxdHardwareList.Count();

                // Undo manager begin transactions
                if (IDEForm.Instance.ProjectView.GraphDoc.UndoManager != null)
                    IDEForm.Instance.ProjectView.GraphDoc.UndoManager.StartTransaction();
                // Undo manager begin transactions

                nextIncrement = CreateConfigSwDevicesMatchingHWdevices(
                    fromGoOnline, fullScan, nonCcxdHardwareList, scanInfo, increment, nextIncrement, false);


                // Reads firmware, and gateway info where supported, from each new Frank. Franks
                // whose IP appeared more than once in the results are skipped.
                foreach (Frank frank in scanInfo.NewFrankList)
                {
                    if (!scanInfo.DuplicatedAddressList.Contains(frank.IPAddress))
                    {
                        // Only the firmware version is copied onto the Frank; ReceiveNetworkData
                        // logs errors and always disconnects.
                        ReceiveNetworkData(frank, (device, hardwareInfo) => { device.FirmVersion = hardwareInfo.FirmVersion; });
                    }
                }

                if (progressBarUsed)
                {
                    IDEForm.Instance.ProgressBarWindow.SetValue(40);
                }

                // Only when going online is each new ESP asked for its firmware and compatibility
                // info, one connection per device. ESPs at a duplicated address are skipped.
                if (fromGoOnline)
                {
                    // 
                    // Collect DSP Info, Ethernet Addresses etc to put up online
                    // 
                    foreach (ESP esp in scanInfo.NewESPList)
                    {
                        if (scanInfo.IsDuplicatedAddress(esp.IPAddress))
                        {
                            continue;
                        }

                        ESPCompatibilityInfo espCompatibilityInfo = null;

                        // Retry loop. Success breaks out. Retry in the dialog connects again.
                        // Ignore breaks with whatever was read so far. Any other answer abandons
                        // the whole resolution by returning null.
                        while (true)
                        {
                            try
                            {
                                esp.Connect();

                                ESPHardwareInfo hardwareInfo = esp.ReceiveHardwareInfo();
                                if (hardwareInfo != null && hardwareInfo.FirmVersion != null)
                                {
                                    // For example, "v0.95" becomes 0.95, which is above 0.903, so
                                    // compatibility info is read. An ESP whose IsInferno is true
                                    // reads it whatever its version. A string that does not parse
                                    // throws and is handled by the catch below like a
                                    // communication error.
                                    string ver = hardwareInfo.FirmVersion.Replace("v", "");
                                    double ver_f = double.Parse(ver);

                                    // At or below 0.903, and not IsInferno, neither the firmware
                                    // version nor the network type is copied, and
                                    // espCompatibilityInfo stays null.
                                    if (esp.IsInferno() || (ver_f > 0.903))
                                    {
                                        espCompatibilityInfo = esp.ReceiveESPCompatibilityInfo();
                                        esp.FirmVersion = hardwareInfo.FirmVersion;
                                        esp.NetworkType = espCompatibilityInfo.NetworkType;
                                    }
                                }

                                esp.Disconnect();

                                break;
                            }
                            catch (Exception ex)
                            {
                                ApplicationLog.Error(ex);
                                // Disconnected before the dialog, so Retry starts again from
                                // Connect on a closed connection.
                                esp.Disconnect();

                                DialogResult result;
                                string response = IDEForm.Instance.ShowDeviceCommunicationErrorDlg(esp.LabelString,
                                    $"A communication error occurred while gathering device scan information from '{esp.LabelString}' (Type '{esp.TitleString}', IP Address {esp.IPAddress}).",
                                    "",
                                    "Abort", "Ignore", true, "Retry");

                                // The dialog answers with button text, which is mapped to a
                                // DialogResult. Any text other than Ignore or Retry counts as
                                // Abort.
                                if (response == "Ignore")
                                {
                                    result = DialogResult.Ignore;
                                }
                                else if (response == "Retry")
                                {
                                    result = DialogResult.Retry;
                                }
                                else
                                {
                                    result = DialogResult.Abort;
                                }
                                IDEForm.Instance.Refresh();

                                if (result == DialogResult.Retry)
                                {
                                    continue;
                                }

                                if (result == DialogResult.Abort)
                                {
                                    // This return comes before LockDirtyFlag, so no dirty-flag
                                    // lock needs releasing. The finally block still passes the
                                    // partly filled ScanInfo to onComplete.
                                    return null;
                                }

                                break;
                            }
                        }

                        // Ignored ESPs, and ESPs whose firmware was too old to be asked, have null
                        // info and are skipped.
                        if (espCompatibilityInfo != null)
                        {
                            if (!esp.IsMatchedCompatibilityInfo(espCompatibilityInfo))
                            {
                                //--- Match up with other Project Devices by MAC ADdress
                                scanInfo.AddUnmatchedCompatibilityInfo(espCompatibilityInfo);
                            }
                        }
                    }
                }

                //
                // All network devices were created and placed on Scan Window
                //
                increment = 70;
                // This phase reports from 20 with a step of 70, both handed to the ESP device set.
                nextIncrement = 20;

                // Each processor found is asked for its hardware, name, cards and compatibility. A
                // new one that does not answer leaves the project again; a project one that does
                // not answer stays in it but is not matched.
                var failedEspList = new List<ESP>();
                nextIncrement = ((DeviceSetESP)scanInfo.Devices.Get<ESP>()).CreateListOfEspFailedCommunicate(fromGoOnline, scanInfo, increment, nextIncrement, failedEspList);
                foreach (ESP esp in failedEspList)
                {
                    // Whether the ESP is new is read before RemoveMatched changes the ScanInfo.
                    // Only a new ESP is also taken off the diagram; a project ESP stays in the
                    // project.
                    bool isNew = scanInfo.IsNewESP(esp);
                    scanInfo.RemoveMatched(esp);
                    if (isNew)
                    {
                        IDEForm.Instance.ProjectView.GraphDoc.Remove(esp);
                    }
                }

                if (progressBarUsed)
                {
                    IDEForm.Instance.ProgressBarWindow.SetValue(50);
                }

                if (fromGoOnline)
                {
                    //
                    // Get and match the PowerShare X devices with Matching Format Only
                    //
                    var psxList = IDEForm.Instance.GetAbstractNodes<Gonzo>().Where(x => x.IsPowerShareX);

                    // Every IsPowerShareX Gonzo in the project is tested against the full result
                    // list with the format-only match. A node that is found moves to matched and
                    // takes the result's MAC if it had none. A node that is not found goes to the
                    // unmatched 4x4 list.
                    foreach (var psx in psxList)
                    {
                        var foundHwDevice = newHardwareList.FirstOrDefault(x => DeviceSetHelper.TestForMatchPsxDevices(psx, x));

                        if (foundHwDevice != null)
                        {
                            if (psx.MacAddress == null)
                            {
                                psx.MacAddress = foundHwDevice.MacAddress;
                            }

                            scanInfo.AddMatchedGonzo(psx);
                        }
                        else
                        {
                            scanInfo.AddUnmatchedGonzo4x4(psx);
                        }
                    }

                    // A matched device or new Gonzo that fails its compatibility check ends the
                    // resolution with null. This also happens before the dirty flag is locked.
                    if (ValidateCompatibility(scanInfo) == null)
                    {
                        return null;
                    }
                }
                //
                // Finished gathering device info
                //

                if (progressBarUsed)
                {
                    IDEForm.Instance.ProgressBarWindow.SetValue(60);
                }


                var matchedDevices = scanInfo.GetMatched();
                // Matched devices whose ResolveFailedDevice returns false leave both the ScanInfo
                // and the diagram.
                ResolveFailedDevices(matchedDevices, scanInfo, fromGoOnline, false, increment);


                if (progressBarUsed)
                {
                    IDEForm.Instance.ProgressBarWindow.SetValue(70);
                }

                nextIncrement = 85;
                IDEForm.Instance.UpdateProgressBar(increment, nextIncrement, "Scan ESP Device", fromGoOnline);

                // The dirty flag stays locked, under this tick key, through the post-read setup
                // below. After an exception the catch block unlocks it.
                ticks = System.DateTime.Now.Ticks;
                IDEForm.Instance.LockDirtyFlag(ticks);

                // Post-read setup runs on every Gonzo in the project, not only on scanned ones.
                // While online over USB, only Gonzos in USB mode are included.
                foreach (Gonzo gnz in IDEForm.Instance.GetAbstractNodes<Gonzo>())
                {
                    if (IDEForm.Instance.IsOnlineUSB == false || gnz.InUsbMode == true)
                    {
                        if (!fromGoOnline)
                        {
                            // Off-line scans tell each Gonzo whether this scan created it.
                            bool isNewNode = scanInfo.IsNewGonzo(gnz);

                            gnz.DoPostReadInitialization(isNewNode);
                        }
                        else
                        {
                            //--- do not re-delete this property. It is used to set other properties that are
                            //    dependent on having real outputs which is only guarunteed during the first
                            //    go offline.
                            gnz.IsScanFromGoOnline = true;
                            gnz.DoPostReadInitialization(false);

                            gnz.IsScanFromGoOnline = false;
                        }
                    }
                }

                // Every ESP in the project gets post-read setup. I/O blocks are aligned only
                // off-line, with the ESP told whether it is new.
                foreach (ESP esp in IDEForm.Instance.GetAbstractNodes<ESP>())
                {
                    esp.DoPostReadInitialization();

                    if (!fromGoOnline)
                    {
                        esp.AlignIOBlocks(scanInfo.IsNewESP(esp));
                    }

                    if (esp.IsInferno())
                    {
                        //--- fixup dimensions
                        esp.UpdatePortShape();
                    }

                    if (esp.TryGetProperty("cloudID", out CreatorProperty ccProperty))
                    {
                        string currentCloudId = ccProperty.Value.ToString();
                        // The cloud ID is read from the device again only when the ESP has no
                        // original ID, or when the property shows the "(Not available)" text. A
                        // failure is logged and the current value stays. The connection is closed
                        // in every case.
                        if(string.IsNullOrEmpty(esp.OriginalCloudId) || currentCloudId.Equals("(Not available)"))
                        {
                            try
                            {
                                // Connect is skipped when a connection is already open, but the
                                // finally block disconnects either way.
                                if (!esp.IsConnected)
                                {
                                    esp.Connect();
                                }

                                ESPMiscInfo miscInfo = esp.ReceiveMiscInfo();
                                if (miscInfo != null)
                                {
                                    esp.SetESPMiscInfo(miscInfo);
                                }
                            }
                            catch (Exception ex)
                            {
                                ApplicationLog.Error(ex);
                            }
                            finally
                            {
                                esp.Disconnect();
                            }
                        }
                    }

                    esp.UpdateTelemetryGUIState();
                }

                // Route manager setup runs only after every Gonzo and ESP above has finished its
                // post-read setup. The PostLoadSetup pass over all nodes follows it.
                Nodes.Routes.DanteRouteManager.Instance.DoPostReadInitialization();
                Nodes.Routes.LogicRouteManager.Instance.DoPostReadInitialization();

                //--- hook up broken routes
                foreach (var abstractNode in IDEForm.Instance.GetAbstractNodes<AbstractNode>(-1))
                {
                    abstractNode.PostLoadSetup();
                }

                // Going online marks every matched Duplo and Technic, and the device sets, as on
                // the network. For these this reverses the reset that PartialQuickScan applied to
                // every IIsnOnNetwork node.
                if (fromGoOnline)
                {
                    foreach (Duplo duplo in scanInfo.MatchedDuploList)
                    {
                        duplo.IsOnNetwork = true;
                    }

                    foreach (Technic duplo in scanInfo.MatchedTechincList)
                    {
                        duplo.IsOnNetwork = true;
                    }

                    scanInfo.Devices.SetIsOnNetwork(true);
                }

                // Unlocked with the same tick key that locked it. The lock covers the post-read
                // setup from LockDirtyFlag to here.
                IDEForm.Instance.UnlockDirtyFlag(ticks);
            }
            catch (Exception ex)
            {
                // An exception in any phase is logged. The dirty flag is unlocked if it was
                // locked, since ticks stays 0 until then. The progress window is closed. Execution
                // then falls through to the grid update and returns the ScanInfo as filled so far.
                ApplicationLog.Error(ex);
                if (ticks != 0)
                {
                    IDEForm.Instance.UnlockDirtyFlag(ticks);
                }
                IDEForm.Instance.CloseProgressBarWindow();
            }
            finally
            {
                // onComplete runs before FinishTransaction, so handlers run while the undo
                // transaction is still open.
                if (onComplete != null)
                {
                    onComplete(scanInfo);
                }
                // Undo manager end transactions
                if (IDEForm.Instance.ProjectView.GraphDoc.UndoManager != null)
                    IDEForm.Instance.ProjectView.GraphDoc.UndoManager.FinishTransaction("Scan Network");
                // Undo manager end transactions
            }

            // The grid is given matched Gonzos, then matched Duplos, then each matched set from
            // the device sets. The casts work because the variable holds a List.
            IEnumerable<IEnumerable<VersionedNetworkDevice>> matched = new List<IEnumerable<VersionedNetworkDevice>>();

            ((List<IEnumerable<VersionedNetworkDevice>>)matched).Add(scanInfo.MatchedGonzoList);
            ((List<IEnumerable<VersionedNetworkDevice>>)matched).Add(scanInfo.MatchedDuploList);
            ((List<IEnumerable<VersionedNetworkDevice>>)matched).AddRange(scanInfo.Devices.EnumerableMatchedSet());

            IDEForm.Instance._scanPanel.UpdateDataGrid(matched);
            return scanInfo;
        }

        /// <summary>
        /// Lets each device decide whether it survives a failed exchange. A device that returns
        /// false is removed from the matched lists and from the diagram. The same increment is
        /// forwarded to each device and is not accumulated here.
        /// </summary>
        private void ResolveFailedDevices<T>(IEnumerable<T> devices, ScanInfo scanInfo, bool fromGoOnline, bool fromBetaconScan, int increment) where T : VersionedNetworkDevice
        {
            foreach (var device in devices)
            {
                bool keep = device.ResolveFailedDevice(scanInfo, fromGoOnline, fromBetaconScan, increment);
                if (!keep)
                {
                    scanInfo.RemoveMatched(device);
                    IDEForm.Instance.ProjectView.GraphDoc.Remove(device);
                }
            }
        }

        /// <summary>
        /// Removes Gonzos that are not networked from both unmatched Gonzo lists, leaving only
        /// networked ones there.
        /// </summary>
        public static void RemoveAllNonNetworkedPMdevicesFromUnmatchedList(ScanInfo scanInfo)
        {
            foreach (Gonzo gnz in scanInfo.UnmatchedGonzo8x8List)
            {
                if (!gnz.IsNetworked)
                {
                    scanInfo.RemoveUnmatchedGonzo8x8(gnz);
                }
            }

            foreach (Gonzo gnz in scanInfo.UnmatchedGonzo4x4List)
            {
                if (!gnz.IsNetworked)
                {
                    scanInfo.RemoveUnmatchedGonzo4x4(gnz);
                }
            }
        }

        /// <summary>
        /// Uses exact string equality, so two spellings of one address do not match.
        /// </summary>
        private static bool AddressInRemoteList(string address, string[] projectAddresses)
        {
            return projectAddresses.Any(ip => ip.Equals(address));
        }

        /// <summary>
        /// Remove all devices from unmatched list that are not part of the remote connected project.
        /// </summary>
        /// <param name="projectAddresses"></param>
        /// <param name="scanInfo"></param>
        public static void ForRemoteRemoveAllButProjectAddresses(string[] projectAddresses, ScanInfo scanInfo)
        {
            // The device sets filter themselves first. Unmatched Gonzos then stay only when their
            // IP is in the list, while every unmatched Duplo and Technic is removed whatever its
            // address.
            scanInfo.Devices.ForRemoteRemoveAllButProjectAddresses(projectAddresses);

            foreach (Gonzo gnz in scanInfo.UnmatchedGonzo8x8List)
            {
                if (!AddressInRemoteList(gnz.IPAddress, projectAddresses))
                {
                    scanInfo.RemoveUnmatchedGonzo8x8(gnz);
                }
            }

            foreach (Gonzo gnz in scanInfo.UnmatchedGonzo4x4List)
            {
                if (!AddressInRemoteList(gnz.IPAddress, projectAddresses))
                {
                    scanInfo.RemoveUnmatchedGonzo4x4(gnz);
                }
            }

            foreach (Duplo duplo in scanInfo.UnmatchedDuploList)
            {
                scanInfo.RemoveUnmatchedDuplo(duplo);
            }

            foreach (var technic in scanInfo.UnmatchedTechinicList)
            {
                scanInfo.RemoveUnmatchedTechnic(technic);
            }
        }

        /// <summary>
        /// Synchronous scan used by InternalAppScan. Returns null when the scanner is busy, when a
        /// USB probe finds nothing, or when gathering device details fails or is aborted. No subnet
        /// filter is applied. Each valid result goes first to the device sets' matcher. An
        /// unmatched Gonzo-family, Duplo or EXUC result becomes a new node initialised from the
        /// result. An unmatched ESP-type result gets no node here.
        /// </summary>
        public ScanInfo InternalAppScanNetwork(string[] projectAddresses, bool fullScan, bool keepOutOfProject = false)
        {
            if (Scanner.Instance.Busy)
            {
                return null;
            }

            string projPrefix = IDEForm.Instance.GetProjectNetworkAddressPrefix();
            int projMask = IDEForm.Instance.ProjectGatewayMask;

            ScanResult[] scanResults;
            try
            {
                IDEForm.SetWaitCursor();

                //
                // Scan for devices
                //
                if (IDEForm.Instance.m_bUSBMode || IDEForm.Instance.m_bUSBConnectionPresent)
                {
                    // The probe is asked without a device name, so the out value is discarded.
                    ScanResult result = GetUSBScanResult(false, out _);

                    if (result == null)
                    {
                        return null;
                    }
                    scanResults = new List<ScanResult>(){result}.ToArray();
                }
                else if (IDEForm.Instance.IsRemoteConnectionMode)
                {
                    scanResults = Scanner.Instance.ExternalScan(projectAddresses);
                }
                else
                {
                    // OverrideProjIp is set only around the local scan. The finally block clears
                    // it again, so a scan that throws does not leave it set.
                    Scanner.Instance.OverrideProjIp = true;
                    scanResults = Scanner.Instance.Scan(!fullScan);
                    Scanner.Instance.OverrideProjIp = false;
                }
            }
            finally
            {
                IDEForm.SetDefaultCursor();
                Scanner.Instance.OverrideProjIp = false;
            }

            List<ScanResult> newHardwareList = new List<ScanResult>(scanResults);

            ScanInfo scanInfo = new ScanInfo();
            // Stored on the ScanInfo for later steps that check it.
            scanInfo.KeepOutOfProjectDevices = keepOutOfProject;
            //--- create matching software devices
            for (int i = 0; i < scanResults.Length; i++)
            {
                ApplicationLog.Debug($"Scan result{i}: {scanResults[i]}");
            }
            // INVALID results are still logged above but get no node.
            foreach (ScanResult result in newHardwareList)
            {
                if (result.DeviceType == Define.DeviceTypes.INVALID)
                {
                    continue;
                }

                bool matched = scanInfo.Devices.InternalAppScanNetwork(
                    result, projMask, InitializeNetworkDevice);

                if (!matched)
                {
                    switch (result.DeviceType)
                    {
                        // For these types, an unmatched result gets no node in this method.
                        case Define.DeviceTypes.ESP88F:
                            break;
                        case Define.DeviceTypes.ESP412:
                            break;
                        case Define.DeviceTypes.ESP124:
                            break;
                        case Define.DeviceTypes.ESP00:
                            break;
                        case Define.DeviceTypes.ESP160:
                            break;
                        case Define.DeviceTypes.INF128:
                            break;
                            
                        case Define.DeviceTypes.GONZO8x8:
                        case Define.DeviceTypes.GONZO4x4:
                        case Define.DeviceTypes.PM8500:
                        case Define.DeviceTypes.PM4500:
                        case Define.DeviceTypes.PM8250N:
                        case Define.DeviceTypes.PM4250N:
                        case Define.DeviceTypes.PM8250:
                        case Define.DeviceTypes.PM4250:
                        case Define.DeviceTypes.PS604D:
                        case Define.DeviceTypes.PS404D:
                        case Define.DeviceTypes.PSX1204D:
                        case Define.DeviceTypes.PSX2404D:
                        case Define.DeviceTypes.PSX4804D:
                            // The result's device type is turned into the Gonzo type number, and
                            // the form creates the node before the result's network data is
                            // applied.
                            int type = Gonzo.GetTypeNumberFromDeviceType(result.DeviceType);
                            Gonzo gnz = IDEForm.Instance.CreateGonzo(type);
                            InitializeNetworkDevice(gnz, projMask, result);
                            scanInfo.AddNewGonzo(gnz);
                            break;

                        case Define.DeviceTypes.DUPLO:
                            Duplo duplo = IDEForm.Instance.CreateDuplo();
                            InitializeNetworkDevice(duplo, projMask, result);
                            scanInfo.AddNewDuplo(duplo);
                            break;

                        case Define.DeviceTypes.EXUC:
                            AVTransceiver exuc = IDEForm.Instance.CreateExUc();
                            InitializeNetworkDevice(exuc, projMask, result);
                            scanInfo.AddNewExUc(exuc);
                            break;
                    }
                }
            }

            //--- obtain non-network information on new devices
            if (!InternalDeviceScanNetwork(ref scanInfo))
            {
                // Returned when the device-set scan or the Duplo pass fails. The ScanInfo built so
                // far is discarded.
                return null;
            }

            return scanInfo;
        }

        /// <summary>
        /// Null-tolerant wrapper in the shape the device sets expect for their initialiser
        /// callback. A null device is skipped.
        /// </summary>
        private static void InitializeNetworkDevice(NetworkDevice device, int projectMask, ScanResult newHardware)
        {
            device?.InitializeNetworkDevice(projectMask, newHardware);
        }

        /// <summary>
        /// Asks each device not sharing its IP with another result for its non-network details,
        /// skipping IsPowerShareX Gonzos. A device scan returning false ends the pass with false.
        /// After an exception, a Gonzo in USB mode gets one silent retry. Every other device gets
        /// the Retry/Ignore dialog. Retry repeats the device, Ignore moves on, and any other answer
        /// ends the pass with false.
        /// </summary>
        private static bool InternalDeviceScanNetwork<T>(ScanInfo scanInfo, IEnumerable<T> devices) where T : NetworkDevice
        {
            //--- obtain non-network information on new devices
            foreach (T device in devices)
            {
                if (!scanInfo.IsDuplicatedAddress(device.IPAddress))
                {
                    //--- bad gonzo
                    var gnz = device as Gonzo;
                    if (gnz != null && gnz.IsPowerShareX)
                    {
                        continue;
                    }

                    int retries = (IDEForm.Instance.m_bUSBMode || IDEForm.Instance.m_bUSBConnectionPresent) ? 2 : 0;

                    //
                    // Attempt to establish a connection
                    // retries only on Gonzo
                    int iMaxRetries = ((device is Gonzo) ? retries : 0);
                    while (true)
                    {
                        System.Windows.Forms.DialogResult result = DialogResult.None;

                        try
                        {
                            if (!device.InternalDeviceScanNetwork(scanInfo))
                                return false;

                            break;
                        }
                        catch (Exception ex)
                        {
                            ApplicationLog.Error(ex);
                            // Disconnected before retrying or asking, so the next attempt starts
                            // from a closed connection.
                            device.Disconnect();

                            //--- communication retry on Gonzo 1.102 firmware.
                            if ((iMaxRetries) > 1)
                            {
                                iMaxRetries--;
                                IDEForm.Instance.Refresh();
                                continue;
                            }
                            else if (iMaxRetries == 1)
                            {
                                IDEForm.Instance.Refresh();
                                return false;
                            }

                            if (iMaxRetries == 0)
                            {
                                string response = IDEForm.Instance.ShowDeviceCommunicationErrorDlg(device.LabelString,
                                $"A communication error occurred while gathering device scan information from '{device.LabelString}' (Type '{device.TitleString}', IP Address {device.IPAddress}).",
                                "Choose Retry to try again with this device.\nChoose Ignore to continue with other devices. If you choose Ignore some device information may not be available.",
                                "Retry", "Ignore", false, "");

                                if (response == "Ignore")
                                {
                                    result = DialogResult.Ignore;
                                }
                                else if (response == "Retry")
                                {
                                    result = DialogResult.Retry;
                                }
                                else
                                {
                                    result = DialogResult.Abort;
                                }
                            }

                            IDEForm.Instance.Refresh();

                            if (result == DialogResult.Retry)
                            {
                                continue;
                            }

                            if (result == DialogResult.Abort)
                            {
                                return false;
                            }

                            break;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Gathers details for new Gonzos, Franks and EXUCs, then for the device sets, then for new
        /// Duplos. Only the device-set scan and the Duplo pass decide the return value.
        /// </summary>
        private static bool InternalDeviceScanNetwork(ref ScanInfo scanInfo)
        {
            InternalDeviceScanNetwork(scanInfo, scanInfo.NewGonzoList);
            InternalDeviceScanNetwork(scanInfo, scanInfo.NewFrankList);
            InternalDeviceScanNetwork(scanInfo, scanInfo.NewExUcList);

            if (!scanInfo.Devices.ScanNetwork(scanInfo, (x) => ApplicationLog.Debug(x)))
                return false;

            return ScanDuploList(scanInfo);
        }

        /// <summary>
        /// For each new Duplo not sharing an address, firmware at or above 1.119 is asked for its
        /// gateway info. Errors are logged and the connection is always closed. A Duplo whose mask
        /// then differs from the project's is removed from the new list. Always returns true.
        /// </summary>
        private static bool ScanDuploList(ScanInfo scanInfo)
        {
            IEnumerable<Duplo> duploList = scanInfo.NewDuploList;

            foreach (Duplo duplo in duploList)
            {
                if (!scanInfo.IsDuplicatedAddress(duplo.IPAddress))
                {
                    if (Utility.GetFwVersionFromString(duplo.FirmVersion) >= 1.119)
                    {
                        try
                        {
                            duplo.ConnectIndirect();
                            duplo.ReceiveGatewayInfo();
                        }
                        catch (Exception ex)
                        {
                            ApplicationLog.Error(ex);
                        }
                        finally
                        {
                            duplo.Disconnect();
                        }
                    }

                    // Duplos below 1.119 are not asked, so this compares the mask they got when
                    // initialised from the scan result.
                    if (duplo.GatewayMask != IDEForm.Instance.ProjectGatewayMask)
                    {
                        scanInfo.RemoveNewDuplo(duplo);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Synchronous scan for callers that need a ScanInfo without the asynchronous flow. In
        /// remote mode the project's addresses limit the scan; otherwise null is passed. After the
        /// network scan it gathers ESP details, then Gonzo details, then Frank details. Any step
        /// that fails or is aborted makes the whole call return null.
        /// </summary>
        public ScanInfo InternalAppScan(bool fullScan = false, bool keepOutOfProject = false)
        {
            string[] projectAddresses = null;

            if (IDEForm.Instance.IsRemoteConnectionMode)
            {
                projectAddresses = IDEForm.Instance.getProjectAddresses();
            }

            ScanInfo scanInfo = InternalAppScanNetwork(projectAddresses, fullScan, keepOutOfProject);
            if (scanInfo == null)
            {
                return null;
            }

            //
            // Gather device specific info
            //
            if (!InternalESPScan(ref scanInfo))
            {
                return null;
            }

            if (!InternalNetworkDeviceScan(scanInfo, scanInfo.NewGonzoList))
            {
                return null;
            }
            if (!InternalNetworkDeviceScan(scanInfo, scanInfo.NewFrankList))
            {
                return null;
            }
            return scanInfo;
        }

        /// <summary>
        /// Queries every new NetworkNode, Gonzos included, for hardware info, creator info and
        /// Technic cards, skipping shared addresses and IsPowerShareX units. A Connect returning
        /// false is only logged, and the info stays null. An exception brings up the
        /// Abort/Ignore/Retry dialog, and Abort returns false. Whatever was read is then copied
        /// onto the node: firmware version, label from the device name, and Technic cards.
        /// </summary>
        private bool InternalESPScan(ref ScanInfo scanInfo)
        {
            foreach (NetworkNode esp in scanInfo.GetNew().OfType<NetworkNode>())
            {
                if (scanInfo.IsDuplicatedAddress(esp.IPAddress))
                {
                    continue;
                }

                var gonzo = esp as Gonzo;
                if (gonzo != null && gonzo.IsPowerShareX)
                {
                    continue;
                }

                ESPHardwareInfo hardwareInfo = null;
                ESPTechnicInfo[] hardwareTechnicInfoList = null;
                ESPCreatorInfo espCreatorInfo = null;


                while (true)
                {
                    try
                    {
                        // Connect returning false ends the loop without a dialog, unlike an
                        // exception.
                        if (esp.Connect())
                        {
                            hardwareInfo = esp.ReceiveHardwareInfo();
                            espCreatorInfo = esp.ReceiveCreatorInfo();

                            hardwareTechnicInfoList = esp.ReceiveTechnicInfo();

                            if (hardwareInfo != null)
                            {
                                // Audio I/O info depends on the firmware version, so it is read
                                // only when hardware info arrived.
                                ESPAudioIOInfo audioIOInfo = esp.GetAudioIOInfo(hardwareInfo.FirmVersion);

                                esp.SetESPAudioIOInfo(audioIOInfo);
                            }

                            esp.Disconnect();
                        }
                        else
                        {
                            ApplicationLog.Debug(
                                    $"Error: Failed to connect to {esp.LabelString}({esp.NodeID}).\r\n");
                        }

                        break;
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Error(ex);
                        esp.Disconnect();

                        DialogResult result;
                        string response = IDEForm.Instance.ShowDeviceCommunicationErrorDlg(esp.LabelString,
                            $"A communication error occurred while gathering device scan information from '{esp.LabelString}' (Type '{esp.TitleString}', IP Address {esp.IPAddress}).",
                            "Choose Retry to try again with this device.\nChoose Ignore to continue with other devices. If you choose Ignore some device information may not be available.",
                            "Abort", "Ignore", true, "Retry");

                        if (response == "Ignore")
                        {
                            result = DialogResult.Ignore;
                        }
                        else if (response == "Retry")
                        {
                            result = DialogResult.Retry;
                        }
                        else
                        {
                            result = DialogResult.Abort;
                        }
                        IDEForm.Instance.Refresh();

                        if (result == DialogResult.Retry)
                        {
                            continue;
                        }

                        if (result == DialogResult.Abort)
                        {
                            return false;
                        }

                        break;
                    }
                }

                // Applied after the loop, so an Ignore keeps any value read before the failure.
                if (hardwareInfo != null)
                {
                    esp.FirmVersion = hardwareInfo.FirmVersion;
                }

                if (espCreatorInfo != null)
                {
                    if (espCreatorInfo.ESPName != null)
                    {
                        esp.LabelString = espCreatorInfo.ESPName;
                    }
                }

                AddEspTechnicInfo(scanInfo, esp, hardwareTechnicInfoList);
            }

            return true;
        }

        /// <summary>
        /// Reconciles the cards an ESP reports with the project's Technic nodes. A card whose ID
        /// matches an unmatched Technic of the same owner moves that node to matched. Otherwise a
        /// new Technic is created with that ID and owner and added as new. In both cases the node
        /// takes the card's firmware. For example, cards 1 and 2 reported where the project has
        /// only card 1 under this ESP: card 1 is matched and card 2 becomes new.
        /// </summary>
        public static void AddEspTechnicInfo(ScanInfo scanInfo, NetworkNode esp, ESPTechnicInfo[] technicInfoArray)
        {
            if (technicInfoArray == null)
            {
                return;
            }

            foreach (ESPTechnicInfo technicInfo in technicInfoArray)
            {
                // Only unmatched Technics are searched, so a card already matched earlier in the
                // scan produces a second, new Technic.
                Technic techPointer =
                        scanInfo.UnmatchedTechinicList.FirstOrDefault(technic => (technic.OwnerDSP == esp) &&
                                                                                 (technicInfo.TechnicId ==
                                                                                  technic.TechnicID));

                if (techPointer == null)
                {
                    techPointer = IDEForm.Instance.CreateTechnic();

                    techPointer.TechnicID = technicInfo.TechnicId;
                    techPointer.OwnerDSP = esp;
                    scanInfo.AddNewTechnic(techPointer);
                }
                else
                {
                    scanInfo.RemoveUnmatchedTechnic(techPointer);
                    scanInfo.AddMatchedTechnic(techPointer);
                }

                techPointer.FirmVersion = technicInfo.FirmVersion;
            }
        }

        /// <summary>
        /// Works like the generic InternalDeviceScanNetwork but calls InternalNetworkDeviceScan on
        /// each device. The USB retry count applies to every device type, not only to Gonzos, and
        /// the dialog offers Abort, Ignore and Retry.
        /// </summary>
        private static bool InternalNetworkDeviceScan(ScanInfo scanInfo, IEnumerable<NetworkDevice> devices)
        {
            foreach (NetworkDevice device in devices)
            {
                if (!scanInfo.IsDuplicatedAddress(device.IPAddress))
                {
                    //--- bad gonzo
                    var gnz = device as Gonzo;
                    if (gnz != null && gnz.IsPowerShareX)
                    {
                        continue;
                    }

                    ESPHardwareInfo hardwareInfo = null;
                    ESPCreatorInfo creatorInfo = null;

                    // In USB mode the first failure retries with the count lowered from 2 to 1,
                    // and the second returns false without a dialog. Outside USB mode the count is
                    // 0 and the dialog decides.
                    int retries = (IDEForm.Instance.m_bUSBMode || IDEForm.Instance.m_bUSBConnectionPresent) ? 2 : 0;

                    while (true)
                    {
                        DialogResult result = DialogResult.None;

                        try
                        {
                            device.InternalNetworkDeviceScan(out hardwareInfo, out creatorInfo);

                            break;
                        }
                        catch (Exception ex)
                        {
                            ApplicationLog.Error(ex);
                            device.Disconnect();

                            //--- communication retry on Gonzo 1.102 firmware.
                            if ((retries) > 1)
                            {
                                retries--;
                                IDEForm.Instance.Refresh();
                                continue;
                            }
                            else if (retries == 1)
                            {
                                IDEForm.Instance.Refresh();
                                return false;
                            }

                            if (retries == 0)
                            {
                                string response = IDEForm.Instance.ShowDeviceCommunicationErrorDlg(device.LabelString,
                                $"A communication error occurred while gathering device scan information from '{device.LabelString}' (Type '{device.TitleString}', IP Address {device.IPAddress}).",
                                "Choose Retry to try again with this device.\nChoose Ignore to continue with other devices. If you choose Ignore some device information may not be available.",
                                "Abort", "Ignore", true, "Retry");

                                if (response == "Ignore")
                                {
                                    result = DialogResult.Ignore;
                                }
                                else if (response == "Retry")
                                {
                                    result = DialogResult.Retry;
                                }
                                else
                                {
                                    result = DialogResult.Abort;
                                }
                            }

                            IDEForm.Instance.Refresh();

                            if (result == DialogResult.Retry)
                            {
                                continue;
                            }

                            if (result == DialogResult.Abort)
                            {
                                return false;
                            }

                            break;
                        }
                    }
                }
            }

            return true;
        }

        //---------------------------------------------------------------------------------------
        #region static methods

        public static ScanResult GetUSBScanResult(bool returnName, out string deviceName)
        {
            // Probes the single USB-connected device through a temporary Gonzo created with type 0
            // and set to USB mode. Flags on the form make the corrupted-firmware check and the
            // discarded bulk messages happen on the first call only, and the panel lockout check
            // until it has run once. Returns the device's ScanResult, or null when firmware is
            // corrupted or any step fails. The probe Gonzo is disconnected and disposed in every
            // case.
            deviceName = "";

            ScanResult result = null;

            Gonzo gonzo = IDEForm.Instance.CreateGonzo(0);
            gonzo.InUsbMode = true;

            try
            {
                //
                // Only run the connection verification if this is the first connection attempt
                //
                if (IDEForm.Instance.m_bUSBConnectionActionsTaken == false)
                {
                    ApplicationLog.Debug("USB", "Performing USB Connection Verification");

                    // With corrupted firmware the user may open the update form, and null is
                    // returned either way. m_bUSBConnectionActionsTaken stays false, so the check
                    // runs again on the next call.
                    if (IDEForm.Instance.CorruptedFW(gonzo))
                    {
                        IDEForm.Instance.KillSplashScreen();
                        if (MessageBox.Show("The device has corrupted firmware. Would you like to update firmware now?", "Update Firmware", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            Forms.CSUpdateForm fwForm = new Norvivex.Creator.Forms.CSUpdateForm(gonzo);
                            fwForm.ShowDialog();
                        }
                        return result;
                    }

                    //
                    // Connect to control server and proceed
                    //
                    try
                    {
                        IDEForm.Instance.WaitMsecs(250);

                        gonzo.Connect();
                        // Three bulk messages are read and thrown away after connecting. Failures
                        // here are only logged, and the flag below is set even then.
                        gonzo.WasteFirstBulkUSBMessage();
                        gonzo.WasteFirstBulkUSBMessage();
                        gonzo.WasteFirstBulkUSBMessage();
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Error(ex);
                    }

                    IDEForm.Instance.m_bUSBConnectionActionsTaken = true;
                }
                else
                {
                    ApplicationLog.Debug("USB", "Skipping USB Connection Verification. Already done previously");
                }

                if (!IDEForm.Instance.m_bUSBPanelLockChecked)
                {
                    IDEForm.Instance.CheckUSBLockout(gonzo);
                    IDEForm.Instance.m_bUSBPanelLockChecked = true;
                }

                //
                // Query device for device information
                //
                if (!gonzo.IsConnected)
                {
                    // The verification block may leave the connection open or closed, so the
                    // connection is opened here only when needed.
                    gonzo.Connect();
                }

                result = gonzo.ReceiveScanInfo();

                if (result != null)
                {
                    // Stored on the form for later USB handling. The result's IPAddress is kept as
                    // the connected device ID.
                    IDEForm.Instance.m_bUSBConnectedDeviceType = result.DeviceType;
                    IDEForm.Instance.m_bUSBConnectedDeviceID = result.IPAddress;
                }

                // The name is read only on request; otherwise deviceName stays empty.
                if (returnName)
                {
                    ESPCreatorInfo creatorInfo = gonzo.ReceiveCreatorInfo();
                    deviceName = creatorInfo.ESPName;
                }

                gonzo.Disconnect();
            }
            catch (UsbLockoutException)
            {
                // A lockout ends the probe with a message box and a null result.
                MessageBox.Show("Operation failed:  USB Lockout Detected.  Unable to continue.");
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            finally
            {
                gonzo.Disconnect();
                gonzo.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Returns the same ScanInfo when every matched device in the device sets and every new
        /// Gonzo passes its compatibility check. The first failure returns null, and the remaining
        /// devices are not checked.
        /// </summary>
        private static ScanInfo ValidateCompatibility(ScanInfo scanInfo)
        {
            foreach (VersionedNetworkDevice device in scanInfo.Devices.GetMatched<VersionedNetworkDevice>())
            {
                if (!device.ValidateCompatibility(scanInfo))
                {
                    return null;
                }
            }

            foreach (Gonzo gnz in scanInfo.NewGonzoList)
            {
                if (!gnz.ValidateCompatibility(scanInfo))
                {
                    return null;
                }
            }

            return scanInfo;
        }

        /// <summary>
        /// Returns true when the result belongs to a node already known to this scan, so the caller
        /// drops it from the hardware that needs new nodes. The device sets are asked first.
        /// Otherwise the first unmatched project node of the result's type with a matching address
        /// moves to matched and takes the result's MAC. When none matches, true is still returned
        /// if an already matched node passes TestForMatch, so a repeated result creates no new
        /// node.
        /// </summary>
        private static bool TransferUnmatchedToMatched(ScanInfo scanInfo, ScanResult result)
        {
            if (scanInfo.Devices.ResolveUnmatched(result.DeviceType, result))
            {
                return true;
            }

            //--- USB connections match on the address index, otherwise on the IP address
            bool IsSameAddress(Gonzo gnz)
            {
                if (IDEForm.Instance.IsUSBConnectionPresent)
                {
                    return gnz.AddressIndex == IDEForm.Instance.GetAddressIndex(result.IPAddress);
                }

                return gnz.IPAddress == result.IPAddress;
            }

            // A non-networked Gonzo stores an address index, and a networked one derives it from
            // its IP, so both can be compared with the index of the scanned IP.
            int AddressIndexOf(Gonzo gnz)
            {
                return !gnz.IsNetworked ? gnz.AddressIndex : IDEForm.Instance.GetAddressIndex(gnz.IPAddress);
            }

            bool TransferGonzo(IEnumerable<Gonzo> unmatchedList, Action<Gonzo> removeUnmatched, Func<Gonzo, bool> addressMatches)
            {
                foreach (Gonzo gnz in unmatchedList)
                {
                    // The device type must match exactly, so for example a GONZO8x8 result never
                    // claims a PM8250N node from the same list.
                    if (gnz.DeviceType == result.DeviceType && addressMatches(gnz))
                    {
                        removeUnmatched(gnz);
                        scanInfo.AddMatchedGonzo(gnz);
                        gnz.MacAddress = result.MacAddress;
                        return true;
                    }
                }

                return scanInfo.MatchedGonzoList.Any(x => DeviceSetHelper.TestForMatch(x, result));
            }

            switch (result.DeviceType)
            {
                case Define.DeviceTypes.DUPLO:
                    // A Duplo matches on IP alone. It takes the result's build version, and a MAC
                    // only if it had none. It is flagged out of date when the version is missing
                    // or parses below DuploCompatible; for example "v1.0" becomes 1.0. A version
                    // that does not parse is not flagged.
                    foreach (Duplo duplo in scanInfo.UnmatchedDuploList)
                    {
                        if (duplo.IPAddress == result.IPAddress)
                        {
                            duplo.FirmVersion = result.BuildVersion;
                            scanInfo.RemoveUnmatchedDuplo(duplo);
                            scanInfo.AddMatchedDuplo(duplo);

                            if (duplo.MacAddress == null)
                            {
                                duplo.MacAddress = result.MacAddress;
                            }

                            if (result.BuildVersion == null)
                            {
                                scanInfo.AddOutOfDateDuploFW(duplo);
                            }
                            else if (double.TryParse(result.BuildVersion.Replace("v", ""), out double duploVersion) &&
                                     duploVersion < IDEForm.Instance.ProjectConfiguration.ApplicationInfo.DuploCompatible)
                            {
                                scanInfo.AddOutOfDateDuploFW(duplo);
                            }

                            return true;
                        }
                    }

                    // No unmatched Duplo at this IP: the result is still consumed when a matched
                    // Duplo already answers to it.
                    return scanInfo.MatchedDuploList.Any(x => DeviceSetHelper.TestForMatch(x, result));

                case Define.DeviceTypes.GONZO8x8:
                case Define.DeviceTypes.PM8250N:
                    return TransferGonzo(scanInfo.UnmatchedGonzo8x8List, gnz => scanInfo.RemoveUnmatchedGonzo8x8(gnz), IsSameAddress);

                case Define.DeviceTypes.GONZO4x4:
                case Define.DeviceTypes.PM4250N:
                case Define.DeviceTypes.PS604D:
                case Define.DeviceTypes.PS404D:
                case Define.DeviceTypes.PSX1204D:
                case Define.DeviceTypes.PSX2404D:
                case Define.DeviceTypes.PSX4804D:
                    return TransferGonzo(scanInfo.UnmatchedGonzo4x4List, gnz => scanInfo.RemoveUnmatchedGonzo4x4(gnz), IsSameAddress);

                case Define.DeviceTypes.PM8500:
                case Define.DeviceTypes.PM8250:
                    {
                        // These types match on address index alone, computed from the scanned IP,
                        // whether or not a USB connection is present.
                        int newAddressIndex = IDEForm.Instance.GetAddressIndex(result.IPAddress);
                        return TransferGonzo(scanInfo.UnmatchedGonzo8x8List, gnz => scanInfo.RemoveUnmatchedGonzo8x8(gnz),
                            gnz => AddressIndexOf(gnz) == newAddressIndex);
                    }

                case Define.DeviceTypes.PM4500:
                case Define.DeviceTypes.PM4250:
                    {
                        int newAddressIndex = IDEForm.Instance.GetAddressIndex(result.IPAddress);
                        return TransferGonzo(scanInfo.UnmatchedGonzo4x4List, gnz => scanInfo.RemoveUnmatchedGonzo4x4(gnz),
                            gnz => AddressIndexOf(gnz) == newAddressIndex);
                    }

                // Other types are not claimed here and stay in the list for node creation.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Seeds the ScanInfo with every project node as unmatched, before any result is matched,
        /// and records repeated IPs. With a USB connection the 8x8 list also holds PM8500 nodes and
        /// the 4x4 list PM4500 nodes. Without one, the 4x4 list also holds the PSX and PS node
        /// types. Duplo, Frank, Technic and the device sets are seeded the same way in both cases.
        /// </summary>
        private static void PopulateListsOfSoftwareDevicesAsUnmatched(IEnumerable<ScanResult> newHardwareList, ScanInfo scanInfo)
        {
            if (IDEForm.Instance.IsUSBConnectionPresent)
            {
                List<Gonzo> list_8x8 = IDEForm.Instance.GetAbstractNodes<Gonzo>((Int32)Define.NodeTypes.TX_GONZO8x8);
                list_8x8.AddRange(IDEForm.Instance.GetAbstractNodes<Gonzo>((int) Define.NodeTypes.TX_PM8500));
                scanInfo.UnmatchedGonzo8x8List = list_8x8.ToArray();

                List<Gonzo> list_4x4 = IDEForm.Instance.GetAbstractNodes<Gonzo>((Int32)Define.NodeTypes.TX_GONZO4x4);
                list_4x4.AddRange(IDEForm.Instance.GetAbstractNodes<Gonzo>((int) Define.NodeTypes.TX_PM4500));
                scanInfo.UnmatchedGonzo4x4List = list_4x4.ToArray();
            }
            else
            {
                scanInfo.UnmatchedGonzo8x8List = IDEForm.Instance.GetAbstractNodes<Gonzo>((int) Define.NodeTypes.TX_GONZO8x8).ToArray();

                List<Gonzo> list = IDEForm.Instance.GetAbstractNodes<Gonzo>((int) Define.NodeTypes.TX_GONZO4x4);
                list.AddRange(IDEForm.Instance.GetAbstractNodes<Gonzo>((int) Define.NodeTypes.TX_PSX1204DS));
                list.AddRange(IDEForm.Instance.GetAbstractNodes<Gonzo>((int) Define.NodeTypes.TX_PSX2404DS));
                list.AddRange(IDEForm.Instance.GetAbstractNodes<Gonzo>((int) Define.NodeTypes.TX_PSX4804DS));
                list.AddRange(IDEForm.Instance.GetAbstractNodes<Gonzo>((int) Define.NodeTypes.TX_PS604DS));
                list.AddRange(IDEForm.Instance.GetAbstractNodes<Gonzo>((int) Define.NodeTypes.TX_PS404DS));

                scanInfo.UnmatchedGonzo4x4List = list.ToArray();
            }

            scanInfo.UnmatchedDuploList = IDEForm.Instance.GetAbstractNodes<Duplo>().ToArray();
            scanInfo.UnmatchedFrankList = IDEForm.Instance.GetAbstractNodes<Frank>().ToArray();
            scanInfo.UnmatchedTechinicList = IDEForm.Instance.GetAbstractNodes<Technic>().ToArray();
            scanInfo.Devices.SetUnmatchedFromGlobalAbstract();

            //--- get unique devices on network
            List<string> newHardwareIPs = new List<string>();
            // The first result at an address is remembered, and each further one adds the address
            // to the duplicated list; three results at one IP add it twice. Only the first result
            // at an address gets the EXUC check.
            foreach (ScanResult newHardwareInfo in newHardwareList)
            {
                if (newHardwareIPs.Contains(newHardwareInfo.IPAddress))
                {
                    scanInfo.AddDuplicatedAddress(newHardwareInfo.IPAddress);
                }
                else
                {
                    newHardwareIPs.Add(newHardwareInfo.IPAddress);

                    //--- handle EXUC separately

                    ExucMatchCheck(newHardwareInfo);
                }
            }
        }

        /// <summary>
        /// For an EXUC result, asks about each project EXUC node that has no valid IP and whose
        /// connected flag is set. Answering Yes gives that node the scanned IP. With several such
        /// nodes the user is asked once for each, so more than one node can take the same address.
        /// </summary>
        private static void ExucMatchCheck(ScanResult result)
        {
            if (result.DeviceType == Define.DeviceTypes.EXUC)
            {
                List<AVTransceiver> exucBoxes = IDEForm.Instance.GetAbstractNodes<AVTransceiver>(
                    AVTransceiver.GetTypeNumberFromDeviceType(Define.DeviceTypes.EXUC));

                foreach (AVTransceiver box in exucBoxes)
                {
                    if (!Utility.IsValidIpAddressFormat(box.IPAddress) && box.DanteConnected == true)
                    {
                        if (MessageBox.Show("Scan has detected an EX-UC at IP address " + result.IPAddress + ".\n" +
                                            "Dante discovery detected EX-UC '" + box.LabelString + "', which uses Dante IP address " + box.DanteIpAddress + ".\n\n" +
                                            "Do you want to use " + result.IPAddress + " as the control IP address for " + box.LabelString + "?" +
                                            "", "EX-UC Match Query", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            box.IPAddress = result.IPAddress;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// USB form of a scan result list. It wraps the single probe result in a one-element array,
        /// or returns null when the probe failed, which the callers treat as a failed scan.
        /// </summary>
        public static ScanResult[] GetScanUSBResults()
        {
            string deviceName;
            ScanResult result = GetUSBScanResult(false, out deviceName);

            if (result == null)
            {
                return null;
            }

            IDEForm.Instance.m_bUSBConnectedDeviceType = result.DeviceType;

            List<ScanResult> hardwareList = new List<ScanResult> {result};

            return hardwareList.ToArray();
        }

        /// <summary>
        /// Connects and reads hardware info. When that info carries a firmware version, it reads
        /// gateway info if the firmware supports a mask, then runs postConnectedAction. Without a
        /// version the action is not run. Errors are logged, not thrown, and the device is
        /// disconnected in every case.
        /// </summary>
        public static void ReceiveNetworkData<T>(T device, Action<T, ESPHardwareInfo> postConnectedAction) where T: FlexibleNetworkTypeNode
        {
            try
            {
                device.Connect();
                ESPHardwareInfo hardwareInfo = device.ReceiveHardwareInfo();
                if ((hardwareInfo != null) && (hardwareInfo.FirmVersion != null))
                {
                    if(device.FWSupportsMask(hardwareInfo))
                        device.ReceiveGatewayInfo();
                    postConnectedAction(device, hardwareInfo);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            finally
            {
                device.Disconnect();
            }
        }

        /// <summary>
        /// Creates a Gonzo of the result's type and lets InitializeGonzo set it up and decide
        /// bContinue and reconnect. Returns the node when initialisation succeeds. When it fails,
        /// returns null with bContinue as InitializeGonzo left it.
        /// </summary>
        private static Gonzo CreateGonzo(ScanResult newHardware, int projectMask, out bool bContinue,
            out bool bReconnect)
        {
            bContinue = false;
            bReconnect = false;
            int typeNumber = Gonzo.GetTypeNumberFromDeviceType(newHardware.DeviceType);
            Gonzo gnz = IDEForm.Instance.CreateGonzo(typeNumber);

            //--- check to make sure the gonzo allocated at all
            if (gnz != null)
            {
                bool reconnect = false;
                if (gnz.InitializeGonzo(newHardware, projectMask, out bContinue, out reconnect))
                {
                    bReconnect = reconnect;
                    return gnz;
                }

                return null;
            }

            bContinue = false;
            return gnz;
        }

        /// <summary>
        /// Completes a Gonzo created or reused for a scan result. It records address differences,
        /// the MAC, IsPowerShareX naming and output config, the position and list membership. When
        /// not going online it also adds the node to the diagram, unless reconnecting, and to the
        /// matched list. InUsbMode is set from the form's USB mode at the end in every case.
        /// </summary>
        private static void AddGonzoToScanInfo(bool fromGoOnline, bool fullScan, ScanInfo scanInfo,
            ScanResult newHardware, Gonzo gnz, bool isReconnect)
        {
            //--- add other Gonzo things
            if (fullScan && (gnz.IPAddress != newHardware.IPAddress))
            {
                gnz.SetOutOfNetworkIP(newHardware.IPAddress);
            }

            //--- if network based device, set to temp
            if (gnz.IPAddress != newHardware.IPAddress)
            {
                if (!gnz.IsNetworked)
                {
                    int newAddressIndex = IDEForm.Instance.GetAddressIndex(newHardware.IPAddress);

                    //--- if really a temp object
                    if (gnz.AddressIndex != newAddressIndex)
                        gnz.IsTempDevice = true;
                }
                else
                {
                    gnz.IsTempDevice = true;
                }
            }

            gnz.MacAddress = newHardware.MacAddress;

            if (gnz.IsPowerShareX)
            {
                ApplicationLog.Debug("PSX", "-------- AddGonzoToScanInfo() --------");
                gnz.FirmVersion = "v" + newHardware.BuildVersion;

                // Names are cached per MAC written in lower case with colons, so a MAC reported
                // with dashes and one reported with colons map to the same key.
                string lowerMACAddress = newHardware.MacAddress.Replace("-",":").ToLower();

                ApplicationLog.Debug(
                        $"NewHardware = [{newHardware.IPAddress} / {lowerMACAddress} / {newHardware.DeviceType.ToString()}]");
                // Used when the device cannot be asked in time; for example "PSX1204D 1".
                string defaultLabel = $"{newHardware.DeviceType} 1";
                if ((IDEForm.Instance.PsxDeviceNames == null) ||
                    (!IDEForm.Instance.PsxDeviceNames.ContainsKey(lowerMACAddress)))
                {
                    string deviceLabel = defaultLabel;
                    
                    //--- get the device label for the scan
                    CancellationTokenSource cts = new CancellationTokenSource();
                    // The lookup runs on a pool thread, and this thread waits at most 10 seconds.
                    // On timeout the catch logs the cancellation and the default label is stored.
                    cts.CancelAfter(10000); // 10 sec

                    try
                    {
                        Task.Run(async () => {
                            cts.Token.ThrowIfCancellationRequested();

                            deviceLabel = await Scanner.Instance.GetPsxDeviceName(newHardware.IPAddress, defaultLabel);
                            ApplicationLog.Debug("PSX API : GetPsxDeviceName", $"[{deviceLabel}]");
                            cts.Cancel();

                            ApplicationLog.Debug("PSX API : GetPsxDeviceName", "Normal End");
                        }).Wait(cts.Token);
                    }
                    catch (OperationCanceledException)
                    {
                        ApplicationLog.Debug("PSX API : GetPsxDeviceName", "Cancelled");
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Error(ex);
                    }
                    finally
                    {
                        cts.Dispose();
                    }
                    
                    if (IDEForm.Instance.PsxDeviceNames == null)
                    {
                        IDEForm.Instance.PsxDeviceNames = new Dictionary<string, string>();
                    }
                    // Added once per MAC, so later scans of the same device reuse the cached name
                    // without asking the device again.
                    IDEForm.Instance.PsxDeviceNames.Add(lowerMACAddress, deviceLabel);
                }
                ApplicationLog.Debug($"Device name = [{IDEForm.Instance.PsxDeviceNames[lowerMACAddress]}]");
                gnz.LabelString = IDEForm.Instance.PsxDeviceNames[lowerMACAddress];

                // When no output configuration is present, it is rebuilt from properties named
                // outputConfig1 to outputConfigN, one per I/O slot. A slot without a property
                // keeps the enum's default value.
                if (gnz.OutputConfigList == null)
                {
                    ApplicationLog.Debug("OutputConfigList is null -> RE-SET ");
                    NetworkNode.OutputConfigType[] oct = new NetworkNode.OutputConfigType[gnz.IO_SLOT_COUNT];
                    Converters.OutputConfigTypeConverter tc =
                            new Converters.OutputConfigTypeConverter(typeof(NetworkNode.OutputConfigType));

                    for (int i = 0; i < gnz.IO_SLOT_COUNT; i++)
                    {
                        CreatorProperty oc;
                        if (gnz.TryGetProperty("outputConfig"+(i+1), out oc))
                        {    // Read values from existing file, convert and replace

                            oct[i] = (NetworkNode.OutputConfigType)tc.ConvertFrom(oc.Value);
                        }
                    }

                    gnz.OutputConfigList = oct;
                }

                ApplicationLog.Debug("PSX", "--------------------------------------------");
            }

            //--- recalculate the location for proper positioning
            if (!isReconnect)
            {
                // For example, a cursor at X 50 and a node 120 wide put the node at 50 and the
                // next one at 200. Reconnected nodes keep their current location.
                gnz.Location = DspNextLocation;
                DspNextLocation.X += gnz.Width + 30;
            }

            //--- handle any reconnect issues
            if (!(gnz.IsPowerShareX && isReconnect))
            {
                // A reconnected IsPowerShareX node stays out of the new list; every other Gonzo is
                // added.
                scanInfo.AddNewGonzo(gnz);
            }

            if (!fromGoOnline)
            {
                if (!isReconnect)
                {
                    IDEForm.Instance.ProjectView.GraphDoc.Add(gnz);
                    // A PowerShare-X takes IP and serial ports that no other one of the project uses.
                    if (gnz.IsPowerShareX) gnz.InitializePortNumber();
                }
                // Off-line scans treat the node as matched at once, reconnected or not.
                scanInfo.AddMatchedGonzo(gnz);

                if (gnz.IsPowerShareX)
                {
                    // Need to do now, as channel-map will now be loaded with state before pressing go-online
                    try
                    {
                        // A failure here is logged and does not stop the scan.
                        gnz.UpdateOutputConfig(newHardware.IPAddress);
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Error(ex);
                    }
                }
            }

            gnz.InUsbMode = IDEForm.Instance.m_bUSBMode;
        }

        private static Frank CreateFrank(ScanResult newHardware, int projectMask, out bool bContinue)
        {
            bContinue = false;
            int typeNumber = Frank.GetTypeNumberFromDeviceType(newHardware.DeviceType);

            Frank frank = IDEForm.Instance.CreateFrank(typeNumber);
            if (frank == null)
                return null;

            InitializeNetworkDevice(frank, projectMask, newHardware);
            ReceiveNetworkData(frank, (device, hardwareInfo) => { });

            return frank;
        }

        /// <summary>
        /// Creates a Duplo at the address index of the scanned IP and, for firmware at or above
        /// 1.119, reads the unit's gateway mask. bContinue true tells the caller to skip it. If the
        /// mask differs from the project's, the Duplo is still returned. If the index could not be
        /// set, or another project device already uses it, the conflict is reported and null is
        /// returned.
        /// </summary>
        private static Duplo CreateDuplo(ScanResult newHardware, int projectMask, out bool bContinue)
        {
            bContinue = false;
            Duplo duplo = IDEForm.Instance.CreateDuplo();

            //
            // Set the Ip address.  If the address is already taken by a different unit use the new address
            //
            if (duplo != null)
            {
                duplo.GatewayMask = projectMask;
                int newAddressIndex = duplo.AddressIndex;

                int lastAddressIndex = IDEForm.Instance.GetAddressIndex(newHardware.IPAddress);
                // If the index is not applied, the AddressIndex read back differs from
                // lastAddressIndex, which counts as a conflict below.
                IDEForm.Instance.SetIPAddressFromIndex(duplo, lastAddressIndex);
                int lastIndex = duplo.AddressIndex;

                duplo.UpdateBottomStatus();

                if (Utility.GetFwVersionFromString(newHardware.BuildVersion) >= 1.119)
                {

                    try
                    {
                        duplo.ConnectIndirect();
                        duplo.ReceiveGatewayInfo();
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Error(ex);
                    }
                    finally
                    {
                        duplo.Disconnect();
                    }
                }

                // The mask check comes before the conflict check, so a unit on another mask is
                // skipped without a message.
                if (duplo.GatewayMask != IDEForm.Instance.ProjectGatewayMask)
                {
                    bContinue = true;
                    return duplo;
                }

                bool conflict = IDEForm.Instance.ProjectDeviceHasAddressIndex(lastAddressIndex);
                if (((lastIndex != lastAddressIndex)) || conflict)
                {
                    //
                    // Device with same address index
                    //
                    if (duplo.IsConnected)
                    {
                        duplo.SetOutOfNetworkIP(newHardware.IPAddress); // set temp ip on duplo for next connection
                        duplo.Disconnect();
                    }

                    NetworkNode colliding = IDEForm.Instance.GetProjectDeviceWithAddressIndex(lastAddressIndex);

                    // Whether the colliding project device and the new Duplo have the same
                    // DeviceType decides between the type-mismatch and duplicate-address messages.
                    ReportDeviceIPorTypeConflict(newHardware, colliding, duplo);

                    bContinue = true;
                    return null;
                }
            }

            bContinue = false;
            return duplo;
        }

        private static void AddFrankToScanInfo(bool fromGoOnline, bool fullScan, ScanInfo scanInfo,
            ScanResult newHardware, Frank frank)
        {
            AddNetworkDeviceToScanInfo(fromGoOnline, fullScan, scanInfo, newHardware, ref FrankNextLocation, frank);

            scanInfo.AddNewFrank(frank);

            if (!fromGoOnline)
            {
                scanInfo.AddMatchedFrank(frank);
            }
        }

        /// <summary>
        /// Places a device at the given cursor and moves the cursor right by the device's width
        /// plus 10. A static cursor passed by ref is advanced for the next device of that kind.
        /// With a full scan and a differing IP, the scanned IP becomes the out-of-network IP. When
        /// not going online, the device is also added to the diagram.
        /// </summary>
        public static void AddNetworkDeviceToScanInfo(bool fromGoOnline, bool fullScan, ScanInfo scanInfo,
            ScanResult newHardware,
            ref PointF location, NetworkDevice device)
        {
            if (fullScan && (device.IPAddress != newHardware.IPAddress))
            {
                device.SetOutOfNetworkIP(newHardware.IPAddress);
            }

            // The MAC is taken from the result for every device, whether or not its IP matched.
            device.MacAddress = newHardware.MacAddress;

            device.Location = location;
            location.X += device.Width + 10;

            if (!fromGoOnline)
            {
                IDEForm.Instance.ProjectView.GraphDoc.Add(device);
            }
        }

        /// <summary>
        /// Places the Duplo on the Duplo cursor, stores its build version, and adds it as new, and
        /// as matched when off-line. It is flagged out of date when the version parses below
        /// DuploCompatible. A null or unparseable version throws inside the try and is only logged,
        /// so the Duplo stays added without the flag.
        /// </summary>
        private static void AddDuploToScanInfo(bool fromGoOnline, bool fullScan, ScanInfo scanInfo,
            ScanResult newHardware, Duplo duplo)
        {
            AddNetworkDeviceToScanInfo(fromGoOnline, fullScan, scanInfo, newHardware, ref DuploNextLocation, duplo);

            //--- Add the device type FW version to the Duplo
            duplo.FirmVersion = newHardware.BuildVersion;

            scanInfo.AddNewDuplo(duplo);

            if (!fromGoOnline)
            {
                scanInfo.AddMatchedDuplo(duplo);
            }

            try
            {
                if (double.Parse(newHardware.BuildVersion.Replace("v", "")) <
                    IDEForm.Instance.ProjectConfiguration.ApplicationInfo.DuploCompatible)
                {
                    scanInfo.AddOutOfDateDuploFW(duplo);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
        }

        /// <summary>
        /// True only when a is a NetworkNode, b is not null, and both report the same DeviceType.
        /// </summary>
        private static bool DeviceTypesMatch(VersionedNetworkDevice a, VersionedNetworkDevice b)
        {
            return ((a is NetworkNode) && (b != null) &&
                    ((NetworkNode)a).DeviceType == ((NetworkNode)b).DeviceType);
        }

        /// <summary>
        /// Reports an address collision or a device type mismatch between a found device and the project.
        /// </summary>
        /// <param name="newHardware"></param>
        /// <param name="esp"></param>
        /// <param name="collidingESP"></param>
        public static void ReportDeviceIPorTypeConflict(ScanResult newHardware, VersionedNetworkDevice esp,
            VersionedNetworkDevice collidingESP)
        {
            string message;
            string caption;

            // A missing colliding device, or differing device types, gives the type-mismatch
            // message; the same type at one address gives the collision message. Both are shown as
            // a modal warning owned by the main form.
            if ((collidingESP == null) || !DeviceTypesMatch(collidingESP, esp))
            {
                message = MsgMismatchDeviceTypes(newHardware);
                caption = "Mismatched Device Types";
            }
            else
            {
                message = MsgIPAddressCollision(newHardware);
                caption = "Duplicate IP Addresses";
            }

            MessageBox.Show(IDEForm.Instance, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static string MsgMismatchDeviceTypes(ScanResult newHardware)
        {
            return $"The type of device found on the network with IP Address [{newHardware.IPAddress}] does not match the device in the project file.\n" +
                "Unable to go online with the networked device until the mismatch is resolved.";
        }

        public static string MsgIPAddressCollision(ScanResult newHardware)
        {
            return $"There is an IP Address collision [{newHardware.IPAddress}] between a networked device and the project file.\n" +
                "The networked device will not go online until this is resolved.";
        }
        #endregion

        //---------------------------------------------------------------------------------------

        public delegate int DelegateCreateConfigSwDevicesMatchingHWdevices(bool fromGoOnline, bool fullScan,
            IEnumerable<ScanResult> newHardwareList, ScanInfo scanInfo, int increment, int nextIncrement);

        /// <summary>
        /// Receives the ScanInfo the asynchronous scan built, or null when the quick scan returned
        /// no results.
        /// </summary>
        public delegate void ScanCompleteDelegate(ScanInfo scanInfo);


        /// <summary>
        /// Implemented by nodes whose on-network flag PartialQuickScan clears before a go-online
        /// scan, and which are set on the network again once matched.
        /// </summary>
        public interface IIsnOnNetwork
        {
            bool IsOnNetwork { get; set; }
        }
    }
}
