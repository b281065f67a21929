/*
 * A node that turns its own property changes into on/off indicators on its bottom logic ports and
 * stores its settings as a single netlist entry. OnPropertyValueChanged sends each numbered
 * logicOutActive property to the matching bottom port. It also copies the LogicOverride flag to
 * every trigger's override property and logic port. SerializeNetList and DeserializeNetList must
 * keep the same field order: detector type, threshold, range, attack, hold, decay, bypass, logic
 * override. A change of online state asks an open DuckerForm to refresh its input mode controls.
 */
using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
    public class Ducker : TriggerPropExternalNode
    {
        /// <summary>
        /// Property name keys for FindProperty and TryGetProperty; PROP_LOGIC_OUT_ACTIVE and
        /// PROP_LOGIC_OVERRIDE are matched as name prefixes in OnPropertyValueChanged.
        /// </summary>
        public const string PROP_DETECTOR_TYPE = "detectorType";
        public const string PROP_THRESHOLD = "threshold";
        public const string PROP_ATTACK = "attack";
        public const string PROP_BYPASS = "bypass";
        public const string PROP_REDUCTION = "reductionMeter";
        public const string PROP_HOLD = "hold";
        public const string PROP_DECAY = "decay";
        public const string PROP_RANGE = "range";
        public const string PROP_LOGIC_OVERRIDE = "LogicOverride";
        public const string PROP_CHANNEL_LABEL_PREFIX = "outName";
        public const string PROP_LOGIC_OUT_ACTIVE = "logicOutActive";

        #region Constructors

        public Ducker() : base()
        {
            // Left and right channel labels share the same prefix.
            LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            AllowAddToTimer = false;
            MeteringLabelString = "Ducker Active";
        }

        #endregion Constructors

        #region AbstractNode Overrides

        protected override AbstractForm CreateNodeForm()
        {
            return new SPModules.Views.DuckerForm(this);
        }

        /// <summary>
        /// Index is zero-based; an index at or beyond BottomPorts.Count is ignored without error.
        /// </summary>
        public void SetLogicPortActivity(int index, bool active)
        {
            if (BottomPorts.Count > index)
            {
                BottomPorts[index].IndicatorActive = active;
            }
        }

        protected override void OnPropertyValueChanged(Object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            // The guard comes after the base call, so the base handler still sees changes that
            // carry a null value.
            if (args == null || args.Property == null || args.NewValue == null)
            {
                return;
            }

            if (args.Property.Name.StartsWith(PROP_LOGIC_OUT_ACTIVE))
            {
                // The numeric suffix names a one-based port, e.g. "logicOutActive2" leaves "2" and
                // lights bottom port 1; a non-numeric suffix is ignored.
                if (Int32.TryParse(args.Property.Name.Replace(PROP_LOGIC_OUT_ACTIVE, ""), out int index))
                {
                    // Suffixes start at 1, so 0 or a negative value would map to no valid port.
                    if (index < 1)
                    {
                        return;
                    }

                    // The value is read back from the property rather than from args.NewValue, and
                    // the cast assumes the property holds a bool.
                    bool active = (bool)args.Property.GetValue();
                    SetLogicPortActivity(index - 1, active);
                }
            }
            else if (args.Property.Name.StartsWith(PROP_LOGIC_OVERRIDE))
            {
                bool overrideVal = (bool)args.Property.GetValue();

                // Trigger i is zero-based, but override property names are one-based: i = 0
                // updates PropTriggerOverride + "1".
                for (int i = 0; i < GetCurrentTriggerCount(); i++)
                {
                    SetBottomLogicPortActivity(i, overrideVal);
                    if (TryGetProperty(PropTriggerOverride + (i + 1), out CreatorProperty prop))
                    {
                        prop.SetValue(overrideVal);
                    }
                }
            }
        }

        public override string GetNetListNodeName()
        {
            return "DUCKER";
        }

        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string netList = GetNetListKey();
            string name = GetNetListNodeName();
            // TypeNumber 0 gives "{M}" and 1 gives "{S}"; any other value leaves the bare name,
            // e.g. "key=DUCKER{M}:{v1,...,v8}".
            if (TypeNumber == 0)
            {
                name += "{M}";
            }
            else if (TypeNumber == 1)
            {
                name += "{S}";
            }

            netList += ("=" + name + ":{");
            // Eight comma-separated values in a fixed order that DeserializeNetList reads back by
            // position.
            netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_DETECTOR_TYPE)) + ",";
            netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_THRESHOLD)) + ",";
            netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_RANGE)) + ",";
            netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATTACK)) + ",";
            netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_HOLD)) + ",";
            netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_DECAY)) + ",";
            netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS)) + ",";
            netList += SerializePropertyValueToNetList(FindProperty(properties, PROP_LOGIC_OVERRIDE));
            netList += ( "}");

            return netList;
        }

        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            if (NodeForm != null && !NodeForm.IsDisposed)
            {
                // The form is refreshed only while it is open and not disposed.
                if (NodeForm is SPModules.Views.DuckerForm frm)
                {
                    frm.UpdateInputModeControls();
                }
            }
        }

        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null) return;
            // Drops everything before the first brace, so "key=DUCKER{M}:{a,b}" becomes
            // "{M}:{a,b}", which the split on ':' turns into "{M}" and "{a,b}".
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            string[] arr = propValuesNetList.Split(':');
            //cut off brackets
            for (int i = 0; i < arr.Length; ++i)
            {
                if (arr[i].StartsWith("{"))
                {
                    arr[i] = arr[i].Remove(0, 1);
                }
                if (arr[i].EndsWith("}"))
                {
                    arr[i] = arr[i].Remove(arr[i].Length - 1, 1);
                }
            }
            int k = 0;
            // The value list is always the last colon-separated part, whether or not a type marker
            // comes before it.
            string[] strArray = arr[arr.Length - 1].Split(',');
            CreatorProperty prop = FindProperty(properties, PROP_DETECTOR_TYPE);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, strArray[k]));
            ++k;
            prop = FindProperty(properties, PROP_THRESHOLD);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, strArray[k]));
            ++k;
            prop = FindProperty(properties, PROP_RANGE);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, strArray[k]));
            ++k;
            prop = FindProperty(properties, PROP_ATTACK);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, strArray[k]));
            ++k;
            prop = FindProperty(properties, PROP_HOLD);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, strArray[k]));
            ++k;
            prop = FindProperty(properties, PROP_DECAY);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, strArray[k]));
            ++k;
            prop = FindProperty(properties, PROP_BYPASS);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, strArray[k]));
            // If only seven values are present, k stays at 6 and LogicOverride is set from the
            // bypass value.
            if (k + 1 < strArray.Length)
            {
                ++k;
            }
            prop = FindProperty(properties, PROP_LOGIC_OVERRIDE);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, strArray[k]));
        }

        #endregion AbstractNode Overrides

    }
}
