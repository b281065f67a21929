/*
 * Converts meter properties, mapping each "Channel N" entry to an indexed level-meter key
 * alongside the label and peak-hold settings.
 */
using System;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.FileConverters
{
	class MeterPropertyConverter
	{
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Peak Hold" ) 
			{
				info.Name = Nodes.Meter.PROP_PEAK_HOLD;
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Channel [0-9]+$" ) ) 
			{
				// "Channel 05" parses to 5, giving PROP_LEVEL_METER + "5".
				int index = int.Parse ( info.OrgName.Replace ( "Channel ", "" ) );
				info.Name = Nodes.Meter.PROP_LEVEL_METER + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
