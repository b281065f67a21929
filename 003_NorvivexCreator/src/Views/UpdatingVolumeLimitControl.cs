/*
 * Declares two enums; each first member, Invalid and Audio, is its type's default zero value.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norvivex.Creator.Views
{
    public enum UpgradeOutcome
    {
        Invalid,
        Old,
        Preview,
        UpToDate,
    }

    public enum WireInfoType
    {
        Audio,
        Network,
        Logic,
        UNKNOWN
    }
}
