/*
 * Keeps the main window's placement and docking layout, and a list of recent project files, in the
 * current user's registry hive. Each call opens a subkey under one fixed path, reads or writes it,
 * and disposes it straight away, so no key stays open between calls. GetWindowSettings and
 * SetWindowSettings use the same seven value names. Missing window values read as defaults (0,0,
 * 1024×768, "Normal", empty layout, version 0). The recent list is one multi-string value that
 * holds the most recent file first and at most eight files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// The window layout and the recent project files, kept in the user's registry under
    /// Software\Norvivex\ControlSpace Designer.
    /// </summary>
    public static class Registry
    {
        private const string KeyPath = @"Software\Norvivex\ControlSpace Designer";
        private const string WindowStateKey = "WindowState";
        private const string RecentFilesKey = "RecentFiles";
        private const int RecentFileCount = 8;

        /// <summary>
        /// CreateSubKey opens the key and creates it when it is missing, so a fresh profile gets an
        /// empty key rather than null. Even the readers below therefore create the key as a side
        /// effect.
        /// </summary>
        private static Microsoft.Win32.RegistryKey OpenKey(string name)
        {
            return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyPath + @"\" + name);
        }

        /// <summary>
        /// The most recent file first.
        /// </summary>
        public static string[] GetRecentFileList()
        {
            using (var key = OpenKey(RecentFilesKey))
            {
                // A value that is missing, or is not stored as a multi-string, reads as an empty
                // array.
                return (key.GetValue("Files") as string[]) ?? new string[0];
            }
        }

        /// <summary>
        /// Moves fileName to the front, drops older entries equal to it ignoring case, and keeps
        /// the first eight. Example: the list [b, A, c] plus "a" gives [a, b, c].
        /// </summary>
        public static void AddRecentFile(string fileName)
        {
            var files = new List<string> { fileName };
            files.AddRange(GetRecentFileList().Where(file => !string.Equals(file, fileName, StringComparison.OrdinalIgnoreCase)));
            using (var key = OpenKey(RecentFilesKey))
            {
                key.SetValue("Files", files.Take(RecentFileCount).ToArray(), Microsoft.Win32.RegistryValueKind.MultiString);
            }
        }

        public static bool ExistsWindowStateKey()
        {
            using (var key = OpenKey(WindowStateKey))
            {
                // Only the layout value is tested, so a key that holds bounds but no layout counts
                // as absent.
                return key.GetValue("SubWindowState") != null;
            }
        }

        public static void RemoveWindowState()
        {
            // With false as the second argument, a missing subtree raises no exception.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(KeyPath + @"\" + WindowStateKey, false);
        }

        public static WindowSettingInfo GetWindowSettings()
        {
            using (var key = OpenKey(WindowStateKey))
            {
                // Defaults apply only to absent names. A value stored as another registry kind
                // fails the cast and throws InvalidCastException.
                return new WindowSettingInfo(
                    new Point((int)key.GetValue("X", 0), (int)key.GetValue("Y", 0)),
                    new Size((int)key.GetValue("Width", 1024), (int)key.GetValue("Height", 768)),
                    (string)key.GetValue("State", "Normal"),
                    (string)key.GetValue("SubWindowState", string.Empty),
                    (int)key.GetValue("Version", 0));
            }
        }

        public static void SetWindowSettings(WindowSettingInfo info)
        {
            using (var key = OpenKey(WindowStateKey))
            {
                // SetValue without a kind stores the ints as DWORD and the strings as String,
                // which match the casts in GetWindowSettings.
                key.SetValue("X", info.Location.X);
                key.SetValue("Y", info.Location.Y);
                key.SetValue("Width", info.Size.Width);
                key.SetValue("Height", info.Size.Height);
                key.SetValue("State", info.State);
                key.SetValue("SubWindowState", info.SubWindowState);
                key.SetValue("Version", info.Version);
            }
        }
    }

    /// <summary>
    /// The main window's bounds and state, and the docking layout as XML.
    /// </summary>
    public class WindowSettingInfo
    {
        public WindowSettingInfo(Point location, Size size, string state, string subWindowState, int version)
        {
            Location = location;
            Size = size;
            State = state;
            SubWindowState = subWindowState;
            Version = version;
        }

        public Point Location { get; private set; }
        public Size Size { get; private set; }
        public string State { get; private set; }
        public string SubWindowState { get; private set; }
        public int Version { get; private set; }
    }
}
