using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.General
{
    /// <summary>
    /// A firmware or file version such as 3.2.1 or 3.2.1.45, read from a version string or from a
    /// firmware file name such as "psx4d_v3.2.1.frm". A version pattern from the configuration may
    /// end in "*" (3.2.*), which matches every version that starts the same way.
    /// </summary>
    public class FileVersion : IComparable<FileVersion>
    {
        private static readonly Regex VersionPattern = new Regex(@"(\d+)(?:\.(\d+|\*))?(?:\.(\d+|\*))?(?:\.(\d+|\*))?");

        /// <summary>The components; -1 stands for a wildcard or a missing component.</summary>
        private readonly int[] parts;

        /// <summary>What followed the version in a file name ("_build"); null when made from numbers.</summary>
        private readonly string suffix;

        private FileVersion(int[] parts, string suffix = null)
        {
            this.parts = parts;
            this.suffix = suffix;
        }

        public FileVersion(Version version)
            : this(new[] { version.Major, version.Minor, version.Build, version.Revision })
        {
        }

        public FileVersion(int major, int minor)
            : this(new[] { major, minor, -1, -1 })
        {
        }

        public FileVersion(int major, int minor, int build)
            : this(new[] { major, minor, build, -1 })
        {
        }

        public FileVersion(int major, int minor, int build, int revision)
            : this(new[] { major, minor, build, revision })
        {
        }

        /// <summary>A version written as a number (1.119 is 1.119), the inverse of ToDouble.</summary>
        public static implicit operator FileVersion(double value)
        {
            return Parse(value.ToString("0.0##########", CultureInfo.InvariantCulture));
        }

        public static implicit operator Version(FileVersion version)
        {
            return version != null ? version.Version : null;
        }

        /// <summary>
        /// Reads the first dotted number in the text (after a "v" in a file name); null when the
        /// text holds none.
        /// </summary>
        public static FileVersion Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            int v = text.LastIndexOf("_v", StringComparison.OrdinalIgnoreCase);
            string version = v >= 0 ? text.Substring(v + 2) : text;
            Match match = VersionPattern.Match(version);
            if (!match.Success)
                return null;
            int[] parts = new int[4];
            for (int i = 0; i < 4; i++)
            {
                Group group = match.Groups[i + 1];
                parts[i] = group.Success && group.Value != "*" ? int.Parse(group.Value, CultureInfo.InvariantCulture) : -1;
            }
            // What follows the version in a file name up to its extension stays with it:
            // "psx1204d_v2.100_build.frm" reads "2.100" and "_build".
            return new FileVersion(parts, Regex.Match(version.Substring(match.Index + match.Length), @"^_[^.]*").Value);
        }

        /// <summary>The version with missing components as 0.</summary>
        public Version Version
        {
            get
            {
                return new Version(Math.Max(parts[0], 0), Math.Max(parts[1], 0), Math.Max(parts[2], 0), Math.Max(parts[3], 0));
            }
        }

        /// <summary>True when this version is above other; every version is newer than null.</summary>
        public bool IsNewerThan(FileVersion other)
        {
            return other == null || CompareTo(other) > 0;
        }

        /// <summary>
        /// Whether the two versions agree in every component that both give; a wildcard or
        /// missing component agrees with anything.
        /// </summary>
        public bool IsMatch(FileVersion other)
        {
            if (other == null)
                return false;
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i] >= 0 && other.parts[i] >= 0 && parts[i] != other.parts[i])
                    return false;
            }
            return true;
        }

        /// <summary>Major and minor as a number, 3.25 for version 3.25.</summary>
        public double ToDouble()
        {
            return double.Parse(Math.Max(parts[0], 0) + "." + Math.Max(parts[1], 0), CultureInfo.InvariantCulture);
        }

        public int CompareTo(Version other)
        {
            return other == null ? 1 : CompareTo(new FileVersion(other));
        }

        public int CompareTo(FileVersion other)
        {
            if (other == null)
                return 1;
            for (int i = 0; i < parts.Length; i++)
            {
                int a = Math.Max(parts[i], 0);
                int b = Math.Max(other.parts[i], 0);
                if (a != b)
                    return a.CompareTo(b);
            }
            return 0;
        }

        public override bool Equals(object obj)
        {
            FileVersion other = obj as FileVersion;
            return other != null && CompareTo(other) == 0;
        }

        public override int GetHashCode()
        {
            return Version.GetHashCode();
        }

        public static bool operator ==(FileVersion a, FileVersion b)
        {
            return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        }

        public static bool operator !=(FileVersion a, FileVersion b)
        {
            return !(a == b);
        }

        /// <summary>
        /// The version as the hardware manager shows it and names its files ("&lt;prefix&gt;_" +
        /// this + extension): the minor in three digits when it has only major and minor
        /// ("v2.100", 0.0 gives "v0.000"), else "v1.2.3", with a file name's suffix ("_build").
        /// </summary>
        public override string ToString()
        {
            string text = "v" + (parts[0] < 0 ? "*" : parts[0].ToString(CultureInfo.InvariantCulture));
            for (int i = 1; i < parts.Length; i++)
            {
                if (parts[i] < 0)
                {
                    if (i < parts.Length - 1 && parts[i + 1] >= 0)
                        text += ".*";
                    continue;
                }
                bool twoParts = i == 1 && parts[2] < 0 && parts[3] < 0;
                text += "." + parts[i].ToString(twoParts ? "000" : "0", CultureInfo.InvariantCulture);
            }
            return text + suffix;
        }
    }
}
