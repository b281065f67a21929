/*
 * Converts between ParametricEQ.BandwidthType values and the display strings "Q" and "BW" for
 * property grids, and offers those two strings as the standard drop-down choices. An enum value's
 * integer is used as its position in a fixed two-entry list.
 */
using System.ComponentModel;
using System.Collections;
using System;
using System.Globalization;
namespace Norvivex.Creator.Nodes
{
	public class BandwidthTypeConverter : EnumConverter
	{
		/// <summary>
		/// A string's position in this list is the enum's integer value: "Q" at 0 and "BW" at 1.
		/// </summary>
		static readonly ArrayList TYPE_LIST = new ArrayList(new string[]{"Q", "BW"});

		public BandwidthTypeConverter (Type type) : base (type)
		{
		}

		public override bool CanConvertFrom (ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof (string) || sourceType == typeof (ParametricEQ.BandwidthType);
		}

		public override bool CanConvertTo (ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof (string) || destinationType == typeof (ParametricEQ.BandwidthType);
		}

		public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string) {
				string val = value as string;
				// The lookup is exact and case-sensitive. A string not in the list, such as "q",
				// gives index -1 and so an enum holding -1, which ConvertTo turns back into the
				// member Q.
				return (ParametricEQ.BandwidthType)TYPE_LIST.IndexOf (val);
			} else if (value != null && value.GetType () == typeof (ParametricEQ.BandwidthType)) {
				return value;
			}
			return base.ConvertFrom (context, culture, value);
		}

		public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value is string) {
				// value needs to be ParametricEQ.BandwidthType
				if (destinationType == typeof (string)) {
					return value;
				} else if (destinationType == typeof (ParametricEQ.BandwidthType)) {
					// Here the string is parsed by the base EnumConverter as a member name, not
					// looked up in TYPE_LIST.
					return base.ConvertFrom (value);
				}
			} else if (value != null && value.GetType () == typeof (ParametricEQ.BandwidthType)) {
				if (destinationType == typeof (string)) {
					ParametricEQ.BandwidthType type1 = (ParametricEQ.BandwidthType)value;
					if ((int)type1 < 0) {
						type1 = ParametricEQ.BandwidthType.Q;
					}
					return (string)TYPE_LIST [(int)type1];
				} else if (destinationType == typeof (ParametricEQ.BandwidthType)) {
					return value;
				}
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}

		public override bool GetStandardValuesSupported (ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues (ITypeDescriptorContext context)
		{
			// The drop-down gets a copy of the list, so callers cannot change the shared static
			// list.
			return new StandardValuesCollection(new ArrayList(TYPE_LIST));
		}
	
	}
}
