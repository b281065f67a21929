/*
 * Models a logic input block whose output triggers hold on/off states, and turns those states and
 * their links into netlist text. SerializeNetList writes the trigger count and each state, then
 * feeds that same text back through DeserializeNetList so the node's properties match what was
 * written. SerializeNetListTriggerActionLink is called once per linked property. Through the
 * caller's delegates it emits a trigger entry, one action entry per reachable target and a
 * link-table entry tying the actions to that trigger. The context menu and count prompt let the
 * user change TriggerCount while offline.
 */
#region Using Directives

#endregion

using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Properties;
using IDE.Menus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Nodes.Logic
{
	/// <summary>
	/// A Logic Input Node
	/// </summary>
	public class VirtualGPI: LogicModuleNode
	{
		/// <summary>
		/// Hides the base constant, so TypeString inside this class, including the prompt title and
		/// the forced node title, resolves to this value.
		/// </summary>
		public new const string TypeString = "Logic Input";

		public VirtualGPI()
		{
			TriggerPropertyPrefix = "Logic Input";
			SupportsTreeForm = false;
			// The handler resets the title text after every change, so the displayed title always
			// stays at TypeString.
			TitleValueChanged += VirtualGPI_TitleValueChanged;
		}

		protected override AbstractForm CreateNodeForm()
		{
			return new VirtualGPIForm( this );
		}

		/// <param name="triggerIndex">trigger index</param>
		/// <returns>The override results</returns>
		protected override bool EvaluateTrigger(int triggerIndex)
		{
			CreatorProperty prop;

			// Returns false when no state property exists for the index. Otherwise the stored
			// value is cast directly to bool, so a non-bool value would throw.
			return TryGetProperty(PropTriggerState + triggerIndex, out prop) && (bool) prop.GetValue();
		}

		public override ContextMenu CreateContextMenu(bool fromGraphView)
		{
			// Without a view there is no selection to test, so no menu is offered.
			if (View == null)
			{
				return null;
			}

			ContextMenu menu = base.CreateContextMenu(fromGraphView);
			// A "-" caption adds a separator between the base items and the count item.
			menu.MenuItems.Add(new MenuItemEx("-", null, Shortcut.None));

			MenuItemEx channelMenu = new MenuItemEx("Change output count", AskForLogicChannelCount, System.Windows.Forms.Shortcut.None);
			menu.MenuItems.Add(channelMenu);
			// Changing the count is allowed only while offline and with exactly one block
			// selected.
			channelMenu.Enabled = !IDEForm.Instance.IsOnline && View.Selection.Count == 1;

			return menu;
		}

		protected override void AskForLogicChannelCount(object sender, EventArgs args)
		{
			LogicInfoPrompt InfoPrompt = new LogicInfoPrompt(TypeString, LogicInfoPrompt.PromptType.OutputOnly);
			InfoPrompt.ViewModel.TriggerCount = TriggerCount;
			// A null dialog result counts as accepted through the null-coalescing default.
			if (InfoPrompt.ShowDialog() ?? true)
			{
				int numOutputs = InfoPrompt.ViewModel.TriggerCount;
				// The confirmation appears only when the block is referenced by a parameter set,
				// group or timer. Choosing Cancel returns and leaves TriggerCount as it was.
				if (IDEForm.Instance.IsNodeInParameterSet(this) || IDEForm.Instance.IsNodeInGroup(this) || IDEForm.Instance.IsNodeInTimer(this))
				{
					if (System.Windows.Forms.MessageBox.Show("Changing the channel count will remove this block from parameter sets, groups, and timers. " +
						"Programming in CC-16s, CC-64s, GPIO, and Serial blocks will be unaffected. Would you like to continue?", "Confirm Change",
						System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
					{
						return;
					}
				}
				TriggerCount = numOutputs;
			}
		}

		void VirtualGPI_TitleValueChanged(object sender, CreatorPropertyEventArgs args)
		{
			Title.Text = TypeString;
		}

		public override string GetNetListNodeName()
		{
			// Prefix written before the ID segment by SerializeNetList.
			return "VGPI";
		}

		public override string SerializeNetList( CreatorPropertyCollection properties )
		{
			string key = GetNetListKey();
			string propValuesNetList = GetNetListNodeName();

			propValuesNetList += "{";
			propValuesNetList += "\"" + GetNetListID() + "\"";
			propValuesNetList += "}";

			propValuesNetList += ":";
			propValuesNetList += "{";
			// Example: with TriggerCount 3 and TriggerStates [true], the text becomes
			// VGPI{"id"}:{3}:{O}:{F}:{F}. States past the end of the list default to "F".
			propValuesNetList += TriggerCount;
			propValuesNetList += "}";
			
			for (int i = 0; i < TriggerCount; i++)
			{
				propValuesNetList += ":";
				propValuesNetList += "{";
				string triggerValue = "F";
				if (i < TriggerStates.Count)
				{
					triggerValue = TriggerStates[i] ? "O" : "F";
				}
				propValuesNetList += triggerValue;
				propValuesNetList += "}";
			}

			// Parses the text just built back into the given collection, so the count and state
			// properties take the serialized values.
			DeserializeNetList(properties, propValuesNetList);

			return key + "=" + propValuesNetList;
		}

		public override void DeserializeNetList( CreatorPropertyCollection properties, string propValuesNetList )
		{
			if (propValuesNetList == null)
			{
				return;
			}

			// Drops the node name before the first "{". The input must contain a "{", because
			// IndexOf returning -1 would make Remove throw.
			propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
			// After splitting, segment 0 is the quoted ID, segment 1 is the count and segments 2
			// onward are the states in order.
			string[] colonSegments = propValuesNetList.Split(':');
			for (int i = 0; i < colonSegments.Length; i++)
			{
				if (colonSegments[i].StartsWith("{"))
				{
					colonSegments[i] = colonSegments[i].Remove(0, 1);
				}
				if (colonSegments[i].EndsWith("}"))
				{
					colonSegments[i] = colonSegments[i].Remove(colonSegments[i].Length - 1, 1);
				}
			}

			// The count is applied before the loop, which then reads TriggerCount when deciding
			// how many state segments to parse.
			string[] definitions = colonSegments[1].Split(',');
			CreatorProperty prop = null;
			if (TryGetProperty(PropTriggerCount, out prop))
			{
				prop.SetValue(DeserializePropertyValueFromNetList(prop, definitions[0]));
			}
			for (int i = 0; i < TriggerCount; i++)
			{
				string[] vals = colonSegments[2 + i].Split(',');
				// State properties are numbered from 1, so segment 2 fills the property for
				// trigger 1, and so on.
				if (TryGetProperty(PropTriggerState + (i + 1), out prop))
				{
					prop.SetValue(DeserializePropertyValueFromNetList(prop, vals[0]));
				}
			}
		}

		public override void SerializeNetListTriggerActionLink(NetworkNode ownerDsp, int linkNumber, CreatorProperty property
			, IEnumerable<ICreatorObject> srcOwnerObjects, ParameterSet parameterSet, bool noMT, AddStringItemDelegate action, AddStringItemDelegate linktable
			, AddStringItemDelegate trigger, ref int triggerCount, ref int triggerNumber)
		{
			// The loop makes one pass, or two when the link type is discrete. The second pass runs
			// with invertedVal true and writes the opposite state.
			LinkType linkType = LinkType.UNKNOWN;
			bool invertedVal = false;
			while (true)
			{
				string isOnFeedback = "";
				string previousTrigger = "";
				// For digitalON and digitalOFF properties the feedback trigger tests this node's
				// channel i against O or F, and linkType stays UNKNOWN.
				if (Regex.IsMatch(property.Name, "^digitalON[0-9]+$"))
				{
					int i = int.Parse(property.Name.Replace(PropDigitalOn, ""));
					string trig = "\"" + GetNetListID() + ">" + i + ">" + 1 + "=O" + "\"";
					isOnFeedback += MakeTriggerParam(noMT, trig, triggerCount, "E");
					++triggerCount;
				}
				else if (Regex.IsMatch(property.Name, "^digitalOFF[0-9]+$"))
				{
					int i = int.Parse(property.Name.Replace(PropDigitalOff, ""));
					string trig = "\"" + GetNetListID() + ">" + i + ">" + 1 + "=F" + "\"";
					isOnFeedback += MakeTriggerParam(noMT, trig, triggerCount, "E");
					++triggerCount;
				}
				else if (Regex.IsMatch(property.Name, "^digital[0-9]+$"))
				{
					// The link type comes from the first remote property. If there is none, it
					// comes from the first remote panel object. With neither, nothing is emitted.
					if (linkType == LinkType.UNKNOWN)
					{
						RemoteProperty[] logicRemotes = property.GetRemoteProperties();
						if (logicRemotes.Length > 0)
						{
							linkType = logicRemotes[0].LinkType;
						}
					}
					if (linkType == LinkType.UNKNOWN)
					{
						RemotePanelObject[] logicRemotes = property.GetRemotePanelObjects();
						if (logicRemotes.Length > 0)
						{
							linkType = logicRemotes[0].LinkType;
						}
					}
					if (linkType == LinkType.UNKNOWN)
					{
						return;
					}
					else if (invertedVal && linkType == LinkType.DISCRETE_TOGGLE)
					{
						return;
					}

					int i = int.Parse(property.Name.Replace(PropDigital, ""));
					// Example: for property digital4 with a DISCRETE_LO link, the first pass
					// writes "ID>2>4=F" and the inverted pass writes "ID>2>4=O".
					string trig = "\"" + GetNetListID() + ">" + 2 + ">" + i + "=";
					if (linkType == LinkType.DISCRETE_HI)
					{
						trig += (invertedVal ? "F" : "O") + "\"";
					}
					else if (linkType == LinkType.DISCRETE_LO)
					{
						trig += (invertedVal ? "O" : "F") + "\"";
					}
					else
					{
						trig += "O" + "\"";
					}
					isOnFeedback += MakeTriggerParam(noMT, trig, triggerCount, "E");
					++triggerCount;
				}
				else
				{
					// Property names matching none of the patterns produce no netlist entries.
					return;
				}

				// The preset state is "O" only when this node is on ownerDsp and either a source
				// block sits on another DSP, or multi-trigger is enabled and a parameter set is
				// among the sources.
				string triggerState = OwnerDSP.Equals(ownerDsp) && (srcOwnerObjects.OfType<AbstractNode>().Any(block => !block.OwnerDSP.Equals(OwnerDSP)) ||
				                                                     (!noMT && srcOwnerObjects.OfType<ParameterSet>().Any())) ? "O" : "F";

				bool presetTriggerInit = false;
				// Incremented on every pass, so the inverted pass gets its own object ID. Example:
				// link 12 with triggerNumber 3 gives "ID_001203".
				triggerNumber++;
				string objId = GetNetListID() + "_" + linkNumber.ToString("0000") + triggerNumber.ToString("00");
				string presetVal = MakeMTTriggerVal(noMT, triggerState, isOnFeedback, previousTrigger);
				string linkTableID = objId;
				string linkTableVal = "";

				int linktableCount = 0;
				foreach (ICreatorObject srcOwner in srcOwnerObjects)
				{
					if (srcOwner is AbstractNode)
					{
						RemoteProperty[] logicRemotes = property.GetRemoteProperties(srcOwner);
						if (logicRemotes.Length > 0)
						{
							foreach (RemoteProperty remote in logicRemotes)
							{
								// The preset trigger is emitted the first time a remote touches
								// ownerDsp from either side, even if no action follows for that
								// remote.
								if (remote.SrcProperty.OwnerNode.OwnerDSP == ownerDsp || OwnerDSP == ownerDsp)
								{
									if (!presetTriggerInit)
									{
										trigger(objId, presetVal);
										presetTriggerInit = true;
									}

									// Actions are written only for remotes whose owner is on
									// ownerDsp, or whose owner is a Duplo.
									if (remote.SrcProperty.OwnerNode.OwnerDSP == ownerDsp || remote.SrcProperty.OwnerNode is Duplo)
									{
										string subParam = "";
										
										if (remote.LinkType == LinkType.DISCRETE_HI && remote.PropertyType == typeof(bool))
										{
											// DISCRETE_HI passes invertedVal and DISCRETE_LO
											// passes its negation, so the two passes drive the
											// target to opposite states.
											subParam += remote.SrcProperty.OwnerNode.SerializeNetList(remote,invertedVal);
										}
										else if (remote.LinkType == LinkType.DISCRETE_LO && remote.PropertyType == typeof(bool))
										{
											subParam += remote.SrcProperty.OwnerNode.SerializeNetList(remote,!invertedVal);
										}
										else if (remote.LinkType == LinkType.DISCRETE_TOGGLE && remote.PropertyType == typeof(bool))
										{
											subParam += remote.SrcProperty.OwnerNode.SerializeNetList(remote,"T");
										}
										//this contains the target value as well, so no need to put it in the string
										else if (Global.IsSnapshot(remote.LinkType) && remote.Name == "level")
										{
											subParam += remote.SrcProperty.OwnerNode.SerializeNetList(remote, remote.GetValue()) + "(A)";
										}
										else
										{
											if (remote.SrcProperty.OwnerNode is Serialout &&
												(Regex.IsMatch(remote.SrcProperty.Name, "^output[0-9]+$") || 
												Regex.IsMatch(remote.SrcProperty.Name, "^outputOff[0-9]+$")))
											{
												//just send the string
												subParam += remote.SrcProperty.OwnerNode.SerializePropertyValueToNetList(remote, remote.GetValue());
											}
											else
											{
												subParam += remote.SrcProperty.OwnerNode.SerializeNetList(remote,remote.GetValue());
											}
										}

										if (subParam.Length > 0)
										{
											// Actions are numbered from 1 within this trigger,
											// such as "ID_001203_1", and their IDs are appended to
											// the comma-separated link-table list.
											linktableCount++;
											string actionGo = objId + "_" + linktableCount;
											string actionLivingRoom = "";
											// Duplo and Technic output is used as written. Other
											// owners are wrapped in their parameter node name and
											// braces.
											if (remote.SrcProperty.OwnerNode is Duplo || remote.SrcProperty.OwnerNode is Technic)
											{
												actionLivingRoom = subParam;
											}
											else
											{
												actionLivingRoom = remote.SrcProperty.OwnerNode.GetNetListParamNodeName() + "{" + subParam + "}";
											}
											action(actionGo, actionLivingRoom);
											if (linkTableVal.Length > 0)
											{
												linkTableVal += ",";
											}
											linkTableVal += actionGo;
										}
									}
								}
							}
						}
					}
					else if (srcOwner is PanelObject)
					{
						RemotePanelObject[] logicRemotes;
						if (parameterSet != null)
						{
							logicRemotes = property.GetRemotePanelObjects(srcOwner as PanelObject);
						}
						else
						{
							logicRemotes = property.GetRemotePanelObjects(srcOwner as PanelObject);
						}

						if (logicRemotes.Length > 0)
						{
							foreach (RemotePanelObject remote in logicRemotes)
							{
								// With no parameter set given, panel targets that are parameter
								// sets or groups are skipped unless ownerDsp lists them.
								if (parameterSet == null)
								{
									PanelObject ownerNodeParent = remote.SrcPanelObject;
									if (ownerNodeParent is ParameterSet)
									{
										if (!ownerDsp.PSetList.Contains((ParameterSet)ownerNodeParent))
										{
											continue;
										}
									}
									else if (ownerNodeParent is Group)
									{
										if (!ownerDsp.GroupList.Contains((Group)ownerNodeParent))
										{
											continue;
										}
									}
								}
								string subParam = "";
								if (remote.SrcPanelObject is Group)
								{
									Group targetGroup = (remote.SrcPanelObject as Group);
									// Discrete links drive the group's mute property. Fader or
									// Both groups otherwise get their level property, and other
									// group types add nothing.
									if (Global.IsDiscrete(remote.LinkType))
									{
										subParam += "GROUP{";
										if( remote.LinkType == LinkType.DISCRETE_HI )
										{
										subParam += targetGroup.SerializeNetList(targetGroup.GetProperty("mute"), invertedVal);
										}
										else if( remote.LinkType == LinkType.DISCRETE_LO )
										{
											subParam += targetGroup.SerializeNetList( targetGroup.GetProperty( "mute" ), !invertedVal );
										}
										else if( remote.LinkType == LinkType.DISCRETE_TOGGLE )
										{
											subParam += targetGroup.SerializeNetList( targetGroup.GetProperty( "mute" ), "T" );
										}
										subParam += "}";
									}
									else if (targetGroup.GroupingType == Group.GroupType.Both || 
										targetGroup.GroupingType == Group.GroupType.Fader)
									{
										subParam += "GROUP{";
										subParam += targetGroup.SerializeNetList(targetGroup.GetProperty("level"), null);
										if (Regex.IsMatch(property.Name, "^digitalUpDown[0-9]+$"))
										{
											if( !invertedVal )
											{
												// A step-up writes the property's step with one
												// decimal place, and the inverted pass writes its
												// negative. Example: a step of 2 gives "=2.0(D)" and
												// then "=-2.0(D)".
												subParam += "=" + Convert.ToDouble( property.LimitProperty.Step ).ToString( "0.0" );
											}
											else
											{
												subParam += "=" + ( Convert.ToDouble( property.LimitProperty.Step ) * -1 ).ToString( "0.0" );
											}
											subParam += "(D)";
										}
										subParam += "}";
									}
								}
								else 
								{
									subParam += remote.SerializeNetList();
								}
								if (subParam.Length > 0)
								{
									// As with node targets, the preset trigger is written once,
									// just before the first action that has content.
									if (!presetTriggerInit)
									{
										trigger(objId, presetVal);
										presetTriggerInit = true;
									}
									linktableCount++;
									string actionGo = objId + "_" + linktableCount;
									string actionLivingRoom = subParam;
									action(actionGo, actionLivingRoom);
									if (linkTableVal.Length > 0)
									{
										linkTableVal += ",";
									}
									linkTableVal += actionGo;
								}
							}
						}
					}
				}
				if (noMT && !presetTriggerInit)
				{
					//make a fake preset or it won't get the log command
					trigger(objId, presetVal);
				}
				// The link table is written only when at least one action was emitted, as a braced
				// list such as "{ID_001203_1,ID_001203_2}".
				if (linkTableVal.Length > 0)
				{
					linkTableVal = "{" + linkTableVal + "}";
					linktable(linkTableID, linkTableVal);
				}

				//discrete and not inverted
				if (Global.IsDiscrete(linkType) && !invertedVal)
				{
					//go a second time
					invertedVal = true;
				}
				else
				{
					//all done go home
					break;
				}
			}
		}

	}
}
