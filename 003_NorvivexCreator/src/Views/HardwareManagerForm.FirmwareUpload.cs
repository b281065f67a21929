using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Firmware;
using Norvivex.Creator.Net.Firmware.Aec;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// The update actions of the tabs (firmware, AEC, EQ presets, Dante), the legacy and threaded
	/// firmware updates of one device, the scan callback of the control panels, the network
	/// settings log and the batch address helpers.
	/// </summary>
	public partial class HardwareManagerForm : Form, IAsyncIPUpdateTask
	{
		/// <summary>The groups run one after the other: BMW devices first, then the solo (legacy) updates, then the threaded rest.</summary>
		private static readonly UpdateGroup[] FirmwareUpdateOrder = { UpdateGroup.BMWOnly, UpdateGroup.OtherSoloUpdates, UpdateGroup.AllTheRest };

		#region Firmware tab

		/// <summary>
		/// Updates the firmware of the checked devices to the version chosen in their rows. The
		/// groups of <see cref="FirmwareUpdateOrder"/> run in turn; each waits for all of its
		/// updates before the next starts. At the end the tab is refreshed and a summary shown.
		/// </summary>
		private void UploadFw()
		{
			if (GetFirmwareUpdateSelectedNodeCount() == 0)
			{
				return;
			}

			fwAttemptList.Clear();
			fwFailureList.Clear();
			removeList.Clear();
			lock (_successfulDevicesLock)
			{
				_successfulDevices = new List<AbstractNode>();
			}

			RunFirmwareUpdateGroup(0, null);
		}

		/// <summary>Starts the group at position index of the order; merged holds the results of the groups before it.</summary>
		private void RunFirmwareUpdateGroup(int index, UpdateResults merged)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action<int, UpdateResults>(RunFirmwareUpdateGroup), index, merged);
				return;
			}

			if (index >= FirmwareUpdateOrder.Length)
			{
				FinishFirmwareUpdates(merged ?? GetUpdateResults());
				return;
			}

			var resolver = new ResolveDoFirmwareUpdate(results =>
			{
				if (merged != null)
				{
					merged.Merge(results);
					results = merged;
				}
				RunFirmwareUpdateGroup(index + 1, results);
			}, this);

			int waits;
			try
			{
				waits = DoFirmwareUpdates(FirmwareUpdateOrder[index], resolver.CallbacksDone, resolver.LegacyDeviceUpdated);
			}
			catch (Exception ex)
			{
				// A group that cannot start (a missing file, for one) ends the run.
				ApplicationLog.Error(ex);
				resolver.Dispose();
				FinishFirmwareUpdates(merged ?? GetUpdateResults());
				return;
			}
			resolver.ThreadWaits = waits;
		}

		/// <summary>Re-enables the form, refreshes the firmware tab and tells how many devices were updated.</summary>
		private void FinishFirmwareUpdates(UpdateResults results)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action<UpdateResults>(FinishFirmwareUpdates), results);
				return;
			}

			IDEForm.Instance.IsUpdatingFwForPsx = false;
			Interlocked.Exchange(ref numCallbacksPending, 0);
			TryFinalizeFirmwareUpdates(true);
			SelectFwUpdateTab(true);

			if (results != null && results.Selected > 0)
			{
				string message = string.Format("{0} of {1} device(s) updated.", results.Successes, results.Selected);
				if (results.Successes < results.Selected)
				{
					message += Environment.NewLine + "Devices whose update failed are marked in the Status column.";
				}
				MessageBox.Show(this, message, "Firmware Update", MessageBoxButtons.OK,
					results.Successes < results.Selected ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// The checked devices of an update group, by grid row. BMW devices (MSA12X) form their
		/// own group; of the others, those without threaded update are the solo updates and the
		/// rest update in threads.
		/// </summary>
		private IDictionary<int, NetworkDevice> GetSelectedDevices(UpdateGroup updateGroup)
		{
			var devices = new SortedDictionary<int, NetworkDevice>();
			for (int row = 0; row < dataGridView1.Rows.Count; row++)
			{
				var cell = dataGridView1.Rows[row].Cells[0] as DataGridViewCheckBoxCell;
				if (cell == null || cell.Value != cell.TrueValue)
				{
					continue;
				}
				NetworkDevice device = GetNodeInRow(row);
				if (device == null)
				{
					continue;
				}

				bool isBmw = device.DeviceType == Net.Define.DeviceTypes.MSA12X;
				bool inGroup;
				switch (updateGroup)
				{
					case UpdateGroup.BMWOnly:
						inGroup = isBmw;
						break;
					case UpdateGroup.OtherSoloUpdates:
						inGroup = !isBmw && !device.ThreadedUpdateEnabled;
						break;
					default:
						inGroup = !isBmw && device.ThreadedUpdateEnabled;
						break;
				}
				if (inGroup)
				{
					devices[row] = device;
				}
			}
			return devices;
		}

		/// <summary>
		/// Starts the threaded update of one device; its row shows the progress. When the last
		/// threaded update of the group ends, callback receives the results.
		/// </summary>
		private bool UpdateThreadedDeviceFirmware(ThreadedUpdateSequencer threadManager, int row, NetworkDevice device, string path,
			UpdateGroup updateGroup, string targetVersion, FirmwareUpdatesDone callback)
		{
			if (device == null || threadManager == null)
			{
				return false;
			}

			var progress = new MultiProgressBarWrapper(this, row, device.IPAddress);
			FileVersion currentVersion = GetDeviceVersionNumber(row);
			device.DoThreadedUpdate(threadManager, path, currentVersion, targetVersion, progress, succeeded =>
			{
				RecordFirmwareOutcome(row, device, succeeded, targetVersion);
				if (Interlocked.Decrement(ref numCallbacksPending) <= 0)
				{
					callback(GetUpdateResults());
				}
			});
			return true;
		}

		/// <summary>
		/// Updates the firmware of one device that has no threaded update, on the UI thread. BMW
		/// runs report through the run's progress window, others through their row.
		/// </summary>
		private void UpdateDeviceFirmware(int row, NetworkDevice device, string path, bool doBmwOnly, string targetVersion)
		{
			bool succeeded = false;
			string warning = string.Empty;
			ProgressBarWindow ownWindow = null;
			try
			{
				var flexible = device as FlexibleNetworkTypeNode;
				if (flexible != null)
				{
					ProgressBarWindow window = doBmwOnly ? progressBarWindow : null;
					if (window == null || window.IsDisposed)
					{
						ownWindow = new ProgressBarWindow();
						ownWindow.CanClose = false;
						ownWindow.ShowDialog(this, true);
						window = ownWindow;
					}
					if (InitializeUpload(device, path, window))
					{
						succeeded = FirmwareUpdateManager.Instance.UploadFwFile(flexible, path, window, out warning);
					}
				}
				else if (device != null && InitializeUpload(device, path, null))
				{
					var progress = new MultiProgressBarWrapper(this, row, device.IPAddress) { ShowLabelUpdates = true };
					string result = device.RequestFlash(path, progress);
					succeeded = string.Equals(result, "success", StringComparison.OrdinalIgnoreCase);
					if (!succeeded)
					{
						warning = result;
					}
				}
			}
			catch (Exception ex)
			{
				ApplicationLog.Error(ex);
				warning = ex.Message;
			}
			finally
			{
				if (ownWindow != null && !ownWindow.IsDisposed)
				{
					ownWindow.CanClose = true;
					ownWindow.DoClose();
				}
			}

			if (!succeeded && !string.IsNullOrEmpty(warning) && device != null)
			{
				ApplicationLog.Debug("Firmware update of " + device.LabelString + " failed: " + warning);
			}
			RecordFirmwareOutcome(row, device, succeeded, targetVersion);
		}

		/// <summary>Notes a device's outcome in the lists and shows it in its row; a device updated successfully is to restart.</summary>
		private void RecordFirmwareOutcome(int row, NetworkDevice device, bool succeeded, string targetVersion)
		{
			if (device == null)
			{
				return;
			}
			if (succeeded)
			{
				lock (_successfulDevicesLock)
				{
					if (_successfulDevices == null)
					{
						_successfulDevices = new List<AbstractNode>();
					}
					_successfulDevices.Add(device);
				}
				if (device is Gonzo gonzo && gonzo.NeedsEQUpdate)
				{
					// Firmware and EQ presets of an amplifier go together.
					UploadEqTo(gonzo);
				}
				UpdateRowStatus(row, UpToDate, upToDateColor, targetVersion);
			}
			else
			{
				lock (fwFailureList)
				{
					fwFailureList.Add(device);
				}
				UpdateRowStatus(row, FailedStatus, failedColor);
			}
		}

		#endregion

		#region AEC, EQ and Dante tabs

		/// <summary>
		/// Updates the AEC firmware of the checked processors to the version chosen in their rows,
		/// served to them from this computer's network interface.
		/// </summary>
		private async void UpdateAecFirmware()
		{
			var updates = new Dictionary<ESP, FileVersion>();
			for (int row = 0; row < dataGridView1.Rows.Count; row++)
			{
				var cell = dataGridView1.Rows[row].Cells[0] as DataGridViewCheckBoxCell;
				if (cell == null || cell.Value != cell.TrueValue)
				{
					continue;
				}
				var esp = GetNodeInRow(row) as ESP;
				string version = dataGridView1.Rows[row].Cells[6].Value as string;
				if (esp != null && !string.IsNullOrEmpty(version))
				{
					updates[esp] = FileVersion.Parse(version);
				}
			}
			if (updates.Count == 0)
			{
				return;
			}

			// The devices fetch the file from this computer's TFTP server on the project network,
			// whose downloads the update manager follows.
			try
			{
				TftpManager.Instance.Start(new NetworkAddress { GatewayMask = projectMask, NetworkAddressPrefix = projectPrefix });
			}
			catch (global::LegoLib.Streams.Obfuscation.AdapterNotFoundException ex)
			{
				MessageBox.Show(this, ex.Message, "AEC Firmware Updates", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			AecUpdateManager.Instance.Start();
			IPAddress tftpAddress = TftpManager.Instance.LocalAddress;

			ToggleUIForFirmwareUpdate(false);
			try
			{
				await AecUpdateManager.Instance.BatchUpdate(updates, tftpAddress);
			}
			catch (Exception ex)
			{
				ApplicationLog.Error(ex);
			}
			finally
			{
				ToggleUIForFirmwareUpdate(true);
				LoadAecUpdateInfo();
				UpdateButtonState();
			}
		}

		/// <summary>Sends the current EQ presets (Speakers.xml) to the checked amplifiers, then refreshes the tab.</summary>
		private void UploadEq()
		{
			eqAttemptList.Clear();
			eqFailureList.Clear();

			Cursor previous = Cursor;
			Cursor = Cursors.WaitCursor;
			try
			{
				for (int row = 0; row < dataGridView1.Rows.Count; row++)
				{
					var cell = dataGridView1.Rows[row].Cells[0] as DataGridViewCheckBoxCell;
					if (cell == null || cell.Value != cell.TrueValue)
					{
						continue;
					}
					var node = GetNodeInRow(row) as NetworkNode;
					if (node != null)
					{
						UpdateRowStatus(row, " Updating...");
						UploadEqTo(node);
					}
				}
			}
			finally
			{
				Cursor = previous;
			}

			// The tab shows each amplifier's outcome.
			SelectEqUpdateTab(true);
		}

		/// <summary>Sends the EQ presets to one amplifier; a failure puts it on the failure list.</summary>
		private void UploadEqTo(NetworkNode node)
		{
			lock (eqAttemptList)
			{
				eqAttemptList.Add(node);
			}
			bool wasConnected = node.IsConnected;
			try
			{
				if (!wasConnected)
				{
					node.Connect();
				}
				node.SendEQPresetFileReq(Global.PROG_DATA_SPEAKERS_FILE);
				node.EQPresetVersion = currentEqVersion;
				if (node is Gonzo gonzo)
				{
					gonzo.NeedsEQUpdate = false;
				}
			}
			catch (Exception ex)
			{
				ApplicationLog.Error(ex);
				lock (eqFailureList)
				{
					eqFailureList.Add(node);
				}
			}
			finally
			{
				if (!wasConnected && node.IsConnected)
				{
					node.Disconnect();
				}
			}
		}

		/// <summary>
		/// Dante firmware is not carried by Designer: the configuration names only the least
		/// version each Dante module needs. The checked rows are read again, and the devices still
		/// below that version are listed so that they can be updated with Audinate's Dante
		/// Updater.
		/// </summary>
		private void UploadDante()
		{
			var outOfDate = new List<string>();
			for (int row = 0; row < dataGridView1.Rows.Count; row++)
			{
				var cell = dataGridView1.Rows[row].Cells[0] as DataGridViewCheckBoxCell;
				if (cell == null || cell.Value != cell.TrueValue)
				{
					continue;
				}
				UpdateRowWithDanteInfo(row);
				var node = GetNodeInRow(row) as NetworkNode;
				if (node != null && !node.IsMatchedDanteFWCompatibility())
				{
					outOfDate.Add(node.LabelString + " (" + node.IPAddress + ")");
				}
			}

			string message = outOfDate.Count == 0
				? "The Dante firmware of the selected devices is up to date."
				: "These devices need a newer Dante firmware; update them with the Dante Updater:" + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, outOfDate);
			MessageBox.Show(this, message, "Dante Firmware", MessageBoxButtons.OK, outOfDate.Count == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
		}

		#endregion

		#region Scan, rows and log

		/// <summary>A control panel answered the scan: its row is filled again with what it reported.</summary>
		private void ScanCallback(DeviceScannedData data)
		{
			if (data == null || data.Ccxd == null || IsDisposed)
			{
				return;
			}
			if (InvokeRequired)
			{
				BeginInvoke(new Action<DeviceScannedData>(ScanCallback), data);
				return;
			}
			for (int row = 0; row < dataGridView1.Rows.Count; row++)
			{
				if (ReferenceEquals(GetNodeInRow(row), data.Ccxd))
				{
					PopulateRow(row, data.Ccxd);
					break;
				}
			}
		}

		/// <summary>Drops a grid row (a device that restarts with its new settings).</summary>
		private void RemoveItem(int row)
		{
			if (row >= 0 && row < dataGridView1.Rows.Count)
			{
				dataGridView1.Rows.RemoveAt(row);
			}
		}

		/// <summary>Logs the network settings sent to a device; its gateway stays as it was.</summary>
		private void AppendLog(NetworkDevice device, string ipAddress, string maskAddress)
		{
			AppendLog(device, ipAddress, device != null ? device.Gateway : string.Empty, maskAddress);
		}

		/// <summary>Adds the network settings sent to a device to the network settings log.</summary>
		private void AppendLog(NetworkDevice device, string ipAddress, string gatewayAddress, string maskAddress)
		{
			if (device == null)
			{
				return;
			}
			try
			{
				var item = new DeviceNetworkSettings(
					DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
					device.LabelString ?? string.Empty,
					device.GetDeviceTypeString(),
					FormatMacAddress(device.MacAddress ?? string.Empty),
					ipAddress ?? string.Empty,
					maskAddress ?? string.Empty,
					gatewayAddress ?? string.Empty,
					CSDNetworkInterfaceComboBox.Text ?? string.Empty);
				NetworkDevicePropertyLogModel.Instance.AppendItem(item);
			}
			catch (Exception ex)
			{
				// The log is a record only; a failure to write it does not stop the update.
				ApplicationLog.Error(ex);
			}
		}

		#endregion

		#region Batch addresses

		/// <summary>The batch grid row of the device with the label (column 0), or -1.</summary>
		private int GetBatchGridIndex(string label)
		{
			for (int row = 0; row < batchGrid.Rows.Count; row++)
			{
				object value = batchGrid.Rows[row].Cells[0].Value;
				if (value != null && value.ToString() == label)
				{
					return row;
				}
			}
			return -1;
		}

		/// <summary>
		/// Gives the devices consecutive addresses of the project subnet from firstAddress on
		/// (into each one's IPAddress). Returns null when the subnet has not room for them all;
		/// otherwise the addresses among them that another machine answers on (empty when all are
		/// free). updateCallback is called after each address is checked.
		/// </summary>
		private async Task<string[]> MakeAddressSequence(string firstAddress, DeviceAndIndex[] devices, StatusUpdateDelegate updateCallback)
		{
			int mask = projectMask;
			string prefix = projectPrefix;
			int firstIndex = GatewayManager.Instance.GetAddressIndex(mask, firstAddress);
			long hostCount = GatewayManager.Instance.GetNumUniqueAddressesPerSubnet(mask);
			if (firstIndex < 0 || (hostCount >= 0 && firstIndex + devices.Length - 1 > hostCount))
			{
				return null;
			}

			// The devices' own present addresses do not count as taken.
			var ownAddresses = new HashSet<string>(devices.Where(d => d.Device != null).Select(d => d.Device.IPAddress));
			var inUse = new List<string>();
			using (var ping = new Ping())
			{
				for (int n = 0; n < devices.Length; n++)
				{
					string address = GatewayManager.Instance.GetIPAddressFromAddressIndex(mask, prefix, firstIndex + n);
					devices[n].IPAddress = address;
					if (!ownAddresses.Contains(address))
					{
						try
						{
							PingReply reply = await ping.SendPingAsync(address, 500);
							if (reply.Status == IPStatus.Success)
							{
								inUse.Add(address);
							}
						}
						catch (Exception)
						{
							// No answer counts as free, also a ping that cannot be sent (Mono
							// gives its socket or process error where .NET gives a PingException).
						}
					}
					updateCallback?.Invoke();
				}
			}
			return inUse.ToArray();
		}

		#endregion

		#region Designer handlers

		/// <summary>Shows the VoIP settings of the selected device for editing.</summary>
		private void buttonVoIPSetup_Click(object sender, EventArgs e)
		{
			var device = SelectedNode;
			if (device == null)
			{
				return;
			}
			PopulateVoipNetworkInfo(device);
			EnableVoipControls(device.EnableVoipControls);
		}

		/// <summary>The current gateway label only shows the device's gateway; a click does nothing.</summary>
		private void currentDeviceGatewayLabel_Click(object sender, EventArgs e)
		{
		}

		#endregion
	}
}
