/*
 * Shows and edits a timer's repeat schedule. The constructor loads the timer's TimerRepeat into
 * radio buttons, day check boxes, a date picker and 12-hour time combos. Change handlers copy each
 * edit into the TimerRepeat held in _newTimerRepeat rather than into the timer's own object. When
 * the form closes, OnClosing refuses a weekly schedule with no day ticked, and OnClosed folds the
 * chosen hour and minute into the stored date and hands that TimerRepeat to the timer. While the
 * IDE reports it is online, all four input groups are disabled, so the values are shown but cannot
 * be changed.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects;

using Norvivex.LegoLib;

using Northwoods.Go;
#endregion

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// Form whose only public entry point is the constructor taking a timer; the result is written
	/// back to that timer when the form closes.
	/// </summary>
	public class TimerSettingDialog : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label label11;
		private System.Windows.Forms.RadioButton radioWeekly;
		private System.Windows.Forms.RadioButton radioDaily;
		private System.Windows.Forms.RadioButton radioOnce;
		private System.Windows.Forms.GroupBox groupBoxDate;
		private System.Windows.Forms.GroupBox groupBoxTime;
		private System.Windows.Forms.GroupBox goupBoxWeekDay;
        private System.Windows.Forms.GroupBox groupBoxRepeatType;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private System.Windows.Forms.ComboBox comboBoxAMPM;
        private System.Windows.Forms.ComboBox comboBoxMin;
        private System.Windows.Forms.ComboBox comboBoxHour;
        private System.Windows.Forms.Label labelTue;
        private System.Windows.Forms.Label labelWed;
        private System.Windows.Forms.Label labelThu;
        private System.Windows.Forms.Label labelFri;
        private System.Windows.Forms.Label labelSat;
        private System.Windows.Forms.Label labelMon;
        private System.Windows.Forms.Label labelSun;
        private System.Windows.Forms.CheckBox checkBoxSat;
        private System.Windows.Forms.CheckBox checkBoxFri;
        private System.Windows.Forms.CheckBox checkBoxThu;
        private System.Windows.Forms.CheckBox checkBoxWed;
        private System.Windows.Forms.CheckBox checkBoxTue;
        private System.Windows.Forms.CheckBox checkBoxMon;
        private System.Windows.Forms.CheckBox checkBoxSun;
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Timer being edited; read when the controls are loaded and given the new repeat settings
        /// in OnClosed.
        /// </summary>
        private Norvivex.Creator.PanelObjects.Timers.Timer _timer;
        /// <summary>
        /// Working copy the handlers write into. It starts as a fresh TimerRepeat and is replaced
        /// by the object created in InitializeControls when the timer has none.
        /// </summary>
        private Norvivex.Creator.PanelObjects.TimerRepeat _newTimerRepeat = new TimerRepeat();

        /// <summary>
        /// Builds the controls and hooks Escape handling; private so callers must go through the
        /// overload that supplies a timer.
        /// </summary>
        private TimerSettingDialog()
		{
            //
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            this.Icon = Global.GetTimerIcon();

            this.KeyDown += new KeyEventHandler(OnKeyDown);
        }

        /// <summary>
        /// Chains to the private constructor first, so every control exists before
        /// InitializeControls writes to it.
        /// </summary>
        public TimerSettingDialog(Norvivex.Creator.PanelObjects.Timers.Timer timer) : this()
        {
            _timer = timer;

            InitializeControls();
        }

        private void InitializeControls()
        {
            // With no timer the controls keep their designer defaults, and nothing is selected in
            // the time combos.
            if (null == _timer)
            {
                return;
            }

            TimerRepeat tt = _timer.TimerRepeat;

            // A timer without repeat settings gets a default TimerRepeat, which also becomes the
            // working copy, so the dialog edits it directly.
            if (null == tt)
            {
                tt = new TimerRepeat();

                _newTimerRepeat = tt;
            }

            // Setting Checked here raises the matching CheckedChanged handler, which enables the
            // right groups and records the repeat type in _newTimerRepeat; the check boxes and
            // date picker below likewise fire their handlers when their state changes. The hour
            // combo lists "12" first, so its index is the hour modulo 12: 15:05 gives index 3
            // ("3"), minute index 5 and PM, while 00:30 gives index 0 ("12") and AM.
            switch (tt.RepeatType)
            {
                case TimerRepeat.TimerRepeatType.Once:
                    radioOnce.Checked = true;
                    break;
                case TimerRepeat.TimerRepeatType.Daily:
                    radioDaily.Checked = true;
                    break;
                case TimerRepeat.TimerRepeatType.Weekly:
                    radioWeekly.Checked = true;
                    break;
            }

            // Hour
            this.comboBoxHour.SelectedIndex = tt.DateTime.Hour > 11 ? tt.DateTime.Hour - 12 : tt.DateTime.Hour;

            // comboBoxMin
            this.comboBoxMin.SelectedIndex = tt.DateTime.Minute;

            // comboBoxAMPM
            this.comboBoxAMPM.SelectedIndex = tt.DateTime.Hour > 11 ? (int)TimerRepeat.TimerAMPM.PM : (int)TimerRepeat.TimerAMPM.AM;

            // CheckBox
            this.checkBoxSun.Checked = tt.DayOfWeekFlags[(int) WeekDay.Sunday];
            // DayOfWeekFlags is indexed by the WeekDay value, one flag per check box, and the day
            // handlers use the same indexing.
            this.checkBoxMon.Checked = tt.DayOfWeekFlags[(int) WeekDay.Monday];
            this.checkBoxTue.Checked = tt.DayOfWeekFlags[(int) WeekDay.Tuesday];
            this.checkBoxWed.Checked = tt.DayOfWeekFlags[(int) WeekDay.Wednesday];
            this.checkBoxThu.Checked = tt.DayOfWeekFlags[(int) WeekDay.Thursday];
            this.checkBoxFri.Checked = tt.DayOfWeekFlags[(int) WeekDay.Friday];
            this.checkBoxSat.Checked = tt.DayOfWeekFlags[(int) WeekDay.Saturday];

            // The picker supplies only the date part kept by OnClosed; the time part comes from
            // the combos.
            this.dateTimePicker.Value = tt.DateTime;

            this.Text = _timer.LabelString;

            // The timer window icon (the image file Images\Commands\Window.Timer.ico is not in the tree).
            Icon = Global.GetTimerIcon();

            // This runs after the radio buttons are set, because their handlers re-enable the time
            // and date groups; disabling last leaves all four groups read-only in online mode.
            if (IDEForm.Instance.IsOnline)
            {
                this.goupBoxWeekDay.Enabled = false;
                this.groupBoxDate.Enabled = false;
                this.groupBoxRepeatType.Enabled = false;
                this.groupBoxTime.Enabled = false;
            }
        }

        /// <summary>
        /// Escape closes the form, which still goes through the OnClosing validation and the
        /// OnClosed write-back.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs args)
        {
            Keys kd = args.KeyData;

            if (kd == Keys.Escape)
                this.Close();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxDate = new System.Windows.Forms.GroupBox();
			this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.groupBoxTime = new System.Windows.Forms.GroupBox();
			this.label11 = new System.Windows.Forms.Label();
			this.comboBoxAMPM = new System.Windows.Forms.ComboBox();
			this.comboBoxMin = new System.Windows.Forms.ComboBox();
			this.comboBoxHour = new System.Windows.Forms.ComboBox();
			this.radioWeekly = new System.Windows.Forms.RadioButton();
			this.radioDaily = new System.Windows.Forms.RadioButton();
			this.radioOnce = new System.Windows.Forms.RadioButton();
			this.goupBoxWeekDay = new System.Windows.Forms.GroupBox();
			this.labelTue = new System.Windows.Forms.Label();
			this.labelWed = new System.Windows.Forms.Label();
			this.labelThu = new System.Windows.Forms.Label();
			this.labelFri = new System.Windows.Forms.Label();
			this.labelSat = new System.Windows.Forms.Label();
			this.labelMon = new System.Windows.Forms.Label();
			this.labelSun = new System.Windows.Forms.Label();
			this.checkBoxSat = new System.Windows.Forms.CheckBox();
			this.checkBoxFri = new System.Windows.Forms.CheckBox();
			this.checkBoxThu = new System.Windows.Forms.CheckBox();
			this.checkBoxWed = new System.Windows.Forms.CheckBox();
			this.checkBoxTue = new System.Windows.Forms.CheckBox();
			this.checkBoxMon = new System.Windows.Forms.CheckBox();
			this.checkBoxSun = new System.Windows.Forms.CheckBox();
			this.groupBoxRepeatType = new System.Windows.Forms.GroupBox();
			this.groupBoxDate.SuspendLayout();
			this.groupBoxTime.SuspendLayout();
			this.goupBoxWeekDay.SuspendLayout();
			this.groupBoxRepeatType.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxDate
			// 
			this.groupBoxDate.Controls.Add(this.dateTimePicker);
			this.groupBoxDate.Location = new System.Drawing.Point(6, 202);
			this.groupBoxDate.Name = "groupBoxDate";
			this.groupBoxDate.Size = new System.Drawing.Size(256, 48);
			this.groupBoxDate.TabIndex = 40;
			this.groupBoxDate.TabStop = false;
			this.groupBoxDate.Text = "Date";
			// 
			// dateTimePicker
			// 
			this.dateTimePicker.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dateTimePicker.Location = new System.Drawing.Point(14, 20);
			this.dateTimePicker.Name = "dateTimePicker";
			this.dateTimePicker.Size = new System.Drawing.Size(200, 20);
			this.dateTimePicker.TabIndex = 41;
			this.dateTimePicker.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
			// 
			// groupBoxTime
			// 
			this.groupBoxTime.Controls.Add(this.label11);
			this.groupBoxTime.Controls.Add(this.comboBoxAMPM);
			this.groupBoxTime.Controls.Add(this.comboBoxMin);
			this.groupBoxTime.Controls.Add(this.comboBoxHour);
			this.groupBoxTime.Location = new System.Drawing.Point(6, 139);
			this.groupBoxTime.Name = "groupBoxTime";
			this.groupBoxTime.Size = new System.Drawing.Size(258, 52);
			this.groupBoxTime.TabIndex = 30;
			this.groupBoxTime.TabStop = false;
			this.groupBoxTime.Text = "Time";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(58, 28);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(8, 18);
			this.label11.TabIndex = 1;
			this.label11.Text = ":";
			// 
			// comboBoxAMPM
			// 
			this.comboBoxAMPM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAMPM.Items.AddRange(new object[] {
															  "AM",
															  "PM"});
			this.comboBoxAMPM.Location = new System.Drawing.Point(122, 24);
			this.comboBoxAMPM.Name = "comboBoxAMPM";
			this.comboBoxAMPM.Size = new System.Drawing.Size(40, 21);
			this.comboBoxAMPM.TabIndex = 33;
			// 
			// comboBoxMin
			// 
			this.comboBoxMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMin.Items.AddRange(new object[] {
															 "00",
															 "01",
															 "02",
															 "03",
															 "04",
															 "05",
															 "06",
															 "07",
															 "08",
															 "09",
															 "10",
															 "11",
															 "12",
															 "13",
															 "14",
															 "15",
															 "16",
															 "17",
															 "18",
															 "19",
															 "20",
															 "21",
															 "22",
															 "23",
															 "24",
															 "25",
															 "26",
															 "27",
															 "28",
															 "29",
															 "30",
															 "31",
															 "32",
															 "33",
															 "34",
															 "35",
															 "36",
															 "37",
															 "38",
															 "39",
															 "40",
															 "41",
															 "42",
															 "43",
															 "44",
															 "45",
															 "46",
															 "47",
															 "48",
															 "49",
															 "50",
															 "51",
															 "52",
															 "53",
															 "54",
															 "55",
															 "56",
															 "57",
															 "58",
															 "59"});
			this.comboBoxMin.Location = new System.Drawing.Point(70, 24);
			this.comboBoxMin.Name = "comboBoxMin";
			this.comboBoxMin.Size = new System.Drawing.Size(40, 21);
			this.comboBoxMin.TabIndex = 32;
			// 
			// comboBoxHour
			// 
			this.comboBoxHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxHour.Items.AddRange(new object[] {
															  "12",
															  "1",
															  "2",
															  "3",
															  "4",
															  "5",
															  "6",
															  "7",
															  "8",
															  "9",
															  "10",
															  "11"});
			this.comboBoxHour.Location = new System.Drawing.Point(14, 24);
			this.comboBoxHour.Name = "comboBoxHour";
			this.comboBoxHour.Size = new System.Drawing.Size(40, 21);
			this.comboBoxHour.TabIndex = 31;
			// 
			// radioWeekly
			// 
			this.radioWeekly.Location = new System.Drawing.Point(176, 17);
			this.radioWeekly.Name = "radioWeekly";
			this.radioWeekly.Size = new System.Drawing.Size(68, 24);
			this.radioWeekly.TabIndex = 13;
			this.radioWeekly.Tag = "2";
			this.radioWeekly.Text = "&Weekly";
            this.radioWeekly.CheckedChanged += new System.EventHandler(this.radioWeekly_CheckedChanged);
			// 
			// radioDaily
			// 
			this.radioDaily.Location = new System.Drawing.Point(110, 17);
			this.radioDaily.Name = "radioDaily";
			this.radioDaily.Size = new System.Drawing.Size(52, 24);
			this.radioDaily.TabIndex = 12;
			this.radioDaily.Tag = "1";
			this.radioDaily.Text = "&Daily";
			this.radioDaily.CheckedChanged += new System.EventHandler(this.radioDaily_CheckedChanged);
			// 
			// radioOnce
			// 
			this.radioOnce.Location = new System.Drawing.Point(16, 17);
			this.radioOnce.Name = "radioOnce";
			this.radioOnce.Size = new System.Drawing.Size(84, 24);
			this.radioOnce.TabIndex = 11;
			this.radioOnce.Tag = "0";
			this.radioOnce.Text = "&Only Once";
			this.radioOnce.CheckedChanged += new System.EventHandler(this.radioOnce_CheckedChanged);
			// 
			// goupBoxWeekDay
			// 
			this.goupBoxWeekDay.Controls.Add(this.labelTue);
			this.goupBoxWeekDay.Controls.Add(this.labelWed);
			this.goupBoxWeekDay.Controls.Add(this.labelThu);
			this.goupBoxWeekDay.Controls.Add(this.labelFri);
			this.goupBoxWeekDay.Controls.Add(this.labelSat);
			this.goupBoxWeekDay.Controls.Add(this.labelMon);
			this.goupBoxWeekDay.Controls.Add(this.labelSun);
			this.goupBoxWeekDay.Controls.Add(this.checkBoxSat);
			this.goupBoxWeekDay.Controls.Add(this.checkBoxFri);
			this.goupBoxWeekDay.Controls.Add(this.checkBoxThu);
			this.goupBoxWeekDay.Controls.Add(this.checkBoxWed);
			this.goupBoxWeekDay.Controls.Add(this.checkBoxTue);
			this.goupBoxWeekDay.Controls.Add(this.checkBoxMon);
			this.goupBoxWeekDay.Controls.Add(this.checkBoxSun);
			this.goupBoxWeekDay.Location = new System.Drawing.Point(6, 56);
			this.goupBoxWeekDay.Name = "goupBoxWeekDay";
			this.goupBoxWeekDay.Size = new System.Drawing.Size(258, 73);
			this.goupBoxWeekDay.TabIndex = 20;
			this.goupBoxWeekDay.TabStop = false;
			this.goupBoxWeekDay.Text = "Week Day";
			// 
			// labelTue
			// 
			this.labelTue.Location = new System.Drawing.Point(82, 50);
			this.labelTue.Name = "labelTue";
			this.labelTue.Size = new System.Drawing.Size(28, 13);
			this.labelTue.TabIndex = 0;
			this.labelTue.Text = "&Tue.";
			this.labelTue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelWed
			// 
			this.labelWed.Location = new System.Drawing.Point(116, 50);
			this.labelWed.Name = "labelWed";
			this.labelWed.Size = new System.Drawing.Size(32, 13);
			this.labelWed.TabIndex = 0;
			this.labelWed.Text = "W&ed.";
			this.labelWed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelThu
			// 
			this.labelThu.Location = new System.Drawing.Point(150, 50);
			this.labelThu.Name = "labelThu";
			this.labelThu.Size = new System.Drawing.Size(28, 13);
			this.labelThu.TabIndex = 0;
			this.labelThu.Text = "T&hu.";
			this.labelThu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelFri
			// 
			this.labelFri.Location = new System.Drawing.Point(184, 50);
			this.labelFri.Name = "labelFri";
			this.labelFri.Size = new System.Drawing.Size(28, 13);
			this.labelFri.TabIndex = 0;
			this.labelFri.Text = "&Fri.";
			this.labelFri.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelSat
			// 
			this.labelSat.Location = new System.Drawing.Point(218, 50);
			this.labelSat.Name = "labelSat";
			this.labelSat.Size = new System.Drawing.Size(28, 13);
			this.labelSat.TabIndex = 0;
			this.labelSat.Text = "S&at.";
			this.labelSat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelMon
			// 
			this.labelMon.Location = new System.Drawing.Point(48, 50);
			this.labelMon.Name = "labelMon";
			this.labelMon.Size = new System.Drawing.Size(30, 13);
			this.labelMon.TabIndex = 0;
			this.labelMon.Text = "&Mon.";
			this.labelMon.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelSun
			// 
			this.labelSun.Location = new System.Drawing.Point(14, 50);
			this.labelSun.Name = "labelSun";
			this.labelSun.Size = new System.Drawing.Size(28, 13);
			this.labelSun.TabIndex = 0;
			this.labelSun.Text = "&Sun.";
			this.labelSun.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// checkBoxSat
			// 
			this.checkBoxSat.Location = new System.Drawing.Point(224, 26);
			this.checkBoxSat.Name = "checkBoxSat";
			this.checkBoxSat.Size = new System.Drawing.Size(16, 18);
			this.checkBoxSat.TabIndex = 27;
			this.checkBoxSat.Text = "&A";
			this.checkBoxSat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBoxSat.CheckedChanged += new System.EventHandler(this.checkBoxSat_CheckedChanged);
			// 
			// checkBoxFri
			// 
			this.checkBoxFri.Location = new System.Drawing.Point(190, 26);
			this.checkBoxFri.Name = "checkBoxFri";
			this.checkBoxFri.Size = new System.Drawing.Size(16, 18);
			this.checkBoxFri.TabIndex = 26;
			this.checkBoxFri.Text = "&F";
			this.checkBoxFri.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBoxFri.CheckedChanged += new System.EventHandler(this.checkBoxFri_CheckedChanged);
			// 
			// checkBoxThu
			// 
			this.checkBoxThu.Location = new System.Drawing.Point(156, 26);
			this.checkBoxThu.Name = "checkBoxThu";
			this.checkBoxThu.Size = new System.Drawing.Size(16, 18);
			this.checkBoxThu.TabIndex = 25;
			this.checkBoxThu.Text = "&H";
			this.checkBoxThu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBoxThu.CheckedChanged += new System.EventHandler(this.checkBoxThu_CheckedChanged);
			// 
			// checkBoxWed
			// 
			this.checkBoxWed.Location = new System.Drawing.Point(122, 26);
			this.checkBoxWed.Name = "checkBoxWed";
			this.checkBoxWed.Size = new System.Drawing.Size(16, 18);
			this.checkBoxWed.TabIndex = 24;
			this.checkBoxWed.Text = "&E";
			this.checkBoxWed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBoxWed.CheckedChanged += new System.EventHandler(this.checkBoxWed_CheckedChanged);
			// 
			// checkBoxTue
			// 
			this.checkBoxTue.Location = new System.Drawing.Point(88, 26);
			this.checkBoxTue.Name = "checkBoxTue";
			this.checkBoxTue.Size = new System.Drawing.Size(16, 18);
			this.checkBoxTue.TabIndex = 23;
			this.checkBoxTue.Text = "&T";
			this.checkBoxTue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBoxTue.CheckedChanged += new System.EventHandler(this.checkBoxTue_CheckedChanged);
			// 
			// checkBoxMon
			// 
			this.checkBoxMon.Location = new System.Drawing.Point(54, 26);
			this.checkBoxMon.Name = "checkBoxMon";
			this.checkBoxMon.Size = new System.Drawing.Size(16, 18);
			this.checkBoxMon.TabIndex = 22;
			this.checkBoxMon.Text = "&M";
			this.checkBoxMon.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBoxMon.CheckedChanged += new System.EventHandler(this.checkBoxMon_CheckedChanged);
			// 
			// checkBoxSun
			// 
			this.checkBoxSun.Location = new System.Drawing.Point(20, 26);
			this.checkBoxSun.Name = "checkBoxSun";
			this.checkBoxSun.Size = new System.Drawing.Size(16, 18);
			this.checkBoxSun.TabIndex = 21;
			this.checkBoxSun.Text = "&S";
			this.checkBoxSun.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBoxSun.CheckedChanged += new System.EventHandler(this.checkBoxSun_CheckedChanged);
			// 
			// groupBoxRepeatType
			// 
			this.groupBoxRepeatType.Controls.Add(this.radioWeekly);
			this.groupBoxRepeatType.Controls.Add(this.radioDaily);
			this.groupBoxRepeatType.Controls.Add(this.radioOnce);
			this.groupBoxRepeatType.Location = new System.Drawing.Point(8, 2);
			this.groupBoxRepeatType.Name = "groupBoxRepeatType";
			this.groupBoxRepeatType.Size = new System.Drawing.Size(256, 48);
			this.groupBoxRepeatType.TabIndex = 10;
			this.groupBoxRepeatType.TabStop = false;
			// 
			// TimerSettingDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(272, 260);
			this.Controls.Add(this.groupBoxRepeatType);
			this.Controls.Add(this.groupBoxDate);
			this.Controls.Add(this.groupBoxTime);
			this.Controls.Add(this.goupBoxWeekDay);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TimerSettingDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.groupBoxDate.ResumeLayout(false);
			this.groupBoxTime.ResumeLayout(false);
			this.goupBoxWeekDay.ResumeLayout(false);
			this.groupBoxRepeatType.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each radio handler ignores other senders and the unchecking event, so only the newly
		/// selected button acts. Once uses a specific date and time, so the date and time groups
		/// are enabled and the week-day group is not.
		/// </summary>
		private void radioOnce_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.radioOnce != sender || !this.radioOnce.Checked)
				return;

			this.goupBoxWeekDay.Enabled = false;
			this.groupBoxTime.Enabled = true;
			this.groupBoxDate.Enabled = true;

			_newTimerRepeat.RepeatType = TimerRepeat.TimerRepeatType.Once;
		}

		/// <summary>
		/// Daily needs only a time of day, so the date and week-day groups are disabled.
		/// </summary>
		private void radioDaily_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.radioDaily != sender || !this.radioDaily.Checked)
				return;

			this.goupBoxWeekDay.Enabled = false;
			this.groupBoxTime.Enabled = true;
			this.groupBoxDate.Enabled = false;

            _newTimerRepeat.RepeatType = TimerRepeat.TimerRepeatType.Daily;
		}

		/// <summary>
		/// Weekly needs a time and at least one day, which OnClosing checks.
		/// </summary>
		private void radioWeekly_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.radioWeekly != sender || !this.radioWeekly.Checked)
				return;

			this.goupBoxWeekDay.Enabled = true;
			this.groupBoxTime.Enabled = true;
			this.groupBoxDate.Enabled = false;
			
			_newTimerRepeat.RepeatType = TimerRepeat.TimerRepeatType.Weekly;
		}

        /// <summary>
        /// Mirrors this box into the Sunday flag of the working copy; the other six handlers do the
        /// same for their own day.
        /// </summary>
        private void checkBoxSun_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxSun != sender)
                return;

            _newTimerRepeat.DayOfWeekFlags[(int) WeekDay.Sunday] = this.checkBoxSun.Checked;
        }

        private void checkBoxMon_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxMon != sender)
                return;

            _newTimerRepeat.DayOfWeekFlags[(int)WeekDay.Monday] = this.checkBoxMon.Checked;
        }

        private void checkBoxTue_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxTue != sender)
                return;

            _newTimerRepeat.DayOfWeekFlags[(int)WeekDay.Tuesday] = this.checkBoxTue.Checked;
        }

        private void checkBoxWed_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxWed != sender)
                return;

            _newTimerRepeat.DayOfWeekFlags[(int)WeekDay.Wednesday] = this.checkBoxWed.Checked;
        }

        private void checkBoxThu_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxThu != sender)
                return;

            _newTimerRepeat.DayOfWeekFlags[(int)WeekDay.Thursday] = this.checkBoxThu.Checked;
        }

        private void checkBoxFri_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxFri != sender)
                return;

            _newTimerRepeat.DayOfWeekFlags[(int)WeekDay.Friday] = this.checkBoxFri.Checked;
        }

        private void checkBoxSat_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxSat != sender)
                return;

            _newTimerRepeat.DayOfWeekFlags[(int)WeekDay.Saturday] = this.checkBoxSat.Checked;
        }

        /// <summary>
        /// Stores the picked value, whose date part OnClosed keeps while replacing the time.
        /// </summary>
        private void dateTimePicker_ValueChanged(object sender, System.EventArgs e)
        {
            if (this.dateTimePicker != sender)
                return;

            _newTimerRepeat.DateTime = this.dateTimePicker.Value;
        }

        /// <summary>
        /// The base handler runs before validation, so Closing subscribers are called even when the
        /// close is then cancelled.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (_newTimerRepeat.RepeatType == Norvivex.Creator.PanelObjects.TimerRepeat.TimerRepeatType.Weekly)
            {
                bool bFlags = false;

                // ORs all flags together; the result becomes true as soon as any day is ticked.
                foreach (bool bFlag in _newTimerRepeat.DayOfWeekFlags)
                {
                    bFlags = bFlags || bFlag;
                }

                if (!bFlags)
                {
                    MessageBox.Show("Please select at least one day", "Invalid Date/Time", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Cancelling keeps the dialog open so the user can tick a day; OnClosed does
                    // not run.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the hour in 24-hour form from the combos, keeps the year, month and day already
        /// in the working copy, and zeroes the seconds.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            //Hour
            int iTimeHour = Int32.Parse(this.comboBoxHour.SelectedItem.ToString());

            // The list's "12" stands for hour 0 before the PM offset, so 12 AM becomes 0 and 12 PM
            // becomes 12.
            if (iTimeHour == 12)
            {
                iTimeHour = 0;
            }

            //Min....
            int iTimeMin = Int32.Parse(this.comboBoxMin.SelectedItem.ToString());

            //AM/PM
            string strAMPM = this.comboBoxAMPM.SelectedItem.ToString();

            // PM adds 12, so "3" PM becomes 15 and "11" PM becomes 23.
            if (strAMPM == "PM")
            {
                iTimeHour += 12;
            }

            _newTimerRepeat.DateTime = new DateTime(_newTimerRepeat.DateTime.Year,
                                                    _newTimerRepeat.DateTime.Month,
                                                    _newTimerRepeat.DateTime.Day, 
                                                    iTimeHour, 
                                                    iTimeMin, 
                                                    0);

            // Hands the working copy to the timer, whether the form was closed by Escape or
            // otherwise.
            _timer.TimerRepeat = _newTimerRepeat;
        }
    }
}
