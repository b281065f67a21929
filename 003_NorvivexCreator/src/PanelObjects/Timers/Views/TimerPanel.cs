using System;
using System.Linq;

using Norvivex.Creator.General;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.PanelObjects.Timers.Views
{
	/// <summary>
	/// The docking panel of the project's timers: their entries, kept in step with the
	/// objects added to and removed from the project.
	/// </summary>
	public class TimerPanel : PanelObjectPanel
	{
		public TimerPanel()
		{
			Text = "Timers";
			Fill(IDEForm.Instance.ProjectTimers.Cast<PanelObject>());
			IDEForm.Instance.ProjectTimers.TimerAdded += OnObjectAdded;
			IDEForm.Instance.ProjectTimers.TimerRemoved += OnObjectRemoved;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				IDEForm.Instance.ProjectTimers.TimerAdded -= OnObjectAdded;
				IDEForm.Instance.ProjectTimers.TimerRemoved -= OnObjectRemoved;
			}
			base.Dispose(disposing);
		}
	}
}
