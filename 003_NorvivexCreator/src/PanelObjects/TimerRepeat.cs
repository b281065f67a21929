/*
 * Describes when a timer fires: once at a date and time, daily at a time, or weekly at a time on
 * chosen weekdays. It turns that schedule into display text and into a comma-separated network
 * string. All of these read the same state: the repeat type, one DateTime whose date part only the
 * Once outputs use, and seven weekday flags. EqualsEx compares that state field by field.
 */
using Norvivex.Creator.PanelObjects;

namespace Norvivex.Creator.PanelObjects
{
	public class TimerRepeat
	{
		public enum TimerRepeatType
		{
			Once	=	0,
			Daily	=	1,
			Weekly	=	2
		}

		/// <summary>The half of the day of the timer's hour (index of the AM/PM choice).</summary>
		public enum TimerAMPM
		{
			AM	=	0,
			PM	=	1
		}

		private TimerRepeatType _repeatType;
		/// <summary>
		/// Defaults to the moment of construction, so a new Daily timer fires at that time of day.
		/// </summary>
		private System.DateTime _dateTime = System.DateTime.Now;
		/// <summary>
		/// Index 0 is Sunday and index 6 is Saturday, matching both ToString's weekday lookup and
		/// the serializer's day codes.
		/// </summary>
		private bool[] _dayOfWeekFlags = new bool[7];

		public TimerRepeat(){}

		/// <summary>
		/// Returns false on null or on the first difference. The flag loop indexes the other array
		/// with this one's length, so a shorter array there throws.
		/// </summary>
		public bool EqualsEx( TimerRepeat repeat )
		{
			if( repeat == null )
				return false;
			if( !RepeatType.Equals( repeat.RepeatType ) )
				return false;
			// DateTime equality compares ticks, so two Daily timers with the same hour and minute
			// but different dates or seconds are unequal.
			if( !DateTime.Equals( repeat.DateTime ) )
				return false;
			for(int loop=0; loop<DayOfWeekFlags.Length; loop++)
			{
				if( !DayOfWeekFlags[loop].Equals( repeat.DayOfWeekFlags[loop] ) )
					return false;
			}
			return true;
		}

		public override string ToString()
		{
			string s=RepeatType + ", ";

			if (RepeatType == TimerRepeatType.Once)
			{
				s += DateTime.ToString("dd/MM/yy H:mm");
			}
			else if (RepeatType == TimerRepeatType.Daily)
			{							
				s += DateTime.ToString("H:mm");
			}
			else if (RepeatType == TimerRepeatType.Weekly)
			{
				for(int loop=0; loop<DayOfWeekFlags.Length; loop++)
				{
					if( DayOfWeekFlags[loop] )
					{
						// The 4th of December 2005 was a Sunday, so adding loop gives the matching
						// weekday. For example, loop 2 gives the 6th, a Tuesday, which "ddd" names
						// in the current culture.
						System.DateTime temp = new System.DateTime(2005, 12, 4+loop);
						s+=temp.ToString("ddd")+" ";
						s+=DateTime.ToString("H:mm")+";";
					}
				}
				// If no flag is set, no separator is added and the text ends at "Weekly, " with no
				// time.
				if( s.EndsWith( ";" ) )
					s = s.Remove(s.Length-1,1);
			}

			return s;}
		/// <summary>
		/// serialize the timer scheduler with network protocol
		/// each type must lead with the character letter
		/// for example:  Once => "Y"
		/// </summary>
		/// <returns></returns>
		public string SerializeNetList()
		{
			string s = "";
			if( RepeatType == TimerRepeatType.Once)
			{
				s+="Y,";
				// The invariant culture keeps the separators as '/' in any locale.
				s+="{"+DateTime.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture)+"},";
			}
			else if( RepeatType == TimerRepeatType.Daily)
			{
				s+="D,";
				s+="{},";
			}
			else if( RepeatType == TimerRepeatType.Weekly )
			{
				s+="W,";
				s+="{";

				for(int loop=0; loop<DayOfWeekFlags.Length; loop++)
				{
					if( DayOfWeekFlags[loop] )
					{
						if( loop==0)	{ s+="Su,"; }
						else if( loop==1)	{ s+="M,"; }
						else if( loop==2)	{ s+="Tu,"; }
						else if( loop==3)	{ s+="W,"; }
						else if( loop==4)	{ s+="Th,"; }
						else if( loop==5)	{ s+="F,"; }
						else if( loop==6)	{ s+="Sa,"; }
					}
				}
				// With no days flagged, s still ends in "{", so nothing is removed and the result
				// is "W,{},".
				if( s.EndsWith( "," ) )
					s = s.Remove(s.Length-1,1);

				s+="},";
			}

			// The time part is appended for every repeat type.
			s+="{";
			if( DateTime.Hour>=12 )
				s+="PM";
			else
				s+="AM";
			// hour is required to pad out to 2 characters look like 04 when it is 4
			string hourString = DateTime.ToString("hh");
			// The 12-hour clock gives 01 to 12, and 12 is mapped to 00. For example, 12:30 becomes
			// "{PM0030}" and 16:05 becomes "{PM0405}".
			s+=(hourString.Equals("12")? "00" : hourString) + DateTime.ToString("mm");
			s+="}";

			return s;
		}

		public System.DateTime DateTime
		{
			get { return _dateTime; }
			set { _dateTime = value; }
		}
		public TimerRepeatType RepeatType
		{
			get { return _repeatType; }
			set { _repeatType = value; }
		}
		public bool[] DayOfWeekFlags
		{
			// The array is returned by reference, so callers change the flags in place.
			get {	return _dayOfWeekFlags;}
			set {	_dayOfWeekFlags = value; }
		}
	}
}
