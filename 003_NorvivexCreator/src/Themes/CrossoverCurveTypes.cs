namespace Norvivex.Creator.Themes
{
	/// <summary>The slope of a crossover filter, in dB per octave.</summary>
	public enum SlopeType
	{
		dB06,
		dB12,
		dB18,
		dB24,
		dB36,
		dB48
	}

	/// <summary>Which side of a band a crossover filter shapes: its low-pass or its high-pass edge.</summary>
	public enum SholderType
	{
		LOWPASS,
		HIGHPASS
	}

	/// <summary>The family of a crossover filter.</summary>
	public enum FilterGroup
	{
		BUTTER_WORTH,
		BESSEL,
		LINKWITZ_RILEY
	}
}
