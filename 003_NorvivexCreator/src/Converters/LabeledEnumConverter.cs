using System;
using System.ComponentModel;
using System.Globalization;

namespace Norvivex.Creator.Converters
{
	/// <summary>
	/// Shows the values of an enum in the property grid and the forms by a label made from the
	/// value's name: a leading underscore (names cannot start with a digit) is dropped and the
	/// other underscores become spaces, so _24dB reads "24dB" and Bridged_70V "Bridged 70V".
	/// Labels and names both convert back; a string also converts to the enum with ConvertTo.
	/// </summary>
	public class LabeledEnumConverter : EnumConverter
	{
		public LabeledEnumConverter(Type type)
			: base(type)
		{
		}

		/// <summary>The label of one value.</summary>
		protected virtual string GetLabel(object value)
		{
			string name = Enum.GetName(EnumType, value);
			if (name == null)
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			if (name.StartsWith("_"))
				name = name.Substring(1);
			return name.Replace('_', ' ');
		}

		/// <summary>The labels of all values, in the order of the enum (the entries of a combo box).</summary>
		public object[] GetLabels()
		{
			System.Collections.Generic.List<object> labels = new System.Collections.Generic.List<object>();
			foreach (object value in Enum.GetValues(EnumType))
				labels.Add(GetLabel(value));
			return labels.ToArray();
		}

		/// <summary>
		/// The labels of a converter's choices, as combo boxes list them (the standard values may
		/// be the enum values themselves).
		/// </summary>
		public static string[] StandardLabels(TypeConverter converter)
		{
			System.Collections.Generic.List<string> labels = new System.Collections.Generic.List<string>();
			foreach (object value in converter.GetStandardValues())
				labels.Add(converter.ConvertToString(value));
			return labels.ToArray();
		}

		/// <summary>The value whose label or name is the text, or null.</summary>
		protected object ParseLabel(string text)
		{
			if (text == null)
				return null;
			string trimmed = text.Trim();
			foreach (object value in Enum.GetValues(EnumType))
			{
				if (string.Equals(GetLabel(value), trimmed, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(Enum.GetName(EnumType, value), trimmed, StringComparison.OrdinalIgnoreCase))
					return value;
			}
			return null;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == EnumType || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == EnumType || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value != null && value.GetType() == EnumType)
				return value;
			if (value is string)
			{
				object parsed = ParseLabel((string)value);
				if (parsed != null)
					return parsed;
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
				return GetLabel(value);
			if (destinationType == EnumType && value is string)
				return ConvertFrom(context, culture, value);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
