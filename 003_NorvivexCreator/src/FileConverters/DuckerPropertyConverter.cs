/*
 * Maps imported ducker property names onto Ducker node keys, copying values unchanged apart from
 * the detector input. Names are compared exactly, one after another, and the first match returns
 * the updated info. Anything unrecognised returns null.
 */
using System;

namespace Norvivex.Creator.FileConverters
{
	class DuckerPropertyConverter
	{
		/// <summary>
		/// The same info object is modified and returned; null means the name is not one of the
		/// nine handled here.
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
				info.Name = Nodes.Ducker.PROP_ATTACK;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Bypass" ) 
			{
				info.Name = Nodes.Ducker.PROP_BYPASS;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Detector Input" ) 
			{
				info.Name = Nodes.Ducker.PROP_DETECTOR_TYPE;
				// "SideChain" is respelled "Side Chain", as in the compressor converter; every
				// other detector value is kept as it is.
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
			if ( info.OrgName == "Decay" )
			{
				info.Name = Nodes.Ducker.PROP_DECAY;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Threshold" )
			{
				info.Name = Nodes.Ducker.PROP_THRESHOLD;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Hold" )
			{
				info.Name = Nodes.Ducker.PROP_HOLD;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Range" )
			{
				info.Name = Nodes.Ducker.PROP_RANGE;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Reduction" )
			{
				info.Name = Nodes.Ducker.PROP_REDUCTION;
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
