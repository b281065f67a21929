using System;
using System.ComponentModel;
using System.Reflection;
using Norvivex.Creator.Converters;

namespace Norvivex.Creator.Config.Reader
{
	/// <summary>
	/// Shows the values of an enum by their Description attribute (for example "+15 dB" for
	/// _15dB); a value without one shows its name as LabeledEnumConverter makes it. Descriptions
	/// and names both convert back.
	/// </summary>
	public class DescriptiveEnumTypeConverter : LabeledEnumConverter
	{
		public DescriptiveEnumTypeConverter(Type type)
			: base(type)
		{
		}

		protected override string GetLabel(object value)
		{
			string name = Enum.GetName(EnumType, value);
			if (name != null)
			{
				FieldInfo field = EnumType.GetField(name);
				DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
				if (description != null)
					return description.Description;
			}
			return base.GetLabel(value);
		}
	}
}
