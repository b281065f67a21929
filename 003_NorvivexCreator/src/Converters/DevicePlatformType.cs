namespace Norvivex.Creator.Converters
{
	/// <summary>
	/// The platforms of the DSP devices, as their type number (TypeNumber) gives them: the old
	/// ESP00 firmware, Redline, Blueline and the Inferno range of Blueline.
	/// </summary>
	public enum DevicePlatformType
	{
		ESP00 = 0,
		Redline = 1,
		Blueline = 2,
		Blueline_Inferno = 3,
		Blueline_Inferno_High_Power = 4
	}
}
