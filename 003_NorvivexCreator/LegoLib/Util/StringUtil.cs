using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Norvivex.Creator.General;

namespace Norvivex.LegoLib.Util
{
    /// <summary>
    /// String helpers for the configuration readers and the netlist writers. The methods taking a
    /// string first are also extension methods, so both StringUtil.ToColor(s) and s.ToColor() work.
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// Ordinal comparison ignoring case; two nulls are equal, null and a string are not.
        /// </summary>
        public static bool EqualsIgnoreCase(this string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        // The hex and netlist conversions are those of General/StringConverter.cs, which this
        // library compiles in (see the project file).
        public static string AsciiToHex(string asciiStr, int maxLength)
        {
            return StringConverter.AsciiToHex(asciiStr, maxLength);
        }

        public static string HexToAscii(string hexStr, int maxLength)
        {
            return StringConverter.HexToAscii(hexStr, maxLength);
        }

        public static string AsciiToNetlist(string asciiStr)
        {
            return StringConverter.AsciiToNetlist(asciiStr);
        }

        /// <summary>
        /// Makes text safe inside a quoted netlist literal: every double quote gets a backslash,
        /// including those that AsciiToNetlist already escaped. With escape, semicolons (which end
        /// a netlist) are written as the hex escape \x3B as well.
        /// </summary>
        public static string EscapeDoubleQuote(string text, bool escape = false)
        {
            if (text == null)
            {
                return "";
            }

            text = text.Replace("\"", "\\\"");
            return escape ? text.Replace(";", "\\x3B") : text;
        }

        /// <summary>
        /// A colour written as a name ("Red"), as #RRGGBB / #AARRGGBB, or as "r, g, b" /
        /// "a, r, g, b". Text that names no colour gives Color.Empty.
        /// </summary>
        public static Color ToColor(this string text)
        {
            try
            {
                return (Color)new ColorConverter().ConvertFromInvariantString(text.Trim());
            }
            catch (Exception)
            {
                return Color.Empty;
            }
        }

        /// <summary>
        /// A size written as "width,height"; anything else gives defaultSize.
        /// </summary>
        public static SizeF ToSizeF(this string text, SizeF defaultSize)
        {
            string[] parts = (text ?? "").Split(',');
            float width, height;
            if (parts.Length == 2
                && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out width)
                && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out height))
            {
                return new SizeF(width, height);
            }
            return defaultSize;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetShortPathName(string longPath, StringBuilder shortPath, int bufferLength);

        /// <summary>
        /// The 8.3 form of an existing path, for tools that cannot take spaces. Where the system
        /// has no short names (or the path does not exist) the path comes back unchanged.
        /// </summary>
        public static string ConvertToShortPathName(this string path)
        {
            try
            {
                var shortPath = new StringBuilder(260);
                int length = GetShortPathName(path, shortPath, shortPath.Capacity);
                if (length > shortPath.Capacity)
                {
                    shortPath.Capacity = length;
                    length = GetShortPathName(path, shortPath, shortPath.Capacity);
                }
                return length > 0 ? shortPath.ToString() : path;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return path;
            }
        }

        /// <summary>
        /// The key that a data file stores on a node: the Base64 SHA-256 of the node's XML in the
        /// given encoding. Callers remove the key attribute before regenerating it.
        /// </summary>
        public static string GenerateKeyFrom(this XmlNode node, Encoding encoding)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(encoding.GetBytes(node.OuterXml)));
            }
        }
    }
}
