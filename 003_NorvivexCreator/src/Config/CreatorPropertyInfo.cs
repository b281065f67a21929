/*
 * Describes one editable property of a creator object and builds it from an XML element. Parse
 * reads the element's attributes first. Once every attribute has been read, it converts Value,
 * Min, Max and Step to ValueType, then reads the Description, NetList and linkable-object
 * children. Text fields have their bank and control number tokens replaced by the one-based
 * indices passed in. Shared linkable-object lists come from the two static dictionaries, which
 * ParseLinkableObjects must fill beforehand or key references add nothing. The two Clone overloads
 * copy a property, and one of them also substitutes a template string in the name, display name
 * and string value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Norvivex.Creator.General;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
	public class CreatorPropertyInfo: IObjectInfo
	{
		/// <summary>
		/// Shared by every instance: maps a key attribute to a list of linkable control objects. It
		/// is null until ParseLinkableObjects fills it. Parse copies the listed entries, not the
		/// list itself, into each property that names the key.
		/// </summary>
		public static Dictionary<string, List<LinkableObjectInfo>> LinkableControlDictionary;
		/// <summary>
		/// Works like the control dictionary, but holds the lists read from LinkableSnapObjects
		/// elements.
		/// </summary>
		public static Dictionary<string, List<LinkableObjectInfo>> LinkableSnapshotDictionary;
		/// <summary>
		/// Token replaced by the one-based bank number, e.g. bankIndex 0 turns "Bank {$BN}" into
		/// "Bank 1".
		/// </summary>
		const string BankNumberSymbol = "{$BN}";
		/// <summary>
		/// Start of every control number token; ReplaceCn checks the character after it to tell
		/// {$CN} from the offset form {$CN+n}.
		/// </summary>
		const string ControlNumberSymbolPrefix = "{$CN";
		const string ControlNumberSymbol = "{$CN}";

		string treeText;
		/// <summary>
		/// Sets the defaults used when the XML omits an attribute: two new empty link lists and
		/// format "0.0". Copying, both browsing flags and step rounding are on; read-only, dynamic
		/// read-only, dirty-flag bypass and drop denial are off; everything else is null.
		/// </summary>
		public CreatorPropertyInfo()
		{
			LinkableSnapshotInfoList = new List<LinkableObjectInfo>();
			LinkableControlInfoList = new List<LinkableObjectInfo>();

			StringFormat = "0.0";
			AllowCopy = true;
			BrowsableTree = true;
			Browsable = true;
			RoundStep = true;
			DenyDropToPanelObject = false;
			NetListIndex3 = null;
			NetListIndex2 = null;
			NetListIndex1 = null;
			Description = null;
			MaxStr = null;
			MinStr = null;
			Converter = null;

			HasDynamicReadOnly = false;
			ReadOnly = false;
			IgnoreDirtyFlag = false;

			Category = null;
			ValueType = null;
			Name = null;
			Step = null;
			Max = null;
			Min = null;
			Value = null;
			DisplayMeasure = null;
			DisplayName = null;
		}

		public bool AllowCopy { get; set; }

		public bool Browsable { get; set; }

		public bool BrowsableTree { get; set; }

		public string Category { get; set; }

		public string Converter { get; set; }

		public string Description { get; set; }

		public string DisplayMeasure { get; set; }

		public string DisplayName { get; set; }

		public List<LinkableObjectInfo> LinkableControlInfoList { get; set; }

		public List<LinkableObjectInfo> LinkableSnapshotInfoList { get; set; }

		public object Max { get; set; }

		public string MaxStr { get; set; }

		public object Min { get; set; }

		public string MinStr { get; set; }

		public string Name { get; set; }

		// Added for the ability for certain controls to dynamically set Readonly and the ability to bypass IsDirty flagging.
		public bool HasDynamicReadOnly { get; set; }

		public bool IgnoreDirtyFlag { get; set; }

		public string NetListIndex1 { get; set; }

		public string NetListIndex2 { get; set; }

		public string NetListIndex3 { get; set; }

		public string[] PropertyAttributes { get; set; }

		public bool ReadOnly { get; set; }

		public bool RoundStep { get; set; }

		public bool DenyDropToPanelObject { get; set; }

		public int[] SoipIndices { get; set; }

		public object Step { get; set; }

		public string StringFormat { get; set; }

		/// <summary>
		/// Falls back to DisplayName while no tree text has been set. Clone copies the backing
		/// field, not this result, so a clone keeps falling back too.
		/// </summary>
		public string TreeText
		{
			get { return this.treeText ?? this.DisplayName; }
			set { this.treeText = value; }
		}

		public object Value { get; set; }

		public Type ValueType { get; set; }

		/// <summary>
		/// Returns null for a null node. An index of -1 or less leaves its replacement as an empty
		/// string, so its tokens are removed rather than left in place; any other index appears
		/// one-based.
		/// </summary>
		public static CreatorPropertyInfo Parse(XmlNode xmlNode, int bankIndex, int controlIndex)
		{
			if (xmlNode == null)
				return null;

			var replaceBn = "";
			var replaceCn = "";
			if (bankIndex > -1)
			{
				replaceBn = (bankIndex + 1).ToString();
			}
			if (controlIndex > -1)
			{
				replaceCn = (controlIndex + 1).ToString();
			}
			var info = new CreatorPropertyInfo();
			if (xmlNode.Attributes != null)
			{
				// Attribute names are matched ignoring case. minValue, maxValue, stepValue,
				// converter, stringFormat, minStr and maxStr are stored without token replacement.
				// Boolean attributes go through Boolean.Parse, which throws on text other than
				// true or false.
				foreach (XmlAttribute attr in xmlNode.Attributes)
				{
					if (StringUtil.EqualsIgnoreCase(attr.Name, "displayName"))
					{
						info.DisplayName = ReplaceBnCn(attr.Value, replaceBn, replaceCn);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "displayMeasure"))
					{
						info.DisplayMeasure = ReplaceBnCn(attr.Value, replaceBn, replaceCn);
					}
					if (StringUtil.EqualsIgnoreCase(attr.Name, "treeText"))
					{
						info.treeText = ReplaceBnCn(attr.Value, replaceBn, replaceCn);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "name"))
					{
						info.Name = ReplaceBnCn(attr.Value, replaceBn, replaceCn);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "value"))
					{
						info.Value = ReplaceBnCn(attr.Value, replaceBn, replaceCn);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "minValue"))
					{
						info.Min = attr.Value;
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "maxValue"))
					{
						info.Max = attr.Value;
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "stepValue"))
					{
						info.Step = attr.Value;
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "valueType"))
					{
						// Type.GetType returns null for a name it cannot resolve, which leaves
						// Value, Min, Max and Step as raw strings below.
						info.ValueType = Type.GetType(attr.Value);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "category"))
					{
						info.Category = ReplaceBnCn(attr.Value, replaceBn, replaceCn);
					}
					else if (attr.Name.ToLower() == "propertyattributes")
					{
						// Comma-separated list with whitespace trimmed from each entry, e.g. "a,
						// b" becomes ["a", "b"].
						info.PropertyAttributes = attr.Value.Split(',').Select(x => x.Trim()).ToArray();
					}
					else if (attr.Name.ToLower() == "soipindices")
					{
						// Each entry may hold tokens, e.g. "{$CN+1}" with controlIndex 2 becomes
						// 4. An entry that is not an integer after replacement makes int.Parse
						// throw.
						info.SoipIndices = attr.Value.Split(',').Select(x => ParseBnCnInt(x, replaceBn, replaceCn)).ToArray();
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "readOnly"))
					{
						info.ReadOnly = Boolean.Parse(attr.Value);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "hasDynamicReadOnly"))
					{
						info.HasDynamicReadOnly = Boolean.Parse(attr.Value);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "ignoreFlag"))
					{
						info.IgnoreDirtyFlag = Boolean.Parse(attr.Value);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "browsable"))
					{
						info.Browsable = Boolean.Parse(attr.Value);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "browsableTree"))
					{
						info.BrowsableTree = Boolean.Parse(attr.Value);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "allowCopy"))
					{
						info.AllowCopy = Boolean.Parse(attr.Value);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "converter"))
					{
						info.Converter = attr.Value;
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "stringFormat"))
					{
						info.StringFormat = attr.Value;
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "minStr"))
					{
						info.MinStr = attr.Value;
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "maxStr"))
					{
						info.MaxStr = attr.Value;
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "roundStep"))
					{
						info.RoundStep = Boolean.Parse(attr.Value);
					}
					else if (StringUtil.EqualsIgnoreCase(attr.Name, "denyDropToPanelObject"))
					{
						info.DenyDropToPanelObject = Boolean.Parse(attr.Value);
					}
				}

				// Conversion runs only after the whole attribute loop, so valueType may appear
				// before or after the values. With System.Int32, for example, the string "10"
				// becomes the int 10; text the converter cannot read throws.
				if (info.ValueType != null)
				{
					if (info.Value != null)
					{
						info.Value = TypeDescriptor.GetConverter(info.ValueType).ConvertFromString(info.Value.ToString());
					}
					if (info.Min != null)
					{
						info.Min = TypeDescriptor.GetConverter(info.ValueType).ConvertFromString(info.Min.ToString());
					}
					if (info.Max != null)
					{
						info.Max = TypeDescriptor.GetConverter(info.ValueType).ConvertFromString(info.Max.ToString());
					}
					if (info.Step != null)
					{
						info.Step = TypeDescriptor.GetConverter(info.ValueType).ConvertFromString(info.Step.ToString());
					}
				}

				// When several Description children exist, the last one wins.
				foreach (XmlNode node in xmlNode)
				{
					if (StringUtil.EqualsIgnoreCase(node.Name, "Description"))
					{
						info.Description = ReplaceBnCn(node.InnerText, replaceBn, replaceCn);
					}
				}
				// Each NetList child's index1, index2 and index3 attributes overwrite earlier
				// values, with tokens replaced.
				foreach (XmlNode node in xmlNode)
				{
					if (StringUtil.EqualsIgnoreCase(node.Name, "NetList"))
					{
						foreach (XmlAttribute attr in node.Attributes)
						{
							if (StringUtil.EqualsIgnoreCase(attr.Name, "index1"))
							{
								info.NetListIndex1 = ReplaceBnCn(attr.Value, replaceBn, replaceCn);
							}
							else if (StringUtil.EqualsIgnoreCase(attr.Name, "index2"))
							{
								info.NetListIndex2 = ReplaceBnCn(attr.Value, replaceBn, replaceCn);
							}
							else if (StringUtil.EqualsIgnoreCase(attr.Name, "index3"))
							{
								info.NetListIndex3 = ReplaceBnCn(attr.Value, replaceBn, replaceCn);
							}
						}
					}
				}
			}

			// Linkable objects come first from a shared list named by the key attribute, then from
			// inline CreatorObject children appended after it. Entries taken from the dictionary
			// are the same LinkableObjectInfo instances, not copies.
			foreach (XmlNode node in xmlNode)
			{
				if (StringUtil.EqualsIgnoreCase(node.Name, "LinkableControlObjects"))
				{
					foreach (XmlAttribute attr in node.Attributes)
					{
						if (StringUtil.EqualsIgnoreCase(attr.Name, "key"))
						{
							// A key that is unknown, or looked up before ParseLinkableObjects has
							// run, adds nothing.
							if (LinkableControlDictionary != null && LinkableControlDictionary.ContainsKey(attr.Value))
							{
								info.LinkableControlInfoList.AddRange(LinkableControlDictionary[attr.Value]);
							}
						}
					}
					foreach (XmlNode n in node)
					{
						if (StringUtil.EqualsIgnoreCase(n.Name, "CreatorObject"))
						{
							var linkInfo = LinkableObjectInfo.Parse(n);
							if (linkInfo != null)
							{
								info.LinkableControlInfoList.Add(linkInfo);
							}
						}
					}
				}
				else if (StringUtil.EqualsIgnoreCase(node.Name, "LinkableSnapObjects"))
				{
					foreach (XmlAttribute attr in node.Attributes)
					{
						if (StringUtil.EqualsIgnoreCase(attr.Name, "key"))
						{
							if (LinkableSnapshotDictionary != null && LinkableSnapshotDictionary.ContainsKey(attr.Value))
							{
								info.LinkableSnapshotInfoList.AddRange(LinkableSnapshotDictionary[attr.Value]);
							}
						}
					}
					foreach (XmlNode n in node)
					{
						if (StringUtil.EqualsIgnoreCase(n.Name, "CreatorObject"))
						{
							var linkInfo = LinkableObjectInfo.Parse(n);
							if (linkInfo != null)
							{
								info.LinkableSnapshotInfoList.Add(linkInfo);
							}
						}
					}
				}
			}
			return info;
		}

		/// <summary>
		/// Rebuilds both static dictionaries from LinkableObjects.xml, resolved against the current
		/// working directory; it must run before Parse for key references to resolve. Each
		/// LinkableControlObjects or LinkableSnapObjects element needs a key attribute: a missing
		/// one throws when its Value is read, and a repeated key makes Dictionary.Add throw.
		/// </summary>
		public static void ParseLinkableObjects()
		{
			LinkableControlDictionary = new Dictionary<string, List<LinkableObjectInfo>>();
			LinkableSnapshotDictionary = new Dictionary<string, List<LinkableObjectInfo>>();

			var doc = new XmlDocument();
			doc.Load("LinkableObjects.xml");
			foreach (XmlNode node in doc["LinkableObjects"])
			{
				if (StringUtil.EqualsIgnoreCase(node.Name, "LinkableControlObjects"))
				{
					var list = new List<LinkableObjectInfo>();
					if (node.Attributes != null)
					{
						var key = node.Attributes["key"].Value;
						foreach (XmlNode n in node)
						{
							if (StringUtil.EqualsIgnoreCase(n.Name, "CreatorObject"))
							{
								var info = LinkableObjectInfo.Parse(n);
								if (info != null)
								{
									list.Add(info);
								}
							}
						}
						LinkableControlDictionary.Add(key, list);
					}
				}
				else if (StringUtil.EqualsIgnoreCase(node.Name, "LinkableSnapObjects"))
				{
					var list = new List<LinkableObjectInfo>();
					if (node.Attributes != null)
					{
						var key = node.Attributes["key"].Value;

						foreach (XmlNode n in node)
						{
							if (StringUtil.EqualsIgnoreCase(n.Name, "CreatorObject"))
							{
								var info = LinkableObjectInfo.Parse(n);
								if (info != null)
								{
									list.Add(info);
								}
							}
						}
						LinkableSnapshotDictionary.Add(key, list);
					}
				}
			}
		}

		/// <summary>
		/// Copies every field, replacing templateString with newString in DisplayName, Name and a
		/// string Value; DisplayName and Name must be non-null. For example, template "{1}" and new
		/// string "2" turn name "gain{1}" into "gain2". The link lists are new lists holding the
		/// same entries with nulls skipped, and the two arrays are shared with the source.
		/// </summary>
		public CreatorPropertyInfo Clone(string templateString, string newString)
		{
			var info = new CreatorPropertyInfo();
			info.DisplayName = DisplayName.Replace(templateString, newString);
			info.DisplayMeasure = DisplayMeasure;
			info.treeText = this.treeText;
			info.Name = Name.Replace(templateString, newString);
			if (Value is string)
			{
				var temp = ((string)Value).Replace(templateString, newString);
				info.Value = temp;
			}
			else
			{
				info.Value = Value;
			}
			info.Min = Min;
			info.Max = Max;
			info.IgnoreDirtyFlag = IgnoreDirtyFlag;
			info.Step = Step;
			info.ValueType = ValueType;
			info.Category = Category;

			info.HasDynamicReadOnly = HasDynamicReadOnly;
			info.ReadOnly = ReadOnly;
			info.Browsable = Browsable;
			info.BrowsableTree = BrowsableTree;
			info.AllowCopy = AllowCopy;
			info.Converter = Converter;
			info.StringFormat = StringFormat;
			info.MinStr = MinStr;
			info.MaxStr = MaxStr;
			info.RoundStep = RoundStep;
			info.DenyDropToPanelObject = DenyDropToPanelObject;
			info.NetListIndex1 = NetListIndex1;
			info.NetListIndex2 = NetListIndex2;
			info.NetListIndex3 = NetListIndex3;
			info.PropertyAttributes = PropertyAttributes;
			info.SoipIndices = SoipIndices;

			foreach (var linkInfo in LinkableControlInfoList.Where(linkInfo => linkInfo != null))
			{
				info.LinkableControlInfoList.Add(linkInfo);
			}
			foreach (var linkInfo in LinkableSnapshotInfoList.Where(linkInfo => linkInfo != null))
			{
				info.LinkableSnapshotInfoList.Add(linkInfo);
			}
			return info;
		}
		/// <summary>
		/// Makes the same copy without any text replacement. A change to an element of
		/// PropertyAttributes or SoipIndices is seen by both instances.
		/// </summary>
		public CreatorPropertyInfo Clone()
		{
			var info = new CreatorPropertyInfo
			{
				DisplayName = DisplayName,
				DisplayMeasure = DisplayMeasure,
				treeText = this.treeText,
				Name = Name,
				Value = Value,
				Min = Min,
				Max = Max,
				Step = Step,
				ValueType = ValueType,
				Category = Category,
				HasDynamicReadOnly = HasDynamicReadOnly,
				ReadOnly = ReadOnly,
				IgnoreDirtyFlag = IgnoreDirtyFlag,
				Browsable = Browsable,
				BrowsableTree = BrowsableTree,
				AllowCopy = AllowCopy,
				Converter = Converter,
				StringFormat = StringFormat,
				MinStr = MinStr,
				MaxStr = MaxStr,
				RoundStep = RoundStep,
				DenyDropToPanelObject = DenyDropToPanelObject,
				NetListIndex1 = NetListIndex1,
				NetListIndex2 = NetListIndex2,
				NetListIndex3 = NetListIndex3,
				PropertyAttributes = PropertyAttributes,
				SoipIndices = SoipIndices,
			};

			foreach (var linkInfo in this.LinkableControlInfoList.Where(linkInfo => linkInfo != null))
			{
				info.LinkableControlInfoList.Add(linkInfo);
			}
			foreach (var linkInfo in this.LinkableSnapshotInfoList.Where(linkInfo => linkInfo != null))
			{
				info.LinkableSnapshotInfoList.Add(linkInfo);
			}
			return info;
		}

		public override string ToString()
		{
			return Name + ", " + Value;
		}

		/// <summary>
		/// Trims before substituting, so " {$CN} " parses like "{$CN}".
		/// </summary>
		static int ParseBnCnInt(string value, string replaceBn, string replaceCn)
		{
			return int.Parse(ReplaceBnCn(value.Trim(), replaceBn, replaceCn));
		}

		/// <summary>
		/// Returns the input unchanged when it or either replacement is null; otherwise bank tokens
		/// are replaced before control tokens.
		/// </summary>
		static string ReplaceBnCn(string val, string newBN, string newCN)
		{
			var retVal = val;
			if (retVal == null || newBN == null || newCN == null)
			{
				return retVal;
			}

			retVal = ReplaceBn(retVal, newBN);
			retVal = ReplaceCn(retVal, newCN);

			return retVal;
		}
		static string ReplaceBn(string retVal, string newBN)
		{
			while (0 <= retVal.IndexOf(BankNumberSymbol))
			{
				retVal = retVal.Replace(BankNumberSymbol, newBN);
			}
			return retVal;
		}
		/// <summary>
		/// Each pass works on the first {$CN occurrence. {$CN} replaces all plain tokens at once,
		/// and {$CN+n} replaces that one token with the sum. Any other form, or an offset that
		/// cannot be computed, ends the loop and leaves that token and later ones as they are.
		/// </summary>
		static string ReplaceCn(string retVal, string newCN)
		{
			while (true)
			{
				var index = retVal.IndexOf(ControlNumberSymbolPrefix);
				var end = index + ControlNumberSymbolPrefix.Length;
				// Stops when no token is left, or when the prefix ends the string with no
				// character after it to inspect.
				if (index < 0 || retVal.Length <= end)
				{
					break;
				}

				switch (retVal[end])
				{
				case '}':
					retVal = retVal.Replace(ControlNumberSymbol, newCN);
					continue;
				case '+':
					var replaced = ReplaceCnPlus(retVal, index, end + 1, newCN);
					if (replaced == retVal)
					{
						// Unchanged text means the offset form could not be resolved. This break
						// leaves the switch, and the break below then ends the loop instead of
						// matching the same token again.
						break;
					}
					retVal = replaced;
					continue;
				}
				break;
			}
			return retVal;
		}
		/// <summary>
		/// at is where {$CN starts and end is just after the '+'. The token needs one or more
		/// digits followed by '}', and newCN must parse as an integer; otherwise the text is
		/// returned unchanged. For example, "Out {$CN+4}" with newCN "3" gives "Out 7", while an
		/// empty newCN fails the parse and the token stays.
		/// </summary>
		static string ReplaceCnPlus(string retVal, int at, int end, string newCN)
		{
			var start = end;
			while (end < retVal.Length && '0' <= retVal[end] && retVal[end] <= '9')
			{
				end++;
			}
			if (end == start)
			{
				return retVal;
			}

			if (end >= retVal.Length || '}' != retVal[end])
			{
				return retVal;
			}

			int newCnInt;
			if (!int.TryParse(newCN, out newCnInt))
			{
				return retVal;
			}

			int oldCnInt;
			if (!int.TryParse(retVal.Substring(start, end - start), out oldCnInt))
			{
				return retVal;
			}

			return retVal.Substring(0, at) + (newCnInt + oldCnInt).ToString() + retVal.Substring(end + 1);
		}
	}
}
