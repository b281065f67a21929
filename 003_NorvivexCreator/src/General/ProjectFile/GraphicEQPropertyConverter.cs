/*
 * Renames graphic-EQ properties from a project file: the label, the overall bypass, the mute and
 * each numbered band frequency. Values are copied unchanged, and unknown names return null.
 */
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class GraphicEQPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Bypass All") {
                info.Name = "bypass";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mute") {
                info.Name = "mute";
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^Freq. [0-9]+$")) {
                // Only the prefix is replaced, so the band number stays as text. Freq. 10 gives
                // freq10, and Freq. 03 keeps its zero as freq03, unlike the branches in the other
                // converters that use Int32.Parse.
                info.Name = info.OrgName.Replace("Freq. ", "freq");
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
