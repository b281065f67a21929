/*
 * Works out default values, visibility and index mapping for two routing grids held by the CRR
 * node: a CRR matrix whose ports come from GetCrrMatrixInputInfo and GetCrrMatrixOutputInfo, and a
 * speaker matrix whose rows and columns are laid out here from node counts and enable flags.
 * Crosspoints are stored as node properties whose names join a prefix with one-based input and
 * output numbers, as in prefix + "3_2", so most methods turn zero-based indices into such names
 * and read them through GetProperty. GetSpeakerMatrixInputInfo and GetSpeakerMatrixOutputInfo walk
 * mic, program and far-end rows, then overhead and front columns, in a fixed order.
 * FindInputIndexForSpeakerMatrix and FindOutputIndexForSpeakerMatrix compute those same positions
 * by arithmetic instead of scanning. The Find… lookups map CRR ports onto speaker ports, and the
 * AreEqual… checks compare one speaker crosspoint with the one to four CRR crosspoints tied to it.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable
    {
        #region public methods

        /// <summary>
        /// Gets CRRMatirx(Target Matrix) CrosPoint Default Value(crossPoint)
        /// CrrMatrix - to - CrrMatrix.
        /// </summary>
        /// <param name="inIndex">Input Index of CrrMatrix</param>
        /// <param name="outIndex">Output Index of CrrMatrix</param>
        /// <returns></returns>
        private bool GetDefaultValueForCrrMatrixCrossPoint(int inIndex, int outIndex)
        {
            // Both ends are resolved first, because every rule below reads port type, type index,
            // source type, channel or room number from these two records.
            CrrIOInfo crrInputInfo = GetCrrMatrixInputInfo(inIndex);
            CrrIOInfo crrOutputInfo = GetCrrMatrixOutputInfo(outIndex);

            //Check CrrInputInfo and CrrOutputInfo for null
            if (null == crrInputInfo || crrOutputInfo == null)
            {
                // A missing port on either side means the crosspoint has no default and starts
                // off.
                return false;
            }

            // Check the Input and Output port for the same index.
            if (crrInputInfo.PortType == CrrPortType.FarEndIn && crrOutputInfo.PortType == CrrPortType.FarEndOut)
            {
                // A far-end input never defaults onto the far-end output with the same type index,
                // so a far end is not routed back to itself. Far-end ports with different type
                // indices fall through to the rules below.
                if (crrInputInfo.TypeIndex == crrOutputInfo.TypeIndex)
                {
                    return false;
                }
            }

            //Check the L & R Stereo Miss match
            // Checking whether source type is SourceSelect or not; if yes do the L&R Swap.
            if (crrInputInfo.SourceType.Equals("S") && crrOutputInfo.SourceType.Equals("S"))
            {
                // When both ends have source type "S", opposite channels (L to R or R to L)
                // default off. Matching channels, and any other source type, continue to the rules
                // below.
                if ((crrInputInfo.Channel.Equals("L") && (crrOutputInfo.Channel.Equals("R"))) ||
                (crrInputInfo.Channel.Equals("R") && (crrOutputInfo.Channel.Equals("L"))))
                {
                    return false;
                }
            }

            // An output whose port type equals the enum's default value is decided by room
            // combining alone. The result is IsCombine for the input's room number, whatever the
            // input port type.
            if (crrOutputInfo.PortType == default(CrrPortType))
            {
                return IsCombine(crrInputInfo.RoomNumber);
            }

            // From here the input port type picks the rule. Each rule first checks the output type
            // against the DefaultOut_ set for that input type.
            if (crrInputInfo.PortType == CrrPortType.MicsMix)
            {
                return DefaultOut_MicMix.Contains(crrOutputInfo.PortType);
            }
            else if (crrInputInfo.PortType == CrrPortType.Mic)
            {
                return DefaultOut_Mic.Contains(crrOutputInfo.PortType);
            }
            else if (crrInputInfo.PortType == CrrPortType.Program) // PRG
            {
                // Program input: outputs outside DefaultOut_Program stay off. For outputs inside
                // it, the front-enable flag and the voicelift count decide. With front enabled, at
                // any voicelift count, overhead speakers (Spkr) are excluded. With front disabled
                // and at least one voicelift, the front Output is excluded. With neither, every
                // listed output is on.
                if (DefaultOut_Program.Contains(crrOutputInfo.PortType))
                {
                    // The flag is read by turning the value into text and passing it to
                    // bool.Parse, which throws unless the text is "true" or "false" in any letter
                    // case.
                    if (bool.Parse(GetProperty(PROP_FRONT_ENABLE).GetValue().ToString()) && 0 < CountOfVoicelift)
                    {
                        return crrOutputInfo.PortType != CrrPortType.Spkr;
                    }
                    else if (bool.Parse(GetProperty(PROP_FRONT_ENABLE).GetValue().ToString()) && CountOfVoicelift == 0)
                    {
                        return crrOutputInfo.PortType != CrrPortType.Spkr;
                    }
                    else if (!bool.Parse(GetProperty(PROP_FRONT_ENABLE).GetValue().ToString()) && 0 < CountOfVoicelift)
                    {
                        return crrOutputInfo.PortType != CrrPortType.Output;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (crrInputInfo.PortType == CrrPortType.FarEndIn) // FarEnd
            {
                // Far-end input uses a similar three-way split, but here the flag is cast straight
                // to bool, so the stored value must be a boxed bool. Front enabled with voicelifts
                // excludes the front Output. Front enabled with no voicelift excludes Spkr. Front
                // disabled with voicelifts excludes Output. Otherwise every output in
                // DefaultOut_FarEndIn is on.
                if (DefaultOut_FarEndIn.Contains(crrOutputInfo.PortType))
                {
                    if ((bool)GetProperty(PROP_FRONT_ENABLE).GetValue() && 0 < CountOfVoicelift)
                    {
                        return (crrOutputInfo.PortType != CrrPortType.Output);
                    }
                    else if ((bool)GetProperty(PROP_FRONT_ENABLE).GetValue() && CountOfVoicelift == 0)
                    {
                        return (crrOutputInfo.PortType != CrrPortType.Spkr);
                    }
                    else if (!(bool)GetProperty(PROP_FRONT_ENABLE).GetValue() && 0 < CountOfVoicelift)
                    {
                        return (crrOutputInfo.PortType != CrrPortType.Output);
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (crrInputInfo.PortType == CrrPortType.RCMicsIn)  // RoomCombine Mic
            {
                // A room-combine mic input is decided only by whether the output type is in
                // DefaultOut_RcMics.
                return DefaultOut_RcMics.Contains(crrOutputInfo.PortType);
            }
            else if (crrInputInfo.PortType == CrrPortType.RCPreMicsIn) // Pre Mic
            {
                // A pre-mic input with no mics (ActualCountOfMic below 1) defaults to exactly one
                // output type. That type is Spkr when voicelifts exist and the front Output
                // otherwise.
                if (1 > ActualCountOfMic)
                {
                    if (0 < CountOfVoicelift)
                    {
                        return (crrOutputInfo.PortType == CrrPortType.Spkr);
                    }
                    else
                    {
                        return (crrOutputInfo.PortType == CrrPortType.Output);
                    }
                }
                else
                {
                    // When mics exist, a Spkr or Output port is on only if the speaker matrix
                    // already routes some mic to an output with the same type and type index.
                    if (crrOutputInfo.PortType == CrrPortType.Spkr || crrOutputInfo.PortType == CrrPortType.Output)
                    {
                        // Names come from every active-crosspoint property except those ending in
                        // "_0". The text after the prefix is split on '_' into one-based input and
                        // output numbers, and one is subtracted from each before lookup. For
                        // example, a name ending in "2_3" checks speaker input 1 and output 2. It
                        // counts only if input 1 is a Mic, output 2 matches this output's type and
                        // type index, and the property's value is true. int.Parse throws if the
                        // text after the prefix is not two numbers joined by '_'.
                        return Properties.GetPropertyNames().ToList().Where(name => name.StartsWith(PropCrossPointActive) && !name.EndsWith("_0")).ToList()
                            .Where(propCrossPoint => GetSpeakerMatrixInputInfo(int.Parse(propCrossPoint.Replace(PropCrossPointActive, string.Empty).Split('_')[0]) - 1) != null &&
                                        GetSpeakerMatrixOutputInfo(int.Parse(propCrossPoint.Replace(PropCrossPointActive, string.Empty).Split('_')[1]) - 1) != null &&
                                        GetSpeakerMatrixInputInfo(int.Parse(propCrossPoint.Replace(PropCrossPointActive, string.Empty).Split('_')[0]) - 1).PortType == CrrPortType.Mic &&
                                        GetSpeakerMatrixOutputInfo(int.Parse(propCrossPoint.Replace(PropCrossPointActive, string.Empty).Split('_')[1]) - 1).PortType == crrOutputInfo.PortType &&
                                        GetSpeakerMatrixOutputInfo(int.Parse(propCrossPoint.Replace(PropCrossPointActive, string.Empty).Split('_')[1]) - 1).TypeIndex == crrOutputInfo.TypeIndex
                                        ).Where(crossPoint => (bool)GetPropertyValue(crossPoint)).Any();
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else if (crrInputInfo.PortType == CrrPortType.RCNonMicsIn) // NonMic
            {
                // Room-combine non-mic input: outputs outside DefaultOut_RcNonMics stay off. Front
                // Output and overhead Spkr outputs follow an existing speaker-matrix crosspoint,
                // as worked out below.
                if (DefaultOut_RcNonMics.Contains(crrOutputInfo.PortType))
                {
                    string propCrossPointName;

                    // Output Check
                    if (crrOutputInfo.PortType == CrrPortType.Output)
                    {
                        // With no telecon and program disabled there is no speaker-matrix source
                        // to follow, so the front Output defaults on.
                        if (CountOfTelecon < 1 && !(bool)GetProperty(PROP_PRG_ENABLE).GetValue())
                        {
                            return true;
                        }

                        // Check Telecon
                        if (CountOfTelecon > 0)
                        {
                            // The speaker crosspoint to follow is far end to front when any
                            // telecon exists, and program to front otherwise. The Find helpers
                            // return zero-based positions, hence the +1 to form the one-based
                            // names.
                            propCrossPointName = PropCrossPointActive +
                                   (FindInputIndexForSpeakerMatrix(CrrPortType.FarEndIn) + 1) + "_" +
                                   (FindOutputIndexForSpeakerMatrix(CrrPortType.Output) + 1);
                        }
                        else
                        {
                            // Check PRG
                            propCrossPointName = PropCrossPointActive +
                                  (FindInputIndexForSpeakerMatrix(CrrPortType.Program) + 1) + "_" +
                                  (FindOutputIndexForSpeakerMatrix(CrrPortType.Output) + 1);
                        }

                        // The default copies that speaker crosspoint: off here when it is off, and
                        // on through the final return when it is on.
                        if (!(bool)GetProperty(propCrossPointName).GetValue())
                        {
                            return false;
                        }
                    }
                    else if (crrOutputInfo.PortType == CrrPortType.Spkr)
                    {
                        // Procs Telecon and PRG
                        if (CountOfTelecon < 1 && !(bool)GetProperty(PROP_PRG_ENABLE).GetValue())
                        {
                            // Same rule as for the front Output: with no telecon and no program
                            // there is nothing to follow, so the overhead defaults on.
                            return true;
                        }

                        // Check Telecon
                        if (CountOfTelecon > 0)
                        {
                            // For an overhead speaker, the column number is its TypeIndex with no
                            // +1 added. GetSpeakerMatrixOutputInfo lists overheads first and
                            // numbers them from 1, so overhead n sits in one-based column n.
                            propCrossPointName = PropCrossPointActive +
                                   (FindInputIndexForSpeakerMatrix(CrrPortType.FarEndIn) + 1) + "_" +
                                   (crrOutputInfo.TypeIndex);
                        }
                        else
                        {
                            // Check PRG
                            propCrossPointName = PropCrossPointActive +
                                  (FindInputIndexForSpeakerMatrix(CrrPortType.Program) + 1) + "_" +
                                  (crrOutputInfo.TypeIndex);
                        }

                        // If the followed speaker crosspoint is off, the CRR default is off too.
                        if (!(bool)GetProperty(propCrossPointName).GetValue())
                        {
                            return false;
                        }
                    }
                    // This return is reached by any output in DefaultOut_RcNonMics that passed the
                    // checks above, including types other than Output and Spkr, which skip those
                    // checks.
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Any other input port type has no default route.
            return false;
        }

        /// <summary>
        /// Get source port info.
        /// </summary>
        /// <param name="inIndex"></param>
        /// <returns></returns>
        public CrrIOInfo GetSpeakerMatrixInputInfo(int inIndex)
        {
            // realIndex counts rows in layout order and is increased before each comparison, so
            // the first row is 0. The rows are laid out as one Mic row per ActualCountOfMic, then
            // one program slot, then one far-end row per telecon.
            int realIndex = -1;

            // Mic In
            if (0 < ActualCountOfMic)
            {
                for (int i = 0; i < ActualCountOfMic; i++)
                {
                    realIndex++;
                    if (inIndex == realIndex)
                    {
                        // Mic rows number their TypeIndex from 1 in row order, so row 0 is Mic 1.
                        return new CrrIOInfo()
                        {
                            PortType = CrrPortType.Mic,
                            LabelName = "Mic",
                            TypeIndex = i + 1,
                            SourceType = "M",
                            Channel = "L",
                            RoomNumber = 0,
                            Index = inIndex
                        };
                    }
                }
            }

            // Prg
            if (bool.Parse(GetProperty(PROP_PRG_ENABLE).GetValue().ToString()))
            {
                // The program slot is a single row with TypeIndex 1.
                realIndex++;
                if (inIndex == realIndex)
                {
                    return new CrrIOInfo()
                    {
                        PortType = CrrPortType.Program,
                        LabelName = LBL_PRG,
                        TypeIndex = 1,
                        SourceType = "M",
                        Channel = "L",
                        RoomNumber = 0,
                        Index = inIndex
                    };
                }
            }
            else
            {
                // The program slot is kept even when program is disabled but reports null there,
                // so far-end rows keep the same positions either way. Example: 2 mics and 1
                // telecon give Mic1 at 0, Mic2 at 1, program at 2 (null if disabled) and far end
                // at 3.
                realIndex++;
                if (inIndex == realIndex)
                {
                    return null;
                }
            }

            // Tele
            if (0 < CountOfTelecon)
            {
                for (int i = 0; i < CountOfTelecon; i++)
                {
                    realIndex++;
                    if (inIndex == realIndex)
                    {
                        // Far-end rows number their TypeIndex from 1, one row per telecon.
                        return new CrrIOInfo()
                        {
                            PortType = CrrPortType.FarEndIn,
                            LabelName = LBL_FAR_END,
                            TypeIndex = i + 1,
                            SourceType = "M",
                            Channel = "L",
                            RoomNumber = 0,
                            Index = inIndex
                        };
                    }
                }
            }

            // An index past the last row, or a negative one, matches nothing and returns null.
            return null;
        }

        /// <summary>
        /// Get target port info.
        /// </summary>
        /// <param name="outIndex"></param>
        /// <returns></returns>
        public CrrIOInfo GetSpeakerMatrixOutputInfo(int outIndex)
        {
            // Columns are the overheads first, one per voicelift with TypeIndex from 1, then a
            // single front Output column. Unlike the program row on the input side, the front
            // column takes no slot when front is disabled. Example: 3 voicelifts with front
            // enabled give Overhead 1 to 3 at 0 to 2 and Front at 3. With front disabled, index 3
            // returns null.
            int realIndex = -1;

            // Overheads
            if (0 < CountOfVoicelift)
            {
                for (int i = 0; i < CountOfVoicelift; i++)
                {
                    realIndex++;
                    if (outIndex == realIndex)
                    {
                        return new CrrIOInfo()
                        {
                            PortType = CrrPortType.Spkr,
                            LabelName = "Overhead",
                            TypeIndex = i + 1,
                            SourceType = "M",
                            Channel = "L",
                            RoomNumber = 0,
                            Index = outIndex
                        };
                    }
                }
            }

            // Front_enable
            if (bool.Parse(GetProperty(PROP_FRONT_ENABLE).GetValue().ToString()))
            {
                realIndex++;
                if (outIndex == realIndex)
                {
                    return new CrrIOInfo()
                    {
                        PortType = CrrPortType.Output,
                        LabelName = "Front",
                        TypeIndex = 1,
                        SourceType = "M",
                        Channel = "L",
                        RoomNumber = 0,
                        Index = outIndex
                    };
                }
            }

            // An out-of-range index returns null.
            return null;
        }

        /// <summary>
        /// Gets the max index of the crrMatrixCrossPoint+InputIndex_OutputIndex from LV file.
        /// </summary>
        /// <returns>Max Index.</returns>
        private int GetMaximumIndexOfMatrix()
        {
            // Only properties whose names start with the CRR crosspoint prefix count. The result
            // is the highest one-based input number among them, found by sorting on the parsed
            // number and taking the last entry.
            List<CreatorProperty> properties = this.Properties.Where(property => property.Name.StartsWith(PROP_CRR_MATRIX_CROSS_POINT)).ToList();
            properties.Sort(delegate (CreatorProperty a, CreatorProperty b)
            {
                // The whole input index before the underscore is compared, so "…10_1" sorts
                // above "…9_1".
                return int.Parse(a.Name.Substring(PROP_CRR_MATRIX_CROSS_POINT.Length).Split('_')[0]) - int.Parse(b.Name.Substring(PROP_CRR_MATRIX_CROSS_POINT.Length).Split('_')[0]);
            });

            // Returns 0 when no property carries the prefix.
            return properties.Count == 0 ? 0 : int.Parse(properties[properties.Count - 1].Name.Substring(PROP_CRR_MATRIX_CROSS_POINT.Length).Split('_')[0]);
        }

        /// <summary>
        /// Get Crr matrix property IInput and IOutput port ActiveOrBrowsable.
        /// </summary>
        /// <param name="inIndex">In Index</param>
        /// <param name="outIndex">Out Index</param>
        /// <param name="isCrossPoint">is Cross Point</param>
        /// <returns>ActiveOrBrowsable Value</returns>
        private bool GetCrrMatrixPropertyBrowsable(int inIndex, int outIndex, bool isCrossPoint)
        {
            // Decides whether a CRR crosspoint is shown. Rules are checked in order and the first
            // one that applies decides; any pair reaching the end is shown.
            CrrIOInfo crrInputInfo = GetCrrMatrixInputInfo(inIndex);
            CrrIOInfo crrOutputInfo = GetCrrMatrixOutputInfo(outIndex);

            if (null == crrOutputInfo || null == crrInputInfo)
            {
                // A crosspoint with a missing port on either side is hidden.
                return false;
            }

            // Columns whose port type is the enum default are shown only for the three
            // room-combine input kinds: RC mics, RC non-mics and RC pre-mics.
            if (crrOutputInfo.PortType == default(CrrPortType))
            {
                return crrInputInfo.PortType == CrrPortType.RCMicsIn || crrInputInfo.PortType == CrrPortType.RCNonMicsIn ||
                      crrInputInfo.PortType == CrrPortType.RCPreMicsIn;
            }

            // The RCPreMicsOut column is shown only for Mic and RCPreMicsIn inputs.
            if (crrOutputInfo.PortType == CrrPortType.RCPreMicsOut)
            {
                return crrInputInfo.PortType == CrrPortType.Mic || crrInputInfo.PortType == CrrPortType.RCPreMicsIn;
            }

            // With the AEC-reference speaker-zone flag off, mic-to-AECRef crosspoints are hidden.
            // With it on, they fall through to the rules below.
            if (!bool.Parse(GetProperty(PROP_AECREF_SPEAKER_ZONE).GetValue().ToString()))
            {
                if (crrInputInfo.PortType == CrrPortType.Mic && crrOutputInfo.PortType == CrrPortType.AECRef)
                {
                    return false;
                }
            }

            // Mic inputs never show far-end, RC mics or RC non-mics outputs.
            if (crrInputInfo.PortType == CrrPortType.Mic)
            {
                if (crrOutputInfo.PortType == CrrPortType.FarEndOut || crrOutputInfo.PortType == CrrPortType.RCMicsOut ||
                    crrOutputInfo.PortType == CrrPortType.RCNonMicsOut)
                {
                    return false;
                }
            }

            // RC pre-mic inputs also never show those outputs, and additionally never show Aux.
            if (crrInputInfo.PortType == CrrPortType.RCPreMicsIn)
            {
                if (crrOutputInfo.PortType == CrrPortType.FarEndOut || crrOutputInfo.PortType == CrrPortType.Aux ||
                    crrOutputInfo.PortType == CrrPortType.RCMicsOut ||
                    crrOutputInfo.PortType == CrrPortType.RCNonMicsOut)
                {
                    return false;
                }
            }           

            return true;
        }

        /// <summary>
        /// Context menu visibility.
        /// </summary>
        /// <param name="bankIndex"></param>
        /// <returns></returns>
        private bool AllowsCopyAdvXPoints(int bankIndex)
        {
            // bankIndex is used as a CRR input index. The copy entry is offered for any existing
            // input except the three room-combine kinds, and never for a missing input.
            CrrIOInfo crrInputInfo = GetCrrMatrixInputInfo(bankIndex);
            if (crrInputInfo == null)
            {
                return false;
            }
            else
            {
                return crrInputInfo.PortType != CrrPortType.RCMicsIn && crrInputInfo.PortType != CrrPortType.RCNonMicsIn &&
                       crrInputInfo.PortType != CrrPortType.RCPreMicsIn;
            }
        }

        /// <summary>
        /// Gets Matrix Property Browsable Value.
        /// </summary>
        /// <param name="inIndex"></param>
        /// <returns></returns>
        public bool GetSpeakerMatrixPropertyBrowsable(int inIndex)
        {
            // Only one row can be hidden: the program row. It sits at index CountOfMic when
            // voicelifts exist and at 0 otherwise, which matches FindInputIndexForSpeakerMatrix.
            bool browsable = true;
            if (0 < CountOfVoicelift)
            {
                if (inIndex == CountOfMic)
                {
                    // With an RC group number above zero, both telecon branches hide the row when
                    // program is disabled, so the telecon count does not change the outcome.
                    // Without a group the same single test applies. In every case the row is
                    // hidden exactly when program is disabled. The group number is cast to int, so
                    // it must be stored as a boxed int.
                    if (0 < (int)GetProperty(PROP_RC_GROUP_NUMBER).GetValue())
                    {
                        if (false == bool.Parse(GetProperty(PROP_PRG_ENABLE).GetValue().ToString()) && 0 < CountOfTelecon)
                        {
                            browsable = false;
                        }
                        else if (false == bool.Parse(GetProperty(PROP_PRG_ENABLE).GetValue().ToString()) && 1 > CountOfTelecon)
                        {
                            browsable = false;
                        }
                    }
                    else
                    {
                        if (false == bool.Parse(GetProperty(PROP_PRG_ENABLE).GetValue().ToString()))
                        {
                            browsable = false;
                        }
                    }
                }
            }
            else
            {
                // With no voicelifts the program row is row 0, and the same program-enable rule
                // applies to it.
                if (inIndex == 0)
                {
                    if (0 < (int)GetProperty(PROP_RC_GROUP_NUMBER).GetValue())
                    {
                        if (false == bool.Parse(GetProperty(PROP_PRG_ENABLE).GetValue().ToString()) && 0 < CountOfTelecon)
                        {
                            browsable = false;
                        }
                        else if (false == bool.Parse(GetProperty(PROP_PRG_ENABLE).GetValue().ToString()) && 1 > CountOfTelecon)
                        {
                            browsable = false;
                        }
                    }
                    else
                    {
                        if (false == bool.Parse(GetProperty(PROP_PRG_ENABLE).GetValue().ToString()))
                        {
                            browsable = false;
                        }
                    }
                }
            }
            // Every other row, and the program row while program is enabled, stays visible.
            return browsable;
        }

        /// <summary>
        /// Update the Browsable Feild.
        /// </summary>
        public void UpdateSpeakerMatrixPropertyBrowsable()
        {
            // Both the active and the level property of each cell get the visibility of its row.
            // Names are one-based, so row i and column j map to "i+1_j+1". GetProperty must find a
            // property for every cell of the CountOfMatrixInput by CountOfMatrixOutput grid.
            for (int i = 0; i < CountOfMatrixInput; i++)
            {
                for (int j = 0; j < CountOfMatrixOutput; j++)
                {
                    string propCrossPointName = PropCrossPointActive + (i + 1) + "_" + (j + 1);
                    GetProperty(propCrossPointName).Browsable = GetSpeakerMatrixPropertyBrowsable(i);

                    propCrossPointName = PropCrossPointLevel + (i + 1) + "_" + (j + 1);
                    GetProperty(propCrossPointName).Browsable = GetSpeakerMatrixPropertyBrowsable(i);
                }
            }
        }

        /// <summary>
        /// Get Speaker Matrix Index For the CrrPortType
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public int FindInputIndexForSpeakerMatrix(CrrPortType type)
        {
            // Gives zero-based speaker rows by arithmetic rather than by scanning. With
            // voicelifts, program comes after CountOfMic mic rows and the first far end comes
            // right after it. Without voicelifts, program is row 0 and the far end is row 1. Any
            // other type returns 0.
            if (type == CrrPortType.Program)
            {
                if (0 < CountOfVoicelift)
                    return CountOfMic;
                else
                    return 0;
            }
            else if (type == CrrPortType.FarEndIn)
            {
                if (0 < CountOfVoicelift)
                    return CountOfMic + 1;
                else
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Get Speaker Matrix Index For the CrrPortType Type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public int FindOutputIndexForSpeakerMatrix(CrrPortType type)
        {
            // The front Output column follows the overhead columns, so its zero-based index equals
            // CountOfVoicelift. Any other type returns 0.
            if (type == CrrPortType.Output)
            {
                return CountOfVoicelift;
            }
            return 0;
        }

        /// <summary>
        /// Set Specific Value.
        /// </summary>
        /// <param name="browsableValue">Value.</param>
        public void SetSpeakerMatrixPropertyBrowsable(bool browsableValue)
        {
            // Disable Prg_PropertySet_Dependency
            int index_PRG = FindInputIndexForSpeakerMatrix(CrrPortType.Program);

            // Columns are counted from 1 here, so j goes into the name unchanged while the
            // zero-based program row gets +1. Example: with voicelifts and a CountOfMic of 4, the
            // program row is 4, and the names end in "5_1", "5_2" and so on.
            for (int j = 1; j <= CountOfMatrixOutput; j++)
            {
                string propName = PropCrossPointActive + (index_PRG + 1) + "_" + (j);
                GetProperty(propName).Browsable = browsableValue;

                propName = PropCrossPointLevel + (index_PRG + 1) + "_" + (j);
                GetProperty(propName).Browsable = browsableValue;
            }

            // Refreshes the IDE property grid so the changed visibility shows at once.
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
        }

        /// <summary>
        /// Gets IPort Index by PortType and TypeIndex
        /// </summary>
        /// <param name="type">the port type</param>
        /// <param name="typeIndex">the port type index</param>
        /// <returns>the port index</returns>
        public List<int> FindCrrMatrixInputIndices(CrrPortType type, int typeIndex)
        {
            // Collects the zero-based CRR input indices of the given type. Mic and FarEndIn must
            // also match typeIndex. RCNonMicsIn compares typeIndex against the room number
            // instead. Other types ignore typeIndex. When nothing matches the list is empty.
            List<int> indices = new List<int>();
            for (int i = 0; i < CountOfCrrMatrixInput; i++)
            {
                CrrIOInfo crrInputInfo = GetCrrMatrixInputInfo(i);
                if (crrInputInfo != null && type == crrInputInfo.PortType)
                {
                    if (type == CrrPortType.Mic || type == CrrPortType.FarEndIn)
                    {
                        if (crrInputInfo.TypeIndex == typeIndex)
                        {
                            indices.Add(i);
                        }
                    }
                    else if (type == CrrPortType.RCNonMicsIn)
                    {
                        if (crrInputInfo.RoomNumber == typeIndex)
                        {
                            indices.Add(i);
                        }
                    }
                    else
                    {
                        indices.Add(i);
                    }
                }
            }
            return indices;
        }

        /// <summary>
        /// Gets IPort Index by PortType
        /// </summary>        
        /// <param name="type">the port type</param>        
        /// <returns>the port index</returns>
        public List<int> FindCrrMatrixInputIndices(CrrPortType type)
        {
            // This overload matches on port type alone. It returns every input of that type, or an
            // empty list.
            List<int> indices = new List<int>();
            for (int i = 0; i < CountOfCrrMatrixInput; i++)
            {
                CrrIOInfo crrInputInfo = GetCrrMatrixInputInfo(i);
                if (crrInputInfo != null && crrInputInfo.PortType == type)
                {
                    indices.Add(i);
                }
            }
            return indices;
        }

        /// <summary>
        /// Gets All The IPort Index by PortType and TypeIndex.
        /// </summary>
        /// <param name="outType">Port Type</param>
        /// <param name="typeIndex">Port Type Index</param>
        /// <returns></returns>
        private List<int> FindCrrMatrixOutputIndices(CrrPortType outType, int typeIndex)
        {
            // Spkr and AECRef_Spkr outputs must also match typeIndex; every other type matches on
            // port type alone. When nothing matches the list is empty.
            List<int> indices = new List<int>();
            for (int i = 0; i < CountOfCrrMatrixOutput; i++)
            {
                CrrIOInfo crrOutputInfo = GetCrrMatrixOutputInfo(i + 1);
                if (crrOutputInfo != null && crrOutputInfo.PortType == outType)
                {
                    if (outType == CrrPortType.Spkr || outType == CrrPortType.AECRef_Spkr)
                    {
                        if (crrOutputInfo.TypeIndex == typeIndex)
                        {
                            indices.Add(i);
                        }
                    }
                    else
                    {
                        indices.Add(i);
                    }
                }
            }

            return indices;
        }

        /// <summary>
        /// Gets room combined inputs
        /// </summary>
        /// <param name="roomNumber">room number</param>
        /// <returns></returns>
        private List<int> FindCrrMatrixInputIndicesForRoomCombine(int roomNumber)
        {
            // Returns the RC non-mic inputs whose room shares a combine group with roomNumber,
            // excluding inputs of roomNumber itself.
            List<int> indices = new List<int>();
            for (int i = 0; i < CountOfCrrMatrixInput; i++)
            {
                CrrIOInfo crrInputInfo = GetCrrMatrixInputInfo(i);
                if (crrInputInfo != null && crrInputInfo.PortType == CrrPortType.RCNonMicsIn)
                {
                    List<int> combinedRooms = new List<int>();
                    // The room-combine property text is parsed again for each RC non-mic input. If
                    // roomNumber appears in several groups, the last such group wins. Example:
                    // with groups {1,2} and {3,4} and a roomNumber of 3, the list becomes {3,4},
                    // and then {4} once 3 is removed.
                    List<int[]> combinedRoomsGroup = GetListOfCombinedRoomsInRoomNumber(GetProperty(PROP_ROOM_COMBINE).GetValue().ToString()).ToList();
                    foreach (int[] integers in combinedRoomsGroup)
                    {
                        foreach (int combineRoomNumber in integers)
                        {
                            if (combineRoomNumber == roomNumber)
                            {
                                combinedRooms = integers.ToList();
                            }
                        }
                    }

                    //Remove the Current Room Number that needed to be set.
                    combinedRooms = combinedRooms.Where(number => number != roomNumber).ToList();
                    // If roomNumber is in no group the list stays empty and no input is added.
                    if (combinedRooms.Contains(crrInputInfo.RoomNumber))
                    {
                        indices.Add(i);
                    }
                }
            }
            return indices;
        }

        /// <summary>
        /// Gets Speaker Matrix Input Index for CrrInfo.
        /// </summary>
        /// <param name="crrInputInfo">CrrIOInfo instance</param>
        /// <returns></returns>
        private int FindSpeakerMatrixInputIndex(CrrIOInfo crrInputInfo)
        {
            // Scans speaker rows in order and returns the first match. A Mic must also match
            // TypeIndex. Other same-type ports take their first row, so only the first far-end row
            // can be found. Returns -1 when nothing matches.
            for (int i = 0; i < CountOfMatrixInput; i++)
            {
                CrrIOInfo crrInfo = GetSpeakerMatrixInputInfo(i);
                if (crrInfo != null)
                {
                    if (crrInputInfo.PortType == crrInfo.PortType)
                    {
                        if (crrInfo.PortType == CrrPortType.Mic)
                        {
                            if (crrInfo.TypeIndex == crrInputInfo.TypeIndex)
                            {
                                return i;
                            }
                        }
                        else
                        {
                            return i;
                        }
                    }
                    else
                    {
                        /*
                         * Input Port of SpeakerMatrix will be FarEnd if
                         * Input CRR has RoomCombine
                         * 
                         */
                        if (crrInputInfo.PortType == CrrPortType.RCNonMicsIn)
                        {
                            // A CRR room-combine non-mic input maps to the first far-end row when
                            // telecons exist, and to the program row otherwise. The program row is
                            // null and skipped when program is disabled, so that case gives -1.
                            if (CountOfTelecon > 0)
                            {
                                if (crrInfo.PortType == CrrPortType.FarEndIn)
                                {
                                    return i;
                                }
                            }
                            else
                            {
                                //Input Port of SpeakerMatrix will be PRG if Telecon is 0
                                if (crrInfo.PortType == CrrPortType.Program)
                                {
                                    return i;
                                }
                            }
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Gets speaker matrix output by PortType and TypeIndex.
        /// </summary>
        /// <param name="type">Port Type.</param>
        /// <param name="typeIndex">Port Type Index</param>
        /// <returns></returns>
        private int FindSpeakerMatrixOutputIndex(CrrPortType type, int typeIndex)
        {
            // A same-type column wins first, and Spkr must also match TypeIndex. AECRef_F maps to
            // the front Output column, and AECRef_Spkr maps to the overhead with the same
            // TypeIndex. Returns -1 when nothing matches, for example AECRef_F with front
            // disabled.
            for (int i = 0; i < CountOfMatrixOutput; i++)
            {
                CrrIOInfo crrInfo = GetSpeakerMatrixOutputInfo(i);
                if (crrInfo != null)
                {
                    if (crrInfo.PortType == type)
                    {
                        if (crrInfo.PortType == CrrPortType.Spkr)
                        {
                            if (crrInfo.TypeIndex == typeIndex)
                            {
                                return i;
                            }
                        }
                        else
                        {
                            return i;
                        }
                    }
                    else
                    {
                        // Input of Speaker matrix will be Front instead of AECRef_F.                        
                        if (type == CrrPortType.AECRef_F)
                        {
                            if (crrInfo.PortType == CrrPortType.Output)
                            {
                                return i;
                            }
                        }
                        else if (type == CrrPortType.AECRef_Spkr)
                        {
                            if (crrInfo.PortType == CrrPortType.Spkr)
                            {
                                if (crrInfo.TypeIndex == typeIndex)
                                {
                                    return i;
                                }
                            }
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Gets Speaker Matrix Input Index.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private int FindSpeakerMatrixInputIndex(CrrPortType type)
        {
            // Returns the first row of the given type. Because the program row is null while
            // program is disabled, asking for Program then gives -1.
            for (int i = 0; i < CountOfMatrixInput; i++)
            {
                CrrIOInfo crrInfo = GetSpeakerMatrixInputInfo(i);
                if (crrInfo != null && crrInfo.PortType == type)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Checks if matrices crosspoints are equal.                
        /// </summary>        
        /// <param name="crrMtrxInIndices">matrix input port indices</param>
        /// <param name="crrMtrxOutIndices">matrix output port indices</param>
        /// <param name="spkrMtrxInIndex">speaker matrix input port indices</param>
        /// <param name="spkrMtrxOutIndex">speaker matrix output port indices</param>
        /// <param name="crrMtrxNewValue">new crosspoint value to be set</param>         
        /// <returns></returns>
        public bool AreEqualCrossPointsOfMatrices(List<int> crrMtrxInIndices,
            List<int> crrMtrxOutIndices, int spkrMtrxInIndex, int spkrMtrxOutIndex, bool crrMtrxNewValue)
        {
            // Returns true only when the current speaker crosspoint and the CRR crosspoints tied
            // to it already agree under the pattern for the two list sizes. More than two indices
            // on either side always gives false. Each list must hold one or two entries, because
            // any size reaching the 2x2 branches indexes [0] and [1] of both lists.
            int crrMatrixInputCount = crrMtrxInIndices.Count;
            int crrMatrixOutputCount = crrMtrxOutIndices.Count;

            // This reads the speaker crosspoint through one-based names, and its text must parse
            // as a bool.
            bool oldValue = bool.Parse(GetProperty(PropCrossPointActive + (spkrMtrxInIndex + 1) + "_" + (spkrMtrxOutIndex + 1)).GetValue().ToString());

            //Changes to be made only to the speaker matrix
            //    OR
            //Changes to be made to both speaker and CRR matrix
            //    OR
            //Changes to be made only to the CRR matrix

            // Check for port counts.
            if (2 < crrMatrixInputCount || 2 < crrMatrixOutputCount)
            {
                return false;
            }

            // Checking the crosspoint values of CRR.
            if (crrMtrxNewValue) // for New Cross-Point value = true
            {
                // 1x1 case with a new value of true: the check passes only if the speaker
                // crosspoint is already on. No CRR crosspoint is read.
                if (1 == crrMatrixInputCount && 1 == crrMatrixOutputCount)
                {
                    if (!oldValue)
                    {
                        return false;
                    }
                }
                else if (1 == crrMatrixInputCount && 2 == crrMatrixOutputCount)
                {
                    // get object
                    bool crr_value1 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue().ToString());
                    // 1x2 case: both CRR crosspoints from the single input must equal the speaker
                    // value.
                    bool crr_value2 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[1] + 1)).GetValue().ToString());

                    if (oldValue != crr_value1 || oldValue != crr_value2)
                    {
                        return false;
                    }
                }
                else if (2 == crrMatrixInputCount && 1 == crrMatrixOutputCount)
                {
                    // get object
                    bool crr_value1 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue().ToString());
                    // 2x1 case: the crosspoints from both inputs to the single output must equal
                    // the speaker value.
                    bool crr_value2 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue().ToString());

                    if (oldValue != crr_value1 || oldValue != crr_value2)
                    {
                        return false;
                    }
                }
                else
                {
                    // get object
                    bool crr_value1 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue().ToString());
                    // 2x2 case: whatever the speaker value, the CRR block must be on along the
                    // diagonal (first input to first output, second to second) and off across it.
                    // Example: values true, false, false, true pass; all four true fail.
                    bool crr_value2 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[1] + 1)).GetValue().ToString());
                    bool crr_value3 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue().ToString());
                    bool crr_value4 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[1] + 1)).GetValue().ToString());

                    // check all the crosspoint values should be equal. 
                    if (!(crr_value1 && !crr_value2 && !crr_value3 && crr_value4))
                    {
                        return false;
                    }
                }
            }
            else // for New Cross-Point value = false 
            {
                // 1x1 case with a new value of false: the check passes only when the speaker
                // crosspoint is already off.
                if (1 == crrMatrixInputCount && 1 == crrMatrixOutputCount)
                {
                    if (oldValue)
                    {
                        return false;
                    }
                }
                else if (1 == crrMatrixInputCount && 2 == crrMatrixOutputCount)
                {
                    // get object
                    bool crr_value1 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue().ToString());
                    // 1x2 case: both CRR crosspoints must equal the speaker value, as in the true
                    // case.
                    bool crr_value2 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[1] + 1)).GetValue().ToString());

                    if (oldValue != crr_value1 || oldValue != crr_value2)
                    {
                        return false;
                    }
                }
                else if (2 == crrMatrixInputCount && 1 == crrMatrixOutputCount)
                {
                    // get object
                    bool crr_value1 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue().ToString());
                    // 2x1 case: both CRR crosspoints must equal the speaker value, as in the true
                    // case.
                    bool crr_value2 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue().ToString());

                    if (oldValue != crr_value1 || oldValue != crr_value2)
                    {
                        return false;
                    }
                }
                else
                {
                    // get object
                    bool crr_value1 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue().ToString());
                    bool crr_value2 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[1] + 1)).GetValue().ToString());
                    bool crr_value3 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue().ToString());
                    bool crr_value4 = bool.Parse(GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[1] + 1)).GetValue().ToString());

                    // check all the crosspoint values should be equal. 
                    if (oldValue)
                    {
                        // 2x2 case with the speaker crosspoint on: the diagonal on, across off
                        // pattern is still required.
                        if (!(crr_value1 && !crr_value2 && !crr_value3 && crr_value4))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // 2x2 case with the speaker crosspoint off: all four CRR crosspoints must
                        // be off.
                        if (!(false == crr_value1 && !crr_value2 && !crr_value3 && !crr_value4))
                        {
                            return false;
                        }
                    }
                }
            }

            // True when no size rule rejected the pair.
            return true;
        }

        /// <summary>
        /// Checks if matrices levels are equal.
        /// </summary>        
        /// <param name="crrMtrxInIndices">matrix input port indices</param>
        /// <param name="crrMtrxOutIndices">matrix output port indices</param>
        /// <param name="spkrMtrxInIndex">speaker matrix input port indices</param>
        /// <param name="spkrMtrxOutIndex">speaker matrix output port indices</param>
        /// <param name="crrMtrxNewValue">new level value to be set</param>         
        /// <returns></returns>
        public bool AreEqualLevelsOfMatrices(List<int> crrMtrxInIndices,
            List<int> crrMtrxOutIndices, int spkrMtrxInIndex, int spkrMtrxOutIndex, double crrMtrxNewValue)
        {
            int crrMatrixInputCount = crrMtrxInIndices.Count;
            int crrMatrixOutputCount = crrMtrxOutIndices.Count;

            // The speaker level is cast straight to double, so the property must hold a boxed
            // double. All comparisons below use exact double equality.
            double oldValue = (double)GetProperty(PropCrossPointLevel + (spkrMtrxInIndex + 1) + "_" + (spkrMtrxOutIndex + 1)).GetValue();            

            //Changes to be made only to the speaker matrix
            //    OR
            //Changes to be made to both speaker and CRR matrix
            //    OR
            //Changes to be made only to the CRR matrix

            // Check for port counts.
            if (2 < crrMatrixInputCount || 2 < crrMatrixOutputCount)
            {
                // More than two CRR ports on either side cannot be matched, so the levels are
                // treated as unequal.
                return false;
            }

            // Checking the level values of CRR.
            if (1 == crrMatrixInputCount && 1 == crrMatrixOutputCount)
            {
                // 1x1 case: compares the new value with the speaker level directly. No CRR level
                // is read.
                if (crrMtrxNewValue != oldValue)
                {
                    return false;
                }
            }
            else if (1 == crrMatrixInputCount && 2 == crrMatrixOutputCount)
            {
                double speakerMtrxValue1 = (double)GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue();
                double speakerMtrxValue2 = (double)GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[1] + 1)).GetValue();

                // 1x2 case: both CRR levels must equal the speaker level plus
                // GetAttenuationValue(). The outer test only skips that check when the speaker
                // level is 0 and both CRR levels already equal the attenuation, which is the same
                // condition. Example: with an attenuation of a and a speaker level of L, both CRR
                // levels must be L + a.
                if ((oldValue != 0) || ((speakerMtrxValue1 != GetAttenuationValue()) || (speakerMtrxValue2 != GetAttenuationValue())))
                {
                    if ((speakerMtrxValue1 != (oldValue + GetAttenuationValue())) || (speakerMtrxValue2 != (oldValue + GetAttenuationValue())))
                    {
                        return false;
                    }
                }
            }
            else if (2 == crrMatrixInputCount && 1 == crrMatrixOutputCount)
            {
                double speakerMtrxValue1 = (double)GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue();
                double speakerMtrxValue2 = (double)GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue();

                // 2x1 case: the same offset rule applies to the two inputs feeding the single
                // output.
                if ((oldValue != 0) || ((speakerMtrxValue1 != GetAttenuationValue()) || (speakerMtrxValue2 != GetAttenuationValue())))
                {
                    if ((speakerMtrxValue1 != (oldValue + GetAttenuationValue())) || (speakerMtrxValue2 != (oldValue + GetAttenuationValue())))
                    {
                        return false;
                    }
                }
            }
            else
            {
                double speakerMtrxValue1 = (double)GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue();
                double speakerMtrxValue2 = (double)GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[0] + 1) + "_" + (crrMtrxOutIndices[1] + 1)).GetValue();
                double speakerMtrxValue3 = (double)GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[0] + 1)).GetValue();
                double speakerMtrxValue4 = (double)GetProperty(PROP_CRR_MATRIX_LEVEL + (crrMtrxInIndices[1] + 1) + "_" + (crrMtrxOutIndices[1] + 1)).GetValue();

                // 2x2 case: the speaker level is ignored, and all four CRR levels must equal the
                // new value exactly.
                if (crrMtrxNewValue != speakerMtrxValue1 || crrMtrxNewValue != speakerMtrxValue2 || crrMtrxNewValue != speakerMtrxValue3 || crrMtrxNewValue != speakerMtrxValue4)
                {
                    return false;
                }
            }

            // True when no size rule found a mismatch.
            return true;
        }
        #endregion         
    }
}
