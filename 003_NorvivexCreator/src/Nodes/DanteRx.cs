/*
 * Serves a DSP's Dante input stream as a graph node. It writes the stream's netlist header and one
 * entry per channel, and builds a context menu for Dante flows, power-on subscriptions and the
 * parent endpoint's panel. It copies live subscriptions into power-on ones, maps stored card pins
 * to one-based channels, rebuilds the links on its left ports, and collects channel labels keyed
 * by SOIP pin. The one piece of shared state is viableTargetDsps: CreateContextMenu fills it and
 * OnSetDanteFlow reads it, so the menu has to be built before its flow item can fire.
 */
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using IDE.Menus;
using Northwoods.Go;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
    public class DanteRx : ListenerStream
    {
        /// <summary>
        /// Refilled on each CreateContextMenu call, but only while offline, not a DAR and without a
        /// parent endpoint; OnSetDanteFlow relies on the value from that latest build.
        /// </summary>
        private List<NetworkNode> viableTargetDsps;

        public override bool IsSoIPAddressable
        {
            get { return false; }
        }

        /// <summary>
        /// A Dante input counts as label compatible only with itself, so it never shares a label
        /// type with any other object.
        /// </summary>
        public override bool IsLabelCompatibleTypeTo(ICreatorObject other)
        {
            return (other == this);
        }

        public DanteRx()
            : base()
        {
            this.IncludeCardPropertiesInNetList = true;
            this.IncludeCardPropertiesOnForm = false;

            this.IncludeCardCommonsInNetList = true;
            this.IncludeCardCommonsOnForm = false;

            // Index 6 of the generic name array is PropTriggerLabel, so reordering that array
            // silently changes the right-side property prefix.
            this.RightPropNamePrefix = GetGenericPropertyNames()[6];
        }

        public string GetPeerNodeId()
        {
            // Yields null when the node has no peer transmitter id property, otherwise the value's
            // string form.
            var property = GetProperty("peerTxNodeID");
            if (property == null)
                return null;
            return property.GetValue().ToString();
        }

        protected override void CreateMatchingProperties(int oldChannelCount, int newChannelCount)
        {
            CreateMatchingProperties(oldChannelCount, newChannelCount, GetGenericPropertyNames());
        }

        public override string[] GetGenericPropertyNames()
        {
            // Order matters: the constructor picks entry 6 by position, and
            // CreateMatchingProperties uses the whole list to build the per-channel properties.
            return new string[] { "nodeID", PROP_LEVEL, PROP_MUTE, PROP_STATUS, PROP_SUBSCRIPTION, PROP_POWER_ON_SUBSCRIPTION, PropTriggerLabel, "cardPin" };
        }

        public override void SetPropertiesForDante()
        {
            OwnerDSP.SetPropertiesForDante();
        }

        public override int GetNetlistOffset()
        {
            // An initially unpopulated variable Dante card puts this stream at the start of the
            // netlist, so the base offset is skipped.
            if (OwnerDSP.HasDanteDigitalCard() && OwnerDSP.GetDanteCard().IsInitiallyUnpopulatedVariableCard())
            {
                return 0;
            }

            return base.GetNetlistOffset();
        }

        public override String SerializeNetListHeader(CreatorPropertyCollection properties)
        {
            string netlistInfo = "";

            // For an ESP of type 0, the channel counts come from the first IO slot whose value
            // starts with "DANTE": a slot value "DANTE8_8" becomes "8,8". If no slot matches,
            // netlistInfo stays empty and the header starts with a bare comma.
            if ((OwnerDSP is ESP) && (OwnerDSP.TypeNumber == 0))
            {
                int slotCount = OwnerDSP.IO_SLOT_COUNT;

                for (int slot = 0; slot < slotCount; slot++)
                {
                    string slotValue = OwnerDSP["slot" + (slot + 1)].ToString();

                    if (slotValue.StartsWith("DANTE"))
                    {
                        slotValue = slotValue.Replace("DANTE", "");
                        netlistInfo = slotValue.Replace("_", ",");
                        break;
                    }
                }

                netlistInfo += ",";
                netlistInfo += SerializeNetListHeaderProperties(properties);

                return netlistInfo;
            }
            else
            {
                // Every other owner gets the fixed channel counts "16,16" ahead of the header
                // properties.
                netlistInfo = "16,16,";
                netlistInfo += SerializeNetListHeaderProperties(properties);

                return netlistInfo;
            }
        }

        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string result = "";
            // Emits one ":{level,mute,status,powerOnSubscription}" group per right port, with
            // property suffixes starting at 1; with two ports the result is ":{…}:{…}". The live
            // subscription is not written.
            for (int i = 1; i <= RightPorts.Count; ++i)
            {
                result += ":{";

                result +=
                    SerializePropertyValueToNetList(FindProperty(properties, PROP_LEVEL + i)) + "," +
                    SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE + i)) + "," +
                    SerializePropertyValueToNetList(FindProperty(properties, PROP_STATUS + i)) + "," +
                    SerializePropertyValueToNetList(FindProperty(properties, PROP_POWER_ON_SUBSCRIPTION + i));

                result += "}";
            }

            return result;
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // Without a view no menu is built at all, not even the base one.
            if (View == null)
                return null;

            var contextMenu = base.CreateContextMenu(fromGraphView);
            var sep = new MenuItemEx("-");
            var isOnline = IDEForm.Instance.IsOnline;

            // The constructor sets IncludeCardCommonsOnForm to false, so this Properties item
            // appears only if something later turns it on.
            if (this.IncludeCardCommonsOnForm)
            {
                MenuItemEx setPropertiesForDanteMenuItem;
                setPropertiesForDanteMenuItem = new MenuItemEx("Properties...", this.OnSetPropertiesForCobraNet);
                contextMenu.MenuItems.Add(sep);
                contextMenu.MenuItems.Add(setPropertiesForDanteMenuItem);
                bool result = fromGraphView ? View.CanCommandSetPropertiesForCobraNet() : CanSetPropertiesForCobraNet();
                setPropertiesForDanteMenuItem.Enabled = result;
            }

            // The subscription items exist only in dynamic routing mode while the network is not
            // being ignored; the display item also needs debug mode.
            if (IDEForm.Instance.IsDynamicRoutingMode && !(IDEForm.Instance.IsNetworkIgnoreMode))
            {
                MenuItemEx transferSubscriptionsMenuItem = new MenuItemEx("Update Power-On Subscriptions", OnTransferDanteSubscriptions);
                contextMenu.MenuItems.Add(transferSubscriptionsMenuItem);

                if (AppMain.DebugMode)
                {
                    MenuItemEx displaySubscriptionsMenuItem = new MenuItemEx("Display Subscriptions", OnDisplayDanteSubscriptions);
                    contextMenu.MenuItems.Add(displaySubscriptionsMenuItem);
                }
            }

            // Offline flow routing is rebuilt on each menu build; with exactly one viable DSP the
            // item names it, e.g. "Set Flow from DSP1", instead of opening a dialog.
            if (!IDEForm.Instance.IsOnline && !IsDar && ParentEndpoint == null)
            {
                //build DanteFlow routing menu
                viableTargetDsps = DanteRouteManager.Instance.GetViableTargetDSPs(this);

                if (viableTargetDsps.Count > 0)
                {
                    string menuItemText = "Set Flow...";
                    if (viableTargetDsps.Count == 1)
                    {
                        menuItemText = "Set Flow from " + viableTargetDsps[0].LabelString;
                    }
                    MenuItemEx setFlowMenuItem = new MenuItemEx(menuItemText, OnSetDanteFlow);
                    setFlowMenuItem.Icon = Global.GetDanteIcon().ToBitmap();
                    contextMenu.MenuItems.Add(setFlowMenuItem);
                }
            }

            // Streams that belong to an endpoint get a shortcut to that endpoint's control panel.
            if (this.ParentEndpoint != null)
            {
                MenuItemEx openEndpointMasterMenuItem = new MenuItemEx("Open Endpoint Control Panel", OnOpenEndpointMaster);
                contextMenu.MenuItems.Add(sep);
                contextMenu.MenuItems.Add(openEndpointMasterMenuItem);
            }

            return contextMenu;
        }

        private void OnLoadChannelNames(Object sender, EventArgs args)
        {
            // Matches the network device whose owning DSP has the same NodeID as this stream's
            // owner; the null-conditional skips devices with no owner.
            ExpansionCard dspCard = DanteNetworkController.Instance.Model.GetNetworkDeviceList().FirstOrDefault(e => e.OwnerDsp?.NodeID == this.OwnerDSP.NodeID);
            if (dspCard != null)
            {
                try
                {
                    DanteNetworkController.Instance.TransferRxLabels(dspCard, false);
                }
                catch (Exception exc)
                {
                    // Transfer failures are logged at debug level and swallowed, so the menu
                    // action never throws.
                    ApplicationLog.Debug("Exception caught when transfering Dante In labels: " + exc.ToString());
                }
            }
        }

        protected override bool usePinIndexInSerialize()
        {
            return true;
        }

        public void TransferDanteSubscriptions()
        {
            // Copies each channel's live subscription into its power-on subscription, for channels
            // 1 to RightPorts.Count. Both properties are expected to exist for every port. The
            // property grid is refreshed afterwards so the new values show.
            for (int x = 1; x <= RightPorts.Count; x++)
            {
                string activeSubPropertyName = PROP_SUBSCRIPTION + x;
                string startupSubPropertyName = PROP_POWER_ON_SUBSCRIPTION + x;

                CreatorProperty activeSubProperty = this.GetProperty(activeSubPropertyName);
                CreatorProperty startupSubProperty = this.GetProperty(startupSubPropertyName);

                startupSubProperty.SetValue(activeSubProperty.GetValue());

            }

            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
        }

        public string DisplayDanteSubscriptions()
        {
            string output = string.Empty;
            // Each row is the channel label, the power-on value and the live value, each
            // right-padded to 30 characters and ended with CRLF; this order must match the
            // headings built in OnDisplayDanteSubscriptions.
            for (int i = 1; i <= RightPorts.Count; i++)
            {
                string subscription = GetProperty(PROP_SUBSCRIPTION + i).GetValueString();
                string startup = GetProperty(PROP_POWER_ON_SUBSCRIPTION + i).GetValueString();

                subscription = IDEForm.Instance.rightPadString(subscription, 30);
                startup = IDEForm.Instance.rightPadString(startup, 30);
                string indent = IDEForm.Instance.rightPadString("    Channel " + i, 30);
                output = output + indent + startup + subscription + "\r\n";
            }
            return output;
        }

        protected override void OnTransferDanteSubscriptions(object sender, EventArgs args)
        {
            TransferDanteSubscriptions();
        }

        protected override void OnDisplayDanteSubscriptions(object sender, EventArgs args)
        {
            DebugWindow dw = new DebugWindow();
            dw.Text += " [\"Dante Subscriptions\"]";
            // The columns under their heads, as the processor's window shows them: a channel
            // shows its power-on subscription and then its live one.
            string heads = IDEForm.Instance.rightPadString("", 30) + IDEForm.Instance.rightPadString("Power-On", 30) + IDEForm.Instance.rightPadString("Live Subscription", 30);
            dw.DebugString = LabelString + "\r\n" + heads + "\r\n" + DisplayDanteSubscriptions();
            dw.Show();
        }

        public override String CreateTitleText()
        {
            return "Dante In";
        }

        private void OnSetDanteFlow(Object sender, EventArgs args)
        {
            // With a single viable DSP the flow is added directly. If that DSP has no expansion
            // card manager, a console message is written and nothing is added.
            if (viableTargetDsps.Count == 1)
            {
                NetworkNode dsp = viableTargetDsps[0];
                if (dsp.expansionCardManager == null)
                {
                    Console.WriteLine("In DanteRx.OnSetDanteFlow - target DSP has no ExpCardMgr");
                    return;
                }
                dsp.expansionCardManager.AddDanteFlow(this);
                return;
            }

            // With several candidates the user picks the source DSPs in a dialog; Cancel adds
            // nothing, and any other result adds this flow to each returned DSP.
            NetworkNode[] targetArray = new NetworkNode[viableTargetDsps.Count];
            int i = 0;

            foreach (NetworkNode n in viableTargetDsps)
                targetArray[i++] = n;

            SelectESPDialog espDialog =
                new SelectESPDialog(targetArray, false);

            espDialog.Text = "Select Source DSP for Dante Flow";

            DialogResult result = espDialog.ShowDialog(IDEForm.Instance);
            IDEForm.Instance.Refresh();

            if (result == DialogResult.Cancel)
                return;

            foreach (NetworkNode dsp in espDialog.GetESPList(true))
                dsp.expansionCardManager.AddDanteFlow(this);
        }

        /// <summary>
        /// This function returns the SOIP pin of each of the channels of this stream
        /// </summary>
        /// <returns></returns>
        public List<int> GetChannels()
        {
            List<int> channels = new List<int>();
            // Channels whose cardPin property is missing are skipped, so the list can be shorter
            // than StreamCount; a cardPin of 0 is reported as channel 1.
            for (int index = 1; index <= this.StreamCount; index++)
            {
                CreatorProperty property;
                if (this.TryGetProperty("cardPin" + index, out property) == true)
                {
                    //the stored pin is zero based, the returned channel is one based
                    int rxChannel = Convert.ToInt32(property.GetValue()) + 1;
                    channels.Add(rxChannel);
                }
            }

            return channels;
        }


        private void OnOpenEndpointMaster(Object sender, EventArgs args)
        {
            OpenEndpointMaster();
        }

        /// <summary>
        /// Works in two passes. First each left port's links are snapshotted as shallow copies into
        /// a list per port, and the port is cleared. Then the copies in list i are pointed at port
        /// i and added to the document's links layer. The snapshot must come before ClearLinks,
        /// because clearing drops the links from the port.
        /// </summary>
        public void RecreateLeftLinks()
        {
            //make lists of links for stream
            List<ArrayList> linkList = new List<ArrayList>();
            foreach (NodePort currentPort in LeftPorts)
            {
                ArrayList linkArray = new ArrayList();
                GoPortLinkEnumerator portEnumerator = currentPort.Links;
                while (portEnumerator.MoveNext())
                {
                    GraphLink GoLink = (GraphLink)portEnumerator.Current;
                    GraphLink GoLink2 = GoLink.CreateShallowCopy();

                    // The shallow copy gets its source port set explicitly, so the rebuilt link
                    // still starts at the same node port.
                    GoLink2.FromNodePort = GoLink.FromNodePort;
                    linkArray.Add(GoLink2);
                }
                linkList.Add(linkArray);
                currentPort.ClearLinks();
            }

            //make connections on stream
            foreach (ArrayList currentLinkArray in linkList)
            {
                int index = 0;
                foreach (NodePort currentPort in LeftPorts)
                {
                    foreach (GraphLink link in linkList[index])
                    {
                        link.ToNodePort = currentPort;
                        link.ToAbstractNode.View.GraphDoc.LinksLayer.Add(link);
                    }
                    index++;
                }
            }
        }

        protected override void parentEndpoint_LabelValueChanged(Object sender, CreatorPropertyEventArgs args)
        {
            // The label follows the parent endpoint's label plus the Rx modifier, and is assigned
            // only when it differs from the current one.
            string newLabel = parentEndpoint.LabelString;
            AddLabelModifier(ref newLabel);
            if (!LabelString.Equals(newLabel))
                LabelString = newLabel;
        }

        public override void AddLabelModifier(ref string labelString)
        {
            // A parent with both Rx and Tx gets the suffix: "Lobby" becomes "Lobby Rx"; otherwise
            // the parent label is used unchanged.
            if (parentEndpoint.HasRxAndTx)
                labelString += " Rx";
        }

        /// <summary>
        /// Adds the label of each channel of this stream to the dictionary, keyed by SOIP pin.
        /// </summary>
        /// <param name="channelLabelDictionary"></param>
        /// <param name="card"></param>
        /// <param name="count"></param>
        public void CollectChannelLabels(Dictionary<int, string> channelLabelDictionary, ExpansionCard card, int count)
        {
            // With no variable-stream channel list, zero-based indexes 0 to OutputCount-1 are used
            // instead.
            List<int> streamList = GetChannelListForVariableStreams();

            if (streamList.Count == 0)
            {
                for (int i = 0; i < OutputCount; i++)
                {
                    streamList.Add(i);
                }
            }

            // Runs at most count times and always works on the head of the list: soip is head+1,
            // and the card maps it to this stream's channel number. The head is removed only when
            // that channel's label property exists, so a missing property makes the next pass
            // retry the same soip. For example, a list of [0,1] with count 2 adds labels for soip
            // 1 and soip 2.
            for (int i = 1; (i <= count) && (streamList.Count > 0); i++)
            {
                int soip = streamList[0] + 1;
                int channel;
                card.MapIndexToStream(soip, PortAlign.LEFT, out channel);
                string propName = PROP_CHANNEL_LABEL + channel;
                CreatorProperty prop = GetProperty(propName);
                if (prop != null)
                {
                    streamList.RemoveAt(0);
                    // An existing key is kept, so the first label collected for a pin wins.
                    if (!channelLabelDictionary.ContainsKey(soip))
                    {
                        channelLabelDictionary.Add(soip, prop.Value.ToString());
                    }
                }
            }
        }
    }
}
