using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Nodes.SPModules.Views.CRC;
using Norvivex.Creator.Nodes.SPModules.Views.CRR;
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
