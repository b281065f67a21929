namespace Norvivex.Creator.Net.Firmware
{
    /// <summary>
    /// debug message type
    /// 
    /// Outgoing messages will be cyan
    /// Incoming messages will be yellow
    /// Attempts at messages that did not work will be white
    /// </summary>
    public enum DebugMessageType
    {
        /// <summary>
        /// message text will be cyan
        /// </summary>
        Sent,

        /// <summary>
        /// message text will be yellow
        /// </summary>
        Received,

        /// <summary>
        /// message text will be white
        /// </summary>
        Nonmessage
    }
}
