using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// State of the AEC card's firmware in a DSP: the status number of the AECS reply and the
    /// version of the AECV reply.
    /// </summary>
    public class AecFirmwareStatusInfo
    {
        /// <summary>
        /// The status numbers of the AECS reply ("\x02status=n\x03").
        /// </summary>
        public enum AecUpdateStatus
        {
            UpToDate = 0,
            Tftp = 1,
            Rebooting = 2,
            Transferring = 3,
            TransferComplete = 4,
            Flashing = 5,
            FlashSuccess = 6,
            FlashFailed = 7,
            Complete = 8,
            ErrorGettingHostAddress = 9,
            ErrorFindingFile = 10,
        }

        public AecFirmwareStatusInfo(ESP esp, FileVersion firmwareVersion, AecUpdateStatus updateStatus)
        {
            ESP = esp;
            FirmwareVersion = firmwareVersion;
            UpdateStatus = updateStatus;
        }

        public ESP ESP { get; private set; }

        public FileVersion FirmwareVersion { get; private set; }

        public AecUpdateStatus UpdateStatus { get; private set; }

        /// <summary>
        /// True while an update runs in the card (download through flash, before it ends).
        /// </summary>
        public bool UpdatePending
        {
            get { return UpdateStatus >= AecUpdateStatus.Tftp && UpdateStatus <= AecUpdateStatus.FlashSuccess; }
        }
    }
}
