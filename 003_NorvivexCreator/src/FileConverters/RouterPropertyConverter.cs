using System;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.FileConverters
{
	class RouterPropertyConverter
	{
		/// <summary>
		/// Channel names and source selections keep their old number as a suffix on the new
		/// property name.
		/// </summary>
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			// The number after "Source Select" is parsed as an int, so leading zeros are dropped:
			// "07" becomes "7".
			if ( Regex.IsMatch ( info.OrgName, "^Source Select [0-9]+$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Source Select ", "" ) );
				info.Name = Nodes.Router.PROP_SSELECT + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			// Input and output names share " Name", so the "IN"/"OUT" prefix decides which
			// property is set.
			if ( Regex.IsMatch ( info.OrgName, "^IN Channel [0-9]+ Name$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "IN Channel ", "" ).Replace ( " Name", "" ) );
				info.Name = Nodes.Router.PROP_IN_NAME + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^OUT Channel [0-9]+ Name$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "OUT Channel ", "" ).Replace ( " Name", "" ) );
				info.Name = Nodes.Router.PROP_OUT_NAME + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
