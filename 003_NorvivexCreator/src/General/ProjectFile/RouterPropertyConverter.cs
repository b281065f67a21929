/*
 * Renames router properties from a project file. Name becomes label, Source Select N becomes
 * sourceSelectN, and input and output channel names become inNameN and outNameN, with N parsed as
 * an int. Unmatched names return null.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class RouterPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^Source Select [0-9]+$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("Source Select ", ""));
                info.Name = "sourceSelect" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^IN Channel [0-9]+ Name$")) {
                // The IN and OUT patterns are case-sensitive and anchored, so In Channel 1 Name
                // matches neither and is dropped.
                var propIndex = Int32.Parse(info.OrgName.Replace("IN Channel ", "").Replace(" Name", ""));
                info.Name = "inName" + propIndex;
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, @"^OUT Channel [0-9]+ Name$")) {
                var propIndex = Int32.Parse(info.OrgName.Replace("OUT Channel ", "").Replace(" Name", ""));
                info.Name = "outName" + propIndex;
                info.Value = info.OrgValue;
            }
            else {
                return null;
            }

            return info;
        }
    }
}
