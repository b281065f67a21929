/*
 * Supplies the base collection with timers built from a definition and index, and turns its added
 * and removed hooks into events whose sender is the timer itself.
 */
using System;

using Norvivex.Creator.Config;

namespace Norvivex.Creator.PanelObjects.Timers
{
	/// <summary>The timers of the project.</summary>
	public class TimerCollection : PanelObjectCollection<Timer>
	{
		public event EventHandler TimerAdded;
		public event EventHandler TimerRemoved;

		protected override Timer Create(PanelObjectInfo info, int index)
		{
			return new Timer(info, index);
		}

		protected override void OnAdded(Timer item)
		{
			if (TimerAdded != null)
				TimerAdded(item, EventArgs.Empty);
		}

		protected override void OnRemoved(Timer item)
		{
			if (TimerRemoved != null)
				TimerRemoved(item, EventArgs.Empty);
		}
	}
}
