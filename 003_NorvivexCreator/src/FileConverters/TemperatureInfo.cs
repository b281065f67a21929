/*
 * Reads the environment temperature from an old project's element and writes it back as a "value"
 * attribute.
 */
using System.Globalization;
using System.Xml;

namespace Norvivex.Creator.FileConverters
{
	internal class TemperatureInfo
	{
		/// <summary>
		/// Default used when the source element has no DataValue attribute.
		/// </summary>
		private double _value = 68.0;
		public double Value { get { return _value; } set { _value = value; } }

		#region Constructors
		private TemperatureInfo()
		{
		}
		#endregion

		#region DeserializeFrom
		public static TemperatureInfo DeserializeFrom(XmlNode xmlNode)
		{
			if (xmlNode == null) return null;
			TemperatureInfo info = new TemperatureInfo();
			// double.Parse here uses the invariant culture. A missing DataValue attribute keeps the
			// default value.
			if (xmlNode.Attributes["DataValue"] != null) info.Value = double.Parse(xmlNode.Attributes["DataValue"].Value, CultureInfo.InvariantCulture);
			return info;
		}
		#endregion

		#region SerializeTo
		public void SerializeTo(XmlTextWriter writer)
		{
			// Writes the value with three decimals under the new attribute name, for example 68
			// becomes "68.000".
			writer.WriteAttributeString("value", this.Value.ToString("0.000"));
		}
		#endregion
	}

}
