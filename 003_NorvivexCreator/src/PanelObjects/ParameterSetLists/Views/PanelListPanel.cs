using System;
using System.Linq;

using Norvivex.Creator.General;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.PanelObjects.ParameterSetLists.Views
{
	/// <summary>
	/// The docking panel of the project's parameter set lists: their entries, kept in step with the
	/// objects added to and removed from the project.
	/// </summary>
	public class PanelListPanel : PanelObjectPanel
	{
		public PanelListPanel()
		{
			Text = "Parameter Set Lists";
			Fill(IDEForm.Instance.ProjectPanelLists.Cast<PanelObject>());
			IDEForm.Instance.ProjectPanelLists.PanelListAdded += OnObjectAdded;
			IDEForm.Instance.ProjectPanelLists.PanelListRemoved += OnObjectRemoved;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				IDEForm.Instance.ProjectPanelLists.PanelListAdded -= OnObjectAdded;
				IDEForm.Instance.ProjectPanelLists.PanelListRemoved -= OnObjectRemoved;
			}
			base.Dispose(disposing);
		}
	}
}
