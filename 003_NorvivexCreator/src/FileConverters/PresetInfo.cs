/*
 * Rebuilds a preset's assignment data from its saved XML. DeserializeAssign walks the 'snap'
 * element. The node child of each DeviceNode or ESPNode carries a snapshot document as text in its
 * SnapData attribute. DeserializeAssignFromSnapStr turns that text into snapshot-linked property
 * assignments, adds extra assignments for certain node classes, and keeps a NodeInfo in the snap
 * node list. Group elements become SnapGroupInfo entries and group-targeted assignments. Both
 * lists grow with each read, are returned as typed arrays, and the group list can also be edited
 * directly without duplicates.
 */
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using Norvivex.Creator.General;
using System.Text.RegularExpressions;
using Norvivex.Creator.Nodes;
using AssignTargetType = Norvivex.Creator.PanelObjects.AssignTargetType;

namespace Norvivex.Creator.FileConverters
{
    /// <summary>
    /// Holds the snapshot nodes and groups found while reading a preset, alongside the assignment
    /// list it inherits from PanelObjectInfo.
    /// </summary>
    class PresetInfo : PanelObjectInfo
    {
        public PresetInfo()
        {
        }

        public PresetInfo(string classShortName, int index)
            : base(classShortName, index)
        {
        }

        #region SnapNode用

        /// <summary>
        /// NodeInfo objects, one for each snapshot 'node' element that NodeInfo.DeserializeFrom
        /// could read, in reading order.
        /// </summary>
        private ArrayList _snapNodeInfoList = new ArrayList();

        /// <summary>
        /// SnapGroupInfo objects, filled from saved Group elements and by AddSnapGroupInfoList.
        /// </summary>
        private ArrayList _snapGroupInfoList = new ArrayList();

        /// <summary>
        /// Reads the 'snap' child of the given element and does nothing when it is missing.
        /// Children other than DeviceNode, ESPNode and Groups are ignored.
        /// </summary>
        protected override void DeserializeAssign(XmlNode xmlNode)
        {
            if (null != xmlNode["snap"])
            {
                foreach (XmlNode node in xmlNode["snap"])
                {
                    // 複数ノード未対応のためこちらにもnode参照追加
                    if ((node.Name == "DeviceNode") || ((node.Name == "ESPNode")))
                    {
                        // プロパティセットの保存
                        foreach (XmlNode childNode in node)
                        {
                            // ノードの情報を元に戻す
                            if (childNode.Name == "node")
                            {
                                // The attribute holds a complete XML document as a string, which
                                // DeserializeAssignFromSnapStr parses on its own.
                                string snapXmlStr = childNode.Attributes["SnapData"].Value;

                                // SnapXMLを読み込む
                                DeserializeAssignFromSnapStr(snapXmlStr);
                            }
                        }
                    }
                    // 保存データから復帰させる
                    else if (node.Name == "Groups")
                    {
                        foreach (XmlNode childNode in node)
                        {
                            if (childNode.Name == "Group")
                            {
                                // When DeserializeFrom returns null, the group is skipped and no
                                // assignment is created for it.
                                SnapGroupInfo groupNodeInfo = SnapGroupInfo.DeserializeFrom(childNode);

                                if (groupNodeInfo != null)
                                {
                                    _snapGroupInfoList.Add(groupNodeInfo);

                                    AssignPropertyInfo apInfo  = new AssignPropertyInfo();

                                    // A group assignment targets the group by its Index. It uses
                                    // the literal type "Group" rather than an AssignTargetType
                                    // value, and it is linked as a snapshot.
                                    apInfo.TargetID = groupNodeInfo.Index;
                                    apInfo.TargetType = "Group";
                                    apInfo.TargetLinkType = LinkType.SNAPSHOT.ToString();

                                    AddAssignPropertyInfoList(apInfo);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Parses one snapshot string and turns each stored property into an assignment whose
        /// original and target IDs point at the same node. It then adds assignments that depend on
        /// the node's class and records the node itself.
        /// </summary>
        protected void DeserializeAssignFromSnapStr(string snapXmlStr)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, the parser will not fetch external resources such as DTDs that the
            // string might reference.
            doc.XmlResolver = null;
            doc.LoadXml(snapXmlStr);
            // Only the document's top-level nodes are visited, so only a root element named 'node'
            // is processed. Declarations and other roots are skipped.
            foreach (XmlNode node in doc)
            {
                if (node.Name == "node")
                {
                    int orgTargetID = int.Parse(node.Attributes["pid"].Value);
                    // The type number chooses the channel layout for the SSelector and Meter
                    // branches below.
                    int typeNum = int.Parse(node.Attributes["typenumber"].Value); // 一括管理機器判定に利用

                    /* プロパティ情報 */
                    foreach (XmlNode n in node["banks"])
                    {
                        if (n.Name == "bank")
                        {
                            // Each property remembers the bank it came from. The Duplo branch
                            // below relies on the bank name Selector.
                            string orgTargetBankName = n.Attributes["name"].Value;

                            if (null != n["properties"])
                            {
                                foreach (XmlNode n2 in n["properties"])
                                {
                                    if (n2.Name == "property")
                                    {
                                        string orgTargetName = n2.Attributes["name"].Value;
                                        string orgTargetValue = n2.Attributes["propValue"].Value;

                                        AssignPropertyInfo ap = new AssignPropertyInfo();

                                        ap.OrgTargetBankName = orgTargetBankName;
                                        ap.OrgTargetID = orgTargetID;
                                        ap.OrgTargetName = orgTargetName;
                                        ap.OrgTargetValue = orgTargetValue;

                                        // TargetID mirrors OrgTargetID, while TargetName and
                                        // TargetValue are not set for these copied properties.
                                        ap.TargetID = orgTargetID;
                                        ap.TargetType = AssignTargetType.Property.ToString();
                                        ap.TargetLinkType = LinkType.SNAPSHOT.ToString();

                                        // 正式データ登録
                                        if (ap.OrgTargetName != "Name")
                                        {
                                            // Properties named Name are left out, so the node's
                                            // own name never becomes an assignment.
                                            AddAssignPropertyInfoList(ap);
                                        }

                                    }
                                }
                            }
                        }
                    }


                    string className = node.Attributes["class"].Value;
                    // Type.GetType returns null for a name it cannot resolve. In that case no
                    // class branch matches and only the NodeInfo step runs.
                    Type type = Type.GetType(className);

                    // Dueloの場合はプロパティを吐き出す
                    if (type == typeof(Duplo))
                    {

                        // Branch系
                        AssignPropertyInfo ap = null;

                        // Adds 16 empty control properties, one for each row and column from 1 to
                        // 4, named by Duplo.CreateBankPropName.
                        for (int prop_row = 1; prop_row <= 4; prop_row++)
                        {
                            for (int prop_col = 1; prop_col <= 4; prop_col++)
                            {
                                ap = new AssignPropertyInfo();
                                ap.TargetLinkType = LinkType.SNAPSHOT.ToString();
                                ap.TargetID = orgTargetID;
                                ap.TargetType = AssignTargetType.Property.ToString();
                                ap.TargetName = Duplo.CreateBankPropName(Duplo.PROP_CONTROL, prop_row, prop_col);
                                ap.TargetValue = "";
                                AddAssignPropertyInfoList(ap);
                            }
                        }


                        /* 特殊プロパティ */

                        ap = new AssignPropertyInfo();
                        ap.TargetLinkType = LinkType.SNAPSHOT.ToString();
                        ap.TargetID = orgTargetID;
                        ap.TargetType = AssignTargetType.Property.ToString();
                        ap.TargetName = Duplo.PROP_SELECTOR_CONTROL;
                        ap.TargetValue = "";
                        AddAssignPropertyInfoList(ap);

                        ap = new AssignPropertyInfo();
                        ap.TargetLinkType = LinkType.SNAPSHOT.ToString();
                        ap.TargetID = orgTargetID;
                        ap.TargetType = AssignTargetType.Property.ToString();
                        ap.TargetName = Duplo.PROP_CUSTOM;
                        ap.TargetValue = "";
                        AddAssignPropertyInfoList(ap);

                        // Labelは縦に登録してあるのでまとめる
                        AssignPropertyInfo[] orderdProps = new AssignPropertyInfo[32];
                        // Scans the assignment list for Selector-bank entries named like 'Preset
                        // 7', which goes to slot 6. The number must lie from 1 to 32 to fit the
                        // array, and a later match for the same number overwrites the earlier one.
                        foreach (AssignPropertyInfo ap2 in GetAssignPropertyInfoList())
                        {
                            if (ap2.OrgTargetName != null && ap2.OrgTargetBankName == "Selector"
                                && Regex.IsMatch(ap2.OrgTargetName, "^Preset [0-9]+$"))
                            {
                                // "Preset 1"
                                int index = int.Parse(ap2.OrgTargetName.Replace("Preset ", ""));
                                orderdProps[index - 1] = ap2;
                            }
                        }

                        string str = null;
                        // All 32 slots are read, so entries Preset 1 to Preset 32 are expected.
                        // Their values are joined with commas in number order; for example, A, B
                        // and C in slots 0 to 2 start the string as A,B,C. Each source entry is
                        // removed afterwards, so only the joined labels assignment remains.
                        for (int index = 0; index < orderdProps.Length; index++)
                        {
                            if (str == null)
                            {
                                // 1番目はカンマ要らない
                                str = orderdProps[index].OrgTargetValue;
                            }
                            else
                            {
                                str += ("," + orderdProps[index].OrgTargetValue);
                            }

                            // 情報削除
                            RemoveAssignPropertyInfoList(orderdProps[index]);
                        }

                        // The joined string becomes the single labels property for this node, with
                        // the same snapshot link and node ID as the others.
                        ap = new AssignPropertyInfo();
                        ap.TargetLinkType = LinkType.SNAPSHOT.ToString();
                        ap.TargetID = orgTargetID;
                        ap.TargetType = AssignTargetType.Property.ToString();
                        ap.TargetName = Duplo.PROP_LABELS;
                        ap.TargetValue = str;
                        AddAssignPropertyInfoList(ap);
                    }
                    // Technicの場合はプロパティを吐き出す
                    else if (type == typeof(Technic))
                    {
                        // 機能系
                        AssignPropertyInfo ap = null;

                        // LEVELは0埋め
                        ap = new AssignPropertyInfo();
                        // The level property is written with the fixed value 0.
                        ap.TargetLinkType = LinkType.SNAPSHOT.ToString();
                        ap.TargetID = orgTargetID;
                        ap.TargetType = AssignTargetType.Property.ToString();
                        ap.TargetName = Technic.PROP_LEVEL;
                        ap.TargetValue = "0";
                        AddAssignPropertyInfoList(ap);

                        ap = new AssignPropertyInfo();
                        ap.TargetLinkType = LinkType.SNAPSHOT.ToString();
                        ap.TargetID = orgTargetID;
                        ap.TargetType = AssignTargetType.Property.ToString();
                        ap.TargetName = Technic.PROP_SELECTOR_CONTROL;
                        ap.TargetValue = "";
                        AddAssignPropertyInfoList(ap);

                        // LABELS系はいったん名前を取り出す
                        AssignPropertyInfo[] orderdProps = new AssignPropertyInfo[32];
                        foreach (AssignPropertyInfo ap2 in GetAssignPropertyInfoList())
                        {
                            // Unlike the Duplo branch, this match accepts any bank and only checks
                            // the 'Select N' name. For example, Select 12 fills slot 11.
                            if (ap2.OrgTargetName != null && Regex.IsMatch(ap2.OrgTargetName, "^Select [0-9]+$"))
                            {
                                // "Select 1"
                                int index = int.Parse(ap2.OrgTargetName.Replace("Select ", ""));
                                orderdProps[index - 1] = ap2;
                            }
                        }

                        string str = null;
                        // Joins the values the same way as for Duplo: all 32 slots in order,
                        // separated by commas, with each collected entry removed.
                        for (int index = 0; index < orderdProps.Length; index++)
                        {
                            if (str == null)
                            {
                                // 1番目はカンマ要らない
                                str = orderdProps[index].OrgTargetValue;
                            }
                            else
                            {
                                str += ("," + orderdProps[index].OrgTargetValue);
                            }

                            // 情報削除
                            RemoveAssignPropertyInfoList(orderdProps[index]);
                        }

                        ap = new AssignPropertyInfo();
                        ap.TargetLinkType = LinkType.SNAPSHOT.ToString();
                        ap.TargetID = orgTargetID;
                        ap.TargetType = AssignTargetType.Property.ToString();
                        ap.TargetName = Technic.PROP_LABELS;
                        ap.TargetValue = str;
                        AddAssignPropertyInfoList(ap);
                    }
                    // Sourceの場合はプロパティを吐き出す
                    else if (type == typeof(SSelector))
                    {
                        AssignPropertyInfo ap = null;
                        ap = new AssignPropertyInfo();
                        ap.TargetLinkType = LinkType.SNAPSHOT.ToString();
                        ap.TargetID = orgTargetID;
                        ap.TargetType = AssignTargetType.Property.ToString();
                        ap.TargetName = SSelector.PROP_SOURCE_TYPE;
                        // Type numbers above 4 are stereo and the rest are mono; for example,
                        // typenumber 6 gives Stereo.
                        if (typeNum > 4)
                        {
                            ap.TargetValue = "Stereo";
                        }
                        else
                        {
                            ap.TargetValue = "Mono";
                        }
                        AddAssignPropertyInfoList(ap);

                        ap = new AssignPropertyInfo();
                        ap.TargetLinkType = LinkType.SNAPSHOT.ToString();
                        ap.TargetID = orgTargetID;
                        ap.TargetType = AssignTargetType.Property.ToString();
                        ap.TargetName = SSelector.PROP_CHANNEL_COUNT;
                        // The channel count doubles with the type number: 0 to 4 give 2, 4, 8, 16
                        // and 32, and 5 to 8 give 4, 8, 16 and 32. For example, typenumber 6 gives
                        // 8. Any other number leaves TargetValue unassigned here.
                        if (typeNum == 0)
                        {
                            ap.TargetValue = "2";
                        }
                        else if (typeNum == 1)
                        {
                            ap.TargetValue = "4";
                        }
                        else if (typeNum == 2)
                        {
                            ap.TargetValue = "8";
                        }
                        else if (typeNum == 3)
                        {
                            ap.TargetValue = "16";
                        }
                        else if (typeNum == 4)
                        {
                            ap.TargetValue = "32";
                        }
                        else if (typeNum == 5)
                        {
                            ap.TargetValue = "4";
                        }
                        else if (typeNum == 6)
                        {
                            ap.TargetValue = "8";
                        }
                        else if (typeNum == 7)
                        {
                            ap.TargetValue = "16";
                        }
                        else if (typeNum == 8)
                        {
                            ap.TargetValue = "32";
                        }
                        AddAssignPropertyInfoList(ap);
                    }
                    // Meterの場合はプロパティを吐き出す
                    else if (type == typeof(Meter))
                    {
                        AssignPropertyInfo ap = null;
                        ap = new AssignPropertyInfo();
                        ap.TargetLinkType = LinkType.SNAPSHOT.ToString();
                        ap.TargetID = orgTargetID;
                        ap.TargetType = AssignTargetType.Property.ToString();
                        ap.TargetName = Meter.PROP_METER_TYPE;
                        // The meter type is always PEAK for these snapshots.
                        ap.TargetValue = "PEAK";
                        AddAssignPropertyInfoList(ap);

                        ap = new AssignPropertyInfo();
                        ap.TargetLinkType = LinkType.SNAPSHOT.ToString();
                        ap.TargetID = orgTargetID;
                        ap.TargetType = AssignTargetType.Property.ToString();
                        ap.TargetName = Meter.PROP_CHANNEL;
                        // Type numbers 0, 1 and 2 give 4, 8 and 16 channels. Any other number
                        // leaves TargetValue unassigned here.
                        if (typeNum == 0)
                        {
                            ap.TargetValue = "4";
                        }
                        else if (typeNum == 1)
                        {
                            ap.TargetValue = "8";
                        }
                        else if (typeNum == 2)
                        {
                            ap.TargetValue = "16";
                        }
                        AddAssignPropertyInfoList(ap);
                    }

                    // Deviceを退避
                    NodeInfo nodeInfo = NodeInfo.DeserializeFrom(node);
                    // A node record is kept only when NodeInfo.DeserializeFrom returns one. The
                    // class-specific assignments above are added either way.
                    if (nodeInfo != null)
                    {
                        // 複数ノード未対応のためこちらにもnodeID代入
                        nodeInfo.ESPNodeID = nodeInfo.NodeID;
                        // Entries are appended, so nodes from several snapshot strings accumulate
                        // in reading order.
                        _snapNodeInfoList.Add(nodeInfo);
                    }
                }
            }
        }

        public NodeInfo[] GetSnapNodeInfoList()
        {
            // ToArray with a type builds a new typed array on each call, so changing the result
            // leaves the stored list untouched.
            return _snapNodeInfoList.ToArray(typeof(NodeInfo)) as NodeInfo[];
        }

        public SnapGroupInfo[] GetSnapGroupInfoList()
        {
            // Returns a new SnapGroupInfo array in insertion order, including groups added after
            // reading.
            return _snapGroupInfoList.ToArray(typeof(SnapGroupInfo)) as SnapGroupInfo[];
        }

        public void AddSnapGroupInfoList(SnapGroupInfo snapGroupInfo)
        {
            // Contains compares entries with Equals, so a group already present is not added a
            // second time.
            if (!_snapGroupInfoList.Contains(snapGroupInfo))
            {
                _snapGroupInfoList.Add(snapGroupInfo);
            }
        }

        public void RemoveSnapGroupInfoList(SnapGroupInfo snapGroupInfo)
        {
            // Removing a group that is not in the list leaves the list unchanged.
            if (_snapGroupInfoList.Contains(snapGroupInfo))
            {
                _snapGroupInfoList.Remove(snapGroupInfo);
            }
        }

        #endregion
    }
}
