using Northwoods.Go;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
	public class AvbRx : ListenerStream
	{
		public AvbRx()
			: base()
		{
			// Card properties and commons go into the exported net list but stay off the form.
			this.IncludeCardPropertiesInNetList = true;
			this.IncludeCardPropertiesOnForm = false;
			// AvbRx supports ports - turn card 'Commons' on
			this.IncludeCardCommonsInNetList = true;
			this.IncludeCardCommonsOnForm = false;
		}
	   	/// <summary>
		/// Override default implementation - use 16,16
		/// </summary>
		/// <returns>network list header</returns>
		public override string SerializeNetListHeader(CreatorPropertyCollection properties)
		{
			string netListEntry = "";
			netListEntry = "16,16,";
			// The "16,16," prefix goes before the header properties, so an empty property list
			// still yields the fixed prefix.
			netListEntry += this.SerializeNetListHeaderProperties(properties);
			return netListEntry;
		}
	}
}
