/*
 * A sorted key/value list of node properties. Each entry added through an Add overload also
 * registers a matching PropDescriptor with the owning bank, so the entry can be shown and edited
 * as a property.
 */
namespace Norvivex.Creator.Nodes
{
	public class PropertiesList : System.Collections.SortedList
	{
		protected Norvivex.Creator.Nodes.Bank bank = null;

		public PropertiesList(Norvivex.Creator.Nodes.Bank bank)
		{
			this.bank = bank;
		}
		/// <summary>
		/// Stores the entry without registering a descriptor, so it gets no property in the bank.
		/// </summary>
		public void AddProp(object key, object val)
		{
			base.Add(key, val);
		}
		public override void Add(object key, object val)
		{
			// Uses the value's runtime type, so val must not be null; the category defaults to
			// Node Properties.
			Add(key, val, val.GetType(),
				new System.Attribute[] { new System.ComponentModel.CategoryAttribute("Node Properties") });
		}
		public void Add(object key, object val, System.Type type, System.Attribute[] attrs)
		{
			// SortedList.Add throws on a duplicate key before the descriptor is registered, so the
			// bank gets no second descriptor.
			base.Add(key, val);
		    bank.AddPropertyDescriptor(new Norvivex.Creator.Nodes.PropDescriptor((string)key, val, type, attrs));
		}
		public void Add(object key, object val, System.Type type, string category, string comment, bool read, bool browsa)
		{
			Add(key, val, type,
				new System.Attribute[] { new System.ComponentModel.CategoryAttribute(category),
														  new System.ComponentModel.DescriptionAttribute(comment),
														  new System.ComponentModel.ReadOnlyAttribute(read),
														  new System.ComponentModel.BrowsableAttribute(browsa) });
		}
		public string[] PropertiesNames
		{
			get
			{
				// Keys come out in sorted order; the cast fails if any key is not a string.
				return (string[])new System.Collections.ArrayList(this.Keys).ToArray(typeof(string));
			}
		}
	}
}
