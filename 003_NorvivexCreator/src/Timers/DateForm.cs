/*
 * Edits the schedule of the given Timer in a dialog. On Load the controls are filled from the
 * timer's TimeRepeat. When the form closes, a new TimeRepeat is built from the pattern radio
 * buttons, the time combos, the calendar and the weekday boxes, and it replaces the timer's
 * schedule. Each radio button enables only the groups its pattern uses. In online mode every group
 * is disabled and closing leaves the timer untouched.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Norvivex.Creator.General;


namespace Norvivex.Creator.Timers
{
	public class DateForm : System.Windows.Forms.Form
	{
		 private System.Windows.Forms.Label label1;
		 private System.Windows.Forms.Label label2;
		 private System.Windows.Forms.Label label3;
		 private System.Windows.Forms.Label label4;
		 private System.Windows.Forms.Label label5;
		 private System.Windows.Forms.Label label6;
		 private System.Windows.Forms.Label label7;
		 private System.Windows.Forms.Label label11;
		 private System.Windows.Forms.ComboBox cBoxHour;
		 private System.Windows.Forms.ComboBox cBoxMin;
		 private System.Windows.Forms.ComboBox cBoxZone;
		 private System.Windows.Forms.Panel panel1;
		 private System.Windows.Forms.DateTimePicker calendar;
		 private System.Windows.Forms.GroupBox weekDayBox;
		 private System.Windows.Forms.GroupBox timeBox;
		 private System.Windows.Forms.GroupBox dateBox;
		 private System.Windows.Forms.CheckBox sunday;
		 private System.Windows.Forms.CheckBox monday;
		 private System.Windows.Forms.CheckBox tuesday;
		 private System.Windows.Forms.CheckBox wednesday;
		 private System.Windows.Forms.CheckBox thursday;
		 private System.Windows.Forms.CheckBox friday;
		 private System.Windows.Forms.CheckBox saturday;
		 private System.Windows.Forms.RadioButton weeklyType;
		 private System.Windows.Forms.RadioButton dailyType;
		 private System.Windows.Forms.RadioButton OnceType;

		 /// <summary>
		 /// The timer whose TimeRepeat is read when the form loads and replaced when it closes.
		 /// </summary>
		 private Timer timer;
		 private System.ComponentModel.Container components = null;

		/// <summary>
		/// AddLocalEvents walks the control tree, so it must run after InitializeComponent has
		/// added the children.
		/// </summary>
		public DateForm(Timer timer)
		{
			this.timer = timer;
			InitializeComponent();
			Load += new EventHandler(DateForm_Load);
			this.AddLocalEvents(this);
		}

		/// <summary>
		/// Recurses through every nested control, so Escape is caught wherever the focus is.
		/// </summary>
		private void AddLocalEvents(Control control)
		{
			control.KeyDown += new KeyEventHandler(OnKeyDownEvent);
			foreach (Control ctrl in control.Controls )
			{
				AddLocalEvents(ctrl);
			}
		}

		/// <summary>
		/// Close raises Closing, which runs OnEntry, so Escape also stores the schedule unless that
		/// handler returns early or cancels.
		/// </summary>
		private void OnKeyDownEvent(object sender , KeyEventArgs e)
		{
			if (this.IsDisposed) return;
			switch (e.KeyCode )
			{
				case Keys.Escape :
					this.Close();
					break;
			}
		}
		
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

	
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DateForm));
			this.cBoxHour = new System.Windows.Forms.ComboBox();
			this.cBoxMin = new System.Windows.Forms.ComboBox();
			this.cBoxZone = new System.Windows.Forms.ComboBox();
			this.sunday = new System.Windows.Forms.CheckBox();
			this.monday = new System.Windows.Forms.CheckBox();
			this.tuesday = new System.Windows.Forms.CheckBox();
			this.wednesday = new System.Windows.Forms.CheckBox();
			this.thursday = new System.Windows.Forms.CheckBox();
			this.friday = new System.Windows.Forms.CheckBox();
			this.saturday = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.weeklyType = new System.Windows.Forms.RadioButton();
			this.dailyType = new System.Windows.Forms.RadioButton();
			this.OnceType = new System.Windows.Forms.RadioButton();
			this.weekDayBox = new System.Windows.Forms.GroupBox();
			this.timeBox = new System.Windows.Forms.GroupBox();
			this.calendar = new System.Windows.Forms.DateTimePicker();
			this.dateBox = new System.Windows.Forms.GroupBox();
			this.panel1.SuspendLayout();
			this.weekDayBox.SuspendLayout();
			this.timeBox.SuspendLayout();
			this.dateBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// cBoxHour
			// 
			this.cBoxHour.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cBoxHour.Items.AddRange(new object[] {
															  "0",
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
			this.cBoxHour.Location = new System.Drawing.Point(14, 24);
			this.cBoxHour.Name = "cBoxHour";
			this.cBoxHour.Size = new System.Drawing.Size(40, 21);
			this.cBoxHour.TabIndex = 0;
			// 
			// cBoxMin
			// 
			this.cBoxMin.DropDownStyle = ComboBoxStyle.DropDownList ;
			this.cBoxMin.Items.AddRange(new object[] {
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
			this.cBoxMin.Location = new System.Drawing.Point(70, 24);
			this.cBoxMin.Name = "cBoxMin";
			this.cBoxMin.Size = new System.Drawing.Size(40, 21);
			this.cBoxMin.TabIndex = 2;
			// 
			// cBoxZone
			// 
			this.cBoxZone.DropDownStyle = ComboBoxStyle.DropDownList ;
			this.cBoxZone.Items.AddRange(new object[] {
															  "AM",
															  "PM"});
			this.cBoxZone.Location = new System.Drawing.Point(122, 24);
			this.cBoxZone.Name = "cBoxZone";
			this.cBoxZone.Size = new System.Drawing.Size(40, 21);
			this.cBoxZone.TabIndex = 3;
			// 
			// sunday
			// 
			this.sunday.Location = new System.Drawing.Point(20, 26);
			this.sunday.Name = "sunday";
			this.sunday.Size = new System.Drawing.Size(16, 18);
			this.sunday.TabIndex = 0;
			this.sunday.Text = "&S";
			// 
			// monday
			// 
			this.monday.Location = new System.Drawing.Point(54, 26);
			this.monday.Name = "monday";
			this.monday.Size = new System.Drawing.Size(16, 18);
			this.monday.TabIndex = 2;
			this.monday.Text = "&M";
			// 
			// tuesday
			// 
			this.tuesday.Location = new System.Drawing.Point(88, 26);
			this.tuesday.Name = "tuesday";
			this.tuesday.Size = new System.Drawing.Size(16, 18);
			this.tuesday.TabIndex = 4;
			this.tuesday.Text = "&T";
			// 
			// wednesday
			// 
			this.wednesday.Location = new System.Drawing.Point(122, 26);
			this.wednesday.Name = "wednesday";
			this.wednesday.Size = new System.Drawing.Size(16, 18);
			this.wednesday.TabIndex = 6;
			this.wednesday.Text = "&E";
			// 
			// thursday
			// 
			this.thursday.Location = new System.Drawing.Point(156, 26);
			this.thursday.Name = "thursday";
			this.thursday.Size = new System.Drawing.Size(16, 18);
			this.thursday.TabIndex = 8;
			this.thursday.Text = "&H";
			// 
			// friday
			// 
			this.friday.Location = new System.Drawing.Point(190, 26);
			this.friday.Name = "friday";
			this.friday.Size = new System.Drawing.Size(16, 18);
			this.friday.TabIndex = 10;
			this.friday.Text = "&F";
			// 
			// saturday
			// 
			this.saturday.Location = new System.Drawing.Point(224, 26);
			this.saturday.Name = "saturday";
			this.saturday.Size = new System.Drawing.Size(16, 18);
			this.saturday.TabIndex = 12;
			this.saturday.Text = "&A";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(14, 50);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(28, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "&Sun.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(48, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(30, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "&Mon.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(82, 50);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(28, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "&Tue.";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(116, 50);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 13);
			this.label4.TabIndex = 7;
			this.label4.Text = "W&ed.";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(150, 50);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(28, 13);
			this.label5.TabIndex = 9;
			this.label5.Text = "T&hu.";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(184, 50);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(28, 13);
			this.label6.TabIndex = 11;
			this.label6.Text = "&Fri.";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(218, 50);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(28, 13);
			this.label7.TabIndex = 13;
			this.label7.Text = "S&at.";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(58, 28);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(8, 18);
			this.label11.TabIndex = 1;
			this.label11.Text = ":";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.weeklyType);
			this.panel1.Controls.Add(this.dailyType);
			this.panel1.Controls.Add(this.OnceType);
			this.panel1.Location = new System.Drawing.Point(8, 7);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(256, 41);
			this.panel1.TabIndex = 1;
			// 
			// weeklyType
			// 
			this.weeklyType.Location = new System.Drawing.Point(172, 9);
			this.weeklyType.Name = "weeklyType";
			this.weeklyType.Size = new System.Drawing.Size(68, 24);
			this.weeklyType.TabIndex = 2;
			this.weeklyType.Tag = "2";
			this.weeklyType.Text = "&Weekly";
			this.weeklyType.CheckedChanged += new EventHandler(this.OnWeeklyChecked);
			// 
			// dailyType
			// 
			this.dailyType.Location = new System.Drawing.Point(106, 9);
			this.dailyType.Name = "dailyType";
			this.dailyType.Size = new System.Drawing.Size(52, 24);
			this.dailyType.TabIndex = 1;
			this.dailyType.Tag = "1";
			this.dailyType.Text = "&Daily";
			this.dailyType.CheckedChanged += new EventHandler(this.OnDailyChecked);
			// 
			// OnceType
			// 
			this.OnceType.Location = new System.Drawing.Point(10, 9);
			this.OnceType.Name = "OnceType";
			this.OnceType.Size = new System.Drawing.Size(84, 24);
			this.OnceType.TabIndex = 0;
			this.OnceType.Tag = "0";
			this.OnceType.Text = "&Only Once";
			this.OnceType.CheckedChanged += new EventHandler(this.OnOnlyOnceChecked);
			// 
			// weekDayBox
			// 
			this.weekDayBox.Controls.Add(this.label3);
			this.weekDayBox.Controls.Add(this.label4);
			this.weekDayBox.Controls.Add(this.label5);
			this.weekDayBox.Controls.Add(this.label6);
			this.weekDayBox.Controls.Add(this.label7);
			this.weekDayBox.Controls.Add(this.label2);
			this.weekDayBox.Controls.Add(this.label1);
			this.weekDayBox.Controls.Add(this.saturday);
			this.weekDayBox.Controls.Add(this.friday);
			this.weekDayBox.Controls.Add(this.thursday);
			this.weekDayBox.Controls.Add(this.wednesday);
			this.weekDayBox.Controls.Add(this.tuesday);
			this.weekDayBox.Controls.Add(this.monday);
			this.weekDayBox.Controls.Add(this.sunday);
			this.weekDayBox.Location = new System.Drawing.Point(6, 56);
			this.weekDayBox.Name = "weekDayBox";
			this.weekDayBox.Size = new System.Drawing.Size(258, 73);
			this.weekDayBox.TabIndex = 2;
			this.weekDayBox.TabStop = false;
			this.weekDayBox.Text = "Week Day";
			// 
			// timeBox
			// 
			this.timeBox.Controls.Add(this.label11);
			this.timeBox.Controls.Add(this.cBoxZone);
			this.timeBox.Controls.Add(this.cBoxMin);
			this.timeBox.Controls.Add(this.cBoxHour);
			this.timeBox.Location = new System.Drawing.Point(6, 139);
			this.timeBox.Name = "timeBox";
			this.timeBox.Size = new System.Drawing.Size(258, 52);
			this.timeBox.TabIndex = 3;
			this.timeBox.TabStop = false;
			this.timeBox.Text = "Time";
			// 
			// calendar
			// 
			this.calendar.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.calendar.Location = new System.Drawing.Point(14, 20);
			this.calendar.Name = "calendar";
			this.calendar.TabIndex = 0;
			// 
			// dateBox
			// 
			this.dateBox.Controls.Add(this.calendar);
			this.dateBox.Location = new System.Drawing.Point(6, 202);
			this.dateBox.Name = "dateBox";
			this.dateBox.Size = new System.Drawing.Size(256, 48);
			this.dateBox.TabIndex = 4;
			this.dateBox.TabStop = false;
			this.dateBox.Text = "Date";
			// 
			// DateForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(272, 258);
			this.Controls.Add(this.dateBox);
			this.Controls.Add(this.timeBox);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.weekDayBox);
			this.FormBorderStyle = FormBorderStyle.Fixed3D ;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DateForm";
			this.Text = "Timer Date";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnEntry);
			this.panel1.ResumeLayout(false);
			this.weekDayBox.ResumeLayout(false);
			this.timeBox.ResumeLayout(false);
			this.dateBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	

		private void InitControl()
		{
			// Groups are enabled first so that InitTimerForm's handlers can narrow them. The
			// online-mode disable comes after InitTimerForm, so those handlers cannot re-enable
			// anything.
			if (!IDEForm.App.m_OnlineMode )
			{
				this.panel1.Enabled =true ;
				this.dateBox.Enabled =true ;
				this.timeBox.Enabled =true ;
				this.weekDayBox.Enabled =true ;
			}
			this.Text = timer.Name  ;
			DateTime datetime ;
			// The first stored time seeds the time combos. Without a schedule, or with one that
			// holds no time, the current time is used.
			if (timer.TimeRepeat != null && timer.TimeRepeat.Count>0 )
				datetime = timer.TimeRepeat[0] ;
			else datetime = System.DateTime.Now ;
			// This is a 12-hour split. 15:07 gives hour index 3, minute index 7 and PM (1). 12:00
			// gives index 0 and PM, and 0:00 gives index 0 and AM.
			this.cBoxHour.SelectedIndex = datetime.Hour >11? datetime.Hour-12:datetime.Hour ;
			this.cBoxMin.SelectedIndex =datetime.Minute ; 
			this.cBoxZone.SelectedIndex = datetime.Hour >11? 1 :0 ;
			InitTimerForm(timer.TimeRepeat );
			if (IDEForm.App.m_OnlineMode )
			{
				this.panel1.Enabled =false ;
				this.dateBox.Enabled =false ;
				this.timeBox.Enabled =false ;
				this.weekDayBox.Enabled =false ;
			}

		}

		/// <summary>
		/// The handlers are called directly so the groups are set even when Checked was already
		/// true and raised no CheckedChanged.
		/// </summary>
		private void InitTimerForm(TimeRepeat repeat)
		{

			// With no schedule the form behaves as Once, and the calendar keeps its default value.
			if (repeat == null )
			{
				OnceType.Checked = true ; 
				OnOnlyOnceChecked(null , null );
				return;
			}
			switch (repeat .Pattern )
			{
				case TRP.ONCE :
					OnceType.Checked = true ;
					if (repeat.Count>0 )
						calendar.Value = repeat[0] ;
					OnOnlyOnceChecked (null , null );
					break;
				case TRP.DAILY :
					dailyType.Checked = true;
					OnDailyChecked(null , null);
					break;
				case TRP.WEEKLY :
					weeklyType.Checked = true ;
					// The array order matches DayOfWeek (Sunday is 0, Saturday is 6), so each
					// stored time ticks the box for its weekday.
					CheckBox[] days = new CheckBox[]{sunday , monday , tuesday , wednesday , thursday , friday , saturday };
					for (int i =0 ; i<repeat.Count ; i++)
						days [(int) repeat [i].DayOfWeek].Checked = true ;
					OnWeeklyChecked(null , null ) ;
					break;
			}

		}

		private void OnShowCalendar(object sender, System.EventArgs e)
		{
			if (calendar .Visible )
			{
				calendar.Visible = false ;
				return;
			}
			calendar.Visible = false ;
		}

		private void HideCalendar()
		{
			calendar.Visible = false;
		}

		private void OnDateChanged(object sender, System.Windows.Forms.DateRangeEventArgs e)
		{
		}


		/// <summary>
		/// A weekly schedule with no day ticked cancels the close. Otherwise a fresh TimeRepeat
		/// overwrites the timer's.
		/// </summary>
		private void OnEntry(object sender, CancelEventArgs e)
		{
			if (IDEForm.App.m_OnlineMode )
				return;

			TimeRepeat repeat =new TimeRepeat();
			// Converts back to 24-hour time. Index 3 with PM gives 15, index 0 with PM gives 12,
			// and index 0 with AM gives 0.
			int hour = cBoxHour .SelectedIndex +(cBoxZone.SelectedIndex == 0?0:12);
			int minute = cBoxMin.SelectedIndex ; 

			if (OnceType.Checked )
			{
				// The date comes from the calendar and the hour and minute from the combos;
				// seconds are always zero.
				DateTime time = new DateTime (calendar.Value.Ticks );
				DateTime setTime = new System.DateTime (time.Year , time.Month ,  time.Day , hour , minute , 0);
				repeat.AddBaseTime(setTime) ;
				repeat.Pattern = TRP.ONCE; 
			}
			else if (dailyType.Checked )
			{
				// The base date is today, at the chosen time.
				DateTime time = System.DateTime.Now ;
				DateTime setTime = new System.DateTime (time.Year , time.Month ,  time.Day , hour , minute , 0);
				repeat.AddBaseTime(setTime) ;
				repeat.Pattern = TRP.DAILY; 

			}
			else if (weeklyType .Checked )
			{
				if (!sunday.Checked &&!monday.Checked &&!tuesday.Checked &&!wednesday.Checked && !thursday.Checked
					&& !friday.Checked &&!saturday.Checked )
				{
					MessageBox.Show (IDEForm.App ,"Please select at least one day" , "Invalid Date/Time" , MessageBoxButtons .OK , MessageBoxIcon.Warning );
					e.Cancel = true ;
					return ;
				}
				CheckBox[] days = new CheckBox[]{sunday , monday , tuesday , wednesday , thursday , friday , saturday };
				for (int i =0 ; i< days.Length ; i++)
				{
					if (days [i].Checked )
					{
						DateTime time = System.DateTime.Now ;
						// Days from today to the next weekday i, always 1 to 7 days ahead and never
						// today. For example, on Wednesday (3) a Monday tick (1) gives
						// (6 + 1 - 3) % 7 + 1 = 5, and a Wednesday tick gives 7.
						int incDate = (6+ i -((int)time.DayOfWeek)) % 7 + 1 ;
						TimeSpan span = new TimeSpan(incDate , 0 , 0 , 0 ); 
						time = time.Add (span);  
						DateTime setTime = new System.DateTime (time.Year , time.Month , time.Day , hour , minute , 0);
						repeat.AddBaseTime(setTime);
					}
				}
				// One base time is stored per ticked day, each falling within the next seven days.
				repeat.Pattern = TRP.WEEKLY; 

			}
			timer.TimeRepeat = repeat;
			this.Close() ;
		}

		public string GetEntryDate()
		{
			return null;
		}

		/// <summary>
		/// The daily pattern uses only the time combos.
		/// </summary>
		private void OnDailyChecked(object sender, EventArgs e)
		{
			dateBox.Enabled = false;
			weekDayBox.Enabled = false;
			timeBox.Enabled = true ;
		}

		/// <summary>
		/// The weekly pattern uses the weekday boxes and the time, but not the calendar.
		/// </summary>
		private void OnWeeklyChecked(object sender, EventArgs e)
		{
			dateBox.Enabled = false;
			weekDayBox.Enabled = true ;
			timeBox.Enabled = true ;
		}

		private void OnMonthlyChecked(object sender, EventArgs e)
		{
			dateBox.Enabled = true ;
			weekDayBox.Enabled = false;
			timeBox.Enabled = true ;
		}

		/// <summary>
		/// The Once pattern uses the calendar and the time, but not the weekday boxes.
		/// </summary>
		private void OnOnlyOnceChecked(object sender, EventArgs e)
		{
			dateBox.Enabled = true ;
			weekDayBox.Enabled = false;
			timeBox.Enabled = true ;
		}

		/// <summary>
		/// Filling the form on Load, rather than in the constructor, reads the timer's state as it
		/// is when the form is shown.
		/// </summary>
		private void DateForm_Load(object sender, EventArgs args)
		{
			InitControl ();
		}
	}
}
