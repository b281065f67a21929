/*
 * Handles links that are made or removed between this CRR and an AudioRouteRx, updating the gated
 * AMM nodes behind that route and the comma-separated list of their node IDs stored on this node.
 * It also answers stereo and port-type questions from this node's properties and from the CRRs of
 * the same RC group. Room-combine entries kept in project parameter sets can be found, shown in a
 * checkbox tree or removed. The context menu adds Wizard, RC group, matrix-mode and attenuation
 * items, and its handlers work with a serialized matrix defaults netlist. UpdateCrrMatrixEdited
 * compares that netlist with the current serialization to set the edited flag, so the defaults
 * have to be rewritten after a mode or attenuation change.
 */
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Nodes.SPModules.Views.CRR;
using Norvivex.Creator.Nodes.SPModules.ViewModels.CRR;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.RCGroups;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;
using IDE.Menus;
using Northwoods.Go;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
    public partial class CRR : VariableNode, IDisposable
    {
        #region linkevents
        /// <summary>
        /// When the new link ends at an AudioRouteRx, the gated AMM nodes reached through it are
        /// collected and their IDs are stored on this node. Each AMM is then told about this CRR in
        /// this order: its link ID, its max nominal limit once per linked CRR port label, and its
        /// designated output when its form exists. Links to any other node type get only the base
        /// handling.
        /// </summary>
        protected override void Port_OnLinkConnected(object sender, NodePortEventArgs args)
        {
            base.Port_OnLinkConnected(sender, args);

            AbstractNode toNode = args.Link.ToAbstractNode;
            if (toNode is AudioRouteRx)
            {
                AudioRouteRx arr = toNode as AudioRouteRx;
                List<AMMGated> ammGatedsConnected = FindGatedAmmsConnectedToAudioRouteRx(arr);

                // The nodeID values are joined with commas, so AMMs with IDs 12 and 15 give
                // "12,15" and a single AMM gives just its ID; Port_OnLinkRemoved reads this string
                // back.
                string linkIdString = string.Join<object>(",", from amm in ammGatedsConnected select amm["nodeID"]);
                GetProperty(PROP_CONNECTED_NODE_ID).SetValue(linkIdString);

                foreach (AMMGated amm in ammGatedsConnected)
                {
                    amm.UpdateLinkIdInCRRMode(this);
                    foreach (string crrPortLabel in PortLabelsOfCrrLinked)
                    {
                        amm.UpdateMaxNomLimitInCRRMode(this, crrPortLabel);
                    }
                    if (amm.NodeForm != null)
                    {
                        amm.UpdateOutputDesignated();
                    }
                }
            }
        }

        /// <summary>
        /// Gathers the gated AMMs affected by the removed link from two sources: those still found
        /// through the AudioRouteRx and those whose IDs were stored when the link was made. Each
        /// one is then reset: its max nominal limit is recomputed, its link ID is set to "0" and,
        /// if its form is an AMMGatedForm, that form is rebuilt.
        /// </summary>
        protected override void Port_OnLinkRemoved(object sender, NodePortEventArgs args)
        {
            base.Port_OnLinkRemoved(sender, args);

            // The port on this node that lost the link; its label text picks the CRR link port on
            // which the remaining AMMs are searched below.
            NodePort linkedPort = args.OwnerPort;
            AbstractNode toNode = args.Link.ToAbstractNode;
            List<AbstractNode> ammNodes = new List<AbstractNode>();


            if (toNode is AudioRouteRx)
            {
                AudioRouteRx arr = toNode as AudioRouteRx;
                ammNodes.AddRange(FindGatedAmmsConnectedToAudioRouteRx(arr));
                // The stored IDs are read and cleared only when at least one AMM is still found
                // through the AudioRouteRx; otherwise the property keeps its value.
                if (ammNodes.Count > 0)
                {
                    string idString = GetProperty(PROP_CONNECTED_NODE_ID).GetValue().ToString();
                    // The stored value is either a list such as "12,15", which is split with each
                    // ID resolved and added unless already gathered, or a single ID handled in the
                    // else branch.
                    if (idString.Contains(',') == true)
                    {
                        foreach (string id in idString.Split(','))
                        {
                            if (!ammNodes.Contains(IDEForm.Instance.FindNodeFromID(id)))
                            {
                                ammNodes.Add(IDEForm.Instance.FindNodeFromID(id));
                            }
                        }
                    }
                    else
                    {
                        // A single ID is resolved directly, and an ID that finds no node adds
                        // nothing.
                        AbstractNode ammNode = IDEForm.Instance.FindNodeFromID(idString);
                        if (ammNode != null && !ammNodes.Contains(ammNode))
                        {
                            ammNodes.Add(ammNode);
                        }
                    }

                    // Clearing the list keeps a later removal from picking up IDs that belong to
                    // this link.
                    GetProperty(PROP_CONNECTED_NODE_ID).SetValue(string.Empty);
                }
            }

            // Only gated AMMs go on; other node types found through the stored IDs are dropped
            // here.
            List<AMMGated> ammGateds = ammNodes.OfType<AMMGated>().ToList();

            if (ammGateds.Count > 0)
            {
                foreach (AMMGated amm in ammGateds)
                {
                    // IsLinkRemoved is set for the span of the reset calls below and put back to
                    // false at the end of each iteration.
                    amm.IsLinkRemoved = true;
                    List<AMMGated> ammGatedsByCrrLink = new List<AMMGated>();

                    List<CRR> crrs = GetCrrsInSameRcGroup(this, false);
                    if (crrs.Count > 0)
                    {
                        // With no other CRRs in the group the list stays empty, and the
                        // recomputation below then works on no linked AMMs.
                        ammGatedsByCrrLink = amm.FindGatedAmmsConnectedToCrrLinkPort(crrs, linkedPort.Label.Text);
                    }
                    // The limit is first recomputed from the total channel count of the AMMs still
                    // linked through the same port label, then again for this AMM from its own
                    // channel count.
                    int channelCount = amm.GetTotalNumOfChannels(ammGatedsByCrrLink);
                    amm.UpdateMaxNomLimit(ammGatedsByCrrLink, channelCount);
                    amm.UpdateMaxNomLimit(amm, amm.ChannelCount);

                    amm.GetProperty("ammLinkId").SetValue("0");
                    if (amm.NodeForm is AMMGatedForm)
                    {
                        AMMGatedForm form = amm.NodeForm as AMMGatedForm;
                        // The form's items are rebuilt for this AMM alone, and then its
                        // designated-output and link ID drop-downs are synced with the values just
                        // reset.
                        form.CreateMultiItems(new List<AMMGated>() { amm });
                        form.SelectDesignatedDropDown(amm.GetProperty("outputDesignated").GetValue().ToString());
                        form.UpdateLinkIdDropDown();
                    }

                    amm.UpdateOutputDesignated();
                    amm.IsLinkRemoved = false;

                }
            }
        }
        #endregion

        #region get DSP Support rules for CRR link
        /// <summary>
        /// A plain substring test: true when the telecon source list text contains an uppercase "S"
        /// anywhere.
        /// </summary>
        public bool ContainsStereoInTelecons()
        {
            return GetProperty(PROP_TEL_SRC_LIST).GetValue().ToString().Contains("S");
        }

        /// <summary>
        /// Program sources count as stereo only when programs are enabled; the source property is
        /// then unboxed as a bool, so a disabled program gives false whatever its source setting
        /// is.
        /// </summary>
        public bool ContainsStereoInPrograms()
        {
            bool ret = false;
            if ((bool)GetProperty(PROP_PRG_ENABLE).GetValue())
            {
                ret = (bool)GetProperty(PROP_PRG_SRC).GetValue();
            }
            return ret;
        }

        /// <summary>
        /// Returns true at the first CRR of the RC group whose non-mic source property is true; an
        /// empty group gives false.
        /// </summary>
        public bool ContainsStereoInRcGroup()
        {
            List<CRR> crrs = GetCrrsInSameRcGroup(this, false);
            foreach (CRR crr in crrs)
            {
                if ((bool)crr.GetProperty(PROP_RM_NONMIC_SRC).GetValue() == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same substring test as ContainsStereoInTelecons, applied to the aux source list.
        /// </summary>
        public bool ContainsStereoInAuxes()
        {
            return GetProperty(PROP_AUX_SRC_LIST).GetValue().ToString().Contains("S");
        }

        /// <summary>
        /// Parses the property's text with bool.Parse, so text other than "True" or "False" (case
        /// is ignored) throws FormatException, whereas ContainsStereoInPrograms unboxes the value
        /// directly.
        /// </summary>
        public bool IsProgramSrcEnabled()
        {
            return bool.Parse(GetProperty(PROP_PRG_ENABLE).GetValue().ToString());
        }

        public bool IsProgramSrcStereo()
        {
            return bool.Parse(GetProperty(PROP_PRG_SRC).GetValue().ToString());
        }

        /// <summary>
        /// Stereo when telecons, programs or the RC group contain stereo; auxes play no part in
        /// this check.
        /// </summary>
        public bool IsProgramMixStereo()
        {
            return ContainsStereoInTelecons() || ContainsStereoInPrograms() || ContainsStereoInRcGroup();
        }

        /// <summary>
        /// Uses the same three checks as IsProgramMixStereo.
        /// </summary>
        public bool IsMasterVolumeStereo()
        {
            return ContainsStereoInTelecons() || ContainsStereoInPrograms() || ContainsStereoInRcGroup();
        }

        /// <summary>
        /// True only for a link that runs from one of the five RC output port types to one of the
        /// five RC input port types; a null info on either side gives false.
        /// </summary>
        public bool IsBothPortsRc(CrrIOInfo fromInfo, CrrIOInfo toInfo)
        {
            if (fromInfo == null || toInfo == null)
            {
                return false;
            }

            if (fromInfo.PortType == CrrPortType.RCMicsOut 
                || fromInfo.PortType == CrrPortType.RCPreMicsOut
                || fromInfo.PortType == CrrPortType.RCNonMicsOut
                || fromInfo.PortType == CrrPortType.RCChainOut
                || fromInfo.PortType == CrrPortType.RCChainPreAecOut)
            {
                if (toInfo.PortType == CrrPortType.RCMicsIn
                    || toInfo.PortType == CrrPortType.RCPreMicsIn
                    || toInfo.PortType == CrrPortType.RCNonMicsIn
                    || toInfo.PortType == CrrPortType.RCChainIn
                    || toInfo.PortType == CrrPortType.RCChainPreAecIn)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Walks every link of the given ports. On a left-aligned port it looks at the link's
        /// source node and on a right-aligned port at its target node, returning true at the first
        /// DanteRx or DanteTx whose IsDar is set. Ports with other alignments and links with no
        /// node on the checked side are skipped, and no ports or no links give false.
        /// </summary>
        public bool ContainsLinkedDar(NodePort[] nodePorts)
        {
            foreach (NodePort nodePort in nodePorts)
            {
                foreach (GraphLink link in nodePort.Links)
                {
                    if (nodePort.PortAlign == PortAlign.LEFT)
                    {
                        if (link.FromAbstractNode != null)
                        {
                            if (link.FromAbstractNode is DanteRx)
                            {
                                DanteRx danteRx = link.FromAbstractNode as DanteRx;
                                if (danteRx != null)
                                {
                                    if (danteRx.IsDar == true)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    else if (nodePort.PortAlign == PortAlign.RIGHT)
                    {
                        if (link.ToAbstractNode != null)
                        {
                            if (link.ToAbstractNode is DanteTx)
                            {
                                DanteTx danteTx = link.ToAbstractNode as DanteTx;
                                if (danteTx != null)
                                {
                                    if (danteTx.IsDar == true)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks every CRR of this node's RC group against every project parameter set. It returns
        /// true at the first set that holds a non-empty room-combine value for one of them.
        /// </summary>
        public bool ContainsRoomCombineInPSet(CRR crrNode)
        {
            foreach (CRR crr in GetCrrsInSameRcGroup(this, true))
            {
                for (int i = 0; i < IDEForm.Instance.ProjectParamSets.Count; i++)
                {
                    RemoteProperty combineProp = IDEForm.Instance.ProjectParamSets[i].GetRemoteProperty(crr, PROP_ROOM_COMBINE);
                    if (combineProp != null && !combineProp.GetValue().ToString().Equals(string.Empty))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a checkbox tree with one entry per CRR, followed by a "Room Combine" entry whose
        /// children come from the first CRR's room-combine value, so crrs must not be empty. A
        /// value of "[1,2][3]" gives the children "1 &amp; 2 ("A" &amp; "B") Join" and "3 ("C")
        /// Split", where the quoted names are read from each room's name property.
        /// </summary>
        public CreatorTreeView CreateRCTreeOfPSet(List<CRR> crrs)
        {
            CreatorTreeView protocolTree = new CreatorTreeView();
            protocolTree.Dock = DockStyle.Fill;
            protocolTree.CheckBoxes = true;
            
            foreach (CRR crr in crrs)
            {
                CreatorTreeNode crrNode = new CreatorTreeNode("Room Settings \"" + crr.LabelString + "\"", crr);
                protocolTree.Nodes.Add(crrNode);
            }

            CreatorTreeNode treeMain = new CreatorTreeNode("Room Combine");
            protocolTree.Nodes.Add(treeMain);

            // The main entry starts checked and expanded, and its handler is attached only after
            // Checked is set, so the initial assignment does not run it.
            treeMain.Checked = true;
            treeMain.Expand();
            treeMain.AfterChecked += OnRoomCombineAfterChecked;

            // Dropping every '[' and splitting on ']' without empty entries turns "[1,2][3]" into
            // "1,2" and "3"; an empty value gives no children. Each part must be comma-separated
            // integers, since int.Parse throws otherwise.
            foreach (string combinePart in crrs[0].GetProperty(PROP_ROOM_COMBINE).GetValue().ToString().Replace("[" , string.Empty).Split
                                                                (new char[] { ']' }, StringSplitOptions.RemoveEmptyEntries).ToArray())
            {
                int[] indexes = combinePart.Split(',').Select(int.Parse).ToArray();
                string roomString = string.Empty;
                string roomNames = "(";
                // A part with more than one room is shown as a Join and a single room as a Split.
                string key = indexes.Length > 1 ? "Join" : "Split";

                for (int i = 0; i < indexes.Length; i++)
                {
                    roomString += indexes[i];
                    // GetCrrByRoomNumber has to find a CRR for every number in the value, because
                    // its room name is read directly from the result.
                    string roomName = GetCrrByRoomNumber(indexes[i]).GetProperty(PROP_ROOM_NAME).GetValue().ToString();
                    roomNames += "\"" + roomName + "\"";
                    if (i != indexes.Length - 1)
                    {
                        roomString += " & ";
                        roomNames += " & ";
                    }
                }

                roomString += " ";
                roomNames += ") ";

                CreatorTreeNode join = new CreatorTreeNode(roomString + roomNames + key);
                // Each child starts checked, and its handler is attached after that assignment, as
                // for the main entry.
                join.Checked = true;
                join.AfterChecked += OnJoinOrSplitAfterChecked;
                treeMain.Nodes.Add(join);
            }

            return protocolTree;
        }
        
        /// <summary>
        /// Copies the main entry's check state to every child. Each child's handler is detached
        /// while it is set and attached again afterwards, so the change does not run
        /// OnJoinOrSplitAfterChecked and push a recomputed state back to the main entry in the
        /// middle of the loop.
        /// </summary>
        private void OnRoomCombineAfterChecked(object sender, EventArgs args)
        {
            CreatorTreeNode mainNode = sender as CreatorTreeNode;
            foreach (CreatorTreeNode node in mainNode.Nodes)
            {
                node.AfterChecked -= OnJoinOrSplitAfterChecked;
                node.Checked = mainNode.Checked;
                node.AfterChecked += OnJoinOrSplitAfterChecked;
            }            
        }

        /// <summary>
        /// Keeps the main entry checked while at least one child is checked and unchecks it when
        /// none are. For example, unchecking one of two checked children leaves it checked, and
        /// unchecking the second clears it. The main entry's handler is detached around the
        /// assignment so that it does not copy its state back to all the children.
        /// </summary>
        private void OnJoinOrSplitAfterChecked(object sender, EventArgs args)
        {
            CreatorTreeNode joinNode = sender as CreatorTreeNode;

            if (joinNode == null)
            {
                return;
            }

            CreatorTreeNode mainNode = joinNode.Parent as CreatorTreeNode;
            int count = 0;
            if (mainNode == null)
            {
                return;
            }
            foreach (CreatorTreeNode node in mainNode.Nodes)
            {
                if (node.Checked == true)
                {
                    count++;
                }
            }

            mainNode.AfterChecked -= OnRoomCombineAfterChecked;
            mainNode.Checked = (0 < count);
            mainNode.AfterChecked += OnRoomCombineAfterChecked;
        }

        /// <summary>
        /// For every CRR of this node's RC group, removes that CRR from each project parameter set
        /// in which its room-combine value is non-empty. Sets without such a value are left alone,
        /// using the same test as ContainsRoomCombineInPSet.
        /// </summary>
        public void RemoveCombinedRoomFromPSet()
        {
            foreach (CRR crr in GetCrrsInSameRcGroup(this, true))
            {
                for (int i = 0; i < IDEForm.Instance.ProjectParamSets.Count; i++)
                {
                    RemoteProperty combineProp = IDEForm.Instance.ProjectParamSets[i].GetRemoteProperty(crr, PROP_ROOM_COMBINE);
                    if (combineProp != null && !combineProp.GetValue().ToString().Equals(string.Empty))
                    {
                        IDEForm.Instance.ProjectParamSets[i].RemoveRemoteObject(crr);
                    }
                }
            }
        }

        #region MenuCommand
        /// <summary>
        /// Starts from the base menu, drops the channel-count item, adds Wizard at the end, and
        /// inserts Add To RCGroup after Add To Timer, with the Matrix Mode and attenuation submenus
        /// after Wizard. Without a view no menu is built and null is returned.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            if (View == null)
            {
                return null;
            }

            ContextMenu cm = base.CreateContextMenu(fromGraphView);

            for (int i = 0; i < cm.MenuItems.Count; i++)
            {
                if (cm.MenuItems[i].Text.Equals("Change Channel Count"))
                {
                    cm.MenuItems.RemoveAt(i);
                }
            }

            #region Wizard
            MenuItemEx menuWizard = new MenuItemEx("Wizard", OpenWizard, Shortcut.None);
            // Wizard stays disabled while the IDE is online.
            menuWizard.Enabled = !IDEForm.Instance.IsOnline;
            cm.MenuItems.Add(menuWizard);

            // Both indexes are taken after Wizard is appended and before anything is inserted; the
            // insert positions below rely on that.
            int addToTimerIndex = -1;
            int wizardIndex = -1;
            for (int i = 0; i < cm.MenuItems.Count; i++)
            {
                if (cm.MenuItems[i].Text.Equals("Add To Timer"))
                {
                    addToTimerIndex = i;
                }
                if (cm.MenuItems[i].Text.Equals("Wizard"))
                {
                    wizardIndex = i;
                }
            }
            #endregion

            #region AddToRCGroup
            MenuItemEx menuAddToRCGroup = new MenuItemEx("Add To RCGroup", null, Shortcut.None);
            // The insert point is never after Wizard, which is last, so Wizard moves up by one.
            // With 10 base items, Wizard sits at 10, Add To Timer at 4 puts this item at 5, and
            // Wizard moves to 11. A missing Add To Timer gives -1 + 1 = 0 and the item goes first.
            cm.MenuItems.Add(addToTimerIndex + 1, menuAddToRCGroup);

            foreach (RCGroup rcGroup in IDEForm.Instance.RCProjectGroups)
            {
                // One item per project RC group, labelled "index: label", with the group kept in
                // Tag for OnMenuAddToRCGroup. Whether it is enabled is asked of the view when the
                // menu comes from the graph view, and of this node otherwise.
                MenuItemEx menuGroupName = new MenuItemEx(rcGroup.Index + ": " + rcGroup.LabelString, OnMenuAddToRCGroup);
                if (fromGraphView)
                {
                    menuGroupName.Enabled = View.CanCommandAddToRCGroup(rcGroup);
                }
                else
                {
                    menuGroupName.Enabled = this.CanAddToRCGroup(rcGroup);
                }         
                menuGroupName.Tag = rcGroup;
                menuAddToRCGroup.MenuItems.Add(menuGroupName);
            }
            #endregion

            #region MatrixMode
            MenuItemEx menuMatrixMode = new MenuItemEx("Matrix Mode", null, Shortcut.None);
            // Wizard now sits at wizardIndex + 1, so wizardIndex + 2 puts Matrix Mode right after
            // it and wizardIndex + 3 puts the attenuation submenu after Matrix Mode.
            cm.MenuItems.Add(wizardIndex + 2, menuMatrixMode);

            MenuItemEx menuNormal = new MenuItemEx(NORMAL, OnMenuChangeMatrixMode);
            // Exactly one of the two mode items is checked, from the advanced-mode property, and
            // each Tag holds the mode name that OnMenuChangeMatrixMode compares.
            menuNormal.Checked = !((bool)GetProperty(PROP_ADVANCED_MODE).GetValue());
            menuNormal.Tag = NORMAL;
            menuMatrixMode.MenuItems.Add(menuNormal);
            
            MenuItemEx menuAdvanced = new MenuItemEx(ADVANCED, OnMenuChangeMatrixMode);
            menuAdvanced.Checked = (bool)GetProperty(PROP_ADVANCED_MODE).GetValue();
            menuAdvanced.Tag = ADVANCED;
            menuMatrixMode.MenuItems.Add(menuAdvanced);
            #endregion

            #region Attenuation
            MenuItemEx menuAttenuation = new MenuItemEx("Stereo<->mono attenuation", null, Shortcut.None);
            cm.MenuItems.Add(wizardIndex + 3, menuAttenuation);

            // The property is unboxed as a double, so it must hold one. Each of the four items is
            // checked when the value equals its ATTENUATION_DISPLAY entry exactly, and it carries
            // that entry as text in Tag for OnMenuChangeAttenuation to parse back.
            double currentAttenuation = (double)GetProperty(PROP_ATTENUATION).GetValue();

            MenuItemEx menuAtt6dB = new MenuItemEx("-6dB", OnMenuChangeAttenuation);
            menuAtt6dB.Checked = (currentAttenuation == ATTENUATION_DISPLAY[0]);
            menuAtt6dB.Tag = ATTENUATION_DISPLAY[0].ToString();
            menuAttenuation.MenuItems.Add(menuAtt6dB);
            
            MenuItemEx menuAtt5dB = new MenuItemEx("-5dB", OnMenuChangeAttenuation);
            menuAtt5dB.Checked = (currentAttenuation == ATTENUATION_DISPLAY[1]);
            menuAtt5dB.Tag = ATTENUATION_DISPLAY[1].ToString();
            menuAttenuation.MenuItems.Add(menuAtt5dB);
            
            MenuItemEx menuAtt4dB = new MenuItemEx("-4dB", OnMenuChangeAttenuation);
            menuAtt4dB.Checked = (currentAttenuation == ATTENUATION_DISPLAY[2]);
            menuAtt4dB.Tag = ATTENUATION_DISPLAY[2].ToString();
            menuAttenuation.MenuItems.Add(menuAtt4dB);
            
            MenuItemEx menuAtt3dB = new MenuItemEx("-3dB", OnMenuChangeAttenuation);
            menuAtt3dB.Checked = (currentAttenuation == ATTENUATION_DISPLAY[3]);
            menuAtt3dB.Tag = ATTENUATION_DISPLAY[3].ToString();
            menuAttenuation.MenuItems.Add(menuAtt3dB);
            #endregion
            return cm;
        }

        /// <summary>
        /// Only nodes of exactly the same runtime type are compatible, so a node of a type derived
        /// from CRR does not match.
        /// </summary>
        public override bool IsGroupCompatible(AbstractNode otherNode)
        {
            if (GetType() != otherNode.GetType())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// For every matrix cell whose output has a port type and whose input and output differ in
        /// stereo-ness, resets the level property named with the input counted from 1 and the
        /// output from 0. For example, input 0 and output 2 use PROP_CRR_MATRIX_LEVEL + "1_2". The
        /// new level comes from GetDefaultMatrixLevel.
        /// </summary>
        private void SetLevelsByChangedAttenuation(double oldVal, double newVal)
        {
            for (int i = 0; i < CountOfCrrMatrixInput; i++)
            {
                for (int j = 0; j < CountOfCrrMatrixOutput; j++)
                {
                    CrrIOInfo inInfo = GetCrrMatrixInputInfo(i);
                    CrrIOInfo outInfo = GetCrrMatrixOutputInfo(j);
                    if (inInfo != null && outInfo != null && outInfo.PortType != CrrPortType.None)
                    {
                        if ((IsStereo(inInfo.SourceType) && !(IsStereo(outInfo.SourceType))) 
                            || (!(IsStereo(inInfo.SourceType)) && IsStereo(outInfo.SourceType)))
                        {
                            string propName = PROP_CRR_MATRIX_LEVEL + (i + 1) + "_" + j;
                            CreatorProperty prop;
                            if (TryGetProperty(propName, out prop))
                            {
                                double defaultLevel = GetDefaultMatrixLevel(i, j, oldVal, newVal);
                                prop.SetValue(defaultLevel);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the speaker-matrix crosspoint that matches this cell. If the cell's current level
        /// still equals what the old attenuation produced, the level moves to the new attenuation;
        /// any other value is returned unchanged. Returns 0 when either info or the level property
        /// is missing.
        /// </summary>
        private double GetDefaultMatrixLevel(int inIndex, int outIndex, double oldAttVal, double newAttVal)
        {
            double defaultVal = 0;
            CrrIOInfo inInfo = GetCrrMatrixInputInfo(inIndex);
            if (inInfo == null)
            {
                return defaultVal;
            }
            CrrIOInfo outInfo = GetCrrMatrixOutputInfo(outIndex);
            if (outInfo == null)
            {
                return defaultVal;
            }

            int inIndexOfSpkMatrix = FindSpeakerMatrixInputIndex(inInfo);
            int outIndexOfSpkMatrix = FindSpeakerMatrixOutputIndex(outInfo.PortType, outInfo.TypeIndex);

            // For an RC non-mic input with no direct match, the far-end input is tried first and
            // the program input second.
            if (inIndexOfSpkMatrix == -1 && inInfo.PortType == CrrPortType.RCNonMicsIn)
            {
                inIndexOfSpkMatrix = FindSpeakerMatrixInputIndex(CrrPortType.FarEndIn);
            }

            if (inIndexOfSpkMatrix == -1 && inInfo.PortType == CrrPortType.RCNonMicsIn)
            {
                inIndexOfSpkMatrix = FindSpeakerMatrixInputIndex(CrrPortType.Program);
            }

            string propName = PROP_CRR_MATRIX_LEVEL + (inIndex + 1) + "_" + outIndex;
            CreatorProperty prop;
            
            if (TryGetProperty(propName, out prop))
            {
                double currentVal = (double)prop.GetValue();
                if (inIndexOfSpkMatrix != -1 && outIndexOfSpkMatrix != -1)
                {
                    // The crosspoint property counts both input and output from 1, whereas the
                    // matrix level name counts its output from 0.
                    double inLevel = (double)GetProperty(PropCrossPointLevel + (inIndexOfSpkMatrix + 1) + "_" + (outIndexOfSpkMatrix + 1)).GetValue();
                    // A level counts as untouched when it equals the crosspoint level plus the
                    // offset of the old attenuation choice. For example, with a crosspoint of -10,
                    // old offset a and new offset b, a current value of -10 + a becomes -10 + b.
                    // The comparison is exact equality on doubles.
                    if ((oldAttVal == ATTENUATION_DISPLAY[0] && currentVal == inLevel + ATTENUATION_ACTUAL_VALUE[0])
                        || (oldAttVal == ATTENUATION_DISPLAY[1] && currentVal == inLevel + ATTENUATION_ACTUAL_VALUE[1])
                        || (oldAttVal == ATTENUATION_DISPLAY[2] && currentVal == inLevel + ATTENUATION_ACTUAL_VALUE[2])
                        || (oldAttVal == ATTENUATION_DISPLAY[3] && currentVal == inLevel + ATTENUATION_ACTUAL_VALUE[3]))
                    {
                        defaultVal = inLevel + GetAttenuationValue();
                    }
                    else
                    {
                        defaultVal = currentVal;
                    }
                    return defaultVal;
                }
                else
                {
                    // Without a matching crosspoint, the old offset on its own is the untouched
                    // value, and it is replaced by the new offset.
                    if ((oldAttVal == ATTENUATION_DISPLAY[0] && currentVal == ATTENUATION_ACTUAL_VALUE[0])
                        || (oldAttVal == ATTENUATION_DISPLAY[1] && currentVal == ATTENUATION_ACTUAL_VALUE[1])
                        || (oldAttVal == ATTENUATION_DISPLAY[2] && currentVal == ATTENUATION_ACTUAL_VALUE[2])
                        || (oldAttVal == ATTENUATION_DISPLAY[3] && currentVal == ATTENUATION_ACTUAL_VALUE[3]))
                    {
                        defaultVal = GetAttenuationValue();
                    }
                    else
                    {
                        defaultVal = currentVal;
                    }
                }
            }
            return defaultVal;
        }

        /// <summary>
        /// Maps the current attenuation property from its ATTENUATION_DISPLAY entry to the
        /// ATTENUATION_ACTUAL_VALUE entry at the same index; a value that matches none of the four
        /// gives 0.
        /// </summary>
        private double GetAttenuationValue()
        {
            double attenuationValue = 0;
            double currentAttenuation = (double)GetProperty(PROP_ATTENUATION).GetValue();
            if (currentAttenuation == ATTENUATION_DISPLAY[0])
            {
                attenuationValue = ATTENUATION_ACTUAL_VALUE[0];
            }
            else if(currentAttenuation == ATTENUATION_DISPLAY[1])
            {
                attenuationValue = ATTENUATION_ACTUAL_VALUE[1];
            }
            else if (currentAttenuation == ATTENUATION_DISPLAY[2])
            {
                attenuationValue = ATTENUATION_ACTUAL_VALUE[2];
            }
            else if (currentAttenuation == ATTENUATION_DISPLAY[3])
            {
                attenuationValue = ATTENUATION_ACTUAL_VALUE[3];
            }

            return attenuationValue;
        }

        /// <summary>
        /// Refuses the paste when the node copied to the clipboard is a CRR whose wizard IsDirty
        /// reports as dirty; any other clipboard content falls through to the base rule.
        /// </summary>
        public override bool CanPasteParameter()
        {
            CRR crr = Norvivex.Creator.General.IDEForm.Instance.EditClipboard.GetCopyParameterBase() as CRR;

            if (crr != null)
            {
                if (IsDirty(crr.Wizard) == true)
                {
                    return false;
                }
            }

            return base.CanPasteParameter();
        }

        protected override void OnMenuPasteParameter(object sender, EventArgs args)
        {
            // After the base paste, the edited flag is recomputed against the stored matrix
            // defaults so that it reflects the pasted levels.
            base.OnMenuPasteParameter(sender, args);
            UpdateCrrMatrixEdited();
        }
        #endregion

        /// <summary>
        /// Calls PreStoreSetup first, even when fromCol is null. Each source property with a local
        /// namesake is copied when the local property allows copying or, with labelCopy set, when
        /// it is the trigger label. Matrix crosspoint and level properties whose names end in "_0"
        /// are skipped and keep their local values.
        /// </summary>
        public override void CopyPropertiesFrom(CreatorPropertyCollection fromCol, bool labelCopy)
        {
            PreStoreSetup();
            if (fromCol == null)
            {
                return;
            }
            foreach (CreatorProperty fromProp in fromCol)
            {
                CreatorProperty localProp = GetProperty(fromProp.Name);
                if (localProp != null)
                {
                    if (localProp.AllowCopy || localProp.Name == PropTriggerLabel && labelCopy)
                    {
                        if (OwnerDSP is ESP == false || this != null || localProp.Name != "nodeID")
                        {
                            if (!fromProp.Name.StartsWith(PROP_CRR_MATRIX_CROSS_POINT) || !fromProp.Name.EndsWith("_0"))
                            {
                                if (!fromProp.Name.StartsWith(PROP_CRR_MATRIX_LEVEL) || !fromProp.Name.EndsWith("_0"))
                                {
                                    localProp.CopyFrom(fromProp);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignores clicks when there is no view or the Tag holds no RCGroup. When the main IDE
        /// window is active the view runs the command; otherwise this node adds itself to the group
        /// directly.
        /// </summary>
        private void OnMenuAddToRCGroup(object sender, EventArgs e)
        {
            MenuItemEx menu = sender as MenuItemEx;
            if (View == null || menu == null || (menu.Tag is RCGroup) == false)
            {
                return;
            }

            if (IDEForm.Instance.ActiveWindow == IDEForm.Instance)
            {
                View.CommandAddToRCGroup((RCGroup)menu.Tag);
            }
            else
            {
                AddToRCGroup((RCGroup)menu.Tag);                
            }
        }

        /// <summary>
        /// Does nothing when the clicked mode is already the current one. Otherwise it switches
        /// every CRR of this node's RC group, and the confirmation dialog is allowed.
        /// </summary>
        private void OnMenuChangeMatrixMode(object sender, EventArgs e)
        {
            MenuItemEx menu = sender as MenuItemEx;
            if (View == null || menu == null)
            {
                return;
            }

            string clickedModeName = menu.Tag.ToString();
            
            if ((!((bool)GetProperty(PROP_ADVANCED_MODE).GetValue()) && clickedModeName.Equals(NORMAL))
                || (((bool)GetProperty(PROP_ADVANCED_MODE).GetValue()) && clickedModeName.Equals(ADVANCED)))
            {
                return;
            }

            ChangeMatrixMode(menu.Tag.ToString(), GetCrrsInSameRcGroup(this, true), true);
        }

        /// <summary>
        /// Tag holds the ATTENUATION_DISPLAY text set in CreateContextMenu, which is parsed back to
        /// a double and stored. The matrix defaults netlist is then serialized again from the
        /// current properties.
        /// </summary>
        private void OnMenuChangeAttenuation(object sender, EventArgs e)
        {
            MenuItemEx menu = sender as MenuItemEx;
            if (View == null || menu == null)
            {
                return;
            }

            double attVal = double.Parse(menu.Tag.ToString());
            GetProperty(PROP_ATTENUATION).SetValue(attVal);
            GetProperty(PROP_CRR_MATRIX_DEFAULTS).SetValue(SerializeCrrMatrixViewToNetList(this.PropertiesList, true));
        }

        /// <summary>
        /// Switches each given CRR to normal or advanced matrix mode; any name other than NORMAL
        /// selects advanced. An empty list means this node alone, and the caller's list is changed
        /// to hold it. Open matrix forms are closed and title strings refreshed in both modes, and
        /// the views are invalidated once at the end.
        /// </summary>
        public void ChangeMatrixMode(string modeName, List<CRR> crrs, bool useDlg)
        {
            if (crrs.Count < 1)
            {
                crrs.Add(this);
            }

            if (modeName.Equals(NORMAL))
            {
                // When useDlg is set, normal mode can be cancelled at a Yes/No prompt whose
                // default button is No, and in that case nothing changes.
                if (useDlg && MessageBox.Show(string.Format("This operation will reset the matrix setting. Are you sure you want to continue?"), "Caution", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }

                foreach (CRR crr in crrs)
                {
                    crr.GetProperty(PROP_ADVANCED_MODE).SetValue(false);

                    if (crr.NodeViewModel != null)
                    {
                        crr.NodeViewModel.MatrixTitleString = crr.MatrixTitleString;
                    }
                    if (crr.MatrixForm != null)
                    {
                        crr.MatrixForm.Close();
                    }
                    if (crr.CrrMatrixForm != null)
                    {
                        crr.CrrMatrixForm.Close();
                    }
                    // Normal mode resets the speaker matrix before the default settings are
                    // applied.
                    crr.SetDefaultValueForSpeakerMatrix();
                    crr.OnClickedDefaultSettingButton(0,0,true, false);
                }
            }
            else
            {
                foreach (CRR crr in crrs)
                {
                    crr.GetProperty(PROP_ADVANCED_MODE).SetValue(true);

                    if (crr.NodeViewModel != null)
                    {
                        crr.NodeViewModel.MatrixTitleString = crr.MatrixTitleString;
                    }
                    if (crr.MatrixForm != null)
                    {
                        crr.MatrixForm.Close();
                    }
                    if (crr.CrrMatrixForm != null)
                    {
                        crr.CrrMatrixForm.Close();
                    }
                    // Advanced mode applies the defaults first and then stores the resulting
                    // matrix as the defaults netlist, so the edited flag starts out false.
                    crr.OnClickedDefaultSettingButton(0, 0, true, true);
                    crr.GetProperty(PROP_CRR_MATRIX_DEFAULTS).SetValue(crr.SerializeCrrMatrixViewToNetList(crr.PropertiesList, true));
                }
            }
            InvalidateViews();
        }

        /// <summary>
        /// Works only in advanced mode. A temporary copy of this node takes this node's properties
        /// and has its default settings applied. The copy's serialized matrix becomes the new
        /// defaults netlist, unless fromAddRemoteObj is set, in which case this node's own current
        /// matrix is used. The copy is removed before the netlist is stored, and the edited flag is
        /// then recomputed.
        /// </summary>
        public void UpdateCrrMatrixDefaults(bool fromAddRemoteObj)
        {
            if (!(bool)GetProperty(PROP_ADVANCED_MODE).GetValue())
            {
                return;
            }

            CRR newClone = CreateCopyNode() as CRR;
            if (newClone != null)
            {
                newClone.CopyPropertiesFrom(this.Properties, false);
                newClone.OnClickedDefaultSettingButton(0, 0, false, false);
                string netlist = fromAddRemoteObj ? SerializeCrrMatrixViewToNetList(this.Properties, true) : newClone.SerializeCrrMatrixViewToNetList(newClone.Properties, true);
                newClone.Remove();
                GetProperty(PROP_CRR_MATRIX_DEFAULTS).SetValue(netlist);

                UpdateCrrMatrixEdited();
            }
        }

        /// <summary>
        /// Sets the edited flag to whether the current matrix serialization differs from the stored
        /// defaults; when no defaults are stored, the flag is left as it is.
        /// </summary>
        public void UpdateCrrMatrixEdited()
        {
            string defaultNetList = GetProperty(PROP_CRR_MATRIX_DEFAULTS).GetValue().ToString();
            if (!defaultNetList.Equals(string.Empty))
            {
                string netlist = SerializeCrrMatrixViewToNetList(PropertiesList, true);
                GetProperty(PROP_CRR_MATRIX_EDITED).SetValue(!defaultNetList.Equals(netlist));
            }
        }

        /// <summary>
        /// For a property named PROP_TELECON_MUTE followed by an integer, such as the prefix plus
        /// "2", the tooltip is the far-end label for index 2 followed by " Mute". Any other
        /// property, a null one, or a suffix that is not an integer uses the base tooltip.
        /// </summary>
        public override string GetActionTooltipFromProp(CreatorProperty actionProp, int portNumber)
        {
            int index;
            if (actionProp != null && 
                actionProp.Name.StartsWith(PROP_TELECON_MUTE) && int.TryParse(actionProp.Name.Remove(0, PROP_TELECON_MUTE.Length), out index))
            {
                return GetFarEndLabel(index) + " Mute";
            }
            return base.GetActionTooltipFromProp(actionProp, portNumber);
        }

        /// <summary>
        /// Applies the same naming rule as GetActionTooltipFromProp to trigger tooltips.
        /// </summary>
        public override string GetTriggerTooltipFromProp(CreatorProperty actionProp, int portNumber)
        {
            int index;
            if (actionProp != null &&
                actionProp.Name.StartsWith(PROP_TELECON_MUTE) && int.TryParse(actionProp.Name.Remove(0, PROP_TELECON_MUTE.Length), out index))
            {
                return GetFarEndLabel(index) + " Mute";
            }
            return base.GetTriggerTooltipFromProp(actionProp, portNumber);
        }
    }
}
