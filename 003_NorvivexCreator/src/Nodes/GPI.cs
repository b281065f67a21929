/*
 * Models an input node with a fixed number of controls, each holding an input mode and per-mode
 * trigger properties. How many controls there are depends on TypeNumber. IncrementMode cycles a
 * control's mode and keeps neighbouring controls consistent where two controls form an up/down
 * pair. Level-capable control properties are linked both ways to remote level properties and to
 * Group levels. The link handlers copy values in, OnPropertyValueChanged pushes edits out, and a
 * shared lock flag keeps the two directions from echoing each other.
 * SerializeNetListTriggerActionLink turns each control property matching the current mode into
 * TRIGGER, ACTION and LINKTABLE entries through caller-supplied delegates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.GPIO.Views;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.LegoLib;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// GPI
    /// </summary>
    public class GPI : GPIONode
    {
        #region inputMode Definition

        /// <summary>
        /// inputMode
        /// </summary>
        public enum InputMode
        {
            /// <summary>
            /// DigitalDown and DigitalUp mark the two halves of a pair on adjacent controls:
            /// IncrementMode gives a control DigitalUp and the control after it DigitalDown.
            /// </summary>
            Digital = 0,
            DigitalDown = 1,
            DigitalUp = 2,
            Analog = 3,
            AnalogNegative = 4
        }

        #endregion

        #region Property name definition

        /// <summary>
        /// These are base names of per-control properties. The 1-based control number is appended
        /// to them, e.g. inputMode3 or analog3, and the regular expressions below match each prefix
        /// followed by digits.
        /// </summary>
        public const string PropInputmode        = "inputMode";
        public const string PropDigital          = "digital";
        public const string PropDigitalOn        = "digitalON";
        public const string PropDigitalOff       = "digitalOFF";
        public const string PropDigitalUpdown    = "digitalUpDown";
        public const string PropAnalog           = "analog";
        public const string PropAnalogNegative   = "analogNegative";
        /// <summary>
        /// Unlike the prefixes above, this value is compared in MakeProperty against a whole
        /// property name.
        /// </summary>
        public const string PropItemLabel        = "label";

        #endregion
        
        #region  Const/Field definition

        private const int DefaultControlCount                   = 8;        //The default number of controls
        /// <summary>
        /// Offset of the LED from the body's left edge and from below the top port label, used by
        /// GetLedLocation.
        /// </summary>
        private static readonly SizeF LedMargin                 = new SizeF(8, 6);
        /// <summary>
        /// Set only while a link add/remove handler writes into a control property.
        /// OnPropertyValueChanged then skips pushing that same value back to the linked level or
        /// group, which would otherwise feed it straight back to its source.
        /// </summary>
        private bool lockRemoteLevelPropertyValueChanged        = false;

        #endregion

        #region GetControlCount

        /// <summary>
        /// Get control count
        /// </summary>
        public int GetControlCount()
        {
            // The control count is chosen by TypeNumber: type 1 gives 5 controls, type 3 a single
            // control, and any unlisted type falls back to 8. Control indexes elsewhere are
            // 1-based and checked against this value.
            switch (TypeNumber)
            {
                case 0: return 8;
                case 1: return 5;
                case 2: return 8;
                case 3: return 1;
                default: return 8;
            }
        }
        #endregion

        #region CreateNodeForm

        /// <summary>
        /// Create node form.
        /// </summary>
        protected override AbstractForm CreateNodeForm()
        {
            // The form receives this node, and OnOnlineStateChange later refreshes it through
            // UpdateFromNode.
            return new GpiForm(this);
        }

        #endregion

        #region Property creation

        /// <summary>
        /// Make property
        /// </summary>
        protected override NodeProperty MakeProperty(CreatorPropertyInfo info)
        {
            // Only the per-control digitalN, digitalUpDownN, analogNegativeN and analogN names
            // become trigger control properties with event wiring. Every other name, including
            // digitalONN and digitalOFFN, which these patterns do not match, is built by the base
            // class.
            if (Regex.IsMatch(info.Name, "^digital[0-9]+$") ||
                Regex.IsMatch(info.Name, "^digitalUpDown[0-9]+$") ||
                Regex.IsMatch(info.Name, "^analogNegative[0-9]+$") ||
                Regex.IsMatch(info.Name, "^analog[0-9]+$"))
            {
                // The factory may return null. In that case null is returned with no handlers
                // attached.
                var prop = Creator.Properties.TriggerControlProperty.CreateInstance(this, info);
                if (prop != null)
                {
                    prop.ReadOnlyChanged        += OnPropertyReadOnlyChanged;
                    prop.BeforeValueChange      += OnBeforePropertyValueChange;
                    prop.ValueChanged           += OnPropertyValueChanged;
                    if(prop.Name == "title") prop.ValueChanged    += OnTitleValueChanged;
                    if(prop.Name == PropItemLabel) prop.ValueChanged    += OnLabelValueChanged;
                    // Level-capable controls also watch links being attached and detached. A
                    // linked level or group fader is then copied in on linking and reset to 0.0 on
                    // unlinking; plain digitalN controls do not get these handlers.
                    if(Regex.IsMatch(info.Name, "^digitalUpDown[0-9]+$") ||
                       Regex.IsMatch(info.Name, "^analogNegative[0-9]+$") ||
                       Regex.IsMatch(info.Name, "^analog[0-9]+$"))
                    {
                        prop.RemotePropertyAdded     += OnLevelRemotePropertyAdded;
                        prop.RemotePropertyRemoved   += OnLevelRemotePropertyRemoved;
                        prop.RemotePanelObjectAdded  += OnLevelRemotePanelObjectAdded;
                        prop.RemotePanelObjectRemoved+= OnLevelRemotePanelObjectRemoved;
                    }
                }

                return prop;
            }

            return base.MakeProperty(info);
        }
        #endregion

        #region Control setting of GPI
        /// <summary>
        /// Increment 
        /// </summary>
        /// <param name="controlIndex"></param>
        public void IncrementMode(int controlIndex)
        {
            // The cycle is Digital, then DigitalUp (or Analog), then Analog, then AnalogNegative,
            // then back to Digital, with DigitalDown also going to Analog. An index outside 1 to
            // GetControlCount() is ignored without any change.
            int controlCount = GetControlCount();
            if (controlIndex < 1 || controlIndex > controlCount)
            {
                return;
            }

            InputMode cur = GetInputMode(controlIndex);
            InputMode dst = cur;
            switch (cur)
            {
                case InputMode.Digital:
                    // The last control has no successor to pair with, so it skips DigitalUp and
                    // goes straight to Analog.
                    if (controlIndex == controlCount)
                    {
                        dst = InputMode.Analog;
                    }
                    else
                    {
                        // If the next control is already DigitalUp, it heads its own pair and
                        // cannot become this control's DigitalDown partner, so Analog is chosen
                        // instead.
                        dst = GetInputMode(controlIndex + 1) == InputMode.DigitalUp ? InputMode.Analog : InputMode.DigitalUp;
                    }
                    break;
                case InputMode.DigitalDown:
                // Both halves of a pair leave it by moving to Analog; the switch after
                // SetInputMode then releases the partner.
                case InputMode.DigitalUp:
                    dst = InputMode.Analog;
                    break;
                case InputMode.Analog:
                    dst = InputMode.AnalogNegative;
                    break;
                case InputMode.AnalogNegative:
                    dst = InputMode.Digital;
                    break;
            }

            // The new mode is written first. The neighbour adjustments below depend on both the
            // old mode cur and the new mode dst.
            SetInputMode(controlIndex, dst);
            switch (dst)
            {
                case InputMode.Analog:
                    // Leaving DigitalUp frees the following control, which held DigitalDown, back
                    // to Digital. Example: controls 2 and 3 are Up and Down; incrementing 2 gives
                    // control 2 Analog and control 3 Digital.
                    if (cur == InputMode.DigitalUp && controlIndex < controlCount)
                    {
                        SetInputMode(controlIndex + 1, InputMode.Digital);
                    }
                    // Leaving DigitalDown frees the preceding control, which held DigitalUp, back
                    // to Digital. Example: controls 4 and 5 are Up and Down; incrementing 5 gives
                    // control 5 Analog and control 4 Digital.
                    if (cur == InputMode.DigitalDown && controlIndex > 1)
                    {
                        SetInputMode(controlIndex - 1, InputMode.Digital);
                    }
                    break;
                case InputMode.AnalogNegative:
                    if (cur == InputMode.DigitalUp && controlIndex < controlCount)
                    {
                        SetInputMode(controlIndex + 1, InputMode.Digital);
                    }
                    break;
                case InputMode.DigitalUp:
                    // Entering DigitalUp claims the following control as its DigitalDown partner,
                    // overwriting whatever mode it had.
                    if (controlIndex < controlCount)
                    {
                        SetInputMode(controlIndex + 1, InputMode.DigitalDown);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the inputModeN property through the indexer and casts it to InputMode. No range
        /// check is made here, so callers pass an index from 1 to GetControlCount().
        /// </summary>
        public override InputMode GetInputMode(int controlIndex)
        {
            return (InputMode)this[PropInputmode + controlIndex];
        }
        /// <summary>
        /// Writes the mode without touching any neighbour, so pairing is only maintained when
        /// changes go through IncrementMode.
        /// </summary>
        public void SetInputMode(int controlIndex, InputMode mode)
        {
            this[PropInputmode + controlIndex] = mode;
        }
        /// <summary>
        /// Returns null both for an out-of-range index and when the stored object is not a
        /// NodeProperty.
        /// </summary>
        public NodeProperty GetInputModeProperty(int controlIndex)
        {
            int controlCount = GetControlCount();
            if (controlIndex < 1 || controlIndex > controlCount)
            {
                return null;
            }

            object value = GetProperty(PropInputmode + controlIndex);
            return value as NodeProperty;
        }
        #endregion

        #region Level property - related events
        /// <summary>
        /// Runs when a remote link is attached to a level-capable control. Only links whose source
        /// property is named level are handled: the control takes the source's current value at
        /// once and then subscribes to its later changes.
        /// </summary>
        private void OnLevelRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
            {
                return;
            }

            CreatorProperty srcProp = args.RemoteProperty.SrcProperty;
            if (srcProp == null)
            {
                return;
            }

            if (srcProp.Name == "level")
            {
                CreatorProperty dstProp = args.OwnerObject as Creator.Properties.CreatorProperty;
                if (dstProp == null)
                {
                    return;
                }
                try
                {
                    // With the lock set, OnPropertyValueChanged does not write this copied value
                    // back to the source. The finally block clears the lock even if SetValue
                    // throws.
                    lockRemoteLevelPropertyValueChanged = true;
                    dstProp.SetValue(srcProp.GetValue());
                }
                finally
                {
                    lockRemoteLevelPropertyValueChanged = false;
                }

                // The subscription is added after the initial copy, so that copy is not also
                // handled by OnRemotePropertyLevelChanged.
                args.RemoteProperty.RemoteValueChanged += OnRemotePropertyLevelChanged;
            }
        }
        /// <summary>
        /// Undoes OnLevelRemotePropertyAdded. When a level source is unlinked, the control is reset
        /// to 0.0 under the same lock and the change subscription is removed.
        /// </summary>
        private void OnLevelRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
            {
                return;
            }

            CreatorProperty srcProp = args.RemoteProperty.SrcProperty;
            if (srcProp == null)
            {
                return;
            }

            if (srcProp.Name == "level")
            {
                CreatorProperty dstProp = args.OwnerObject as Creator.Properties.CreatorProperty;
                if (dstProp == null)
                {
                    return;
                }
                try
                {
                    lockRemoteLevelPropertyValueChanged = true;
                    dstProp.SetValue(0.0);
                }
                finally
                {
                    lockRemoteLevelPropertyValueChanged = false;
                }
                args.RemoteProperty.RemoteValueChanged -= OnRemotePropertyLevelChanged;
            }
        }
        //For Group
        private void OnLevelRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
        {
            if (args == null || args.RemotePanelObject == null)
            {
                return;
            }

            // Group links are handled like level links. Any other kind of panel object source is
            // ignored, so it is neither copied in nor followed.
            PanelObject srcPanelObj = args.RemotePanelObject.SrcPanelObject;

            if (srcPanelObj is Group)
            {
                CreatorProperty dstProp = args.OwnerObject as Creator.Properties.CreatorProperty;
                if (dstProp == null)
                {
                    return;
                }
                try
                {
                    Group group = srcPanelObj as Group;
                    lockRemoteLevelPropertyValueChanged = true;
                    // Reads the group's level through its indexer and copies it into the control
                    // under the lock.
                    dstProp.SetValue(group["level"]);
                }
                finally
                {
                    lockRemoteLevelPropertyValueChanged = false;
                }
                // Later changes to any group property arrive in OnRemotePanelObjPropChanged, which
                // filters for level.
                args.RemotePanelObject.RemoteValueChanged += OnRemotePanelObjPropChanged;
                
            }
        }
        private void OnLevelRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
        {
            // Undoes OnLevelRemotePanelObjectAdded: the control is reset to 0.0 under the lock and
            // the group subscription is removed.
            if (args == null || args.RemotePanelObject == null)
            {
                return;
            }

            PanelObject srcPanelObj = args.RemotePanelObject.SrcPanelObject;

            if (srcPanelObj is Group)
            {
                CreatorProperty dstProp = args.OwnerObject as Creator.Properties.CreatorProperty;
                if (dstProp == null)
                {
                    return;
                }
                try
                {
                    lockRemoteLevelPropertyValueChanged = true;
                    dstProp.SetValue(0.0);
                }
                finally
                {
                    lockRemoteLevelPropertyValueChanged = false;
                }
                args.RemotePanelObject.RemoteValueChanged -= OnRemotePanelObjPropChanged;
            }
        }

        //For Node
        private void OnRemotePropertyLevelChanged(object sender, RemotePropertyEventArgs args)
        {
            // Runs on each change of a linked remote property. Only a source named level is copied
            // to the control.
            if (args == null || args.RemoteProperty == null)
            {
                return;
            }

            if (args.RemoteProperty.SrcProperty.Name == "level")
            {
                CreatorProperty dstProp = args.OwnerObject as Creator.Properties.CreatorProperty;
                if (dstProp == null)
                {
                    return;
                }

                // The value and its limits are unboxed as double, so the source and its
                // LimitProperty must hold doubles. The value is then clamped into the range from
                // Min to Max.
                double srcLevel = (double)args.RemoteProperty.SrcProperty.GetValue();
                double srcMin = (double)args.RemoteProperty.LimitProperty.Min;
                double srcMax = (double)args.RemoteProperty.LimitProperty.Max;

                if (srcLevel < srcMin)  srcLevel = srcMin;
                if (srcLevel > srcMax)  srcLevel = srcMax;


                // At or below the minimum, -60.5 is written through the four-flag SetValue
                // overload instead of the clamped value. Example: with Min -60 a level of -70
                // clamps to -60 and the control receives -60.5, while a level of -10 is passed on
                // as -10.
                if (srcLevel <= srcMin)
                {
                    dstProp.SetValue(-60.5, true, true, true, false);

                }
                else
                {
                    dstProp.SetValue(srcLevel);
                }
            }
        }
        //For Group
        private void OnRemotePanelObjPropChanged(object sender, RemotePanelObjPropEventArgs args)
        {
            // The group counterpart of OnRemotePropertyLevelChanged. It acts only when the changed
            // group property is level, and applies the same clamp and the same -60.5 value at the
            // minimum.
            if (args == null || args.RemotePanelObject == null)
            {
                return;
            }

            if (args.PropertyEventArgs.Property.Name == "level")
            {
                CreatorProperty dstProp = args.OwnerObject as Creator.Properties.CreatorProperty;
                if (dstProp == null)
                {
                    return;
                }

                double srcLevel = (double)args.PropertyEventArgs.Property.GetValue();
                double srcMin = (double)args.PropertyEventArgs.Property.LimitProperty.Min;
                double srcMax = (double)args.PropertyEventArgs.Property.LimitProperty.Max;

                if (srcLevel < srcMin)  srcLevel = srcMin;
                if (srcLevel > srcMax)  srcLevel = srcMax;


                if (srcLevel <= srcMin)
                {
                    dstProp.SetValue(-60.5, true, true, true, false);
                }
                else
                {
                    dstProp.SetValue(srcLevel);
                }
            }
        }


        /// <summary>
        /// OnPropertyValueChanged of digital
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // Base handling runs first. For level-capable controls, unless the lock is set, the
            // new value is written to each linked remote property named level and to the level of
            // each linked Group; together with the handlers above this makes the link two-way.
            base.OnPropertyValueChanged(sender, args);

            if (args == null || args.Property == null)
            {
                return;
            }

            if (Regex.IsMatch(args.Property.Name, "^digitalUpDown[0-9]+$") ||
                Regex.IsMatch(args.Property.Name, "^digitalUpDown[0-9]+$"))
            {
                if (!lockRemoteLevelPropertyValueChanged)
                {
                    // Remote properties are matched on their own Name here, whereas the link
                    // handlers check their source's name.
                    RemoteProperty[] remProps = args.Property.GetRemoteProperties();
                    foreach(var remProp in remProps)
                    {
                        if (remProp.Name == "level")
                        {
                            remProp.SrcProperty.SetValue(args.Property.GetValue());
                        }
                    }
                    RemotePanelObject[] remGrps =  args.Property.GetRemotePanelObjects();
                    foreach(var remGrp in remGrps)
                    {
                        if(remGrp.SrcPanelObject is Group)
                        {
                            remGrp.SrcPanelObject["level"] = args.Property.GetValue();
                        }
                    }
                }
            }
            else if (Regex.IsMatch(args.Property.Name, "^analog[0-9]+$"))
            {
                // analogN controls push their value out to linked levels and groups the same way.
                if(!lockRemoteLevelPropertyValueChanged)
                {
                    RemoteProperty[] remProps = args.Property.GetRemoteProperties();
                    foreach (var remProp in remProps)
                    {
                        if (remProp.Name == "level")
                        {
                            remProp.SrcProperty.SetValue(args.Property.GetValue());
                        }
                    }
                    RemotePanelObject[] remGrps = args.Property.GetRemotePanelObjects();
                    foreach (var remGrp in remGrps)
                    {
                        if (remGrp.SrcPanelObject is Group)
                        {
                            remGrp.SrcPanelObject["level"] = args.Property.GetValue();
                        }
                    }
                }
            }
            else if(Regex.IsMatch(args.Property.Name, "^analogNegative[0-9]+$"))
            {
                // analogNegativeN controls push their value out to linked levels and groups the
                // same way.
                if (!lockRemoteLevelPropertyValueChanged)
                {
                    RemoteProperty[] remProps = args.Property.GetRemoteProperties();
                    foreach (var remProp in remProps)
                    {
                        if (remProp.Name == "level")
                        {
                            remProp.SrcProperty.SetValue(args.Property.GetValue());
                        }
                    }
                    RemotePanelObject[] remGrps = args.Property.GetRemotePanelObjects();
                    foreach (var remGrp in remGrps)
                    {
                        if (remGrp.SrcPanelObject is Group)
                        {
                            remGrp.SrcPanelObject["level"] = args.Property.GetValue();
                        }
                    }
                }
            }
        }
        #endregion

        #region Tree node related methods

        /// <summary>
        /// Create tree node
        /// </summary>
        public override CreatorTreeNode CreateTreeNode()
        {
            // Builds one child per control, numbered from 1. Each child is created for the
            // control's current mode, and any control whose factory returns null is left out.
            NodeTreeNode rootNode = new NodeTreeNode(this);

            int controlCount = GetControlCount();
            for (int i = 0; i < controlCount; i++)
            {
                int controlIndex = i + 1;
                if (controlIndex <= controlCount)
                {
                    InputMode mode = GetInputMode(controlIndex);
                    CreatorTreeNode treeNode = TriggerControlPropertyTreeNode.CreateInstance(this, controlIndex, mode);
                    if (treeNode != null)
                    {
                        rootNode.Nodes.Add(treeNode);
                    }
                }
            }

            return rootNode;
        }

        #endregion

        #region NetList Serialization

        /// <summary>
        /// NetList node name
        /// </summary>
        public override string GetNetListNodeName()
        {
            // Node name written into the NetList; GetNetListTitle supplies the shorter title.
            return "GPI";
        }
        /// <summary>
        /// NetList property title
        /// </summary>
        protected override String GetNetListTitle()
        {
            return "GP";
        }

        /// <summary>
        /// Decides whether a property belongs to the mode its control is in now, so serialization
        /// skips properties of other modes. The control number is read from the final character
        /// only, e.g. analog3 gives 3. The prefix checks exclude longer names: in Analog mode
        /// analogNegative3 is rejected although it starts with analog, while in Digital mode
        /// digitalON3 and digitalOFF3 are accepted. A non-digit or a number outside 1 to the
        /// control count logs a debug caution and returns false.
        /// </summary>
        private bool MatchCurrentInputMode(string propName)
        {
            int ctrlNum = 0;
            if (int.TryParse(propName.Substring(propName.Length - 1), out ctrlNum) &&
               1 <= ctrlNum && ctrlNum <= GetControlCount())
            {
                switch (GetInputMode(ctrlNum))
                {
                    case InputMode.DigitalDown:
                    case InputMode.DigitalUp: return propName.StartsWith(PropDigitalUpdown);
                    case InputMode.AnalogNegative: return propName.StartsWith(PropAnalogNegative);
                    case InputMode.Analog: return (!propName.StartsWith(PropAnalogNegative) && propName.StartsWith(PropAnalog));
                    case InputMode.Digital: return (!propName.StartsWith(PropDigitalUpdown) && propName.StartsWith(PropDigital));
                }
            }
            ApplicationLog.Debug("GPI", "CAUTION: Invalid property name specified!!");
            return false;
        }

        /// <summary>
        /// Serialize NetList - Trigger Action LinkTable
        /// </summary>
        public override void SerializeNetListTriggerActionLink(NetworkNode ownerDSP, int linkNumber, Properties.CreatorProperty property, IEnumerable<ICreatorObject> srcOwnerObjects, ParameterSet parameterSet, bool noMT,
            RoutableLogicNode.AddStringItemDelegate action, RoutableLogicNode.AddStringItemDelegate linktable, RoutableLogicNode.AddStringItemDelegate trigger, ref int triggerCount, ref int triggerNumber)
        {
            // Emits, for one control property, a TRIGGER entry, one ACTION per qualifying linked
            // target and a LINKTABLE entry naming those actions, all through the three delegates.
            // A property not matching the control's current mode emits nothing.
            if (!MatchCurrentInputMode(property.Name))
            {
                return;
            }

            // dstLinkType is taken from the first link of a digitalN property and decides,
            // together with the property name, whether the loop runs a second pass. supportToggle
            // is false on the first pass and true on the second.
            Creator.General.LinkType dstLinkType = Creator.General.LinkType.UNKNOWN;
            bool supportToggle = false;
            //Setting of Trigger node
            while(true)
            {
                //Evaluate trigger parameter
                String triggerParameter     = "";
                String triggerVal           = "";
                // Each trigger parameter is NetlistID, the node's SlotIndex plus one, the control
                // number and a letter: O for digitalON, F for digitalOFF, R for analogNegative, A
                // for analog. Example: digitalON3 on a node with SlotIndex 0 gives
                // NetlistID,1,3,O.
                if (Regex.IsMatch(property.Name, "^digitalON[0-9]+$"))
                {
                    var slotIndex     = int.Parse(property.Name.Replace(PropDigitalOn, ""));
                    triggerParameter += NetworkNode.NetlistID + "," + (SlotIndex + 1) + "," + slotIndex + ",O";

                }
                else if (Regex.IsMatch(property.Name, "^digitalOFF[0-9]+$"))
                {
                    var slotIndex     = int.Parse(property.Name.Replace("digitalOFF", ""));
                    triggerParameter += NetworkNode.NetlistID + "," + (SlotIndex + 1) + "," + slotIndex + ",F";
                }
                else if (Regex.IsMatch(property.Name, "^digital[0-9]+$"))
                {
                    // For plain digital controls the link type comes from the first remote
                    // property, or failing that the first remote panel object. With no link at all
                    // nothing is emitted.
                    if (dstLinkType == Creator.General.LinkType.UNKNOWN)
                    {
                        RemoteProperty[] remProps = property.GetRemoteProperties();
                        if (remProps.Length > 0)
                        {
                            dstLinkType = remProps[0].LinkType;
                        }
                    }
                    if (dstLinkType == Creator.General.LinkType.UNKNOWN)
                    {
                        RemotePanelObject[] remGrps = property.GetRemotePanelObjects();
                        if (remGrps.Length > 0)
                        {
                            dstLinkType = remGrps[0].LinkType;
                        }
                    }
                    if (dstLinkType == Creator.General.LinkType.UNKNOWN)
                    {
                        return;
                    }
                    // On the second pass a toggle link returns without emitting, so a toggle
                    // yields a single trigger.
                    if (supportToggle && dstLinkType == Creator.General.LinkType.DISCRETE_TOGGLE)
                    {
                        return;
                    }
                    var slotIndex = int.Parse(property.Name.Replace("digital", ""));
                    // The first pass uses O and the second F, giving discrete links one trigger
                    // per state.
                    if(!supportToggle)
                    {
                        triggerParameter += NetworkNode.NetlistID + "," + (SlotIndex + 1) + "," + slotIndex + ",O";
                    }
                    else
                    {
                        triggerParameter += NetworkNode.NetlistID + "," + (SlotIndex + 1) + "," + slotIndex + ",F";
                    }
                }
                else if (Regex.IsMatch(property.Name, "^digitalUpDown[0-9]+$"))
                {
                    var slotIndex     = int.Parse(property.Name.Replace(PropDigitalUpdown, ""));
                    // Up/down controls use control number N on the first pass and N + 1 on the
                    // second, both with O.
                    triggerParameter += NetworkNode.NetlistID + "," + (SlotIndex + 1) + ",";

                    if (!supportToggle)
                    {
                        triggerParameter += slotIndex.ToString();
                    }
                    else
                    {
                        triggerParameter += (slotIndex + 1).ToString();
                    }

                    triggerParameter += ",O";

                    var limitMax       = (double)property.LimitProperty.Max;
                    var limitMin       = (double)property.LimitProperty.Min;
                    var limitStep      = (double)property.LimitProperty.Step;
                    // Level-type triggers append their limits as :{max,min,step}, each with one
                    // decimal place in invariant culture. Example: Max 10, Min -60, Step 0.5 gives
                    // :{10.0,-60.0,0.5}.
                    triggerVal        += ":{" + limitMax.ToString("0.0", CultureInfo.InvariantCulture) + "," + limitMin.ToString("0.0", CultureInfo.InvariantCulture) + "," + limitStep.ToString("0.0", CultureInfo.InvariantCulture) + "}";

                }
                else if (Regex.IsMatch(property.Name, "^analogNegative[0-9]+$"))
                {
                    var slotIndex     = int.Parse(property.Name.Replace(PropAnalogNegative, ""));
                    triggerParameter += NetworkNode.NetlistID + "," + (SlotIndex + 1) + "," + slotIndex + ",R";

                    var limitMax       = (double)property.LimitProperty.Max;
                    var limitMin       = (double)property.LimitProperty.Min;
                    var limitStep      = (double)property.LimitProperty.Step;
                    triggerVal        += ":{" + limitMax.ToString("0.0", CultureInfo.InvariantCulture) + "," + limitMin.ToString("0.0", CultureInfo.InvariantCulture) + "," + limitStep.ToString("0.0", CultureInfo.InvariantCulture) + "}";
                }
                else if (Regex.IsMatch(property.Name, "^analog[0-9]+$"))
                {
                    var slotIndex     = int.Parse(property.Name.Replace(PropAnalog, ""));
                    triggerParameter += NetworkNode.NetlistID + "," + (SlotIndex + 1) + "," + slotIndex + ",A";

                    var limitMax       = (double)property.LimitProperty.Max;
                    var limitMin       = (double)property.LimitProperty.Min;
                    var limitStep      = (double)property.LimitProperty.Step;
                    triggerVal        += ":{" + limitMax.ToString("0.0", CultureInfo.InvariantCulture) + "," + limitMin.ToString("0.0", CultureInfo.InvariantCulture) + "," + limitStep.ToString("0.0", CultureInfo.InvariantCulture) + "}";
                }
                else
                {
                    return;
                }

                // TRIGGER is emitted lazily, at most once per pass, just before the first
                // qualifying target.
                bool triggerCalled    = false;

                //Output NetList of Trigger
                triggerNumber++;
                // The trigger ID is the node's NetList ID, an underscore, the link number padded
                // to four digits and the trigger number padded to two. Example: link 12 and
                // trigger 3 give ID_001203. triggerNumber is passed by ref, so numbering carries
                // across both passes and across calls.
                String trigId         = GetNetListID() + "_" + linkNumber.ToString("0000") + triggerNumber.ToString("00");
                String trigVal        = MakeTriggerVal(noMT, triggerParameter, triggerVal);

                String linkName       = trigId;
                String linkValue      = "";

                int actionCount       = 0;
                //Output NetList of Action and LinkTable
                foreach (Creator.General.ICreatorObject srcOwnerObj in srcOwnerObjects)
                {
                    // For node targets, each remote property linked from that owner is considered
                    // if either the target's DSP or this node's DSP is ownerDSP.
                    if (srcOwnerObj is AbstractNode)
                    {
                        AbstractNode srcNodeOwner = (AbstractNode) srcOwnerObj;
                        RemoteProperty[] remoteProperties = property.GetRemoteProperties(srcNodeOwner);

                        if (remoteProperties.Length > 0)
                        {
                            foreach (var remoteProperty in remoteProperties)
                            {
                                if (remoteProperty.SrcProperty.OwnerNode.OwnerDSP == ownerDSP || OwnerDSP == ownerDSP)
                                {
                                    if (!triggerCalled)
                                    {
                                        trigger.Invoke(trigId, trigVal);
                                        triggerCalled = true;
                                    }

                                    // Actions are written only for targets on ownerDSP itself or
                                    // on Duplo nodes. When only this node is on ownerDSP, the
                                    // trigger is still emitted but no action follows.
                                    if(remoteProperty.SrcProperty.OwnerNode.OwnerDSP == ownerDSP || remoteProperty.SrcProperty.OwnerNode is Duplo)
                                    {
                                        String opNetList    = "";

                                        // The operand depends on the link type. DISCRETE_HI sends
                                        // supportToggle and DISCRETE_LO its inverse, so the two
                                        // passes write opposite boolean states. DISCRETE_TOGGLE
                                        // sends T, and snapshot level links send the stored value
                                        // followed by (A).
                                        if (remoteProperty.LinkType == Creator.General.LinkType.DISCRETE_HI && remoteProperty.PropertyType == typeof(bool))
                                        {
                                            opNetList        += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, supportToggle);
                                        }
                                        else if (remoteProperty.LinkType == Creator.General.LinkType.DISCRETE_LO && remoteProperty.PropertyType == typeof(bool))
                                        {
                                            opNetList        += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, !supportToggle);
                                        }
                                        else if (remoteProperty.LinkType == Creator.General.LinkType.DISCRETE_TOGGLE && remoteProperty.PropertyType == typeof(bool))
                                        {
                                            opNetList        += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, "T");
                                        }
                                        else if (Global.IsSnapshot(remoteProperty.LinkType) && remoteProperty.Name == "level")
                                        {
                                            opNetList        += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, remoteProperty.GetValue());
                                            opNetList        += "(A)";
                                        }
                                        else if (Regex.IsMatch(property.Name, "^digitalUpDown[0-9]+$") && remoteProperty.Name == "level")
                                        {
                                            opNetList        += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, null);
                                            if (!supportToggle)
                                            {
                                                opNetList    += "=" + ((Double)property.LimitProperty.Step).ToString("0.0", CultureInfo.InvariantCulture);
                                            }
                                            else
                                            {
                                                opNetList    += "=" + ((Double) property.LimitProperty.Step * -1).ToString("0.0", CultureInfo.InvariantCulture);
                                            }
                                            opNetList        += "(D)";
                                        }
                                        else if (Regex.IsMatch(property.Name, "^analog"))
                                        {
                                            // Analog controls serialize the target without a
                                            // value.
                                            opNetList        += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, null);
                                        }
                                        else if (Regex.IsMatch(property.Name, "^analogNegative"))
                                        {
                                            opNetList        += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, null);
                                        }
                                        else
                                        {
                                            //It becomes OUTPUT command.
                                            if (remoteProperty.SrcProperty.OwnerNode is Serialout)
                                            {
                                                if (Regex.IsMatch(remoteProperty.SrcProperty.Name, "^output[0-9]+$") ||
                                                    Regex.IsMatch(remoteProperty.SrcProperty.Name, "^outputOff[0-9]+$"))
                                                {
                                                    opNetList    += remoteProperty.SrcProperty.OwnerNode.SerializePropertyValueToNetList(remoteProperty, remoteProperty.GetValue());
                                                }
                                                else
                                                {
                                                    opNetList    += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, remoteProperty.GetValue());
                                                }
                                            }
                                            else
                                            {
                                                opNetList    += remoteProperty.SrcProperty.OwnerNode.SerializeNetList(remoteProperty, remoteProperty.GetValue());
                                            }

                                        }

                                        // An empty operand produces no action. Action names are
                                        // the trigger ID plus a running count, e.g. ID_001203_1,
                                        // and each name is appended to the comma-separated link
                                        // value.
                                        if (opNetList.Length > 0)
                                        {
                                            actionCount++;
                                            String actionName     = trigId + "_" + actionCount;
                                            String actionVal      = "";

                                            // Duplo and Technic operands are emitted as they are;
                                            // other nodes wrap the operand in braces after their
                                            // parameter node name.
                                            if (remoteProperty.SrcProperty.OwnerNode is Duplo || remoteProperty.SrcProperty.OwnerNode is Technic)
                                            {
                                                actionVal = opNetList;
                                            }
                                            else
                                            {
                                                actionVal = remoteProperty.SrcProperty.OwnerNode.GetNetListParamNodeName() + "{" + opNetList + "}";  
                                            }

                                            action.Invoke(actionName, actionVal);

                                            if (linkValue.Length > 0)
                                            {
                                                linkValue += ",";
                                            }
                                            linkValue += actionName;
                                        }

                                    }
                                }
                            }
                        }
                    }
                    else if (srcOwnerObj is PanelObject)
                    {
                        // Panel object targets, such as parameter sets and groups, are handled
                        // next.
                        RemotePanelObject[] remotePanelObjects = property.GetRemotePanelObjects(srcOwnerObj as PanelObject);
                        if (remotePanelObjects.Length > 0)
                        {
                            foreach (var remtePanelObj in remotePanelObjects)
                            {
                                //PSET/GRP is only OWNERDSP.
                                if (parameterSet == null)
                                {
                                    // When no parameterSet is given, a parameter set or group not
                                    // listed on ownerDSP is skipped.
                                    PanelObject tmp = remtePanelObj.SrcPanelObject;
                                    if (tmp is ParameterSet)
                                    {
                                        if (!ownerDSP.PSetList.Contains(tmp))
                                        {
                                            continue;
                                        }
                                    }
                                    else if (tmp is Group)
                                    {
                                        if (!ownerDSP.GroupList.Contains(tmp))
                                        {
                                            continue;
                                        }
                                    }
                                }

                                String actionVal = "";

                                if (remtePanelObj.SrcPanelObject is Group)
                                {
                                    Group grp = remtePanelObj.SrcPanelObject as Group;

                                    // Discrete group links act on the group's mute property,
                                    // following the same HI, LO and toggle rule as node links.
                                    if (Global.IsDiscrete(remtePanelObj.LinkType))
                                    {
                                        actionVal    += "GROUP{";
                                        switch (remtePanelObj.LinkType)
                                        {
                                            case Creator.General.LinkType.DISCRETE_HI:
                                                actionVal    += grp.SerializeNetList(grp.GetProperty("mute"), supportToggle);
                                                break;
                                            case Creator.General.LinkType.DISCRETE_LO:
                                                actionVal    += grp.SerializeNetList(grp.GetProperty("mute"), !supportToggle);
                                                break;
                                            case Creator.General.LinkType.DISCRETE_TOGGLE:
                                                actionVal    += grp.SerializeNetList(grp.GetProperty("mute"), "T");
                                                break;
                                        }
                                        actionVal    += "}";
                                    }
                                    else
                                    {
                                        //Group fader group
                                        if (grp.GroupingType == Creator.PanelObjects.Groups.Group.GroupType.Both ||
                                           grp.GroupingType == Creator.PanelObjects.Groups.Group.GroupType.Fader)
                                        {
                                            // Non-discrete group links emit only when GroupingType
                                            // is Both or Fader. Otherwise actionVal stays empty
                                            // and no action is written for that group.
                                            actionVal += "GROUP{";
                                            actionVal += grp.SerializeNetList(grp.GetProperty("level"), null);
                                            // As with node level links, up/down controls add +Step
                                            // or -Step marked (D), depending on the pass.
                                            if (Regex.IsMatch(property.Name, "^digitalUpDown[0-9]+$"))
                                            {
                                                if (!supportToggle)
                                                {
                                                    actionVal    += "=" + ((Double) property.LimitProperty.Step).ToString("0.0", CultureInfo.InvariantCulture);
                                                }
                                                else
                                                {
                                                    actionVal    += "=" + ((Double) property.LimitProperty.Step * -1).ToString("0.0", CultureInfo.InvariantCulture);
                                                }
                                                actionVal    += "(D)";
                                            }
                                            actionVal += "}";
                                        }
                                    }
                                }
                                else
                                {
                                    // Other panel objects serialize themselves.
                                    actionVal += remtePanelObj.SerializeNetList();
                                }

                                if (actionVal.Length > 0)
                                {
                                    // For panel object targets, the trigger is emitted only when
                                    // an action is actually written.
                                    if(!triggerCalled)
                                    {
                                        trigger.Invoke(trigId, trigVal);
                                        triggerCalled = true;
                                    }

                                    actionCount++;
                                    String actionName = trigId + "_" + actionCount;
                                    String actionValue= actionVal;

                                    action.Invoke(actionName, actionValue);
                                    if (linkValue.Length > 0)
                                    {
                                        linkValue += ",";
                                    }
                                    linkValue += actionName;
                                }
                            }
                        }
                    }
                }

                //If there is no Action, TRIGGER has not been called yet.
                if (noMT && !triggerCalled)
                {
                    // With noMT set, this pass always has a TRIGGER entry.
                    trigger.Invoke(trigId, trigVal);
                }

                //Output Link Table
                if (linkValue.Length > 0)
                {
                    // Example: actions ID_001203_1 and ID_001203_2 give {ID_001203_1,ID_001203_2},
                    // filed under the trigger ID.
                    linkValue = "{" + linkValue + "}";
                    linktable.Invoke(linkName, linkValue);
                }

                //If Discrete, loop is executed twice
                if (Global.IsDiscrete(dstLinkType) && !supportToggle)
                {
                    supportToggle = true;
                }
                else
                {
                    //If it is digitalUpDown, it is executed twice
                    if(Regex.IsMatch(property.Name, "^digitalUpDown[0-9]+$"))
                    {
                        if (!supportToggle)
                        {
                            supportToggle = true;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        #endregion

        #region OnOnlineStateChange

        /// <summary>
        /// Called when online state changes.
        /// </summary>
        public override void OnOnlineStateChange(bool online)
        {
            // After base handling, an open GpiForm is refreshed from the node. Going online also
            // resets every control's activity indicator to false, one entry per control.
            base.OnOnlineStateChange(online);

            if (NodeForm == null || NodeForm.IsDisposed)
            {
                return;
            }

            var gpiForm = NodeForm as GpiForm;
            if (gpiForm == null)
            {
                return;
            }

            gpiForm.UpdateFromNode();

            if (online)
            {
                bool[] states = Enumerable.Repeat(false, GetControlCount()).ToArray();
                gpiForm.SetActivityValues(states);
            }
        }

        #endregion

        #region ParamSetIsInProgramming

        /// <summary>
        /// Whether the parameter set is used by a digital on/off input.
        /// </summary>
        public bool ParamSetIsInProgramming(ParameterSet parameterSet)
        {
            // Properties are walked with a 1-based counter and read at i - 1. Only digitalON and
            // digitalOFF properties are considered, and the method returns true as soon as one is
            // linked from the given parameter set.
            for (int i = 1; i <= Properties.Count; i++)
            {
                var prop = Properties[i - 1];
                if (Regex.IsMatch(prop.Name, "^" + PropDigitalOn + "[0-9]+$") ||
                    Regex.IsMatch(prop.Name, "^" + PropDigitalOff + "[0-9]+$"))
                {
                    ICreatorObject[] srcOwnerObjects = prop.GetRemoteOwnerObjects();
                    if (srcOwnerObjects != null && srcOwnerObjects.Length > 0)
                    {
                        if (srcOwnerObjects.Any(srcOwnerObj => (srcOwnerObj is ParameterSet && Equals(srcOwnerObj, parameterSet))))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region Function for deleting group
        /// <summary>
        /// Unlike ParamSetIsInProgramming, every property is checked here, so a link from the group
        /// to any control counts.
        /// </summary>
        public bool GroupIsInProgramming(Group group)
        {
            for (int i = 1; i <= Properties.Count; i++)
            {
                ICreatorObject[] srcOwnerObjects = Properties[i - 1].GetRemoteOwnerObjects();
                if (srcOwnerObjects != null && srcOwnerObjects.Length > 0)
                {
                    if (srcOwnerObjects.Any(srcOwnerObj => (srcOwnerObj is Group && Equals(srcOwnerObj, group))))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
        #region Method to reflect the state of GPI
        /// <summary>
        /// states[i] goes to control i + 1 with the flag set to true. The loop is bounded by the
        /// array length, not by GetControlCount.
        /// </summary>
        public void SetGpiStates(bool[] states)
        {
            for (var i = 0; i < states.Length; i++)
            {
                SetTriggerPropState(i + 1, states[i], true);
            }
        }
        #endregion

        #region GetLedLocation

        /// <summary>
        /// Gets the led location.
        /// </summary>
        protected override PointF GetLedLocation()
        {
            // Places the LED LedMargin inside the body's left edge and LedMargin below the top
            // port label.
            return new PointF(Body.Left + LedMargin.Width, Body.Top + TopPortLabelHeight + LedMargin.Height);
        }

        #endregion

        // The names the file converters, the GPI control property and its tree entry use.
        public const string PROP_DIGITAL = PropDigital;
        /// <summary>
        /// Each alias holds the same string as its camel-cased constant, so the two spellings are
        /// interchangeable.
        /// </summary>
        public const string PROP_DIGITAL_ON = PropDigitalOn;
        public const string PROP_DIGITAL_OFF = PropDigitalOff;
        public const string PROP_DIGITAL_UPDOWN = PropDigitalUpdown;
        public const string PROP_ANALOG = PropAnalog;
        public const string PROP_ANALOG_NEGATIVE = PropAnalogNegative;
    }
}
