/*
 * Builds a wizard that picks a group of push-button or radio entries, then fills that group with
 * one entry per checked item. Load chooses the item name and count from the caller, builds the
 * pages and hands them to a new WizardDlg. CreateControl reads the checked radio on page one and
 * returns a CustomControl built with this object. OnControlInitialize, given the created control,
 * adds an entry for each checked checkbox on page two. The later two methods index into the pages
 * Load built, so Load must run first.
 */
using System.Drawing;
using System.Windows.Forms;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Customs
{
	/// <summary>
	/// パラメータセットとボタン/ラジオによるコントロールの初期化を受け持つクラス
	/// </summary>
	public class Button_Radio_Selector : ControlFactoryBase, ICustomControlInitializer
	{
		#region プロパティ

		/// <summary> 呼出し元のオブジェクト </summary>
		private object _interface = null; 
		/// <summary> 列挙オブジェクト名 </summary>
		private string _SelectObjectName = null;
		/// <summary> 列挙オブジェクト名 </summary>
		private string ObjectName {
			get {return this._SelectObjectName;}
			set {this._SelectObjectName = value;}
		}

		#endregion

		#region コンストラクタ

		public Button_Radio_Selector()
		{
		}

		#endregion

		/// <summary> オブジェクトからウィザードダイアログを構成する </summary>
		/// <param name="obj">呼出し元オブジェクト</param>
		public override void Load(object obj)
		{
			// max stays 0 unless the caller is a ParameterSet and the project list exists, or the
			// caller is a GPO or Serialout node. An empty list also leaves 0, and 0 leads to the
			// single message page below.
			int max = 0;
			if (obj is ParameterSets.ParameterSet) {
				// IParameterSetsから
				IParameterSetsProp psets = Creator.General.AppProject.Instance.PSETS;
				if (psets != null) {
					max = psets.Count;
					_interface = psets;
					ObjectName = "ParameterSet";
				}
			}
			else if (obj is Nodes.GPO || obj is Nodes.Serialout) {
				// GPO and Serialout nodes always get 16 channel checkboxes.
				max = 16;
				ObjectName = "Channel";
			}
			this._pageinfos = new PageInfos();
			Wizard = new WizardDlg();
			if (max != 0) {
				// Page1
				PageInfo pageInfo = new PageInfo();
				pageInfo.Title = "Control Select Dialog";
				Rectangle rect = Wizard.FirstCtrlRect;
				Control ctrl = null;
				ctrl = CreateControl(typeof(Label), rect, "使用するコントロールを選択してください。");
				pageInfo.PANEL.Controls.Add(ctrl);
				// Radio Button
				rect.Y += rect.Height * 2;
				// Radio texts are type names that CreateControl compares exactly, so changing them
				// breaks the choice; Button starts checked.
				ctrl = CreateControl(typeof(RadioButton), rect, typeof(Button).Name);
				((RadioButton)ctrl).Checked = true;
				pageInfo.PANEL.Controls.Add(ctrl);
				// Radio RadioButton
				rect.Y += rect.Height * 2;
				ctrl = CreateControl(typeof(RadioButton), rect, typeof(RadioButton).Name);
				pageInfo.PANEL.Controls.Add(ctrl);
				this._pageinfos.Add(pageInfo);

				// Page2
				pageInfo = new PageInfo();
				pageInfo.Title = ObjectName + " Select Dialog";
				rect = Wizard.FirstCtrlRect;
				ctrl = CreateControl(typeof(Label), rect, this.ObjectName + "を選択してください。");
				pageInfo.PANEL.Controls.Add(ctrl);
				// One checkbox per item, each two control heights lower than the last and checked
				// by default.
				for(int i=0; i<max; i++) {
					rect.Y += rect.Height * 2;
					ctrl = CreateControl(typeof(CheckBox), rect, this.ObjectName + " " + (i + 1));
					((CheckBox) ctrl).Checked = true;
					pageInfo.PANEL.Controls.Add(ctrl);
				}
				this._pageinfos.Add(pageInfo);
			}
			else {
				// Page1
				PageInfo pageInfo = new PageInfo();
				pageInfo.Title = "Control Select Dialog";
				Rectangle rect = Wizard.FirstCtrlRect;
				Control ctrl = null;
				ctrl = CreateControl(typeof(Label), rect, obj.GetType().Name + "にはIParameterSetsPropインターフェースが実装されていません。");
				pageInfo.PANEL.Controls.Add(ctrl);
				this._pageinfos.Add(pageInfo);
			}
			Wizard.PAGE_INFOS = this._pageinfos;
		}

		/// <summary> コントロールを生成して返却 </summary>
		/// <returns></returns>
		public override GoObject CreateControl()
		{
			GoControl gc = null;
			// The first checked radio with a known text decides the element type, and both choices
			// use GroupBox as the outer control type. Null is returned if nothing matches, as on
			// the message-only page.
			PageInfo pageinfo = _pageinfos[0];
			RadioButton radio = null;
			for(int i=0; i<pageinfo.PANEL.Controls.Count; i++) {
				radio = pageinfo.PANEL.Controls[i] as RadioButton;
				if (radio != null && radio.Checked) {
					if (radio.Text == typeof(Button).Name) {
						gc = new CustomControl(typeof(Button), typeof(System.Windows.Forms.GroupBox), this);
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
			// Index 1 is the checkbox page, which exists only when Load built two pages.
			PageInfo pageinfo = _pageinfos[1];
			GoControl gc = sender as GoControl;
			if (gc.ControlType == typeof(System.Windows.Forms.GroupBox)) {
				CustomControl cc = gc as CustomControl;
				if (cc != null) {
					int baseWidth = (int) cc.Width;
					int baseHeight = (int) cc.Height;
					GroupBox groupbox = e.Control as GroupBox;
					if (cc.ElementControlType == typeof(RadioButton)) {
						// count numbers every checkbox, while top counts only added rows. Example:
						// with items 1 and 3 checked, rows show numbers 1 and 3 at tops of one and
						// two base heights, and the control grows by two heights.
						for(int i=0,count=1,top=0; i<pageinfo.PANEL.Controls.Count; i++) {
							CheckBox checkBox = pageinfo.PANEL.Controls[i] as CheckBox;
							if (checkBox != null) {
								if (checkBox.Checked) {
									RadioButton radio = new RadioButton();
									// Only the first row starts checked; radio buttons in one
									// group box exclude each other.
									if (top == 0)
										radio.Checked = true;
									radio.Width = baseWidth - 50;
									radio.Height = baseHeight;
									radio.Left += 10;
									radio.Top = baseHeight * (top + 1);
									radio.Text = ObjectName + " " + StringHelper.GetFixedSizeDigits(count, 2);
									radio.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
									groupbox.Controls.Add(radio);
									cc.Height = cc.Height + baseHeight;
									top++;
								}
								count++;
							}
						}
						// The shared CtrlCount gives each generated group the next sequential
						// name.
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
									// Same rows drawn as buttons; as radio buttons they still
									// allow only one pressed entry.
									radio.Appearance = Appearance.Button;
									radio.FlatStyle = FlatStyle.System;
									if (top == 0)
										radio.Checked = true;
									radio.Width = baseWidth - 50;
									radio.Height = baseHeight;
									radio.Left += 10;
									radio.Top = baseHeight * (top + 1);
									radio.Text = ObjectName + " " + StringHelper.GetFixedSizeDigits(count, 2);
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
					// After the rows, a fixed 50 units of height is added in both element cases.
					cc.Height = cc.Height + 50f;
				}
			}
		}
	}
}
