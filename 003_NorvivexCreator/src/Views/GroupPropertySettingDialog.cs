/*
 * Shows a fixed-size modal dialog with three radio buttons preset from the group's current
 * grouping type. OK writes the chosen type back to the group and closes with an OK result. Cancel
 * or Escape closes without touching the group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.PanelObjects.Groups;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// Asks what a group that gets its first level member controls: level and mute, level only
	/// or mute only. OK gives the group that type.
	/// </summary>
	public class GroupPropertySettingDialog : Form
	{
		private readonly Group _group;
		private readonly RadioButton _both = new RadioButton();
		private readonly RadioButton _fader = new RadioButton();
		private readonly RadioButton _mute = new RadioButton();

		public GroupPropertySettingDialog(Group group)
		{
			_group = group;

			Text = "Group " + group.Index + " Property";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(260, 150);

			GroupBox box = new GroupBox();
			box.Text = "Group Type";
			box.SetBounds(10, 8, 240, 95);
			_both.Text = "Level and Mute";
			_both.SetBounds(12, 20, 200, 20);
			_fader.Text = "Level";
			_fader.SetBounds(12, 44, 200, 20);
			_mute.Text = "Mute";
			_mute.SetBounds(12, 68, 200, 20);
			box.Controls.Add(_both);
			box.Controls.Add(_fader);
			box.Controls.Add(_mute);

			// Any type other than Fader or Mute, Both included, preselects the first button, so
			// one button always starts checked.
			switch (group.GroupingType)
			{
				case Group.GroupType.Fader:
					_fader.Checked = true;
					break;
				case Group.GroupType.Mute:
					_mute.Checked = true;
					break;
				default:
					_both.Checked = true;
					break;
			}

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.SetBounds(90, 114, 75, 25);
			okButton.Click += OnOk;
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(175, 114, 75, 25);

			Controls.Add(box);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		/// <summary>The type chosen.</summary>
		public Group.GroupType SelectedType
		{
			// The three radios share the group box, so at most one is checked; Both is the
			// fallback when neither Fader nor Mute is.
			get
			{
				if (_fader.Checked)
					return Group.GroupType.Fader;
				if (_mute.Checked)
					return Group.GroupType.Mute;
				return Group.GroupType.Both;
			}
		}

		private void OnOk(object sender, EventArgs e)
		{
			// The type is written before DialogResult is set, so a caller that sees OK finds the
			// group already changed. Cancel closes through CancelButton and never reaches this
			// handler.
			_group.GroupingType = SelectedType;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
