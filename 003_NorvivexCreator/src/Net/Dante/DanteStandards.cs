using System.Text;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// The rules of Dante device names: letters, digits and hyphens only, not starting or ending
    /// with a hyphen, at most 31 characters.
    /// </summary>
    public static class DanteStandards
    {
        public const int MaxDeviceNameLength = 31;

        private static readonly Regex ValidName = new Regex("^[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?$");

        public static bool IsValidDeviceName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.Length <= MaxDeviceNameLength && ValidName.IsMatch(name);
        }

        /// <summary>
        /// Makes a valid name of the text: any other character becomes a hyphen, hyphens at the
        /// ends go and the name is cut to the maximum length. Empty when nothing valid is left.
        /// </summary>
        public static string Standardize(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            var name = new StringBuilder(text.Length);
            foreach (char c in text.Trim())
            {
                name.Append((c < 128 && char.IsLetterOrDigit(c)) ? c : '-');
            }
            string result = name.ToString().Trim('-');
            if (result.Length > MaxDeviceNameLength)
            {
                result = result.Substring(0, MaxDeviceNameLength).TrimEnd('-');
            }
            return result;
        }
    }
}
