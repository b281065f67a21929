/*
 * Ties the level, mute or selector properties of several linked blocks into one group, and keeps
 * the group's type, limits and windows in step as members come and go. Links arrive through
 * AddRemoteObject, which may set the grouping type or ask for one, and the
 * RemotePropertyAdded/Removed handlers register each member property with a GroupMemberController
 * and reset the group when the last link goes. Changes to the group's own level, mute or selector
 * flow out through OnPropertyValueChanged to the linked members: level as a difference, mute and
 * selector as the same value. Snap-link objects, held in their own list, keep the grouping type
 * even with no remote links. The rest answers whether a DSP's programming includes the group,
 * storing the answer for the last device checked, and writes the group as one netlist line.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Norvivex.Creator.Config;
using Norvivex.Creator.Converters;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.PanelObjects.Groups
{
	public partial class Group : PanelObject
	{
		#region Static Members

		/// <summary>
		/// Keys into the base indexer; PROP_LEVEL is also the Tag InitializeTrackBars looks for and
		/// the same text as the literal compared in OnRemotePropertyAdded.
		/// </summary>
		public static readonly string PROP_GROUPING_TYPE = "groupType";
		public static readonly string PROP_LEVEL = "level";
		public static readonly string PROP_MUTE = "mute";
		public static readonly string PROP_SELECTOR = "selector";

		public static readonly string NETLIST_NODE_NAME = "GROUP";

		#endregion

		#region Public Enums

		/// <summary>
		/// The integer values matter: SerializeNetList writes the type as its value minus one, so
		/// Both gives 0, Fader 1 and Mute 2; None and Selector never reach that output.
		/// </summary>
		[TypeConverter(typeof(GroupTypeConverter))]
		public enum GroupType
		{
			None = 0,
			Both = 1,
			Fader = 2,
			Mute = 3,
			Selector = 4,
			Controlcast = 5,
			Message = 6
		}

		#endregion

		#region Event Handling

		/// <summary>
		/// Raised by RemoveSnapLinkObject when the last snap-link object leaves; Dispose drops
		/// every subscriber.
		/// </summary>
		public event EventHandler DisconnectedSnapLink;

		#endregion

		private GroupMasterFader _masterFader;
		private GroupSelectDialog _selectDialog;
		/// <summary>
		/// Holds each linked member property with its offset (DiffMap), applies level increments to
		/// members and backs GetDiffValue.
		/// </summary>
		private GroupMemberController _groupMemberController;

		#region Constructors

		public Group(PanelObjectInfo info, int index)
			: base(info, index)
		{
			AllowMultiControlLink = true;

			_groupMemberController = new GroupMemberController(this);

			// These handlers keep member registration, limits and the grouping type in step with
			// links made or dropped through the base class.
			RemotePropertyAdded += OnRemotePropertyAdded;
			RemotePropertyRemoved += OnRemotePropertyRemoved;
		}

		#endregion

		#region Private Member Variables

		/// <summary>
		/// Snap-link objects now using this group; while it is non-empty the grouping type survives
		/// losing every remote link.
		/// </summary>
		private ArrayList _snapLinkObjList = new ArrayList();

		#endregion

		#region Dispose

		public override void Dispose()
		{
			// A second call does nothing, so the windows are closed and the list cleared once.
			if (IsDisposed)
				return;

			CloseMasterFader();
			CloseSelectDialog();
			_snapLinkObjList.Clear();
			DisconnectedSnapLink = null;

			base.Dispose();
		}

		#endregion

		#region Public Methods

		public void AddSnapLinkObject(CreatorObject obj)
		{
			// Duplicates are ignored, so each object counts once toward IsConnectedSnapLink.
			if (_snapLinkObjList.Contains(obj))
				return;

			_snapLinkObjList.Add(obj);
		}

		public void RemoveSnapLinkObject(CreatorObject obj)
		{
			if (!_snapLinkObjList.Contains(obj))
				return;

			_snapLinkObjList.Remove(obj);

			// Only the removal that empties the list raises the event and may reset the type;
			// removing an unknown object does nothing.
			if (_snapLinkObjList.Count == 0)
			{
				if (DisconnectedSnapLink != null)
					DisconnectedSnapLink(this, EventArgs.Empty);

				// 移除Snap所使用的Group後，如果Group沒有綁定其他遠端參數，Group Type必須回復為None
				if (!HasRemote())
					GroupingType = GroupType.None;
			}
		}

		public bool IsConnectedSnapLink
		{
			get
			{
				return _snapLinkObjList.Count > 0;
			}
		}

		#endregion

		#region Protected Methods

		protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
		{
			base.OnPropertyValueChanged(sender, args);

			// The base handler always runs first; fan-out to members is skipped for an untyped
			// group or an event without a property.
			if (GroupingType == GroupType.None || args == null || args.Property == null)
				return;

			if (args.Property.Name == PROP_LEVEL)
			{
				if (GroupingType == GroupType.Both || GroupingType == GroupType.Fader)
				{
					// Members are incremented by the change rather than set to the new value,
					// which keeps their offsets: old 1.0 and new 3.0 pass a diff of 2.0 to
					// Increment.
					double diff = (double)args.NewValue - (double)args.OldValue;
					RemoteProperty[] remoteProperties = GetRemoteProperties();
					foreach (RemoteProperty remoteProp in remoteProperties)
					{
						if (remoteProp.Name == Global.PROP_COMMON_LEVEL)
						{
							double min = (double)args.Property.LimitProperty.Min;
							// The mute flag handed on is true once the group level is at or below
							// its lower limit.
							bool isMute = ((double)args.NewValue <= min) ? true : false;
							_groupMemberController.Increment(remoteProp.SrcProperty, diff, false, args.RefreshPropertyPanel, args.RefreshPortShape, isMute);
						}
					}
				}

				// Sent on every level change, even for a Mute group that does not pass levels to
				// its members.
				if (args.SendParameter)
					IDEForm.Instance.SendGroupParameter(args.Property);
			}
			else if (args.Property.Name == PROP_MUTE)
			{
				if (GroupingType == GroupType.Both || GroupingType == GroupType.Mute)
				{
					RemoteProperty[] remoteProperties = GetRemoteProperties();
					foreach (RemoteProperty remoteProp in remoteProperties)
					{
						// Matches the common mute name alone or followed by digits only, so every
						// numbered mute property of a member follows the group value with the same
						// send and refresh flags.
						if (Regex.IsMatch(remoteProp.Name, @"^" + Global.PROP_COMMON_MUTE + @"[0-9]*$"))
							remoteProp.SrcProperty.SetValue(null, args.Property.GetValue(), args.SendParameter, args.RefreshPropertyPanel, args.RefreshPortShape);
					}
				}

				if (args.SendParameter)
					IDEForm.Instance.SendGroupParameter(args.Property);
			}
			else if (args.Property.Name == PROP_SELECTOR)
			{
				if (GroupingType == GroupType.Selector)
				{
					// Only Selector groups pass the index on; other types just send the parameter.
					int newValue = (int)args.Property.GetValue();

					RemoteProperty[] remoteProperties = GetRemoteProperties();
					foreach (RemoteProperty remoteProp in remoteProperties)
					{
						if (Regex.IsMatch(remoteProp.Name, @"^" + Global.PROP_COMMON_SELECTOR + @"[0-9]*$"))
							remoteProp.SrcProperty.SetValue(null, newValue, args.SendParameter, args.RefreshPropertyPanel, args.RefreshPortShape);
					}
				}

				if (args.SendParameter)
					IDEForm.Instance.SendGroupParameter(args.Property);
			}
		}

		#endregion

		#region Actions

		/// <summary>
		/// Renaming, deleting and the select dialog are blocked while the IDE is online.
		/// </summary>
		public bool CanRename()
		{
			bool ret = !IDEForm.Instance.IsOnline;
			return ret;
		}

		/// <summary>
		/// The fader needs at least one link; ShowMasterFader also refuses None and Selector types.
		/// </summary>
		public bool CanShowMasterFader()
		{
			bool ret = HasRemote();
			return ret;
		}

		/// <summary>
		/// Same as HasRemote() &amp;&amp; !online: an unlinked group can never be cleared, a linked
		/// one only offline.
		/// </summary>
		public bool CanClear()
		{
			bool ret1 = HasRemote();
			bool ret2 = !IDEForm.Instance.IsOnline;
			if (ret1)
				return ret2;
			return ret1;
		}

		public bool CanDelete()
		{
			bool ret = !IDEForm.Instance.IsOnline;
			return ret;
		}

		public bool CanShowSelectDialog()
		{
			bool ret = !IDEForm.Instance.IsOnline;
			return ret;
		}

		public void DoRename()
		{
			if (!CanRename())
				return;

			LabelSettingDialog dialog = new LabelSettingDialog(this);
			dialog.ShowDialog(IDEForm.Instance);
			if (dialog != null || !dialog.IsDisposed)
				dialog.Dispose();
			dialog = null;
		}

		public void DoClear(bool isQuery)
		{
			if (!CanClear())
				return;

			// Confirmation is asked only when isQuery is set; links are dropped before the group
			// collection clears this group.
			if (isQuery && HasRemote())
			{
				string bufferMsg1 = "Would you like to clear the " + TitleString + " " + Index + ": " + LabelString + "?";
				DialogResult result = MessageBox.Show(bufferMsg1, "Clear " + TitleString, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
				if (result != DialogResult.OK)
					return;
			}

			ClearRemoteObject();
			IDEForm.Instance.GROUPS.Clear(this);
		}

		public void DoDelete(bool isQuery)
		{
			if (!CanDelete())
				return;

			if (isQuery)
			{
				string bufferMsg1 = "Would you like to delete the " + TitleString + " " + Index + ": " + LabelString + "?";
				DialogResult result = MessageBox.Show(bufferMsg1, "Delete " + TitleString, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
				if (result != DialogResult.OK)
					return;
			}

			// Removal from the group collection is the whole delete.
			IDEForm.Instance.GROUPS.Remove(this);
		}

		public void ShowMasterFader()
		{
			if (!CanShowMasterFader())
				return;

			// Untyped and selector groups have no level or mute to drive, so no fader opens.
			if (GroupingType == GroupType.None || GroupingType == GroupType.Selector)
				return;

			// At most one fader per group: an open one is brought forward instead of building
			// another.
			if (_masterFader != null && !_masterFader.IsDisposed)
			{
				_masterFader.Activate();
				return;
			}

			_masterFader = new GroupMasterFader(this);
			// MasterFaderClosed clears the field so the next call builds a fresh window.
			_masterFader.Closed += MasterFaderClosed;
			_masterFader.Owner = IDEForm.Instance;
			_masterFader.Show();
		}

		public void CloseMasterFader()
		{
			if (_masterFader != null && !_masterFader.IsDisposed)
				_masterFader.Close();
		}

		private void MasterFaderClosed(object sender, EventArgs args)
		{
			// The sender check stops a Closed event from an older window clearing a newer one.
			if (sender == _masterFader)
				_masterFader = null;
		}

		public void ShowSelectDialog()
		{
			if (!CanShowSelectDialog())
				return;

			// No Closed handler is attached here; the IsDisposed check lets a closed dialog be
			// rebuilt.
			if (_selectDialog != null && !_selectDialog.IsDisposed)
			{
				_selectDialog.Activate();
				return;
			}

			_selectDialog = new GroupSelectDialog(this);
			_selectDialog.Owner = IDEForm.Instance;
			_selectDialog.Show();
		}

		public void CloseSelectDialog()
		{
			if (_selectDialog != null && !_selectDialog.IsDisposed)
				_selectDialog.Close();
		}

		private void ShowPropertySettingDialog()
		{
			// Modal; AddRemoteObject opens it for an untyped group before the link is made.
			GroupPropertySettingDialog dialog = new GroupPropertySettingDialog(this);
			dialog.ShowDialog(IDEForm.Instance);
			if (dialog != null || !dialog.IsDisposed)
				dialog.Dispose();
			dialog = null;
		}

		#endregion

		#region Property Functions

		/// <summary>
		/// Typed views over the base indexer; the casts need the stored values to have exactly
		/// these types.
		/// </summary>
		public double Level
		{
			get
			{
				return (double)base[PROP_LEVEL];
			}
			set
			{
				base[PROP_LEVEL] = value;
			}
		}

		public bool Mute
		{
			get
			{
				return (bool)base[PROP_MUTE];
			}
			set
			{
				base[PROP_MUTE] = value;
			}
		}

		public int Selector
		{
			get
			{
				return (int)base[PROP_SELECTOR];
			}
			set
			{
				base[PROP_SELECTOR] = value;
			}
		}

		public GroupType GroupingType
		{
			get
			{
				return (GroupType)base[PROP_GROUPING_TYPE];
			}
			set
			{
				base[PROP_GROUPING_TYPE] = value;
				// Dropping to None also closes any open master fader, which ShowMasterFader would
				// refuse for that type.
				if (GroupingType == GroupType.None)
					CloseMasterFader();
			}
		}

		#endregion

		#region Serialization Functions

		/// <summary>
		/// The first remote owner is the reference member that IsCompatible, CanLink and the level
		/// helpers compare against; null with no owners or when the first is not an AbstractNode.
		/// </summary>
		public AbstractNode GetGroupBaseObject()
		{
			CreatorObject[] refObjs = GetRemoteOwners();
			if (refObjs.Length > 0)
				return refObjs[0] as AbstractNode;
			return null;
		}

		public string SerializeProgrammingForOwnerDSP(NetworkNode dsp, string prefix)
		{
			if (dsp == null)
				return "";

			// when recursion accurs, return last check result
			if (dsp.NodeID == DeviceUnderTest)
			{
				// DeviceUnderTest, DUTResultSet and DUTResult are shared with
				// ProgrammingIncludesDSP, so a repeat query for the same device answers from the
				// stored result without walking the owners again.
				if (DUTResultSet)
				{
					if (DUTResult)
						return (prefix + "Revisit Group " + Index + " with value " + DUTResult);
					return "";
				}
				else
					return (prefix + "Revisit Group " + Index + " but no value set yet");
			}
			else
				DeviceUnderTest = dsp.NodeID;

			// The device was recorded above before any walking, so a nested call for the same
			// device lands in the stored-result branch.
			StringWriter outStr = null;
			try
			{
				outStr = new StringWriter(new StringBuilder());
				CreatorObject[] objRefOwners = GetRemoteOwners();
				foreach (CreatorObject objRefOwner in objRefOwners)
				{
					// An owner counts when it is the DSP itself or a block whose OwnerDSP is that
					// DSP.
					if (objRefOwner == dsp)
					{
						outStr.WriteLine(prefix + "Group \"" + LabelString + "\" property is owned by block \"" + objRefOwner.LabelString + "\" within dsp \"" + dsp.LabelString + "\"");
					}
					else if (objRefOwner is AbstractNode)
					{
						if ((objRefOwner as AbstractNode).OwnerDSP != null && (objRefOwner as AbstractNode).OwnerDSP == dsp)
							outStr.WriteLine(prefix + "Group \"" + LabelString + "\" property is owned by " + dsp.LabelString);
					}
				}

				string ret = outStr.ToString();

				// Every line written above contains dsp.LabelString, so any text counts as
				// inclusion; only an empty result goes on to the GPI check.
				bool fIncludes = (ret.Length > 0 && (ret.Contains("True") || ret.Contains(dsp.LabelString)));
				if (!fIncludes)
				{
					// A GPI on the DSP whose programming uses this group also counts; the first
					// match is enough.
					GPI[] allGPIs = dsp.GetGPINodes();
					foreach (GPI gpi in allGPIs)
					{
						if ((gpi != null) && gpi.GroupIsInProgramming(this))
						{
							fIncludes = true;
							outStr.WriteLine(prefix + "Grp [ " + Index + "] GPI is owned by " + dsp.LabelString);
							break;
						}
					}
				}

				SetDUTResult(fIncludes);

				if (fIncludes)
					return ret;
				else
					return "";
			}
			catch (Exception xcp)
			{
				ApplicationLog.Error(xcp);

				return "";
			}
			finally
			{
				if (outStr != null)
					outStr.Close();
			}

		}

		/// <summary>
		/// Same owner test as SerializeProgrammingForOwnerDSP without the GPI step, sharing its
		/// stored device and result; a repeat call for that device is true only if a true result
		/// was stored.
		/// </summary>
		public override bool ProgrammingIncludesDSP(NetworkNode dsp)
		{

			if (dsp == null)
				return false;

			if (dsp.NodeID == DeviceUnderTest)
				return (DUTResultSet && DUTResult);
			else
				DeviceUnderTest = dsp.NodeID;

			CreatorObject[] objRefOwners = GetRemoteOwners();
			foreach (CreatorObject objRefOwner in objRefOwners)
			{
				if (objRefOwner == dsp)
				{
					SetDUTResult(true);
					return true;
				}
				else if (objRefOwner is AbstractNode)
				{
					if ((objRefOwner as AbstractNode).OwnerDSP != null && (objRefOwner as AbstractNode).OwnerDSP == dsp)
					{
						SetDUTResult(true);
						return true;
					}
				}
			}

			SetDUTResult(false);
			return false;
		}

		/// <summary>
		/// Runs the owner test without reading or changing DeviceUnderTest, so it leaves the stored
		/// answer alone.
		/// </summary>
		public bool BasicProgrammingIncludesDSP(NetworkNode dsp)
		{
			if (dsp == null)
				return false;

			CreatorObject[] objRefOwners = GetRemoteOwners();
			foreach (CreatorObject objRefOwner in objRefOwners)
			{
				if (objRefOwner == dsp)
				{
					return true;
				}
				else if (objRefOwner is AbstractNode)
				{
					if ((objRefOwner as AbstractNode).OwnerDSP != null && (objRefOwner as AbstractNode).OwnerDSP == dsp)
					{
						return true;
					}
				}
			}

			return false;
		}

		#endregion

		#region Linking Functions

		public bool IsCompatible(CreatorObject obj)
		{
			// Only blocks can join a group; null or anything else is refused.
			if (obj == null || !(obj is AbstractNode))
				return false;

			AbstractNode bufferNode = obj as AbstractNode;
			AbstractNode baseObj = GetGroupBaseObject();
			// With a reference member, a newcomer must match its runtime type, TypeNumber and
			// whether its DSP is a Gonzo.
			if (baseObj != null)
			{
				if (baseObj.GetType() != obj.GetType())
					return false;

				if (baseObj.TypeNumber != bufferNode.TypeNumber)
					return false;

				if (baseObj.OwnerDSP is Gonzo != bufferNode.OwnerDSP is Gonzo)
					return false;

				if (baseObj is DriverProtection && bufferNode is DriverProtection)	// check the compatibility between the Presets of DPs
				{
					DriverProtection baseDP = baseObj as DriverProtection;
					DriverProtection bufferDP = bufferNode as DriverProtection;
					// modeNames
					if (!baseDP.modesAreCompatible(baseDP, bufferDP))
					{
						return false;
					}
				}

				//51G IO Card Checking
				if (baseObj.OwnerDSP is Gonzo && baseObj is Output)
				{
					// The type check above makes bufferNode an Output too, so this cast cannot
					// yield null.
					if ((baseObj as Output).IoCardType != (bufferNode as Output).IoCardType)
						return false;
				}
			}
			else if (GroupingType == GroupType.Both || GroupingType == GroupType.Fader || GroupingType == GroupType.Mute)
			{
				// With no members yet the type limits the kind: level and mute types take IO nodes
				// or gains, Selector takes SSelector, and None or other types take any block.
				if (!(bufferNode is IONode) && !(bufferNode is Gain))
					return false;
			}
			else if (GroupingType == GroupType.Selector)
			{
				if (!(bufferNode is SSelector))
					return false;
			}

			return true;
		}

		public bool CanLink(CreatorObject srcObj, bool extendCheck)
		{
			if (!base.CanLink(srcObj))
				return false;

			// With extendCheck false only the base link rules apply.
			if (extendCheck)
				return IsCompatible(srcObj);

			return true;
		}

		void OnRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
		{
			if (args == null || args.RemoteProperty == null || args.RemoteProperty.SrcProperty == null)
				return;

			// Untyped and selector groups copy the reference member's value onto each later
			// member; an SSelector's numbered selector properties (name plus at least one digit)
			// keep their own values.
			if (GroupingType == GroupType.None || GroupingType == GroupType.Selector)
			{
				AbstractNode baseObj = GetGroupBaseObject();
				if (baseObj != null && baseObj != args.RemoteProperty.SrcProperty.OwnerNode)
				{
					string propName = args.RemoteProperty.SrcProperty.Name;
					AbstractNode bufferNode = args.RemoteProperty.SrcProperty.OwnerNode;
					if (!(bufferNode is SSelector) || !Regex.IsMatch(propName, @"^" + SSelector.PROP_NAME + @"[0-9]+$"))
					{
						CreatorProperty prop = baseObj.GetProperty(propName);
						args.RemoteProperty.SrcProperty.SetValue(prop.GetValue());
					}
				}
			}

			_groupMemberController.AddMember(args.RemoteProperty.SrcProperty);
			// Only the first registered member sets the group's level ceiling: a member whose
			// level Max is 12.0 caps the group level at 12.0.
			if (_groupMemberController.DiffMap.Count == 1)
			{
				if (args.RemoteProperty.SrcProperty.Name == "level")
				{
					CreatorProperty prop = GetProperty(PROP_LEVEL);
					prop.LimitProperty.SetMaxValue(args.RemoteProperty.SrcProperty.LimitProperty.Max);
				}
			}


			// If the group still has no remote link and no snap link, the type drops back to None.
			if (!HasRemote() && !IsConnectedSnapLink)
				GroupingType = GroupType.None;
		}

		void OnRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
		{
			if (args == null || args.RemoteProperty == null)
				return;

			if (args.RemoteProperty.SrcProperty == null)
				return;

			_groupMemberController.RemoveMember(args.RemoteProperty.SrcProperty);

			// 解除所有的Group連線後，需回復預設值。
			if (!HasRemote())
			{
				// With no links left, level goes back to 0.0 and mute to false with the send and
				// refresh flags all false, the positions OnPropertyValueChanged uses for
				// SendParameter, RefreshPropertyPanel and RefreshPortShape.
				GetProperty(PROP_LEVEL).SetValue(null, 0.0, false, false, false);
				GetProperty(PROP_MUTE).SetValue(null, false, false, false, false);

				// 解除所有的Group連線後，Group Type必須回復為None
				if (!IsConnectedSnapLink)
					GroupingType = GroupType.None;

				// 如果移除所有Group連線後，Group type = None，則需關閉"Master Fader"
				if (GroupingType == GroupType.None)
					CloseMasterFader();
			}
		}

		#endregion

		#region Linking Overrides

		public override string[] GetLinkablePropNames(CreatorObject srcObject, LinkType linkType)
		{
			ArrayList list = new ArrayList(base.GetLinkablePropNames(srcObject, linkType));

			// Fader groups hide mute properties and Mute groups hide the common level; looping
			// over a ToArray copy lets items leave list inside the loop.
			if (GroupingType == GroupType.Fader)
			{
				foreach (string propName in list.ToArray())
				{
					if (Regex.IsMatch(propName, @"^" + Global.PROP_COMMON_MUTE + @"[0-9]*$"))
						list.Remove(propName);
				}
			}
			if (GroupingType == GroupType.Mute)
			{
				foreach (string propName in list.ToArray())
				{
					if (propName == Global.PROP_COMMON_LEVEL)
						list.Remove(propName);
				}
			}

			return list.ToArray(typeof(string)) as string[];
		}

		public override bool CanLink(CreatorObject srcObj)
		{
			// The single-object form always runs the extended compatibility check.
			return CanLink(srcObj, true);
		}

		public override bool CanLink(CreatorObject[] srcObjects)
		{
			if (!base.CanLink(srcObjects))
				return false;

			// In an empty group the first selected object becomes the reference every selection
			// must match.
			AbstractNode baseObj = GetGroupBaseObject();
			if (baseObj == null)
				baseObj = srcObjects[0] as AbstractNode;

			if (baseObj == null)
				return false;


			// srcNode class should be identical
			AbstractNode srcNode;
			foreach (CreatorObject srcObj in srcObjects)
			{
				srcNode = srcObj as AbstractNode;

				if (srcNode == null)
					return false;

				if (baseObj.GetType() != srcNode.GetType())
					return false;

				if (baseObj.TypeNumber != srcNode.TypeNumber)
					return false;
			}


			// DriverProtection modesAreCompatible value should be all compatible
			if (baseObj is DriverProtection)
			{
				DriverProtection baseDP = baseObj as DriverProtection;
				DriverProtection bufferDP;
				foreach (CreatorObject obj in srcObjects)
				{
					bufferDP = obj as DriverProtection;
					// The type check above makes every object a DriverProtection, so each one
					// other than the reference must have modes compatible with it.
					if (bufferDP != baseObj && !bufferDP.modesAreCompatible(bufferDP, baseDP))
						return false;
				}
			}

			return true;
		}

		public override void AddRemoteObject(object srcObj)
		{
			// The type is settled before base.AddRemoteObject links the object: ESP inputs,
			// outputs and gains make an untyped group ask through the dialog, while Gonzo inputs
			// make it a Mute group without asking.
			if (GroupingType == GroupType.None &&
				((srcObj is Input && (srcObj as Input).OwnerDSP is ESP) ||
				srcObj is Output || srcObj is Gain))
			{
				ShowPropertySettingDialog();
			}
			else if (GroupingType == GroupType.None && srcObj is Input && (srcObj as Input).OwnerDSP is Gonzo)
			{
				GroupingType = GroupType.Mute;
			}
			else if (srcObj is SSelector)
			{
				// Any SSelector forces Selector type; only the first one sets the maximum, so a
				// 4-channel selector allows values up to 4.
				GroupingType = GroupType.Selector;
				if (!HasRemote())
				{
					SSelector tmpSrcObj = srcObj as SSelector;
					GetProperty(PROP_SELECTOR).LimitProperty.SetMaxValue(tmpSrcObj.ChannelCount);
				}
			}

			base.AddRemoteObject(srcObj);
		}

		public override void RemoveRemoteObject(object srcObj)
		{
			base.RemoveRemoteObject(srcObj);

			// Once the last SSelector link is gone, the selector maximum returns to 1.
			if (srcObj is SSelector && !HasRemote())
				GetProperty(PROP_SELECTOR).LimitProperty.SetMaxValue(1);
		}

		#endregion

		#region Members

		/// <summary>Whether the group's blocks are on a Gonzo DSP (their level tops out at 0 dB).</summary>
		public bool IsGonzoGroup()
		{
			AbstractNode baseObj = GetGroupBaseObject();
			return baseObj != null && baseObj.OwnerDSP is Gonzo;
		}

		/// <summary>The highest level of the group's blocks (12 dB when the group has none).</summary>
		public double GetDeviceMaxLevel()
		{
			AbstractNode baseObj = GetGroupBaseObject();
			CreatorProperty prop = baseObj != null ? baseObj.GetProperty(PROP_LEVEL) : null;
			// Also falls back to 12.0 when the reference has no level property or its Max is not a
			// double.
			if (prop != null && prop.LimitProperty != null && prop.LimitProperty.Max is double)
				return (double)prop.LimitProperty.Max;
			return 12.0;
		}

		/// <summary>
		/// Gives the level track bars (Tag "level") of a form the scale of the group master
		/// fader: hundredths of a dB from -60 to +12 dB, 0.5 dB steps.
		/// </summary>
		public static void InitializeTrackBars(Control control)
		{
			if (control == null)
				return;
			TrackBar trackBar = control as TrackBar;
			if (trackBar != null && PROP_LEVEL.Equals(trackBar.Tag))
			{
				trackBar.Minimum = -6000;
				trackBar.Maximum = 1200;
				trackBar.SmallChange = 50;
				trackBar.LargeChange = 250;
				trackBar.TickFrequency = 600;
			}
			// Recurses through every child, so track bars nested in panels are set too.
			foreach (Control child in control.Controls)
				InitializeTrackBars(child);
		}

		/// <summary>Writes the member's offset from the master level into its Assign element.</summary>
		public void SerializeOffsetData(System.Xml.XmlWriter writer, AbstractNode node, RemoteProperty remoteProperty)
		{
			if (writer == null || remoteProperty == null)
				return;
			object diff = GetDiffValue(remoteProperty.SrcProperty);
			// Members with no recorded offset, or a non-double one, get no attribute; invariant
			// culture keeps '.' as the separator.
			if (diff is double)
				writer.WriteAttributeString("offset", ((double)diff).ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		#endregion

		#region Tree

		public override CreatorTreeNode CreateTreeNode()
		{
			return new GroupTreeNode(this);
		}

		public CreatorTreeNode CreateGroupPropertyTreeNode()
		{
			return new GroupPropertyTreeNode("Property", this);
		}

		#endregion

		#region Serialization

		public object GetDiffValue(Norvivex.Creator.Properties.CreatorProperty prop)
		{
			// Null when prop is not a member the controller tracks.
			if (_groupMemberController.DiffMap.ContainsKey(prop))
				return _groupMemberController.DiffMap[prop];

			return null;
		}

		#endregion

		#region NetList

		public override string GetNetListNodeName()
		{
			return NETLIST_NODE_NAME;
		}

		public override string SerializeNetList(NetworkNode ownerDSP)
		{
			// Nothing is written for an unlinked group or without an owner DSP.
			if (!HasRemote() || ownerDSP == null)
				return "";

			StringWriter outStr = null;
			try
			{
				outStr = new StringWriter(new StringBuilder());

				Hashtable hash = new Hashtable();
				AbstractNode ioNode = null;
				// Members are bucketed by NetworkNode; the first block found picks the output
				// format.
				foreach (CreatorObject remoteObj in GetRemoteOwnerObjects())
				{
					AbstractNode abstractNode = remoteObj as AbstractNode;
					if (abstractNode != null)
					{
						ArrayList deviceMembers = hash[abstractNode.NetworkNode] as ArrayList;
						if (deviceMembers == null)
							deviceMembers = new ArrayList();

						deviceMembers.Add(abstractNode);
						hash[abstractNode.NetworkNode] = deviceMembers;

						if (ioNode == null)
							ioNode = abstractNode;
					}
				}

				// On a Gonzo DSP, groups whose first member is an ArrayEQ or a ParametricEQ other
				// than HybridSpeakerEQ give no line.
				if ((ownerDSP is Gonzo) &&
					(ioNode is ArrayEQ || (ioNode is ParametricEQ && !(ioNode is HybridSpeakerEQ))))
				{
					return "";
				}

				ArrayList nodes = new ArrayList(hash.Keys);
				// Devices are written in Comparators.ESPAddress order, not link order.
				nodes.Sort(Comparators.ESPAddress);

				string grpName = SerializeNetList();

				// GROUId = IN{devAddr:IN.SlotN{i,...,j},...,devAddr:IN.SlotN{k,...,l}};
				// GROUId = OUT{devAddr:OUT.SlotN{i,...,j},...,devAddr:OUT.SlotN{k,...,l}};

				// GROUOPId = SPK{devAddr:SPKOUT,...,devAddr:SPKOUT};
				// GROUOPId = GAIN{devAddr:GAIN,...,devAddr:GAIN};
				string netList = "";
				// IO members go by device, then slot, then pin: inputs on device 3 in slot 0 at
				// pins 0 and 2 give IN{3:SLOT1{1,3}}.
				if (ioNode.GetType().IsSubclassOf(typeof(IONode)))
				{
					// The IN or OUT prefix follows the first member alone.
					if (ioNode is Input)
						netList += "IN{";
					else
						netList += "OUT{";

					// get all IO nodes
					foreach (NetworkNode netNode in nodes)
					{
						// classify by slot index
						Hashtable slotHash = new Hashtable();
						foreach (IONode node in hash[netNode] as ArrayList)
						{
							ArrayList slotNodes = slotHash[node.SlotIndex] as ArrayList;
							if (slotNodes == null)
								slotNodes = new ArrayList();

							slotNodes.Add(node);
							slotHash[node.SlotIndex] = slotNodes;
						}

						// get all related SlotIndex
						ArrayList index = new ArrayList(slotHash.Keys);
						// Slots go in ascending index; pins within a slot in
						// Comparators.IONodePinIndex order.
						index.Sort();

						// serialize for same source device, differnet slot
						foreach (int slotIndex in index)
						{
							string temp = "";

							// get IO nodes with same slot
							ArrayList arr = new ArrayList(slotHash[slotIndex] as ArrayList);
							arr.Sort(Comparators.IONodePinIndex);

							foreach (IONode node in arr)
							{
								if (temp.Length == 0)
								{
                                    // Slot numbers are one-based except for outputs on IN4OUT4 and
                                    // IN4OUT4_NEW cards, which keep the raw index: such an output
                                    // on device 3 in slot 2 starts 3:SLOT2{.
                                    if (node is Norvivex.Creator.Nodes.Output)
                                    {
                                        if (node.IoCardType == NetworkNode.IOCardType.IN4OUT4 ||
                                            node.IoCardType == NetworkNode.IOCardType.IN4OUT4_NEW)
                                        {
                                            temp = netNode.AddressIndex.ToString() + ":SLOT" + (slotIndex) + "{";
                                        }
                                        else
                                            temp = netNode.AddressIndex.ToString() + ":SLOT" + (slotIndex + 1) + "{";
                                    }
                                    else

									temp = netNode.AddressIndex.ToString() + ":SLOT" + (slotIndex + 1) + "{";
								}
                                // Pins are one-based except for outputs on those cards, which are
                                // offset by 5: pin 0 is written as 5, pin 3 as 8.
                                if (node is Norvivex.Creator.Nodes.Output)
                                {
                                    if (node.IoCardType == NetworkNode.IOCardType.IN4OUT4 ||
                                        node.IoCardType == NetworkNode.IOCardType.IN4OUT4_NEW)
                                    {
                                        temp += (node.PinIndex + 5).ToString() + ",";
                                    }
                                    else
								temp += (node.PinIndex + 1).ToString() + ",";
                                }
								else
									temp += (node.PinIndex + 1).ToString() + ",";
									
							}

							// The trailing comma is trimmed and the slot closed with '},'; the
							// outer trim below removes the comma after the last slot.
							if (temp.EndsWith(","))
								temp = temp.Remove(temp.Length - 1, 1);

							if (temp.Length > 0)
								temp += "},";

							netList += temp;
						}

					}

					if (netList.EndsWith(","))
						netList = netList.Substring(0, netList.Length - 1);

					netList += "}";
				}
				else
				{
					// Other blocks use their own netlist name and id per device: devices 2 and 5
					// give Name{2:IdA,5:IdB}.
					netList += ioNode.GetNetListNodeName() + "{";
					foreach (NetworkNode netNode in nodes)
					{
						foreach (AbstractNode node in hash[netNode] as ArrayList)
							netList += netNode.AddressIndex + ":" + node.GetNetListID() + ",";
					}

					if (netList.EndsWith(","))
						netList = netList.Remove(netList.Length - 1, 1);

					netList += "}";
				}


				// append grp setting
				if (GroupingType != Group.GroupType.None && GroupingType != Group.GroupType.Selector)
				{
					// Typed groups apart from Selector append the fixed pair 12.0,-60.0 and the
					// type value minus one, so Fader gives :{12.0,-60.0,1}.
					netList += ":{12.0,-60.0," + ((int)GroupingType - 1) + "}";

					netList += ":{";
					string level = SerializePropertyValueToNetList(GetProperty(PROP_LEVEL), Level);
					// A level whose text equals its lower limit's text is written as -60.0; the
					// mute value follows.
					netList += (level.Equals(GetProperty(PROP_LEVEL).LimitProperty.Min.ToString()) ? "-60.0" : level) + ",";
					netList += SerializePropertyValueToNetList(GetProperty(PROP_MUTE), Mute);
					netList += "}";
				}

				// The line reads name=body; with the settings appended, e.g.
				// name=IN{3:SLOT1{1,3}}:{12.0,-60.0,1}:{level,mute};.
				outStr.Write(grpName + "=" + netList + ";");

				return outStr.ToString();
			}
			catch (Exception xcp)
			{
				// Any failure is logged and yields an empty string, like an unlinked group.
				ApplicationLog.Error(xcp);
				return "";
			}
			finally
			{
				if (outStr != null)
					outStr.Close();
			}
		}

		#endregion


	}
}
