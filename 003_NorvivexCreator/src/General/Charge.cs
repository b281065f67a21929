using System;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// A person in charge of the project (sales lead, engineer or customer) as the older project
	/// information keeps it; only the customer fills fax, cellphone and address.
	/// </summary>
	public class Charge
	{
		private string name = "";
		private string email = "";
		private string tel = "";
		private string fax = "";
		private string cellphone = "";
		private string address = "";

		public string Name
		{
			get{ return name; }
			set{ name = value; }
		}
		public string Email
		{
			get{ return email; }
			set{ email = value; }
		}
		public string Tel
		{
			get{ return tel; }
			set{ tel = value; }
		}
		public string Fax
		{
			get{ return fax; }
			set{ fax = value; }
		}
		public string Cellphone
		{
			get{ return cellphone; }
			set{ cellphone = value; }
		}
		public string Address
		{
			get{ return address; }
			set{ address = value; }
		}

		public Charge()
		{
		}

		/// <summary>
		/// Compares by value, field by field, like PropertyExt.EqualsEx.
		/// </summary>
		public bool EqualsEx (object obj)
		{
			if(!(obj is Charge))
			{
				return false;
			}
			if(this.Equals(obj))
			{
				return true;
			}

			Charge info = (Charge)obj;
			return this.Name == info.Name
				&& this.Email == info.Email
				&& this.Tel == info.Tel
				&& this.Fax == info.Fax
				&& this.Cellphone == info.Cellphone
				&& this.Address == info.Address;
		}
	}
}
