/*
 * Builds a fixed two-page wizard for choosing presets, then creates and fills the chosen control.
 * Page one offers Button, ComboBox or RadioButton, and page two offers 16 checked preset
 * checkboxes. CreateControl turns the checked radio into a CustomControl, using a GroupBox outer
 * type for Button and RadioButton elements. OnControlInitialize fills the created ComboBox or
 * group box from the checked presets. Both later methods index into the pages Load builds, so Load
 * must run first.
 */
using System.Drawing;
using System.Windows.Forms;
using Northwoods.Go;

namespace Norvivex.Creator.Customs
{
	/// <summary> プリセットコントロール生成 </summary>
	public class ControlFactory_Preset : ControlFactoryBase, ICustomControlInitializer
	{
		#region プロパティ

		/// <summary> プリセットの最大数 </summary>
		private int _presetCount = 16;
		/// <summary> プリセットの名称 </summary>
		private string _name = "Preset";
		/// <summary> プリセットの名称 </summary>
		public string Name {
			get { return this._name; }
		}

		#endregion

		#region コンストラクタ

		public ControlFactory_Preset()
		{

		}

		#endregion

		/// <summary> オブジェクトからウィザードダイアログを構成する </summary>
		/// <param name="obj">呼出し元オブジェクト</param>
		public override void Load(object obj)
		{
			// obj is not read: every call builds the same fresh wizard, replacing any earlier
			// pages and dialog.
			this._pageinfos = new PageInfos();
			Wizard = new WizardDlg();
			// Page1
			PageInfo pageInfo = new PageInfo();
			pageInfo.Title = "Control Select Dialog";
			Rectangle rect = Wizard.FirstCtrlRect;
			Control ctrl = null;
			ctrl = CreateControl(typeof(Label), rect, "使用するコントロールを選択してください。");
			pageInfo.PANEL.Controls.Add(ctrl);

			// Radio Button
			rect.Y += rect.Height * 2;
			// Texts are type names matched exactly in CreateControl; Button is the default.
			ctrl = CreateControl(typeof(RadioButton), rect, typeof(Button).Name);
			((RadioButton)ctrl).Checked = true;
			pageInfo.PANEL.Controls.Add(ctrl);

			// Radio ComboBox
			rect.Y += rect.Height * 2;
			ctrl = CreateControl(typeof(RadioButton), rect, typeof(ComboBox).Name);
			pageInfo.PANEL.Controls.Add(ctrl);

			// Radio RadioButton
			rect.Y += rect.Height * 2;
			ctrl = CreateControl(typeof(RadioButton), rect, typeof(RadioButton).Name);
			pageInfo.PANEL.Controls.Add(ctrl);

			this._pageinfos.Add(pageInfo);

			// Page2
			pageInfo = new PageInfo();
			pageInfo.Title = "Preset Select Dialog";
			rect = Wizard.FirstCtrlRect;
			ctrl = CreateControl(typeof(Label), rect, this.Name + "を選択してください。");
			pageInfo.PANEL.Controls.Add(ctrl);
			// Preset checkboxes are numbered 1 to _presetCount, all checked, each two control
			// heights below the last.
			int count = _presetCount;
			for(int i=0; i<count; i++) {
				rect.Y += rect.Height * 2;
				ctrl = CreateControl(typeof(CheckBox), rect, this.Name + " " + (i+1));
				((CheckBox)ctrl).Checked = true;
				pageInfo.PANEL.Controls.Add(ctrl);
			}
			this._pageinfos.Add(pageInfo);

			Wizard.PAGE_INFOS = this._pageinfos;
		}

		/// <summary> コントロールを生成して返却 </summary>
		/// <returns></returns>
		public override GoObject CreateControl()
		{
			GoControl gc = null;
			// The first checked radio with a known text wins. ComboBox is created on its own and
			// the other two with a GroupBox outer type; null comes back if nothing matches.
			PageInfo pageinfo = _pageinfos[0];
			RadioButton radio = null;
			for(int i=0; i<pageinfo.PANEL.Controls.Count; i++) {
				radio = pageinfo.PANEL.Controls[i] as RadioButton;
				if (radio != null && radio.Checked) {
					if (radio.Text == typeof(Button).Name) {
						gc = new CustomControl(typeof(Button), typeof(System.Windows.Forms.GroupBox), this);
						break;
					}
					else if (radio.Text == typeof(ComboBox).Name) {
						gc = new CustomControl(typeof(ComboBox), this);
						break;
					}
					else if (radio.Text == typeof(RadioButton).Name) {
						gc = new CustomControl(typeof(RadioButton), typeof(System.Windows.Forms.GroupBox), this);
						break;
					}
				}
			}
			return gc;
		}

		/// <summary> アプリケーション固有の初期化処理 </summary>
		/// <param name="sender">CustomControl</param>
		/// <param name="e">生成されたコントロールを取得できる</param>
		public void OnControlInitialize(object sender, ControlEventArgs e)
		{
			// Index 1 is the preset checkbox page.
			PageInfo pageinfo = _pageinfos[1];
			GoControl gc = sender as GoControl;
			if (gc.ControlType == typeof(ComboBox)) {
				ComboBox cbox = e.Control as ComboBox;
				if (cbox != null) {
					// count advances for every checkbox, so item text keeps each preset's own
					// number: with presets 2 and 5 checked the list is Preset 2, Preset 5.
					for(int i=0,count=1; i<pageinfo.PANEL.Controls.Count; i++) {
						CheckBox checkBox = pageinfo.PANEL.Controls[i] as CheckBox;
						if (checkBox != null) {
							if (checkBox.Checked) {
								cbox.Items.Add(this.Name + " " + count);
							}
							count++;
						}
					}
					// The shared CtrlCount gives the next sequential control name, then moves on
					// for the following control.
					CustomProperties properties = CustomProperties.GetInstance();
					cbox.Name = "Ctrl " + properties.CtrlCount;
					properties.CtrlCount++;
					// The list is empty when every preset is unchecked.
					if (cbox.Items.Count > 0)
						cbox.SelectedIndex = 0;
				}
			}
			else if (gc.ControlType == typeof(System.Windows.Forms.GroupBox)) {
				CustomControl cc = gc as CustomControl;
				if (cc != null) {
					// The starting size is taken as the size of one row.
					int baseWidth = (int) cc.Width;
					int baseHeight = (int) cc.Height;
					GroupBox groupbox = e.Control as GroupBox;
					if (cc.ElementControlType == typeof(RadioButton)) {
						for(int i=0,count=1,top=0; i<pageinfo.PANEL.Controls.Count; i++) {
							CheckBox checkBox = pageinfo.PANEL.Controls[i] as CheckBox;
							if (checkBox != null) {
								if (checkBox.Checked) {
									RadioButton radio = new RadioButton();
									if (top == 0)
										radio.Checked = true;
									// Rows are 20 narrower than the control and 10 in from the
									// left, and top+1 leaves one row height above the first row.
									radio.Width = baseWidth - 20;
									radio.Height = baseHeight;
									radio.Left += 10;
									radio.Top = baseHeight * (top + 1);
									radio.Text = this.Name + " " + count;
									radio.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
									groupbox.Controls.Add(radio);
									cc.Height = cc.Height + baseHeight;
									top++;
								}
								count++;
							}
						}
						CustomProperties properties = CustomProperties.GetInstance();
						groupbox.Name = "Ctrl " + properties.CtrlCount;
						properties.CtrlCount++;
					}
					else if (cc.ElementControlType == typeof(Button)) {
						for(int i=0,count=1,top=0; i<pageinfo.PANEL.Controls.Count; i++) {
							CheckBox checkBox = pageinfo.PANEL.Controls[i] as CheckBox;
							if (checkBox != null) {
								if (checkBox.Checked) {
									RadioButton radio = new RadioButton();
									// Same rows drawn as buttons; being radio buttons, only one
									// stays pressed.
									radio.Appearance = Appearance.Button;
									radio.FlatStyle = FlatStyle.System;
									if (top == 0)
										radio.Checked = true;
									radio.Width = baseWidth - 20;
									radio.Height = baseHeight;
									radio.Left += 10;
									radio.Top = baseHeight * (top + 1);
									radio.Text = this.Name + " " + count;
									radio.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
									groupbox.Controls.Add(radio);
									cc.Height = cc.Height + baseHeight;
									top++;
								}
								count++;
							}
						}
						CustomProperties properties = CustomProperties.GetInstance();
						groupbox.Name = "Ctrl " + properties.CtrlCount;
						properties.CtrlCount++;
					}
					// One extra row height is added at the end, so N checked presets give N+2
					// times the starting height: the base, N rows, and this one.
					cc.Height = cc.Height + baseHeight;
				}
				
			}
		}
	}
}
