/*
 * Keeps the CRR node's audio port layout in step with its configuration wizard and answers
 * questions about that layout. UpdatePortLabels writes the wizard's channel labels into numbered
 * left and right label properties. IsDirty reports whether the wizard's viewmodel differs from the
 * stored properties. GetLeftPortInfo and GetRightPortInfo turn a port index into a CrrIOInfo by
 * walking the same section order (fixed ports, mics, program or front, overheads, aux, far end,
 * then room-controller ports) and counting ports until the index is reached. The Find methods
 * follow links on the room-controller ports to collect connected audio-route and Dante nodes.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Newtonsoft.Json;
using Northwoods.Go;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using Serilog;
using Norvivex.Creator.Nodes.SPModules.Views.CRR;
using Norvivex.Creator.Nodes.SPModules.ViewModels.CRR;

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable
    {
        /// <summary>
        /// Copies labels from the wizard's channel panels into the node's PROP_LEFT_PORT_LABEL{n}
        /// and PROP_RIGHT_PORT_LABEL{n} properties. Each side is numbered by walking its sections
        /// in port order and advancing portIndex once per port, so a label lands on the right port
        /// only if this walk matches the layout GetLeftPortInfo and GetRightPortInfo use.
        /// </summary>
        private void UpdatePortLabels(CrrConfigWiz crrConfigWiz)
        {
            // With any other DataContext nothing is written, and existing labels stay as they are.
            if (!(crrConfigWiz.DataContext is CrrConfigWizardViewmodel viewmodel))
            {
                return;
            }

            // Label properties are numbered from 1, and the Mics Mix label always takes number 1.
            int portIndex = 1;
            // LeftPort (Mics Mix)
            UpdatePortLabel($"{PROP_LEFT_PORT_LABEL}{portIndex}", $"{crrConfigWiz.MicsMixLabel.Text}");
            portIndex++;

            // LeftPort (Mics)
            if (0 < viewmodel.SpkrCount)
            {
                // Mic labels are written only when the viewmodel has at least one speaker. From 7
                // mics up, one extra panel child is read: MicCount 8 reads 9 children, while
                // MicCount 6 reads 6. PanelMicContents must hold at least that many children,
                // because it is indexed directly.
                int micChannel = 7 <= viewmodel.MicCount ? viewmodel.MicCount + 1 : viewmodel.MicCount;
                for (int i = 0; i < micChannel; i++)
                {
                    // A child that is not a DirectMicsInChannel is passed over without advancing
                    // portIndex, so the labels after it move up one number.
                    if (crrConfigWiz.PanelMicContents.Children[i] is DirectMicsInChannel directMicsInChannel)
                    {
                        UpdatePortLabel($"{PROP_LEFT_PORT_LABEL}{portIndex}", $"{directMicsInChannel.LabelIn.Text}");
                        portIndex++;
                    }
                }
            }
            // Only the first child of the program panel is read. Stereo writes two labels (L then
            // R) and mono writes one.
            if (viewmodel.ProgramEnable) // LeftPort (Program)
            {
                if (crrConfigWiz.PanelPgrmContent.Children[0] is ProgramInChannel programInChannel)
                {
                    if (viewmodel.ProgramStereo)
                    {
                        UpdatePortLabel($"{PROP_LEFT_PORT_LABEL}{portIndex}", $"{programInChannel.LabelInL.Text}");
                        portIndex++;
                        UpdatePortLabel($"{PROP_LEFT_PORT_LABEL}{portIndex}", $"{programInChannel.LabelInR.Text}");
                        portIndex++;
                    }
                    else
                    {
                        UpdatePortLabel($"{PROP_LEFT_PORT_LABEL}{portIndex}", $"{programInChannel.LabelIn.Text}");
                        portIndex++;
                    }
                }
            }
            // Each far-end channel takes its mono or stereo shape from FarEndStereo[i], so that
            // array must have at least FarEndCount entries.
            if (0 < viewmodel.FarEndCount) // LeftPort (FarEnd)
            {
                for (int i = 0; i < viewmodel.FarEndCount; i++)
                {
                    if (crrConfigWiz.PanelFarEndContent.Children[i] is InOutChannel inputChannel)
                    {
                        if (viewmodel.FarEndStereo[i])
                        {
                            UpdatePortLabel($"{PROP_LEFT_PORT_LABEL}{portIndex}", $"{inputChannel.LabelInL.Text}");
                            portIndex++;
                            UpdatePortLabel($"{PROP_LEFT_PORT_LABEL}{portIndex}", $"{inputChannel.LabelInR.Text}");
                            portIndex++;
                        }
                        else
                        {
                            UpdatePortLabel($"{PROP_LEFT_PORT_LABEL}{portIndex}", $"{inputChannel.LabelIn.Text}");
                            portIndex++;
                        }
                    }
                }
            }

            // Right-side numbering restarts at 1. The AEC Ref slots are counted but never written,
            // so their label properties keep their current values.
            portIndex = 1;
            // When AecRefSpkrZone is off, there is a single AEC Ref port and it occupies slot 1,
            // so the front labels start at 2.
            if (!viewmodel.AecRefSpkrZone) // RightPort (AEC Ref)
            {
                portIndex++;
            }
            if (viewmodel.FrontEnable) // RightPort (Front)
            {
                if (crrConfigWiz.PanelFrontContents.Children[0] is FrontAndOverheadOutChannel frontAndOverheadOutChannel)
                {
                    if (viewmodel.FrontStereo)
                    {
                        UpdatePortLabel($"{PROP_RIGHT_PORT_LABEL}{portIndex}", $"{frontAndOverheadOutChannel.LabelOutL.Text}");
                        portIndex++;
                        UpdatePortLabel($"{PROP_RIGHT_PORT_LABEL}{portIndex}", $"{frontAndOverheadOutChannel.LabelOutR.Text}");
                        portIndex++;
                    }
                    else
                    {
                        UpdatePortLabel($"{PROP_RIGHT_PORT_LABEL}{portIndex}", $"{frontAndOverheadOutChannel.LabelOut.Text}");
                        portIndex++;
                    }

                    // When AecRefSpkrZone is on, an AEC Ref F slot follows the front output or
                    // outputs and is skipped here.
                    if (viewmodel.AecRefSpkrZone) // RightPort (AEC Ref F)
                    {
                        portIndex++;
                    }
                }
            }
            if (0 < viewmodel.SpkrCount) // RightPort (Overhead)
            {
                // The same 7-and-up rule as for mics applies to the speaker panel. When
                // AecRefSpkrZone is on, each overhead is followed by a skipped AEC Ref slot.
                // Example with the zone on, a mono front and 2 speakers: 1 Front, 2 AEC Ref F
                // skipped, 3 Overhead 1, 4 skipped, 5 Overhead 2, 6 skipped, and aux starts at 7.
                int speakerChannel = 7 <= viewmodel.SpkrCount ? viewmodel.SpkrCount + 1 : viewmodel.SpkrCount;
                for (int i = 0; i < speakerChannel; i++)
                {
                    if (crrConfigWiz.PanelSpkrContents.Children[i] is FrontAndOverheadOutChannel frontAndOverheadOutChannel)
                    {
                        UpdatePortLabel($"{PROP_RIGHT_PORT_LABEL}{portIndex}", $"{frontAndOverheadOutChannel.LabelOut.Text}");
                        portIndex++;
                        if (viewmodel.AecRefSpkrZone) // RightPort (AEC Ref)
                        {
                            portIndex++;
                        }
                    }
                }
            }
            // Aux outputs are mono or stereo per AuxStereo[i], which must cover AuxCount entries.
            if (0 < viewmodel.AuxCount) // RightPort (Aux)
            {
                for (int i = 0; i < viewmodel.AuxCount; i++)
                {
                    if (crrConfigWiz.PanelAuxContents.Children[i] is OutChannel outputChannel)
                    {
                        if (viewmodel.AuxStereo[i])
                        {
                            UpdatePortLabel($"{PROP_RIGHT_PORT_LABEL}{portIndex}", $"{outputChannel.LabelOutL.Text}");
                            portIndex++;
                            UpdatePortLabel($"{PROP_RIGHT_PORT_LABEL}{portIndex}", $"{outputChannel.LabelOutR.Text}");
                            portIndex++;
                        }
                        else
                        {
                            UpdatePortLabel($"{PROP_RIGHT_PORT_LABEL}{portIndex}", $"{outputChannel.LabelOut.Text}");
                            portIndex++;
                        }
                    }
                }
            }
            // Far-end outputs come from the same InOutChannel children as the far-end inputs
            // above, using their output labels this time.
            if (0 < viewmodel.FarEndCount) // RightPort (FarEnd)
            {
                for (int i = 0; i < viewmodel.FarEndCount; i++)
                {
                    if (crrConfigWiz.PanelFarEndContent.Children[i] is InOutChannel inputOutputChannel)
                    {
                        if (viewmodel.FarEndStereo[i])
                        {
                            UpdatePortLabel($"{PROP_RIGHT_PORT_LABEL}{portIndex}", $"{inputOutputChannel.LabelOutL.Text}");
                            portIndex++;
                            UpdatePortLabel($"{PROP_RIGHT_PORT_LABEL}{portIndex}", $"{inputOutputChannel.LabelOutR.Text}");
                            portIndex++;
                        }
                        else
                        {
                            UpdatePortLabel($"{PROP_RIGHT_PORT_LABEL}{portIndex}", $"{inputOutputChannel.LabelOut.Text}");
                            portIndex++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes one label property by name. A name with no matching property is ignored.
        /// </summary>
        private void UpdatePortLabel(string propName, string newValue)
        {
            CreatorProperty? crrProp = GetProperty(propName);
            if (crrProp == null) return;
            // Values are compared in their string form, so SetValue runs only when the text
            // actually changes and an unchanged label is never rewritten.
            if (!crrProp.GetValue().ToString().Equals(newValue))
            {
                crrProp.SetValue(newValue);
            }
        }

        /// <summary>
        /// Returns true at the first stored property that differs from the wizard's viewmodel, and
        /// false when all of them match. A DataContext that is not the wizard viewmodel also yields
        /// false.
        /// </summary>
        private bool IsDirty(CrrConfigWiz crrConfigWiz)
        {
            if (!(crrConfigWiz.DataContext is CrrConfigWizardViewmodel viewmodel))
            {
                return false;
            }
            // The casts unbox the stored values, so each property must hold a boxed int or bool of
            // exactly that type, or an InvalidCastException is thrown.
            if (((int)GetProperty(PROP_TELECON_INPUTS).GetValue()) != viewmodel.FarEndCount)
            {
                return true;
            }
            if (((int)GetProperty(PROP_VOICE_LIFT).GetValue()) != viewmodel.SpkrCount)
            {
                return true;
            }
            // The mic count is compared only when speakers exist, which matches UpdatePortLabels
            // writing mic labels only in that case.
            if ((0 < viewmodel.SpkrCount) &&
                ((int)GetProperty(PROP_MIC_INPUTS).GetValue()) != viewmodel.MicCount)
            {
                return true;
            }
            if (((int)GetProperty(PROP_AUX_COUNT).GetValue()) != viewmodel.AuxCount)
            {
                return true;
            }
            if (((bool)GetProperty(PROP_AECREF_SPEAKER_ZONE).GetValue()) != viewmodel.AecRefSpkrZone)
            {
                return true;
            }
            if (((bool)GetProperty(PROP_FRONT_ENABLE).GetValue()) != viewmodel.FrontEnable)
            {
                return true;
            }
            // A stereo flag is compared only when its section is enabled, so a stale front source
            // setting on a disabled front does not count as a change.
            if (viewmodel.FrontEnable &&
                ((bool)GetProperty(PROP_FRONT_SRC).GetValue()) != viewmodel.FrontStereo)
            {
                return true;
            }
            if (((bool)GetProperty(PROP_PRG_ENABLE).GetValue()) != viewmodel.ProgramEnable)
            {
                return true;
            }
            // The program stereo flag follows the same rule: it is ignored while the program input
            // is disabled.
            if (viewmodel.ProgramEnable &&
                ((bool)GetProperty(PROP_PRG_SRC).GetValue()) != viewmodel.ProgramStereo)
            {
                return true;
            }

            // The stored list is read at the viewmodel array's length. Stored entries past that
            // length are ignored, and missing entries count as false.
            bool[] telSrc = GetStereoSrc(PROP_TEL_SRC_LIST, viewmodel.FarEndStereo.Length);
            if (!viewmodel.FarEndStereo.SequenceEqual(telSrc))
            {
                return true;
            }
            bool[] auxSrc = GetStereoSrc(PROP_AUX_SRC_LIST, viewmodel.AuxStereo.Length);
            if (!viewmodel.AuxStereo.SequenceEqual(auxSrc))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Splits the comma-separated property value and maps each entry through IsStereo into an
        /// array of exactly maxCount flags. Slots with no entry stay false. Example with maxCount 3
        /// and value "a,b": [IsStereo("a"), IsStereo("b"), false]. With value "a,b,c,d" and
        /// maxCount 2, only "a" and "b" are read.
        /// </summary>
        private bool[] GetStereoSrc(string propName, int maxCount)
        {
            string[] srcList = GetProperty(propName).GetValue().ToString().Split(',');
            bool[] stereoSrc = new bool[maxCount];
            // When maxCount is 0 the empty array is returned and the list is not read.
            if(0 < maxCount)
            {
                for (int i = 0; i < srcList.Length; i++)
                {
                    if(i >= maxCount)
                    {
                        break;
                    }
                    stereoSrc[i] = IsStereo(srcList[i]);
                }
            }
            return stereoSrc;
        }
        /// <summary>
        /// Builds a spacing array sized to the current port count. Existing entries keep their
        /// position, new slots get 0, and entries beyond the port count are dropped. Example: [5,3]
        /// with 4 ports gives [5,3,0,0], and [5,3,2] with 2 ports gives [5,3].
        /// </summary>
        private static int[] UpdatePortSpacing(NodePortCollection ports, int[]? currentSpacing)
        {
            // A null spacing stays null rather than becoming an array of zeros.
            if (currentSpacing == null)
                return null!;

            int[] newSpacing = new int[ports.Count];

            // repack them one after the other.
            for (int i = 0; i < ports.Count; i++)
            {
                newSpacing[i] = currentSpacing.Length > i ? currentSpacing![i] : 0;
            }

            return newSpacing;
        }

        /// <summary>
        /// Maps a 0-based left port index to a description of that input by counting ports in
        /// layout order and returning as soon as the count equals inIndex. Returns null when the
        /// index is past the last port. Example with 2 mics, stereo program and one mono far end: 0
        /// Mics Mix, 1 Mic 1, 2 Mic 2, 3 Program L, 4 Program R, 5 Far End 1, 6 AMM Chain, 7 AMM
        /// Chain Pre-AEC, and 8 is the first room's RC Mics.
        /// </summary>
        public CrrIOInfo? GetLeftPortInfo(int inIndex)
        {
            int count = 0;
            // Index 0 is always the Mics Mix input.
            if (inIndex == count)
            {
                return new CrrIOInfo
                {
                    PortType = CrrPortType.MicsMix,
                    LabelName = "Mics Mix",
                    TypeIndex = 1,
                    SourceType = "M",
                    Channel = "L",
                    RoomNumber = 0,
                    Index = inIndex
                };
            }
            // Mic ports follow, one per ActualCountOfMic, with TypeIndex numbering them from 1.
            if (0 < ActualCountOfMic)
            {
                for (int i = 0; i < ActualCountOfMic; i++)
                {
                    count++;
                    if (inIndex == count)
                    {
                        return new CrrIOInfo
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
            // A PROP_PRG_SRC of false means one mono program port, and true means an L and R pair.
            // bool.Parse needs the values to print as "True" or "False".
            if (bool.Parse(GetProperty(PROP_PRG_ENABLE).GetValue().ToString()))
            {
                if (bool.Parse(GetProperty(PROP_PRG_SRC).GetValue().ToString()) == false)
                {
                    count++;
                    if (inIndex == count)
                    {
                        return new CrrIOInfo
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
                    count++;
                    if (inIndex == count)
                    {
                        return new CrrIOInfo
                        {
                            PortType = CrrPortType.Program,
                            LabelName = LBL_PRG,
                            TypeIndex = 1,
                            SourceType = "S",
                            Channel = "L",
                            RoomNumber = 0,
                            Index = inIndex
                        };
                    }
                    count++;
                    if (inIndex == count)
                    {
                        return new CrrIOInfo
                        {
                            PortType = CrrPortType.Program,
                            LabelName = LBL_PRG,
                            TypeIndex = 1,
                            SourceType = "S",
                            Channel = "R",
                            RoomNumber = 0,
                            Index = inIndex
                        };
                    }
                }
            }
            // The far-end source list is indexed directly for each telecon, so it must hold at
            // least CountOfTelecon entries. A stereo entry takes two ports.
            string[] telSrcList = GetProperty(PROP_TEL_SRC_LIST).GetValue().ToString().Split(',');
            if (0 < CountOfTelecon)
            {
                for (int i = 0; i < CountOfTelecon; i++)
                {
                    if (IsStereo(telSrcList[i]) == false)
                    {
                        count++;
                        if (inIndex == count)
                        {
                            return new CrrIOInfo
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
                    else
                    {
                        count++;
                        if (inIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.FarEndIn,
                                LabelName = LBL_FAR_END,
                                TypeIndex = i + 1,
                                SourceType = "S",
                                Channel = "L",
                                RoomNumber = 0,
                                Index = inIndex
                            };
                        }
                        count++;
                        if (inIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.FarEndIn,
                                LabelName = LBL_FAR_END,
                                TypeIndex = i + 1,
                                SourceType = "S",
                                Channel = "R",
                                RoomNumber = 0,
                                Index = inIndex
                            };
                        }
                    }
                }
            }
            // Two fixed AMM Chain inputs come after all local inputs and before the
            // room-controller blocks.
            count++;
            if (inIndex == count)
            {
                return new CrrIOInfo
                {
                    PortType = CrrPortType.RCAMMChain,
                    LabelName = "AMM Chain",
                    TypeIndex = 1,
                    SourceType = "M",
                    Channel = "L",
                    RoomNumber = 0,
                    Index = inIndex
                };
            }
            count++;
            if (inIndex == count)
            {
                return new CrrIOInfo
                {
                    PortType = CrrPortType.RCAMMChainPreAec,
                    LabelName = "AMM Chain (Pre-AEC)",
                    TypeIndex = 1,
                    SourceType = "M",
                    Channel = "L",
                    RoomNumber = 0,
                    Index = inIndex
                };
            }
            // The rest of the ports form one block per other room: RC Mics, an optional RC
            // PreMics, RC NonMics as mono or an L/R pair, RC Chain, and RC Chain Pre-AEC. Room
            // numbers start at 1 and go up by one per block.
            int roomNumber = 1;
            do
            {
                count++;
                // The walk ends when the counter reaches the port count, so an index inside no
                // complete block returns null.
                if (LeftPorts.Count <= count)
                {
                    break;
                }
                // The node's own room number is skipped. With own room 1, the first block is room
                // 2. With own room 2, the blocks are rooms 1, 3, 4 and so on.
                if (roomNumber == (int)GetPropertyValue(PROP_ROOM_NUMBER))
                {
                    roomNumber++;
                }
                if (inIndex == count) // Room Controller Mics
                {
                    return new CrrIOInfo
                    {
                        PortType = CrrPortType.RCMicsIn,
                        LabelName = AddRoomNumberToRcPortsLabel("RC Mics", roomNumber),
                        TypeIndex = 0,
                        SourceType = "M",
                        Channel = "L",
                        RoomNumber = roomNumber,
                        Index = inIndex
                    };
                }
                // Whether a PreMics port exists is not stored anywhere. It is read from the text
                // of the next port's label.
                if (LeftPorts[count + 1].Label.Text.EndsWith("PreMics")) // Room Controller Pre-Mics
                {
                    count++;
                    if (inIndex == count)
                    {
                        return new CrrIOInfo
                        {
                            PortType = CrrPortType.RCPreMicsIn,
                            LabelName = AddRoomNumberToRcPortsLabel("RC PreMics", roomNumber),
                            TypeIndex = 0,
                            SourceType = "M",
                            Channel = "L",
                            RoomNumber = roomNumber,
                            Index = inIndex
                        };
                    }
                }
                // Likewise, a next label ending in "L" marks the non-mic input as a stereo L/R
                // pair. Any other ending means a single mono port.
                if (LeftPorts[count + 1].Label.Text.EndsWith("L") == false) // Room Controller Non-Mics
                {
                    count++;
                    if (inIndex == count)
                    {
                        return new CrrIOInfo
                        {
                            PortType = CrrPortType.RCNonMicsIn,
                            LabelName = AddRoomNumberToRcPortsLabel("RC NonMics", roomNumber),
                            TypeIndex = 0,
                            SourceType = "M",
                            Channel = "L",
                            RoomNumber = roomNumber,
                            Index = inIndex
                        };
                    }
                }
                else
                {
                    count++;
                    if (inIndex == count)
                    {
                        return new CrrIOInfo
                        {
                            PortType = CrrPortType.RCNonMicsIn,
                            LabelName = AddRoomNumberToRcPortsLabel("RC NonMics L", roomNumber),
                            TypeIndex = 0,
                            SourceType = "S",
                            Channel = "L",
                            RoomNumber = roomNumber,
                            Index = inIndex
                        };
                    }
                    count++;
                    if (inIndex == count)
                    {
                        return new CrrIOInfo
                        {
                            PortType = CrrPortType.RCNonMicsIn,
                            LabelName = AddRoomNumberToRcPortsLabel("RC NonMics R", roomNumber),
                            TypeIndex = 0,
                            SourceType = "S",
                            Channel = "R",
                            RoomNumber = roomNumber,
                            Index = inIndex
                        };
                    }
                }
                count++;
                if (inIndex == count) // Room Controller Chain
                {
                    return new CrrIOInfo
                    {
                        PortType = CrrPortType.RCChainIn,
                        LabelName = AddRoomNumberToRcPortsLabel("RC Chain", roomNumber),
                        TypeIndex = 0,
                        SourceType = "M",
                        Channel = "L",
                        RoomNumber = roomNumber,
                        Index = inIndex
                    };
                }
                count++;
                if (inIndex == count) // Room Controller Chain(Pre-AEC)
                {
                    return new CrrIOInfo
                    {
                        PortType = CrrPortType.RCChainPreAecIn,
                        LabelName = AddRoomNumberToRcPortsLabel("RC Chain (Pre-AEC)", roomNumber),
                        TypeIndex = 0,
                        SourceType = "M",
                        Channel = "L",
                        RoomNumber = roomNumber,
                        Index = inIndex
                    };
                }
                // This steps to the next room, and the own-room check at the top of the loop may
                // skip it again.
                roomNumber++;
            } while (count < LeftPorts.Count);
            // Reached when inIndex lies past all counted ports.
            return null;
        }
        /// <summary>
        /// Maps a 0-based right port index to an output description in the same counting style as
        /// GetLeftPortInfo. The front and overhead part has two layouts chosen by
        /// PROP_AECREF_SPEAKER_ZONE. Aux, far end, AMM Sum and one room-controller block for this
        /// node's own room then follow in both layouts.
        /// </summary>
        public CrrIOInfo? GetRightPortInfo(int outIndex)
        {
            int count = 0;
            // With the speaker-zone flag off, index 0 is the single AEC Ref output. Front and
            // overheads follow it, each taking one port with no AEC Ref partner.
            if (bool.Parse(GetProperty(PROP_AECREF_SPEAKER_ZONE).GetValue().ToString()) == false)
            {
                if (outIndex == count)
                {
                    return new CrrIOInfo
                    {
                        PortType = CrrPortType.AECRef,
                        LabelName = "AEC Ref",
                        TypeIndex = 1,
                        SourceType = "M",
                        Channel = "L",
                        RoomNumber = 0,
                        Index = outIndex
                    };
                }
                if (bool.Parse(GetProperty(PROP_FRONT_ENABLE).GetValue().ToString()))
                {
                    if (bool.Parse(GetProperty(PROP_FRONT_SRC).GetValue().ToString()) == false)
                    {
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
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
                    else
                    {
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.Output,
                                LabelName = "Front",
                                TypeIndex = 1,
                                SourceType = "S",
                                Channel = "L",
                                RoomNumber = 0,
                                Index = outIndex
                            };
                        }
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.Output,
                                LabelName = "Front",
                                TypeIndex = 1,
                                SourceType = "S",
                                Channel = "R",
                                RoomNumber = 0,
                                Index = outIndex
                            };
                        }
                    }
                }
                if (0 < CountOfVoicelift)
                {
                    for (int i = 0; i < CountOfVoicelift; i++)
                    {
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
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
            }
            else
            {
                // With the flag on, the front starts at index 0 because the counter is not
                // advanced first. Example with a mono front and 2 overheads: 0 Front, 1 AEC Ref F,
                // 2 Overhead 1, 3 AEC Ref 1, 4 Overhead 2, 5 AEC Ref 2, and aux starts at 6.
                if (bool.Parse(GetProperty(PROP_FRONT_ENABLE).GetValue().ToString()))
                {
                    if (bool.Parse(GetProperty(PROP_FRONT_SRC).GetValue().ToString()) == false)
                    {
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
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
                    else
                    {
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.Output,
                                LabelName = "Front",
                                TypeIndex = 1,
                                SourceType = "S",
                                Channel = "L",
                                RoomNumber = 0,
                                Index = outIndex
                            };
                        }
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.Output,
                                LabelName = "Front",
                                TypeIndex = 1,
                                SourceType = "S",
                                Channel = "R",
                                RoomNumber = 0,
                                Index = outIndex
                            };
                        }
                    }
                    // One AEC Ref F output always follows the front port or ports in this layout.
                    count++;
                    if (outIndex == count)
                    {
                        return new CrrIOInfo
                        {
                            PortType = CrrPortType.AECRef_F,
                            LabelName = "AEC Ref F",
                            TypeIndex = 1,
                            SourceType = "M",
                            Channel = "L",
                            RoomNumber = 0,
                            Index = outIndex
                        };
                    }
                    // Each overhead is paired with its own AEC Ref output, and both share the same
                    // TypeIndex.
                    if (0 < CountOfVoicelift)
                    {
                        for (int i = 0; i < CountOfVoicelift; i++)
                        {
                            count++;
                            if (outIndex == count)
                            {
                                return new CrrIOInfo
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
                            count++;
                            if (outIndex == count)
                            {
                                return new CrrIOInfo
                                {
                                    PortType = CrrPortType.AECRef_Spkr,
                                    LabelName = "AEC Ref",
                                    TypeIndex = i + 1,
                                    SourceType = "M",
                                    Channel = "L",
                                    RoomNumber = 0,
                                    Index = outIndex
                                };
                            }
                        }
                    }
                }
                else if (0 < CountOfVoicelift)
                {
                    // With the front disabled, the first overhead sits at index 0 and the counter
                    // advances only between ports. Example with 2 overheads: 0 Overhead 1, 1 AEC
                    // Ref 1, 2 Overhead 2, 3 AEC Ref 2.
                    for (int i = 0; i < CountOfVoicelift; i++)
                    {
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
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
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.AECRef_Spkr,
                                LabelName = "AEC Ref",
                                TypeIndex = i + 1,
                                SourceType = "M",
                                Channel = "L",
                                RoomNumber = 0,
                                Index = outIndex
                            };
                        }
                        // No advance follows the last pair, because the first aux port increments
                        // the counter itself and so lands directly after the last AEC Ref.
                        if ((i < (CountOfVoicelift - 1)))
                        {
                            count++;
                        }
                    }
                }
            }
            // The aux source list is indexed for each aux output and must hold at least CountOfAux
            // entries. A stereo entry takes two ports.
            string[] auxSrcList = GetProperty(PROP_AUX_SRC_LIST).GetValue().ToString().Split(',');
            if (0 < CountOfAux)
            {
                for (int i = 0; i < CountOfAux; i++)
                {
                    if (IsStereo(auxSrcList[i]) == false)
                    {
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.Aux,
                                LabelName = "Aux",
                                TypeIndex = i + 1,
                                SourceType = "M",
                                Channel = "L",
                                RoomNumber = 0,
                                Index = outIndex
                            };
                        }
                    }
                    else
                    {
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.Aux,
                                LabelName = "Aux",
                                TypeIndex = i + 1,
                                SourceType = "S",
                                Channel = "L",
                                RoomNumber = 0,
                                Index = outIndex
                            };
                        }
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.Aux,
                                LabelName = "Aux",
                                TypeIndex = i + 1,
                                SourceType = "S",
                                Channel = "R",
                                RoomNumber = 0,
                                Index = outIndex
                            };
                        }
                    }
                }
            }
            // Far-end outputs use the same telecon source list as the far-end inputs on the left
            // side.
            string[] telSrcList = GetProperty(PROP_TEL_SRC_LIST).GetValue().ToString().Split(',');
            if (0 < CountOfTelecon)
            {
                for (int i = 0; i < CountOfTelecon; i++)
                {
                    if (IsStereo(telSrcList[i]) == false)
                    {
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.FarEndOut,
                                LabelName = LBL_FAR_END,
                                TypeIndex = i + 1,
                                SourceType = "M",
                                Channel = "L",
                                RoomNumber = 0,
                                Index = outIndex
                            };
                        }
                    }
                    else
                    {
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.FarEndOut,
                                LabelName = LBL_FAR_END,
                                TypeIndex = i + 1,
                                SourceType = "S",
                                Channel = "L",
                                RoomNumber = 0,
                                Index = outIndex
                            };
                        }
                        count++;
                        if (outIndex == count)
                        {
                            return new CrrIOInfo
                            {
                                PortType = CrrPortType.FarEndOut,
                                LabelName = LBL_FAR_END,
                                TypeIndex = i + 1,
                                SourceType = "S",
                                Channel = "R",
                                RoomNumber = 0,
                                Index = outIndex
                            };
                        }
                    }
                }
            }
            // Two fixed AMM Sum outputs precede the room-controller outputs.
            count++;
            if (outIndex == count)
            {
                return new CrrIOInfo
                {
                    PortType = CrrPortType.RCAMMSum,
                    LabelName = "AMM Sum",
                    TypeIndex = 1,
                    SourceType = "M",
                    Channel = "L",
                    RoomNumber = 0,
                    Index = outIndex
                };
            }
            count++;
            if (outIndex == count)
            {
                return new CrrIOInfo
                {
                    PortType = CrrPortType.RCAMMSumPreAec,
                    LabelName = "AMM Sum (Pre-AEC)",
                    TypeIndex = 1,
                    SourceType = "M",
                    Channel = "L",
                    RoomNumber = 0,
                    Index = outIndex
                };
            }
            // The right side has a single room-controller block, tagged with this node's own room
            // number. The left side instead has one block per other room.
            int currentRm = (int)GetProperty(PROP_ROOM_NUMBER).GetValue();
            count++;
            if (outIndex == count) // Room Controller Mics
            {
                return new CrrIOInfo
                {
                    PortType = CrrPortType.RCMicsOut,
                    LabelName = "RC Mics",
                    TypeIndex = 0,
                    SourceType = "M",
                    Channel = "L",
                    RoomNumber = currentRm,
                    Index = outIndex
                };
            }
            // The RC PreMics output exists only when the node has mics.
            if (0 < ActualCountOfMic)
            {
                count++;
                if (outIndex == count) // Room Controller Pre-Mics
                {
                    return new CrrIOInfo
                    {
                        PortType = CrrPortType.RCPreMicsOut,
                        LabelName = "RC PreMics",
                        TypeIndex = 0,
                        SourceType = "M",
                        Channel = "L",
                        RoomNumber = currentRm,
                        Index = outIndex
                    };
                }
            }
            // The non-mic output's mono or stereo shape comes from PROP_RM_NONMIC_SRC, which is
            // unboxed directly as a bool, instead of being read from port labels as on the left
            // side.
            if ((bool)GetProperty(PROP_RM_NONMIC_SRC).GetValue() == false) // Room Controller Non-Mics
            {
                count++;
                if (outIndex == count)
                {
                    return new CrrIOInfo
                    {
                        PortType = CrrPortType.RCNonMicsOut,
                        LabelName = "RC NonMics",
                        TypeIndex = 0,
                        SourceType = "M",
                        Channel = "L",
                        RoomNumber = currentRm,
                        Index = outIndex
                    };
                }
            }
            else
            {
                count++;
                if (outIndex == count)
                {
                    return new CrrIOInfo
                    {
                        PortType = CrrPortType.RCNonMicsOut,
                        LabelName = "RC NonMics L",
                        TypeIndex = 0,
                        SourceType = "S",
                        Channel = "L",
                        RoomNumber = currentRm,
                        Index = outIndex
                    };
                }
                count++;
                if (outIndex == count)
                {
                    return new CrrIOInfo
                    {
                        PortType = CrrPortType.RCNonMicsOut,
                        LabelName = "RC NonMics R",
                        TypeIndex = 0,
                        SourceType = "S",
                        Channel = "R",
                        RoomNumber = currentRm,
                        Index = outIndex
                    };
                }
            }
            count++;
            if (outIndex == count) // Room Controller Chain
            {
                return new CrrIOInfo
                {
                    PortType = CrrPortType.RCChainOut,
                    LabelName = "RC Chain",
                    TypeIndex = 0,
                    SourceType = "M",
                    Channel = "L",
                    RoomNumber = currentRm,
                    Index = outIndex
                };
            }
            count++;
            if (outIndex == count) // Room Controller Chain(Pre-AEC)
            {
                return new CrrIOInfo
                {
                    PortType = CrrPortType.RCChainPreAecOut,
                    LabelName = "RC Chain (Pre-AEC)",
                    TypeIndex = 0,
                    SourceType = "M",
                    Channel = "L",
                    RoomNumber = currentRm,
                    Index = outIndex
                };
            }
            // Reached when outIndex lies past all counted outputs.
            return null;
        }
        /// <summary>
        /// Does nothing beyond the base class's post-load setup.
        /// </summary>
        public override void PostLoadSetup()
        {
            base.PostLoadSetup();
        }

        /// <summary>
        /// Collects AudioRouteRx nodes that receive from this node's room-controller outputs, then
        /// AudioRouteTx nodes that feed its room-controller inputs. Each node appears once, in the
        /// order first found.
        /// </summary>
        public List<SPModuleNode> FindAudioRouteConnectedToCrr()
        {
            List<SPModuleNode> returnValue = new List<SPModuleNode>();
            // The scans start at the first RC Mics port on each side. That is where the
            // room-controller ports begin in the layouts above, so the local audio ports are left
            // out.
            int rightPortStartIndex = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut);
            int leftPortStartIndex = FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCMicsIn);

            for (int i = rightPortStartIndex; i < RightPorts.Count; i++)
            {
                foreach (IGoLink link in RightPorts[i].Links)
                {
                    // Outputs are linked from this node, so the node of interest is each link's
                    // destination.
                    AbstractNode toNode = (link as GraphLink).ToAbstractNode;
                    if (toNode is AudioRouteRx)
                    {
                        AudioRouteRx toAudioRouteRx = toNode as AudioRouteRx;
                        // A route node linked to several ports is added only once.
                        if (!returnValue.Contains(toAudioRouteRx))
                        {
                            returnValue.Add(toAudioRouteRx);
                        }
                    }
                }
            }
            for (int i = leftPortStartIndex; i < LeftPorts.Count; i++)
            {
                foreach (IGoLink link in LeftPorts[i].Links)
                {
                    // Inputs are linked into this node, so the node of interest is each link's
                    // source.
                    AbstractNode fromNode = (link as GraphLink).FromAbstractNode;
                    if (fromNode is AudioRouteTx)
                    {
                        AudioRouteTx fromAudioRouteTx = fromNode as AudioRouteTx;
                        if (!returnValue.Contains(fromAudioRouteTx))
                        {
                            returnValue.Add(fromAudioRouteTx);
                        }
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Collects the Dante nodes tied to this node's room-controller ports. From the outputs it
        /// takes each DanteTx that is linked and every DanteRx that DanteRouteManager returns for
        /// that Tx's NodeID. From the inputs it takes each DanteRx that is linked and, in some
        /// cases, the DanteTx that Rx names as its peer.
        /// </summary>
        public List<SPModuleNode> FindDanteAudioRouteConnectedToCrr()
        {
            List<SPModuleNode> returnValue = new List<SPModuleNode>();
            int rightPortStartIndex = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut);
            int leftPortStartIndex = FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCMicsIn);

            for (int i = rightPortStartIndex; i < RightPorts.Count; i++)
            {
                foreach (IGoLink link in RightPorts[i].Links)
                {
                    AbstractNode toNode = (link as GraphLink).ToAbstractNode;
                    if (toNode is DanteTx)
                    {
                        DanteTx connectedDanteTx = toNode as DanteTx;
                        if (!returnValue.Contains(connectedDanteTx))
                        {
                            returnValue.Add(connectedDanteTx);
                            // The related Rx nodes are gathered only the first time a Tx is added,
                            // so a Tx reached through several ports is expanded once.
                            foreach (DanteRx connectedDanteRx in DanteRouteManager.Instance.GetDarRxCousins(
                                         connectedDanteTx.NodeID))
                            {
                                if (!returnValue.Contains(connectedDanteRx))
                                {
                                    returnValue.Add(connectedDanteRx);
                                }
                            }
                        }
                    }
                }
            }
            for (int i = leftPortStartIndex; i < LeftPorts.Count; i++)
            {
                foreach (IGoLink link in LeftPorts[i].Links)
                {
                    AbstractNode fromNode = (link as GraphLink).FromAbstractNode;
                    if (fromNode is DanteRx)
                    {
                        DanteRx connectedDanteRx = fromNode as DanteRx;
                        // The peer Tx is identified through the Rx's peerTxNodeID property, read
                        // as a string.
                        string peerTxId = connectedDanteRx.GetProperty("peerTxNodeID").GetValue().ToString();
                        // An empty id and the "000000" value are both treated as having no peer Tx
                        // to look up.
                        if (!peerTxId.Equals(string.Empty) && !peerTxId.Equals("000000"))
                        {
                            // Finds every DanteRx in the project that names the same peer Tx.
                            List<DanteRx?> darChannelDanteRxChildren = IDEForm.Instance.GetAbstractNodes<DanteRx>(-1)
                                .Where(dante => dante.GetProperty("peerTxNodeID").GetValue().ToString().Equals(peerTxId)).ToList();
                            // The peer Tx is added only when at most one Rx names it. A Tx shared
                            // by several Rx nodes is left out of the result.
                            if (darChannelDanteRxChildren.Count <= 1)
                            {
                                DanteTx fromDanteTx = DanteRouteManager.Instance.GetTxFromNodeId(peerTxId);
                                // The peer lookup may return null, and that case is skipped.
                                if (fromDanteTx != null && !returnValue.Contains(fromDanteTx))
                                {
                                    returnValue.Add(fromDanteTx);
                                }
                            }
                        }
                        // The linked Rx itself is added whether or not its peer Tx was added.
                        if (!returnValue.Contains(connectedDanteRx))
                        {
                            returnValue.Add(connectedDanteRx);
                        }
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Does the same work as the output half of FindDanteAudioRouteConnectedToCrr. It returns
        /// each DanteTx linked from a room-controller output plus the Rx nodes DanteRouteManager
        /// lists for it, and ignores the input side.
        /// </summary>
        public List<SPModuleNode> FindDanteTxAndPeerRx()
        {
            List<SPModuleNode> returnValue = new List<SPModuleNode>();
            int rightPortStartIndex = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut);

            for (int i = rightPortStartIndex; i < RightPorts.Count; i++)
            {
                foreach (IGoLink link in RightPorts[i].Links)
                {
                    AbstractNode toNode = (link as GraphLink).ToAbstractNode;
                    if (toNode is DanteTx)
                    {
                        DanteTx connectedDanteTx = toNode as DanteTx;
                        if (!returnValue.Contains(connectedDanteTx))
                        {
                            returnValue.Add(connectedDanteTx);
                            foreach (DanteRx connectedDanteRx in DanteRouteManager.Instance.GetDarRxCousins(
                                         connectedDanteTx.NodeID))
                            {
                                if (!returnValue.Contains(connectedDanteRx))
                                {
                                    returnValue.Add(connectedDanteRx);
                                }
                            }
                        }
                    }
                }
            }
            return returnValue;
        }
    }
}
