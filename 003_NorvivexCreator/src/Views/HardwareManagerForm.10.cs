using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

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
