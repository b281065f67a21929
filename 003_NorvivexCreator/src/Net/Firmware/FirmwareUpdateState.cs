/*
 * Fixed integer codes for firmware update stages, visible only within this assembly.
 */
namespace Norvivex.Creator.Net.Firmware
{
    enum FirmwareUpdateState
    {
        Unknown = 0,
        Starting = 1,
        Sending = 2,
        Rebooting = 3
    }
}
