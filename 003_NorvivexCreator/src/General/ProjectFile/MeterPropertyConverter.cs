/*
 * Renames meter properties from a project file. Name becomes label, Peak Hold becomes peakHold,
 * and Channel N becomes levelMeterN with N parsed as an int, so Channel 08 gives levelMeter8.
 * Other names return null.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class MeterPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Peak Hold") {
                info.Name = "peakHold";
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Channel [0-9]+$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Channel ", ""));
                info.Name = "levelMeter" + propIndex;
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
