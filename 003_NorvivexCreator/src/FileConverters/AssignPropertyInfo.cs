/*
 * Holds one assignment from a source property to a target. The Org-prefixed fields keep what was
 * captured when the XML was read; the other fields are used for writing. DeserializeFrom takes the
 * source names from its caller and the target bank and ID from attributes, and it maps the
 * AttachType and map attributes onto AssignTargetType and LinkType names. SerializeTo writes an
 * Assign element from the non-Org properties. Of those, DeserializeFrom sets only TargetID,
 * TargetType and TargetLinkType, and any string property still null is left out of the output.
 */
using System.Windows.Forms;
using System.Xml;

using Northwoods.Go;

namespace Norvivex.Creator.FileConverters
{
    internal class AssignPropertyInfo
    {
        /// <summary>
        /// These Org fields record load-time values. DeserializeFrom never sets OrgRefID or
        /// OrgTargetID, so both stay 0 unless assigned elsewhere.
        /// </summary>
        private string _orgBankName;
        private string _orgName;
        private int _orgRefID;
        private int _orgTargetID;
        private string _orgTargetBankName;
        private string _orgTargetName;
        private string _orgTargetValue;

        /// <summary>
        /// SerializeTo writes the fields from here down. TargetMin, TargetMax and TargetStep are
        /// kept as unparsed strings and are written only for a Property target.
        /// </summary>
        private string _name;
        private string _targetLinkType;
        private string _targetType;
        private int _targetID;
        private string _targetName;
        private string _targetValue;
		private string _targetMin; 
		private string _targetMax; 
		private string _targetStep; 

        //-------------------------------------------------------------------------
        //
        //
        // Constructors
        //
        // ------------------------------------------------------------------------
        #region constructors
        public AssignPropertyInfo() {}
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
        public static AssignPropertyInfo DeserializeFrom(XmlNode xmlNode, string orgBankName, string orgName)
        {
            // A null element gives null, and so does a Node-attached entry named Name further
            // down.
            if(xmlNode == null) return null;

            AssignPropertyInfo assignPropertyInfo = new AssignPropertyInfo();
            assignPropertyInfo.OrgName = orgName;
            assignPropertyInfo.OrgBankName = orgBankName;
            // The bank, TargetID, AttachType and map attributes are all required. A missing one
            // throws when Value is read, and a TargetID that is not an integer makes int.Parse
            // throw.
            assignPropertyInfo.OrgTargetBankName = xmlNode.Attributes["bank"].Value;
            assignPropertyInfo.TargetID = int.Parse(xmlNode.Attributes["TargetID"].Value);

            string attachType = xmlNode.Attributes["AttachType"].Value;
            // An AttachType of Node is stored as the Property target type and also needs name and
            // presetValue attributes. Any other AttachType text is stored unchanged, even if it
            // matches no AssignTargetType name.
            if(attachType == "Node")
            {
                assignPropertyInfo.TargetType = Norvivex.Creator.PanelObjects.AssignTargetType.Property.ToString();
                assignPropertyInfo.OrgTargetName = xmlNode.Attributes["name"].Value;
                assignPropertyInfo.OrgTargetValue  = xmlNode.Attributes["presetValue"].Value;

                // An entry whose name attribute is exactly Name is dropped by returning null.
                // AssignNodeInfo.DeserializeFrom treats that as nothing to add.
                if(assignPropertyInfo.OrgTargetName == "Name") return null;
            }
            else
                assignPropertyInfo.TargetType = attachType;

            // The map text is matched case-sensitively. SNAP becomes SNAPSHOT, NODE becomes
            // CONTROL, DISCRETE_PLUS becomes DISCRETE_HI, DISCRETE_MINUS becomes DISCRETE_LO, and
            // DISCRETE_TOGGLE keeps its name. Anything else, including snap in lower case, becomes
            // UNKNOWN.
            string linkType = xmlNode.Attributes["map"].Value;
            if (linkType == "SNAP")
                assignPropertyInfo.TargetLinkType = Norvivex.Creator.General.LinkType.SNAPSHOT.ToString();
            else if (linkType == "NODE")
                assignPropertyInfo.TargetLinkType = Norvivex.Creator.General.LinkType.CONTROL.ToString();
            else if (linkType == "DISCRETE_PLUS")
                assignPropertyInfo.TargetLinkType = Norvivex.Creator.General.LinkType.DISCRETE_HI.ToString();
            else if (linkType == "DISCRETE_MINUS")
                assignPropertyInfo.TargetLinkType = Norvivex.Creator.General.LinkType.DISCRETE_LO.ToString();
            else if (linkType == "DISCRETE_TOGGLE")
                assignPropertyInfo.TargetLinkType = Norvivex.Creator.General.LinkType.DISCRETE_TOGGLE.ToString();
            else
                assignPropertyInfo.TargetLinkType = Norvivex.Creator.General.LinkType.UNKNOWN.ToString();
            return assignPropertyInfo;
        }

        //---------------------------------------------------------------------
        /// <summary> 해당 Assign Node 에 대한 xmlNode 정보를 Serialize한다. </summary>
        public void SerializeTo(XmlTextWriter writer)
        {
            writer.WriteStartElement("Assign");
            // A null property writes no attribute, so an entry with no Name gets no prop
            // attribute.
            if (Name != null) writer.WriteAttributeString("prop", Name);
            if (TargetLinkType != null) writer.WriteAttributeString("linkType", TargetLinkType);
            if (TargetType != null) writer.WriteAttributeString("targetType", TargetType);
            // Node and Property targets get a six-digit zero-padded ID, so 7 is written as 000007.
            // Any other target type, including null, writes a plain 7.
            if ((TargetType == Norvivex.Creator.PanelObjects.AssignTargetType.Node.ToString()) 
                || (TargetType == Norvivex.Creator.PanelObjects.AssignTargetType.Property.ToString()))
                writer.WriteAttributeString("targetID", TargetID.ToString("000000"));
            else
                writer.WriteAttributeString("targetID", TargetID.ToString());
            // The target name, value and range attributes belong only to Property targets; for
            // other types they are not written even when set. The range values are written in the
            // order max, step, min.
            if(TargetType == Norvivex.Creator.PanelObjects.AssignTargetType.Property.ToString())
            {
                if (TargetName != null) writer.WriteAttributeString("targetProp", TargetName);
                if (TargetValue != null) writer.WriteAttributeString("targetValue", TargetValue);
                if (TargetMax != null) writer.WriteAttributeString("targetMax", TargetMax.ToString());
                if (TargetStep != null) writer.WriteAttributeString("targetStep", TargetStep.ToString());
                if (TargetMin != null) writer.WriteAttributeString("targetMin", TargetMin.ToString());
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

        /// <summary> 로드할 당시의Assign의 Bank 이름을 설정/반환 한다. </summary>
        public string OrgBankName
        {
            get { return _orgBankName; }
            set { _orgBankName = value; }
        }
        /// <summary> 로드할 당시의 Assign 대상 속성 이름을 설정/반환 한다. </summary>
        public string OrgName
        {
            get { return _orgName; }
            set { _orgName = value; }
        }
        /// <summary> 로드할 당시의 Assign의 RefID를 설정/반환 한다. </summary>
        public int OrgRefID
        {
            get { return _orgRefID; }
            set { _orgRefID = value; }
        }
        /// <summary> 로드할 당시의 Assign 목표의 TargetID를 설정/반환 한다. </summary>
        public int OrgTargetID
        {
            get { return _orgTargetID; }
            set { _orgTargetID = value; }
        }
        /// <summary> 로드할 당시의 Assign의 목표의 Bank 이름을 설정/반환 한다. </summary>
        public string OrgTargetBankName
        {
            get { return _orgTargetBankName; }
            set { _orgTargetBankName = value; }
        }
        /// <summary> 로드할 당시의 Assign의 목표이름을 설정/반환 한다. </summary>
        public string OrgTargetName
        {
            get { return _orgTargetName; }
            set { _orgTargetName = value; }
        }
        /// <summary> 로드할 당시의 Assign의 목표값을 설정/반환 한다. </summary>
        public string OrgTargetValue
        {
            get { return _orgTargetValue; }
            set { _orgTargetValue = value; }
        }
		
        /// <summary> Assign의 리스트의 이름을 설정/반환 한다. </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary> Assign의 링크타입을 설정/반환 한다. </summary>
        public string TargetLinkType
        {
            // Holds a LinkType name as text. After DeserializeFrom it is never null, because
            // unmatched map values become UNKNOWN.
            get { return _targetLinkType; }
            set { _targetLinkType = value; }
        }
        /// <summary> Assign의 타입을 설정/반환 한다. </summary>
        public string TargetType
        {
            // SerializeTo compares this with AssignTargetType names by exact string equality, so a
            // value in different case counts as neither Node nor Property.
            get { return _targetType; }
            set { _targetType = value; }
        }
        /// <summary> Assign의 TargetID를 설정/반환 한다. </summary>
        public int TargetID
        {
            get { return _targetID; }
            set { _targetID = value; }
        }
        /// <summary> Assign Target의 이름을 설정/반환 한다. </summary>
        public string TargetName
        {
            get { return _targetName; }
            set { _targetName = value; }
        }
        /// <summary> Assign의 값을 설정/반환 한다. </summary>
        public string TargetValue
        {
            get { return _targetValue; }
            set { _targetValue = value; }
        }
        /// <summary>
        /// Lower bound text for a Property target. Like TargetMax and TargetStep, it is stored and
        /// written as given, without parsing.
        /// </summary>
        public string TargetMin
        {
            get { return _targetMin; }
            set { _targetMin = value; }
        }
        public string TargetMax
        {
            get { return _targetMax; }
            set { _targetMax = value; }
        }
        public string TargetStep
        {
            get { return _targetStep; }
            set { _targetStep = value; }
        }
        #endregion
    }
}
