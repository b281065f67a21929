namespace Telephony
{
    /// <summary>
    /// The call actions of a processor's PSTN dialer toolbar, as the action codes that
    /// InfernoEsp.SendPstnActionReq sends: making, answering and ending a call are the device's
    /// DIAL, ANSWER and HANGUP actions (Net.UDP.PSTN_ACTIONS). Ignoring a call and sending DTMF
    /// digits have codes of their own, which that request does not turn into device text.
    /// </summary>
    public enum DspPstnCallToolbar
    {
        MAKE_CALL = 1,
        ANSWER_CALL = 2,
        HANG_UP_CALL = 3,
        IGNORE_CALL = 5,
        SEND_DTMF = 7
    }
}
