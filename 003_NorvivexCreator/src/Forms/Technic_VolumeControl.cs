/*
 * Holds a small dialog for editing a volume range: spin boxes for Max, Min and Step, each mirrored
 * by a text box, plus labels that show the output volumes. The numbers live in a
 * Technic_VolumeCalculater, and the public Get/Set methods go to it, clamped to the matching spin
 * box range. CalculateValue copies the spin box values into the calculator, runs Calculate and
 * writes the results back to the controls. The ValueChanged handlers chain into CalculateValue.
 * m_bLockUpdate stops those handlers from recalculating while AllDataToControl pushes values in.
 * Text typed into a text box reaches its spin box through SetTextDataToNumeric on Enter or on loss
 * of focus, and any Min value below -60 is shown as "-∞".
 */
namespace Norvivex.Creator.Forms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using style.net.lib;

	// ============================================================
	/// <summary>
	/// 音量計算コントロールフォームクラス
	/// </summary>
	// ============================================================
	public class Technic_VolumeControl : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each spin box is paired with one of the text boxes through matching Tag strings (see
		/// GetPairControl); the spin box Value is what CalculateValue reads.
		/// </summary>
		private System.Windows.Forms.NumericUpDown	m_Numeric_Max;
		private System.Windows.Forms.NumericUpDown	m_Numeric_Min;
		private System.Windows.Forms.NumericUpDown	m_Numeric_Step;
		
		private System.Windows.Forms.Label	m_Label_Max;
		private System.Windows.Forms.Label	m_Label_Min;
		private System.Windows.Forms.Label	m_Label_Step;
		private System.Windows.Forms.Label	m_Label_Volume;
		/// <summary>
		/// The Volume_* labels are output only; AllDataToControl fills them from the calculator.
		/// </summary>
		private System.Windows.Forms.Label	m_Label_Volume_Max;
		private System.Windows.Forms.Label	m_Label_Volume_Min;
		private System.Windows.Forms.Label	m_Label_Volume_Step;
		
		private System.Windows.Forms.Label		m_Label_Lock;
		/// <summary>
		/// The lock check boxes start checked and hidden, and the shown code never reads their
		/// state.
		/// </summary>
		private System.Windows.Forms.CheckBox	m_CheckLockMax;
		private System.Windows.Forms.CheckBox	m_CheckLockMin;
		private System.Windows.Forms.CheckBox	m_CheckLockStep;
		/// <summary>
		/// Each text box mirrors its spin box as one-decimal text; the Min box shows "-∞" instead
		/// when its value is below -60.
		/// </summary>
		private TextBox m_TextBox_Numeric_Max;
		private TextBox m_TextBox_Numeric_Min;
		private TextBox m_TextBox_Numeric_Step;

		/// <summary>
		/// コンポーネントデザイナの状態を保持する変数。
		/// </summary>
		private System.ComponentModel.Container	components = null;

		// ダイアログボックス中のコントロール名
		public enum CheckBoxName
		{
			/// <summary>
			/// NoCheck is -1 and the other three follow as 0, 1 and 2.
			/// </summary>
			NoCheck		= -1,
			MaxCheckBox			,
			MinCheckBox			,
			StepCheckBox		,
		};

		/// <summary>
		/// Stays null from the constructor until Initialize stores an owner.
		/// </summary>
		Nodes.Technic				m_OwnerTechnic;		// このフォームのオーナー(Technic)
		#region ●BOOL型変数●
		/// <summary>
		/// While true, the three ValueChanged handlers skip their recalculation and only refresh
		/// their text box, so AllDataToControl can set Values without calling CalculateValue again.
		/// </summary>
		bool	m_bLockUpdate;
		#endregion

		/// <summary>
		/// Created in the constructor and kept for the form's lifetime; every Get/Set value method
		/// and CalculateValue go through this one instance.
		/// </summary>
		private Technic_VolumeCalculater	m_Calculater;
		
		// =================================================================================
		// ● DEFECT Number-数値化 bm_0140,bm_0356 コントロールに対してフォーカスが合わさっていないときにTextが正しく数値化されない問題を修正 2005.09.07
		// ※上記のため、下記のイベントハンドラを追加
		// =================================================================================
		#region ～～～ イベントハンドラ ～～～
		#region ・OnLostFocus_TextBoxToNumeric()		フォーカスが失われたとき発生する
		/// <summary>
		/// フォーカスが失われたとき発生する
		/// </summary>
		/// <param name="Sender"></param>
		/// <param name="Event"></param>
		private void OnLostFocus_TextBoxToNumeric(object Sender, EventArgs Event)
		{
			// The type test guards the cast below, so a non-TextBox sender is ignored.
			if((Sender is System.Windows.Forms.TextBox) == true)
			{
				 // Commits whatever was typed, so a value is not lost when the user tabs or clicks
				 // away without pressing Enter.
				 SetTextDataToNumeric((System.Windows.Forms.TextBox)Sender);
			}
		}
		#endregion
		#region ・OnKeyUp_TextBoxToNumeric()			キーを離したとき発生する
		/// <summary>
		/// キーを離したとき発生する
		/// </summary>
		/// <param name="Sender"></param>
		/// <param name="Event"></param>
		private void OnKeyUp_TextBoxToNumeric(object Sender, KeyEventArgs Event)
		{
			if(Sender is System.Windows.Forms.TextBox)
			{
				// Keys.Enter and Keys.Return share one key code, so both tests match the same key.
				if(Event.KeyCode == Keys.Enter ||
					Event.KeyCode == Keys.Return)
				{
					 SetTextDataToNumeric((System.Windows.Forms.TextBox)Sender);
				}
			}
		}
		#endregion
		#endregion
		// =================================================================================
		// End of "● DEFECT Number-数値化 bm_0140,bm_0356 コントロールに対してフォーカスが合わさっていないときにTextが正しく数値化されない問題を修正 2005.09.07
		// =================================================================================

		// ============================================================
		/// <summary>
		/// コンストラクタ
		/// </summary>
		// ============================================================
		public Technic_VolumeControl()
		{
			#region 「変数初期化」
			// ダイアログのオーナーを初期化
			m_OwnerTechnic = null;

			// 計算機
			m_Calculater = new Technic_VolumeCalculater();
			#endregion

			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// =================================================================================
			// ● DEFECT Number-数値化 bm_0140,bm_0356 コントロールに対してフォーカスが合わさっていないときにTextが正しく数値化されない問題を修正 2005.09.07
			// =================================================================================
			// イベントハンドラーを指定
			// フォーカスが失われたとき
			this.m_TextBox_Numeric_Max.LostFocus			+= new EventHandler(this.OnLostFocus_TextBoxToNumeric);
			// The handlers are attached after InitializeComponent because the text boxes only
			// exist from that call on.
			this.m_TextBox_Numeric_Min.LostFocus			+= new EventHandler(this.OnLostFocus_TextBoxToNumeric);
			this.m_TextBox_Numeric_Step.LostFocus			+= new EventHandler(this.OnLostFocus_TextBoxToNumeric);

			// Enterキー、returnキーを離したとき
			this.m_TextBox_Numeric_Max.KeyUp				+= new KeyEventHandler(this.OnKeyUp_TextBoxToNumeric);
			this.m_TextBox_Numeric_Min.KeyUp				+= new KeyEventHandler(this.OnKeyUp_TextBoxToNumeric);
			this.m_TextBox_Numeric_Step.KeyUp				+= new KeyEventHandler(this.OnKeyUp_TextBoxToNumeric);
			// =================================================================================
			// End of "● DEFECT Number-数値化 bm_0140,bm_0356 コントロールに対してフォーカスが合わさっていないときにTextが正しく数値化されない問題を修正 2005.09.07
			// =================================================================================


			// =================================================================================
			// キーダウンイベントのハンドラを設定
			// =================================================================================
			// フォームのキーボード限定イベントを有効化
			this.KeyPreview = true;
			// With KeyPreview on, this form-level KeyUp also sees keys released inside child
			// controls, so Escape closes the dialog from any focused field.
			this.KeyUp += new KeyEventHandler(this.On_KeyUp);
			// =================================================================================
			// End of キーダウンイベントのハンドラを設定
			// =================================================================================
		}

		// ============================================================
		/// <summary>
		/// On_KeyUp
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		// ============================================================
		private void On_KeyUp(object sender, KeyEventArgs e)
		{
			// ダイアグを閉じる
			if(e.KeyCode == Keys.Escape)
			{
				// Close runs the OnClosing override below before the form goes away.
				Close();
			}
		}

		// ============================================================
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="Owner"></param>
		// ============================================================
		public void	Initialize(Nodes.Technic Owner)
		{
			// Only stores the owner; it does not touch the controls or the calculator.
			m_OwnerTechnic	= Owner;
		}

		// ============================================================
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		// ============================================================
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		// ============================================================
		/// <summary>
		/// アップデートをロックする
		/// </summary>
		// ============================================================
		public void LockUpdate()
		{
			// Paired with UnLockUpdate around every AllDataToControl call in this class; a missing
			// unlock would leave all later spin box edits without recalculation.
			m_bLockUpdate	= true;
		}
		// ============================================================
		/// <summary>
		/// アップデートのロックを解除する
		/// </summary>
		// ============================================================
		public void UnLockUpdate()
		{
			m_bLockUpdate	= false;
		}
		// ============================================================
		/// <summary>
		/// Visibleプロパティが変更されたとき発生する
		/// </summary>
		/// <param name="Event"></param>
		// ============================================================
		protected override void OnVisibleChanged(EventArgs Event)
		{
			if(Visible == true)
			{
				// On show, calculator values are pushed into the controls with handlers muted;
				// CalculateValue then reads them back, so values set through SetMaxValue and the
				// other setters while hidden appear now.
				LockUpdate();
				AllDataToControl();
				UnLockUpdate();
				CalculateValue();
			}
			// Runs on hide as well, where nothing above is done.
			base.OnVisibleChanged(Event);
		}

		// ============================================================
		/// <summary>
		/// 全情報をコントロールに入力
		/// </summary>
		// ============================================================
		public void AllDataToControl()
		{
			// Each calculator value goes to Tools.Limit with that spin box's Maximum and then its
			// Minimum before the decimal cast. Max is written first, then Step, then Min.
			m_Numeric_Max.Value		= (decimal)Tools.Limit(m_Calculater.Get_Max(),	(double)m_Numeric_Max.Maximum,	(double)m_Numeric_Max.Minimum);
			m_Numeric_Step.Value	= (decimal)Tools.Limit(m_Calculater.Get_Step(),	(double)m_Numeric_Step.Maximum,	(double)m_Numeric_Step.Minimum);
			m_Numeric_Min.Value		= (decimal)Tools.Limit(m_Calculater.Get_Min(),	(double)m_Numeric_Min.Maximum,	(double)m_Numeric_Min.Minimum);

			// The int cast drops the fraction toward zero, so 99.7 shows "99" and -3.7 shows "-3";
			// the step label keeps one decimal, e.g. 1.25 shows "1.3" under standard numeric
			// formatting.
			m_Label_Volume_Max.Text		= ((int)(m_Calculater.Get_VolumeMax())).ToString();
			m_Label_Volume_Min.Text		= ((int)(m_Calculater.Get_VolumeMin())).ToString();
			m_Label_Volume_Step.Text	= string.Format("{0:f1}", m_Calculater.Get_VolumeStep());
		}


		// ============================================================
		/// <summary>
		/// コントロールに対応したペアのコントロールを取得する
		/// </summary>
		/// <param name="TargetControl">対象コントロール</param>
		/// <returns>対象コントロールとペアになっているコントロール</returns>
		// ============================================================
		public Control GetPairControl(Control TargetControl)
		{
			Control 	ReturnData	= null;
			string		strTag;
            
			// The target must have a non-null Tag, because ToString is called on it directly.
			strTag = TargetControl.Tag.ToString();
			switch(strTag)
			{
				case "Numeric_Min":
				{
					ReturnData						= m_TextBox_Numeric_Min;
					break;
				}
				case "Numeric_Max":
				{
					ReturnData						= m_TextBox_Numeric_Max;
					break;
				}
				case "Numeric_Step":
				{
					ReturnData						= m_TextBox_Numeric_Step;
					break;
				}
				case "TextBox_Numeric_Min":
				{
					ReturnData						= m_Numeric_Min;
					break;
				}
				case "TextBox_Numeric_Max":
				{
					ReturnData						= m_Numeric_Max;
					break;
				}
				case "TextBox_Numeric_Step":
				{
					ReturnData						= m_Numeric_Step;
					break;
				}
			}
			
			// Null for any Tag outside the six listed; spin boxes map to their text box and text
			// boxes to their spin box.
			return ReturnData;
		}
		
		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// The Tag strings set here are the keys GetPairControl switches on. Step's starting Value
		/// is assigned before its ValueChanged handler is attached, so building the form does not
		/// run a recalculation.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Norvivex.Creator.Forms.Technic_VolumeControl));
			this.m_Numeric_Max = new System.Windows.Forms.NumericUpDown();
			this.m_Numeric_Min = new System.Windows.Forms.NumericUpDown();
			this.m_Numeric_Step = new System.Windows.Forms.NumericUpDown();
			this.m_Label_Max = new System.Windows.Forms.Label();
			this.m_Label_Min = new System.Windows.Forms.Label();
			this.m_Label_Step = new System.Windows.Forms.Label();
			this.m_Label_Volume = new System.Windows.Forms.Label();
			this.m_Label_Volume_Max = new System.Windows.Forms.Label();
			this.m_Label_Volume_Min = new System.Windows.Forms.Label();
			this.m_Label_Volume_Step = new System.Windows.Forms.Label();
			this.m_CheckLockMax = new System.Windows.Forms.CheckBox();
			this.m_Label_Lock = new System.Windows.Forms.Label();
			this.m_CheckLockMin = new System.Windows.Forms.CheckBox();
			this.m_CheckLockStep = new System.Windows.Forms.CheckBox();
			this.m_TextBox_Numeric_Min = new System.Windows.Forms.TextBox();
			this.m_TextBox_Numeric_Max = new System.Windows.Forms.TextBox();
			this.m_TextBox_Numeric_Step = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.m_Numeric_Max)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_Numeric_Min)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_Numeric_Step)).BeginInit();
			this.SuspendLayout();
			// 
			// NumericUpDown_Max
			// 
			this.m_Numeric_Max.DecimalPlaces = 1;
			this.m_Numeric_Max.Increment = new System.Decimal(new int[] {
																			5,
																			0,
																			0,
																			65536});
			this.m_Numeric_Max.Location = new System.Drawing.Point(104, 32);
			this.m_Numeric_Max.Maximum = new System.Decimal(new int[] {
																		  12,
																		  0,
																		  0,
																		  0});
			this.m_Numeric_Max.Minimum = new System.Decimal(new int[] {
																		  600,
																		  0,
																		  0,
																		  -2147418112});
			this.m_Numeric_Max.Name = "m_Numeric_Max";
			this.m_Numeric_Max.Size = new System.Drawing.Size(18, 19);
			this.m_Numeric_Max.TabIndex = 0;
			this.m_Numeric_Max.Tag = "Numeric_Max";
			this.m_Numeric_Max.ValueChanged += new System.EventHandler(this.OnNumeric_Max_ValueChanged);
			// 
			// NumericUpDown_Min
			// 
			this.m_Numeric_Min.DecimalPlaces = 1;
			this.m_Numeric_Min.Increment = new System.Decimal(new int[] {
																			5,
																			0,
																			0,
																			65536});
			this.m_Numeric_Min.Location = new System.Drawing.Point(104, 56);
			this.m_Numeric_Min.Maximum = new System.Decimal(new int[] {
																		  115,
																		  0,
																		  0,
																		  65536});
			this.m_Numeric_Min.Minimum = new System.Decimal(new int[] {
																		  605,
																		  0,
																		  0,
																		  -2147418112});
			this.m_Numeric_Min.Name = "m_Numeric_Min";
			this.m_Numeric_Min.Size = new System.Drawing.Size(18, 19);
			this.m_Numeric_Min.TabIndex = 1;
			this.m_Numeric_Min.Tag = "Numeric_Min";
			this.m_Numeric_Min.ValueChanged += new System.EventHandler(this.OnNumeric_Min_ValueChanged);
			// 
			// NumericUpDown_Step
			// 
			this.m_Numeric_Step.DecimalPlaces = 1;
			this.m_Numeric_Step.Increment = new System.Decimal(new int[] {
																			 5,
																			 0,
																			 0,
																			 65536});
			this.m_Numeric_Step.Location = new System.Drawing.Point(104, 80);
			this.m_Numeric_Step.Maximum = new System.Decimal(new int[] {
																		   900,
																		   0,
																		   0,
																		   65536});
			this.m_Numeric_Step.Minimum = new System.Decimal(new int[] {
																		   5,
																		   0,
																		   0,
																		   65536});
			this.m_Numeric_Step.Name = "m_Numeric_Step";
			this.m_Numeric_Step.Size = new System.Drawing.Size(18, 19);
			this.m_Numeric_Step.TabIndex = 2;
			this.m_Numeric_Step.Tag = "Numeric_Step";
			this.m_Numeric_Step.Value = new System.Decimal(new int[] {
																		 5,
																		 0,
																		 0,
																		 65536});
			this.m_Numeric_Step.ValueChanged += new System.EventHandler(this.OnNumeric_Step_ValueChanged);
			// 
			// Label_Max
			// 
			this.m_Label_Max.Location = new System.Drawing.Point(16, 32);
			this.m_Label_Max.Name = "m_Label_Max";
			this.m_Label_Max.Size = new System.Drawing.Size(40, 19);
			this.m_Label_Max.TabIndex = 3;
			this.m_Label_Max.Tag = "Label_Max";
			this.m_Label_Max.Text = "Max";
			this.m_Label_Max.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Label_Min
			// 
			this.m_Label_Min.Location = new System.Drawing.Point(16, 56);
			this.m_Label_Min.Name = "m_Label_Min";
			this.m_Label_Min.Size = new System.Drawing.Size(40, 19);
			this.m_Label_Min.TabIndex = 4;
			this.m_Label_Min.Tag = "Label_Min";
			this.m_Label_Min.Text = "Min";
			this.m_Label_Min.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Label_Step
			// 
			this.m_Label_Step.Location = new System.Drawing.Point(16, 80);
			this.m_Label_Step.Name = "m_Label_Step";
			this.m_Label_Step.Size = new System.Drawing.Size(40, 19);
			this.m_Label_Step.TabIndex = 5;
			this.m_Label_Step.Tag = "Label_Step";
			this.m_Label_Step.Text = "Step";
			this.m_Label_Step.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Label_Volume
			// 
			this.m_Label_Volume.Location = new System.Drawing.Point(128, 8);
			this.m_Label_Volume.Name = "m_Label_Volume";
			this.m_Label_Volume.Size = new System.Drawing.Size(48, 19);
			this.m_Label_Volume.TabIndex = 6;
			this.m_Label_Volume.Tag = "Label_Volume";
			this.m_Label_Volume.Text = "Volume";
			this.m_Label_Volume.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Label_Volume_Max
			// 
			this.m_Label_Volume_Max.Location = new System.Drawing.Point(128, 32);
			this.m_Label_Volume_Max.Name = "m_Label_Volume_Max";
			this.m_Label_Volume_Max.Size = new System.Drawing.Size(48, 19);
			this.m_Label_Volume_Max.TabIndex = 7;
			this.m_Label_Volume_Max.Tag = "Label_Volume_Max";
			this.m_Label_Volume_Max.Text = "(99)";
			this.m_Label_Volume_Max.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Label_Volume_Min
			// 
			this.m_Label_Volume_Min.Location = new System.Drawing.Point(128, 56);
			this.m_Label_Volume_Min.Name = "m_Label_Volume_Min";
			this.m_Label_Volume_Min.Size = new System.Drawing.Size(48, 19);
			this.m_Label_Volume_Min.TabIndex = 8;
			this.m_Label_Volume_Min.Tag = "Label_Volume_Min";
			this.m_Label_Volume_Min.Text = "(1)";
			this.m_Label_Volume_Min.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Label_Volume_Step
			// 
			this.m_Label_Volume_Step.Location = new System.Drawing.Point(128, 80);
			this.m_Label_Volume_Step.Name = "m_Label_Volume_Step";
			this.m_Label_Volume_Step.Size = new System.Drawing.Size(48, 19);
			this.m_Label_Volume_Step.TabIndex = 9;
			this.m_Label_Volume_Step.Tag = "Label_Volume_Step";
			this.m_Label_Volume_Step.Text = "(0.0)";
			this.m_Label_Volume_Step.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CheckBox_LockMax
			// 
			this.m_CheckLockMax.Checked = true;
			this.m_CheckLockMax.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_CheckLockMax.Location = new System.Drawing.Point(24, 32);
			this.m_CheckLockMax.Name = "m_CheckLockMax";
			this.m_CheckLockMax.Size = new System.Drawing.Size(24, 24);
			this.m_CheckLockMax.TabIndex = 10;
			this.m_CheckLockMax.Tag = "CheckLockMax";
			this.m_CheckLockMax.Visible = false;
			// 
			// Label_Lock
			// 
			this.m_Label_Lock.Location = new System.Drawing.Point(16, 8);
			this.m_Label_Lock.Name = "m_Label_Lock";
			this.m_Label_Lock.Size = new System.Drawing.Size(32, 19);
			this.m_Label_Lock.TabIndex = 11;
			this.m_Label_Lock.Tag = "Label_Lock";
			this.m_Label_Lock.Text = "Lock";
			this.m_Label_Lock.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_Label_Lock.Visible = false;
			// 
			// m_CheckLockMin
			// 
			this.m_CheckLockMin.Checked = true;
			this.m_CheckLockMin.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_CheckLockMin.Location = new System.Drawing.Point(24, 56);
			this.m_CheckLockMin.Name = "m_CheckLockMin";
			this.m_CheckLockMin.Size = new System.Drawing.Size(24, 24);
			this.m_CheckLockMin.TabIndex = 12;
			this.m_CheckLockMin.Tag = "CheckLockMin";
			this.m_CheckLockMin.Visible = false;
			// 
			// m_CheckLockStep
			// 
			this.m_CheckLockStep.Checked = true;
			this.m_CheckLockStep.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_CheckLockStep.Location = new System.Drawing.Point(24, 80);
			this.m_CheckLockStep.Name = "m_CheckLockStep";
			this.m_CheckLockStep.Size = new System.Drawing.Size(24, 24);
			this.m_CheckLockStep.TabIndex = 13;
			this.m_CheckLockStep.Tag = "CheckLockStep";
			this.m_CheckLockStep.Visible = false;
			// 
			// m_TextBox_Numeric_Min
			// 
			this.m_TextBox_Numeric_Min.Location = new System.Drawing.Point(64, 56);
			this.m_TextBox_Numeric_Min.Name = "m_TextBox_Numeric_Min";
			this.m_TextBox_Numeric_Min.Size = new System.Drawing.Size(43, 19);
			this.m_TextBox_Numeric_Min.TabIndex = 14;
			this.m_TextBox_Numeric_Min.Tag = "TextBox_Numeric_Min";
			this.m_TextBox_Numeric_Min.Text = "0.0";
			// 
			// m_TextBox_Numeric_Max
			// 
			this.m_TextBox_Numeric_Max.Location = new System.Drawing.Point(64, 32);
			this.m_TextBox_Numeric_Max.Name = "m_TextBox_Numeric_Max";
			this.m_TextBox_Numeric_Max.Size = new System.Drawing.Size(43, 19);
			this.m_TextBox_Numeric_Max.TabIndex = 15;
			this.m_TextBox_Numeric_Max.Tag = "TextBox_Numeric_Max";
			this.m_TextBox_Numeric_Max.Text = "0.0";
			// 
			// m_TextBox_Numeric_Step
			// 
			this.m_TextBox_Numeric_Step.Location = new System.Drawing.Point(64, 80);
			this.m_TextBox_Numeric_Step.Name = "m_TextBox_Numeric_Step";
			this.m_TextBox_Numeric_Step.Size = new System.Drawing.Size(43, 19);
			this.m_TextBox_Numeric_Step.TabIndex = 16;
			this.m_TextBox_Numeric_Step.Tag = "TextBox_Numeric_Step";
			this.m_TextBox_Numeric_Step.Text = "0.5";
			// 
			// Technic_VolumeControl
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(184, 110);
			this.Controls.Add(this.m_TextBox_Numeric_Step);
			this.Controls.Add(this.m_TextBox_Numeric_Max);
			this.Controls.Add(this.m_TextBox_Numeric_Min);
			this.Controls.Add(this.m_CheckLockStep);
			this.Controls.Add(this.m_CheckLockMin);
			this.Controls.Add(this.m_Label_Lock);
			this.Controls.Add(this.m_CheckLockMax);
			this.Controls.Add(this.m_Label_Volume_Step);
			this.Controls.Add(this.m_Label_Volume_Min);
			this.Controls.Add(this.m_Label_Volume_Max);
			this.Controls.Add(this.m_Label_Volume);
			this.Controls.Add(this.m_Label_Step);
			this.Controls.Add(this.m_Label_Min);
			this.Controls.Add(this.m_Label_Max);
			this.Controls.Add(this.m_Numeric_Step);
			this.Controls.Add(this.m_Numeric_Min);
			this.Controls.Add(this.m_Numeric_Max);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Technic_VolumeControl";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "VolumeProperty";
			((System.ComponentModel.ISupportInitialize)(this.m_Numeric_Max)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_Numeric_Min)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_Numeric_Step)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion

		// ============================================================
		/// <summary>
		/// OnClosing
		/// </summary>
		/// <param name="e"></param>
		// ============================================================
		protected override void OnClosing(CancelEventArgs e)
		{
			// Only forwards to the base, so closing is never cancelled here.
			base.OnClosing (e);
		}

		// ============================================================
		/// <summary>
		/// オーナーの名前を設定する
		/// </summary>
		/// <param name="strOwnerName">オーナー名</param>
		// ============================================================
		public void SetOwnerName(string strOwnerName)
		{
			// For example, "Drum" gives the title "Drum:VolumeProperty".
			Text	= strOwnerName + ":VolumeProperty";
		}

		// ============================================================
		/// <summary>
		/// 最大値を取得する
		/// </summary>
		/// <returns>最大値</returns>
		// ============================================================
		public double GetMaxValue()
		{
			return m_Calculater.Get_Max();
		}

		// ============================================================
		/// <summary>
		/// 最大値を設定する
		/// </summary>
		/// <param name="dMax">設定する値</param>
		// ============================================================
		public void SetMaxValue(double dMax)
		{
			// The value passes through the calculator's Round05, is clamped to the Max spin box's
			// Minimum..Maximum, and is stored only in the calculator. The spin box itself changes
			// on the next AllDataToControl, e.g. when the form is shown.
			dMax = m_Calculater.Round05(dMax);
			if(dMax > (double)m_Numeric_Max.Maximum)
			{
				dMax	= (double)m_Numeric_Max.Maximum;
			}
			else if(dMax < (double)m_Numeric_Max.Minimum)
			{
				dMax	= (double)m_Numeric_Max.Minimum;
			}
			m_Calculater.Set_Max(dMax);
		}

		// ============================================================
		/// <summary>
		/// 最小値を取得する
		/// </summary>
		/// <returns>最小値</returns>
		// ============================================================
		public double GetMinValue()
		{
			// Below -60 counts as the "-∞" position, which is reported as one step below -60: with
			// Step 0.5 that is -60.5, and with Step 2.0 it is -62.
			if(m_Calculater.Get_Min() < -60)
			{
				return (-60 - m_Calculater.Get_Step());
			}
			return m_Calculater.Get_Min();
		}

		// ============================================================
		/// <summary>
		/// 最小値を設定する
		/// </summary>
		/// <param name="dMin">設定する値</param>
		// ============================================================
		public void SetMinValue(double dMin)
		{
			// Same route as SetMaxValue: Round05, clamp to the Min spin box range, then store in
			// the calculator without touching the controls.
			dMin = m_Calculater.Round05(dMin);
			if(dMin > (double)m_Numeric_Min.Maximum)
			{
				dMin	= (double)m_Numeric_Min.Maximum;
			}
			else if(dMin < (double)m_Numeric_Min.Minimum)
			{
				dMin	= (double)m_Numeric_Min.Minimum;
			}
			m_Calculater.Set_Min(dMin);
		}

		// ============================================================
		/// <summary>
		/// 分割サイズを取得する
		/// </summary>
		/// <returns>ステップ値</returns>
		// ============================================================
		public double GetStepValue()
		{
			return m_Calculater.Get_Step();
		}

		// ============================================================
		/// <summary>
		/// 分割サイズを設定する
		/// </summary>
		/// <param name="dStep">設定する値</param>
		// ============================================================
		public void SetStepValue(double dStep)
		{
			// Clamped to the Step spin box range after Round05; a step of zero or below is lifted
			// to that control's Minimum.
			dStep = m_Calculater.Round05(dStep);
			if(dStep > (double)m_Numeric_Step.Maximum)
			{
				dStep	= (double)m_Numeric_Step.Maximum;
			}
			else if(dStep < (double)m_Numeric_Step.Minimum)
			{
				dStep	= (double)m_Numeric_Step.Minimum;
			}

			m_Calculater.Set_Step(dStep);
		}

		// ============================================================
		/// <summary>
		/// 最大出力ボリュームを取得する
		/// </summary>
		/// <returns>最大出力ボリューム</returns>
		// ============================================================
		public double GetVolumeMaxValue()
		{
			return m_Calculater.Get_VolumeMax();
		}

		// ============================================================
		/// <summary>
		/// 最大出力ボリュームを設定する
		/// </summary>
		/// <param name="dVolumeMax">設定する値</param>
		// ============================================================
		public void SetVolumeMaxValue(double dVolumeMax)
		{
			// Stored as given, with no rounding or clamping, unlike the Max/Min/Step setters.
			m_Calculater.Set_VolumeMax(dVolumeMax);
		}

		// ============================================================
		/// <summary>
		/// 最小出力ボリュームを取得する
		/// </summary>
		/// <returns>最小出力ボリューム</returns>
		// ============================================================
		public double GetVolumeMinValue()
		{
			return m_Calculater.Get_VolumeMin();
		}

		// ============================================================
		/// <summary>
		/// 最小出力ボリュームを設定する
		/// </summary>
		/// <param name="dVolumeMin">設定する値</param>
		// ============================================================
		public void SetVolumeMinValue(double dVolumeMin)
		{
			m_Calculater.Set_VolumeMin(dVolumeMin);
		}

		// ============================================================
		/// <summary>
		/// ボリュームの分割サイズを取得する
		/// </summary>
		/// <returns>ボリュームの分割サイズ</returns>
		// ============================================================
		public double GetVolumeStepValue()
		{
			return m_Calculater.Get_VolumeStep();
		}

		// ============================================================
		/// <summary>
		/// ボリュームの分割サイズを設定する
		/// </summary>
		/// <param name="dVolumeStep">設定する値</param>
		// ============================================================
		public void SetVolumeStepValue(double dVolumeStep)
		{
			m_Calculater.Set_VolumeStep(dVolumeStep);
		}

		// ============================================================
		/// <summary>
		/// ボリュームの計算を行う
		/// </summary>
		// ============================================================
		public void CalculateValue()
		{
			// The spin box values become the calculator's inputs, overwriting anything set through
			// SetMaxValue, SetMinValue or SetStepValue since the last push.
			m_Calculater.Set_Max((double)m_Numeric_Max.Value);
			m_Calculater.Set_Min((double)m_Numeric_Min.Value);
			m_Calculater.Set_Step((double)m_Numeric_Step.Value);
			m_Calculater.Calculate();

			// After each calculation the Min spin box steps by the calculator's Step, so its
			// arrows move in step-sized jumps.
			m_Numeric_Min.Increment = (decimal)m_Calculater.Get_Step();

			// The results are written back with the lock held so the ValueChanged handlers only
			// refresh their text boxes and do not recurse into CalculateValue.
			LockUpdate();
			AllDataToControl();
			UnLockUpdate();
		}

		// ============================================================
		/// <summary>
		/// NumericUpDownの情報をコピー
		/// </summary>
		/// <param name="SourceControl">情報をコピーするNumericUpDown</param>
		/// <param name="strTagName">Tag名</param>
		// ============================================================
		public void CopyNumericStatus(NumericUpDown SourceControl, string strTagName)
		{
			// A null control or a null tag name leaves everything unchanged.
			if(SourceControl	== null)
			{
				return;
			}
			if(strTagName		== null)
			{
				return;
			}

			switch(strTagName)
			{
				case "Max":
				{
					// The range and increment are copied before Value, so the copied Value falls
					// inside the range just set.
					SourceControl.Minimum	= m_Numeric_Max.Minimum;
					SourceControl.Maximum	= m_Numeric_Max.Maximum;
					SourceControl.Increment	= m_Numeric_Max.Increment;
					SourceControl.Value		= m_Numeric_Max.Value;
					break;
				}
				case "Min":
				{
					SourceControl.Minimum	= m_Numeric_Min.Minimum;
					SourceControl.Maximum	= m_Numeric_Min.Maximum;
					SourceControl.Increment	= m_Numeric_Min.Increment;
					SourceControl.Value		= m_Numeric_Min.Value;
					break;
				}
				// The tag names are "Max", "Min" and "Step Size"; any other string copies nothing.
				case "Step Size":
				{
					SourceControl.Minimum	= m_Numeric_Step.Minimum;
					SourceControl.Maximum	= m_Numeric_Step.Maximum;
					SourceControl.Increment	= m_Numeric_Step.Increment;
					SourceControl.Value		= m_Numeric_Step.Value;
					break;
				}
			}
		}

		// ============================================================
		/// <summary>
		/// 最小値のコントロール値を設定する
		/// </summary>
		/// <param name="dData"></param>
		// ============================================================
		public void SetControlValueMin(double dData)
		{
			// Unlike SetControlValueMinWithLimit there is no clamping here; NumericUpDown throws
			// ArgumentOutOfRangeException for a value outside Minimum..Maximum. If the value
			// changes, this assignment also runs OnNumeric_Min_ValueChanged.
			m_Numeric_Min.Value		= (decimal)dData;
		}

		// ============================================================
		/// <summary>
		/// 最小値のコントロール値を制限つきで設定する
		/// </summary>
		/// <param name="dData"></param>
		// ============================================================
		public void SetControlValueMinWithLimit(double dData)
		{
			// Tools.Limit gets Maximum then Minimum as bounds, the same order as in
			// AllDataToControl, before the value is assigned.
			dData	= Tools.Limit(dData, (double)m_Numeric_Min.Maximum, (double)m_Numeric_Min.Minimum);
			m_Numeric_Min.Value		= (decimal)dData;
		}

		// ============================================================
		/// <summary>
		/// 最大値のコントロール値を設定する
		/// </summary>
		/// <param name="dData"></param>
		// ============================================================
		public void SetControlValueMax(double dData)
		{
			// No clamping; the value must already fit the Max spin box range, and a change runs
			// OnNumeric_Max_ValueChanged.
			m_Numeric_Max.Value		= (decimal)dData;
		}

		// ============================================================
		/// <summary>
		/// 自由増減のコントロール値を設定する
		/// </summary>
		/// <param name="dData"></param>
		// ============================================================
		public void SetControlValueStep(double dData)
		{
			m_Numeric_Step.Value		= (decimal)dData;
		}

		// ============================================================
		/// <summary>
		/// 最小値のコントロール値を設定する
		/// </summary>
		/// <param name="strData"></param>
		// ============================================================
		public void SetControlValueMin(string strData)
		{
			// Uses the same parsing path as typed input, so "-∞", unparsable text and out-of-range
			// numbers are handled as in SetTextDataToNumeric.
			m_TextBox_Numeric_Min.Text		= strData;
			SetTextDataToNumeric(m_TextBox_Numeric_Min);
		}

		// ============================================================
		/// <summary>
		/// 最大値のコントロール値を設定する
		/// </summary>
		/// <param name="strData"></param>
		// ============================================================
		public void SetControlValueMax(string strData)
		{
			m_TextBox_Numeric_Max.Text		= strData;
			SetTextDataToNumeric(m_TextBox_Numeric_Max);
		}

		// ============================================================
		/// <summary>
		/// 自由増減のコントロール値を設定する
		/// </summary>
		/// <param name="strData"></param>
		// ============================================================
		public void SetControlValueStep(string strData)
		{
			m_TextBox_Numeric_Step.Text		= strData;
			SetTextDataToNumeric(m_TextBox_Numeric_Step);
		}

		// ============================================================
		/// <summary>
		/// コントロールの値を取得する
		/// </summary>
		/// <returns></returns>
		// ============================================================
		public string	GetTextValueMin()
		{
			// Returns the displayed text, which can be "-∞" rather than a number.
			return m_TextBox_Numeric_Min.Text;
		}

		// ============================================================
		/// <summary>
		/// コントロールの値を取得する
		/// </summary>
		/// <returns></returns>
		// ============================================================
		public string	GetTextValueMax()
		{
			return m_TextBox_Numeric_Max.Text;
		}

		// ============================================================
		/// <summary>
		/// コントロールの値を取得する
		/// </summary>
		/// <returns></returns>
		// ============================================================
		public string	GetTextValueStep()
		{
			return m_TextBox_Numeric_Step.Text;
		}

		// ============================================================
		/// <summary>
		/// コントロールの値を取得する
		/// </summary>
		/// <returns></returns>
		// ============================================================
		public decimal	GetNumericValueMin()
		{
			return m_Numeric_Min.Value;
		}
		
		// ============================================================
		/// <summary>
		/// コントロールの値を取得する
		/// </summary>
		/// <returns></returns>
		// ============================================================
		public decimal	GetNumericValueMax()
		{
			return m_Numeric_Max.Value;
		}

		// ============================================================
		/// <summary>
		/// コントロールの値を取得する
		/// </summary>
		/// <returns></returns>
		// ============================================================
		public decimal	GetNumericValueStep()
		{
			return m_Numeric_Step.Value;
		}
		
		// ============================================================
		/// <summary>
		/// 値が変更した時、発生する
		/// </summary>
		/// <param name="Sender">呼び出し元</param>
		/// <param name="Event">イベント</param>
		// ============================================================
		public void OnNumeric_Max_ValueChanged(object Sender, EventArgs Event)
		{
            // 計算処理中は行わない
            if(m_bLockUpdate == false)
            {
                // While CalculateValue runs, the Min box carries Max's increment. CalculateValue
                // sets it to the calculator step, and the next line replaces that with Step's
                // current value.
                m_Numeric_Min.Increment   = m_Numeric_Max.Increment;
                CalculateValue();
                m_Numeric_Min.Increment   = m_Numeric_Step.Value;

                // Min must stay at least one step below Max. For example, Max 0.0 and Step 0.5
                // give a ceiling of -0.5.
                decimal dMax        = m_Numeric_Max.Value - m_Numeric_Step.Value;

                // Only when Min already sits above the new ceiling is it pulled down; e.g. Min 0.0
                // against a ceiling of -0.5 becomes -0.5.
                if(m_Numeric_Min.Value   > dMax)
                {
                    #region 「Value設定時、最大と最小を入れ替え最大が最小を下回った場合」
                    // The ceiling is fitted into Min's current range first, because assigning
                    // Value outside Minimum..Maximum throws.
                    if(dMax             > m_Numeric_Min.Maximum)
                    {
                        dMax            = m_Numeric_Min.Maximum;
                    }
                    else if(dMax        < m_Numeric_Min.Minimum)
                    {
                        dMax            = m_Numeric_Min.Minimum;
                    }

                    // The lock is not held here, so this assignment runs
                    // OnNumeric_Min_ValueChanged in full, which recalculates and may lower
                    // Min.Maximum before the CalculateValue below.
                    m_Numeric_Min.Value     = dMax;
                    CalculateValue();
                    #endregion
                }

                // Runs even when Min was not moved, so Min's ceiling follows Max minus Step after
                // every unlocked Max change.
                m_Numeric_Min.Maximum   = dMax;
            }

	        // Outside the lock check, so the text box also follows values that AllDataToControl
	        // pushes in.
	        m_TextBox_Numeric_Max.Text = string.Format("{0:F1}", (double)m_Numeric_Max.Value);
		}

		// ============================================================
		/// <summary>
		/// 値が変更した時、発生する
		/// </summary>
		/// <param name="Sender">呼び出し元</param>
		/// <param name="Event">イベント</param>
		// ============================================================
		public void OnNumeric_Min_ValueChanged(object Sender, EventArgs Event)
		{
            // 計算処理中は行わない
            if(m_bLockUpdate == false)
            {
                // When the floor is below -60, it is reset to exactly one increment below -60, the
                // single "-∞" position; with increment 0.5 that is -60.5, and with 2.0 it is -62.
                if(m_Numeric_Min.Minimum < -60)
                {
                    m_Numeric_Min.Minimum = -60 - m_Numeric_Min.Increment;
                }
        		CalculateValue();

                // Only lowers the ceiling to Max minus Step and never raises it; a larger Max or
                // smaller Step lifts it again through the Max and Step handlers.
                if(m_Numeric_Min.Maximum > (m_Numeric_Max.Value - m_Numeric_Step.Value))
                {
                    m_Numeric_Min.Maximum = (m_Numeric_Max.Value - m_Numeric_Step.Value);                    
                }

            }

            // Any value under -60 is displayed as "-∞"; -60.0 itself still shows as "-60.0".
            if((double)m_Numeric_Min.Value  < -60)
            {
                m_TextBox_Numeric_Min.Text = "-∞";
            }
            else
            {
                m_TextBox_Numeric_Min.Text = string.Format("{0:F1}", (double)m_Numeric_Min.Value);
            }

		}

		// ============================================================
		/// <summary>
		/// 值が変更した時、発生する
		/// </summary>
		/// <param name="Sender">呼び出し元</param>
		/// <param name="Event">イベント</param>
		// ============================================================
		public void OnNumeric_Step_ValueChanged(object Sender, EventArgs Event)
		{
			// 計算処理中は行わない
			if(m_bLockUpdate == false)
			{
				// The Min box steps by 0.5 while CalculateValue runs, then takes Step's value as
				// its increment.
				m_Numeric_Min.Increment   = new Decimal(0.5);
				CalculateValue();
				m_Numeric_Min.Increment   = m_Numeric_Step.Value;

				// Same ceiling rule as the Max handler: a larger step lowers the highest Min
				// allowed, e.g. Max 6.0 and Step 2.0 give 4.0.
				decimal dMax        = m_Numeric_Max.Value - m_Numeric_Step.Value;

				if(m_Numeric_Min.Value   > dMax)
				{
					#region 「Value設定時、最大と最小を入れ替え最大が最小を下回った場合」
					if(dMax             > m_Numeric_Min.Maximum)
					{
						dMax            = m_Numeric_Min.Maximum;
					}
					else if(dMax        < m_Numeric_Min.Minimum)
					{
						dMax            = m_Numeric_Min.Minimum;
					}

					m_Numeric_Min.Value     = dMax;
					CalculateValue();
					#endregion
				}

				// Applied on every unlocked Step change, whether or not Min had to move.
				m_Numeric_Min.Maximum   = dMax;
			}

			// Refreshed even while locked, so the text stays in sync with pushed values.
			m_TextBox_Numeric_Step.Text	= string.Format("{0:F1}", (double)m_Numeric_Step.Value);
		}

		// =================================================================================
		// ● DEFECT Number-数値化 bm_0140,bm_0356 コントロールに対してフォーカスが合わさっていないときにTextが正しく数値化されない問題を修正 2005.09.07
		// =================================================================================
		// ============================================================
		/// <summary>
		/// SetTextDataToNumeric()
		/// テキストの内容を数値化してペアのNumericUpDownに設定する
		/// </summary>
		/// <param name="SenderTextBox"></param>
		// ============================================================
		private void SetTextDataToNumeric(System.Windows.Forms.TextBox SenderTextBox)
		{
			NumericUpDown	PairNumericUpDown;

			string	Text;
			double	NumericValue		= 0;

			// The text is read before any rewriting below, so that corrections to the box do not
			// change what is parsed.
			Text = SenderTextBox.Text;
			// ペアになっているコントロールを取得
			PairNumericUpDown = (NumericUpDown)GetPairControl(SenderTextBox);
			
			// 存在する場合はテキストを数値化
			if(PairNumericUpDown != null)
			{
				// 音量が負の無限大でない場合
				if(Text != "-∞")
				{
					// Double.Parse uses the current culture's number format, so accepted decimal
					// separators depend on the system settings.
					try
					{
						// 文字列を数値化
						NumericValue = Double.Parse(Text);
					}
					// 変換失敗時の場合は現在の値を表示
					catch(Exception)
					{
						// NumericUpDownの値を取得
						NumericValue = (double)PairNumericUpDown.Value;

						// NumericUpDownが負の無限大より小さい場合は無限大を表示
						if(NumericValue < -60)
						{
							// Unparsable text is replaced by the spin box's current value, and
							// NumericValue keeps that value, so the assignment at the end leaves
							// the spin box unchanged.
							SenderTextBox.Text = string.Format("-∞");
						}
						else
						{
							SenderTextBox.Text = string.Format("{0:F1}", NumericValue);
						}
					}
				}
				// 音量が負の無限大の場合
				else
				{
					// "-∞" means one step below -60 in any of the three boxes, e.g. -60.5 with
					// Step 0.5; the range checks below then fit it to that spin box.
					NumericValue = (-60 - (double)m_Numeric_Step.Value);
				}
			}

			//------------------------------
			// NumericUpDownの許される範囲以
			// 外の数値がTextに入力された場合
			//------------------------------

			// Numericの最大値以上
			if(NumericValue > (double)PairNumericUpDown.Maximum)
			{
				// Too-large input is cut to Maximum and the text is rewritten to match, e.g. "20"
				// in the Max box becomes its Maximum shown with one decimal.
				NumericValue = (double)PairNumericUpDown.Maximum;

				if(NumericValue < -60)
				{
					SenderTextBox.Text = "-∞";
				}
				else
				{
					SenderTextBox.Text = string.Format("{0:F1}", NumericValue);
				}
			}
			// Numericの最小値以下
			else if(NumericValue < (double)PairNumericUpDown.Minimum)
			{
				// Too-small input is raised to Minimum; for the Min box that Minimum is below -60,
				// so the text becomes "-∞".
				NumericValue = (double)PairNumericUpDown.Minimum;

				if(NumericValue < -60)
				{
					SenderTextBox.Text = "-∞";
				}
				else
				{
					SenderTextBox.Text = string.Format("{0:F1}", NumericValue);
				}
			}

			// If the value differs from the current one, this assignment runs the spin box's
			// ValueChanged handler, which recalculates unless locked and rewrites the text in its
			// own format.
			PairNumericUpDown.Value = (decimal)NumericValue;
		}
		// =================================================================================
		// End of "● DEFECT Number-数値化 bm_0140,bm_0356 コントロールに対してフォーカスが合わさっていないときにTextが正しく数値化されない問題を修正 2005.09.07
		// =================================================================================
	}
}
