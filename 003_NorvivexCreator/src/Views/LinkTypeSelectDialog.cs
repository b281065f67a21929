/*
 * Lets the user pick a link type: Snapshot with ON or OFF, or Discrete with Active Hi, Active Lo
 * or Toggle. The caller sets ViewMode before showing the form. OnLoad then shows both groups, or
 * hides one group and shrinks the form. The two CheckedChanged handlers enable only the panel
 * under the checked top-level button. After the form closes, GetSelectLinkType reads the checked
 * buttons, and Escape closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// LinkTypeSelectDialogフォームを表すクラス
    /// </summary>
    public class LinkTypeSelectDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// SnapshotのRadioボタン
        /// </summary>
        private RadioButton radioSnapshot;
        /// <summary>
        /// Discreteのラジオボタン
        /// </summary>
        private RadioButton radioDisrete;
        /// <summary>
        /// Active Loのラジオボタン
        /// </summary>
        private RadioButton radioActiveLo;
        /// <summary>
        /// Active Hiのラジオボタン
        /// </summary>
        private RadioButton radioActiveHi;
        /// <summary>
        /// Toggleのラジオボタン
        /// </summary>
        private RadioButton radioToggle;
        /// <summary>
        /// 内容を表示するパネル
        /// </summary>
        private System.Windows.Forms.Panel panelSnapshot;
        /// <summary>
        /// 内容を表示するパネル
        /// </summary>
        private System.Windows.Forms.Panel panelDiscrete;
        /// <summary>
        /// Onのラジオボタン
        /// </summary>
        private System.Windows.Forms.RadioButton radioON;
        /// <summary>
        /// Offのラジオボタン
        /// </summary>
        private System.Windows.Forms.RadioButton radioOFF;
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// 表示モードの種類
        /// </summary>
        public enum ViewModeType
        {
            /// <summary>
            /// SNAPSHOT
            /// </summary>
            SNAPSHOT,
            /// <summary>
            /// DISCRETE
            /// </summary>
            DISCRETE,
            /// <summary>
            /// ALL
            /// </summary>           
            ALL
        }

        /// <summary>
        /// ALL is the default, so both groups are shown unless the caller picks one.
        /// </summary>
        private ViewModeType _viewMode = ViewModeType.ALL;


        /// <summary>
        /// 表示モード
        /// </summary>
        public ViewModeType ViewMode
        {
            get { return _viewMode;}
            // This value is only read in OnLoad, so setting it after the form has loaded does not
            // change the layout.
            set { _viewMode = value;}
        }

        /// <summary>
        /// LinkTypeSelectDialogのコンストラクタ
        /// </summary>
        public LinkTypeSelectDialog()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            this.Icon = Global.GetAppIcon();
            // Escape handling is wired here rather than in the designer code.
            this.KeyDown += OnKeyDown;
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check keeps disposal from
            // throwing.
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSnapshot = new System.Windows.Forms.Panel();
            this.radioOFF = new System.Windows.Forms.RadioButton();
            this.radioON = new System.Windows.Forms.RadioButton();
            this.radioSnapshot = new System.Windows.Forms.RadioButton();
            this.radioDisrete = new System.Windows.Forms.RadioButton();
            this.panelDiscrete = new System.Windows.Forms.Panel();
            this.radioToggle = new System.Windows.Forms.RadioButton();
            this.radioActiveLo = new System.Windows.Forms.RadioButton();
            this.radioActiveHi = new System.Windows.Forms.RadioButton();
            this.panelSnapshot.SuspendLayout();
            this.panelDiscrete.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSnapshot
            // 
            this.panelSnapshot.Controls.Add(this.radioOFF);
            this.panelSnapshot.Controls.Add(this.radioON);
            this.panelSnapshot.Location = new System.Drawing.Point(32, 38);
            this.panelSnapshot.Name = "panelSnapshot";
            this.panelSnapshot.Size = new System.Drawing.Size(58, 56);
            this.panelSnapshot.TabIndex = 0;
            // 
            // radioOFF
            // 
            this.radioOFF.Location = new System.Drawing.Point(2, 28);
            this.radioOFF.Name = "radioOFF";
            this.radioOFF.Size = new System.Drawing.Size(50, 24);
            this.radioOFF.TabIndex = 4;
            this.radioOFF.Text = "OFF";
            // 
            // radioON
            // 
            this.radioON.Checked = true;
            this.radioON.Location = new System.Drawing.Point(2, 2);
            this.radioON.Name = "radioON";
            this.radioON.Size = new System.Drawing.Size(50, 24);
            this.radioON.TabIndex = 3;
            this.radioON.TabStop = true;
            this.radioON.Text = "ON";
            // 
            // radioSnapshot
            // 
            this.radioSnapshot.Checked = true;
            this.radioSnapshot.Location = new System.Drawing.Point(12, 12);
            this.radioSnapshot.Name = "radioSnapshot";
            this.radioSnapshot.Size = new System.Drawing.Size(84, 24);
            this.radioSnapshot.TabIndex = 1;
            this.radioSnapshot.TabStop = true;
            this.radioSnapshot.Text = "Snapshot";
            this.radioSnapshot.CheckedChanged += new System.EventHandler(this.radioSnapshot_CheckedChanged);
            // 
            // radioDisrete
            // 
            this.radioDisrete.Location = new System.Drawing.Point(12, 104);
            this.radioDisrete.Name = "radioDisrete";
            this.radioDisrete.Size = new System.Drawing.Size(82, 24);
            this.radioDisrete.TabIndex = 2;
            this.radioDisrete.Text = "Discrete";
            this.radioDisrete.CheckedChanged += new System.EventHandler(this.radioDisrete_CheckedChanged);
            // 
            // panelDiscrete
            // 
            this.panelDiscrete.Controls.Add(this.radioToggle);
            this.panelDiscrete.Controls.Add(this.radioActiveLo);
            this.panelDiscrete.Controls.Add(this.radioActiveHi);
            this.panelDiscrete.Enabled = false;
            this.panelDiscrete.Location = new System.Drawing.Point(30, 130);
            this.panelDiscrete.Name = "panelDiscrete";
            this.panelDiscrete.Size = new System.Drawing.Size(86, 82);
            this.panelDiscrete.TabIndex = 3;
            // 
            // radioToggle
            // 
            this.radioToggle.Location = new System.Drawing.Point(2, 54);
            this.radioToggle.Name = "radioToggle";
            this.radioToggle.Size = new System.Drawing.Size(80, 24);
            this.radioToggle.TabIndex = 5;
            this.radioToggle.Text = "Toggle";
            // 
            // radioActiveLo
            // 
            this.radioActiveLo.Location = new System.Drawing.Point(2, 28);
            this.radioActiveLo.Name = "radioActiveLo";
            this.radioActiveLo.Size = new System.Drawing.Size(80, 24);
            this.radioActiveLo.TabIndex = 4;
            this.radioActiveLo.Text = "Active Lo.";
            // 
            // radioActiveHi
            // 
            this.radioActiveHi.Checked = true;
            this.radioActiveHi.Location = new System.Drawing.Point(2, 2);
            this.radioActiveHi.Name = "radioActiveHi";
            this.radioActiveHi.Size = new System.Drawing.Size(80, 24);
            this.radioActiveHi.TabIndex = 3;
            this.radioActiveHi.TabStop = true;
            this.radioActiveHi.Text = "Active Hi.";
            // 
            // LinkTypeSelectDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(122, 221);
            this.Controls.Add(this.panelDiscrete);
            this.Controls.Add(this.radioDisrete);
            this.Controls.Add(this.radioSnapshot);
            this.Controls.Add(this.panelSnapshot);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LinkTypeSelectDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set Mode";
            this.panelSnapshot.ResumeLayout(false);
            this.panelDiscrete.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// フォームの読み込み時に初期化処理を行う
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The base call raises Load first; the layout adjustment then runs on the sized,
            // designer-built controls.
            base.OnLoad(e);
            // コントロールの初期化を行う
            InitilizeGUICompornent();
        }

        /// <summary>
        /// コントロールの初期化を行う
        /// </summary>
        private void InitilizeGUICompornent()
        {
            switch (ViewMode)
            {
                case ViewModeType.SNAPSHOT:
                    //パラメータの設定
                    radioSnapshot.Checked = true;
                    // The hidden Discrete area is cut off the bottom. With the designer values,
                    // panelDiscrete.Bottom is 130+82=212 and panelSnapshot.Bottom is 38+56=94, so
                    // the form loses 118 pixels.
                    this.Height -= panelDiscrete.Bottom - panelSnapshot.Bottom;
                    radioDisrete.Visible = false;
                    panelDiscrete.Visible = false;
                    break;
                case ViewModeType.DISCRETE:
                    //パラメータの設定
                    radioDisrete.Checked = true;
                    // The Snapshot rows above the Discrete button are removed. With the designer
                    // values this is 104-12=92 pixels, after which the Discrete controls move up
                    // into the Snapshot slots.
                    this.Height -= radioDisrete.Top - radioSnapshot.Top;
                    radioSnapshot.Visible = false;
                    panelSnapshot.Visible = false;
                    // The hidden Snapshot controls still hold their designer positions, which
                    // serve as the targets for the move.
                    radioDisrete.Location = radioSnapshot.Location;
                    panelDiscrete.Location = panelSnapshot.Location;
                    break;
                case ViewModeType.ALL:
                    //パラメータの設定
                    radioSnapshot.Checked = true;
                    break;
                default:break;
            }
        }

        /// <summary>
        /// Snapshotのラジオボタンのチェックが変更された時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベントデータ</param>
        private void radioSnapshot_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton item = sender as RadioButton;
            // CheckedChanged fires on both checking and unchecking. Acting only on the checked
            // side lets each handler own one direction, so the panels are switched once per
            // change.
            if (null != item && item.Checked)
            {
                this.panelSnapshot.Enabled = true;
                panelDiscrete.Enabled = false;
            }
        }

        /// <summary>
        /// Disreteのラジオボタンのチェックが変更された時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベントデータ</param>
        private void radioDisrete_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton item = sender as RadioButton;
            if (null != item && item.Checked)
            {
                this.panelDiscrete.Enabled = true;
                this.panelSnapshot.Enabled = false;
            }
        }

        /// <summary>
        /// 選択したリンクタイプを取得
        /// </summary>
        /// <returns>リンクタイプ</returns>
        public LinkType GetSelectLinkType()
        {
            //チェックが入っているラジオボタンによって値を返す
            if (this.radioSnapshot.Checked)
            {
                // ON and OFF share panelSnapshot, so at most one is checked, and ON starts
                // checked.
                if (this.radioON.Checked)
                {
                    return LinkType.SNAPSHOT_ON;
                }
                else if (this.radioOFF.Checked)
                {
                    return LinkType.SNAPSHOT_OFF;
                }
            }
            if (radioDisrete.Checked)
            {
                 // Hi, Lo and Toggle share panelDiscrete, and Hi starts checked, so one of these
                 // branches normally returns.
                 if (this.radioActiveHi.Checked)
                {
                    return LinkType.DISCRETE_HI;
                }
                else if (this.radioActiveLo.Checked)
                {
                    return LinkType.DISCRETE_LO;
                }
                else if (this.radioToggle.Checked)
                {
                    return LinkType.DISCRETE_TOGGLE;
                }
            }
            // This is reached when neither top-level button is checked, or when no inner button of
            // the checked group is.
            return LinkType.UNKNOWN;
        }

        /// <summary>
        /// ウィンドウが開かれている時キーボードの入力イベントをハンドル
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="args">イベント引数</param> 
        private void OnKeyDown(object sender, KeyEventArgs args)
        {
            Keys keyEvent = args.KeyData;
            // KeyData includes modifier flags, so Shift+Escape or Ctrl+Escape does not match and
            // leaves the form open.
            if(keyEvent == Keys.Escape)
            {
                // No DialogResult is set here. When the form is shown with ShowDialog, closing it
                // this way yields DialogResult.Cancel.
                Close();
            }
        }
    }
}
