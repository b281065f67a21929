/*
 * Builds the right-click menu for a Gonzo node and keeps its output channels, their config list
 * and the diagram outlines in step with each other. The menu's items depend on the IsSummitD and
 * IsPowerShareX flags, on monitor mode and on connection state. Changing an output's config runs
 * through ReconfigureOutput. That method rewrites `_outputConfigList`, marks each grouped output
 * dependent or independent, and copies polarity, mute and level to the grouped outputs. It then
 * calls UpdateChainVisibility and RectifyOutputConfig, which copy the list back into the node's
 * properties and drop links that are no longer allowed. The rest of the file validates block
 * counts against NumChannels, resets default block labels, and handles main-ESP title tagging and
 * 1-based output lookup.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Norvivex.Creator.Properties;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Views;
using IDE;
using Norvivex.Creator.General.ProjectFile;
using Northwoods.Go;
using Norvivex.Creator.Messages;
using System.Linq;
using IDE.Menus;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Windows.Media.TextFormatting;
using System.Xml.Linq;

namespace Norvivex.Creator.Nodes
{
    public partial class Gonzo : NetworkNode
    {
        /// <summary>
        /// Returns null when the node has no view; otherwise builds a new menu on each call. When
        /// fromGraphView is true, enable states come from the view's command checks, so they cover
        /// the whole selection; otherwise they come from this node's own Can* methods.
        /// </summary>
        public override System.Windows.Forms.ContextMenu CreateContextMenu(bool fromGraphView)
        {
            if (View == null)
                return null;

            // Called before View.Selection is read below, so the selection count that picks
            // between single and bulk rename is taken after the restore.
            View.RestoreMultiSelect();

            System.Windows.Forms.ContextMenu contextMenu = new System.Windows.Forms.ContextMenu();

            MenuItemEx miOpen = new MenuItemEx("Open Monitor Panel", OnMenuOpen, System.Windows.Forms.Shortcut.None);
            MenuItemEx miRename = new MenuItemEx("Rename device", OnMenuRename, System.Windows.Forms.Shortcut.F2);
            MenuItemEx miBulkRename = new MenuItemEx("Rename Selection...", OnMenuBulkRename, System.Windows.Forms.Shortcut.F2);
            MenuItemEx miDelete = new MenuItemEx("Delete device", OnMenuDelete, System.Windows.Forms.Shortcut.Del);
            MenuItemEx miSep0 = new MenuItemEx("-", null, System.Windows.Forms.Shortcut.None);
            MenuItemEx miCut = new MenuItemEx("Cut", OnMenuCut, System.Windows.Forms.Shortcut.CtrlX);
            MenuItemEx miCopy = new MenuItemEx("Copy", OnMenuCopy, System.Windows.Forms.Shortcut.CtrlC);
            MenuItemEx miDuplicate = new MenuItemEx("Duplicate", OnMenuDuplicate, System.Windows.Forms.Shortcut.CtrlD);
            MenuItemEx miSep1 = new MenuItemEx("-", null, System.Windows.Forms.Shortcut.None);
            MenuItemEx miFront = new MenuItemEx("Bring To Front", OnMenuBringToFront, System.Windows.Forms.Shortcut.CtrlF);
            MenuItemEx miBack = new MenuItemEx("Send To Back", OnMenuSendToBack, System.Windows.Forms.Shortcut.CtrlB);
            MenuItemEx miSep2 = new MenuItemEx("-", null, System.Windows.Forms.Shortcut.None);

            // The alarm setup and clear items stay null when IsSummitD is set, so later code
            // checks them for null before adding or enabling them.
            MenuItemEx miSetupAlarms = null;
            MenuItemEx miClearAlarms = null;
            if (!IsSummitD)
            {
                miSetupAlarms = new MenuItemEx("Setup Alarms", OnMenuSetupAlarms, System.Windows.Forms.Shortcut.None);
                miClearAlarms = new MenuItemEx("Clear Alarms", OnMenuClearAlarms, System.Windows.Forms.Shortcut.None);
            }

            MenuItemEx miViewAlarmLog = new MenuItemEx("View Alarm Log...", OnMenuViewAlarmLog, System.Windows.Forms.Shortcut.None);
            MenuItemEx miSep3 = new MenuItemEx("-", null, System.Windows.Forms.Shortcut.None);
            MenuItemEx miToggleStandby = new MenuItemEx("Toggle Standby", OnMenuToggleStandby, System.Windows.Forms.Shortcut.None);
            MenuItemEx miSep4 = new MenuItemEx("-", null, System.Windows.Forms.Shortcut.None);
            MenuItemEx miPropDialog = new MenuItemEx("Properties...", OnSetProperties, System.Windows.Forms.Shortcut.None);

            miDelete.Icon = Global.GetDeleteIcon().ToBitmap();
            miCut.Icon = Global.GetCutIcon().ToBitmap();
            miCopy.Icon = Global.GetCopyIcon().ToBitmap();
            
            // add menus to context menu
            contextMenu.MenuItems.Add(miOpen);

            if (View != null)
            {
                // Both rename items use F2, but only one is added: single rename for zero or one
                // selected object, bulk rename for two or more.
                if (View.Selection.Count < 2)
                    contextMenu.MenuItems.Add(miRename);
                else
                    contextMenu.MenuItems.Add(miBulkRename);
            }
            
            contextMenu.MenuItems.Add(miDelete);
            contextMenu.MenuItems.Add(miSep0);
            contextMenu.MenuItems.Add(miCut);
            contextMenu.MenuItems.Add(miCopy);
            contextMenu.MenuItems.Add(miDuplicate);
            contextMenu.MenuItems.Add(miSep1);
            contextMenu.MenuItems.Add(miFront);
            contextMenu.MenuItems.Add(miBack);
            contextMenu.MenuItems.Add(miSep2);

            // Nodes with IsPowerShareX never show setup or clear alarms here; they get the Alarm /
            // Fault Panel entry further down instead.
            if (!IsPowerShareX)
            {
                if (miSetupAlarms != null)
                    contextMenu.MenuItems.Add(miSetupAlarms);
                if (miClearAlarms != null)
                    contextMenu.MenuItems.Add(miClearAlarms);
            }

            contextMenu.MenuItems.Add(miViewAlarmLog);
            contextMenu.MenuItems.Add(miSep3);
            contextMenu.MenuItems.Add(miToggleStandby);
            contextMenu.MenuItems.Add(miSep4);

            if(IsPowerShareX)
            {
                MenuItemEx miAlarmfaultPanel = new MenuItemEx("Alarm / Fault Panel", OnMenuAlarmFaultPanel, System.Windows.Forms.Shortcut.None);
                MenuItemEx miSep5 = new MenuItemEx("-", null, System.Windows.Forms.Shortcut.None);
                contextMenu.MenuItems.Add(miAlarmfaultPanel);
                contextMenu.MenuItems.Add(miSep5);
            }

            // Monitor mode swaps the Properties item for Wink. Wink can only be used while the
            // device is connected.
            if (IDEForm.Instance.IsMonitorMode)
            {
                MenuItemEx miWink = new MenuItemEx("Wink", OnWink, System.Windows.Forms.Shortcut.None);
                contextMenu.MenuItems.Add(miWink);
                miWink.Enabled = IsConnected;
            }
            else
            {
                contextMenu.MenuItems.Add(miPropDialog);
            }
            
            // decide which menus are enabled, disabled
            bool canOpenCmd = fromGraphView ? View.CanCommandOpen() : CanOpen();
            // Each flag comes from the view's command check when the menu is opened from the graph
            // view, and from the node otherwise. Bulk rename falls back to CanRename when the menu
            // is not opened from the graph view.
            bool canRenameCmd = fromGraphView ? View.CanCommandRename() : CanRename();
            bool canBulkRenameCmd = fromGraphView ? View.CanCommandBulkRename() : CanRename();
            bool canCutCmd = fromGraphView ? View.CanCommandCut() : CanCut();
            // Cut is forced off whatever the check returned, which agrees with CanCut below
            // returning false.
            canCutCmd = false;
            bool canCopyCmd = fromGraphView ? View.CanCommandCopy() : CanCopy();
            bool canDeleteCmd = fromGraphView ? View.CanCommandDelete() : CanDelete();
            bool canPropertiesCmd = true;
            bool canToggleZOrderCmd = fromGraphView ? View.CanCommandToggleZOrder() : CanToggleZOrder();
            // Bring To Front and Send To Back are disabled when this node is owned by another
            // Gonzo.
            canToggleZOrderCmd &= !(OwnerDSP is Gonzo);
            miOpen.Enabled = canOpenCmd;
            miRename.Enabled = canRenameCmd;
            miBulkRename.Enabled = canBulkRenameCmd;
            miCut.Enabled = canCutCmd;
            miCopy.Enabled = canCopyCmd;
            // Duplicate is enabled whenever Copy is; it has no check of its own.
            miDuplicate.Enabled = canCopyCmd;
            miDelete.Enabled = canDeleteCmd;
            miPropDialog.Enabled = canPropertiesCmd;
            miFront.Enabled = canToggleZOrderCmd;
            miBack.Enabled = canToggleZOrderCmd;

            bool connected = IsConnected;
            // Clearing alarms and viewing the alarm log both need a live connection. The null
            // check covers nodes with IsSummitD, which never get the clear item.
            if (miClearAlarms != null)
                miClearAlarms.Enabled = connected;
            miViewAlarmLog.Enabled = connected;

            //
            // Display DANTE card menu
            //
            if (HasDanteDigitalCard())
            {
                // The Dante domain overview entry is added only when the node reports a Dante
                // digital card. The generic Dante options are added in every case.
                AddDanteDomainOverviewMenu(contextMenu);
            }
            CreateDanteContextMenuOptions(contextMenu, fromGraphView);

            // Debug-only test entries are appended after all other items, behind their own
            // separator.
            if (AppMain.DebugMode)
            {
                MenuItemEx miSep5 = new MenuItemEx("-", null, System.Windows.Forms.Shortcut.None);
                MenuItemEx miShowNetList = new MenuItemEx("For Test: ShowNetList", OnShowNetList, System.Windows.Forms.Shortcut.None);
                MenuItemEx miDebugLog = new MenuItemEx("For Test: ShowProgramming", OnShowProgramming, System.Windows.Forms.Shortcut.None);
                MenuItemEx miLog = new MenuItemEx("For Test: ShowDebugLog", OnShowDebugLog, System.Windows.Forms.Shortcut.None);
                MenuItemEx miDspLog = new MenuItemEx("For Test: ShowAlarmLog", OnShowAlarmLog, System.Windows.Forms.Shortcut.None);

                contextMenu.MenuItems.Add(miSep5);
                contextMenu.MenuItems.Add(miShowNetList);
                contextMenu.MenuItems.Add(miDebugLog);
                contextMenu.MenuItems.Add(miLog);
                contextMenu.MenuItems.Add(miDspLog);
                
                miShowNetList.Enabled = true;
                miLog.Enabled = true;
                miDspLog.Enabled = true;
            }
            return contextMenu;
        }

        /// <summary>
        /// Lets the base class add its Dante items first, then finds the transfer-subscriptions
        /// item by its exact text and disables it for nodes with IsSummitD or IsPowerShareX. Every
        /// item in the menu must be a MenuItemEx, because Cast throws on any other item type. If no
        /// item has that text, the menu is left unchanged.
        /// </summary>
        protected override void CreateDanteContextMenuOptions(System.Windows.Forms.ContextMenu contextMenu, bool fromGraphView)
        {
            base.CreateDanteContextMenuOptions(contextMenu, fromGraphView);

            MenuItemEx miTransferSubscriptions = contextMenu.MenuItems.Cast<MenuItemEx>()
                .FirstOrDefault(menu => !string.IsNullOrEmpty(menu.Text) && menu.Text.Equals(TEXT_TRANSFER_DANTESUBSCRIPTION));

            if (miTransferSubscriptions != null)
            {
                if (IsSummitD || IsPowerShareX)
                {
                    miTransferSubscriptions.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Sends the transfer request to the card-level method instead of the base behaviour.
        /// </summary>
        protected override void OnTransferDanteSubscriptions(object sender, EventArgs args)
        {
            TransferDanteCardSubscriptions();
        }

        protected override void OnDisplayDanteSubscriptions(object sender, EventArgs args)
        {
            DisplayDanteCardSubscriptions();
        }

        /// <summary>
        /// Gonzo nodes can never be cut; the context menu above also forces the Cut item off.
        /// </summary>
        public override bool CanCut()
        {
            return false;
        }
        
        protected void OnWink(object sender, EventArgs asrs)
        {
            SendWinkReq();
        }
        
        /// <summary>
        /// Stored in the PROP_IS_MAINESP property. The getter returns false when the node has no
        /// such property.
        /// </summary>
        public override bool IsMainESP
        {
            get
            {
                CreatorProperty property;
                if (TryGetProperty(PROP_IS_MAINESP, out property))
                    return (bool)property.GetValue();
                else
                    return false;
            }
            set
            {
                // Returning early when the value is unchanged stops the " (Main)" suffix from
                // being appended twice.
                if (IsMainESP == value)
                    return; // no change

                // Nothing happens if the property is missing, so the title and the stored flag
                // cannot drift apart.
                CreatorProperty property;
                if (TryGetProperty(PROP_IS_MAINESP, out property))
                {
                    property.SetValue(value);

                    string title = TitleString;
                    // Re-reads the stored value after the write. For example, "Amp 1" becomes "Amp
                    // 1 (Main)" when set, and goes back to "Amp 1" when cleared. A title without
                    // the suffix is left alone when the flag is cleared.
                    if (IsMainESP)
                    {
                        title += " (Main)";
                    }
                    else if (title.EndsWith(" (Main)"))
                    {
                        title = title.Remove(title.Length - " (Main)".Length, " (Main)".Length);
                    }
                    TitleString = title;
                }
            }
        }

        /// <summary>
        /// Walks the output slots group by group, using `_outputConfigList`. The first output of
        /// each group is made independent. The rest of the group are made dependent, and their
        /// polarity, mute and level are locked. The number of slots walked is capped at
        /// NumChannels, even if more output nodes exist.
        /// </summary>
        public void ConfigureOutputs()
        {
            IONode[] outputBlocks = GetOutputNodes();
            int outputSlots = outputBlocks.Length;
            if (outputSlots > NumChannels)
                outputSlots = NumChannels;

            for (int slotIdx = 0; slotIdx < outputSlots; slotIdx++)
            {
                OutputConfigType configType = _outputConfigList[slotIdx];
                // numGroupedChannels gives the size of the group that starts at this slot. A value
                // of 1 leaves the inner loop empty.
                int chanPerConfig = numGroupedChannels(configType);

                Output primaryOutput = (Output)outputBlocks[slotIdx];

                primaryOutput.Dependent = false;
                IDEForm.Instance.DeclareNodeIndependent(primaryOutput);

                for (int subIdx = 1; subIdx < chanPerConfig; subIdx++)
                {
                    if (outputBlocks[slotIdx + subIdx] is Output subOutput)
                    {
                        subOutput.Dependent = true;
                        IDEForm.Instance.DeclareNodeDependent(subOutput);
                        subOutput.GetProperty("polarity").ReadOnly = true;
                        subOutput.GetProperty("mute").ReadOnly = true;
                        subOutput.GetProperty("level").ReadOnly = true;
                    }
                }

                // Together with the loop's own ++, this jumps to the next group's head. For
                // example, a group of 2 at slot 0 makes the next pass start at slot 2.
                slotIdx += chanPerConfig - 1;    // offset by chanPerConfig
            }
        }
        /// <summary>
        /// Redraws the group outlines from `_outputConfigList` alone, for instance after a load. It
        /// needs a non-empty gonzoOutput, a config list and a GonzoView on the first output;
        /// otherwise it does nothing.
        /// </summary>
        public void DrawSPGraphics()
        {
            if (gonzoOutput == null || _outputConfigList == null || gonzoOutput.Length == 0)
                return;

            GonzoView gv = gonzoOutput[0].View as GonzoView;
            if (gv == null)
                return;

            // chanIdx is 1-based, so each config read uses chanIdx - 1. Outline ids 1 to 4 are
            // tied to groups starting at channels 1, 3, 5 and 7. Ids 5 and 6 are tied to groups
            // starting at channels 1 and 5.
            int numChannels = NumChannels;
            for (int chanIdx = 1; chanIdx < numChannels; chanIdx++)
            {
                OutputConfigType newConfigType = _outputConfigList[chanIdx - 1];
                int chanPerConfig = numGroupedChannels(newConfigType);

                // Bridged_Parallel hides the two pair outlines of its half and shows the wider
                // outline: 5 for channel 1, 6 for any other start channel.
                if (newConfigType == OutputConfigType.Bridged_Parallel || newConfigType == OutputConfigType.Bridged_Parallel_70V || newConfigType == OutputConfigType.Bridged_Parallel_100V)
                {
                    if (chanIdx == 1)
                    {
                        gv.SetGroupOutlineVisibility(1, false);
                        gv.SetGroupOutlineVisibility(2, false);
                        gv.SetGroupOutlineVisibility(5, true);
                    }
                    else
                    {
                        gv.SetGroupOutlineVisibility(3, false);
                        gv.SetGroupOutlineVisibility(4, false);
                        gv.SetGroupOutlineVisibility(6, true);
                    }
                }
                else if (newConfigType == OutputConfigType.Independent || newConfigType == OutputConfigType.Independent_70V || newConfigType == OutputConfigType.Independent_100V)
                {
                    if (chanIdx == 1)
                    {
                        gv.SetGroupOutlineVisibility(1, false);
                        gv.SetGroupOutlineVisibility(5, false);
                    }
                    else if (chanIdx == 3)
                    {
                        gv.SetGroupOutlineVisibility(2, false);
                    }
                    else if (chanIdx == 5)
                    {
                        gv.SetGroupOutlineVisibility(3, false);
                        gv.SetGroupOutlineVisibility(6, false);
                    }
                    else if (chanIdx == 7)
                    {
                        gv.SetGroupOutlineVisibility(4, false);
                    }
                }
                else
                {
                    if (chanIdx == 1)
                    {
                        gv.SetGroupOutlineVisibility(1, true);
                        gv.SetGroupOutlineVisibility(5, false);
                    }
                    else if (chanIdx == 3)
                    {
                        gv.SetGroupOutlineVisibility(2, true);
                    }
                    else if (chanIdx == 5)
                    {
                        gv.SetGroupOutlineVisibility(3, true);
                        gv.SetGroupOutlineVisibility(6, false);
                    }
                    else if (chanIdx == 7)
                    {
                        gv.SetGroupOutlineVisibility(4, true);
                    }
                }
                // Skips the rest of the current group. For example, if channel 1 is in a group of
                // 4, the next pass starts at channel 5.
                chanIdx += chanPerConfig - 1;    // offset by chanPerConfig   
            }
        }
        /// <summary>
        /// Applies a new config to the output group headed by subNode. The steps are: redraw
        /// outlines, rewrite `_outputConfigList` and the dependent flags for the new group, free
        /// any outputs left over from a larger old group, then copy the head's polarity, mute and
        /// level to its partners. It finishes by refreshing chains, properties and links.
        /// </summary>
        public void ReconfigureOutput(AbstractNode subNode, OutputConfigType newConfigType)
        {
            // Re-entry guard: while a reconfigure is in progress, nested calls return at once.
            if (reconfigureBusy)
                return;

            if (_outputConfigList == null)
                return;

            IONode node = subNode as IONode;
            if (node == null)
                return;

            if (node is Output primaryOutput)
            {
                // The level is captured before any reset below, so bridged and parallel partners
                // receive the level the head had on entry.
                object chanLevel = primaryOutput.GetProperty("level").GetValue();

                // getOutputChainIndex uses a 1-based index
                int chanIdx = getOutputChainIndex(primaryOutput);

                // an Output must only be the head of a outputA4 structure
                if (chanIdx == 0)
                    return;

                // While an old PowerShareX project is being deserialized, the guard is not set, so
                // nested reconfigures during that load still run.
                if (!(ProjectFileDeserializer.IsDeserializing && IsOldVersionPsx))
                    reconfigureBusy = true;

                GonzoView gv = subNode.View as GonzoView;
                // Returning here clears reconfigureBusy first, so later ReconfigureOutput calls
                // still run.
                if (gv == null)
                {
                    reconfigureBusy = false;
                    return;
                }

                if (newConfigType == OutputConfigType.Bridged_Parallel || newConfigType == OutputConfigType.Bridged_Parallel_70V || newConfigType == OutputConfigType.Bridged_Parallel_100V)
                {
                    if (chanIdx == 1)
                    {
                        gv.SetGroupOutlineVisibility(1, false);
                        gv.SetGroupOutlineVisibility(2, false);
                        gv.SetGroupOutlineVisibility(5, true);
                    }
                    else if (chanIdx == 5)
                    {
                        gv.SetGroupOutlineVisibility(3, false);
                        gv.SetGroupOutlineVisibility(4, false);
                        gv.SetGroupOutlineVisibility(6, true);
                    }
                }
                else if (newConfigType == OutputConfigType.Independent || newConfigType == OutputConfigType.Independent_70V || newConfigType == OutputConfigType.Independent_100V)
                {
                    if (chanIdx == 1)
                    {
                        gv.SetGroupOutlineVisibility(1, false);
                        gv.SetGroupOutlineVisibility(5, false);
                    }
                    else if (chanIdx == 3)
                    {
                        gv.SetGroupOutlineVisibility(2, false);
                    }
                    else if (chanIdx == 5)
                    {
                        gv.SetGroupOutlineVisibility(3, false);
                        gv.SetGroupOutlineVisibility(6, false);
                    }
                    else if (chanIdx == 7)
                    {
                        gv.SetGroupOutlineVisibility(4, false);
                    }
                }
                else
                {
                    if (chanIdx == 1)
                    {
                        gv.SetGroupOutlineVisibility(1, true);
                        gv.SetGroupOutlineVisibility(5, false);
                    }
                    else if (chanIdx == 3)
                    {
                        gv.SetGroupOutlineVisibility(2, true);
                    }
                    else if (chanIdx == 5)
                    {
                        gv.SetGroupOutlineVisibility(3, true);
                        gv.SetGroupOutlineVisibility(6, false);
                    }
                    else if (chanIdx == 7)
                    {
                        gv.SetGroupOutlineVisibility(4, true);
                    }
                }
                // Calls the node's own three-argument overload with the start channel, a span of 2
                // or 4 channels and a visibility flag. This keeps per-channel outlines in step
                // with the view outlines set above.
                if (chanIdx == 1 || chanIdx == 5)
                {
                    if (newConfigType == OutputConfigType.Bridged_Parallel || newConfigType == OutputConfigType.Bridged_Parallel_70V || newConfigType == OutputConfigType.Bridged_Parallel_100V)
                    {
                        SetGroupOutlineVisibility(chanIdx + 2, 2, false);
                        SetGroupOutlineVisibility(chanIdx, 4, true);
                    }
                    else if (newConfigType == OutputConfigType.Independent || newConfigType == OutputConfigType.Independent_70V || newConfigType == OutputConfigType.Independent_100V)
                    {
                        SetGroupOutlineVisibility(chanIdx, 4, false);
                    }
                    else
                    {
                        SetGroupOutlineVisibility(chanIdx, 2, true);
                    }
                }
                else if (chanIdx == 3 || chanIdx == 7)
                {
                    if (newConfigType == OutputConfigType.Independent || newConfigType == OutputConfigType.Independent_70V || newConfigType == OutputConfigType.Independent_100V)
                    {
                        SetGroupOutlineVisibility(chanIdx, 2, false);
                    }
                    else
                    {
                        SetGroupOutlineVisibility(chanIdx, 2, true);
                    }
                }

                // Converts the 1-based channel to a 0-based list index.
                int configBlockStart = chanIdx - 1;

                IONode[] outputBlocks = GetOutputNodes();

                OutputConfigType oldConfigType = _outputConfigList[chanIdx - 1];
                int oldChanPerConfig = numGroupedChannels(oldConfigType);

                int newChanPerConfig = numGroupedChannels(newConfigType);

                // Rounds the index down to a multiple of the new group size. For example, channel
                // 3 (index 2) with a new size of 2 gives [2,4); with a size of 4 it gives [0,4).
                int subGroupStart = (configBlockStart / newChanPerConfig) * newChanPerConfig;
                int subGroupEnd = ((configBlockStart / newChanPerConfig) + 1) * newChanPerConfig;

                for (int idx = subGroupStart; idx < subGroupEnd; idx++)
                {
                    _outputConfigList[idx] = newConfigType;
                    if (gonzoOutput.Length != 0)
                    {
                        // Only the group's first output stays independent; every later output in
                        // the group is declared dependent to the IDE.
                        gonzoOutput[idx].Dependent = idx != subGroupStart;
                        if (gonzoOutput[idx].Dependent)
                            IDEForm.Instance.DeclareNodeDependent(gonzoOutput[idx]);
                        else
                            IDEForm.Instance.DeclareNodeIndependent(gonzoOutput[idx]);
                    }
                }

                // The old group span is worked out the same way, using the size that applied
                // before this change.
                int oldGroupStart = (configBlockStart / oldChanPerConfig) * oldChanPerConfig;
                int oldGroupEnd = ((configBlockStart / oldChanPerConfig) + 1) * oldChanPerConfig;

                // When a group shrinks, the old members outside the new span are reset to
                // Independent. For example, an old size of 4 at channel 1 with a new size of 2
                // sets indices 0 and 1 to the new type and indices 2 and 3 to Independent.
                if (oldChanPerConfig > newChanPerConfig)
                {
                    // configBlockStart is the block to be placed independent.  It is part of this ordeal
                    for (int idx = oldGroupStart; idx < oldGroupEnd; idx++)
                    {
                        if (idx < subGroupStart || idx >= subGroupEnd)
                        {
                            _outputConfigList[idx] = OutputConfigType.Independent;
                            if (gonzoOutput.Length != 0 && gonzoOutput.Length != 0)
                            {
                                gonzoOutput[idx].Dependent = false;
                                IDEForm.Instance.DeclareNodeIndependent(gonzoOutput[idx]);
                            }
                        }
                    }
                }

                // Every output in the old span, including the new group, is made openable again
                // and returns to polarity off, mute off and level 0.0, all writable. The copy
                // steps below then re-lock the outputs that are still grouped.
                if (oldChanPerConfig > newChanPerConfig)
                {
                    for (int idx = oldGroupStart; idx < oldGroupEnd; idx++)
                    {
                        Output outputBlock = outputBlocks[idx] as Output;
                        if (outputBlock != null)
                        {
                            outputBlock.AllowOpen = true;
                            CreatorProperty property = outputBlock.GetProperty("polarity");
                            property.SetValue(false);
                            property.ReadOnly = false;
                            property = outputBlock.GetProperty("mute");
                            property.SetValue(false);
                            property.ReadOnly = false;
                            property = outputBlock.GetProperty("level");
                            property.SetValue(0.0);
                            property.ReadOnly = false;
                        }
                    }
                }

                if (newConfigType == OutputConfigType.Independent ||
                    newConfigType == OutputConfigType.Independent_70V ||
                    newConfigType == OutputConfigType.Independent_100V)
                {
                    // these are always the most simple
                }
                else if (newConfigType == OutputConfigType.Bridged ||
                    newConfigType == OutputConfigType.Bridged_70V ||
                    newConfigType == OutputConfigType.Bridged_100V)
                {

                    IONode output;
                    int chanIdx2 = chanIdx;
                    // Pairs are (1,2), (3,4) and so on. For an odd channel the partner is the next
                    // output, outputBlocks[chanIdx], and it becomes read-only. For an even channel
                    // the partner is the previous output, outputBlocks[chanIdx - 2], and it stays
                    // writable.
                    bool master = chanIdx % 2 == 0;
                    if (master)
                    {
                        output = outputBlocks[chanIdx - 2];
                        chanIdx2--;
                    }
                    else
                    {
                        output = outputBlocks[chanIdx];
                        chanIdx2++;
                    }


                    if (output is Output outputBlock)
                    {
                        CreatorProperty dep;

                        dep = outputBlock.GetProperty("polarity");
                        // Bridged partners receive the inverted polarity of the head. Mute and the
                        // level captured on entry are copied unchanged.
                        dep.SetValue(!(primaryOutput.Polarity));
                        dep.ReadOnly = !master;
                        dep = outputBlock.GetProperty("mute");
                        dep.SetValue(primaryOutput.Mute);
                        dep.ReadOnly = !master;
                        dep = outputBlock.GetProperty("level");
                        dep.SetValue(chanLevel);
                        dep.ReadOnly = !master;
                    }

                    chanIdx = chanIdx2;
                }
                else if (newConfigType == OutputConfigType.Parallel)
                {
                    IONode output;
                    int chanIdx2 = chanIdx;
                    bool master = chanIdx % 2 == 0;
                    if (master)
                    {
                        output = outputBlocks[chanIdx - 2];
                        chanIdx2--;
                    }
                    else
                    {
                        output = outputBlocks[chanIdx];
                        chanIdx2++;
                    }


                    if (output is Output outputBlock)
                    {
                        CreatorProperty dep;

                        dep = outputBlock.GetProperty("polarity");
                        dep.SetValue(primaryOutput.Polarity);
                        dep.ReadOnly = !master;
                        dep = outputBlock.GetProperty("mute");
                        dep.SetValue(primaryOutput.Mute);
                        dep.ReadOnly = !master;
                        dep = outputBlock.GetProperty("level");
                        dep.SetValue(chanLevel);
                        dep.ReadOnly = !master;
                    }

                    chanIdx = chanIdx2;
                }
                else if (newConfigType == OutputConfigType.Bridged_Parallel ||
                    newConfigType == OutputConfigType.Bridged_Parallel_70V ||
                    newConfigType == OutputConfigType.Bridged_Parallel_100V)
                {
                    // Works on the aligned block of four. For example, channel 5 gives start index
                    // 4, and subGroupEnd2 is 5. Mute and level are read from the block's first
                    // output.
                    int subGroupStart2 = ((chanIdx - 1) / 4) * 4;
                    int subGroupEnd2 = subGroupStart2 + 1;

                    

                    Output chanOutput = outputBlocks[subGroupStart2] as Output;
                    bool chanMute = Convert.ToBoolean(chanOutput.GetProperty("mute").Value);
                    double chanLevelLocal = Convert.ToDouble(chanOutput.GetProperty("level").Value);

                    for (int idx2 = 0; idx2 < 4; idx2++)   // *** Added to fix Master Output Local z-slot memory overflow
                    {
                        // This holds only on the first pass (idx2 == 0), so only the primary
                        // output's polarity is cleared.
                        if (subGroupEnd2 + idx2 == subGroupEnd2)
                        {
                            primaryOutput.GetProperty("polarity").SetValue(false);
                        }
                        else
                        {
                            //*** Added to fix Master Output Local z-slot memory overflow
                            Output subChanOutput = outputBlocks[subGroupStart2 + idx2] as Output;
                            if (chanOutput != null)
                            {
                                // The head's polarity is read again on each pass. When the primary
                                // is the block's first output, it sees the false written on the
                                // first pass. The second output copies that polarity, and the
                                // third and fourth get the inverse. All three are locked.
                                bool chanPolarity = Convert.ToBoolean(chanOutput.GetProperty("polarity").Value);
                                CreatorProperty dep = subChanOutput.GetProperty("polarity");
                                if (idx2 < 2)
                                {
                                    dep.SetValue(chanPolarity);
                                }
                                else
                                {
                                    dep.SetValue(!chanPolarity);
                                }
                                dep.ReadOnly = true;
                                dep = subChanOutput.GetProperty("mute");
                                dep.SetValue(chanMute);
                                dep.ReadOnly = true;
                                dep = subChanOutput.GetProperty("level");
                                dep.SetValue(chanLevelLocal);
                                dep.ReadOnly = true;
                            }
                        }
                        chanIdx++;    // because of the "for" loop is increased by 1 but not include here
                    }
                }
            }

            // Runs for every path that reached here, including non-Output nodes, and always
            // releases the guard at the end. The USB online event fires only in USB mode when a
            // handler is attached.
            UpdateChainVisibility();
            RectifyOutputConfig();

            if (InUsbMode && GoOnlineUSB != null)
                GoOnlineUSB(this, EventArgs.Empty);

            reconfigureBusy = false;
        }

        /// <summary>
        /// Copies `_outputConfigList` into the numbered output config properties after
        /// InitOutputConfig has run. The properties are named PROP_OUTPUT_CONFIG plus a 1-based
        /// slot number. The change event and link cleanup run only if at least one property
        /// actually changed.
        /// </summary>
        public void RectifyOutputConfig()
        {
            string propBase = PROP_OUTPUT_CONFIG;

            bool changed = false;
            bool first = true;

            InitOutputConfig();

            for (int idx = 0; idx < IO_SLOT_COUNT; idx++)
            {
                CreatorProperty outputConfigProp = GetProperty(propBase + (idx + 1));
                OutputConfigType configType = (OutputConfigType)outputConfigProp.GetValue();
                OutputConfigType serialConfigType = _outputConfigList[idx];
                if (configType != serialConfigType)
                {
                    // first alternates true, false, true across slots. So only even-indexed slots
                    // (1, 3, 5... in 1-based terms) get their read-only state updated, unless
                    // IsPowerShareX is set, in which case every mismatching slot does.
                    if (first || (!first && IsPowerShareX))
                        outputConfigProp.ReadOnly = isDependent(idx + 1);
                    outputConfigProp.SetValue(serialConfigType);
                    changed = true;
                }
                first = !first;
            }

            if (changed)
            {
                if (OutputConfigChanged != null)
                    OutputConfigChanged(this, EventArgs.Empty);

                RectifyLinks();
            }
        }
        /// <summary>
        /// Removes every link attached to a right-hand port that no longer allows outgoing links,
        /// for example after a config change made an output dependent. View must be set whenever
        /// such a port has links.
        /// </summary>
        public void RectifyLinks()
        {
            foreach (var port in GetRightPorts())
            {
                if (!port.CanLinkFrom())
                {
                    foreach (var link in port.Links.ToList())
                    {
                        // Links are removed from the document while a copy of port.Links is
                        // enumerated, so the port's own collection may change during the loop.
                        View.Document.Remove((GoObject)link);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the chains of all dependent outputs first, and only then shows the chains of
        /// independent ones. If both passes touch the same items, the show pass decides.
        /// GetOutputNodes must return at least NumChannels entries.
        /// </summary>
        public void UpdateChainVisibility()
        {
            IONode[] outputBlocks = GetOutputNodes();
            int outputCount = NumChannels;

            for (int idx = 0; idx < outputCount; idx++)
            {
                if (isDependent(idx + 1))
                {
                    SetChainsVisibility(outputBlocks[idx], idx, false);
                }
            }
            for (int idx = 0; idx < outputCount; idx++)
            {
                if (!isDependent(idx + 1))
                {
                    SetChainsVisibility(outputBlocks[idx], idx, true);
                }
            }
        }

        /// <summary>
        /// channel is 1-based: 1 returns gonzoOutput[0]. Returns null for 0, for numbers past the
        /// array's end, or when no outputs exist.
        /// </summary>
        public Output GetOutputBlock(int channel)
        {
            if (gonzoOutput == null)
                return null;

            if (channel < 1 || channel > gonzoOutput.Length)
                return null;

            return gonzoOutput[channel - 1];
        }

        /// <summary>
        /// Returns one line per block type whose count differs from NumChannels. An empty string
        /// means no mismatch was found, or the Array EQ blocks have not been built yet.
        /// </summary>
        string VerifyWiring()
        {
            string result = "";

            if (gonzoArrayEQ.Length == 0)
                return result;  // Gonzo is not initialized, skip validation

            if (gonzoPEQ.Length != NumChannels)
                result += "Block Diagram contains only " + gonzoPEQ.Length + " wired PEQ blocks\n";

            if (gonzoArrayEQ.Length != NumChannels)
                result += "Block Diagram contains only " + gonzoArrayEQ.Length + " wired ArrayEQ blocks\n";

            if (gonzoCrossover.Length != NumChannels)
                result += "Block Diagram contains only " + gonzoCrossover.Length + " wired Crossover blocks\n";

            if (gonzoSpeakerPEQ.Length != NumChannels)
                result += "Block Diagram contains only " + gonzoSpeakerPEQ.Length + " wired SpeakerPEQ blocks\n";

            if (gonzoDelay.Length != NumChannels)
                result += "Block Diagram contains only " + gonzoDelay.Length + " wired Delay blocks\n";

            if (gonzoDriverProtect.Length != NumChannels)
                result += "Block Diagram contains only " + gonzoDriverProtect.Length + " wired Limiter blocks\n";

            // FIR blocks are checked only for nodes with IsPowerShareX in FIR mode whose loaded
            // project contains FIR data.
            if (IsPowerShareX && IDEForm.Instance.IsFIRMode && ProjectFileDeserializer.ContainsFIR)
                if (gonzoFIR.Length != NumChannels)
                    result += "Block Diagram contains only " + gonzoFIR.Length + " wired FIR blocks\n";


            return result;
        }

        /// <summary>
        /// Rebuilds the processing blocks through ConstructSpKernel before relabelling them. Nodes
        /// with IsPowerShareX get numbered labels. Other nodes take letters from chanNames by
        /// index, so they can have at most eight blocks of each type.
        /// </summary>
        public void SetInputChannelBlockLabelsToDefaults()
        {
            ConstructSpKernel();

            string[] chanNames = { "A", "B", "C", "D", "E", "F", "G", "H" };

            if (gonzoArrayEQ != null)
            {
                for (int idx = 0; idx < gonzoArrayEQ.Length; idx++)
                {
                    if(IsPowerShareX)
                    {
                        gonzoArrayEQ[idx].LabelString = "Array EQ " + (idx + 1);
                    }
                    else
                    {
                        gonzoArrayEQ[idx].LabelString = "Array EQ " + chanNames[idx];
                    }
                }
            }

            if (gonzoPEQ != null)
            {
                for (int idx = 0; idx < gonzoPEQ.Length; idx++)
                {
                    if (IsSummitD)
                        gonzoPEQ[idx].LabelString = "PEQ-9band " + (idx + 1);
                    else if (IsPowerShareX)
                        gonzoPEQ[idx].LabelString = "PEQ-8band " + (idx + 1);
                    else
                        gonzoPEQ[idx].LabelString = "PEQ-5band " + chanNames[idx];
                }

                // This also runs only when gonzoPEQ is non-null. For nodes with IsSummitD, delays
                // are numbered from 3: the first delay becomes "Delay 3", the next "Delay 4", and
                // so on.
                if (IsSummitD)
                {
                    int pos = 3;
                    foreach (Delay block in gonzoDelay)
                    {
                        block.LabelString = "Delay " + pos;
                        pos++;
                    }
                    InitGainMinMaxLimit();
                }
                // Update Node 1 labels
                if (IsPowerShareX && summingMixer != null)
                {
                    // Replaces the single-letter summing mixer port labels A to H with the port's
                    // 1-based position. For example, the third port labelled "C" becomes "3";
                    // ports with any other label keep it. The port shapes are then refreshed.
                    NodePort[] ports = summingMixer.GetLeftPorts();

                    for (int i = 0; i < ports.Length; i++)
                    {
                        if (chanNames.Contains(ports[i].Label.Text))
                        {
                            ports[i].Label.Text = (i + 1).ToString();
                        }
                    }
                    summingMixer.UpdatePortShape();
                }

            }
        }
    }
}
