/*
 * Models a mixer node with a configurable number of inputs and outputs. Each input and output has
 * level, mute and label properties, and a grid of boolean crossPoint{input}_{output} properties
 * routes inputs to outputs. Property sets are built by cloning the index-1 templates:
 * MakeProperties and MakeBankProperties do this when the node is created, and UpdatePropertyCount
 * does it when the port counts change. After a property change, output ports are drawn muted when
 * no unmuted input is routed to them. Netlist traffic goes through SerializeNetList and
 * DeserializeNetList for the whole node, and through FindProperty, UpdateModuleProperty and
 * SerializeNetList(property, val) for single values. Those single-value paths use index1 "1" or
 * "2" with odd/even index2 for level/mute, "4" with "(in,out)" for one cross point, and "3" for a
 * hex-packed cross-point row.
 */
using System;
using System.Collections.Generic;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Mixer node whose property set grows and shrinks with its port counts; every port-related
    /// property name is a prefix below followed by a 1-based index.
    /// </summary>
    public class STDMixer : VariableNode
    {
        #region Define Properties Name
        /// <summary>
        /// Per-port property name prefixes; for example, input 3 has inLevel3, inMute3 and inName3,
        /// and output 2 has outLevel2, outMute2 and outName2.
        /// </summary>
        public const string PROP_IN_LEVEL = "inLevel";
        public const string PROP_IN_MUTE = "inMute";
        public const string PROP_OUT_LEVEL = "outLevel";
        public const string PROP_OUT_MUTE = "outMute";
        /// <summary>
        /// Cross points append "{input}_{output}", so routing input 3 to output 2 is held in
        /// crossPoint3_2.
        /// </summary>
        public const string PROP_CROSS_POINT = "crossPoint";
        public const string PROP_IN_LABEL = "inName";
        public const string PROP_OUT_LABEL = "outName";

        /// <summary>
        /// Prefixes for default labels given to cloned label properties, producing "In 5" or "Out
        /// 2" for index 5 or 2.
        /// </summary>
        public const string DEFAULT_LABEL_HEADER_INPUT = "In ";
        public const string DEFAULT_LABEL_HEADER_OUTPUT = "Out ";
        #endregion

        #region Constructor
        /// <summary>
        /// 创建一个新的STDMixer模块的实例。
        /// </summary>
        public STDMixer()
            : base()
        {
            AllowAddToTimer = false;
            SupportsTreeForm = false;
            SupportsLogicHiding = false;

            //和左右输入值有关的属性名前缀都在此处设置
            this.LeftPropNamePrefix = PROP_IN_LABEL;
            this.RightPropNamePrefix = PROP_OUT_LABEL;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Intercepts single-value netlist updates for index1 "3", where netListVal packs a whole
        /// input row of cross points as hex and netListIndex2 is the input number; the base lookup
        /// cannot resolve such an index2. Every other index1 goes to the base implementation.
        /// </summary>
        public override bool UpdateModuleProperty(string netListVal, string netListIndex1, string netListIndex2, string netListIndex3)
        {
            //STDMixer比较特殊，
            // >3>1:{8b0abc00,000ddd11}，cross point的netListIndex2，是一个非0，1，2的数
            //所以在FindProperty的时候，会找不到对应的属性，所以这里要特殊处理
            if (netListIndex1 == "3")//"3"表示cross point
            {
                // For example, a ">3>2" update with value "F0000000" on an 8-output mixer enables
                // crossPoint2_1 to crossPoint2_4 and disables crossPoint2_5 to crossPoint2_8.
                SetCrossPoints(netListIndex2, netListVal);
                return true;
            }

            return base.UpdateModuleProperty(netListVal, netListIndex1, netListIndex2, netListIndex3);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// 创建一个新的默认的非Tab Page的Form
        /// </summary>
        /// <returns></returns>
        protected override AbstractForm CreateNodeForm()
        {
            return new STDMixerForm(this);
        }


        protected override void InitializeSubNode()
        {
            // Computes port mute appearance once the sub-node is set up, so the initial drawing
            // reflects the current mute and cross-point values.
            this.UpdatePortShape();
        }

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if (args == null) return;
            // Port shapes are recomputed only when the change handler asks for it, so unrelated
            // property edits do not touch the ports.
            if (args.RefreshPortShape)//这个属性是由属性改变方法返回的
            {
                this.UpdatePortShape();
            }
        }

        /// <summary>
        /// Marks each right-hand port muted when its output carries no signal; RightPorts is
        /// 0-based, while PortIsActive takes the 1-based output number.
        /// </summary>
        public override void UpdatePortShape()
        {
            //每个输出接口的连接只受：该输出接口禁用和该输出接口允许的输入端禁用的影响

            for (int i = 0; i < this.OutputCount; i++)
            {
                this.RightPorts[i].Mute = !PortIsActive(i + 1);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// An output is active only if its own mute is off and at least one input is both routed to
        /// it and unmuted. For example, output 2 is active when outMute2 is false, crossPoint3_2 is
        /// true and inMute3 is false. The values are read through the indexer and cast to bool, so
        /// these properties must exist and hold bools.
        /// </summary>
        private bool PortIsActive(int outIndex)
        {
            // A muted output short-circuits before any cross point is checked.
            if ((bool)this[PROP_OUT_MUTE + outIndex.ToString()]) return false;

            // Inputs are scanned 1..InputCount, and the first routed, unmuted input ends the
            // search with true.
            for (int i = 1; i <= this.InputCount; i++)
            {
                if ((bool)this[PROP_CROSS_POINT + i.ToString() + "_" + outIndex.ToString()] && !((bool)this[PROP_IN_MUTE + i]))
                    return true;
            }

            return false;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// 把从NetList接收到的数据解析为crosspoint值，并设置对应的属性。
        /// </summary>
        /// <param name="netListIndex2"></param>
        /// <param name="netListVal"></param>
        /// <returns></returns>
        public bool SetCrossPoints(string netListIndex2, string netListVal)
        {
            #region 先转为2进制,处理为32个长度
            // Parses the hex text as a 32-bit int. Convert.ToInt32 accepts up to eight hex digits,
            // and values with the top bit set come out negative but still give 32 binary digits.
            // The binary text has no leading zeros, so it is right-aligned in a 32-wide field and
            // the padding spaces become zeros. For example, "1" becomes 31 zeros followed by "1".
            // More than eight hex digits, or non-hex text, makes Convert throw.
            string crossPoints = String.Format("{0, 32:32D}", Convert.ToString(Convert.ToInt32(netListVal, 16), 2));//转为32位的二进制
            crossPoints = crossPoints.Replace(" ", "0");
            if (crossPoints.Length != 32)//如果转为二进制的长度不等同于32，则失败
            {
                return false;
            }
            //根据输入值的多少，例如输出值是1时，只取二进制的1位。
            switch (OutputCount)
            {
                // Only 1, 8, 16 or 24 outputs are decoded. The leftmost OutputCount bits are kept,
                // so the most significant bit belongs to output 1. For example, with 8 outputs,
                // "F0000000" gives "11110000". Any other output count returns false without
                // changing a property.
                case 1:
                case 8:
                case 16:
                case 24:
                    {
                        crossPoints = crossPoints.Substring(0, OutputCount);
                    }
                    break;
                default:
                    return false;//如果不是1,8,16,24中的一个，则失败
            }
            #endregion

            #region 遍历每个字符，有一个为0则该crossPoint属性为否，否则为真。

            char[] crossPointArray = crossPoints.ToCharArray();
            for (int i = 0; i < crossPointArray.Length; i++)
            {
                int index = i + 1;
                // netListIndex2 is the input number, so the name is crossPoint{input}_{i+1}. A
                // missing property, such as one for an input number beyond the current grid, is
                // skipped rather than failing the row.
                CreatorProperty crossPointsProp = GetProperty(PROP_CROSS_POINT + netListIndex2 + "_" + index.ToString());
                if (crossPointsProp == null)
                {
                    continue;
                }
                // Bit '1' enables the cross point and '0' disables it; each bit maps to one
                // output, in left-to-right order.
                bool enable = crossPointArray[i].Equals('1');//如果从NetList获取的字符是1，才表示enable为true，否则为false
                crossPointsProp.SetValue(enable, false, false, false, true);
            }
            #endregion
            return true;
        }
        #endregion
        /// <summary>
        /// Adds or removes port-related properties to match new port counts. The old counts are
        /// read from NodeInfo port info, so they still reflect the previous sizes at this point.
        /// Inputs are handled first, then outputs, then the cross-point grid. Finally, the owning
        /// ESP's default label map is refreshed.
        /// </summary>
        protected override void UpdatePropertyCount(int newLeftCount, int newRightCount)
        {
            int oldLeftCount = NodeInfo.LeftPortInfo.Count;
            int oldRightCount = NodeInfo.RightPortInfo.Count;

            #region 新增加的输入属性列表

            // Growth is skipped when a property for the new highest input index already exists.
            // Otherwise every index from 1 up is checked, and only the missing ones are cloned.
            if (oldLeftCount < newLeftCount && GetProperty(PROP_IN_LEVEL + newLeftCount) == null)//未添加属性才需要额外在属性列表里增加新属性
            {
                //克隆出新属性
                string t1 = "inLevel1";
                // The index-1 properties serve as templates; each clone gets the template name and
                // the new name, a fresh display name and, for labels, a default value.
                CreatorProperty o1 = GetProperty(t1);
                string t2 = "inMute1";
                CreatorProperty o2 = GetProperty(t2);

                string t3 = "inName1";
                CreatorProperty o3 = GetProperty(t3);

                for (int i = 1; i <= newLeftCount; i++)
                {
                    string name = PROP_IN_LEVEL + i;
                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo newInfo = o1.Info.Clone(t1, name);
                        newInfo.DisplayName = "Input " + i + " Level";
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, newInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);

                            this.RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    name = PROP_IN_MUTE + i;
                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo newInfo = o2.Info.Clone(t2, name);
                        newInfo.DisplayName = "Input " + i + " Mute";
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, newInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);

                            this.RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    name = PROP_IN_LABEL + i;
                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo newInfo = o3.Info.Clone(t3, name);
                        newInfo.DisplayName = "Input " + i + " Label";
                        // A new label starts as "In " plus its index, e.g. "In 5".
                        newInfo.Value = DEFAULT_LABEL_HEADER_INPUT + i;
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, newInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);

                            this.RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }
                }
            }
            else if (oldLeftCount > newLeftCount)
            {
                // Shrinking removes the three input properties for each index from the old count
                // down to one above the new count; for example, going from 8 to 4 inputs removes
                // indices 8, 7, 6 and 5.
                for (int i = oldLeftCount; i > newLeftCount; i--)
                {
                    this.Properties.Remove(GetProperty(PROP_IN_LEVEL + i));
                    this.Properties.Remove(GetProperty(PROP_IN_MUTE + i));
                    this.Properties.Remove(GetProperty(PROP_IN_LABEL + i));
                }
            }
            #endregion

            #region 新增加的输出属性列表

            // Output growth mirrors the input branch, with outLevel1, outMute1 and outName1 as
            // templates.
            if (oldRightCount < newRightCount && GetProperty(PROP_OUT_LEVEL + newRightCount) == null)//未添加属性才需要额外在属性列表里增加新属性
            {
                //克隆出新属性
                string t1 = PROP_OUT_LEVEL + 1;
                CreatorProperty o1 = GetProperty(t1);
                string t2 = PROP_OUT_MUTE + 1;
                CreatorProperty o2 = GetProperty(t2);

                string t3 = "outName1";
                CreatorProperty o3 = GetProperty(t3);

                for (int i = 1; i <= newRightCount; i++)
                {
                    string name = PROP_OUT_LEVEL + i;
                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo newInfo = o1.Info.Clone(t1, name);
                        newInfo.DisplayName = "Output " + i + " Level";
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, newInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);

                            this.RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    name = PROP_OUT_MUTE + i;
                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo newInfo = o2.Info.Clone(t2, name);
                        newInfo.DisplayName = "Output " + i + " Mute";
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, newInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);

                            this.RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }

                    name = PROP_OUT_LABEL + i;
                    if (GetProperty(name) == null)
                    {
                        CreatorPropertyInfo newInfo = o3.Info.Clone(t3, name);
                        newInfo.DisplayName = "Output " + i + " Label";
                        // A new output label starts as "Out " plus its index, e.g. "Out 3".
                        newInfo.Value = DEFAULT_LABEL_HEADER_OUTPUT + i;
                        CreatorProperty newProp = NodeProperty.CreateInstance(this, newInfo);
                        if (newProp != null)
                        {
                            AddClonedProperty(newProp);

                            this.RebindPropertyEvents((NodeProperty)newProp);
                        }
                    }
                }
            }
            else if (oldRightCount > newRightCount)
            {
                // Removes outputs from the old count down to one above the new count.
                for (int i = oldRightCount; i > newRightCount; i--)
                {
                    this.Properties.Remove(GetProperty(PROP_OUT_LEVEL + i));
                    this.Properties.Remove(GetProperty(PROP_OUT_MUTE + i));
                    this.Properties.Remove(GetProperty(PROP_OUT_LABEL + i));
                }
            }
            #endregion

            #region CrossPoint
            //交叉点矩阵处理,二维数组处理
            if (oldLeftCount < newLeftCount || oldRightCount < newRightCount)//如果左右的任意其中一个输入值有增加
            {
                // When either side grows, every missing cell of the full new grid is cloned from
                // crossPoint1_1. This also fills in a new row when only inputs grew, or a new
                // column when only outputs grew.
                CreatorProperty crossPointTemplate = GetProperty("crossPoint1_1");
                for (int input = 1; input <= newLeftCount; input++)
                {
                    for (int output = 1; output <= newRightCount; output++)
                    {
                        string name = PROP_CROSS_POINT + input + "_" + output;
                        if (GetProperty(name) == null)
                        {
                            CreatorPropertyInfo targetInfo = crossPointTemplate.Info.Clone("crossPoint1_1", name);
                            targetInfo.DisplayName = "Cross Point (" + input + ", " + output + ")";
                            targetInfo.Name = PROP_CROSS_POINT + input + "_" + output;
                            // NetListIndex2 uses the "(input,output)" form that FindProperty
                            // decodes under index1 "4"; for input 3 and output 2, the name is
                            // crossPoint3_2 and the index is "(3,2)".
                            targetInfo.NetListIndex2 = "(" + input + "," + output + ")";
                            CreatorProperty newProp = NodeProperty.CreateInstance(this, targetInfo);
                            if (newProp != null)
                            {
                                AddClonedProperty(newProp);

                                this.RebindPropertyEvents((NodeProperty)newProp);
                            }
                        }
                    }
                }
            }

            // Removed rows are cleared across the larger of the old and new output counts, so
            // cells in columns that are also being dropped are covered. For example, going from
            // 8x8 to 4x6 clears rows 8 to 5 over outputs 1 to 8, then columns 8 and 7 over inputs
            // 1 to 8.
            for (int input = oldLeftCount; input > newLeftCount; input--)
            {
                for (int output = 1; output <= Math.Max(newRightCount, oldRightCount); output++)
                {
                    string name = PROP_CROSS_POINT + input + "_" + output;
                    this.Properties.Remove(GetProperty(name));
                }
            }
            // Removed columns are cleared across the larger of the old and new input counts,
            // matching the row loop above.
            for (int output = oldRightCount; output > newRightCount; output--)
            {
                for (int input = 1; input <= Math.Max(newLeftCount, oldLeftCount); input++)
                {
                    string name = PROP_CROSS_POINT + input + "_" + output;
                    this.Properties.Remove(GetProperty(name));
                }
            }
            #endregion

            var esp = this.OwnerDSP as ESP;
            // The map is refreshed only when the owner is an ESP with a manager that is not
            // already propagating labels, so this update does not run in the middle of a
            // propagation pass.
            if (esp != null && esp.LabelPropagationManager != null && !esp.LabelPropagationManager.IsPropagating)
            {
                esp.LabelPropagationManager.UpdateDefaultLabelMap(this);
            }
        }

        /// <summary>
        /// When the port counts differ from NodeInfo's original counts, a new info list is built
        /// before the base creates the properties. It holds the first three infos unchanged, then
        /// the six index-1 templates, then clones for indices 2 up to each count. Cross points are
        /// not in this list; MakeBankProperties creates them one input row at a time.
        /// </summary>
        protected override CreatorPropertyCollection MakeProperties(CreatorPropertyInfo[] nodePropertyInfoList)
        {
            int originalLeftCount = NodeInfo.OriginalLeftCount;
            int originalRightCount = NodeInfo.OriginalRightCount;
            int newLeftCount = NodeInfo.LeftPortInfo.Count;
            int newRightCount = NodeInfo.RightPortInfo.Count;

            if (originalLeftCount != newLeftCount ||
                originalRightCount != newRightCount)
            {
                List<CreatorPropertyInfo> nodePropertyInfoListNew = new List<CreatorPropertyInfo>(nodePropertyInfoList);
                List<CreatorPropertyInfo> newPropertyInfoList = new List<CreatorPropertyInfo>();

                // 添加非端口相关属性
                for (int i = 0; i < 3; i++)
                {
                    // The first three entries of the incoming list are copied as they are, ahead
                    // of the port templates.
                    newPropertyInfoList.Add(nodePropertyInfoList[i]);
                }
                

                // 添加端口相关属性
                CreatorPropertyInfo inLevel1 = nodePropertyInfoListNew.Find(item => item.Name.Equals("inLevel1"));
                CreatorPropertyInfo inMute1 = nodePropertyInfoListNew.Find(item => item.Name.Equals("inMute1"));
                CreatorPropertyInfo outLevel1 = nodePropertyInfoListNew.Find(item => item.Name.Equals("outLevel1"));
                CreatorPropertyInfo outMute1 = nodePropertyInfoListNew.Find(item => item.Name.Equals("outMute1"));

                CreatorPropertyInfo inName1 = nodePropertyInfoListNew.Find(item => item.Name.Equals("inName1"));
                CreatorPropertyInfo outName1 = nodePropertyInfoListNew.Find(item => item.Name.Equals("outName1"));

                newPropertyInfoList.Add(inName1);
                newPropertyInfoList.Add(outName1);
                newPropertyInfoList.Add(inLevel1);
                newPropertyInfoList.Add(inMute1);
                newPropertyInfoList.Add(outLevel1);
                newPropertyInfoList.Add(outMute1);

                // Each pass clones the input templates for index input+2; with 4 inputs, the
                // passes produce indices 2, 3 and 4.
                for (int input = 0; input < newLeftCount - 1; input++)
                {
                    newPropertyInfoList.Add(inLevel1.Clone("1", (input+2).ToString()));
                    newPropertyInfoList.Add(inMute1.Clone("1", (input+2).ToString()));
                    newPropertyInfoList.Add(inName1.Clone("1", (input+2).ToString()));
                }

                // Output clones follow the same pattern; with 3 outputs, indices 2 and 3 are added
                // after the index-1 templates.
                for (int output = 0; output < newRightCount - 1; output++)
                {
                    newPropertyInfoList.Add(outLevel1.Clone("1", (output+2).ToString()));
                    newPropertyInfoList.Add(outMute1.Clone("1", (output+2).ToString()));
                    newPropertyInfoList.Add(outName1.Clone("1", (output+2).ToString()));
                }

                return base.MakeProperties(newPropertyInfoList.ToArray());
            }

            return base.MakeProperties(nodePropertyInfoList);
        }

        /// <summary>
        /// Builds the cross-point row for one bank, where the 0-based bankNumber maps to input
        /// bankNumber+1. Only the first incoming info is used as a template, and one clone is made
        /// per output; the array indexing needs at least one output. For example, bank 2 with 3
        /// outputs yields crossPoint3_1 to crossPoint3_3, with NetListIndex2 values "(3,1)" to
        /// "(3,3)".
        /// </summary>
        protected override CreatorPropertyCollection MakeBankProperties(int bankNumber, CreatorPropertyInfo[] nodePropertyInfoList)
        {
            int newRightCount = NodeInfo.RightPortInfo.Count;
            CreatorPropertyInfo[] thirdPropertyInfoListNew = new CreatorPropertyInfo[NodeInfo.RightPortInfo.Count];
            thirdPropertyInfoListNew[0] = nodePropertyInfoList[0].Clone();

            thirdPropertyInfoListNew[0].DisplayName = "Cross Point (" + (bankNumber + 1) + ", " + "1)";
            thirdPropertyInfoListNew[0].Name = PROP_CROSS_POINT + (bankNumber + 1) + "_" + 1;
            // NetListIndex1 "4" marks a single cross point, which FindProperty resolves from the
            // bracketed pair.
            thirdPropertyInfoListNew[0].NetListIndex1 = "4";
            thirdPropertyInfoListNew[0].NetListIndex2 = "(" + (bankNumber + 1) + "," + "1)";
            for (int output = 1; output < newRightCount; output++)
            {
                thirdPropertyInfoListNew[output] = thirdPropertyInfoListNew[0].Clone();
                thirdPropertyInfoListNew[output].DisplayName = "Cross Point (" + (bankNumber + 1) + ", " + (output + 1) + ")";
                thirdPropertyInfoListNew[output].Name = PROP_CROSS_POINT + (bankNumber + 1) + "_" + (output + 1);
                thirdPropertyInfoListNew[output].NetListIndex2 = "(" + (bankNumber + 1) + "," + (output + 1) + ")";
            }

            return base.MakeProperties(thirdPropertyInfoListNew);
        }

        public override string GetNetListNodeName()
        {
            // Used as the node header in the full netlist string, e.g. STDMIXER{8,8}.
            return "STDMIXER";
        }

        //根据netListIndex1和netListIndex2，找到对应的Property，Cross Point的NetList Index是2个，inLevel，Mute，outLevel，Mute的NetList Index是1个
        /*
         NetListIndex情况：
         STD_MIXER  (8x8) ：     inLevel1      inMute1      3           4                       outLevel1      outMute1
         STD_MIXER  (8x8) ：     1             1            inNum1      0                       2              1            
         STD_MIXER  (8x8) ：     1             2            inNum2      0                       2              2            

         STD_MIXER  (8x8) ：     3             （inNum1,    1,          0x05)                   4              （1,1)            
         STD_MIXER  (8x8) ：     3             (inNum1，    2           0x0A)                   4              (1,2)            
         STD_MIXER  (8x8) ：     3             (inNum2，    1           0x05)                   4              (2,1)            
         STD_MIXER  (8x8) ：     3             (inNum2，    2           0x0A)                   4              (2,2)            
         STD_MIXER  (8x8) ：     3             (1,     3           0x09)                          4              (3,1)            
         STD_MIXER  (8x8) ：     3             (1，     4           07)                          4              (3,2)            
         STD_MIXER  (8x8) ：     3             (2，     3           0x09)                          4              (4,1)            
         STD_MIXER  (8x8) ：     3             (2，     4           07)                          4              (4,2) 
         
         */
        public override CreatorProperty FindProperty(string netListIndex1, string netListIndex2, string netlistIndex3 = null)
        {
            // Under index1 "4", the first and last characters (the brackets) are dropped, spaces
            // are removed and the comma becomes "_"; for example, "(3, 2)" resolves to
            // crossPoint3_2.
            if (netListIndex1 == null || netListIndex2 == null) return null;
            //比如crossPoint4_1，就是第四行，第一列；
            if (netListIndex1 == "4")
            {
                netListIndex2 = netListIndex2.Remove(0, 1);//去掉“(”
                netListIndex2 = netListIndex2.Remove(netListIndex2.Length - 1, 1);//去掉“)”
                netListIndex2 = netListIndex2.Replace(" ", "");//去掉空格
                netListIndex2 = netListIndex2.Replace(",", "_");
                return GetProperty(PROP_CROSS_POINT + netListIndex2);
            }

            // For the level/mute forms, index2 must be an integer string, or int.Parse throws.
            int netListIndex2Int = int.Parse(netListIndex2);

            // Each port uses two consecutive indices, level on the odd one and mute on the even
            // one. Indices 1 and 2 give port 1, and indices 5 and 6 give port 3. Index1 "1"
            // selects inputs and "2" selects outputs; any other index1 returns null.
            int realIndex = (netListIndex2Int + 1) / 2;//当前层数,多少个level，32个input，那level就是32层
            //left标记。
            switch (netListIndex1)
            {
                case "1"://表示node Input，并且netListIndex2是奇数的情况下是inLevel，是偶数的情况下是inMute
                    {
                        if (netListIndex2Int % 2 != 0)//Input Level
                            return GetProperty(PROP_IN_LEVEL + realIndex);
                        else
                            return GetProperty(PROP_IN_MUTE + realIndex);//Input Mute
                    }
                case "2"://表示node Output
                    {
                        if (netListIndex2Int % 2 != 0)//Output Level
                            return GetProperty(PROP_OUT_LEVEL + realIndex);
                        else//Output Mute
                            return GetProperty(PROP_OUT_MUTE + realIndex);
                    }
            }
            return null;
        }

        /// <summary>
        /// Writes key=STDMIXER{in,out}, then three colon-separated braced groups. The first group
        /// holds input level/mute pairs, the second holds output level/mute pairs, and the third
        /// holds one hex string per input. For example, a 2x2 mixer gives
        /// "key=STDMIXER{2,2}:{L1,M1,L2,M2}:{L1,M1,L2,M2}:{A0000000,00000000}". Labels are not
        /// written.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string key = GetNetListKey();
            string val = GetNetListNodeName();//比如Mixer这样的值

            val = val + "{" + InputCount + "," + OutputCount + "}";//STD_MIXER{8,8}

            #region inLevel,Mute:32的传参格式
            val = val + ":{";
            for (int input = 1; input <= InputCount; input++)
            {
                if (input > 1)
                    val += ",";
                val += SerializePropertyValueToNetList(FindProperty(properties, PROP_IN_LEVEL + input)) + ","
                    + SerializePropertyValueToNetList(FindProperty(properties, PROP_IN_MUTE + input));
            }
            val += "}";
            #endregion

            #region outLevel,Mute:32的传参格式
            val = val + ":{";
            for (int output = 1; output <= OutputCount; output++)
            {
                if (output > 1)
                    val += ",";
                val += SerializePropertyValueToNetList(FindProperty(properties, PROP_OUT_LEVEL + output)) + ","
                    + SerializePropertyValueToNetList(FindProperty(properties, PROP_OUT_MUTE + output));
            }
            val += "}";
            #endregion

            #region Cross Point的序列化方式(序列化数据，省限流量，所以用Hex）
            val = val + ":{";

            for (int input = 1; input <= this.InputCount; input++)//只遍历左输入
            {
                if (input > 1)
                {
                    val += ",";//输入一个大于1的数，那第一位要加“，”
                }

                // Every row is padded to at least 32 outputs, so each row is eight hex digits when
                // there are 32 or fewer outputs; cells beyond OutputCount have no property and
                // encode as 0.
                var outputCount = (OutputCount < 32 ? 32 : OutputCount);//输出个数小于32，那就是32，输出个数大于32，就以输出个数为准
                // Each step consumes four outputs, producing one hex digit per group of four:
                // outputs 1 to 4, then 5 to 8, and so on.
                for (int output = 1; output <= outputCount; output += 4)
                {
                    val += CrossPointToHexString(input, output, properties);
                }
            }

            val += "}";
            #endregion

            return key + "=" + val;
        }

        /// <summary>
        /// Reverses SerializeNetList. Text before the first "{" is dropped, the rest is split on
        /// ":", and one leading "{" and one trailing "}" are stripped from each part. Part 0 holds
        /// the counts and is not read; parts 1, 2 and 3 are read as input pairs, output pairs and
        /// cross-point rows. Each value is looked up by name, and the current InputCount and
        /// OutputCount decide how many entries are consumed.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null) return;

            //去掉第一个“{”之前的内容，再按“:”分段。
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            string[] propValuesList = propValuesNetList.Split(new char[] { ':' });
            for (int i = 0; i < propValuesList.Length; i++)
            {
                if (propValuesList[i].StartsWith("{"))
                {
                    propValuesList[i] = propValuesList[i].Remove(0, 1);
                }
                if (propValuesList[i].EndsWith("}"))
                {
                    propValuesList[i] = propValuesList[i].Remove(propValuesList[i].Length - 1, 1);
                }
            }

            CreatorProperty prop = null;
            int index = 0;

            #region In level
            // Values are taken in pairs: entry 0 is inLevel1, entry 1 is inMute1, entry 2 is
            // inLevel2, and so on.
            string[] netListInLevelAndMuteProperty = propValuesList[1].Split(new char[] { ',' });

            for (int input = 1; input <= InputCount; input++)
            {
                prop = FindProperty(properties, PROP_IN_LEVEL + input);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, netListInLevelAndMuteProperty[index]));
                index++;
                prop = FindProperty(properties, PROP_IN_MUTE + input);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, netListInLevelAndMuteProperty[index]));
                index++;
            }
            #endregion

            #region Out level
            // index restarts at 0 because the output pairs are a separate comma list.
            index = 0;
            string[] netListOutLevelAndMuteProperty = propValuesList[2].Split(new char[] { ',' });
            for (int output = 1; output <= OutputCount; output++)
            {
                prop = FindProperty(properties, PROP_OUT_LEVEL + output);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, netListOutLevelAndMuteProperty[index]));
                index++;
                prop = FindProperty(properties, PROP_OUT_MUTE + output);
                prop.SetValue(DeserializePropertyValueFromNetList(prop, netListOutLevelAndMuteProperty[index]));
                index++;
            }

            #endregion

            #region Cross Point
            // Each comma-separated hex string is one input row, taken in order starting at input
            // 1.
            string[] netListCrossPointProperty = propValuesList[3].Split(new char[] { ',' });

            int currentInput = 1;//遍历layer
            foreach (var v in netListCrossPointProperty)
            {
                // The output counter runs across all hex digits of the row, so the second digit
                // continues at output 5.
                var outputAbsoluteIndex = 1;//这个值就是指向的当前layer里的属性
                var netListVal = v;
                for (int i = 0; i < netListVal.Length; i++)
                {
                    char c = netListVal[i];
                    // Each hex character is read as a 4-bit value, and its bits are tested from 8
                    // down to 1, which maps the first digit's top bit to output 1.
                    int hex_bin = Int32.Parse(c.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);
                    // The loop stops once the counter passes OutputCount, so padding digits beyond
                    // the real outputs are read but set nothing. For example, "A0000000" on 8
                    // outputs gives 'A' (10): outputs 1 and 3 on, 2 and 4 off, and then '0' turns
                    // outputs 5 to 8 off.
                    for (int currentLayerStep = 8; outputAbsoluteIndex <= OutputCount && currentLayerStep > 0; currentLayerStep >>= 1, outputAbsoluteIndex++)
                    {
                        var enableStr = (hex_bin & currentLayerStep) != 0 ? "O" : "F";//和"O"比较被认为是true，比"F"是false。
                        prop = FindProperty(properties, PROP_CROSS_POINT + currentInput + "_" + outputAbsoluteIndex);
                        prop.SetValue(DeserializePropertyValueFromNetList(prop, enableStr));
                    }
                }
                currentInput++;
            }
            #endregion
        }

        /// <summary>
        /// Builds the netlist key for one property: the node key, then "&gt;" plus NetListIndex1,
        /// then "&gt;" plus an index2 value. If val is not null, "=" and the serialized value
        /// follow. A null property, or one with neither index, yields "".
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (property == null) return "";
            if (property.NetListIndex1 == null && property.NetListIndex2 == null) return "";

            string key = this.SerializeNetList();
            if (property.NetListIndex1 != null)
            {
                key = key + ">" + property.NetListIndex1;
            }
            //属性是inLevel,inMute,outLevel,outMute的情况下，这些属性的NetListIndex2都是1，和CrossPoint混淆了，所以要特殊处理。
            if (System.Text.RegularExpressions.Regex.IsMatch(property.Name, @"^inLevel[0-9]+$")
                || System.Text.RegularExpressions.Regex.IsMatch(property.Name, @"^inMute[0-9]+$")
                || System.Text.RegularExpressions.Regex.IsMatch(property.Name, @"^outLevel[0-9]+$")
                || System.Text.RegularExpressions.Regex.IsMatch(property.Name, @"^outMute[0-9]+$"))
            {
                // Removing the four prefixes leaves only the digits of the port number; for
                // example, "outMute12" becomes "12".
                var inOutIndexStr = property.Name
                    .Replace(STDMixer.PROP_IN_LEVEL, "")
                    .Replace(STDMixer.PROP_IN_MUTE, "")
                    .Replace(STDMixer.PROP_OUT_LEVEL, "")
                    .Replace(STDMixer.PROP_OUT_MUTE, "");

                int inOutIndex = int.Parse(inOutIndexStr);
                int netListIndex2 = int.Parse(property.NetListIndex2);
                // Encodes the odd/even scheme that FindProperty decodes, assuming level's
                // NetListIndex2 is 1 and mute's is 2. For example, inMute3 gives (3-1)*2+2 = 6,
                // and FindProperty("1","6") maps back to port (6+1)/2 = 3 with an even index,
                // which is mute.
                key = key + ">" + ((inOutIndex - 1) * 2 + netListIndex2);
            }
            else
            {
                if (property.NetListIndex2 != null)
                {
                    // Other properties, such as cross points, pass their NetListIndex2 through
                    // unchanged, e.g. "(3,2)".
                    key = key + ">" + property.NetListIndex2;
                }
            }

            // With a null val, the string ends after the key.
            if (val != null)
            {
                key = key + "=" + this.SerializePropertyValueToNetList(property, val);
            }

            return key;
        }
        #region Private Methods

        /// <summary>
        /// 序列化CrossPoint网格的方法
        /// </summary>
        /// <param name="input">第几行（竖着）</param>
        /// <param name="output">第几列（横着）</param>
        /// <param name="properties"></param>
        /// <returns></returns>
        private static string CrossPointToHexString(int input, int output, CreatorPropertyCollection properties)
        {
            int result = 0;
            for (int j = 0, step = 8; j < 4; j++, step /= 2)
            {
                var propValue = FindProperty(properties, PROP_CROSS_POINT + input + "_" + (output + j))?.GetValue();//PROP_CROSS_POINT  是："crossPoint"
                result += propValue is bool && (bool)propValue ? step : 0;//取prop的bool值，如果是true，则加上step。
            }

            // The value never exceeds 15, so "X" always yields exactly one uppercase hex digit,
            // keeping rows fixed-width.
            return result.ToString("X");//转为Hex表示
        }
        #endregion
    }
}
