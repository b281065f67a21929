/*
 * Renames input-block properties from a project file. Name, Level, Phantom Pwr., Mute, Type and
 * Gain map to short camel-case names, and any other name returns null.
 */
using System.Reflection;

namespace Norvivex.Creator.General.ProjectFile {
    class InputPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Level") {
                info.Name = "level";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Phantom Pwr.") {
                info.Name = "phantomPwr";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mute") {
                info.Name = "mute";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Type") {
                info.Name = "type";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Gain") {
                info.Name = "gain";
                // Gain is the only property given a unit: the value is suffixed with dB, so 20
                // becomes 20dB. A null OrgValue yields just dB.
                info.Value = info.OrgValue + "dB";
            }
            else {
                return null;
            }

            return info;
        }
    }
}
