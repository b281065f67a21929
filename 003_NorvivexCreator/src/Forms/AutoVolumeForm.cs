/*
 * Edits an auto-volume node. The tracking choice and its noise margin go to the node's "Tracking"
 * and "Level" entries, and a vertical bar and a disabled slider on a -60 to 0 dB scale show the
 * node's minLevel and maxLevel limits. The constructor reads the node first, sets the combo boxes,
 * then sizes the limit bar and places the slider. After that, every combo change is written
 * straight back through OnUnitChange. Hidden test boxes let the limits and slider position be
 * typed in and pass through the same range checks; they appear when the debug flag is set or the
 * form is double-clicked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Norvivex.Creator.Forms
{
	public class AutoVolumeForm : AbstractFormUseEscapeKeyHandler
	{
		/// <summary>
		/// The order matches the pgType items (0 More Than, 1 Equal To, 2 Less Than), because
		/// SelectedIndex is cast straight to this enum.
		/// </summary>
		public enum pgKind
		{
			MORE_THAN = 0,
			EQUAL_TO,
			LESS_THAN
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;

		/// <summary>
		/// The limits are in dB within -60..0. SetlimitBar only stores a pair that passes its
		/// checks, but these properties accept any value.
		/// </summary>
		private int lower = -60;
		private int upper = 0;
		public int LowerLimit
		{
			set { lower = value; }
			get { return lower; }
		}
		public int UpperLimit
		{
			set { upper = value; }
			get { return upper; }
		}

		private System.Windows.Forms.TrackBar volSlider;
		private System.Windows.Forms.Panel limitBar;
		/// <summary>
		/// Pixels per dB on the limit bar, set once in the constructor.
		/// </summary>
		private double limitBarStep;

		private System.Windows.Forms.ComboBox NoiseValue;
		private System.Windows.Forms.ComboBox pgType;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;

		/// <summary>
		/// Shows the test group boxes when set
		/// </summary>
		private bool debug = false;	// default: false

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TextBox testUpperLimit;
		private System.Windows.Forms.TextBox testLowerLimit;
		private System.Windows.Forms.TextBox testSliderCtrl;

		public AutoVolumeForm(Norvivex.Creator.Nodes.AutoVolume auto) : base(auto)
      {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitializeGUI();
			// The controls lie on the form itself, below the header: in front of the body panel.
			foreach (Control control in new Control[] { groupBox1, label1, label2, limitBar, volSlider, groupBox2, groupBox3, groupBox4 })
			{
				control.BringToFront();
			}

			// The block's tracking is shown: "0" equal to the noise, "-n" n dB less, "n" n dB more.
			// Each selection writes the tracking back (OnUnitChange), so it is read first.
			string tracking = node["Tracking"] as string ?? "0";
			// For example, "-3" selects Less Than, "6" selects More Than and "0" selects Equal To;
			// setting the index already fires OnUnitChange.
			pgType.SelectedIndex = tracking == "0" ? (int)pgKind.EQUAL_TO : tracking.StartsWith("-") ? (int)pgKind.LESS_THAN : (int)pgKind.MORE_THAN;
			// This is called by hand to fill the noise list for the chosen kind. Its SelectedIndex
			// = 0 writes "1" or "-1" to the node, which the next line replaces with the stored
			// magnitude, so "3" under Less Than gives "-3".
			pgType_SelectedIndexChanged(pgType, EventArgs.Empty);
			NoiseValue.SelectedItem = tracking.TrimStart('-');

			// The handler is attached only after the initial selection, so from here on user
			// choices rebuild the noise list as well.
			this.pgType.SelectionChangeCommitted
					+= new System.EventHandler(this.pgType_SelectedIndexChanged);

			// The designer height 198 over 60 dB gives 3.3. It must be read before SetlimitBar
			// resizes the bar.
			limitBarStep = limitBar.Size.Height / (double)(0 - (-60));

			// These are assigned before SetlimitBar, so a pair it rejects still stays in the
			// properties while the bar keeps its designer size.
			LowerLimit = (int)node["minLevel"];
			UpperLimit = (int)node["maxLevel"];
			SetlimitBar(LowerLimit, UpperLimit);
			testLowerLimit.Text = LowerLimit.ToString();
			testUpperLimit.Text = UpperLimit.ToString();

			// This asks for the bottom of the scale, which SetSliderBar clamps to LowerLimit; with
			// a lower limit of -40 the slider shows 10 and the test box shows -40.
			SetSliderBar(-60);

			Initialize();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.volSlider = new System.Windows.Forms.TrackBar();
			this.limitBar = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.NoiseValue = new System.Windows.Forms.ComboBox();
			this.pgType = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.testLowerLimit = new System.Windows.Forms.TextBox();
			this.testUpperLimit = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.testSliderCtrl = new System.Windows.Forms.TextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.volSlider)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// volSlider
			// 
			this.volSlider.BackColor = System.Drawing.SystemColors.Control;
			this.volSlider.Enabled = false;
			this.volSlider.LargeChange = 1;
			this.volSlider.Location = new System.Drawing.Point(32, 48);
			this.volSlider.Maximum = 30;
			this.volSlider.Name = "volSlider";
			this.volSlider.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.volSlider.Size = new System.Drawing.Size(45, 224);
			this.volSlider.TabIndex = 0;
			this.volSlider.TabStop = false;
			// 
			// limitBar
			// 
			this.limitBar.BackColor = System.Drawing.SystemColors.Highlight;
			this.limitBar.Location = new System.Drawing.Point(13, 61);
			this.limitBar.Name = "limitBar";
			this.limitBar.Size = new System.Drawing.Size(10, 198);
			this.limitBar.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.label1.Location = new System.Drawing.Point(77, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 14);
			this.label1.TabIndex = 2;
			this.label1.Text = "0dB";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.label2.Location = new System.Drawing.Point(77, 253);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 14);
			this.label2.TabIndex = 3;
			this.label2.Text = "-60dB";
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.NoiseValue);
			this.groupBox1.Controls.Add(this.pgType);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.groupBox1.Location = new System.Drawing.Point(122, 181);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(200, 86);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Auto Volume Tracking";
			// 
			// NoiseValue
			// 
			this.NoiseValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.NoiseValue.Enabled = false;
			this.NoiseValue.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NoiseValue.Location = new System.Drawing.Point(90, 58);
			this.NoiseValue.Name = "NoiseValue";
			this.NoiseValue.Size = new System.Drawing.Size(56, 21);
			this.NoiseValue.TabIndex = 5;
			this.NoiseValue.Tag = "Noise";
			this.NoiseValue.SelectedIndexChanged += new System.EventHandler(this.OnUnitChange);
			// 
			// pgType
			// 
			this.pgType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.pgType.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pgType.Items.AddRange(new object[] {
            "More Than",
            "Equal To",
            "Less Than"});
			this.pgType.Location = new System.Drawing.Point(90, 27);
			this.pgType.Name = "pgType";
			this.pgType.Size = new System.Drawing.Size(84, 21);
			this.pgType.TabIndex = 4;
			this.pgType.Tag = "Program";
			this.pgType.SelectedIndexChanged += new System.EventHandler(this.OnUnitChange);
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Location = new System.Drawing.Point(149, 62);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(24, 15);
			this.label5.TabIndex = 2;
			this.label5.Text = "dB";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Location = new System.Drawing.Point(14, 62);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(70, 15);
			this.label4.TabIndex = 1;
			this.label4.Text = "Noise by";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(14, 29);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(70, 14);
			this.label3.TabIndex = 0;
			this.label3.Text = "Program is";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.testLowerLimit);
			this.groupBox2.Controls.Add(this.testUpperLimit);
			this.groupBox2.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.groupBox2.Location = new System.Drawing.Point(139, 70);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(74, 82);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "limitCtrl";
			this.groupBox2.Visible = false;
			// 
			// testLowerLimit
			// 
			this.testLowerLimit.Location = new System.Drawing.Point(17, 51);
			this.testLowerLimit.Name = "testLowerLimit";
			this.testLowerLimit.Size = new System.Drawing.Size(40, 19);
			this.testLowerLimit.TabIndex = 12;
			this.testLowerLimit.Text = "-60";
			this.testLowerLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.testLowerLimit.Leave += new System.EventHandler(this.OnLimitChange);
			// 
			// testUpperLimit
			// 
			this.testUpperLimit.Location = new System.Drawing.Point(17, 25);
			this.testUpperLimit.Name = "testUpperLimit";
			this.testUpperLimit.Size = new System.Drawing.Size(40, 19);
			this.testUpperLimit.TabIndex = 11;
			this.testUpperLimit.Text = "0";
			this.testUpperLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.testUpperLimit.Leave += new System.EventHandler(this.OnLimitChange);
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.Transparent;
			this.groupBox3.Controls.Add(this.testSliderCtrl);
			this.groupBox3.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.groupBox3.Location = new System.Drawing.Point(227, 70);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(75, 82);
			this.groupBox3.TabIndex = 9;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "SliderCtrl";
			this.groupBox3.Visible = false;
			// 
			// testSliderCtrl
			// 
			this.testSliderCtrl.Location = new System.Drawing.Point(17, 38);
			this.testSliderCtrl.Name = "testSliderCtrl";
			this.testSliderCtrl.Size = new System.Drawing.Size(40, 19);
			this.testSliderCtrl.TabIndex = 12;
			this.testSliderCtrl.Text = "-60";
			this.testSliderCtrl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.testSliderCtrl.Leave += new System.EventHandler(this.OnSliderChange);
			// 
			// groupBox4
			// 
			this.groupBox4.BackColor = System.Drawing.Color.Transparent;
			this.groupBox4.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.groupBox4.Location = new System.Drawing.Point(127, 50);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(188, 112);
			this.groupBox4.TabIndex = 10;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Test";
			this.groupBox4.Visible = false;
			// 
			// AutoVolumeForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.SystemColors.ControlDark;
			this.ClientSize = new System.Drawing.Size(333, 281);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.limitBar);
			this.Controls.Add(this.volSlider);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox4);
			this.Name = "AutoVolumeForm";
			this.DoubleClick += new System.EventHandler(this.AutoVolumeForm_DblClick);
			((System.ComponentModel.ISupportInitialize)(this.volSlider)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handle Method
		/// <summary>
		/// Rebuilds the noise choices for the selected kind. Both list-changing branches select
		/// index 0, which through OnUnitChange writes "1" or "-1". Equal To only disables the list
		/// and keeps its old items.
		/// </summary>
		private void pgType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int selkind = pgType.SelectedIndex;
			switch ((pgKind)selkind)
			{
				case pgKind.MORE_THAN:
					NoiseValue.Items.Clear();
					NoiseValue.Items.AddRange(new string[] { "1", "3" });
					NoiseValue.SelectedIndex = 0;
					NoiseValue.Enabled = true;
					break;
				case pgKind.EQUAL_TO:
					NoiseValue.Enabled = false;
					break;
				case pgKind.LESS_THAN:
					NoiseValue.Items.Clear();
					NoiseValue.Items.AddRange(new string[] { "1", "3", "6" });
					NoiseValue.SelectedIndex = 0;
					NoiseValue.Enabled = true;
					break;
				default:
					break;
			}
		}
		#endregion

		#region IDE Function
		/// <summary>
		/// With debug false the test boxes stay hidden until the form is double-clicked.
		/// </summary>
		private void InitializeGUI()
		{
			if (debug)
			{
				groupBox2.Visible = true;
				groupBox3.Visible = true;
				groupBox4.Visible = true;
			}
		}

		/// <summary>
		/// Provides that sets and updates a label according to the options selected in each combobox
		/// </summary>
		private void OnUnitChange(object sender, System.EventArgs e)
		{
			// This runs for both combo boxes. Level is always "0.0", and Track becomes "3" for
			// More Than 3, "0" for Equal To, and "-6" for Less Than 6.
			string Level = "0.0";
			string Track = "";

			switch ((pgKind)pgType.SelectedIndex)
			{
				case pgKind.MORE_THAN:
					Track = (string)NoiseValue.SelectedItem;
					break;
				case pgKind.EQUAL_TO:
					Track = "0";
					break;
				case pgKind.LESS_THAN:
					Track = "-" + (string)NoiseValue.SelectedItem;
					break;
			}

			node["Level"] = Level;
			node["Tracking"] = Track;
		}

		/// <summary>
		/// Applies the limits typed into the test text boxes
		/// </summary>
		private void OnLimitChange(object sender, System.EventArgs e)
		{
			// Empty boxes fall back to the full range, 0 and -60, before parsing.
			if (testUpperLimit.Text.Length == 0)
			{
				testUpperLimit.Text = "0";
			}

			if (testLowerLimit.Text.Length == 0)
			{
				testLowerLimit.Text = "-60";
			}

			SetlimitBar(int.Parse(testLowerLimit.Text), int.Parse(testUpperLimit.Text));
		}

		private void SetlimitBar(int lowerLimit, int upperLimit)
		{
			// Each rejected case rewrites only the test boxes and returns, leaving the stored
			// limits and the bar unchanged; the accepted range is -60 to 0 inclusive.
			if (upperLimit < lowerLimit)
			{
				testUpperLimit.Text = "0";
				testLowerLimit.Text = "-60";
				return;
			}
			if ((lowerLimit > 0) || (lowerLimit < -60))
			{
				testLowerLimit.Text = "-60";
				return;
			}
			if ((upperLimit > 0) || (upperLimit < -60))
			{
				testUpperLimit.Text = "0";
				return;
			}

			LowerLimit = lowerLimit;
			UpperLimit = upperLimit;

			// The offset below the designer top of 61 grows with the magnitude: upper -10 puts the
			// top about 33 pixels down and lower -40 the bottom about 132 down, giving a bar about
			// 99 high; the casts truncate.
			int y = 61 + (int)(Math.Abs(upperLimit) * limitBarStep);
			int y2 = 61 + (int)(Math.Abs(lowerLimit) * limitBarStep);
			int limitBarHeight = y2 - y;
			limitBar.Location = new System.Drawing.Point(16, y);
			limitBar.Size = new System.Drawing.Size(10, limitBarHeight);
		}

		/// <summary>
		/// Applies the slider position typed into the test text box
		/// </summary>
		private void OnSliderChange(object sender, System.EventArgs e)
		{
			SetSliderBar(int.Parse(testSliderCtrl.Text));
		}

		/// <summary>
		/// Maps dB to the 0..30 slider in 2 dB steps: -60 gives 0, 0 gives 30, and -21 gives 19 by
		/// integer division. A position outside the stored limits is pinned to the nearer limit,
		/// which is also echoed to the test box.
		/// </summary>
		public void SetSliderBar(int position)
		{
			if (position > UpperLimit)
			{
				volSlider.Value = (0 + UpperLimit + 60) / 2;
				testSliderCtrl.Text = UpperLimit.ToString();
				return;
			}
			if (position < LowerLimit)
			{
				volSlider.Value = (0 + LowerLimit + 60) / 2;
				testSliderCtrl.Text = LowerLimit.ToString();
				return;
			}

			volSlider.Value = (0 + position + 60) / 2;
		}

		/// <summary>
		/// Toggles each of the three test group boxes independently.
		/// </summary>
		private void AutoVolumeForm_DblClick(object sender, System.EventArgs e)
		{
			if (groupBox2.Visible)
				groupBox2.Visible = false;
			else
				groupBox2.Visible = true;

			if (groupBox3.Visible)
				groupBox3.Visible = false;
			else
				groupBox3.Visible = true;

			if (groupBox4.Visible)
				groupBox4.Visible = false;
			else
				groupBox4.Visible = true;
		}
		#endregion
	}
}
