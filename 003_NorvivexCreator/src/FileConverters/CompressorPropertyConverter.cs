/*
 * Maps imported compressor property names onto Compressor node keys. Every value is copied across
 * unchanged except the detector input, which is respelled. OrgName is matched by exact string
 * equality in order, and an unrecognised name yields null.
 */
using System;

namespace Norvivex.Creator.FileConverters
{
	class CompressorPropertyConverter
	{
		/// <summary>
		/// Works on info in place and returns it, or returns null when no name matched.
		/// </summary>
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Attack" ) 
			{
				info.Name = Nodes.Compressor.PROP_ATTACK;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Bypass" ) 
			{
				info.Name = Nodes.Compressor.PROP_BYPASS;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Detector Input" ) 
			{
				info.Name = Nodes.Compressor.PROP_DETECTOR_TYPE;
				// The imported spelling "SideChain" becomes "Side Chain"; any other detector value
				// passes through unchanged.
				if ( info.OrgValue == "SideChain" )
				{
					info.Value = "Side Chain";
				}
				else
				{
					info.Value = info.OrgValue;
				}
				return info;
			}
			if ( info.OrgName == "Release" )
			{
				info.Name = Nodes.Compressor.PROP_RELEASE;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Threshold" )
			{
				info.Name = Nodes.Compressor.PROP_THRESHOLD;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Ratio" )
			{
				info.Name = Nodes.Compressor.PROP_RATIO;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Reduction" )
			{
				info.Name = Nodes.Compressor.PROP_REDUCTION;
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
