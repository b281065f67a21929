/*
 * Picks which firmware files to offer a device when releases are split by one intermediate
 * version. Devices below that version are limited to files no newer than it. For all other
 * devices, and when no files were found, the choice falls back to the standard manager. The
 * standard manager's Latest and Versions, loaded once in its constructor, are reused here.
 */
namespace Norvivex.Creator.Views
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Norvivex.Creator.General;
    using Norvivex.Creator.Nodes;
    using Norvivex.Creator.Nodes.Devices;

    internal class IntermediateStageVersionManager : StandardVersionManager
    {
        /// <summary>
        /// True when major and minor agree and the rest is ignored, so 2.3.0 and 2.3.7 match but
        /// 2.4.0 does not.
        /// </summary>
        private static bool IsEssentialMatch(FileVersion v1, FileVersion v2)
        {
            return v1.Version.Major == v2.Version.Major &&
                v1.Version.Minor == v2.Version.Minor;
        }

        private FileVersion _intermediateVersion;

        /// <summary>
        /// The base gets no path filter, so every file matching searchPattern is loaded; a
        /// malformed intermediateVersion string fails here in FileVersion.Parse.
        /// </summary>
        public IntermediateStageVersionManager(string path, string searchPattern, string intermediateVersion, Func<NetworkDevice, bool> matchCondition)
            : base(path, searchPattern, matchCondition, null)
        {
            _intermediateVersion = FileVersion.Parse(intermediateVersion);
        }

        /// <summary>
        /// Reaches the restricted branch only when the intermediate version is not newer than
        /// Latest, the device is not newer than it, and the device does not share its major and
        /// minor.
        /// </summary>
        protected override bool ResolveVersion(DataGridViewComboBoxCell availableVersions, FileVersion deviceVersionNumber, out FileVersion latestVersion, ref bool isOutOfDate)
        {
            // Without a valid Latest instance there are no files available
            if (Latest == null)
            {
                return base.ResolveVersion(availableVersions, deviceVersionNumber, out latestVersion, ref isOutOfDate);
            }

            // Not all versions adhere to the intermediate rule
            // File version > Latest always latest
            // Intermediate device
            // Patch like versions
            if (_intermediateVersion.IsNewerThan(Latest) ||
                deviceVersionNumber.IsNewerThan(_intermediateVersion) ||
                 IsEssentialMatch(deviceVersionNumber, _intermediateVersion))
            {
                return base.ResolveVersion(availableVersions, deviceVersionNumber, out latestVersion, ref isOutOfDate);
            }

            // Set only on the restricted branch; the fallbacks above let the base decide.
            isOutOfDate = _intermediateVersion.IsNewerThan(deviceVersionNumber);

            // Keeps files sharing the intermediate major and minor plus anything older. With
            // intermediate 2.3, files 2.3.4 and 3.0.0 and a device on 1.8, only 2.3.4 stays, and
            // it becomes latestVersion.
            var versions = this.Versions.Where(x => IsEssentialMatch(_intermediateVersion, x) || _intermediateVersion.IsNewerThan(x));

            // At the beginning of the new clean release cycle it will happen that lastest == _intermediateVersion
            latestVersion = StandardVersionManager.PickLatest(versions);

            VersionHelper.PopulateVersionCombo(versions, availableVersions);

            availableVersions.Value = latestVersion.ToString();

            return true;
        }
    }
}
