/*
 * Represents a graphic equalizer node whose settings travel as a flat netlist string.
 * SerializeNetList writes the node key, the name GEQ and a braced, comma-separated list of 33
 * values. These are 31 band properties from freq00020 up to freq20000, then bypass, then mute.
 * DeserializeNetList reads that same list back by position, so both methods share one fixed order,
 * and any band added, removed or moved must change in both. The editing form is built on demand by
 * CreateNodeForm, and the constructor only sets inherited members.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.SPModules.Views;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Norvivex.Creator.Nodes
{
	/// <summary>
	/// Equalizer node built on SPModuleNode; only netlist text conversion, the node name and form
	/// creation are overridden here.
	/// </summary>
	public class GraphicEQ: SPModuleNode
	{
		public const string PROP_FREQ = "freq";
		/// <summary>
		/// Name of the property written and read as the second-to-last netlist field.
		/// </summary>
		public const string PROP_BYPASS = "bypass";
		/// <summary>
		/// Name of the property written and read as the last netlist field.
		/// </summary>
		public const string PROP_MUTE = "mute";
		/// <summary>
		/// Prefix handed to the base class for both left and right property names.
		/// </summary>
		public const string PROP_CHANNEL_LABEL_PREFIX = "label";

		public GraphicEQ()
		{
			// Left and right sides get the same prefix, so both sides name their properties with
			// "label".
			LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
			RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
			// This inherited flag is cleared, which marks the node as not addable to a timer.
			AllowAddToTimer = false;
		}

		/// <summary>
		/// Each call returns a new GraphicEQForm bound to this node.
		/// </summary>
		protected override AbstractForm CreateNodeForm()
		{
			return new GraphicEQForm(this);
		}

		/// <summary>
		/// This name is written right before the opening brace, and DeserializeNetList discards it
		/// together with the key.
		/// </summary>
		public override string GetNetListNodeName()
		{
			return "GEQ";
		}

		/// <summary>
		/// Values are appended in a fixed order with a comma after each one but the last. With key
		/// K the result looks like K=GEQ{v1,v2,...,v33}, which is 33 fields and 32 commas.
		/// </summary>
		public override string SerializeNetList(CreatorPropertyCollection properties)
		{
			string key = GetNetListKey();
			string propValuesNetList = GetNetListNodeName();
			propValuesNetList += "{";

			// Bands go out in ascending order of the number in their name. DeserializeNetList
			// reads field 0 into freq00020, so this order is the wire format.
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00020")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00025")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00031")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00040")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00050")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00063")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00080")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00100")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00125")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00160")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00200")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00250")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00315")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00400")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00500")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00630")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq00800")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq01000")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq01250")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq01600")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq02000")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq02500")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq03150")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq04000")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq05000")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq06300")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq08000")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq10000")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq12500")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq16000")) + ",";
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, "freq20000")) + ",";

			// Bypass lands at zero-based field 31, right after the 31 bands in fields 0 to 30.
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS)) + ",";
			// Mute is field 32 and takes no trailing comma, so splitting the list on commas yields
			// exactly 33 entries.
			propValuesNetList += SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE));

			propValuesNetList += "}";	
			// Key and list are joined with '=', and DeserializeNetList skips both by cutting the
			// text at the first '{'.
			return key + "=" + propValuesNetList;
		}

		/// <summary>
		/// The input must contain '{', and the text before it, such as the key and the GEQ name, is
		/// cut away before parsing. Properties are set one at a time as fields are read. A list
		/// with fewer than 33 fields therefore throws partway through, after the earlier properties
		/// have already changed.
		/// </summary>
		public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
		{
			// A null string leaves every property unchanged.
			if (propValuesNetList == null)
				return;

			// remove GEQ header
			propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

			// Splitting on ':' isolates the first section, and only sections[0] is parsed below,
			// so anything after the first colon is ignored. Without a colon, the whole braced list
			// is one section.
			string[] sections = propValuesNetList.Split(new char[] { ':' });
			for (int i = 0; i < sections.Length; i++)
			{
				// remove brackets
				if (sections[i].StartsWith("{"))
					sections[i] = sections[i].Remove(0, 1);

				// One leading '{' and one trailing '}' are stripped from each section, so
				// "{1,2,3}" becomes "1,2,3".
				if (sections[i].EndsWith("}"))
					sections[i] = sections[i].Remove(sections[i].Length - 1, 1);
			}

			// The index counts fields and advances after every property, so each value is read
			// from the position it had in SerializeNetList.
			int index = 0;
			// Fields are split on ','; any fields beyond the 33rd are ignored.
			string[] entireNetList = sections[0].Split(new char[] { ',' });

			CreatorProperty prop = FindProperty(properties, "freq00020");
			// The property itself is passed to the converter, so each field is parsed for that
			// property before it is stored with SetValue.
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00025");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00031");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00040");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00050");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00063");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00080");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00100");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00125");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00160");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00200");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00250");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00315");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00400");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00500");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00630");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq00800");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq01000");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq01250");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq01600");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq02000");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq02500");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq03150");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq04000");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq05000");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq06300");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq08000");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq10000");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq12500");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			prop = FindProperty(properties, "freq16000");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			// This is the last band, read from field 30.
			prop = FindProperty(properties, "freq20000");
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			// Bypass is read from field 31.
			prop = FindProperty(properties, PROP_BYPASS);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
			index++;

			// Mute is field 32, and the index is not advanced afterwards because nothing follows.
			prop = FindProperty(properties, PROP_MUTE);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, entireNetList[index]));
		}
	}
}
