/*
 * Speaker EQ node whose "type" property picks an entry from the project's speakers configuration;
 * each lookup uses that type index together with the node's TypeNumber. A change to the type is
 * checked before it applies and is cancelled when no entry matches. Once it applies, the top
 * status text shows the entry's EQ name. Netlist output writes the node name with a
 * TypeNumber-specific digit and the serialized type, and reports the entry in use to the owning
 * DSP. Deserialization reads the type back from that same brace group. A static helper renders an
 * entry's IIR list as hex.
 */
using System;

using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.DSPModuleClasses;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Represents the speaker eq node.
    /// </summary>
    public class SpeakerEQ : SPModuleNode
    {
        /// <summary>
        /// The prefix constants are assigned to LeftPropNamePrefix and RightPropNamePrefix in
        /// InitializeSubNode according to TypeNumber.
        /// </summary>
        public const string PROP_TYPE = "type";
        public const string PROP_OUTPUT_CHANNEL_LABEL_PREFIX = "outName";
        public const string PROP_INPUT_LABEL_PREFIX = "inName";
        public const string PROP_CHANNEL_LABEL_PREFIX = "label";

        public SpeakerEQ()
            : base()
        {
            AllowAddToTimer = false;
        }

        protected override bool IsBypassed
        {
            // Bypass state comes from the "bypassAll" property, and the cast requires that
            // property to hold a bool.
            get { return (bool)GetProperty("bypassAll").GetValue(); }
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new SpeakerEQForm(this);
        }

        protected override void InitializeSubNode()
        {
            if (TopStatus != null)
            {
                TopStatus.Bold = true;
            }
            UpdateTopStatus();
            // TypeI uses the same label prefix on both sides, while every other TypeNumber labels
            // inputs with inName and outputs with outName.
            if (TypeNumber == (int)SpEqTypeIndex.TypeI)
            {
                LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
                RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            }
            else
            {
                RightPropNamePrefix = PROP_OUTPUT_CHANNEL_LABEL_PREFIX;
                LeftPropNamePrefix = PROP_INPUT_LABEL_PREFIX;
            }
        }

        void UpdateTopStatus()
        {
            // The method returns without change when there is no type property or no matching
            // entry, so the previous status text stays.
            CreatorProperty propType = GetProperty(PROP_TYPE);
            if (propType == null)
            {
                return;
            }
            
            int typeIndex = (int)propType.GetValue();
            SpeakerInfo info = IDEForm.Instance.ProjectConfiguration.SpeakersInfo.GetSpeakerInfo(typeIndex, TypeNumber);
            if (info == null)
            {
                return;
            }
            if (TopStatus != null)
            {
                TopStatus.Text = info.EQName;
            }
        }

        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            base.OnBeforePropertyValueChange(sender, args);
            if (args == null || args.Property == null)
            {
                return;
            }

            // A new value that is not an int leaves typeIndex at -1, and that index is looked up
            // as is. The change is cancelled whenever the lookup finds no entry for this
            // TypeNumber.
            if (args.Property.Name == PROP_TYPE && args.NewValue != null)
            {
                int typeIndex = -1;
                if (args.NewValue is int)
                {
                    typeIndex = (int)args.NewValue;
                }

                SpeakerInfo info = IDEForm.Instance.ProjectConfiguration.SpeakersInfo.GetSpeakerInfo(typeIndex, TypeNumber);
                if (info == null)
                {
                    args.Cancel = true;
                    return;
                }
            }
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if (args.Property != null)
            {
                // This runs after the value has been applied, so UpdateTopStatus reads the new
                // type.
                if (args.Property.Name == PROP_TYPE)
                {
                    UpdateTopStatus();
                }
            }
        }

        public override string GetNetListNodeName()
        {
            return "SPEAKEREQ";
        }

        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            string propStr = base.SerializePropertyValueToNetList(property, val);
            // Serializing the type property also registers the selected speaker entry with the
            // owning DSP. Here val is cast to int, so it must hold an int.
            if (OwnerDSP != null && property.Name == PROP_TYPE)
            {
                OwnerDSP ?.AddUsedSpeakerInfo(IDEForm.Instance.ProjectConfiguration.SpeakersInfo.GetSpeakerInfo((int)val, TypeNumber));
            }
            return propStr;
        }

        /// <summary>
        /// This overload resolves the configured entry, and the private overload does the encoding.
        /// </summary>
        public static string SerializeNetListForIIR(int spIndex, int typeNumber)
        {
            return SerializeNetListForIIR(IDEForm.Instance.ProjectConfiguration.SpeakersInfo.GetSpeakerInfo(spIndex, typeNumber));
        }

        private static string SerializeNetListForIIR(Config.SpeakerInfo info)
        {
            string propStr = "";

            if (info != null)
            {
                // Each IIR value is split into bytes, which are reversed on little-endian machines
                // so the most significant byte comes first. Each byte is written as two uppercase
                // hex digits, and the values are comma-separated. A null entry yields an empty
                // string.
                for (int i = 0; i < info.IIRList.Length; i++)
                {
                    if (i > 0)
                    {
                        propStr += ","; //do not add a comma before the zero element
                    }
                    byte[] bytes = BitConverter.GetBytes(info.IIRList[i]);
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(bytes);
                    foreach (byte t in bytes)
                    {
                        propStr += t.ToString("X2");
                    }
                }
            }
            return propStr;
        }
  
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string nodeKey = GetNetListKey();
            string nodeName = GetNetListNodeName();

            // For TypeII with type 5, the result is key=SPEAKEREQ{2,5}. A TypeNumber outside TypeI
            // to TypeIV gets no brace group at all.
            if (TypeNumber == (int)SpEqTypeIndex.TypeI)
            {
                nodeName += "{1," + SerializePropertyValueToNetList(FindProperty(properties, PROP_TYPE)) + "}";
            }

            else if (TypeNumber == (int)SpEqTypeIndex.TypeII)
            {
                nodeName += "{2," + SerializePropertyValueToNetList(FindProperty(properties, PROP_TYPE)) + "}";
            }
            else if (TypeNumber == (int)SpEqTypeIndex.TypeIII)
            {
                nodeName += "{3," + SerializePropertyValueToNetList(FindProperty(properties, PROP_TYPE)) + "}";
            }
            else if (TypeNumber == (int)SpEqTypeIndex.TypeIV)
            {
                nodeName += "{4," + SerializePropertyValueToNetList(FindProperty(properties, PROP_TYPE)) + "}";
            }

            return nodeKey + "=" + nodeName;
        }

        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
            {
                return;
            }

            // The header before the first '{' is dropped. If the text has no '{', IndexOf returns
            // -1 and Remove throws.
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));//remove the header before the first {
            string[] strArray = propValuesNetList.Split(new char[] { ':' });//split all the properties

            // Each ':'-separated segment loses one leading '{' and one trailing '}'.
            for (int i = 0; i < strArray.Length; i++)
            {
                if (strArray[i].StartsWith("{"))
                    strArray[i] = strArray[i].Remove(0, 1);
                if (strArray[i].EndsWith("}"))
                    strArray[i] = strArray[i].Remove(strArray[i].Length - 1, 1);
            }

            int paraIndex = 0;
            // Only the first segment is read. For "{2,5}" the fields are "2" and "5": field 0 is
            // skipped and field 1 becomes the type value.
            string[] paramStrArray = strArray[0].Split(new char[] { ',' });
            paraIndex++; //the first element is the index of the speaker no need

            CreatorProperty prop = FindProperty(properties, PROP_TYPE);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, paramStrArray[paraIndex++]));
        }
    }
}
