/*
 * Translates a ducker property name to its MFC (.NET) settings name, setting Name and Value on the
 * given PropertyInfo and returning that same object. Its keys differ from the compressor's: it has
 * Decay, Hold and Range in place of Ratio and Release. It shares the compressor's "Detector Input"
 * key and value rewrite. An unmapped OrgName yields null and leaves the object unmodified.
 */
using System;

namespace Norvivex.Creator.General.ProjectFile
{
    /// <summary>
    /// プロパティを規定の設定(MFC(.NET版)の設定)へ変換する。
    /// </summary>
    class DuckerPropertyConverter
    {
        public static PropertyInfo Convert(PropertyInfo info)
        {
            switch (info.OrgName)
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
                case "Decay":
                    info.Name = "decay";
                    info.Value = info.OrgValue;
                    break;
                case "Detector Input":
                    info.Name = "detectorType";
                    // For example, OrgValue "SideChain" gives Value "Side Chain", and only that
                    // exact spelling is rewritten.
                    info.Value = info.OrgValue == "SideChain" ? "Side Chain" : info.OrgValue;
                    break;
                case "Hold":
                    info.Name = "hold";
                    info.Value = info.OrgValue;
                    break;
                case "Range":
                    info.Name = "range";
                    info.Value = info.OrgValue;
                    break;
                case "Reduction":
                    info.Name = "reductionMeter";
                    info.Value = info.OrgValue;
                    break;
                case "Threshold":
                    info.Name = "threshold";
                    info.Value = info.OrgValue;
                    break;
                default:
                    // A null OrgName also lands here, because a string switch on null matches no
                    // case.
                    return null;
            }
            return info;
        }
    }
}
