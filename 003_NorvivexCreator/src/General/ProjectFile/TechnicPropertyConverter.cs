/*
 * Renames Technic node properties from a project file, taking most of the target names from
 * constants on the Technic class. Values are copied unchanged, and unknown names return null.
 */
using Norvivex.Creator.Nodes;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class TechnicPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Lock") {
                info.Name = Technic.PROP_LOCK;
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Address") {
                info.Name = Technic.PROP_ID;
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "BuildVersion") {
                info.Name = "firmwareViersion";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Select") {
                info.Name = Technic.PROP_SELECTOR;
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Volume") {
                info.Name = Technic.PROP_VOLUME;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Select [0-9]+$")) {
                info.Name = Technic.PROP_LABELS;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^(Max|Min|Step Size)$")) {

            }
            else {
                return null;
            }

            return info;
        }

    }
}
