/*
 * A small modal dialog that lets the user pick a group's grouping type from a drop-down list and
 * writes the choice to the group when the dialog closes. The list holds every GROUPING_TYPE except
 * None, as text from Group.TypeToString. The GroupingType property reads the selection back
 * through Group.StringToType. ClosingForm performs the write-back whenever the form closes,
 * whether through OK or any other way, and sets the result to OK in every case.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Groups
{
	/// <summary>
	/// SetPropertiesDlg の概要の説明です。
	/// </summary>
	public class SetPropertiesDlg : System.Windows.Forms.Form
	{
		#region メンバ変数定義
		private Button buttonOK;
		private System.ComponentModel.Container components = null;
		private Group group = null;
		private System.Windows.Forms.ComboBox comboBoxType;
		private System.Windows.Forms.Label labelType;
		#endregion

		#region コンストラクタ(デストラクタ)

		private SetPropertiesDlg()
		{
			InitializeComponent();
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ClosingForm);
		}

		public SetPropertiesDlg(Group group) : this()
		{
			this.group = group;
			
			// The items follow the enum's value order with None left out.
			foreach (Group.GROUPING_TYPE type in Enum.GetValues(typeof(Group.GROUPING_TYPE)) )
			{
				if(type != Group.GROUPING_TYPE.None)
				{
					string strType = Group.TypeToString(type);
					this.comboBoxType.Items.Add(strType);
				}
			}

			if(group.GroupingType != Group.GROUPING_TYPE.None)
			{
				// Uses the enum's numeric value directly as the list index.
				this.comboBoxType.SelectedIndex = (int)group.GroupingType;
			}
			else
			{
				this.comboBoxType.SelectedIndex = 0;
			}
			
			// The width is widened in code after the designer layout.
			this.Width = 210;
			this.comboBoxType.Width = 95;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetPropertiesDlg));
			this.buttonOK = new System.Windows.Forms.Button();
			this.comboBoxType = new System.Windows.Forms.ComboBox();
			this.labelType = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
            this.buttonOK.Location = new System.Drawing.Point(120, 52);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(48, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// comboBoxType
			// 
			this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(96, 17);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(72, 21);
			this.comboBoxType.TabIndex = 15;
			// 
			// labelType
			// 
            this.labelType.Location = new System.Drawing.Point(8, 17);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(88, 18);
			this.labelType.TabIndex = 14;
			this.labelType.Text = "Grouping Type:";
			this.labelType.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// SetPropertiesDlg
			// 
            this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(186, 85);
			this.Controls.Add(this.comboBoxType);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetPropertiesDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set Group Properties";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region イベントハンドラ定義
		/// <summary>
		/// OKボタン処理
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		#region プロパティ定義

		public Group.GROUPING_TYPE GroupingType
		{
			get
			{
				string strType = (string)this.comboBoxType.SelectedItem;
				if(strType != null)
				{
					return Group.StringToType(strType);
				}
				// None is returned only when nothing is selected.
				return Group.GROUPING_TYPE.None;
			}
		}
		
		#endregion

		#region コードウィンドウで触るイベント

		/// <summary>
		/// フォームが閉じる際にコールされるメソッド
		/// groupに値をセットする
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void ClosingForm(object sender, System.ComponentModel.CancelEventArgs args)
		{
			// Runs on every close, so the dialog reports OK and the group receives the selected
			// type even when the user closes it another way.
			this.DialogResult = DialogResult.OK;
			group.GroupingType = this.GroupingType;
		}
		#endregion
	}
}
