/*
 * Renames room-combine mixer properties from a project file. These are the label, three fixed
 * combine switches for rooms 1-2, 2-3 and 3-4, and per-room global input, local input,
 * select-global and select-local entries numbered by room. Values are copied unchanged, and any
 * other name returns null.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class RCMixerPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Room1,2 Combine") {
                info.Name = "combine1_2";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Room2,3 Combine") {
                info.Name = "combine2_3";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Room3,4 Combine") {
                info.Name = "combine3_4";
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Room[0-9]+ Global Input$")) {
                // Removing Room and the suffix leaves the room number, which is parsed as an int.
                // Room3 Global Input gives globalInput3, and Room03 Global Input also gives
                // globalInput3.
                var propIndex = Int32.Parse(info.OrgName.Replace("Room", "").Replace(" Global Input", ""));
                info.Name = "globalInput" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Room[0-9]+ Local Input$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Room", "").Replace(" Local Input", ""));
                info.Name = "localInput" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Room[0-9]+ Select Global$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Room", "").Replace(" Select Global", ""));
                info.Name = "selectGlobal" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Room[0-9]+ Select Local$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Room", "").Replace(" Select Local", ""));
                info.Name = "selectLocal" + propIndex;
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
