using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Tree;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Properties
{
    /// <summary>
    /// One setting of a node or panel object, made from its definition in the configuration
    /// (CreatorPropertyInfo). It is the descriptor that the property grid shows, holds the value,
    /// raises the change events that the owner, the forms and the tree handle, and keeps the links
    /// (remote properties and remote panel objects) that other objects made to it.
    /// </summary>
    public class CreatorProperty : PropertyDescriptor, ICreatorObject
    {
        /// <summary>
        /// A node that decides itself whether an object may be linked to one of its properties.
        /// </summary>
        public interface ICreatorPropertyCanLinkOverride
        {
            bool CanLink(CreatorProperty prop, ICreatorObject srcObj);
        }

        /// <summary>
        /// A node whose selector property splits the panel lists that are linked to it into their
        /// parameter sets.
        /// </summary>
        public interface ISelectorPropHostSplitsPSLs
        {
            bool CanAddRemotePanelObject(CreatorProperty prop, ParameterSet[] psets);
            NodeProperty GetSelectorProp(CreatorProperty prop);
            bool HasValidRemoteObjectCount(CreatorProperty prop);
        }

        private object value;
        private bool readOnly;
        private bool browsable;
        private string displayName;
        private string category;
        private readonly List<RemoteProperty> remoteProperties = new List<RemoteProperty>();
        private readonly List<RemotePanelObject> remotePanelObjects = new List<RemotePanelObject>();
        private readonly List<DigitalStream> trackedStreams = new List<DigitalStream>();
        private readonly Dictionary<DigitalStream, LinkType> trackedLinkTypes = new Dictionary<DigitalStream, LinkType>();

        /// <summary>Before the value changes; a handler may alter NewValue or cancel.</summary>
        public event CreatorPropertyEventHandler ValueChanging;
        public event CreatorPropertyEventHandler ValueChanged;
        /// <summary>The older name of ValueChanging.</summary>
        public event CreatorPropertyEventHandler BeforeValueChange
        {
            add { ValueChanging += value; }
            remove { ValueChanging -= value; }
        }
        public event CreatorPropertyEventHandler ReadOnlyChanged;
        public event CreatorPropertyEventHandler BrowsableChanged;
        public event RemotePropertyEventHandler RemotePropertyAdded;
        public event RemotePropertyEventHandler RemotePropertyRemoved;
        public event RemotePanelObjectEventHandler RemotePanelObjectAdded;
        public event RemotePanelObjectEventHandler RemotePanelObjectRemoved;

        protected CreatorProperty(Attribute[] attrs, ICreatorObject ownerObject, CreatorPropertyInfo info)
            : base(info.Name, attrs)
        {
            Info = info;
            OwnerObject = ownerObject;
            value = info.Value;
            readOnly = info.ReadOnly;
            browsable = info.Browsable;
            displayName = info.DisplayName;
            category = info.Category;
            BrowsableTree = info.BrowsableTree;
            AllowCopy = info.AllowCopy;
            NetListIndex1 = info.NetListIndex1;
            NetListIndex2 = info.NetListIndex2;
            NetListIndex3 = info.NetListIndex3;
            SoipIndices = info.SoipIndices;
            PropertyAttributes = info.PropertyAttributes ?? new string[0];
            AllowMultiObjectLink = true;
            // A level (the definition gives it the attribute "level") gets limits that a volume
            // control can edit; other ranged values get plain limits.
            if (PropertyAttributes.Contains("level") && info.Min != null && info.Max != null)
            {
                LimitProperty = new VolumeLimitProperty(this);
            }
            else if (info.Min != null || info.Max != null || info.Step != null)
            {
                LimitProperty = new LimitProperty(this);
            }
        }

        #region Definition

        /// <summary>The definition from the configuration that this property was made from.</summary>
        public CreatorPropertyInfo Info { get; private set; }

        /// <summary>
        /// Gives the property its own copy of the definition, which the definitions of the same
        /// block type share, before the property's definition is changed.
        /// </summary>
        public void ReplaceInfoWithClone()
        {
            Info = Info.Clone();
        }

        public ICreatorObject OwnerObject { get; private set; }

        public override string DisplayName
        {
            get { return displayName ?? Name; }
        }

        public void SetDisplayName(string text)
        {
            displayName = text;
        }

        public override string Category
        {
            get { return category ?? base.Category; }
        }

        public override string Description
        {
            get { return Info.Description ?? base.Description; }
        }

        public string TreeText
        {
            get { return Info.TreeText ?? DisplayName; }
        }

        public string LabelString
        {
            get { return DisplayName; }
        }

        public string NetListIndex1 { get; set; }
        public string NetListIndex2 { get; set; }
        public string NetListIndex3 { get; set; }
        public int[] SoipIndices { get; set; }
        public string[] PropertyAttributes { get; private set; }

        public bool AllowCopy { get; set; }
        public bool BrowsableTree { get; set; }
        /// <summary>Whether more than one object may be linked to this property.</summary>
        public bool AllowMultiObjectLink { get; set; }
        /// <summary>While set, SetValue raises the change events even for an equal value.</summary>
        public bool ForceUpdate { get; set; }

        /// <summary>Minimum, maximum and step of the value, or null when the definition has none.</summary>
        public LimitProperty LimitProperty { get; protected set; }

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                if (readOnly == value)
                    return;
                readOnly = value;
                ReplaceAttribute(new ReadOnlyAttribute(value));
                ReadOnlyChanged?.Invoke(this, new CreatorPropertyEventArgs(OwnerObject, this, !value, value));
            }
        }

        public bool Browsable
        {
            get { return browsable; }
            set
            {
                if (browsable == value)
                    return;
                browsable = value;
                ReplaceAttribute(new BrowsableAttribute(value));
                BrowsableChanged?.Invoke(this, new CreatorPropertyEventArgs(OwnerObject, this, !value, value));
            }
        }

        /// <summary>Keeps the descriptor's attributes (which the property grid filters on) in step with the settings.</summary>
        private void ReplaceAttribute(Attribute attribute)
        {
            List<Attribute> attributes = AttributeArray != null ? AttributeArray.Where(a => a.GetType() != attribute.GetType()).ToList() : new List<Attribute>();
            attributes.Add(attribute);
            AttributeArray = attributes.ToArray();
        }

        public override bool IsReadOnly
        {
            get { return readOnly; }
        }

        public override bool IsBrowsable
        {
            get { return browsable; }
        }

        public override Type ComponentType
        {
            get { return OwnerObject != null ? OwnerObject.GetType() : typeof(object); }
        }

        public override Type PropertyType
        {
            get
            {
                if (Info.ValueType != null)
                    return Info.ValueType;
                return value != null ? value.GetType() : typeof(string);
            }
        }

        #endregion

        #region Value

        public object Value
        {
            get { return GetValue(); }
            set { SetValue(value); }
        }

        public virtual object GetValue()
        {
            return value;
        }

        public override object GetValue(object component)
        {
            return GetValue();
        }

        /// <summary>
        /// The value as the configuration and the project file write it: through the converter
        /// when the property has one, else in the invariant culture.
        /// </summary>
        public virtual string GetValueString()
        {
            object v = GetValue();
            if (v == null)
                return string.Empty;
            TypeConverter converter = Converter;
            if (converter != null && !(v is string) && converter.CanConvertTo(typeof(string)))
            {
                try
                {
                    return converter.ConvertToString(null, CultureInfo.InvariantCulture, v);
                }
                catch (Exception)
                {
                }
            }
            IFormattable formattable = v as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }

        public void SetValue(object newValue)
        {
            SetValue(null, newValue, true, true, true, false);
        }

        public override void SetValue(object component, object newValue)
        {
            SetValue(component, newValue, true, true, true, false);
        }

        public void SetValue(object component, object newValue, bool sendParameter, bool refreshPropertyPanel, bool refreshPortShape)
        {
            SetValue(component, newValue, sendParameter, refreshPropertyPanel, refreshPortShape, false);
        }

        public void SetValue(object newValue, bool sendParameter, bool refreshPropertyPanel, bool refreshPortShape)
        {
            SetValue(null, newValue, sendParameter, refreshPropertyPanel, refreshPortShape, false);
        }

        public void SetValue(object newValue, bool sendParameter, bool refreshPropertyPanel, bool refreshPortShape, bool forceUpdate)
        {
            SetValue(null, newValue, sendParameter, refreshPropertyPanel, refreshPortShape, forceUpdate);
        }

        /// <summary>
        /// Changes the value: the owner and the listeners of ValueChanging see the change first and
        /// may alter or cancel it; after the change ValueChanged is raised. An equal value changes
        /// nothing unless forceUpdate or ForceUpdate is set.
        /// </summary>
        public virtual void SetValue(object component, object newValue, bool sendParameter, bool refreshPropertyPanel, bool refreshPortShape, bool forceUpdate)
        {
            newValue = ConvertToValueType(newValue);
            object oldValue = value;
            if (!forceUpdate && !ForceUpdate && Equals(oldValue, newValue))
                return;

            CreatorPropertyEventArgs args = new CreatorPropertyEventArgs(OwnerObject, this, oldValue, newValue)
            {
                SendParameter = sendParameter,
                RefreshPropertyPanel = refreshPropertyPanel,
                RefreshPortShape = refreshPortShape,
            };
            ValueChanging?.Invoke(this, args);
            if (args.Cancel)
                return;

            value = ConvertToValueType(args.NewValue);
            args.NewValue = value;
            ValueChanged?.Invoke(this, args);
            OnValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Strings and values of another type are brought to the type of the definition, so a
        /// value read from a file or a form compares and serializes as the property's own type.
        /// </summary>
        protected object ConvertToValueType(object newValue)
        {
            Type valueType = Info.ValueType;
            if (newValue == null || valueType == null || valueType.IsInstanceOfType(newValue))
                return newValue;
            try
            {
                if (newValue is string)
                    return TypeDescriptor.GetConverter(valueType).ConvertFromInvariantString((string)newValue);
                if (valueType.IsEnum)
                    return Enum.ToObject(valueType, newValue);
                if (newValue is IConvertible && typeof(IConvertible).IsAssignableFrom(valueType))
                    return Convert.ChangeType(newValue, valueType, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
            }
            return newValue;
        }

        public override bool CanResetValue(object component)
        {
            return !ReadOnly && Info.Value != null;
        }

        public override void ResetValue(object component)
        {
            SetValue(Info.Value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return !Equals(GetValue(), Info.Value);
        }

        /// <summary>
        /// Takes the value of another property (copy and paste of parameters). Properties that do
        /// not allow copying keep their value.
        /// </summary>
        public virtual void CopyFrom(CreatorProperty other)
        {
            if (other == null || !AllowCopy)
                return;
            SetValue(other.GetValue());
        }

        #endregion

        #region ICreatorObject

        public CreatorProperty GetProperty(string propertyName)
        {
            if (propertyName == Name)
                return this;
            return OwnerObject != null ? OwnerObject.GetProperty(propertyName) : null;
        }

        public RemoteProperty[] GetRemoteProperties()
        {
            return remoteProperties.ToArray();
        }

        /// <summary>The links to the properties of one object (or to the one property).</summary>
        public RemoteProperty[] GetRemoteProperties(ICreatorObject srcOwner)
        {
            return remoteProperties.Where(r => r.SrcProperty != null && (r.SrcProperty.OwnerObject == srcOwner || r.SrcProperty == srcOwner)).ToArray();
        }

        public RemotePanelObject[] GetRemotePanelObjects()
        {
            return remotePanelObjects.ToArray();
        }

        /// <summary>The links of one panel object to this property.</summary>
        public RemotePanelObject[] GetRemotePanelObjects(PanelObject srcPanelObject)
        {
            return remotePanelObjects.Where(r => r.SrcPanelObject == srcPanelObject).ToArray();
        }

        public int RemotePanelObjectsCount
        {
            get { return remotePanelObjects.Count; }
        }

        /// <summary>
        /// The objects linked to this property: the owners of the remote properties, then the
        /// remote panel objects, each once.
        /// </summary>
        public ICreatorObject[] GetRemoteOwnerObjects()
        {
            List<ICreatorObject> owners = new List<ICreatorObject>();
            foreach (RemoteProperty remote in remoteProperties)
            {
                ICreatorObject owner = remote.SrcProperty != null ? remote.SrcProperty.OwnerObject : null;
                if (owner != null && !owners.Contains(owner))
                    owners.Add(owner);
            }
            foreach (RemotePanelObject remote in remotePanelObjects)
            {
                if (remote.SrcPanelObject != null && !owners.Contains(remote.SrcPanelObject))
                    owners.Add(remote.SrcPanelObject);
            }
            return owners.ToArray();
        }

        public bool HasRemote()
        {
            return remoteProperties.Count > 0 || remotePanelObjects.Count > 0;
        }

        public bool HasRemoteProperty()
        {
            return remoteProperties.Count > 0;
        }

        public bool HasRemoteProperty(ICreatorObject srcOwner, string propertyName)
        {
            return remoteProperties.Any(r => r.SrcProperty != null && r.SrcProperty.OwnerObject == srcOwner && r.Name == propertyName);
        }

        public bool HasRemotePanelObject()
        {
            return remotePanelObjects.Count > 0;
        }

        public bool HasRemotePanelObject(PanelObject panelObject)
        {
            return remotePanelObjects.Any(r => r.SrcPanelObject == panelObject);
        }

        /// <summary>Whether a link to this property works as a discrete control.</summary>
        public bool HasDiscreteProperties()
        {
            return remoteProperties.Any(r => r.LinkType.IsDiscrete())
                || remotePanelObjects.Any(r => r.LinkType.IsDiscrete());
        }

        #endregion

        #region Links

        public virtual void AddRemoteObject(object[] objects)
        {
            if (objects == null)
                return;
            foreach (object obj in objects)
            {
                AddRemoteObject(obj);
            }
        }

        /// <summary>
        /// Links a dropped object: a node links the properties that the definition allows, a
        /// node property links itself, a panel object links as a whole and a remote property is
        /// taken as it is.
        /// </summary>
        public virtual void AddRemoteObject(object srcObj)
        {
            AddRemoteObject(srcObj, LinkType.UNKNOWN);
        }

        /// <summary>
        /// Links an object with the given link type (UNKNOWN: the type that the object's kind
        /// gets) and returns the type used, so that a drop of several objects links them alike.
        /// </summary>
        public virtual LinkType AddRemoteObject(object srcObj, LinkType linkType)
        {
            if (srcObj is RemoteProperty)
            {
                AddRemoteProperty((RemoteProperty)srcObj);
                return ((RemoteProperty)srcObj).LinkType;
            }
            if (linkType == LinkType.UNKNOWN && srcObj is ICreatorObject)
            {
                linkType = GetLinkType((ICreatorObject)srcObj);
            }
            if (srcObj is AbstractNode)
            {
                AddRemoteNode((AbstractNode)srcObj, linkType);
            }
            else if (srcObj is NodeProperty)
            {
                AddRemoteNodeProperty((NodeProperty)srcObj, linkType);
            }
            else if (srcObj is PanelObject)
            {
                AddRemotePanelObject((PanelObject)srcObj, linkType);
            }
            return linkType;
        }

        public virtual void AddRemoteNode(AbstractNode node, LinkType linkType)
        {
            if (node == null || linkType == LinkType.UNKNOWN)
                return;
            foreach (string propName in GetLinkablePropNames(node, linkType))
            {
                NodeProperty srcProperty = node.GetProperty(propName) as NodeProperty;
                if (srcProperty != null)
                {
                    AddRemoteNodeProperty(srcProperty, linkType);
                }
            }
        }

        public virtual void AddRemoteNodeProperty(NodeProperty srcProperty, LinkType linkType)
        {
            if (srcProperty == null || linkType == LinkType.UNKNOWN)
                return;
            AddRemoteProperty(RemoteProperty.CreateInstance(this, srcProperty, linkType));
        }

        /// <summary>
        /// Adds a link; a link to the same source property replaces the old one in its place.
        /// </summary>
        public virtual void AddRemoteProperty(RemoteProperty remoteProperty)
        {
            if (remoteProperty == null || remoteProperty.SrcProperty == null)
                return;
            if (!AllowMultiObjectLink)
            {
                ICreatorObject owner = remoteProperty.SrcProperty.OwnerObject;
                foreach (RemoteProperty other in remoteProperties.Where(r => r.SrcProperty.OwnerObject != owner).ToArray())
                {
                    RemoveRemoteProperty(other);
                }
            }
            int index = remoteProperties.FindIndex(r => r.SrcProperty == remoteProperty.SrcProperty);
            if (index >= 0)
            {
                RemoteProperty old = remoteProperties[index];
                remoteProperties.RemoveAt(index);
                RemotePropertyRemoved?.Invoke(this, new RemotePropertyEventArgs(this, old, index));
                remoteProperties.Insert(index, remoteProperty);
            }
            else
            {
                remoteProperties.Add(remoteProperty);
                index = remoteProperties.Count - 1;
            }
            RemotePropertyAdded?.Invoke(this, new RemotePropertyEventArgs(this, remoteProperty, index));
        }

        public virtual void AddRemotePanelObject(PanelObject panelObject, LinkType linkType)
        {
            if (panelObject == null || HasRemotePanelObject(panelObject))
                return;
            if (!AllowMultiObjectLink)
            {
                ClearRemoteObject();
            }
            RemotePanelObject remote = new RemotePanelObject(this, panelObject, linkType);
            remotePanelObjects.Add(remote);
            RemotePanelObjectAdded?.Invoke(this, new RemotePanelObjectEventArgs(this, remote, remotePanelObjects.Count - 1));
        }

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
                foreach (RemotePanelObject remote in remotePanelObjects.Where(r => r.SrcPanelObject == remoteObject).ToArray())
                {
                    RemoveRemotePanelObject(remote);
                }
            }
            else if (remoteObject is AbstractNode)
            {
                RemoveRemoteNode((AbstractNode)remoteObject);
            }
            else if (remoteObject is CreatorProperty)
            {
                foreach (RemoteProperty remote in remoteProperties.Where(r => r.SrcProperty == remoteObject).ToArray())
                {
                    RemoveRemoteProperty(remote);
                }
            }
        }

        public virtual void RemoveRemoteNode(AbstractNode node)
        {
            foreach (RemoteProperty remote in remoteProperties.Where(r => r.SrcProperty != null && r.SrcProperty.OwnerObject == node).ToArray())
            {
                RemoveRemoteProperty(remote);
            }
        }

        public virtual void RemoveRemoteProperty(RemoteProperty remoteProperty)
        {
            int index = remoteProperties.IndexOf(remoteProperty);
            if (index < 0)
                return;
            remoteProperties.RemoveAt(index);
            RemotePropertyRemoved?.Invoke(this, new RemotePropertyEventArgs(this, remoteProperty, index));
        }

        protected virtual void RemoveRemotePanelObject(RemotePanelObject remotePanelObject)
        {
            int index = remotePanelObjects.IndexOf(remotePanelObject);
            if (index < 0)
                return;
            remotePanelObjects.RemoveAt(index);
            remotePanelObject.Dispose();
            RemotePanelObjectRemoved?.Invoke(this, new RemotePanelObjectEventArgs(this, remotePanelObject, index));
        }

        /// <summary>Drops every link to this property.</summary>
        public virtual void ClearRemoteObject()
        {
            foreach (RemoteProperty remote in remoteProperties.ToArray())
            {
                RemoveRemoteProperty(remote);
            }
            foreach (RemotePanelObject remote in remotePanelObjects.ToArray())
            {
                RemoveRemotePanelObject(remote);
            }
            foreach (DigitalStream stream in trackedStreams.ToArray())
            {
                stream.ChannelCountChanged -= OnTrackedStreamChannelCountChanged;
            }
            trackedStreams.Clear();
            trackedLinkTypes.Clear();
        }

        /// <summary>
        /// Moves the remote panel object at oldIndex to newIndex (the order of a selector's
        /// channels); the tree follows through the removed and added events.
        /// </summary>
        public virtual void ChangeRemoteIndex(int oldIndex, int newIndex)
        {
            if (oldIndex == newIndex || oldIndex < 0 || oldIndex >= remotePanelObjects.Count
                || newIndex < 0 || newIndex >= remotePanelObjects.Count)
                return;
            RemotePanelObject remote = remotePanelObjects[oldIndex];
            remotePanelObjects.RemoveAt(oldIndex);
            RemotePanelObjectRemoved?.Invoke(this, new RemotePanelObjectEventArgs(this, remote, oldIndex));
            remotePanelObjects.Insert(newIndex, remote);
            RemotePanelObjectAdded?.Invoke(this, new RemotePanelObjectEventArgs(this, remote, newIndex));
        }

        /// <summary>
        /// A link to a digital stream follows its channels: channels that the stream gains are
        /// linked with the same link type, and channels that it loses are unlinked.
        /// </summary>
        public bool TryBindDStreamTracking(object target, LinkType linkType)
        {
            DigitalStream stream = target as DigitalStream;
            if (stream == null || trackedStreams.Contains(stream))
                return false;
            trackedStreams.Add(stream);
            trackedLinkTypes[stream] = linkType;
            stream.ChannelCountChanged += OnTrackedStreamChannelCountChanged;
            return true;
        }

        private void OnTrackedStreamChannelCountChanged(object sender, DigitalStream.ChannelCountChangedEventArgs args)
        {
            DigitalStream stream = sender as DigitalStream;
            LinkType linkType;
            if (stream == null || !trackedLinkTypes.TryGetValue(stream, out linkType))
                return;
            if (args.Removed != null)
            {
                foreach (IONode node in args.Removed)
                {
                    RemoveRemoteNode(node);
                }
            }
            if (args.Added != null)
            {
                foreach (IONode node in args.Added)
                {
                    AddRemoteNode(node, linkType);
                }
            }
        }

        #endregion

        #region Link rules

        /// <summary>
        /// Whether the object may be linked to this property: the owner may decide; otherwise the
        /// definition must name the object's class among its linkable objects.
        /// </summary>
        public virtual bool CanLink(ICreatorObject srcObj)
        {
            if (srcObj == null || srcObj == OwnerObject || srcObj == this)
                return false;
            ICreatorPropertyCanLinkOverride linkOverride = OwnerObject as ICreatorPropertyCanLinkOverride;
            if (linkOverride != null)
                return linkOverride.CanLink(this, srcObj);
            if (srcObj is CreatorProperty)
            {
                CreatorProperty srcProperty = (CreatorProperty)srcObj;
                return GetLinkablePropNames(srcProperty.OwnerObject, LinkType.CONTROL).Contains(srcProperty.Name)
                    || GetLinkablePropNames(srcProperty.OwnerObject, LinkType.SNAPSHOT).Contains(srcProperty.Name);
            }
            return GetLinkablePropNames(srcObj, LinkType.CONTROL).Length > 0
                || GetLinkablePropNames(srcObj, LinkType.SNAPSHOT).Length > 0;
        }

        public virtual bool CanLink(ICreatorObject[] srcObjects)
        {
            if (srcObjects == null || srcObjects.Length == 0)
                return false;
            if (!AllowMultiObjectLink && srcObjects.Length > 1)
                return false;
            return srcObjects.All(CanLink);
        }

        /// <summary>
        /// The names of the properties of srcObject that may be linked with the given link type:
        /// those that the matching linkable-object entries of the definition allow (every
        /// property when an entry names none), less the denied ones; numbered properties only up
        /// to the entry's limit.
        /// </summary>
        public virtual string[] GetLinkablePropNames(ICreatorObject srcObject, LinkType linkType)
        {
            if (srcObject == null)
                return new string[0];
            List<LinkableObjectInfo> infoList = linkType.IsSnapshot() ? Info.LinkableSnapshotInfoList : Info.LinkableControlInfoList;
            if (linkType.IsDiscrete())
                infoList = Info.LinkableControlInfoList;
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
                IEnumerable<string> names = allowed.Length > 0 ? allowed : GetPropertyNamesOf(srcObject);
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

        private static IEnumerable<string> GetPropertyNamesOf(ICreatorObject obj)
        {
            AbstractNode node = obj as AbstractNode;
            if (node != null)
                return node.PropertyNames;
            CreatorProperty property = obj as CreatorProperty;
            if (property != null)
                return new[] { property.Name };
            return new string[0];
        }

        protected virtual LinkType GetLinkType(ICreatorObject obj)
        {
            return GetLinkType(obj, false);
        }

        /// <summary>
        /// The link type that the definition gives for the object: control when it only offers
        /// control properties, snapshot when it only offers snapshot ones; when it offers both,
        /// control.
        /// </summary>
        protected virtual LinkType GetLinkType(ICreatorObject obj, bool hideDiscrete)
        {
            if (obj is CreatorProperty)
                return GetLinkType((CreatorProperty)obj);
            bool control = GetLinkablePropNames(obj, LinkType.CONTROL).Length > 0;
            bool snapshot = GetLinkablePropNames(obj, LinkType.SNAPSHOT).Length > 0;
            if (control)
                return LinkType.CONTROL;
            if (snapshot)
                return LinkType.SNAPSHOT;
            if (obj is PanelObject)
                return obj is ParameterSet ? LinkType.SNAPSHOT : LinkType.CONTROL;
            return LinkType.UNKNOWN;
        }

        protected virtual LinkType GetLinkType(CreatorProperty srcProperty)
        {
            if (srcProperty == null)
                return LinkType.UNKNOWN;
            if (GetLinkablePropNames(srcProperty.OwnerObject, LinkType.CONTROL).Contains(srcProperty.Name))
                return LinkType.CONTROL;
            if (GetLinkablePropNames(srcProperty.OwnerObject, LinkType.SNAPSHOT).Contains(srcProperty.Name))
                return LinkType.SNAPSHOT;
            return LinkType.UNKNOWN;
        }

        #endregion

        #region Tree

        public virtual CreatorTreeNode CreateTreeNode()
        {
            return CreateTreeNode((AbstractNode)null);
        }

        public virtual CreatorTreeNode CreateTreeNode(AbstractNode srcNode = null)
        {
            if (!BrowsableTree)
                return null;
            return new CreatorPropertyTreeNode(this, true);
        }

        public virtual CreatorTreeNode CreateTreeNode(CreateTreeProps createProps)
        {
            return CreateTreeNode((AbstractNode)null);
        }

        #endregion

        /// <summary>
        /// A property is itself only: the descriptor's equality (same name and type) would make
        /// the same-named properties of two nodes one key in the lists and maps of links.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return Name + "=" + GetValueString();
        }
    }
}
