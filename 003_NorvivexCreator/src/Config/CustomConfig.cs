/*
 * Turns XML configuration elements into description objects for the creator: node types with their
 * text boxes, ports, property banks and help pages, a class-name index of those nodes,
 * panel-object link rules, crossover pass settings, parametric EQ bands and port layouts. Each
 * top-level type has a static Parse that takes an XmlNode, returns null for a null node, starts
 * from the type's defaults, reads its attributes case-insensitively and walks child elements,
 * handing nested elements to the matching Parse. NodesInfo.Parse sits on top, calling
 * NodeInfo.Parse for each Node element and indexing the results by class name. NodeInfo.Parse in
 * turn calls PortInfo.Parse and CreatorPropertyInfo.Parse. Numbers, booleans and enums go through
 * int.Parse, float.Parse, bool.Parse and Enum.Parse, so a malformed value throws rather than being
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Norvivex.LegoLib.Util;
using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Config
{
    #region NodeInfos
    /// <summary>
    /// Describes one node type as read from a Node element. Instances come only from Parse, the
    /// copy constructor or Clone, since the default constructor is protected. Clone rebuilds only
    /// the port descriptions; lists, text boxes and the help lookup are shared between a node and
    /// its copies.
    /// </summary>
    public class NodeInfo
    {
        /// <summary>
        /// Sets the values seen when attributes are absent: TypeNumber 0 and SortNumber
        /// Int32.MaxValue. The empty lists let Parse append properties and banks without null
        /// checks.
        /// </summary>
        protected NodeInfo()
        {
            TypeNumber = 0;
            NodePropertyInfoList = new List<CreatorPropertyInfo>();
            BankPropertyList = new List<List<CreatorPropertyInfo>>();
            SortNumber = Int32.MaxValue;
        }

        /// <summary>
        /// Renders as class name and type number, e.g. ClassName "A" with TypeNumber 2 gives "A,
        /// type: 2".
        /// </summary>
        public override string ToString()
        {
            return ClassName + ", type: " + TypeNumber.ToString();
        }

        /// <summary>
        /// Number of bank lists parsed from Banks elements. Several Banks elements add up, e.g.
        /// count 2 and count 3 give 5.
        /// </summary>
        public int BankCount
        {
            get { return BankPropertyList.Count; }
        }
        /// <summary>
        /// One inner list per bank, in order. Each entry's position in the outer list matches the
        /// bank index its properties were parsed with. It is read only through BankCount and
        /// GetBankPropertyInfoList.
        /// </summary>
        private List<List<CreatorPropertyInfo>> BankPropertyList
        { get; set; }
        public BodyInfo BodyInfo
        { get; set; }
        public PortInfo BottomPortInfo
        { get; set; }
        public TextBoxInfo BottomStatusInfo
        { get; set; }
        public string ClassName
        { get; set; }
        public string Param
        { get; set; }
        public bool IsVariable
        { get; set; }
        /// <summary>
        /// Builds a new array on every call, so changing the array leaves NodePropertyInfoList
        /// untouched.
        /// </summary>
        public CreatorPropertyInfo[] CreatorPropertyInfoList
        {
            get { return NodePropertyInfoList.ToArray(); }
        }
        public FrameInfo FrameInfo
        { get; set; }
        public TextBoxInfo LabelInfo
        { get; set; }
        public PortInfo LeftPortInfo
        { get; set; }
        public List<CreatorPropertyInfo> NodePropertyInfoList
        { get; set; }
        /// <summary>
        /// Port counts exactly as read from the XML for the left and right sides. Clone carries
        /// them over unchanged while giving the new ports caller-chosen counts, so a clone still
        /// holds both the configured count and the current one.
        /// </summary>
        public int OriginalLeftCount { get; set; }
        public int OriginalRightCount { get; set; }
        public PortInfo RightPortInfo
        { get; set; }
        /// <summary>
        /// Int32.MaxValue when no sortNumber attribute is given.
        /// </summary>
        public int SortNumber { get; set; }
        public TextBoxInfo TitleInfo
        { get; set; }
        public PortInfo TopPortInfo
        { get; set; }
        public TextBoxInfo TopStatusInfo
        { get; set; }
        public int TypeNumber
        { get; set; }

        /// <summary>
        /// Stays 0 when the Node element has no instanceLimit attribute.
        /// </summary>
        public int InstanceLimit { get; set; }
        public string HelpPage { get; set; }

        /// <summary>
        /// Per-owner help pages built by ParseHelpPage from page elements. Stays null when a
        /// helppage element has only a default attribute or no complete page.
        /// </summary>
        public HelpPageLookup HelpLookup { get; set; }
        /// <summary>
        /// Map from owner type name plus type number to a help tag. Entries can be added only
        /// through the nested writable subclass, and the protected constructor means an instance
        /// cannot be created directly.
        /// </summary>
        public class HelpPageLookup {
            protected readonly Dictionary<string, string> _lookup = new Dictionary<string, string>();
            protected HelpPageLookup()  {}
            /// <summary>
            /// Builds the key by plain concatenation with no separator, e.g. "Ns.Owner" and "3"
            /// give "Ns.Owner3". Add and Get both use this method, so their keys match.
            /// </summary>
            protected string MakeId(string classType, string typeNumber) {
                return String.Format("{0}{1}", classType, typeNumber);
            }
            /// <summary>
            /// Looks up by the type's FullName, so the XML ownerdsptype value must be the
            /// namespace-qualified name. A missing entry gives an empty string rather than null.
            /// </summary>
            public string Get(Type classType, int typeNumber) {
                string ctype = classType.FullName;
                string ntype = typeNumber.ToString();
                string result;
                if (_lookup.TryGetValue(MakeId(ctype, ntype), out result))
                    return result;
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Private subclass that ParseHelpPage creates; only it can fill the lookup.
        /// </summary>
        class WritableHelpPageLookup : HelpPageLookup {
            public void Add(string typeName, string typeNumber, string page) {
                // Drops an entry silently when its type name, type number or page is blank. A
                // repeated key overwrites the earlier page.
                if (string.IsNullOrWhiteSpace(typeName) || string.IsNullOrWhiteSpace(typeNumber) || string.IsNullOrWhiteSpace(page))
                    return;
                _lookup[MakeId(typeName, typeNumber)] = page;
            }
        }
        /// <summary>
        /// Reads attributes first, then each child element by its lowercased name, so child names
        /// match in any letter case and unknown children are ignored. A repeated child of the same
        /// kind replaces the earlier value. The exception is properties, which append.
        /// </summary>
        public static NodeInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }
            NodeInfo info = new NodeInfo();
            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attr in xmlNode.Attributes)
                {
                    if (StringUtil.EqualsIgnoreCase(attr.Name, "sortNumber"))
                    {
                        info.SortNumber = int.Parse(attr.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "className"))
                    {
                        info.ClassName = attr.Value;
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "typeNumber"))
                    {
                        info.TypeNumber = int.Parse(attr.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "isVariable"))
                    {
                        // Only the value 1 means true; 0 or any other integer means false. A
                        // non-integer such as "true" makes int.Parse throw.
                        info.IsVariable = int.Parse(attr.Value) == 1;
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "instanceLimit"))
                    {
                        info.InstanceLimit = int.Parse(attr.Value);
                    }
                }
            }
            foreach (XmlNode childNode in xmlNode)
            {
                string childNodeName = childNode.Name.ToLower();
                switch (childNodeName)
                {
                    case "title":
                        info.TitleInfo = TextBoxInfo.Parse(childNode);
                        break;
                    case "label":
                        info.LabelInfo = TextBoxInfo.Parse(childNode);
                        break;
                    case "topstatus":
                        info.TopStatusInfo = TextBoxInfo.Parse(childNode);
                        break;
                    case "bottomstatus":
                        info.BottomStatusInfo = TextBoxInfo.Parse(childNode);
                        break;
                    case "body":
                        info.BodyInfo = Config.BodyInfo.Parse(childNode);
                        break;
                    case "frame":
                        info.FrameInfo = Config.FrameInfo.Parse(childNode);
                        break;
                    case "port":
                        PortInfo portInfo = PortInfo.Parse(childNode);
                        if (portInfo != null)
                        {
                            // Ports are stored by their align attribute, and a later port with the
                            // same alignment replaces an earlier one. A port without an align
                            // attribute stays UNKNOWN and is not stored.
                            switch (portInfo.Align)
                            {
                                case PortAlign.LEFT:
                                    info.LeftPortInfo = portInfo;
                                    // Only left and right ports record an original count; top and
                                    // bottom have no such field.
                                    info.OriginalLeftCount = portInfo.Count;
                                    break;
                                case PortAlign.RIGHT:
                                    info.RightPortInfo = portInfo;
                                    info.OriginalRightCount = portInfo.Count;
                                    break;
                                case PortAlign.TOP:
                                    info.TopPortInfo = portInfo;
                                    break;
                                case PortAlign.BOTTOM:
                                    info.BottomPortInfo = portInfo;
                                    break;
                            }
                        }
                        break;
                    case "properties":
                        {
                            // In properties, Banks adds one list per bank. Controls adds repeated
                            // property sets with bank index -1. A bare Property is parsed with
                            // bank and control index both -1.
                            foreach (XmlNode grandChildNode in childNode)
                            {
                                if (StringUtil.EqualsIgnoreCase(grandChildNode.Name, "Banks"))
                                {
                                    info.BankPropertyList.AddRange(ParseBanks(grandChildNode));
                                }
                                else if (StringUtil.EqualsIgnoreCase(grandChildNode.Name, "Controls"))
                                {
                                    CreatorPropertyInfo[] childPropertyInfoList = ParseControls(grandChildNode, -1);
                                    if (childPropertyInfoList != null)
                                    {
                                        info.NodePropertyInfoList.AddRange(childPropertyInfoList);
                                    }
                                }
                                else if (StringUtil.EqualsIgnoreCase(grandChildNode.Name, "Property"))
                                {
                                    CreatorPropertyInfo propertyInfo = CreatorPropertyInfo.Parse(grandChildNode, -1, -1);
                                    if (propertyInfo != null)
                                    {
                                        info.NodePropertyInfoList.Add(propertyInfo);
                                    }
                                }
                            }
                            break;
                        }
                    case "helppage":
                            // Every helppage element goes through ParseHelpPage, whose effect
                            // depends on what earlier helppage elements already set.
                            ParseHelpPage(childNode, info);
                            break;
                }
            }
            return info;
        }

        /// <summary>
        /// Exposes the attribute collection as a sequence so the LINQ name searches below can run
        /// on it.
        /// </summary>
        private static IEnumerable<XmlAttribute> GetAttrs(XmlNode node) {
            return node.Attributes.OfType<XmlAttribute>();
        }

        /// <summary>
        /// A default attribute sets HelpPage, but only while no per-owner lookup exists. Without
        /// one, page children fill HelpLookup, but only while HelpPage is unset. Whichever form is
        /// stored first wins, and later helppage elements of the other form have no effect.
        /// </summary>
        private static void ParseHelpPage(XmlNode childNode, NodeInfo info) {
            // Attribute names are lowercased before comparing, so Default or DEFAULT also match.
            var defaultAttr = GetAttrs(childNode).FirstOrDefault(x => "default" == x.Name.ToLower());
            if (defaultAttr != null) {
                if (info.HelpLookup == null)
                    info.HelpPage = defaultAttr.Value;
            }
            else {
                if (info.HelpPage == null) {
                    var pages = childNode.ChildNodes.OfType<XmlNode>().Where(x => "page" == x.Name.ToLower());
                    foreach (var page in pages) {
                        var attrs = GetAttrs(page);
                        var typeNameAttr = attrs.FirstOrDefault(x => "ownerdsptype" == x.Name.ToLower());
                        var typeNumAttr = attrs.FirstOrDefault(x => "ownerdsptypenumber" == x.Name.ToLower());
                        var pageAttr = attrs.FirstOrDefault(x => "tag" == x.Name.ToLower());
                        // A page missing any of the three attributes ends the whole method. Pages
                        // after it are not read, while pages already added stay in the lookup.
                        if (pageAttr == null || typeNameAttr == null || typeNumAttr == null)
                            return;
                        // The lookup is created on the first complete page, so a helppage with no
                        // usable pages leaves HelpLookup null.
                        if (info.HelpLookup == null)
                            info.HelpLookup = new WritableHelpPageLookup();
                        (info.HelpLookup as WritableHelpPageLookup).Add(typeNameAttr.Value, typeNumAttr.Value, pageAttr.Value);
                    }
                    }
            }
        }

        /// <summary>
        /// Appends to the list that copies made by the copy constructor or Clone share, so the
        /// original and those copies all see the new property.
        /// </summary>
        public void AddCreatorPropertyInfo(CreatorPropertyInfo info)
        {
            NodePropertyInfoList.Add(info);
        }

        /// <summary>
        /// Copies references, not contents: the property and bank lists, text box, body and frame
        /// infos, and the help lookup are shared with other. Ports and original port counts are not
        /// copied, so they stay null or 0 until Clone assigns them.
        /// </summary>
        public NodeInfo(NodeInfo other)
        {
            this.SortNumber = other.SortNumber;
            this.ClassName = other.ClassName;
            this.HelpPage = other.HelpPage;
            this.HelpLookup = other.HelpLookup;
            this.TypeNumber = other.TypeNumber;
            this.TitleInfo = other.TitleInfo;
            this.LabelInfo = other.LabelInfo;
            this.TopStatusInfo = other.TopStatusInfo;
            this.BottomStatusInfo = other.BottomStatusInfo;
            this.BodyInfo = other.BodyInfo;
            this.FrameInfo = other.FrameInfo;
            this.BankPropertyList = other.BankPropertyList;
            this.NodePropertyInfoList = other.NodePropertyInfoList;
            this.IsVariable = other.IsVariable;
            this.InstanceLimit = other.InstanceLimit;
            this.Param = other.Param;
        }

        /// <summary>
        /// Overridable so a derived class can return its own type. Clone then replaces only the
        /// ports on whatever this returns.
        /// </summary>
        protected virtual NodeInfo MakeBaseClone()
        {
            return new NodeInfo(this);
        }

        /// <summary>
        /// Gives each port side the source has a new PortInfo with the requested count, keeping
        /// alignment, kind and the shared label data. A count for a side the source lacks is
        /// ignored, and that side stays null. For example, a left port of count 2 cloned with
        /// leftCount 5 gives LeftPortInfo.Count 5 and OriginalLeftCount 2.
        /// </summary>
        public NodeInfo Clone(int leftCount, int rightCount, int topCount, int bottomCount)
        {
            NodeInfo result = MakeBaseClone();
            if (this.LeftPortInfo != null)
            {
                result.OriginalLeftCount = this.OriginalLeftCount;
                result.LeftPortInfo = new PortInfo
                {
                    Align = this.LeftPortInfo.Align,
                    Kind = this.LeftPortInfo.Kind,
                    LabelInfo = this.LeftPortInfo.LabelInfo,
                    LabelList = this.LeftPortInfo.LabelList,
                    Count = leftCount
                };
            }
            if (this.RightPortInfo != null)
            {
                result.OriginalRightCount = this.OriginalRightCount;
                result.RightPortInfo = new PortInfo
                {
                    Align = this.RightPortInfo.Align,
                    Kind = this.RightPortInfo.Kind,
                    LabelInfo = this.RightPortInfo.LabelInfo,
                    LabelList = this.RightPortInfo.LabelList,
                    Count = rightCount
                };
            }
            if (this.TopPortInfo != null)
            {
                result.TopPortInfo = new PortInfo
                {
                    Align = this.TopPortInfo.Align,
                    Kind = this.TopPortInfo.Kind,
                    LabelInfo = this.TopPortInfo.LabelInfo,
                    LabelList = this.TopPortInfo.LabelList,
                    Count = topCount
                };
            }
            if (this.BottomPortInfo != null)
            {
                result.BottomPortInfo = new PortInfo
                {
                    Align = this.BottomPortInfo.Align,
                    Kind = this.BottomPortInfo.Kind,
                    LabelInfo = this.BottomPortInfo.LabelInfo,
                    LabelList = this.BottomPortInfo.LabelList,
                    Count = bottomCount
                };
            }
            return result;
        }

        /// <summary>
        /// Returns a copy of that bank's properties. Gives an empty array when the index is
        /// negative or not below BankCount, or when the stored list is null, so callers never get
        /// null.
        /// </summary>
        public CreatorPropertyInfo[] GetBankPropertyInfoList(int bankIndex)
        {
            if (bankIndex >= 0 && bankIndex < BankPropertyList.Count)
            {
                List<CreatorPropertyInfo> propertyInfoList = BankPropertyList[bankIndex];
                if (propertyInfoList != null)
                {
                    return propertyInfoList.ToArray();
                }
            }
            return new CreatorPropertyInfo[0];
        }

        #region Private Methods
        /// <summary>
        /// Creates count banks, where count comes from the Banks element's count attribute: 0 when
        /// absent, the last one when repeated. Each bank re-reads every Controls and Property child
        /// with its own bank index, so the same XML is instantiated once per bank. For example,
        /// count="2" with three Property children gives two lists of three entries, tagged bank 0
        /// and bank 1.
        /// </summary>
        private static IEnumerable<List<CreatorPropertyInfo>> ParseBanks(XmlNode xmlNode)
        {
            int count = 0;
            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attr in xmlNode.Attributes)
                {
                    if (StringUtil.EqualsIgnoreCase(attr.Name, "count"))
                    {
                        count = int.Parse(attr.Value);
                    }
                }
            }
            List<List<CreatorPropertyInfo>> result = new List<List<CreatorPropertyInfo>>();
            for (int i = 0; i < count; i++)
            {
                List<CreatorPropertyInfo> propertyInfoList = new List<CreatorPropertyInfo>();
                foreach (XmlNode childNode in xmlNode)
                {
                    if (StringUtil.EqualsIgnoreCase(childNode.Name, "Controls"))
                    {
                        CreatorPropertyInfo[] childPropertyInfoList = ParseControls(childNode, i);
                        if (childPropertyInfoList != null)
                        {
                            propertyInfoList.AddRange(childPropertyInfoList);
                        }
                    }
                    else if (StringUtil.EqualsIgnoreCase(childNode.Name, "Property"))
                    {
                        CreatorPropertyInfo propertyInfo = CreatorPropertyInfo.Parse(childNode, i, -1);
                        if (propertyInfo != null)
                        {
                            propertyInfoList.Add(propertyInfo);
                        }
                    }
                }
                result.Add(propertyInfoList);
            }
            return result;
        }

        /// <summary>
        /// Repeats every Property child count times, passing the bank index through and using the
        /// repeat number as the control index. With count="2" and Property elements A and B the
        /// order is A0, B0, A1, B1. A missing or zero count gives an empty array, not null.
        /// </summary>
        private static CreatorPropertyInfo[] ParseControls(XmlNode xmlNode, int bankIndex)
        {
            int count = 0;
            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attr in xmlNode.Attributes)
                {
                    if (StringUtil.EqualsIgnoreCase(attr.Name, "count"))
                    {
                        count = int.Parse(attr.Value);
                        // Takes the first count attribute, whereas ParseBanks keeps the last.
                        break;
                    }
                }
            }
            List<CreatorPropertyInfo> propertyInfoList = new List<CreatorPropertyInfo>();
            for (int i = 0; i < count; i++)
            {
                foreach (XmlNode childNode in xmlNode)
                {
                    if (StringUtil.EqualsIgnoreCase(childNode.Name, "Property"))
                    {
                        CreatorPropertyInfo propertyInfo = CreatorPropertyInfo.Parse(childNode, bankIndex, i);
                        if (propertyInfo != null)
                        {
                            propertyInfoList.Add(propertyInfo);
                        }
                    }
                }
            }
            return propertyInfoList.ToArray();
        }
        #endregion
    }

    /// <summary>
    /// Index of node descriptions by class name. Several entries per class are told apart by type
    /// number.
    /// </summary>
    public class NodesInfo
    {
        /// <summary>
        /// Reads each Node child, with the name matched case-insensitively. A node without a
        /// className attribute is left out because it has no key.
        /// </summary>
        public static NodesInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }
            NodesInfo nodesInfo = new NodesInfo();
            foreach (XmlNode childNode in xmlNode)
            {
                if (StringUtil.EqualsIgnoreCase(childNode.Name, "Node"))
                {
                    NodeInfo nodeInfo = NodeInfo.Parse(childNode);
                    if (nodeInfo != null && nodeInfo.ClassName != null)
                    {
                        nodesInfo.AddNodeInfo(nodeInfo);
                    }
                }
            }
            return nodesInfo;
        }

        /// <summary>
        /// Returns the first entry added for the class whose TypeNumber matches, so an earlier
        /// entry hides a later one with the same class and type. Returns null for a null or unknown
        /// class name, or when no type number matches. The default type 0 is also what a node
        /// without a typeNumber attribute gets.
        /// </summary>
        public NodeInfo GetNodeInfo(string className, int typeNumber=0)
        {
            List<NodeInfo> nodeInfos;
            if (className == null || !nodeInfoMap.TryGetValue(className, out nodeInfos))
                return null;
            return nodeInfos?.FirstOrDefault(info => info.TypeNumber == typeNumber);
        }

        /// <summary>
        /// Appends to the class's list in insertion order. A null ClassName makes the dictionary
        /// throw; Parse avoids that by filtering out such nodes.
        /// </summary>
        public void AddNodeInfo(NodeInfo nodeInfo)
        {
            string className = nodeInfo.ClassName;
            List<NodeInfo> nodeInfos;
            if (nodeInfoMap.TryGetValue(className, out nodeInfos))
            {
                nodeInfos.Add(nodeInfo);
            }
            else
            {
                nodeInfoMap.Add(className, new List<NodeInfo>() { nodeInfo });
            }
        }

        public override string ToString()
        {
            return nodeInfoMap.ToString();
        }

        /// <summary>
        /// Maps each class name to all NodeInfos of that class, in the order added. Keys use the
        /// default string comparer, so lookups are case-sensitive.
        /// </summary>
        private readonly Dictionary<string, List<NodeInfo>> nodeInfoMap
            = new Dictionary<string, List<NodeInfo>>();
    }
    #endregion

    #region PanelObjectInfos
    /// <summary>
    /// Describes a panel object: how many may exist, which object classes may be linked to it as
    /// controls or as snapshots, and its own properties.
    /// </summary>
    public class PanelObjectInfo : Creator.General.IObjectInfo
    {
        private readonly List<CreatorPropertyInfo> nodePropertyInfoList
            = new List<CreatorPropertyInfo>();

        /// <summary>
        /// MaxCount stays 16 when the element has no maxCount attribute.
        /// </summary>
        protected PanelObjectInfo()
        {
            LinkableSnapshotInfoList = new List<LinkableObjectInfo>();
            LinkableControlInfoList = new List<LinkableObjectInfo>();
            MaxCount = 16;
        }

        public int MaxCount
        { get; private set; }
        public List<LinkableObjectInfo> LinkableControlInfoList
        { get; private set; }
        public List<LinkableObjectInfo> LinkableSnapshotInfoList
        { get; private set; }
        public CreatorPropertyInfo[] CreatorPropertyInfoList
        {
            get { return nodePropertyInfoList.ToArray(); }
        }

        /// <summary>
        /// Matches child element names case-insensitively. LinkableControlObjects and
        /// LinkableSnapObjects each hold CreatorObject entries that go to separate lists, and
        /// Properties holds Property entries parsed with bank and control index -1. Other children
        /// are ignored, and repeated containers append.
        /// </summary>
        public static PanelObjectInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }
            PanelObjectInfo info = new PanelObjectInfo();
            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attr in xmlNode.Attributes)
                {
                    if (StringUtil.EqualsIgnoreCase(attr.Name, "maxCount"))
                    {
                        info.MaxCount = int.Parse(attr.Value);
                    }
                }
            }
            foreach (XmlNode childNode in xmlNode)
            {
                if (StringUtil.EqualsIgnoreCase(childNode.Name, "LinkableControlObjects"))
                {
                    foreach (XmlNode objectNode in childNode)
                    {
                        if (StringUtil.EqualsIgnoreCase(objectNode.Name, "CreatorObject"))
                        {
                            LinkableObjectInfo childInfo = LinkableObjectInfo.Parse(objectNode);
                            if (childInfo != null)
                            {
                                info.LinkableControlInfoList.Add(childInfo);
                            }
                        }
                    }
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "LinkableSnapObjects"))
                {
                    foreach (XmlNode objectNode in childNode)
                    {
                        if (StringUtil.EqualsIgnoreCase(objectNode.Name, "CreatorObject"))
                        {
                            LinkableObjectInfo childInfo = LinkableObjectInfo.Parse(objectNode);
                            if (childInfo != null)
                            {
                                info.LinkableSnapshotInfoList.Add(childInfo);
                            }
                        }
                    }
                }
                else if (StringUtil.EqualsIgnoreCase(childNode.Name, "Properties"))
                {
                    foreach (XmlNode grandChildNode in childNode)
                    {
                        if (StringUtil.EqualsIgnoreCase(grandChildNode.Name, "Property"))
                        {
                            CreatorPropertyInfo propertyInfo = CreatorPropertyInfo.Parse(grandChildNode, -1, -1);
                            if (propertyInfo != null)
                            {
                                info.nodePropertyInfoList.Add(propertyInfo);
                            }
                        }
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// True when the object's runtime type full name equals the ClassName of any control or
        /// snapshot entry. The comparison is exact and case-sensitive, and a null obj throws on
        /// GetType.
        /// </summary>
        public bool CanLinkableObject(object obj)
        {
            return LinkableControlInfoList.Any(info => info.ClassName == obj.GetType().FullName)
                || LinkableSnapshotInfoList.Any(info => info.ClassName == obj.GetType().FullName);
        }
    }
    #endregion

    #region CrossOverInfos
    /// <summary>
    /// Settings for one crossover pass, read from the freq, filterType and bypass attributes.
    /// Absent attributes keep 1000, an empty filter type and false.
    /// </summary>
    public class PassInfo
    {
        private PassInfo()
        {
            FilterType = string.Empty;
            Frequency = 1000.0f;
            Bypass = false;
        }

        public float Frequency
        { get; private set; }
        public string FilterType
        { get; private set; }
        public bool Bypass
        { get; private set; }

        public static PassInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }
            PassInfo info = new PassInfo();
            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attr in xmlNode.Attributes)
                {
                    if (StringUtil.EqualsIgnoreCase(attr.Name, "freq"))
                    {
                        // float.Parse uses the current culture, so the decimal separator expected
                        // in freq depends on the machine's locale.
                        info.Frequency = float.Parse(attr.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "filterType"))
                    {
                        info.FilterType = attr.Value;
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "bypass"))
                    {
                        // Boolean.Parse accepts true or false in any letter case, not 1 or 0, and
                        // throws on anything else.
                        info.Bypass = Boolean.Parse(attr.Value);
                    }
                }
            }
            return info;
        }
    }
    #endregion

    #region PEQInfos
    /// <summary>
    /// One parametric EQ band. Unset attributes keep the constructor's values: type PEQ, frequency
    /// 1000, width 1.0, gain 0, filter type BW(24), index 0 and no bypass.
    /// </summary>
    public class PEQBandInfo
    {
        private PEQBandInfo()
        {
            FilterType = "BW(24)";
            Width = 1.0f;
            Frequency = 1000.0f;
            BandType = "PEQ";
            Bypass = false;
            Gain = 0.0f;
            Index = 0;
        }

        public int Index
        { get; private set; }
        public string BandType
        { get; private set; }
        public float Frequency
        { get; private set; }
        public float Gain
        { get; private set; }
        public float Width
        { get; private set; }
        public string FilterType
        { get; private set; }
        public bool Bypass
        { get; private set; }

        public static PEQBandInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }
            PEQBandInfo bandInfo = new PEQBandInfo();
            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attr in xmlNode.Attributes)
                {
                    if (StringUtil.EqualsIgnoreCase(attr.Name, "index"))
                    {
                        // The index is taken as written and is not checked against the band's
                        // position in BandList.
                        bandInfo.Index = int.Parse(attr.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "type"))
                    {
                        bandInfo.BandType = attr.Value;
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "freq"))
                    {
                        bandInfo.Frequency = float.Parse(attr.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "gain"))
                    {
                        bandInfo.Gain = float.Parse(attr.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "width"))
                    {
                        bandInfo.Width = float.Parse(attr.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "filterType"))
                    {
                        bandInfo.FilterType = attr.Value;
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "bypass"))
                    {
                        bandInfo.Bypass = Boolean.Parse(attr.Value);
                    }
                }
            }
            return bandInfo;
        }
    }

    /// <summary>
    /// Whole-EQ settings plus their bands. BandList is null only until Parse assigns it.
    /// </summary>
    public class PEQInfo
    {
        private PEQInfo()
        {
            UsingBandwidth = true;
            EQGain = 0.0f;
            BandList = null;
            EQPolarity = false;
        }

        public bool UsingBandwidth
        { get; private set; }
        public float EQGain
        { get; private set; }
        public bool EQPolarity
        { get; private set; }
        public PEQBandInfo[] BandList
        { get; private set; }

        public static PEQInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }
            PEQInfo peqInfo = new PEQInfo();
            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attr in xmlNode.Attributes)
                {
                    if (StringUtil.EqualsIgnoreCase(attr.Name, "UsingBandwidth"))
                    {
                        // bool.Parse, so the attribute must read true or false, in any letter
                        // case.
                        peqInfo.UsingBandwidth = bool.Parse(attr.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "EQGain"))
                    {
                        peqInfo.EQGain = float.Parse(attr.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "EQPolarity"))
                    {
                        peqInfo.EQPolarity = bool.Parse(attr.Value);
                    }
                }
            }
            List<PEQBandInfo> bandInfoList = new List<PEQBandInfo>();
            // Bands stay in document order, not sorted by their index attribute. No Band children
            // give an empty array.
            foreach (XmlNode childNode in xmlNode)
            {
                if (StringUtil.EqualsIgnoreCase(childNode.Name, "Band"))
                {
                    PEQBandInfo targetInfo = PEQBandInfo.Parse(childNode);
                    bandInfoList.Add(targetInfo);
                }
            }
            peqInfo.BandList = bandInfoList.ToArray();
            return peqInfo;
        }
    }
    #endregion

    #region PortInfos
    /// <summary>
    /// One side's ports: alignment, kind, count and labels. The constructor is public because Clone
    /// builds new instances with a changed Count.
    /// </summary>
    public class PortInfo
    {
        public PortInfo()
        {
            Align = PortAlign.UNKNOWN;
            Kind = PortKind.UNKNOWN;
            LabelList = null;
            LabelInfo = null;
            Count = 0;
        }

        public PortAlign Align
        { get; set; }
        public PortKind Kind
        { get; set; }
        public int Count
        { get; set; }
        public TextBoxInfo LabelInfo
        { get; set; }
        public string[] LabelList
        { get; set; }

        public static PortInfo Parse(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return null;
            }
            PortInfo info = new PortInfo();
            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attr in xmlNode.Attributes)
                {
                    if (StringUtil.EqualsIgnoreCase(attr.Name, "count"))
                    {
                        info.Count = int.Parse(attr.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "labelList"))
                    {
                        // Splits on commas without trimming, so "In, Out" gives "In" and " Out".
                        // An empty value gives one empty label.
                        info.LabelList = attr.Value.Split(',');
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "align"))
                    {
                        // Enum.Parse here is case-sensitive and throws on an unknown name, so
                        // align must match a PortAlign member exactly. A numeric string is also
                        // accepted.
                        info.Align = (PortAlign)Enum.Parse(typeof(PortAlign), attr.Value);
                    }
                    else if (StringUtil.EqualsIgnoreCase(attr.Name, "kind"))
                    {
                        info.Kind = (PortKind)Enum.Parse(typeof(PortKind), attr.Value);
                    }
                }
            }
            foreach (XmlNode childNode in xmlNode)
            {
                // With several Label children, the last one wins.
                if (StringUtil.EqualsIgnoreCase(childNode.Name, "Label"))
                {
                    info.LabelInfo = TextBoxInfo.Parse(childNode);
                }
            }
            return info;
        }
    }
    #endregion
}
