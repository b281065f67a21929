/*
 * Adjusts project data read from XML so that older node and parameter-set records fit the current
 * model. Each NodeInfo subclass, bound to a stored class name through ClassBinding, first calls
 * base.Deserialize and then remaps TypeNumber; the parametric EQ class also keeps a
 * comma-separated bypass attribute in a field that BeforeDeserializeProperties later turns into
 * per-point properties. ParameterSetInfo reads a "snap" element, parses each node's embedded
 * snapshot XML into assign entries, and collects snapshot group entries. PropertyInfoComparator
 * orders PropertyInfo objects by SortIndex and then Name. ESPPropertyConverter renames and
 * translates selected properties, returning null for the ones to drop.
 */
using System.Collections.Concurrent;

namespace Norvivex.Creator.General.ProjectFile
{
    #region "@ ParametricEQNodeInfo"

    [ClassBinding("ParametricEQNode")]
    class ParametricEQNodeInfo : NodeInfo   // AddedSince 3.5
    {
        #region "@ private"
        /// <summary>
        /// An empty array means no stored bypass states. BeforeDeserializeProperties treats length
        /// zero as a file without the attribute, so this field must be filled by Deserialize before
        /// that method runs if the stored states are to be used.
        /// </summary>
        private string[] _bypassBackup = new string[0];
        #endregion

        #region "@ protected"
        protected override void Deserialize(System.Xml.XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);

            string bypassButtonStateBack = null;
            // The attribute indexer yields null for a missing attribute, so a missing attribute
            // and an empty value both leave the empty default. For example, "True,False,True"
            // becomes three entries.
            if (xmlNode.Attributes["bypassButtonStateBack"] != null) {
                bypassButtonStateBack = xmlNode.Attributes["bypassButtonStateBack"].Value;
            }
            if (bypassButtonStateBack != null && bypassButtonStateBack.Length > 0) {
                _bypassBackup = bypassButtonStateBack.Split(',');
            }
        }

        protected override void BeforeDeserializeProperties()
        {
            base.BeforeDeserializeProperties();

            // source code block DspCore/creator/creator_node_paramEQ.cpp load_parameter_file

            int numberOfEqPoints = 3;
            // TypeNumber picks the number of EQ points: 0 or below gives 3, 1 gives 5, 2 gives 7,
            // and 3 or more gives 9. For example, TypeNumber 2 passes the first two tests and
            // stops at 7.
            if (TypeNumber > 0) numberOfEqPoints = 5;
            if (TypeNumber > 1) numberOfEqPoints = 7;
            if (TypeNumber > 2) numberOfEqPoints = 9;

            // With no stored states, bypassAll is added as false and every point defaults to
            // false. When stored states exist, bypassAll is added as true and the stored values
            // are kept.
            if (_bypassBackup.Length == 0) {
                // Before 3.5, no bypassBackup property
                this.AddPropertyInfoList(new PropertyInfo("bypassAll", false.ToString(), -1));
                _bypassBackup = new string[numberOfEqPoints];
                for (int i = 0; i < numberOfEqPoints; i++) {
                    _bypassBackup[i] = false.ToString();
                }
            }
            else {
                this.AddPropertyInfoList(new PropertyInfo("bypassAll", true.ToString(), -1));
            }

            // Properties are named bypassBackup1 to bypassBackupN and read entry i-1. A stored
            // list must hold at least N entries or the indexing throws, and entries beyond N are
            // ignored.
            for (int i = 1; i <= numberOfEqPoints; i++) {
                this.AddPropertyInfoList(new PropertyInfo("bypassBackup" + i, _bypassBackup[i - 1].ToString(), -1));
            }
        }

        #endregion
    }

    #endregion

    #region "@ STDMixerNodeInfo"

    [ClassBinding("STDMixer")]
    class STDMixerNodeInfo : NodeInfo   // AddedSince 3.5
    {
        #region "@ protected"

        protected override void Deserialize(System.Xml.XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);

            // C_Mixer,C_Mixer_Sub was removed in 3.5
            // Type mapping for C_Mixer_Down
            if (TypeNumber > 4) {
                // Stored numbers above 4 move down by one (5 becomes 4, 6 becomes 5), and 0 to 4
                // stay as they are.
                TypeNumber--;
            }
        }

        #endregion
    }

    #endregion

    #region "@ SGeneratorNodeInfo"

    [ClassBinding("SGenerator")]
    class SGeneratorNodeInfo : NodeInfo   // AddedSince 3.5
    {
        #region "@ protected"

        /// <summary>
        /// Any TypeNumber other than 3 or 4 is left as read.
        /// </summary>
        protected override void Deserialize(System.Xml.XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);

            if (TypeNumber == 3) {  // 3 -> 1
                TypeNumber = 1;
            }
            else if (TypeNumber == 4) { // 4 -> 2
                TypeNumber = 2;
            }
        }

        #endregion
    }

    #endregion

    #region "@ SSelectorNodeInfo"

    [ClassBinding("SSelector")]
    class SSelectorNodeInfo : NodeInfo   // AddedSince 3.5
    {
        #region "@ protected"

        protected override void Deserialize(System.Xml.XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);
            // Same shift as the mixer: values above 4 drop by one, for example 7 becomes 6, and
            // lower values stay unchanged.
            if (TypeNumber > 4) {
                TypeNumber--;
            }
        }

        #endregion
    }

    #endregion

    #region "@ DeviceNodeInfo"

    [ClassBinding("DeviceNode")]
    class DeviceNodeInfo : NodeInfo  // AddedSince 3.5
    {
        #region "@ protected"

        protected override void Deserialize(System.Xml.XmlNode xmlNode)
        {
            base.Deserialize(xmlNode);
            // Each stored number maps to one DeviceNode.Type value through the else-if chain, so
            // only one assignment happens. Stored 26 has no branch here, and numbers with no
            // branch, such as 39, keep their value.
            if (TypeNumber == 0) TypeNumber = (int)Nodes.DeviceNode.Type.C_In992;
            else if (TypeNumber == 1) TypeNumber = (int)Nodes.DeviceNode.Type.C_In994;
            else if (TypeNumber == 2) TypeNumber = (int)Nodes.DeviceNode.Type.C_In908;
            else if (TypeNumber == 3) TypeNumber = (int)Nodes.DeviceNode.Type.C_In932;
            else if (TypeNumber == 4) TypeNumber = (int)Nodes.DeviceNode.Type.C_In934;
            else if (TypeNumber == 5) TypeNumber = (int)Nodes.DeviceNode.Type.C_In1808;
            else if (TypeNumber == 6) TypeNumber = (int)Nodes.DeviceNode.Type.C_In1804;
            else if (TypeNumber == 7) TypeNumber = (int)Nodes.DeviceNode.Type.C_In482;
            else if (TypeNumber == 8) TypeNumber = (int)Nodes.DeviceNode.Type.C_In486;
            else if (TypeNumber == 9) TypeNumber = (int)Nodes.DeviceNode.Type.C_In416;
            else if (TypeNumber == 10) TypeNumber = (int)Nodes.DeviceNode.Type.C_In412;
            else if (TypeNumber == 11) TypeNumber = (int)Nodes.DeviceNode.Type.C_In832;
            else if (TypeNumber == 12) TypeNumber = (int)Nodes.DeviceNode.Type.C_In834;
            else if (TypeNumber == 13) TypeNumber = (int)Nodes.DeviceNode.Type.C_OUT992;
            else if (TypeNumber == 14) TypeNumber = (int)Nodes.DeviceNode.Type.C_OUT994;
            else if (TypeNumber == 15) TypeNumber = (int)Nodes.DeviceNode.Type.C_OUT908;
            else if (TypeNumber == 16) TypeNumber = (int)Nodes.DeviceNode.Type.C_OUT932;
            else if (TypeNumber == 17) TypeNumber = (int)Nodes.DeviceNode.Type.C_OUT934;
            else if (TypeNumber == 18) TypeNumber = (int)Nodes.DeviceNode.Type.C_OUT1808;
            else if (TypeNumber == 19) TypeNumber = (int)Nodes.DeviceNode.Type.C_OUT1804;
            else if (TypeNumber == 20) TypeNumber = (int)Nodes.DeviceNode.Type.C_OUT488;
            else if (TypeNumber == 37) TypeNumber = (int)Nodes.DeviceNode.Type.C_OUT482;
            else if (TypeNumber == 38) TypeNumber = (int)Nodes.DeviceNode.Type.C_Out866;
            else if (TypeNumber == 21) TypeNumber = (int)Nodes.DeviceNode.Type.F_Logic;
            else if (TypeNumber == 22) TypeNumber = (int)Nodes.DeviceNode.Type.F_Analog;
            else if (TypeNumber == 23) TypeNumber = (int)Nodes.DeviceNode.Type.F_AES;
            else if (TypeNumber == 24) TypeNumber = (int)Nodes.DeviceNode.Type.F_Dante_In;
            else if (TypeNumber == 25) TypeNumber = (int)Nodes.DeviceNode.Type.F_Dante_Out;
            else if (TypeNumber == 27) TypeNumber = (int)Nodes.DeviceNode.Type.F_Internal_Analog_In;
            else if (TypeNumber == 28) TypeNumber = (int)Nodes.DeviceNode.Type.F_Internal_Analog_Out;
            else if (TypeNumber == 29) TypeNumber = (int)Nodes.DeviceNode.Type.F_Internal_Digital_In;
            else if (TypeNumber == 30) TypeNumber = (int)Nodes.DeviceNode.Type.C_Generic_Input;
            else if (TypeNumber == 31) TypeNumber = (int)Nodes.DeviceNode.Type.C_Generic_Output;
            else if (TypeNumber == 32) TypeNumber = (int)Nodes.DeviceNode.Type.C_EXT0808;
            else if (TypeNumber == 33) TypeNumber = (int)Nodes.DeviceNode.Type.C_EXT0404_INPUT;
            else if (TypeNumber == 34) TypeNumber = (int)Nodes.DeviceNode.Type.C_EXT0404_OUTPUT;
            else if (TypeNumber == 35) TypeNumber = (int)Nodes.DeviceNode.Type.F_AES3_Out;
            else if (TypeNumber == 36) TypeNumber = (int)Nodes.DeviceNode.Type.F_Aux_Out;
            // This test runs on the value left after the chain. It matches a stored 26, or a
            // mapped enum value that equals 26.
            if (TypeNumber == 26) {
                TypeNumber = 0;
                // The record becomes a LineInput node with type 0, identified by the full type
                // name.
                ClassName = typeof(Norvivex.Creator.Nodes.LineInput).FullName;
            }
        }
        #endregion
    }
    #endregion

    #region "@ ParameterSetInfo"

    class ParameterSetInfo : PanelObjectInfo
    {
        #region"@ public"

        public ParameterSetInfo() : base()
        {
        }

        public ParameterSetInfo(string classShortName, int index) : base(classShortName, index)
        {
        }

        #endregion

        #region "@ protected"

        /// <summary>
        /// Reads only the children of "snap". A "node" child supplies a SnapData string, a "Groups"
        /// child supplies Group entries, and other names are ignored. Nothing is added when there
        /// is no "snap" element.
        /// </summary>
        protected override void DeserializeAssign(System.Xml.XmlNode xmlNode)
        {
            if (xmlNode["snap"] != null) {
                foreach (System.Xml.XmlNode childXmlNode in xmlNode["snap"]) {
                    if (childXmlNode.Name == "node") {
                        // "/node/banks[@name|text()='param0']/properties/property"
                        string data = childXmlNode.Attributes["SnapData"].Value;
                        // The SnapData attribute must be present; reading Value on a missing
                        // attribute throws.
                        DeserializeAssignFromSnapStr(data);

                        continue;
                    }
                    else if (childXmlNode.Name == "Groups") {
                        foreach (System.Xml.XmlNode groupXmlNode in childXmlNode) {
                            if (groupXmlNode.Name == "Group") {
                                // A null result is skipped, so no group entry or assign entry is
                                // created for it.
                                SnapGroupInfo snapGroupInfo = SnapGroupInfo.DeserializeFrom(groupXmlNode);
                                if (snapGroupInfo != null) {
                                    // The group is added straight to the list, which skips the
                                    // duplicate check in AddSnapGroupInfoList.
                                    _snapGroupInfoList.Add(snapGroupInfo);

                                    // Each group also becomes an assign entry that targets the
                                    // group by its Index, with link type SNAPSHOT.
                                    AssignPropertyInfo assignPropertyInfo = new AssignPropertyInfo();
                                    assignPropertyInfo.TargetID = snapGroupInfo.Index;
                                    assignPropertyInfo.TargetType = "Group";
                                    assignPropertyInfo.TargetLinkType = LinkType.SNAPSHOT.ToString();
                                    this.AddAssignPropertyInfoList(assignPropertyInfo);
                                }
                            }
                        }

                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Turns one snapshot XML string into assign entries, one per property in each bank of each
        /// top-level "node" element.
        /// </summary>
        protected void DeserializeAssignFromSnapStr(string snapXmlStr)
        {
            System.Xml.XmlDocument childXmlDoc = new System.Xml.XmlDocument();
            // Bare ampersands in the stored snapshot text would make LoadXml throw, so each one is
            // escaped before parsing. This also double-escapes any "&amp;" that is already in the
            // text.
            snapXmlStr = snapXmlStr.Replace("&", "&amp;");
            // LoadXml throws on text that is still not well-formed XML, and the exception is not
            // caught here.
            childXmlDoc.LoadXml(snapXmlStr);
            // Only top-level children of the parsed document are checked. The "pid" attribute must
            // parse as an int, or int.Parse throws.
            foreach (System.Xml.XmlNode childXmlNode in childXmlDoc) {
                if (childXmlNode.Name == "node") {
                    int pid = int.Parse(childXmlNode.Attributes["pid"].Value);

                    // Each "node" must contain a "banks" element; the indexer returns null
                    // otherwise and the loop cannot enumerate it.
                    foreach (System.Xml.XmlNode grandXmlNode in childXmlNode["banks"]) {
                        // PropertyInfo 는 node 자기 자신에 속한 데이터이므로 Target 으로 들어간다.
                        if (grandXmlNode.Name == "bank") {
                            string bankName = grandXmlNode.Attributes["name"].Value;
                            // A bank without a "properties" element adds nothing.
                            if(grandXmlNode["properties"] != null) {
                                foreach (System.Xml.XmlNode greatGrandXmlNode in grandXmlNode["properties"]) {
                                    if (greatGrandXmlNode.Name == "property") {
                                        string name = greatGrandXmlNode.Attributes["name"].Value;
                                        string value = greatGrandXmlNode.Attributes["propValue"].Value;

                                        // The Org fields keep the bank, node id, name and value as
                                        // stored. The Target fields point at the same node id as a
                                        // Property target with link type SNAPSHOT.
                                        AssignPropertyInfo assignPropertyInfo = new AssignPropertyInfo();
                                        assignPropertyInfo.OrgTargetBankName = bankName;
                                        assignPropertyInfo.OrgTargetID = pid;
                                        assignPropertyInfo.OrgTargetName = name;
                                        assignPropertyInfo.OrgTargetValue = value;

                                        assignPropertyInfo.TargetID = pid;
                                        assignPropertyInfo.TargetType = AssignTargetType.Property.ToString();
                                        assignPropertyInfo.TargetLinkType = LinkType.SNAPSHOT.ToString();

                                        // A property named "Name" is parsed but not added. For
                                        // example, a bank holding Name and Gain adds only the Gain
                                        // entry.
                                        if (assignPropertyInfo.OrgTargetName != "Name") {
                                            this.AddAssignPropertyInfoList(assignPropertyInfo);
                                        }
                                    }
                                }
                            }
                            continue;
                        }
                    }
                }
            }
            return;
        }

        #endregion

        #region "@ snap in out group"

        /// <summary>
        /// Untyped list of SnapGroupInfo. DeserializeAssign and AddSnapGroupInfoList add to it, and
        /// RemoveSnapGroupInfoList removes from it.
        /// </summary>
        private System.Collections.ArrayList _snapGroupInfoList = new System.Collections.ArrayList();

        public SnapGroupInfo[] GetSnapGroupInfoList()
        {
            // Returns a new SnapGroupInfo array, which is empty when the list is empty.
            return _snapGroupInfoList.ToArray(typeof(SnapGroupInfo)) as SnapGroupInfo[];
        }

        public void AddSnapGroupInfoList(SnapGroupInfo snapGroupInfo)
        {
            // Contains uses Equals, so an item already in the list is not added again.
            if (_snapGroupInfoList.Contains(snapGroupInfo) == false) {
                _snapGroupInfoList.Add(snapGroupInfo);
            }
        }

        public void RemoveSnapGroupInfoList(SnapGroupInfo snapGroupInfo)
        {
            // Remove deletes only the first matching item.
            if (_snapGroupInfoList.Contains(snapGroupInfo) == true) {
                _snapGroupInfoList.Remove(snapGroupInfo);
            }
        }

        #endregion
    }

    #endregion

    #region "@ PropertyInfoComparator"

    /// <summary>
    /// Orders PropertyInfo objects for non-generic sorts such as ArrayList.Sort.
    /// </summary>
    public class PropertyInfoComparator : System.Collections.IComparer
    {
        public int Compare(object obj1, object obj2)
        {
            PropertyInfo info1 = obj1 as PropertyInfo;
            PropertyInfo info2 = obj2 as PropertyInfo;

            // Objects that are not PropertyInfo count as null, and nulls sort after every real
            // entry.
            if (info1 == null && info2 == null) return 0;
            if (info1 == null) return 1;
            if (info2 == null) return -1;

            // The sign of the difference decides the order. For example, SortIndex 2 against 5
            // gives -3, so the first sorts first.
            int compare = info1.SortIndex - info2.SortIndex;
            if (compare == 0) {
                // Ties fall back to a culture-sensitive name comparison, so info1.Name must not be
                // null.
                compare = info1.Name.CompareTo(info2.Name);
            }

            return compare;
        }
    }

    #endregion

    #region "@ ESPPropertyConverter"

    class ESPPropertyConverter
    {
        /// <summary>
        /// Changes the given object and returns it, or returns null to mark the property for
        /// dropping. Name and Value are set from OrgName and OrgValue.
        /// </summary>
        public static PropertyInfo Convert(PropertyInfo info)
        {
            // The stored "Name" property becomes "label" with its original value.
            if (info.OrgName == "Name") {
                info.Name = "label";
                info.Value = info.OrgValue;
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(info.OrgName, "^SLOT[0-9]+$")) {
                // The slot number is kept as it is, so "SLOT3" becomes "slot3". Known card codes
                // get display text, and any other value becomes "Empty".
                info.Name = "slot" + info.OrgName.Replace("SLOT", "");
                if (info.OrgValue == "IN4OUT4") info.Value = "4x4 Mic/Line";
                else if (info.OrgValue == "IN4") info.Value = "4ch EDR Input";
                else if (info.OrgValue == "OUT4") info.Value = "4ch EDR Output";
                else if (info.OrgValue == "IN8") info.Value = "8ch AES3 In";
                else if (info.OrgValue == "OUT8") info.Value = "8ch AES3 Out";
                else info.Value = "Empty";
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(info.OrgName, "^GPSLOT[0-9]+$")) {
                // "GPSLOT5" becomes "gpSlot5". Only "NOCARD" is translated, and other values pass
                // through unchanged.
                info.Name = "gpSlot" + info.OrgName.Replace("GPSLOT", "");    // 1 ~ 12
                if (info.OrgValue == "NOCARD") info.Value = "Empty";  // NO_CARD -> Empty
                else info.Value = info.OrgValue;
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(info.OrgName, "^TECHNIC[0-9]+$")) {
                // The stored number is 1-based and is shifted down by one. For example, "TECHNIC4"
                // becomes technicID3, and "TECHNIC1" gives 0 and is dropped.
                int slotIndex = int.Parse(info.OrgName.Replace("TECHNIC", "")) - 1; // 1 ~ 12
                if (slotIndex == 0) return null;  // slotIndex 0 is processing node itself, skip it!
                info.Name = "technicID" + slotIndex;  // 1 ~ 12
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "IPAddress") {
                info.Name = "ipAddress";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "DSPType") {
                info.Name = "dspType";
                info.Value = info.OrgValue;
            }
            else if (info.OrgName == "BuildVersion") {
                // Output name is kept exactly as spelled here, since other code may look it up by
                // this string.
                info.Name = "firmwareViersion";
                info.Value = info.OrgValue;
            }
            else {
                // Any OrgName not matched above is dropped.
                return null;
            }

            return info;
        }
    }

    #endregion
}
