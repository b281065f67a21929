/*
 * Peak/RMS limiter node that writes its settings into a net list entry and reads them back.
 * SerializeNetList builds "key=PkRMS" plus a channel tag and a brace block of ten property values
 * in a fixed order. DeserializeNetList cuts off the prefix, splits the fields and assigns the same
 * ten properties by position, so the two sequences must change together. The node's form is a
 * PeakRMSLimiterForm, and three float readings are exposed to callers read-only.
 */
using System;
using System.Collections.Generic;
using Norvivex.LegoLib;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.SPModules.Views;

namespace Norvivex.Creator.Nodes
{
	public class PeakRMSLimiter : SPModuleNode
	{
		#region Properties Name

		public const string PROP_DETECTOR_TYPE = "detectorType";
		public const string PROP_RATIO = "ratio";
		public const string PROP_BYPASS = "bypass";
		public const string PROP_SOFT_CLIPPER = "softClipper";

		public const string PROP_PEAK_THRESHOLD = "peakThreshold";
		public const string PROP_PEAK_ATTACK = "peakAttack";
		public const string PROP_PEAK_RELEASE = "peakRelease";
		public const string PROP_RMS_THRESHOLD = "rmsThreshold";
		public const string PROP_RMS_ATTACK = "rmsAttack";
		public const string PROP_RMS_RELEASE = "rmsRelease";

		public const string PROP_PEAK_REDUCTION = "peakReductionMeter";
		public const string PROP_RMS_REDUCTION = "rmsReductionMeter";
		public const string PROP_TOTAL_REDUCTION = "totalReductionMeter";

		public const string PROP_CHANNEL_LABEL_PREFIX = "outName";

		#endregion

		/// <summary>
		/// The left and right channel labels use the same property name prefix, outName, and the
		/// three readings start at zero.
		/// </summary>
		public PeakRMSLimiter ()
		{
			this.LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
			this.RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
			this.PeakValue = 0;
			this.RMSValue = 0;
			this.TotalValue = 0;
			this.AllowAddToTimer = false;
		}

		protected override AbstractForm CreateNodeForm ()
		{
			return new PeakRMSLimiterForm (this);
		}

		#region Public
		/// <summary>
		/// Only this class can assign the reading; other code can read it but not set it.
		/// </summary>
		public float PeakValue {
			private set;
			get;
		}
		public float RMSValue {
			private set;
			get;
		}
		public float TotalValue {
			private set;
			get;
		}
		#endregion

		/// <summary>
		/// This tag starts the net list value, and DeserializeNetList discards it by cutting
		/// everything before the first '{'.
		/// </summary>
		public override string GetNetListNodeName() {
			return "PkRMS";
		}

		public override string SerializeNetList (CreatorPropertyCollection properties)
		{
			string key = GetNetListKey ();
			string value = GetNetListNodeName();

			// {channelCount}
			if (this.TypeNumber == 0) {
				// A TypeNumber of 0 adds {M}, 1 adds {S}, and any other value adds no channel tag.
				value += "{M}";
			} else if (this.TypeNumber == 1) {
				value += "{S}";
			}

			value += ":{";

			// DeserializeNetList reads the fields in this order by position: detector type, peak
			// threshold, ratio, peak attack, peak release, bypass, RMS threshold, RMS attack and
			// RMS release. Soft clipper comes last, with no trailing comma.
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty(properties, PROP_DETECTOR_TYPE)) + ",";
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty (properties, PROP_PEAK_THRESHOLD)) + ",";
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty(properties, PROP_RATIO)) + ",";
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty (properties, PROP_PEAK_ATTACK)) + ",";
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty (properties, PROP_PEAK_RELEASE)) + ",";
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty(properties, PROP_BYPASS)) + ",";
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty (properties, PROP_RMS_THRESHOLD)) + ",";
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty (properties, PROP_RMS_ATTACK)) + ",";
			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty (properties, PROP_RMS_RELEASE)) + ",";

			value += this.SerializePropertyValueToNetList (AbstractNode.FindProperty (properties, PROP_SOFT_CLIPPER));

			value += "}";

			return key + "=" + value;
		}

		public override void DeserializeNetList (CreatorPropertyCollection properties, string propValuesNetList)
		{
			if (propValuesNetList == null) {
				return;
			}

			// Remove {channelCount}
			propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf ("{"));

			// After the cut, "PkRMS{M}:{a,b}" becomes "{M}:{a,b}". Splitting on ':' and stripping
			// one leading '{' and one trailing '}' from each piece leaves "M" and "a,b". Input
			// with no '{' makes Remove throw, because IndexOf returns -1.
			var items = propValuesNetList.Split (new char[]{ ':' });
			for (int i=0; i<items.Length; i++) {
				if (items[i].StartsWith("{")) {
					items[i] = items[i].Remove(0, 1);
				}
				if (items[i].EndsWith("}")) {
					items[i] = items[i].Remove(items[i].Length-1, 1);
				}
			}

			int index = 0;
			// items[1] is the value block, and values are consumed by a running index in
			// serialization order.
			var values = items [1].Split (new char[]{ ',' });
			CreatorProperty property;

			property = AbstractNode.FindProperty(properties, PROP_DETECTOR_TYPE);
			// The FindProperty result is used without a null check, so every listed property must
			// exist in the collection.
			property.SetValue (DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_PEAK_THRESHOLD);
			property.SetValue (DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_RATIO);
			property.SetValue (DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_PEAK_ATTACK);
			property.SetValue (DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_PEAK_RELEASE);
			property.SetValue (DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_BYPASS);
			property.SetValue (DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_RMS_THRESHOLD);
			property.SetValue (DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_RMS_ATTACK);
			property.SetValue (DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_RMS_RELEASE);
			property.SetValue (DeserializePropertyValueFromNetList (property, values [index]));
			index += 1;

			property = AbstractNode.FindProperty(properties, PROP_SOFT_CLIPPER);
			// The tenth value is the last one read, so any values after it are ignored.
			property.SetValue (DeserializePropertyValueFromNetList (property, values [index]));
		}
	}
}
