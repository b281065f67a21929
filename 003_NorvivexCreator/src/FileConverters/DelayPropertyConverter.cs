/*
 * Converts delay properties, turning numbered output entries such as "Output 2 Delay Time" into
 * indexed node keys. Fixed names are compared exactly, while numbered names are recognised by
 * regular expression and their number is parsed back out.
 */
using System;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.FileConverters
{
	class DelayPropertyConverter
	{
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Units" ) 
			{
				info.Name = Nodes.Delay.PROP_UNIT_TYPE;
				info.Value = info.OrgValue;
				info.SortIndex = -1;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Output [0-9]+ Bypass$" ) ) 
			{
				// Stripping the fixed text leaves only the digits, so "Output 03 Bypass" gives
				// index 3 and the key PROP_BYPASS + "3". Leading zeros are lost, and a digit run
				// too large for int throws OverflowException.
				int index = int.Parse ( info.OrgName.Replace ( "Output ", "" ).Replace ( " Bypass", "" ) );
				info.Name = Nodes.Delay.PROP_BYPASS + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Output [0-9]+ Delay Time$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Output ", "" ).Replace ( " Delay Time", "" ) );
				info.Name = Nodes.Delay.PROP_TIME + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
