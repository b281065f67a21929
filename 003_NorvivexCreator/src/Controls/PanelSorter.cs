using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace Norvivex.Creator.Controls
{
	/// <summary>
	/// Orders the band rows of an EQ form (one panel per band) and finds their parts: Freq
	/// compares two rows by the frequency in their frequency box (the up-down control whose name
	/// holds "Freq"); rows without one go last.
	/// </summary>
	public static class PanelSorter
	{
		public static readonly IComparer Freq = new FreqComparer();

		/// <summary>The label among the controls (the row's band number), or null.</summary>
		public static Control FindLabelControl(Control[] controls)
		{
			return controls == null ? null : controls.FirstOrDefault(c => c is Label);
		}

		private static decimal GetFrequency(object panel)
		{
			Control control = panel as Control;
			if (control == null)
				return decimal.MaxValue;
			NumericUpDown freq = control.Controls.OfType<NumericUpDown>()
				.FirstOrDefault(c => c.Name != null && c.Name.IndexOf("Freq", StringComparison.OrdinalIgnoreCase) >= 0);
			return freq != null ? freq.Value : decimal.MaxValue;
		}

		private class FreqComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return GetFrequency(x).CompareTo(GetFrequency(y));
			}
		}
	}
}
