using Norvivex.Creator.Net.UDP;

namespace Norvivex.Creator.Nodes.VOIP
{
    /// <summary>
    /// The dialer's VoIP actions, numbered as the DSP's action codes (VoIPAction) that
    /// InfernoEsp.SendVoIPActionReq turns into the request text.
    /// </summary>
    public enum VoIPActionIds
    {
        VOIP_VOIP_CALL_ID = VoIPAction.SIP_DIAL,
        VOIP_ANSWER_CALL_ID = VoIPAction.SIP_ANSWER,
        VOIP_END_CALL_ID = VoIPAction.SIP_HANGUP,
        // The DSP takes a new SIP setup by resetting its VoIP line.
        VOIP_IP_CFG_ID = VoIPAction.SIP_RESET,
        VOIP_TRANSFER_CALL_ID = VoIPAction.SIP_TRANSFER_TO,
        // A key sent during a call goes as a flash with the key's text.
        VOIP_DIALKEY_ID = VoIPAction.SIP_FLASH,
    }
}
