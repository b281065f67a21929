/*
 * Builds a router wizard and fills the chosen control with the router's checked input channels.
 * Load reads the channel counts from an IRouterProp caller and lays out three pages: control type,
 * one output channel picked by radio, and input channels picked by checkbox. A caller without that
 * interface gets a single message page. CreateControl maps the checked type radio to a
 * CustomControl, and OnControlInitialize lists the checked inputs in the created ComboBox,
 * DomainUpDown or group box. The later methods index into these pages, so Load must run first.
 */
using System.Drawing;
using System.Windows.Forms;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Customs
{
	/// <summary> ルータコントロール生成 </summary>
	public class ControlFactory_Router : ControlFactoryBase, ICustomControlInitializer
	{
		#region froms プロパティ

		/// <summary>
		/// The caller as IRouterProp, or null when it lacks that interface; null selects the
		/// message page.
		/// </summary>
		private Nodes.IRouterProp _router = null;

		#endregion

		#region コンストラクタ

		public ControlFactory_Router()
		{

		}

		#endregion

		/// <summary> オブジェクトからウィザードダイアログを構成する </summary>
		/// <param name="obj">呼出し元オブジェクト</param>
		public override void Load(object obj)
		{
			_router = obj as Nodes.IRouterProp;
			this._pageinfos = new PageInfos();
			Wizard = new WizardDlg();
			if (_router != null) {
				// Page1
				PageInfo pageInfo = new PageInfo();
				pageInfo.Title = "Control Select Dialog";
				Rectangle rect = Wizard.FirstCtrlRect;
				Control ctrl = null;
				ctrl = CreateControl(typeof(Label), rect, "使用するコントロールを選択してください。");
				pageInfo.PANEL.Controls.Add(ctrl);

				// Radio ComboBox
				rect.Y += rect.Height * 2;
				// Type-name texts are matched exactly by CreateControl; ComboBox is the default.
				ctrl = CreateControl(typeof(RadioButton), rect, typeof(ComboBox).Name);
				((RadioButton)ctrl).Checked = true;
				pageInfo.PANEL.Controls.Add(ctrl);

				// Radio RadioButton
				rect.Y += rect.Height * 2;
				ctrl = CreateControl(typeof(RadioButton), rect, typeof(RadioButton).Name);
				pageInfo.PANEL.Controls.Add(ctrl);

				// Radio DomainUpDown
				rect.Y += rect.Height * 2;
				ctrl = CreateControl(typeof(RadioButton), rect, typeof(DomainUpDown).Name);
				pageInfo.PANEL.Controls.Add(ctrl);

				this._pageinfos.Add(pageInfo);

				// Page2
				pageInfo = new PageInfo();
				pageInfo.Title = "Output Channel Select Dialog";
				rect = Wizard.FirstCtrlRect;
				ctrl = CreateControl(typeof(Label), rect, "Output Channelを選択してください。");
				pageInfo.PANEL.Controls.Add(ctrl);
				// Output channels are radios, so one is chosen, with the first preselected; a
				// count of 0 leaves only the label.
				int count = _router.OutputChannelCount;
				for(int i=0; i<count; i++) {
					rect.Y += rect.Height * 2;
					ctrl = CreateControl(typeof(RadioButton), rect, "Output Channel " + StringHelper.GetFixedSizeDigits(i + 1, 2));
					if (i == 0)
						((RadioButton)ctrl).Checked = true;
					pageInfo.PANEL.Controls.Add(ctrl);
				}
				this._pageinfos.Add(pageInfo);

				// Page3
				pageInfo = new PageInfo();
				pageInfo.Title = "Input Channel Select Dialog";
				rect = Wizard.FirstCtrlRect;
				ctrl = CreateControl(typeof(Label), rect, "Input Channelを選択してください。");
				pageInfo.PANEL.Controls.Add(ctrl);
				// Input channels are checkboxes, all checked, so any subset can be kept.
				count = _router.InputChannelCount;
				for(int i=0; i<count; i++) {
					rect.Y += rect.Height * 2;
					ctrl = CreateControl(typeof(CheckBox), rect, "Input Channel " + StringHelper.GetFixedSizeDigits(i + 1, 2));
					((CheckBox)ctrl).Checked = true;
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
				// Any caller without IRouterProp gets only this message page.
				ctrl = CreateControl(typeof(Label), rect, obj.GetType().Name + "にはIRouterPropインターフェースが実装されていません。");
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
			// The first checked radio with a known text wins, and only RadioButton gets a GroupBox
			// outer type. Null comes back if nothing matches, as on the message page.
			PageInfo pageinfo = _pageinfos[0];
			RadioButton radio = null;
			for(int i=0; i<pageinfo.PANEL.Controls.Count; i++) {
				radio = pageinfo.PANEL.Controls[i] as RadioButton;
				if (radio != null && radio.Checked) {
					if (radio.Text == typeof(ComboBox).Name) {
						gc = new CustomControl(typeof(ComboBox), this);
						break;
					}
					else if (radio.Text == typeof(RadioButton).Name) {
						gc = new CustomControl(typeof(RadioButton), typeof(System.Windows.Forms.GroupBox), this);
						break;
					}
					else if (radio.Text == typeof(DomainUpDown).Name) {
						gc = new CustomControl(typeof(DomainUpDown), this);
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
			// Index 2 is the input-channel page; its checkboxes supply the entries for every
			// control type below.
			PageInfo pageinfo = _pageinfos[2];
			GoControl gc = sender as GoControl;
			if (gc.ControlType == typeof(ComboBox)) {
				ComboBox cbox = e.Control as ComboBox;
				if (cbox != null) {
					// count runs over every checkbox, so entries keep their channel numbers: with
					// inputs 1, 2 and 4 checked, the entries carry 1, 2 and 4.
					for(int i=0,count=1; i<pageinfo.PANEL.Controls.Count; i++) {
						CheckBox checkBox = pageinfo.PANEL.Controls[i] as CheckBox;
						if (checkBox != null) {
							if (checkBox.Checked) {
								cbox.Items.Add("Channel " + StringHelper.GetFixedSizeDigits(count, 2));
							}
							count++;
						}
					}
					// The shared CtrlCount gives the next sequential control name and then
					// advances.
					CustomProperties properties = CustomProperties.GetInstance();
					cbox.Name = "Ctrl " + properties.CtrlCount;
					properties.CtrlCount++;
					// Nothing is selected if no input was checked, because the item list is then empty.
					if (cbox.Items.Count > 0)
						cbox.SelectedIndex = 0;
				}
			}
			else if (gc.ControlType == typeof(DomainUpDown)) {
				DomainUpDown dupdown = e.Control as DomainUpDown;
				if (dupdown != null) {
					for(int i=0,count=1; i<pageinfo.PANEL.Controls.Count; i++) {
						CheckBox checkBox = pageinfo.PANEL.Controls[i] as CheckBox;
						if (checkBox != null) {
							if (checkBox.Checked) {
								dupdown.Items.Add("Channel " + StringHelper.GetFixedSizeDigits(count, 2));
							}
							count++;
						}
					}
					CustomProperties properties = CustomProperties.GetInstance();
					dupdown.Name = "Ctrl " + properties.CtrlCount;
					properties.CtrlCount++;
					// Selection is set only when items exist; with every input unchecked the list
					// is empty.
					if (dupdown.Items.Count > 0)
						dupdown.SelectedIndex = 0;
				}
			}
			else if (gc.ControlType == typeof(System.Windows.Forms.GroupBox)) {
				CustomControl cc = gc as CustomControl;
				// RadioButton is the only element type CreateControl pairs with a GroupBox here.
				if (cc != null && cc.ElementControlType == typeof(RadioButton)) {
					int baseWidth = (int) cc.Width;
					int baseHeight = (int) cc.Height;
					GroupBox groupbox = e.Control as GroupBox;
					// top counts added rows only; each row sits one base height below the
					// previous, starting one height down.
					for(int i=0,count=1,top=0; i<pageinfo.PANEL.Controls.Count; i++) {
						CheckBox checkBox = pageinfo.PANEL.Controls[i] as CheckBox;
						if (checkBox != null) {
							if (checkBox.Checked) {
								RadioButton radio = new RadioButton();
								if (top == 0)
									radio.Checked = true;
								// Rows are 20 narrower than the control and 10 in from its left
								// edge.
								radio.Width = baseWidth - 20;
								radio.Height = baseHeight;
								radio.Left += 10;
								radio.Top = baseHeight * (top + 1);
								radio.Text = "Channel " + StringHelper.GetFixedSizeDigits(count, 2);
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
					// A final extra row height makes N checked inputs give N+2 times the starting
					// height.
					cc.Height = cc.Height + baseHeight;
				}
			}
		}

	}
}
