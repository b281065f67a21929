/*
 * Supplies the base collection with RC groups built from a definition and index, and turns its
 * added and removed hooks into events whose sender is the group itself.
 */
using System;

using Norvivex.Creator.Config;

namespace Norvivex.Creator.PanelObjects.RCGroups
{
	/// <summary>The room combining groups of the project.</summary>
	public class RCGroupCollection : PanelObjectCollection<RCGroup>
	{
		public event EventHandler RCGroupAdded;
		public event EventHandler RCGroupRemoved;

		protected override RCGroup Create(PanelObjectInfo info, int index)
		{
			return new RCGroup(info, index);
		}

		protected override void OnAdded(RCGroup item)
		{
			// Handlers get the group as sender and empty args, so they must read the group from
			// sender rather than from the args.
			if (RCGroupAdded != null)
				RCGroupAdded(item, EventArgs.Empty);
		}

		protected override void OnRemoved(RCGroup item)
		{
			if (RCGroupRemoved != null)
				RCGroupRemoved(item, EventArgs.Empty);
		}
	}
}
