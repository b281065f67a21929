/*
 * Converts a project XML file in an old format into the current project format. Convert loads the
 * old document and, when its version is above Global.OLD_LAST_VERSION, just copies the file.
 * Otherwise it reads temperature, project info, nodes (including children nested inside ESP
 * nodes), port links, parameter sets, groups and timers into info objects. It then renames
 * assignment properties to current names, resolves old reference IDs to node IDs, folds fader
 * Max/Step/Min entries into level assignments, builds snapshot group assignments and drops
 * whatever cannot be resolved. Finally it writes everything as a new Project document, leaving the
 * source version and ESP port counts in static fields.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Text.RegularExpressions;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.General;

using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using ParameterSet = Norvivex.Creator.PanelObjects.ParameterSets.ParameterSet;
using Timer = Norvivex.Creator.PanelObjects.Timers.Timer;

namespace Norvivex.Creator.FileConverters
{
	/// <summary>
	/// Only static members are shown, and the private constructor prevents instances, so all state
	/// lives in the static fields and is shared across calls.
	/// </summary>
	public class ProjectFileConverter
	{
		/// <summary>
		/// Set to 0 at the start of every Convert and to the parsed file version once the root
		/// checks pass, so it stays 0 when the load or those checks fail.
		/// </summary>
		private static double _oldVersion = 0.0;
		public static double LoadingOldVersion { get { return _oldVersion; } }

		/// <summary>
		/// Reset for each ESP node met, so after a conversion with several ESP nodes this and the
		/// output count hold only the last ESP's Input and Output children.
		/// </summary>
		private static int _inputPortCount = 0;
		public static int InputPortCount { get { return _inputPortCount; } }

		private static int _outputPortCount = 0;
		public static int OutputPortCount { get { return _outputPortCount; } }

		/// <summary>
		/// Convert only resets this to false; the public setter lets other code raise it during a
		/// conversion.
		/// </summary>
		private static bool _formatExceptionAlreadyOccered = false;
		public static bool FormatExceptionAlreadyOccered { get { return _formatExceptionAlreadyOccered; } set { _formatExceptionAlreadyOccered = value; } }

		private ProjectFileConverter() { }
		/// <summary>
		/// Precondition: the two paths must differ, and the root must be "project" or "Project"
		/// with a version attribute, otherwise a generic Exception is thrown. The phases run in a
		/// fixed order because the assignment, grouping and port link steps look nodes up in the
		/// node list, which must be complete first.
		/// </summary>
		public static void Convert(string oldFileName, string newFileName)
		{
			// Statics are cleared before loading, so a load or parse failure does not leave values
			// from the previous conversion.
			_oldVersion = 0;
			_formatExceptionAlreadyOccered = false;

			XmlDocument doc = new XmlDocument();
			doc.Load(oldFileName);

			// XmlDocument's indexer returns null when no child element has that name, which lets
			// the lowercase root name be tried first and then the capitalized one.
			XmlNode project = doc["project"];
			if (project == null) project = doc["Project"];

			if (oldFileName == newFileName || project == null || project.Attributes["version"] == null) throw new Exception("Error: ProjectFileConvert");
			// The version is parsed with the invariant culture, so a version like "1.5" reads
			// the same under cultures that use a comma decimal separator.
			_oldVersion = double.Parse(project.Attributes["version"].Value, CultureInfo.InvariantCulture);
			// File is already in the current format
			if (_oldVersion > Global.OLD_LAST_VERSION)
			{
				// Overwrites any existing target file, so a current-format file passes through
				// unchanged.
				File.Copy(oldFileName, newFileName, true);
				return;
			}

			NodeInfo nodeInfo = null;
			TemperatureInfo temperatureInfo = null;
			ProjectInfo projectInfo = null;
			ArrayList nodeInfoList = new ArrayList();
			ArrayList parameterSetInfoList = new ArrayList();
			ArrayList groupInfoList = new ArrayList();
			ArrayList timerInfoList = new ArrayList();
			ArrayList mixEffectInfoList = new ArrayList();
			ArrayList portLinkInfoList = new ArrayList();

			// Top-level children are handled in document order; element names not listed below are
			// ignored.
			foreach (XmlNode pNode in project)
			{
				if (pNode.Name == "Environment")
				{
					if (pNode["Temperature"] != null)
					{
						temperatureInfo = TemperatureInfo.DeserializeFrom(pNode["Temperature"]);
					}
				}
				else if (pNode.Name == "projectInfo")
				{
					projectInfo = ProjectInfo.DeserializeFrom(pNode);
				}
				else if (pNode.Name == "nodes")
				{
					foreach (XmlNode nodesNode in pNode)
					{
						if (nodesNode.Name == "node")
						{
							nodeInfo = NodeInfo.DeserializeFrom(nodesNode);
							if (nodeInfo != null)
							{
								nodeInfoList.Add(nodeInfo);
								// Type.GetType returns null for a class name it cannot resolve, so
								// such a node is kept but never treated as an ESP.
								if (Type.GetType(nodeInfo.ClassName) == typeof(ESP))
								{
									_inputPortCount = 0;
									_outputPortCount = 0;

									// Children of an ESP are added to the same flat node list
									// right after their parent and tagged with its NodeID, so
									// later lookups by NodeID or RefID also find them.
									foreach (XmlNode espChildNode in nodesNode["nodes"])
									{
										if (espChildNode.Name == "node")
										{
											NodeInfo espNodeInfo = NodeInfo.DeserializeFrom(espChildNode, nodeInfo.NodeID);
											if (espNodeInfo != null)
											{
												espNodeInfo.ESPNodeID = nodeInfo.NodeID;
												nodeInfoList.Add(espNodeInfo);
												if (Type.GetType(espNodeInfo.ClassName) == typeof(Input)) _inputPortCount++;
												else if (Type.GetType(espNodeInfo.ClassName) == typeof(Output)) _outputPortCount++;
											}
										}
										else if (espChildNode.Name == "link")
										{
											PortLinkInfo portLinkInfo = PortLinkInfo.DeserializeFrom(espChildNode);
											if (portLinkInfo != null)
											{
												portLinkInfoList.Add(portLinkInfo);
											}
										}
									}
								}
							}
						}
						else if (nodesNode.Name == "link")
						{
							PortLinkInfo portLinkInfo = PortLinkInfo.DeserializeFrom(nodesNode);
							if (portLinkInfo != null)
							{
								portLinkInfoList.Add(portLinkInfo);
							}
						}

					}

				}
				else if (pNode.Name == "parametersets")
				{
					foreach (XmlNode parametersetNode in pNode)
					{
						if (parametersetNode.Name == "pset")
						{
							PanelObjectInfo panelObjectInfo = PanelObjectInfo.DeserializeFrom(parametersetNode);
							if (panelObjectInfo != null)
							{
								parameterSetInfoList.Add(panelObjectInfo);
							}
						}
					}
					// Create ParameterSetInfo if it don't exist
					int i = 1;
					// Fills gaps so every index from 1 upward has an entry, assuming the read
					// indices are ascending. Example: read indices 2 and 5 give placeholders 1, 3
					// and 4 at positions 0, 2 and 3, then i becomes 6. The loop runs over a
					// ToArray copy because the list is modified inside it.
					foreach (PanelObjectInfo panelObjectInfo in parameterSetInfoList.ToArray())
					{
						while (i < panelObjectInfo.Index)
						{
							parameterSetInfoList.Insert(i - 1, new ParameterSetInfo(typeof(ParameterSet).Name, i));
							i++;
						}
						i++;
					}
					// Pads the list with placeholders up to index 16; entries above 16 are kept,
					// not trimmed.
					for (int k = 16; i <= k; i++)
					{
						parameterSetInfoList.Add(new ParameterSetInfo(typeof(ParameterSet).Name, i));
					}

				}
				else if (pNode.Name == "groups")
				{
					foreach (XmlNode groupNode in pNode)
					{
						if (groupNode.Name == "group")
						{
							PanelObjectInfo panelObjectInfo = PanelObjectInfo.DeserializeFrom(groupNode);
							if (panelObjectInfo != null)
							{
								groupInfoList.Add(panelObjectInfo);
							}
						}
					}
					// Create GroupInfo if it don't exist
					int i = 1;
					foreach (PanelObjectInfo panelObjectInfo in groupInfoList.ToArray())
					{
						while (i < panelObjectInfo.Index)
						{
							groupInfoList.Insert(i - 1, new GroupInfo(typeof(Group).Name, i));
							i++;
						}
						i++;
					}
					for (int k = 16; i <= k; i++)
					{
						groupInfoList.Add(new GroupInfo(typeof(Group).Name, i));
					}

				}
				else if (pNode.Name == "timers")
				{
					foreach (XmlNode timerNode in pNode)
					{
						if (timerNode.Name == "timer")
						{
							PanelObjectInfo panelObjectInfo = PanelObjectInfo.DeserializeFrom(timerNode);
							if (panelObjectInfo != null)
							{
								timerInfoList.Add(panelObjectInfo);
							}
						}
					}
					// Create TimerInfo if it don't exist
					int i = 1;
					foreach (PanelObjectInfo panelObjectInfo in timerInfoList.ToArray())
					{
						while (i < panelObjectInfo.Index)
						{
							timerInfoList.Insert(i - 1, new TimerInfo(typeof(Timer).Name, i));
							i++;
						}
						i++;
					}
					// Timers are padded up to the configured maximum count instead of a fixed 16.
					for (int k = IDEForm.Instance.Config.TimerInfo.MaxCount; i <= k; i++)
					{
						timerInfoList.Add(new TimerInfo(typeof(Timer).Name, i));
					}
				}
			}

			// Fixed array of all nodes, including ESP children, used as the lookup table for every
			// ID resolution below.
			NodeInfo[] orgNodeInfoList = nodeInfoList.ToArray(typeof(NodeInfo)) as NodeInfo[];

			foreach (NodeInfo info in new ArrayList(orgNodeInfoList))
			{
				info.GetPropertyInfoList();
				// First pass: each assignment stored on a node is renamed from its old bank name
				// and name to a current property name that depends on the node's class; any
				// assignment for which no name is found is removed.
				foreach (AssignNodeInfo assignNodeInfo in info.GetAssignNodeInfoList())
				{
					foreach (AssignPropertyInfo assignPropertyInfo in assignNodeInfo.GetAssignPropertyInfoList())
					{
						string name = null;
						if (Type.GetType(info.ClassName) == typeof(Duplo))
						{
							// Example: bank "Bank 3" with name "Control 7" gives
							// CreateBankPropName(PROP_CONTROL, 3, 7).
							if (Regex.IsMatch(assignPropertyInfo.OrgBankName, "^Bank [0-9]+$"))
							{
								int bank = int.Parse(assignPropertyInfo.OrgBankName.Replace("Bank ", ""));
								if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Control [0-9]+$"))
								{
									int control = int.Parse(assignPropertyInfo.OrgName.Replace("Control ", ""));
									name = Duplo.CreateBankPropName(Duplo.PROP_CONTROL, bank, control);
								}
							}
							else if (Regex.IsMatch(assignPropertyInfo.OrgBankName, "^Selector$"))
							{
								if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Selector$"))
								{
									name = Duplo.PROP_SELECTOR_CONTROL;
								}
							}
							else if (Regex.IsMatch(assignPropertyInfo.OrgBankName, "^Custom$"))
							{
								if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Custom$"))
								{
									name = Duplo.PROP_CUSTOM;
								}
							}
						}
						else if (Type.GetType(info.ClassName) == typeof(Technic))
						{
							if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Select$"))
							{
								name = Technic.PROP_SELECTOR_CONTROL;
							}
							else if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Volume$"))
							{
								name = Technic.PROP_VOLUME;
							}
						}
						else if (Type.GetType(info.ClassName) == typeof(GPI))
						{
							if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Digital Control Input [0-9]+$"))
							{
								int portNumber = int.Parse(assignPropertyInfo.OrgName.Replace("Digital Control Input ", ""));
								// A digital input linked as SNAPSHOT becomes an "on" property with
								// link type SNAPSHOT_ON; other link types keep their type and use
								// the plain digital name. Example: "Digital Control Input 4" with
								// SNAPSHOT gives PROP_DIGITAL_ON followed by "4".
								if (assignPropertyInfo.TargetLinkType == LinkType.SNAPSHOT.ToString())
								{
									name = GPI.PROP_DIGITAL_ON + portNumber;
									assignPropertyInfo.TargetLinkType = LinkType.SNAPSHOT_ON.ToString();

								}
								else
								{
									name = GPI.PROP_DIGITAL + portNumber;
								}
							}
							else if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Digital Control Input Off [0-9]+$"))
							{
								int portNumber = int.Parse(assignPropertyInfo.OrgName.Replace("Digital Control Input Off ", ""));
								name = GPI.PROP_DIGITAL_OFF + portNumber;
								assignPropertyInfo.TargetLinkType = LinkType.SNAPSHOT_OFF.ToString();

							}
							else if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Digital Up/Down [0-9]+$"))
							{
								int portNumber = int.Parse(assignPropertyInfo.OrgName.Replace("Digital Up/Down ", ""));
								name = GPI.PROP_DIGITAL_UPDOWN + portNumber;
							}
							else if (Regex.IsMatch(assignPropertyInfo.OrgName, "^Analog Control Input [0-9]+$"))
							{
								int portNumber = int.Parse(assignPropertyInfo.OrgName.Replace("Analog Control Input ", ""));
								name = GPI.PROP_ANALOG + portNumber;
							}
						}
						else if (Type.GetType(info.ClassName) == typeof(Serialin))
						{
							if (Regex.IsMatch(assignPropertyInfo.OrgName, "^SerialInput [0-9]+$"))
							{
								int bufferNumber = int.Parse(assignPropertyInfo.OrgName.Replace("SerialInput ", ""));
								name = Serialin.PROP_INPUT + bufferNumber;

							}
						}
						if (name != null)
						{
							assignPropertyInfo.Name = name;
							// Set AssignPropertyInfo's TargetName and TargetValue
							if (assignPropertyInfo.TargetType == AssignTargetType.Property.ToString())
							{
								NodeInfo targetNodeInfo = FindNodeInfoOfNodeID(assignPropertyInfo.TargetID, orgNodeInfoList);
								if (targetNodeInfo != null)
								{
									PropertyInfo propInfo = PropertyInfo.ConvertPropertyInfo(targetNodeInfo.ClassName, targetNodeInfo.TypeNumber,
																	assignPropertyInfo.OrgTargetBankName, assignPropertyInfo.OrgTargetName, assignPropertyInfo.OrgTargetValue);
									if (propInfo != null)
									{
										assignPropertyInfo.TargetName = propInfo.Name;
										assignPropertyInfo.TargetValue = propInfo.Value;

									}
								}
								if (assignPropertyInfo.TargetName == null || assignPropertyInfo.TargetValue == null)
								{
									assignNodeInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
								}
							}
						}
						else
						{
							assignNodeInfo.RemoveAssignPropertyInfoList(assignPropertyInfo);
						}
					}
				}
			}
			// Second pass over parameter sets, groups and timers together, in that order.
			ArrayList panelObjectInfoList = new ArrayList(parameterSetInfoList);
			panelObjectInfoList.AddRange(groupInfoList);
			panelObjectInfoList.AddRange(timerInfoList);
			foreach (PanelObjectInfo info in panelObjectInfoList.ToArray(typeof(PanelObjectInfo)) as PanelObjectInfo[])
			{
				foreach (AssignPropertyInfo assignPropertyInfo in info.GetAssignPropertyInfoList())
				{
					// Node targets are re-pointed from the old reference ID to the node's current
					// NodeID; a negative or unknown reference ID removes the assignment.
					if (assignPropertyInfo.TargetType == AssignTargetType.Node.ToString())
					{
						NodeInfo targetNodeInfo = FindNodeInfoOfRefID(assignPropertyInfo.OrgRefID, orgNodeInfoList);
						if (targetNodeInfo != null) assignPropertyInfo.TargetID = targetNodeInfo.NodeID;
						else info.RemoveAssignPropertyInfoList(assignPropertyInfo);
					}
					else if (assignPropertyInfo.TargetType == AssignTargetType.Property.ToString())
					{
						NodeInfo targetNodeInfo = FindNodeInfoOfNodeID(assignPropertyInfo.TargetID, orgNodeInfoList);
						if (targetNodeInfo != null)
						{
							// Conversion is attempted only when the name or value is still
							// missing, so values already set are not overwritten.
							if (assignPropertyInfo.TargetName == null || assignPropertyInfo.TargetValue == null)
							{
								PropertyInfo propInfo = PropertyInfo.ConvertPropertyInfo(targetNodeInfo.ClassName, targetNodeInfo.TypeNumber,
																assignPropertyInfo.OrgTargetBankName, assignPropertyInfo.OrgTargetName, assignPropertyInfo.OrgTargetValue);
								if (propInfo != null)
								{
									assignPropertyInfo.TargetName = propInfo.Name;
									assignPropertyInfo.TargetValue = propInfo.Value;

								}
							}
							Type targetNodeInfoType = Type.GetType(targetNodeInfo.ClassName);
							if (assignPropertyInfo.TargetName != null && assignPropertyInfo.TargetValue != null)
							{
								// Converted targets on these two classes are kept only if their
								// name is in the allowed set checked below; all other names are
								// removed.
								if (targetNodeInfoType == typeof(Duplo))
								{
									if ( assignPropertyInfo.TargetName != Global.PROP_COMMON_LABEL &&
										!Duplo.IsMachBankControlPropName(assignPropertyInfo.TargetName, Duplo.PROP_CONTROL) &&
										!Duplo.IsMachBankControlPropName(assignPropertyInfo.TargetName, Duplo.PROP_SELECTOR) &&
										!Duplo.IsMachBankControlPropName(assignPropertyInfo.TargetName, Duplo.PROP_LEVEL) &&
										!Duplo.IsMachBankControlPropName(assignPropertyInfo.TargetName, Duplo.PROP_MUTE) &&
										!Duplo.IsMachBankControlPropName(assignPropertyInfo.TargetName, Duplo.PROP_LABELS) &&
										assignPropertyInfo.TargetName != Duplo.PROP_SELECTOR_CONTROL &&
										assignPropertyInfo.TargetName != Duplo.PROP_SELECTOR &&
										assignPropertyInfo.TargetName != Duplo.PROP_LABELS &&
										assignPropertyInfo.TargetName != Duplo.PROP_LOCK &&
										assignPropertyInfo.TargetName != Duplo.PROP_CUSTOM)
									{
										info.RemoveAssignPropertyInfoList(assignPropertyInfo);
									}
								}
								else if (targetNodeInfoType == typeof(Technic))
								{
									if (assignPropertyInfo.TargetName != Global.PROP_COMMON_LABEL &&
										assignPropertyInfo.TargetName != Technic.PROP_LABELS &&
										assignPropertyInfo.TargetName != Technic.PROP_LOCK &&
										assignPropertyInfo.TargetName != Technic.PROP_VOLUME &&
										assignPropertyInfo.TargetName != Technic.PROP_SELECTOR)
									{
										info.RemoveAssignPropertyInfoList(assignPropertyInfo);
									}
								}
							}
							else if (targetNodeInfoType == typeof(Duplo))
							{
								if (Regex.IsMatch(assignPropertyInfo.OrgTargetName, "^Fader [0-9]+ Max$"))
								{
									// Entries in a bank starting with "MAIN" are not merged here;
									// their TargetName stays null, so the final null check removes
									// them.
									if (!assignPropertyInfo.OrgTargetBankName.StartsWith("MAIN"))
									{
										// The bank name must have the form "Bank N"; any other
										// text makes int.Parse throw a FormatException. Example:
										// bank "Bank 2" with target "Fader 5 Max" gives bank 2,
										// fader 5 and the level name for that pair.
										int bank = int.Parse(assignPropertyInfo.OrgTargetBankName.Replace("Bank ", ""));
										int number = int.Parse(assignPropertyInfo.OrgTargetName.Replace("Fader ", "").Replace(" Max", ""));
										string levelName = Duplo.CreateBankPropName(Duplo.PROP_LEVEL, bank, number);
										// A match needs a level entry with the same old target ID
										// and bank whose TargetName is already set, either from
										// reading the file or from an earlier step of this loop.
										// With no match, this entry is removed by the null check
										// below.
										foreach (AssignPropertyInfo existInfo in info.GetAssignPropertyInfoList())
										{
											if (existInfo.OrgTargetID == assignPropertyInfo.OrgTargetID &&
												existInfo.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName &&
												existInfo.TargetName == levelName)
											{
												existInfo.TargetMax = assignPropertyInfo.OrgTargetValue;
												info.RemoveAssignPropertyInfoList(assignPropertyInfo);
												break;
											}
										}
									}

								}
								else if (Regex.IsMatch(assignPropertyInfo.OrgTargetName, "^Fader [0-9]+ Step$"))
								{
									if (!assignPropertyInfo.OrgTargetBankName.StartsWith("MAIN"))
									{
										int bank = int.Parse(assignPropertyInfo.OrgTargetBankName.Replace("Bank ", ""));
										int number = int.Parse(assignPropertyInfo.OrgTargetName.Replace("Fader ", "").Replace(" Step", ""));
										string levelName = Duplo.CreateBankPropName(Duplo.PROP_LEVEL, bank, number);
										foreach (AssignPropertyInfo existInfo in info.GetAssignPropertyInfoList())
										{
											if (existInfo.OrgTargetID == assignPropertyInfo.OrgTargetID &&
												existInfo.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName &&
												existInfo.TargetName == levelName)
											{
												existInfo.TargetStep = assignPropertyInfo.OrgTargetValue;
												info.RemoveAssignPropertyInfoList(assignPropertyInfo);
												break;
											}
										}
									}
								}
								else if (Regex.IsMatch(assignPropertyInfo.OrgTargetName, "^Fader [0-9]+ Min$"))
								{
									if (!assignPropertyInfo.OrgTargetBankName.StartsWith("MAIN"))
									{
										int bank = int.Parse(assignPropertyInfo.OrgTargetBankName.Replace("Bank ", ""));
										int number = int.Parse(assignPropertyInfo.OrgTargetName.Replace("Fader ", "").Replace(" Min", ""));
										string levelName = Duplo.CreateBankPropName(Duplo.PROP_LEVEL, bank, number);
										foreach (AssignPropertyInfo existInfo in info.GetAssignPropertyInfoList())
										{
											if (existInfo.OrgTargetID == assignPropertyInfo.OrgTargetID &&
												existInfo.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName &&
												existInfo.TargetName == levelName)
											{
												existInfo.TargetMin = assignPropertyInfo.OrgTargetValue;
												info.RemoveAssignPropertyInfoList(assignPropertyInfo);
												break;
											}
										}
									}
								}
								else
								{
									info.RemoveAssignPropertyInfoList(assignPropertyInfo);
								}

							}
							else if (targetNodeInfoType == typeof(Technic))
							{
								// Technic has a single level property, so Max, Step Size and Min
								// all merge into PROP_LEVEL on the same old target and bank.
								if (assignPropertyInfo.OrgTargetName == "Max")
								{
									string targetName = Technic.PROP_LEVEL;
									foreach (AssignPropertyInfo existInfo in info.GetAssignPropertyInfoList())
									{
										if (existInfo.OrgTargetID == assignPropertyInfo.OrgTargetID &&
											existInfo.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName &&
											existInfo.TargetName == targetName)
										{
											existInfo.TargetMax = assignPropertyInfo.OrgTargetValue;
											info.RemoveAssignPropertyInfoList(assignPropertyInfo);
											break;
										}
									}

								}
								else if (assignPropertyInfo.OrgTargetName == "Step Size")
								{
									string targetName = Technic.PROP_LEVEL;
									foreach (AssignPropertyInfo existInfo in info.GetAssignPropertyInfoList())
									{
										if (existInfo.OrgTargetID == assignPropertyInfo.OrgTargetID &&
											existInfo.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName &&
											existInfo.TargetName == targetName)
										{
											existInfo.TargetStep = assignPropertyInfo.OrgTargetValue;
											info.RemoveAssignPropertyInfoList(assignPropertyInfo);
											break;
										}
									}
								}
								else if (assignPropertyInfo.OrgTargetName == "Min")
								{
									string targetName = Technic.PROP_LEVEL;
									foreach (AssignPropertyInfo existInfo in info.GetAssignPropertyInfoList())
									{
										if (existInfo.OrgTargetID == assignPropertyInfo.OrgTargetID &&
											existInfo.OrgTargetBankName == assignPropertyInfo.OrgTargetBankName &&
											existInfo.TargetName == targetName)
										{
											existInfo.TargetMin = assignPropertyInfo.OrgTargetValue;
											info.RemoveAssignPropertyInfoList(assignPropertyInfo);
											break;
										}
									}
								}
								else
								{
									info.RemoveAssignPropertyInfoList(assignPropertyInfo);
								}
							}
							// Last check: any property target that still lacks a name or value is
							// removed, including unmatched Max/Step/Min entries.
							if (assignPropertyInfo.TargetName == null || assignPropertyInfo.TargetValue == null)
							{
								info.RemoveAssignPropertyInfoList(assignPropertyInfo);
							}
						}
					}
				}
			}

			// Grouping
			foreach (ParameterSetInfo psetInfo in parameterSetInfoList)
			{
				foreach (SnapGroupInfo snapGroupInfo in psetInfo.GetSnapGroupInfoList())
				{

					GroupInfo gInfo = FindPanelObjectInfoOfIndex(
										snapGroupInfo.Index, groupInfoList.ToArray(typeof(PanelObjectInfo)) as PanelObjectInfo[]) as GroupInfo;
					if (gInfo != null && gInfo.GroupingType != Group.GroupType.None)
					{
						snapGroupInfo.GroupingType = gInfo.GroupingType;
						foreach (SnapGroupNodeInfo snapGroupNodeInfo in snapGroupInfo.GetSnapGroupNodeInfoList())
						{
							AssignPropertyInfo assignLevelInfo = new AssignPropertyInfo();
							assignLevelInfo.TargetID = snapGroupNodeInfo.TargetID;
							assignLevelInfo.TargetType = AssignTargetType.Property.ToString();
							assignLevelInfo.TargetLinkType = LinkType.SNAPSHOT.ToString();
							assignLevelInfo.TargetName = Global.PROP_COMMON_LEVEL;
							assignLevelInfo.TargetValue = snapGroupNodeInfo.Level.ToString();

							AssignPropertyInfo assignMuteInfo = new AssignPropertyInfo();
							assignMuteInfo.TargetID = snapGroupNodeInfo.TargetID;
							assignMuteInfo.TargetType = AssignTargetType.Property.ToString();
							assignMuteInfo.TargetLinkType = LinkType.SNAPSHOT.ToString();
							assignMuteInfo.TargetName = Global.PROP_COMMON_MUTE;
							assignMuteInfo.TargetValue = snapGroupNodeInfo.Mute.ToString();

							if (snapGroupInfo.GroupingType == Group.GroupType.Both || snapGroupInfo.GroupingType == Group.GroupType.Fader)
							{
								snapGroupInfo.AddAssignPropertyInfoList(assignLevelInfo);
							}
							if (snapGroupInfo.GroupingType == Group.GroupType.Both || snapGroupInfo.GroupingType == Group.GroupType.Mute)
							{
								snapGroupInfo.AddAssignPropertyInfoList(assignMuteInfo);
							}
						}
					}
					else
					{
						psetInfo.RemoveSnapGroupInfoList(snapGroupInfo);
					}
				}
			}
			// PortLink
			foreach (PortLinkInfo portLinkInfo in portLinkInfoList.ToArray())
			{
				NodeInfo toNodeInfo = FindNodeInfoOfRefID(portLinkInfo.ToRefID, orgNodeInfoList);
				NodeInfo fromNodeInfo = FindNodeInfoOfRefID(portLinkInfo.FromRefID, orgNodeInfoList);
				if (toNodeInfo != null && fromNodeInfo != null)
				{
					portLinkInfo.ToNodeID = toNodeInfo.NodeID;
					portLinkInfo.FromNodeID = fromNodeInfo.NodeID;
				}
				else portLinkInfoList.Remove(portLinkInfo);
			}


			// Now we create a new Project file in the current format
			XmlTextWriter writer = null;
			// Any existing target file is deleted first, and the finally block closes the writer
			// even when writing throws.
			try
			{
				// Delete the file if it exists.
				if (File.Exists(newFileName)) File.Delete(newFileName);

				// Create the file.
				writer = new XmlTextWriter(newFileName, IDEForm.Instance.Encoding);

				writer.WriteStartDocument();

				writer.WriteStartElement("Project");
				// The current application version is written with three decimals, so the result
				// later reads as a current-format file.
				writer.WriteAttributeString("version", IDEForm.Instance.Config.ApplicationInfo.Version.ToString("0.000"));

				// Temperature
				if (temperatureInfo != null)
				{
					writer.WriteStartElement("Temperature");
					temperatureInfo.SerializeTo(writer);
					writer.WriteEndElement();
				}
				// ProjectInfo
				if (projectInfo != null)
				{
					writer.WriteStartElement("ProjectInfo");
					projectInfo.SerializeTo(writer);
					writer.WriteEndElement();
				}
				// Nodes
				if (nodeInfoList.Count > 0)
				{
					writer.WriteStartElement("Nodes");

					foreach (NodeInfo info in nodeInfoList)
					{
						info.SerializeTo(writer);
					}
					writer.WriteEndElement();
				}

				// ParameterSets
				if (parameterSetInfoList.Count > 0)
				{
					writer.WriteStartElement("ParameterSets");

					foreach (PanelObjectInfo info in parameterSetInfoList)
					{
						info.SerializeTo(writer);
					}
					writer.WriteEndElement();
				}

				// Groups
				if (groupInfoList.Count > 0)
				{
					writer.WriteStartElement("Groups");

					foreach (PanelObjectInfo info in groupInfoList)
					{
						info.SerializeTo(writer);
					}
					writer.WriteEndElement();
				}

				// Timers
				if (timerInfoList.Count > 0)
				{
					writer.WriteStartElement("Timers");

					foreach (PanelObjectInfo info in timerInfoList)
					{
						info.SerializeTo(writer);
					}
					writer.WriteEndElement();
				}

				// PortLinks
				if (portLinkInfoList.Count > 0)
				{
					writer.WriteStartElement("PortLinks");

					foreach (PortLinkInfo info in portLinkInfoList)
					{
						info.SerializeTo(writer);
					}
					writer.WriteEndElement();
				}

				// Assignment
				writer.WriteStartElement("Assignment");
				if (nodeInfoList.Count > 0)
				{
					foreach (NodeInfo info in nodeInfoList)
					{
						foreach (AssignNodeInfo assignNodeInfo in info.GetAssignNodeInfoList())
						{
							assignNodeInfo.SerializeTo(writer, false);
						}
					}
				}
				// Each panel object gets an element named by its class short name with its Index
				// as "id", including padded placeholders without assignments.
				if (parameterSetInfoList.Count > 0)
				{
					foreach (ParameterSetInfo info in parameterSetInfoList)
					{
						writer.WriteStartElement(info.ClassShortName);
						writer.WriteAttributeString("id", info.Index.ToString());
						foreach (AssignPropertyInfo assignPropertyInfo in info.GetAssignPropertyInfoList())
						{
							assignPropertyInfo.SerializeTo(writer);
						}
						writer.WriteEndElement();
					}

				}
				if (groupInfoList.Count > 0)
				{
					foreach (GroupInfo info in groupInfoList)
					{
						writer.WriteStartElement(info.ClassShortName);
						writer.WriteAttributeString("id", info.Index.ToString());
						foreach (AssignPropertyInfo assignPropertyInfo in info.GetAssignPropertyInfoList())
						{
							assignPropertyInfo.SerializeTo(writer);
						}
						writer.WriteEndElement();
					}

				}
				if (timerInfoList.Count > 0)
				{
					foreach (TimerInfo info in timerInfoList)
					{
						writer.WriteStartElement(info.ClassShortName);
						writer.WriteAttributeString("id", info.Index.ToString());
						foreach (AssignPropertyInfo assignPropertyInfo in info.GetAssignPropertyInfoList())
						{
							assignPropertyInfo.SerializeTo(writer);
						}
						// Timer repeat settings are written only when a repeat type was read.
						if (info.RepeatType != null)
						{
							writer.WriteStartElement("TimerRepeat");
							writer.WriteAttributeString("dateTime", info.DateTime);
							writer.WriteAttributeString("repeatType", info.RepeatType);
							writer.WriteAttributeString("dayOfWeekFlags", info.DayOfWeekFlags);
							writer.WriteEndElement();
						}
						writer.WriteEndElement();
					}

				}

				writer.WriteEndElement();

				// Snapshot assignment
				writer.WriteStartElement("SnapshotAssignment");
				if (parameterSetInfoList.Count > 0)
				{
					foreach (ParameterSetInfo info in parameterSetInfoList)
					{
						writer.WriteStartElement(info.ClassShortName);
						writer.WriteAttributeString("id", info.Index.ToString());
						foreach (SnapGroupInfo snapGroupInfo in info.GetSnapGroupInfoList())
						{
							snapGroupInfo.SerializeTo(writer);
						}
						writer.WriteEndElement();
					}

				}
				writer.WriteEndElement();

				writer.WriteEndElement();

				writer.WriteEndDocument();

				writer.Close();
			}
			finally
			{
				if (writer != null) writer.Close();
			}

		}
		/// <summary>
		/// Linear search that returns the first node with the given reference ID; a negative ID or
		/// null array returns null, which callers treat as unresolved.
		/// </summary>
		private static NodeInfo FindNodeInfoOfRefID(int refID, NodeInfo[] nodeInfoList)
		{
			if (refID < 0 || nodeInfoList == null) return null;
			foreach (NodeInfo info in nodeInfoList)
			{
				if (info.RefID == refID) return info;
			}
			return null;
		}
		/// <summary>
		/// Same linear search keyed on NodeID; with duplicate IDs the first entry in list order
		/// wins.
		/// </summary>
		private static NodeInfo FindNodeInfoOfNodeID(int nodeID, NodeInfo[] nodeInfoList)
		{
			if (nodeID < 0 || nodeInfoList == null) return null;
			foreach (NodeInfo info in nodeInfoList)
			{
				if (info.NodeID == nodeID) return info;
			}
			return null;
		}
		/// <summary>
		/// Linear search by Index; callers cast the result, so a match of the wrong type also acts
		/// as not found.
		/// </summary>
		private static PanelObjectInfo FindPanelObjectInfoOfIndex(int index, PanelObjectInfo[] panelObjectInfoList)
		{
			if (index < 0 || panelObjectInfoList == null) return null;
			foreach (PanelObjectInfo info in panelObjectInfoList)
			{
				if (info.Index == index) return info;
			}
			return null;
		}

	}
}
