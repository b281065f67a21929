/*
 * A floating fader window for one Group: a vertical track bar, a dB text box and a mute button
 * that mirror the group's Level and Mute. User edits go through the Level and Mute properties into
 * the group. Changes made elsewhere come back through OnGroupChanged, which the public constructor
 * subscribes to and Dispose unsubscribes from. The window draws its own gradient title and body in
 * OnPaint, and recolours the base class's caption buttons to match that title. UpdateControlStatus
 * shows or hides controls and resizes the window according to the group's GroupingType.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using style.net.lib;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using System.Resources;
using Microsoft.Win32;

namespace Norvivex.Creator.Groups
{
	/// <summary>
	/// MasterFader の概要の説明です。
	/// </summary>
	public class MasterFader : AbstractFormUseEscapeKeyHandler
	{
		#region メンバ変数定義
		/// <summary>
		/// Current level in dB as last accepted by the Level setter; it starts at 0.0 until
		/// InitControls copies the group's level.
		/// </summary>
		private double level = 0.0;
		/// <summary>
		/// Local mute state; the Mute setter compares against it, so the button image only changes
		/// when this flips.
		/// </summary>
		private bool mute = false;
		private System.Windows.Forms.Button buttonMute;
		private System.Windows.Forms.TrackBar trackBarLevel;
		private System.Windows.Forms.TextBox textBoxLevel;
		private System.Windows.Forms.Label labelLebel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Group this fader mirrors; it stays null when only the private constructor runs.
		/// </summary>
		private Group group = null;


		#endregion

		#region コンストラクタ(デストラクタ)

		/// <summary>
		/// Shared setup for every fader; the public constructor chains here before a group is
		/// attached, so nothing here may touch group.
		/// </summary>
		private MasterFader() : base(null)
		{
			InitializeComponent();
			Initialize();

			// Replaces the TopMost = true set by the designer, so the fader stays above the main
			// form through Owner rather than above every window.
			TopMost = false;

			//常に親ウィンドウの側にしたい。
			Owner = AppMain.GetMainForm();

			textBoxLevel.LostFocus += new System.EventHandler(this.OnLevelLostFocus);
			textBoxLevel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnLevelKeyUp);

			{ //Button setting
				// These tab indices replace the designer's values so focus moves from text box to
				// track bar to mute button.
				textBoxLevel.TabIndex = 0;
				trackBarLevel.TabIndex = 1;
				buttonMute.TabIndex = 2;
			}
           
            //Set the color of caption and window surface disgorged for the time being.
            HeaderBackColor1 = Color.FromArgb(60, 80, 90);
            HeaderBackColor2 = Color.FromArgb(160, 190, 210);
            BodyBackColor1 = Color.FromArgb(160, 170, 190);
            BodyBackColor2 = Color.FromArgb(210, 220, 240);

            //Basically, you should not change buttons, but this time the color is changed temporarily.
            ChangeButtonImage(buttonClose1, GetControlAreaBitmap(buttonClose1), Color.FromArgb(10, 10, 10), Color.FromArgb(160, 160, 160));
            // Each caption button is recoloured in the same way as the close button, with the
            // strip of the title bar that lies behind it.
            ChangeButtonImage(buttonMinimum1, GetControlAreaBitmap(buttonMinimum1), Color.FromArgb(10, 10, 10), Color.FromArgb(160, 160, 160));
            ChangeButtonImage(buttonMaximum1, GetControlAreaBitmap(buttonMaximum1), Color.FromArgb(10, 10, 10), Color.FromArgb(160, 160, 160));
        }

        /// <summary>
        /// The title bar as OnPaint draws it (HeaderBackColor1 to HeaderBackColor2, top to bottom)
        /// under the control, in the control's size.
        /// </summary>
        private Bitmap GetControlAreaBitmap(Control control)
        {
            // Sums Left/Top up the parent chain until this form, giving the control's position in
            // form coordinates; e.g. a button at (80,10) inside a panel at (0,0) gives (80,10).
            Point at = Point.Empty;
            for (Control c = control; c != null && c != this; c = c.Parent)
                at.Offset(c.Left, c.Top);
            // Width and height are at least 1 because a Bitmap cannot have a zero size.
            Bitmap area = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height));
            // Same 40-pixel-high title rectangle that OnPaint fills, so the colours line up with
            // what is painted.
            Rectangle title = new Rectangle(0, 0, Math.Max(1, Width - 1), 40);
            using (Graphics g = Graphics.FromImage(area))
            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(title, HeaderBackColor1, HeaderBackColor2, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                // Shifting by the control's position makes the bitmap hold only the part of the
                // gradient under the control.
                g.TranslateTransform(-at.X, -at.Y);
                g.FillRectangle(brush, title);
            }
            return area;
        }

        /// <summary>
        /// Treats the control's background image as a horizontal strip of frames, each as wide as
        /// the control, and edits that bitmap in place. In every frame, pixels whose brightness
        /// lies strictly between the two border colours are replaced by the pixel at the same spot
        /// in SwapBitmap. Does nothing when there is no background image.
        /// </summary>
        public void ChangeButtonImage(Control TargetControl, Bitmap SwapBitmap, Color BorderColorMin, Color BorderColorMax)
        {
            Bitmap Backimg = (Bitmap)TargetControl.BackgroundImage;
            if (Backimg == null)
                return;
            // Frame count by integer division; e.g. a 60-pixel image on a 20-pixel button gives 3
            // frames, and any leftover columns are not touched.
            int DivideCount = Backimg.Width / TargetControl.Width;

            for (int j = 0; j < DivideCount; j++)
            {
                for (int i = 0; i < TargetControl.Height; i++)
                {
                    // k is the left edge of frame j inside the strip, so (k + x, i) in the strip
                    // maps to (x, i) in SwapBitmap.
                    int k = j * TargetControl.Width;
                    for (int x = 0; x < TargetControl.Width; x++)
                    {
                        //hit determination
                        if (Backimg.GetPixel(k + x, i).GetBrightness() > BorderColorMin.GetBrightness() && Backimg.GetPixel(k + x, i).GetBrightness() < BorderColorMax.GetBrightness())
                        {
                            Color WindowBorderColor = SwapBitmap.GetPixel(x, i);
                            Backimg.SetPixel(k + x, i, WindowBorderColor);
                        }
                    }
                }
            }



        }

        #endregion

        #region 外部用メソッド定義

        /// <summary>
        /// Attaches the group. InitControls runs first so the controls take the group's range,
        /// level and mute before the events are hooked.
        /// </summary>
        public MasterFader(Group group) : this()
		{
			this.group = group;
			InitControls();

			// The same handler takes both events; OnGroupChanged tells them apart by args.Type.
			this.group.GroupChanged += new GroupEventHandler(OnGroupChanged);
			this.group.GroupDeleted += new GroupEventHandler(OnGroupChanged);

			//ボタンの貼り付け処理
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager( typeof( Norvivex.Creator.Forms.InputForm ) );
			// The mute image comes from the InputForm resources, not from this form's own
			// resources.
			Image imgSave = (Image)( rm.GetObject( "mute.BackgroundImage" ) );
			if ( imgSave != null )
			{
				ImageList images = new ImageList();
				images.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
				// The strip is cut into four equal frames; the Mute setter only uses index 0
				// (unmuted) and 1 (muted).
				images.ImageSize = new Size( imgSave.Size.Width/4, imgSave.Size.Height );
				images.Images.AddStrip(imgSave );
				this.buttonMute.ImageList = images;
			}
			this.buttonMute.Text = "";
			this.buttonMute.ForeColor = Color.Transparent;
			this.buttonMute.BackColor = Color.Transparent;
			this.buttonMute.FlatStyle = FlatStyle.Flat;
			// The index is set again here because InitControls ran before the image list was
			// attached.
			if ( this.group.Mute == true )
			{
				this.buttonMute.ImageIndex = 1;
			}
			else
			{
				this.buttonMute.ImageIndex = 0;
			}
		}

		protected override void Dispose( bool disposing )
		{
			// A new delegate with the same target and method compares equal, so this removes the
			// handler added in the constructor.
			group.GroupChanged -= new GroupEventHandler(OnGroupChanged);
			group.GroupDeleted -= new GroupEventHandler(OnGroupChanged);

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
			this.buttonMute = new System.Windows.Forms.Button();
			this.trackBarLevel = new System.Windows.Forms.TrackBar();
			this.textBoxLevel = new System.Windows.Forms.TextBox();
			this.labelLebel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.trackBarLevel)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonMute
			// 
			this.buttonMute.BackColor = System.Drawing.Color.Silver;
			this.buttonMute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMute.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonMute.Location = new System.Drawing.Point(10, 312);
			this.buttonMute.Name = "buttonMute";
			this.buttonMute.Size = new System.Drawing.Size(90, 22);
			this.buttonMute.TabIndex = 13;
			this.buttonMute.Tag = "";
			this.buttonMute.Text = "Mute";
            this.buttonMute.Click += new System.EventHandler(this.buttonMute_Click);
			// 
			// trackBarLevel
			// 
			this.trackBarLevel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(231)), ((System.Byte)(227)), ((System.Byte)(231)));
			this.trackBarLevel.Location = new System.Drawing.Point(24, 80);
			this.trackBarLevel.Maximum = 12;
			this.trackBarLevel.Minimum = -60;
			this.trackBarLevel.Name = "trackBarLevel";
			this.trackBarLevel.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBarLevel.Size = new System.Drawing.Size(45, 216);
			this.trackBarLevel.TabIndex = 14;
			this.trackBarLevel.Tag = "";
			this.trackBarLevel.TickFrequency = 12;
			this.trackBarLevel.ValueChanged += new System.EventHandler(this.trackBarLevel_ValueChanged);
			// 
			// textBoxLevel
			// 
            this.textBoxLevel.Location = new System.Drawing.Point(24, 56);
			this.textBoxLevel.Name = "textBoxLevel";
			this.textBoxLevel.Size = new System.Drawing.Size(45, 20);
			this.textBoxLevel.TabIndex = 16;
			this.textBoxLevel.Tag = "";
			this.textBoxLevel.Text = "0.0";
			this.textBoxLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
			// labelLebel
			// 
			this.labelLebel.BackColor = System.Drawing.Color.Transparent;
			this.labelLebel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelLebel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
            this.labelLebel.Location = new System.Drawing.Point(80, 56);
			this.labelLebel.Name = "labelLebel";
			this.labelLebel.Size = new System.Drawing.Size(31, 16);
			this.labelLebel.TabIndex = 17;
			this.labelLebel.Text = "(dB)";
			this.labelLebel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
            this.label1.Location = new System.Drawing.Point(80, 120);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(31, 16);
			this.label1.TabIndex = 18;
			this.label1.Text = "0";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
            this.label2.Location = new System.Drawing.Point(80, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(31, 16);
			this.label2.TabIndex = 19;
			this.label2.Text = "+12";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
            this.label3.Location = new System.Drawing.Point(80, 280);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(31, 16);
			this.label3.TabIndex = 20;
			this.label3.Text = "-60";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MasterFader
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(114, 344);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBoxLevel);
			this.Controls.Add(this.trackBarLevel);
			this.Controls.Add(this.labelLebel);
			this.Controls.Add(this.buttonMute);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.Name = "MasterFader";
			this.ShowInTaskbar = false;
			this.Text = "MasterFader";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.trackBarLevel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region プロパティ定義

		/// <summary>
		/// Setting Level clamps the value with Tools.Limit against the group's ViewMaximum and
		/// ViewMinimum, then pushes it to the text box, the group and the track bar. Each step is
		/// guarded by an inequality check, so the ValueChanged event that the track bar raises
		/// re-enters here without looping.
		/// </summary>
		public double Level
		{
			get
			{
				return level;
			}
			set
			{
				if ( this.level != value )
				{
					// The clamp is skipped when the value equals the stored level, since that
					// level is already within range.
					level = Tools.Limit( value, this.group.ViewMaximum, this.group.ViewMinimum );
				}
				if ( textBoxLevel.Text != level.ToString( "0.0" ) )
				{
					textBoxLevel.Text = level.ToString( "0.0" );
				}
				if ( this.group.Level != level )
				{
					this.group.Level = level;
				}
				// Track bar positions are whole steps; e.g. StepSize 0.5 gives scale 2, so -3.5 dB
				// becomes position -7. The cast truncates, so 1.3 dB becomes position 2, which
				// maps back to 1.0.
				if ( trackBarLevel.Value != (int)(level*TrackBarScale) )
				{
					trackBarLevel.Value = (int)(level*TrackBarScale);
				}
			}
		}

		public bool Mute
		{
			get
			{
				return mute;
			}
			set
			{
				if ( this.mute != value )
				{
					this.mute = value;
					if ( value == true )
					{
						buttonMute.ImageIndex = 1;
					}
					else
					{
						buttonMute.ImageIndex = 0;
					}

					// The group is only written when it differs, so a change that came from the
					// group is not sent back to it.
					if ( this.group.Mute != value )
					{
						this.group.Mute = value;
					}
				}
			}
		}

		/// <summary>
		/// Track bar units per dB; e.g. a StepSize of 0.5 gives 2 positions per dB.
		/// </summary>
		private double TrackBarScale
		{
			get
			{
				return 1.0 / this.group.StepSize;
			}
		}
		
		#endregion

		#region 内部メソッド定義

		/// <summary>
		/// Called once from the public constructor after group is set.
		/// </summary>
		private void InitControls()
		{
			// Range in step units; e.g. a view range of -60 to +12 dB with a StepSize of 0.5 gives
			// -120 to 24.
			trackBarLevel.Maximum = (int)(this.group.ViewMaximum*TrackBarScale);
			trackBarLevel.Minimum = (int)(this.group.ViewMinimum*TrackBarScale);
			trackBarLevel.TickFrequency = 12;
			this.Text = this.group.Name;

			Level = this.group.Level;
			// Because mute starts false, this only reaches the button and the group when the group
			// is muted.
			Mute = this.group.Mute;//ボタンイメージも変更するぞヤルぅ！

			UpdateControlStatus();
		}

		/// <summary>
		/// Lays out the window for the grouping type: Mute shows only the button, Fader only the
		/// level controls, and Both shows all of them. Any other type leaves the layout as it is.
		/// </summary>
		private void UpdateControlStatus()
		{
			switch ( this.group.GroupingType )
			{
				case Group.GROUPING_TYPE.Mute:
                    trackBarLevel.Visible = false;
                    textBoxLevel.Visible = false;
                    labelLebel.Visible = false;
                    buttonMute.Visible = true;
                    label1.Visible = false;
                    label2.Visible = false;
                    label3.Visible = false;
                    // The button moves up to the text box row; with the designer positions, top 56
                    // and height 22 give a window height of 88.
                    buttonMute.Location = new System.Drawing.Point(10, textBoxLevel.Top);
					Size = new System.Drawing.Size( 120, buttonMute.Bottom + 10 );
					break;
				case Group.GROUPING_TYPE.Fader:
                    trackBarLevel.Visible = true;
                    textBoxLevel.Visible = true;
                    labelLebel.Visible = true;
                    buttonMute.Visible = false;
                    label1.Visible = true;
                    label2.Visible = true;
                    label3.Visible = true;

                    // With the designer layout the track bar ends at 296, so the window is 306
                    // high.
                    Size = new System.Drawing.Size(120, trackBarLevel.Bottom + 10);
					break;
				case Group.GROUPING_TYPE.Both:
                    trackBarLevel.Visible = true;
                    textBoxLevel.Visible = true;
                    labelLebel.Visible = true;
                    buttonMute.Visible = true;
                    label1.Visible = true;
                    label2.Visible = true;
                    label3.Visible = true;
                    // The button sits 10 pixels below the track bar (306), ending at 328, so the
                    // window is 338 high.
                    buttonMute.Location = new System.Drawing.Point(10, trackBarLevel.Bottom + 10);
                    Size = new System.Drawing.Size(120, buttonMute.Bottom + 10);
					break;

			}
        }

		/// <summary>
		/// トラックバー制御
		/// </summary>
		private void trackBarLevel_ValueChanged(object sender, System.EventArgs e)
		{
			// Converts step units back to dB; e.g. position -7 with scale 2 gives -3.5.
			double tmp = trackBarLevel.Value/TrackBarScale;
			Level = tmp;
		}

		private void buttonMute_Click(object sender, System.EventArgs e)
		{
			Mute = !Mute;
		}

		#region 表示に利用するメソッド

		/// <summary>
		/// 描画での背景描画処理
		/// 背景の描画はOnPaintで行うためへッダの作成などで
		/// 自動で背景塗りつぶしが発生しないように調整する。
		/// </summary>
		/// <param name="pevent"></param>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{//OnPaintで作成すると、ちらつきが気になるので、別物化
			//nothing
		}
		/// <summary>
		/// ビューから呼び出されるメソッド
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The header shows the group index on the first line and the group name (the form's
			// Text) under it.
			String strGroup = "Group " + group.Index;
			String strText = this.Text;
			Font font1 = new Font("Arial", 11.0f, FontStyle.Bold);


            // When minimised, the whole client area becomes a diagonal gradient bar with only the
            // name; the name turns yellow while the window has focus.
            if (IsMinimum)
			{//1:最小化情報コントロールが消えている場合
				Rectangle rect = ClientRectangle;
				// Moves the rectangle to (0,0) so the gradient starts at the top-left corner.
				rect.Offset(-rect.X, -rect.Y);

                System.Drawing.Drawing2D.LinearGradientBrush linearback;
                linearback = new System.Drawing.Drawing2D.LinearGradientBrush(rect, HeaderBackColor1, HeaderBackColor2, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);

                // Fill the rectangle.
                e.Graphics.FillRectangle(linearback, rect);
                if (ContainsFocus)
                {
                    e.Graphics.DrawString(strText, this.Font, Brushes.Yellow, 4, 9);

                }
                else
                {
                    e.Graphics.DrawString(strText, this.Font, Brushes.White, 4, 9);

                }
                PaintFrameLines(e);

            }//1:
			else
			{

				//ウィンドウの描画　規定では 160 , 170 , 190 , 210 , 220 , 240に設定する
				Rectangle rect1 = new Rectangle(0,panelHeader.Height, Width - 1, Height - 42);
                System.Drawing.Drawing2D.LinearGradientBrush linearback;
                linearback = new System.Drawing.Drawing2D.LinearGradientBrush(rect1, BodyBackColor1, BodyBackColor2, System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);

                // Fill the rectangle.
                e.Graphics.FillRectangle(linearback, rect1);

                Pen pen1 = new Pen(new SolidBrush(Color.DarkGray ), 1);
                Pen pen2 = new Pen(new SolidBrush(Color.FromArgb(99, 99, 99)), 1);

				e.Graphics.DrawRectangle(pen2, 0, 0, Width - 1, Height - 1);
				{//タイトルバー
					SolidBrush sb1 = new SolidBrush(Color.FromArgb(0, 0, 0));
					// A black 42-pixel strip under the 40-pixel title gradient leaves a 2-pixel
					// dark line beneath the title.
					e.Graphics.FillRectangle(sb1,0,0, Width - 1, 42 );

					Rectangle rect = new Rectangle(0, 0, Width - 1, 40);
                    linearback = new System.Drawing.Drawing2D.LinearGradientBrush(rect, HeaderBackColor1, HeaderBackColor2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    // Fill the rectangle.
                    e.Graphics.FillRectangle(linearback, rect);
				}

				
				e.Graphics.DrawString(strGroup,font1,Brushes.White,5,5);
				e.Graphics.DrawString(strText,this.Font, Brushes.White,5,5+22);


                PaintFrameLines(e);

			}//1:else
		}//エンドメソッド OnPaint

		#endregion

		#endregion

		#region コードウィンドウで触るイベント

		private void OnLevelLostFocus(object sender, EventArgs args)
		{
			if(sender is TextBox)
			{
				this.SetLevelControlValue();
			}
		}

		private void OnLevelKeyUp(object sender, KeyEventArgs args)
		{
			if(sender is TextBox && args.KeyData == Keys.Enter)
			{
				this.SetLevelControlValue();
			}
		}

		/// <summary>
		/// Commits the text box value straight to group.Level, not through the Level property. If
		/// the text does not parse as a double, the text box is reset to the group's current level
		/// and that level is written back unchanged.
		/// </summary>
		private void SetLevelControlValue()
		{
			double dLevel = group.Level;
			try
			{
				dLevel = Double.Parse(this.textBoxLevel.Text);
			}
			catch(Exception)
			{
                textBoxLevel.Text = dLevel.ToString("0.0");
			}

			group.Level = dLevel;
		}

		/// <summary>
		/// マスタフェーダ接続してるグループが変更された際のイベントを受け取り、オブジェクトに設定されてる値も変更するメソッド
		/// </summary>
		/// <param name="group">呼び出し元：グループオブジェクト</param>
		/// <param name="args">引数：変更した条件</param>
		public void OnGroupChanged(Group group, GroupEventArgs args)
		{
			// Dispatches on the event type; GROUP_CHANGED re-runs the layout because the grouping
			// type may have changed.
			if(args.Type == GroupEventType.GROUP_CHANGED)
			{
				this.UpdateControlStatus();
			}
			else if(args.Type == GroupEventType.GROUP_DELETED)
			{
				// A deleted group closes the window, and Dispose then unhooks the events.
				this.Close();
			}
			else if(args.Type == GroupEventType.GROUP_LEVEL_CHANGED)
			{
				// Only copies a level that differs, which avoids a round trip through the setter
				// back into the group.
				if(this.Level != this.group.Level)
				{
					this.Level = this.group.Level;
				}
			}
			else if(args.Type == GroupEventType.GROUP_MUTE_CHANGED)
			{
				if(this.Mute != this.group.Mute)
				{
					this.Mute = this.group.Mute;
				}
			}
			else if(args.Type == GroupEventType.GROUP_RENAMED)
			{
				if(this.Text != this.group.Name)
				{
					this.Text = this.group.Name;
					// The name is painted by OnPaint, so the window must be redrawn to show it.
					Invalidate();
				}
			}
		}
		#endregion
	}
}
