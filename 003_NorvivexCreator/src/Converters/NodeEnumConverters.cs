using System;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

// The enum converters of the block and device properties. Each shows the values by their labels
// (LabeledEnumConverter); those that the property of a block sets up (NodeProperty.Converter)
// also carry the block, band, channel or slot that the property belongs to.
namespace Norvivex.Creator.Converters
{
	public class SignalTypeConverter : LabeledEnumConverter { public SignalTypeConverter(Type type) : base(type) { } }

	public class NoiseTypeConverter : LabeledEnumConverter { public NoiseTypeConverter(Type type) : base(type) { } }

	public class SensitivityTypeConverter : LabeledEnumConverter { public SensitivityTypeConverter(Type type) : base(type) { } }

	public class AnalogSensitivityTypeConverter : LabeledEnumConverter { public AnalogSensitivityTypeConverter(Type type) : base(type) { } }

	public class PriorityTypeConverter : LabeledEnumConverter { public PriorityTypeConverter(Type type) : base(type) { } }

	public class BackupTypeConverter : LabeledEnumConverter { public BackupTypeConverter(Type type) : base(type) { } }

	/// <summary>The input pads, labelled as the project file stores them (+24dBu, +12dBu, +4dBu, 0dBu).</summary>
	public class PadTypeConverter : LabeledEnumConverter
	{
		public PadTypeConverter(Type type) : base(type) { }

		protected override string GetLabel(object value)
		{
			string label = base.GetLabel(value);
			return label.StartsWith("0") ? label : "+" + label;
		}
	}

	public class MutePolarityTypeConverter : LabeledEnumConverter { public MutePolarityTypeConverter(Type type) : base(type) { } }

	public class ExpansionCardTypeConverter : LabeledEnumConverter { public ExpansionCardTypeConverter(Type type) : base(type) { } }

	public class EQOptimizationTypeConverter : LabeledEnumConverter { public EQOptimizationTypeConverter(Type type) : base(type) { } }

	public class GlobalOutTypeConverter : LabeledEnumConverter { public GlobalOutTypeConverter(Type type) : base(type) { } }

	public class PSOutputConfigTypeConverter : LabeledEnumConverter { public PSOutputConfigTypeConverter(Type type) : base(type) { } }

	public class NLPControlTypeConverter : LabeledEnumConverter { public NLPControlTypeConverter(Type type) : base(type) { } }

	public class DetectorTypeStereoConverter : LabeledEnumConverter { public DetectorTypeStereoConverter(Type type) : base(type) { } }

	public class DetectorTypeMonoConverter : LabeledEnumConverter { public DetectorTypeMonoConverter(Type type) : base(type) { } }

	public class AGCDetectorTypeStereoConverter : LabeledEnumConverter { public AGCDetectorTypeStereoConverter(Type type) : base(type) { } }

	public class AGCDetectorTypeMonoConverter : LabeledEnumConverter { public AGCDetectorTypeMonoConverter(Type type) : base(type) { } }

	public class ReferenceSelectTypeConverter : LabeledEnumConverter { public ReferenceSelectTypeConverter(Type type) : base(type) { } }

	public class SurroundTypeOfInputConverter : LabeledEnumConverter { public SurroundTypeOfInputConverter(Type type) : base(type) { } }

	public class SurroundPlaybackSourceConverter : LabeledEnumConverter { public SurroundPlaybackSourceConverter(Type type) : base(type) { } }

	public class DanteMicGainTypeConverter : LabeledEnumConverter { public DanteMicGainTypeConverter(Type type) : base(type) { } }

	public class SerialoutProtocolTypeConverter : LabeledEnumConverter { public SerialoutProtocolTypeConverter(Type type) : base(type) { } }

	public class DeviceTypeConverter : LabeledEnumConverter { public DeviceTypeConverter(Type type) : base(type) { } }

	public class GroupTypeConverter : LabeledEnumConverter { public GroupTypeConverter(Type type) : base(type) { } }

	/// <summary>A device's addressing: Fixed IP or DHCP.</summary>
	public class NetworkTypeConverter : LabeledEnumConverter { public NetworkTypeConverter(Type type) : base(type) { } }

	/// <summary>The input gain steps of a block's input.</summary>
	public class GainTypeConverter : LabeledEnumConverter
	{
		public GainTypeConverter(Type type) : base(type) { }

		public AbstractNode OwnerNode { get; set; }

		public object[] GetGainTypes()
		{
			return GetLabels();
		}
	}

	/// <summary>The input gain steps of a Redline input.</summary>
	public class RedlineGainTypeConverter : LabeledEnumConverter
	{
		public RedlineGainTypeConverter(Type type) : base(type) { }

		public AbstractNode OwnerNode { get; set; }

		public object[] GetGainTypes()
		{
			return GetLabels();
		}
	}

	/// <summary>
	/// The slopes of an EQ cut filter, read "-6dB/oct", "-12dB/oct" ... (the values that older
	/// settings files are converted to).
	/// </summary>
	public class CutTypeConverter : LabeledEnumConverter
	{
		public CutTypeConverter(Type type) : base(type) { }

		public AbstractNode OwnerNode { get; set; }

		public object[] GetCutTypes()
		{
			return GetLabels();
		}

		protected override string GetLabel(object value)
		{
			string label = base.GetLabel(value);
			return label.EndsWith("dBOct") ? "-" + label.Substring(0, label.Length - 3) + "/oct" : label;
		}
	}

	/// <summary>The band types of a parametric EQ band.</summary>
	public class SPEQTypeConverter : LabeledEnumConverter
	{
		public SPEQTypeConverter(Type type) : base(type) { }

		public int BandIndex { get; set; }
		public AbstractNode OwnerNode { get; set; }

		public object[] GetBandTypes()
		{
			return GetLabels();
		}
	}

	/// <summary>The output configurations of an amplifier channel.</summary>
	public class OutputConfigTypeConverter : LabeledEnumConverter
	{
		public OutputConfigTypeConverter(Type type) : base(type) { }

		public int ChannelIndex { get; set; }
		public Gonzo OwnerNode { get; set; }
	}

	/// <summary>The I/O cards that a slot of a device takes.</summary>
	public class IOCardTypeConverter : LabeledEnumConverter
	{
		public IOCardTypeConverter(Type type) : base(type) { }

		public int SlotIndex { get; set; }
		public NetworkNode OwnerNode { get; set; }
	}

	/// <summary>
	/// The filter types of a crossover; with UseShortNames (a hybrid speaker EQ) a label is
	/// only the first word of the name (Butterworth_24 reads "Butterworth").
	/// </summary>
	public class FilterTypeConverter : LabeledEnumConverter
	{
		public FilterTypeConverter(Type type) : base(type) { }

		public bool UseShortNames { get; set; }

		protected override string GetLabel(object value)
		{
			string label = base.GetLabel(value);
			if (!UseShortNames)
				return label;
			int space = label.IndexOf(' ');
			return space > 0 ? label.Substring(0, space) : label;
		}
	}
}
