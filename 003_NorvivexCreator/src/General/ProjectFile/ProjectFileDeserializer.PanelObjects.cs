#region Using Directives

using Norvivex.Creator.Converters;
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using RCGroup = Norvivex.Creator.PanelObjects.RCGroups.RCGroup;
using Timer = Norvivex.Creator.PanelObjects.Timers.Timer;

#endregion Using Directives

namespace Norvivex.Creator.General.ProjectFile
{
	// General.PanelObject is the older base; the project file names the newer one.
	using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

	/// <summary>
	/// ProjectFileDeserializer is a helper class that is directed by the ProjectFile to
	/// deserialize the necessary information from a <see cref="XmlNode"/>.  It is done
	/// this  way as it makes more sense to give the individual objects full control over
	/// their own serialization functions.
	/// </summary>
	internal static partial class ProjectFileDeserializer
	{
		/// <summary>
		/// This method finds the target node ID in a array of NodeIDs
		/// and return its replacement if it is a client node (ARC_Node 4).
		/// When docked VGA-1 will have replaced VGA-1 so a change
		/// is required in a zone PortLink.
		/// </summary>
		/// <param name="targetId">The target node ID</param>
		/// <param name="oldFileNodeIdList">The array of Node IDs from the old project linked file</param>
		/// <returns>The new Node ID for an ARC node.</returns>
		private static string GetReassignNodeIDFromAssignment(string targetId, string[] oldFileNodeIdList)
		{

			// The match is made by position: index i in the old list is assumed to refer to the
			// same node as fileNodeSearchList[i]. The two arrays must therefore be parallel and at
			// least as long as each other, or an IndexOutOfRange is thrown.
			for (int i = 0; i < oldFileNodeIdList.Length; i++)
			{
				if (oldFileNodeIdList[i].Equals(targetId))
				{
					if (fileNodeSearchList[i].OwnerDSP is Gonzo ownerDSP && ownerDSP.IsPowerShareX)
					{
						// If the new project does not have the old VGA node because it was a Disabled PSX node
						// we need to use the one that replaced it 
						// look it up using the old node ID from the old project
						if (ownerDSP.IsOldVersionPsx)
						{
							// Look up the node again using an old version of the node ID not the updated one
							// we know it is the right node because we found it based on index not other node ids.
							return fileNodeSearchList[i].NodeID;
						}
					}
				}
			}
			// The ID comes back unchanged when it is absent, or when its owner is not an
			// old-version PowerShareX Gonzo.
			return targetId;
		}

		private static bool IsPSXNode(XmlNode xmlNode)
		{
			XmlAttribute attr = xmlNode.Attributes["gonzoNodeID"];
			if (attr is not null)
			{
				// Throws KeyNotFoundException if gonzoNodeID is not already a key in
				// nodeDictionary, so nodes must be registered before this check runs.
				if (nodeDictionary[attr.Value] is Gonzo gonzoNode)
				{
					if (gonzoNode.IsPowerShareX)
					{
						return true;
					}
				}
			}
			return false;
		}

		public static void GetTypeAndPortCount(XmlNode xmlNode, out int typeNumber, out int inPorts, out int outPorts)
		{
			// Default output settings
			typeNumber = -1;
			inPorts    = -1;
			outPorts   = -1;

			if (xmlNode.Attributes is not null)
			{
				// Normalize legacy class names
				string typeName = xmlNode.Attributes["className"].Value;
				// Old files wrote class names without the dot. They are rewritten so the
				// exact-name comparisons below still match, for example
				// "NorvivexCreator.Nodes.Gain" becomes "Norvivex.Creator.Nodes.Gain".
				if (typeName.StartsWith("NorvivexCreator") ||
					typeName.StartsWith("Norvivex.CreatorNodes"))
				{
					typeName = typeName.Replace("NorvivexCreator", "Norvivex.Creator");
					typeName = typeName.Replace("CreatorNodes", "Creator.Nodes");
				}
				// Missing attributes yield -1. int.Parse throws on a present but non-numeric
				// value.
				typeNumber = xmlNode.Attributes["typeNumber"] == null ? -1 : int.Parse(xmlNode.Attributes["typeNumber"].Value);
				inPorts    = xmlNode.Attributes["inPorts"] == null ? -1 : int.Parse(xmlNode.Attributes["inPorts"].Value);
				outPorts   = xmlNode.Attributes["outPorts"] == null ? -1 : int.Parse(xmlNode.Attributes["outPorts"].Value);

				// Some node can no longer use the typeNumber to specify port sizes
				if (typeName.Equals("Norvivex.Creator.Nodes.Gain") ||
					typeName.Equals("Norvivex.Creator.Nodes.SSelector") ||
					typeName.Equals("Norvivex.Creator.Nodes.STDMixer") ||
					typeName.Equals("Norvivex.Creator.Nodes.MatrixMixer") ||
					typeName.Equals("Norvivex.Creator.Nodes.Router"))
				{
					// When we deserialize 4.5 in version 5.0 we ignore the typenumber
					if (typeNumber != -1 && inPorts != -1)
					{
						 // Files that carry explicit port counts keep those counts. The type
						 // number collapses to 0, except SSelector with more than one output,
						 // which becomes 1.
						 typeNumber = typeName.Equals("Norvivex.Creator.Nodes.SSelector") && outPorts > 1 ? 1 : 0;
					}
				}

				// If this is a preversion 4.5 project file, then
				// we need to make up for a small mistake in 4.4
				// where ports were not accessible (configured) on
				// these nodes.
				if (inPorts == -1 && outPorts == -1)
				{
					if (typeName.Equals("Norvivex.Creator.Nodes.Gain"))
					{
						// Any type number other than 0 leaves both ports at -1, and typeNumber is
						// still forced to 0.
						switch (typeNumber)
						{
							case 0:
								 inPorts = 1;
								outPorts = 1;
								break;
						}
						typeNumber = 0;
						return;
					}

					if (typeName.Equals("Norvivex.Creator.Nodes.SSelector"))
					{
						// Legacy SSelector numbers 0 to 3 are single-output selectors and map to
						// type 0. Numbers 4 to 6 are dual-output and map to type 1. An unknown
						// number leaves the ports at -1 and keeps the original type number.
						switch (typeNumber)
						{
							case 0:
								 inPorts = 2;
								outPorts = 1;
								typeNumber = 0;
								break;

							case 1:
								inPorts = 4;
								outPorts = 1;
								typeNumber = 0;
								break;

							case 2:
								 inPorts = 8;
								outPorts = 1;
								typeNumber = 0;
								break;

							case 3:
								inPorts = 16;
								outPorts = 1;
								typeNumber = 0;
								break;

							case 4:
								 inPorts = 8;
								outPorts = 2;
								typeNumber = 1;
								break;

							case 5:
								inPorts = 16;
								outPorts = 2;
								typeNumber = 1;
								break;

							case 6:
								inPorts = 32;
								outPorts = 2;
								typeNumber = 1;
								break;
						}

						return;
					}

					if (typeName.Equals("Norvivex.Creator.Nodes.MatrixMixer"))
					{
						switch (typeNumber)
						{
							case 0:
								inPorts = 4;
								outPorts = 4;
								break;

							case 1:
								inPorts = 8;
								outPorts = 8;
								break;

							case 2:
								inPorts = 16;
								outPorts = 16;
								break;
						}
						// An unlisted legacy MatrixMixer number leaves the ports at -1 while still
						// resetting the type to 0.
						typeNumber = 0;
						return;
					}

					if (typeName.Equals("Norvivex.Creator.Nodes.STDMixer"))
					{
						switch (typeNumber)
						{
							case 0:
								inPorts = 2;
								outPorts = 1;
								break;

							case 1:
								inPorts = 8;
								outPorts = 8;
								break;

							case 2:
								inPorts = 16;
								outPorts = 8;
								break;

							case 3:
								inPorts = 16;
								outPorts = 24;
								break;

							case 4:
								inPorts = 24;
								outPorts = 16;
								break;

							case 5:
								inPorts = 24;
								outPorts = 24;
								break;
						}
						typeNumber = 0;
						return;
					}


					if (typeName.Equals("Norvivex.Creator.Nodes.Router"))
					{
						switch (typeNumber)
						{
							case 0:
								inPorts = 4;
								outPorts = 4;
								break;

							case 1:
								inPorts = 4;
								outPorts = 8;
								break;

							case 2:
								inPorts = 8;
								outPorts = 4;
								break;

							case 3:
								inPorts = 8;
								outPorts = 16;
								break;

							case 4:
								inPorts = 16;
								outPorts = 8;
								break;

							case 5:
								inPorts = 8;
								outPorts = 8;
								break;
						}
						typeNumber = 0;
						return;
					}
				}
			}
		}

		#region DeserializeProjectObject Methods

		/// <summary>
		/// Gets the name given in the xmlNode.
		/// </summary>
		/// <param name="xmlNode">The xml node which contains the name information.</param>
		/// <returns>A string containing the name of the xml node.</returns>
		private static string GetName(XmlNode xmlNode)
		{
			if (xmlNode.Attributes is not null)
			{
				// A missing name attribute throws NullReferenceException here. Only an element
				// without any attribute collection yields the empty string.
				return xmlNode.Attributes["name"].Value;
			}
			return string.Empty;
		}

		/// <summary>
		/// Deserializes a Project Property from information contained in the xmlNode.
		/// </summary>
		/// <param name="xmlNode">The xml node containing deserialization information.</param>
		/// <param name="col">The property collection containing deserialized pieces.</param>
		public static void DeserializePropertyFrom(XmlNode xmlNode, CreatorPropertyCollection col)
		{
			if (xmlNode.Attributes is not null)
			{
				string name = GetName(xmlNode);
				string value = xmlNode.Attributes["value"].Value;

				// Lookup the property key in the hashtable.
				CreatorProperty prop = col[name];
				// Not all properties exist for all objects.
				if (prop == null)
				{
					return;
				}

				// ChannelSelector properties are a special case.
				if (prop.PropertyType == typeof(ArrayList))
				{
					ArrayList valueList = new ArrayList();
					// No trimming is done, so "a, b" yields "a" and " b". An empty value gives one
					// empty entry.
					valueList.AddRange(value.Split(','));
					prop.SetValue(valueList);
					return;
				}

				// Set the property to read-only if it is in the properties element.
				if (xmlNode.Attributes["readOnly"] is not null)
				{
					string readOnly = xmlNode.Attributes["readOnly"].Value;
					prop.ReadOnly = readOnly == "true";
				}

				// If it has a limit property, update it with the information from the 
				// xmlNode.  Order is important as some properties (like <type name="defaultAddress">)
				// have fixed values and do not have <limit>s.  Setting the property at the end
				// is the way this must be done to produce <xml> exactly the same each save.
				if (prop.LimitProperty is not null)
				{
					// This happens before the value is set, so a value that the stored limit
					// allows is not rejected by the old default limit.
					prop.LimitProperty.DeserializeFrom(xmlNode);
				}


				// The following mess has to do with previous bad versions of Creator
				// writing out crazy network addresses.  Specifically, what followed
				// was 168.72.[255.0] with both #.#.255.255 and #.#.0.0 being written
				// to the file.  So, if this Project is our Active Project, perform a 
				// sanity check comparing the network address stored compared with 
				// the one calculated.  
				if (name.Equals("ipAddress"))
				{
					AbstractNode node = ((NodeProperty)prop).OwnerNode;
					if (!(node is DeviceEndpoint))
					{
						// Only the first differing address seen during this open is recorded,
						// because networkDiffersOnOpenFile stays true for the rest of the load.
						if (node.Visible && !networkDiffersOnOpenFile)
						{
							// ConvertAddress derives the expected network form; any difference
							// from the stored text flags the file.
							string address = value, network = Project.ConvertAddress(address);

							// If the address is different than the computed address, 
							// and this is the first time we have seen this, marked internally
							if (!address.Equals(network))
							{
								// Only mark the first one we see.
								networkDiffersOnOpenFile = true;

								if (!Utility.IsValidIpAddressFormat(address))
								{
									fileNetworkAddress = "BAD";
								}
								else
								{
									fileNetworkAddress = Project.GetBroadcastAddress(address);
								}
							}
						}
					}
				}


				// Users not aware of hard-coded 16MB address limit (Porting from creator 4.5)
				if (name.Equals("address") && prop.LimitProperty is not null)
				{
					// Maximum value = 16MB
					if ((int)prop.LimitProperty.Max != 0x1000000)
					{
						// 0x1000000 is 16,777,216. Any other stored maximum, larger or smaller, is
						// forced to this value.
						prop.LimitProperty.SetMaxValue(0x1000000);
					}
				}


				// Gain Block has min = 10 in Creator 4.5.7 although it was 0x08 in PSX. 
				// Root cause: The range of "gatewayMask" value from xml file is different                                                           
				if (name.Equals("gatewayMask"))
				{
					if (prop.LimitProperty is not null)
					{
						// Maximum value = 30
						if ((int)prop.LimitProperty.Max != 30)
						{
							prop.LimitProperty.SetMaxValue(30);
						}

						// Minimum value = 8
						if ((int)prop.LimitProperty.Min != 0x8)
						{
							prop.LimitProperty.SetMinValue(0x8);
						}
					}
				}

				if (name.Equals("label"))
				{
					int index = value.IndexOf("\r\n");
					if (index >= 0)
					{
						// Everything from the first CRLF onward is cut, so a multi-line label
						// keeps only its first line.
						value = value.Remove(index, value.Length - index);
					}
				}

				// Support deserializing an outputNOM onto an outputNOMActive property (EventList, InputActionished, etc)
				if (name.Equals("outputNOM"))
				{
					if (value.Equals(bool.TrueString) || value.Equals(bool.FalseString))
					{
						// A boolean outputNOM value is written onto outputNOMActive instead. If
						// the collection lacks that property, prop becomes null and the next use
						// throws.
						prop = col["outputNOMActive"];
					}
				}


				if (prop.OwnerObject is AMMGated && name.StartsWith("directOutput"))
				{
					// Older files stored Pre or Post; the property now holds a boolean where Post
					// means true.
					if (value.Equals("Post"))
						value = bool.TrueString;
					else if (value.Equals("Pre"))
						value = bool.FalseString;
				}

				// When merging programming, the "selection" property of a PanelList refers to a
				// ParameterSet index that must be remapped to its new index.
				if ((prop.OwnerObject is PanelList) && name.Equals("selection") && ProjectFileDeserializer.inMergeProgramming)
				{
					int curParamSetId = Int32.Parse(value);
					// This mapping only applies during a programming merge, when ParameterSet
					// indices have been renumbered. Without it a list would select the wrong set.
					curParamSetId = RemapIndex("ParameterSet", curParamSetId);
					value = curParamSetId.ToString();
				}

				// Disable PGM stuff in ESP4
				if (prop.OwnerObject is ESP && Regex.IsMatch(prop.Name, "^technicID[0-9]+$"))
				{
					value = bool.FalseString;
				}

				// When parsing 4.5 project there are 2 digital cards - CobraNet and ESPLink - which are intead of Dante_Module
				// (Dante_Module did not exist at that time). For 5.0 we submitted 2 nodes that map to the espLink project file entry and cobraNet project file entry.
				// (Those are PMObjectLinkRx and PMObjectLinkTx for ESPLink and CobraNetRx and CobraNetTx for cobraNet) When trying to adjust the digital card
				// in post version 4.5 projects, we need to not adjust the entire Dante_Module, but just the associated objects like PMDanteRX/TX
				if (prop.OwnerObject is Gonzo)
				{
					int index = (prop.OwnerObject as Gonzo).CardSlotIndex();
					// The Gonzo's card slot is skipped entirely, so its stored value is never
					// applied. The card is set later through the digitalCard handling.
					if (prop.Name == "slot" + index)
					{
						return;
					}
				}

				// Dante support
				if (prop.OwnerObject is Gonzo && prop.Name == "digitalCard")
				{
					string espCard = prop.Converter.ConvertToString(NetworkNode.DigitalCardType.ESPLink);
					string cobraCard = prop.Converter.ConvertToString(NetworkNode.DigitalCardType.CobraNet);
					string aes3Card = prop.Converter.ConvertToString(NetworkNode.DigitalCardType.PM_AES3);
					string danteCard = prop.Converter.ConvertToString(NetworkNode.DigitalCardType.PM_Dante_Module);
					// The card type is not applied now but deferred until after bring-up. Both the
					// legacy name "PMCobraNet" and the converter's CobraNet name map to CobraNet.
					// Unmatched values fall through to the normal set below.
					if (value == "PMCobraNet")
					{
						Gonzo gonzo = prop.OwnerObject as Gonzo;
						gonzo.SetCardAfterBringUp = true;
						gonzo.CardTypeAfterBringUp = NetworkNode.DigitalCardType.CobraNet;
						return;
					}
					else if (value == espCard || value == "PMESPLink" || value == "ESPLink")
					{
						Gonzo gonzo = prop.OwnerObject as Gonzo;
						gonzo.SetCardAfterBringUp = true;
						gonzo.CardTypeAfterBringUp = NetworkNode.DigitalCardType.ESPLink;
						return;
					}
					else if (value == cobraCard)
					{
						Gonzo gonzo = prop.OwnerObject as Gonzo;
						gonzo.SetCardAfterBringUp = true;
						gonzo.CardTypeAfterBringUp = NetworkNode.DigitalCardType.CobraNet;
						return;
					}
					else if (value == aes3Card)
					{
						Gonzo gonzo = prop.OwnerObject as Gonzo;
						gonzo.SetCardAfterBringUp = true;
						gonzo.CardTypeAfterBringUp = NetworkNode.DigitalCardType.PM_AES3;
						return;
					}
					else if (value == "AES-3")
					{
						Gonzo gonzo = prop.OwnerObject as Gonzo;
						gonzo.SetCardAfterBringUp = true;
						gonzo.CardTypeAfterBringUp = NetworkNode.DigitalCardType.PM_AES3;
						return;
					}
					else if (value == danteCard)
					{
						Gonzo gonzo = prop.OwnerObject as Gonzo;
						gonzo.SetCardAfterBringUp = true;
						gonzo.CardTypeAfterBringUp = NetworkNode.DigitalCardType.PM_Dante_Module;
						return;
					}
				}

				// For 5.0 slot5 is not allowed to be an MXP
				if (prop.OwnerObject is Gonzo && prop.Name == "slot" + 5)
				{
					// Whatever the file says, slot5 is forced to no card.
					prop.SetValue(NetworkNode.IOCardType.NOCARD);
					return;
				}

				if (ProjectFileDeserializer.CollisionNodeIds is not null && ProjectFileDeserializer.CollisionNodeIds.Count() > 0)
				{
					if (prop.OwnerObject is DanteRx
						|| prop.OwnerObject is DanteTx
						|| prop.OwnerObject is InputStream
						|| prop.OwnerObject is OutputStream
						|| prop.OwnerObject is AmpLink
						|| prop.OwnerObject is ESPLinkTx
						|| prop.OwnerObject is CobranetRx
						|| prop.OwnerObject is CobranetTx)
					{
						if (prop.Name.StartsWith("nodeID"))
						{
							// Only names longer than plain "nodeID" qualify. Each colliding ID
							// gets a fresh six-digit ID and is removed from the set, so only its
							// first occurrence is renumbered.
							if (prop.Name.Count() > 6)
							{
								string nodeID = value;
								if (CollisionNodeIds.Contains(nodeID))
								{
									ApplicationLog.Debug("Collision found!! : " + prop.Name + " = " + nodeID);
									prop.SetValue(string.Format("{0:000000}", Project.nodeIDService.GetNextID()));
									CollisionNodeIds.Remove(nodeID);
									return;
								}
							}
						}
					}
				}
				if (name.Equals("level") && value == "-?")
				{
					// "-?" is an unreadable stored level; it is loaded as -60.5.
					value = "-60.5";
				}
				//Creator version 5.0.2 to 5.1 using legacy PadType
				if (prop.Converter is PadTypeConverter && value != "+24dBu" && value != "+12dBu" && value != "+4dBu" && value != "0dBu")
				{
					double padType;
					try
					{
						padType = double.Parse(value);
					}
					catch (Exception ex)
					{
						ApplicationLog.Error(ex);
						prop.SetValue(value);
						return;
					}

					// Numeric legacy pad values are bucketed: up to 2 becomes 0dBu, up to 8
					// becomes +4dBu, up to 16 becomes +12dBu, and anything higher becomes +24dBu.
					// For example, 10 becomes +12dBu. An unparsable value is stored as-is after
					// logging.
					if (padType <= 2)
					{
						prop.SetValue("0dBu");
					}
					else if (padType <= 8)
					{
						prop.SetValue("+4dBu");
					}

					else if (padType <= 16)
					{
						prop.SetValue("+12dBu");
					}
					else
					{
						prop.SetValue("+24dBu");
					}
					return;
				}

				//Fix projects 5.X.1 -> 5.X.2. Enables AMPLINK/GENERIC_PHYSICAL_OUTPUT to open
				if (prop.Converter is OutputConfigTypeConverter)
				{
					// Old output configuration labels are rewritten to the current spellings, for
					// example "V+I V Br" becomes "V-Br". Otherwise the converter cannot read them.
					if (value.Contains("V+I "))
					{
						value = value.Replace("V+I ", "");
					}
					if (value.Contains("V Br"))
					{
						value = value.Replace("V Br", "V-Br");
					}
					if (value.Contains("I Sh"))
					{
						value = value.Replace("I Sh", "I-Sh");
					}
				}

				//Fix projects 5.3.X -> 5.4.0. Enables serialOut to open
				if (prop.Converter is SerialoutProtocolTypeConverter)
				{
					// The converter maps old serial protocol text to the current value. This
					// return also skips the subscription handling below.
					prop.SetValue(prop.Converter.ConvertFrom(null, null, value));
					return;
				}
				else
				{
					prop.SetValue(value);
				}



				// Deserialize Subscription values for TelnetServerObject from old projects to
				// new projects.  No need for @Poll values from the old project as they are
				// gone in the new one.  Old Projects (older than 4.4006) wrote out
				// powerOnSubscription1..n values, but did not have a global "power On" combobox
				// to select on/off.  So we default powerOnSubscription1..n to true, and then
				// set the powerOnSubscriptions as necessary.
				if (name.Equals("subscription"))
				{
					// The version window is strict: only files newer than 3.0 and older than
					// 4.4006 copy subscription values into the matching powerOnSubscription
					// properties. A missing target property throws.
					if ((Project.CompareVersionTo(4.4006) < 0) && (Project.CompareVersionTo(3.0) > 0))
					{
						col["powerOnSubscription"].SetValue(value);
					}
				}
				else if (name.Contains("subscription"))
				{
					if ((Project.CompareVersionTo(4.4006) < 0) && (Project.CompareVersionTo(3.0) > 0))
					{
						string powerSub = name.Replace("subscription", "powerOnSubscription");
						col[powerSub].SetValue(value);
					}
				}
			}
		}

		/// <summary>
		/// Deserializes the input PanelList <see cref="XmlNode"/> and increments the global count
		/// of numberOfParsedLists to indicate that another PanelList has been completed.
		/// </summary>
		/// <param name="xmlNode"> The input <see cref="XmlNode"/>.</param>
		private static void DeserializePanelListsFrom(XmlNode xmlNode)
		{
			List<PanelList> plist = new List<PanelList>();
			var enumerator = xmlNode.Cast<XmlNode>().Where(subNode => subNode.Name == "PanelList").GetEnumerator();
			while (enumerator.MoveNext())
			{
				// The cast is unchecked against null; every child here is a PanelList element, so
				// DeserializePanelObjectFrom builds a PanelList.
				plist.Add((PanelList)DeserializePanelObjectFrom(enumerator.Current));
			}

			Project.ProjectPanelLists.Initialize(Project.ProjectConfiguration.PanelListInfo, plist.ToArray());
		}

		/// <summary>
		/// Get the possibility to convert the list in lists for which done mapping. 
		/// </summary>
		/// <param name="xmlNode">XmlNode</param>
		/// <param name="viablePanelObjs">Number of objects projectable</param>
		private static void DeserializePanelListsFrom(XmlNode xmlNode, int[] viablePanelObjs, int[] remapArray)
		{

			int j = 0;

			foreach (XmlNode subNode in xmlNode)
			{
				if (subNode.Name == "PanelList")
				{
					// The old index (before the resequence.
					int index = Int32.Parse(subNode.Attributes["id"].Value);


					// viablePanelObjs must be sorted ascending, and remapArray must be parallel to
					// it, holding 1-based new indices. A file ID past the expected one aborts the
					// remaining mapping.
					if (index == viablePanelObjs[j])
					{
						// The Index of the Dummy Params Sets being created.
						int panelObjID = remapArray[j];

						// Debug statement explaining the parsing remapping.
						ApplicationLog.Debug("PanelList Remapping: Old Index: (" + index + "); New Index: (" + panelObjID + ")\n");

						// The target list must already exist at the new index, because this fills
						// it in place rather than adding it.
						PanelList plist = Project.ProjectPanelLists[panelObjID - 1];
						plist.DeserializeFrom(subNode);
						plist.Index = panelObjID;
						if (++j >= viablePanelObjs.Length)
							break;
					}
					else if (index > viablePanelObjs[j])
					{
						ApplicationLog.Debug("Problem Mapping Merged PanelList");
						return;
					}
				}
			}
		}

		/// <summary>
		/// Deserializes the input ParameterSet <see cref="XmlNode"/> and increments the global count
		/// of numberOfParsedSets to indicate that another ParameterSet has been completed.
		/// </summary>
		/// <param name="xmlNode">The input <see cref="XmlNode"/>.</param>
		private static void DeserializeParameterSetsFrom(XmlNode xmlNode)
		{
			List<ParameterSet> plist = new List<ParameterSet>();
			var enumerator = xmlNode.Cast<XmlNode>().Where(subNode => subNode.Name == "ParameterSet").GetEnumerator();
			while (enumerator.MoveNext())
			{
				plist.Add(DeserializeParameterSetFrom(enumerator.Current));
			}

			Project.ProjectParamSets.Initialize(Project.ProjectConfiguration.ParameterSetInfo, plist.ToArray());
		}

		// Get the possibility to convert the list in lists for which done mapping. 
		//   xmlNode   --> XmlNode
		//   *viablePanelObjs --> Number of objects projectable
		private static void DeserializeParameterSetsFrom(XmlNode xmlNode, int[] viablePanelObjs, int[] remapArray)
		{
			int j = 0;
			foreach (XmlNode subNode in xmlNode)
			{
				if (subNode.Name == "ParameterSet")
				{
					if (subNode.Attributes is not null)
					{
						// The old index (before the resequence.
						int index = Int32.Parse(subNode.Attributes["id"].Value);

						// File entries below the next wanted ID are skipped without advancing j.
						if (index < viablePanelObjs[j])
						{
							continue;
						}

						if (index == viablePanelObjs[j])
						{
							// The Index of the Dummy Params Sets being created.
							int panelObjID = remapArray[j];

							// Debug statement explaining the parsing remapping.
							ApplicationLog.Debug("ParameterSet Remapping: Old Index: (" + index + "); New Index: (" + panelObjID + ")\n");

							ParameterSet pset = Project.ProjectParamSets[panelObjID - 1];
							pset.DeserializeFrom(subNode);
							pset.Index = panelObjID;
						}
						else if (index > viablePanelObjs[j])
						{
							ApplicationLog.Debug("Problem Mapping Merged ParamSet");
							return;
						}
					}

					// j advances after every matched entry and also after entries that have no
					// attributes. Those entries therefore consume a mapping slot. An empty
					// viablePanelObjs throws on the first access.
					if (++j >= viablePanelObjs.Length)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Deserializes the input Group <see cref="XmlNode"/> and increments the global count
		/// of numberOfParsedGroups to indicate that another Group has been completed.
		/// </summary>
		/// <param name="xmlNode">The input <see cref="XmlNode"/>.</param>
		private static void DeserializeGroupsFrom(XmlNode xmlNode)
		{
			List<Group> glist = new List<Group>();
			var enumerator = xmlNode.Cast<XmlNode>().Where(subNode => subNode.Name == "Group").GetEnumerator();
			while (enumerator.MoveNext())
			{
				glist.Add((Group)DeserializePanelObjectFrom(enumerator.Current));
			}

			Project.ProjectGroups.Initialize(Project.ProjectConfiguration.GroupInfo, glist);
		}

		/// Get the possibility to convert the list in lists for which done mapping.
		/// xmlNode   --> XmlNode
		/// viablePanelObjs --> Number of objects projectable
		private static void DeserializeGroupsFrom(XmlNode xmlNode, int[] viablePanelObjs, int[] remapArray)
		{
			int j = 0;
			foreach (XmlNode subNode in xmlNode)
			{
				if (subNode.Name == "Group")
				{
					if (subNode.Attributes is not null)
					{
						// The old index (before the resequence.
						int index = Int32.Parse(subNode.Attributes["id"].Value);

						if (index < viablePanelObjs[j])
						{
							continue;
						}

						if (index == viablePanelObjs[j])
						{
							// The Index of the Dummy Params Sets being created.
							int panelObjID = remapArray[j];

							// Debug statement explaining the parsing remapping.
							ApplicationLog.Debug("Group Remapping: Old Index: (" + index + "); New Index: (" + panelObjID + ")\n");

							Group g = Project.ProjectGroups[panelObjID - 1];

							g.DeserializeFrom(subNode);
							g.Index = panelObjID;
						}
						else if (index > viablePanelObjs[j])
						{
							ApplicationLog.Debug("Problem Mapping Merged Groups");
							return;
						}
					}

					// As with parameter sets, an entry without attributes still advances j.
					if (++j >= viablePanelObjs.Length)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Deserializes the input RCGroup <see cref="XmlNode"/> and increments the global count
		/// of numberOfParsedRCGroups to indicate that another RCGroup has been completed.
		/// </summary>
		/// <param name="xmlNode">The input <see cref="XmlNode"/>.</param>
		private static void DeserializeRCGroupsFrom(XmlNode xmlNode)
		{
			List<RCGroup> glist = new List<RCGroup>();
			var enumerator = xmlNode.Cast<XmlNode>().Where(subNode => subNode.Name == "RCGroup").GetEnumerator();
			while (enumerator.MoveNext())
			{
				glist.Add((RCGroup)DeserializePanelObjectFrom(enumerator.Current));
			}

			Project.RCProjectGroups.Initialize(Project.ProjectConfiguration.RCGroupInfo, glist);
		}

		/// Get the possibility to convert the list in lists for which done mapping.
		/// xmlNode   --> XmlNode
		/// viablePanelObjs --> Number of objects projectable
		private static void DeserializeRCGroupsFrom(XmlNode xmlNode, int[] viablePanelObjs, int[] remapArray)
		{
			int j = 0;
			foreach (XmlNode subNode in xmlNode)
			{
				if (subNode.Name == "RCGroup")
				{
					if (subNode.Attributes is not null)
					{
						// The old index (before the resequence.
						int index = int.Parse(subNode.Attributes["id"].Value);

						if (index < viablePanelObjs[j])
						{
							continue;
						}

						if (index == viablePanelObjs[j])
						{
							// The Index of the Dummy Params Sets being created.
							int panelObjID = remapArray[j];

							// Debug statement explaining the parsing remapping.
							ApplicationLog.Debug("RCGroup Remapping: Old Index: (" + index + "); New Index: (" + panelObjID + ")\n");

							RCGroup g = Project.RCProjectGroups[panelObjID - 1];

							g.DeserializeFrom(subNode);
							g.Index = panelObjID;
						}
						else if (index > viablePanelObjs[j])
						{
							ApplicationLog.Debug("Problem Mapping Merged RCGroups");
							return;
						}
					}

					if (++j >= viablePanelObjs.Length)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Deserializes the input Timer <see cref="XmlNode"/> and increments the global count
		/// of numberOfParsedTimers to indicate that another Timer has been completed.
		/// </summary>
		/// <param name="xmlNode">The input <see cref="XmlNode"/>.</param>
		private static void DeserializeTimersFrom(XmlNode xmlNode)
		{
			List<Timer> tlist = new List<Timer>();
			var enumerator = xmlNode.Cast<XmlNode>().Where(subNode => subNode.Name == "Timer").GetEnumerator();
			while (enumerator.MoveNext())
			{
				tlist.Add((Timer)DeserializePanelObjectFrom(enumerator.Current));
			}

			Project.ProjectTimers.Initialize(Project.ProjectConfiguration.TimerInfo, tlist);
		}

		/// Get the possibility to convert the list in lists for which done mapping.
		/// xmlNode   --> XmlNode
		/// viablePanelObjs --> Number of objects projectable
		private static void DeserializeTimersFrom(XmlNode xmlNode, int[] viablePanelObjs, int[] remapArray)
		{
			int j = 0;
			foreach (XmlNode subNode in xmlNode)
			{
				if (subNode.Name == "Timer")
				{
					if (subNode.Attributes is not null)
					{
						// The old index (before the resequence.
						int index = int.Parse(subNode.Attributes["id"].Value);

						if (index == viablePanelObjs[j])
						{
							// The Index of the Dummy Params Sets being created.
							int panelObjID = remapArray[j];

							Timer t = Project.ProjectTimers[panelObjID - 1];
							t.DeserializeFrom(subNode);
							t.Index = panelObjID;
							// Unlike groups, j advances only on a match. An entry without
							// attributes does not consume a slot.
							if (++j >= viablePanelObjs.Length)
								break;
						}
						else if (index > viablePanelObjs[j])
						{
							ApplicationLog.Debug("Problem Mapping Merged Timers");
							return;
						}
					}
				}
			}
		}

		// ---------------------------------------------
		// Panel Object Deserialization Helper Functions
		// ---------------------------------------------

		/// <summary>
		/// Deserializes a PanelObjectBase object instantiated from a predetermined project information object.
		/// </summary>
		/// <param name="xmlNode">The input <see cref="XmlNode"/>.</param>
		/// <returns>The serialized PanelObject instance.</returns>
		private static PanelObject DeserializePanelObjectFrom(XmlNode xmlNode)
		{
			// The id is parsed before the element name is checked. Even a skipped Preset must
			// therefore carry a numeric id.
			int typeNumber  = int.Parse(xmlNode.Attributes["id"].Value);
			PanelObject obj = null;

			// Creator 4.5 will write out Preset names as both Lists and Presets.
			// We will discontinue writing out Presets anymore.  So if we see one, just skip it.
			if (xmlNode.Name == "Preset")
			{
				return null;
			}

			if (xmlNode.Name == typeof(ParameterSet).Name)
			{
				obj = new ParameterSet(Project.ProjectConfiguration.ParameterSetInfo, typeNumber);
			}
			else if (xmlNode.Name == typeof(Group).Name)
			{
				obj = new Group(Project.ProjectConfiguration.GroupInfo, typeNumber);
			}
			else if (xmlNode.Name == typeof(RCGroup).Name)
			{
				obj = new RCGroup(Project.ProjectConfiguration.RCGroupInfo, typeNumber);
			}
			else if (xmlNode.Name == typeof(Timer).Name)
			{
				obj = new Timer(Project.ProjectConfiguration.TimerInfo, typeNumber);
			}
			else if (xmlNode.Name == typeof(PanelList).Name)
			{
				obj = new PanelList(Project.ProjectConfiguration.PanelListInfo, typeNumber);
			}

			// An element name outside the handled types leaves obj null, and this call throws.
			obj.DeserializeFrom(xmlNode);
			return obj;
		}

		/// <summary>
		/// Deserializes a ParameterSet object instantiated from a predetermined project information object.
		/// </summary>
		/// <param name="xmlNode">The input <see cref="XmlNode"/>.</param>
		/// <returns>The serialized ParameterSet instance.</returns>
		private static ParameterSet DeserializeParameterSetFrom(XmlNode xmlNode)
		{
			// A wrong element name returns null, which is then added to the list unchanged.
			if (xmlNode.Name != typeof(ParameterSet).Name)
			{
				return null;
			}

			int typeNumber = int.Parse(xmlNode.Attributes["id"].Value);
			ParameterSet pset = new ParameterSet(Project.ProjectConfiguration.ParameterSetInfo, typeNumber);
			pset.DeserializeFrom(xmlNode);
			return pset;
		}

		#endregion

		#region Methods

		public static XmlNode ComplementPortLinks_FIR(XmlNode portLinks)
		{
			// Edits happen on a LINQ to XML copy, so the input XmlNode itself is never modified.
			XElement portLinksClone = XElement.Parse(portLinks.OuterXml);

			var portLinksToComplement = portLinksClone.Elements("PortLink")
				.Where(link =>
				{
					var from = link.Element("From");
					var to = link.Element("To");

					if (from == null || to == null)
						return false;

					string fromNodeId = (string)from.Attribute("nodeID");
					var fromNode = Project.FindNodeFromID(fromNodeId, fileNodeSearchList);
					if (fromNode == null || fromNode.OwnerDSP == null || !(fromNode.OwnerDSP is Gonzo) || !((Gonzo)fromNode.OwnerDSP).IsPowerShareX)
					{
						return false;
					}

					string toNodeId = (string)to.Attribute("nodeID");
					var toNode = Project.FindNodeFromID(toNodeId, fileNodeSearchList);
					if (toNode == null || toNode.OwnerDSP == null || !(toNode.OwnerDSP is Gonzo) || !((Gonzo)toNode.OwnerDSP).IsPowerShareX)
					{
						return false;
					}

					// Only links that start on a PowerShareX node ID beginning "00" and ending in
					// "5" and that go to a node ID not beginning "00" are complemented; both ends
					// must also resolve to nodes owned by a PowerShareX Gonzo, or the link is left
					// untouched.
					return !string.IsNullOrEmpty(fromNodeId) && fromNodeId.StartsWith("00") && fromNodeId.EndsWith("5") &&
						   !string.IsNullOrEmpty(toNodeId) && !toNodeId.StartsWith("00");
				})
				.ToList();

			// When nothing matches, the caller gets back the very same node rather than a rebuilt
			// copy.
			if (portLinksToComplement.Count == 0)
			{
				return portLinks;
			}

			foreach (var linkToComplement in portLinksToComplement)
			{
				var from = linkToComplement.Element("From");
				var to = linkToComplement.Element("To");

				string fromNodeIdBefore = (string)from.Attribute("nodeID");
				string toNodeIdBefore = (string)to.Attribute("nodeID");

				// The new ID is derived from the source ID, not the target. The original target is
				// kept for the copied link, so one link becomes two: From to the derived node,
				// then the derived node to the old To.
				string fromNodeIdAfter = Utility.IncrementNodeID(fromNodeIdBefore, 5);

				// The original link is redirected before the copy is made. The copy therefore
				// starts with the derived ID in To, and both ends are then overwritten explicitly.
				to.Attribute("nodeID").SetValue(fromNodeIdAfter);

				var copyLink = new XElement(linkToComplement);
				copyLink.Element("From").Attribute("nodeID").SetValue(fromNodeIdAfter);
				copyLink.Element("To").Attribute("nodeID").SetValue(toNodeIdBefore);

				// The copy is inserted directly after its source, so the pair stays adjacent in
				// document order. Items added during the loop are never visited because the list
				// was materialised with ToList.
				linkToComplement.AddAfterSelf(copyLink);
			}

			// ReadNode needs a document to own the new node. The original owner is reused so the
			// result can be imported or appended into that same document.
			XmlDocument xmlDocument = portLinks.OwnerDocument;
			if (xmlDocument == null)
				xmlDocument = new XmlDocument();

			using (var reader = portLinksClone.CreateReader())
				return xmlDocument.ReadNode(reader);
		}

		#endregion
	}
}
