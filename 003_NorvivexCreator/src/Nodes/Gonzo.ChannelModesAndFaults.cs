/*
 * Holds the per-channel output-mode logic, limiter checks, and fault, clip, limit and alarm
 * logging for the Gonzo node. A channel's mode comes from _outputConfigList, or from
 * GetOutputConfig when IsSummitD. The mode helpers treat channels as pairs or blocks of four, so a
 * mode set on a group's leading channel governs the channels after it.
 * DoSideEffectsAfterPullFromHW reconciles locks, mute-all, bypass-all, alignment delay and
 * dependent-channel settings across the per-channel block arrays. The handle_* methods compare
 * incoming device data with state held in faultByteArray, clipArray, limitArray and the alarm
 * arrays, log transitions to the alarm log and update that state; clearFaultArray resets it.
 */
namespace Norvivex.Creator.Nodes {
    using System;
    using Northwoods.Go;


    using Net = Norvivex.Creator.Net;
    using DT = Norvivex.Creator.Net.Define;
    using System.Windows.Forms;
    using System.Windows.Controls;
    using Norvivex.LegoLib;
    using Norvivex.Creator.Properties;
    using Norvivex.Creator.Views;
    using Norvivex.Creator.Nodes.Shared;
    using Norvivex.Creator.General;
    using Norvivex.Creator.Net;
    using System.Timers;
    using System.Text;

    public partial class Gonzo : NetworkNode {

        /// <summary>
        /// Accepts either mode enum, since a channel's mode can be an OutputConfigType or a
        /// PSOutputConfigType. Only Independent_70V, Independent_100V and _HiZ give true; any other
        /// value or type, including null, gives false.
        /// </summary>
        public bool IsMonoCVMode(object mode)
        {
            if (mode is NetworkNode.OutputConfigType) {
                NetworkNode.OutputConfigType nodeMode = (NetworkNode.OutputConfigType)mode;
                switch (nodeMode) {
                    case NetworkNode.OutputConfigType.Independent_70V:
                    case NetworkNode.OutputConfigType.Independent_100V:
                        return true;
                }
            } else if (mode is NetworkNode.PSOutputConfigType) {
                NetworkNode.PSOutputConfigType nodeMode = (NetworkNode.PSOutputConfigType)mode;
                switch (nodeMode) {
                    case NetworkNode.PSOutputConfigType._HiZ:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks up the channel's DriverProtection block by zero-based index. It reports true when
        /// the IDE form holds that block in a parameter set or in a group.
        /// </summary>
        public bool LimiterInProgramming(int channelIndex)
        {
            DriverProtection limiter = gonzoDriverProtect[channelIndex];
            return IDEForm.Instance.IsNodeInParameterSet(limiter) || IDEForm.Instance.IsNodeInGroup(limiter);
        }

        /// <summary>
        /// Passes the channel's limiter block to DeclareNodeLocked on the IDE form. This is the
        /// same call removeLimiterFromGroupsIfNotCompatible makes when a mode change is
        /// incompatible.
        /// </summary>
        public void RemoveLimiterFromProgramming(int channelIndex)
        {
            DriverProtection limiter = gonzoDriverProtect[channelIndex];
            IDEForm.Instance.DeclareNodeLocked(limiter);
        }

        /// <summary>
        /// Checks newMode against the channel's current mode before anything changes. The limiter
        /// is declared locked only when modesAreCompatible returns false, so a compatible change
        /// leaves its programming as it is.
        /// </summary>
        public void removeLimiterFromGroupsIfNotCompatible(int channelIndex, object newMode)
        {
            DriverProtection limiter = gonzoDriverProtect[channelIndex];
            if (!modesAreCompatible(channelIndex, newMode)) {
                IDEForm.Instance.DeclareNodeLocked(limiter);
            }
        }

        /// <summary>
        /// Reports whether the channel's limiter differs from the defaults implied by the rail
        /// voltage of the matching speaker EQ. The peak threshold must equal the rail value, and
        /// the RMS threshold must equal the value paired with that rail.
        /// </summary>
        public bool LimiterValsAreModified(int channelIndex)
        {
            bool bRetVal = false;
            DriverProtection limiter = gonzoDriverProtect[channelIndex];

            double peakThreshold = (double)limiter.GetProperty("peakThreshold").GetValue();
            double rmsThreshold = (double)limiter.GetProperty("rmsThreshold").GetValue();
            double railValue = (double)gonzoSpeakerPEQ[channelIndex]["railVoltage"];
            // Any peak mismatch counts as modified without checking RMS. For a rail of 100 with
            // peak 100, RMS 71 gives false and RMS 70 gives true. For a rail of 71 the expected
            // RMS is 50. Every other rail value expects RMS 100.
            if (peakThreshold != railValue) {
                bRetVal = true;
            } else {
                // As of PSx V2   85, 71, 50 -->  100, 71, 50
                if (railValue == 71d) {
                    bRetVal = (rmsThreshold == 50d) ? false : true;
                } else if (railValue == 100d) {
                    bRetVal = (rmsThreshold == 71d) ? false : true;
                } else {
                    bRetVal = (rmsThreshold == 100d) ? false : true;
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// The input-source properties are numbered from one, so this sets PROP_INPUT_SOURCE1 up to
        /// the channel count. When IsPowerShareX the count is InputCount instead of IO_SLOT_COUNT.
        /// Properties that are absent are skipped, and passing false makes the rest read-only.
        /// </summary>
        public void EnableInputSource(bool enable = true)
        {
            int numChannels = IO_SLOT_COUNT;
            if (IsPowerShareX) {
                numChannels = InputCount;
            }
            for (int i = 0; i < numChannels; i++) {
                CreatorProperty prop = GetProperty(PROP_INPUT_SOURCE + (i + 1));  // one-based Channel indexing
                if (prop != null) {
                    prop.ReadOnly = !enable;
                }
            }
        }

        // PowerShare Owner Options
        public NetworkNode.AnalogSensitivityType GetAnalogSensitivity()
        {
            // Reads the sensitivity property and unboxes it as AnalogSensitivityType. The stored
            // value must therefore be of that enum type.
            return (NetworkNode.AnalogSensitivityType)GetProperty(PROP_ANALOG_SENSITIVITY).GetValue();
        }

        /// <summary>
        /// Takes the fifth character of NodeID, at position 4, as the channel digit. '1' to '8' map
        /// to 0 to 7. Any other character falls through to 0, so an unrecognised ID is treated as
        /// the first channel. An ID shorter than five characters throws IndexOutOfRangeException.
        /// </summary>
        public int GetChannelIndex(SPModuleNode block)
        {
            char channelChar = block.NodeID[4];
            int channelIndex = 0;
            switch (channelChar) {
                case '1':
                    channelIndex = 0;
                    break;
                case '2':
                    channelIndex = 1;
                    break;
                case '3':
                    channelIndex = 2;
                    break;
                case '4':
                    channelIndex = 3;
                    break;
                case '5':
                    channelIndex = 4;
                    break;
                case '6':
                    channelIndex = 5;
                    break;
                case '7':
                    channelIndex = 6;
                    break;
                case '8':
                    channelIndex = 7;
                    break;
                default:
                    break;
            }
            return channelIndex;
        }

        public NetworkNode.OutputConfigType GetChannelOutputMode(SPModuleNode block)
        {
            // Falls back to Independent when no mode list has been built, so callers always get a
            // mode.
            if (_outputConfigList == null) {
                return NetworkNode.OutputConfigType.Independent;
            }

            int outputIndex = GetChannelIndex(block);
            if (outputIndex < 0 || outputIndex >= _outputConfigList.Length) {
                return NetworkNode.OutputConfigType.Independent;  // unspecified nodes default to INDEPENDENT
            }

            return _outputConfigList[outputIndex];
        }

        /// <summary>
        /// Returns object because a node with IsSummitD takes its mode from GetOutputConfig, which
        /// may be a different type from OutputConfigType. Other nodes read _outputConfigList by
        /// zero-based index. A null list or an out-of-range index yields Independent.
        /// </summary>
        public object GetChannelOutputMode(int channelIndex)
        {
            if (IsSummitD) {
                return GetOutputConfig(channelIndex);
            }

            if (_outputConfigList == null) {
                return NetworkNode.OutputConfigType.Independent;
            }

            if (channelIndex < 0 || channelIndex >= _outputConfigList.Length) {
                return NetworkNode.OutputConfigType.Independent;  // unspecified nodes default to INDEPENDENT
            }

            return _outputConfigList[channelIndex];
        }

        /// <summary>
        /// Nodes without Supports2Ohm always report false. Otherwise the flag is read from
        /// PROP_LOZ_SPEAKER_MODE plus the one-based channel number, so index 0 reads the property
        /// ending in "1".
        /// </summary>
        public bool GetChannelLoZSpeakerMode(int channelIndex)
        {
            if (!Supports2Ohm) {
                return false;
            }

            return (bool)GetPropertyValue(PROP_LOZ_SPEAKER_MODE + (channelIndex + 1).ToString());
        }

        public bool IsSecondaryBridgedOutput(Output output)
        {
            // Finds the output's zero-based position in gonzoOutput with Array.IndexOf. A null
            // output, a missing array or an output that is not in the array all give -1, and -1
            // returns false.
            var index = output == null || gonzoOutput == null ? -1 : Array.IndexOf(gonzoOutput, output);
            if (index == -1) {
                return false;
            }

            // A channel counts here only when its own mode is a grouped mode and its position is
            // not the first of that group. For example, index 1 in Bridged mode gives true, and
            // index 0 gives false.
            var mode = GetChannelOutputMode(index);
            return IsBridgedOutput(mode) && IsSecondaryChannel(mode, index);
        }

        /// <summary>
        /// Treats Parallel and the three bridged-parallel modes as bridged too, so true means the
        /// channel belongs to a group of two or four. The Independent modes and every
        /// non-OutputConfigType value give false.
        /// </summary>
        public static bool IsBridgedOutput(object mode)
        {
            if (mode is NetworkNode.OutputConfigType) {
                NetworkNode.OutputConfigType outputMode = (NetworkNode.OutputConfigType)mode;
                switch (outputMode) {
                    case NetworkNode.OutputConfigType.Bridged:
                    case NetworkNode.OutputConfigType.Bridged_100V:
                    case NetworkNode.OutputConfigType.Bridged_70V:
                    case NetworkNode.OutputConfigType.Parallel:
                    case NetworkNode.OutputConfigType.Bridged_Parallel:
                    case NetworkNode.OutputConfigType.Bridged_Parallel_70V:
                    case NetworkNode.OutputConfigType.Bridged_Parallel_100V:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Picks out only the three bridged-parallel modes. These are the modes whose groups span
        /// four channels; IsSecondaryChannel and numGroupedChannels use the same group sizes.
        /// </summary>
        static bool IsQuadMode(object mode)
        {
            if (mode is NetworkNode.OutputConfigType) {
                NetworkNode.OutputConfigType outputMode = (NetworkNode.OutputConfigType)mode;
                switch (outputMode) {
                    case NetworkNode.OutputConfigType.Bridged_Parallel:
                    case NetworkNode.OutputConfigType.Bridged_Parallel_70V:
                    case NetworkNode.OutputConfigType.Bridged_Parallel_100V:
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The index is zero-based, and groups start at multiples of the group size. In a quad
        /// mode, index 4 gives 4 % 4 = 0, so it leads a group. Index 2 gives 2, so it is secondary.
        /// In a pair mode, odd indexes are secondary.
        /// </summary>
        static bool IsSecondaryChannel(object mode, int index)
        {
            if (!(mode is NetworkNode.OutputConfigType)) {
                return false;
            }
            var stepSize = IsQuadMode(mode) ? 4 : 2;
            return index % stepSize != 0;
        }



        /// <summary>
        /// For an OutputConfigType, compares the channel's current mode with the new one using
        /// DriverProtection.modesAreCompatible. Any PSOutputConfigType counts as compatible. Every
        /// other type, including null, counts as incompatible.
        /// </summary>
        public bool modesAreCompatible(int channelIndex, object mode2)
        {
            if (mode2 is NetworkNode.OutputConfigType) {
                // Unboxes the current mode as OutputConfigType. This relies on
                // GetChannelOutputMode returning that type for this channel.
                NetworkNode.OutputConfigType mode1 = (NetworkNode.OutputConfigType)GetChannelOutputMode(channelIndex);
                return DriverProtection.modesAreCompatible(mode1, (NetworkNode.OutputConfigType)mode2);
            }
            if (mode2 is NetworkNode.PSOutputConfigType) {
                return true;
            }
            return false;
        }

        public void DoSideEffectsAfterPullFromHW()
        {
            //    -- Moving this code from Main, it needs to be called after lock state requested.
            //    -- Note this has been in production and the did not realize it should be after
            for (int i = 0; i < this.gonzoSpeakerPEQ.Length; i++) {
                // Where the preset flag and the lock flag disagree, the preset flag wins. The
                // speaker EQ locks and the lockState of the driver protection, crossover and delay
                // blocks for the same channel are all set to match it.
                bool isPreset = (bool)this.gonzoSpeakerPEQ[i].GetProperty("isNorvivexPreset").GetValue();
                string initPresetName = (string)this.gonzoSpeakerPEQ[i].GetProperty("initialPresetName").GetValue();
                bool locked = (bool)this.gonzoSpeakerPEQ[i].GetProperty("lock").GetValue();
                if (isPreset != locked) {
                    this.gonzoSpeakerPEQ[i].SetPEQLocks(isPreset);
                    this.gonzoDriverProtect[i].GetProperty("lockState").SetValue(isPreset);
                    this.gonzoCrossover[i].GetProperty("lockState").SetValue(isPreset);
                    this.gonzoDelay[i].GetProperty("lockState").SetValue(isPreset);
                }
            }

            // Mute-all may only stay set while every out{n}Mute property is true. The first
            // unmuted channel found clears it. If every channel is muted, mute-all is left as it
            // is.
            if ((bool)this.GetProperty(PROP_OUTPUT_MUTE_ALL).GetValue()) {
                bool allChannelsMuted = true;
                for (int i = 1; i <= this.NumChannels; i++) {
                    string muteChannelPropName = "out" + i + "Mute";

                    bool chanMuted = (bool)this.GetProperty(muteChannelPropName).GetValue();
                    if (chanMuted == false) {
                        allChannelsMuted = false;
                        break;
                    }
                }
                if (allChannelsMuted == false) {
                    this.GetProperty(PROP_OUTPUT_MUTE_ALL).SetValue(false);
                }
            }

            // -- Moving code below from Main.
            for (int noPeqIndex = 0; noPeqIndex < this.NumChannels; noPeqIndex++) {
                HybridSpeakerEQ speakerPeq = this.gonzoSpeakerPEQ[noPeqIndex];
                // Same rule as mute-all, applied to each speaker EQ. If bypassAll is set but any
                // band from 1 to BandCount is not bypassed, bypassAll is cleared.
                if ((bool)speakerPeq["bypassAll"] == true) {
                    bool allBypassed = true;
                    for (int noPeqBandIndex = 1; noPeqBandIndex <= speakerPeq.BandCount; noPeqBandIndex++) {
                        string bypassName = "bypass" + noPeqBandIndex;

                        if ((bool)speakerPeq.GetProperty(bypassName).GetValue() == false) {
                            allBypassed = false;
                            break;
                        }
                    }
                    if (allBypassed == false) {
                        speakerPeq.GetProperty("bypassAll").SetValue(false);
                    }
                }
                // Handling discrepancies in alignmentDelay only. This is the only property we cant handle automatically in "lockerEvent_do".
                if (noPeqIndex >= 2 && IsSummitD) {
                    double alignmentDelayHPeq = (int)speakerPeq["alignmentDelay"];
                    double alignmentDelayDelay = (int)gonzoDelay[noPeqIndex - 2]["alignmentDelay"];
                    if (alignmentDelayHPeq != alignmentDelayDelay) {
                        // The delay block's value is written onto the speaker EQ, so the delay
                        // block is the source when the two disagree.
                        speakerPeq["alignmentDelay"] = alignmentDelayDelay;
                    }
                } else if (noPeqIndex >= 2 && IsPowerShareX) {
                    double alignmentDelayHPeq = (int)speakerPeq["alignmentDelay"];
                    double alignmentDelayDelay = (int)gonzoDelay[noPeqIndex - 2]["alignmentDelay"];
                    if (alignmentDelayHPeq != alignmentDelayDelay) {
                        speakerPeq["alignmentDelay"] = alignmentDelayDelay;
                    }
                }  else {
                    double alignmentDelayHPeq = (int)speakerPeq["alignmentDelay"];
                    double alignmentDelayDelay = (int)gonzoDelay[noPeqIndex]["alignmentDelay"];
                    if (alignmentDelayHPeq != alignmentDelayDelay) {
                        speakerPeq["alignmentDelay"] = alignmentDelayDelay;
                    }
                }
            }

            // Applies the same bypass-all rule to the plain parametric EQ of each channel.
            // gonzoPEQ therefore needs at least NumChannels entries.
            for (int noPeqIndex = 0; noPeqIndex < this.NumChannels; noPeqIndex++) {
                ParametricEQ noPeq = this.gonzoPEQ[noPeqIndex];
                if ((bool)noPeq["bypassAll"] == true) {
                    bool allBypassed = true;
                    for (int noPeqBandIndex = 1; noPeqBandIndex <= noPeq.BandCount; noPeqBandIndex++) {
                        string propName = "bypass" + noPeqBandIndex;

                        if ((bool)noPeq.GetProperty(propName).GetValue() == false) {
                            allBypassed = false;
                            break;
                        }
                    }
                    if (allBypassed == false) {
                        noPeq.GetProperty("bypassAll").SetValue(false);
                    }
                }
            }

            // Nodes must All be in place from pulls
            for (int baseChannelIndex = 1; baseChannelIndex <= IO_SLOT_COUNT; baseChannelIndex++) {
                bool isIndependantChannel = !this.gonzoOutput[baseChannelIndex - 1].Dependent;
                // Parallel is already covered by IsBridgedOutput, so this flag is true for every
                // pair or quad mode. It is false only for the Independent modes.
                bool dependantDisplaysLabel = (IsBridgedOutput(this._outputConfigList[baseChannelIndex - 1]) ||
                                              this._outputConfigList[baseChannelIndex - 1] == OutputConfigType.Parallel);

                // Set Dependant [Mute, Level, Polarity - Labels were done above.]
                if (isIndependantChannel) {
                    // Make sure Independant Channel has a label
                    if (this.gonzoOutput[baseChannelIndex - 1].LabelString == "----") {
                        // An independent channel that still shows the placeholder label gets "Out"
                        // followed by its one-based number, so channel 3 becomes "Out 3".
                        this.gonzoOutput[baseChannelIndex - 1].LabelString = "Out " + baseChannelIndex;
                    }
                    if (!isIndependantChannel || isIndependantChannel && dependantDisplaysLabel) {
                        // The leading channel's mute, polarity and level are copied onto its
                        // partners below. Partners are given the "----" placeholder label, which
                        // the relabel step above skips for dependent channels.
                        bool baseChanMute = (bool)this.GetProperty("out" + baseChannelIndex + "Mute").GetValue();
                        bool baseChanPol = (bool)this.GetProperty("out" + baseChannelIndex + "Polarity").GetValue();
                        double baseChanLevel = (double)this.GetProperty("out" + baseChannelIndex + "Level").GetValue();

                        switch (_outputConfigList[baseChannelIndex - 1]) {
                            case OutputConfigType.Bridged:
                            case OutputConfigType.Bridged_70V:
                            case OutputConfigType.Bridged_100V:
                                // A bridged pair's partner gets the same mute and level but
                                // inverted polarity. Starting from channel 1 with polarity false,
                                // out2 receives true and the loop moves on to channel 3.
                                this.GetProperty("out" + (baseChannelIndex + 1) + "Mute").SetValue(baseChanMute);
                                this.GetProperty("out" + (baseChannelIndex + 1) + "Polarity").SetValue(!baseChanPol);
                                this.GetProperty("out" + (baseChannelIndex + 1) + "Level").SetValue(baseChanLevel);
                                this.gonzoOutput[baseChannelIndex].LabelString = "----";
                                baseChannelIndex += 1;
                                break;

                            case OutputConfigType.Parallel:
                                // A parallel partner keeps the same polarity as the leading
                                // channel, unlike the bridged case.
                                this.GetProperty("out" + (baseChannelIndex + 1) + "Mute").SetValue(baseChanMute);
                                this.GetProperty("out" + (baseChannelIndex + 1) + "Polarity").SetValue(baseChanPol);
                                this.GetProperty("out" + (baseChannelIndex + 1) + "Level").SetValue(baseChanLevel);
                                this.gonzoOutput[baseChannelIndex].LabelString = "----";
                                baseChannelIndex += 1;
                                break;

                            case OutputConfigType.Bridged_Parallel:
                            case OutputConfigType.Bridged_Parallel_70V:
                            case OutputConfigType.Bridged_Parallel_100V:
                                // Channel directly to right
                                this.GetProperty("out" + (baseChannelIndex + 1) + "Mute").SetValue(baseChanMute);
                                this.GetProperty("out" + (baseChannelIndex + 1) + "Polarity").SetValue(baseChanPol);
                                this.GetProperty("out" + (baseChannelIndex + 1) + "Level").SetValue(baseChanLevel);
                                this.gonzoOutput[baseChannelIndex].LabelString = "----";
                                // "Bridged" channel feeding above it
                                this.GetProperty("out" + (baseChannelIndex + 2) + "Mute").SetValue(baseChanMute);
                                this.GetProperty("out" + (baseChannelIndex + 2) + "Polarity").SetValue(!baseChanPol);
                                this.GetProperty("out" + (baseChannelIndex + 2) + "Level").SetValue(baseChanLevel);
                                this.gonzoOutput[baseChannelIndex + 1].LabelString = "----";
                                // Diag channel feeding below it
                                this.GetProperty("out" + (baseChannelIndex + 3) + "Mute").SetValue(baseChanMute);
                                this.GetProperty("out" + (baseChannelIndex + 3) + "Polarity").SetValue(!baseChanPol);
                                this.GetProperty("out" + (baseChannelIndex + 3) + "Level").SetValue(baseChanLevel);
                                this.gonzoOutput[baseChannelIndex + 2].LabelString = "----";
                                baseChannelIndex += 3;
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null or non-Output node gets ten false flags. Any other node is converted to its
        /// one-based chain index, which is then used for the option lookup.
        /// </summary>
        public bool[] getOCOptionsList(AbstractNode node)
        {
            Output outputNode = node as Output;
            bool[] flags = new bool[10];
            if (outputNode == null) {
                return flags;
            }
            int index = getOutputChainIndex(outputNode);
            return getOCOptionsList(index);
        }

        public bool[] getOCOptionsList(int channelIndex)
        {
            return getOCOptionsList(channelIndex, false);
        }

        /// <summary>
        /// Returns one flag per OutputConfigType, indexed by the enum's integer value. This
        /// requires every mode's value to be below 10. channelIndex is one-based, and 0 yields all
        /// false.
        /// </summary>
        public bool[] getOCOptionsList(int channelIndex, bool inclusive)
        {
            bool isOddChannel, isDependentChannel;
            bool[] flags = new bool[10];
            if (channelIndex == 0) {
                return flags;
            }
            // Reads the current mode of the one-based channel. Indexing begins only after the zero
            // check, because 0 would read position -1.
            NetworkNode.OutputConfigType selectedOCType = _outputConfigList[channelIndex - 1];
            // Integer division rounds odd numbers down. Channel 3 gives 2, which differs from 3,
            // so the channel is odd. Channel 4 gives 4, so it is even.
            int oddEvenTest = channelIndex / 2 * 2;
            isOddChannel = (oddEvenTest != channelIndex);
            // Without IsPowerShareX, only odd channels, which lead a pair, are offered any mode.
            // Dependent channels are offered nothing either.
            if (!IsPowerShareX && !isOddChannel) {
                return flags;
            }
            // "Dependent" channels need no visual anymore
            isDependentChannel = isDependent(channelIndex);
            if (isDependentChannel) {
                return flags;
            }
            // Independent always available
            flags[(int)OutputConfigType.Independent] = true;
            // override independent and parallel are the same for this convenience dialog
            flags[(int)OutputConfigType.Parallel] = true;
            // "Bridged" always available
            flags[(int)OutputConfigType.Bridged] = true;
            flags[(int)OutputConfigType.Bridged_70V] = true;
            flags[(int)OutputConfigType.Bridged_100V] = true;
            // "Bridged_Parallel" always available at the left-most channel
            int secondOddEvenTest = (channelIndex - 1) / 4 * 4 + 1;
            bool isLeftmostChannel = (secondOddEvenTest == channelIndex);
            flags[(int)OutputConfigType.Bridged_Parallel] = isLeftmostChannel;
            flags[(int)OutputConfigType.Bridged_Parallel_70V] = isLeftmostChannel;
            flags[(int)OutputConfigType.Bridged_Parallel_100V] = isLeftmostChannel;
            // we don't want to include the current config mode in our returned flags
            if (!inclusive) {
                // Unless inclusive is true, the channel's current mode is removed from the offered
                // set.
                flags[(int)selectedOCType] = false;
            }
            // When IsPowerShareX, the Independent voltage modes are added. Parallel and every
            // bridged-parallel mode are removed, and bridged modes are offered only on odd
            // channels. These overrides are written after the current-mode removal.
            if (IsPowerShareX) {
                flags[(int)OutputConfigType.Independent_70V] = true;
                flags[(int)OutputConfigType.Independent_100V] = true;
                flags[(int)OutputConfigType.Parallel] = false;
                //doesnt work for ps, but parallel by definition is parallel
                flags[(int)OutputConfigType.Bridged] = isOddChannel;
                flags[(int)OutputConfigType.Bridged_70V] = isOddChannel;
                flags[(int)OutputConfigType.Bridged_100V] = isOddChannel;
                flags[(int)OutputConfigType.Bridged_Parallel] = false;
                flags[(int)OutputConfigType.Bridged_Parallel_70V] = false;
                flags[(int)OutputConfigType.Bridged_Parallel_100V] = false;
            }
            return flags;
        }


        /// <summary>
        /// Returns a one-based channel number. When IsPowerShareX it is simply PinIndex + 1.
        /// Otherwise each pair of slots covers four channels: SlotIndex 1 gives slot 1 and channels
        /// 1 to 4, and SlotIndex 3 with PinIndex 0 gives (2 - 1) * 4 + 0 + 1 = 5.
        /// </summary>
        public int getOutputChainIndex(Output outputNode)
        {
            int index;
            if (IsPowerShareX) {
                index = outputNode.PinIndex + 1;   // Channel One-based indexing
            } else {
                int slotIndex = outputNode.SlotIndex;  // Zero-based
                slotIndex = (slotIndex + 1) / 2;
                index = ((slotIndex - 1) * 4) + outputNode.PinIndex + 1;   // Channel One-based indexing
            }
            return index;
        }

        /// <summary>
        /// Finds the block in gonzoSpeakerPEQ by reference and returns its one-based position. A
        /// block not found returns 0, which getOCOptionsList treats as "no options".
        /// </summary>
        public int getOutputChainIndex(HybridSpeakerEQ node)
        {
            for (int i = 0; i < this.gonzoSpeakerPEQ.Length; i++) {
                if (object.ReferenceEquals(this.gonzoSpeakerPEQ[i], node)) {
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same reference lookup over gonzoDriverProtect: a one-based position, or 0 when the block
        /// is not one of this node's limiters.
        /// </summary>
        public int getOutputChainIndex(DriverProtection node)
        {
            for (int i = 0; i < this.gonzoDriverProtect.Length; i++) {
                if (object.ReferenceEquals(this.gonzoDriverProtect[i], node)) {
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Input slots pair from zero, so (s + 2) / 2 maps slots 0 and 1 to 1, and slots 2 and 3 to
        /// 2. For example, SlotIndex 2 with PinIndex 1 gives (2 - 1) * 4 + 1 + 1 = 6.
        /// </summary>
        public int getInputChainIndex(Input inputNode)
        {
            int slotIndex = inputNode.SlotIndex;  // Zero-based
            slotIndex = (slotIndex + 2) / 2;

            int index = ((slotIndex - 1) * 4) + inputNode.PinIndex + 1;

            return index;
        }

        public bool isDependent(Output outputNode)
        {
            int channelIndex = getOutputChainIndex(outputNode);
            return (isDependent(channelIndex));
        }

        /// <summary>
        /// When output nodes exist, their Dependent flag is used directly, and out-of-range
        /// one-based indexes count as independent. With no outputs, dependence is worked out from
        /// _outputConfigList and the channel's position within its pair or block of four.
        /// </summary>
        public bool isDependent(int channelIndex)
        {
            bool retVal = false;  // assume independent

            if (gonzoOutput != null && gonzoOutput.Length > 0) {

                if (channelIndex < 1 || channelIndex > gonzoOutput.Length) {
                    return false;
                }
                return gonzoOutput[channelIndex - 1].Dependent;

            } else {

                // the channelIndex corresponds to the index in the _outputConfigList array, it is one-based

                int areFirstFourChannels = (channelIndex - 1) / 4 * 4 + 1;

                if (areFirstFourChannels == channelIndex) {
                    return false;  // First 4 channels of a PS8 are never dependant.
                }

                if (_outputConfigList == null) {
                    return false;
                }

                NetworkNode.OutputConfigType ocType = _outputConfigList[channelIndex - 1];

                if (ocType == NetworkNode.OutputConfigType.Independent
                    || ocType == NetworkNode.OutputConfigType.Independent_70V
                    || ocType == NetworkNode.OutputConfigType.Independent_100V) {
                    return false;
                }

                // If not independant mode, then it is at least a two-channel group
                bool areQuadOutput = ocType == NetworkNode.OutputConfigType.Bridged_Parallel;
                areQuadOutput = areQuadOutput || ocType == NetworkNode.OutputConfigType.Bridged_Parallel_70V ||
                                ocType == NetworkNode.OutputConfigType.Bridged_Parallel_100V;

                // Yields the odd, leading channel of the pair. In a pair mode, channel 4 gives 3,
                // so it is dependent, and channel 3 is not. In a quad mode every non-leading
                // channel is dependent, which includes channel 3.
                int areSecondTwoChannels = (channelIndex - 1) / 2 * 2 + 1;
                return !(areSecondTwoChannels == channelIndex) || areQuadOutput;

            }

        }

        /// <summary>
        /// The group sizes match IsSecondaryChannel's step sizes. Mode values not listed are
        /// treated as single channels.
        /// </summary>
        public int numGroupedChannels(NetworkNode.OutputConfigType ocType)
        {
            switch (ocType) {
                case NetworkNode.OutputConfigType.Independent:
                case NetworkNode.OutputConfigType.Independent_70V:
                case NetworkNode.OutputConfigType.Independent_100V:
                    return 1;
                case NetworkNode.OutputConfigType.Bridged:
                case NetworkNode.OutputConfigType.Bridged_70V:
                case NetworkNode.OutputConfigType.Bridged_100V:
                case NetworkNode.OutputConfigType.Parallel:
                    return 2;
                case NetworkNode.OutputConfigType.Bridged_Parallel:
                case NetworkNode.OutputConfigType.Bridged_Parallel_70V:
                case NetworkNode.OutputConfigType.Bridged_Parallel_100V:
                    return 4;
            }
            return 1;
        }

        /// <summary>
        /// Returns null when the base copy is not a Gonzo. The channel count and device type are
        /// assigned before the copy's InitOutputConfig call. The loop then reads NumChannels
        /// entries from both mode lists, so both must hold at least that many.
        /// </summary>
        public override AbstractNode CreateCopyNode()
        {
            Gonzo copy = base.CreateCopyNode() as Gonzo;
            if (copy != null) {
                copy.NumChannels = this.NumChannels;
                copy.DeviceType = this.DeviceType;
                this.InitOutputConfig();
                copy.InitOutputConfig();
                for (int i = 0; i < copy.NumChannels; ++i) {
                    copy._outputConfigList[i] = this._outputConfigList[i];
                }
                // The new copy is added to the IDE form's limboList before it is returned.
                IDEForm.Instance.limboList.Add(copy);
                return copy;
            }
            return null;
        }

        /// <summary>
        /// Finds the first GraphLink attached to the node's left port 0. It then fetches that
        /// link's end nodes and ports and their port-0 lookups, without storing or changing
        /// anything. A node with no such link does nothing.
        /// </summary>
        public static void testLinkages(AbstractNode toNode)
        {
            NodePort tPort = toNode.GetLeftPort(0);
            GraphLink graphLink = null;

            foreach (IGoLink link in tPort.Links) {
                graphLink = link as GraphLink;
                if (graphLink != null) {
                    break;
                }
            }
            if (graphLink != null) {
                NodePort fromNodePort = graphLink.FromNodePort;
                NodePort toNodePort = graphLink.ToNodePort;
                AbstractNode fromNode = graphLink.FromAbstractNode;
                AbstractNode toNode2 = graphLink.ToAbstractNode;
                fromNode.GetRightPort(0);
                toNode2.GetLeftPort(0);
            }
        }

        /// <summary>
        /// Maps the node's device type to its network target. Some device types reuse the eight- or
        /// four-channel Gonzo target. Unlisted types yield UNKNOWN.
        /// </summary>
        protected override Net.TargetType GetMyTargetType()
        {
            switch (this.DeviceType) {
                case DT.DeviceTypes.GONZO8x8: return Net.TargetType.GONZO8x8;
                case DT.DeviceTypes.GONZO4x4: return Net.TargetType.GONZO4x4;
                case DT.DeviceTypes.PM8500: return Net.TargetType.GONZO8x8;
                case DT.DeviceTypes.PM4500: return Net.TargetType.GONZO4x4;
                case DT.DeviceTypes.PM8250N: return Net.TargetType.PM8250N;
                case DT.DeviceTypes.PM4250N: return Net.TargetType.PM4250N;
                case DT.DeviceTypes.PM8250: return Net.TargetType.PM8250;
                case DT.DeviceTypes.PM4250: return Net.TargetType.PM4250;
                case DT.DeviceTypes.PS404D: return Net.TargetType.PS404D;
                case DT.DeviceTypes.PS604D: return Net.TargetType.PS604D;
                case DT.DeviceTypes.PSX1204D: return Net.TargetType.PSX1204D;
                case DT.DeviceTypes.PSX2404D: return Net.TargetType.PSX2404D;
                case DT.DeviceTypes.PSX4804D: return Net.TargetType.PSX4804D;
                default: return Net.TargetType.UNKNOWN;
            }
        }
        /// <summary>
        /// Turns a fault bit number into a display string, and returns an empty string for bits
        /// with no text. Bits 0 to 63 and 128 to 135 are first mirrored within their range. Bit 0
        /// becomes 31 and gets no text, bit 31 becomes faultStrings[0], bit 52 becomes 43 and reads
        /// faultStrings[33], and bit 128 becomes 135 and reads faultStrings[48].
        /// </summary>
        private string getFaultString(int index)
        {
            string retStr = "";

            if (index < 0) {
                return retStr;               // Fault String Not Found
            }
            if (index < 32) {
                index = (31 - index);        // Convert index to string array index (reversed)
            } else if (index < 64) {
                index = (63 - index) + 32;   // Convert index to string array index (reversed)
            } else if (index >= 128 && index < 136) {
                index = (135 - index) + 128; // Convert index to string array index (reversed)
            }

            if (index <= 21) {
                return faultStrings[index];  // Direct 1-to-1 mapping
            }
            if (index < 32) {
                return retStr;               // Missing from Return Val Byte, but not from protection byte.
            }
            if (index <= 44) {
                return faultStrings[index - 10];  //  Direct 1-to-1 fault/prot mapping (after Missing)
            }
            if (index < 64) {
                return retStr;                    // Missing from Return Val Byte, but not from protection byte.
            }
            if (index >= 128 && index < 136) {
                return faultStrings[index - 87];  //  Direct 1-to-1 mapping for bits 128 - 135
            }

            // After the ranges above, only bits 64 to 127 reach this branch. Bit 66 gives index2 =
            // 2, byte 1 and bitIndex 7 - 2 = 5, returning faultStrings[40] followed by "1". Bit 64
            // gives bitIndex 7, which exceeds 5, so it has no text.
            if (index < 135)  // Mapping for Input Pins (only - not Shared)
            {
                int index2 = index - 64;
                int byteIndex = (index2 / 8) + 1;
                if (byteIndex > 8) {
                    return retStr;  // Fault String Not Found
                }
                int bitIndex = index2 - ((byteIndex - 1) * 8);
                bitIndex = 7 - bitIndex;
                if (bitIndex > 5) {
                    return retStr;  // Fault String Not Found
                }

                return (faultStrings[35 + bitIndex] + byteIndex);
            } else {
                // Bits from 136 map to protectStrings[bitIndex] plus a one-based byte number. Bit
                // 137 gives byte 1 and bitIndex 6. Bit 143 gives bitIndex 0 and no text. From bit
                // 200 on, the byte number exceeds 8 and no text is returned.
                int index2 = index - 136;
                int byteIndex = (index2 / 8) + 1;
                if (byteIndex > 8) {
                    return retStr;  // Fault String Not Found
                }
                int bitIndex = index2 - ((byteIndex - 1) * 8);
                bitIndex = 7 - bitIndex;
                if (bitIndex == 0) {
                    return retStr;  // Fault String Not Found
                }
                return (protectStrings[bitIndex] + byteIndex);
            }
        }
        /// <summary>
        /// Writes the string for every bit number from 0 to 199 to the debug log, which lets the
        /// mapping above be read off at once.
        /// </summary>
        private void testGetFaultString()
        {
            ApplicationLog.Debug("\n\nTest GetFaultString\n");
            for (int t = 0; t < 200; t++) {
                ApplicationLog.Debug("[" + t + "] " + getFaultString(t));
            }
        }
        /// <summary>
        /// Runs only the protection part as written. For each of the first 64 bytes, it writes the
        /// values 0 to 7 in turn, then zero, and passes the array to handle_protection_array each
        /// time. Only bytes 40 to 47 are read by that handler.
        /// </summary>
        private void testFaultHandlingByBit()
        {
            bool bTestProtect = true;    // Set to true to test Protection Byte Handling
            bool bTestFaults = false;    // Set to true to test Fault Faults Handling
            int NUM_BITS_PER_BYTE = 8;   // Normaly 8 for this, adjust for testing

            clearFaultArray();           // Make sure everything is clear before starting tests

            if (bTestProtect) {
                int MAX_BYTE = 64;  // For Protectin Byte, normaly 64

                byte[] newErrors = new byte[MAX_BYTE];
                for (int i = MAX_BYTE, byteIndex = 0; byteIndex < i; byteIndex++) {
                    byte enumVal = 128;
                    for (int bitIndex = 0; bitIndex < NUM_BITS_PER_BYTE; bitIndex++) {
                        enumVal = (byte)bitIndex;   // To see clear of value
                        ApplicationLog.Debug("Input Pins - Byte: " + byteIndex + ", enum: " + bitIndex);
                        newErrors[byteIndex] = enumVal;
                        handle_protection_array(newErrors);
                        newErrors[byteIndex] = 0;  // Clear bit
                        handle_protection_array(newErrors);
                    }
                }
                clearFaultArray();
            }
            // The fault part starts each byte at 128 and halves it on every pass. Each value is
            // set, processed and cleared again through handle_fault_array.
            if (bTestFaults) {
                int MAX_BYTE = 64;  // For Fault Byte, normaly 8

                byte[] newErrors = new byte[MAX_BYTE];
                for (int i = MAX_BYTE, byteIndex = 0; byteIndex < i; byteIndex++) {
                    byte enumVal = 128;
                    for (int bitIndex = 0; bitIndex < NUM_BITS_PER_BYTE; bitIndex++) {
                        ApplicationLog.Debug("Output Pins - Byte: " + byteIndex + ", bit: " + bitIndex);
                        handle_fault_array(newErrors);
                        newErrors[byteIndex] = enumVal;
                        handle_fault_array(newErrors);
                        newErrors[byteIndex] = 0;  // Clear bit
                        handle_fault_array(newErrors);
                        enumVal = (byte)(enumVal / 2);   //  1,2,4,8,16,32,64,128
                    }
                }
                clearFaultArray();
            }
        }

        /// <summary>
        /// Seeds 300 random bit numbers from 1 to 199. The seed arrays are never reset inside the
        /// loop, so each later write only replaces the byte it targets.
        /// </summary>
        private void testFaultHandling()
        {
            testGetFaultString();

            Random ranVal = new Random();

            int FIXED_FAULT_BYTE = 16;
            int MAX_BYTE = 64;

            byte[] seedErrors = new byte[MAX_BYTE];
            byte[] protectErrors = new byte[MAX_BYTE];
            clearFaultArray();
            for (int n = 1; n <= 300; n++) {
                int ranFault = ranVal.Next(1, 200);
                int byteNum = -1;
                int byteBitNum = -1;

                if (ranFault <= 128)      // Fault Byte
                {
                    byteNum = (ranFault - 1) / 8;              // Zero-based: 0 to 15
                    byteBitNum = ranFault - (byteNum * 8);     // 1 - 8
                    // Builds a one-hot byte by doubling once for each step from 8 down past
                    // byteBitNum. For example, ranFault 3 gives byte 0 and bit 3, and five
                    // doublings give 32, which is written at seedErrors[16].
                    byte eVal = 1;
                    for (var t = 8; t > byteBitNum; t--) {
                        eVal *= 2;
                    }
                    seedErrors[FIXED_FAULT_BYTE + byteNum] = eVal;
                    ApplicationLog.Debug("[" + n + "]  Error Seed (" + ranFault + "), byte [" + byteNum + "], bit [" + byteBitNum + "], new byte = " + eVal);
                    handle_fault_array(seedErrors);
                } else if (ranFault <= 128 + 8) {
                    byteNum = 64 - 16 - 1;
                    byteBitNum = ranFault - 128;     // 1 - 8
                    byte eVal = 1;
                    for (var t = 8; t > byteBitNum; t--) {
                        eVal *= 2;
                    }
                    seedErrors[byteNum] = eVal;
                    ApplicationLog.Debug("[" + n + "]  Error Seed (" + ranFault + "), byte [" + byteNum + "], bit [" + byteBitNum + "], new byte = " + eVal);
                    handle_fault_array(seedErrors);
                } else {
                    // Values from 137 to 199 go to protection bytes 40 to 47. For example, 137
                    // gives byte 0 and bit 1, and eVal 128 is stored at protectErrors[40].
                    byteNum = ((ranFault - 136) - 1) / 8;              // Zero-based: 0 to 7 (up to 5 currently)
                    byteBitNum = (ranFault - 136) - (byteNum * 8);     // 1 - 8
                    byte eVal = 1;
                    for (var t = 8; t > byteBitNum; t--) {
                        eVal *= 2;
                    }
                    protectErrors[40 + byteNum] = eVal;
                    ApplicationLog.Debug("[" + n + "]  Error Seed (" + ranFault + "), byte [" + byteNum + "], bit [" + byteBitNum + "], new byte = " + eVal);
                    handle_protection_array(protectErrors);
                }
            }
            clearFaultArray();
        }

        /// <summary>
        /// Replaces all tracked state with new zeroed arrays. faultByteArray needs 25 entries
        /// because handle_protection_array uses positions 17 to 24. The clip and limit flags are
        /// indexed by channel from 0 to 7.
        /// </summary>
        private void clearFaultArray()
        {
            faultArray = new bool[200];
            faultByteArray = new byte[25];

            limitArray = new bool[8];
            clipArray = new bool[8];
        }

        /// <summary>
        /// Any value above 9 is stored as 0, so 10 becomes 0 while 0 to 9 are kept unchanged.
        /// </summary>
        public int BundleCountReceived {
            get { return bundleCountReceived; }
            set {
                bundleCountReceived = value;
                // There is no explicit requirement that the bundles be
                // delivered in order, these next lines are to protect against
                // nonsense values (e.g. if they always come in the range 0-9, it wouldn't matter if
                // the values are squashed to 0)
                if (bundleCountReceived > 9) {
                    bundleCountReceived = 0;
                }
            }
        }

        // -- Handle Protection Array
        // -- Will update Indicators accordingly
        public void handle_protection_array(byte[] protectionByteData)
        {
            // Reads protection bytes 40 to 47 of the incoming data, so the array must hold at
            // least 48 entries. Each is compared with a copy stored at faultByteArray 17 to 24,
            // and only bytes that changed are handled.
            int MAXROW = protectionByteData.Length;  // Defined for 40

            int FPTBLROW = 17;
            int PROTECTION_ERROR_ARR = 40;

            for (int c = 0; c < 8; c++) {
                if (faultByteArray[FPTBLROW + c] != protectionByteData[PROTECTION_ERROR_ARR + c]) {
                    byte newBitCode = protectionByteData[PROTECTION_ERROR_ARR + c];
                    // The whole byte value is used as the bit number, not a bit position. For
                    // values 0 to 7 in byte c, the registered number is 136 + 8c + (7 - value),
                    // which getFaultString maps back to protectStrings[value] followed by c + 1.
                    // For example, c = 0 with value 2 gives 141.
                    int bitNum = newBitCode;
                    var faultSeedBit = 136 + (8 * c) + (7 - bitNum);

                    registerFault(faultSeedBit, true);

                    // Storing the new byte means an unchanged byte on the next call is skipped, so
                    // each change is registered once.
                    faultByteArray[FPTBLROW + c] = newBitCode;   // Make sure we do not handle again if no changes
                }
            }
        }

        /// <summary>
        /// A level above -3 counts as clipping, so -2.5 clips and -3 does not. levels may hold at
        /// most eight entries. If no channel's state differs from clipArray, the method returns
        /// before building a timestamp.
        /// </summary>
        public void handle_clip_array(float[] levels)
        {
            // Make an array to represent clipping on the eight channels
            bool[] clippedFlags = new bool[8];
            bool clippedStateChanged = false;

            for (var i = 0; i < levels.Length; i++) {
                clippedFlags[i] = (levels[i] > -3f);
                if (!clippedStateChanged && clippedFlags[i] != clipArray[i]) {
                    clippedStateChanged = true;
                }
            }
            if (!clippedStateChanged) {
                return;
            }

            DateTime myDateTime = DateTime.Now;
            string myStr = getTimeStamp(myDateTime);
            string warningString = "User Warning: clipping on Channel ";

            // Only rising edges are logged. A channel returning from clip updates clipArray only
            // when IsPowerShareX. On other nodes a flagged channel therefore stays flagged and is
            // not logged again until clearFaultArray runs.
            for (var i = 0; i < levels.Length; i++) {
                if (clippedFlags[i] != clipArray[i]) {
                    if (clippedFlags[i]) {
                        string chStr = getInputChannelLetter(i);
                        string logMessage = myStr + ": " + warningString + ":" + chStr + "\r\n";
                        AppendToAlarmLog(logMessage);
                        clipArray[i] = clippedFlags[i];
                    } else {
                        if (IsPowerShareX) {
                            clipArray[i] = clippedFlags[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Names a zero-based input channel for log text. When IsPowerShareX, positions 0 to 3 are
        /// analog 1 to 4 and 4 to 7 are digital 1 to 4. Otherwise they are the letters A to H, and
        /// any other index is "?".
        /// </summary>
        private string getInputChannelLetter(int i)
        {
            switch (i) {
                case 0: return IsPowerShareX ? "analog 1" : "A";
                case 1: return IsPowerShareX ? "analog 2" : "B";
                case 2: return IsPowerShareX ? "analog 3" : "C";
                case 3: return IsPowerShareX ? "analog 4" : "D";
                case 4: return IsPowerShareX ? "digital 1" : "E";
                case 5: return IsPowerShareX ? "digital 2" : "F";
                case 6: return IsPowerShareX ? "digital 3" : "G";
                case 7: return IsPowerShareX ? "digital 4" : "H";
                default: return "?";
            }
        }

        /// <summary>
        /// Any non-zero level, negative included, counts as limiting. As with clipping, there is an
        /// early return when nothing changed, and at most eight levels are accepted.
        /// </summary>
        public void handle_limit_array(float[] levels)
        {
            // Make a bool array to represent limiting on eight channels
            bool[] limitFlags = new bool[8];
            bool limitStateChanged = false;

            for (var i = 0; i < levels.Length; i++) {
                limitFlags[i] = !(levels[i] == 0f);
                if (!limitStateChanged && limitFlags[i] != limitArray[i]) {
                    limitStateChanged = true;
                }
            }
            if (!limitStateChanged) {
                return;
            }

            DateTime myDateTime = DateTime.Now;
            string myStr = getTimeStamp(myDateTime);
            string warningString = "User Warning: limiting applied on Channel ";

            // Logs the one-based channel number when limiting starts. Clearing a flag follows the
            // same IsPowerShareX rule as clipping.
            for (var i = 0; i < levels.Length; i++) {
                if (limitFlags[i] != limitArray[i]) {
                    if (limitFlags[i]) {
                        string chNum = (i + 1).ToString();
                        string logMessage2 = myStr + ": " + warningString + ":" + chNum + "\r\n";
                        AppendToAlarmLog(logMessage2);
                        limitArray[i] = limitFlags[i];
                    } else {
                        if (IsPowerShareX) {
                            limitArray[i] = limitFlags[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects the stored state array for the alarm type, and returns for any other type.
        /// currAlarms must not be longer than that array.
        /// </summary>
        public void handle_advanced_alarm_array(bool[] currAlarms, PSXAlarmSetupDetail.AlarmSetupType alarmType)
        {
            bool[] activityArray = null;
            if (alarmType == PSXAlarmSetupDetail.AlarmSetupType.PTVoltage) {
                activityArray = this._ptVoltageArray;
            } else if (alarmType == PSXAlarmSetupDetail.AlarmSetupType.PTLoad) {
                activityArray = this._ptLoadArray;
            } else if (alarmType == PSXAlarmSetupDetail.AlarmSetupType.NominalImpedance) {
                activityArray = this._nomImpArray;
            }
            if (activityArray == null) {
                return;
            }

            bool stateChanged = false;
            for (var i = 0; i < currAlarms.Length; i++) {
                if (!stateChanged && currAlarms[i] != activityArray[i]) {
                    stateChanged = true;
                }
            }
            if (!stateChanged) {
                return;
            }

            DateTime myDateTime = DateTime.Now;
            string myStr = getTimeStamp(myDateTime);
            string subjectName = "";
            if (alarmType == PSXAlarmSetupDetail.AlarmSetupType.PTVoltage) {
                subjectName = "pilot tone voltage alarm on ch ";
            } else if (alarmType == PSXAlarmSetupDetail.AlarmSetupType.PTLoad) {
                subjectName = "pilot tone load alarm on ch ";
            } else if (alarmType == PSXAlarmSetupDetail.AlarmSetupType.NominalImpedance) {
                subjectName = "nominal impedance alarm on ch ";
            }
            if (string.IsNullOrEmpty(subjectName)) {
                return;
            }

            // Unlike clip and limit, both edges are logged and stored, marked FAULT or CLEAR. For
            // example, channel index 2 raising a load alarm logs the timestamp, then "FAULT:pilot
            // tone load alarm on ch :3".
            for (var i = 0; i < currAlarms.Length; i++) {
                if (currAlarms[i] != activityArray[i]) {
                    var logMessage2 = new StringBuilder();
                    logMessage2.Append(myStr + ": ");
                    logMessage2.Append(currAlarms[i] ? "FAULT:" : "CLEAR:");
                    logMessage2.Append(subjectName + ":" + (i + 1) + System.Environment.NewLine);
                    AppendToAlarmLog(logMessage2.ToString());
                    activityArray[i] = currAlarms[i];
                }
            }
        }
    }

}
