/*
 * Renames one imported AGC property to the key the AGC node uses and copies its original value
 * across unchanged. Each known name is compared to OrgName by exact, case-sensitive equality in
 * turn, and the first match wins. Names with no match make Convert return null, so a caller can
 * tell the property was not converted.
 */
using System;

namespace Norvivex.Creator.FileConverters
{
	class AGCPropertyConverter
	{
		/// <summary>
		/// Changes the passed info in place and returns that same object, so any other reference to
		/// it sees the new Name and Value.
		/// </summary>
		public static PropertyInfo Convert ( PropertyInfo info )
		{
			if ( info.OrgName == "Name" ) 
			{
				info.Name = General.Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "CompressorBypass" ) 
			{
				info.Name = Nodes.AGC.PROP_BYPASS;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "CompressorThreshold" )
			{
				info.Name = Nodes.AGC.PROP_THRESHOLD;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "GateAttack" )
			{
				info.Name = Nodes.AGC.PROP_GATE_ATTACK;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "GateBypass" ) 
			{
				info.Name = Nodes.AGC.PROP_GATE_BYPASS;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "GateDecay" ) 
			{
				info.Name = Nodes.AGC.PROP_GATE_DECAY;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "GateThreshold" )
			{
				info.Name = Nodes.AGC.PROP_GATE_THRESHOLD;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Reduction" )
			{
				info.Name = Nodes.AGC.PROP_REDUCTION;
				info.Value = info.OrgValue;
				return info;
			}
			if ( info.OrgName == "Source" )
			{
				info.Name = Nodes.AGC.PROP_DETECTOR_TYPE;
				info.Value = info.OrgValue;
				return info;
			}

			// 変換できなかった場合は null を返す
			return null;
		}
	}
}
