/*
 * Renames signal-generator properties from a project file. Name, Gain, Freq, Mute and Repeat are
 * copied under new names, while the noise type and speed values are turned into display text.
 * Other names return null.
 */
using System.Reflection;

namespace Norvivex.Creator.General.ProjectFile {
    class SGeneratorPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Gain") {
                // Gain is stored under level, not gain.
                info.Name = "level";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Freq") {
                info.Name = "freq";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mute") {
                info.Name = "mute";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Repeat") {
                info.Name = "repeat";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Type") {
                info.Name = "noiseType";
                // Only WHITE_NOISE and PINK_NOISE are translated; any other value leaves Value as
                // it was, although Name is still set. Speed below follows the same rule for FAST
                // and SLOW.
                if (info.OrgValue == "WHITE_NOISE") {
                    info.Value = "White Noise";
                }
                else if (info.OrgValue == "PINK_NOISE") {
                    info.Value = "Pink Noise";
                }
            }
            else if (info.OrgName == "Speed") {
                info.Name = "speedType";
                if (info.OrgValue == "FAST") {
                    info.Value = "Fast";
                }
                else if (info.OrgValue == "SLOW") {
                    info.Value = "Slow";
                }
            }
            else {
                return null;
            }
            return info;
        }
    }
}
