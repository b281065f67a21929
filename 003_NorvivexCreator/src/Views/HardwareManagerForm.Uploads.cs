/*
 * Pushes network settings, proxy settings, serial settings and firmware to devices listed in
 * dataGridView1, where each checked row maps through its ColRowIndex cell to an entry in nodeList.
 * For network changes, ReloadBatchGrid builds a preview in batchGrid and gives seeded addresses to
 * devices with none in the project subnet. UploadNetworkInfo then reads those previewed addresses
 * back by matching column 2, so an upload uses whatever the preview last held. DoFirmwareUpdates
 * splits devices into threaded updates, which share the numCallbacksPending countdown, and legacy
 * updates, which run through a helper thread handed back to the UI thread. Both flows end by
 * redrawing or removing grid rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;

using Newtonsoft.Json;
using Serilog;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;

using Norvivex.Creator.Net;
using System.Web;
using Norvivex.Creator.Util;

namespace Norvivex.Creator.Views
{
    public partial class HardwareManagerForm : System.Windows.Forms.Form, IAsyncIPUpdateTask
    {
        /// <summary>
        /// Rebuilds the batch preview grid from the checked rows of dataGridView1, giving each one
        /// a proposed address, the project gateway and mask, and for some device kinds a
        /// DHCP/static choice. Colors set here are read back by UploadNetworkInfo: a proposed
        /// address outside the project subnet gets outOfProjectColor, which there becomes a yes/no
        /// prompt before any upload.
        /// </summary>
        private void ReloadBatchGrid()
        {
            // With no selection there is nothing to preview, so the batch box is hidden and the
            // method returns before the grid is cleared; the old preview rows stay in batchGrid.
            if (GetSelectedRow() == -1)
            {
                batchGroupBox.Visible = false;
                return;
            }

            // The preview rows and the duplicate-address list are both cleared before any row is
            // added, so batchRow below starts at 0 and lines up with the new rows.
            batchGrid.Rows.Clear();
            BatchUpdateDuplicateAddresses.Clear();

            List<int> addrIndexes = new List<int>();
            var addrIndexesRow = new int[dataGridView1.RowCount];

            /// Ignore masking of IPs for 24, 16, 8 subnets
            bool ignoreMasking = false;
            // When the project mask and the mask in the first row's column 5 are both 24, 16 or 8
            // bits, every row gets an address index without the subnet check. Checked rows then
            // have their address rebuilt from that index inside the project prefix. Only the first
            // row's mask is compared, not each row's.
            if (projectMask == 24 || projectMask == 16 || projectMask == 8)
            {
                var firstDeviceIP = dataGridView1.Rows[0].Cells[5].Value.ToString();
                int deviceDefinedMask = GatewayManager.Instance.GetMaskFromAddress(firstDeviceIP);
                if (deviceDefinedMask == 24 || deviceDefinedMask == 16 || deviceDefinedMask == 8)
                {
                    ignoreMasking = true;
                }
            }

            // First pass over all rows, checked or not: each row gets an address index within the
            // project network, or 0 when it is outside the subnet. Positive indices go into
            // addrIndexes, so seeded addresses below never reuse an index held by any listed
            // device, selected or not.
            for (int i = 0; i < dataGridView1.RowCount; ++i)
            {
                var deviceCurrentAddress = dataGridView1.Rows[i].Cells[2].Value.ToString();
                int thisAddrIndex = 0;

                if (ignoreMasking || GatewayManager.Instance.InSubnetRange(IDEForm.Instance.ProjectGatewayMask, projectPrefix, deviceCurrentAddress))
                {
                    thisAddrIndex = GatewayManager.Instance.GetAddressIndex(projectMask, deviceCurrentAddress);
                }

                // An index of 0 or less means no usable address. Such a row still gets a slot in
                // addrIndexesRow, which keeps that array aligned with the grid row numbers.
                if (thisAddrIndex > 0)
                {
                    addrIndexes.Add(thisAddrIndex);
                }
                addrIndexesRow[i] = thisAddrIndex;
            }

            // The rows counted here are those without a positive index. If there is at least one,
            // the seed address becomes the starting index and the seed controls are shown so the
            // user can change it. Otherwise nextAddrIndex stays 0 and is not used.
            var countZeroes = (dataGridView1.RowCount - addrIndexes.Count);
            var seedAddressed = countZeroes > 0;
            var nextAddrIndex = 0;

            if (seedAddressed)
            {
                var tempAddress = seedAddress;
                nextAddrIndex = GatewayManager.Instance.GetAddressIndex(projectMask, tempAddress);
            }

            seedOctet1.Visible = seedAddressed;
            seedOctet2.Visible = seedAddressed;
            seedOctet3.Visible = seedAddressed;
            seedOctet4.Visible = seedAddressed;
            seedIPLabel.Visible = seedAddressed;
            seedSep1.Visible = seedAddressed;
            seedSep2.Visible = seedAddressed;
            seedSep3.Visible = seedAddressed;

            int batchRow = 0;

            //Create a row in the batch grid for each row in dataGridView1 which is selected
            for (int row = 0; row < dataGridView1.RowCount; ++row)
            {
                DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)dataGridView1.Rows[row].Cells[0];
                if (cell.Value == cell.TrueValue)
                {
                    int nodeIndex = (int)dataGridView1.Rows[row].Cells[ColRowIndex].Value;
                    AbstractNode node = nodeList[nodeIndex];

                    // The Set all boxes override every row: if either one is checked, doDhcp
                    // follows batchDHCPbox. With neither checked, a NetworkNode keeps its current
                    // DHCP setting and any other node counts as static.
                    bool doDhcp = false;
                    if (batchDHCPbox.Checked || batchStaticbox.Checked)
                    {
                        doDhcp = batchDHCPbox.Checked;
                    }
                    else
                    {
                        doDhcp = (node as NetworkNode) != null && (node as NetworkNode).NetworkType == NetworkTypeType.DHCP;
                    }

                    //Check if we're changing between Static and DHCP
                    bool wasDhcpChanged = false;

                    // wasDhcpChanged only turns the preview cell pink; nothing else in this method
                    // depends on it.
                    if (node as NetworkNode != null)
                    {
                        if (doDhcp && (node as NetworkNode).NetworkType != NetworkTypeType.DHCP)
                        {
                            wasDhcpChanged = true;
                        }
                        else if (!doDhcp && (node as NetworkNode).NetworkType == NetworkTypeType.DHCP)
                        {
                            wasDhcpChanged = true;
                        }
                    }
                    //else it's not a NetworkNode, so we're not changing types

                    var mac = dataGridView1.Rows[row].Cells[2].Value.ToString();

                    var oldGateway = GetNullableColumnString(row, 7);
                    var oldMask = dataGridView1.Rows[row].Cells[5].Value.ToString();
                    var deviceOldIP = dataGridView1.Rows[row].Cells[3].Value.ToString();
                    var deviceType = dataGridView1.Rows[row].Cells[1].Value.ToString();

                    // The proposed address starts as this row's column 2 value and is replaced
                    // only in the two cases below. A row that already has a positive index, with
                    // masking not ignored, keeps that value.
                    string deviceNewIP = mac;

                    // Seeded assignment walks forward from the seed index, skipping any index
                    // already held, and post-increments so the next unaddressed row starts past
                    // this one. Example: seed index 10 and held indices {10, 11, 13} give the
                    // first unaddressed row index 12 and the next one 14. Indices handed out here
                    // are not added to addrIndexes, but nextAddrIndex only grows, so they cannot
                    // repeat.
                    if (seedAddressed && addrIndexesRow[row] == 0)
                    {
                        while (addrIndexes.Contains(nextAddrIndex))
                        {
                            nextAddrIndex++;
                        }
                        deviceNewIP = GatewayManager.Instance.GetIPAddressFromAddressIndex(projectMask, projectPrefix, nextAddrIndex++);
                    }
                    else if (ignoreMasking)
                    {
                        // With masking ignored, a row that already had an index gets its address
                        // rebuilt from that index under the project prefix.
                        deviceNewIP = GatewayManager.Instance.GetIPAddressFromAddressIndex(projectMask, projectPrefix, addrIndexesRow[row]);
                    }


                    // Checked rows are added in the order they are met, so batchRow indexes the
                    // row just added. Columns: 0 type, 1 old address (main grid column 3), 2 the
                    // column 2 value that UploadNetworkInfo uses as the match key, 3 proposed
                    // address, 4 gateway, 5 mask, 6 DHCP/static, 7 node index.
                    batchGrid.Rows.Add();
                    batchGrid.Rows[batchRow].Cells[0].Value = deviceType;
                    batchGrid.Rows[batchRow].Cells[1].Value = deviceOldIP;
                    batchGrid.Rows[batchRow].Cells[2].Value = mac;
                    batchGrid.Rows[batchRow].Cells[3].Value = deviceNewIP;
                    batchGrid.Rows[batchRow].Cells[4].Value = projectGateway;
                    batchGrid.Rows[batchRow].Cells[5].Value = projectMaskAddress;

                    // Only Gonzo nodes and Redline or Inferno ESP nodes show a DHCP/static value;
                    // for all other nodes the cell is left empty.
                    if (node is Gonzo ||
                        (node is ESP && ((node as ESP).IsRedline() || (node as ESP).IsInferno())))
                    {
                        batchGrid.Rows[batchRow].Cells[6].Value = doDhcp ? DHCP : STATIC;
                        batchGrid.Rows[batchRow].Cells[6].Style.BackColor = wasDhcpChanged ? Color.Pink : Color.White;
                    }
                    else
                    {
                        batchGrid.Rows[batchRow].Cells[6].Value = string.Empty;
                    }

                    batchGrid.Rows[batchRow].Cells[7].Value = nodeIndex;

                    // The subnet test runs on the proposed address, so seeded and rebuilt
                    // addresses are checked too. This color is what triggers the out-of-subnet
                    // prompt in UploadNetworkInfo.
                    if (!GatewayManager.Instance.InSubnetRange(IDEForm.Instance.ProjectGatewayMask, projectPrefix, deviceNewIP))
                    {
                        batchGrid.Rows[batchRow].Cells[3].Style.BackColor = outOfProjectColor;
                    }
                    batchRow++;
                }
            }
            this.Refresh();
        }
        #region Warning
        /// <summary>
        /// Passed to each device as warnAlertCallback. When the address was changed, abort is set
        /// from the firmware check, so older firmware can stop the upload. Otherwise only a warning
        /// is shown, and abort keeps the value the caller passed in.
        /// </summary>
        private static void WarnAbortGatewayMask(bool ipModified, string minFwVersion, string firmVersion, ref bool abort)
        {
            if (ipModified)
            {
                abort = AbortIfFwNotSupportingMaskGateway(minFwVersion, firmVersion);
            }
            else
            {
                WarnAboutFwNotSupportingMaskGateway(minFwVersion, firmVersion);
            }
        }

        #endregion
        /// <summary>
        /// Lazily yields the current IPAddress of every listed node, skipping rows whose node index
        /// is past the end of nodeList or whose node is null. UploadNetworkInfo copies the result
        /// to an array before changing anything, so its duplicate check compares against the
        /// addresses as they were before the upload.
        /// </summary>
        private System.Collections.Generic.IEnumerable<string> GetLiveIPAddressList()
        {
            for (int row = 0; row < dataGridView1.Rows.Count; ++row)
            {
                int nodeIndex = (int)dataGridView1.Rows[row].Cells[ColRowIndex].Value;

                if (nodeIndex < nodeList.Length)
                {
                    var node = nodeList[nodeIndex];
                    if (node != null)
                    {
                        yield return node.IPAddress;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the new address, mask, gateway and network type to checked devices. This covers
        /// either one selected row or, in batch mode, every checked row using the addresses
        /// previewed in batchGrid. Devices that accept the change are removed from the grid, the
        /// others are redrawn from their node, and the grid is reloaded afterwards. With
        /// showMessages false, the closing notice is skipped and the reboot prompt counts as
        /// answered Yes.
        /// </summary>
        private void UploadNetworkInfo(bool showMessages = true)
        {
            int selectedRow = GetSelectedRow();

            // With oneSelectionConstraint, any negative row stops here. Without it only -1 does,
            // so any other negative value from GetSelectedRow falls through to the batch branch
            // below.
            if (oneSelectionConstraint)
            {
                if (selectedRow < 0)
                    return;
            }
            else
            {
                if (selectedRow == -1)
                    return;
            }

            // i and e are inclusive bounds on the rows visited. They default to the whole grid and
            // shrink to the selected row only for a single, non-batch update.
            int i = 0;
            int e = dataGridView1.Rows.Count - 1;
            bool batchProcessing = false;
            bool silentRebootMode = false;
            List<int> removeList = new List<int>();

            if (selectedRow >= 0)
            {
                // A visible batch box means ReloadBatchGrid found a selection. The whole grid is
                // then walked and each checked row takes its address from batchGrid; batch mode
                // also turns on silent reboot for the reboot messages at the end.
                if (batchGroupBox.Visible) // if batch selected and 1or more rows available
                {
                    batchProcessing = true;
                    silentRebootMode = true;
                }
                else
                {
                    i = selectedRow;
                    e = selectedRow;
                }
            }
            else // no grid rows selected - assume batch
            {
                batchProcessing = true;
                silentRebootMode = true;
            }

            //Only batch update requires these checks
            if (batchProcessing)
            {
                // Both checks read the colors of column 3 in the batch grid. Any red cell blocks
                // the whole batch. Cells in outOfProjectColor, set by ReloadBatchGrid, only ask
                // for confirmation, and No cancels before any device is touched.
                if (batchGrid.Rows.OfType<DataGridViewRow>().Where(row => row.Cells[3].Style.BackColor == Color.Red).Count() > 0)
                {
                    MessageBox.Show("Batch update contains invalid or duplicate IP addresses.  Please correct these before updating.", "Invalid IP addresses", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (batchGrid.Rows.OfType<DataGridViewRow>().Where(row => row.Cells[3].Style.BackColor == outOfProjectColor).Count() > 0)
                {
                    var result = MessageBox.Show("Batch update contains one or more addresses that are not in the project subnet.  Do you wish to continue and place these devices outside of the project network?",
                        "Devices outside project subnet",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation);
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                }
            }

            bool deviceLocked = false;
            // This local list, not the form's devicesToReboot field, collects the devices queued
            // for reboot during this upload and drives the reboot prompt at the end.
            var devicesToReboot = new System.Collections.Generic.List<AbstractNode>();
            var liveIPAddresses = GetLiveIPAddressList().ToArray();

            for (int row = i; row <= e; ++row)
            {
                var cell = (DataGridViewCheckBoxCell)dataGridView1.Rows[row].Cells[0];
                if (cell.Value == cell.TrueValue)
                {
                    int nodeIndex = (int)dataGridView1.Rows[row].Cells[ColRowIndex].Value;

                    // Only VersionedNetworkDevice nodes are updated; other checked rows are passed
                    // over without notice.
                    if (nodeList[nodeIndex] as VersionedNetworkDevice != null)
                    {
                        var selectedDevice = (VersionedNetworkDevice)nodeList[nodeIndex];

                        string ipaddr = string.Empty;

                        bool netTypeSelected = false;
                        var newNetworkType = NetworkTypeType.DHCP;
                        // In batch mode the address comes from the batchGrid row whose column 2
                        // matches this row's column 2. The first match wins, and if nothing
                        // matches, ipaddr stays empty.
                        if (batchProcessing)
                        {
                            var mac = dataGridView1.Rows[row].Cells[2].Value.ToString();
                            bool foundMac = false;
                            for (int k = 0; k < batchGrid.RowCount; ++k)
                            {
                                if (batchGrid.Rows[k].Cells[2].Value.ToString().Equals(mac))
                                {
                                    ipaddr = batchGrid.Rows[k].Cells[3].Value.ToString();
                                    foundMac = true;
                                    break;
                                }
                            }

                            // If Set all to DHCP or Set all to Static, then overwrite the setting of the present row.
                            if (batchDHCPbox.Checked || batchStaticbox.Checked)
                            {
                                // netTypeSelected records that the type came from a Set all box
                                // and is passed on in the upload parameters.
                                netTypeSelected = true;
                                newNetworkType = batchDHCPbox.Checked ? NetworkTypeType.DHCP : NetworkTypeType.Fixed_IP;
                            }
                            else
                            {
                                // Without a Set all box, any row found in the preview is made
                                // static, whatever the preview's DHCP column showed. Only rows
                                // missing from the preview follow DHCPButton.
                                if (foundMac)
                                {
                                    newNetworkType = NetworkTypeType.Fixed_IP;
                                }
                                else
                                {
                                    newNetworkType = DHCPButton.Checked ? NetworkTypeType.DHCP : NetworkTypeType.Fixed_IP;
                                }
                            }
                        }
                        else //Not Batch
                        {
                            // For a single row, the type follows DHCPButton and the address comes
                            // from newIp after VerifyIpAddress. A failed check returns from the
                            // whole method, which also skips the reload and button update at the
                            // end.
                            newNetworkType = DHCPButton.Checked ? NetworkTypeType.DHCP : NetworkTypeType.Fixed_IP;
                            if (!VerifyIpAddress())
                            {
                                return;
                            }

                            ipaddr = newIp;
                        }

                        // Mask and gateway count as modified when the project values differ from
                        // those in columns 5 and 7 of this row. These flags gate the duplicate
                        // check and are passed on to the device.
                        var deviceCurrentMask = dataGridView1.Rows[row].Cells[5].Value.ToString();
                        var deviceCurrentGateway = GetNullableColumnString(row, 7);

                        var deviceMaskFromApi = GatewayManager.Instance.GetMaskFromAddress(deviceCurrentMask);
                        var maskModified = !(projectMask == deviceMaskFromApi);
                        // If the gateway cell string is null, Equals returns false, so the gateway
                        // counts as modified.
                        var gatewayModified = !projectGateway.Equals(deviceCurrentGateway);

                        var rowsAffected = false;
                        
                        var originalNetloc = nodeList[nodeIndex] as VersionedNetworkDevice;
                        // oldNettype is the device's current setting, read from UsesDHCP. The
                        // duplicate check below applies only when a row is selected and the device
                        // stays static with its mask and gateway unchanged. In that case an
                        // address already held by any listed device is refused, the row gets no
                        // update, and the loop moves on to the next row.
                        var oldNettype = (originalNetloc.UsesDHCP ? NetworkTypeType.DHCP : NetworkTypeType.Fixed_IP);

                        // Check for duplicate IP address
                        if (originalNetloc != null &&
                            selectedRow >= 0 &&
                            newNetworkType != NetworkTypeType.DHCP &&
                            newNetworkType == oldNettype &&
                            liveIPAddresses.Contains(ipaddr) &&
                            !gatewayModified &&
                            !maskModified)
                        {
                            // i == e holds for a single-row update, or for a batch over a one-row
                            // grid. In that case re-entering the device's own address is reported
                            // as unedited rather than as a duplicate, and continue skips the
                            // duplicate error.
                            if (i == e) // only one row selected
                            {
                                int selectedRow2 = (int)dataGridView1.Rows[i].Cells[ColRowIndex].Value;

                                if ((originalNetloc.IPAddress == ipaddr) && (newNetworkType != NetworkTypeType.DHCP))
                                {
                                    MessageBox.Show(string.Format("The IP Address for the selected device ({0}) has not been edited.", ipaddr), "IP Address Unchanged", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    continue;
                                }
                            }
                            MessageBox.Show(string.Format("The IP Address ({0}) is already used on the network.  Please provide a unique IP address.", ipaddr), "IP Address Duplicate", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (nodeList[nodeIndex] as Ccxd != null)
                        {
                            // Ccxd devices do not go through UploadNetworkInfo. After the user
                            // confirms the reboot, the settings are sent in one call by scan id
                            // and the device is rebooted directly. A device with no entry in
                            // ccxdScanIdentification, a Cancel, or a nonzero result from
                            // CCxD_SetNetworkCfg leaves the row unchanged and shows no message.
                            uint id = 0;
                            string args = string.Empty;
                            uint timeout = 5000;

                            var warn = "This change will cause the device to re-boot.";
                            var result = System.Windows.Forms.MessageBox.Show(IDEForm.Instance, warn, "Confirm Update and Reboot", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            if (result == DialogResult.OK)
                            {
                                if (ccxdScanIdentification.Count > 0 && ccxdScanIdentification.ContainsKey(selectedDevice.NodeID))
                                {
                                    id = ccxdScanIdentification[selectedDevice.NodeID];

                                    // args is four fields joined by '|': type, address, mask,
                                    // gateway, with '*' in the last three for DHCP. Example: a
                                    // static change to address A with mask M and gateway G gives
                                    // static|A|M|G, and a DHCP change gives DHCP|*|*|*. The mask
                                    // sent is the row's current mask, not the project mask.
                                    args += (newNetworkType == NetworkTypeType.DHCP ? "DHCP" : "static");
                                    args += "|";
                                    args += (newNetworkType == NetworkTypeType.DHCP ? "*" : ipaddr);
                                    args += "|";
                                    args += (newNetworkType == NetworkTypeType.DHCP ? "*" : deviceCurrentMask);
                                    args += "|";
                                    args += (newNetworkType == NetworkTypeType.DHCP ? "*" : projectGateway);
                                    int ret = CCxD_SetNetworkCfg(id, args, timeout);
                                    // Only a successful reboot call removes the row; if the reboot
                                    // call fails, the row is redrawn from the device's node
                                    // instead.
                                    if (ret == 0)
                                    {
                                        int reboot = CCxD_RebootDevice(id);
                                        if (reboot == 0)
                                        {
                                            removeList.Add(row);
                                            System.Console.WriteLine("Rebooting " + selectedDevice.LabelString + ", remove from list");
                                        }
                                        else
                                        {
                                            PopulateRow(row, selectedDevice);
                                            System.Console.WriteLine("Not rebooting " + selectedDevice.LabelString + ", preserve in list");
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // This method will force a log entry if callbacks don't indicate rebooting
                            var parms = new VersionedNetworkDevice.UploadNetworkInfoParams()
                            {
                                batchProcessing = batchProcessing,
                                gatewayModified = gatewayModified,
                                maskModified = maskModified,
                                netTypeSelected = netTypeSelected,
                                newDeviceIp = ipaddr,
                                newNetworkType = newNetworkType,
                                projectGateway = projectGateway,
                                projectMaskAddress = projectMaskAddress,
                                silentRebootMode = silentRebootMode,
                                usingFrontPanelEthernet = frontPanelEthernet.Checked,
                                warnAlertCallback = WarnAbortGatewayMask,
                            };

                            // The device applies the change itself, with warnAlertCallback to warn
                            // about or stop on older firmware. devicesToReboot is handed over and
                            // is the only source for the reboot prompt at the end. A true result
                            // logs the new address and mask and marks the row for removal; false
                            // redraws the row.
                            if (selectedDevice.UploadNetworkInfo(parms, devicesToReboot, ref rowsAffected))
                            {
                                if (deviceLocked)
                                {
                                    AppendLog(selectedDevice, ipaddr, projectGateway, projectMaskAddress);
                                }
                                else
                                {
                                    AppendLog(selectedDevice, ipaddr, projectMaskAddress);
                                }
                                
                                removeList.Add(row);
                                System.Console.WriteLine("Rebooting " + selectedDevice.LabelString + ", remove from list");
                            }
                            else
                            {
                                PopulateRow(row, selectedDevice);
                                System.Console.WriteLine("Not rebooting " + selectedDevice.LabelString + ", preserve in list");
                            }
                        }
                    }
                }
            }

            // removeList is filled in ascending row order, so removing from its last entry
            // backwards keeps the earlier row numbers valid. Example: removals for rows 2 and 5
            // run 5 then 2; in the other order, removing row 2 first would shift the old row 5 to
            // 4.
            var rowsToRemove = removeList.ToArray();
            for (var counter = 1; counter <= rowsToRemove.Length; counter++)
            {
                RemoveItem(rowsToRemove[rowsToRemove.Length - counter]);
            }

            // The grid is reloaded only after all removals, and the reboot prompt below comes
            // after the reload.
            LoadNetworkInfo();

            UpdateButtonState();

            // Only batch mode ends with a message. If any device was queued, a reboot prompt
            // appears, and on Yes each VersionedNetworkDevice among them gets a reboot message
            // with silentRebootMode; otherwise a plain completion notice is shown. With
            // showMessages false, the reboot goes ahead without asking and no notice is shown.
            if (batchProcessing)
            {
                if (devicesToReboot != null && devicesToReboot.Count > 0)
                {
                    var tempDialogResult = showMessages ? MessageBox.Show(this, "Batch Updates are now complete. Reboot Devices Now?", "Update Complete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) : DialogResult.Yes;
                    if (tempDialogResult == DialogResult.Yes)
                    {
                        foreach (var d in devicesToReboot.OfType<VersionedNetworkDevice>())
                        {
                            IDEForm.Instance.SendRebootMsg(d, -1, silentRebootMode);
                        }
                    }
                }
                else if (showMessages)
                {
                    MessageBox.Show(this, "Batch Updates are now complete.", "Update Complete", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Sends proxy server settings to every checked ESP row whose TypeNumber is nonzero. The
        /// selected row only decides whether anything runs, since the loop always covers the whole
        /// grid. Other node types are skipped without notice.
        /// </summary>
        private void UploadProxyDNSInfo()
        {
            int selectedRow = GetSelectedRow();
            if (oneSelectionConstraint)
            {
                if (selectedRow < 0)
                    return;
            }
            else
            {
                if (selectedRow == -1)
                    return;
            }

            // Initialize the Start Row and End Row Indices
            int i = 0;
            int e = dataGridView1.Rows.Count - 1;

            // Send to All Selected
            for (int row = i; row <= e; ++row)
            {
                DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)dataGridView1.Rows[row].Cells[0];
                if (cell.Value == cell.TrueValue)
                {
                    int nodeIndex = (int)dataGridView1.Rows[row].Cells[ColRowIndex].Value;
                    ESP selectedDevice = (nodeList[nodeIndex] as ESP);
                    if (selectedDevice != null && selectedDevice.TypeNumber != 0)
                    {
                        selectedDevice.SendProxyServerSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Uploads serial settings for the selected row only, whether or not that row is checked.
        /// The node is cast with as, so a node that is not a FlexibleNetworkTypeNode is passed to
        /// portOrMode.UploadSerialInfo as null.
        /// </summary>
        private void UploadSerialInfo()
        {
            int selectedRow = GetSelectedRow();
            if (selectedRow < 0)
                return;

            int nodeIndex = (int)dataGridView1.Rows[selectedRow].Cells[ColRowIndex].Value;

            FlexibleNetworkTypeNode selectedDevice = (nodeList[nodeIndex] as FlexibleNetworkTypeNode);
            portOrMode.UploadSerialInfo(selectedDevice);

            UpdateButtonState();
        }

        /// <summary>
        /// Yields the node index of each checked row, kept only when that index is within nodeList
        /// (rows dropped after an update leave later rows with indices past the grid's row count).
        /// </summary>
        private IEnumerable<int> GetSelectedIndices()
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)row.Cells[0];

                if (cell.Value == cell.TrueValue)
                {
                    int nodeIndex = (int)row.Cells[ColRowIndex].Value;

                    if (0 <= nodeIndex && nodeList.Length > nodeIndex)
                    {
                        yield return nodeIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Counts the number of selected nodes
        /// </summary>
        /// <returns>number of selected nodes</returns>
        private int GetFirmwareUpdateSelectedNodeCount()
        {
            // Enumerates the whole grid on every call; checked rows whose node index is out of
            // range are not counted.
            return GetSelectedIndices().Count();
        }

        /// <summary>
        /// Builds the firmware file name from a device type description and the chosen version. It
        /// returns null when the description matches no DeviceTypes value, when a BMW-only update
        /// targets a type other than MSA12X, or when the type has no file prefix. Example: prefix
        /// P, version 2.0 and extension E give P_2.0E; the extension is appended directly, so any
        /// dot must be part of it.
        /// </summary>
        private static string ComputeUploadVersion(bool doBmwOnly, string deviceType, string targetVersion)
        {
            Net.Define.DeviceTypes whichDevice;
            if (!EnumHelper<Net.Define.DeviceTypes>.FromDescription(deviceType, out whichDevice))
            {
                return null;
            }

            if (doBmwOnly && (Net.Define.DeviceTypes.MSA12X != whichDevice))
            {
                return null;
            }

            string deviceFilePrefix;
            if (!FirmwareFilePrefixAttribute.Get(whichDevice, out deviceFilePrefix))
            {
                return null;
            }

            string fileExt = FirmwareFileExtensionAttribute.Get(whichDevice);
            return string.Format("{0}_{1}{2}", deviceFilePrefix, targetVersion, fileExt);
        }

        /// <summary>
        /// Copies the list inside the lock, so callers enumerate a fixed array while the original
        /// may keep changing under the same lock.
        /// </summary>
        private IEnumerable<AbstractNode> DupeOfSuccessfulDevices()
        {
            lock (_successfulDevicesLock)
            {
                return _successfulDevices.ToArray();
            }
        }

        /// <summary>
        /// Checks whether a firmware upload can start. It returns false for a null device, or while
        /// IDEForm is online or the matching forced test error is active. A missing firmware file
        /// is shown to the user and then thrown as an exception rather than returned as false. On
        /// success it only sets the progress title, and only when a progress window is given.
        /// </summary>
        private bool InitializeUpload(NetworkDevice dsp, string fwPath, ProgressBarWindow progressBar)
        {
            if (null == dsp)
            {
                return false;
            }

            if (IDEForm.Instance.IsOnline || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.IsOnline))
            {
                return false;
            }

            if (!File.Exists(fwPath) || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.FileMissing2))
            {
                ErrorMessageFactory.Instance.ShowMessage(
                    IDEForm.Instance,
                    "FWFileLoadError",
                    "ControlSpace Designer",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.None,
                    false,
                    dsp.LabelString);
                throw new Exception("Error locating firmware file");
            }

            string progressTitle = "Updating Firmware for " + dsp.GetDeviceTypeString() + ".";
            if (null != progressBar)
            {
                progressBar.SetTitle(progressTitle);
            }

            return true;
        }

        /// <summary>
        /// Starts firmware updates for the devices selected in the given group, one per grid row,
        /// and returns how many completions the caller should wait for. Threaded devices share one
        /// countdown in numCallbacksPending and report through callback; each legacy device reports
        /// through legacyCallback. Example: two legacy starts plus at least one threaded start
        /// return 3. The UI is disabled first, and TryFinalizeFirmwareUpdates runs in finally even
        /// if a step throws.
        /// </summary>
        private int DoFirmwareUpdates(UpdateGroup updateGroup, FirmwareUpdatesDone callback, LegacyUpdateDoneDelegate legacyCallback)
        {
            /// Returns number of legacy updates started, so UI knows whether to wait for callback or not

            int legacyCount = 0;
            bool haveThreaded = false;

            // The reboot list and the pending count are reset before any update starts, so values
            // from an earlier run cannot carry into this one.
            this.devicesToReboot = new List<AbstractNode>();
            Interlocked.Exchange(ref this.numCallbacksPending, 0);

            // _selectedDevices is a snapshot of every selected device regardless of group, taken
            // before the UI is locked for the update.
            _selectedDevices = GetSelectedDevices().Select(x => x.Device).ToArray();
            ToggleUIForFirmwareUpdate(false);
            try
            {
                IDictionary<int, NetworkDevice> selectedDevices = GetSelectedDevices(updateGroup);

                // IDEForm is told when any selected device is a PowerShareX Gonzo; this method
                // sets the flag but never clears it.
                if (selectedDevices.Values.Any(x => (x is Gonzo) && ((Gonzo)x).IsPowerShareX))
                {
                    IDEForm.Instance.IsUpdatingFwForPsx = true;
                }

                // A BMW-only run with at least one device shows a progress window, creating it
                // first if none exists; the short sleep follows the show call, before the value
                // and label are set. Any other run closes and drops an open window.
                if (UpdateGroup.BMWOnly == updateGroup && selectedDevices.Count > 0)
                {
                    if (null == this.progressBarWindow)
                    {
                        this.progressBarWindow = new ProgressBarWindow();
                        this.progressBarWindow.CanClose = false;
                        this.progressBarWindow.SetTitle("Firmware File Upload");
                        this.progressBarWindow.ShowDialog(this, true);
                        Thread.Sleep(100);
                    }
                    
                    if (null != this.progressBarWindow)
                    {
                        this.progressBarWindow.SetValue(0);
                        this.progressBarWindow.SetLabel("Sending Firmware File");
                    }
                }
                else
                {
                    if ((null != this.progressBarWindow) && (!this.progressBarWindow.IsDisposed))
                    {
                        this.progressBarWindow.CanClose = true;
                        this.progressBarWindow.DoClose();
                        this.progressBarWindow = null;
                    }
                }

                var threadedDeviceCount = selectedDevices.Values.Where(x => x.ThreadedUpdateEnabled).Count();
                int threadedStarted = 0;


                
                // With no threaded devices, the callback runs at once with the current results,
                // and legacyCount is raised so the return value is at least 1. Otherwise
                // numCallbacksPending is set to the number of threaded devices, including any that
                // are skipped below; the correction after the loop accounts for those.
                if (0 >= threadedDeviceCount)
                {
                    // Our threaded update count is zero, but we really don't know what the UI wants, so
                    // we can't be sure we should close yet.  Call the method so that it gets closed if we have to start threads.

                    callback(GetUpdateResults());
                    ++legacyCount; // cause this to wait for update callback
                }
                else
                {
                    // We have this many callbacks pending
                    Interlocked.Exchange(ref this.numCallbacksPending, threadedDeviceCount);
                }

                // Updating a bunch of devices
                NorvivexEndpoint.ResetFirmwareUpdateDelay();

                foreach (KeyValuePair<int, NetworkDevice> keyValue in selectedDevices)
                {
                    int networkDeviceRow = keyValue.Key;
                    NetworkDevice networkDevice = keyValue.Value;

                    // Column 3 of the row serves as the device type description for the file name
                    // and for the Inferno and Redline checks. The device goes into fwAttemptList
                    // before any of those checks, so skipped devices are still in that list.
                    string networkDeviceIPAddress = (string)dataGridView1.Rows[networkDeviceRow].Cells[3].Value;

                    this.fwAttemptList.Add(networkDevice);

                    DataGridViewComboBoxCell cell = ((DataGridViewComboBoxCell)dataGridView1.Rows[networkDeviceRow].Cells[6]);
                    // Column 6 holds the chosen version; an empty string skips the device without
                    // changing its status.
                    string targetVersion = (string)cell.Value;

                    // if dropdown_box is empty - no FW version selected
                    if (targetVersion != string.Empty)
                    {
                        // A null or empty file name, from any of ComputeUploadVersion's
                        // rejections, also skips the device without notice.
                        string filename = ComputeUploadVersion(UpdateGroup.BMWOnly == updateGroup, networkDeviceIPAddress, targetVersion);

                        if (!string.IsNullOrEmpty(filename))
                        {
                            // For Inferno and Redline devices, the HW_VERSION file is read from
                            // the device over FTP. If it contains ADC_DAC_MANF=TI and the target
                            // version is older than the fixed minimum for that type, the row is
                            // marked Unsupported and the device is skipped. An empty or failed
                            // read lets the update go ahead.
                            if (IsInferno(networkDeviceIPAddress) || IsRedline(networkDeviceIPAddress))
                            {
                                int index = IsInferno(networkDeviceIPAddress) ? 3 : 1;
                                string contentsViaFTP = Utility.GetContentsViaFTP(@"ftp://" + networkDevice.IPAddress + @"/%2F/etc/HW_VERSION", index);

                                if (!string.IsNullOrEmpty(contentsViaFTP) && (contentsViaFTP.IndexOf("ADC_DAC_MANF=TI") >= 0))
                                {
                                    FileVersion unsupportedVersion = IsInferno(networkDeviceIPAddress) ? FileVersion.Parse(2.341.ToString()) : FileVersion.Parse(3.541.ToString());
                                    if (unsupportedVersion.CompareTo(FileVersion.Parse(targetVersion)) > 0)
                                    {
                                        this.UpdateRowStatus(networkDeviceRow, Unsupported, new Color?(outOfProjectColor), null);
                                        dataGridView1.Rows[networkDeviceRow].Cells[9].Tag = Unsupported;

                                        // Update Tag to 'Unsupported' if device is running MFG code.
                                        DataGridViewComboBoxCell cboBox = cell;
                                        // Only the stored-version entry at the position of
                                        // dataGridViewComboBox's selected item is replaced with
                                        // Unsupported. If that item is not in this cell's list,
                                        // IndexOf gives -1 and nothing changes.
                                        string[] storedVersions = cboBox.Tag as string[];
                                        int index1 = cboBox.Items.IndexOf(dataGridViewComboBox.SelectedItem.ToString());
                                        for (var i = 0; i < cboBox.Items.Count; i++)
                                        {
                                            if (i == index1)
                                            {
                                                storedVersions[i] = Unsupported;
                                            }
                                        }
                                        cboBox.Tag = storedVersions;
                                        continue;
                                    }
                                }
                            }

                            // The firmware file is looked up by its computed name in the
                            // application's startup folder.
                            string assemblyFile = Application.StartupPath + @"\" + filename;

                            // A missing file is reported, the row is marked failed, and the device
                            // is added to fwFailureList while that list is locked; no update
                            // starts for the device.
                            if (!File.Exists(assemblyFile) || FirmwareUpdateForcedError.IsErrorActive(FirmwareUpdateForcedError.Error.FileMissing))
                            {
                                string msg = "Firmware file was not found: <" + assemblyFile + ">";
                                MessageBox.Show(this, msg, "Firmware Upload", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                dataGridView1.Rows[networkDeviceRow].Cells[9].Style.BackColor = failedColor;
                                dataGridView1.Rows[networkDeviceRow].Cells[9].Value = FailedStatus;
                                lock (fwFailureList)
                                {
                                    fwFailureList.Add(networkDevice);
                                }
                            }
                            else
                            {
                                // When doing firmware updates, if(gonzo AND EQpresetversion is < requirement)
                                // then we need to force upgrade of EQ presets
                                Gonzo gonzo = networkDevice as Gonzo;
                                // A Gonzo whose EQ preset version is older than
                                // currentEqVersionNumber gets NeedsEQUpdate set before its update
                                // starts.
                                if (null != gonzo)
                                {
                                    FileVersion devicePresetVersion = FileVersion.Parse(gonzo.EQPresetVersion);
                                    if (this.currentEqVersionNumber.IsNewerThan(devicePresetVersion))
                                    {
                                        gonzo.NeedsEQUpdate = true;
                                    }
                                }

                                // A threaded update counts only if UpdateThreadedDeviceFirmware
                                // reports a start, while a legacy update counts as soon as
                                // StartLegacyUpdate is called.
                                if (networkDevice.ThreadedUpdateEnabled)
                                {
                                    if (UpdateThreadedDeviceFirmware(ThreadedUpdateSequencer.DefaultManager, networkDeviceRow, networkDevice, assemblyFile, updateGroup, targetVersion, callback))
                                    {
                                        haveThreaded = true;
                                        ++threadedStarted;
                                    }
                                }
                                else
                                {
                                    this.StartLegacyUpdate(ThreadedUpdateSequencer.DefaultManager, networkDeviceRow, networkDevice, assemblyFile, updateGroup, targetVersion, legacyCallback);
                                    ++legacyCount;
                                }
                            }
                        }
                    }
                }

                // Threaded devices skipped above (no version chosen, no file, unsupported) never
                // report; they are taken off the count so that the last started update (or this
                // line, when those have already ended) hands over the results.
                int notStarted = threadedDeviceCount - threadedStarted;
                // If threaded devices are present but none started, haveThreaded is false and no
                // callback is made here; the return value then counts legacy starts only.
                if (threadedDeviceCount > 0 && notStarted > 0
                    && Interlocked.Add(ref this.numCallbacksPending, -notStarted) <= 0 && haveThreaded)
                {
                    callback(GetUpdateResults());
                }
            }
            finally
            {
                // Runs whether or not the loop threw, with true for BMW-only runs.
                this.TryFinalizeFirmwareUpdates(UpdateGroup.BMWOnly == updateGroup ? true : false);
            }
            return legacyCount + (haveThreaded ? 1 : 0);
        }

        /// <summary>
        /// Entry point for the helper thread. The context arrives as object because Thread passes
        /// its start argument that way; a context of the wrong type returns at once, without
        /// ThreadEnded or the callback.
        /// </summary>
        private static void BackgroundLegacyUpdate(object context)
        {
            var sc = context as SelfUpdateContext;
            if (null == sc)
            {
                return;
            }
            sc.Self.DoBackgroundForegroundUpdate(sc.Context);
        }

        /// <summary>
        /// Runs one legacy update on the UI thread. When called from the helper thread, it posts
        /// itself with BeginInvoke and returns, so the helper thread ends while the update waits in
        /// the UI queue. The finally block tells the thread manager the helper is done and then
        /// calls the completion callback, even when UpdateDeviceFirmware throws.
        /// </summary>
        private void DoBackgroundForegroundUpdate(UpdateContext ctext)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<UpdateContext>(this.DoBackgroundForegroundUpdate), ctext);
                return;
            }
            try
            {
                UpdateDeviceFirmware(ctext.I, ctext.Nn, ctext.Path, ctext.DoBmwOnly, ctext.TargetVersion);
            }
            finally
            {
                ctext.ThreadManager.ThreadEnded(ctext.Thread);
                ctext.Callback(ctext.I, ctext.Nn);
            }
        }

        /// <summary>
        /// Creates the helper thread and hands it to threadManager with a context that carries this
        /// form, the thread itself (so ThreadEnded can name it later), the row, device, file path,
        /// BMW-only flag and target version. When the thread actually runs is up to
        /// threadManager.Start.
        /// </summary>
        private void StartLegacyUpdate(ThreadedUpdateSequencer threadManager, int i, NetworkDevice nn, string path, UpdateGroup updateGroup, string targetVersion, LegacyUpdateDoneDelegate legacyUpdateDone)
        {
            Thread uiDependentThread = new Thread(BackgroundLegacyUpdate);
            threadManager.Start(uiDependentThread, new SelfUpdateContext(this, new UpdateContext(threadManager, uiDependentThread, i, nn, path, (UpdateGroup.BMWOnly == updateGroup), targetVersion, legacyUpdateDone)));
        }
    }
}
