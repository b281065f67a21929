/*
 * Renames a compressor property to its MFC (.NET) settings name and fills Value from OrgValue,
 * changing the passed object in place and returning it. When OrgName has no mapping it returns
 * null and leaves Name and Value untouched, so callers must check for null before using the
 * result.
 */
using System;

namespace Norvivex.Creator.General.ProjectFile
{
    /// <summary>
    /// プロパティを規定の設定(MFC(.NET版)の設定)へ変換する。
    /// </summary>
    class CompressorPropertyConverter
    {
        public static PropertyInfo Convert(PropertyInfo info)
        {
            switch(info.OrgName)
            {
                case "Name":
                    info.Name = "label";
                    info.Value = info.OrgValue;
                    break;
                case "Attack":
                    info.Name = "attack";
                    info.Value = info.OrgValue;
                    break;
                case "Bypass":
                    info.Name = "bypass";
                    info.Value = info.OrgValue;
                    break;
                case "Detector Input":
                    info.Name = "detectorType";
                    // This is the only value rewrite: "SideChain" becomes "Side Chain", and any
                    // other value passes through unchanged, so the match must be exact.
                    info.Value = info.OrgValue == "SideChain" ? "Side Chain" : info.OrgValue;
                    break;
                case "Ratio":
                    info.Name = "ratio";
                    info.Value = info.OrgValue;
                    break;
                case "Reduction":
                    info.Name = "reductionMeter";
                    info.Value = info.OrgValue;
                    break;
                case "Release":
                    info.Name = "release";
                    info.Value = info.OrgValue;
                    break;
                case "Threshold":
                    info.Name = "threshold";
                    info.Value = info.OrgValue;
                    break;
                default:
                    // Unknown names end here and return null, including case variants such as
                    // "threshold".
                    return null;
            }
            return info;
        }
    }
}
