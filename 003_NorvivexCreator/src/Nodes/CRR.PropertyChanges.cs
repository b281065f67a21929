/*
 * Reacts to edits of this node's properties. A before-change hook rejects attenuation values
 * outside the allowed set. The after-change hook routes each property by name: port labels, mute
 * flags, trigger labels, room count, room combining, trigger and action counts, and speaker
 * crosspoints. A room-combine change is compared with the old value by Differentiate, which yields
 * the room pairs whose connected flag changed. Those pairs then drive, in order, the group mutes,
 * the AMM nominal limits, the designated setting, the matrix and the mute selection, while
 * IsCombineValueChenge is raised on every CRR in the group. The selection handlers turn undo
 * recording off and back on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using Norvivex.Creator;

using Norvivex.Creator.Ports;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Config;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.SPModules.Views;

using Northwoods.Go;

using Newtonsoft.Json;
using Norvivex.Creator.Views;


namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// CRR class.
    /// </summary>
    public partial class CRR : VariableNode, IDisposable
    {
        /// <summary>
        /// Grows the per-trigger property sets up to newTriggerCount by cloning the set numbered 4
        /// as a template. Trigger numbers 5 and up are filled only where no property with that
        /// number exists yet, so calling it again with the same or a smaller count adds nothing. It
        /// never removes properties above the new count. Afterwards the ON/OFF properties of every
        /// trigger up to TriggerCount are subscribed once, and each pulse property is forced to
        /// update.
        /// </summary>
        private void UpdateTriggerProperties(int newTriggerCount)
        {
            // We need to clone because we want to set new display name
            string nameDigitalActive1 = PropDigital + "4";
            // Every template below may be null. A missing template only skips that one kind of
            // property for all new triggers, not the whole trigger.
            CreatorProperty propertyDigitalActive1 = GetProperty(nameDigitalActive1);
            string nameDigitalOn1 = PropDigitalOn + "4";
            CreatorProperty propertyDigitalOn1 = GetProperty(nameDigitalOn1);
            string nameDigitalOff1 = PropDigitalOff + "4";
            CreatorProperty propertyDigitalOff1 = GetProperty(nameDigitalOff1);
            string namePropTriggerLabel1 = PropTriggerLabel + "4";
            CreatorProperty propertyPropTriggerLabel1 = GetProperty(namePropTriggerLabel1);
            string namePropTriggerProperty1 = PropTriggerProperty + "4";
            CreatorProperty propertyPropTriggerProperty1 = GetProperty(namePropTriggerProperty1);
            string namePropTriggerCondition1 = PropTriggerCondition + "4";
            CreatorProperty propertyPropTriggerCondition1 = GetProperty(namePropTriggerCondition1);
            string nameTriggerThresholdBool1 = PropTriggerThresholdBool + "4";
            CreatorProperty propertyTriggerThresholdBool1 = GetProperty(nameTriggerThresholdBool1);
            string nameTriggerThresholdDouble1 = PropTriggerThresholdDouble + "4";
            CreatorProperty propertyTriggerThresholdDouble1 = GetProperty(nameTriggerThresholdDouble1);
            string nameTriggerThresholdInt1 = PropTriggerThresholdInt + "4";
            CreatorProperty propertyTriggerThresholdInt1 = GetProperty(nameTriggerThresholdInt1);
            string nameTriggerIncrement1 = PropTriggerIncrement + "4";
            CreatorProperty propertyTriggerIncrement1 = GetProperty(nameTriggerIncrement1);
            string nameTriggerOverride1 = PropTriggerOverride + "4";
            CreatorProperty propertyTriggerOverride1 = GetProperty(nameTriggerOverride1);
            string nameTriggerState1 = PropTriggerState + "4";
            CreatorProperty propertyTriggerState1 = GetProperty(nameTriggerState1);
            string nameTriggerPortLabel1 = PropTriggerPortLabel + "4";
            CreatorProperty propertyTriggerPortLabel1 = GetProperty(nameTriggerPortLabel1);
            // The range is inclusive, so a count of 6 creates the sets numbered 5 and 6; a count
            // of 4 or less leaves the loop empty.
            for (int i = 5; i <= newTriggerCount; i++)
            {
                // index is the number users see. Without a program source, trigger 5 shows as 1
                // and trigger 6 as 2. With one, trigger 5 becomes the program trigger (index 0)
                // and trigger 6 shows as 1.
                int index = 0;
                if (!IsProgramSrcEnabled())
                {
                    index = i - 4;
                }
                else
                {
                    index = i - 5;
                }
                // name is reused by each block below, and each block overwrites it before use.
                string name = string.Empty;

                // Each block follows the same pattern: build the numbered name, skip it if it
                // already exists, clone the template info under the new name, create the property,
                // then add it and rebind its events. A null from CreateInstance means nothing is
                // added for that kind.
                if (propertyDigitalActive1 != null)
                {
                    name = PropDigital + i;

                    if (GetProperty(name) == null)
                    {
                        // The Active property is built as a TriggerControlProperty, unlike the
                        // plain NodeProperty used for every other kind.
                        CreatorPropertyInfo info = propertyDigitalActive1.Info.Clone(nameDigitalActive1, name);
                        info.DisplayName = TriggerPropertyPrefix + " Active " + index;

                        TriggerControlProperty boolProp = TriggerControlProperty.CreateInstance(this, info);
                        if (boolProp != null)
                        {
                            this.AddClonedProperty(boolProp);
                            RebindPropertyEvents(boolProp);
                        }
                    }
                }

                if (propertyDigitalOn1 != null)
                {
                    name = PropDigitalOn + i;

                    if (GetProperty(name) == null)
                    {
                        // The ON and OFF properties are also subscribed right away. The second
                        // loop below unsubscribes and resubscribes them, so they still end up
                        // registered once.
                        CreatorPropertyInfo info = propertyDigitalOn1.Info.Clone(nameDigitalOn1, name);
                        info.DisplayName = TriggerPropertyPrefix + " Active ON " + index;

                        NodeProperty boolProp = NodeProperty.CreateInstance(this, info);
                        if (boolProp != null)
                        {
                            this.AddClonedProperty(boolProp);
                            RebindPropertyEvents(boolProp);
                            SubscribeProperty(boolProp);
                        }
                    }
                }

                if (propertyDigitalOff1 != null)
                {
                    name = PropDigitalOff + i;

                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo info = propertyDigitalOff1.Info.Clone(nameDigitalOff1, name);
                        info.DisplayName = TriggerPropertyPrefix + " Active OFF " + index;

                        NodeProperty boolProp = NodeProperty.CreateInstance(this, info);
                        if (boolProp != null)
                        {
                            this.AddClonedProperty(boolProp);
                            RebindPropertyEvents(boolProp);
                            SubscribeProperty(boolProp);
                        }
                    }
                }

                if (propertyPropTriggerLabel1 != null)
                {
                    name = PropTriggerLabel + i;

                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo info = propertyPropTriggerLabel1.Info.Clone(namePropTriggerLabel1, name);
                        info.DisplayName = TriggerPropertyPrefix + " Label " + index;

                        NodeProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            this.AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (propertyTriggerPortLabel1 != null)
                {
                    name = PropTriggerPortLabel + i;

                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo info = propertyTriggerPortLabel1.Info.Clone(nameTriggerPortLabel1, name);
                        // Only trigger 5 with a program source gets the port label "P". Every
                        // other trigger gets its display index, so trigger 6 is labelled "1" in
                        // either mode when a program source exists.
                        if (i == 5 && IsProgramSrcEnabled())
                        {
                            info.Value = "P";
                        }
                        else
                        {
                            info.Value = index.ToString();
                        }

                        NodeProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            this.AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }


                if (propertyPropTriggerProperty1 != null)
                {
                    name = PropTriggerProperty + i;

                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo info = propertyPropTriggerProperty1.Info.Clone(namePropTriggerProperty1, name);
                        // This pairs with the port label above. The program trigger watches the
                        // program mute property, and the others watch the telecon mute property
                        // suffixed with their display index, for example PROP_TELECON_MUTE + "2"
                        // for index 2.
                        if (i == 5 && IsProgramSrcEnabled())
                        {
                            info.Value = PROP_PROGRAM_MUTE;
                        }
                        else
                        {
                            info.Value = PROP_TELECON_MUTE + index.ToString();
                        }

                        NodeProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            this.AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (propertyPropTriggerCondition1 != null)
                {
                    name = PropTriggerCondition + i;

                    if (GetProperty(name) == null)
                    {
                        // The condition, the three thresholds, increment and override keep the
                        // template's display name, because only the kinds above rename their
                        // clone.
                        CreatorPropertyInfo info = propertyPropTriggerCondition1.Info.Clone(namePropTriggerCondition1, name);
                        NodeProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            this.AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }
                

                if (propertyTriggerThresholdBool1 != null)
                {
                    name = PropTriggerThresholdBool + i;

                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo info = propertyTriggerThresholdBool1.Info.Clone(nameTriggerThresholdBool1, name);
                        NodeProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            this.AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (propertyTriggerThresholdDouble1 != null)
                {
                    name = PropTriggerThresholdDouble + i;

                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo info = propertyTriggerThresholdDouble1.Info.Clone(nameTriggerThresholdDouble1, name);
                        NodeProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            this.AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (propertyTriggerThresholdInt1 != null)
                {
                    name = PropTriggerThresholdInt + i;

                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo info = propertyTriggerThresholdInt1.Info.Clone(nameTriggerThresholdInt1, name);
                        NodeProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            this.AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (propertyTriggerIncrement1 != null)
                {
                    name = PropTriggerIncrement + i;

                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo info = propertyTriggerIncrement1.Info.Clone(nameTriggerIncrement1, name);
                        NodeProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            this.AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (propertyTriggerOverride1 != null)
                {
                    name = PropTriggerOverride + i;

                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo info = propertyTriggerOverride1.Info.Clone(nameTriggerOverride1, name);
                        NodeProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            this.AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }

                if (propertyTriggerState1 != null)
                {
                    name = PropTriggerState + i;

                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo info = propertyTriggerState1.Info.Clone(nameTriggerState1, name);
                        // The trigger-state display name is numbered with the raw trigger number
                        // i, not the display index used above.
                        info.DisplayName = TriggerPropertyPrefix + " Trigger State " + i;

                        NodeProperty prop = NodeProperty.CreateInstance(this, info);
                        if (prop != null)
                        {
                            this.AddClonedProperty(prop);
                            RebindPropertyEvents(prop);
                        }
                    }
                }


            }
            // This loop runs over TriggerCount rather than newTriggerCount, and trigger numbers
            // here start at 1 (j = i + 1). It therefore also covers triggers 1 to 4, which were
            // not created above.
            for (int i = 0; i < TriggerCount; i++)
            {
                // We need to subscribe to new trigger property
                int j = i + 1;
                CreatorProperty prop;

                // The unsubscribe before the subscribe keeps a property from being registered
                // twice. This matters for ON/OFF properties that were already subscribed when they
                // were created in the first loop.
                if (TryGetProperty(PropDigitalOn + j, out prop))
                {
                    // Make sure we dont double register
                    UnsubscribeProperty(prop);

                    SubscribeProperty(prop);
                }
                if (TryGetProperty(PropDigitalOff + j, out prop))
                {
                    // Make sure we dont double register
                    UnsubscribeProperty(prop);

                    SubscribeProperty(prop);
                }
                // Hack from CRR_Range node:
                // We were not getting a property change event on single/pulse triggers.
                // This property was also only bound to the UI and when connections were changed
                // we were not getting the correct trigger state for bindings.
                // Now we always update it when the node properties loaded.
                if (TryGetProperty(PropTriggerPulse + j, out prop))
                {
                    prop.ForceUpdate = true;
                }
            }
        }

        /// <summary>
        /// Suspends undo recording while the node is selected.
        /// </summary>
        /// <param name="sel"></param>
        public override void OnGotSelection(GoSelection sel)
        {
            base.OnGotSelection(sel);

            // SkipsUndoManager is set after the base handler has run, so changes made while the
            // node stays selected are kept out of the document's undo history.
            Document.SkipsUndoManager = true;
        }

        /// <summary>
        /// Required when instancing if the mouse hovers over something it will fire lost selection
        /// but it wont be in our undo/redo manager
        /// </summary>
        public override void OnLostSelection(GoSelection sel)
        {
            // The flag is cleared before the base handler runs, so whatever the base
            // lost-selection handling changes is recorded for undo again.
            Document.SkipsUndoManager = false;

            base.OnLostSelection(sel);
        }

        /// <summary>
        /// Handle any before property change value events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            // The base handler runs first, and only then is the attenuation checked. A cancel set
            // here is applied in addition to whatever the base decided.
            base.OnBeforePropertyValueChange(sender, args);

            if (null != args && null != args.Property)
            {
                // If user selected an invalid attenuation by typing it in then
                // we will cancel this property change event. User can look up the
                // Problem(s) window to see what values can be used so they dont
                // come back to us again with another invalid one :)
                if (args.Property.Name.Equals(PROP_ATTENUATION))
                {
                    // The unboxing cast expects the new attenuation to arrive as a double. Any
                    // other boxed type throws InvalidCastException here.
                    double value = (double)args.NewValue;

                    if (!(ATTENUATION_DISPLAY.Contains(value)))
                    {
                        args.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Called when a property value has changed and been applied to all instances
        /// </summary>
        /// <param name="args">Values before and after</param>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // The port label updates and the sync calls below all run before the base handler, and
            // the other branches run after it.
            if (args.Property == null) { return; }

            // The label property name ends in a 1-based port number. For example,
            // PROP_LEFT_PORT_LABEL + "3" gives port index 2. A suffix that is not a number makes
            // int.Parse throw.
            if (args.Property.Name.StartsWith(PROP_LEFT_PORT_LABEL))
            {
                var portIdx = int.Parse(args.Property.Name.Replace(PROP_LEFT_PORT_LABEL, string.Empty)) - 1;
                if (LeftPorts.Count > portIdx)
                {
                    LeftPorts[portIdx].Label.Text = args.NewValue.ToString();
                    // The label is trimmed to half the body width. The tooltip holds the full text
                    // only when trimming shortened it; otherwise it stays empty.
                    string val = TrimPortLabel(LeftPorts[portIdx].Label.Text, (int) (this.NodeInfo.BodyInfo.Size.Width/2));
                    LeftPorts[portIdx].Label.tooltipText =
                        LeftPorts[portIdx].Label.Text.Equals(val) ? string.Empty : LeftPorts[portIdx].Label.Text;
                }

                // The label list and the action and trigger port labels are synced even when the
                // port index was out of range and no port label was changed.
                UpdatePropOfLeftLabelList();
                SyncActionPortLabels();
                SyncTriggerPortLabels();
            }
            else if (args.Property.Name.StartsWith(PROP_RIGHT_PORT_LABEL))
            {
                // This works the same way as the left side, but only the right label list is
                // refreshed, with no action or trigger sync.
                var index = int.Parse(args.Property.Name.Replace(PROP_RIGHT_PORT_LABEL, string.Empty)) - 1;
                if (RightPorts.Count > index)
                {
                    RightPorts[index].Label.Text = args.NewValue.ToString();
                    string val = TrimPortLabel(RightPorts[index].Label.Text, (int) (this.NodeInfo.BodyInfo.Size.Width/2));
                    RightPorts[index].Label.tooltipText =
                        RightPorts[index].Label.Text.Equals(val) ? string.Empty : RightPorts[index].Label.Text;
                }

                UpdatePropOfRightLabelList();
            }

            // Trigger and action count changes skip the base handler entirely. Their branches
            // below return early after rebuilding properties and ports.
            if (!args.Property.Name.Equals(PropTriggerCount) && !args.Property.Name.Equals(PropActionCount))
            {
                // SkipTriggerActionTest is true only for the duration of the base handler, and
                // only for CRR matrix crosspoint properties.
                bool isCrrMatrixCrossPoint = args.Property.Name.StartsWith(PROP_CRR_MATRIX_CROSS_POINT);
                if (isCrrMatrixCrossPoint) { SkipTriggerActionTest = true; }

                base.OnPropertyValueChanged(sender, args);

                if (isCrrMatrixCrossPoint) { SkipTriggerActionTest = false; }
            }

            // IsAttenuationValueChenge is true only while SetLevelsByChangedAttenuation runs, so
            // code reached during that call can tell the levels are moving because of the
            // attenuation change.
            if (args.Property.Name.Equals(PROP_ATTENUATION))
            {
                // Update the levels first
                IsAttenuationValueChenge = true;
                // Both old and new values are unboxed as doubles, just as the before-change check
                // expects.
                SetLevelsByChangedAttenuation((double)args.OldValue, (double)args.NewValue);
                IsAttenuationValueChenge = false;
            }
            else if (args.Property.Name.Equals(PROP_PROGRAM_MIX_MUTE))
            {
                // Each mute branch reshapes the ports only when the event asks for it. It then
                // recolours the matching volume text box in the matrix form, but only if that form
                // is open, passing the level property and the new mute state.
                if (args.RefreshPortShape)
                {
                    UpdatePortShape();
                }

                var crrMatrixViewForm = CrrMatrixForm;
                if (crrMatrixViewForm != null)
                {
                    crrMatrixViewForm.UpdateBgColorOfTextBoxes(
                        crrMatrixViewForm.TextBoxNonMicMixVolume, PROP_PROGRAM_MIX_LEVEL, (bool) args.NewValue);
                }
            }
            else if (args.Property.Name.Equals(PROP_MIC_MIX_MUTE))
            {
                if (args.RefreshPortShape)
                {
                    UpdatePortShape();
                }

                var crrMatrixViewForm = CrrMatrixForm;
                if (crrMatrixViewForm != null)
                {
                    crrMatrixViewForm.UpdateBgColorOfTextBoxes(
                        crrMatrixViewForm.TextBoxMicMixVolume, PROP_MIC_MIX_LEVEL, (bool) args.NewValue);
                }
            }
            else if (args.Property.Name.Equals(PROP_PREAEC_MICS_MUTE))
            {
                if (args.RefreshPortShape)
                {
                    UpdatePortShape();
                }

                var crrMatrixViewForm = CrrMatrixForm;
                if (crrMatrixViewForm != null)
                {
                    crrMatrixViewForm.UpdateBgColorOfTextBoxes(
                        crrMatrixViewForm.TextBoxMicMixVolume, PROP_PREAEC_MICS_LEVEL, (bool) args.NewValue);
                }
            }
            else if (args.Property.Name.Equals(PROP_MASTER_MUTE))
            {
                if (args.RefreshPortShape)
                {
                    UpdatePortShape();
                }

                var crrMatrixViewForm = CrrMatrixForm;
                if (crrMatrixViewForm != null)
                {
                    crrMatrixViewForm.UpdateBgColorOfTextBoxes(
                        crrMatrixViewForm.TextBoxMasterVolume, PROP_MASTER_VOLUME, (bool) args.NewValue);
                }
            }

            if (args.Property.Name.Equals(PROP_ROOM_NUMBER))
            {
                // RoomNumberディシジョンノードの結果に反応しない
            }
            else if (args.Property.Name.Equals(PropTriggerLabel))
            {
                // Check the room name, the value must be changed only when the default value is used.
                CreatorProperty csRoomName = GetProperty(PROP_ROOM_NAME);
                // The room name is followed only while it still equals the default label. Once
                // someone has renamed the room, trigger label changes no longer overwrite it.
                var roomName = csRoomName.GetValue().ToString();
                var defaultName = GetProperty(PROP_DEFAULT_LABEL).GetValue().ToString();
                if (roomName.Equals(defaultName))
                {
                    // If in not default name, keep roomName value to preserved the room name.
                    csRoomName.SetValue(args.NewValue);
                }

                // The view model is told that DeviceLabelString changed so that the node's label
                // redraws.
                if (NodeViewModel != null)
                {
                    NodeViewModel.NotifyPropertyChanged("DeviceLabelString");
                }

                // An empty property name is passed to the layout view model. Under the usual
                // binding convention this means all of its properties changed.
                if (RCLayoutWindow != null)
                {
                    RCLayoutWindow.ViewModel.NotifyPropertyChanged(string.Empty);
                }
            }
            else if (args.Property.Name.Equals(PROP_ROOM_COUNT))
            {
                // Every CRR in the group gets the same maximum room count. This is the larger of
                // the new value and the largest room count already stored across the group. For
                // example, stored counts of 2 and 4 with a new value of 3 give 4.
                var crrs = GetCrrsInSameRcGroup(this, true);
                if (0 < crrs.Count)
                {
                    int curMaxRoomCount = crrs.Max(crr => (int) crr.GetPropertyValue(PROP_ROOM_COUNT));
                    int maxRoomCount = Math.Max((int) args.NewValue, curMaxRoomCount);
                    foreach (CRR item in crrs)
                    {
                        item.GetProperty(PROP_MAX_ROOM_COUNT).SetValue(maxRoomCount);
                    }
                }
            }
            else if (args.Property.Name.Equals(PROP_ROOM_COMBINE))
            {
                // "N" and empty both mean no combining. Both old and new are replaced with
                // GetAllSplitValue() in the event args, so every later step compares two values of
                // the same form.
                if (args.OldValue.Equals("N") || args.OldValue.Equals(string.Empty))
                {
                    args.OldValue = GetAllSplitValue();
                }

                if (args.NewValue.Equals("N") || args.NewValue.Equals(string.Empty))
                {
                    args.NewValue = GetAllSplitValue();
                }

                // The combine colours are reset only when a room layout state exists and the user
                // is not dragging a wall or a room in the window.
                if (!GetProperty(PROP_ROOM_LAYOUT_STATE).GetValue().ToString().Equals(string.Empty) &&
                    RCWindow != null && !RCWindow.IsWallMouseDown && !RCWindow.IsRoomMouseDown)
                {
                    RCWindow.InitializeCombineColor();
                }

                // CRRのコンバインスループ
                foreach (CRR item in GetCrrsInSameRcGroup(this, false))
                {
                    // The new combine value is copied to the other CRRs of the group, so all of
                    // them hold the same combine string.
                    item.GetProperty(PROP_ROOM_COMBINE).SetValue(args.NewValue);
                }

                // Each entry in dif is a pair of room numbers with a flag. The flag is true where
                // the two rooms became connected and false where they were split.
                System.Tuple<int, int, bool>[] dif = Differentiate(args.OldValue.ToString(), args.NewValue.ToString());

                // The steps run in a fixed order: group mutes first, then nominal limits,
                // designated outputs, the matrix, and finally the mute selection.
                SetGroupMuteState(args.NewValue.ToString());

                SetNomLimitValue(dif);

                SetDesignatedValue(dif);

                // The whole group is marked as changing its combine state before the matrix is
                // rewritten. The mark stays in place through the mute-selection updates and is
                // cleared only after both have finished.
                List<CRR> crrs = GetCrrsInSameRcGroup(this, true);
                foreach (CRR item in crrs)
                {
                    item.IsCombineValueChenge = true;
                }

                SetCrrMatrix(dif, args.OldValue.ToString(), args.NewValue.ToString());

                foreach (CRR item in crrs)
                {
                    item.UpdateMuteSelection();
                }

                foreach (CRR item in crrs)
                {
                    item.IsCombineValueChenge = false;
                }
            }
            else if (args.Property.Name.StartsWith(PROP_CRR_MATRIX_EDITED))
            {
                // Any matrix-edited property only redraws the views.
                InvalidateViews();
            }
            else if (args.Property.Name.Equals(PropTriggerCount))
            {
                // TriggerStates is rebuilt to all false with one entry per trigger. Any earlier
                // trigger state is discarded.
                TriggerStates = new List<bool>(TriggerCount);
                for (int i = 0; i < TriggerCount; i++)
                {
                    TriggerStates.Add(false);
                }

                // The old count is taken from the bottom ports before anything changes, because
                // UpdateTriggerPorts needs both the old and the new count.
                int oldCount = this.BottomPorts.Count;
                var newCount = (int) args.NewValue;
                // Properties are created before the ports are rebuilt. Port bound updates are
                // suspended only while the ports are rebuilt.
                UpdateTriggerProperties(newCount);
                skipUpdatePortObjectBounds = true;

                UpdateTriggerPorts(oldCount, newCount);

                skipUpdatePortObjectBounds = false;

                return;
            }
            else if (args.Property.Name.Equals(PropActionCount))
            {
                // This follows the same pattern as the trigger count, with the top ports as the
                // old count and the action properties and ports being rebuilt.
                int oldCount = this.TopPorts.Count;
                var newCount = (int) args.NewValue;
                UpdateActionProperties(newCount);
                skipUpdatePortObjectBounds = true;

                UpdateActionPorts(oldCount, newCount);

                skipUpdatePortObjectBounds = false;

                return;
            }
                // CRRの動作再現
            else if (args.Property.Name.StartsWith((PropCrossPointActive)))
            {
                // The name's suffix is "input_output", both numbered from 1. For example, a suffix
                // of "2_3" gives speaker matrix input index 1 and output index 2.
                string[] strCrossPointInfo =
                    args.Property.Name.Replace(PropCrossPointActive, string.Empty).Split('_');
                CrrIOInfo normalInSpkrOutInfo_ = GetSpeakerMatrixInputInfo(int.Parse(strCrossPointInfo[0]) - 1);
                // Syncing only applies when a mic input feeds a speaker or output port. Any other
                // crosspoint change is left as set.
                if (null != normalInSpkrOutInfo_ && normalInSpkrOutInfo_.PortType == CrrPortType.Mic)
                {
                    // outputportにつながっているstrCrossPointInfo[0]のnameをすべて取り出す
                    CrrIOInfo spkrOutputInfo_ = GetSpeakerMatrixOutputInfo(int.Parse(strCrossPointInfo[1]) - 1);
                    if (null != spkrOutputInfo_)
                    {
                        if (spkrOutputInfo_.PortType == CrrPortType.Spkr ||
                            spkrOutputInfo_.PortType == CrrPortType.Output)
                        {
                            // Gathers every CRR matrix crosspoint whose output is this speaker
                            // output (same port type and type index, as FindSpeakerMatrixOutputIndex
                            // pairs them; the name's output number is the CRR output index). They
                            // are then all set to active if any one of them is active, so the
                            // crosspoints of one speaker stay in step.
                            List<string> crossPointNames_ = this.Properties.GetPropertyNames()
                                .Where(test_p => test_p.StartsWith(CrrCrossPointActive))
                                .ToList()
                                .Where(test_p =>
                                {
                                    CrrIOInfo crrOutputInfo_ = GetCrrMatrixOutputInfo(int.Parse(test_p.Substring(CrrCrossPointActive.Length).Split('_')[1]));
                                    return null != crrOutputInfo_ &&
                                           crrOutputInfo_.PortType == spkrOutputInfo_.PortType &&
                                           crrOutputInfo_.TypeIndex == spkrOutputInfo_.TypeIndex;
                                })
                                .ToList();
                            // Because the values are combined with OR, turning one crosspoint off
                            // has no effect while another crosspoint of the same speaker output is
                            // still on. In that case the one just turned off is set back to
                            // active.
                            bool isAnyActive = crossPointNames_.Any(test_p =>
                                (bool) this.GetProperty(test_p).GetValue());
                            foreach (var item in crossPointNames_)
                            {
                                this.GetProperty(item).SetValue(isAnyActive);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Combines group mute state across linked AMMs when at least one wall is combined. For
        /// each of the 32 slots, every linked AMM that has groupMuteState{j} gets the OR of that
        /// property over all of them. A slot that is true on any one of them becomes true on all of
        /// them.
        /// </summary>
        private void SetGroupMuteState(string newValue)
        {
            var ports = GetListOfCombinedWalls(newValue);

            if (0 != ports.Length)
            {
                // Null entries are skipped. Before the linked set is collected, each AMM's link id
                // is refreshed for CRR mode, so the set matches the new combining.
                foreach (AMMGated item in FindGatedAmmsConnectedToCrrAllLinkPort(this))
                {
                    if (null != item)
                    {
                        item.UpdateLinkIdInCRRMode(this);
                        List<AMMGated> amms = item.FindLinkedAmms();

                        for (int j = 1; j <= 32; ++j)
                        {
                            // An AMM without the slot's property counts as false and is not
                            // written to.
                            bool isAnyEnable = amms.Any(ammGated =>
                                (ammGated.GetProperty($"groupMuteState{j}") != null &&
                                 (bool)ammGated.GetPropertyValue($"groupMuteState{j}")));

                            foreach (var linkedItem in amms)
                            {
                                var prop = linkedItem.GetProperty($"groupMuteState{j}");
                                if (prop != null)
                                {
                                    prop.SetValue(isAnyEnable);
                                }
                            }
                        }

                    }
                }

                // Plain AMMs on the all-link port get the same 32-slot OR merge as the gated ones
                // above.
                foreach (AMM item in FindAmmsConnectedToCrrAllLinkPort(this))
                {
                    if (null != item)
                    {
                        item.UpdateLinkIdInCRRMode(this);
                        List<AMM> amms = item.FindLinkedAmms();

                        for (int j = 1; j <= 32; ++j)
                        {
                            bool isAnyEnable = amms.Any(amm =>
                                (amm.GetProperty($"groupMuteState{j}") != null &&
                                 (bool)amm.GetPropertyValue($"groupMuteState{j}")));

                            foreach (var linkedItem in amms)
                            {
                                var prop = linkedItem.GetProperty($"groupMuteState{j}");
                                if (prop != null)
                                {
                                    prop.SetValue(isAnyEnable);
                                }
                            }
                        }
                    }

                }
            }
        }


        /// <summary>
        /// Applies the matrix change only for pairs that include this CRR's room number. A
        /// connected pair links the RC ports, and a split pair resets the crosspoints for the
        /// split. Pairs between two other rooms are left to their own CRRs.
        /// </summary>
        private void SetCrrMatrix(System.Tuple<int, int, bool>[] dif, string oldValue, string newValue)
        {
            if (0 != dif.Length)
            {
                int currentRoomNumber = (int) GetPropertyValue(PROP_ROOM_NUMBER);

                foreach (var item in dif)
                {
                    if ((item.Item1 == currentRoomNumber) || (item.Item2 == currentRoomNumber))
                    {
                        if (item.Item3)
                        {
                            ConnectRcPorts(item, oldValue, newValue);
                        }
                        else
                        {
                            SetCrrMatrixCrossPointsInRoomSplit(item, oldValue, newValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repairs AMM output nominal limits after a combine change. When several pairs changed,
        /// every gated AMM on the group's all-link ports goes back to its virgin limit. A single
        /// connection raises limits to the maximum, and a single split recomputes them per room.
        /// </summary>
        private void SetNomLimitValue(System.Tuple<int, int, bool>[] dif)
        {
            if (0 != dif.Length)
            {
                //Nom Limit value repair
                if (1 < dif.Length)
                {
                    // With more than one change, per-pair tuning is skipped and each limit is
                    // restored from virginNomLimit.
                    var crrs = GetCrrsInSameRcGroup(this, true);
                    foreach (var item in crrs)
                    {
                        foreach (AMMGated amm in FindGatedAmmsConnectedToCrrAllLinkPort(item))
                        {
                            amm.GetProperty("outputNomLimit").SetValue(amm.GetPropertyValue("virginNomLimit"));
                        }
                    }
                }
                else
                {
                    // Item3 tells the two cases apart: true means the two rooms were joined, false
                    // means they were split.
                    if (dif[0].Item3) //room connection
                    {
                        // Update the NomLimit to maximum available value
                        UpdateMaxNomLimitOfAmmConnectedToCrr();
                    }
                    else //room split
                    {
                        // Update the NomLimit to minimum available value
                        // But while CRR has combined CRRs, 'NomLimit' cannot be changed. 
                        List<CRR> crrs = new List<CRR>();
                        // Both rooms of the split pair are handled, looked up by the room numbers
                        // in Item1 and Item2.
                        crrs.Add(FindCrrByRoomNumber(dif[0].Item1));
                        crrs.Add(FindCrrByRoomNumber(dif[0].Item2));
                        foreach (var crr in crrs)
                        {
                            var combinedCrrList = crr.GetCombinedCrrs();
                            // Check the portName of PortLabelsOfCrrLinked, and its nomLimit of AMMs/AAMs connecting
                            // to PortLabelsOfCrrLinked.
                            foreach (var item in PortLabelsOfCrrLinked)
                            {
                                // A CRR with no combined CRRs is searched on its own, so the AMM
                                // lookup always gets at least one CRR.
                                var crrList = combinedCrrList.Count <= 0 ? new List<CRR>() {crr} : combinedCrrList;
                                List<AMMGated> ammList = FindGatedAmmsConnectedToCrrLinkPort(crrList, item);
                                if (1 <= ammList.Count)
                                {
                                    // The group limit is the lowest virgin limit on that link
                                    // port. For example, virgin limits of -10 and -20 give -20.
                                    double nomLimit = ammList
                                        .Min(amm => (double) (amm.GetPropertyValue("virginNomLimit")));

                                    foreach (var amm in ammList)
                                    {
                                        // A CRR that is no longer combined gives each AMM its own
                                        // virgin limit back, so the example above yields -10 and
                                        // -20 rather than -20 for both.
                                        if (combinedCrrList.Count < 1)
                                            nomLimit = (double) amm.GetPropertyValue("virginNomLimit");
                                        amm.GetProperty("outputNomLimit").SetValue(nomLimit);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Aligns the outputDesignated setting of gated AMMs on each link port after rooms are
        /// joined. A channel-specific value wins first, then "Last Mic Hold", and otherwise "None".
        /// The method does nothing when nothing changed or when the first change is a split.
        /// </summary>
        private void SetDesignatedValue(System.Tuple<int, int, bool>[] dif)
        {
            if (0 == dif.Length || !dif[0].Item3) //room split
            {
                return;
            }

            // The three lists are reused for each link port label and cleared at the start of each
            // pass.
            List<AMMGated> ammListOfSetter = new List<AMMGated>();
            List<AMMGated> ammListOfGetter = new List<AMMGated>();
            List<CRR> crrsConsideredOn = new List<CRR>();

            foreach (var item in PortLabelsOfCrrLinked)
            {
                ammListOfSetter.Clear();
                ammListOfGetter.Clear();
                crrsConsideredOn.Clear();

                // Setters are the gated AMMs on this link port across the combined CRRs.
                ammListOfSetter.AddRange(FindGatedAmmsConnectedToCrrLinkPort(GetCombinedCrrs(), item));

                //Check the 'Designated' of AMMs/AAMS connected to this crr and combined crrs
                if (ammListOfSetter.Any(amm => IsIndividualChannel(amm.GetPropertyValue("outputDesignated")
                    .ToString())))
                {
                    // Among the AMMs with a channel-specific designation, the CRR with the lowest
                    // room number connected to an AMM's sum-in port is the source. The value of
                    // the first AMM on the same port of that CRR is copied to all setters.
                    var ammList = ammListOfSetter.Where(amm => IsIndividualChannel(amm.GetPropertyValue("outputDesignated")
                        .ToString())).ToList();
                    crrsConsideredOn.Add(
                        FindCrrByRoomNumber(
                            ammList.Min(amm => (int) amm.FindCrrConnectedToSumInPort(amm)
                                .Item1.GetPropertyValue(Norvivex.Creator.Nodes.CRR.PROP_ROOM_NUMBER))));

                    ammListOfGetter.AddRange(
                        FindGatedAmmsConnectedToCrrLinkPort(crrsConsideredOn, item));

                    if (0 < ammListOfGetter.Count)
                    {
                        // If the chosen CRR has no AMM on this port, the getter list stays empty
                        // and the setters keep their values.
                        foreach (var amm in ammListOfSetter)
                        {
                            amm.GetProperty("outputDesignated")
                                .SetValue(ammListOfGetter[0].GetPropertyValue("outputDesignated"));
                        }
                    }
                }
                else if (ammListOfSetter.Any(amm =>
                             amm.GetPropertyValue("outputDesignated").ToString().Equals("Last Mic Hold")))
                {
                    // No channel-specific value exists, but one AMM holds the last mic, so every
                    // AMM on the port is set to hold it.
                    foreach (var amm in ammListOfSetter)
                    {
                        amm.GetProperty("outputDesignated").SetValue("Last Mic Hold");
                    }
                }
                else
                {
                    // If no AMM has either setting, the whole port is set to "None". This includes
                    // AMMs whose value is empty.
                    foreach (var amm in ammListOfSetter)
                    {
                        amm.GetProperty("outputDesignated").SetValue("None");
                    }
                }
            }
        }

        /// <summary>
        /// Treats any non-empty designation other than "None" and "Last Mic Hold" as a
        /// channel-specific choice.
        /// </summary>
        private static bool IsIndividualChannel(string designatedProp)
        {
            if (designatedProp.Equals(string.Empty))
                return false;
            if (!designatedProp.Equals("None") && !designatedProp.Equals("Last Mic Hold"))
                return true;
            return false;
        }

        /// <summary>
        /// Copies the list into a new array of the same length, keeping the order. An empty list
        /// gives an empty array.
        /// </summary>
        private static T[] ToArray<T>(List<T> lst)
        {
            T[] ret = new T[lst.Count];
            int index = 0;
            foreach (var item in lst)
            {
                ret[index] = item;
                ++index;
            }

            return ret;
        }

        /// <summary>
        /// Orders room pairs by the first room number, then by the second, ignoring the flag. For
        /// example, (1,3) against (1,5) gives -2, and (2,1) against (1,9) gives 1. Two pairs that
        /// differ only in the flag compare as equal, which Differentiate relies on to match them.
        /// </summary>
        private static int Dif(Tuple<int, int, bool> lhs, Tuple<int, int, bool> rhs)
        {
            int dif1 = lhs.Item1 - rhs.Item1;
            int dif2 = lhs.Item2 - rhs.Item2;

            if (0 == dif1)
            {
                return dif2;
            }

            return dif1;
        }

        /// <summary>
        /// Sorts in place with Array.Sort, which does not keep the order of equal entries.
        /// </summary>
        private static void Sort(Tuple<int, int, bool>[] lst)
        {
            Array.Sort(lst, Dif);
        }

        /// <summary>
        /// Returns the room pairs present in both combine values whose connected flag differs,
        /// taking the new entry. Both parsed arrays are sorted, then walked together like a merge.
        /// Pairs found on only one side are skipped. For example, old [(1,2,false),(2,3,true)] and
        /// new [(1,2,true),(2,3,true)] give [(1,2,true)].
        /// </summary>
        public static System.Tuple<int, int, bool>[] Differentiate(string old_prop, string new_prop)
        {
            var old_arr = CRR.ParseCombineProp(old_prop);
            Sort(old_arr);

            var new_arr = CRR.ParseCombineProp(new_prop);
            Sort(new_arr);

            var diff = new List<System.Tuple<int, int, bool>>();
            int oldIndex = 0;
            int newIndex = 0;
            // The walk stops when either array runs out, so the leftover pairs of the longer array
            // are never compared.
            while (oldIndex < old_arr.Length && newIndex < new_arr.Length)
            {
                int cmp = Dif(old_arr[oldIndex], new_arr[newIndex]);
                if (0 == cmp)
                {
                    // A matching pair with an unchanged flag is not reported, and both indexes
                    // still move past it.
                    if (old_arr[oldIndex].Item3 != new_arr[newIndex].Item3)    //change
                    {
                        diff.Add(new_arr[newIndex]);
                    }

                    ++oldIndex;
                    ++newIndex;
                }
                else if (0 > cmp)
                {
                    // The old pair sorts first and has no match in new, so only the old side
                    // advances.
                    ++oldIndex;
                }
                else
                {
                    // The new pair sorts first and has no match in old, so only the new side
                    // advances.
                    ++newIndex;
                }
            }

            // If nothing changed, the result is an empty array, never null. Callers test its
            // Length.
            return ToArray<System.Tuple<int, int, bool>>(diff);
        }
    }
}
