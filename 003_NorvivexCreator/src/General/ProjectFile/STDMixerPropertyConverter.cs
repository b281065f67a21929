/*
 * Renames standard-mixer properties from a project file. These are the label, cross points named
 * by an input and output pair, and per-input and per-output level and mute entries. Cross point
 * numbers stay as text, while input and output numbers are parsed as ints. Every value is copied
 * unchanged, and unknown names return null.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class STDMixerPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Cross Point \([0-9]+,[0-9]+\)$")) {
                // Cross Point (3,1) gives crossPoint3_1. The pair keeps any leading zeros, because
                // it is not parsed.
                var number = info.OrgName.Replace("Cross Point ", "").Replace("(", "").Replace(")", "").Split(",".ToCharArray());
                info.Name = "crossPoint" + number[0] + "_" + number[1];
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Input [0-9]+ Level$")) {
                // Input 04 Level gives inLevel4. A number beyond the int range throws
                // OverflowException.
                var propIndex = Int32.Parse(info.OrgName.Replace("Input ", "").Replace(" Level", ""));
                info.Name = "inLevel" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Input [0-9]+ Mute$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Input ", "").Replace(" Mute", ""));
                info.Name = "inMute" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Output [0-9]+ Level$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Output ", "").Replace(" Level", ""));
                info.Name = "outLevel" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Output [0-9]+ Mute$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Output ", "").Replace(" Mute", ""));
                info.Name = "outMute" + propIndex;
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
