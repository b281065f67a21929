/*
 * Implements the Inferno-family processor node: device capability flags, AEC firmware queries over
 * UDP, PSTN and VoIP control messages, and keeping PSTN transmit nodes in step with their receive
 * nodes. The AEC queries open a fresh UDP client for each command, send a short text command and
 * parse the framed reply with a regular expression; the status query also issues a version query.
 * PSTN and VoIP methods build an ActionMessage addressed from the Creator (ID 0) to this device's
 * target type and HardwareID, with the command parameters formatted as MA"label">n. Handlers on
 * the IDE form's NodeAdded and NodeRemoved events drive PumpPSTNActive, and OnLayerChanged
 * re-attaches them so each device in the drawing holds one subscription.
 */
using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.UDP;
using Norvivex.LegoLib;
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;

namespace Norvivex.Creator.Nodes.Devices
{
    public class InfernoEsp : ESP
    {
        public AecFirmwareStatusInfo.AecUpdateStatus _nextUpdateStatus;

        protected const string aecvCommand = "AECV";
        protected const string aecvCommandResponsePattern = @"^\x02version=(\d+\.\d+.\d+)\x03$";

        protected const string aecsCommand = "AECS";
        protected const string aecsCommandResponsePattern = @"\x02status=(\d+)\x03$";

        private const int InfernoDanteChannels = 64;

        #region Overloads
        /// <summary>
        /// Default routing slot limit for this family; subclasses in this namespace keep 12.
        /// </summary>
        protected override int RoutingSlotLimit()
        {
            return 12;
        }

        /// <summary>
        /// The target type here is used as the receiver address in every message this class sends,
        /// so a subclass override also changes where its commands go.
        /// </summary>
        protected override TargetType GetMyTargetType()
        {
            return TargetType.EX1280C;
        }

        /// <summary>
        /// Both AEC firmware queries return null at once when this is false, without touching the
        /// network.
        /// </summary>
        public override bool HasAec()
        {
            return true;
        }

        /// <summary>
        /// Device supports conferencing controls
        /// </summary>
        public virtual bool SupportsConferencing
        {
            get { return true; }
        }

        /// <summary>
        /// Device supports AV Endpoints / Av Control API / ADSP based hardware control
        /// </summary>
        public virtual bool SupportsAVEndpoints
        {
            get { return true; }
        }

        /// <summary>
        /// Device supports Conference Room Router functionality
        /// </summary>
        public virtual bool SupportsConferenceRoomRouter
        {
            get { return true; }
        }

        /// <summary>
        /// Subclasses lower this (for example to 8, or to 0 on a model without AEC).
        /// </summary>
        public virtual int AecChannelCount
        {
            get { return 12; }
        }

        /// <summary>
        /// Sends AECV and expects a whole reply such as STX "version=1.2.3" ETX; group 1 ("1.2.3")
        /// is handed to FileVersion.Parse. A missing, blank or non-matching reply gives null, the
        /// last case also logged.
        /// </summary>
        public override FileVersion GetAecFirmwareVersion()
        {
            if (!HasAec())
            {
                return null;
            }

            var reply = SendUdpCommand(aecvCommand);
            if (string.IsNullOrWhiteSpace(reply))
            {
                return null;
            }

            var match = Regex.Match(reply, aecvCommandResponsePattern, RegexOptions.CultureInvariant);
            if (!match.Success)
            {
                ApplicationLog.Debug($"Unexpected response to AECV command received ({reply})");
                return null;
            }

            return FileVersion.Parse(match.Groups[1].Captures[0].Value);
        }

        /// <summary>
        /// Sends AECS, reads a status number such as "status=2" (the pattern anchors only the end)
        /// and casts it to AecUpdateStatus. It then makes a second UDP round trip for the version,
        /// and a null version is still wrapped in the returned info.
        /// </summary>
        public override AecFirmwareStatusInfo GetAecFirmwareStatus()
        {
            if (!HasAec())
            {
                return null;
            }

            var reply = SendUdpCommand(aecsCommand);
            if (string.IsNullOrWhiteSpace(reply))
            {
                return null;
            }

            var match = Regex.Match(reply, aecsCommandResponsePattern, RegexOptions.CultureInvariant);
            if (!match.Success)
            {
                ApplicationLog.Debug($"Unexpected response to AECS command ({reply})");
                return null;
            }

            // int.Parse cannot fail here because the pattern only captures digits.
            var updateStatus = (AecFirmwareStatusInfo.AecUpdateStatus)int.Parse(match.Groups[1].Captures[0].Value);
            var firmwareVersion = GetAecFirmwareVersion();
            return new AecFirmwareStatusInfo(this, firmwareVersion, updateStatus);
        }

        /// <summary>
        /// Sends one command and waits for one datagram, with the same timeout for send and receive
        /// (750 ms unless given); port 9010 is used unless another is passed.
        /// </summary>
        protected string SendUdpCommand(string command, int port = 9010, int timeout = 750)
        {
            using (var customClient = new CreatorUdpClient())
            {
                customClient.SendTimeout = timeout;
                customClient.ReceiveTimeout = timeout;

                // The IPAddress property is parsed before the try, so a malformed address throws
                // to the caller instead of being logged and turned into null.
                var targetEndPoint = new IPEndPoint(System.Net.IPAddress.Parse(IPAddress), port);
                var remoteEndPoint = default(IPEndPoint);
                try
                {
                    customClient.SendTo(CreatorUdpClient.Encode.GetBytes(command), targetEndPoint);
                    var receiveData = CreatorUdpClient.Encode.GetString(customClient.Receive(ref remoteEndPoint));

                    ApplicationLog.Debug($"ReceiveData{(remoteEndPoint != null ? $"<---{remoteEndPoint.Address}({remoteEndPoint.Port})" : string.Empty)}: {receiveData}");

                    return receiveData;
                }
                catch (Exception e)
                {
                    ApplicationLog.Error(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Does nothing while disconnected. When the command needs a response, a missing reply
        /// throws a bare Exception and an error reply throws with the device's error message.
        /// </summary>
        public override void SendWinkReq()
        {
            if (!IsConnected)
            {
                return;
            }

            var sender = new Address(TargetType.CREATOR, 0);
            var receiver = new Address(GetMyTargetType(), HardwareID);
            var cmd = Command.WinkReq;

            var action = new ActionMessage(sender, receiver, cmd);
            var resp = Communicator.SendMessage(action);
            if (action.Command.NeedsResponse)
            {
                if (resp == null)
                {
                    throw new Exception();
                }

                if (resp.Command.IsError)
                {
                    throw new Exception(resp.Command.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// Builds a PSTN action for the named line: DIAL on label "L1" with argument "123" gives
        /// MA"L1"&gt;1="123", HANGUP gives MA"L1"&gt;3. An action outside the five handled values
        /// leaves the parameters empty. The string returned is empty on every path.
        /// </summary>
        public string SendPstnActionReq(string label, int action, string argument)
        {
            string result = string.Empty;
            if (!IsConnected)
            {
                return result;
            }

            var sender = new Address(TargetType.CREATOR, 0);
            var receiver = new Address(GetMyTargetType(), HardwareID);
            var cmd = Command.VoIPActionReq;
            string param = string.Empty;

            switch (action)
            {
                case (int)PSTN_ACTIONS.DIAL:
                    param = "MA" + "\"" + label + "\"" + ">1=" + "\"" + argument + "\"";
                    break;
                case (int)PSTN_ACTIONS.ANSWER:
                    param = "MA" + "\"" + label + "\"" + ">2=" + "\"" + argument + "\"";
                    break;
                case (int)PSTN_ACTIONS.HANGUP:
                    param = "MA" + "\"" + label + "\"" + ">3";
                    break;
                case (int)PSTN_ACTIONS.DIAL_FAVORITE:
                    param = "MA" + "\"" + label + "\"" + ">4";
                    break;
                case (int)PSTN_ACTIONS.RESET:
                    param = "MA" + "\"" + label + "\"" + ">6";
                    break;
            }
            cmd.Parameters = param;
            // With NeedsResponse false the send does not wait on a reply, so the checks below only
            // apply if that flag is changed.
            cmd.NeedsResponse = false;
            var action_msg = new ActionMessage(sender, receiver, cmd);

            // This null check comes after the connection check; disconnected or without a
            // communicator, nothing is sent.
            if (Communicator == null)
            {
                return result;
            }
            try
            {
                var resp = Communicator.SendMessage(action_msg);
                if (action_msg.Command.NeedsResponse)
                {
                    if (resp == null)
                    {
                        throw new Exception();
                    }

                    if (resp.Command.IsError)
                    {
                        throw new Exception(resp.Command.ErrorMessage);
                    }
                }
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("Command failed.", "ControlSpace Designer", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return result;
        }

        /// <summary>
        /// Queries the state of a PSTN line with MA"label"&gt;0&gt;1 and returns the raw parameter
        /// string of the reply; a missing or error reply throws, and when disconnected the empty
        /// string is returned without sending.
        /// </summary>
        public string SendPstnStateReq(string label)
        {
            string aState = string.Empty;
            if (!IsConnected)
            {
                return aState;
            }

            var sender = new Address(TargetType.CREATOR, 0);
            var receiver = new Address(GetMyTargetType(), HardwareID);
            var cmd = Command.VoIPStateReq;
            string param = "MA" + "\"" + label + "\"" + ">0>1";
            cmd.Parameters = param;
            cmd.NeedsResponse = true;
            var action = new ActionMessage(sender, receiver, cmd);

            var resp = Communicator.SendMessage(action);
            if (action.Command.NeedsResponse)
            {
                if (resp == null)
                {
                    throw new Exception();
                }

                if (resp.Command.IsError)
                {
                    throw new Exception(resp.Command.ErrorMessage);
                }
            }
            aState = resp.Command.Parameters;
            return aState;
        }

        /// <summary>
        /// VoIP actions are numbered from 0 (dial) where PSTN actions start at 1. SIP_ANSWER and
        /// SIP_FLASH append the argument unquoted, so ANSWER on "L1" with "2" gives MA"L1"&gt;1=2,
        /// while dial, hangup and transfer wrap it in quotes. Unknown actions send empty
        /// parameters; the return value is always empty.
        /// </summary>
        public string SendVoIPActionReq(string label, int action, string argument)
        {
            string result = string.Empty;
            if (!IsConnected)
            {
                return result;
            }

            var sender = new Address(TargetType.CREATOR, 0);
            var receiver = new Address(GetMyTargetType(), HardwareID);
            var cmd = Command.VoIPActionReq;
            string param = string.Empty;


            switch (action)
            {
                case (int)VoIPAction.SIP_DIAL:
                    param = "MA" + "\"" + label + "\"" + ">0=" + "\"" + argument + "\"";
                    break;
                case (int)VoIPAction.SIP_ANSWER:
                    param = "MA" + "\"" + label + "\"" + ">1=" + argument;
                    break;
                case (int)VoIPAction.SIP_HANGUP:
                    param = "MA" + "\"" + label + "\"" + ">2=" + "\"" + argument + "\"";
                    break;
                case (int)VoIPAction.SIP_DIAL_FAVORITE:
                    param = "MA" + "\"" + label + "\"" + ">3";
                    break;
                case (int)VoIPAction.SIP_RESET:
                    param = "MA" + "\"" + label + "\"" + ">4";
                    break;
                case (int)VoIPAction.SIP_TRANSFER_TO:
                    param = "MA" + "\"" + label + "\"" + ">5=" + "\"" + argument + "\"";
                    break;
                case (int)VoIPAction.SIP_FLASH:
                    param = "MA" + "\"" + label + "\"" + ">6=" + argument;
                    break;
            }
            cmd.Parameters = param;
            cmd.NeedsResponse = false;
            var action_msg = new ActionMessage(sender, receiver, cmd);

            // Unlike the PSTN action, there is no null check on Communicator and no catch here, so
            // any send failure reaches the caller.
            var resp = Communicator.SendMessage(action_msg);
            if (action_msg.Command.NeedsResponse)
            {
                if (resp == null)
                {
                    throw new Exception();
                }

                if (resp.Command.IsError)
                {
                    throw new Exception(resp.Command.ErrorMessage);
                }
            }


            return result;
        }


        /// <summary>
        /// Sends the same state query format as SendPstnStateReq and returns the reply's parameter
        /// string, throwing on a missing or error reply.
        /// </summary>
        public string SendVoIpStateReq(string label)
        {
            string aState = string.Empty;
            if (!IsConnected)
            {
                return aState;
            }

            var sender = new Address(TargetType.CREATOR, 0);
            var receiver = new Address(GetMyTargetType(), HardwareID);
            var cmd = Command.VoIPStateReq;
            string param = "MA" + "\"" + label + "\"" + ">0>1";
            cmd.Parameters = param;
            cmd.NeedsResponse = true;
            var action = new ActionMessage(sender, receiver, cmd);

            var resp = Communicator.SendMessage(action);
            if (action.Command.NeedsResponse)
            {
                if (resp == null)
                {
                    throw new Exception();
                }

                if (resp.Command.IsError)
                {
                    throw new Exception(resp.Command.ErrorMessage);
                }
            }

            aState = resp.Command.Parameters;
            return aState;
        }

        public override string[] SerializeNetListTriggerActionLinktable(NetworkNode ownerDSP, int linkNumber)
        {
            // VoipRx nodes need their list of serialized triggers to start at TrigOut[1]
            VoipRx.ResetTriggerIndices();
            return base.SerializeNetListTriggerActionLinktable(ownerDSP, linkNumber);
        }

        /// <summary>
        /// Inferno devices report 64 Dante channels.
        /// </summary>
        public override int ExpectedDanteChannels
        {
            get { return InfernoDanteChannels; }
        }

        public override bool IsInferno()
        {
            return true;
        }
        #endregion


        #region PSTN Support
        /// <summary>
        /// Sets the flag only on the first PstnTx owned by this device; if there is none, the call
        /// does nothing.
        /// </summary>
        public void EnablePSTN(bool enabled)
        {
            PstnTx item = IDEForm.Instance.GetAbstractNodesUnsorted()
                .OfType<PstnTx>()
                .Where(x => this == x.OwnerDSP)
                .FirstOrDefault();
            if (item != null)
            {
                item.PSTNActive = enabled;
            }
        }

        /// <summary>
        /// Reacts only to PstnRx or PstnTx nodes owned by this device; nodes of other devices and
        /// other node types are ignored.
        /// </summary>
        private void OnNodeAdded(object sender, Norvivex.Creator.Views.GraphDocEventArgs args)
        {
            // The verification requirements are mutual dependent.  The PstnTx node cares if there are any PstnRx with matching DSP owner
            // The PstnRx cares if there is a PstnTx with matching DSP owner.
            // Any time either of these updates, the other has to as well
            var rxNode = args.Node as PstnRx;
            var txNode = args.Node as PstnTx;
            if ((rxNode != null && this == rxNode.OwnerDSP) || (txNode != null && this == txNode.OwnerDSP))
            {
                PumpPSTNActive();
            }
        }

        /// <summary>
        /// Only the removal of an owned PstnRx matters; removing a PstnTx changes nothing here. The
        /// owned PstnTx, if any, is set back to active.
        /// </summary>
        private void OnNodeRemoved(object sender, Norvivex.Creator.Views.GraphDocEventArgs args)
        {
            // Original behavior -- if a PstnRx is deleted while initially "active" PstnTx should depopulate.  If a PstnRx is deleted
            // while active then the PstnTx should just tell us to reset its value.
            var argNode = args.Node as PstnRx;
            if (argNode != null && this == argNode.OwnerDSP)
            {
                PstnTx item = IDEForm.Instance.GetAbstractNodesUnsorted()
                    .OfType<PstnTx>()
                    .Where(x => this == x.OwnerDSP)
                    .FirstOrDefault();
                if (item != null)
                {
                    item.PSTNActive = true;
                }
            }
        }

        /// <summary>
        /// Copies the first owned PstnRx's PSTNActive onto the first owned PstnTx; if either is
        /// absent, nothing changes.
        /// </summary>
        public void PumpPSTNActive()
        {
            // Find a matching rx and tx pair.  If they exist the rx should be able to
            // tell the tx whether the "PSTNActive" boolean it holds should remain true (i.e. a related PstnRx node)
            var allNodes = IDEForm.Instance.GetAbstractNodesUnsorted();
            var rxItem = allNodes
                .OfType<PstnRx>()
                .Where(x => this == x.OwnerDSP)
                .FirstOrDefault();

            var txItem = allNodes
                .OfType<PstnTx>()
                .Where(x => this == x.OwnerDSP)
                .FirstOrDefault();
            if (rxItem != null && txItem != null)
            {
                txItem.PSTNActive = rxItem.PSTNActive;
            }
        }
        #endregion


        /// <summary>
        /// General OnAdded/OnRemoved callbacks are used to update PSTN properties
        /// based on the required presence of PstnRx
        /// </summary>
        #region construction/deconstruction

        ~InfernoEsp()
        {
            // Removing with a new delegate instance works because delegates compare equal by
            // target object and method.
            IDEForm.Instance.NodeAdded -= new Norvivex.Creator.Views.GraphDocEventHandler(OnNodeAdded);
            IDEForm.Instance.NodeRemoved -= new Norvivex.Creator.Views.GraphDocEventHandler(OnNodeRemoved);
        }

        public InfernoEsp()
            : base()
        {
            // The IDE form's event list holds this device, so the device stays alive until the
            // handlers are removed (OnLayerChanged removes them when it leaves its drawing).
            IDEForm.Instance.NodeAdded += new Norvivex.Creator.Views.GraphDocEventHandler(OnNodeAdded);
            IDEForm.Instance.NodeRemoved += new Norvivex.Creator.Views.GraphDocEventHandler(OnNodeRemoved);
        }

        /// <summary>
        /// A device that leaves its drawing lets go of the IDE form's events; one that enters it
        /// (again, as by undo) takes them once.
        /// </summary>
        protected override void OnLayerChanged(Northwoods.Go.GoLayer layer)
        {
            base.OnLayerChanged(layer);
            // Handlers are removed first so that entering a layer again cannot add a second
            // subscription; removing one that is not attached has no effect.
            IDEForm.Instance.NodeAdded -= new Norvivex.Creator.Views.GraphDocEventHandler(OnNodeAdded);
            IDEForm.Instance.NodeRemoved -= new Norvivex.Creator.Views.GraphDocEventHandler(OnNodeRemoved);
            if (layer != null)
            {
                IDEForm.Instance.NodeAdded += new Norvivex.Creator.Views.GraphDocEventHandler(OnNodeAdded);
                IDEForm.Instance.NodeRemoved += new Norvivex.Creator.Views.GraphDocEventHandler(OnNodeRemoved);
            }
        }
        #endregion

        /// <summary>
        /// In this class IsInferno is always true, so the first I/O slot must hold ANALOG12_8 or
        /// ANALOG4_4; a subclass that overrides this method can check its slots differently.
        /// </summary>
        protected override bool ValidateInputsOutputs(ESPAudioIOInfo info)
        {
            if (IsInferno())
            {
                NetworkNode.IOCardType slot1 = (NetworkNode.IOCardType)this[PROP_IOSLOT + 1];
                return slot1 == IOCardType.ANALOG12_8 || slot1 == IOCardType.ANALOG4_4;
            }

            return true;
        }

        /// <summary>
        /// Expands the combined ANALOG12_8 entry into two OUT4 entries followed by three IN4_STD
        /// entries, so the list must hold at least five entries in that case. Any other first entry
        /// leaves the list as it is.
        /// </summary>
        protected override void translateAnalogCardTypes(List<IOCardType> cardTypeList)
        {
            if (cardTypeList[0] == IOCardType.ANALOG12_8)
            {
                cardTypeList[0] = IOCardType.OUT4;
                cardTypeList[1] = IOCardType.OUT4;

                cardTypeList[2] = IOCardType.IN4_STD;
                cardTypeList[3] = IOCardType.IN4_STD;
                cardTypeList[4] = IOCardType.IN4_STD;
            }
        }

        #region Capabilities
        /// <summary>
        /// Capability flags default to true; subclasses turn off what their hardware lacks.
        /// </summary>
        public virtual bool HasPSTN
        {
            get { return true; }
        }

        public virtual bool HasVOIP
        {
            get { return true; }
        }

        public virtual bool HasAnalogIO
        {
            get { return true; }
        }

        public virtual bool HasAmpLink
        {
            get { return true; }
        }

        public virtual bool HasUSB
        {
            get { return true; }
        }
        #endregion
    }
}
