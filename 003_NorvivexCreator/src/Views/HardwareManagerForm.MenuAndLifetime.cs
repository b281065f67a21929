/*
 * Drives the device-list context menu, batch IP changes and the form's lifetime. A batch IP change
 * starts when OnChangeSelectedIps confirms the reboot and opens a SetIPDialog owned by this form.
 * IAsyncIPUpdateTask.Do then runs OnChangeSelectedIps_Do on a worker task, which checks static
 * addresses and hands off to OnChangeSelectedIps_Finalize on the UI thread to mark rows and
 * upload. A static count of loaded forms suspends DDM timers on load and resumes them on close,
 * while UpdatingFirmware blocks closing.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes.Devices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Norvivex.Creator.Views
{
	public partial class HardwareManagerForm : Form, IAsyncIPUpdateTask
	{
		private void OnChangeSelectedIps(object sender, EventArgs args)
		{
			// Sorting by IPAddress makes the first device, whose address and DHCP mode seed the
			// dialog, the lowest in that ordering.
			DeviceAndIndex[] sortedDevices = GetSelectedDevices().OrderBy((DeviceAndIndex x) => x.Device.IPAddress).ToArray();
			DeviceAndIndex firstDevice = sortedDevices.FirstOrDefault();
			if (firstDevice == null)
			{
				return;
			}
			string message = "This action will reboot all of these devices:" + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, sortedDevices.Select((DeviceAndIndex x) => x.Device.LabelString)) + Environment.NewLine + Environment.NewLine + "Is that OK?";
			if (DialogResult.Yes != MessageBox.Show(message, "Reboot Required", MessageBoxButtons.YesNo))
			{
				return;
			}
			SetIPDialog setIPDialog = new SetIPDialog
			{
				IsDHCP = firstDevice.Device.UsesDHCP
			};
			setIPDialog.SetIPAddress(firstDevice.Device.IPAddress, projectMask);
			setIPDialog.ShowTaskDialog(this);
		}

		private async Task OnChangeSelectedIps_Do(DeviceAndIndex[] devices, NetworkDevice firstDev, string ipaddress, bool isdhcp, StatusUpdateDelegate updateCallback)
		{
			if (!isdhcp)
			{
				// A null result means the subnet is too small, and an empty array means every
				// needed address is free; any other entries are addresses already in use.
				string[] takenAddresses = await MakeAddressSequence(ipaddress, devices, updateCallback);
				if (takenAddresses == null)
				{
					MessageBox.Show("Unable to batch edit IPs:  not enough addresses available in IP subnet.");
					return;
				}
				if (takenAddresses.Length != 0)
				{
					MessageBox.Show("Unable to batch edit IPs:  These IPs currently in use:" + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, takenAddresses));
					return;
				}
			}
			// DHCP needs no address check, so it goes straight to finalizing.
			OnChangeSelectedIps_Finalize(isdhcp, devices);
		}

		private void OnChangeSelectedIps_Finalize(bool isdhcp, DeviceAndIndex[] devices)
		{
			// This method is reached from the Task.Run thread started in Do, so it re-enters
			// itself on the UI thread before touching controls.
			if (InvokeRequired)
			{
				Invoke(new Action<bool, DeviceAndIndex[]>(OnChangeSelectedIps_Finalize), isdhcp, devices);
				return;
			}
			// The batch mode boxes stay set only while UploadNetworkInfo runs and are cleared at
			// the end, even when the upload throws.
			batchDHCPbox.Checked = isdhcp;
			batchStaticbox.Checked = !isdhcp;
			int[] batchedRowIndices = devices.Select((DeviceAndIndex x) => x.Index).ToArray();
			foreach (DataGridViewRow item in dataGridView1.Rows.Cast<DataGridViewRow>())
			{
				DataGridViewCheckBoxCell dataGridViewCheckBoxCell = item.Cells[0] as DataGridViewCheckBoxCell;
				// Exactly the batched rows end up checked; every other row is unchecked.
				dataGridViewCheckBoxCell.Value = (batchedRowIndices.Contains(item.Index) ? dataGridViewCheckBoxCell.TrueValue : dataGridViewCheckBoxCell.FalseValue);
			}
			if (!isdhcp)
			{
				foreach (DeviceAndIndex deviceAndIndex in devices)
				{
					// For a static change, each device's address goes into column 3 of the
					// batch-grid row that matches its label.
					int batchGridIndex = GetBatchGridIndex(deviceAndIndex.Device.LabelString);
					batchGrid.Rows[batchGridIndex].Cells[3].Value = deviceAndIndex.IPAddress;
				}
			}
			try
			{
				UploadNetworkInfo();
			}
			catch (Exception ex)
			{
				MessageBox.Show($"IP Change failed.  Reason:  {ex}", "IP Change Failed");
			}
			batchDHCPbox.Checked = false;
			batchStaticbox.Checked = false;
		}

		private void OnSelectAll(object sender, EventArgs args)
		{
			bool selectAll = IsSelectAll;
			int editableCount = 0;
			dataGridView1.EndEdit();
			foreach (DataGridViewRow item in dataGridView1.Rows.Cast<DataGridViewRow>())
			{
				string model = item.Cells[3].Value.ToString();
				// On tab 0 these three models are skipped, so their checkbox keeps its current
				// value.
				if (currentTabSelection == 0 && (model.Equals("EX-4ML") || model.Equals("EX-8ML") || model.Equals("EX-UH")))
				{
					continue;
				}
				DataGridViewCheckBoxCell dataGridViewCheckBoxCell = item.Cells[0] as DataGridViewCheckBoxCell;
				// Read-only rows are always unchecked and are not counted as editable.
				dataGridViewCheckBoxCell.Value = ((selectAll && !dataGridViewCheckBoxCell.ReadOnly) ? dataGridViewCheckBoxCell.TrueValue : dataGridViewCheckBoxCell.FalseValue);
				if (!dataGridViewCheckBoxCell.ReadOnly)
				{
					editableCount++;
				}
			}
			dataGridView1.Invalidate();
			// If select-all touches no editable rows, for example when every checkbox is
			// read-only, editableCount stays 0 and the batch group box is hidden.
			selectAll = (selectAll && editableCount > 0);
			ShowBatchGroupBox(selectAll);
		}

		private void OnShowDeviceListContextMenu(object sender, CancelEventArgs args)
		{
			int firmwareUpdateSelectedNodeCount = GetFirmwareUpdateSelectedNodeCount();
			// The batch IP item appears only when at least two nodes are selected.
			bgcmChangeSelectedIps.Visible = (1 < firmwareUpdateSelectedNodeCount);
			bgcmSelectAll.Text = (IsSelectAll ? "Select All" : "Unselect All");
		}

		void IAsyncIPUpdateTask.Do(string ipAddress, bool isDHCP, StatusUpdateDelegate updateCallback, StatusUpdateDelegate doneCallback)
		{
			DeviceAndIndex[] devices = GetSelectedDevices().OrderBy((DeviceAndIndex x) => x.Device.IPAddress).ToArray();
			DeviceAndIndex deviceAndIndex = devices.FirstOrDefault();
			Task.Run(async delegate
			{
				await OnChangeSelectedIps_Do(devices, (deviceAndIndex ?? DeviceAndIndex.Null).Device, ipAddress, isDHCP, updateCallback);
				// doneCallback runs only after OnChangeSelectedIps_Do completes; if that call
				// throws, the task faults and doneCallback is not reached.
				doneCallback();
			});
		}

		private void ToggleUIForFirmwareUpdate(bool enable)
		{
			if (dataGridView1.Columns.Count > 0)
			{
				dataGridView1.Columns[0].ReadOnly = !enable;
			}
			ButtonScan.Enabled = enable;
			currentProjectNetworkSettingsGroup.Enabled = enable;
			tabControl1.Enabled = enable;
			hostNetworkInterfaceGroupBox.Enabled = enable;
			DeviceLogButton.Enabled = enable;
			// Disabling also turns off Update and Identify, but enabling leaves those two buttons
			// unchanged.
			if (!enable)
			{
				ButtonUpdate.Enabled = enable;
				ButtonIdentify.Enabled = enable;
			}
			UpdatingFirmware = !enable;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// A close request is cancelled while a firmware update is running.
			e.Cancel = UpdatingFirmware;
			base.OnClosing(e);
		}

		private void ShowUpdateErrorsDialog(object sender, EventArgs args)
		{
			// The errors dialog is created once and reused, and it is shown again only when it is
			// hidden.
			if (firmwareUpdateErrorsDialog == null)
			{
				firmwareUpdateErrorsDialog = new FirmwareUpdateErrorsDialog();
			}
			if (!firmwareUpdateErrorsDialog.Visible)
			{
				firmwareUpdateErrorsDialog.Show(this);
			}
		}

		public static bool IsAHardwareManagerInstanceActive
		{
			get
			{
				return HardwareManagerForm.LoadedHardwareManagerInstanceCount > 0;
			}
		}

		private void HardwareManagerForm_Load(object sender, EventArgs e)
		{
			Norvivex.Creator.Net.Dante.DanteNetworkController.Instance.DDMTimersSuspend();
			HardwareManagerForm.LoadedHardwareManagerInstanceCount++;
		}

		private void HardwareManagerForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			Norvivex.Creator.Net.Dante.DanteNetworkController.Instance.DDMTimersResume();
			// The check stops the count from going below zero if FormClosed runs without a
			// matching Load.
			if (HardwareManagerForm.LoadedHardwareManagerInstanceCount > 0)
			{
				HardwareManagerForm.LoadedHardwareManagerInstanceCount--;
			}
		}
	}
}
