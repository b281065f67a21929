using System;
using System.ComponentModel;
using System.Globalization;

using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Converters
{
	/// <summary>
	/// Shows a value within the limits of its property: the ends of the range read as the
	/// limit's texts for them (e.g. "-∞" for the lowest level), other values as the base
	/// converter of the value's type gives them.
	/// </summary>
	public class LimitConverter : TypeConverter
	{
		public TypeConverter BaseConverter { get; set; }
		public LimitProperty Limit { get; set; }

		public LimitProperty CreateLimitProperty(CreatorProperty property)
		{
			if (property == null)
				return null;
			return property.LimitProperty ?? new LimitProperty(property);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null && Limit != null)
			{
				if (Limit.MinStr != null && text == Limit.MinStr)
					return Limit.Min;
				if (Limit.MaxStr != null && text == Limit.MaxStr)
					return Limit.Max;
			}
			if (BaseConverter != null)
				return BaseConverter.ConvertFrom(context, culture, value);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && Limit != null)
			{
				if (Limit.MinStr != null && Equals(value, Limit.Min))
					return Limit.MinStr;
				if (Limit.MaxStr != null && Equals(value, Limit.Max))
					return Limit.MaxStr;
			}
			if (BaseConverter != null)
				return BaseConverter.ConvertTo(context, culture, value, destinationType);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
