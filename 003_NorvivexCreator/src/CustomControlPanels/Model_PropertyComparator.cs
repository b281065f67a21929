/*
 * Sorts Model_Property objects by PropertyIdentifier. Any other object, including null, counts as
 * null and sorts after all real properties.
 */
using System;
using System.Collections;

namespace Norvivex.Creator.CustomControlPanels
{
	/// <summary>
	/// Orders model properties by their property identifier.
	/// </summary>
	public class Model_PropertyComparator : IComparer
	{
		public Model_PropertyComparator()
		{
		}

		#region IComparer Members

		public int Compare(object obj1, object obj2)
		{
			Model_Property property1 = obj1 as Model_Property;
			Model_Property property2 = obj2 as Model_Property;

			if( property1 == null && property2 == null ) {
				return 0;
			}
			
			if( property1 == null ) {
				return 1;
			}
			
			if( property2 == null ) {
				return -1;
			}
		
			// String.Compare orders a null identifier before any non-null one.
			return String.Compare( property1.PropertyIdentifier , property2.PropertyIdentifier );
		}

		#endregion
	}
}
