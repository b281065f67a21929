namespace Norvivex.Creator.Views
{
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Norvivex.Creator.General;

	/// <summary>
	/// VersionHelper class implements static method for control displaying versions.
	/// </summary>
    public static class VersionHelper
    {
		#region public methods
		/// <summary>
		/// Populate supported versions into the list as a string. 
		/// </summary>
		/// <param name="versions">A collection of supported versions.</param>
		/// <param name="cell">A control to be populated.</param>
        public static void PopulateVersionCombo(IEnumerable<FileVersion> versions,
            DataGridViewComboBoxCell cell)
        {
            // Cleared first so repeated calls do not pile up entries. Callers then set the cell's
            // Value to one of these strings, so ToString must give the same text both times.
            cell.Items.Clear();
            foreach (var version in versions)
            {
                cell.Items.Add(version.ToString());
            }
        }
		#endregion
    }
}
