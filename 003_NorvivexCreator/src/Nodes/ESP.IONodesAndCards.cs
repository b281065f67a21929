/*
 * Builds and manages the I/O blocks and expansion-card queries of an ESP device, and also covers
 * its PSXProxy status query, Dante subscription report, direct commands, form bookkeeping,
 * device-type caching, setup from a network scan and conversion to the ESP-00 II model. Node lists
 * come from one of two sources, chosen by the shared usePortIONodes flag: the blocks sitting on
 * the device's left and right ports, or the expansionCardManager. Most members return false, null
 * or nothing when that manager is absent, but a few use it unguarded. Node templates, project
 * settings, cursors and the owner window all come through the IDEForm.Instance singleton.
 */
namespace Norvivex.Creator.Nodes
{
    using Norvivex.Creator.Config;
    using Norvivex.Creator.ExpansionCards;
    using Norvivex.Creator.Forms;
    using Norvivex.Creator.General;
    using Norvivex.Creator.Net;
    using Norvivex.Creator.Net.Define;
    using Norvivex.Creator.Nodes.Shared;
    using Norvivex.Creator.Properties;
    using Norvivex.LegoLib;
    using Norvivex.Creator.Views;
    using IDE.Menus;
    using Northwoods.Go;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Linq;

    public partial class ESP : NetworkNode, ISoIPIOCommunication
    {
        /// <summary>
        /// Picks a node template by testing the card type in a fixed order, and the first match
        /// wins. The left port side takes the receive or input template and the right side the
        /// transmit or output one. Most matches work on the enum's name as a string, by prefix.
        /// Example: a card whose name starts with USB, on a right-side port, gets template "UsbTx"
        /// variant 3. The new block is then given CobraNet defaults where it carries card commons,
        /// and it is marked non-deletable.
        /// </summary>
        protected override IONode CreateIONode(PortInfo portInfo, IOCardType cardType)
        {
            NodeInfo nodeInfo;
            string cardTypeString;
            int instanceTypeNumber;

            // need to handle CobraNet Tx and Rx
            cardTypeString = cardType.ToString();
            // Surround cards use variant 0 of the Surround template on either side.
            if (cardType == IOCardType.SURROUND)
            {
                nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.Surround", 0);
            }
            else if (cardType.ToString().StartsWith("COBRANET"))
            {
                // Every type whose name begins with COBRANET lands here: the left side gets
                // CobranetRx and the right side gets CobranetTx.
                if (portInfo.Align == PortAlign.LEFT)
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.CobranetRx", 0);
                }
                else
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.CobranetTx", 0);
                }
            }
            else if ((IOCardType.OUT8_ADAT == cardType && TypeNumber == 1) || IOCardType.OUT4_ADAT == cardType)
            {
                // The OUT8_ADAT card counts here only when TypeNumber is 1, while OUT4_ADAT always
                // does. Both port sides get AmpLink variant 0.
                if (portInfo.Align == PortAlign.LEFT)
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.AmpLink", 0);
                }
                else
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.AmpLink", 0);
                }
            }
            else if (cardTypeString == "DANTE_MODULE" && TypeNumber == 1)
            {
                // DANTE_MODULE is tested on its own before the general DANTE prefix branch. With
                // any TypeNumber other than 1, it falls through to that branch and gets the same
                // Rx or Tx template.
                if (portInfo.Align == PortAlign.LEFT)
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.DanteRx", 0);
                }
                else
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.DanteTx", 0);
                }
            }
            else if (cardType.ToString().StartsWith("DANTE"))
            {
                // Catches every other card whose name starts with DANTE, including DANTE_MODULE
                // when TypeNumber is not 1.
                if (portInfo.Align == PortAlign.LEFT)
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.DanteRx", 0);
                }
                else
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.DanteTx", 0);
                }
            }
            else if (cardType.ToString().StartsWith("AEC"))
            {
                // AEC cards use variant 2 of the Input template on both sides.
                instanceTypeNumber = 2;
                if (portInfo.Align == PortAlign.LEFT)
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.Input", instanceTypeNumber);
                }
                else
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.Input", instanceTypeNumber);
                }
            }
            else if (cardType.ToString().StartsWith("USB"))
            {
                // USB cards use variant 3 of the UsbRx or UsbTx template.
                instanceTypeNumber = 3;
                if (portInfo.Align == PortAlign.LEFT)
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.UsbRx", instanceTypeNumber);
                }
                else
                {
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.UsbTx", instanceTypeNumber);
                }
            }
            else
            {
                // The default is variant 0, raised to 2 for IsRedline and to 3 for IsInferno. The
                // Inferno test runs second, so it wins if both are true. Example: an Inferno
                // device with a plain card on a left port gets Input variant 3.
                instanceTypeNumber = 0;
                if (portInfo.Align == PortAlign.LEFT)
                {
                    if (this.IsRedline())
                    {
                        instanceTypeNumber = 2;
                    }

                    if (this.IsInferno())
                    {
                        instanceTypeNumber = 3;
                    }

                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.Input", instanceTypeNumber);
                }
                else
                {
                    if (this.IsRedline())
                    {
                        instanceTypeNumber = 2;
                    }
                    if (this.IsInferno())
                    {
                        instanceTypeNumber = 3;
                    }

                    // The right side follows the same variant rules as the left, but uses the
                    // Output template.
                    nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.Output", instanceTypeNumber);
                }
            }

            // The cast uses 'as', so node is null when the created instance is not an IONode. Both
            // stream checks below then fail, and the method returns null.
            IONode node = AbstractNode.CreateInstance(nodeInfo, this) as IONode;

            if (node is ListenerStream)
            {
                ListenerStream rx = node as ListenerStream;
                // A receiving stream only gets a default CobraNet address, worked out from this
                // device's IP address and gateway mask, and only when it includes card commons.
                if (rx.IncludeCardCommonsInNetList)
                {
                    rx["cobraNetIpAddress"] = IDEForm.Instance.GetCobraNetDefaultIpAddress(this.IPAddress, this.GatewayMask);
                }
            }
            else if (node is TalkerStream)
            {
                TalkerStream tx = node as TalkerStream;
                if (tx.IncludeCardCommonsInNetList)
                {
                    // The flag is raised only for this one property assignment. Because it is
                    // lowered in finally, it never stays set after an exception.
                    IDEForm.Instance.overrideSendDuringObjectCreation = true;
                    try
                    {
                        tx["cobraNetIpAddress"] = IDEForm.Instance.GetCobraNetDefaultIpAddress(this.IPAddress, this.GatewayMask);
                    }
                    catch (System.Exception ex)
                    {
                        // A failure is logged and swallowed, so the Tx block is still returned,
                        // just without a default address.
                        ApplicationLog.Error(ex);
                        ApplicationLog.Debug("In NetworkNode.CreateIONode(), failed to get DefaultIpAddress");
                    }
                    finally
                    {
                        IDEForm.Instance.overrideSendDuringObjectCreation = false;
                    }
                }

                // Only need to set upon add.  on load/save, the property will be set
                if (!this.newCnTxAddedThisPass && tx.IncludeCardCommonsInNetList)
                {
                    // The default bundle goes only to the first card-common Tx block while
                    // newCnTxAddedThisPass is false. Once the flag is true, later Tx blocks keep
                    // whatever bundle they already have.
                    tx[DigitalStream.PROP_BUNDLE] = IDEForm.Instance.GetCobraNetTxDefaultBundle(tx);
                    this.newCnTxAddedThisPass = true;
                }
            }

            if (node != null)
            {
                // Card-created blocks cannot be deleted by the user. AddHideableNode and
                // AddIONodeForPaste mark their blocks deletable instead.
                node.Deletable = false;
                return node;
            }
            else
            {
                return null;
            }
        }

        protected override Norvivex.Creator.Forms.AbstractForm CreateNodeForm()
        {
            // The device itself gets no node form from this factory. That is why CloseAllForms and
            // GetAllForms both null-check NodeForm.
            return null;
        }

        public bool HasInputs()
        {
            // This is the UI-level check before going online. It shows an error box naming the
            // device's label and returns false when no input nodes exist. HasOutputs does the same
            // for outputs.
            if (!this.HasInputNodes())
            {
                MessageBox.Show("ESP [" + this.LabelString + "] has no input cards. Cannot go online", "No Inputs", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public void CreateShowPSXProxiesMenu(ContextMenu contextMenu)
        {
            // The item stays disabled unless the project is online and this device is connected.
            MenuItemEx item = new MenuItemEx("Show PSXProxies...", this.OnMenuShowPsxProxiesList, Shortcut.None);
            contextMenu.MenuItems.Add(item);
            item.Enabled = (IDEForm.Instance.IsOnline && IsConnected);
        }
        /// <summary>
        /// Asks the device for its PSXProxy status and returns the reply's parameter text. The
        /// result is null when the device is not connected, when no reply arrives, or when an
        /// exception is thrown.
        /// </summary>
        private string SendPSXProxyListReq()
        {
            if (!IsConnected) return null;

            string psxPoxyParameterList = null;

            try
            {
                // The message is addressed to the CREATOR target at index 0 and comes from this
                // device's own target type and HardwareID. SendDirectCommand uses the same
                // addressing.
                Address target = new Address(TargetType.CREATOR, 0);
                Address source = new Address(this.GetMyTargetType(), this.HardwareID);

                Command psxProxyStatus = Command.PSXProxiesStatus;

                ActionMessage actionMessage = new ActionMessage(target, source, psxProxyStatus);
                ActionMessage replyMessage = Communicator.SendMessage(actionMessage);

                // if command answer then is should come as a reply
                if (actionMessage.Command.NeedsResponse)
                {
                    if (replyMessage == null)
                    {
                        psxPoxyParameterList = null;
                    }
                    else if (replyMessage.Command.IsError)
                    {
                        ApplicationLog.Debug(replyMessage.Command.ErrorMessage);
                        psxPoxyParameterList = null;
                    }
                }

                // Whatever the branch above decided, any reply that carries a command supplies its
                // Parameters as the result, and that includes error replies.
                if ((replyMessage != null) && (replyMessage.Command != null))
                    psxPoxyParameterList = replyMessage.Command.Parameters;
            }
            catch (System.Exception ex)
            {
                // Exceptions are only logged at debug level, and the result stays null.
                ApplicationLog.Debug(ex.ToString());
            }

            return (psxPoxyParameterList);
        }

        protected void OnMenuShowPsxProxiesList(object sender, EventArgs args)
        {
            // One dialog is kept per device and reused, and a new one is made only after the old
            // one is disposed. The main IDE window owns it.
            if ((_psxProxiesListForm == null) || _psxProxiesListForm.IsDisposed)
                _psxProxiesListForm = new PSXProxiesDialog(this) { Owner = IDEForm.Instance };

            // SendPSXProxyListReq blocks until the reply comes, so the wait cursor covers the
            // whole request.
            IDEForm.SetWaitCursor();
            string psxPoxyParameterList = SendPSXProxyListReq();
            IDEForm.SetDefaultCursor();
            if (psxPoxyParameterList == null)
            {
                MessageBox.Show("Failed to retrieve list of running PSXProxy.", "PSXProxy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The dialog parses the raw parameter text itself. A null or empty list produces the
            // "none running" message instead of an empty window.
            List<PSXProxiesDialog.PSXProxyStatus> psxPoxyStatusArray = _psxProxiesListForm.ParsePSXProxyList(psxPoxyParameterList);

            if (psxPoxyStatusArray == null || psxPoxyStatusArray.Count == 0)
            {
                MessageBox.Show("No PSXProxy is running on this device.", "PSXProxy", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            _psxProxiesListForm.InitializePSXProxyList(psxPoxyStatusArray);
            _psxProxiesListForm.Show();
            _psxProxiesListForm.Activate();
            // The grid is made read-only after the list is loaded and the window is shown.
            _psxProxiesListForm.dataGridView.ReadOnly = true;
        }

        public bool CanAssignedPSXProxy()
        {
            // The list is created on first use, so the Count check below never meets null.
            if (AssignedPSXProxyLists == null) AssignedPSXProxyLists = new System.Collections.Generic.List<Gonzo>();

            // The limit is 12 assignments for an Inferno device and the INFERNO_PSTN_SLOT constant
            // for any other type. A device with TypeNumber 0 never accepts one. Example: an
            // Inferno device with 12 proxies already assigned returns false.
            int n = IsInferno() ? 12 : ESP.INFERNO_PSTN_SLOT;

            if (AssignedPSXProxyLists.Count >= n || TypeNumber == 0)
            {
                return false;
            }

            return true;
        }

        public bool HasOutputs()
        {
            if (!this.HasOutputNodes())
            {
                MessageBox.Show("ESP [" + this.LabelString + "] has no output cards. Cannot go online", "No Outputs", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public override bool HasInputNodes()
        {
            // This always asks the expansion-card manager, even while usePortIONodes is set,
            // whereas GetInputNodes switches source on that flag.
            return (expansionCardManager != null && expansionCardManager.HasInputNodes());
        }
        public override IONode[] GetInputNodes()
        {
            // In port mode, the result is the blocks on the left ports, which may be an empty
            // array. In card mode, it is the manager's list, or null when there is no manager, so
            // callers must handle both null and empty.
            if (usePortIONodes)
            {
                return GetPortInputNodes();
            }
            return (expansionCardManager != null) ? expansionCardManager.GetInputNodes() : null;
        }

        //******************************************************************
        // Checks hardware config for output cards

        public override bool HasOutputNodes()
        {
            return (expansionCardManager != null && expansionCardManager.HasOutputNodes());
        }

        //******************************************************************
        // Fetches an array of all Surround cards

        public override Surround[] GetSurroundNodes()
        {
            return (expansionCardManager != null) ? expansionCardManager.GetSurroundNodes() : null;
        }

        //******************************************************************
        // Fetches an array of all output cards

        public override IONode[] GetOutputNodes()
        {
            // In port mode, the output list also picks up the variable AmpLink blocks. See
            // GetPortOutputNodes.
            if (usePortIONodes)
            {
                return GetPortOutputNodes();
            }

            return (expansionCardManager != null) ? expansionCardManager.GetOutputNodes() : null;
        }

        public override IONode[] GetIONodes()
        {
            // Both GetIONodes overloads ignore usePortIONodes and always read from the manager,
            // returning null when it is absent.
            return (expansionCardManager != null) ? expansionCardManager.GetIONodes() : null;
        }

        public override IONode[] GetIONodes(int slotIndex)
        {
            return (expansionCardManager != null) ? expansionCardManager.GetIONodes(slotIndex) : null;
        }

        public override bool HasCobranetCard()
        {
            // Each card query below is false or null when there is no manager, and otherwise
            // passes straight to it.
            return (expansionCardManager != null && expansionCardManager.HasCobranetCard());
        }

        public override bool HasDigitalCard()
        {
            return (expansionCardManager != null && expansionCardManager.HasDigitalCard());
        }

        public override bool HasDanteDigitalCard()
        {
            return (expansionCardManager != null && expansionCardManager.HasDanteDigitalCard());
        }

        public override DigitalStream GetCobranetCard()
        {
            return (expansionCardManager != null) ? expansionCardManager.GetCobranetCard() : null;
        }

        public override ExpansionCard GetDanteCard()
        {
            return (expansionCardManager != null) ? expansionCardManager.GetDanteCard() : null;
        }

        public override void SetUsePortNodes(bool value)
        {
            // A device read from a file leaves its port blocks in use: its card streams take the
            // blocks that the file put on their ports.
            if (usePortIONodes && !value)
            {
                AdoptPortNodesIntoCardStreams();
            }
            usePortIONodes = value;
        }

        /// <summary>
        /// Each channel of a card stream becomes the block on its port (the one read from the
        /// file); the block that the card made when its slot was read leaves the view.
        /// </summary>
        private void AdoptPortNodesIntoCardStreams()
        {
            // Without a manager or its card list, nothing is adopted and the port blocks stay as
            // they were.
            if (expansionCardManager == null || expansionCardManager.expansionCards == null)
            {
                return;
            }
            foreach (ExpansionCard card in expansionCardManager.expansionCards)
            {
                if (card == null)
                {
                    continue;
                }
                // Both the receive side (left) and the send side (right) of every card are walked.
                foreach (PortAlign align in new[] { PortAlign.LEFT, PortAlign.RIGHT })
                {
                    for (int streamIndex = 0; streamIndex < card.NumCardStreams(align); streamIndex++)
                    {
                        ChannelAudioStream stream = card.GetStream(align, streamIndex) as ChannelAudioStream;
                        // Streams that are not channel streams, or that have no channel list, are
                        // skipped.
                        if (stream == null || stream.GetChannels() == null)
                        {
                            continue;
                        }
                        for (int channel = 0; channel < stream.GetChannels().Count; channel++)
                        {
                            NodePort port = stream.GetPort(channel);
                            IONode made = stream.GetChannel(channel);
                            // A channel is left alone when its port has no block or already holds
                            // the card's own block. That makes a repeated call change nothing.
                            if (port == null || port.IONode == null || port.IONode == made)
                            {
                                continue;
                            }
                            // The port's block replaces the channel first, and only then is the
                            // card-made block removed from its document. This leaves exactly one
                            // block per channel in the view.
                            stream.AddChannel(port.IONode, channel);
                            if (made != null && made.Document != null)
                            {
                                made.Document.Remove(made);
                            }
                        }
                    }
                }
            }
        }
        public IONode[] GetPortInputNodes()
        {
            // Blocks are collected in port order and empty ports are skipped, so the result is
            // never null, only possibly empty.
            List<IONode> inputNodeList = new List<IONode>();
            foreach (NodePort port in LeftPorts)
            {
                if (port != null && port.IONode != null)
                {
                    inputNodeList.Add(port.IONode);
                }
            }

            return inputNodeList.ToArray();
        }

        public IONode[] GetPortOutputNodes()
        {
            List<IONode> outputNodeList = new List<IONode>();
            foreach (NodePort port in RightPorts)
            {
                if (port != null && port.IONode != null)
                {
                    outputNodeList.Add(port.IONode);
                }
            }

            // Unlike the input counterpart, this needs expansionCardManager to be set, because it
            // is called without a null check.
            IONode[] ampLinkArray = expansionCardManager.GetVariableAmpLinkNodes();
            if (ampLinkArray != null)
            {
                foreach (IONode ampLink in ampLinkArray)
                {
                    // The Contains check keeps an AmpLink block that already sits on a right port
                    // from being listed twice.
                    if (!outputNodeList.Contains(ampLink))
                        outputNodeList.Add(ampLink);
                }
            }

            return outputNodeList.ToArray();
        }

        /// <summary>The block's menu with the Dante items of a processor with a Dante card.</summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // The base menu is built first, and the Dante items are appended to it.
            ContextMenu contextMenu = base.CreateContextMenu(fromGraphView);
            CreateDanteContextMenuOptions(contextMenu, fromGraphView);
            return contextMenu;
        }

        protected override void OnTransferDanteSubscriptions(object sender, EventArgs args)
        {
            // Both menu handlers pass straight on to the public methods below, so the menu and
            // direct callers share one path.
            TransferDanteCardSubscriptions();
        }

        protected override void OnDisplayDanteSubscriptions(object sender, EventArgs args)
        {
            DisplayDanteCardSubscriptions();
        }

        public override void TransferDanteCardSubscriptions()
        {
            // With no manager, nothing is transferred.
            if (expansionCardManager != null)
            {
                expansionCardManager.TransferDanteCardSubscriptions();
            }
        }

        public override void DisplayDanteCardSubscriptions()
        {
            // Builds a text report in a debug window. The window opens with the device label and
            // title even when there is no Dante card, or when the card is not a composite audio
            // card. Only receive-side (left) streams are listed.
            if (expansionCardManager == null)
            {
                return;
            }

            ExpansionCard expansionCard = expansionCardManager.GetDanteCard();
            DebugWindow dw = new DebugWindow();
            dw.Text += " [\"Dante Subscriptions\"]";
            dw.DebugString = "";

            dw.DebugString += LabelString + "\t" + TitleString + "\r\n";
            if (expansionCard == null)
            {
                dw.Show();
                return;
            }

            CompositeAudioCard compositeAudioCard = expansionCard as CompositeAudioCard;
            if (compositeAudioCard == null)
            {
                dw.Show();
                return;
            }

            dw.DebugString += "\r\nCard\r\n";

            string power_on_params = "Power-On";
            string subscription_params = "Live Subscription";
            // The column headings and stream titles are all padded to 30 characters, so each row's
            // columns line up.
            power_on_params = IDEForm.Instance.rightPadString(power_on_params, 30);
            subscription_params = IDEForm.Instance.rightPadString(subscription_params, 30);

            for (int i = 0; i < compositeAudioCard.NumCardStreams(PortAlign.LEFT); i++)
            {
                CardStream stream = compositeAudioCard.GetStream(PortAlign.LEFT, i);
                if (stream != null)
                {
                    string params_ = stream.DisplayDanteCardSubscriptions();
                    // A stream that reports an empty string adds nothing, not even its title.
                    // Titles count from 1: stream index 0 shows as "Stream [1]".
                    if (params_ != string.Empty)
                    {
                        string title = "  Stream [" + (i + 1) + "]";
                        title = IDEForm.Instance.rightPadString(title, 30);

                        dw.DebugString += "\r\n" + title + power_on_params + subscription_params + "\r\n";
                        dw.DebugString += params_;
                    }
                }
            }

            dw.Show();
        }

        public virtual bool HasAec()
        {
            // In this class the answers are "no AEC" and "no firmware version" (null).
            return false;
        }

        public virtual Norvivex.Creator.General.FileVersion GetAecFirmwareVersion()
        {
            return null;
        }

        /// <summary>
        /// Sends one command and reports success. If the device is not connected, it connects just
        /// for this call and disconnects afterwards. Without a response, the result is true only
        /// when the command needs none. With a response, the callback (if given) receives its error
        /// flag and parameters. The result is then true unless the command needs a response and
        /// that response is an error. Example: a command needing a response gets an error reply, so
        /// the callback gets true and the method returns false.
        /// </summary>
        public bool SendDirectCommand(Command command, ProcessResponseCallback callback = null)
        {
            Address target = new Address(TargetType.CREATOR, 0);
            Address source = new Address(this.GetMyTargetType(), this.HardwareID);
            ActionMessage message = new ActionMessage(target, source, command);

            bool needsConnection = !this.IsConnected;
            if (needsConnection)
            {
                Connect();
            }

            ActionMessage response = this.Communicator.SendMessage(message);
            if (needsConnection)
            {
                Disconnect();
            }

            if (response == null)
            {
                return !command.NeedsResponse;
            }

            if (callback != null)
            {
                callback(response.Command.IsError, response.Command.Parameters);
            }

            return (!command.NeedsResponse || !response.Command.IsError);
        }
        public bool HasAecCapacity()
        {
            // Both capacity checks call the manager without a null check, so they need
            // expansionCardManager to be set.
            return expansionCardManager.HasAecCapacity();
        }
        public bool HasCapacity(Type type)
        {
            return expansionCardManager.HasCapacity(type);
        }

        /// <summary>
        /// Maps a block class name to a card slot and port side, then has the manager build the
        /// composite stream for that slot. Inferno devices use slot 6 for Dante, slot 5 for the
        /// link and AmpLink outputs, and slot 0 for the plain streams. Redline devices use slots 5,
        /// 4 and 0 instead. Example: "Norvivex.Creator.Nodes.DanteRx" on an Inferno device gives
        /// slot 6 on the left side.
        /// </summary>
        public DigitalStream EditCompositeChannels(string cardClassString)
        {
            if (expansionCardManager == null)
            {
                return null;
            }

            int slotIndex = 0;
            PortAlign portAlign = PortAlign.UNKNOWN;

            if (this.IsInferno())
            {
                if (cardClassString.Equals("Norvivex.Creator.Nodes.DanteTx"))
                {
                    slotIndex = 6;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardClassString.Equals("Norvivex.Creator.Nodes.DanteRx"))
                {
                    slotIndex = 6;
                    portAlign = PortAlign.LEFT;
                }
                else if (cardClassString.Equals("Norvivex.Creator.Nodes.ESPLinkTx") || cardClassString.Equals("Norvivex.Creator.Nodes.AmpLink"))
                {
                    slotIndex = 5;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardClassString.Equals("Norvivex.Creator.Nodes.OutputStream"))
                {
                    slotIndex = 0;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardClassString.Equals("Norvivex.Creator.Nodes.InputStream"))
                {
                    slotIndex = 0;
                    portAlign = PortAlign.LEFT;
                }
            }
            else if (this.IsRedline())
            {
                if (cardClassString.Equals("Norvivex.Creator.Nodes.DanteTx"))
                {
                    slotIndex = 5;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardClassString.Equals("Norvivex.Creator.Nodes.DanteRx"))
                {
                    slotIndex = 5;
                    portAlign = PortAlign.LEFT;
                }
                else if (cardClassString.Equals("Norvivex.Creator.Nodes.ESPLinkTx") || cardClassString.Equals("Norvivex.Creator.Nodes.AmpLink"))
                {
                    slotIndex = 4;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardClassString.Equals("Norvivex.Creator.Nodes.OutputStream"))
                {
                    slotIndex = 0;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardClassString.Equals("Norvivex.Creator.Nodes.InputStream"))
                {
                    slotIndex = 0;
                    portAlign = PortAlign.LEFT;
                }
            }

            // An unknown class name, or a device that is neither Inferno nor Redline, leaves the
            // side UNKNOWN and produces null.
            if (portAlign == PortAlign.UNKNOWN)
            {
                return null;
            }

            DigitalStream compositeCard = expansionCardManager.EditCompositeChannels(slotIndex, portAlign);
            if (compositeCard != null)
            {
                // The new composite block is added to the composite view, and then the device is
                // re-sized to fit its new ports.
                CompositeView.Document.Add(compositeCard);
                SyncSizeForcibly();
            }

            return compositeCard;
        }

        public int MaxCapacity(Type cardType)
        {
            int maxCapacity = 0;

            return maxCapacity;
        }

        /// <summary>
        /// Only Inferno devices take hideable blocks: PSTN at INFERNO_PSTN_SLOT, USB VoIP at slot 8
        /// and USB audio at slot 9. The three tests are separate if-chains, but the class names
        /// differ, so at most one of them matches. The resulting block is deletable and is shown in
        /// the composite view.
        /// </summary>
        public IONode AddHideableNode(string cardClassString)
        {
            if (expansionCardManager == null)
            {
                return null;
            }

            int slotIndex = 0;
            PortAlign portAlign = PortAlign.UNKNOWN;

            if (this.IsInferno())
            {
                // PSTN
                if (cardClassString.Equals("Norvivex.Creator.Nodes.PstnTx"))
                {
                    slotIndex = ESP.INFERNO_PSTN_SLOT;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardClassString.Equals("Norvivex.Creator.Nodes.PstnRx"))
                {
                    slotIndex = ESP.INFERNO_PSTN_SLOT;
                    portAlign = PortAlign.LEFT;
                }

                // USB VOIP
                if (cardClassString.Equals("Norvivex.Creator.Nodes.VoipTx"))
                {
                    slotIndex = 8;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardClassString.Equals("Norvivex.Creator.Nodes.VoipRx"))
                {
                    slotIndex = 8;
                    portAlign = PortAlign.LEFT;
                }

                // USB Audio
                if (cardClassString.Equals("Norvivex.Creator.Nodes.UsbTx"))
                {
                    slotIndex = 9;
                    portAlign = PortAlign.RIGHT;
                }
                else if (cardClassString.Equals("Norvivex.Creator.Nodes.UsbRx"))
                {
                    slotIndex = 9;
                    portAlign = PortAlign.LEFT;
                }
            }

            if (portAlign == PortAlign.UNKNOWN)
            {
                return null;
            }

            IONode node = expansionCardManager.AddHideableNode(slotIndex, portAlign);
            if (node != null)
            {
                node.Deletable = true;
                CompositeView.Document.Add(node);
            }

            return node;
        }

        public void AddIONodeForPaste(IONode node)
        {
            if (expansionCardManager == null)
            {
                return;
            }

            // The manager registers the pasted block first. Then the block is made deletable and
            // added to the view, like a hideable block.
            expansionCardManager.AddIONodeForPaste(node);
            if (node != null)
            {
                node.Deletable = true;
                CompositeView.Document.Add(node);
            }
        }

        public override void CloseAllForms()
        {
            base.CloseAllForms();
            // Base forms close first, then this device's own node form.
            if (this.NodeForm != null)
            {
                this.NodeForm.Close();
            }

            if (expansionCardManager != null)
            {
                // When a manager exists, the card forms close through it, and the method returns
                // before AnyCompositeFormsOpen is cleared. The composite form fields are only
                // closed here when there is no manager.
                expansionCardManager.CloseAllForms();
                return;
            }
            else
            {
                if (_inputCompositeForms != null)
                {
                    foreach (AbstractForm form in _inputCompositeForms.Where(form => form != null))
                    {
                        form.Close();
                    }
                }

                if (_outputCompositeForms != null)
                {
                    foreach (AbstractForm form in _outputCompositeForms.Where(form => form != null))
                    {
                        form.Close();
                    }
                }

                if (_espLinkCompositeForm != null)
                {
                    _espLinkCompositeForm.Close();
                }
            }

            AnyCompositeFormsOpen = false;
        }

        public override void GetAllForms(out List<Form> winForms, out List<NodeWindow> wpfForms)
        {
            // Gathers the base lists, then adds the node form, the manager's forms and any open
            // composite forms. The WPF list holds only what the base returned.
            List<Form> tempWinForms = new List<Form>();
            List<NodeWindow> tempWpfForms = new List<NodeWindow>();
            base.GetAllForms(out tempWinForms, out tempWpfForms);

            if (NodeForm != null)
            {
                tempWinForms.Add(NodeForm);
            }

            if (this.expansionCardManager != null)
            {
                tempWinForms.AddRange(this.expansionCardManager.GetAllForms());
            }

            // Unlike CloseAllForms, this adds the composite form fields whether or not a manager
            // exists.
            if (_inputCompositeForms != null)
            {
                foreach (AbstractForm form in _inputCompositeForms.Where(form => form != null))
                {
                    tempWinForms.Add(form);
                }
            }

            if (_outputCompositeForms != null)
            {
                foreach (AbstractForm form in _outputCompositeForms.Where(form => form != null))
                {
                    tempWinForms.Add(form);
                }
            }

            if (_espLinkCompositeForm != null)
            {
                tempWinForms.Add(_espLinkCompositeForm);
            }

            winForms = tempWinForms;
            wpfForms = tempWpfForms;
        }

        public override DeviceTypes DeviceType
        {
            get
            {
                // The first read loads the type from the device-type property and caches it. Later
                // reads return the cached value.
                if (!isDeviceTypeSet)
                {
                    deviceType = (DeviceTypes)GetProperty(PROP_DEVICE_TYPE).GetValue();
                    isDeviceTypeSet = true;
                }

                return deviceType;
            }
            protected set
            {
                // A set is skipped only when the value is unchanged and both flags are already
                // set. isCloningSet is raised nowhere but here, so the first set after a cached
                // read still runs SetUpDeviceTypeInfo. Example: reading gives ESP, then setting
                // ESP runs setup once, and setting ESP again returns early.
                if (deviceType == value && isDeviceTypeSet && isCloningSet)
                {
                    return;
                }

                deviceType = value;
                isDeviceTypeSet = true;
                isCloningSet = true;
                SetUpDeviceTypeInfo();
            }
        }

        /// <summary>
        /// Configures this device from a scan result. The return value and bContinue together tell
        /// the caller what happened. A gateway mask differing from the project's gives true with
        /// bContinue true. An address clash on a first connect gives false with bContinue true.
        /// Full setup gives true with bContinue false.
        /// </summary>
        public bool InitializeConfigSWDevice(ScanResult newHardware, int projectMask, bool isReconnect, out bool bContinue)
        {
            DeviceType = newHardware.DeviceType;
            GatewayMask = projectMask;
            int addressIndex = IDEForm.Instance.GetAddressIndex(newHardware.IPAddress);

            IDEForm.Instance.SetIPAddressFromIndex(this, addressIndex);
            // Reading AddressIndex back after the set shows whether the device actually took the
            // requested index. The clash test below compares the two.
            int newAddress = this.AddressIndex;
            UpdateBottomStatus();

            // When network data arrives for this device, Inferno devices also fetch their VoIP
            // information.
            ScanInfoController.ReceiveNetworkData<ESP>(this, (device, hardwareInfo) =>
            {
                if (device.IsInferno())
                {
                    device.ReceiveVoIPInfo();
                }
            });

            if (GatewayMask != IDEForm.Instance.ProjectGatewayMask)
            {
                bContinue = true;
                return true;
            }

            if (!isReconnect)
            {
                // The clash test runs only on a first connect: either the device did not take the
                // scanned index, or another project device already holds that index.
                bool hasIndex = IDEForm.Instance.ProjectDeviceHasAddressIndex(addressIndex);
                if ((newAddress != addressIndex) || hasIndex)
                {
                    if (this.IsConnected)
                    {
                        // A connected device is given an out-of-network address and dropped before
                        // the conflict is reported.
                        SetOutOfNetworkIP(newHardware.IPAddress);
                        this.Disconnect();
                    }

                    NetworkNode duplicatedDevice = IDEForm.Instance.GetProjectDeviceWithAddressIndex(addressIndex);
                    ESP espDevice = null;
                    if (duplicatedDevice != null)
                    {
                        // The other device holding the index is passed on only if it is an ESP;
                        // otherwise null is reported.
                        espDevice = duplicatedDevice as ESP;
                    }
                    ScanInfoController.ReportDeviceIPorTypeConflict(newHardware, this, espDevice);

                    bContinue = true;
                    return false;
                }
            }

            if (this.IsNewRedline())
            {
                this.SetNewRedlineExpansionCard();
            }

            if (this.IsCspDevice())
            {
                this.ClearGPIO();
                this.UpdateGPIO();
            }

            // All I/O slot properties, numbered 1 to IO_SLOT_COUNT, are reset to NOCARD as the
            // last step of setup.
            for (int i = 0; i < IO_SLOT_COUNT; i++)
            {
                this[PROP_IOSLOT + (i + 1)] = IOCardType.NOCARD;
            }

            bContinue = false;
            return true;
        }


        public void TryDowngrade()
        {
            // Runs only for device types carrying the IsEsp or IsInferno attribute, and only after
            // the user answers Yes.
            if (EnumHelper.HasAttr<Net.IsEspAttribute>(DeviceType) || EnumHelper.HasAttr<Net.IsInfernoAttribute>(DeviceType))
            {
                string ip = IPAddress;
                string oldName = LabelString;
                if (System.Windows.Forms.MessageBox.Show("Convert " + oldName + "[" + ip + "] from RL to ESP00 II?", "Convert ESP", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // alreadyOnTheMove is raised around the type, title, DSP and label changes, then
                // lowered again.
                alreadyOnTheMove = true;

                DeviceType = Net.Define.DeviceTypes.ESP00;
                TitleString = "ESP-00 II";
                DspType = Nodes.NetworkNode.DSPType.DSPx4;

                // Only the first matching model name is replaced, checked in this order, but
                // Replace swaps every occurrence of that name. Example: "ESP-1240 Lobby" becomes
                // "ESP-00 II Lobby".
                if (oldName.Contains("ESP-880"))
                {
                    oldName = oldName.Replace("ESP-880", "ESP-00 II");
                }
                else if (oldName.Contains("ESP-4120"))
                {
                    oldName = oldName.Replace("ESP-4120", "ESP-00 II");
                }
                else if (oldName.Contains("ESP-1240"))
                {
                    oldName = oldName.Replace("ESP-1240", "ESP-00 II");
                }
                else if (oldName.Contains("ESP-1600"))
                {
                    oldName = oldName.Replace("ESP-1600", "ESP-00 II");
                }

                LabelString = oldName;
                alreadyOnTheMove = false;

                CreatorProperty prop;
                for (int i = 0; i < IO_SLOT_COUNT; i++)
                {
                    prop = GetProperty(PROP_IOSLOT + (i + 1));
                    // Every I/O slot property is made visible and editable again after the
                    // conversion.
                    prop.Browsable = true;
                    prop.BrowsableTree = true;
                    prop.ReadOnly = false;

                    // Index 5 is slot property 6. A DANTE32_32 card there is reduced to
                    // DANTE16_16, and any other card type in that slot is left as it was.
                    if (i == 5 && IOCardType.DANTE32_32 == (Nodes.NetworkNode.IOCardType)prop.GetValue())
                    {
                        NetworkNode.IOCardType card = (NetworkNode.IOCardType)prop.GetValue();
                        if (card == NetworkNode.IOCardType.DANTE32_32)
                        {
                            card = NetworkNode.IOCardType.DANTE16_16;
                        }
                        prop.SetValue(card);
                    }
                }

                for (int i = 0; i < GPIO_SLOT_COUNT; i++)
                {
                    prop = GetProperty(PROP_GPSLOT + (i + 1));
                    // GPIO slot properties that do not exist are skipped; the rest are made
                    // visible and editable.
                    if (prop != null)
                    {
                        prop.Browsable = true;
                        prop.BrowsableTree = true;
                        prop.ReadOnly = false;
                    }
                }
            }
        }

        public void TryUpgradeDowngrade()
        {
            // Applies only to the exact ESP device type, and only after the user answers Yes.
            if (DeviceType != Net.Define.DeviceTypes.ESP)
                return;

            string ip = IPAddress;
            string oldName = LabelString;
            if (System.Windows.Forms.MessageBox.Show("Convert " + oldName + "[" + ip + "] from ESP88 to ESP00 II?", "Convert ESP", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            alreadyOnTheMove = true;

            DeviceType = Net.Define.DeviceTypes.ESP00;
            TitleString = "ESP-00 II";
            DspType = Nodes.NetworkNode.DSPType.DSPx4;

            // The label is changed only when it contains "ESP-88", and the type, title and DSP
            // change either way.
            if (oldName.Contains("ESP-88"))
            {
                oldName = oldName.Replace("ESP-88", "ESP-00 II");
                LabelString = oldName;
            }
            alreadyOnTheMove = false;

        }
    }
}
