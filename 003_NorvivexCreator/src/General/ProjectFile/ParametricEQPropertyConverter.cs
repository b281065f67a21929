/*
 * Renames parametric-EQ properties from a project file and normalizes some of their values.
 * Convert handles the label, a block-wide QBType switch, and per-band Type, Frequency, Cut, BW,
 * Q/Width, Gain and Bypass entries. Each band entry first parses its band number and asks
 * CheckTypeNumber whether that band exists for the block's TypeNumber, returning null if it does
 * not. Unknown names also return null.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class ParametricEQPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "QBType") {
                info.Name = "QBW";
                // bool.ToString gives True when QBType is anything other than Q, including null,
                // and False when it is exactly Q. SortIndex is set to -1 for this entry.
                info.Value = (info.OrgValue != "Q").ToString();
                info.SortIndex = -1;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Band [0-9]+ Type$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Band ", "").Replace(" Type", ""));
                // The band check runs before Name and Value are touched, so a rejected band leaves
                // info unchanged.
                if (!CheckTypeNumber(info.TypeNumber, propIndex)) {
                    return null;
                }
                info.Name = "type" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Band [0-9]+ Frequency$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Band ", "").Replace(" Frequency", ""));
                if (!CheckTypeNumber(info.TypeNumber, propIndex)) {
                    return null;
                }
                info.Name = "freq" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Band [0-9]+ Cut$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Band ", "").Replace(" Cut", ""));
                if (!CheckTypeNumber(info.TypeNumber, propIndex)) {
                    return null;
                }
                info.Name = "cut" + propIndex;
                // Minus6 and Minus12 become slope text. Any other value leaves Value as it was
                // before the call, although Name is still set.
                if (info.OrgValue == "Minus6") {
                    info.Value = "-6dB/oct";
                }
                else if (info.OrgValue == "Minus12") {
                    info.Value = "-12dB/oct";
                }
            }
            else if (Regex.IsMatch(info.OrgName, @"^Band [0-9]+ BW$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Band ", "").Replace(" BW", ""));
                if (!CheckTypeNumber(info.TypeNumber, propIndex)) {
                    return null;
                }
                info.Name = "BW" + propIndex;
                // Parse uses the invariant culture, so the decimal separator is a point. A value
                // such as "0.70711" is rounded to "0.707".
                double dValue = Double.Parse(info.OrgValue, CultureInfo.InvariantCulture);
                info.Value = Math.Round(dValue, 3).ToString(CultureInfo.InvariantCulture);
            }
            else if (Regex.IsMatch(info.OrgName, @"^Band [0-9]+ Q/Width$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Band ", "").Replace(" Q/Width", ""));
                if (!CheckTypeNumber(info.TypeNumber, propIndex)) {
                    return null;
                }
                info.Name = "QBW" + propIndex;
                // This uses the same rounding as BW, so 1.41421 becomes 1.414. Math.Round rounds
                // halves to even by default, and a value that does not parse throws
                // FormatException.
                double dValue = Double.Parse(info.OrgValue, CultureInfo.InvariantCulture);
                info.Value = Math.Round(dValue, 3).ToString(CultureInfo.InvariantCulture);
            }
            else if (Regex.IsMatch(info.OrgName, @"^Band [0-9]+ Gain$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Band ", "").Replace(" Gain", ""));
                if (!CheckTypeNumber(info.TypeNumber, propIndex)) {
                    return null;
                }
                info.Name = "gain" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Band [0-9]+ Bypass$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Band ", "").Replace(" Bypass", ""));
                if (!CheckTypeNumber(info.TypeNumber, propIndex)) {
                    return null;
                }
                info.Name = "bypass" + propIndex;
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }

        /// <summary>
        /// Returns false when propIndex exceeds the band count for typeNumber: 3 for type 0, 5 for
        /// type 1, 7 for type 2 and 9 for type 3. Any other typeNumber accepts every band, and band
        /// 0 always passes. For example, typeNumber 1 with band 6 returns false, while band 5
        /// returns true.
        /// </summary>
        private static bool CheckTypeNumber(int typeNumber, int propIndex) {
            if (typeNumber == 0 && propIndex > 3) {
                return false;
            }
            else if (typeNumber == 1 && propIndex > 5) {
                return false;
            }
            else if (typeNumber == 2 && propIndex > 7) {
                return false;
            }
            else if (typeNumber == 3 && propIndex > 9) {
                return false;
            }
            return true;
        }
    }
}
