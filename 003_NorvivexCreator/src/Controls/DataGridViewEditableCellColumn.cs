using System.Windows.Forms;

namespace Norvivex.Creator.Controls
{
	/// <summary>
	/// A text column whose cells the user edits one by one (the new IP addresses of a batch
	/// change); each cell can be made read-only on its own.
	/// </summary>
	public class DataGridViewEditableCellColumn : DataGridViewTextBoxColumn
	{
		public DataGridViewEditableCellColumn()
		{
			SortMode = DataGridViewColumnSortMode.NotSortable;
		}
	}
}
