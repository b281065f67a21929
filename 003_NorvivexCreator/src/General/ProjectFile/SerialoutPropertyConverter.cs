/*
 * Renames serial-output properties from a project file. Name becomes label and SerialOutput N
 * becomes outputN, with N parsed as an int, so SerialOutput 02 gives output2. Other names return
 * null.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class SerialoutPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^SerialOutput [0-9]+$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("SerialOutput ", ""));
                info.Name = "output" + propIndex;
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
