/*
 * Renames the properties of a Duplo node read from a project file, choosing the rules first by
 * OrgBankName and then by OrgName. The MAIN bank holds node-wide settings. Banks named Bank N hold
 * numbered faders, buttons, selectors and labels, whose names are built by
 * Duplo.CreateBankPropName from the bank and item numbers. The Selector bank holds a single
 * selector. An unknown bank, or an unknown name inside a known bank, returns null.
 */
using Norvivex.Creator.Nodes;
using System;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile {
    class DuploPropertyConverter {
        public static PropertyInfo Convert(PropertyInfo info) {
            if (info.OrgBankName == "MAIN") {
                if (info.OrgName == "Name") {
                    info.Name = "label";
                    info.Value = info.OrgValue;
                }
                else if (info.OrgName == "Lock") {
                    info.Name = Duplo.PROP_LOCK;
                    info.Value = info.OrgValue;
                }
                else if (info.OrgName == "IPAddress") {
                    info.Name = "ipAddress";
                    info.Value = info.OrgValue;
                }
                else if (info.OrgName == "BuildVersion") {
                    info.Name = "firmwareViersion";
                    info.Value = info.OrgValue;
                }
                else {
                    return null;
                }
            }
            else if (Regex.IsMatch(info.OrgBankName, "^Bank [0-9]+$")) {
                // Bank 02 parses to bankIndex 2, dropping the leading zero. It is parsed once and
                // used by every branch below.
                var bankIndex = Int32.Parse(info.OrgBankName.Replace("Bank ", ""));

                if (Regex.IsMatch(info.OrgName, "^Fader [0-9]+$")) {
                    var propIndex = Int32.Parse(info.OrgName.Replace("Fader ", ""));
                    info.Name = Duplo.CreateBankPropName("level", bankIndex, propIndex);
                    info.Value = info.OrgValue;
                }
                else if (Regex.IsMatch(info.OrgName, "^Button [0-9]+$")) {
                    var propIndex = Int32.Parse(info.OrgName.Replace("Button ", ""));
                    info.Name = Duplo.CreateBankPropName("mute", bankIndex, propIndex);
                    info.Value = info.OrgValue;
                }
                else if (Regex.IsMatch(info.OrgName, "^Selector [0-9]+$")) {
                    var propIndex = Int32.Parse(info.OrgName.Replace("Selector ", ""));
                    info.Name = Duplo.CreateBankPropName("selector", bankIndex, propIndex);
                    info.Value = info.OrgValue;
                }
                else if (Regex.IsMatch(info.OrgName, "^Label [0-9]+$")) {
                    var propIndex = Int32.Parse(info.OrgName.Replace("Label ", ""));
                    // Commas in the label are replaced by $comma$ in both OrgValue and Value, and
                    // then 31 commas are appended to Value. For an OrgValue of A,B the Value
                    // becomes A$comma$B followed by 31 commas.
                    info.Name = Duplo.CreateBankPropName("labels", bankIndex, propIndex);
                    info.OrgValue = info.OrgValue.Replace(",", "$comma$");
                    info.Value = info.OrgValue;
                    var temp = info.Value.Split(",".ToCharArray());
                    for (var i = 0; i < 31; i++) {
                        info.Value = info.Value + ",";
                    }
                }
                else if (Regex.IsMatch(info.OrgName, "^Fader [0-9] (Max|Min|Step)$")) {

                }
                else {
                    return null;
                }
            }
            else if (info.OrgBankName == "Selector") {
                if (Regex.IsMatch(info.OrgName, "^Selector$")) {
                    info.Name = "selector";
                    info.Value = info.OrgValue;
                }
                else {
                    return null;
                }
            }
            else {
                return null;
            }

            return info;
        }

    }
}
