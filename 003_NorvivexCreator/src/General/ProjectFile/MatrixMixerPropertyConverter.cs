/*
 * Renames matrix-mixer properties from a project file. Name becomes label, and each cross point
 * switch and cross point level, addressed by a pair of numbers, gets that pair as an
 * underscore-joined suffix. Any other name returns null.
 */
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class MatrixMixerPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Cross Point \([0-9]+,[0-9]+\)$")) {
                // The two numbers stay as text, so Cross Point (2,5) gives crossPoint2_5. This
                // pattern cannot match the Level form, because it needs the parenthesis directly
                // after Point.
                var number = info.OrgName.Replace("Cross Point ", "").Replace("(", "").Replace(")", "").Split(",".ToCharArray());
                info.Name = "crossPoint" + number[0] + "_" + number[1];
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Cross Point Level \([0-9]+,[0-9]+\)$")) {
                var number = info.OrgName.Replace("Cross Point Level ", "").Replace("(", "").Replace(")", "").Split(",".ToCharArray());
                info.Name = "level" + number[0] + "_" + number[1];
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
