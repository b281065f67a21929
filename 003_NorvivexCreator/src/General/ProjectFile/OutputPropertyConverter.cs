/*
 * Renames output-block properties from a project file, mapping Name, Level, Polarity and Mute to
 * label, level, polarity and mute, with values copied unchanged. Any other name returns null,
 * which tells the caller to drop the property.
 */
using System.Reflection;

namespace Norvivex.Creator.General.ProjectFile {
    class OutputPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Level") {
                info.Name = "level";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Polarity") {
                info.Name = "polarity";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mute") {
                info.Name = "mute";
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
