/*
 * Reworks the properties of a NodeInfo bound to the name Duplo after deserialization. It derives
 * an address property from an ipAddress value and indexes level properties into four banks of four
 * controls. It then moves each Fader N Max, Min or Step value onto the matching level property and
 * drops the source entry, so each limit travels with the level it bounds.
 */
namespace Norvivex.Creator.General.ProjectFile
{
    using Norvivex.Creator.Nodes;
    using System;
    using System.Collections;
    using System.Text.RegularExpressions;

    [ClassBinding("Duplo")]
    internal class DuploNodeInfo : NodeInfo
    {
        protected override void AfterDeserializeProperties()
        {
            base.AfterDeserializeProperties();
            ArrayList bankLevels = new ArrayList();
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
            // Four banks, each a four-slot array; a slot stays null until a level property fills
            // it.
            bankLevels.Add(new PropertyInfo[4]);
            bankLevels.Add(new PropertyInfo[4]);
            bankLevels.Add(new PropertyInfo[4]);
            bankLevels.Add(new PropertyInfo[4]);
            foreach (PropertyInfo levelInfo in base.GetPropertyInfoList())
            {
                if (levelInfo.Name != null && Duplo.IsMachBankControlPropName(levelInfo.Name, "level"))
                {
                    // Bank and control indices are used as one-based, so only 1 to 4 fit; any
                    // other value throws when stored.
                    int bankIndex = Duplo.ParseBankIndex(levelInfo.Name, "level");
                    int controlIndex = Duplo.ParseControlIndex(levelInfo.Name, "level");
                    ((PropertyInfo[])bankLevels[bankIndex - 1])[controlIndex - 1] = levelInfo;
                }
            }
            foreach (PropertyInfo limitInfo in base.GetPropertyInfoList())
            {
                if (limitInfo.OrgName != null)
                {
                    if (Regex.IsMatch(limitInfo.OrgName, @"^Fader [0-9]+ Max$"))
                    {
                        // For OrgBankName "Bank 2" and OrgName "Fader 3 Max" this sets
                        // bankLevels[1][2].Max; a level property must already occupy that slot or
                        // the assignment throws.
                        int bank = int.Parse(limitInfo.OrgBankName.Replace("Bank ", ""));
                        int fader = int.Parse(limitInfo.OrgName.Replace("Fader ", "").Replace(" Max", ""));
                        ((PropertyInfo[])bankLevels[bank - 1])[fader - 1].Max = limitInfo.OrgValue;
                        base.RemovePropertyInfoList(limitInfo);
                    }
                    else if (Regex.IsMatch(limitInfo.OrgName, @"^Fader [0-9]+ Min$"))
                    {
                        int bank = int.Parse(limitInfo.OrgBankName.Replace("Bank ", ""));
                        int fader = int.Parse(limitInfo.OrgName.Replace("Fader ", "").Replace(" Min", ""));
                        ((PropertyInfo[])bankLevels[bank - 1])[fader - 1].Min = limitInfo.OrgValue;
                        base.RemovePropertyInfoList(limitInfo);
                    }
                    else if (Regex.IsMatch(limitInfo.OrgName, @"^Fader [0-9]+ Step$"))
                    {
                        int bank = int.Parse(limitInfo.OrgBankName.Replace("Bank ", ""));
                        int fader = int.Parse(limitInfo.OrgName.Replace("Fader ", "").Replace(" Step", ""));
                        ((PropertyInfo[])bankLevels[bank - 1])[fader - 1].Step = limitInfo.OrgValue;
                        base.RemovePropertyInfoList(limitInfo);
                    }
                }
            }
        }
    }
}
