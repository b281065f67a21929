/*
 * Holds the fixed tables and working state of the CRR node, along with its helper types. Parallel
 * label lists, port-type lists and dictionaries pair each CrrPortType with its display label, map
 * each per-room output type to its input type, and give the default output port types for several
 * sources. Per-instance dictionaries hold port, route, property and parameter-set state, while the
 * static dictionaries are shared by every CRR instance. The nested CombineInfo class collects
 * pairs of rooms into groups of joined rooms and returns them as jagged arrays.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.IO;
using Norvivex.Creator.Views;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Xml.Linq;
using Norvivex.Creator.PanelObjects;
using System.Windows.Documents;
using Norvivex.Creator.Config;
using Norvivex.Creator.Properties;
using Norvivex.Creator.PanelObjects.ParameterSets;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable
    {
        /// <summary>
        /// The body is empty, but every field initializer below runs before it, so a new instance
        /// starts with all lookup tables filled and all working maps empty.
        /// </summary>
        public CRR()
        {
            
        }

        #region Member variables
        /// <summary>
        /// Pairs with ATTENUATION_ACTUAL_VALUE by index, and each actual value is half the
        /// displayed one: -6 maps to -3, -5 to -2.5, -4 to -2 and -3 to -1.5. Both arrays must keep
        /// the same length and order.
        /// </summary>
        public readonly double[] ATTENUATION_DISPLAY = new double[] { -6, -5, -4, -3 };
        public readonly double[] ATTENUATION_ACTUAL_VALUE = new double[] { -3, -2.5, -2, -1.5 };
        /// <summary>
        /// This is static and has the same two labels as RcRightPorts, so it can be read without a
        /// CRR instance.
        /// </summary>
        static public readonly List<string> PortLabelsOfCrrLinked = new List<string> { "AMM Sum", "AMM Sum (Pre-AEC)" };
        /// <summary>
        /// Holds eight labels, covering every entry of RcLeftPorts and RcRightPorts plus the AEC
        /// Ref, AEC Ref F, RC Mics and RC NonMics labels.
        /// </summary>
        public readonly List<string> ReadOnlyLabel = new List<string>() { "AMM Chain", "AMM Chain (Pre-AEC)", "AEC Ref", "AEC Ref F", "AMM Sum", "AMM Sum (Pre-AEC)", "RC Mics", "RC NonMics" };
        /// <summary>
        /// readonly fixes only the list reference; the contents can still be changed through Add or
        /// Remove, and any such change is seen by every reader of this instance.
        /// </summary>
        public readonly List<CrrPortType> ExcludeLeftPortType = new List<CrrPortType>() { CrrPortType.RCAMMChain, CrrPortType.RCAMMChainPreAec, CrrPortType.RCChainIn, CrrPortType.RCChainPreAecIn };
        public readonly List<CrrPortType> ExcludeRightPortType = new List<CrrPortType>() { CrrPortType.RCAMMSum, CrrPortType.RCAMMSumPreAec, CrrPortType.RCChainOut, CrrPortType.RCChainPreAecOut };
        /// <summary>
        /// RcLeftPorts, RcLeftPortTypes and RcLeftPortDic describe the same two ports in three
        /// forms, so a label at index i matches the type at index i. Keep all three in step when
        /// editing, and do the same for the right-side and per-room groups below.
        /// </summary>
        public readonly List<string> RcLeftPorts = new List<string>() { "AMM Chain", "AMM Chain (Pre-AEC)" };
        public readonly List<CrrPortType> RcLeftPortTypes = new List<CrrPortType>() { CrrPortType.RCAMMChain, CrrPortType.RCAMMChainPreAec };
        public readonly Dictionary<CrrPortType, string> RcLeftPortDic = new Dictionary<CrrPortType, string> { { CrrPortType.RCAMMChain, "AMM Chain" }, { CrrPortType.RCAMMChainPreAec, "AMM Chain (Pre-AEC)" } };
        public readonly List<string> RcRightPorts = new List<string>() { "AMM Sum", "AMM Sum (Pre-AEC)" };
        public readonly List<CrrPortType> RcRightPortTypes = new List<CrrPortType>() { CrrPortType.RCAMMSum, CrrPortType.RCAMMSumPreAec };
        public readonly Dictionary<CrrPortType, string> RcRightPortDic = new Dictionary<CrrPortType, string> { { CrrPortType.RCAMMSum, "AMM Sum" }, { CrrPortType.RCAMMSumPreAec, "AMM Sum (Pre-AEC)" } };
        public readonly List<string> RcPerRoomPorts = new List<string>() { "RC Mics", "RC PreMics", "RC NonMics", "RC Chain", "RC Chain (Pre-AEC)" };
        public readonly List<CrrPortType> RcPerRoomPortTypes = new List<CrrPortType>() { CrrPortType.RCMicsOut, CrrPortType.RCPreMicsOut, CrrPortType.RCNonMicsOut, CrrPortType.RCChainOut, CrrPortType.RCChainPreAecOut };
        public readonly Dictionary<CrrPortType, string> RcPerRoomDic = new Dictionary<CrrPortType, string> { { CrrPortType.RCMicsOut, "RC Mics" }, { CrrPortType.RCPreMicsOut, "RC PreMics" }, { CrrPortType.RCNonMicsOut, "RC NonMics" }, { CrrPortType.RCChainOut, "RC Chain" }, { CrrPortType.RCChainPreAecOut, "RC Chain (Pre-AEC)" } };
        /// <summary>
        /// Maps each of the five per-room output types in RcPerRoomPortTypes to its matching input
        /// type, for example RCChainOut to RCChainIn.
        /// </summary>
        public readonly Dictionary<CrrPortType, CrrPortType> RcOutToInDic = new Dictionary<CrrPortType, CrrPortType> { { CrrPortType.RCMicsOut, CrrPortType.RCMicsIn }, { CrrPortType.RCPreMicsOut, CrrPortType.RCPreMicsIn }, { CrrPortType.RCNonMicsOut, CrrPortType.RCNonMicsIn }, { CrrPortType.RCChainOut, CrrPortType.RCChainIn }, { CrrPortType.RCChainPreAecOut, CrrPortType.RCChainPreAecIn } };

        /// <summary>
        /// Every DefaultOut list draws only from the output members of CrrPortType, Output through
        /// RCChainPreAecOut.
        /// </summary>
        public readonly List<CrrPortType> DefaultOut_MicMix = new List<CrrPortType>() { CrrPortType.FarEndOut, CrrPortType.Aux, CrrPortType.RCMicsOut };
        public readonly List<CrrPortType> DefaultOut_Mic = new List<CrrPortType>() { CrrPortType.RCPreMicsOut };
        /// <summary>
        /// Holds the same eight types as DefaultOut_Program but in a different order.
        /// DefaultOut_RcNonMics is DefaultOut_Program without RCNonMicsOut.
        /// </summary>
        public readonly List<CrrPortType> DefaultOut_FarEndIn = new List<CrrPortType>() { CrrPortType.Output, CrrPortType.Spkr, CrrPortType.FarEndOut, CrrPortType.AECRef, CrrPortType.AECRef_F, CrrPortType.AECRef_Spkr, CrrPortType.Aux, CrrPortType.RCNonMicsOut };
        public readonly List<CrrPortType> DefaultOut_Program = new List<CrrPortType>() { CrrPortType.Output, CrrPortType.Spkr, CrrPortType.AECRef, CrrPortType.AECRef_F, CrrPortType.AECRef_Spkr, CrrPortType.FarEndOut, CrrPortType.Aux, CrrPortType.RCNonMicsOut };
        public readonly List<CrrPortType> DefaultOut_RcMics = new List<CrrPortType>() { CrrPortType.FarEndOut, CrrPortType.Aux };
        public readonly List<CrrPortType> DefaultOut_RcPreMics = new List<CrrPortType>() { CrrPortType.Spkr };
        public readonly List<CrrPortType> DefaultOut_RcNonMics = new List<CrrPortType>() { CrrPortType.Output, CrrPortType.Spkr, CrrPortType.AECRef, CrrPortType.AECRef_F, CrrPortType.AECRef_Spkr, CrrPortType.FarEndOut, CrrPortType.Aux };
        /// <summary>
        /// Extends DefaultOut_Mic, which holds only RCPreMicsOut, by adding Output, Spkr and the
        /// three AECRef types.
        /// </summary>
        public readonly List<CrrPortType> DefaultOut_Mic_DefaultSettingBtnClicked = new List<CrrPortType>() { CrrPortType.Output, CrrPortType.Spkr, CrrPortType.AECRef, CrrPortType.AECRef_F, CrrPortType.AECRef_Spkr, CrrPortType.RCPreMicsOut };
        /// <summary>
        /// Each entry parses an ARGB hex string through ColorConverter when an instance is built,
        /// so a malformed string would make construction throw. The list holds eight brushes.
        /// </summary>
        public readonly List<SolidColorBrush> AdjacentColors = new List<SolidColorBrush> { new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFD70902")),
                                                                                           new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFF5B1F")),
                                                                                           new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF5BA1D5")),
                                                                                           new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFF7D600")),
                                                                                           new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF00CC74")),
                                                                                           new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF9C6CD2")),
                                                                                           new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFD9A400")),
                                                                                           new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF0123B6")) };
        /// <summary>
        /// This is static, so every CRR instance in the process shares one dictionary keyed by
        /// string.
        /// </summary>
        static private Dictionary<string, CRR> rcGroupRemoteObjectDic = new Dictionary<string, CRR>();

        /// <summary>
        /// These two maps link a Path to a room number and a room number to a ContentControl. Path
        /// keys compare by reference, so a lookup must use the same Path object that was stored.
        /// </summary>
        private readonly Dictionary<System.Windows.Shapes.Path, int> roomNumberPathDicForRounded = new Dictionary<System.Windows.Shapes.Path, int>();
        private readonly Dictionary<int, ContentControl> roomNumberCtrlDicForRounded = new Dictionary<int, ContentControl>();
        public readonly Dictionary<string, RectangleGeometry> originalRectangleDic = new Dictionary<string, RectangleGeometry>();

        private Dictionary<string, bool> crrMtrxCrossPointMap = new Dictionary<string, bool>();
        private Dictionary<string, double> crrMtrxLevelMap = new Dictionary<string, double>();

        /// <summary>
        /// These are static, unlike LeftPortInfo and RightPortInfo, so their contents outlive any
        /// single instance and are shared by all of them.
        /// </summary>
        static private Dictionary<int, CrrIOInfo> deserializeLeftPortInfo = new Dictionary<int, CrrIOInfo>();
        static private Dictionary<int, CrrIOInfo> deserializeRightPortInfo = new Dictionary<int, CrrIOInfo>();

        /// <summary>
        /// SolidBrush and Font are IDisposable System.Drawing objects, and each instance creates
        /// its own pair.
        /// </summary>
        private readonly System.Drawing.SolidBrush blackBrush = new SolidBrush(System.Drawing.Color.Black);
        private readonly Font font = new Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Bold);
        private Dictionary<string, List<LogicIOInfo>> TopPortInfo = new Dictionary<string, List<LogicIOInfo>>();
        private Dictionary<string, List<LogicIOInfo>> BottomPortInfo = new Dictionary<string, List<LogicIOInfo>>();
        private Dictionary<string, object> propertyMap = new Dictionary<string, object>();
        private Dictionary<string, RectangleF> leftAudioRouteMap = new Dictionary<string, RectangleF>();
        private Dictionary<string, RectangleF> rightAudioRouteMap = new Dictionary<string, RectangleF>();
        private Dictionary<int, CrrIOInfo> LeftPortInfo = new Dictionary<int, CrrIOInfo>();
        private Dictionary<int, CrrIOInfo> RightPortInfo = new Dictionary<int, CrrIOInfo>();
        public Dictionary<string, string> RcPropertyMap = new Dictionary<string, string>();

        private List<RemoteProperty> pSetsMapList = new List<RemoteProperty>();
        private List<int> pSetsIndexMap = new List<int>();
        private Dictionary<string, bool> pSetSpkrMtrxCrossPointMap = new Dictionary<string, bool>();
        private Dictionary<string, double> pSetSpkrMtrxLevelMap = new Dictionary<string, double>();
        private Dictionary<string, bool> pSetCrrMtrxCrossPointMap = new Dictionary<string, bool>();
        private Dictionary<string, double> pSetCrrMtrxLevelMap = new Dictionary<string, double>();
        #endregion

        /// <summary>
        /// Groups room numbers into sets of joined rooms, with each group being a list of rooms.
        /// For example, Add(1,2,true) then Add(3,4,true) gives [[1,2],[3,4]]; Add(2,3,true) then
        /// merges them into [[1,2,3,4]]; and Add(5,6,false) adds [5] and [6].
        /// </summary>
        class CombineInfo
        {
            List<List<int>> info;

            public CombineInfo()
            {
                info = new List<List<int>>();
            }

            /// <summary>
            /// Both groups are looked up first, and the combined flag then picks one of five paths:
            /// merge two different groups, add the missing room to the existing group, or create a
            /// new group holding both rooms.
            /// </summary>
            public void Add(int room_a, int room_b, bool combined)
            {
                var grp_a = FindGroup(room_a);
                var grp_b = FindGroup(room_b);

                if (combined)
                {
                    if (grp_a != null)
                    {
                        if (grp_b != null)
                        {
                            // If both rooms are already in the same group, nothing changes, so
                            // repeating a pair is harmless.
                            if (grp_a != grp_b)
                            {
                                //merge
                                Merge(grp_a, grp_b);
                                // Merge runs first so that the members of grp_b are copied into
                                // grp_a before grp_b is dropped from info; the order of grp_a is
                                // kept.
                                Remove(grp_b);
                            }
                        }
                        else
                        {
                            grp_a.Add(room_b);
                        }
                    }
                    else
                    {
                        if (grp_b != null)
                        {
                            grp_b.Add(room_a);
                        }
                        else
                        {
                            grp_a = NewGroup(room_a);
                            grp_a.Add(room_b);
                        }
                    }
                }
                else
                {
                    // A false flag only makes sure each room has a group. It never splits rooms
                    // that are already grouped, so Add(1,2,false) after Add(1,2,true) leaves [1,2]
                    // intact.
                    if (grp_a == null)
                        NewGroup(room_a);

                    if (grp_b == null)
                        NewGroup(room_b);
                }
            }

            /// <summary>
            /// Copies each group into a new int array in the order the groups were created, so
            /// later calls to Add do not change an array already returned. If no rooms were added,
            /// the result is an empty array.
            /// </summary>
            public int[][] GetResult()
            {
                var arr = info.ToArray();
                var res = new int[arr.Length][];

                var i = 0;
                foreach (var e in arr)
                {
                    res[i] = e.ToArray();
                    i++;
                }

                return res;
            }

            private List<int> NewGroup(int room)
            {
                var grp = new List<int> { room };
                info.Add(grp);
                return grp;
            }

            /// <summary>
            /// Does a linear scan that returns the first group containing the room, or null when
            /// the room has not been seen yet.
            /// </summary>
            private List<int> FindGroup(int room)
            {
                return info.FirstOrDefault(mem => mem.Contains(room));
            }

            /// <summary>
            /// Skips values already in grp_a, so members shared by both groups are not duplicated.
            /// </summary>
            static private void Merge(List<int> grp_a, List<int> grp_b)
            {
                foreach (var v in grp_b)
                {
                    if (!grp_a.Contains(v))
                        grp_a.Add(v);
                }
            }

            private void Remove(List<int> grp)
            {
                info.Remove(grp);
            }
        }

        public class LogicIOInfo
        {
            public string FromPortLabel { get; set; }
            public AbstractNode FromParentNode { get; set; }
            public string ToPortLabel { get; set; }
            public AbstractNode ToParentNode { get; set; }
            public GraphLink Link { get; set; }
        }

        /// <summary>
        /// Links is not initialized here, so it is null until some code assigns a list to it.
        /// </summary>
        public class CrrIOInfo
        {
            public CrrPortType PortType { get; set; }
            public string LabelName { get; set; }
            public int TypeIndex { get; set; }
            public string SourceType { get; set; }
            public string Channel { get; set; }
            public int RoomNumber { get; set; }
            public List<GraphLink> Links { get; set; }
            public int Index { get; set; }
        }

        #region Enum
        /// <summary>
        /// The underlying values follow declaration order, from MuteSelection = 0 through
        /// RCChainPreAecOut = 25 and None = 26. Inserting a member renumbers every member after it.
        /// </summary>
        public enum CrrPortType
        {
            MuteSelection,
            Mic,
            MicsMix,
            FarEndIn,
            Program,
            RCAMMChain,
            RCAMMChainPreAec,
            RCMicsIn,
            RCPreMicsIn,
            RCNonMicsIn,
            RCChainIn,
            RCChainPreAecIn,
            Output,
            Spkr,
            FarEndOut,
            Aux,
            AECRef,
            AECRef_F,
            AECRef_Spkr,
            RCAMMSum,
            RCAMMSumPreAec,
            RCMicsOut,
            RCPreMicsOut,
            RCNonMicsOut,
            RCChainOut,
            RCChainPreAecOut,
            None
        }

        private enum wallResizingType
        {
            Expanded,
            Collapse
        }
        #endregion

        /// <summary>
        /// Unboxes the stored property value directly, so the value under that key must be a boxed
        /// bool. A null value throws NullReferenceException, and any other type throws
        /// InvalidCastException.
        /// </summary>
        private bool IsCrossPointActive(string crossPoint)
        {
            return (bool)GetPropertyValue(crossPoint);
        }
    }
}
