using Norvivex.Creator.Nodes.Logic;

namespace Norvivex.Creator.Nodes
{
	public class Compressor : LogicModuleNode
	{
		public const string PROP_DETECTOR_TYPE = "detectorType";
		public const string PROP_THRESHOLD = "threshold";
		public const string PROP_RATIO = "ratio";
		public const string PROP_ATTACK = "attack";
		public const string PROP_RELEASE = "release";
		public const string PROP_BYPASS = "bypass";
		public const string PROP_REDUCTION = "reductionMeter";

		public const string PROP_CHANNEL_LABEL_PREFIX = "outName";

		public Compressor()
		{
			// Both sides use the same channel label prefix.
			LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
			RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
			// There is no OUT ? for the compressor
			AllowAddToTimer = false;
			LogicVisible = false;
			SupportsLogicHiding = false;
			SupportsTreeForm = false;
			MeteringLabelString = "Compressor Active";
		}

		protected override Forms.AbstractForm CreateNodeForm()
		{
			return new SPModules.Views.CompressorForm(this);
		}

		/// <summary>
		/// Only used when the node is online.
		/// Called when the node goes online or offline.
		/// Set form's controls to read-only or writable.
		/// </summary>
		public override void OnOnlineStateChange(bool online)
		{
			base.OnOnlineStateChange(online);

			// The form may never have been opened or may already be closed, and a disposed form's
			// controls must not be touched.
			if (NodeForm != null && !NodeForm.IsDisposed)
			{
				// NodeForm may be a different form type, in which case nothing is updated.
				var compressorForm = NodeForm as SPModules.Views.CompressorForm;
				if (compressorForm != null)
				{
					// Update the form controls to enable and disable based on online mode.
					compressorForm.UpdateInputModeControls();
				}
			}
		}

		public override string GetNetListNodeName()
		{
			return "COMPRESSOR";
		}

		public override string SerializeNetList(Properties.CreatorPropertyCollection properties)
		{
			string netListKey = GetNetListKey();
			string netlistValStr = GetNetListNodeName();
			// TypeNumber 0 writes "{M}" and any other value writes "{S}". DeserializeNetList
			// ignores this part. The output looks like "key=COMPRESSOR{M}:{v1,v2,v3,v4,v5,v6}".
			netlistValStr += (TypeNumber == 0 ? "{M}" : "{S}") + ":{";
			netlistValStr += SerializePropertyValueToNetList(FindProperty(properties, PROP_DETECTOR_TYPE)) + ",";
			netlistValStr += SerializePropertyValueToNetList(FindProperty(properties, PROP_THRESHOLD)) + ",";
			netlistValStr += SerializePropertyValueToNetList(FindProperty(properties, PROP_RATIO)) + ",";
			netlistValStr += SerializePropertyValueToNetList(FindProperty(properties, PROP_ATTACK)) + ",";
			netlistValStr += SerializePropertyValueToNetList(FindProperty(properties, PROP_RELEASE)) + ",";
			// The last value has no trailing comma, so splitting on ',' gives exactly six entries.
			netlistValStr += SerializePropertyValueToNetList(FindProperty(properties, PROP_BYPASS));
			netlistValStr += "}";

			return netListKey + "=" + netlistValStr;
		}

		public override void DeserializeNetList(Properties.CreatorPropertyCollection properties, string propValuesNetList)
		{
			if (propValuesNetList == null)
				return;

			//remove preceeding junk, if any
			propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

			//get this node's netlist entry, split it into its component parts
			string[] items = propValuesNetList.Split(':');

			//get rid of the '{', '}' which are still on the Nth element
			for (int x = 0; x < items.Length; x++)
			{
				// Only one leading and one trailing brace is stripped from each part, so "{M}"
				// becomes "M" and the list becomes "a,b,c,d,e,f".
				if (items[x].StartsWith("{"))
				{
					items[x] = items[x].Remove(0, 1);
				}

				if (items[x].EndsWith("}"))
				{
					items[x] = items[x].Remove(items[x].Length - 1, 1);
				}
			}

			//items[0] is not used.
			//items[1] is the property list.
			int count = 0;

			//Load up the supplied properties
			var propArray = items[1].Split(',');
			// Properties are read by position, so this order must stay the same as the write order
			// in SerializeNetList. A value containing ',' or ':' would shift every later field.
			var prop = FindProperty(properties, PROP_DETECTOR_TYPE);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, propArray[count]));
			count++;
			prop = FindProperty(properties, PROP_THRESHOLD);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, propArray[count]));
			count++;
			prop = FindProperty(properties, PROP_RATIO);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, propArray[count]));
			count++;
			prop = FindProperty(properties, PROP_ATTACK);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, propArray[count]));
			count++;
			prop = FindProperty(properties, PROP_RELEASE);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, propArray[count]));
			count++;
			prop = FindProperty(properties, PROP_BYPASS);
			prop.SetValue(DeserializePropertyValueFromNetList(prop, propArray[count]));
		}

	}
}
