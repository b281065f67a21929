/*
 * Handles address entry in the hardware manager form. It shows a selected device's network
 * settings and validates the IP the user types into four octet boxes, and it seeds and checks the
 * starting address used when a batch of devices is given addresses. When a device row is selected,
 * LoadNetworkInfo either fills the device panel (address, mask, gateway, DHCP, VoIP, mode editor)
 * or falls back to the batch grid if the device is not on the project subnet. The shared newIp and
 * seedAddress fields hold the last accepted addresses, and invalid input is reverted to them. The
 * ignoreEvents flag is raised while code fills the boxes so that the text-change handlers do not
 * validate the partly filled values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Linq;

using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.General;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Views {
	public partial class HardwareManagerForm : System.Windows.Forms.Form, IAsyncIPUpdateTask {


		#region Private Methods 

		/// <summary>
		/// Fills the VoIP group from an ESP device's VoIP address, mask, gateway, VLAN and DHCP
		/// flag; any other device type leaves the group untouched.
		/// </summary>
		private void PopulateVoipNetworkInfo(NetworkDevice dev) {
			ESP esp = dev as ESP;
			if(esp == null) {
				return;
			}
            
			string voipIpAddress = esp.IPAddressVoip;
			string voipMask = esp.SubnetMaskVoip;
			string voipGateway = esp.GatewayVoip;
			int voip_vlan = esp.VlanVoip;
			bool voipDhcp = esp.UsesDhcpVoip;

			this.buttonUpdateVoip.Enabled = true;

			// An all-zero VoIP address is taken as meaning no VoIP settings, so every VoIP widget
			// and the update button are disabled and the boxes keep whatever text they had.
			if(voipIpAddress.Equals("0.0.0.0")) {
				this.radioDhcpVoip.Enabled = false;
				this.radioStaticVoip.Enabled = false;
				this.buttonUpdateVoip.Enabled = false;
				this.voipIpOctet1.Enabled = false;
				this.voipIpOctet2.Enabled = false;
				this.voipIpOctet3.Enabled = false;
				this.voipIpOctet4.Enabled = false;
				this.voipMaskOctet1.Enabled = false;
				this.voipMaskOctet2.Enabled = false;
				this.voipMaskOctet3.Enabled = false;
				this.voipMaskOctet4.Enabled = false;
				this.voipGatewayOctet1.Enabled = false;
				this.voipGatewayOctet2.Enabled = false;
				this.voipGatewayOctet3.Enabled = false;
				this.voipGatewayOctet4.Enabled = false;
				this.textBoxVoipVlan.Enabled = false;
			}
			else {
				radioDhcpVoip.Enabled = true;
				radioStaticVoip.Enabled = true;
				this.buttonUpdateVoip.Enabled = true;
				radioDhcpVoip.Checked = voipDhcp;
				radioStaticVoip.Checked = !voipDhcp;
				// Each address is split on dots and written only when it yields at least four
				// parts, so a malformed string leaves the previous octet text in place.
				string[] octets = voipIpAddress.Split(new char[] { '.' });
				if(octets.Length >= 4) {
					voipIpOctet1.Text = octets[0];
					voipIpOctet2.Text = octets[1];
					voipIpOctet3.Text = octets[2];
					voipIpOctet4.Text = octets[3];
				}
				octets = voipMask.Split(new char[] { '.' });
				if(octets.Length >= 4) {
					this.voipMaskOctet1.Text = octets[0];
					this.voipMaskOctet2.Text = octets[1];
					this.voipMaskOctet3.Text = octets[2];
					this.voipMaskOctet4.Text = octets[3];
				}
				octets = voipGateway.Split(new char[] { '.' });
				if(octets.Length >= 4) {
					this.voipGatewayOctet1.Text = octets[0];
					this.voipGatewayOctet2.Text = octets[1];
					this.voipGatewayOctet3.Text = octets[2];
					this.voipGatewayOctet4.Text = octets[3];
				}
				this.textBoxVoipVlan.Text = voip_vlan.ToString();
				SetVoIPSetupWidgetReadOnlyProperty(voipDhcp);
			}
		}

		/// <summary>
		/// Validates an edited octet of the device IP as it is typed and moves focus on once three
		/// digits are entered; it does nothing while ignoreEvents is set or the box is empty.
		/// </summary>
		private void OctetTextChanged(object sender, System.EventArgs e) {
			if(ignoreEvents) {
				return;
			}
			TextBox sourceTextBox = sender as TextBox;
			if(sourceTextBox != null) {
				string return_string = sourceTextBox.Text;
				if(return_string.Equals(string.Empty)) {
					return;
				}
				string baseOctetName = "octet";
				int tabIndex;
				try {
					// The octet number comes from the control name with "octet" removed, so
					// "octet3" gives 3; a name that does not reduce to a number is logged and the
					// edit is ignored.
					tabIndex = Int32.Parse(sourceTextBox.Name.Replace(baseOctetName, string.Empty));
				}
				catch(Exception ex) {
					ApplicationLog.Error(ex);
					return;
				}
				if(tabIndex == 1) {
					// The first octet must be 1 to 223 and the others 0 to 255. On failure the
					// message is shown and all four boxes are restored from newIp, the last
					// accepted address.
					if(!VerifyIp(return_string, 1, 223)) {
						ErrorMessageFactory.Instance.ShowMessage(this, "InvalidIPChar", "IP Address Error");
						PopulateIpAddress(newIp);
						return;
					}
				}
				else {
					if(!VerifyIp(return_string, 0, 255)) {
						ErrorMessageFactory.Instance.ShowMessage(this, "InvalidIPChar", "IP Address Error");
						PopulateIpAddress(newIp);
						return;
					}
				}
				// Uses the TabIndex property rather than the name to pick the next box, wrapping
				// from 4 back to octet1. For example, typing "192" into a box with TabIndex 1
				// focuses octet2.
				if(return_string.Length == 3) {
					// advance to next column
					if(sourceTextBox.TabIndex < 4) {
						baseOctetName += (sourceTextBox.TabIndex + 1);
					}
					else {
						baseOctetName += 1;
					}
					Control[] nextControl = Controls.Find(baseOctetName, true);
					foreach(Control activeControl in nextControl) {
						activeControl.Focus();
					}
				}
			}
		}

		/// <summary>
		/// Suppresses every key except digits and backspace (0x08). A dot or Enter is also
		/// suppressed but moves focus to the next octet box, like moving on from a dotted IP.
		/// </summary>
		private void OctetKeyPress(object sender, KeyPressEventArgs e) {
			if(!(char.IsDigit(e.KeyChar) || (e.KeyChar == 0x08))) {
				e.Handled = true;
			}
			if(e.KeyChar.Equals('.') || e.KeyChar.Equals('\r')) {
				TextBox tb = sender as TextBox;
				if(tb != null) {
					AdvanceToNextOctetColumn(tb.Name);
				}
				e.Handled = true;
			}
		}

		/// <summary>
		/// Reads the octet number from the widget name and focuses the next box, with 4 wrapping to
		/// 1; for example, "octet4" focuses "octet1". Names that do not parse are logged and focus
		/// stays put.
		/// </summary>
		private void AdvanceToNextOctetColumn(string widgetName) {
			string baseOctetName = "octet";
			int tabIndex;
			try {
				tabIndex = Int32.Parse(widgetName.Replace(baseOctetName, string.Empty));
			}
			catch(Exception ex) {
				ApplicationLog.Error(ex);
				return;
			}
			if(tabIndex == 4) {
				tabIndex = 1;
			}
			else {
				tabIndex++;
			}
			baseOctetName = "octet" + tabIndex;
			Control[] nextControl = Controls.Find(baseOctetName, true);
			foreach(Control activeControl in nextControl) {
				activeControl.Focus();
			}
		}

		/// <summary>
		/// Parses the ip address so the format is clean
		/// </summary>
		/// <returns>true if the ip address is valid, false otherwise</returns>
		private bool VerifyIpAddress() {
			// Only editable octets are normalised. Boxes disabled by the project mask keep their
			// text as shown.
			if(octet1.Enabled) {
				octet1.Text = RemoveTrailingZeroes(octet1.Text);
			}
			if(octet2.Enabled) {
				octet2.Text = RemoveTrailingZeroes(octet2.Text);
			}
			if(octet3.Enabled) {
				octet3.Text = RemoveTrailingZeroes(octet3.Text);
			}
			if(octet4.Enabled) {
				octet4.Text = RemoveTrailingZeroes(octet4.Text);
			}
			string ipAddress = octet1.Text + "." + octet2.Text + "." + octet3.Text + "." + octet4.Text;
			// If the assembled address matches the last accepted one, nothing more is checked, so
			// re-verifying an unchanged address never raises the subnet message.
			if(newIp.Equals(ipAddress)) {
				return true;
			}
			// A badly formed address returns false without a message or a restore; only the
			// out-of-subnet case reports the problem and resets the boxes.
			if(!Utility.IsValidIpAddressFormat(ipAddress)) {
				return false;
			}
			if(!GatewayManager.Instance.InSubnetRange(IDEForm.Instance.ProjectGatewayMask, projectPrefix, ipAddress)) {
				ErrorMessageFactory.Instance.ShowMessage(this, "IPOutOfSubnet", "IP Address Error");
				PopulateIpAddress(newIp);
				return false;
			}
			// Only an address that passes both checks becomes the new accepted newIp.
			newIp = ipAddress;
			return true;
		}

		/// <summary>
		/// Returns true only when the text parses as a 16-bit integer inside the inclusive bounds.
		/// Empty text, letters or values beyond Int16 range throw inside Parse, which is logged and
		/// gives false; for example, "300" with bounds 0 to 255 gives false.
		/// </summary>
		private static bool VerifyIp(string firstTuple, int lowerBound, int upperBound) {
			bool hasError = false;
			Int16 firstTupple = 0;
			try {
				firstTupple = Int16.Parse(firstTuple);
			}
			catch(Exception ex) {
				ApplicationLog.Error(ex);
				hasError = true;
			}
			return !hasError && (firstTupple >= lowerBound && !(firstTupple > upperBound));
		}

		/// <summary>
		/// Returns the text reparsed as an integer, so "007" becomes "7" and "0" stays "0"; text
		/// that is not an integer becomes an empty string.
		/// </summary>
		private static string RemoveTrailingZeroes(string str) {
			int tempInt32;
			if(!Int32.TryParse(str, out tempInt32)) {
				return string.Empty;
			}
			return tempInt32.ToString();
		}

		private void SetWidgetReadOnlyProperty() {
			// Each octet box is editable only when the project mask leaves host bits in it. With a
			// mask of 24, only octet4 is enabled (24 < 32) and octets 1 to 3 are greyed; with 16,
			// octets 3 and 4 are enabled.
			octet1.Enabled = projectMask < 8;
			octet1.BackColor = (octet1.Enabled) ? Color.White : SystemColors.Control;
			octet2.Enabled = projectMask < 16;
			octet2.BackColor = (octet2.Enabled) ? Color.White : SystemColors.Control;
			octet3.Enabled = projectMask < 24;
			octet3.BackColor = (octet3.Enabled) ? Color.White : SystemColors.Control;
			octet4.Enabled = projectMask < 32;
			octet4.BackColor = (octet4.Enabled) ? Color.White : SystemColors.Control;
			labelDNSVaule1.Text = !string.IsNullOrEmpty(IDEForm.Instance.ProjectDNS1IPAddress) ? IDEForm.Instance.ProjectDNS1IPAddress.Replace(".", " . ") : string.Empty;
			labelDNSVaule2.Text = !string.IsNullOrEmpty(IDEForm.Instance.ProjectDNS2IPAddress) ? IDEForm.Instance.ProjectDNS2IPAddress.Replace(".", " . ") : string.Empty;
			labelProxyIPVaule.Text = !string.IsNullOrEmpty(IDEForm.Instance.ProjectProxyServerIPAddress) ? IDEForm.Instance.ProjectProxyServerIPAddress.Replace(".", " . ") : string.Empty;
			labelProxyPortVaule.Text = !string.IsNullOrEmpty(IDEForm.Instance.ProjectProxyServerPort) ? IDEForm.Instance.ProjectProxyServerPort : string.Empty;
			checkBoxProxy.Checked = IDEForm.Instance.ProjectUseProxyServer;
		}

		#endregion


		/// <summary>
		/// Returns null when no row is selected or the row's ColRowIndex cell is empty. Otherwise
		/// it maps the grid row to nodeList through the value stored in that cell rather than
		/// through the row position.
		/// </summary>
		private Norvivex.Creator.Nodes.Devices.NetworkDevice SelectedNode {
			get {
				int row = GetSelectedRow();
				if(0 > row) {
					return null;
				}
				object cell = dataGridView1.Rows[row].Cells[ColRowIndex].Value;
				if(cell == null) {
					return null;
				}
				int selectedRowIndex = Convert.ToInt32(cell);
				return nodeList[selectedRowIndex];
			}
		}

		/// <summary>
		/// Same mapping as SelectedNode for an explicit row, but it also returns null when the
		/// stored index is past the end of nodeList.
		/// </summary>
		private Norvivex.Creator.Nodes.Devices.NetworkDevice GetNodeInRow(int index) {
			object cell = dataGridView1.Rows[index].Cells[ColRowIndex].Value;
			if(cell == null) {
				return null;
			}
			int nodeIndex = Convert.ToInt32(cell);
			if(nodeList.Length > nodeIndex) {
				return nodeList[nodeIndex];
			}
			return null;
		}

		/// <summary>
		/// Called from a thread-pool task in ShowModeEditor, so it re-posts itself to the UI thread
		/// with BeginInvoke before touching the mode control.
		/// </summary>
		private void ResolveAsyncQueryBetaconModeSwitchPossible(bool enabled) {
			if(this.InvokeRequired) {
				this.BeginInvoke(new Action<bool>(ResolveAsyncQueryBetaconModeSwitchPossible), enabled);
				return;
			}

			this.portOrMode.Enabled = enabled;
		}

		/// <summary>
		/// Shows the selected device's network panel, or switches to the batch grid or an empty
		/// view depending on the selected-row code. Nothing is done while tab 2 is active.
		/// </summary>
		private void LoadNetworkInfo() {
			int row = GetSelectedRow();
			if(this.tabControl1.SelectedIndex == 2) { return; }
			if(row >= 0) {
				NetworkDevice selectedDevice = SelectedNode;
				if(selectedDevice == null) {
					return;
				}

				ESP selectedESPDevice = selectedDevice as ESP;
				Gonzo sourceGonzoItem = selectedDevice as Norvivex.Creator.Nodes.Gonzo;

				// A Gonzo that is not networked has no network settings to show, so the panel is
				// left as it was.
				if(sourceGonzoItem != null && sourceGonzoItem.IsNetworked == false) {
					return;
				}

				this.frontPanelEthernet.Visible = false;
				int deviceAddressIndex = -1;
				bool useDHCP = false;
				bool enableDHCP = false;
				// The subnet check only runs when no USB Gonzo is attached; in USB mode every
				// device goes straight to the settings panel.
				if(this.usbGonzo == null) {
					bool onTheProjectListOnTheSubnet = IDEForm.Instance.OnTheNetwork(selectedDevice.IPAddress);
					Ccxd ccxd = selectedDevice as Ccxd;
					// For a Ccxd, once scan identifications exist, membership is decided by
					// whether its NodeID was among the scanned ids instead of by its IP address.
					if(selectedDevice is Ccxd && ccxdScanIdentification.Any()) {
						if(ccxd != null) {
							onTheProjectListOnTheSubnet = ccxdScanIdentification.Keys.Any(nodeId => nodeId.Equals(ccxd.NodeID));
						}
					}

					// A PowerShareX Gonzo counts as on the subnet only if its mask equals the
					// project mask, its gateway (when set) has an address index of 0 or more in
					// that mask, and its IP lies in the project range.
					if(sourceGonzoItem != null && sourceGonzoItem.IsPowerShareX) {
						bool couldBelongToPsx = sourceGonzoItem.GatewayMask == this.projectMask;
						if(couldBelongToPsx) {
							if(sourceGonzoItem.Gateway != null) {
								couldBelongToPsx = GatewayManager.Instance.GetAddressIndex(this.projectMask, sourceGonzoItem.Gateway) >= 0;
							}

							if(couldBelongToPsx) {
								couldBelongToPsx = GatewayManager.Instance.InSubnetRange(this.projectMask, this.projectPrefix, sourceGonzoItem.IPAddress);
							}
						}

						onTheProjectListOnTheSubnet = couldBelongToPsx;
					}

					if(onTheProjectListOnTheSubnet == false) {
						ShowBatchGroupBox(true);
						return;
					}
				}

				// Suppresses the octet text-change handlers while the boxes and labels are filled
				// programmatically.
				ignoreEvents = true;
				deviceAddressIndex = IDEForm.Instance.GetAddressIndex(selectedDevice.IPAddress);
				CurrentIPAddressField.Text = selectedDevice.IPAddress.Replace(".", " . ");
				MACAddressField.Text = FormatMacAddress(selectedDevice.MacAddress).Replace("-", " - ");
				newDeviceMask.Text = projectMaskAddress;
				newDeviceGateway.Text = projectGateway;
				var gatewayStr = selectedDevice.Gateway;

				if(sourceGonzoItem != null && sourceGonzoItem.IsPowerShareX) {
					// The MAC is turned into the lower-case colon form, for example
					// "AA-BB-CC-DD-EE-FF" to "aa:bb:cc:dd:ee:ff", to look up the PowerShareX
					// status, whose second element replaces the device's own gateway for the
					// colour check.
					string mac = sourceGonzoItem.MacAddress.Replace("-", ":").ToLower();
					if(IDEForm.Instance.PsxNetworkStatuses != null && IDEForm.Instance.PsxNetworkStatuses.Count() != 0 && IDEForm.Instance.PsxNetworkStatuses.ContainsKey(mac)) {
						var networkStatus = IDEForm.Instance.PsxNetworkStatuses[mac];
						if(networkStatus != null && networkStatus.Length > 1) {
							gatewayStr = networkStatus[1].ToString();
						}
					}
				}
				SetGatewayLabelColor(gatewayStr);
				SetMaskLabelColor(selectedDevice.GatewayMask);
				useDHCP = selectedDevice.UsesDHCP;
				enableDHCP = selectedDevice.EnableDHCP;
				EnableVoipControls(selectedDevice.EnableVoipControls);
				if(selectedESPDevice != null) {
					// Front-panel Ethernet is only offered on DHCP-capable ESP devices. It is
					// visible for Redline or Inferno units and enabled only when the card type
					// reported at index 5 is one of the listed types.
					if(enableDHCP) {
						this.frontPanelEthernet.Visible =
							selectedESPDevice.IsRedline() || selectedESPDevice.IsInferno();
						ESPAudioIOInfo info = null;
						try {
							// The device is queried over a live connection; any failure is logged
							// and leaves info null, which shows the connection message and stops
							// loading the panel.
							selectedESPDevice.Connect();
							info = selectedESPDevice.ReceiveESPAudioIOInfo();
							selectedESPDevice.Disconnect();
						}
						catch(Exception ex) {
							ApplicationLog.Error(ex);
						}

						if(info == null) {
							System.Windows.Forms.MessageBox.Show(
								this,
								"Failed to make connection with " + selectedESPDevice.LabelString + "; Verify NIC selection",
								"Failed to make connection",
								MessageBoxButtons.OK);
							return;
						}
						this.frontPanelEthernet.Enabled =
							info.IOCardTypes[5] == NetworkNode.IOCardType.DANTE_MODULE ||
							info.IOCardTypes[5] == NetworkNode.IOCardType.DANTE16_16 ||
							info.IOCardTypes[5] == NetworkNode.IOCardType.DANTE32_32 ||
							info.IOCardTypes[5] == NetworkNode.IOCardType.DANTE64_64 ||
							info.IOCardTypes[5] == NetworkNode.IOCardType.AEC12 ||
							info.IOCardTypes[5] == NetworkNode.IOCardType.VOIP ||
							info.IOCardTypes[5] == NetworkNode.IOCardType.VOIP1Channel ||
							info.IOCardTypes[5] == NetworkNode.IOCardType.USB ||
							info.IOCardTypes[5] == NetworkNode.IOCardType.PSTN ||
							info.IOCardTypes[5] == NetworkNode.IOCardType.CNC_MODULE;
						this.frontPanelEthernet.Checked = selectedESPDevice.FrontPanelEthernetEnabled;
					}
					PopulateVoipNetworkInfo(selectedDevice);
				}
				int projectsMask = IDEForm.Instance.NetworkAddress.GatewayMask;
				int numAddressesPerSubnet = (int)GatewayManager.Instance.GetNumUniqueAddressesPerSubnet(projectsMask);

				// The DHCP and static buttons mirror the device's current mode and are editable
				// only when the device allows DHCP; ShowModeEditor below re-enables both for a
				// Ccxd.
				DHCPButton.Checked = useDHCP;
				DHCPButton.Enabled = enableDHCP;
				StaticIPButton.Checked = !useDHCP;
				StaticIPButton.Enabled = enableDHCP;

				SetPortOrModeVisibility(PortOrModeVisibility.Hidden);

				var selectedCcxd = selectedDevice as Ccxd;
				if(selectedCcxd != null) {
					ShowModeEditor(new[] { selectedCcxd });
				}

				DeviceNameField.Text = selectedDevice.LabelString;

				if(deviceAddressIndex > numAddressesPerSubnet) {
					// If this device doesn't fit on the current network then move it so that it will fit temporarily
					// User needs to set mask before this stored address is meaningful.
					deviceAddressIndex = numAddressesPerSubnet;
				}
				// The displayed IP is rebuilt from the address index within the current project
				// network rather than copied from the device, so a device from another network is
				// shown at its equivalent slot.
				newIp = IDEForm.Instance.GetIPAddressFromAddressIndex(deviceAddressIndex);
				PopulateIpAddress(newIp);

				ignoreEvents = false;
				NetworkGroupBox.Visible = true;
				this.currentSettingsGroup.Visible = IDEForm.Instance.IsAdvancedNetworkingMode;
				NetworkGroupBox.BringToFront();
				DeviceNameGroupBox.Visible = true;
				MacAddressGroupBox.Visible = true;
				batchGroupBox.Visible = false;
				deviceUpdateGroupBox.Visible = true;
				deviceUpdateGroupBox.BringToFront();
				// Extra height is 170 when the current-settings group is visible and static IP is
				// selected, 66 when that group is visible with DHCP, and 0 otherwise. For example,
				// visible plus static gives a box 172 + 170 = 342 high.
				var ccxdModesheight = this.currentSettingsGroup.Visible ? this.StaticIPButton.Checked ? 100 + 70 : 66 : 0;
				deviceUpdateGroupBox.Size = new Size(696, 172 + ccxdModesheight);
				ResizeForm(true);
			}
			else if(row == -1) {
				// No devices
				HideDeviceAreaWidgets();
				batchGroupBox.Visible = false;
				deviceUpdateGroupBox.Visible = false;
				ResizeForm(false);
			}
			else if(row == -2) {
				// bad mask
				ShowBatchGroupBox(true);
			}
		}

		/// <summary>
		/// Shows the mode editor for Ccxd devices. The mode control starts disabled and is only
		/// enabled once every device confirms that a mode switch is possible.
		/// </summary>
		private void ShowModeEditor(IEnumerable<Ccxd> ccxds) {
			DHCPButton.Enabled = true;
			StaticIPButton.Enabled = true;
			SetPortOrModeVisibility(HardwareManagerForm.PortOrModeVisibility.Mode);
			this.portOrMode.Enabled = false;

			// ToArray starts one query per device immediately, before the background task waits on
			// them.
			var tasks = ccxds
				.Select(ccxd => Ccxd.AsyncQueryBetaconModeSwitchPossible(ToHDev(ccxd), ccxd)).ToArray();

			Task.Run(() =>
				{
					Task.WaitAll(tasks);
					// True only if every query returned OK. An empty sequence gives 0 == 0, so it
					// also enables the control.
					var allCorrectFirmWare = tasks.Length == tasks.Where(x => Ccxd.AsyncQueryBetaconModeSwitchResult.OK == x.Result).Count();
					this.ResolveAsyncQueryBetaconModeSwitchPossible(allCorrectFirmWare);
				});
			this.SerPortOrModeButtonEnable(ccxds);
			this.portOrMode.Mode = PickAverageMode(ccxds);
		}
		/// <summary>
		/// Mode buttons are enabled only for exactly one device whose firmware is at least
		/// CCXD_PORT_OR_MODE_ENABLE_VERSION. Any other count, including zero, disables them.
		/// </summary>
		private void SerPortOrModeButtonEnable(IEnumerable<Ccxd> ccxds) {
			if (ccxds == null) {
				return;
			}
			if (ccxds.ToList().Count == 1) {
				var ccdx = ccxds.FirstOrDefault();
				if(ccdx != null) {
					try {
						String version = ccdx.FirmVersion;

						// A leading "v" is stripped and the rest is parsed with the invariant
						// culture, so "v1.5" compares as 1.5. A version that does not parse is
						// logged and leaves the buttons as they were.
						if(version.Contains("v")) {
							version = version.Replace("v", "");
						}
						bool enable = Double.Parse(version, System.Globalization.CultureInfo.InvariantCulture) >= CCXD_PORT_OR_MODE_ENABLE_VERSION;
						this.ChangePortOrModeControlsEnabled(enable);
					}
					catch(Exception ex) {
						ApplicationLog.Error(ex);
					}
				}
			}
			else {
				this.ChangePortOrModeControlsEnabled(false);
			}
		}
		private void ChangePortOrModeControlsEnabled(bool enable) {
			// The mode control's child widgets are found by name; if any of the three is missing,
			// nothing is changed.
			var radioBetaconButton = portOrMode.Controls.Find("betaconRadioButton", true).FirstOrDefault() as RadioButton;
			var radioCsnButton = portOrMode.Controls.Find("csnRadioButton", true).FirstOrDefault() as RadioButton;
			var updateModeButton = portOrMode.Controls.Find("updateModeButton", true).FirstOrDefault() as Button;

			if(updateModeButton == null ||  radioCsnButton == null  || radioBetaconButton == null) { return; }

			radioCsnButton.Enabled = enable;
			radioBetaconButton.Enabled = enable;
			updateModeButton.Visible = enable;
		}
		private void ResizeForm(bool isExpanded) {
			// USB mode always uses the base size shrunk by usbDelta, whatever isExpanded says.
			if(this.UsbMode) {
				this.Size = new Size(this.baseFormWidth, this.baseFormHeight - usbDelta);
				return;
			}
			int delta = 0;
			if(this.tabControl1.SelectedIndex == 0) {
			   // On tab 0 with static IP selected, the expanded height grows by 100 when the
			   // current-settings group is visible and by 66 when it is not; with DHCP it does not
			   // grow.
			   delta = this.StaticIPButton.Checked ? this.currentSettingsGroup.Visible ? 100 : 66 : 0;
			}
			if(isExpanded) {
				this.Size = new Size(this.baseFormWidth, this.expandedFormHeight + delta);
			}
			else {
				this.Size = new Size(this.baseFormWidth, this.baseFormHeight);
			}
		}

		/// <summary>
		/// Showing the batch view reseeds the start address and rebuilds the grid each time, then
		/// hides the single-device widgets. Nothing happens while tab 2 is active.
		/// </summary>
		private void ShowBatchGroupBox(bool show) {
			if(this.tabControl1.SelectedIndex == 2) { return; }
			if(show) {
				UpdateBatchGrid();
				HideDeviceAreaWidgets();
				deviceUpdateGroupBox.Visible = false;
				batchGroupBox.Visible = true;
				batchGroupBox.BringToFront();
				ResizeForm(true);
			}
			else {
				batchGroupBox.Visible = false;
			}
		}

		/// <summary>
		/// Shows the port editor for a selected ESP or Frank device; other types leave the view
		/// unchanged, and a device whose type string equals EX12AEC hides the editor instead.
		/// </summary>
		private void LoadSerialInfo() {
			int row = GetSelectedRow();
			if(row >= 0) {
				Norvivex.Creator.Nodes.NetworkNode selectedDevice = SelectedNode as Norvivex.Creator.Nodes.NetworkNode;
				if((selectedDevice == null) || (!(selectedDevice is ESP) && !(selectedDevice is Frank))) {
					return;
				}
				if (selectedDevice.GetDeviceTypeString().Equals(EX12AEC))
				{
					SetPortOrModeVisibility(HardwareManagerForm.PortOrModeVisibility.Hidden);
					ResizeForm(false);
					return;
				}
				this.portOrMode.InitializePort(selectedDevice);
				batchGroupBox.Visible = false;
				// The port view uses a fixed 238-high box and hides the VoIP group, unlike the
				// network view, which sizes the box by mode.
				deviceUpdateGroupBox.Size = new Size(696, 238);
				deviceUpdateGroupBox.Visible = true;
				deviceUpdateGroupBox.BringToFront();
				SetPortOrModeVisibility(PortOrModeVisibility.Port);
				this.portOrMode.BringToFront();
				ShowVoipControls(false);
				ResizeForm(true);
			}
			else {
				SetPortOrModeVisibility(PortOrModeVisibility.Hidden);
				ResizeForm(false);
			}
		}

		/// <summary>
		/// Colours the gateway label: matching the project gateway (or unknown) is up to date,
		/// another address inside the project subnet is a mismatch, and anything else is out of the
		/// project.
		/// </summary>
		private void SetGatewayLabelColor(string itemGateway) {
			if(itemGateway == null || itemGateway.Equals(projectGateway)) {
				this.newDeviceGateway.BackColor = upToDateColor;
				return;
			}

			if(itemGateway != null && GatewayManager.Instance.InSubnetRange(projectMask, projectPrefix, itemGateway)) {
				this.newDeviceGateway.BackColor = gatewayMismatchedColor;
				return;
			}
			this.newDeviceGateway.BackColor = outOfProjectColor;
		}

		/// <summary>
		/// Any mask other than the project mask is coloured as out of project; there is no separate
		/// mismatch colour for the mask.
		/// </summary>
		private void SetMaskLabelColor(int itemMask) {
			if(itemMask == projectMask) {
				this.newDeviceMask.BackColor = upToDateColor;
				return;
			}
			this.newDeviceMask.BackColor = outOfProjectColor;
		}

		/// <summary>
		/// Disabling also clears every VoIP box and the VLAN, so values from a previously selected
		/// device are not left showing.
		/// </summary>
		private void EnableVoipControls(bool bEnable) {
			if(!groupBoxVoip.Visible) {
				ShowVoipControls(true);
			}
			groupBoxVoip.Enabled = bEnable;
			if(!bEnable) {
				voipGatewayOctet1.Clear();
				voipGatewayOctet2.Clear();
				voipGatewayOctet3.Clear();
				voipGatewayOctet4.Clear();
				voipIpOctet1.Clear();
				voipIpOctet2.Clear();
				voipIpOctet3.Clear();
				voipIpOctet4.Clear();
				voipMaskOctet1.Clear();
				voipMaskOctet2.Clear();
				voipMaskOctet3.Clear();
				voipMaskOctet4.Clear();
				textBoxVoipVlan.Clear();
			}
		}

		private void ShowVoipControls(bool bVisible) {
			groupBoxVoip.Visible = bVisible;
		}

		#region IP address

		/// <summary>
		/// Expects at least four dot-separated parts; fewer would throw when indexing. The mask
		/// enables seed octets the same way SetWidgetReadOnlyProperty does for the device IP.
		/// </summary>
		public void SetStartAddress(string startAddress, int mask) {
			string[] Octet = startAddress.Split(new char[] { '.' });
			
			seedOctet1.Text = Octet[0];
			seedOctet2.Text = Octet[1];
			seedOctet3.Text = Octet[2];
			seedOctet4.Text = Octet[3];

			seedOctet1.Enabled = mask < 8;
			seedOctet1.BackColor = (seedOctet1.Enabled) ? Color.White : SystemColors.Control;
			seedOctet2.Enabled = mask < 16;
			seedOctet2.BackColor = (seedOctet2.Enabled) ? Color.White : SystemColors.Control;
			seedOctet3.Enabled = mask < 24;
			seedOctet3.BackColor = (seedOctet3.Enabled) ? Color.White : SystemColors.Control;
			seedOctet4.Enabled = mask < 32;
			seedOctet4.BackColor = (seedOctet4.Enabled) ? Color.White : SystemColors.Control;

		}

		/// <summary>
		/// Normalises the editable seed octets with RemoveTrailingZeroes and returns the dotted
		/// address; the result is not validated here.
		/// </summary>
		public string GetStartAddress() {
			if(seedOctet1.Enabled) {
				seedOctet1.Text = RemoveTrailingZeroes(seedOctet1.Text);
			}
			if(seedOctet2.Enabled) {
				seedOctet2.Text = RemoveTrailingZeroes(seedOctet2.Text);
			}
			if(seedOctet3.Enabled) {
				seedOctet3.Text = RemoveTrailingZeroes(seedOctet3.Text);
			}
			if(seedOctet4.Enabled) {
				seedOctet4.Text = RemoveTrailingZeroes(seedOctet4.Text);
			}
			string startAddress = seedOctet1.Text + "." + seedOctet2.Text + "." + seedOctet3.Text + "." + seedOctet4.Text;
			return startAddress;
		}

		/// <summary>
		/// Same key filter as OctetKeyPress, but a dot or Enter moves between the seed octet boxes.
		/// </summary>
		private void SeedIpOctetKeyPress(object sender, KeyPressEventArgs e) {
			if(!(char.IsDigit(e.KeyChar) || (e.KeyChar == 0x08))) {
				e.Handled = true;
			}
			if(e.KeyChar.Equals('.') || e.KeyChar.Equals('\r')) {
				TextBox tb = sender as TextBox;
				if(tb != null) {
					AdvanceToNextSeedIpOctetColumn(tb.Name);
				}
				e.Handled = true;
			}
		}

		private void AdvanceToNextSeedIpOctetColumn(string widgetName) {
			string octetName = widgetName;
			string baseOctetName = "seedOctet";
			int tabIndex;
			// A name that does not reduce to a number is silently ignored. Otherwise focus wraps
			// from 4 to 1 and the whole seed address is re-verified.
			if(int.TryParse(octetName.Replace(baseOctetName, string.Empty), out tabIndex)) {
				if(tabIndex == 4) {
					tabIndex = 1;
				}
				else {
					tabIndex++;
				}
				baseOctetName = "seedOctet" + tabIndex;
				Control[] nextControl = Controls.Find(baseOctetName, true);
				foreach(Control activeControl in nextControl) {
					activeControl.Focus();
				}

				VerifySeedAddress();
			}
		}

		private void SeedIpOctetLeave(object sender, EventArgs e) {
			VerifySeedAddress();
		}

		/// <summary>
		/// On any failure the boxes are reset to the last accepted seedAddress; only a passing
		/// address is stored and rebuilds the batch grid.
		/// </summary>
		private void VerifySeedAddress() {
			string startAddress = GetStartAddress();
			if(!Utility.IsValidIpAddressFormat(startAddress)) {
				System.Windows.Forms.MessageBox.Show(
					this,
					"Badly formed IP Address",
					"Invalid IP",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				SetStartAddress(seedAddress, projectMask);
				return;
			}

			if(!GatewayManager.Instance.InSubnetRange(projectMask, projectPrefix, startAddress)) {
				ErrorMessageFactory.Instance.ShowMessage(this, "IPOutOfSubnet", "Invalid IP");
				SetStartAddress(seedAddress, projectMask);
			}

			else {
				int addressIndex = GatewayManager.Instance.GetAddressIndex(projectMask, startAddress);
				int numAddressesPerSubnet = (int)GatewayManager.Instance.GetNumUniqueAddressesPerSubnet(projectMask);
				int batchSize = dataGridView1.RowCount;
				// The batch needs one address per grid row starting at the seed index. For
				// example, if the subnet offers 254 addresses and there are 10 rows, the highest
				// allowed index is 245 and 246 is rejected.
				if((numAddressesPerSubnet - batchSize + 1) < addressIndex) {
					System.Windows.Forms.MessageBox.Show(
						this,
						string.Format("IP Address cannot accommodate all devices"),
						"Invalid IP",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					SetStartAddress(seedAddress, projectMask);
				}
				else {
					seedAddress = startAddress;
					ReloadBatchGrid();
				}
			}
		}

		#endregion

		#region Batch

		/// <summary>
		/// The seed boxes are filled with ignoreEvents raised so their handlers do not react to the
		/// programmatic text.
		/// </summary>
		private void SeedStartAddress() {
			int addressIndex = 2; // emp firmware has a fixed subnet ip address starting at 2
			string startAddress = GatewayManager.Instance.GetIPAddressFromAddressIndex(projectMask, projectPrefix, addressIndex);
			seedAddress = startAddress;

			ignoreEvents = true;
			SetStartAddress(startAddress, projectMask);
			ignoreEvents = false;
		}

		/// <summary>
		/// Resets the seed to the default start and rebuilds the grid from it; ShowBatchGroupBox
		/// calls this each time the batch view opens.
		/// </summary>
		private void UpdateBatchGrid() {
			SeedStartAddress();
			ReloadBatchGrid();
		}
		
		/// <summary>
		/// Returns the cell's text, or an empty string when the cell has no value.
		/// </summary>
		private string GetNullableColumnString(int rowIndex, int cellIndex) {
			object cellValue = dataGridView1.Rows[rowIndex].Cells[cellIndex].Value;
			if(cellValue != null) {
				return cellValue.ToString();
			}
			return string.Empty;
		}

		#endregion
	}
}
