using System;

namespace Norvivex.Creator.FileConverters
{
	class SGeneratorPropertyConverter
	{
		/// <summary>
		/// Noise type and speed are renamed from the upper-case old names. Any unmatched value
		/// leaves Value as it was.
		/// </summary>
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Gain" ) 
			{
				info.Name = Nodes.SGenerator.PROP_GAIN;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Freq" ) 
			{
				info.Name = Nodes.SGenerator.PROP_FREQ;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Mute" ) 
			{
				info.Name = Nodes.SGenerator.PROP_MUTE;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Repeat" ) 
			{
				info.Name = Nodes.SGenerator.PROP_REPEAT;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Type" ) 
			{
				info.Name = Nodes.SGenerator.PROP_NOISE_TYPE;
				// Only WHITE_NOISE and PINK_NOISE are mapped.
				if ( info.OrgValue == "WHITE_NOISE" )
				{
					info.Value = "White Noise";
				}
				else if ( info.OrgValue == "PINK_NOISE" )
				{
					info.Value = "Pink Noise";
				}
				return info;
			}
			if ( info.OrgName == "Speed" ) 
			{
				info.Name = Nodes.SGenerator.PROP_SPEED_TYPE;
				// Only FAST and SLOW are mapped.
				if ( info.OrgValue == "FAST" )
				{
					info.Value = "Fast";
				}
				else if ( info.OrgValue == "SLOW" )
				{
					info.Value = "Slow";
				}
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
