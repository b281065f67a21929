/*
 * Renames delay-block properties from a project file. Name becomes label, and Units becomes
 * unitType with SortIndex set to -1. Numbered output bypass and delay-time entries take their
 * number as a suffix, and any other name returns null.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class DelayPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Units") {
                info.Name = "unitType";
                info.Value = info.OrgValue;
                info.SortIndex = -1;
            }
            else if (Regex.IsMatch(info.OrgName, "^Output [0-9]+ Bypass$")) {
                // The number goes through Int32.Parse, so Output 03 Bypass gives bypass3. A number
                // too large for an int throws OverflowException.
                var propIndex = Int32.Parse(info.OrgName.Replace("Output ", "").Replace(" Bypass", ""));
                info.Name = "bypass" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Output [0-9]+ Delay Time$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Output ", "").Replace(" Delay Time", ""));
                info.Name = "time" + propIndex;
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
