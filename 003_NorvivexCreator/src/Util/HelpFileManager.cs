using System;
using System.IO;
using System.Windows.Forms;

namespace Norvivex.Creator.Util
{
    /// <summary>
    /// Opens the designer's help: a help file that is named, or a page of the main help file.
    /// </summary>
    public static class HelpFileManager
    {
        /// <summary>The main help file, next to the program's folder.</summary>
        public const string MainHelpFile = "../help/CSD_help.chm";

        public static void ShowHelp(Control owner, string fileOrPage)
        {
            if (string.IsNullOrEmpty(fileOrPage))
                return;
            string helpFile = Path.Combine(Application.StartupPath, MainHelpFile);
            if (fileOrPage.EndsWith(".chm", StringComparison.OrdinalIgnoreCase))
                Help.ShowHelp(owner, Path.Combine(Application.StartupPath, fileOrPage));
            else
                Help.ShowHelp(owner, helpFile, HelpNavigator.Topic, fileOrPage);
        }
    }
}
