/*
 * Binds one named property in a bank of a node, or of another target object, to a model that can
 * read and write its live value, remember a preset and restore it, and be saved and loaded. The
 * target is an explicit object or, when none is set, the node. Flat-array storage and
 * SerializeTypePreset save its kind and id (PartID for nodes, Index for groups, presets and
 * parameter sets), and on load AppProject resolves them back to an object. SerializeNormal instead
 * saves node and target as serializer references that are filled in later through Solver. Extra
 * flags and connection data live in a string-keyed options table.
 */
namespace Norvivex.Creator.Nodes
{
    public class PropertyModel : Norvivex.Creator.General.ManagedObject, System.ICloneable
    {
        /// <summary>
        /// Offsets of each field within one model's run of slots in a flat ArrayList.
        /// StoreDataToArray appends in this order and StorefromArray reads it back.
        /// </summary>
        private const int StoreIndex_BankName = 0;
        private const int StoreIndex_PropertyName = 1;
        private const int StoreIndex_MapType = 2;
        private const int StoreIndex_TargetID = 3;
        private const int StoreIndex_AttachType = 4;
        private const int StoreIndex_PresetValue = 5;
        /// <summary>
        /// Number of slots one model occupies in the flat array.
        /// </summary>
        private const int StoreDataCount = 6;
        /// <summary>
        /// Owning node whose bank/property indexer Value reads and writes; also the fallback for
        /// Target.
        /// </summary>
        private AbstractNode node;
        private string bank;

        /// <summary>
        /// Copies every field, then gives the copy its own options table so flags set on one do not
        /// show on the other; node, target and preset value stay shared.
        /// </summary>
        public object Clone()
        {
            PropertyModel result = (PropertyModel)base.MemberwiseClone();
            result.options = (System.Collections.Hashtable)result.options.Clone();
            return result;
        }
        private string propertyName = null;
        private object presetValue = null;
        /// <summary>
        /// Explicit target; when null, Target falls back to node.
        /// </summary>
        private object target = null;
        /// <summary>
        /// Holds flags such as ShowParent, ShowValue and Update, and the srcNode/srcBank/srcProp
        /// keys read by Disconnect.
        /// </summary>
        private System.Collections.Hashtable options = new System.Collections.Hashtable();
        /// <summary>
        /// Mapping kind; a new model starts as NODE.
        /// </summary>
        private MAPTYPE map = MAPTYPE.NODE;
        private NodeEventHandler updater = null;
        /// <summary>
        /// Last known target id and kind. They are kept so the values survive when Target is null
        /// or of another type, for example after a load whose target could not be resolved.
        /// </summary>
        public string m_strTargetID = null;
        public string m_strAttachType = null;

        public PropertyModel()
        {
        }

        public PropertyModel(object target)
        {
            this.target = target;
        }

        public PropertyModel(AbstractNode node, string bankName, string propertyName)
        {
            this.node = node;
            this.bank = bankName;
            this.PropertyName = propertyName;
        }

        public PropertyModel(AbstractNode node, string bankName)
        {
            this.node = node;
            this.bank = bankName;
        }

        public PropertyModel(string bankName, string propertyName)
        {
            this.bank = bankName;
            this.PropertyName = propertyName;
        }

        /// <summary>
        /// Assigns every field first, then asks AppProject to resolve the kind and id to an object.
        /// Success means Target is non-null after the lookup; because Target falls back to node, a
        /// null lookup still succeeds when node was already set. Any exception returns false, and
        /// the fields assigned before it are kept.
        /// </summary>
        public bool InitializefromData(string strBankName, string strPropertyName, MAPTYPE MapType, string strTargetID, string strAttachType, object PresetData)
        {
            bool bsucceed = false;

            try
            {
                bank = strBankName;
                propertyName = strPropertyName;
                map = MapType;
                m_strTargetID = strTargetID;
                m_strAttachType = strAttachType;
                presetValue = PresetData;

                this.Target = Norvivex.Creator.General.AppProject.Instance.GetTargetObject(strAttachType, strTargetID);

                bsucceed = (this.Target == null) ? false : true;

                // Keeps Value working when the resolved target is itself a node.
                if (this.Target is AbstractNode)
                {
                    node = (AbstractNode)this.Target;
                }
            }
            catch (System.Exception) { }

            return bsucceed;
        }

        public bool StorefromArray(System.Collections.ArrayList ArrayData, int iStartIndex)
        {
            // Example: iStartIndex 6 needs at least 12 items and reads slots 6 to 11.
            if (ArrayData.Count < iStartIndex + StoreDataCount)
            {
                return false;
            }

            // The four string slots are type-checked; the map-type slot is cast directly, and the
            // preset slot may hold anything, including null.
            if (!(ArrayData[iStartIndex + StoreIndex_BankName] is string))
            {
                return false;
            }

            if (!(ArrayData[iStartIndex + StoreIndex_PropertyName] is string))
            {
                return false;
            }

            if (!(ArrayData[iStartIndex + StoreIndex_TargetID] is string))
            {
                return false;
            }

            if (!(ArrayData[iStartIndex + StoreIndex_AttachType] is string))
            {
                return false;
            }

            return
                this.InitializefromData((string)ArrayData[iStartIndex + StoreIndex_BankName],
                (string)ArrayData[iStartIndex + StoreIndex_PropertyName], (MAPTYPE)ArrayData[iStartIndex + StoreIndex_MapType],
                (string)ArrayData[iStartIndex + StoreIndex_TargetID], (string)ArrayData[iStartIndex + StoreIndex_AttachType],
                ArrayData[iStartIndex + StoreIndex_PresetValue]);
        }

        /// <summary>
        /// Appends six items in StoreIndex order, so repeated calls lay several models end to end
        /// for StorefromArray. Reading PresetValue here may first capture the live value.
        /// </summary>
        public void StoreDataToArray(ref System.Collections.ArrayList ArrayData)
        {
            ArrayData.Add(this.bank);
            ArrayData.Add(this.propertyName);
            ArrayData.Add(this.map);
            ArrayData.Add(this.TargetID);
            ArrayData.Add(this.AttachType);
            ArrayData.Add(this.PresetValue);
        }

        public object PresetValue
        {
            get
            {
                // The first read with no preset captures the current Value as the preset. If that
                // throws, for example with no node, the preset stays null and the next read tries
                // again.
                if (this.presetValue == null)
                {
                    try
                    {
                        this.presetValue = Value;
                    }
                    catch (System.Exception) { }
                }
                return this.presetValue;
            }
            set
            {
                this.presetValue = value;
            }
        }

        public object Value
        {
            get
            {
                // Needs node to be set; bank and propertyName pick the entry.
                return node[bank, propertyName];
            }
            set
            {
                node[bank, propertyName] = value;
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public AbstractNode Node
        {
            get
            {
                return node;
            }
            set
            {
                node = value;
            }
        }

        public string Bank
        {
            get
            {
                return this.bank;
            }
            set
            {
                this.bank = value;
            }
        }

        public string PropertyName
        {
            get
            {
                return this.propertyName;
            }
            set
            {
                this.propertyName = value;
            }
        }
        public object Target
        {
            get
            {
                // An explicit target wins; otherwise the node is the target.
                if (this.target != null)
                    return target;
                return node;
            }
            set
            {
                this.target = value;
            }
        }
        public string TargetID
        {
            get
            {
                // Refreshes the cached id from the target's kind: PartID for a node, Index for a
                // group, preset or parameter set. For any other target, or none, the last stored
                // id is returned.
                if (this.Target is AbstractNode)
                {
                    AbstractNode node = (AbstractNode)this.Target;
                    m_strTargetID = node.PartID.ToString();
                }
                else if (this.Target is Norvivex.Creator.Groups.Group)
                {
                    Norvivex.Creator.Groups.Group group = (Norvivex.Creator.Groups.Group)this.Target;
                    m_strTargetID = group.Index.ToString();
                }
                else if (this.Target is Norvivex.Creator.Presets.Preset)
                {
                    Norvivex.Creator.Presets.Preset preset = (Norvivex.Creator.Presets.Preset)this.Target;
                    m_strTargetID = preset.Index.ToString();
                }
                else if (this.Target is Norvivex.Creator.ParameterSets.ParameterSet)
                {
                    Norvivex.Creator.ParameterSets.ParameterSet param = (Norvivex.Creator.ParameterSets.ParameterSet)this.Target;
                    m_strTargetID = param.Index.ToString();
                }
                return m_strTargetID;
            }
            set
            {
                m_strTargetID = value;
            }
        }
        public string AttachType
        {
            get
            {
                // Uses the same type tests as TargetID; this kind string is what gets saved and
                // later passed to GetTargetObject.
                if (this.Target is AbstractNode)
                {
                    m_strAttachType = "Node";
                }
                else if (this.Target is Norvivex.Creator.Groups.Group)
                {
                    m_strAttachType = "Group";
                }
                else if (this.Target is Norvivex.Creator.Presets.Preset)
                {
                    m_strAttachType = "Preset";
                }
                else if (this.Target is Norvivex.Creator.ParameterSets.ParameterSet)
                {
                    m_strAttachType = "ParameterSet";
                }

                return m_strAttachType;
            }
            set
            {
                m_strAttachType = value;
            }
        }
        public bool IsSnap
        {
            get
            {
                return map == MAPTYPE.SNAP;
            }
            set
            {
                // Setting false always writes NODE, so a model mapped as, say, DISCRETE_TOGGLE
                // becomes NODE rather than keeping its kind.
                map = value ? MAPTYPE.SNAP : MAPTYPE.NODE;
            }
        }
        public MAPTYPE MapType
        {
            get
            {
                return map;
            }
            set
            {
                map = value;
            }
        }
        public object this[string key]
        {
            get
            {
                // Missing keys read as null from the Hashtable.
                return options[key];
            }
            set
            {
                options[key] = value;
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public bool IsShowParent
        {
            get
            {
                // An unset flag means shown; a stored non-bool would make the cast throw.
                if (this["ShowParent"] == null)
                {
                    return true;
                }
                else
                {
                    return (bool)this["ShowParent"];
                }
            }
            set
            {
                this["ShowParent"] = value;
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public bool IsShowValue
        {
            get
            {
                // Same default as IsShowParent: an unset flag counts as true.
                if (this["ShowValue"] == null)
                {
                    return true;
                }
                else
                {
                    return (bool)this["ShowValue"];
                }
            }
            set
            {
                this["ShowValue"] = value;
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public bool IsUpdate
        {
            get
            {
                // Unlike the two show flags, an unset Update flag counts as false.
                bool val = (this["Update"] != null ? (bool)this["Update"] : false);
                return val;
            }
            set
            {
                this["Update"] = value;
            }
        }

        public void Flashback()
        {
            // Writes the preset field straight back to the node, bypassing the lazy capture in
            // PresetValue. A model whose preset was never set or read therefore restores null.
            object orgValue = this.presetValue;
            node[bank, propertyName] = orgValue;
        }
        public void Disconnect()
        {
            // Only a model with srcNode recorded in its options is disconnected. srcBank and
            // srcProp name the source entry, and this model is passed so the source can identify
            // the link.
            if (this["srcNode"] != null)
            {
                AbstractNode srcNode = (AbstractNode)this["srcNode"];
                srcNode.Disconnect((string)this["srcBank"], (string)this["srcProp"], this);
            }
        }
        public System.Windows.Forms.ContextMenu GetObjectContextMenu(System.Windows.Forms.Control frame, object item)
        {
            return null;
        }
        public void OnObjectDoubleClick(System.Windows.Forms.Control frame, Norvivex.Creator.General.ManagedObjectContainer item)
        {
            // The first branch opens Target; the second opens node and is reached when node is set
            // but an explicit non-node target overrides it.
            if (this.Target is AbstractNode)
            {
                AbstractNode.OpenAbstractNodeForm((AbstractNode)Target);
            }
            else if (node != null)
            {
                AbstractNode.OpenAbstractNodeForm(node);
            }
        }

        public void OnObjectChildDoublClick(System.Windows.Forms.Control frame, Norvivex.Creator.General.ManagedObjectContainer item, Norvivex.Creator.General.ManagedTreeNode[] children)
        {
        }

        public void OnObjectSelect(System.Windows.Forms.Control frame, Norvivex.Creator.General.ManagedObjectContainer item)
        {
            // A node takes precedence and is shown in the properties panel; otherwise selection is
            // forwarded to a target that is itself a managed object.
            if (node != null)
            {
                Norvivex.Creator.General.IDEForm.App.PropertiesPanel.ShowManagedObject(this.node);
            }
            else if (this.Target != null && this.Target is Norvivex.Creator.General.ManagedObject)
            {
                ((Norvivex.Creator.General.ManagedObject)this.Target).OnObjectSelect(frame, item);
            }
        }
        public void OnObjectCheckInTreeView(Norvivex.Creator.General.ManagedTreeView tree, Norvivex.Creator.General.ManagedTreeNode mnode)
        {
        }

        public Norvivex.Creator.General.ManagedTreeNode GetTreeList(PropertyModel prop)
        {
            // With no target and no node the cast yields null and the method returns null;
            // otherwise tree building is delegated to the target.
            Norvivex.Creator.General.ManagedObject managedObject = (Norvivex.Creator.General.ManagedObject)this.Target;
            if (managedObject != null)
            {
                return managedObject.GetTreeList(prop);
            }

            return null;
        }

        public void OnDropObject(System.Windows.Forms.Control frame, Norvivex.Creator.General.ManagedObjectContainer item, object droppedObj)
        {
            // Requires node; the node handles the drop for this model's bank and property.
            node.OnDropObject(frame, item, bank, PropertyName, droppedObj);
        }

        public void UpdateDefaultTreeOnObjectChange(Norvivex.Creator.General.ManagedTreeNode targetTree, Norvivex.Creator.General.ManagedObjectEventArgs args)
        {
            return;
        }

        public Norvivex.Creator.General.ManagedObject GetManagedObjectCopy()
        {
            return null;
        }

        public virtual bool CanDropData(System.Windows.Forms.IDataObject dragObject, Norvivex.Creator.General.ManagedTreeNode targetTreeNode)
        {
            // Delegates to the node, so node must be set.
            return this.Node.CanDropData(dragObject, targetTreeNode);
        }

        /// <summary>
        /// Callback for the deferred references registered in SerializeNormal; the prop tag stored
        /// on the reference decides which field receives the resolved object.
        /// </summary>
        public void Solver(Norvivex.Creator.General.OBJREF refpoint, object val)
        {
            if ((string)refpoint["prop"] == "node")
            {
                this.node = (AbstractNode)val;
            }
            else if ((string)refpoint["prop"] == "target")
            {
                this.target = val;
            }
        }

        public virtual void Serialize(Norvivex.Creator.General.CreatorSerializer Serializer)
        {
            this.SerializeTypePreset(Serializer);
        }

        public virtual void SerializeTypePreset(Norvivex.Creator.General.CreatorSerializer Serializer)
        {
            // The writer branch saves the target by kind and id rather than by reference, and the
            // reader branch resolves them again through AppProject.
            if (Serializer.Writer is System.Xml.XmlTextWriter)
            {
                System.Xml.XmlTextWriter writer = (System.Xml.XmlTextWriter)Serializer.Writer;
                writer.WriteStartElement("pm");
                writer.WriteAttributeString("class", this.GetType().FullName);
                // A target of any other type writes no TargetID or AttachType, so on load the
                // empty defaults are passed to GetTargetObject.
                if (this.Target is AbstractNode)
                {
                    AbstractNode node = (AbstractNode)this.Target;
                    writer.WriteAttributeString("TargetID", node.PartID.ToString());
                    writer.WriteAttributeString("AttachType", "Node");
                }
                else if (this.Target is Norvivex.Creator.Groups.Group)
                {
                    Norvivex.Creator.Groups.Group group = (Norvivex.Creator.Groups.Group)this.Target;
                    writer.WriteAttributeString("TargetID", group.Index.ToString());
                    writer.WriteAttributeString("AttachType", "Group");
                }
                else if (this.Target is Norvivex.Creator.Presets.Preset)
                {
                    Norvivex.Creator.Presets.Preset preset = (Norvivex.Creator.Presets.Preset)this.Target;
                    writer.WriteAttributeString("TargetID", preset.Index.ToString());
                    writer.WriteAttributeString("AttachType", "Preset");
                }
                else if (this.Target is Norvivex.Creator.ParameterSets.ParameterSet)
                {
                    Norvivex.Creator.ParameterSets.ParameterSet param = (Norvivex.Creator.ParameterSets.ParameterSet)this.Target;
                    writer.WriteAttributeString("TargetID", param.Index.ToString());
                    writer.WriteAttributeString("AttachType", "ParameterSet");
                }

                writer.WriteAttributeString("map", this.map.ToString());
                writer.WriteAttributeString("name", this.propertyName);
                writer.WriteAttributeString("bank", this.bank);
                // Calling the getter here may first capture the live value, so the field is
                // non-null when it is read below.
                if (this.PresetValue != null)
                {
                    writer.WriteAttributeString("presetValueType", this.presetValue.GetType().FullName);
                    // The preset is saved as its type's full name plus its ToString text; loading
                    // passes that type to ReadValue.
                    writer.WriteAttributeString("presetValue", this.presetValue.ToString());

                }


                writer.WriteEndElement();
            }
            else if (Serializer.Reader is System.Xml.XmlTextReader)
            {
                System.Xml.XmlTextReader reader = (System.Xml.XmlTextReader)Serializer.Reader;
                this.map = (MAPTYPE)Serializer.ReadValue(reader, "map", typeof(MAPTYPE), this.map);
                this.propertyName = (string)Serializer.ReadValue(reader, "name", typeof(string), this.propertyName);
                this.bank = (string)Serializer.ReadValue(reader, "bank", typeof(string), this.bank);

                // Missing AttachType and TargetID attributes read as empty strings. They are
                // cached before the lookup so TargetID and AttachType still report them if no
                // target is found.
                const string strdefault = "";
                string strAttachType = strdefault;
                strAttachType = (string)Serializer.ReadValue(reader, "AttachType", typeof(string), strAttachType);
                m_strAttachType = strAttachType;

                string strTargetID = strdefault;
                strTargetID = (string)Serializer.ReadValue(reader, "TargetID", typeof(string), strTargetID);
                m_strTargetID = strTargetID;

                string strPresetValueType = strdefault;
                strPresetValueType = (string)Serializer.ReadValue(reader, "presetValueType", typeof(string), strPresetValueType);

                // The preset is read only when a type name was saved, which happens only when a
                // preset existed at save time.
                if (strPresetValueType != null && strPresetValueType.Length > 0)
                {
                    object objPresetValue = null;
                    // Type.GetType with a full name alone searches only the calling assembly and
                    // mscorlib; for other types it returns null.
                    objPresetValue = Serializer.ReadValue(reader, "presetValue", System.Type.GetType(strPresetValueType), objPresetValue);
                    presetValue = objPresetValue;
                }

                // Runs after every attribute is read, so the target is looked up from the saved
                // kind and id.
                this.Target = Norvivex.Creator.General.AppProject.Instance.GetTargetObject(strAttachType, strTargetID);

                if (this.Target is AbstractNode)
                {
                    node = (AbstractNode)this.Target;
                }

            }
            else if (Serializer.Writer is System.IO.StringWriter)
            {

            }
            else if (Serializer.Reader is System.IO.StringReader)
            {

            }
        }

        /// <summary>
        /// Alternative format that stores the preset as an object, and node and target as
        /// references, instead of saving them by kind and id.
        /// </summary>
        public virtual void SerializeNormal(Norvivex.Creator.General.CreatorSerializer serializer)
        {
            if (serializer.Writer is System.Xml.XmlTextWriter)
            {
                System.Xml.XmlTextWriter writer = (System.Xml.XmlTextWriter)serializer.Writer;
                writer.WriteStartElement("pm");
                writer.WriteAttributeString("class", this.GetType().FullName);
                writer.WriteAttributeString("map", this.map.ToString());
                writer.WriteAttributeString("name", this.propertyName);
                writer.WriteAttributeString("bank", this.bank);
                serializer.WriteObject(writer, "presetValue", this.presetValue);
                serializer.WriteReference(writer, "node", this.node);
                serializer.WriteReference(writer, "target", this.target);
                writer.WriteEndElement();
            }
            else if (serializer.Reader is System.Xml.XmlTextReader)
            {
                System.Xml.XmlTextReader reader = (System.Xml.XmlTextReader)serializer.Reader;
                this.map = (MAPTYPE)serializer.ReadValue(reader, "map", typeof(MAPTYPE), this.map);
                this.propertyName = (string)serializer.ReadValue(reader, "name", typeof(string), this.propertyName);
                this.bank = (string)serializer.ReadValue(reader, "bank", typeof(string), this.bank);
                // Child elements follow the attributes. Reading stops at the closing pm element,
                // and unknown elements are skipped.
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case System.Xml.XmlNodeType.Element:
                            if (reader.Name == "presetValue")
                            {
                                this.presetValue = serializer.ReadObject(reader);
                            }
                            else if (reader.Name == "node")
                            {
                                Norvivex.Creator.General.OBJREF refnode = serializer.ReadRef();
                                refnode.Solver += new Norvivex.Creator.General.SOLVER(this.Solver);
                                // The tag is set before the reference is passed back to the
                                // serializer, so Solver can tell which field to fill when it runs.
                                refnode["prop"] = "node";
                                serializer.ReadRef(refnode);
                            }
                            else if (reader.Name == "target")
                            {
                                Norvivex.Creator.General.OBJREF refnode = serializer.ReadRef();
                                refnode.Solver += new Norvivex.Creator.General.SOLVER(this.Solver);
                                refnode["prop"] = "target";
                                serializer.ReadRef(refnode);
                            }
                            break;
                        case System.Xml.XmlNodeType.EndElement:
                            if (reader.Name == "pm")
                            {
                                return;
                            }
                            break;
                    }
                }
            }
            else if (serializer.Writer is System.IO.StringWriter)
            {

            }
            else if (serializer.Reader is System.IO.StringReader)
            {

            }

        }

        /// <summary>
        /// True only for the three DISCRETE map types; every other value, including NODE and SNAP,
        /// gives false.
        /// </summary>
        public static bool IsDiscrete(Norvivex.Creator.Nodes.MAPTYPE mapType)
        {
            if (mapType.Equals(Norvivex.Creator.Nodes.MAPTYPE.DISCRETE_PLUS) || mapType.Equals(Norvivex.Creator.Nodes.MAPTYPE.DISCRETE_MINUS)
                || mapType.Equals(Norvivex.Creator.Nodes.MAPTYPE.DISCRETE_TOGGLE))
            {
                return true;
            }

            return false;
        }

    }
}
