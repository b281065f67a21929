using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Northwoods.Go;

using Norvivex.Creator;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.Creator.Nodes.Logic;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;


namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Logic node that mirrors the GPI contacts of a DeviceEndpoint; its label is the parent's
    /// label plus " GPI", and that suffix is how the parent is found again after load.
    /// </summary>
    class DeviceEndpointGpi : LogicModuleNode
    {
        #region Private Data

        DeviceEndpoint parentEndpoint;
        /// <summary>
        /// Node properties are written out through the parent endpoint rather than through this
        /// node.
        /// </summary>
        protected override AbstractNode PropertySerializer { get { return ParentEndpoint; } }
        #endregion

        #region Public Properties

        public override bool IsSoIPAddressable
        {
            get { return false; }
        }

        public DeviceEndpoint ParentEndpoint 
        {
            get
            {
                return parentEndpoint;
            }

            set
            {
                // Setting the parent subscribes to its events each time and never unsubscribes, so
                // assigning the same parent twice makes each handler run twice.
                parentEndpoint = value;
                if (parentEndpoint != null)
                {

                    // when the parent gpi's value is changed, lets know   
                    parentEndpoint.PropertyValueChanged += new CreatorPropertyEventHandler(parentEndpoint_PropertyValueChanged);
                    parentEndpoint.LabelValueChanged += new CreatorPropertyEventHandler(parentEndpoint_LabelValueChanged);
                    parentEndpoint.NodeRemoved += new GraphDocEventHandler(parentEndpoint_NodeRemoved);

                    // Trigger labels follow the device, so they are made read-only once a parent
                    // is known.
                    CreatorProperty p = GetProperty(PropTriggerLabel);
                    if (p != null)
                    {
                        p.ReadOnly = true;
                    }

                    // Trigger states are copied from the parent immediately, so the node matches
                    // the device before any change event arrives.
                    GetStateFromParent();
                }
            }
        }
        #endregion

        #region Public Methods

        // get state of device properties
        private void GetStateFromParent()
        {

            if (parentEndpoint != null)
            {
                // Trigger numbers are 1-based and run up to TriggerCount inclusive.
                for(int i = 1; i <= parentEndpoint.TriggerCount; i++)
                {
                    // The last argument is false here, whereas the GPO copies its action states
                    // with true.
                    SetTriggerState(i, parentEndpoint.GetTriggerPropState(i), false);
                }
            }
        }

        // change in the value of the parent endpoint trigger label
        void parentEndpoint_LabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // Keeps the " GPI" suffix, because PostLoadSetup and OnPropertyValueChanged strip it
            // to find the parent by label.
            LabelString = parentEndpoint.LabelString + " GPI";
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Only trigger-state properties are pushed from parent to child; every other parent
        /// property is ignored.
        /// </summary>
        void parentEndpoint_PropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args.Property.Name.StartsWith(PropTriggerState))
            {
                CreatorProperty prop;
                // A property the parent has but this node lacks is skipped silently.
                if (TryGetProperty(args.Property.Name, out prop))
                {
                    prop.SetValue(args.Property.Value);
                }
            }
        }

        /// <summary>
        /// On load this node can exist before its endpoint, so the parent is looked up by label
        /// once all nodes are loaded.
        /// </summary>
        public override void PostLoadSetup()
        {
            base.PostLoadSetup();
            if (ParentEndpoint == null && View != null)
            {
                //so we didn't have our parent set because we're before endpoint devices have been instantiated
                string targetName = (LabelString.Replace(" GPI", ""));
                foreach (DeviceEndpoint d in View.GetAbstractNodes<DeviceEndpoint>())
                {
                    // The first endpoint whose label matches exactly wins; later endpoints with
                    // the same label are never used.
                    if (d.LabelString.Equals(targetName))
                    {
                        ParentEndpoint = d;
                        return;
                    }
                }

                // No match leaves the node without a parent, and GetNetListID then returns an
                // empty string, which suppresses its triggers.
                Console.WriteLine("In DeviceEndpointGpi.PostLoadSetup - no endpoint device matches label: " + targetName);
            }
        }

        //when the parent endpoint goes away, so do we... 
        void parentEndpoint_NodeRemoved(object sender, GraphDocEventArgs args)
        {

            // Checking Contains avoids removing the node twice when the document has already
            // dropped it.
            if ((sender == ParentEndpoint) && (Document != null) && Document.Contains(this))
            {
                Document.Remove(this);
            }

        }
        #endregion
        /// <summary>
        /// The GPI stands for a physical device, so it cannot be renamed or copied, but it can be
        /// deleted.
        /// </summary>
        public DeviceEndpointGpi()
        {
           
            AllowRename = false;
            Copyable = false;
            Deletable = true;
            OmitClipboardMenu = true;
            OmitPasteParametersMenu = true;
            OmitParamGroupTimerMenu = true;
        }

        // value change for this node
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            // need parent (if we don't have one) in case of new device endponit
            if (ParentEndpoint == null && View != null)
            {
                string targetName = (LabelString.Replace(" GPI", ""));
                // GetNodeWithLabel may return a non-endpoint node, and the as cast turns that into
                // null.
                ParentEndpoint = View.GetNodeWithLabel(targetName) as DeviceEndpoint;
            }

            if (ParentEndpoint == null)
            {
                return;
            }


            // Pushes trigger-state edits back to the parent. Echoes stop because the parent's
            // change handler writes this node's property again, and that property's handling is
            // assumed to stop on an unchanged value.
            if (args.Property.Name.StartsWith(PropTriggerState))
            {
                CreatorProperty prop;
                if (ParentEndpoint.TryGetProperty(args.Property.Name, out prop))
                {
                    prop.SetValue(args.Property.Value);
                }
            }
        }

        protected override void OnMenuDelete(System.Object sender,EventArgs args)
        {
            // From the main window or property panel the view's delete command is used, so
            // selection and undo are handled there; from anywhere else the node deletes itself.
            if (IDEForm.Instance.ActiveWindow == IDEForm.Instance || IDEForm.Instance.ActiveWindow == IDEForm.Instance.PropertyPanel)
            {
                View.CommandDelete();
            }
            else
            {
                Delete();
            }
        }


        #region NetList Serialization

        #region Public Methods

        /// <summary>
        /// Net-list identity is borrowed from the parent; without a parent it is empty.
        /// </summary>
        public override string GetNetListID()
        {
            if (ParentEndpoint != null)
            {
                return ParentEndpoint.GetNetListID();
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes trigger, action and routing-table entries for one linked digital property. For
        /// discrete links it runs twice: the first pass writes the HI side and the second writes
        /// the LO side with the states inverted.
        /// </summary>
        public override void SerializeNetListTriggerActionLink(NetworkNode ownerDsp,
                                                           int linkNumber,
                                                           CreatorProperty property,
                                                           IEnumerable<ICreatorObject> srcOwnerObjects,
                                                           ParameterSet parameterSet,
                                                           bool noMT,
                                                           AddStringItemDelegate action,
                                                           AddStringItemDelegate linktable,
                                                           AddStringItemDelegate trigger,
                                                           ref int triggerCount, ref int triggerNumber)
        {

            // keep track of discrete type
            LinkType type = LinkType.UNKNOWN;

            // executing from the outside in, meaning that if discrete 
            // is currently HI, loop will set to LO
            bool outsideIn = false;

            // this is the top discrete loop.  if it is a discrete action (HI-LO), 
            //     the values hop to low after the HI signal
            // jump back to HI in this case...if there is a missed LO sent 
            //      someone would see that
            while (true)
            {
                // action (exec signal) for trigger
                string triggerAction = "";

                // sparams for triggger
                string triggerSparams = "";

                // node for trigger
                string triggerNode = "";

                // Property names select the contact sense: digitalON<n> watches for "O",
                // digitalOFF<n> watches for "F", and digital<n> watches for "O" on the first pass
                // and "F" on the inverted pass.
                bool runTrigExec = Regex.IsMatch(property.Name, @"^digitalON[0-9]+$");
                if (runTrigExec)
                {

                    // The number after the prefix picks the matching trigger-state property, for
                    // example digitalON3 uses PropTriggerState + "3".
                    int onNumber = int.Parse(property.Name.Replace(PropDigitalOn, ""));

                    CreatorProperty triggerState;
                    if (TryGetProperty(PropTriggerState + onNumber, out triggerState))
                    {
                        string addr = MakeSparams(triggerState, "O");
                        if (string.IsNullOrWhiteSpace(addr))
                        {
                            // An empty address means there is no parent or net-list ID, so nothing
                            // is emitted for this link.
                            return;
                        }

                        triggerSparams += MakeTriggerParam(noMT, addr, triggerCount, "E");
                        // triggerCount is shared by reference across calls, so sparam indices stay
                        // unique for the whole export.
                        triggerCount++;
                    }
                }
                else if (Regex.IsMatch(property.Name, @"^digitalOFF[0-9]+$"))
                {
                    int offNumber = int.Parse(property.Name.Replace(PropDigitalOff, ""));

                    CreatorProperty triggerState;
                    if (TryGetProperty(PropTriggerState + offNumber, out triggerState))
                    {
                        string addr = MakeSparams(triggerState, "F");
                        if (string.IsNullOrWhiteSpace(addr))
                        {
                            return;
                        }
                        triggerSparams += MakeTriggerParam(noMT, addr, triggerCount, "E");
                        triggerCount++;
                    }
                }
                else if (Regex.IsMatch(property.Name, @"^digital[0-9]+$"))
                {
                    // find LinkType if downstream property is viewProperty
                    if (type == LinkType.UNKNOWN)
                    {
                        RemoteProperty[] rProps = property.GetRemoteProperties();
                        if (rProps.Length > 0)
                        {
                            type = rProps[0].LinkType;
                        }
                    }

                    //ok, now that didn't work, find the type for this link if downstream property 
                    // is remotePanelObject property
                    if (type == LinkType.UNKNOWN)
                    {
                        RemotePanelObject[] rPProps = property.GetRemotePanelObjects();
                        if (rPProps.Length > 0)
                        {
                            type = rPProps[0].LinkType;
                        }
                    }

                    if(type == LinkType.UNKNOWN)
                    {
                        //We don't see anything connected, so no link to make
                        return;
                    }

                    // A toggle has no LO half, so on the second pass it emits nothing.
                    if (outsideIn && type == LinkType.DISCRETE_TOGGLE)
                    {
                        return;
                    }

                    // discrete action - on the outside loop, we want to jump from
                    //    HI to LO, and reset the properties so they trigger         
                    int number = int.Parse(property.Name.Replace(PropDigital, string.Empty));
                    // On the second pass the contact state is inverted, so the LO trigger fires on
                    // the opposite contact level.
                    bool invertType = outsideIn;

                    // get trigger state prop
                    CreatorProperty state;
                    if (TryGetProperty(PropTriggerState + number, out state))
                    {
                        string addr = MakeSparams(state, invertType ? "F" : "O");
                        if (string.IsNullOrWhiteSpace(addr))
                        {
                            return;
                        }

                        // make the s param
                        triggerSparams += MakeTriggerParam(noMT, addr, triggerCount, "E");

                        // count triggers
                        triggerCount++;
                    }
                }
                else
                {
                    // Any other property name produces no output.
                    return; // not a valid trigger property, bail...shouldn't get here I hope
                }

                // "O" is used when any source block lives on a different DSP than this node,
                // otherwise "F".
                bool multipleActions = srcOwnerObjects.OfType<AbstractNode>().Any(block => !block.OwnerDSP.Equals(OwnerDSP));

                // build exec - this is the same for all steps, regardless of trigger number
                triggerAction = multipleActions ? "O" : "F";
                bool addedTrigger = false;

                // triggerNumber is shared by reference and increases on every pass, so the two
                // passes of a discrete link get different script names.
                triggerNumber++; // increment Trigger Number for each loop of this routine....
                // Script name = net-list ID, "_", the link number padded to 4 digits, then the
                // trigger number padded to 2. For example, link 7 and trigger 3 give ID_000703.
                string script = GetNetListID() + "_" + linkNumber.ToString("0000") + triggerNumber.ToString("00");
                string triggerVal = MakeMTTriggerVal(noMT, triggerAction, triggerSparams, triggerNode);
                
                string tableName = script;
                string actionDef = "";

                int sourceNumber = 0;  // counter for number of destinations
                // outside loop - action block loop
                foreach (ICreatorObject obj in srcOwnerObjects)
                {
                    bool isBlock = (obj is AbstractNode);
                    if (isBlock)
                    {
                        RemoteProperty[] rProps;
                        // Both branches make the same call, so parameterSet has no effect on which
                        // remotes are returned.
                        if (parameterSet != null)
                        {
                            rProps = property.GetRemoteProperties(obj);
                        }
                        else
                        {
                            rProps = property.GetRemoteProperties(obj);
                        }

                        if (rProps.Length > 0)
                        {

                            // loop through source(s)
                            foreach (RemoteProperty remote in rProps)
                            {
                                //
                                //  If this property is for our Dsp with a different link type
                                //     this indicates a tie to a stream property
                                // or if this is the Dsp this objects parent is on, list only the matching remote
                                if (remote.SrcProperty.OwnerNode.OwnerDSP == ownerDsp || OwnerDSP == ownerDsp)
                                {
                                    // add the trigger item

                                    if (!addedTrigger)
                                    {
                                        //don't add one trigger per item - do it once on the outside
                                        trigger(script, triggerVal);
                                        addedTrigger = true;
                                    }

                                    //If on the same Dsp or directed at a Duplo, add the property state
                                    if (remote.SrcProperty.OwnerNode.OwnerDSP == ownerDsp || remote.SrcProperty.OwnerNode is Duplo)
                                    {
                                        string actionState = "";
                                        // creator retains old values for discrete actions 
                                        // IE a slider, and send a change only if the value is different 
                                        // than the remembered one 
                                        //  this means discretes get sent only on change.....
                                        //  outside "loop" is always an hi - so we go from hi to low 
                                        if (remote.LinkType == LinkType.DISCRETE_HI && remote.PropertyType == typeof(bool))
                                        {
                                            actionState += remote.SrcProperty.OwnerNode.SerializeNetList(remote, outsideIn);
                                        }
                                        else if (remote.LinkType == LinkType.DISCRETE_LO && remote.PropertyType == typeof(bool))
                                        {
                                            actionState += remote.SrcProperty.OwnerNode.SerializeNetList(remote, !outsideIn);
                                        }
                                        else if (remote.LinkType == LinkType.DISCRETE_TOGGLE && remote.PropertyType == typeof(bool))
                                        {
                                            actionState += remote.SrcProperty.OwnerNode.SerializeNetList(remote, "T");
                                        }
                                        else if (Global.IsSnapshot(remote.LinkType) && remote.Name == "level")
                                        {
                                            // A snapshot link on "level" appends "(A)" to the
                                            // serialized value.
                                            actionState += remote.SrcProperty.OwnerNode.SerializeNetList(remote, remote.GetValue()) + "(A)";
                                        }
                                        else
                                        {
                                            // serial out
                                            if (remote.SrcProperty.OwnerNode is Serialout)
                                            {
                                                // for standard properties of serial out block - don't trigger on change
                                                if (Regex.IsMatch(remote.SrcProperty.Name, @"^output[0-9]+$") ||
                                                    Regex.IsMatch(remote.SrcProperty.Name, @"^outputOff[0-9]+$"))
                                                {
                                                    actionState += remote.SrcProperty.OwnerNode.SerializePropertyValueToNetList(remote, remote.GetValue());
                                                }
                                                else // trigger version of prop - trigger on change
                                                {
                                                    actionState += remote.SrcProperty.OwnerNode.SerializeNetList(remote, remote.GetValue());
                                                }
                                            }
                                            else
                                            {
                                                actionState += remote.SrcProperty.OwnerNode.SerializeNetList(remote, remote.GetValue());
                                            }
                                        }

                                        // if serialize did not spit out any definition, skip the action
                                        if (actionState.Length > 0)
                                        {
                                            // increment the index used in naming your trigger/link
                                            sourceNumber++;

                                            // each action def goes into a single line so everything is merged together
                                            string actionName = tableName + "_" + sourceNumber.ToString();

                                            //add trigger specifics
                                            string actionSpec = "";
                                            // Duplo and Technic actions are written bare; other
                                            // blocks are wrapped as nodeName{state}.
                                            if (remote.SrcProperty.OwnerNode is Duplo ||
                                                remote.SrcProperty.OwnerNode is Technic)
                                            {
                                                actionSpec = actionState;
                                            }
                                            else
                                            {
                                                actionSpec = remote.SrcProperty.OwnerNode.GetNetListParamNodeName() + "{" + actionState + "}";
                                            }

                                            // send the exec string to the caller - store it for later use too
                                            action(actionName, actionSpec);

                                            // add second and subsequen result to a list for table creation below
                                            // stick a comma between results in table def string....but not after last result
                                            if (actionDef.Length > 0)
                                            {
                                                actionDef += ",";
                                            }
                                            actionDef += actionName;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // If richLogic node sees a panel object property - ie 'roomEncoder.volume', it marks it here
                    //  so that the outside table is triggered but the inside table is left empty.
                    else if (obj is PanelObject)
                    {
                        RemotePanelObject[] rProps;
                        if (parameterSet != null)
                        {
                            rProps = property.GetRemotePanelObjects((obj as PanelObject));
                        }
                        else
                        {
                            rProps = property.GetRemotePanelObjects((obj as PanelObject));
                        }

                        if (rProps.Length > 0)
                        {
                            // loop through source(s)
                            foreach (RemotePanelObject rPanel in rProps)
                            {

                                // Without a parameter set, groups and parameter sets that belong
                                // to another DSP are skipped.
                                if (parameterSet == null)
                                {
                                    PanelObject panelObject = rPanel.SrcPanelObject;

                                    if (panelObject is ParameterSet)
                                    {
                                        // skip object if it doesn't belong to ownerDsp
                                        if (!ownerDsp.PSetList.Contains((ParameterSet)panelObject))
                                        {
                                            continue;
                                        }
                                    }
                                    else if (panelObject is Group)
                                    {
                                        // skip object if it doesn't belong to ownerDsp
                                        if (!ownerDsp.GroupList.Contains((Group)panelObject))
                                        {
                                            continue;
                                        }
                                    }
                                }

                                string actionState = "";

                                if (rPanel.SrcPanelObject is Group)
                                {
                                    Group srcGroup = rPanel.SrcPanelObject as Group;

                                    // A discrete link on a group drives the group's "mute" with
                                    // the same HI, LO and toggle rules used for blocks.
                                    if (Global.IsDiscrete(rPanel.LinkType))
                                    {                                        
                                        actionState += "GROUP{";
                                        if (rPanel.LinkType == LinkType.DISCRETE_HI)
                                        {
                                            actionState += srcGroup.SerializeNetList(srcGroup.GetProperty("mute"), outsideIn);
                                        }
                                        else if (rPanel.LinkType == LinkType.DISCRETE_LO)
                                        {
                                            actionState += srcGroup.SerializeNetList(srcGroup.GetProperty("mute"), !outsideIn);
                                        }
                                        else if (rPanel.LinkType == LinkType.DISCRETE_TOGGLE)
                                        {
                                            actionState += srcGroup.SerializeNetList(srcGroup.GetProperty("mute"), "T");
                                        }
                                        actionState += "}";
                                    }
                                    else if (srcGroup.GroupingType == Group.GroupType.Both ||
                                             srcGroup.GroupingType == Group.GroupType.Fader)
                                    {
                                        actionState += "GROUP{";
                                        actionState += srcGroup.SerializeNetList(srcGroup.GetProperty("level"), null);
                                        // Add group increment!
                                        if (Regex.IsMatch(property.Name, @"^digitalUpDown[0-9]+$"))
                                        {
                                            if (!outsideIn)
                                            {
                                                actionState += "=" + ((double)property.LimitProperty.Step).ToString("0.0");
                                            }
                                            else
                                            {
                                                actionState += "=" + ((double)property.LimitProperty.Step * -1.0).ToString("0.0");
                                            }
                                            actionState += "(D)";
                                        }
                                        actionState += "}";
                                    }
                                }
                                else
                                {
                                    actionState += rPanel.SerializeNetList();
                                }

                                // if serialize did not spit out any definition, skip the action
                                if (actionState.Length > 0)
                                {
                                    if (!addedTrigger)
                                    {
                                        //don't add one trigger per item - do it once on the outside
                                        trigger(script, triggerVal);
                                        addedTrigger = true;
                                    }

                                    // increment the index used in naming your trigger/link
                                    sourceNumber++;

                                    // each action def goes into a single line so everything is merged together
                                    string actionName = tableName + "_" + sourceNumber.ToString();
                                    string actionSpec = actionState;

                                    // send the exec string to the caller
                                    action(actionName, actionSpec);

                                    // add second and subsequen result to a list for table creation below
                                    // stick a comma between results in table def string....but not after last result
                                    if (actionDef.Length > 0)
                                    {
                                        actionDef += ",";
                                    }

                                    actionDef += actionName;
                                }
                            }
                        }
                    }
                }

                // make sure that AlwaysDefineTrigger case gets a trigger 
                if (noMT && !addedTrigger)
                {
                    trigger(script, triggerVal);
                }

                // A routing table is written only when at least one action exists; its form is
                // {a,b,...}.
                if (actionDef.Length > 0)
                {
                    // enclose the table declaration in braces
                    actionDef = "{" + actionDef + "}";

                    // add routing table entry - adds the table property and the table def in braces
                    linktable(tableName, actionDef);
                }

                // we (the digital block) support discretes - iterate twice, 
                //      setting low for the second time through, send both hi and lo signals
                if (Global.IsDiscrete(type) && !outsideIn)
                {
                    outsideIn = true;
                    continue;
                }
                else
                {
                    break;  // done, exit.....
                }
            }
        }

        //for on/off/normallyopen/normallyclosed cases - required because there is no 'node' with a single
        // cross sparams
        private string MakeSparams(CreatorProperty digiProp, string value)
        {
            string nlId = GetNetListID();
            // if Dsp connection to device is gone, break out
            if (string.IsNullOrWhiteSpace(nlId)) return string.Empty;

            IEnumerable<string> indices = new string[] {digiProp.NetListIndex1, digiProp.NetListIndex2, digiProp.NetListIndex3}.Where(x => !String.IsNullOrWhiteSpace(x));

            return @""""+ nlId + ">" + string.Join(">", indices) + @"=" + value + @"""";    // need double quotes to offset the spaces in the value string
        }

        #endregion
        #endregion

        #region Public Methods

        public override void Open()
        {
            OpenMaster();
        }

        public void OpenMaster()
        {
            if (parentEndpoint != null)
            {
                parentEndpoint.Open();
            }
        }
        #endregion
    }
}
