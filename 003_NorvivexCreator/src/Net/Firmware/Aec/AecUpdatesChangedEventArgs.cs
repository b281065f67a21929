/*
 * Carries, in one change notification, the AEC updates added to and removed from the manager's
 * list.
 */
using System;
using System.Collections.Generic;

namespace Norvivex.Creator.Net.Firmware.Aec
{
    public class AecUpdatesChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Null lists become empty, so handlers can enumerate both without null checks.
        /// </summary>
        public AecUpdatesChangedEventArgs(IList<AecUpdate> addedUpdates, IList<AecUpdate> removedUpdates)
        {
            AddedUpdates = addedUpdates ?? new List<AecUpdate>();
            RemovedUpdates = removedUpdates ?? new List<AecUpdate>();
        }

        public IList<AecUpdate> AddedUpdates { get; private set; }
        public IList<AecUpdate> RemovedUpdates { get; private set; }
    }
}
