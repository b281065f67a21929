/*
 * Discovers devices, lists them in a grid, and sends network, serial, firmware, AEC, EQ and Dante
 * updates to the devices the user checks. Scan gathers project Dante nodes and scanned devices
 * into nodeList, writes one grid row per entry in the same order, then appends Norvivex Dante
 * endpoints from outside the project network. Checkbox column 0 is the selection. After each
 * change, GetSelectedRow sets which buttons are enabled, and on the network tab it also picks
 * between the single-device view and the batch view. The selected tab index, kept in
 * currentTabSelection, decides which loader or uploader runs, and USB mode uses a shorter tab list
 * (0 firmware, 1 EQ, 2 Dante) than network mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.LegoLib.Util;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Views
{
	public partial class HardwareManagerForm : Form, IAsyncIPUpdateTask
	{
		/// <summary>
		/// Reads MAC addresses from MACaddresses_Kernel1.2_TI.xml, a path relative to the working
		/// directory. It takes the MACAddress attribute of each Device child under a top-level
		/// Kernel1.2_TIChipsets node, and all name matches ignore case. Any exception, such as a
		/// missing file or malformed XML, is logged, and the method returns whatever it collected
		/// before the failure, so the list may be empty.
		/// </summary>
		private IEnumerable<string> GetKernel12TIMacAddrList()
		{
			List<string> list = new List<string>();
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.Load("MACaddresses_Kernel1.2_TI.xml");
				foreach (object rootItem in xmlDocument)
				{
					XmlNode xmlNode = (XmlNode)rootItem;
					if (StringUtil.EqualsIgnoreCase(xmlNode.Name, "Kernel1.2_TIChipsets"))
					{
						foreach (object childItem in xmlNode)
						{
							XmlNode deviceNode = (XmlNode)childItem;
							if (StringUtil.EqualsIgnoreCase(deviceNode.Name, "Device"))
							{
								foreach (object attributeItem in deviceNode.Attributes)
								{
									XmlAttribute xmlAttribute = (XmlAttribute)attributeItem;
									if (StringUtil.EqualsIgnoreCase(xmlAttribute.Name, "MACAddress"))
									{
										list.Add(xmlAttribute.Value);
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ApplicationLog.Debug(ex.Message);
			}
			return list;
		}

		/// <summary>
		/// Cancels the grid operation that raised the error and logs the row, column and full
		/// exception text instead of letting the error reach the user.
		/// </summary>
		private void OnDataError(object sender, DataGridViewDataErrorEventArgs args)
		{
			args.Cancel = true;
			ApplicationLog.Debug(string.Format("Data grid error:  ({0}, {1}) {2}", new object[]
			{
				args.RowIndex,
				args.ColumnIndex,
				args.Exception.ToString()
			}));
		}

		/// <summary>
		/// Gateway and subnet mask fields show only in advanced networking mode. Otherwise the
		/// change button moves up 47 pixels and the group shrinks by 46 to close the gap. The shift
		/// is relative to the current layout, so each non-advanced call moves the controls again.
		/// </summary>
		private void SetupForAdvancedNetworkingMode()
		{
			bool isAdvancedNetworkingMode = IDEForm.Instance.IsAdvancedNetworkingMode;
			projectGatewayField.Visible = isAdvancedNetworkingMode;
			GatewayLabel.Visible = isAdvancedNetworkingMode;
			projectSubnetMaskField.Visible = isAdvancedNetworkingMode;
			label5.Visible = isAdvancedNetworkingMode;
			if (!isAdvancedNetworkingMode)
			{
				Point location = changeProjectNetworkAddressButton.Location;
				changeProjectNetworkAddressButton.Location = new Point(location.X, location.Y - 47);
				currentProjectNetworkSettingsGroup.Size = new Size(currentProjectNetworkSettingsGroup.Size.Width, currentProjectNetworkSettingsGroup.Size.Height - 47 + 1);
			}
		}

		/// <summary>
		/// Sets the column 0 checkbox of every row to its FalseValue, which clears the selection
		/// that GetSelectedRow reads.
		/// </summary>
		private void UncheckAll()
		{
			for (int i = 0; i < dataGridView1.RowCount; i++)
			{
				DataGridViewCheckBoxCell dataGridViewCheckBoxCell = (DataGridViewCheckBoxCell)dataGridView1.Rows[i].Cells[0];
				dataGridViewCheckBoxCell.Value = dataGridViewCheckBoxCell.FalseValue;
			}
		}

		/// <summary>
		/// Called with true for static IP and false for DHCP. Besides showing or hiding the octet
		/// editor, DNS and proxy fields, it resizes the surrounding boxes and the form itself.
		/// </summary>
		private void SetIpWidgetVisibility(bool isVisible)
		{
			octet1.Visible = isVisible;
			sep1.Visible = isVisible;
			octet2.Visible = isVisible;
			sep2.Visible = isVisible;
			octet3.Visible = isVisible;
            sep3.Visible = isVisible;
			octet4.Visible = isVisible;
			currentSettingsGroup.Visible = (IDEForm.Instance.IsAdvancedNetworkingMode && isVisible);

			CurrentIPAddressField.Visible = isVisible;
			newIPAddressLabel.Visible = isVisible;
			currentIPAddressLabel.Visible = isVisible;
			labelDNS1.Visible = isVisible;
			labelDNSVaule1.Visible = isVisible;
			labelDNS2.Visible = isVisible;
			labelDNSVaule2.Visible = isVisible;
			checkBoxProxy.Visible = isVisible;
			labelProxyIP.Visible = isVisible;
			labelProxyPort.Visible = isVisible;
			labelProxyIPVaule.Visible = isVisible;
			labelProxyPortVaule.Visible = isVisible;
			// Fixed layout numbers: static mode places the current-settings group at y 260 and
			// makes the VoIP and network boxes 241 high. DHCP mode uses 160 and 141.
			currentSettingsGroup.Location = new Point(214, isVisible ? 260 : 160);
			groupBoxVoip.Size = new Size(233, isVisible ? 241 : 141);
			NetworkGroupBox.Size = new Size(232, isVisible ? 241 : 141);
			// extraHeight follows the group's visibility as it now reports it: 170 in static mode,
			// 50 otherwise, 0 when hidden. For example, 170 gives the update box a height of 342
			// and the form a height of expandedFormHeight + 100, while 0 gives 172 and
			// expandedFormHeight - 70.
			int extraHeight = currentSettingsGroup.Visible ? (isVisible ? 170 : 50) : 0;
			deviceUpdateGroupBox.Size = new Size(696, 172 + extraHeight);
			Size = new Size(baseFormWidth, expandedFormHeight - 70 + extraHeight);
		}

		private void ButtonScan_Click(object sender, EventArgs e)
		{
			// Scan runs synchronously, so the two-second timer starts only after the scan
			// finishes. This keeps the button disabled for 2000 ms after that, which prevents
			// back-to-back scans. The tick handler removes itself, so each click adds exactly one
			// subscription.
			ButtonScan.Enabled = false;
			Scan(true);
			scanEnableTimer.Tick += this.OnScanEnabledTimerElapsed;
			scanEnableTimer.Interval = 2000;
			scanEnableTimer.Start();
		}

		private void OnScanEnabledTimerElapsed(object sender, EventArgs args)
		{
			scanEnableTimer.Stop();
			scanEnableTimer.Tick -= this.OnScanEnabledTimerElapsed;
			ButtonScan.Enabled = true;
		}

		private void ButtonUpdate_Click(object sender, EventArgs e)
		{
			// Tab numbers mean different uploads in USB mode and network mode. The USB branch
			// first checks whether the device-ID spinner asks for a new host address.
			fwFailureList.Clear();
			if (usbMode)
			{
				int deviceId = (int)deviceIDUpDown.Value;
				// Both addresses reuse the first three parts of the project prefix. For example,
				// with prefix a.b.c, AddressIndex 10 and a spinner value of 12, the requested
				// a.b.c.12 differs from a.b.c.10. If VerifyIp accepts 12 against the bounds 1 and
				// 254, the address is sent and the dialog closes without uploading. If the address
				// is unchanged or rejected, the upload for the tab runs.
				string[] prefixOctets = IDEForm.Instance.GetProjectNetworkAddressPrefix().Split(new char[] { '.' });
				string currentAddress = prefixOctets[0] + "." + prefixOctets[1] + "." + prefixOctets[2] + "." + usbGonzo.AddressIndex;
				string requestedAddress = prefixOctets[0] + "." + prefixOctets[1] + "." + prefixOctets[2] + "." + deviceId;
				if (!requestedAddress.Equals(currentAddress))
				{
					if (VerifyIp(deviceId.ToString(), 1, 254))
					{
						usbGonzo.AddressIndex = deviceId;
						IDEForm.Instance.SendIPAddress(usbGonzo, requestedAddress, usbGonzo.MacAddress, false);
						Close();
						return;
					}
				}
				switch (currentTabSelection)
				{
				case 0:
					UploadFw();
					return;
				case 1:
					UploadEq();
					return;
				default:
					return;
				}
			}
			else
			{
				switch (currentTabSelection)
				{
				case 0:
					UploadProxyDNSInfo();
					// Proxy and DNS data are uploaded before the address settings. The batch DHCP
					// and static checkboxes are cleared afterwards, so a later update doesn't
					// reuse the batch choice.
					if (advancedMode)
					{
						UpdateSettingsAdvanced();
					}
					else
					{
						UploadNetworkInfo(true);
					}
					batchDHCPbox.Checked = false;
					batchStaticbox.Checked = false;
					return;
				case 1:
					UploadSerialInfo();
					return;
				case 2:
					UploadFw();
					return;
				case 3:
					UpdateAecFirmware();
					return;
				case 4:
					UploadEq();
					return;
				case 5:
					UploadDante();
					return;
				default:
					return;
				}
			}
		}

		private void ButtonIdentify_Click(object sender, EventArgs e)
		{
			Identify();
		}

		/// <summary>
		/// SwitchingTabs receives the previous index before the new tab is loaded. forceUpdate
		/// skips the same-tab check so that Scan can reload the current tab with fresh rows.
		/// </summary>
		private void UpdateSelectedTab(bool forceUpdate = false)
		{
			int selectedIndex = tabControl1.SelectedIndex;
			if (!forceUpdate && selectedIndex == currentTabSelection)
			{
				return;
			}
			SwitchingTabs(currentTabSelection);
			try
			{
				if (usbMode)
				{
					switch (selectedIndex)
					{
					case 0:
						SelectFwUpdateTab(forceUpdate);
						break;
					case 1:
						SelectEqUpdateTab(forceUpdate);
						break;
					case 2:
						SelectDanteUpdateTab(forceUpdate);
						break;
					}
				}
				else
				{
					switch (selectedIndex)
					{
					case 0:
						SelectNetworkTab(forceUpdate);
						break;
					case 1:
						SelectSerialTab(forceUpdate);
						break;
					case 2:
						SelectFwUpdateTab(forceUpdate);
						break;
					case 3:
						SelectAecUpdateTab(forceUpdate);
						break;
					case 4:
						SelectEqUpdateTab(forceUpdate);
						break;
					case 5:
						SelectDanteUpdateTab(forceUpdate);
						break;
					}
				}
			}
			catch (Exception ex)
			{
				ApplicationLog.Debug(ex.Message);
			}
			finally
			{
				// The index is stored in finally, so a tab whose loader throws (the exception is
				// only logged) still counts as current. The next change is then compared with the
				// tab that is really shown.
				currentTabSelection = selectedIndex;
			}
			UpdateButtonState();
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateSelectedTab(false);
		}

		private void UpdateButtonState()
		{
			// GetSelectedRow returns -1 when nothing can be acted on. A result of -2 also enables
			// Update but not Identify. A result of 0 or more reads the model from column 3:
			// Identify is offered only for the listed model families, and on tab 1 both buttons
			// are disabled for EX12AEC.
			int selectedRow = GetSelectedRow();
			ButtonUpdate.Enabled = (selectedRow >= 0 || selectedRow == -2);
			if (selectedRow < 0)
			{
				ButtonIdentify.Enabled = false;
				return;
			}
			string model = (string)dataGridView1.Rows[selectedRow].Cells[3].Value;
            ButtonIdentify.Enabled = IsPmType(model) || IsRedline(model) || IsInferno(model) || IsPowerShareX(model);

			if (currentTabSelection == 1)
			{
				ButtonIdentify.Enabled = !model.Equals(EX12AEC);
				ButtonUpdate.Enabled = !model.Equals(EX12AEC);
			}
		}

		/// <summary>
		/// Lets outside code enable or disable the Scan button, for example while discovery runs
		/// elsewhere.
		/// </summary>
		public void UpdateDiscoveryButtonState(bool enabled)
		{
			ButtonScan.Enabled = enabled;
		}

		/// <summary>
		/// Does nothing in USB mode. Otherwise it clears the checks, reloads the tab's info,
		/// remembers projectPrefix and opens the project network address dialog. If projectPrefix
		/// differs afterwards, duplicate network interfaces are reported before the project fields
		/// and button states are refreshed.
		/// </summary>
		private void changeProjectNetworkAddressButton_Click(object sender, EventArgs e)
		{
			if (usbMode)
			{
				return;
			}
			UncheckAll();
			int selectedIndex = tabControl1.SelectedIndex;
			switch (selectedIndex)
			{
				case 0:
					LoadNetworkInfo();
					break;
				case 1:
					LoadSerialInfo();
					break;
			}
			LoadNetworkInfo();
			string previousPrefix = projectPrefix;
			IDEForm.Instance.OnToolsNetworkAddress(null, null);
			if (!previousPrefix.Equals(projectPrefix))
			{
				IDEForm.Instance.NotifyDuplicateNetworkInterfaces();
			}
			PopulateProjectFieldInfo();
			if (selectedIndex == 0)
			{
				UpdateNetworkInfoStatus();
			}
			UpdateButtonState();
		}

		private void DeviceLogButton_Click(object sender, EventArgs e)
		{
			NetworkDevicePropertyLogForm networkDevicePropertyLogForm = new NetworkDevicePropertyLogForm();
			networkDevicePropertyLogForm.ShowDialog();
		}

		private void Instance_ProjectNetworkChanged(object sender, EventArgs e)
		{
			PopulateProjectFieldInfo();
		}

		/// <summary>
		/// Handles clicks in checkbox column 0 only. Header clicks come with row index -1 and are
		/// ignored, as are read-only cells.
		/// </summary>
		private void CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			int rowIndex = e.RowIndex;
			int columnIndex = e.ColumnIndex;
			if (columnIndex != 0)
			{
				return;
			}
			if (columnIndex == 0 && rowIndex < 0)
			{
				return;
			}
			DataGridViewCheckBoxCell dataGridViewCheckBoxCell = (DataGridViewCheckBoxCell)dataGridView1.Rows[rowIndex].Cells[0];
			if (dataGridView1.Rows[rowIndex].Cells[0].ReadOnly)
			{
				return;
			}
			// The toggled value is computed first but not applied while dupsFound is set, so the
			// user can't change the selection while duplicates are flagged.
			bool newChecked = dataGridViewCheckBoxCell.Value != dataGridViewCheckBoxCell.TrueValue;
			if (dupsFound)
			{
				return;
			}
			// In single-selection mode every other row is cleared before this row's new value is
			// written, so at most one row stays checked.
			if (oneSelectionConstraint)
			{
				UncheckAll();
			}
			dataGridViewCheckBoxCell.Value = (newChecked ? dataGridViewCheckBoxCell.TrueValue : dataGridViewCheckBoxCell.FalseValue);
			SetButtonEnables();
			if (usbMode)
			{
				return;
			}
			UpdateLowerThirdUI();
		}

		/// <summary>
		/// Refreshes the lower area for the current tab: tab 0 rebuilds the network view and tab 1
		/// reloads serial info. Other tabs keep their current view.
		/// </summary>
		private void UpdateLowerThirdUI()
		{
			if (currentTabSelection == 0)
			{
				UpdateNetworkLowThirdUI();
				return;
			}
			if (currentTabSelection == 1)
			{
				LoadSerialInfo();
			}
		}

		/// <summary>
		/// Batch mode is used only when more than one device is checked and all of them are Ccxd.
		/// For example, 3 checked with 3 Ccxd uses batch mode, while 3 checked with 2 Ccxd, or a
		/// single Ccxd, uses the normal single-device view.
		/// </summary>
		private void UpdateNetworkLowThirdUI()
		{
			NetworkDevice[] selectedDevices = (from x in GetSelectedDevices()
				select x.Device).ToArray<NetworkDevice>();
			int selectedCount = selectedDevices.Length;
			Ccxd[] selectedCcxds = selectedDevices.OfType<Ccxd>().ToArray<Ccxd>();
			int ccxdCount = selectedCcxds.Length;
			if (1 < ccxdCount && ccxdCount == selectedCount)
			{
				LoadBatchMode(selectedCcxds);
				return;
			}
			LoadNetworkInfo();
		}

		/// <summary>
		/// Replaces the per-device widgets with the mode editor for the given panels and enlarges
		/// the form.
		/// </summary>
		private void LoadBatchMode(IEnumerable<Ccxd> ccxds)
		{
			HideDeviceAreaWidgets();
			ShowModeEditor(ccxds);
			ResizeForm(true);
		}

		/// <summary>
		/// Returns Betacon only when Betacon panels outnumber ControlSpace panels. A tie or an
		/// empty sequence gives a sum of 0, which returns ControlSpace. For example, 2 ControlSpace
		/// and 2 Betacon give 0 and return ControlSpace, while 1 and 2 give -1 and return Betacon.
		/// </summary>
		private BetaconMode PickAverageMode(IEnumerable<Ccxd> ccxds)
		{
			// Each panel votes: ControlSpace +1, Betacon -1, an unknown mode 0.
			int modeSum = (from x in ccxds
				select x.BetaconMode == BetaconMode.ControlSpace ? 1 : (x.BetaconMode == BetaconMode.Betacon ? -1 : 0)).Sum();
			if (0 <= modeSum)
			{
				return BetaconMode.ControlSpace;
			}
			return BetaconMode.Betacon;
		}

		private void CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0)
			{
				return;
			}
			// Clears the highlight of the clicked cell so that the checkbox column, not grid
			// selection, shows what is chosen.
			dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = false;
		}

		/// <summary>
		/// Sorting moves rows, so the alternating colours of the DHCP cell (column 8) and status
		/// cell (column 9) are reapplied from each row's new index. Only cells still showing a
		/// stripe colour are recoloured, so status colours such as outOfProjectColor are kept.
		/// </summary>
		private void OnDataGridViewSorted(object sender, EventArgs e)
		{
			foreach (object rowObject in dataGridView1.Rows)
			{
				DataGridViewRow dataGridViewRow = (DataGridViewRow)rowObject;
				DataGridViewCell dhcpCell = dataGridViewRow.Cells[8];
				if (dhcpCell != null && (dhcpCell.Style.BackColor == Color.White || dhcpCell.Style.BackColor == evenRowDefaultColor))
				{
					dhcpCell.Style.BackColor = (Utility.IsEven(dataGridViewRow.Index) ? Color.White : evenRowDefaultColor);
				}
				DataGridViewCell statusCell = dataGridViewRow.Cells[9];
				if (statusCell != null && (statusCell.Style.BackColor == Color.White || statusCell.Style.BackColor == evenRowDefaultColor))
				{
					statusCell.Style.BackColor = (Utility.IsEven(dataGridViewRow.Index) ? Color.White : evenRowDefaultColor);
				}
			}
			// A multi-row progress bar tracks grid rows, so it is told to re-find its target row
			// after the order changes.
			if (prog != null)
			{
				MultiProgressBarWrapper multiProgressBarWrapper = prog as MultiProgressBarWrapper;
				if (multiProgressBarWrapper != null)
				{
					multiProgressBarWrapper.UpdateTargetRow();
				}
			}
		}

		/// <summary>
		/// Hooks the Latest combo editor. For a Ccxd row the handler does nothing. For an ESP row,
		/// column 6's Tag gets one status string per combo item, all seeded from the row's current
		/// status in column 9 the first time the editor opens.
		/// </summary>
		private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			DataGridView dataGridView = sender as DataGridView;
			if (dataGridView != null && dataGridView.CurrentCell.OwningColumn.Name == "ColumnLatestCombo")
			{
				NetworkDevice nodeInRow = GetNodeInRow(dataGridView.CurrentRow.Index);
				if (nodeInRow is Ccxd)
				{
					dataGridViewComboBox = (e.Control as DataGridViewComboBoxEditingControl);
					dataGridViewComboBox.SelectedIndexChanged += this.OnFWComboBoxSelectedIndexChanged;
					return;
				}
				if (nodeInRow is ESP)
				{
					dataGridViewComboBox = (e.Control as DataGridViewComboBoxEditingControl);
					if (dataGridView.CurrentRow.Cells[6].Tag == null)
					{
						string currentStatus = dataGridView.CurrentRow.Cells[9].Value.ToString();
						string[] itemStatuses = new string[dataGridViewComboBox.Items.Count];
						for (int i = 0; i < dataGridViewComboBox.Items.Count; i++)
						{
							itemStatuses[i] = currentStatus;
						}
						dataGridView.CurrentRow.Cells[6].Tag = itemStatuses;
					}
					dataGridViewComboBox.SelectedIndexChanged += this.OnLatestComboBoxSelectedIndexChanged;
				}
			}
		}

		/// <summary>
		/// Copies the stored status for the newly chosen combo item into column 9. The item is
		/// found by its string in the cell's Items, and that position indexes the Tag array built
		/// in OnEditingControlShowing.
		/// </summary>
		private void OnLatestComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			DataGridViewComboBoxEditingControl dataGridViewComboBoxEditingControl = sender as DataGridViewComboBoxEditingControl;
			DataGridViewComboBoxCell dataGridViewComboBoxCell = (DataGridViewComboBoxCell)dataGridViewComboBoxEditingControl.EditingControlDataGridView.CurrentRow.Cells[6];
			if (dataGridViewComboBoxCell == null)
			{
				return;
			}
			string[] itemStatuses = dataGridViewComboBoxCell.Tag as string[];
			if (itemStatuses == null)
			{
				return;
			}
			int itemIndex = dataGridViewComboBoxCell.Items.IndexOf(dataGridViewComboBoxEditingControl.SelectedItem.ToString());
			string status = itemStatuses[itemIndex];
			dataGridViewComboBoxEditingControl.EditingControlDataGridView.CurrentRow.Cells[9].Value = status;
		}

		private void OnFWComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Does the same work as UpdateButtonState with a looser test: any result other than -1,
		/// including -2, enables Update.
		/// </summary>
		private void SetButtonEnables()
		{
			int selectedRow = GetSelectedRow();
			ButtonUpdate.Enabled = (selectedRow != -1);
			if (selectedRow < 0)
			{
				ButtonIdentify.Enabled = false;
				return;
			}
			string model = (string)dataGridView1.Rows[selectedRow].Cells[3].Value;
            ButtonIdentify.Enabled = IsPmType(model) || IsRedline(model) || IsInferno(model) || IsPowerShareX(model);
			ButtonUpdate.Enabled = (selectedRow != -1);
			if (currentTabSelection == 1)
			{
				ButtonIdentify.Enabled = !model.Equals(EX12AEC);
				ButtonUpdate.Enabled = !model.Equals(EX12AEC);
			}
		}

		private void StaticIPButton_CheckedChanged(object sender, EventArgs e)
		{
			SetIpWidgetVisibility(true);
		}

		private void DHCPButton_CheckedChanged(object sender, EventArgs e)
		{
			SetIpWidgetVisibility(false);
		}

		/// <summary>
		/// Fills one row from a network device: 1 label, 2 IP, 3 type, 4 MAC, 5 mask, 7 gateway, 8
		/// DHCP mode. Column 2 is written twice, and the IP from the DHCP display configuration is
		/// the value that stays. ColRowIndex records the row's original position, which survives
		/// sorting.
		/// </summary>
		private void PopulateRow(int rowIndex, NetworkDevice dsp)
		{
			dataGridView1.Rows[rowIndex].Cells[3].Value = dsp.GetDeviceTypeString();
			dataGridView1.Rows[rowIndex].Cells[1].Value = dsp.LabelString;
			dataGridView1.Rows[rowIndex].Cells[2].Value = dsp.IPAddress;
			dataGridView1.Rows[rowIndex].Cells[4].Value = FormatMacAddress(dsp.MacAddress);
			dataGridView1.Rows[rowIndex].Cells[5].Value = GatewayManager.Instance.GetMaskAddress(dsp.GatewayMask);
			dataGridView1.Rows[rowIndex].Cells[7].Value = dsp.Gateway;
			NetworkDevice.DhcpDisplayConfiguration dhcpDisplayConfiguration = dsp.GetDhcpDisplayConfiguration();
			dataGridView1.Rows[rowIndex].Cells[8].Value = SanitizeDhcp(dhcpDisplayConfiguration.Dhcp);
			dataGridView1.Rows[rowIndex].Cells[2].Value = dhcpDisplayConfiguration.Ip;
			DataGridViewCheckBoxCell dataGridViewCheckBoxCell = (DataGridViewCheckBoxCell)dataGridView1.Rows[rowIndex].Cells[0];
			dataGridViewCheckBoxCell.Value = dataGridViewCheckBoxCell.FalseValue;
			dataGridView1.Rows[rowIndex].Cells[ColRowIndex].Value = rowIndex;
		}

		/// <summary>
		/// Fills a row for a Dante device that is outside the project network. The status column
		/// always shows OutOfNetwork on outOfProjectColor, and the sort handler leaves that colour
		/// unchanged.
		/// </summary>
		private void PopulateRow(int rowIndex, DanteDevice dante)
		{
			dataGridView1.Rows[rowIndex].Cells[3].Value = dante.ProductTypeStringNonNorvivex;
			dataGridView1.Rows[rowIndex].Cells[1].Value = dante.DeviceName;
			dataGridView1.Rows[rowIndex].Cells[2].Value = dante.PrimaryIPAddress;
			dataGridView1.Rows[rowIndex].Cells[4].Value = FormatMacAddress(dante.MacAddress);
			dataGridView1.Rows[rowIndex].Cells[5].Value = dante.PrimarySubnetmask;
			dataGridView1.Rows[rowIndex].Cells[7].Value = dante.PrimaryGateway;
			dataGridView1.Rows[rowIndex].Cells[8].Value = SanitizeDhcp(dante.PrimaryUsesDHCP ? "dhcp" : "static");
			dataGridView1.Rows[rowIndex].Cells[2].Value = dante.PrimaryIPAddress;
			DataGridViewCheckBoxCell dataGridViewCheckBoxCell = (DataGridViewCheckBoxCell)dataGridView1.Rows[rowIndex].Cells[0];
			dataGridViewCheckBoxCell.Value = dataGridViewCheckBoxCell.FalseValue;
			dataGridView1.Rows[rowIndex].Cells[9].Style.BackColor = outOfProjectColor;
			dataGridView1.Rows[rowIndex].Cells[9].Value = OutOfNetwork;
			dataGridView1.Rows[rowIndex].Cells[ColRowIndex].Value = rowIndex;
		}

		/// <summary>
		/// Maps a mode string to the display constants, ignoring case: "DHCP" gives DHCP, "static"
		/// gives STATIC, anything else gives UNKNOWN. A null argument throws at ToLower.
		/// </summary>
		private static string SanitizeDhcp(string dhcp)
		{
			string mode = dhcp.ToLower();
			if (mode == "dhcp")
			{
				return DHCP;
			}
			if (mode == "static")
			{
				return STATIC;
			}
			return UNKNOWN;
		}

		/// <summary>
		/// Any USB device goes to the separate overload. Otherwise the network adapters are
		/// refreshed and the grid and firmware failure list are cleared before the scan, so the
		/// grid is left empty when scanInfo is null.
		/// </summary>
		private void Scan(bool showWarnings = true)
		{
			if (usbGonzo != null)
			{
				Scan(usbGonzo);
				return;
			}
			Scanner.Instance.UpdateAvailableNics();
			dataGridView1.Rows.Clear();
			fwFailureList.Clear();
			ScanInfo scanInfo = ScanIc.InternalAppScan(true, true);
			PopulateNicFieldInfo();
			// For PSX Device name retrieval
			if (scanInfo != null && scanInfo.NewGonzoList.Length > 0)
			{
				// Started without awaiting. A name already cached is applied before any rows
				// exist, by setting the device's LabelString, which PopulateRow then copies into
				// column 1. A name fetched from the device is written into the grid later, after
				// the await.
				PopulatePsxDeviceName(scanInfo.NewGonzoList);
			}
			if (scanInfo == null)
			{
				return;
			}
			// Project Dante nodes in the subnet come first, then each scanned matched and new
			// list. Each entry's position in nodeList is its initial grid row, because the grid
			// was cleared.
			List<NetworkDevice> list = new List<NetworkDevice>();
			List<NorvivexEndpoint> danteEndpoints = (from t in IDEForm.Instance.ProjectView.GetAbstractNodes<NorvivexEndpoint>(-1)
				where t.DanteConnected && IsIpAddressInTheSubnet(t)
				select t).ToList<NorvivexEndpoint>();
			list.AddRange(danteEndpoints);
			List<BMW> danteBmws = (from t in IDEForm.Instance.ProjectView.GetAbstractNodes<BMW>(-1)
				where t.DanteConnected && IsIpAddressInTheSubnet(t)
				select t).ToList<BMW>();
			list.AddRange(danteBmws);
			list.AddRange(scanInfo.MatchedFrankList);
			list.AddRange(scanInfo.NewFrankList);
			list.AddRange(scanInfo.MatchedGonzoList);
			list.AddRange(scanInfo.NewGonzoList);
			list.AddRange(scanInfo.MatchedDuploList);
			list.AddRange(scanInfo.NewDuploList);
			list.AddRange(scanInfo.Devices.GetNew<VersionedNetworkDevice>());
			list.AddRange(scanInfo.Devices.GetMatched<VersionedNetworkDevice>());
			list.AddRange(scanInfo.NewExUcList);
			nodeList = list.ToArray();
			if (DanteNetworkController.Instance.Model != null)
			{
				// Before rows are built, nodeList is handed to PairCSDandDanteDevices through a
				// FindCsnExhaustiveSearch, so the Dante model can link ControlSpace devices to
				// Dante devices.
				DanteNetworkController.Instance.Model.PairCSDandDanteDevices(new FindCsnExhaustiveSearch(nodeList.OfType<NetworkNode>()));
			}
			// A Betacon scan of the full list starts and reports through ScanCallback. Loaded
			// firmware versions and AEC compatibility for all matched and new ESPs are checked
			// before the rows are added.
			_betaconScan.Start(nodeList, true, false, ScanCallback, new DeviceScannedData(scanInfo, false), null);
			PopulateLoadedFwVersions();
			CheckAecFirmwareCompatibility(scanInfo.MatchedESPList.Concat(scanInfo.NewESPList).ToArray<ESP>());
			for (int i = 0; i < nodeList.Length; i++)
			{
				// Each row is added just before it is filled, so the index i matches the row
				// PopulateRow writes. Clearing IpInLimbo resets flexible-network nodes on every
				// scan.
				dataGridView1.Rows.Add(new object[0]);
				if (nodeList[i] is FlexibleNetworkTypeNode)
				{
					(nodeList[i] as FlexibleNetworkTypeNode).IpInLimbo = false;
				}
				PopulateRow(i, nodeList[i]);
			}
			DanteDevice[] outOfNetworkDevices = DanteNetworkController.Instance.GetEndpointsOutOfProjNw().Values.ToArray<DanteDevice>();
			for (int j = 0; j < outOfNetworkDevices.Count<DanteDevice>(); j++)
			{
				DanteDevice danteDevice = outOfNetworkDevices[j];
				if (IsNorvivexEndpointAttribute.IsDefined(danteDevice.DeviceProductType))
				{
					// Out-of-network Dante endpoints are added only when they are Norvivex product
					// types and their MAC is not already listed, which avoids duplicate rows.
					if (!(from n in nodeList
						select n.MacAddress).Contains(danteDevice.MacAddress))
					{
						dataGridView1.Rows.Add(new object[0]);
						PopulateRow(dataGridView1.Rows.Count - 1, danteDevice);
					}
				}
			}
			// With no rows, a warning appears only when showWarnings is set, the batch grid and
			// network info are reloaded, and the method returns before button and tab refresh.
			if (dataGridView1.Rows.Count == 0)
			{
				if (showWarnings)
				{
					string message = "No ControlSpace Network devices found.";
					string caption = "Scan - No Devices Found";
					System.Windows.Forms.MessageBox.Show(IDEForm.Instance, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				ReloadBatchGrid();
				LoadNetworkInfo();
				return;
			}
			// New rows all start unchecked, so both action buttons start disabled. After duplicate
			// IPs are flagged, the current tab is reloaded with forceUpdate even though its index
			// hasn't changed.
			ButtonUpdate.Enabled = false;
			ButtonIdentify.Enabled = false;
			SetDuplicateIpFlag();
			ResetCustomColumsAfterScan();
			if (!usbMode && tabControl1.SelectedIndex == 0)
			{
				UpdateNetworkInfoStatus();
			}
			UpdateButtonState();
			UpdateSelectedTab(true);
		}

		/// <summary>
		/// Runs the blink request on a pool thread so the UI thread doesn't wait for the device.
		/// </summary>
		private async void PopulatePsxBrinking(string ipAddress)
		{
			await Task.Run(delegate
			{
				Scanner.Instance.BlinkPsxDevice(ipAddress);
			});
		}

		/// <summary>
		/// Sets names for PowerShareX devices. The MAC is normalised, for example AA-BB-… to
		/// aa:bb:…, to form the key of the shared name cache. On a cache miss the name is fetched
		/// on a pool thread, and an empty reply falls back to the device type followed by " 1".
		/// </summary>
		private async void PopulatePsxDeviceName(Gonzo[] gonzos)
		{
			for (int j = 0; j < gonzos.Length; j++)
			{
				Gonzo gnz = gonzos[j];
				if (gnz.IsPowerShareX)
				{
					string ipAddr = gnz.IPAddress;
					string devName = gnz.GetDeviceTypeString() + " 1";
					string macAddr = gnz.MacAddress.Replace("-", ":").ToLower();
					if (IDEForm.Instance.PsxDeviceNames == null || !IDEForm.Instance.PsxDeviceNames.ContainsKey(macAddr))
					{
						devName = await Task.Run<string>(() => Scanner.Instance.GetPsxDeviceName(ipAddr, null));
						if (string.IsNullOrEmpty(devName))
						{
							ApplicationLog.Debug("PSX", "PopulatePsxDeviceName() : Factory reset !!");
							devName = gnz.GetDeviceTypeString() + " 1";
						}
						if (IDEForm.Instance.PsxDeviceNames == null)
						{
							IDEForm.Instance.PsxDeviceNames = new Dictionary<string, string>();
						}
						// Checked again after the await because another call may have added this
						// MAC in the meantime, and Dictionary.Add throws on a duplicate key.
						if (!IDEForm.Instance.PsxDeviceNames.ContainsKey(macAddr))
						{
							IDEForm.Instance.PsxDeviceNames.Add(macAddr, devName);
						}
					}
					else
					{
						devName = IDEForm.Instance.PsxDeviceNames[macAddr];
					}
					ApplicationLog.Debug("PSX", "PopulatePsxDeviceName() : Device name = [" + devName + "]");
					gnz.LabelString = devName;
					int rIdx = -1;
					// The row is matched by the IP in column 2, not by list position, because the
					// grid may have been sorted or rebuilt while the name was fetched. If no row
					// matches, only the device's label changes.
					for (int i = 0; i < dataGridView1.Rows.Count; i++)
					{
						if (gnz.IPAddress.Equals(dataGridView1.Rows[i].Cells[2].Value.ToString()))
						{
							// The matching row's current position is used, so the name goes to
							// this device's row even after a sort.
							rIdx = i;
							break;
						}
					}
					if (rIdx >= 0)
					{
						dataGridView1.Rows[rIdx].Cells[1].Value = devName;
					}
				}
			}
		}
	}
}
