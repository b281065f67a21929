namespace style.net.lib
{
    partial class DIPSwitch
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.Windows.Forms.ToolTip DipSwitchTooltip;
        private System.ComponentModel.IContainer components = null;
        private OrientedLabel orientedLabelOn;
        private ToggleButton toggleButton;
        private OrientedLabel orientedLabelOff;
    
        //----------------------------------------------------------------------. 
        public enum ToggleState{
            On, Off
        }
        private ToggleState state = ToggleState.Off;
        [System.ComponentModel.Category("Custom Setting")]
        public ToggleState State{
            set{
                state = value;
                toggleButton.Checked = (State==ToggleState.On);
                this.Invalidate();
            }get{
                return state;
            }
        }
    
        // IsSwitchedは、スイッチのON/OFF状態によらず固定かどうかを切り替えるために、利用する。
        private bool isSwitched = true;
        [System.ComponentModel.Category("Custom Setting")]
        public bool IsSwitched{
            set{
                isSwitched = value;
                toggleButton.ToggleVisible = isSwitched;
                this.Invalidate();
            }get{
                return isSwitched;
            }
        }

        //----------------------------------------------------------------------. 
        // オフ状態の時に表示する文字を番号で記載しておく。 
        private string offLabel = "";
        [System.ComponentModel.Category("Custom Setting")]
        public string OffLabel{
            set{
                offLabel = value;
                orientedLabelOff.Text   = offLabel;
                SwitchEnabled = switchEnabled;
                this.Invalidate();
            }get{
                return offLabel;
            }
        }


        // オン状態の時に表示する文字を番号で記載しておく。 
        private string onLabel = "";
        [System.ComponentModel.Category("Custom Setting")]
        public string OnLabel{
            set{
                onLabel = value;
                orientedLabelOn.Text    = onLabel;
                SwitchEnabled = switchEnabled;
                this.Invalidate();
            }get{
                return onLabel;
            }
        }
        
        private bool switchEnabled = true;
        [System.ComponentModel.Category("Custom Setting")]
        public bool SwitchEnabled{
            set{
                switchEnabled = value;
                // 色をそれぞれ、中核の各要素に対して指令する。
                orientedLabelOff.ForeColor = (switchEnabled)? System.Drawing.SystemColors.ControlText:System.Drawing.SystemColors.GrayText;
                orientedLabelOn.ForeColor =  (switchEnabled)? System.Drawing.SystemColors.ControlText:System.Drawing.SystemColors.GrayText;
                toggleButton.OnToggleColor = (switchEnabled)? System.Drawing.Color.Black:System.Drawing.SystemColors.ButtonShadow;
                this.Invalidate();
            }get{
                return switchEnabled;
            }
        }
        
        //----------------------------------------------------------------------.
        // DIPSwitchに表示されるフォントサイズ
        private float fontSize = 8f;
        [System.ComponentModel.Category("Custom Setting")]
        public float FontSize{
            set{
                fontSize = value;
                orientedLabelOff.Font = new System.Drawing.Font(this.Font.FontFamily, fontSize);
                orientedLabelOn.Font = new System.Drawing.Font(this.Font.FontFamily, fontSize);
            }get{
                return fontSize;
            }
        }
        //----------------------------------------------------------------------.
        // ToolTipの表示文字列
        private string toolTipText = "";
        [System.ComponentModel.Category("Custom Setting")]
        public string ToolTipText{
            set{
                toolTipText = value is null ? value: System.Text.RegularExpressions.Regex.Unescape(value);
                this.Invalidate();
            }get{
                return toolTipText;
            }
        }
        //----------------------------------------------------------------------.
        private int toolTipDisplayTime = -1; // 負の場合は、永遠に現地点に表示
        [System.ComponentModel.Category("Custom Setting")]
        [System.ComponentModel.Description("tooltip displaytime (ms) if value is less than 0, show untill MouseLeave")]
        public int ToolTipDisplayTime
        {
            set
            {
                toolTipDisplayTime = value;
                this.Invalidate();
            }
            get
            {
                return toolTipDisplayTime;
            }
        }

        //----------------------------------------------------------------------.
        // ToolTipの初期設定
        private void OnDipSwitchTooltipMouseEnter (object sender, System.EventArgs args){
            // 初期化する
            DipSwitchTooltip.Hide(this);
            
            // ToolTipの表示位置
            var padding = 20;
            var location = new System.Drawing.Point(toggleButton.Location.X + padding, toggleButton.Location.Y + padding);

            // トグルの開いている点に表示する。
            if (ToolTipDisplayTime < 0) { 
                DipSwitchTooltip.Show(ToolTipText, this, location);
            }else { 
                DipSwitchTooltip.Show(ToolTipText, 
                                    this, 
                                    location, 
                                    duration:ToolTipDisplayTime);
            }
        }
        private void OnDipSwitchTooltipMouseLeave(object sender, System.EventArgs args){
            DipSwitchTooltip.Hide(this);
        }

        //----------------------------------------------------------------------.
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.orientedLabelOn = new style.net.lib.OrientedLabel();
            this.toggleButton = new style.net.lib.ToggleButton();
            this.orientedLabelOff = new style.net.lib.OrientedLabel();
            this.SuspendLayout();
            // 
            // orientedLabelOn
            // 
            this.orientedLabelOn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orientedLabelOn.Font = new System.Drawing.Font("Arial", 8F);
            this.orientedLabelOn.Location = new System.Drawing.Point(0, 82);
            this.orientedLabelOn.Name = "orientedLabelOn";
            this.orientedLabelOn.RotationAlign = style.net.lib.Align.Bottom;
            this.orientedLabelOn.RotationAngle = 270D;
            this.orientedLabelOn.Size = new System.Drawing.Size(15, 0);
            this.orientedLabelOn.TabIndex = 0;
            this.orientedLabelOn.Text = null;
            // 
            // toggleButton
            // 
            this.toggleButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.toggleButton.AutoCheck = false;
            this.toggleButton.Location = new System.Drawing.Point(0, 83);
            this.toggleButton.MinimumSize = new System.Drawing.Size(15, 30);
            this.toggleButton.Name = "toggleButton";
            this.toggleButton.OnBackColor = System.Drawing.SystemColors.Window;
            this.toggleButton.OnToggleColor = System.Drawing.Color.Black;
            this.toggleButton.Padding = new System.Windows.Forms.Padding(1);
            this.toggleButton.Size = new System.Drawing.Size(15, 30);
            this.toggleButton.TabIndex = 1;
            this.toggleButton.TabStop = false;
            this.toggleButton.Text = "toggleButton1";
            this.toggleButton.ToggleVisible = true;
            this.toggleButton.UseVisualStyleBackColor = true;
            // 
            // orientedLabelOff
            // 
            this.orientedLabelOff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.orientedLabelOff.Font = new System.Drawing.Font("Arial", 8F);
            this.orientedLabelOff.Location = new System.Drawing.Point(0, 114);
            this.orientedLabelOff.Name = "orientedLabelOff";
            this.orientedLabelOff.RotationAlign = style.net.lib.Align.Top;
            this.orientedLabelOff.RotationAngle = 270D;
            this.orientedLabelOff.Size = new System.Drawing.Size(15, 0);
            this.orientedLabelOff.TabIndex = 2;
            this.orientedLabelOff.Text = null;
            // 
            // DIPSwitch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.orientedLabelOff);
            this.Controls.Add(this.toggleButton);
            this.Controls.Add(this.orientedLabelOn);
            this.Font = new System.Drawing.Font("Arial", 8F);
            this.Name = "DIPSwitch";
            this.Size = new System.Drawing.Size(15, 201);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
