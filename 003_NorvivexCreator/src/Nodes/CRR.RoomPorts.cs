/*
 * Lays out, adds, removes and draws the RC ports of a CRR node, and keeps its port-label
 * properties in step with them. FindFirstIndexByTypeFromLeftPorts and
 * FindFirstIndexByTypeFromRightPorts work out where each kind of port starts from the node's
 * properties and counts, and every add, remove, spacing and hide step uses those indices.
 * UpdateRcPorts and UpdateRcPortsForRemoveObject remove the RC ports, rebuild them from the CRRs
 * in the same RC group, then rewrite the label-list properties; they also pause port-bounds
 * updates and put back the saved Bounds. The spacing methods shift the first RC port on each side
 * so the separator drawn in Paint sits between the regular ports and the RC ports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Norvivex.Creator.Nodes.SPModules.Views.CRR;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.ViewModels.CRR;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Serilog;
using System.Windows.Controls;
using Northwoods.Go;
using System.Windows;

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable
    {
        #region Handle Port Spacing Of Horizontal Line
        /// <summary>
        /// Moves the first RC port on each side (RCAMMChain on the left, RCAMMSum on the right)
        /// below the last regular port of both sides, which makes room for the separator line. A
        /// port's vertical slot is its index plus one plus the sum of spacing entries 0 through its
        /// index. oldPortSpacing holds the per-side arrays from before the change. The current
        /// arrays are read and written through GetPortSpacingArray and SetPortSpacingArray.
        /// </summary>
        public void UpdatePortSpacingOfHorizontalLine(Dictionary<PortAlign, int[]> oldPortSpacing)
        {
           
            if (CanDrawHorizontalLine())
            {
               
                // The port at the first RC index is the first RC port, and the one just before it
                // is the last regular port on that side, so at least one port must come before
                // each RC group.
                NodePort rcAMMChainPort = LeftPorts[FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain)];
                NodePort downRcAMMChainPort = LeftPorts[FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain) - 1];
                NodePort rcAMMSumPort = RightPorts[FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSum)];
                NodePort downRcAMMSumPort = RightPorts[FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSum) - 1];
                int oldLeftSpacingOfDownRcAMMChainPort = 0;
                int oldLeftSpacingOfRcAMMChainPort = 0;
                int oldRightSpacingOfDownRcAMMSumPort = 0;
                int oldRightSpacingOfRcAMMSumPort = 0;
                int newLeftSpacingOfRcAMMChainPort = 0;
                int estimatedNewRightSpacingOfRcAMMSumPort = 0;
                // Slot of the last regular left port under the old spacing: for example, index 3
                // with old spacing [0,0,1,0] gives 3 + 1 + 1 = 5.
                oldLeftSpacingOfDownRcAMMChainPort = downRcAMMChainPort.Index + 1;
                for (int h = 0; h <= downRcAMMChainPort.Index; h++)
                {
                    oldLeftSpacingOfDownRcAMMChainPort += oldPortSpacing[PortAlign.LEFT][h];
                }

                // An RC port past the end of the old array had no old spacing, so its old slot
                // stays 0.
                if (rcAMMChainPort.Index < oldPortSpacing[PortAlign.LEFT].Length)
                {
                    oldLeftSpacingOfRcAMMChainPort = rcAMMChainPort.Index + 1;
                    for (int i = 0; i <= rcAMMChainPort.Index; i++)
                    {
                        oldLeftSpacingOfRcAMMChainPort += oldPortSpacing[PortAlign.LEFT][i];
                    }
                }
                oldRightSpacingOfDownRcAMMSumPort = downRcAMMSumPort.Index + 1;
                for (int j = 0; j <= downRcAMMSumPort.Index; j++)
                {
                    oldRightSpacingOfDownRcAMMSumPort += oldPortSpacing[PortAlign.RIGHT][j];
                }

                if (rcAMMSumPort.Index < oldPortSpacing[PortAlign.RIGHT].Length)
                {
                    oldRightSpacingOfRcAMMSumPort = rcAMMSumPort.Index + 1;
                    for (int k = 0; k <= rcAMMSumPort.Index; k++)
                    {
                        oldRightSpacingOfRcAMMSumPort += oldPortSpacing[PortAlign.RIGHT][k];
                    }
                }
                // The side whose last regular port sits lower keeps its regular block; that side's
                // RC port is adjusted first, and the other side's RC port is then aligned against
                // both.
                if (GetLowestPortAmongNonRmPorts().PortAlign == PortAlign.LEFT)
                {
                    // Copies the current spacing into an array sized to the present port count.
                    // Extra entries are dropped, and new entries stay 0. The copy is skipped if no
                    // array exists.
                    int[] newSpacingForLeft = new int[LeftPorts.Count];
                    int[] currentPortSpacingForLeft = GetPortSpacingArray(PortAlign.LEFT);
                    if (currentPortSpacingForLeft != null)
                    {
                        for (int l = 0; l < currentPortSpacingForLeft.Length; l++)
                        {
                            if (l < newSpacingForLeft.Length)
                            {
                                newSpacingForLeft[l] = currentPortSpacingForLeft[l];
                            }
                        }
                    }

                    // The left RC port is pushed down only when the right regular block ends
                    // lower. Its new spacing is its old slot, minus the right block's end, minus
                    // one, plus any spacing added at its index since the old snapshot. For
                    // example, old RC slot 6, right end 7 and no change give 6 - 7 - 1 + 0 = -2,
                    // which the next check raises to 1.
                    if (oldLeftSpacingOfDownRcAMMChainPort < oldRightSpacingOfDownRcAMMSumPort)
                    {
                        newLeftSpacingOfRcAMMChainPort = oldLeftSpacingOfRcAMMChainPort - oldRightSpacingOfDownRcAMMSumPort - 1 + (newSpacingForLeft[rcAMMChainPort.Index] - (rcAMMChainPort.Index < oldPortSpacing[PortAlign.LEFT].Length ? oldPortSpacing[PortAlign.LEFT][rcAMMChainPort.Index] : 0));
                        newSpacingForLeft[rcAMMChainPort.Index] = newLeftSpacingOfRcAMMChainPort;
                    }

                    // The first RC port never gets spacing below 1, so there is always at least
                    // one empty slot above it for the line.
                    if (newSpacingForLeft[rcAMMChainPort.Index] <= 0)
                    {
                        newSpacingForLeft[rcAMMChainPort.Index] = 1;
                    }
                    SetPortSpacingArray(PortAlign.LEFT, newSpacingForLeft);

                    // From here the same local holds the right-side array.
                    newSpacingForLeft = new int[RightPorts.Count];
                    currentPortSpacingForLeft = GetPortSpacingArray(PortAlign.RIGHT);
                    if (currentPortSpacingForLeft != null)
                    {
                        for (int l = 0; l < currentPortSpacingForLeft.Length; l++)
                        {
                            if (l < newSpacingForLeft.Length)
                            {
                                newSpacingForLeft[l] = currentPortSpacingForLeft[l];
                            }
                        }
                    }
                    // These ends are recomputed from the left spacing just written (read through
                    // LeftPortSpacingArray) and the current right spacing, so the correction below
                    // uses present slots rather than old ones.
                    int localOldLeftSpacingOfDownRcAMMChainPort = 0;
                    int localOldRightSpacingOfDownRcAMMSumPort = 0;
                    localOldLeftSpacingOfDownRcAMMChainPort = downRcAMMChainPort.Index + 1;
                    for (int h = 0; h <= downRcAMMChainPort.Index; h++)
                    {
                        localOldLeftSpacingOfDownRcAMMChainPort += LeftPortSpacingArray[h];
                    }
                    localOldRightSpacingOfDownRcAMMSumPort = downRcAMMSumPort.Index + 1;
                    for (int j = 0; j <= downRcAMMSumPort.Index; j++)
                    {
                        localOldRightSpacingOfDownRcAMMSumPort += newSpacingForLeft[j];
                    }
                    // The estimate subtracts whichever old regular block ended lower, keeping the
                    // RC sum port's old distance below it.
                    if (oldLeftSpacingOfDownRcAMMChainPort > oldRightSpacingOfDownRcAMMSumPort)
                    {
                        estimatedNewRightSpacingOfRcAMMSumPort = oldRightSpacingOfRcAMMSumPort - oldLeftSpacingOfDownRcAMMChainPort - 1 + (newSpacingForLeft[rcAMMSumPort.Index] - (rcAMMSumPort.Index < oldPortSpacing[PortAlign.RIGHT].Length ? oldPortSpacing[PortAlign.RIGHT][rcAMMSumPort.Index] : 0));
                    }
                    else
                    {
                        estimatedNewRightSpacingOfRcAMMSumPort = oldRightSpacingOfRcAMMSumPort - oldRightSpacingOfDownRcAMMSumPort - 1 + (newSpacingForLeft[rcAMMSumPort.Index] - (rcAMMSumPort.Index < oldPortSpacing[PortAlign.RIGHT].Length ? oldPortSpacing[PortAlign.RIGHT][rcAMMSumPort.Index] : 0));
                    }
                    // Shifts the estimate by the present gap between the left and right regular
                    // block ends, aligning the right RC port with the left block.
                    newSpacingForLeft[rcAMMSumPort.Index] = estimatedNewRightSpacingOfRcAMMSumPort + (localOldLeftSpacingOfDownRcAMMChainPort - localOldRightSpacingOfDownRcAMMSumPort);
                    // This sum starts from the port index and adds the spacing entries up to that
                    // index; it is compared against the left block's end below.
                    int nextCalculatedOldRightSpacingOfRcAMMSumPort = rcAMMSumPort.Index;
                    for (int k = 0; k <= rcAMMSumPort.Index; k++)
                    {
                        nextCalculatedOldRightSpacingOfRcAMMSumPort += newSpacingForLeft[k];
                    }
                    // If the RC sum port would not come after the left block's end plus one, its
                    // spacing is set to the gap between the two block ends plus one.
                    if (nextCalculatedOldRightSpacingOfRcAMMSumPort <= localOldLeftSpacingOfDownRcAMMChainPort + 1)
                    {
                        newSpacingForLeft[rcAMMSumPort.Index] = localOldLeftSpacingOfDownRcAMMChainPort - localOldRightSpacingOfDownRcAMMSumPort + 1;
                    }
                    SetPortSpacingArray(PortAlign.RIGHT, newSpacingForLeft);
                }
                else
                {
                    // Mirror of the branch above with the sides swapped. It runs when the right
                    // regular block ends lower, and also on a tie, because
                    // GetLowestPortAmongNonRmPorts returns the right port when the slots are
                    // equal.
                    int[] newSpacingForRight = new int[RightPorts.Count];
                    int[] currentPortSpacingForRight = GetPortSpacingArray(PortAlign.RIGHT);
                    if (currentPortSpacingForRight != null)
                    {
                        for (int l = 0; l < currentPortSpacingForRight.Length; l++)
                        {
                            if (l < newSpacingForRight.Length)
                            {
                                newSpacingForRight[l] = currentPortSpacingForRight[l];
                            }
                        }
                    }
                    // The right RC port is pushed down only when the old left regular block ended
                    // lower; the result is raised to at least 1 below.
                    if (oldLeftSpacingOfDownRcAMMChainPort > oldRightSpacingOfDownRcAMMSumPort)
                    {
                        estimatedNewRightSpacingOfRcAMMSumPort = oldRightSpacingOfRcAMMSumPort - oldLeftSpacingOfDownRcAMMChainPort - 1 + (newSpacingForRight[rcAMMSumPort.Index] - (rcAMMSumPort.Index < oldPortSpacing[PortAlign.RIGHT].Length ? oldPortSpacing[PortAlign.RIGHT][rcAMMSumPort.Index] : 0));
                        newSpacingForRight[rcAMMSumPort.Index] = estimatedNewRightSpacingOfRcAMMSumPort;
                    }

                    if (newSpacingForRight[rcAMMSumPort.Index] <= 0)
                    {
                        newSpacingForRight[rcAMMSumPort.Index] = 1;
                    }
                    SetPortSpacingArray(PortAlign.RIGHT, newSpacingForRight);

                    // The left side is now aligned using the right spacing just written, read back
                    // through RightPortSpacingArray.
                    newSpacingForRight = new int[LeftPorts.Count];
                    currentPortSpacingForRight = GetPortSpacingArray(PortAlign.LEFT);
                    for (int l = 0; l < currentPortSpacingForRight.Length; l++)
                    {
                        if (l < newSpacingForRight.Length)
                        {
                            newSpacingForRight[l] = currentPortSpacingForRight[l];
                        }
                    }
                    int localOldRightSpacingOfDownRcAMMSumPort = 0;
                    localOldRightSpacingOfDownRcAMMSumPort = downRcAMMSumPort.Index + 1;
                    for (int k = 0; k <= downRcAMMSumPort.Index; k++)
                    {
                        localOldRightSpacingOfDownRcAMMSumPort += RightPortSpacingArray[k];
                    }
                    int localOldLeftSpacingOfRcAMMChainPort = 0;
                    localOldLeftSpacingOfRcAMMChainPort = downRcAMMChainPort.Index + 1;
                    for (int h = 0; h <= downRcAMMChainPort.Index; h++)
                    {
                        localOldLeftSpacingOfRcAMMChainPort += newSpacingForRight[h];
                    }
                    // Subtracts whichever old regular block ended lower, as on the other branch.
                    if (oldLeftSpacingOfDownRcAMMChainPort > oldRightSpacingOfDownRcAMMSumPort)
                    {
                        newLeftSpacingOfRcAMMChainPort = oldLeftSpacingOfRcAMMChainPort - oldLeftSpacingOfDownRcAMMChainPort - 1 + (newSpacingForRight[rcAMMChainPort.Index] - (rcAMMChainPort.Index < oldPortSpacing[PortAlign.LEFT].Length ? oldPortSpacing[PortAlign.LEFT][rcAMMChainPort.Index] : 0));
                    }
                    else
                    {
                        newLeftSpacingOfRcAMMChainPort = oldLeftSpacingOfRcAMMChainPort - oldRightSpacingOfDownRcAMMSumPort - 1 + (newSpacingForRight[rcAMMChainPort.Index] - (rcAMMChainPort.Index < oldPortSpacing[PortAlign.LEFT].Length ? oldPortSpacing[PortAlign.LEFT][rcAMMChainPort.Index] : 0));
                    }
                    // Shifts the left RC port by the present gap between the right and left
                    // regular block ends.
                    newSpacingForRight[rcAMMChainPort.Index] = newLeftSpacingOfRcAMMChainPort + (localOldRightSpacingOfDownRcAMMSumPort - localOldLeftSpacingOfRcAMMChainPort);
                    int nextCalculateOldLeftSpacingOfRcAMMChainPort = rcAMMChainPort.Index;
                    for (int h = 0; h <= rcAMMChainPort.Index; h++)
                    {
                        nextCalculateOldLeftSpacingOfRcAMMChainPort += newSpacingForRight[h];
                    }
                    // If the RC chain port would not come after the right block's end plus one,
                    // its spacing is set to the gap plus one.
                    if (nextCalculateOldLeftSpacingOfRcAMMChainPort <= localOldRightSpacingOfDownRcAMMSumPort + 1)
                    {
                        newSpacingForRight[rcAMMChainPort.Index] = localOldRightSpacingOfDownRcAMMSumPort - localOldLeftSpacingOfRcAMMChainPort + 1;
                    }
                    SetPortSpacingArray(PortAlign.LEFT, newSpacingForRight);

                }
                
            }
            // Port bounds are recomputed and views invalidated every time, including when no line
            // can be drawn and the spacing is left unchanged.
            base.UpdatePortObjectsBounds();
            InvalidateViews();
        }

        /// <summary>
        /// Sets the spacing entry at each given index back to 0 and writes that side's array back.
        /// A side with no array is left alone, and so is an index at or past that side's array
        /// length.
        /// </summary>
        public void ClearPortSpacingOfHorizontalLine(int oldFirstRcGrpLeftPortIndex,int oldFirstRcGrpRightPortIndex)
        {
            int[] portSpacingArrayForLeft = GetPortSpacingArray(PortAlign.LEFT);
            if (portSpacingArrayForLeft != null)
            {
                if (oldFirstRcGrpLeftPortIndex < portSpacingArrayForLeft.Length)
                {
                   portSpacingArrayForLeft[oldFirstRcGrpLeftPortIndex] = 0;
                   SetPortSpacingArray(PortAlign.LEFT, portSpacingArrayForLeft);
                }
            }

            int[] portSpacingArrayForRight = GetPortSpacingArray(PortAlign.RIGHT);
            if (portSpacingArrayForRight != null)
            {
                if (oldFirstRcGrpRightPortIndex < portSpacingArrayForRight.Length)
                {
                    portSpacingArrayForRight[oldFirstRcGrpRightPortIndex] = 0;
                    SetPortSpacingArray(PortAlign.RIGHT, portSpacingArrayForRight);
                }
            }
        }

        /// <summary>
        /// Compares the slots of the last regular port on each side (the port just before
        /// RCAMMChain and RCAMMSum) and returns the lower one. A missing spacing array counts as
        /// all zeros. For example, left index 3 with [0,0,1,0] gives 5 and right index 1 with [0,2]
        /// gives 4, so the left port is returned; equal slots return the right port.
        /// </summary>
        public NodePort GetLowestPortAmongNonRmPorts()
        {
            int[] leftPortSpacing = GetPortSpacingArray(PortAlign.LEFT);
            int[] rightPortSpacing = GetPortSpacingArray(PortAlign.RIGHT);
            NodePort rcAMMChainPort = LeftPorts[FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain) - 1];
            NodePort rcAMMSumPort = RightPorts[FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSum) - 1];
            int rcAMMChainPortY = rcAMMChainPort.Index + 1;
            int rcAMMSumPortY = rcAMMSumPort.Index + 1;
            if (leftPortSpacing != null)
            {
                for (int i = 0; i <= rcAMMChainPort.Index; i++)
                {
                    rcAMMChainPortY += leftPortSpacing[i];
                }
            }
            if (rightPortSpacing != null)
            {
                for (int j = 0; j <= rcAMMSumPort.Index; j++)
                {
                    rcAMMSumPortY += rightPortSpacing[j];
                }
            }
            if(rcAMMChainPortY > rcAMMSumPortY)
            {
                return rcAMMChainPort;
            }
            else
            {
                return rcAMMSumPort;
            }
               
        }
        #endregion
        #region Get And Find Port
        /// <summary>
        /// Returns true when any port's CRR info has the given type. The info is looked up on the
        /// port's parent CRR by side and index. Ports whose parent is not a CRR, or that are
        /// neither left nor right aligned, are skipped.
        /// </summary>
        private static bool ContainsPortLabel(NodePortCollection ports, CrrPortType type)
        {
            foreach (NodePort port in ports)
            {
                var parentNode = port.ParentNode as CRR;
                if (parentNode != null)
                {
                    CrrIOInfo info = null;
                    if (port.PortAlign == PortAlign.LEFT)
                    {
                        info = parentNode.GetLeftPortInfo(port.Index);
                    }
                    else if (port.PortAlign == PortAlign.RIGHT)
                    {
                        info = parentNode.GetRightPortInfo(port.Index);
                    }
                    if (info != null && info.PortType == type)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same lookup with a room-number match added, so ports of the same type for different
        /// rooms are told apart.
        /// </summary>
        private static bool ContainsPortLabel(NodePortCollection ports, CrrPortType type, int roomNumber)
        {
            foreach (NodePort port in ports)
            {
                var parentNode = port.ParentNode as CRR;
                if (parentNode != null)
                {
                    CrrIOInfo info = null;
                    if (port.PortAlign == PortAlign.LEFT)
                    {
                        info = parentNode.GetLeftPortInfo(port.Index);
                    }
                    else if (port.PortAlign == PortAlign.RIGHT)
                    {
                        info = parentNode.GetRightPortInfo(port.Index);
                    }
                    if (info != null && info.PortType == type && info.RoomNumber == roomNumber)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares label text with an exact, case-sensitive Equals.
        /// </summary>
        private static bool ContainsPortLabel(NodePortCollection ports, string label)
        {
            return ports.Any(port => port.Label.Text.Equals(label));
        }

        /// <summary>
        /// Walks the fixed left-side order, adding each block's size, until the requested type is
        /// reached. For example, with 4 mics, program enabled with PROP_PRG_SRC true and telecon
        /// list "S,M": Program is 5, FarEndIn 7, RCAMMChain 10, RCAMMChainPreAec 11 and RCMicsIn
        /// 12.
        /// </summary>
        public int FindFirstIndexByTypeFromLeftPorts(CrrPortType type)
        {
            int i = 0;
            if (type == CrrPortType.MicsMix)
            {
                return i;
            }

            i++;
            if (type == CrrPortType.Mic)
            {
                return i;
            }

            i += ActualCountOfMic;
            if (type == CrrPortType.Program)
            {
                return i;
            }

            // Program ports count only when enabled: two when PROP_PRG_SRC is true, otherwise one.
            if ((bool)GetProperty(PROP_PRG_ENABLE).GetValue())
            {
                i += (bool)GetProperty(PROP_PRG_SRC).GetValue() ? 2 : 1;
            }

            if (type == CrrPortType.FarEndIn)
            {
                return i;
            }

            if (CountOfTelecon > 0)
            {
                // Each telecon entry equal to "S" takes two ports; any other entry takes one.
                string[] telSrcArray = GetProperty(PROP_TEL_SRC_LIST).GetValue().ToString().Split(',');
                foreach (var tel in telSrcArray)
                {
                    i += (tel.Equals("S")) ? 2 : 1;
                }
            }

            if (type == CrrPortType.RCAMMChain)
            {
                return i;
            }

            i++;
            if (type == CrrPortType.RCAMMChainPreAec)
            {
                return i;
            }

            i++;
            if (type == CrrPortType.RCMicsIn)
            {
                return i;
            }
            // Any type not in this layout gives 0, the same as MicsMix; HideAmmPorts treats 0 as
            // not found.
            return 0;
        }

        /// <summary>
        /// Uses one of two right-side orders, chosen by PROP_AECREF_SPEAKER_ZONE. The shared tail
        /// then adds the aux list, telecon list and RC ports.
        /// </summary>
        public int FindFirstIndexByTypeFromRightPorts(CrrPortType type)
        {
            int i = 0;
            if ((bool)GetProperty(PROP_AECREF_SPEAKER_ZONE).GetValue())
            {
                // In this order, Output is matched only when front is enabled; otherwise a request
                // for Output falls through to the tail. Front adds one more slot after AECRef_F,
                // and voicelift ports count twice.
                if ((bool)GetProperty(PROP_FRONT_ENABLE).GetValue())
                {
                    if (type == CrrPortType.Output)
                    {
                        return i;
                    }
                    i += (bool)GetProperty(PROP_FRONT_SRC).GetValue() ? 2 : 1;
                    if (type == CrrPortType.AECRef_F)
                    {
                        return i;
                    }
                }
                if ((bool)GetProperty(PROP_FRONT_ENABLE).GetValue())
                {
                    i++;
                }
                if (type == CrrPortType.Spkr)
                {
                    return i;
                }
                i += CountOfVoicelift > 0 ? CountOfVoicelift * 2 : 0;
                if (type == CrrPortType.Aux)
                {
                    return i;
                }
            }
            else
            {
                // In this order AECRef is at 0 and Output at 1, and voicelift counts once. For
                // example, front enabled with PROP_FRONT_SRC true and 2 voicelift gives Spkr 3 and
                // Aux 5.
                if (type == CrrPortType.AECRef)
                {
                    return i;
                }
                i++;
                if (type == CrrPortType.Output)
                {
                    return i;
                }
                if ((bool)GetProperty(PROP_FRONT_ENABLE).GetValue())
                {
                    i += (bool)GetProperty(PROP_FRONT_SRC).GetValue() ? 2 : 1;
                }
                if (type == CrrPortType.Spkr)
                {
                    return i;
                }
                i += CountOfVoicelift > 0 ? CountOfVoicelift : 0;
                if (type == CrrPortType.Aux)
                {
                    return i;
                }
            }

            // Aux entries follow the same rule as telecon: "S" takes two ports, anything else one.
            if (CountOfAux != 0)
            {
                string[] auxSrcArray = GetProperty(PROP_AUX_SRC_LIST).GetValue().ToString().Split(',');
                foreach (var aux in auxSrcArray)
                {
                    i += aux.Equals("S") ? 2 : 1;
                }
            }
            if (type == CrrPortType.FarEndOut)
            {
                return i;
            }

            if (CountOfTelecon > 0)
            {
                string[] telSrcArray = GetProperty(PROP_TEL_SRC_LIST).GetValue().ToString().Split(',');
                foreach (var tel in telSrcArray)
                {
                    i += (tel.Equals("S")) ? 2 : 1;
                }
            }

            if (type == CrrPortType.RCAMMSum)
            {
                return i;
            }

            i++;
            if (type == CrrPortType.RCAMMSumPreAec)
            {
                return i;
            }

            i++;
            if (type == CrrPortType.RCMicsOut)
            {
                return i;
            }

            // RCPreMicsOut takes a slot only when this node has at least one mic.
            i += ActualCountOfMic > 0 ? 1 : 0;
            if (type == CrrPortType.RCPreMicsOut)
            {
                return i;
            }

            i++;
            if (type == CrrPortType.RCNonMicsOut)
            {
                return i;
            }

            // RCChainOut comes after the NonMics ports, which take two slots when
            // PROP_RM_NONMIC_SRC is true and one otherwise.
            i += (bool)GetProperty(PROP_RM_NONMIC_SRC).GetValue() ? 2 : 1;
            if (type == CrrPortType.RCChainOut)
            {
                return i;
            }

            return 0;
        }

        /// <summary>
        /// Builds the display label of the targetIndex-th telecon from the left-port label
        /// properties. Each stereo entry before it shifts the later property keys by one. The
        /// fallback text is used when no label was found.
        /// </summary>
        public string GetFarEndLabel(int targetIndex)
        {
            string label = string.Empty;
            int startIndexFarEndIn = FindFirstIndexByTypeFromLeftPorts(CrrPortType.FarEndIn);

            int additionalInputCount = 0;
            string[] telSrcArray = GetProperty(PROP_TEL_SRC_LIST).GetValue().ToString().Split(',');
            for (int i = 1; i <= CountOfTelecon; ++i)
            {
                // Key suffix worked through: with FarEndIn start 7 and list "S,M", i=1 reads key
                // 8; that entry is stereo, so the offset becomes 1 and "Line L" becomes "Line".
                // Then i=2 reads key 7 + 2 + 1 = 10.
                int index = startIndexFarEndIn + i + additionalInputCount;
                if (TryGetProperty(PROP_LEFT_PORT_LABEL + index, out CreatorProperty val))
                {
                    label = val.GetValue().ToString().Trim();
                    if (telSrcArray.Length > i - 1 && IsStereo(telSrcArray[i - 1]))
                    {
                        additionalInputCount++;
                        if (label.Length > 0)
                        {
                            var lastChar = label[label.Length - 1];
                            if (lastChar == 'L' || lastChar == 'R')
                            {
                                label = label.Substring(0, label.Length - 1).Trim();
                            }
                        }
                    }
                    // The loop stops at the target only when its property exists; otherwise it
                    // keeps going and label keeps the last one found.
                    if (i == targetIndex)
                    {
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(label))
            {
                return label;
            }
            // With no label found, targetIndex 2 gives "Far End 2".
            return "Far End " + targetIndex;
        }
        #endregion
        #region Add And Remove Port
        /// <summary>
        /// Creates a port from the left port info at the given index, sets its text, then applies
        /// InitializePortLabelFromProperty with that text already in place. The port is appended to
        /// LeftPorts, and the port and its label are added to the node. A null port adds nothing.
        /// </summary>
        public void AddNewLeftPort(int index, string portLabel)
        {
            var newPort = CreatePort(NodeInfo.LeftPortInfo, index);
            if (newPort != null)
            {
                newPort.Label.Text = portLabel;
                InitializePortLabelFromProperty(newPort);
                LeftPorts.Add(newPort);
                Add(newPort);
                Add(newPort.Label);
            }
        }

        /// <summary>
        /// Right-side counterpart of AddNewLeftPort, built from the right port info and appended to
        /// RightPorts.
        /// </summary>
        public void AddNewRightPort(int index, string portLabel)
        {
            var newPort = CreatePort(NodeInfo.RightPortInfo, index);
            if (newPort != null)
            {
                newPort.Label.Text = portLabel;
                InitializePortLabelFromProperty(newPort);
                RightPorts.Add(newPort);
                Add(newPort);
                Add(newPort.Label);
            }
        }

        /// <summary>
        /// Sets the left port count to the current number of ports and stores their label texts as
        /// one comma-joined string. Call it after any add or remove so the property matches the
        /// ports.
        /// </summary>
        private void UpdatePropOfLeftLabelList() 
        {
            var property = GetProperty(PROP_LEFT_LABEL_LIST);
            var leftPortList = GetLeftPorts().Select(port => port.Label.Text).ToList();
            NodeInfo.LeftPortInfo.Count = leftPortList.Count;
            property.SetValue(string.Join(",", leftPortList));
        }

        /// <summary>
        /// Right-side counterpart, writing PROP_RIGHT_LABEL_LIST and the right port count.
        /// </summary>
        private void UpdatePropOfRightLabelList() 
        {
            var property = GetProperty(PROP_RIGHT_LABEL_LIST);
            var rightPortList = GetRightPorts().Select(port => port.Label.Text).ToList();
            NodeInfo.RightPortInfo.Count = rightPortList.Count;
            property.SetValue(string.Join(",", rightPortList));
        }

        /// <summary>
        /// Always removes the left RC ports from RCAMMChain onward. Right RC ports are removed only
        /// when the room number is below 1, then labels, height and views are refreshed.
        /// </summary>
        public void RemoveRmPortBothSides()
        {
            RemoveRmInputs(FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain));
            if ((int)GetProperty(CRR.PROP_ROOM_NUMBER).GetValue() < 1)
            {
                RemoveRmOutputs();
            }
            UpdatePortLabelProperty();
            Height = CalculateBodyHeight();
            InvalidateViews();
        }

        public void RemoveRmOutputs()
        {
            // Removes from the last right port down to the RCAMMSum index, inclusive. For example,
            // 12 ports with RCAMMSum at 9 removes 11, 10 and 9.
            for (int index = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSum), i = RightPorts.Count; i > index; --i)
            {
                Remove(RightPorts[i - 1]);
                Remove(RightPorts[i - 1].Label);
                RightPorts.RemoveAt(i - 1);
            }
            UpdatePropOfRightLabelList();
        }

        public void RemoveRmInputs(int startCount)
        {
            // Removes ports from the end while the count is above startCount, so a startCount of 0
            // removes every left port.
            for (int i = LeftPorts.Count; i > startCount; --i)
            {
                Remove(LeftPorts[i - 1].Label);
                Remove(LeftPorts[i - 1]);

                LeftPorts.RemoveAt(i - 1);
            }
            UpdatePropOfLeftLabelList();
        }
        #endregion
        public string AddRoomNumberToRcPortsLabel(string rcPortText, int roomNumber)
        {
            // Inserts the room number and a space right after the first space. For example, "RC
            // PreMics" with room 2 becomes "RC 2 PreMics"; text with no space gets the number at
            // the front.
            return rcPortText.Insert(rcPortText.IndexOf(" ") + 1, roomNumber + " ");
        }

        public void UpdateRcPorts()
        {
            // store boundaries for further reference
            var boundaries = Bounds;

            // flag used to suspend the port objects bounds update process
            ignoreUpdatingPortObjectsBounds = true;

            // RCMicsIn or RCAMMChain port is the starting index of rm ports
            var rmInputsStartCount = ContainsPortLabel(LeftPorts, CrrPortType.RCAMMChain) ?
                FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCMicsIn) :
                FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain);

            // Saved links are keyed by port label text, so ports recreated with the same label get
            // them back.
            var leftInputLinkMap = new Dictionary<string, ArrayList>();
            // remove all RC Ports including RCAMMChain and RCMicsIn
            for (var i = rmInputsStartCount; i < LeftPorts.Count; ++i)
            {
                var port = LeftPorts[i];
                // deep copy links 
                var copyLinks = new ArrayList();
                foreach (GraphLink link in port.Links)
                {
                    // The copy keeps the source port; only the destination is replaced when the
                    // links are restored.
                    var copyLink = link.CreateShallowCopy();
                    copyLink.FromNodePort = link.FromNodePort;
                    copyLinks.Add(copyLink);
                }
                // When labels repeat, only the first port's links are saved and cleared.
                if (!leftInputLinkMap.ContainsKey(port.Label.ToString()))
                {
                    leftInputLinkMap.Add(port.Label.ToString(), copyLinks);
                    port.ClearLinks();
                }
            }
            RemoveRmInputs(rmInputsStartCount);

            // add RC ports from lower room number to higher room number
            AddRmInputs(rmInputsStartCount);

            // restore links
            foreach (var pair in leftInputLinkMap)
            {
                // Scans from RCAMMChain to the end. A saved label with no matching recreated port
                // loses its links.
                for (var i = FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain); i < LeftPorts.Count; ++i)
                {
                    var port = LeftPorts[i];
                    var label = pair.Key;
                    if (port.Label.ToString().Equals(label))
                    {
                        foreach (GraphLink link in pair.Value)
                        {
                            link.ToNodePort = port;
                            AddLink(link);
                        }
                    }
                }
            }
            // Left labels are written after links are restored and before the right side is
            // rebuilt.
            UpdatePropOfLeftLabelList();

            // handle RC ports on the right side
            AddRmOutputs();
            UpdatePropOfRightLabelList();
            UpdatePortLabelProperty();

            // clear the flag so we can update the bounds
            ignoreUpdatingPortObjectsBounds = false;
            UpdatePortObjectsBounds();
            // Restoring the saved Bounds after the bounds update keeps the node's position and
            // size unchanged.
            Bounds = boundaries;
            InvalidateViews();
        }

        /// <summary>
        /// Runs the same rebuild as UpdateRcPorts but does not save or restore links, so links on
        /// removed RC input ports are not carried over.
        /// </summary>
        public void UpdateRcPortsForRemoveObject()
        {
            // store boundaries for further reference
            var boundaries = Bounds;

            // flag used to suspend the port objects bounds update process
            ignoreUpdatingPortObjectsBounds = true;

            // RCMicsIn or RCAMMChain port is the starting index of rm ports
            var rmInputsStartCount = ContainsPortLabel(LeftPorts, CrrPortType.RCAMMChain) ?
                                    FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCMicsIn) :
                                    FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain);

            RemoveRmInputs(rmInputsStartCount);

            // add RC ports from lower room number to higher room number
            AddRmInputs(rmInputsStartCount);
            UpdatePropOfLeftLabelList();

            // handle RC ports on the right side
            AddRmOutputs();
            UpdatePropOfRightLabelList();
            UpdatePortLabelProperty();

            // clear the flag so we can update the bounds
            ignoreUpdatingPortObjectsBounds = false;
            UpdatePortObjectsBounds();
            Bounds = boundaries;
            InvalidateViews();
        }
        /// <summary>
        /// Adds, at consecutive indices from rmInputsCount, the shared RC input ports and then each
        /// other group member's per-room ports, in room-number order. It reads the list from
        /// GetCrrsInSameRcGroup(this, true).
        /// </summary>
        public void AddRmInputs(int rmInputsCount)
        {
            var crrs = GetCrrsInSameRcGroup(this, true);
            // sort the list in an ascending order by room number
            crrs.Sort((CRR a, CRR b) => {
                // The comparator subtracts room numbers, so a negative result puts a before b.
                return (int)a.GetProperty(PROP_ROOM_NUMBER).GetValue() - (int)b.GetProperty(PROP_ROOM_NUMBER).GetValue(); 
            });
            int currentCount = rmInputsCount;
            foreach (var crr in crrs)
            {
                // add RC AMM ports which are not existing in the Left ports
                foreach (var rcPortType in RcLeftPortTypes)
                {
                    // The check is against this node's ports, so the shared ports are added only
                    // on the first pass.
                    if (!ContainsPortLabel(LeftPorts, rcPortType))
                    {
                        AddNewLeftPort(currentCount, RcLeftPortDic[rcPortType]);
                        currentCount++;
                    }
                }
                HideAmmPorts();

                // add rm ports
                if (crr != this)
                {
                    CreatorProperty property = crr.GetProperty(PROP_RM_NONMIC_SRC);
                    int roomNumber = (int)crr.GetProperty(PROP_ROOM_NUMBER).GetValue();
                    foreach (var rcPortType in RcPerRoomPortTypes)
                    {
                        string label = AddRoomNumberToRcPortsLabel(RcPerRoomDic[rcPortType], roomNumber);
                        // Skipped when this node already has the matching input port for that room
                        // number.
                        if (!ContainsPortLabel(LeftPorts, RcOutToInDic[rcPortType], roomNumber))
                        {
                            // PreMics ports appear only when that room has a mic. NonMics ports
                            // become an L and an R pair when that room's PROP_RM_NONMIC_SRC parses
                            // as true.
                            if (label.Contains("PreMics"))
                            {
                                if (crr.ActualCountOfMic >= 1)
                                {
                                    AddNewLeftPort(currentCount, label);
                                    currentCount++;
                                }
                            }
                            else if (label.Contains("NonMics") && bool.Parse(property.GetValue().ToString()))
                            {
                                string leftLabel = label + " L";
                                string rightLabel = label + " R";
                                AddNewLeftPort(currentCount, leftLabel);
                                currentCount++;
                                AddNewLeftPort(currentCount, rightLabel);
                                currentCount++;
                            }
                            else
                            {
                                AddNewLeftPort(currentCount, label);
                                currentCount++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Right RC ports are added only for a room number above 0, starting at the RCAMMSum index.
        /// Unlike the left side, these labels carry no room number.
        /// </summary>
        public void AddRmOutputs()
        {
            // RC ports on the right side should be added when there is a roomNumber
            if ((int)GetProperty(PROP_ROOM_NUMBER).GetValue() > 0)
            {
                int currentCount = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSum);
                // add missing RC ports
                foreach (var rcPortType in RcRightPortTypes)
                {
                    // Stops at the first type already present, so later missing types in the list
                    // are not added either.
                    if (ContainsPortLabel(RightPorts, rcPortType))
                    {
                        break;
                    }
                    AddNewRightPort(currentCount, RcRightPortDic[rcPortType]);
                    currentCount++;
                }
                HideAmmPorts();

                // starting index of rm ports
                foreach (var rcPreRoomLabel in RcPerRoomPorts)
                {
                    // Finds the per-room type whose dictionary value equals this label, and stops
                    // at the first one this node already has.
                    if (ContainsPortLabel(RightPorts, RcPerRoomDic.First(x => x.Value.Equals(rcPreRoomLabel)).Key))
                    {
                        break;
                    }
                    if (rcPreRoomLabel.Contains("RC PreMics"))
                    {
                        if (ActualCountOfMic >= 1)
                        {
                            AddNewRightPort(currentCount, rcPreRoomLabel);
                            currentCount++;
                        }
                    }
                    else if (rcPreRoomLabel.Contains("NonMics") && (bool)GetProperty(PROP_RM_NONMIC_SRC).GetValue())
                    {
                        string leftLabel = rcPreRoomLabel + " L";
                        string rightLabel = rcPreRoomLabel + " R";
                        AddNewRightPort(currentCount, leftLabel);
                        currentCount++;
                        AddNewRightPort(currentCount, rightLabel);
                        currentCount++;
                    }
                    else
                    {
                        AddNewRightPort(currentCount, rcPreRoomLabel);
                        currentCount++;
                    }
                }
            }
        }

        private void HideAmmPorts()
        {
            // With no mics, the pre-AEC RC ports on both sides are hidden, along with their
            // labels, but kept in the lists. An index of 0 or one past the port count is skipped.
            if (ActualCountOfMic == 0)
            {
                int amm_pre_aec_index = FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChainPreAec);
                int recv_ref_pre_aec_index = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCAMMSumPreAec);
                if (amm_pre_aec_index != 0 && LeftPorts.Count - 1 >= amm_pre_aec_index)
                {
                    LeftPorts[amm_pre_aec_index].Visible = false;
                    LeftPorts[amm_pre_aec_index].Label.Visible = false;
                }
                if (recv_ref_pre_aec_index != 0 && RightPorts.Count - 1 >= recv_ref_pre_aec_index)
                {
                    RightPorts[recv_ref_pre_aec_index].Visible = false;
                    RightPorts[recv_ref_pre_aec_index].Label.Visible = false;
                }
            }
        }

        private void UpdateAudioRoutePortLabels()
        {
            // Links to AudioRouteRx nodes are collected first, so the label updates run only after
            // every port's link collection has been enumerated.
            var links = new List<GraphLink>();
            foreach (NodePort port in RightPorts)
            {
                if (port.Linked)
                {
                    foreach (GraphLink link in port.Links)
                    {
                        if(link.ToAbstractNode is Nodes.AudioRouteRx)
                        { 
                            links.Add(link);
                        }
                    }
                }
            }
            foreach (var link in links)
            {
                OwnerDSP.expansionCardManager.audioRouteManager.SetLabelFromLink(link);
            }
        }

        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);

            // Text anchor 45 units left of the body's right edge, just under its top.
            var point = new System.Drawing.Point((int)Body.Right - 45, (int)Body.Top + 1);

            // Display the (GroupNumber)-(RoomNumber) text on the body of node
            if ((int)GetProperty(PROP_ROOM_NUMBER).GetValue() > 0)
            {
                // Shown as group then room, for example "2.3".
                string groupRoom = GetProperty(PROP_RC_GROUP_NUMBER).GetValue().ToString() + "." + GetProperty(PROP_ROOM_NUMBER).GetValue().ToString();
                g.DrawString(groupRoom, font, blackBrush, point);
            }

            // draw a horizontal line to separate RC ports from other ports
            if (CanDrawHorizontalLine())
            {
                NodePort lowestPort = GetLowestPortAmongNonRmPorts();
                var linePen = new Pen(new SolidBrush(Color.Gray), 3);
                // The line is drawn 22 units below the top of the lower of the two last regular
                // ports, across the node with 10 and 16 unit insets.
                PointF startPoint = new PointF((Bounds.Left + 10), (lowestPort.Top + 22));
                PointF endPoint = new PointF((Bounds.Right - 16), (lowestPort.Top + 22));
                g.DrawLine(linePen, startPoint, endPoint);
            }
            //show lock icon
            if ((bool)GetProperty(PROP_ADVANCED_MODE).GetValue() && (bool)GetProperty(PROP_CRR_MATRIX_EDITED).GetValue())
            {
                DrawUnLock(g);
            }
        }
        #region Routing Logic Control
        // This is to reset all RC ports' data when IO matrix changed.
        public void ClearRmInputs()
        {
            // Removes the RC ports on both sides whatever the room number, unlike
            // RemoveRmPortBothSides. It then recomputes the matrix counts and restores the saved
            // Bounds.
            var boundaries = Bounds;
            RemoveRmInputs(FindFirstIndexByTypeFromLeftPorts(CrrPortType.RCAMMChain));
            RemoveRmOutputs();
            CountOfCrrMatrixInput = GetCrrMatrixInputCount();
            CountOfCrrMatrixOutput = GetCrrMatrixOutputCount();
            UpdatePortLabelProperty();
            Bounds = boundaries;
            InvalidateViews();
        }
        #endregion
        #region Update UI
        /// <summary>
        /// Applies the wizard's settings to the node info, rebuilds both port sides, sets the port
        /// counts from the label-list lengths, recreates the properties, then resizes. Bounds are
        /// restored at the end.
        /// </summary>
        private void UpdatePortsAndProps(CrrConfigWiz wizard)
        {
            // store boundaries for further reference
            var boundaries = Bounds;

            // An as-cast: a DataContext of another type gives null here.
            var dataContext = wizard.DataContext as CrrConfigWizardViewmodel;

            SetInfoPropsOfCRR(NodeInfo, dataContext);

            UpdateLeftPorts(wizard);
            UpdateRightPorts(wizard);

            // update port count
            NodeInfo.LeftPortInfo.Count = NodeInfo.LeftPortInfo.LabelList.Length;
            // Counts are taken only after both port updates, from the label lists those updates
            // leave.
            NodeInfo.RightPortInfo.Count = NodeInfo.RightPortInfo.LabelList.Length;

            // retrieve properties from creator
            // create new properties for this node
            CreatePropertyList();
            OnResized(EventArgs.Empty);
            Bounds = boundaries;
        }
        #endregion
    }
}
