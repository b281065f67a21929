/*
 * Models a digital talker stream node on the graph: channels arrive on left ports, each channel
 * has level, mute and polarity properties named with a 1-based pin suffix, and the matching right
 * port's shape shows the left port's link state plus those flags. StreamCount sizes the
 * per-channel LED position and colour arrays that Paint and SetLevelIndicatorColor read, so it
 * must be set before either runs. Going online records _startPortIndex from the network node's
 * right ports, and SetLevelIndicatorColor uses it to turn right-port indices into channel indices.
 * Property changes on a level channel clear calibration on linked DynamicEQ and SmartBass nodes,
 * and the netlist methods turn properties into slot and pin address strings and back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.IO.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using IDE.Menus;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes {
    /// <summary>
    /// Digital stream node whose per-channel properties are looked up by prefix plus pin number,
    /// e.g. "polarity3" for the third channel.
    /// </summary>
    public class TalkerStream : DigitalStream {
        /// <summary>
        /// Prefix for per-channel polarity properties; the full name appends the 1-based pin, so
        /// UpdatePortShape reads PROP_POLARITY + (i + 1) for right port i.
        /// </summary>
        public static readonly string PROP_POLARITY = "polarity";

        /// <summary>
        /// Weak reference to the open editor form, set only by CreateNodeForm, so the node can
        /// notify the form without keeping a closed form alive.
        /// </summary>
        private readonly WeakReference<TalkerStreamForm> _myUi = new WeakReference<TalkerStreamForm>(null);

        public TalkerStream() {
        }

        /// <summary>
        /// Changing the count rebuilds the LED and colour arrays, then updates properties and the
        /// form only when the value differs.
        /// </summary>
        public override int StreamCount {
            get { return streamCount; }
            set {
                int old = streamCount;
                streamCount = value;
                // The arrays are rebuilt on every set, even an unchanged one, so all indicator
                // colours return to white.
                _ledLocations = new float[streamCount];
                for (int i = 0; i < streamCount; i++) {
                    // LEDs sit 16 pixels apart starting 4 pixels down: channel 0 at 4, channel 2
                    // at 4 + 2 * 16 = 36.
                    _ledLocations[i] = 4 + i * 16;
                }
                _levelColors = new Color[streamCount];
                for (int i = 0; i < streamCount; i++) {
                    _levelColors[i] = Color.White;
                }

                // The early return comes after the arrays are rebuilt, so Paint never sees arrays
                // of a stale length.
                if (streamCount == old) return;
                // Receives both the previous and the new count so it can add or drop per-channel
                // properties.
                CreateMatchingProperties(old, streamCount);

                TalkerStreamForm ui;
                // The form is told only if it is still reachable through the weak reference.
                if (_myUi.TryGetTarget(out ui))
                    ui.TotalChannelsUpdated(streamCount);
            }
        }

        /// <summary>
        /// Stores the new form in _myUi so a later StreamCount change can tell it about the new
        /// channel total.
        /// </summary>
        protected override AbstractForm CreateNodeForm() {
            var nodeForm = new TalkerStreamForm(this);
            _myUi.SetTarget(nodeForm);
            return nodeForm;
        }

        /// <summary>
        /// Recolours the banner only for a Redline owner; other owners keep whatever colours are
        /// already set.
        /// </summary>
        public override void SetTitleBannerColor() {
            if (OwnerDSP.IsRedline()) {
                SetTitleBackgroundColor(Color.Gold);
                SetTitleTextColor(Color.Black);
            }
        }

        /// <summary>
        /// Left ports are hooked so link changes redraw port shapes; right ports start unlinked
        /// until UpdatePortShape sets them.
        /// </summary>
        public override NodePort CreatePort(PortInfo info, int index) {
            if (info == null) return null;
            NodePort port = base.CreatePort(info, index);
            if (port == null) return null;

            if (port.PortAlign == PortAlign.LEFT) {
                // Adding and removing a link both go to one handler, because either can change the
                // shape of the matching right port.
                port.SourceLinkAdded += OnLeftPortLinkChanged;
                port.SourceLinkRemoved += OnLeftPortLinkChanged;
            } else if (port.PortAlign == PortAlign.RIGHT) {
                // Right ports carry no link state of their own; UpdatePortShape later copies it
                // from the left port with the same index.
                port.Linked = false;
            }

            return port;
        }

        /// <summary>
        /// Pushes a bit depth value to the CobranetRx whose bundle equals myBundle on every ESP
        /// node that GetAbstractNodes returns for -1.
        /// </summary>
        public void ChangeCobraNetBitDepthValue(int myBundle, string propValue) {
            List<ESP> espNodes = IDEForm.Instance.GetAbstractNodes<ESP>(-1);
            foreach (ESP node in espNodes) {
                ESP espNode = node;
                // A null entry ends the whole method, so ESP nodes after it are not visited.
                if (espNode == null)
                    return;
                List<CobranetRx> rxList = espNode.GetCobraNetRxNodes();
                foreach (CobranetRx rx in rxList) {
                    int bundle = (int)rx[PROP_BUNDLE];
                    if (myBundle == bundle) {
                        rx[PROP_BIT_DEPTH] = propValue;
                        // The break leaves only the inner loop, so at most one receiver per ESP
                        // node is updated.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Card type reported by this node; subclasses can override it.
        /// </summary>
        public virtual NetworkNode.IOCardType GetCardType() {
            return NetworkNode.IOCardType.PMCOBRANET;
        }

        /// <summary>
        /// Before a level change lands, asks the user to confirm when a calibrated DynamicEQ or
        /// SmartBass feeds that channel, and reverts the change on Cancel.
        /// </summary>
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args) {
            if (args.Property.Name.Contains(PROP_LEVEL)) {
                // The level prefix is removed from the name and the rest parsed as the pin, e.g.
                // "level4" gives 4 and left port index 3; a non-numeric rest makes int.Parse
                // throw.
                int pin = int.Parse(args.Property.Name.Replace(PROP_LEVEL, ""));
                NodePort port = GetLeftPort(pin - 1);
                if (port != null) {
                    // The prompts are considered only when at least one link into this port comes
                    // from a DynamicEQ or a SmartBass node.
                    if (port.Links.OfType<GraphLink>().Any(link => link.FromAbstractNode is DynamicEQ) ||
                        port.Links.OfType<GraphLink>().Any(link => link.FromAbstractNode is SmartBass)) {
                        GraphLink linkDynamicEQ =
                                port.Links.OfType<GraphLink>().Where(link => link.FromAbstractNode is DynamicEQ).FirstOrDefault();
                        // Only the first DynamicEQ link is checked and prompted for.
                        if (linkDynamicEQ != null && linkDynamicEQ.FromAbstractNode is DynamicEQ) {
                            DynamicEQ node = linkDynamicEQ.FromAbstractNode as DynamicEQ;
                            CreatorProperty calibProp = node.GetProperty("calibrationDone");

                            // OK clears the node's calibration; Cancel sets NewValue back to
                            // OldValue so the base handler receives the old value.
                            if (calibProp != null && (bool)calibProp.GetValue()) {
                                if (MessageBox.Show(
                                            "You are about to change the configuration of the output side of " +
                                            node.LabelString +
                                            ". \n\nChanging the configuration of the output side will delete current " +
                                            "calibration data.\n\nDo you wish to continue?", "WARNING",
                                            MessageBoxButtons.OKCancel,
                                            MessageBoxIcon.Warning) ==
                                    DialogResult.OK)
                                    node.SetCalibrationDone(false);
                                else
                                    args.NewValue = args.OldValue;
                            }
                        }

                        // The SmartBass check runs independently, so a port fed by both kinds can
                        // show two prompts, and either Cancel reverts the change.
                        GraphLink linkSmartBass =
                                port.Links.OfType<GraphLink>().Where(link => link.FromAbstractNode is SmartBass).FirstOrDefault();
                        if (linkSmartBass != null && linkSmartBass.FromAbstractNode is SmartBass) {
                            SmartBass node = linkSmartBass.FromAbstractNode as SmartBass;
                            CreatorProperty calibProp = node.GetProperty("calibrationDone");

                            if (calibProp != null && (bool)calibProp.GetValue()) {
                                if (MessageBox.Show(
                                            "You are about to change the configuration of the output side of " +
                                            node.LabelString +
                                            ". \n\nChanging the configuration of the output side will delete current " +
                                            "calibration data.\n\nDo you wish to continue?", "WARNING",
                                            MessageBoxButtons.OKCancel,
                                            MessageBoxIcon.Warning) ==
                                    DialogResult.OK)
                                    node.SetCalibrationDone(false);
                                else
                                    args.NewValue = args.OldValue;
                            }
                        }
                    }
                }
            }

            // Runs last so the base class sees NewValue after any revert above.
            base.OnBeforePropertyValueChange(sender, args);
        }

        /// <summary>
        /// After a change, refreshes port shapes for mute and polarity, propagates channel labels,
        /// and clears calibration on level changes.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args) {
            base.OnPropertyValueChanged(sender, args);
            if (args == null || args.Property == null) return;

            // Port shapes are redrawn only when the event asks for it through RefreshPortShape.
            if (args.Property.Name.StartsWith(PROP_MUTE) || args.Property.Name.StartsWith(PROP_POLARITY)) {
                if (args.RefreshPortShape)
                    UpdatePortShape();
            } else if (args.Property.Name.StartsWith(PROP_CHANNEL_LABEL) &&
                       !args.Property.Name.Equals("labelNameList")) {
                // The label prefix is removed to leave the pin suffix; an empty suffix leaves
                // parsed false and skips the channel and port updates.
                string index = args.Property.Name.Replace(PROP_CHANNEL_LABEL, "");
                int pinIndex = 0;
                bool parsed = false;
                if (index.Length > 0) {
                    try {
                        pinIndex = int.Parse(index);
                        parsed = true;
                    }
                    catch (Exception e) {
                        // A bad suffix is logged rather than thrown, and the code goes on with
                        // parsed still false.
                        ApplicationLog.Error(e);
                    }
                }

                if (parsed && AudioStream != null) {
                    // Audio stream channels are 0-based, so pin 1 maps to channel 0.
                    IONode n = AudioStream.GetChannel(pinIndex - 1);
                    if (n != null)
                        n.LabelString = (string)args.NewValue;
                }

                // When the suffix did not parse, pinIndex stays 0 and no port is looked up.
                NodePort port = parsed ? LeftPorts[pinIndex - 1] : null;
                if (port != null) {
                    // The label gets a leading space; the tooltip holds the full text only when
                    // TrimLabel had to shorten it for the port width.
                    port.Label.Text = " " + (string)args.NewValue;
                    port.Label.tooltipText = string.Empty;
                    if (!string.Equals(TrimLabel((string)args.NewValue, LABEL_MAX_WIDTH_PIXELS_PORT),
                                       (string)args.NewValue)) {
                        port.Label.tooltipText = (string)args.NewValue;
                    }
                }

                // The form shows eight channels per page, so the pin is made relative to the
                // current page: pin 11 on page 2 gives 11 - 8 = 3, updating "lblTx3".
                if (NodeForm != null && !NodeForm.IsDisposed) {
                    string propValue = (string)args.NewValue;
                    int channelNumber = pinIndex;
                    if (NodeForm is TalkerStreamForm talkerStreamForm) {
                        channelNumber -= (talkerStreamForm.CurrentPage - 1) * 8;
                    }

                    // A channel outside the visible page (below 1 or above 8) has no control to
                    // update, so the method ends here.
                    if (channelNumber <= 0 || channelNumber > 8) return;

                    string controlName = "lblTx" + channelNumber;
                    // Searches all nested controls, and every control with the name gets the
                    // trimmed label.
                    Control[] controls = NodeForm.Controls.Find(controlName, true);
                    foreach (var ctrl in controls)
                        ctrl.Text = TrimLabel(propValue, LABEL_MAX_WIDTH_PIXELS_FORM);
                }
            } else if (args.Property.Name.Contains(PROP_LEVEL)) {
                // Returns early when the old and new value objects are the same reference.
                if (args.OldValue == args.NewValue) return;
                int pin;
                // Uses TryParse here, so a non-numeric suffix is ignored instead of throwing.
                if (int.TryParse(args.Property.Name.Replace(PROP_LEVEL, string.Empty), out pin)) {
                    int pinIndex = pin - 1;
                    // Only the upper bound of the pin index is checked against the left port
                    // count.
                    if (pinIndex <= LeftPorts.Count - 1) {
                        List<DynamicEQ> dynamicEqs = new List<DynamicEQ>();
                        NodePort port = LeftPorts[pinIndex];
                        if (port != null) {
                            if (port.Links.OfType<GraphLink>()
                                        .Any(link => link.FromAbstractNode is DynamicEQ) ||
                                port.Links.OfType<GraphLink>()
                                        .Any(link => link.FromAbstractNode is SmartBass)) {
                                // Every DynamicEQ feeding this port is cleared here without a
                                // prompt; the confirmation was asked in
                                // OnBeforePropertyValueChange.
                                dynamicEqs.AddRange(port.Links.OfType<GraphLink>()
                                                        .Where(link => link.FromAbstractNode is DynamicEQ)
                                                        .Select(link => link.FromAbstractNode as DynamicEQ)
                                                        .ToList());
                                foreach (DynamicEQ dyEq in dynamicEqs) {
                                    dyEq.SetCalibrationDone(false);
                                }

                                // SmartBass nodes on the same port are gathered and cleared the
                                // same way.
                                List<SmartBass> smartBasses = new List<SmartBass>();
                                if (port != null) {
                                    smartBasses.AddRange(port.Links.OfType<GraphLink>()
                                                             .Where(link => link.FromAbstractNode is SmartBass)
                                                             .Select(link => link.FromAbstractNode as SmartBass)
                                                             .ToList());
                                }

                                foreach (SmartBass sb in smartBasses) {
                                    sb.SetCalibrationDone(false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the main window or the property panel is active, deletes the whole view selection;
        /// otherwise deletes only this node.
        /// </summary>
        protected override void OnMenuDelete(object sender, EventArgs args) {
            if (IDEForm.Instance.ActiveWindow == IDEForm.Instance || IDEForm.Instance.ActiveWindow == IDEForm.Instance.PropertyPanel) {
                // delete the selected object
                View.CommandDelete();
            } else {
                this.Delete();
            }
        }

        /// <summary>
        /// Builds the node menu on top of the base one, adding channel and card items according to
        /// embedding, card type and online state; returns null with no view.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView) {
            if (View == null)
                return null;

            ContextMenu nodeMenu = base.CreateContextMenu(fromGraphView);
            // One separator instance is shared by every branch below.
            MenuItem menuItemSeparate = new MenuItemEx("-");
            // For a node inside a device endpoint, only "Reselect Channels" is offered, and only
            // when the node is variable and the IDE is offline.
            if (IsEmbeddedInDeviceEndpoint) {
                if (IsVariable() && !IDEForm.Instance.IsOnline) {
                    MenuItem menuItemReselect = new MenuItemEx("Reselect Channels...", new EventHandler(OnReselectChannels));
                    nodeMenu.MenuItems.Add(menuItemSeparate);
                    nodeMenu.MenuItems.Add(menuItemReselect);
                } else {
                    nodeMenu.MenuItems.Add(menuItemSeparate);
                }
            } else {
                if (IsVariable() && !IDEForm.Instance.IsOnline) {
                    // Variable Dante, analog and AmpLink cards can change their channel count and
                    // order.
                    if (ExpansionCardFactory.Instance.IsVariableDante(IoCardType) ||
                        ExpansionCardFactory.Instance.IsVariableAnalog(IoCardType) ||
                        ExpansionCardFactory.Instance.IsVariableAmpLink(IoCardType, OwnerDSP)) {
                        MenuItem menuItemChange = new MenuItemEx("Change Channel Count...",
                                                                 new EventHandler(OnChangeChannelCount));
                        MenuItem menuItemOrder = new MenuItemEx("Order Channels...", new EventHandler(OnOrderChannels));
                        nodeMenu.MenuItems.Add(menuItemSeparate);
                        nodeMenu.MenuItems.Add(menuItemChange);
                        nodeMenu.MenuItems.Add(menuItemOrder);
                        // Changing the count is enabled only offline and when exactly one object
                        // is selected.
                        menuItemChange.Enabled = !IDEForm.Instance.IsOnline && (View.Selection).Count == 1;
                    } else if (IoCardType == NetworkNode.IOCardType.ANALOG12_8 || NetworkNode.IOCardType.ANALOG4_4 == IoCardType) {
                        MenuItem menuItemAddChannels = new MenuItemEx("Add Channels...", new EventHandler(OnAddChannels));
                        MenuItem menuItemOrder = new MenuItemEx("Order Channels...", new EventHandler(OnOrderChannels));
                        nodeMenu.MenuItems.Add(menuItemSeparate);
                        nodeMenu.MenuItems.Add(menuItemAddChannels);
                        nodeMenu.MenuItems.Add(menuItemOrder);
                    }
                }
            }

            // The enabled state comes from the view's check when opened from the graph view and
            // from the node's own check otherwise.
            if (IncludeCardCommonsOnForm) {
                MenuItem menuItemCardProperties = new MenuItemEx("Properties...", new EventHandler(OnSetPropertiesForCobraNet));
                nodeMenu.MenuItems.Add(menuItemSeparate);
                nodeMenu.MenuItems.Add(menuItemCardProperties);
                // Chooses between the view's and the node's own permission check based on where
                // the menu was opened.
                bool canCardProperties = fromGraphView ? View.CanCommandSetPropertiesForCobraNet() : CanSetPropertiesForCobraNet();
                menuItemCardProperties.Enabled = canCardProperties;
            }

            return nodeMenu;
        }

        /// <summary>
        /// Sets one channel's LED colour from a right-port index and repaints only when the colour
        /// actually changes.
        /// </summary>
        public void SetLevelIndicatorColor(int rightPortIndex, Color color) {
            // While offline the LEDs stay white, so updates are ignored.
            if (goingOffline) return;
            int index = rightPortIndex;
            // With no expansion card manager, the index is taken relative to _startPortIndex from
            // going online: right port 10 with start 8 gives channel 2; an unset start (negative)
            // drops the update.
            if (OwnerDSP.expansionCardManager == null) {
                if (_startPortIndex < 0) return;
                index -= _startPortIndex;
            }

            // Indices below the start are ignored; the result must also stay below streamCount or
            // the array access throws.
            if (index < 0)
                return;

            // Same colour means no repaint, which avoids redundant refreshes.
            if (_levelColors[index] == color) return;
            _levelColors[index] = color;
            UpdatedLevelColor();
        }

        /// <summary>
        /// This is called when IDE goes online or offline. Do whatever is appropriate when going
        /// online/offline.
        /// </summary>
        /// <param name="online">new state</param>
        public override void OnOnlineStateChange(bool online) {
            // Base handling runs first, then level-colour state and CobraNet property locks are
            // updated.
            base.OnOnlineStateChange(online);
            // The group arithmetic below divides by streamCount, so a zero count ends the handler
            // before it.
            if (streamCount == 0) {
                Console.WriteLine(@"In TalkerStream.OnOnlineStateChanged -streamCount == 0 ");
                // with streamCount 0 the port index math below doesn't work - so don't bother
                return;
            }

            if (online) {
                goingOffline = false;
                // Takes the first right port on the network node whose IONode is a TalkerStream in
                // the same slot as its base index.
                foreach (NodePort port in NetworkNode.GetRightPorts()) {
                    if (port.IONode is TalkerStream) {
                        TalkerStream candidateStream = port.IONode as TalkerStream;
                        if (this.SlotIndex == candidateStream.SlotIndex) {
                            // Example: PinIndex 15 and streamCount 8 give (15 + 1) / 8 = 2, offset
                            // 16, so _startPortIndex = port.Index + 16.
                            int groupIndex = (PinIndex + 1) / streamCount;
                            int offsetForPin = streamCount * groupIndex;
                            _startPortIndex = port.Index + offsetForPin;
                            break;
                        }
                    }
                }
            } else {
                // Going offline resets every LED to white and sets goingOffline so
                // SetLevelIndicatorColor ignores later updates.
                for (int i = 0; i < streamCount; i++) {
                    _levelColors[i] = Color.White;
                }

                goingOffline = true;
                View.Refresh();
            }

            // The CobraNet name, IP address and latency become read-only while online and editable
            // offline.
            CreatorProperty prop = GetProperty("cobraNetName");
            if (prop != null) prop.ReadOnly = online;
            prop = GetProperty("cobraNetIpAddress");
            if (prop != null) prop.ReadOnly = online;
            prop = GetProperty("cobraNetLatency");
            if (prop != null) prop.ReadOnly = online;
        }

        /// <summary>
        /// Ignores events from anything other than a left port, then redraws all port shapes.
        /// </summary>
        private void OnLeftPortLinkChanged(object sender, NodePortEventArgs args) {
            var leftPort = sender as NodePort;
            if (leftPort == null || leftPort.PortAlign != PortAlign.LEFT)
                return;

            UpdatePortShape();
        }

        /// <summary>
        /// Right port i mirrors left port i's link state and the mute and polarity properties for
        /// pin i + 1, so there must be a left port for each right port.
        /// </summary>
        public override void UpdatePortShape() {
            for (int i = 0; i < RightPorts.Count; i++) {
                ChangePortLinked(PortAlign.RIGHT, i, Linked(i));
                ChangePortMute(PortAlign.RIGHT, i, (bool)this[PROP_MUTE + (i + 1)]);
                ChangePortPolarity(PortAlign.RIGHT, i, (bool)this[PROP_POLARITY + (i + 1)]);
            }

            if (NetworkNode != null) {
                // The owning network node redraws its own ports too.
                NetworkNode.UpdatePortShape();
            }
        }

        /// <summary>
        /// Emits ":{level,mute,polarity}" per left port in pin order, e.g. two ports give
        /// ":{a,b,c}:{d,e,f}".
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties) {
            string str = "";
            for (int pin = 1; pin <= LeftPorts.Count; pin++) {
                str = str + ':' + '{';
                str = str + SerializePropertyValueToNetList(FindProperty(properties, PROP_LEVEL + pin)) + ',';
                str = str + SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE + pin)) + ',';
                str = str + SerializePropertyValueToNetList(FindProperty(properties, PROP_POLARITY + pin)) + '}';
            }
            return str;
        }

        /// <summary>
        /// Emits ":{bundle,bitDepth}" only when card properties go into the netlist, and an empty
        /// string otherwise.
        /// </summary>
        public string SerializeNetListTx(CreatorPropertyCollection properties) {
            string str = "";
            if (IncludeCardPropertiesInNetList) {
                str = str + ':' + '{';
                str = str + SerializePropertyValueToNetList(FindProperty(properties, PROP_BUNDLE)) + ',';
                str = str + SerializePropertyValueToNetList(FindProperty(properties, PROP_BIT_DEPTH)) + '}';
            }
            return str;
        }

        /// <summary>
        /// BitDepth values use the dedicated bit depth encoding; every other value goes to the base
        /// serializer, and a null property gives "".
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val) {
            if (property == null)
                return "";
            string str;
            if (val is BitDepth) {
                str = SerializeBitDepthToNetListString((BitDepth)val);
            } else {
                str = base.SerializePropertyValueToNetList(property, val);
            }

            return str;
        }

        /// <summary>
        /// Builds an address "SLOT&lt;slot+1&gt;&gt;&lt;pin&gt;&gt;&lt;index2&gt;" plus
        /// "=&lt;value&gt;" when a value is given, choosing pin numbers differently for variable
        /// and fixed streams.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val) {
            if (property == null) return "";
            // A property with neither netlist index has no address, so nothing is emitted.
            if (property.NetListIndex1 == null && property.NetListIndex2 == null) return "";
            string str = "SLOT" + (SlotIndex + 1) + ">";
            // Variable streams address the card pin stored in the "cardPin" property for that pin:
            // "mute3" with cardPin3 = 5 and DigitalOffset 16 gives "SLOT1>22>..." when SlotIndex
            // is 0.
            if (IsVariable()) {
                int cardPinNumber = PinIndex;
                int pin = -1;
                if (Regex.IsMatch(property.Name, "^" + PROP_LEVEL + "[0-9]*$")) {
                    pin = int.Parse(property.Name.Replace(PROP_LEVEL, ""));
                } else if (Regex.IsMatch(property.Name, "^" + PROP_MUTE + "[0-9]*$")) {
                    pin = int.Parse(property.Name.Replace(PROP_MUTE, ""));
                } else if (Regex.IsMatch(property.Name, "^" + PROP_POLARITY + "[0-9]*$")) {
                    pin = int.Parse(property.Name.Replace(PROP_POLARITY, ""));
                }

                if (pin > 0) {
                    string prop = "cardPin" + pin;
                    int cardPintemp = short.Parse(GetProperty(prop).GetValue().ToString());
                    cardPinNumber = cardPintemp + 1;
                } else {
                    // With no per-channel match, the stream's own PinIndex stays the card pin
                    // number.
                    Console.WriteLine(@"In TalkerStream.SerializeNetList prop, val; no matching property!!!");
                }

                int offset = OwnerDSP.DigitalOffset();
                str = str + (offset + cardPinNumber) + ">" + property.NetListIndex2;
                if (val != null)
                    str = str + "=" + SerializePropertyValueToNetList(property, val);
                return str;
            }

            // Fixed streams sit in groups of streamCount; the base offset is 16, or 32 for Redline
            // and 64 for Inferno owners.
            int groupIndex = (PinIndex + 1) / streamCount; // 0, 1, 2, 3, etc.
            int netlistOffset = 16;
            if (OwnerIsRedline()) {
                netlistOffset = 32;
            } else if (OwnerIsInferno()) {
                netlistOffset = 64;
            }

            // Example: PinIndex 7 and streamCount 8 give group 1 and slotOffset 16 + 8 = 24, so
            // "level3" becomes address 27.
            int slotOffset = netlistOffset + groupIndex * streamCount;
            if (Regex.IsMatch(property.Name, "^" + PROP_LEVEL + "[0-9]*$")) {
                int index = int.Parse(property.Name.Replace(PROP_LEVEL, ""));
                index = index + slotOffset;
                str = str + index + ">" + property.NetListIndex2;
            } else if (Regex.IsMatch(property.Name, "^" + PROP_MUTE + "[0-9]*$")) {
                int index = int.Parse(property.Name.Replace(PROP_MUTE, ""));
                index = index + slotOffset;
                str = str + index + ">" + property.NetListIndex2;
            } else if (Regex.IsMatch(property.Name, "^" + PROP_POLARITY + "[0-9]*$")) {
                int index = int.Parse(property.Name.Replace(PROP_POLARITY, ""));
                index = index + slotOffset;
                str = str + index + ">" + property.NetListIndex2;
            } else if (property.Name.Equals(PROP_BUNDLE) || property.Name.Equals(PROP_BIT_DEPTH)) {
                if (property.NetListIndex1 != null) {
                    int temp = slotOffset + 1;
                    str = str + temp;
                }

                if (property.NetListIndex2 != null)
                    str = str + ">" + property.NetListIndex2;
            } else { // properties linked to index1 or index2
                if (property.NetListIndex1 != null) {
                    // ">" is added only when the string does not already end with one, so the
                    // separator never doubles.
                    str = str + (!str.EndsWith(">") ? ">" : "") + property.NetListIndex1;
                }

                if (property.NetListIndex2 != null)
                    str = str + ">" + property.NetListIndex2;
            }

            // Without a value the result is the address alone.
            if (val != null)
                str = str + "=" + SerializePropertyValueToNetList(property, val);
            return str;
        }

        /// <summary>
        ///     Parse the property values string
        /// </summary>
        /// <param name="properties">set of properties to apply the string to</param>
        /// <param name="propValuesNetList">comma separated property values in the order they appear in the collection</param>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList) {
            // Values are applied in collection order; when the comma count does not match the
            // property count, nothing is changed.
            if (propValuesNetList == null) return;
            int i = 0;
            string[] subStrings = propValuesNetList.Split(',');
            if (subStrings.Length != properties.Count) return;
            foreach (CreatorProperty prop in properties) {
                prop.SetValue(DeserializePropertyValueFromNetList(prop, subStrings[i]));
                i++;
            }
        }

        /// <summary>
        /// Latency and BitDepth use the codes "0", "1", "2"; any other code throws, and other
        /// property types go to the base parser.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal) {
            if (property.PropertyType == typeof(Latency)) {
                switch (netListVal) {
                    case "0":
                        return Latency.Standard;
                    case "1":
                        return Latency.Low;
                    case "2":
                        return Latency.Lowest;
                    default:
                        throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }
            if (property.PropertyType == typeof(BitDepth)) {
                switch (netListVal) {
                    case "0":
                        return BitDepth.Bit16;
                    case "1":
                        return BitDepth.Bit20;
                    case "2":
                        return BitDepth.Bit24;
                    default:
                        throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }

            return base.DeserializePropertyValueFromNetList(property, netListVal);
        }

        /// <summary>
        /// Same group base as in SerializeNetList: PinIndex 15 and streamCount 8 give 16, plus 16
        /// by default for 32.
        /// </summary>
        public override int GetNetlistOffset() {
            int index = (PinIndex + 1) / streamCount * streamCount; // 0, 8, 16, 24
            if (OwnerIsRedline()) {
                return index + 32;
            } else if (OwnerIsInferno()) {
                return index + 64;
            } else {
                return index + 16;
            }
        }

        /// <summary>
        /// Index is 0-based into LeftPorts; with no left ports it returns false.
        /// </summary>
        public bool Linked(int index) {
            return LeftPorts.Count != 0 && LeftPorts[index].LinksCount > 0;
        }

        /// <summary>
        /// Unlike Linked(int), the index here is the 1-based pin suffix of the property name.
        /// </summary>
        public bool Muted(int index) {
            return (bool)this[PROP_MUTE + index];
        }

        public bool PolarityNegative(int index) {
            return (bool)this[PROP_POLARITY + index];
        }

        /// <summary>
        /// True when any left port has at least one link.
        /// </summary>
        public bool Linked() {
            return LeftPorts.Any(port => port.LinksCount > 0);
        }

        /// <summary>
        /// Counts muted pins 1..LeftPorts.Count; with no left ports the counts are both 0, so it
        /// returns true.
        /// </summary>
        public bool AllMute() {
            int allCount = 0;
            for (int i = 1; i <= LeftPorts.Count; i++) {
                if ((bool)this[PROP_MUTE + i])
                    allCount++;
            }

            return allCount == LeftPorts.Count;
        }

        /// <summary>
        /// Same counting as AllMute but for polarity, and also true with no left ports.
        /// </summary>
        public bool AllPolartityNegative() {
            int allPolNegative = 0;
            for (int i = 1; i <= LeftPorts.Count; i++) {
                if ((bool)this[PROP_POLARITY + i])
                    allPolNegative++;
            }

            return allPolNegative == LeftPorts.Count;
        }

        /// <summary>
        /// Draws one LED and its pin number per channel near the right edge, shifted down by any
        /// extra spacing before each left port.
        /// </summary>
        public override void Paint(Graphics g, GoView view) {
            base.Paint(g, view);

            RectangleF bounds = GetPortBaseBounds();
            float top = bounds.Top;
            float rightPortX = bounds.Right - 16;
            int[] spacings = GetPortSpacingArray(PortAlign.LEFT);
            int pSpace = 0;
            for (int i = 0; i < streamCount; i++) {
                if (spacings != null && spacings.Length > i) {
                    pSpace += spacings[i];
                }

                // Spacing units accumulate, each adding 16 pixels: spacings [0, 1, 0] push
                // channels 1 and 2 down 16 pixels.
                float shift = pSpace * 16;

                DrawLED(g, new PointF(rightPortX, top + _ledLocations[i] + shift), _levelColors[i]);

                // The label shows the 1-based pin for this port index, not the loop index.
                string portNumber = (GetPinFromPortIndex(i) + 1).ToString();
                SizeF labelSize = g.MeasureString(portNumber, Global.LedLabelFont);
                // The number is right-aligned 4 pixels left of the LED and centred vertically
                // within the LED's 8-pixel height.
                g.DrawString(portNumber, Global.LedLabelFont, Brushes.Black,
                             new PointF(rightPortX - 4 - labelSize.Width,
                                        top + _ledLocations[i] + shift + (8f - labelSize.Height) / 2));
            }
        }
    }
}
