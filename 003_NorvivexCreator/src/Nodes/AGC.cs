/*
 * Models an AGC node whose settings are written to and read from a single net-list string shaped
 * like key=AGC{M}:{detector,threshold,gateThreshold,gateAttack,gateDecay,bypass,gateBypass}.
 * SerializeNetList writes the seven property values in a fixed order, and DeserializeNetList reads
 * them back by position in that same order, so both lists must be changed together. Detector types
 * are encoded as single letters through the private helper methods, with a separate enum for mono
 * and stereo nodes. For label lookups, AGC and AGCEnhanced nodes are treated as one group.
 */
using Norvivex.Creator.Converters;
using Norvivex.Creator.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norvivex.Creator.Nodes
{
    public class AGC : SPModuleNode
    {
        /// <summary>
        /// Property names looked up with FindProperty during net-list reading and writing.
        /// </summary>
        public const string PROP_BYPASS = "bypass";
        public const string PROP_DETECTOR_TYPE = "detectorType";
        public const string PROP_GATE_ATTACK = "gateAttack";
        public const string PROP_GATE_BYPASS = "gateBypass";
        public const string PROP_GATE_DECAY = "gateDecay";
        public const string PROP_GATE_THRESHOLD = "gateThreshold";
        public const string PROP_REDUCTION = "reductionMeter";
        public const string PROP_THRESHOLD = "threshold";
        /// <summary>
        /// One prefix is used for both the left and the right channel labels.
        /// </summary>
        public const string PROP_CHANNEL_LABEL_PREFIX = "label";

        /// <summary>
        /// A mono node has a single detector choice, which is written to the net list as "L".
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(AGCDetectorTypeMonoConverter))]
        public enum DetectorTypeMono
        {
            Input = 0,
        }

        /// <summary>
        /// Stereo detector choices, written to the net list as "L", "R" and "M".
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(AGCDetectorTypeStereoConverter))]
        public enum DetectorTypeStereo
        {
            Left = 0,
            Right = 1,
            Mix = 2,
        }

        #region Constructors

        public AGC()
        {
            // Both channel sides share the same label prefix.
            LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            AllowAddToTimer = false;
        }

        #endregion Constructors

        #region Methods

        protected override Forms.AbstractForm CreateNodeForm()
        {
            return new Norvivex.Creator.Nodes.SPModules.Views.AGCForm(this);
        }

        protected override List<AbstractNode> GetRelatedNodes_Labels(GraphDoc graphDoc)
        {
            return RelatedNodes_Labels(graphDoc);
        }

        /// <summary>
        /// Returns every AGC node first, then every AGCEnhanced node, as one list built from two
        /// graph queries.
        /// </summary>
        public List<AbstractNode> RelatedNodes_Labels(GraphDoc graphDoc)
        {
            return new IEnumerable<AbstractNode>[]
            {
                graphDoc.GetNodes(typeof(AGC)),
                graphDoc.GetNodes(typeof(AGCEnhanced))
            }.SelectMany(x => x).ToList();
        }

        #region NetList

        public override void DeserializeNetList(Properties.CreatorPropertyCollection properties, string propValuesNetList)
        {
            // A null net list leaves all properties unchanged.
            if (propValuesNetList == null)
            {
                return;
            }

            // Remove the node name in front of the first bracket
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

            // Split the type part from the parameter values part
            string[] splitValue = propValuesNetList.Split(':');

            // Remove the brackets
            for (int i = 0; i < splitValue.Length; ++i)
            {
                // Only one brace is removed from each end. For "AGC{S}:{L,-10,...}" the name is
                // removed first, giving "{S}:{L,-10,...}", then the split gives "{S}" and
                // "{L,-10,...}", which become "S" and "L,-10,...".
                if (splitValue[i].StartsWith("{"))
                    splitValue[i] = splitValue[i].Remove(0, 1);

                if (splitValue[i].EndsWith("}"))
                    splitValue[i] = splitValue[i].Remove(splitValue[i].Length - 1, 1);
            }

            // splitValue[0] holds the M/S type letter and is not read here. i1 steps through the
            // comma-separated values in the order SerializeNetList writes them.
            int i1 = 0;
            string[] propertyValuesString = splitValue[1].Split(',');

            // Whether the mono or the stereo letter parser is used depends on the detector
            // property's PropertyType.
            var detectorProperty = FindProperty(properties, PROP_DETECTOR_TYPE);
            detectorProperty.SetValue(DeserializePropertyValueFromNetList(detectorProperty, propertyValuesString[i1]));
            i1++;

            var thresholdProperty = FindProperty(properties, PROP_THRESHOLD);
            thresholdProperty.SetValue(DeserializePropertyValueFromNetList(thresholdProperty, propertyValuesString[i1]));
            i1++;

            var gateThresholdProperty = FindProperty(properties, PROP_GATE_THRESHOLD);
            gateThresholdProperty.SetValue(DeserializePropertyValueFromNetList(gateThresholdProperty, propertyValuesString[i1]));
            i1++;

            var gateAttackProperty = FindProperty(properties, PROP_GATE_ATTACK);
            gateAttackProperty.SetValue(DeserializePropertyValueFromNetList(gateAttackProperty, propertyValuesString[i1]));
            i1++;

            var gateDecayProperty = FindProperty(properties, PROP_GATE_DECAY);
            gateDecayProperty.SetValue(DeserializePropertyValueFromNetList(gateDecayProperty, propertyValuesString[i1]));
            i1++;

            var bypassProperty = FindProperty(properties, PROP_BYPASS);
            bypassProperty.SetValue(DeserializePropertyValueFromNetList(bypassProperty, propertyValuesString[i1]));
            i1++;

            var gateBypassProperty = FindProperty(properties, PROP_GATE_BYPASS);
            gateBypassProperty.SetValue(DeserializePropertyValueFromNetList(gateBypassProperty, propertyValuesString[i1]));
        }

        /// <summary>
        /// Chooses a parser from the property's declared type. For either detector enum, an unknown
        /// letter is logged and null is returned, so the caller's SetValue receives null. All other
        /// types are left to the base class.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(Properties.CreatorProperty property, string netListVal)
        {
            if (property == null || netListVal == null)
                return null;

            object value = null;
            if (property.PropertyType == typeof(DetectorTypeMono))
            {
                try
                {
                    value = DeserializeDetectorTypeMonoFromNetListString(netListVal);
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }
            }
            else if (property.PropertyType == typeof(DetectorTypeStereo))
            {
                try
                {
                    value = DeserializeDetectorTypeStereoFromNetListString(netListVal);
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }
            }
            else
            {
                value = base.DeserializePropertyValueFromNetList(property, netListVal);
            }

            return value;
        }

        public override string GetNetListNodeName()
        {
            // Written at the start of each net-list entry, and removed up to the first "{" when
            // the entry is read back.
            return "AGC";
        }

        /// <summary>
        /// For a stereo node this produces "key=AGC{S}:{L,-10,...}", where key comes from
        /// GetNetListKey. TypeNumber 0 adds {M} and 1 adds {S}. Any other value adds no type tag.
        /// </summary>
        public override string SerializeNetList(Properties.CreatorPropertyCollection properties)
        {
            string str = GetNetListKey();

            string strNetList = GetNetListNodeName();

            if (TypeNumber == 0)
                strNetList += "{M}";
            else if (TypeNumber == 1)
                strNetList += "{S}";

            strNetList += ":{";
            // The order of these seven values must match the positional reads in
            // DeserializeNetList.
            strNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_DETECTOR_TYPE)) + ",";
            strNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_THRESHOLD)) + ",";
            strNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_GATE_THRESHOLD)) + ",";
            strNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_GATE_ATTACK)) + ",";
            strNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_GATE_DECAY)) + ",";
            strNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS)) + ",";
            strNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_GATE_BYPASS));
            strNetList += "}";

            return str + "=" + strNetList;
        }

        /// <summary>
        /// Dispatches on the runtime type of val, not on the property's type. A null property
        /// yields an empty string.
        /// </summary>
        public override string SerializePropertyValueToNetList(Properties.CreatorProperty property, object val)
        {
            if (property == null)
                return "";

            string result;
            if (val is DetectorTypeMono)
            {
                result = DetectorTypeMonoToNetListString((DetectorTypeMono)val);
            }
            else if (val is DetectorTypeStereo)
            {
                result = DetectorTypeStereoToNetListString((DetectorTypeStereo)val);
            }
            else
            {
                result = base.SerializePropertyValueToNetList(property, val);
            }

            return result;
        }

        /// <summary>
        /// Only the exact, case-sensitive string "L" is accepted, which is the same letter used for
        /// stereo Left. Anything else throws, and DeserializePropertyValueFromNetList catches and
        /// logs that exception.
        /// </summary>
        private static DetectorTypeMono DeserializeDetectorTypeMonoFromNetListString(string netListVal)
        {
            if (netListVal == "L")
                return DetectorTypeMono.Input;
            else
                throw new Exception("Deserialize error: " + netListVal);
        }

        private static DetectorTypeStereo DeserializeDetectorTypeStereoFromNetListString(string netListVal)
        {
            // The match is exact and case-sensitive, so "l" or " L" falls through to the
            // exception.
            switch (netListVal)
            {
                case "L":
                    return DetectorTypeStereo.Left;

                case "R":
                    return DetectorTypeStereo.Right;

                case "M":
                    return DetectorTypeStereo.Mix;
            }

            throw new Exception("Deserialize error: " + netListVal);
        }

        /// <summary>
        /// Any value other than Input, such as an integer cast to the enum, falls through and
        /// yields an empty string.
        /// </summary>
        private static string DetectorTypeMonoToNetListString(DetectorTypeMono type)
        {
            switch (type)
            {
                case DetectorTypeMono.Input:
                    return "L";
            }

            return "";
        }

        /// <summary>
        /// Values outside Left, Right and Mix yield an empty string. Reading that empty string back
        /// would then fail in DeserializeDetectorTypeStereoFromNetListString.
        /// </summary>
        private static string DetectorTypeStereoToNetListString(DetectorTypeStereo type)
        {
            switch (type)
            {
                case DetectorTypeStereo.Left:
                    return "L";

                case DetectorTypeStereo.Right:
                    return "R";

                case DetectorTypeStereo.Mix:
                    return "M";
            }
            return "";
        }

        #endregion NetList

        #endregion Methods
    }
}
