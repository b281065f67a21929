/*
 * Holds a project's contact and note fields as plain strings, and declares four exception types
 * that carry no data of their own. ProjectInformation has no logic: each property reads or writes
 * its backing field directly, with no validation or formatting, so callers decide what each string
 * holds. The exceptions add only a parameterless constructor, so handlers tell them apart by type
 * rather than by message.
 */
namespace Norvivex.Creator.General
{
	public class ProjectInformation
	{
		/// <summary>
		/// Every field starts as an empty string, so a new instance returns "" rather than null. No
		/// setter checks its value, so a caller can still store null.
		/// </summary>
		private string _password="";
		private string _businessManager="";
		private string _engineer="";
		private string _customer="";
		/// <summary>
		/// The numbered Email, Telephone and Comment slots are independent of each other. Nothing
		/// orders them, fills gaps or requires a lower slot to be used before a higher one.
		/// </summary>
		private string _email1="";
		private string _email2="";
		private string _email3="";
		private string _address="";
		private string _telephone1="";
		private string _telephone2="";
		private string _telephone3="";
		private string _fax="";
		private string _cellPhone="";
		private string _comment1="";
		private string _comment2="";
		private string _comment3="";
		private string _comment4="";
		private string _comment5="";
		private string _comment6="";

		public ProjectInformation(){}

		public string Password
		{
			get { return _password; }
			// The value is kept and returned exactly as given, with no transformation.
			set	{ _password = value;		}
		}
		public string BusinessManager
		{
			get { return _businessManager; }
			set	{ _businessManager = value;		}
		}
		public string Engineer
		{
			get { return _engineer; }
			set	{ _engineer = value;		}
		}
		public string Customer
		{
			get { return _customer; }
			set	{ _customer = value;		}
		}
		public string Email1
		{
			get { return _email1; }
			set	{ _email1 = value;		}
		}
		public string Email2
		{
			get { return _email2; }
			set	{ _email2 = value;		}
		}
		public string Email3
		{
			get { return _email3; }
			set	{ _email3 = value;		}
		}
		public string Address
		{
			get { return _address; }
			set	{ _address = value;		}
		}
		public string Telephone1
		{
			get { return _telephone1; }
			set	{ _telephone1 = value;		}
		}
		public string Telephone2
		{
			get { return _telephone2; }
			set	{ _telephone2 = value;		}
		}
		public string Telephone3
		{
			get { return _telephone3; }
			set	{ _telephone3 = value;		}
		}
		public string Fax
		{
			get { return _fax; }
			set	{ _fax = value;		}
		}
		public string CellPhone
		{
			get { return _cellPhone; }
			set	{ _cellPhone = value;		}
		}
		public string Comment1
		{
			get { return _comment1; }
			set	{ _comment1 = value;		}
		}
		public string Comment2
		{
			get { return _comment2; }
			set	{ _comment2 = value;		}
		}
		public string Comment3
		{
			get { return _comment3; }
			set	{ _comment3 = value;		}
		}
		public string Comment4
		{
			get { return _comment4; }
			set	{ _comment4 = value;		}
		}
		public string Comment5
		{
			get { return _comment5; }
			set	{ _comment5 = value;		}
		}
		public string Comment6
		{
			get { return _comment6; }
			set	{ _comment6 = value;		}
		}
	}
	/// <summary>
	/// Thrown with no message or inner exception, so its type alone identifies the condition and
	/// catch blocks must match on the type.
	/// </summary>
	public class USBLockoutException : System.Exception
	{		
		public USBLockoutException() { }

		
	}
	public class EQPresetOutOfDateException : System.Exception
	{		
		public EQPresetOutOfDateException() { }

		
	}
	public class USBConnectionLostTypeException : System.Exception
	{		
		public USBConnectionLostTypeException() { }

		
	}
	public class PMSeriesWiringException : System.Exception
	{		
		public PMSeriesWiringException() { }

		
	}

}
