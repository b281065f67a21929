/*
 * Supplies panel lists to the base collection, which calls Create for each number up to the
 * definition's maximum that no given list holds, and raises PanelListAdded or PanelListRemoved,
 * with the list as sender, before CollectionChanged.
 */
using System;

using Norvivex.Creator.Config;

namespace Norvivex.Creator.PanelObjects.ParameterSetLists
{
	/// <summary>The parameter set lists (panel lists) of the project.</summary>
	public class PanelListCollection : PanelObjectCollection<PanelList>
	{
		public event EventHandler PanelListAdded;
		public event EventHandler PanelListRemoved;

		protected override PanelList Create(PanelObjectInfo info, int index)
		{
			return new PanelList(info, index);
		}

		protected override void OnAdded(PanelList item)
		{
			if (PanelListAdded != null)
				PanelListAdded(item, EventArgs.Empty);
		}

		/// <summary>
		/// Raised before the base collection disposes the removed list, so handlers still get a
		/// live object.
		/// </summary>
		protected override void OnRemoved(PanelList item)
		{
			if (PanelListRemoved != null)
				PanelListRemoved(item, EventArgs.Empty);
		}
	}
}
