/*
 * Draws a label's text rotated by RotationAngle degrees and centered in its client area, and
 * resizes itself on every Text assignment so its height equals the measured text length, which
 * suits vertical text. Text assignment unescapes the string, measures it with the current Font,
 * then moves or trims the label by RotationAlign; the foreground color follows Enabled, on
 * EnabledChanged and after each non-null Text assignment.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace style.net.lib {
    // Align
    public enum Align { 
        /// <summary>
        /// In the Text setter, Bottom shifts the label down by the height it loses so its lower
        /// edge stays put; Top leaves Location alone and trims two more pixels.
        /// </summary>
        Bottom,
        Top,
    };

    // OrientedLabelを実現し、文字をラベル上左右に記載する。
    public  class OrientedLabel : System.Windows.Forms.Label
    {
        // 角度
        private double rotationAngle = 270;
        [Description("Rotation Angle"), 
        Category("Appearance"),]
        public double RotationAngle {
            get {
                return rotationAngle;
            }
            set {
                this.rotationAngle = value;
                this.Invalidate();
            }
        }
        // Alignをボトムに設定
        private Align rotationAlign = Align.Bottom;
        [Description("Rotation Align"), 
        Category("Appearance"),]
        public Align RotationAlign {
            get {
                return rotationAlign ;
            }
            set {
                this.rotationAlign  = value;
                this.Invalidate();
            }
        }
        // Textプロパティを作り、片側表示を記載する。
        private string text;
        [Description("Display Text"), 
        Category("Appearance"),]
        public override string Text{get{return text ?? "";} 
                // The value is stored before measuring because the Text getter returns the field
                // (null as "", as Control.Text never returns null: creating the window reads it);
                // escapes such as \n in designer strings become real characters.
                set {   try { text = value is null ? value: System.Text.RegularExpressions.Regex.Unescape(value); } catch (ArgumentException) { text = value; }
                        using (System.Drawing.Graphics g = this.CreateGraphics()) {
                            // 縦横比と位置を調整する。
                            System.Drawing.SizeF textSize = g.MeasureString(Text, this.Font);
                            // Slack between the old height and the text length, taken before
                            // Height changes; e.g. height 30 and text width 20 give 9, so a Bottom
                            // label moves down 9 while shrinking to 20, leaving its bottom edge
                            // one pixel higher.
                            var adjHeight =  (this.Size.Height - textSize.Width - 1);
                            this.Height = (int)Math.Ceiling(textSize.Width);
                            if (rotationAlign == Align.Bottom) {
                                this.Location = new System.Drawing.Point(this.Location.X,this.Location.Y + (int)Math.Ceiling(adjHeight));
                            }else if (rotationAlign == Align.Top){
                                // Runs after Height was already set to the text length, so with
                                // text width 20 the label ends up 18 pixels tall.
                                this.Size = new Size(this.Size.Width, this.Size.Height - 2);
                            }
                        }

                        // 空文字列の場合は、前景色を変更しない。
                        // そうしないと色が落ちてしまう。
                        if (text != null) {
                            UpdateForeColor();
                        }

                        this.Invalidate();
                    }}
        // Transformation
        protected override void OnPaint(PaintEventArgs e){    
            Graphics g = e.Graphics;
            StringFormat drawFormat = new StringFormat
            {
                Alignment = StringAlignment.Center, 
                Trimming  = StringTrimming.None
            };
            Brush brush = new System.Drawing.SolidBrush(this.ForeColor);

            // 描いた文字の大きさ  
            float strWidth     = g.MeasureString(text, this.Font).Width;
            // With the default 270 degrees, sin is -1 and cos is 0, so the origin becomes ((Width
            // - height)/2, (Height + width)/2); the rotated text then runs upward from there,
            // centering its box in the client area.
            float strHeight    = g.MeasureString(text, this.Font).Height;
            
            //軸の傾きを角度で表している。   
            double sita = rotationAngle / 180 * Math.PI;
            //回転+描画位置を微調整  
            g.TranslateTransform(((this.ClientRectangle.Width + (float)(strHeight * Math.Sin(sita))) - (float)(strWidth * Math.Cos(sita))) / 2,
                                 ((this.ClientRectangle.Height - (float)(strHeight * Math.Cos(sita))) - (float)(strWidth * Math.Sin(sita))) / 2);
            //文字の回転角度  
            g.RotateTransform((float)rotationAngle);   
            //文字表示  
            g.DrawString(text, this.Font, brush , 0, 0);  
            //回転・座標移動の設定をリセット  
            g.ResetTransform();    
        }

        // enabled を設定する際に、ForeColor（色）も書き換える。
        private void OrientedLabel_EnabledChanged(object sender, EventArgs e){
            UpdateForeColor();
        }
        /// <summary>
        /// Overwrites any ForeColor a parent set, so a parent that colors the label must reapply
        /// its color after assigning Text, as DIPSwitch's label setters do by re-running
        /// SwitchEnabled.
        /// </summary>
        private void UpdateForeColor(){
            this.ForeColor = (this.Enabled)? System.Drawing.SystemColors.ControlText:System.Drawing.SystemColors.GrayText;
        }

        //  Constructor
        public OrientedLabel(){
            // 余計なスペースが入らないタイプにしておく。
            this.AutoSize = false;
            this.Font = new System.Drawing.Font("Arial", 8F);
            // AutoSize is off, so the base Label does not resize over this size or over the Text
            // setter's own sizing.
            this.Size = new System.Drawing.Size(105, 12);

            // 動的にフォアグラウンドのステータスを書き換える。
            this.EnabledChanged += new System.EventHandler(OrientedLabel_EnabledChanged);
        }
    }
}
