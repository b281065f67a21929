/*
 * Maps one AGC property, read under its source name OrgName, onto the name used by the MFC (.NET)
 * settings, copying OrgValue into Value unchanged. The PropertyInfo passed in is modified in place
 * and the same instance is returned, so callers see the change on their own object. A null return
 * tells the caller that the property has no counterpart and should be dropped.
 */
using System;

namespace Norvivex.Creator.General.ProjectFile
{
    /// <summary>
    /// プロパティを規定の設定(MFC(.NET版)の設定)へ変換する。
    /// </summary>
    class AGCPropertyConverter
    {
        public static PropertyInfo Convert(PropertyInfo info)
        {
            // Matching is exact and case-sensitive, and a null OrgName falls to default rather
            // than throwing.
            switch (info.OrgName)
            {
                case "Name":
                    info.Name = "label";
                    info.Value = info.OrgValue;
                    break;
                case "CompressorBypass":
                    info.Name = "bypass";
                    info.Value = info.OrgValue;
                    break;
                case "CompressorThreshold":
                    info.Name = "threshold";
                    info.Value = info.OrgValue;
                    break;
                case "GateAttack":
                    info.Name = "gateAttack";
                    info.Value = info.OrgValue;
                    break;
                case "GateBypass":
                    info.Name = "gateBypass";
                    info.Value = info.OrgValue;
                    break;
                case "GateDecay":
                    info.Name = "gateDecay";
                    info.Value = info.OrgValue;
                    break;
                case "GateThreshold":
                    info.Name = "gateThreshold";
                    info.Value = info.OrgValue;
                    break;
                case "Reduction":
                    info.Name = "reductionMeter";
                    info.Value = info.OrgValue;
                    break;
                // Unlike the compressor, ducker and gate converters, this one copies the Source
                // value as it is, so "SideChain" keeps its spelling without a space.
                case "Source":
                    info.Name = "detectorType";
                    info.Value = info.OrgValue;
                    break;
                default:
                    return null;
            }
            return info;
        }
    }
}
