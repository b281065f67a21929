namespace Norvivex.Creator.PanelObjects
{
	/// <summary>
	/// The days of a weekly timer, in the order of TimerRepeat.DayOfWeekFlags (Sunday first).
	/// </summary>
	public enum WeekDay
	{
		Sunday = 0,
		Monday = 1,
		Tuesday = 2,
		Wednesday = 3,
		Thursday = 4,
		Friday = 5,
		Saturday = 6
	}
}
