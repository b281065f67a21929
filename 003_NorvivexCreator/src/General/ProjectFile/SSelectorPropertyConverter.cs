/*
 * Converts selector properties (its label, the selected channel and the numbered channel names) to
 * MFC (.NET) settings names, returning the modified object or null when no rule fits.
 */
using System;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General.ProjectFile
{
    /// <summary>
    /// プロパティを規定の設定(MFC(.NET版)の設定)へ変換する。
    /// </summary>
    class SSelectorPropertyConverter
    {
        public static PropertyInfo Convert(PropertyInfo info)
        {
            if (info.OrgName == "Name")
            {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "Channel")
            {
                info.Name = "selector";
                info.Value = info.OrgValue;
            }
            else if (Regex.IsMatch(info.OrgName, "^ChannelName [0-9]+$"))
            {
                // The regex guarantees that only digits follow, so parsing succeeds within int
                // range. For example, "ChannelName 07" becomes inLchName7, and the leading zero is
                // lost.
                int chNumber = int.Parse(info.OrgName.Replace("ChannelName ", ""));
                info.Name = $"inLchName{chNumber}";
                info.Value = info.OrgValue;
            }
            else
            {
                return null;
            }
            return info; 
        }
    }
}
