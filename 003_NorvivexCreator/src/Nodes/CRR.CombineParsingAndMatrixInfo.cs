/*
 * Holds the room-combining and matrix-port logic of the CRR node. The combine property is a run of
 * bracketed pairs such as "[1+2][2|3]", where "+" marks a joined wall and "|" a split one.
 * ParseCombineProp turns that text into tuples, ParseCombinePropToString writes one tuple back,
 * and UpdateCombineProperties joins both to set one pair on every CRR of the same RC group. The
 * two matrix-info methods map a flat port index to a port description by walking a fixed port
 * order. SetDefaultValueForCrrMatrixLevel uses both of them to seed level properties.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Messages;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable
    {
        /// <summary>
        /// Parse combine room info to a list of string array.
        /// </summary>
        /// <param name="prop">[1+2][2|3][4+1]</param>
        /// <returns>[[1,2,true],[2,3,false],[4,1,true]]</returns>
        public static Tuple<int, int, bool>[] ParseCombineProp(string prop)
        {
            // shape all characters as partitioned string.
            string shapedString = General.Utility.ShapeAllPartitioned(prop);
            // Each piece taken from between "[" and "]" is one pair such as "1+2", kept in input
            // order.
            string[] strings = General.Utility.GetStringEnclosedInBrackets(shapedString, new string[] { "[", "]" });
            // The array is sized to the piece count, and a slot stays null when ParseCombineInfo
            // finds no pair in its piece.
            Tuple<int, int, bool>[] retValue = new Tuple<int, int, bool>[strings.Length];
            int i = 0;
            foreach (string str in strings)
            {
                // ParseCombineInfo turns one piece into (first room, second room, joined), for
                // example "2|3" into (2,3,false).
                retValue[i] = ParseCombineInfo(str);
                i++;
            }
            // A part of one room only (the all-split value "[1][2]") names no wall.
            return retValue.Where(t => t != null).ToArray();
        }

        /// <summary>
        /// Inverse of one parsed piece: (1,2,true) gives "[1+2]" and (2,3,false) gives "[2|3]", so
        /// these strings concatenated rebuild a full combine value.
        /// </summary>
        public static string ParseCombinePropToString(Tuple<int, int, bool> t)
        {
            return string.Empty
                + "["
                + t.Item1
                + (t.Item3 ? "+" : "|")
                + t.Item2
                + "]";
        }

        /// <summary>
        /// Replace with new combination status when setting on Combine Room widget
        /// </summary>
        /// <param name="newValue">combination status of a room pair</param>
        public void UpdateCombineProperties(Tuple<int, int, bool> newValue)
        {
            // Reads this node's current combine value, which is the same string the loop below
            // writes to every CRR in the group.
            string prop = GetProperty(PROP_ROOM_COMBINE).GetValue().ToString();
            Tuple<int, int, bool>[] tList = ParseCombineProp(prop);
            string roomCombineValue = string.Empty;
            // Rebuilds the whole value pair by pair, so pairs that don't match keep their state
            // and order. Single-room parts are already filtered out by ParseCombineProp, so they
            // are dropped from the result.
            for (int i = 0; i < tList.Length; i++)
            {
                // Matches the pair in either order, so newValue (3,2,true) updates a stored
                // "[2|3]". The stored room order is kept, and the result is "[2+3]". If nothing
                // matches, the value is only rebuilt.
                if ((tList[i].Item1 == newValue.Item1 && tList[i].Item2 == newValue.Item2)
                    || (tList[i].Item1 == newValue.Item2 && tList[i].Item2 == newValue.Item1))
                {
                    tList[i] = new Tuple<int, int, bool>(tList[i].Item1, tList[i].Item2, newValue.Item3);
                }
                // Example: "[1+2][2|3]" with newValue (2,3,true) gives "[1+2][2+3]".
                roomCombineValue += ParseCombinePropToString(tList[i]);
            }

            // The rebuilt string is written to each CRR this returns, so all members of the RC
            // group end up holding an identical combine value.
            List<CRR> crrList = GetCrrsInSameRcGroup(this, true);
            // All panels are locked before any value is set, so no SetValue below runs on an
            // unlocked member while another member is being changed.
            foreach (CRR crr in crrList)
            {
                // lock to avoid asking whether to change "crr.Name"
                IDEForm.Instance.PropertyPanel.SetPanelLock(crr, true);
            }
            // Every CRR receives the same string instance.
            foreach (CRR crr in crrList)
            {
                crr.GetProperty(PROP_ROOM_COMBINE).SetValue(roomCombineValue);
            }
            // Unlocking happens only after every member has been written.
            foreach (CRR crr in crrList)
            {
                IDEForm.Instance.PropertyPanel.SetPanelLock(crr, false);
            }
        }

        /// <summary>
        /// Runs when this node's room number changes from args.OldValue to args.NewValue. The CRR
        /// that already holds the new number receives the old one, and name, path and
        /// number-control values are exchanged between the two.
        /// </summary>
        private void SwapRoomNumbers(CreatorPropertyEventArgs args)
        {
            // fetch
            CreatorProperty propRoomName = GetProperty(PROP_ROOM_NAME);
            // All four properties are fetched from this node; the matching ones on the other CRR
            // are fetched further down.
            CreatorProperty propRcGrpNumber = GetProperty(PROP_RC_GROUP_NUMBER);
            CreatorProperty propRoomPath = GetProperty(PROP_ROOM_PATH);
            CreatorProperty propRcNumberCtrl = GetProperty(PROP_ROOM_NUMBER_CTRL);

            // Combined with the new room number, this gives the lookup key, so group 2 and room 3
            // give "2,3".
            int thisRcGroupNumber = (int)propRcGrpNumber.GetValue();
            // backup
            string roomName = propRoomName.GetValue().ToString();
            string roomPath = propRoomPath.GetValue().ToString();
            string roomNumberCtrl = propRcNumberCtrl.GetValue().ToString();

            int oldRoomString = (int)args.OldValue;
            int newRoomString = (int)args.NewValue;
            // The indexer lookup expects an entry for the new room number in this group to exist.
            CRR tmpObject = this.RCGroupRemoteObjectDic[thisRcGroupNumber + "," + newRoomString];
            // The other CRR takes this node's old number, so the two numbers are exchanged.
            tmpObject.GetProperty(PROP_ROOM_NUMBER).SetValue(oldRoomString);

            // store each of property array as a variable for swapping them without property syncronization
            CreatorProperty propTmpRoomName = tmpObject.GetProperty(PROP_ROOM_NAME);
            // The other CRR's value is read before it is overwritten, because this node needs it
            // in the block at the end.
            string tmpRoomName = propTmpRoomName.GetValue().ToString();
            propTmpRoomName.SetValue(roomName);

            CreatorProperty propTmpRoomPath = tmpObject.GetProperty(PROP_ROOM_PATH);
            string tmpRoomPath = propTmpRoomPath.GetValue().ToString();
            propTmpRoomPath.SetValue(roomPath);

            CreatorProperty propTmpRcNumberCtrl = tmpObject.GetProperty(PROP_ROOM_NUMBER_CTRL);
            string tmpRoomNumberCtrl = propTmpRcNumberCtrl.GetValue().ToString();
            propTmpRcNumberCtrl.SetValue(roomNumberCtrl);

            // if room names are diffent, make them same; otherwise, they're swapped for real
            if (!roomName.Equals(tmpRoomName))
            {
                // This node takes the other CRR's name, path and number control only when the two
                // names differed. With equal names, only the other CRR was written.
                propRoomName.SetValue(tmpRoomName);
                propRoomPath.SetValue(tmpRoomPath);
                propRcNumberCtrl.SetValue(tmpRoomNumberCtrl);
            }
        }

        /// <summary>
        /// Converts a combine value written with braces into the bracket form. It then appends
        /// "[n]" for each room of the RC group that belongs to no combined list.
        /// </summary>
        public string ParseNewFormat(string oldRoomCombine)
        {
            string retValue = string.Empty;

            // Braces become brackets first, so both helpers below see one bracket syntax.
            oldRoomCombine = oldRoomCombine.Replace("{", "[");
            oldRoomCombine = oldRoomCombine.Replace("}", "]");

            List<List<int>> combineRoomLists = GetCombineRoomLists(oldRoomCombine);
            // Takes the bracket groups for the combined rooms from the old string. The loop then
            // adds the rooms that are left over.
            retValue = GetCombineRoomBrackets(oldRoomCombine);
            List<CRR> crrList = GetCrrsInSameRcGroup(this, true);
            // Sorting by room number makes the appended singles ascending. For example, with rooms
            // 1 to 4 and only 1 and 2 combined, the result ends with "[3][4]".
            crrList.Sort((a, b) => (((int)a.GetProperty(PROP_ROOM_NUMBER).GetValue()) - ((int)b.GetProperty(PROP_ROOM_NUMBER).GetValue())));
            foreach (CRR crr in crrList)
            {
                int roomNumber = (int)crr.GetPropertyValue(PROP_ROOM_NUMBER);
                // A room is appended only if no combined list contains it, so no room is written
                // twice.
                if (!combineRoomLists.Any(x => x.Contains(roomNumber)))
                {
                    retValue += @"[" + roomNumber + @"]";
                }
            }
            return retValue;
        }

        /// <summary>
        /// Like ParseNewFormat, except that the single rooms come from the split ("|") pairs of the
        /// given value itself and not from the other CRRs of the group.
        /// </summary>
        public string ParseParameterSetFormat(string propRoomCombine)
        {
            string retValue = string.Empty;

            // Braces become brackets first, so the combined-room lists and the parsed pairs both
            // see one bracket syntax.
            string oldRoomCombine = propRoomCombine.Replace("{", "[").Replace("}", "]");

            List<List<int>> combineRoomLists = GetCombineRoomLists(oldRoomCombine);
            // This call passes the combined-room lists, whereas ParseNewFormat passes the raw
            // string.
            retValue = GetCombineRoomBrackets(combineRoomLists);

            // The same bracket text is parsed into pairs, which lets the loop see which walls are
            // split.
            Tuple<int, int, bool>[] oldCombinePropInfo = CRR.ParseCombineProp(oldRoomCombine);

            List<int> separateRoomLists = new List<int>();
            // Only split pairs add rooms. A room is skipped when it is already in a combined list
            // or already collected. For example, "[1+2][2|3][3|4]" whose combined lists hold 1 and
            // 2 collects 3 and then 4.
            foreach (Tuple<int, int, bool> t in oldCombinePropInfo)
            {
                if (!t.Item3)
                {
                    if (!combineRoomLists.Any(x => x.Contains(t.Item1)) && !separateRoomLists.Contains(t.Item1))
                    {
                        separateRoomLists.Add(t.Item1);
                    }
                    if (!combineRoomLists.Any(x => x.Contains(t.Item2)) && !separateRoomLists.Contains(t.Item2))
                    {
                        separateRoomLists.Add(t.Item2);
                    }
                }
            }

            // Sorted, so the singles come out ascending whatever order the pairs came in.
            separateRoomLists.Sort();

            foreach (int room in separateRoomLists)
            {
                retValue += @"[" + room + @"]";
            }

            return retValue;
        }

        /// <summary>
        /// Returns true when the value contains no "+" and no "|". This holds for a bracket-only
        /// form such as "[1][2]", while "[1+2]" returns false.
        /// </summary>
        public bool IsValueOfCombineLatest(string roomCombineProp)
        {
            if (roomCombineProp.Contains("+") || roomCombineProp.Contains("|"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns every room of the RC group as its own bracket in ascending order, so rooms 3, 1
        /// and 2 give "[1][2][3]".
        /// </summary>
        public string GetAllSplitValue()
        {
            string retValue = string.Empty;

            List<CRR> crrList = GetCrrsInSameRcGroup(this, true);
            // Subtracting the two room numbers gives the comparer a negative, zero or positive
            // result, which puts lower numbers first.
            crrList.Sort((a, b) => (((int)a.GetProperty(PROP_ROOM_NUMBER).GetValue()) - ((int)b.GetProperty(PROP_ROOM_NUMBER).GetValue())));

            foreach (CRR crr in crrList)
            {
                int roomNumber = (int)crr.GetPropertyValue(PROP_ROOM_NUMBER);
                retValue += @"[" + roomNumber + @"]";
            }

            return retValue;
        }

        /// <summary>
        /// Walks a tree of CombinedGeometry nodes and stores each leaf in originalRectangleDic.
        /// Each leaf is cast to RectangleGeometry, so any other leaf type throws
        /// InvalidCastException.
        /// </summary>
        public void SetOriginalRectangleDictionary(CombinedGeometry combineRoomGeo)
        {
            if (combineRoomGeo.Geometry1 is CombinedGeometry)
            {
                // The loop body runs at most once because of the break, so it acts as a single
                // recursive call into the nested combination.
                while (combineRoomGeo.Geometry1 is CombinedGeometry)
                {
                    CombinedGeometry tempCombGeo = (CombinedGeometry)combineRoomGeo.Geometry1;
                    SetOriginalRectangleDictionary(tempCombGeo);
                    break;
                }
            }
            else
            {
                // The key is the leaf's bounds as "X,Y,Width,Height", so a 100 by 50 rectangle at
                // the origin gives "0,0,100,50". A leaf with the same bounds replaces the earlier
                // entry.
                originalRectangleDic[combineRoomGeo.Geometry1.Bounds.X + "," + combineRoomGeo.Geometry1.Bounds.Y + "," + combineRoomGeo.Geometry1.Bounds.Width + "," + combineRoomGeo.Geometry1.Bounds.Height] = (RectangleGeometry)combineRoomGeo.Geometry1;
            }

            // When both children are the same object, the second one is skipped because the first
            // branch has already covered it.
            if (combineRoomGeo.Geometry1 != combineRoomGeo.Geometry2)
            {
                if (combineRoomGeo.Geometry2 is CombinedGeometry)
                {
                    while (combineRoomGeo.Geometry2 is CombinedGeometry)
                    {
                        CombinedGeometry tempCombGeo = (CombinedGeometry)combineRoomGeo.Geometry2;
                        SetOriginalRectangleDictionary(tempCombGeo);
                        break;
                    }
                }
                else
                {
                    // Same keying as for Geometry1.
                    originalRectangleDic[combineRoomGeo.Geometry2.Bounds.X + "," + combineRoomGeo.Geometry2.Bounds.Y + "," + combineRoomGeo.Geometry2.Bounds.Width + "," + combineRoomGeo.Geometry2.Bounds.Height] = (RectangleGeometry)combineRoomGeo.Geometry2;
                }
            }
        }


        /// <summary>
        /// Get CRR Matrix Input Info Of Dynamic Rc Remote
        /// </summary>
        /// <param name="inIndex"> </param>
        /// <returns></returns>
        public CrrIOInfo GetCrrMatrixInputInfo(int inIndex)
        {
            // Counts the input ports in a fixed order until the count equals inIndex. The order is
            // Mics Mix, each mic, program, each far end, and then each other room's RC ports. It
            // returns null when inIndex lies past the last port.
            int entries = 0;
            // Index 0 is always the Mics Mix input.
            if (inIndex == entries)
            {
                return new CrrIOInfo
                { PortType = CrrPortType.MicsMix, LabelName = "Mics Mix", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = inIndex };
            }
            // One mono input per mic, with TypeIndex counting from 1.
            if (0 < ActualCountOfMic)
            {
                for (int i = 0; i < ActualCountOfMic; i++)
                {
                    entries++;
                    if (inIndex == entries)
                    {
                        return new CrrIOInfo
                        { PortType = CrrPortType.Mic, LabelName = "Mic", TypeIndex = i + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = inIndex };
                    }
                }
            }

            // Program adds nothing when disabled. A mono source adds one input, and a stereo
            // source ("S") adds an L input and then an R input.
            if (bool.Parse(GetProperty(PROP_PRG_ENABLE).GetValue().ToString()))
            {
                if (!bool.Parse(GetProperty(PROP_PRG_SRC).GetValue().ToString()))
                {
                    entries++;
                    if (inIndex == entries)
                    {
                        return new CrrIOInfo
                        { PortType = CrrPortType.Program, LabelName = LBL_PRG, TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = inIndex };
                    }
                }
                else
                {
                    entries++;
                    if (inIndex == entries)
                    {
                        return new CrrIOInfo
                        { PortType = CrrPortType.Program, LabelName = LBL_PRG, TypeIndex = 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = inIndex };
                    }

                    entries++;
                    if (inIndex == entries)
                    {
                        return new CrrIOInfo
                        { PortType = CrrPortType.Program, LabelName = LBL_PRG, TypeIndex = 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = inIndex };

                    }
                }
            }


            // Entry i of this list decides whether far end i takes one input or two.
            string[] telSourceList = GetProperty(PROP_TEL_SRC_LIST).GetValue().ToString().Split(',');
            if (0 < CountOfTelecon)
            {
                for (int i = 0; i < CountOfTelecon; i++)
                {
                    // Example: with 2 mics, a mono program and one mono far end, index 1 and 2 are
                    // the mics, 3 is program, 4 is the far end, and RC ports start at 5.
                    if (!IsStereo(telSourceList[i]))
                    {
                        entries++;
                        if (inIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.FarEndIn, LabelName = LBL_FAR_END, TypeIndex = i + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = inIndex };
                        }
                    }
                    else
                    {
                        entries++;
                        if (inIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.FarEndIn, LabelName = LBL_FAR_END, TypeIndex = i + 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = inIndex };
                        }

                        entries++;
                        if (inIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.FarEndIn, LabelName = LBL_FAR_END, TypeIndex = i + 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = inIndex };

                        }
                    }
                }
            }

            // idx tracks the first port of the current room within LeftPorts, starting at the
            // first RCMicsIn port.
            int idx = FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCMicsIn);
            int roomNumber = 1;
            while (true)
            {
                entries++;
                // This node's own room number is skipped, so room 1 moves on to room 2. The check
                // runs once per loop pass.
                if (roomNumber == (int)GetPropertyValue(PROP_ROOM_NUMBER))
                {
                    roomNumber++;
                }
                if (inIndex == entries)
                {
                    string labelName = "RC " + roomNumber + " Mics";
                    return new CrrIOInfo
                    { PortType = CrrPortType.RCMicsIn, LabelName = labelName, TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNumber, Index = inIndex };
                }

                // Whether a room has a PreMics port is read from the label of the port just after
                // its Mics port.
                bool preMicExist = false;
                NodePort np = LeftPorts[idx + 1];
                if (np != null && np.Label != null)
                {
                    preMicExist = LeftPorts[idx + 1].Label.Text.EndsWith("PreMics");
                }
                if (preMicExist)
                {
                    entries++;
                    if (inIndex == entries)
                    {
                        string labelName = "RC " + roomNumber + " PreMics";
                        return new CrrIOInfo
                        { PortType = CrrPortType.RCPreMicsIn, LabelName = labelName, TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNumber, Index = inIndex };
                    }
                }

                // The NonMics port comes right after Mics, or one later when PreMics exists. A
                // label ending in "L" marks a stereo NonMics pair.
                NodePort npNML = !preMicExist ? LeftPorts[idx + 1] : LeftPorts[idx + 2];
                bool monoNonmicExist = false;
                if (npNML != null && npNML.Label != null)
                {
                    // A label ending in "L" is treated as the left half of a stereo NonMics pair.
                    // Any other ending counts as a single mono NonMics port.
                    monoNonmicExist = npNML.Label.Text.EndsWith("L");
                }
                if (!monoNonmicExist)
                {
                    entries++;
                    if (inIndex == entries)
                    {
                        string labelName = "RC " + roomNumber + " NonMics";
                        return new CrrIOInfo
                        { PortType = CrrPortType.RCNonMicsIn, LabelName = labelName, TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNumber, Index = inIndex };
                    }

                }
                else
                {
                    // Stereo NonMics take two indexes, the L input and then the R input.
                    entries++;
                    if (inIndex == entries)
                    {
                        string labelName = "RC " + roomNumber + " NonMics L";
                        return new CrrIOInfo
                        { PortType = CrrPortType.RCNonMicsIn, LabelName = labelName, TypeIndex = 0, SourceType = "S", Channel = "L", RoomNumber = roomNumber, Index = inIndex };
                    }

                    entries++;
                    if (inIndex == entries)
                    {
                        string labelName = "RC " + roomNumber + " NonMics R";
                        return new CrrIOInfo
                        { PortType = CrrPortType.RCNonMicsIn, LabelName = labelName, TypeIndex = 0, SourceType = "S", Channel = "R", RoomNumber = roomNumber, Index = inIndex };

                    }
                }
                // The step is the port count of the room just walked, as computed by
                // GetRcPortCount.
                idx += GetRcPortCount(roomNumber);
                roomNumber++;

                // The walk ends once idx passes the last left port. The method then returns null.
                if (idx >= LeftPorts.Count)
                {
                    break;
                }
            }
            return null;
        }

        /// <summary>
        /// Port count for this node's own room number.
        /// </summary>
        public int GetRcPortCount()
        {
            int roomNumber = (int)GetPropertyValue(PROP_ROOM_NUMBER);
            return GetRcPortCount(roomNumber);
        }

        /// <summary>
        /// Starts from RcPerRoomPorts.Count. It removes one port when the room's CRR has no mics
        /// and adds one when that CRR has a stereo far end or program. It returns 0 when no CRR has
        /// the room number.
        /// </summary>
        public int GetRcPortCount(int roomNumber)
        {
            CRR crr = FindCrrByRoomNumber(roomNumber);
            if (crr == null)
            {
                return 0;
            }
            // With a base of 3, a room with no mics and a stereo program gets 3 - 1 + 1 = 3.
            int retValue = RcPerRoomPorts.Count;
            if (crr.ActualCountOfMic < 1)
            {
                retValue += -1;
            }
            if (crr.ContainsStereoInTelecons() || crr.ContainsStereoInPrograms())
            {
                retValue += 1;
            }
            return retValue;
        }

        /// <summary>
        /// Every non-digit is removed and the remaining digits are parsed, so "RC 3 Mics" gives 3
        /// and "RC 12 NonMics R" gives 12.
        /// </summary>
        public static int GetRoomNumberFromPortLabel(string rcPortLabel)
        {
            int roomNumber = 0;
            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^0-9]");
            // All digits in the label are joined before parsing. A label with no digits, or one
            // whose digits don't parse, gives 0 because TryParse fails.
            int.TryParse(rgx.Replace(rcPortLabel, string.Empty), out roomNumber);
            return roomNumber;
        }

        /// <summary>
        /// Get CRR Matrix Output Info Of Dynamic Rc Remote
        /// </summary>
        /// <param name="outIndex"> </param>
        /// <returns> </returns>
        public CrrIOInfo GetCrrMatrixOutputInfo(int outIndex)
        {
            // Output counterpart of GetCrrMatrixInputInfo. It counts output ports in a fixed order
            // until the count equals outIndex, and returns null past the last port.
            int entries = 0;

            // Index 0 is always the mute-selection output, and it has an empty label.
            if (outIndex == entries)
            {
                return new CrrIOInfo
                { PortType = CrrPortType.MuteSelection, LabelName = string.Empty, TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
            }

            // With the AEC-ref speaker-zone setting off, there is a single AEC Ref output, then
            // Front if enabled, then one Overhead output per voicelift.
            if (!bool.Parse(GetProperty(PROP_AECREF_SPEAKER_ZONE).GetValue().ToString()))
            {
                entries++;
                if (outIndex == entries)
                {
                    return new CrrIOInfo
                    { PortType = CrrPortType.AECRef, LabelName = "AEC Ref", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                }

                // Front takes one output when mono and two (L then R) when its source property is
                // true.
                if (bool.Parse(GetProperty(PROP_FRONT_ENABLE).GetValue().ToString()))
                {
                    if (!bool.Parse(GetProperty(PROP_FRONT_SRC).GetValue().ToString()))
                    {
                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                        }
                    }
                    else
                    {
                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = outIndex };
                        }

                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = outIndex };

                        }
                    }
                }

                // Example: with the setting off, Front disabled and 2 voicelifts, index 1 is AEC
                // Ref and indexes 2 and 3 are Overhead 1 and 2.
                if (0 < CountOfVoicelift)
                {
                    for (int i = 0; i < CountOfVoicelift; i++)
                    {
                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.Spkr, LabelName = "Overhead", TypeIndex = i + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                        }
                    }
                }
            }
            else
            {
                // With the setting on, each speaker gets its own AEC Ref. Front is preceded by
                // "AEC Ref F", and each voicelift takes two indexes, AEC Ref i and then Overhead
                // i.
                if (bool.Parse(GetProperty(PROP_FRONT_ENABLE).GetValue().ToString()))
                {
                    entries++;
                    if (outIndex == entries)
                    {
                        return new CrrIOInfo
                        { PortType = CrrPortType.AECRef_F, LabelName = "AEC Ref F", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                    }

                    if (!bool.Parse(GetProperty(PROP_FRONT_SRC).GetValue().ToString()))
                    {
                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                        }
                    }
                    else
                    {
                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = outIndex };
                        }

                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.Output, LabelName = "Front", TypeIndex = 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = outIndex };

                        }
                    }

                    // Two indexes are used per voicelift, so 2 voicelifts take 4 indexes after
                    // Front.
                    if (0 < CountOfVoicelift)
                    {
                        for (int i = 0; i < CountOfVoicelift; i++)
                        {
                            entries++;
                            if (outIndex == entries)
                            {
                                return new CrrIOInfo
                                { PortType = CrrPortType.AECRef_Spkr, LabelName = "AEC Ref", TypeIndex = i + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                            }

                            entries++;
                            if (outIndex == entries)
                            {
                                return new CrrIOInfo
                                { PortType = CrrPortType.Spkr, LabelName = "Overhead", TypeIndex = i + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                            }
                        }
                    }
                }
                else
                {
                    // Front is disabled here, so the voicelift pairs follow the mute selection
                    // directly.
                    if (0 < CountOfVoicelift)
                    {
                        for (int i = 0; i < CountOfVoicelift; i++)
                        {
                            entries++;
                            if (outIndex == entries)
                            {
                                return new CrrIOInfo
                                { PortType = CrrPortType.AECRef_Spkr, LabelName = "AEC Ref", TypeIndex = i + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                            }

                            entries++;
                            if (outIndex == entries)
                            {
                                return new CrrIOInfo
                                { PortType = CrrPortType.Spkr, LabelName = "Overhead", TypeIndex = i + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                            }
                        }
                    }
                }
            }

            // Entry i decides whether aux i takes one output or two.
            string[] auxSourceList = GetProperty(PROP_AUX_SRC_LIST).GetValue().ToString().Split(',');
            if (0 < CountOfAux)
            {
                for (int i = 0; i < CountOfAux; i++)
                {
                    if (!IsStereo(auxSourceList[i]))
                    {
                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.Aux, LabelName = "Aux", TypeIndex = i + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                        }
                    }
                    else
                    {
                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.Aux, LabelName = "Aux", TypeIndex = i + 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = outIndex };
                        }

                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.Aux, LabelName = "Aux", TypeIndex = i + 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = outIndex };

                        }
                    }
                }
            }

            // Far-end outputs follow the same mono and stereo rule as the far-end inputs.
            string[] telSourceList = GetProperty(PROP_TEL_SRC_LIST).GetValue().ToString().Split(',');
            if (0 < CountOfTelecon)
            {
                for (int i = 0; i < CountOfTelecon; i++)
                {
                    if (!IsStereo(telSourceList[i]))
                    {
                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.FarEndOut, LabelName = LBL_FAR_END, TypeIndex = i + 1, SourceType = "M", Channel = "L", RoomNumber = 0, Index = outIndex };
                        }
                    }
                    else
                    {
                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.FarEndOut, LabelName = LBL_FAR_END, TypeIndex = i + 1, SourceType = "S", Channel = "L", RoomNumber = 0, Index = outIndex };
                        }

                        entries++;
                        if (outIndex == entries)
                        {
                            return new CrrIOInfo
                            { PortType = CrrPortType.FarEndOut, LabelName = LBL_FAR_END, TypeIndex = i + 1, SourceType = "S", Channel = "R", RoomNumber = 0, Index = outIndex };

                        }
                    }
                }
            }

            // The RC outputs carry this node's own room number.
            int roomNumber = (int)GetProperty(PROP_ROOM_NUMBER).GetValue();
            entries++;
            if (outIndex == entries)
            {
                return new CrrIOInfo
                { PortType = CrrPortType.RCMicsOut, LabelName = "RC Mics", TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNumber, Index = outIndex };
            }

            // The second "RC Mics" output exists only when the node has at least one mic, so
            // indexes after it shift by one when there are none.
            if (0 < ActualCountOfMic)
            {
                entries++;
                if (outIndex == entries)
                {
                    return new CrrIOInfo
                    { PortType = CrrPortType.RCPreMicsOut, LabelName = "RC Mics", TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNumber, Index = outIndex };
                }
            }

            // When the non-mic source property is true, NonMics becomes an L/R pair, and the
            // method returns null for any index beyond that pair.
            if (!(bool)GetProperty(PROP_RM_NONMIC_SRC).GetValue())
            {
                entries++;
                if (outIndex == entries)
                {
                    return new CrrIOInfo
                    { PortType = CrrPortType.RCNonMicsOut, LabelName = "RC NonMics", TypeIndex = 0, SourceType = "M", Channel = "L", RoomNumber = roomNumber, Index = outIndex };
                }
            }
            else
            {
                entries++;
                if (outIndex == entries)
                {
                    return new CrrIOInfo
                    { PortType = CrrPortType.RCNonMicsOut, LabelName = "RC NonMics L", TypeIndex = 0, SourceType = "S", Channel = "L", RoomNumber = roomNumber, Index = outIndex };
                }

                entries++;
                if (outIndex == entries)
                {
                    return new CrrIOInfo
                    { PortType = CrrPortType.RCNonMicsOut, LabelName = "RC NonMics R", TypeIndex = 0, SourceType = "S", Channel = "R", RoomNumber = roomNumber, Index = outIndex };

                }
            }

            return null;
        }

        /// <summary>
        /// Getter if value is zero
        /// </summary>
        private double GetFirstLevelValueAtPropertyGenerating(int inIndex, int outIndex)
        {
            // Both indexes go through the same port walk that fills the matrix, so each level
            // lines up with its port pair.
            CrrIOInfo inInfo = GetCrrMatrixInputInfo(inIndex);
            CrrIOInfo outInfo = GetCrrMatrixOutputInfo(outIndex);
            double retValue = 0;
            if (inInfo != null && outInfo != null)
            {
                // The attenuation is returned only when exactly one side is stereo. A mono-to-mono
                // or stereo-to-stereo pair, or an index with no port, gives 0.
                if (IsStereo(inInfo.SourceType) && !IsStereo(outInfo.SourceType) ||
                    !IsStereo(inInfo.SourceType) && IsStereo(outInfo.SourceType))
                {
                    retValue = GetAttenuationValue();
                }
            }
            return retValue;
        }

        /// <summary>
        /// Sets the IN-OUT port level value of the CRR Matrix.
        /// </summary>
        private void SetDefaultValueForCrrMatrixLevel(int inIndex, int outIndex)
        {
            // Returns without change when either index lies outside the port layout.
            CrrIOInfo inInfo = GetCrrMatrixInputInfo(inIndex);
            CrrIOInfo outInfo = GetCrrMatrixOutputInfo(outIndex);
            if (inInfo == null || outInfo == null)
            {
                return;
            }

            // Looks for the speaker-matrix ports that match the given input and output.
            int spkrInIndex = FindSpeakerMatrixInputIndex(inInfo);
            int spkrOutIndex = FindSpeakerMatrixOutputIndex(outInfo.PortType, outInfo.TypeIndex);
            // RCNonMicsIn has no match of its own, so it falls back to the far-end input first and
            // then to the program input.
            if (spkrInIndex == -1)
            {
                if (inInfo.PortType == CrrPortType.RCNonMicsIn)
                {
                    spkrInIndex = FindSpeakerMatrixInputIndex(CrrPortType.FarEndIn);
                }
            }

            if (spkrInIndex == -1)
            {
                if (inInfo.PortType == CrrPortType.RCNonMicsIn)
                {
                    spkrInIndex = FindSpeakerMatrixInputIndex(CrrPortType.Program);
                }
            }
            // The input index is stored one-based and the output index as is, so inIndex 3 and
            // outIndex 2 give the suffix "4_2".
            string propNameCrrMatrixLevel = PROP_CRR_MATRIX_LEVEL + (inIndex + 1) + "_" + outIndex;
            CreatorProperty crrMtrxProp;
            // When both speaker-matrix ports exist, the level is synced from the speaker matrix
            // and the attenuation rule is skipped. If the property is missing in this case,
            // nothing is set.
            if (spkrInIndex != -1 && spkrOutIndex != -1)
            {
                CreatorProperty spkrMtrxProp = GetProperty(propNameCrrMatrixLevel);
                if (spkrMtrxProp != null)
                {
                    SyncLevelFromSpkrMtrxToCrrMtrx(inInfo, outInfo, spkrMtrxProp);
                    return;
                }
            }
            else if (TryGetProperty(propNameCrrMatrixLevel, out crrMtrxProp))
            {
                // Only a pair where exactly one side is stereo is seeded, the same test as
                // GetFirstLevelValueAtPropertyGenerating.
                if (IsStereo(inInfo.SourceType) && !IsStereo(outInfo.SourceType) ||
                    !IsStereo(inInfo.SourceType) && IsStereo(outInfo.SourceType))
                {
                    double crrLevel = (double)crrMtrxProp.GetValue();
                    // A level of 0 is taken as unset and gets the attenuation value. Any other
                    // level is left as it is.
                    if (crrLevel == 0)
                    {
                        crrLevel = GetAttenuationValue();
                        crrMtrxProp.SetValue(crrLevel);
                    }
                }
            }
        }
    }
}
