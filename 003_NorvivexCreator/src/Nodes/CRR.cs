/*
 * Keeps a CRR node's room data consistent inside its RC group: it parses and rewrites room-combine
 * strings, renumbers rooms, converts room layout visuals to and from escaped XAML strings, finds
 * which rounded rooms share walls, and keeps port-label properties in step with the ports. Layout
 * objects such as the shared canvas, room paths and room number controls live in node properties
 * as strings, so SerializeRoomState and DeserializeRoomState sit under every edit of them.
 * RenumberCrrRoomsForDeserializer calls RenumberCrrRooms to get an old-to-new room map, then
 * applies that map to links, matrices, parameter sets and the group base's combine string. The
 * rounded-layout methods share roomNumberPathDicForRounded and roomNumberCtrlDicForRounded, so
 * RoomNumberToDictionaryForRounded must run first or every room lookup returns 0.
 */
using System;
using System.Collections.Generic;
using Norvivex.Creator.Properties;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects.RCGroups;
using Norvivex.Creator.Config;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using Norvivex.LegoLib;
using System.Runtime.InteropServices;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Norvivex.Creator.Nodes.SPModules.Views;
using System.Windows.Documents;
using Xceed.Wpf.Toolkit;
using Norvivex.Creator.Nodes.SPModules.Views.CRC;


namespace Norvivex.Creator.Nodes
{
	/// <summary>Class CRR</summary>
	public partial class CRR : VariableNode, IDisposable
	{
		/// <summary>
		/// Each bracketed item is parsed into a room pair plus a mono flag, and the pair is put in
		/// low-high order before it is added, so "[3+1]" and "[1+3]" reach CombineInfo the same
		/// way. One item that cannot be parsed discards the whole list and returns null, never a
		/// partial result.
		/// </summary>
		private static Int32[][] GetListOfCombineRoomsInRoomNumber_Current(string roomCombineProp)
		{
			CombineInfo info = new CombineInfo();

			foreach (String item in roomCombineProp.ShapeAllPartitioned().GetStringEnclosedInBrackets("[", "]"))
			{
				Tuple<Int32, Int32, Boolean> tuple = ParseCombineInfo(item);
				if (tuple == null)
				{
					return null;
				}
				Int32 from = tuple.Item1, to = tuple.Item2;
				if (from > to)
				{
					Swap(ref from, ref to);
				}

				info.Add(from, to, tuple.Item3);
			}

			return info.GetResult();
		}

		/// <summary>
		/// Items containing a comma are rejected here because they use the older list format read
		/// by ParseCombineInfo_Obsolete. Separators are tested in a fixed order: '+', '-' and '='
		/// mark a mono combine, while '|' and '/' do not. For example, "2-5" gives (2, 5, true).
		/// With no separator the split finds nothing, yields one element, and returns null. A
		/// non-numeric half such as "a|2" makes Int32.Parse throw instead of returning null.
		/// </summary>
		private static Tuple<Int32, Int32, Boolean> ParseCombineInfo(String s)
		{
			if (s.Contains(","))
				return null;

			Char separator = ',';
			Boolean isMono = false;

			if (s.Contains("+"))
			{
				separator = '+';
				isMono = true;
			}
			else if (s.Contains("-"))
			{
				separator = '-';
				isMono = true;
			}
			else if (s.Contains("="))
			{
				separator = '=';
				isMono = true;
			}
			else if (s.Contains("|"))
			{
				separator = '|';
				isMono = false;
			}
			else if (s.Contains("/"))
			{
				separator = '/';
				isMono = false;
			}

			String[] nums = s.Split(separator);
			if (nums.Length != 2)
				return null;

			Int32 from = Int32.Parse(nums[0]);
			Int32 to = Int32.Parse(nums[1]);

			return new Tuple<Int32, Int32, Boolean>(from, to, isMono);
		}

		/// <summary>
		/// Obsolote (원래는 없앴어야 하나 일단 활용 테스트기간이라 남겨둠)
		/// Comma separated list of combined rooms
		/// </summary>
		/// <param name="roomCombineProp">String in format: "[n-1,n]"</param>
		/// <returns></returns>
		private static Int32[][] GetListOfCombineRoomsInRoomNumber_Obsolete(string roomCombineProp)
		{
			String[] combines = roomCombineProp.ShapeAllPartitioned().GetStringEnclosedInBrackets("[", "]");
			Int32[][] list = new Int32[combines.Length][];
			for (Int32 i = 0; i < combines.Length; i++)
			{
				// A single bad item discards the whole list, the same rule as the current parser.
				Int32[] combine = ParseCombineInfo_Obsolete(combines[i]);
				if (combine == null)
				{
					return null;
				}
				list[i] = combine;
			}
			return list;
		}

		/// <summary>
		/// An item may hold any count of numbers, so "1,2,3" gives {1,2,3}. TryParse turns any
		/// non-numeric entry, including an empty one from "1,,2", into a null result.
		/// </summary>
		private static Int32[] ParseCombineInfo_Obsolete(string s)
		{
			string[] strArray = s.Split(',');
			int[] numArray = new int[strArray.Length];
			for (int index = 0; index < strArray.Length; ++index)
			{
				int result;
				if (!int.TryParse(strArray[index], out result))
					return null;
				numArray[index] = result;
			}
			return numArray;
		}

		/// <summary>
		/// Only catch first one!! only use parse GMS xml data
		/// </summary>
		/// <param name="roomNum"></param>
		/// <returns></returns>
		public static CRR GetCrrFromRoomNumber(int roomNum)
		{
			// Every CRR in the IDE is searched, whatever its RC group, so when several groups use
			// the same room number the first node found is returned.
			foreach (CRR crr in IDEForm.Instance.GetAbstractNodes<CRR>(-1))
			{
				if (crr == null)
				{
					continue;
				}
				if ((int)crr.GetProperty(PROP_ROOM_NUMBER).GetValue() == roomNum)
				{
					return crr;
				}
			}
			return null;
		}

		#region Find/Access specific CRR
		public CRR GetCrrByRoomNumber(int roomNumber)
		{
			// The search covers only CRRs in this node's RC group, and it returns null when no
			// room has that number.
			return GetCrrsInSameRcGroup(this, true).Where(crr => (int)crr.GetProperty(CRR.PROP_ROOM_NUMBER).GetValue() == roomNumber).FirstOrDefault();
		}

		public Boolean CrrInRcGroup(CRR crrNode)
		{
			CreatorProperty prop = crrNode.GetProperty(CRR.PROP_RC_GROUP_NUMBER);
			int rcGroupNumber = (int)prop.GetValue();
			// A group number of 0 means the node belongs to no RC group.
			return (rcGroupNumber != 0);
		}

		public int FindMaxRoomNumber(List<CRR> targetCrrNodeList)
		{
			// The result is 0 for an empty list, or when no room number is above 0.
			int maxRoomNumber = 0;

			foreach (CRR crr in targetCrrNodeList)
			{
				if (maxRoomNumber < (int)crr.GetProperty(CRR.PROP_ROOM_NUMBER).GetValue())
					maxRoomNumber = (int)crr.GetProperty(CRR.PROP_ROOM_NUMBER).GetValue();
			}
			return maxRoomNumber;
		}
		#endregion

		public string SerializeRoomState(Object obj)
		{
			// Fragment conformance lets XamlWriter write an element with no XML declaration.
			// Expression mode writes markup extensions such as bindings as expressions rather than
			// their current values.
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.NewLineOnAttributes = false;
			settings.ConformanceLevel = ConformanceLevel.Fragment;

			StringBuilder newStateStr = new StringBuilder();
			XmlWriter writer = null;
			try
			{
				writer = XmlWriter.Create(newStateStr, settings);
				XamlDesignerSerializationManager dsm = new XamlDesignerSerializationManager(writer);
				dsm.XamlWriterMode = XamlWriterMode.Expression;

				XamlWriter.Save(obj, dsm);
			}
			catch (Exception e)
			{
				// On failure the error is logged, and whatever reached the builder, possibly
				// nothing, is still returned.
				ApplicationLog.Error(e);
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
				}
			}

			// Regex.Escape makes the XAML fit in a property string; DeserializeRoomState reverses
			// it with Regex.Unescape, so every stored layout string must go through both.
			return Regex.Escape(newStateStr.ToString());
		}

		public Object DeserializeRoomState(String xmlText)
		{
			Object retVal = null;
			// An empty string yields null. Callers that cast the result, such as RenumberCrrRooms,
			// then get null rather than an exception.
			if (xmlText.Equals(string.Empty))
				return retVal;

			// Load the XML Document
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external DTDs or entities named in the text are not fetched during
			// LoadXml.
			xmlDoc.XmlResolver = null;
			try
			{
				// If loading fails the document stays empty, XamlReader.Load then fails as well
				// and is logged, and the method returns null.
				xmlDoc.LoadXml(Regex.Unescape(xmlText));
			}
			catch (Exception e)
			{
				ApplicationLog.Error(e);
			}

			// Deserialize the Document.
			try
			{
				retVal = XamlReader.Load(new XmlNodeReader(xmlDoc));
			}
			catch (Exception e)
			{
				ApplicationLog.Error(e);
			}

			return retVal;
		}

		public RCGroup GetBelongingRcGroup()
		{
			// Membership is decided by reference identity among each group's remote owner objects;
			// null is returned when no group lists this node.
			return IDEForm.Instance.RCProjectGroups.FirstOrDefault(rcGroup => rcGroup.GetRemoteOwnerObjects().Any(obj => obj == this));
		}

		public string GetLabelString()
		{
			int rcGroupNumber = (int)GetProperty(CRR.PROP_RC_GROUP_NUMBER).GetValue();

			// The number comes from this node's property, while the label comes from the group
			// found by membership, so a node that belongs to no group has no label to read here.
			return $"RCGroup {rcGroupNumber}: {GetBelongingRcGroup().LabelString}";
		}

		/// <summary>
		/// The RC window of the node that owns the layout panel is returned only if it exists and
		/// is visible; otherwise the result is null.
		/// </summary>
		RCControlPanel FindRCControlPanel()
		{
			var targetCrrNode = GetOwnerOfRcLayoutPanel(this);

			if (targetCrrNode == null)
				return null;

			if (targetCrrNode.RCWindow == null || targetCrrNode.RCWindow.Visibility != Visibility.Visible)
				return null;

			return targetCrrNode.RCWindow;
		}

		private CRR FindCrrByRoomNumber(int roomNumber)
		{
			return GetCrrsInSameRcGroup(this, true).Where(crr => (int)crr.GetProperty(CRR.PROP_ROOM_NUMBER).GetValue() == roomNumber).FirstOrDefault();
		}

		public RCGroup GetRcGroup(String number)
		{
			// Matching compares text with Index.ToString(), so "01" will not find group 1.
			return IDEForm.Instance.RCProjectGroups.FirstOrDefault(rcGroup => number.Equals(rcGroup.Index.ToString()));
		}

		/// <summary>
		/// At most one entry is ever added: the first CRR, in ascending room-number order, whose
		/// number breaks the run 1, 2, 3… For example, with rooms 1, 2 and 4 the index reaches 3 at
		/// room 4, so that node is returned. The list is empty when the numbers are already
		/// contiguous from 1 or when the group base is not a CRR.
		/// </summary>
		public List<Tuple<RCGroup, AbstractNode>> GetRoomList(RCGroup rcGroup)
		{
			List<Tuple<RCGroup, AbstractNode>> roomNumberBaseList = new List<Tuple<RCGroup, AbstractNode>>();

			var groupBaseObject = rcGroup.GetGroupBaseObject();
			int index = 1;

			if (groupBaseObject is CRR)
			{
				List<CRR> supporttingCrrNodes = rcGroup.GetRemoteOwnerObjects().OfType<CRR>().ToList();

				supporttingCrrNodes.Sort(
					(a, b) => (int)a.GetProperty(PROP_ROOM_NUMBER).GetValue()
						- (int)b.GetProperty(PROP_ROOM_NUMBER).GetValue());

				foreach (CRR crrNode in supporttingCrrNodes)
				{
					if ((int)crrNode.GetPropertyValue(PROP_ROOM_NUMBER) != index)
					{
						roomNumberBaseList.Add(new Tuple<RCGroup, AbstractNode>(rcGroup, crrNode));
						break;
					}

					index++;
				}
			}

			return roomNumberBaseList;
		}

		/// <summary>Renumbers the rooms in the CRR property "roomCombine"</summary>
		public void RenumberRoomCombine(AbstractNode node,
			Dictionary<Int32, Int32> renumberPeers)
		{
			// Only the comma format, such as "[1,2][3,4]", is handled here. An item written as
			// "1+2" makes int.Parse throw a FormatException.
			String propertyOfRoomCombineValue = String.Empty;
			CreatorProperty roomCombineProp = null;

			CRR crr = node as CRR;
			if (crr != null)
			{
				roomCombineProp = crr.GetProperty(CRR.PROP_ROOM_COMBINE);
				propertyOfRoomCombineValue = roomCombineProp.GetValue().ToString();
			}

			// Only a CRR with a non-empty combine value passes this point, so roomCombineProp is
			// never null when it is written at the end.
			if (propertyOfRoomCombineValue.Equals(string.Empty))
				return;

			// Removing '[' and splitting on ']' turns "[1,2][3,4]" into "1,2" and "3,4";
			// RemoveEmptyEntries drops the trailing empty piece.
			String[] items = propertyOfRoomCombineValue.Replace("[", string.Empty).Split(new[] { ']' }, StringSplitOptions.RemoveEmptyEntries);

			String renumberedRoomCombineProp = string.Empty;

			foreach (String item in items)
			{
				List<Int32> nums = new List<int>();
				foreach (int roomNumber in item.Split(',').Select(int.Parse).ToArray())
				{
					int newRoomNumber;
					// Rooms missing from the map keep their number. For example, "[3,5]" with
					// {3→1, 5→2} becomes "[1,2]".
					if (renumberPeers.ContainsKey(roomNumber))
						newRoomNumber = renumberPeers[roomNumber];
					else
						newRoomNumber = roomNumber;

					nums.Add(newRoomNumber);
				}
				// Sorting keeps each item in ascending order after renumbering; "[2,5]" with {5→1}
				// becomes "[1,2]".
				nums.Sort();

				String renumberedValue = "[";
				renumberedValue += string.Join(",", nums);
				renumberedValue += "]";
				renumberedRoomCombineProp += renumberedValue;
			}

			roomCombineProp.SetValue(renumberedRoomCombineProp);
		}

		#region RenumberCrrRooms(), RenumberCrrRoomsForDeserializer()

		/// <summary>
		/// Room numbers are compacted to 1..n in ascending order of their current numbers, with at
		/// most six rooms. A seventh CRR would call Min on an empty list and throw
		/// InvalidOperationException.
		/// </summary>
		public Dictionary<Int32, Int32> RenumberCrrRooms(RCGroup rcGroup)
		{
			Dictionary<Int32, Int32> renumberPeers = new Dictionary<Int32, Int32>();

			List<CRR> supporttingCrrNodes = rcGroup.GetRemoteOwnerObjects().OfType<CRR>().ToList();

			if (supporttingCrrNodes.Count < 1)
				return renumberPeers;

			// case #1. old number과 new number를 when it try to SAVE and RESTORE RC group
			supporttingCrrNodes.Sort((a, b) => (int)a.GetProperty(CRR.PROP_ROOM_NUMBER).GetValue() - (int)b.GetProperty(CRR.PROP_ROOM_NUMBER).GetValue());

			List<Int32> availableNumberQueue = new List<Int32>();
			for (Int32 i = 1; i <= 6; i++)
			{
				availableNumberQueue.Add(i);
			}

			Canvas currentRoomCanvas;
			string updatedCommonCanvasStr = string.Empty;
			currentRoomCanvas = null;

			foreach (CRR supportingCrr in supporttingCrrNodes)
			{
				// The nodes are sorted and each assigned number is removed, so the i-th node
				// always gets i. For example, rooms 2, 5 and 6 become 1, 2 and 3, and the map is
				// {2→1, 5→2, 6→3}.
				int assignedNum = availableNumberQueue.Min();
				CreatorProperty roomNumberProp = supportingCrr.GetProperty(CRR.PROP_ROOM_NUMBER);

				int oldNumber = (int)roomNumberProp.GetValue();

				// case #1. old number과 new number를 when it try to SAVE and RESTORE RC group
				if (oldNumber != assignedNum)
				{
					renumberPeers[oldNumber] = assignedNum;
					// All CRRs in a group share one layout string, so the canvas is deserialized
					// once, from the first node that needs renumbering, and every later node edits
					// that same instance.
					if (currentRoomCanvas == null)
					{
						string roomState = supportingCrr.GetProperty(CRR.PROP_ROOM_LAYOUT_STATE).GetValue().ToString();
						currentRoomCanvas = (Canvas)supportingCrr.DeserializeRoomState(roomState);
					}

					// case #2. Text number should be changed with new Number
					if (currentRoomCanvas != null)
					{
						// A room's number label on the canvas is found as a ContentControl whose
						// TextBlock text equals the old number.
						ContentControl cc = currentRoomCanvas.Children.OfType<ContentControl>().ToList().
							FirstOrDefault(ctrl => ctrl.Content is TextBlock && (ctrl.Content as TextBlock).Text.Equals(oldNumber.ToString()));

						if (cc != null)
						{
							rcGroup.SetNewRoomNumberForContentControl(supportingCrr, cc, assignedNum);
						}

						// Each node also keeps its own number control in a separate property; that
						// control is edited and written back on its own.
						CreatorProperty roomNumberCtrlProp = supportingCrr.GetProperty(CRR.PROP_ROOM_NUMBER_CTRL);
						string roomNumberCtrlState = roomNumberCtrlProp.GetValue().ToString();
						ContentControl roomNumberCtrl = (ContentControl)supportingCrr.DeserializeRoomState(roomNumberCtrlState);
						if (roomNumberCtrl != null)
						{
							rcGroup.SetNewRoomNumberForContentControl(supportingCrr, roomNumberCtrl, assignedNum);
							roomNumberCtrlProp.SetValue(supportingCrr.SerializeRoomState(roomNumberCtrl));
						}
					}
				}
				// end case #1. old number과 new number를 when it try to SAVE and RESTORE RC group

				roomNumberProp.SetValue(assignedNum);
				availableNumberQueue.Remove(assignedNum);
			}

			// The edited canvas is serialized once, and that same string goes to every CRR in the
			// group, including those whose number did not change.
			if (currentRoomCanvas != null)
			{
				foreach (CRR supportingCrr in supporttingCrrNodes)
				{
					// Common room points to the same string value
					if (updatedCommonCanvasStr == string.Empty)
					{
						updatedCommonCanvasStr = supportingCrr.SerializeRoomState(currentRoomCanvas);
					}
					supportingCrr.GetProperty(CRR.PROP_ROOM_LAYOUT_STATE).SetValue(updatedCommonCanvasStr);
				}
			}

			// Only changed numbers are in the map, so an already compact group returns an empty
			// map.
			return renumberPeers;
		}

		public void RenumberCrrRoomsForDeserializer(RCGroup rcGroup)
		{
			// case #1. old number과 new number를 when it try to SAVE and RESTORE RC group
			Dictionary<Int32, Int32> renumberPeers = RenumberCrrRooms(rcGroup);

			// The map is applied to each CRR in a fixed order: back up the links, preprocess the
			// matrix, update RC ports, restore the links, postprocess the matrix, then update
			// matrix visibility and Dante labels. Only the steps that take renumberPeers receive
			// the map.
			foreach (CRR crr in rcGroup.GetSameTypesInThisGroup<CRR>())
			{
				// The gated AMMs are collected before any link step runs, so they can be updated
				// at the end of this loop.
				var attachedAmms = crr.FindGatedAmmsConnectedToCrrAllLinkPort(crr);

				crr.BackupCurrentLinks(true);
				crr.PreprocessCrrMatrix(renumberPeers);
				crr.UpdateRcPortsForRemoveObject();
				crr.RestoreLinks(crr.IsWizardShowing, renumberPeers);
				crr.PostprocessCrrMatrix();
				crr.UpdateSpeakerMatrixPropertyBrowsable();
				crr.UpdateDanteLabels(renumberPeers);

				// Outside the wizard, each parameter set containing this CRR has its room-combine
				// remote property cleared to an empty string.
				if (!crr.IsWizardShowing)
				{
					if (IDEForm.Instance.IsNodeInParameterSet(crr))
					{
						foreach (ParameterSet parameterSet in IDEForm.Instance.ProjectParamSets.Cast<ParameterSet>().Where(dco => dco.GetChildrenAbstractNodes<CRR>().Contains(crr)))
						{
							foreach (RemoteProperty remoteProperty in parameterSet.GetRemoteProperties())
							{
								if (remoteProperty.SrcProperty.Name.Equals(CRR.PROP_ROOM_COMBINE))
								{
									remoteProperty.SetValue(string.Empty);
								}
							}
						}
					}
				}

				foreach (var att in attachedAmms)
				{
					// Limits are recalculated once for each linked port label and then for the
					// AMM's full channel count.
					foreach (String portOfCrrLinked in PortLabelsOfCrrLinked)
					{
						att.UpdateMaxNomLimitInCRRMode(crr, portOfCrrLinked);
					}
					att.UpdateMaxNomLimit(att, att.ChannelCount);
					// The link id is reset to "0". The form, when present, rebuilds its items and
					// reselects the designated output, and its link-id dropdown is refreshed both
					// before and after that rebuild.
					att.GetProperty("ammLinkId").SetValue("0");

					AMMGatedForm ammGatedForm = att.NodeForm as AMMGatedForm;
					if (ammGatedForm != null)
					{
						ammGatedForm.UpdateLinkIdDropDown();
						ammGatedForm.CreateMultiItems(new List<AMMGated> { att });
						ammGatedForm.SelectDesignatedDropDown(att.GetProperty("outputDesignated").GetValue().ToString());
						ammGatedForm.UpdateLinkIdDropDown();
					}
					
					att.UpdateOutputDesignated();
				}
			}

			// Remote properties whose source is no longer in the CRR's property list are dropped.
			// Matrix cross-point and level properties are rebuilt as SNAPSHOT links to the node's
			// current property with the same name, keeping the value they held.
			foreach (var paramSet in IDEForm.Instance.ProjectParamSets)
			{
				foreach (CRR crrNode in paramSet.GetRemoteOwners().OfType<CRR>().ToList())
				{
					foreach (var remoteProp in paramSet.GetRemoteProperties(crrNode))
					{
						if (!crrNode.Properties.Contains(remoteProp))
						{
							paramSet.RemoveRemoteProperty(remoteProp);
						}
						else if (remoteProp.Name.StartsWith(PROP_CRR_MATRIX_CROSS_POINT) || remoteProp.Name.StartsWith(PROP_CRR_MATRIX_LEVEL))
						{
							var nodeProp = crrNode.GetProperty(remoteProp.Name) as NodeProperty;
							var newRemoteProp = RemoteProperty.CreateInstance(paramSet, nodeProp, LinkType.SNAPSHOT);
							newRemoteProp.SetValue(remoteProp.GetValue());
							paramSet.RemoveRemoteProperty(remoteProp);
							paramSet.AddRemoteProperty(newRemoteProp);
						}
					}
				}
			}

			// Update Room Combine
			CRR crrnode = rcGroup.GetGroupBaseObject() as CRR;
			// The group base's combine string is renumbered last, with the same map.
			if (crrnode != null)
				RenumberRoomCombine(crrnode, renumberPeers);
		}
		#endregion

		/// <summary>
		/// Both lookup tables are rebuilt from every CRR in the group that has a room path.
		/// Deserialization creates new Path objects, so the keys are never the paths on a live
		/// canvas; this is why lookups compare bounds instead of references.
		/// </summary>
		public void RoomNumberToDictionaryForRounded()
		{
			roomNumberPathDicForRounded.Clear();
			roomNumberCtrlDicForRounded.Clear();
			foreach (CRR eachCRR in GetCrrsInSameRcGroup(this, true))
			{
				int roomNumber = (int)eachCRR.GetProperty(PROP_ROOM_NUMBER).GetValue();
				CreatorProperty roomPathProp = eachCRR.GetProperty(PROP_ROOM_PATH);

				if (!roomPathProp.GetValue().ToString().Equals(string.Empty))
				{
					Path path = (Path)eachCRR.DeserializeRoomState(roomPathProp.GetValue().ToString());
					roomNumberPathDicForRounded[path] = roomNumber;

					CreatorProperty roomNumberCtrlProp = eachCRR.GetProperty(PROP_ROOM_NUMBER_CTRL);
					ContentControl ctrl = (ContentControl)eachCRR.DeserializeRoomState(roomNumberCtrlProp.GetValue().ToString());
					roomNumberCtrlDicForRounded[roomNumber] = ctrl;
				}
			}
		}

		public int GetRoomNumberForRoundedDic(Path targetRoom)
		{
			foreach (Path eachPath in roomNumberPathDicForRounded.Keys)
			{
				// A canvas path matches a stored room when their geometry bounds are equal; 0
				// means no room matched.
				if (targetRoom.Data.Bounds == eachPath.Data.Bounds)
				{
					return roomNumberPathDicForRounded[eachPath];
				}
			}

			return 0;
		}

		/// <summary>
		/// Each wall path that touches two room paths yields a pair of room numbers in low-high
		/// order. The dictionary key removes duplicate pairs, so two walls between rooms 2 and 1
		/// give one "{1|2}".
		/// </summary>
		public string MakeCombineValueForRounded(Canvas targetCanvas)
		{
			Dictionary<string, bool> adjacentRoomSet = new Dictionary<string, bool>();
			string propForCombine;


			foreach (object eachObject in targetCanvas.Children)
			{
				if (eachObject is Path)
				{
					Path eachPath = (Path)eachObject;
					if (IsWallForRounded(eachPath) == true)
					{
						List<Path> adjacentRoomPath = GetAdjacentRoomsForRounded(targetCanvas, eachPath);
						if (adjacentRoomPath.Count >= 2)
						{
							int firstRoomNumber = GetRoomNumberForRoundedDic(adjacentRoomPath[0]);
							int secondRoomNumber = GetRoomNumberForRoundedDic(adjacentRoomPath[1]);

							// A pair is skipped if either room was not found in the lookup table,
							// which returns 0 for that room.
							if (firstRoomNumber > 0 && secondRoomNumber > 0)
							{
								string adjacentRoomPair = firstRoomNumber + "," + secondRoomNumber;
								if (firstRoomNumber > secondRoomNumber)
								{
									adjacentRoomPair = secondRoomNumber + "," + firstRoomNumber;
								}

								// mono is always false here, so every pair is written with '|'.
								bool mono = false;

								if (adjacentRoomSet.ContainsKey(adjacentRoomPair))
								{
									adjacentRoomSet[adjacentRoomPair] |= mono;
								}
								else
								{
									adjacentRoomSet.Add(adjacentRoomPair, mono);
								}
							}
						}
					}
				}
			}

			propForCombine = "";
			foreach (KeyValuePair<String, bool> item in adjacentRoomSet)
			{
				propForCombine += "{" + item.Key.Replace(',', item.Value ? '+' : '|') + "}";
			}
			return propForCombine;
		}

		/// <summary>
		/// The wall's own geometry is widened before each test and restored after it, so it is
		/// changed in place while the test runs. Only an Intersects result counts; full containment
		/// either way does not. The search stops after two rooms, and room data that is not a
		/// RectangleGeometry is cast to CombinedGeometry.
		/// </summary>
		private List<Path> GetAdjacentRoomsForRounded(Canvas targetCanvas, Path targetWall)
		{
			List<Path> adjacentRooms = new List<Path>();

			foreach (object eachObject in targetCanvas.Children)
			{
				if (eachObject is Path)
				{
					Path eachPath = (Path)eachObject;

					if (!targetWall.Equals(eachPath) && IsWallForRounded(eachPath) == false)
					{
						if (eachPath.Data is RectangleGeometry)
						{
							ResizeWallThicknessForRounded(targetWall, wallResizingType.Expanded);
							RectangleGeometry Room = (RectangleGeometry)(eachPath.Data);
							IntersectionDetail detail = ((RectangleGeometry)(targetWall.Data)).FillContainsWithDetail(Room);
							ResizeWallThicknessForRounded(targetWall, wallResizingType.Collapse);
							if (detail == IntersectionDetail.Intersects)
							{
								adjacentRooms.Add(eachPath);
							}
						}
						else
						{
							ResizeWallThicknessForRounded(targetWall, wallResizingType.Expanded);
							CombinedGeometry combinedRoom = (CombinedGeometry)(eachPath.Data);
							IntersectionDetail detail = ((RectangleGeometry)(targetWall.Data)).FillContainsWithDetail(combinedRoom);
							ResizeWallThicknessForRounded(targetWall, wallResizingType.Collapse);
							if (detail == IntersectionDetail.Intersects)
							{
								adjacentRooms.Add(eachPath);
							}

						}

						if (adjacentRooms.Count == 2) break;
					}
				}
			}

			return adjacentRooms;
		}

		/// <summary>
		/// Width below Height is read as a vertical wall. Expanded grows the thin side by 5 on each
		/// edge and squares the corners; Collapse reverses the size change and sets the radii to 5.
		/// For example, Rect (100,0,10,200) becomes (95,0,20,200).
		/// </summary>
		private void ResizeWallThicknessForRounded(Path wallPath, wallResizingType type)
		{
			RectangleGeometry wall = (RectangleGeometry)(wallPath.Data);
			if (type == wallResizingType.Expanded)
			{
				if (wall.Bounds.Width < wall.Bounds.Height)
				{
					wall.Rect = new Rect(wall.Rect.X - 5, wall.Rect.Y, wall.Rect.Width + 10, wall.Rect.Height);
				}
				else
				{
					wall.Rect = new Rect(wall.Rect.X, wall.Rect.Y - 5, wall.Rect.Width, wall.Rect.Height + 10);
				}

				wall.RadiusX = 0;
				wall.RadiusY = 0;
			}
			else
			{
				if (wall.Bounds.Width < wall.Bounds.Height)
				{
					wall.Rect = new Rect(wall.Rect.X + 5, wall.Rect.Y, wall.Rect.Width - 10, wall.Rect.Height);
				}
				else
				{
					wall.Rect = new Rect(wall.Rect.X, wall.Rect.Y + 5, wall.Rect.Width, wall.Rect.Height - 10);
				}

				wall.RadiusX = 5;
				wall.RadiusY = 5;
			}
		}

		/// <summary>
		/// targetCanvas에 들어 있는 path의 Wall을 구별합니다.
		/// </summary>
		/// <param name="path">Wall일 수도 있는 path</param>
		/// <returns></returns>
		public bool IsWallForRounded(Path path)
		{
			return IsWallForRounded(path.Data);
		}

		/// <summary>
		/// targetCanvas에 들어 있는 path의 Wall을 구별합니다.
		/// </summary>
		/// <param name="geo">Wall일 수도 있는 geometry</param>
		/// <returns></returns>
		public bool IsWallForRounded(Geometry geo)
		{
			// Anything under 25 units in either dimension counts as a wall; a 10x200 path is a
			// wall, while a 200x150 path is a room.
			if (geo.Bounds.Width < 25 || geo.Bounds.Height < 25)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Input labels 1..ActualCountOfMic copy the left port labels, and one extra slot,
		/// ActualCountOfMic+1, is labelled "Non MicMix".
		/// </summary>
		private void SetMatrixLabels()
		{
			for (int i = 0; i < ActualCountOfMic + 1; i++)
			{
				CreatorProperty inProp = GetProperty(PropInLabel + (i + 1));

				if (i < ActualCountOfMic)
				{
					inProp.SetValue(GetProperty(PROP_LEFT_PORT_LABEL + (i + 1)).GetValue().ToString());
				}
				else
				{
					inProp.SetValue("Non MicMix");
				}
			}

			// Set Out Labels
			int index = this.FindFirstIndexByTypeFromRightPorts(CrrPortType.Spkr);

			// Output label i copies right port label i+index. For example, if index is 3, output 1
			// takes rightPortLabel4.
			for (int i = 1; i <= CountOfVoicelift; i++)
			{
				GetProperty(PropOutLabel + i).SetValue(GetProperty(PROP_RIGHT_PORT_LABEL + (i + index)).GetValue().ToString());
			}
		}

		/// <summary>
		/// Each comma-separated entry equal to "S" sets stereo. A list shorter than the count
		/// throws IndexOutOfRangeException.
		/// </summary>
		public void SetPropertiesForWizard()
		{
			String[] telSrcList = GetProperty(PROP_TEL_SRC_LIST).GetValue().ToString().Split(',');
			for (int i = 0; i < CountOfTelecon; i++)
			{
				GetProperty(PROP_TEL_SRC + (i + 1)).SetValue(IsStereo(telSrcList[i]));
			}

			String[] auxSrcList = GetProperty(PROP_AUX_SRC_LIST).GetValue().ToString().Split(',');
			for (int i = 0; i < CountOfAux; i++)
			{
				GetProperty(PROP_AUX_SRC + (i + 1)).SetValue(IsStereo(auxSrcList[i]));
			}
		}

		public void UpdatePortLabelProperty()
		{
			// Existing label properties are counted by trying names 1, 2, … until the first one is
			// missing, so a gap makes every higher-numbered property count as absent.
			int iLimitSearch = 1;
			while (GetProperty(CRR.PROP_LEFT_PORT_LABEL + iLimitSearch) != null) iLimitSearch++;

			int originalLeftPortCount = iLimitSearch - 1;

			int currentLeftPortCount = this.LeftPorts.Count;

			if (currentLeftPortCount > originalLeftPortCount)
			{
				String propName1 = "leftPortLabel1";
				CreatorProperty cProp1 = GetProperty(propName1);
				for (int i = 1; i <= currentLeftPortCount; i++)
				{
					String propName2 = CRR.PROP_LEFT_PORT_LABEL + i;

					if (GetProperty(propName2) == null)
					{
						// New properties are cloned from leftPortLabel1's info, so that property
						// must exist when ports are added.
						CreatorPropertyInfo newPropInfo = cProp1.Info.Clone(propName1, propName2);
						newPropInfo.DisplayName = "Port Label L" + i;

						CreatorProperty newProp = NodeProperty.CreateInstance(this, newPropInfo);
						if (newProp != null)
						{
							this.AddClonedProperty(newProp);
							this.RebindPropertyEvents((NodeProperty)newProp);
						}
					}
				}
			}
			else if (currentLeftPortCount < originalLeftPortCount)
			{
				// Extra properties are removed from the highest number down to the current port
				// count.
				for (int j = originalLeftPortCount; j > currentLeftPortCount; j--)
				{
					this.Properties.Remove(GetProperty(PROP_LEFT_PORT_LABEL + j));
				}
			}

			iLimitSearch = 1;
			while (GetProperty(CRR.PROP_RIGHT_PORT_LABEL + iLimitSearch) != null) iLimitSearch++;

			int originalRightPortCount = iLimitSearch - 1;
			int currentRightPortCount = this.RightPorts.Count;

			if (currentRightPortCount > originalRightPortCount)
			{
				String propName1 = "rightPortLabel1";
				CreatorProperty cProp1 = GetProperty(propName1);
				for (int i = 1; i <= currentRightPortCount; i++)
				{
					String propName2 = CRR.PROP_RIGHT_PORT_LABEL + i;

					if (GetProperty(propName2) == null)
					{
						CreatorPropertyInfo newPropInfo = cProp1.Info.Clone(propName1, propName2);
						newPropInfo.DisplayName = "Port Label R" + i;

						CreatorProperty newProp = NodeProperty.CreateInstance(this, newPropInfo);
						if (newProp != null)
						{
							this.AddClonedProperty(newProp);
							this.RebindPropertyEvents((NodeProperty)newProp);
						}
					}
				}
			}
			else if (currentRightPortCount < originalRightPortCount)
			{
				for (int j = originalRightPortCount; j > currentRightPortCount; j--)
				{
					this.Properties.Remove(GetProperty(PROP_RIGHT_PORT_LABEL + j));
				}
			}

			for (int i = 0; i < this.LeftPorts.Count; i++)
			{
				CreatorProperty property = GetProperty(PROP_LEFT_PORT_LABEL + (i + 1));
				property.SetValue(this.LeftPorts[i].Label.Text);
				property.Browsable = true;
				property.BrowsableTree = true;
				// A label is read-only if its text is a fixed read-only label, if it matches the
				// AEC Ref pattern, or if its port is at or after the first RCMicsIn port. For
				// example, if that port is at index 4, ports 4 and above are read-only.
				property.ReadOnly = IsReadOnlyLabel(this.LeftPorts[i].Label.Text) || !(i < this.FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCMicsIn));
			}

			for (int i = 0; i < this.RightPorts.Count; i++)
			{
				CreatorProperty property = GetProperty(PROP_RIGHT_PORT_LABEL + (i + 1));
				property.SetValue(this.RightPorts[i].Label.Text);
				property.Browsable = true;
				property.BrowsableTree = true;
				property.ReadOnly = IsReadOnlyLabel(this.RightPorts[i].Label.Text) || !(i < this.FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut));
			}

			IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
		}

		/// <summary>
		/// A label is read-only when it is in the ReadOnlyLabel list or is exactly "AEC Ref "
		/// followed by digits.
		/// </summary>
		private Boolean IsReadOnlyLabel(String labelText)
		{
			if (this.ReadOnlyLabel.Contains(labelText))
			{
				return true;
			}

			//"AEC Ref 1 ", "AEC Ref 2 ", ... "AEC Ref 8"
			if (Regex.IsMatch(labelText, @"^AEC Ref [0-9]+$"))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Only exactly "S" counts as stereo; "s" or " S" is treated as mono.
		/// </summary>
		public Boolean IsStereo(String value)
		{
			// MONO : 0, Stereo : 1
			return value.Equals("S");
		}
	}
}
