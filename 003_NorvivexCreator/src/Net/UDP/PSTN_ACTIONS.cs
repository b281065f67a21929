namespace Norvivex.Creator.Net.UDP
{
    /// <summary>
    /// Actions of a DSP's PSTN card; each value is the action code sent in the VoIP action request
    /// (MA"label">code).
    /// </summary>
    public enum PSTN_ACTIONS
    {
        DIAL = 1,
        ANSWER = 2,
        HANGUP = 3,
        DIAL_FAVORITE = 4,
        RESET = 6,
    }
}
