/*
 * Models a router node whose number of inputs and outputs can change, where each output picks one
 * input by a 1-based source-select value and 0 mutes that output's port. Resizing goes through
 * UpdatePortsAndProps and UpdatePropertyCount. They clone the index 1 input name, output name and
 * source select properties to fill new indexes, and drop properties above the new counts.
 * MakeProperties does the same on the info list when a node's port counts differ from its original
 * counts. Source selects are capped at the input count, and UpdatePortShape turns their values
 * into muted output ports. Only the source selects are written to and read from the netlist.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Input-Output Router
    /// </summary>
    public class Router : VariableNode
    {
        /// <summary>
        /// Timer, tree form and logic hiding are turned off for this node. Left and right port
        /// properties use the inName and outName prefixes with a 1-based port suffix, e.g. inName2
        /// for the second input.
        /// </summary>
        public Router()
        {
            this.AllowAddToTimer = false;
            this.SupportsTreeForm = false;
            this.SupportsLogicHiding = false;
            this.LeftPropNamePrefix = PROP_IN_NAME;
            this.RightPropNamePrefix = PROP_OUT_NAME;
        }
        /// <summary>
        /// After the base resize, caps every source select at the current input count so no output
        /// can pick an input index that does not exist. It reads sourceSelect1 through
        /// sourceSelectN for each of the N right ports, so those properties must already exist when
        /// this runs.
        /// </summary>
        public override void UpdatePortsAndProps(int newLeft, int newRight)
        {
            base.UpdatePortsAndProps(newLeft, newRight);
            for (int i = 1; i <= this.NodeInfo.RightPortInfo.Count; i++)
            {
                this.Properties[PROP_SSELECT + i].LimitProperty.SetMaxValue(this.NodeInfo.LeftPortInfo.Count);
            }
        }
        public override void UpdatePortShape()
        {
            // Port i pairs with sourceSelect i+1; a value of 0 mutes the port and any other value
            // unmutes it.
            for (int i = 0; i < this.OutputCount; i++)
            {
                this.RightPorts[i].Mute = (int)this[PROP_SSELECT + (i + 1)] == 0;
            }
        }
        protected override AbstractForm CreateNodeForm()
        {
            return new RouterForm(this);
        }
        protected override void InitializeSubNode()
        {
            UpdatePortShape();
        }
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            // Views are redrawn on any property change, but port mute states are recomputed only
            // when the change asks for a port shape refresh.
            InvalidateViews();
            if (args != null)
            {
                if (args.RefreshPortShape)
                {
                    UpdatePortShape();
                }
            }
        }
        /// <summary>
        /// Adds or removes per-port properties to match the new counts, comparing against the
        /// counts still held in NodeInfo. New properties are cloned from the index 1 property of
        /// the same kind. The loops check every index from 1 upward, so any gap below the new count
        /// is filled as well.
        /// </summary>
        protected override void UpdatePropertyCount(int newLeftCount, int newRightCount)
        {
            string targetPropName;
            CreatorProperty nodeProperty;

            int currentLeftCount  = this.NodeInfo.LeftPortInfo .Count;
            int currentRightCount = this.NodeInfo.RightPortInfo.Count;
            if (newLeftCount > currentLeftCount)
            {
                string inputBasis = PROP_IN_NAME + newLeftCount;
                // Growth is skipped entirely when the property for the highest new index already
                // exists.
                if(this.GetProperty(inputBasis) == null)
                {
                    string basisPropName = PROP_IN_NAME + 1;
                    nodeProperty = this.GetProperty(basisPropName);
                    for (int i = 1; i <= newLeftCount; i++)
                    {
                        targetPropName = PROP_IN_NAME + i;
                        if(this.GetProperty(targetPropName) == null)
                        {
                            CreatorPropertyInfo newPropInfo = nodeProperty.Info.Clone(basisPropName, targetPropName);
                            newPropInfo.DisplayName = "Input Channel " + i;
                            newPropInfo.Value = "In " + i;

                            var newProp = NodeProperty.CreateInstance(this, newPropInfo);
                            if (newProp != null)
                            {
                                this.AddClonedProperty(newProp);
                                this.RebindPropertyEvents(newProp);
                            }
                        }
                    }
                } 
            }
            else if (newLeftCount < currentLeftCount)
            {
                // Removes input names from the top down, then resets to 0 (muted) any source
                // select that points past the new input count. For example, shrinking from 4
                // inputs to 2 turns a select of 3 into 0.
                for (int i = currentLeftCount; i > newLeftCount; i--)
                {
                    Properties.Remove(this.GetProperty(PROP_IN_NAME + i));
                }
                for (int i = 1; i <= currentRightCount; i++)
                {
                    targetPropName = PROP_SSELECT + i;
                    if(this.GetProperty(targetPropName) != null)
                    {
                        if ((int)this.GetProperty(targetPropName).GetValue() > newLeftCount)
                        {
                            this.GetProperty(targetPropName).SetValue(0);
                        }
                    }
                }
            }

            if (newRightCount > currentRightCount)
            {
                string outputBasis = PROP_OUT_NAME + newRightCount;
                // Output names and source selects are created together, each cloned from its index
                // 1 property, but only when the output name for the highest new index is missing.
                if(this.GetProperty(outputBasis) == null)
                {
                    string basisPropName = PROP_OUT_NAME + 1;
                    nodeProperty = this.GetProperty(basisPropName);
                    string basisPropName2 = PROP_SSELECT + 1;
                    CreatorProperty nodeProperty2 = this.GetProperty(basisPropName2);
                    for (int i = 1; i <= newRightCount; i++)
                    {
                        targetPropName = PROP_OUT_NAME + i;
                        if(this.GetProperty(targetPropName) == null)
                        {
                            CreatorPropertyInfo newPropInfo = nodeProperty.Info.Clone(basisPropName, targetPropName);
                            newPropInfo.DisplayName = "Output Channel " + i;
                            newPropInfo.Value = "Out " + i;

                            var newProp = NodeProperty.CreateInstance(this, newPropInfo);
                            if (newProp != null)
                            {
                                this.AddClonedProperty(newProp);
                                this.RebindPropertyEvents(newProp);
                            }
                        }

                        targetPropName = PROP_SSELECT + i;
                        if(this.GetProperty(targetPropName) == null)
                        {
                            CreatorPropertyInfo newPropInfo = nodeProperty2.Info.Clone(basisPropName2, targetPropName);
                            newPropInfo.DisplayName = "Source Select " + i;
                            newPropInfo.NetListIndex1 = i.ToString();
                            // Default source selects cycle through the inputs, with a remainder of
                            // 0 mapped to the last input. With 3 inputs, outputs 1 to 5 get 1, 2,
                            // 3, 1, 2.
                            newPropInfo.Value = ((i % newLeftCount) == 0 ? newLeftCount : (i % newLeftCount));

                            var newProp = NodeProperty.CreateInstance(this, newPropInfo);
                            if (newProp != null)
                            {
                                // The new select is capped at the new input count, like the
                                // existing selects.
                                newProp.LimitProperty.SetMaxValue(newLeftCount);
                                this.AddClonedProperty(newProp);
                                this.RebindPropertyEvents(newProp);
                            }
                        }
                    }
                }
            }
            else if (newRightCount < currentRightCount)
            {
                // Each removed output drops both its name and its source select, from the highest
                // index down.
                for (int i = currentRightCount; i > newRightCount; i--)
                {
                    Properties.Remove(this.GetProperty(PROP_OUT_NAME + i));
                    Properties.Remove(this.GetProperty(PROP_SSELECT + i));
                }
            }
        }
        protected override void CreatePropertyList()
        {
            // Goes through MakeProperties so that a node whose ports were resized gets property
            // infos for every current port.
            this.PropertiesList = this.MakeProperties(NodeInfo.CreatorPropertyInfoList);
        }
        protected override CreatorPropertyCollection MakeProperties(CreatorPropertyInfo[] nodePropertyInfoList)
        {
            // When the current port counts match the original ones, the info list is used as it
            // is. Otherwise the list is rebuilt from index 1 templates.
            int originalLeftCount  = this.NodeInfo.OriginalLeftCount;
            int originalRightCount = this.NodeInfo.OriginalRightCount;
            int currentLeftCount   = this.NodeInfo.LeftPortInfo .Count;
            int currentRightCount  = this.NodeInfo.RightPortInfo.Count;
            if (originalLeftCount != currentLeftCount || originalRightCount != currentRightCount)
            {
                List<CreatorPropertyInfo> propertyInfoList = new List<CreatorPropertyInfo>(nodePropertyInfoList);
                List<CreatorPropertyInfo> newPropertyInfoList = new List<CreatorPropertyInfo>();

                // The first three infos are kept in place. Apart from the three index 1 templates
                // added next, no other entry of the incoming list is carried over.
                newPropertyInfoList.Add(nodePropertyInfoList[0]);
                newPropertyInfoList.Add(nodePropertyInfoList[1]);
                newPropertyInfoList.Add(nodePropertyInfoList[2]);

                CreatorPropertyInfo conIn  = propertyInfoList.Find(item => item.Name.Equals(PROP_IN_NAME  + 1));
                CreatorPropertyInfo conOut = propertyInfoList.Find(item => item.Name.Equals(PROP_OUT_NAME + 1));
                CreatorPropertyInfo conSrc = propertyInfoList.Find(item => item.Name.Equals(PROP_SSELECT + 1));
                // The source select template's upper bound follows the current input count.
                conSrc.Max = currentLeftCount;
                newPropertyInfoList.Add(conIn);
                newPropertyInfoList.Add(conOut);
                newPropertyInfoList.Add(conSrc);

                // Adds infos for inputs 2 and up by cloning the index 1 input info with its suffix
                // changed.
                for (int i = 0; i < currentLeftCount - 1; i++)
                {
                    newPropertyInfoList.Add(conIn.Clone("1", (2 + i).ToString()));
                }

                for (int i = 0; i < currentRightCount - 1; i++)
                {
                    newPropertyInfoList.Add(conOut.Clone("1", (2 + i).ToString()));
                    CreatorPropertyInfo conSrcClone = conSrc.Clone("1", (2 + i).ToString());
                    // Defaults cycle as in UpdatePropertyCount: with 2 inputs, outputs 2, 3 and 4
                    // get 2, 1, 2. Each clone's netlist index is set to its output number.
                    conSrcClone.Value = (((i + 2) % currentLeftCount) == 0) ? currentLeftCount : ((i + 2) % currentLeftCount);
                    conSrcClone.NetListIndex1 = (2 + i).ToString();
                    newPropertyInfoList.Add(conSrcClone);
                }

                return base.MakeProperties(newPropertyInfoList.ToArray());
            }
            else
            {
                return base.MakeProperties(nodePropertyInfoList);
            }
        }
        public override String GetNetListNodeName()
        {
            return "ROUTER";
        }
        public override String SerializeNetList(CreatorPropertyCollection properties)
        {
            // Produces key=ROUTER{inputs,outputs}:{s1,...,sN}, with one serialized source select
            // per output in order. For example, 2 inputs and 3 outputs give
            // key=ROUTER{2,3}:{a,b,c}.
            String net_key = this.GetNetListKey();

            String netlistNodeName = this.GetNetListNodeName();
            netlistNodeName += "{" + InputCount + "," + OutputCount + "}";

            String net_value = netlistNodeName + ":{";
            for (int i = 1; i <= OutputCount; i++)
            {
                if (i > 1)
                {
                    net_value += ",";
                }
                net_value += SerializePropertyValueToNetList(FindProperty(properties, PROP_SSELECT + i));
            }
            net_value += "}";

            return net_key + "=" + net_value;
        }
        public override void DeserializeNetList(CreatorPropertyCollection properties, String propValuesNetList)
        {
            if (propValuesNetList == null)
            {
                return;
            }

            int index = 0;
            // Trace for ROUTER{2,3}:{1,2,0}: the text before the first brace is cut, leaving
            // {2,3}:{1,2,0}. Splitting on the colon and trimming one brace at each end gives 2,3
            // and 1,2,0, and the second piece holds the source select values.
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            // Remove 2 colon
            string[] propValuesNetListNoColon = propValuesNetList.Split(':');
            // Remove curly braces
            for (int i = 0; i < propValuesNetListNoColon.Length; i++)
            {
                if (propValuesNetListNoColon[i].StartsWith("{"))
                {
                    propValuesNetListNoColon[i] = propValuesNetListNoColon[i].Remove(0, 1);
                }
                if (propValuesNetListNoColon[i].EndsWith("}"))
                {
                    propValuesNetListNoColon[i] = propValuesNetListNoColon[i].Remove(propValuesNetListNoColon[i].Length - 1, 1);
                }
            }

            index = 0;
            // The number of values, not OutputCount, decides how many source selects are set,
            // starting at sourceSelect1. The port counts in the first piece are not read.
            string[] p2SourceSelectedItems = propValuesNetListNoColon[1].Split(',');
            for (int i = 1; i <= p2SourceSelectedItems.Length; i++)
            {
                CreatorProperty property = FindProperty(properties, PROP_SSELECT + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p2SourceSelectedItems[index]));
                index++;
            }
        }
        
        /// <summary>
        /// Property names take a 1-based port suffix, e.g. sourceSelect3 for the third output.
        /// </summary>
        public const string PROP_SSELECT = "sourceSelect";
        public const string PROP_IN_NAME = "inName";
        public const string PROP_OUT_NAME = "outName";
    }
}
