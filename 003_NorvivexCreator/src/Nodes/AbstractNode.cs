using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Northwoods.Go;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;
using RemotePanelObject = Norvivex.Creator.PanelObjects.RemotePanelObject;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A block of the design: a module, an I/O stream or a device. It is made from its node
    /// definition in the configuration (NodeInfo): the properties come from the definition's
    /// property list, the ports from its port lists. A property change goes first to
    /// OnBeforePropertyValueChange, which may alter or cancel it, and then to
    /// OnPropertyValueChanged, which raises the node's events for the forms and the tree.
    /// The pieces: AbstractNode.cs (making and properties), .2.cs (ports and drawing),
    /// .3.cs (netlist), .4.cs (menus, forms, tree and copy).
    /// </summary>
    public partial class AbstractNode : GoNode, ManagedObject, ICreatorObject, IZOrderable
    {
        /// <summary>Name of the single bank of the older property model.</summary>
        public const string DefaultBankName = "Default";

        public const string PROP_TITLE = "title";
        public const string PROP_LABEL = "label";
        public const string PROP_NODE_ID = "nodeID";

        private CreatorPropertyCollection properties = new CreatorPropertyCollection();
        private NetworkNode ownerDSP;
        private string titleString;
        private bool initialized;

        public event CreatorPropertyEventHandler PropertyValueChanged;
        /// <summary>The same change for the older handlers: the event target is the changed property's model.</summary>
        public event NodeEventHandler NodePropertyValueChanged;
        /// <summary>Before the label changes; a handler may alter the new text or cancel.</summary>
        public event EventHandler<TextChangingEventArgs> LabelValueChanging;
        public event CreatorPropertyEventHandler LabelValueChanged;
        public event CreatorPropertyEventHandler TitleValueChanged;
        public event CreatorPropertyEventHandler PropertyReadOnlyChanged;
        public event CreatorPropertyEventHandler PropertyBrowsableChanged;

        public AbstractNode()
        {
            AllowAddToTimer = true;
            AllowAddToGroup = true;
            AllowAddToParameterSet = true;
            Resizable = false;
            Reshapable = false;
        }

        #region Making

        /// <summary>
        /// Makes the node of the definition's class and builds it for the definition; null when the
        /// class is not found.
        /// </summary>
        public static AbstractNode CreateInstance(NodeInfo nodeInfo, NetworkNode ownerDSP = null)
        {
            if (nodeInfo == null)
                return null;
            Type type = FindNodeType(nodeInfo.ClassName);
            if (type == null || !typeof(AbstractNode).IsAssignableFrom(type) || type.IsAbstract)
            {
                ApplicationLog.Debug("AbstractNode", "No node class " + nodeInfo.ClassName);
                return null;
            }
            AbstractNode node = (AbstractNode)Activator.CreateInstance(type, true);
            node.InitializeNode(nodeInfo, ownerDSP);
            return node;
        }

        /// <summary>
        /// Makes a node whose definition has a variable channel count with count channels: the
        /// port lists that the definition has get count ports.
        /// </summary>
        public static AbstractNode CreateVariableInstance(NodeInfo nodeInfo, NetworkNode ownerDSP, int count)
        {
            if (nodeInfo == null)
                return null;
            NodeInfo info = nodeInfo.Clone(
                nodeInfo.LeftPortInfo != null ? count : 0,
                nodeInfo.RightPortInfo != null ? count : 0,
                nodeInfo.TopPortInfo != null ? nodeInfo.TopPortInfo.Count : 0,
                nodeInfo.BottomPortInfo != null ? nodeInfo.BottomPortInfo.Count : 0);
            return CreateInstance(info, ownerDSP);
        }

        /// <summary>
        /// Makes a node that lives inside a device without a block on the drawing (a hidden
        /// channel of a stream).
        /// </summary>
        public static AbstractNode CreateHideableNodeInstance(NodeInfo nodeInfo, NetworkNode ownerDSP, bool hidden = false)
        {
            AbstractNode node = CreateInstance(nodeInfo, ownerDSP);
            if (node != null)
            {
                node.Visible = !hidden;
                node.Printable = !hidden;
            }
            return node;
        }

        private static Type FindNodeType(string className)
        {
            if (string.IsNullOrEmpty(className))
                return null;
            Type type = typeof(AbstractNode).Assembly.GetType(className, false);
            if (type != null)
                return type;
            string shortName = className.Substring(className.LastIndexOf('.') + 1);
            return typeof(AbstractNode).Assembly.GetTypes().FirstOrDefault(t => t.Name == shortName && typeof(AbstractNode).IsAssignableFrom(t));
        }

        /// <summary>
        /// Builds the node for its definition: properties, ports, title and label, then the
        /// subclass's own parts (InitializeSubNode).
        /// </summary>
        public virtual void InitializeNode(NodeInfo nodeInfo, NetworkNode ownerDSP)
        {
            NodeInfo = nodeInfo;
            this.ownerDSP = ownerDSP;
            InitializeNode();
        }

        public void InitializeNode()
        {
            if (NodeInfo == null)
                return;
            Initializing = true;
            try
            {
                CreatePropertyList();
                InitProperties();
                InitializeGraphics();
                InitializeSubNode();
            }
            finally
            {
                Initializing = false;
            }
            initialized = true;
            LayoutChildren(null);
        }

        /// <summary>Parts that a subclass adds after properties and ports exist.</summary>
        protected virtual void InitializeSubNode()
        {
        }

        /// <summary>Last step of the older building (InitializeNode with a type number), after the view added the block.</summary>
        public virtual void InitializeSubClass()
        {
        }

        /// <summary>The Set Properties command: the device settings of the block (a dialog of the subclass).</summary>
        public virtual void SetProperties()
        {
        }

        /// <summary>Sets the title from the definition when the node has none yet.</summary>
        protected virtual void InitProperties()
        {
            CreatorProperty title = GetProperty(PROP_TITLE);
            if (title != null && string.IsNullOrEmpty(title.GetValue() as string))
            {
                title.SetValue(null, CreateTitleText(), false, false, false, false);
            }
        }

        /// <summary>Whether the node is built (InitializeNode ran).</summary>
        public bool IsInitialized
        {
            get { return initialized; }
        }

        #endregion

        #region Definition

        public NodeInfo NodeInfo { get; protected set; }

        public int TypeNumber
        {
            get { return NodeInfo != null ? NodeInfo.TypeNumber : 0; }
        }

        public int type_number
        {
            get { return TypeNumber; }
        }

        public string HelpPage
        {
            get
            {
                if (NodeInfo == null)
                    return string.Empty;
                if (NodeInfo.HelpLookup != null && OwnerDSP != null)
                {
                    string page = NodeInfo.HelpLookup.Get(OwnerDSP.GetType(), OwnerDSP.TypeNumber);
                    if (!string.IsNullOrEmpty(page))
                        return page;
                }
                return NodeInfo.HelpPage ?? string.Empty;
            }
        }

        /// <summary>The device (DSP) that runs this node; null for a device itself.</summary>
        public virtual NetworkNode OwnerDSP
        {
            get { return ownerDSP; }
            set
            {
                if (ownerDSP == value)
                    return;
                ownerDSP = value;
                RaiseOwnerDspChanged();
            }
        }

        /// <summary>The device of the node: the node itself for a device, else its owner.</summary>
        public NetworkNode NetworkNode
        {
            get { return this as NetworkNode ?? OwnerDSP; }
        }

        public NetworkNode ParentESP
        {
            get { return OwnerDSP; }
            set { OwnerDSP = value; }
        }

        /// <summary>The node ID (six digits) that the netlist and the project file use.</summary>
        public string NodeID
        {
            get
            {
                CreatorProperty prop = GetProperty(PROP_NODE_ID);
                return prop != null ? prop.GetValue() as string : null;
            }
            set
            {
                CreatorProperty prop = GetProperty(PROP_NODE_ID);
                if (prop != null)
                    prop.SetValue(null, value, false, false, false, false);
            }
        }

        /// <summary>The title shown in the block's head; taken from the title property when there is one.</summary>
        public virtual string TitleString
        {
            get
            {
                CreatorProperty prop = GetProperty(PROP_TITLE);
                string title = prop != null ? prop.GetValue() as string : null;
                return string.IsNullOrEmpty(title) ? titleString ?? CreateTitleText() : title;
            }
            set
            {
                titleString = value;
                CreatorProperty prop = GetProperty(PROP_TITLE);
                if (prop != null)
                    prop.SetValue(value);
                else
                    UpdateTitleText();
            }
        }

        /// <summary>The title that the definition gives the block.</summary>
        public virtual string CreateTitleText()
        {
            if (NodeInfo != null && NodeInfo.TitleInfo != null && NodeInfo.TitleInfo.Text != null)
                return NodeInfo.TitleInfo.Text;
            return GetType().Name;
        }

        /// <summary>The name that the user gave the node (its label property).</summary>
        public virtual string LabelString
        {
            get
            {
                CreatorProperty prop = GetProperty(PROP_LABEL);
                return prop != null ? prop.GetValueString() : null;
            }
            set { SetPropertyValue(PROP_LABEL, value); }
        }

        /// <summary>The label as the device shows it: at most 31 characters.</summary>
        public string NameForDevice
        {
            get
            {
                string label = LabelString ?? string.Empty;
                return label.Length > 31 ? label.Substring(0, 31) : label;
            }
        }

        public override string Text
        {
            get { return LabelString ?? base.Text; }
            set
            {
                CreatorProperty prop = GetProperty(PROP_LABEL);
                if (prop != null)
                    prop.SetValue(value);
                else
                    base.Text = value;
            }
        }

        /// <summary>Whether a label must differ from the labels of the other nodes of its kind.</summary>
        public virtual bool RequiresUniqueName
        {
            get { return false; }
        }

        public virtual bool CanRename()
        {
            return GetProperty(PROP_LABEL) != null && !IsOnline;
        }

        /// <summary>
        /// Checks a new label before it is taken; returns the text of the fault, or null when the
        /// label may be used.
        /// </summary>
        public virtual string ValidateNewLabel(CreatorPropertyEventArgs args)
        {
            string label = args.NewValue as string;
            if (RequiresUniqueName && label != null)
            {
                foreach (AbstractNode node in GetProjectNodes())
                {
                    if (node != this && node.GetType() == GetType() && node.LabelString == label)
                        return "The label \"" + label + "\" is already used.";
                }
            }
            return null;
        }

        /// <summary>
        /// A label that no other node of the project has: the text itself, or the text with the
        /// first free number after it.
        /// </summary>
        public string MakeUniqueName(string text)
        {
            HashSet<string> used = new HashSet<string>(GetProjectNodes().Where(n => n != this).Select(n => n.LabelString).Where(l => l != null));
            if (!used.Contains(text))
                return text;
            string stem = text.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            for (int i = 1; ; i++)
            {
                string candidate = stem + i;
                if (!used.Contains(candidate))
                    return candidate;
            }
        }

        public bool AllowAddToTimer { get; set; }
        public bool AllowAddToGroup { get; set; }
        public bool AllowAddToParameterSet { get; set; }
        public bool LockedNodeLinkEvent { get; set; }
        /// <summary>True while the node is being built or loaded: changes raise no events.</summary>
        public bool Initializing { get; set; }

        #endregion

        #region Properties

        /// <summary>The node's properties, in the order of the definition.</summary>
        public CreatorPropertyCollection Properties
        {
            get { return properties; }
        }

        /// <summary>The collection that CreatePropertyList fills; setting it binds the node to each property.</summary>
        protected CreatorPropertyCollection PropertiesList
        {
            get { return properties; }
            set
            {
                properties = value ?? new CreatorPropertyCollection();
                foreach (CreatorProperty prop in properties)
                {
                    RebindPropertyEvents(prop);
                }
            }
        }

        public string[] PropertyNames
        {
            get { return properties.GetPropertyNames(); }
        }

        /// <summary>Makes the properties of the definition: the node's list and those of every bank.</summary>
        protected virtual void CreatePropertyList()
        {
            List<CreatorPropertyInfo> infos = new List<CreatorPropertyInfo>(NodeInfo.CreatorPropertyInfoList);
            for (int bank = 0; bank < NodeInfo.BankCount; bank++)
            {
                infos.AddRange(NodeInfo.GetBankPropertyInfoList(bank));
            }
            PropertiesList = MakeProperties(infos.ToArray());
        }

        protected virtual CreatorPropertyCollection MakeProperties(CreatorPropertyInfo[] nodePropertyInfoList)
        {
            CreatorPropertyCollection collection = new CreatorPropertyCollection();
            if (nodePropertyInfoList == null)
                return collection;
            foreach (CreatorPropertyInfo info in nodePropertyInfoList)
            {
                NodeProperty prop = MakeProperty(info);
                if (prop != null)
                    collection.Add(prop);
                // Bound here too: bank properties reach the node's list by AddRange, not by PropertiesList.
                RebindPropertyEvents(prop);
            }
            return collection;
        }

        protected virtual NodeProperty MakeProperty(CreatorPropertyInfo info)
        {
            return NodeProperty.CreateInstance(this, info);
        }

        /// <summary>Adds a property made later (for example for a new channel) and binds the node to it.</summary>
        public void AddClonedProperty(CreatorProperty property)
        {
            if (property == null)
                return;
            properties.Add(property);
            RebindPropertyEvents(property);
        }

        /// <summary>Binds the node's change handlers to the property, once.</summary>
        public void RebindPropertyEvents(CreatorProperty property)
        {
            if (property == null)
                return;
            property.ValueChanging -= OnPropertyValueChanging;
            property.ValueChanged -= OnPropertyValueChangedInternal;
            property.ReadOnlyChanged -= OnPropertyReadOnlyChanged;
            property.BrowsableChanged -= OnPropertyBrowsableChanged;
            property.ValueChanging += OnPropertyValueChanging;
            property.ValueChanged += OnPropertyValueChangedInternal;
            property.ReadOnlyChanged += OnPropertyReadOnlyChanged;
            property.BrowsableChanged += OnPropertyBrowsableChanged;
        }

        /// <summary>Binds the node's change handlers to every property again.</summary>
        public void RebindAllPropertyEvents()
        {
            foreach (CreatorProperty prop in properties)
            {
                RebindPropertyEvents(prop);
            }
        }

        public virtual CreatorProperty GetProperty(string propertyName)
        {
            return properties[propertyName];
        }

        public bool TryGetProperty(string propertyName, out CreatorProperty property)
        {
            property = GetProperty(propertyName);
            return property != null;
        }

        /// <summary>The properties as the property grid and the tree editors take them.</summary>
        public PropertyDescriptorCollection GetProperties()
        {
            return new PropertyDescriptorCollection(properties.ToArray());
        }

        /// <summary>The class name of the block's definition.</summary>
        public string GetClassName()
        {
            return NodeInfo != null && NodeInfo.ClassName != null ? NodeInfo.ClassName : GetType().FullName;
        }

        public static CreatorProperty FindProperty(CreatorPropertyCollection properties, string propertyName)
        {
            return properties != null ? properties[propertyName] : null;
        }

        /// <summary>Sets the value of the named property of a collection; a missing property is skipped.</summary>
        public static void SetPropertyValue(CreatorPropertyCollection properties, string propertyName, object value)
        {
            CreatorProperty property = FindProperty(properties, propertyName);
            if (property != null)
                property.SetValue(value);
        }

        /// <summary>The property with the given netlist indexes; null when none has them.</summary>
        public virtual CreatorProperty FindProperty(string netListIndex1, string netListIndex2 = null, string netlistIndex3 = null)
        {
            foreach (CreatorProperty prop in properties)
            {
                if (prop.NetListIndex1 == netListIndex1
                    && (netListIndex2 == null || prop.NetListIndex2 == netListIndex2)
                    && (netlistIndex3 == null || prop.NetListIndex3 == netlistIndex3))
                    return prop;
            }
            return null;
        }

        /// <summary>The value of the property with the name; setting it changes the property.</summary>
        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            set { SetPropertyValue(propertyName, value); }
        }

        /// <summary>The older form with a bank name; the properties have one (default) bank.</summary>
        public object this[string bankName, string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
            set { SetPropertyValue(propertyName, value); }
        }

        public object GetPropertyValue(string propertyName)
        {
            CreatorProperty prop = GetProperty(propertyName);
            return prop != null ? prop.GetValue() : null;
        }

        public void SetPropertyValue(string propertyName, object value)
        {
            CreatorProperty prop = GetProperty(propertyName);
            if (prop != null)
                prop.SetValue(value);
        }

        /// <summary>Sets a value of the older bank model; the bank is the default one.</summary>
        protected virtual void SetPropertyValue(string bankName, string propName, object value, object changeBy)
        {
            SetPropertyValue(propName, value);
        }

        public void SetPropertyReadOnly(string propertyName, bool readOnly)
        {
            CreatorProperty prop = GetProperty(propertyName);
            if (prop != null)
                prop.ReadOnly = readOnly;
        }

        public void SetPropertyBrowsable(string propertyName, bool browsable)
        {
            CreatorProperty prop = GetProperty(propertyName);
            if (prop != null)
                prop.Browsable = browsable;
        }

        /// <summary>Takes the values of the same-named properties (copy and paste of parameters).</summary>
        public virtual void CopyPropertiesFrom(CreatorPropertyCollection fromCol, bool labelCopy)
        {
            if (fromCol == null)
                return;
            foreach (CreatorProperty from in fromCol)
            {
                CreatorProperty to = GetProperty(from.Name);
                if (to == null || to == from)
                    continue;
                if (from.Name == PROP_LABEL)
                {
                    if (labelCopy)
                        to.SetValue(from.GetValue());
                    continue;
                }
                if (from.Name == PROP_NODE_ID || from.Name == PROP_TITLE || !to.AllowCopy)
                    continue;
                to.CopyFrom(from);
            }
        }

        /// <summary>Puts every property back to the value of its definition.</summary>
        public void ClearPropertyUseToDefault()
        {
            foreach (CreatorProperty prop in properties)
            {
                if (prop.Name != PROP_LABEL && prop.Name != PROP_NODE_ID && prop.Name != PROP_TITLE && prop.Info.Value != null)
                    prop.SetValue(prop.Info.Value);
            }
        }

        private void OnPropertyValueChanging(object sender, CreatorPropertyEventArgs args)
        {
            if (args.Property != null && args.Property.Name == PROP_LABEL)
            {
                string fault = ValidateNewLabel(args);
                if (fault != null)
                {
                    args.Cancel = true;
                    ApplicationLog.Debug("AbstractNode", fault);
                    return;
                }
                if (LabelValueChanging != null)
                {
                    TextChangingEventArgs textArgs = new TextChangingEventArgs(args.OldValue as string, args.NewValue as string);
                    LabelValueChanging(this, textArgs);
                    if (textArgs.Cancel)
                    {
                        args.Cancel = true;
                        return;
                    }
                    args.NewValue = textArgs.NewValue;
                }
            }
            OnBeforePropertyValueChange(sender, args);
        }

        /// <summary>The label changed: the block shows it and raises LabelValueChanged.</summary>
        protected void OnLabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            UpdateLabelText();
            LabelValueChanged?.Invoke(this, args);
        }

        /// <summary>The title changed: the block shows it and raises TitleValueChanged.</summary>
        protected void OnTitleValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            UpdateTitleText();
            TitleValueChanged?.Invoke(this, args);
        }

        private void OnPropertyValueChangedInternal(object sender, CreatorPropertyEventArgs args)
        {
            OnPropertyValueChanged(sender, args);
        }

        /// <summary>Sees a change before it is made; may alter args.NewValue or set args.Cancel.</summary>
        protected virtual void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
        }

        /// <summary>
        /// After a change: redraws the label or title, the port shapes when asked, and raises
        /// PropertyValueChanged (and LabelValueChanged or TitleValueChanged).
        /// </summary>
        protected virtual void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.Property == null)
                return;
            string name = args.Property.Name;
            if (name == PROP_LABEL)
                OnLabelValueChanged(sender, args);
            else if (name == PROP_TITLE)
                OnTitleValueChanged(sender, args);
            if (args.RefreshPortShape && !Initializing && !IsFlashback)
                UpdatePortShape();
            PropertyValueChanged?.Invoke(this, args);
            if (NodePropertyValueChanged != null)
            {
                NodeEventArgs nodeArgs = new NodeEventArgs(NodeEventType.PROP_CHANGED);
                nodeArgs.EventTarget = new PropertyModel(this, DefaultBankName, name);
                nodeArgs.OldValue = args.OldValue;
                nodeArgs.NewValue = args.NewValue;
                NodePropertyValueChanged(this, nodeArgs);
            }
        }

        protected void OnPropertyReadOnlyChanged(object sender, CreatorPropertyEventArgs args)
        {
            PropertyReadOnlyChanged?.Invoke(this, args);
        }

        private void OnPropertyBrowsableChanged(object sender, CreatorPropertyEventArgs args)
        {
            PropertyBrowsableChanged?.Invoke(this, args);
        }

        #endregion

        #region Links (ICreatorObject)

        /// <summary>The links that the node's properties hold to other objects.</summary>
        public RemoteProperty[] GetRemoteProperties()
        {
            return properties.SelectMany(p => p.GetRemoteProperties()).ToArray();
        }

        /// <summary>The links of the node's properties to the properties of one object.</summary>
        public RemoteProperty[] GetRemoteProperties(ICreatorObject srcOwner)
        {
            return properties.SelectMany(p => p.GetRemoteProperties(srcOwner)).ToArray();
        }

        public RemotePanelObject[] GetRemotePanelObjects()
        {
            return properties.SelectMany(p => p.GetRemotePanelObjects()).ToArray();
        }

        public virtual void RemoveRemoteObject(object remoteObject)
        {
            foreach (CreatorProperty prop in properties.ToArray())
            {
                prop.RemoveRemoteObject(remoteObject);
            }
        }

        /// <summary>Moves a link of the property from one place of its list to another.</summary>
        public virtual void ChangeRemoteIndex(string propName, int oldIndex, int newIndex)
        {
            CreatorProperty prop = GetProperty(propName);
            if (prop != null)
                prop.ChangeRemoteIndex(oldIndex, newIndex);
        }

        /// <summary>Whether this node and the other may share labels (label propagation).</summary>
        public virtual bool IsLabelCompatibleTypeTo(ICreatorObject other)
        {
            return other != null && other.GetType() == GetType();
        }

        /// <summary>Whether the node may be a member of a group with the other node.</summary>
        public virtual bool IsGroupCompatible(AbstractNode otherNode)
        {
            return otherNode != null && otherNode.GetType() == GetType() && otherNode.TypeNumber == TypeNumber;
        }

        #endregion

        #region Project

        /// <summary>The nodes of the open project; empty when no project is open.</summary>
        public static AbstractNode[] GetProjectNodes()
        {
            IDEForm form = IDEForm.Instance;
            if (form == null)
                return new AbstractNode[0];
            return form.GetAbstractNodes();
        }

        /// <summary>The nodes of the open project and the nodes inside their devices.</summary>
        public static AbstractNode[] GetProjectAllObject()
        {
            List<AbstractNode> result = new List<AbstractNode>();
            foreach (AbstractNode node in GetProjectNodes())
            {
                result.Add(node);
                NetworkNode device = node as NetworkNode;
                if (device != null)
                    result.AddRange(device.GetAbstractNodes<AbstractNode>().Where(n => !result.Contains(n)));
            }
            return result.ToArray();
        }

        /// <summary>Whether the project is online (connected to its devices).</summary>
        protected static bool IsOnline
        {
            get { return IDEForm.Instance != null && IDEForm.Instance.IsOnline; }
        }

        /// <summary>Called when the project goes online or offline.</summary>
        public virtual void OnOnlineStateChange(bool online)
        {
            foreach (CreatorProperty prop in properties)
            {
                if (prop.Info.HasDynamicReadOnly)
                    continue;
                if (prop.Name == PROP_LABEL)
                    prop.ReadOnly = online || prop.Info.ReadOnly;
            }
        }

        /// <summary>The node left its drawing (it was removed or deleted).</summary>
        public event Views.GraphDocEventHandler NodeRemoved;

        protected override void OnLayerChanged(GoLayer layer)
        {
            base.OnLayerChanged(layer);
            if (layer == null)
                NodeRemoved?.Invoke(this, new Views.GraphDocEventArgs(this));
        }

        /// <summary>The names of the node's properties, in the order of the definition.</summary>
        public string[] GetPropertyNames()
        {
            return PropertyNames;
        }

        /// <summary>Steps after the project file is read (links and counts that need every node).</summary>
        public virtual void PostLoadSetup()
        {
        }

        /// <summary>Steps before the project file is written.</summary>
        public virtual void PreStoreSetup()
        {
        }

        /// <summary>Links the node to its partners when it is placed (for example a stream to its device).</summary>
        public virtual void CreateAutomaticAssociation()
        {
        }

        /// <summary>Whether the node is switched out (bypassed) on the device.</summary>
        protected virtual bool IsBypassed
        {
            get { return false; }
        }

        /// <summary>Whether a block can be addressed through the SoIP address of its device.</summary>
        public virtual bool IsSoIPAddressable
        {
            get { return false; }
        }

        /// <summary>Releases forms, windows and links of the node when it is removed.</summary>
        public virtual void Dispose()
        {
            CloseAllForms();
            foreach (CreatorProperty prop in properties)
            {
                prop.ClearRemoteObject();
            }
        }

        #endregion

        #region Z order (IZOrderable)

        public virtual int ZIndex
        {
            set
            {
                GoLayer layer = Layer;
                if (layer == null)
                    return;
                List<GoObject> others = layer.CopyArray().Where(o => o != this).ToList();
                int index = Math.Max(0, Math.Min(value, others.Count));
                layer.MoveAfter(index == 0 ? null : others[index - 1], this);
            }
            get
            {
                GoLayer layer = Layer;
                if (layer == null)
                    return -1;
                int index = 0;
                foreach (GoObject obj in layer)
                {
                    if (obj == this)
                        return index;
                    index++;
                }
                return -1;
            }
        }

        public virtual bool FrontPreferred { get; set; }

        public virtual bool BackPreferred { get; set; }

        public virtual void BringToFront()
        {
            GoLayer layer = Layer;
            if (layer != null)
                layer.MoveToFront(this, true);
        }

        public virtual void SendToBack()
        {
            GoLayer layer = Layer;
            if (layer != null)
                layer.MoveToFront(this, false);
        }

        #endregion
    }
}
