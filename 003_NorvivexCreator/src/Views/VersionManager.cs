/*
 * Base for the classes that find the firmware versions available for a device. It gives them a
 * loader that turns the file names in a folder into FileVersion values, and a match condition that
 * decides which network devices a manager takes. Callers use Handle; subclasses supply
 * ResolveVersion, which fills the version cell and reports the newest version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace Norvivex.Creator.Views
{
    using Norvivex.Creator.Nodes;
    using Norvivex.Creator.Nodes.Devices;
    using General;
	using Net.Dante;

    internal abstract class VersionManager
    {
        private Func<NetworkDevice, bool> _matchCondition;

        public VersionManager(Func<NetworkDevice, bool> matchCondition)
        {
            _matchCondition = matchCondition;
        }

        protected FileVersion[] LoadVersionsFromPath(string path, string searchPattern, Func<string, bool> validatePath = null)
        {
            // Paths come back prefixed with path, which Replace strips. For example, with path
            // "dir\", the file "dir\x" becomes "x" before parsing. Every file in the result must
            // parse, or FileVersion.Parse decides what happens.
            IEnumerable<string> files = Directory.GetFiles(path, searchPattern);
            if (validatePath != null)
            {
                files = files.Where(x => validatePath(x));
            }
            return files.Select(x => FileVersion.Parse(x.Replace(path, String.Empty))).ToArray();
        }

        public bool Handle(NetworkDevice node,
                           DataGridViewComboBoxCell availableVersions,
                           FileVersion deviceVersionNumber,
                           out FileVersion latestVersion,
                           ref bool isOutOfDate)
        {
            // A false return means this manager does not take the device: latestVersion is null
            // and isOutOfDate is left unchanged, so a caller can try the next manager.
            if (!_matchCondition(node))
            {
                latestVersion = null;
                return false;
            }

            return ResolveVersion(availableVersions, deviceVersionNumber, out latestVersion, ref isOutOfDate);
        }

		/// <summary>
		/// Dante devices skip the match condition and go straight to ResolveVersion.
		/// </summary>
		public bool Handle(DanteDevice node, DataGridViewComboBoxCell availableVersions, FileVersion deviceVersionNumber, out FileVersion latestVersion, ref bool isOutOfDate)
		{
			return this.ResolveVersion(availableVersions, deviceVersionNumber, out latestVersion, ref isOutOfDate);
		}

        protected abstract bool ResolveVersion(DataGridViewComboBoxCell availableVersions,
                                               FileVersion deviceVersionNumber,
                                               out FileVersion latestVersion,
                                               ref bool isOutOfDate);
    }
}
