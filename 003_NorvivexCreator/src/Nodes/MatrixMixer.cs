/*
 * Models a matrix mixer node whose inputs (left ports) and outputs (right ports) are joined by a
 * grid of on/off cross points and cross point levels, with a mute flag per port and a label per
 * port. Properties are named by index, such as crossPoint2_3 for input 2 to output 3, and the
 * counts are kept in step with the ports when the node is built or resized. Output ports are drawn
 * muted when no unmuted input reaches them. The same named properties are written to and read from
 * a brace-delimited netlist, either as a whole node or one property at a time.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Grid properties are addressed as prefix + input + "_" + output, both 1-based; label
    /// properties as inName or outName plus a 1-based index.
    /// </summary>
    public class MatrixMixer : VariableNode
    {
        /// <summary>
        /// Substring shared by leftPortMute and rightPortMute names, so one Contains test finds
        /// both mute families.
        /// </summary>
        public const string PortMutePrefix = "PortMute";
        public const string LeftPortMutePrefix = "leftPortMute";
        public const string RightPortMutePrefix = "rightPortMute";
        public const string PropCrossPointActive = "crossPoint";
        public const string PropCrossPointLevel = "level";
        public const string PropInLabel = "inName";
        public const string PropOutLabel = "outName";
        /// <summary>
        /// Default label values are these headers plus the port number, for example "In 3".
        /// </summary>
        public const string DEFAULT_LABEL_HEADER_INPUT = "In ";
        public const string DEFAULT_LABEL_HEADER_OUTPUT = "Out ";

        private bool isReadOnlyLabels;
        public bool IsReadOnlyLabels
        {
          get => isReadOnlyLabels;
          set
          {
            isReadOnlyLabels = value;
          }
        }

        /// <summary>
        /// Chooses how a single cross point property is addressed in SerializeNetList(property,
        /// val): "(in,out)" when true, a flat 1-based index when false.
        /// </summary>
        private bool useNewNetListFormatOfCrossPoints;
        [PropertyVisible(false)]
        public bool UseNewNetListFormatOfCrossPoints
        {
          get => useNewNetListFormatOfCrossPoints;
          set
          {
            useNewNetListFormatOfCrossPoints = value;
          }
        }

        /// <summary>
        /// When non-empty, this replaces the node's own netlist key as the base of single-property
        /// netlist strings.
        /// </summary>
        private string transposableNetListKey = "";
        [PropertyVisible(false)]
        public string TransposableNetListKey
        {
          get => transposableNetListKey;
          set
          {
            transposableNetListKey = value;
          }
        }

        public MatrixMixer()
            : base()
        {
            AllowAddToTimer = false;
            SupportsTreeForm = false;
            SupportsLogicHiding = false;
            // Label properties use these prefixes, matching the names that FixupProperties and
            // MakeProperties create.
            LeftPropNamePrefix = PropInLabel;
            RightPropNamePrefix = PropOutLabel;
        }
        /// <summary>
        /// Mutes output port p when PortIsActive(p + 1) finds no live path into it; left ports are
        /// not touched here.
        /// </summary>
        public override void UpdatePortShape()
        {
            for (int p = 0; p < OutputCount; p++)
            {
                RightPorts[p].Mute = !(PortIsActive(p + 1));
            }
        }
        public override System.Windows.Forms.ContextMenu CreateContextMenu(bool fromGraphView)
        {
            // The second argument is true unless the owning DSP is a Gonzo.
            return CreateContextMenu(fromGraphView, !(OwnerDSP is Gonzo));
        }
        protected override AbstractForm CreateNodeForm()
        {
            return new MatrixMixerForm(this);
        }
        protected override void InitializeSubNode()
        {
            UpdatePortShape();
        }
        /// <summary>
        /// Port shapes are redrawn only when the change is flagged with RefreshPortShape or is a
        /// port mute property.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if (args == null)
            {
                return;
            }
            string propName = args.Property.Name;
            if (args.RefreshPortShape || propName.StartsWith(LeftPortMutePrefix) || propName.StartsWith(RightPortMutePrefix))
            {
                UpdatePortShape();
            }
        }
        //bool property is ON or not
        private bool PortIsActive(int outIndex)
        {
            if (IsMutedRightPort(outIndex))
                return false;
            for (int i = 1; i <= InputCount; i++)
            {
                if (!IsMutedLeftPort(i))
                {
                    if (((bool)this[PropCrossPointActive + i + "_" + outIndex]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Adds or removes label properties to match a new port count. New ones are cloned from
        /// label + "1", which must exist. Example: inName from 2 to 4 adds inName3 and inName4,
        /// shown as "Input Channel 3" and "Input Channel 4" with values "In 3" and "In 4".
        /// Shrinking from 4 to 2 removes inName4, then inName3.
        /// </summary>
        private void FixupProperties(int newCount, int previousCount, string label, string displayName, string header)
        {
            if (previousCount < newCount)
            {
                string firstLabel = label + "1";
                CreatorProperty firstLabelProperty = GetProperty(firstLabel);
                for (int i = 1; i <= newCount; ++i)
                {
                    string name = label + i;
                    // Only missing indexes are created, so existing labels keep their values.
                    if(GetProperty(name) == null)
                    {
                        CreatorPropertyInfo newLabelInfo = firstLabelProperty.Info.Clone(firstLabel, name);
                        newLabelInfo.DisplayName = displayName + i;
                        newLabelInfo.Value = header + i;
                        CreatorProperty newLabelProperty = NodeProperty.CreateInstance(this, newLabelInfo);
                        if (newLabelProperty != null)
                        {
                            AddClonedProperty(newLabelProperty);
                            RebindPropertyEvents((NodeProperty)newLabelProperty);
                        }
                    }
                }
            }
            else if (previousCount > newCount)
            {
                for (int i = previousCount; i > newCount; --i)
                {
                    this.Properties.Remove(GetProperty(label + i));
                }
            }
        }
        /// <summary>
        /// Previous counts come from NodeInfo, so this works only while NodeInfo still holds the
        /// old port counts. Labels are fixed first, then the cross point grid, then mute
        /// visibility.
        /// </summary>
        protected override void UpdatePropertyCount(int newLeftCount, int newRightCount)
        {
            int previousLeftPortCount = NodeInfo.LeftPortInfo.Count;
            int previousRightCount = NodeInfo.RightPortInfo.Count;
            FixupProperties(newLeftCount, previousLeftPortCount, PropInLabel, "Input Channel ", DEFAULT_LABEL_HEADER_INPUT);
            FixupProperties(newRightCount, previousRightCount, PropOutLabel, "Output Channel ", DEFAULT_LABEL_HEADER_OUTPUT);

            // Growth in either direction fills every missing cell of the new left × right grid
            // from the crossPoint1_1 and level1_1 templates. Example: 2×2 to 2×3 adds
            // crossPoint1_3, level1_3, crossPoint2_3 and level2_3.
            if (newLeftCount > previousLeftPortCount || newRightCount > previousRightCount)
            {
                CreatorProperty levelProperty = GetProperty("level1_1");
                CreatorProperty crossPointProperty = GetProperty("crossPoint1_1");

                for (int OutIndex = 1; OutIndex <= newLeftCount; OutIndex++)
                {
                    for (int InIndex = 1; InIndex <= newRightCount; InIndex++)
                    {
                        string name = PropCrossPointActive + OutIndex + "_" + InIndex;
                        if (GetProperty(name) == null)
                        {
                            CreatorPropertyInfo propertyInfo = crossPointProperty.Info.Clone("crossPoint1_1", name);
                            propertyInfo.DisplayName = "Cross Point (" + OutIndex + ", " + InIndex + ")";
                            propertyInfo.Name = PropCrossPointActive + OutIndex + "_" + InIndex;
                            CreatorProperty clonedProperty = NodeProperty.CreateInstance(this, propertyInfo);
                            if (clonedProperty != null)
                            {
                                AddClonedProperty(clonedProperty);
                                RebindPropertyEvents((NodeProperty)clonedProperty);
                            }
                        }

                        name = PropCrossPointLevel + OutIndex + "_" + InIndex;
                        if (GetProperty(name) == null)
                        {
                            CreatorPropertyInfo propertyInfo = levelProperty.Info.Clone("level1_1", name);
                            propertyInfo.DisplayName = "Cross Point Level (" + OutIndex + ", " + InIndex + ")";
                            propertyInfo.Name = PropCrossPointLevel + OutIndex + "_" + InIndex;
                            CreatorProperty clonedProperty = NodeProperty.CreateInstance(this, propertyInfo);
                            if (clonedProperty != null)
                            {
                                AddClonedProperty(clonedProperty);
                                RebindPropertyEvents((NodeProperty)clonedProperty);
                            }
                        }
                    }
                }
            }
            // Shrinking removes whole rows past the new left count and whole columns past the new
            // right count. The Math.Max bounds cover cells made by a simultaneous growth in the
            // other direction. Example: 3×2 to 2×4 first adds columns 3 and 4, then removes row 3
            // across columns 1 to 4.
            if (newLeftCount < previousLeftPortCount || newRightCount < previousRightCount)
            {
                for (int OutIndex = previousLeftPortCount; OutIndex > newLeftCount; --OutIndex)
                {
                    for (int InIndex = 1; InIndex <= Math.Max(previousRightCount, newRightCount); InIndex++)
                    {
                        this.Properties.Remove(GetProperty(PropCrossPointLevel + OutIndex + "_" + InIndex));
                        this.Properties.Remove(GetProperty(PropCrossPointActive + OutIndex + "_" + InIndex));
                    }
                }
                for (int InIndex = previousRightCount; InIndex > newRightCount; --InIndex)
                {
                    for (int OutIndex = 1; OutIndex <= Math.Max(previousLeftPortCount, newLeftCount); OutIndex++)
                    {
                        this.Properties.Remove(GetProperty(PropCrossPointLevel + OutIndex + "_" + InIndex));
                        this.Properties.Remove(GetProperty(PropCrossPointActive + OutIndex + "_" + InIndex));
                    }
                }
            }
            // Mute properties are hidden rather than removed, so their values survive a later
            // regrow.
            ChangeMutePropBrowsable(newLeftCount, newRightCount);
        }

        /// <summary>
        /// After the base resize, the owning ESP's default label map is refreshed unless a label
        /// propagation is already running.
        /// </summary>
        public override void UpdatePortsAndProps(int newLeft, int newRight)
        {
            base.UpdatePortsAndProps(newLeft, newRight);
            ESP owner = OwnerDSP as ESP;
            if (owner != null)
            {
                if (owner.LabelPropagationManager != null &&
                    !owner.LabelPropagationManager.IsPropagating)
                {
                    owner.LabelPropagationManager.UpdateDefaultLabelMap(this);
                }
            }
        }

        /// <summary>
        /// Builds one row of grid properties for left port bankIndex + 1, one per right port. Only
        /// the first template entry is used; its name decides whether the row is levels or cross
        /// points. At least one right port is needed, because list[0] is always written.
        /// </summary>
        protected override CreatorPropertyCollection MakeBankProperties(int bankIndex, CreatorPropertyInfo[] nodePropertyInfoList)
        {
            int rightPortCount = NodeInfo.RightPortInfo.Count;
            CreatorPropertyInfo[] list = new CreatorPropertyInfo[NodeInfo.RightPortInfo.Count];
            list[0] = nodePropertyInfoList[0].Clone();
            // Example: bankIndex 1 with 3 right ports gives level2_1, level2_2 and level2_3, shown
            // as "Cross Point Level (2, 1)" and so on.
            if (list[0].Name.Contains(PropCrossPointLevel))
            {
                list[0].DisplayName = "Cross Point Level (" + (bankIndex + 1) + ", 1)";
                list[0].Name = PropCrossPointLevel + (bankIndex + 1) + "_1";
                for (int i = 1; i < rightPortCount; i++)
                {
                    list[i] = list[0].Clone();
                    list[i].DisplayName = "Cross Point Level (" + (bankIndex + 1) + ", " + (i + 1) + ")";
                    list[i].Name = PropCrossPointLevel + (bankIndex + 1) + "_" + (i + 1);
                }
            }
            else
            {
                list[0].DisplayName = "Cross Point (" + (bankIndex + 1) + ", 1)";
                list[0].Name = PropCrossPointActive + (bankIndex + 1) + "_1";
                for (int i = 1; i < rightPortCount; i++)
                {
                    list[i] = list[0].Clone();
                    list[i].DisplayName = "Cross Point (" + (bankIndex + 1) + ", " + (i + 1) + ")";
                    list[i].Name = PropCrossPointActive + (bankIndex + 1) + "_" + (i + 1);
                }
            }
            // The base MakeProperties is called directly, so these rows skip the label expansion
            // in this class's override.
            return base.MakeProperties(list);
        }

        /// <summary>
        /// Returns the integer after the prefix, or -1 when that tail is not a number, for example
        /// for a name that only starts with the prefix.
        /// </summary>
        private static int GetIndex(string name, string prefix)
        {
            if (!int.TryParse(name.Substring(prefix.Length), out int index))
            {
                return -1;
            }
            return index;
        }

        /// <summary>
        /// Yields the template itself. If it is label number 1 of a prefix in the lookup, it also
        /// yields clones numbered 2 up to that prefix's port count. Example: inName1 with 4 left
        /// ports yields inName1 plus clones for 2, 3 and 4. Any other label index yields nothing
        /// extra.
        /// </summary>
        private IEnumerable<CreatorPropertyInfo> ExpandCreatorProperties(CreatorPropertyInfo info, Dictionary<string, int> prefixCountLookup)
        {
            // The first matching key is taken. inName and outName do not prefix each other, so at
            // most one can match.
            var match = prefixCountLookup.Keys.FirstOrDefault(x => info.Name.StartsWith(x));
            yield return info;
            if(match != null)
            {
                int index = GetIndex(info.Name, match);
                if (1 == index)
                {
                    for(int i = 2; i <= prefixCountLookup[match]; ++i)
                    {
                        yield return info.Clone("1", i.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Lets node info that lists only the first input and output label produce one label per
        /// port at the current port counts.
        /// </summary>
        protected override CreatorPropertyCollection MakeProperties(CreatorPropertyInfo[] nodePropertyInfoList)
        {
            var lookup = new Dictionary<string, int>
            { 
                { PropInLabel,  NodeInfo.LeftPortInfo.Count },
                { PropOutLabel, NodeInfo.RightPortInfo.Count }
            };
            var nodePropertyInfoListExpanded = (from x in nodePropertyInfoList from y in ExpandCreatorProperties(x, lookup) select y).ToArray();
            return base.MakeProperties(nodePropertyInfoListExpanded);
        }

        /// <summary>
        /// Adds two grid rows per left port to the flat property list and to BankPropertyList, each
        /// drawn from the node info banks. Row index uses bank index and the second uses index +
        /// half. Ports past the first half reuse banks 0 and half. Example: BankCount 8 gives half
        /// 4, so port index 2 uses banks 2 and 6 and port index 5 uses banks 0 and 4.
        /// </summary>
        protected override void CreatePropertyList()
        {
            CreatorPropertyInfo[] list = NodeInfo.CreatorPropertyInfoList;
            PropertiesList = MakeProperties(list);
            int halfBankCount = NodeInfo.BankCount / 2;
            for (int index = 0; index < NodeInfo.LeftPortInfo.Count; index++)
            {
                CreatorPropertyCollection bankProperties;

                if (index < halfBankCount)
                {
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(index));
                }
                else
                {
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(0));
                }

                PropertiesList.AddRange(bankProperties);
                BankPropertyList.Add(bankProperties);

                if (index < halfBankCount)
                {
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(index + halfBankCount));
                }
                else
                {
                    bankProperties = MakeBankProperties(index, NodeInfo.GetBankPropertyInfoList(halfBankCount));
                }
                 PropertiesList.AddRange(bankProperties);
                BankPropertyList.Add(bankProperties);
            }
            // Mute visibility is set last, after every mute property is in PropertiesList.
            ChangeMutePropBrowsable(NodeInfo.LeftPortInfo.Count, NodeInfo.RightPortInfo.Count);
        }

        /// <summary>
        /// Shows a mute property only when its 1-based port number is within the current count.
        /// Example: leftPortMute3 with 2 left ports is hidden. A rightPortMute name is left
        /// unchanged by the first Replace, so its parse fails and the right branch handles it.
        /// </summary>
        private void ChangeMutePropBrowsable(int leftPortCount, int rightPortCount)
        {
            foreach (var propertyInfo in PropertiesList.Where(p => p.Name.Contains(PortMutePrefix)))
            {
                if (int.TryParse(propertyInfo.Name.Replace(LeftPortMutePrefix, ""), out int portIndex))
                {
                    if (portIndex > 0)
                    {
                        propertyInfo.Browsable = propertyInfo.BrowsableTree = portIndex <= leftPortCount;
                    }

                }
                else if (int.TryParse(propertyInfo.Name.Replace(RightPortMutePrefix, ""), out portIndex) && portIndex > 0)
                {
                    propertyInfo.Browsable = propertyInfo.BrowsableTree = portIndex <= rightPortCount;
                }
            }
        }

        public override string GetNetListNodeName() => "MATRIXMIXER";

        /// <summary>
        /// Netlist index "3" addresses a left port mute and "4" a right port mute, with the second
        /// index as the port number. Any other first index selects properties by NetListIndex1. The
        /// second index is then a flat 1-based grid position, decoded row by row by input. Example:
        /// OutputCount 4 and index "6" give input 2 and output 2, so crossPoint2_2 or level2_2 is
        /// returned. A non-numeric second index makes int.Parse throw.
        /// </summary>
        public override CreatorProperty FindProperty(string netListIndex1, string netListIndex2 = null, string netlistIndex3 = null)
        {
            if (netListIndex1 == null || netListIndex2 == null)
            {
                return null;
            }
            switch (netListIndex1)
            {
                case "3":
                    return FindProperty(Properties, LeftPortMutePrefix + netListIndex2);
                case "4":
                    return FindProperty(Properties, RightPortMutePrefix + netListIndex2);
                default:
                    {
                        var filteredProperties = Properties.Where(property => property.NetListIndex1 == netListIndex1).ToList();

                        int inCounter = ((int.Parse(netListIndex2) - 1) / OutputCount) + 1;
                        int outCounter = (int.Parse(netListIndex2) - 1) % OutputCount + 1;

                        return filteredProperties.FirstOrDefault(property => 
                            property.Name == PropCrossPointActive + inCounter + "_" + outCounter ||
                            property.Name == PropCrossPointLevel + inCounter + "_" + outCounter);
                    }
            }
        }

        /// <summary>
        /// Port indexes are 1-based; 0 and anything above the port count are out of range.
        /// </summary>
        public bool IsValidLeftPortIndex(int index)
        {
            return index > 0 && index <= LeftPorts.Count;
        }

        public bool IsValidRightPortIndex(int index)
        {
            return index > 0 && index <= RightPorts.Count;
        }

        /// <summary>
        /// Out-of-range ports read as unmuted, so PortIsActive treats them as live.
        /// </summary>
        public bool IsMutedLeftPort(int index)
        {
            if (!IsValidLeftPortIndex(index))
            {
                return false;
            }
            return (bool)GetPropertyValue(LeftPortMutePrefix + index);
        }

        public bool IsMutedRightPort(int index)
        {
            if (!IsValidRightPortIndex(index))
            {
                return false;
            }
            return (bool)GetPropertyValue(RightPortMutePrefix + index);
        }

        /// <summary>
        /// Out-of-range indexes are ignored without an error.
        /// </summary>
        public void MuteLeftPort(int index, bool muted)
        {
            if (!IsValidLeftPortIndex(index))
            {
                return;
            }
            SetPropertyValue(LeftPortMutePrefix + index, muted);
        }

        public void MuteRightPort(int index, bool muted)
        {
            if (!IsValidRightPortIndex(index))
            {
                return;
            }
            SetPropertyValue(RightPortMutePrefix + index, muted);
        }

        /// <summary>
        /// Serializes the grid row by row: every output of input 1, then every output of input 2.
        /// DeserializeNetList and the flat index in FindProperty use the same order.
        /// </summary>
        private IEnumerable<string> EnumerateCrossProperties(CreatorPropertyCollection properties, string prefix)
        {
            return Enumerable.Range(1, InputCount).SelectMany(x=>
                Enumerable.Range(1,OutputCount).Select(y=>
                    SerializePropertyValueToNetList(FindProperty(properties, prefix + x + "_" + y))));
        }

        private IEnumerable<string> EnumerateProperties(CreatorPropertyCollection properties, string prefix,int count)
        {
            return Enumerable.Range(1, count).Select(x => SerializePropertyValueToNetList(FindProperty(properties, prefix + x)));
        }

        /// <summary>
        /// Produces key=MATRIXMIXER followed by five brace groups joined by ':'. They hold the
        /// counts, the cross point flags, the levels, the left mutes and the right mutes. Example
        /// with 2 inputs and 1 output: {2,1}:{a,b}:{x,y}:{m1,m2}:{n1}.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string result = GetNetListKey();
            result += "=";
            result += GetNetListNodeName();

            string[] values = new string[] {
                InputCount + "," + OutputCount,
                string.Join(",", EnumerateCrossProperties(properties, PropCrossPointActive)),
                string.Join(",", EnumerateCrossProperties(properties, PropCrossPointLevel)),
                string.Join(",", EnumerateProperties(properties, LeftPortMutePrefix, InputCount)),
                string.Join(",", EnumerateProperties(properties, RightPortMutePrefix, OutputCount))
            };

            result += string.Join(":", values.Select(x => "{" + x + "}"));

            return result;

        }

        /// <summary>
        /// The string must contain a '{', since everything before the first one is dropped. Group 0
        /// (the counts) is not read. Groups 1 and 2 are read in the same row-major order that
        /// SerializeNetList writes, so a string made for other port counts puts values in the wrong
        /// cells or runs past the array.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null) { return; }
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            string[] netListStrings = propValuesNetList.Split(':');
            for (int i = 0; i < netListStrings.Length; i++)
            {
                if (netListStrings[i].StartsWith("{"))
                {
                    netListStrings[i] = netListStrings[i].Remove(0, 1);
                }
                if (netListStrings[i].EndsWith("}"))
                {
                    netListStrings[i] = netListStrings[i].Remove(netListStrings[i].Length - 1, 1);
                }
            }
            CreatorProperty prop;
            int count = 0;
            string[] subStrings;

            subStrings = netListStrings[1].Split(',');
            for (int Inindex = 1; Inindex <= InputCount; Inindex++)
            {
                for (int Outindex = 1; Outindex <= OutputCount; Outindex++)
                {
                    prop = FindProperty(properties, PropCrossPointActive + Inindex + "_" + Outindex );
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, subStrings[count]));
                    count++;
                }
            }
            count = 0;

            subStrings = netListStrings[2].Split(',');
            for (int Inindex = 1; Inindex <= InputCount; Inindex++)
            {
                for (int Outindex = 1; Outindex <= OutputCount; Outindex++)
                {
                    prop = FindProperty(properties, PropCrossPointLevel + Inindex + "_" + Outindex);
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, subStrings[count]));
                    count++;
                }
            }
        }

        /// <summary>
        /// Appends "&gt;" + port number + "=" + value. Returns an empty string when the name has no
        /// numeric tail after the prefix.
        /// </summary>
        private string SerializeNetListPortMute(string netListBase, CreatorProperty property, object val, string propertyPrefix)
        {
            if (!int.TryParse(property.Name.Substring(propertyPrefix.Length), out int result))
            {
                return string.Empty;
            }
            return netListBase + ">" + result + "=" + SerializePropertyValueToNetList(property, val);
        }

        /// <summary>
        /// Builds one property's netlist address: the base key, "&gt;" + NetListIndex1, then a
        /// property-specific part and "=" + value when a value is given. Example: crossPoint2_3
        /// with NetListIndex1 "1" and OutputCount 4 gives key&gt;1&gt;7=v in the flat format and
        /// key&gt;1&gt;(2,3)=v in the new one.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (property == null || property.NetListIndex1 == null)
            {
                return "";
            }
            string netListBase = TransposableNetListKey == null || TransposableNetListKey.Equals("") ? SerializeNetList() : TransposableNetListKey ;
            if (property.NetListIndex1 != null) netListBase += ">" + property.NetListIndex1;
            if (property.Name.StartsWith(LeftPortMutePrefix))
            {
                return SerializeNetListPortMute(netListBase, property, val, LeftPortMutePrefix);
            }

            if (property.Name.StartsWith(RightPortMutePrefix))
            {
                return SerializeNetListPortMute(netListBase, property, val, RightPortMutePrefix);
            }

            // The anchored patterns ensure both parts of the split below are digits, so int.Parse
            // cannot fail here.
            if (Regex.IsMatch(property.Name, @"^crossPoint[0-9]+_[0-9]+$") || Regex.IsMatch(property.Name, @"^level[0-9]+_[0-9]+$"))
            {
                string[] indexes = property.Name.Replace(PropCrossPointActive, "").Replace(PropCrossPointLevel, "").Split('_');
                int inIndex = int.Parse(indexes[0]);
                int outIndex = int.Parse(indexes[1]);

                if (UseNewNetListFormatOfCrossPoints)
                {
                    netListBase = netListBase + ">" + "(" + inIndex + "," + outIndex + ")";
                }
                else
                {
                    // Flat 1-based index (in - 1) × OutputCount + out, the inverse of the decoding
                    // in FindProperty.
                    netListBase = netListBase + ">" + ((int.Parse(indexes[0]) - 1) * OutputCount + int.Parse(indexes[1]));
                }
            }
            else if (property.NetListIndex2 != null) netListBase += ">" + property.NetListIndex2;

            // With a null value only the address is returned, without "=".
            if (val != null)
            {
                netListBase = netListBase + "=" + SerializePropertyValueToNetList(property, val);
            }
            return netListBase;
        }

        // The names the file converters use for the cross point properties.
        public const string PROP_CROSS_POINT = PropCrossPointActive;
        public const string PROP_CROSS_LEVEL = PropCrossPointLevel;
    }
}
