/*
 * Rebuilds an amplifier node's state after it has been read back. DoPostReadInitialization locks
 * down the nodes and links in its composite graph and fixes up its SP modules. It then registers
 * property handlers, applies digital-card input settings and sets read-only flags. Last, it calls
 * VerifyMirrorredPropertiesMatch, which compares the device's properties and hidden copies against
 * its input, output, limiter, PEQ and delay blocks, and runs DoPostCopyDeviceInitialization when
 * they disagree. The other methods move input-source choices into a BackupStrategy module, refresh
 * IO ports, and apply a card type chosen at bring-up without letting the node move.
 */
using Norvivex.Creator.General;
using System;
using System.Linq;
using Northwoods.Go;
using DigitalCardNode = Norvivex.Creator.Nodes.NetworkNode.DigitalCardType;
using Node = Norvivex.Creator.Nodes.NetworkNode;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.LegoLib;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    public partial class Gonzo : NetworkNode
    {
        /// <summary>
        /// Returns true at once for Summit and PowerShare variants. Otherwise it returns false when
        /// there are fewer driver-protect blocks than NumChannels, or when any compared value
        /// differs. Peak threshold, RMS threshold and alignment delay mismatches are not counted;
        /// the PEQ block is overwritten with the limiter or delay value instead, so the call also
        /// changes state.
        /// </summary>
        public bool VerifyMirrorredPropertiesMatch()
        {
            bool returnVal = true;
            // With logOnly true, each mismatch is logged and clears returnVal while checking goes
            // on, so every differing value is reported. If it were false, the first mismatch would
            // return at once and the later threshold and delay syncing for that channel and later
            // channels would be skipped.
            bool logOnly = true;

            // Only verify properties on Gonzo device, not in Summit
            if (IsSummitD || IsPowerShareX)
            {
                return true;
            }

            // NumChannels is set in DoPostReadInitialization before this is called from there.
            // With NumChannels still 0, this check passes whatever the array length.
            if (gonzoDriverProtect.Length < NumChannels)
                return false;

            // Compare DriverProtect values with Output values
            for (int channel = 0; channel < gonzoDriverProtect.Length; channel++)
            {
                // Each field is compared with exact equality, so doubles that differ only by
                // rounding are still reported as different.
                double hiddenLevel = (double)gonzoDriverProtect[channel]["hiddenLevel"];
                double actualLevel = (double)gonzoOutput[channel]["level"];
                if (hiddenLevel != actualLevel)
                {
                    ApplicationLog.Debug("Levels differ on channel " + (channel + 1) +
                        "; hidden = " + hiddenLevel + ", actual = " + actualLevel);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }

                bool hiddenPolarity = (bool)gonzoDriverProtect[channel]["hiddenPolarity"];
                bool actualPolarity = (bool)gonzoOutput[channel]["polarity"];
                if (hiddenPolarity != actualPolarity)
                {
                    ApplicationLog.Debug("Polarity differ on channel " + (channel + 1) +
                        "; hidden = " + hiddenPolarity + ", actual = " + actualPolarity);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }

                bool hiddenMute = (bool)gonzoDriverProtect[channel]["hiddenMute"];
                bool actualMute = (bool)gonzoOutput[channel]["mute"];
                if (hiddenMute != actualMute)
                {
                    ApplicationLog.Debug("Mute differ on channel " + (channel + 1) +
                        "; hidden = " + hiddenMute + ", actual = " + actualMute);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }
            }

            // The loop indexes gonzoOutput, gonzoSpeakerPEQ, gonzoDriverProtect and gonzoDelay by
            // input index i. Each of those arrays must therefore hold at least as many entries as
            // gonzoInput.
            for (int i = 0; i < gonzoInput.Length; i++)
            {
                // Property names use the 1-based stage, so i = 0 reads "gain1", "mute1" and
                // "out1Level" against block index 0.
                int stage = i + 1;

                //compare input level
                var devIn_gain = (Input.PadType)GetProperty("gain" + stage).GetValue();
                // Input gain is compared as an Input.PadType enum value, not as a number.
                var actIn_gain = (Input.PadType)gonzoInput[i]["gain"];
                if (actIn_gain != devIn_gain)
                {
                    ApplicationLog.Debug("Levels differ on input channel " + stage +
                        "; device = " + devIn_gain + ", actual = " + actIn_gain);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }

                bool devIn_mute = (bool)GetProperty("mute" + stage).GetValue();
                bool actIn_mute = (bool)gonzoInput[i]["mute"];
                if (actIn_mute != devIn_mute)
                {
                    ApplicationLog.Debug("Mutes differ on input channel " + stage +
                        "; device = " + devIn_mute + ", actual = " + actIn_mute);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }

                InputSourceType devIn_inSrc = (InputSourceType)GetProperty(PROP_INPUT_SOURCE + stage).GetValue();
                InputSourceType actIn_inSrc = (InputSourceType)gonzoInput[i][PROP_INPUT_SOURCE];
                if (actIn_inSrc != devIn_inSrc)
                {
                    ApplicationLog.Debug("Input sources differ on input channel " + stage +
                        "; device = " + devIn_inSrc + ", actual = " + actIn_inSrc);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }

                //compare output level
                var devOut_gain = (double)GetProperty("out" + stage + "Level").GetValue();
                var actOut_gain = (double)gonzoOutput[i]["level"];
                if (actOut_gain != devOut_gain)
                {
                    ApplicationLog.Debug("Levels differ on output channel " + stage +
                        "; device = " + devOut_gain + ", actual = " + actOut_gain);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }

                // The input mute variables are reused here for the output mute comparison.
                devIn_mute = (bool)GetProperty("out" + stage + "Mute").GetValue();
                actIn_mute = (bool)gonzoOutput[i]["mute"];
                if (actIn_mute != devIn_mute)
                {
                    ApplicationLog.Debug("Mutes differ on output channel " + stage +
                        "; device = " + devIn_mute + ", actual = " + actIn_mute);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }

                bool devOut_pol = (bool)GetProperty("out" + stage + "Polarity").GetValue();
                bool actOut_pol = (bool)gonzoOutput[i]["polarity"];
                if (devOut_pol != actOut_pol)
                {
                    ApplicationLog.Debug("Polarities differ on output channel " + stage +
                        "; device = " + devOut_pol + ", actual = " + actOut_pol);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }

                OutputConfigType devOut_oc = (OutputConfigType)GetProperty(PROP_OUTPUT_CONFIG + stage).GetValue();
                OutputConfigType actOut_oc = (OutputConfigType)gonzoOutput[i][PROP_OUTPUT_CONFIG];
                if (actOut_oc != devOut_oc)
                {
                    ApplicationLog.Debug("OCs differ on output channel " + stage +
                        "; device = " + devOut_oc + ", actual = " + actOut_oc);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }

                FaultStateType devOut_fs = (FaultStateType)GetProperty("out" + stage + "FaultState").GetValue();
                FaultStateType actOut_fs = (FaultStateType)gonzoOutput[i]["faultState"];
                if (actOut_fs != devOut_fs)
                {
                    ApplicationLog.Debug("Fault states differ on output channel " + stage +
                        "; device = " + devOut_fs + ", actual = " + actOut_fs);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }

                // The PEQ rail voltage must equal the rail limit expected for the output's
                // configured mode.
                double peqRailVoltage = (double)gonzoSpeakerPEQ[i]["railVoltage"];
                double ocRailVoltage;
                // The early return for IsSummitD means !IsSummitD is true whenever this runs.
                // GetPowerShareSettingVPeak is therefore skipped by short-circuiting, and the
                // expected value comes from GetRailLimitFromMode using the block's output config.
                if (!IsSummitD || !GetPowerShareSettingVPeak(i, out ocRailVoltage))
                {
                    ocRailVoltage = gonzoSpeakerPEQ[i].GetRailLimitFromMode(actOut_oc);
                }
                if (peqRailVoltage != ocRailVoltage)
                {
                    ApplicationLog.Debug("Rail Voltage differs on channel " + stage +
                        "; PEQ value = " + peqRailVoltage + ", OC expected = " + ocRailVoltage);
                    if (!logOnly) { return false; }
                    else { returnVal = false; }
                }

                // The limiter (driver protect) value is taken as the reference. A differing PEQ
                // peak threshold is logged and replaced, and this does not affect the result.
                double peqPerakThreshold = (double)gonzoSpeakerPEQ[i]["peakThreshold"];
                double targetPeakThreshold = (double)gonzoSpeakerPEQ[i]["peakThresholdTarget"];
                double driverPeakThreshold = (double)gonzoDriverProtect[i]["peakThreshold"];
                if (peqPerakThreshold != driverPeakThreshold)
                {
                    ApplicationLog.Debug("Peak Threshold differs on channel " + stage +
                        "; PEQ value = " + peqPerakThreshold +
                        ", Limiter value = " + driverPeakThreshold);
                    // The write uses the driver-protect value already read, so the PEQ peak
                    // threshold now equals it.
                    gonzoSpeakerPEQ[i]["peakThreshold"] = driverPeakThreshold;
                }

                double peqRmsThreshold = (double)gonzoSpeakerPEQ[i]["rmsThreshold"];
                double limitrRmsThreshold = (double)gonzoDriverProtect[i]["rmsThreshold"];
                if (peqRmsThreshold != limitrRmsThreshold)
                {
                    ApplicationLog.Debug("RMS Threshold differs on channel " + stage +
                        "; PEQ value = " + peqRmsThreshold + ", Limiter value = " + limitrRmsThreshold);
                    // As with the peak threshold, the PEQ RMS threshold is made to match the
                    // limiter, and the result is not changed.
                    gonzoSpeakerPEQ[i]["rmsThreshold"] = limitrRmsThreshold;
                }
                
                // Handle Delay properties
                if (!IsSummitD && !IsPowerShareX)
                {
                    // Both delays are read as int and widened to double for the comparison. The
                    // value written back into the PEQ block is that double.
                    double peqAlignDelay = (int)gonzoSpeakerPEQ[i]["alignmentDelay"];
                    double delayAlignDelay = (int)gonzoDelay[i]["alignmentDelay"];
                    if (peqAlignDelay != delayAlignDelay)
                    {
                        ApplicationLog.Debug("Alignment Delay differs on channel " + stage +
                            "; PEQ value = " + peqAlignDelay + ", Delay value = " + delayAlignDelay);
                        gonzoSpeakerPEQ[i]["alignmentDelay"] = delayAlignDelay;
                    }
                }
            }

            // The summary line is logged once, after all channels have been checked.
            if (!returnVal)
                ApplicationLog.Debug("\n\n***\nVerification of mirrorred and hidden properties FAILED\n***\n");

            return returnVal;
        }

        ///in case the type is digital, and this format
        ///set strategy to FORCE and Digiatal1
        public void MergeInputSettingToBackupStrategy()
        {
            // Goes through input stages 1 to 4. Each stage whose input-source property exists is
            // reset to Analog afterwards, whether or not a BackupStrategy module was found, and
            // whatever its previous source was.
            for (var i = 1; i <= 4; i++)
            {
                CreatorProperty culprit = GetProperty(PROP_INPUT_SOURCE + i);
                if (culprit != null)
                {
                    // The BackupStrategy module is looked up again for each stage. When there is
                    // none, or IsOldVersionPsxNoAlarmFault is set, the priorities are left alone
                    // but the input is still reset.
                    var backupStrategy = GetSpModuleNodes().FirstOrDefault(x => x is BackupStrategy);
                    if (backupStrategy != null && !this.IsOldVersionPsxNoAlarmFault)
                    {
                        if ((InputSourceType)culprit.Value == InputSourceType.Analog)
                        {
                            // For stage 3 on Analog, "priority3_1" becomes Analog3 and
                            // "priority3_2" becomes None. Enum.Parse throws if the enum has no
                            // member with that name.
                            var analogType = (BackupStrategy.PriorityType) Enum.Parse(
                                typeof(BackupStrategy.PriorityType), "Analog" + i);
                            backupStrategy.SetPropertyValue("priority" + i + "_1", analogType);
                            backupStrategy.SetPropertyValue("priority" + i + "_2",
                                BackupStrategy.PriorityType.None);
                        }
                        else if ((InputSourceType)culprit.Value == InputSourceType.Digital)
                        {
                            // For a digital stage, for example stage 2, "backupStrategy2" is
                            // forced and "priority2_1" becomes Digital2. The second priority is
                            // left as it was.
                            backupStrategy.SetPropertyValue("backupStrategy" + i,
                                BackupStrategy.BackupType.Force);
                            var digitalType = (BackupStrategy.PriorityType) Enum.Parse(
                                typeof(BackupStrategy.PriorityType), "Digital" + i);
                            backupStrategy.SetPropertyValue("priority" + i + "_1", digitalType);
                        }
                    }

                    //set the input to analog
                    culprit.SetValue(InputSourceType.Analog);
                }
            }
        }

        /// <summary>
        /// This method is called after the node has been fully deserialized. It afixes 
        /// event handlers to various properties, and updates the state of various UI 
        /// elements.
        /// </summary>
        public void DoPostReadInitialization(bool assignLabels)
        {
            // IsNetworked is read once, and it decides whether nodes can join parameter sets,
            // groups and timers.
            var netFlag = IsNetworked;

            // Every node in the composite graph is fixed in place and cannot be deleted or
            // resized, but it can still be copied.
            foreach (var node in CompositeView.GraphDoc.GetNodes())
            {
                node.Movable = false;
                node.Deletable = false;
                node.Reshapable = false;
                node.Resizable = false;
                // IO nodes with a PMCOBRANET card are kept out of parameter sets, groups and
                // timers. ArrayEQ nodes are never added to parameter sets, and only IO nodes can
                // be added to timers.
                var nkAlreadyConnected = node is IONode nd && nd.IoCardType == NetworkNode.IOCardType.PMCOBRANET;
                if (node is ArrayEQ)
                    node.AllowAddToParameterSet = false;
                else
                    node.AllowAddToParameterSet = netFlag && !nkAlreadyConnected;
                node.AllowAddToGroup = netFlag && !nkAlreadyConnected;
                node.AllowAddToTimer = netFlag && !nkAlreadyConnected && node is IONode;
                node.Copyable = true;
                foreach (var port in node.GetRightPorts())
                {
                    // Each right-side port is marked as valid for a single link.
                    port.IsValidSingleLink = true;
                }
            }

            foreach (var link in CompositeView.GraphDoc.GetGraphLinks())
            {
                link.Movable = false;
                link.Deletable = false;
                link.Reshapable = false;
                link.Resizable = false;
                link.Copyable = true;
                // Setting Orthogonal to false and then back to true puts the property through a
                // change even when it was already true. The route is then recomputed by
                // UpdateRoute.
                link.Orthogonal = false;
                link.Orthogonal = true;
                link.RealLink.UpdateRoute();
            }

            // This must be set before VerifyMirrorredPropertiesMatch runs below, because its
            // length check compares against NumChannels.
            NumChannels = IO_SLOT_COUNT;

            // Do fixups on the SP modules.
            foreach (var spModule in GetSpModuleNodes())
            {
                spModule.AllowCopyNodeId();
                // A module whose title is visible has its label hidden, so its name is not shown
                // twice.
                if (spModule.Title.Visible)
                    spModule.Label.Visible = false;

                // A HybridSpeakerEQ is locked from its "lock" property. A DriverProtection module
                // is locked when its RMS threshold is read-only.
                if (spModule is HybridSpeakerEQ)
                    spModule.Locked = (bool)spModule.GetProperty("lock").GetValue();
                else if (spModule is DriverProtection)
                    spModule.Locked = spModule.GetProperty("rmsThreshold").IsReadOnly;
            }

            // Outputs and chain visibility are set up before handlers are registered. The label
            // loop below depends on RegisterForMetaChanges having run.
            ConfigureOutputs();

            UpdateChainVisibility();

            RegisterForMetaChanges(assignLabels);

            if (assignLabels)
            {
                // A new amplifier (scanned or dropped): its output blocks, known (gonzoOutput) once
                // RegisterForMetaChanges has built the kernel, are labelled "Out 2", "Out 3" and
                // so on from index 1, and the first keeps its label.
                for (int i = 1; i < gonzoOutput.Length; i++)
                {
                    gonzoOutput[i].LabelString = $"Out {i + 1}";
                }
            }

            // Moved and DrawSPGraphics refresh the node's position-dependent graphics once the
            // labels and ports are in place.
            Moved();

            DrawSPGraphics();

            // Do digital card mods if selected when the GONZO was added to the IDE:
            if (SetCardAfterBringUp)
            {
                // On a new node with a PM Dante card, every IO slot's input source is switched to
                // Digital. Each value is set only when it differs, so unchanged inputs get no
                // redundant change.
                IDEForm.Instance.doDigitalCardMods(this);
                if (assignLabels && CardTypeAfterBringUp == DigitalCardNode.PM_Dante_Module)
                {
                    // Set input types for operation with PM Dante card:
                    for (var i = 1; i <= IO_SLOT_COUNT; i++)
                    {
                        var p = GetProperty(PROP_INPUT_SOURCE + i);
                        if ((InputSourceType)p.GetValue() != InputSourceType.Digital)
                            p.SetValue(InputSourceType.Digital);
                    }
                }
            }
            // setSlavePropertyState runs after the card changes so it sees the final input
            // sources.
            setSlavePropertyState();

            foreach (var input in gonzoInput)
                UpdatePortGraphic(input);

            // PowerShareX units update only InputCount stages, and other units update every IO
            // slot. A stage's gain becomes read-only exactly when its input is Digital.
            var numToUpdate = IO_SLOT_COUNT;
            if (IsPowerShareX)
            {
                numToUpdate = InputCount;
            }

            for (var stage = 1; stage <= numToUpdate; stage++)
            {
                var inputType = (InputSourceType)GetProperty(PROP_INPUT_SOURCE + stage).GetValue();
                GetProperty("gain" + stage).ReadOnly = inputType == InputSourceType.Digital;
            }

            for (var stage = 1; stage <= IO_SLOT_COUNT; stage++)
            {
                // On PowerShareX every dependent stage gets a read-only output config. Elsewhere
                // only odd stages are checked, so stage 2 is skipped even if dependent, while
                // stage 3 is locked when isDependent(3) is true.
                var isEvenStage = stage % 2 == 0;
                if (IsPowerShareX || !isEvenStage)
                {
                    if (isDependent(stage))
                    {
                        var property = GetProperty(PROP_OUTPUT_CONFIG + stage);
                        if (property != null)
                            property.ReadOnly = true;
                    }
                }
            }

            // Each driver-protect block applies its own CV and EQ lock.
            foreach (var DP in gonzoDriverProtect)
            {
                DP.SetCvAndEqLock();
            }

            SetBlockLabelsUneditable();
            // Clearing the undo stack after all the property changes above means the user cannot
            // undo those setup changes.
            ClearUndoStack();

            // When any mirrored value disagrees, DoPostCopyDeviceInitialization runs. The PEQ
            // thresholds and delays have already been overwritten by the check by then.
            if (!VerifyMirrorredPropertiesMatch())
            {
                DoPostCopyDeviceInitialization();
            } 

            // A node that is not networked cannot have its network type, main-ESP flag or IP
            // address edited.
            if (!IsNetworked) {
                GetProperty(Node.PROP_NETWORK_TYPE).ReadOnly = true;
                GetProperty(Node.PROP_IS_MAINESP).ReadOnly = true;
                GetProperty("ipAddress").ReadOnly = true;
            }

            this.HideUnsupportedProterites();

            // Only PowerShareX units have their backup strategy priority types reset.
            if(IsPowerShareX)
                this.ResetBackupStrategyPriorityTypes();
        }

        protected override void UpdateIOSlots()
        {
            // While _lockedUpdateESPSlots is set, port updates are skipped entirely, including the
            // bounds refresh.
            if (_lockedUpdateESPSlots)
                return;

            // Left and right ports are rebuilt from NodeInfo, and the child bounds are recomputed
            // afterwards so they fit the new ports.
            UpdateIOPorts(this.LeftPorts, this.NodeInfo.LeftPortInfo);
            UpdateIOPorts(this.RightPorts, this.NodeInfo.RightPortInfo);

            this.UpdateChildObjectsBounds();
        }

        public void DoDigitalCardModsIfNeeded()
        {
            // The flag is cleared before the card property is set, so the card type from bring-up
            // is applied at most once even if this is called again.
            if (this.SetCardAfterBringUp)
            {
                this.SetCardAfterBringUp = false;
                GetProperty(Node.PROP_DIGITAL_CARD).SetValue(CardTypeAfterBringUp);
            }
        }

        /// <summary>
        /// This is set only inside this class; DoPostReadInitialization sets it to IO_SLOT_COUNT.
        /// </summary>
        public int NumChannels { get; private set; }

        /// <summary>
        /// This method is called on copy/paste to ensure that properties have 
        /// correct event handlers
        /// </summary>
        public void resetPropertyChangedHandlers()
        {
            // Rebinding removes before adding, so a single subscription is kept when this runs
            // more than once, for example after repeated paste; label changes go through it too.
            RebindAllPropertyEvents();
        }


        /// <summary>
        /// Applies the bring-up card type and rebuilds the left and network ports, then puts the
        /// node back where it was if that moved it.
        /// </summary>
        public void UpdatePortsForCard()
        {
            var origLeft = base.Left;
            var origTop = base.Top;
            var jumped = false;
            GetProperty(Node.PROP_DIGITAL_CARD).SetValue(CardTypeAfterBringUp);
            UpdateIOPorts(LeftPorts, NodeInfo.LeftPortInfo);
            UpdateNetworkPorts();
            // The offsets are taken before the position is restored so the log shows how far the
            // node moved. For example, Left moving from 100 to 120 logs 20, and Left is set back
            // to 100.
            var dLeft = base.Left - origLeft;
            var dTop = base.Top - origTop;
            if (base.Left != origLeft)
            {
                jumped = true;
                base.Left = origLeft;
            }
            if (base.Top != origTop)
            {
                jumped = true;
                base.Top = origTop;
            }
            if (jumped)
            {
                ApplicationLog.Debug("Gonzo Jumped (" + dLeft + ", " + dTop + ") in UpdateIOPorts");
            }
        }
    }
}
