/*
 * Defines a module node with low, mid and high values plus a bypass flag for each band. It opens a
 * ToneCEQForm for editing, is kept out of timers, and uses "label" as the channel label prefix on
 * both sides. SerializeNetList writes the six properties as key=TONECTLEQ{...}, and
 * DeserializeNetList reads them back by position. The two methods must keep the same value order.
 */
using System;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.SPModules.Views;
using IDE.Menus;
using Northwoods.Go;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
	public class ToneCEQ : SPModuleNode
	{
        public const string PROP_HIGH = "high";
        public const string PROP_MID = "mid";
        public const string PROP_LOW = "low";

        public const string PROP_BYPASS_LOW = "bypassLow";
        public const string PROP_BYPASS_MID = "bypassMid";
        public const string PROP_BYPASS_HIGH = "bypassHigh";

        public const string PROP_CHANNEL_LABEL_PREFIX = "label";

        public ToneCEQ() : base()
        {
            LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;

            AllowAddToTimer = false;
        }


        protected override AbstractForm CreateNodeForm()
        {
            return new ToneCEQForm(this);
        }

        public override string GetNetListNodeName()
        {
            return "TONECTLEQ";
        }

        /// <summary>
        /// The values go out in the order low, bypass-low, mid, bypass-mid, high, bypass-high,
        /// which is not the order the constants are declared in. Each value is converted by
        /// SerializePropertyValueToNetList and joined with commas, with no trailing comma.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string key = GetNetListKey();
            string valueString = GetNetListNodeName();

            valueString += "{";
            valueString += SerializePropertyValueToNetList(FindProperty(properties, PROP_LOW)) + ",";
            valueString += SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS_LOW)) + ",";
            valueString += SerializePropertyValueToNetList(FindProperty(properties, PROP_MID)) + ",";
            valueString += SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS_MID)) + ",";
            valueString += SerializePropertyValueToNetList(FindProperty(properties, PROP_HIGH)) + ",";
            valueString += SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS_HIGH));
            valueString += "}";

            return key + "=" + valueString;
        }

        /// <summary>
        /// A null string returns at once and leaves every property unchanged.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
            {
                return;
            }

            // Drops everything before the first brace, so text such as key=TONECTLEQ{3,0,5,1,2,0}
            // becomes {3,0,5,1,2,0}. Without a brace, IndexOf returns -1 and Remove throws.
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            // Splits on ':' and strips one leading '{' and one trailing '}' from each piece. Only
            // the first piece is read below, so {3,0,5,1,2,0} becomes 3,0,5,1,2,0.
            string[] bankList = propValuesNetList.Split(':');
            for (int i = 0; i < bankList.Length; i++)
            {
                if (bankList[i].StartsWith("{"))
                {
                    bankList[i] = bankList[i].Remove(0, 1);
                }

                if (bankList[i].EndsWith("}"))
                {
                    bankList[i] = bankList[i].Remove(bankList[i].Length - 1, 1);
                }
            }

            int valueIndex = 0;
            // Values are matched by position in the serialized order. With fewer than six entries,
            // indexing throws partway through, and the properties already assigned keep their new
            // values.
            string[] valueList = bankList[0].Split(',');
            CreatorProperty prop;

            prop = FindProperty(properties, PROP_LOW);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, valueList[valueIndex]));
            valueIndex++;

            prop = FindProperty(properties, PROP_BYPASS_LOW);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, valueList[valueIndex]));
            valueIndex++;

            prop = FindProperty(properties, PROP_MID);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, valueList[valueIndex]));
            valueIndex++;

            prop = FindProperty(properties, PROP_BYPASS_MID);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, valueList[valueIndex]));
            valueIndex++;

            prop = FindProperty(properties, PROP_HIGH);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, valueList[valueIndex]));
            valueIndex++;

            prop = FindProperty(properties, PROP_BYPASS_HIGH);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, valueList[valueIndex]));
        }
	}
}
