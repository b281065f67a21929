/*
 * Builds a two-page wizard for an object that implements ISSelectorProp, then turns the user's
 * choices into a Go diagram control. Load fills _pageinfos and hands it to the wizard: the first
 * page offers ComboBox, RadioButton and DomainUpDown as radio buttons, and the second has one
 * checkbox per input channel. Afterwards CreateControl reads page one to pick the CustomControl
 * type, passing this factory as its initializer. When that control later creates its Windows
 * control, OnControlInitialize reads page two and fills the control with the checked channels.
 * Both later methods index the pages by position, so Load must run first.
 */
using System.Windows.Forms;
using System.Drawing;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.View;

namespace Norvivex.Creator.Customs
{
	#region ControlFactory_SSelector class
	

	public class ControlFactory_SSelector : ControlFactoryBase, ICustomControlInitializer
	{
		/// <summary>
		/// The object passed to Load, or null when it does not implement ISSelectorProp; it decides
		/// which pages Load builds.
		/// </summary>
		private ISSelectorProp _sselector = null;

		public ControlFactory_SSelector()
		{
		}

		/// <summary>
		/// Each call starts over with a new page list and a new wizard dialog, so pages from an
		/// earlier Load are dropped.
		/// </summary>
		public override void Load(object obj)
		{
			_sselector = obj as ISSelectorProp;
			_pageinfos = new PageInfos();
			this.Wizard = new WizardDlg();

			

			if(_sselector != null)
			{
				#region UI CtrlType Select Page
				PageInfo p1 = new PageInfo();
				p1.Title = "Control Select Dialog";
				System.Drawing.Rectangle rect = this.Wizard.FirstCtrlRect;
				Control ctrl = null;
				ctrl = this.CreateControl(
					typeof(Label),
					rect,
					"使用するコントロールを選択してください。");
				p1.PANEL.Controls.Add(ctrl);

				// Each following control moves down by twice the row height, leaving a one-row
				// gap; with rows 20 high and the label at Y = 10, the radio buttons land at 50, 90
				// and 130.
				rect.Y += rect.Height * 2;
				// The radio texts are type names, which CreateControl later compares against;
				// ComboBox starts checked, so a choice exists even if the user changes nothing.
				ctrl = this.CreateControl(
					typeof(RadioButton),
					rect,
					typeof(ComboBox).Name);
				((RadioButton)ctrl).Checked = true;
				p1.PANEL.Controls.Add(ctrl);

				rect.Y += rect.Height * 2;
				ctrl = this.CreateControl(
					typeof(RadioButton),
					rect,
					typeof(RadioButton).Name);
				p1.PANEL.Controls.Add(ctrl);

				rect.Y += rect.Height * 2;
				ctrl = this.CreateControl(
					typeof(RadioButton),
					rect,
					typeof(DomainUpDown).Name);
				p1.PANEL.Controls.Add(ctrl);

				this._pageinfos.Add(p1);
				#endregion

				#region UI CtrlItems Select Page
				PageInfo p2 = new PageInfo();
				p2.Title = "Channel Select Dialog";
				rect = this.Wizard.FirstCtrlRect;

				ctrl = this.CreateControl(
					typeof(Label),
					rect,
					"Channelを選択してください。");
				p2.PANEL.Controls.Add(ctrl);

				// One checkbox per input channel, all checked by default; with a count of 0 the
				// page holds only its label and the controls built later get no channel items.
				int count = _sselector.InputChannelCount;
				for(int i = 0; i < count; ++i)
				{
					rect.Y += rect.Height * 2;
					ctrl = this.CreateControl(
						typeof(CheckBox),
						rect,
						"Channel " + StringHelper.GetFixedSizeDigits(i + 1, 2));
					((CheckBox)ctrl).Checked = true;
					p2.PANEL.Controls.Add(ctrl);
				}

				this._pageinfos.Add(p2);
				#endregion
			}
			else
			{
				#region UI CtrlType Select Page
				// Without ISSelectorProp there is a single page whose label names the object's
				// type, so CreateControl finds no radio button and OnControlInitialize has no
				// second page to read.
				PageInfo p1 = new PageInfo();
				p1.Title = "Control Select Dialog";
				System.Drawing.Rectangle rect = this.Wizard.FirstCtrlRect;
				Control ctrl = null;
				ctrl = this.CreateControl(
					typeof(Label),
					rect,
					obj.GetType().Name + "にはISSelectorPropインターフェースが実装されていません。");
				p1.PANEL.Controls.Add(ctrl);

				this._pageinfos.Add(p1);
				#endregion
			}
			// The wizard receives this same PageInfos object, so the checked states the user sets
			// on its panels are what CreateControl and OnControlInitialize read later.
			this.Wizard.PAGE_INFOS = this._pageinfos;
		}

		/// <summary>
		/// Scans page one for the first checked radio button and maps its text to a CustomControl:
		/// ComboBox and DomainUpDown become single controls, while RadioButton becomes a GroupBox
		/// container whose element type is RadioButton. Returns null when no radio button is
		/// checked or the checked one has another text.
		/// </summary>
		public override GoObject CreateControl()
		{
			GoControl go = null;
			PageInfo p1 = this._pageinfos[0];
			RadioButton rbTemp = null;
			for(int i = 0; i < p1.PANEL.Controls.Count; ++i)
			{
				rbTemp = p1.PANEL.Controls[i] as RadioButton;
				if(rbTemp != null && rbTemp.Checked)
				{
					if(rbTemp.Text == typeof(ComboBox).Name)
					{
						go = new CustomControl(typeof(System.Windows.Forms.ComboBox), this);
						break;
					}
					else if(rbTemp.Text == typeof(RadioButton).Name)
					{
						go = new CustomControl(typeof(RadioButton), typeof(GroupBox), this);
						break;
					}
					else if(rbTemp.Text == typeof(DomainUpDown).Name)
					{
						go = new CustomControl(typeof(DomainUpDown), this);
						break;
					}
					// Stops at the first checked button even if its text matched none of the three
					// types.
					break;
				}
			}
			return go;
		}

		/// <summary>
		/// Runs from CustomControl.CreateControl after the Windows control exists; sender is the
		/// CustomControl and e.Control the new control. It reads page two, which Load builds only
		/// for an ISSelectorProp object.
		/// </summary>
		public void OnControlInitialize(object sender,
										System.Windows.Forms.ControlEventArgs e)
		{
			PageInfo p2 = this._pageinfos[1];
			GoControl go = sender as GoControl;
			if(go.ControlType == typeof(ComboBox))
			{
				ComboBox cb = e.Control as ComboBox;
				if(cb != null)
				{
					int count = 0;
					// count numbers every checkbox, checked or not, so items keep their original
					// channel numbers: with channels 1 and 3 of three checked, the labels are
					// built from 1 and 3, not 1 and 2.
					for(int i = 0; i < p2.PANEL.Controls.Count; ++i)
					{
						CheckBox cbtemp = p2.PANEL.Controls[i] as CheckBox;
						if(cbtemp != null)
						{
							if(cbtemp.Checked)
							{
								cb.Items.Add("Channel " + StringHelper.GetFixedSizeDigits(count + 1, 2));
							}
							count++;
						}
					}
					// The name comes from the shared counter in CustomProperties, read and then
					// incremented, so consecutive controls get consecutive numbers.
					CustomProperties cp = CustomProperties.GetInstance();
					cb.Name = "Ctrl " + cp.CtrlCount;
					cp.CtrlCount++;
					// The first item is selected only when at least one channel is checked,
					// because otherwise the list is empty.
					if(cb.Items.Count > 0) { cb.SelectedIndex = 0; }
				}
			}
			else if(go.ControlType == typeof(DomainUpDown))
			{
				DomainUpDown dUpDown = e.Control as DomainUpDown;
				if(dUpDown != null)
				{
					int count = 0;
					for(int i = 0; i < p2.PANEL.Controls.Count; ++i)
					{
						CheckBox cbtemp = p2.PANEL.Controls[i] as CheckBox;
						if(cbtemp != null)
						{
							if(cbtemp.Checked)
							{
								dUpDown.Items.Add("Channel " + StringHelper.GetFixedSizeDigits(count + 1, 2));
							}
							count++;
						}
					}
					CustomProperties cp = CustomProperties.GetInstance();
					dUpDown.Name = "Ctrl " + cp.CtrlCount;
					cp.CtrlCount++;
					if(dUpDown.Items.Count > 0) { dUpDown.SelectedIndex = 0; }
				}
			}
			else if(go.ControlType == typeof(GroupBox))
			{
				// Only a GroupBox built for radio buttons is filled; a GroupBox CustomControl with
				// another element type is left as created.
				CustomControl cc = go as CustomControl;
				if(cc != null && cc.ElementControlType == typeof(RadioButton))
				{
					int _width = (int)cc.Width;
					int _height = (int)cc.Height;
					System.Windows.Forms.GroupBox grpBox = e.Control as System.Windows.Forms.GroupBox;
					int count = 0;
					int selected = 0;
					// Each checked channel adds a radio button one row below the previous one and
					// grows the CustomControl by one row. For example, with a row height of 30 and
					// two checked channels, the buttons sit at Top 30 and 60, and the height goes
					// 30, 60, 90, then 120 after the final extra row.
					for(int i = 0; i < p2.PANEL.Controls.Count; ++i)
					{
						CheckBox cbtemp = p2.PANEL.Controls[i] as CheckBox;
						if(cbtemp != null)
						{
							if(cbtemp.Checked)
							{
								RadioButton rbtemp = new RadioButton();
								// Only the first added button starts checked, which gives the
								// group one selected channel.
								if(selected == 0) { rbtemp.Checked = true; }
								rbtemp.Width = _width - 20;
								rbtemp.Height = _height;
								// Moves the new button from its default Left inward by 10;
								// together with the width reduced by 20, this keeps equal margins
								// on both sides.
								rbtemp.Left += 10;
								rbtemp.Top = _height * (selected + 1);
								rbtemp.Text = "Channel " + StringHelper.GetFixedSizeDigits(count + 1, 2);
								rbtemp.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
								grpBox.Controls.Add(rbtemp);
								
								cc.Height += _height;
								selected++;
							}
							count++;
						}
					}
					CustomProperties cp = CustomProperties.GetInstance();
					grpBox.Name = "Ctrl " + cp.CtrlCount;
					cp.CtrlCount++;
					// The space above the first button is one original row, and this extra row
					// adds the same space below the last button.
					cc.Height += _height;
				}
			}
		}
	}
	#endregion
}
