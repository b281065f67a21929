namespace Norvivex.Creator.Net.Firmware.Aec
{
    /// <summary>
    /// status of the AEC module's firmware upgrade
    /// </summary>
    public enum AecUpdateStatus
    {
        /// <summary>
        /// means the process completed the firmware install step and scheduled a reboot
        /// </summary>
        RebootRequired,

        /// <summary>
        /// means the AEC started a reboot and a downtime should occur...
        /// </summary>
        Rebooting,

        /// <summary>
        /// means the package has been downloaded
        /// </summary>
        Downloading,

        /// <summary>
        /// means the package has been copied to the /tmp dir in the AEC
        /// </summary>
        Copying,

        /// <summary>
        /// means the installation process has started (transferring firmware to iCE43)
        /// </summary>
        Installing,

        /// <summary>
        /// means the AEC completed firmware download & install
        /// </summary>
        Completed,

        /// <summary>
        /// means something bad happened...
        /// </summary>
        Failed,
    }
}
