using Norvivex.Creator.Views;

namespace Norvivex.Creator.View {
	/// <summary>
	/// The window of the project view: the view of the devices of the project.
	/// </summary>
	public class ProjectViewWindow : GraphViewWindow {
		public ProjectViewWindow() {
			InitializeView();
			InitializeComponent();
			Text = "Project";
		}

		public override void InitializeView() {
			myView = new ProjectView();
			myView.fProject = true;
		}
	}
}
