/*
 * Reads a parameter set's snapshot data into assignment entries. The DeserializeAssign override
 * does not call the base, so for a parameter set the pm children are ignored and assignments come
 * only from the snap child. Each node child there carries a SnapData attribute holding an XML
 * string. DeserializeAssignFromSnapStr parses that string into one property assignment per stored
 * property. Each Group under Groups becomes a SnapGroupInfo plus one group assignment. Snap groups
 * are kept in their own list, with the same add, remove and get pattern as the base lists.
 */
namespace Norvivex.Creator.FileConverters
{
    internal class ParameterSetInfo : PanelObjectInfo
    {
        #region メンバ変数

        /// <summary>
        /// Filled by DeserializeAssign with one entry for each Group element that parses.
        /// </summary>
        private System.Collections.ArrayList _snapGroupInfoList = new System.Collections.ArrayList();

        #endregion

        #region コンストラクタ

        public ParameterSetInfo()
        { }

        /// <summary>
        /// Builds a set without XML; the snap group list starts empty.
        /// </summary>
        public ParameterSetInfo(string classShortName, int index)
            :
            base(classShortName, index)
        { }

        #endregion

        #region I/O

        protected override void DeserializeAssign(System.Xml.XmlNode xmlNode)
        {
            // A set with no snap element gets no assignments at all.
            if (xmlNode["snap"] != null)
            {
                foreach (System.Xml.XmlNode node in xmlNode["snap"])
                {
                    if (node.Name == "node")
                    {
                        // SnapData must be present on every node child; a missing attribute
                        // throws.
                        string snapStr = node.Attributes["SnapData"].Value;
                        this.DeserializeAssignFromSnapStr(snapStr);
                    }
                    else if (node.Name == "Groups")
                    {
                        foreach (System.Xml.XmlNode childNode in node)
                        {
                            if (childNode.Name == "Group")
                            {
                                SnapGroupInfo snapGroupInfo = SnapGroupInfo.DeserializeFrom(childNode);
                                if (snapGroupInfo != null)
                                {
                                    this._snapGroupInfoList.Add(snapGroupInfo);

                                    AssignPropertyInfo assignPropertyInfo = new AssignPropertyInfo();
                                    // The assignment points at the group by its Index.
                                    assignPropertyInfo.TargetID = snapGroupInfo.Index;
                                    assignPropertyInfo.TargetType = "Group";
                                    assignPropertyInfo.TargetLinkType = General.LinkType.SNAPSHOT.ToString();
                                    this.AddAssignPropertyInfoList(assignPropertyInfo);
                                }
                            }
                        }
                    }
                }
            }
        }

        protected void DeserializeAssignFromSnapStr(string snapXmlStr)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, references to external resources in the snapshot text are not
            // fetched.
            doc.XmlResolver = null;
            // Bare ampersands in stored text would stop the load. Text that is already escaped
            // gets escaped twice, so "&amp;" becomes "&amp;amp;".
            snapXmlStr = snapXmlStr.Replace("&", "&amp;");
            doc.LoadXml(snapXmlStr);
            // Enumerating an XmlDocument visits its top-level nodes, so only a root element named
            // node is read. A declaration or comment at top level fails the name test.
            foreach (System.Xml.XmlNode nodeNode in doc)
            {
                if (nodeNode.Name != "node")
                {
                    continue;
                }
                // pid is shared by every assignment built from this snapshot node and must parse
                // as an integer.
                int targetID = int.Parse(nodeNode.Attributes["pid"].Value);

                // A node element without "banks" carries no assignments and is skipped.
                if (nodeNode["banks"] == null)
                {
                    continue;
                }
                foreach (System.Xml.XmlNode bankNode in nodeNode["banks"])
                {
                    if (bankNode.Name != "bank")
                    {
                        continue;
                    }
                    // A bank's name is kept on each of its properties. A bank without a properties
                    // child adds nothing.
                    string targetBankNameStr = bankNode.Attributes["name"].Value;

                    if (bankNode["properties"] != null)
                    {
                        foreach (System.Xml.XmlNode propertyNode in bankNode["properties"])
                        {
                            if (propertyNode.Name != "property")
                            {
                                continue;
                            }
                            string propertyName = propertyNode.Attributes["name"].Value;
                            string propertyValue = propertyNode.Attributes["propValue"].Value;

                            // Example: a property with name "Gain" and propValue "-6" in bank "A"
                            // of a node with pid 12 gives OrgTargetID 12, OrgTargetName "Gain",
                            // OrgTargetValue "-6" and OrgTargetBankName "A".
                            AssignPropertyInfo assignPropertyInfo = new AssignPropertyInfo();
                            assignPropertyInfo.OrgTargetBankName = targetBankNameStr;
                            assignPropertyInfo.OrgTargetID = targetID;
                            assignPropertyInfo.OrgTargetName = propertyName;
                            assignPropertyInfo.OrgTargetValue = propertyValue;
                            assignPropertyInfo.TargetID = targetID;
                            assignPropertyInfo.TargetType = PanelObjects.AssignTargetType.Property.ToString();
                            assignPropertyInfo.TargetLinkType = General.LinkType.SNAPSHOT.ToString();
                            // Properties named exactly Name are dropped, so a node's name never
                            // becomes an assignment.
                            if (assignPropertyInfo.OrgTargetName != "Name")
                            {
                                this.AddAssignPropertyInfoList(assignPropertyInfo);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region プロパティ

        public SnapGroupInfo[] GetSnapGroupInfoList()
        {
            return this._snapGroupInfoList.ToArray(typeof(SnapGroupInfo)) as SnapGroupInfo[];
        }

        public void AddSnapGroupInfoList(SnapGroupInfo snapGroupInfo)
        {
            // An item already present by Contains is not added again.
            if (this._snapGroupInfoList.Contains(snapGroupInfo) == false)
            {
                this._snapGroupInfoList.Add(snapGroupInfo);
            }
        }

        public void RemoveSnapGroupInfoList(SnapGroupInfo snapGroupInfo)
        {
            if (this._snapGroupInfoList.Contains(snapGroupInfo) == true)
            {
                this._snapGroupInfoList.Remove(snapGroupInfo);
            }
        }

        #endregion
    }
}
