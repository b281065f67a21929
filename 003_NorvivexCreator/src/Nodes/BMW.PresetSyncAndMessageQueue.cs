/*
 * Keeps a speaker array's ten presets in step with the locally stored configurations and runs the
 * background queue that carries every outgoing command. SyncPresets reads the speaker's preset
 * names and data, compares them with the local slots, and then either pushes the local presets
 * (SendAllPresets) or pulls the speaker's (ReceiveAllPresets). Commands and marker entries are
 * added to messageQueue as (text, type, number) tuples, and a lazily started background thread
 * running SendMessages processes them in order. Because markers such as EndOfSequence, CopyPreset
 * and SetCurrentPreset are handled only after every entry queued before them, they update UI and
 * configuration state once the earlier commands have been handled. The colour properties turn
 * view-model brush states into System.Drawing colours for status indicators.
 */
using System.Collections.Generic;
using System.Windows;
using System.IO;
using Norvivex.Creator.Nodes.Endpoints.Views;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Threading;
using System.Windows.Controls;

using System.Linq;
using Norvivex.Creator.Net.Firmware;

using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.Drawing;

using System.Net.NetworkInformation;
using System.Windows.Media;
using System.Collections.Concurrent;
using System.Text;

using SColor = System.Windows.Media.Color;

namespace Norvivex.Creator.Nodes
{
    public partial class BMW : SmartNode, IBmwMessageSender, IDebugWriteLine
    {
        /// <summary>
        /// Maps the view model's array status brush to an indicator colour. Red stays red. Yellow
        /// is raised to red when a NACK or timeout was recently seen. Any other status, or a
        /// missing view model, gives dark gray. The cast requires ArrayStatus to be a
        /// SolidColorBrush, and any other brush type throws InvalidCastException.
        /// </summary>
        public System.Drawing.Color HealthColor
        {
            get
            {
                if (vm == null)
                    return System.Drawing.Color.DarkGray;

                var c = ((SolidColorBrush)vm.ArrayStatus).Color;
                if (c.Equals(BmwViewModel.RedStatus))
                {
                    return System.Drawing.Color.Red;
                }

                if (c.Equals(BmwViewModel.YellowStatus))
                {
                    if (NackRecentlySeen || TimeoutRecentlySeen)
                        return System.Drawing.Color.Red;
                    else
                        return System.Drawing.Color.Yellow;
                }

                return System.Drawing.Color.DarkGray;
            }
        }


        /// <summary>
        /// Converts the Audio7Brush colour channel by channel into a System.Drawing colour. It
        /// falls back to dark gray when that brush is GrayAudio, the network connection is down, or
        /// clipping is not active.
        /// </summary>
        public System.Drawing.Color ClipColor
        {
            get
            {
                if (vm == null)
                    return System.Drawing.Color.DarkGray;
                var c = ((SolidColorBrush)vm.Audio7Brush).Color;
                if ((c.Equals(BmwViewModel.GrayAudio)) || (!IsNetworkConnectionActive) || (!IsClippingActive))
                {
                    return System.Drawing.Color.DarkGray;
                }

                return System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);
            }
        }

        /// <summary>
        /// Returns orange while both the network connection and limiting are active, and dark gray
        /// otherwise. This indicator reads no view-model brush; it only needs the view model to
        /// exist.
        /// </summary>
        public System.Drawing.Color LimitColor
        {
            get
            {
                if (vm == null)
                    return System.Drawing.Color.DarkGray;
                var c = System.Drawing.Color.Orange;
                if ((c.Equals(BmwViewModel.GrayAudio)) || (!IsNetworkConnectionActive) || (!IsLimitingActive))
                {
                    return System.Drawing.Color.DarkGray;
                }

                return System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);
            }
        }

        /// <summary>
        /// Audio1Brush serves only as a test here. When it is exactly GreenAudio and the connection
        /// is up, the fixed GreenSignal colour is returned rather than the brush's own colour.
        /// </summary>
        public System.Drawing.Color SignalColor
        {
            get
            {
                if (vm == null)
                    return System.Drawing.Color.DarkGray;
                var c1 = ((SolidColorBrush)vm.Audio1Brush).Color;
                if ((c1.Equals(BmwViewModel.GreenAudio)) && ((IsNetworkConnectionActive)))
                {
                    var c2 = BmwViewModel.GreenSignal;
                    return System.Drawing.Color.FromArgb(c2.A, c2.R, c2.G, c2.B);
                }
                else
                {
                    return System.Drawing.Color.DarkGray;
                }
            }
        }

        /// <summary>
        /// Shows the StandbyColor2 brush colour, except dark gray when that brush equals NoSignal
        /// or the connection is down.
        /// </summary>
        public System.Drawing.Color StandbyColor
        {
            get
            {
                if (vm == null)
                    return System.Drawing.Color.DarkGray;
                var c = ((SolidColorBrush)vm.StandbyColor2).Color;
                if ((c.Equals(BmwViewModel.NoSignal)) || (!IsNetworkConnectionActive))
                {
                    return System.Drawing.Color.DarkGray;
                }

                return System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);
            }
        }


        // Helper function that accounts for inverse array order setting
        private int AdjustChannelForInverse(int channel)
        {
            return AdjustChannelForInverse(channel, InverseOrder);
        }

        /// <summary>
        /// Mirrors a 1-based channel number across the whole array. For example, 3 modules of 12
        /// channels give maxChannel 36, so channel 1 becomes 36 and channel 36 becomes 1. Applying
        /// the mapping twice returns the original channel.
        /// </summary>
        private int AdjustChannelForInverse(int channel, bool invert)
        {
            int maxChannel = ChannelsPerModule * ModuleCount;
            return invert ? (maxChannel + 1 - channel) : channel;
        }

        /// <summary>
        /// After the base store setup, refreshes the serialized preset property for index 0 and for
        /// the ten preset slots 1–10, so the stored properties match the current BmwConfigurations.
        /// </summary>
        public override void PreStoreSetup()
        {
            base.PreStoreSetup();

            for (int i = 0; i <= 10; ++i)
                UpdatePresetProperty(i);
        }

        public override void PostLoadSetup()
        {
            base.PostLoadSetup();
            InvalidateViews();
        }

        #region Sending presets

        /// <summary>
        /// Raises a view-model notification only on a real change. SyncPresets sets it to true. It
        /// goes back to false either directly in the no-transfer branch or when the message thread
        /// reaches the EndOfSequence marker.
        /// </summary>
        public bool IsSendingPresets
        {
            get { return isSendingPresets; }
            set
            {
                if (isSendingPresets != value)
                {
                    isSendingPresets = value;
                    if (vm != null)
                        vm.ModelPropertyChanged (nameof(IsSendingPresets));
                }
            }
        }

        /// <summary>
        /// GetSpeakerPresetData sets this to 2 × (slot + 1), so reading all ten speaker presets
        /// moves it from 2 to 20. SyncPresets resets it to 0 at the start.
        /// </summary>
        public double PresetSendProgress
        {
            get { return presetSendProgress; }
            set
            {
                if (presetSendProgress != value)
                {
                    presetSendProgress = value;
                    if (vm != null)
                        vm.ModelPropertyChanged (nameof(PresetSendProgress));
                }
            }
        }

        /// <summary>
        /// Does nothing while disconnected, with no modules, during a firmware update, or while the
        /// overwrite dialog is open. That last check stops re-entry from another thread while
        /// PromptToOverwritePresets is waiting on the user.
        /// </summary>
        private void SyncPresets()
        {
            if ((!IsNetworkConnectionActive) || (ModuleCount <= 0) || (IsFirmwareUpdateActive) || promptingUserForOverride)
                return;

            IsSendingPresets = true;
            PresetSendProgress = 0;
            // Parameter copy and paste stay disabled while preset traffic is queued. They are
            // re-enabled either in the no-transfer branch below or by the EndOfSequence handler on
            // the message thread.
            AllowCopyParameter = false;
            AllowPasteParameter = false;

            // These slot arrays are filled with the speaker's values only when presetsDirty is
            // set. Otherwise they stay null and presetsUsed stays false.
            bool presetsUsed = false;
            string[] presetNames = new string[10];
            string[] presetData = new string[10];

            if (presetsDirty)
            {
                // ComparePresetsWithSpeaker returns true when local names and data equal the
                // speaker's, so separate is true when they differ. Only while the first-time
                // prompt is still pending does this overwrite presetsDirty, so identical presets
                // clear the flag and skip the transfer entirely.
                bool separate = !ComparePresetsWithSpeaker (presetNames, presetData, out presetsUsed, presetConflicts);
                if (promptUserForPresetOverwrite)
                {
                    presetsDirty = separate;
                }
            }

            // Local presets count as present when any slot from 1 upward has a name, or when the
            // active configuration has a beam 1 algorithm set.
            bool haveLocalPresets = BmwConfigurations.Any (x => x.PresetIndex >= 1 && !string.IsNullOrEmpty (x.Name)) ||
                                    !string.IsNullOrEmpty (ActiveConfiguration.Beam1Algorithm);

            bool doNotSendAndAbortTransfer = false;
            bool didReceive = false;

            // Transfer branch: the data differs, or presetsDirty was set without a first-time
            // prompt pending. One direction is chosen, the commands are queued, and an end marker
            // follows them.
            if (presetsDirty && IsNetworkConnectionActive)
            {
                bool userSaidOverwrite = true;
                bool refuseDownload = false;
                if (promptUserForPresetOverwrite)
                {
                    // With nothing local, the speaker wins without asking. userSaidOverwrite false
                    // leads to ReceiveAllPresets with refuseDownload false, so local empty slots
                    // are left as they are.
                    if (!haveLocalPresets && promptUserForPresetOverwrite)
                    {
                        userSaidOverwrite = false;
                    }
                    else if (presetsUsed && promptUserForPresetOverwrite)
                    {
                        // The flag is held while the modal dialog runs, so a concurrent
                        // SyncPresets call returns at the top instead of prompting again.
                        promptingUserForOverride = true;
                        userSaidOverwrite = PromptToOverwritePresets (presetNames, presetData);
                        if (!userSaidOverwrite)
                        {
                            // Declining the overwrite means the local slots that are empty on the
                            // speaker get reset during the receive, so the local list ends up
                            // mirroring the speaker.
                            refuseDownload = true;
                        }

                        promptingUserForOverride = false;
                    }

                    // The prompt is offered only once. Later dirty syncs go straight to sending
                    // unless forcePresetRetrieval is set.
                    promptUserForPresetOverwrite = false;
                }

                // forcePresetRetrieval overrides the user's choice and always takes the receive
                // path.
                if (userSaidOverwrite && !forcePresetRetrieval)
                {
                    didReceive = SendAllPresets();
                }
                else
                {
                    // Conflict markers are not copied below in this path. Each received slot
                    // instead gets its conflict through the CopyPreset entry that
                    // ReceiveAllPresets queues.
                    doNotSendAndAbortTransfer = true;
                    // and read in presets 
                    ReceiveAllPresets (presetNames,
                        refuseDownload); // Refuse download causes clearing all presets that don't explicitly exist in speaker.
                }

                Send_GetStandbyTimeCommand();

                // Records how many entries sit in the queue ahead of the end marker that is about
                // to be added.
                presetMsgQueueTotal = messageQueue.Count;
                // The UI stays in the sending state until the message thread reaches this marker,
                // that is, until every command queued above has been processed.
                EnqueueEndOfSequenceMarker();

                presetsDirty = false;
            }
            else
            {
                // No transfer is needed. If the speaker has presets, its current preset number is
                // read and a SetCurrentPreset entry loads it locally. Otherwise the live settings
                // are queried and the active configuration is reset to two BasicSteerSpread beams
                // with array EQ enabled. When presetsDirty was false on entry, presetsUsed is
                // always false, so the query branch runs.
                if (IsNetworkConnectionActive)
                {
                    if (presetsUsed)
                    {
                        Send_GetCurrentPreset();
                        SendSetCurrentPresetCommand();
                    }
                    else
                    {
                        Send_QueryInputModeCommand();
                        SendQueryInputGain();
                        Send_GetSpeakerEQ();
                        GetMainGainValues (1);
                        GetArrayEqValues (1);
                        Send_GetBackupStrategyMode();
                        Send_GetSignalPresencePriority();
                        GetMainGainValues (2);
                        GetArrayEqValues (2);
                        ActiveConfiguration.BeamCount = 2;
                        ActiveConfiguration.Beam1Algorithm = BasicSteerSpread;
                        ActiveConfiguration.Beam1ArrayEqBypass = false;
                        ActiveConfiguration.Beam2Algorithm = BasicSteerSpread;
                        ActiveConfiguration.Beam2ArrayEqBypass = false;
                    }

                    Send_GetStandbyTimeCommand();
                }

                // Nothing was queued behind an end marker here, so the sending state is cleared
                // immediately.
                AllowCopyParameter = true;
                AllowPasteParameter = true;
                IsSendingPresets = false;
            }

            // didReceive holds SendAllPresets' result, which is true when every named preset
            // matched ModuleCount. In that case all slots 1–10 show NoConflict; otherwise they
            // show the conflicts read from the speaker.
            if (!doNotSendAndAbortTransfer)
            {
                // With preset conflicts BmwConfiguration list
                for (int presetInd = 0; presetInd < 10; presetInd++)
                {
                    BmwConfigurations[presetInd + 1].Conflict =
                        didReceive ? BmwConfiguration.PresetConflict.NoConflict : presetConflicts[presetInd];
                }

                // Skipped after a fully successful send, because every slot then reads NoConflict.
                if (vm != null && !didReceive)
                    vm.ModelPropertyChanged("BmwConfigurations");
            }

            // Queue something to let us know IsSendingPresets should be set to false
            messageQueue.Enqueue(Tuple.Create("", MessageType.PresetSyncComplete, 0));
        }

        // Send all non-empty presets to speaker, also send empty commands for all others
        // It is up to the caller to enqueue a ending message
        private bool SendAllPresets()
        {
            // Stays true unless some named preset was built for a different module count than the
            // current array.
            bool retVal = true;

            // All preset writes are bracketed by muting, which is released by MasterMuteOff at the
            // end.
            MasterMuteOn (false);
            BmwConfiguration prevConfig = null;
            for (int presetInd = 0; presetInd < 10; presetInd++)
            {
                // Local slots 1–10 correspond to speaker preset indexes 0–9.
                BmwConfiguration config = BmwConfigurations[presetInd + 1];
                if (!string.IsNullOrEmpty (config.Name))
                {
                    // A preset built for a different module count is not sent and makes the result
                    // false. The speaker slot keeps whatever it already held.
                    if (config.ModuleCount == ModuleCount)
                    {
                        // prevConfig chains the sends: each configuration is given the one sent
                        // before it, and null for the first.
                        config.SendChangedConfiguration (prevConfig);
                        prevConfig = config;

                        // Save current program to it's preset
                        Send_SavePreset (presetInd);

                        for (int moduleNum = 1; moduleNum <= ModuleCount; moduleNum++)
                        {
                            // The name is written to every module, with
                            // GetModuleIndexFromLoopIndex turning the 1-based loop number into the
                            // module index.
                            int moduleInd = GetModuleIndexFromLoopIndex (moduleNum);
                            Send_SetDescriptionStringCommand (moduleInd, presetInd, config.Name);
                        }

                        SetDataString (presetInd);
                    }
                    else
                        retVal = false;
                }
                else
                {
                    // Empty local slots are reset on the speaker so that it keeps no presets the
                    // local list lacks.
                    Send_ResetPreset (presetInd);
                }
            }

            // Sending the active configuration last, relative to the last preset sent, restores
            // the live state after the preset writes.
            ActiveConfiguration.SendChangedConfiguration (prevConfig);

            // ActivePreset is 1-based and the speaker index is 0-based, so ActivePreset 3 loads
            // speaker preset 2.
            if (ActivePreset > 0)
            {
                // Needed to trigger the template to reload
                if (!IDEForm.Instance.IsOnline)
                    Send_LoadPreset (ActivePreset - 1);
                SendUpdateLastLoadedPreset (ActivePreset);
            }

            // PowerOnPreset is also 1-based and is converted the same way before sending.
            Send_SetPowerOnPreset (PowerOnPreset - 1);
            Send_SetStandbyTime (StandbyDelay);
            MasterMuteOff();

            return retVal;
        }

        /// <summary> Queries all presets in speaker that are in non empty slots in presetNames. Clears
        ///           presets that don't exist in empty slots when clearPresetsThatAreEmptyInSpeaker. </summary>
        // To tell what the results of this were you can look at BmwConfigurations
        // It is up to the caller to enqueue a ending message
        private void ReceiveAllPresets (string[] presetNames, bool clearPresetsThatAreEmptyInSpeaker)
        {
            Send_GetCurrentPreset(); // Must be after checking preset names and stored in param so we know which keys to send out.

            // For each slot named on the speaker, this queues reads of module 1's data and
            // description strings and the channel delay and gain values for both beams, followed
            // by a CopyPreset entry. That entry copies ActiveConfiguration and
            // ReceivedDescriptionString into the slot, so it relies on those reads having been
            // handled before it is dequeued.
            for (int presetInd = 0; presetInd < 10; presetInd++)
            {
                if (string.IsNullOrEmpty (presetNames[presetInd]))
                {
                    if (clearPresetsThatAreEmptyInSpeaker)
                    {
                        if (vm != null)
                            vm.ClearPresetInComboBox (presetInd);
                        // The slot is replaced by a fresh configuration carrying its 1-based
                        // index, which drops any local content.
                        BmwConfigurations[presetInd + 1] = new BmwConfiguration (presetInd + 1, this);
                    }
                }
                else
                {
                    Send_GetDataStringCommand (1, presetInd);
                    Send_GetDescriptionStringCommand (1, presetInd);
                    RetrieveConfiguration (presetInd);
                    // The 1-based slot is passed because the CopyPreset handler indexes
                    // BmwConfigurations with it and presetConflicts with it minus one.
                    SendCopyToPresetCommand (presetInd + 1);
                }
            }

            SendSetCurrentPresetCommand();
            Send_GetPowerOnPreset();
        }

        /// <summary>
        /// Uses the same enqueue, lazy-start and signal sequence as the other queue helpers. The
        /// thread is created when it is missing or has ended, for example after an exception
        /// stopped SendMessages.
        /// </summary>
        private void EnqueueEndOfSequenceMarker()
        {
            messageQueue.Enqueue(Tuple.Create("", MessageType.EndOfSequence, 0));

            if (messageThread == null || !messageThread.IsAlive)
                startMessageThread();

            queueNotEmptyEvent.Set();
        }

        // True if presets being used in speaker
        private bool ComparePresetsWithSpeaker (string[] presetNames, string[] presetData, out bool presetsUsed,
            BmwConfiguration.PresetConflict[] conflicts)
        {
            // GetSpeakerPresetData fills the caller's name, data and conflict arrays and reports
            // whether any speaker slot has a name.
            presetsUsed = GetSpeakerPresetData (presetNames, presetData, conflicts);

            string[] localPresetNames = new string[presetNames.Length];
            string[] localPresetData = new string[presetData.Length];
            GetLocalPresetData (localPresetNames, localPresetData);

            // SequenceEqual compares slot by slot, in order. Empty slots are null on both sides,
            // so they match, and any differing slot makes the presets count as different. If the
            // read stopped early on a disconnect, the partly filled arrays normally differ from
            // the local ones.
            if (!localPresetNames.SequenceEqual (presetNames))
            {
                return false;
            }

            if (!localPresetData.SequenceEqual (presetData))
            {
                return false;
            }

            return true;
        }

        // Writes speaker stored presets name and data into pre-allocated arrays. IsNetworkConnectionActive must be true before calling.
        // Returns true if speaker's presets are being used
        private bool GetSpeakerPresetData (string[] presetNames, string[] presetData,
            BmwConfiguration.PresetConflict[] conflicts)
        {
            // The flag covers the whole read and is cleared on every return path, including the
            // two early exits for disconnects.
            gatheringPresetsData = true;
            bool presetsUsed = false;
            for (int presetInd = 0; presetInd < 10; presetInd++)
            {
                // The connection can drop on another thread during the read. The check is repeated
                // before each slot and each module, and the method returns false with partly
                // filled arrays.
                if (!IsNetworkConnectionActive)
                {
                    // This is from another thread. Checks below prevent null reference exceptions in this loop.
                    gatheringPresetsData = false;
                    return false;
                }

                BmwConfiguration.PresetConflict conflict = BmwConfiguration.PresetConflict.NoConflict;
                // Module 1's description string decides whether a slot is in use. Slots without a
                // name keep null name and data and record NoConflict.
                string name = RequestDescriptionString (1, presetInd);

                if (!string.IsNullOrEmpty (name))
                {
                    presetNames[presetInd] = name;
                    if (!string.IsNullOrEmpty (name))
                    {
                        presetsUsed = true;

                        string firstPresetData = null;

                        for (int moduleNum = 1; moduleNum <= ModuleCount; moduleNum++)
                        {
                            if (!IsNetworkConnectionActive)
                            {
                                gatheringPresetsData = false;
                                return false;
                            }

                            int moduleInd = GetModuleIndexFromLoopIndex (moduleNum);
                            string currPresetData = GetDataString (moduleInd, presetInd);
                            if (!string.IsNullOrEmpty (currPresetData))
                            {
                                int moduleNumFromSpeaker;
                                bool moduleNumHeaderWasPresent;
                                BmwConfiguration presetDataConfig = ParsePresetDataIntoConfig (currPresetData,
                                    out moduleNumFromSpeaker, out moduleNumHeaderWasPresent);
                                // Only the first conflict found for a preset is kept, and these
                                // checks run only when the data carried a module number header.
                                // For example, module 2 reporting header 3 gives
                                // ModuleOrderConflict, and a 4-module array reading a 6-module
                                // preset gives ModuleCountConflictLess.
                                if (moduleNumHeaderWasPresent && conflict == BmwConfiguration.PresetConflict.NoConflict)
                                {
                                    // Check for module order and count conflicts
                                    if (moduleNumFromSpeaker != moduleNum)
                                    {
                                        conflict = BmwConfiguration.PresetConflict.ModuleOrderConflict;
                                        debugWriteLine (
                                            $"Module order conflict on preset {presetInd + 1}, module {moduleNum}: Expected module {moduleNum}, observed module {moduleNumFromSpeaker}",
                                            DebugMessageType.Nonmessage);
                                    }
                                    else if (ModuleCount < presetDataConfig.ModuleCount)
                                    {
                                        conflict = BmwConfiguration.PresetConflict.ModuleCountConflictLess;
                                        debugWriteLine (
                                            $"Module count conflict on preset {presetInd + 1}, module {moduleNum}: Expected count {ModuleCount}, observed count {presetDataConfig.ModuleCount}",
                                            DebugMessageType.Nonmessage);
                                    }
                                    else if (ModuleCount > presetDataConfig.ModuleCount)
                                    {
                                        conflict = BmwConfiguration.PresetConflict.ModuleCountConflictMore;
                                        debugWriteLine (
                                            $"Module count conflict on preset {presetInd + 1}, module {moduleNum}: Expected count {ModuleCount}, observed count {presetDataConfig.ModuleCount}",
                                            DebugMessageType.Nonmessage);
                                    }
                                }

                                // Module 1's data becomes both the reference and the slot's stored
                                // data. Later modules must match it once the module number header
                                // is ignored.
                                if (moduleNum == 1)
                                {
                                    firstPresetData = currPresetData;
                                    presetData[presetInd] = firstPresetData;
                                }
                                else if (conflict == BmwConfiguration.PresetConflict.NoConflict &&
                                         !ComparePresetDataIgnoreModuleNum (firstPresetData, currPresetData))
                                {
                                    conflict = BmwConfiguration.PresetConflict.PresetMismatch;
                                    debugWriteLine (
                                        $"Preset data mismatch between module 1 and module {moduleNum} for preset {presetInd + 1}:\n{firstPresetData}\n{currPresetData}",
                                        DebugMessageType.Nonmessage);
                                }
                            }
                            else if (conflict == BmwConfiguration.PresetConflict.NoConflict)
                            {
                                conflict = BmwConfiguration.PresetConflict.PresetMismatch;
                                debugWriteLine (
                                    $"Preset data mismatch between module 1 and module {moduleNum} for preset {presetInd + 1}:\n{firstPresetData}\n{currPresetData}",
                                    DebugMessageType.Nonmessage);
                            }
                        }
                    }
                }

                conflicts[presetInd] = conflict;
                // Reports progress as described for PresetSendProgress.
                PresetSendProgress = 2 * (presetInd + 1);
            }

            gatheringPresetsData = false;
            return presetsUsed;
        }

        private bool ComparePresetDataIgnoreModuleNum (string firstPresetData, string currPresetData)
        {
            // Plain string equality after the module number header is removed from both strings.
            return RemoveModuleNumFromPresetData (firstPresetData) == RemoveModuleNumFromPresetData (currPresetData);
        }

        private string RemoveModuleNumFromPresetData (string presetData)
        {
            // When the string starts with DS_ModuleNumber, the first five characters are dropped
            // so that data from different modules can be compared. Any other string is returned
            // unchanged.
            if (presetData.StartsWith (DS_ModuleNumber))
            {
                return presetData.Substring (5);
            }

            return presetData;
        }

        /// <summary>
        /// Fills arrays laid out like the speaker arrays, with slot i holding BmwConfigurations[i +
        /// 1]. Empty names become null so that they compare equal to the speaker's unset null
        /// entries. Data is built for module 1 to match the speaker-side reference.
        /// </summary>
        private void GetLocalPresetData (string[] presetNames, string[] presetData)
        {
            for (int presetInd = 0; presetInd < 10; presetInd++)
            {
                presetNames[presetInd] = BmwConfigurations[presetInd + 1].Name;
                if (!string.IsNullOrEmpty (presetNames[presetInd]))
                {
                    presetData[presetInd] = GetPresetDataString (BmwConfigurations[presetInd + 1], 1);
                }
                else
                {
                    presetNames[presetInd] = null;
                    presetData[presetInd] = null;
                }
            }
        }

        /// <summary>
        /// Despite the parameter name, this receives the 1-based slot number, which the handler
        /// uses as described in ReceiveAllPresets.
        /// </summary>
        private void SendCopyToPresetCommand (int presetInd)
        {
            messageQueue.Enqueue(Tuple.Create("", MessageType.CopyPreset, presetInd));

            if (messageThread == null || !messageThread.IsAlive)
                startMessageThread();

            queueNotEmptyEvent.Set();
        }

        // Probably don't need this after combining sending of all presets into one routine. Don't have to set curr preset for each preset send
        private void SendSetCurrentPresetCommand()
        {
            // The handler reads lastReceivedPreset when it dequeues this entry, so it must be
            // queued after the Send_GetCurrentPreset whose reply supplies that value.
            messageQueue.Enqueue(Tuple.Create("", MessageType.SetCurrentPreset, 0));

            if (messageThread == null || !messageThread.IsAlive)
                startMessageThread();

            queueNotEmptyEvent.Set();
        }

        /// <summary>
        /// May be called off the UI thread. In that case it closes open context menus, re-runs
        /// itself synchronously on the dispatcher and returns that result. It builds one text
        /// listing the speaker's presets, parsed from their data strings, and one listing the local
        /// slots 1–10. When no local slot is named, the local text is "No Presets", with the active
        /// configuration appended if it has a beam 1 algorithm. Only an explicit true from
        /// ShowDialog counts as overwrite, so closing the window declines.
        /// </summary>
        private bool PromptToOverwritePresets (string[] presetNames, string[] presetData)
        {

            if (!System.Windows.Application.Current.Dispatcher.CheckAccess())
            {
                System.Windows.Application.Current.Dispatcher.Invoke (
                    () => IDEForm.ClearAnyOpenContextMenu());
                return System.Windows.Application.Current.Dispatcher.Invoke<bool> (() =>
                    PromptToOverwritePresets (presetNames, presetData));
            }

            BmwOverwritePresetsWindow owp = new BmwOverwritePresetsWindow();
            string presetText = "";
            for (int i = 0; i < 10; i++)
            {
                if (string.IsNullOrEmpty (presetNames[i]))
                {
                    continue;
                }

                int moduleNumFromSpeaker;
                bool moduleHeaderPresent;

                BmwConfiguration config =
                    ParsePresetDataIntoConfig (presetData[i], out moduleNumFromSpeaker, out moduleHeaderPresent);
                presetText += GetPresetDescriptionText (presetNames[i], config);
            }

            if (string.IsNullOrEmpty (presetText))
                presetText = "No Presets";

            owp.SpeakerPresetsText = presetText;

            presetText = "";
            for (int i = 1; i <= 10; i++)
            {
                if (!string.IsNullOrEmpty (BmwConfigurations[i].Name))
                {
                    presetText += GetPresetDescriptionText (BmwConfigurations[i].Name, BmwConfigurations[i]);
                }
            }

            if (string.IsNullOrEmpty (presetText))
            {
                presetText = "No Presets";
                if (!string.IsNullOrEmpty (ActiveConfiguration.Beam1Algorithm))
                {
                    presetText += "\r\n";
                    presetText += GetPresetDescriptionText ("Current Configuration", ActiveConfiguration);
                }
            }

            owp.CsdPresetsText = presetText;

            return owp.ShowDialog() == true;
        }

        /// <summary>
        /// Produces an indented block per preset, for example "Name:", then "  2 module array",
        /// then "  Main Beam" followed by each line of the algorithm block indented four spaces.
        /// The second beam appears only when BeamCount is above 1, and comments and stored time
        /// only when present. The trailing blank line separates concatenated entries.
        /// </summary>
        private string GetPresetDescriptionText (string name, BmwConfiguration config, bool showTime = true)
        {
            StringBuilder presetText = new StringBuilder();
            presetText.Append (name);
            presetText.Append (":");
            presetText.AppendLine();
            presetText.Append ("  ");
            presetText.Append (config.ModuleCount.ToString());
            presetText.Append (" module array");
            presetText.AppendLine();

            string channelAlgo = BmwViewModel.GetBeam1AlgorithmBlock (config);
            presetText.Append ("  Main Beam");
            presetText.AppendLine();
            foreach (string line in channelAlgo.Split (new string[] { "\r\n" }, StringSplitOptions.None))
            {
                presetText.Append ("    ");
                presetText.Append (line);
                presetText.AppendLine();
            }


            if (config.BeamCount > 1)
            {
                string channelAlgo2 = BmwViewModel.GetBeam2AlgorithmBlock (config);
                presetText.Append ("  2nd Beam");
                presetText.AppendLine();

                foreach (string line in channelAlgo2.Split (new string[] { "\r\n" }, StringSplitOptions.None))
                {
                    presetText.Append ("    ");
                    presetText.Append (line);
                    presetText.AppendLine();
                }
            }

            if (!string.IsNullOrEmpty (config.Comments))
            {
                presetText.Append ("  Comments: ");
                presetText.Append (config.Comments);
                presetText.AppendLine();
            }

            if (config.StoredDateTime.HasValue && showTime)
            {
                presetText.Append ("  Stored: ");
                presetText.Append (config.StoredDateTime.ToString());
                presetText.AppendLine();
            }

            presetText.AppendLine();
            return presetText.ToString();
        }

        /// <summary>
        /// Serializes the slot's configuration with BinaryFormatter, gzips it, and stores the
        /// Base64 text in the property named PresetPropPrefix plus the index. Named slots are
        /// always stored, and so is slot 0 while disconnected. Any other slot gets an empty string.
        /// </summary>
        private void UpdatePresetProperty(int presetIndex)
        {
            string s = string.Empty;
            // The if block is here to prevent a lot of empty properties after node selection points with no actual data.
            // If we're not connected, we're in the middle of loading a file
            if ((!IsNetworkConnectionActive && presetIndex == 0) ||
                !string.IsNullOrEmpty(BmwConfigurations[presetIndex].Name))
            {
                var serializer = new BinaryFormatter();

                using (var cfg = new MemoryStream())
                {
                    serializer.Serialize(cfg, BmwConfigurations[presetIndex]);
                    cfg.Seek(0, SeekOrigin.Begin);

                    using (var targetStream = new MemoryStream())
                    {
                        // The GZipStream is disposed before ToArray so that its final compressed
                        // block is written to targetStream.
                        using (var compressionStream = new GZipStream(targetStream, CompressionMode.Compress))
                            cfg.CopyTo(compressionStream);

                        s = Convert.ToBase64String(targetStream.ToArray());
                    }
                }
            }

            CreatorProperty p = GetProperty (PresetPropPrefix + presetIndex);
            // The flag is raised around SetValue so that code checking ignorePresetPropChange can
            // tell this write comes from here.
            ignorePresetPropChange = true;
            p.SetValue (s);
            ignorePresetPropChange = false;
        }

        /// <summary>
        /// Queues a single batch for all modules with three channels each. channelIndex = moduleInd
        /// × 3 + channel, so module 0 covers channels 1–3 and module 1 covers 4–6.
        /// </summary>
        public void GetMainDelayValues(int beam)
        {
            StartBatchMessage();
            for (int moduleInd = 0; moduleInd < ModuleCount; moduleInd++)
            {
                for (int channel = 1; channel <= 3; channel++)
                {
                    int channelIndex = moduleInd * 3 + channel;
                    Send_GetMainDelay (beam, channelIndex);
                }
            }

            EndBatchMessage();
        }

        /// <summary>
        /// Same numbering and single batch as GetMainDelayValues, but for main gain.
        /// </summary>
        public void GetMainGainValues(int beam)
        {
            StartBatchMessage();
            for (int moduleInd = 0; moduleInd < ModuleCount; moduleInd++)
            {
                for (int channel = 1; channel <= 3; channel++)
                {
                    int channelIndex = moduleInd * 3 + channel;
                    Send_GetMainGain (beam, channelIndex);
                }
            }

            EndBatchMessage();
        }

        /// <summary>
        /// Uses one batch per module, each holding four array EQ queries for every one of its three
        /// channels.
        /// </summary>
        public void GetArrayEqValues(int beam)
        {
            for (int moduleInd = 0; moduleInd < ModuleCount; moduleInd++)
            {
                StartBatchMessage();
                for (int channel = 1; channel <= 3; channel++)
                {
                    int channelIndex = moduleInd * 3 + channel;
                    Send_GetArrayEqBypass (beam, channelIndex);
                    Send_GetArrayEqFrequency (beam, channelIndex);
                    Send_GetArrayEqQ (beam, channelIndex);
                    Send_GetArrayEqGain (beam, channelIndex);
                }

                EndBatchMessage();
            }
        }

        /// <summary>
        /// Uses one batch per module. channelIndex = moduleInd × 12 + group × 4 + channel. With
        /// ChannelsPerModule 12 there are three groups of four, so module 1, group 2, channel 4
        /// gives 12 + 8 + 4 = 24.
        /// </summary>
        public void GetChannelDelayValues(int beam, int presetInd)
        {
            for (int moduleInd = 0; moduleInd < ModuleCount; moduleInd++)
            {
                StartBatchMessage();
                for (int channel1based = 0; channel1based < ChannelsPerModule / 4; ++channel1based)
                for (int channel = 1; channel <= 4; channel++)
                {
                    int channelIndex = moduleInd * 3 * 4 + channel1based * 4 + channel;
                    Send_GetChannelDelay (beam, channelIndex, presetInd);
                }

                EndBatchMessage();
            }
        }

        public void GetChannelGainValues(int beam, int presetInd)
        {
            for (int moduleInd = 0; moduleInd < ModuleCount; moduleInd++)
            {
                StartBatchMessage();
                for (int channel1based = 0; channel1based < ChannelsPerModule / 4; ++channel1based)
                    for (int channel = 1; channel <= 4; channel++)
                    {
                        int channelIndex = moduleInd * 3 * 4 + channel1based * 4 + channel;
                        Send_GetChannelGain (beam, channelIndex, presetInd);
                    }

                EndBatchMessage();
            }
        }

        public void GetSpeakerEQ()
        {
            Send_GetSpeakerEQ();
        }

        /// <summary>
        /// Queues delay reads and then gain reads for beam 1 and then for beam 2, all for the given
        /// speaker preset.
        /// </summary>
        private void RetrieveConfiguration(int presetInd)
        {
            GetChannelDelayValues (1, presetInd);
            GetChannelGainValues (1, presetInd);
            GetChannelDelayValues (2, presetInd);
            GetChannelGainValues (2, presetInd);
        }

        /// <summary>
        /// The flag is set before Start so that the loop runs. The thread copies the caller's
        /// culture so that formatting matches, and it is a background thread, so it does not keep
        /// the process alive.
        /// </summary>
        private void startMessageThread()
        {
            keepSendingMessages = true;
            messageThread = new Thread (SendMessages);
            messageThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            messageThread.IsBackground = true;
            messageThread.Start();
        }

        /// <summary>
        /// Signalling stopThreadEvent wakes WaitAny so the cleared flag is seen. The method waits
        /// up to five seconds and drops the reference even if the thread has not yet ended.
        /// </summary>
        private void stopMessageThread()
        {
            if (messageThread != null)
            {
                keepSendingMessages = false;
                stopThreadEvent.Set();
                messageThread.Join (5000);
                messageThread = null;
            }
        }

        /// <summary>
        /// Sends only when no firmware update is running, flush mode is off and the connection is
        /// up. When disconnected or flushing, the message is logged as unsent and reported with
        /// OnMessageSent(false). During a firmware update without flush mode it returns false with
        /// no log.
        /// </summary>
        private bool SendOneMessage (string message)
        {
            bool msgSent = false;
            bool warn = false;
            if ((!IsFirmwareUpdateActive) && (!isMessageFlushModeActive))
            {
                if (IsNetworkConnectionActive)
                {
                    msgSent = SendBmwCommand (message, false);

                    if (!msgSent)
                    {
                        debugWriteLine ("BMW message send failed: " + message.Trim(), DebugMessageType.Nonmessage);
                    }
                }
                else
                {
                    debugWriteLine ("Unsent message: " + message.Trim(), DebugMessageType.Nonmessage);
                    warn = true;
                }
            }
            else if (isMessageFlushModeActive)
            {
                debugWriteLine ("Unsent message: " + message.Trim(), DebugMessageType.Nonmessage);
                warn = true;
            }

            if (warn)
            {
                OnMessageSent (false);
            }

            return msgSent;
        }

        private void SendMessages()
        {
            try
            {


            while (keepSendingMessages)
            {
                // Waits without a timeout. WaitAny returns the lowest signalled index, so queued
                // work takes precedence over the stop event and the audio poll. Index 1 has no
                // case and simply lets the loop re-check keepSendingMessages.
                int index = WaitHandle.WaitAny (new WaitHandle[]
                        { queueNotEmptyEvent, stopThreadEvent, audioStatusPollEvent }, -1, false);

                switch (index)
                {
                    case 0:
                        Tuple<string, MessageType, int> topMessage;
                        // Drains the queue until it is empty or stopping is requested. Each entry
                        // is followed by OnMessageSent and a 1 ms pause.
                        while (messageQueue.TryDequeue (out topMessage) && keepSendingMessages)
                        {
                            bool msgSent = false;
                            switch (topMessage.Item2)
                            {
                                case MessageType.Message:
                                    msgSent = SendOneMessage (topMessage.Item1);
                                    break;

                                case MessageType.CopyPreset:
                                {
                                    if (IsNetworkConnectionActive)
                                    {
                                        // Pass along any conflict from reading the speaker presets
                                        ActiveConfiguration.Conflict = presetConflicts[topMessage.Item3 - 1];

                                        BmwConfigurations[topMessage.Item3].CopyPresetValues (ActiveConfiguration);
                                        BmwConfigurations[topMessage.Item3].Name = ReceivedDescriptionString;

                                        if (vm != null)
                                            vm.ModelPropertyChanged ("BmwConfigurations");

                                        // A received preset can change the array order, so the
                                        // local inverseArray property is brought into line with
                                        // it.
                                        if (InverseOrder != ActiveConfiguration.InverseOrder)
                                        {
                                            GetProperty ("inverseArray").SetValue (ActiveConfiguration.InverseOrder);
                                            if (vm != null)
                                                vm.ModelPropertyChanged (nameof(InverseOrder));
                                        }

                                        msgSent = true;
                                    }

                                    break;
                                }

                                case MessageType.SetCurrentPreset:
                                    // Loads the speaker's current preset locally without sending
                                    // it back. If that slot is empty, a pending forced retrieval
                                    // instead updates the active configuration from the slot and
                                    // clears the force flag.
                                    if (lastReceivedPreset > 0)
                                    {
                                        if (!string.IsNullOrEmpty (BmwConfigurations[lastReceivedPreset].Name))
                                        {
                                            LoadPreset (lastReceivedPreset, send: false);
                                        }
                                        else if (forcePresetRetrieval)
                                        {
                                            forcePresetRetrieval = false;
                                            UpdateActiveConfiguration (lastReceivedPreset);
                                        }

                                        lastLoadedPreset = lastReceivedPreset;
                                    }
                                    break;

                                case MessageType.Mute:
                                {
                                    if (topMessage.Item3 != 0)
                                        DoMasterMuteOn();
                                    else
                                        DoMasterMuteOff();
                                    break;
                                }

                                case MessageType.PresetSyncComplete:
                                {
                                    havePresetsBeenSynchronized = true;
                                    break;
                                }

                                case MessageType.RetrievePresets:
                                {
                                    SendAllPresetsAfterDelay (true, false, true);
                                    break;
                                }

                                case MessageType.UpdateFaults:
                                {
                                    // Coalesces fault updates: notifications are raised only when
                                    // no other UpdateFaults entry is still queued, so a burst
                                    // produces one refresh.
                                    if (!messageQueue.Any (x => x.Item2 == MessageType.UpdateFaults) && vm != null)
                                    {
                                        for (int i = 1; i <= ModuleCount; i++)
                                        {
                                            vm.ModelPropertyChanged ($"Module{i}Status");
                                        }

                                        vm.ModelPropertyChanged (nameof(IsTemperatureErrorActive));
                                        vm.ModelPropertyChanged (nameof(IsTemperatureWarningActive));
                                        vm.ModelPropertyChanged ("AreDriverErrorsActive");

                                        if (!NackRecentlySeen)
                                            vm.ModelPropertyChanged (nameof(NackRecentlySeen));
                                        if (!TimeoutRecentlySeen)
                                            vm.ModelPropertyChanged (nameof(TimeoutRecentlySeen));
                                    }

                                    break;
                                }

                                case MessageType.EndOfSequence:
                                    AllowCopyParameter = true;
                                    AllowPasteParameter = true;
                                    IsSendingPresets = false;
                                    break;

                                case MessageType.VersionInfoUpdated:
                                    debugWriteLine ("Received VersionInfoUpdated flag", DebugMessageType.Nonmessage);
                                    haveModuleCountAndVersionBeenUpdated = true;
                                    break;

                                // Pauses the thread for Item3 milliseconds, which holds back every
                                // entry behind it.
                                case MessageType.Delay:
                                    Thread.Sleep (topMessage.Item3);
                                    break;

                                // Releases a caller waiting on continueExecutionEvent once
                                // everything queued ahead of this entry has been processed.
                                case MessageType.WaitForContinue:
                                    continueExecutionEvent.Set();
                                    break;

                                case MessageType.UpdateLastLoadedPreset:
                                {
                                    lastLoadedPreset = topMessage.Item3;
                                    break;
                                }
                            }

                            OnMessageSent (msgSent);
                            Thread.Sleep (1);
                        }

                        // Flush mode ends once the queue has been drained. Message entries
                        // processed during the flush are logged as unsent, while marker entries
                        // are still handled.
                        isMessageFlushModeActive = false;
                        break;

                    // The audio status poll sends AudioLevelCommand directly and does not use the
                    // queue.
                    case 2:
                        SendOneMessage (AudioLevelCommand);
                        Thread.Sleep (1);
                        break;
                }
            }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop and the thread. The next enqueue starts a new thread
                // because IsAlive is then false.
                debugWriteLine("SendMessages Received exception: "+ex+" at"+ex.StackTrace, DebugMessageType.Nonmessage);
            }
        }

        /// <summary>
        /// Starting a batch discards any uncollected text. EnqueueBmwCommand then appends commands
        /// to batchMessage instead of queuing them, and EndBatchMessage queues the joined text as a
        /// single Message entry.
        /// </summary>
        public void StartBatchMessage()
        {
            batchMessage = "";
            inMessageBatch = true;
        }

        /// <summary>
        /// An empty batch queues nothing.
        /// </summary>
        public void EndBatchMessage()
        {
            inMessageBatch = false;
            if (!string.IsNullOrEmpty (batchMessage))
            {
                EnqueueBmwCommand (batchMessage);
            }
        }

        /// <summary>
        /// During a firmware update, commands are logged and dropped, including those issued inside
        /// a batch. Otherwise each command is queued at once and the thread is started and
        /// signalled, unless a batch is collecting it.
        /// </summary>
        private void EnqueueBmwCommand(string message)
        {
            if (IsFirmwareUpdateActive)
            {
                debugWriteLine (($"Message not queued because firmware update is active: {message}"),
                    DebugMessageType.Nonmessage);
                return;
            }

            if (!inMessageBatch)
            {
                messageQueue.Enqueue (Tuple.Create (message, MessageType.Message, 0));

                if (messageThread == null || !messageThread.IsAlive)
                    startMessageThread();

                queueNotEmptyEvent.Set();
            }
            else
            {
                batchMessage += message;
            }
        }

        /// <summary>
        /// Only sets the flag when entries are waiting. SendOneMessage then discards Message
        /// entries until the drain loop ends and clears the flag.
        /// </summary>
        public void FlushMessageQueue()
        {
            if (!messageQueue.IsEmpty)
            {
                isMessageFlushModeActive = true;
            }
        }

        // Some commands (especially those that do EEPROM, AES encryption or curve writes, I'm guessing recover preset, load preset, and reboot less so) take its sweet time
        // Anything in our command queue before an execution delay command, though, still gets received and executed in a timely fashion
        private int GetCommandReplyDelay (string message)
        {
            // Prefixes are checked in order and the first match wins. RECOVER gets the longest
            // delay, DEFAULTS the next, LOAD and SAVE a long one, and everything else the normal
            // delay.
            if (message.StartsWith ("RECOVER"))
                return ReallyExtraLongReplyDelay;
            else if (message.StartsWith ("DEFAULTS"))
                return ExtraLongReplyDelay;
            else if (message.StartsWith ("LOAD") || message.StartsWith ("SAVE"))
                return LongReplyDelay;
            else
                return NormalReplyDelay;
        }

        #endregion
    }
}
