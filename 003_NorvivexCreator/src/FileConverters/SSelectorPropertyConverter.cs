using System;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.FileConverters
{
	class SSelectorPropertyConverter
	{
		/// <summary>
		/// The selected channel and per-channel names; each name keeps its channel number as a
		/// suffix.
		/// </summary>
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Channel" ) 
			{
				info.Name = Nodes.SSelector.PROP_SELECTOR;
				info.Value = info.OrgValue;
				return info;
			}
			// "ChannelName" has no space inside it, unlike the other converters' channel patterns.
			if ( Regex.IsMatch ( info.OrgName, "^ChannelName [0-9]+$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "ChannelName ", "" ) );
				info.Name = Nodes.SSelector.PROP_NAME + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
