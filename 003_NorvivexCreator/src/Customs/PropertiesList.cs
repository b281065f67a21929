/*
 * Keeps a control's property values in a SortedList keyed by property name. Every Add also
 * registers a matching CustomPropertyDescriptor with the CustomProperties singleton so the value
 * appears in the grid, while AddProp stores a value without a descriptor.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

#endregion

namespace Norvivex.Creator.Customs
{
	public class PropertiesList : SortedList
	{
		protected Control ctrl = null;

		public PropertiesList(Control ctrl)
		{
			this.ctrl = ctrl;
		}

		public void AddProp(object key, object val)
		{
			base.Add(key, val);
		}

		#region override
		/// <summary>
		/// Uses the value's runtime type, so a null val throws; the category is always "Node
		/// Properties".
		/// </summary>
		public override void Add(object key, object val)
		{
			Add(key, val, val.GetType(), 
									new Attribute[] { new CategoryAttribute("Node Properties") });
		}

		public void Add(object key, object val, System.Type type, Attribute[] attrs)
		{
			// The value is stored first, so a duplicate key throws before a second descriptor is
			// registered.
			base.Add(key, val);

			CustomProperties props = CustomProperties.GetInstance();

			props.AddPropertyDescriptor(new CustomPropertyDescriptor((string)key, val, type, attrs));
		}

		public void Add(object key, object val, System.Type type, string category, string comment, bool read) 
		{
			Add(key, val, type,
				new Attribute[] { new CategoryAttribute(category),
									  new DescriptionAttribute(comment),
									  new ReadOnlyAttribute(read),
									});
		}
		#endregion

		public string[] PropertiesNames
		{
			get
			{
				// Keys come back in sorted order; any non-string key makes the array conversion
				// throw.
				return (string [])new ArrayList(Keys).ToArray(typeof(string));
			}
		}
	}
}
