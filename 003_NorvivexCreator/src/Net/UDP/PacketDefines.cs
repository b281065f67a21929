namespace Norvivex.Creator.Net.UDP
{
    /// <summary>
    /// The frame markers of the text replies that the devices send over UDP.
    /// </summary>
    public enum PacketDefines
    {
        STX = 0x02,
        ETX = 0x03,
    }
}
