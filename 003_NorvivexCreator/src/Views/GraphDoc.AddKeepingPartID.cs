using Northwoods.Go;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// Adding a block that already has its identity: one read from the project file, or a block
	/// of a device put back after the device's I/O blocks were rebuilt.
	/// </summary>
	public partial class GraphDoc
	{
		/// <summary>
		/// With newPartID the object gets a new PartID as in Add(obj); without it a block keeps the
		/// PartID it carries (as AddOnline), so references to it stay valid.
		/// </summary>
		public void Add(GoObject obj, bool newPartID)
		{
			if (newPartID)
				Add(obj);
			else
				AddOnline(obj);
		}
	}
}
