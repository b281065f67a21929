/*
 * Converts a gate property to its MFC (.NET) settings name, writing Name and Value into the given
 * PropertyInfo and returning it. It returns null when OrgName is not one of the eight keys
 * handled. There is no Reduction key, so a "Reduction" entry returns null here.
 */
using System;

namespace Norvivex.Creator.General.ProjectFile
{
    /// <summary>
    /// プロパティを規定の設定(MFC(.NET版)の設定)へ変換する。
    /// </summary>
    class GatePropertyConverter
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
                // The gate reads its detector setting from "Source" rather than "Detector Input",
                // but gives it the same "detectorType" name and the same rewrite of "SideChain" to
                // "Side Chain".
                case "Source":
                    info.Name = "detectorType";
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
                case "Threshold":
                    info.Name = "threshold";
                    info.Value = info.OrgValue;
                    break;
                default:
                    return null;
            }
            return info;
        }
    }
}
