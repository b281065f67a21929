/*
 * Validates IPv4 addresses and flags duplicates in the batch grid, sends VoIP network settings to
 * the selected node with an optional reboot, and handles the choice of host network interface. It
 * also sorts device-type strings into families and rebuilds the shared device grid when the user
 * switches tabs. Each Select...Tab method decides whether several rows may be checked, rebuilds
 * its columns, and makes each row's check box read-only or editable by device kind. It then
 * refreshes the status and buttons. PopulateProjectFieldInfo stores projectMask and projectPrefix,
 * which FlagDuplicateAddresses reads later when it colours rows that fall outside the project
 * subnet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.Dante;
using Tftp.Net;
using System.Collections.Concurrent;
using Norvivex.Creator.Nodes;
using IDE.WinControls;
using Norvivex.LegoLib;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Net;

namespace Norvivex.Creator.Views
{
    public partial class HardwareManagerForm : Form, IAsyncIPUpdateTask
    {
        private bool ValidateIP(string ip)
        {
            var isValidAdr = true;
            var parts = ip.Split('.');
            if (4 == parts.Count())
            {
                for (var i = 0; i < parts.Count(); i++)
                {
                    try
                    {
                        var part = int.Parse(parts[i]);
                        // Index 2 is the third octet, the only one allowed to reach 255.
                        if (2 == i && 255 == part)
                            continue;
                        if (part < 0 || part > 254)
                        {
                            isValidAdr = false;
                            break;
                        }

                    }
                    catch (Exception)
                    {
                        // Any part that int.Parse rejects makes the address invalid, such as the
                        // empty segment in "10..1.2", letters, or a value too large for int.
                        isValidAdr = false;
                        break;
                    }
                }
            }
            else
            {
                isValidAdr = false;
            }
            return isValidAdr;
        }

        /// <summary>
        /// Recomputes the red highlighting in column 3 of batchGrid after one row's address changes
        /// to ip. First it re-checks every address already in BatchUpdateDuplicateAddresses and
        /// un-flags any held by fewer than two rows. Then it flags ip if two or more rows now share
        /// it.
        /// </summary>
        private void FlagDuplicateAddresses(string ip)
        {
            IEnumerable<DataGridViewRow> dupes = null;

            var rowsToRemove = new HashSet<string>();
            foreach (var address in BatchUpdateDuplicateAddresses)
            {
                // dupes is a deferred LINQ query, so each Count() or First() below scans the grid
                // rows again.
                dupes = batchGrid.Rows.OfType<DataGridViewRow>()
                .Where(row => row.Cells[3].Value.ToString() == address);

                // When fewer than two rows still hold a flagged address, it stops being a
                // duplicate: a lone remaining row gets its colour reset, pink if outside the
                // project subnet, and the address is dropped from the set.
                if (dupes.Count() < 2)
                {
                    if (dupes.Count() == 1)
                    {
                        var bgColor = Color.Empty; //Reset to default color.
                        if (!GatewayManager.Instance.InSubnetRange(projectMask, projectPrefix, address))
                        {
                            bgColor = outOfProjectColor;
                        }

                        dupes.First().Cells[3].Style.BackColor = bgColor;
                    }

                    rowsToRemove.Add(dupes.First().Cells[3].Value.ToString());
                }
            }

            // Removal is deferred to this loop because changing BatchUpdateDuplicateAddresses
            // inside the foreach above, while it is being enumerated, would throw.
            foreach (var address in rowsToRemove)
            {
                BatchUpdateDuplicateAddresses.RemoveWhere(dupeAddr => dupeAddr == address);
            }


            dupes = batchGrid.Rows.OfType<DataGridViewRow>()
                     .Where(row => row.Cells[3].Value.ToString() == ip);

            if (dupes.Count() > 1)
            {
                BatchUpdateDuplicateAddresses.Add(ip);
                foreach (var dupeRow in dupes)
                {
                    dupeRow.Cells[3].Style.BackColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Passing true disables the twelve octet boxes for the VoIP IP, mask and gateway, and
        /// false enables them. It sets Enabled rather than ReadOnly, so disabled boxes cannot take
        /// focus either.
        /// </summary>
        private void SetVoIPSetupWidgetReadOnlyProperty(bool value)
        {
            var voiptextboxes = new List<TextBox> { voipIpOctet1, voipIpOctet2, voipIpOctet3,voipIpOctet4, 
            voipMaskOctet1, voipMaskOctet2, voipMaskOctet3, voipMaskOctet4, 
            voipGatewayOctet1, voipGatewayOctet2, voipGatewayOctet3,voipGatewayOctet4 };

            foreach (var voiptextbox in voiptextboxes)
            {
                voiptextbox.Enabled = !value;
            }
        }

        /// <summary>
        /// Acts only when SelectedNode is a NetworkNode. It sends DHCP, IP, mask, gateway and VLAN,
        /// then asks whether to reboot the node.
        /// </summary>
        private void buttonUpdateVoip_Click(object sender, EventArgs e)
        {
            var gonzo = SelectedNode as NetworkNode;
            if (gonzo != null)
            {
                bool dhcp = radioDhcpVoip.Checked;
                string ip = GetVoipIpFromControl();
                string mask = GetVoipNetmaskFromControl();
                string gateway = GetVoipGatewayFromControl();
                int Vlan;
                // If the text does not parse, TryParse leaves Vlan at 0. For example, "abc" and
                // "1" are both sent as 0, "100" is sent unchanged, and "5000" shows the error and
                // returns without sending anything.
                int.TryParse(textBoxVoipVlan.Text, out Vlan);
                if (Vlan > 4094)
                {
                    Vlan = 0;
                    textBoxVoipVlan.Text = Vlan.ToString();
                    MessageBox.Show(IDEForm.Instance, "Enter valid VLAN value between(2 - 4094).", "Invalid VLAN value..", MessageBoxButtons.OK, MessageBoxIcon.Error); return;
                }
                if (Vlan <= 1)
                {
                    Vlan = 0;
                    textBoxVoipVlan.Text = Vlan.ToString();
                }
                // The settings go out before the reboot question, so answering No still leaves
                // them sent to the node.
                gonzo.SendVoipInfo(dhcp, ip, mask, gateway, Vlan);

                if (ErrorMessageFactory.Instance.ShowDialog(this, "UpdateVoIPReboot", "Update VoIP Settings",
                                                 MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Thread.Sleep(7000); //Sleep to let dsp-ctrl take us off network.
                    try
                    {
                        // After the wait, the node is reconnected indirectly so the reboot request
                        // can be sent over it.
                        gonzo.ConnectIndirect();
                        gonzo.SendRebootMsg(-1);
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Error(ex);
                    }
                    finally
                    {
                       
                        // The finally block runs whether or not the reboot succeeded. It
                        // disconnects only if a connection exists and always closes the form; any
                        // exception is only logged.
                        if (gonzo.IsConnected)
                            gonzo.Disconnect();
                        Close();
                    }
                }
            }

        }

        /// <summary>
        /// CheckedChanged fires both when a radio button gains its check and when it loses it, so
        /// only the gaining case is handled. Choosing DHCP disables the static-address boxes.
        /// </summary>
        private void radioDhcpVoip_CheckedChanged(object sender, EventArgs e)
        {
            var targetRadioButton = sender as RadioButton;
            if (targetRadioButton != null)
                if (targetRadioButton.Checked)
                    SetVoIPSetupWidgetReadOnlyProperty(true);
        }

        /// <summary>
        /// Choosing static addressing re-enables the octet boxes; the check test again ignores the
        /// event fired when the button loses its check.
        /// </summary>
        private void radioStaticVoip_CheckedChanged(object sender, EventArgs e)
        {
            var targetRadioButton = sender as RadioButton;
            if (targetRadioButton != null)
                if (targetRadioButton.Checked)
                    SetVoIPSetupWidgetReadOnlyProperty(false);
        }

        /// <summary>
        /// Occurs when user changes the network interface selection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNicChanged(object sender, EventArgs e)
        {
            // The fields are cleared first, so a failed lookup below leaves them blank rather than
            // showing the previous interface's values.
            HostNICAddressField.Text = string.Empty;
            CSDSubnetMaskField.Text = string.Empty;

            // "Automatic Selection" matches the first item PopulateNics adds. An empty description
            // clears the chosen interface before it is stored.
            if (CSDNetworkInterfaceComboBox.Text == "Automatic Selection" || CSDNetworkInterfaceComboBox.Text == string.Empty)
            {
                Scanner.Instance.SetNicByDescription(string.Empty);
                Scanner.Instance.StoreNIC();
                IDEForm.Instance.NotifyDuplicateNetworkInterfaces();
            }
            else
            {
                // get the nic
                Scanner.Instance.SetNicByName(CSDNetworkInterfaceComboBox.Text);

                string hostNicIpAddress = Scanner.Instance.GetNicIPAddress();
                // check to make sure we got a valid IP. Could fail if NIC is not up.
                if(!Utility.IsValidIpAddressFormat(hostNicIpAddress))
                {
                    if(AppMain.DebugMode)
                    {
                        MessageBox.Show("WARNING: OnNicChanged: NIC IP not available or badly formed: " + hostNicIpAddress);
                    }
                    // An invalid address returns early, skipping the subnet lookup, the call to
                    // StoreNIC and the discovery reset. The warning is shown only in debug mode.
                    return;
                }
                else
                {
                    HostNICAddressField.Text = hostNicIpAddress;
                }

                string subnet = Scanner.Instance.GetNicSubnetMask();
                CSDSubnetMaskField.Text = subnet;
                Scanner.Instance.StoreNIC(); // store it
            }

            // they changed the NIC. this could be bad. we need to go out and re-discover everything.
            IDEForm.Instance.ResetPsxDiscoveryDevices();
        }

        /// <summary>
        /// Automatically populates the drop down for NICs when it's expanded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnComboBoxDropDown(object sender, EventArgs args)
        {
            // Any sender that is not a ComboBox is ignored.
            if (!(sender is ComboBox))
                return;

            PopulateNics();
        }

        private void PopulateNics()
        {
            // The list is rebuilt on every drop-down, so adapters added since the last open
            // appear.
            CSDNetworkInterfaceComboBox.Items.Clear();

            CSDNetworkInterfaceComboBox.Items.Add("Automatic Selection");
            foreach (string s in Scanner.Instance.GetNicNameArray())
                CSDNetworkInterfaceComboBox.Items.Add(s);
        }

        // Grabs the project NIC info and populates it in the selections for the Manager tool.
        private void PopulateNicFieldInfo()
        {
            string projectNicDescriptor;
            string projectNicAddress;
            string projectSubnetMask;
            
            Scanner.Instance.GetProjectNicInfo(out projectNicDescriptor, out projectNicAddress, out projectSubnetMask);
            CSDNetworkInterfaceComboBox.Text = projectNicDescriptor;
            HostNICAddressField.Text = projectNicAddress;
            CSDSubnetMaskField.Text = projectSubnetMask;
        }

        // Grabs the project settings and populates the text fields with their data. Also calculates Project Network Address
        private void PopulateProjectFieldInfo()
        {

            // projectMask and projectPrefix are kept in fields because FlagDuplicateAddresses uses
            // them for its subnet-range colouring. The dotted mask text comes from GatewayManager.
            projectMask = IDEForm.Instance.ProjectGatewayMask;
            projectMaskAddress = GatewayManager.Instance.GetMaskAddress(projectMask);
            projectPrefix = IDEForm.Instance.GetProjectNetworkAddressPrefix();

            projectGateway = IDEForm.Instance.ProjectGatewayAddress;

            projectNetworkAddressField.Text = projectPrefix;
            projectSubnetMaskField.Text = projectMaskAddress;
            projectGatewayField.Text = projectGateway;

            SetWidgetReadOnlyProperty();
        }

        private static bool IsPmType(string deviceType)
        {
            // Each family check accepts both the plain and the Networked constant, so IsPmType is
            // true for eight type strings.
            return IsGonzoType(deviceType) || IsRizzoType(deviceType)
                   || IsBrioType(deviceType) || IsGoboType(deviceType);
        }

        private static bool IsGonzoType(string deviceType)
        {
            return deviceType == Gonzo || deviceType == NetworkedGonzo;
        }

        private static bool IsRizzoType(string deviceType)
        {
            return deviceType == Rizzo || deviceType == NetworkedRizzo;
        }

        private static bool IsBrioType(string deviceType)
        {
            return deviceType == Brio || deviceType == NetworkedBrio;
        }

        private static bool IsGoboType(string deviceType)
        {
            return deviceType == Gobo || deviceType == NetworkedGobo;
        }

        private static bool IsEspType(string deviceType)
        {
            // Inferno types such as Inf128 and the EX models are counted as ESP here too, so
            // IsNetworkNodeType accepts them.
            return deviceType == Esp88
                   || deviceType == Esp00
                   || deviceType == Esp88F
                   || deviceType == Esp124 || deviceType == Esp88A || deviceType == Esp88AD
                   || deviceType == Esp124A || deviceType == Esp124AD
                   || deviceType == Esp1600
                   || deviceType == Inf128
                   || deviceType == EX440C || deviceType == EX12AEC || deviceType == EX1280
                   || deviceType == Esp412;
        }

        private static bool IsRedline(string deviceType)
        {
            // This overlaps with IsEspType but is not a subset of it: ESP016 appears here and not
            // there, while Esp88 and Esp00 appear there and not here.
            return deviceType == Esp88F || deviceType == Esp124
                    || deviceType == Esp88A || deviceType == Esp88AD 
                    || deviceType == Esp124A || deviceType == Esp124AD
                    || deviceType == ESP016
                    || deviceType == Esp1600
                    || deviceType == Esp412;
        }

        private static bool IsInferno(string deviceType)
        {
            return deviceType == Inf128
                   || deviceType == EX440C || deviceType == EX12AEC || deviceType == EX1280;
        }

        private static bool IsPowerShareX(string deviceType)
        {
            // None of the three PSX types is a PM or ESP type, so IsNetworkNodeType is false for
            // them.
            return deviceType == PSX1204 || deviceType == PSX2404 || deviceType == PSX4804;
        }

        private static bool IsNetworkNodeType(string deviceType)
        {
            return IsPmType(deviceType) || IsEspType(deviceType);
        }

        /// <summary>
        /// Scans the list linearly and returns the position of the first item with the same runtime
        /// type and an equal MAC, or -1 for no match or an empty list. Every item is cast to
        /// NetworkDevice by the foreach, so an item of another class throws InvalidCastException.
        /// </summary>
        private static int DeviceIndexInList(INetworkDevice device, IEnumerable list)
        {
            int listIndex = -1;

            var mac = device.MacAddress;
            var original = device.GetType();
            foreach (NetworkDevice listnode in list)
            {
                // The index is incremented before the type check, so it counts skipped items too.
                // For a list [ESP A, Gonzo B, Gonzo C], searching for Gonzo C returns 2.
                listIndex++;
                var listNodeType = listnode.GetType();
                if (original != listNodeType)
                    continue;
                if (listnode.MacAddress.Equals(mac))
                    return listIndex;
            }

            return -1;
        }

        /// <summary>
        /// Unlike the overload above, this one matches on MAC address alone, with no runtime-type
        /// check.
        /// </summary>
        private static int DeviceIndexInList(DanteDevice dante, IEnumerable list)
        {
            int listIndex = -1;

            var mac = dante.MacAddress;
            foreach (var listItem in list)
            {
                NetworkDevice listnode = (NetworkDevice)listItem;
                listIndex++;
                if (listnode.MacAddress.Equals(mac))
                    return listIndex;
            }
            return -1;
        }

        private void SwitchingTabs(int currentTabIndex)
        {
            // Tab index 3 triggers the AEC cleanup and tab index 5 the Dante cleanup. Clearing
            // CurrentCell leaves no grid cell current after the switch.
            if (currentTabIndex == 3)
                UnselectAecUpdateTab();

            if (currentTabIndex == 5)
                UnselectDanteUpdateTab();

            dataGridView1.CurrentCell = null;
        }

        /// <summary>
        /// Loads the Network Tab up.
        /// </summary>
        /// <param name="forceUpdate">Should we update the gui, even if we already are on the Network tab?</param>
        private void SelectNetworkTab(bool forceUpdate = false)
        {
            // Unless forceUpdate is set, nothing happens when currentTabSelection is already 0.
            if (!forceUpdate && currentTabSelection == 0)
                return;

            // The serial tab sets this to true; the network and EQ tabs set it to false.
            oneSelectionConstraint = false;
            SetupNetworkColumns();

            var numOfRows = dataGridView1.RowCount;
            for (int rowIndex = 0; rowIndex < numOfRows; rowIndex++)
            {
                var node = GetNodeInRow(rowIndex);
                if (node == null)
                {
                    //Check if dante
                    var danteName = dataGridView1.Rows[rowIndex].Cells[1].Value;
                    // A row without a node is matched to a Dante endpoint outside the project
                    // network by the device name in column 1.
                    var targetEp = Net.Dante.DanteNetworkController.Instance.GetEndpointsOutOfProjNw().Values.Where(v => v.DeviceName.Equals(danteName)).FirstOrDefault();
                    if (targetEp != null)
                    {
                        // The expression is always true inside this branch, so a matched
                        // endpoint's check box becomes read-only. An unmatched row keeps its
                        // previous state and is only logged.
                        dataGridView1.Rows[rowIndex].Cells[0].ReadOnly = targetEp != null;
                    }
                    else
                        ApplicationLog.Debug("HWM::SelectNetworkTab", "ERROR --- Couldn't find target EP!");
                }
                else
                {
                    //In case this is BMW - we want Network tab to be disabled, since we cannot re-Network the BMW.
                    dataGridView1.Rows[rowIndex].Cells[0].ReadOnly = node is BMW || node is NorvivexEndpoint;
                }

            }

            SetPortOrModeVisibility(PortOrModeVisibility.Hidden);
            MacAddressGroupBox.Visible = false;
            ReloadNetworkColumns();
            UpdateNetworkInfoStatus();
            UpdateButtonState();
        }

        //Specific to ESP NDL_CONFIG_CMD_CODE_2 AD/DA D1/D0 protocol. Dont apply to ESP Serial Tomahawk.
        private void SelectSerialTab(bool forceUpdate = false)
        {
            if (!forceUpdate && currentTabSelection == 1)
                return;

            oneSelectionConstraint = true;
            SetupSerialColumns();

            var numOfRows = dataGridView1.RowCount;
            for (int rowIndex = 0; rowIndex < numOfRows; rowIndex++)
            {
                NetworkDevice rNode = GetNodeInRow(rowIndex);
                // Only ESP and Frank rows get an editable check box on this tab.
                var enableRow = (rNode as ESP) != null || (rNode as Frank) != null;
                dataGridView1.Rows[rowIndex].Cells[0].ReadOnly = !enableRow;
            }

            var selectedRow = GetSelectedRow();
            // A result of -2 clears every check. A non-negative row whose SelectedNode is neither
            // ESP nor Frank has its check box forced off.
            if (selectedRow == -2)
            {
                UncheckAll();
            }
            else if (selectedRow >= 0)
            {
                //Cant allow updating of a node that is not an ESP. Also cant allow updating of 2 nodes - if more than 2 nodes are selected.
                var selectedRowHasEsp = (SelectedNode as ESP) != null || (SelectedNode as Frank) != null;
                if (!selectedRowHasEsp)
                {
                    var cb = (DataGridViewCheckBoxCell)dataGridView1.Rows[selectedRow].Cells[0];
                    cb.Selected = false;
                    cb.Value = cb.FalseValue;
                }
            }

            // The network, name, MAC, front-panel and current-settings groups are hidden before
            // the serial data is loaded.
            NetworkGroupBox.Visible = false;
            DeviceNameGroupBox.Visible = false;
            MacAddressGroupBox.Visible = false;
            frontPanelEthernet.Visible = false;
            currentSettingsGroup.Visible = false;

            LoadSerialInfo();
            ReloadSerialColumns();
        }

        private void SelectEqUpdateTab(bool forceUpdate = false)
        {
            // In usbMode the EQ tab sits at index 1 and otherwise at index 4, so the early-return
            // test uses whichever index applies.
            if (usbMode)
            {
                if (!forceUpdate && currentTabSelection == 1)
                    return;
            }
            else if (!forceUpdate && currentTabSelection == 4)
                return;

            oneSelectionConstraint = false;
            UncheckAll();
            HideDeviceAreaWidgets();

            SetupEqColumns();

            var numOfRows = dataGridView1.RowCount;
            for (int rowIndex = 0; rowIndex < numOfRows; rowIndex++)
            {
                NetworkDevice node = GetNodeInRow(rowIndex);
                var enable = false;
                // Only a Gonzo with IsPowerMatch set gets an editable check box; every other row
                // stays read-only.
                var gonzo = node as Gonzo;
                if (gonzo != null)
                    enable = gonzo.IsPowerMatch;

                dataGridView1.Rows[rowIndex].Cells[0].ReadOnly = !enable;
            }

           
            numOfRows = dataGridView1.RowCount;
            for (int rowIndex = 0; rowIndex < numOfRows; rowIndex++)
            {
                // Version and status cells are cleared for every row, and column 9 gets its
                // alternating background back: White on even rows, evenRowDefaultColor on odd
                // ones.
                dataGridView1.Rows[rowIndex].Cells[4].Value = string.Empty;
                dataGridView1.Rows[rowIndex].Cells[5].Value = string.Empty;
                dataGridView1.Rows[rowIndex].Cells[9].Value = string.Empty;
                dataGridView1.Rows[rowIndex].Cells[9].Style.BackColor = Utility.IsEven(rowIndex)
                                                                               ? Color.White
                                                                               : evenRowDefaultColor;

                var node = GetNodeInRow(rowIndex) as NetworkNode;
                dataGridView1.Rows[rowIndex].Cells[9].Value = string.Empty;
                // ESP, SummitD and PowerShareX nodes get no EQ status. Other network nodes do,
                // even when their check box is read-only.
                if (node != null && (!(node is ESP)) && !node.IsSummitD && !node.IsPowerShareX)
                {
                    var ndlVersion = FileVersion.Parse(node.EQPresetVersion);
                    bool ndlVersionIsStale = currentEqVersionNumber.IsNewerThan(ndlVersion);

                    string status = UpToDate;

                    var indexInAttemptList =
                        DeviceIndexInList(node, eqAttemptList);

                    var indexInFailureList =
                        DeviceIndexInList(node, eqFailureList);

                    // A recorded failure takes priority over staleness. Otherwise, a device whose
                    // EQ preset version is older than the current one shows OutOfDate, and any
                    // other device shows UpToDate.
                    if (indexInAttemptList >= 0 && indexInFailureList >= 0)
                    {
                        dataGridView1.Rows[rowIndex].Cells[9].Style.BackColor = failedColor;
                        status = FailedStatus;
                    }
                    else if (ndlVersionIsStale)//flag errors, in the column
                    {
                        dataGridView1.Rows[rowIndex].Cells[9].Style.BackColor = outOfProjectColor;
                        status = OutOfDate;
                    }
                    else
                    {
                        dataGridView1.Rows[rowIndex].Cells[9].Style.BackColor = upToDateColor;
                    }

                    /* This file version compare takes care of the NDL upto date or out of date checks
                     * */
                    var cb = (DataGridViewCheckBoxCell)dataGridView1.Rows[rowIndex].Cells[0];
                    // Stale rows are pre-checked for update only when editable. For example, a
                    // PowerMatch Gonzo on 1.2 against a current 1.3 is checked, while a stale
                    // Rizzo stays unchecked.
                    dataGridView1.Rows[rowIndex].Cells[0].Value = ndlVersionIsStale && !dataGridView1.Rows[rowIndex].Cells[0].ReadOnly
                                                                      ? cb.TrueValue
                                                                      : cb.FalseValue;

                    dataGridView1.Rows[rowIndex].Cells[4].Value = node.EQPresetVersion;
                    dataGridView1.Rows[rowIndex].Cells[5].Value = currentEqVersion;
                    dataGridView1.Rows[rowIndex].Cells[9].Value = status;
                }
            }

            ResizeForm(false);
            UpdateButtonState();
        }

        private int GetDeviceIndex(int rowIndex)
        {
            // Column 10 holds the row's index into loadedVersions, and an empty cell yields -1. A
            // non-numeric value makes Convert.ToInt32 throw.
            object value = dataGridView1.Rows[rowIndex].Cells[10].Value;
            if (value != null)
            {
                return Convert.ToInt32(value);
            }
            return -1;
        }

        private FileVersion GetDeviceVersionNumber(int rowIndex)
        {
            int index = GetDeviceIndex(rowIndex);
            // -1 means the row has no loaded version, in which case null is returned instead of
            // indexing loadedVersions.
            if (-1 != index)
            {
                return loadedVersions[index];
            }
            return null;
        }

    }
}
