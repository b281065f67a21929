/*
 * Renames the label, level and mute properties to Gain node keys with their values copied
 * unchanged, and returns null for any other name.
 */
using System;

namespace Norvivex.Creator.FileConverters
{
	class GainPropertyConverter
	{
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Level" ) 
			{
				info.Name = Nodes.Gain.PROP_LEVEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Mute" ) 
			{
				info.Name = Nodes.Gain.PROP_MUTE;
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
