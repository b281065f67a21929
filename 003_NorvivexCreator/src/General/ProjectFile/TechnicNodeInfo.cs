/*
 * Reworks the properties of a NodeInfo bound to the name Technic after deserialization. It gathers
 * the 32 Select N properties into one comma-joined labels property. It then adds a level property
 * starting at "0" and moves the Max, Min and Step Size values onto it as its limits, removing each
 * source property.
 */
namespace Norvivex.Creator.General.ProjectFile
{
    using Norvivex.Creator.Nodes;
    using System;
    using System.Text.RegularExpressions;

    [ClassBinding("Technic")]
    internal class TechnicNodeInfo : NodeInfo
    {
        protected override void AfterDeserializeProperties()
        {
            base.AfterDeserializeProperties();
            // 0x20 gives 32 slots, indexed by N minus one; every slot must be filled, because the
            // join below reads each one.
            PropertyInfo[] infoArray = new PropertyInfo[0x20];
            foreach (PropertyInfo info in base.GetPropertyInfoList())
            {
                if ((info.OrgName != null) && Regex.IsMatch(info.OrgName, @"^Select [0-9]+$"))
                {
                    int index = int.Parse(info.OrgName.Replace("Select ", ""));
                    // Commas inside a label become $comma$ so the joined string can still be
                    // split: Select 1 "A,B" and Select 2 "C" give "A$comma$B,C,...".
                    info.OrgValue = info.OrgValue.Replace(",", "$comma$");
                    info.Value = info.OrgValue;
                    infoArray[index - 1] = info;
                }
            }
            string str = null;
            for (int i = 0; i < infoArray.Length; i++)
            {
                if (str == null)
                {
                    str = infoArray[i].OrgValue;
                }
                else
                {
                    str = str + "," + infoArray[i].OrgValue;
                }
                base.RemovePropertyInfoList(infoArray[i]);
            }
            base.AddPropertyInfoList(new PropertyInfo(Technic.PROP_LABELS, str, -1));
            // Starts at "0"; the loop below sets its Max, Min and Step from exact-name matches.
            PropertyInfo info2 = new PropertyInfo(Technic.PROP_LEVEL, "0", 0);
            base.AddPropertyInfoList(info2);
            foreach (PropertyInfo info3 in base.GetPropertyInfoList())
            {
                if (info3.OrgName != null)
                {
                    if (Regex.IsMatch(info3.OrgName, @"^Max$"))
                    {
                        info2.Max = info3.OrgValue;
                        base.RemovePropertyInfoList(info3);
                    }
                    else if (Regex.IsMatch(info3.OrgName, @"^Min$"))
                    {
                        info2.Min = info3.OrgValue;
                        base.RemovePropertyInfoList(info3);
                    }
                    else if (Regex.IsMatch(info3.OrgName, @"^Step Size$"))
                    {
                        info2.Step = info3.OrgValue;
                        base.RemovePropertyInfoList(info3);
                    }
                }
            }
        }
    }
}
