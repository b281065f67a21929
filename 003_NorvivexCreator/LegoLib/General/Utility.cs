using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using Norvivex.LegoLib;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// The designer's general helpers: command-line flags, addresses and firmware versions, node
    /// IDs, byte and hex conversions and a few shared colours.
    /// </summary>
    public static class Utility
    {
        #region Command line

        /// <summary>
        /// True when the letters of arg, with every other character dropped, are exactly letters
        /// (case-sensitive): "-v", "/v" and "--v" all match "v"; "-vd" and "-V" do not.
        /// </summary>
        public static bool AlphabetCharsMatch(string arg, string letters)
        {
            return arg != null && new string(arg.Where(char.IsLetter).ToArray()) == letters;
        }

        /// <summary>
        /// True when arg is a flag, i.e. starts with '-'; argument is then the text after the
        /// leading dashes ("-use-psxemu" gives "use-psxemu"). Otherwise argument is null.
        /// </summary>
        public static bool StartWithFlag(string arg, out string argument)
        {
            if (arg != null && arg.StartsWith("-"))
            {
                argument = arg.TrimStart('-');
                return true;
            }

            argument = null;
            return false;
        }

        #endregion

        #region Addresses and versions

        public static bool IsValidIpAddressFormat(string address)
        {
            return address.IsValidIpAddressFormat();
        }

        /// <summary>
        /// The IPv4 address as a number, first octet highest ("0.0.1.0" is 256). False, with 0,
        /// when the text is not a dotted quad.
        /// </summary>
        public static bool ConvertIpToLong(string address, out ulong value)
        {
            value = 0;
            if (!address.IsValidIpAddressFormat())
            {
                return false;
            }

            foreach (string octet in address.Split('.'))
            {
                value = (value << 8) | ulong.Parse(octet, CultureInfo.InvariantCulture);
            }
            return true;
        }

        /// <summary>
        /// The inverse of ConvertIpToLong for the low 32 bits of value.
        /// </summary>
        public static void ConvertLongToIp(ulong value, out string address)
        {
            address = string.Join(".", new[] { 24, 16, 8, 0 }.Select(shift => ((value >> shift) & 0xFF).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The major.minor part of a firmware version as a number, as the version checks compare
        /// it ("v1.119.2" gives 1.119). A leading 'v' is ignored; text without a number gives 0.
        /// </summary>
        public static double GetFwVersionFromString(string version)
        {
            if (string.IsNullOrWhiteSpace(version))
            {
                return 0.0;
            }

            string[] parts = version.Trim().TrimStart('v', 'V').Split('.');
            string majorMinor = parts.Length > 1 ? parts[0] + "." + parts[1] : parts[0];
            double result;
            return double.TryParse(majorMinor, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0.0;
        }

        /// <summary>
        /// The text of a file on a device's FTP server (anonymous login), e.g.
        /// "ftp://10.0.0.5/%2F/etc/HW_VERSION"; attempts is how many times the read is tried
        /// before giving up. Empty when the file cannot be read.
        /// </summary>
        public static string GetContentsViaFTP(string url, int attempts)
        {
            for (int attempt = 0; attempt < Math.Max(1, attempts); attempt++)
            {
                try
                {
                    var request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(url);
                    request.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;
                    request.UseBinary = false;
                    request.Timeout = 5000;
                    using (var response = (System.Net.FtpWebResponse)request.GetResponse())
                    using (var stream = response.GetResponseStream())
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
                catch (System.Net.WebException)
                {
                    // Tried again, up to the attempts given.
                }
                catch (UriFormatException)
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        #endregion

        #region Node IDs

        /// <summary>
        /// The numeric node ID raised by step, keeping its width: ("010002", 5) gives "010007".
        /// </summary>
        public static string IncrementNodeID(string nodeID, int step)
        {
            long value = long.Parse(nodeID, CultureInfo.InvariantCulture) + step;
            return value.ToString(CultureInfo.InvariantCulture).PadLeft(nodeID.Length, '0');
        }

        public static string DecrementNodeID(string nodeID, int step)
        {
            return IncrementNodeID(nodeID, -step);
        }

        #endregion

        #region Text

        public static string AddQuotes(string text)
        {
            return "\"" + text + "\"";
        }

        /// <summary>
        /// The text without the characters that an XML file cannot hold (control characters other
        /// than tab, CR and LF, lone surrogates).
        /// </summary>
        public static string SanitizeOutputString(string text)
        {
            if (text == null)
            {
                return null;
            }

            var result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (XmlConvert.IsXmlChar(text[i]))
                {
                    result.Append(text[i]);
                }
                else if (i + 1 < text.Length && XmlConvert.IsXmlSurrogatePair(text[i + 1], text[i]))
                {
                    result.Append(text[i]).Append(text[i + 1]);
                    i++;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Text with its full-width characters made narrow: the full-width forms of the ASCII
        /// characters become those characters and the ideographic space a space, so a room
        /// combine typed as "\uFF3B\uFF11\uFF0B\uFF12\uFF3D" reads as "[1+2]". Other characters stay.
        /// </summary>
        public static string ShapeAllPartitioned(this string text)
        {
            var result = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c >= '\uFF01' && c <= '\uFF5E')
                {
                    result.Append((char)(c - 0xFEE0));
                }
                else
                {
                    result.Append(c == '\u3000' ? ' ' : c);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// The contents of each top-level bracket pair in text, in order, for brackets given as
        /// (open, close): "[1+2][3|4]" with "[", "]" gives "1+2", "3|4". Text outside the pairs,
        /// and an unclosed pair, are left out.
        /// </summary>
        public static string[] GetStringEnclosedInBrackets(this string text, params string[] brackets)
        {
            string open = brackets[0], close = brackets[1];
            var parts = new System.Collections.Generic.List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (string.CompareOrdinal(text, i, open, 0, open.Length) == 0)
                {
                    if (depth++ == 0)
                    {
                        start = i + open.Length;
                    }
                    i += open.Length - 1;
                }
                else if (depth > 0 && string.CompareOrdinal(text, i, close, 0, close.Length) == 0)
                {
                    if (--depth == 0)
                    {
                        parts.Add(text.Substring(start, i - start));
                    }
                    i += close.Length - 1;
                }
            }
            return parts.ToArray();
        }

        /// <summary>
        /// The comma-separated fields of a netlist section, where a field in braces holds commas of
        /// its own and comes back without its outer braces: "2,{S,M},N" gives "2", "S,M", "N".
        /// </summary>
        public static string[] SplitWithBrackets(string text)
        {
            var fields = new System.Collections.Generic.List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= text.Length; i++)
            {
                if (i == text.Length || (text[i] == ',' && depth == 0))
                {
                    string field = text.Substring(start, i - start);
                    if (field.Length >= 2 && field[0] == '{' && field[field.Length - 1] == '}')
                    {
                        field = field.Substring(1, field.Length - 2);
                    }
                    fields.Add(field);
                    start = i + 1;
                }
                else if (text[i] == '{' || text[i] == '[')
                {
                    depth++;
                }
                else if ((text[i] == '}' || text[i] == ']') && depth > 0)
                {
                    depth--;
                }
            }
            return fields.ToArray();
        }

        /// <summary>
        /// The hex digit's value: '0'..'9', 'a'..'f' and 'A'..'F' give 0 to 15.
        /// </summary>
        public static int HexToInt(char hexDigit)
        {
            return Convert.ToInt32(hexDigit.ToString(), 16);
        }

        /// <summary>
        /// The text encoding that the document's XML declaration names, UTF-8 when it names none.
        /// </summary>
        public static Encoding GetEncoding(XmlDocument doc)
        {
            var declaration = doc.FirstChild as XmlDeclaration;
            return declaration != null && !string.IsNullOrEmpty(declaration.Encoding)
                ? Encoding.GetEncoding(declaration.Encoding)
                : Encoding.UTF8;
        }

        #endregion

        #region Numbers

        /// <summary>
        /// The byte read as a signed value, as the meter bundles send levels in dB: 0xB0 is -80.
        /// </summary>
        public static int ByteToInt(byte value)
        {
            return unchecked((sbyte)value);
        }

        /// <summary>
        /// The low eight bits of value.
        /// </summary>
        public static byte IntToByte(int value)
        {
            return unchecked((byte)value);
        }

        public static bool IsEven(int value)
        {
            return value % 2 == 0;
        }

        #endregion

        #region Grid

        /// <summary>The side of a grid cell of the diagrams (the views' GRID_CELL_SIZE).</summary>
        private const float GridCellSize = 10f;

        /// <summary>The value on the nearest grid line, e.g. 34 gives 30 and 35 gives 40.</summary>
        public static float RoundToCellSize(float value)
        {
            return (float)Math.Round(value / GridCellSize, MidpointRounding.AwayFromZero) * GridCellSize;
        }

        /// <summary>Both sides put on the nearest grid line.</summary>
        public static SizeF RoundToCellSize(SizeF size)
        {
            return new SizeF(RoundToCellSize(size.Width), RoundToCellSize(size.Height));
        }

        /// <summary>The value put on the nearest half grid cell (a grid line or the middle between two).</summary>
        public static float RoundToHalfCell(float value)
        {
            float half = GridCellSize / 2f;
            return (float)Math.Round(value / half, MidpointRounding.AwayFromZero) * half;
        }

        #endregion

        #region Colours

        /// <summary>
        /// The custom colours last chosen in a colour dialog, offered again in the next one.
        /// </summary>
        public static int[] CustomColors { get; set; }

        /// <summary>
        /// The known (named and system) colours by ARGB value; a value no known colour has gives
        /// an empty list.
        /// </summary>
        public static readonly ILookup<int, Color> ColorLookup = Enum.GetValues(typeof(KnownColor)).Cast<KnownColor>()
            .Select(Color.FromKnownColor).ToLookup(color => color.ToArgb());

        // Meter LED colours of the blocks.
        public static Color BlockLedRed { get { return Color.Red; } }
        public static Color BlockLedYellow { get { return Color.Yellow; } }
        public static Color BlockLedGreen { get { return Color.Lime; } }

        #endregion
    }
}
