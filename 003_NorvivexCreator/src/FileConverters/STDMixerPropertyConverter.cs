using System;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.FileConverters
{
	class STDMixerPropertyConverter
	{
		/// <summary>
		/// Cross points keep both numbers from the old name, joined by "_", and per-channel levels
		/// and mutes take the channel number as a suffix.
		/// </summary>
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
				// The pair is taken as text, not parsed, so "(1,2)" gives the suffix "1_2" with
				// any leading zeros kept.
				string[] vals = info.OrgName.Replace ( "Cross Point ", "" ).Replace ( "(", "" ).Replace ( ")", "" ).Split(',');
				info.Name = Nodes.STDMixer.PROP_CROSS_POINT + vals[0] + "_" + vals[1];
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Input [0-9]+ Level$" ) ) 
			{
				// Input and output patterns are anchored on both ends, so "Input 1 Level" never
				// matches the Mute branch.
				int index = int.Parse ( info.OrgName.Replace ( "Input ", "" ).Replace ( " Level", "" ) );
				info.Name = Nodes.STDMixer.PROP_IN_LEVEL + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Input [0-9]+ Mute$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Input ", "" ).Replace ( " Mute", "" ) );
				info.Name = Nodes.STDMixer.PROP_IN_MUTE + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Output [0-9]+ Level$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Output ", "" ).Replace ( " Level", "" ) );
				info.Name = Nodes.STDMixer.PROP_OUT_LEVEL + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Output [0-9]+ Mute$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Output ", "" ).Replace ( " Mute", "" ) );
				info.Name = Nodes.STDMixer.PROP_OUT_MUTE + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
