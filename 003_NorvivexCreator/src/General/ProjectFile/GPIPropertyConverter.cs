/*
 * Renames GPI properties from a project file. Name becomes label. Each numbered digital input,
 * digital off, digital up/down level and analog level entry gets a short prefix followed by its
 * parsed number, so Analog 2 Level becomes analog2. Anything unmatched returns null.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class GPIPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Digital Control Input [0-9]+$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Digital Control Input ", ""));
                info.Name = "digital" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Digital Control Input Off [0-9]+$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Digital Control Input Off ", ""));
                info.Name = "digitalOFF" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Digital [0-9]+ Up/Down Level$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Digital ", "").Replace(" Up/Down Level", ""));
                info.Name = "digitalUpDown" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Analog [0-9]+ Level$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Analog ", "").Replace(" Level", ""));
                info.Name = "analog" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^(Digital [0-9]+ Up/Down|Analog [0-9]+) (Max|Min|Step)$")) {

            }
            else {
                return null;
            }

            return info;
        }
    }
}
