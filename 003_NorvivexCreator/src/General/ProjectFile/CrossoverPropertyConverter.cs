/*
 * Renames the crossover properties read from a project file into the names this program uses, and
 * turns filter-type values into display text. Convert compares OrgName against a fixed set of
 * names. On a match it sets Name and Value on the same object and returns it; on no match it
 * returns null so the caller can drop the property. The link properties also depend on TypeNumber:
 * type 0 has one link, type 1 has two and type 2 has three, numbered upward from the low side.
 * Filter-type properties pass their value through ConvertTypeValue, while frequency, polarity and
 * mute values are copied unchanged.
 */
using System.Reflection;

namespace Norvivex.Creator.General.ProjectFile {
    class CrossoverPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            // The branches are tested in order and the first match wins. There is no default name,
            // so only the listed names survive.
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.TypeNumber == 0 && info.OrgName == "LinkLowToHi") {
                info.Name = "link1";
                info.Value = info.OrgValue;
                info.SortIndex = -1;
            }
            else if (info.TypeNumber == 1 && info.OrgName == "LinkLowToMid1") {
                info.Name = "link1";
                info.Value = info.OrgValue;
                info.SortIndex = -1;
            }
            else if (info.TypeNumber == 1 && info.OrgName == "LinkMid1ToHi") {
                info.Value = info.OrgValue;
                info.Name = "link2";
                info.SortIndex = -1;
            }
            else if (info.TypeNumber == 2 && info.OrgName == "LinkLowToMid1") {
                info.Name = "link1";
                info.Value = info.OrgValue;
                info.SortIndex = -1;
            }
            else if (info.TypeNumber == 2 && info.OrgName == "LinkMid1ToMid2") {
                info.Name = "link2";
                info.Value = info.OrgValue;
                info.SortIndex = -1;
            }
            else if (info.TypeNumber == 2 && info.OrgName == "LinkMid2ToHi") {
                info.Name = "link3";
                info.Value = info.OrgValue;
                info.SortIndex = -1;
            }
            else if (info.OrgName == "LowType") {
                info.Name = "lowType";
                info.Value = ConvertTypeValue(info.OrgValue);
            }
            else if (info.OrgName == "LowFreq") {
                info.Name = "lowFreq";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "LowPolarity") {
                info.Name = "lowPolarity";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "LowMute") {
                info.Name = "lowMute";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mid1Type1") {
                info.Name = "mid1Type1";
                info.Value = ConvertTypeValue(info.OrgValue);
            }
            else if (info.OrgName == "Mid1Type2") {
                info.Name = "mid1Type2";
                info.Value = ConvertTypeValue(info.OrgValue);
            }
            else if (info.OrgName == "Mid1Freq1") {
                info.Name = "mid1Freq1";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mid1Freq2") {
                info.Name = "mid1Freq2";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mid1Polarity") {
                info.Name = "mid1Polarity";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mid1Mute") {
                info.Name = "mid1Mute";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mid2Type1") {
                info.Name = "mid2Type1";
                info.Value = ConvertTypeValue(info.OrgValue);
            }
            else if (info.OrgName == "Mid2Type2") {
                info.Name = "mid2Type2";
                info.Value = ConvertTypeValue(info.OrgValue);
            }
            else if (info.OrgName == "Mid2Freq1") {
                info.Name = "mid2Freq1";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mid2Freq2") {
                info.Name = "mid2Freq2";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mid2Polarity") {
                info.Name = "mid2Polarity";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Mid2Mute") {
                info.Name = "mid2Mute";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "HiType") {
                info.Name = "highType";
                info.Value = ConvertTypeValue(info.OrgValue);
            }
            else if (info.OrgName == "HiFreq") {
                info.Name = "highFreq";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "HiPolarity") {
                info.Name = "highPolarity";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "HiMute") {
                info.Name = "highMute";
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }

        /// <summary>
        /// Maps a value of the form Family_Slope to the family name, a space and the slope.
        /// Butterworth_06 gives Butterworth 6, and LinkwitzRiley gains a hyphen. The comparison is
        /// exact and case-sensitive. Any value not listed, including null, returns null, and
        /// Convert then stores that null as the Value.
        /// </summary>
        public static string ConvertTypeValue(string orgValue) {
            if (orgValue == "Butterworth_06") {
                return "Butterworth 6";
            }
            else if (orgValue == "Butterworth_12") {
                return "Butterworth 12";
            }
            else if (orgValue == "Butterworth_18") {
                return "Butterworth 18";
            }
            else if (orgValue == "Butterworth_24") {
                return "Butterworth 24";
            }
            else if (orgValue == "Butterworth_36") {
                return "Butterworth 36";
            }
            else if (orgValue == "Butterworth_48") {
                return "Butterworth 48";
            }
            else if (orgValue == "Bessel_12") {
                return "Bessel 12";
            }
            else if (orgValue == "Bessel_18") {
                return "Bessel 18";
            }
            else if (orgValue == "Bessel_24") {
                return "Bessel 24";
            }
            else if (orgValue == "Bessel_36") {
                return "Bessel 36";
            }
            else if (orgValue == "Bessel_48") {
                return "Bessel 48";
            }
            else if (orgValue == "LinkwitzRiley_12") {
                return "Linkwitz-Riley 12";
            }
            else if (orgValue == "LinkwitzRiley_18") {
                return "Linkwitz-Riley 18";
            }
            else if (orgValue == "LinkwitzRiley_24") {
                return "Linkwitz-Riley 24";
            }
            else if (orgValue == "LinkwitzRiley_36") {
                return "Linkwitz-Riley 36";
            }
            else if (orgValue == "LinkwitzRiley_48") {
                return "Linkwitz-Riley 48";
            }
            else {
                return null;
            }
        }
    }
}
