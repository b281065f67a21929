/*
 * Sorts widgets by ModelPropertyID. Objects that are not widgets, and nulls, count as null and go
 * last.
 */
using System;
using System.Collections;

namespace Norvivex.Creator.CustomControlPanels
{
	/// <summary>
	/// Orders widgets by their model property identifier.
	/// </summary>
	public class WidgetComparator : IComparer
	{
		public WidgetComparator()
		{
		}

		#region IComparer Members

		public int Compare(object obj1, object obj2)
		{
			Widgets.Widget widget1 = obj1 as Widgets.Widget;
			Widgets.Widget widget2 = obj2 as Widgets.Widget;

			if( widget1 == null && widget2 == null ) {
				return 0;
			}
			
			if( widget1 == null ) {
				return 1;
			}
			
			if( widget2 == null ) {
				return -1;
			}
		
			// This comparison is culture-sensitive, and two equal IDs give 0.
			return String.Compare( widget1.ModelPropertyID , widget2.ModelPropertyID);
		}

		#endregion
	}
}
