using System;
using System.Linq;

using Norvivex.Creator.General;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.PanelObjects.Groups.Views
{
	/// <summary>
	/// The docking panel of the project's groups: their entries, kept in step with the
	/// objects added to and removed from the project.
	/// </summary>
	public class GroupPanel : PanelObjectPanel
	{
		public GroupPanel()
		{
			Text = "Groups";
			Fill(IDEForm.Instance.ProjectGroups.Cast<PanelObject>());
			IDEForm.Instance.ProjectGroups.GroupAdded += OnObjectAdded;
			IDEForm.Instance.ProjectGroups.GroupRemoved += OnObjectRemoved;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				IDEForm.Instance.ProjectGroups.GroupAdded -= OnObjectAdded;
				IDEForm.Instance.ProjectGroups.GroupRemoved -= OnObjectRemoved;
			}
			base.Dispose(disposing);
		}
	}
}
