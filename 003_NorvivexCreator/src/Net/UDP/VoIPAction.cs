namespace Norvivex.Creator.Net.UDP
{
    /// <summary>
    /// Actions of a DSP's SIP (VoIP) card; each value is the action code sent in the VoIP action
    /// request (MA"label">code).
    /// </summary>
    public enum VoIPAction
    {
        SIP_DIAL = 0,
        SIP_ANSWER = 1,
        SIP_HANGUP = 2,
        SIP_DIAL_FAVORITE = 3,
        SIP_RESET = 4,
        SIP_TRANSFER_TO = 5,
        SIP_FLASH = 6,
    }
}
