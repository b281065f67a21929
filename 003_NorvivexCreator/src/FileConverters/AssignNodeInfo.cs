/*
 * Reads one assign element from XML into an object that holds a node ID, a bank name and a list of
 * AssignPropertyInfo entries, and writes it back out in a different shape. DeserializeFrom reads
 * the element's prop attribute once and passes it, with the bank name, to
 * AssignPropertyInfo.DeserializeFrom for every pm child. SerializeTo then has each kept entry
 * write itself inside a Node or SnapshotPropertyAssign element. The entry list is the only shared
 * state: AddAssignPropertyInfoList skips entries already present, and GetAssignPropertyInfoList
 * returns a new array in insertion order.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections;

using Northwoods.Go;

namespace Norvivex.Creator.FileConverters
{
    /// <summary>
    /// Outside code gets instances through DeserializeFrom, because the parameterless constructor
    /// is protected.
    /// </summary>
    internal class AssignNodeInfo
    {
        private int _nodeID;
        private string _orgBankName;
        #region ComplexProperty
        /// <summary>
        /// Holds entries in insertion order. Contains, Add and Remove use reference equality here,
        /// because AssignPropertyInfo does not override Equals.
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
        /// <summary> 생성자 </summary>
        protected AssignNodeInfo() {}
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
        public static AssignNodeInfo DeserializeFrom(XmlNode xmlNode, int nodeID, string orgBankName)
        {
            // A null element gives null rather than an empty object, so callers must check the
            // result.
            if(xmlNode == null) return null;

            AssignNodeInfo assignNodeInfo = new AssignNodeInfo();

            assignNodeInfo._nodeID = nodeID;
            assignNodeInfo._orgBankName = orgBankName;

            string targetProp;
            // The prop attribute is required: if it is missing, the indexer returns null and
            // reading Value throws. The same text becomes the OrgName of every child entry.
            targetProp = xmlNode.Attributes["prop"].Value;

            AssignPropertyInfo assignPropertyInfo;
            foreach (XmlNode node in xmlNode)
            {
                // Only children named pm are read; any other element, text or comment node is
                // skipped.
                if(node.Name != "pm") continue;

                assignPropertyInfo = AssignPropertyInfo.DeserializeFrom(node, orgBankName, targetProp);
                // A null result is dropped. This happens for a Node-attached entry whose name
                // attribute is Name.
                if(assignPropertyInfo != null) assignNodeInfo.AddAssignPropertyInfoList(assignPropertyInfo);
            }

            return assignNodeInfo;
        }

        //---------------------------------------------------------------------
        /// <summary> 해당 Assign Node 에 대한 xmlNode 정보를 Serialize한다. </summary>
        public void SerializeTo(XmlTextWriter writer, bool isSnapAssign)
        {
            // The flag chooses the element name. With the flag set, the element also gets a prop
            // attribute taken from the first entry whose Name is not null.
            if(isSnapAssign)
                writer.WriteStartElement("SnapshotPropertyAssign");
            else
                writer.WriteStartElement("Node");
            // The ID is zero-padded to six digits, so 42 becomes 000042 and -5 becomes -000005.
            writer.WriteAttributeString("id", this.NodeID.ToString("000000"));

            bool foundPropNameInfo = false;

            AssignPropertyInfo[] assignPropertyInfoArray = this.GetAssignPropertyInfoList();
            foreach(AssignPropertyInfo assignPropertyInfo in assignPropertyInfoArray)
            {
                // Only the first non-null Name is used as the prop attribute. Later names appear
                // only on their own Assign elements.
                if(isSnapAssign && (!foundPropNameInfo) && (assignPropertyInfo.Name != null))
                {
                    writer.WriteAttributeString("prop", assignPropertyInfo.Name);
                    foundPropNameInfo = true;
                }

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

        /// <summary>
        /// AssignNodeInfo 의 NodeID를 설정/반환 한다.
        /// </summary>
        public int NodeID
        {
            get { return _nodeID; }
            set { _nodeID = value; }
        }
        /// <summary>
        /// AssignNodeInfo 의 OrgBankName를 설정/반환 한다.
        /// </summary>
        public string OrgBankName
        {
            get { return _orgBankName; }
            set { _orgBankName = value; }
        }

        #endregion

        //-------------------------------------------------------------------------
        //
        //
        //  Complex Properties
        //
        // ------------------------------------------------------------------------
        #region ComplexProperty method

        public AssignPropertyInfo[] GetAssignPropertyInfoList()
        {
            // Each call builds a new array, so changing that array does not change the list. An
            // empty list gives an empty array.
            return _assignPropertyInfoList.ToArray(typeof(AssignPropertyInfo)) as AssignPropertyInfo[];
        }

        public void AddAssignPropertyInfoList(AssignPropertyInfo assignPropertyInfo)
        {
            // An entry that is already in the list, by reference, is ignored, so adding the same
            // object twice leaves one copy.
            if(_assignPropertyInfoList.Contains(assignPropertyInfo) == false)
            {
                _assignPropertyInfoList.Add(assignPropertyInfo);
            }
        }

        public void RemoveAssignPropertyInfoList(AssignPropertyInfo assignPropertyInfo)
        {
            // Removes the first occurrence. An entry that is not in the list leaves the list
            // unchanged.
            if(_assignPropertyInfoList.Contains(assignPropertyInfo) == true)
            {
                _assignPropertyInfoList.Remove(assignPropertyInfo);
            }
        }

        #endregion
    }
}
