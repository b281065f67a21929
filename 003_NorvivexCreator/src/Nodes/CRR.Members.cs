using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.ViewModels.CRC;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Nodes.SPModules.Views.CRC;
using Norvivex.Creator.Nodes.SPModules.Views.CRR;
using Norvivex.Creator.PanelObjects.RCGroups;
using Norvivex.Creator.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// The property names, counts and window references of the CRR that its other pieces use.
    /// The property names are those of the CRR node definition; the RC group names are shared
    /// with the GPRC.
    /// </summary>
    public partial class CRR : VariableNode, IDisposable
    {
        #region Property names
        public const string PROP_MIC_INPUTS             = "micInputs";
        public const string PROP_TELECON_INPUTS         = "teleconInputs";
        public const string PROP_VOICE_LIFT             = "voiceLift";
        public const string PROP_AUX_COUNT              = "auxCount";
        public const string PROP_FRONT_ENABLE           = "frontEnable";
        public const string PROP_FRONT_SRC              = "frontSrc";
        public const string PROP_PRG_ENABLE             = "prgEnable";
        public const string PROP_PRG_SRC                = "prgSrc";
        public const string PROP_TEL_SRC_LIST           = "telSrcList";
        public const string PROP_TEL_SRC                = "telSrc";
        public const string PROP_AUX_SRC_LIST           = "auxSrcList";
        public const string PROP_AUX_SRC                = "auxSrc";
        public const string PROP_RM_NONMIC_SRC          = "rmNonMicSrc";
        public const string PROP_AECREF_SPEAKER_ZONE    = "aecRefSpkrZone";
        public const string PROP_ADVANCED_MODE          = "advancedMode";
        public const string PROP_ATTENUATION            = "attenuation";
        public const string PROP_MASTER_VOLUME          = "masterVolume";
        public const string PROP_MASTER_MUTE            = "masterMute";
        public const string PROP_MIC_MIX_LEVEL          = "micMixLevel";
        public const string PROP_MIC_MIX_MUTE           = "micMixMute";
        public const string PROP_PROGRAM_MIX_LEVEL      = "programMixLevel";
        public const string PROP_PROGRAM_MIX_MUTE       = "programMixMute";
        public const string PROP_PREAEC_MICS_LEVEL      = "preAecMicsLevel";
        public const string PROP_PREAEC_MICS_MUTE       = "preAecMicsMute";
        public const string PROP_PROGRAM_LEVEL          = "programLevel";
        public const string PROP_PROGRAM_MUTE           = "programMute";
        public const string PROP_TELECON_LEVEL          = "teleconLevel";
        public const string PROP_TELECON_MUTE           = "teleconMute";
        public const string PROP_CRR_MATRIX_CROSS_POINT = "crrMatrixCrossPoint";
        public const string PROP_CRR_MATRIX_LEVEL       = "crrMatrixLevel";
        public const string PROP_CRR_MATRIX_EDITED      = "crrMatrixEdited";
        public const string PROP_CRR_MATRIX_DEFAULTS    = "crrMatrixDefaults";
        public const string PROP_DEFAULT_LABEL          = "defaultLabel";
        public const string PROP_CONNECTED_NODE_ID      = "connectedNodeId";

        public const string PROP_RC_GROUP_NUMBER        = "rcGroupNumber";
        public const string PROP_ROOM_NUMBER            = "roomNumber";
        public const string PROP_ROOM_NAME              = "roomName";
        public const string PROP_ROOM_COUNT             = "roomCount";
        public const string PROP_MAX_ROOM_COUNT         = "maxRoomCount";
        public const string PROP_ROOM_LAYOUT_STATE      = "roomLayoutState";
        public const string PROP_ROOM_PATH              = "roomPath";
        public const string PROP_ROOM_NUMBER_CTRL       = "roomNumberControl";
        public const string PROP_ROOM_COMBINE           = "roomCombine";
        public const string PROP_LEFT_LABEL_LIST        = "leftLabelList";
        public const string PROP_RIGHT_LABEL_LIST       = "rightLabelList";
        public const string PROP_LEFT_PORT_LABEL        = "leftPortLabel";
        public const string PROP_RIGHT_PORT_LABEL       = "rightPortLabel";

        // Speaker (voice lift) matrix cells are "crossPoint{in}_{out}" and "level{in}_{out}",
        // as in the matrix mixer; the CRR matrix cells use the crrMatrix names.
        public const string PropCrossPointActive = "crossPoint";
        public const string PropCrossPointLevel  = "level";
        public const string CrrCrossPointActive  = PROP_CRR_MATRIX_CROSS_POINT;
        public const string PropInLabel          = "inName";
        public const string PropOutLabel         = "outName";
        #endregion

        #region Labels and menu texts
        public const string LBL_PRG     = "Program";
        public const string LBL_FAR_END = "Far End";
        public const string NORMAL      = "Normal";
        public const string ADVANCED    = "Advanced";
        #endregion

        /// <summary>
        /// Bank info lists of the CRR matrix. The second half of the node's bank lists holds the
        /// CRR matrix banks: Mics Mix in, mic in, Mics Mix out, mic out (see
        /// UpdateCrrMatrixPropertiesForAdded); with eight banks the mic ones are 5 and 7.
        /// </summary>
        public enum BankType
        {
            MicsIn = 5,
        }

        public enum ExtendedBankType
        {
            MicsOut = 7,
        }

        #region Counts
        public int CountOfMic { get; set; }
        public int CountOfTelecon { get; set; }
        public int CountOfRooms { get; set; }
        public int CountOfVoicelift { get; set; }
        public int CountOfAux { get; set; }
        public int CountOfMatrixInput { get; set; }
        public int CountOfMatrixOutput { get; set; }
        public int CountOfCrrMatrixInput { get; set; }
        public int CountOfCrrMatrixOutput { get; set; }

        /// <summary>
        /// The mics that take part in the matrices: mic rows are used only when the room has
        /// voice lift (overhead) speakers, so without them there are none.
        /// </summary>
        public int ActualCountOfMic
        {
            get { return (0 < CountOfVoicelift) ? CountOfMic : 0; }
        }
        #endregion

        #region Windows and state
        public VoiceLiftMatrixForm MatrixForm { get; set; }
        public CrrMatrixViewForm CrrMatrixForm { get; set; }
        public RCLayoutControlPanel RCLayoutWindow { get; set; }
        public RCControlPanel RCWindow { get; set; }
        public CrrConfigWiz Wizard { get; set; }

        public bool IsWizardShowing = false;
        public bool IsCombineValueChenge { get; set; }
        public bool IsAttenuationValueChenge { get; set; }
        private bool IsCrrMatrixBackup = false;

        // Speaker matrix cells kept by BackupSpeakerMatrix, by the identity key of their input and output.
        private Dictionary<string, bool> spkrMtrxCrossPointMap = new Dictionary<string, bool>();
        private Dictionary<string, double> spkrMtrxLevelMap = new Dictionary<string, double>();

        /// <summary>The CRRs of the project by "{rc group},{room number}".</summary>
        public Dictionary<string, CRR> RCGroupRemoteObjectDic
        {
            get { return rcGroupRemoteObjectDic; }
            set { rcGroupRemoteObjectDic = value; }
        }

        /// <summary>The title of the matrix window: the speaker matrix, or the CRR matrix in advanced mode.</summary>
        public string MatrixTitleString
        {
            get
            {
                bool advanced = (bool)GetProperty(PROP_ADVANCED_MODE).GetValue();
                return $"{LabelString} - {(advanced ? "CRR Matrix" : "Speaker Matrix")}";
            }
        }
        #endregion

        #region Room windows
        /// <summary>
        /// Builds (or refreshes) the group's two room windows: the layout editor, laid out from
        /// the saved layout state, and the combine window, which works on the canvas the layout
        /// editor hands over.
        /// </summary>
        public void InitializeRCWindows()
        {
            var layoutWindow = RCLayoutWindow;
            if (layoutWindow == null)
            {
                var layoutViewModel = new RCLayoutControlPanelViewModel(this);
                RCLayoutWindow = layoutWindow = new RCLayoutControlPanel(layoutViewModel);
                var interop = new System.Windows.Interop.WindowInteropHelper(layoutWindow);
                interop.Owner = IDEForm.Instance.Handle;
                System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(layoutWindow);

                string stateProp = GetProperty(PROP_ROOM_LAYOUT_STATE).GetValue().ToString();
                if (!stateProp.Equals(string.Empty))
                {
                    layoutWindow.MainCanvas = DeserializeRoomState(stateProp) as System.Windows.Controls.Canvas;
                }

                layoutWindow.SetOnMouseDownEvent(layoutWindow.MainCanvas);
                layoutWindow.baseCanvas.Children.Clear();
                layoutWindow.baseCanvas.Children.Add(layoutWindow.MainCanvas);
            }

            layoutWindow.RoomNumberPropertyToDictionary();
            layoutWindow.CheckExistenceOfRoom();
            layoutWindow.SendCanvas.Children.Clear();
            layoutWindow.CreateCanvasForNextWindow();
            layoutWindow.SetLayoutProperty();

            if (GetPropertyValue(PROP_ROOM_COMBINE).Equals(string.Empty))
                layoutWindow.CreateCombinePropValue();

            var combineWindow = RCWindow;
            if (combineWindow == null)
            {
                var viewModel = new RCControlPanelViewModel(this);
                viewModel.CombineCanvas = layoutWindow.SendCanvas;
                RCWindow = combineWindow = new RCControlPanel(viewModel);
                var interop = new System.Windows.Interop.WindowInteropHelper(combineWindow);
                interop.Owner = IDEForm.Instance.Handle;
                System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(combineWindow);
            }
            else
            {
                combineWindow.Refresh(layoutWindow.SendCanvas);
            }
        }

        /// <summary>Opens every wall of the group: the room combine value of each of its CRRs is emptied.</summary>
        public void ClearRCPropOfBelongingToSameGrp()
        {
            foreach (CRR crr in GetCrrsInSameRcGroup(this, true))
            {
                var prop = crr.GetProperty(PROP_ROOM_COMBINE);
                if (prop != null)
                    prop.SetValue(string.Empty);
            }
        }
        #endregion

        #region RC group lookups
        public static List<CRR> GetCrrsInSameRcGroup(CRR target, bool includingMyself = false)
        {
            int rcGroupNumber = (int)target.GetProperty(PROP_RC_GROUP_NUMBER).GetValue();
            if (rcGroupNumber == 0)
                return new List<CRR>();

            var crrList = new List<CRR>();
            foreach (CRR crr in IDEForm.Instance.GetAbstractNodes<CRR>())
            {
                if (((int)crr.GetProperty(PROP_RC_GROUP_NUMBER).GetValue() == rcGroupNumber) && ((target != crr) || includingMyself))
                    crrList.Add(crr);
            }

            return crrList;
        }

        /// <summary>
        /// The CRR of the group that holds the room windows (or the control panel), so every
        /// member of a group opens the same pair of windows.
        /// </summary>
        public static CRR GetOwnerOfRcLayoutPanel(CRR crrInGroup)
        {
            if (crrInGroup.RCLayoutWindow != null || crrInGroup.RCWindow != null)
                return crrInGroup;

            var crrList = GetCrrsInSameRcGroup(crrInGroup, false);
            if (0 < crrList.Count)
            {
                return crrList.FirstOrDefault(crr => crr.RCLayoutWindow != null || crr.RCWindow != null || crr.NodeGui != null);
            }

            return null;
        }

        public void RefreshRCGroupRemoteObjectDictionary()
        {
            RCGroupRemoteObjectDic.Clear();

            foreach (var crr in IDEForm.Instance.GetAbstractNodes<CRR>())
            {
                if (IDEForm.Instance.IsNodeInRCGroup(crr))
                {
                    var rcGroupNumber = (int)crr.GetProperty(PROP_RC_GROUP_NUMBER).GetValue();
                    var roomNumber = (int)crr.GetProperty(PROP_ROOM_NUMBER).GetValue();
                    RCGroupRemoteObjectDic[rcGroupNumber + "," + roomNumber] = crr;
                }
            }
        }
        #endregion

        #region Links kept while the ports are rebuilt
        /// <summary>
        /// Keeps copies of the audio links of every left and right port whose kind is known, by
        /// port index, so RestoreLinks can put them back on the rebuilt ports; with clearLinks
        /// the links are taken off the ports.
        /// </summary>
        public void BackupCurrentLinks(bool clearLinks = false)
        {
            LeftPortInfo.Clear();
            RightPortInfo.Clear();

            foreach (NodePort port in LeftPorts)
            {
                List<GraphLink> links = new List<GraphLink>();
                foreach (var link in port.Links)
                {
                    if (link.ToPort != null)
                    {
                        GraphLink oldLink = (GraphLink)link;
                        GraphLink newLink = oldLink.CreateShallowCopy();
                        newLink.FromNodePort = oldLink.FromNodePort;
                        links.Add(newLink);
                    }
                }

                CrrIOInfo info = GetLeftPortInfo(port.Index);
                if ((info != null) && !LeftPortInfo.ContainsKey(port.Index) && (0 < links.Count))
                {
                    info.Links = links;
                    LeftPortInfo.Add(port.Index, info);
                    if (clearLinks)
                        port.ClearLinks();
                }
            }

            foreach (NodePort port in RightPorts)
            {
                List<GraphLink> links = new List<GraphLink>();
                foreach (var link in port.Links)
                {
                    if (link.FromPort != null)
                    {
                        GraphLink oldLink = (GraphLink)link;
                        GraphLink newLink = oldLink.CreateShallowCopy();
                        newLink.ToNodePort = oldLink.ToNodePort;
                        links.Add(newLink);
                    }
                }

                CrrIOInfo info = GetRightPortInfo(port.Index);
                if ((info != null) && !RightPortInfo.ContainsKey(port.Index) && (0 < links.Count))
                {
                    info.Links = links;
                    RightPortInfo.Add(port.Index, info);
                    if (clearLinks)
                        port.ClearLinks();
                }
            }
        }

        /// <summary>
        /// Puts the links kept by BackupCurrentLinks back on the ports of the same kind, type
        /// index, room and channel (rooms renumbered through renumberPeers, old to new). While
        /// the wizard runs, a room's RC ports after the pre-AEC AMM ports are left to the RC group.
        /// Links to nodes no longer in the project are dropped.
        /// </summary>
        public void RestoreLinks(bool isWizardShowing, Dictionary<int, int> renumberPeers = null)
        {
            bool limitToRoomPorts = isWizardShowing && (0 < (int)GetProperty(PROP_ROOM_NUMBER).GetValue());

            int portLimit = limitToRoomPorts ? FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChainPreAec) : LeftPorts.Count - 1;
            for (int index = 0; index <= portLimit && index < LeftPorts.Count; index++)
            {
                NodePort port = LeftPorts[index];
                CrrIOInfo savedInfo = FindSavedPortInfo(LeftPortInfo, GetLeftPortInfo(port.Index), renumberPeers);
                if (savedInfo == null)
                    continue;

                foreach (GraphLink link in savedInfo.Links)
                {
                    if (IDEForm.Instance.FindNodeFromID(link.FromAbstractNode.NodeID) != null)
                    {
                        link.ToNodePort = port;
                        link.ToAbstractNode.View.GraphDoc.LinksLayer.Add(link);
                    }
                }
            }

            portLimit = limitToRoomPorts ? FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSumPreAec) : RightPorts.Count - 1;
            for (int index = 0; index <= portLimit && index < RightPorts.Count; index++)
            {
                NodePort port = RightPorts[index];
                CrrIOInfo savedInfo = FindSavedPortInfo(RightPortInfo, GetRightPortInfo(port.Index), renumberPeers);
                if (savedInfo == null)
                    continue;

                foreach (GraphLink link in savedInfo.Links)
                {
                    if (IDEForm.Instance.FindNodeFromID(link.ToAbstractNode.NodeID) != null)
                    {
                        link.FromNodePort = port;
                        link.FromAbstractNode.View.GraphDoc.LinksLayer.Add(link);
                    }
                }
            }

            LeftPortInfo.Clear();
            RightPortInfo.Clear();
        }

        private static CrrIOInfo FindSavedPortInfo(Dictionary<int, CrrIOInfo> saved, CrrIOInfo newInfo, Dictionary<int, int> renumberPeers)
        {
            if (newInfo == null)
                return null;

            foreach (CrrIOInfo info in saved.Values)
            {
                int roomNumber = info.RoomNumber;
                if (renumberPeers != null && renumberPeers.TryGetValue(roomNumber, out int renumbered))
                    roomNumber = renumbered;

                if (info.PortType == newInfo.PortType && info.TypeIndex == newInfo.TypeIndex &&
                    roomNumber == newInfo.RoomNumber && info.Channel == newInfo.Channel)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps the logic links of the top and bottom ports by port label (see
        /// RestoreLogicLinks) and takes them off the node.
        /// </summary>
        public void BackupLogicLinks()
        {
            TopPortInfo.Clear();
            BottomPortInfo.Clear();
            BackupLogicLinks(TopPorts, TopPortInfo);
            BackupLogicLinks(BottomPorts, BottomPortInfo);
        }

        private static void BackupLogicLinks(NodePortCollection ports, Dictionary<string, List<LogicIOInfo>> portInfo)
        {
            foreach (NodePort port in ports)
            {
                List<LogicIOInfo> infoList = new List<LogicIOInfo>();
                foreach (IGoLink item in port.Links.Cast<IGoLink>().ToList())
                {
                    if (item.ToPort == null)
                        continue;

                    var link = (GraphLink)item;
                    infoList.Add(new LogicIOInfo
                    {
                        FromPortLabel = link.FromNodePort.Label != null ? link.FromNodePort.Label.Text : "",
                        FromParentNode = link.FromNodePort.ParentNode,
                        ToPortLabel = link.ToNodePort.Label != null ? link.ToNodePort.Label.Text : "",
                        ToParentNode = link.ToNodePort.ParentNode,
                        Link = link.CreateShallowCopy()
                    });

                    // The link is unhooked from both ports before it is removed.
                    link.FromNodePort = null;
                    link.ToNodePort = null;
                    link.Remove();
                }

                if (port.Label != null && !portInfo.ContainsKey(port.Label.Text) && 0 < infoList.Count)
                {
                    portInfo[port.Label.Text] = infoList;
                }
            }
        }
        #endregion

        #region Port spacing kept while the ports are rebuilt
        /// <summary>Gives a CRR a spacing array for every port of the side, keeping the spacing it has.</summary>
        private static void CreatePortSpacingArrayAndSet(CRR crr, PortAlign align)
        {
            int count = crr.GetPorts(align).Count;
            int[] spacing = crr.GetPortSpacingArray(align);
            int[] newSpacing = new int[count];
            if (spacing != null)
            {
                Array.Copy(spacing, newSpacing, Math.Min(spacing.Length, count));
            }
            crr.SetPortSpacingArray(align, newSpacing);
        }

        /// <summary>The kinds of a CRR's ports of one side, in port order (null where unknown).</summary>
        private static List<CrrIOInfo> CreatePortInfo(CRR crr, PortAlign align)
        {
            var infos = new List<CrrIOInfo>();
            foreach (NodePort port in crr.GetPorts(align))
            {
                infos.Add(align == PortAlign.LEFT ? crr.GetLeftPortInfo(port.Index) : crr.GetRightPortInfo(port.Index));
            }
            return infos;
        }

        private static void BackupPortSpacing(CRR crr, ref List<Dictionary<PortAlign, int[]>> portSpacingMaps)
        {
            var map = new Dictionary<PortAlign, int[]>();
            foreach (PortAlign align in new[] { PortAlign.LEFT, PortAlign.RIGHT })
            {
                int[] spacing = crr.GetPortSpacingArray(align);
                map[align] = spacing == null ? new int[0] : (int[])spacing.Clone();
            }
            portSpacingMaps.Add(map);
        }

        /// <summary>
        /// Gives each rebuilt port the spacing its port of the same kind had before; new kinds of
        /// port get none.
        /// </summary>
        private static void RestorePortSpacing(CRR crr, List<CrrIOInfo> oldLeftPortInfos, List<CrrIOInfo> oldRightPortInfos, Dictionary<PortAlign, int[]> oldPortSpacingMap)
        {
            RestorePortSpacing(crr, PortAlign.LEFT, oldLeftPortInfos, oldPortSpacingMap[PortAlign.LEFT]);
            RestorePortSpacing(crr, PortAlign.RIGHT, oldRightPortInfos, oldPortSpacingMap[PortAlign.RIGHT]);
            crr.UpdatePortObjectsBounds();
        }

        private static void RestorePortSpacing(CRR crr, PortAlign align, List<CrrIOInfo> oldInfos, int[] oldSpacing)
        {
            NodePortCollection ports = crr.GetPorts(align);
            int[] spacing = new int[ports.Count];
            for (int index = 0; index < ports.Count; index++)
            {
                NodePort port = ports[index];
                CrrIOInfo info = align == PortAlign.LEFT ? crr.GetLeftPortInfo(port.Index) : crr.GetRightPortInfo(port.Index);
                if (info == null)
                    continue;

                int oldIndex = oldInfos.FindIndex(old => old != null && old.PortType == info.PortType && old.TypeIndex == info.TypeIndex &&
                                                         old.RoomNumber == info.RoomNumber && old.Channel == info.Channel);
                if (0 <= oldIndex && oldIndex < oldSpacing.Length)
                {
                    spacing[index] = oldSpacing[oldIndex];
                }
            }
            crr.SetPortSpacingArray(align, spacing);
        }
        #endregion

        /// <summary>Whether this CRR may join the RC group: offline, of a kind the group takes, and not in it yet.</summary>
        public bool CanAddToRCGroup(RCGroup rcGroup)
        {
            return rcGroup != null && !IDEForm.Instance.IsOnline &&
                   rcGroup.CanLink(this) && !rcGroup.GetRemoteOwners().Contains(this);
        }

        /// <summary>Puts this CRR alone into the RC group, when it may join it (see CanAddToRCGroup).</summary>
        public void AddToRCGroup(RCGroup rcGroup)
        {
            if (CanAddToRCGroup(rcGroup))
                rcGroup.AddRemoteObject(this);
        }

        /// <summary>
        /// Whether a saved room layout can be rebuilt from its rooms, given as the rectangles of
        /// its room path: every room is a rectangle of its own, so no two of them overlap (rooms
        /// may share an edge). Overlapping rectangles make a room of another shape.
        /// </summary>
        public bool CanRestoreLayout(List<System.Windows.Shapes.Path> rooms)
        {
            for (int i = 0; i < rooms.Count; i++)
            {
                for (int j = i + 1; j < rooms.Count; j++)
                {
                    System.Windows.Rect overlap = rooms[i].Data.Bounds;
                    overlap.Intersect(rooms[j].Data.Bounds);
                    if (!overlap.IsEmpty && overlap.Width > 0 && overlap.Height > 0)
                        return false;
                }
            }
            return true;
        }

        /// <summary>Puts a kept link (its ends already set) back into the document.</summary>
        private void AddLink(GraphLink link)
        {
            View.GraphDoc.LinksLayer.Add(link);
        }

        /// <summary>
        /// Draws an open padlock at the top left of the body: the CRR matrix has been edited by
        /// hand in advanced mode and no longer follows the room combining.
        /// </summary>
        private void DrawUnLock(System.Drawing.Graphics g)
        {
            float left = Body.Left + 4;
            float top = Body.Top + 3;
            using (var pen = new System.Drawing.Pen(System.Drawing.Color.DimGray, 1.5f))
            using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.Goldenrod))
            {
                // Shackle, swung open to the left of the case.
                g.DrawArc(pen, left - 3, top, 7, 8, 180, 180);
                g.DrawLine(pen, left - 3, top + 4, left - 3, top + 7);
                // Case.
                g.FillRectangle(brush, left, top + 6, 9, 7);
                g.DrawRectangle(pen, left, top + 6, 9, 7);
            }
        }

        #region Room combine lists
        /// <summary>
        /// The groups of rooms joined by open walls; the older "[n-1,n]" format is read when the
        /// current one does not parse.
        /// </summary>
        public static int[][] GetListOfCombinedRoomsInRoomNumber(string roomCombineProp)
        {
            int[][] rooms = GetListOfCombineRoomsInRoomNumber_Current(roomCombineProp);
            if (rooms == null)
            {
                rooms = GetListOfCombineRoomsInRoomNumber_Obsolete(roomCombineProp);
            }
            return rooms ?? new int[0][];
        }

        /// <summary>The open walls (pairs of rooms that are combined) of a room combine value.</summary>
        public static Tuple<int, int>[] GetListOfCombinedWalls(string roomCombineProp)
        {
            var walls = new List<Tuple<int, int>>();
            foreach (string item in roomCombineProp.ShapeAllPartitioned().GetStringEnclosedInBrackets("[", "]"))
            {
                Tuple<int, int, bool> info = ParseCombineInfo(item);
                if (info == null)
                {
                    return new Tuple<int, int>[0];
                }
                if (info.Item3)
                {
                    walls.Add(new Tuple<int, int>(info.Item1, info.Item2));
                }
            }
            return walls.ToArray();
        }

        private static void Swap<T>(ref T lhs, ref T rhs)
        {
            T temp = lhs;
            lhs = rhs;
            rhs = temp;
        }
        #endregion
    }
}
