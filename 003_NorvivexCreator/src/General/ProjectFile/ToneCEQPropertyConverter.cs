/*
 * Renames tone-control EQ properties from a project file. Name becomes label, the LOW, MID and
 * HIGH levels become low, mid and high, and their Bypass entries become bypassLow, bypassMid and
 * bypassHigh. Values are copied unchanged. Names must match exactly, so Low or Bypass low returns
 * null.
 */
using System.Reflection;

namespace Norvivex.Creator.General.ProjectFile {
    class ToneCEQPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "LOW") {
                info.Name = "low";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "MID") {
                info.Name = "mid";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "HIGH") {
                info.Name = "high";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Bypass LOW") {
                info.Name = "bypassLow";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Bypass MID") {
                info.Name = "bypassMid";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Bypass HIGH") {
                info.Name = "bypassHigh";
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
