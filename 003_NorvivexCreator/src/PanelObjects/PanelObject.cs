using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.PanelObjects
{
	/// <summary>
	/// An object of the control panel (parameter set, group, RC group, timer, panel list): made
	/// from its definition in the configuration (PanelObjectInfo), numbered by its index, holding
	/// its own properties, and the links (remote properties and remote panel objects) that tie
	/// it to the nodes and other panel objects it controls or recalls.
	/// </summary>
	public abstract class PanelObject : ICreatorObject, IDisposable, ICustomTypeDescriptor
	{
		#region Static Members

		public static readonly string PROP_INDEX = "index";
		public static readonly string PROP_LABEL = AbstractNode.PROP_LABEL;
		public static readonly string PROP_SELECTION = "selection";

		#endregion

		#region Events

		public event CreatorPropertyEventHandler PropertyValueChanged;
		public event CreatorPropertyEventHandler PropertyReadOnlyChanged;
		public event CreatorPropertyEventHandler LabelValueChanged;
		public event CreatorPropertyEventHandler IndexValueChanged;
		public event CreatorPropertyEventHandler SelectorValueChanged;
		public event RemotePropertyEventHandler RemotePropertyAdded;
		public event RemotePropertyEventHandler RemotePropertyRemoved;
		public event RemotePanelObjectEventHandler RemotePanelObjectAdded;
		public event RemotePanelObjectEventHandler RemotePanelObjectRemoved;

		/// <summary>Before the index changes (the objects of a kind are renumbered).</summary>
		public event EventHandler<IndexChangingEventArgs> IndexChanging;

		public class IndexChangingEventArgs : EventArgs
		{
			public IndexChangingEventArgs(int oldIndex, int newIndex)
			{
				OldIndex = oldIndex;
				NewIndex = newIndex;
			}

			public int OldIndex { get; private set; }
			public int NewIndex { get; private set; }
		}

		#endregion

		#region Private Members

		private readonly CreatorPropertyCollection _properties = new CreatorPropertyCollection();
		private readonly List<RemoteProperty> _remoteProperties = new List<RemoteProperty>();
		private readonly List<RemotePanelObject> _remotePanelObjects = new List<RemotePanelObject>();
		private int _index;

		#endregion

		#region Constructors

		protected PanelObject(PanelObjectInfo info, int index)
		{
			Info = info;
			_index = index;
			if (info != null)
			{
				foreach (CreatorPropertyInfo propInfo in info.CreatorPropertyInfoList)
				{
					PanelObjectProperty prop = PanelObjectProperty.CreateInstance(this, propInfo);
					if (prop == null)
						continue;
					prop.ValueChanged += OnPropertyValueChanged;
					prop.ReadOnlyChanged += OnPropertyReadOnlyChanged;
					_properties.Add(prop);
				}
			}
			CreatorProperty indexProp = GetProperty(PROP_INDEX);
			if (indexProp != null)
				indexProp.SetValue(null, index, false, false, false);
		}

		#endregion

		#region Definition and Properties

		/// <summary>The definition from the configuration that this object was made from.</summary>
		public PanelObjectInfo Info { get; private set; }

		public CreatorPropertyCollection Properties
		{
			get { return _properties; }
		}

		/// <summary>The value of the named property (null when the object has no such property).</summary>
		public object this[string propertyName]
		{
			get
			{
				CreatorProperty prop = GetProperty(propertyName);
				return prop != null ? prop.GetValue() : null;
			}
			set
			{
				CreatorProperty prop = GetProperty(propertyName);
				if (prop != null)
					prop.SetValue(value);
			}
		}

		public virtual CreatorProperty GetProperty(string propertyName)
		{
			if (propertyName == null)
				return null;
			return _properties[propertyName];
		}

		/// <summary>
		/// The number of the object among the objects of its kind (1-based), as the netlist,
		/// the file and the panels show it.
		/// </summary>
		public virtual int Index
		{
			get { return _index; }
			set
			{
				if (_index == value)
					return;
				int oldIndex = _index;
				if (IndexChanging != null)
					IndexChanging(this, new IndexChangingEventArgs(oldIndex, value));
				_index = value;
				CreatorProperty indexProp = GetProperty(PROP_INDEX);
				if (indexProp != null)
					indexProp.SetValue(null, value, false, false, false);
				else if (IndexValueChanged != null)
					IndexValueChanged(this, new CreatorPropertyEventArgs(this, null, oldIndex, value));
			}
		}

		/// <summary>The name that the user gave the object (its label property).</summary>
		public virtual string LabelString
		{
			get
			{
				object label = this[PROP_LABEL];
				return label != null ? label.ToString() : string.Empty;
			}
			set
			{
				this[PROP_LABEL] = value;
			}
		}

		/// <summary>The kind of the object as the panels and dialogs name it ("Group", "Parameter Set" ...).</summary>
		public virtual string TitleString
		{
			get { return Regex.Replace(GetType().Name, "(?<=[a-z])(?=[A-Z])", " "); }
		}

		/// <summary>The kind of the object as the Assign entries of the project file name it.</summary>
		public AssignTargetType TargetType
		{
			get
			{
				if (this is ParameterSets.ParameterSet)
					return AssignTargetType.ParameterSet;
				if (this is Groups.Group)
					return AssignTargetType.Group;
				if (this is RCGroups.RCGroup)
					return AssignTargetType.RCGroup;
				if (this is PanelList)
					return AssignTargetType.PanelList;
				return AssignTargetType.Timer;
			}
		}

		public override string ToString()
		{
			return TitleString + " " + Index + ": " + LabelString;
		}

		public bool AllowMultiControlLink { get; set; }

		protected virtual void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
		{
			if (args == null || args.Property == null)
				return;
			string name = args.Property.Name;
			if (name == PROP_LABEL)
			{
				if (LabelValueChanged != null)
					LabelValueChanged(this, args);
			}
			else if (name == PROP_INDEX)
			{
				if (args.NewValue is int)
					_index = (int)args.NewValue;
				if (IndexValueChanged != null)
					IndexValueChanged(this, args);
			}
			else if (name == PROP_SELECTION)
			{
				if (SelectorValueChanged != null)
					SelectorValueChanged(this, args);
			}
			if (PropertyValueChanged != null)
				PropertyValueChanged(this, args);
		}

		private void OnPropertyReadOnlyChanged(object sender, CreatorPropertyEventArgs args)
		{
			if (PropertyReadOnlyChanged != null)
				PropertyReadOnlyChanged(this, args);
		}

		#endregion

		/// <summary>Asks the user whether to clear or delete the object ("Would you like to clear the Timer 1: ...?").</summary>
		protected bool Ask(string action)
		{
			string message = "Would you like to " + action + " the " + TitleString + " " + Index + ": " + LabelString + "?";
			return System.Windows.Forms.MessageBox.Show(message, char.ToUpper(action[0]) + action.Substring(1) + " " + TitleString,
				System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.OK;
		}

		#region Dispose

		public bool IsDisposed { get; private set; }

		public virtual void Dispose()
		{
			if (IsDisposed)
				return;
			ClearRemoteObject();
			IsDisposed = true;
		}

		#endregion

		#region Links (ICreatorObject)

		public RemoteProperty[] GetRemoteProperties()
		{
			return _remoteProperties.ToArray();
		}

		/// <summary>The links to the properties of one object.</summary>
		public RemoteProperty[] GetRemoteProperties(ICreatorObject srcOwner)
		{
			return _remoteProperties.Where(r => r.SrcPanelProperty.OwnerObject == srcOwner).ToArray();
		}

		public RemoteProperty GetRemoteProperty(ICreatorObject srcOwner, string propertyName)
		{
			return _remoteProperties.FirstOrDefault(r => r.SrcProperty != null && r.SrcProperty.OwnerObject == srcOwner && r.SrcProperty.Name == propertyName);
		}

		public RemotePanelObject[] GetRemotePanelObjects()
		{
			return _remotePanelObjects.ToArray();
		}

		/// <summary>The links to one panel object.</summary>
		public RemotePanelObject[] GetRemotePanelObjects(PanelObject srcPanelObject)
		{
			return _remotePanelObjects.Where(r => r.SrcPanelObject == srcPanelObject).ToArray();
		}

		public bool HasRemote()
		{
			return _remoteProperties.Count > 0 || _remotePanelObjects.Count > 0;
		}

		public bool HasRemoteProperty()
		{
			return _remoteProperties.Count > 0;
		}

		public bool HasRemotePanelObject()
		{
			return _remotePanelObjects.Count > 0;
		}

		/// <summary>Whether a property of the object (a node) is linked to this object.</summary>
		public bool ContainsRemoteProperties(ICreatorObject srcOwnerObject)
		{
			return srcOwnerObject != null && _remoteProperties.Any(r => r.SrcProperty != null && r.SrcProperty.OwnerObject == srcOwnerObject);
		}

		/// <summary>
		/// The objects linked to this one: the owners of the linked properties, then the linked
		/// panel objects, each once.
		/// </summary>
		public CreatorObject[] GetRemoteOwners()
		{
			List<ICreatorObject> owners = new List<ICreatorObject>();
			foreach (RemoteProperty remote in _remoteProperties)
			{
				ICreatorObject owner = remote.SrcProperty != null ? remote.SrcProperty.OwnerObject : null;
				if (owner != null && !owners.Contains(owner))
					owners.Add(owner);
			}
			foreach (RemotePanelObject remote in _remotePanelObjects)
			{
				if (remote.SrcPanelObject != null && !owners.Contains(remote.SrcPanelObject))
					owners.Add(remote.SrcPanelObject);
			}
			return owners.ToArray();
		}

		public ICreatorObject[] GetRemoteOwnerObjects()
		{
			return GetRemoteOwners();
		}

		/// <summary>The linked nodes of one type.</summary>
		public List<T> GetChildrenAbstractNodes<T>() where T : AbstractNode
		{
			return GetRemoteOwners().OfType<T>().ToList();
		}

		/// <summary>Whether the object (a block or one of its properties) belongs to a Summit D device.</summary>
		public static bool IsSummitDParameter(object srcObj)
		{
			AbstractNode node = srcObj as AbstractNode;
			if (node == null && srcObj is NodeProperty)
				node = ((NodeProperty)srcObj).OwnerNode;
			if (node == null)
				return false;
			NetworkNode dsp = node as NetworkNode ?? node.OwnerDSP;
			return dsp != null && dsp.IsSummitD;
		}

		/// <summary>Whether the object is linked to the node (to one of its properties or to the node itself).</summary>
		public bool ContainsNode(AbstractNode node)
		{
			return node != null && GetRemoteOwners().Contains(node);
		}

		/// <summary>
		/// Links a dropped object: a node links the properties that the definition allows, a
		/// node property links itself, a panel object links as a whole and a remote property is
		/// taken as it is.
		/// </summary>
		public virtual void AddRemoteObject(object srcObj)
		{
			if (srcObj is object[])
			{
				foreach (object obj in (object[])srcObj)
					AddRemoteObject(obj);
			}
			else if (srcObj is RemoteProperty)
			{
				AddRemoteProperty((RemoteProperty)srcObj);
			}
			else if (srcObj is AbstractNode)
			{
				AbstractNode node = (AbstractNode)srcObj;
				LinkType linkType = GetLinkType(node);
				foreach (string propName in GetLinkablePropNames(node, linkType))
				{
					NodeProperty srcProperty = node.GetProperty(propName) as NodeProperty;
					if (srcProperty != null)
						AddRemoteProperty(RemoteProperty.CreateInstance(this, srcProperty, linkType));
				}
			}
			else if (srcObj is NodeProperty)
			{
				NodeProperty srcProperty = (NodeProperty)srcObj;
				LinkType linkType = GetLinkType(srcProperty.OwnerObject);
				AddRemoteProperty(RemoteProperty.CreateInstance(this, srcProperty, linkType));
			}
			else if (srcObj is PanelObject)
			{
				PanelObject panelObject = (PanelObject)srcObj;
				AddRemotePanelObject(panelObject, GetLinkType(panelObject));
			}
		}

		/// <summary>
		/// Adds a link; a link to the same source property replaces the old one in its place.
		/// </summary>
		public virtual void AddRemoteProperty(RemoteProperty remoteProperty)
		{
			if (remoteProperty == null || remoteProperty.LinkType == LinkType.UNKNOWN)
				return;
			int index = _remoteProperties.FindIndex(r => r.SrcPanelProperty == remoteProperty.SrcPanelProperty);
			if (index >= 0)
			{
				RemoteProperty old = _remoteProperties[index];
				_remoteProperties.RemoveAt(index);
				if (RemotePropertyRemoved != null)
					RemotePropertyRemoved(this, new RemotePropertyEventArgs(this, old, index));
				_remoteProperties.Insert(index, remoteProperty);
			}
			else
			{
				_remoteProperties.Add(remoteProperty);
				index = _remoteProperties.Count - 1;
			}
			if (RemotePropertyAdded != null)
				RemotePropertyAdded(this, new RemotePropertyEventArgs(this, remoteProperty, index));
		}

		public virtual void AddRemotePanelObject(PanelObject panelObject, LinkType linkType)
		{
			if (panelObject == null || panelObject == this || _remotePanelObjects.Any(r => r.SrcPanelObject == panelObject))
				return;
			RemotePanelObject remote = new RemotePanelObject(this, panelObject, linkType);
			_remotePanelObjects.Add(remote);
			if (RemotePanelObjectAdded != null)
				RemotePanelObjectAdded(this, new RemotePanelObjectEventArgs(this, remote, _remotePanelObjects.Count - 1));
		}

		/// <summary>
		/// Drops the link to a remote property, a remote panel object, every link to a node or a
		/// node property, or the links to a panel object.
		/// </summary>
		public virtual void RemoveRemoteObject(object remoteObject)
		{
			if (remoteObject is RemoteProperty)
			{
				RemoveRemoteProperty((RemoteProperty)remoteObject);
			}
			else if (remoteObject is RemotePanelObject)
			{
				RemoveRemotePanelObject((RemotePanelObject)remoteObject);
			}
			else if (remoteObject is PanelObject)
			{
				foreach (RemotePanelObject remote in _remotePanelObjects.Where(r => r.SrcPanelObject == remoteObject).ToArray())
					RemoveRemotePanelObject(remote);
			}
			else if (remoteObject is CreatorProperty)
			{
				foreach (RemoteProperty remote in _remoteProperties.Where(r => r.SrcPanelProperty == remoteObject).ToArray())
					RemoveRemoteProperty(remote);
			}
			else if (remoteObject is ICreatorObject)
			{
				foreach (RemoteProperty remote in _remoteProperties.Where(r => r.SrcProperty != null && r.SrcProperty.OwnerObject == remoteObject).ToArray())
					RemoveRemoteProperty(remote);
			}
		}

		public virtual void RemoveRemoteProperty(RemoteProperty remoteProperty)
		{
			int index = _remoteProperties.IndexOf(remoteProperty);
			if (index < 0)
				return;
			_remoteProperties.RemoveAt(index);
			if (RemotePropertyRemoved != null)
				RemotePropertyRemoved(this, new RemotePropertyEventArgs(this, remoteProperty, index));
		}

		protected virtual void RemoveRemotePanelObject(RemotePanelObject remotePanelObject)
		{
			int index = _remotePanelObjects.IndexOf(remotePanelObject);
			if (index < 0)
				return;
			_remotePanelObjects.RemoveAt(index);
			remotePanelObject.Dispose();
			if (RemotePanelObjectRemoved != null)
				RemotePanelObjectRemoved(this, new RemotePanelObjectEventArgs(this, remotePanelObject, index));
		}

		/// <summary>Drops every link of this object.</summary>
		public virtual void ClearRemoteObject()
		{
			foreach (RemoteProperty remote in _remoteProperties.ToArray())
				RemoveRemoteProperty(remote);
			foreach (RemotePanelObject remote in _remotePanelObjects.ToArray())
				RemoveRemotePanelObject(remote);
		}

		#endregion

		#region Link rules

		/// <summary>
		/// Whether the object may be linked: the definition must name its class among the
		/// linkable objects, with at least one linkable property (a panel object: its class).
		/// </summary>
		public virtual bool CanLink(ICreatorObject srcObj)
		{
			if (srcObj == null || srcObj == this || Info == null)
				return false;
			if (srcObj is CreatorProperty)
			{
				CreatorProperty srcProperty = (CreatorProperty)srcObj;
				return GetLinkablePropNames(srcProperty.OwnerObject, LinkType.CONTROL).Contains(srcProperty.Name)
					|| GetLinkablePropNames(srcProperty.OwnerObject, LinkType.SNAPSHOT).Contains(srcProperty.Name);
			}
			if (srcObj is PanelObject)
			{
				string className = srcObj.GetType().FullName;
				return Info.LinkableControlInfoList.Any(i => i.Matches(className, Net.Define.DeviceTypes.UNKNOWN))
					|| Info.LinkableSnapshotInfoList.Any(i => i.Matches(className, Net.Define.DeviceTypes.UNKNOWN));
			}
			return GetLinkablePropNames(srcObj, LinkType.CONTROL).Length > 0
				|| GetLinkablePropNames(srcObj, LinkType.SNAPSHOT).Length > 0;
		}

		public virtual bool CanLink(ICreatorObject[] srcObjects)
		{
			if (srcObjects == null || srcObjects.Length == 0)
				return false;
			if (!AllowMultiControlLink && srcObjects.Length > 1)
				return false;
			return srcObjects.All(o => CanLink(o));
		}

		private static readonly string[] IdentityPropNames = { "title", AbstractNode.PROP_LABEL, Global.PROP_COMMON_NODE_ID };

		/// <summary>
		/// The names of the properties of srcObject that may be linked with the given link type:
		/// those that the matching linkable-object entries of the definition allow (every
		/// property but the identity when an entry names none), less the denied ones; numbered properties only up
		/// to the entry's limit.
		/// </summary>
		public virtual string[] GetLinkablePropNames(ICreatorObject srcObject, LinkType linkType)
		{
			if (srcObject == null || Info == null)
				return new string[0];
			List<LinkableObjectInfo> infoList = linkType.IsSnapshot() ? Info.LinkableSnapshotInfoList : Info.LinkableControlInfoList;
			string className = srcObject.GetType().FullName;
			Net.Define.DeviceTypes parentType = Net.Define.DeviceTypes.UNKNOWN;
			AbstractNode srcNode = srcObject as AbstractNode;
			if (srcNode != null && srcNode.OwnerDSP != null)
				parentType = srcNode.OwnerDSP.DeviceType;

			List<string> result = new List<string>();
			foreach (LinkableObjectInfo linkInfo in infoList)
			{
				if (!linkInfo.Matches(className, parentType))
					continue;
				string[] allowed = linkInfo.GetAllowPropNames();
				// An entry that names none offers the block's settings, not its identity (title, label, node ID),
				// which a group would copy from member to member and a recall would write back.
				IEnumerable<string> names = allowed.Length > 0 ? allowed : (srcNode != null ? srcNode.PropertyNames.Except(IdentityPropNames) : new string[0]);
				string[] denied = linkInfo.GetDenyPropNames();
				foreach (string name in names)
				{
					if (denied.Contains(name) || result.Contains(name))
						continue;
					Match match = Regex.Match(name, "[0-9]+$");
					if (match.Success && int.Parse(match.Value) > linkInfo.NumberedPropLimit)
						continue;
					if (srcObject.GetProperty(name) == null)
						continue;
					result.Add(name);
				}
			}
			return result.ToArray();
		}

		/// <summary>
		/// The link type that the definition gives for the object: control when it offers control
		/// properties, otherwise snapshot when it offers snapshot ones.
		/// </summary>
		protected virtual LinkType GetLinkType(ICreatorObject obj)
		{
			if (obj is PanelObject)
			{
				string className = obj.GetType().FullName;
				if (Info != null && Info.LinkableControlInfoList.Any(i => i.Matches(className, Net.Define.DeviceTypes.UNKNOWN)))
					return LinkType.CONTROL;
				if (Info != null && Info.LinkableSnapshotInfoList.Any(i => i.Matches(className, Net.Define.DeviceTypes.UNKNOWN)))
					return LinkType.SNAPSHOT;
				return LinkType.UNKNOWN;
			}
			if (GetLinkablePropNames(obj, LinkType.CONTROL).Length > 0)
				return LinkType.CONTROL;
			if (GetLinkablePropNames(obj, LinkType.SNAPSHOT).Length > 0)
				return LinkType.SNAPSHOT;
			return LinkType.UNKNOWN;
		}

		#endregion

		#region Programming check (device under test)

		/// <summary>The node id of the DSP that the last programming check was made for.</summary>
		public string DeviceUnderTest { get; set; }

		/// <summary>Whether DUTResult holds the answer for DeviceUnderTest.</summary>
		public bool DUTResultSet { get; private set; }

		/// <summary>The answer of the last programming check.</summary>
		public bool DUTResult { get; private set; }

		public void SetDUTResult(bool result)
		{
			DUTResult = result;
			DUTResultSet = true;
		}

		/// <summary>Marks the object as programmed for the DSP under test whatever the check gave.</summary>
		public void OverrideDutValue()
		{
			SetDUTResult(true);
		}

		/// <summary>Forgets the last programming check.</summary>
		public void ResetDUT()
		{
			DeviceUnderTest = null;
			DUTResult = false;
			DUTResultSet = false;
		}

		/// <summary>Whether the object's links reach the DSP (a node on it or the DSP itself).</summary>
		public virtual bool ProgrammingIncludesDSP(NetworkNode dsp)
		{
			if (dsp == null)
				return false;
			foreach (ICreatorObject owner in GetRemoteOwners())
			{
				if (owner == dsp)
					return true;
				AbstractNode node = owner as AbstractNode;
				if (node != null && node.OwnerDSP == dsp)
					return true;
			}
			return false;
		}

		#endregion

		#region NetList

		/// <summary>The name of the object's kind in the netlist ("GROUP", "PSET" ...).</summary>
		public virtual string GetNetListNodeName()
		{
			return GetType().Name.ToUpperInvariant();
		}

		public virtual string GetNetListID()
		{
			return Index.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>The object's name in the netlist: kind and number, e.g. GROUP3.</summary>
		public virtual string SerializeNetList()
		{
			return GetNetListNodeName() + GetNetListID();
		}

		/// <summary>The object's netlist line for the DSP, empty when it has nothing there.</summary>
		public virtual string SerializeNetList(NetworkNode ownerDSP)
		{
			return string.Empty;
		}

		public virtual string SerializePropertyValueToNetList(CreatorProperty property, object val)
		{
			if (property == null || val == null)
				return string.Empty;
			if (val is bool)
				return (bool)val ? "O" : "F";
			if (val is Enum)
				return Convert.ToInt64(val, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
			if (val is double || val is float || val is decimal)
				return Convert.ToDouble(val, CultureInfo.InvariantCulture).ToString("0.0##", CultureInfo.InvariantCulture);
			IFormattable formattable = val as IFormattable;
			return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : val.ToString();
		}

		#endregion

		#region Tree

		public virtual CreatorTreeNode CreateTreeNode()
		{
			return new PanelObjectTreeNode(this);
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Writes the object as an element named after its class, with its index and its
		/// properties: &lt;Group id="1"&gt;&lt;Properties&gt;&lt;Property name= value=/&gt;...
		/// </summary>
		public virtual void SerializeTo(XmlWriter writer)
		{
			writer.WriteStartElement(GetType().Name);
			writer.WriteAttributeString("id", Index.ToString(CultureInfo.InvariantCulture));
			writer.WriteStartElement("Properties");
			foreach (CreatorProperty property in _properties)
			{
				ProjectFileSerializer.SerializePropertyTo(writer, property);
			}
			writer.WriteEndElement(); // Properties
			writer.WriteEndElement();
		}

		/// <summary>Reads the properties that SerializeTo wrote.</summary>
		public virtual void DeserializeFrom(XmlNode xmlNode)
		{
			if (xmlNode == null)
				return;
			foreach (XmlNode subNode in xmlNode)
			{
				if (subNode.Name != "Properties")
					continue;
				foreach (XmlNode propNode in subNode)
				{
					if (propNode.Name == "Property")
						ProjectFileDeserializer.DeserializePropertyFrom(propNode, _properties);
				}
			}
			CreatorProperty indexProp = GetProperty(PROP_INDEX);
			if (indexProp != null && indexProp.GetValue() is int)
				_index = (int)indexProp.GetValue();
		}

		/// <summary>
		/// Restores one &lt;Assign&gt; link of the file: a property of a node (found by its id) or
		/// another panel object (found by its type and remapped index).
		/// </summary>
		public virtual void DeserializeRemoteProperty(IDEForm project, XmlNode assignNode, bool inMerge, AbstractNode[] nodes, Func<object, int, int> remapIndex, out bool exceedsPsxPsetLimit)
		{
			exceedsPsxPsetLimit = false;
			if (assignNode == null || assignNode.Attributes == null)
				return;
			XmlAttribute linkAttr = assignNode.Attributes["linkType"];
			XmlAttribute typeAttr = assignNode.Attributes["targetType"];
			XmlAttribute idAttr = assignNode.Attributes["targetID"];
			if (linkAttr == null || typeAttr == null || idAttr == null)
				return;
			LinkType linkType = (LinkType)TypeDescriptor.GetConverter(typeof(LinkType)).ConvertFromString(linkAttr.Value);
			AssignTargetType targetType = (AssignTargetType)TypeDescriptor.GetConverter(typeof(AssignTargetType)).ConvertFromString(typeAttr.Value);
			string targetId = idAttr.Value;

			if (targetType == AssignTargetType.Property)
			{
				XmlAttribute propAttr = assignNode.Attributes["targetProp"];
				// "PSL" and a list index names a property of a panel list (its selection).
				int listIndex;
				ICreatorObject target = targetId.StartsWith(PanelList.NETLIST_NODE_NAME) && int.TryParse(targetId.Substring(PanelList.NETLIST_NODE_NAME.Length), out listIndex)
					? GetAt(project.ProjectPanelLists, inMerge && remapIndex != null ? remapIndex(AssignTargetType.PanelList, listIndex) : listIndex)
					: project.MatchNodeFromID(targetId, nodes);
				if (target == null || propAttr == null)
					return;
				CreatorProperty srcProperty = target.GetProperty(propAttr.Value);
				if (srcProperty == null)
					return;
				RemoteProperty remote = RemoteProperty.CreateInstance(this, srcProperty, linkType);
				XmlAttribute valueAttr = assignNode.Attributes["targetValue"];
				if (remote != null && valueAttr != null && linkType.IsSnapshot())
				{
					try
					{
						remote.SetValue(srcProperty.Converter.ConvertFromString(valueAttr.Value));
					}
					catch (Exception)
					{
						// A stored value that no longer converts keeps the property's own value.
					}
				}
				AddRemoteProperty(remote);
				return;
			}

			int index;
			if (!int.TryParse(targetId, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
				return;
			if (inMerge && remapIndex != null)
				index = remapIndex(targetType, index);
			PanelObject targetObj = null;
			if (targetType == AssignTargetType.ParameterSet)
				targetObj = GetAt(project.ProjectParamSets, index);
			else if (targetType == AssignTargetType.Group)
				targetObj = GetAt(project.ProjectGroups, index);
			else if (targetType == AssignTargetType.RCGroup)
				targetObj = GetAt(project.RCProjectGroups, index);
			else if (targetType == AssignTargetType.PanelList)
				targetObj = GetAt(project.ProjectPanelLists, index);
			if (targetObj != null)
				AddRemotePanelObject(targetObj, linkType);
		}

		private static PanelObject GetAt(System.Collections.IEnumerable objects, int index)
		{
			if (objects == null)
				return null;
			return objects.OfType<PanelObject>().FirstOrDefault(o => o.Index == index);
		}

		#endregion

		#region Property grid (ICustomTypeDescriptor)

		/// <summary>The property grid shows the object's browsable properties (label, level, group type ...), as a block's.</summary>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			return new PropertyDescriptorCollection(Properties.Where(p => p.IsBrowsable).ToArray<PropertyDescriptor>());
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return ((ICustomTypeDescriptor)this).GetProperties(null);
		}

		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return LabelString;
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return null;
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			return null;
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return EventDescriptorCollection.Empty;
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return EventDescriptorCollection.Empty;
		}

		#endregion
	}
}
