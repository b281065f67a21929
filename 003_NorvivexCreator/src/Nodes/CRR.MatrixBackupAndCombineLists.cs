/*
 * Keeps a CRR node's room-combine matrix properties and its speaker matrix properties consistent
 * while ports, room numbers and room combinations change. PreprocessCrrMatrix snapshots the
 * matrix, unless the wizard is showing, and removes every cross-point and level property.
 * PostprocessCrrMatrix recounts the ports, rebuilds the bank properties and restores the snapshot,
 * so the two must be called as a pair around a port change. Snapshots live in crrMtrxCrossPointMap
 * and crrMtrxLevelMap, keyed by a text descriptor of both ports rather than by index, and the
 * IsCrrMatrixBackup flag pairs one backup with one restore. Room-combine text is parsed into wall
 * pairs and merged into groups of connected rooms, which then set or clear the column 0 cross
 * points on the RC inputs of combined CRRs.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable
    {
        #region Matrix synchronization, backup and room combine lists
        /// <summary>
        /// Copies one speaker matrix cross-point level into the matching one to four CRR matrix
        /// level cells. Here both the speaker property and the CRR cells are named with 1-based
        /// input and output numbers. Each branch writes only when a target cell differs from the
        /// value it would receive, so an unchanged matrix causes no SetValue calls.
        /// </summary>
        public void SynchronizeMatrixProps(List<int> crrMtrxInIndices, List<int> crrMtrxOutIndices, int spkrMtrxInIndex, int spkrMtrxOutIndex, CreatorProperty propCMtrixLevel)
        {
            int crrMtrxInCount = crrMtrxInIndices.Count;
            int crrMtrxOutCount = crrMtrxOutIndices.Count;

            // More than two CRR inputs or more than two outputs is not handled, and every cell is
            // left unchanged.
            if (2 < crrMtrxInCount || 2 < crrMtrxOutCount)
                return;

            double spkrCP = (double)GetProperty(PropCrossPointLevel + (spkrMtrxInIndex + 1) + "_" + (spkrMtrxOutIndex + 1)).GetValue();
            double crrCP = (double)propCMtrixLevel.GetValue();

            // With one input and one output, the single cell takes the speaker level unchanged;
            // the comparison uses the value read from propCMtrixLevel.
            if (crrMtrxInCount == 1 && crrMtrxOutCount == 1)
            {
                if (crrCP != spkrCP)
                {
                    GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).SetValue(spkrCP);
                }
            }
            else if (crrMtrxInCount == 1 && crrMtrxOutCount == 2)
            {
                var crrLevel1 = GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1));
                var crrLevel2 = GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[1] + 1));
                double val1 = (double)crrLevel1.GetValue();
                double val2 = (double)crrLevel2.GetValue();

                // With one input feeding two outputs, both cells get the speaker level plus
                // GetAttenuationValue(). Taken together, the two clauses write only when at least
                // one cell differs from that sum. For example, with a speaker level of -6 and an
                // attenuation value of -3, cells at -9 and -9 are left alone, while cells at -9
                // and -6 both become -9.
                if ((spkrCP != 0 || val1 != GetAttenuationValue() || val2 != GetAttenuationValue()) &&
                    (val1 != (spkrCP + GetAttenuationValue()) || val2 != (spkrCP + GetAttenuationValue())))
                {
                    crrLevel1.SetValue(spkrCP + GetAttenuationValue());
                    crrLevel2.SetValue(spkrCP + GetAttenuationValue());
                }
            }
            else if (crrMtrxInCount == 2 && crrMtrxOutCount == 1)
            {
                var crrLevel1 = GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1));
                var crrLevel2 = GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[0] + 1));
                double val1 = (double)crrLevel1.GetValue();
                double val2 = (double)crrLevel2.GetValue();

                // With two inputs feeding one output, the rule is the same as in the one-input,
                // two-output case, applied down a column instead of along a row.
                if ((spkrCP != 0 || val1 != GetAttenuationValue() || val2 != GetAttenuationValue()) && (val1 != (spkrCP + GetAttenuationValue()) || val2 != (spkrCP + GetAttenuationValue())))
                {
                    crrLevel1.SetValue(spkrCP + GetAttenuationValue());
                    crrLevel2.SetValue(spkrCP + GetAttenuationValue());
                }
            }
            else
            {
                // Reached for two inputs and two outputs, and for any count combination not
                // matched above, including an empty list; it reads entries 0 and 1 of both lists,
                // so it assumes two of each.
                var crrLevel1 = GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1));
                var crrLevel2 = GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[1] + 1));
                var crrLevel3 = GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[0] + 1));
                var crrLevel4 = GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[1] + 1));
                var val1 = (double)crrLevel1.GetValue();
                var val2 = (double)crrLevel2.GetValue();
                var val3 = (double)crrLevel3.GetValue();
                var val4 = (double)crrLevel4.GetValue();

                // Unlike the split cases, all four cells take the speaker level without the
                // attenuation added.
                if (spkrCP != val1 || spkrCP != val2 || spkrCP != val3 || spkrCP != val4)
                {
                    crrLevel1.SetValue(spkrCP);
                    crrLevel2.SetValue(spkrCP);
                    crrLevel3.SetValue(spkrCP);
                    crrLevel4.SetValue(spkrCP);
                }
            }
        }

        /// <summary>
        /// Counts the left ports whose port info type is not listed in ExcludeLeftPortType; a port
        /// with no info is still counted. The result becomes CountOfCrrMatrixInput, the number of
        /// matrix rows.
        /// </summary>
        private int GetCrrMatrixInputCount()
        {
            int removeCount = 0;

            foreach (var port in LeftPorts)
            {
                var info = GetLeftPortInfo(port.Index);
                if (info != null &&
                    ExcludeLeftPortType.Contains(info.PortType))
                {
                    ++removeCount;
                }
            }

            return LeftPorts.Count - removeCount;
        }
        /// <summary>
        /// Counts the right ports the same way, checked against ExcludeRightPortType.
        /// </summary>
        private int GetCrrMatrixOutputCount()
        {
            int removeCount = 0;

            foreach (var port in RightPorts)
            {
                var info = GetRightPortInfo(port.Index);
                if (info != null &&
                    ExcludeRightPortType.Contains(info.PortType))
                {
                    ++removeCount;
                }
            }

            // The extra one reserves output column 0, which has no right port of its own. Output
            // indices run from 0 to count - 1: ConnectRcPorts and SplitRcPorts write column "_0",
            // and the deserializers read only from column 1 upward. With 4 right ports, 1 of them
            // excluded, the count is 4.
            return RightPorts.Count - removeCount + 1;
        }

        /// <summary>
        /// Extends the matrix after ports were added, without disturbing existing cells. It
        /// recounts inputs and outputs and adds only the bank properties whose names are not yet
        /// present. It then resets cross points and levels to defaults only in the region around
        /// the RC mic ports, and finally refreshes the property grid.
        /// </summary>
        public void UpdateCrrMatrixPropertiesForAdded(CRR addCrr)
        {
            CountOfCrrMatrixInput = GetCrrMatrixInputCount();
            CountOfCrrMatrixOutput = GetCrrMatrixOutputCount();

            // Each loop index selects two bank property info lists, one input bank and one output
            // bank. With a BankCount of 8, row is 4, so index 0 uses lists 4 and 6, index 1 uses
            // lists 5 and 7, and indices from 2 up use the MicsIn and MicsOut lists.
            int row = NodeInfo.BankCount / 2;

            // Make properties first
            for (int iii = 0; iii < CountOfCrrMatrixInput; iii++)
            {
                CreatorPropertyCollection props;
                if (iii >= 2)
                {
                    props = MakeBankProperties(iii, NodeInfo.GetBankPropertyInfoList((int)BankType.MicsIn));
                }
                else
                {
                    props = MakeBankProperties(iii,
                        NodeInfo.GetBankPropertyInfoList(iii + row));
                }

                var addPropList = new CreatorPropertyCollection();
                
                // Filtering by name keeps properties that already exist, and their current values,
                // out of the collections, so calling this again adds no duplicates.
                foreach (var property in props)
                {
                    if (this.Properties.Contains(property.Name) == false)
                    {
                        addPropList.Add(property);
                    }
                }

                // An index whose properties all exist already adds no empty collection to
                // BankPropertyList.
                if (addPropList.Count > 0)
                {
                    PropertiesList.AddRange(addPropList);
                    BankPropertyList.Add(addPropList);
                }

                if (iii >= 2)
                {
                    props = MakeBankProperties(iii, NodeInfo.GetBankPropertyInfoList((int)ExtendedBankType.MicsOut));
                }
                else
                {
                    props = MakeBankProperties(iii,
                         NodeInfo.GetBankPropertyInfoList(iii + row + 2));
                }

                addPropList = new CreatorPropertyCollection();
                foreach (var property in props)
                {
                    if (this.Properties.Contains(property.Name) == false)
                    {
                        addPropList.Add(property);
                    }
                }

                if (addPropList.Count > 0)
                {
                    PropertiesList.AddRange(addPropList);
                    BankPropertyList.Add(addPropList);
                }
            }

            // Adjust default values next
            for (int inputIndex = 0; inputIndex < CountOfCrrMatrixInput; inputIndex++)
            {
                for (int outputIndex = 0; outputIndex < CountOfCrrMatrixOutput; outputIndex++)
                {
                    // Only some cells are reset: inputs from one below the first RCMicsIn left
                    // index onward, and outputs from the first RCMicsOut right index onward. All
                    // other cells keep their values. For example, if RCMicsIn is first found at 5,
                    // inputs 4 and up are reset.
                    if (inputIndex >= FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCMicsIn) - 1 ||
                        outputIndex > FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut) - 1)
                    {
                        // Cross-point names pair a 1-based input with a 0-based output. A missing
                        // cross-point property is skipped, but the level default is still applied.
                        var crossPointProp = GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (inputIndex + 1) + "_" + outputIndex);
                        if (crossPointProp != null)
                            crossPointProp.SetValue(GetDefaultValueForCrrMatrixCrossPoint(inputIndex, outputIndex));

                        SetDefaultValueForCrrMatrixLevel(inputIndex, outputIndex);
                    }
                }
            }

            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
        }

        /// <summary>
        /// This is the first half of a port-change pair. It snapshots the current matrix unless the
        /// wizard is showing, in which case PostprocessCrrMatrix also skips the restore. It then
        /// removes every cross-point and level property so that PostprocessCrrMatrix can rebuild
        /// them for the new port layout. renumberPeers maps old room numbers to new ones, so the
        /// saved keys already carry the new numbers.
        /// </summary>
        public void PreprocessCrrMatrix(Dictionary<int, int> renumberPeers)
        {
            if (IsWizardShowing == false)
                BackupCrrMatrix(renumberPeers);

            // ToList takes a copy, so properties can be removed from Properties inside the loop.
            foreach (var property in Properties.Where(property => property.Name.StartsWith(PROP_CRR_MATRIX_CROSS_POINT)).ToList())
            {
                Properties.Remove(property);
            }

            var rcMatrixLevelPropList = Properties.Where(property => property.Name.StartsWith(PROP_CRR_MATRIX_LEVEL)).ToList();

            // The sort key is the single character after the level prefix, which is the first
            // digit of the input number, so a name ending in "12_3" sorts as 1. Removal then
            // follows that order.
            rcMatrixLevelPropList.Sort((a, b) => 
                {
                return int.Parse(a.Name.Substring(PROP_CRR_MATRIX_LEVEL.Length, 1)) -
                       int.Parse(b.Name.Substring(PROP_CRR_MATRIX_LEVEL.Length, 1));
                });

            foreach (var property in rcMatrixLevelPropList)
            {
                Properties.Remove(property);
            }
        }

        /// <summary>
        /// This is the second half of the pair. It recounts inputs and outputs from the current
        /// ports and adds the full bank property sets for every index, without the existence check
        /// used in UpdateCrrMatrixPropertiesForAdded. That depends on PreprocessCrrMatrix having
        /// removed the matrix properties first. It then restores the snapshot and refreshes the
        /// grid.
        /// </summary>
        public void PostprocessCrrMatrix()
        {
            CountOfCrrMatrixInput = GetCrrMatrixInputCount();
            CountOfCrrMatrixOutput = GetCrrMatrixOutputCount();

            int row = NodeInfo.BankCount / 2;

            // Bank lists are chosen for each index exactly as in
            // UpdateCrrMatrixPropertiesForAdded.
            for (int iii = 0; iii < CountOfCrrMatrixInput; iii++)
            {
                CreatorPropertyCollection props;
                if (iii >= 2)
                {
                    props = MakeBankProperties(iii, NodeInfo.GetBankPropertyInfoList((int)BankType.MicsIn));
                }
                else
                {
                    props = MakeBankProperties(iii,
                        NodeInfo.GetBankPropertyInfoList(iii + row));
                }

                PropertiesList.AddRange(props);
                BankPropertyList.Add(props);

                if (iii >= 2)
                {
                    props = MakeBankProperties(iii, NodeInfo.GetBankPropertyInfoList((int)ExtendedBankType.MicsOut));
                }
                else
                {
                    props = MakeBankProperties(iii,
                         NodeInfo.GetBankPropertyInfoList(iii + row + 2));
                }

                PropertiesList.AddRange(props);
                BankPropertyList.Add(props);
            }

            if (IsWizardShowing == false)
                RestoreCrrMatrix();

            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
        }

        /// <summary>
        /// Saves every CRR matrix cross point and level under a key that describes both ports, so
        /// values follow their ports when indices shift. The key is the input's PortType,
        /// TypeIndex, SourceType, Channel and RoomNumber joined by dashes, then a colon, then the
        /// output described the same way.
        /// </summary>
        public void BackupCrrMatrix(Dictionary<int, int> renumberPeers = null)
        {
            // While a backup is pending, the first snapshot is kept until RestoreCrrMatrix clears
            // the flag, so repeated calls cannot overwrite it with an intermediate state.
            if (IsCrrMatrixBackup == true) 
                return;

            crrMtrxCrossPointMap.Clear();
            crrMtrxLevelMap.Clear();

            for (int inputIndex = 0; inputIndex < CountOfCrrMatrixInput; inputIndex++)
            {
                var crrInputInfo = GetCrrMatrixInputInfo(inputIndex);
                if (crrInputInfo == null)
                    continue;

                for (int outputIndex = 0; outputIndex < CountOfCrrMatrixOutput; outputIndex++)
                {
                    var crrOutputInfo = GetCrrMatrixOutputInfo(outputIndex);
                    // Inputs or outputs without port info, and RCMicsOut outputs, are not saved;
                    // on restore those cells fall back to their original values.
                    if (crrOutputInfo == null || crrOutputInfo.PortType == CrrPortType.RCMicsOut)
                        continue;
                    
                    // Property names pair 1-based inputs with 0-based outputs. The casts assume
                    // the cross point holds a bool and the level a double.
                    bool onOff = (bool)GetPropertyValue(PROP_CRR_MATRIX_CROSS_POINT + (inputIndex + 1) + "_" + outputIndex);
                    double level = (double)GetPropertyValue(PROP_CRR_MATRIX_LEVEL + (inputIndex + 1) + "_" + outputIndex);
                    string roomInfo;

                    // While a project file is being deserialized, or when no renumber map is
                    // given, the input's own room number goes into the key.
                    if (ProjectFileDeserializer.IsDeserializing || renumberPeers == null)
                        roomInfo = crrInputInfo.PortType + "-" + crrInputInfo.TypeIndex + "-" + crrInputInfo.SourceType + "-" + crrInputInfo.Channel + "-" +
                             crrInputInfo.RoomNumber + ":";
                    else
                    {
                        roomInfo = string.Empty;

                        // A room number found among the map's keys is replaced by its mapped
                        // value. With a map of 3 to 5, an input in room 3 is stored under room 5,
                        // which is the number RestoreCrrMatrix reads from the port after
                        // renumbering.
                        if (renumberPeers.Keys.Any(peerKey => peerKey == crrInputInfo.RoomNumber))
                            roomInfo = crrInputInfo.PortType + "-" + crrInputInfo.TypeIndex + "-" + crrInputInfo.SourceType + "-" + crrInputInfo.Channel + "-" +
                                           renumberPeers.FirstOrDefault(peer => peer.Key == crrInputInfo.RoomNumber).Value + ":";
                        else
                            roomInfo = crrInputInfo.PortType + "-" + crrInputInfo.TypeIndex + "-" + crrInputInfo.SourceType + "-" + crrInputInfo.Channel + "-" +
                                            crrInputInfo.RoomNumber + ":";
                    }

                    // The output half of the key gets the same room substitution, under the same
                    // conditions.
                    if (ProjectFileDeserializer.IsDeserializing == false && renumberPeers != null && renumberPeers.Keys.Any(peerKey => peerKey == crrOutputInfo.RoomNumber))
                    {
                        int modifiedKey = renumberPeers.FirstOrDefault(peer => peer.Key == crrOutputInfo.RoomNumber).Value;
                        roomInfo += crrOutputInfo.PortType + "-" + crrOutputInfo.TypeIndex + "-" + crrOutputInfo.SourceType + "-" + crrOutputInfo.Channel + "-" +
                                         modifiedKey;
                    }
                    else
                    {
                        roomInfo += crrOutputInfo.PortType + "-" + crrOutputInfo.TypeIndex + "-" + crrOutputInfo.SourceType + "-" + crrOutputInfo.Channel + "-" +
                                         crrOutputInfo.RoomNumber;
                    }

                    // Indexer assignment lets a repeated key overwrite the earlier entry instead
                    // of throwing.
                    crrMtrxCrossPointMap[roomInfo] = onOff;
                    crrMtrxLevelMap[roomInfo] = level;
                }
            }

            IsCrrMatrixBackup = true;
        }

        /// <summary>
        /// Writes the snapshot back into the rebuilt matrix, rebuilding each key from the current
        /// port info without any renumbering. A cell whose key is missing, such as one for a newly
        /// added port, gets its cross point from GetOriginalValueForCrrMatrixCrossPoint and its
        /// level from SetOriginalValueForCrrMatrixLevel.
        /// </summary>
        public void RestoreCrrMatrix()
        {
            // Without a pending backup nothing is restored, so calling this twice applies the
            // snapshot only once.
            if (IsCrrMatrixBackup == false) 
                return;

            for (int inputIndex = 0; inputIndex < CountOfCrrMatrixInput; inputIndex++)
            {
                var crrInputInfo = GetCrrMatrixInputInfo(inputIndex);

                for (int outputIndex = 0; outputIndex < CountOfCrrMatrixOutput; outputIndex++)
                {
                    var crossPointProp = GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (inputIndex + 1) + "_" + outputIndex);
                    // A cell without a cross-point property is skipped entirely, including its
                    // level.
                    if (crossPointProp == null)
                        continue;

                    var crrOutputInfo = GetCrrMatrixOutputInfo(outputIndex);

                    // A cell whose input or output has no port info keeps the value it was given
                    // when its properties were made.
                    if (crrInputInfo != null && crrOutputInfo != null)
                    {
                        string roomInfo = crrInputInfo.PortType + "-" + crrInputInfo.TypeIndex + "-" + crrInputInfo.SourceType + "-" + crrInputInfo.Channel + "-" + 
                                          crrInputInfo.RoomNumber + ":" + crrOutputInfo.PortType + "-" + crrOutputInfo.TypeIndex + "-" + crrOutputInfo.SourceType + "-" + 
                                          crrOutputInfo.Channel + "-" + crrOutputInfo.RoomNumber;

                        bool onOff;

                        if (crrMtrxCrossPointMap.ContainsKey(roomInfo) == true)
                            onOff = crrMtrxCrossPointMap[roomInfo];
                        else
                            onOff = GetOriginalValueForCrrMatrixCrossPoint(inputIndex, outputIndex, false, false, crossPointProp);

                        crossPointProp.SetValue(onOff);

                        var LevelProp = GetProperty(PROP_CRR_MATRIX_LEVEL + (inputIndex + 1) + "_" + outputIndex);

                        if (LevelProp != null)
                        {
                            if (crrMtrxLevelMap.ContainsKey(roomInfo) == true)
                            {
                                var preLevel = crrMtrxLevelMap[roomInfo];
                                LevelProp.SetValue(preLevel);
                            }
                            else
                            {
                                SetOriginalValueForCrrMatrixLevel(inputIndex, outputIndex, false);
                            }
                        }
                    }
                }
            }

            // The maps are not cleared here; the next BackupCrrMatrix clears them before saving.
            IsCrrMatrixBackup = false;

            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
        }

        /// <summary>
        /// Snapshots the speaker matrix into fresh maps, using the same port-descriptor keys as the
        /// CRR matrix. Unlike the CRR matrix, both input and output are 1-based in the property
        /// names. There is no pending-backup flag, so each call replaces the previous snapshot.
        /// </summary>
        public void BackupSpeakerMatrix()
        {
            spkrMtrxCrossPointMap = new Dictionary<string, bool>();
            spkrMtrxLevelMap = new Dictionary<string, double>();

            for (int inputIndex = 0; inputIndex < CountOfMatrixInput; inputIndex++)
            {
                var spkrMatrixInputInfo = GetSpeakerMatrixInputInfo(inputIndex);

                if (spkrMatrixInputInfo == null)
                    continue;

                for (int outputIndex = 0; outputIndex < CountOfMatrixOutput; outputIndex++)
                {
                    var spkrMatrixOutputInfo = GetSpeakerMatrixOutputInfo(outputIndex);
                    bool onOff = (bool)GetPropertyValue(PropCrossPointActive + (inputIndex + 1) + "_" + (outputIndex + 1));
                    double level = (double)GetPropertyValue(PropCrossPointLevel + (inputIndex + 1) + "_" + (outputIndex + 1));
                    
                        string key = spkrMatrixInputInfo.PortType + "-" + spkrMatrixInputInfo.TypeIndex + "-" + spkrMatrixInputInfo.SourceType + "-" + spkrMatrixInputInfo.Channel + "-" +
                                  spkrMatrixInputInfo.RoomNumber + ":" + spkrMatrixOutputInfo.PortType + "-" + spkrMatrixOutputInfo.TypeIndex + "-" + spkrMatrixOutputInfo.SourceType + "-" + 
                                  spkrMatrixOutputInfo.Channel + "-" + spkrMatrixOutputInfo.RoomNumber;

                        spkrMtrxCrossPointMap[key] = onOff;
                        spkrMtrxLevelMap[key] = level;
                }
            }
        }

        /// <summary>
        /// Writes the speaker snapshot back. Ports absent from it fall back to
        /// GetDefaultValueForSpeakerMatrixCrossPoint and GetDefaultValueForSpeakerMatrixLevel. It
        /// reads the maps that BackupSpeakerMatrix creates, so that call must come first. Cells
        /// without a property are skipped through TryGetProperty.
        /// </summary>
        public void RestoreSpeakerMatrix()
        {
            for (int inputIndex = 0; inputIndex < CountOfMatrixInput; inputIndex++)
            {
                var spkrMatrixInputInfo = GetSpeakerMatrixInputInfo(inputIndex);

                if (spkrMatrixInputInfo == null)
                    continue;

                for (int outputIndex = 0; outputIndex < CountOfMatrixOutput; outputIndex++)
                {
                    var spkrMatrixOutputInfo = GetSpeakerMatrixOutputInfo(outputIndex);

                    //CP
                    string key = spkrMatrixInputInfo.PortType + "-" + spkrMatrixInputInfo.TypeIndex + "-" + spkrMatrixInputInfo.SourceType + "-" + spkrMatrixInputInfo.Channel + "-" +
                                 spkrMatrixInputInfo.RoomNumber + ":" + spkrMatrixOutputInfo.PortType + "-" + spkrMatrixOutputInfo.TypeIndex + "-" + spkrMatrixOutputInfo.SourceType + "-" +
                                 spkrMatrixOutputInfo.Channel + "-" + spkrMatrixOutputInfo.RoomNumber;

                    bool cp;

                    if (spkrMtrxCrossPointMap.ContainsKey(key) == true)
                        cp = spkrMtrxCrossPointMap[key];
                    else
                        cp = GetDefaultValueForSpeakerMatrixCrossPoint(inputIndex, outputIndex);

                    if (TryGetProperty(PropCrossPointActive + (inputIndex + 1) + "_" + (outputIndex + 1), out CreatorProperty CP))
                    {
                        CP.SetValue(cp);
                    }

                    //Level
                    double level;

                    if (spkrMtrxLevelMap.ContainsKey(key) == true)
                        level = spkrMtrxLevelMap[key];
                    else
                        level = GetDefaultValueForSpeakerMatrixLevel(inputIndex, outputIndex);

                    if (TryGetProperty(PropCrossPointLevel + (inputIndex + 1) + "_" + (outputIndex + 1), out CreatorProperty Level))
                    {
                        Level.SetValue(level);
                    }
                }
            }

            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
        }

        /// <summary>
        /// The saved text holds one bracketed row per output from 1 up to the last one, and
        /// comma-separated values per input. For example, "[a,b][c,d]" with 2 inputs and 3 outputs
        /// sets 1_1=a, 2_1=b, 1_2=c, 2_2=d. Both loops start at 1, so output column 0 is not read
        /// from this text.
        /// </summary>
        public void DeserializeCrrMatrixCrossPoint(string value)
        {
            var rows = Utility.GetStringEnclosedInBrackets(Utility.ShapeAllPartitioned(value), "[", "]");
            int column = 0;

            for (int outputIndex = 1; outputIndex < CountOfCrrMatrixOutput; outputIndex++)
            {
                // Bracketed group k fills output k, so the text needs at least
                // CountOfCrrMatrixOutput - 1 groups with CountOfCrrMatrixInput values in each.
                // Fewer makes this indexing fail.
                var columns = rows[outputIndex - 1].Split(',');

                for (int inputIndex = 1; inputIndex <= CountOfCrrMatrixInput; inputIndex++)
                {
                    var property = GetProperty(PROP_CRR_MATRIX_CROSS_POINT + inputIndex + "_" + outputIndex);
                    property.SetValue(DeserializePropertyValueFromNetList(property, columns[column]));
                    column++;
                }

                // Resetting column restarts the value position for the next row; within a row it
                // always equals inputIndex - 1.
                column = 0;
            }
        }

        /// <summary>
        /// Reads saved levels in the same bracketed layout as DeserializeCrrMatrixCrossPoint: one
        /// group per output from 1 upward and one comma-separated value per input, with output
        /// column 0 left untouched.
        /// </summary>
        public void DeserializeCrrMatrixLevel(string value)
        {
            var rows = Utility.GetStringEnclosedInBrackets(Utility.ShapeAllPartitioned(value), "[", "]");
            int column = 0;

            for (int outputIndex = 1; outputIndex < CountOfCrrMatrixOutput; outputIndex++)
            {
                var columns = rows[outputIndex - 1].Split(',');

                for (int inputIndex = 1; inputIndex <= CountOfCrrMatrixInput; inputIndex++)
                {
                    var property = GetProperty(PROP_CRR_MATRIX_LEVEL + inputIndex + "_" + outputIndex);
                    property.SetValue(DeserializePropertyValueFromNetList(property, columns[column]));
                    column++;
                }

                column = 0;
            }
        }

        /// <summary>
        /// Sets column 0 cross points to dif.Item3 for the RC inputs of the other CRRs grouped with
        /// room dif.Item1 under newValue. It acts only when this node's room is in that group, and
        /// only on inputs whose port room is also in the group; this node's own cells are not
        /// changed. For a group of rooms 1, 2 and 3 seen from room 1, CRRs 2 and 3 get these cells
        /// set.
        /// </summary>
        private void ConnectRcPorts(Tuple<int, int, bool> dif, string oldValue, string newValue)
        {
            const int rightPortListIndex = 0;

            var combinedCrrNumbers = new List<int>(); 

            int selfRoomNumber = (int)GetProperty(PROP_ROOM_NUMBER).GetValue();    

            // If dif.Item1 appears in several groups, the last one wins. If it appears in none,
            // the list stays empty and the check below returns.
            foreach (var crrs in GetListOfCombinedRoomsInRoomNumber(newValue))
            {
                foreach (var crr in crrs)
                {
                    if (crr == dif.Item1)
                        combinedCrrNumbers = crrs.ToList();
                }
            }

            if (combinedCrrNumbers.Contains(selfRoomNumber) == false)
                return;

            foreach (var crrNumber in combinedCrrNumbers)
            {
                var crr = FindCrrByRoomNumber(crrNumber);

                // The scan starts RcLeftPorts.Count positions before that CRR's first RCMicsIn
                // left port and runs through its last matrix input.
                for (int leftIndex = crr.FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCMicsIn) - RcLeftPorts.Count; leftIndex < crr.CountOfCrrMatrixInput; leftIndex++)
                {
                    var leftPortInfo = crr.GetCrrMatrixInputInfo(leftIndex);
                    if (leftPortInfo == null)
                        continue;

                    if (crr == this || combinedCrrNumbers.Contains(leftPortInfo.RoomNumber) == false)
                        continue;

                    // Column 0 is the output these room-combine links use; the input number in the
                    // name is 1-based.
                    var crossPointPropName = PROP_CRR_MATRIX_CROSS_POINT + (leftIndex + 1) + "_" + rightPortListIndex;

                    if (crr.TryGetProperty(crossPointPropName, out var crossPointProp))
                    {
                        crossPointProp.SetValue(dif.Item3);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a split between rooms dif.Item1 and dif.Item2 by looking up each room's group in
        /// the new combine value. When the rooms end up in different groups and this node is in one
        /// of them, it clears the column 0 cross points linking the two groups, in both directions.
        /// A room that belongs to no group yields an empty list, so nothing is cleared for it.
        /// </summary>
        private void SetCrrMatrixCrossPointsInRoomSplit(Tuple<int, int, bool> dif, string oldValue, string newValue)
        {
            int roomNumber = (int)GetProperty(PROP_ROOM_NUMBER).GetValue();

            var oldCombinedValues = GetListOfCombinedRoomsInRoomNumber(oldValue);
            var newCombinedValues = GetListOfCombinedRoomsInRoomNumber(newValue);

            var srcCrrs = GetCrrCombineList(dif.Item1, newCombinedValues);
            var targetCrrs = GetCrrCombineList(dif.Item2, newCombinedValues);

            if (srcCrrs.Contains(roomNumber) == false && targetCrrs.Contains(roomNumber) == false)
                return;

            // When both rooms are still in one group, GetCrrCombineList returns equal lists and no
            // links are cleared.
            if (srcCrrs.SequenceEqual(targetCrrs) == true) 
                return;

            // Two calls are needed because the CRRs on each side hold rows for the other side's RC
            // inputs.
            SplitRcPorts(srcCrrs, targetCrrs);
            SplitRcPorts(targetCrrs, srcCrrs);       
        }

        /// <summary>
        /// For every CRR in srcCrrs, turns off the column 0 cross point of each RCMicsIn,
        /// RCPreMicsIn or RCNonMicsIn input whose port room is in targetCrrs. Room numbers without
        /// a CRR are skipped.
        /// </summary>
        private void SplitRcPorts(List<int> srcCrrs, List<int> targetCrrs)
        {
            foreach (var currRoomNumber in srcCrrs)
            {
                var currCrr = FindCrrByRoomNumber(currRoomNumber);

                if (currCrr == null)
                    continue;

                for (int leftIndex = currCrr.FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCMicsIn) - RcLeftPorts.Count; leftIndex < currCrr.CountOfCrrMatrixInput; leftIndex++)
                {
                    var currLeftPortInfo = currCrr.GetCrrMatrixInputInfo(leftIndex);
                    if (currLeftPortInfo == null)
                        continue;

                    // This inner loop works as a membership test of the port's room in targetCrrs.
                    foreach (var targetRoomNumber in targetCrrs)
                    {
                        if (targetRoomNumber != currLeftPortInfo.RoomNumber)
                            continue;

                        if (currLeftPortInfo.PortType == CrrPortType.RCMicsIn ||
                            currLeftPortInfo.PortType == CrrPortType.RCPreMicsIn ||
                            currLeftPortInfo.PortType == CrrPortType.RCNonMicsIn)
                        {
                            var crossPointPropName = PROP_CRR_MATRIX_CROSS_POINT + (leftIndex + 1) + "_0";

                            if (currCrr.TryGetProperty(crossPointPropName, out var crossPointProp))
                            {
                                crossPointProp.SetValue(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a copy of the last group in vales that contains roomNumber, or an empty list
        /// when no group contains it.
        /// </summary>
        private List<int> GetCrrCombineList(int roomNumber, int[][] vales)
        {
            var numbers = new List<int>();
            foreach (var val in vales)
            {
                if (val.Any(v => v == roomNumber))
                    numbers = val.ToList();
            }
            return numbers;
        }

        /// <summary>
        /// Flattens every room that takes part in any combination into one list without duplicates,
        /// in order of first appearance; walls (1,2), (2,3) and (5,6) give 1, 2, 3, 5, 6. Unlike
        /// GetCombineRoomLists, it does not keep the groups apart.
        /// </summary>
        public List<int> GetCombineRoomNumbers(string roomCombineProp)
        {
            var combinedValues = GetListOfCombinedWalls(roomCombineProp);
            var numbers = new List<int>();

            if (combinedValues.Any())
            {
                foreach (var v in combinedValues)
                {
                    if (numbers.Contains(v.Item1) == false)
                        numbers.Add(v.Item1);

                    if (numbers.Contains(v.Item2) == false)
                        numbers.Add(v.Item2);
                }
            }

            return numbers;
        }

        /// <summary>
        /// Depth-first walk over the wall pairs that collects every room connected to targetNo into
        /// numbers, which is filled in place and also returned. targetNo is added only when some
        /// wall names it, and a neighbour already in the list is not visited again, which stops
        /// cycles. With walls (1,2), (2,3), (5,6) and target 1, the walk adds 1, recurses to 2 and
        /// then 3, and returns 1, 2, 3.
        /// </summary>
        public static List<int> GetCombineRoomNumbers(int targetNo, Tuple<int, int>[] combinedValues, List<int> numbers)
        {
            var nums = numbers;

            foreach (var wall in combinedValues)
            {
                if (targetNo == wall.Item1)
                {
                    if (nums.Contains(targetNo) == false)
                        nums.Add(targetNo);

                    if (nums.Contains(wall.Item2) == false)
                        GetCombineRoomNumbers(wall.Item2, combinedValues, nums);
                }

                if (targetNo == wall.Item2)
                {
                    if (nums.Contains(targetNo) == false)
                        nums.Add(targetNo);

                    if (nums.Contains(wall.Item1) == false)
                        GetCombineRoomNumbers(wall.Item1, combinedValues, nums);
                }
            }
            return nums;
        }

        /// <summary>
        /// Uses the node's current PROP_ROOM_COMBINE value.
        /// </summary>
        public List<CRR> GetCombinedCrrs()
        {
            return GetCombinedCrrs(GetPropertyValue(PROP_ROOM_COMBINE).ToString());
        }

        /// <summary>
        /// Returns the CRR nodes of every combined group that contains this node's room number,
        /// this node included. The combine text is first normalised into bracket groups by
        /// GetCombineRoomBrackets.
        /// </summary>
        public List<CRR> GetCombinedCrrs(string roomCombineProp)
        {
            var combinedCrrs = new List<CRR>();

            foreach (var combineRoom in Utility.GetStringEnclosedInBrackets(Utility.ShapeAllPartitioned(GetCombineRoomBrackets(roomCombineProp)), "[", "]"))
            {
                // The separator is the first of '+', '-', '=', '|' and '/' found in the group,
                // checked in that order; if none is found, a comma is used.
                char separator = ',';

                if (combineRoom.Contains("+"))
                    separator = '+';
                else if (combineRoom.Contains("-"))
                    separator = '-';
                else if (combineRoom.Contains("="))
                    separator = '=';
                else if (combineRoom.Contains("|"))
                    separator = '|';
                else if (combineRoom.Contains("/"))
                    separator = '/';

                // int.Parse throws on any part that is not a whole number.
                var roomNumbers = combineRoom.Split(separator).Select(int.Parse).ToArray();

                // CRRs already collected are skipped, so a room that appears in two groups is
                // added only once.
                if (roomNumbers.Contains((int)GetPropertyValue(PROP_ROOM_NUMBER)))
                    combinedCrrs.AddRange(roomNumbers.Select(number => FindCrrByRoomNumber(number)).ToList().Where(crr => !combinedCrrs.Contains(crr)));

            }

            return combinedCrrs;
        }

        /// <summary>
        /// Groups rooms into connected combinations. For each wall it collects the rooms reachable
        /// from both ends, merges them into an existing group that shares any room, and otherwise
        /// starts a new group. Walls (1,2), (2,3) and (5,6) give groups 1, 2, 3 and 5, 6. The
        /// second wall yields 2, 1, 3, which overlaps the first group and adds nothing new.
        /// </summary>
        public static List<List<int>> GetCombineRoomLists(string roomCombineProp)
        {
            var combineRoomLists = new List<List<int>>();

            var combinedValues = GetListOfCombinedWalls(roomCombineProp);
            foreach (var v in combinedValues)
            {
                List<int> newList = new List<int>();
                bool isExist = false;

                List<int> tempList = new List<int>();

                tempList = GetCombineRoomNumbers(v.Item1, combinedValues, tempList);

                List<int> tempList2 = new List<int>();

                tempList2 = GetCombineRoomNumbers(v.Item2, combinedValues, tempList2);


                // A match stores a reference to the existing list, so the merge below extends that
                // group in place.
                foreach (var roomNumberList in combineRoomLists)
                {
                    if (tempList.Any(val => roomNumberList.Contains(val)))
                    {
                        newList = roomNumberList;
                        isExist = true;

                    }
                    if (!isExist)
                    {
                        foreach (var value in tempList2)
                        {
                            if (roomNumberList.Contains(value))
                            {
                                newList = roomNumberList;
                                isExist = true;
                            }
                        }
                    }
                }

                foreach (var value in tempList)
                {
                    if (!newList.Contains(value))
                        newList.Add(value);
                }

                foreach (var value in tempList2)
                {
                    if (!newList.Contains(value))
                        newList.Add(value);
                }

                // Only a wall that matched no existing group adds a new list.
                if (!isExist)
                    combineRoomLists.Add(newList);
            }

            return combineRoomLists;
        }

        /// <summary>
        /// Renders groups as bracketed, comma-separated numbers; groups 1, 2, 3 and 5, 6 become
        /// "[1,2,3][5,6]", and no groups give an empty string.
        /// </summary>
        public static string GetCombineRoomBrackets(List<List<int>> combineRoomLists)
        {
            var v = string.Empty;

            foreach (var roomNumbers in combineRoomLists)
            {
                var value = roomNumbers.ConvertAll(x => x.ToString());
                v += "[" + string.Join(",", value) + "]";
            }
            return v;
        }

        /// <summary>
        /// Normalises raw room-combine text into bracket form, grouping connected rooms first.
        /// </summary>
        public static string GetCombineRoomBrackets(string roomCombineProp)
        {
            return GetCombineRoomBrackets(GetCombineRoomLists(roomCombineProp));
        }

        /// <summary>
        /// Tells whether this node's room is combined with targetRoomNumber; numbers below 1 always
        /// give false. Otherwise it keeps only the bracket groups containing '+' and requires one
        /// of them to contain both room numbers as text.
        /// </summary>
        private bool IsCombine(int targetRoomNumber)
        {
            if (targetRoomNumber < 1)
                return false;

            return Utility.GetStringEnclosedInBrackets(Utility.ShapeAllPartitioned(GetCombineRoomBrackets(GetPropertyValue(PROP_ROOM_COMBINE).ToString())), "[", "]").Where(val => val.Contains("+")).ToArray().Any(value => value.Contains(targetRoomNumber.ToString()) && value.Contains(GetPropertyValue(PROP_ROOM_NUMBER).ToString()));
        }
        #endregion
    }
}
