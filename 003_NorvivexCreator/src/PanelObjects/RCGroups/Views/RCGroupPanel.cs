using System;
using System.Linq;

using Norvivex.Creator.General;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.PanelObjects.RCGroups.Views
{
	/// <summary>
	/// The docking panel of the project's RC groups: their entries, kept in step with the
	/// objects added to and removed from the project.
	/// </summary>
	public class RCGroupPanel : PanelObjectPanel
	{
		public RCGroupPanel()
		{
			Text = "RC Groups";
			Fill(IDEForm.Instance.RCProjectGroups.Cast<PanelObject>());
			IDEForm.Instance.RCProjectGroups.RCGroupAdded += OnObjectAdded;
			IDEForm.Instance.RCProjectGroups.RCGroupRemoved += OnObjectRemoved;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				IDEForm.Instance.RCProjectGroups.RCGroupAdded -= OnObjectAdded;
				IDEForm.Instance.RCProjectGroups.RCGroupRemoved -= OnObjectRemoved;
			}
			base.Dispose(disposing);
		}
	}
}
