/*
 * Defines a pilot tone generator node with frequency, output amplitude and generator-enable
 * properties, edited through PilotToneForm and written to and read from the netlist in that fixed
 * order. FrequencyValue, OutputAmplitudeValue and GeneratorValue are set only in the constructor
 * and are separate from the node properties the netlist methods use.
 */
using System;
using System.Collections.Generic;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.SPModules.Views;
using System.Linq;

namespace Norvivex.Creator.Nodes
{
    public class PilotTone : SPModuleNode
    {
        #region Properties

        public const string PROP_FREQUENCY = "frequency";               
        public const string PROP_OUTPUT_AMPLITUDE = "outputAmplitude";  
        public const string PROP_GENERATOR = "enableGenerator";        

		#endregion // Properties

		#region Construction

        public PilotTone()
        {
			// Starting values are 20000 for frequency and 2.0 for amplitude, with the generator
			// off; nothing else in this class changes them.
			FrequencyValue = 20000.0f;
			OutputAmplitudeValue = 2.0f;
			GeneratorValue = false;
        }

		#endregion // Construction

		#region Overrides from SPModuleNode

        protected override AbstractForm CreateNodeForm()
        {
            return new PilotToneForm(this);
        }

		#endregion // Overrides from SPModuleNode

		#region GUI Support

		public float FrequencyValue
		{
			get; private set;
		}

        public float OutputAmplitudeValue
        {
			get; private set;
        }

        public bool GeneratorValue
        {
			get; private set;
        }

		#endregion

		#region NetList
		
		public override string GetNetListNodeName()
		{
			return "PILOTTONE";
		}

		public override string SerializeNetList(CreatorPropertyCollection properties)
		{
			string strNetList = GetNetListKey();
			string strNetListNodeName = GetNetListNodeName();
			// Produces key=PILOTTONE{1}:{frequency,amplitude,generator}, where the {1} prefix is
			// constant.
			strNetListNodeName += "{1}:";

			strNetListNodeName += "{";
			strNetListNodeName += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_FREQUENCY)) + ",";
			strNetListNodeName += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_OUTPUT_AMPLITUDE)) + ",";
			strNetListNodeName += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_GENERATOR));
			strNetListNodeName += "}";

			return strNetList + "=" + strNetListNodeName;
		}

		public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
		{
			if (propValuesNetList == null)
				return;

			int netListIndex = 0;
			
			// Trace for "X=PILOTTONE{1}:{f,a,g}": dropping the text before the first brace and
			// splitting on ':' gives "{1}" and "{f,a,g}". The first piece is trimmed to "1" but
			// never read.
			propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
			string[] valArray1 = propValuesNetList.Split(':');
			valArray1[0] = valArray1[0].Remove(0, 1);
			valArray1[0] = valArray1[0].Remove(valArray1[0].Length - 1, 1);
			// The second piece splits into "{f", "a" and "g}", and the loop trims the outer braces
			// from the first and last items.
			string[] valArray2 = valArray1[1].Split(',');

			for (int i = 0; i < valArray2.Length; i++)
			{
				if (valArray2[i].StartsWith("{"))
					valArray2[i] = valArray2[i].Remove(0, 1);
				if (valArray2[i].EndsWith("}"))
					valArray2[i] = valArray2[i].Remove(valArray2[i].Length - 1, 1);
			}

			// Values are assigned by position. Fewer than three fields, or a missing colon, cause
			// an index-out-of-range exception.
			CreatorProperty property = AbstractNode.FindProperty(properties, PROP_FREQUENCY);
			property.SetValue(DeserializePropertyValueFromNetList(property, valArray2[netListIndex]));
			netListIndex++;
	
			property = AbstractNode.FindProperty(properties, PROP_OUTPUT_AMPLITUDE);
			property.SetValue(DeserializePropertyValueFromNetList(property, valArray2[netListIndex]));
			netListIndex++;

			property = AbstractNode.FindProperty(properties, PROP_GENERATOR);
			property.SetValue(DeserializePropertyValueFromNetList(property, valArray2[netListIndex]));
			netListIndex++;
		}

		#endregion

	}
}
