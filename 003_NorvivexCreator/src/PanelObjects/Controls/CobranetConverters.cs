using System;

using Norvivex.Creator.Converters;

namespace Norvivex.Creator.PanelObjects.Controls
{
	/// <summary>The latency of a CobraNet stream (Standard, Low, Lowest).</summary>
	public class CobranetLatencyConverter : LabeledEnumConverter
	{
		public CobranetLatencyConverter(Type type) : base(type) { }
	}

	/// <summary>The sample width of a CobraNet stream; Bit16 reads "16 bit".</summary>
	public class CobranetBitDepthConverter : LabeledEnumConverter
	{
		public CobranetBitDepthConverter(Type type) : base(type) { }

		protected override string GetLabel(object value)
		{
			string label = base.GetLabel(value);
			return label.StartsWith("Bit") ? label.Substring(3) + " bit" : label;
		}
	}
}
