namespace Norvivex.Creator.General.ProjectFile
{
    using Norvivex.Creator.Nodes;
    using System;
    using System.Collections;
    using System.Text.RegularExpressions;

    [ClassBinding("Duplo")]
    internal class DuploNodeInfo : NodeInfo
    {
        /// <summary>
        /// Converts an older property list into per-bank fader levels. The base conversion runs
        /// first so the list holds the properties read so far.
        /// </summary>
        protected override void AfterDeserializeProperties()
        {
            base.AfterDeserializeProperties();
            ArrayList list = new ArrayList();
            foreach (PropertyInfo info in base.GetPropertyInfoList())
            {
                if (info.OrgName != null)
                {
                    if (info.Name == "ipAddress")
                    {
                        base.AddPropertyInfoList(new PropertyInfo("address", info.Value.Split(new char[] { '.' })[3], -1));
                    }
                }
            }
            // Four banks of four level slots, indexed bank-1 and fader-1; a bank or control index
            // above 4 goes out of range.
            list.Add(new PropertyInfo[4]);
            list.Add(new PropertyInfo[4]);
            list.Add(new PropertyInfo[4]);
            list.Add(new PropertyInfo[4]);
            // Level properties are gathered first so the Max, Min and Step entries below have a
            // target to write into.
            foreach (PropertyInfo info2 in base.GetPropertyInfoList())
            {
                if (info2.Name != null && Duplo.IsMachBankControlPropName(info2.Name, "level"))
                {
                    int num1 = Duplo.ParseBankIndex(info2.Name, "level");
                    int num2 = Duplo.ParseControlIndex(info2.Name, "level");
                    ((PropertyInfo[])list[num1 - 1])[num2 - 1] = info2;
                }
            }
            // Bank comes from OrgBankName, e.g. "Bank 2", and fader from OrgName, e.g. "Fader 3
            // Max", giving slot [1][2]. A slot with no level property is null when it is used
            // here.
            foreach (PropertyInfo info3 in base.GetPropertyInfoList())
            {
                if (info3.OrgName != null)
                {
                    if (Regex.IsMatch(info3.OrgName, @"^Fader [0-9]+ Max$"))
                    {
                        int num3 = int.Parse(info3.OrgBankName.Replace("Bank ", ""));
                        int num4 = int.Parse(info3.OrgName.Replace("Fader ", "").Replace(" Max", ""));
                        ((PropertyInfo[])list[num3 - 1])[num4 - 1].Max = info3.OrgValue;
                        // Old limit entries are dropped once copied onto the level property.
                        base.RemovePropertyInfoList(info3);
                    }
                    else if (Regex.IsMatch(info3.OrgName, @"^Fader [0-9]+ Min$"))
                    {
                        int num5 = int.Parse(info3.OrgBankName.Replace("Bank ", ""));
                        int num6 = int.Parse(info3.OrgName.Replace("Fader ", "").Replace(" Min", ""));
                        ((PropertyInfo[])list[num5 - 1])[num6 - 1].Min = info3.OrgValue;
                        base.RemovePropertyInfoList(info3);
                    }
                    else if (Regex.IsMatch(info3.OrgName, @"^Fader [0-9]+ Step$"))
                    {
                        int num7 = int.Parse(info3.OrgBankName.Replace("Bank ", ""));
                        int num8 = int.Parse(info3.OrgName.Replace("Fader ", "").Replace(" Step", ""));
                        ((PropertyInfo[])list[num7 - 1])[num8 - 1].Step = info3.OrgValue;
                        base.RemovePropertyInfoList(info3);
                    }
                }
            }
        }
    }
}
