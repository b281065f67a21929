/*
 * Maps imported gate property names onto Gate node keys, copying values unchanged except for the
 * detector source. Matching is exact and ordered on OrgName, and an unmatched name returns null.
 */
using System;

namespace Norvivex.Creator.FileConverters
{
	class GatePropertyConverter
	{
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
				info.Name = Nodes.Gate.PROP_ATTACK;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Bypass" ) 
			{
				info.Name = Nodes.Gate.PROP_BYPASS;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Decay" ) 
			{
				info.Name = Nodes.Gate.PROP_DECAY;
				info.Value = info.OrgValue;
				return info;
			}
			// For the gate, the detector setting arrives under "Source" rather than "Detector
			// Input". "SideChain" is still respelled "Side Chain", and other values pass through.
			if ( info.OrgName == "Source" ) 
			{
				info.Name = Nodes.Gate.PROP_DETECTOR_TYPE;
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
			if ( info.OrgName == "Threshold" )
			{
				info.Name = Nodes.Gate.PROP_THRESHOLD;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Range" )
			{
				info.Name = Nodes.Gate.PROP_RANGE;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Hold" )
			{
				info.Name = Nodes.Gate.PROP_HOLD;
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
