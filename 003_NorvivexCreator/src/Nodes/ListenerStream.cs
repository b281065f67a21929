/*
 * Models a receive-side audio stream node on a DSP graph, with one port, one level LED and one
 * status colour per channel. The StreamCount setter sizes the per-channel arrays (LED positions,
 * level colours, status colours) that the property-change handler, online/offline handling, level
 * updates and Paint all index by channel. Status properties drive the status colours while online,
 * and everything falls back to white when offline. Properties are also written out as net-list
 * strings that address a slot and pin on the card, and read back from comma-separated value lists.
 */
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.IO.Views;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using IDE.Menus;
using Northwoods.Go;
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WeakReference = System.WeakReference;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Listener node whose per-channel arrays exist only after StreamCount has been set, so that
    /// setter must run before painting, level updates or status handling touch them.
    /// </summary>
    public class ListenerStream : DigitalStream
    {
        /// <summary>
        /// Horizontal offset from the left of the port area for each LED; the channel number label
        /// is drawn a further 12 units to the right.
        /// </summary>
        protected static readonly float LED_LOC_X = 8f;

        /// <summary>
        /// Prefixes of per-channel property names, followed by a 1-based channel number, so
        /// "rxStatus3" is the status of channel 3.
        /// </summary>
        public static readonly string PROP_STATUS = "rxStatus";
        public static readonly string PROP_SUBSCRIPTION = "subscription";
        public static readonly string PROP_POWER_ON_SUBSCRIPTION = "powerOnSubscription";

        /// <summary>
        /// One colour per channel: white while offline, and black, green or red for the online
        /// status values 0, 1 and 2.
        /// </summary>
        protected Color[] _statusColors;

        public override int StreamCount
        {
            get { return streamCount; }
            // Every set rebuilds all three arrays and resets their colours to white, even when the
            // count is unchanged; only a real change goes on to adjust properties and notify the
            // form.
            set
            {
                int oldStreamCount = streamCount;
                streamCount = value;
                _ledLocations = new float[streamCount];
                for (int i = 0; i < streamCount; ++i)
                {
                    // LEDs sit 16 units apart starting at 4, so four streams give positions 4, 20,
                    // 36 and 52.
                    _ledLocations[i] = 4f + (i * 16f);
                }
                _levelColors = new Color[streamCount];
                for (int i = 0; i < streamCount; ++i)
                {
                    _levelColors[i] = Color.White;
                }
                _statusColors = new Color[streamCount];
                for (int i = 0; i < streamCount; ++i)
                {
                    _statusColors[i] = Color.White;
                }

                // The early return still leaves the freshly rebuilt arrays in place, so any
                // colours set earlier are lost.
                if (streamCount == oldStreamCount)
                    return;

                // Receives both the old and the new count, and runs only when they differ.
                CreateMatchingProperties(oldStreamCount, streamCount);

                ListenerStreamForm nodeForm;
                // The form is held weakly, so it is told about the new count only if it has not
                // been collected yet.
                if (_myUi.TryGetTarget(out nodeForm))
                {
                    nodeForm.TotalChannelsUpdated(streamCount);
                }
            }
        }

        /// <summary>
        /// Set by CreateNodeForm; a weak reference does not keep a closed form alive just because
        /// this node points at it.
        /// </summary>
        readonly WeakReference<ListenerStreamForm> _myUi = new WeakReference<ListenerStreamForm>(null);

        public ListenerStream()
        {
        }

        /// <summary>
        /// Records the new form in _myUi so the StreamCount setter can reach it later without
        /// owning it.
        /// </summary>
        protected override AbstractForm CreateNodeForm()
        {
            ListenerStreamForm ui = new ListenerStreamForm(this);
            _myUi.SetTarget(ui);
            return ui;
        }

        /// <summary>
        /// Redline and Inferno owners get the same green banner with black text; for any other
        /// owner the title colours are left as they are.
        /// </summary>
        public override void SetTitleBannerColor()
        {
            if (OwnerDSP.IsRedline())
            {
                SetTitleBackgroundColor(Color.LawnGreen);
                SetTitleTextColor(Color.Black);
            }
            if (OwnerDSP.IsInferno())
            {
                SetTitleBackgroundColor(Color.LawnGreen);
                SetTitleTextColor(Color.Black);
            }
        }

        /// <summary>
        /// Returns null when the node has no view; otherwise channel-editing items are added only
        /// for variable streams while the IDE is offline.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            if (View == null)
                return null;

            ContextMenu menu = base.CreateContextMenu(fromGraphView);

            MenuItemEx separator = new MenuItemEx("-", null, Shortcut.None);

            if (IsEmbeddedInDeviceEndpoint)
            {
                // Inside a device endpoint, the only channel item offered is reselecting channels.
                if (IsVariable()
                    && !IDEForm.Instance.IsOnline)
                {
                    MenuItemEx miOrderChannels = new MenuItemEx("Reselect Channels...", OnReselectChannels, Shortcut.None);

                    menu.MenuItems.Add(separator);
                    menu.MenuItems.Add(miOrderChannels);
                }
            }
            else
            {
                if (IsVariable()
                    && !IDEForm.Instance.IsOnline)
                {
                    // Variable Dante, analog and AmpLink cards can change their channel count;
                    // ANALOG12_8 can only add channels.
                    if (ExpansionCardFactory.Instance.IsVariableDante(IoCardType)
                        || ExpansionCardFactory.Instance.IsVariableAnalog(IoCardType)
                        || ExpansionCardFactory.Instance.IsVariableAmpLink(IoCardType, OwnerDSP))
                    {
                        MenuItemEx miVariableChannelCount = new MenuItemEx("Change Channel Count...", OnChangeChannelCount, Shortcut.None);
                        MenuItemEx miOrderChannels = new MenuItemEx("Order Channels...", OnOrderChannels, Shortcut.None);

                        menu.MenuItems.Add(separator);
                        menu.MenuItems.Add(miVariableChannelCount);
                        menu.MenuItems.Add(miOrderChannels);

                        // The count can be changed only when exactly one object is selected in the
                        // view.
                        miVariableChannelCount.Enabled = !IDEForm.Instance.IsOnline && (View.Selection.Count == 1); 
                    }
                    else if (IoCardType == NetworkNode.IOCardType.ANALOG12_8)
                    {
                        MenuItemEx miAddChannels = new MenuItemEx("Add Channels...", OnAddChannels, Shortcut.None);
                        MenuItemEx miOrderChannels = new MenuItemEx("Order Channels...", OnOrderChannels, Shortcut.None);

                        menu.MenuItems.Add(separator);
                        menu.MenuItems.Add(miAddChannels);
                        menu.MenuItems.Add(miOrderChannels);
                    }
                }
            }

            if (IncludeCardCommonsOnForm == true)
            {
                MenuItemEx miSetProps = new MenuItemEx("Properties...", OnSetPropertiesForCobraNet, Shortcut.None);

                menu.MenuItems.Add(separator);
                menu.MenuItems.Add(miSetProps);

                // A menu opened from the graph view asks the view whether the command is allowed;
                // otherwise the node answers for itself.
                var canSetProps = fromGraphView ? View.CanCommandSetPropertiesForCobraNet() : CanSetPropertiesForCobraNet();
                miSetProps.Enabled = canSetProps;
            }
            return menu;
        }

        /// <summary>
        /// Dispatches on the property name prefix: mute and polarity reshape ports, status updates
        /// the LEDs, and channel labels update the audio channel, the port label and the form.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.Property == null)
                return;

            base.OnPropertyValueChanged(sender, args);

            if (args.Property.Name.StartsWith(PROP_MUTE) || args.Property.Name.StartsWith(TalkerStream.PROP_POLARITY))
            {
                if (args.RefreshPortShape)
                    UpdatePortShape();
            }
            else if (args.Property.Name.StartsWith(PROP_STATUS))
            {
                // Status values only matter online; offline, any status change just resets every
                // channel to white.
                if (IDEForm.Instance.IsOnline)
                {

                    CreatorProperty prop = sender as CreatorProperty;
                    if (prop == null)
                        return;

                    // Strips the prefix and converts to a 0-based index, so "rxStatus3" gives 2.
                    var channelNumber = Int32.Parse(args.Property.Name.Replace(PROP_STATUS, "")) - 1;
                    // Any value outside 0 to 2 leaves the colour unchanged, but the indicator is
                    // still refreshed.
                    switch ((int)prop.GetValue())
                    {
                        case 0: //black
                            _statusColors[channelNumber] = Color.Black;
                            break;

                        case 1: //green
                            _statusColors[channelNumber] = Color.Green;
                            break;

                        case 2: //red
                            _statusColors[channelNumber] = Color.Red;
                            break;
                    }
                    RefreshStatusIndicator(channelNumber);
                }
                else
                {
                    for (int i = 0; i < streamCount; i++)
                    {
                        _statusColors[i] = Color.White;
                        RefreshStatusIndicator(i);
                    }
                }
            }
            else if (args.Property.Name.StartsWith(PROP_CHANNEL_LABEL) && (!args.Property.Name.Equals("labelNameList")))
            {
                // The remaining suffix is the 1-based channel number; an empty suffix skips
                // parsing and leaves parseSuccessful false.
                string labelNumberString = args.Property.Name.Replace(PROP_CHANNEL_LABEL, "");
                int labelNumber = 0;
                bool parseSuccessful = false;

                if (labelNumberString.Length > 0)
                {
                    try
                    {
                        // A non-numeric suffix is logged rather than thrown, and the port and
                        // audio channel updates are then skipped.
                        labelNumber = Int32.Parse(labelNumberString);
                        parseSuccessful = true;
                    }
                    catch (Exception e)
                    {
                        ApplicationLog.Error(e);
                    }
                }

                if (parseSuccessful && (AudioStream != null))
                {
                    // The audio channel list is 0-based, hence the minus one.
                    var ch = AudioStream.GetChannel(labelNumber - 1);
                    if (ch != null)
                        ch.LabelString = (string)args.NewValue;
                }

                // When parsing failed, labelNumber stays 0 and no port is looked up.
                var port = parseSuccessful ? RightPorts[labelNumber - 1] : null;
                if (port != null)
                {
                    // The port shows the full text plus a trailing space; the tooltip carries the
                    // full text only when TrimLabel had to shorten it for the port width.
                    port.Label.Text = (string)args.NewValue + " ";
                    port.Label.tooltipText = string.Empty;
                    var newLabel = TrimLabel((string)args.NewValue, LABEL_MAX_WIDTH_PIXELS_PORT);
                    if (!string.Equals(newLabel, (string)args.NewValue))
                        port.Label.tooltipText = (string)args.NewValue;
                }

                if (NodeForm != null && !NodeForm.IsDisposed)
                {
                    string newValue = (string)args.NewValue;
                    // The form shows eight labels per page, so label 11 on page 2 becomes 11 - 8 =
                    // 3 and updates "lblRx3".
                    int uiLabelNumber = labelNumber;

                    var listenerStreamForm = NodeForm as ListenerStreamForm;
                    if (listenerStreamForm != null)
                    {
                        uiLabelNumber -= (listenerStreamForm.CurrentPage - 1) * 8;
                    }

                    // Labels not on the current page, and the 0 left by a failed parse, have no
                    // control to update.
                    if (uiLabelNumber <= 0 || uiLabelNumber > 8)
                        return;

                    string uiLabelName = "lblRx" + uiLabelNumber;
                    Control[] controls = NodeForm.Controls.Find(uiLabelName, true);
                    foreach (Control control in controls)
                    {
                        control.Text = TrimLabel(newValue, LABEL_MAX_WIDTH_PIXELS_FORM);
                    }
                }
            } 
        }

        /// <summary>
        /// When the main window or property panel is active, deletion goes through the view's
        /// delete command; otherwise the node deletes itself directly.
        /// </summary>
        protected override void OnMenuDelete(object sender, EventArgs args)
        {
            if (IDEForm.Instance.ActiveWindow == IDEForm.Instance ||
                IDEForm.Instance.ActiveWindow == IDEForm.Instance.PropertyPanel)
                View.CommandDelete();
            else
                Delete();
        }

        /// <summary>
        /// Maps a port index reported by the owner to a stream index and updates that LED colour,
        /// ignoring updates while going offline.
        /// </summary>
        public void SetLevelIndicatorColor(int leftPortIndex, Color color)
        {
            if (goingOffline)
                return;

            int streamIndex = leftPortIndex;

            NetworkNode node = OwnerDSP;
            // Without an expansion card manager, the incoming index counts from the owner's first
            // port, so _startPortIndex from OnOnlineStateChange is subtracted; for example, a
            // start of 8 and an index of 10 give stream 2.
            if (node != null && node.expansionCardManager == null)
            {
                // A negative start index means no matching port has been found yet, so the update
                // is dropped.
                if (_startPortIndex < 0)
                    return;
                streamIndex -= _startPortIndex;
            }

            if (streamIndex < 0)
            {
                return;
            }
                

            // Repainting is requested only when the colour actually changes.
            if (_levelColors[streamIndex] == color)
                return;
            _levelColors[streamIndex] = color;
            UpdatedLevelColor();
        }

        /// <summary>
        /// Converts the 0-based channel index to the form's 1-based indicator number.
        /// </summary>
        protected void RefreshStatusIndicator(int idx)
        {
            ListenerStreamForm ui = NodeForm as ListenerStreamForm;
            if (ui != null)
                ui.RefreshIndicatorPanel(idx + 1);
        }
        /// <summary>
        /// Returns the live array rather than a copy, so callers see later colour changes.
        /// </summary>
        public Color[] StatusColors => _statusColors;

        /// <summary>
        /// Online: clears goingOffline, finds this stream's first port on the owner and loads the
        /// status colours from the properties. Offline: whitens everything and sets goingOffline.
        /// In both cases the form is updated and the CobraNet fields are locked or unlocked.
        /// </summary>
        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);
            if (online) goingOffline = false;
            if (online)
            {
                // Takes the first left port of the owner whose listener node shares this node's
                // slot.
                foreach (NodePort rightPort in OwnerDSP.GetLeftPorts())
                {
                    ListenerStream port_node = rightPort.IONode as ListenerStream;
                    if (port_node == null)
                        continue;

                    if (SlotIndex != port_node.SlotIndex)
                        continue;

                    // Integer division picks the stream group that PinIndex falls in; with 4
                    // streams, PinIndex 3 gives group 1 and a start of port index + 4, while
                    // PinIndex 2 gives group 0 and the port index itself.
                    int portConfiguration = (PinIndex + 1) / streamCount;
                    int leftChannelToAdd = streamCount * portConfiguration;
                    _startPortIndex = rightPort.Index + leftChannelToAdd;
                    break;
                }

                for (int i = 0; i < streamCount; i++)
                {
                    // Loads each stored status so the LEDs are correct right away, without waiting
                    // for the next change event.
                    CreatorProperty prop = GetProperty(PROP_STATUS + (i + 1)); //add 1 to match property name
                    if (prop != null)
                    {
                        switch ((int)prop.GetValue())
                        {
                            case 0: //black
                                _statusColors[i] = Color.Black;
                                break;

                            case 1: //green
                                _statusColors[i] = Color.Green;
                                break;

                            case 2: //red
                                _statusColors[i] = Color.Red;
                                break;
                        }
                        RefreshStatusIndicator(i);
                    }
                }
            }
            else
            {
                for (int i = 0; i < streamCount; i++)
                {
                    _statusColors[i] = Color.White;
                    RefreshStatusIndicator(i);

                    // Level LEDs are reset without a per-channel refresh; the View.Refresh below
                    // repaints them.
                    _levelColors[i] = Color.White;
                }
                // Set after the reset so that SetLevelIndicatorColor ignores any late level
                // updates until the node is online again.
                goingOffline = true;
                View.Refresh();
            }

            if (NodeForm != null && !NodeForm.IsDisposed)
            {
                ListenerStreamForm listenerForm = NodeForm as ListenerStreamForm;
                if (listenerForm != null)
                    listenerForm.ChangeOnLineState(online);
            }

            // The three CobraNet properties become read-only while online and editable again
            // offline.
            CreatorProperty prop_tm = GetProperty("cobraNetName");
            if (prop_tm != null)
                prop_tm.ReadOnly = online;
            prop_tm = GetProperty("cobraNetIpAddress");
            if (prop_tm != null)
                prop_tm.ReadOnly = online;
            prop_tm = GetProperty("cobraNetLatency");
            if (prop_tm != null)
                prop_tm.ReadOnly = online;
        }

        /// <summary>
        /// Applies each right port's mute flag, read from the mute property with a 1-based suffix,
        /// to its port shape, then has the owner refresh its own ports.
        /// </summary>
        public override void UpdatePortShape()
        {
            for (int i = 0; i < RightPorts.Count; i++)
                ChangePortMute(PortAlign.RIGHT, i, (Boolean)this[DigitalStream.PROP_MUTE + (i + 1)]);

            //update device port shapes
            if (OwnerDSP != null)
                OwnerDSP.UpdatePortShape();
        }

        /// <summary>
        /// Emits one ":{level,mute,status}" block per right port in port order, so two ports give
        /// ":{l1,m1,s1}:{l2,m2,s2}".
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string netList = "";

            // Serialize variable control properties since they are unique per channel.
            for (int portIndex = 1; portIndex <= RightPorts.Count; portIndex++)
            {
                netList += ":{";
                netList += base.SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, DigitalStream.PROP_LEVEL + portIndex)) + ",";
                netList += base.SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, DigitalStream.PROP_MUTE + portIndex)) + ",";
                netList += base.SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_STATUS + portIndex)) + "}";
            }
            return netList;
        }

        /// <summary>
        /// Emits ":{bundle,bitDepth}" only when card properties belong in the net list; otherwise
        /// returns an empty string.
        /// </summary>
        public string SerializeNetListRx(CreatorPropertyCollection properties)
        {
            string netList = "";

            if (IncludeCardPropertiesInNetList)
            {
                netList += ":{";
                netList += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, DigitalStream.PROP_BUNDLE)) + ",";
                netList += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, DigitalStream.PROP_BIT_DEPTH)) + "}";
            }

            return netList;
        }

        /// <summary>
        /// Subclasses return true to offset subscription indices by PinIndex in
        /// SerializePropertyValueToNetList.
        /// </summary>
        protected virtual bool usePinIndexInSerialize()
        {
            return false;
        }

        /// <summary>
        /// Writes subscription values as a quoted "index;value" pair, maps bit depth names to their
        /// net-list form, and passes every other property to the base class.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null)
                return "";

            String pname = property.Name;
            String retval = "";

            if (pname.Contains(PROP_SUBSCRIPTION))
            {
                // For example, "subscription3" with an empty value and no pin offset gives
                // "\"3;0;\""; with the offset and PinIndex 4 the index becomes 7.
                int index = short.Parse(pname.Replace(PROP_SUBSCRIPTION, ""));
                if (usePinIndexInSerialize())
                {
                    index += PinIndex;
                }
                string subvalue = property.GetValue().ToString();
                if (subvalue.Equals(""))
                    subvalue = "0;";

                retval = "\"" + index + ";" + subvalue + "\"";
            }
            else if (pname.Contains(PROP_POWER_ON_SUBSCRIPTION))
            {
                int index = short.Parse(pname.Replace(PROP_POWER_ON_SUBSCRIPTION, ""));
                if (usePinIndexInSerialize())
                {
                    index += PinIndex;
                }
                string subvalue = property.GetValue().ToString();
                if (subvalue.Equals(""))
                    subvalue = "0;";

                retval = "\"" + index + ";" + subvalue + "\"";
            }
            else if (pname.Equals(PROP_BIT_DEPTH))
            {
                String mybd = property.GetValue().ToString();
                if (mybd.Length > 0)
                {
                    // Both the "16bit" and "Bit16" spellings are accepted; a non-empty value
                    // matching none of them leaves retval empty.
                    if (mybd.Equals("16bit") || (mybd.Equals("Bit16"))) retval = SerializeBitDepthToNetListString(BitDepth.Bit16);
                    else if (mybd.Equals("20bit") || (mybd.Equals("Bit20"))) retval = SerializeBitDepthToNetListString(BitDepth.Bit20);
                    else if (mybd.Equals("24bit") || (mybd.Equals("Bit24"))) retval = SerializeBitDepthToNetListString(BitDepth.Bit24);
                }
                else
                {
                    // An empty bit depth is written as 16 bit.
                    retval = SerializeBitDepthToNetListString(BitDepth.Bit16);
                }
            }
            else
            {
                retval = base.SerializePropertyValueToNetList(property, val);
            }

            return retval;
        }

        /// <summary>
        /// Builds an address of the form "SLOTn&gt;pin&gt;index", with "=value" appended when val
        /// is given. It returns an empty string when the property has no net-list indices or the
        /// node is not placed in a slot.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {

            if (property == null)
                return "";

            if ((property.NetListIndex1 == null && property.NetListIndex2 == null) || SlotIndex < 0)
                return ""; //slot index tells whether we're embedded in io card or not

            //A card can be in any slot, so don't use SlotIndex and PinIndex, use netlist slot and pin properties instead

            string netListContents = "SLOT" + (SlotIndex + 1) + ">";

            // Variable cards take the pin from the matching "cardPinN" property, not from
            // PinIndex.
            if (IsVariable())
            {
                int cardPin = PinIndex;

                //The below regEx checks to see that the properties are ListenerStream related as opposed
                //to talkerStream related.  If so, the property name ends in 1, 2, 3, or 4 for static cards
                //as opposed to TalkerStream properties that do not end in a number.

                int netListIndex = -1;
                if (Regex.IsMatch(property.Name, "^" + PROP_LEVEL + "[0-9]*$"))
                {
                    netListIndex = Int32.Parse(property.Name.Replace(PROP_LEVEL, ""));
                }
                else if (Regex.IsMatch(property.Name, "^" + PROP_MUTE + "[0-9]*$"))
                {
                    netListIndex = Int32.Parse(property.Name.Replace(PROP_MUTE, ""));
                }
                else if (Regex.IsMatch(property.Name, "^" + PROP_STATUS + "[0-9]*$"))
                {
                    netListIndex = Int32.Parse(property.Name.Replace(PROP_STATUS, ""));
                }
                else if (Regex.IsMatch(property.Name, "^" + PROP_SUBSCRIPTION + "[0-9]*$"))
                {
                    netListIndex = Int32.Parse(property.Name.Replace(PROP_SUBSCRIPTION, ""));
                }
                else if (Regex.IsMatch(property.Name, "^" + PROP_POWER_ON_SUBSCRIPTION + "[0-9]*$"))
                {
                    netListIndex = Int32.Parse(property.Name.Replace(PROP_POWER_ON_SUBSCRIPTION, ""));
                }

                // For example, "rxStatus2" with cardPin2 set to 5 in slot 0 gives "SLOT1>6>"
                // followed by NetListIndex2.
                if (netListIndex > 0)
                {
                    string cardPinName = "cardPin" + netListIndex;  //this is the index decoded above
                    cardPin = Int16.Parse(GetProperty(cardPinName).GetValue().ToString()); // start channel in the card
                    cardPin++;  // increment pin by one

                }
                else
                {
                    // With no match, the pin stays PinIndex and only a console message is written.
                    Console.WriteLine("In ListenerStream.SerializeNetList prop, val; no matching property!!!");
                }

                // note...  typically, if a card is window enabled, then usually want to use netListPin2
                // for serialization
                netListContents = netListContents + cardPin + ">" + property.NetListIndex2;

                if (val != null)
                {
                    netListContents += "=" + SerializePropertyValueToNetList(property, val);
                }
                return netListContents;
            }


            // First pin of this node's stream group; with 4 streams and PinIndex 5 this is (6 / 4)
            // * 4 = 4, so "level3" is written as pin 7.
            int pinStartOffset = ((PinIndex + 1) / streamCount) * streamCount;
            if (Regex.IsMatch(property.Name, "^" + PROP_LEVEL + "[0-9]*$"))
            {
                int propIndex = Int32.Parse(property.Name.Replace(PROP_LEVEL, ""));
                propIndex += pinStartOffset;
                netListContents = netListContents + propIndex + ">" + property.NetListIndex2;
            }
            else if (Regex.IsMatch(property.Name, "^" + PROP_MUTE + "[0-9]*$"))
            {
                int propIndex = Int32.Parse(property.Name.Replace(PROP_MUTE, ""));
                propIndex += pinStartOffset;
                netListContents = netListContents + propIndex + ">" + property.NetListIndex2;
            }
            else if (Regex.IsMatch(property.Name, "^" + PROP_STATUS + "[0-9]*$"))
            {
                int propIndex = Int32.Parse(property.Name.Replace(PROP_STATUS, ""));
                propIndex += pinStartOffset;
                netListContents = netListContents + propIndex + ">" + property.NetListIndex2;
            }
            else if (Regex.IsMatch(property.Name, "^" + PROP_SUBSCRIPTION + "[0-9]*$"))
            {
                int propIndex = Int32.Parse(property.Name.Replace(PROP_SUBSCRIPTION, ""));
                propIndex += pinStartOffset;
                netListContents = netListContents + propIndex + ">" + property.NetListIndex2;
            }
            else if (Regex.IsMatch(property.Name, "^" + PROP_POWER_ON_SUBSCRIPTION + "[0-9]*$"))
            {
                int propIndex = Int32.Parse(property.Name.Replace(PROP_POWER_ON_SUBSCRIPTION, ""));
                propIndex += pinStartOffset;
                netListContents = netListContents + propIndex + ">" + property.NetListIndex2;
            }
            else if ((property.Name.Equals(PROP_BUNDLE)) || (property.Name.Equals(PROP_BIT_DEPTH)))
            {
                // Bundle and bit depth are card-wide settings addressed at the group's first
                // 1-based pin, so an offset of 4 writes pin 5.
                if (property.NetListIndex1 != null)
                    netListContents += (pinStartOffset + 1);
                if (property.NetListIndex2 != null)
                    netListContents = netListContents + ">" + property.NetListIndex2;
            }
            else
            {
                // The address already ends with ">" after "SLOTn", so no extra separator is added
                // before NetListIndex1.
                if (property.NetListIndex1 != null)
                    netListContents += (netListContents.EndsWith(">") ? "" : ">") + property.NetListIndex1;
                if (property.NetListIndex2 != null)
                    netListContents = netListContents + ">" + property.NetListIndex2;
            }

            if (val != null)
            {
                netListContents += "=" + SerializePropertyValueToNetList(property, val);
            }
            return netListContents;
        }

        /// <summary>
        /// Splits the comma-separated values and assigns them by position in collection order; if
        /// the value count differs from the property count, nothing is changed.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
                return;

            int i = 0;
            string[] values = propValuesNetList.Split(',');
            
            if (values.Length != properties.Count)
            {
                return;
            }

            foreach (CreatorProperty prop in properties)
            {
                prop.SetValue(DeserializePropertyValueFromNetList(prop, values[i]));
                i++;
            }
        }

        /// <summary>
        /// Latency and bit depth arrive as codes 0 to 2, and any other code throws; bit depth
        /// becomes the "16bit", "20bit" or "24bit" strings that serialization accepts.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            if (property.Name.Equals("cobraNetLatency"))
            {
                switch (netListVal)
                {
                    case "0": return Latency.Standard;
                    case "1": return Latency.Low;
                    case "2": return Latency.Lowest;
                    default: throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }
            else if (property.Name.Equals(PROP_BIT_DEPTH))
            {
                switch (netListVal)
                {
                    case "0": return "16bit";
                    case "1": return "20bit";
                    case "2": return "24bit";
                    default: throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }

            return base.DeserializePropertyValueFromNetList(property, netListVal);
        }

        /// <summary>
        /// Same group start as pinStartOffset in SerializeNetList: streamCount 4 and PinIndex 6
        /// give (7 / 4) * 4 = 4.
        /// </summary>
        public override int GetNetlistOffset()
        {
            return ((PinIndex + 1) /streamCount) * streamCount;
        }

        /// <summary>
        /// index is 1-based, matching the mute property suffixes.
        /// </summary>
        public Boolean Muted(int index)
        {
            return (Boolean)this[DigitalStream.PROP_MUTE + index];
        }

        /// <summary>
        /// True only when every right port is muted; a node with no right ports also returns true,
        /// since 0 equals 0.
        /// </summary>
        public bool AllMute()
        {
            int cnt = 0;
            for (int i = 1; i <= RightPorts.Count; i++)
            {
                if ((Boolean)this[DigitalStream.PROP_MUTE + i])
                    cnt++;
            }

            return (cnt == RightPorts.Count) ? true : false;
        }

        /// <summary>
        /// Draws each channel's level LED and its 1-based pin number, shifting both down by the
        /// accumulated right-port spacing times PORT_PITCH.
        /// </summary>
        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);

            RectangleF portRect = GetPortBaseBounds();

            float x = portRect.Left;
            float y = portRect.Top;

            int[] spacing = GetPortSpacingArray(PortAlign.RIGHT);
            int currentSpacingOffset = 0;
            for (int i = 0; i < streamCount; ++i)
            {
                if (spacing != null && spacing.Length > i) currentSpacingOffset += spacing[i];

                float myOffset = currentSpacingOffset * PORT_PITCH;
                DrawLED(g, new PointF(x + LED_LOC_X, y + _ledLocations[i] + myOffset), _levelColors[i]);

                string labelString = ((GetPinFromPortIndex(i) + 1).ToString());
                SizeF textSize = g.MeasureString(labelString, Global.LedLabelFont);

                // The label is centred vertically against the LED's 8-unit height using the
                // measured text height.
                g.DrawString(labelString, Global.LedLabelFont, Brushes.Black,
                    new PointF(x + LED_LOC_X + 8f + 4f, y + _ledLocations[i] + myOffset + (8f - textSize.Height) / 2f));
            }
        }
    }
}
