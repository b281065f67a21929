/*
 * Holds the project's parameter sets, building each one from its config info and index, and raises
 * an event whenever one is added or removed so that views can follow.
 */
using System;

using Norvivex.Creator.Config;

namespace Norvivex.Creator.PanelObjects.ParameterSets
{
	/// <summary>The parameter sets of the project.</summary>
	public class ParameterSetCollection : PanelObjectCollection<ParameterSet>
	{
		public event EventHandler ParameterSetAdded;
		public event EventHandler ParameterSetRemoved;

		protected override ParameterSet Create(PanelObjectInfo info, int index)
		{
			return new ParameterSet(info, index);
		}

		protected override void OnAdded(ParameterSet item)
		{
			// The sender is the affected parameter set, not the collection; with no subscriber
			// nothing is raised.
			if (ParameterSetAdded != null)
				ParameterSetAdded(item, EventArgs.Empty);
		}

		protected override void OnRemoved(ParameterSet item)
		{
			if (ParameterSetRemoved != null)
				ParameterSetRemoved(item, EventArgs.Empty);
		}
	}
}
