/*
 * Converts matrix mixer properties, turning "Cross Point (row,col)" and "Cross Point Level
 * (row,col)" names into node keys with a row_col suffix.
 */
using System;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.FileConverters
{
	class MatrixMixerPropertyConverter
	{
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, @"^Cross Point \([0-9]+,[0-9]+\)$" ) ) 
			{
				// Row and column stay strings and are never parsed as numbers, so "Cross Point
				// (2,10)" becomes PROP_CROSS_POINT + "2_10" and any leading zeros are kept.
				string[] vals = info.OrgName.Replace ( "Cross Point ", "" ).Replace ( "(", "" ).Replace ( ")", "" ).Split(',');
				info.Name = Nodes.MatrixMixer.PROP_CROSS_POINT + vals[0] + "_" + vals[1];
				info.Value = info.OrgValue;
				return info;
			}

			if ( Regex.IsMatch ( info.OrgName, @"^Cross Point Level \([0-9]+,[0-9]+\)$" ) ) 
			{
				string[] vals = info.OrgName.Replace ( "Cross Point Level ", "" ).Replace ( "(", "" ).Replace ( ")", "" ).Split(',');
				info.Name = Nodes.MatrixMixer.PROP_CROSS_LEVEL + vals[0] + "_" + vals[1];
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
