using System;
using System.Collections.Generic;
using System.Linq;

using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Config;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Noise gate with a single instance; its settings are written as one fixed-order list, and its
    /// bottom ports show logic activity.
    /// </summary>
    public class Gate : TriggerPropExternalNode
    {
        #region Instance Members

        public const string PROP_DETECTOR_TYPE = "detectorType";

        public const string PROP_THRESHOLD = "threshold";

        public const string PROP_RANGE = "range";

        public const string PROP_HOLD = "hold";

        public const string PROP_ATTACK = "attack";

        public const string PROP_DECAY = "decay";

        public const string PROP_BYPASS = "bypass";

        public const string PROP_CHANNEL_LABEL_PREFIX = "outName";

        public const string PROP_LOGIC_OUT_ACTIVE = "logicOutActive";


        #endregion

        #region Constructors

        public Gate() {
            LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            // Gate activity is reported through the level colour and meter, so the node is kept
            // out of the timer.
            AllowAddToTimer = false;
            MeteringLabelString = "Gate Active";
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates the custom forms for the node
        /// </summary>
        /// <returns></returns>
        protected override AbstractForm CreateNodeForm()
        {
            return new GateForm(this);
        }

        /// <summary>
        /// Updates the Level Meter only when it is on the screen.
        /// </summary>
        protected override void UpdatedLevelColor()
        {
            if(NodeForm != null && !NodeForm.IsDisposed) {
                NodeForm.UpdateLevelMeter();
            }
        }

        /// <summary>
        /// Updates online status in GateForm.
        /// </summary>
        /// <param name="online"></param>
        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            if(NodeForm != null && !NodeForm.IsDisposed) {
                var gateForm = NodeForm as GateForm;
                if(gateForm != null) {
                    gateForm.UpdateInputModeControls();
                }
            }
        }


        protected override void UpdatedLevelValues()
        {
            if(ModuleLevelInfo != null && ModuleLevelInfo.LevelValues != null && ModuleLevelInfo.LevelValues.Length > 0) {
                // A nonzero first level value shows the gate as active in white, and zero shows
                // DodgerBlue. Missing or empty data also falls back to white.
                if(ModuleLevelInfo.LevelValues[0] != 0) {
                    LevelColor = System.Drawing.Color.White;
                } else {
                    LevelColor = System.Drawing.Color.DodgerBlue;
                }
            }  else {
                LevelColor = System.Drawing.Color.White;
            }

        }

        #endregion

        /// <summary>
        /// Sets the activity of the bottom port (gate active?)
        /// </summary>
        /// <param name="index"></param>
        /// <param name="active"></param>
        public void SetLogicPortActivity(int index, bool active)
        {
            // An index beyond the existing bottom ports is ignored; a negative index is not
            // guarded.
            if(BottomPorts.Count > index) {
                BottomPorts[index].IndicatorActive = active;
            }
        }

        /// <summary>
        /// Returns the name of the node for the netlist key value.
        /// </summary>
        public override string GetNetListNodeName()
        {
            return "GATE";
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            if(args == null || args.Property == null || args.NewValue == null) {
                return;
            }

            int index;
            // Property names look like "logicOutActive1"; the numeric suffix is 1-based and maps
            // to bottom port suffix−1. A suffix that does not parse, or one below 1, is ignored.
            if(args.Property.Name.StartsWith(PROP_LOGIC_OUT_ACTIVE) && Int32.TryParse(args.Property.Name.Replace(PROP_LOGIC_OUT_ACTIVE, ""), out index)) {
                if(index < 1) {
                    return;
                }

                // This reads the property's stored value rather than args.NewValue.
                bool active = (bool)args.Property.GetValue();
                
                SetLogicPortActivity(index - 1, active);
            }
        }


        #region Serialization Methods

        /// <summary>
        /// Serializes all this nodes properties to a netlist array of (number and) {prop1, prop2, ....}
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            String key = GetNetListKey();

            String netListObject = GetNetListNodeName();
            // Type 0 is tagged {M} and type 1 is tagged {S}; any other type gets no tag, yet the
            // ":" separator is still written.
            if (TypeNumber == 0) {
                netListObject += "{M}";
            } else if (TypeNumber == 1) {
                netListObject += "{S}";
            }
            netListObject += ":{";
            // The field order here must match the read order in DeserializeNetList: detector,
            // threshold, range, attack, hold, decay, bypass. Attack comes before hold.
            netListObject = netListObject + SerializePropertyValueToNetList(FindProperty(properties, PROP_DETECTOR_TYPE)) + ",";
            netListObject = netListObject + SerializePropertyValueToNetList(FindProperty(properties, PROP_THRESHOLD)) + ",";
            netListObject = netListObject + SerializePropertyValueToNetList(FindProperty(properties, PROP_RANGE)) + ",";
            netListObject = netListObject + SerializePropertyValueToNetList(FindProperty(properties, PROP_ATTACK)) + ",";
            netListObject = netListObject + SerializePropertyValueToNetList(FindProperty(properties, PROP_HOLD)) + ",";
            netListObject = netListObject + SerializePropertyValueToNetList(FindProperty(properties, PROP_DECAY)) + ",";
            netListObject += SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS));
            netListObject += "}";

            return key + "=" + netListObject;
        }

        /// <summary>
        ///  Extracts values from the property value array (e.g. {detectorType, threshold, ...}) for this object
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="propValuesNetList"></param>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            // Limit property value extraction search to this nodes property array (below)
            //  [NodeKey={NodeType{instances}:{level, mute}:{prop3...}:...}]
            if(propValuesNetList == null) {
                return;
            }

            // Removes all characters BEFORE (not including) the first '{'.
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            String[] propValues = propValuesNetList.Split(':');

            // takes out all of the {} that we don't need. Everything else is a value we want to keep => {2}:{-95,0,1}} => 2 : -95, 0, 1 
            for(int i = 0; i < propValues.Length; i++) {
                if(propValues[i].StartsWith("{")) {
                    propValues[i] = propValues[i].Remove(0, 1);
                }
                if(propValues[i].EndsWith("}")) {
                    propValues[i] = propValues[i].Remove(propValues[i].Length - 1, 1);
                }
            }


            /********************************************************************************************
             * A gate can only have one instance, so there is no need to change the number of ports.
             * Look at the base classes variable Node function to see is you missed an instance. 
             * Note, by default ports are set to have one instance but may be updated.
             ********************************************************************************************/

            int index = 0;
            // The values are taken from the second group, so text without a ":" throws, and fewer
            // than seven fields also throws.
            string[] behaviorArguments = propValues[1].Split(',');
            CreatorProperty currProperty = FindProperty(properties, PROP_DETECTOR_TYPE);
            currProperty.SetValue(DeserializePropertyValueFromNetList(currProperty, behaviorArguments[index]));
            index++;

            currProperty = FindProperty(properties, PROP_THRESHOLD);
            currProperty.SetValue(DeserializePropertyValueFromNetList(currProperty, behaviorArguments[index]));
            index++;

            currProperty = FindProperty(properties, PROP_RANGE);
            currProperty.SetValue(DeserializePropertyValueFromNetList(currProperty, behaviorArguments[index]));
            index++;

            currProperty = FindProperty(properties, PROP_ATTACK);
            currProperty.SetValue(DeserializePropertyValueFromNetList(currProperty, behaviorArguments[index]));
            index++;

            currProperty = FindProperty(properties, PROP_HOLD);
            currProperty.SetValue(DeserializePropertyValueFromNetList(currProperty, behaviorArguments[index]));
            index++;

            currProperty = FindProperty(properties, PROP_DECAY);
            currProperty.SetValue(DeserializePropertyValueFromNetList(currProperty, behaviorArguments[index]));
            index++;

            currProperty = FindProperty(properties, PROP_BYPASS);
            currProperty.SetValue(DeserializePropertyValueFromNetList(currProperty, behaviorArguments[index]));
            index++;

            //There is no need to grab the port labels here. They are grabbed after this function in the abstract node from the properties PropChannelLabel + {instance count}
        }


        #endregion
    }
}
