/*
 * Turns property entries read from an XML source file into named properties for the node classes,
 * and writes them back out as Property elements. DeserializeFrom reads an element's original name
 * and value, builds a PropertyInfo that also carries the node's class name, type number and bank,
 * and passes it to ConvertPropertyInfo. ConvertPropertyInfo resolves the class name to a node type
 * and hands the entry to that type's converter. Each converter fills in Name and Value on the same
 * instance and returns it, or returns null to drop the entry. PropertyInfoComparator orders the
 * results by SortIndex, then by Name.
 */
using System;
using System.Text;
using System.Collections;
using System.Xml;
using System.Text.RegularExpressions;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.FileConverters
{
	internal class PropertyInfo
	{
		/// <summary>
		/// Original data taken from the source file; the converters read these and never write
		/// ClassName or TypeNumber.
		/// </summary>
		private string _className = null;
		private int _typeNumber = 0;
		private string _orgBankName = null;
		private string _orgName = null;
		private string _orgValue = null;

		/// <summary>
		/// Converted data filled in by a converter or by the public constructor, and read by
		/// SerializeTo.
		/// </summary>
		private string _name = null;
		private string _value = null;
		/// <summary>
		/// Optional limits, written out only when non-null.
		/// </summary>
		private string _min = null, _max = null, _step = null;
		private int _sortIndex = 0;

		/// <summary>
		/// Used only for entries read from a source file; Name and Value stay null until a
		/// converter sets them.
		/// </summary>
		private PropertyInfo(string className, int typeNumber, string orgBankName, 
			string orgName, string orgValue)
		{
			_className = className;
			_typeNumber = typeNumber;
			_orgBankName = orgBankName;
			_orgName  = orgName;
			_orgValue = orgValue;
		}

		/// <summary>
		/// Builds an already converted property, so the original fields stay null and
		/// ConvertPropertyInfo would find no node type for it.
		/// </summary>
		public PropertyInfo(string name, string value, int sortIndex)
		{
			_name = name;
			_value = value;
			_sortIndex = sortIndex;
		}

		#region Deserialize

		/// <summary>
		/// Returns null when either argument is null, and also when the node type or the property
		/// name is not handled. It expects the element to carry both a "name" and a "propValue"
		/// attribute.
		/// </summary>
		public static PropertyInfo DeserializeFrom(XmlNode xmlNode, NodeInfo nodeInfo, string orgBankName)
		{
			if (xmlNode == null || nodeInfo == null)
			{
				return null;
			}

			string orgName  = xmlNode.Attributes["name"].Value;
			string orgValue = xmlNode.Attributes["propValue"].Value;
			
			PropertyInfo info = new PropertyInfo(nodeInfo.ClassName, nodeInfo.TypeNumber, 
				orgBankName, orgName, orgValue);
			
			return ConvertPropertyInfo(info);
		}

		/// <summary>
		/// Writes one Property element with name and value. The max, step and min attributes appear
		/// in that order, and only when they are set.
		/// </summary>
		public virtual void SerializeTo(XmlTextWriter writer)
		{
			writer.WriteStartElement("Property");
			writer.WriteAttributeString("name",  this.Name);
			writer.WriteAttributeString("value", this.Value);
			if (this.Max != null) writer.WriteAttributeString("max", this.Max.ToString());
			if (this.Step != null) writer.WriteAttributeString("step", this.Step.ToString());
			if (this.Min != null) writer.WriteAttributeString("min", this.Min.ToString());
			writer.WriteEndElement();
		}

		#endregion

		#region Convert

		/// <summary>
		/// Wraps the raw fields in a new PropertyInfo and converts it in one call.
		/// </summary>
		public static PropertyInfo ConvertPropertyInfo(string className, int typeNumber, string orgBankName,
			string orgName, string orgValue)
		{
			return ConvertPropertyInfo(new PropertyInfo(className, typeNumber, orgBankName, orgName, orgValue));
		}

		/// <summary>
		/// Dispatches on the node's runtime type; the converter that is picked mutates the given
		/// instance and returns it, or returns null.
		/// </summary>
		public static PropertyInfo ConvertPropertyInfo(PropertyInfo info)
		{
			if (info == null)
			{
				return null;
			}

			// Type.GetType returns null when the name cannot be resolved. No typeof comparison
			// below can then match, so the method returns null.
			Type nodeType = Type.GetType(info.ClassName);

			// General
			if (nodeType == typeof(ESP))          return ESPPropertyConverter.Convert(info);
			if (nodeType == typeof(Duplo))        return DuploPropertyConverter.Convert(info);
			if (nodeType == typeof(Technic))      return TechnicPropertyConverter.Convert(info);
			if (nodeType == typeof(Input))        return InputPropertyConverter.Convert(info);
			if (nodeType == typeof(Output))       return OutputPropertyConverter.Convert(info);
			if (nodeType == typeof(GPI))          return GPIPropertyConverter.Convert(info);
			if (nodeType == typeof(GPO))          return GPOPropertyConverter.Convert(info);
			if (nodeType == typeof(Serialin))     return SerialinPropertyConverter.Convert(info);
			if (nodeType == typeof(Serialout))    return SerialoutPropertyConverter.Convert(info);

			// Audio
			if (nodeType == typeof(Crossover))    return CrossoverPropertyConverter.Convert(info);
			if (nodeType == typeof(GraphicEQ))    return GraphicEQPropertyConverter.Convert(info);
			if (nodeType == typeof(ToneCEQ))      return ToneCEQPropertyConverter.Convert(info);
			if (nodeType == typeof(ParametricEQ)) return ParametricEQPropertyConverter.Convert(info);
			if (nodeType == typeof(SpeakerEQ))    return SpeakerEQPropertyConverter.Convert(info);
			if (nodeType == typeof(Router))       return RouterPropertyConverter.Convert(info);
			if (nodeType == typeof(Gain))         return GainPropertyConverter.Convert(info);
			if (nodeType == typeof(Delay))        return DelayPropertyConverter.Convert(info);
			if (nodeType == typeof(STDMixer))     return STDMixerPropertyConverter.Convert(info);
			if (nodeType == typeof(MatrixMixer))  return MatrixMixerPropertyConverter.Convert(info);
			if (nodeType == typeof(RCMixer))      return RCMixerPropertyConverter.Convert(info);
			if (nodeType == typeof(SGenerator))   return SGeneratorPropertyConverter.Convert(info);
			if (nodeType == typeof(Meter))        return MeterPropertyConverter.Convert(info);
			if (nodeType == typeof(Compressor))   return CompressorPropertyConverter.Convert(info);
			if (nodeType == typeof(Ducker))       return DuckerPropertyConverter.Convert(info);
			if (nodeType == typeof(AGC))          return AGCPropertyConverter.Convert(info);
			if (nodeType == typeof(Gate))         return GatePropertyConverter.Convert(info);
			if (nodeType == typeof(SSelector))    return SSelectorPropertyConverter.Convert(info);
							
			// Reached for node types with no converter here; the caller should treat the entry as
			// dropped.
			return null;
		}

		#endregion

		#region Properties

		public string ClassName
		{
			set { _className = value; }
			get { return _className; }
		}

		public int TypeNumber
		{
			set { _typeNumber = value; }
			get { return _typeNumber; }
		}

		public string OrgBankName
		{
			set { _orgBankName = value; }
			get { return _orgBankName; }
		}

		public string OrgName
		{
			set { _orgName = value; }
			get { return _orgName; }
		}

		public string OrgValue
		{
			set { _orgValue = value; }
			get { return _orgValue; }
		}

		public string Name
		{
			set { _name = value; }
			get { return _name; }
		}

		public string Value
		{
			set { _value = value; }
			get { return _value; }
		}

		public string Min
		{
			set { _min = value; }
			get { return _min; }
		}

		public string Max
		{
			set { _max = value; }
			get { return _max; }
		}

		public string Step
		{
			set { _step = value; }
			get { return _step; }
		}

		/// <summary>
		/// Label and node ID entries report -9999 whatever was assigned, so they sort ahead of
		/// every other property, including Crossover link entries at -1.
		/// </summary>
		public int SortIndex
		{
			get
			{
				if (this.Name == Global.PROP_COMMON_LABEL || 
					this.Name == Global.PROP_COMMON_NODE_ID)
				{
					return -9999;
				}
				return _sortIndex;
			}

			set { _sortIndex = value; }
		}

		#endregion
	}

	/// <summary>
	/// Orders PropertyInfo objects for sorting: nulls and non-PropertyInfo objects go last, then
	/// ascending SortIndex, then Name.
	/// </summary>
	public class PropertyInfoComparator : IComparer
	{
		public int Compare(Object obj1, Object obj2)
		{
			PropertyInfo info1 = obj1 as PropertyInfo;
			PropertyInfo info2 = obj2 as PropertyInfo;
			if (info1 == null && info2 == null)
			{
				return 0;
			}
			if (info1 == null)
			{
				return 1;
			}
			if (info2 == null)
			{
				return -1;
			}

			// A difference of the two indexes gives the sign: -9999 against 0 gives a negative
			// result, so the label or ID sorts first.
			int refValue = info1.SortIndex - info2.SortIndex;
			if (refValue == 0)
			{
				// Ties are broken by ordinal-free string comparison of the converted names, so
				// both Names must be non-null here.
				refValue = info1.Name.CompareTo(info2.Name);
			}
			return refValue;
		}
	}

    #region ESP

	internal class ESPPropertyConverter
	{
		/// <summary>
		/// Maps ESP device settings. Unrecognised names, and the first TECHNIC entry, return null
		/// and are dropped.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgName == "Name")
			{
				info.Name  = Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
			}
			else if (Regex.IsMatch(info.OrgName, "^SLOT[0-9]+$"))
			{
				// The slot number is kept as text, so "SLOT3" becomes PROP_IOSLOT + "3" and any
				// leading zeros survive.
				info.Name  = NetworkNode.PROP_IOSLOT + info.OrgName.Replace("SLOT", "");

				// Known card codes become display text. Any other value, including a missing card,
				// becomes "Empty".
				if (info.OrgValue == "IN4OUT4")
				{
					info.Value = "4x4 Mic/Line";
				}
				else if (info.OrgValue == "IN4")
				{
					info.Value = "4ch EDR Input";
				}
				else if (info.OrgValue == "OUT4")
				{
					info.Value = "4ch EDR Output";
				}
				else if (info.OrgValue == "IN8")
				{
					info.Value = "8ch AES3 In";
				}
				else if (info.OrgValue == "OUT8")
				{
					info.Value = "8ch AES3 Out";
				}
				else
				{
					info.Value = "Empty";
				}
			}
			else if (Regex.IsMatch(info.OrgName, "^GPSLOT[0-9]+$"))
			{
				// Same scheme for general-purpose slots, except that unknown card names pass
				// through unchanged and only "NOCARD" becomes "Empty".
				info.Name  = NetworkNode.PROP_GPSLOT + info.OrgName.Replace("GPSLOT", "");
				if (info.OrgValue == "NOCARD")
				{
					info.Value = "Empty";
				}
				else
				{
					info.Value = info.OrgValue;
				}
			}
			else if (Regex.IsMatch(info.OrgName, "^TECHNIC[0-9]+$"))
			{
				// Indexes shift down by one: "TECHNIC3" gives PROP_TECHNICID + "2", while
				// "TECHNIC1" gives 0 and is dropped.
				int lastIndex = int.Parse(info.OrgName.Replace("TECHNIC", "")) - 1;
				if (lastIndex == 0)
				{
					return null;
				}
				info.Name  = NetworkNode.PROP_TECHNICID + lastIndex;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "IPAddress")
			{
				info.Name  = Global.PROP_COMMON_IPADDRESS;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "DSPType")
			{
				info.Name  = NetworkNode.PROP_DSPTYPE;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "BuildVersion")
			{
				info.Name  = Global.PROP_COMMON_FIRMVERSION;
				info.Value = info.OrgValue;
			}
			else
			{
				return null;
			}
			return info;	
		}
	}

	#endregion ESP

	#region Duplo.

	internal class DuploPropertyConverter
	{
		/// <summary>
		/// Dispatches on the bank first: "MAIN" holds device settings, "Bank N" holds per-control
		/// values, and "Selector" holds the single selector value. Any other bank is dropped.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgBankName == "MAIN")
			{
				if (info.OrgName == "Name")
				{
					info.Name  = Global.PROP_COMMON_LABEL;
					info.Value = info.OrgValue;
				}
				else if (info.OrgName == "Lock")
				{
					info.Name  = Duplo.PROP_LOCK;
					info.Value = info.OrgValue;
				}
				else if (info.OrgName == "IPAddress")
				{
					info.Name  = Global.PROP_COMMON_IPADDRESS;
					info.Value = info.OrgValue;
				}
				else if (info.OrgName == "BuildVersion")
				{
					info.Name  = Global.PROP_COMMON_FIRMVERSION;
					info.Value = info.OrgValue;
				}
				else
				{
					return null;
				}
			}
			else if (Regex.IsMatch(info.OrgBankName, "^Bank [0-9]+$"))
			{
				// The bank number is parsed as an int, so "Bank 02" and "Bank 2" give the same
				// property names.
				int lastNum = int.Parse(info.OrgBankName.Replace("Bank ", ""));

				if (Regex.IsMatch(info.OrgName, "^Fader [0-9]+$"))
				{
					int faderNum = int.Parse(info.OrgName.Replace("Fader ", ""));
					// For example, "Fader 4" in "Bank 2" becomes
					// Duplo.CreateBankPropName(Duplo.PROP_LEVEL, 2, 4).
					info.Name  = Duplo.CreateBankPropName(Duplo.PROP_LEVEL, lastNum, faderNum);
					info.Value = info.OrgValue;
				}
				else if (Regex.IsMatch(info.OrgName, "^Button [0-9]+$"))
				{
					int buttonNum = int.Parse(info.OrgName.Replace("Button ", ""));
					info.Name  = Duplo.CreateBankPropName(Duplo.PROP_MUTE, lastNum, buttonNum);
					info.Value = info.OrgValue;
				}
				else if (Regex.IsMatch(info.OrgName, "^Selector [0-9]+$"))
				{
					int selectorNum = int.Parse(info.OrgName.Replace("Selector ", ""));
					info.Name  = Duplo.CreateBankPropName(Duplo.PROP_SELECTOR, lastNum, selectorNum);
					info.Value = info.OrgValue;
				}
				else if (Regex.IsMatch(info.OrgName, "^Label [0-9]+$"))
				{
					int labelNum = int.Parse(info.OrgName.Replace("Label ", ""));
					info.Name  = Duplo.CreateBankPropName(Duplo.PROP_LABELS, lastNum, labelNum);
					// Commas in the label are escaped first, because commas then pad the value
					// into a list. The escaped text is also written back to OrgValue.
					info.OrgValue = info.OrgValue.Replace(",", "$comma$");
					info.Value = info.OrgValue;
					// Appends CONTROL_MAX_ASSIGN - 1 separators after the label. If that constant
					// were 4, "A,B" would become "A$comma$B,,,".
					for (int i = 0; i < Duplo.CONTROL_MAX_ASSIGN - 1; i++)
					{
						info.Value += ",";
					}
				}
				else if (Regex.IsMatch(info.OrgName, "^Fader [0-9] (Max|Min|Step)$"))
				{
					// Skip
				}
				else
				{
					return null;
				}
			}
			else if (info.OrgBankName == "Selector")
			{
				if (Regex.IsMatch(info.OrgName, "^Selector$"))
				{
					info.Name  = Duplo.PROP_SELECTOR;
					info.Value = info.OrgValue;
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
			return info;	
		}
	}

	#endregion Duplo

	#region Technic

	internal class TechnicPropertyConverter
	{
		/// <summary>
		/// Maps Technic settings one to one. The limit entries "Max", "Min" and "Step Size" pass
		/// through with Name unset, and other names are dropped.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgName == "Name")
			{
				info.Name  = Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Lock")
			{
				info.Name  = Technic.PROP_LOCK;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Address")
			{
				info.Name  = Technic.PROP_ID;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "BuildVersion")
			{
				info.Name  = Global.PROP_COMMON_FIRMVERSION;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Select")
			{
				info.Name  = Technic.PROP_SELECTOR;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Volume")
			{
				info.Name  = Technic.PROP_VOLUME;
				info.Value = info.OrgValue;
			}
			else if (Regex.IsMatch(info.OrgName, "^Select [0-9]+$"))
			{
				// Every "Select N" entry gets the same name PROP_LABELS, so several entries can
				// share one Name and differ only in value.
				info.Name  = Technic.PROP_LABELS;
				info.Value = info.OrgValue;
			}
			else if (Regex.IsMatch(info.OrgName, "^(Max|Min|Step Size)$"))
			{
				// Skip
			}
			else
			{
				return null;
			}
			return info;	
		}

	}
	#endregion Technic

	#region Input

	internal class InputPropertyConverter
	{
		/// <summary>
		/// Maps Input channel settings. Only Gain changes its value; the others copy OrgValue
		/// through.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgName == "Name")
			{
				info.Name  = Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Level")
			{
				info.Name  = Input.PROP_LEVEL;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Phantom Pwr.")
			{
				info.Name  = Input.PROP_PHANTOMPWR;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Mute")
			{
				info.Name  = Input.PROP_MUTE;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Type")
			{
				info.Name  = Input.PROP_TYPE;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Gain")
			{
				info.Name  = Input.PROP_GAIN;
				// Adds a unit suffix, so a raw "12" becomes "12dB".
				info.Value = info.OrgValue + "dB";
			}
			else
			{
				return null;
			}
			return info;	
		}
	}
	#endregion Input

	#region Output

	internal class OutputPropertyConverter
	{
		/// <summary>
		/// Maps Output channel settings one to one. Any name not listed returns null.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgName == "Name")
			{
				info.Name  = Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Level")
			{
				info.Name  = Output.PROP_LEVEL;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Polarity")
			{
				info.Name  = Output.PROP_POLARITY;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Mute")
			{
				info.Name  = Output.PROP_MUTE;
				info.Value = info.OrgValue;
			}
			else
			{
				return null;
			}
			return info;	
		}

	}
	#endregion Output

	#region GPI

	internal class GPIPropertyConverter
	{
		/// <summary>
		/// Maps GPI channels whose names carry an index. The number is parsed out and appended to
		/// the matching property prefix.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgName == "Name")
			{
				info.Name  = Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
			}
			else if (Regex.IsMatch(info.OrgName, "^Digital Control Input [0-9]+$"))
			{
				int lastIndex = int.Parse(info.OrgName.Replace("Digital Control Input ", ""));
				info.Name  = GPI.PROP_DIGITAL + lastIndex;
				info.Value = info.OrgValue;
			}
			else if (Regex.IsMatch(info.OrgName, "^Digital Control Input Off [0-9]+$"))
			{
				int lastIndex = int.Parse(info.OrgName.Replace("Digital Control Input Off ", ""));
				info.Name  = GPI.PROP_DIGITAL_OFF + lastIndex;
				info.Value = info.OrgValue;
			}
			else if (Regex.IsMatch(info.OrgName, "^Digital [0-9]+ Up/Down Level$"))
			{
				// Both fixed parts are stripped to leave the index: "Digital 2 Up/Down Level"
				// gives PROP_DIGITAL_UPDOWN + 2.
				int lastNum = int.Parse(info.OrgName.Replace("Digital ", "").Replace(" Up/Down Level", ""));
				info.Name  = GPI.PROP_DIGITAL_UPDOWN + lastNum;
				info.Value = info.OrgValue;
			}
			else if (Regex.IsMatch(info.OrgName, "^Analog [0-9]+ Level$"))
			{
				int lastNum = int.Parse(info.OrgName.Replace("Analog ", "").Replace(" Level", ""));
				info.Name  = GPI.PROP_ANALOG + lastNum;
				info.Value = info.OrgValue;
			}
			else if (Regex.IsMatch(info.OrgName, "^Digital [0-9]+ Up/Down (Max|Min|Step)$") ||
				Regex.IsMatch(info.OrgName, "^Analog [0-9]+ (Max|Min|Step)$"))
			{
				// Skip
			}
			else
			{
				return null;
			}
			return info;	
		}
	}

	#endregion GPI

	#region GPO

	internal class GPOPropertyConverter
	{
		/// <summary>
		/// Maps GPO outputs whose original names are bare numbers.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgName == "Name")
			{
				info.Name  = Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
			}
			else if (Regex.IsMatch(info.OrgName, "^[0-9]+$"))
			{
				// Parsing drops leading zeros, so "05" and "5" both give GPO.PROP_OUTPUT + 5.
				int lastIndex = int.Parse(info.OrgName);
				info.Name  = GPO.PROP_OUTPUT + lastIndex;
				info.Value = info.OrgValue;
			}
			else
			{
				return null;
			}
			return info;	
		}

	}
	#endregion GPO

	#region Serialin

	internal class SerialinPropertyConverter
	{
		/// <summary>
		/// Maps serial input entries, parsing the index after "SerialInput ". Any other name except
		/// "Name" is dropped.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgName == "Name")
			{
				info.Name  = Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
			}
			else if (Regex.IsMatch(info.OrgName, "^SerialInput [0-9]+$"))
			{
				int lastIndex = int.Parse(info.OrgName.Replace("SerialInput ", ""));
				info.Name  = Serialin.PROP_INPUT + lastIndex;
				info.Value = info.OrgValue;
			}
			else
			{
				return null;
			}
			return info;	
		}
	}

	#endregion Serialin

	#region Serialout

	internal class SerialoutPropertyConverter
	{
		/// <summary>
		/// Maps serial output entries, parsing the index after "SerialOutput ". Any other name
		/// except "Name" is dropped.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgName == "Name")
			{
				info.Name  = Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
			}
			else if (Regex.IsMatch(info.OrgName, "^SerialOutput [0-9]+$"))
			{
				int lastIndex = int.Parse(info.OrgName.Replace("SerialOutput ", ""));
				info.Name  = Serialout.PROP_OUTPUT + lastIndex;
				info.Value = info.OrgValue;
			}
			else
			{
				return null;
			}
			return info;	
		}

	}
	#endregion Serialout

	#region Crossover

	// LinkLowToHi, LinkLowToMid1, LinkMid1ToHi, LinkMid2ToHi, LinkMid1ToMid2
	internal class CrossoverPropertyConverter
	{
		/// <summary>
		/// The link entries depend on TypeNumber: type 0 has one link, type 1 has two and type 2
		/// has three, renumbered from 1. A link name that does not fit the entry's type reaches
		/// none of the other branches and returns null.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgName == "Name")
			{
				info.Name  = Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
			}
			else if (info.TypeNumber == 0 && info.OrgName == "LinkLowToHi")
			{
				info.Name  = Crossover.PROP_LINK + "1";
				info.Value = info.OrgValue;
				// -1 sorts the link entries ahead of ordinary properties at the default 0, but
				// behind the label at -9999.
				info.SortIndex = -1;
			}
			else if (info.TypeNumber == 1 && info.OrgName == "LinkLowToMid1")
			{
				info.Name  = Crossover.PROP_LINK + "1";
				info.Value = info.OrgValue;
				info.SortIndex = -1;
			}
			else if (info.TypeNumber == 1 && info.OrgName == "LinkMid1ToHi")
			{
				info.Value = info.OrgValue;
				info.Name  = Crossover.PROP_LINK + "2";
				info.SortIndex = -1;
			}
			else if (info.TypeNumber == 2 && info.OrgName == "LinkLowToMid1")
			{
				info.Name  = Crossover.PROP_LINK + "1";
				info.Value = info.OrgValue;
				info.SortIndex = -1;
			}
			else if (info.TypeNumber == 2 && info.OrgName == "LinkMid1ToMid2")
			{
				info.Name  = Crossover.PROP_LINK + "2";
				info.Value = info.OrgValue;
				info.SortIndex = -1;
			}
			else if (info.TypeNumber == 2 && info.OrgName == "LinkMid2ToHi")
			{
				info.Name  = Crossover.PROP_LINK + "3";
				info.Value = info.OrgValue;
				info.SortIndex = -1;
			}
			else if (info.OrgName == "LowType")
			{
				info.Name  = Crossover.PROP_LOW_TYPE;
				// Filter types go through ConvertTypeValue, which yields null for an unlisted
				// code; the entry is still kept, with a null Value.
				info.Value = ConvertTypeValue(info.OrgValue);
			}
			else if (info.OrgName == "LowFreq")
			{
				info.Name  = Crossover.PROP_LOW_FREQ;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "LowPolarity")
			{
				info.Name  = Crossover.PROP_LOW_POLARITY;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "LowMute")
			{
				info.Name  = Crossover.PROP_LOW_MUTE;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Mid1Type1")
			{
				info.Name  = Crossover.PROP_MID1_TYPE1;
				info.Value = ConvertTypeValue(info.OrgValue);
			}
			else if (info.OrgName == "Mid1Type2")
			{
				info.Name  = Crossover.PROP_MID1_TYPE2;
				info.Value = ConvertTypeValue(info.OrgValue);
			}
			else if (info.OrgName == "Mid1Freq1")
			{
				info.Name  = Crossover.PROP_MID1_FREQ1;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Mid1Freq2")
			{
				info.Name  = Crossover.PROP_MID1_FREQ2;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Mid1Polarity")
			{
				info.Name  = Crossover.PROP_MID1_POLARITY;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Mid1Mute")
			{
				info.Name  = Crossover.PROP_MID1_MUTE;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Mid2Type1")
			{
				info.Name  = Crossover.PROP_MID2_TYPE1;
				info.Value = ConvertTypeValue(info.OrgValue);
			}
			else if (info.OrgName == "Mid2Type2")
			{
				info.Name  = Crossover.PROP_MID2_TYPE2;
				info.Value = ConvertTypeValue(info.OrgValue);
			}
			else if (info.OrgName == "Mid2Freq1")
			{
				info.Name  = Crossover.PROP_MID2_FREQ1;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Mid2Freq2")
			{
				info.Name  = Crossover.PROP_MID2_FREQ2;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Mid2Polarity")
			{
				info.Name  = Crossover.PROP_MID2_POLARITY;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Mid2Mute")
			{
				info.Name  = Crossover.PROP_MID2_MUTE;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "HiType")
			{
				info.Name  = Crossover.PROP_HIGH_TYPE;
				info.Value = ConvertTypeValue(info.OrgValue);
			}
			else if (info.OrgName == "HiFreq")
			{
				info.Name  = Crossover.PROP_HIGH_FREQ;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "HiPolarity")
			{
				info.Name  = Crossover.PROP_HIGH_POLARITY;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "HiMute")
			{
				info.Name  = Crossover.PROP_HIGH_MUTE;
				info.Value = info.OrgValue;
			}
			else
			{
				return null;
			}
			return info;	
		}

		/// <summary>
		/// Turns a filter code of the form Family_Order into display text, with a space before the
		/// order. For example, "LinkwitzRiley_24" gives "Linkwitz-Riley 24" and "Butterworth_06"
		/// gives "Butterworth 6".
		/// </summary>
		public static string ConvertTypeValue(string orgValue)
		{
			if (orgValue == "Butterworth_06")
			{
				return "Butterworth 6";
			}
			else if (orgValue == "Butterworth_12")
			{
				return "Butterworth 12";
			}
			else if (orgValue == "Butterworth_18")
			{
				return "Butterworth 18";
			}
			else if (orgValue == "Butterworth_24")
			{
				return "Butterworth 24";
			}
			else if (orgValue == "Butterworth_36")
			{
				return "Butterworth 36";
			}
			else if (orgValue == "Butterworth_48")
			{
				return "Butterworth 48";
			}
			else if (orgValue == "Bessel_12")
			{
				return "Bessel 12";
			}
			else if (orgValue == "Bessel_18")
			{
				return "Bessel 18";
			}
			else if (orgValue == "Bessel_24")
			{
				return "Bessel 24";
			}
			else if (orgValue == "Bessel_36")
			{
				return "Bessel 36";
			}
			else if (orgValue == "Bessel_48")
			{
				return "Bessel 48";
			}
			else if (orgValue == "LinkwitzRiley_12")
			{
				return "Linkwitz-Riley 12";
			}
			else if (orgValue == "LinkwitzRiley_18")
			{
				return "Linkwitz-Riley 18";
			}
			else if (orgValue == "LinkwitzRiley_24")
			{
				return "Linkwitz-Riley 24";
			}
			else if (orgValue == "LinkwitzRiley_36")
			{
				return "Linkwitz-Riley 36";
			}
			else if (orgValue == "LinkwitzRiley_48")
			{
				return "Linkwitz-Riley 48";
			}
			// Any code not listed, including null, returns null.
			return null;
		}
	}

	#endregion Crossover

	#region GraphicEQ

	internal class GraphicEQPropertyConverter
	{
		/// <summary>
		/// Maps GraphicEQ settings. Band entries keep their original number text after the new
		/// prefix.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgName == "Name")
			{
				info.Name  = Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Bypass All")
			{
				info.Name  = GraphicEQ.PROP_BYPASS;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Mute")
			{
				info.Name  = GraphicEQ.PROP_MUTE;
				info.Value = info.OrgValue;
			}	
			else if (Regex.IsMatch(info.OrgName, "^Freq. [0-9]+$"))
			{
				// Only the prefix is swapped, so "Freq. 10" becomes GraphicEQ.PROP_FREQ + "10"
				// without parsing the number.
				info.Name  = info.OrgName.Replace("Freq. ", GraphicEQ.PROP_FREQ);
				info.Value = info.OrgValue;
			}
			else
			{
				return null;
			}
			return info;	
		}
	}

	#endregion GraphicEQ

	#region ToneCEQ

	internal class ToneCEQPropertyConverter
	{
		/// <summary>
		/// Maps the three tone bands and their bypass switches one to one. Any other name except
		/// "Name" returns null.
		/// </summary>
		public static PropertyInfo Convert(PropertyInfo info)
		{
			if (info.OrgName == "Name")
			{
				info.Name  = Global.PROP_COMMON_LABEL;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "LOW")
			{
				info.Name  = ToneCEQ.PROP_LOW;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "MID")
			{
				info.Name  = ToneCEQ.PROP_MID;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "HIGH")
			{
				info.Name  = ToneCEQ.PROP_HIGH;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Bypass LOW")
			{
				info.Name  = ToneCEQ.PROP_BYPASS_LOW;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Bypass MID")
			{
				info.Name  = ToneCEQ.PROP_BYPASS_MID;
				info.Value = info.OrgValue;
			}
			else if (info.OrgName == "Bypass HIGH")
			{
				info.Name  = ToneCEQ.PROP_BYPASS_HIGH;
				info.Value = info.OrgValue;
			}
			else
			{
				return null;
			}
			return info;	
		}
	}

	#endregion ToneCEQ
}
