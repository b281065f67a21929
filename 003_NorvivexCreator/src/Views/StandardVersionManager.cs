/*
 * Holds the firmware versions found in one folder and compares a device against the newest of
 * them. The folder is scanned and the newest file is chosen once, in the constructor.
 * ResolveVersion then fills a grid combo cell with every loaded version, selects the newest and
 * reports whether the device is behind it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
    using Norvivex.Creator.General;
    using Norvivex.Creator.Nodes.Devices;

    internal class StandardVersionManager : VersionManager
    {
        private FileVersion[] _versions;

        protected FileVersion Latest { get; private set; }

        /// <summary>
        /// Returns null for an empty sequence, because the loop never assigns and pickedVersion
        /// stays null.
        /// </summary>
        protected static FileVersion PickLatest(IEnumerable<FileVersion> versions)
        {
            FileVersion pickedVersion = null;
            foreach (var version in versions)
            {
                if (version.IsNewerThan(pickedVersion))
                {
                    pickedVersion = version;
                }
            }

            return pickedVersion;
        }

        public StandardVersionManager(string path, string searchPattern, Func<NetworkDevice, bool> matchCondition, Func<string, bool> validatePath = null)
            : base(matchCondition)
        {
            _versions = LoadVersionsFromPath(path, searchPattern, validatePath);
            // Latest is null when no file matched, and ResolveVersion relies on that check.
            Latest = PickLatest(_versions);
        }

        protected override bool ResolveVersion(DataGridViewComboBoxCell availableVersions,
            FileVersion deviceVersionNumber,
            out FileVersion latestVersion,
            ref bool isOutOfDate)
        {
            // latest may not be initialized, we can skip
            if (Latest == null)
            {
                // With no files, the cell is left untouched and isOutOfDate keeps the caller's
                // value, yet true is returned so the device still counts as handled.
                latestVersion = null;
                return true;
            }

            isOutOfDate = Latest.IsNewerThan(deviceVersionNumber);
            latestVersion = Latest;

            // The whole list is offered, not only versions newer than the device.
            VersionHelper.PopulateVersionCombo(this._versions, availableVersions);

            availableVersions.Value = latestVersion.ToString();

            return true;
        }

        protected IList<FileVersion> Versions { get { return _versions; } }
    }
}
