/*
 * Renames GPO properties from a project file. Name becomes label, and a name made only of digits
 * becomes mute plus that number, so 07 gives mute7. Any other name returns null.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class GPOPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^[0-9]+$")) {
                var propIndex = Int32.Parse(info.OrgName);
                info.Name = "mute" + propIndex;
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
