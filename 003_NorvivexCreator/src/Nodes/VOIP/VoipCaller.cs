using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Nodes.VOIP
{
    /// <summary>
    /// Wraps one VoIP receive block on a DSP; every command is addressed by the block's label and
    /// returns only a status text.
    /// </summary>
    public class VoipCaller
    {
        public InfernoEsp OwnerDsp { get; private set; }
        public VoipRx VoipRxBlock { get; private set; }
        public string LabelString 
        { 
            get 
            { 
                // The object cast compares references directly, bypassing any overloaded != on the
                // block type.
                if (VoipRxBlock != null)
				    return VoipRxBlock.LabelString;
                else 
                    return string.Empty;
            }    
        }
        /// <summary>
        /// Stored for callers only; no command sent here uses it.
        /// </summary>
        public int ChannelIndex { get; private set; }

        public VoipCaller(InfernoEsp ownerDsp, VoipRx voipRxBlock, int channelIndex)
        {
            OwnerDsp = ownerDsp;
            VoipRxBlock = voipRxBlock;
            ChannelIndex = channelIndex;
        }

        /// <summary>
        /// Send a command to DSP (set VoIP any parameter)
        /// </summary>
        /// <param name="str">configuration text</param>
        /// <returns>
        /// a string that should be written to debug, because the text is not displayed anywhere in the UI
        ///</returns>
        public string ConfigureVoip(string str)
        {
            // With no receive block the label is empty, yet the request is still sent.
            OwnerDsp.SendVoIPActionReq(LabelString, (int)VoIPActionIds.VOIP_IP_CFG_ID, str);
            return $"Configure VoIP\r\n  \"{str}\"";
        }

        /// <summary>
        /// Send voip req to DSP (Call Made to number)
        /// </summary>
        /// <param name="str">phone number</param>
        /// <returns>
        /// a string that should be written to debug, because the text is not displayed anywhere in the UI
        ///</returns>
        public string MakeVoipCall(string str)
        {
            OwnerDsp.SendVoIPActionReq(LabelString, (int)VoIPActionIds.VOIP_VOIP_CALL_ID, str);
            return $"Call Made to \"{str}\"";
        }

        /// <summary>
        /// Commands without an argument send an empty string as the payload.
        /// </summary>
        public string EndVoipCall()
        {
            OwnerDsp.SendVoIPActionReq(LabelString, (int)VoIPActionIds.VOIP_END_CALL_ID, string.Empty);
            return "Call Ended";
        }

        public string AnswerVoipCall()
        {
            OwnerDsp.SendVoIPActionReq(LabelString, (int)VoIPActionIds.VOIP_ANSWER_CALL_ID, string.Empty);
            return "Call Answered";
        }

        public string TransferVoipCall(string str)
        {
            OwnerDsp.SendVoIPActionReq(LabelString, (int)VoIPActionIds.VOIP_TRANSFER_CALL_ID, str);
            return $"Call Transferred to \"{str}\"";
        }

        public string SendVoipDialKey(string str)
        {
            OwnerDsp.SendVoIPActionReq(LabelString, (int)VoIPActionIds.VOIP_DIALKEY_ID, str);
            return $"Dial Key \"{str}\" Sent";
        }

        /// <summary>
        /// Sends the same dial-key action and text as SendVoipDialKey; the two differ only by name.
        /// </summary>
        public string SendSingleDigitKey(string str)
        {
            OwnerDsp.SendVoIPActionReq(LabelString, (int)VoIPActionIds.VOIP_DIALKEY_ID, str);
            return $"Dial Key \"{str}\" Sent";
        }
    }
}
