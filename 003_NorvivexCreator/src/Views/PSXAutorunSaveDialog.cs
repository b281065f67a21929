using System;
using System.Drawing;
using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// Asks what the PSX proxies start with at the next PC startup when an autorun setting
	/// exists already: the current project, the project file of the existing setting, or
	/// nothing. Outside autorun mode only keeping or removing the existing setting is offered.
	/// </summary>
	public class PSXAutorunSaveDialog : Form
	{
		public enum AutorunOption
		{
			CurrentProject,
			CSPFile,
			None
		}

		private readonly RadioButton _currentProject = new RadioButton();
		private readonly RadioButton _cspFile = new RadioButton();
		private readonly RadioButton _none = new RadioButton();

		public PSXAutorunSaveDialog(bool autorunMode, string priorCspFileName)
		{
			Text = "PSXProxy Startup Settings";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(400, 170);

			Label prompt = new Label();
			prompt.Text = "Start PSXProxy at the next PC startup with:";
			prompt.SetBounds(12, 10, 376, 20);
			_currentProject.Text = "The current project";
			_currentProject.SetBounds(24, 36, 360, 22);
			_currentProject.Visible = autorunMode;
			_cspFile.Text = "The project file " + (priorCspFileName ?? "") + " (unchanged)";
			_cspFile.SetBounds(24, 62, 360, 22);
			_none.Text = "Nothing (remove the startup setting)";
			_none.SetBounds(24, 88, 360, 22);
			if (autorunMode)
				_currentProject.Checked = true;
			else
				_cspFile.Checked = true;

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds(232, 130, 75, 25);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(313, 130, 75, 25);

			Controls.Add(prompt);
			Controls.Add(_currentProject);
			Controls.Add(_cspFile);
			Controls.Add(_none);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		public AutorunOption SelectedOption
		{
			get
			{
				if (_currentProject.Checked)
					return AutorunOption.CurrentProject;
				if (_none.Checked)
					return AutorunOption.None;
				return AutorunOption.CSPFile;
			}
		}
	}
}
