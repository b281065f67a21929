using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Views
{
	public partial class HardwareManagerForm : Form, IAsyncIPUpdateTask
	{
		/// <summary>The devices of the checked rows, with their place in the device list.</summary>
		private IEnumerable<DeviceAndIndex> GetSelectedDevices()
		{
			if (nodeList == null)
				yield break;
			foreach (int index in GetSelectedIndices())
			{
				if (index < nodeList.Length && nodeList[index] != null)
					yield return new DeviceAndIndex(nodeList[index], index);
			}
		}

		/// <summary>
		/// The outcome of the firmware updates started last: the devices selected for them, those
		/// updated without a failure, those to restart and the rows to drop from the list.
		/// </summary>
		private UpdateResults GetUpdateResults()
		{
			IEnumerable<AbstractNode> selected = _selectedDevices ?? new AbstractNode[0];
			IEnumerable<AbstractNode> successful = fwAttemptList.Where(d => !fwFailureList.Contains(d)).Cast<AbstractNode>();
			return new UpdateResults(selected, successful, devicesToReboot, removeList);
		}

		/// <summary>
		/// Ends a firmware update run when no threaded update is still to report: the progress
		/// window of a BMW run closes and the controls are enabled again.
		/// </summary>
		private void TryFinalizeFirmwareUpdates(bool bmwOnly)
		{
			if (Interlocked.CompareExchange(ref numCallbacksPending, 0, 0) > 0)
				return;
			if (bmwOnly && progressBarWindow != null && !progressBarWindow.IsDisposed)
			{
				progressBarWindow.CanClose = true;
				progressBarWindow.DoClose();
				progressBarWindow = null;
			}
			ToggleUIForFirmwareUpdate(true);
		}

		/// <summary>
		/// Whether Select All would check rows: some row that can be checked is not. When every
		/// such row is checked, the command unchecks them instead.
		/// </summary>
		private bool IsSelectAll
		{
			get
			{
				return dataGridView1.Rows.Cast<DataGridViewRow>()
					.Select(row => row.Cells[0] as DataGridViewCheckBoxCell)
					.Any(cell => cell != null && !cell.ReadOnly && cell.Value != cell.TrueValue);
			}
		}
	}
}
