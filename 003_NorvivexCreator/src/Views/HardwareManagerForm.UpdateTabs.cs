/*
 * Fills the hardware manager's device grid for the firmware, AEC and Dante update tabs, writing
 * each row's current version, latest version, selectable versions and a colored status. Each row
 * is read from its project node or, when it has none, from a Dante endpoint outside the project
 * network. Each Select…Tab method returns early when currentTabSelection equals its tab index,
 * unless forceUpdate is set. Otherwise it clears the checks, hides the device settings widgets,
 * rebuilds the columns and walks every row. Firmware rows find their latest version through the
 * _deviceVersions handlers, type-specific firmware lists or the firmwareVersions dictionary, and
 * out-of-date rows with a known version are checked. The AEC and Dante tabs attach handlers to
 * AecUpdateManager and DanteNetworkController so their rows refresh as updates or devices change,
 * and the matching Unselect methods detach those handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.LegoLib;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Net;
using Norvivex.Creator.Config;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Net.Firmware;
using Norvivex.Creator.Net.Firmware.Aec;
using System.ComponentModel.Design;
using System.Net;
using Norvivex.Creator.Net.Dante;

namespace Norvivex.Creator.Views
{
    public partial class HardwareManagerForm : Form, IAsyncIPUpdateTask
    {
        //----------------------------
        // == Firmware Update Setup ==
        //----------------------------
        private void SelectFwUpdateTab(bool forceUpdate = false)
        {
            // The early-return index depends on usbMode: it is 0 in USB mode and 2 otherwise.
            // Setting forceUpdate always rebuilds the tab.
            if (usbMode)
            {
                if (!forceUpdate &&
                    this.currentTabSelection == 0)
                {
                    return;
                }
            }
            else
            {
                if (!forceUpdate &&
                    this.currentTabSelection == 2)
                {
                    return;
                }
            }
            // oneSelectionConstraint is cleared and every check removed before the rows are
            // rebuilt. Rows are re-checked further down according to their computed status.
            this.oneSelectionConstraint = false;
            UncheckAll();
            // Other passes can leave the checkbox column read-only: the AEC tab locks rows without
            // AEC, and this method locks unreachable out-of-network endpoints below. Every row is
            // therefore unlocked before it is judged again.
            for (int row = 0; row < dataGridView1.RowCount; ++row)
            {
                dataGridView1.Rows[row].Cells[0].ReadOnly = false;
            }
            HideDeviceAreaWidgets();
            SetupFwColumns();
           
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                // Clearing the current-version, combo, status and column 8 cells first means a row
                // that leaves through continue below is shown blank. Without this, it would keep
                // values from another tab or an earlier pass.
                dataGridView1.Rows[i].Cells[4].Value = string.Empty;
                dataGridView1.Rows[i].Cells[6].Value = string.Empty;
                dataGridView1.Rows[i].Cells[9].Value = string.Empty;
                dataGridView1.Rows[i].Cells[8].Value = string.Empty;

                // latestVersion stays null unless some branch finds firmware, which leads to the
                // Unavailable status below. attemptIndex and failIndex stay -1 unless the device
                // is looked up in fwAttemptList and fwFailureList, so a row that is never looked
                // up cannot show FailedStatus.
                FileVersion latestVersion = null;
                var isOutOfDate = false;
                bool aecUpdateRequired = false;
                int attemptIndex = -1, failIndex = -1;
                // The column 6 combo cell is handed to the helpers and branches below, which fill
                // its items and preselect the newest version.
                var availableVersions = (DataGridViewComboBoxCell)dataGridView1.Rows[i].Cells[6];
                var currentFw = string.Empty;
                
                // A null node means the row has no project node. The row is then matched, by the
                // name in column 1, against Dante endpoints outside the project network.
                var smartNode = GetNodeInRow(i);

                if (smartNode == null)
                {
                    //--------------------------------
                    // Support for EPs outside Proj NW
                    //--------------------------------
                    var depDevices = DanteNetworkController.Instance.GetEndpointsOutOfProjNw().Values;
                    string deviceName = dataGridView1.Rows[i].Cells[1].Value.ToString();

                    // Names are compared exactly, and when several endpoints share a name the
                    // first one found is used.
                    var targetEP = depDevices.Where(ep => ep.DeviceName.Equals(deviceName)).FirstOrDefault();
                    if (targetEP != null)
                    {
                        int typeNumber = TypeNumberAttribute.Get(targetEP.DeviceProductType, -1);
                        // The endpoint counts as present in the project only if a project
                        // SmartNode exists with the same type number (-1 when the product type has
                        // none) and a label equal to the endpoint's name.
                        var targetMappedNode = IDEForm.Instance.GetAbstractNodes<SmartNode>(typeNumber).Where(x => x.LabelString.Equals(targetEP.DeviceName)).FirstOrDefault();

                        //---------------------------------
                        // Check if EP is virtually in proj
                        //---------------------------------
                        if (targetMappedNode == null || targetMappedNode.IsPingValid == false)
                        {
                            //---------------
                            // Disable Select
                            //---------------
                            var tmpCell = (DataGridViewCheckBoxCell)(dataGridView1.Rows[i].Cells[0]);
                            // An endpoint with no matching node, or with an invalid ping, is
                            // unchecked and locked, and its status cell gets the alternating row
                            // color. Its versions are still read and shown below.
                            tmpCell.Value = tmpCell.FalseValue;
                            tmpCell.ReadOnly = true;
                            dataGridView1.Rows[i].Cells[9].Style.BackColor = Utility.IsEven(i) ? Color.White : evenRowDefaultColor;
                        }

                        // Without a firmware string from the endpoint's primary IP address, the
                        // row is skipped and stays blank.
                        var fwString = IDEForm.Instance.GetFirmwareString(targetEP.PrimaryIPAddress);
                        if (string.IsNullOrEmpty(fwString))
                        {
                            continue;
                        }
                        var fileVersion = new FileVersion(new Version(fwString));
                        currentFw = fileVersion.ToString();
                        // A version that renders as "v0.000" is shown as UNKNOWN. That also keeps
                        // the row from being auto-checked further down.
                        dataGridView1.Rows[i].Cells[4].Value = currentFw.Equals("v0.000") ? UNKNOWN : currentFw;

                        // The helper fills latestVersion, isOutOfDate, the combo and the list
                        // indices only for product types marked as Norvivex endpoints. Its return
                        // value decides whether the row goes on to the status step.
                        if (SelectFwUpdateTabForEPsOutOfProjNw(targetEP, fileVersion, availableVersions,
                            ref attemptIndex, ref failIndex, out latestVersion, out isOutOfDate))
                        {
                            //--------------------------
                            // Allow selection of update
                            // Do nothing
                            //--------------------------
                        }
                        else
                        {
                            // Endpoints that are not marked as Norvivex endpoints are left with
                            // blank cells and get no status.
                            continue;
                        }
                    }
                    else
                    {
                        // No endpoint of that name was found, so the row is logged and left blank.
                        ApplicationLog.Debug("HWM::SelectFwUpdateTab", "ERROR --- Couldn't find target EP!");
                        continue;
                    }
                }
                else
                {

                    // deviceVersionNumber may stay null. It is passed as-is to the handlers and to
                    // the IsNewerThan comparisons below.
                    FileVersion deviceVersionNumber = null;
                    //------------
                    // PSX Wrapper
                    //------------
                    var psx = smartNode as Gonzo;
                    // Both branches first try GetDeviceVersionNumber for the row. When it returns
                    // null, a PowerShare X node falls back to "v" plus its FirmVersion, while
                    // other nodes use the firmware string looked up by IP address, with null
                    // turned into an empty string.
                    if (psx != null && psx.IsPowerShareX)
                    {
                        deviceVersionNumber = GetDeviceVersionNumber(i);
                        if (deviceVersionNumber != null)
                        {
                            currentFw = deviceVersionNumber.ToString();
                        }
                        else
                        {
                            currentFw = "v" + psx.FirmVersion;
                        }
                    }
                    else
                    {
                        deviceVersionNumber = GetDeviceVersionNumber(i);
                        if (deviceVersionNumber != null)
                        {
                            currentFw = deviceVersionNumber.ToString();
                        }
                        else
                        {
                            currentFw = IDEForm.Instance.GetFirmwareString(smartNode.IPAddress) ?? string.Empty;
                        }
                    }
                    //-------------------------
                    // Replace all 0.000 values
                    //-------------------------
                    dataGridView1.Rows[i].Cells[4].Value = currentFw.Equals("v0.000") ? UNKNOWN : currentFw;

                    // The first handler whose Handle returns true wins, and FirstOrDefault stops
                    // there. Because latestVersion is an out argument, each handler tried writes
                    // it. When none matches, it holds whatever the last handler wrote, and the
                    // type branches below may overwrite it; with no handlers at all it stays null.
                    var matchingVersion = _deviceVersions.FirstOrDefault(x =>
                        x.Handle(smartNode, availableVersions, deviceVersionNumber, out latestVersion, ref isOutOfDate));

                    //----------------------- 
                    // Check for AEC In ESP00
                    //-----------------------
                    if (matchingVersion == null)
                    {
                        // An unmatched Gonzo that is not a PowerShare X is reported in a message
                        // box, marked not out of date and given "xxx" as its current version. An
                        // unmatched PowerShare X falls through with whatever the handlers left.
                        if (smartNode is Gonzo)
                        {
                            if (psx != null)
                            {
                                if (!psx.IsPowerShareX)
                                {
                                    MessageBox.Show("In Hardware Manager Update Firmware: " + psx.DeviceType + " not recognised DeviceType");
                                    isOutOfDate = false;
                                    currentFw = "xxx";
                                }
                            }
                        }
                        else if (smartNode is ESP)
                        {
                            var esp = smartNode as ESP;

                            // The row shows FailedStatus only when the device is found in both the
                            // attempt list and the failure list.
                            attemptIndex = DeviceIndexInList(esp, fwAttemptList);
                            failIndex = DeviceIndexInList(esp, fwFailureList);

                            // Type number 0 picks between the ESP00 list and the ESP88 list by
                            // DeviceType. For other type numbers, CSP devices use the CSP list and
                            // the rest use the ESP88f list. Each branch changes nothing when its
                            // latest file version is null.
                            if (smartNode.TypeNumber == 0)
                            {
                                if (esp.DeviceType == DeviceTypes.ESP00)
                                {
                                    if (latestEsp00FwFileVersion != null)
                                    {
                                        // isOutOfDate is true when the newest file is newer than
                                        // the device's version. The combo is then filled from the
                                        // matching list with the newest version preselected.
                                        isOutOfDate = latestEsp00FwFileVersion.IsNewerThan(deviceVersionNumber);
                                        latestVersion = latestEsp00FwFileVersion;
                                        VersionHelper.PopulateVersionCombo(esp00FwList, availableVersions);
                                        availableVersions.Value = latestVersion.ToString();
                                    }
                                }
                                else
                                {
                                    if (latestEsp88FwFileVersion != null)
                                    {
                                        isOutOfDate = latestEsp88FwFileVersion.IsNewerThan(deviceVersionNumber);
                                        latestVersion = latestEsp88FwFileVersion;
                                        VersionHelper.PopulateVersionCombo(esp88FwList, availableVersions);
                                        availableVersions.Value = latestVersion.ToString();
                                    }
                                }
                            }
                            else if (esp.IsCspDevice())
                            {
                                if (latestCspFwFileVersion != null)
                                {
                                    isOutOfDate = latestCspFwFileVersion.IsNewerThan(deviceVersionNumber);
                                    latestVersion = latestCspFwFileVersion;
                                    VersionHelper.PopulateVersionCombo(cspFwList, availableVersions);
                                    availableVersions.Value = latestVersion.ToString();
                                }
                            }
                            else
                            {
                                if (latestEsp88fFwFileVersion != null)
                                {
                                    isOutOfDate = latestEsp88fFwFileVersion.IsNewerThan(deviceVersionNumber);
                                    latestVersion = latestEsp88fFwFileVersion;
                                    VersionHelper.PopulateVersionCombo(esp88fFwList, availableVersions);
                                    availableVersions.Value = latestVersion.ToString();
                                }
                            }

                            // A pending AEC update is one that exists and is not Completed. It
                            // only sets the status to AecOutOfDate when the firmware itself is
                            // current, and it never auto-checks the row.
                            if (esp.HasAec())
                            {
                                var aecUpdateInfo = AecUpdateManager.Instance.GetAecUpdate(esp);
                                aecUpdateRequired = aecUpdateInfo != null && aecUpdateInfo.Status != AecUpdateStatus.Completed;
                            }
                        }
                        else if (smartNode is Duplo)
                        {
                            // Duplo uses the cc64 firmware list, with the same attempt and failure
                            // lookup as ESP.
                            var cc64 = smartNode as Duplo;

                            attemptIndex = DeviceIndexInList(cc64, fwAttemptList);
                            failIndex = DeviceIndexInList(cc64, fwFailureList);

                            if (latestCc64FwFileVersion != null)
                            {
                                isOutOfDate = latestCc64FwFileVersion.IsNewerThan(deviceVersionNumber);
                                latestVersion = latestCc64FwFileVersion;
                                VersionHelper.PopulateVersionCombo(cc64FwList, availableVersions);
                                availableVersions.Value = latestVersion.ToString();
                            }
                        }
                        else if (smartNode is Technic)
                        {
                            var cc16 = smartNode as Technic;

                            if (latestCc16FwFileVersion != null)
                            {
                                // For Technic, the device version is parsed from FirmVersion
                                // instead of coming from GetDeviceVersionNumber. Technic and Gonzo
                                // rows never fill the attempt or failure indices, so they never
                                // show FailedStatus.
                                deviceVersionNumber = Norvivex.Creator.General.FileVersion.Parse(cc16.FirmVersion);
                                isOutOfDate = latestCc16FwFileVersion.IsNewerThan(deviceVersionNumber);
                                latestVersion = latestCc16FwFileVersion;
                                VersionHelper.PopulateVersionCombo(cc16FwList, availableVersions);
                                availableVersions.Value = latestVersion.ToString();
                            }
                        }
                        else
                        {
                            // Any remaining node type goes to the endpoint/BMW helper. A false
                            // return skips to the next row, leaving its cells blank.
                            if (!SelectFwUpdateTabForSmartNode(smartNode, deviceVersionNumber, availableVersions,
                                    ref attemptIndex, ref failIndex, ref latestVersion, ref isOutOfDate))
                            {
                                // A node that is neither an endpoint nor a BMW gets no latest
                                // version or status, and the remaining rows are still processed.
                                continue;
                            }
                        }
                    }
                }
                //---------------------
                // Build Unavailable UI
                //---------------------
                if (latestVersion == null)
                {
                    // A null latestVersion here means no handler, branch or firmware list supplied
                    // one.
                    dataGridView1.Rows[i].Cells[9].Value = Unavailable;
                    dataGridView1.Rows[i].Cells[9].Style.BackColor = unavailableColor;
                }
                //-------------------------
                // Build Firmware Update UI
                //-------------------------
                else
                {
                    // When the preselected combo value contains "v" and not "_build", the current
                    // version is cut at its first underscore before it is displayed. For example,
                    // "v1.200_abc" becomes "v1.200", and a cut value of "v0.000" is shown as
                    // UNKNOWN.
                    if (availableVersions.Value.ToString().Contains("v") && !availableVersions.Value.ToString().Contains("_build"))
                    {
                        //-----------------------------------------------------------
                        // Remove the PrincessLeia Version appended to the End of CC
                        //-----------------------------------------------------------
                        var currentValue = currentFw.Split(new char[] { '_' })[0];
                        //-------------------------
                        // Replace all 0.000 values
                        //-------------------------
                        dataGridView1.Rows[i].Cells[4].Value = currentValue.Equals("v0.000") ?
                        UNKNOWN : currentValue;
                    }

                    // Status precedence is: failure (device in both lists), then firmware out of
                    // date, then a pending AEC update, then UpToDate. OutOfDate and AecOutOfDate
                    // share outOfProjectColor.
                    var status = UpToDate;
                    //----------------------------------
                    // First we want to see any Failures
                    //----------------------------------
                    if (attemptIndex >= 0 && failIndex >= 0)
                    {
                        dataGridView1.Rows[i].Cells[9].Style.BackColor = failedColor;
                        status = FailedStatus;
                    }
                    else if (isOutOfDate)
                    {
                        dataGridView1.Rows[i].Cells[9].Style.BackColor = outOfProjectColor;
                        status = OutOfDate;
                    }
                    else if (aecUpdateRequired)
                    {
                        dataGridView1.Rows[i].Cells[9].Style.BackColor = outOfProjectColor;
                        status = AecOutOfDate;
                    }
                    else
                    {
                        dataGridView1.Rows[i].Cells[9].Style.BackColor = upToDateColor;
                    }

                    var selectedCell = (DataGridViewCheckBoxCell)dataGridView1.Rows[i].Cells[0];

                    // Only rows whose firmware is out of date and whose current version is known
                    // are checked and selected. Every other row is unchecked and deselected, so
                    // this pass replaces any earlier check state.
                    if (isOutOfDate && !dataGridView1.Rows[i].Cells[4].Value.Equals(UNKNOWN))
                    {
                        if (selectedCell.Value != selectedCell.TrueValue)
                        {
                            selectedCell.Value = selectedCell.TrueValue;
                        }
                        if (!selectedCell.Selected)
                        {
                            selectedCell.Selected = true;
                        }
                    }
                    else
                    {
                        if (selectedCell.Value != selectedCell.FalseValue)
                        {
                            selectedCell.Value = selectedCell.FalseValue;
                        }
                        if (selectedCell.Selected)
                        {
                            selectedCell.Selected = false;
                        }
                    }
                    if (latestVersion != null)
                    {
                        // Column 5 shows the newest version found for the row.
                        dataGridView1.Rows[i].Cells[5].Value = latestVersion.ToString();
                    }
                    else
                    {
                        dataGridView1.Rows[i].Cells[5].Value = string.Empty;
                    }
                    dataGridView1.Rows[i].Cells[9].Value = status;
                }
            }
            // The form is resized once, after all rows are filled.
            ResizeForm(false);
        }

        /// <summary>
        /// Handles nodes that are a NorvivexEndpoint or a BMW. It looks them up in the attempt and
        /// failure lists and, when firmwareVersions has files for the device type string, sets
        /// isOutOfDate and latestVersion from the newest file and fills the combo. It returns true
        /// for either type even when no files are known, leaving latestVersion and isOutOfDate as
        /// the caller had them; any other node returns false and changes nothing.
        /// </summary>
        private bool SelectFwUpdateTabForSmartNode(NetworkDevice smartNode, FileVersion deviceVersionNumber,
            DataGridViewComboBoxCell availableVersions, ref int attemptIndex, ref int failIndex,
            ref FileVersion latestVersion, ref bool isOutOfDate)
        {
            // deviceType keeps "EMPTY" only when neither cast succeeds, and in that case the
            // dictionary is not consulted.
            var deviceType = "EMPTY";
            bool isSmartDevice = false;
            var ep = smartNode as NorvivexEndpoint;
            if (ep != null)
            {
                deviceType = ep.GetDeviceTypeString();
                isSmartDevice = true;
            }
            // If a node were both types, the BMW's type string would be used, since it is assigned
            // second.
            var bmw = smartNode as BMW;
            if (bmw != null)
            {
                deviceType = bmw.GetDeviceTypeString();
                isSmartDevice = true;
            }

            if (ep != null || bmw != null)
            {
                attemptIndex = DeviceIndexInList(smartNode, fwAttemptList);
                failIndex = DeviceIndexInList(smartNode, fwFailureList);
                
                if (firmwareVersions.ContainsKey(deviceType))
                {
                    // Max relies on FileVersion ordering. For a reference type an empty list gives
                    // null, which the check below skips.
                    var fileVersion = firmwareVersions[deviceType].Max();

                    if (fileVersion != null)
                    {
                        isOutOfDate = fileVersion.IsNewerThan(deviceVersionNumber);
                        latestVersion = fileVersion;
                        VersionHelper.PopulateVersionCombo(firmwareVersions[deviceType], availableVersions);
                        availableVersions.Value = latestVersion.ToString();
                    }
                }
            }
            return isSmartDevice;
        }

        /// <summary>
        /// Performs the same lookup as for project endpoints, but for an out-of-network Dante
        /// device. The out parameters are reset first, only product types marked with
        /// IsNorvivexEndpointAttribute are handled, and the firmwareVersions key is
        /// ProductTypeStringNonNorvivex. The return value tells the caller whether to keep the row.
        /// </summary>
        private bool SelectFwUpdateTabForEPsOutOfProjNw(DanteDevice danteInfo, FileVersion deviceVersionNumber,
            DataGridViewComboBoxCell availableVersions, ref int attemptIndex, ref int failIndex,
            out FileVersion latestVersion, out bool isOutOfDate)
        {
            latestVersion = null;
            isOutOfDate = false;
            var deviceType = danteInfo.ProductTypeStringNonNorvivex;
            bool isSmartDevice = IsNorvivexEndpointAttribute.IsDefined(danteInfo.DeviceProductType);

            if (isSmartDevice)
            {
                attemptIndex = DeviceIndexInList(danteInfo, fwAttemptList);
                failIndex = DeviceIndexInList(danteInfo, fwFailureList);

                if (firmwareVersions.ContainsKey(deviceType))
                {
                    var fileVersion = firmwareVersions[deviceType].Max();

                    if (fileVersion != null)
                    {
                        isOutOfDate = fileVersion.IsNewerThan(deviceVersionNumber);
                        latestVersion = fileVersion;
                        VersionHelper.PopulateVersionCombo(firmwareVersions[deviceType], availableVersions);
                        availableVersions.Value = latestVersion.ToString();
                    }
                }
            }
            return isSmartDevice;
        }

        private static bool IsEngineeringVersion(FileVersion version)
        {
            // Major versions 90 through 99 count as engineering versions. For example, 95.1 is
            // one, while 89.0 and 100.0 are not.
            return version.Version.Major >= 90 && version.Version.Major < 100;
        }

        /// <summary>
        /// Undoes the subscriptions made by SelectAecUpdateTab. Updates removed in the meantime
        /// already lost their handler in AecUpdatesChanged, so only the current Updates collection
        /// needs to be walked.
        /// </summary>
        private void UnselectAecUpdateTab()
        {
            AecUpdateManager.Instance.UpdatesChanged -= AecUpdatesChanged;
            foreach (var update in AecUpdateManager.Instance.Updates)
            {
                update.Updated -= AecUpdateUpdated;
            }
        }

        private void UnselectDanteUpdateTab()
        {
            // Removes the DanteDeviceDiscovered handler that SelectDanteUpdateTab attached.
            DanteNetworkController.Instance.DanteDeviceDiscovered -= DanteDeviceDiscovered;
        }

        /// <summary>
        /// Maps each ESP shown in the grid to its row, so event handlers can find rows by device.
        /// If one ESP appeared in several rows, the last of those rows would be kept.
        /// </summary>
        private Dictionary<ESP, DataGridViewRow> GetEspRows()
        {
            var espRows = new Dictionary<ESP, DataGridViewRow>();
            for (var row = 0; row < dataGridView1.RowCount; ++row)
            {
                var node = GetNodeInRow(row) as ESP;
                if (node != null)
                {
                    espRows[node] = dataGridView1.Rows[row];
                }
            }
            return espRows;
        }

        private void HideDeviceAreaWidgets()
        {
            // Hides the port/mode controls and the settings group boxes, leaving only the grid
            // visible for the update tabs.
            SetPortOrModeVisibility(PortOrModeVisibility.Hidden);
            NetworkGroupBox.Visible = false;
            DeviceNameGroupBox.Visible = false;
            MacAddressGroupBox.Visible = false;
            this.currentSettingsGroup.Visible = false;
            //---------------------------------------
            // VOIP Settings should not show up at all
            //---------------------------------------
            this.groupBoxVoip.Visible = false;
        }

        //---------------------------
        // == AEC Update Management ==
        //---------------------------
        private void SelectAecUpdateTab(bool forceUpdate = false)
        {
            // The AEC tab uses index 3 regardless of usbMode.
            if (!forceUpdate && this.currentTabSelection == 3)
            {
                return;
            }
            this.oneSelectionConstraint = false;
            UncheckAll();
            HideDeviceAreaWidgets();
            // Handlers are attached before the rows are loaded. Each one added here has to be
            // removed by UnselectAecUpdateTab or AecUpdatesChanged, or its events keep refreshing
            // rows after the tab is left.
            AecUpdateManager.Instance.UpdatesChanged += AecUpdatesChanged;
            foreach (var update in AecUpdateManager.Instance.Updates)
            {
                update.Updated += AecUpdateUpdated;
            }
            ResizeForm(false);
            // The columns are set up before LoadAecUpdateInfo writes into them.
            SetupAecColumns();
            LoadAecUpdateInfo();
        }

        /// <summary>
        /// Rows with no value in ColRowIndex are left untouched. ESPs with AEC get a full refresh,
        /// and every other row is locked, unchecked, cleared (including the combo's items) and
        /// given its alternating background.
        /// </summary>
        private void LoadAecUpdateInfo()
        {
            for (int index = 0; index < dataGridView1.RowCount; ++index)
            {
                var deviceRow = dataGridView1.Rows[index];
                if (deviceRow.Cells[ColRowIndex].Value != null)
                {
                    var esp = GetNodeInRow(index) as ESP;
                    if (esp != null && esp.HasAec())
                    {
                        RefreshAecUpdateRow(deviceRow, esp);
                    }
                    else
                    {
                        var selectedCell = (DataGridViewCheckBoxCell)deviceRow.Cells[0];
                        selectedCell.ReadOnly = true;
                        selectedCell.Value = selectedCell.FalseValue;
                        deviceRow.Cells[4].Value = string.Empty;  // Start Version
                        deviceRow.Cells[6].Value = string.Empty;  // Available Updates
                        ((DataGridViewComboBoxCell)deviceRow.Cells[6]).Items.Clear();
                        deviceRow.Cells[9].Value = string.Empty;  // Update Status
                        deviceRow.Cells[9].Style.BackColor = Utility.IsEven(index) ? Color.White : evenRowDefaultColor;
                    }
                }

            }
        }

        /// <summary>
        /// Fills one ESP row for the AEC tab. The start and latest columns both show the current
        /// AEC version, and the status, target version and color come from the device's pending
        /// AecUpdate, if there is one. The combo lists every aecFwList version and preselects the
        /// target when it is listed, otherwise the last entry (null if the list is empty). For
        /// example, with no pending update the target is the current version, so a device on a
        /// listed version has that version selected.
        /// </summary>
        private void RefreshAecUpdateRow(DataGridViewRow deviceRow, ESP esp)
        {
            var currentAecVersion = esp.GetAecFirmwareVersion();
            // Only a device with no readable AEC version and no AEC gets Unavailable. A device
            // that has AEC but no readable version still gets the combo, with an empty current
            // version.
            if (currentAecVersion == null && !esp.HasAec())
            {
                deviceRow.Cells[4].Value = string.Empty;  // Start Version
                deviceRow.Cells[9].Value = Unavailable;  // Update Status
                deviceRow.Cells[9].Style.BackColor = unavailableColor;
            }
            else
            {
                var currentAecVersionDescription = currentAecVersion == null ? string.Empty : currentAecVersion.ToString();
                deviceRow.Cells[4].Value = currentAecVersionDescription;  // Start Version
                var aecUpdateInfo = AecUpdateManager.Instance.GetAecUpdate(esp);
                var targetVersion = PickAecVersion(aecUpdateInfo, currentAecVersionDescription);
                deviceRow.Cells[9].Value = PickStatus(aecUpdateInfo);
                // The checkbox is unlocked here because LoadAecUpdateInfo, for rows without AEC,
                // or the firmware tab, for unreachable endpoints, can leave it read-only.
                deviceRow.Cells[0].ReadOnly = false;
                deviceRow.Cells[5].Value = currentAecVersionDescription;  // Latest Version
                var versions = aecFwList.Select(x => x.ToString()).ToArray();
                var availableVersionsCombo = (DataGridViewComboBoxCell)deviceRow.Cells[6];
                availableVersionsCombo.Items.Clear();
                availableVersionsCombo.Items.AddRange(versions);
                deviceRow.Cells[6].Value = versions.Contains(targetVersion) ? targetVersion : versions.LastOrDefault();  // Available Updates
                deviceRow.Cells[9].Style.BackColor = PickBackColor(aecUpdateInfo);
            }
        }

        /// <summary>
        /// With no pending update the row reads UpToDate; otherwise the update's own short
        /// description is shown.
        /// </summary>
        private static string PickStatus(AecUpdate aecUpdateInfo)
        {
            if (aecUpdateInfo != null)
            {
                return aecUpdateInfo.ShortDescription;
            }
            return UpToDate;
        }

        /// <summary>
        /// Colors are checked in order: in-progress statuses, then Completed, then Failed. Any
        /// other status of an existing update gets outOfProjectColor, and having no update at all
        /// gives upToDateColor.
        /// </summary>
        private Color PickBackColor(AecUpdate aecUpdateInfo)
        {
            if (aecUpdateInfo != null)
            {
                if (AecUpdate.InProgressStatuses.Contains(aecUpdateInfo.Status))
                {
                    return aecUpdateInProgressColor;
                }
                if (aecUpdateInfo.Status == AecUpdateStatus.Completed)
                {
                    return upToDateColor;
                }
                if (aecUpdateInfo.Status == AecUpdateStatus.Failed)
                {
                    return failedColor;
                }
                return outOfProjectColor;
            }
            return upToDateColor;
        }

        /// <summary>
        /// With no pending update, the target is the current version. An update without a target
        /// gives an empty string, and RefreshAecUpdateRow falls back to the last listed version
        /// whenever the string is not among the combo entries.
        /// </summary>
        private static string PickAecVersion(AecUpdate aecUpdateInfo, string currentAecVersionDescription)
        {
            if (aecUpdateInfo == null)
            {
                return currentAecVersionDescription;
            }
            if (aecUpdateInfo.TargetAecVersion == null)
            {
                return string.Empty;
            }
            return aecUpdateInfo.TargetAecVersion.ToString();
        }

        /// <summary>
        /// Builds the ESP-to-row map once per event. Removed updates lose their Updated handler and
        /// added ones gain it, but only for ESPs shown in the grid. Each affected row is then
        /// refreshed so its status matches the current set of updates.
        /// </summary>
        private void AecUpdatesChanged(object sender, AecUpdatesChangedEventArgs e)
        {
            var espRows = GetEspRows();
            foreach (var removedUpdate in e.RemovedUpdates)
            {
                var esp = removedUpdate.Device;
                if (espRows.ContainsKey(esp))
                {
                    removedUpdate.Updated -= AecUpdateUpdated;
                    RefreshAecUpdateRow(espRows[esp], esp);
                }
            }
            foreach (var addedUpdate in e.AddedUpdates)
            {
                var esp = addedUpdate.Device;
                if (espRows.ContainsKey(esp))
                {
                    addedUpdate.Updated += AecUpdateUpdated;
                    RefreshAecUpdateRow(espRows[esp], esp);
                }
            }
        }

        private void AecUpdateUpdated(object sender, EventArgs e)
        {
            // Ignores which update raised the event and refreshes every row whose ESP has AEC.
            for (int index = 0; index < dataGridView1.RowCount; ++index)
            {
                var esp = GetNodeInRow(index) as ESP;
                if (esp != null && esp.HasAec())
                {
                    RefreshAecUpdateRow(dataGridView1.Rows[index], esp);
                }
            }
        }

        //---------------------------
        // == Dante Update Management ==
        //---------------------------
        private void SelectDanteUpdateTab(bool forceUpdate = false)
        {
            // The Dante tab index is 2 in USB mode and 5 otherwise; forceUpdate always rebuilds.
            if (usbMode)
            {
                if (!forceUpdate &&
                    this.currentTabSelection == 2)
                {
                    return;
                }
            }
            else
            {
                if (!forceUpdate &&
                    this.currentTabSelection == 5)
                {
                    return;
                }
            }
            this.oneSelectionConstraint = false;
            UncheckAll();
            // As on the firmware tab, checkboxes locked by earlier passes are unlocked.
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                dataGridView1.Rows[i].Cells[0].ReadOnly = false;
            }
            HideDeviceAreaWidgets();
            SetupDanteColumns();

            // The handler is attached before the rows are filled, and UnselectDanteUpdateTab
            // detaches it.
            DanteNetworkController.Instance.DanteDeviceDiscovered += DanteDeviceDiscovered;

            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                UpdateRowWithDanteInfo(i);
            }
        }
        /// <summary>
        /// Rebuilds one row for the Dante tab. The start, latest and status cells are cleared and
        /// the background reset first, so an empty cell later means no data was written. Rows
        /// without a ColRowIndex value stop right after that clearing.
        /// </summary>
        private void UpdateRowWithDanteInfo(int rowIndex)
        {
            dataGridView1.Rows[rowIndex].Cells[4].Value = string.Empty;  // Start Version
            dataGridView1.Rows[rowIndex].Cells[5].Value = string.Empty;  // Latest Version
            dataGridView1.Rows[rowIndex].Cells[9].Value = string.Empty;  // Update Status
            dataGridView1.Rows[rowIndex].Cells[9].Style.BackColor = Utility.IsEven(rowIndex) ? Color.White : evenRowDefaultColor;

            if (dataGridView1.Rows[rowIndex].Cells[ColRowIndex].Value == null)
            {
                return;
            }

            var danteName = dataGridView1.Rows[rowIndex].Cells[1].Value;
            var depDevices = DanteNetworkController.Instance.GetEndpointsOutOfProjNw().Values;
            // danteName is an object, so DeviceName.Equals uses the object overload. It is true
            // only when the cell holds a string with the same content.
            var targetEP = depDevices.Where(v => v.DeviceName.Equals(danteName)).FirstOrDefault();
            var smartNode = GetNodeInRow(rowIndex);

            if (smartNode == null)
            {
                //--------------------------------
                // Support for EPs outside Proj NW
                //--------------------------------
                if (targetEP != null)
                {
                    // As on the firmware tab, an out-of-network endpoint is paired with a project
                    // SmartNode of the same type number and label.
                    int typeNumber = TypeNumberAttribute.Get(targetEP.DeviceProductType, -1);
                    var targetMappedNode = IDEForm.Instance.GetAbstractNodes<SmartNode>(typeNumber)
                        .Where(x => x.LabelString.Equals(targetEP.DeviceName)).FirstOrDefault();

                    // Only a pingable paired node gets versions: the current version from the
                    // endpoint's DeviceProductVersion and the latest from FirmwareCompatibility
                    // for its product type and node. Otherwise, both versions are passed as null.
                    if (targetMappedNode != null && targetMappedNode.IsPingValid)
                    {
                        //--------------------------------------
                        // Update CURRENT STATE && DESIRED STATE
                        //--------------------------------------
                        var versionInfo = new VersionInfo();
                        versionInfo.CurrentVersion = new FileVersion(Version.Parse(targetEP.DeviceProductVersion));
                        versionInfo.LatestVersion = FirmwareCompatibility.Instance.GetLatestDanteVersion(targetEP.ProductTypeStringNonNorvivex, targetMappedNode);
                        UpdateDanteInfoForRow(rowIndex, versionInfo);
                    }
                    else
                    {
                        var versionInfo = new VersionInfo();
                        versionInfo.CurrentVersion = null;
                        versionInfo.LatestVersion = null;
                        UpdateDanteInfoForRow(rowIndex, versionInfo);
                    }
                }
                else
                {
                    // The row is logged and stays cleared.
                    ApplicationLog.Debug("HWM::UpdateRowWithDanteInfo", "ERROR --- Couldn't find target EP!");
                }
            }
            else
            {
                //----------------------------------------
                // From here we support devices in proj NW
                //----------------------------------------
                if (smartNode is SmartNode)
                {
                    UpdateDanteInfoForSmartNode(smartNode as SmartNode, rowIndex);
                    // If the node's own data left the start or latest cell empty, the endpoint of
                    // the same name, when there is one, supplies both versions instead. Those
                    // cells were set to empty strings at the top, so an empty cell here means the
                    // node supplied nothing.
                    if ((string.IsNullOrEmpty(dataGridView1.Rows[rowIndex].Cells[4].Value.ToString()) ||
                        (string.IsNullOrEmpty(dataGridView1.Rows[rowIndex].Cells[5].Value.ToString()))) &&
                        targetEP != null)
                    {
                        //--------------------------------------
                        // Update CURRENT STATE && DESIRED STATE
                        //--------------------------------------
                        var versionInfo = new VersionInfo();
                        versionInfo.CurrentVersion = new FileVersion(Version.Parse(targetEP.DeviceProductVersion));
                        versionInfo.LatestVersion = FirmwareCompatibility.Instance.GetLatestDanteVersion(targetEP.ProductTypeStringNonNorvivex, smartNode);
                        UpdateDanteInfoForRow(rowIndex, versionInfo);
                    }
                }
                else if (smartNode is NetworkNode)
                {
                    // PowerShare X nodes go to their own method, while other network nodes use
                    // GetDanteVersions.
                    if (smartNode is Gonzo && ((Gonzo)smartNode).IsPowerShareX)
                    {
                        UpdateDanteInfoForPSX(smartNode as Gonzo, rowIndex);
                    }
                    else
                    {
                        UpdateDanteInfoForNetworkNode(smartNode as NetworkNode, rowIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the row only when GetDanteVersions gives both a current and a latest version.
        /// Otherwise the row stays as the caller cleared it, which lets UpdateRowWithDanteInfo fall
        /// back to endpoint data.
        /// </summary>
        private void UpdateDanteInfoForSmartNode(SmartNode smartNode, int rowIndex)
        {
            var versionInfo = GetDanteVersions(smartNode);

            if (versionInfo == null ||
                versionInfo.CurrentVersion == null ||
                versionInfo.LatestVersion == null)
            {
                return;
            }

            UpdateDanteInfoForRow(rowIndex, versionInfo);
        }

        private void UpdateDanteInfoForNetworkNode(NetworkNode networkNode, int rowIndex)
        {
            // Unlike the SmartNode variant, a non-null result is written even if its versions are
            // null. With no result, a PowerShare X gets a null current version and the latest
            // Dante version for its type string, while any other node leaves the row cleared.
            var versionInfo = GetDanteVersions(networkNode);
            if (versionInfo == null)
            {
                // PowerShare X does not expose Dante information
                if (networkNode is Gonzo && ((Gonzo)networkNode).IsPowerShareX)
                { 
                    versionInfo = new VersionInfo()
                    {
                        CurrentVersion = null,
                        LatestVersion = FirmwareCompatibility.Instance.GetLatestDanteVersion(networkNode.GetDeviceTypeString(), null)
                    };
                }
                else
                {
                    return;
                }
            }
            UpdateDanteInfoForRow(rowIndex, versionInfo);
        }
    }
}
