using System;
using System.Linq;

using Norvivex.Creator.General;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.PanelObjects.ParameterSets.Views
{
	/// <summary>
	/// The docking panel of the project's parameter sets: their entries, kept in step with the
	/// objects added to and removed from the project.
	/// </summary>
	public class ParameterSetPanel : PanelObjectPanel
	{
		public ParameterSetPanel()
		{
			Text = "Parameter Sets";
			Fill(IDEForm.Instance.ProjectParamSets.Cast<PanelObject>());
			IDEForm.Instance.ProjectParamSets.ParameterSetAdded += OnObjectAdded;
			IDEForm.Instance.ProjectParamSets.ParameterSetRemoved += OnObjectRemoved;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				IDEForm.Instance.ProjectParamSets.ParameterSetAdded -= OnObjectAdded;
				IDEForm.Instance.ProjectParamSets.ParameterSetRemoved -= OnObjectRemoved;
			}
			base.Dispose(disposing);
		}
	}
}
