using System;
using System.Collections.Generic;
using Norvivex.LegoLib;
using System.Xml;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Config
{
    /// <summary>
    /// Class to hold tree-view node info.  Gets loaded from XML and holds
    /// all of the fields of the Node Tree.
    /// </summary>
    public class TreeNodeInfo
    {
        /// <summary>
        /// Children are kept in insertion order; AddChildInfo appends and InsertChildInfo places at
        /// a given index, so document order from Parse is preserved.
        /// </summary>
        private readonly List<TreeNodeInfo> nodes = new List<TreeNodeInfo>();

        /// <summary>
        /// Constructor.  Sets defaults.
        /// </summary>
        public TreeNodeInfo()
        {
            // These defaults stand when the XML omits an attribute; AllowDispVersion 0.0 means the
            // node is shown from any version on.
            TypeNumber = 0;
            Text = null;
            NodeClassName = null;
            Image = null;
            AllowDispVersion = 0.0;
        }

        /// <summary>
        /// Gets or sets what version this node will start appearing in the node tree
        /// </summary>
        public double AllowDispVersion { get; set; }

        /// <summary>
        /// Determines whether [has children].
        /// </summary>
        public bool HasChildren => 0 < nodes.Count;

        /// <summary>
        /// Gets or sets the minimap preview image.
        /// </summary>
        public string Image { get; set; }

        /// <summary>
        /// Gets or sets the name of the associate node class we should use.
        /// </summary>
        public string NodeClassName { get; set; }

        // Copy into an array so that others can iterate through it, but not change it.
        /// <summary>
        /// Iterate over the child nodes
        /// </summary>
        public TreeNodeInfo[] Nodes => nodes.ToArray();

        /// <summary>
        /// Gets or sets a value indicating whether [starts expanded].
        /// </summary>
        public bool StartsExpanded { get; set; }

        /// <summary>
        /// Gets or sets the text shown in the node tree.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Since each node class can be constructed with an initialization number,
        /// this variable determines which number we will use to describe this class.
        /// "Type Numbers" are defined per type of DSP.
        /// </summary>
        public int TypeNumber { get; set; }

        /// <summary>
        /// Sets the number of input connectors on this node.
        /// </summary>
        public int InCount { get; set; }

        /// <summary>
        /// Sets the number of output connectors on this node.
        /// </summary>
        public int OutCount { get; set; }

        /// <summary>
        /// This is a generic init param string that can be pretty much used for anything by any NodeClass
        /// </summary>
        public string Param { get; set; }

        /// <summary>
        /// Parses the specified XML node.
        /// </summary>
        /// <param name="xmlNode"> The XML node. </param>
        public static TreeNodeInfo Parse(XmlNode xmlNode)
        {
            // A null node yields null rather than an empty info; the recursive loop below relies
            // on that by skipping null children.
            if (xmlNode == null) { return null; }
            var result = new TreeNodeInfo();

            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute attribute in xmlNode.Attributes)
                {
                    // Attribute names are lowercased before matching, so "TypeNumber" and
                    // "typenumber" both land in the same case.
                    var key = attribute.Name.ToLower();

                    switch (key)
                    {
                        case "text":
                            result.Text = attribute.Value;
                            break;
                        case "nodeclassname":
                            result.NodeClassName = attribute.Value;
                            break;
                        case "typenumber":
                            // int.Parse throws on a non-numeric or out-of-range value, which
                            // aborts the whole parse rather than skipping this attribute.
                            result.TypeNumber = int.Parse(attribute.Value);
                            break;
                        case "imagepath":
                            result.Image = attribute.Value;
                            break;
                        case "allowversion":
                            // double.Parse uses the invariant culture, so "1.5" reads the same
                            // wherever the decimal separator is a comma.
                            var allowableDouble = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture);
                            result.AllowDispVersion = allowableDouble;
                            break;
                        case "incount":
                            result.InCount = int.Parse(attribute.Value);
                            break;
                        case "outcount":
                            result.OutCount = int.Parse(attribute.Value);
                            break;
                        case "param":
                            result.Param = attribute.Value;
                            break;
                        case "startsexpanded":
                            // Any value bool.TryParse rejects, such as "yes" or "1", leaves
                            // StartsExpanded false instead of throwing.
                            result.StartsExpanded = bool.TryParse(attribute.Value, out var starts) ? starts : false;
                            break;
                        default:
                            // Unrecognised attributes are only logged at debug level; the node is
                            // still built without them.
                            ApplicationLog.Debug(string.Format("Unknown TreeNodeInfo parameter: " + " {0} == {1}", attribute.Name,
                                attribute.Value));
                            break;
                    }
                }
            }

            // Recursively iterate to add child nodes
            foreach (XmlNode childNode in xmlNode)
            {
                // Only child elements named TreeNode, compared without case, become children;
                // other child elements and text are ignored.
                if (!StringUtil.EqualsIgnoreCase(childNode.Name, "TreeNode")) continue;
                var childInfo = Parse(childNode);
                if (childInfo != null)
                { result.AddChildInfo(childInfo); }
            }

            return result;
        }

        /// <summary>
        /// Adds the child info.
        /// </summary>
        /// <param name="info"> The info. </param>
        public void AddChildInfo(TreeNodeInfo info)
        {
            nodes.Add(info);
        }

        /// <summary>
        /// Inserts the child info.
        /// </summary>
        /// <param name="index"> The index. </param>
        /// <param name="info"> The info. </param>
        public void InsertChildInfo(int index, TreeNodeInfo info)
        {
            nodes.Insert(index, info);
        }
    }
}
