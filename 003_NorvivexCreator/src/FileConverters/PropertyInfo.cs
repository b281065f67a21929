/*
 * Converts a project document between XML and in-memory records. ProjectInfo holds contact and
 * comment strings. NodeInfo.DeserializeFrom resolves a node's "class" attribute to a type, picks a
 * matching NodeInfo subclass, and fills it in a fixed order: Deserialize, then
 * DeserializeProperties, DeserializeAssign and DeserializeSnapshots. Subclasses use the
 * Before/AfterDeserializeProperties hooks to add computed properties or to fold legacy properties
 * into others; the property list is sorted only after the After hook. The SerializeTo methods
 * write capitalized element and attribute names that differ from the names the readers accept, so
 * the output layout is not the input layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using Norvivex.Creator.FileConverters;

namespace Norvivex.Creator.FileConverters
{
    /// <summary>
    /// Contact details for three parties plus six free comments. Every field starts as an empty
    /// string, so a missing element or attribute leaves the property "" rather than null.
    /// </summary>
    internal class ProjectInfo
    {
        /// <summary>
        /// Private, so instances come only from DeserializeFrom.
        /// </summary>
        private ProjectInfo()
        {
        }

        /// <summary>
        /// Returns null for a null node; otherwise returns a ProjectInfo, even when none of the
        /// four child elements exist. The XmlNode string indexer returns the first child element
        /// with exactly that name, or null.
        /// </summary>
        public static ProjectInfo DeserializeFrom(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }

            ProjectInfo projectInfo = new ProjectInfo();
            XmlNode recordNode;

            // The element name must match exactly as written, including case; if it is absent, the
            // three manager fields keep their "" defaults.
            recordNode = xmlNode["businessManeger"];
            if (recordNode != null)
            {
                // Each attribute is copied only when present, so a partial element fills only what
                // it names.
                if (recordNode.Attributes["name"] != null)
                {
                    projectInfo.BusinessManager = recordNode.Attributes["name"].Value;
                }
                if (recordNode.Attributes["email"] != null)
                {
                    // The numbered pairs tie each value to its party: Email1/Telephone1 belong to
                    // the business manager, 2 to the engineer and 3 to the customer.
                    projectInfo.Email1 = recordNode.Attributes["email"].Value;
                }
                if (recordNode.Attributes["tel"] != null)
                {
                    projectInfo.Telephone1 = recordNode.Attributes["tel"].Value;
                }
            }

            recordNode = xmlNode["engineer"];
            if (recordNode != null)
            {
                if (recordNode.Attributes["name"] != null)
                {
                    projectInfo.Engineer = recordNode.Attributes["name"].Value;
                }
                if (recordNode.Attributes["email"] != null)
                {
                    projectInfo.Email2 = recordNode.Attributes["email"].Value;
                }
                if (recordNode.Attributes["tel"] != null)
                {
                    projectInfo.Telephone2 = recordNode.Attributes["tel"].Value;
                }
            }

            // Only the customer record carries address, fax and cellphone.
            recordNode = xmlNode["customer"];
            if (recordNode != null)
            {
                if (recordNode.Attributes["name"] != null)
                {
                    projectInfo.Customer = recordNode.Attributes["name"].Value;
                }
                if (recordNode.Attributes["email"] != null)
                {
                    projectInfo.Email3 = recordNode.Attributes["email"].Value;
                }
                if (recordNode.Attributes["address"] != null)
                {
                    projectInfo.Address = recordNode.Attributes["address"].Value;
                }
                if (recordNode.Attributes["tel"] != null)
                {
                    projectInfo.Telephone3 = recordNode.Attributes["tel"].Value;
                }
                if (recordNode.Attributes["fax"] != null)
                {
                    projectInfo.Fax = recordNode.Attributes["fax"].Value;
                }
                if (recordNode.Attributes["cellphone"] != null)
                {
                    projectInfo.CellPhone = recordNode.Attributes["cellphone"].Value;
                }
            }

            // The six comments come from the "propertyext" element, but SerializeTo writes them
            // back under "Comments".
            recordNode = xmlNode["propertyext"];
            if (recordNode != null)
            {
                if (recordNode.Attributes["comment1"] != null)
                {
                    projectInfo.Comment1 = recordNode.Attributes["comment1"].Value;
                }
                if (recordNode.Attributes["comment2"] != null)
                {
                    projectInfo.Comment2 = recordNode.Attributes["comment2"].Value;
                }
                if (recordNode.Attributes["comment3"] != null)
                {
                    projectInfo.Comment3 = recordNode.Attributes["comment3"].Value;
                }
                if (recordNode.Attributes["comment4"] != null)
                {
                    projectInfo.Comment4 = recordNode.Attributes["comment4"].Value;
                }
                if (recordNode.Attributes["comment5"] != null)
                {
                    projectInfo.Comment5 = recordNode.Attributes["comment5"].Value;
                }
                if (recordNode.Attributes["comment6"] != null)
                {
                    projectInfo.Comment6 = recordNode.Attributes["comment6"].Value;
                }
            }

            return projectInfo;
        }

        /// <summary>
        /// Writes four sibling elements into whatever element the caller has open; opening and
        /// closing an enclosing element is left to the caller.
        /// </summary>
        public void SerializeTo(XmlTextWriter writer)
        {
            writer.WriteStartElement("BusinessManeger");
            writer.WriteAttributeString("name", this.BusinessManager);
            writer.WriteAttributeString("email", this.Email1);
            writer.WriteAttributeString("tel", this.Telephone1);
            writer.WriteEndElement();

            writer.WriteStartElement("Engineer");
            writer.WriteAttributeString("name", this.Engineer);
            writer.WriteAttributeString("email", this.Email2);
            writer.WriteAttributeString("tel", this.Telephone2);
            writer.WriteEndElement();

            writer.WriteStartElement("Customer");
            writer.WriteAttributeString("name", this.Customer);
            writer.WriteAttributeString("email", this.Email3);
            writer.WriteAttributeString("address", this.Address);
            writer.WriteAttributeString("tel", this.Telephone3);
            writer.WriteAttributeString("fax", this.Fax);
            writer.WriteAttributeString("cellPhone", this.CellPhone);
            writer.WriteEndElement();

            writer.WriteStartElement("Comments");
            writer.WriteAttributeString("comment1", this.Comment1);
            writer.WriteAttributeString("comment2", this.Comment2);
            writer.WriteAttributeString("comment3", this.Comment3);
            writer.WriteAttributeString("comment4", this.Comment4);
            writer.WriteAttributeString("comment5", this.Comment5);
            writer.WriteAttributeString("comment6", this.Comment6);
            writer.WriteEndElement();
        }

        private string _businessManager = "";
        public string BusinessManager
        {
            get { return _businessManager; }
            set { _businessManager = value; }
        }

        private string _engineer = "";
        public string Engineer
        {
            get { return _engineer; }
            set { _engineer = value; }
        }

        private string _customer = "";
        public string Customer
        {
            get { return _customer; }
            set { _customer = value; }
        }

        private string _email1 = "";
        public string Email1
        {
            get { return _email1; }
            set { _email1 = value; }
        }

        private string _email2 = "";
        public string Email2
        {
            get { return _email2; }
            set { _email2 = value; }
        }

        private string _email3 = "";
        public string Email3
        {
            get { return _email3; }
            set { _email3 = value; }
        }

        private string _address = "";
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        private string _telephone1 = "";
        public string Telephone1
        {
            get { return _telephone1; }
            set { _telephone1 = value; }
        }

        private string _telephone2 = "";
        public string Telephone2
        {
            get { return _telephone2; }
            set { _telephone2 = value; }
        }

        private string _telephone3 = "";
        public string Telephone3
        {
            get { return _telephone3; }
            set { _telephone3 = value; }
        }

        private string _fax = "";
        public string Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }

        private string _cellPhone = "";
        public string CellPhone
        {
            get { return _cellPhone; }
            set { _cellPhone = value; }
        }

        private string _comment1 = "";
        public string Comment1
        {
            get { return _comment1; }
            set { _comment1 = value; }
        }

        private string _comment2 = "";
        public string Comment2
        {
            get { return _comment2; }
            set { _comment2 = value; }
        }

        private string _comment3 = "";
        public string Comment3
        {
            get { return _comment3; }
            set { _comment3 = value; }
        }

        private string _comment4 = "";
        public string Comment4
        {
            get { return _comment4; }
            set { _comment4 = value; }
        }

        private string _comment5 = "";
        public string Comment5
        {
            get { return _comment5; }
            set { _comment5 = value; }
        }
        
        private string _comment6 = "";
        public string Comment6
        {
            get { return _comment6; }
            set { _comment6 = value; }
        }
    }

    /// <summary>
    /// Base record for one node: identity attributes, canvas position, and lists of properties,
    /// assignments and snapshots. It also acts as the factory for all node-type subclasses.
    /// </summary>
    internal class NodeInfo
    {
        /// <summary>
        /// Protected, so only DeserializeFrom and subclasses create instances.
        /// </summary>
        protected NodeInfo()
        {
        }

        /// <summary>
        /// Uses ESP node ID 0. Because SerializeNodeAttributes writes espNodeID only when it is
        /// positive, nodes loaded this way get no espNodeID attribute on output.
        /// </summary>
        public static NodeInfo DeserializeFrom(XmlNode xmlNode)
        {
            return DeserializeFrom(xmlNode, 0);
        }

        /// <summary>
        /// Returns null when the node or its "class" attribute is missing. Otherwise it always
        /// returns an instance, falling back to a plain NodeInfo.
        /// </summary>
        public static NodeInfo DeserializeFrom(XmlNode xmlNode, int espNodeID)
        {
            if (xmlNode == null)
            {
                return null;
            }
            if (xmlNode.Attributes["class"] == null)
            {
                return null;
            }

            NodeInfo node = null;

            // Type.GetType only finds a type named without an assembly qualifier if that type is
            // in the calling assembly or the core library.
            string className = xmlNode.Attributes["class"].Value;
            // Type.GetType returns null for a class name it cannot resolve. The equality checks
            // simply fail on null, and the IsSubclassOf calls are skipped for null.
            Type type = Type.GetType(className);
            // The branches are tested in order, so a type is handled by the first that matches.
            // IsSubclassOf is false for the type itself, so a class that is exactly IONode,
            // GPIONode or SerialNode reaches none of those three branches and ends up as a plain
            // NodeInfo.
            if (type == typeof(Norvivex.Creator.Nodes.ESP))
            {
                node = new ESPNodeInfo();
            }
            else if (type == typeof(Norvivex.Creator.Nodes.Gonzo))
            {
                node = new GonzoNodeInfo();
            }
            else if (type == typeof(Norvivex.Creator.Nodes.Duplo))
            {
                node = new DuploNodeInfo();
            }
            else if (type == typeof(Norvivex.Creator.Nodes.Technic))
            {
                node = new TechnicNodeInfo();
            }
            else if (type != null && type.IsSubclassOf(typeof(Norvivex.Creator.Nodes.IONode)))
            {
                node = new IONodeInfo();
            }
            else if (type != null && type.IsSubclassOf(typeof(Norvivex.Creator.Nodes.GPIONode)))
            {
                node = new GPIONodeInfo();
            }
            else if (type != null && type.IsSubclassOf(typeof(Norvivex.Creator.Nodes.SerialNode)))
            {
                node = new SerialNodeInfo();
            }
            else if (type == typeof(Norvivex.Creator.Nodes.ParametricEQ))
            {
                node = new ParametricEQNodeInfo();
            }
            else if (type == typeof(Norvivex.Creator.Nodes.STDMixer))
            {
                node = new STDMixerNodeInfo();
            }
            else if (type == typeof(Norvivex.Creator.Nodes.SGenerator))
            {
                node = new SGeneratorNodeInfo();
            }
            else if (type == typeof(Norvivex.Creator.Nodes.SSelector))
            {
                node = new SSelectorNodeInfo();
            }
            else if (type == typeof(Norvivex.Creator.Nodes.DeviceNode))
            {
                node = new DeviceNodeInfo();
            }
            else
            {
                // Unresolved or unmatched classes still get the common attributes, properties,
                // assignments and snapshots.
                node = new NodeInfo();
            }

            // The order matters. Deserialize sets NodeID and subclass fields, such as IsMainESP,
            // that BeforeDeserializeProperties reads. DeserializeAssign passes NodeID on to each
            // AssignNodeInfo.
            node.ESPNodeID = espNodeID;
            node.Deserialize(xmlNode);
			node.DeserializeProperties(xmlNode);
			node.DeserializeAssign(xmlNode);
            node.DeserializeSnapshots(xmlNode);

            return node;
        }

        /// <summary>
        /// Reads the common attributes. int.Parse throws on non-numeric text, which aborts the
        /// whole node. Absent attributes leave the defaults: 0 for the ints and null for ClassName.
        /// </summary>
        protected virtual void Deserialize(XmlNode xmlNode)
        {
            if (xmlNode.Attributes["refid"] != null)
            {
                this.RefID = int.Parse(xmlNode.Attributes["refid"].Value);
            }
            if (xmlNode.Attributes["class"] != null)
            {
                this.ClassName = xmlNode.Attributes["class"].Value;
            }
            if (xmlNode.Attributes["typenumber"] != null)
            {
                this.TypeNumber = int.Parse(xmlNode.Attributes["typenumber"].Value);
            }
            if (xmlNode.Attributes["pid"] != null)
            {
                this.NodeID = int.Parse(xmlNode.Attributes["pid"].Value);
            }

            // Once "position" exists, both "left" and "top" are read. float.Parse uses the current
            // culture's number format.
            if (xmlNode["position"] != null)
            {
                XmlNode locationNode = xmlNode["position"];
                float left = float.Parse(locationNode.Attributes["left"].Value);
                float top = float.Parse(locationNode.Attributes["top"].Value);
                this.Location = new System.Drawing.PointF(left, top);
            }
        }

        /// <summary>
        /// Seeds the list with a node-ID property, using NodeID zero-padded to six digits, e.g. 42
        /// becomes "000042". Overrides call this first so the ID property comes before their own
        /// additions.
        /// </summary>
        protected virtual void BeforeDeserializeProperties()
        {
            this.AddPropertyInfoList(new PropertyInfo(
                Norvivex.Creator.General.Global.PROP_COMMON_NODE_ID,
                this.NodeID.ToString("000000"), -1));
        }

        /// <summary>
        /// Empty in the base. Overrides see the complete, still unsorted property list, and
        /// anything they add or remove is covered by the sort that follows.
        /// </summary>
        protected virtual void AfterDeserializeProperties()
        {
        }

        /// <summary>
        /// Walks every "bank" under "banks" and hands each "property" element, with its bank name,
        /// to PropertyInfo.DeserializeFrom. The After hook and the sort run even when no bank has
        /// properties; in that case the Before hook and the node-ID property are skipped.
        /// </summary>
        protected virtual void DeserializeProperties(XmlNode xmlNode)
        {
            bool beforeDeserialized = false;
            foreach (XmlNode bankNode in xmlNode["banks"])
            {
                // Children with any other name are ignored.
                if (bankNode.Name == "bank")
                {
                    // Every bank must carry a "name" attribute, because it becomes part of each
                    // property's identity.
                    string bankName = bankNode.Attributes["name"].Value;

                    if (bankNode["properties"] != null)
                    {
                        // This runs only for the first bank that has properties. AddPropertyInfoList
                        // skips an entry only if it is the same instance, so it must not run again.
                        if (!beforeDeserialized)
                        {
                            this.BeforeDeserializeProperties();
                            beforeDeserialized = true;
                        }
                        foreach (XmlNode propertyNode in bankNode["properties"])
                        {
                            if (propertyNode.Name != "property")
                                continue;

                            PropertyInfo propertyInfo = PropertyInfo.DeserializeFrom(
                                propertyNode, this, bankName);
                            // A null from PropertyInfo.DeserializeFrom means the record was not
                            // usable, and it is skipped.
                            if (propertyInfo != null)
                            {
                                this.AddPropertyInfoList(propertyInfo);
                            }
                        }
                    }
                }
            }
            this.AfterDeserializeProperties();
            // Sorting last puts the properties added by the hooks into the same
            // PropertyInfoComparator order as the ones read from XML.
            this._propertyInfoList.Sort(new PropertyInfoComparator());
        }

        /// <summary>
        /// A second pass over the same banks, this time reading "event" elements. It relies on
        /// NodeID, which is set earlier by Deserialize.
        /// </summary>
        protected virtual void DeserializeAssign(XmlNode xmlNode)
        {
            foreach (XmlNode bankNode in xmlNode["banks"])
            {
                if (bankNode.Name == "bank")
                {
                    string bankName = bankNode.Attributes["name"].Value;

                    if (bankNode["events"] != null)
                    {
                        foreach (XmlNode actionNode in bankNode["events"])
                        {
                            if (actionNode.Name != "event")
                                continue;

                            AssignNodeInfo assignNodeInfo = AssignNodeInfo.DeserializeFrom(
                                actionNode, this.NodeID, bankName);
                            if (assignNodeInfo != null)
                            {
                                this.AddAssignNodeInfoList(assignNodeInfo);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The snapshots element is optional. Each snapshot is given this node as context and is
        /// appended without a duplicate check.
        /// </summary>
        protected virtual void DeserializeSnapshots(XmlNode xmlNode)
        {
            if (xmlNode["snapshots"] != null)
            {
                foreach (XmlNode snapshotRecordNode in xmlNode["snapshots"])
                {
                    if (snapshotRecordNode.Name != "snapshot")
                    {
                        continue;
                    }

                    SnapshotInfo snapshotInfo = SnapshotInfo.DeserializeFrom(
                        snapshotRecordNode, this);
                    if (snapshotInfo != null)
                    {
                        this._snapshotInfoList.Add(snapshotInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Emits one Node element. Its attributes come from the virtual SerializeNodeAttributes, so
        /// subclasses can append their own. Location is always written. Properties and Snapshots
        /// are written only when non-empty. The assignment list is not written here.
        /// </summary>
        public void SerializeTo(XmlTextWriter writer)
        {
            writer.WriteStartElement("Node");
            this.SerializeNodeAttributes(writer);
            writer.WriteStartElement("Location");
            // ToString uses the current culture, which matches the culture float.Parse uses when
            // reading.
            writer.WriteAttributeString("left", this.Location.X.ToString());
            writer.WriteAttributeString("top", this.Location.Y.ToString());
            writer.WriteEndElement();

            // Properties are written in list order: the sorted load order, followed by any entries
            // added since.
            PropertyInfo[] propertyInfoList = this.GetPropertyInfoList();
            if (propertyInfoList.Length > 0)
            {
                writer.WriteStartElement("Properties");
                foreach (PropertyInfo propertyInfo in propertyInfoList)
                {
                    propertyInfo.SerializeTo(writer);
                }
                writer.WriteEndElement();
            }

            if (this._snapshotInfoList.Count > 0)
            {
                writer.WriteStartElement("Snapshots");
                foreach (SnapshotInfo snapshotInfo in _snapshotInfoList)
                {
                    snapshotInfo.SerializeTo(writer);
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes "className" and "typeNumber", although the reader takes "class" and "typenumber".
        /// </summary>
        protected virtual void SerializeNodeAttributes(XmlTextWriter writer)
        {
            writer.WriteAttributeString("className", this.ClassName);
            writer.WriteAttributeString("typeNumber", this.TypeNumber.ToString());
            // Zero or negative IDs are omitted; e.g. 7 is written as "000007".
            if (this.ESPNodeID > 0)
            {
                writer.WriteAttributeString("espNodeID", this.ESPNodeID.ToString("000000"));
            }
        }

        /// <summary>
        /// Filled from "refid" during load; SerializeNodeAttributes does not write it.
        /// </summary>
        private int _refID;
        public int RefID
        {
            get { return _refID; }
            set { _refID = value; }
        }

        private string _className;
        public string ClassName
        {
            get { return _className; }
            set { _className = value; }
        }

        private int _typeNumber;
        public int TypeNumber
        {
            get { return _typeNumber; }
            set { _typeNumber = value; }
        }

        private int _nodeID;
        public int NodeID
        {
            get { return _nodeID; }
            set { _nodeID = value; }
        }

        private int _espNodeID;
        public int ESPNodeID
        {
            get { return _espNodeID; }
            set { _espNodeID = value; }
        }

        private System.Drawing.PointF _location;
        public System.Drawing.PointF Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// Filled only by DeserializeSnapshots and read only by SerializeTo.
        /// </summary>
        private ArrayList _snapshotInfoList = new ArrayList();

        private ArrayList _propertyInfoList = new ArrayList();
        /// <summary>
        /// Returns a new array rather than the list itself. That is why the After hooks can add and
        /// remove entries while iterating the result; modifying an ArrayList inside its own foreach
        /// would throw.
        /// </summary>
        public PropertyInfo[] GetPropertyInfoList()
        {
            return this._propertyInfoList.ToArray(typeof(PropertyInfo)) as PropertyInfo[];
        }

        /// <summary>
        /// Adding an entry that ArrayList.Contains already finds does nothing. New entries go at
        /// the end until the next sort.
        /// </summary>
        public void AddPropertyInfoList(PropertyInfo propertyInfo)
        {
            if (!_propertyInfoList.Contains(propertyInfo))
            {
                _propertyInfoList.Add(propertyInfo);
            }
        }

        /// <summary>
        /// Removing an absent entry does nothing; otherwise only the first match is removed.
        /// </summary>
        public void RemovePropertyInfoList(PropertyInfo propertyInfo)
        {
            if (_propertyInfoList.Contains(propertyInfo))
            {
                _propertyInfoList.Remove(propertyInfo);
            }
        }

        /// <summary>
        /// Same copy-on-read, add-if-absent pattern as the property list, but never sorted.
        /// </summary>
        private ArrayList _assignNodeInfoList = new ArrayList();
        public AssignNodeInfo[] GetAssignNodeInfoList()
        {
            return this._assignNodeInfoList.ToArray(typeof(AssignNodeInfo)) as AssignNodeInfo[];
        }

        public void AddAssignNodeInfoList(AssignNodeInfo assignNodeInfo)
        {
            if (!_assignNodeInfoList.Contains(assignNodeInfo))
            {
                _assignNodeInfoList.Add(assignNodeInfo);
            }
        }

        public void RemoveAssignNodeInfoList(AssignNodeInfo assignNodeInfo)
        {
            if (_assignNodeInfoList.Contains(assignNodeInfo))
            {
                _assignNodeInfoList.Remove(assignNodeInfo);
            }
        }
    }

    /// <summary>
    /// ESP node: adds a main-ESP flag property, derives an address property from the IP address,
    /// and links each double-width card to its neighbouring slot.
    /// </summary>
    internal class ESPNodeInfo : NodeInfo
    {
        private bool _isMainESP;
        public bool IsMainESP
        {
            get { return _isMainESP; }
            set { _isMainESP = value; }
        }

        /// <summary>
        /// The base runs first so the common fields are set. bool.Parse accepts "true" or "false"
        /// in any case and throws on anything else.
        /// </summary>
        protected override void Deserialize(XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);
            if (xmlNode.Attributes["mainESP"] != null)
            {
                this._isMainESP = bool.Parse(xmlNode.Attributes["mainESP"].Value);
            }
        }

        /// <summary>
        /// Runs after the base has added the node-ID property, so the flag comes second.
        /// bool.ToString gives "True" or "False".
        /// </summary>
        protected override void BeforeDeserializeProperties()
        {
            base.BeforeDeserializeProperties();
            // mainESP: true, false
            this.AddPropertyInfoList(new PropertyInfo(Norvivex.Creator.Nodes.NetworkNode.PROP_IS_MAINESP, this.IsMainESP.ToString(), -1));
        }

        protected override void AfterDeserializeProperties()
        {
            base.AfterDeserializeProperties();
            // Slot N is stored at index N-1, so "slot3" goes to index 2. Only slot numbers 1 to 8
            // fit.
            PropertyInfo[] slotPropertyInfoList = new PropertyInfo[8];
            // Iterates a copy, so the address property added inside this loop is not visited.
            foreach (PropertyInfo propertyInfo in this.GetPropertyInfoList())
            {
                if (propertyInfo.Name == null)
                {
                    continue;
                }

                if (System.Text.RegularExpressions.Regex.IsMatch(propertyInfo.Name, "^slot[0-9]+$"))
                {
                    int slotNum = int.Parse(propertyInfo.Name.Replace("slot", ""));
                    slotPropertyInfoList[slotNum - 1] = propertyInfo;
                }
                else if (propertyInfo.Name == Norvivex.Creator.General.Global.PROP_COMMON_IPADDRESS)
                {
                    // 192.168.250.201
                    this.AddPropertyInfoList(new PropertyInfo(
                        Norvivex.Creator.General.Global.PROP_COMMON_ADDRESS,
                        propertyInfo.Value.Split('.')[3], -1));
                }
            }

            // All eight slot entries are read here, so each must have been found above.
            for (int slotNum = 1; slotNum <= 8; slotNum++)
            {
                if (slotPropertyInfoList[slotNum - 1].Value == "4x4 Mic/Line")
                {
                    // The pre-increment copies the card type into the next slot, and the loop's
                    // own increment then skips that slot. E.g. slot 3 matches, slot 4 is
                    // overwritten, and slot 5 is checked next.
                    slotPropertyInfoList[++slotNum - 1].Value = "4x4 Mic/Line";
                }
            }
        }
    }

    /// <summary>
    /// Repeats ESPNodeInfo's flag, address and slot logic. The two classes share no base beyond
    /// NodeInfo, so a change to one has to be repeated in the other.
    /// </summary>
    internal class GonzoNodeInfo : NodeInfo
    {
        private bool _isMainESP;
        public bool IsMainESP
        {
            get { return _isMainESP; }
            set { _isMainESP = value; }
        }

        protected override void Deserialize(XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);
            if (xmlNode.Attributes["mainESP"] != null)
            {
                this._isMainESP = bool.Parse(xmlNode.Attributes["mainESP"].Value);
            }
        }

        protected override void BeforeDeserializeProperties()
        {
            base.BeforeDeserializeProperties();
            // mainESP: true, false
            this.AddPropertyInfoList(new PropertyInfo(Norvivex.Creator.Nodes.NetworkNode.PROP_IS_MAINESP, this.IsMainESP.ToString(), -1));
        }

        /// <summary>
        /// Same steps as in ESPNodeInfo: slotN properties go to index N-1, and the address is taken
        /// from the last part of the IP value.
        /// </summary>
        protected override void AfterDeserializeProperties()
        {
            base.AfterDeserializeProperties();
            PropertyInfo[] slotPropertyInfoList = new PropertyInfo[8];
            foreach (PropertyInfo propertyInfo in this.GetPropertyInfoList())
            {
                if (propertyInfo.Name == null)
                {
                    continue;
                }

                if (System.Text.RegularExpressions.Regex.IsMatch(propertyInfo.Name, "^slot[0-9]+$"))
                {
                    int slotNum = int.Parse(propertyInfo.Name.Replace("slot", ""));
                    slotPropertyInfoList[slotNum - 1] = propertyInfo;
                }
                else if (propertyInfo.Name == Norvivex.Creator.General.Global.PROP_COMMON_IPADDRESS)
                {
                    // 192.168.250.201
                    this.AddPropertyInfoList(new PropertyInfo(
                        Norvivex.Creator.General.Global.PROP_COMMON_ADDRESS,
                        propertyInfo.Value.Split('.')[3], -1));
                }
            }

            // A "4x4 Mic/Line" slot also claims the following slot, which is then skipped. All
            // eight slot entries must exist.
            for (int slotNum = 1; slotNum <= 8; slotNum++)
            {
                if (slotPropertyInfoList[slotNum - 1].Value == "4x4 Mic/Line")
                {
                    slotPropertyInfoList[++slotNum - 1].Value = "4x4 Mic/Line";
                }
            }
        }
    }

    /// <summary>
    /// Duplo node: derives the address from the IP property, then folds each legacy "Fader N
    /// Max/Min/Step" property into the matching level property and removes the legacy one.
    /// </summary>
    internal class DuploNodeInfo : NodeInfo
    {
        protected override void AfterDeserializeProperties()
        {
            base.AfterDeserializeProperties();
            foreach (PropertyInfo propertyInfo in this.GetPropertyInfoList())
            {
                // Properties without an OrgName, such as the computed node-ID property, are
                // skipped.
                if (propertyInfo.OrgName == null)
                    continue;
                if (propertyInfo.Name == Norvivex.Creator.General.Global.PROP_COMMON_IPADDRESS)
                {
                    // 192.168.250.201
                    this.AddPropertyInfoList(new PropertyInfo(
                        Norvivex.Creator.General.Global.PROP_COMMON_ADDRESS,
                        propertyInfo.Value.Split('.')[3], -1));
                }
            }

            // Value must be a string type.
            ArrayList bankPropertyInfoList = new ArrayList();
            // Four banks of four controls each, so a level property can be found by its bank and
            // control position.
            bankPropertyInfoList.Add(new PropertyInfo[4]);
            bankPropertyInfoList.Add(new PropertyInfo[4]);
            bankPropertyInfoList.Add(new PropertyInfo[4]);
            bankPropertyInfoList.Add(new PropertyInfo[4]);

            foreach (PropertyInfo propertyInfo in this.GetPropertyInfoList())
            {
                if (propertyInfo.Name == null)
                    continue;
                if (Norvivex.Creator.Nodes.Duplo.IsMachBankControlPropName(propertyInfo.Name, Norvivex.Creator.Nodes.Duplo.PROP_LEVEL))
                {
                    // Both indices are 1-based, so bank 1, control 1 is stored at [0][0].
                    int bankIndex = Norvivex.Creator.Nodes.Duplo.ParseBankIndex(propertyInfo.Name, Norvivex.Creator.Nodes.Duplo.PROP_LEVEL);
                    int controlIndex = Norvivex.Creator.Nodes.Duplo.ParseControlIndex(propertyInfo.Name, Norvivex.Creator.Nodes.Duplo.PROP_LEVEL);
                    PropertyInfo[] controlPropertyInfoList = bankPropertyInfoList[bankIndex - 1] as PropertyInfo[];
                    controlPropertyInfoList[controlIndex - 1] = propertyInfo;
                }
            }

            // Compare by OrgXXX not by Name or Value because editted value is now used.
            // Want to distinguish from properties created by project editor.
            foreach (PropertyInfo propertyInfo in this.GetPropertyInfoList())
            {
                if (propertyInfo.OrgName == null)
                    continue;
                if (System.Text.RegularExpressions.Regex.IsMatch(propertyInfo.OrgName, "^Fader [0-9]+ Max$"))
                {
                    // Example: OrgBankName "Bank 2" with OrgName "Fader 3 Max" gives bank 2 and
                    // control 3. The level property at [1][2] gets Max set to the OrgValue text. A
                    // level property must exist at that position.
                    int bankIndex = int.Parse(propertyInfo.OrgBankName.Replace("Bank ", ""));
                    int controlIndex = int.Parse(propertyInfo.OrgName.Replace("Fader ", "").Replace(" Max", ""));

                    PropertyInfo[] controlPropertyInfoList = bankPropertyInfoList[bankIndex - 1] as PropertyInfo[];
                    controlPropertyInfoList[controlIndex - 1].Max = propertyInfo.OrgValue; //Max: string type
                    // Safe during the loop because the loop walks a copy of the list. Without this
                    // removal the folded value would also be written as its own property.
                    this.RemovePropertyInfoList(propertyInfo);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(propertyInfo.OrgName, "^Fader [0-9]+ Min$"))
                {
                    int bankIndex = int.Parse(propertyInfo.OrgBankName.Replace("Bank ", ""));
                    int controlIndex = int.Parse(propertyInfo.OrgName.Replace("Fader ", "").Replace(" Min", ""));

                    PropertyInfo[] controlPropertyInfoList = bankPropertyInfoList[bankIndex - 1] as PropertyInfo[];
                    controlPropertyInfoList[controlIndex - 1].Min = propertyInfo.OrgValue; //Min: string type
                    this.RemovePropertyInfoList(propertyInfo);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(propertyInfo.OrgName, "^Fader [0-9]+ Step$"))
                {
                    int bankIndex = int.Parse(propertyInfo.OrgBankName.Replace("Bank ", ""));
                    int controlIndex = int.Parse(propertyInfo.OrgName.Replace("Fader ", "").Replace(" Step", ""));

                    PropertyInfo[] controlPropertyInfoList = bankPropertyInfoList[bankIndex - 1] as PropertyInfo[];
                    controlPropertyInfoList[controlIndex - 1].Step = propertyInfo.OrgValue; //Step: string type
                    this.RemovePropertyInfoList(propertyInfo);
                }
            }
        }
    }

    /// <summary>
    /// Technic node: merges 32 "Select N" properties into one comma-joined labels property, adds a
    /// level property, and folds Max, Min and Step Size into it.
    /// </summary>
    internal class TechnicNodeInfo : NodeInfo
    {
        protected override void AfterDeserializeProperties()
        {
            base.AfterDeserializeProperties();
            // Value must be a string type.
            // Add Key (1 - 32)
            PropertyInfo[] keyPropertyInfoList = new PropertyInfo[32];

            // Only properties that came from the file carry an OrgName, so the computed ones are
            // skipped.
            foreach (PropertyInfo propertyInfo in this.GetPropertyInfoList())
            {
                if (propertyInfo.OrgName == null)
                    continue;
                if (System.Text.RegularExpressions.Regex.IsMatch(propertyInfo.OrgName, "^Select [0-9]+$"))
                {
                    // N is 1-based and must be between 1 and 32 to fit the array.
                    int controlIndex = int.Parse(propertyInfo.OrgName.Replace("Select ", ""));
                    // 文字列内の","が","で区切られていて文字列の判別ができないため、$comma$と置き換えて処理する（保存時に元に戻す）
                    propertyInfo.OrgValue = propertyInfo.OrgValue.Replace(",", "$comma$");
                    // Value is set to the escaped text too, so both carry the same string.
                    propertyInfo.Value = propertyInfo.OrgValue;
                    keyPropertyInfoList[controlIndex - 1] = propertyInfo;
                }
            }


            {
                // Convert Key.
                string keyLabels = null;
                // Joins the keys in order 1 to 32, regardless of their order in the file; e.g.
                // "A", "B", "C" give "A,B,C". All 32 must exist. Each key is removed once joined,
                // so only the combined property remains.
                for (int keyIndex = 0; keyIndex < keyPropertyInfoList.Length; keyIndex++)
                {
                    if (keyLabels == null)
                    { 
                        keyLabels = keyPropertyInfoList[keyIndex].OrgValue;
                    }
                    else
                    {
                        keyLabels = keyLabels + "," + keyPropertyInfoList[keyIndex].OrgValue;
                    }
                    this.RemovePropertyInfoList(keyPropertyInfoList[keyIndex]);
                }
                // Added after the keys are removed, so the list holds the labels only in this
                // combined form.
                this.AddPropertyInfoList(new PropertyInfo(
                    Norvivex.Creator.Nodes.Technic.PROP_LABELS, keyLabels, -1));
            }


            // Add Level.
            PropertyInfo levelPropInfo = new PropertyInfo(
                Norvivex.Creator.Nodes.Technic.PROP_LEVEL, "0", 0);
            // Held in a local so the loop below can set Max, Min and Step on this same instance.
            this.AddPropertyInfoList(levelPropInfo);

            // Convert maximum, minimum and step.
            // Compare by OrgXXX not by Name or Value because editted value is now used.
            // Want to distinguish from properties created by project editor.
            foreach (PropertyInfo propertyInfo in this.GetPropertyInfoList())
            {
                if (propertyInfo.OrgName == null)
                    continue;
                // The anchored pattern means an exact match. The source property is removed once
                // its value is copied.
                if (System.Text.RegularExpressions.Regex.IsMatch(propertyInfo.OrgName, "^Max$"))
                {
                    levelPropInfo.Max = propertyInfo.OrgValue;
                    this.RemovePropertyInfoList(propertyInfo);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(propertyInfo.OrgName, "^Min$"))
                {
                    levelPropInfo.Min = propertyInfo.OrgValue;
                    this.RemovePropertyInfoList(propertyInfo);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(propertyInfo.OrgName, "^Step Size$"))
                {
                    // "Step Size" in the file becomes Step on the level property.
                    levelPropInfo.Step = propertyInfo.OrgValue;
                    this.RemovePropertyInfoList(propertyInfo);
                }
            }
        }
    }

    /// <summary>
    /// Input/output node: slot, pin, port and card type. Slot and pin numbers are 1-based in the
    /// file and stored 0-based.
    /// </summary>
    internal class IONodeInfo : NodeInfo
    {
        private int _slotIndex;
        public int SlotIndex
        {
            get { return this._slotIndex; }
            set { this._slotIndex = value; }
        }

        private int _pinIndex;
        public int PinIndex
        {
            get { return this._pinIndex; }
            set { this._pinIndex = value; }
        }

        private int _portIndex;
        public int PortIndex
        {
            get { return this._portIndex; }
            set { this._portIndex = value; }
        }

        private string _cardType;
        public string CardType
        {
            get { return this._cardType; }
            set { this._cardType = value; }
        }

        protected override void Deserialize(XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);
			if (xmlNode.Attributes["slotNumber"] != null)
			{
                // E.g. slotNumber "3" gives SlotIndex 2.
                this.SlotIndex = int.Parse(xmlNode.Attributes["slotNumber"].Value) - 1;
			}
            if (xmlNode.Attributes["slotPinIndex"] != null)
            {
                this.PinIndex = int.Parse(xmlNode.Attributes["slotPinIndex"].Value) - 1;
            }
            if (xmlNode.Attributes["portIndex"] != null)
            {
                // portIndex is kept as-is, without the -1 shift applied to slot and pin.
                this.PortIndex = int.Parse(xmlNode.Attributes["portIndex"].Value);
            }
            if (xmlNode.Attributes["cardType"] != null)
            {
                // Codes 1 to 5 map to card labels. Any other code leaves CardType null, which
                // SerializeNodeAttributes then writes.
                int cardType = int.Parse(xmlNode.Attributes["cardType"].Value);
                if (cardType == 1)
				{
					this.CardType = "4x4 Mic/Line";
				}
				else if (cardType == 2)
				{
					this.CardType = "4ch EDR Input";
				}
				else if (cardType == 3)
				{
					this.CardType = "4ch EDR Output";
				}
				else if (cardType == 4)
				{
					this.CardType = "8ch AES3 In";
				}
				else if (cardType == 5)
				{
					this.CardType = "8ch AES3 Out";
				}
            }

			// This block must come after base.Deserialize, which sets ClassName, and after the
			// card type is read, which the Output branch tests. For files at or below version
			// 0.904, the port index is replaced by a converter-wide count.
			if (ProjectFileConverter.LoadingOldVersion <= 0.904)
			{
				if (System.Type.GetType(this.ClassName) == typeof(Norvivex.Creator.Nodes.Input))
				{
	                this.PortIndex = ProjectFileConverter.InputPortCount;
				}
				else if (System.Type.GetType(this.ClassName) == typeof(Norvivex.Creator.Nodes.Output))
				{
	                this.PortIndex = ProjectFileConverter.OutputPortCount;
    	            // E.g. an Output whose SlotIndex is 0 moves to 1.
    	            if (this.CardType == "4x4 Mic/Line")
        	        {
            	        // slot1 on unit1 and slot2 on unit2 have the same ipaddress
                	    this.SlotIndex += 1;
               		}
				}
			}
        }

        /// <summary>
        /// Appends after the base attributes. SlotIndex and PinIndex are written in their 0-based
        /// form under new names.
        /// </summary>
        protected override void SerializeNodeAttributes(XmlTextWriter writer)
        {
            base.SerializeNodeAttributes(writer);
            writer.WriteAttributeString("slotIndex", this.SlotIndex.ToString());
            writer.WriteAttributeString("pinIndex", this.PinIndex.ToString());
            writer.WriteAttributeString("portIndex", this.PortIndex.ToString());
            writer.WriteAttributeString("cardType", this.CardType);
        }
    }
}
