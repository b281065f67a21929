/*
 * Turns dialer actions into PSTN action requests on the owning DSP, each addressed by the label of
 * one PstnRx block. Each call method sends one request made of a toolbar action code cast to int
 * and an optional text argument. It then returns a short status text for display.
 */
using Telephony;

using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Nodes.PSTN
{
  //      This class defines the calling class for PSTN calls. PSTN calls need to reference a PstnRx block
  //      and the DSP that owns it. This class sends the call actions for that block to the DSP.
    public class PstnCaller
    {
        public InfernoEsp OwnerDsp { get; private set; }
        public PstnRx PstnRxBlock { get; private set; }

        public string LabelString
        {
            get
            {
                // Requests are addressed by this label. With no block set, the label is an empty
                // string rather than null.
                return (this.PstnRxBlock == null) ? string.Empty : PstnRxBlock.LabelString;
            }
        }

        /// <summary>
        /// Neither argument is checked. OwnerDsp must be set before any call method runs, since
        /// each one dereferences it.
        /// </summary>
        public PstnCaller(InfernoEsp ownerDsp, PstnRx pstnRx)
        {
            OwnerDsp = ownerDsp;
            PstnRxBlock = pstnRx;
        }

        /// <summary>
        /// The string is passed as the number to dial. For example, "123" yields the text Call Made
        /// to "123".
        /// </summary>
        public string MakePstnCall(string str)
        {
            OwnerDsp.SendPstnActionReq(this.LabelString, (int)DspPstnCallToolbar.MAKE_CALL, str);

            return "Call Made to \"" + str + "\"";
        }

        public string EndPstnCall()
        {
            // Hang-up, answer and ignore carry no argument, so an empty string is sent in its
            // place.
            OwnerDsp.SendPstnActionReq(this.LabelString, (int)DspPstnCallToolbar.HANG_UP_CALL, string.Empty);
            return "Call Ended";
        }

        public string AnswerPstnCall()
        {
            OwnerDsp.SendPstnActionReq(this.LabelString, (int)DspPstnCallToolbar.ANSWER_CALL, string.Empty);
            return "Call Answered";
        }

        public string IgnorePstnCall()
        {
            OwnerDsp.SendPstnActionReq(this.LabelString, (int)DspPstnCallToolbar.IGNORE_CALL, string.Empty);
            return "Call Ignored";
        }

        public string SendPstnDialKey(string str)
        {
            OwnerDsp.SendPstnActionReq(this.LabelString, (int)DspPstnCallToolbar.SEND_DTMF, str);
            return "Dial Key \"" + str + "\" Sent";

        }

        /// <summary>
        /// Sends the same SEND_DTMF request as SendPstnDialKey, with the key text unchanged; the
        /// dialer view model uses this method for keypad presses.
        /// </summary>
        public string SendSingleDigitKey(string str)
        {
            OwnerDsp.SendPstnActionReq(this.LabelString, (int)DspPstnCallToolbar.SEND_DTMF, str);
            return "Dial Key \"" + str + "\" Sent";
        }
    }
    
}
