/*
 * Reads configuration XML nodes into three settings objects: application-wide compatibility,
 * display and logging values, a pair of filter pass settings, and body appearance. Each type has a
 * static Parse that returns null for a null node, builds an instance holding its defaults, then
 * overwrites only the values whose attribute or child element names it recognises, matching names
 * regardless of case. ApplicationInfo lowercases each attribute name and switches on it, sending
 * numbers through helpers that skip unparsable text so the default stays. Unrecognised names are
 * ignored, and when a name repeats under different casing, a later parsable value replaces an
 * earlier one.
 */
using Norvivex.LegoLib.Util;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml;

namespace Norvivex.Creator.Config
{
    /// <summary>
    /// Settings read from the attributes of one XML node; the setters are private, so values change
    /// only through the constructor and Parse.
    /// </summary>
    public class ApplicationInfo
    {
        /// <summary>
        /// Stays null until an "encoding" attribute is parsed, which lets the Encoding property
        /// tell "not configured" apart from a chosen encoding.
        /// </summary>
        private Encoding encoding;

        /// <summary>
        /// Per-type compatibility values keyed by node type; in Parse only the "ccxdcompatible"
        /// attribute writes here, under Nodes.Ccxd.
        /// </summary>
        private readonly Dictionary<System.Type, double> _compatibilities = new Dictionary<System.Type, double>();

        public ApplicationInfo()
        {
            Name = "ControlSpace Designer";
            LogRotate = 0;
            LogLines = 0;
            LogFileName = null;
            DefaultBackColor = Color.White;
            EQCompatible = 0;
            EndpointCompatible = 0;
            DanteCompatible = 0;
            InfCompatible = 0;
            DuploKernelCompatible = 0;
            DuploCompatible = 0;
            GonzoCompatible = 0;
            RedlineCompatible = 0;
            InfCompatible = 0;
            DNCCompatible = 0;
            ESPCompatible = 0;
            Version = 0;
            PowerShareCompatible = 0;
            Ito4Compatible = new System.Version("0.0.0.0");
            EX4MLCompatible = 0;
            EX8MLCompatible = 0;
            EXUHCompatible = 0;
            MSA12XCompatible = 0;
            VersionStr = "0";
        }

        /// <summary>
        /// Looks up the value stored for type T and returns 0 when none was recorded, e.g.
        /// Compatible&lt;Nodes.Ccxd&gt;() gives 2.5 after ccxdCompatible="2.5", and 0 for any other
        /// type.
        /// </summary>
        public double Compatible<T>()
        {
            double value;
            if (!_compatibilities.TryGetValue(typeof(T), out value))
            {
                return 0;
            }
            return value;
        }

        public string Name { get; private set; }

        public double Version { get; private set; }

        public string VersionStr { get; private set; }

        /// <summary>
        /// Read from the executing assembly's file version resource on every access, not from the
        /// XML.
        /// </summary>
        public string ProductVersion
        {
            get
            {
                return FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;
            }
        }

        /// <summary>
        /// Stays null unless a "version" attribute was parsed.
        /// </summary>
        public System.Version VersionObj { get; private set; }

        /// <summary>
        /// ESP firmware
        /// </summary>
        public double ESPCompatible { get; private set; }

        /// <summary>
        /// DNC firmware
        /// </summary>
        public int DNCCompatible { get; private set; }

        /// <summary>
        /// Redline
        /// </summary>
        public double RedlineCompatible { get; private set; }

        public double InfCompatible { get; private set; }

        /// <summary>
        /// Gonzo
        /// </summary>
        public double GonzoCompatible { get; private set; }

        public double PowerShareCompatible { get; private set; }

        public System.Version Ito4Compatible { get; private set; }

        public double DuploCompatible { get; private set; }

        public double DuploKernelCompatible { get; private set; }

        /// <summary>
        /// Dante firmware
        /// </summary>
        public double DanteCompatible { get; private set; }

        public double InfDanteCompatible { get; private set; }

        /// <summary>
        /// Endpoint firmware
        /// </summary>
        public double EndpointCompatible { get; private set; }

        public double EQCompatible { get; private set; }

        public double FrankCompatible { get; private set; }

        /// <summary>
        /// EX-4 ML
        /// </summary>
        public double EX4MLCompatible { get; private set; }

        /// <summary>
        /// EX-8 ML
        /// </summary>
        public double EX8MLCompatible { get; private set; }

        /// <summary>
        /// EX-UH
        /// </summary>
        public double EXUHCompatible { get; private set; }

        /// <summary>
        /// MSA-12X
        /// </summary>
        public double MSA12XCompatible { get; private set; }

        public Color DefaultBackColor { get; private set; }

        public int DefaultGradientDelta { get; private set; }

        public string LogFileName { get; private set; }

        public int LogLines { get; private set; }

        public int LogRotate { get; private set; }

        /// <summary>
        /// Falls back to Encoding.Default when no encoding attribute was read.
        /// </summary>
        public Encoding Encoding { get { return encoding ?? Encoding.Default; } }

        private static void ParseDouble(XmlAttribute attr, System.Action<double> setter)
        {
            double val;
            // Parsing uses the invariant culture, so "1.5" reads the same on every system. A
            // failed parse calls no setter and keeps the default.
            if (double.TryParse(attr.Value, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands,
                System.Globalization.CultureInfo.InvariantCulture, out val))
            {
                setter(val);
            }
        }

        /// <summary>
        /// Uses the current culture with integer-only style, so text such as "1.5" or "1,000" fails
        /// and the setter is not called.
        /// </summary>
        private static void ParseInt(XmlAttribute attr, System.Action<int> setter)
        {
            int val;
            if (int.TryParse(attr.Value, out val))
            {
                setter(val);
            }
        }

        /// <summary>
        /// Returns null for a null node and a default-filled instance for a node with no attribute
        /// collection.
        /// </summary>
        public static ApplicationInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }

            var info = new ApplicationInfo();
            if (xmlNode.Attributes == null)
            {
                return info;
            }

            foreach (XmlAttribute attr in xmlNode.Attributes)
            {
                // Lowercasing lets "EspCompatible" and "espcompatible" reach the same case label.
                var name = attr.Name.ToLower();
                switch (name)
                {
                    case "name":
                        info.Name = attr.Value;
                        break;

                    case "version":
                        // Version gets the numeric value, while VersionStr keeps the raw text; for
                        // "3.5.1" the double parse fails, so Version stays 0 but VersionStr is
                        // "3.5.1".
                        ParseDouble(attr, x => info.Version = x);
                        info.VersionStr = attr.Value;
                        var versions = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location)
                            .FileVersion.Split('.').Select(x => int.Parse(x)).ToArray();
                        info.VersionObj = new System.Version(versions[0], versions[1], versions[2], versions[3]);
                        break;

                    case "ccxdcompatible":
                        // Stored in the dictionary instead of a property, so callers read it
                        // through Compatible<Nodes.Ccxd>().
                        ParseDouble(attr, x => info._compatibilities[typeof(Nodes.Ccxd)] = x);
                        break;

                    case "espcompatible":
                        ParseDouble(attr, x => info.ESPCompatible = x);
                        break;

                    case "dnccompatible":
                        ParseInt(attr, x => info.DNCCompatible = x);
                        break;

                    case "redlinecompatible":
                        ParseDouble(attr, x => info.RedlineCompatible = x);
                        break;

                    case "infcompatible":
                        ParseDouble(attr, x => info.InfCompatible = x);
                        break;

                    case "gonzocompatible":
                        ParseDouble(attr, x => info.GonzoCompatible = x);
                        break;

                    case "powersharecompatible":
                        ParseDouble(attr, x => info.PowerShareCompatible = x);
                        break;

                    case "ito4compatible":
                        // The match decides whether to parse at all; when it succeeds, the whole
                        // attribute text goes to the System.Version constructor, and when it fails
                        // Ito4Compatible keeps 0.0.0.0.
                        var regex = System.Text.RegularExpressions.Regex.Match(attr.Value, @"(\d+)\.(\d+)\.(\d+)\.(\d+)?");
                        if (regex.Success)
                        {
                            info.Ito4Compatible = new System.Version(attr.Value);
                        }
                        break;

                    case "dantecompatible":
                        ParseDouble(attr, x => info.DanteCompatible = x);
                        break;

                    case "infdantecompatible":
                        ParseDouble(attr, x => info.InfDanteCompatible = x);
                        break;

                    case "duplocompatible":
                        ParseDouble(attr, x => info.DuploCompatible = x);
                        break;

                    case "duplokernelcompatible":
                        ParseDouble(attr, x => info.DuploKernelCompatible = x);
                        break;

                    case "endpointcompatible":
                        ParseDouble(attr, x => info.EndpointCompatible = x);
                        break;

                    case "eqcompatible":
                        ParseDouble(attr, x => info.EQCompatible = x);
                        break;

                    case "defaultbackcolor":
                        // Unlike the numeric cases, the converted value is assigned directly with
                        // no fallback to the constructor default.
                        info.DefaultBackColor = StringUtil.ToColor(attr.Value);
                        break;

                    case "defaultgradientdelta":
                        ParseInt(attr, x => info.DefaultGradientDelta = x);
                        break;

                    case "logfilename":
                        info.LogFileName = attr.Value;
                        break;

                    case "loglines":
                        ParseInt(attr, x => info.LogLines = x);
                        break;

                    case "logrotate":
                        ParseInt(attr, x => info.LogRotate = x);
                        break;

                    case "encoding":
                        // Encoding.GetEncoding throws for a name it does not know, and nothing
                        // here catches it, so Parse fails on such input.
                        info.encoding = Encoding.GetEncoding(attr.Value);
                        break;

                    case "frankcompatible":
                        ParseDouble(attr, x => info.FrankCompatible = x);
                        break;

                    case "ex4mlcompatible":
                        ParseDouble(attr, x => info.EX4MLCompatible = x);
                        break;

                    case "ex8mlcompatible":
                        ParseDouble(attr, x => info.EX8MLCompatible = x);
                        break;

                    case "exuhcompatible":
                        ParseDouble(attr, x => info.EXUHCompatible = x);
                        break;

                    case "msa12xcompatible":
                        ParseDouble(attr, x => info.MSA12XCompatible = x);
                        break;
                }
            }
            return info;
        }
    }

    /// <summary>
    /// Holds the optional high-pass and low-pass settings read from a node's child elements.
    /// </summary>
    public class BandpassInfo
    {
        /// <summary>
        /// Private, so instances come only from Parse; both passes start null.
        /// </summary>
        private BandpassInfo()
        {
            LowpassInfo = null;
            HighpassInfo = null;
        }

        public PassInfo HighpassInfo { get; private set; }

        public PassInfo LowpassInfo { get; private set; }

        public static BandpassInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }

            var info = new BandpassInfo();
            // Walks child nodes only, not attributes; a missing Highpass or Lowpass child leaves
            // that property null, and a repeated one replaces the earlier result.
            foreach (XmlNode child in xmlNode)
            {
                if (child.Name.EqualsIgnoreCase("Highpass"))
                {
                    info.HighpassInfo = PassInfo.Parse(child);
                }
                else if (child.Name.EqualsIgnoreCase("Lowpass"))
                {
                    info.LowpassInfo = PassInfo.Parse(child);
                }
            }
            return info;
        }
    }

    /// <summary>
    /// Appearance of a body: background colour, optional image path and size.
    /// </summary>
    public class BodyInfo
    {
        public BodyInfo()
        {
            // A body with no size attribute is 48 by 48 with a transparent background and no
            // image.
            Size = new Size(48, 48);
            BackColor = Color.Transparent;
            ImagePath = null;
        }

        public Color BackColor { get; set; }

        public string ImagePath { get; set; }

        public SizeF Size { get; set; }

        public static BodyInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }

            var info = new BodyInfo();
            if (xmlNode.Attributes == null)
            {
                return info;
            }

            // Each attribute is checked against the three names in turn; any other attribute is
            // skipped.
            foreach (XmlAttribute attr in xmlNode.Attributes)
            {
                if (attr.Name.EqualsIgnoreCase("imagePath"))
                {
                    info.ImagePath = attr.Value;
                }
                else if (attr.Name.EqualsIgnoreCase("size"))
                {
                    // Passes the same 48 by 48 value the constructor uses as the fallback argument
                    // to ToSizeF.
                    info.Size = attr.Value.ToSizeF(new SizeF(48, 48));
                }
                else if (attr.Name.EqualsIgnoreCase("backColor"))
                {
                    info.BackColor = attr.Value.ToColor();
                }
            }
            return info;
        }
    }
}
