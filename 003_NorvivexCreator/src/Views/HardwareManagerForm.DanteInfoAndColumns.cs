/*
 * Fills and recolours the hardware manager grid for several views that share the same columns.
 * Each Setup…Columns method relabels, shows or hides, and sizes columns 4 to 9, and the matching
 * Reload/Update methods then write values into those cells row by row. Dante firmware versions
 * come from the node, from discovery caches on IDEForm, or from a network query. They become
 * VersionInfo pairs that drive the Loaded and Latest text, the Status cell (column 9) and the
 * row's check box (column 0). Network rows mix project nodes with discovered out-of-project Dante
 * endpoints, matched by the device name in column 1. UpdateNetworkInfoStatus reads back the IP and
 * gateway cells that ReloadNetworkColumns wrote, so the reload has to run first.
 */
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using Norvivex.Creator.Config;
using System.Security.Policy;
using System.Threading.Tasks;

namespace Norvivex.Creator.Views
{
    public partial class HardwareManagerForm : Form, IAsyncIPUpdateTask
    {
        private async void UpdateDanteInfoForPSX(Gonzo gonzo, int rowIndex)
        {
            if (gonzo == null || gonzo.IsPowerShareX == false)
            {
                return;
            }

            string currentVersion = "0.0.0.0";

            if (IDEForm.Instance.IsStartedPeriodicDiscoveryPSX == true)
            {
                // The cache is keyed by colon-separated lower-case MAC text, while the node holds
                // hyphen-separated text, so the hyphens are swapped and the letters lowered before
                // the lookup.
                var formatedMacAddr = gonzo.MacAddress.Replace("-", ":").ToLower();
                currentVersion = IDEForm.Instance.PsxDanteFwVers[formatedMacAddr];
                ApplicationLog.Debug(gonzo.LabelString, $"productVersion = [{currentVersion}]");
            }

            if (currentVersion.Equals("0.0.0.0") == true && gonzo.DigitalCardInfo != null)
            {
                currentVersion = gonzo.DigitalCardInfo.ProductVersion;
                ApplicationLog.Debug(gonzo.LabelString, $"productVersion (via DigitalCardInfo) = [{currentVersion}]");
            }

            if (currentVersion.Equals("0.0.0.0") == true)
            {
                try
                {
                    currentVersion = await Scanner.Instance.GetDanteFirmwareInfo(gonzo.IPAddress);
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }

                ApplicationLog.Debug(gonzo.LabelString, $"productVersion (via API) = [{currentVersion}]");
            }

            var danteInfo = new VersionInfo();
            // Text that is null or not a version is shown as v0.0.0.0, as for a failed query.
            Version parsedVersion;
            if (!Version.TryParse(currentVersion, out parsedVersion))
            {
                parsedVersion = new Version(0, 0, 0, 0);
            }
            danteInfo.CurrentVersion = new FileVersion(parsedVersion);
            // Unlike the node-based GetDanteVersions overloads, the latest version is looked up by
            // device type string alone, with no node passed.
            danteInfo.LatestVersion = FirmwareCompatibility.Instance.GetLatestDanteVersion(gonzo.GetDeviceTypeString(), null);

            ApplicationLog.Debug(gonzo.LabelString, $"CurrentVersion = [{currentVersion}], LatestVersion = [{danteInfo.LatestVersion.Version.ToString()}]");
            this.UpdateDanteInfoForRow(rowIndex, danteInfo);
        }

        private void UpdateDanteInfoForRow(int rowIndex, VersionInfo danteInfo)
        {
            dataGridView1.Rows[rowIndex].Cells[4].Value = danteInfo.CurrentVersion == null ? string.Empty : ("v" + danteInfo.CurrentVersion.Version.ToString());
            dataGridView1.Rows[rowIndex].Cells[5].Value = danteInfo.LatestVersion == null ? string.Empty : ("v" + danteInfo.LatestVersion.Version.ToString());
            if (danteInfo.CurrentVersion == null && danteInfo.LatestVersion == null)
            {
                dataGridView1.Rows[rowIndex].Cells[9].Value = string.Empty;
                // Restores the row's alternating background, which also removes any status colour
                // left from an earlier refresh.
                dataGridView1.Rows[rowIndex].Cells[9].Style.BackColor = Utility.IsEven(rowIndex) ? Color.White : evenRowDefaultColor;
                var cell = (DataGridViewCheckBoxCell) dataGridView1.Rows[rowIndex].Cells[0];
                cell.Value = cell.FalseValue;
                // A row with no version data at all can no longer be ticked by the user.
                cell.ReadOnly = true;
            }
            else if (danteInfo.LatestVersion == null)
            {
                dataGridView1.Rows[rowIndex].Cells[9].Value = Unavailable;
                dataGridView1.Rows[rowIndex].Cells[9].Style.BackColor = unavailableColor;
            }
            else
            {
                var clickCell = (DataGridViewCheckBoxCell) dataGridView1.Rows[rowIndex].Cells[0];
                if (danteInfo.IsOutOfDate)
                {
                    dataGridView1.Rows[rowIndex].Cells[9].Style.BackColor = outOfProjectColor;
                    dataGridView1.Rows[rowIndex].Cells[9].Value = OutOfDate;
                    if (clickCell.Value != clickCell.TrueValue)
                    {
                        clickCell.Value = clickCell.TrueValue;
                    }
                }
                else
                {
                    dataGridView1.Rows[rowIndex].Cells[9].Style.BackColor = upToDateColor;
                    dataGridView1.Rows[rowIndex].Cells[9].Value = UpToDate;
                    if (clickCell.Value != clickCell.FalseValue)
                    {
                        clickCell.Value = clickCell.FalseValue;
                    }
                }
            }
        }
        
        /// <summary>
        /// Handles a Dante discovery event by refreshing the first grid row whose device owns one
        /// of the discovered card's MAC addresses. Both the primary and secondary MACs are
        /// collected, so a match on either counts. The event is ignored when it carries no
        /// DanteDiscoverEventArgs, no device, no DanteInfo or no non-blank MAC.
        /// </summary>
        private void DanteDeviceDiscovered(object sender, EventArgs e)
        {
            var args = e as DanteDiscoverEventArgs;
            if (args == null || args.DanteDevice == null || args.DanteDevice.DanteInfo == null)
            {
                return;
            }

            var macAddresses = new List<string>();
            if (!String.IsNullOrWhiteSpace(args.DanteDevice.DanteInfo.MacAddress))
            {
                macAddresses.Add(args.DanteDevice.DanteInfo.MacAddress);
            }
            if (!String.IsNullOrWhiteSpace(args.DanteDevice.DanteInfo.MacAddress2))
            {
                macAddresses.Add(args.DanteDevice.DanteInfo.MacAddress2);
            }

            if (!macAddresses.Any())
            {
                return;
            }

            for (var i = 0; i < dataGridView1.RowCount; ++i)
            {
                var networkDevice = GetNodeInRow(i);
                if (networkDevice == null)
                {
                    continue;
                }

                var networkNode = networkDevice as NetworkNode;
                var smartNode = networkDevice as SmartNode;

                // A NetworkNode is matched by its digital card's MAC and a SmartNode by its own
                // MAC. List.Contains compares strings exactly, so the case and separators have to
                // agree with the discovered text.
                if ((networkNode != null && networkNode.DigitalCardInfo != null && macAddresses.Contains(networkNode.DigitalCardInfo.MacAddress)) ||
                    (smartNode != null && macAddresses.Contains(smartNode.MacAddress)))
                {
                    UpdateRowWithDanteInfo(i);
                    // Only one row is refreshed per event, even if a later row carries the same
                    // MAC.
                    return;
                }

            }
        }

        /// <summary>
        /// Pairs the loaded version stored at listIndex in loadedVersions with the highest known
        /// version for the node's device type. listIndex has to index loadedVersions, which is
        /// separate from the grid row order. When firmwareVersions has no entry for the type,
        /// LatestVersion stays null, and UpdateDanteInfoForRow shows that as Unavailable.
        /// </summary>
        private VersionInfo GetFirmwareVersions(SmartNode node, int listIndex)
        {
            var firmware = new VersionInfo();
            firmware.CurrentVersion = loadedVersions[listIndex];
            if (firmwareVersions.TryGetValue(node.GetDeviceTypeString(), out List<FileVersion> versions))
            {
                firmware.LatestVersion = versions.Max();
            }
            return firmware;
        }

        /// <summary>
        /// Returns an empty VersionInfo (both versions null) when the Dante manager has no card for
        /// the node, which the row display treats as "nothing known". Version.Parse throws on text
        /// that is not a version, and here that exception reaches the caller.
        /// </summary>
        private static VersionInfo GetDanteVersions(SmartNode node)
        {
            var info = new VersionInfo();
            var card = DanteNetworkManager.Instance.GetDeviceFromNode(node);
            if (card != null)
            {
                info.CurrentVersion = new FileVersion(Version.Parse(card.DanteInfo.DeviceProductVersion));
                info.LatestVersion = FirmwareCompatibility.Instance.GetLatestDanteVersion(node.GetDeviceTypeString(), node);
            }
            return info;
        }

        /// <summary>
        /// Returns null, never an empty VersionInfo, whenever a version cannot be found. That
        /// covers no card info; no product version and no MAC; no discovered device with that MAC;
        /// a version equal to UNKNOWN; and any exception while parsing or looking up the latest
        /// version.
        /// </summary>
        private static VersionInfo GetDanteVersions(NetworkNode node)
        {
            if (node.DigitalCardInfo == null)
            {
                return null;
            }

            var productVersion = node.DigitalCardInfo.ProductVersion;
            if (String.IsNullOrWhiteSpace(productVersion))
            {
                // Without a stored product version, the card's MAC is the only way to find it
                // among the discovered Dante devices.
                if (string.IsNullOrWhiteSpace(node.DigitalCardInfo.MacAddress))
                {
                    return null;
                }

                var danteCardMacAddress = node.DigitalCardInfo.MacAddress;

                // A missing network model is treated like an empty device list, so the search
                // below simply finds nothing.
                var danteDevices = DanteNetworkController.Instance.Model == null ? null : DanteNetworkController.Instance.Model.GetNetworkDeviceList();
                if (danteDevices == null)
                {
                    danteDevices = new List<ExpansionCard>();
                }

                // The card MAC may match either the primary or the secondary MAC of a discovered
                // device, compared without regard to case.
                var answerBack = danteDevices.FirstOrDefault(c => c.DanteInfo != null && (String.Equals(c.DanteInfo.MacAddress, danteCardMacAddress, StringComparison.OrdinalIgnoreCase) ||
                                                                                          String.Equals(c.DanteInfo.MacAddress2, danteCardMacAddress, StringComparison.OrdinalIgnoreCase)));
                if (answerBack == null)
                {
                    return null;
                }

                productVersion = answerBack.DanteInfo.DeviceProductVersion;
            }

            if (String.Equals(productVersion, UNKNOWN))
            {
                return null;
            }

            try
            {
                return new VersionInfo
                {
                    CurrentVersion = new FileVersion(Version.Parse(productVersion)),
                    LatestVersion = FirmwareCompatibility.Instance.GetLatestDanteVersion(node.GetDeviceTypeString(), node)
                };
            } 
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Network layout: column 4 MAC, 5 subnet mask, 7 gateway, 8 DHCP mode and 9 status, with
        /// column 6 hidden. ReloadNetworkColumns and UpdatePsxNetworkStatus write to these same
        /// indices, and this is the only layout here that also sets the width of column 3.
        /// </summary>
        private void SetupNetworkColumns()
        {
            dataGridView1.Columns[4].Visible = true;
            dataGridView1.Columns[5].Visible = true;
            dataGridView1.Columns[6].Visible = false;
            dataGridView1.Columns[7].Visible = true;
            dataGridView1.Columns[8].Visible = true;
            dataGridView1.Columns[9].Visible = true;

            dataGridView1.Columns[4].HeaderText = "MAC Address";
            dataGridView1.Columns[5].HeaderText = "Subnet Mask";
            dataGridView1.Columns[7].HeaderText = "Gateway";
            dataGridView1.Columns[8].HeaderText = DHCP;
            dataGridView1.Columns[9].HeaderText = "Status";

            dataGridView1.Columns[3].Width = 77;
            dataGridView1.Columns[4].Width = 120;
            dataGridView1.Columns[5].Width = 95;
            dataGridView1.Columns[7].Width = 77;
            dataGridView1.Columns[9].Width = 150;
        }

        /// <summary>
        /// Serial layout reuses columns 4, 5 and 7 for baud rate, bit length and parity, and hides
        /// the DHCP and status columns. Their header text is left as set by an earlier layout.
        /// </summary>
        private void SetupSerialColumns()
        {
            dataGridView1.Columns[4].Visible = true;
            dataGridView1.Columns[5].Visible = true;
            dataGridView1.Columns[6].Visible = false;
            dataGridView1.Columns[7].Visible = true;
            dataGridView1.Columns[8].Visible = false;
            dataGridView1.Columns[9].Visible = false;

            dataGridView1.Columns[4].HeaderText = "Baud Rate";
            dataGridView1.Columns[5].HeaderText = "Bit Length";
            dataGridView1.Columns[7].HeaderText = "Parity";

            dataGridView1.Columns[4].Width = 130;
            dataGridView1.Columns[5].Width = 130;
            dataGridView1.Columns[7].Width = 142;
        }

        /// <summary>
        /// Version layout with the latest version in column 5. The column 6 variants
        /// (SetupFwColumns, SetupAecColumns) keep column 5 hidden, so whichever method fills the
        /// rows has to write to the column that matches the layout in use.
        /// </summary>
        private void SetupEqColumns()
        {
            dataGridView1.Columns[4].Visible = true;
            dataGridView1.Columns[5].Visible = true;
            dataGridView1.Columns[6].Visible = false;
            dataGridView1.Columns[7].Visible = false;
            dataGridView1.Columns[8].Visible = false;
            dataGridView1.Columns[9].Visible = true;

            dataGridView1.Columns[4].Width = 130;
            dataGridView1.Columns[5].Width = 130;
            dataGridView1.Columns[9].Width = 142;

            dataGridView1.Columns[5].HeaderText = "Latest Version";
            dataGridView1.Columns[4].HeaderText = "Loaded Version";
            dataGridView1.Columns[9].HeaderText = "Status";
        }

        /// <summary>
        /// Firmware layout puts the latest version in column 6 and hides column 5, unlike
        /// SetupEqColumns and SetupDanteColumns.
        /// </summary>
        private void SetupFwColumns()
        {
            dataGridView1.Columns[4].HeaderText = "Loaded Version";
            dataGridView1.Columns[6].HeaderText = "Latest Version";
            dataGridView1.Columns[9].HeaderText = "Status";

            dataGridView1.Columns[4].Visible = true;
            dataGridView1.Columns[5].Visible = false;
            dataGridView1.Columns[6].Visible = true;
            dataGridView1.Columns[7].Visible = false;
            dataGridView1.Columns[8].Visible = false;
            dataGridView1.Columns[9].Visible = true;

            dataGridView1.Columns[4].Width = 130;
            dataGridView1.Columns[6].Width = 130;
            dataGridView1.Columns[9].Width = 142;
        }

        /// <summary>
        /// Same layout as SetupFwColumns, except that column 6 is headed "Expected Version".
        /// </summary>
        private void SetupAecColumns()
        {
            dataGridView1.Columns[4].HeaderText = "Loaded Version";
            dataGridView1.Columns[6].HeaderText = "Expected Version";
            dataGridView1.Columns[9].HeaderText = "Status";

            dataGridView1.Columns[4].Visible = true;
            dataGridView1.Columns[5].Visible = false;
            dataGridView1.Columns[6].Visible = true;
            dataGridView1.Columns[7].Visible = false;
            dataGridView1.Columns[8].Visible = false;
            dataGridView1.Columns[9].Visible = true;

            dataGridView1.Columns[4].Width = 130;
            dataGridView1.Columns[6].Width = 130;
            dataGridView1.Columns[9].Width = 142;
        }

        /// <summary>
        /// Matches UpdateDanteInfoForRow, which writes the loaded version into column 4 and the
        /// latest into column 5.
        /// </summary>
        private void SetupDanteColumns()
        {
            dataGridView1.Columns[4].HeaderText = "Loaded Version";
            dataGridView1.Columns[5].HeaderText = "Latest Version";
            dataGridView1.Columns[9].HeaderText = "Status";

            dataGridView1.Columns[4].Visible = true;
            dataGridView1.Columns[5].Visible = true;
            dataGridView1.Columns[6].Visible = false;
            dataGridView1.Columns[7].Visible = false;
            dataGridView1.Columns[8].Visible = false;
            dataGridView1.Columns[9].Visible = true;

            dataGridView1.Columns[4].Width = 130;
            dataGridView1.Columns[5].Width = 130;
            dataGridView1.Columns[9].Width = 142;
        }

        /// <summary>
        /// Colon-separated text comes out hyphen-separated in upper case. Null or blank input shows
        /// "(NO MAC)" in its place.
        /// </summary>
        private static string FormatMacAddress(string macAddress)
        {
            return (String.IsNullOrWhiteSpace(macAddress) ? "(NO MAC)" : macAddress.Replace(':', '-')).ToUpper();
        }

        /// <summary>
        /// Rewrites the network columns for every row, taking values from either the project node
        /// or a discovered endpoint outside the project. The endpoint is found by comparing its
        /// device name with column 1 of the row.
        /// </summary>
        private void ReloadNetworkColumns()
        {
            for (var index = 0; index < dataGridView1.RowCount; ++index)
            {
                var danteName = dataGridView1.Rows[index].Cells[1].Value;
                var targetEP = DanteNetworkController.Instance.GetEndpointsOutOfProjNw().Values.FirstOrDefault(v => v.DeviceName.Equals(danteName));
                var node = GetNodeInRow(index);
                // A row without a project node is an endpoint outside the project. Its network
                // details are shown only when a SmartNode with the same label exists and answers
                // pings. Otherwise every network cell except the IP is cleared.
                if (node == null)
                {
                    if (targetEP != null)
                    {
                        var deviceType = TypeNumberAttribute.Get(targetEP.DeviceProductType, -1);

                        var netspNode = IDEForm.Instance.GetAbstractNodes<SmartNode>(deviceType).Where(x => x.LabelString.Equals(targetEP.DeviceName)).FirstOrDefault();

                        if (netspNode != null && netspNode.IsPingValid)
                        {
                            dataGridView1.Rows[index].Cells[4].Value = FormatMacAddress(targetEP.MacAddress);
                            dataGridView1.Rows[index].Cells[5].Value = targetEP.PrimarySubnetmask;
                            dataGridView1.Rows[index].Cells[7].Value = targetEP.PrimaryGateway;
                            // Out-of-project rows pass the literal "dhcp" or "static" through
                            // SanitizeDhcp, while project rows below use the DHCP and STATIC
                            // constants directly.
                            dataGridView1.Rows[index].Cells[8].Value = SanitizeDhcp(targetEP.PrimaryUsesDHCP ? "dhcp" : "static");
                            dataGridView1.Rows[index].Cells[2].Value = targetEP.PrimaryIPAddress;
                            dataGridView1.Rows[index].Cells[8].Style.BackColor = Utility.IsEven(index) ? Color.White : evenRowDefaultColor;
                            dataGridView1.Rows[index].Cells[9].Style.BackColor = outOfProjectColor;
                            dataGridView1.Rows[index].Cells[9].Value = OutOfNetwork;
                        }
                        else
                        {
                            dataGridView1.Rows[index].Cells[4].Value = string.Empty;
                            dataGridView1.Rows[index].Cells[5].Value = string.Empty;
                            dataGridView1.Rows[index].Cells[7].Value = string.Empty;
                            dataGridView1.Rows[index].Cells[8].Value = string.Empty;
                            dataGridView1.Rows[index].Cells[2].Value = targetEP.PrimaryIPAddress;
                            dataGridView1.Rows[index].Cells[8].Style.BackColor = Utility.IsEven(index) ? Color.White : evenRowDefaultColor;
                            dataGridView1.Rows[index].Cells[9].Style.BackColor = Utility.IsEven(index) ? Color.White : evenRowDefaultColor;
                            dataGridView1.Rows[index].Cells[9].Value = string.Empty;
                        }
                    }
                    else
                    {
                        ApplicationLog.Debug("HWM::ReloadNetworkColumns", "ERROR --- Couldn't find target EP!");
                    }
                    continue;
                }

                // Column 3 holds a serialized carrier card tag. Text that does not deserialize
                // falls back to CarrierCard.Unknown before the endpoint attribute is checked.
                var isUsingDante = IsNorvivexEndpointAttribute.IsDefined((DanteEnums.CarrierCard)SerializationTagAttribute.DeserializeEnum(dataGridView1.Rows[index].Cells[3].Value.ToString(), DanteEnums.CarrierCard.Unknown));

                // For ESP and Gonzo nodes the project values are always used, even when an
                // endpoint with the same name was discovered.
                var discovered = targetEP != null && (!(node is ESP || node is Gonzo));
                dataGridView1.Rows[index].Cells[4].Value = FormatMacAddress(discovered ? targetEP.MacAddress : node.MacAddress);
                dataGridView1.Rows[index].Cells[5].Value = discovered ? targetEP.PrimarySubnetmask : GatewayManager.Instance.GetMaskAddress(node.GatewayMask);
                dataGridView1.Rows[index].Cells[7].Value = discovered ? targetEP.PrimaryGateway : node.Gateway;
                var dhcpConfiguration = node.GetDhcpDisplayConfiguration();
                dataGridView1.Rows[index].Cells[8].Value = discovered ? (targetEP.PrimaryUsesDHCP ? DHCP : STATIC) : SanitizeDhcp(dhcpConfiguration.Dhcp);

                var newIpAddress = dhcpConfiguration.Ip;
                // For Dante carrier cards, the IP reported by the endpoint takes precedence over
                // the configured IP when the two differ.
                if (isUsingDante && (targetEP != null) && !targetEP.PrimaryIPAddress.Equals(dhcpConfiguration.Ip))
                {
                    newIpAddress = targetEP.PrimaryIPAddress;
                }

                dataGridView1.Rows[index].Cells[2].Value = newIpAddress;
                dataGridView1.Rows[index].Cells[8].Style.BackColor = Utility.IsEven(index) ? Color.White : evenRowDefaultColor;
                var gnz = node as Gonzo;
                if (gnz != null && gnz.IsPowerShareX)
                {
                    // Not awaited, so for PowerShareX devices the mask, gateway, DHCP and status
                    // cells may be overwritten again after this loop has finished.
                    UpdatePsxNetworkStatus(gnz, newIpAddress);
                }
            }
        }

        /// <summary>
        /// Reads a PowerShareX device's live network settings and writes them into the row whose
        /// column 2 IP equals the reported IP. It also sets the node's NetworkType from the
        /// reported DHCP mode. Statuses are cached on IDEForm by lower-case colon MAC. The device
        /// is queried again only when the cache is empty or IsPsxNetworkChanged is set.
        /// </summary>
        private async void UpdatePsxNetworkStatus(Gonzo gnz, string ipAddress)
        {
            var macAddr = gnz.MacAddress.Replace("-", ":").ToLower();

            if (IDEForm.Instance.PsxNetworkStatuses == null ||
                IDEForm.Instance.PsxNetworkStatuses.Count() == 0 ||
                IDEForm.Instance.IsPsxNetworkChanged == true)
            {
                // The scanner call runs on a worker thread. Awaiting it from the UI thread brings
                // the grid updates below back onto the UI thread.
                var res = await Task.Run<string[]> (() => Scanner.Instance.GetPsxNetworkStatuses(ipAddress));

                // The cache is replaced with a dictionary holding only this device. Entries for
                // other devices are dropped, and a later call for another device with the flag
                // clear returns at the key check below.
                IDEForm.Instance.PsxNetworkStatuses = new Dictionary<string, string[]>()
                {
                    { macAddr, res }
                };
            }

            // The change flag is cleared whether or not a query ran, so only the first call after
            // a change fetches fresh data.
            IDEForm.Instance.IsPsxNetworkChanged = false;

            if (IDEForm.Instance.PsxNetworkStatuses == null || 
                IDEForm.Instance.PsxNetworkStatuses.Count() == 0 ||
                IDEForm.Instance.PsxNetworkStatuses.ContainsKey(macAddr) == false)
            {
                return;
            }

            var psxStatuses = IDEForm.Instance.PsxNetworkStatuses[macAddr];
            if (psxStatuses == null || psxStatuses.Length < 4)
            {
                return;
            }

            // The status array is read as IP, gateway, mask and DHCP mode, in that order, so it
            // needs at least 4 entries.
            var currentIp = psxStatuses[0].ToString();
            var targetIndex = -1;

            for (var r = 0; r < dataGridView1.RowCount; r++)
            {
                if (currentIp.Equals(dataGridView1.Rows[r].Cells[2].Value.ToString()))
                {
                    // The matching row's current position is used, so the values go to this
                    // device's row even after a sort.
                    targetIndex = r;
                    break;
                }
            }

            if (targetIndex < 0)
            {
                return;
            }
            var gateway = psxStatuses[1].ToString();
            var subMask = psxStatuses[2].ToString();
            // Only the fourth entry's suffix is checked. Text ending in ":dynamic" counts as DHCP,
            // and any other text counts as a fixed IP.
            var isDhcp = psxStatuses[3].ToString().EndsWith(":dynamic");

            gnz.NetworkType = isDhcp ? NetworkTypeType.DHCP : NetworkTypeType.Fixed_IP;

            dataGridView1.Rows[targetIndex].Cells[5].Value = subMask;
            dataGridView1.Rows[targetIndex].Cells[7].Value = gateway;
            dataGridView1.Rows[targetIndex].Cells[8].Value = isDhcp ? DHCP : STATIC;
            dataGridView1.Rows[targetIndex].Cells[9].Value = "";
        }

        /// <summary>
        /// Clears columns 4, 5, 7 and 9 in every row before filling them, so rows without serial
        /// settings show blank cells and no values are left from the network layout. Only ESP and
        /// Frank nodes get baud rate, bit length and parity, and only when IDEForm returns settings
        /// for them.
        /// </summary>
        private void ReloadSerialColumns()
        {
            for (var index = 0; index < dataGridView1.RowCount; ++index)
            {
                dataGridView1.Rows[index].Cells[9].Value = string.Empty;
                dataGridView1.Rows[index].Cells[7].Value = string.Empty;
                dataGridView1.Rows[index].Cells[5].Value = string.Empty;
                dataGridView1.Rows[index].Cells[4].Value = string.Empty;
                var node = GetNodeInRow(index);
                if (node == null)
                {
                    continue;
                }

                if ((node is ESP || node is Frank))
                {
                    var flexibleNode = node as FlexibleNetworkTypeNode;
                    var parameters = IDEForm.Instance.GetSerialPortSettings(flexibleNode);
                    if (parameters != null)
                    {
                        dataGridView1.Rows[index].Cells[7].Value = parameters.ParityString;
                        dataGridView1.Rows[index].Cells[5].Value = parameters.BitLength.ToString();
                        dataGridView1.Rows[index].Cells[4].Value = parameters.BaudRate.ToString();
                    }
                }
                dataGridView1.Rows[index].Cells[9].Style.BackColor = Utility.IsEven(index) ? Color.White : evenRowDefaultColor;
            }
        }

        /// <summary>
        /// Sets the column 9 status and colour for every row from a subnet check against
        /// projectMask and projectPrefix. Unless oneSelectionConstraint is set, it also sets the
        /// check box. Gateway and IP are read back from grid columns 7 and 2, so
        /// ReloadNetworkColumns has to have filled them first.
        /// </summary>
        private void UpdateNetworkInfoStatus()
        {
            if (dataGridView1.Rows.Count <= 0)
            {
                return;
            }

            for (var i = 0; i < dataGridView1.RowCount; ++i)
            {
                var node = GetNodeInRow(i);
                if (node == null)
                {
                    var ipAddress = dataGridView1.Rows[i].Cells[2].Value.ToString();
                    if (!String.IsNullOrEmpty(ipAddress))
                    {
                        // This compares the device name with the name column 1, as used in
                        // ReloadNetworkColumns.
                        var targetEP = DanteNetworkController.Instance.GetEndpointsOutOfProjNw().Values.FirstOrDefault(v => v.DeviceName.Equals(dataGridView1.Rows[i].Cells[1].Value));
                        if (targetEP != null)
                        {
                            var deviceType = TypeNumberAttribute.Get(targetEP.DeviceProductType, -1);

                            var netspNode = IDEForm.Instance.GetAbstractNodes<SmartNode>(deviceType).Where(x => x.LabelString.Equals(targetEP.DeviceName)).FirstOrDefault();

                            // An out-of-project endpoint gets a status only when a SmartNode with
                            // the same label answers pings. The status is blank when its IP falls
                            // inside the project subnet and OutOfNetwork when it does not.
                            if (netspNode != null && netspNode.IsPingValid)
                            {
                                var inSubnetRange = GatewayManager.Instance.InSubnetRange(projectMask, projectPrefix, ipAddress);
                                dataGridView1.Rows[i].Cells[9].Style.BackColor = inSubnetRange ? upToDateColor : outOfProjectColor;
                                dataGridView1.Rows[i].Cells[9].Value = inSubnetRange ? "" :  OutOfNetwork;
                            }
                            else
                            {
                                dataGridView1.Rows[i].Cells[9].Style.BackColor = Utility.IsEven(i) ? Color.White : evenRowDefaultColor;
                                dataGridView1.Rows[i].Cells[9].Value = string.Empty;
                            }
                        }
                    }
                    continue;
                }

                // A project node counts as in the subnet only if three tests pass in turn: its
                // mask equals the project mask; its gateway cell has an address index of 0 or more
                // in that mask (checked only when node.Gateway is non-null); and its IP cell is in
                // the subnet range. For example, with a matching mask, a null gateway and an IP
                // outside the range, the row shows OutOfNetwork.
                var nodeMask = node.GatewayMask;
                var nodeGateway = node.Gateway;
                var nodeIsInSubnet = nodeMask == projectMask;
                if (nodeIsInSubnet)
                {
                    if (nodeGateway != null)
                    {
                        var gateway = dataGridView1.Rows[i].Cells[7].Value.ToString();
                        nodeIsInSubnet = GatewayManager.Instance.GetAddressIndex(projectMask, gateway) >= 0;
                    }
                    if (nodeIsInSubnet)
                    {
                        var ip = dataGridView1.Rows[i].Cells[2].Value.ToString();
                        nodeIsInSubnet = GatewayManager.Instance.InSubnetRange(projectMask, projectPrefix, ip);
                    }
                }

                var stackString = string.Empty;

                Color backColor;
                if (!nodeIsInSubnet)
                {
                    backColor = outOfProjectColor;
                    stackString = OutOfNetwork;
                }
                else
                {
                    backColor = upToDateColor;
                }
                dataGridView1.Rows[i].Cells[9].Style.BackColor = backColor;
                dataGridView1.Rows[i].Cells[9].Value = stackString;

                if (!oneSelectionConstraint)
                {
                    var cell = (DataGridViewCheckBoxCell)dataGridView1.Rows[i].Cells[0];
                    // Rows with a Dante endpoint carrier card are always unchecked and locked.
                    // Other rows are checked exactly when they are outside the subnet.
                    if (IsNorvivexEndpointAttribute.IsDefined((DanteEnums.CarrierCard)SerializationTagAttribute.DeserializeEnum(dataGridView1.Rows[i].Cells[3].Value.ToString(), DanteEnums.CarrierCard.Unknown)))
                    {
                        cell.Value = cell.FalseValue;
                        cell.ReadOnly = true;
                    }
                    else if (nodeIsInSubnet == false)
                    {
                        if (cell.Value != cell.TrueValue)
                            cell.Value = cell.TrueValue;
                    }
                    else
                    {
                        if (cell.Value != cell.FalseValue)
                            cell.Value = cell.FalseValue;
                    }
                }
            }
            
            // When GetSelectedRow returns -2 under the one-selection constraint, all boxes are
            // cleared before the network info is loaded.
            if(GetSelectedRow() == -2 && oneSelectionConstraint)
            {
                UncheckAll();
            }

            LoadNetworkInfo();
        }

        /// <summary>
        /// Checks every Gonzo, Redline or Inferno network node whose NetworkType matches the
        /// request (DHCP when findDhcp is true, Fixed_IP when false), and unchecks every other row.
        /// That includes rows with no node and rows that are not NetworkNodes. It then applies the
        /// same one-selection check and LoadNetworkInfo call as UpdateNetworkInfoStatus.
        /// </summary>
        private void SelectDhcpDevices(bool findDhcp)
        {
            if (dataGridView1.Rows.Count <= 0)
            {
                return;
            }

            // Find all DHCP / Static devices
            var networkType = (findDhcp ? NetworkTypeType.DHCP : NetworkTypeType.Fixed_IP);
            for (var index = 0; index < dataGridView1.RowCount; ++index)
            {
                var node = GetNodeInRow(index) as NetworkNode;
                var cboxCell = (DataGridViewCheckBoxCell) dataGridView1.Rows[index].Cells[0];
                if (node != null && node.NetworkType == networkType &&
                    (node is Gonzo || node.IsRedline() || node.IsInferno()))
                {
                    if (cboxCell.Value != cboxCell.TrueValue)
                        cboxCell.Value = cboxCell.TrueValue;
                }
                else
                {
                    if (cboxCell.Value != cboxCell.FalseValue)
                        cboxCell.Value = cboxCell.FalseValue;
                }
            }
            if(GetSelectedRow() == -2 && oneSelectionConstraint)
            {
                UncheckAll();
            }
            LoadNetworkInfo();
        }

        // VoIP methods

        private string GetVoipIpFromControl()
        {
            return string.Empty +
                   voipIpOctet1.Text + "." +
                   voipIpOctet2.Text + "." +
                   voipIpOctet3.Text + "." +
                   voipIpOctet4.Text;
        }

        private string GetVoipNetmaskFromControl()
        {
            return string.Empty +
                   voipMaskOctet1.Text + "." +
                   voipMaskOctet2.Text + "." +
                   voipMaskOctet3.Text + "." +
                   voipMaskOctet4.Text;
        }

        private string GetVoipGatewayFromControl()
        {
            return string.Empty +
                   voipGatewayOctet1.Text + "." +
                   voipGatewayOctet2.Text + "." +
                   voipGatewayOctet3.Text + "." +
                   voipGatewayOctet4.Text;
        }

        // IP Address methods

        private void PopulateIpAddress(string addr)
        {
            // Text with fewer than four dot-separated parts leaves the boxes unchanged. Parts
            // after the fourth are ignored.
            var tokens = addr.Split('.');
            if (tokens.Length >= 4)
            {
                octet1.Text = tokens[0];
                octet2.Text = tokens[1];
                octet3.Text = tokens[2];
                octet4.Text = tokens[3];
            }
        }
    }
}
