/*
 * Builds and refreshes the state behind the hardware manager's device grid. It reads each scanned
 * device's loaded firmware version into loadedVersions, collects the firmware files in the
 * application folder into lists for each family, checks subnet membership and duplicate IPs, and
 * runs actions on selected devices: wink, advanced IP/MAC change and batch CC-xD mode change.
 * Scan(Gonzo) clears the grid and loads it with one device, then calls PopulateLoadedFwVersions
 * before ResetCustomColumsAfterScan. A grid row is selected by ticking its check box in column 0.
 * Batch results are passed back to the UI thread before any message box or rescan.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.AccessControl;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;


using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Firmware;
using Norvivex.Creator.Net.Firmware.GonzoImageV2;
using Norvivex.Creator.Net.Firmware.Aec;


using Norvivex.LegoLib;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// Hardware manager displays a list of devices that have responded to an initial scan. The options
    /// are to identify, re-ip, or update firmware. When update firmware is chosen the ip will be updated
    /// and the dialog box will change so that the user can select the versions of each firmware.
    /// 
    /// Firmware updates will not occur if the ip address cannot be changed.
    ///
    /// Options should be available for Batch Operations for DHCP, 10.2 and CobraNet including either by
    /// device or for the whole set of given devices.
    /// </summary>
    public partial class HardwareManagerForm : Form, IAsyncIPUpdateTask
    {
        /// <summary>
        /// Fills loadedVersions in step with nodeList, one slot per device. How the version is read
        /// depends on the device kind: it is asked from the device, parsed from a version string,
        /// or parsed from a firmware file name.
        /// </summary>
        private void PopulateLoadedFwVersions()
        {
            // The array is reallocated on every call. A slot stays null when the version can't be
            // read, when the device type matches no branch below, or when a read throws, because
            // the empty catch skips to the next device without assigning.
            this.loadedVersions = new FileVersion[this.nodeList.Length];
            for (int i = 0; i < this.nodeList.Length; i++)
            {
                try
                {
                    FileVersion version = null;
                    VersionedNetworkDevice node = this.nodeList[i] as VersionedNetworkDevice;
                    if (node != null)
                    {
                        Gonzo gonzo = node as Gonzo;
                        if (gonzo != null && gonzo.IsPowerShareX)
                        {
                            string[] parts = gonzo.FirmVersion.Split('.');
                            int major;
                            int minor;
                            int revision;
                            int build;
                            if (parts.Length == 4 && int.TryParse(parts[0], out major) && int.TryParse(parts[1], out minor) && int.TryParse(parts[2], out revision) && int.TryParse(parts[3], out build))
                            {
                                version = new FileVersion(major, minor, revision, build);
                            }
                        }
                        else
                        {
                            // Other versioned devices are asked directly, passing usbMode so that
                            // the read follows the current connection mode.
                            version = node.ReceiveFirmVersion(usbMode);
                        }
                    }
                    else if (this.nodeList[i] is NorvivexEndpoint)
                    {
                        NorvivexEndpoint brushdevice = this.nodeList[i] as NorvivexEndpoint;
                        if (brushdevice.FirmwareString != null)
                        {
                            version = FileVersion.Parse(brushdevice.FirmwareString);
                            // Engineering builds are remapped to a zero major, with the parsed
                            // major and minor moved down one place. For example, parsed Major 5
                            // and Minor 3 become FileVersion(0, 5, 3). FindFirmware applies the
                            // same remap to EX4ML, EX8ML and EXUH files, so loaded and available
                            // versions of those kinds compare the same way.
                            if (IsEngineeringVersion(version))
                            {
                                version = new FileVersion(0, version.Version.Major, version.Version.Minor);
                            }
                        }
                    }
                    else if (this.nodeList[i] is BMW)
                    {
                        // BMW and AVTransceiver report a firmware file name, so the version is
                        // parsed from that name with the same FileVersion.Parse used on firmware
                        // files in the folder.
                        version = FileVersion.Parse(((BMW)this.nodeList[i]).FirmwareFileName);
                    }
                    else if (this.nodeList[i] is AVTransceiver)
                    {
                        version = FileVersion.Parse(((AVTransceiver)this.nodeList[i]).FirmwareFileName);
                    }
                    this.loadedVersions[i] = version;
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Clears the AecUpdateManager singleton, then records for each given ESP whether an AEC
        /// update is pending against its loaded version. PopulateLoadedFwVersions must already have
        /// run for the current nodeList, because loaded versions are looked up by position.
        /// </summary>
        private void CheckAecFirmwareCompatibility(ESP[] esps)
        {
            AecUpdateManager manager = AecUpdateManager.Instance;
            manager.Clear();
            foreach (ESP esp in esps)
            {
                // A device's position in nodeList is also its slot in loadedVersions, because
                // PopulateLoadedFwVersions builds that array in nodeList order.
                int index = DeviceIndexInList(esp, this.nodeList);
                manager.CheckDeviceForPendingAecUpdate(esp, this.loadedVersions[index]);
            }
        }

        /// <summary>
        /// Decides whether a node shares the project network by comparing its IP with the project
        /// broadcast address part by part. Returns false when the node has no IP, when the gateway
        /// mask is 0, when the broadcast address is empty, or when either address has too few
        /// dot-separated parts.
        /// </summary>
        private bool IsIpAddressInTheSubnet(SmartNode node)
        {
            if (string.IsNullOrEmpty(node.IPAddress))
            {
                return false;
            }

            int mask = IDEForm.Instance.NetworkAddress.GatewayMask;
            if (mask == 0)
            {
                return false;
            }

            string broadCast = IDEForm.Instance.NetworkAddress.BroadcastAddress;
            if (string.IsNullOrEmpty(broadCast))
            {
                return false;
            }

            int addressPartsToCheck = mask == 16 ? 2 : 3;

            string[] broadCastParts = broadCast.Split('.');
            string[] nodeAddressParts = node.IPAddress.Split('.');
            if (broadCastParts.Length < addressPartsToCheck || nodeAddressParts.Length < addressPartsToCheck)
            {
                return false;
            }

            for (int part = 0; part < addressPartsToCheck; part++)
            {
                // Parts are compared as text, not as numbers, so "010" and "10" count as
                // different.
                if (!broadCastParts[part].Equals(nodeAddressParts[part]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps each CC-xD to the identifier recorded for its NodeID during the scan. Select is
        /// deferred, so the lookups happen only when the result is enumerated.
        /// </summary>
        private IEnumerable<uint> ToHDevs(IEnumerable<Ccxd> ccxds)
        {
            return ccxds.Select((x) => this.ccxdScanIdentification[x.NodeID]);
        }

        private uint ToHDev(Ccxd ccxd)
        {
            return this.ccxdScanIdentification[ccxd.NodeID];
        }

        /// <summary>
        /// Takes the ticked grid devices, keeps only the CC-xD ones and converts them to scan
        /// identifiers. Other selected device kinds are dropped without notice, and ToArray forces
        /// the lookups at once.
        /// </summary>
        private uint[] SelectedCcxdHDevs
        {
            get
            {
                return this.ToHDevs(this.GetSelectedDevices().Select((x) => x.Device).OfType<Ccxd>()).ToArray();
            }
        }

        /// <summary>
        /// Stops with a message when no CC-xD is ticked. Otherwise it starts the batch mode change,
        /// which is async void, so this handler returns before the batch finishes.
        /// </summary>
        private void OnUpdateModePressed(object sender, EventArgs args)
        {
            uint[] hdevs = this.SelectedCcxdHDevs;
            if (hdevs.Length == 0)
            {
                MessageBox.Show("No CC-xD Selected.");
                return;
            }
            this.BatchChangeCcxdMode(hdevs);
        }

        /// <summary>
        /// async void: control goes back to the caller at the first await, and the rest runs when
        /// RunBatch completes.
        /// </summary>
        private async void BatchChangeCcxdMode(uint[] hdevs)
        {
            // Runs one CcxdAsyncModeChange per identifier through AsyncUpdateManager.RunBatch. All
            // use the mode currently set on portOrMode, and 1 is passed as the second argument.
            // Only CcxdResult results are kept, each reduced to its ErrorMessage;
            // ResolveMultiMessageResponse treats a null message as success.
            IEnumerable<string> messages = (await AsyncUpdateManager.RunBatch(hdevs.Select((x) => new CcxdAsyncModeChange(x, this.portOrMode.Mode)), 1)).OfType<CcxdAsyncModeChange.CcxdResult>().Select((x) => x.ErrorMessage);
            // true makes the grid rescan after the user closes the message, so the list shows the
            // devices once they come back.
            this.ResolveMultiMessageResponse(messages, "The device modes were changed successfully.  The devices are rebooting now.", true);
        }

        /// <summary>
        /// Combines multiple messages into one.  If there were no messages, it will show <paramref name="allOK"/>.
        /// </summary>
        /// <param name="messages">Result message of operations.</param>
        /// <param name="allOK">Message to show when there are no results specified in <paramref name="messages"/>.</param>
        /// <param name="rescanAfterMessage">Tell us if we want to re-scan after showing the messages blocks</param>
        private void ResolveMultiMessageResponse(IEnumerable<string> messages, string allOK, bool rescanAfterMessage)
        {
            // The call can arrive off the UI thread. In that case it posts itself to the UI thread
            // with BeginInvoke and returns, and the posted call passes this check and runs
            // normally.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<IEnumerable<string>, string, bool>(this.ResolveMultiMessageResponse), messages, allOK, rescanAfterMessage);
                return;
            }
            // If every message is null, allOK is shown. All is true for an empty sequence, so no
            // results also counts as success. Otherwise only the non-null messages are shown, with
            // a blank line between them: two errors appear as the first error, two line breaks,
            // then the second.
            MessageBox.Show(messages.All(x => x == null) ? allOK : string.Join(string.Format("{0}{0}", Environment.NewLine), messages.Where(x => x != null)));
            if (rescanAfterMessage)
            {
                this.Scan(true);
            }
        }

        /// <summary>
        /// Rebuilds the grid around a single Gonzo instead of the results of a network scan. It
        /// clears the rows and fwFailureList, makes the Gonzo the only entry in nodeList, ticks its
        /// row, then reloads the firmware versions and the active tab's columns.
        /// </summary>
        private void Scan(Gonzo gnz)
        {
            this.dataGridView1.Rows.Clear();
            this.fwFailureList.Clear();

            this.nodeList = new NetworkDevice[] { gnz };

            for (int node = 0; node < this.nodeList.Length; node++)
            {
                this.dataGridView1.Rows.Add();
                this.PopulateRow(node, this.nodeList[node]);
            }

            this.ButtonUpdate.Enabled = false;
            this.ButtonIdentify.Enabled = false;

            if (this.dataGridView1.RowCount > 0)
            {
                // Ticks the only row by giving its check cell the cell's own TrueValue, the value
                // GetSelectedRow compares against.
                DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)this.dataGridView1.Rows[0].Cells[0];
                cell.Value = cell.TrueValue;
            }
            // Must come before ResetCustomColumsAfterScan, so that the tab reload runs after
            // loadedVersions matches the new nodeList.
            this.PopulateLoadedFwVersions();

            this.ResetCustomColumsAfterScan();
        }

        /// <summary>
        /// Reloads whichever tab is active after a scan, and the index means different things by
        /// mode. With usbMode, tab 0 reloads through SelectFwUpdateTab and tab 1 through
        /// SelectEqUpdateTab. Without it, tab 0 uses LoadNetworkInfo, 1 LoadSerialInfo, 2
        /// SelectFwUpdateTab, 3 LoadAecUpdateInfo, 4 SelectEqUpdateTab and 5 SelectDanteUpdateTab.
        /// </summary>
        private void ResetCustomColumsAfterScan()
        {
            if (usbMode)
            {
                if (currentTabSelection == 0)
                {
                    // currentTabSelection is set to another index just for the Select call and put
                    // back right after, so the Select method runs as if it were switching from a
                    // different tab while the saved index stays unchanged.
                    currentTabSelection = 1;
                    SelectFwUpdateTab(false);
                    currentTabSelection = 0;
                }
                else if (currentTabSelection == 1)
                {
                    currentTabSelection = 0;
                    SelectEqUpdateTab(false);
                    currentTabSelection = 1;
                }
            }
            else
            {
                if (currentTabSelection == 2)
                {
                    currentTabSelection = 0;
                    SelectFwUpdateTab(false);
                    currentTabSelection = 2;
                }
                else if (currentTabSelection == 3)
                {
                    LoadAecUpdateInfo();
                }
                else if (currentTabSelection == 4)
                {
                    currentTabSelection = 0;
                    SelectEqUpdateTab(false);
                    currentTabSelection = 4;
                }
                else if (currentTabSelection == 5)
                {
                    currentTabSelection = 0;
                    SelectDanteUpdateTab(false);
                    currentTabSelection = 5;
                }
                else if (currentTabSelection == 0)
                {
                    LoadNetworkInfo();
                }
                else if (currentTabSelection == 1)
                {
                    LoadSerialInfo();
                }
            }
        }

        /// <summary>
        /// Compares every pair of grid rows by the IP text in column 2. For each duplicate pair,
        /// both rows get UNKNOWN in column 1, and Gonzo rows also get it in column 8. If any
        /// duplicates were found, it warns once and disables Update and Identify.
        /// </summary>
        private void SetDuplicateIpFlag()
        {
            this.dupsFound = false;
            for (int iteration = 0; iteration < this.dataGridView1.Rows.Count; iteration++)
            {
                string firstIp = (string)this.dataGridView1.Rows[iteration].Cells[2].Value;
                // A row whose IP is null or already UNKNOWN is never used as the first row of a
                // pair.
                if (firstIp != null && !firstIp.Equals(UNKNOWN))
                {
                    // The inner bound is nodeList.Length while grid rows are indexed directly, and
                    // nodeList is indexed by row number. This requires one grid row per nodeList
                    // entry, in the same order.
                    for (int innerIteration = iteration + 1; innerIteration < this.nodeList.Length; innerIteration++)
                    {
                        string secondIp = (string)this.dataGridView1.Rows[innerIteration].Cells[2].Value;
                        // Strings compare by value here. An IP shared by three rows marks all
                        // three pairs it forms.
                        if (firstIp == secondIp)
                        {
                            this.dupsFound = true;
                            if (this.nodeList[iteration] is Gonzo)
                            {
                                this.dataGridView1.Rows[iteration].Cells[8].Value = UNKNOWN;
                            }
                            if (this.nodeList[innerIteration] is Gonzo)
                            {
                                this.dataGridView1.Rows[innerIteration].Cells[8].Value = UNKNOWN;
                            }
                            this.dataGridView1.Rows[iteration].Cells[1].Value = UNKNOWN;
                            this.dataGridView1.Rows[innerIteration].Cells[1].Value = UNKNOWN;
                        }
                    }
                }
            }
            // A single message and a single disable cover all duplicate pairs found.
            if (this.dupsFound)
            {
                MessageBox.Show("Duplicate IP Addresses found on scan. Disconnect devices and rescan before proceeding");
                this.ButtonUpdate.Enabled = false;
                this.ButtonIdentify.Enabled = false;
            }
        }

        /// <summary>
        /// Makes the single ticked device wink. GetSelectedRow returns -1 when nothing is ticked
        /// and -2 when several are, and both cases stop here with no message.
        /// </summary>
        private void Identify()
        {
            int row = this.GetSelectedRow();
            if (row < 0)
            {
                return;
            }
            // The row maps back to nodeList through its ColRowIndex cell, so the grid's display
            // order does not have to match nodeList.
            int i = (int)this.dataGridView1.Rows[row].Cells[ColRowIndex].Value;

            NetworkNode node = this.nodeList[i] as NetworkNode;
            if (node == null)
            {
                // only network nodes can wink color
                return;
            }

            // PowerShareX units go through PopulatePsxBrinking with their IP instead of the
            // connect-and-wink path used below.
            if (node is Gonzo && node.IsPowerShareX)
            {
                this.PopulatePsxBrinking(((Gonzo)node).IPAddress);
            }
            else
            {
                // Connect, then send the wink request. A failure shows the DeviceConnectError
                // message and is logged. The finally block disconnects only when a connection is
                // open, so a Connect that failed is not followed by Disconnect.
                try
                {
                    node.Connect();
                    node.SendWinkReq();
                }
                catch (Exception ex)
                {
                    Creator.General.ErrorMessageFactory.Instance.ShowMessage(Creator.General.IDEForm.Instance, "DeviceConnectError", "ControlSpace Designer");
                    ApplicationLog.Error(ex);
                }
                finally
                {
                    if (node.IsConnected)
                        node.Disconnect();
                }
            }
        }

        /// <summary>
        /// Opens UpdateNetworkAddressAdvanced for the single ticked device, with its current IP and
        /// MAC split into parts and two pairs of bounds chosen by device kind. If the user confirms
        /// and the parts are in range, it sends the new address when it differs from the old one,
        /// then refreshes the row.
        /// </summary>
        private void UpdateSettingsAdvanced()
        {
            // Fixed bound values. The branches below choose which pairs apply, and the values
            // reach the dialog only as LowerBoundA/UpperBoundA and LowerBoundB/UpperBoundB.
            long lowBoundA = 53854916608L;
            long upBoundA = 53854928895L;
            long lowBoundB = 53854928896L;
            long upBoundB = 53854940927L;
            long lowBoundMASK = 53857603409L;
            long upBoundMASK = 53857615696L;
            long lowBoundGW = 53857578825L;
            long upBoundGW = 53857603408L;
            long lowBoundDuploSubnet = 53857615697L;
            long upBoundDuploSubnet = 53857628824L;
            long lowBoundFrankSubnet = 53857746769L;
            long upBoundFrankSubnet = 53857754960L;

            int row = this.GetSelectedRow();

            if (row < 0)
            {
                return;
            }
            int i = (int)this.dataGridView1.Rows[row].Cells[ColRowIndex].Value;

            // The first pair stays 0 for network nodes that are not ESP and for Frank; those
            // devices get only the second pair.
            long lowBoundSubnet = 0;
            long upBoundSubnet = 0;
            long lowBoundMaskGateway;
            long upBoundMaskGateway;

            string model = (string)this.dataGridView1.Rows[row].Cells[3].Value;

            NetworkDevice node = this.nodeList[i];

            string ipAddress = node.IPAddress;
            string macAddress = FormatMacAddress(node.MacAddress);

            // Network nodes are classified by the model text in grid column 3; Duplo and Frank are
            // classified by type. Anything else is rejected before the dialog opens.
            if (IsNetworkNodeType(model))
            {
                if (IsEspType(model))
                {
                    lowBoundSubnet = lowBoundA;
                    upBoundSubnet = upBoundA;
                    lowBoundMaskGateway = lowBoundMASK;
                    upBoundMaskGateway = upBoundMASK;
                }
                else
                {
                    lowBoundMaskGateway = lowBoundGW;
                    upBoundMaskGateway = upBoundGW;
                }
            }
            else if (node is Duplo)
            {
                lowBoundSubnet = lowBoundB;
                upBoundSubnet = upBoundB;
                lowBoundMaskGateway = lowBoundDuploSubnet;
                upBoundMaskGateway = upBoundDuploSubnet;
            }
            else if (node is Frank)
            {
                lowBoundMaskGateway = lowBoundFrankSubnet;
                upBoundMaskGateway = upBoundFrankSubnet;
            }
            else
            {
                MessageBox.Show("Unrecognised device type");
                return;
            }

            // Checked after the device kind, so an unrecognised type reports that problem first.
            if (macAddress == null)
            {
                MessageBox.Show("Null Mac Address; Abort");
                return;
            }

            UpdateNetworkAddressAdvanced updAdv = new UpdateNetworkAddressAdvanced();
            int addressIndex = IDEForm.Instance.GetAddressIndex(ipAddress);
            string[] addr = IDEForm.Instance.GetIPAddressFromAddressIndex(addressIndex).Split('.');

            // set up the subnet
            for (int s = 0; s < 3; s++)
            {
                updAdv.IpTriplet[s] = addr[s];
            }

            // set up the ip address
            string[] sing_addr;
            sing_addr = ipAddress.Split('.');

            updAdv.IpTriplet[3] = sing_addr[3];
            updAdv.IpAddress = ipAddress;
            // set up the mac address
            string[] mac16 = macAddress.Split('-');
            for (int i2 = 0; i2 < 6; i2++)
            {
                updAdv.MacPair[i2] = mac16[i2];
            }
            updAdv.MacAddress = macAddress;

            // set up the bounds
            // will be different for A and B network (spec)
            updAdv.LowerBoundA = lowBoundSubnet;
            updAdv.UpperBoundA = upBoundSubnet;
            updAdv.LowerBoundB = lowBoundMaskGateway;
            updAdv.UpperBoundB = upBoundMaskGateway;

            updAdv.InitFormValues();
            // Each edited part must fall in its range, or the method returns without sending. The
            // first part must be 1 to 223, the middle two 0 to 255 and the last 1 to 254.
            if (updAdv.ShowDialog() == DialogResult.OK)
            {
                if (!VerifyIp(updAdv.IpTriplet[0], 1, 223))
                {
                    return;
                }
                if (!VerifyIp(updAdv.IpTriplet[1], 0, 255))
                {
                    return;
                }
                if (!VerifyIp(updAdv.IpTriplet[2], 0, 255))
                {
                    return;
                }
                if (!VerifyIp(updAdv.IpTriplet[3], 1, 254))
                {
                    return;
                }

                // Rebuilds the dotted IP and hyphenated MAC from the edited parts. For example,
                // parts 192, 168, 1 and 60 become 192.168.1.60.
                string newIpAddress = updAdv.IpTriplet[0];
                for (int x = 1; x < 4; x++)
                {
                    newIpAddress = string.Format("{0}.{1}", newIpAddress, updAdv.IpTriplet[x]);
                }

                string newMacAddress = updAdv.MacPair[0];
                for (int x = 1; x < 6; x++)
                {
                    newMacAddress = string.Format("{0}-{1}", newMacAddress, updAdv.MacPair[x]);
                }
                // Sends only when the IP or MAC text changed, comparing the rebuilt strings with
                // the originals. Every SendIPAddress overload gets the same false argument.
                if (!newMacAddress.Equals(macAddress) || !newIpAddress.Equals(ipAddress))
                {
                    if (node is NetworkNode)
                    {
                        // The as-cast yields a NetworkNode, and the explicit cast to
                        // FlexibleNetworkTypeNode throws InvalidCastException for any NetworkNode
                        // of another kind.
                        IDEForm.Instance.SendIPAddress((FlexibleNetworkTypeNode)(node as NetworkNode), newIpAddress, newMacAddress, false);
                    }
                    else if (node is Duplo)
                    {
                        IDEForm.Instance.SendIPAddress(node as Duplo, newIpAddress, newMacAddress, false);
                    }
                    else if (node is Ccxd)
                    {
                        IDEForm.Instance.SendIPAddress(node as Ccxd, newIpAddress, newMacAddress, false);
                    }
                    // Refreshes the ticked row from the same node object after the send.
                    this.PopulateRow(row, node);
                }
            }
        }

        /// <summary>
        /// Returns the index of the only ticked row, -1 when no row is ticked, and -2 as soon as a
        /// second ticked row is found, without scanning further.
        /// </summary>
        private int GetSelectedRow()
        {
            int selectedRows = 0;
            int selectedRow = -1;
            for (int i = 0; i < this.dataGridView1.RowCount; i++)
            {
                DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)this.dataGridView1.Rows[i].Cells[0];
                if (cell.Value == cell.TrueValue)
                {
                    selectedRows++;
                    if (selectedRows > 1)
                    {
                        return -2;
                    }
                    selectedRow = i;
                }
            }
            return selectedRow;
        }

        /// <summary>
        /// Warning only, showing the minimum and loaded firmware versions; unlike the next method,
        /// the user gets no choice.
        /// </summary>
        private static void WarnAboutFwNotSupportingMaskGateway(string minFwVersion, string loadedVersion)
        {
            string message = string.Format("Loaded FW ({0}) is too old to set mask and gateway.\n", loadedVersion);
            message += string.Format("First you must update firmware to ({0}) or later.", minFwVersion);
            MessageBox.Show(IDEForm.Instance, message, "Mask and Gateway cannot be changed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Returns true when the user picks Cancel, meaning the caller should stop. OK returns
        /// false, so the caller can go on and change only the IP address.
        /// </summary>
        private static bool AbortIfFwNotSupportingMaskGateway(string minFwVersion, string loadedVersion)
        {
            string message = string.Format("Loaded FW ({0}) is too old to set mask and gateway.\n", loadedVersion);
            message += string.Format("First you must update firmware to ({0}) or later.\n\n", minFwVersion);
            message += "Allow change to IP Address now?";
            return MessageBox.Show(IDEForm.Instance, message, "Mask and Gateway cannot be changed. Update IP Now?", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel;
        }

        /// <summary>
        /// Passes both arguments to portOrMode unchanged.
        /// </summary>
        public void SetupBaudRate(string baudRate, bool bGet115)
        {
            this.portOrMode.SetupBaudRate(baudRate, bGet115);
        }

        /// <summary>
        /// Scans the application folder for firmware files by name pattern. Each
        /// StandardVersionManager pairs a pattern with a predicate that chooses the devices it
        /// serves. Other families are read into their own FileVersion arrays, each keeping its
        /// newest version in a latest field. Four more kinds go into firmwareVersions through
        /// FindFirmware.
        /// </summary>
        private void BuildFwLists()
        {
            // The trailing backslash is needed: names are made relative by removing this exact
            // prefix from the full paths Directory.GetFiles returns, leaving, for example,
            // cc16_v1.2.hex for FileVersion.Parse.
            string appDir = Application.StartupPath + "\\";

            _deviceVersions = new VersionManager[]
            {
                new StandardVersionManager(appDir,
                                           "ccxd_v*.hex",
                                           (NetworkDevice node) => node is Ccxd,
                                           (string filepath) =>
                                           {
                                               // The CC-xD manager also registers a file action. It
                                               // passes the path to CCxD_SetFirmwareFile with a
                                               // buffer of 256 characters for error text, and a
                                               // return of 0 counts as success.
                                               StringBuilder error = new StringBuilder(256);
                                               return CCxD_SetFirmwareFile(filepath, error, error.Capacity) == 0;
                                           }),

                new StandardVersionManager(appDir,
                                           "pm8500_v*.frm",
                                           (NetworkDevice node) => node is Gonzo g && (g.DeviceType == Net.Define.DeviceTypes.GONZO8x8 || g.DeviceType == Net.Define.DeviceTypes.PM8500)),

                new StandardVersionManager(appDir,
                                           "cc32_v*.frm",
                                           (NetworkDevice node) => node is Frank),

                new StandardVersionManager(appDir,
                                           "exuhdrx_v*.bin",
                                           (NetworkDevice node) => node is AVDecoder),

                new StandardVersionManager(appDir,
                                           "exuc_v*.bin",
                                           (NetworkDevice node) => node is AVTransceiver),

                new StandardVersionManager(appDir,
                                           "espi_v*.frm",
                                           (NetworkDevice node) => node is ESP esp && esp.IsInferno()),

                new StandardVersionManager(appDir,
                                           "pm4500_v*.frm",
                                           (NetworkDevice node) => node is Gonzo gonzo && (gonzo.DeviceType == Net.Define.DeviceTypes.GONZO4x4 || gonzo.DeviceType == Net.Define.DeviceTypes.PM4500)),

		        new StandardVersionManager(appDir,
                                           "pm8250_v*.frm",
                                           (NetworkDevice node) => node is Gonzo gonzo && (gonzo.DeviceType == Net.Define.DeviceTypes.PM8250 || gonzo.DeviceType == Net.Define.DeviceTypes.PM8250N)),

		        new StandardVersionManager(appDir,
                                           "pm4250_v*.frm",
                                           (NetworkDevice node) => node is Gonzo gonzo && (gonzo.DeviceType == Net.Define.DeviceTypes.PM4250 || gonzo.DeviceType == Net.Define.DeviceTypes.PM4250N)),

                new StandardVersionManager(appDir,
                                           "psx4d_v*.frm",
                                           (NetworkDevice node) => node is Gonzo gonzo && (gonzo.DeviceType == Net.Define.DeviceTypes.PS404D || gonzo.DeviceType == Net.Define.DeviceTypes.PS604D)),

                new StandardVersionManager(appDir,
                                           "psx1204d-2404d-4804d_v*.zip",
                                           (NetworkDevice node) => node is Gonzo gonzo && (gonzo.DeviceType == Net.Define.DeviceTypes.PSX1204D || gonzo.DeviceType == Net.Define.DeviceTypes.PSX2404D || gonzo.DeviceType == Net.Define.DeviceTypes.PSX4804D)),
            };

            // Build lists of PS4 and PSX1204 firmware versions found in root
            string[] filenames = Directory.GetFiles(appDir, "psx4d_v*.frm");
            // Every family below repeats one pattern: parse each matching file name into the array
            // and keep the newest in its latest field, compared with IsNewerThan. When no file
            // matches, the array is empty and the latest field keeps its previous value.
            this.psx4FwList = new FileVersion[filenames.Length];
            for (int i = 0; i < filenames.Length; i++)
            {
                string filename = filenames[i].Replace(appDir, string.Empty);
                this.psx4FwList[i] = FileVersion.Parse(filename);
                if (this.psx4FwList[i].IsNewerThan(this.latestPSx4FwFileVersion))
                {
                    this.latestPSx4FwFileVersion = this.psx4FwList[i];
                }
            }

            filenames = Directory.GetFiles(appDir, "psx1204d_v*.zip");
            this.psx1204FwList = new FileVersion[filenames.Length];
            for (int i = 0; i < filenames.Length; i++)
            {
                string filename = filenames[i].Replace(appDir, string.Empty);
                this.psx1204FwList[i] = FileVersion.Parse(filename);
                if (this.psx1204FwList[i].IsNewerThan(this.latestPSX1204FwFileVersion))
                {
                    this.latestPSX1204FwFileVersion = this.psx1204FwList[i];
                }
            }

            filenames = Directory.GetFiles(appDir, "psx2404d_v*.zip");
            this.psx2404FwList = new FileVersion[filenames.Length];
            for (int i = 0; i < filenames.Length; i++)
            {
                string filename = filenames[i].Replace(appDir, string.Empty);
                this.psx2404FwList[i] = FileVersion.Parse(filename);
                if (this.psx2404FwList[i].IsNewerThan(this.latestPSX2404FwFileVersion))
                {
                    this.latestPSX2404FwFileVersion = this.psx2404FwList[i];
                }
            }

            filenames = Directory.GetFiles(appDir, "psx4804d_v*.zip");
            this.psx4804FwList = new FileVersion[filenames.Length];
            for (int i = 0; i < filenames.Length; i++)
            {
                string filename = filenames[i].Replace(appDir, string.Empty);
                this.psx4804FwList[i] = FileVersion.Parse(filename);
                if (this.psx4804FwList[i].IsNewerThan(this.latestPSX4804FwFileVersion))
                {
                    this.latestPSX4804FwFileVersion = this.psx4804FwList[i];
                }
            }

            // build list of esp8/esp11 firmware versions found in root folder
            filenames = Directory.GetFiles(appDir, "esp_v*.frm");
            this.esp88FwList = new FileVersion[filenames.Length];
            for (int i = 0; i < filenames.Length; i++)
            {
                string filename = filenames[i].Replace(appDir, string.Empty);
                this.esp88FwList[i] = FileVersion.Parse(filename);
                if (this.esp88FwList[i].IsNewerThan(this.latestEsp88FwFileVersion))
                {
                    this.latestEsp88FwFileVersion = this.esp88FwList[i];
                }
            }

            // build list of esp00 firmware versions found in root folder
            filenames = Directory.GetFiles(appDir, "espii_v*.frm");
            this.esp00FwList = new FileVersion[filenames.Length];
            for (int i = 0; i < filenames.Length; i++)
            {
                string filename = filenames[i].Replace(appDir, string.Empty);
                this.esp00FwList[i] = FileVersion.Parse(filename);
                if (this.esp00FwList[i].IsNewerThan(this.latestEsp00FwFileVersion))
                {
                    this.latestEsp00FwFileVersion = this.esp00FwList[i];
                }
            }

            // build list of espf firmware versions found in root folder
            filenames = Directory.GetFiles(appDir, "espf_v*.frm");
            this.esp88fFwList = new FileVersion[filenames.Length];
            for (int i = 0; i < filenames.Length; i++)
            {
                string filename = filenames[i].Replace(appDir, string.Empty);
                this.esp88fFwList[i] = FileVersion.Parse(filename);
                if (this.esp88fFwList[i].IsNewerThan(this.latestEsp88fFwFileVersion))
                {
                    this.latestEsp88fFwFileVersion = this.esp88fFwList[i];
                }
            }

            // build list of betacon firmware versions found in root folder
            filenames = Directory.GetFiles(appDir, "betacon_v*.frm");
            this.cspFwList = new FileVersion[filenames.Length];
            for (int i = 0; i < filenames.Length; i++)
            {
                string filename = filenames[i].Replace(appDir, string.Empty);
                this.cspFwList[i] = FileVersion.Parse(filename);
                if (this.cspFwList[i].IsNewerThan(this.latestCspFwFileVersion))
                {
                    this.latestCspFwFileVersion = this.cspFwList[i];
                }
            }

            filenames = Directory.GetFiles(appDir, "aec_v*.bin");
            // AEC versions are only sorted ascending using FileVersion's own ordering; no latest
            // field is kept for them.
            this.aecFwList = filenames.Select((x) => x.Replace(appDir, string.Empty)).Select((x) => FileVersion.Parse(x)).OrderBy((x) => x).ToArray();


            // build list of cc64 firmware versions found in root folder
            filenames = Directory.GetFiles(appDir, "cc64_v*.mot");
            this.cc64FwList = new FileVersion[filenames.Length];
            for (int i = 0; i < filenames.Length; i++)
            {
                string filename = filenames[i].Replace(appDir, string.Empty);
                this.cc64FwList[i] = FileVersion.Parse(filename);
                if (this.cc64FwList[i].IsNewerThan(this.latestCc64FwFileVersion))
                {
                    this.latestCc64FwFileVersion = this.cc64FwList[i];
                }
            }

            // Build lists of cc16 firmware versions found in root
            filenames = Directory.GetFiles(appDir, "cc16_v*.hex");
            this.cc16FwList = new FileVersion[filenames.Length];
            for (int i = 0; i < filenames.Length; i++)
            {
                string filename = filenames[i].Replace(appDir, string.Empty);
                this.cc16FwList[i] = FileVersion.Parse(filename);
                if (this.cc16FwList[i].IsNewerThan(this.latestCc16FwFileVersion))
                {
                    this.latestCc16FwFileVersion = this.cc16FwList[i];
                }
            }


            // These four search firmwareDirectory rather than appDir and store their results in
            // firmwareVersions, keyed by device type.
            this.FindFirmware(EX4ML, "ex4ml_v*.bin");

            this.FindFirmware(EX8ML, "ex8ml_v*.bin");

            this.FindFirmware(EXUH, "exuh_v*.bin");

            this.FindFirmware(MSA12X, "MSA12X*.bin");
        }

        /// <summary>
        /// Finds firmware of the given type and updates the dictionary with the version list.
        /// </summary>
        /// <param name="deviceType"> Kind of device to find firmware for.</param>
        /// <param name="searchPattern"> File search pattern.</param>
        private void FindFirmware(string deviceType, string searchPattern)
        {
            // An empty list is added for the key before searching, so a device type with no
            // matching files still gets an entry.
            this.firmwareVersions.Add(deviceType, new List<FileVersion>());
            foreach (FileInfo file in this.firmwareDirectory.GetFiles(searchPattern))
            {
                FileVersion fileVersion = FileVersion.Parse(file.Name);
                // Only EX4ML, EX8ML and EXUH get the engineering-version remap; MSA12X versions
                // are kept exactly as parsed.
                if (deviceType.Equals(EX4ML) || deviceType.Equals(EX8ML) || deviceType.Equals(EXUH))
                {
                    if (IsEngineeringVersion(fileVersion))
                    {
                        fileVersion = new FileVersion(0, fileVersion.Version.Major, fileVersion.Version.Minor);
                    }
                }
                this.firmwareVersions[deviceType].Add(fileVersion);
            }
        }

        /// <summary>
        /// Ticking DHCP unticks Static and tints the DHCP box green at alpha 100; unticking it
        /// clears the tint. Either way the batch grid and button states are reloaded.
        /// SelectDhcpDevices gets false here and true from the Static handler.
        /// </summary>
        private void DHCP_CheckedChanged(object sender, EventArgs e)
        {
            if (this.batchDHCPbox.Checked)
            {
                this.SelectDhcpDevices(false);
                // If Static was ticked, this fires its CheckedChanged handler. That handler takes
                // its else branch, clears its tint, and reloads the grid and buttons once before
                // this handler continues.
                this.batchStaticbox.Checked = false;
                this.batchDHCPbox.BackColor = Color.FromArgb(100, Color.Green);
            }
            else
            {
                this.batchDHCPbox.BackColor = Color.Transparent;
            }
            this.ReloadBatchGrid();
            this.SetButtonEnables();
        }

        private void Static_CheckedChanged(object sender, EventArgs e)
        {
            if (this.batchStaticbox.Checked)
            {
                this.SelectDhcpDevices(true);
                // Mirror of the DHCP handler: unticking DHCP runs its handler's else branch before
                // this handler finishes.
                this.batchDHCPbox.Checked = false;
                this.batchStaticbox.BackColor = Color.FromArgb(100, Color.Green);
            }
            else
            {
                this.batchStaticbox.BackColor = Color.Transparent;
            }
            this.ReloadBatchGrid();
            this.SetButtonEnables();
        }

        /// <summary>
        /// Checks an IP edited in batch grid column 3. Text that fails ValidateIP turns the cell
        /// red and stops. A valid IP is tinted outOfProjectColor when it falls outside projectMask
        /// and projectPrefix, and reset otherwise; duplicate addresses are then flagged.
        /// </summary>
        private void BatchGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 3)
            {
                return;
            }
            // Edits to the header row arrive with a negative RowIndex and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            string newIp = batchGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            if (!ValidateIP(newIp))
            {
                batchGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.Red;
                return;
            }
            // Color.Empty clears the cell's own back color, so it falls back to the grid's default
            // style.
            Color normalColor = Color.Empty;
            if (!GatewayManager.Instance.InSubnetRange(projectMask, projectPrefix, newIp))
            {
                batchGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = outOfProjectColor;
            }
            else
            {
                batchGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = normalColor;
            }
            // Runs only for IPs that passed ValidateIP, and after the subnet tint is set.
            FlagDuplicateAddresses(newIp);
        }
    }
}
