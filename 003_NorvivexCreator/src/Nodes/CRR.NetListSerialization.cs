/*
 * Converts a CRR node's settings to and from netlist text. SerializeNetList builds one path per
 * property: the node's own path, then ">index" segments, then "=value". It picks the shape of that
 * path from the property name. SerializePropertyValueToNetList and
 * DeserializePropertyValueFromNetList convert boolean source, enable and mode flags to letter
 * codes and back. Everything else goes to the base class. The private RC group and voice-lift
 * helpers and SerializeCrrMatrixViewToNetList each write a section of a colon-separated,
 * brace-nested block. DeserializeNetList splits that block on colons and reads the sections back
 * by position, so both sides must keep the same field order.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable
    {
        /// <summary>
        /// The result always starts from the parameterless SerializeNetList(), the node's own path,
        /// and each branch appends to it or replaces it. A property with neither netlist index
        /// yields empty text. Example: a master-volume property with NetListIndex1 "1",
        /// NetListIndex2 "0" and a value gives "&lt;node&gt;&gt;1&gt;0=&lt;value&gt;". When val is
        /// null, the path is returned without any "=" part.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (property == null) return string.Empty;
            if (property.NetListIndex1 == null && property.NetListIndex2 == null) return string.Empty;

            string netListTxt = SerializeNetList();

            // Plain level, mute, attenuation and advanced-mode properties take this branch. The
            // numbered telecon names are matched with anchored patterns, so "PROP_TELECON_LEVEL"
            // followed only by digits qualifies. Each index that is present is appended in order,
            // then the value is converted through SerializePropertyValueToNetList, which turns
            // advanced mode into "A" or "N".
            if (Regex.IsMatch(property.Name, $"^{PROP_TELECON_LEVEL}[0-9]+$") || Regex.IsMatch(property.Name, $"^{PROP_TELECON_MUTE}[0-9]+$") ||
                property.Name.Equals(PROP_MASTER_VOLUME) || property.Name.Equals(PROP_MASTER_MUTE) || property.Name.Equals(PROP_MIC_MIX_LEVEL) || property.Name.Equals(PROP_MIC_MIX_MUTE) ||
                property.Name.Equals(PROP_PREAEC_MICS_LEVEL) || property.Name.Equals(PROP_PREAEC_MICS_MUTE) || property.Name.Equals(PROP_PROGRAM_MIX_LEVEL) || property.Name.Equals(PROP_PROGRAM_MIX_MUTE) ||
                property.Name.Equals(PROP_PROGRAM_LEVEL) || property.Name.Equals(PROP_PROGRAM_MUTE)
                || property.Name.Equals(PROP_ATTENUATION) || property.Name.Equals(PROP_ADVANCED_MODE))
            {
                if (property.NetListIndex1 != null) netListTxt += $">{property.NetListIndex1}";
                if (property.NetListIndex2 != null) netListTxt += $">{property.NetListIndex2}";
                if (val != null) netListTxt += $"={SerializePropertyValueToNetList(property, val)}";
            }
            else if (property.Name.Equals(PROP_ROOM_COMBINE))
            {
                if (property.NetListIndex1 != null) netListTxt += $">{property.NetListIndex1}";
                if (property.NetListIndex2 != null) netListTxt += $">{property.NetListIndex2}";
                // An empty room-combine value is sent as "N". A null value is skipped as in the
                // other branches.
                if (val != null && val.ToString().Equals(string.Empty)) val = "N";
                // The room-combine value is written with ToString() as is, not through
                // SerializePropertyValueToNetList.
                if (val != null) netListTxt += $"={val}";
            }
            else if (Regex.IsMatch(property.Name, $"^{PropCrossPointActive}[0-9]+_[0-9]+$") || Regex.IsMatch(property.Name, $"^{PropCrossPointLevel}[0-9]+_[0-9]+$"))
            {
                if (property.NetListIndex1 != null) netListTxt += $">{property.NetListIndex1}";
                // Both prefixes are stripped before splitting on '_', so tokens[0] is the input
                // number and tokens[1] is the output number. The regex check above ensures both
                // tokens are digits.
                string[] nameTokens = property.Name.Replace(PropCrossPointActive, string.Empty).Replace(PropCrossPointLevel, string.Empty).Split('_');
                int inCounter = int.Parse(nameTokens[0]);
                int outCounter = int.Parse(nameTokens[1]);
                netListTxt += ">";
                netListTxt += $"({inCounter},{outCounter})";
                if (val != null) netListTxt += $"={SerializePropertyValueToNetList(property, val)}";
            }
            else if (Regex.IsMatch(property.Name, $"^{PROP_CRR_MATRIX_CROSS_POINT}[0-9]+_[0-9]+$") || Regex.IsMatch(property.Name, $"^{PROP_CRR_MATRIX_LEVEL}[0-9]+_[0-9]+$"))
            {
                // CRR matrix properties use the same "(in,out)" form, but output 0 is filtered
                // before anything is appended.
                if (property.NetListIndex1 != null) netListTxt += $">{property.NetListIndex1}";
                string[] nameTokens = property.Name.Replace(PROP_CRR_MATRIX_CROSS_POINT, string.Empty).Replace(PROP_CRR_MATRIX_LEVEL, string.Empty).Split('_');
                int inCounter = int.Parse(nameTokens[0]);
                int outCounter = int.Parse(nameTokens[1]);

                bool writeToNetList = true;
                // Only RC mics inputs are written for the first output
                if (outCounter == 0)
                {
                    // An output-0 entry is kept only when the input is 1 or higher, NetListIndex1
                    // is "5" and the zero-based input info reports an RC mics, RC pre-mics or RC
                    // non-mics port. Example: a cross-point name ending in "3_0" checks
                    // GetCrrMatrixInputInfo(2). An output-0 entry whose NetListIndex1 is not 5 is
                    // always dropped. When the input info is null, the entry is kept.
                    if (inCounter > 0 && property.NetListIndex1 != null && int.Parse(property.NetListIndex1).Equals(5))
                    {
                        var crrInputInfo = GetCrrMatrixInputInfo(inCounter - 1);
                        if (crrInputInfo != null) writeToNetList = crrInputInfo.PortType.Equals(CrrPortType.RCMicsIn) || crrInputInfo.PortType.Equals(CrrPortType.RCPreMicsIn) || crrInputInfo.PortType.Equals(CrrPortType.RCNonMicsIn);
                    }
                    else writeToNetList = false;
                }

                if (writeToNetList)
                {
                    netListTxt += ">";
                    netListTxt += $"({inCounter},{outCounter})";
                    if (val != null) netListTxt += $"={SerializePropertyValueToNetList(property, val)}";
                }
                else
                    netListTxt = string.Empty;
            }
            else
            {
                // Properties in section 0 with a second index of 6 or below produce no per-input
                // lines. Both indexes are parsed only when both are set.
                if (property.NetListIndex1 != null && property.NetListIndex2 != null && int.Parse(property.NetListIndex1).Equals(0) && int.Parse(property.NetListIndex2) <= 6)
                    return string.Empty;

                // Any other property is expanded into one entry for each input from 1 to
                // InputCount - 1, with the input number standing where NetListIndex1 would be.
                // Example: InputCount 3, NetListIndex2 "7" and value v give
                // "<node>>1>7=v;<node>>2>7=v". If InputCount is 1 or less, the loop adds nothing
                // and only the node path is returned.
                string refCountOfMicDesc = string.Empty;
                for (int i = 1; i < InputCount; i++)
                {
                    // When NetListIndex1 is null, an entry gets neither the node path nor the
                    // input number, only its index and value parts.
                    if (property.NetListIndex1 != null) refCountOfMicDesc += $"{SerializeNetList()}>{i}";
                    if (property.NetListIndex2 != null) refCountOfMicDesc += $">{property.NetListIndex2}";
                    if (val != null) refCountOfMicDesc += $"={SerializePropertyValueToNetList(property, val)}";
                    refCountOfMicDesc += ";";
                }
                // Drops the trailing ';'.
                if (refCountOfMicDesc.Length > 0) netListTxt = refCountOfMicDesc.Remove(refCountOfMicDesc.Length - 1, 1);
            }

            return netListTxt;
        }

        /// <summary>
        /// Matching is by name prefix, so numbered variants of a source property share its mapping.
        /// In the listed branches a non-bool value yields empty text. Names that match none of the
        /// prefixes go to the base class.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null) return string.Empty;
            string propName = property.Name;
            string netListTxt = string.Empty;

            if (propName.StartsWith(PROP_RM_NONMIC_SRC))
            {
                if (val is bool)
                    netListTxt = (bool)val ? "S" : "M";
            }
            else if (propName.StartsWith(PROP_PRG_SRC))
            {
                // The program source depends on this node's own PROP_PRG_ENABLE, read through
                // GetProperty. When the program is disabled, "N" is written whatever val holds.
                // DeserializeNetList reverses this: on "N" it clears the enable flag and sets the
                // source from "S".
                if ((bool)GetProperty(PROP_PRG_ENABLE).GetValue())
                {
                    if (val is bool)
                        netListTxt = (bool)val ? "S" : "M";
                }
                else
                    netListTxt = "N";
            }
            else if (propName.StartsWith(PROP_FRONT_SRC))
            {
                // The front source follows the same rule as the program source, but uses the
                // node's PROP_FRONT_ENABLE.
                if ((bool)GetProperty(PROP_FRONT_ENABLE).GetValue())
                {
                    if (val is bool)
                        netListTxt = (bool)val ? "S" : "M";
                }
                else
                    netListTxt = "N";
            }
            else if (propName.StartsWith(PROP_AECREF_SPEAKER_ZONE))
            {
                // The AEC reference zone writes "1" for false. The reader maps only "S" to true,
                // so "1" reads back as false.
                if (val is bool)
                    netListTxt = (bool)val ? "S" : "1";
            }
            else if (propName.StartsWith(PROP_ADVANCED_MODE))
            {
                // Advanced mode is "A" when set and "N" otherwise. The reader maps only "A" to
                // true.
                if (val is bool)
                    netListTxt = (bool)val ? "A" : "N";
            }
            else
            {
                netListTxt = base.SerializePropertyValueToNetList(property, val);
            }
            return netListTxt;
        }

        /// <summary>
        /// Group number 0 means the node is in no group and yields an empty name. Other numbers are
        /// 1-based indexes into IDEForm.Instance.RCProjectGroups. Example: group 2 reads
        /// RCProjectGroups[1].LabelString.
        /// </summary>
        private string GetRcGroupName()
        {
            int idFor = (int)GetProperty(PROP_RC_GROUP_NUMBER).GetValue();

            if (idFor == 0) return string.Empty;

            return IDEForm.Instance.RCProjectGroups[idFor - 1].LabelString;
        }

        /// <summary>
        /// In an RC group, this writes "{group,\"name\",room," followed by one
        /// "mic,nonMic,\"roomName\"" triple per room and a closing "},". Example with two rooms:
        /// {1,"G",2,P,S,"A",N,M,"B"},. That makes 3 + 3 × rooms fields, which DeserializeNetList
        /// relies on. Outside a group, only the non-mic source is written, followed by a comma.
        /// </summary>
        private string SerializeRCGroupsToNetList(CreatorPropertyCollection properties)
        {
            string rcGroupNetListText = string.Empty;
            if (CrrInRcGroup(this))
            {
                rcGroupNetListText += "{";

                // The group and room numbers come from the passed collection when it has them,
                // otherwise from the node's own properties.
                rcGroupNetListText += FindProperty(properties, PROP_RC_GROUP_NUMBER) != null ? $"{SerializePropertyValueToNetList(FindProperty(properties, PROP_RC_GROUP_NUMBER))}," : $"{SerializePropertyValueToNetList(GetProperty(PROP_RC_GROUP_NUMBER))},";
                rcGroupNetListText += $"\"{GetRcGroupName()}\",";
                rcGroupNetListText += FindProperty(properties, PROP_ROOM_NUMBER) != null ? $"{SerializePropertyValueToNetList(FindProperty(properties, PROP_ROOM_NUMBER))}," : $"{SerializePropertyValueToNetList(GetProperty(PROP_ROOM_NUMBER))},";

                // Rooms are numbered from 1 to the highest room number among the CRRs returned. A
                // room number that no CRR holds is written with the defaults N, X and an empty
                // name.
                List<CRR> crrs = GetCrrsInSameRcGroup(this, true);
                int maxRoomNumber = FindMaxRoomNumber(crrs);
                for (int roomNumber = 1; roomNumber <= maxRoomNumber; roomNumber++)
                {
                    string containsMic = "N";
                    string nonMic = "X";
                    string roomName = string.Empty;
                    foreach (var crrNode in crrs)
                    {
                        int orderNumber = (int)crrNode.GetProperty(PROP_ROOM_NUMBER).GetValue();
                        if (roomNumber == orderNumber)
                        {
                            // "P" marks a room whose CRR has at least one actual mic, and "N"
                            // marks one with none. The non-mic source and room name are read from
                            // that CRR's own properties, not from the collection passed in.
                            containsMic = (0 < crrNode.ActualCountOfMic) ? "P" : "N";
                            nonMic = SerializePropertyValueToNetList(FindProperty(crrNode.Properties, PROP_RM_NONMIC_SRC));
                            roomName = SerializePropertyValueToNetList(FindProperty(crrNode.Properties, PROP_ROOM_NAME));
                            break;
                        }
                    }
                    // Commas go only between rooms. The comma after this node's room number was
                    // already written above.
                    if (roomNumber != 1) rcGroupNetListText += ",";

                    rcGroupNetListText += $"{containsMic},{nonMic},\"{roomName}\"";
                }

                rcGroupNetListText += "},";
            }
            else
            {
                rcGroupNetListText += $"{SerializePropertyValueToNetList(FindProperty(properties, PROP_RM_NONMIC_SRC))},";
            }

            return rcGroupNetListText;
        }

        /// <summary>
        /// Writes two sections, ":{...}" for cross-point active and ":{...}" for cross-point level.
        /// Each section holds one "{...}" group per output from 1 to CountOfMatrixOutput, with
        /// input fields 1 to CountOfMatrixInput joined by commas. Groups sit side by side without a
        /// separator, as in "{a,b}{c,d}". With no outputs, the result is ":{}:{}".
        /// </summary>
        private string SerializeVoiceLiftsToNetList(CreatorPropertyCollection properties)
        {
            string voiceLiftsNetListText = string.Empty;

            voiceLiftsNetListText += ":{";
            if (CountOfMatrixOutput > 0)
            {
                for (int outCounter = 1; outCounter <= CountOfMatrixOutput; outCounter++)
                {
                    voiceLiftsNetListText += "{";
                    for (int inCounter = 1; inCounter <= CountOfMatrixInput; inCounter++)
                    {
                        // The input right after the last actual mic gets a fixed placeholder,
                        // without any property lookup, when its speaker-matrix entry is not
                        // browsable. Example: with ActualCountOfMic 4, input 5 is checked with
                        // GetSpeakerMatrixPropertyBrowsable(4) and written as "O".
                        if (inCounter == ActualCountOfMic + 1 && !GetSpeakerMatrixPropertyBrowsable(inCounter - 1))
                        {
                            voiceLiftsNetListText += "O,";
                            continue;
                        }

                        voiceLiftsNetListText += $"{SerializePropertyValueToNetList(FindProperty(properties, PropCrossPointActive + inCounter + "_" + outCounter))},";
                    }

                    // This removes the comma after the last input so the group closes cleanly.
                    if (voiceLiftsNetListText.EndsWith(",")) voiceLiftsNetListText = voiceLiftsNetListText.Remove(voiceLiftsNetListText.Length - 1, 1);

                    voiceLiftsNetListText += "}";
                }
            }
            voiceLiftsNetListText += "}";

            voiceLiftsNetListText += ":{";
            if (CountOfMatrixOutput > 0)
            {
                for (int outCounter = 1; outCounter <= CountOfMatrixOutput; outCounter++)
                {
                    voiceLiftsNetListText += "{";
                    for (int inCounter = 1; inCounter <= CountOfMatrixInput; inCounter++)
                    {
                        if (inCounter == ActualCountOfMic + 1 && !GetSpeakerMatrixPropertyBrowsable(inCounter - 1))
                        {
                            // In the level section the same input's placeholder is "0.0".
                            voiceLiftsNetListText += "0.0,";
                            continue;
                        }
                        voiceLiftsNetListText += $"{SerializePropertyValueToNetList(FindProperty(properties, PropCrossPointLevel + inCounter + "_" + outCounter))},";
                    }

                    if (voiceLiftsNetListText.EndsWith(",")) voiceLiftsNetListText = voiceLiftsNetListText.Remove(voiceLiftsNetListText.Length - 1, 1);

                    voiceLiftsNetListText += "}";
                }
            }
            voiceLiftsNetListText += "}";

            return voiceLiftsNetListText;
        }

        /// <summary>
        /// The cross-point section covers outputs 0 to CountOfCrrMatrixOutput - 1, but defaultSet
        /// leaves out output 0. The level section covers only outputs 1 and up. A property absent
        /// from the collection adds no field at all, while a non-browsable one adds an empty field.
        /// Example: three inputs with input 2 hidden give "{v1,,v3}". When reading back,
        /// DeserializeNetList keeps the current value for an empty cross-point field.
        /// </summary>
        public string SerializeCrrMatrixViewToNetList(CreatorPropertyCollection properties, bool defaultSet)
        {
            string crrMatrixNetListText = string.Empty;
            crrMatrixNetListText += ":{";
            if (CountOfCrrMatrixOutput > 0)
            {
                for (int outCounter = 0; outCounter < CountOfCrrMatrixOutput; outCounter++)
                {
                    if (defaultSet && outCounter == 0) continue;

                    crrMatrixNetListText += "{";
                    for (int inCounter = 1; inCounter <= CountOfCrrMatrixInput; inCounter++)
                    {
                        CreatorProperty crossPointProp = FindProperty(properties, PROP_CRR_MATRIX_CROSS_POINT + inCounter + "_" + outCounter);
                        if (crossPointProp == null) continue;
                        crrMatrixNetListText += crossPointProp.Browsable ? $"{SerializePropertyValueToNetList(crossPointProp)}," : $",";
                    }

                    if (crrMatrixNetListText.EndsWith(",")) crrMatrixNetListText = crrMatrixNetListText.Remove(crrMatrixNetListText.Length - 1, 1);

                    crrMatrixNetListText += "}";
                }
            }
            crrMatrixNetListText += "}";

            crrMatrixNetListText += ":{";
            if (CountOfCrrMatrixOutput > 0)
            {
                for (int outCounter = 1; outCounter < CountOfCrrMatrixOutput; outCounter++)
                {
                    crrMatrixNetListText += "{";
                    for (int inCounter = 1; inCounter <= CountOfCrrMatrixInput; inCounter++)
                    {
                        CreatorProperty levelProp = FindProperty(properties, PROP_CRR_MATRIX_LEVEL + inCounter + "_" + outCounter);
                        if (levelProp == null) continue;
                        crrMatrixNetListText += levelProp.Browsable ? $"{SerializePropertyValueToNetList(levelProp)}," : $",";
                    }

                    if (crrMatrixNetListText.EndsWith(",")) crrMatrixNetListText = crrMatrixNetListText.Remove(crrMatrixNetListText.Length - 1, 1);

                    crrMatrixNetListText += "}";
                }
            }
            crrMatrixNetListText += "}";

            return crrMatrixNetListText;
        }

        /// <summary>
        /// Both of the first two indexes are required, and NetListIndex1 must parse as an integer.
        /// For sections 3 and 4, NetListIndex2 is an "(in,out)" pair matched against speaker-matrix
        /// names. For sections 5 and 6, it is matched against CRR matrix names. Example: ("5",
        /// "(2,0)") finds the property with NetListIndex1 "5" whose name ends in "2_0". Every other
        /// section compares NetListIndex2 exactly.
        /// </summary>
        public override CreatorProperty FindProperty(string netListIndex1, string netListIndex2 = null, string netlistIndex3 = null)
        {
            if (netListIndex1 == null || netListIndex2 == null) return null;

            List<CreatorProperty> sameNetListIndex1PropList = Properties.Where(property => property.NetListIndex1 == netListIndex1).ToList();
            int idx1 = int.Parse(netListIndex1);
            if (idx1 == 3 || idx1 == 4)
            {
                string[] matrixIdx = netListIndex2.Replace("(", string.Empty).Replace(")", string.Empty).Split(',');
                int inCounter = int.Parse(matrixIdx[0]);
                int outCounter = int.Parse(matrixIdx[1]);

                // The name test accepts either the active or the level prefix, so the
                // NetListIndex1 filter above is what separates the two kinds.
                return sameNetListIndex1PropList.FirstOrDefault(property => property.Name == $"{PropCrossPointActive}{inCounter}_{outCounter}" || property.Name == $"{PropCrossPointLevel}{inCounter}_{outCounter}");
            }

            if (idx1 == 5 || idx1 == 6)
            {
                string[] matrixIdx = netListIndex2.Replace("(", string.Empty).Replace(")", string.Empty).Split(',');
                int inCounter = int.Parse(matrixIdx[0]);
                int outCounter = int.Parse(matrixIdx[1]);

                return sameNetListIndex1PropList.FirstOrDefault(property => property.Name == $"{PROP_CRR_MATRIX_CROSS_POINT}{inCounter}_{outCounter}" || property.Name == $"{PROP_CRR_MATRIX_LEVEL}{inCounter}_{outCounter}");
            }

            // Find returns null when nothing in the section has that second index.
            return sameNetListIndex1PropList.Find(prop => prop.NetListIndex2 == netListIndex2);
        }

        /// <summary>
        /// The text is split into sections, and values are set in the writer's field order, mostly
        /// on properties found in the passed collection. The matrix loops take their sizes from the
        /// node's count members rather than from the number of groups in the text.
        /// </summary>
        public override void DeserializeNetList(
            CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null) return;

            //trim the unnecessary text
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

            // Splits the text into sections: node info, level and mute, program and telephone
            // levels, cross-point active, cross-point level, CRR cross point and CRR level. The
            // order must match the writer. A colon inside a quoted group or room name does not
            // split.
            string[] propValueWithTypes = Regex.Split(propValuesNetList, ":(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
            for (int i = 0; i < propValueWithTypes.Length; i++)
            {
                // Only one brace is removed at each end. A matrix section such as "{{a}{b}}"
                // therefore becomes "{a}{b}", keeping its per-output groups.
                if (propValueWithTypes[i].StartsWith("{"))
                    propValueWithTypes[i] = propValueWithTypes[i].Remove(0, 1);
                if (propValueWithTypes[i].EndsWith("}"))
                    propValueWithTypes[i] = propValueWithTypes[i].Remove(propValueWithTypes[i].Length - 1, 1);
            }

            CreatorProperty creatorProp = null;
            // Set properties for node info
            int contentIdx = 0;
            // Node-info fields are read by position with contentIdx, in this order: mic count,
            // telecon sources, program, room info, room combine, front, voice-lift count, aux
            // sources, AEC reference zone, advanced mode and attenuation.
            string[] contentInfo = Utility.SplitWithBrackets(propValueWithTypes[contentIdx]);
            int teleConCount = 0;
            int auxCount = 0;

            // Mic Inputs
            creatorProp = FindProperty(properties, PROP_MIC_INPUTS);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            int micCount = int.Parse(contentInfo[contentIdx]);
            contentIdx++;

            // Tele Con Inputs
            string[] inputInfo;
            inputInfo = contentInfo[contentIdx].Split(',');
            // The telecon count is the number of comma fields, except that a single empty field
            // means zero. Example: "S,M" gives 2, "S" gives 1 and "" gives 0. The sources then
            // fill PROP_TEL_SRC1 up to that count.
            if (inputInfo.Length <= 1)
            {
                teleConCount = inputInfo[0].Equals(string.Empty) ? 0 : inputInfo.Length;
            }
            else
            {
                teleConCount = inputInfo.Length;
            }
            creatorProp = FindProperty(properties, PROP_TELECON_INPUTS);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, teleConCount.ToString()));
            for (int inputNum = 0; inputNum < teleConCount; inputNum++)
            {
                creatorProp = FindProperty(properties, PROP_TEL_SRC + (inputNum + 1));
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[inputNum]));
            }
            contentIdx++;

            // Program Enable, Source
            inputInfo = contentInfo[contentIdx].Split(',');
            creatorProp = FindProperty(properties, PROP_PRG_ENABLE);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[0]));
            creatorProp = FindProperty(properties, PROP_PRG_SRC);
            // The same first field drives both values. Any value other than "N" enables the
            // program, and "S" versus "M" sets the source. On "N" the source is set as if "S" had
            // been read, since the writer sends "N" in place of the source.
            if (inputInfo[0].Equals("N"))
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, "S"));
            else
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[0]));
            contentIdx++;

            // Room Info
            inputInfo = SplitNetListValues(contentInfo[contentIdx]);
            // More than one field means the RC group form "group,name,room,(mic,nonMic,name)*",
            // where a comma inside a quoted name does not split.
            // The room count is (fields - 3) / 3. The non-mic source of this node's room is at 4 +
            // 3*(room-1); for room 2 that is field 7.
            if (1 < inputInfo.Length)
            {
                creatorProp = FindProperty(properties, PROP_RC_GROUP_NUMBER);
                if (creatorProp != null)
                    creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[0]));
                string groupName = inputInfo[1];
                int roomNumber = inputInfo[2] != string.Empty ? int.Parse(inputInfo[2]) : 0;
                creatorProp = FindProperty(properties, PROP_ROOM_NUMBER);
                if (creatorProp != null)
                    creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[2]));
                creatorProp = FindProperty(properties, PROP_ROOM_COUNT);
                if (creatorProp != null)
                    creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, ((inputInfo.Length - 3) / 3).ToString()));
                creatorProp = FindProperty(properties, PROP_RM_NONMIC_SRC);
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[4 + 3 * (roomNumber - 1)]));
            }
            else
            {
                // A single field means no RC group. Group number, room number and room count are
                // reset to "0", using the node's own properties when the collection lacks them.
                // The one field is the non-mic source.
                creatorProp = FindProperty(properties, PROP_RC_GROUP_NUMBER);
                if (creatorProp == null)
                    creatorProp = GetProperty(PROP_RC_GROUP_NUMBER);
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, "0"));
                creatorProp = FindProperty(properties, PROP_ROOM_NUMBER);
                if (creatorProp == null)
                    creatorProp = GetProperty(PROP_ROOM_NUMBER);
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, "0"));
                creatorProp = FindProperty(properties, PROP_ROOM_COUNT);
                if (creatorProp == null)
                    creatorProp = GetProperty(PROP_ROOM_COUNT);
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, "0"));
                creatorProp = FindProperty(properties, PROP_RM_NONMIC_SRC);
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[0]));
            }
            contentIdx++;


            // Room combine is optional and its text passes to the base converter unchanged.
            creatorProp = FindProperty(properties, PROP_ROOM_COMBINE);
            if (creatorProp != null)
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;

            // Front Enable, Source
            inputInfo = contentInfo[contentIdx].Split(',');
            creatorProp = FindProperty(properties, PROP_FRONT_ENABLE);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[0]));
            creatorProp = FindProperty(properties, PROP_FRONT_SRC);
            // The front field follows the same rule as the program field above.
            if (inputInfo[0].Equals("N"))
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, "S"));
            else
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[0]));
            contentIdx++;

            // VoiceLift count
            creatorProp = FindProperty(properties, PROP_VOICE_LIFT);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            int.Parse(contentInfo[contentIdx]);
            contentIdx++;

            // VoiceLift Sources
            inputInfo = contentInfo[contentIdx].Split(',');
            // The aux count follows the same counting rule as the telecon inputs, with one empty
            // field meaning zero, and fills PROP_AUX_SRC1 onward.
            if (inputInfo.Length <= 1)
            {
                auxCount = inputInfo[0].Equals(string.Empty) ? 0 : inputInfo.Length;
            }
            else
            {
                auxCount = inputInfo.Length;
            }
            creatorProp = FindProperty(properties, PROP_AUX_COUNT);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, auxCount.ToString()));
            for (int inputNum = 0; inputNum < auxCount; inputNum++)
            {
                creatorProp = FindProperty(properties, PROP_AUX_SRC + (inputNum + 1));
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[inputNum]));
            }
            contentIdx++;

            // AEC Reference Speaker Zone
            creatorProp = FindProperty(properties, PROP_AECREF_SPEAKER_ZONE);
            // The last three node-info properties are skipped when the collection lacks them, but
            // contentIdx still advances past their fields.
            if (creatorProp != null)
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;

            // Advanced Mode
            creatorProp = FindProperty(properties, PROP_ADVANCED_MODE);
            if (creatorProp != null)
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;

            // Attenuation
            creatorProp = FindProperty(properties, PROP_ATTENUATION);
            if (creatorProp != null)
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));

            // Set Property format
            contentIdx = 0;
            // The second section holds eight fields, a level then a mute for each of master, mic
            // mix, program mix and pre-AEC mics, in that order.
            contentInfo = Utility.SplitWithBrackets(propValueWithTypes[1]);
            creatorProp = FindProperty(properties, PROP_MASTER_VOLUME);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;
            creatorProp = FindProperty(properties, PROP_MASTER_MUTE);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;
            creatorProp = FindProperty(properties, PROP_MIC_MIX_LEVEL);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;
            creatorProp = FindProperty(properties, PROP_MIC_MIX_MUTE);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;
            creatorProp = FindProperty(properties, PROP_PROGRAM_MIX_LEVEL);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;
            creatorProp = FindProperty(properties, PROP_PROGRAM_MIX_MUTE);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;
            creatorProp = FindProperty(properties, PROP_PREAEC_MICS_LEVEL);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;
            creatorProp = FindProperty(properties, PROP_PREAEC_MICS_MUTE);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;

            // Set Property format
            contentIdx = 0;
            // The third section holds program level and mute, then a level and mute pair for each
            // telecon input counted in section 0. Example: two telecon inputs give six fields.
            contentInfo = Utility.SplitWithBrackets(propValueWithTypes[2]);
            creatorProp = FindProperty(properties, PROP_PROGRAM_LEVEL);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;
            creatorProp = FindProperty(properties, PROP_PROGRAM_MUTE);
            creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
            contentIdx++;

            for (var i = 1; i <= teleConCount; i++)
            {
                creatorProp = FindProperty(properties, PROP_TELECON_LEVEL + i);
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
                contentIdx++;
                creatorProp = FindProperty(properties, PROP_TELECON_MUTE + i);
                creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, contentInfo[contentIdx]));
                contentIdx++;
            }

            // Set CrossPoint properties
            contentIdx = 0;

            // Each output's group is taken from the section by its position, output 1 at index 0.
            contentInfo = Utility.GetStringEnclosedInBrackets(propValueWithTypes[3], "{", "}");

            int propIdx = 0;
            // OutputMatrix
            for (int outCounter = 1; outCounter <= CountOfMatrixOutput; outCounter++)
            {
                // The last speaker-matrix output is skipped when the node's front source is
                // disabled. Groups are read by output number, so skipping one does not shift the
                // others.
                if (outCounter == CountOfMatrixOutput && !(bool)GetProperty(PROP_FRONT_ENABLE).GetValue()) continue;

                inputInfo = contentInfo[outCounter - 1].Split(',');

                // Fields are read by position. propIdx restarts at 0 for each output, so it always
                // equals inCounter - 1.
                for (int inCounter = 1; inCounter <= CountOfMatrixInput; inCounter++)
                {
                    creatorProp = FindProperty(properties, PropCrossPointActive + inCounter + "_" + outCounter);
                    creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[propIdx]));
                    propIdx++;
                }
                propIdx = 0;
            }

            contentInfo = Utility.GetStringEnclosedInBrackets(propValueWithTypes[4], "{", "}");

            propIdx = 0;
            // OutputMatrix
            for (int outCounter = 1; outCounter <= CountOfMatrixOutput; outCounter++)
            {
                if (outCounter == CountOfMatrixOutput && !(bool)GetProperty(PROP_FRONT_ENABLE).GetValue()) continue;

                inputInfo = contentInfo[outCounter - 1].Split(',');

                for (int inCounter = 1; inCounter <= CountOfMatrixInput; inCounter++)
                {
                    creatorProp = FindProperty(properties, PropCrossPointLevel + inCounter + "_" + outCounter);
                    creatorProp.SetValue(DeserializePropertyValueFromNetList(creatorProp, inputInfo[propIdx]));
                    propIdx++;
                }
                propIdx = 0;
            }

            // Set CrrMatrix properties
            contentInfo = Utility.GetStringEnclosedInBrackets(propValueWithTypes[5], "{", "}");

            propIdx = 0;
            // OutputMatrix
            for (int outCounter = 0; outCounter < CountOfCrrMatrixOutput; outCounter++)
            {
                // CRR cross points start at output 0, so group index and output number match. An
                // empty field keeps the property's current value, and a null result from
                // conversion leaves the property unchanged.
                inputInfo = contentInfo[outCounter].Split(',');

                for (int inCounter = 1; inCounter <= CountOfCrrMatrixInput; inCounter++)
                {
                    creatorProp = FindProperty(properties, PROP_CRR_MATRIX_CROSS_POINT + inCounter + "_" + outCounter);
                    object propValue = inputInfo[propIdx].Equals(string.Empty) ? creatorProp.GetValue() : DeserializePropertyValueFromNetList(creatorProp, inputInfo[propIdx]);
                    if (propValue != null) creatorProp.SetValue(propValue);
                    propIdx++;
                }
                propIdx = 0;
            }

            contentInfo = Utility.GetStringEnclosedInBrackets(propValueWithTypes[6], "{", "}");

            propIdx = 0;
            // OutputMatrix
            for (int outCounter = 1; outCounter < CountOfCrrMatrixOutput; outCounter++)
            {
                inputInfo = contentInfo[outCounter - 1].Split(',');

                for (int inCounter = 1; inCounter <= CountOfCrrMatrixInput; inCounter++)
                {
                    creatorProp = FindProperty(properties, PROP_CRR_MATRIX_LEVEL + inCounter + "_" + outCounter);
                    object propValue = DeserializePropertyValueFromNetList(creatorProp, inputInfo[propIdx]);
                    if (propValue != null) creatorProp.SetValue(propValue);
                    propIdx++;
                }
                propIdx = 0;
            }
        }

        /// <summary>
        /// Returns null for a null property or text, and the CRR matrix loops skip null results.
        /// Sources map "S" to true and anything else to false. Enables map anything but "N" to
        /// true. Source and enable names match by prefix, so numbered sources are included. AEC
        /// reference zone and advanced mode must match exactly and read "S" and "A" as true. All
        /// other names go to the base class.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            if (property == null || netListVal == null) return null;

            string propName = property.Name;

            if (propName.StartsWith(PROP_TEL_SRC) || propName.StartsWith(PROP_PRG_SRC) || propName.StartsWith(PROP_AUX_SRC) || propName.StartsWith(PROP_FRONT_SRC) || propName.StartsWith(PROP_RM_NONMIC_SRC))
            {
                return netListVal.Equals("S");
            }
            else if (propName.StartsWith(PROP_PRG_ENABLE) || propName.StartsWith(PROP_FRONT_ENABLE))
            {
                return !netListVal.Equals("N");
            }
            else if (propName.Equals(PROP_AECREF_SPEAKER_ZONE))
            {
                return netListVal.Equals("S");
            }
            else if (propName.Equals(PROP_ADVANCED_MODE))
            {
                return netListVal.Equals("A");
            }
            else
            {
                return base.DeserializePropertyValueFromNetList(property, netListVal);
            }
        }
    }
}
