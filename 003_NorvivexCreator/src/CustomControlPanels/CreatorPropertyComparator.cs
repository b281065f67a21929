/*
 * Sorts creator properties by DisplayName for non-generic collections such as ArrayList. Anything
 * that is not a CreatorProperty, including null, is treated as null and placed after every real
 * property.
 */
using System;
using System.Collections;

namespace Norvivex.Creator.CustomControlPanels
{
	/// <summary>
	/// Orders creator properties by their display name.
	/// </summary>
	public class CreatorPropertyComparator : IComparer
	{
		public CreatorPropertyComparator()
		{
		}

		#region IComparer Members

		public int Compare(object obj1, object obj2)
		{
			Properties.CreatorProperty property1 = obj1 as Properties.CreatorProperty;
			Properties.CreatorProperty property2 = obj2 as Properties.CreatorProperty;

			if( property1 == null && property2 == null ) {
				return 0;
			}
			
			// For example, Compare(null, p) returns 1, which puts null after p.
			if( property1 == null ) {
				return 1;
			}
			
			if( property2 == null ) {
				return -1;
			}
		
			return String.Compare( property1.DisplayName , property2.DisplayName );
		}

		#endregion
	}
}
