/*
 * Reads a group element's index, level and mute attributes and its Nodes children into a
 * SnapGroupInfo, and writes a SnapshotGroupAssign element from the object's properties. The two
 * lists are filled in different places: DeserializeFrom fills only the SnapGroupNodeInfo list,
 * while SerializeTo writes only the AssignPropertyInfo list. Unless entries are added through
 * AddAssignPropertyInfoList, the written element has no Assign children. GroupingType is not read
 * from the XML; it is written as text through the enum's TypeConverter.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.ComponentModel; 

using Northwoods.Go;

namespace Norvivex.Creator.FileConverters
{
    internal class SnapGroupInfo
    {
        private int _index;
        private double _level;
        private bool _mute;
        /// <summary>
        /// Stays at the enum's zero value until it is set, because DeserializeFrom does not read
        /// it.
        /// </summary>
        private Norvivex.Creator.PanelObjects.Groups.Group.GroupType _groupingType;
        #region ComplexProperty
        /// <summary>
        /// Filled by DeserializeFrom and read through GetSnapGroupNodeInfoList. SerializeTo does
        /// not write it.
        /// </summary>
        private ArrayList _snapGroupNodeInfoList = new ArrayList();
        /// <summary>
        /// SerializeTo writes these entries as Assign children. Nothing in this class fills the
        /// list; callers must add entries.
        /// </summary>
        private ArrayList _assignPropertyInfoList = new ArrayList();
        #endregion
        //-------------------------------------------------------------------------
        //
        //
        // Constructors
        //
        // ------------------------------------------------------------------------
        #region constructors
        public SnapGroupInfo() {}
        #endregion
        //-------------------------------------------------------------------------
        //
        //
        // Public Methods
        //
        // ------------------------------------------------------------------------
        #region Public Methods

        //---------------------------------------------------------------------
        /// <summary> 해당 Assign Node 에 대한 xmlNode 정보를 Deserialize한다. </summary>
        public static SnapGroupInfo DeserializeFrom(XmlNode xmlNode)
        {
            if(xmlNode == null)
            {
                return null;
            }

            SnapGroupInfo snapGroupInfo = new SnapGroupInfo();
            // The index, level and mute attributes are required. Level is parsed with the current
            // culture, the same culture Level.ToString uses in SerializeTo. bool.Parse accepts
            // True or False in any case.
            snapGroupInfo._index = int.Parse(xmlNode.Attributes["index"].Value);
            snapGroupInfo._level = double.Parse(xmlNode.Attributes["level"].Value);
            snapGroupInfo._mute = bool.Parse(xmlNode.Attributes["mute"].Value);

            // If there is no Nodes element, the node list stays empty. Inside it, only Node
            // children are read, and each one needs targetID, level and mute attributes.
            if(xmlNode["Nodes"] != null)
            {
                foreach(XmlNode childXmlNode in xmlNode["Nodes"])
                {
                    if(childXmlNode.Name == "Node")
                    {
                        SnapGroupNodeInfo groupNodeInfo = new SnapGroupNodeInfo();
                        groupNodeInfo.TargetID = int.Parse(childXmlNode.Attributes["targetID"].Value);
                        groupNodeInfo.Level = double.Parse(childXmlNode.Attributes["level"].Value);
                        groupNodeInfo.Mute = bool.Parse(childXmlNode.Attributes["mute"].Value);
                        // Each SnapGroupNodeInfo is a new object and is compared by reference, so
                        // the duplicate check never skips one. Two Node elements with the same
                        // targetID are both added.
                        snapGroupInfo.AddSnapGroupNodeInfoList(groupNodeInfo);
                    }
                }
            }

            return snapGroupInfo;
        }

        //---------------------------------------------------------------------
        /// <summary> 해당 Assign Node 에 대한 xmlNode 정보를 Serialize한다. </summary>
        public void SerializeTo(XmlTextWriter writer)
        {
            // TypeDescriptor supplies the converter registered for the enum type, and that
            // converter produces the groupingType attribute text from GroupingType.
            TypeConverter myConverter = TypeDescriptor.GetConverter(typeof(Norvivex.Creator.PanelObjects.Groups.Group.GroupType));

            writer.WriteStartElement("SnapshotGroupAssign");
            // Index is written under the name groupID as a plain number, without the six-digit
            // padding used for node IDs.
            writer.WriteAttributeString("groupID", this.Index.ToString());
            writer.WriteAttributeString("groupingType", myConverter.ConvertToString(this.GroupingType));
            writer.WriteAttributeString("level", this.Level.ToString());
            // bool.ToString writes True or False, which bool.Parse in DeserializeFrom reads back.
            writer.WriteAttributeString("mute", this.Mute.ToString());

            AssignPropertyInfo[] assignPropertyInfoArray = this.GetAssignPropertyInfoList();
            foreach(AssignPropertyInfo assignPropertyInfo in assignPropertyInfoArray)
            {
                assignPropertyInfo.SerializeTo(writer);
            }
            
            writer.WriteEndElement();
        }

        #endregion

        //-------------------------------------------------------------------------
        //
        //
        // Public Properties
        //
        // ------------------------------------------------------------------------
        #region Public Properties
        /// <summary> SnapGroupInfo의 Index를 설정/반환 한다. </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary> SnapGroupInfo의 Level를 설정/반환 한다. </summary>
        public double Level
        {
            get { return _level; }
            set { _level = value; }
        }
        /// <summary> SnapGroupInfo의 Mute를 설정/반환 한다. </summary>
        public bool Mute
        {
            get { return _mute; }
            set { _mute = value; }
        }
        /// <summary> SnapGroupInfo의 GroupingType를 설정/반환 한다. </summary>
        public Norvivex.Creator.PanelObjects.Groups.Group.GroupType GroupingType
        {
            get { return _groupingType; }
            set { _groupingType = value; }
        }

        #endregion

        //-------------------------------------------------------------------------
        //
        //
        //  Complex Properties
        //
        // ------------------------------------------------------------------------
        #region ComplexProperty method
        public SnapGroupNodeInfo[] GetSnapGroupNodeInfoList()
        {
            // Returns a new array in insertion order. An empty list gives an empty array.
            return _snapGroupNodeInfoList.ToArray(typeof(SnapGroupNodeInfo)) as SnapGroupNodeInfo[];
        }

        public void AddSnapGroupNodeInfoList(SnapGroupNodeInfo snapGroupNodeInfo)
        {
            if(_snapGroupNodeInfoList.Contains(snapGroupNodeInfo) == false)
            {
                _snapGroupNodeInfoList.Add(snapGroupNodeInfo);
            }
        }

        public void RemoveSnapGroupNodeInfoList(SnapGroupNodeInfo snapGroupNodeInfo)
        {
            if(_snapGroupNodeInfoList.Contains(snapGroupNodeInfo) == true)
            {
                _snapGroupNodeInfoList.Remove(snapGroupNodeInfo);
            }
        }

        public AssignPropertyInfo[] GetAssignPropertyInfoList()
        {
            return _assignPropertyInfoList.ToArray(typeof(AssignPropertyInfo)) as AssignPropertyInfo[];
        }

        /// <summary>
        /// The same entry object is added only once; separate objects with equal values are all
        /// kept.
        /// </summary>
        public void AddAssignPropertyInfoList(AssignPropertyInfo assignPropertyInfo)
        {
            if(_assignPropertyInfoList.Contains(assignPropertyInfo) == false)
            {
                _assignPropertyInfoList.Add(assignPropertyInfo);
            }
        }

        public void RemoveAssignPropertyInfoList(AssignPropertyInfo assignPropertyInfo)
        {
            if(_assignPropertyInfoList.Contains(assignPropertyInfo) == true)
            {
                _assignPropertyInfoList.Remove(assignPropertyInfo);
            }
        }
        #endregion
    }
}
