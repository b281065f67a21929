/*
 * Converts parametric EQ properties, mapping per-band names such as "Band 4 Gain" to indexed node
 * keys and reshaping some values. Every band entry first passes CheckTypeNumber, which drops bands
 * beyond the count allowed for info.TypeNumber by returning null. QBType becomes a boolean string,
 * cut slopes are respelled, and bandwidth and Q/width are parsed and rounded to three decimals.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.FileConverters
{
	class ParametricEQPropertyConverter
	{
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "QBType" ) 
			{
				info.Name = Nodes.ParametricEQ.PROP_QBW;
				// Value is the bool text of "not Q", so "Q" gives "False" and any other text gives
				// "True".
				info.Value = ( info.OrgValue != "Q" ).ToString();
				info.SortIndex = -1;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Band [0-9]+ Type$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Band ", "" ).Replace ( " Type", "" ) );
				// With TypeNumber 1, "Band 6 Type" fails the check and the whole property returns
				// null, while "Band 5 Type" is kept.
				if ( CheckTypeNumber ( info.TypeNumber, index ) == false ) {return null;}
				info.Name = Nodes.ParametricEQ.PROP_TYPE + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Band [0-9]+ Frequency$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Band ", "" ).Replace ( " Frequency", "" ) );
				if ( CheckTypeNumber ( info.TypeNumber, index ) == false ) {return null;}
				info.Name = Nodes.ParametricEQ.PROP_FREQ + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Band [0-9]+ Cut$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Band ", "" ).Replace ( " Cut", "" ) );
				if ( CheckTypeNumber ( info.TypeNumber, index ) == false ) {return null;}
				info.Name = Nodes.ParametricEQ.PROP_CUT + index.ToString();
				if ( info.OrgValue == "Minus6" )
				{
					info.Value = "-6dB/oct";
				}
				else if ( info.OrgValue == "Minus12" )
				{
					info.Value = "-12dB/oct";
				}
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Band [0-9]+ BW$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Band ", "" ).Replace ( " BW", "" ) );
				if ( CheckTypeNumber ( info.TypeNumber, index ) == false ) {return null;}
				info.Name = Nodes.ParametricEQ.PROP_BW + index.ToString();
				// double.Parse uses the invariant culture. A malformed value throws instead of
				// returning null.
				double val = double.Parse ( info.OrgValue, CultureInfo.InvariantCulture );
				// Math.Round keeps three places using its default to-even rule for exact
				// midpoints, and invariant formatting always writes a dot, so "1.23456" becomes
				// "1.235".
				info.Value = Math.Round ( val, 3 ).ToString ( CultureInfo.InvariantCulture );
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Band [0-9]+ Q/Width$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Band ", "" ).Replace ( " Q/Width", "" ) );
				if ( CheckTypeNumber ( info.TypeNumber, index ) == false ) {return null;}
				info.Name = Nodes.ParametricEQ.PROP_QW + index.ToString();
				// Parses and rounds the same way as the bandwidth, so "0.70711" becomes "0.707".
				double val = double.Parse ( info.OrgValue, CultureInfo.InvariantCulture );
				info.Value = Math.Round ( val, 3 ).ToString ( CultureInfo.InvariantCulture );
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Band [0-9]+ Gain$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Band ", "" ).Replace ( " Gain", "" ) );
				if ( CheckTypeNumber ( info.TypeNumber, index ) == false ) {return null;}
				info.Name = Nodes.ParametricEQ.PROP_GAIN + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}
			if ( Regex.IsMatch ( info.OrgName, "^Band [0-9]+ Bypass$" ) ) 
			{
				int index = int.Parse ( info.OrgName.Replace ( "Band ", "" ).Replace ( " Bypass", "" ) );
				if ( CheckTypeNumber ( info.TypeNumber, index ) == false ) {return null;}
				info.Name = Nodes.ParametricEQ.PROP_BYPASS + index.ToString();
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}

		/// <summary>
		/// Sets the highest band allowed for each type number: 0 allows up to 3, 1 up to 5, 2 up to
		/// 7 and 3 up to 9. Any other type number accepts every index, and there is no lower bound,
		/// so band 0 passes.
		/// </summary>
		private static bool CheckTypeNumber ( int typeNumber, int propIndex ) 
		{
			if ( typeNumber == 0 )
			{
				if ( propIndex > 3 ) { return false; }
			}
			else if ( typeNumber == 1 )
			{
				if ( propIndex > 5 ) { return false; }
			}
			else if ( typeNumber == 2 )
			{
				if ( propIndex > 7 ) { return false; }
			}
			else if ( typeNumber == 3 )
			{
				if ( propIndex > 9 ) { return false; }
			}
			return true;
		}
	}
}
