namespace style.net.lib
{
	/// <summary>
	/// The designer's forms name the composite meter LevelMeter; it is the same control.
	/// </summary>
	public class LevelMeter : CompositeLevelMeter
	{
	}
}
