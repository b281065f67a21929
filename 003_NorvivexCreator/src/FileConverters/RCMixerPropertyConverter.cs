using System;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.FileConverters
{
	class RCMixerPropertyConverter
	{
		/// <summary>
		/// Only the three fixed room pairs can be combined; other pairs yield null.
		/// </summary>
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Room1,2 Combine" )
			{
				// The pair suffix is fixed text, so "Room1,2 Combine" becomes PROP_COMBINE +
				// "1_2".
				info.Name = Nodes.RCMixer.PROP_COMBINE + "1_2";
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Room2,3 Combine" )
			{
				info.Name = Nodes.RCMixer.PROP_COMBINE + "2_3";
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Room3,4 Combine" )
			{
				info.Name = Nodes.RCMixer.PROP_COMBINE + "3_4";
				info.Value = info.OrgValue;
				return info;
			}
			// Room properties have no space between "Room" and the number. Only the text before
			// the suffix is parsed, so "Room3 Local Input" becomes index 3.
			if ( Regex.IsMatch ( info.OrgName, "^Room[0-9]+ Global Input$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Room", "" ).Replace ( " Global Input", "" ) );
				info.Name = Nodes.RCMixer.PROP_GLOBAL_INPUT + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Room[0-9]+ Local Input$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Room", "" ).Replace ( " Local Input", "" ) );
				info.Name = Nodes.RCMixer.PROP_LOCAL_INPUT + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			// The select branches are separate from the input branches because they use a
			// different suffix.
			if ( Regex.IsMatch ( info.OrgName, "^Room[0-9]+ Select Global$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Room", "" ).Replace ( " Select Global", "" ) );
				info.Name = Nodes.RCMixer.PROP_GLOBAL_SELECT + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Room[0-9]+ Select Local$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Room", "" ).Replace ( " Select Local", "" ) );
				info.Name = Nodes.RCMixer.PROP_LOCAL_SELECT + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
