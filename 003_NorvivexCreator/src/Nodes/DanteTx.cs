/*
 * Models a Dante transmit output that belongs to a DSP node (OwnerDSP). It builds the right-click
 * menu whose handlers send flows to other DSPs through DanteRouteManager and each node's
 * expansionCardManager. It keeps a display color as an ARGB integer string in the
 * "displayColorString" property, and it produces the netlist offset and header. It also reads
 * channel numbers and labels from per-channel card-pin properties. CreateContextMenu fills
 * viableTargetDsps and OnSetDanteFlow reads it, so the menu must be built while offline before
 * that handler can run.
 */
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IOCardType = Norvivex.Creator.Nodes.NetworkNode.IOCardType;

namespace Norvivex.Creator.Nodes
{
    public class DanteTx : TalkerStream
    {
        public override bool IsSoIPAddressable
        {
            get { return false; }
        }

        /// <summary>
        /// Target DSPs found the last time the menu was built while offline; it stays null until
        /// then and goes stale if the network changes afterwards.
        /// </summary>
        private List<NetworkNode> viableTargetDsps;

        /// <summary>
        /// Only the same instance counts as label-compatible, so no other object, not even another
        /// DanteTx, shares this label type.
        /// </summary>
        public override bool IsLabelCompatibleTypeTo(ICreatorObject other)
        {
            return other == this;
        }

        /// <summary>
        /// Transparent is the "not yet loaded" marker that makes the getter parse the stored
        /// property.
        /// </summary>
        private Color dialogDisplayColor = Color.Transparent;

        /// <summary>
        /// Declared with new, so callers holding a base-type reference get the base member, not
        /// this one.
        /// </summary>
        public new Color DialogDisplayColor
        {
            get
            {
                // While the cached value is Transparent, each read parses the property again, for
                // example "-65536" gives opaque red; a non-numeric value makes int.Parse throw.
                if (dialogDisplayColor.Equals(Color.Transparent))
                {
                    CreatorProperty cNameProp = GetProperty("displayColorString");
                    if (cNameProp != null)
                        dialogDisplayColor = Color.FromArgb(int.Parse(cNameProp.GetValue().ToString()));
                }
                return dialogDisplayColor;
            }
            set
            {
                var color = value;
                // Among the colors that ColorLookup returns for this ARGB value, the first
                // non-system color is preferred, so a system color with identical ARGB is swapped
                // for that match; if there is none, the value is kept as given.
                foreach (Color c in Utility.ColorLookup[color.ToArgb()])
                {
                    if (!c.IsSystemColor)
                    {
                        color = c;
                        break;
                    }
                }

                dialogDisplayColor = color;
                string colorString = dialogDisplayColor.ToArgb().ToString();
                CreatorProperty cNameProp = GetProperty("displayColorString");
                if (cNameProp != null) cNameProp.SetValue(colorString);
                // Views are redrawn and the property grid is refreshed so the new color shows at
                // once.
                base.InvalidateViews();
                IDEForm.Instance.RefreshPropertyGrid();
            }
        }

        public DanteTx()
        {
            // Card properties and commons go into the netlist but stay off the property form.
            IncludeCardPropertiesInNetList = true;
            IncludeCardPropertiesOnForm = false;
            IncludeCardCommonsInNetList = true;
            IncludeCardCommonsOnForm = false;
            // Index 4 of the generic names is PropTriggerLabel, so that name becomes the left-side
            // property prefix.
            LeftPropNamePrefix = this.GetGenericPropertyNames()[4];
        }

        public override NetworkNode.IOCardType GetCardType()
        {
            return IOCardType.DANTE_MODULE;
        }

        protected override void CreateMatchingProperties(int oldChannelCount, int newChannelCount)
        {
            // Forwards to the overload with this class's generic property list when the channel
            // count changes.
            CreateMatchingProperties(oldChannelCount, newChannelCount, this.GetGenericPropertyNames());
        }

        public override string[] GetGenericPropertyNames()
        {
            // The order matters: the constructor picks the entry at index 4 by position.
            string[] names = { "nodeID", PROP_LEVEL, PROP_MUTE, PROP_POLARITY, PropTriggerLabel, "cardPin" };
            return names;
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // Without a view there is no menu, so callers must handle null.
            if (View == null)
                return null;

            ContextMenu menu = base.CreateContextMenu(fromGraphView);
            IDE.Menus.MenuItemEx separator = new IDE.Menus.MenuItemEx("-", null, System.Windows.Forms.Shortcut.None);
            bool online = IDEForm.Instance.IsOnline;
            // The constructor sets IncludeCardCommonsOnForm to false, so this block only runs if
            // that flag is changed later.
            if (IncludeCardCommonsOnForm)
            {
                IDE.Menus.MenuItemEx propMenu = new IDE.Menus.MenuItemEx("Properties...", OnSetPropertiesForCobraNet, System.Windows.Forms.Shortcut.None);
                menu.MenuItems.Add(separator);
                menu.MenuItems.Add(propMenu);
                bool enabl = fromGraphView ? View.CanCommandSetPropertiesForCobraNet() : CanSetPropertiesForCobraNet();
                propMenu.Enabled = enabl;
            }

            menu.MenuItems.Add(separator);
            // Flow assignment is offered only offline, and the target list is refreshed every time
            // the menu is built.
            if (!IDEForm.Instance.IsOnline)
            {
                viableTargetDsps = DanteRouteManager.Instance.GetViableTargetDSPs(this);
                if (viableTargetDsps.Count > 0)
                {
                    string driverLabel = "Set Flow...";
                    // With exactly one target, the item names that DSP and the handler adds the
                    // flow directly; otherwise it opens a selection dialog.
                    if (viableTargetDsps.Count == 1)
                        driverLabel = "Set Flow to " + viableTargetDsps[0].LabelString;
                    IDE.Menus.MenuItemEx driverMenu = new IDE.Menus.MenuItemEx(driverLabel, OnSetDanteFlow, System.Windows.Forms.Shortcut.None);
                    driverMenu.Icon = Global.GetDanteIcon().ToBitmap();
                    menu.MenuItems.Add(separator);
                    menu.MenuItems.Add(driverMenu);
                }
            }

            IDE.Menus.MenuItemEx driverListMenu = new IDE.Menus.MenuItemEx("Dante Tx Flows", OnDisplayDanteFlow, System.Windows.Forms.Shortcut.None);
            driverListMenu.Icon = Global.GetDanteIcon().ToBitmap();
            menu.MenuItems.Add(driverListMenu);

            // A manual color choice is offered only for IsDar outputs once the manager's default
            // colors are all used.
            if (IsDar && DanteRouteManager.Instance.DefaultColorsAllUsedUp())
            {
                IDE.Menus.MenuItemEx selectColorMenu = new IDE.Menus.MenuItemEx("Select Display Color", OnSelectDisplayColor, System.Windows.Forms.Shortcut.None);
                menu.MenuItems.Add(selectColorMenu);
            }

            if (ParentEndpoint != null)
            {
                IDE.Menus.MenuItemEx endpointMenu = new IDE.Menus.MenuItemEx("Open Endpoint Control Panel", OnOpenEndpointMaster, System.Windows.Forms.Shortcut.None);
                menu.MenuItems.Add(separator);
                menu.MenuItems.Add(endpointMenu);
            }

            return menu;
        }

        private void OnLoadChannelNames(object sender, EventArgs args)
        {
            // Retrieve the expansion card of the owning DSP by its node ID.
            ExpansionCard offLineDspCard = DanteNetworkController.Instance.Model.GetNetworkDeviceList().FirstOrDefault(e => e.OwnerDsp?.NodeID == OwnerDSP.NodeID);
            // When no device in the Dante model is owned by this DSP, nothing is transferred;
            // transfer exceptions are logged and not rethrown.
            if (offLineDspCard != null)
            {
                try
                {
                    DanteNetworkController.Instance.TransferTxLabels(offLineDspCard, false);
                }
                catch (Exception e)
                {
                    ApplicationLog.Debug("Exception caught when transfering Dante Out labels: " + e.ToString());
                }
            }
        }

        public override void SetPropertiesForDante()
        {
            OwnerDSP.SetPropertiesForDante();
        }

        public override int GetNetlistOffset()
        {
            // Only an initially unpopulated variable Dante card gets a fixed offset: 32 for a
            // Redline owner, 64 for Inferno and 16 otherwise; every other card uses the base
            // offset.
            if (OwnerDSP.HasDanteDigitalCard() && OwnerDSP.GetDanteCard().IsInitiallyUnpopulatedVariableCard())
            {
                if (OwnerIsRedline())
                {
                    return 32;
                }
                else if (OwnerIsInferno())
                {
                    return 64;
                }
                else
                {
                    return 16;
                }
            }
            else
                return base.GetNetlistOffset();
        }

        public override string SerializeNetListHeader(CreatorPropertyCollection properties)
        {
            string str = "";
            // For an ESP of type 0, the header comes from the first slot whose value starts with
            // "DANTE", for example "DANTE15_12" becomes "15,12", and the result is
            // "15,12,<properties>". If no slot matches, the header starts with a bare comma.
            if (OwnerDSP is ESP && OwnerDSP.TypeNumber == 0)
            {
                // Get the count of i/o slots in the object.
                int numberOfSlots = OwnerDSP.IO_SLOT_COUNT;
                for (int i = 0; i < numberOfSlots; i++)
                {
                    string slot = OwnerDSP["slot" + (i + 1)].ToString();
                    // A slot value such as DANTE15_12 marks a Dante I/O slot.
                    if (slot.StartsWith("DANTE"))
                    {
                        slot = slot.Replace("DANTE", "");
                        // Typeheader is 15,12. We need a comma in between.
                        str = slot.Replace("_", ",");
                        break;
                    }
                }

                str += ",";
                str += SerializeNetListHeaderProperties(properties);
                return str;
            }
            else
            {
                // Every other owner uses a fixed "16,16," prefix.
                str = "16,16,";
                str += SerializeNetListHeaderProperties(properties);
                return str;
            }
        }

        public override string CreateTitleText()
        {
            return "Dante Out";
        }

        private void OnDisplayDanteFlow(object sender, EventArgs args)
        {
            OwnerDSP.expansionCardManager.DisplayDanteFlows();
        }

        private void OnSelectDisplayColor(object sender, EventArgs args)
        {
            SetColor();
        }

        private void OnSetDanteFlow(object sender, EventArgs args)
        {
            // Built from the list cached by CreateContextMenu, which adds this item only when that
            // list has at least one entry.
            if (viableTargetDsps.Count == 1)
            {
                NetworkNode node = viableTargetDsps[0];
                if (node.expansionCardManager == null)
                {
                    // A single target without a card manager is only reported on the console, and
                    // no flow is added.
                    Console.WriteLine("In DanteTx.OnSetDanteFlow - target DSP has no ExpCardMgr");
                    return;
                }
                else
                    node.expansionCardManager.AddDanteFlow(this);
            }
            else
            {
                // The targets are copied into an array for SelectESPDialog.
                NetworkNode[] nodes = new NetworkNode[viableTargetDsps.Count];
                int i = 0;
                foreach (NetworkNode node in viableTargetDsps)
                {
                    nodes[i++] = node;
                }
                SelectESPDialog ESPDialog = new SelectESPDialog(nodes, true, -1);
                ESPDialog.Text = "Select Target DSPs for Dante Flow";
                DialogResult result = ESPDialog.ShowDialog(IDEForm.Instance);
                // The IDE form is repainted after the modal dialog closes, before the result is
                // checked.
                IDEForm.Instance.Refresh();
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                // The flow is added to each DSP the user selected; Cancel leaves every target
                // unchanged.
                foreach (NetworkNode node in ESPDialog.GetESPList(true))
                {
                    node.expansionCardManager.AddDanteFlow(this);
                }
            }
        }

        public List<int> GetChannels()
        {
            List<int> channels = new List<int>();
            // Stream properties are numbered from 1 ("cardPin1" up to StreamCount). Missing ones
            // are skipped, so the list can be shorter than StreamCount.
            for (int i = 1; i <= StreamCount; i++)
            {
                if (TryGetProperty("cardPin" + i, out CreatorProperty prop))
                {
                    // Stored pins are zero-based; adding 1 gives channel numbers, so a value of 0
                    // becomes channel 1.
                    int channelFromProp = Convert.ToInt32(prop.GetValue()) + 1;
                    channels.Add(channelFromProp);
                }
            }
            return channels;
        }

        private void OnOpenEndpointMaster(object sender, EventArgs args)
        {
            OpenEndpointMaster();
        }

        private void SetColor()
        {
            // The dialog starts from the current color, which may be parsed from the property, and
            // from the shared custom color set.
            var dlgColor = new ColorDialog
            {
                SolidColorOnly = true,
                AllowFullOpen = true,
                Color = DialogDisplayColor
            };

            if (Utility.CustomColors != null)
                dlgColor.CustomColors = Utility.CustomColors;

            // Only OK changes the color, but the custom colors are saved back and the property is
            // rewritten either way. Unlike the setter, this does not invalidate views.
            if (dlgColor.ShowDialog() == DialogResult.OK)
                dialogDisplayColor = dlgColor.Color;

            Utility.CustomColors = dlgColor.CustomColors;

            string colorString = dialogDisplayColor.ToArgb().ToString();
            CreatorProperty nameProp = GetProperty("displayColorString");
            if (nameProp != null) nameProp.SetValue(colorString);
        }

        public void SetDarColor()
        {
            CreatorProperty nameProp = GetProperty("displayColorString");
            if (nameProp != null)
            {
                Color color = new Color();
                // Only the exact stored string "16777215" makes the manager hand out an available
                // color, which is written back before it is parsed.
                if (nameProp.Value.ToString().Equals("16777215"))
                {
                    color = DanteRouteManager.Instance.GetAvailableColor();
                    string colorString = color.ToArgb().ToString();
                    nameProp.SetValue(colorString);
                }

                color = Color.FromArgb(int.Parse(nameProp.GetValue().ToString()));

                // The color is registered with the manager only if it is not already in use, so it
                // is never registered twice.
                if (!(DanteRouteManager.Instance.ColorAlreadyInUse(color)))
                {
                    DanteRouteManager.Instance.RegisterColor(color);
                }
            }
        }

        protected override void parentEndpoint_LabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // The label is rebuilt from the endpoint label plus this output's modifier and
            // assigned only when it differs.
            string label = parentEndpoint.LabelString;
            AddLabelModifier(ref label);
            if (!LabelString.Equals(label))
                LabelString = label;
        }

        public override void AddLabelModifier(ref string labelString)
        {
            // For example, "Stage Box" becomes "Stage Box Tx" when the endpoint has both receive
            // and transmit; otherwise the label is unchanged.
            if (parentEndpoint.HasRxAndTx)
                labelString = labelString + " Tx";
        }

        /// <summary>
        /// This collector method allows for a plugin-style dynamic way to fill the card channel
        /// labels dictionary. This gives each card type the ability to collect whichever properties relate to the channel
        /// labels and add them in to the dictionary. The implementation of this method is purely card-type dependent.
        /// </summary>
        /// <param name="channelLabelDictionary">The channel label to fill up with label name values.</param>
        /// <param name="card">The ExpansionCard object to get pinmappings from.</param>
        /// <param name="count">A count of how many channel labels are expected to be filled.</param>
        public void CollectChannelLabels(Dictionary<int, string> channelLabelDictionary, ExpansionCard card, int count)
        {
            // We can't handle variable cards in channel order, as their channel order may depend on the order
            // in which they are declared in the device CSD file.
            var remainingOptions = GetChannelListForVariableStreams();

            // covers the case of non-variable channel options - just add the options in consitent order.
            if (remainingOptions.Count == 0)
            {
                // Without a variable-stream channel list, channels 0 to InputCount-1 are used in
                // order.
                for (int i = 0; i < InputCount; i++)
                {
                    remainingOptions.Add(i);
                }
            }

            // Cap max out to the count of channel labels, as best we can deduce from network model.
            for (int i = 1; i <= count && remainingOptions.Count > 0; i++)
            {
                int channel = remainingOptions[0] + 1; // Strip zero offset for graphview channels.

                // Get Actual card pin from graphview.
                int cardPin;
                // Maps the 1-based graph channel to the card pin on the right-aligned side, since
                // the properties are numbered by card pin.
                card.MapIndexToStream(channel, PortAlign.RIGHT, out cardPin);

                // Look up the property by the card pin instead, as the orders can be out of sync.
                CreatorProperty prop = GetProperty(PROP_CHANNEL_LABEL + cardPin);
                // An option is removed only when its label property exists. If it is missing, each
                // later iteration looks at the same channel again, so at most count lookups happen
                // in total.
                if (prop != null)
                {
                    remainingOptions.RemoveAt(0);

                    // Add in card label name
                    if (!channelLabelDictionary.ContainsKey(channel))
                    {
                        // The first label found for a channel wins, and later duplicates are
                        // ignored; for example, options [2, 5] give channels 3 and 6.
                        channelLabelDictionary.Add(channel, prop.Value.ToString());
                    }
                }
            }
        }
    }
}
