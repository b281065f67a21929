/*
 * Adds a FirmwareUpdateState to the standard progress arguments, so a listener can tell which
 * phase of the update a percentage belongs to.
 */
using System.ComponentModel;

namespace Norvivex.Creator.Net.Firmware
{
    internal class FirmwareUpdateProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public FirmwareUpdateState State { get; private set; }

        public FirmwareUpdateProgressChangedEventArgs(FirmwareUpdateState state, int progressPercentage, object userState)
            : base(progressPercentage, userState)
        {
            this.State = state;
        }
    }
}
