using System;

using Norvivex.Creator.Converters;

namespace Norvivex.Creator.Util.SerializationHelpers
{
	/// <summary>The input source setting of a device (NetworkNode.InputSourceType).</summary>
	public class InputSourceTypeConverter : LabeledEnumConverter
	{
		public InputSourceTypeConverter(Type type) : base(type) { }
	}

	/// <summary>The front panel brightness setting of a device (NetworkNode.PanelBrightnessType).</summary>
	public class PanelBrightnessTypeConverter : LabeledEnumConverter
	{
		public PanelBrightnessTypeConverter(Type type) : base(type) { }
	}
}
