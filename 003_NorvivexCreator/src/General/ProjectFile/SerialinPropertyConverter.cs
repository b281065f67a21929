/*
 * Renames serial-input properties from a project file. Name becomes label and SerialInput N
 * becomes inputN, so SerialInput 02 gives input2. Other names return null.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class SerialinPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^SerialInput [0-9]+$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("SerialInput ", ""));
                info.Name = "input" + propIndex;
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
