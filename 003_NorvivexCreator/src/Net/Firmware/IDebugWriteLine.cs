namespace Norvivex.Creator.Net.Firmware
{
    /// <summary>
    /// DebugWriteLine interface for debug popup window
    /// </summary>
    public interface IDebugWriteLine
    {
        /// <summary>
        /// With no type given, a line is treated as Nonmessage and shown in white.
        /// </summary>
        void debugWriteLine(string message, DebugMessageType type = DebugMessageType.Nonmessage);
    }
}
