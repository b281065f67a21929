using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Properties;
using IDE.Menus;
using Northwoods.Go;
using System.Windows.Forms;
using System;

namespace Norvivex.Creator.Nodes.Logic.Gates
{
    public abstract class GateModuleNode : LogicModuleNode
    {
        #region Declarations

        private int gateModulePropertyChangeDepth = 0;
        protected const int MaxGateModulePropertyChangeDepth = 250;


        #endregion

        #region Properties

        /// <summary>
        /// Gets the logic node that encapsulates this gate module.
        /// </summary>
        public LogicNode OwnerLogicNode { get; private set; }

        /// <summary>
        /// Gets or sets the unique identifier assigned to the parent output logic node.
        /// </summary>
        /// <remarks>
        /// This Identifier will be assigned when the link is created between the input and output nodes.
        /// </remarks>
        public string Id { get; set; }

        /// <summary>
        /// Gets the total number of triggers and actions that require UAP communication.
        /// </summary>
        public int TotalUapCount
        {
            // An empty or null netlist counts as zero rather than throwing.
            get
            {
                // Return only the UAP-Communicable actions and triggers
                var gateNetlist = GetUapNetlist();
                // The netlist opens with two header counts (gate props, channel props), so the
                // value count is entries minus two; "0,0" gives 0 and "1,2,a,b,c" gives 3.
                return string.IsNullOrEmpty(gateNetlist) ? 0 : (gateNetlist.Split(',').Length - 2);
            }
        }

        /// <summary>
        /// Gets the number of channels available in this gate module object.
        /// </summary>
        /// <remarks>By default this returns the action count.</remarks>
        public virtual int ChannelCount => ActionCount;

        /// <summary>
        /// Gets the virtual 'gate-level' UAP count for this gate module.
        /// </summary>
        public virtual int GateLevelUapCount => 0;

        /// <summary>
        /// Gets the virtual 'channel-level' UAP count for this gate module.
        /// </summary>
        public virtual int ChannelUapCount => 0;

        /// <summary>
        /// Gets or sets whether on the node is visible or available on the logic-module toolbox
        /// </summary>
        public override bool LogicVisible
        {
            get => true;
            // Setting this ignores the given value and only re-syncs port visibility, and the
            // getter always reports visible.
            set => RefreshLogicPortVisibility();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Swaps a trailing number for another only when the name ends with the old one; "Gate12"
        /// with 12 and 13 gives "Gate13", while "Gate1" with 12 is left unchanged.
        /// </summary>
        protected string replaceNumericSuffix(string name, int suffixNumber, int newSuffixNumber)
        {
            var suffix = suffixNumber.ToString();
            var newSuffix = newSuffixNumber.ToString();
            if (name.EndsWith(suffix))
            {
                // Matching is textual, so with suffix 2 the name "Gate12" becomes "Gate13" when
                // the new number is 3.
                name = name.Substring(0, name.Length - suffix.Length) + newSuffix;
            }
            return name;
        }

        /// <summary>
        /// Returns a user readable description of the action port tool tip. This implementation gets called from the owner logic node,
        /// as gate modules, do not contain any control over brush, path, or port representation
        /// </summary>
        /// <param name="actionProp"></param>
        /// <param name="portNumber"></param>
        /// <returns></returns>
        public override string GetActionTooltipFromProp(CreatorProperty actionProp, int portNumber) => string.Empty;

        /// <summary>
        ///  Returns a user readable description of the trigger port tool tip. This implementation gets called from the owner logic node,
        ///  as gate modules, do not contain any control over brush, path, or port representation
        /// </summary>
        /// <param name="actionProp"></param>
        /// <param name="portNumber"></param>
        /// <returns></returns>
        public override string GetTriggerTooltipFromProp(CreatorProperty actionProp, int portNumber) => string.Empty;

        #endregion

        #region Public Methods

        /// <summary>
        /// A virtual method that generates the UAP network list data and returns it as a string.
        /// </summary>
        public virtual string GetUapNetlist() => "0,0";

        /// <summary>
        /// Virtual method that is overridden in the derived class to evaluate the logic gate.
        /// </summary>
        public virtual void EvaluateGate(bool fromInputStateChange = false)
        {

        }

        /// <summary>
        /// Sets the logic node that encapsulates this gate module.
        /// </summary>
        public void SetOwnerLogicNode(LogicNode parent)
        {
            OwnerLogicNode = parent;
            // Assigning here runs the setter, which refreshes port visibility now that the owner
            // node is known.
            LogicVisible = true;
        }


        /// <summary>
        /// Returns whether or not the Rename command can execute.
        /// </summary>
        public override bool CanRename() => true;

        /// <summary>
        /// This function is called when the user right-clicks on the node view (if <code>View</code> has
        /// been assigned a valid instance of the node frontend view handler).
        /// The View property is "this.View".  Remember to call the base class' CreateContextMenu function.
        /// </summary>
        /// <param name="fromGraphView">Indicates if the context menu request has
        /// been made from the graph view window.  If true, we should call Open,
        /// Rename, Duplicate, etc. on the node view (the node frontend), and not
        /// on the node backend.
        /// </param>
        /// <returns>The context menu or null if no context menu is desired</returns>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            //Must have a graphview
            if (View == null)
                return null;

            //Reselect for the multiselect
            View.RestoreMultiSelect();

            //assign new menu and sub menus
            var menu = new ContextMenu();

            // Creat the commands that can be executed fromthe context menu

            var openItem = new MenuItemEx("Open", OnMenuOpen, Shortcut.None);
            var renameItem = new MenuItemEx("Rename", OnMenuRename, Shortcut.F2);
            var bulkRenameItem = new MenuItemEx("Rename Selection...", OnMenuBulkRename, Shortcut.F2);
            var deleteItem = new MenuItemEx("Delete", OnMenuDelete, Shortcut.Del);
            var sepItem1 = new MenuItemEx("-", null, Shortcut.None);
            var cutItem = new MenuItemEx("Cut", OnMenuCut, Shortcut.CtrlX);
            var copyItem = new MenuItemEx("Copy", OnMenuCopy, Shortcut.CtrlC);
            var duplicateItem = new MenuItemEx("Duplicate", OnMenuDuplicate, Shortcut.CtrlD);
            var sepItem2 = new MenuItemEx("-", null, Shortcut.None);
            var toFrontItem = new MenuItemEx("Bring To Front", OnMenuBringToFront, Shortcut.CtrlF);
            var toBackItem = new MenuItemEx("Send To Back", OnMenuSendToBack, Shortcut.CtrlB);

            // Add bitmaps to those commands where appropriate~
            deleteItem.Icon = Global.GetDeleteIcon().ToBitmap();
            cutItem.Icon = Global.GetCutIcon().ToBitmap();
            copyItem.Icon = Global.GetCopyIcon().ToBitmap();

            // Hook up the commands in the context menu

            menu.MenuItems.Add(openItem);
            // Note that (this.View == null) will have been tested on entry to CreateContextMenu()
            if (View != null)
            {
                // Single selection offers plain Rename and multi-selection offers bulk rename, so
                // only one of the two F2 items is ever in the menu.
                if (View.Selection.Count < 2)
                    menu.MenuItems.Add(renameItem);
                else
                    menu.MenuItems.Add(bulkRenameItem);
            }
            menu.MenuItems.Add(deleteItem);
            menu.MenuItems.Add(sepItem1);
            menu.MenuItems.Add(cutItem);
            menu.MenuItems.Add(copyItem);
            menu.MenuItems.Add(duplicateItem);

            menu.MenuItems.Add(sepItem2);
            menu.MenuItems.Add(toFrontItem);
            menu.MenuItems.Add(toBackItem);

            // Get the status of the commands.
            bool openOk = fromGraphView ? View.CanCommandOpen() : CanOpen();
            bool renameOk = fromGraphView ? View.CanCommandRename() : CanRename();
            // Outside the graph view, bulk rename is gated by the same check as single rename.
            bool bulkRenameOk = fromGraphView ? View.CanCommandBulkRename() : CanRename(); // Same logic applies as Rename
            bool cutOk = fromGraphView ? View.CanCommandCut() : CanCut();
            bool copyOk = fromGraphView ? View.CanCommandCopy() : this.CanCopy();
            bool zOK = fromGraphView ? View.CanCommandToggleZOrder() : CanToggleZOrder();
            bool deleteOk = fromGraphView ? View.CanCommandDelete() : CanDelete();

            openItem.Enabled = openOk;
            renameItem.Enabled = renameOk;
            bulkRenameItem.Enabled = bulkRenameOk;
            cutItem.Enabled = cutOk;
            copyItem.Enabled = copyOk;
            // Duplicate has no check of its own and is enabled whenever copy is allowed.
            duplicateItem.Enabled = copyOk;
            toFrontItem.Enabled = zOK;
            toBackItem.Enabled = zOK;
            deleteItem.Enabled = deleteOk;

            // Finally return the context menu to the display handler.
            return menu;
        }

        /// <summary>
        /// Callback that is executed when OnPropertyValueChanged is called.
        /// </summary>
        /// <param name="sender">The instance of the CreatorProperty that the OnChangeEvent was linked to.</param>
        /// <param name="args">The arguments that are associated with the OnChangeEvent.</param>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // Increase logic module depth value cached for eval tracking
            gateModulePropertyChangeDepth++;

            //Throw a showstopping error to the user if the depth of gate module gatings exceeds the max value
            if (gateModulePropertyChangeDepth > MaxGateModulePropertyChangeDepth)
            {
                // Past the limit the change is dropped without reaching the base handler or
                // re-evaluation, and the counter restarts at zero so later edits work again.
                MessageBox.Show($"The gate module evaluation depth has exceeded {MaxGateModulePropertyChangeDepth}, indicating an infinite logic loop.", "Logic Module Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                gateModulePropertyChangeDepth = 0; //Restart depth counting
                return;
            }
            
            // Read the new property value as text
            string value = args.Property.Value.ToString();

            // Handle (outgoing) action or trigger state toggling
            if ((value == "True") || (value == "False" && args.Property.Name.StartsWith("ActionProperty")))
            {
                // Only reached for boolean-looking values, so both old and new values are cast to
                // bool; a non-bool property whose value prints as "True" would fail this cast.
                var oldValue = (bool)args.OldValue;
                var newValue = (bool)args.NewValue;

                // Effectively, if newValue is True, and when this property is a toggled state value
                if (((newValue && (oldValue == false)) || (!newValue && oldValue)) && IsToggleCheckActive)
                {
                    // Counts real flips only while toggle checking is active; more than 150 flips
                    // is treated as a loop and aborts with an exception.
                    ToggleCount++;
                    if (ToggleCount > 150)
                    {
                        // The depth counter is cleared before throwing because the decrement at
                        // the end of this method is skipped.
                        gateModulePropertyChangeDepth = 0; //Reset propert change depth if an explicit error is thrown
                        throw new LogicModuleNodeException($"Gate values have toggled over {150} times since the last link was added.'{OwnerLogicNode.Label.Text}' may contain an infinite logic loop.");
                    }
                }
            }

            //Call the base do property value changed
            base.OnPropertyValueChanged(sender, args);

            // The base handler runs before re-evaluation so the gate reads the already-updated
            // value.
            string name = args.Property.Name;

            // This section handles the changes to the ActionCount and TriggerCount properties
            // which should force a recalculation of the state of the gate.
            if (name.Equals(PropTriggerCount) || name.Equals(PropActionCount))
            {
                EvaluateGate();
            }

            // This section will then (also) force a recalculate on specific states changing
            // within the input module, based on the changed state value.
            if (name.StartsWith(PropActionState))
            {
                // Action-state changes re-evaluate with the input-change flag set, so derived
                // gates can tell them apart from count changes.
                EvaluateGate(true);
            }

            //Decrement the depth value if it is currently greater than zero
            if (gateModulePropertyChangeDepth > 0)
                gateModulePropertyChangeDepth--;
        }


        // This method can be overridden in derived classees to supply a
        // trigger/action count prompt window; by default there is none
        public virtual LogicInfoPrompt CreatePrompt() => null;

        /// <summary>
        /// Trigger count defaults to one, the single output used by simple gates.
        /// </summary>
        public virtual void SetInOutCount(int actionCount, int triggerCount = 1)
        {
            ActionCount = actionCount;
            TriggerCount = triggerCount;
        }

        protected override void SetTriggerState(int index, bool newState, bool enableRecall = true)
        {
            // Trigger indexes are 1-based while the state array is 0-based; index 0 would read out
            // of range.
            var oldState = TriggerStates[index - 1];

            // Port activity and stored state are updated before the recall step, so recall sees
            // the new state.
            SetBottomLogicPortActivity(index - 1, newState);
            TriggerStates[index - 1] = newState;

            // Additional Logic
            // Attempt to look up the respective preset references set by the designer engineer
            // base this on the value that has been toggled.

            if (oldState != newState && enableRecall)
            {
                CreatorProperty prop = null;
                // A rising edge recalls the on-snapshot and the discrete value true; a falling
                // edge recalls the off-snapshot and false. Nothing is recalled if the state did
                // not change or recall is disabled.
                if (TriggerStates[index - 1])
                {
                    if (TryGetProperty($"{PropDigitalOn}{index}", out prop))
                    {
                        DoDigitalSnapshot(prop);
                    }

                    if (TryGetProperty($"{PropDigital}{index}", out prop))
                    {
                        DoDigitalDiscrete(prop, true);
                    }
                }
                else if (!TriggerStates[index - 1])
                {
                    if (TryGetProperty($"{PropDigitalOff}{index}", out prop))
                    {
                        DoDigitalSnapshot(prop);
                    }

                    if (TryGetProperty($"{PropDigital}{index}", out prop))
                    {
                        DoDigitalDiscrete(prop, false);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when no property matches the two indexes or the value cannot be converted;
        /// nothing is changed in either case.
        /// </summary>
        public virtual bool HandleIncomingUapMessage(string netListVal, string netListIndex1, string netListIndex2)
        {
            // Attempt to look up destination property
            var prop = this.FindProperty(netListIndex1, netListIndex2);
            if (prop == null)
                return false;

            // Attempt to deserialize the string into the property's data type.
            var value = DeserializePropertyValueFromNetList(prop, netListVal);
            if (value == null)
                return false;


            // Assign this new value to the property.
            prop.SetValue(value, false, false, false, true);
            return true;
        }

        /// <summary>
        /// Action and trigger states are never sent as parameters, only settings.
        /// </summary>
        public virtual bool IsValidSendParameter(CreatorProperty property) => !PropertyIsActionProperty(property) && !PropertyIsTriggerProperty(property);

        /// <summary>
        /// Deserializes a set of property values from the given netlist string.
        /// </summary>
        /// <param name="properties">Parent collection containing the properties.</param>
        /// <param name="propValuesNetList">Netlist of values</param>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            // Break up string
            var strings = propValuesNetList.Split(',');

            // Grab the header values which indicate the size of the gate's property netlist data.
            var global = int.Parse(strings[0]); // index 0 is how many gate specific props were included
            // Header values that are not numbers make int.Parse throw.
            var channelPropCount = int.Parse(strings[1]); // index 1 is how many channel specific props there are in this gate

            // Write gate props first
            if (global > 0)
            {
                // The number of global values will start at index [2], issues where String[] length isnt equal to the
                // count of properties defined, THIS LOOP WILL FAIL. Make sure its not included in the property
                // counts
                for (var i = 0; i < global; i++)
                {
                    var idx = i + 2;
                    // Gate-level properties are looked up under channel "0" and property index
                    // i+1.
                    var propIndex = (i + 1).ToString(); //CHAN, in this case it will remain 0 as there is no CHAN action put forward 0,propIndex,propValue,0,0
                    var propValue = strings[idx]; // Property value pulled from netlist

                    //Find the matching property
                    var prop = this.FindProperty("0", propIndex);

                    if (prop != null)
                    {
                        // Attempt to deserialize the string into the property's data type.
                        var value = DeserializePropertyValueFromNetList(prop, propValue);
                        if (value != null)
                        {
                            // Assign this new value to the property.
                            prop.SetValue(value, false, false, false, true);
                        }
                    }
                }
            }
            if (channelPropCount > 0)
            {
                // Total Size of netlist / number of channel values + number of non-channel length
                // Eg. If there are 8 channels, At a ratio of 4:1 netlist values, that should be 32 string members
                var channelCount = (strings.Length - 2 - global) / channelPropCount;
                for (var i = 0; i < channelCount; i++) //loop 8 times from above example
                {
                    // Channel i starts after the two header values and the gate props; with 3 gate
                    // props and 4 per channel, channel 2 (i=1) starts at 1*4+2+3 = 9.
                    var idx = i * channelPropCount + 2 + global; //Length of PropValueList from 2 + size of Gate-Properties (previously deserialized)
                    var chanIndex = i + 1; // Channel (CH0X)
                    // Each channel's values are rejoined into a comma list so
                    // DeserializeGateChannels can take them one channel at a time.
                    var property = string.Empty; //Construct substring netlist 4 channels at a time
                    for (var j = 0; j < channelPropCount; j++)
                    {
                        var item = idx + j;
                        var addItem = strings[item];
                        property += addItem;
                        if (j < (channelPropCount - 1))
                        {
                            property += ",";
                        }
                    }
                    // Pass off substring
                    DeserializeGateChannels(properties, chanIndex, property);
                } 
            }
        }

        public virtual void DeserializeGateChannels(CreatorPropertyCollection properties, int chIndex, string chNetlist)
        {
            var strings = chNetlist.Split(',');

            // Write actual props
            var channel = chIndex.ToString(); // Channel number to look up
            // Property indexes within a channel are 1-based, matching position in the channel's
            // list.
            for (var i = 0; i < strings.Length; i++)
            {
                // These make up the remaining property netlist
                var propIndex = (i + 1).ToString();
                var propValue = strings[i];
                var prop = this.FindProperty(channel, propIndex);

                if (prop != null)
                {
                    var value = DeserializePropertyValueFromNetList(prop, propValue);
                    if (value != null)
                    {
                        prop.SetValue(value, false, false, false, true);
                    }
                }
            }
        }
        #endregion

        #region Window Callbacks

        /// <summary>
        /// Callback that is fired when a trigger count update notification is hit.
        /// </summary>
        /// <param name="sender">The object that sent the notification. This can be null.</param>
        /// <param name="args">Supplementary data associated with the notification. This can be null</param>
        protected virtual void AskForLogicChannelCount(object sender, EventArgs args) => PromptForChannelCount();

        #endregion
    }
}
