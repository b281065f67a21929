using System;

using Norvivex.Creator.Config;

namespace Norvivex.Creator.PanelObjects.Groups
{
	/// <summary>The groups of the project.</summary>
	public class GroupCollection : PanelObjectCollection<Group>
	{
		public event EventHandler GroupAdded;
		public event EventHandler GroupRemoved;

		protected override Group Create(PanelObjectInfo info, int index)
		{
			return new Group(info, index);
		}

		protected override void OnAdded(Group item)
		{
			if (GroupAdded != null)
				GroupAdded(item, EventArgs.Empty);
		}

		protected override void OnRemoved(Group item)
		{
			if (GroupRemoved != null)
				GroupRemoved(item, EventArgs.Empty);
		}
	}
}
