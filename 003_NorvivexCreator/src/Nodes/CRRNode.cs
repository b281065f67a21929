/*
 * Works out the default routing of a CRR node's matrix and keeps the node's linked AMMs and port
 * layout consistent with it. When the default-setting button is pressed,
 * OnClickedDefaultSettingButton walks a block of CRR matrix cells. For each cell it picks a
 * cross-point state from the input and output port types, and resets the level. Where a matching
 * speaker-matrix row and column exist, both the state and the level are copied from the speaker
 * matrix. Other methods follow CRR link ports, directly or through AudioRouteRx peers, to find AMM
 * and gated AMM nodes and share a nominal limit among them. The rest mirrors master mute onto
 * output ports and pads port spacing so the RCAMMChain and RCAMMSum ports line up.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Northwoods.Go;
using System.Windows.Controls;
using System.Data;
using Serilog;
using Newtonsoft.Json;
using System.Linq;
using Norvivex.Creator.Views;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.Shared;
using System.Windows.Documents;

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable
    {
        /// <summary>
        /// Returns the default state of one CRR cross point. The rules are tested in order and the
        /// first match wins, so moving a check changes the result; for example, the stereo L/R
        /// check runs before the AEC reference rule. Several exits return the property's current
        /// value, which leaves the user's setting alone.
        /// </summary>
        bool GetOriginalValueForCrrMatrixCrossPoint(int inIndex, int outIndex, bool changedMatrixMode, bool toAdvanced, CreatorProperty propCrrMatrixClossPoint)
        {
            // Read up front because several later branches return this value unchanged.
            bool origianlValue = (bool)propCrrMatrixClossPoint.GetValue();
            CrrIOInfo crrInputInfo = GetCrrMatrixInputInfo(inIndex);
            CrrIOInfo crrOutputInfo = GetCrrMatrixOutputInfo(outIndex);

            // An index with no port description, on either side, keeps its current state.
            if (crrInputInfo == null || crrOutputInfo == null) return origianlValue;

            if (propCrrMatrixClossPoint == null)
                return origianlValue;

            // A far-end input is never routed back to the far-end output with the same TypeIndex;
            // far-end 2 in to far-end 2 out comes out false.
            if (crrInputInfo.PortType == CrrPortType.FarEndIn && crrOutputInfo.PortType == CrrPortType.FarEndOut)
            {
                if (crrInputInfo.TypeIndex == crrOutputInfo.TypeIndex)
                {
                    return false;
                }
            }

            // During a matrix-mode change, RC mic inputs and RC pre-mic outputs keep whatever they
            // had.
            if (changedMatrixMode == true && (crrInputInfo.PortType == CrrPortType.RCMicsIn || crrOutputInfo.PortType == CrrPortType.RCPreMicsOut))
            {
                return origianlValue;
            }

            // Stereo sources ("S") are never crossed between channels: L to R and R to L are off,
            // while L to L stays open to the later rules.
            if (crrInputInfo.SourceType.Equals("S") && crrOutputInfo.SourceType.Equals("S") && 
                ((crrInputInfo.Channel.Equals("L") && crrOutputInfo.Channel.Equals("R"))
                || (crrInputInfo.Channel.Equals("R") && crrOutputInfo.Channel.Equals("L"))))
            {
                return false;
            }

            // AEC reference outputs depend only on whether the input's room is combined, whatever
            // the input type.
            if (crrOutputInfo.PortType == CrrPortType.AECRef)
            {
                return IsCombine(crrInputInfo.RoomNumber);
            }

            // Mic-mix inputs are on exactly for the output types listed in DefaultOut_MicMix.
            if (crrInputInfo.PortType == CrrPortType.MicsMix)
            {
                return DefaultOut_MicMix.Contains(crrOutputInfo.PortType);
            }
            else if (crrInputInfo.PortType == CrrPortType.Mic)
            {
                // A Mic input is on only for listed output types. RCPreMicsOut is always on, the
                // other listed types copy the speaker matrix, and unlisted types are off.
                if (DefaultOut_Mic_DefaultSettingBtnClicked.Contains(crrOutputInfo.PortType))
                {
                    if (crrOutputInfo.PortType == CrrPortType.RCPreMicsOut)
                    {
                        return true;
                    }
                    return SyncCrossPointFromSpkrMtrxToCrrMtrx(crrInputInfo, crrOutputInfo, propCrrMatrixClossPoint);
                }
                return false;
            }
            else if (crrInputInfo.PortType == CrrPortType.Program)
            {
                // && binds tighter than ||, so this reads: listed AND (neither Output nor Spkr, OR
                // the speaker matrix has the point on). Listed non-speaker outputs are on
                // outright, and Output/Spkr follow the speaker matrix.
                return DefaultOut_Program.Contains(crrOutputInfo.PortType) &&
                (crrOutputInfo.PortType != CrrPortType.Output &&
                crrOutputInfo.PortType != CrrPortType.Spkr
                || SyncCrossPointFromSpkrMtrxToCrrMtrx(crrInputInfo, crrOutputInfo, propCrrMatrixClossPoint));
            }
            else if (crrInputInfo.PortType == CrrPortType.FarEndIn)
            {
                // Same pattern as Program inputs, using the far-end default list.
                return DefaultOut_FarEndIn.Contains(crrOutputInfo.PortType) &&
                (crrOutputInfo.PortType != CrrPortType.Output &&
                crrOutputInfo.PortType != CrrPortType.Spkr ||
                SyncCrossPointFromSpkrMtrxToCrrMtrx(crrInputInfo, crrOutputInfo, propCrrMatrixClossPoint));
            }
            else if (crrInputInfo.PortType == CrrPortType.RCMicsIn)
            {
                // RC mic inputs use their default list only, with no speaker-matrix lookup.
                return DefaultOut_RcMics.Contains(crrOutputInfo.PortType);
            }
            else if (crrInputInfo.PortType == CrrPortType.RCPreMicsIn)
            {
                // When switching into advanced mode, the speaker and output cross points of an RC
                // pre-mic input keep their current state.
                if (changedMatrixMode && toAdvanced)
                {
                    if (crrOutputInfo.PortType == CrrPortType.Spkr ||
                        crrOutputInfo.PortType == CrrPortType.Output)

                    {
                        return origianlValue;
                    }
                }

                // Speaker and output targets are chosen by mic count: with no mics, a fixed
                // default applies; otherwise the speaker matrix decides.
                if (crrOutputInfo.PortType == CrrPortType.Spkr ||
                    crrOutputInfo.PortType == CrrPortType.Output)
                {
                    // With no mics, the point goes on for Spkr when there is at least one voice
                    // lift, and for Output when there is none; the other of the two stays off.
                    if (1 > ActualCountOfMic)
                    {
                        if (0 < CountOfVoicelift)
                        {
                            return crrOutputInfo.PortType == CrrPortType.Spkr;
                        }
                        else
                        {
                            return crrOutputInfo.PortType == CrrPortType.Output;
                        }
                    }
                    else
                    {
                        // Scans every speaker-matrix active property except names ending "_0". It
                        // strips the prefix and splits the "in_out" suffix; for example, "3_2"
                        // gives speaker input 2 and output 1, since each number is one-based. It
                        // keeps points whose input is a Mic and whose output has this output's
                        // PortType and TypeIndex, and returns true if any kept point is on.
                        return (from crossPoint in (from name in Properties.GetPropertyNames() where name.StartsWith(PropCrossPointActive) && name.EndsWith("_0") == false select name).ToList()
                                where GetSpeakerMatrixInputInfo(int.Parse(crossPoint.Replace(PropCrossPointActive, string.Empty).Split('_')[0]) - 1) != null
                                && GetSpeakerMatrixOutputInfo(int.Parse(crossPoint.Replace(PropCrossPointActive, string.Empty).Split('_')[1]) - 1) != null
                                && GetSpeakerMatrixInputInfo(int.Parse(crossPoint.Replace(PropCrossPointActive, string.Empty).Split('_')[0]) - 1).PortType == CrrPortType.Mic
                                &&(GetSpeakerMatrixOutputInfo(int.Parse(crossPoint.Replace(PropCrossPointActive, string.Empty).Split('_')[1]) - 1).PortType == crrOutputInfo.PortType
                                    && GetSpeakerMatrixOutputInfo(int.Parse(crossPoint.Replace(PropCrossPointActive, string.Empty).Split('_')[1]) - 1).TypeIndex == crrOutputInfo.TypeIndex)
                                select crossPoint).Any(crossPoint => (bool)GetPropertyValue(crossPoint));
                    }
                }
                else if (changedMatrixMode == false && (crrOutputInfo.PortType != CrrPortType.Spkr
                    && crrOutputInfo.PortType != CrrPortType.Output))
                {
                    // Without a mode change, an RC pre-mic input is off for every output other
                    // than speaker and output.
                    return false;
                }
                else if (crrOutputInfo.PortType != CrrPortType.Spkr
                    && crrOutputInfo.PortType != CrrPortType.Output)
                {
                    // With a mode change, those other outputs keep their current state.
                    return origianlValue;
                }
                else
                {
                    return false;
                }
            }
            else if (crrInputInfo.PortType == CrrPortType.RCNonMicsIn)
            {
                return DefaultOut_RcNonMics.Contains(crrOutputInfo.PortType) &&
                (crrOutputInfo.PortType != CrrPortType.Output &&
                crrOutputInfo.PortType != CrrPortType.Spkr
                || SyncCrossPointFromSpkrMtrxToCrrMtrx(crrInputInfo, crrOutputInfo, propCrrMatrixClossPoint));
            }
            else
            {
                // Input types not handled above default to off.
                return false;
            }
        }

        /// <summary>
        /// Resets the level of one CRR cell. It copies the speaker-matrix level where a matching
        /// row and column exist. Otherwise it uses the attenuation value for a stereo/mono mix, or
        /// 0.0. The level property name joins the one-based input number with the zero-based
        /// outIndex, matching the cross-point name built by the caller.
        /// </summary>
        void SetOriginalValueForCrrMatrixLevel(int inIndex, int outIndex, bool changedMatrixMode)
        {
            CrrIOInfo crrInputInfo = GetCrrMatrixInputInfo(inIndex);
            CrrIOInfo crrOutputInfo = GetCrrMatrixOutputInfo(outIndex);

            CreatorProperty propCrrMatrixLevel = GetProperty(PROP_CRR_MATRIX_LEVEL + (inIndex + 1) + "_" + outIndex);
            // Missing port info or a missing level property leaves the cell untouched.
            if (crrInputInfo == null || crrOutputInfo == null ) return;

            if (propCrrMatrixLevel == null)
                return;

            // AEC reference levels are never reset here.
            if (crrOutputInfo.PortType == CrrPortType.AECRef)
                return;

            // These skips mirror the cross-point rules, so a mode change keeps the RC mic and RC
            // pre-mic levels as set.
            if (changedMatrixMode)
            {
                if (crrInputInfo.PortType == CrrPortType.RCMicsIn || crrOutputInfo.PortType == CrrPortType.RCPreMicsOut)
                {
                    return;
                }
            }

            // An RC pre-mic input in a mode change only has its speaker and output levels reset.
            if (changedMatrixMode == true &&
                crrInputInfo.PortType == CrrPortType.RCPreMicsIn &&
                crrOutputInfo.PortType != CrrPortType.Spkr &&
                crrOutputInfo.PortType != CrrPortType.Output)
            {
                return;
            }

            // Both lookups return -1 when the speaker matrix has no matching row or column.
            int inCrrMatrixSpkrIndex = FindSpeakerMatrixInputIndex(crrInputInfo);
            int outCrrMatrixSpkrIndex = FindSpeakerMatrixOutputIndex(crrOutputInfo.PortType, crrOutputInfo.TypeIndex);

            // An RC non-mic input with no row of its own borrows the far-end row, and failing that
            // the program row, before deciding whether to copy.
            if (inCrrMatrixSpkrIndex == -1 && crrInputInfo.PortType == CrrPortType.RCNonMicsIn)
            {
                inCrrMatrixSpkrIndex = FindSpeakerMatrixInputIndex(CrrPortType.FarEndIn);
            }
            if (inCrrMatrixSpkrIndex == -1 && crrInputInfo.PortType == CrrPortType.RCNonMicsIn)
            {
                inCrrMatrixSpkrIndex = FindSpeakerMatrixInputIndex(CrrPortType.Program);
            }
            // A copy happens only when both a speaker-matrix row and column were found.
            if (inCrrMatrixSpkrIndex != -1 && outCrrMatrixSpkrIndex != -1)
            {
                SyncLevelFromSpkrMtrxToCrrMtrx(crrInputInfo, crrOutputInfo, propCrrMatrixLevel);
            }
            else if ((IsStereo(crrInputInfo.SourceType) && !IsStereo(crrOutputInfo.SourceType))
              || (!IsStereo(crrInputInfo.SourceType) && IsStereo(crrOutputInfo.SourceType)))
            {
                // Exactly one side is stereo here, so the mixed cell gets the attenuation level
                // instead of unity.
                propCrrMatrixLevel.SetValue(GetAttenuationValue());
            }
            else
            {
                // Matching mono/mono or stereo/stereo cells with no speaker-matrix counterpart go
                // to 0.0.
                propCrrMatrixLevel.SetValue(0.0);
            }
        }

        /// <summary>
        /// Resets every cell from the start indices to the end of the CRR matrix. For each cell it
        /// sets the cross point first and then the level. With a start of 4 and 6 inputs, only rows
        /// 4 and 5 change. Passing larger start indices limits the reset to the advanced part of
        /// the matrix.
        /// </summary>
        public void OnClickedDefaultSettingButton(int startAdvMtrxInIndex, int startAdvMtrxOutIndex, bool changedMatrixMode, bool toAdvanced)
        {
            for (int inIndex = startAdvMtrxInIndex; inIndex < CountOfCrrMatrixInput; inIndex++)
            {
                for (int outIndex = startAdvMtrxOutIndex; outIndex < CountOfCrrMatrixOutput; outIndex++)
                {
                    CreatorProperty propCrrMatricCrossPoint = GetProperty(PROP_CRR_MATRIX_CROSS_POINT + (inIndex + 1) + "_" + outIndex);
                    if (propCrrMatricCrossPoint != null)
                    {
                        // The property itself is passed in so the rule method can return its
                        // current value when a cell must stay as it is.
                        propCrrMatricCrossPoint.SetValue(GetOriginalValueForCrrMatrixCrossPoint(inIndex, outIndex, changedMatrixMode, toAdvanced, propCrrMatricCrossPoint));
                    }
                    // The level is reset even when no cross-point property exists for the cell,
                    // because the level method looks up its own property.
                    SetOriginalValueForCrrMatrixLevel(inIndex, outIndex, changedMatrixMode);
                }
            }
        }

        /// <summary>
        /// Copies a speaker-matrix cross point into the CRR matrix. Speaker-matrix names use
        /// one-based numbers on both sides, so speaker input 0 and output 2 read "…1_3". Without a
        /// matching row and column, the CRR cell keeps its current state.
        /// </summary>
        bool SyncCrossPointFromSpkrMtrxToCrrMtrx(CrrIOInfo crrInputInfo, CrrIOInfo crrOutputInfo, CreatorProperty propCrrMatrixClossPoint)
        {
            int inCrrMatrixSpkrIndex = FindSpeakerMatrixInputIndex(crrInputInfo);
            int outCrrMatrixSpkrIndex = FindSpeakerMatrixOutputIndex(crrOutputInfo.PortType, crrOutputInfo.TypeIndex);
            if (inCrrMatrixSpkrIndex != -1 && outCrrMatrixSpkrIndex != -1)
            {
                bool isCrossPointActive = (bool)GetProperty(PropCrossPointActive + (inCrrMatrixSpkrIndex + 1) + "_" + (outCrrMatrixSpkrIndex + 1)).GetValue();
                if (crrInputInfo.SourceType.Equals("S") && crrOutputInfo.SourceType.Equals("S") &&
                ((crrInputInfo.Channel.Equals("L") && crrOutputInfo.Channel.Equals("R"))
                   || (crrInputInfo.Channel.Equals("R") && crrOutputInfo.Channel.Equals("L"))))
                {
                    // Cross-channel stereo stays off even when the speaker matrix has it on.
                    return false;
                }
                return isCrossPointActive;
            }
            else
            {
                return (bool)propCrrMatrixClossPoint.GetValue();
            }
        }

        /// <summary>
        /// Copies a speaker-matrix level to every CRR cell that shares this cell's input and output
        /// type. It collects all CRR rows and columns of the same PortType and TypeIndex, then
        /// passes each cell's level property to SynchronizeMatrixProps, together with those index
        /// lists and the speaker-matrix indices.
        /// </summary>
        void SyncLevelFromSpkrMtrxToCrrMtrx(CrrIOInfo crrInputInfo, CrrIOInfo crrOutputInfo, CreatorProperty propCrrMatrixLevel)
        {
            int inCrrMatrixSpkrIndex = FindSpeakerMatrixInputIndex(crrInputInfo);
            int outCrrMatrixSpkrIndex = FindSpeakerMatrixOutputIndex(crrOutputInfo.PortType, crrOutputInfo.TypeIndex);
            // Same RC non-mic fallback as the level reset: far-end row first, then program row.
            if (inCrrMatrixSpkrIndex == -1 && crrInputInfo.PortType == CrrPortType.RCNonMicsIn)
            {
                inCrrMatrixSpkrIndex = FindSpeakerMatrixInputIndex(CrrPortType.FarEndIn);
            }
            if (inCrrMatrixSpkrIndex == -1 && crrInputInfo.PortType == CrrPortType.RCNonMicsIn)
            {
                inCrrMatrixSpkrIndex = FindSpeakerMatrixInputIndex(CrrPortType.Program);
            }
            List<int> indiceOfCrrIn = new List<int>();
            List<int> indiceOfCrrOut = FindCrrMatrixOutputIndices(crrOutputInfo.PortType, crrOutputInfo.TypeIndex);

            if (crrInputInfo.PortType == CrrPortType.FarEndIn)
            {
                // Only the loop pass where telecon equals the input's TypeIndex adds rows. The
                // result is every far-end row of that TypeIndex, or an empty list when TypeIndex
                // lies outside 1..CountOfTelecon.
                for (int telecon = 1; telecon <= CountOfTelecon; telecon++)
                {
                    if (telecon == crrInputInfo.TypeIndex)
                    {
                        indiceOfCrrIn.AddRange(FindCrrMatrixInputIndices(crrInputInfo.PortType, telecon));
                    }
                }
            }
            else
            {
                indiceOfCrrIn = FindCrrMatrixInputIndices(crrInputInfo.PortType, crrInputInfo.TypeIndex);
            }

            if (crrInputInfo.PortType == CrrPortType.FarEndIn)
            {
                foreach (int inIndex in indiceOfCrrIn)
                {
                    // For each far-end row, every CRR input of the same far-end TypeIndex is
                    // gathered by scanning the whole matrix.
                    List<int> indiceOfFarEndIn = new List<int>();
                    CrrIOInfo mInputInfo = GetCrrMatrixInputInfo(inIndex);
                    if (mInputInfo != null)
                    {
                        for (int index = 0; index < this.CountOfCrrMatrixInput; index++)
                        {
                            if (GetCrrMatrixInputInfo(index) != null &&
                            GetCrrMatrixInputInfo(index).PortType == CrrPortType.FarEndIn &&
                            mInputInfo.TypeIndex == GetCrrMatrixInputInfo(index).TypeIndex)
                            {
                                indiceOfFarEndIn.Add(index);
                            }
                        }

                        foreach (int index in indiceOfFarEndIn)
                        {
                            foreach (int outIndex in indiceOfCrrOut)
                            {
                                // Level names here are one-based on both sides, unlike the names
                                // built for the reset loop.
                                CreatorProperty mPropCrrMatrixLevel = GetProperty(PROP_CRR_MATRIX_LEVEL + (index + 1) + "_" + (outIndex + 1));
                                SynchronizeMatrixProps(indiceOfFarEndIn, indiceOfCrrOut, inCrrMatrixSpkrIndex, outCrrMatrixSpkrIndex, mPropCrrMatrixLevel);
                            }
                        }
                    }
                }
            }
            else
            {
                // RC non-mic inputs are synced for every room from 1 to 6, not only this input's
                // room. The return afterwards keeps the generic loop below from running.
                if (crrInputInfo.PortType == CrrPortType.RCNonMicsIn)
                {
                    for (int roomNumber = 1; roomNumber <= 6; roomNumber++)
                    {
                        List<int> rcNonMicsInputIndice = FindCrrMatrixInputIndices(CrrPortType.RCNonMicsIn, roomNumber);
                        if (0 < rcNonMicsInputIndice.Count)
                        {
                            foreach (int rcNonMicsInputIndex in rcNonMicsInputIndice)
                            {
                                foreach (int outIndex in indiceOfCrrOut)
                                {
                                    CreatorProperty mPropCrrMatrixLevel = GetProperty(PROP_CRR_MATRIX_LEVEL + (rcNonMicsInputIndex + 1) + "_" + (outIndex + 1));
                                    SynchronizeMatrixProps(rcNonMicsInputIndice, indiceOfCrrOut, inCrrMatrixSpkrIndex, outCrrMatrixSpkrIndex, mPropCrrMatrixLevel);
                                }
                            }
                        }
                    }
                    return;
                }
                // All other input types sync every row and column that share their type and
                // TypeIndex.
                foreach (int inIndex in indiceOfCrrIn)
                {
                    foreach (int outIndex in indiceOfCrrOut)
                    {
                        CreatorProperty mPropCrrMatrixLevel = GetProperty(PROP_CRR_MATRIX_LEVEL + (inIndex + 1) + "_" + (outIndex + 1));
                        SynchronizeMatrixProps(indiceOfCrrIn, indiceOfCrrOut, inCrrMatrixSpkrIndex, outCrrMatrixSpkrIndex, mPropCrrMatrixLevel);
                    }
                }
            }
        }

        /// <summary>
        /// Follows each right port whose label is in PortLabelsOfCrrLinked. A link that ends on a
        /// gated AMM's "Sum" port counts when that AMM's link type is CRR. A link that ends on an
        /// AudioRouteRx is followed through its peer transmitters. Nothing removes duplicates, so a
        /// node reached by two links appears twice.
        /// </summary>
        public List<AMMGated> FindGatedAmmsConnectedToCrrAllLinkPort(CRR crrNode)
        {
            List<AMMGated> gatedAmms = new List<AMMGated>();
            foreach (NodePort rightPort in crrNode.RightPorts.Where(port => PortLabelsOfCrrLinked.Contains(port.Label.Text)).ToList())
            {
                foreach (GraphLink crrLink in rightPort.Links)
                {
                    AbstractNode toNode = crrLink.ToAbstractNode;
                    NodePort toPort = crrLink.ToNodePort;
                    if (toNode is AMMGated && toPort.Label.Text.Equals("Sum"))
                    {
                        AMMGated ammGated = toNode as AMMGated;
                        if (ammGated.LinkType == AMMGated.AmmLinkType.CRR)
                        {
                            gatedAmms.Add(ammGated);
                        }
                    }
                    else if (toNode is AudioRouteRx)
                    {
                        AudioRouteRx rxNode = toNode as AudioRouteRx;
                        gatedAmms.AddRange(this.FindGatedAmmsConnectedToAudioRouteRx(rxNode));
                    }
                }
            }
            return gatedAmms;
        }

        /// <summary>
        /// Same traversal as the gated version, collecting plain AMM nodes.
        /// </summary>
        public List<AMM> FindAmmsConnectedToCrrAllLinkPort(CRR crrNode)
        {
            List<AMM> amms = new List<AMM>();
            foreach (NodePort rightPort in crrNode.RightPorts.Where(port => PortLabelsOfCrrLinked.Contains(port.Label.Text)).ToList()) 
            {
                foreach (GraphLink crrLink in rightPort.Links)
                {
                    AbstractNode toNode = crrLink.ToAbstractNode;
                    NodePort toPort = crrLink.ToNodePort;
                    if (toNode is AMM && toPort.Label.Text.Equals("Sum"))
                    {
                        AMM amm = toNode as AMM;
                        if (amm.LinkType == AMM.AmmLinkType.CRR)
                        {
                            amms.Add(amm);
                        }
                    }
                    else if (toNode is AudioRouteRx)
                    {
                        AudioRouteRx rxNode = toNode as AudioRouteRx;
                        amms.AddRange(this.FindAmmsConnectedToAudioRouteRx(rxNode));
                    }
                }
            }
            return amms;
        }

        /// <summary>
        /// Unlike the all-link-port version, this checks one named right port on each given CRR and
        /// skips null entries. CRRs without that port add nothing.
        /// </summary>
        public List<AMMGated> FindGatedAmmsConnectedToCrrLinkPort(List<CRR> crrs, string linkPortLabel)
        {
            List<AMMGated> gatedAmms = new List<AMMGated>();
            foreach (CRR crr in crrs)
            {
                if (crr != null)
                {
                    var rightPort = crr.RightPorts.FirstOrDefault(port => port.Label.Text.Equals(linkPortLabel));
                    if (rightPort != null)
                    {
                        foreach (GraphLink crrLink in rightPort.Links)
                        {
                            AbstractNode toNode = crrLink.ToAbstractNode;
                            NodePort toPort = (NodePort)crrLink.ToPort;
                            if (toNode is AMMGated && toPort.Label.Text.Equals("Sum"))
                            {
                                AMMGated ammGated = toNode as AMMGated;
                                if (ammGated.LinkType == AMMGated.AmmLinkType.CRR)
                                {
                                    gatedAmms.Add(ammGated);
                                }
                            }
                            else if (toNode is AudioRouteRx)
                            {
                                AudioRouteRx rxNode = toNode as AudioRouteRx;
                                gatedAmms.AddRange(this.FindGatedAmmsConnectedToAudioRouteRx(rxNode));
                            }
                        }
                    }
                }
            }
            return gatedAmms;
        }

        /// <summary>
        /// Expands a receiver into the gated AMMs fed by its peer transmitters. Only the first
        /// matching link on each transmitter port is taken. Nodes whose link is marked removed are
        /// skipped on this path.
        /// </summary>
        public List<AMMGated> FindGatedAmmsConnectedToAudioRouteRx(AudioRouteRx rxNode)
        {
            List<AMMGated> gatedAmms = new List<AMMGated>();
            List<AudioRouteTx> txNodes = rxNode.GetPeerTxes().ToList();
            foreach (AudioRouteTx txNode in txNodes)
            {
                List<NodePort> ports = txNode.GetRightPorts().ToList();
                foreach (NodePort port in ports)
                {
                    GraphLink crrLink = port.Links.OfType<GraphLink>().FirstOrDefault(txLink => txLink.ToAbstractNode is AMMGated && txLink.ToNodePort.Label.Text.Equals("Sum"));
                    if (crrLink != null)
                    {
                        AMMGated toNode = crrLink.ToAbstractNode as AMMGated;
                        if (toNode != null)
                        {
                            if (toNode.LinkType == AMMGated.AmmLinkType.CRR && !toNode.IsLinkRemoved) gatedAmms.Add(toNode);
                        }
                    }
                }
            }

            return gatedAmms;
        }

        /// <summary>
        /// Plain-AMM counterpart of the receiver expansion, with the same first-link-per-port and
        /// removed-link rules.
        /// </summary>
        public List<AMM> FindAmmsConnectedToAudioRouteRx(AudioRouteRx rxNode)
        {
            List<AMM> amms = new List<AMM>();
            List<AudioRouteTx> txNodes = rxNode.GetPeerTxes().ToList();
            foreach (AudioRouteTx txNode in txNodes)
            {
                List<NodePort> ports = txNode.GetRightPorts().ToList();
                foreach (NodePort port in ports)
                {
                    GraphLink crrLink = port.Links.OfType<GraphLink>().FirstOrDefault(txLink => txLink.ToAbstractNode is AMM && txLink.ToNodePort.Label.Text.Equals("Sum"));
                    if (crrLink != null)
                    {
                        AMM toNode = crrLink.ToAbstractNode as AMM;
                        if (toNode != null)
                        {
                            if (toNode.LinkType == AMM.AmmLinkType.CRR && !toNode.IsLinkRemoved) amms.Add(toNode);
                        }
                    }
                }
            }
            return amms;
        }

        /// <summary>
        /// For each gated AMM reached from this CRR, finds the group of gated AMMs combined on the
        /// same link port and writes the group's GetMinOfNomLimit result to every member's
        /// "outputNomLimit". A group reached through several AMMs is recomputed once per member.
        /// </summary>
        public void UpdateMaxNomLimitOfAmmConnectedToCrr()
        {
            var ammGateds = FindGatedAmmsConnectedToCrrAllLinkPort(this);

            foreach (var ammGated in ammGateds)
            {
                if (ammGated != null)
                {
                    List<AMMGated> combineCrrAmmGateds = ammGated.FindGatedAmmsCombineCrrsSameLinkPort(ammGated);
                    double minOfNomLimit = ammGated.GetMinOfNomLimit(combineCrrAmmGateds);
                    foreach (var combineCrrAmmGated in combineCrrAmmGateds)
                    {
                      combineCrrAmmGated.GetProperty("outputNomLimit").SetValue(minOfNomLimit);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the output ports show the master mute state. It assumes ports of each type sit
        /// next to each other, starting at the first index of that type.
        /// </summary>
        public override void UpdatePortShape()
        {
            // The AEC reference port is updated only when it is not acting as a speaker zone.
            if ((bool)this[PROP_AECREF_SPEAKER_ZONE] == false)
            {
                int aecRefPortIndex = FindFirstIndexByTypeFromRightPorts(CrrPortType.AECRef);
                ChangePortMute(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, aecRefPortIndex, (bool)this[PROP_MASTER_MUTE]);
            }
            if ((bool)this[PROP_FRONT_ENABLE])
            {
                // One front port, two with a front source, plus one more as a speaker zone; with
                // front source and speaker zone both on, three ports from the first Output are
                // updated.
                int frontPortCount = (bool)this[PROP_FRONT_SRC] ? 2 : 1;
                if ((bool)this[PROP_AECREF_SPEAKER_ZONE])
                {
                    frontPortCount++;
                }
                int frontPortIndex = FindFirstIndexByTypeFromRightPorts(CrrPortType.Output);
                for (int index = 0; index < frontPortCount; index++)
                {
                    ChangePortMute(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, frontPortIndex, (bool)this[PROP_MASTER_MUTE]);
                    frontPortIndex++;
                }
            }
            int voiceLiftPortIndex = FindFirstIndexByTypeFromRightPorts(CrrPortType.Spkr);
            int voiceLiftCount = this.CountOfVoicelift;
            if ((bool)this[PROP_AECREF_SPEAKER_ZONE])
            {
                // As a speaker zone, each voice lift has two ports; 2 voice lifts means 4 ports
                // are updated.
                voiceLiftCount = (this.CountOfVoicelift * 2);
            }
            for (int index = 0; index < voiceLiftCount; index++)
            {
                ChangePortMute(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, voiceLiftPortIndex, (bool)this[PROP_MASTER_MUTE]);
                voiceLiftPortIndex++;
            }
        }

        /// <summary>
        /// Lays out the ports once with undo recording suspended, so the layout pass leaves nothing
        /// to undo, then hides the AMM ports.
        /// </summary>
        public void InitializePortVisibility()
        {
            if (this.Document != null) this.Document.SkipsUndoManager = true;
            // The flag must be cleared before the call, or the override below would return without
            // laying anything out.
            ignoreUpdatingPortObjectsBounds = false;
            UpdatePortObjectsBounds();
            this.Height = CalculateBodyHeight();
            if (this.Document != null) this.Document.SkipsUndoManager = false;

            HideAmmPorts();
        }

        /// <summary>
        /// Layout is suppressed while ignoreUpdatingPortObjectsBounds is set.
        /// </summary>
        protected override void UpdatePortObjectsBounds()
        {
            if (ignoreUpdatingPortObjectsBounds) return;
            base.UpdatePortObjectsBounds();
        }

        /// <summary>
        /// Requires a room-number property set to 1 or more; a node without one draws no horizontal
        /// line.
        /// </summary>
        private bool CanDrawHorizontalLine()
        {
            CreatorProperty roomNumberProp;
            if (!TryGetProperty(PROP_ROOM_NUMBER, out roomNumberProp)) return false;

            int roomNumber = (int)roomNumberProp.GetValue();
            if (roomNumber < 1) return false;

            NodePort lowestPort = this.GetLowestPortAmongNonRmPorts();
            if (lowestPort.PortAlign == Shared.PortAlign.LEFT)
            {
                int firstIndex = lowestPort.Index + 1;
                int[] spacing = GetPortSpacingArray(Shared.PortAlign.LEFT);
                if (spacing != null && spacing.Length > firstIndex)
                {
                    return true;
                }
            }
            else if (lowestPort.PortAlign == Shared.PortAlign.RIGHT)
            {
                int firstIndex = lowestPort.Index + 1;
                int[] spacing = GetPortSpacingArray(Shared.PortAlign.RIGHT);
                if (spacing != null && spacing.Length > firstIndex)
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// The old spacing of both sides is saved before the base dialog changes it, so the
        /// horizontal-line update can compare old and new.
        /// </summary>
        protected override void OnMenuSetPortGap(object sender, EventArgs args)
        {
            Dictionary<Shared.PortAlign, int[]> oldSpacingArrayDictionary = new Dictionary<Shared.PortAlign, int[]>();
            oldSpacingArrayDictionary.Add(Shared.PortAlign.LEFT, GetPortSpacingArray(Shared.PortAlign.LEFT));
            oldSpacingArrayDictionary.Add(Shared.PortAlign.RIGHT, GetPortSpacingArray(Shared.PortAlign.RIGHT));

            base.OnMenuSetPortGap(sender, args);

            this.UpdatePortSpacingOfHorizontalLine(oldSpacingArrayDictionary);
        }

        protected override void OnMenuClearPortGap(object sender, EventArgs args)
        {
            base.OnMenuClearPortGap(sender, args);
            // After the gaps are cleared, alignment padding is applied again so the RC AMM ports
            // still line up.
            this.AdjustPortSpacingOfHorizontalLine();
        }

        /// <summary>
        /// Pads port spacing so the RCAMMChain port on the left and the RCAMMSum port on the right
        /// sit on one horizontal line. The side holding the lowest non-RM port is handled first;
        /// the other side is then padded to match. Positions are counted in port slots: a port's
        /// index plus every spacing value up to and including it.
        /// </summary>
        public void AdjustPortSpacingOfHorizontalLine()
        {
            if (CanDrawHorizontalLine())
            {
                if (GetLowestPortAmongNonRmPorts().PortAlign == Shared.PortAlign.LEFT)
                {
                    int lowestIndexOfLeftPort = FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain);
                    // The old spacing is copied into an array sized to the current port count.
                    // Extra entries are dropped, and new ports start with no gap.
                    int[] spacingOfLeftPort = new int[this.LeftPorts.Count];
                    int[] oldSpacingOfLeftPort = GetPortSpacingArray(Shared.PortAlign.LEFT);
                    if (oldSpacingOfLeftPort != null)
                    {
                        for (int index = 0; index < oldSpacingOfLeftPort.Length; index++)
                        {
                            if (index < spacingOfLeftPort.Length)
                            {
                                spacingOfLeftPort[index] = oldSpacingOfLeftPort[index];
                            }
                        }
                    }
                    // A zero gap before the chain port becomes 1, so there is always room above
                    // it.
                    if (lowestIndexOfLeftPort < spacingOfLeftPort.Length && spacingOfLeftPort[lowestIndexOfLeftPort] == 0)
                    {
                        spacingOfLeftPort[lowestIndexOfLeftPort] = spacingOfLeftPort[lowestIndexOfLeftPort] + 1;
                    }
                    SetPortSpacingArray(Shared.PortAlign.LEFT, spacingOfLeftPort);

                    int lowestIndexOfRightPort = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSum);
                    int[] spacingOfRightPort = new int[this.RightPorts.Count];
                    int[] oldSpacingOfRightPort = GetPortSpacingArray(Shared.PortAlign.RIGHT);
                    if (oldSpacingOfRightPort != null)
                    {
                        for (int index = 0; index < oldSpacingOfRightPort.Length; index++)
                        {
                            if (index < spacingOfRightPort.Length)
                            {
                                spacingOfRightPort[index] = oldSpacingOfRightPort[index];
                            }
                        }
                    }
                    NodePort rcAmmChainPort = this.LeftPorts[FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain)];
                    // With chain index 3 and spacing [0,1,0,2], the position is 3 + 3 = 6 slots.
                    int leftPortsYpos = 0;
                    if (rcAmmChainPort != null)
                    {
                        leftPortsYpos = rcAmmChainPort.Index;
                        int[] oldLeftSpacingOfLeftPort = GetPortSpacingArray(Shared.PortAlign.LEFT);
                        if (oldLeftSpacingOfLeftPort != null)
                        {
                            for (int index = 0; index <= rcAmmChainPort.Index; index++)
                            {
                                leftPortsYpos += oldLeftSpacingOfLeftPort[index];
                            }
                        }
                    }
                    NodePort rcAmmSumPort = this.RightPorts[FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSum) - 1];
                    int rightPortsYpos = 0;
                    if (rcAmmSumPort != null)
                    {
                        rightPortsYpos = rcAmmSumPort.Index + 1;
                        int[] oldRightSpacingOfRightPort = GetPortSpacingArray(Shared.PortAlign.RIGHT);
                        if (oldRightSpacingOfRightPort != null)
                        {
                            for (int index = 0; index <= rcAmmSumPort.Index; index++)
                            {
                                rightPortsYpos += oldRightSpacingOfRightPort[index];
                            }
                        }
                    }

                    // The gap at the sum port only grows. With the left position at 8, the right
                    // at 5 and an existing gap of 1, it becomes 3; a gap already at 3 or more is
                    // kept.
                    if (spacingOfRightPort.Length > lowestIndexOfRightPort && (leftPortsYpos - rightPortsYpos > spacingOfRightPort[lowestIndexOfRightPort]))
                    {
                        spacingOfRightPort[lowestIndexOfRightPort] = leftPortsYpos - rightPortsYpos;
                    }
                    SetPortSpacingArray(Shared.PortAlign.RIGHT, spacingOfRightPort);
                }
                else
                {
                    // Mirror case: the right side gets its minimum gap first, and the left is
                    // padded to reach the sum port.
                    int lowestIndexOfRightPort = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSum);
                    int[] spacingOfRightPort = new int[this.RightPorts.Count];
                    int[] oldSpacingOfRightPort = GetPortSpacingArray(Shared.PortAlign.RIGHT);
                    if (oldSpacingOfRightPort != null)
                    {
                        for (int index = 0; index < oldSpacingOfRightPort.Length; index++)
                        {
                            if (index < spacingOfRightPort.Length)
                            {
                                spacingOfRightPort[index] = oldSpacingOfRightPort[index];
                            }
                        }
                    }
                    if (lowestIndexOfRightPort < spacingOfRightPort.Length && spacingOfRightPort[lowestIndexOfRightPort] == 0)
                    {
                        spacingOfRightPort[lowestIndexOfRightPort] = spacingOfRightPort[lowestIndexOfRightPort] + 1;
                    }
                    SetPortSpacingArray(Shared.PortAlign.RIGHT, spacingOfRightPort);

                    int lowestIndexOfLeftPort = FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain);
                    int[] spacingOfLeftPort = new int[this.LeftPorts.Count];
                    int[] oldSpacingOfLeftPort = GetPortSpacingArray(Shared.PortAlign.LEFT);
                    if (oldSpacingOfLeftPort != null)
                    {
                        for (int index = 0; index < oldSpacingOfLeftPort.Length; index++)
                        {
                            if (index < spacingOfLeftPort.Length)
                            {
                                spacingOfLeftPort[index] = oldSpacingOfLeftPort[index];
                            }
                        }
                    }
                    NodePort rcAmmSumPort = this.RightPorts[FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSum)];
                    int rightPortsYpos = 0;
                    if (rcAmmSumPort != null)
                    {
                        rightPortsYpos = rcAmmSumPort.Index;
                        int[] oldRightSpacingOfRightPort = GetPortSpacingArray(Shared.PortAlign.RIGHT);
                        if (oldRightSpacingOfRightPort != null)
                        {
                            for (int index = 0; index <= rcAmmSumPort.Index; index++)
                            {
                                rightPortsYpos += oldRightSpacingOfRightPort[index];
                            }
                        }
                    }
                    NodePort rcAmmChainPort = this.LeftPorts[FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain) - 1];
                    int leftPortsYpos = 0;
                    if (rcAmmChainPort != null)
                    {
                        leftPortsYpos = rcAmmChainPort.Index + 1;
                        int[] oldLeftSpacingOfLeftPort = GetPortSpacingArray(Shared.PortAlign.LEFT);
                        if (oldLeftSpacingOfLeftPort != null)
                        {
                            for (int index = 0; index <= rcAmmChainPort.Index; index++)
                            {
                                leftPortsYpos += oldLeftSpacingOfLeftPort[index];
                            }
                        }
                    }

                    // Grows the left gap at the chain port to the position difference, never
                    // shrinking it.
                    if (spacingOfLeftPort.Length > lowestIndexOfLeftPort && (rightPortsYpos - leftPortsYpos > spacingOfLeftPort[lowestIndexOfLeftPort]))
                    {
                        spacingOfLeftPort[lowestIndexOfLeftPort] = rightPortsYpos - leftPortsYpos;
                    }
                    SetPortSpacingArray(Shared.PortAlign.LEFT, spacingOfLeftPort);
                }
            }
            // Calls the base layout directly, so it runs even while the ignore flag is set, then
            // redraws.
            base.UpdatePortObjectsBounds();
            this.InvalidateViews();
        }
    }
}
